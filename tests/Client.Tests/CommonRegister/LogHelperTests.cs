/*
 * Tests CommonRegister's static LogHelper by pointing it at ListLog, an ILog that keeps each
 * written line in a list. xUnit makes a new class instance for each test, and the helper's state
 * is static. So the constructor and Dispose reset IsLogTest and the logger around every test. The
 * tests check that a repeated error format or exception message is dropped, that WriteTime writes
 * only while IsLogTest is true, and that no call throws without a logger.
 */
using System;
using System.Collections.Generic;
using CommonRegister.Helpers;
using Xunit;

namespace Client.Tests.CommonRegister
{
    // The classes of this collection write through the static LogHelper, so they run one at a time.
    [Collection("LogHelper")]
    public class LogHelperTests : IDisposable
    {
        private class ListLog : ILog
        {
            public readonly List<string> Lines = new List<string>();

            public void WriteLog(string format, params object[] args)
            {
                // With no args the format is kept as it is, so braces in a plain message never
                // reach string.Format.
                Lines.Add(args.Length == 0 ? format : string.Format(format, args));
            }

            public void WriteLog(object obj)
            {
                Lines.Add(obj.ToString());
            }

            public void WriteExceptionLog(string exceptionTitle, Exception ex)
            {
                Lines.Add(exceptionTitle + " " + ex.Message);
            }
        }

        private readonly ListLog _log = new ListLog();

        public LogHelperTests()
        {
            LogHelper.IsLogTest = false;
            LogHelper.InitLogger(_log);
        }

        public void Dispose()
        {
            LogHelper.IsLogTest = false;
            // Clearing the logger keeps later tests from writing into this instance's list.
            LogHelper.InitLogger(null);
        }

        [Fact]
        public void WriteErrorLogDropsARepeatOfTheSameFormatWithinAMinute()
        {
            // The Guid keeps the format unique, so no format logged earlier in the process can
            // make the first call look like a repeat.
            var format = "error {0} " + Guid.NewGuid();

            LogHelper.WriteErrorLog(format, 1);
            // Same format with a different argument still counts as a repeat, so arguments are not
            // what is compared.
            LogHelper.WriteErrorLog(format, 2);
            LogHelper.WriteErrorLog("other " + format, 3);

            // The expected lines show the prefix the helper adds, "CommonRegister Error:", with no
            // space before the message.
            Assert.Equal(new[] { "CommonRegister Error:" + string.Format(format, 1), "CommonRegister Error:other " + string.Format(format, 3) }, _log.Lines);
        }

        [Fact]
        public void WriteExceptionLogDropsARepeatedMessageUnlessIsLogTest()
        {
            var exception = new InvalidOperationException("failed " + Guid.NewGuid());

            LogHelper.WriteExceptionLog("first", exception);
            LogHelper.WriteExceptionLog("second", exception);
            LogHelper.IsLogTest = true;
            // The second call is dropped even with a new title, so only the message is compared.
            // Setting IsLogTest lets the third call through.
            LogHelper.WriteExceptionLog("third", exception);

            Assert.Equal(new[] { "CommonRegister Exception:first " + exception.Message, "CommonRegister Exception:third " + exception.Message }, _log.Lines);
        }

        [Fact]
        public void WriteTimeWritesOnlyWhileIsLogTest()
        {
            LogHelper.WriteTime("off");
            LogHelper.IsLogTest = true;
            LogHelper.WriteTime("on");

            // The line must begin with the text and a colon; the rest of it is not checked.
            Assert.StartsWith("on:", Assert.Single(_log.Lines));
        }

        [Fact]
        public void NothingThrowsWhileNoLoggerIsSet()
        {
            LogHelper.InitLogger(null);

            LogHelper.WriteLog("plain {0}", 1);
            LogHelper.WriteLog((object)"object");
            LogHelper.WriteErrorLog("error " + Guid.NewGuid());
            LogHelper.WriteExceptionLog("exception", new Exception(Guid.NewGuid().ToString()));
            LogHelper.IsLogTest = true;
            // The test passes if none of these calls throws.
            LogHelper.WriteTime("time");
        }
    }
}
