/*
 * The host's main window. It fills the language box from the language service, checks the licence
 * once loaded, and opens the register, feedback and purchase dialogs with the current culture and
 * itself as owner.
 */
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using AppService.Component;
using CommonRegister.Helpers;

namespace ClientSample
{
    /// <summary>
    /// Checks the licence on load; its buttons reach the public methods below through
    /// RouteActionMessage.
    /// </summary>
    public partial class MainWindow : Window
    {
        private const string ProductName = "ClientSample";

        public MainWindow()
        {
            InitializeComponent();
            cbLanguages.ItemsSource = Components.LanSer.Languages;
            cbLanguages.SelectedValue = Components.LanSer.CurrentInfo.Name;
            // Subscribed only after SelectedValue is set, so the initial selection does not call
            // ChangeLanguage.
            cbLanguages.SelectionChanged += Languages_SelectionChanged;
        }

        private static CultureInfo Culture
        {
            // Read on every use, so dialogs opened after a language change get the new culture.
            get { return Components.LanSer.CurrentInfo.Culture; }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            RegisterHelper.AutoCheckRegisterState(Culture, ProductName, this);
        }

        private void Languages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Components.LanSer.ChangeLanguage((string)cbLanguages.SelectedValue);
        }

        public void ShowRegister()
        {
            RegisterHelper.ShowReigster(Culture, ProductName, this);
        }

        public void ShowFeedBack()
        {
            FeedBackHelper.ShowFeedBackWin(Culture, Process.GetCurrentProcess().Id, string.Empty, this);
        }

        public void ShowBuy()
        {
            NewRegisterBuyHelper.ShowCNBuy(CommonUrlAction.BuyUrl, this);
        }
    }
}
