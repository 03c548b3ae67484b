using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// What the designer asks of a data source's engine: the rows of a widget's report when its
    /// columns or filters change, the totals of its summary rows, its underlying rows, and the
    /// provider its server-mode queries (filter pop-ups, parameter values) go through.
    /// </summary>
    public partial class RelationalEngine
    {
        /// <summary>Gets or sets the provider the data source's server-mode queries go through.</summary>
        public ServerDataProvider ServerModeDataProvider { get; set; }

        /// <summary>Gets the SQL of the last query the engine ran.</summary>
        public string GeneratedQueryText { get; private set; }

        /// <summary>Gets or sets the signed-in user the queries run for.</summary>
        public CurrentUser User { get; set; }

        /// <summary>Gets or sets the content a web data source was read from.</summary>
        public WebResourceInformation WebResourceInformation { get; set; }

        /// <summary>Gets or sets how the server behind an ODBC ANSI SQL source limits rows (TOP or LIMIT), handed on to its queries.</summary>
        public Data.OdbcAnsiSql.OdbcServerSupportedKeywords OdbcServerSupportedKeywords { get; set; }

        /// <summary>Gets or sets the cube of an Analysis Services data source.</summary>
        public CubeEngine CubeEngine { get; set; }

        /// <summary>Gets or sets the user filters of the data source.</summary>
        public List<UserFilter> UserFilterList { get; set; } = new List<UserFilter>();

        /// <summary>Gets or sets the filter parameters of the dashboard's address.</summary>
        public string FilterParameters { get; set; }

        /// <summary>Gets or sets the names of the data source's calculated columns, each with its expression.</summary>
        public Dictionary<string, string> ExpressionInfo { get; set; } = new Dictionary<string, string>();

        /// <summary>Gets the columns of every table of the data source.</summary>
        public List<SchemaInfo> ColumnSchemaCollection
        {
            get { return (this.OriginalSchemaInfoCollection ?? new List<SchemaInfo>()).SelectMany(t => t.SchemaInfoCollection ?? new List<SchemaInfo>()).ToList(); }
        }

        /// <summary>Gets the database the connection string names (its Database or Initial Catalog).</summary>
        public string DataBaseName
        {
            get
            {
                var builder = new DbConnectionStringBuilder();
                try
                {
                    builder.ConnectionString = this.DecryptedConnectionString();
                }
                catch (ArgumentException)
                {
                    return string.Empty;
                }

                object name;
                return builder.TryGetValue("Database", out name) || builder.TryGetValue("Initial Catalog", out name) ? Convert.ToString(name, CultureInfo.InvariantCulture) : string.Empty;
            }
        }

        /// <summary>
        /// Fetches the rows of a widget's report after its columns or filters changed (all of
        /// them), and returns them with the report and the column added, for the widgets to show.
        /// </summary>
        public EngineChangedEventArgs NotifyOnActiveColumnsChanged(RelationalReport report, SchemaInfo addedSchemaInfo = null)
        {
            return this.NotifyOnActiveColumnsChanged(report, addedSchemaInfo, null);
        }

        /// <summary>
        /// Fetches the rows of a widget's report after its columns or filters changed, as much of
        /// them as the setting allows: rows <see cref="MinimalDataSetting.StartIndex"/> to
        /// <see cref="MinimalDataSetting.EndIndex"/> for minimal data, through
        /// <see cref="ServerModeDataProvider"/> when the fetch is restricted to the server, else all.
        /// </summary>
        public EngineChangedEventArgs NotifyOnActiveColumnsChanged(RelationalReport report, SchemaInfo addedSchemaInfo, MinimalDataSetting minimalDataSetting, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            var args = new EngineChangedEventArgs { RelationalReport = report, AddedSchemaInfo = addedSchemaInfo, CurrentReportName = report?.ReportName };
            if (report == null)
            {
                return args;
            }

            var schemas = WidgetSchemas(report);
            var filters = this.WidgetFilters(null, schemas.Concat(report.FilterElements));
            // A card's sparkline field gives the points of its own query (the card's), not the rows of the card's value.
            schemas.RemoveAll(i => i.AxisType == AxisType.SparklineTooltip);
            DataTable table;
            if (schemas.Count == 0)
            {
                table = new DataTable { Locale = CultureInfo.InvariantCulture };
            }
            else if (minimalDataSetting != null && minimalDataSetting.RestrictDataFetch && this.ServerModeDataProvider != null)
            {
                var parameters = this.ServerModeParameters(schemas);
                parameters.ViewerFilterList.AddRange(filters.Except(this.InitialFilterList));
                parameters.IsRawDataFetching = report.IsRawData;
                table = this.ServerModeDataProvider.GetTable(parameters);
            }
            else
            {
                var start = minimalDataSetting != null && minimalDataSetting.IsMinimalData ? minimalDataSetting.StartIndex : -1;
                var end = minimalDataSetting != null && minimalDataSetting.IsMinimalData ? minimalDataSetting.EndIndex : -1;
                var engine = report.IsBlendingWidget ? this.BlendedEngine(report, schemas) : this;
                table = report.IsRawData ? engine.GetRawData(schemas, filters, start, end) : engine.GetDataFromMainSource(report, schemas, filters, start, end);
                this.GeneratedQueryText = engine.GeneratedQueryText;
            }

            this.SetColumnCaption(table, schemas);
            args.ItemsSource = table;
            return args;
        }

        /// <summary>
        /// Fetches the rows of the named report of the collection (the active report when the
        /// collection has none of that name) for one widget of a dashboard being loaded; the
        /// designer runs one of these for each widget at the same time.
        /// </summary>
        public EngineChangedEventArgs FetchDataInParallel(RelationalReportCollection reports, RelationalReport activeReport, string reportName)
        {
            return this.FetchDataInParallel(reports, activeReport, reportName, null);
        }

        /// <summary>Fetches the rows of the named report, as much of them as the setting allows.</summary>
        public EngineChangedEventArgs FetchDataInParallel(RelationalReportCollection reports, RelationalReport activeReport, string reportName, MinimalDataSetting minimalDataSetting)
        {
            var report = reports?.FindReportByName(reportName) ?? activeReport;
            var args = this.NotifyOnActiveColumnsChanged(report, null, minimalDataSetting);
            args.CurrentReportName = reportName;
            return args;
        }

        /// <summary>
        /// Returns one row of the totals of the summary columns over the rows of the report that
        /// pass the filters (the grid's summary row).
        /// </summary>
        public DataTable GetSelectedNumericSchemaValues(List<SchemaInfo> summaryElements, List<SchemaInfo> groupElements, List<FilterColumn> filters, RelationalReport report)
        {
            var widgetFilters = this.WidgetFilters(filters, (groupElements ?? new List<SchemaInfo>()).Concat(summaryElements ?? new List<SchemaInfo>()));
            // A KPI column's summary takes its actual and target columns from the grid's columns.
            var query = new SqlQuery(this, (summaryElements ?? new List<SchemaInfo>()).Where(i => i != null).ToList(), widgetFilters, groupElements);
            var table = this.Execute(query.Select(true, -1, -1), query.Parameters);
            this.SetColumnCaption(table, summaryElements);
            return table;
        }

        /// <summary>
        /// Returns the rows behind a widget as they stand (nothing grouped or summarised), rows
        /// <paramref name="start"/> to <paramref name="end"/>: the widget's columns, or every column
        /// of the data source's tables when <paramref name="showAllFields"/> is set.
        /// </summary>
        public DataTable GetRawDataForWidgetsFromMainsource(List<SchemaInfo> schemas, List<FilterColumn> filters, bool applyInitialFiltersOnly, RelationalReport report, int start, int end, string userName, bool showAllFields)
        {
            var columns = showAllFields ? this.ColumnSchemaCollection : (schemas ?? new List<SchemaInfo>());
            return this.GetRawData(columns.Where(i => i != null).ToList(), this.WidgetFilters(filters, applyInitialFiltersOnly ? null : schemas), start, end);
        }

        /// <summary>
        /// Returns the rows of the given columns as they stand from the designer's extracted copy
        /// of a file or web data source (<paramref name="connectionString"/>, a SQLite file), read
        /// from the table of the first column (else the first selected table).
        /// </summary>
        public DataTable GetData(string connectionString, ConnectionProviderType connectionType, List<SchemaInfo> schemas, List<SchemaInfo> selectedTables)
        {
            var column = (schemas ?? new List<SchemaInfo>()).FirstOrDefault(i => i != null);
            var table = column != null && !string.IsNullOrEmpty(column.TableName) ? column.TableName : column?.Parent?.ColumnName ?? selectedTables?.FirstOrDefault()?.ColumnName;
            var dataSource = new DataSource { Name = this.DataSourceName };
            dataSource.ConnectionProperties.ConnectionType = ConnectionProviderType.SQLite;
            dataSource.ConnectionProperties.ConnectionString = connectionString;
            dataSource.ConnectionProperties.TableName = table;
            using (var copy = new RelationalEngine(dataSource))
            {
                return copy.GetRawData((schemas ?? new List<SchemaInfo>()).Where(i => i != null).ToList(), null, -1, -1);
            }
        }

        /// <summary>Returns the source's rows of the given columns that pass the filters, nothing grouped or summarised.</summary>
        internal DataTable GetRawData(List<SchemaInfo> schemas, List<FilterColumn> filters, int start, int end)
        {
            var query = new SqlQuery(this, schemas, filters);
            return this.Execute(query.SelectRows(start, end), query.Parameters);
        }

        /// <summary>
        /// A copy of the engine that reads the tables of every data source the widget's columns come
        /// from, joined as the data sources' joins say (the engines of the other sources are those of
        /// <see cref="BlendingDataEngine.BlendingEngines"/>, on this engine's server).
        /// </summary>
        private RelationalEngine BlendedEngine(RelationalReport report, List<SchemaInfo> schemas)
        {
            var names = new List<string> { this.DataSourceName }.Concat(schemas.Select(i => i.DataSourceName)).Where(i => !string.IsNullOrEmpty(i)).Distinct().ToList();
            var relations = report.MultiDataSourceJoinRelations != null && report.MultiDataSourceJoinRelations.Count > 0 ? report.MultiDataSourceJoinRelations : this.MultiDataSourceJoinRelations;
            var order = GetDatasourceOrder(names, relations);
            var parameters = new ServerDataProviderParameters
            {
                RelationalEngines = order.Select(n => n == this.DataSourceName ? this : BlendingDataEngine.BlendingEngines.FirstOrDefault(e => e.DataSourceName == n)).Where(e => e != null).ToList(),
                MultipleDataRelationships = GetRequiredRelationship(order, relations),
            };
            var blending = new BlendingQueryBuilder(this.ConnectionType, this.OdbcDbmsServerType);
            var builder = blending.Builder();
            var tables = blending.From(parameters, builder);
            var copy = (RelationalEngine)this.Clone();
            copy.BlendedTables = new KeyValuePair<string, List<KeyValuePair<string, object>>>(tables, builder.Parameters.ToList());
            return copy;
        }

        /// <summary>The parameters of a server-mode query of the given columns over this data source.</summary>
        private ServerDataProviderParameters ServerModeParameters(List<SchemaInfo> schemas)
        {
            var parameters = new ServerDataProviderParameters
            {
                ConnectionString = this.InternalConnectionString ?? this.ConnectionString,
                IsQueryMode = this.IsQueryMode,
                QueryText = this.QueryText,
                TemporaryTableName = this.TemporaryTableName,
                DatabaseConnection = this.DatabaseConnection,
                ConnectionOption = this.ConnectionOption,
                UserFilterList = this.UserFilterList,
                FilterParameters = this.FilterParameters,
            };
            parameters.SchemaInfoCollection.AddRange(schemas);
            parameters.OriginalSchemaInfoCollection.AddRange(this.OriginalSchemaInfoCollection ?? new List<SchemaInfo>());
            parameters.TableRelations.AddRange(this.TableRelations ?? new List<TableRelation>());
            parameters.InitialFilterList.AddRange(this.InitialFilterList);
            parameters.DashboardParameters.AddRange(this.DashboardParameters ?? new List<DashboardParameter>());
            foreach (var parameter in this.Parameters ?? new System.Collections.ObjectModel.ObservableCollection<QueryParameters>())
            {
                parameters.QueryParameters.Add(parameter);
            }

            return parameters;
        }

        /// <summary>The filters a widget's rows pass: the given ones, the data source's initial filters, then the filters of the columns.</summary>
        private List<FilterColumn> WidgetFilters(IEnumerable<FilterColumn> filters, IEnumerable<SchemaInfo> filteredColumns)
        {
            return (filters ?? Enumerable.Empty<FilterColumn>()).Concat(this.InitialFilterList)
                .Concat((filteredColumns ?? Enumerable.Empty<SchemaInfo>()).Select(i => i.FilterInfo)).Where(i => i != null).ToList();
        }

        /// <summary>The columns a widget's report shows: its columns, rows, calculations and KPI columns, each once.</summary>
        private static List<SchemaInfo> WidgetSchemas(RelationalReport report)
        {
            return report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).Concat(report.KpiElements).Where(i => i != null).Distinct().ToList();
        }
    }
}
