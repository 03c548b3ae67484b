using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization.HelperClasses
{
    /// <summary>
    /// The HiveQL statements a Hive data source's tables and columns are read with. Hive takes no
    /// parameters in these statements: the names are quoted as identifiers.
    /// </summary>
    public class HiveQueryHelper
    {
        /// <summary>Gets or sets the dashboard parameters the generated queries' parameters take their values from.</summary>
        public List<DashboardParameter> DashboardParameters { get; set; } = new List<DashboardParameter>();

        /// <summary>Lists the tables of the database that the connection string (server,port,server type,database,...) names.</summary>
        public static string TableQuery(string connectionString)
        {
            var parts = (connectionString ?? string.Empty).Split(',');
            return parts.Length > 3 && parts[3].Trim().Length > 0 ? "SHOW TABLES IN " + Quote(parts[3].Trim()) : "SHOW TABLES";
        }

        /// <summary>Describes the columns (col_name, data_type) of a table named database.table.</summary>
        public static string AllTableColumnsQuery(string tableName)
        {
            var dot = tableName.IndexOf('.');
            return "DESCRIBE " + (dot > 0 ? Quote(tableName.Substring(0, dot)) + "." + Quote(tableName.Substring(dot + 1)) : Quote(tableName));
        }

        private static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        /// <summary>Returns the query limited to its first <paramref name="count"/> rows, as the data preview shows them.</summary>
        public static string SelectTopQuery(string query, int count)
        {
            return "SELECT * FROM (" + query + ") PreviewTable LIMIT " + count.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
