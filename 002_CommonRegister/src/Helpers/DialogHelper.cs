/*
 * Shows WPF content in a modal dialog owned by the main window, keeping at most one registered
 * dialog per runtime type of the content. The core overload looks the type up in a static
 * dictionary and calls the supplied factory only when no dialog is registered. It then applies
 * width, content, close button and title, and registers and shows the window only if it is not yet
 * loaded. A Closed handler removes the entry again. The two public overloads differ only in the
 * factory: one with themed corners and an optional shadow, one opaque with no padding and square
 * corners.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CommonRegister.Views;
namespace CommonRegister.Helpers
{
    internal class DialogHelper
    {
        /// <summary>
        /// Keyed by the content's runtime type; an entry lives from just before ShowDialog until
        /// the window's Closed event.
        /// </summary>
        static Dictionary<Type, DialogBase> dicShowing = new Dictionary<Type, DialogBase>();

        internal static void ShowDialog(object content, Func<DialogBase> funcCreatNewDialog, double width = 810,
            string title = "", bool isShowClose = true, Func<bool> funcClickCloseButton = null)
        {
            Type typeContent = content.GetType();

            DialogBase win;
            dicShowing.TryGetValue(typeContent, out win);
            if (win == null)
            {
                win = funcCreatNewDialog?.Invoke();
                win.Owner = Application.Current.MainWindow;
                win.Closed += (s, e) =>
                {
                    dicShowing.Remove(typeContent);
                };
                // The close-button callback is assigned only when the window is created, so a
                // reused dialog keeps the callback from its first call.
                win.FuncManualCloseResult = funcClickCloseButton;
            }
            // The width argument is the content width, so the window's horizontal padding is added
            // on top: 810 with 10 on each side gives 830.
            win.Width = width + win.Padding.Left + win.Padding.Right;
            win.SetContent(content);
            win.ShowCloseWindow = isShowClose;
            win.ResizeMode = ResizeMode.NoResize;
            win.Title = title;
            // A reused dialog is already loaded and modal, so it only gets the new content and
            // settings. The dictionary entry must be added before ShowDialog because that call
            // blocks until the window closes.
            if (!win.IsLoaded)
            {
                dicShowing.Add(typeContent, win);
                win.ShowDialog();
            }
        }

        public static void ShowDialog(object content, double width = 810, string title = "",
            bool isShowClose = true, Func<bool> funcClickCloseButton = null)
        {
            ShowDialog(content, () =>
            {
                var win = new DialogNormal();
                ViewHelper.CommonAttachedHelper.SetCornerRadius(win, ResourceDictionaryHelper.WindowCorner);
                if (ResourceDictionaryHelper.WindowShadow != null)
                {
                    win.Effect = ResourceDictionaryHelper.WindowShadow;
                }
                return win;
            }, width, title, isShowClose, funcClickCloseButton);
        }
        public static void ShowNoTransparencyDialog(object content, double width = 670, string title = "",
bool isShowClose = true, Func<bool> funcClickCloseButton = null)
        {
            ShowDialog(content, () =>
            {
                var win = new DialogNormal()
                {
                    AllowsTransparency = false,
                    Padding = new Thickness(0)
                };
                ViewHelper.CommonAttachedHelper.SetCornerRadius(win, new CornerRadius());
                return win;
            }, width, title, isShowClose, funcClickCloseButton);
        }
    }
}
