using System;
namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// to hold the control lyout revision information that requested by users
    /// </summary>
    public class DashboardControlLayoutSettings
    {
        /// <summary>
        /// control key
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// control value
        /// </summary>
        public Object Value { get; set; }
    }
}
