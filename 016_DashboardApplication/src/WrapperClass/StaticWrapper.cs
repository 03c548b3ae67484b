using System.IO;
using System.Linq;
using DashboardApplication.DesignerLogManager;
using log4net;
using log4net.Appender;

namespace DashboardApplication.WrapperClass
{
    /// <summary>
    /// The <c>IStaticWrapper</c> the main window hands its view model: the static event logger
    /// behind an instance.
    /// </summary>
    public class StaticWrapper : IStaticWrapper
    {
        /// <summary>
        /// Starts a new event log file for this instance of the designer and returns its path.
        /// </summary>
        public string CreateLogFile()
        {
            EventLogger.CreateNewLogFile();
            FileAppender appender = LogManager.GetRepository().GetAppenders().OfType<FileAppender>().FirstOrDefault();
            return appender != null ? Path.GetFullPath(appender.File) : EventLogger.OutputLogFilePath;
        }
    }
}
