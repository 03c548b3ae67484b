namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Specifies how to obtain the credentials for connecting to external resources.
    /// External resources includes data sources used to create a data source tab, files used to create dashboard or sub reports in a dashboard, etc.
    /// </summary>
    public enum CredentialRetrieval
    {
        /// <summary>
        /// No authentication required for external resources. So it does not require any credentials and prompt for credentials.
        /// </summary>
        Prompt,

        /// <summary>
        /// Prompts to enter a credentials for connecting external sources that is persisted to a dashboard.
        /// </summary>
        Store,

        /// <summary>
        /// Prompts to enter the domain user name and password to connect with an external sources that is persisted to a dashboard.
        /// </summary>
        Integrated,

        /// <summary>
        /// THe dashboard will connect to the specified data source, but does not prompt for credentials and result in error.
        /// </summary>
        None
    }
}
