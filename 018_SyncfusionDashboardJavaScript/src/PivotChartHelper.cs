/*
 * Carries pivot chart request state as settable properties with no logic, pairing an action and
 * drilled series with data sources and an OLAP data manager.
 */
using System;
using Syncfusion.Olap.Manager;
using Syncfusion.Olap.Reports;

namespace Syncfusion.Dashboard.JavaScript
{
    public class PivotChartHelper
    {
        public string action { get; set; }
        public string drilledSeries { get; set; }
        public Object customObject { get; set; }
        public Object dataSource { get; set; }
        public Syncfusion.Olap.Manager.OlapDataManager dataManager { get; set; }

        /// <summary>
        /// All three reports are held as strings, not report objects.
        /// </summary>
        public string olapReport { get; set; }
        public string currentReport { get; set; }
        public string clientReports { get; set; }
    }
}
