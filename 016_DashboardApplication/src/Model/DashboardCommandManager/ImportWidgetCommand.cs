/*
 * Imports a set of widgets and their data sources into the open designer as an undoable command.
 * Execute walks the widgets in order: it gives each one a fresh Id, matches it to the supplied
 * data sources, asks about duplicates, renames colliding widgets and data sources, and lets
 * ImportWidgetViewModel produce the updated widget and data source. Widgets whose duplicate prompt
 * is answered Yes get their relational report and data engine loaded, and their source is taken
 * out of the list later passed to LoadDataSources. Execute then loads the collected data sources,
 * updates main-window state and deserializes the layout on the dispatcher thread. Undo deletes the
 * widgets by the names Execute recorded, along with the data sources stored in
 * _appliedDataSources.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;
using DashboardApplication.ChildWindows;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;


namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// Implements the ImportWidget Command
    /// </summary>
    public class ImportWidgetCommand : DashboardCommandBase, IDashboardCommand
    {
        /// <summary>
        /// To hold all the dashboard items(widgets)
        /// </summary>
        private List<DashboardItem> _dashboardItems;

        /// <summary>
        /// The _dashboard names
        /// </summary>
        private List<string> _dashboardNames = new List<string>();

        /// <summary>
        /// the data source Items
        /// </summary>
        private List<DataSource> _dataSources;

        /// <summary>
        /// The designer 
        /// </summary>
        private DashboardDesigner _designer;

        /// <summary>
        /// To hold _isOldSydxValue Value
        /// </summary>
        private bool _isOldSydx;

        /// <summary>
        /// To hold _isNewSydwValue Value
        /// </summary>
        private bool _isNewSydw;

        /// <summary>
        /// The viewmodel
        /// </summary>
        private ImportWidgetViewModel _viewmodel;

        /// <summary>
        /// The applied data sources
        /// </summary>
        private List<DataSource> _appliedDataSources;

        /// <summary>
        /// The relational report file stream
        /// </summary>
        private FileStream _relationalReportFileStream;

        /// <summary>
        /// The cancellation token
        /// </summary>
        private CancellationToken _token;

        /// <summary>
        /// To hold the importing file path
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportWidgetCommand"/> class.
        /// </summary>
        /// <param name="dashboardItems">The dashboard items.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <param name="designer">The designer.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="isOldSydx">Specifies the _isOldSydxValue</param>
        /// <param name="isNewSydw">Specifies the isNewSydw</param>
        /// <param name="token">Specifies the token</param>
        /// <param name="filePath">The file path.</param>
        internal ImportWidgetCommand(List<DashboardItem> dashboardItems, List<DataSource> dataSources, DashboardDesigner designer, ImportWidgetViewModel viewModel, bool isOldSydx, bool isNewSydw, string filePath, CancellationToken token)
        {
            // Only stores the arguments; all work happens in Execute, which checks _token before
            // each widget and again after the data sources load.
            _dashboardItems = dashboardItems;
            _dataSources = dataSources;
            _designer = designer;
            _viewmodel = viewModel;
            _isOldSydx = isOldSydx;
            _isNewSydw = isNewSydw;
            _token = token;
            _filePath = filePath;
        }

        /// <summary>
        /// Executes this command.
        /// </summary>
        public void Execute()
        {
            // dataSource and isImport are declared outside the loop, so each widget starts with the
            // values left by the previous one unless a matching data source resets them. The
            // answer to the duplicate prompt is each widget's own.
            var dataSourceColl = new List<DataSource>();
            var importedDashboardItems = new List<DashboardItem>();
            DataSource dataSource = null;
            bool isImport = false;
            foreach (var item in _dashboardItems)
            {
                // Cancelling returns at once, so nothing from this run reaches LoadDataSources or
                // DeserializeLayout, while names of widgets already handled stay in
                // _dashboardNames.
                if (_token.IsCancellationRequested)
                {
                    return;
                }

                //// To resolve the duplicate widget name
                string newWidgetName = string.Empty;
                string dataSourceName = string.Empty;
                // No is the default, so unless the duplicate prompt is answered Yes the relational
                // loading further down is skipped for this widget.
                var messageresult = MessageBoxResult.No;

                // Each imported widget gets a new Id instead of reusing the one stored in the
                // imported file.
                item.Id = Guid.NewGuid();
                // _appliedDataSources stays null until one Execute finishes; when the command runs
                // again, it replaces _dataSources with the sources that earlier run loaded.
                if (this._appliedDataSources != null)
                {
                    _dataSources = this._appliedDataSources;
                }

                if (item.DataSource != null && _dataSources != null && _dataSources.Count > 0)
                {
                    // A widget matches a data source either by Id, when it lists more than one
                    // unique data-source name of the form DataSource_ followed by that Id, or by a
                    // name equal to item.DataSource; several matches are each handled in turn, and
                    // each calls UpdateImportedReport.
                    foreach (DataSource temp in _dataSources.Where(i => (item.UniqueDataSourceNames != null && item.UniqueDataSourceNames.Count > 1 && item.UniqueDataSourceNames.Contains("DataSource_" + i.Id)) || i.Name == item.DataSource))
                    {
                        dataSource = temp.Clone() as DataSource;
                        // A data source flagged IsAlreadyChecked skips the duplicate check,
                        // keeping isImport from the previous match or widget and messageresult
                        // from earlier in this widget.
                        if (dataSource != null && !dataSource.IsAlreadyChecked && item.DataSource != null)
                        {
                            isImport = _designer.MainWindow.CheckDatasourcePresent(dataSource);
                            if (isImport)
                            {
                                // The answer decides the path: Yes keeps the data-source name and
                                // later loads its relational report and engine, while No falls
                                // through to the rename with the _Imported suffix.
                                messageresult = AlertBox.Show(dataSource.Name + " " + ResourceWrapper.DuplicateDataSourceConfirmation, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                            }
                        }

                        // Dispatcher.Invoke runs this check synchronously on the UI thread because
                        // it reads the open designers' widget collections; a widget whose name is
                        // already used in any open dashboard gets a generated name based on its
                        // widget type, or on WidgetName for custom widgets.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            if (this._designer.MainWindow.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.WidgetCollection.Keys.Contains(item.Name)))
                            {
                                newWidgetName = _designer.GetDashboardItemName(item.WidgetType.ToString().Equals("CustomWidget") ? item.WidgetName.ToString() : item.WidgetType.ToString(), string.Empty);
                            }
                        });

                        if (isImport)
                        {
                            if (messageresult == MessageBoxResult.No && dataSource != null)
                            {
                                // A rename is needed only when the relational connection
                                // dictionary already holds this name; the Id is also replaced if
                                // any stored connection refers to the same Id.
                                if (DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary != null && DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Keys.Contains(dataSource.Name))
                                {
                                    dataSourceName = _designer.MainWindow.ViewModel.UpdateDuplicateDataSourceName(dataSource.Name, "_Imported");
                                    if (DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Values.Any(i => i.DataSourceId == dataSource.Id))
                                    {
                                        dataSource.Id = Guid.NewGuid();
                                    }
                                }
                            }
                        }
                        else if (dataSource != null)
                        {
                            // When no duplicate was found, the same rename and Id rules still
                            // apply against the relational connection dictionary.
                            if (DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary != null && DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Keys.Contains(dataSource.Name))
                            {
                                dataSourceName = _designer.MainWindow.ViewModel.UpdateDuplicateDataSourceName(dataSource.Name, "_Imported");
                                if (DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Values.Any(i => i.DataSourceId == dataSource.Id))
                                {
                                    dataSource.Id = Guid.NewGuid();
                                }
                            }
                        }

                        //// To update the duplicate user filter
                        if (this._designer.MainWindow.UserFilters != null && dataSource != null && dataSource.UserFilters != null)
                        {
                            this._designer.MainWindow.ViewModel.UpdateUserFilterName(this._designer.MainWindow.UserFilters, dataSource.UserFilters);
                        }

                        // The view model receives the resolved names and falls back to the
                        // original ones when no rename happened; its UpdatedDataSource and
                        // UpdatedDashboardItem are read right after this call.
                        this._viewmodel.UpdateImportedReport(!string.IsNullOrEmpty(dataSourceName) ? dataSourceName : dataSource.Name, !string.IsNullOrEmpty(newWidgetName) ? newWidgetName : item.Name, dataSource, item);
                        // Data sources are collected once per name, so widgets that share a source
                        // load it only once.
                        if (this._viewmodel.UpdatedDataSource != null && dataSourceColl.All(i => i.Name != this._viewmodel.UpdatedDataSource.Name))
                        {
                            dataSourceColl.Add(this._viewmodel.UpdatedDataSource);
                        }
                    }
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (this._designer.MainWindow.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.WidgetCollection.Keys.Contains(item.Name)))
                        {
                            newWidgetName = _designer.GetDashboardItemName(item.WidgetType.ToString().Equals("CustomWidget") ? item.WidgetName.ToString() : item.WidgetType.ToString(), string.Empty);
                        }
                    });
                    // A widget with no usable source is imported with no data source.
                    this._viewmodel.UpdateImportedReport(string.Empty, !string.IsNullOrEmpty(newWidgetName) ? newWidgetName : item.Name, null, item);
                }

                // The final widget name is recorded for Undo, which looks widgets up by it; the
                // list is a field, so names from every Execute accumulate.
                this._dashboardNames.Add(this._viewmodel.UpdatedDashboardItem.Name);
                importedDashboardItems.Add(this._viewmodel.UpdatedDashboardItem);
                if (messageresult == MessageBoxResult.Yes)
                {
                    // The relational lists on the main view model are created on first use, before
                    // any entry is stored.
                    if (this._designer.MainWindow.ViewModel.RelationalDataManagerList == null)
                    {
                        this._designer.MainWindow.ViewModel.RelationalDataManagerList = new Dictionary<string, RelationalEngine>();
                    }

                    if (this._designer.MainWindow.ViewModel.RelationalDashboardReportList == null)
                    {
                        this._designer.MainWindow.ViewModel.RelationalDashboardReportList = new Dictionary<string, DashboardReport>();
                    }

                    // The connection properties are looked up by data-source name; dataSource here
                    // is the last one matched for this widget.
                    RelationalConnectionProperties connectionProperties = DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(dataSource.Name)).Value;
                    // Unless _isOldSydx is set without _isNewSydw, the relational report is read
                    // from the ImportedWidgets\Widgets folder: the first file whose name before
                    // its first dot is contained in UniqueReportName is deserialized.
                    if (!this._isOldSydx || this._isNewSydw)
                    {
                        Report report = new Report();
                        if (connectionProperties != null)
                        {
                            foreach (string widgetFilePath in Directory.GetFiles(this._designer.MainWindow.EnvironmentFolder + "ImportedWidgets\\Widgets\\"))
                            {
                                string[] filePathSplit = widgetFilePath.Split('\\');
                                string[] fileName = filePathSplit[filePathSplit.Length - 1].Split('.');
                                if (item.UniqueReportName.Contains(fileName[0]))
                                {
                                    using (this._relationalReportFileStream = new FileStream(widgetFilePath, FileMode.Open))
                                    {
                                        report = MainWindow.xmlWidgetSerializer.Deserialize(this._relationalReportFileStream) as Report;
                                        break;
                                    }
                                }
                            }

                            // The loaded relational report takes item.Name as its ReportName
                            // before it is loaded with the schema details from the connection
                            // properties.
                            if (report != null && report.RelationalReport != null && dataSource != null)
                            {
                                report.RelationalReport.ReportName = item.Name;
                                _designer.MainWindow.LoadRelationalReport(dataSource, connectionProperties.SchemaDetails, report.RelationalReport, this._token);
                            }
                        }
                    }
                    else if (connectionProperties != null)
                    {
                        // Otherwise the relational report comes from the data source's own
                        // connection properties, picked by a ReportName equal to the widget name.
                        _designer.MainWindow.LoadRelationalReport(dataSource, connectionProperties.SchemaDetails, dataSource.ConnectionProperties.RelationalReports.FirstOrDefault(j => j.ReportName.Equals(item.Name)), this._token);
                    }

                    if (dataSource != null)
                    {
                        // Any engine already stored under this name is removed first, because
                        // Dictionary.Add throws on a duplicate key.
                        if (this._designer.MainWindow.ViewModel.RelationalDataManagerList.Keys.Contains(dataSource.Name))
                        {
                            this._designer.MainWindow.ViewModel.RelationalDataManagerList.Remove(dataSource.Name);
                        }

                        if (connectionProperties != null)
                        {
                            this._designer.MainWindow.ViewModel.RelationalDataManagerList.Add(dataSource.Name, connectionProperties.DataEngine);
                        }
                    }

                    // Taking the source out of the collected list keeps LoadDataSources below from
                    // loading it again, provided the list holds an element equal to it.
                    dataSourceColl.Remove(dataSource);
                }
            }

            // All collected sources are loaded in one call, together with the ImportedWidgets
            // folder path.
            if (dataSourceColl != null && dataSourceColl.Count > 0)
            {
                this._designer.MainWindow.LoadDataSources(dataSourceColl, true, true, this._designer.MainWindow.EnvironmentFolder + "ImportedWidgets\\", this._token);
            }

            // A cancel during loading stops the command before any main-window state changes or
            // any layout is built.
            if (_token.IsCancellationRequested)
            {
                return;
            }

            // The main window's dataSources is replaced with this run's list, while
            // OverAllDatasourceCollection is created if needed and then appended to.
            this._designer.MainWindow.dataSources = dataSourceColl;
            if (this._designer.MainWindow.OverAllDatasourceCollection == null)
            {
                this._designer.MainWindow.OverAllDatasourceCollection = new List<DataSource>();
            }

            this._designer.MainWindow.OverAllDatasourceCollection.AddRange(dataSourceColl);
            // _dataSources takes the value _appliedDataSources had before this run, and
            // _appliedDataSources then holds this run's sources for Undo and the next Execute.
            this._dataSources = this._appliedDataSources;
            this._appliedDataSources = dataSourceColl;
            // IsImportedWidget stays true only while the layout is deserialized below and is
            // cleared once that finishes.
            this._designer.MainWindow.IsImportedWidget = true;
            if (this._designer.MainWindow.DashboardDesignerCollection.Count != this._designer.MainWindow.dashboardDisplayNames.Count)
            {
                this._designer.MainWindow.isAlreadyOpened = true;
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                // The layout is built on the UI thread from the updated widgets and the view
                // model's Package; afterwards the main window is activated if it is not already
                // active.
                this._designer.DeserializeLayout(importedDashboardItems, this._viewmodel.Package, this._isOldSydx, this._isNewSydw, true, false, this._token);
                if (!(Application.Current.MainWindow as MainWindow).IsActive)
                {
                    (Application.Current.MainWindow as MainWindow).Activate();
                }

                // When a control designer tab is selected, it gets the currently selected data
                // source if it has none, and its property overlay is hidden.
                if (this._designer.MainWindow.DesignerTab.SelectedItem is DesignerTabItem && (this._designer.MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.Control)
                {
                    ControlDesigner controlDesigner = (this._designer.MainWindow.DesignerTab.SelectedItem as DesignerTabItem).Content as ControlDesigner;
                    if (controlDesigner.DataSourceItem == null)
                    {
                        controlDesigner.DataSourceItem = this._designer.MainWindow.ViewModel.SelectedDataSource;
                    }

                    controlDesigner.PropertyOverlay.Visibility = Visibility.Collapsed;
                }
            });

            this._designer.MainWindow.IsImportedWidget = false;
            // isOldSydxFile is cleared as well, so the next load starts without it.
            this._designer.MainWindow.isOldSydxFile = false;
        }

        /// <summary>
        /// Undo the executed command by command history panels
        /// </summary>
        public void Undo()
        {
            // Names are removed in the order they were added; the loop returns at the first name
            // missing from the current report, leaving any later widgets in place.
            foreach (var dashboardName in this._dashboardNames)
            {
                if (!this._designer.CurrentDashboardReport.WidgetCollection.ContainsKey(dashboardName))
                {
                    return;
                }
                // The widget is looked up among the canvas children by Name, then taken from the
                // report's WidgetCollection if no child matches.
                FrameworkElement child = this._designer.DesignCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(i => i.Name == dashboardName) ?? this._designer.DesignCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(i => i.Name == dashboardName);
                if (child == null)
                {
                    child = this._designer.CurrentDashboardReport.WidgetCollection[dashboardName] as FrameworkElement;
                }

                DashboardControlDeleteCommand cmd = new DashboardControlDeleteCommand(child, this._designer, this._designer.DesignCanvas, this._designer.CurrentDashboardReport, true);
                cmd.Execute();
                // The data-source delete runs once per widget name, each time with the same
                // _appliedDataSources list from the last Execute.
                DeleteDataSourceCommand dataSourceCommand = new DeleteDataSourceCommand(this._designer.MainWindow.DesignerTab.DataSourceContainer, this._designer, this._appliedDataSources);
                dataSourceCommand.Execute();
            }
        }
    }
}
