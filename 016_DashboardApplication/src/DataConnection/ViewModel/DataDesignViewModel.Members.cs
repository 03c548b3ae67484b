/*
 * Holds the state of the data design view model and the code that wires it up. The constructor
 * stores the injected services, creates one query helper per engine along with the wizard and
 * preview view models, subscribes to the wizard's connection event and binds each command to its
 * handler. Every per-provider refresh handler forwards to one shared path. The relational ones
 * read the schema on the worker thread and pass it to the UI thread, and all completions go to one
 * completion method. The change markers OR their flags, enable Finish and reload the preview, and
 * the event raisers fire only when a handler is attached.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using DashboardApplication.CustomControls;
    using DashboardApplication.CustomControls.AlertWindows;
    using DashboardApplication.DataConnection.DataProvider;
    using DashboardApplication.DataConnection.DataProvider.DataAccess;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.Model.DashboardCommandManager;
    using DashboardApplication.Modules;
    using DashboardApplication.ViewModel;
    using Prism.Events;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Helpers;
    using Syncfusion.Dashboard.Base.Data.Json;
    using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Helpers;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.HelperClasses;
    using Syncfusion.XlsIO;

    /// <summary>
    /// The state of the data design view: the connection it designs, the schema and tables it
    /// holds, its commands and events, and the construction that wires them.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Fields

        /// <summary>
        /// Supplies the current user, which goes to the wizard view model here and to the schema
        /// helper during a refresh.
        /// </summary>
        private MainWindowViewModel mainWindowViewModel;
        /// <summary>
        /// Set with "as", so it is null whenever the application's main window is not a MainWindow.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// LoadRefreshedSchema uses this to show a failed refresh; it is internal, so other code in
        /// the assembly can use the same service.
        /// </summary>
        internal IAlertBoxService iAlertBoxService;
        private OdbcAnsiSqlHelper odbcAnsiSqlHelper;
        /// <summary>
        /// One helper per engine, each created once in the constructor and kept for the whole life
        /// of the view model.
        /// </summary>
        private SqlQueryHelper _sqlQueryHelper;
        private SqliteQueryHelper _SqliteQueryHelper;
        private HiveQueryHelper _hiveQueryHelper;
        private MySqlQueryHelper _mySqlQueryHelper;
        private OracleQueryHelper _oracleQueryHelper;
        private PostgreSqlQueryHelper _postgreSqlQueryHelper;
        /// <summary>
        /// This and the lists below start empty rather than null, so they can be enumerated or
        /// searched before any schema has been loaded.
        /// </summary>
        private List<SchemaInfo> _schemaInfoCollectionDetails = new List<SchemaInfo>();
        private List<SchemaInfo> _sourceSchemaInformation = new List<SchemaInfo>();
        private List<SchemaInfo> _selectedTables = new List<SchemaInfo>();
        private List<SchemaInfo> _addedTableSchema = new List<SchemaInfo>();
        private List<SchemaInfo> _originalSourceSchema = new List<SchemaInfo>();
        private DataTable _dataTableRelations;
        /// <summary>
        /// This and the next field back the plain OdbcDbmsServerType and ConnectionType properties;
        /// a refresh passes both to the schema helper.
        /// </summary>
        private OdbcDbmsType _odbcDbmsServerType;
        private ConnectionProviderType _connectionType;
        private Timer _errorTimer;

        // The background load of a refresh and the waiting box that can abort it.
        private BackgroundWorker backGroundWorker;
        /// <summary>
        /// LoadRefreshedSchema sets IsBusy to false on this box through the dispatcher when a load
        /// fails, because the failure is caught on the worker thread.
        /// </summary>
        private AlertBox alertBox;

        // Runs the undoable command that was last registered.
        private DashboardCommandManagerInformation command = new DashboardCommandManagerInformation();
        private string timeStamp;
        private SubscriptionToken editJsonSchemaToken;
        internal bool isTabSwitched;
        private bool isFromParameterUpadate;
        private bool isShowOdbcAnsiSqlExceptionAlertForInitialFilter;
        private bool enableFinish;
        /// <summary>
        /// The initial layout has the loading overlay, the wizard and the grid-update bar hidden
        /// and the source tree shown.
        /// </summary>
        private Visibility showLoadingOverlay = Visibility.Collapsed;
        private Visibility dataSourceWizardVisibility = Visibility.Collapsed;
        private Visibility treeViewVisibility = Visibility.Visible;
        private Visibility updateDataGridVisibility = Visibility.Collapsed;
        private string tableInformation;
        private Visibility _showDataPreview = Visibility.Collapsed;

        // What a refresh found changed, read when the widgets' reports are refreshed.
        private bool isSchemaModified;
        /// <summary>
        /// Like isSchemaModified, these flags are set by a refresh or by the change markers;
        /// OnDataDesignModified and OnDataDesignFiscalModified only OR values into them and never
        /// clear them.
        /// </summary>
        private bool isEditedConnection;
        private bool isDataTypeChanged;
        private bool isFiscalDateChanged;
        private bool isInvalidTableRelation;

        // Shared by the reconnect steps that reload the tables and views of a new connection:
        // the data source being reconnected, then the new connection and what the steps read
        // and build.
        private DataSource oldDatasource;
        /// <summary>
        /// These hold the new connection while the old data source stays in oldDatasource, so the
        /// reconnect steps can read both.
        /// </summary>
        private ConnectionProviderType newConnectionType;
        private string newConnectionString;
        private OdbcDbmsType newSelectedDbmsType;
        private List<string> tableNames = new List<string>();
        private DataTable datatable;
        private DataTable datatablecolumns;
        private string tempSelectedSchema;
        private List<SchemaInfo> newSchemaInfoCollections = new List<SchemaInfo>();
        private List<SchemaInfo> newSchemaCollections = new List<SchemaInfo>();
        private ClientDataProvider dataProvider = new ClientDataProvider();
        private SchemaInfo schema;

        // Shared by the steps that restore the tables of a deserialized data source.
        private List<Table> tableCollection = new List<Table>();
        private List<SchemaInfo> schemaInfoCollection = new List<SchemaInfo>();
        private List<SchemaInfo> selectedItems = new List<SchemaInfo>();
        private SchemaInfo expressionSchemaInfo;
        private int j;
        private DataTable tableColumnInfo;

        // Filters the source tree by the search text.
        private CustomControls.DataSets.CustomSearchBox _searchBox = new CustomControls.DataSets.CustomSearchBox();

        // The id a new data source gets.
        private Guid dataSourceId = Guid.NewGuid();

        // Where the designer keeps the data source files (.syds) it saved.
        private string dataSourceFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDataSources;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Creates the view model of a data design view for the main window's data source.
        /// </summary>
        public DataDesignViewModel(IEventAggregator eventAggregator, MainWindowViewModel mainWindowViewModel, IDataSourceDesignerService dataSourceDesignerService, IAlertBoxService alertBoxService)
        {
            // The aggregator is kept so later subscriptions, such as the expression and JSON
            // schema tokens, can use the same event hub as the wizard.
            this.IEventAggregator = eventAggregator;
            this.mainWindowViewModel = mainWindowViewModel;
            this.mainWindow = Application.Current.MainWindow as MainWindow;
            // Window and mainWindow refer to the same object once the constructor has run.
            this.Window = this.mainWindow;
            this.DataSourceDesignerService = dataSourceDesignerService;
            this.iAlertBoxService = alertBoxService;
            this._sqlQueryHelper = new SqlQueryHelper();
            this._SqliteQueryHelper = new SqliteQueryHelper(string.Empty);
            this._hiveQueryHelper = new HiveQueryHelper();
            this._mySqlQueryHelper = new MySqlQueryHelper();
            this._oracleQueryHelper = new OracleQueryHelper();
            this._postgreSqlQueryHelper = new PostgreSqlQueryHelper();
            // The wizard receives the same user and aggregator as this view model, plus its own
            // new data provider.
            this.DataSourceWizardViewModel = new DataSourceWizardViewModel(mainWindowViewModel.User, eventAggregator, new WizardDataProvider());
            this.DataPreviewViewModel = new DataPreviewWindowViewModel();
            // The collection is created before its handler is attached, so every later add or
            // remove reaches TableSchemaViews_CollectionChanged; assigning a new collection to the
            // property would leave it without this handler.
            this.TableSchemaViews = new ObservableCollection<TableSchemaView>();
            this.TableSchemaViews.CollectionChanged += this.TableSchemaViews_CollectionChanged;
            this.QueryParameters = new ObservableCollection<QueryParameters>();
            // Up to this many rows are shown in the preview until it is changed.
            this.PreviewRowsCount = 100;

            // The wizard's connection reaches the data design view that is open; the designer
            // releases this subscription when another view opens its wizard.
            this.DataConnectionToken = eventAggregator.GetEvent<PubSubDataConnectionEvent>().Subscribe(this.EstablishDataConnection);
            // Each RelayCommand passes its command parameter to the bound method.
            this.RefreshCommand = new RelayCommand(this.RefreshConnection);
            this.DropCommand = new RelayCommand(this.DropTableSchema);
            this.EditConnectionCommand = new RelayCommand(this.EditDataConnection);
            this.EditJsonSchemaCommand = new RelayCommand(this.EditJsonSchema);
            this.AddFilterCommand = new RelayCommand(this.AddInitialFilter);
            this.AddParameterCommand = new RelayCommand(this.EditQueryParameters);
            this.ExportAllCommand = new RelayCommand(this.ExportAll);
            this.ExportSelectedItemsCommand = new RelayCommand(this.ExportSelectedItems);
            this.OpenExpressionEditorCommand = new RelayCommand(this.OpenExpressionEditor);
            this.OpenTableRelationEditorCommand = new RelayCommand(this.OpenTableRelationEditor);
            this.ExecuteQueryCommand = new RelayCommand(this.ExecuteWholeQuery);
            this.ExecuteSelectedQueryCommand = new RelayCommand(this.ExecuteQuery);
            this.DynamicParameterRemoveCommand = new RelayCommand(this.RemoveDynamicParameter);
            // This command ignores its parameter and only reloads the preview grid, so the dynamic
            // parameters it currently holds take effect.
            this.UpdateDynamicParametersCommand = new RelayCommand(parameter => this.UpdateDataGridData());
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// Closed is public, while the other events are internal and are raised through the methods
        /// in the Event raisers region.
        /// </summary>
        public event ClosedEventHandler Closed;

        /// <summary>
        /// Raised by OnItemAdded with the table event data; the sender is this view model.
        /// </summary>
        internal event ItemAddedEventHandler ItemAdded;

        internal event ItemRemovedEventHandler ItemRemoved;

        internal event ItemCheckedEventHandler ItemChecked;

        /// <summary>
        /// Raised by OnCreatingCsv with EventArgs.Empty, so handlers get no details with it.
        /// </summary>
        internal event CreateCsvEventHandler CSVCreating;

        /// <summary>
        /// Raised by OnConnectionGenerated with no event data.
        /// </summary>
        internal event ConnectionGeneratedEventHandler ConnectionGenerated;

        /// <summary>
        /// Raised by OnSearchCompleted with no event data.
        /// </summary>
        internal event SearchCompletedEventHandler SearchCompleted;

        /// <summary>
        /// Raised by OnDataSourceEditing with no event data.
        /// </summary>
        internal event DataSourceEditingEventHandler DataSourceEditing;

        internal event UploadingDataIntoSparkEventHandler SparkTableUploading;

        internal event MoveTableIntoSparkEventHandler SparkTableMoving;

        #endregion Events

        #region Properties

        /// <summary>
        /// The names of the tables, views and stored procedures that the last schema load found.
        /// </summary>
        public static List<string> TableNames { get; set; }

        /// <summary>
        /// Static like TableNames, so the value is shared by every instance and outlives any one
        /// view; with no initializer it is null until assigned.
        /// </summary>
        public static List<string> ViewNames { get; set; }

        public static List<string> StoredProcedureNames { get; set; }

        public IEventAggregator IEventAggregator { get; set; }

        public IDataSourceDesignerService DataSourceDesignerService { get; set; }

        public DataSourceWizardViewModel DataSourceWizardViewModel { get; set; }

        public DataPreviewWindowViewModel DataPreviewViewModel { get; set; }

        /// <summary>
        /// AddColumnExpression passes this engine to the expression string generator, which builds
        /// the stored and formatted text of a new calculated field.
        /// </summary>
        public RelationalEngine DataEngine { get; set; }

        public RelationalConnectionProperties RelationalConnectionProperties { get; set; }

        public ConnectionParameters ConnectionParameters { get; set; }

        /// <summary>
        /// A plain wrapper with no change notification, so bindings do not see a new value unless
        /// something else raises the notification.
        /// </summary>
        public ConnectionProviderType ConnectionType
        {
            get { return this._connectionType; }
            set { this._connectionType = value; }
        }

        public ConnectionOption ConnectionOption { get; set; }

        public OdbcDbmsType OdbcDbmsServerType
        {
            get { return this._odbcDbmsServerType; }
            set { this._odbcDbmsServerType = value; }
        }

        public OdbcServerSupportedKeywords OdbcServerSupportedKeywords { get; set; }

        /// <summary>
        /// Passed to RelationalEngine.GetKey when a calculated field's key is built; a refresh
        /// instead reads its connection string from the worker's argument.
        /// </summary>
        public string ConnectionString { get; set; }

        public string TempConnectionStringForJoinTable { get; set; }

        public DbConnection DbConnection { get; set; }

        public SchemaProvider SchemaProvider { get; set; }

        public string DataSourceName { get; set; }

        public string DataSourceDescription { get; set; }

        /// <summary>
        /// Gets or sets the id of the data source designed: the one it was saved with when it is
        /// edited, otherwise an id of its own.
        /// </summary>
        public Guid DataSourceId
        {
            // Example: if DataSourceName is "Sales" and the saved entry for it has a non-empty id,
            // that saved id is returned; if the name is empty, not saved, or saved with
            // Guid.Empty, the value of the field is returned.
            get
            {
                RelationalConnectionProperties saved;
                return !string.IsNullOrEmpty(this.DataSourceName) && DataSourceWizardViewModel.RdbDictionary.TryGetValue(this.DataSourceName, out saved) && saved.DataSourceId != Guid.Empty ? saved.DataSourceId : this.dataSourceId;
            }

            set
            {
                // Only the local field is written, so while a saved entry with a non-empty id
                // exists, a value set here is not what the getter returns.
                this.dataSourceId = value;
            }
        }

        public DashboardReport CurrentDashboardReport { get; set; }

        public MainWindow Window { get; set; }

        /// <summary>
        /// Holds the tables, including the "Expression Fields" table that AddColumnExpression
        /// creates on first use; neither setting this property nor changing the list raises a
        /// notification, so OnSchemaInfoCollectionChanged must be called afterwards.
        /// </summary>
        public List<SchemaInfo> SchemaInfoCollectionDetails
        {
            get { return this._schemaInfoCollectionDetails; }
            set { this._schemaInfoCollectionDetails = value; }
        }

        public List<SchemaInfo> SourceSchemaInformation
        {
            get { return this._sourceSchemaInformation; }
            set { this._sourceSchemaInformation = value; }
        }

        public List<SchemaInfo> SelectedTables
        {
            get { return this._selectedTables; }
            set { this._selectedTables = value; }
        }

        /// <summary>
        /// With no initializer, this and the next list are null until assigned.
        /// </summary>
        public List<SchemaInfo> TableSchemaCollection { get; set; }

        public List<SchemaInfo> TempSchemaInfoCollectionDetails { get; set; }

        public ObservableCollection<TableSchemaView> TableSchemaViews { get; set; }

        public ItemCollection TreeViewItems { get; set; }

        public SchemaInfo SelectedSchemaInfo { get; set; }

        /// <summary>
        /// OnArithmeticOperationChanged does nothing while this is null; when set, it builds the
        /// editor's starting text from its Caption, or from its ColumnName when the caption is
        /// null.
        /// </summary>
        public SchemaInfo SelectedColumn { get; set; }

        public List<FilterColumn> InitialFilterList { get; set; }

        public ObservableCollection<QueryParameters> Parameters { get; set; }

        /// <summary>
        /// EditQueryParameters refills this same collection instead of replacing it, so anything
        /// bound to it sees the changes.
        /// </summary>
        public ObservableCollection<QueryParameters> QueryParameters { get; set; }

        public List<DashboardParameter> DashboardParameters { get; set; }

        public ParameterInfo StoreProcParameterInfo { get; set; }

        public ExecuteStoredProcedureParameterWindow ParameterWindow { get; set; }

        public JoinEditor JoinEditor { get; set; }

        public JsonDataInfo JsonDataInfo { get; set; }

        public IWorkbook Workbook { get; set; }

        public ExcelEngine ExcelEngine { get; set; }

        public DataTable DesignData { get; set; }

        public DataTable DataTableRelations
        {
            get { return this._dataTableRelations; }
            set { this._dataTableRelations = value; }
        }

        /// <summary>
        /// Gets or sets the query text kept for the custom query; a run of ExecuteQuery clears it.
        /// </summary>
        public string QueryString { get; set; }

        public string GenerateFullQuery { get; set; }

        public string ExportQuery { get; set; }

        /// <summary>
        /// Marks the calculated-field table: AddColumnExpression falls back to
        /// "[Expression].[Fields]" when this is empty, and ResetTableInformationWhileEditDataSource
        /// uses it to tell that table apart from the data tables.
        /// </summary>
        public string ExpressionKey { get; set; }

        public string TemporaryTableName { get; set; }

        public string SqliteDBName { get; set; }

        public string SearchText { get; set; }

        public string TextWiseSearch { get; set; }

        public string LocationWiseSearch { get; set; }

        /// <summary>
        /// The constructor sets this to 100.
        /// </summary>
        public int PreviewRowsCount { get; set; }

        /// <summary>
        /// Holds the subscription to the wizard's connection event made in the constructor, so it
        /// can be released later.
        /// </summary>
        public SubscriptionToken DataConnectionToken { get; set; }

        public SubscriptionToken ExpressionAddSubscription { get; set; }

        public SubscriptionToken ExpressionDeleteSubscription { get; set; }

        public SubscriptionToken ExpressionEditSubscription { get; set; }

        public bool IsQueryChanged { get; set; }

        public bool IsQueryExecuted { get; set; }

        public bool IsTableDeserialized { get; set; }

        public bool IsExtractMode { get; set; }

        public bool IsRefresh { get; set; }

        public bool IsReconnect { get; set; }

        public bool IsInEditingMode { get; set; }

        public bool IsLoadAllData { get; set; }

        public bool IsLoadAllRows { get; set; }

        public bool IsTableResized { get; set; }

        public bool IsEditedInitialFilter { get; set; }

        public bool IsStoredProcedureModified { get; set; }

        public bool IsConnectionEdited { get; set; }

        public bool HasAnyTable { get; set; }

        public bool HasRelatedTable { get; set; }

        public bool CanUploadFile { get; set; }

        public bool UpdateDataSourceFile { get; set; }

        public bool LoadDataGridOption { get; set; }

        public bool JoinEditorOpen { get; set; }

        public bool EnableEditConnection { get; set; }

        public bool EnableExportSelectedItems { get; set; }

        /// <summary>
        /// Whether the design can be finished; the designer tab marks its data source dirty from it.
        /// </summary>
        public bool EnableFinish
        {
            get { return this.enableFinish; }
            // Raises the notification on every set, even when the value is unchanged.
            set { this.enableFinish = value; this.OnPropertyChanged("EnableFinish"); }
        }

        public Visibility ShowLoadingOverlay
        {
            get { return this.showLoadingOverlay; }
            set { this.showLoadingOverlay = value; this.OnPropertyChanged("ShowLoadingOverlay"); }
        }

        public Visibility DataSourceWizardVisibility
        {
            get { return this.dataSourceWizardVisibility; }
            // Also notifies BlankimageViewVisiblity, whose value depends on this one.
            set { this.dataSourceWizardVisibility = value; this.OnPropertyChanged("DataSourceWizardVisibility"); this.OnPropertyChanged("BlankimageViewVisiblity"); }
        }

        public Visibility TreeViewVisibility
        {
            get { return this.treeViewVisibility; }
            // Also notifies SchemaTreeViewVisiblity, whose value depends on this one.
            set { this.treeViewVisibility = value; this.OnPropertyChanged("TreeViewVisibility"); this.OnPropertyChanged("SchemaTreeViewVisiblity"); }
        }

        public Visibility UpdateDataGridVisibility
        {
            get { return this.updateDataGridVisibility; }
            set { this.updateDataGridVisibility = value; this.OnPropertyChanged("UpdateDataGridVisibility"); }
        }

        /// <summary>
        /// The row and column count shown under the data preview.
        /// </summary>
        public string TableInformation
        {
            get { return this.tableInformation; }
            // Notifies on every set, so the text under the preview updates as soon as it is
            // assigned.
            set { this.tableInformation = value; this.OnPropertyChanged("TableInformation"); }
        }

        public ICommand FinishCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        public ICommand DropCommand { get; set; }

        public ICommand RefreshCommand { get; set; }

        public ICommand EditConnectionCommand { get; set; }

        public ICommand EditJsonSchemaCommand { get; set; }

        public ICommand ServerModeCommand { get; set; }

        public ICommand AddFilterCommand { get; set; }

        public ICommand AddParameterCommand { get; set; }

        public ICommand ExportAllCommand { get; set; }

        public ICommand ExportSelectedItemsCommand { get; set; }

        public ICommand OpenExpressionEditorCommand { get; set; }

        public ICommand OpenTableRelationEditorCommand { get; set; }

        public ICommand LoadDataGrid { get; set; }

        #endregion Properties

        /// <summary>
        /// Marks the design as changed (schema or filters, or a column's data type) so it can be
        /// finished and the widgets refresh, and reloads the preview.
        /// </summary>
        internal void OnDataDesignModified(bool isSchemaChanged, bool isDataTypeChanged = false)
        {
            // The OR keeps any earlier true: calling with true and then with false still leaves
            // isSchemaModified true.
            this.isSchemaModified |= isSchemaChanged;
            this.isDataTypeChanged |= isDataTypeChanged;
            this.EnableFinish = true;
            // The preview is reloaded only after the flags and EnableFinish have been set.
            this.UpdateDataGridData();
        }

        /// <summary>
        /// Marks the design as changed by a fiscal year start, and reloads the preview.
        /// </summary>
        internal void OnDataDesignFiscalModified(bool isSchemaChanged, bool isFiscalDateChanged)
        {
            // The same OR rule applies here: a fiscal change stays recorded until something else
            // clears it.
            this.isSchemaModified |= isSchemaChanged;
            this.isFiscalDateChanged |= isFiscalDateChanged;
            this.EnableFinish = true;
            this.UpdateDataGridData();
        }

        /// <summary>
        /// Lays out again the tables of the data source being edited, each where it was saved,
        /// with its calculated fields.
        /// </summary>
        internal void ResetTableInformationWhileEditDataSource()
        {
            RelationalConnectionProperties properties;
            // With no name, or no saved entry under that name, the method returns before the
            // current layout is touched.
            if (string.IsNullOrEmpty(this.DataSourceName) || !DataSourceWizardViewModel.RdbDictionary.TryGetValue(this.DataSourceName, out properties))
            {
                return;
            }

            // Cleared first, so the loop below fills the view only with the saved tables.
            this.TableSchemaViews.Clear();
            // The calculated-field table is the one whose Key equals ExpressionKey; it is null
            // when there is none and is passed along with every data table.
            SchemaInfo expression = properties.SchemaDetails.FirstOrDefault(schema => schema.Key == this.ExpressionKey);
            // The loop runs over a copy made by ToList, so changes to SchemaDetails during the
            // restore cannot break the enumeration.
            foreach (SchemaInfo table in properties.SchemaDetails.Where(schema => schema.Key != this.ExpressionKey).ToList())
            {
                // Positions are matched on UniqueColumnName; a table with no saved position is
                // placed at (0, 0).
                TablePosition position = properties.TablePositions.FirstOrDefault(saved => saved.Name == table.UniqueColumnName);
                this.DeserializeDataSources(table, position != null ? position.Left : 0, position != null ? position.Top : 0, expression);
            }
        }

        #region Refresh

        /// <summary>
        /// Every relational provider's DoWork handler forwards to LoadRefreshedSchema, so the
        /// refresh behaves the same for all of them.
        /// </summary>
        private void OnSqlRefreshDoWork(object sender, DoWorkEventArgs e) { this.LoadRefreshedSchema(e); }

        private void OnPostgreSqlRefreshDoWork(object sender, DoWorkEventArgs e) { this.LoadRefreshedSchema(e); }

        private void OnOdbcRefreshDoWork(object sender, DoWorkEventArgs e) { this.LoadRefreshedSchema(e); }

        private void OnHiveRefreshDoWork(object sender, DoWorkEventArgs e) { this.LoadRefreshedSchema(e); }

        private void OnMySqlRefreshDoWork(object sender, DoWorkEventArgs e) { this.LoadRefreshedSchema(e); }

        private void OnEfsqlRefreshDoWork(object sender, DoWorkEventArgs e) { this.LoadRefreshedSchema(e); }

        private void OnRefreshOdbcDoWork(object sender, DoWorkEventArgs e) { this.LoadRefreshedSchema(e); }

        private void OnSqliteRefreshDoWork(object sender, DoWorkEventArgs e) { this.LoadRefreshedSchema(e); }

        private void OnOracleRefreshDoWork(object sender, DoWorkEventArgs e) { this.LoadRefreshedSchema(e); }

        private void OnTabularTabularRefreshDoWork(object sender, DoWorkEventArgs e) { this.LoadRefreshedSchema(e); }

        /// <summary>
        /// OLAP is the only provider that refreshes cubes instead of going through
        /// LoadRefreshedSchema.
        /// </summary>
        private void OnOlapRefreshDoWork(object sender, DoWorkEventArgs e) { this.backGroundWorker_DoWorkRefreshCubes(sender, e); }

        /// <summary>
        /// All completions, OLAP included, go to the same completion method.
        /// </summary>
        private void OnSqlRefreshCompleted(object sender, RunWorkerCompletedEventArgs e) { this.backGroundWorker_RunWorkerCompletedRefreshConnection(sender, e); }

        private void OnPostgreSqlRefreshCompleted(object sender, RunWorkerCompletedEventArgs e) { this.backGroundWorker_RunWorkerCompletedRefreshConnection(sender, e); }

        private void OnOdbcRefreshCompleted(object sender, RunWorkerCompletedEventArgs e) { this.backGroundWorker_RunWorkerCompletedRefreshConnection(sender, e); }

        private void OnHiveRefreshCompleted(object sender, RunWorkerCompletedEventArgs e) { this.backGroundWorker_RunWorkerCompletedRefreshConnection(sender, e); }

        private void OnMySqlRefreshCompleted(object sender, RunWorkerCompletedEventArgs e) { this.backGroundWorker_RunWorkerCompletedRefreshConnection(sender, e); }

        private void OnEfsqlRefreshCompleted(object sender, RunWorkerCompletedEventArgs e) { this.backGroundWorker_RunWorkerCompletedRefreshConnection(sender, e); }

        private void OnRefreshOdbcCompleted(object sender, RunWorkerCompletedEventArgs e) { this.backGroundWorker_RunWorkerCompletedRefreshConnection(sender, e); }

        private void OnSqliteRefreshCompleted(object sender, RunWorkerCompletedEventArgs e) { this.backGroundWorker_RunWorkerCompletedRefreshConnection(sender, e); }

        private void OnOracleRefreshCompleted(object sender, RunWorkerCompletedEventArgs e) { this.backGroundWorker_RunWorkerCompletedRefreshConnection(sender, e); }

        private void OnTabularRefreshCompleted(object sender, RunWorkerCompletedEventArgs e) { this.backGroundWorker_RunWorkerCompletedRefreshConnection(sender, e); }

        private void OnOlapRefreshCompleted(object sender, RunWorkerCompletedEventArgs e) { this.backGroundWorker_RunWorkerCompletedRefreshConnection(sender, e); }

        /// <summary>
        /// Opens the parameters of the source's query; once they are added without a clash they
        /// become the query's parameters and the window closes.
        /// </summary>
        private void EditQueryParameters(object commandParameter)
        {
            // The window is filled with the current parameters before it opens.
            var window = new Views.QueryParameterWindow();
            foreach (var parameter in this.QueryParameters)
            {
                window.ViewModel.Parameters.Add(parameter);
            }

            // Only this handler writes back: the source's list is replaced in full with the
            // window's list and the window is then closed, so a window closed any other way leaves
            // QueryParameters as it was.
            window.ViewModel.QueryParameterAdded += (sender, e) =>
            {
                this.QueryParameters.Clear();
                foreach (var parameter in window.ViewModel.Parameters)
                {
                    this.QueryParameters.Add(parameter);
                }

                window.ViewModel.IsClose = true;
            };
            // ShowDialog blocks until the window closes.
            window.ShowDialog();
        }

        /// <summary>
        /// The abort button of the refresh's waiting box stops the background load.
        /// </summary>
        private void RefreshAbortButton_Click(object sender, RoutedEventArgs e)
        {
            // Aborting goes through the same cancel handler as the waiting box's cancel button.
            this.alertBox_CancelClick(sender, e);
        }

        /// <summary>
        /// Reads the schema of the connection string the refresh was given and keeps it in the
        /// design; a failure is shown and ends the refresh as cancelled.
        /// </summary>
        private void LoadRefreshedSchema(DoWorkEventArgs e)
        {
            try
            {
                List<SchemaInfo> schema;
                // The worker's argument must be the connection string; a cast failure is caught
                // below like any other, and the using block disposes the helper even when the load
                // throws.
                using (var schemaHelper = new SchemaInfoHelper((string)e.Argument, this.ConnectionType, this.OdbcDbmsServerType, false, this.mainWindowViewModel.User))
                {
                    // PopulateSchemas fills ListOfSchema, which is read once loading is done.
                    schemaHelper.PopulateSchemas();
                    schema = schemaHelper.ListOfSchema;
                }

                e.Result = schema;
                // Dispatcher.Invoke waits, so RetainTableSchema has run on the UI thread at
                // Background priority before the worker goes on.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => this.RetainTableSchema(schema)));
                // Cancellation is checked only after the whole load, so an abort does not stop
                // PopulateSchemas; it only marks the run as cancelled, and once Cancelled is set,
                // reading Result in the completion throws.
                e.Cancel = this.backGroundWorker.CancellationPending;
            }
            catch (Exception exception)
            {
                this.WireEventsEnabled();
                // The busy state belongs to the UI, so it is cleared through the dispatcher from
                // this worker thread.
                this.Dispatcher.Invoke(new Action(() => this.alertBox.IsBusy = false), DispatcherPriority.Background);
                this.iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                ExceptionLog.WriteExceptionLog(exception);
                // A failed load ends the run as cancelled, so the completion handler can tell it
                // apart from a successful one.
                e.Cancel = true;
            }
        }

        #endregion Refresh

        /// <summary>
        /// The text of a failed query alert: the error, then the query that failed.
        /// </summary>
        private static string GetExceptionString(string query, string errorMessage)
        {
            // Example: with query "SELECT 1" and error "Timeout", the text is "Timeout", a blank
            // line, then "SELECT 1"; with a null or empty query, the text is just "Timeout".
            return string.IsNullOrEmpty(query) ? errorMessage : errorMessage + Environment.NewLine + Environment.NewLine + query;
        }

        #region Event raisers

        /// <summary>
        /// Tells the bindings that the schema of the data source changed.
        /// </summary>
        internal void OnSchemaInfoCollectionChanged()
        {
            // The list does not raise change events on its own, so this must be called after its
            // contents or the property change for the bindings to update.
            this.OnPropertyChanged("SchemaInfoCollectionDetails");
        }

        internal void OnItemAdded(SelectedTableEvents e)
        {
            // The event is raised only when a handler is attached, and the sender is this view
            // model; ItemRemoved and ItemChecked below follow the same pattern.
            if (this.ItemAdded != null)
            {
                this.ItemAdded(this, e);
            }
        }

        internal void OnItemRemoved(SelectedTableEvents e)
        {
            if (this.ItemRemoved != null)
            {
                this.ItemRemoved(this, e);
            }
        }

        internal void OnItemChecked(SelectedTableEvents e)
        {
            if (this.ItemChecked != null)
            {
                this.ItemChecked(this, e);
            }
        }

        private void OnCreatingCsv()
        {
            if (this.CSVCreating != null)
            {
                this.CSVCreating(this, EventArgs.Empty);
            }
        }

        private void OnConnectionGenerated()
        {
            if (this.ConnectionGenerated != null)
            {
                this.ConnectionGenerated(this, EventArgs.Empty);
            }
        }

        private void OnSearchCompleted()
        {
            if (this.SearchCompleted != null)
            {
                this.SearchCompleted(this, EventArgs.Empty);
            }
        }

        private void OnDataSourceEditing()
        {
            if (this.DataSourceEditing != null)
            {
                this.DataSourceEditing(this, EventArgs.Empty);
            }
        }

        #endregion Event raisers
    }
}
