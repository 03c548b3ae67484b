using System.Collections.Generic;
using System.Linq;
using System.Text;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.HelperClasses;

namespace Syncfusion.Dashboard.Base.Data.Helpers
{
    // The catalog queries a reconnected data source's tables, views and columns are read with.
    // They carry no names: the rows come back with TABLE_SCHEMA and TABLE_NAME, and
    // SchemaInfo.GenerateTableInfo / GenerateTableColumnInfo keep those of the schema and tables asked for.

    /// <summary>Catalog queries of PostgreSQL, and the queries of its data sources designed in tables.</summary>
    public class PostgreSqlQueryHelper
    {
        /// <summary>The formats a changed column type is cast with (see <see cref="QueryBuilder.Cast"/>).</summary>
        internal static readonly string[] CastFormats = { "CAST({0} AS TEXT)", "CAST({0} AS BIGINT)", "CAST({0} AS DOUBLE PRECISION)", "CAST({0} AS NUMERIC(38,6))", "CAST({0} AS TIMESTAMP)", "CAST({0} AS BOOLEAN)" };

        /// <summary>Gets or sets the dashboard parameters the generated queries' parameters take their values from.</summary>
        public List<Serialization.DashboardParameter> DashboardParameters { get; set; } = new List<Serialization.DashboardParameter>();

        /// <summary>Gets the builder that writes the queries and holds their parameters.</summary>
        public PostgreSqlQueryBuilder PostgreSqlQueryBuilder { get; } = new PostgreSqlQueryBuilder();

        /// <summary>Gets or sets the signed-in user, whose details user filters compare with.</summary>
        public CurrentUser User
        {
            get { return this.PostgreSqlQueryBuilder.User; }
            set { this.PostgreSqlQueryBuilder.User = value; }
        }

        /// <summary>Returns the SELECT of the chosen columns of the joined tables, kept by the initial filters (values in <see cref="QueryBuilder.Parameters"/>).</summary>
        public string GenerateQueryFromParent(List<SchemaInfo> schemaInfoCollection, List<FilterColumn> filters, List<TableRelation> relations)
        {
            return this.PostgreSqlQueryBuilder.GetQueryFromParent(schemaInfoCollection, filters, relations);
        }

        /// <summary>Returns the tables of the data source joined as the relations say (the FROM of its queries).</summary>
        public static string GetTableRelationQuery(List<TableRelation> relations, List<SchemaInfo> schemaInfoCollection)
        {
            return new QueryBuilder("\"", "\"").From(relations, schemaInfoCollection);
        }

        /// <summary>Returns the column cast to the data type the user chose for it.</summary>
        public static string GetFormattedQuery(string column, SchemaInfo schema)
        {
            return QueryBuilder.Cast(column, schema, CastFormats);
        }

        /// <summary>Returns the query that reads the column of its table as the data type the user chose, so the database checks the conversion.</summary>
        public static string GetQueryForColumn(SchemaInfo column)
        {
            return "SELECT " + GetFormattedQuery(column.Key, column) + " FROM " + new QueryBuilder("\"", "\"").From(null, new List<SchemaInfo> { column.Parent });
        }

        /// <summary>Returns the select list of the code view: every column of the query, and each calculated column by its caption.</summary>
        public static string GetCustomCodeViewQuery(List<SchemaInfo> schemaInfoCollection, List<DashboardParameter> dashboardParameters)
        {
            return CodeViewSelect("Select *", schemaInfoCollection, dashboardParameters, ConnectionProviderType.PostgreSQL, OdbcDbmsType.None);
        }

        /// <summary>Lists the tables (TABLE_SCHEMA, TABLE_NAME) the table named is read among.</summary>
        public static string GetTable(string tableName)
        {
            return GetTables(null);
        }

        /// <summary>Lists the views (TABLE_SCHEMA, TABLE_NAME).</summary>
        public static string GetViewQuery()
        {
            return GetViews(null);
        }

        /// <summary>Writes the select list of a code view: the given start, then each calculated column as its caption (dashboard parameters put in).</summary>
        internal static string CodeViewSelect(string start, List<SchemaInfo> schemaInfoCollection, List<DashboardParameter> dashboardParameters, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType)
        {
            var select = new StringBuilder(start);
            foreach (var column in schemaInfoCollection.Where(s => s.ColumnName == QueryBuilder.ExpressionFields).SelectMany(s => s.SchemaInfoCollection ?? new List<SchemaInfo>()))
            {
                var expression = column.Expression?.FormattedExpression;
                if (string.IsNullOrEmpty(expression))
                {
                    continue;
                }

                if (column.Expression.IsDashboardParameter)
                {
                    expression = ExpressionEvaluator.GetDashboardParameterExpression(expression, dashboardParameters, odbcDbmsType, connectionType);
                }

                select.Append(", ").Append(expression).Append(" AS \"").Append((column.Caption ?? column.UniqueColumnName).Replace("\"", "\"\"")).Append('"');
            }

            return select.Append(" \n\t").ToString();
        }

        public static string GetTables(List<string> tableNames)
        {
            return "SELECT table_schema AS \"TABLE_SCHEMA\", table_name AS \"TABLE_NAME\" FROM information_schema.tables WHERE table_type = 'BASE TABLE' AND table_schema NOT IN ('pg_catalog', 'information_schema') ORDER BY 1, 2";
        }

        public static string GetViews(List<string> tableNames)
        {
            return "SELECT table_schema AS \"TABLE_SCHEMA\", table_name AS \"TABLE_NAME\" FROM information_schema.views WHERE table_schema NOT IN ('pg_catalog', 'information_schema') ORDER BY 1, 2";
        }

        public static string GetReconnectedTableQuery(string schema, List<string> tableNames)
        {
            return Columns("information_schema.tables t ON t.table_type = 'BASE TABLE' AND");
        }

        public static string GetReconnectedViewQuery(string schema, List<string> tableNames)
        {
            return Columns("information_schema.views t ON");
        }

        private static string Columns(string join)
        {
            return "SELECT c.table_schema AS \"TABLE_SCHEMA\", c.table_name AS \"TABLE_NAME\", c.column_name AS \"COLUMN_NAME\", c.data_type AS \"DATA_TYPE\" FROM information_schema.columns c JOIN " + join + " t.table_schema = c.table_schema AND t.table_name = c.table_name ORDER BY c.table_name, c.ordinal_position";
        }

        /// <summary>Returns the query limited to its first <paramref name="count"/> rows, as the data preview shows them.</summary>
        public static string SelectTopQuery(string query, int count)
        {
            return "SELECT * FROM (" + query + ") AS PreviewTable LIMIT " + count.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Catalog queries of Oracle (through ODBC), and the queries of its data sources designed in tables.</summary>
    public class OracleQueryHelper
    {
        /// <summary>The formats a changed column type is cast with (see <see cref="QueryBuilder.Cast"/>).</summary>
        internal static readonly string[] CastFormats = { "CAST({0} AS VARCHAR2(4000))", "CAST({0} AS NUMBER(19))", "CAST({0} AS BINARY_DOUBLE)", "CAST({0} AS NUMBER(38,6))", "CAST({0} AS TIMESTAMP)", "CAST({0} AS NUMBER(1))" };

        /// <summary>Gets or sets the dashboard parameters the generated queries' parameters take their values from.</summary>
        public List<Serialization.DashboardParameter> DashboardParameters { get; set; } = new List<Serialization.DashboardParameter>();

        /// <summary>Gets or sets the database (schema) chosen for the ODBC Oracle source.</summary>
        public static string DatabaseName { get; set; }

        /// <summary>Gets the builder that writes the queries and holds their parameters.</summary>
        public OracleQueryBuilder OracleQueryBuilder { get; } = new OracleQueryBuilder();

        /// <summary>Gets or sets the signed-in user, whose details user filters compare with.</summary>
        public CurrentUser User
        {
            get { return this.OracleQueryBuilder.User; }
            set { this.OracleQueryBuilder.User = value; }
        }

        /// <summary>Returns the SELECT of the chosen columns of the joined tables, kept by the initial filters (values in <see cref="QueryBuilder.Parameters"/>).</summary>
        public string GetQueryFromParent(List<SchemaInfo> schemaInfoCollection, List<FilterColumn> filters, List<TableRelation> relations)
        {
            return this.OracleQueryBuilder.GetQueryFromParent(schemaInfoCollection, filters, relations);
        }

        /// <summary>Returns the tables of the data source joined as the relations say (the FROM of its queries).</summary>
        public static string GetTableRelationQuery(List<TableRelation> relations, List<SchemaInfo> schemaInfoCollection)
        {
            return new QueryBuilder("\"", "\"").From(relations, schemaInfoCollection);
        }

        /// <summary>Returns the column cast to the data type the user chose for it.</summary>
        public static string GetFormattedQuery(string column, SchemaInfo schema)
        {
            return QueryBuilder.Cast(column, schema, CastFormats);
        }

        /// <summary>Returns the query limited to its first <paramref name="count"/> rows (Oracle counts them with ROWNUM), as the data preview shows them.</summary>
        public static string SetTopQuery(string query, int count, List<FilterColumn> filters)
        {
            return "SELECT * FROM (" + query + ") PreviewTable WHERE ROWNUM <= " + count.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Returns the query that reads the column of its table as the data type the user chose, so the database checks the conversion.</summary>
        public static string GetQueryForColumn(SchemaInfo column)
        {
            return "SELECT " + GetFormattedQuery(column.Key, column) + " FROM " + new QueryBuilder("\"", "\"").From(null, new List<SchemaInfo> { column.Parent });
        }

        /// <summary>Returns the select list of the code view: every column of the query, and each calculated column by its caption.</summary>
        public static string GetCustomCodeViewQuery(List<SchemaInfo> schemaInfoCollection, List<DashboardParameter> dashboardParameters)
        {
            return PostgreSqlQueryHelper.CodeViewSelect("Select DashboardSelectSubQuery.*", schemaInfoCollection, dashboardParameters, ConnectionProviderType.Odbc, OdbcDbmsType.Oracle);
        }

        /// <summary>Lists the tables (TABLE_SCHEMA, TABLE_NAME) the table named is read among.</summary>
        public static string GetSelectedTable(string tableName)
        {
            return GetTables(DatabaseName);
        }

        /// <summary>Lists the views (TABLE_SCHEMA, TABLE_NAME) the view named is read among.</summary>
        public static string GetSelectedViewTable(string viewName)
        {
            return GetViews(DatabaseName);
        }

        public static string GetTables(string schema)
        {
            return "SELECT OWNER AS TABLE_SCHEMA, TABLE_NAME FROM ALL_TABLES ORDER BY OWNER, TABLE_NAME";
        }

        public static string GetViews(string schema)
        {
            return "SELECT OWNER AS TABLE_SCHEMA, VIEW_NAME AS TABLE_NAME FROM ALL_VIEWS ORDER BY OWNER, VIEW_NAME";
        }

        public static string GetTableColumnsQuery(string schema, string tableName)
        {
            return "SELECT c.OWNER AS TABLE_SCHEMA, c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE FROM ALL_TAB_COLUMNS c JOIN ALL_TABLES t ON t.OWNER = c.OWNER AND t.TABLE_NAME = c.TABLE_NAME ORDER BY c.TABLE_NAME, c.COLUMN_ID";
        }

        public static string GetViewColumnsQuery(string schema, string tableName)
        {
            return "SELECT c.OWNER AS TABLE_SCHEMA, c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE FROM ALL_TAB_COLUMNS c JOIN ALL_VIEWS v ON v.OWNER = c.OWNER AND v.VIEW_NAME = c.TABLE_NAME ORDER BY c.TABLE_NAME, c.COLUMN_ID";
        }
    }

    /// <summary>The queries of a SQLite data source designed in tables (files and extracts are read through SQLite too).</summary>
    public class SqliteQueryHelper
    {
        /// <summary>The formats a changed column type is cast with (see <see cref="QueryBuilder.Cast"/>).</summary>
        internal static readonly string[] CastFormats = { "CAST({0} AS TEXT)", "CAST({0} AS INTEGER)", "CAST({0} AS REAL)", "CAST({0} AS REAL)", "datetime({0})", "CAST({0} AS INTEGER)" };

        public SqliteQueryHelper(string connectionString)
        {
            this.SqliteQueryBuilder.ConnectionString = connectionString;
            this.SqliteQueryBuilder.ConnectionType = ConnectionProviderType.SQLite;
        }

        /// <summary>Gets or sets the dashboard parameters the generated queries' parameters take their values from.</summary>
        public List<Serialization.DashboardParameter> DashboardParameters { get; set; } = new List<Serialization.DashboardParameter>();

        /// <summary>Gets the builder that writes the queries and holds their parameters.</summary>
        public SqliteQueryBuilder SqliteQueryBuilder { get; } = new SqliteQueryBuilder();

        /// <summary>Gets or sets the signed-in user, whose details user filters compare with.</summary>
        public CurrentUser User
        {
            get { return this.SqliteQueryBuilder.User; }
            set { this.SqliteQueryBuilder.User = value; }
        }

        /// <summary>Returns the SELECT of the chosen columns of the joined tables, kept by the initial filters (values in <see cref="QueryBuilder.Parameters"/>).</summary>
        public string GetQueryFromParent(List<SchemaInfo> schemaInfoCollection, List<FilterColumn> filters, List<TableRelation> relations)
        {
            return this.SqliteQueryBuilder.GetQueryFromParent(schemaInfoCollection, filters, relations);
        }

        /// <summary>Returns the tables of the data source joined as the relations say (the FROM of its queries).</summary>
        public static string GetTableRelationQuery(List<TableRelation> relations, List<SchemaInfo> schemaInfoCollection)
        {
            return new QueryBuilder("\"", "\"").From(relations, schemaInfoCollection);
        }

        /// <summary>Returns the column cast to the data type the user chose for it.</summary>
        public static string GetFormattedQuery(string column, SchemaInfo schema)
        {
            return QueryBuilder.Cast(column, schema, CastFormats);
        }

        /// <summary>Returns the query limited to its first <paramref name="count"/> rows, as the data preview shows them.</summary>
        public static string SelectTopQuery(string query, int count)
        {
            return "SELECT * FROM (" + query + ") AS PreviewTable LIMIT " + count.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The queries of a Microsoft Access data source designed in tables.</summary>
    public class MicrosoftAccessQueryHelper
    {
        /// <summary>Returns the tables of the data source joined as the relations say (the FROM of its queries).</summary>
        public static string GetTableRelationQuery(List<TableRelation> relations, List<SchemaInfo> schemaInfoCollection)
        {
            return new QueryBuilder("[", "]").From(relations, schemaInfoCollection);
        }
    }

    /// <summary>The SOQL queries of a Salesforce data source.</summary>
    public class SalesForceQueryHelper
    {
        /// <summary>Returns the SOQL query of the object's columns (all of them when none is selected).</summary>
        public static string GetQueryFromParent(SchemaInfo table)
        {
            var columns = table.SchemaInfoCollection ?? new List<SchemaInfo>();
            var selected = columns.Where(c => c.IsSelected).ToList();
            return "SELECT " + string.Join(", ", (selected.Count > 0 ? selected : columns).Select(c => c.ColumnName)) + " FROM " + (string.IsNullOrEmpty(table.TableName) ? table.ColumnName : table.TableName);
        }
    }
}
