/*
 * Checks that the logger class's Logger method, given the folder, an exception, a log4net logger,
 * the config path and a project name, sends the rolling appender's output to an error file in that
 * folder instead of the file the config names.
 */
using System;
using System.IO;
using System.Linq;
using log4net;
using Syncfusion.VSExtension.Logger;
using Xunit;

namespace VSExtensionLogger.Tests
{
    public class SyncfusionLoggerTests
    {
        [Fact]
        public void TheRollingAppenderIsPointedAtTheProjectsErrorFile()
        {
            var folder = Path.Combine(Path.GetTempPath(), "vslogger-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var config = Path.Combine(folder, "Log4net.config");
            File.WriteAllText(config,
                "<log4net><appender name=\"RollingLogFileAppender\" type=\"log4net.Appender.RollingFileAppender\">" +
                "<file value=\"" + Path.Combine(folder, "elsewhere.log") + "\" /><appendToFile value=\"true\" />" +
                "<rollingStyle value=\"Date\" /><datePattern value=\"yyyyMMdd'.log'\" /><staticLogFileName value=\"false\" />" +
                "<layout type=\"log4net.Layout.PatternLayout\"><conversionPattern value=\"%level %message%newline%exception\" /></layout>" +
                "</appender><root><level value=\"ALL\" /><appender-ref ref=\"RollingLogFileAppender\" /></root></log4net>");

            SyncfusionLogger.Logger(folder, new InvalidOperationException("wizard failed"), LogManager.GetLogger(typeof(SyncfusionLoggerTests)), config, "Sample");
            // Shutdown flushes and closes all appenders, so the file is complete and readable.
            LogManager.Shutdown();

            // Single throws when no file or more than one matches the pattern.
            var written = Directory.GetFiles(folder, "Syncfusion_Sample_Error_*").Single();
            Assert.Contains("wizard failed", File.ReadAllText(written));
            // The file named in the config is never created.
            Assert.False(File.Exists(Path.Combine(folder, "elsewhere.log")));
        }
    }
}
