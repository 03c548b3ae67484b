using System;
using System.Globalization;
using System.Text;
using log4net;

namespace DashboardApplication
{
    /// <summary>
    /// Writes the designer's exceptions to its log, through log4net as the application
    /// configures it at startup.
    /// </summary>
    public static class ExceptionLog
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ExceptionLog));

        /// <summary>
        /// Logs the exception, with the query that failed and the method, source file and line
        /// it came from when the caller names them.
        /// </summary>
        public static void WriteExceptionLog(this Exception exception, string query = null, string methodName = null, string fileName = null, int lineNumber = 0)
        {
            string line = BuildLogLine(exception, query);
            if (!string.IsNullOrEmpty(fileName))
            {
                line = "File : " + fileName + " (" + lineNumber.ToString(CultureInfo.InvariantCulture) + ")" + Environment.NewLine + line;
            }

            if (!string.IsNullOrEmpty(methodName))
            {
                line = "Method : " + methodName + Environment.NewLine + line;
            }

            Log.Error(line);
        }

        /// <summary>
        /// Logs a line of information, such as the file that the designer opened.
        /// </summary>
        public static void WriteInformationToExceptionLog(string information)
        {
            Log.Info("Date : " + DateTime.Now.ToString("MMMM-dd-yyyy HH:mm:ss", CultureInfo.InvariantCulture) + Environment.NewLine + information);
        }

        /// <summary>
        /// Builds the log text of an exception: date, message, stack trace, the query and one
        /// level of inner exception.
        /// </summary>
        public static string BuildLogLine(Exception exception, string query)
        {
            StringBuilder logLine = new StringBuilder();
            logLine.Append("Date : " + DateTime.Now.ToString("MMMM-dd-yyyy HH:mm:ss", CultureInfo.InvariantCulture));
            logLine.Append(Environment.NewLine);
            if (exception != null)
            {
                logLine.Append("Exception Message : " + exception.Message);
                if (!string.IsNullOrEmpty(exception.StackTrace))
                {
                    logLine.Append(Environment.NewLine);
                    logLine.Append("Exception Stack Trace: " + exception.StackTrace);
                }

                if (!string.IsNullOrEmpty(query))
                {
                    logLine.Append(Environment.NewLine);
                    logLine.Append("Query : " + query);
                }

                if (exception.InnerException != null && !string.IsNullOrEmpty(exception.InnerException.Message))
                {
                    logLine.Append(Environment.NewLine);
                    logLine.Append("Inner Exception Message: " + exception.InnerException.Message);
                    if (!string.IsNullOrEmpty(exception.InnerException.StackTrace))
                    {
                        logLine.Append(Environment.NewLine);
                        logLine.Append("Inner Exception Stacktrace: " + exception.InnerException.StackTrace);
                    }
                }

                logLine.Append(Environment.NewLine);
            }

            return logLine.ToString();
        }
    }
}
