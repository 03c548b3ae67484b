/*
 * Drives the import-data-source dialog, where the user picks data sources from a browsed file,
 * from the recent list or from a dashboard server, and the checked ones are added to the current
 * designer. Browsing deserializes the file's data sources into SelectedDataSources and builds a
 * matching DataCollection of check-box entries. The import command reads the two lists back by
 * index. Logging on opens a modal LogOn window, and its close handler loads the server's
 * downloadable items on a background worker while a waiting box is shown. The import command
 * gathers all three kinds of source, runs them as one command-manager transaction and then sets
 * IsClose.
 */
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Helpers;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.PublishHelpers;
using DashboardApplication.ViewModel;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Syncfusion.DashboardDesigner.Security.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using RelayCommand = DashboardApplication.Helpers.RelayCommand;

namespace DashboardApplication.ChildWindows.UserControls.ViewModel
{
    public class ImportDataSourceViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// One check-box entry per element of _selectedDataSources, kept in the same order, because
        /// the import command pairs the two lists by index.
        /// </summary>
        private Collection<DataCollection> _dataCollection;
        private string _filePath;
        private bool _isClose;
        private bool _isListVisible;
        private bool _isRecentPathAvailable;
        private Visibility _isServerConnected;
        private Visibility _isUserControlVisible;
        private Collection<DataCollection> _recentDataSources;
        private string _recentPath;
        private List<DataSource> _selectedDataSources;
        private List<ApiItemDetail> _serverDataSource;
        private bool _isOldSydw;
        private bool _isNewSydw;
        /// <summary>
        /// Per-instance download folder under roaming application data, keyed by the main window's
        /// InstanceGuid. It ends in a backslash so an item id and extension can be appended
        /// directly. It is computed when the view model is created, so the application's main
        /// window must already be a MainWindow at that point.
        /// </summary>
        private readonly string _environmentFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + @"App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + @"\";
        /// <summary>
        /// Folder for saved data-source files; it is shown as RecentPath, and whether it exists
        /// sets IsRecentPathAvailable.
        /// </summary>
        private string dataSourceFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDataSources;

        #endregion Fields

        #region Constructors

        public ImportDataSourceViewModel()
        {
            this.CloseCommand = new RelayCommand(this.CloseCommandExecuted);
            this.BrowseCommand = new RelayCommand(this.BrowseCommandExecuted);
            this.LogOnCommand = new RelayCommand(this.LogOnCommandExecuted);
            this.ImportCommand = new RelayCommand(this.ImportCommandExecuted);
            this.DataCollection = new Collection<DataCollection>();
            this.SelectedDataSources = new List<DataSource>();
            ServerDataSource = new List<ApiItemDetail>();
            this.MainWindow = Application.Current.MainWindow as MainWindow;
            // Without a main window or a recent list, RecentDataSources stays null; the import
            // command checks for that before reading it.
            if (this.MainWindow != null && this.MainWindow.RecentDataSourceList != null)
            {
                this.RecentDataSources = new Collection<DataCollection>(MainWindow.RecentDataSourceList);
            }
            // The server section is shown only when a user is already logged on; otherwise the
            // log-on command brings it up later.
            this.IsServerConnected = (this.MainWindow != null && this.MainWindow.UserManager != null && this.MainWindow.UserManager.CurrentUser != null) ? Visibility.Visible : Visibility.Collapsed;
            this.RecentPath = dataSourceFolder;
            this.IsRecentPathAvailable = Directory.Exists(dataSourceFolder);
        }

        #endregion Constructors

        #region Properties

        public RelayCommand BrowseCommand { get; set; }

        public RelayCommand CloseCommand { get; set; }

        /// <summary>
        /// Specify whether the opened file is a orivate sydw or old sydw
        /// </summary>
        public bool IsOldSydw
        {
            get { return this._isOldSydw; }
            set { this._isOldSydw = value; }
        }

        /// <summary>
        /// Specify whether the opened file is a new sydx or sydw
        /// </summary>
        public bool IsNewSydw
        {
            get { return _isNewSydw; }
            set { _isNewSydw = value; }
        }

        /// <summary>
        /// Gets or sets the DataCollection value
        /// </summary>
        public Collection<DataCollection> DataCollection
        {
            get { return this._dataCollection; }
            private set
            {
                this._dataCollection = value;
                this.OnPropertyChanged("DataCollection");
            }
        }

        public string FilePath
        {
            get { return this._filePath; }
            set
            {
                this._filePath = value;
                this.OnPropertyChanged("FilePath");
            }
        }

        public RelayCommand ImportCommand { get; set; }

        public bool IsClose
        {
            get { return this._isClose; }
            set
            {
                this._isClose = value;
                this.OnPropertyChanged("IsClose");
            }
        }

        public bool IsListVisible
        {
            get { return this._isListVisible; }
            set
            {
                this._isListVisible = value;
                this.OnPropertyChanged("IsListVisible");
            }
        }

        public bool IsRecentPathAvailable
        {
            get { return this._isRecentPathAvailable; }
            set
            {
                this._isRecentPathAvailable = value;
                this.OnPropertyChanged("IsRecentPathAvailable");
            }
        }

        public Visibility IsServerConnected
        {
            get { return this._isServerConnected; }
            set
            {
                this._isServerConnected = value;
                this.OnPropertyChanged("IsServerConnected");
            }
        }

        public Visibility IsUserControlVisible
        {
            get { return this._isUserControlVisible; }
            set
            {
                this._isUserControlVisible = value;
                this.OnPropertyChanged("IsUserControlVisible");
            }
        }

        public RelayCommand LogOnCommand { get; set; }

        public string Password { get; set; }

        public Collection<DataCollection> RecentDataSources
        {
            get { return this._recentDataSources; }
            private set
            {
                this._recentDataSources = value;
                this.OnPropertyChanged("RecentDataSources");
            }
        }

        public string RecentPath
        {
            get { return this._recentPath; }
            set
            {
                this._recentPath = value;
                this.OnPropertyChanged("RecentPath");
            }
        }

        /// <summary>
        /// Gets or sets the server's items that the user may download.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Design", "CA1002:CollectionPropertyShouldBeReadOnly")]
        public List<ApiItemDetail> ServerDataSource
        {
            get { return this._serverDataSource; }
            set
            {
                this._serverDataSource = value;
                this.OnPropertyChanged("ServerDataSource");
            }
        }

        public string ServerName { get; set; }

        public string UserName { get; set; }

        internal List<DataSource> SelectedDataSources
        {
            get { return this._selectedDataSources; }
            set
            {
                this._selectedDataSources = value;
                this.OnPropertyChanged("SelectedDataSources");
            }
        }

        private MainWindow MainWindow { get; set; }
        private AlertBox WaitingBox { get; set; }
        private CancelSupportedBackgroundWorker _backGroundWorker { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns true when the saved version is null or is not newer than this assembly's
        /// version. For example, saved 2.0 against application 3.0 gives CompareTo 1, so true;
        /// saved 4.0 gives -1, so false. A string that Version cannot parse throws.
        /// </summary>
        internal static bool IsCompatibleDatasource(string VersionNumber)
        {
            if (VersionNumber == null)
            {
                return true;
            }
            Version applicationVersion = new Version(Assembly.GetExecutingAssembly().GetName().Version.ToString());
            Version savedVersion = new Version(VersionNumber);
            if (applicationVersion.CompareTo(savedVersion) != -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// To browse the data source file from the folder
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        private void BrowseCommandExecuted(object obj)
        {
            // Both lists are emptied before the dialog opens. Cancelling the dialog or failing to
            // read the chosen file therefore leaves empty lists rather than the previous file's
            // entries.
            this.DataCollection.Clear();
            SelectedDataSources.Clear();
            // The filter offers .syds, .sydw and .sydx files together under one entry.
            OpenFileDialog dialog = new OpenFileDialog() { Filter = MainWindow.ResourceHandler.OrganizationName + " " + ResourceWrapper.OpenFileDialogDataSourceFilterDataSourceFiles + ".syds,*.sydw,*.sydx)|*.sydw;*.sydx;*.syds;" };
            bool? userClickedOk = dialog.ShowDialog();
            if (userClickedOk.HasValue && userClickedOk.Value)
            {
                string fileName = dialog.FileName;
                // Lowercased so that an extension such as .SYDW still matches the cases below.
                string myExtension = Path.GetExtension(fileName).ToLower();
                // Set before reading, so it names the chosen file even when reading fails; the
                // import command passes it on only when an entry from this file is checked.
                this.FilePath = fileName;
                switch (myExtension)
                {
                    case ".sydx":
                    case ".sydw":
                        {
                            DashboardSerializableParameters tempDashboardParameters = new DashboardSerializableParameters();

                            DashboardOrganizer dashboardOrganizer = new DashboardOrganizer(tempDashboardParameters, fileName);

                            // Clearing the import-widget directory and deserializing share one try
                            // block, so a failure in either one ends the browse with an alert.
                            try
                            {
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.ClearImportWidgetDirectory();
                                tempDashboardParameters = dashboardOrganizer.DeserializeAllDataSourceObjects();

                                SelectedDataSources = tempDashboardParameters.DataSources.ToList();
                            }
                            catch (Exception ex)
                            {
                                ExceptionLog.WriteExceptionLog(ex, null, "BrowseCommandExecuted");

                                // Assembly-load failures are recognised by their message text and
                                // get their own alert; any other error is reported as an
                                // unsupported file. In both cases the method returns with the
                                // lists left empty.
                                if (ex.Message.Contains("Could not load file or assembly"))
                                {
                                    AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, ex, MessageBoxImage.Error);
                                    return;
                                }
                                else
                                {
                                    AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, ex, MessageBoxImage.Error);
                                    return;
                                }
                            }

                            // Reached only when deserialization succeeded.
                            ImportDataSourceFromSYDXorSYDW(SelectedDataSources);
                            break;
                        }
                    case ".syds":
                        // .syds files go through their own method, which catches and reports its
                        // own errors.
                        ImportDataSourceFromSYDS(fileName);
                        break;
                    default:
                        // Any other extension gets the unsupported-file alert and leaves the lists
                        // empty.
                        AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, null, MessageBoxImage.Error);
                        break;
                }
            }
        }

        /// <summary>
        /// Stores the given sources as the selection and builds one unchecked entry per source,
        /// named after it and in the same order, then shows the list.
        /// </summary>
        private void ImportDataSourceFromSYDXorSYDW(List<DataSource> extractedDataSources)
        {
            List<DataSource> tempDataSources = extractedDataSources;
            this.SelectedDataSources = tempDataSources;

            List<DataCollection> list = (from datasource in this.SelectedDataSources
                                         select new DataCollection
                                         {
                                             DataSourceName = datasource.Name,
                                             IsChecked = false
                                         }).ToList();
            this.DataCollection = new Collection<DataCollection>(list);
            this.IsListVisible = true;
        }

        /// <summary>
        /// Import datasources from a SYDS file
        /// </summary>
        internal void ImportDataSourceFromSYDS(string fileName)
        {
            try
            {
                DashboardSerializableParameters tempDashboardParameters = new DashboardSerializableParameters();
                DashboardOrganizer dashboardOrganizer = new DashboardOrganizer(tempDashboardParameters, fileName);
                tempDashboardParameters = dashboardOrganizer.DeserializeAllDataSourceObjects();
                SelectedDataSources = tempDashboardParameters.DataSources.ToList();
                Collection<DataCollection> tempCollection = new Collection<DataCollection>();
                // Entries are built in selection order so their indexes line up with
                // SelectedDataSources; a file holding two data sources gives two unchecked
                // entries.
                foreach (var item in SelectedDataSources)
                    tempCollection.Add(new DataCollection { DataSourceName = item.Name, IsChecked = false });

                this.DataCollection = tempCollection;
                this.IsListVisible = true;
            }
            catch (Exception ex)
            {
                // The error is logged and a general alert shown; DataCollection is not replaced
                // and IsListVisible is not changed.
                ExceptionLog.WriteExceptionLog(ex, null, "ImportDataSourceFromSYDS");
                AlertBox.Show(ResourceWrapper.XmlFileFriendlyAlertMessage, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
            }
        }

        /// <summary>
        /// Imports the checked data sources of the opened file, of the recent list and of the
        /// server into the designer as one undoable command, then closes the window.
        /// </summary>
        private void ImportCommandExecuted(object obj)
        {
            List<DataSource> dataSources = new List<DataSource>();
            // Stays null unless at least one entry from the browsed file is checked, so the
            // command gets a file path only in that case.
            string filePath = null;
            // DataCollection lists SelectedDataSources in the same order.
            for (int index = 0; index < this.DataCollection.Count && index < this.SelectedDataSources.Count; index++)
            {
                // The loop bound takes the shorter of the two lists, so any mismatch drops the
                // extra entries instead of indexing out of range.
                if (this.DataCollection[index].IsChecked)
                {
                    dataSources.Add(this.SelectedDataSources[index]);
                    filePath = this.FilePath;
                }
            }

            if (this.RecentDataSources != null)
            {
                // Checked recent entries whose file no longer exists are skipped without notice;
                // each remaining file is deserialized again and all of its data sources are added.
                foreach (DataCollection recent in this.RecentDataSources.Where(i => i.IsChecked && File.Exists(i.DataSourcePath)))
                {
                    dataSources.AddRange(new DashboardOrganizer(new DashboardSerializableParameters(), recent.DataSourcePath).DeserializeAllDataSourceObjects().DataSources);
                }
            }

            foreach (ApiItemDetail item in this.ServerDataSource.Where(i => i.IsChecked))
            {
                // Each checked server item is downloaded in turn on the calling thread; a null
                // response or empty content skips that item without an alert.
                ItemResponse response = DashboardServerUtilities.DownloadItem(item.Id, PublishType.DataSource);
                if (response == null || response.FileContent == null)
                {
                    continue;
                }

                // For example, an item with id X and no extension is saved as X.syds in the
                // per-instance folder, and WriteAllBytes overwrites any earlier download of the
                // same item.
                string downloadedPath = this._environmentFolder + item.Id + (string.IsNullOrEmpty(item.Extension) ? ".syds" : item.Extension);
                File.WriteAllBytes(downloadedPath, response.FileContent);
                dataSources.AddRange(new DashboardOrganizer(new DashboardSerializableParameters(), downloadedPath).DeserializeAllDataSourceObjects().DataSources);
            }

            // With nothing gathered, the window stays open and no command is recorded.
            if (dataSources.Count == 0)
            {
                return;
            }

            // The command is registered, executed and its transaction ended in this order, so the
            // whole import forms one command-manager step.
            DashboardCommandManagerInformation.SetCommand(new ImportDataSourceCommand(this.MainWindow.DashboardDesigner, dataSources, filePath));
            new DashboardCommandManagerInformation().Execute();
            DashboardCommandManagerInformation.EndTransaction();
            this.IsClose = true;
        }

        /// <summary>
        /// To close the window
        /// </summary>
        private void CloseCommandExecuted(object obj)
        {
            this.IsClose = true;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void loginServer_Closed(object sender, EventArgs e)
        {
            // A cancelled log-on only restores the hidden dialog content; no server items are
            // loaded.
            if ((sender as LogOn).LogOnViewModel.IsCanceled)
            {
                this.IsUserControlVisible = Visibility.Visible;
                return;
            }

            // A new worker and a new waiting box are created for each completed log-on; the worker
            // must support cancellation for the abort handler below.
            _backGroundWorker = new CancelSupportedBackgroundWorker { WorkerSupportsCancellation = true };
            WaitingBox = new AlertBox { WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLoadingDB, WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleImportDB };
            // The abort button cancels, aborts and disposes the current worker; the abort surfaces
            // in DoWork as a ThreadAbortException.
            WaitingBox.AbortButton.Click += (obj, args) =>
            {
                _backGroundWorker.CancelAsync();
                _backGroundWorker.Abort();
                _backGroundWorker.Dispose();
            };
            // The waiting box is shown before the worker starts and is hidden again in
            // RunWorkerCompleted or in the catch blocks.
            this.WaitingBox.IsBusy = true;
            _backGroundWorker.DoWork += (obj, args) =>
            {
                try
                {

                    // Runs on the worker thread. IsServerConnected and ServerDataSource are
                    // changed from here; ServerDataSource is replaced by a new list and change
                    // notification is raised for it.
                    if (this.MainWindow.UserManager.CurrentUser != null)
                    {
                        this.IsServerConnected = Visibility.Visible;
                        // GetItems is asynchronous, and reading Result blocks the worker thread
                        // until it finishes. A null result is treated as an empty list, so
                        // ServerDataSource is then replaced by an empty list.
                        List<ApiItemDetail> items = DashboardServerUtilities.GetItems(Syncfusion.DashboardDesigner.Security.Model.PublishType.Dashboards, null).Result;
                        if (items == null)
                            items = new List<ApiItemDetail>();
                        List<ApiItemDetail> downloadableItems = new List<ApiItemDetail>();
                        // Only items the user is allowed to download are offered.
                        foreach (var item in items)
                        {
                            if (item.CanDownload)
                                downloadableItems.Add(item);
                        }
                        ServerDataSource = downloadableItems;
                    }
                }
                catch (ThreadAbortException)
                {
                    // Hides the waiting box through the dispatcher and marks the worker's result
                    // as cancelled.
                    Dispatcher.Invoke(new Action(() => { this.WaitingBox.IsBusy = false; }), System.Windows.Threading.DispatcherPriority.Background);
                    args.Cancel = true;
                }
                catch (Exception ex)
                {
                    // Any other failure, such as one from the server call, hides the waiting box
                    // and is logged and shown; ServerDataSource keeps its previous list.
                    Dispatcher.Invoke(new Action(() => { WaitingBox.IsBusy = false; }), System.Windows.Threading.DispatcherPriority.Background);
                    ExceptionLog.WriteExceptionLog(ex, null, "loginServer_Closed");
                    AlertBox.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK,
                                            MessageBoxImage.Error,
                                            MessageBoxResult.None,
                                            MessageBoxOptions.None);
                }
            };

            _backGroundWorker.RunWorkerCompleted += (obj, args) =>
            {
                // Runs when the worker ends, whatever the outcome, restoring the dialog content
                // and hiding the waiting box.
                this.IsUserControlVisible = Visibility.Visible;
                this.WaitingBox.IsBusy = false;

            };
            _backGroundWorker.RunWorkerAsync();
        }

        private void LogOnCommandExecuted(object obj)
        {
            // The dialog's content is hidden while the modal LogOn window is open;
            // loginServer_Closed makes it visible again.
            this.IsUserControlVisible = Visibility.Collapsed;
            LogOn loginServer = new LogOn(ChildWindows.ViewModel.LogOnType.UserLogOn, PublishType.DataSources);
            loginServer.Closed += this.loginServer_Closed;
            loginServer.ShowDialog();
        }

        #endregion Methods
    }

    /// <summary>
    /// Plain holder for a single location string.
    /// </summary>
    public class RecentPath
    {
        #region Properties

        public string RecentPathLocation { get; set; }

        #endregion Properties
    }
}
