using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Localization;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Data.Json;
using Syncfusion.Dashboard.Base.DataExtracter;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Json.Base;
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

        private bool? _isDashboardReportOpened;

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
        /// The package file a dashboard is being imported from.
        /// </summary>
        internal string zipFilePath;

        /// <summary>
        /// The schema of the data source whose widgets are being opened.
        /// </summary>
        internal List<SchemaInfo> SchemaInfoCollection;

        internal FileStream _filterStream;

        internal FileStream _relationalReportFileStream;

        private DashboardReport globalFilterDashboardReport;

        /// <summary>
        /// How many dashboards the recent list keeps; also the length of the "Dashboard_" prefix
        /// that the names of new dashboards carry.
        /// </summary>
        private const int recentDashboardMaximum = 10;

        /// <summary>
        /// The recent data sources and dashboards that the designer lists.
        /// </summary>
        private List<ChildWindows.UserControls.ViewModel.DataCollection> _recentDataSourceList;

        private List<ChildWindows.ViewModel.RecentDashboard> _recentDashboardList;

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
        /// designer, a data source package (.syds) is imported into the open dashboard, and the
        /// folder an imported package was unpacked into (CreateImportedDashboardDesinger) adds its
        /// dashboards to the open ones. Runs
        /// on a worker; the source cancels the loading.
        /// </summary>
        internal void LoadDashboardReport(string fileName, CancellationTokenSource source)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            this.source = source ?? new CancellationTokenSource();
            if (Directory.Exists(fileName))
            {
                this.ImportDashboardFromComputer(fileName, FileAndDirectoryConstants.DashboardPackageExtension, fileName, new DashboardLayout(), new DashboardSettings(), this.source);
                return;
            }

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
        /// The message the designer's alerts show for an exception (the application's own).
        /// </summary>
        internal static string GetExceptionMessage(Exception exception)
        {
            return App.GetExceptionMessage(exception);
        }

        /// <summary>
        /// Whether this designer can open a package: one saved by a later version is refused
        /// with a message.
        /// </summary>
        internal bool IsCompatibleVersion(SettingsWithTitle settingsWithTitle)
        {
            Version packageVersion;
            if (settingsWithTitle == null || !Version.TryParse(settingsWithTitle.Version, out packageVersion) || packageVersion <= System.Reflection.Assembly.GetExecutingAssembly().GetName().Version)
            {
                return true;
            }

            CustomControls.AlertBox.Show("DD001", ResourceWrapper.AlertBoxOnOpeningHigherVersion, ResourceWrapper.NewerVersionDetail, null, MessageBoxImage.Warning);
            return false;
        }

        /// <summary>
        /// Brings the selections that widgets of an earlier version kept in their selected values
        /// (rows, items, ranges) into the filters this version keeps, once the dashboard of the
        /// layout is on the designer, as the dashboard service does when it shows such a
        /// dashboard: a widget saved without filter values takes those its old selection stands
        /// for (on its report's first dimension).
        /// </summary>
        internal void ReplaceOldPropertiesValuesToNewProperties(DashboardLayout dashboardLayout)
        {
            if (dashboardLayout == null || this.DashboardDesigner == null)
            {
                return;
            }

            DashboardReport dashboardReport = this.DashboardDesigner.CurrentDashboardReport;
            foreach (DashboardItem item in dashboardLayout.Layout.Where(i => i.SelectedFilterValues == null || i.SelectedFilterValues.Count == 0))
            {
                RelationalReport report = dashboardReport.Reports == null ? null : dashboardReport.Reports.FindReportByName(string.IsNullOrEmpty(item.ReportName) ? item.Name : item.ReportName);
                List<SelectedFilterValue> filters = VersionCompatibility.UpdateSelectedFilterValues(item, report);
                Modules.Controls.DashboardControl control;
                if (filters.Count == 0 || !dashboardReport.AddedControls.TryGetValue(item.Name, out control))
                {
                    continue;
                }

                item.SelectedFilterValues = filters;
                System.ComponentModel.DependencyPropertyDescriptor selectedFilters = System.ComponentModel.DependencyPropertyDescriptor.FromName("SelectedFilterInfo", control.GetType(), control.GetType());
                if (selectedFilters != null)
                {
                    selectedFilters.SetValue(control, new List<SelectedFilterValue>(filters));
                }
            }
        }

        /// <summary>
        /// Brings an old (.sydx) package's dashboard settings in line with this version before its
        /// dashboard is loaded: the selections its widgets kept in their selected values become
        /// filters, as for the layouts of newer packages.
        /// </summary>
        internal void ReplaceOldPropertiesValuesToNewPropertiesForOldSydx(DashboardSettings dashboardSettings)
        {
            if (dashboardSettings == null || dashboardSettings.Layout == null)
            {
                return;
            }

            foreach (DashboardItem item in dashboardSettings.Layout.Where(i => i.SelectedFilterValues == null || i.SelectedFilterValues.Count == 0))
            {
                RelationalReport report = dashboardSettings.RelationalReports == null ? null : dashboardSettings.RelationalReports.FindReportByName(string.IsNullOrEmpty(item.ReportName) ? item.Name : item.ReportName);
                item.SelectedFilterValues = VersionCompatibility.UpdateSelectedFilterValues(item, report);
            }
        }

        /// <summary>
        /// True, after telling the user so, when the package was made by the web version of the
        /// designer: its settings carry a version that names no build of this designer (which
        /// writes its own assembly version, see IsCompatibleVersion), so the package is opened in
        /// the web version instead.
        /// </summary>
        internal bool IsWebVersion(SettingsWithTitle settingsWithTitle)
        {
            Version packageVersion;
            if (settingsWithTitle == null || string.IsNullOrEmpty(settingsWithTitle.Version) || Version.TryParse(settingsWithTitle.Version, out packageVersion))
            {
                return false;
            }

            CustomControls.AlertBox.Show("DD023", ResourceWrapper.WebVersionDashboard, ResourceWrapper.UseWebVersion, null, MessageBoxImage.Warning);
            return true;
        }

        /// <summary>
        /// Puts a dashboard of a package on the designer open in the current tab: its canvas, culture,
        /// size, title and settings, then its widgets with their reports from the package.
        /// </summary>
        private void LoadDashboardLayout(Settings setting, DashboardSerializableParameters serializableParameter, DashboardLayout dashboardLayout, CancellationToken token)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new System.Action(() =>
            {
                DashboardDesigner designer = this.DashboardDesigner;
                designer.CurrentDashboardReport.FilePath = this.OverAllFilePath;
                if (dashboardLayout.CanvasLayout != null)
                {
                    designer.DesignCanvas.FromDeserializedLayoutChange = true;
                    designer.DesignCanvas.CanvasLayout = (DesignLayout.CanvasLayout)Enum.Parse(typeof(DesignLayout.CanvasLayout), dashboardLayout.CanvasLayout);
                }
                else
                {
                    designer.DesignCanvas.CanvasLayout = DesignLayout.CanvasLayout.DesktopFreeform;
                }

                if (serializableParameter.Settings != null)
                {
                    designer.CurrentDashboardReport.Culture = serializableParameter.Settings.Culture;
                }

                this.LoadSlider(dashboardLayout.SliderValues);
                designer.DesignCanvas.DeserializedHeight = dashboardLayout.RowCount * (designer.DesignCanvas.FreeformSize == 0 ? 55 : 110);
                designer.DesignCanvas.RowCount = 12;
                designer.DesignCanvas.ColumnCount = 24;

                string title = setting.TitleProperties != null && !string.IsNullOrEmpty(setting.TitleProperties.Title) ? setting.TitleProperties.Title : dashboardLayout.Title;
                designer.DesignPanel.DashboardTitle = title;
                designer.CurrentDashboardReport.DashboardDisplayName = title;
                designer.DesignPanel.DashboardDescription = setting.TitleProperties != null ? setting.TitleProperties.Description : dashboardLayout.Description;
                this.DeserializeDashboardDataSettings(designer, setting.TitleProperties, setting.DashboardProperties);
                this.ViewModel.AutoRefreshSetting = setting.RefreshSetting;
                this.ViewModel.PublishProperties = setting.PublishProperties;

                designer.DeserializeLayout(dashboardLayout.Layout, serializableParameter, false, false, false, false, token);
            }));
        }

        /// <summary>
        /// Whether the data sources of a package can be opened: those with user filters need the
        /// user signed in to the server the filters map users of, through the saved sign-in when
        /// not yet signed in; otherwise the user is told and the open stops.
        /// </summary>
        internal bool CheckUserFilterWithLogin(List<DataSource> dataSources)
        {
            if (dataSources == null || !dataSources.Any(dataSource => dataSource.UserFilters != null && dataSource.UserFilters.Count > 0))
            {
                return true;
            }

            if ((this.UserManager != null && this.UserManager.CurrentUser != null) || this.DeserializeLogOnDetails())
            {
                return true;
            }

            CustomControls.AlertBox.Show(ResourceWrapper.MismatchUserFilterinLoginWindow, MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
        }

        /// <summary>
        /// Renders the widgets of the dashboards of a package that were opened without them: each
        /// designer tab still marked for refresh.
        /// </summary>
        internal void LoadUnloadedDashboard()
        {
            foreach (DesignerTabItem tabItem in this.DesignerTab.Items.Cast<DesignerTabItem>().Where(i => i.ContentType == DesignerTabItemType.DashboardDesigner && i.isNeedRefresh).ToList())
            {
                DashboardDesigner designer = this.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(tabItem.Header.ToString()));
                if (designer != null && designer.isPartiallyLoaded)
                {
                    designer.RenderingWidgets(designer);
                    designer.isPartiallyLoaded = false;
                }

                tabItem.isNeedRefresh = false;
            }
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

        /// <summary>
        /// Loads data sources read from a package or a data source file: each gets its engine,
        /// its connection in the data source wizard's list and the reports of its widgets, under
        /// its name. The schema is the given one, or for null the tables and fields that the
        /// data source stores. A cancelled token stops before the next data source.
        /// </summary>
        public void LoadDataSources(IEnumerable<DataSource> dataSources, bool isPackageMode, bool fromImport, List<SchemaInfo> schemaInfos, string filePath, CancellationToken token)
        {
            if (dataSources == null)
            {
                return;
            }

            if (this.ViewModel.RelationalDataManagerList == null)
            {
                this.ViewModel.RelationalDataManagerList = new Dictionary<string, RelationalEngine>();
            }

            if (this.ViewModel.RelationalDashboardReportList == null)
            {
                this.ViewModel.RelationalDashboardReportList = new Dictionary<string, DashboardReport>();
            }

            foreach (DataSource dataSource in dataSources.ToList())
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                ConnectionSettings settings = dataSource.ConnectionProperties ?? new ConnectionSettings();
                string connectionString = dataSource.IsEncrypted || settings.IsEncrypted ? RelationalEngine.DecryptConnectionString(settings.ConnectionString) : settings.ConnectionString;
                // A SQLite file gone from where the user's file stood is read from a copy, beside the
                // extracts (TempDB), of the one an imported package holds (Resources\Data); a file that
                // stands is read there, as File > Open reads it again once the import is saved.
                string sqliteSource = settings.ConnectionType == ConnectionProviderType.SQLite ? connectionString.Split(';')[0] : null;
                string sqliteFile = sqliteSource?.Split('=')[1];
                string packagedDatabase = sqliteFile != null && Directory.Exists(filePath) && !File.Exists(sqliteFile) ? filePath + "Resources\\Data\\" + Path.GetFileName(sqliteFile) : null;
                if (File.Exists(packagedDatabase))
                {
                    Directory.CreateDirectory(EnvironmentFolder + "TempDB\\");
                    string database = EnvironmentFolder + "TempDB\\" + SQLiteExtracter.GenerateDBName() + ".db";
                    File.Copy(packagedDatabase, database);
                    connectionString = connectionString.Replace(sqliteSource, "Data Source=" + database);
                }

                List<SchemaInfo> schema = schemaInfos ?? GetSchemaInfos(dataSource);

                RelationalEngine dataEngine = new RelationalEngine() { User = this.ViewModel.User };
                dataEngine.ConnectionString = connectionString;
                dataEngine.DataSourceName = dataSource.Name;
                dataEngine.ConnectionType = settings.ConnectionType;
                dataEngine.OdbcDbmsServerType = settings.OdbcDbmsServerType;
                dataEngine.IsQueryMode = settings.IsQueryMode;
                dataEngine.QueryText = settings.QueryText;
                dataEngine.TableName = settings.TableName;
                dataEngine.ConnectionOption = settings.ConnectionOption;
                dataEngine.IsExtractMode = settings.IsExtractMode;
                dataEngine.InternalConnectionString = settings.IsInternalEncrypted ? RelationalEngine.DecryptConnectionString(settings.InternalConnectionString) : settings.InternalConnectionString;
                // A File source saved without its extract is copied again, all its tables into one
                // SQLite file, from the copy of its file the package holds (Resources\Data): in the
                // folder an import unpacked the package into (filePath), else in the opened package's.
                string packagedFile = settings.ConnectionType == ConnectionProviderType.File && string.IsNullOrEmpty(dataEngine.InternalConnectionString) ? (Directory.Exists(filePath) ? filePath : EnvironmentFolder + "TempDir\\") + "Resources\\Data\\" + Path.GetFileName(connectionString.Replace("FilePath = ", string.Empty).Split(';')[0]) : null;
                if (File.Exists(packagedFile))
                {
                    string extension = Path.GetExtension(packagedFile);
                    using (ExcelSchemaInfoHelper excelHelper = new ExcelSchemaInfoHelper(packagedFile, false))
                    {
                        if (!new[] { ".csv", ".tsv", ".txt", ".xer", ".json", ".JSON" }.Contains(extension))
                        {
                            excelHelper.PopulateSchemas();
                        }
                        else if (extension == ".json" || extension == ".JSON")
                        {
                            dataEngine.JsonDataInfo = new JsonDataInfo() { JsonTableInfoCollection = dataSource.JsonTableInfoCollection, ResultantJsonTables = JsonDataProvider.GetJsonTables(JsonDataProvider.GetJsonConnectionDetails(true, null, packagedFile), dataSource.JsonTableInfoCollection) };
                        }

                        string sqliteDBName = SQLiteExtracter.GenerateDBName();
                        foreach (SchemaInfo table in schema.Where(table => !table.IsExpression))
                        {
                            dataEngine.InternalConnectionString = this.ViewModel.MoveToSQLite(packagedFile, excelHelper.Workbook, table, settings.ConnectionType, sqliteDBName, dataEngine.JsonDataInfo, false, null, settings.IsLoadAllData, (settings.ConnectionParameters ?? new ConnectionParameters()).Separator);
                        }
                    }
                }

                dataEngine.StoredProcedureName = settings.StoredProcedureName;
                dataEngine.StoredProcedureCaption = settings.StoredProcedureCaption;
                dataEngine.OdbcServerSupportedKeywords = settings.OdbcServerSupportedKeywords;
                if (settings.QueryParameters != null && settings.QueryParameters.Count > 0)
                {
                    dataEngine.Parameters = settings.QueryParameters;
                }

                dataEngine.OriginalSchemaInfoCollection.AddRange(schema);
                foreach (FilterColumnSettings filterSettings in dataSource.InitialFilters)
                {
                    dataEngine.InitialFilterList.Add(FilterColumnSettings.GetInitialFilter(filterSettings, schema));
                }

                dataEngine.TableRelations.AddRange(dataSource.TableRelationshipInformation);
                dataEngine.MultiDataSourceJoinRelations = dataSource.MultiDataSourceJoinRelations;
                if (dataSource.PublishSettings != null)
                {
                    dataEngine.PublishSettings = dataSource.PublishSettings;
                }

                if (settings.ConnectionType != ConnectionProviderType.Internal)
                {
                    dataEngine.ServerModeDataProvider = new ServerDataProvider(connectionString, settings.ConnectionType, settings.OdbcDbmsServerType, true, dataEngine.User);
                }

                RelationalConnectionProperties connectionProperties = new RelationalConnectionProperties();
                connectionProperties.ConnectionString = connectionString;
                connectionProperties.DataEngine = dataEngine;
                connectionProperties.DataSourceName = dataSource.Name;
                connectionProperties.DataSourceDescription = dataSource.Description;
                connectionProperties.DataSourceId = dataSource.Id;
                connectionProperties.CanWrite = dataSource.CanWrite;
                connectionProperties.IsDipMode = dataSource.IsDipMode;
                connectionProperties.ExtractedDataFilePath = settings.ExtractedDataFilePath;
                connectionProperties.ConnectionParameters = settings.ConnectionParameters ?? new ConnectionParameters();
                connectionProperties.SchemaDetails = schema;
                foreach (Table table in dataSource.TreeViewSchemaInfo)
                {
                    connectionProperties.TablePositions.Add(new TablePosition() { Left = table.LocationX, Top = table.LocationY, Name = table.UniqueColumnName });
                }

                if (settings.ConnectionType == ConnectionProviderType.Internal)
                {
                    connectionProperties.ConnectionParameters.FilePath = connectionString;
                }

                DataSourceWizardViewModel.RdbDictionary.Remove(dataSource.Name);
                DataSourceWizardViewModel.RdbDictionary.Add(dataSource.Name, connectionProperties);
                this.ViewModel.RelationalDataManagerList.Remove(dataSource.Name);
                this.ViewModel.RelationalDataManagerList.Add(dataSource.Name, dataEngine);
                this.ViewModel.RelationalDashboardReportList.Remove(dataSource.Name);
                this.ViewModel.RelationalDashboardReportList.Add(dataSource.Name, new DashboardReport() { Reports = connectionProperties.Reports });

                // Each data source of a package carries the designer's user filters; each is kept once.
                if (this.UserFilters != null && dataSource.UserFilters != null)
                {
                    this.UserFilters.AddRange(dataSource.UserFilters.Where(userFilter => !this.UserFilters.Any(existing => existing.Name == userFilter.Name && existing.DataSource == userFilter.DataSource)).ToList());
                }

                if (settings.RelationalReports != null)
                {
                    foreach (RelationalReport report in settings.RelationalReports)
                    {
                        this.LoadRelationalReport(dataSource, schema, report, token);
                    }
                }
            }
        }

        /// <summary>
        /// The schema a data source stores: each table with its fields, as the designer's schema
        /// tree holds them.
        /// </summary>
        private static List<SchemaInfo> GetSchemaInfos(DataSource dataSource)
        {
            List<SchemaInfo> schemaInfos = new List<SchemaInfo>();
            foreach (Table table in dataSource.TreeViewSchemaInfo)
            {
                SchemaInfo tableInfo = new SchemaInfo()
                {
                    Key = table.TableKey,
                    ColumnName = table.Header,
                    Caption = table.Caption,
                    UniqueColumnName = table.UniqueColumnName,
                    TreeNodeType = table.NodeType,
                    PrimaryKeyColumn = table.PrimaryKeyColumn,
                    ExtractKey = table.ExtractKey,
                    IsExpression = table.IsExpression,
                    Expression = table.Expression,
                    DataSourceName = dataSource.Name
                };
                foreach (FieldInfo field in table.Fields)
                {
                    SchemaInfo column = field.ToSchemaInfo(dataSource.Name);
                    column.Parent = tableInfo;
                    column.ParentKey = tableInfo.Key;
                    tableInfo.SchemaInfoCollection.Add(column);
                }

                schemaInfos.Add(tableInfo);
            }

            return schemaInfos;
        }
    }
}
