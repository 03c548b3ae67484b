using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.Windows.Shared;

namespace DashboardApplication
{
    /// <summary>
    /// Main Window for the dashboard application
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_errorTimer")]
    public partial class MainWindow : ChromelessWindow, IDisposable, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Process variable
        /// </summary>
        private Process _touchKeyboardProcess;


        /// <summary>
        /// Gets or sets the uniquie instance Guid - per application context
        /// </summary>
        internal int InstanceGuid { get; set; }


        /// <summary>
        /// To get control which is to be deleted
        /// </summary>
        public ObservableCollection<ContainerItem> TotalControls { get; set; }

        /// <summary>
        /// To Show Alert 
        /// </summary>
        internal bool ShowDeleteAlert { get; set; }






        /// <summary>
        /// Property for ResourceHandler in mainwindow.
        /// </summary>
        internal ResourceHandler ResourceHandler { get; set; }


        /// <summary>
        /// Imported dashboard Names Collection.
        /// </summary>
        public Dictionary<string, string> dashboardReports { get; set; }

        /// <summary>
        /// Already added imported dashboard names
        /// </summary>
        public Dictionary<string, string> dashboardDisplayNames { get; set; }

        /// <summary>
        /// Imported widget properties
        /// </summary>
        public CustomWidgetProperties ImportedWidget { get; set; }

        /// <summary>
        /// DashboardCommand class instance
        /// </summary>
        private DashboardApplication.Model.DashboardCommandManager.DashboardCommandManagerInformation command = new DashboardApplication.Model.DashboardCommandManager.DashboardCommandManagerInformation();

        /// <summary>
        /// Dashboard Folder Path
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_errorTimer")]
        public string EnvironmentFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard;

        /// <summary>
        /// Sits beside EnvironmentFolder but is never given the per-instance "App_&lt;id&gt;\"
        /// suffix, so every instance shares this folder.
        /// </summary>
        public readonly string DashboardsFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboards;

        /// <summary>
        /// Collection of imported dashboard designers
        /// </summary>
        public Dictionary<string, DashboardDesigner> ImportedDashboardDesignerColletion = new Dictionary<string, DashboardDesigner>();

        /// <summary>
        /// Collection of old schema datasources
        /// </summary>        
        public Dictionary<string, DashboardApplication.Modules.RelationalConnectionProperties> ListOfOldSchemaCollections = new Dictionary<string, DashboardApplication.Modules.RelationalConnectionProperties>();

        /// <summary>
        /// Collection of old schema datasources for the query view
        /// </summary>      
        public Dictionary<string, DashboardApplication.Modules.RelationalConnectionProperties> ListOfOldSchemaCollectionsForQueryView = new Dictionary<string, DashboardApplication.Modules.RelationalConnectionProperties>();

        /// <summary>
        /// OverAll datasource Collection
        /// </summary>
        internal List<DataSource> OverAllDatasourceCollection=new List<DataSource>();

        /// <summary>
        /// Source collection used in the application
        /// </summary>
        internal List<DataSource> dataSources = new List<DataSource>();

        /// <summary>
        /// Source Name List
        /// </summary>
        public Dictionary<string, string> _dataSourceNamesList = new Dictionary<string, string>();

        /// <summary>
        /// Modified WidgetName  
        /// </summary>
        internal Dictionary<string, string> ModifiedWidgetCollection = new Dictionary<string, string>();

        /// <summary>
        /// Widget Ordering 
        /// </summary>
        public List<ContainerItem> OrderedWidgets = new List<ContainerItem>();

        /// <summary>
        /// Duplicate Names List
        /// </summary>
        internal Dictionary<string, List<int>> _addedDashboardNames = new Dictionary<string, List<int>>();

        /// <summary>
        /// Dashboard designer collection
        /// </summary>
        public ObservableCollection<DashboardDesigner> DashboardDesignerCollection = new ObservableCollection<DashboardDesigner>();

        /// <summary>
        /// Temporary layout for dashboards not loaded layouts are stored here for serialize as it is 
        /// </summary>
        public ObservableCollection<DashboardLayout> UnloadedLayoutCollection = new ObservableCollection<DashboardLayout>();

        /// <summary>
        /// Server explorer collection
        /// </summary> 
        private DashboardApplication.DesignLayout.ViewModel.ServerExplorerCollection _userInformation = new DashboardApplication.DesignLayout.ViewModel.ServerExplorerCollection();

        /// <summary>
        /// Update Expression Changes variable
        /// </summary>        
        public Dictionary<string, bool> UpdateExpressionChanges = new Dictionary<string, bool>();

        /// <summary>
        /// Custom widgets collection
        /// </summary>      
        public Dictionary<Guid, CustomWidgetProperties> CustomWidgets = new Dictionary<Guid, CustomWidgetProperties>();

        /// <summary>
        /// This property is used in save as dashboard
        /// </summary>
        private int firstItem = -1;

        /// <summary>
        /// This property is Returns / Sets the value of the customwidgetcollection which has the collection of custom widgets in the new 
        /// Widget window
        /// </summary>
        private ObservableCollection<CustomWidgetProperties> _customWidgetCollection = new ObservableCollection<CustomWidgetProperties>();

        /// <summary>
        /// This property is Returns / Sets the value of the customwidgetcollection
        /// </summary>
        private List<DashboardApplication.ChildWindows.ViewModel.CustomWidgetDataCollection> _dataCollections = new List<DashboardApplication.ChildWindows.ViewModel.CustomWidgetDataCollection>();

        /// <summary>
        /// Server explorer collection
        /// </summary>
        private List<DashboardApplication.DesignLayout.ViewModel.ServerExplorerCollection> _serverExplorerCollection = new List<DashboardApplication.DesignLayout.ViewModel.ServerExplorerCollection>();

        /// <summary>
        /// Filter panel collection
        /// </summary>
        private Dictionary<string, DashboardApplication.DashboardControls.DashboardFilterArea> filterpanelCollections = new Dictionary<string, DashboardApplication.DashboardControls.DashboardFilterArea>();

        /// <summary>
        /// List of filters in the user level
        /// </summary>
        internal List<UserFilter> UserFilters { get; set; }


        /// <summary>
        /// Collection of DashboardRefreshSettings - In a per user per Dashboard Basis
        /// </summary>
        internal ObservableCollection<DashboardApplication.ChildWindows.ViewModel.RefreshSettingsInformation> DashboardRefreshSettings { get; set; }


        /// <summary>
        /// Check the getting started window can be shown or not
        /// </summary>
        /// <returns>Returns the true or false based on the getting started window should shown or not.</returns>
        static bool CheckGettingStartedWindow()
        {
            // The settings file lives under the application's base directory, not under
            // ApplicationData; when the folder is not writable by the running user, the window
            // is shown without storing the setting.
            string filPath = AppDomain.CurrentDomain.BaseDirectory + "\\GettingStartedSetting\\GettingStartedInfo.xml";
            XmlDocument reader = new XmlDocument();

            // CreateDirectory is a no-op when the folder already exists; the Exists check only
            // avoids the call.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\GettingStartedSetting"))
            {
                try
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "\\GettingStartedSetting");
                }
                catch (UnauthorizedAccessException)
                {
                    return true;
                }
            }

            // On first run a default file is written with ShowGettingStartedWindow set to "True",
            // so the window is shown until something rewrites that value.
            if (!File.Exists(filPath))
            {
                XmlNode declaration = reader.CreateXmlDeclaration("1.0", "UTF-8", null);
                reader.AppendChild(declaration);
                XmlNode root = reader.CreateElement("GettingStarted");
                reader.AppendChild(root);
                XmlNode element = reader.CreateElement("ShowGettingStartedWindow");
                element.AppendChild(reader.CreateTextNode("True"));
                root.AppendChild(element);
                try
                {
                    reader.Save(filPath);
                }
                catch (UnauthorizedAccessException)
                {
                    return true;
                }
            }

            // Always reloads from disk, even right after creating the file, so both paths read the
            // same content.
            reader.Load(filPath);

            // The comparison is ordinal and case-sensitive: "true" or "TRUE" count as false. If
            // the node is missing, SelectSingleNode returns null and InnerText throws.
            if (reader.SelectSingleNode("GettingStarted/ShowGettingStartedWindow").InnerText == "True")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Initializes a new instance of the MainWindow class.
        /// </summary>
        public MainWindow(int InstanceId)
        {
            // Must be set before EnvironmentFolder is extended, since the instance number becomes
            // part of the folder name, e.g. instance 3 gives "...App_3\".
            this.InstanceGuid = InstanceId;
            ////Instance Specific Folder Path
            this.EnvironmentFolder = this.EnvironmentFolder + "App_" + this.InstanceGuid + "\\";
            // Makes threads created later, including pool threads, format with the culture the
            // user started with rather than the system default.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture;

            // DesignerTab is assigned by InitializeComponent, so the SelectionChanged hookup below
            // must stay after this call or it throws on a null field.
            this.InitializeComponent();
            // The view model is created after the visual tree, and bindings only resolve once
            // DataContext is set here.
            this.DataContext = this.ViewModel = new ViewModel.MainWindowViewModel(new WrapperClass.StaticWrapper());
            // Two Loaded handlers are attached; they run in the order added,
            // DashboardDesigner_Loaded first.
            this.Loaded += DashboardDesigner_Loaded;
            // Empty strings mean no logged-on user or endpoint yet; later code can read these keys
            // without a missing-key check.
            Application.Current.Properties["user"] = "";
            Application.Current.Properties["EndPoint"] = "";
            this.ShowDeleteAlert = true;
            this.StateChanged += this.MainWindow_StateChanged;
            this.PreviewKeyDown += this.MainWindow_PreviewKeyDown;
            this.DesignerTab.SelectionChanged += this.DesignerTab_SelectionChanged;
            this.Loaded += this.MainWindow_Loaded;
            this.SizeChanged += this.MainWindow_SizeChanged;
            this.ResourceHandler = new ResourceHandler();

            this.TouchDown += new EventHandler<TouchEventArgs>(MainWindow_TouchDown);
            this.ContentRendered += this.MainWindow_ContentRendered;

            this.UserInfoViewModel = new ChildWindows.ViewModel.UserInformationViewModel();
            
            #region User credential adding registry
            // The login settings folder must exist before UserManager is built, because
            // UserManager is given this folder and the file inside it.
            string logonpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting;
            if (!Directory.Exists(logonpath))
            {
                Directory.CreateDirectory(logonpath);
            }

            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting + "loginusers.dat";
            // The same UserManager is also published through UserHandler.Manager so other parts
            // share one instance instead of creating their own.
            DashboardApplication.Model.Common.UserHandler.Manager = UserManager = new UserManager(path, (Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting));            

            // UserDetails is replaced with an empty collection right after construction, so the
            // window starts with no listed logins whatever the constructor loaded.
            UserManager.UserDetails = new ObservableCollection<Syncfusion.DashboardDesigner.Security.Model.UserInformation>();
            #endregion

            #region DashboardServerInformationCollection
            this.DashboardServerInformation = new ObservableCollection<DashboardApplication.DesignLayout.ViewModel.ServerExplorerCollection>();
            this.UserInformation = new DashboardApplication.DesignLayout.ViewModel.ServerExplorerCollection();
            this.TotalControls = new ObservableCollection<ContainerItem>();
            #endregion

            this.LogOnViewModel = new ChildWindows.ViewModel.LogOnViewModel();
            UserFilters = new List<UserFilter>();
            DashboardRefreshSettings = new ObservableCollection<DashboardApplication.ChildWindows.ViewModel.RefreshSettingsInformation>();
            // Runs after the collections above are created, so it can fill them without null
            // checks.
            getRecentServerExplorerList();

            this.ServerLoginCommand = new Helpers.RelayCommand(this.ServerLoginCommandExecuted);

            // Read once at startup; later changes to the settings file take effect only on
            // restart.
            this.EnableDeferUpdate = DeferUpdateHelper.GetDeferUpdateStateFromSettingsFile();
        }

        /// <summary>
        /// Gets or sets the value which contains the server login command to either add local or remote server.
        /// </summary>
        public Helpers.RelayCommand ServerLoginCommand { get; set; }

        /// <summary>
        /// This method is used to execute the server login command to either add local or remote server.
        /// </summary>
        /// <param name="obj">The server type which is used to check and show the appropriate server login window.</param>
        private void ServerLoginCommandExecuted(object obj)
        {
            // ParameterDictionary.Add throws if "Selected Server Type" is already present, so
            // LogEvent has to consume and clear the dictionary between clicks.
            if (DashboardApplication.DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Selected Server Type", Convert.ToString(obj));

                // Any value other than "Dashboard Server", including null, is logged as the DIP
                // server click even when no window opens.
                DashboardApplication.DesignerLogManager.EventLogger.LogEvent((Convert.ToString(obj) == "Dashboard Server") ? "Add Dashboard server button is clicked in the Server Explorer" : "Add DIP server button is clicked in the Server Explorer", DashboardApplication.DesignerLogManager.EventLogger.Module.ServerExplorer);
            }

            // obj.ToString() throws when the command parameter is null, unlike the
            // Convert.ToString used for logging. The context menu's parameters and the names
            // that the Add Server box offers open their sign-in; other values do nothing.
            if (obj.ToString() == "Dashboard Server" || obj.ToString() == Localization.ResourceWrapper.CloudDashboardServer)
            {
                this.ViewModel.NewUserLogin("Dashboard Server");
            }
            else if (obj.ToString() == "DIP Server" || obj.ToString() == Localization.ResourceWrapper.DIPserverExplorer)
            {
                if (DashboardApplication.DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                {
                    DashboardApplication.DesignerLogManager.EventLogger.LogEvent("DIP Server Login Window is shown ", DashboardApplication.DesignerLogManager.EventLogger.Module.ServerExplorer);
                }

                // ShowDialog blocks this handler until the DIP login window closes.
                DashboardApplication.DesignLayout.DipServerLogin dipServerWindow = new DashboardApplication.DesignLayout.DipServerLogin();
                dipServerWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Touch Keyboard TouchDown event triggered.
        /// </summary>
        /// <param name="sender">The referance from the sender.</param>
        /// <param name="e">The touch event arguments.</param>
        private void MainWindow_TouchDown(object sender, TouchEventArgs e)
        {
            // Walks up from the touched element, so touching inside a template part of a TextBox
            // or PasswordBox still counts as touching the box.
            TextBox textBox = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<TextBox>(e.OriginalSource as DependencyObject);
            PasswordBox passwordBox = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<PasswordBox>(e.OriginalSource as DependencyObject);
            // The text box named "txtHeader" is excluded, so touching it acts like touching
            // outside a text field.
            if ((textBox != null && textBox.Name != "txtHeader") || passwordBox != null)
            {
                // The path is built from the system drive root and the fixed Program Files
                // location, so it points to the 64-bit folder. Process.Start throws if TabTip.exe
                // is not there.
                string myPath = Path.GetPathRoot(Environment.SystemDirectory) + "Program Files\\Common Files\\Microsoft Shared\\Ink\\TabTip.exe";
                // Each touch starts a new process and overwrites the stored reference, so several
                // touches can start TabTip more than once.
                _touchKeyboardProcess = Process.Start(myPath);
            }
            else
            {
                // Only closes the keyboard if this window opened it at least once; a keyboard
                // opened elsewhere stays up while the field is null.
                if (_touchKeyboardProcess != null)
                {
                    // Kills every process named TabTip, not only the one stored in the field,
                    // including any opened by other programs.
                    foreach (Process process in Process.GetProcessesByName("TabTip"))
                    {
                        process.Kill();
                        // Reset inside the loop, so if no TabTip process is found the field stays
                        // set and the next touch outside tries again.
                        _touchKeyboardProcess = null;
                    }
                }
            }
        }

        /// <summary>
        /// Event triggered after content is rendered
        /// </summary>
        /// <param name="sender">sender referance</param>
        /// <param name="e">Event Args</param>
        void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            // The container can be null if the data source area has not been built yet; then no
            // focus is set.
            DashboardApplication.DesignLayout.DataSourceContainer dataSourceContainer = this.DesignerTab.ControlsContainer.DataSourceContainer;
            if (dataSourceContainer != null)
            {
                // Background priority makes the focus change wait until pending layout and render
                // work is done, so btnCreate exists and can take focus.
                this.Dispatcher.Invoke((Action)(() =>
                {
                    // Focus scope is Application.Current.MainWindow, not this instance. If another
                    // window is the main window, the focus goes to that window's scope.
                    FocusManager.SetFocusedElement((Application.Current.MainWindow as MainWindow), dataSourceContainer.InitialWizard.InitialDataWizardUC.btnCreate);
                }), System.Windows.Threading.DispatcherPriority.Background);
            }
        }
    }
}
