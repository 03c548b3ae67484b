using System;
namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// to hold the dashboard layout setting information that requested by user
    /// </summary>
    public class DashboardLayoutSettings
    {
        /// <summary>
        /// control key
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// layour setting value
        /// </summary>
        public Object Value { get; set; }
    }
}
