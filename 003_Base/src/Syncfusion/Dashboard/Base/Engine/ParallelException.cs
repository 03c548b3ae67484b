using System;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// The failure of one widget's fetch among those run at the same time: the error and the
    /// report of the widget, so that the widget can be named and fetched again.
    /// </summary>
    public class ParallelException : Exception
    {
        public ParallelException(Exception exception, string reportName)
            : base(exception?.Message, exception)
        {
            this.ReportName = reportName;
        }

        /// <summary>Gets the error the widget's fetch raised.</summary>
        public Exception ExceptionMessage
        {
            get { return this.InnerException; }
        }

        /// <summary>Gets the name of the widget's report.</summary>
        public string ReportName { get; private set; }
    }
}
