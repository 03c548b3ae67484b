/*
 * Writes an exception to a log4net error log: each call reloads log4net's XML configuration,
 * points the file appender named "RollingLogFileAppender" at a per-project file under the given
 * folder, then logs the exception.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using System;
using System.IO;
using System.Linq;

namespace Syncfusion.VSExtension.Logger
{
    /// <summary>
    /// Syncfusion logger modification
    /// </summary>
    public static class SyncfusionLogger
    {
        /// <summary>
        /// Log the messages
        /// </summary>
        /// <param name="path"></param>
        /// <param name="exception"></param>
        /// <param name="log"></param>
        /// <param name="installationPath"></param>
        /// <param name="projectName"></param>
        public static void Logger(string path, Exception exception, ILog log, string installationPath, string projectName)
        {
            // Path.Combine with one argument returns installationPath unchanged, so it must be the
            // full path of the configuration file itself.
            XmlConfigurator.Configure(new FileInfo(Path.Combine(installationPath)));
            var rootAppender = LogManager.GetLoggerRepository().GetAppenders().OfType<FileAppender>().FirstOrDefault(fa => fa.Name == "RollingLogFileAppender");
            if (rootAppender != null)
            {
                // For project "Grid" the file becomes "<path>/Syncfusion_Grid_Error_".
                rootAppender.File = Path.Combine(path, "Syncfusion_" + projectName + "_Error_");
                // log4net applies a changed File property only after ActivateOptions reopens the
                // appender.
                rootAppender.ActivateOptions();
            }
            // If no appender matched, the error goes only where the loaded configuration sends it.
            log.Error(exception);
        }
    }
}
