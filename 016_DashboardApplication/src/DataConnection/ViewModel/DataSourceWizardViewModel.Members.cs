namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.DataProvider;
    using DashboardApplication.DataConnection.Helpers;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.Localization;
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
        /// Releases the view models of every connection type.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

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

        /// <summary>
        /// Reads the schema of the chosen Excel, CSV, JSON or text file in the background.
        /// </summary>
        private void ConnectFileType(object sender)
        {
            this.ConnectInBackground(sender, this.ConnectExcelDataStorage, this.ConnectExcelDataStorageCompleted);
        }

        /// <summary>
        /// Reads the schema of the SQLite database in the background.
        /// </summary>
        private void ConnectSqlite(object sender)
        {
            this.ConnectInBackground(sender, (obj, args) => this.LoadSchema(args, ConnectionProviderType.Sqlite), (obj, args) => this.PublishConnectedSchema(args));
        }

        /// <summary>
        /// Reads the schema of the ODBC (ANSI SQL) source in the background.
        /// </summary>
        private void ConnectOdbcAnsiSqlServer(object sender)
        {
            this.ConnectInBackground(sender, (obj, args) => this.LoadSchema(args, ConnectionProviderType.OdbcAnsiSql), (obj, args) => this.PublishConnectedSchema(args));
        }

        /// <summary>
        /// Runs a schema load behind the waiting box, which can abort it.
        /// </summary>
        private void ConnectInBackground(object sender, DoWorkEventHandler load, RunWorkerCompletedEventHandler loaded)
        {
            if (this.WaitingBox != null && this.WaitingBox.IsBusy)
            {
                return;
            }

            this.sender = sender;
            this._backGroundWorker = new CancelSupportedBackgroundWorker { WorkerSupportsCancellation = true };
            this.WaitingBox = new AlertBox
            {
                WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataSourceConnect,
                WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect
            };
            this.WaitingBox.AbortButton.Click += (obj, args) =>
            {
                this._backGroundWorker.CancelAsync();
                this._backGroundWorker.Abort();
                this._backGroundWorker.Dispose();
            };
            this.WaitingBox.IsBusy = true;
            this._backGroundWorker.DoWork += load;
            this._backGroundWorker.RunWorkerCompleted += loaded;
            this._backGroundWorker.RunWorkerAsync(this.ConnectionString);
        }

        /// <summary>
        /// Reads the schema of the connection string the worker was given; a failure is logged
        /// and shown, and ends the run as cancelled.
        /// </summary>
        private void LoadSchema(DoWorkEventArgs args, ConnectionProviderType connectionType)
        {
            try
            {
                args.Result = this.PopulateSchemaInformation((string)args.Argument, connectionType, OdbcDbmsType.None, true, this.User);
                args.Cancel = this._backGroundWorker.CancellationPending;
            }
            catch (Exception ex)
            {
                args.Cancel = true;
                if (ex is System.Threading.ThreadAbortException || ex.InnerException is System.Threading.ThreadAbortException)
                {
                    this.Dispatcher.Invoke(new Action(() => this.WaitingBox.IsBusy = false));
                    return;
                }

                ExceptionLog.WriteExceptionLog(ex);
                AlertBox.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }

        /// <summary>
        /// Hands a loaded schema to the data design view and closes the wizard; an empty schema
        /// is reported and the wizard stays open.
        /// </summary>
        private void PublishConnectedSchema(RunWorkerCompletedEventArgs args)
        {
            this.WaitingBox.IsBusy = false;
            if (args.Cancelled || args.Result == null)
            {
                Keyboard.Focus(this.sender as DataSourceWizard);
                return;
            }

            this.SchemaInfoCollection = (List<SchemaInfo>)args.Result;
            if (this.SchemaInfoCollection.Count == 0)
            {
                AlertBox.Show(ResourceWrapper.DataSourceAlertZeroTable, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                Keyboard.Focus(this.sender as DataSourceWizard);
                return;
            }

            this.iEventAggregator.GetEvent<PubSubDataConnectionEvent>().Publish(new DataConnectionEventArgs
            {
                ForceRefresh = this.IsReconnect,
                NewConnectionString = this.ConnectionString,
                NewConnectionType = this.ConnectionType,
                NewOdbcDbmsType = OdbcDbmsType.None,
                SchemaInfoCollection = this.SchemaInfoCollection
            });
            var mainWindowViewModel = (Application.Current.MainWindow as MainWindow).ViewModel;
            mainWindowViewModel.IsEdited = this.IsReconnect;
            if (mainWindowViewModel.IsEdited)
            {
                mainWindowViewModel.EditedDataSourceNames = mainWindowViewModel.EditedDataSourceNames ?? new ObservableCollection<string>();
                string dataSourceName = RdbDictionary[this.DataSourceName].DataEngine.DataSourceName;
                if (!mainWindowViewModel.EditedDataSourceNames.Contains(dataSourceName))
                {
                    mainWindowViewModel.EditedDataSourceNames.Add(dataSourceName);
                }
            }

            this.IsClose = true;
        }

        /// <summary>
        /// Checks that the chosen connection has what it needs and tells the user what is
        /// missing; OK when something is missing (the caller stops), None when the connection can
        /// be tried. A test connection needs no database name.
        /// </summary>
        private void ValidateCredentials(out MessageBoxResult result, bool isTestConnection = false)
        {
            string missing = null;
            switch (this.ConnectionType)
            {
                case ConnectionProviderType.Sql:
                    missing = MissingServerCredential(this.SqlViewModel.Model, this.SqlViewModel.Model.ServerName, this.SqlViewModel.Model.AuthenticationType == AuthenticationProvider.SqlAuthentication, isTestConnection);
                    break;
                case ConnectionProviderType.PostgreSql:
                    missing = MissingServerCredential(this.PostgreSqlViewModel.Model, this.PostgreSqlViewModel.Model.ServerName, true, isTestConnection);
                    break;
                case ConnectionProviderType.Ssas:
                    missing = MissingServerCredential(this.SsasViewModel.Model, this.SsasViewModel.Model.CubePath, this.SsasViewModel.Model.AuthenticationType == AuthenticationProvider.SqlAuthentication, isTestConnection);
                    break;
                case ConnectionProviderType.Hive:
                    missing = string.IsNullOrEmpty(this.HiveViewModel.Model.ServerName) ? ResourceWrapper.DataConnectionAlertBoxMessageServerNameNotEmpty : null;
                    break;
                case ConnectionProviderType.File:
                    missing = string.IsNullOrEmpty(this.ConnectionString) ? MissingFile(this.FileViewModel.Model) : null;
                    break;
                case ConnectionProviderType.Sqlite:
                    missing = string.IsNullOrEmpty(this.ConnectionString) ? MissingFile(this.SqLiteViewModel.Model) : null;
                    break;
                case ConnectionProviderType.Salesforce:
                    missing = string.IsNullOrEmpty(this.SalesForceViewModel.Model.Url) ? ResourceWrapper.DataConnectionAlertBoxMessageEmpty : MissingUserCredential(this.SalesForceViewModel.Model.UserName, this.SalesForceViewModel.Model.Password);
                    break;
                case ConnectionProviderType.AzureTableStorage:
                    missing = string.IsNullOrEmpty(this.AzureTableStorageViewModel.Model.AccountName) ? ResourceWrapper.AccountNameShouldNotEmpty
                        : string.IsNullOrEmpty(this.AzureTableStorageViewModel.Model.AccountKey) ? ResourceWrapper.AccountKeyShouldNotEmpty : null;
                    break;
                case ConnectionProviderType.WebDataConnector:
                    var web = this.WebDataConnectorViewModel;
                    missing = string.IsNullOrEmpty(web.Rest) ? ResourceWrapper.DataConnectionAlertBoxMessageEmpty
                        : web.AuthenticationType == 0 ? MissingUserCredential(web.UserName, web.Password) : null;
                    break;
                case ConnectionProviderType.Odbc:
                    result = this.OdbcViewModel.ValidateConnectionString(isTestConnection) ? MessageBoxResult.OK : MessageBoxResult.None;
                    return;
                case ConnectionProviderType.OdbcAnsiSql:
                    result = this.OdbcAnsiSqlViewModel.IsInvalidConnectionString(isTestConnection) ? MessageBoxResult.OK : MessageBoxResult.None;
                    return;
            }

            result = missing == null ? MessageBoxResult.None : AlertBox.Show(missing, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
        }

        private static string MissingServerCredential(ConnectionParameter model, string serverName, bool needsUser, bool isTestConnection)
        {
            if (string.IsNullOrEmpty(serverName))
            {
                return ResourceWrapper.DataConnectionAlertBoxMessageServerNameNotEmpty;
            }

            string missingUser = needsUser ? MissingUserCredential(model.UserName, model.Password) : null;
            return missingUser ?? (!isTestConnection && string.IsNullOrEmpty(model.Database) ? ResourceWrapper.DatabaseNameShouldNotEmpty : null);
        }

        private static string MissingUserCredential(string userName, string password)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return string.IsNullOrEmpty(password) ? ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty : ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty;
            }

            return string.IsNullOrEmpty(password) ? ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty : null;
        }

        private static string MissingFile(ConnectionParameter model)
        {
            if (!model.IsCloud)
            {
                return ResourceWrapper.FilePathShouldNotEmpty;
            }

            return string.IsNullOrEmpty(model.CloudType) ? ResourceWrapper.SelectCloudTypeAlertMessage : ResourceWrapper.ValidCloudUrlAlertMessage;
        }
    }
}
