namespace DashboardConnectionSwitcher.DataProvider
{
    using Syncfusion.Dashboard.Base.Data;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Provide the collection of the connection parameters for the SQL and Analytics DataSources.
    /// </summary>
    public interface IConnectionProvider
    {
       /// <summary>
        /// Gets the database (catalog) collection for Analytics DataSource.
        /// </summary>
        /// <param name="connectionString">The connection string to get collections.</param>
        /// <param name="connectionProviderType">The type of the connection.</param>
        /// <param name="odbcDbmsType">ODBC DBMS type</param>
        /// <returns>The database (catalog) collection for Analytics server.</returns>
        ObservableCollection<string> GetDataProviderDatabases(string connectionString, ConnectionProviderType connectionProviderType, OdbcDbmsType odbcDbmsType);

        /// <summary>
        /// Gets the collection of server names (Instances for SQL sever and Servers for Analytics) for the given connection type.
        /// </summary>
        /// <param name="connectionType">The type of the connection.</param>
        /// <param name="odbcDbmsType">ODBC DBMS type</param>
        /// <returns>The collection of server names for the given connection string.</returns>
        ObservableCollection<string> GetDataProviderServerNames(ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType);

        /// <summary>
        /// Gets the collection of cube name.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="connectionProviderType">The type of the connection.</param>
        /// <returns>The collection of cube names alone.</returns>
        ObservableCollection<string> GetCube(string connectionString, ConnectionProviderType connectionProviderType);

        /// <summary>
        /// Gets the consolidated connection string.
        /// </summary>
        /// <param name="connectionParameter">The connection parameter.</param>
        /// <returns>Returns the consolidated connection string.</returns>
        string TestConnectionStringWithoutDataBaseName(ConnectionParameter connectionParameter);
    }
}
