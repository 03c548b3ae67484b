namespace DashboardConnectionSwitcher.DataProvider
{
    /// <summary>
    /// A contact for the connection view model with the connection parameters and providers.
    /// </summary>
    public interface IConnectionViewModel
    {
        /// <summary>
        /// Gets the connection string from the connection parameter.
        /// </summary>
        void GetDataConnectionString();

        /// <summary>
        /// Gets the database collection from the server name for SQL and Analytics.
        /// </summary>
        void GetDataConnectionDatabases();

        /// <summary>
        /// Gets the collection of server names (Instances for SQL sever and Servers for Analytics) for the given connection type.
        /// </summary>
        void GetDataConnectionServerNames();

        /// <summary>
        /// Get the collection of cube for the selected connection string
        /// </summary>
        void GetCube();
    }
}
