namespace DashboardApplication.DataConnection.DataProvider
{
    using System.Collections.Generic;
    using System.Windows.Data;
    using DashboardApplication.CustomControls;
    using DashboardApplication.CustomControls.AlertWindows;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// The data source wizard's services: the list of data source types, the schema of a
    /// connection, and whether a connection can be opened.
    /// </summary>
    public interface IDataServiceProvider
    {
        ListCollectionView GenerateDataSourceComboBoxItems();

        List<SchemaInfo> PopulateSchemaInformation(string conString, ConnectionProviderType connectionProviderTypeType, OdbcDbmsType odbcDbmsServerType, bool isConnectionStatusInfoEnabled, CurrentUser user, AlertBox WaitingBox);

        bool IsConnectionExists(string connectionString, ConnectionProviderType connectionType, IAlertBoxService iAlertBoxService, string filePath);
    }
}
