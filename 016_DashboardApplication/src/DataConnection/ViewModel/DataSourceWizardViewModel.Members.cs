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
    }
}
