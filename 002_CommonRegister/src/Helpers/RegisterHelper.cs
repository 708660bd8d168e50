/*
 * Static front end to the Weblog instance: answers registration and device-limit queries and opens
 * the registration window on the UI thread. Every window path first calls SetInfos to load
 * language resources, the product name and the view model's language. It then fills the shared
 * MainViewModel singleton and shows a MainWin bound to it. AutoCheckRegisterState subscribes to
 * the validity event and starts a check. The handler shows a non-modal prompt only while
 * IsAutoCheck is still true, and it removes stored registration info for any result other than
 * Success.
 */
using DllWrapper.Register;
using System;
using System.Globalization;
using Weblog = DllWrapper.Weblog.__nabaa111dbbab812e2ffa3ab7;

namespace CommonRegister.Helpers
{
    /// <summary>
    /// 以下类请只用作静态方法调用，跟以前的单例类的用法不同。
    /// </summary>
    public class RegisterHelper
    {
        /// <summary>
        /// Because the second Obsolete argument is true, any reference to Instance is a compile
        /// error, so callers must use the static members directly.
        /// </summary>
        [Obsolete("此方法已无效，该对象的方法已全部改成静态方法，将解决方案中所有的RegisterHelper.Instance替换成RegisterHelper即可", true)]
        public static RegisterHelper Instance { get { return null; } }
        /// <summary>
        /// Runs ResourceDictionaryHelper.Init once, before the first use of any static member of
        /// this class.
        /// </summary>
        static RegisterHelper()
        {
            ResourceDictionaryHelper.Init();
        }

        /// <summary>
        /// Owner window for the automatic prompt. AutoCheckRegisterState stores it, and the
        /// validity handler reads it later.
        /// </summary>
        static System.Windows.Window owner = null;
        /// <summary>
        /// True from AutoCheckRegisterState until the next manual window opens. The handler shows
        /// its prompt only while this is true.
        /// </summary>
        private static bool IsAutoCheck = false;
        /// <summary>
        /// Culture for the automatic prompt. It stays en-us until AutoCheckRegisterState stores its
        /// argument.
        /// </summary>
        private static CultureInfo _autoCheckLanguage = new CultureInfo("en-us");

        internal static void WriteLog(string log)
        {
            LogHelper.WriteLog("RegisterHelper Log:" + log);
        }

        /// <summary>
        /// Calls SetInfos first so both looked-up texts come in the requested culture with the
        /// product name filled in. It then opens the modal window in the BlackOrWithOutAccount
        /// state, carrying that message.
        /// </summary>
        public static void ShowDeviceLimitDialog(string[] deviceids, string productName, CultureInfo culture, System.Windows.Window owner)
        {
            SetInfos(culture,productName);
            CommonRegister.ViewModels.MainViewModel.Instance.RegisterErrorInfo = System.Windows.Application.Current.TryFindResource("CommonRg_register_exceeded_pc_device").ToString() + " " + string.Format(System.Windows.Application.Current.TryFindResource("CommonRg_ContinueUsing").ToString(), System.Windows.Application.Current.Resources["CommonRg_ProductName"]);
            ShowRegisterWin(culture,productName,owner,RegisterState.BlackOrWithOutAccount);
        }
        /// <summary>
        /// 判断是否超过设备个数,超过个数返回true
        /// </summary>
        /// <param name="deviceids"></param>
        /// <returns></returns>
        public static bool IsExceedDeviceLimit(string[] deviceids)
        {
            var Register = Weblog.Instance();
            int newDeviceCount = 0;
            // A limit of 0 is treated as no limit, so the answer is false without counting.
            int limitCount = Register.GetLicenceInfo().DeviceLimit;
            if (limitCount == 0)
                return false;
            int usedCount = Register.GetUsedDeviceCount();
            WriteLog(string.Format("Get LicenceInfo, DeviceLimit={0},UsedCount={1}", limitCount, usedCount));
            // Only ids the Weblog instance does not already know count as new, and the method
            // returns true as soon as used plus new exceeds the limit. Example: limit 3, used 2,
            // id a known, ids b and c unknown. b gives 2+1=3, which is not over; c gives 2+2=4, so
            // the result is true. The same unknown id listed twice counts twice. An empty array
            // gives false, and a null array throws at the foreach.
            foreach (var id in deviceids)
            {
                if (!Register.ExistDeviceID(id))
                {
                    newDeviceCount++;
                    WriteLog(string.Format("Device {0} is not used before. New Device count={1}",id,newDeviceCount));
                    if (usedCount + newDeviceCount > limitCount)
                    {
                        return true;
                    }
                }              
            }
            return false;
        }
        /// <summary>
        /// 是否为注册版本
        /// </summary>
        /// <returns></returns>
        public static bool IsRegsitered()
        {
            return Weblog.Instance().IsRegsitered();
        }

        public static void GetRegisterInfo(out string email, out string code)
        {
            var Register = Weblog.Instance();
            email = Register.GetRegEmail();
            code = Register.GetRegCode();                     
        }

        public static void AddRegisterDevice(string deviceid)
        {
            var Register = Weblog.Instance();
            // Checking existence first means an id is added only when it is not yet recorded.
            if (!Register.ExistDeviceID(deviceid))
            {
                Register.AddDeviceID(deviceid);
            }
        }

        internal static void SetInfos(CultureInfo culture, string productName)
        {
            // Language resources load first because later TryFindResource calls read from them. A
            // null, empty or whitespace product name keeps whatever CommonRg_ProductName already
            // holds.
            ResourceDictionaryHelper.InitLanguageResource(culture);
            if (!string.IsNullOrWhiteSpace(productName))
                System.Windows.Application.Current.Resources["CommonRg_ProductName"] = productName;
            CommonRegister.ViewModels.MainViewModel.Instance.CurrentLanguage = culture;
        }
        /// <summary>
        /// 跳转到注册界面，不论什么状态被调用，显示或关闭注册界面
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="productName"></param>
        public static void ShowReigster(CultureInfo culture, string productName, System.Windows.Window owner)
        {
            //先判断客户端是否已注册过,注册过，则显示已注册信息。
            if (Weblog.Instance().IsRegsitered())
            {
                ShowRegisterInfoWin(culture, productName, owner);
            }
            else
            {
                // Both branches block until their window closes, since each window is shown
                // modally inside a synchronous Dispatcher.Invoke.
                ShowRegisterWin(culture, productName, owner,RegisterState.CanRegister);
            }
        }

        /// <summary>
        /// Reconfigures resources, turns off the automatic prompt, then builds and shows the window
        /// modally on the UI thread. Dispatcher.Invoke waits, so the caller blocks until the dialog
        /// closes.
        /// </summary>
        private static void ShowRegisterWin(CultureInfo culture, string productName, System.Windows.Window owner, RegisterState state = RegisterState.CanRegister)
        {
            SetInfos(culture, productName);
            //托管无UI界面的意外退出时触发的注册方式，需要将此处置于False
            IsAutoCheck = false;
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    MainWin win = new MainWin();
                    win.DataContext = CommonRegister.ViewModels.MainViewModel.Instance;
                    // The view model is the shared singleton, so the RgState set here persists,
                    // and the validity handler may later overwrite it.
                    CommonRegister.ViewModels.MainViewModel.Instance.RgState = state;
                    CommonRegister.ViewModels.MainViewModel.Instance.InitImages();
                    // Arabic, judged by the two-letter ISO code, flips the window to right-to-left
                    // layout; every other culture keeps the default.
                    if (culture.TwoLetterISOLanguageName == "ar")
                    {
                        win.FlowDirection = System.Windows.FlowDirection.RightToLeft;
                    }
                    if (owner != null)
                    {
                        win.Owner = owner;
                    }
                    win.ShowDialog();
                }
                catch (Exception e)
                {

                }
            });
        }

        /// <summary>
        /// UI产品，自动检测注册信息，进入注册界面
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="productName"></param>
        /// <param name="winOwner"></param>
        public static void AutoCheckRegisterState(CultureInfo culture, string productName, System.Windows.Window winOwner)
        {
            // Loads resources now because the handler later needs them for its localized texts.
            SetInfos(culture, productName);
            // Removing before adding keeps at most one subscription of this handler, however often
            // the method is called.
            Weblog.Instance().CheckRegisterValidEvent -= new CheckRegisterValidEventHandler(RegisterHelper_CheckRegisterValidEvent);
            Weblog.Instance().CheckRegisterValidEvent += new CheckRegisterValidEventHandler(RegisterHelper_CheckRegisterValidEvent);
            // IsAutoCheck, the culture and the owner are stored only after this call returns. The
            // handler reads them at the moment it runs.
            Weblog.Instance().CheckRegisterInfoValid(false);
            IsAutoCheck = true;
            _autoCheckLanguage = culture;
            owner = winOwner;
        }
        /// <summary>
        /// Shows the registered-info page on the UI thread, modally like the registration window.
        /// It sets RgState to RegisterSuccess, formats the welcome text with the product name as
        /// its only argument, and reloads the registration details into the view model.
        /// </summary>
        private static void ShowRegisterInfoWin(CultureInfo culture, string productName, System.Windows.Window owner)
        {
            try
            {
                SetInfos(culture, productName);
                IsAutoCheck = false;
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        MainWin win = new MainWin();
                        win.DataContext = CommonRegister.ViewModels.MainViewModel.Instance;
                        CommonRegister.ViewModels.MainViewModel.Instance.RgState = RegisterState.RegisterSuccess;
                        CommonRegister.ViewModels.MainViewModel.Instance.InitImages();
                        CommonRegister.ViewModels.MainViewModel.Instance.WelcomeString = string.Format(System.Windows.Application.Current.TryFindResource("CommonRg_WelcomeUse").ToString(), System.Windows.Application.Current.TryFindResource("CommonRg_ProductName").ToString());
                        CommonRegister.ViewModels.MainViewModel.Instance.GetRegisterInfo();
                        if (culture.TwoLetterISOLanguageName == "ar")
                        {
                            win.FlowDirection = System.Windows.FlowDirection.RightToLeft;
                        }
                        if (owner != null)
                        {
                            win.Owner = owner;
                        }
                        win.ShowDialog();
                    }
                    catch (Exception e)
                    {

                    }
                });
            }
            catch
            {

            }
        }

        /// <summary>
        /// Handles the validity result. It refreshes registration info in the view model, then, on
        /// the UI thread, maps the result to a message and page state and shows the prompt if the
        /// automatic check is still active. Back on the calling thread, it clears stored
        /// registration for any non-Success result and detaches itself, so a later check needs
        /// another AutoCheckRegisterState call.
        /// </summary>
        private static void RegisterHelper_CheckRegisterValidEvent(object sender, RegisterResult state)
        {
            try
            {
                CommonRegister.ViewModels.MainViewModel.Instance.GetRegisterInfo();
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        string infoString = string.Empty;
                        switch (state)
                        {
                            // This return, and the one for NoNetWork, only leaves the lambda. The
                            // code after Invoke still runs, and for NoNetWork that includes
                            // removing the stored registration.
                            case RegisterResult.Success:
                                return;
                            // Failed and NotExist set the prompt flag but leave RgState as it was.
                            // The other failing cases also switch RgState to
                            // BlackOrWithOutAccount.
                            case RegisterResult.Failed:
                            case RegisterResult.NotExist:
                                CommonRegister.ViewModels.MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                infoString = System.Windows.Application.Current.TryFindResource("CommonRg_InvaliedCode").ToString();
                                break;
                            case RegisterResult.Outdated:
                                //过期
                                CommonRegister.ViewModels.MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                CommonRegister.ViewModels.MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                infoString = System.Windows.Application.Current.TryFindResource("CommonRg_register_code_expired").ToString();
                                break;
                            case RegisterResult.MachineNumError:
                                CommonRegister.ViewModels.MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                CommonRegister.ViewModels.MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                infoString = System.Windows.Application.Current.TryFindResource("CommonRg_register_exceeded_pc_count").ToString();                                
                                break;
                            case RegisterResult.Error:
                                CommonRegister.ViewModels.MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                CommonRegister.ViewModels.MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                infoString = System.Windows.Application.Current.TryFindResource("CommonRg_InvaliedCode").ToString();
                                break;
                            case RegisterResult.Empty:
                                CommonRegister.ViewModels.MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                CommonRegister.ViewModels.MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                infoString = System.Windows.Application.Current.TryFindResource("CommonRg_register_code_no_record").ToString();
                                break;
                            case RegisterResult.NoNetWork:
                                //无网络有记录的界面
                                CommonRegister.ViewModels.MainViewModel.Instance.RgState = RegisterState.RegisterOutOffNetWork;
                                return;
                            case RegisterResult.OutOfDevice:
                                CommonRegister.ViewModels.MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                CommonRegister.ViewModels.MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                infoString = System.Windows.Application.Current.TryFindResource("CommonRg_register_exceeded_pc_device").ToString();
                                break;
                        }
                        // Appends the continue-using sentence with the product name. A result that
                        // matches no case leaves infoString empty and AutoRgState unchanged.
                        infoString = infoString + " " + string.Format(System.Windows.Application.Current.TryFindResource("CommonRg_ContinueUsing").ToString(), System.Windows.Application.Current.Resources["CommonRg_ProductName"]);
                        // The prompt needs both a failure case that set ShowPrompt and an
                        // automatic check that no manual window has superseded, since a manual
                        // window sets IsAutoCheck to false.
                        if (CommonRegister.ViewModels.MainViewModel.Instance.AutoRgState == AutoCheckRgState.ShowPrompt && IsAutoCheck)
                        {
                            CommonRegister.ViewModels.MainViewModel.Instance.RegisterErrorInfo = infoString;

                            MainWin win = new MainWin();
                            win.DataContext = CommonRegister.ViewModels.MainViewModel.Instance;
                            CommonRegister.ViewModels.MainViewModel.Instance.InitImages();
                            // Reapplies the culture saved by AutoCheckRegisterState, because any
                            // SetInfos call made since then replaces CurrentLanguage.
                            CommonRegister.ViewModels.MainViewModel.Instance.CurrentLanguage = _autoCheckLanguage;                             

                            if (_autoCheckLanguage.TwoLetterISOLanguageName == "ar")
                            {
                                win.FlowDirection = System.Windows.FlowDirection.RightToLeft;
                            }
                            if (owner != null)
                            {
                                win.Owner = owner;
                                // The owner stops taking clicks while the prompt is open and
                                // takes them again when it closes.
                                owner.IsHitTestVisible = false;
                                // Copying owner to a local keeps the Closed handler re-enabling
                                // this window even if a later AutoCheckRegisterState replaces the
                                // static field.
                                var promptOwner = owner;
                                win.Closed += (s, e) => promptOwner.IsHitTestVisible = true;
                            }
                            // Show, unlike ShowDialog, returns at once, so neither the Invoke nor
                            // the cleanup below waits for the prompt to close.
                            win.Show();
                        }
                    }
                    catch (Exception ex)
                    {
                        WriteLog("RegisterHelper_CheckRegisterValidEvent exception:"+ex.Message+" ");
                    }
                });
                //UI线程之外，移除本地注册信息
                if (state != RegisterResult.Success)
                {
                    // Runs after Invoke has returned, so the stored registration is cleared and
                    // listeners are told of the new state only after the prompt, if any, has been
                    // opened.
                    Weblog.Instance().RemoveRegisterInfo();
                    CommonUrlAction.UnRegisterSuccess();
                    CommonUrlAction.OnRegisterStateChanged(state, null);

                }
                // Detaching here ends the subscription made by AutoCheckRegisterState.
                Weblog.Instance().CheckRegisterValidEvent -= new CheckRegisterValidEventHandler(RegisterHelper_CheckRegisterValidEvent);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 检测自定义Url
        /// </summary>
        /// <returns></returns>
        public static WebPage CheckWebPageUrlOnStart()
        {
           return Weblog.Instance().CheckWebPageUrlOnStart();
        }
    }
}
