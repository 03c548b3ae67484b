using System.Collections.Generic;

namespace Syncfusion.DashboardService
{
    /// <summary>
    /// Cultures has no initializer, so it stays null until set; check it before iterating.
    /// IsIFrameEnabled is false when unset.
    /// </summary>
    public class CustomWidgetCulture
    {
        /// <summary>
        /// Gets or sets the Report Name
        /// </summary>
        public string ReportName
        {
            get;
            set;
        }
        /// <summary>
        /// Need to get or set the tab pages are rendered as iFrame
        /// </summary>
        public bool IsIFrameEnabled
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the collection of culture names
        /// </summary>
        public List<string> Cultures
        {
            get;
            set;
        }
    }
}
