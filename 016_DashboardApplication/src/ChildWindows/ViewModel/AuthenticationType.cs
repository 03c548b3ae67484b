namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// The way the log-on window signs in to the dashboard server; LogOnViewModel keeps it as
    /// its number.
    /// </summary>
    public enum AuthenticationType
    {
        /// <summary>The user name and password typed in the window.</summary>
        BasicAuth = 0
    }
}
