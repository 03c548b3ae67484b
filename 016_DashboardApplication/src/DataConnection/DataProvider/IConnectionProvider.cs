namespace DashboardApplication.DataConnection.DataProvider
{
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using DashboardApplication.DataConnection.Model;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// Lists the servers, databases and cubes a connection view model offers, and tests a
    /// connection before a database is chosen.
    /// </summary>
    public interface IConnectionProvider
    {
        Task<ObservableCollection<string>> GetDataProviderDatabases(string connectionString, ConnectionProviderType connectionProviderType, OdbcDbmsType odbcDbmsType);

        ObservableCollection<string> GetDataProviderServerNames(ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType);

        ObservableCollection<string> GetCube(string connectionString, ConnectionProviderType connectionProviderType);

        string TestConnectionStringWithoutDataBaseName(ConnectionParameter connectionParameter);
    }
}
