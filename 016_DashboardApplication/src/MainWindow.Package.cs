using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Model.DashboardCommandManager;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;

namespace DashboardApplication
{
    /// <summary>
    /// The state that opening, importing and downloading a dashboard package keeps on the main
    /// window, and the loading of a widget's relational report from a package.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Whether the package being opened is of the older .sydx layout.
        /// </summary>
        internal bool isOldSydxFile;

        /// <summary>
        /// Whether the dashboard being opened is already open in a tab.
        /// </summary>
        internal bool isAlreadyOpened;

        /// <summary>
        /// Whether the widgets being loaded come from an imported widget package.
        /// </summary>
        internal bool IsImportedWidget;

        /// <summary>
        /// The designer tab that was open before a widget was added to a new dashboard.
        /// </summary>
        internal DashboardDesigner tempCurrentDashboardDesinger;

        /// <summary>
        /// How the dashboard being opened came: imported (through Open, from the server or from
        /// this computer), copied, picked from the recent list or opened from disk.
        /// </summary>
        internal bool isImportDashboard;

        internal bool isImportDashboardUsingOpen;

        internal bool IsImportFromServer;

        internal bool IsImportFromComputer;

        internal bool isCopyDashboard;

        internal bool isRecentDashboard;

        internal bool isOpenedFromDisk;

        /// <summary>
        /// Whether the layout being opened is of the older canvas form.
        /// </summary>
        internal bool IsOldCanvas;

        private bool _isReportLoaded;

        private bool _isDashboardReportOpened;

        /// <summary>
        /// The name of the open package file, without its extension; null for a new package.
        /// </summary>
        internal string PackageName;

        /// <summary>
        /// The folder an imported dashboard is unpacked into.
        /// </summary>
        internal string ImportedDashboard;

        /// <summary>
        /// The path of the package whose dashboards are being opened.
        /// </summary>
        internal string OverAllFilePath;

        /// <summary>
        /// The file a file data source could not be found at, and that the user pointed to instead.
        /// </summary>
        internal string FailedFilePath;

        /// <summary>
        /// The data sources of the package being opened.
        /// </summary>
        internal List<DataSource> dataSourceCollection;

        /// <summary>
        /// The display names of the dashboards open before an import.
        /// </summary>
        internal List<string> prevDashboardCollection;

        /// <summary>
        /// The files of the package being read.
        /// </summary>
        internal FileStream _dashboardFileStream;

        internal FileStream _dataSourceFileStream;

        internal FileStream _settingsFileStream;

        /// <summary>
        /// The layout, and the objects of the package, that the dashboards being opened are built from.
        /// </summary>
        internal DashboardLayout dashboardLayout;

        internal DashboardSerializableParameters serializableParameter;

        /// <summary>
        /// The dashboard files of the package whose dashboards are being opened.
        /// </summary>
        private List<string> dashboardFiles;

        /// <summary>
        /// The answer to the save prompt while the designer closes.
        /// </summary>
        internal MessageBoxResult resultWhileSaving;

        /// <summary>
        /// Cancels the loading of the package being opened.
        /// </summary>
        internal CancellationTokenSource source;

        private readonly object relationalReportLock = new object();

        /// <summary>
        /// Opens a package file: a dashboard (.sydx, .sydb) or widget (.sydw) package opens in the
        /// designer, and a data source package (.syds) is imported into the open dashboard. Runs
        /// on a worker; the source cancels the loading.
        /// </summary>
        internal void LoadDashboardReport(string fileName, CancellationTokenSource source)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            this.source = source ?? new CancellationTokenSource();
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            if (extension.Equals(FileAndDirectoryConstants.DashboardDataSourceExtension))
            {
                DashboardSerializableParameters parameters = new DashboardOrganizer(new DashboardSerializableParameters(), fileName).DeserializeDashboardPackageObjects();
                DashboardCommandManagerInformation.SetCommand(new ImportDataSourceCommand(this.DashboardDesigner, parameters.DataSources.ToList(), fileName, this.source.Token));
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new System.Action(() =>
                {
                    new DashboardCommandManagerInformation().Execute();
                    DashboardCommandManagerInformation.EndTransaction();
                }));
                return;
            }

            this.OverAllFilePath = fileName;
            this.OpenDashboardFromComputer(fileName, extension, new DashboardLayout(), new DashboardSettings(), this.source.Token);
        }

        /// <summary>
        /// Opens each dashboard of an extracted package, in the order of its settings, with the
        /// package's objects; the source cancels the loading.
        /// </summary>
        internal void LoadSelectedDashboards(string tempExtractPath, List<string> dashboardFiles, CancellationTokenSource source)
        {
            this.dashboardFiles = dashboardFiles;
            this.source = source;
            this.serializableParameter = new DashboardOrganizer(new DashboardSerializableParameters(), tempExtractPath).DeserializeDashboardPackageObjects();
            this.LoadWidgetsAsync(this.serializableParameter.Settings);
        }

        /// <summary>
        /// Loads a widget's relational report read from a package into the reports of its data
        /// source, its elements joined to the columns of the source's schema.
        /// </summary>
        internal void LoadRelationalReport(DataSource dataSource, List<SchemaInfo> schemaInfos, RelationalReport relationalReport)
        {
            LoadRelationalReport(dataSource, schemaInfos, relationalReport, CancellationToken.None);
        }

        /// <summary>
        /// Loads a widget's relational report read from a package into the reports of its data
        /// source, its elements joined to the columns of the source's schema; nothing is loaded
        /// once the token is cancelled.
        /// </summary>
        internal void LoadRelationalReport(DataSource dataSource, List<SchemaInfo> schemaInfos, RelationalReport relationalReport, CancellationToken token)
        {
            if (dataSource == null || relationalReport == null || token.IsCancellationRequested)
            {
                return;
            }

            relationalReport.DataSourceName = dataSource.Name;
            if (schemaInfos != null)
            {
                List<SchemaInfo> columns = schemaInfos.Where(table => table != null && table.SchemaInfoCollection != null).SelectMany(table => table.SchemaInfoCollection).ToList();
                foreach (SchemaInfo element in relationalReport.ColumnElements.Concat(relationalReport.RowElements).Concat(relationalReport.Calculations).Concat(relationalReport.FilterElements).Where(element => element != null && element.Parent == null))
                {
                    SchemaInfo column = columns.FirstOrDefault(schema => schema.Key == element.Key);
                    if (column != null)
                    {
                        element.Parent = column.Parent;
                    }
                }
            }

            // Reports of one data source load in parallel, so the shared lists change under a lock.
            lock (this.relationalReportLock)
            {
                if (this.ViewModel.RelationalDashboardReportList == null)
                {
                    this.ViewModel.RelationalDashboardReportList = new Dictionary<string, DashboardReport>();
                }

                DashboardReport dashboardReport;
                if (!this.ViewModel.RelationalDashboardReportList.TryGetValue(dataSource.Name, out dashboardReport))
                {
                    dashboardReport = new DashboardReport();
                    if (DataSourceWizardViewModel.RdbDictionary != null && DataSourceWizardViewModel.RdbDictionary.ContainsKey(dataSource.Name))
                    {
                        dashboardReport.Reports = DataSourceWizardViewModel.RdbDictionary[dataSource.Name].Reports;
                    }

                    this.ViewModel.RelationalDashboardReportList.Add(dataSource.Name, dashboardReport);
                }

                RelationalReport existing = dashboardReport.Reports.FindReportByName(relationalReport.ReportName);
                if (existing != null)
                {
                    dashboardReport.Reports.Remove(existing);
                }

                dashboardReport.Reports.Add(relationalReport);
            }
        }
    }
}
