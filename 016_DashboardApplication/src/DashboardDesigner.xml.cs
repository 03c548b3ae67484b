/*
 * Hosts the dashboard design surface as a WPF user control and holds the state of the open
 * dashboard, including its report, settings collections, cloned widget, data-source fields and
 * file streams. The constructor creates an untitled DashboardReport and takes the widget,
 * data-source, dashboard and linked-report containers from the main window's designer tab. It
 * subscribes to their selection events and binds the editor commands. Canvas selection sets
 * SelectedControl and SelectedContainer, which choose the tool bar that is shown. Preview depends
 * on StartDashboardService, which records this designer in a settings file. That file is shared by
 * every designer of the same application instance, and the method then either reuses a running
 * service or starts a new one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules.SchemaDesigner;
using DashboardApplication.Commands;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.CustomControls;
using DashboardApplication.Converter;
using DashboardApplication.Localization;
using DashboardApplication.Serialization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.DashboardDesigner.Security.Model;
using ListBoxItem = System.Windows.Controls.ListBoxItem;

namespace DashboardApplication
{
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        #region Variables & Properties

        #region variables

        internal string DashboardServiceUrl;
        internal string PreviewUrl;
        public int prevCanvasRowCount = 0;
        /// <summary>
        /// Per-instance working folder under ApplicationData, ending in a backslash and keyed by
        /// the main window's InstanceGuid. Field initializers run before the constructor body, so
        /// Application.Current.MainWindow must already be a MainWindow when a designer is created;
        /// otherwise the cast yields null and reading InstanceGuid throws.
        /// </summary>
        private readonly string EnvironmentFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\";
        /// <summary>
        /// The Resources folder of the package the widgets being loaded are read from, holding their own
        /// map shapes and pictures (Shapes\, Image\): the opened package's (TempDir) until a load names another.
        /// </summary>
        private string packageResourceFolder;
        public int TempCanvasRowCount = 15;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
            "CA1823:AvoidUnusedPrivateFields")]
        internal bool EnableResponsiveRendering = true;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
            "CA1823:AvoidUnusedPrivateFields")]
        internal bool isReportOpened = false;


        private Point _dropPoint;

        internal bool RemoveContainerItem = false;
        internal bool IsPreviewClick;
        public string DataSourceName { get; set; }
        /// <summary>
        /// These settings, parameter and user-filter collections start empty for each designer and
        /// are not shared between designer instances.
        /// </summary>
        internal Syncfusion.Dashboard.Base.Serialization.Dashboard.SettingsCollection settingCollection = new Syncfusion.Dashboard.Base.Serialization.Dashboard.SettingsCollection();
        internal Syncfusion.Dashboard.Base.Serialization.Dashboard.SettingsWithTitle settingWithTitleDescription = new Syncfusion.Dashboard.Base.Serialization.Dashboard.SettingsWithTitle();
        internal Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardParameterSettings settingsWithDashboardParameter = new Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardParameterSettings();
        internal Syncfusion.Dashboard.Base.Serialization.Dashboard.TitleAndDescriptionCollection TitleDescriptionCollection = new Syncfusion.Dashboard.Base.Serialization.Dashboard.TitleAndDescriptionCollection();
        internal List<DashboardParameter> DashboardParameter = new List<DashboardParameter>();
        internal List<DashboardParameterUserFilter> DashboardParameterUserFilters = new List<DashboardParameterUserFilter>();

        public string controlname = "";


        internal bool IsNewImageControl { get; set; }
        private FileStream _dataSourceFileStream;
        private FileStream _relationalReportFileStream;
        private FileStream _filterFileStream;
        private FileStream _dashboardFileStream;
        internal bool isOlderVersion = false;
        internal bool isCustomWidgetCopied = false;
        internal bool isInControlCopyPaste = false;
        internal bool _isCategoriesEmpty = false;
        /// <summary>
        /// Identifies this designer in DashboardServiceInstances in the shared service settings
        /// file. A count above one there is what lets StartDashboardService reuse an existing
        /// service.
        /// </summary>
        internal Guid designerGuid = Guid.NewGuid();
        // Recent file initialization
        private const int recentReportCount_Max = 10;
        internal bool isColumnDropped;
        private Dictionary<string, FrameworkElement> _tabControls;
        ObservableCollection<SchemaInfo> _listofSchema;
        internal DbConnection DbConnection;
        private DataDesignView _datadesignView;
        private bool _isExpressionUpdated;
        private bool _isClose;
        private bool _isExport;
        private bool _isExportdataSource;
        /// <summary>
        /// Start of an HTML page up to the open head element. It sets the browser's edge document
        /// mode and a device-width viewport, and defines window.destroyAll, which destroys the
        /// rendered widgets, replaces the body with a dash and calls CollectGarbage.
        /// </summary>
        private const string BeforeHeadHtml = "<!-- saved from url=(0014)about:internet -->\n<!DOCTYPE html>\n<html xmlns=\"http://www.w3.org/1999/xhtml\" style=\"width:100%; height:100%;\" >\n<head>\n<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\" /><meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\"><script>window.destroyAll = function(){try{ejDashboard.widget.destroyAll($('.e-js').off());}catch(e){} $(document.body).html('-'); CollectGarbage(); }; </script>";
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
            "CA1823:AvoidUnusedPrivateFields")]
        internal List<SchemaInfo> _tableSchemaInfos;
       
        private DataDesignView _tempDatadesignView { get; set; }
        internal string ClonedControlName;
       
        private DashboardCommandManagerInformation command = new DashboardCommandManagerInformation();
        /// <summary>
        /// Static, so the flag is shared by every designer in the process. It is set once in the
        /// constructor and never cleared, so the class bindings stay tied to the first designer
        /// created.
        /// </summary>
        private static bool _classCommandBindingsRegistered;
        /// <summary>
        /// Plain wrapper over _isPartiallyLOaded with no side effects on get or set.
        /// </summary>
        internal bool isPartiallyLoaded { get { return _isPartiallyLOaded; } set { _isPartiallyLOaded = value; } }
        private bool _isPartiallyLOaded = false;      
        #endregion

        #region Property Declaration
        
        public string ControlName { get; set; }
        
        /// <summary>
        /// Defaults to false and binds two-way by default, so a binding on EnableAssignData writes
        /// changes back to its source without setting Mode.
        /// </summary>
        public static readonly DependencyProperty EnableAssignDataProperty =
            DependencyProperty.Register("EnableAssignData", typeof(bool), typeof(DashboardDesigner), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool EnableAssignData
        {
            get { return (bool)GetValue(EnableAssignDataProperty); }
            set { SetValue(EnableAssignDataProperty, value); }
        }
        #endregion

        #region Instance


        public Syncfusion.Dashboard.Base.Data.ConnectionParameters OnDemandConnectionParameters { get; set; }
        public OdbcDbmsType OdbcDbmsServerType { get; set; }
        internal string onDemandConnectionString { get; set; }
       
        #endregion

        #region Multiple parameter or No - connection DataSource property

        internal List<ParameterColumn> ParameterColumns { get; set; }
        internal List<MasterSlaveFilterAction> MasterSlaveFilterActions { get; set; }

        #endregion


        #region ControlCloning
        public FrameworkElement CloneControl { get; set; }
        internal RelationalReport CloneReport { get; set; }
        internal LabelSettings CloneControlsContainerProperties { get; set; }
        #endregion

        #region properties

        internal FrameworkElement SelectedControl { get; set; }
        internal DashboardControlsContainer SelectedContainer { get; set; }
        
        public bool isRemoveSchema { get; set; }
        public bool isCallFromAbort { get; set; }
        public bool isAbortClicked { get; set; }
        /// <summary>
        /// Limitation: here Tabbed Control will not differ if they are same name also..
        /// </summary>
        internal Dictionary<string, FrameworkElement> TabbedControls { get { return _tabControls; } set { _tabControls = value; } }

        DesignerTabItem tabItemAdv { get; set; }
        public bool isSummaryTypeChanged { get; set; }

        internal UserManager userManager { get; set; }

        public int RowSpanOfWidget { get; set; }

       
        public AxisElementBox prevAxisElementBox { get; set; }

        public bool IsInControlDesigner { get; set; }

        internal bool isLayoutLoaded { get; set; }
        internal bool isDeserializedRefreshSetting { get; set; }
        internal bool isImported { get; set; }
        internal string ImportedDashboardFilePath { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets the list of schema info.
        /// </summary>
        /// <value>
        /// The list of schema info.
        /// </value>
        public ObservableCollection<SchemaInfo> ListOfSchemaInfo
        {
            get
            {
                return this._listofSchema;
            }
            // Only code in this assembly can replace the collection. Each replacement raises a
            // change notification, so bound views pick up the new instance rather than edits to
            // the old one.
            internal set
            {
                this._listofSchema = value;
                OnPropertyChanged("ListofSchemaInfo");
            }
        }
        /// <summary>
        /// Generates the listof schema info.
        /// </summary>
        internal void GenerateListofSchemaInfo()
        {
            // A fresh collection is created on every call, so earlier items are discarded rather
            // than merged. The lookup uses MainWindow.ViewModel.SelectedDataSource, so a data
            // source must be selected first. The query flattens every SchemaInfoCollection of the
            // connection's SchemaDetails and keeps only items with IsSelected, in their original
            // order. For example, two details holding three infos each, with one selected in each,
            // give two items.
            ListOfSchemaInfo = new ObservableCollection<SchemaInfo>();
            var currentConnection = DataSourceWizardViewModel.RdbDictionary[MainWindow.ViewModel.SelectedDataSource];
            foreach (var r in from l in currentConnection.SchemaDetails select l.SchemaInfoCollection into f from i in f where i.IsSelected select i)
            {
                ListOfSchemaInfo.Add(r);
            }
        }

        #region DependencyProperty



        public static readonly DependencyProperty TempDashboardReportProperty =
            DependencyProperty.Register("TempDashboardReport", typeof(DashboardReport), typeof(DashboardDesigner), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty SelectedDashboardProperty =
            DependencyProperty.Register("SelectedDashboard", typeof(string), typeof(DashboardDesigner), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));


        public string SelectedDashboard
        {
            get { return (string)GetValue(SelectedDashboardProperty); }
            set { SetValue(SelectedDashboardProperty, value); }
        }
        /// <summary>
        /// View of the DesignCanvas
        /// </summary>
        public GridCanvas DesignCanvas
        {
            get { return (GridCanvas)GetValue(DesignCanvasProperty); }
            set { SetValue(DesignCanvasProperty, value); }
        }

        internal DesignPanel DesignPanel
        {
            get { return (DesignPanel)GetValue(DesignPanelProperty); }
            set { SetValue(DesignPanelProperty, value); }
        }

        /// <summary>
        /// Static, and it walks every connection in RdbDictionary. The control tag is removed from
        /// the Listeners of every report whose list is non-empty, whichever data source the control
        /// used.
        /// </summary>
        internal static void RemoveControlFromListeners(string controlTag)
        {
            foreach (RelationalConnectionProperties rp in DataSourceWizardViewModel.RdbDictionary.Values)
            {
                foreach (RelationalReport report in rp.Reports)
                    if (report.Listeners != null && report.Listeners.Count > 0)
                    {
                        report.Listeners.Remove(controlTag);
                    }
            }
        }

        /// <summary>
        /// When Selection changed, show the toolbar of the selected control.
        /// </summary>
        private void DesignPanel_SelectionChanged(object sender, GridCanvas.SelectionEventArgs e)
        {

            FrameworkElement selectedContainer = e.SelectedControl;
            // A container on the canvas wraps a widget. The container's inner SelectedControl
            // becomes the selected control, and the container is kept so that container-level
            // actions can reach it.
            DashboardControlsContainer dashboardControlsContainer = selectedContainer as DashboardControlsContainer;
            if (dashboardControlsContainer != null)
            {
                SelectedControl = dashboardControlsContainer.SelectedControl;
                SelectedContainer = dashboardControlsContainer;
                ShowSelectedControlToolBar(SelectedControl);
            }
            else
            {
                // A selected element that is not a container is treated as the control itself, and
                // SelectedContainer is cleared. A null selection leads to the converter branch
                // below.
                SelectedControl = selectedContainer;
                SelectedContainer = null;
                if (selectedContainer != null)
                {
                    ShowSelectedControlToolBar(SelectedControl);
                }
                else
                {
                    // No widget is selected: the dashboard's own tool bar, as the converter gives it.
                    this.ToolBarHolder.Content = new Converter.ToolBarLoadConverter().Convert(new object[] { null, this }, typeof(object), null, System.Globalization.CultureInfo.CurrentCulture);
                }
            }
        }
        /// <summary>
        /// CurrentDashboardReport used to store the current dashboard details.
        /// </summary>
        internal DashboardReport CurrentDashboardReport
        {
            get { return (DashboardReport)GetValue(CurrentDashboardReportProperty); }
            set { SetValue(CurrentDashboardReportProperty, value); }
        }
        public DashboardReport TempDashboardReport
        {
            get { return (DashboardReport)GetValue(TempDashboardReportProperty); }
            set { SetValue(TempDashboardReportProperty, value); }
        }
        /// <summary>
        /// Gets the Mainwindow Object
        /// </summary>
        public MainWindow MainWindow { get; set; }
        #endregion

        #region Imported DataSource
        public RelationalConnectionProperties RelationalProperties { get; set; }
        public RelationalReport tempReport { get; set; }
        public SchemaInfo tempSchema { get; set; }
        public string TemporaryTableName { get; set; }

        public WidgetsContainer WidgetContainerProperty { get; set; }
        public LinkedReportContainer linkedReportContainer { get; set; }
        public DataSourceContainer DataSourceContainer { get; set; }
        public DashboardContainer DashboardContainer { get; set; }

        public DataDesignView DataDesignView
        {
            get { return _datadesignView; }
            set
            {
                _datadesignView = value;
                OnPropertyChanged("DataDesignView");
            }
        }

        public bool IsExpressionUpdated
        {
            get { return _isExpressionUpdated; }
            set { _isExpressionUpdated = value; }
        }

        public bool IsClose
        {
            get { return _isClose; }
            set
            {
                _isClose = value;
                OnPropertyChanged("IsClose");
            }
        }

        public bool IsExport
        {
            get { return _isExport; }
            set
            {
                _isExport = value;
                OnPropertyChanged("IsExport");
            }
        }

        public bool IsExportDataSource
        {
            get { return _isExportdataSource; }
            set
            {
                _isExportdataSource = value;
                OnPropertyChanged("IsExportDataSource");
            }
        }
        #endregion
        #endregion

        #region Functions

        /// <summary>
        /// Starts the local dashboard service for preview, or reuses one another designer instance
        /// already registered, and sets DashboardServiceUrl. Returns ResourceWrapper.AlertBoxError
        /// when IIS Express could not be started, otherwise an empty string.
        /// </summary>
        internal string StartDashboardService()
        {
            string savedPortNumber = string.Empty;
            // Same per-instance folder as EnvironmentFolder. The settings file is shared by all
            // designers of this application instance, so each one adds its own designerGuid to
            // DashboardServiceInstances.
            string dashboardServiceSettingPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + this.MainWindow.InstanceGuid + "\\DashboardServiceSetting.xml";
            DashboardServicePreviewSettings dashboardServicePreviewSettings = new DashboardServicePreviewSettings();

            // Without a settings file, defaults are used: an empty instance list and no ViewerUrl.
            // This always leads to a new service being started below.
            if (File.Exists(dashboardServiceSettingPath))
            {
                dashboardServicePreviewSettings = Serialization.DashboardServiceSerialization.Deserialize(dashboardServiceSettingPath);
                if (!dashboardServicePreviewSettings.DashboardServiceInstances.Contains(designerGuid))
                {
                    dashboardServicePreviewSettings.DashboardServiceInstances.Add(designerGuid);
                }

                // A false result from ValidateDashboardService is treated as the service
                // answering. The URL is reused on false, and the wait loop below keeps polling
                // while the result is true. Reuse also requires another designer to be registered.
                // The file is written back so that this designer's registration persists.
                if (dashboardServicePreviewSettings.DashboardServiceInstances.Count > 1 && !MainWindow.ViewModel.ValidateDashboardService(dashboardServicePreviewSettings.ServiceUrl))
                {
                    DashboardServiceUrl = dashboardServicePreviewSettings.ServiceUrl;
                    Serialization.DashboardServiceSerialization.Serialize(dashboardServicePreviewSettings, dashboardServiceSettingPath);
                    return string.Empty;
                }
            }

            // Location of the service files under CommonApplicationData.
            string iisExpress_path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "IISExpress_DashboardService";

            // When that path does not exist and the organization name constant differs from the
            // compared value, a path is built from a fixed folder and the assembly version.
            if (!File.Exists(iisExpress_path) && FileAndDirectoryConstants.OrganizationName.Equals("Syncfusion") == false)
            {
                iisExpress_path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Syncfusion\\DashboardDesigner\\" + FileAndDirectoryConstants.AssemblyVersion + "\\IISExpress_DashboardService";
            }

            if (string.IsNullOrEmpty(dashboardServicePreviewSettings.ViewerUrl) || !App.GetAvailablePorts(dashboardServicePreviewSettings.ViewerUrl))
            {
                savedPortNumber = IisExpress.StartIISExpress(App.dashboardServiceProcess, iisExpress_path);
            }
            else
            {
                Uri uri = new Uri(dashboardServicePreviewSettings.ViewerUrl);
                savedPortNumber = Convert.ToString(uri.Port);
            }


            // StartIISExpress returns an empty port when IIS Express could not be started.
            if (string.IsNullOrEmpty(savedPortNumber))
            {
                return ResourceWrapper.AlertBoxError;
            }
            else
            {
                string SavedUrl = "http://localhost:" + savedPortNumber + "/DashboardService.svc";

                // The field and the saved settings get the same URL, so a later designer in this
                // instance can reuse it through the branch above.
                DashboardServiceUrl = dashboardServicePreviewSettings.ServiceUrl = SavedUrl;
                dashboardServicePreviewSettings.ProcessId = App.dashboardServiceProcess.Id;
                if (!dashboardServicePreviewSettings.DashboardServiceInstances.Contains(designerGuid))
                {
                    dashboardServicePreviewSettings.DashboardServiceInstances.Add(designerGuid);
                }

                Serialization.DashboardServiceSerialization.Serialize(dashboardServicePreviewSettings, dashboardServiceSettingPath);

                // Polls up to 100 times, one second apart, blocking the calling thread for at most
                // about 100 seconds. The method returns an empty string even if the service never
                // reports ready.
                for (int index = 0; index < 100; index++)
                {
                    if (!MainWindow.ViewModel.ValidateDashboardService(DashboardServiceUrl))
                        break;
                    else
                        Thread.Sleep(1000);
                }
                return string.Empty;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardDesigner"/> class.
        /// </summary>
        public DashboardDesigner()
        {
            // InitializeComponent runs first so that the elements declared in XAML exist before
            // the rest of the constructor reads them, such as DesignCanvas in the final binding.
            InitializeComponent();
            // Applies the process default culture to this thread, so the Culture names stored on
            // the reports created below match it.
            Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
            // Bindings in this control's XAML resolve against the designer's own properties.
            this.DataContext = this;
            this.MainWindow = Application.Current.MainWindow as MainWindow;
            // Widget resources are read from the opened package's TempDir\Resources until a load
            // names another package folder.
            this.packageResourceFolder = EnvironmentFolder + "TempDir\\Resources";

            RelationalProperties = new RelationalConnectionProperties();
            
            // Every new designer starts with an untitled dashboard that has a new Id, the current
            // culture name and a DesignPanel in design mode.
            CurrentDashboardReport = new DashboardReport { DashboardName = ResourceWrapper.DashboardDesignerUntitledDashboard, Id = Guid.NewGuid(), DashboardDisplayName = ResourceWrapper.DashboardDesignerUntitledDashboard, Culture = Thread.CurrentThread.CurrentCulture.Name, DesignPanel = new DesignPanel { IsInDesignMode = true } };

            // The global filter report lives on the main window and is created only by the first
            // designer that finds it missing. Later designers share it.
            if (this.MainWindow.GlobalFilterDashboardReport == null)
            {
                this.MainWindow.GlobalFilterDashboardReport = new DashboardReport { Id = Guid.NewGuid(), Culture = Thread.CurrentThread.CurrentCulture.Name };
            }
            
            WireEvents();

            // These containers belong to the main window and are shared. Subscribing to their
            // events below makes the widget container hold delegates to this designer, which keeps
            // it reachable for as long as the container lives.
            this.linkedReportContainer = this.MainWindow.DesignerTab.LinkedReportContainer;
            this.WidgetContainerProperty = this.MainWindow.DesignerTab.WidgetsContainer;
            this.DashboardContainer = this.MainWindow.DesignerTab.DashboardContainer;
            this.DataSourceContainer = this.MainWindow.DesignerTab.DataSourceContainer;

            this.WidgetContainerProperty.ContainerSelected += widgetContainer_ContainerSelected;
            this.WidgetContainerProperty.ContainerSelectionChanged += widgetContainer_ContainerSelectionChanged;
            // Static assignment, so it applies process-wide and is replaced by the instance from
            // each new designer.
            Syncfusion.Dashboard.JavaScript.Shared.Serializer.DataManagerConverter.Serializer = new Serialization.ControlDataSerializationHelper();

            // The widget list shows MainWindow.TotalControls two-way, so edits in the list flow
            // back to the main window's collection.
            this.MainWindow.DesignerTab.WidgetsContainer.ControlsHolderListbox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding() { Source = this.MainWindow, Path = new PropertyPath("TotalControls"), Mode = BindingMode.TwoWay });
            this.MainWindow.DesignerTab.WidgetsContainer.SelectedDashboard = this.CurrentDashboardReport;

            // Binds Editor Actions
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.DeleteVisualElement, DeleteVisualElementProperty));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.ViewGadgetData, ViewBindedData));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.EditDataSource, EditDataSource));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.DuplicateDataSource, DuplicateDataSource));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.SaveDataSource, SaveDataSource));
            // RegisterClassCommandBinding applies to every MenuItem (and Button) in the
            // application and is never removed, and only the first binding of a command ever
            // runs. So they are registered by the first designer only; a later designer's would
            // never run and would keep it alive.
            if (!_classCommandBindingsRegistered)
            {
                _classCommandBindingsRegistered = true;
                CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.RenameDataSource, RenameDataSource));
                CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.RenameWidget, RenameWidget));
                CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.ExportWidget, ExportWidget));
                CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.OpenWidget, OpenWidgetClick));
                CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(DashboardCommands.ConfigureData, ConfigureDataAndProperty));

                CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.ResetContainer, ResetContainerProperty));
            }

            // Instance binding, so ExploreServer is handled only when the command routes through
            // this designer.
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.ExploreServer, ExploreDashboardServer));

            // Static call on the command-manager information type, so it clears state for the
            // whole process and not only for this designer.
            DashboardCommandManagerInformation.Clear();

            // Allows several widgets in the list to be selected at the same time.
            this.MainWindow.DesignerTab.WidgetsContainer.ControlsHolderListbox.SelectionMode = SelectionMode.Multiple;
            // Source captures the DesignCanvas object present at this point, so a canvas assigned
            // later is not followed. Canvas selection reaches the list's Tag through
            // ContainerSelectedItemConverter, with this designer passed as the converter
            // parameter.
            this.MainWindow.DesignerTab.WidgetsContainer.ControlsHolderListbox.SetBinding(FrameworkElement.TagProperty, new Binding() { Source = DesignCanvas, Path = new PropertyPath("SelectedControl"), Mode = BindingMode.OneWay, Converter = new ContainerSelectedItemConverter(), ConverterParameter = this });
        }

        #endregion

        private void OpenWidgetClick(object sender, ExecutedRoutedEventArgs e)
        {
            // The list selection is taken as a ContainerItem, or null for any other item. The
            // canvas selection comes from the main window's current designer, and the
            // container-selected handler is then called directly as if the event had fired.
            WidgetContainerProperty.SelectedContainer = WidgetContainerProperty.ControlsHolderListbox.SelectedItem as ContainerItem;
            DashboardControlsContainer container = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas.SelectedControl as DashboardControlsContainer;
            SelectedContainer = container;
            this.widgetContainer_ContainerSelected(null, new ContainerSelectedEventArgs() { SelectedContainer = this.WidgetContainerProperty.SelectedContainer });
        }
        private void ExportWidget(object sender, ExecutedRoutedEventArgs e)
        {
            // Class command bindings are registered by the first designer only, so this handler
            // can run on that instance. Forwarding through MainWindow.DashboardDesigner makes the
            // main window's current designer do the export.
            this.MainWindow.DashboardDesigner.SaveAsBookmark();
        }
        private void RenameWidget(object sender, ExecutedRoutedEventArgs e)
        {
            var widgetsContainer = this.MainWindow.DesignerTab.WidgetsContainer;
            // Editing starts only for a ContainerItem that is not already in display-name editing,
            // so a repeated command does nothing.
            if (widgetsContainer.ControlsHolderListbox.SelectedItem != null && (widgetsContainer.ControlsHolderListbox.SelectedItem is ContainerItem && (!(widgetsContainer.ControlsHolderListbox.SelectedItem as ContainerItem).IsInDisplayNameEditing)))
            {
               (widgetsContainer.ControlsHolderListbox.SelectedItem as ContainerItem).IsInDisplayNameEditing = true;
            }
        }
        private void RenameDataSource(object sender, ExecutedRoutedEventArgs e)
        {
            var dataSourceContainer = this.MainWindow.DesignerTab.DataSourceContainer;
            if (dataSourceContainer != null && dataSourceContainer.AddedDataSourceList != null && dataSourceContainer.AddedDataSourceList.SelectedIndex >= 0)
            {
                // The text editor is found inside the generated ListBoxItem for the selected
                // index. The new name is committed by editBox_LostFocus when the editor loses
                // focus.
                var editBox = ResizingAdorner.FindDescendant<EditableTextItem>(dataSourceContainer.AddedDataSourceList.ItemContainerGenerator.ContainerFromIndex(dataSourceContainer.AddedDataSourceList.SelectedIndex) as ListBoxItem);
                editBox.IsInEditing = true;
                editBox.LostFocus += editBox_LostFocus;
            }
        }

        void editBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var dataSourceContainer = this.MainWindow.DesignerTab.DataSourceContainer;
            if (dataSourceContainer != null)
            {
                EditableTextItem textItem = sender as EditableTextItem;
                if (textItem != null)
                {
                    // Leaves edit mode first, then passes the new text along with the old name,
                    // taken from the selected item's ToString, to both the main window and the
                    // designer.
                    textItem.IsInEditing = false;
                    if (dataSourceContainer.AddedDataSourceList.SelectedItem != null)
                    {
                        this.MainWindow.SetDatasourceName(textItem.Text, dataSourceContainer.AddedDataSourceList.SelectedItem.ToString());
                        this.MainWindow.DashboardDesigner.UpdateDataSourceName(textItem.Text, dataSourceContainer.AddedDataSourceList.SelectedItem.ToString(), textItem);

                    }
                    // When the rename was not applied and the text is null, the editor shows the
                    // current data-source name again.
                    if (dataSourceContainer.DataSourceNameUpdateStatus == false && textItem.Text == null)
                    {
                        textItem.Text = dataSourceContainer.CurrentDataSourceName;
                    }
                }
            }
        }

        /// <summary>
        /// Reload Previews.
        /// </summary>
        public void ReloadDataControls()
        {
            // Reloads the web browser of every data widget on the canvas. Image widgets and
            // widgets without a WebBrowser are skipped.
            foreach (object control in this.DesignCanvas.Children)
            {
                var DashboardControlsContainer = control as DashboardControlsContainer;
                if (DashboardControlsContainer != null)
                {
                    if (DashboardControlsContainer.Control != null)
                    {
                        DashboardDataControl dataControl = DashboardControlsContainer.Control.Content as DashboardDataControl;
                        if (dataControl != null && dataControl.WebBrowser != null)
                        {
                            if ((!(dataControl is DashboardImage)))
                            {
                                dataControl.WebBrowser.Reload();
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Toggles sign-in state. With no user signed in, the log-on toggle button opens the
        /// account menu of the log-on icon while a log-on is valid, and otherwise the manual
        /// log-on dialog shows. With a user signed in, a menu item logs out and any other sender
        /// shows the logout popup. fromLogin is not read.
        /// </summary>
        internal void LoginServer(object sender, RoutedEventArgs e, bool fromLogin)
        {
            MenuItem LoginItem = sender as MenuItem;
            if (((MainWindow)Application.Current.MainWindow).UserManager.CurrentUser == null || string.IsNullOrEmpty(((MainWindow)Application.Current.MainWindow).UserManager.CurrentUser.UserName))
            {
                // Item1 of the tuple returned by IsLogOnValid decides the path. The account menu
                // is opened only for a toggle-button sender; any other sender, or an invalid
                // log-on, gets the modal log-on dialog.
                if (this.MainWindow.UserManager.IsLogOnValid().Item1 && sender is ToggleButton)
                {
                    // The accounts of the log-on icon on screen are offered.
                    this.MainWindow.LogOnIcon.LoginToggle.ContextMenu.IsOpen = true;
                }
                else
                {
                    LogOn logOn = new LogOn(LogOnType.UserLogOn, PublishType.ManualLogon);
                    logOn.ShowDialog();
                }
                // ShowDialog blocks until the dialog closes, so after the dialog path this check
                // sees the result of the log-on. Opening the context menu does not block, so on
                // that path the check runs at once.
                if (!string.IsNullOrEmpty(((MainWindow)Application.Current.MainWindow).LoggedUserName))
                {
                    this.MainWindow.LogOnMenu.Header = ResourceWrapper.DashboardDesignerHeaderMenuItemLogOff;
                }
            }
            else
            {
                // With a user signed in, a menu-item sender logs out directly, and logout_Click is
                // called with null arguments. Any other sender gets the logout popup.
                if (LoginItem != null)
                {
                    if (!string.IsNullOrEmpty(((MainWindow)Application.Current.MainWindow).LoggedUserName))
                    {
                        this.MainWindow.LogOnMenu.Header = ResourceWrapper.DashboardDesignerHeaderMenuItemLogOff;

                    }
                    logout_Click(null, null);
                }
                else
                {
                    ShowLogoutPopup(e);
                }
            }
        }
    }
}
