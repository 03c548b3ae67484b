/*
 * Holds the state behind the data source wizard. This includes one child view model per connection
 * kind, the selected ConnectionProviderType, the data source name, and flags that raise
 * PropertyChanged. The constructor builds the child view models and wires the relay commands.
 * ConnectionTypeChanged maps the integer DefaultConnectionType to a ConnectionProviderType and
 * resets the matching child. The ConnectionString getter then reads its string from whichever
 * child that type selects. Closing sets IsCanceled and IsClose and restores an empty name from
 * TempDataSourceName, while OnConnectionEstablished raises ConnectionEstablished with the caller's
 * event arguments.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Diagnostics.CodeAnalysis;
using Prism.Events;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Json;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.XlsIO;
using DashboardApplication.CustomControls;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.DataConnection;
using DashboardApplication.DataConnection.DataProvider;
using DashboardApplication.DataConnection.Helpers;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.ViewModel.Odbc;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.DataConnection;
using DashboardApplication.Views.UserControls;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using DashboardApplication.DesignerLogManager;
using RelayCommand = DashboardApplication.Helpers.RelayCommand;

#endregion

// ReSharper disable once CheckNamespace
namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DataSourceWizardViewModel : DependencyObject, INotifyPropertyChanged, IDisposable
    {
      #region Variables

        //TO avoid main window null exception.
        MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
        /// <summary>
        /// The constructor sets this to an empty list, so it is non-null after construction unless
        /// something reassigns it.
        /// </summary>
        internal List<SchemaInfo> SchemaInfoCollection { get; set; }
        internal JsonDataInfo JsonDataInfo { get; set; }
        /// <summary>
        /// Starts true and is exposed through IsFirstCall, which raises no PropertyChanged.
        /// </summary>
        private bool _isFirstCall = true;
        internal IWorkbook Workbook { get; set; }
        internal ExcelEngine ExcelEngine { get; set; }
        /// <summary>
        /// Starts as the connect caption. ConnectionTypeChanged switches it to the Next caption for
        /// REST and swaps it back when another type is chosen.
        /// </summary>
        private string _connectionMode = ResourceWrapper.DataSourceConnect;
        private bool _dataSourceNameEnabled = true;
        private bool _dataSourceConnectionTypeEnabled = true;
        private string _onDemandConnectionString;
        /// <summary>
        /// Backing fields for the per-source child view models. Each property setter raises
        /// PropertyChanged with its own name, so listeners see a replaced instance and not just
        /// changes inside it.
        /// </summary>
        private SqlUserControlViewModel _sqlViewModel;
        /// <summary>
        /// The constructor never assigns this, and ConnectionString has no case for it, so
        /// MySqlViewModel stays null until something sets it.
        /// </summary>
        OdbcMySqlUserControlViewModel _mySqlViewModel;
        private FileFormatsViewModel _fileViewModel;
        private HiveUserControlViewModel _hiveViewModel;
        private SsasUserControlViewModel _ssasViewModel;
        private OdbcUserControlViewModel _odbcViewModel;

        private OdbcAnsiSqlUserControlViewModel odbcAnsiSqlViewModel;

        private WebDataConnectorViewModel _webDataConnectorModel;
        AzureTableStorageViewModel _azureTableStorageViewModel;

        SalesForceUserControlViewModel _salesForceViewModel;

        PostgreSqlUserControlViewModel _postgreSqlViewModel;
        private SqLiteViewModel _sqliteViewModel;

        private TwitterConnectionViewModel _twitterViewModel;

        /// <summary>
        /// Has no PropertyChanged of its own. The constructor starts it at Inbuild, and
        /// ConnectionTypeChanged is the shown place that changes it.
        /// </summary>
        private ConnectionProviderType _connectionType;
        internal DataDesignViewModel dataDesignViewModel { get; set; }
        internal Syncfusion.Dashboard.Base.Serialization.DataSource dataSource { get; set; }
        private bool _isExtractMode;
        private bool _isCursorLoaded = true;
        /// <summary>
        /// Index of the selected connection type in the wizard's list. ConnectionTypeChanged reads
        /// it to pick the case.
        /// </summary>
        private int _defaultConnectionType;
        private CancelSupportedBackgroundWorker _backGroundWorker;
        IEventAggregator iEventAggregator;
        private bool _isClose;
        private bool _isCanceled;
        private bool _isIdentical;
        private bool _tabClose;
        /// <summary>
        /// Starts as "DataSource1". CloseDataSourceWizardWindow refills it from TempDataSourceName
        /// only when it has become null or empty.
        /// </summary>
        private string _dataSourceName = "DataSource1";
       
        private List<SchemaInfo> _tableSchemaInfos;
        
        /// <summary>
        /// Fallback name used on close when DataSourceName is empty. If this is also null,
        /// DataSourceName ends up null.
        /// </summary>
        public string TempDataSourceName { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Stores the event aggregator, data service provider and user, then wires each command to
        /// its handler. It creates a child view model for every connection kind except MySQL,
        /// giving each its own ConnectionDataProvider where the constructor takes one. The starting
        /// state is Inbuild with DefaultConnectionType 0, the Excel entry. ConnectionTypeChanged is
        /// not run here, so the file child keeps its freshly constructed settings rather than the
        /// ones case 0 would apply.
        /// </summary>
        public DataSourceWizardViewModel(CurrentUser user, IEventAggregator eventAggregator,IDataServiceProvider dataServiceProvider)
        {
            this.iEventAggregator = eventAggregator;
            this.dataServiceProvider = dataServiceProvider;
            User = user;          
            ConnectCommand = new RelayCommand(Connect);
            CancelCommand = new RelayCommand(CancelDataSourceWizard);
            CloseCommand = new RelayCommand(CloseCommandExecuted);
            TestConnectionCommand = new RelayCommand(TestConnection);
            BackCommand = new RelayCommand(BackCommandExecuted);
              ConnectionTypeSelectionCommand =new RelayCommand(ConnectionTypeChanged);
            SchemaInfoCollection = new List<SchemaInfo>();
            // The file child takes a DialogService, while the SQL, Hive and PostgreSQL children
            // take an AlertBoxDialogService.
            FileViewModel = new FileFormatsViewModel(new ConnectionDataProvider(),new DialogService());
            HiveViewModel = new HiveUserControlViewModel(new ConnectionDataProvider(), new AlertBoxDialogService());
            SqlViewModel = new SqlUserControlViewModel(new ConnectionDataProvider(),new AlertBoxDialogService());
            SsasViewModel = new SsasUserControlViewModel(new ConnectionDataProvider());
            // ODBC starts with OdbcDbmsType.Excel, a type no ConnectionTypeChanged case creates.
            // Picking any ODBC entry (8 to 12) replaces this instance.
            OdbcViewModel = new OdbcUserControlViewModel(OdbcDbmsType.Excel );
            OdbcAnsiSqlViewModel = new OdbcAnsiSqlUserControlViewModel(new AlertBoxDialogService());
            PostgreSqlViewModel = new PostgreSqlUserControlViewModel(new ConnectionDataProvider(),new AlertBoxDialogService());
            SalesForceViewModel = new SalesForceUserControlViewModel(new ConnectionDataProvider());
            SqLiteViewModel = new SqLiteViewModel();
            AzureTableStorageViewModel = new AzureTableStorageViewModel(new ConnectionDataProvider());
            TwitterViewModel = new TwitterConnectionViewModel();
            // Sets the SQL child's authentication type to 0 before any type selection runs.
            SqlViewModel.Model.AuthenticationType = 0;
            ConnectionType = ConnectionProviderType.Inbuild;
            DefaultConnectionType = 0;
            // Created after the other children. The next line gives it a back reference to this
            // wizard, which case 17 of ConnectionTypeChanged sets again.
            WebDataConnectorViewModel = new WebDataConnectorViewModel();
            WebDataConnectorViewModel.DataSourceWizardViewModel = this;
            // Runs after every child view model above has been created.
            GenerateComboBoxItems();
            // No handler can be attached yet during construction, so this notification reaches no
            // one and only sets the field.
            IsIdentical = false;
            
        }

        /// <summary>
        /// Logs the close to the data design module first, then runs the same close path that other
        /// callers reach through CloseDataSourceWizardWindow.
        /// </summary>
        void CloseCommandExecuted(object obj)
        {
            EventLogger.LogEvent("Data Source Wizard closed",EventLogger.Module.DataDesign);
            CloseDataSourceWizardWindow();
        }

        /// <summary>
        /// IsCanceled is set before IsClose, so a handler reacting to IsClose already sees
        /// IsCanceled as true. The name is restored after both notifications, so those handlers
        /// still see the empty name. Example: if DataSourceName is "" and TempDataSourceName is
        /// "Sales", the name becomes "Sales" last.
        /// </summary>
        internal void CloseDataSourceWizardWindow()
        {
            IsCanceled = true;
            IsClose = true;
            if (String.IsNullOrEmpty(DataSourceName))
            {
                DataSourceName = TempDataSourceName;
            }
        }

        /// <summary>
        /// Caption text for the connect button. ConnectionTypeChanged compares it against
        /// ResourceWrapper strings, so it must hold one of those strings for the swap logic to
        /// apply.
        /// </summary>
        public string ConnectionMode
        {
            get { return _connectionMode; }
            set
            {
                _connectionMode = value; OnPropertyChanged("ConnectionMode");
            }
        }
        public bool DataSourceNameEnabled
        {
            get { return _dataSourceNameEnabled; }
            set { _dataSourceNameEnabled = value; OnPropertyChanged("DataSourceNameEnabled"); }
        }

        public bool DataSourceConnectionTypeEnabled
        {
            get { return _dataSourceConnectionTypeEnabled; }
            set { _dataSourceConnectionTypeEnabled = value; OnPropertyChanged("DataSourceConnectionTypeEnabled"); }
        }

        /// <summary>
        /// Unlike its neighbours, this property raises no PropertyChanged when set.
        /// </summary>
        public string OnDemandConnectionString
        {
            get { return _onDemandConnectionString; }
            set { _onDemandConnectionString = value; }
        }
        public string CsvString { get; set; }
        public string JSONString { get; set; }
        public string TextFile { get; set; }

        public bool IsCsvContent { get; set; }
        #endregion

        #region Control ViewModels


        public SqlUserControlViewModel SqlViewModel
        {
            get { return _sqlViewModel; }
            set { _sqlViewModel = value; OnPropertyChanged("SqlViewModel"); }
        }

        /// <summary>
        /// Not referenced by the ConnectionString getter, so no ConnectionProviderType reads its
        /// connection string through this class.
        /// </summary>
        public OdbcMySqlUserControlViewModel MySqlViewModel
        {
            get { return _mySqlViewModel; }
            set { _mySqlViewModel = value; OnPropertyChanged("MySqlViewModel"); }
        }

        public FileFormatsViewModel FileViewModel
        {
            get { return _fileViewModel; }
            set { _fileViewModel = value; OnPropertyChanged("FileViewModel"); }

        }

        public HiveUserControlViewModel HiveViewModel
        {
            get { return _hiveViewModel; }
            set { _hiveViewModel = value; OnPropertyChanged("HiveViewModel"); }
        }

        public SsasUserControlViewModel SsasViewModel
        {
            get { return _ssasViewModel; }
            set { _ssasViewModel = value; OnPropertyChanged("SsasViewModel"); }
        }
        /// <summary>
        /// Cases 8 to 12 of ConnectionTypeChanged assign a new instance each time. Any reference
        /// held to the previous ODBC child no longer matches this property after a new ODBC type is
        /// chosen.
        /// </summary>
        public OdbcUserControlViewModel OdbcViewModel
        {
            get { return _odbcViewModel; }
            set { _odbcViewModel = value; OnPropertyChanged("OdbcViewModel"); }
        }

        public OdbcAnsiSqlUserControlViewModel OdbcAnsiSqlViewModel
        {
            get { return odbcAnsiSqlViewModel; }
            set { odbcAnsiSqlViewModel = value; OnPropertyChanged("OdbcAnsiSqlViewModel"); }
        }

        public WebDataConnectorViewModel WebDataConnectorViewModel
        {
            get { return _webDataConnectorModel; }
            set { _webDataConnectorModel = value; OnPropertyChanged("WebDataConnectorViewModel"); }
        }

        public AzureTableStorageViewModel AzureTableStorageViewModel
        {
            get { return _azureTableStorageViewModel; }
            set { _azureTableStorageViewModel = value; OnPropertyChanged("AzureTableStorageViewModel"); }
        }

        public SalesForceUserControlViewModel SalesForceViewModel
        {
            get { return _salesForceViewModel; }
            set { _salesForceViewModel = value; OnPropertyChanged("SalesForceViewModel"); }
        }

        public PostgreSqlUserControlViewModel PostgreSqlViewModel
        {
            get { return _postgreSqlViewModel; }
            set { _postgreSqlViewModel = value; OnPropertyChanged("PostgreSqlViewModel"); }
        }

        public SqLiteViewModel SqLiteViewModel
        {
            get { return _sqliteViewModel; }
            set { _sqliteViewModel = value; OnPropertyChanged("SqLiteViewModel"); }
        }

        public TwitterConnectionViewModel TwitterViewModel
        {
            get { return _twitterViewModel; }
            set { _twitterViewModel = value; OnPropertyChanged("TwitterViewModel"); }
        }

        internal AlertBox WaitingBox { get; set; }

        internal ExcelPasswordBox ExcelPasswordBox { get; set; }

        /// <summary>
        /// The password prompt shown when an Access file asks for its password while its schema loads.
        /// </summary>
        internal ExcelPasswordBox ExcelPasswordBox1 { get; set; }
        internal string Password { get; set; }
        #endregion

        /// <summary>
        /// Raises no PropertyChanged, so changing it alone does not tell ConnectionString listeners
        /// to re-read, even though the ConnectionString getter depends on it.
        /// </summary>
        internal ConnectionProviderType ConnectionType
        {
            get { return _connectionType; }
            set { _connectionType = value; }
        }

        internal bool IsExtractMode
        {
            get { return _isExtractMode; }
            set { _isExtractMode = value; }
        }

        #region Methods

        /// <summary>
        /// Computed on every get from the child that ConnectionType selects; nothing is cached.
        /// Twitter returns the user name and REST returns the Rest property rather than a built
        /// connection string, and any ConnectionProviderType without a case gives string.Empty.
        /// Example: with Database selected, the getter returns SqlViewModel.SqlConnectionString.
        /// The private setter ignores its value and only raises PropertyChanged, so assigning
        /// anything from inside the class prompts listeners to re-read the getter.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")]
        public string ConnectionString
        {
            get
            {
                switch (this.ConnectionType)
                {
                    case ConnectionProviderType.Database:
                        return this.SqlViewModel.SqlConnectionString;
                    case ConnectionProviderType.Inbuild:
                        return this.FileViewModel.FileConnectionString;
                     // Reached by cases 16 and 18 of ConnectionTypeChanged. Index 11 chooses ODBC
                     // instead and is answered by OdbcViewModel.
                     case ConnectionProviderType.Hive:
                        return this.HiveViewModel.HiveConnectionString;
                    case ConnectionProviderType.ODBC:
                        return this.OdbcViewModel.ConnectionString;
                    case ConnectionProviderType.OdbcAnsiSql:
                        return this.OdbcAnsiSqlViewModel.ConnectionString;
                    case ConnectionProviderType.AzureTableStorage:
                        return this.AzureTableStorageViewModel.AzureTableStorageConnectionString;
                    case ConnectionProviderType.Salesforce:
                        return this.SalesForceViewModel.ConnectionString;
                    case ConnectionProviderType.SqLite:
                        return this.SqLiteViewModel.ConnectionString;
                    case ConnectionProviderType.Twitter:
                        return this.TwitterViewModel.UserName;
                    case ConnectionProviderType.REST:
                        return this.WebDataConnectorViewModel.Rest;
                    case ConnectionProviderType.SSAS:
                        return this.SsasViewModel.SsasConnectionString;
                    case ConnectionProviderType.Postgre:
                        return this.PostgreSqlViewModel.PostgreSqlConnectionString;
                    default:
                        return string.Empty;
                }
            }
            private set
            {
                this.OnPropertyChanged("ConnectionString");
            }
        }

        public bool IsReconnect { get; set; }
        public bool IsUpdate { get; set; }
        public bool IsEditingJsonSchemaOnly { get; set; }
        public bool IsInEditingMode { get; set; }

        #endregion

        #region INotifyPropertyChanged methods and properties

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Setting this does not run ConnectionTypeChanged by itself. That method runs only through
        /// ConnectionTypeSelectionCommand, which reads whatever value is here at that moment.
        /// </summary>
        public int DefaultConnectionType
        {
            get { return _defaultConnectionType; }
            set
            {
                _defaultConnectionType = value;
                OnPropertyChanged("DefaultConnectionType");
            }
        }
        //Data Source Connection Type ComboBox Type

        public ListCollectionView DataSourceComboItemsCollectionView { get; set; }

        /// <summary>
        /// Set once by the constructor from its user argument.
        /// </summary>
        private CurrentUser User { get; set; }
        /// <summary>
        /// Separate from SchemaInfoCollection. The constructor does not assign it, so it is null
        /// until set internally.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<SchemaInfo> SchemaInfoList { get; internal set; }


        /// <summary>
        /// Set once by the constructor from its argument.
        /// </summary>
        private IDataServiceProvider dataServiceProvider { get; set; }
        public bool IsClose
        {
            get { return _isClose; }
            set { _isClose = value; OnPropertyChanged("IsClose"); }
        }
        public bool IsCanceled
        {
            get { return _isCanceled; }
            set { _isCanceled = value; OnPropertyChanged("IsCanceled"); }
        }
        public bool IsIdentical
        {
            get { return _isIdentical; }
            set { _isIdentical = value; OnPropertyChanged("IsIdentical"); }
        }
        
        /// <summary>
        /// Plain accessor over _isFirstCall with no change notification.
        /// </summary>
        internal bool IsFirstCall { get { return _isFirstCall; } set { _isFirstCall = value; } }

        public bool TabClose
        {
            get { return _tabClose; }
            set { _tabClose = value; OnPropertyChanged("TabClose"); }
        }

        /// <summary>
        /// Starts true.
        /// </summary>
        public bool IsCursorLoaded
        {
            get { return _isCursorLoaded; }
            set { _isCursorLoaded = value; OnPropertyChanged("IsCursorLoaded"); }
        }

        public ICommand ConnectCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        public ICommand TestConnectionCommand { get; set; }

        /// <summary>
        /// Runs ConnectionTypeChanged, which ignores the command parameter. DefaultConnectionType
        /// must therefore be updated before this command executes, or the previous selection is
        /// applied again.
        /// </summary>
        public ICommand ConnectionTypeSelectionCommand { get; set; }

        public RelayCommand CloseCommand { get; set; }
        public RelayCommand BackCommand { get; set; }

        public string DataSourceName
        {
            get { return _dataSourceName; }
            set { _dataSourceName = value; this.OnPropertyChanged("DataSourceName"); }
        }

        #region ConnectionEstablished

        internal delegate void ConnectionEventHandler(object sender, DataConnectionEventArgs args);

        //Defining the event based on the above defined method
        internal event ConnectionEventHandler ConnectionEstablished;
        internal bool ReConnect { get; set; }

        /// <summary>
        /// Copies the event to a local first, so a handler removed between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
        public void OnConnectionEstablished(DataConnectionEventArgs args)
        {
            ConnectionEventHandler handler = ConnectionEstablished;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        #endregion 

      #region Connection

        /// <summary>
        /// Sets the index to 1, the CSV entry, but does not run ConnectionTypeChanged, so
        /// ConnectionType and the child models keep their current state. It then clears the file
        /// path and the Twitter user name. The parameter is unused.
        /// </summary>
        public void CancelDataSourceWizard(Object parameter)
        {
            DefaultConnectionType = 1;
            FileViewModel.Model.FilePath = "";
            TwitterViewModel.UserName = string.Empty;
        }

        /// <summary>
        /// Applies the selection in DefaultConnectionType. For most types it reuses the existing
        /// child, creating one only if it is null, and always calls its reset method, so switching
        /// back to a type discards what was entered for it. Settings specific to an entry are
        /// written after the reset, so the reset cannot undo them.
        /// </summary>
        void ConnectionTypeChanged(Object parameter)
        {
            // Set on every call, before the switch and whatever type is chosen.
            WebDataConnectorViewModel.IsConnect = true;
            // Index values: 0 to 3 are file types (Excel, CSV, JSON, text), 4 Database, 5 SSAS, 6
            // Postgre, 7 SqLite, 8 to 12 ODBC of SQL Server, MySQL/MariaDB, Oracle, Hive and MS
            // Access (the order of the wizard's list), 13 OdbcAnsiSql, 14
            // AzureTableStorage, 15 Salesforce, 16 and 18 Hive, 17 REST. Any other value matches
            // no case, so ConnectionType and every child view model stay unchanged.
            switch (DefaultConnectionType)
            {
                // Cases 0 to 3 share one file child and differ only in the IsTxt and IsCsv flags
                // and the FileType. Example: index 1 gives Inbuild with IsCsv true, IsTxt false
                // and FileType Csv. Index 3 gives IsTxt true, IsCsv false and FileType TextFile.
                case 0:
                    {
                        ConnectionType = ConnectionProviderType.Inbuild;
                        FileViewModel = FileViewModel ?? new FileFormatsViewModel(new ConnectionDataProvider(),new DialogService());
                        FileViewModel.ResetViewModel();
                        FileViewModel.IsTxt = false;
                        FileViewModel.IsCsv = false;
                        FileViewModel.DataProvider.FileType = FileTypeInfo.Excel;
                        break;

                    }
                case 1:
                    {
                        ConnectionType = ConnectionProviderType.Inbuild;
                        FileViewModel = FileViewModel ?? new FileFormatsViewModel(new ConnectionDataProvider(),new DialogService());
                        FileViewModel.ResetViewModel();
                        FileViewModel.IsTxt = false;
                        FileViewModel.IsCsv = true;
                        FileViewModel.DataProvider.FileType = FileTypeInfo.Csv;
                        break;
                    }
                case 2:
                    {
                        ConnectionType = ConnectionProviderType.Inbuild;
                        FileViewModel = FileViewModel ?? new FileFormatsViewModel(new ConnectionDataProvider(),new DialogService());
                        FileViewModel.ResetViewModel();
                        FileViewModel.IsTxt = false;
                        FileViewModel.IsCsv = false;
                        FileViewModel.DataProvider.FileType = FileTypeInfo.Json;
                        break;
                    }
                case 3:
                    {
                        ConnectionType = ConnectionProviderType.Inbuild;
                        FileViewModel = FileViewModel ?? new FileFormatsViewModel(new ConnectionDataProvider(),new DialogService());
                        FileViewModel.ResetViewModel();
                        FileViewModel.IsTxt = true;
                        FileViewModel.IsCsv = false;
                        FileViewModel.DataProvider.FileType = FileTypeInfo.TextFile;
                        break;
                    }
                // Cases 4 to 7 each switch the type and reset the matching child, with no extra
                // settings afterwards.
                case 4:
                    {
                        ConnectionType = ConnectionProviderType.Database;
                        SqlViewModel = SqlViewModel ?? new SqlUserControlViewModel(new ConnectionDataProvider(),new AlertBoxDialogService());
                        SqlViewModel.ResetViewModel();
                        break;
                    }
                case 5:
                    {
                        ConnectionType = ConnectionProviderType.SSAS;
                        SsasViewModel = SsasViewModel ?? new SsasUserControlViewModel(new ConnectionDataProvider());
                        SsasViewModel.ResetViewModel();
                        break;
                    }
                case 6:
                    {
                        ConnectionType = ConnectionProviderType.Postgre;
                        PostgreSqlViewModel = PostgreSqlViewModel ?? new PostgreSqlUserControlViewModel(new ConnectionDataProvider(),new AlertBoxDialogService());
                        PostgreSqlViewModel.ResetViewModel();
                        break;
                    }
                case 7:
                    {
                        ConnectionType = ConnectionProviderType.SqLite;
                        SqLiteViewModel = SqLiteViewModel ?? new SqLiteViewModel();
                        SqLiteViewModel.ResetViewModel();
                        break;
                    }
                // The ODBC cases always build a new child because the DBMS type is passed to its
                // constructor rather than set later. Case 8 gives OdbcDbmsType.Sql, and cases 9 to
                // 12 give MySql, Oracle, Hive and MSAccess.
                case 8:
                    {
                        ConnectionType = ConnectionProviderType.ODBC;
                        OdbcViewModel = new OdbcUserControlViewModel(OdbcDbmsType.Sql);
                        OdbcViewModel.ResetViewModel();
                        break;
                    }
                case 9:
                    {
                        ConnectionType = ConnectionProviderType.ODBC;
                        OdbcViewModel = new OdbcUserControlViewModel(OdbcDbmsType.MySql);
                        OdbcViewModel.ResetViewModel();
                        break;
                    }
                case 10:
                    {
                        ConnectionType = ConnectionProviderType.ODBC;
                        OdbcViewModel = new OdbcUserControlViewModel(OdbcDbmsType.Oracle);
                        OdbcViewModel.ResetViewModel();
                        break;
                    }
                case 11:
                    {
                        ConnectionType = ConnectionProviderType.ODBC;
                        OdbcViewModel = new OdbcUserControlViewModel(OdbcDbmsType.Hive);
                        OdbcViewModel.ResetViewModel();
                        break;
                    }
                case 12:
                    {
                        ConnectionType = ConnectionProviderType.ODBC;
                        OdbcViewModel = new OdbcUserControlViewModel(OdbcDbmsType.MSAccess);
                        // The Access child is attached before ResetViewModel, so the reset runs
                        // with it present.
                        OdbcViewModel.MsAccessViewModel = new OdbcMSAccessUserControlViewModel();
                        OdbcViewModel.ResetViewModel();
                        break;
                    }
                case 13:
                    {
                        ConnectionType = ConnectionProviderType.OdbcAnsiSql;
                        OdbcAnsiSqlViewModel = OdbcAnsiSqlViewModel ?? new OdbcAnsiSqlUserControlViewModel(new AlertBoxDialogService());
                        OdbcAnsiSqlViewModel.ResetViewModel();
                        break;
                    }
                case 14:
                    {
                        ConnectionType = ConnectionProviderType.AzureTableStorage;
                        AzureTableStorageViewModel = AzureTableStorageViewModel ?? new AzureTableStorageViewModel(new ConnectionDataProvider());
                        AzureTableStorageViewModel.ResetViewModel();
                        break;
                    }
                case 15:
                    {
                        ConnectionType = ConnectionProviderType.Salesforce;
                        SalesForceViewModel = SalesForceViewModel ?? new SalesForceUserControlViewModel(new ConnectionDataProvider());
                        SalesForceViewModel.ResetViewModel();
                        // Written after the reset so this login URL is the value left in the
                        // model.
                        SalesForceViewModel.Model.Url = "https://login.salesforce.com";
                        break;
                    }
                // Cases 16 and 18 differ only in the port written after the reset: "10001" here
                // and "10000" in case 18.
                case 16:
                    {
                        ConnectionType = ConnectionProviderType.Hive;
                        HiveViewModel = HiveViewModel ?? new HiveUserControlViewModel(new ConnectionDataProvider(),new AlertBoxDialogService());
                        HiveViewModel.ResetViewModel();
                        HiveViewModel.Model.PortNumber = "10001";
                        break;
                    }
                case 17:
                    {
                        // Re-attaches the back reference in case the child was just created. The
                        // caption is switched to the Next caption before the child's Reset runs.
                        ConnectionType = ConnectionProviderType.REST;
                        WebDataConnectorViewModel = WebDataConnectorViewModel ?? new WebDataConnectorViewModel();
                        WebDataConnectorViewModel.DataSourceWizardViewModel = this;
                        ConnectionMode = ResourceWrapper.DataSourceWizardWindowNextButtonContent;
                        WebDataConnectorViewModel.Reset();
                        break;
                    }
                case 18:
                    {
                        ConnectionType = ConnectionProviderType.Hive;
                        HiveViewModel = HiveViewModel ?? new HiveUserControlViewModel(new ConnectionDataProvider(), new AlertBoxDialogService());
                        HiveViewModel.ResetViewModel();
                        HiveViewModel.Model.PortNumber = "10000";
                        break;
                    }
            }
           
            // For every non-REST result, a caption still showing the Next caption from an earlier
            // REST choice is replaced. It becomes WebDataConnectorViewModel.ContentText when that
            // is non-empty, otherwise the connect caption, and any other caption is kept. Example:
            // REST then Database with empty ContentText sets DataSourceConnect. An index outside 0
            // to 18 leaves ConnectionType as it was, so if it was REST this block is skipped.
            if(ConnectionType != ConnectionProviderType.REST)
            {
                ConnectionMode = ConnectionMode == ResourceWrapper.DataSourceWizardWindowNextButtonContent
                    ? (!string.IsNullOrEmpty(WebDataConnectorViewModel.ContentText) ? WebDataConnectorViewModel.ContentText : ResourceWrapper.DataSourceConnect)
                    : ConnectionMode;
            }
        }
         


        #endregion
    }
}
