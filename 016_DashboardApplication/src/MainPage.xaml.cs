/*
 * Loads a saved dashboard settings object into the designer and keeps the lists of recent reports,
 * data sources, custom widgets and servers that are stored as XML. LoadReportFromStream runs in
 * stages. A synchronous dispatcher call makes sure a current report and tab exist. Data sources
 * and user filters are then loaded on the calling thread. Two more dispatcher calls apply the
 * background, then the layout, title and settings. The recent-report menu built by
 * RefreshRecentReportList routes clicks to currentReport_Click, which clears all open designer
 * state before loading the chosen report from disk or the server. FailedFilePath carries a
 * user-chosen replacement path from one failed load into the next one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;


#region DashboardWindow
namespace DashboardApplication
{
    public partial class MainWindow : IDisposable
    {
        #region Methods
        /// <summary>
        /// Does nothing unless both the stream and the settings object are non-null. The stream is
        /// disposed on success and on every handled failure except a thread abort. The cancellation
        /// token reaches DeserializeLayout only; data sources are loaded with a default token.
        /// </summary>
        public void LoadReportFromStream(Stream xmlStream, string fileName, DashboardSettings xmlSettingsObj, System.Threading.CancellationToken token)
        {
            if (xmlStream != null && xmlSettingsObj != null)
            {
                // Add new dashboard to dashboard panel.
                int indexdashboardnameWindows = fileName.LastIndexOf(@"\", StringComparison.Ordinal);
                // Example: "C:\d\Sales.v2.sydx" gives "\Sales.v2.sydx", then "\Sales.v2" after the
                // extension is removed, then "Sales.v2" without the backslash, and "Sales" after
                // splitting on '.'.
                string dashboarName = fileName.Substring(indexdashboardnameWindows).Replace(".sydb", "").Replace(".sydx", "").Replace(@"\", "").Split('.')[0];
                // Lowercased so the later ".sydw" comparison matches regardless of case.
                string extension = System.IO.Path.GetExtension(fileName).ToLower();

                // Dispatcher.Invoke blocks until this runs. An existing current report is reused
                // as is, so a new report and tab are only created when none is open.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new Action(() =>
                {
                    if (this.DashboardDesigner.CurrentDashboardReport == null)
                    {
                        this.DashboardDesigner.CurrentDashboardReport = new DashboardReport()
                        {
                            DashboardName = dashboarName
                        };

                        var newItem = new CustomControls.DesignerTabItem();
                        newItem.Dashboard = this.DashboardDesigner.CurrentDashboardReport;
                        DesignerTab.Items.Add(newItem);
                        DesignerTab.SelectedItem = newItem;
                        newItem.TabItemClosed += DashboardDesigner.tabItem_TabItemClosed;
                    }
                }));
                try
                {
                    // Only the first data source takes the replacement path. FailedFilePath is
                    // cleared right after, so it applies to a single load.
                    if (xmlSettingsObj.DataSources.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(FailedFilePath))
                        {
                            xmlSettingsObj.DataSources[0].ConnectionProperties.ConnectionString = string.Format(CultureInfo.InvariantCulture, "FilePath = {0}", FailedFilePath);
                            FailedFilePath = null;
                        }
                        LoadDataSources(xmlSettingsObj.DataSources, false, false, null, default(System.Threading.CancellationToken));
                    }

                    this.DashboardDesigner.MasterSlaveFilterActions = xmlSettingsObj.MasterSlaveFilterActions;

                    // _dataSourceNamesList maps stored data source names to the names used after
                    // loading. Each filter whose name is a key is rewritten to the mapped value;
                    // filters with unmapped names keep theirs.
                    if (_dataSourceNamesList != null)
                    {
                        foreach (var userfilter in xmlSettingsObj.UserFilters)
                        {
                            if (_dataSourceNamesList.ContainsKey(userfilter.DataSource))
                            {
                                userfilter.DataSource =
                               _dataSourceNamesList.FirstOrDefault(i => i.Key.Equals(userfilter.DataSource)).Value;
                            }
                        }
                    }

                    // Adds the result of each filter's Clone() rather than the filter object read
                    // from the file.
                    xmlSettingsObj.UserFilters.ForEach(delegate (UserFilter uf) { UserFilters.Add(uf.Clone() as UserFilter); });
                }
                catch (DirectoryNotFoundException exception3)
                {

                    // The dialog offers the first data source's connection string as the old path.
                    // If the user confirms a new one, it is stored in FailedFilePath, and the next
                    // call writes it in as "FilePath = …". This call still returns without
                    // loading.
                    ExceptionLog.WriteExceptionLog(exception3, null);
                    xmlStream.Dispose();
                    DashboardApplication.CustomControls.CustomAlertBox child = new DashboardApplication.CustomControls.CustomAlertBox
                    {
                        Message = exception3.Message,

                        OldFilePath = (xmlSettingsObj.DataSources[0] as DataSource).ConnectionProperties.ConnectionString,
                        Owner = this
                    };

                    if (child.ShowDialog().Value)
                    {
                        FailedFilePath = child.FilePath;
                    }
                    return;
                }
                catch (FileNotFoundException exception)
                {
                    ExceptionLog.WriteExceptionLog(exception, null);
                    xmlStream.Dispose();
                    DashboardApplication.CustomControls.AlertBox.Show(exception, GetExceptionMessage(exception), MessageBoxImage.Error);
                    return;
                }
                catch (ThreadAbortException)
                {
                    // Resets the old-format flag and the package name to the untitled default. The
                    // stream is left undisposed here, and the runtime raises ThreadAbortException
                    // again when this block ends.
                    isOldSydxFile = false;
                    PackageName = DashboardApplication.Localization.ResourceWrapper.DashboardDesignerUntitledDashboard;
                    return;
                }
                catch (Exception exception4)
                {
                    xmlStream.Dispose();
                    DashboardApplication.CustomControls.AlertBox.Show(exception4, GetExceptionMessage(exception4), MessageBoxImage.Error);
                    ExceptionLog.WriteExceptionLog(exception4, null);
                    return;
                }

                // Applies the background at Background priority, after the data sources above have
                // been loaded.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    this.DashboardDesigner.CurrentDashboardReport.FilePath = OverAllFilePath;
                    if (xmlSettingsObj.DesignerBackground != null)
                    {
                        // A value containing '#' is read as a color string such as "#FF336699".
                        // Anything else is taken as an image file name.
                        if (xmlSettingsObj.DesignerBackground.Contains('#'))
                        {
                            this.DashboardDesigner.DesignPanel.DesignerBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(xmlSettingsObj.DesignerBackground));
                        }
                        else
                        {
                            string imagePath = EnvironmentFolder + "TempDir\\";
                            try
                            {
                                BitmapImage backgroundImage = new BitmapImage();
                                backgroundImage.BeginInit();
                                // OnLoad reads the whole image at EndInit, so the file is not held
                                // open afterward.
                                backgroundImage.CacheOption = BitmapCacheOption.OnLoad;
                                // A null _isDashboardReportOpened counts as false. In that case
                                // the file name is resolved under EnvironmentFolder + "TempDir\",
                                // and when it is true the stored value is used as the path itself.
                                string backgroundPath = _isDashboardReportOpened ?? false ? xmlSettingsObj.DesignerBackground : imagePath + xmlSettingsObj.DesignerBackground;
                                backgroundImage.UriSource = new System.Uri(backgroundPath, UriKind.RelativeOrAbsolute);
                                backgroundImage.EndInit();

                                ImageBrush backgroundBrush = new ImageBrush(backgroundImage);
                                backgroundBrush.Opacity = xmlSettingsObj.BackgroundImageOpacity;
                                this.DashboardDesigner.DesignPanel.DesignerBackground = backgroundBrush;
                            }
                            catch (Exception exception2)
                            {
                                // An unreadable image is only logged; the designer keeps its
                                // previous background.
                                ExceptionLog.WriteExceptionLog(exception2, null);
                            }
                        }
                    }
                }));
                // The layout stage. Because each Invoke is synchronous, it always follows the
                // background stage.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new Action(() =>
                {
                    // Skips all remaining layout work if the stream can no longer be read.
                    if (!xmlStream.CanRead)
                    {
                        return;
                    }
                    if (xmlSettingsObj.CanvasLayout != null)
                    {
                        // The flag is set before CanvasLayout is assigned from the file. The
                        // default branch assigns DesktopFreeform without setting it.
                        this.DashboardDesigner.DesignCanvas.FromDeserializedLayoutChange = true;
                        // Enum.Parse is case-sensitive and needs the stored string to match a
                        // CanvasLayout member name exactly.
                        this.DashboardDesigner.DesignCanvas.CanvasLayout = (DashboardApplication.DesignLayout.CanvasLayout)Enum.Parse(typeof(DashboardApplication.DesignLayout.CanvasLayout), xmlSettingsObj.CanvasLayout);
                    }
                    else
                    {
                        this.DashboardDesigner.DesignCanvas.CanvasLayout = DashboardApplication.DesignLayout.CanvasLayout.DesktopFreeform;
                    }
                    this.DashboardDesigner.CurrentDashboardReport.Culture = xmlSettingsObj.Culture;
                    LoadSlider(xmlSettingsObj.SliderValues);
                    // Height per saved row is 55 when FreeformSize is 0 and 110 otherwise. For
                    // example, 8 rows give 440 or 880.
                    this.DashboardDesigner.DesignCanvas.DeserializedHeight = (xmlSettingsObj.RowCount) * (this.DashboardDesigner.DesignCanvas.FreeformSize == 0 ? 55 : (110));


                    // The grid is always set to 12 rows by 24 columns; the saved RowCount only
                    // affects the height above.
                    this.DashboardDesigner.DesignCanvas.RowCount = 12;
                    this.DashboardDesigner.DesignCanvas.ColumnCount = 24;

                    // With no saved title, the file-derived name becomes the title. ".sydw" files
                    // skip the first assignment, but the assignments after the lookup set it for
                    // every extension.
                    if (string.IsNullOrEmpty(xmlSettingsObj.TitleProperties.Title))
                    {
                        if (!extension.Equals(".sydw"))
                        {
                            this.DashboardDesigner.DesignPanel.DashboardTitle = dashboarName;
                            this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName = dashboarName;
                        }

                        // When the derived name is empty, the name comes from a checked recent
                        // entry whose path equals fileName. If several match, ForEach leaves the
                        // last one.
                        if (string.IsNullOrEmpty(dashboarName) && RecentDashboardList != null && RecentDashboardList.Count > 0)
                        {
                            RecentDashboardList.ForEach(delegate (ChildWindows.ViewModel.RecentDashboard i) { if (i.IsChecked && i.DashboardPath == fileName) { dashboarName = i.DashboardName; } });
                        }
                        this.DashboardDesigner.DesignPanel.DashboardTitle = dashboarName;
                        this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName = dashboarName;
                    }
                    else
                    {
                        this.DashboardDesigner.DesignPanel.DashboardTitle = xmlSettingsObj.TitleProperties.Title;
                        this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName = xmlSettingsObj.TitleProperties.Title;
                    }
                    this.DashboardDesigner.DesignPanel.DashboardDescription = xmlSettingsObj.TitleProperties.Description;
                    // Copies comment, export and global-filter flags into the report's settings
                    // model.
                    DeserializeDashboardDataSettings(this.DashboardDesigner, xmlSettingsObj.TitleProperties, xmlSettingsObj.DashboardProperties);
                    // The new instance is replaced at once, so the property ends up holding the
                    // object read from the file.
                    this.ViewModel.AutoRefreshSetting = new AutoRefreshSetting();
                    this.ViewModel.AutoRefreshSetting = xmlSettingsObj.RefreshSetting;
                    this.ViewModel.PublishProperties = new PublishProperties();
                    this.ViewModel.PublishProperties = xmlSettingsObj.PublishProperties;

                    // Rebuilds the widgets from the saved layout. isOldSydxFile selects old-format
                    // handling, and the caller's token is passed on.
                    this.DashboardDesigner.DeserializeLayout(xmlSettingsObj.Layout,
                        this.isOldSydxFile, false, false, false, token);
                    // Both calls go through static DesignPanel members, so they affect the panel
                    // type as a whole, not just this report.
                    DashboardApplication.DesignLayout.DesignPanel.RefreshToolBox();
                    DashboardApplication.DesignLayout.DesignPanel.IsDeserializedReportDesignPanel = true;
                }));

                // Success path. The stream is disposed only after all three dispatcher stages have
                // finished, since each Invoke blocks.
                xmlStream.Dispose();
            }
        }
        /// <summary>
        /// Reuses the report's existing settings model or creates one with a null argument, copies
        /// the flags onto it and assigns it back. The panel's EnableComment is set on
        /// this.DashboardDesigner, not on the designer passed in.
        /// </summary>
        private void DeserializeDashboardDataSettings(DashboardDesigner dashboardDesigner, DashboardItemHeaderSettings titleProperties, Syncfusion.Dashboard.Serialization.Serialization.Dashboard.DashboardSettingProperties dashboardProperties)
        {
            this.DashboardDesigner.DesignPanel.EnableComment = titleProperties.EnableComment;
            DashboardApplication.ChildWindows.Model.DashboardSettingModel dashboardSetting = dashboardDesigner.CurrentDashboardReport.DashboardSettings;
            if (dashboardSetting == null)
                dashboardSetting = new ChildWindows.Model.DashboardSettingModel(null);

            dashboardSetting.EnableComment = titleProperties.EnableComment;
            dashboardSetting.EnableExcelExport = dashboardProperties.ExportFormats.ExcelExport;
            dashboardSetting.EnableImageExport = dashboardProperties.ExportFormats.ImageExport;
            dashboardSetting.EnablePdfExport = dashboardProperties.ExportFormats.PdfExport;
            dashboardSetting.IgnoreGlobalFilter = dashboardProperties.IgnoreGlobalFilter;
            dashboardDesigner.CurrentDashboardReport.DashboardSettings = dashboardSetting;
        }

        /// <summary>
        /// Backed by the dependency property RecentReportListProperty, so it is read and written
        /// through GetValue and SetValue.
        /// </summary>
        internal List<RecentReport> RecentReportList
        {
            get { return (List<RecentReport>)GetValue(RecentReportListProperty); }
            set { SetValue(RecentReportListProperty, value); }
        }
        internal List<ChildWindows.UserControls.ViewModel.DataCollection> RecentDataSourceList
        {
            get { return _recentDataSourceList; }
            set { _recentDataSourceList = value; }
        }

        internal List<ChildWindows.ViewModel.RecentDashboard> RecentDashboardList
        {
            get { return _recentDashboardList; }
            set { _recentDashboardList = value; }
        }

        // Get RecentReportList
        private void getRecentReportList()
        {
            // Reads from the application-data folder plus the DashboardDesigner constant. When the
            // file is missing, RecentReportList keeps its current value.
            string recentReportPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.DashboardDesigner + "RecentReportPath.xml";
            List<RecentReport> reportInformationList = new List<RecentReport>();
            XmlSerializer serializer = new XmlSerializer(reportInformationList.GetType());
            if (File.Exists(recentReportPath))
            {
                using (FileStream stream = new FileStream(recentReportPath, FileMode.Open))
                {
                    // The 'as' cast yields null if the XML does not deserialize to a
                    // List<RecentReport>; the empty check below then disables the menu.
                    reportInformationList = serializer.Deserialize(stream) as List<RecentReport>;
                }
                RecentReportList = reportInformationList;
            }
            // The Recent Reports menu is disabled when the list is null or empty, whether or not
            // the file existed.
            if (RecentReportList == null || RecentReportList.Count == 0)
            {
                RecentReportMenuItem.IsEnabled = false;
            }
        }

        // Get RecentDataSources List
        private void getRecentDataSourcesList()
        {
            // Same pattern for recent data sources: the property is replaced only when the XML
            // file exists.
            string recentDataSourcePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDataSources + "RecentDataSources.xml";
            List<ChildWindows.UserControls.ViewModel.DataCollection> dataSourceList = new List<ChildWindows.UserControls.ViewModel.DataCollection>();
            XmlSerializer serializer = new XmlSerializer(dataSourceList.GetType());
            if (File.Exists(recentDataSourcePath))
            {
                using (FileStream stream = new FileStream(recentDataSourcePath, FileMode.Open))
                {
                    dataSourceList = serializer.Deserialize(stream) as List<ChildWindows.UserControls.ViewModel.DataCollection>;
                }
                RecentDataSourceList = dataSourceList;
            }
        }

        private void getRecentCustomWidgetList()
        {
            // Custom widgets are read from the ProgramData custom-widgets constant plus a fixed
            // subfolder, not from the per-user application-data folder.
            string customWidgetPath = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\CustomWidgets.xml";
            List<ChildWindows.ViewModel.CustomWidgetDataCollection> customWidgetDatasource = new List<ChildWindows.ViewModel.CustomWidgetDataCollection>();
            XmlSerializer serializer = new XmlSerializer(customWidgetDatasource.GetType());
            if (File.Exists(customWidgetPath))
            {
                using (FileStream stream = new FileStream(customWidgetPath, FileMode.Open))
                {
                    customWidgetDatasource = serializer.Deserialize(stream) as List<ChildWindows.ViewModel.CustomWidgetDataCollection>;
                }
                RecentCustomWidgetDataCollection = customWidgetDatasource;
            }
        }

        // Get Server Explorer List
        public void getRecentServerExplorerList()
        {
            // Stored credentials are decrypted only for entries marked IsEncrypted, with the key the
            // server explorer saves them under (LogOnSerializer's). Each entry is
            // then copied into DashboardServerInformation as a new object, so the two lists do not
            // share instances.
            string credentialsPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting + "Credentials.xml";
            List<DashboardApplication.DesignLayout.ViewModel.ServerExplorerCollection> objVal = new List<DashboardApplication.DesignLayout.ViewModel.ServerExplorerCollection>();
            XmlSerializer serializer = new XmlSerializer(objVal.GetType());
            if (File.Exists(credentialsPath))
            {
                using (FileStream stream = new FileStream(credentialsPath, FileMode.Open))
                {
                    objVal = serializer.Deserialize(stream) as List<DashboardApplication.DesignLayout.ViewModel.ServerExplorerCollection>;
                }
                foreach (var serverItem in objVal)
                {
                    serverItem.UserName = serverItem.IsEncrypted ? Serialization.LogOnSerializer.DecryptConnectionString(serverItem.UserName) : serverItem.UserName;
                    serverItem.Password = serverItem.IsEncrypted ? Serialization.LogOnSerializer.DecryptConnectionString(serverItem.Password) : serverItem.Password;
                }
                // ServerExplorerCollection holds the deserialized objects with their decrypted
                // credentials. DashboardServerInformation is appended to and never cleared, so
                // every call adds one new entry per server, copying only ServerName, UserName,
                // Password, Type and AuthenticationType.
                ServerExplorerCollection = objVal;
                foreach (var server in ServerExplorerCollection)
                {
                    DashboardServerInformation.Add(new DashboardApplication.DesignLayout.ViewModel.ServerExplorerCollection() { ServerName = server.ServerName, UserName = server.UserName, Password = server.Password, Type = server.Type, AuthenticationType = server.AuthenticationType });
                }
            }
        }

        // Load Imported File
        public void LoadFile()
        {
            // Convert.ToString turns a missing property into an empty string, so nothing happens
            // without a start-up argument. Only an exact, case-sensitive ".syds" extension is
            // imported.
            if (!string.IsNullOrEmpty(Convert.ToString(Application.Current.Properties["ArgumentFileName"], CultureInfo.InvariantCulture)))
            {
                string filePath = Convert.ToString(Application.Current.Properties["ArgumentFileName"], CultureInfo.InvariantCulture);
                if (System.IO.Path.GetExtension(filePath).Equals(".syds"))
                {
                    // Imports DataSource
                    var container = this.DesignerTab.ControlsContainer.DataSourceContainer;
                    if (container.ToolTipAdorner != null)
                        container.ToolTipAdorner.Hide();

                    var deserializableParameters = new DashboardSerializableParameters();
                    // DashboardOrganizer reads the package at filePath and returns the parameters
                    // with its DataSources filled.
                    deserializableParameters = new DashboardOrganizer(deserializableParameters, filePath).DeserializeDashboardPackageObjects();
                    List<DataSource> xmlElementObj = new List<DataSource>();
                    DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.DisposeDictionary();
                    xmlElementObj = deserializableParameters.DataSources.ToList();
                    // Blocks until the import runs at Background priority. The command is
                    // registered with SetCommand, command.Execute() runs, and EndTransaction
                    // closes it. The argument is then cleared so a later call does not import the
                    // same file again.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        DashboardApplication.Model.DashboardCommandManager.DashboardCommandManagerInformation.SetCommand(new DashboardApplication.Model.DashboardCommandManager.ImportDataSourceCommand(this.DashboardDesigner, xmlElementObj.ToList(), null, default(System.Threading.CancellationToken)));
                        command.Execute();
                        DashboardApplication.Model.DashboardCommandManager.DashboardCommandManagerInformation.EndTransaction();
                        Application.Current.Properties["ArgumentFileName"] = string.Empty;
                    }), DispatcherPriority.Background);
                }
            }
        }

        /// <summary>
        /// RecentReportList must be non-null. Entries whose file no longer exists get no menu item,
        /// and entries with a null ReportName are skipped as well.
        /// </summary>
        internal void RefreshRecentReportList()
        {
            int reportIndex = 1;
            ObservableCollection<MenuItem> recentReportItems = new ObservableCollection<MenuItem>();
            foreach (RecentReport recentReport in RecentReportList)
            {
                if (File.Exists(recentReport.ReportPath))
                {
                    // Only the first existing entry is extracted: reportIndex becomes 2 after it,
                    // so later entries only produce menu items.
                    if (reportIndex == 1)
                    {
                        string reportPath = recentReport.ReportPath;
                        // The folder name is the file name before its first '.', followed by a
                        // 17-digit timestamp. For example, "C:\r\Sales.sydx" gives "Sales" plus
                        // the digits. Each call gets a fresh folder, because ExtractToDirectory
                        // throws an IOException when a target file already exists.
                        string dashboardFolderName = recentReport.ReportPath.Split('\\').Last().Split('.')[0] + DateTime.Now.ToString("yyyyMMddHHmmssfff");
                        ImportedDashboard = DashboardsFolder + dashboardFolderName + "\\";
                        if (!Directory.Exists(DashboardsFolder))
                        {
                            Directory.CreateDirectory(DashboardsFolder);
                        }
                        if (!Directory.Exists(ImportedDashboard))
                        {
                            Directory.CreateDirectory(ImportedDashboard);
                        }
                        // Falls back to the file-derived name when PackageName is empty or still
                        // the untitled default.
                        string dashboardName = string.IsNullOrEmpty(PackageName) || PackageName.Equals(DashboardApplication.Localization.ResourceWrapper.DashboardDesignerUntitledDashboard) ? recentReport.ReportPath.Split('\\').Last().Split('.')[0] : PackageName;
                        string extractPath = ImportedDashboard;
                        ZipFile.ExtractToDirectory(reportPath, extractPath);
                        UpdateRecentDashboardList(dashboardName, ImportedDashboard);
                        reportIndex++;
                    }
                    MenuItem reportMenuItem = new MenuItem();
                    if (recentReport.ReportName != null)
                    {
                        // WPF reads a single underscore in a menu header as an access-key marker,
                        // so underscores are doubled: "q1_sales" becomes "q1__sales.sydx" and
                        // shows as "q1_sales.sydx".
                        reportMenuItem.Header = recentReport.ReportName.Replace("_", "__") + ".sydx";
                        if (recentReport.ReportPath != null)
                        {
                            // Reports stored inside this instance's App_ folder show their saved
                            // ToolTip; any other report shows its full path.
                            reportMenuItem.ToolTip = recentReport.ReportPath.Contains(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + InstanceGuid + "\\") ? recentReport.ToolTip : recentReport.ReportPath;
                        }
                        // The path in Tag is what currentReport_Click matches against
                        // RecentReportList.
                        reportMenuItem.Tag = recentReport.ReportPath;
                        reportMenuItem.Click += currentReport_Click;
                        recentReportItems.Add(reportMenuItem);
                    }
                }
            }
            RecentReportMenuItem.ItemsSource = recentReportItems;
        }

        /// <summary>
        /// Removes the first entry matching both ReportName and Id, rewrites this instance's
        /// RecentReportPath.xml and rebuilds the menu. If nothing matches, the list is still saved
        /// and the menu rebuilt. currentReport_Click uses this after removing an entry itself, by
        /// passing a new RecentReport.
        /// </summary>
        internal void EditRecentReportList(RecentReport report)
        {
            int reportIndex = 0;
            bool isReportFound = false;
            string recentReportPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + InstanceGuid + "\\RecentReportPath.xml";
            List<RecentReport> reportList = new List<RecentReport>();
            XmlSerializer serializer = new XmlSerializer(reportList.GetType());
            foreach (RecentReport recentReport in RecentReportList)
            {
                if (recentReport.ReportName == report.ReportName && recentReport.Id == report.Id)
                {
                    isReportFound = true;
                    break;
                }
                reportIndex++;
            }
            if (isReportFound)
            {
                RecentReportList.RemoveAt(reportIndex);
            }
            // StreamWriter overwrites the file, so it always holds exactly the current list.
            using (StreamWriter writer = new StreamWriter(recentReportPath))
            {
                serializer.Serialize(writer, RecentReportList);
            }
            RefreshRecentReportList();
        }

        /// <summary>
        /// Opens the clicked recent report. It first asks about unsaved changes, then clears every
        /// open dashboard and all shared collections, recreates an empty designer, and loads the
        /// report from disk or downloads it from the server.
        /// </summary>
        private void currentReport_Click(object sender, RoutedEventArgs e)
        {
            DashboardApplication.DesignerLogManager.EventLogger.LogEvent("Open Recent dashboard is clicked from the menu item", DesignerLogManager.EventLogger.Module.Application);
            DashboardApplication.DesignerLogManager.EventLogger.CreateNewLogFile();
            DashboardApplication.DesignerLogManager.EventLogger.ClearRecentDashboardLogFileContents();
            RecentReport report = null;
            // A report with no pending changes is marked saved, so the save prompt below is
            // skipped.
            if (!this.DashboardDesigner.CurrentDashboardReport.IsDirty)
            {
                this.DashboardDesigner.CurrentDashboardReport.IsReportSaved = true;
            }
            foreach (var item in RecentReportList)
            {
                if (item.ReportPath == (sender as MenuItem).Tag.ToString())
                {
                    if (File.Exists(item.ReportPath))
                    {
                        report = item;
                    }
                    else
                    {
                        // A listed file that has gone missing can be removed from the list. Either
                        // way the method returns without changing the open dashboard.
                        if (DashboardApplication.CustomControls.AlertBox.Show(DashboardApplication.Localization.ResourceWrapper.RecentReportListFileDoesNotExistsAlertMessage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Yes)
                        {
                            RecentReportList.Remove(item);
                            EditRecentReportList(new RecentReport());
                        }
                        return;
                    }
                }
            }
            DesignerTab.ControlsContainer.RemoveAdorners();
            var container = this.DesignerTab.ControlsContainer.DataSourceContainer;
            container.UpdateLayout();
            if (this.DashboardDesigner != null)
            {
                if (!(this.DashboardDesigner.CurrentDashboardReport.IsReportSaved) && DashboardApplication.CustomControls.AlertBox.Show(DashboardApplication.Localization.ResourceWrapper.DashboardDesignerAlertBoxMessageSaveChanges + " " + this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName + ".sydx?", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Yes)
                {
                    this.DashboardDesigner.SerializeDashboard(true);
                }

                // Captured before teardown and written back after AddDashboard, so the service URL
                // and designer GUID survive the reset.
                var service = this.DashboardDesigner.DashboardServiceUrl;
                var guid = this.DashboardDesigner.designerGuid;
                this.DashboardDesigner.isReportOpened = true;
                // The loop relies on each RemoveDashboard call shrinking
                // DashboardDesignerCollection.
                while (DashboardDesignerCollection.Count > 0)
                {
                    RemoveDashboard();
                }
                DesignerTab.Items.Clear();
                ListOfOldSchemaCollections.Clear();
                ListOfOldSchemaCollectionsForQueryView.Clear();
                UserFilters.Clear();
                UnloadedLayoutCollection.Clear();
                this.ViewModel.DynamicParameters.Clear();
                this.ViewModel.DynamicQueryParameters.Clear();
                FilterpanelCollections.Clear();
                if (dashboardDisplayNames != null)
                {
                    dashboardDisplayNames.Clear();
                }
                _dataSourceNamesList.Clear();
                if (dashboardReports != null)
                {
                    dashboardReports.Clear();
                }

                if (DashboardRefreshSettings != null)
                {
                    DashboardRefreshSettings.Clear();
                }
                if (this.ViewModel.RelationalDashboardReportList != null)
                {
                    this.ViewModel.RelationalDashboardReportList.Clear();
                }

                if (this.ViewModel.RelationalDataManagerList != null)
                {
                    this.ViewModel.RelationalDataManagerList.Clear();
                }

                OverAllFilePath = report.ReportPath;
                _addedDashboardNames.Clear();
                DashboardApplication.DashboardDesigner._addedControlNames.Clear();
                // These are cleared above and then set to null, so later code sees null rather
                // than an empty list.
                dashboardReports = null;
                this.ViewModel.RelationalDashboardReportList = null;
                this.ViewModel.RelationalDataManagerList = null;
                IsImportFromServer = false;
                isImportDashboardUsingOpen = false;
                isImportDashboard = false;
                IsImportedWidget = false;
                isAlreadyOpened = false;
                // The Images folder under EnvironmentFolder is deleted with all its contents
                // before the next report is loaded.
                string imagesFolder = EnvironmentFolder + "Images\\";
                if (Directory.Exists(imagesFolder))
                {
                    Directory.Delete(imagesFolder, true);
                }
                this.AddDashboard(false);
                TotalControls.Clear();
                this.DashboardDesigner.DashboardServiceUrl = service;
                this.DashboardDesigner.designerGuid = guid;
                // Local reports load straight from their path. Server reports are downloaded with
                // the current login, or after a login dialog when no server is set, and cancelling
                // that dialog stops here.
                if (report.IsLocal)
                {
                    LoadReport(report.ReportPath);
                }
                else if (UserManager.CurrentUser.Server != null)
                {
                    var response = DashboardApplication.PublishHelpers.DashboardServerUtilities.DownloadItem(report.Id, Syncfusion.DashboardDesigner.Security.Model.PublishType.Dashboards, null);
                    if (!Directory.Exists(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports))
                    {
                        Directory.CreateDirectory(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports);
                    }
                    // A non-null StatusMessage means the download failed: it is shown and the
                    // entry is removed from the recent list.
                    if (response.StatusMessage != null)
                    {
                        DashboardApplication.CustomControls.AlertBox.Show(response.StatusMessage, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                        EditRecentReportList(report);
                        return;
                    }
                    // Saves the download as ReportName.sydx in the DashboardReports folder,
                    // replacing any earlier copy, then loads it from there.
                    File.WriteAllBytes(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports + report.ReportName + ".sydx", response.FileContent);
                    LoadReport(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports + report.ReportName + ".sydx");
                }
                else
                {
                    DashboardApplication.ChildWindows.Views.LogOn loginPopUp = new DashboardApplication.ChildWindows.Views.LogOn(DashboardApplication.ChildWindows.ViewModel.LogOnType.UserLogOn, Syncfusion.DashboardDesigner.Security.Model.PublishType.None);
                    loginPopUp.ShowDialog();
                    if (loginPopUp.LogOnViewModel.IsCanceled)
                        return;
                    // Same download as the logged-in branch, run once the dialog closes without
                    // being cancelled.
                    var response = DashboardApplication.PublishHelpers.DashboardServerUtilities.DownloadItem(report.Id, Syncfusion.DashboardDesigner.Security.Model.PublishType.Dashboards, null);
                    if (!Directory.Exists(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports))
                    {
                        Directory.CreateDirectory(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports);
                    }
                    if (response.StatusMessage != null)
                    {
                        DashboardApplication.CustomControls.AlertBox.Show(response.StatusMessage, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                        EditRecentReportList(report);
                        return;
                    }
                    File.WriteAllBytes(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports + report.ReportName + ".sydx", response.FileContent);
                    LoadReport(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports + report.ReportName + ".sydx");
                }
                if (container.ToolTipAdorner != null)
                    container.ToolTipAdorner.Hide();
            }
        }

        private void ProcessResourceFiles()
        {
            // Copies the window title from the resource handler.
            this.Title = this.ResourceHandler.Title;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // UI Automation gets this window's peer through this override; it returns a
            // FakeWindowsPeer built around this window instead of the default window peer.
            return new FakeWindowsPeer(this);
        }
        #endregion
    }
}
#endregion
