/*
 * Hands out log4net loggers by name or type after configuring log4net once from config\log.config
 * under the application base directory.
 */
namespace AppService.Component
{
    using log4net;
    using log4net.Config;
    using System.IO;

    /// <summary>
    /// 日志管理器
    /// </summary>
    public class LogManager
    {
        static LogManager()
        {
            var info = new FileInfo(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, @"config\log.config"));
            // The static constructor runs before the first GetLog4logger call, so loggers obtained
            // here, such as the one LanguageService creates in its field initializer, see this
            // configuration.
            XmlConfigurator.Configure(info);
        }

        /// <summary>
        /// Log4net 日志接口实现
        /// </summary>
        /// <param name="name">name</param>
        /// <returns>ILog接口实现</returns>
        public static log4net.ILog GetLog4logger(string name)
        {
            return log4net.LogManager.GetLogger(name);
        }

        /// <summary>
        /// Log4net 日志接口实现
        /// </summary>
        /// <param name="t">t</param>
        /// <returns>ILog接口实现</returns>
        public static log4net.ILog GetLog4logger(System.Type t)
        {
            return log4net.LogManager.GetLogger(t);
        }
    }
}
