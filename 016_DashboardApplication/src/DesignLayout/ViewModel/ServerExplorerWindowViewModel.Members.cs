namespace DashboardApplication.DesignLayout.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Web.Script.Serialization;
    using System.Windows;
    using System.Windows.Input;
    using DashboardApplication.ChildWindows.ViewModel;
    using DashboardApplication.DataConnection.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.Model.DashboardCommandManager;
    using DashboardApplication.PublishHelpers;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Dashboard;
    using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
    using Syncfusion.DashboardDesigner.Security;
    using Syncfusion.DashboardDesigner.Security.Model;
    using ItemType = Syncfusion.DashboardDesigner.Security.Model.ItemType;
    using RelayCommand = DashboardApplication.Helpers.RelayCommand;

    /// <summary>
    /// The state of the server explorer: the tree of dashboard servers (their dashboards by
    /// category, data sources, widgets and files) and data integration platform servers (their
    /// data flows and connections), the commands of its context menus, and what an import from a
    /// server reads.
    /// </summary>
    public partial class ServerExplorerWindowViewModel
    {
        private ObservableCollection<Server> dashboardServers;
        private bool isBusy;
        private ObservableCollection<Server> categorries = new ObservableCollection<Server>();
        private ObservableCollection<Server> datasources = new ObservableCollection<Server>();
        private ObservableCollection<Server> dashboards = new ObservableCollection<Server>();
        private ObservableCollection<Server> widgets = new ObservableCollection<Server>();
        private CancelSupportedBackgroundWorker _backGroundWorker;
        private DashboardDesigner dashboardDesigner;
        private DashboardItem dashboardItemOfSydw;
        private bool isNewSydw;
        private bool isOldSydx;
        private List<string> _dashboardNames = new List<string>();
        private List<DataSource> _appliedDataSources = new List<DataSource>();

        /// <summary>The package of the server widget being imported, whose reports and Resources folder its import loads.</summary>
        private DashboardSerializableParameters extractedPackage;

        public ServerExplorerWindowViewModel()
        {
            // The two roots of the tree; servers are added under them as the user signs in.
            DashboardServers = new ObservableCollection<Server>
            {
                new Server { Name = "Dashboard Server", ServerNodeType = ServerNode.DashboardServer, Servers = new ObservableCollection<Server>() },
                new Server { Name = "DIP Server", ServerNodeType = ServerNode.DataIntegrationPlatformServer, Servers = new ObservableCollection<Server>() }
            };
            ImportDashboardSeverCommand = new RelayCommand(ImportDashboardSeverCommandExecuted);
            RefreshDashboardCommand = new RelayCommand(RefreshDashboardCommandExecuted);
            RefreshDashboardServerCommand = new RelayCommand(i => RefreshAllDashboardServer());
            RefreshDipServerCommand = new RelayCommand(i => RefreshAllDipServer());
            RefreshSeletecdServerCommand = new RelayCommand(RefreshSelectedServerCommandExecuted);
            CreateDataSourceCommand = new RelayCommand(CreateDataSourceCommandExecuted);
        }

        public ICommand ImportDashboardSeverCommand { get; set; }

        public ICommand RefreshDashboardCommand { get; set; }

        public ICommand RefreshDashboardServerCommand { get; set; }

        public ICommand RefreshDipServerCommand { get; set; }

        public ICommand RefreshSeletecdServerCommand { get; set; }

        public ICommand CreateDataSourceCommand { get; set; }

        /// <summary>The roots of the server explorer tree.</summary>
        public ObservableCollection<Server> DashboardServers
        {
            get { return dashboardServers; }
            set { dashboardServers = value; OnPropertyChanged("DashboardServers"); }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; OnPropertyChanged("IsBusy"); }
        }

        /// <summary>The server node chosen in the tree, which Remove Server removes.</summary>
        public Server SelectedDashboardServer { get; set; }

        /// <summary>Set when the signed-in user changes, so the explorer reloads that user's server.</summary>
        public bool IsCurrentUserChanged { get; set; }

        public Server SwitchUser { get; set; }

        public Server AddNewServerExplorerUser { get; set; }

        public string ServerName { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public ObservableCollection<Server> Files { get; set; }

        public ObservableCollection<Server> CategoriesList { get; set; }

        public ObservableCollection<ApiItemDetail> ServerDashboards { get; set; }

        public List<ItemDetail> SelectedDashboards { get; set; }

        /// <summary>The data sources of the package being imported.</summary>
        public List<DataSource> DataSources { get; set; }

        /// <summary>The downloaded package being imported.</summary>
        public string FilePath { get; set; }

        public List<DashboardLayout> LayoutCollection { get; set; } = new List<DashboardLayout>();

        public DashboardLayout SelectedLayouts { get; set; }

        public DashboardSettings SelectedLayout { get; set; }

        public Collection<WidgetInformation> WidgetCollection { get; set; }

        /// <summary>The widget and data source of the last <see cref="UpdateImportedReport"/>.</summary>
        public DashboardItem UpdatedDashboardItem { get; set; }

        public DataSource UpdatedDataSource { get; set; }

        private MainWindow mainWindow
        {
            get { return Application.Current.MainWindow as MainWindow; }
        }

        /// <summary>The waiting box of the running import, which the main window shows.</summary>
        private CustomControls.AlertBox WaitingBox
        {
            get { return mainWindow.AlertBox; }
        }

        private string _environmentFolder
        {
            get { return mainWindow.EnvironmentFolder; }
        }

        /// <summary>
        /// Opens the sign-in of the server type chosen in the explorer's Add Server box.
        /// </summary>
        public void AddedServers(string serverType)
        {
            mainWindow.ServerLoginCommand.Execute(serverType);
        }

        /// <summary>
        /// Adds a data integration platform server under its root, with its data flows and their
        /// connections read from <paramref name="json"/>; a server with the same address and user
        /// is replaced.
        /// </summary>
        public void AddNewDIPServer(string json, string url, string userName, string password, DIPAuthenticationType authenticationType)
        {
            var dataFlows = new ObservableCollection<Server>();
            foreach (DipServer dipServer in new JavaScriptSerializer().Deserialize<List<DipServer>>(json) ?? new List<DipServer>())
            {
                foreach (Processes process in dipServer.ProcessDetails ?? new List<Processes>())
                {
                    var connections = new ObservableCollection<Server>((process.Connections ?? new List<Connection>()).Select(connection => new Server
                    {
                        Name = connection.ConnectionName ?? connection.ServerFileName,
                        ServerNodeType = ServerNode.Connection,
                        Sname = url,
                        Uname = userName,
                        Pwd = password,
                        ProcessName = process.ProcessGroupName,
                        AuthenticationType = authenticationType
                    }));
                    dataFlows.Add(new Server { Name = process.ProcessGroupName, Servers = connections, ServerNodeType = ServerNode.DataFlow, Sname = url, Uname = userName, Pwd = password, ProcessName = process.ProcessGroupName, AuthenticationType = authenticationType });
                }
            }

            var server = new Server { Name = url, Servers = dataFlows, ServerNodeType = ServerNode.DIPServer, Sname = url, Uname = userName, Pwd = password, AuthenticationType = authenticationType };
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                Server root = DashboardServers.First(i => i.ServerNodeType == ServerNode.DataIntegrationPlatformServer);
                Server existing = root.Servers.FirstOrDefault(i => i.Sname == url && i.Uname == userName);
                if (existing != null)
                    root.Servers[root.Servers.IndexOf(existing)] = server;
                else
                    root.Servers.Add(server);
            }));
        }

        /// <summary>Reads again every dashboard server the explorer shows.</summary>
        public void RefreshAllDashboardServer()
        {
            Server root = DashboardServers.First(i => i.ServerNodeType == ServerNode.DashboardServer);
            foreach (Server server in root.Servers.ToList())
                RefreshDashboardServer(root, server);
        }

        /// <summary>Reads again every data integration platform server the explorer shows.</summary>
        public void RefreshAllDipServer()
        {
            Server root = DashboardServers.First(i => i.ServerNodeType == ServerNode.DataIntegrationPlatformServer);
            foreach (Server server in root.Servers.ToList())
                AddNewDIPServer(GetDataSourceAsync(server.Sname, server.Uname, server.Pwd, server.AuthenticationType), server.Sname, server.Uname, server.Pwd, server.AuthenticationType);
        }

        private void RefreshSelectedServerCommandExecuted(object parameter)
        {
            Server server = parameter as Server;
            if (server == null)
                return;
            if (server.ServerNodeType == ServerNode.DIPServer)
            {
                AddNewDIPServer(GetDataSourceAsync(server.Sname, server.Uname, server.Pwd, server.AuthenticationType), server.Sname, server.Uname, server.Pwd, server.AuthenticationType);
                return;
            }

            Server root = DashboardServers.First(i => i.ServerNodeType == ServerNode.DashboardServer);
            Server shown = root.Servers.FirstOrDefault(i => i.Sname == server.Sname && i.Uname == server.Uname);
            if (shown != null)
                RefreshDashboardServer(root, shown);
        }

        /// <summary>
        /// Reads the dashboards, data sources, widgets and files of a dashboard server again and
        /// puts the new node in place of the old one.
        /// </summary>
        private void RefreshDashboardServer(Server root, Server server)
        {
            ServerExplorerCollection previousUser = mainWindow.UserInformation;
            mainWindow.UserInformation = new ServerExplorerCollection { ServerName = server.Sname, UserName = server.Uname, Password = server.Pwd, Type = ServerExplorerType.DashboardServer };
            try
            {
                int index = root.Servers.IndexOf(server);
                root.Servers.Remove(server);
                Server refreshed = AddNewUserInexplorer();
                // AddNewUserInexplorer appends the node; it goes back where the old one stood.
                if (root.Servers.Remove(refreshed))
                    root.Servers.Insert(Math.Min(index, root.Servers.Count), refreshed);
            }
            finally
            {
                mainWindow.UserInformation = previousUser;
            }
        }

        /// <summary>
        /// Refreshes one category of a dashboard server: its dashboards, data sources, widgets
        /// or files.
        /// </summary>
        private void RefreshDashboardCommandExecuted(object parameter)
        {
            Server category = parameter as Server;
            if (category == null)
                return;
            if (category.ServerNodeType == ServerNode.Files)
            {
                RefreshFiles(category.Sname, category.Uname, category.Pwd);
                return;
            }

            Server root = DashboardServers.First(i => i.ServerNodeType == ServerNode.DashboardServer);
            Server server = root.Servers.FirstOrDefault(i => i.Sname == category.Sname && i.Uname == category.Uname);
            if (server != null)
                RefreshDashboardServer(root, server);
        }

        /// <summary>
        /// Downloads a data source of a dashboard server and adds it to the designer.
        /// </summary>
        private void ImportServerDataSource(Server server)
        {
            var user = new UserManager(server.Sname, server.Uname, server.Pwd);
            ApiItemDetail item = (DashboardServerUtilities.GetItems(PublishType.Datasource, user).Result ?? new List<ApiItemDetail>()).FirstOrDefault(i => i.Name == server.Name);
            string filePath = Download(item, PublishType.Datasource, user, ".syds");
            if (filePath == null)
                return;
            List<DataSource> dataSources = new DashboardOrganizer(new DashboardSerializableParameters(), filePath).DeserializeAllDataSourceObjects().DataSources.ToList();
            DashboardCommandManagerInformation.SetCommand(new ImportDataSourceCommand(mainWindow.DashboardDesigner, dataSources, filePath));
            new DashboardCommandManagerInformation().Execute();
            DashboardCommandManagerInformation.EndTransaction();
        }

        /// <summary>
        /// Downloads a widget of a dashboard server and imports its widgets and data sources into
        /// the current dashboard.
        /// </summary>
        private void ImportServerWidget(Server server)
        {
            var user = new UserManager(server.Sname, server.Uname, server.Pwd);
            ItemDetail widget = (DashboardServerUtilities.GetWidgetDetails(user).Result ?? new List<ItemDetail>()).FirstOrDefault(i => i.Name == server.Name);
            if (widget == null)
                return;
            ItemResponse response = DashboardServerUtilities.DownloadItem(widget.Id, PublishType.Widget, user);
            if (response == null || response.FileContent == null)
            {
                CustomControls.AlertBox.Show(response != null ? response.StatusMessage : ResourceWrapper.CheckInternetConnection, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            FilePath = _environmentFolder + widget.Id + ".sydw";
            File.WriteAllBytes(FilePath, response.FileContent);
            LayoutCollection.Clear();
            dashboardItemOfSydw = null;
            WidgetCollection = null;
            ExtractMethod();
            if (WidgetCollection == null)
                return;
            // A dashboard package lists its widgets in its layouts, a widget file holds one, an
            // older package lists them in its settings.
            List<DashboardItem> items = isNewSydw ? (dashboardItemOfSydw != null ? new List<DashboardItem> { dashboardItemOfSydw } : new List<DashboardItem>())
                : isOldSydx ? SelectedLayout.Layout.ToList()
                : LayoutCollection.SelectMany(i => i.Layout).ToList();
            ImportWidgetCollection(items, DataSources, mainWindow.DashboardDesigner, isOldSydx, isNewSydw);
        }

        /// <summary>
        /// Downloads a file of a dashboard server and opens the data source wizard, where the
        /// file is chosen among the server's files.
        /// </summary>
        private void ImportServerFile(Server server)
        {
            var user = new UserManager(server.Sname, server.Uname, server.Pwd);
            ApiItemDetail item = (DashboardServerUtilities.GetFileItems(ItemType.File, user).Result ?? new List<ApiItemDetail>()).FirstOrDefault(i => i.Id == server.FileId);
            if (Download(item, PublishType.File, user, null) != null)
                mainWindow.DashboardDesigner.CreateNewDataSource(this, null);
        }

        /// <summary>
        /// Opens the data source wizard for a connection of a data integration platform server.
        /// </summary>
        private void CreateDataSourceCommandExecuted(object parameter)
        {
            mainWindow.DashboardDesigner.CreateNewDataSource(this, null);
        }

        private string Download(ApiItemDetail item, PublishType publishType, UserManager user, string extension)
        {
            if (item == null)
                return null;
            ItemResponse response = DashboardServerUtilities.DownloadItem(item.Id, publishType, user);
            if (response == null || response.FileContent == null)
            {
                CustomControls.AlertBox.Show(response != null ? response.StatusMessage : ResourceWrapper.CheckInternetConnection, MessageBoxButton.OK, MessageBoxImage.Error);
                return null;
            }

            string filePath = _environmentFolder + item.Id + (extension ?? (string.IsNullOrEmpty(item.Extension) ? Path.GetExtension(item.Name) : item.Extension));
            File.WriteAllBytes(filePath, response.FileContent);
            return filePath;
        }
    }
}
