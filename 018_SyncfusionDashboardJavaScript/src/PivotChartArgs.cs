/*
 * Holds pivot chart values as plain object properties with no logic, so callers must cast each to
 * its real type.
 */
namespace Syncfusion.Dashboard.JavaScript
{
    public class PivotChartArgs
    {
        public object JsonRecords { get; set; }
        public object OlapReport { get; set; }

        public object AnalysisMode { get; set; }

        public object Exception { get; set; }

        public object PageSettings { get; set; }

        public object HeaderCounts { get; set; }

        public object ClientReports { get; set; }
    }
}
