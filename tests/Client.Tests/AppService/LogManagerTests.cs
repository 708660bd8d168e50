/*
 * Logs a line made unique by a Guid through LogManager's logger, then reads it back from
 * logs\test.log under the test's base directory.
 */
using System;
using System.IO;
using AppService.Component;
using Xunit;

namespace Client.Tests.AppService
{
    public class LogManagerTests
    {
        [Fact]
        public void LoggerWritesThroughConfigBesideTheAssembly()
        {
            var line = "line " + Guid.NewGuid();

            LogManager.GetLog4logger("LogManagerTests").Info(line);

            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", "test.log");
            // FileShare.ReadWrite lets the file be read while the logger may still hold it open
            // for writing.
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Assert.Contains("LogManagerTests INFO " + line, reader.ReadToEnd());
            }
        }
    }
}
