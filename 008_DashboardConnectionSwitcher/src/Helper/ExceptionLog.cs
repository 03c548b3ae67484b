/*
 * Turns an exception into a multi-line text block for a log. The block starts with a timestamp
 * line, then adds the message, the stack trace and the first-level inner exception when each is
 * present. The method is static and keeps no state, so any caller can use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DashboardConnectionSwitcher.Helper
{
    /// <summary>
    /// Used to log exception.
    /// </summary>
    public class ExceptionLog
    {
        /// <summary>
        /// This method used to build the exception log
        /// </summary>
        /// <param name="exception">pass the exception</param>
        /// <returns>returns the exception</returns>
        public static string BuildLogLine(Exception exception)
        {
            StringBuilder excepionString = new StringBuilder();
            // Uses local time formatted with the invariant culture, so the month is always a full
            // English month name, followed by the day, a four-digit year and 24-hour time,
            // whatever the user's locale.
            excepionString.Append("Date : " + DateTime.Now.ToString("MMMM-dd-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            excepionString.Append(Environment.NewLine);


            // A null exception yields only the date line and its newline.
            if (exception != null)
            {
                excepionString.Append("Exception Message : " + exception.Message);
                if (!string.IsNullOrEmpty(exception.StackTrace))
                {
                    excepionString.Append(Environment.NewLine);
                    excepionString.Append("Exception Stack Trace: " + exception.StackTrace);
                }

                // Only the direct inner exception is written; deeper nested inner exceptions are
                // not walked.
                if (exception.InnerException != null && !string.IsNullOrEmpty(exception.InnerException.Message))
                {
                    excepionString.Append(Environment.NewLine);
                    excepionString.Append("Inner Exception Message: " + exception.InnerException.Message);
                    excepionString.Append(Environment.NewLine);

                    if (!string.IsNullOrEmpty(exception.InnerException.StackTrace))
                    {
                        excepionString.Append("Inner Exception Stacktrace: " + exception.InnerException.StackTrace);
                    }
                }

                // A closing newline keeps consecutive entries from running together when they are
                // appended to one log.
                excepionString.Append(Environment.NewLine);
            }

            return excepionString.ToString();
        }
    }
}
