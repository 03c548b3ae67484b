/*
 * Lets the user pick widgets from a .sydw or .sydx package on this computer, or from widgets
 * downloaded from the dashboard server, and imports them into the current dashboard through the
 * command manager. LoadWidgets extracts a package, keeps its parameters and data sources, and
 * fills a by-name dictionary of its widgets, which the window shows as unchecked entries.
 * ImportWidgets hands the chosen items and that same state to an ImportWidgetCommand. Because all
 * of this state belongs to the last loaded package, the server path loads and imports each
 * download in turn. UpdateImportedReport renames a widget and its data source and records the last
 * ones renamed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.PublishHelpers;
using DashboardApplication.ViewModel;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Syncfusion.DashboardDesigner.Security.Model;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// View model of the widget import window: the widgets of a widget or dashboard file on this
    /// computer, or of the dashboard server; Import adds the checked ones, with their data sources,
    /// to the current dashboard through ImportWidgetCommand.
    /// </summary>
    public class ImportWidgetViewModel : ViewModelBase
    {
        /// <summary>
        /// Widgets of the last loaded package, keyed by Name. When names repeat, the first item is
        /// kept and the rest are skipped.
        /// </summary>
        private readonly Dictionary<string, DashboardItem> _dashboardItems = new Dictionary<string, DashboardItem>();

        /// <summary>
        /// Every data source of the last loaded package. The whole list goes to each import,
        /// whichever widgets are checked.
        /// </summary>
        private List<DataSource> _dataSources = new List<DataSource>();

        private Collection<WidgetInformation> _widgetCollection = new Collection<WidgetInformation>();

        private Collection<ItemDetail> _serverWidgets = new Collection<ItemDetail>();

        private string _filePath;

        private bool _isClose;

        private bool _isListVisible;

        private bool _isImportLoaderVisible;

        /// <summary>
        /// This flag and _isNewSydw record which branch of LoadWidgets ran. At most one is true,
        /// and both are false for a package with Settings.xml.
        /// </summary>
        private bool _isOldSydx;

        private bool _isNewSydw;

        public ImportWidgetViewModel()
        {
            this.MainWindow = Application.Current.MainWindow as MainWindow;
            this.BrowseCommand = new RelayCommand(this.BrowseCommandExecuted);
            this.ImportCommand = new RelayCommand(this.ImportCommandExecuted);
            this.CloseCommand = new RelayCommand(parameter => this.IsClose = true);
            this.LogOnCommand = new RelayCommand(this.LogOnCommandExecuted);
        }

        public MainWindow MainWindow { get; set; }

        /// <summary>The package the listed widgets were read from: their reports, and the Resources folder of their own files.</summary>
        internal DashboardSerializableParameters Package { get; private set; }

        public RelayCommand BrowseCommand { get; set; }

        public RelayCommand ImportCommand { get; set; }

        public RelayCommand CloseCommand { get; set; }

        public RelayCommand LogOnCommand { get; set; }

        public Collection<WidgetInformation> WidgetCollection
        {
            get { return _widgetCollection; }
            set { _widgetCollection = value; OnPropertyChanged("WidgetCollection"); }
        }

        public Collection<ItemDetail> ServerWidgets
        {
            get { return _serverWidgets; }
            set { _serverWidgets = value; OnPropertyChanged("ServerWidgets"); }
        }

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; OnPropertyChanged("FilePath"); }
        }

        public bool IsClose
        {
            get { return _isClose; }
            set { _isClose = value; OnPropertyChanged("IsClose"); }
        }

        public bool IsListVisible
        {
            get { return _isListVisible; }
            set { _isListVisible = value; OnPropertyChanged("IsListVisible"); }
        }

        public bool IsImportLoaderVisible
        {
            get { return _isImportLoaderVisible; }
            set { _isImportLoaderVisible = value; OnPropertyChanged("IsImportLoaderVisible"); }
        }

        /// <summary>The widget that UpdateImportedReport renamed last.</summary>
        public DashboardItem UpdatedDashboardItem { get; set; }

        /// <summary>The data source that UpdateImportedReport renamed last.</summary>
        public DataSource UpdatedDataSource { get; set; }

        /// <summary>
        /// Gives an imported widget and its data source their names in this dashboard; the
        /// data source gets a new id and its reports follow the widget's new name.
        /// </summary>
        public void UpdateImportedReport(string newDataSourceName, string newWidgetName, DataSource dataSource, DashboardItem dashboardItem)
        {
            // With a null data source only the widget is renamed, but its DataSource is still set
            // to the new name.
            if (dataSource != null)
            {
                dataSource.Name = newDataSourceName;
                dataSource.Id = Guid.NewGuid();
                // Only reports that carry the widget's old name are renamed. This runs before the
                // widget is renamed below, so the comparison still sees the old name. For example,
                // renaming widget Sales to Sales1 turns report Sales into Sales1 and leaves report
                // Costs as it is.
                dataSource.ConnectionProperties.RelationalReports.ForEach(report =>
                    { report.ReportName = report.ReportName == dashboardItem.Name ? newWidgetName : report.ReportName; });
            }

            dashboardItem.Name = newWidgetName;
            dashboardItem.ReportName = newWidgetName;
            dashboardItem.DataSource = newDataSourceName;
            // The caller can read back which widget and data source were changed last, even when
            // the data source is null.
            this.UpdatedDashboardItem = dashboardItem;
            this.UpdatedDataSource = dataSource;
        }

        private void BrowseCommandExecuted(object parameter)
        {
            // Unlike the dashboard import, this dialog accepts both .sydw and .sydx files.
            OpenFileDialog dialog = new OpenFileDialog { Filter = this.MainWindow.ResourceHandler.OrganizationName + " " + ResourceWrapper.OpenFileDialogWidgetFilterDashboardFiles + ".sydw, *.sydx)|*.sydw;*.sydx" };
            if (dialog.ShowDialog() == true)
            {
                this.FilePath = dialog.FileName;
                // Cancelling the dialog leaves the current path and list unchanged.
                this.LoadWidgets(dialog.FileName);
            }
        }

        /// <summary>
        /// Extracts a widget (.sydw) or dashboard (.sydx) package and lists its widgets: a package
        /// with Settings.xml lists the widgets of its dashboard layouts, a widget package with data
        /// sources its one widget, an older package the layout of its settings.
        /// </summary>
        private void LoadWidgets(string filePath)
        {
            // Cleared first so no widget of an earlier package remains, even when extraction fails
            // below.
            this._dashboardItems.Clear();
            // Every package is extracted to this same folder, which the designer is asked to clear
            // before extracting.
            string extractedFilePath = this.MainWindow.EnvironmentFolder + "ImportedWidgets\\";
            DashboardSerializableParameters parameters = new DashboardSerializableParameters();
            try
            {
                this.MainWindow.DashboardDesigner.ClearImportWidgetDirectory();
                parameters = new DashboardOrganizer(parameters, filePath, extractedFilePath).DeserializeDashboardPackageObjects();
            }
            catch (Exception exception)
            {
                // A failure is logged and shown with code DD003. The method returns before
                // Package, the data sources or the shown list change.
                ExceptionLog.WriteExceptionLog(exception);
                AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, exception, MessageBoxImage.Error);
                return;
            }

            this.Package = parameters;
            this._dataSources = parameters.DataSources.ToList();
            this._isOldSydx = false;
            this._isNewSydw = false;
            // Settings.xml is tested first, so a .sydw that contains it is also read through its
            // layouts.
            if (File.Exists(extractedFilePath + "Settings.xml"))
            {
                XmlSerializer layoutSerializer = new XmlSerializer(typeof(DashboardLayout));
                // Each file under Dashboards is one layout. A widget placed in several layouts is
                // listed once, because AddWidget keys on the name.
                foreach (string file in Directory.GetFiles(extractedFilePath + "Dashboards\\"))
                {
                    using (FileStream stream = new FileStream(file, FileMode.Open))
                    {
                        DashboardLayout layout = (DashboardLayout)layoutSerializer.Deserialize(stream);
                        layout.Layout.ForEach(this.AddWidget);
                    }
                }
            }
            else if (Path.GetExtension(filePath) == ".sydw" && Directory.Exists(extractedFilePath + "DataSources"))
            {
                this._isNewSydw = true;
                // Only the first report is listed. A missing or empty report list leaves the list
                // empty but still marks the package as a newer widget file.
                if (parameters.Reports != null && parameters.Reports.Count > 0 && parameters.Reports[0] != null)
                {
                    this.AddWidget(parameters.Reports[0].DashboardItem);
                }
            }
            else
            {
                this._isOldSydx = true;
                parameters.DashboardSettings.Layout.ForEach(this.AddWidget);
            }

            // The main window gets the same older-package flag that is later passed to the import
            // command.
            this.MainWindow.isOldSydxFile = this._isOldSydx;
            // Every entry starts unchecked. WidgetName is the key that the import looks up in the
            // dictionary, and the display name is only for showing.
            this.WidgetCollection = new Collection<WidgetInformation>(this._dashboardItems.Values
                .Select(item => new WidgetInformation { WidgetName = item.Name, WidgetDisplayName = item.DisplayName, IsChecked = false }).ToList());
            this.IsListVisible = true;
        }

        private void AddWidget(DashboardItem item)
        {
            if (item != null && !this._dashboardItems.ContainsKey(item.Name))
            {
                this._dashboardItems.Add(item.Name, item);
            }
        }

        /// <summary>
        /// Imports the checked widgets of the listed file, or downloads the checked server widgets
        /// and imports all of their widgets, each package with its own data sources.
        /// </summary>
        private void ImportCommandExecuted(object parameter)
        {
            List<string> names = this.WidgetCollection.Where(widget => widget.IsChecked).Select(widget => widget.WidgetName).ToList();
            // Checked names that are not in the dictionary are dropped.
            List<DashboardItem> items = names.Where(this._dashboardItems.ContainsKey).Select(name => this._dashboardItems[name]).ToList();
            bool imported = this.ImportWidgets(items);
            // Server widgets are tried only when no local widget was chosen, so checking both
            // imports only the local ones.
            if (items.Count == 0)
            {
                foreach (ItemDetail serverWidget in this.ServerWidgets.Where(widget => widget.IsChecked))
                {
                    ItemResponse response = DashboardServerUtilities.DownloadItem(serverWidget.Id, PublishType.Widget);
                    // A failed or empty download is skipped without a message, and the loop moves
                    // on to the next checked widget.
                    if (response == null || !response.Status || response.FileContent == null)
                    {
                        continue;
                    }

                    // A new Guid name for each download keeps several downloads from overwriting
                    // each other in the environment folder.
                    string downloadedPath = this.MainWindow.EnvironmentFolder + Guid.NewGuid() + ".sydw";
                    File.WriteAllBytes(downloadedPath, response.FileContent);
                    // FilePath is set so the import command receives the path of the downloaded
                    // file.
                    this.FilePath = downloadedPath;
                    this.LoadWidgets(downloadedPath);
                    // The next download replaces ImportedWidgets, the data sources and Package, so each is imported now.
                    imported |= this.ImportWidgets(this._dashboardItems.Values.ToList());
                }
            }

            // The window closes only when at least one import ran; if nothing was checked or every
            // download failed, it stays open.
            if (imported)
            {
                this.IsClose = true;
            }
        }

        /// <summary>Imports widgets of the package LoadWidgets read last, with its data sources.</summary>
        private bool ImportWidgets(List<DashboardItem> items)
        {
            // An empty selection does nothing and returns false, which keeps the window open.
            if (items.Count == 0)
            {
                return false;
            }

            // The loader flag is set before the command runs and cleared once Execute returns.
            this.IsImportLoaderVisible = true;
            // The command gets the whole data source list, both package-form flags, the current
            // file path and this view model. The token's source is not kept, so nothing here can
            // cancel it.
            DashboardCommandManagerInformation.SetCommand(new ImportWidgetCommand(items, this._dataSources, this.MainWindow.DashboardDesigner, this, this._isOldSydx, this._isNewSydw, this.FilePath, new CancellationTokenSource().Token));
            // The command is registered with SetCommand and then run through a new manager
            // instance.
            new DashboardCommandManagerInformation().Execute();
            this.IsImportLoaderVisible = false;
            return true;
        }

        private void LogOnCommandExecuted(object parameter)
        {
            LogOn logOn = new LogOn(LogOnType.UserLogOn, PublishType.Widget);
            logOn.ShowDialog();
            // Only a log-on that was not cancelled refreshes the list. Widgets the server marks as
            // not downloadable are left out, and a null response gives an empty list.
            if (!logOn.LogOnViewModel.IsCanceled)
            {
                var widgets = DashboardServerUtilities.GetWidgets();
                this.ServerWidgets = new Collection<ItemDetail>(widgets != null && widgets.Result != null ? widgets.Result.Where(item => item.CanDownload).ToList() : new List<ItemDetail>());
            }
        }
    }
}
