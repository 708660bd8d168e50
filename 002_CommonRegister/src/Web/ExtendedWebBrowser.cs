using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CommonRegister.Web
{
    /// <summary>
    /// A WebBrowser that reports when its top document completes and when a navigation fails,
    /// through the browser's DWebBrowserEvents2 COM events.
    /// </summary>
    public class ExtendedWebBrowser : WebBrowser
    {
        private AxHost.ConnectionPointCookie _cookie;

        public event EventHandler<DocumentCompleteEventArgs> NavigateSuccess;

        public event EventHandler<WebBrowserNavigateErrorEventArgs> NavigateError;

        /// <summary>
        /// Sets the IE version whose mode this executable's browser controls render in, e.g. 11
        /// for IE11.
        /// </summary>
        public static void SetBrowserEmulation(int ieVersion)
        {
            var exeName = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION"))
            {
                key.SetValue(exeName, ieVersion * 1000, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Stops any navigation under way.
        /// </summary>
        public void Reset()
        {
            Stop();
        }

        protected override void CreateSink()
        {
            base.CreateSink();
            _cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, new WebBrowserEventSink(this), typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            if (_cookie != null)
            {
                _cookie.Disconnect();
                _cookie = null;
            }
            base.DetachSink();
        }

        private void OnDocumentComplete(object pDisp)
        {
            // Frames complete too; only the top document counts.
            if (pDisp == ActiveXInstance)
            {
                NavigateSuccess?.Invoke(this, new DocumentCompleteEventArgs());
            }
        }

        /// <summary>
        /// Returns true when the top navigation failed; a frame's failure is not reported.
        /// </summary>
        private bool OnNavigateError(object pDisp)
        {
            if (pDisp != ActiveXInstance)
            {
                return false;
            }
            NavigateError?.Invoke(this, new WebBrowserNavigateErrorEventArgs());
            return true;
        }

        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"),
         InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
        public interface DWebBrowserEvents2
        {
            [DispId(259)]
            void DocumentComplete([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL);

            [DispId(271)]
            void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL,
                [In] ref object frame, [In] ref object statusCode, [In, Out] ref bool cancel);
        }

        [ClassInterface(ClassInterfaceType.None)]
        private class WebBrowserEventSink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private readonly ExtendedWebBrowser _browser;

            public WebBrowserEventSink(ExtendedWebBrowser browser)
            {
                _browser = browser;
            }

            public void DocumentComplete(object pDisp, ref object URL)
            {
                _browser.OnDocumentComplete(pDisp);
            }

            public void NavigateError(object pDisp, ref object URL, ref object frame, ref object statusCode, ref bool cancel)
            {
                // The view shows its own error page, so the browser's is cancelled.
                cancel = _browser.OnNavigateError(pDisp);
            }
        }
    }
}
