/*
 * Holds the licence details shown on the registration window, such as e-mail, key, expiry text and
 * device and computer usage strings, each raising OnPropertyChanged when set.
 * MainViewModel.GetRegisterInfo fills these properties, while two read-only properties are
 * computed on each read from an application resource and from MainViewModel's current language.
 */
using System.Windows;
using System.Globalization;
using CommonRegister.Models;

namespace CommonRegister.ViewModels
{
    public class RegisterInfoModel : BaseModel
    {
        private string _registerEmail;

        public string RegisterEmail
        {
            get { return _registerEmail; }
            set { _registerEmail = value; OnPropertyChanged("RegisterEmail"); }
        }
        private string _registerVersion;

        public string RegisterVersion
        {
            get { return _registerVersion; }
            set { _registerVersion = value; OnPropertyChanged("RegisterVersion"); }
        }
        private string _registerExpDate;

        public string RegisterExpDate
        {
            get { return _registerExpDate; }
            set { _registerExpDate = value; OnPropertyChanged("RegisterExpDate"); }
        }
        /// <summary>
        /// Read from the application resource CommonRg_IsShowDeviceLimit on every access, so it
        /// must hold a bool.
        /// </summary>
        public bool IsRegisterDeviceInfoVisible
        {
            get { return (bool)Application.Current.Resources["CommonRg_IsShowDeviceLimit"]; }
        }
        private bool _isRegisterPCInfoVisible = true;

        public bool IsRegisterPCInfoVisible
        {
            get { return _isRegisterPCInfoVisible; }
            set { _isRegisterPCInfoVisible = value; OnPropertyChanged("IsRegisterPCInfoVisible"); }
        }
        private string _registerDeviceLimitInfo;

        public string RegisterDeviceLimitInfo
        {
            get { return _registerDeviceLimitInfo; }
            set { _registerDeviceLimitInfo = value; OnPropertyChanged("RegisterDeviceLimitInfo"); }
        }
        private string _registerPCLimitInfo;

        public string RegisterPCLimitInfo
        {
            get { return _registerPCLimitInfo; }
            set { _registerPCLimitInfo = value; OnPropertyChanged("RegisterPCLimitInfo"); }
        }
        /// <summary>
        /// Chooses an e-mail field width from MainViewModel.Instance.CurrentLanguage: 300 for
        /// simplified or traditional Chinese, matched by three-letter Windows language name, 130
        /// for Russian, and 200 for everything else such as the default English.
        /// </summary>
        public int EmailMaxWidth
        {
            get
            {
                int width = 200;
                CultureInfo myCurrentLanguage = MainViewModel.Instance.CurrentLanguage;
                CultureInfo zhHansCulture = new CultureInfo("zh-Hans");
                CultureInfo zhHantCulture = new CultureInfo("zh-TW");
                if (zhHansCulture.ThreeLetterWindowsLanguageName == myCurrentLanguage.ThreeLetterWindowsLanguageName)
                {
                    width = 300;
                }
                else if (zhHantCulture.ThreeLetterWindowsLanguageName == myCurrentLanguage.ThreeLetterWindowsLanguageName)
                {
                    width = 300;
                }
                else if ("ru" == myCurrentLanguage.TwoLetterISOLanguageName)
                {
                    width = 130;
                }
                return width;
            }
        }
    }
}
