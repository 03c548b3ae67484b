using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Data.Sqlite;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization.Serialization.DataSources;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// Queries the data source that a <see cref="DataSource"/> describes: SQLite files, CSV files
    /// (loaded into an in-memory SQLite database), PostgreSQL, MySQL/MariaDB and SQL Server. Each
    /// query groups the dimension columns, summarises the measure columns, applies the filters and
    /// the sorting of the columns, and returns the rows under the columns' unique names. Filter
    /// values always go to the server as parameters.
    /// </summary>
    public partial class RelationalEngine : IDisposable, ICloneable
    {
        private ConnectionSettings connectionProperties;

        private SqliteConnection csvConnection;

        public RelationalEngine(DataSource dataSource)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException(nameof(dataSource));
            }

            this.connectionProperties = dataSource.ConnectionProperties ?? new ConnectionSettings();
            this.DataSourceName = dataSource.Name;
            this.ConnectionType = this.connectionProperties.ConnectionType;
            this.IsQueryMode = this.connectionProperties.IsQueryMode;
            this.OriginalSchemaInfoCollection = this.connectionProperties.SchemaDetails;
            this.MaxAndMinValues = new Dictionary<string, object>();
            this.PublishSettings = new PublishSettings();
            this.TableRelations.AddRange(dataSource.TableRelationshipInformation ?? new List<TableRelation>());
        }

        /// <summary>An engine with no data source yet, as the switcher makes one to refill a stored procedure's rows.</summary>
        public RelationalEngine()
            : this(new DataSource())
        {
        }

        public ConnectionProviderType ConnectionType { get; set; }

        /// <summary>Gets or sets the connection string of the data source (encrypted when its settings say so).</summary>
        public string ConnectionString
        {
            get { return this.connectionProperties.ConnectionString; }
            set { this.connectionProperties.ConnectionString = value; }
        }

        /// <summary>Gets or sets the connection string preview reads the data source's extracted copy with.</summary>
        public string InternalConnectionString
        {
            get { return this.connectionProperties.InternalConnectionString; }
            set { this.connectionProperties.InternalConnectionString = value; }
        }

        public OdbcDbmsType OdbcDbmsServerType
        {
            get { return this.connectionProperties.OdbcDbmsServerType; }
            set { this.connectionProperties.OdbcDbmsServerType = value; }
        }

        /// <summary>Gets or sets the table rows are read from (the first table of the source when empty).</summary>
        public string TableName
        {
            get { return this.connectionProperties.TableName; }
            set { this.connectionProperties.TableName = value; }
        }

        /// <summary>Gets or sets the query rows are read from in query mode.</summary>
        public string QueryText
        {
            get { return this.connectionProperties.QueryText; }
            set { this.connectionProperties.QueryText = value; }
        }

        public ConnectionOption ConnectionOption
        {
            get { return this.connectionProperties.ConnectionOption; }
            set { this.connectionProperties.ConnectionOption = value; }
        }

        public string StoredProcedureName
        {
            get { return this.connectionProperties.StoredProcedureName; }
            set { this.connectionProperties.StoredProcedureName = value; }
        }

        public string StoredProcedureCaption
        {
            get { return this.connectionProperties.StoredProcedureCaption; }
            set { this.connectionProperties.StoredProcedureCaption = value; }
        }

        /// <summary>Gets or sets whether the source's rows are read from an extracted copy.</summary>
        public bool IsExtractMode
        {
            get { return this.connectionProperties.IsExtractMode; }
            set { this.connectionProperties.IsExtractMode = value; }
        }

        public bool IsLoadAllData
        {
            get { return this.connectionProperties.IsLoadAllData; }
            set { this.connectionProperties.IsLoadAllData = value; }
        }

        /// <summary>Gets or sets the parameters of the source's query or stored procedure.</summary>
        public ObservableCollection<QueryParameters> Parameters
        {
            get { return this.connectionProperties.QueryParameters; }
            set { this.connectionProperties.QueryParameters = value; }
        }

        /// <summary>Gets or sets the dashboard parameters the query's parameters take their values from.</summary>
        public List<DashboardParameter> DashboardParameters
        {
            get { return this.connectionProperties.DashboardParameters; }
            set { this.connectionProperties.DashboardParameters = value; }
        }

        /// <summary>Gets or sets the filters the data source applies before any widget's.</summary>
        public List<FilterColumn> InitialFilterList { get; set; } = new List<FilterColumn>();

        /// <summary>Gets or sets the tables of a JSON data source.</summary>
        public Data.Json.JsonDataInfo JsonDataInfo { get; set; }

        public string OracleSchemaName { get; set; }

        /// <summary>Gets or sets the calculated column being edited.</summary>
        public SchemaInfo SelectedExpression { get; set; }

        public ParameterInfo StoredProcedureParameterInfo { get; set; }

        /// <summary>Gets or sets the temporary table a stored procedure's rows are put in (its name quoted, as [#name]).</summary>
        public string TemporaryTableName { get; set; }

        /// <summary>Gets or sets the open connection the temporary table lives on.</summary>
        public DbConnection DatabaseConnection { get; set; }

        public string DataSourceName { get; set; }

        /// <summary>Gets or sets whether the source is a query rather than a table.</summary>
        public bool IsQueryMode { get; set; }

        /// <summary>Gets or sets the tables of the data source, each with its columns.</summary>
        public List<SchemaInfo> OriginalSchemaInfoCollection { get; set; }

        public PublishSettings PublishSettings { get; set; }

        /// <summary>Gets or sets whether the widget needs the least and greatest summaries of its measures (<see cref="MaxAndMinValues"/>).</summary>
        public bool IsMaxAndMinTableNeed { get; set; }

        /// <summary>Gets the least ("Min_" + column) and greatest ("Max_" + column) summaries the widget keeps.</summary>
        public Dictionary<string, object> MaxAndMinValues { get; private set; }

        /// <summary>
        /// Decrypts a connection string that the designer stored encrypted (DES, Base64 text).
        /// </summary>
        public static string DecryptConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                return connectionString;
            }

            using (var des = new DESCryptoServiceProvider())
            using (var memory = new MemoryStream(Convert.FromBase64String(connectionString)))
            using (var stream = new CryptoStream(memory, des.CreateDecryptor(Encoding.ASCII.GetBytes("CHANGEME"), Encoding.ASCII.GetBytes("InitVector")), CryptoStreamMode.Read))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Returns the key a column is queried by: its table and column names quoted as the
        /// provider (or the ODBC source's database) quotes names.
        /// </summary>
        public static string GetKey(ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType, string tableName, string columnName, string connectionString)
        {
            string open = "\"", close = "\"";
            if (connectionType == ConnectionProviderType.SqlServer || connectionType == ConnectionProviderType.AZURE || (connectionType == ConnectionProviderType.Odbc && odbcDbmsType == OdbcDbmsType.Sql))
            {
                open = "[";
                close = "]";
            }
            else if (connectionType == ConnectionProviderType.MySql || connectionType == ConnectionProviderType.Hive || (connectionType == ConnectionProviderType.Odbc && (odbcDbmsType == OdbcDbmsType.MySql || odbcDbmsType == OdbcDbmsType.Hive)))
            {
                open = close = "`";
            }

            return (string.IsNullOrEmpty(tableName) ? string.Empty : open + tableName + close + ".") + open + columnName + close;
        }

        /// <summary>Returns the first day (Sunday) of a week of a year; the first week starts on the year's first day.</summary>
        public static DateTime GetDateFromWeek(int week, int year)
        {
            var first = new DateTime(year, 1, 1);
            var date = first.AddDays(((week - 1) * 7) - (int)first.DayOfWeek);
            return date < first ? first : date;
        }

        /// <summary>
        /// Orders the data sources a widget blends so that each one after the first joins one
        /// before it; sources that join none come last, in their order.
        /// </summary>
        public static List<string> GetDatasourceOrder(List<string> dataSources, List<MultiDataSourceJoinRelation> relations)
        {
            var ordered = dataSources.Take(1).ToList();
            var rest = dataSources.Skip(1).ToList();
            var next = rest.FirstOrDefault(d => Joins(d, ordered, relations));
            while (next != null)
            {
                ordered.Add(next);
                rest.Remove(next);
                next = rest.FirstOrDefault(d => Joins(d, ordered, relations));
            }

            ordered.AddRange(rest);
            return ordered;
        }

        /// <summary>
        /// Returns, for each data source after the first, the joins that tie it to the sources
        /// before it; an empty list means it is not joined to them.
        /// </summary>
        public static Dictionary<string, List<MultiDataSourceJoinRelation>> GetRequiredRelationship(List<string> dataSources, List<MultiDataSourceJoinRelation> relations)
        {
            var required = new Dictionary<string, List<MultiDataSourceJoinRelation>>();
            for (int i = 1; i < dataSources.Count; i++)
            {
                var earlier = dataSources.Take(i).ToList();
                required[dataSources[i]] = (relations ?? new List<MultiDataSourceJoinRelation>()).Where(r => Joins(r, dataSources[i], earlier)).ToList();
            }

            return required;
        }

        private static bool Joins(string dataSource, List<string> others, List<MultiDataSourceJoinRelation> relations)
        {
            return relations != null && relations.Any(r => Joins(r, dataSource, others));
        }

        private static bool Joins(MultiDataSourceJoinRelation relation, string dataSource, List<string> others)
        {
            return (relation.LeftDataSource == dataSource && others.Contains(relation.RightDataSource)) || (relation.RightDataSource == dataSource && others.Contains(relation.LeftDataSource));
        }

        /// <summary>
        /// Binds the dashboard parameters a query names (as @{{:name}}) to the command: each place
        /// becomes a parameter of the command (a ? for ODBC, in the order they appear) holding the
        /// parameter's default value, or its first listed value; a list parameter's place becomes
        /// one such parameter for each of its default values, separated by commas. A Date
        /// parameter's value is bound as a date, as filter values are (as its text on SQLite,
        /// which keeps dates as text).
        /// </summary>
        public static DbCommand ExecuteDashboardParameterCommandparamter(DbCommand command, List<DashboardParameter> dashboardParameters, ConnectionProviderType connectionType)
        {
            var odbc = connectionType == ConnectionProviderType.Odbc || connectionType == ConnectionProviderType.OdbcAnsiSqlExternalData;
            var index = 0;
            command.CommandText = ExpressionStringGeneration.Parameter.Replace(command.CommandText, match =>
            {
                var parameter = dashboardParameters?.FirstOrDefault(p => string.Equals(p.ParameterName, match.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
                if (parameter == null)
                {
                    return match.Value;
                }

                var value = !string.IsNullOrEmpty(parameter.DefaultValue) ? parameter.DefaultValue : parameter.DisplayValueMember.Select(m => m.ValueMember).FirstOrDefault();
                var values = parameter.Mode == ParameterMode.List && parameter.DefaultValueCollection != null && parameter.DefaultValueCollection.Count > 0 ? parameter.DefaultValueCollection : new List<string> { value };
                return string.Join(", ", values.Select(item =>
                {
                    var dbParameter = command.CreateParameter();
                    dbParameter.ParameterName = "@DashboardParameter" + (index++).ToString(CultureInfo.InvariantCulture);
                    dbParameter.Value = (parameter.DataType == DashboardParameterDataType.Date && !(command is SqliteCommand) ? Helpers.QueryBuilder.DateValue(item) : item) ?? DBNull.Value;
                    command.Parameters.Add(dbParameter);
                    return odbc ? "?" : dbParameter.ParameterName;
                }));
            });
            return command;
        }

        /// <summary>
        /// Returns the comparison a measure filter option makes, as a data view's filter writes it
        /// ("=", "&lt;&gt;", "&gt;", "&gt;=", "&lt;", "&lt;="), or "Is between" / "Is not between" for a range.
        /// </summary>
        public static string GetSelectedCondition(NumberFilterOption option)
        {
            var name = option.ToString().Replace("_", string.Empty).ToLowerInvariant();
            if (name.Contains("notbetween") || name.Contains("notinrange"))
            {
                return "Is not between";
            }

            if (name.Contains("between") || name.Contains("inrange"))
            {
                return "Is between";
            }

            if (name.StartsWith("not", StringComparison.Ordinal))
            {
                return "<>";
            }

            var orEqual = name.Contains("equal") && (name.Contains("greater") || name.Contains("less")) ? "=" : string.Empty;
            return name.Contains("greater") ? ">" + orEqual : name.Contains("less") ? "<" + orEqual : "=";
        }

        /// <summary>Sets the caption of each column of the table to the caption of the column schema of the same unique name.</summary>
        public void SetColumnCaption(DataTable table, List<SchemaInfo> schemas)
        {
            foreach (var schema in (schemas ?? new List<SchemaInfo>()).Where(s => s.UniqueColumnName != null && table.Columns.Contains(s.UniqueColumnName) && !string.IsNullOrEmpty(s.Caption)))
            {
                table.Columns[schema.UniqueColumnName].Caption = schema.Caption;
            }
        }

        /// <summary>Returns rows <paramref name="start"/> to <paramref name="end"/> of the given columns, with no filter applied.</summary>
        public DataTable GetDataWithoutAnyFilters(List<SchemaInfo> schemas, int start, int end)
        {
            return this.GetDataFromMainSource(null, schemas, null, start, end);
        }

        /// <summary>Returns the table's column names quoted as the ODBC source's database quotes them, separated by commas.</summary>
        public static string ConcatAllColumns(DataTable table, OdbcDbmsType odbcDbmsType)
        {
            return string.Join(", ", table.Columns.Cast<DataColumn>().Select(c => GetKey(ConnectionProviderType.Odbc, odbcDbmsType, null, c.ColumnName, null)));
        }

        /// <summary>
        /// Returns a copy of the engine with its own connection settings and its own copies of
        /// the source's tables and columns, so that editing the copy leaves this engine as it is.
        /// </summary>
        public object Clone()
        {
            var copy = (RelationalEngine)this.MemberwiseClone();
            copy.connectionProperties = (ConnectionSettings)this.connectionProperties.MemberwiseCopy();
            copy.OriginalSchemaInfoCollection = this.OriginalSchemaInfoCollection?.Select(schema => schema.Clone()).ToList();
            copy.MaxAndMinValues = new Dictionary<string, object>(this.MaxAndMinValues);
            copy.csvConnection = null;
            return copy;
        }

        /// <summary>
        /// Runs the stored procedure on <paramref name="connection"/> with its parameters (the new
        /// ones, or the old ones when there are none; a parameter bound to a dashboard parameter
        /// takes that parameter's value) and puts the rows it returns in <see cref="TemporaryTableName"/>
        /// on that connection, where the data source's queries read them.
        /// </summary>
        public void SetStoredProcedure(ObservableCollection<QueryParameters> oldParameters, ObservableCollection<QueryParameters> newParameters, string storedProcedureName, string timestamp, string connectionString, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType, DbConnection connection, List<DashboardParameter> dashboardParameters)
        {
            var parameters = (newParameters != null && newParameters.Count > 0 ? newParameters : oldParameters) ?? new ObservableCollection<QueryParameters>();
            this.DatabaseConnection = connection;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            var rows = new DataTable { Locale = CultureInfo.InvariantCulture };
            using (var command = connection.CreateCommand())
            {
                var odbc = connection is System.Data.Odbc.OdbcConnection;
                command.CommandText = odbc ? "{CALL " + storedProcedureName + "(" + string.Join(", ", parameters.Select(p => "?")) + ")}" : storedProcedureName;
                command.CommandType = odbc ? CommandType.Text : CommandType.StoredProcedure;
                AddQueryParameters(command, parameters, dashboardParameters);
                using (var reader = command.ExecuteReader())
                {
                    rows.Load(reader);
                }
            }

            var table = string.IsNullOrEmpty(this.TemporaryTableName) ? "[#SyncfusionDashboardStoredProcTempTable" + timestamp + "]" : this.TemporaryTableName;
            using (var create = connection.CreateCommand())
            {
                create.CommandText = "CREATE TABLE " + table + " (" + string.Join(", ", rows.Columns.Cast<DataColumn>().Select(c => "[" + c.ColumnName.Replace("]", "]]") + "] " + SqlServerType(c.DataType))) + ")";
                create.ExecuteNonQuery();
            }

            using (var insert = connection.CreateCommand())
            {
                insert.CommandText = "INSERT INTO " + table + " VALUES (" + string.Join(", ", rows.Columns.Cast<DataColumn>().Select(c => "@c" + c.Ordinal)) + ")";
                foreach (DataColumn column in rows.Columns)
                {
                    var dbParameter = insert.CreateParameter();
                    dbParameter.ParameterName = "@c" + column.Ordinal;
                    insert.Parameters.Add(dbParameter);
                }

                foreach (DataRow row in rows.Rows)
                {
                    foreach (DataColumn column in rows.Columns)
                    {
                        insert.Parameters[column.Ordinal].Value = row[column];
                    }

                    insert.ExecuteNonQuery();
                }
            }
        }

        private static string SqlServerType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return "BIT";
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                    return "INT";
                case TypeCode.Int64:
                    return "BIGINT";
                case TypeCode.Single:
                case TypeCode.Double:
                    return "FLOAT";
                case TypeCode.Decimal:
                    return "DECIMAL(38, 10)";
                case TypeCode.DateTime:
                    return "DATETIME2";
                default:
                    return type == typeof(Guid) ? "UNIQUEIDENTIFIER" : type == typeof(byte[]) ? "VARBINARY(MAX)" : "NVARCHAR(MAX)";
            }
        }

        /// <summary>
        /// The display pattern of each custom display mode whose grouped value is a date (the engine groups a month by a
        /// date of that month, see SqlQuery.DateExpression); null for a mode whose grouped value is its label already
        /// (quarter, week, year, day of the month); any other mode shows the full date and time.
        /// </summary>
        private static readonly Dictionary<CustomDateTimeDisplayMode, string> DisplayPatterns = new Dictionary<CustomDateTimeDisplayMode, string>
        {
            { CustomDateTimeDisplayMode.CustomLongDate, "D" }, { CustomDateTimeDisplayMode.Month, "MMMM" }, { CustomDateTimeDisplayMode.YearMonth, "yyyy MMMM" },
            { CustomDateTimeDisplayMode.YearMonthDay, "yyyy MMMM dd" }, { CustomDateTimeDisplayMode.MonthDay, "MMMM dd" }, { CustomDateTimeDisplayMode.MonthYear, "MMMM yyyy" },
            { CustomDateTimeDisplayMode.TimeOnly, "T" }, { CustomDateTimeDisplayMode.YearMonthName, "yyyy MMM" }, { CustomDateTimeDisplayMode.ShortDate, "d" },
            { CustomDateTimeDisplayMode.ShortDateTime, "g" }, { CustomDateTimeDisplayMode.MediumDate, "dd MMM yyyy" }, { CustomDateTimeDisplayMode.MediumDateTime, "dd MMM yyyy HH:mm" },
            { CustomDateTimeDisplayMode.QuarterOnly, null }, { CustomDateTimeDisplayMode.QuaterOnly, null }, { CustomDateTimeDisplayMode.WeekofYear, null },
            { CustomDateTimeDisplayMode.WeekOnly, null }, { CustomDateTimeDisplayMode.YearOnly, null }, { CustomDateTimeDisplayMode.YearQuater, null }, { CustomDateTimeDisplayMode.DayOnly, null }
        };

        /// <summary>
        /// Writes the date columns that have a custom display (long date, month name, time…) as text
        /// in that display. Other columns are kept.
        /// </summary>
        public static DataTable AdvancedCustomDateFormatValues(DataTable table, List<SchemaInfo> schemas)
        {
            if (table == null || schemas == null)
            {
                return table;
            }

            foreach (var schema in schemas.Where(i => i.IsCustomDateApplied && i.AdvancedDateTimeFormatSettings != null && table.Columns.Contains(i.UniqueColumnName)))
            {
                var mode = schema.AdvancedDateTimeFormatSettings.ModeType;
                string pattern;
                if (!DisplayPatterns.TryGetValue(mode, out pattern))
                {
                    pattern = "F";
                }

                if (mode == CustomDateTimeDisplayMode.None || pattern == null)
                {
                    continue;
                }

                var column = table.Columns[schema.UniqueColumnName];
                var text = new DataColumn(column.ColumnName + "\u0001", typeof(string));
                table.Columns.Add(text);
                foreach (DataRow row in table.Rows)
                {
                    DateTime date;
                    var value = row[column];
                    row[text] = value is DateTime ? ((DateTime)value).ToString(pattern, CultureInfo.CurrentCulture)
                        : DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date.ToString(pattern, CultureInfo.CurrentCulture)
                        : value;
                }

                var ordinal = column.Ordinal;
                table.Columns.Remove(column);
                text.ColumnName = schema.UniqueColumnName;
                text.SetOrdinal(ordinal);
            }

            return table;
        }

        /// <summary>Returns the summarised rows of the given columns.</summary>
        public DataTable GetDataFromMainSource(RelationalReport report, List<SchemaInfo> schemas)
        {
            return this.GetDataFromMainSource(report, schemas, null, -1, -1);
        }

        /// <summary>Returns the summarised rows of the given columns that pass the filters.</summary>
        public DataTable GetDataFromMainSource(RelationalReport report, List<SchemaInfo> schemas, List<FilterColumn> filters)
        {
            return this.GetDataFromMainSource(report, schemas, filters, -1, -1);
        }

        /// <summary>
        /// Returns the summarised rows of the given columns that pass the filters, from row
        /// <paramref name="start"/> to row <paramref name="end"/> (counted from 1, both included),
        /// as a widget's virtual scrolling pages them; a start below 1 returns every row.
        /// </summary>
        public DataTable GetDataFromMainSource(RelationalReport report, List<SchemaInfo> schemas, List<FilterColumn> filters, int start, int end, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            var query = new SqlQuery(this, schemas ?? new List<SchemaInfo>(), filters);
            return this.Execute(query.Select(true, start, end), query.Parameters);
        }

        /// <summary>
        /// Returns rows <paramref name="start"/> to <paramref name="end"/> of the given columns'
        /// values, kept by the data source's initial filters when <paramref name="isFiltered"/> is set
        /// (as a field's filter box lists all its values: not narrowed by the field's own filter, which
        /// its ticks show, nor by its Top N and measure condition, which its boxes show).
        /// </summary>
        public DataTable GetDataFromMainSource(RelationalReport report, List<SchemaInfo> schemas, bool isFiltered, int start, int end)
        {
            schemas = schemas?.Select(i => i?.Clone()).ToList();
            schemas?.Where(i => i != null).ToList().ForEach(i => i.IsTop = i.HasCondition = false);
            return this.GetDataFromMainSource(report, schemas, isFiltered ? this.WidgetFilters(null, null) : null, start, end);
        }

        /// <summary>Returns the number of summarised rows of the given columns that pass the filters.</summary>
        public object GetCountFromMainSource(RelationalReport report, List<SchemaInfo> schemas, List<FilterColumn> filters)
        {
            return this.GetCountFromMainSource(report, schemas, filters, null);
        }

        /// <summary>Returns the number of summarised rows of the given columns that pass the filters.</summary>
        public object GetCountFromMainSource(RelationalReport report, List<SchemaInfo> schemas, List<FilterColumn> filters, string userName)
        {
            var query = new SqlQuery(this, schemas ?? new List<SchemaInfo>(), filters);
            var table = this.Execute("SELECT COUNT(*) FROM (" + query.Select(false, -1, -1) + ") " + this.Quote("CountTable"), query.Parameters);
            return table.Rows[0][0];
        }

        /// <summary>
        /// Returns one row holding the least and the greatest value of the column, over the rows
        /// that pass the filters when <paramref name="applyFilters"/> is set.
        /// </summary>
        public DataTable GetMaxMinValues(SchemaInfo schema, List<FilterColumn> filters, bool applyFilters, RelationalReport report)
        {
            var query = new SqlQuery(this, new List<SchemaInfo>(), applyFilters ? filters : null);
            var column = query.ColumnExpression(schema);
            var sql = "SELECT MIN(" + column + ") AS " + this.Quote("Min") + ", MAX(" + column + ") AS " + this.Quote("Max") + " FROM " + this.Source(query.Parameters) + query.Where();
            return this.Execute(sql, query.Parameters);
        }

        /// <summary>
        /// Returns the least and greatest summarised value of each named measure of the report
        /// named among the reports (the active report when none is found).
        /// </summary>
        public Dictionary<string, object> GetMaxMinValuesFromAggregatedMeasure(RelationalReportCollection reports, RelationalReport activeReport, string reportName, List<SchemaInfo> schemas, List<FilterColumn> filters, List<string> measureNames)
        {
            return this.GetMaxMinValuesFromAggregatedMeasure((reports != null && reportName != null ? reports[reportName] : null) ?? activeReport, schemas, filters, measureNames, null);
        }

        /// <summary>
        /// Returns the least ("Min_" + name) and greatest ("Max_" + name) summarised value of each
        /// named measure, over the rows of the given columns that pass the filters.
        /// </summary>
        public Dictionary<string, object> GetMaxMinValuesFromAggregatedMeasure(RelationalReport report, List<SchemaInfo> schemas, List<FilterColumn> filters, List<string> measureNames, string userName)
        {
            var table = this.GetDataFromMainSource(report, schemas, filters);
            var result = new Dictionary<string, object>();
            foreach (var name in measureNames.Where(table.Columns.Contains))
            {
                var values = table.Rows.Cast<DataRow>().Where(r => r[name] != DBNull.Value).Select(r => Convert.ToDouble(r[name], CultureInfo.InvariantCulture)).ToList();
                result["Max_" + name] = values.Count > 0 ? (object)values.Max() : DBNull.Value;
                result["Min_" + name] = values.Count > 0 ? (object)values.Min() : DBNull.Value;
            }

            return result;
        }

        public void Dispose()
        {
            if (this.csvConnection != null)
            {
                this.csvConnection.Dispose();
                this.csvConnection = null;
            }
        }

        /// <summary>The provider family whose SQL the engine writes.</summary>
        internal Dialect SqlDialect
        {
            get
            {
                switch (this.ConnectionType)
                {
                    case ConnectionProviderType.PostgreSQL:
                        return Dialect.PostgreSql;
                    case ConnectionProviderType.MySql:
                        return Dialect.MySql;
                    case ConnectionProviderType.Odbc when this.OdbcDbmsServerType == OdbcDbmsType.MySql:
                        // MySQL and MariaDB as the designer's wizard reaches them: through ODBC.
                        return Dialect.MySql;
                    case ConnectionProviderType.SqlServer:
                    case ConnectionProviderType.AZURE:
                        return Dialect.SqlServer;
                    case ConnectionProviderType.SQLite:
                    case ConnectionProviderType.Csv:
                        return Dialect.Sqlite;
                    default:
                        // A source the designer copied into its SQLite extract (a file, web data, Hive...) is read there.
                        if (!string.IsNullOrEmpty(this.InternalConnectionString))
                        {
                            return Dialect.Sqlite;
                        }

                        throw new NotSupportedException("The relational engine does not query " + this.ConnectionType + " data sources.");
                }
            }
        }

        internal string Quote(string name)
        {
            switch (this.SqlDialect)
            {
                case Dialect.MySql:
                    return "`" + name.Replace("`", "``") + "`";
                case Dialect.SqlServer:
                    return "[" + name.Replace("]", "]]") + "]";
                default:
                    return "\"" + name.Replace("\"", "\"\"") + "\"";
            }
        }

        /// <summary>The table or query rows are read from.</summary>
        internal string Source()
        {
            return this.Source(null);
        }

        /// <summary>
        /// The table or query rows are read from; the tables of a source designed in several
        /// tables are read joined (the values their query compares with are added to <paramref name="parameters"/>).
        /// </summary>
        internal string Source(List<KeyValuePair<string, object>> parameters)
        {
            if (this.OnTemporaryTable)
            {
                return this.TemporaryTableName;
            }

            if (this.IsQueryMode && !string.IsNullOrEmpty(this.connectionProperties.QueryText))
            {
                return "(" + this.connectionProperties.QueryText + ") " + this.Quote("SourceQuery");
            }

            if (this.BlendedTables != null)
            {
                if (parameters != null)
                {
                    parameters.AddRange(this.BlendedTables.Value.Value);
                }

                return this.BlendedTables.Value.Key;
            }

            if (this.IsJoinedSource)
            {
                var builder = this.JoinQueryBuilder();
                var tables = builder.From(this.TableRelations, this.OriginalSchemaInfoCollection);
                if (parameters != null)
                {
                    parameters.AddRange(builder.Parameters);
                }

                return tables;
            }

            // The placed table the name is the key or the name of (the first one when the engine names none; a
            // data source file and a package of an earlier build name it by its caption) is read by its key where
            // that names its schema (schema.table), each part quoted so that a name keeps its case.
            var name = this.SourceTableName();
            var table = Helpers.QueryBuilder.Tables(this.OriginalSchemaInfoCollection).FirstOrDefault(t => t.Key == name || t.ColumnName == name || string.IsNullOrEmpty(this.TableName));
            return table != null && !string.IsNullOrEmpty(table.Key) && table.Key != table.ColumnName ? string.Join(".", table.Key.Split('.').Select(part => this.Quote(part.Trim('[', ']', '"', '`')))) : this.Quote(name);
        }

        /// <summary>Writes the tables and column keys of a source designed in several tables, quoted as the provider quotes names.</summary>
        internal Helpers.QueryBuilder JoinQueryBuilder()
        {
            var builder = this.SqlDialect == Dialect.SqlServer ? new Helpers.QueryBuilder("[", "]") : this.SqlDialect == Dialect.MySql ? new Helpers.QueryBuilder("`", "`") : new Helpers.QueryBuilder("\"", "\"");
            builder.ConnectionType = this.ConnectionType;
            builder.OdbcDbmsServerType = this.OdbcDbmsServerType;
            return builder;
        }

        /// <summary>Gets whether rows are read from the table a stored procedure's rows were put in, on its connection.</summary>
        private bool OnTemporaryTable
        {
            get { return this.DatabaseConnection != null && !string.IsNullOrEmpty(this.TemporaryTableName); }
        }

        /// <summary>Gets or sets the joined tables of the data sources a widget blends, with the values their joins compare with.</summary>
        internal KeyValuePair<string, List<KeyValuePair<string, object>>>? BlendedTables { get; set; }

        /// <summary>
        /// Gets whether rows come from several tables of the source joined (columns are then read
        /// by their keys, which name their tables).
        /// </summary>
        internal bool IsJoinedSource
        {
            get
            {
                return this.BlendedTables != null || !this.OnTemporaryTable
                    && !(this.IsQueryMode && !string.IsNullOrEmpty(this.connectionProperties.QueryText))
                    && (string.IsNullOrEmpty(this.connectionProperties.TableName) || this.TableRelations?.Count > 0)
                    && Helpers.QueryBuilder.Tables(this.OriginalSchemaInfoCollection).Count > 1;
            }
        }

        private string SourceTableName()
        {
            if (!string.IsNullOrEmpty(this.connectionProperties.TableName))
            {
                return this.connectionProperties.TableName;
            }

            if (this.ConnectionType == ConnectionProviderType.Csv)
            {
                return Path.GetFileNameWithoutExtension(this.CsvPath());
            }

            var table = this.OriginalSchemaInfoCollection?.FirstOrDefault();
            var column = table?.SchemaInfoCollection?.FirstOrDefault(c => !string.IsNullOrEmpty(c.TableName));
            if (column != null)
            {
                return column.TableName;
            }

            if (table == null)
            {
                throw new InvalidOperationException("The data source " + this.DataSourceName + " names no table.");
            }

            return string.IsNullOrEmpty(table.ColumnName) ? table.UniqueColumnName : table.ColumnName;
        }

        private string CsvPath()
        {
            var text = this.DecryptedConnectionString();
            foreach (var part in text.Split(';'))
            {
                var pair = part.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && (pair[0].Trim().Equals("FilePath", StringComparison.OrdinalIgnoreCase) || pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase)))
                {
                    return pair[1].Trim();
                }
            }

            return text.Trim();
        }

        private string DecryptedConnectionString()
        {
            return this.connectionProperties.IsEncrypted ? DecryptConnectionString(this.connectionProperties.ConnectionString) : this.connectionProperties.ConnectionString;
        }

        /// <summary>Adds the query's parameters to the command, each with its value (a parameter bound to a dashboard parameter takes that parameter's value).</summary>
        private static void AddQueryParameters(DbCommand command, IEnumerable<QueryParameters> parameters, List<DashboardParameter> dashboardParameters)
        {
            foreach (var parameter in parameters)
            {
                var value = parameter.IsDashboardParameter
                    ? dashboardParameters?.FirstOrDefault(p => p.ParameterName == parameter.DashboardParameter)?.DisplayValueMember.Select(m => m.ValueMember).FirstOrDefault()
                    : parameter.Value;
                var dbParameter = command.CreateParameter();
                dbParameter.ParameterName = parameter.Name;
                dbParameter.Value = parameter.PassNullValue || value == null ? DBNull.Value : (object)value;
                command.Parameters.Add(dbParameter);
            }
        }

        private DataTable Execute(string sql, List<KeyValuePair<string, object>> parameters)
        {
            this.GeneratedQueryText = sql;
            var pooled = this.ConnectionType == ConnectionProviderType.Csv || this.OnTemporaryTable;
            var connection = this.OnTemporaryTable ? this.DatabaseConnection : pooled ? this.CsvConnection() : this.OpenConnection();
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    foreach (var parameter in parameters)
                    {
                        var dbParameter = command.CreateParameter();
                        dbParameter.ParameterName = parameter.Key;
                        dbParameter.Value = parameter.Value ?? DBNull.Value;
                        command.Parameters.Add(dbParameter);
                    }

                    if (this.IsQueryMode && !string.IsNullOrEmpty(this.QueryText) && sql.Contains(this.QueryText))
                    {
                        // The source's own query takes its parameters' values, and the values of the dashboard parameters it names.
                        AddQueryParameters(command, (this.Parameters ?? new ObservableCollection<QueryParameters>()).Where(p => !string.IsNullOrEmpty(p.Name) && !command.Parameters.Contains(p.Name)), this.DashboardParameters);
                        ExecuteDashboardParameterCommandparamter(command, this.DashboardParameters, this.ConnectionType);
                    }

                    Helpers.QueryBuilder.BindParameters(command);
                    using (var reader = command.ExecuteReader())
                    {
                        var table = new DataTable { Locale = CultureInfo.InvariantCulture };
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            var type = reader.GetFieldType(i);
                            table.Columns.Add(reader.GetName(i), type == null || type == typeof(byte[]) ? typeof(object) : type);
                        }

                        while (reader.Read())
                        {
                            var values = new object[reader.FieldCount];
                            for (int i = 0; i < values.Length; i++)
                            {
                                var value = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
                                values[i] = value == DBNull.Value || table.Columns[i].DataType == typeof(object) || table.Columns[i].DataType.IsInstanceOfType(value)
                                    ? value : Convert.ChangeType(value, table.Columns[i].DataType, CultureInfo.InvariantCulture);
                            }

                            table.Rows.Add(values);
                        }

                        return table;
                    }
                }
            }
            finally
            {
                if (!pooled)
                {
                    connection.Dispose();
                }
            }
        }

        private DbConnection OpenConnection()
        {
            DbConnection connection;
            switch (this.SqlDialect)
            {
                case Dialect.PostgreSql:
                    connection = new Npgsql.NpgsqlConnection(this.DecryptedConnectionString());
                    break;
                case Dialect.MySql:
                    connection = this.ConnectionType == ConnectionProviderType.Odbc ? (DbConnection)new System.Data.Odbc.OdbcConnection(this.DecryptedConnectionString()) : new MySql.Data.MySqlClient.MySqlConnection(this.DecryptedConnectionString());
                    break;
                case Dialect.SqlServer:
                    connection = new System.Data.SqlClient.SqlConnection(this.DecryptedConnectionString());
                    break;
                default:
                    var sqlite = new SqliteConnection(ClientDataProvider.SqliteConnectionString(this.ConnectionType == ConnectionProviderType.SQLite ? this.DecryptedConnectionString() : this.InternalConnectionString));
                    sqlite.Open();
                    RegisterFunctions(sqlite);
                    return sqlite;
            }

            connection.Open();
            return connection;
        }

        internal static void RegisterFunctions(SqliteConnection connection)
        {
            connection.CreateFunction("dashboard_sqrt", (double? value) => value.HasValue ? Math.Sqrt(value.Value) : (double?)null);
        }

        /// <summary>Loads the CSV file into an in-memory SQLite table once, and keeps it open.</summary>
        private SqliteConnection CsvConnection()
        {
            if (this.csvConnection != null)
            {
                return this.csvConnection;
            }

            var rows = CsvReader.Read(this.CsvPath());
            if (rows.Count == 0)
            {
                throw new InvalidDataException("The CSV file " + this.CsvPath() + " has no header row.");
            }

            var header = rows[0];
            var data = rows.Skip(1).Where(r => r.Length > 1 || (r.Length == 1 && r[0].Length > 0)).ToList();
            var types = new string[header.Length];
            for (int i = 0; i < header.Length; i++)
            {
                var values = data.Select(r => i < r.Length ? r[i] : string.Empty).Where(v => v.Length > 0).ToList();
                long integer;
                double real;
                types[i] = values.Count > 0 && values.All(v => long.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer)) ? "INTEGER"
                    : values.Count > 0 && values.All(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out real)) ? "REAL" : "TEXT";
            }

            var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            RegisterFunctions(connection);
            using (var transaction = connection.BeginTransaction())
            {
                using (var create = connection.CreateCommand())
                {
                    create.CommandText = "CREATE TABLE " + this.Quote(this.SourceTableName()) + " (" + string.Join(", ", header.Select((h, i) => this.Quote(h) + " " + types[i])) + ")";
                    create.ExecuteNonQuery();
                }

                using (var insert = connection.CreateCommand())
                {
                    insert.CommandText = "INSERT INTO " + this.Quote(this.SourceTableName()) + " VALUES (" + string.Join(", ", header.Select((h, i) => "@c" + i)) + ")";
                    for (int i = 0; i < header.Length; i++)
                    {
                        insert.Parameters.Add(new SqliteParameter("@c" + i, null));
                    }

                    foreach (var row in data)
                    {
                        for (int i = 0; i < header.Length; i++)
                        {
                            var value = i < row.Length ? row[i] : string.Empty;
                            insert.Parameters[i].Value = value.Length == 0 ? DBNull.Value
                                : types[i] == "INTEGER" ? long.Parse(value, CultureInfo.InvariantCulture)
                                : types[i] == "REAL" ? (object)double.Parse(value, CultureInfo.InvariantCulture) : value;
                        }

                        insert.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }

            this.csvConnection = connection;
            return connection;
        }

        internal enum Dialect
        {
            Sqlite,
            PostgreSql,
            MySql,
            SqlServer
        }

        /// <summary>Gets or sets the joins between the tables of the data source.</summary>
        public List<TableRelation> TableRelations { get; set; } = new List<TableRelation>();

        /// <summary>Gets or sets the joins between the data sources a widget blends.</summary>
        public List<MultiDataSourceJoinRelation> MultiDataSourceJoinRelations { get; set; } = new List<MultiDataSourceJoinRelation>();

        public string BlendingDataSources { get; set; }

        public bool IsPublish { get; set; }

        public string LiveConnectionString { get; set; }

        public Data.ConnectionProviderType LiveConnectionType { get; set; }

        public string LiveTableName { get; set; }
    }

    /// <summary>
    /// The settings a published data source is read with.
    /// </summary>
    public class PublishSettings
    {
        public CredentialRetrievalType CredentialRetrievalType { get; set; }

        public string ImpersonateUserName { get; set; }

        public string UserId { get; set; }

        public string Password { get; set; }
    }
}
