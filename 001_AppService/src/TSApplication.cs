/*
 * Base of the host App. On startup it first stores the subclass's InitConfig result in the static
 * appConfig and only then runs the normal WPF startup, so Startup handlers already see the config.
 */
namespace AppService
{
    using System;
    using System.Windows;

    /// <summary>
    /// 系统应用基类，宿主程序的App从此派生
    /// </summary>
    public abstract class TSApplication : Application, ITSApplication
    {
        /// <summary>
        /// 当前系统配置，在OnStartup中由InitConfig赋值
        /// </summary>
        public static AppConfig appConfig;

        protected override void OnStartup(StartupEventArgs e)
        {
            appConfig = this.InitConfig();
            base.OnStartup(e);
        }

        public abstract AppConfig InitConfig();

        public abstract void OnExceptionExitMessage(Exception ex);

        [Obsolete("不再处理重启相关操作")]
        public void OnRestart()
        {
        }

        public abstract void OnCheckFilesBeModified();
    }
}
