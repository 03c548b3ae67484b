using System;

namespace DashboardApplication
{
    /// <summary>
    /// A package in the designer's recent list (RecentReportPath.xml): a local file, or one
    /// downloaded from a dashboard server with its item id.
    /// </summary>
    public class RecentReport
    {
        public Guid Id { get; set; }

        public bool IsLocal { get; set; }

        public string ReportName { get; set; }

        public string ReportPath { get; set; }

        public string ToolTip { get; set; }
    }
}
