/*
 * Drives a registration window as a single shared view model: bindable properties for images,
 * texts, visibility and enable flags each raise OnPropertyChanged when set, and lazily created
 * VMCommand objects route button clicks to private handlers. Register validates the typed e-mail
 * and code, submits them through Weblog, then on a background task subscribes RegisterEvent and
 * starts a validity check. RegisterEvent logs the result, refreshes InfoModel through
 * GetRegisterInfo and, on the UI dispatcher, sets RgState and error text only when the check
 * followed a click. SetRegisterState and SetUnRegisterState switch the form between a filled
 * read-only view and an empty editable one, and the window-unloaded command detaches RegisterEvent
 * again.
 */
using DllWrapper;
using DllWrapper.Register;
using Weblog = DllWrapper.Weblog.__nabaa111dbbab812e2ffa3ab7;
using CommonRegister.Helpers;
using CommonRegister.Models;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Windows.Media;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Windows.Media.Imaging;

namespace CommonRegister.ViewModels
{
    /// <summary>
    /// Shared through Instance; other types such as RegisterInfoModel read it through the same
    /// property, so only one form state exists per process.
    /// </summary>
    class MainViewModel : BaseModel
    {
        private static MainViewModel _instance;
        private static object _lockObj = new object();

        public static MainViewModel Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the object exists,
                // and the inner test stops two threads that both passed the outer test from each
                // creating an instance.
                if (_instance == null)
                {
                    lock (_lockObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new MainViewModel();
                        }
                    }
                }
                return _instance;
            }
        }
        private ImageSource _imgSource;

        public ImageSource ImgSource
        {
            get { return _imgSource; }
            set { _imgSource = value; OnPropertyChanged("ImgSource"); }
        }
        private ImageSource _imgErrorSource;

        public ImageSource ImgErrorSource
        {
            get { return _imgErrorSource; }
            set { _imgErrorSource = value; OnPropertyChanged("ImgErrorSource"); }
        }
        private ImageSource _imgSmallErrorSource;

        public ImageSource ImgSmallErrorSource
        {
            get { return _imgSmallErrorSource; }
            set { _imgSmallErrorSource = value; OnPropertyChanged("ImgSmallErrorSource"); }
        }
        private ImageSource _imgSuccessSource;

        public ImageSource ImgSuccessSource
        {
            get { return _imgSuccessSource; }
            set { _imgSuccessSource = value; OnPropertyChanged("ImgSuccessSource"); }
        }

        private string _productName = string.Empty;
        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; OnPropertyChanged("ProductName"); }
        }
        private string _emailAddress = string.Empty;

        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; OnPropertyChanged("EmailAddress"); }
        }
        private string _registerCode = string.Empty;
        public string RegisterCode
        {
            get { return _registerCode; }
            set { _registerCode = value; OnPropertyChanged("RegisterCode"); }
        }
        /// <summary>
        /// Shown after any failed check in Register; each passed step collapses it again before the
        /// next test.
        /// </summary>
        private Visibility _rgErrorVisible = Visibility.Collapsed;

        public Visibility RgErrorVisible
        {
            get { return _rgErrorVisible; }
            set { _rgErrorVisible = value; OnPropertyChanged("RgErrorVisible"); }
        }

        /// <summary>
        /// Set by Register to mark which input failed validation, so the view can highlight that
        /// field.
        /// </summary>
        private bool _isEmailAddressError;

        public bool IsEmailAddressError
        {
            get { return _isEmailAddressError; }
            set { _isEmailAddressError = value; OnPropertyChanged("IsEmailAddressError"); }
        }
        private bool _isRegisterCodeError;

        public bool IsRegisterCodeError
        {
            get { return _isRegisterCodeError; }
            set { _isRegisterCodeError = value; OnPropertyChanged("IsRegisterCodeError"); }
        }
        /// <summary>
        /// Collapsed while the form is empty and Visible once SetRegisterState fills it;
        /// IsRgBtnVisible is always set to the opposite value.
        /// </summary>
        private Visibility _isUnRgVisible = Visibility.Collapsed;

        public Visibility IsUnRgVisible
        {
            get { return _isUnRgVisible; }
            set { _isUnRgVisible = value; OnPropertyChanged("IsUnRgVisible"); }
        }
        private Visibility _isRgBtnVisible;

        public Visibility IsRgBtnVisible
        {
            get { return _isRgBtnVisible; }
            set { _isRgBtnVisible = value; OnPropertyChanged("IsRgBtnVisible"); }
        }
        /// <summary>
        /// Starts as English; RegisterInfoModel.EmailMaxWidth compares its language names to pick a
        /// width.
        /// </summary>
        private CultureInfo _currentLanguage = new CultureInfo("en-us");
        public CultureInfo CurrentLanguage
        {
            get { return _currentLanguage; }
            set { _currentLanguage = value; OnPropertyChanged("CurrentLanguage"); }
        }
        /// <summary>
        /// Writing RgState also raises a change for CloseBtnVisibility, because that property is
        /// computed from this field and has no setter of its own.
        /// </summary>
        private RegisterState _rgState;

        public RegisterState RgState
        {
            get { return _rgState; }
            set
            {
                _rgState = value;
                OnPropertyChanged("RgState");
                OnPropertyChanged("CloseBtnVisibility");
            }
        }

        private AutoCheckRgState _autoRgState;

        public AutoCheckRgState AutoRgState
        {
            get { return _autoRgState; }
            set { _autoRgState = value; OnPropertyChanged("AutoRgState"); }
        }
        private bool _isEmailAddressEnable = true;

        public bool IsEmailAddressEnable
        {
            get { return _isEmailAddressEnable; }
            set { _isEmailAddressEnable = value; OnPropertyChanged("IsEmailAddressEnable"); }
        }
        private bool _isRgCodeEnable = true;

        public bool IsRgCodeEnable
        {
            get { return _isRgCodeEnable; }
            set { _isRgCodeEnable = value; OnPropertyChanged("IsRgCodeEnable"); }
        }
        /// <summary>
        /// Filled by GetRegisterInfo from the licence data and passed to
        /// CommonUrlAction.OnRegisterStateChanged.
        /// </summary>
        private RegisterInfoModel _infoModel = new RegisterInfoModel();

        public RegisterInfoModel InfoModel
        {
            get { return _infoModel; }
            set { _infoModel = value; OnPropertyChanged("InfoModel"); }
        }
        private string _registerErrorInfo;

        public string RegisterErrorInfo
        {
            get { return _registerErrorInfo; }
            set { _registerErrorInfo = value; OnPropertyChanged("RegisterErrorInfo"); }
        }
        private string _welcomeString;

        public string WelcomeString
        {
            get { return _welcomeString; }
            set { _welcomeString = value; OnPropertyChanged("WelcomeString"); }
        }
        /// <summary>
        /// The close button hides while a registration check is running and shows in every other
        /// state.
        /// </summary>
        public Visibility CloseBtnVisibility
        {
            get
            {
                if (_rgState == RegisterState.IsRegisting)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        /// <summary>
        /// Set to true by Register just before the background check and cleared at the end of
        /// RegisterEvent, so only a result that follows a click changes the form.
        /// </summary>
        public bool IsHasClickRegister { get; set; }
        /// <summary>
        /// Keeps the trimmed e-mail and code that were actually submitted; RegisterEvent uses
        /// InitEmailAddress for the device-count failure case.
        /// </summary>
        public string InitEmailAddress { get; set; }
        public string InitRegisterCode { get; set; }
        #region Command
        private VMCommand _registerCommand;

        /// <summary>
        /// Created on first read and reused afterwards; the one-argument constructor gives a
        /// command that can always run.
        /// </summary>
        public VMCommand RegisterCommand
        {
            get
            {
                if (_registerCommand == null)
                {
                    _registerCommand = new VMCommand(Register);
                }
                return _registerCommand;
            }
        }

        /// <summary>
        /// Checks the e-mail first and the code second, returning at the first failure, then
        /// submits both and starts the asynchronous result check.
        /// </summary>
        private void Register(object para)
        {
            // Only space characters are stripped from both ends; tabs or other whitespace stay and
            // count toward validation.
            string curEmailAddress = EmailAddress.TrimStart(" ".ToCharArray()).TrimEnd(" ".ToCharArray());
            string curRegisterCode = RegisterCode.TrimStart(" ".ToCharArray()).TrimEnd(" ".ToCharArray());
            bool isEmailValid = Regex.IsMatch(curEmailAddress, @"[\w!#$%&'*+/=?^_`{|}~-]+(?:\.[\w!#$%&'*+/=?^_`{|}~-]+)*@(?:[\w](?:[\w-]*[\w])?\.)+[\w](?:[\w-]*[\w])?", RegexOptions.IgnoreCase);
            // Requires exactly five dash-separated alphanumeric groups of 6, 6, 6, 6 and 8
            // characters, 36 characters in all; IgnoreCase lets lowercase letters pass.
            bool isRegCodeValid = Regex.IsMatch(curRegisterCode, @"^[A-Z0-9]{6}-[A-Z0-9]{6}-[A-Z0-9]{6}-[A-Z0-9]{6}-[A-Z0-9]{8}$", RegexOptions.IgnoreCase);
            if (!isEmailValid)
            {
                IsEmailAddressError = true;
                RgErrorVisible = Visibility.Visible;
                return;
            }
            // Clears any earlier e-mail error before the code is tested, so a second attempt with
            // a fixed address removes its highlight.
            IsEmailAddressError = false;
            RgErrorVisible = Visibility.Collapsed;
            if (!isRegCodeValid)
            {
                IsRegisterCodeError = true;
                RgErrorVisible = Visibility.Visible;
                return;
            }
            IsRegisterCodeError = false;
            RgErrorVisible = Visibility.Collapsed;
            // A false result shows the generic error and leaves RgState unchanged;
            // IsRegisterCodeError stays false because the code format was valid.
            bool isRegisterValid = Weblog.Instance().Register(curEmailAddress, curRegisterCode);
            if (!isRegisterValid)
            {
                RgErrorVisible = Visibility.Visible;
                return;
            }
            // Stored before the check starts so RegisterEvent can read them after the typed fields
            // may have changed.
            InitEmailAddress = curEmailAddress;
            InitRegisterCode = curRegisterCode;
            // Entering IsRegisting also hides the close button through CloseBtnVisibility.
            RgState = RegisterState.IsRegisting;
            IsHasClickRegister = true;
            // The check runs on a thread-pool thread, which is why RegisterEvent later marshals
            // its UI updates through the dispatcher.
            Task.Factory.StartNew(() =>
            {
                // Removing before adding keeps exactly one subscription when Register runs more
                // than once; a second += without this would deliver every result twice.
                Weblog.Instance().CheckRegisterValidEvent -= RegisterEvent;
                Weblog.Instance().CheckRegisterValidEvent += RegisterEvent;
                Weblog.Instance().CheckRegisterInfoValid(true);
            });
        }
        private VMCommand _unRgCommand;

        public VMCommand UnRgCommand
        {
            get
            {
                if (_unRgCommand == null)
                {
                    _unRgCommand = new VMCommand(UnRegister);
                }
                return _unRgCommand;
            }
        }

        /// <summary>
        /// Clears the stored licence first, then returns to the empty form and notifies listeners.
        /// </summary>
        private void UnRegister(object para)
        {
            Weblog.Instance().RemoveRegisterInfo();
            RgState = RegisterState.CanRegister;
            SetUnRegisterState();
            // Runs after the stored info is removed and the form is reset, so the notification
            // sees the already unregistered state.
            CommonUrlAction.UnRegisterSuccess();
        }
        private VMCommand _purchaseCommand;

        public VMCommand PurchaseCommand
        {
            get
            {
                if (_purchaseCommand == null)
                {
                    _purchaseCommand = new VMCommand(Purchase);
                }
                return _purchaseCommand;
            }
        }

        private void Purchase(object para)
        {
            CommonUrlAction.BuyProduct();
        }
        private VMCommand _winUnLoadedCommand;

        public VMCommand WinUnLoadedCommand
        {
            get
            {
                if (_winUnLoadedCommand == null)
                {
                    _winUnLoadedCommand = new VMCommand(UnRegisterEvent);
                }
                return _winUnLoadedCommand;
            }
        }

        /// <summary>
        /// Bound to the window's unload so a closed window no longer receives check results through
        /// RegisterEvent.
        /// </summary>
        private void UnRegisterEvent(object para)
        {
            Weblog.Instance().CheckRegisterValidEvent -= RegisterEvent;
        }
        private VMCommand _closeCommand;

        public VMCommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                {
                    _closeCommand = new VMCommand(CloseWin);
                }
                return _closeCommand;
            }
        }
        /// <summary>
        /// Closes the window given as the parameter, with or without an owner.
        /// </summary>
        private void CloseWin(object para)
        {
            // A non-Window parameter, including null, makes the command do nothing.
            Window curWindow = para as Window;
            if (curWindow != null)//激活被遮盖的软件
            {
                if (curWindow.Owner != null)
                {
                    // Setting Topmost on and straight off brings the owner to the front without
                    // leaving it permanently above other windows.
                    curWindow.Owner.Topmost = true;
                    curWindow.Owner.Topmost = false;
                }
                curWindow.Close();
            }
        }
        private VMCommand _helpCommand;

        public VMCommand HelpCommand
        {
            get
            {
                if (_helpCommand == null)
                {
                    _helpCommand = new VMCommand(OpenHelpUrl);
                }
                return _helpCommand;
            }
        }

        private void OpenHelpUrl(object para)
        {
            CommonUrlAction.Support();
        }
        private VMCommand _queryAccountCommand;

        public VMCommand QueryAccountCommand
        {
            get
            {
                if (_queryAccountCommand == null)
                {
                    _queryAccountCommand = new VMCommand(QueryAccount);
                }
                return _queryAccountCommand;
            }
        }

        private void QueryAccount(object para)
        {
            CommonUrlAction.RegisterQuery();
        }
        private VMCommand _ProductSupportCommand;

        public VMCommand ProductSupportCommand
        {
            get
            {
                if (_ProductSupportCommand == null)
                {
                    _ProductSupportCommand = new VMCommand(ProductSupport);
                }
                return _ProductSupportCommand;
            }
        }

        private void ProductSupport(object para)
        {
            CommonUrlAction.Support();
        }
        private VMCommand _OrderProblemCommand;

        public VMCommand OrderProblemCommand
        {
            get
            {
                if (_OrderProblemCommand == null)
                {
                    _OrderProblemCommand = new VMCommand(OrderProblem);
                }
                return _OrderProblemCommand;
            }
        }

        private void OrderProblem(object para)
        {
            CommonUrlAction.OrderProblem();
        }
        private VMCommand _changeAccountCommand;

        public VMCommand ChangeAccountCommand
        {
            get
            {
                if (_changeAccountCommand == null)
                {
                    _changeAccountCommand = new VMCommand(ChangeAccount);
                }
                return _changeAccountCommand;
            }
        }

        /// <summary>
        /// Returns the form to the editable empty state without calling RemoveRegisterInfo, so the
        /// stored licence is left as it was.
        /// </summary>
        private void ChangeAccount(object para)
        {
            RgState = RegisterState.CanRegister;
            // The welcome resource is a format string whose first placeholder takes the
            // product-name resource.
            WelcomeString = string.Format(Application.Current.TryFindResource("CommonRg_WelcomeUse").ToString(),
             Application.Current.TryFindResource("CommonRg_ProductName").ToString());
            SetUnRegisterState();
        }
        #endregion


        /// <summary>
        /// Shows the registered view: fields are refilled from Weblog's stored e-mail and code and
        /// locked, and the register button is swapped for the unregister one.
        /// </summary>
        internal void SetRegisterState()
        {
            IsUnRgVisible = Visibility.Visible;
            IsRgBtnVisible = Visibility.Collapsed;
            EmailAddress = Weblog.Instance().GetRegEmail();
            IsEmailAddressEnable = false;
            RegisterCode = Weblog.Instance().GetRegCode();
            IsRgCodeEnable = false;
            // The code is written to the log only as "***", or as empty when none is stored.
            RegisterHelper.WriteLog($"RegisterEmail={EmailAddress},RegisterCode={(string.IsNullOrEmpty(RegisterCode) ? string.Empty : "***")}");
        }

        /// <summary>
        /// Reverse of SetRegisterState: clears and unlocks both fields and swaps the buttons back.
        /// </summary>
        internal void SetUnRegisterState()
        {
            IsUnRgVisible = Visibility.Collapsed;
            IsRgBtnVisible = Visibility.Visible;
            EmailAddress = string.Empty;
            RegisterCode = string.Empty;
            IsEmailAddressEnable = true;
            IsRgCodeEnable = true;
        }

        /// <summary>
        /// Reads licence data, usage counts, e-mail and expiry from Weblog, logs them and writes
        /// display strings into InfoModel; any exception is logged and leaves InfoModel partly
        /// updated.
        /// </summary>
        internal void GetRegisterInfo()
        {
            try
            {
                LicenceInfo licenceInfo = Weblog.Instance().GetLicenceInfo();
                int devicecount = Weblog.Instance().GetUsedDeviceCount();
                int pccount = Weblog.Instance().GetRecordPCCount();
                InfoModel.RegisterEmail = Weblog.Instance().GetRegEmail();
                InfoModel.RegisterVersion = licenceInfo.Key;
                var code = Weblog.Instance().GetRegCode();
                var sb = new StringBuilder("Register LicenceInfo:\n");
                sb.Append($"RegisterEmail={InfoModel.RegisterEmail},RegisterCode={(string.IsNullOrEmpty(code) ? string.Empty : "***")}\n");
                sb.Append(string.Format("Used Device count={0},Used PC count={1}\n", devicecount, pccount));
                sb.Append(string.Format("LicenceInfo:DeviceLimit={0},ExpireTime={1},PCLimit={2},TimeLimit={3}",
                licenceInfo.DeviceLimit, licenceInfo.ExpireTime, licenceInfo.PCLimit, licenceInfo.TimeLimit));
                RegisterHelper.WriteLog(sb.ToString());
                // Clamps the shown computer count: with a limit of 3, a recorded count of 5
                // displays as 3, and a count of 0 displays as 1.
                if (pccount > licenceInfo.PCLimit)
                {
                    pccount = licenceInfo.PCLimit;
                }
                else if (pccount == 0)
                {
                    pccount = 1;
                }
                // A limit of 0 means no limit, so the unlimited text replaces the "used of limit"
                // format; the device count itself is never clamped.
                if (licenceInfo.DeviceLimit == 0)
                {
                    InfoModel.RegisterDeviceLimitInfo = Application.Current.TryFindResource("CommonRg_Device_Unlimited").ToString();
                }
                else
                {
                    InfoModel.RegisterDeviceLimitInfo = string.Format(Application.Current.TryFindResource("CommonRg_Device").ToString(), devicecount, licenceInfo.DeviceLimit);
                }
                // When PCLimit is 0, a positive count was clamped to 0 above, but this branch
                // shows the unlimited text so that value is not displayed.
                if (licenceInfo.PCLimit == 0)
                {
                    InfoModel.RegisterPCLimitInfo = Application.Current.TryFindResource("CommonRg_Device_Unlimited").ToString();
                }
                else
                {
                    InfoModel.RegisterPCLimitInfo = string.Format(Application.Current.TryFindResource("CommonRg_Computer").ToString(), pccount, licenceInfo.PCLimit);
                }

                // Zero means a lifetime licence; any other value is taken as seconds counted from
                // 1970-01-01.
                ulong timeLimit = Weblog.Instance().GetExpiresTime();
                if (timeLimit == 0)
                {
                    InfoModel.RegisterExpDate = Application.Current.TryFindResource("CommonRg_LifeTime").ToString();
                }
                else
                {
                    // The 1970 start is shifted to local time before adding the seconds, so 86400
                    // yields the day after the local start date, shown as yyyy-MM-dd.
                    DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                    InfoModel.RegisterExpDate = dtStart.AddSeconds(timeLimit).ToString("yyyy-MM-dd");
                }
            }
            catch (Exception ex)
            {
                RegisterHelper.WriteLog("GetRegisterInfo exception:" + ex.Message + " ");
            }
        }
        /// <summary>
        /// Handles Weblog's check result, possibly on a non-UI thread: any result other than
        /// success removes the stored registration first, licence info is then reloaded and
        /// reported, and the form changes run on the dispatcher.
        /// </summary>
        internal void RegisterEvent(object sender, RegisterResult result)
        {
            RegisterHelper.WriteLog(string.Format("RegisterEvent RegisterResult={0}", result));
            // This removal happens whether or not the user clicked register, so a failed
            // background check also drops the saved registration.
            if (result != RegisterResult.RegisterSuccess)
            {
                Weblog.Instance().RemoveRegisterInfo();
                CommonUrlAction.UnRegisterSuccess();
            }
            // Runs before OnRegisterStateChanged so listeners receive InfoModel already refreshed
            // for this result.
            GetRegisterInfo();
            CommonUrlAction.OnRegisterStateChanged(result, InfoModel);
            // Invoke blocks the calling thread until the UI update finishes, and the try inside
            // keeps a resource lookup failure from propagating out of the dispatcher.
            Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    switch (result)
                    {
                        case RegisterResult.RegisterSuccess:
                            if (IsHasClickRegister)
                            {
                                WelcomeString = Application.Current.TryFindResource("CommonRg_registering_Succeed").ToString();
                                CommonUrlAction.RegisterSuccessNaviWebUrl();
                                // Reloaded once more after a successful clicked registration so
                                // the displayed info matches the new licence.
                                GetRegisterInfo();
                                RgState = RegisterState.RegisterSuccess;
                            }
                            break;
                        case RegisterResult.InvaliedRegisterCode:
                        case RegisterResult.InvaliedPrefixCode:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.RegisterFailed;
                                RegisterErrorInfo = Application.Current.TryFindResource("CommonRg_InvaliedCode").ToString();
                            }
                            break;
                        case RegisterResult.BlackRegisterCode:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.BlackOrWithOutAccount;
                                RegisterErrorInfo = Application.Current.TryFindResource("CommonRg_register_code_expired").ToString();
                                RegisterErrorInfo += " " + string.Format(Application.Current.TryFindResource("CommonRg_ContinueUsing").ToString(), Application.Current.Resources["CommonRg_ProductName"]);
                            }
                            break;
                        case RegisterResult.ExceededPCCount:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.BlackOrWithOutAccount;
                                // Shows the address currently in the e-mail field; the
                                // device-count-on-register case below uses InitEmailAddress, the
                                // value actually submitted.
                                InfoModel.RegisterEmail = MainViewModel.Instance.EmailAddress;
                                RegisterErrorInfo = Application.Current.TryFindResource("CommonRg_register_exceeded_pc_count").ToString();
                                RegisterErrorInfo += " " + string.Format(Application.Current.TryFindResource("CommonRg_ContinueUsing").ToString(), Application.Current.Resources["CommonRg_ProductName"]);
                            }
                            break;
                        case RegisterResult.ExceededDeviceCount:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.BlackOrWithOutAccount;
                                RegisterErrorInfo = Application.Current.TryFindResource("CommonRg_InvaliedCode").ToString();
                                RegisterErrorInfo += " " + string.Format(Application.Current.TryFindResource("CommonRg_ContinueUsing").ToString(), Application.Current.Resources["CommonRg_ProductName"]);
                            }
                            break;
                        case RegisterResult.CannotFindRegisterCode:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.BlackOrWithOutAccount;
                                RegisterErrorInfo = Application.Current.TryFindResource("CommonRg_register_code_no_record").ToString();
                                RegisterErrorInfo += " " + string.Format(Application.Current.TryFindResource("CommonRg_ContinueUsing").ToString(), Application.Current.Resources["CommonRg_ProductName"]);
                            }
                            break;
                        case RegisterResult.RegisterOutOffNetWork:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.RegisterOutOffNetWork;
                            }
                            break;
                        case RegisterResult.ExceededDeviceCountOnRegister:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.BlackOrWithOutAccount;
                                InfoModel.RegisterEmail = MainViewModel.Instance.InitEmailAddress;
                                RegisterErrorInfo = Application.Current.TryFindResource("CommonRg_register_exceeded_pc_device").ToString();
                                RegisterErrorInfo += " " + string.Format(Application.Current.TryFindResource("CommonRg_ContinueUsing").ToString(), Application.Current.Resources["CommonRg_ProductName"]);
                            }
                            break;
                        default:
                            break;
                    }
                    // Reset after every handled result, so only the first result following a click
                    // updates RgState and the error text.
                    IsHasClickRegister = false;
                }
                catch (Exception ex)
                {
                    RegisterHelper.WriteLog("RegisterEvent exception:" + ex.Message + " ");
                }
            });
        }
        /// <summary>
        /// Loads the four images from the paths in ResourceDictionaryHelper; a path that fails to
        /// load leaves its property null.
        /// </summary>
        internal void InitImages()
        {
            ImgSource = NewBitmapImage(ResourceDictionaryHelper.IconPath);
            ImgErrorSource = NewBitmapImage(ResourceDictionaryHelper.ErrorImagePath);
            ImgSmallErrorSource = NewBitmapImage(ResourceDictionaryHelper.SmallErrorImagePath);
            ImgSuccessSource = NewBitmapImage(ResourceDictionaryHelper.SuccessImagePath);
        }

        /// <summary>
        /// Returns null when any step throws, since the exception is swallowed and bitmapImage is
        /// still unassigned.
        /// </summary>
        private ImageSource NewBitmapImage(string iconPath)
        {
            BitmapImage bitmapImage = null;
            try
            {
                // Pack URIs are used directly without touching the file system.
                if (iconPath.StartsWith("pack"))
                {
                    bitmapImage = new BitmapImage(new Uri(iconPath, UriKind.RelativeOrAbsolute));
                    return bitmapImage;
                }
                // Other paths are first tried relative to the folder of the entry executable.
                string fullPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), iconPath);
                if (File.Exists(fullPath))
                {
                    bitmapImage = new BitmapImage(new Uri(fullPath, UriKind.RelativeOrAbsolute));
                }
                else
                {
                    // When no file exists there, the raw path is handed to the Uri constructor as
                    // given.
                    bitmapImage = new BitmapImage(new Uri(iconPath, UriKind.RelativeOrAbsolute));
                }
            }
            catch (Exception)
            {
            }
            return bitmapImage;
        }
    }
}
