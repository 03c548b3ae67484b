using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// Runs the queries of a data source in server mode: each <see cref="GetTable"/> writes the
    /// SQL of the columns, filters and rows its parameters ask for, runs it on the data source's
    /// server (or on the designer's extracted copy of it) and returns the rows. The SQL of the
    /// last query is kept in <see cref="GeneratedQueryText"/> for the error log.
    /// </summary>
    public class ServerDataProvider
    {
        /// <summary>
        /// A provider of the connection, its provider type and, for ODBC sources, the kind of
        /// database behind the driver.
        /// </summary>
        public ServerDataProvider(string connectionString, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType)
        {
            this.ConnectionString = connectionString;
            // The designer's own copy of a data source (the internal connection string) is a SQLite file.
            this.ConnectionType = connectionType == ConnectionProviderType.DatabaseModule ? ConnectionProviderType.SQLite : connectionType;
            this.OdbcDbmsServerType = odbcDbmsType;
            this.IsServerMode = true;
        }

        /// <summary>
        /// A provider that queries the data source's server (<paramref name="isServerMode"/>) or the
        /// designer's extracted copy of it, for the signed-in user.
        /// </summary>
        public ServerDataProvider(string connectionString, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType, bool isServerMode, CurrentUser user)
            : this(connectionString, connectionType, odbcDbmsType)
        {
            this.IsServerMode = isServerMode;
            this.User = user;
            if (!isServerMode)
            {
                // The extracted copy the designer keeps of a data source is a SQLite file.
                this.ConnectionType = ConnectionProviderType.SQLite;
            }
        }

        /// <summary>A provider of a cube of an Analysis Services data source, for the signed-in user.</summary>
        public ServerDataProvider(string connectionString, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType, CurrentUser user, string cubeName)
            : this(connectionString, connectionType, odbcDbmsType)
        {
            this.User = user;
            this.CubeName = cubeName;
        }

        public string ConnectionString { get; private set; }

        public ConnectionProviderType ConnectionType { get; private set; }

        public OdbcDbmsType OdbcDbmsServerType { get; private set; }

        /// <summary>Gets whether the queries run on the data source's server rather than on its extracted copy.</summary>
        public bool IsServerMode { get; private set; }

        /// <summary>Gets the user the queries run for (user filters and current-user parameters take their values from it).</summary>
        public CurrentUser User { get; private set; }

        /// <summary>Gets or sets how the server behind an ODBC ANSI SQL source limits rows (TOP or LIMIT).</summary>
        public OdbcAnsiSql.OdbcServerSupportedKeywords OdbcServerSupportedKeywords { get; set; }

        /// <summary>Gets the writer of the queries that blend data sources of the provider's server.</summary>
        public BlendingQueryBuilder BlendingQueryBuilder
        {
            get { return new BlendingQueryBuilder(this.ConnectionType, this.OdbcDbmsServerType); }
        }

        /// <summary>Gets the cube an Analysis Services provider reads.</summary>
        public string CubeName { get; private set; }

        /// <summary>Gets the SQL of the last query the provider ran.</summary>
        public string GeneratedQueryText { get; private set; }

        /// <summary>Gets what a live ODBC ANSI SQL query could not do (a query the server refused), a reason to offer the extract mode.</summary>
        public UnsupportedFeatures UnsupportedFeatures { get; } = new UnsupportedFeatures();

        /// <summary>
        /// Returns the rows the parameters ask for: the columns of <see cref="ServerDataProviderParameters.SchemaInfoCollection"/>
        /// (dimensions grouped, measures summarised, or every row as it stands when raw data is
        /// fetched) over the rows that pass the data source's, the viewer's and the columns' own
        /// filters, rows <see cref="ServerDataProviderParameters.StartRowNumber"/> to
        /// <see cref="ServerDataProviderParameters.EndRowNumber"/> when a range is given.
        /// </summary>
        public DataTable GetTable(ServerDataProviderParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            var settings = new ConnectionSettings
            {
                ConnectionString = string.IsNullOrEmpty(parameters.ConnectionString) ? this.ConnectionString : parameters.ConnectionString,
                InternalConnectionString = parameters.ConnectionString,
                ConnectionType = this.ConnectionType,
                OdbcDbmsServerType = this.OdbcDbmsServerType,
                IsQueryMode = parameters.IsQueryMode,
                QueryText = parameters.QueryText,
                ConnectionOption = parameters.ConnectionOption,
                SchemaDetails = parameters.OriginalSchemaInfoCollection,
                QueryParameters = parameters.QueryParameters,
                DashboardParameters = parameters.DashboardParameters,
            };
            using (var engine = new RelationalEngine(new DataSource { ConnectionProperties = settings }))
            {
                engine.TemporaryTableName = parameters.TemporaryTableName;
                engine.DatabaseConnection = parameters.DatabaseConnection;
                engine.TableRelations = parameters.TableRelations;
                engine.InitialFilterList = parameters.InitialFilterList;
                engine.User = this.User;
                var schemas = parameters.SchemaInfoCollection.Where(i => i != null).ToList();
                // The columns' grid filters are added by the engine's query itself; a filter the
                // viewer's list holds too (as the engine's own server-mode fetch passes a column's filter) counts once.
                var filters = parameters.InitialFilterList.Concat(parameters.ViewerFilterList)
                    .Concat(schemas.Select(i => i.FilterInfo)).Where(i => i != null).Distinct().ToList();
                try
                {
                    var table = parameters.IsRawDataFetching
                        ? engine.GetRawData(schemas, filters, parameters.StartRowNumber, parameters.EndRowNumber)
                        : engine.GetDataFromMainSource(null, schemas, filters, parameters.StartRowNumber, parameters.EndRowNumber);
                    table.Locale = CultureInfo.InvariantCulture;
                    return table;
                }
                catch (DbException)
                {
                    if (this.ConnectionType == ConnectionProviderType.OdbcAnsiSqlExternalData)
                    {
                        this.UnsupportedFeatures.HasQueryError = true;
                    }

                    throw;
                }
                finally
                {
                    this.GeneratedQueryText = engine.GeneratedQueryText;
                }
            }
        }

        /// <summary>
        /// Writes the value of the dashboard parameter into the query in place of
        /// <paramref name="parameterName"/>: each value (its default values, else its default
        /// value, else its first listed value) between <paramref name="quote"/>s (a quote inside a
        /// value doubled; with no quote, the value as a number) after <paramref name="prefix"/>, several values separated by commas.
        /// </summary>
        public static string ReplaceParameterIDWithParameter(DashboardParameter parameter, string query, string parameterName, ConnectionProviderType connectionType, string prefix, string quote)
        {
            if (parameter == null || string.IsNullOrEmpty(query) || string.IsNullOrEmpty(parameterName))
            {
                return query;
            }

            var values = parameter.DefaultValueCollection != null && parameter.DefaultValueCollection.Count > 0 ? parameter.DefaultValueCollection
                : !string.IsNullOrEmpty(parameter.DefaultValue) ? new List<string> { parameter.DefaultValue }
                : (parameter.DisplayValueMember ?? new List<DashboardParameters.DisplayValueMember>()).Select(i => i.ValueMember).Take(1).ToList();
            return query.Replace(parameterName, ClientDataProvider.SqlValueList(values, prefix, quote));
        }
    }
}
