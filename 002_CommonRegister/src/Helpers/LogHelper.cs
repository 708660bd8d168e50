/*
 * Static front for an injected ILog. Nothing is written until InitLogger supplies a logger.
 * WriteErrorLog and WriteExceptionLog drop a repeat of the same text within one minute of the last
 * one that was logged. WriteTime logs timestamps only when IsLogTest is set.
 */
using System;

namespace CommonRegister.Helpers
{
    public class LogHelper
    {
        /// <summary>
        /// The last text logged and when. Repeats within one minute of that time are suppressed.
        /// </summary>
        private static string lastError = string.Empty;

        private static DateTime lastErrorTime = DateTime.Now;

        private static string lastException = string.Empty;

        private static DateTime lastExceptionTime = DateTime.Now;

        private static ILog _logger;

        public static bool IsLogTest
        {
            get; set;
        }

        /// <summary>
        /// Replaces the logger. Passing null silences every method.
        /// </summary>
        public static void InitLogger(ILog logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Exceptions from the logger are swallowed, so logging never breaks the caller.
        /// </summary>
        public static void WriteLog(string format, params object[] paras)
        {
            try
            {
                if (_logger != null)
                {
                    _logger.WriteLog(format, paras);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Only the format string is compared, not paras. For example, with calls at 10:00:00 and
        /// 10:00:30 the second is dropped, even with other arguments; a call at 10:01:05 is logged
        /// and restarts the minute.
        /// </summary>
        public static void WriteErrorLog(string format, params object[] paras)
        {
            if (lastError == format)
            {
                if (DateTime.Now < lastErrorTime.AddMinutes(1))
                {
                    return;
                }
            }
            lastError = format;
            lastErrorTime = DateTime.Now;
            WriteLog("CommonRegister Error:" + format, paras);
        }

        public static void WriteTime(string descprition)
        {
            if (!IsLogTest) return;
            WriteLog(string.Format("{0}:{1}", descprition, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
        }

        public static void WriteExceptionLog(string format, Exception exception)
        {
            try
            {
                string str = exception.Message;
                if (lastException == str)
                {
                    // Keyed on the exception message. Unlike WriteErrorLog, IsLogTest turns
                    // suppression off here.
                    if (DateTime.Now < lastExceptionTime.AddMinutes(1) && !IsLogTest)
                    {
                        return;
                    }
                }
                lastException = str;
                lastExceptionTime = DateTime.Now;
                if (_logger != null)
                {
                    _logger.WriteExceptionLog("CommonRegister Exception:" + format, exception);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Unlike the other methods, this overload has no try/catch, so an exception thrown by the
        /// logger reaches the caller.
        /// </summary>
        public static void WriteLog(object obj)
        {
            if (_logger != null)
            {
                _logger.WriteLog(obj);
            }
        }
    }
}
