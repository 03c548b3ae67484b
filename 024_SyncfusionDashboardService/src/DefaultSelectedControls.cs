namespace Syncfusion.DashboardService
{
    /// <summary>
    /// Unset IsFirstItemByDefault stays false, so no first item is picked by default.
    /// </summary>
    public class DefaultSelectedControls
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
        /// Need to get or set the first item by default
        /// </summary>
        public bool IsFirstItemByDefault
        {
            get;
            set;
        }
    }
}
