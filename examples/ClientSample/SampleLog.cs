/*
 * Sends the register dialogs' log lines to a log4net logger named CommonRegister, at info level
 * for messages and error level for exceptions.
 */
using System;
using AppService.Component;

namespace ClientSample
{
    /// <summary>
    /// The CommonRegister dialogs' logger, written through the AppService log4net logger.
    /// </summary>
    internal class SampleLog : CommonRegister.Helpers.ILog
    {
        private readonly log4net.ILog log = LogManager.GetLog4logger("CommonRegister");

        public void WriteLog(string format, params object[] args)
        {
            // With no arguments the format is logged as it is, so braces in a plain message cannot
            // make string.Format throw.
            log.Info(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        public void WriteLog(object obj)
        {
            log.Info(obj);
        }

        public void WriteExceptionLog(string exceptionTitle, Exception ex)
        {
            log.Error(exceptionTitle, ex);
        }
    }
}
