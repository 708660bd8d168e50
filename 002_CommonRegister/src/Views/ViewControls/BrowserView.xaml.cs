/*
 * Hosts a web browser control behind an overlay. OpenUrl hides the browser and shows a navigating
 * image, and the browser's success or error event then reveals either the page or an error panel
 * with its own image. The last requested address is kept so the refresh button can repeat OpenUrl,
 * and script calls into the loaded page go through the dispatcher.
 */
using System;

using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows;


namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// BrowserView.xaml 的交互逻辑
    /// </summary>
    public partial class BrowserView : UserControl
    {
        private string _url;

        public BrowserView(object objForScript = null)
        {
            InitializeComponent();

            browser.ObjectForScripting = objForScript;
            browser.NavigateError += Browser_NavigateError;
            browser.NavigateSuccess += Browser_NavigateSuccess;
        }

        public void OpenUrl(string url)
        {
            _url = url;

            browserHost.Visibility = System.Windows.Visibility.Collapsed;
            gridNavigating.Visibility = System.Windows.Visibility.Visible;
            gridNavigateError.Visibility = System.Windows.Visibility.Collapsed;
            img.Source = new BitmapImage(new Uri(@"pack://application:,,,/CommonRegister;component/Resources/Images/navigating.png"));

            browser.Reset();
            // RelativeOrAbsolute lets a relative string through without the Uri constructor
            // throwing.
            browser.Url = new Uri(url, UriKind.RelativeOrAbsolute);
        }

        public void InvokeScript(string scriptName, params object[] param)
        {
            this.Dispatcher.Invoke(() =>
            {
                browser.Document.InvokeScript(scriptName, param);
            });
        }

        /// <summary>
        /// Goes through the dispatcher, so it may be raised off the UI thread; it changes only the
        /// host's visibility.
        /// </summary>
        private void Browser_NavigateSuccess(object sender, Web.DocumentCompleteEventArgs e)
        {
            this.Dispatcher.Invoke(() =>
            {
                browserHost.Visibility = System.Windows.Visibility.Visible;
            });
        }

        /// <summary>
        /// Unlike the success handler, this one updates controls directly, so it expects to be
        /// raised on the UI thread.
        /// </summary>
        private void Browser_NavigateError(object sender, Web.WebBrowserNavigateErrorEventArgs e)
        {
            browserHost.Visibility = System.Windows.Visibility.Collapsed;
            gridNavigating.Visibility = System.Windows.Visibility.Collapsed;
            gridNavigateError.Visibility = System.Windows.Visibility.Visible;
            img.Source = new BitmapImage(new Uri(@"pack://application:,,,/CommonRegister;component/Resources/Images/navigateError.png"));
        }

        private void ButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            OpenUrl(_url);
        }

        private void TextBlock_Buy_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Helpers.CommonUrlAction.BuyProduct();
        }

        private void TextBlock_Support_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Helpers.CommonUrlAction.Support();
        }
    }
}
