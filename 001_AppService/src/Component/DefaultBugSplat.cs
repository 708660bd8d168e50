/*
 * Connects application crash reporting to the BugSplat crash reporter, and is exported through MEF
 * as the IBugSplat implementation. InitBugSplat has to be called before any exception arrives. It
 * stores the application, configures the reporter from the application config, and hooks the
 * app-domain, dispatcher and unobserved-task exception sources. When the reporter signals a
 * handled exception, OnBugSplatEvent reduces it to its base exception, logs it, asks the
 * application to show its exit message and raises HappendBugSplateEvent.
 */
using AppService.Core;
using System;
using System.IO;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using log4net;

namespace AppService.Component
{
    [Export(typeof(IBugSplat))]
    public class DefaultBugSplat : IBugSplat
    {
        #region field
        ITSApplication _app;
        log4net.ILog logger = LogManager.GetLog4logger("DefaultBugSplat");
        public event EventHandler HappendBugSplateEvent;
        #endregion
        #region IBugSplat

        /// <summary>
        /// 默认实现也可自定义
        /// </summary>
        public DefaultBugSplat()
        {

        }

        public void InitBugSplat(ITSApplication app)
        {
            _app = app;
            if (string.IsNullOrEmpty(TSApplication.appConfig.Bugsplat_DataBase) ||
                string.IsNullOrEmpty(TSApplication.appConfig.Bugsplat_Name))
            {
                // A missing database or name is only logged, and initialization still goes ahead
                // with those empty values.
                logger.Error(new Exception("BugSplat not Init"));
            }
            BugSplat.CrashReporter.Init(TSApplication.appConfig.Bugsplat_DataBase,
             TSApplication.appConfig.Bugsplat_Name,
             TSApplication.appConfig.Version.ToString(),Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BsSndRpt.exe"));
            BugSplat.CrashReporter.QuietMode = true;
            BugSplat.CrashReporter.ExitOnError = true;
            // If the log folder exists, the files in it at this moment are attached to crash
            // reports; files created later are not in the list.
            if (Directory.Exists(TSApplication.appConfig.Bugsplat_loggerFolder))
                BugSplat.CrashReporter.AdditionalFiles = new List<String>(Directory.GetFiles(TSApplication.appConfig.Bugsplat_loggerFolder));
            else
                logger.Error(new DirectoryNotFoundException(TSApplication.appConfig.Bugsplat_loggerFolder + " not found."));
            AppDomain.CurrentDomain.UnhandledException += BugSplat.CrashReporter.AppDomainUnhandledExceptionHandler;
            // Dispatcher exceptions pass through a local filter first rather than going straight
            // to the reporter.
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException += BugSplat.CrashReporter.TaskSchedulerUnobservedTaskExceptionHandler;
            BugSplat.CrashReporter.exceptionHandled += OnBugSplatEvent;
        }

        void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            var comEx = e.Exception as COMException;
            // A COM exception with exactly this error code is marked handled and dropped, so it
            // never reaches the crash reporter.
            if (comEx != null && comEx.ErrorCode == -2147221040)
            {
                e.Handled = true;
                return;
            }
            BugSplat.CrashReporter.DispatcherUnhandledExceptionHandler(sender, e);
        }

        public void OnBugSplatEvent(Exception e)
        {
            Execute.OnUIThread(() =>
            {
                var be = e.GetBaseException();
                if (be != null)
                    e = be;
                // The name of the failing method becomes the report's user description.
                if (e.TargetSite != null)
                    BugSplat.CrashReporter.UserDescription = e.TargetSite.Name;
                logger.Error(e);
                // Relies on _app having been set by InitBugSplat.
                _app.OnExceptionExitMessage(e);
                HappendBugSplateEvent?.Invoke(this, new EventArgs());
            });
        }

        #endregion
    }
}
