namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// A dashboard in the designer's recent dashboards list (RecentDashboards.xml).
    /// </summary>
    public class RecentDashboard
    {
        public string DashboardName { get; set; }

        public string DashboardPath { get; set; }

        public bool IsChecked { get; set; }
    }
}
