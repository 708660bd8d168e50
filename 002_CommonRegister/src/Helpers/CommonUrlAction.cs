using System;
using System.Diagnostics;
using CommonRegister.ViewModels;
using DllWrapper.Register;

namespace CommonRegister.Helpers
{
    /// <summary>
    /// The links and callbacks that the host program sets. A link that is not set opens nothing.
    /// </summary>
    public static class CommonUrlAction
    {
        public static string BuyUrl { get; set; }
        public static string SupportUrl { get; set; }
        public static string RegisterQueryUrl { get; set; }
        public static string OrderProblemUrl { get; set; }
        public static string RegisterSuccessUrl { get; set; }

        /// <summary>
        /// Returns the folder whose log files the feedback packs.
        /// </summary>
        public static Func<string> CompressLog { get; set; }

        /// <summary>
        /// Raised when the stored licence is removed.
        /// </summary>
        public static event Action UnRegisterSuccessEvent;

        /// <summary>
        /// Raised with every answer of the licence check, and the registered details when known.
        /// </summary>
        public static event Action<RegisterResult, RegisterInfoModel> RegisterStateChangedEvent;

        public static void BuyProduct()
        {
            OpenUrl(BuyUrl);
        }

        public static void Support()
        {
            OpenUrl(SupportUrl);
        }

        public static void RegisterQuery()
        {
            OpenUrl(RegisterQueryUrl);
        }

        public static void OrderProblem()
        {
            OpenUrl(OrderProblemUrl);
        }

        public static void RegisterSuccessNaviWebUrl()
        {
            OpenUrl(RegisterSuccessUrl);
        }

        public static void UnRegisterSuccess()
        {
            UnRegisterSuccessEvent?.Invoke();
        }

        public static void OnRegisterStateChanged(RegisterResult result, RegisterInfoModel info)
        {
            RegisterStateChangedEvent?.Invoke(result, info);
        }

        /// <summary>
        /// Opens the link in the default browser.
        /// </summary>
        private static void OpenUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            LogHelper.WriteLog("CommonUrlAction open url:" + url);
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("CommonUrlAction open url", ex);
            }
        }
    }
}
