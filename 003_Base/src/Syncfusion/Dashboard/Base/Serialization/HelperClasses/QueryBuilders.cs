using Syncfusion.Dashboard.Base.Helpers;

namespace Syncfusion.Dashboard.Base.Serialization.HelperClasses
{
    // The query builder of each database a query helper writes for: the builder of
    // Helpers.QueryBuilder with the database's quotes around names.

    /// <summary>Writes the queries of SQL Server data sources ([names]).</summary>
    public class SqlQueryBuilder : QueryBuilder
    {
        public SqlQueryBuilder()
            : base("[", "]")
        {
        }
    }

    /// <summary>Writes the queries of MySQL data sources (`names`).</summary>
    public class MySqlQueryBuilder : QueryBuilder
    {
        public MySqlQueryBuilder()
            : base("`", "`")
        {
        }
    }

    /// <summary>Writes the queries of Hive data sources (`names`).</summary>
    public class HiveQueryBuilder : QueryBuilder
    {
        public HiveQueryBuilder()
            : base("`", "`")
        {
        }
    }

    /// <summary>Writes the queries of PostgreSQL data sources ("names").</summary>
    public class PostgreSqlQueryBuilder : QueryBuilder
    {
        public PostgreSqlQueryBuilder()
            : base("\"", "\"")
        {
        }
    }

    /// <summary>Writes the queries of Oracle data sources ("names").</summary>
    public class OracleQueryBuilder : QueryBuilder
    {
        public OracleQueryBuilder()
            : base("\"", "\"")
        {
        }
    }

    /// <summary>Writes the queries of SQLite data sources and extracts ("names").</summary>
    public class SqliteQueryBuilder : QueryBuilder
    {
        public SqliteQueryBuilder()
            : base("\"", "\"")
        {
        }
    }
}
