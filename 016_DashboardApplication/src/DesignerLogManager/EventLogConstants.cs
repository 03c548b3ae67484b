/*
 * Holds fixed English messages that describe designer actions, from application start and exit
 * through dashboard, data source, widget, data source wizard and control designer operations. The
 * class holds only constants, with no state or methods, so a message is identified in the log only
 * by its wording. Comment lines group the entries by area, but nothing enforces the groups.
 * Because the members are const, their strings are compiled into every referencing assembly, so a
 * changed value reaches those assemblies only when they are rebuilt.
 */
using System.Linq;

namespace DashboardApplication.DesignerLogManager
{
  /// <summary>
  /// This class contains Event Log messages
  /// </summary>
  public static class EventLogConstants
  {    
    /// <summary>
    /// The first four entries describe the application as a whole: start, exit, machine details and
    /// a change in the logging state.
    /// </summary>
    public const string ApplicationStart = "Dashboard Designer Application Started";
    public const string ApplicationExit = "Dashboard Designer Application is  exited";
    /// <summary>
    /// The value is only a label: it names the topic but carries none of the machine details.
    /// </summary>
    public const string MachineDetails = "Machine Details";
    public const string EventLogStateChange = "Event Logging state Changed";

    //Dashboard Category
    public const string EditDashboard = "Edit Dashboard is selected in Dashboard container";
    /// <summary>
    /// Together with EditDashboard above, these entries cover editing, adding, deleting, copying,
    /// renaming, importing and exporting dashboards.
    /// </summary>
    public const string DashboardAdded = "Dashboard added";
    public const string DashboardDelete = "Delete dashboard is selected in the dashboard container";
    public const string CopyDashboard = "Copy dashboard is selected in the dashboard container";
    public const string RenameDashboard = "Rename dashboard";
    /// <summary>
    /// The option clicks are separate messages from the ImportDashboardFrom entries below, which
    /// name the source that was chosen.
    /// </summary>
    public const string ImportDashboard = "Import Dashboard option is clicked";
    public const string ExportDashboard = "Export Dashboard option is clicked";
    public const string ImportDashboardFromServer = "Import dashboard file from dashboard server";
    public const string ImportDashboardFromLocal = "Importing local dashboard file";
    /// <summary>
    /// Its text speaks of importing data sources from the recent list, and that wording is what a
    /// log search has to match.
    /// </summary>
    public const string ImportDashboardFromRecent = "Importing data sources from the recent list";

    //DataSource Category
    public const string ImportDatasourceFromComputer = "Importing datasources from computer";
    /// <summary>
    /// This entry and the one above name the two import sources: the computer or the dashboard
    /// server.
    /// </summary>
    public const string ImportDatasourceFromServer = "Importing data sources from dashboard server";
    public const string DuplicateDataSourceClick = "Duplicate datasource is clicked";
    /// <summary>
    /// DeleteDataSourceClick and DeleteDataSource use different wording for a delete click, so a
    /// search for one phrase misses entries written with the other.
    /// </summary>
    public const string DeleteDataSourceClick = "Delete datasource clicked";
    public const string ImportDataSourceSelect = "Import datasource is selected";
    public const string DeleteDataSource = "Delete data source is clicked";
    public const string ExportDatasource = "Export Dats source option is clicked";
    public const string EditDataSourceClick = "Edit data source option is clicked from the data sources container";
    public const string ImportWidgetClose = "Import widget window is closed";

    //Widget Category
    public const string PublishWidget = "Publish Widget is selected";
    /// <summary>
    /// This entry marks a widget landing on the canvas, the next marks a drag from the container,
    /// and WidgetPositionChanged further down marks a move within the canvas.
    /// </summary>
    public const string WidgetDragandDrop = "A widget is added to the design canvas";
    public const string DragFromWidgetsContainer = "A widget is dragged from the widgets container";
    public const string ImportWidgetClick = "Import widget option is clicked";
    public const string WidgetDelete = "Delete widget is selected in the widget container";

    public const string ViewDataClick = "View data option is clicked";
    public const string ViewDataClose = "View data option is closed";
    public const string DataExport = "Binded Data Export is selected";
    /// <summary>
    /// The parameter entries trace the parameter window from selection through add, save, update,
    /// delete and cancel to close; one update message covers name, value, data type and mode type.
    /// </summary>
    public const string DashboardParameterSelected = "Dashboard Parameter field selected";
    public const string DashboardParameterCancel = "Parameter is cancelled in Dashboard Parameter window";
    public const string DashboardParameterClosed = "Dashboard Parameter is closed";
    public const string AddNewDashboardParameter = "Add New Dashboard Parameter clicked";
    public const string DashboardParameterSaved = "Dashboard Parameter Saved";
    public const string DashboardParameterUpdated = "Dashboard Parameter Name or value or data-type or mode-type updated";
    public const string DashboardParameterDeleted = "Dashboard Parameter Deleted";

    public const string TitleDescriptionUpdate = "Designer title and description updated";

    public const string AboutOptionClick = "About option is clicked";

    public const string TabClose = "Tab closed";
    public const string PublishSelected = "Publish dashboard is selected";
    public const string TabSelectionChanged = "Tab selection has been changed";
    public const string ChangeResourceLanguage = "Resource language change option selected";
    public const string Redo = "Redo";
    public const string Undo = "Undo";
    public const string WidgetPositionChanged = "A widget is dragged to another prosition in design canvas";
    public const string AssignDataClick = "Assign Data clicked";

    //DataSourceWizard
    public const string DataSourceWizardConnect = "Connect";
    /// <summary>
    /// Reconnect, Update and Connect above are single words, so the logged text alone does not say
    /// it came from the wizard.
    /// </summary>
    public const string DataSourceWizardReconnect = "Reconnect";
    public const string DataSourceWizardUpdate = "Update";
    /// <summary>
    /// Two strings describe the wizard closing, and entries written with each keep their own
    /// wording.
    /// </summary>
    public const string DataSourceWizardClose = "Data Source Wizard closed";
    public const string DataSourceWizardClosed = "Datasource wizard is closed";
    public const string DataSourceWizardLoaded = "DataSource Wizard loaded";
    /// <summary>
    /// Data design view entries cover table changes, per-field schema changes and the operations
    /// applied to a field.
    /// </summary>
    public const string TableDrop = "Table dropped in Data design view";
    public const string TableRemoved = "Table removed";
    public const string ColumnTypeChanged = "SchemaInfo column type changed";
    public const string ArithmeticOperation = "Arithmetic operation is selected";
    public const string SchemaInfoCheckStateChanged = "SchemaInfo Check/Uncheck state changed";
    public const string SchemaInfoDuplicated = "SchemaInfo Duplicated";
    public const string AggregationFunctionSelected = "Aggregation function Selected";
    public const string DateExpressionSelected = "Data expression is applied";
    public const string ArithmeticOperationNotApplied = "Arithmetic Opeartion on a Scheminfo is closed without applying";
    public const string ArithmeicOpearionApplied = "Arithmetic function applied";
    public const string FiscalYearStartOperationApplied = "Fiscal Year Start Operation Applied";
    /// <summary>
    /// Expression editor entries run from opening and loading through add, create, update and
    /// delete to cancel and close.
    /// </summary>
    public const string ExpressionEdiorSelected = "Expression Editor selected";
    public const string ExpressionEditorloaded = "Expression Editor is loaded";
    public const string ExpressionCancel = "Expression is cancelled in Expression Editor";
    public const string ExpressionEdiotrClosed = "Expression Editor is closed";
    public const string AddNewExpression = "Add New Expression clicked";
    public const string ExpressionCreated = "Expression Created";
    public const string ExpressionUpdated = "Expression Name or value updated";
    public const string ExpressionDeleted = "Expression Deleted";
    /// <summary>
    /// The two export entries separate exporting everything from exporting the chosen items, and
    /// only the second names Excel.
    /// </summary>
    public const string ExportAll = "Export All is selected";
    public const string ExportSelected = "Selected items are exported to excel";
    /// <summary>
    /// This entry names the preview grid, while LoadMoreExecuted below gives no location in its
    /// text.
    /// </summary>
    public const string PreviewGridLoadmore = "Load more command in the Preview grid is executed";
    public const string UpdateDataPreviewGrid = "Update data button is clicked in the data design view and the Preview Grid is updating";
    public const string InitialFilterWindowSelected = "Intial filter window is selected";
    public const string InitialFilterWindowRemoveFilter = "Remove filter is selected in the Initial filter window";
    public const string InitialFilterWindowAdd = "Add button is selected in the initial filter window";
    public const string InitialFilterWindowClosed = "Initial filter window closed";
    public const string InitialFilterUpdated = "Initial filter(s) updated";
    public const string InitialFilterCreated = "Initial filter(s) created";
    public const string JoinEditorOpened = "Join Editor opened";
    public const string JoinEditorClosed = "Join Editor window Closed";
    public const string JoinEditorConditionsUpdate = "Join Editor conditions Updated";
    public const string JoinEditorConditionsMerge = "Join Editor conditions merged";
    /// <summary>
    /// One message covers both expanding and collapsing a node, so the log does not tell the two
    /// apart.
    /// </summary>
    public const string TreeNodeExpand = "Treenode expanded or shrink";
    public const string BacktoDashboard = "Back to dashboard";
    public const string LoadMoreExecuted = "Load more command executed";
    public const string CustomSQLQueryExecution = "Executing custom SQL query";
    public const string ConnectionEstablished = "Connection Established";
    public const string RefershConnection = "Refresh connection";
    public const string EditDataConnectionSelected = "Edit data connection selected";
    public const string EditJsonSchemaSelected = "Edit Json Schema selected";
    public const string ConnectionModeChanged = "Connection mode changed";

    /// <summary>
    /// The control designer entries cover linking, formatting, measure filters, summary types, data
    /// source changes and field drag and drop.
    /// </summary>
    public const string ControlDesignerLoaded = "Control Designer Loaded";
    /// <summary>
    /// Unlike the other entries, this is a predicate with no subject, so on its own it does not say
    /// what was clicked.
    /// </summary>
    public const string IsClicked = "is clicked";
    public const string LinkingState = "Enable linking selection has been changed";
    public const string LinkingOption = "Linking option has been changed";
    public const string TestURLClick = "Test URL is clicked";
    public const string LinkingSetParametrsClick = "Set Parameters has been clicked";
    public const string CustomDateFormattingApplied = "Custom Datetime applied";
    public const string SettingsbuttonClick = "Settings button in schemainfo is clicked";
    public const string MeasureFilterClearClick = "Measure Filter Cleared";
    /// <summary>
    /// The value ends with a space, and trimming it would change the exact logged text.
    /// </summary>
    public const string SummaryTypeChange = "Summary type changed ";
    /// <summary>
    /// Apply and close share this one message, and add and cancel share MeasureFilterAppyorCancel
    /// below.
    /// </summary>
    public const string RelativeDateFilterApply = "Relative date filter is applied or closed";
    public const string MesaureFormattingSelected = "Measure Formatting option is selected";
    public const string MeasureFormattingApplied = "Measure Formatting applied";
    public const string MeasureFormatSelect = "Measure filter is selected";
    public const string MeasureFilterAppyorCancel = "Mesaure Filter added or cancelled";
    public const string DataSourceSelectionChange = "Datasource is changed in the control designer";
    public const string RemoveSchemaInfo = "A SchemaInfo is removed from the AxisElementBox";
    public const string EditExpressionInDataSetControl = "Expression edit option is selected";
    public const string DeleteExpressionInDataSetControl = "Expression delete option is selected";
    /// <summary>
    /// This is the general drag message; the next entry's text names a tree view source in the data
    /// set designer.
    /// </summary>
    public const string SchemaInfoDragged = "A Schemainfo is dragged";
    public const string SSASSchemaInfoDragged = "A Treeview SchemaInfo is dragged from data set designer";
    public const string SchemaInfoMoveInAxisElementBox = "SchemaInfo moved in the axis element box";
    public const string AxisElementBoxFieldDragandDrop = "A Field is drag and dropped in the axis element box";
    /// <summary>
    /// A single message covers any widget property change, and the text does not say which
    /// property.
    /// </summary>
    public const string WidgetPropertyChange = "Widget property has been changed";
  }


}
