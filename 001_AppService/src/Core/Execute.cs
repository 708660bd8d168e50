using System;
using System.Windows;

namespace AppService.Core
{
    /// <summary>
    /// 在界面线程上执行
    /// </summary>
    public static class Execute
    {
        /// <summary>
        /// Runs at once when already on the UI thread or when no application runs; otherwise waits
        /// for the application's dispatcher to run it.
        /// </summary>
        public static void OnUIThread(Action action)
        {
            var dispatcher = Application.Current == null ? null : Application.Current.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }
}
