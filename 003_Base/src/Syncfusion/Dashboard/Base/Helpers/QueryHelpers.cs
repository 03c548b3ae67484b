using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Helpers
{
    // The catalog queries a reconnected data source's tables, views and columns are read with.
    // They carry no names: the rows come back with TABLE_SCHEMA and TABLE_NAME, and
    // SchemaInfo.GenerateTableInfo / GenerateTableColumnInfo keep those of the schema and tables asked for.

    /// <summary>Catalog queries of SQL Server.</summary>
    public class SqlQueryHelper
    {
        /// <summary>Gets or sets the dashboard parameters the generated queries' parameters take their values from.</summary>
        public List<Serialization.DashboardParameter> DashboardParameters { get; set; } = new List<Serialization.DashboardParameter>();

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

    /// <summary>Catalog queries of PostgreSQL.</summary>
    public class PostgreSqlQueryHelper
    {
        /// <summary>Gets or sets the dashboard parameters the generated queries' parameters take their values from.</summary>
        public List<Serialization.DashboardParameter> DashboardParameters { get; set; } = new List<Serialization.DashboardParameter>();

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

    /// <summary>Catalog queries of MySQL (through ODBC).</summary>
    public class MySqlQueryHelper
    {
        /// <summary>Gets or sets the dashboard parameters the generated queries' parameters take their values from.</summary>
        public List<Serialization.DashboardParameter> DashboardParameters { get; set; } = new List<Serialization.DashboardParameter>();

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

    /// <summary>Catalog queries of Oracle (through ODBC).</summary>
    public class OracleQueryHelper
    {
        /// <summary>Gets or sets the dashboard parameters the generated queries' parameters take their values from.</summary>
        public List<Serialization.DashboardParameter> DashboardParameters { get; set; } = new List<Serialization.DashboardParameter>();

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
}
