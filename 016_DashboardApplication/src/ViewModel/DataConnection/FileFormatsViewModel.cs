/*
 * Backs a file data-source connection dialog where the user picks either a local file through a
 * dialog service or a downloadable file from a dashboard server. Picking a file fills the shared
 * ConnectionParameter Model with a path or server item details and a separator.
 * FileConnectionString then turns that Model into an OLE DB connection string, using
 * DataProvider.FileType. The separator is kept both as a combo index (SeparatorType) and as a
 * character on Model. Server files are listed after a log-on, which runs through a background
 * worker, or when a server cloud type is chosen, and are filtered by file type into
 * ServerFileName.
 */
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.DataProvider;
using DashboardApplication.DataConnection.Helpers;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.PublishHelpers;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.DashboardDesigner.Security.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using RelayCommand = DashboardApplication.Helpers.RelayCommand;

namespace DashboardApplication.ViewModel.DataConnection
{
    /// <summary>
    /// Implements IConnectionViewModel, but the server-name, database and cube lookups throw
    /// NotSupportedException, so for file sources only the connection string is produced.
    /// </summary>
    public class FileFormatsViewModel : ViewModelBase, IConnectionViewModel
    {
        ///<summary>
        /// The property "Model" is used to hold the connection properties.
        ///</summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private ConnectionParameter _model;
        private string _connectionString;
        private IDialogService dialogService;
        private bool _isServerConnected = false;
        /// <summary>
        /// _serverFiles holds every downloadable server item, unfiltered; _serverFileName holds
        /// only the names matching the current file type and is the list the view shows.
        /// </summary>
        private List<ApiItemDetail> _serverFiles = null;
        private ObservableCollection<string> _serverFileName;
        bool _isTxt = false;
        bool _isCsv = false;
        string _selectedCloudType;
        string _selectedFile;
        /// <summary>
        /// Index into SeparatorCollection: 0 comma, 1 semicolon, 2 space, 3 tab, as mapped by
        /// SeparatorTypeChanged.
        /// </summary>
        int _separatorType = 0;
        public IConnectionProvider ConnectionProvider { get; set; }
        public ConnectionDataProvider DataProvider { get; set; }
        /// <summary>
        /// A new worker is created for each log-on, and the Abort handler of WaitingBox reads this
        /// property when clicked.
        /// </summary>
        private CancelSupportedBackgroundWorker _backGroundWorker { get; set; }
        private AlertBox WaitingBox { get; set; }
        /// <summary>
        /// Starts true; FileBrowse and SelectedFile set it false exactly when a .xer file is
        /// picked, at the same time as forcing the tab separator.
        /// </summary>
        private bool _isXer = true;
        /// <summary>
        /// Initializes a new instance of the <see cref="FileFormatsViewModel"/> class.
        /// </summary>
        /// <param name="connectionProvider">The connection provider.</param>
        /// <param name="openFileDialogService">The open file dialog service.</param>
        public FileFormatsViewModel(IConnectionProvider connectionProvider, IDialogService openFileDialogService)
        {

            this.Model = new ConnectionParameter();
            this.DataProvider = new ConnectionDataProvider();
            ConnectionProvider = connectionProvider;
            this.dialogService = openFileDialogService;
            FileBrowseCommand = new RelayCommand(this.FileBrowse);
            GenerateComboBoxItems();
            // Selects index 0 (comma) in the combo; Model.Separator itself is not set here, so it
            // keeps the ConnectionParameter value until a file is chosen or the combo changes.
            SeparatorType = 0;
            // While IsLocal is true, the SelectedCloudType and SelectedFile setters take their
            // values from Model rather than from the bound value.
            this.Model.IsLocal = true;
            SeparatorTypeSelectionCommand = new RelayCommand(this.SeparatorTypeChanged);
            LogOnCommand = new RelayCommand(this.LogOnCommandExecuted);
            // Starts as an empty collection so that ResetViewModel can call Clear on it before any
            // server listing exists.
            ServerFileName = new ObservableCollection<string>();
        }
        /// <summary>
        /// Generates the combo box items.
        /// </summary>
        private void GenerateComboBoxItems()
        {
            // Position matters: SeparatorType indexes this list, so the order comma, semicolon,
            // space, tab must stay in line with SeparatorTypeChanged.
            List<SeparatorComboItem> separator = new List<SeparatorComboItem>();
            separator.Add(new SeparatorComboItem() { SeparatorText = ResourceWrapper.Comma });
            separator.Add(new SeparatorComboItem() { SeparatorText = ResourceWrapper.Semicolon});
            separator.Add(new SeparatorComboItem() { SeparatorText = ResourceWrapper.Space });
            separator.Add(new SeparatorComboItem() { SeparatorText = ResourceWrapper.Tab});
            SeparatorCollection = separator;
        }
        /// <summary>
        /// Gets or sets the is XER.
        /// </summary>
        /// <value>
        /// The is XER.
        /// </value>
        public bool IsXer
        {
            get { return _isXer; }
            set
            {
                _isXer = value;
                OnPropertyChanged("IsXer");
            }
        }
        public bool IsServerConnected
        {
            get
            {
                return _isServerConnected;
            }
            set
            {
                _isServerConnected = value;
                OnPropertyChanged("IsServerConnected");
            }
        }
        public RelayCommand LogOnCommand { get; set; }
        public string SelectedCloudType
        {
            get
            {
                return _selectedCloudType;
            }
            set
            {
                // In local mode the incoming value is ignored and Model.SelectedType is stored
                // instead; otherwise the incoming value is kept.
                if (Model.IsLocal)
                {
                    _selectedCloudType = Model.SelectedType;
                }
                else
                {
                    _selectedCloudType = value;
                }
                if (SelectedCloudType != null)
                {
                    // Server files load only when the type text contains the dashboard server
                    // label and the application's MainWindow reports a logged-on user.
                    if (SelectedCloudType.Contains(ResourceWrapper.CloudDashboardServer) && (Application.Current.MainWindow as MainWindow).UserManager.CurrentUser != null)
                    {
                        // The previous listing and selection are discarded before loading, so a
                        // failed call leaves empty lists behind.
                        ServerFiles = new List<ApiItemDetail>();
                        ServerFileName = new ObservableCollection<string>();
                        SelectedFile = null;
                        IsServerConnected = true;
                        try
                        {
                            // Waits synchronously on the task's Result, so the setter does not
                            // return until the server answers.
                            List<ApiItemDetail> items = DashboardServerUtilities.GetFileItems(Syncfusion.DashboardDesigner.Security.Model.ItemType.File).Result;
                            // A null result counts as an empty list, and items the user cannot
                            // download are skipped.
                            foreach (ApiItemDetail itemDetail in items ?? new List<ApiItemDetail>())
                            {
                                if (itemDetail.CanDownload)
                                {
                                    ServerFiles.Add(itemDetail);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            int result = ex.HResult;
                            // One specific HResult gets the coded DD004 alert with localized text;
                            // any other error shows the exception itself.
                            if (result == -2146233088)
                            {
                                AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, ex, MessageBoxImage.Error);
                            }
                            else
                            {
                                AlertBox.Show(ex, MessageBoxImage.Error);
                            }
                            // Returning here skips the OnPropertyChanged call below, so after a
                            // failure the view is not notified of the new cloud type.
                            return;
                        }
                        // GetServerFiles appends matching names into the ServerFileName collection
                        // created above and returns that same instance.
                        if (ServerFiles != null && ServerFiles.Count > 0)
                            ServerFileName = GetServerFiles();
                    }
                }
                OnPropertyChanged("SelectedCloudType");
            }
        }
        public ObservableCollection<string> ServerFileName
        {
            get { return _serverFileName; }
            set
            {
                _serverFileName = value;
                OnPropertyChanged("ServerFileName");
            }
        }
        public List<ApiItemDetail> ServerFiles
        {
            get
            {
                return _serverFiles;
            }
            set
            {
                _serverFiles = value;
            }
        }
        public string SelectedFile
        {
            get
            {
                return _selectedFile;
            }
            set
            {
                // The incoming name is stored first so the lookup below can compare against it; in
                // local mode it is replaced by Model.SelectedFile and no lookup happens.
                _selectedFile = value;
                if (Model.IsLocal)
                {
                    _selectedFile = Model.SelectedFile;
                }
                else if (ServerFiles != null && ServerFiles.Count > 0)
                {
                    // Every server item whose Name equals the selection is applied to Model, so
                    // with duplicate names the last match wins; a name with no match changes
                    // nothing on Model.
                    ServerFiles.ForEach(i =>
                    {
                        if (i.Name == _selectedFile)
                        {
                            Model.ServerFileExtension = i.Extension;
                            Model.ServerFileName = i.Name;
                            Model.ItemId = i.Id;
                            // The current user's server, user name and password are copied into
                            // Model only when someone is logged on; otherwise the earlier values
                            // stay.
                            if ((Application.Current.MainWindow as MainWindow).UserManager.CurrentUser != null)
                            {
                                Model.CloudLink = (Application.Current.MainWindow as MainWindow).UserManager.CurrentUser.Server;
                                Model.CloudUserName = (Application.Current.MainWindow as MainWindow).UserManager.CurrentUser.UserName;
                                Model.CloudPassword = (Application.Current.MainWindow as MainWindow).UserManager.CurrentUser.Password;
                            }
                            // .xer forces tab (index 3) and clears IsXer, and .txt forces comma
                            // (index 0) and sets IsXer; any other extension leaves the separator
                            // state untouched.
                            if (this.Model.ServerFileExtension == ".xer")
                            {
                                this.Model.Separator = '\t';
                                SeparatorType = 3;
                                this.IsXer = false;
                            }
                            if (this.Model.ServerFileExtension == ".txt")
                            {
                                this.Model.Separator = ',';
                                SeparatorType = 0;
                                this.IsXer = true;
                            }
                        }                        
                    });
                }
                OnPropertyChanged("SelectedFile");
            }
        }
        public int SeparatorType
        {
            get
            {
                return _separatorType;
            }
            set
            {
                _separatorType = value;
                OnPropertyChanged("SeparatorType");
            }
        }
        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public ConnectionParameter Model
        {
            get
            {
                return this._model;
            }
            set
            {
                this._model = value;
                this.OnPropertyChanged("Model");
            }
        }
        public string FileConnectionString
        {
            get
            {
                // Every read rebuilds the string from Model; GetDataConnectionString writes it
                // back through the setter, which raises a change notification before the field is
                // returned.
                this.GetDataConnectionString();
                return this._connectionString;
            }
            set
            {
                this._connectionString = value;
                OnPropertyChanged("FileConnectionString");
            }
        }
        public bool IsTxt
        {
            get
            {
                return _isTxt;
            }
            set
            {
                _isTxt = value;
                OnPropertyChanged("IsTxt");
            }
        }
        public bool IsCsv
        {
            get
            {
                return _isCsv;
            }
            set
            {
                _isCsv = value;
                OnPropertyChanged("IsCsv");
            }
        }
        public RelayCommand SeparatorTypeSelectionCommand { get; set; }
        /// <summary>
        /// Get or set the FileBrowseCommand
        /// </summary>
        public RelayCommand FileBrowseCommand { get; set; }
        /// <summary>
        /// Used to Browse the file.
        /// </summary>
        /// <param name="command">command</param>
        private void FileBrowse(object command)
        {
            // Sets Filter and DefaultExt per file type on the same dialog service instance; a file
            // type with no case here leaves the service's current settings as they are.
            switch (this.DataProvider.FileType)
            {
                case FileTypeInfo.Excel:
                    this.dialogService.DefaultExt = "xls";
                    this.dialogService.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";
                    break;
                case FileTypeInfo.Xml:
                    this.dialogService.Filter = "XML Files (*.xml)|*.xml";
                    this.dialogService.FilterIndex = 0;
                    this.dialogService.DefaultExt = "xml";
                    break;
                case FileTypeInfo.Csv:
                    this.dialogService.DefaultExt = "xls";
                    this.dialogService.Filter = "CSV files (*.csv)|*.csv|TSV files (*.tsv)|*.tsv";
                    break;
                case FileTypeInfo.MsAccess:
                    this.dialogService.Filter = "Files(*.mdb, *.accdb)|*.mdb;*.accdb";
                    break;
                case FileTypeInfo.Json:
                    this.dialogService.Filter = "Files(*.json, *.JSON)|*.json;*.JSON";
                    break;
                case FileTypeInfo.TextFile:
                    this.dialogService.DefaultExt = "xls";
                    this.dialogService.Filter = "Text Documents (*.txt,*.xer)|*.txt;*.xer";
                    break;
            }
            bool? result = this.dialogService.ShowDialog();
            // A cancelled or closed dialog yields false or null and leaves Model unchanged.
            if (result.HasValue && result.Value)
            {
                string file = this.dialogService.FileName;
                this.Model.FilePath = file;
                string selectedExt = Path.GetExtension(file);
                // The defaults are reset on every pick: comma, index 0, IsXer true. Example:
                // choosing plan.xer ends with tab, index 3, IsXer false, while data.csv keeps
                // comma. The comparison is case-sensitive, so plan.XER also keeps comma.
                this.IsXer = true;
                this.Model.Separator = ',';
                this.SeparatorType = 0;
                if (selectedExt == ".xer")
                {
                    this.Model.Separator = '\t';
                    this.SeparatorType = 3;
                    this.IsXer = false;
                }
                // Clears the password for each newly chosen file, so a password entered for an
                // earlier file is not carried over.
                this.Model.Password = string.Empty;
                // The full path is also stored in the application-wide Properties dictionary under
                // the key FileType.
                System.Windows.Application.Current.Properties["FileType"] = file;
            }
        }
        #region IConnectionViewModel Members
        /// <summary>
        /// Gets the data connection server names.
        /// </summary>
        public void GetDataConnectionServerNames()
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// Gets the data connection databases.
        /// </summary>
        /// <returns>Retuns task with databases.</returns>
        public Task GetDataConnectionDatabases()
        {
            throw new System.NotSupportedException();
        }
        public List<SeparatorComboItem> SeparatorCollection { get; set; }
        /// <summary>
        /// Gets the data connection string.
        /// </summary>
        public void GetDataConnectionString()
        {
            // Model is converted to ConnectionParameters, and the generator takes the file kind
            // from DataProvider.FileType; the provider type is always OleDb.
            ConnectionParameters connectionParameters = MainWindowViewModel.GetConnectionParameters(this.Model);
            ConnectionStringGenerator connectionString = new ConnectionStringGenerator();
            connectionString.FileType = this.DataProvider.FileType;
            // Assigns through the property setter so that bindings to FileConnectionString are
            // notified.
            this.FileConnectionString = connectionString.GetConnectionString(connectionParameters, ConnectionProviderType.OleDb, OdbcDbmsType.Other);
        }
        /// <summary>
        /// Gets the cube.
        /// </summary>
        public void GetCube()
        {
            throw new NotSupportedException();
        }
        #endregion
        /// <summary>
        /// Used to reset the View Model 
        /// </summary>
        internal void ResetViewModel()
        {
            // Clears both local and server selection state and returns the separator to comma at
            // index 0.
            this.Model.FilePath = string.Empty;
            this.Model.Password = string.Empty;
            this.Model.CloudType = string.Empty;
            // Goes through the setter, so in local mode the value actually stored is
            // Model.SelectedType.
            SelectedCloudType = string.Empty;
            ServerFileName.Clear();
            // Also goes through the setter; in local mode it copies Model.SelectedFile, which the
            // next line clears.
            SelectedFile = string.Empty;
            this.Model.SelectedFile = string.Empty;
            this.Model.Separator = ',';
            this.SeparatorType = 0;
        }
        /// <summary>
        /// Selection Changed in combo box
        /// </summary>
        /// <param name="parameter"></param>
        internal void SeparatorTypeChanged(object parameter)
        {
            // Turns the combo index into Model.Separator. Example: index 1 gives ';'. An index
            // outside 0 to 3 leaves the separator unchanged.
            switch (SeparatorType)
            {
                case 0:
                    char seperator = ',';
                    this.Model.Separator = seperator;
                    break;
                case 1:
                    char seperatorSemiColon = ';';
                    this.Model.Separator = seperatorSemiColon;
                    break;
                case 2:
                    char seperatorBlank = ' ';
                    this.Model.Separator = seperatorBlank;
                    break;
                case 3:
                    char seperatorTab = '\t';
                    this.Model.Separator = seperatorTab;
                    break;
            }
        }
        /// <summary>
        /// Appends names matching DataProvider.FileType to the current ServerFileName collection
        /// and returns it. Excel, CSV/TSV, JSON and text/XER are matched; other file types add no
        /// names. Extension checks are case-sensitive apart from the listed .json/.JSON pair.
        /// </summary>
        private ObservableCollection<string> GetServerFiles()
        {
            foreach (ApiItemDetail item in ServerFiles)
            {
                if (DataProvider.FileType == FileTypeInfo.Excel && (item.Extension == ".xls" || item.Extension == ".xlsx" || item.Extension == ".xlsm"))
                    ServerFileName.Add(item.Name);

                if (DataProvider.FileType == FileTypeInfo.Csv && (item.Extension == ".csv" || item.Extension == ".tsv" ))
                    ServerFileName.Add(item.Name);

                if (DataProvider.FileType == FileTypeInfo.Json && ( item.Extension == ".json" || item.Extension == ".JSON"))
                    ServerFileName.Add(item.Name);

                if (DataProvider.FileType == FileTypeInfo.TextFile && (item.Extension == ".txt" || item.Extension == ".xer"))
                    ServerFileName.Add(item.Name);
            }

            return ServerFileName;
        }
        private void loginServer_Closed(object sender, EventArgs e)
        {
            // A cancelled log-on does nothing more; the sender is cast to LogOn to read that flag.
            if ((sender as LogOn).LogOnViewModel.IsCanceled)
                return;

            _backGroundWorker = new CancelSupportedBackgroundWorker();
            _backGroundWorker.WorkerSupportsCancellation = true;
            // The waiting box is created per log-on; its Abort handler below cancels, aborts and
            // disposes the current worker.
            WaitingBox = new AlertBox { WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLoadingFiles, WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleImportFiles };
            // Abort stops the worker thread outright. The server call runs on the worker thread,
            // so the abort can interrupt it.
            WaitingBox.AbortButton.Click += (obj, args) => 
            {
                _backGroundWorker.CancelAsync();
                _backGroundWorker.Abort();
                _backGroundWorker.Dispose();
            };
            // Shown before the worker starts, and hidden in RunWorkerCompleted or in the catch
            // blocks.
            WaitingBox.IsBusy = true;

            _backGroundWorker.DoWork += (obj, args) =>
            {
                // The server call runs on the worker thread. Only the UI-bound state is updated
                // through the dispatcher, so the waiting box can repaint during the call.
                try
                {
                    bool hasUser = false;
                    // Dispatcher.Invoke is synchronous, so hasUser is set on the UI thread before
                    // the worker thread checks it; the bound lists are recreated there too.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                    {
                        hasUser = (Application.Current.MainWindow as MainWindow).UserManager.CurrentUser != null;
                        if (hasUser)
                        {
                            ServerFiles = new List<ApiItemDetail>();
                            ServerFileName = new ObservableCollection<string>();
                            IsServerConnected = true;
                        }
                    }));
                    if (hasUser)
                    {
                        // Result blocks the worker thread, not the UI, while the server responds.
                        List<ApiItemDetail> items = DashboardServerUtilities.GetFileItems(Syncfusion.DashboardDesigner.Security.Model.ItemType.File).Result;
                        // Filling the collections goes back to the UI thread because
                        // ServerFileName is bound to the view, and WPF expects bound collections
                        // to change on their own thread.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                        {
                            foreach (ApiItemDetail itemDetail in items ?? new List<ApiItemDetail>())
                            {
                                if (itemDetail.CanDownload)
                                {
                                    ServerFiles.Add(itemDetail);
                                }
                            }
                            if (ServerFiles != null && ServerFiles.Count > 0)
                                ServerFileName = GetServerFiles();
                        }));
                    }
                }
                catch (ThreadAbortException)
                {
                    // An abort from the waiting box lands here; the box is hidden and the run is
                    // marked cancelled.
                    this.Dispatcher.Invoke(new System.Action(() =>
                    {
                        WaitingBox.IsBusy = false;
                    }), DispatcherPriority.Background);
                    args.Cancel = true;
                }
                catch (System.Exception ex)
                {
                    // Any other failure is logged and shown on the UI thread; items already added
                    // before the failure stay in the lists.
                    this.Dispatcher.Invoke(new System.Action(() =>
                    {
                        WaitingBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(ex);
                        AlertBox.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                    }), DispatcherPriority.Background);
                }
            };

            _backGroundWorker.RunWorkerCompleted += (obj, args) =>
            {
                // Runs after DoWork ends, whether the work succeeded, failed or was cancelled.
                WaitingBox.IsBusy = false;
            };

            _backGroundWorker.RunWorkerAsync();
        }
        private void LogOnCommandExecuted(object obj)
        {
            // The Closed handler is attached before ShowDialog, which blocks until the window
            // closes; that handler then starts the server file load.
            LogOn loginServer = new LogOn(LogOnType.UserLogOn, PublishType.Dashboard);
            loginServer.Closed += loginServer_Closed;
            loginServer.ShowDialog();
        }
    }    
    /// <summary>
    /// Specifies the separator collection
    /// </summary>
    public class SeparatorComboItem
    {
        /// <summary>
        /// Localized label for one separator entry in the combo, whose position gives its
        /// SeparatorType index.
        /// </summary>
        public string SeparatorText { get; set; }
    }
}
