using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Data.Json;
using Syncfusion.Dashboard.Base.DataExtracter;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
using Syncfusion.Dashboard.Json.Base;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Syncfusion.DashboardService.Base.Model;
using Syncfusion.DashboardService.Base.Properties;
using Syncfusion.DashboardService.Caching;
using Syncfusion.DashboardService.Model;

namespace Syncfusion.DashboardService.Base
{
    /// <summary>
    /// The jobs that <c>methodName</c> names. Initialize extracts a dashboard package (.sydx) into
    /// the service's DashboardDirectory under a new instance id; every later call names that
    /// instance, whose package is read again from the folder and whose data engines stay cached.
    /// </summary>
    public partial class DashboardServiceBase
    {
        private static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

        private static string DashboardDirectory
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DashboardDirectory"); }
        }

        private static bool IsScriptMethod(string methodName)
        {
            return methodName == "GetCultureScript" || methodName == "GetCultureScriptForCustomWidget" || methodName == "GetScriptsForCustomWidget" || methodName == "GetCustomWidgetCoreFiles";
        }

        private string RunJob(DashboardServiceArguments arguments)
        {
            switch (arguments.MethodName)
            {
                case DashboardConstants.InitializeDashboard:
                    return this.Initialize(arguments);
                case DashboardConstants.LoadLayout:
                    return Serializer.Serialize(this.LoadLayout(arguments));
                case "GetDashboardCollection":
                    return Serializer.Serialize(this.GetDashboardCollection(arguments));
                case "GetWidgetInfo":
                    return Serializer.Serialize(this.GetWidgetInfo(arguments));
                case "GetDashboardParametersInfo":
                    return Serializer.Serialize(this.GetDashboardParametersInfo(arguments));
                case "GetUserFilterInfo":
                    return Serializer.Serialize(this.GetUserFilterInfo(arguments));
                case "GetColumnsForDashboardItem":
                    return Serializer.Serialize(this.GetColumnsForDashboardItem(arguments));
                case "GetValuesForSelectedColumn":
                    return Serializer.Serialize(this.GetValuesForSelectedColumn(arguments));
                case "GetExpressionTypes":
                    return Serializer.Serialize(GetExpressionTypes());
                case "GetCultureScript":
                    return GetCultureScripts(DashboardDataProcessor.FormatCultures.Concat(new[] { arguments.Culture }), FileAndDirectoryConstants.CultureDirectory, FileAndDirectoryConstants.CultureFileName, FileAndDirectoryConstants.CultureFileExtension);
                case "GetCultureScriptForCustomWidget":
                    return GetCultureScripts(new[] { arguments.Culture }, FileAndDirectoryConstants.CustomWidgetCultureDirectory, FileAndDirectoryConstants.CustomWidgetCultureFileName, FileAndDirectoryConstants.CustomWidgetCultureFileExtension);
                case "Cleanups":
                    return Serializer.Serialize(this.Cleanups(arguments));
                default:
                    throw new ArgumentException(string.Format(Resources.Culture, Resources.InvalidMethodName, arguments.MethodName));
            }
        }

        /// <summary>
        /// Extracts the package at dashboardPath and answers the new instance id and the names of
        /// its dashboards.
        /// </summary>
        private string Initialize(DashboardServiceArguments arguments)
        {
            if (string.IsNullOrEmpty(arguments.DashboardPath) || !File.Exists(arguments.DashboardPath))
            {
                throw new FileNotFoundException(string.Format(Resources.Culture, Resources.DashboardNotFound, arguments.DashboardPath));
            }

            string instanceId = Guid.NewGuid().ToString("N");
            string reportLocation = Path.Combine(DashboardDirectory, instanceId) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(reportLocation);
            new DashboardOrganizer(new DashboardSerializableParameters(), arguments.DashboardPath, reportLocation).DeserializeDashboardPackageObjects();
            arguments.InstanceId = instanceId;
            return Serializer.Serialize(new { InstanceId = instanceId, Dashboards = this.GetDashboardCollection(arguments) });
        }

        /// <summary>
        /// The folder of a loaded instance; an unknown instance is an error.
        /// </summary>
        private static string GetReportLocation(DashboardServiceArguments arguments)
        {
            string reportLocation = string.IsNullOrEmpty(arguments.InstanceId) || arguments.InstanceId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 ? null : Path.Combine(DashboardDirectory, arguments.InstanceId) + Path.DirectorySeparatorChar;
            if (reportLocation == null || !Directory.Exists(reportLocation))
            {
                throw new DirectoryNotFoundException(string.Format(Resources.Culture, Resources.DashboardNotFound, arguments.InstanceId));
            }

            return reportLocation;
        }

        /// <summary>
        /// Reads the loaded package into the model the data processor works on, with the dashboard
        /// that customObject's dashboardName names (the first one by default) as the current one.
        /// </summary>
        private static DashboardsPackage ReadPackage(string reportLocation, string dashboardName)
        {
            DashboardSettings settings;
            return ReadPackage(reportLocation, dashboardName, out settings);
        }

        private static DashboardsPackage ReadPackage(string reportLocation, string dashboardName, out DashboardSettings settings)
        {
            DashboardSerializableParameters parameters = new DashboardOrganizer(new DashboardSerializableParameters(), reportLocation).DeserializeDashboardPackageObjects();
            settings = parameters.DashboardSettings;
            var package = new DashboardsPackage();
            package.DataSources.AddRange(parameters.DataSources);
            package.Widgets.AddRange(parameters.Reports);
            package.FilterPanels.AddRange(parameters.FilterLayouts);
            package.SettingsWithTitle = parameters.Settings ?? package.SettingsWithTitle;
            package.DashboardParameters = parameters.DashboardParameters ?? package.DashboardParameters;
            foreach (var layout in parameters.DashboardLayouts)
            {
                var dashboard = new DashboardInformation { DashboardLayout = layout };
                dashboard.Widgets.AddRange(parameters.Reports.Where(report => layout.Widgets.Contains(report.DashboardItem.ReportName)));
                dashboard.DataSources.AddRange(parameters.DataSources);
                dashboard.Reports.AddRange(parameters.RelationalReports);
                dashboard.FilterPanel = parameters.FilterLayouts.FirstOrDefault(filter => filter.FilterId == layout.FilterId) ?? dashboard.FilterPanel;
                package.Dashboards.Add(dashboard);
            }

            package.CurrentDashboard = package.Dashboards.FirstOrDefault(dashboard => dashboard.DashboardLayout.Title == dashboardName) ?? package.Dashboards.FirstOrDefault() ?? package.CurrentDashboard;
            return package;
        }

        private static string GetDashboardName(DashboardServiceArguments arguments)
        {
            string name;
            return ReadCustomObject(arguments).TryGetValue("dashboardName", out name) ? name : null;
        }

        private List<string> GetDashboardCollection(DashboardServiceArguments arguments)
        {
            return ReadPackage(GetReportLocation(arguments), null).Dashboards.Select(dashboard => dashboard.DashboardLayout.Title).ToList();
        }

        /// <summary>
        /// The place and kind of each widget of the current dashboard and of its filter panel.
        /// </summary>
        private List<object> LoadLayout(DashboardServiceArguments arguments)
        {
            DashboardsPackage package = ReadPackage(GetReportLocation(arguments), GetDashboardName(arguments));
            var layout = new List<object>();
            foreach (Report report in package.CurrentDashboard.Widgets)
            {
                DashboardItem item = report.DashboardItem;
                DashboardItem place = GetPlace(package, item);
                layout.Add(new { Type = GetWidgetType(item), Layout = new LayoutInformation(place.Row, place.Column, place.ColumnSpan, place.RowSpan, item.Name, item.IsMasterFilter, item.Id.ToString(), item.ReportName, item.IsLinked) });
            }

            // The filter panel's widgets, placed by their index in the panel.
            List<FilterItem> filters = package.CurrentDashboard.FilterPanel.FilterItems;
            for (int index = 0; index < filters.Count; index++)
            {
                FilterItem item = filters[index];
                layout.Add(new { Type = GetWidgetType(item), FilterPanel = true, Layout = new LayoutInformation(index, item.Column, item.ColumnSpan, item.RowSpan, item.Name, item.IsMasterFilter, item.Id.ToString(), item.ReportName, item.DisplayName) });
            }

            return layout;
        }

        /// <summary>
        /// A widget's place: the designer keeps it in the dashboard's layout, apart from its report.
        /// </summary>
        private static DashboardItem GetPlace(DashboardsPackage package, DashboardItem item)
        {
            return package.CurrentDashboard.DashboardLayout.Layout.FirstOrDefault(i => i.ReportName == item.ReportName) ?? item;
        }

        /// <summary>
        /// The widget kind that <see cref="ConcreteWidgetFactory"/> knows an item by.
        /// </summary>
        private static string GetWidgetType(DashboardItem item)
        {
            if (item.WidgetType == ItemType.TreeMapControl)
            {
                return "TreeMap";
            }

            string type = item.GetType().Name;
            type = type.EndsWith("Item", StringComparison.Ordinal) ? type.Substring(0, type.Length - 4) : type;
            type = type.StartsWith("FilterPanel", StringComparison.Ordinal) ? type.Substring("FilterPanel".Length) : type;
            return type == "ComboBox" ? "FilterComboBox" : type == "Listbox" ? "ListBox" : type == "Slider" ? "RangeSlider" : type;
        }

        /// <summary>
        /// The data of one widget, computed by its widget class from its data source, with the
        /// filters and the drill path that customObject carries (selectedFilters, masterFilters,
        /// drilledData) and the widget's settings under their names (VirtualScrollingSettings,
        /// AllowFilterSettings, ControlDrilldownSettings). A widget of the filter panel answers
        /// through GetFilterPanelData.
        /// </summary>
        private Dictionary<string, object> GetWidgetInfo(DashboardServiceArguments arguments)
        {
            string reportLocation = GetReportLocation(arguments);
            DashboardSettings settings;
            DashboardsPackage package = ReadPackage(reportLocation, GetDashboardName(arguments), out settings);
            Report report = package.CurrentDashboard.GetReportByName(arguments.ControlName) ?? package.CurrentDashboard.Widgets.FirstOrDefault(widget => widget.DashboardItem.Name == arguments.ControlName);
            FilterItem filter = report != null ? null : package.CurrentDashboard.FilterPanel.FilterItems.FirstOrDefault(panelItem => panelItem.ReportName == arguments.ControlName || panelItem.Name == arguments.ControlName);
            DashboardItem item = report != null ? report.DashboardItem : filter;
            if (item == null)
            {
                throw new ArgumentException(string.Format(Resources.Culture, Resources.WidgetNotFound, arguments.ControlName));
            }

            // The widget reads its place from its item (its ConfigInfo's Row and Column), as LoadLayout gives it.
            DashboardItem place = report != null ? GetPlace(package, item) : item;
            item.Row = place.Row;
            item.Column = place.Column;
            item.RowSpan = place.RowSpan;
            item.ColumnSpan = place.ColumnSpan;

            var service = new DashboardService { _reportLocation = reportLocation, _xmlElementObject = settings };
            DashboardDataProcessor._resourceWrapper = service._resourceWrapper;
            using (var processor = new DashboardDataProcessor())
            {
                Dictionary<string, string> customObject = ReadCustomObject(arguments);
                processor.XmlDashboardsPackageObject = package;
                processor.CurrentDashboardSettings = package.GetCurrentDashboardSettings(package.CurrentDashboard.DashboardLayout.Title) ?? package.SettingsWithTitle.SettingCollection.FirstOrDefault();
                // The designer's package, which holds one or more dashboards, keeps its images and shapes under Resources\;
                // a package of the earlier one-dashboard layout keeps them at its root.
                processor.IsMultipleDashboard = Directory.Exists(Path.Combine(reportLocation, DashboardOrganizer.ResourceFolder));
                processor.Context = System.ServiceModel.Web.WebOperationContext.Current;
                processor.RelationalDataManagerList = GetDataEngines(arguments.InstanceId, package);
                // The widgets' user filters compare with the signed-in user the request names.
                CurrentUserData user = string.IsNullOrEmpty(arguments.CurrentUser) ? new CurrentUserData() : JsonConvert.DeserializeObject<CurrentUserData>(arguments.CurrentUser);
                foreach (RelationalEngine dataEngine in processor.RelationalDataManagerList.Values)
                {
                    dataEngine.User = new CurrentUser { UserName = user.UserName, FullName = user.FullName, Email = user.Email };
                }

                // The designer saves a dashboard's master/slave links on that dashboard's own settings; a package may also keep them package-wide.
                processor.MasterSlaveFilterActions = settings.MasterSlaveFilterActions.Concat(processor.CurrentDashboardSettings?.MasterSlaveFilterActions ?? new List<MasterSlaveFilterAction>()).ToList();
                processor.DashboardItem = item;
                RelationalEngine engine;
                processor.DataEngine = item.DataSource != null && processor.RelationalDataManagerList.TryGetValue(item.DataSource, out engine) ? engine : null;
                SetFilters(processor, package, customObject, item);

                IFactory widget = new ConcreteWidgetFactory().GetWidget(GetWidgetType(item), service);
                if (widget == null)
                {
                    throw new ArgumentException(string.Format(Resources.Culture, Resources.WidgetNotFound, arguments.ControlName));
                }

                widget.DashboardItem = item;
                widget.FilterPanelComboBox = filter as FilterPanelComboBox;
                widget.FilterPanelCheckBox = filter as FilterPanelCheckBox;
                widget.FilterPanelDatePicker = filter as FilterPanelDatePicker;
                widget.FilterPanelListBox = filter as FilterPanelListbox;
                widget.FilterPanelSlider = filter as FilterPanelSlider;
                widget.DashboardDataProcessor = processor;
                widget.VirtualScrollingSettings = ReadSettings(customObject, "VirtualScrollingSettings", widget.VirtualScrollingSettings);
                widget.ControlDrilldownSettings = ReadSettings(customObject, "ControlDrilldownSettings", widget.ControlDrilldownSettings);
                widget.AllowFilterSettings = ReadSettings(customObject, "AllowFilterSettings", widget.AllowFilterSettings);
                widget.ControlDrilldownSettings.ControlProperties = widget.ControlDrilldownSettings.ControlProperties ?? item;
                processor.VirtualScrollingSettings = widget.VirtualScrollingSettings;
                string drill;
                if (customObject.TryGetValue("drilledData", out drill))
                {
                    widget.ControlDrilldownSettings.Data = JsonConvert.DeserializeObject<string[]>(drill);
                    widget.ControlDrilldownSettings.ControlId = item.ReportName;
                }

                if (filter != null)
                {
                    return widget.GetFilterPanelData();
                }

                // Reports saved by earlier versions are brought to the current form first.
                widget.UpdateOldReports(package.CurrentDashboard.GetRelationalReportByName(item.ReportName), item);
                return widget.GetData();
            }
        }

        /// <summary>
        /// A widget's settings as customObject gives them under their name (a JSON object laid
        /// over the widget's own settings), or the widget's own.
        /// </summary>
        private static T ReadSettings<T>(Dictionary<string, string> customObject, string name, T settings)
            where T : class, new()
        {
            settings = settings ?? new T();
            string json;
            if (customObject.TryGetValue(name, out json))
            {
                JsonConvert.PopulateObject(json, settings);
            }

            return settings;
        }

        /// <summary>
        /// The filters of a widget call: its own selection (selectedFilters) and the selections of
        /// the master widgets that filter it (masterFilters), both lists of SelectedFilterValue.
        /// The package's master/slave actions tell which masters filter which widgets.
        /// </summary>
        private static void SetFilters(DashboardDataProcessor processor, DashboardsPackage package, Dictionary<string, string> customObject, DashboardItem item)
        {
            string filters;
            if (customObject.TryGetValue("selectedFilters", out filters))
            {
                item.SelectedFilterValues = JsonConvert.DeserializeObject<List<SelectedFilterValue>>(filters);
            }

            foreach (MasterSlaveFilterAction action in processor.MasterSlaveFilterActions)
            {
                processor.MasterSlaveRelationData.Add(new MasterSlaveRelation(action.MasterControlName, action.FilterActions.SelectMany(filterAction => filterAction.Slaves).Distinct().ToList()));
                var master = package.CurrentDashboard.GetRelationalReportByName(action.MasterControlName);
                if (master != null)
                {
                    processor.ColumnElements[action.MasterControlName] = new Dictionary<string, List<SchemaInfo>> { { master.DataSourceName, master.RowElements.Concat(master.ColumnElements).Concat(master.Calculations).ToList() } };
                    // A case toward another data source joins the master to that source's column, which its slaves there are filtered by.
                    foreach (var target in action.FilterActions.SelectMany(filterAction => filterAction.FilterCases).Where(filterCase => filterCase.TargetDataSource != master.DataSourceName && processor.RelationalDataManagerList.ContainsKey(filterCase.TargetDataSource)).GroupBy(filterCase => filterCase.TargetDataSource))
                    {
                        processor.ColumnElements[action.MasterControlName][target.Key] = processor.RelationalDataManagerList[target.Key].ColumnSchemaCollection.Where(column => target.Any(filterCase => filterCase.TargetColumn.UniqueColumn == column.UniqueColumnName)).Select(column => (SchemaInfo)column.Clone()).ToList();
                        processor.ColumnElements[action.MasterControlName][target.Key].ForEach(column => column.DataSourceName = target.Key);
                    }
                }
            }

            if (customObject.TryGetValue("masterFilters", out filters))
            {
                processor.CorrectedFilterData = JsonConvert.DeserializeObject<List<SelectedFilterValue>>(filters);
            }
        }

        /// <summary>
        /// The dashboard's parameters with the defaults the package stores; a value that
        /// customObject's parameters gives for one (the JSON that DashboardParameterModel.Clone
        /// reads: value, values, start/end or relativeDate) replaces its default.
        /// </summary>
        private List<DashboardParameterModel> GetDashboardParametersInfo(DashboardServiceArguments arguments)
        {
            DashboardsPackage package = ReadPackage(GetReportLocation(arguments), GetDashboardName(arguments));
            string values;
            var given = ReadCustomObject(arguments).TryGetValue("parameters", out values) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(values) : new Dictionary<string, object>();
            var parameters = new List<DashboardParameterModel>();
            foreach (var parameter in package.DashboardParameters.DashboardParameters)
            {
                // As DashboardParameterModel.Clone sets them for a given value: a relative date turned
                // into its dates, a custom range its own dates, and a list's default values (however many) a multiple selection.
                List<string> range = parameter.IsCustomDateRange ? new List<string> { parameter.RangeStartDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), parameter.RangeEndDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) } : GetRelativeDateRange(parameter.SelectedRelativeDate);
                var model = new DashboardParameterModel
                {
                    Id = parameter.ParameterID.ToString(),
                    ParameterName = parameter.ParameterName,
                    DataType = parameter.DataType,
                    Mode = parameter.Mode,
                    Data = parameter.DisplayValueMember,
                    CurrentUserDetail = parameter.CurrentUserDetail,
                    DefaultValue = parameter.DefaultValue,
                    Value = parameter.DefaultValue,
                    DefaultValueCollection = parameter.DefaultValueCollection,
                    ValueCollection = parameter.DefaultValueCollection,
                    IsCustomDateRange = parameter.IsCustomDateRange,
                    IsDateRange = parameter.IsEnableDateRange || (range != null && !parameter.IsCustomDateRange),
                    DefaultRange = range,
                    StartDate = range?[0],
                    EndDate = range?[1],
                    SelectedRelativeDate = parameter.SelectedRelativeDate,
                    DefaultSelectedRelativeDate = parameter.SelectedRelativeDate,
                    IsMultiSelectionListMode = parameter.Mode == ParameterMode.List
                };
                object value;
                if (given.TryGetValue(parameter.ParameterName, out value))
                {
                    model.DefaultValue = JsonConvert.SerializeObject(value);
                    model = model.Clone();
                }

                parameters.Add(model);
            }

            return parameters;
        }

        /// <summary>
        /// The start and end of a relative date ("last 7 days"), as DashboardParameterModel.Clone
        /// computes them for one given in a URL, or null for none or an unknown one.
        /// </summary>
        private static List<string> GetRelativeDateRange(string relativeDate)
        {
            var ranges = DashboardService.GetRelativeDateRangeForDashboardParameters(DashboardService.GetRelativeDateItemsFromApi(relativeDate, DashboardService.FormatRelativeDateFromApi(relativeDate)));
            return relativeDate != null && ranges.ContainsKey(relativeDate) ? ranges[relativeDate] : null;
        }

        /// <summary>
        /// The parameters that filter by the signed-in user, each with the user's name, full name
        /// or e-mail (as the parameter asks) from currentUser as its value.
        /// </summary>
        private List<DashboardParameterModel> GetUserFilterInfo(DashboardServiceArguments arguments)
        {
            CurrentUserData user = string.IsNullOrEmpty(arguments.CurrentUser) ? new CurrentUserData() : JsonConvert.DeserializeObject<CurrentUserData>(arguments.CurrentUser);
            var filters = this.GetDashboardParametersInfo(arguments).Where(parameter => parameter.CurrentUserDetail != CurrentUserType.None).ToList();
            foreach (DashboardParameterModel filter in filters)
            {
                filter.Value = filter.DefaultValue = filter.CurrentUserDetail == CurrentUserType.UserName ? user.UserName : filter.CurrentUserDetail == CurrentUserType.FullName ? user.FullName : user.Email;
            }

            return filters;
        }

        private static RelationalReport GetWidgetReport(DashboardsPackage package, string controlName)
        {
            RelationalReport report = package.CurrentDashboard.GetRelationalReportByName(controlName);
            if (report == null)
            {
                throw new ArgumentException(string.Format(Resources.Culture, Resources.WidgetNotFound, controlName));
            }

            return report;
        }

        /// <summary>
        /// The columns a widget is bound to.
        /// </summary>
        private List<object> GetColumnsForDashboardItem(DashboardServiceArguments arguments)
        {
            RelationalReport report = GetWidgetReport(ReadPackage(GetReportLocation(arguments), GetDashboardName(arguments)), arguments.ControlName);
            return report.RowElements.Concat(report.ColumnElements).Concat(report.Calculations).Select(column => (object)new { column.UniqueColumnName, column.Caption, column.DataType, ColumnType = column.ColumnType.ToString() }).ToList();
        }

        /// <summary>
        /// The distinct values of one column (customObject's columnName) of a widget, read from its
        /// data source.
        /// </summary>
        private List<object> GetValuesForSelectedColumn(DashboardServiceArguments arguments)
        {
            DashboardsPackage package = ReadPackage(GetReportLocation(arguments), GetDashboardName(arguments));
            RelationalReport report = GetWidgetReport(package, arguments.ControlName);
            string columnName;
            ReadCustomObject(arguments).TryGetValue("columnName", out columnName);
            SchemaInfo column = report.RowElements.Concat(report.ColumnElements).Concat(report.Calculations).FirstOrDefault(schema => schema.UniqueColumnName == columnName);
            if (column == null)
            {
                throw new ArgumentException(string.Format(Resources.Culture, Resources.WidgetNotFound, columnName));
            }

            var valuesReport = new RelationalReport { ReportName = report.ReportName, DataSourceName = report.DataSourceName };
            valuesReport.RowElements.Add(column);
            DataTable table = GetDataEngines(arguments.InstanceId, package)[report.DataSourceName].GetDataFromMainSource(valuesReport, new List<SchemaInfo> { column });
            return table.Rows.Cast<DataRow>().Select(row => row[column.UniqueColumnName] is DBNull ? null : row[column.UniqueColumnName]).Distinct().ToList();
        }

        /// <summary>
        /// The summaries an expression column can apply, each with its text in the service's
        /// language.
        /// </summary>
        private static List<object> GetExpressionTypes()
        {
            var wrapper = new ResourceHandler.DashboardResourceWrapper();
            return new[] { "Sum", "Average", "Count", "DCount", "Max", "Min", "StandardDeviation", "Var", "WeightedAverage" }
                .Select(type => (object)new { Type = type, Text = wrapper.ResourceWrapper("Expression" + type) }).ToList();
        }

        /// <summary>
        /// The culture scripts of the client for the given cultures (the request's culture and,
        /// for the widgets, the cultures their number formats use), read from the service's
        /// culture folder; a culture without a script is left out.
        /// </summary>
        private static string GetCultureScripts(IEnumerable<string> cultures, string directory, string fileName, string extension)
        {
            var script = new StringBuilder();
            foreach (string culture in cultures.Where(name => !string.IsNullOrEmpty(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0).Distinct())
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + directory + fileName + culture + extension;
                if (File.Exists(path))
                {
                    script.AppendLine(File.ReadAllText(path));
                }
            }

            return script.ToString();
        }

        /// <summary>
        /// One data engine per data source of the package, with the source's initial filters as the
        /// designer's Open gives them, kept in the cache for the instance.
        /// </summary>
        private static Dictionary<string, RelationalEngine> GetDataEngines(string instanceId, DashboardsPackage package)
        {
            CacheStore store = CacheManager.GetFromCache(instanceId);
            if (store == null)
            {
                store = new CacheStore(package.DataSources.ToDictionary(dataSource => dataSource.Name, dataSource => new RelationalEngine(dataSource) { InternalConnectionString = ExtractFileSource(instanceId, dataSource), InitialFilterList = dataSource.InitialFilters.Select(filterSettings => FilterColumnSettings.GetInitialFilter(filterSettings, dataSource.ConnectionProperties.SchemaDetails)).ToList() }), new List<MasterSlaveFilterAction>());
                CacheManager.AddToCache(instanceId, store);
            }

            return store.DataManagerList;
        }

        /// <summary>
        /// The extract a data source is read from. A file source that the designer saved with its
        /// file copied into the package's Resources\Data and without an extract is copied, each of
        /// its tables as the designer's extract copies that kind of file, into a SQLite file of the
        /// instance's folder (a source whose file the package does not hold gets none, so the other
        /// sources are still read). An extract the package names (a previewed package's, stored
        /// encrypted) is read as the designer opens it. A SQLite source whose file the package holds
        /// (Save, Publish with extract) is read from that copy, not where the designer's file stood.
        /// </summary>
        private static string ExtractFileSource(string instanceId, DataSource dataSource)
        {
            ConnectionSettings settings = dataSource.ConnectionProperties;
            string folder = Path.Combine(DashboardDirectory, instanceId) + Path.DirectorySeparatorChar;
            string connectionString = dataSource.IsEncrypted || settings.IsEncrypted ? RelationalEngine.DecryptConnectionString(settings.ConnectionString) : settings.ConnectionString;
            string sqliteSource = settings.ConnectionType == ConnectionProviderType.SQLite ? connectionString.Split(';')[0] : null;
            string packedDatabase = sqliteSource == null ? null : Path.Combine(folder, DashboardOrganizer.ResourceFolder, "Data", Path.GetFileName(sqliteSource.Split('=')[1].Trim()));
            if (File.Exists(packedDatabase))
            {
                settings.ConnectionString = connectionString.Replace(sqliteSource, "Data Source=" + packedDatabase);
                settings.IsEncrypted = false;
            }

            if (settings.ConnectionType != ConnectionProviderType.File || !string.IsNullOrEmpty(settings.InternalConnectionString))
            {
                return settings.IsInternalEncrypted ? RelationalEngine.DecryptConnectionString(settings.InternalConnectionString) : settings.InternalConnectionString;
            }

            string path = Path.Combine(folder, DashboardOrganizer.ResourceFolder, "Data", Path.GetFileName(connectionString.Replace("FilePath = ", string.Empty).Split(';')[0]));
            if (!File.Exists(path))
            {
                return null;
            }

            string dbName = SQLiteExtracter.GenerateDBName();
            string extension = Path.GetExtension(path);
            string extract = null;
            // The file is read once for all its tables: a JSON file's tables at the start, a
            // workbook when its first sheet is copied.
            JsonDataInfo json = extension == ".json" || extension == ".JSON" ? new JsonDataInfo { ResultantJsonTables = JsonDataProvider.GetJsonTables(JsonDataProvider.GetJsonConnectionDetails(true, null, path), dataSource.JsonTableInfoCollection) } : null;
            using (var workbook = new ExcelSchemaInfoHelper(path, false))
            {
                foreach (SchemaInfo table in settings.SchemaDetails.Where(table => !table.IsExpression))
                {
                    switch (extension)
                    {
                        case ".csv":
                        case ".tsv":
                        case ".txt":
                            extract = SQLiteExtracter.CSVToSQLite(path, table, dbName, settings.ConnectionParameters.Separator, folder);
                            break;
                        case ".xer":
                            extract = SQLiteExtracter.XERToSQLite(path, table, dbName, folder);
                            break;
                        case ".json":
                        case ".JSON":
                            extract = SQLiteExtracter.JsonToSQLite(table, dbName, json, folder);
                            break;
                        default:
                            if (workbook.Workbook == null)
                            {
                                workbook.PopulateSchemas();
                            }

                            extract = SQLiteExtracter.ExcelToSQLite(path, table, dbName, workbook.Workbook, settings.IsLoadAllData, folder);
                            break;
                    }
                }
            }

            return extract;
        }

        /// <summary>
        /// Ends an instance: its folder and its cached engines go.
        /// </summary>
        private bool Cleanups(DashboardServiceArguments arguments)
        {
            string reportLocation = GetReportLocation(arguments);
            CacheStore store = CacheManager.GetFromCache(arguments.InstanceId);
            if (store != null)
            {
                foreach (RelationalEngine engine in store.DataManagerList.Values)
                {
                    engine.Dispose();
                }

                CacheManager.AddToCache(arguments.InstanceId, new CacheStore(new Dictionary<string, RelationalEngine>(), new List<MasterSlaveFilterAction>()));
            }

            Directory.Delete(reportLocation, true);
            return true;
        }
    }
}
