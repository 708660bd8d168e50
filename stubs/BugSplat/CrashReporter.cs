// Stand-in for the BugSplat crash-report client (not served by NuGet). It uploads nothing: each
// handler writes one report as a text file into a crash-reports folder under the program's base
// directory, then raises exceptionHandled. It never ends the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace BugSplat
{
    public static class CrashReporter
    {
        private static string _database;
        private static string _application;
        private static string _version;

        public static bool QuietMode { get; set; }

        public static bool ExitOnError { get; set; }

        public static List<string> AdditionalFiles { get; set; } = new List<string>();

        public static string UserDescription { get; set; }

        /// <summary>
        /// Raised with the exception after its report is written.
        /// </summary>
        public static event Action<Exception> exceptionHandled;

        /// <summary>
        /// senderPath names the upload program of the real client; nothing is sent here.
        /// </summary>
        public static void Init(string database, string application, string version, string senderPath)
        {
            _database = database;
            _application = application;
            _version = version;
        }

        public static void AppDomainUnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            Report(e.ExceptionObject as Exception);
        }

        public static void TaskSchedulerUnobservedTaskExceptionHandler(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Report(e.Exception);
        }

        public static void DispatcherUnhandledExceptionHandler(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            e.Handled = true;
            Report(e.Exception);
        }

        private static void Report(Exception exception)
        {
            var text = new StringBuilder();
            text.AppendLine("Database: " + _database);
            text.AppendLine("Application: " + _application);
            text.AppendLine("Version: " + _version);
            text.AppendLine("Description: " + UserDescription);
            text.AppendLine("Exception: " + exception);
            foreach (var file in AdditionalFiles)
            {
                text.AppendLine("File: " + Path.GetFileName(file));
            }
            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "crash-reports");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "crash-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".txt"), text.ToString());
            exceptionHandled?.Invoke(exception);
        }
    }
}
