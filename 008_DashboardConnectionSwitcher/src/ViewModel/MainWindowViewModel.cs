/*
 * Runs a wizard that points the data connections stored in dashboard packages (.sydx) in one
 * folder at a newly configured connection, then writes those packages to an output folder. The
 * main page scans the folder and lists, per dashboard, the data sources whose stored connection
 * matches the selected type. The connection page validates and tests the new connection, and the
 * output page starts a background conversion. The conversion loads the new connection's schema,
 * compares each checked data source with it and shows any mismatches in a modal error report. It
 * then re-encrypts and replaces the connection settings and, for file-based sources, swaps the
 * bundled data files. Page flow is driven by Visibility properties on the shared MainWindowModel,
 * and ConnectionSwitcherViewModel holds the new connection's type, string and parameters that
 * every step reads.
 */
namespace DashboardConnectionSwitcher.ViewModel
{
    using DashboardConnectionSwitcher.Alertbox;
    using DashboardConnectionSwitcher.ChildWindows.Models;
    using DashboardConnectionSwitcher.ChildWindows.ViewModels;
    using DashboardConnectionSwitcher.ChildWindows.Views;
    using DashboardConnectionSwitcher.DataProvider;
    using DashboardConnectionSwitcher.Helper;
    using DashboardConnectionSwitcher.Model;
    using Microsoft.WindowsAzure.Storage.Blob;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using static Syncfusion.Dashboard.Base.Data.Connection.ConnectionModel;
    using Syncfusion.Dashboard.Base.Data.Helpers;
    using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
    using Syncfusion.Dashboard.Base.Data.RestApi;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Data.Odbc;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>
    /// Most work runs on BackgroundWorker threads, and additions to collections the view shows go
    /// through the application dispatcher. Model.DataSourceCollection is filled at scan time and
    /// then changed in place and serialized at the end, so a conversion writes whatever state the
    /// last scan produced.
    /// </summary>
    public class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Database connection to execute query and get results.
        /// </summary>
        private DbConnection dataBaseConnection;

        /// <summary>
        /// Initializes a new instance of the MainWindowViewModel class.
        /// </summary>
        public MainWindowViewModel()
        {
            // The model, the error report view model and the switcher view model are created
            // before the commands because the command handlers read them. Each command maps to one
            // private handler in the CommandExecution region.
            Model = new MainWindowModel();
            ErrorReportViewModel = new ErrorReporViewModel();
            SwitcherViewModel = new ConnectionSwitcherViewModel();
            CancelCommand = new RelayCommand(CancelCommandExecution);
            BrowseCommand = new RelayCommand(BrowseCommandExecuted);
            MainPageNextCommnad = new RelayCommand(MainPageNextCommandExecute);
            ConnectionDetailPageNextCommand = new RelayCommand(ConnectionDetailPageNextCommandExecute);
            ConnectionDetailPageBackCommand = new RelayCommand(ConnectionDetailPageBackCommandExecute);
            TestConnectionCommand = new RelayCommand(TestConnectionExecuteCommand);
            OutputPageConvertCommand = new RelayCommand(OutputPageConvertCommandExecute);
            OutputPageBackCommand = new RelayCommand(OutputPageBackCommandExecute);
            StartAnotherConversionCommand = new RelayCommand(StartAnotherConversionCommandExecute);
            DataSourceCheckBoxClickCommand = new RelayCommand(DataSourceCheckBoxClickCommandExecute);
            InputFolderLostFocusCommand = new RelayCommand(InputFolderLostFocusCommandExecute);
            InputFolderPreviewKeyDownCommand = new RelayCommand(InputFolderPreviewKeyDownCommandExecute);
        }

        #region Delegate commands

        /// <summary>
        /// Gets or sets the command for cancel action in main window.
        /// </summary>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Gets or sets the command for browsing the folder or file path.
        /// </summary>
        public RelayCommand BrowseCommand { get; set; }

        /// <summary>
        /// Gets or sets the command for processing next page.
        /// </summary>
        public RelayCommand MainPageNextCommnad { get; set; }

        /// <summary>
        /// Gets or sets the command for processing next page.
        /// </summary>
        public RelayCommand ConnectionDetailPageNextCommand { get; set; }

        /// <summary>
        /// Gets or sets the command for processing back page.
        /// </summary>
        public RelayCommand ConnectionDetailPageBackCommand { get; set; }

        /// <summary>
        /// Gets or sets the command for processing test connection page.
        /// </summary>
        public RelayCommand TestConnectionCommand { get; set; }

        /// <summary>
        /// Gets or sets the command for processing Convert Command page page.
        /// </summary>
        public RelayCommand OutputPageConvertCommand { get; set; }

        /// <summary>
        /// Gets or sets the command for processing Convert Command page page.
        /// </summary>
        public RelayCommand OutputPageBackCommand { get; set; }

        /// <summary>
        /// Gets or sets the command for processing Convert Command page page.
        /// </summary>
        public RelayCommand StartAnotherConversionCommand { get; set; }

        /// <summary>
        /// Gets or sets the command for processing click action in parent checkbox.
        /// </summary>
        public RelayCommand DataSourceCheckBoxClickCommand { get; set; }

        /// <summary>
        /// Gets or sets the command for processing lost focus action in input folder.
        /// </summary>
        public RelayCommand InputFolderLostFocusCommand { get; set; }

        /// <summary>
        /// Gets or sets the command for processing preview key down action in input folder.
        /// </summary>
        public RelayCommand InputFolderPreviewKeyDownCommand { get; set; }
        #endregion Delegate commands

        #region get/set

        /// <summary>
        /// To close the main window or not.
        /// </summary>
        private bool isCloseWindow;

        /// <summary>
        /// Gets or sets a value indicating whether it need to close the window or not.
        /// </summary>
        public bool IsCloseWindow
        {
            get
            {
                return this.isCloseWindow;
            }

            set
            {
                this.isCloseWindow = value;
                // Raising the notification is the only effect of this setter beyond storing the
                // value. CancelCommandExecution does nothing except set this property to true.
                this.OnPropertyChanged("IsCloseWindow");
            }
        }

        /// <summary>
        /// This model is the code behind of the MainWindow where all the datas are stored.
        /// </summary>
        private MainWindowModel model;

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        public MainWindowModel Model
        {
            get
            {
                return this.model;
            }

            set
            {
                this.model = value;
                // Only replacing the whole model instance is announced here.
                this.OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Gets or sets the switcheird view model.
        /// </summary>
        public ConnectionSwitcherViewModel SwitcherViewModel { get; set; }

        /// <summary>
        /// Gets or sets the schema info collections from the new connection string.
        /// </summary>
        public List<SchemaInfo> SchemaInfoCollection { get; set; }

        /// <summary>
        /// Gets or sets the validation status for each dashboards.
        /// </summary>
        public ErrorReporViewModel ErrorReportViewModel { get; set; }
		
		/// <summary>
        /// Gets or sets the list of non-mismached column infos in reconnected table.
        /// </summary>
        private List<Syncfusion.Dashboard.Base.Serialization.FieldInfo> ListOfInvalidColumns { get; set; }

        /// <summary>
        /// Gets or sets the filepath of the datasource file path.
        /// </summary>
        private List<string> DataSourcefilePath { get; set; }

        /// <summary>
        /// Gets or sets the name of the temporary table.
        /// </summary>
        private string TemporaryTableName { get; set; }
        #endregion get/set

        #region Methods
        /// <summary>
        /// Re-Constructs the connection parameter object from model - datasource.
        /// </summary>
        /// <param name="parameter">Connection parameter as input.</param>
        /// <returns>Returned parameter ConnectionParameters as out  used for testing connection.</returns>
        public static ConnectionParameters GetConnectionParameters(DataProvider.ConnectionParameter parameter)
        {
            // Copies each member from the data provider's ConnectionParameter into the engine's
            // ConnectionParameters. The only member whose name differs is IsSecureLogin, which is
            // stored in IsSecuredLogin. Reference values such as strings are shared rather than
            // cloned, and a null parameter throws before anything is built.
            return new ConnectionParameters
            {
                AuthenticationType = parameter.AuthenticationType,
                AccountKey = parameter.AccountKey,
                AccountName = parameter.AccountName,
                DriverName = parameter.DriverName,
                ServerName = parameter.ServerName,
                ServiceName = parameter.ServiceName,
                ServerType = parameter.ServerType,
                UserName = parameter.UserName,
                Password = parameter.Password,
                Database = parameter.Database,
                PortNumber = parameter.PortNumber,
                FilePath = parameter.FilePath,
                SourceType = parameter.SourceType,
                IsCloud = parameter.IsCloud,
                IsLocal = parameter.IsLocal,
                CloudType = parameter.CloudType,
                CloudLink = parameter.CloudLink,
                ServerFileName = parameter.ServerFileName,
                ServerFileExtension = parameter.ServerFileExtension,
                CloudUserName = parameter.CloudUserName,
                CloudPassword = parameter.CloudPassword,
                IsTrustedConnection = parameter.IsTrustedConnection,
                IsSecuredLogin = parameter.IsSecureLogin,
                CubePath = parameter.CubePath,
                Url = parameter.Url,
                Separator = parameter.Separator,
                ItemId = parameter.ItemId
            };
        }
        
        /// <summary>
        /// This method is to get the dashboard and datasource informations.
        /// </summary>
        /// <param name="dashboardsSydx">This will have all the dashboards which presents in the selected folder.</param>
        public void GetDashboardandDataSourceInformations(List<string> dashboardsSydx)
        {
            // The dictionary is keyed by package file name without extension. That same key later
            // links DashboardInfo, ErrorDashboardReport and ResourcesFilePathForFiles entries back
            // to a package.
            this.Model.DataSourceCollection = DeserializeDataSourceFromStream(dashboardsSydx, new Dictionary<string, Syncfusion.Dashboard.Base.Serialization.DataSourceCollection>());
            var dashboardDetails = new System.Collections.ObjectModel.ObservableCollection<DashboardInfo>();
            // Starts true because every dashboard and data source created below is added already
            // checked.
            this.Model.IsCheckAllDashboards = true;
            foreach (var dashboard in this.Model.DataSourceCollection)
            {
                List<DataSourceInfo> dataSourceInfos = new List<DataSourceInfo>();
                foreach (var dataSource in dashboard.Value)
                {
                    // Lists only data sources whose stored connection matches the new type, plus
                    // the same DBMS type for ODBC or the same file type for File. Other data
                    // sources stay in DataSourceCollection and are never offered for conversion.
                    if (this.IsSameConnectionType(dataSource.ConnectionProperties))
                    {
                        DataSourceInfo dataSourceInfo = new DataSourceInfo();
                        dataSourceInfo.DataSourceName = dataSource.Name;
                        dataSourceInfo.IsChecked = true;
                        dataSourceInfos.Add(dataSourceInfo);
                    }
                }

                // The add goes through the dispatcher because this method is normally called from
                // a BackgroundWorker and dashboardDetails ends up on the view. Dashboards with no
                // matching data source are left out, so an empty result means no package matched
                // the selected type.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    if (dataSourceInfos.Count > 0)
                        dashboardDetails.Add(new DashboardInfo { DashboardName = dashboard.Key, IsChecked = true, DataSourceInfos = dataSourceInfos });
                });
            }

            // DashboardInformation is assigned once after the loop, so the view receives the
            // complete list in a single change.
            this.Model.MainPageProcessingVisibility = Visibility.Collapsed;
            this.Model.DashboardInformation = dashboardDetails;
        }

        /// <summary>
        /// This method is used to deserialize the datasource property from sydx.
        /// </summary>
        /// <param name="sydxCollections">Collection of sydx files to be deserialize.</param>
        /// <param name="dataSourceCollection">In Out parameter of collection of dashboard vs datasource collection.</param>
        /// <returns>This returns the collection of dashboard vs datasource collections.</returns>
        private static Dictionary<string, Syncfusion.Dashboard.Base.Serialization.DataSourceCollection> DeserializeDataSourceFromStream(List<string> sydxCollections, Dictionary<string, Syncfusion.Dashboard.Base.Serialization.DataSourceCollection> dataSourceCollection)
        {
            // Scratch folder beside the executable. CodeBase is a URI, so the first six characters
            // of its directory form are dropped to leave a local path. DeletePath is called on
            // this folder before each package is read, and SerializeDashboardToSelectedPath uses
            // the same folder the same way.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(6) + @"\DashboardDeserialize\";
            foreach (var sydx in sydxCollections)
            {
                MainwindowDataProvider.DeletePath(path, true);
                Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer.DashboardSerializableParameters dashboardSerializable = new Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer.DashboardSerializableParameters();
                dashboardSerializable = new DashboardOrganizer(dashboardSerializable, sydx, path).DeserializeAllDataSourceObjects();
                // When a second package has the same name without extension, it is skipped and the
                // first package's data sources are kept.
                if (!dataSourceCollection.Keys.Contains(Path.GetFileNameWithoutExtension(sydx)))
                    dataSourceCollection.Add(Path.GetFileNameWithoutExtension(sydx), dashboardSerializable.DataSources);
            }

            // Returns the dictionary that was passed in, filled in place.
            // GetDashboardandDataSourceInformations passes a fresh one, so each scan starts empty.
            return dataSourceCollection;
        }

        /// <summary>
        /// This method is to validate the connection string
        /// </summary>
        /// <param name="connectionStringGenerator">Connection string generator  instance as input.</param>
        /// <param name="testConnectionString">Connection string as input.</param>
        /// <param name="connectionProviderType">Connection Provider as input.</param>
        /// <param name="odbcDbmsType">ODBC database type as input.</param>
        /// <returns>After validating connection string it returns weather its valid or not.</returns>
        private static bool ValidateConnectionString(ConnectionStringGenerator connectionStringGenerator, string testConnectionString, ConnectionProviderType connectionProviderType, OdbcDbmsType odbcDbmsType)
        {
            // The boolean result only decides whether GetSchemaInfoCollectionsOfNewConString goes
            // on to load a schema.
            return connectionStringGenerator.ValidateConnectionString(testConnectionString, connectionProviderType, odbcDbmsType);
        }
        
        /// <summary>
        /// This method is to get the File type.
        /// </summary>
        /// <param name="filePath">FilePath as string.</param>
        /// <returns>Returned file type.</returns>
        private static FileTypeInfo GetFileType(string filePath)
        {
            // Maps the extension case-insensitively: "Data.CSV" gives Csv and "log.xer" gives Txt.
            // Anything unlisted, including no extension or a null path (the ?. keeps the null),
            // falls through to Xls. IsSameFileType compares this result with the file type chosen
            // for the new connection.
            string extension = Path.GetExtension(filePath)?.ToLower();
            switch (extension)
            {
                case ".csv":
                    return FileTypeInfo.Csv;
                case ".json":
                    return FileTypeInfo.Json;
                case ".xer":
                case ".txt":
                    return FileTypeInfo.Txt;
                default:
                    return FileTypeInfo.Xls;
            }
        }
        
        /// <summary>
        /// To load the folder where all the dashboards are placed.
        /// </summary>
        private void LoadFolder()
        {
            // The dialog runs on the calling thread; only the folder scan moves to a worker.
            // Cancelling the dialog leaves FilePath and the current listing unchanged.
            System.Windows.Forms.FolderBrowserDialog browserDialog = new System.Windows.Forms.FolderBrowserDialog();
            browserDialog.ShowNewFolderButton = false;
            if (browserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            this.Model.FilePath = browserDialog.SelectedPath;

            // The processing indicator is shown at the start of the work and collapsed in
            // RunWorkerCompleted. BackgroundWorker raises that event on the starting thread's
            // context even when the work ends early.
            BackgroundWorker background = new BackgroundWorker();
            background.DoWork += (obje, args) =>
            {
                this.Model.MainPageProcessingVisibility = Visibility.Visible;
                this.GetSydxFilesFromFolder(this.Model.FilePath);
            };

            background.RunWorkerCompleted += (obje, args) =>
            {
                this.Model.MainPageProcessingVisibility = Visibility.Collapsed;
            };

            background.RunWorkerAsync(this);
        }

        /// <summary>
        /// This method is used to get the sydx files from the specified path.
        /// </summary>
        /// <param name="filePath">Path where the dashboards are present.</param>
        private void GetSydxFilesFromFolder(string filePath)
        {
            // Reset first, so if the folder cannot be read the list stays empty and
            // MainPageNextCommandExecute later stops with the no-reports alert.
            this.Model.CollectionOfSydxPresent = new List<string>();
            // The 100-slot array is replaced by the assignment below. Directory.GetFiles searches
            // only the top folder, not subfolders.
            var files = new string[100];
            try
            {
                files = Directory.GetFiles(filePath, "*.sydx");
                // Dashboard and data source details are read only after a connection type has been
                // chosen, because the matching test needs the new type (SelectedConnectionType is
                // -1 after Clear). For example, three packages with no type chosen give a
                // CollectionOfSydxPresent of 3 and leave DashboardInformation unchanged.
                if (files.ToList().Count > 0 && this.SwitcherViewModel.Model.SelectedConnectionType >= 0)
                    this.GetDashboardandDataSourceInformations(files.ToList());

                this.Model.CollectionOfSydxPresent = files.ToList();

                if (this.Model.CollectionOfSydxPresent.Count == 0)
                    AlertBox.Show("Dashboard reports are not present in this selected path", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            catch (Exception exception)
            {
                // Any exception, such as a missing or inaccessible folder, is shown and swallowed.
                // The lists keep whatever values were set before it.
                AlertBox.Show(exception.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Method to processing the dashboards.
        /// </summary>
        private void ProcessingNewConversion()
        {
            try
            {
                // Runs on the conversion worker. The steps must stay in this order: the comparison
                // reads the SchemaInfoCollection filled by the first step, and the report step
                // reads the ErrorReports the comparison built. Only the report step is marshalled
                // to the UI thread, because it opens a modal window.
                if (this.SwitcherViewModel != null)
                {
                    this.GetSchemaInfoCollectionsOfNewConString();
                    this.DeserializeDataSources();
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.DisplayErrorReport();
                    });
                }
            }
            catch (Exception ex)
            {
                // On any failure the wizard returns to the output page, and the error reports and
                // recorded resource paths are cleared so that a retry compares from nothing.
                AlertBox.Show(ex, "An unknown error has been occurred", MessageBoxImage.Error);
                this.Model.ProcessingPageVisibility = Visibility.Collapsed;
                this.Model.OutputPageVisibility = Visibility.Visible;
                this.Model.SuccessPageVisibility = Visibility.Collapsed;
                this.ClearErrorReports();
            }
        }

        /// <summary>
        /// Method to get the schema info of the new connection type.
        /// </summary>
        private void GetSchemaInfoCollectionsOfNewConString()
        {
            // CustomSQL and Web skip string validation. For other types a failed validation
            // returns early and leaves SchemaInfoCollection at its previous value.
            if (this.SwitcherViewModel.Model.ConnectionType != ConnectionProviderType.CustomSQL && this.SwitcherViewModel.Model.ConnectionType != ConnectionProviderType.Web)
            {
                if (!ValidateConnectionString(new ConnectionStringGenerator(), this.SwitcherViewModel.ConnectionString, this.SwitcherViewModel.Model.ConnectionType, this.SwitcherViewModel.Model.OdbcDbmsType))
                    return;
            }

            // Connection types without a case, such as SQLite, leave SchemaInfoCollection as it
            // was.
            switch (this.SwitcherViewModel.Model.ConnectionType)
            {
                case ConnectionProviderType.File:
                    // The file path is the first ';'-separated part of the connection string, so
                    // C:\d\sales.xlsx;... gives ".xlsx".
                    var extension = Path.GetExtension(this.SwitcherViewModel.ConnectionString.Split(';')[0]);
                    this.SchemaInfoCollection = this.SwitcherViewModel.PopulateFiles(extension, null, this.SwitcherViewModel.ConnectionString);
                    break;
                case ConnectionProviderType.SQL:
                case ConnectionProviderType.Hive:
                case ConnectionProviderType.Salesforce:
                case ConnectionProviderType.OdbcAnsiSQL:
                case ConnectionProviderType.PostGresSQL:
                    // Five server-based types share one provider call, and the ODBC DBMS type is
                    // passed for all of them.
                    this.SchemaInfoCollection = this.SwitcherViewModel.SwitcherDataProvider.PopulateSchemaInformation(this.SwitcherViewModel.ConnectionString, this.SwitcherViewModel.Model.ConnectionType, this.SwitcherViewModel.Model.OdbcDbmsType, true);
                    break;
                case ConnectionProviderType.OdbcAnsiSQL_ExternalData:
                    OdbcAnsiSqlHelper odbcAnsiSqlHelper = new OdbcAnsiSqlHelper(this.SwitcherViewModel.ConnectionString, true);
                    odbcAnsiSqlHelper.PopulateSchema();
                    this.SchemaInfoCollection = odbcAnsiSqlHelper.ListOfSchema;
                    // An empty schema only raises an alert; the conversion carries on with the
                    // empty list.
                    if (this.SchemaInfoCollection.Count == 0)
                        AlertBox.Show("No tables or views exist in this database.", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    break;

                case ConnectionProviderType.CustomSQL:
                    // CustomSQL reads its schema through the SQLite schema helper, using the
                    // switcher's connection string as given.
                    var sqliteSchemaInfoHelper = new SqliteSchemaInfoHelper(this.SwitcherViewModel.ConnectionString, true);
                    sqliteSchemaInfoHelper.PopulateSchema();
                    this.SchemaInfoCollection = sqliteSchemaInfoHelper.ListOfSchema;
                    break;
                case ConnectionProviderType.AzureStorageTable:
                    // The Azure helper is disposed right after its schema list is read, and the
                    // reference to that list is kept.
                    using (var azureTableStorageHelper = new AzureTableStorageHelper(this.SwitcherViewModel.ConnectionString))
                    {
                        this.SchemaInfoCollection = azureTableStorageHelper.ListOfSchema;
                    }

                    break;
                case ConnectionProviderType.Web:
                    // Web builds its parameters from the switcher's web settings instead of using
                    // ConnectionString.
                    var parameter = this.SwitcherViewModel.GetConnectionParametersForWeb();
                    this.SchemaInfoCollection = this.PopulateSchemasforWebDataSource(parameter);
                    break;

                case ConnectionProviderType.Ssas:
                case ConnectionProviderType.Ssas_Tabular:
                    // Both SSAS kinds take the same cube schema, and no connection string is
                    // passed here.
                    this.SchemaInfoCollection = MainwindowDataProvider.GenerateCubeSchema();
                    break;
            }
        }

        /// <summary>
        /// To populate the schema information for the web datasource.
        /// </summary>
        /// <param name="parameter">It contains all the parameter of the web view.</param>
        /// <returns>Return the schema information.</returns>
        private List<SchemaInfo> PopulateSchemasforWebDataSource(ConnectionParameters parameter)
        {
            var schemaInfoCollection = new List<SchemaInfo>();
            var apiServer = new RestApiServer();
            string resultResponse;
            // GetResultOfApiServer returns a Task<string>, and Task.Run unwraps it, so task.Result
            // blocks this worker thread until the REST or OAuth call finishes. Any exception
            // surfaces from Result and lands in the catch below.
            var task = Task.Run(() => this.GetResultOfApiServer(parameter, apiServer));
            try
            {
                resultResponse = task.Result;
                // Authentication type 3 takes its error flag from the static
                // WebDataConnectorViewModel.HasError; every other type uses the server object's
                // own flag. On error the response text itself is shown and an empty schema list is
                // returned.
                if ((parameter.AuthenticationType != 3 && apiServer.HasError) ||
                    (parameter.AuthenticationType == 3 && WebDataConnectorViewModel.HasError))
                {
                    AlertBox.Show(resultResponse, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                    return schemaInfoCollection;
                }
            }
            catch
            {
                // Every exception, whatever its cause, ends in this same alert and an empty list.
                AlertBox.Show("There was an error in connecting to the data. Please make sure your connection information is valid.", MessageBoxButton.OK, MessageBoxImage.Information);
                return schemaInfoCollection;
            }

            if (apiServer.IsCsvContent)
            {
                StringBuilder data = new StringBuilder();
                // For authentication type 2 with "type=detail" in the URL, the first 27 characters
                // of the response are dropped before parsing. Remove throws if the response is
                // shorter than that.
                if (parameter.AuthenticationType == 2 && parameter.Url.Contains("type=detail"))
                {
                    data.Append(resultResponse.Remove(0, 27));
                }
                else
                {
                    data.Append(resultResponse);
                }

                // The table name is the URL's last path segment with dots removed: a URL ending in
                // /data.csv gives "datacsv".
                return schemaInfoCollection = CsvSchemaInfoHelper.GetTableColumnInfoForWebInterface(data.ToString(), (new Uri(parameter?.Url).Segments.LastOrDefault() ?? "CSVTABLE").Replace(".", string.Empty));
            }

            // Responses that are not CSV are parsed as JSON. The web connector's Rest value is
            // passed along with the response, or an empty string when there is no web connector
            // view model.
            string restUrlForContent = this.SwitcherViewModel.Model.WebDataConnectorViewModel != null ? this.SwitcherViewModel.Model.WebDataConnectorViewModel.Rest : string.Empty;
            schemaInfoCollection = this.SwitcherViewModel.TryToGenerateJsonTableSchemaInformation(false, resultResponse, restUrlForContent);
            return schemaInfoCollection;
        }
        
        /// <summary>
        /// To get the result of apiserver.
        /// </summary>
        /// <param name="parameter">Connection parameter.</param>
        /// <param name="apiServer">Restapi server .</param>
        /// <returns>It returns the string of the response.</returns>
        private Task<string> GetResultOfApiServer(ConnectionParameters parameter, RestApiServer apiServer)
        {
            // Every authentication type except 3 goes through the REST server object, with the
            // 3000 passed through unchanged.
            if (parameter.AuthenticationType != 3)
            {
                return apiServer.GetResult(parameter, 3000);
            }

            // For type 3 the parameters are registered with the web connector before the OAuth
            // request, unless the app already exists.
            if (!this.SwitcherViewModel.Model.WebDataConnectorViewModel.IsExistingApp)
            {
                this.SwitcherViewModel.Model.WebDataConnectorViewModel.AddUserDataCollection(parameter, 0);
            }

            return WebDataConnectorViewModel.GetResultForOAuth(parameter);
        }

        /// <summary>
        /// This method is to deserialize the sydx and store the deserialized datasource objects if the connection types and odbc type is matched.
        /// </summary>
        private void DeserializeDataSources()
        {
            // Builds ErrorReports: one ErrorDashboardReport for each dashboard with at least one
            // failing data source, listing those data sources and their mismatched columns. It
            // adds to ErrorReports without clearing it, so entries from an earlier run stay until
            // ClearErrorReports runs.
            this.DataSourcefilePath = new List<string>();
            foreach (var dataSource in this.Model.DataSourceCollection)
            {
                List<ErrorDataSourceReport> errorDataSourceReports = new List<ErrorDataSourceReport>();
                // Takes the dashboard's DashboardInfo only if it is checked; a null IsChecked (the
                // indeterminate state of a three-state box) counts as checked. If the dashboard is
                // unchecked or not listed, none of its data sources is compared.
                var errorDashboardStatusInformation = this.Model.DashboardInformation != null && this.Model.DashboardInformation.Count > 0 ? this.Model.DashboardInformation.FirstOrDefault(i => i.DashboardName == dataSource.Key && (!i.IsChecked.HasValue || i.IsChecked.Value)) : null;
                foreach (var dataSourceItem in dataSource.Value)
                {
                    string connectionString = string.Empty;
                    bool sqliteOrExcelFile = false;
                    // Data source entries are matched by name, so two data sources with the same
                    // name in one dashboard share the first entry's checkbox.
                    var dataSourceInformation = errorDashboardStatusInformation != null && errorDashboardStatusInformation.DataSourceInfos?.Count > 0 ? errorDashboardStatusInformation.DataSourceInfos.FirstOrDefault(i => i.DataSourceName == dataSourceItem.Name) : null;
                    if (this.IsSameConnectionType(dataSourceItem.ConnectionProperties) && dataSourceInformation != null && dataSourceInformation.IsChecked)
                    {
                        // For File targets the connection string given to the SchemaProvider stays
                        // empty; every other type uses the switcher's string.
                        if (this.SwitcherViewModel.Model.ConnectionType != ConnectionProviderType.File)
                            connectionString = this.SwitcherViewModel.ConnectionString;
                        // sqliteOrExcelFile is true only when the target is File and its file type
                        // is Json. It sends the comparison down the whole-schema path below and is
                        // also passed to the column comparison.
                        sqliteOrExcelFile = this.SwitcherViewModel.Model.ConnectionType == ConnectionProviderType.File && this.SwitcherViewModel.Model.FileViewModel.DataProvider.FileType == FileTypeInfo.Json;
                        // A new SchemaProvider is placed on the switcher for every data source
                        // before branching, because the stored-procedure path reads default
                        // parameters through SwitcherViewModel.SchemaProvider.
                        this.SwitcherViewModel.SchemaProvider = new Syncfusion.Dashboard.Base.Data.SchemaProvider(connectionString, this.SwitcherViewModel.Model.ConnectionType, this.SwitcherViewModel.Model.OdbcDbmsType);
                        // A stored-procedure source is rebuilt from the procedure only when
                        // IsReconnectedStoredProcExists finds it on the new connection. Otherwise
                        // it falls through to the query-mode or table branches below.
                        if (dataSourceItem.ConnectionProperties.ConnectionOption == ConnectionOption.StoredProcedure && MainwindowDataProvider.IsReconnectedStoredProcExists(dataSourceItem, this.SchemaInfoCollection, this.SwitcherViewModel.ConnectionString, this.SwitcherViewModel.Model.ConnectionType, this.SwitcherViewModel.Model.OdbcDbmsType))
                        {
                            this.Model.NewSchemaCollections = this.GetSchemaInfoCollectionForReconnectedStoredProcedure(dataSourceItem, connectionString, this.SwitcherViewModel.Model.ConnectionType, this.SwitcherViewModel.Model.OdbcDbmsType, new RelationalEngine());
                        }
                        else if (dataSourceItem.ConnectionProperties.IsQueryMode)
                        {
                            // A query-mode data source is judged by running its query on the new
                            // connection. The data source is reported when that query fails.
                            var validateQuery = this.CheckValidQueryForReconnect(dataSourceItem.ConnectionProperties.QueryText, dataSourceItem.ConnectionProperties.QueryParameters, dataSourceItem.ConnectionProperties.DashboardParameters, this.SwitcherViewModel.ConnectionString, this.SwitcherViewModel.Model.ConnectionType, this.SwitcherViewModel.Model.OdbcDbmsType);
                            if (!string.IsNullOrEmpty(validateQuery))
                            {
                                List<string> tempColumns = new List<string>();
                                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                {
                                    // A failing query is recorded with an empty column list, since
                                    // no columns could be read. Like column mismatches, the entry
                                    // starts with IsIgnore true and IsOverWrite false.
                                    errorDataSourceReports.Add(new ErrorDataSourceReport { DataSourceName = dataSourceItem.Name, MisMatchedColumns = tempColumns, IsIgnore = true, IsOverWrite = false });
                                });
                            }

                            // Query-mode data sources skip the table comparison below, and the
                            // loop goes on with the next data source.
                            continue;
                        }
                        else
                        {
                            // SSAS, Web and Json-file targets are compared against the whole
                            // schema already loaded. Other targets ask the switcher for the
                            // matching table's schema on the new connection.
                            if (this.SwitcherViewModel.Model.ConnectionType != ConnectionProviderType.Ssas && this.SwitcherViewModel.Model.ConnectionType != ConnectionProviderType.Web && !sqliteOrExcelFile)
                            {
                                this.Model.NewSchemaCollections = this.SwitcherViewModel.GetNewTableSchemaInformation(dataSourceItem, this.SwitcherViewModel.Model.ConnectionType, false, this.SwitcherViewModel.ConnectionString, this.SwitcherViewModel.Model.OdbcDbmsType, this.SchemaInfoCollection);
                            }
                            else
                            {
                                this.Model.NewSchemaCollections = this.SchemaInfoCollection;
                            }
                        }

                        // The result replaces ListOfInvalidColumns for every compared data source.
                        // The query-mode branch above does not read it.
                        this.ListOfInvalidColumns = MainwindowDataProvider.CompareReconnectedTableInformation(dataSourceItem, this.Model.NewSchemaCollections, this.SwitcherViewModel.Model.ConnectionType, sqliteOrExcelFile);
                        // Any fields returned become the report's MisMatchedColumns through their
                        // ColumnName values. An empty result means the data source gets no report
                        // entry and is later rewritten without a prompt.
                        if (this.ListOfInvalidColumns.Count > 0)
                        {
                            List<string> tempColumns = this.ListOfInvalidColumns.Select(i => i.ColumnName).ToList();
                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                            {
                                errorDataSourceReports.Add(new ErrorDataSourceReport { DataSourceName = dataSourceItem.Name, MisMatchedColumns = tempColumns, IsIgnore = true, IsOverWrite = false });
                            });
                        }
                    }
                }

                // A dashboard's list is attached only when something failed, so ErrorReports.Count
                // == 0 later means every compared data source passed.
                if (errorDataSourceReports.Count > 0)
                {
                    // ErrorReports is created here when missing. DisplayErrorReport and
                    // ClearErrorReports use it without a null check.
                    if (this.ErrorReportViewModel.ErrorReports == null)
                    {
                        this.ErrorReportViewModel.ErrorReports = new System.Collections.ObjectModel.ObservableCollection<ErrorDashboardReport>();
                    }

                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.ErrorReportViewModel.ErrorReports.Add(new ErrorDashboardReport { DashboardName = dataSource.Key, DataSourceErrors = errorDataSourceReports });
                    });
                }
            }
        }

        /// <summary>
        /// This method is to show the error report and process based on the response from user.
        /// </summary>
        private void DisplayErrorReport()
        {
            // Runs on the UI thread. With no failures the packages are written straight away and
            // no dialog is shown.
            if (this.ErrorReportViewModel.ErrorReports.Count == 0)
            {
                this.SerializeDashboards(this.Model.OutputFilepath);
                return;
            }

            ErrorReportWindow errorReportWindow = new ErrorReportWindow();
            // The window gets this same ErrorReportViewModel instance, so the IsIgnore and
            // IsOverWrite choices made in the dialog are the ones ConnectionParametersModifies
            // reads during serialization.
            errorReportWindow.DataContext = errorReportWindow.ViewModel = this.ErrorReportViewModel;
            errorReportWindow.ShowDialog();
            // IsCancel is read after the modal dialog closes. When it is false the packages are
            // written and IsCancel is then set to true.
            if (!this.ErrorReportViewModel.IsCancel)
            {
                this.SerializeDashboards(this.Model.OutputFilepath);
                this.ErrorReportViewModel.IsCancel = true;
            }
            else
            {
                // Cancelling returns to the output page and clears the reports, so the next
                // Convert compares again from the start.
                this.Model.ProcessingPageVisibility = Visibility.Collapsed;
                this.Model.OutputPageVisibility = Visibility.Visible;
                this.ClearErrorReports();
            }
        }
        
        /// <summary>
        /// This method is to serialize the dashboard with edited connection string.
        /// </summary>
        /// <param name="saveFileLocation">FilePath where the dashboards to be saved.</param>
        private void SerializeDashboards(string saveFileLocation)
        {
            // Only packages whose DashboardInfo is checked or indeterminate are rewritten; other
            // packages are not written to the output at all. ConnectionParametersModifies must run
            // before SerializeDashboardToSelectedPath, because the latter serializes the data
            // source objects the former changes in place.
            foreach (var sydx in this.Model.CollectionOfSydxPresent)
            {
                var dashboardInfo = this.Model.DashboardInformation?.FirstOrDefault(i => i.DashboardName == Path.GetFileNameWithoutExtension(sydx));
                // Error reports are matched by package name without extension. A dashboard with no
                // failures gets null here, which ConnectionParametersModifies treats as
                // overwriting every matching, checked source.
                var errorDashboardInfos = this.ErrorReportViewModel.ErrorReports != null && this.ErrorReportViewModel.ErrorReports.Count > 0 ? this.ErrorReportViewModel.ErrorReports.FirstOrDefault(j => j.DashboardName.Equals(Path.GetFileNameWithoutExtension(sydx))) : null;
                if (dashboardInfo != null && (!dashboardInfo.IsChecked.HasValue || dashboardInfo.IsChecked.Value))
                {
                    string originPath = this.GetOriginPathOfSydx(saveFileLocation, sydx);
                    this.ConnectionParametersModifies(Path.GetFileNameWithoutExtension(sydx), this.Model.DataSourceCollection[Path.GetFileNameWithoutExtension(sydx)], errorDashboardInfos, dashboardInfo);
                    // The output subfolder is the origin path with the file name removed, so
                    // D:\out\sales.sydx gives D:\out\.
                    MainwindowDataProvider.CreateDirectory(originPath.Replace(Path.GetFileName(sydx), string.Empty));
                    this.SerializeDashboardToSelectedPath(sydx, originPath);
                }

                // Set on each pass, so the success page shows once any package has been looked at,
                // whether or not it was written.
                this.Model.SuccessPageVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// This method is used to get the origin path of the sydx.
        /// </summary>
        /// <param name="saveFileLocation">FilePath where the dashboards to be saved.</param>
        /// <param name="sydx">Path to load the  sydx.</param>
        /// <returns>Returns the originpath by replacing the sydx file name.</returns>
        private string GetOriginPathOfSydx(string saveFileLocation, string sydx)
        {
            // Keeps the package's position relative to the input folder. With FilePath C:\in,
            // package C:\in\sales.sydx and output D:\out, tempPath is \sales.sydx and the result
            // is D:\out\sales.sydx.
            var tempPath = sydx.Replace(this.Model.FilePath, string.Empty);
            return saveFileLocation + (string.IsNullOrEmpty(tempPath) ? string.Empty : tempPath);
        }

        #region Clear Values -View model

        /// <summary>
        /// To clear all the values in the views{main, command, output, success}.
        /// </summary>
        private void Clear()
        {
            // With SelectedConnectionType at -1, GetSydxFilesFromFolder skips the data source
            // listing and MainPageNextCommandExecute asks for a type until one is picked again.
            // Both path fields become empty, while the Old path values are kept.
            this.ClearErrorReports();
            this.SwitcherViewModel.Model.SelectedConnectionType = -1;
            this.SwitcherViewModel.ResetViewModel();
            this.Model.CollectionOfSydxPresent.Clear();
            this.Model.DashboardInformation?.Clear();
            this.Model.FilePath = string.Empty;
            this.Model.OutputFilepath = string.Empty;
        }

        /// <summary>
        /// To clear the error report.
        /// </summary>
        private void ClearErrorReports()
        {
            // Resource paths are cleared along with the reports because both are filled per run
            // and keyed by dashboard name. A stale entry would make ConnectionParametersModifies
            // keep the old list instead of adding the new one.
            this.Model.ResourcesFilePathForFiles.Clear();
            this.ErrorReportViewModel.ErrorReports.Clear();
        }

        /// <summary>
        /// This method is used to replace the file path to the new file path.
        /// </summary>
        /// <param name="sydxFilePath">Path of sydx.</param>
        /// <param name="extractFilePath">Extract the file path.</param>
        /// <param name="newFilePath">New file path.</param>
        private void ReplacingResourceFile(string sydxFilePath, string extractFilePath, string newFilePath)
        {
            // extractFilePath is the scratch folder ending in a separator, and the indexer throws
            // if the package has no recorded paths, which the caller checks first. Each recorded
            // old file is deleted from Resources\Data, and the new file is copied in once. For
            // example, old a.xlsx and b.xlsx with new c.xlsx delete both and copy c.xlsx on the
            // first pass; the second pass finds c.xlsx already present.
            foreach (var resourceFile in this.Model.ResourcesFilePathForFiles[Path.GetFileNameWithoutExtension(sydxFilePath)])
            {
                var tempPath = extractFilePath + @"Resources\Data\" + Path.GetFileName(resourceFile);
                if (File.Exists(tempPath))
                    File.Delete(tempPath);

                if (!File.Exists(extractFilePath + "Resources\\Data\\" + Path.GetFileName(newFilePath)))
                    File.Copy(newFilePath, extractFilePath + "Resources\\Data\\" + Path.GetFileName(newFilePath));
            }
        }
        #endregion Clear Values -View model
        
        /// <summary>
        /// This method is to modify the connection parameters of the datasource.
        /// </summary>
        /// <param name="dashboardName">string for key of the model DataSourceCollection.</param>
        /// <param name="dataSourceCollection">For returning the model DataSourceCollection.</param>
        /// <param name="errorDashboardReport">In Out parameter of errordashboard report.</param>
        /// <param name="dashboardInfo">IDashboard info to check whether that item is checked or not.</param>
        private void ConnectionParametersModifies(string dashboardName, Syncfusion.Dashboard.Base.Serialization.DataSourceCollection dataSourceCollection, ErrorDashboardReport errorDashboardReport, DashboardInfo dashboardInfo)
        {
            // A new list is made on every call because the list object itself is stored in
            // ResourcesFilePathForFiles below. Reusing one list would make every dashboard share
            // the same paths.
            this.DataSourcefilePath = new List<string>();
            foreach (var dataSourceItem in dataSourceCollection)
            {
                var dataSourceErrorInformation = errorDashboardReport != null && errorDashboardReport.DataSourceErrors != null && errorDashboardReport.DataSourceErrors.Count > 0 ? errorDashboardReport.DataSourceErrors.FirstOrDefault(i => i.DataSourceName == dataSourceItem.Name) : null;
                var dataSourceInformation = dashboardInfo.DataSourceInfos.FirstOrDefault(i => i.DataSourceName == dataSourceItem.Name);
                if (this.IsSameConnectionType(dataSourceItem.ConnectionProperties))
                {
                    // A data source is rewritten when it matches the new type, is checked, and
                    // either has no error entry or was marked IsOverWrite in the report. A failing
                    // source left at the default IsOverWrite false keeps its old connection.
                    if ((dataSourceErrorInformation != null && dataSourceErrorInformation.IsOverWrite) || dataSourceErrorInformation == null)
                    {
                        if (dataSourceInformation != null && dataSourceInformation.IsChecked)
                        {
                            // Old file paths are recorded before the parameters are replaced,
                            // since the replacement discards them. Because && binds tighter than
                            // ||, the MsAccess test applies only to OdbcAnsiSQL; File and
                            // CustomSQL sources are recorded whatever their DBMS type.
                            if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.File || dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.CustomSQL || dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.OdbcAnsiSQL && dataSourceItem.ConnectionProperties.OdbcDbmsServerType == OdbcDbmsType.MsAccess)
                                DataSourcefilePath.Add(dataSourceItem.ConnectionProperties.ConnectionParameters.FilePath);
                            // IsEncrypted is set because both the parameters and the connection
                            // string are stored in encrypted form just below.
                            dataSourceItem.ConnectionProperties.IsEncrypted = true;
                            dataSourceItem.ConnectionProperties.ConnectionParameters = MainwindowDataProvider.EncryptConnectionParameters(this.SwitcherViewModel.ConnectionParameters);
                            dataSourceItem.ConnectionProperties.ConnectionString = ConnectionStringGenerator.EncryptConnectionString(this.SwitcherViewModel.ConnectionString);
                            if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.OdbcAnsiSQL && dataSourceItem.ConnectionProperties.OdbcDbmsServerType == OdbcDbmsType.Oracle && dataSourceItem.TreeViewSchemaInfo != null)
                            {
                                // For ODBC Oracle sources, every tree-view schema entry takes the
                                // new connection's Database value as its Oracle schema name.
                                dataSourceItem.TreeViewSchemaInfo.ForEach((i) => { i.OracleSchemaName = this.SwitcherViewModel.ConnectionParameters.Database; });
                            }

                            // TempConnectionString is kept equal to the encrypted connection
                            // string just written.
                            dataSourceItem.TempConnectionString = dataSourceItem.ConnectionProperties.ConnectionString;
                        }
                    }
                }
            }

            // A dashboard already in the map keeps its earlier list and the new one is dropped.
            // Dashboards with no file-based sources add nothing.
            if (this.DataSourcefilePath.Count > 0 && !this.Model.ResourcesFilePathForFiles.ContainsKey(dashboardName))
                this.Model.ResourcesFilePathForFiles.Add(dashboardName, this.DataSourcefilePath);
        }

        /// <summary>
        /// To Serialize the dashboards to the selected path.
        /// </summary>
        /// <param name="sydxFilePath">The sydxpath where the dashboards are placed.</param>
        /// <param name="originPath">Selected path to serialize the dashboards.</param>
        private void SerializeDashboardToSelectedPath(string sydxFilePath, string originPath)
        {
            // Reads the whole package into the shared scratch folder and swaps in this package's
            // modified data sources. It then replaces bundled data files there if needed and
            // writes a new package at originPath. DeletePath is called on the scratch folder
            // first, as DeserializeDataSourceFromStream also does.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(6) + @"\DashboardDeserialize\";
            MainwindowDataProvider.DeletePath(path, true);
            var dashboardOrganizer = new DashboardOrganizer(new DashboardSerializableParameters(), sydxFilePath, path);
            dashboardOrganizer.DashboardSerializableParameter = dashboardOrganizer.DeserializeDashboardPackageObjects();
            dashboardOrganizer.DashboardSerializableParameter.DataSources = this.Model.DataSourceCollection[Path.GetFileNameWithoutExtension(sydxFilePath)];

            if (this.Model.ResourcesFilePathForFiles.ContainsKey(Path.GetFileNameWithoutExtension(sydxFilePath)))
            {
                // Data files are swapped only when this package had file-based sources recorded
                // and the new connection is File, SQLite, or ODBC with MsAccess.
                if ((this.SwitcherViewModel != null) && (this.SwitcherViewModel.Model.ConnectionType == ConnectionProviderType.File || this.SwitcherViewModel.Model.ConnectionType == ConnectionProviderType.SQLite || (this.SwitcherViewModel.Model.ConnectionType == ConnectionProviderType.OdbcAnsiSQL && this.SwitcherViewModel.Model.OdbcDbmsType == OdbcDbmsType.MsAccess)))
                {
                    var type1 = this.SwitcherViewModel.Model.ConnectionType == ConnectionProviderType.File;
                    var type2 = this.SwitcherViewModel.Model.ConnectionType == ConnectionProviderType.SQLite;
                    var type3 = this.SwitcherViewModel.Model.ConnectionType == ConnectionProviderType.OdbcAnsiSQL;
                    // The new file path comes from the sub view model of the chosen type. Inside
                    // this guard, type3 can only be the ODBC MsAccess case, so the final empty
                    // string is not reached.
                    var filepath = type1 ? this.SwitcherViewModel.Model.FileViewModel.Model.FilePath : type2
                        ? this.SwitcherViewModel.Model.SqLiteViewModel.Model.FilePath : type3 ? this.SwitcherViewModel.Model.OdbcViewModel.ODBCModel.MsAccessViewModel.FilePath : string.Empty;
                    this.ReplacingResourceFile(sydxFilePath, path, filepath);
                }
            }

            // A second organizer, given the modified parameters and the destination path, does the
            // writing.
            new DashboardOrganizer(dashboardOrganizer.DashboardSerializableParameter, originPath).SerializeDashboardPackageObject();
        }

        /// <summary>
        /// This method determine weather the connection type from dashboard is valid and also to check weather odbc type from dashboard is valid or not.
        /// </summary>
        /// <param name="connectionSettings">This is the object DashboardConnection type.</param>
        /// <returns>Validation status for connection type and odbc type.</returns>
        private bool IsSameConnectionType(Syncfusion.Dashboard.Base.Serialization.ConnectionSettings connectionSettings)
        {
            var connectionType = connectionSettings.ConnectionType;
            var odbcType = connectionSettings.OdbcDbmsServerType;
            // FilePath is read before any test, so settings with null ConnectionParameters throw
            // even for non-file types. An ODBC target needs the same type and the same DBMS type.
            // A File target needs the same type and the same file type by extension, so a stored
            // C:\d\x.csv matches only a Csv target. Any other target needs only the same type, and
            // with no switcher the answer is false.
            string filepath = connectionSettings.ConnectionParameters.FilePath;
            if (this.SwitcherViewModel != null)
            {
                return this.SwitcherViewModel.Model.ConnectionType != ConnectionProviderType.OdbcAnsiSQL ? (this.SwitcherViewModel.Model.ConnectionType != ConnectionProviderType.File ? this.SwitcherViewModel.Model.ConnectionType.Equals(connectionType) : this.SwitcherViewModel.Model.ConnectionType.Equals(connectionType) && this.IsSameFileType(filepath)) : this.SwitcherViewModel.Model.ConnectionType.Equals(connectionType) && this.IsSameODBMsType(odbcType);
            }

            return false;
        }

        /// <summary>
        /// This method is to specifies whether the connection is odbc type is same or not.
        /// </summary>
        /// <param name="odbcDbmsType">odbcDbmsType from SchemaProvider.</param>
        /// <returns>Boolean value to specifies whether its same as new odbc type or not.</returns>
        private bool IsSameODBMsType(OdbcDbmsType odbcDbmsType)
        {
            // The comparison with true turns a null switcher into false.
            return this.SwitcherViewModel?.Model.OdbcDbmsType.Equals(odbcDbmsType) == true;
        }

        /// <summary>
        /// To specifies whether the connection is file type is same or not.
        /// </summary>
        /// <param name="filePath">Path of the Excel/Csv/Json.</param>
        /// <returns>Bollean value to check whether the conection is same as file type or not.</returns>
        private bool IsSameFileType(string filePath)
        {
            // The stored source's file type comes from its path extension through GetFileType, so
            // a stored .txt or .xer file matches a Txt target.
            return this.SwitcherViewModel != null && this.SwitcherViewModel.Model.FileViewModel.DataProvider.FileType == GetFileType(filePath);
        }
        #endregion Methods

        #region Reconneting StoredProcedure

        /// <summary>
        /// This method is to reconnect the stored procedure.
        /// </summary>
        /// <param name="oldDatasource">Contains old Data Source object.</param>
        /// <param name="newConnectionString">New Connection string to validate Script of stored procedure.</param>
        /// <param name="newConnectionType">New connection type that is being validated.</param>
        /// <param name="newOdbcDbmsType">New Odbc database type that is being validated.</param>
        /// <param name="relationalDataEngine">It contains RelationalDataEngine.</param>
        /// <returns> Returning the schema information only for the validate stored procedure.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification = "Cannot pass the time stamp value in SQL queries")]
        private List<SchemaInfo> GetSchemaInfoCollectionForReconnectedStoredProcedure(Syncfusion.Dashboard.Base.Serialization.DataSource oldDatasource, string newConnectionString, ConnectionProviderType newConnectionType, OdbcDbmsType newOdbcDbmsType, RelationalEngine relationalDataEngine)
        {
            // The temp table name carries a UTC timestamp down to milliseconds (17 digits), so
            // successive calls use different names. The same timestamp goes to SetStoredProcedure
            // and into the probe query below, so both refer to the same table name.
            var timestamp = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
            this.TemporaryTableName = "[#SyncfusionDashboardStoredProcTempTable" + timestamp + "]";
            relationalDataEngine.TemporaryTableName = this.TemporaryTableName;
            DataTable tableColumnInfo = new DataTable { Locale = CultureInfo.InvariantCulture };
            List<SchemaInfo> getTableSchemaInfoCollection = new List<SchemaInfo>();
            DataTable parameterDataTable = new DataTable();
            System.Collections.ObjectModel.ObservableCollection<QueryParameters> queryParameters = new System.Collections.ObjectModel.ObservableCollection<QueryParameters>();
            List<string> existeddScriptParameterNames = new List<string>();
            List<string> existedSQLScriptParameterDataTypes = new List<string>();
            // Default parameters are read through SwitcherViewModel.SchemaProvider, which
            // DeserializeDataSources sets just before calling this method.
            parameterDataTable = this.SwitcherViewModel.SchemaProvider.GetSPDefaultParameter(oldDatasource.ConnectionProperties.StoredProcedureCaption);
            if ((parameterDataTable != null) && (parameterDataTable.Rows.Count > 0))
            {
                foreach (DataRow row in parameterDataTable.Rows)
                {
                    // Names come from column 0 and types from column 1, with single quotes
                    // trimmed. On the last row CR and LF are trimmed as well, so 'int' followed by
                    // a line break becomes int.
                    char[] charArray = { '\'', '\r', '\n' };
                    existeddScriptParameterNames.Add(row.ItemArray[0].ToString());
                    existedSQLScriptParameterDataTypes.Add(
                        parameterDataTable.Rows.IndexOf(row) == parameterDataTable.Rows.Count - 1 ? row.ItemArray[1].ToString().Trim(charArray) : row.ItemArray[1].ToString().Trim('\''));
                }
            }

            // A connection is opened only for SQL, or for ODBC with DBMS type Sql. For other types
            // the field keeps its previous value, which may be null, and that value is what the
            // engine receives.
            if (newConnectionType == ConnectionProviderType.SQL)
            {
                this.dataBaseConnection = new SqlConnection(newConnectionString);
                this.dataBaseConnection.Open();
            }
            else if (newConnectionType == ConnectionProviderType.OdbcAnsiSQL && newOdbcDbmsType == OdbcDbmsType.Sql)
            {
                this.dataBaseConnection = new OdbcConnection(newConnectionString);
                this.dataBaseConnection.Open();
            }

            relationalDataEngine.DatabaseConnection = this.dataBaseConnection;
            relationalDataEngine.SetStoredProcedure(oldDatasource.ConnectionProperties.QueryParameters, queryParameters, oldDatasource.ConnectionProperties.StoredProcedureName, timestamp, newConnectionString, newConnectionType, newOdbcDbmsType, this.dataBaseConnection, oldDatasource.ConnectionProperties.DashboardParameters);
            // The where 0=1 condition returns no rows, so Fill brings back only the temp table's
            // column set. Those column names and .NET types become the schema.
            string query = "SELECT * FROM " + "[#SyncfusionDashboardStoredProcTempTable" + timestamp + "]" + "where 0=1";
            try
            {
                if (newConnectionType == ConnectionProviderType.SQL)
                {
                    using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(query, this.dataBaseConnection as SqlConnection))
                        sqlDataAdapter.Fill(tableColumnInfo);
                }
                else if (newConnectionType == ConnectionProviderType.OdbcAnsiSQL && newOdbcDbmsType == OdbcDbmsType.Sql)
                {
                    using (OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter(query, this.dataBaseConnection as OdbcConnection))
                        odbcDataAdapter.Fill(tableColumnInfo);
                }

                getTableSchemaInfoCollection = this.GenerateSchemaInfoCollectionFromDataTable(oldDatasource, tableColumnInfo, this.TemporaryTableName);
            }
            catch (Exception exception)
            {
                // The alert offers a retry: OK calls SetStoredProcedure again, and Cancel does
                // nothing more. Either way this call returns the empty list created above.
                AlertBox.IsRetry = true;
                if (AlertBox.Show(exception.Message, MessageBoxButton.OKCancel, MessageBoxImage.Error) == MessageBoxResult.OK)
                {
                    relationalDataEngine.SetStoredProcedure(oldDatasource.ConnectionProperties.QueryParameters, queryParameters, oldDatasource.ConnectionProperties.StoredProcedureName, timestamp, newConnectionString, newConnectionType, newOdbcDbmsType, this.dataBaseConnection, oldDatasource.ConnectionProperties.DashboardParameters);
                }
            }

            return getTableSchemaInfoCollection;
        }

        /// <summary>
        /// This method is to create schema information from the datatable.
        /// </summary>
        /// <param name="oldDatasource">Contains old Data Source object.</param>
        /// <param name="tableColumnInfo">Used to take table column information.</param>
        /// <param name="temporaryTableName">Used to find temporary table name.</param>
        /// <returns>Returning the schema information.</returns>
        private List<SchemaInfo> GenerateSchemaInfoCollectionFromDataTable(Syncfusion.Dashboard.Base.Serialization.DataSource oldDatasource, DataTable tableColumnInfo, string temporaryTableName)
        {
            // Strips the surrounding brackets, so "[#T1]" becomes "#T1" for ColumnName and
            // UniqueColumnName, while Key keeps the bracketed form. A name without both brackets
            // leaves ColumnName empty.
            string getTableName = string.Empty;
            if (temporaryTableName.StartsWith("[") && temporaryTableName.EndsWith("]"))
            {
                getTableName = temporaryTableName.Substring(1, temporaryTableName.Length - 2);
            }

            List<SchemaInfo> getTableSchemaInfoCollection = new List<SchemaInfo>();
            // Builds a single table node. Its caption is the stored caption if there is one,
            // otherwise the last dotted part of the procedure name with brackets trimmed, so
            // [dbo].[GetSales] gives GetSales.
            getTableSchemaInfoCollection.Add(new SchemaInfo
            {
                Caption = oldDatasource.ConnectionProperties.StoredProcedureCaption != null ? oldDatasource.ConnectionProperties.StoredProcedureCaption : oldDatasource.ConnectionProperties.StoredProcedureName.Split('.').Last().TrimStart('[').TrimEnd(']'),
                ColumnName = getTableName,
                UniqueColumnName = getTableName,
                Key = temporaryTableName,
                Parent = MainwindowDataProvider.SetParentSchemaInfo(),
                IsSelected = true,
                DataSourceName = oldDatasource.Name
            });

            // Each column of the probe table becomes a child node. DataType and DefaultDataType
            // both start as the managed type found from the .NET type name, and Key is the column
            // name quoted for the target database.
            getTableSchemaInfoCollection.ForEach(i =>
            {
                foreach (DataColumn columnRow in tableColumnInfo.Columns)
                {
                    i.SchemaInfoCollection.Add(
                        new SchemaInfo
                        {
                            ColumnName = columnRow.ColumnName,
                            Caption = columnRow.ColumnName,
                            Parent = i,
                            UniqueColumnName = columnRow.ColumnName,
                            TreeNodeType = Syncfusion.Dashboard.Base.Serialization.NodeType.Column,
                            ActualDataType = columnRow.DataType.Name,
                            DataType = ManagedType.GetManagedType(columnRow.DataType.Name).Name,
                            DefaultDataType = ManagedType.GetManagedType(columnRow.DataType.Name).Name,
                            Key = this.GetCodeViewKeyGeneration(columnRow.ColumnName)
                        });
                }
            });
            return getTableSchemaInfoCollection;
        }
        
        /// <summary>
        /// Gets the data column with respective to database.
        /// </summary>
        /// <param name="columnName">Column name to modify the query.</param>
        /// <returns>Returns the string of column name.</returns>
        private string GetCodeViewKeyGeneration(string columnName)
        {
            // Quotes a column name for the target. "Order Id" becomes [Order Id] for SQL or ODBC
            // Sql, is wrapped in double quotes for PostGresSQL or ODBC Oracle, and in backticks
            // for ODBC MySQL. Other ODBC DBMS types and all other connection types get the bare
            // name.
            switch (this.SwitcherViewModel.Model.ConnectionType)
            {
                case ConnectionProviderType.SQL:
                    return "[" + columnName + "]";
                case ConnectionProviderType.PostGresSQL:
                    return "\"" + columnName + "\"";
                case ConnectionProviderType.OdbcAnsiSQL:
                    switch (this.SwitcherViewModel.Model.OdbcDbmsType)
                    {
                        case OdbcDbmsType.Sql:
                            return "[" + columnName + "]";
                        case OdbcDbmsType.MySQL:
                            return "`" + columnName + "`";
                        case OdbcDbmsType.Oracle:
                            return "\"" + columnName + "\"";
                    }

                    break;
            }

            return columnName;
        }
        
        /// <summary>
        /// This method is to check the valid query or not.
        /// </summary>
        /// <param name="query">Query text to check valid or invalid.</param>
        /// <param name="queryParameters">List of query parameter dictionary.</param>
        /// <param name="dashboardParameters">List of dashboard parameter.</param>
        /// <param name="newConnectionString">newConnectionString to set in SchemaProvider.</param>
        /// <param name="newConnectionType">newConnectionType to set in SchemaProvider.</param>
        /// <param name="newOdbcDbmsType">newOdbcDbmsType to set in SchemaProvider.</param>
        /// <returns>Returns string exist or empty.</returns>
        private string CheckValidQueryForReconnect(string query, System.Collections.ObjectModel.ObservableCollection<QueryParameters> queryParameters, List<Syncfusion.Dashboard.Base.Serialization.DashboardParameter> dashboardParameters, string newConnectionString, ConnectionProviderType newConnectionType, OdbcDbmsType newOdbcDbmsType)
        {
            // Returns an empty string when the query runs and the full exception text otherwise;
            // DeserializeDataSources only tests whether it is empty. The external-data ODBC path
            // runs the query as given, while the other path wraps it with GenerateColumnQuery so
            // that at most one row comes back.
            string exceptionString = string.Empty;
            try
            {
                if (newConnectionType == ConnectionProviderType.OdbcAnsiSQL_ExternalData)
                {
                    OdbcAnsiSqlHelper odbcAnsiSqlHelper = new OdbcAnsiSqlHelper(newConnectionString);
                    odbcAnsiSqlHelper.GetTableSchema(query);
                }
                else
                {
                    SchemaProvider schemaProvider = new SchemaProvider(newConnectionString, newConnectionType, newOdbcDbmsType);
                    schemaProvider.QueryParameters = queryParameters;
                    schemaProvider.DashboardParameters = dashboardParameters;
                    var dt = schemaProvider.ExecuteQuery(this.GenerateColumnQuery(query));
                    // The returned table is not used further; only whether ExecuteQuery throws
                    // matters.
                    dt.Locale = CultureInfo.InvariantCulture;
                }
            }
            catch (Exception exception)
            {
                exceptionString = exception.ToString();
            }

            return exceptionString;
        }

        /// <summary>
        /// This Method is to modify the query from the Odbc type.
        /// </summary>
        /// <param name="query">Query as string which needs to be formatting.</param>
        /// <returns>Query as return which is formatted.</returns>
        private string GenerateColumnQuery(string query)
        {
            // Wraps the query as a subquery that returns at most one row. For ODBC MySQL, select a
            // from t becomes select * from (select a from t)as T limit 0. SQL, directly or through
            // ODBC, uses top 0 with a quoted alias, Oracle uses rownum = 1 and PostGresSQL uses
            // limit 1.
            string replacedQuery = string.Empty;
            string textQuery = string.Empty;
            switch (this.SwitcherViewModel.Model.OdbcDbmsType)
            {
                case OdbcDbmsType.Sql:
                    textQuery = "\"DashboardSelectSubQuery\"";
                    replacedQuery = "select top 0 * from (" + query + ")" + textQuery + "where (0 = 1)";
                    break;
                case OdbcDbmsType.MySQL:
                    replacedQuery = "select * from (" + query + ")as T limit 0";
                    break;
                case OdbcDbmsType.Oracle:
                    replacedQuery = "select * from (" + query + ") DashboardSelectSubQuery where rownum = 1";
                    break;
                // With OdbcDbmsType None the connection type decides: only SQL and PostGresSQL
                // targets get a wrapped query. Every other combination returns an empty string.
                case OdbcDbmsType.None:
                    if (this.SwitcherViewModel.Model.ConnectionType == ConnectionProviderType.SQL)
                    {
                        textQuery = "\"DashboardSelectSubQuery\"";
                        replacedQuery = "select top 0 * from (" + query + ")" + textQuery + "where (0 = 1)";
                    }
                    else if (this.SwitcherViewModel.Model.ConnectionType == ConnectionProviderType.PostGresSQL)
                    {
                        replacedQuery = "select * from (" + query + ") DashboardSelectSubQuery limit 1";
                    }

                    break;
            }

            return replacedQuery;
        }

        #endregion Reconnecting StoredProcedure

        #region CommandExecution

        /// <summary>
        /// This is the DataSourceCheckBoxClickCommand Execution method.
        /// </summary>
        /// <param name="obj">Object of boolean value.</param>
        private void DataSourceCheckBoxClickCommandExecute(object obj)
        {
            // obj is unboxed straight to bool, so the view must pass a bool; null or any other
            // type throws. Every listed dashboard takes the value, and nothing here touches
            // individual data source entries.
            if (this.Model.DashboardInformation != null && this.Model.DashboardInformation.Count > 0)
            {
                foreach (var dashboard in this.Model.DashboardInformation)
                {
                    dashboard.IsChecked = (bool)obj;
                }
            }
        }

        /// <summary>
        /// This is the InputFolderLostFocusCommand execution method.
        /// </summary>
        /// <param name="obj">object state of the command.</param>
        private void InputFolderLostFocusCommandExecute(object obj)
        {
            // The path being edited depends on the visible page: FilePath on the main page,
            // OutputFilepath on the output page, null otherwise. It is compared with the matching
            // Old value, so leaving the box with unchanged text does nothing.
            var path = this.Model.MainPageGridVisibility == Visibility.Visible ? this.Model.FilePath : this.Model.OutputPageVisibility == Visibility.Visible ? this.Model.OutputFilepath : null;
            var oldpath = this.Model.MainPageGridVisibility == Visibility.Visible ? this.Model.OldInputFilePath : this.Model.OutputPageVisibility == Visibility.Visible ? this.Model.OldOutputFilePath : null;
            if (!string.IsNullOrEmpty(path) && !path.Equals(oldpath))
            {
                // Both Old values are updated together. A later Enter with the same text is then
                // ignored by the key-down handler too.
                this.Model.OldInputFilePath = this.Model.FilePath;
                this.Model.OldOutputFilePath = this.Model.OutputFilepath;
                // hasExtension is true when the path has no extension. A folder name containing a
                // dot, such as reports.v2, therefore counts as having an extension and gets the
                // invalid-folder alert.
                bool hasExtension = string.IsNullOrEmpty(Path.GetExtension(path));
                // On the output page a changed path only updates the Old values; the folder is
                // checked later, at Convert.
                if (this.Model.MainPageGridVisibility == Visibility.Visible)
                {
                    if (hasExtension)
                    {
                        if (Directory.Exists(path))
                        {
                            this.Model.DashboardInformation = null;
                            // Here the scan runs synchronously on the UI thread, unlike the Enter
                            // and Browse paths. DashboardInformation is cleared first because the
                            // scan reassigns it only when a connection type is chosen.
                            this.GetSydxFilesFromFolder(this.Model.FilePath);
                        }
                        else
                        {
                            AlertBox.Show("Please provide a valid folder path.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                        }
                    }
                    else
                    {
                        AlertBox.Show("Please provide a valid folder path.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    }
                }
            }
        }

        /// <summary>
        /// This is the InputFolderPreviewKeyDownCommand execution method.
        /// </summary>
        /// <param name="obj">object state of the command.</param>
        private void InputFolderPreviewKeyDownCommandExecute(object obj)
        {
            // Only Enter acts, and obj is cast to KeyEventArgs, so the binding must pass the event
            // arguments. The checks match the lost-focus handler, but the scan runs on a
            // BackgroundWorker, and on the output page an existing folder is accepted with no
            // further action.
            if ((obj as System.Windows.Input.KeyEventArgs).Key == System.Windows.Input.Key.Return)
            {
                string path = this.Model.MainPageGridVisibility == Visibility.Visible ?
                                this.Model.FilePath : this.Model.OutputPageVisibility == Visibility.Visible ?
                                    this.Model.OutputFilepath : null;
                string oldpath = this.Model.MainPageGridVisibility == Visibility.Visible ?
                                    this.Model.OldInputFilePath : this.Model.OutputPageVisibility == Visibility.Visible ?
                                        this.Model.OldOutputFilePath : null;
                if (!string.IsNullOrEmpty(path) && !path.Equals(oldpath))
                {
                    this.Model.OldInputFilePath = this.Model.FilePath;
                    this.Model.OldOutputFilePath = this.Model.OutputFilepath;
                    bool hasExtension = string.IsNullOrEmpty(Path.GetExtension(path));
                    if (hasExtension)
                    {
                        if (Directory.Exists(path))
                        {
                            if (this.Model.MainPageGridVisibility == Visibility.Visible)
                            {
                                BackgroundWorker background = new BackgroundWorker();
                                background.DoWork += (obje, args) =>
                                {
                                    // Cleared inside the worker, before the indicator shows, for
                                    // the same reason as in the lost-focus handler.
                                    this.Model.DashboardInformation = null;
                                    this.Model.MainPageProcessingVisibility = Visibility.Visible;
                                    this.GetSydxFilesFromFolder(this.Model.FilePath);
                                };

                                background.RunWorkerCompleted += (obje, args) =>
                                {
                                    this.Model.MainPageProcessingVisibility = Visibility.Collapsed;
                                };

                                background.RunWorkerAsync(this);
                            }
                        }
                        else
                        {
                            AlertBox.Show("Please provide a valid folder path.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                        }
                    }
                    else
                    {
                        AlertBox.Show("Please provide a valid folder path.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    }
                }
            }
        }

        /// <summary>
        /// This is the Start another Convert Execution method.
        /// </summary>
        /// <param name="obj">Object of null value.</param>
        private void StartAnotherConversionCommandExecute(object obj)
        {
            // Clear runs before the page switch, so the main page opens with empty paths, no
            // listing and no connection type.
            this.Clear();
            this.Model.MainPageGridVisibility = Visibility.Visible;
            this.Model.ConnectionDetailsPageVisibility = Visibility.Collapsed;
            this.Model.OutputPageVisibility = Visibility.Collapsed;
            this.Model.ProcessingPageVisibility = Visibility.Collapsed;
            this.Model.SuccessPageVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// This is the output Page Back Command Execution method.
        /// </summary>
        /// <param name="obj">Object of null value.</param>
        private void OutputPageBackCommandExecute(object obj)
        {
            // Only visibility changes; the chosen output path and the tested connection stay as
            // they were.
            this.Model.MainPageGridVisibility = Visibility.Collapsed;
            this.Model.ConnectionDetailsPageVisibility = Visibility.Visible;
            this.Model.OutputPageVisibility = Visibility.Collapsed;
            this.Model.ProcessingPageVisibility = Visibility.Collapsed;
            this.Model.SuccessPageVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// This is the output Page Convert Command Execution method.
        /// </summary>
        /// <param name="obj">Object of null value.</param>
        private void OutputPageConvertCommandExecute(object obj)
        {
            // The && makes the alert appear only for an empty path, and the method returns when
            // the alert answers OK.
            if (string.IsNullOrEmpty(this.Model.OutputFilepath) && AlertBox.Show("File path should not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                return;
            // A path with no extension is treated as a folder and created if it is missing; a
            // creation failure becomes the invalid-folder alert. Anything with an extension is
            // rejected before any work starts.
            if (string.IsNullOrEmpty(Path.GetExtension(this.Model.OutputFilepath)))
            {
                if (!System.IO.Directory.Exists(this.Model.OutputFilepath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(this.Model.OutputFilepath);
                    }
                    catch (Exception)
                    {
                        AlertBox.Show("Please provide a valid folder path.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                        return;
                    }
                }
            }
            else
            {
                AlertBox.Show("Please provide a valid folder path.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }

            // The conversion runs on a worker. The processing page is shown inside the work and
            // hidden in RunWorkerCompleted, whatever pages ProcessingNewConversion set in between.
            BackgroundWorker background = new BackgroundWorker();
            background.DoWork += (obje, args) =>
            {
                this.Model.ProcessingPageVisibility = Visibility.Visible;
                this.Model.MainPageGridVisibility = Visibility.Collapsed;
                this.Model.ConnectionDetailsPageVisibility = Visibility.Collapsed;
                this.Model.OutputPageVisibility = Visibility.Collapsed;
                this.Model.SuccessPageVisibility = Visibility.Collapsed;
                this.ProcessingNewConversion();
            };

            background.RunWorkerCompleted += (obje, args) =>
            {
                this.Model.ProcessingPageVisibility = Visibility.Collapsed;
            };

            background.RunWorkerAsync(this);
        }

        /// <summary>
        /// This is the Connection detail page Back Command Execution method.
        /// </summary>
        /// <param name="obj">Object of null value.</param>
        private void ConnectionDetailPageBackCommandExecute(object obj)
        {
            // Returns to the main page without clearing anything, so the folder listing and the
            // connection settings are kept.
            this.Model.MainPageGridVisibility = Visibility.Visible;
            this.Model.ConnectionDetailsPageVisibility = Visibility.Collapsed;
            this.Model.OutputPageVisibility = Visibility.Collapsed;
            this.Model.ProcessingPageVisibility = Visibility.Collapsed;
            this.Model.SuccessPageVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// This is the Test Connection Execution method.
        /// </summary>
        /// <param name="obj">Object of null value.</param>
        private void TestConnectionExecuteCommand(object obj)
        {
            // IsFirstCall acts as a gate: it is false while a test is being started, so a second
            // click does nothing. When ValidateCredentials sets message to OK, the gate is
            // reopened and no test runs.
            if (this.SwitcherViewModel.IsFirstCall)
            {
                this.SwitcherViewModel.IsFirstCall = false;
                System.Windows.MessageBoxResult message;
                this.SwitcherViewModel.ValidateCredentials(out message, true);
                if (message == MessageBoxResult.OK)
                {
                    this.SwitcherViewModel.IsFirstCall = true;
                    return;
                }

                this.TestConnectionStringForEachConnectionType();
            }
        }

        /// <summary>
        /// To Testconnection for all the connection which is present in the tool.
        /// </summary>
        private void TestConnectionStringForEachConnectionType()
        {
            BackgroundWorker background = new BackgroundWorker();
            background.DoWork += (obje, args) =>
            {
                // IsConnectionSuccess is reset before testing so that an earlier success cannot
                // carry over into this result.
                this.SwitcherViewModel.ProcessingIndicatorVisibility = true;
                this.SwitcherViewModel.IsConnectionSuccess = false;
                this.TestConnectionForSelectedType();
            };

            background.RunWorkerCompleted += (obje, args) =>
            {
                this.SwitcherViewModel.ProcessingIndicatorVisibility = false;
                // Only the Test Connection command runs this (Next tests on a worker of its own),
                // so a successful test always shows the message.
                if (this.SwitcherViewModel.IsConnectionSuccess)
                {
                    AlertBox.Show("Test connection successful.", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None);
                }
            };

            background.RunWorkerAsync(this);
        }

        /// <summary>
        /// Tests the connection of the selected type and returns when the test has ended.
        /// </summary>
        private void TestConnectionForSelectedType()
        {
            // Runs on a worker thread and blocks on each async test with Wait, so callers can read
            // IsConnectionSuccess as soon as this returns. File, Web and SQLite count as connected
            // without a test. Types with no case, such as CustomSQL and Ssas_Tabular, leave
            // IsConnectionSuccess false, so the connection page's Next does not advance for them.
            switch (this.SwitcherViewModel.Model.ConnectionType)
            {
                case ConnectionProviderType.File:
                case ConnectionProviderType.Web:
                case ConnectionProviderType.SQLite:
                    this.SwitcherViewModel.IsConnectionSuccess = true;
                    break;
                case ConnectionProviderType.SQL:
                    this.SwitcherViewModel.TestSqlConnectionAsync().Wait();
                    break;
                case ConnectionProviderType.PostGresSQL:
                    this.SwitcherViewModel.TestPostgreSqlConnection().Wait();
                    break;
                case ConnectionProviderType.Hive:
                    this.SwitcherViewModel.TestHiveConnection().Wait();
                    break;
                case ConnectionProviderType.OdbcAnsiSQL:
                    this.SwitcherViewModel.TestOdbcConnection().Wait();
                    break;
                case ConnectionProviderType.OdbcAnsiSQL_ExternalData:
                    this.SwitcherViewModel.TestOdbcAnsiSqlConnection().Wait();
                    break;
                case ConnectionProviderType.Salesforce:
                    this.SwitcherViewModel.TestSalesForceConnection().Wait();
                    break;
                case ConnectionProviderType.AzureStorageTable:
                    // The Azure test is a plain call rather than a task, so there is nothing to
                    // wait on.
                    this.SwitcherViewModel.TestAzureTableStorageConnection();
                    break;
                case ConnectionProviderType.Ssas:
                    this.SwitcherViewModel.TestSsasConnection().Wait();
                    break;
            }
        }

        /// <summary>
        ///  This is the Connection Detail Page Next Command Execution method.
        /// </summary>
        /// <param name="obj">Object of null value.</param>
        private void ConnectionDetailPageNextCommandExecute(object obj)
        {
            // Validation and testing both run on the worker. The page moves to output only from
            // RunWorkerCompleted, and only when IsConnectionSuccess is true. On a validation alert
            // the gate is reopened and success is cleared, so the page stays where it is.
            BackgroundWorker background = new BackgroundWorker();
            background.DoWork += (obje, args) =>
            {
                this.SwitcherViewModel.ProcessingIndicatorVisibility = true;
                this.SwitcherViewModel.IsFirstCall = false;
                System.Windows.MessageBoxResult message;
                this.SwitcherViewModel.ValidateCredentials(out message, false);
                if (message == MessageBoxResult.OK)
                {
                    this.SwitcherViewModel.IsFirstCall = true;
                    this.SwitcherViewModel.IsConnectionSuccess = false;
                    return;
                }

                this.SwitcherViewModel.IsConnectionSuccess = false;
                this.TestConnectionForSelectedType();
            };

            background.RunWorkerCompleted += (obje, args) =>
            {
                this.SwitcherViewModel.ProcessingIndicatorVisibility = false;

                if (this.SwitcherViewModel.IsConnectionSuccess)
                {
                    this.Model.MainPageGridVisibility = Visibility.Collapsed;
                    this.Model.ConnectionDetailsPageVisibility = Visibility.Collapsed;
                    this.Model.OutputPageVisibility = Visibility.Visible;
                    this.Model.ProcessingPageVisibility = Visibility.Collapsed;
                    this.Model.SuccessPageVisibility = Visibility.Collapsed;
                }
            };

            background.RunWorkerAsync(this);
        }

        /// <summary>
        /// This is the Main Page Next Command Execution method.
        /// </summary>
        /// <param name="obj">Object of null value.</param>
        private void MainPageNextCommandExecute(object obj)
        {
            // Checks run in order and the first failure stops: empty path, no connection type, no
            // packages, nothing checked, no matching dashboards, then the shape of the path. For
            // example, a valid folder with two packages but an empty listing stops at the "Matched
            // reports are not found" alert.
            if (string.IsNullOrEmpty(this.Model.FilePath) && AlertBox.Show("File path should not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                return;
            if (this.SwitcherViewModel.Model.SelectedConnectionType < 0 && AlertBox.Show("Please select the connection type to proceed with this conversion", MessageBoxButton.OK, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                return;
            if (this.Model.CollectionOfSydxPresent.Count == 0 && AlertBox.Show("Dashboard reports are not present in this selected path", MessageBoxButton.OK, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                return;
            // The checked and matched tests are skipped while DashboardInformation is null, which
            // is its state when the folder was scanned before a connection type was chosen.
            if (this.Model.DashboardInformation != null)
            {
                // A null IsChecked counts as checked, so this alert appears only when every
                // dashboard is explicitly unchecked.
                if (this.Model.DashboardInformation.Count > 0 &&
                    !this.Model.DashboardInformation.Any(i => !i.IsChecked.HasValue || i.IsChecked.Value))
                {
                    if (AlertBox.Show("Please choose any report to proceed.", MessageBoxButton.OK, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                        return;
                }

                if (this.Model.DashboardInformation.Count == 0 && AlertBox.Show("Matched reports are not found for this connection type", MessageBoxButton.OK, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                    return;
            }

            // Applies the same folder rules as the lost-focus handler: no extension and an
            // existing directory.
            if (string.IsNullOrEmpty(Path.GetExtension(this.Model.FilePath)))
            {
                if (!Directory.Exists(this.Model.FilePath))
                {
                    AlertBox.Show("Please provide a valid folder path..", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    return;
                }
            }
            else
            {
                AlertBox.Show("Please provide a valid folder path.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }

            this.Model.MainPageGridVisibility = Visibility.Collapsed;
            this.Model.ConnectionDetailsPageVisibility = Visibility.Visible;
            this.Model.OutputPageVisibility = Visibility.Collapsed;
            // The header embeds the name returned by GetConnectionTypeHeader between fixed text.
            this.SwitcherViewModel.ConnectionTypeHeader = "Configure with new " + this.SwitcherViewModel.GetConnectionTypeHeader() + " connection settings";
        }

        /// <summary>
        /// This is the Main Page Browse Command Execution method.
        /// </summary>
        /// <param name="parameter">Object of null value.</param>
        private void BrowseCommandExecuted(object parameter)
        {
            // One command serves two pages. On the main page it picks and scans the input folder;
            // on the output page it only sets OutputFilepath, which Convert checks later. On any
            // other page it does nothing.
            if (this.Model.MainPageGridVisibility == Visibility.Visible)
            {
                this.LoadFolder();
                return;
            }

            if (this.Model.OutputPageVisibility == Visibility.Visible)
            {
                System.Windows.Forms.FolderBrowserDialog browserDialog = new System.Windows.Forms.FolderBrowserDialog();
                if (browserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    this.Model.OutputFilepath = browserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// This is the Cancel Command Execution method.
        /// </summary>
        /// <param name="sender">Object state of the command.</param>
        private void CancelCommandExecution(object sender)
        {
            // Only sets IsCloseWindow; no running worker is stopped here.
            this.IsCloseWindow = true;
        }
        #endregion CommandExecution
    }
}
