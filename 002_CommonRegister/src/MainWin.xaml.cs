using System.Windows;
using System.Windows.Input;
using CommonRegister.ViewModels;

namespace CommonRegister
{
    /// <summary>
    /// The registration window; its DataContext is MainViewModel.Instance, whose RgState picks
    /// the panel shown.
    /// </summary>
    public partial class MainWin : Window
    {
        public MainWin()
        {
            InitializeComponent();
        }

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            (DataContext as MainViewModel)?.WinUnLoadedCommand.Execute(null);
        }
    }
}
