namespace DashboardApplication.DataConnection.ViewModel
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using DashboardApplication.DataConnection.DataProvider;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.RestApi;
    using Syncfusion.Dashboard.Base.Engine;

    /// <summary>
    /// The wizard's web request state, and the schema, data source list and engine services it
    /// hands on to its data service provider and to the data sources it keeps.
    /// </summary>
    public partial class DataSourceWizardViewModel : DependencyObject, INotifyPropertyChanged
    {
        // The request of the web data connector, kept between connects; originalParam is its URL
        // before parameter values are put in.
        private ConnectionParameters param = new ConnectionParameters();
        private string originalParam;
        private RestApiServer apiServer = new RestApiServer();

        // The wizard window that started the current connect.
        private object sender;

        /// <summary>
        /// The engines of every data source the designer holds.
        /// </summary>
        internal static List<RelationalEngine> GetRelationalEngines()
        {
            return RdbDictionary.Values.Select(item => item.DataEngine).ToList();
        }

        /// <summary>
        /// Releases every data source the designer holds and forgets them.
        /// </summary>
        internal static void DisposeDictionary()
        {
            foreach (var item in RdbDictionary.Values)
            {
                item.Dispose();
            }

            RdbDictionary.Clear();
        }

        /// <summary>
        /// Fills the data source types of the wizard's type list.
        /// </summary>
        private void GenerateComboBoxItems()
        {
            this.DataSourceComboItemsCollectionView = this.dataServiceProvider.GenerateDataSourceComboBoxItems();
        }

        /// <summary>
        /// Reads the schema of the connection through the data service provider, which reports
        /// its progress on the wizard's waiting box.
        /// </summary>
        internal List<SchemaInfo> PopulateSchemaInformation(string connectionString, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsServerType, bool isConnectionStatusInfoEnabled, CurrentUser user)
        {
            return this.dataServiceProvider.PopulateSchemaInformation(connectionString, connectionType, odbcDbmsServerType, isConnectionStatusInfoEnabled, user, this.WaitingBox);
        }

        /// <summary>
        /// Reads the schema of a file connection whose password the given box asks for.
        /// </summary>
        internal List<SchemaInfo> PopulateSchemaInformation(string connectionString, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsServerType, bool isConnectionStatusInfoEnabled, CurrentUser user, ExcelPasswordBox excelPasswordBox)
        {
            this.ExcelPasswordBox = excelPasswordBox;
            return this.PopulateSchemaInformation(connectionString, connectionType, odbcDbmsServerType, isConnectionStatusInfoEnabled, user);
        }
    }
}
