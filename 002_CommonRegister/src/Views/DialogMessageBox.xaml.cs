/*
 * Shows feedback-send progress in a window with three panels, and FeedBackMessageBox keeps exactly
 * one of them visible. The caller can open it in the sending state and later switch the same
 * instance to success or failure. A second window type, DialogNormal, takes its look from a named
 * style resource and re-clips the corners of its "gdClip" grid each time its size changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonRegister.ViewModels;
using CommonRegister.Enums;

namespace CommonRegister.Views
{
    public partial class DialogMessageBox : Window
    {
        public DialogMessageBox(FeedBackState feedBackState)
        {
            InitializeComponent();

            FeedBackMessageBox(feedBackState);
        }


        /// <summary>
        /// Any state other than IsSending or SendSuccess falls to the last branch and shows the
        /// failure panel.
        /// </summary>
        public void FeedBackMessageBox(FeedBackState feedBackState)
        {
            if (feedBackState == FeedBackState.IsSending)
            {
                PART_FeedBackSendFailed.Visibility = Visibility.Collapsed;
                PART_FeedbackSuccess.Visibility = Visibility.Collapsed;
                PART_FeedbackSend.Visibility = Visibility.Visible;
            }
            else if (feedBackState == FeedBackState.SendSuccess)
            {
                PART_FeedBackSendFailed.Visibility = Visibility.Collapsed;
                PART_FeedbackSuccess.Visibility = Visibility.Visible;
                PART_FeedbackSend.Visibility = Visibility.Collapsed;
            }
            else
            {
                PART_FeedBackSendFailed.Visibility = Visibility.Visible;
                PART_FeedbackSuccess.Visibility = Visibility.Collapsed;
                PART_FeedbackSend.Visibility = Visibility.Collapsed;
            }
            
        }

        /// <summary>
        /// DragMove throws when the left mouse button is not down, so that exception is swallowed
        /// and the click does nothing.
        /// </summary>
        private void TitleBarGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch
            { }
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = MainViewModel.Instance;
        }
    }


    public class DialogNormal : DialogBase
    {
        public DialogNormal() : base()
        {
            this.Style = (Style)FindResource("CommonRg_MsgBoxStyle2");
            this.SizeChanged += DialogNormal_SizeChanged;
        }

        private void DialogNormal_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Grid grid = Helpers.ViewHelper.GetChildElement<Grid>(this, "gdClip");
            ClipCornerRadius(grid);
        }
    }
}
