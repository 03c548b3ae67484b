/*
 * Handles the import dialog's confirm action and picks a path by which tab is selected. The server
 * tab downloads each checked server dashboard on a background worker, saves it as a .sydx archive
 * in a timestamped folder under the dashboards folder, extracts it, and passes the extracted
 * folder to the main window's import routine. The computer tab imports the chosen local file
 * straight away, and the recent tab re-opens each checked recent dashboard by its stored path.
 * Both background paths show a busy alert whose abort button cancels a token and stops the worker.
 * Flags on the main window are raised around the work, and the class also exposes change-notifying
 * properties and a Dispose that detaches their handlers.
 */
namespace DashboardApplication.ChildWindows.Actions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interactivity;
    using System.Windows.Threading;
    using DashboardApplication.ChildWindows.Views;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DesignerLogManager;
    using DashboardApplication.DataConnection.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.PublishHelpers;
    using Newtonsoft.Json;
    using Syncfusion.DashboardDesigner.Security.Model;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Dashboard;

    /// <summary>
    /// Trigger action bound to an ImportDashboard view; Target is that view, and its DataTabControl
    /// and ImportViewModel decide what gets imported.
    /// </summary>
    internal class ImportDashboardAction : TargetedTriggerAction<ImportDashboard>, IDisposable
    {
        #region Priavte Variables

        /// <summary>
        /// Backing store for FilePath; in the server path it holds the .sydx path just written, and
        /// that file is deleted after a successful extraction.
        /// </summary>
        private string _filePath;
        
        /// <summary>
        /// isDisposed flag
        /// </summary>
        private bool _disposed = false;

        #region Internal Members

        /// <summary>
        /// Gets or sets the alertbox.
        /// </summary>
        /// <value>
        /// The alertbox.
        /// </value>
        AlertBox alertBox { get; set; }

        /// <summary>
        /// Gets or sets the mainWindow.
        /// </summary>
        /// <value>
        /// The MainWindow.
        /// </value>
        MainWindow mainWindow { get; set; }
        #endregion

        #endregion

        #region Protected Methods

        /// <summary>
        /// Invokes the specified parameter.
        /// </summary>
        /// <param name="parameter"> The parameter.</param>
        protected override void Invoke(object parameter)
        {
            // Resolved again on every invocation from the application's main window; all three
            // branches read and write state on it.
            this.mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;
            // Raised before branching; the server worker's completion handler lowers it again.
            mainWindow.isImportDashboard = true;
            // Copies the display names present before the import into a new list, so later
            // additions to dashboardDisplayNames do not change this snapshot.
            mainWindow.prevDashboardCollection = mainWindow.dashboardDisplayNames.Values.ToList();
            // The branch is chosen by comparing the selected tab's header text to localized
            // resource strings, so the view's headers must match these resources exactly; with no
            // selected tab or no match, only the flags above are changed.
            if (Target.DataTabControl.SelectedItem != null && (Target.DataTabControl.SelectedItem as TabItem).Header.ToString() == ResourceWrapper.PublishWindowServerNameCaps)
            {
                this.mainWindow.IsImportFromServer = true;
                                                
                // This worker type offers Abort in addition to CancelAsync, which the abort
                // handler uses to stop a download or extraction that is already running.
                var backgroundWorker = new CancelSupportedBackgroundWorker { WorkerSupportsCancellation = true };
                // Passed to the worker as the fourth argument and forwarded to
                // ImportDashboardFromComputer, so cancelling it also reaches each per-dashboard
                // import.
                var tokenSource = new CancellationTokenSource();

                //// Initialize alert box
                this.mainWindow.AlertBox = new AlertBox { IsBusy = true, WaitingText = ResourceWrapper.WaitingIndicatorSubtitleImportDashboard, WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleImportDashboard };

                //// WPF-25738 WaitingIndicator disposed
                this.mainWindow.AlertBox.AbortButton.Click += (obj, arg) =>
                {
                    // Cancels the token first so downstream import work can observe it, then
                    // requests cancellation, then aborts and disposes the worker; an abort
                    // surfaces inside DoWork as ThreadAbortException.
                    tokenSource.Cancel();
                    backgroundWorker.CancelAsync();
                    backgroundWorker.Abort();
                    backgroundWorker.Dispose();
                };

                backgroundWorker.DoWork += (obje, args) =>
                {
                    try
                    {
                        // The argument list is built below as Target, mainWindow,
                        // DashboardDesigner, tokenSource; indices 0 and 3 are read here, so the
                        // order of those Add calls must be kept.
                        List<object> listargs = (List<object>)args.Argument;
                        ImportDashboard importDashboard = (ImportDashboard)listargs[0];
                        List<string> failCollection = new List<string>();
                        // Nothing is downloaded or logged unless at least one dashboard in some
                        // category is checked.
                        if (importDashboard.ImportViewModel.CategoriesList.Any(source => source.DashboardDetails.Any(i => i.IsChecked == true)))
                        {
                            foreach (var datatable in importDashboard.ImportViewModel.CategoriesList.Select(i => i.DashboardDetails))
                            {
                                foreach (var dashboard in datatable)
                                {
                                    // Server dashboards are matched to checked rows by name; Where
                                    // is evaluated lazily for each element, so it sees changes
                                    // made to dashboard.IsChecked inside this loop.
                                    foreach (var item in importDashboard.ImportViewModel.ServerDashboards.Where(i => i.Name == dashboard.DashboardName && dashboard.IsChecked == true))
                                    {
                                        if (item != null)
                                        {
                                            // The download is requested before the path checks, so
                                            // an item that is later rejected has still been
                                            // fetched from the server.
                                            ItemResponse downloadItem = DashboardServerUtilities.DownloadItem(item.Id, PublishType.Dashboard, null);
                                            // A millisecond timestamp is appended to the folder
                                            // name so repeated imports of the same dashboard get
                                            // distinct folders; a dashboard named Sales yields
                                            // DashboardsFolder + "Sales" + a 17-digit timestamp +
                                            // a backslash.
                                            string newtime = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                                            // The logger's parameter dictionary is shared state,
                                            // so it is cleared for each item to keep one item's
                                            // parameters from mixing with another's.
                                            EventLogger.ParameterDictionary.Clear();
                                            if (item.CategoryName != null)
                                            {
                                                EventLogger.ParameterDictionary.Add("Selected server category name", item.CategoryName);
                                            }
                                            EventLogger.ParameterDictionary.Add("Item Serialized", JsonConvert.SerializeObject(item, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                                            // Built by plain concatenation, so DashboardsFolder is
                                            // expected to end with a separator; the trailing
                                            // backslash lets the .sydx file name be appended
                                            // directly.
                                            this.mainWindow.ImportedDashboard = this.mainWindow.DashboardsFolder + item.Name + newtime + "\\";
                                            // The item is recorded as failed when the download did
                                            // not succeed, returned no bytes, or when its
                                            // server-supplied name makes the folder or file path
                                            // resolve outside its parent, for example a name
                                            // containing ..\.
                                            if (!downloadItem.Status || downloadItem.FileContent == null ||
                                                !IsWithinFolder(this.mainWindow.DashboardsFolder, this.mainWindow.ImportedDashboard) ||
                                                !IsWithinFolder(this.mainWindow.ImportedDashboard, this.mainWindow.ImportedDashboard + item.Name + ".sydx"))
                                            {
                                                failCollection.Add(item.Name);
                                            }
                                            else
                                            {
                                                if (dashboard.IsChecked)
                                                {
                                                    // Folders are created only after validation passes.
                                                    if (!Directory.Exists(this.mainWindow.DashboardsFolder))
                                                    {
                                                        Directory.CreateDirectory(this.mainWindow.DashboardsFolder);
                                                    }

                                                    if (!Directory.Exists(this.mainWindow.ImportedDashboard))
                                                    {
                                                        Directory.CreateDirectory(this.mainWindow.ImportedDashboard);
                                                    }

                                                    // The downloaded bytes are a zip archive saved with
                                                    // the .sydx extension, then extracted into the same
                                                    // folder that holds it.
                                                    File.WriteAllBytes(this.mainWindow.ImportedDashboard + item.Name + ".sydx", downloadItem.FileContent);
                                                    this.FilePath = this.mainWindow.ImportedDashboard + item.Name + ".sydx";
                                                    // Always .sydx here, since the path was built with
                                                    // that suffix; it is passed on to the import
                                                    // routine.
                                                    string extension = System.IO.Path.GetExtension(FilePath);
                                                    var extractPath = this.mainWindow.ImportedDashboard;
                                                    try
                                                    {
                                                        // The archive is deleted only after extraction
                                                        // succeeds.
                                                        ZipFile.ExtractToDirectory(FilePath, extractPath);
                                                        File.Delete(FilePath);
                                                    }
                                                    catch (System.Exception exception)
                                                    {
                                                        // A failed extraction is logged and reported, and
                                                        // the return leaves the whole DoWork handler, so
                                                        // later checked dashboards are not imported and the
                                                        // final event is not logged.
                                                        ExceptionLog.WriteExceptionLog(exception);
                                                        // The exception message text decides the alert:
                                                        // assembly-load failures get one message, and
                                                        // anything else is reported as an unsupported file.
                                                        if (exception.Message.Contains("Could not load file or assembly"))
                                                        {
                                                            AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, exception, MessageBoxImage.Error);
                                                        }
                                                        else
                                                        {
                                                            AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, exception, MessageBoxImage.Error);
                                                        }

                                                        return;
                                                    }

                                                    // Runs on the worker thread with the extracted
                                                    // folder, the extension, the archive path, fresh
                                                    // layout and settings objects, and the token from
                                                    // the argument list.
                                                    this.mainWindow.ImportDashboardFromComputer(extractPath, extension, this.FilePath, new DashboardLayout(), new DashboardSettings(), (CancellationTokenSource)listargs[3]);
                                                    // Unchecking the row makes the lazy Where filter
                                                    // reject any further server dashboard with the same
                                                    // name, so each checked row is imported at most
                                                    // once.
                                                    dashboard.IsChecked = false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Logged once after all categories are processed, with whatever
                            // parameters the dictionary then holds.
                            EventLogger.LogEvent("Import dashboard file from dashboard server", DesignerLogManager.EventLogger.Module.MainWindow);
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        //// Close busy dialog.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            // Alert state is UI-bound, so it is changed through the dispatcher
                            // because DoWork runs on a worker thread.
                            this.mainWindow.AlertBox.IsBusy = false;
                        }), DispatcherPriority.Background);
                        // Marks the run as cancelled for the completion handler.
                        args.Cancel = true;
                    }
                    catch (System.Exception exception)
                    {
                        //// Close busy dialog.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            this.mainWindow.AlertBox.IsBusy = false;
                        }), DispatcherPriority.Background);

                        // This text is the default message of AggregateException, which gets a
                        // dedicated alert; other exceptions are shown with their own details.
                        if (exception.Message == "One or more errors occurred.")
                        {
                            AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, exception, MessageBoxImage.Error);
                        }
                        else
                        {
                            AlertBox.Show(exception, MessageBoxImage.Error);
                        }

                        args.Cancel = true;
                        ExceptionLog.WriteExceptionLog(exception);
                    }
                };

                // Hides the busy alert and lowers the import flag whether the work succeeded,
                // failed or was cancelled.
                backgroundWorker.RunWorkerCompleted += (obje, args) =>
                {
                    this.mainWindow.AlertBox.IsBusy = false;
                    this.mainWindow.isImportDashboard = false;
                };
                List<object> bwargs = new List<object>();
                bwargs.Add(this.Target);
                bwargs.Add(this.mainWindow);
                bwargs.Add(this.mainWindow.DashboardDesigner);
                bwargs.Add(tokenSource);
                // The work starts before the dialog is asked to close and the report is marked
                // dirty, so the next two lines can run while a download is already in progress.
                backgroundWorker.RunWorkerAsync(bwargs);
                Target.ImportViewModel.IsClose = true;
                this.mainWindow.DashboardDesigner.CurrentDashboardReport.IsDirty = true;
            }
            else if (Target.DataTabControl.SelectedItem != null && (Target.DataTabControl.SelectedItem as TabItem).Header.ToString() == ResourceWrapper.ImportHeaderComputer)
            {
                // Closes the dialog and marks the report dirty before the local import runs
                // synchronously on the UI thread.
                Target.ImportViewModel.IsClose = true;
                this.mainWindow.DashboardDesigner.CurrentDashboardReport.IsDirty = true;
                if (this.mainWindow != null)
                {
                    this.mainWindow.IsImportFromComputer = true;
                    // Local imports are logged only when debug logging is enabled.
                    if (EventLogger.EventLog.IsDebugEnabled)
                    {
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("File path", this.Target.ImportViewModel.FilePath);
                        DesignerLogManager.EventLogger.LogEvent("Importing local dashboard file", DesignerLogManager.EventLogger.Module.MainWindow);
                    }

                    // Import Dashboard from local
                    this.mainWindow.CreateImportedDashboardDesinger(Target.ImportViewModel.FilePath);
                }
            }
            else if (Target.DataTabControl.SelectedItem != null && (Target.DataTabControl.SelectedItem as TabItem).Header.ToString() == ResourceWrapper.ImportRecentHeader)
            {
                // The recent branch does nothing unless a recent dashboard is checked; unlike the
                // server branch, its alert is held in this action's own alertBox, not on the main
                // window.
                if (Target.ImportViewModel.RecentDashboards.Any(source => source.IsChecked == true))
                {
                    var backgroundWorker = new CancelSupportedBackgroundWorker { WorkerSupportsCancellation = true };
                    var tokenSource = new CancellationTokenSource();

                    //// Initialize alert box
                    this.alertBox = new AlertBox { IsBusy = true, WaitingText = ResourceWrapper.WaitingIndicatorSubtitleImportDashboard, WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleImportDashboard };

                    //// WPF-25738 WaitingIndicator disposed
                    this.alertBox.AbortButton.Click += (obj, arg) =>
                    {
                        tokenSource.Cancel();
                        backgroundWorker.CancelAsync();
                        backgroundWorker.Abort();
                        backgroundWorker.Dispose();
                    };

                    backgroundWorker.DoWork += (obje, args) =>
                    {
                        // The whole loop is marshalled back to the UI thread, so imports run one
                        // after another on the dispatcher while the worker only frames the busy
                        // and completion sequence.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            foreach (var item in Target.ImportViewModel.RecentDashboards)
                            {
                                // Cleared and refilled for every recent item, checked or not.
                                EventLogger.ParameterDictionary.Clear();
                                DesignerLogManager.EventLogger.ParameterDictionary.Add("Count of recent dashboards", Target.ImportViewModel.RecentDashboards.Select(i => i.IsChecked == true) != null ?
                                                                                                            Target.ImportViewModel.RecentDashboards.Select(i => i.IsChecked == true).Count().ToString() : "No recent dashboards selected");

                                if (item.IsChecked == true)
                                {
                                    this.mainWindow.ImportedDashboard = item.DashboardPath;
                                    // isRecentDashboard is raised only around each
                                    // CreateImportedDashboardDesinger call and lowered right after
                                    // it.
                                    this.mainWindow.isRecentDashboard = true;
                                    this.mainWindow.CreateImportedDashboardDesinger(this.mainWindow.ImportedDashboard);
                                    this.mainWindow.isRecentDashboard = false;
                                }
                            }
                        }));
                    };
                    

                    // Closing the dialog and marking the report dirty wait until every recent
                    // import has run, unlike the server branch, which does both right after
                    // starting its worker.
                    backgroundWorker.RunWorkerCompleted += (obje, args) =>
                    {
                        Target.ImportViewModel.IsClose = true;
                        this.mainWindow.DashboardDesigner.CurrentDashboardReport.IsDirty = true;
                        this.alertBox.IsBusy = false;
                        this.mainWindow.isImportDashboard = true;
                    };
                    // The action is passed as the argument, but DoWork reaches Target and
                    // mainWindow through its closure instead.
                    backgroundWorker.RunWorkerAsync(this);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Determines whether the given path resolves to a location inside the given folder.
        /// </summary>
        /// <param name="baseFolder">The containing folder.</param>
        /// <param name="path">The path to check.</param>
        /// <returns><c>true</c> if the path lies inside the folder; otherwise, <c>false</c>.</returns>
        private static bool IsWithinFolder(string baseFolder, string path)
        {
            // A null or empty base folder is treated as the current directory; GetFullPath
            // resolves .. segments, so a path such as Base\..\Other ends up outside Base.
            string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // The trailing separator keeps a sibling such as C:\Dash2 from passing the prefix test
            // as if it were inside C:\Dash.
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                fullBase += Path.DirectorySeparatorChar;
            }

            // Case is ignored in the comparison; a path equal to the base folder with a trailing
            // separator also counts as inside.
            return Path.GetFullPath(path).StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Public Propeties

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string FilePath
        {
            get { return _filePath; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set { _filePath = value; this.OnPropertyChanged("FilePath"); }
        }
        
        private bool _isListVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is list visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is list visible; otherwise, <c>false</c>.
        /// </value>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsListVisible
        {
            get { return _isListVisible; }
            // Raises PropertyChanged on every assignment, like FilePath.
            set { _isListVisible = value; this.OnPropertyChanged("IsListVisible"); }
        }

        #endregion

        #region [Dispose and PropertyChanged event]

        /// <summary>
        /// Implement INotify property changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Dispose method to release unmanaged objects
        /// </summary>
        public void Dispose()
        {
           // Suppressing finalization is harmless here because the class declares no finalizer.
           Dispose(true);
           GC.SuppressFinalize(this);  
        }

        /// <summary>
        /// This event show to use the PropertyChanged event
        /// </summary>
        /// <param name="propertyName">Invoke property name</param>
        public void OnPropertyChanged(string propertyName)
        {
            // The event is raised only when at least one handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Dispose method to release unmanaged objects
        /// </summary>
        /// <param name="disposing">True - if unmanaged objects needs to be released</param>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "dashboardDesigner")]
        private void Dispose(bool disposing)
        {
            //// If you need thread safety, use a lock around these  
            //// operations, as well as in your methods that use the resource.
            if (_disposed)
            {
                // Repeat calls return here, so handlers are detached only once.
                return;
            }

            if (disposing)
            {
               if (this.PropertyChanged != null)
               {
                   // GetInvocationList returns a separate array, so removing handlers while
                   // looping over it is allowed; afterwards the event holds no subscribers.
                   foreach (PropertyChangedEventHandler handler in PropertyChanged.GetInvocationList())
                   {
                       PropertyChanged -= handler;
                   }
               }
            }

            //// Indicate that the instance has been disposed.
            _disposed = true;
        }
        #endregion
    }
}
