using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Helpers;

namespace Syncfusion.Dashboard.Base.Data.OdbcAnsiSql
{
    /// <summary>The keywords of a data source's ODBC server that the queries written for it may use beyond ANSI SQL.</summary>
    public class OdbcServerSupportedKeywords
    {
        /// <summary>Gets or sets whether the server limits rows with SELECT TOP n.</summary>
        public bool IsSupportForNormalTopN { get; set; }

        /// <summary>Gets or sets whether the server limits rows with LIMIT n.</summary>
        public bool IsSupportForLimit { get; set; }
    }

    /// <summary>The ODBC drivers whose data sources need their own handling.</summary>
    public enum OdbcAnsiDriverType
    {
        Generic,
        Pervasive,
        SqlServer,
        MySql,
        Oracle,
        PostgreSql
    }

    /// <summary>A table or view of an ODBC data source, by the name it is listed by.</summary>
    public class OdbcAnsiSqlSchemaInfo : SchemaInfo
    {
        /// <summary>Gets or sets the name the table is listed by.</summary>
        public string CustomName { get; set; }
    }

    /// <summary>
    /// Writes and runs the ANSI SQL queries of a data source reached through any ODBC driver: names
    /// quoted with double quotes, values as ? parameters, rows limited as the server's keywords allow.
    /// </summary>
    public class OdbcAnsiSqlQueryBuilder : QueryBuilder
    {
        public OdbcAnsiSqlQueryBuilder(string connectionString)
            : base("\"", "\"")
        {
            this.ConnectionString = connectionString;
            this.ConnectionType = ConnectionProviderType.Odbc;
        }

        /// <summary>Gets or sets the keywords the server supports.</summary>
        public OdbcServerSupportedKeywords OdbcServerSupportedKeywords { get; set; }

        /// <summary>Gets what the last queries could not do on the server.</summary>
        public UnsupportedFeatures UnsupportedFeatures { get; } = new UnsupportedFeatures();

        /// <summary>Returns the query limited to its first <paramref name="count"/> rows in the form the server supports (FETCH FIRST otherwise).</summary>
        public string SelectTopQuery(string query, int count)
        {
            var rows = count.ToString(System.Globalization.CultureInfo.InvariantCulture);
            var keywords = this.OdbcServerSupportedKeywords ?? new OdbcServerSupportedKeywords();
            return keywords.IsSupportForNormalTopN ? "SELECT TOP " + rows + " * FROM (" + query + ") PreviewTable"
                : keywords.IsSupportForLimit ? "SELECT * FROM (" + query + ") PreviewTable LIMIT " + rows
                : "SELECT * FROM (" + query + ") PreviewTable FETCH FIRST " + rows + " ROWS ONLY";
        }

        /// <summary>Returns the kind of driver the connection goes through, from the driver's file name.</summary>
        public OdbcAnsiDriverType GetOdbcAnsiDriverType()
        {
            using (var connection = new OdbcConnection(this.ConnectionString))
            {
                connection.Open();
                var driver = (connection.Driver ?? string.Empty).ToUpperInvariant();
                // PostgreSQL's psqlodbc is told apart before Pervasive's PSQL drivers, whose test it would pass.
                return driver.Contains("PSQLODBC") ? OdbcAnsiDriverType.PostgreSql
                    : driver.Contains("PERVASIVE") || driver.StartsWith("W3ODBC", StringComparison.Ordinal) || driver.Contains("PSQL") ? OdbcAnsiDriverType.Pervasive
                    : driver.Contains("SQLSRV") || driver.Contains("SQLNCLI") || driver.Contains("MSODBCSQL") ? OdbcAnsiDriverType.SqlServer
                    : driver.Contains("MYODBC") ? OdbcAnsiDriverType.MySql
                    : driver.Contains("SQORA") ? OdbcAnsiDriverType.Oracle : OdbcAnsiDriverType.Generic;
            }
        }

        /// <summary>
        /// Runs the query with its parameters (those of <see cref="QueryBuilder.Parameters"/> when none are given) and
        /// returns its rows; a query the server refuses is recorded in <see cref="UnsupportedFeatures"/> and thrown on.
        /// </summary>
        public DataTable ExecuteReaderQueryAsync(string query, IEnumerable<KeyValuePair<string, object>> parameters, string connectionString, ConnectionProviderType connectionType)
        {
            try
            {
                using (var connection = new OdbcConnection(connectionString ?? this.ConnectionString))
                {
                    return ClientDataProvider.Fill(query, connection, parameters ?? this.Parameters);
                }
            }
            catch (OdbcException)
            {
                this.UnsupportedFeatures.HasQueryError = true;
                throw;
            }
        }
    }

    /// <summary>Writes the ANSI SQL that checks a calculated field of an ODBC data source.</summary>
    public class OdbcAnsiSqlExpression
    {
        private readonly OdbcAnsiSqlQueryBuilder builder;

        public OdbcAnsiSqlExpression(string connectionString)
        {
            this.builder = new OdbcAnsiSqlQueryBuilder(connectionString);
        }

        /// <summary>Gets or sets the keywords the server supports.</summary>
        public OdbcServerSupportedKeywords OdbcServerSupportedKeywords
        {
            get { return this.builder.OdbcServerSupportedKeywords; }
            set { this.builder.OdbcServerSupportedKeywords = value; }
        }

        /// <summary>Returns the ANSI SQL of a date part (YEAR, QUARTER, MONTH, DAY, HOUR, MINUTE, SECOND) of the column.</summary>
        public static string GetDateExpression(string function, string column)
        {
            switch (function)
            {
                case "YEAR":
                case "MONTH":
                case "DAY":
                case "HOUR":
                case "MINUTE":
                case "SECOND":
                    return "EXTRACT(" + function + " FROM " + column + ")";
                case "QUARTER":
                    return "((EXTRACT(MONTH FROM " + column + ") + 2) / 3)";
                default:
                    return function + "(" + column + ")";
            }
        }

        /// <summary>Returns the query that reads the expression from the first row of the joined tables.</summary>
        public string GenerateIsValidExpressionQuery(List<SchemaInfo> schemaInfoCollection, List<TableRelation> relations, string expression)
        {
            return this.builder.SelectTopQuery("SELECT " + expression + " AS \"Expression\" FROM " + this.builder.From(relations, schemaInfoCollection), 1);
        }
    }
}
