/*
 * Logging contract: formatted messages, arbitrary objects, and exceptions with a title.
 */
using System;

namespace CommonRegister.Helpers
{
    public interface ILog
    {
        void WriteLog(string format, params object[] args);
        void WriteLog(object obj);
        void WriteExceptionLog(string exceptionTitle, Exception ex);
    }
}
