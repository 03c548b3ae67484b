namespace DashboardApplication.Startup.Properties
{
    /// <summary>
    /// The designer's fixed names that its saved files carry.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The module name of the user filters that the dashboard designer makes; a data source is
        /// saved with these only.
        /// </summary>
        internal static string DashboardDesigner
        {
            get { return "DashboardDesigner"; }
        }
    }
}
