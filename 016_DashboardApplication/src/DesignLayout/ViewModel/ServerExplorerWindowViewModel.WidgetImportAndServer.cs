/*
 * Imports selected widgets from an unpacked dashboard package into a designer, saves server
 * explorer credentials to disk, and fetches a data-source listing from a data integration server
 * over HTTP. ExtractMethod unpacks the file at FilePath into the ImportedWidgets folder, copies
 * its custom widget folders, and fills WidgetCollection and DataSources according to which of
 * three package layouts it finds. It also sets extractedPackage, isNewSydw and isOldSydx, which
 * ImportWidgetCollection later passes to DeserializeLayout, so extraction has to run before
 * import. ImportWidgetCollection renames each item and its data source through
 * UpdateImportedReport, which returns its results through the UpdatedDashboardItem and
 * UpdatedDataSource properties. Server is a bindable holder that raises change notifications, and
 * Connection maps camel-case JSON fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardDesigner.Security.Model;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Xml.Serialization;
using System.Text;
using System.Security.Cryptography;
using DashboardApplication.ViewModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using DataSource = Syncfusion.Dashboard.Base.Serialization.DataSource;

namespace DashboardApplication.DesignLayout.ViewModel
{
    public partial class ServerExplorerWindowViewModel : ViewModelBase
    {
        #region Methods

        /// <summary>
        /// Brings a set of imported items into the designer. Each item is renamed if it clashes
        /// with an open widget, and its data source is renamed if it clashes with a registered one.
        /// The distinct data sources are then loaded from the ImportedWidgets folder and the layout
        /// is deserialized. Items find their data source by name: _originalDataSourceNames is built
        /// in the same order as _dataSources, so an index found in one is valid in the other. If
        /// two data sources share a name, IndexOf returns the first.
        /// </summary>
        private void ImportWidgetCollection(
            List<DashboardItem> _dashboardItems,
            List<DataSource> _dataSources,
            DashboardDesigner _designer, bool _isOldSydx, bool _isNewSydw)
        {

            List<DataSource> _overAllDataSources = new List<DataSource>();
            List<DashboardItem> _dashboardCollection = new List<DashboardItem>();
            List<string> _originalDataSourceNames = _dataSources != null ? _dataSources.Select(i => i.Name).ToList() : new List<string>();
            foreach (var item in _dashboardItems)
            {
                string reportName = string.Empty;
                string updatedDatasourceName = string.Empty;
                // Every imported item gets a fresh Id, so importing the same widget twice yields
                // two distinct items.
                item.Id = Guid.NewGuid();
                // A name that is absent from the list, or a null name, gives -1, which leaves
                // currentDataSource null and sends the item down the no-data-source path below.
                int dataSourceIndex = _originalDataSourceNames.IndexOf(item.DataSource);
                DataSource currentDataSource = dataSourceIndex >= 0 ? _dataSources[dataSourceIndex] : null;

                // A name is generated only when some open designer already has a widget with this
                // name. The generated name is based on the widget type, or on WidgetName for
                // custom widgets. Otherwise reportName stays empty and the item keeps its own
                // name.
                if (mainWindow.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.WidgetCollection.Keys.Contains(item.Name)))
                {
                    reportName = _designer.GetDashboardItemName(item.WidgetType.ToString().Equals("CustomWidget")
                        ? item.WidgetName.ToString()
                        : item.WidgetType.ToString());
                }

                // Images, labels and items without a matched data source are imported with an
                // empty data source name and a null data source, so UpdatedDataSource is null and
                // nothing is added to _overAllDataSources.
                if (item is ImageItem || item is LabelItem || currentDataSource == null)
                {
                    UpdateImportedReport(string.Empty, !string.IsNullOrEmpty(reportName) ? reportName : item.Name, null, item);
                }
                else
                {
                    // A registered data source with the same name triggers a unique name with the
                    // "_Imported" suffix. If a registered entry also shares the Id, the Id is
                    // replaced as well, although UpdateImportedReport assigns a new Id in every
                    // case.
                    if (DataSourceWizardViewModel.RdbDictionary != null && DataSourceWizardViewModel.RdbDictionary.Keys.Contains(currentDataSource.Name))
                    {
                        updatedDatasourceName = _designer.MainWindow.ViewModel.UpdateDuplicateDataSourceName(
                            currentDataSource.Name, "_Imported");
                        if (DataSourceWizardViewModel.RdbDictionary.Values.Any(i => i.DataSourceId == currentDataSource.Id))
                        {
                            currentDataSource.Id = Guid.NewGuid();
                        }
                    }

                    // Reconciles the imported data source's user filter names against the main
                    // window's filters before the item is updated.
                    if (mainWindow.UserFilters != null && !Equals(currentDataSource.UserFilters, null))
                    {
                        mainWindow.ViewModel.UpdateUserFilterName(mainWindow.UserFilters, currentDataSource.UserFilters);
                    }

                    UpdateImportedReport(!string.IsNullOrEmpty(updatedDatasourceName) ? updatedDatasourceName : currentDataSource.Name,
                        !string.IsNullOrEmpty(reportName) ? reportName : item.Name, currentDataSource, item);
                }
                // Reads the properties that UpdateImportedReport set in the branch above, so these
                // lines must stay directly after that call. _dashboardNames is a field and is not
                // cleared here, so it keeps growing across imports.
                _dashboardNames.Add(UpdatedDashboardItem.Name);
                _dashboardCollection.Add(UpdatedDashboardItem);

                // Several items can point at the same DataSource object. The name check keeps one
                // entry per name, and the first data source seen under a name wins.
                if (!Equals(UpdatedDataSource, null) && _overAllDataSources.All(i => i.Name != UpdatedDataSource.Name))
                {
                    _overAllDataSources.Add(UpdatedDataSource);
                }
            }

            // The data sources are loaded before DeserializeLayout runs, so the widgets can bind
            // to them. The path matches the folder ExtractMethod unpacks into.
            _designer.MainWindow.LoadDataSources(_overAllDataSources, true, true, _environmentFolder + "ImportedWidgets\\");
            _designer.MainWindow.dataSources = _overAllDataSources;
            if (_designer.MainWindow.OverAllDatasourceCollection == null)
            {
                _designer.MainWindow.OverAllDatasourceCollection = new List<DataSource>();
            }
            // Appends to the main window's running collection, creating it on first use, whereas
            // dataSources above is replaced outright.
            _designer.MainWindow.OverAllDatasourceCollection.AddRange(_overAllDataSources);
            _dataSources = _appliedDataSources;
            // After this line, _appliedDataSources holds only the data sources of this import.
            _appliedDataSources = _overAllDataSources;
            // IsImportedWidget stays true only while the layout is deserialized, and it is reset
            // to false further down.
            mainWindow.IsImportedWidget = true;
            if (mainWindow.DashboardDesignerCollection.Count != mainWindow.dashboardDisplayNames.Count)
            {
                mainWindow.isAlreadyOpened = true;
            }
            // Uses extractedPackage and the format flags that ExtractMethod produced.
            _designer.DeserializeLayout(_dashboardCollection, extractedPackage, _isOldSydx, _isNewSydw, true, false);

            if (!((Application.Current.MainWindow as MainWindow).IsActive)) (Application.Current.MainWindow as MainWindow).Activate();
            // When the active tab is a control designer, a missing DataSourceItem is filled with
            // the currently selected data source, and the property overlay is hidden.
            if (mainWindow.DesignerTab.SelectedItem is DesignerTabItem &&
                (mainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.Control)
            {
                ControlDesigner controlDesigner = (mainWindow.DesignerTab.SelectedItem as DesignerTabItem).Content as ControlDesigner;
                if (controlDesigner.DataSourceItem == null)
                {
                    controlDesigner.DataSourceItem = mainWindow.ViewModel.SelectedDataSource;
                }
                controlDesigner.PropertyOverlay.Visibility = Visibility.Collapsed;
            }
            mainWindow.IsImportedWidget = false;
             // Clears the old-format flag that the third branch of ExtractMethod sets.
             _designer.MainWindow.isOldSydxFile = false;
        }

        /// <summary>
        /// Applies the final names to an item and, when one is given, its data source. The data
        /// source also gets a fresh Id. Relational report entries whose ReportName equals the
        /// item's current name are renamed first, which only works because dashboardItem.Name is
        /// overwritten afterwards. For example, when item "Chart1" becomes "Chart2", report entries
        /// named "Chart1" become "Chart2" and other entries are unchanged. Results are exposed
        /// through UpdatedDashboardItem and UpdatedDataSource rather than a return value.
        /// UpdatedDataSource is null when dataSource is null.
        /// </summary>
        public void UpdateImportedReport(string newDataSourceName, string newWidgetName, DataSource dataSource, DashboardItem dashboardItem)
        {
            if (!Equals(dataSource, null))
            {
                dataSource.Name = newDataSourceName;
                dataSource.Id = Guid.NewGuid();
                dataSource.ConnectionProperties.RelationalReports.ForEach(report =>
                    { report.ReportName = report.ReportName == dashboardItem.Name ? newWidgetName : report.ReportName; });
            }
            dashboardItem.Name = newWidgetName;
            dashboardItem.ReportName = newWidgetName;
            dashboardItem.DataSource = newDataSourceName;
            // When widgets are imported on their own rather than as a whole dashboard, each item
            // is flagged IsNotInCanvas.
            if (!mainWindow.isImportDashboard)
            {
                dashboardItem.IsNotInCanvas = true;
            }
            UpdatedDashboardItem = dashboardItem;
            UpdatedDataSource = dataSource;
        }

        /// <summary>
        /// Unpacks the package at FilePath into the ImportedWidgets folder and builds the
        /// WidgetCollection the user picks from. If unpacking throws, the error is logged and
        /// alerted, and the method returns before extractedPackage or WidgetCollection is touched.
        /// The format is chosen in order. A Settings.xml at the top level selects the layout-file
        /// format. Otherwise, a .sydw extension with a DataSources folder selects the single-report
        /// format. Anything else is treated as the old DashboardSettings format.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        private void ExtractMethod()
        {
            SelectedLayouts = new DashboardLayout();
            string extension = Path.GetExtension(FilePath);
            string extractedFilePath = _environmentFolder + "ImportedWidgets\\";
            var extractedSerializableParameters = new DashboardSerializableParameters();
            try
            {
                (Application.Current.MainWindow as MainWindow).DashboardDesigner.ClearImportWidgetDirectory();
                extractedSerializableParameters = new DashboardOrganizer(extractedSerializableParameters, FilePath, extractedFilePath).DeserializeDashboardPackageObjects();
            }
            catch (Exception exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
                AlertBox.Show(ResourceWrapper.DashboardUnsupportedFileOpenMessage, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            extractedPackage = extractedSerializableParameters;
            // Runs before the format check, so custom widget folders are installed whatever the
            // format.
            CopyCustomWidgetFiles(extractedFilePath + "Custom Widgets\\");
            // Directory.GetFiles returns full paths, so the check compares against the folder path
            // joined with the file name.
            if (Directory.GetFiles(extractedFilePath).Contains(extractedFilePath + "Settings.xml"))
            {
                isNewSydw = false;
                isOldSydx = false;
                DataSources = new List<DataSource>();
                DataSources = extractedSerializableParameters.DataSources.ToList();
                string folder = extractedFilePath + "Dashboards\\";
                Collection<WidgetInformation> widgets = new Collection<WidgetInformation>();
                // Each file in Dashboards is read as a DashboardLayout and appended to
                // LayoutCollection. SelectedLayouts ends up as the last layout read. Widget names
                // are de-duplicated across files, so the first display name seen for a name is
                // kept. A file that fails to deserialize shows a warning and the loop moves on to
                // the next file.
                foreach (string file in Directory.GetFiles(folder))
                {
                    using (var filestream = new FileStream(file, FileMode.Open))
                    {
                        try
                        {
                            XmlSerializer xmlSerializer = new XmlSerializer(typeof(DashboardLayout));
                            DashboardLayout dashboardLayout = xmlSerializer.Deserialize(filestream) as DashboardLayout;
                            LayoutCollection.Add(dashboardLayout);
                            SelectedLayouts = dashboardLayout;
                            foreach (DashboardItem widget in dashboardLayout.Layout)
                            {
                                if (!widgets.Any(i => i.WidgetName.Equals(widget.Name)))
                                {
                                    widgets.Add(new WidgetInformation
                                    {
                                        WidgetName = widget.Name,
                                        WidgetDisplayName = widget.DisplayName,
                                        IsChecked = false
                                    });
                                }
                            }
                        }
                        catch
                        {
                            AlertBox.Show(ResourceWrapper.DashboardUnsupportedFileOpenMessage, MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                }

                WidgetCollection = widgets;

            }
            else if (extension == ".sydw" && Directory.GetDirectories(extractedFilePath).Contains(extractedFilePath + "DataSources"))
            {
                // Only the first report of a .sydw package is offered. Its item is kept in
                // dashboardItemOfSydw. An empty or null Reports list leaves WidgetCollection
                // empty.
                isNewSydw = true;
                isOldSydx = false;
                mainWindow.isOldSydxFile = false;
                DataSources = new List<DataSource>();
                Collection<WidgetInformation> widgets = new Collection<WidgetInformation>();
                DataSources = extractedSerializableParameters.DataSources.ToList();
                if(!Equals(extractedSerializableParameters.Reports,null) && extractedSerializableParameters.Reports.Count > 0 && !Equals(extractedSerializableParameters.Reports[0], null))
                {
                    Report report = extractedSerializableParameters.Reports[0];
                    dashboardItemOfSydw = report.DashboardItem;
                    widgets.Add(new WidgetInformation
                                    {
                                        WidgetName = report.DashboardItem.Name,
                                        WidgetDisplayName = report.DashboardItem.DisplayName,
                                        IsChecked = false
                                    });
                }
                WidgetCollection = widgets;
            }
            else
            {
                // In the old format the widgets come from the package's DashboardSettings, with
                // every layout item listed and no de-duplication. A failure while reading them,
                // such as null settings, shows a warning and leaves WidgetCollection as it was.
                isOldSydx = true;
                isNewSydw = false;
                mainWindow.isOldSydxFile = true;
                SelectedLayout = new DashboardSettings();
                DataSources = extractedSerializableParameters.DataSources.ToList();
                try
                {
                    DashboardSettings dashboardSettings = extractedSerializableParameters.DashboardSettings;
                    SelectedLayout = dashboardSettings;
                    Collection<WidgetInformation> widgets = new Collection<WidgetInformation>();
                    foreach (DashboardItem widget in dashboardSettings.Layout)
                    {
                        widgets.Add(new WidgetInformation
                        {
                            WidgetName = widget.Name,
                            WidgetDisplayName = widget.DisplayName,
                            IsChecked = false
                        });
                    }
                    WidgetCollection = widgets;
                }
                catch
                {
                    AlertBox.Show(ResourceWrapper.DashboardUnsupportedFileOpenMessage, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Copies every subfolder of the package's Custom Widgets folder to two places: the
        /// ProgramData custom widget folder and a per-instance Html folder under the user's
        /// application data, keyed by InstanceGuid. A target folder that already exists is deleted
        /// and recreated, so its contents end up matching the package exactly. A missing source
        /// folder does nothing.
        /// </summary>
        private static void CopyCustomWidgetFiles(string customWidgetFolfer)
        {
            if (Directory.Exists(customWidgetFolfer))
            {
                string customWidgetPath = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\";
                foreach (var dir in Directory.GetDirectories(customWidgetFolfer))
                {
                    // Strips the source prefix to leave the folder name. For example, "...\Custom
                    // Widgets\Gauge" becomes "Gauge", which is then appended to each destination
                    // root.
                    string directory = dir.Replace(customWidgetFolfer, "");
                    string destinationPath = customWidgetPath + directory;
                    string sourcePath = customWidgetFolfer + directory;

                    string exportPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\Html\\Custom Widgets\\";
                    if (!Directory.Exists(exportPath))
                    {
                        Directory.CreateDirectory(exportPath);
                    }

                    string exportFolderPath = exportPath + directory;

                    if (!Directory.Exists(customWidgetPath))
                    {
                        Directory.CreateDirectory(customWidgetPath);
                    }

                    if (Directory.Exists(destinationPath))
                    {
                        Directory.Delete(destinationPath,true);
                        Directory.CreateDirectory(destinationPath);
                    }
                    else
                    {
                        Directory.CreateDirectory(destinationPath);
                    }

                    FileAndDirectoryConstants.DirectoryCopy(sourcePath, destinationPath, true);

                    if (Directory.Exists(exportFolderPath))
                    {
                        Directory.Delete(exportFolderPath, true);
                        Directory.CreateDirectory(exportFolderPath);
                    }
                    else
                    {
                        Directory.CreateDirectory(exportFolderPath);
                    }

                    FileAndDirectoryConstants.DirectoryCopy(sourcePath, exportFolderPath, true);
                    (Application.Current.MainWindow as MainWindow).loadInstallationLocation(directory);
                }
            }
        }

        /// <summary>
        /// Saves the given server entries to Credentials.xml under the user's application data and
        /// overwrites any previous file. Each entry is copied into a new object first, so
        /// encrypting the user name and password does not alter the caller's objects. Only the
        /// server name, user name, password, type and authentication type are copied; other fields
        /// take their defaults. mainWindow.ServerExplorerCollection is replaced with the encrypted
        /// copies.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "ServerExplorer")]
        public void UpdateServerExplorerList(ObservableCollection<ServerExplorerCollection> user)
        {
            List<ServerExplorerCollection> list = new List<ServerExplorerCollection>();
            List<ServerExplorerCollection> servers = new List<ServerExplorerCollection>();
            string credentialsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting + "Credentials.xml";
            // The empty list is only used to supply the element type,
            // List<ServerExplorerCollection>, to the serializer.
            XmlSerializer xmlSerializer = new XmlSerializer(list.GetType());

            foreach (ServerExplorerCollection currentValue in user)
            {
                servers.Add(new ServerExplorerCollection { ServerName = currentValue.ServerName, UserName = currentValue.UserName, Password = currentValue.Password, Type = currentValue.Type, AuthenticationType = currentValue.AuthenticationType });
            }

            foreach (ServerExplorerCollection servercoll in servers)
            {
                servercoll.UserName = EncryptConnectionString(servercoll.UserName);
                servercoll.Password = EncryptConnectionString(servercoll.Password);
                servercoll.IsEncrypted = true;
            }
            mainWindow.ServerExplorerCollection = servers;
            using (var fileStream = new StreamWriter(credentialsFilePath))
            {
                xmlSerializer.Serialize(fileStream, mainWindow.ServerExplorerCollection);
            }
        }

        /// <summary>
        /// Runs the same copy, encrypt and write sequence as UpdateServerExplorerList. The file
        /// ends up holding exactly the entries passed in, so any entry absent from the collection
        /// is dropped from Credentials.xml.
        /// </summary>
        public void RemoveServerExplorerList(ObservableCollection<ServerExplorerCollection> user)
        {
            List<ServerExplorerCollection> list = new List<ServerExplorerCollection>();
            List<ServerExplorerCollection> servers = new List<ServerExplorerCollection>();
            string credentialsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting + "Credentials.xml";
            XmlSerializer xmlSerializer = new XmlSerializer(list.GetType());

            foreach (ServerExplorerCollection currentValue in user)
            {
                servers.Add(new ServerExplorerCollection { ServerName = currentValue.ServerName, UserName = currentValue.UserName, Password = currentValue.Password, Type = currentValue.Type, AuthenticationType = currentValue.AuthenticationType });
            }

            foreach (ServerExplorerCollection servercoll in servers)
            {
                servercoll.UserName = EncryptConnectionString(servercoll.UserName);
                servercoll.Password = EncryptConnectionString(servercoll.Password);
                servercoll.IsEncrypted = true;
            }
            mainWindow.ServerExplorerCollection = servers;
            using (var fileStream = new StreamWriter(credentialsFilePath))
            {
                xmlSerializer.Serialize(fileStream, mainWindow.ServerExplorerCollection);
            }
        }

        /// <summary>
        /// Encrypts text with DES and returns it as Base64. The key and IV bytes come from the
        /// ASCII encoding of the two literals. Null or empty input is returned unchanged, so an
        /// empty password stays empty even though the caller marks it IsEncrypted.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        static string EncryptConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                return connectionString;

            var provider = new DESCryptoServiceProvider();

            using (var memoryStream = new MemoryStream())
            {
                using (
                    var cryptoStream = new CryptoStream(memoryStream,
                        provider.CreateEncryptor(Encoding.ASCII.GetBytes("64BitKey"),
                            Encoding.ASCII.GetBytes("InitVector")), CryptoStreamMode.Write))
                using (var streamWriter = new StreamWriter(cryptoStream)) { streamWriter.Write(connectionString); }
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public string GetToken(string nifiBaseUrl, string username, string password)
        {
            string uri = nifiBaseUrl + "/dataintegration-api/access/token";
            HttpClientHandler clientHandler = new HttpClientHandler();
            // ServicePointManager.SecurityProtocol is process-wide, so this assignment affects
            // every later connection made through it, not only this request.
            ServicePointManager.SecurityProtocol =
                               SecurityProtocolType.Ssl3 |
                               SecurityProtocolType.Tls |
                               SecurityProtocolType.Tls11 |
                               SecurityProtocolType.Tls12;
            HttpClient client = new HttpClient(clientHandler);
            var message = new HttpRequestMessage(HttpMethod.Post, uri);
            message.Content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("username", username),
                new KeyValuePair<string, string>("password", password)
            });
            HttpResponseMessage response = client.SendAsync(message).Result;

            if (response.StatusCode == HttpStatusCode.Created)
            {
                return response.Content.ReadAsStringAsync().Result;
            }
            throw new WebException(response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Runs GetDataSource on a thread-pool task and waits for it, so the caller still blocks
        /// until the response arrives. Exceptions thrown inside surface wrapped in an
        /// AggregateException from Wait.
        /// </summary>
        public string GetDataSourceAsync(string nifiBaseUrl, string username, string password, DIPAuthenticationType authenticationType)
        {
            var task = System.Threading.Tasks.Task.Run(() => GetDataSource(nifiBaseUrl, username, password, authenticationType));
            task.Wait();
            return task.Result;
        }

        public string GetDataSource(string nifiBaseUrl, string username, string password, DIPAuthenticationType authenticationType)
        {
            string AccessToken = null;
            if (authenticationType != DIPAuthenticationType.NoAuthentication && !nifiBaseUrl.Contains("http://"))
            {
                AccessToken = GetToken(nifiBaseUrl, username, password);
            }
            string uri = nifiBaseUrl + "/dataintegration-api/syncfusion/getdatasource";
            HttpClientHandler clientHandler = new HttpClientHandler();
            ServicePointManager.SecurityProtocol =
                               SecurityProtocolType.Ssl3 |
                               SecurityProtocolType.Tls |
                               SecurityProtocolType.Tls11 |
                               SecurityProtocolType.Tls12;
            HttpClient client = new HttpClient(clientHandler);
            var message = new HttpRequestMessage(HttpMethod.Get, uri);
            if (authenticationType != DIPAuthenticationType.NoAuthentication && !nifiBaseUrl.Contains("http://"))
            {
                message.Headers.Add("Authorization", "Bearer " + AccessToken);
            }
            else
            {
                message.Headers.Add("Authorization", "Bearer ");
            }
            HttpResponseMessage response = client.SendAsync(message).Result;

            if (response.StatusCode == HttpStatusCode.OK)
            {
                return response.Content.ReadAsStringAsync().Result;
            }
            throw new WebException(response.Content.ReadAsStringAsync().Result);
        }
        #endregion
    }

    /// <summary>
    /// Bindable description of a server entry. Every setter stores the value and raises a
    /// property-change notification under the property's name, even when the value is unchanged.
    /// Servers holds a collection of Server instances, so entries can nest.
    /// </summary>
    public class Server : ViewModelBase
    {
        #region Public Properties
        /// <summary>
        /// Backing field for Name, which is notified under "Name".
        /// </summary>
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Obtains or sets the server address
        /// </summary>
        private string sname;
        public string Sname
        {
            get
            {
                return sname;
            }
            set
            {
                sname = value;
                OnPropertyChanged("Sname");
            }
        }

        /// <summary>
        /// Obtains or sets the user name of the server
        /// </summary>
        private string uname;
        public string Uname
        {
            get
            {
                return uname;
            }
            set
            {
                uname = value;
                OnPropertyChanged("Uname");
            }
        }

        /// <summary>
        /// Obtains or sets the password of the server
        /// </summary>
        private string pwd;
        public string Pwd
        {
            get
            {
                return pwd;
            }
            set
            {
                pwd = value;
                OnPropertyChanged("Pwd");
            }
        }

        /// <summary>
        /// Obtains or sets the process name of the server
        /// </summary>
        private string processName;
        public string ProcessName
        {
            get
            {
                return processName;
            }
            set
            {
                processName = value;
                OnPropertyChanged("ProcessName");
            }
        }

        /// <summary>
        /// Holds the same DIPAuthenticationType that GetDataSource uses to decide whether a token
        /// is requested.
        /// </summary>
        private DIPAuthenticationType authenticationType;
        public DIPAuthenticationType AuthenticationType
        {
            get
            {
                return authenticationType;
            }
            set
            {
                authenticationType = value;
                OnPropertyChanged("AuthenticationType");
            }
        }

        /// <summary>
        /// Obtains or sets the collection of the servers
        /// </summary>
        private ObservableCollection<Server> servers;
        public ObservableCollection<Server> Servers
        {
            get
            {
                return servers;
            }
            set
            {
                servers = value;
                OnPropertyChanged("Servers");
            }
        }

        /// <summary>
        /// Backing field for the node type, notified under "ServerNodeType".
        /// </summary>
        private ServerNode serverNodeType;
        public ServerNode ServerNodeType
        {
            get
            {
                return serverNodeType;
            }
            set
            {
                serverNodeType = value;
                OnPropertyChanged("ServerNodeType");
            }
        }

        /// <summary>
        /// Obtains or sets the File Id in Data Integration Server
        /// </summary>
        private Guid fileId;
        public Guid FileId
        {
            get
            {
                return fileId;
            }
            set
            {
                fileId = value;
                OnPropertyChanged("FileId");
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Intializes a new instance of the <see cref="Server"/> class
        /// </summary>
        public Server()
        {

        }
        #endregion
    }

    /// <summary>
    /// JSON shape of a connection. JsonProperty maps each member to a camel-case field name.
    /// PortNumber and HiveType are nullable, so missing or null JSON values come back as null
    /// rather than 0.
    /// </summary>
    public class Connection
    {
        [JsonProperty(PropertyName = "connectionId")]
        public string ConnectionId { get; set; }

        [JsonProperty(PropertyName = "connectionName")]
        public string ConnectionName { get; set; }

        [JsonProperty(PropertyName = "connectionType")]
        public string ConnectionType { get; set; }

        [JsonProperty(PropertyName = "serverName")]
        public string ServerName { get; set; }

        [JsonProperty(PropertyName = "authenticationType")]
        public string AuthenticationType { get; set; }

        [JsonProperty(PropertyName = "userName")]
        public string UserName { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        [JsonProperty(PropertyName = "database")]
        public string Database { get; set; }

        [JsonProperty(PropertyName = "portNumber")]
        public int? PortNumber { get; set; }

        [JsonProperty(PropertyName = "service")]
        public string Service { get; set; }

        [JsonProperty(PropertyName = "hiveType")]
        public int? HiveType { get; set; }

        [JsonProperty(PropertyName = "filePath")]
        public string FilePath { get; set; }

        [JsonProperty(PropertyName = "accountName")]
        public string AccountName { get; set; }

        [JsonProperty(PropertyName = "accountKey")]
        public string AccountKey { get; set; }

        [JsonProperty(PropertyName = "processorId")]
        public string ProcessorId { get; set; }

        [JsonProperty(PropertyName = "processorName")]
        public string ProcessorName { get; set; }

        [JsonProperty(PropertyName = "tableName")]
        public string TableName { get; set; }

        [JsonProperty(PropertyName = "connectionUrl")]
        public string ConnectionUrl { get; set; }

        /// <summary>
        /// The last three members have no JsonProperty, so Json.NET serializes them under their C#
        /// member names.
        /// </summary>
        public bool IsDashboardServer { get; set; }

        public string ServerFileName { get; set; }

        public Guid FileId { get; set; }
    }
}
