/*
 * Sets the host up at startup. The base startup stores the config, then a MEF container over the
 * AppService assembly backs IoC, the crash reporter starts, languages load, and the register
 * dialogs get their logger, event handlers and links.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using AppService;
using AppService.Component;
using AppService.Core;
using CommonRegister.Helpers;

namespace ClientSample
{
    /// <summary>
    /// The host's part: the config, the IoC hooks, the crash reporter, the languages, and the
    /// logger and links of the CommonRegister dialogs.
    /// </summary>
    public partial class App : TSApplication
    {
        /// <summary>
        /// Lies under the program's base directory and serves as both the crash reporter's log
        /// folder and the folder the feedback packs.
        /// </summary>
        private static readonly string LogsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");

        private CompositionContainer container;

        protected override void OnStartup(StartupEventArgs e)
        {
            // Must run first, because it assigns appConfig before anything below uses the
            // application.
            base.OnStartup(e);

            container = new CompositionContainer(new AssemblyCatalog(typeof(IBugSplat).Assembly));
            // Takes the first export matching the type and contract name; a null key matches the
            // type's default contract, and when nothing matches, First throws
            // InvalidOperationException.
            IoC.GetInstance = (type, key) => container.GetExports(type, null, key).First().Value;
            // A null contract name returns every export of the type, lazily evaluated by Select.
            IoC.GetAllInstances = type => container.GetExports(type, null, null).Select(export => export.Value);

            IoC.Get<IBugSplat>().InitBugSplat(this);

            Components.LanSer.SetLanguageRegisterKey(@"SOFTWARE\ClientSample");
            Components.LanSer.Init(null, new List<Uri> { new Uri("pack://application:,,,/ClientSample;component/en-US.xaml") });

            var sampleLog = new SampleLog();
            LogHelper.InitLogger(sampleLog);
            // They may arrive on a worker thread, so they are only logged.
            CommonUrlAction.RegisterStateChangedEvent += (result, info) => sampleLog.WriteLog("Licence state: {0}", result);
            CommonUrlAction.UnRegisterSuccessEvent += () => sampleLog.WriteLog("Licence removed.");
            CommonUrlAction.CompressLog = () => LogsFolder;
            CommonUrlAction.BuyUrl = "https://www.example.com/buy";
            CommonUrlAction.SupportUrl = "https://www.example.com/support";
            CommonUrlAction.RegisterQueryUrl = "https://www.example.com/retrieve";
            CommonUrlAction.OrderProblemUrl = "https://www.example.com/order";
            CommonUrlAction.RegisterSuccessUrl = "https://www.example.com/thanks";
        }

        public override AppConfig InitConfig()
        {
            return new AppConfig
            {
                Bugsplat_DataBase = "ClientSample",
                Bugsplat_Name = "ClientSample",
                Bugsplat_loggerFolder = LogsFolder,
                Version = Assembly.GetExecutingAssembly().GetName().Version
            };
        }

        public override void OnExceptionExitMessage(Exception ex)
        {
            // Shows the exception's message and then ends the application once the box is closed.
            MessageBox.Show(ex.Message, "ClientSample", MessageBoxButton.OK, MessageBoxImage.Error);
            Shutdown();
        }

        public override void OnCheckFilesBeModified()
        {
            // Rebuilds the static config; its values are constants, the logs folder and the
            // running assembly's version, so it matches the one made at startup.
            appConfig = InitConfig();
        }
    }
}
