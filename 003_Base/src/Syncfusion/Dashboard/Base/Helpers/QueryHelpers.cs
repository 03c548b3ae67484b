using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization.HelperClasses;

namespace Syncfusion.Dashboard.Base.Helpers
{
    // The catalog queries a reconnected data source's tables, views and columns are read with.
    // They carry no names: the rows come back with TABLE_SCHEMA and TABLE_NAME, and
    // SchemaInfo.GenerateTableInfo / GenerateTableColumnInfo keep those of the schema and tables asked for.

    /// <summary>Catalog queries of SQL Server, and the queries of its data sources designed in tables.</summary>
    public class SqlQueryHelper
    {
        /// <summary>The formats a changed column type is cast with (see <see cref="QueryBuilder.Cast"/>).</summary>
        internal static readonly string[] CastFormats = { "CAST({0} AS NVARCHAR(MAX))", "CAST({0} AS BIGINT)", "CAST({0} AS FLOAT)", "CAST({0} AS DECIMAL(38,6))", "CAST({0} AS DATETIME)", "CAST({0} AS BIT)" };

        /// <summary>Gets or sets the dashboard parameters the generated queries' parameters take their values from.</summary>
        public List<Serialization.DashboardParameter> DashboardParameters { get; set; } = new List<Serialization.DashboardParameter>();

        /// <summary>Gets the builder that writes the queries and holds their parameters.</summary>
        public SqlQueryBuilder SqlQueryBuilder { get; } = new SqlQueryBuilder();

        /// <summary>Gets or sets the signed-in user, whose details user filters compare with.</summary>
        public CurrentUser User
        {
            get { return this.SqlQueryBuilder.User; }
            set { this.SqlQueryBuilder.User = value; }
        }

        /// <summary>Returns the SELECT of the chosen columns of the joined tables, kept by the initial filters (values in <see cref="QueryBuilder.Parameters"/>).</summary>
        public string GetQueryFromParent(List<SchemaInfo> schemaInfoCollection, List<FilterColumn> filters, List<TableRelation> relations)
        {
            return this.SqlQueryBuilder.GetQueryFromParent(schemaInfoCollection, filters, relations);
        }

        /// <summary>Appends to a query that reads the table the WHERE clause of the initial filters (values in <see cref="QueryBuilder.Parameters"/>).</summary>
        public System.Text.StringBuilder GenerateInitialFilterQuery(System.Text.StringBuilder query, string table, List<FilterColumn> filters, List<SchemaInfo> schemaInfoCollection)
        {
            this.SqlQueryBuilder.Parameters.Clear();
            return query.Append(this.SqlQueryBuilder.Where(filters, table, schemaInfoCollection));
        }

        /// <summary>Returns the tables of the data source joined as the relations say (the FROM of its queries).</summary>
        public static string GetTableRelationQuery(List<TableRelation> relations, List<SchemaInfo> schemaInfoCollection)
        {
            return new SqlQueryBuilder().From(relations, schemaInfoCollection);
        }

        /// <summary>Returns the column cast to the data type the user chose for it.</summary>
        public static string GetFormattedQuery(string column, SchemaInfo schema)
        {
            return QueryBuilder.Cast(column, schema, CastFormats);
        }

        /// <summary>Lists the tables (TABLE_SCHEMA, TABLE_NAME) the table named is read among.</summary>
        public static string GetTable(string tableName)
        {
            return GetTables(null);
        }

        /// <summary>Lists the views (TABLE_SCHEMA, TABLE_NAME) the view named is read among.</summary>
        public static string GetViewsTable(string viewName)
        {
            return GetViews(null);
        }

        public static string GetTables(List<string> tableNames)
        {
            return "SELECT TABLE_SCHEMA, TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_SCHEMA, TABLE_NAME";
        }

        public static string GetViews(List<string> tableNames)
        {
            return "SELECT TABLE_SCHEMA, TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS ORDER BY TABLE_SCHEMA, TABLE_NAME";
        }

        public static string GetReconnectedTableQuery(List<string> tableNames, string schema)
        {
            return "SELECT c.TABLE_SCHEMA, c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS c JOIN INFORMATION_SCHEMA.TABLES t ON t.TABLE_SCHEMA = c.TABLE_SCHEMA AND t.TABLE_NAME = c.TABLE_NAME WHERE t.TABLE_TYPE = 'BASE TABLE' ORDER BY c.TABLE_NAME, c.ORDINAL_POSITION";
        }

        public static string GetReconnectedViewQuery(List<string> tableNames, string schema)
        {
            return "SELECT c.TABLE_SCHEMA, c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS c JOIN INFORMATION_SCHEMA.VIEWS v ON v.TABLE_SCHEMA = c.TABLE_SCHEMA AND v.TABLE_NAME = c.TABLE_NAME ORDER BY c.TABLE_NAME, c.ORDINAL_POSITION";
        }

        /// <summary>Returns the query limited to its first <paramref name="count"/> rows, as the data preview shows them.</summary>
        public static string SelectTopQuery(string query, int count)
        {
            return "SELECT TOP " + count.ToString(System.Globalization.CultureInfo.InvariantCulture) + " * FROM (" + query + ") AS PreviewTable";
        }

        /// <summary>Quotes a name as SQL Server quotes identifiers.</summary>
        public static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }

    /// <summary>Catalog queries of MySQL (through ODBC), and the queries of its data sources designed in tables.</summary>
    public class MySqlQueryHelper
    {
        /// <summary>The formats a changed column type is cast with (see <see cref="QueryBuilder.Cast"/>).</summary>
        internal static readonly string[] CastFormats = { "CAST({0} AS CHAR)", "CAST({0} AS SIGNED)", "CAST({0} AS DECIMAL(65,15))", "CAST({0} AS DECIMAL(38,6))", "CAST({0} AS DATETIME)", "CAST({0} AS UNSIGNED)" };

        /// <summary>Gets or sets the dashboard parameters the generated queries' parameters take their values from.</summary>
        public List<Serialization.DashboardParameter> DashboardParameters { get; set; } = new List<Serialization.DashboardParameter>();

        /// <summary>Gets the builder that writes the queries and holds their parameters.</summary>
        public MySqlQueryBuilder MySqlQueryBuilder { get; } = new MySqlQueryBuilder();

        /// <summary>Gets or sets the signed-in user, whose details user filters compare with.</summary>
        public CurrentUser User
        {
            get { return this.MySqlQueryBuilder.User; }
            set { this.MySqlQueryBuilder.User = value; }
        }

        /// <summary>Returns the SELECT of the chosen columns of the joined tables, kept by the initial filters (values in <see cref="QueryBuilder.Parameters"/>).</summary>
        public string GetQueryFromParent(List<SchemaInfo> schemaInfoCollection, List<FilterColumn> filters, List<TableRelation> relations)
        {
            return this.MySqlQueryBuilder.GetQueryFromParent(schemaInfoCollection, filters, relations);
        }

        /// <summary>Returns the tables of the data source joined as the relations say (the FROM of its queries).</summary>
        public static string GetTableRelationQuery(List<TableRelation> relations, List<SchemaInfo> schemaInfoCollection)
        {
            return new MySqlQueryBuilder().From(relations, schemaInfoCollection);
        }

        /// <summary>Returns the column cast to the data type the user chose for it.</summary>
        public static string GetFormattedQuery(string column, SchemaInfo schema)
        {
            return QueryBuilder.Cast(column, schema, CastFormats);
        }

        /// <summary>
        /// Lists the tables (TABLE_SCHEMA, TABLE_NAME) the table named is read among: those of every database, the
        /// data design view keeping a database node's own; the connection's database first, whose name the first
        /// row gives (the publish reads a table moved there by it).
        /// </summary>
        public static string GetSelectedTable(string tableName)
        {
            return "SELECT TABLE_SCHEMA, TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_SCHEMA = DATABASE() DESC, TABLE_SCHEMA, TABLE_NAME";
        }

        /// <summary>Lists the views (TABLE_SCHEMA, TABLE_NAME) the view named is read among.</summary>
        public static string GetSelectedViewTable(string viewName)
        {
            return GetViewQuery(DatabaseName);
        }

        /// <summary>Gets or sets the database chosen for the ODBC MySQL source.</summary>
        public static string DatabaseName { get; set; }

        public static string GetTableQuery(string schema)
        {
            return "SELECT TABLE_SCHEMA, TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_SCHEMA, TABLE_NAME";
        }

        public static string GetViewQuery(string schema)
        {
            return "SELECT TABLE_SCHEMA, TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS ORDER BY TABLE_SCHEMA, TABLE_NAME";
        }

        public static string GetReconnectedTableQuery(string schema, List<string> tableNames)
        {
            return "SELECT c.TABLE_SCHEMA, c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS c JOIN INFORMATION_SCHEMA.TABLES t ON t.TABLE_SCHEMA = c.TABLE_SCHEMA AND t.TABLE_NAME = c.TABLE_NAME WHERE t.TABLE_TYPE = 'BASE TABLE' ORDER BY c.TABLE_NAME, c.ORDINAL_POSITION";
        }

        public static string GetReconnectedViewQuery(string schema, List<string> tableNames)
        {
            return "SELECT c.TABLE_SCHEMA, c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS c JOIN INFORMATION_SCHEMA.VIEWS v ON v.TABLE_SCHEMA = c.TABLE_SCHEMA AND v.TABLE_NAME = c.TABLE_NAME ORDER BY c.TABLE_NAME, c.ORDINAL_POSITION";
        }

        /// <summary>Returns the query limited to its first <paramref name="count"/> rows, as the data preview shows them.</summary>
        public static string SelectTopQuery(string query, int count)
        {
            return "SELECT * FROM (" + query + ") AS PreviewTable LIMIT " + count.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

}
