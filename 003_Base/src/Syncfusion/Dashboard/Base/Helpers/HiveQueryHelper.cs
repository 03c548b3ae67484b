using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.HelperClasses;

namespace Syncfusion.Dashboard.Base.Helpers
{
    /// <summary>
    /// The HiveQL statements a Hive data source's tables and columns are read with. Hive takes no
    /// parameters in these statements: the names are quoted as identifiers. The queries of a
    /// data source designed in tables are written by <see cref="HiveQueryBuilder"/>.
    /// </summary>
    public class HiveQueryHelper
    {
        /// <summary>Gets or sets the dashboard parameters the generated queries' parameters take their values from.</summary>
        public List<DashboardParameter> DashboardParameters { get; set; } = new List<DashboardParameter>();

        /// <summary>Gets the builder that writes the queries and holds their parameters.</summary>
        public HiveQueryBuilder HiveQueryBuilder { get; } = new HiveQueryBuilder();

        /// <summary>Gets or sets the signed-in user, whose details user filters compare with.</summary>
        public CurrentUser User
        {
            get { return this.HiveQueryBuilder.User; }
            set { this.HiveQueryBuilder.User = value; }
        }

        /// <summary>Returns the SELECT of the chosen columns of the joined tables, kept by the initial filters (values in <see cref="QueryBuilder.Parameters"/>).</summary>
        public string GetQueryFromParent(List<SchemaInfo> schemaInfoCollection, List<FilterColumn> filters, List<TableRelation> relations)
        {
            return this.HiveQueryBuilder.GetQueryFromParent(schemaInfoCollection, filters, relations);
        }

        /// <summary>Returns the tables of the data source joined as the relations say (the FROM of its queries).</summary>
        public static string GetTableRelationQuery(List<TableRelation> relations, List<SchemaInfo> schemaInfoCollection)
        {
            return new HiveQueryBuilder().From(relations, schemaInfoCollection);
        }

        /// <summary>Returns the column cast to the data type the user chose for it.</summary>
        public static string GetFormattedQuery(string column, SchemaInfo schema)
        {
            return QueryBuilder.Cast(column, schema, "CAST({0} AS STRING)", "CAST({0} AS BIGINT)", "CAST({0} AS DOUBLE)", "CAST({0} AS DECIMAL(38,6))", "CAST({0} AS TIMESTAMP)", "CAST({0} AS BOOLEAN)");
        }

        /// <summary>Lists the tables of the database that the connection string (server,port,server type,database,...) names.</summary>
        public static string TableQuery(string connectionString)
        {
            var database = DatabaseName(connectionString);
            return string.IsNullOrEmpty(database) ? "SHOW TABLES" : "SHOW TABLES IN " + Quote(database);
        }

        /// <summary>Returns the database that the connection string (server,port,server type,database,...) names, or null.</summary>
        internal static string DatabaseName(string connectionString)
        {
            return (connectionString ?? string.Empty).Split(',').Skip(3).FirstOrDefault()?.Trim();
        }

        /// <summary>Describes the columns (col_name, data_type) of a table named database.table.</summary>
        public static string AllTableColumnsQuery(string tableName)
        {
            var dot = tableName.IndexOf('.');
            return "DESCRIBE " + (dot > 0 ? Quote(tableName.Substring(0, dot)) + "." + Quote(tableName.Substring(dot + 1)) : Quote(tableName));
        }

        /// <summary>Quotes a name as HiveQL quotes identifiers.</summary>
        internal static string Quote(string name)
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
