/*
 * Supplies the data source choices for a grouped combo box and fetches the schema list for a
 * connection by passing the connection string to a helper chosen by provider type.
 * GenerateDataSourceComboBoxItems builds a fixed list, wraps it in a ListCollectionView grouped by
 * Category, and stores that view in DataSourceComboItemsCollectionView. PopulateSchemaInformation
 * runs the matching helper and returns its ListOfSchema, or an empty list for provider types it
 * does not handle.
 */
using System.Collections.Generic;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using DashboardApplication.DataConnection.DataProvider;
using DashboardConnectionSwitcher.Helpers;
using DashboardConnectionSwitcher.Model;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Connection;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
using Syncfusion.Dashboard.Common;
using Syncfusion.Dashboard.Json.Serializer;
using Syncfusion.Dashboard.Serialization.Helpers;
using Syncfusion.Dashboard.Shared.Wpf;
using ConnectionParameter = DashboardConnectionSwitcher.DataProvider.ConnectionParameter;

namespace DashboardConnectionSwitcher.DataProvider
{
    public class ConnectionSwitcherDataProvider : IDataServiceProvider
    {
        /// <summary>
        /// Holds the view built by the last GenerateDataSourceComboBoxItems call; each call
        /// replaces it with a new view.
        /// </summary>
        public ListCollectionView DataSourceComboItemsCollectionView { get; set; }
        #region Methods
        /// <summary>
        /// To generate the grouped data source combo box items
        /// </summary>
        /// <returns>returns the combo box items</returns>
        public ListCollectionView GenerateDataSourceComboBoxItems()
        {
            // Order matters here: groups appear in the order their category is first met, and
            // items keep list order within each group, so File comes first and Others last.
            List<DataSourceComboItem> listDataSourceComboItems = new List<DataSourceComboItem>();
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Microsoft Excel", Category = "File" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "CSV", Category = "File" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "JSON", Category = "File" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Text", Category = "File" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Microsoft SQL Server", Category = "Database" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Microsoft SQL Server Analysis Services", Category = "Database" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "PostgreSQL", Category = "Database" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "SQLite", Category = "Database" });
            // Some names repeat across categories, such as Microsoft SQL Server under Database and
            // ODBC, and Hive under ODBC and Others; only the Category tells these items apart.
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Microsoft SQL Server", Category = "ODBC" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "MySQL", Category = "ODBC" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Oracle", Category = "ODBC" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Hive", Category = "ODBC" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Microsoft Access", Category = "ODBC" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Others(ANSI SQL)", Category = "ODBC" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Microsoft Azure Table Storage", Category = "Azure" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Salesforce", Category = "Others" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Spark SQL", Category = "Others" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Web Data Source", Category = "Others" });
            listDataSourceComboItems.Add(new DataSourceComboItem() { Name = "Hive", Category = "Others" });
            DataSourceComboItemsCollectionView = new ListCollectionView(listDataSourceComboItems);

            if (DataSourceComboItemsCollectionView.GroupDescriptions != null)
            {
                // Grouping by the value of the Category property gives one header per distinct
                // category: File, Database, ODBC, Azure and Others.
                DataSourceComboItemsCollectionView.GroupDescriptions.Add(new PropertyGroupDescription("Category"));
            }

            return DataSourceComboItemsCollectionView;
        }

        /// <summary>
        /// To populate the schema information from datasource
        /// </summary>
        /// <param name="connectionString">connection string</param>
        /// <param name="connectionType">connection type</param>
        /// <param name="odbcDbmsServerType">odbc dbms server type</param>
        /// <param name="isConnectionStatusInfoEnabled">whether connection status info is enabled</param>
        /// <returns>returns the schema information</returns>
        public List<SchemaInfo> PopulateSchemaInformation(string connectionString, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsServerType, bool isConnectionStatusInfoEnabled)
        { 
            List<SchemaInfo> schemaNames = new List<SchemaInfo>();
            // Provider types without a case here, such as MSSQLSERVERAS, fall through and return
            // the empty list created above.
            switch (connectionType)
            {
                case ConnectionProviderType.SQL:
                case ConnectionProviderType.ODBC:
                case ConnectionProviderType.File:
                case ConnectionProviderType.SQLCE:
                case ConnectionProviderType.POSTGRESQL:
                    // The helper fills its ListOfSchema and is disposed when the block ends, after
                    // that list reference has been taken.
                    using (SchemaInfoHelper schemaHelper = new SchemaInfoHelper(connectionString, connectionType, odbcDbmsServerType, true, null))
                    {
                        schemaHelper.PopulateSchemas();
                        schemaNames = schemaHelper.ListOfSchema;
                    }

                    break;
                case ConnectionProviderType.OdbcAnsiSql:
                    OdbcAnsiSqlHelper odbcHelper = new OdbcAnsiSqlHelper(connectionString, true, null);
                    odbcHelper.PopulateSchema();
                    schemaNames = odbcHelper.ListOfSchema;
                    break;
                case ConnectionProviderType.SQLite:
                    SqliteSchemaInfoHelper sqliteHelper = new SqliteSchemaInfoHelper(connectionString, true, null);
                    sqliteHelper.PopulateSchema();
                    schemaNames = sqliteHelper.ListOfSchema;
                    break;
                case ConnectionProviderType.AzureTableStorage:
                    // The Azure helper's ListOfSchema is read directly, with no separate populate
                    // call, and the helper is disposed after the reference is copied.
                    using (AzureTableStorageHelper azureHelper = new AzureTableStorageHelper(connectionString))
                    {
                        schemaNames = azureHelper.ListOfSchema;
                    }

                    break;
            }

            return schemaNames;
        }
        #endregion Methods
    }
}
