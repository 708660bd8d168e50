using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CommonRegister.Views
{
    /// <summary>
    /// The window of the common dialogs. Its style's template names the title bar PART_TitleBar and
    /// the close button PART_CloseButton.
    /// </summary>
    public class DialogBase : Window
    {
        public static readonly DependencyProperty ShowCloseWindowProperty =
            DependencyProperty.Register("ShowCloseWindow", typeof(bool), typeof(DialogBase), new PropertyMetadata(true));

        /// <summary>
        /// Whether the close button is shown.
        /// </summary>
        public bool ShowCloseWindow
        {
            get { return (bool)GetValue(ShowCloseWindowProperty); }
            set { SetValue(ShowCloseWindowProperty, value); }
        }

        /// <summary>
        /// Asked when the close button is clicked; the dialog closes only when it is null or
        /// returns true.
        /// </summary>
        public Func<bool> FuncManualCloseResult { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var titleBar = GetTemplateChild("PART_TitleBar") as UIElement;
            if (titleBar != null)
            {
                titleBar.MouseLeftButtonDown += TitleBar_MouseLeftButtonDown;
            }
            var closeButton = GetTemplateChild("PART_CloseButton") as Button;
            if (closeButton != null)
            {
                closeButton.Click += CloseButton_Click;
            }
        }

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            if (FuncManualCloseResult == null || FuncManualCloseResult())
            {
                Close();
            }
        }

        /// <summary>
        /// Shows the view in the dialog.
        /// </summary>
        public void SetContent(object content)
        {
            Content = content;
        }

        /// <summary>
        /// Clips the grid to a rounded rectangle of its size with the window's corner radius.
        /// </summary>
        protected void ClipCornerRadius(Grid grid)
        {
            if (grid == null)
            {
                return;
            }
            var radius = Helpers.ViewHelper.CommonAttachedHelper.GetCornerRadius(this).TopLeft;
            grid.Clip = new RectangleGeometry(new Rect(0, 0, grid.ActualWidth, grid.ActualHeight), radius, radius);
        }
    }
}
