/*
 * Holds the look of the register window and the feedback message box. Colours, font size, icon
 * path and title height are all kept as strings, and one flag controls the device-limit display.
 * DesignData groups one set for each window.
 */
namespace CommonRegister.ViewModels
{
    /// <summary>
    /// register design Data.
    /// </summary>
    class DesignData
    {
        /// <summary>
        /// RegisterData is a class, so this field stays null until something assigns it.
        /// </summary>
        public RegisterData registerData;
        /// <summary>
        /// FeedBackData is a struct, so this field always holds a value, with all its strings null
        /// until they are set.
        /// </summary>
        public FeedBackData feedBackData;
    }
    /// <summary>
    /// register window design data.
    /// </summary>
    public class RegisterData
    {
        public string CheckBoxAndAddImageColor { get; set; }

        public string TitleBackColor { get; set; }
        public string CloseForeColor { get; set; }

        public string TextForeColor { get; set; }
        public string ButtonBackColor { get; set; }
        public string BuyButtonBackColor { get; set; }
        public string LinkForeColor { get; set; }
        public string TextFontSize { get; set; }
        public string IconPath { get; set; }
        public string TitleHeightPx { get; set; }
        public string SuccessIconColor { get; set; }
        public string FailedIconColor { get; set; }
        /// <summary>
        /// This defaults to true, so the device limit is shown unless the data sets it to false.
        /// </summary>
        public bool IsShowDeviceLimit { get; set; } = true;
    }
    /// <summary>
    /// messageBox feedBack window design data.
    /// </summary>
    struct FeedBackData
    {
        public string TitleBackColor { get; set; }
        public string TextForeColor { get; set; }
        public string CloseForeColor { get; set; }
        public string SubmitBtnBackColor { get; set; }
        public string LinkForeColor { get; set; }
        public string MsgButtonBackColor { get; set; }
        public string TextFontSize { get; set; }
        public string SuccessIconColor { get; set; }
        public string FailedIconColor { get; set; }
    }
}
