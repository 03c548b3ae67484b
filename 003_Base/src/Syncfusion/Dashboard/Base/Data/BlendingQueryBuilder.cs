using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Serialization.Serialization.DataSources;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// Writes the query of columns that blend several data sources of one server: the tables of
    /// each data source (<see cref="ServerDataProviderParameters.RelationalEngines"/>, the first
    /// one the root) joined as its own relations say, and each data source after the first
    /// joined to those before it on the columns its data source joins name
    /// (<see cref="ServerDataProviderParameters.MultipleDataRelationships"/>).
    /// </summary>
    public class BlendingQueryBuilder
    {
        private readonly ConnectionProviderType connectionType;

        private readonly OdbcDbmsType odbcDbmsType;

        public BlendingQueryBuilder(ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType)
        {
            this.connectionType = connectionType;
            this.odbcDbmsType = odbcDbmsType;
        }

        /// <summary>
        /// Returns the SELECT of the columns of <see cref="ServerDataProviderParameters.SchemaInfoCollection"/>
        /// (a calculated column by the SQL written for it) over the blended data sources, grouped by
        /// the columns that do not summarise when <paramref name="isGrouped"/> is set, and limited to
        /// rows <see cref="ServerDataProviderParameters.StartRowNumber"/> to
        /// <see cref="ServerDataProviderParameters.EndRowNumber"/> when <paramref name="isRowLimited"/> is set.
        /// </summary>
        public string GetBlendingQuery(ServerDataProviderParameters parameters, bool isGrouped, bool isRowLimited)
        {
            var sqlServer = this.IsSqlServer;
            var builder = this.Builder();
            var from = this.From(parameters, builder);

            var schemas = parameters.SchemaInfoCollection.Where(i => i != null).ToList();
            var columns = schemas.Select(s => Column(builder, s) + " AS " + builder.Quote(s.UniqueColumnName ?? s.ColumnName)).ToList();
            var groups = schemas.Where(s => !s.IsAggregation && s.ColumnType != FieldType.Measure && s.CustomColumnType != FieldType.Measure).Select(s => Column(builder, s)).ToList();
            var limited = isRowLimited && parameters.StartRowNumber > 0 && parameters.EndRowNumber >= parameters.StartRowNumber;
            var count = (parameters.EndRowNumber - parameters.StartRowNumber + 1).ToString(CultureInfo.InvariantCulture);
            var offset = (parameters.StartRowNumber - 1).ToString(CultureInfo.InvariantCulture);

            var sql = new StringBuilder("SELECT ");
            if (limited && sqlServer && parameters.StartRowNumber == 1)
            {
                sql.Append("TOP ").Append(count).Append(' ');
            }

            sql.Append(columns.Count == 0 ? "*" : string.Join(", ", columns)).Append(" FROM ").Append(from);
            if (isGrouped && groups.Count > 0 && groups.Count < schemas.Count)
            {
                sql.Append(" GROUP BY ").Append(string.Join(", ", groups));
            }

            if (limited && sqlServer && parameters.StartRowNumber > 1)
            {
                sql.Append(" ORDER BY (SELECT NULL) OFFSET ").Append(offset).Append(" ROWS FETCH NEXT ").Append(count).Append(" ROWS ONLY");
            }
            else if (limited && !sqlServer)
            {
                sql.Append(" LIMIT ").Append(count).Append(" OFFSET ").Append(offset);
            }

            return sql.ToString();
        }

        private bool IsSqlServer
        {
            get { return this.connectionType == ConnectionProviderType.SqlServer || this.connectionType == ConnectionProviderType.AZURE || (this.connectionType == ConnectionProviderType.Odbc && this.odbcDbmsType == OdbcDbmsType.Sql); }
        }

        /// <summary>A writer of table references and column keys quoted as the server quotes names.</summary>
        internal QueryBuilder Builder()
        {
            var mySql = this.connectionType == ConnectionProviderType.MySql || (this.connectionType == ConnectionProviderType.Odbc && this.odbcDbmsType == OdbcDbmsType.MySql);
            var builder = this.IsSqlServer ? new QueryBuilder("[", "]") : mySql ? new QueryBuilder("`", "`") : new QueryBuilder("\"", "\"");
            builder.ConnectionType = this.connectionType;
            builder.OdbcDbmsServerType = this.odbcDbmsType;
            return builder;
        }

        /// <summary>
        /// Returns the tables of the blended data sources joined (the values their joins compare
        /// with are added to the builder's parameters).
        /// </summary>
        internal string From(ServerDataProviderParameters parameters, QueryBuilder builder)
        {
            var from = new StringBuilder();
            var joined = new List<RelationalEngine>();
            foreach (var engine in parameters.RelationalEngines ?? new List<RelationalEngine>())
            {
                var tables = builder.From(engine.TableRelations, engine.OriginalSchemaInfoCollection);
                tables = tables.Contains(" JOIN ") ? "(" + tables + ")" : tables;
                if (joined.Count == 0)
                {
                    from.Append(tables);
                }
                else
                {
                    List<MultiDataSourceJoinRelation> relations = null;
                    parameters.MultipleDataRelationships?.TryGetValue(engine.DataSourceName, out relations);
                    var conditions = (relations ?? new List<MultiDataSourceJoinRelation>())
                        .Select(r => this.Condition(builder, r, joined.Concat(new[] { engine }).ToList())).Where(c => c != null).ToList();
                    from.Append(" INNER JOIN ").Append(tables).Append(" ON ").Append(conditions.Count == 0 ? "1 = 1" : string.Join(" AND ", conditions));
                }

                joined.Add(engine);
            }

            return from.ToString();
        }

        private static string Column(QueryBuilder builder, SchemaInfo schema)
        {
            var formatted = schema.Expression?.FormattedExpression;
            return schema.IsExpression && !string.IsNullOrEmpty(formatted) ? "(" + formatted + ")" : builder.ColumnKey(schema);
        }

        /// <summary>The condition of a join between two data sources, or null when one of its columns is not found.</summary>
        private string Condition(QueryBuilder builder, MultiDataSourceJoinRelation relation, List<RelationalEngine> engines)
        {
            var left = engines.FirstOrDefault(e => e.DataSourceName == relation.LeftDataSource)?.ColumnSchemaCollection.FirstOrDefault(c => c.UniqueColumnName == relation.LeftDataSourceColumn);
            var right = engines.FirstOrDefault(e => e.DataSourceName == relation.RightDataSource)?.ColumnSchemaCollection.FirstOrDefault(c => c.UniqueColumnName == relation.RightDataSourceColumn);
            return left == null || right == null ? null : builder.ColumnKey(left) + " = " + builder.ColumnKey(right);
        }
    }
}
