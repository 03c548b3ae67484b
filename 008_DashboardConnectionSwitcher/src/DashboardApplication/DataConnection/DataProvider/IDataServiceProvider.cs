namespace DashboardApplication.DataConnection.DataProvider
{
    using Syncfusion.Dashboard.Base.Data;
    using System.Collections.Generic;
    using System.Windows.Data;

    /// <summary>
    /// Interface which gives the list of provider info.
    /// </summary>
    public interface IDataServiceProvider
    {
        /// <summary>
        /// Get the collection view of the data source provider.
        /// </summary>
        /// <returns>The provider info collections.</returns>
        ListCollectionView GenerateDataSourceComboBoxItems();

        /// <summary>
        /// Gets the collection of the schema info for the given connection.
        /// </summary>
        /// <param name="connectionString">The selected connection string.</param>
        /// <param name="connectionType">The type of the connection.</param>
        /// <param name="odbcDbmsServerType">ODBC DBMS type</param>
        /// <param name="isConnectionStatusInfoEnabled">Specifies whether the status should be updated to the status bar or not.</param>
        /// <returns>Returns the schema info collection.</returns>
        List<SchemaInfo> PopulateSchemaInformation(string connectionString, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsServerType, bool isConnectionStatusInfoEnabled);
    }
}
