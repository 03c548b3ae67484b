/*
 * Plain data holder for map legend and label settings; legend placement uses the library's
 * DockPosition type.
 */
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;

namespace DashboardApplication.Modules.Controls
{
    public class MapPropertiesFromJS
    {
        public bool ShowLegend { get; set; }
        public DockPosition LegendPosition { get; set; }
        public bool EnableLegend { get; set; }
        /// <summary>
        /// Unvalidated string; any value is accepted.
        /// </summary>
        public string LabelPosition { get; set; }
        public bool DockType { get; set; }
    }
}
