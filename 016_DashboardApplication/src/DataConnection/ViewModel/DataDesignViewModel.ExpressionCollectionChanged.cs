/*
 * Rebuilds the design-time preview table whenever the calculated columns of the data design
 * change. OnExpressionCollectionChanged works on cloned schema entries, replaces aggregated
 * calculated expressions with totals computed by GetTotalExpression, and then picks a query
 * builder and executor from the connection type, ODBC server type, query mode and connection
 * option. Each successful branch fills DesignData with at most PreviewRowsCount rows, and the
 * method then calls GenerateCreateTableQuery. The query helpers, DataEngine, InitialFilterList and
 * DesignData are instance state that the branches share, so the helpers' parameters are set before
 * any query is built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Helpers;
using System;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Windows.Shared;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;
using System.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.HelperClasses;
using System.Windows;
using Syncfusion.Dashboard.Base.Data.Helpers;
using System.Diagnostics.CodeAnalysis;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Events
        /// <summary>
        /// Runs when the calculated-column collection changes. It clones and filters the schema,
        /// resolves aggregate totals, queries the source for preview rows, and ends by regenerating
        /// the create-table query, except on the LocalData branch, which returns early.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        public void OnExpressionCollectionChanged() // For calculated columns
        {
            // Any change to the calculated columns makes the Finish action available again.
            EnableFinish = true;
            // Every query helper receives the current dashboard parameters up front, because any
            // one of them may build the preview query below.
            _sqlQueryHelper.DashboardParameters = mainWindowViewModel.DynamicQueryParameters;
            _SqliteQueryHelper.DashboardParameters = mainWindowViewModel.DynamicQueryParameters;
            _postgreSqlQueryHelper.DashboardParameters = mainWindowViewModel.DynamicQueryParameters;
            _hiveQueryHelper.DashboardParameters = mainWindowViewModel.DynamicQueryParameters;
            _oracleQueryHelper.DashboardParameters = mainWindowViewModel.DynamicQueryParameters;
            _mySqlQueryHelper.DashboardParameters = mainWindowViewModel.DynamicQueryParameters;
            // The preview query is built from these clones rather than from
            // SchemaInfoCollectionDetails, so the trimming and expression rewriting below are
            // applied to the copies.
            var emptySchemaInfoCollection = new List<SchemaInfo>();
            foreach (var item in SchemaInfoCollectionDetails)
            {
                var schemaInfoCopy = (SchemaInfo)item.Clone();
                // Columns whose DataType is "Byte[]" are deselected so they are left out of the
                // preview query, and every other column keeps its existing IsSelected value.
                schemaInfoCopy.SchemaInfoCollection.ForEach(i => i.IsSelected = i.DataType == "Byte[]" ? false : i.IsSelected);
                // Columns flagged as removed from the source are dropped from the copy entirely,
                // not just deselected.
                schemaInfoCopy.SchemaInfoCollection.RemoveAll(i => i.IsRemovedFromSource == true);
                emptySchemaInfoCollection.Add(schemaInfoCopy);
            }
            foreach (var item in emptySchemaInfoCollection)
            {
                // Only schemas holding at least one column that is both an expression and an
                // aggregation need their totals resolved.
                if (item.SchemaInfoCollection.Any(i => i.IsExpression && i.IsAggregation))
                {
                    // Marker character that delimits the function calls inside a formatted
                    // expression whose totals must be computed against the source.
                    var startIndicator = ((char)127).ToString();
                    foreach (var schema in item.SchemaInfoCollection.Where(i => i.IsExpression && i.IsAggregation))
                    {
                        // The && binds tighter than the ||, so this is true when
                        // FormattedExpression has the marker, or when
                        // FormattedExpressionForTotalFunction is non-empty and has the marker.
                        if (schema.Expression.FormattedExpression.Contains(startIndicator) || (!string.IsNullOrEmpty(schema.Expression.FormattedExpressionForTotalFunction)) && schema.Expression.FormattedExpressionForTotalFunction.Contains(startIndicator))
                        {
                            var parameter = new ServerDataProviderParameters();
                            // GetTotalExpression reads FormattedExpressionForTotalFunction, so
                            // when it is empty it is seeded from FormattedExpression to give the
                            // total calculation its input.
                            if (string.IsNullOrEmpty(schema.Expression.FormattedExpressionForTotalFunction))
                            {
                                schema.Expression.FormattedExpressionForTotalFunction = schema.Expression.FormattedExpression;
                            }
                            // The parameter carries the whole filtered copy set, the initial
                            // filters, the table relations and the engine's connection and query
                            // state, so the total is computed over the same data the preview uses.
                            parameter.OriginalSchemaInfoCollection.Clear();
                            parameter.OriginalSchemaInfoCollection.AddRange(emptySchemaInfoCollection);
                            parameter.InitialFilterList.AddRange(InitialFilterList);
                            parameter.TableRelations.AddRange(DataEngine.TableRelations);
                            parameter.IsQueryMode = DataEngine.IsQueryMode;
                            parameter.QueryText = DataEngine.QueryText;
                            parameter.ConnectionOption = DataEngine.ConnectionOption;
                            parameter.TemporaryTableName = DataEngine.TemporaryTableName;
                            parameter.DatabaseConnection = DataEngine.DatabaseConnection;
                            parameter.QueryParameters = DataEngine.Parameters;
                            parameter.DashboardParameters = DataEngine.DashboardParameters;
                            // The marked expression is overwritten with the computed total, so the
                            // preview query treats the aggregated column as the already-evaluated
                            // value.
                            schema.Expression.FormattedExpression = GetTotalExpression(parameter, DataEngine.ConnectionString,DataEngine.InternalConnectionString,schema, ConnectionType, OdbcDbmsServerType,IsExtractMode);
                        }
                    }
                }
            }
            // SQL Server: with the FromConnecionString option, both table and query modes run the
            // same generated top-N query on the open DbConnection. Otherwise a SchemaProvider
            // built from the connection string runs the query.
            if (ConnectionType == ConnectionProviderType.SqlServer)
            {
                var schemaProvider = new SchemaProvider(DataEngine.ConnectionString, ConnectionProviderType.SqlServer);
                if (!DataEngine.IsQueryMode)
                {
                    if (DataEngine.ConnectionOption == ConnectionOption.FromConnecionString)
                    {
                        DesignData = new DataTable();
                        using (var sqlCommand = new System.Data.SqlClient.SqlCommand(SqlQueryHelper.SelectTopQuery(_sqlQueryHelper.GetQueryFromParent(emptySchemaInfoCollection, InitialFilterList, DataEngine.TableRelations), PreviewRowsCount), DbConnection as System.Data.SqlClient.SqlConnection))
                        {
                            using (var sqlDataAdapter = new System.Data.SqlClient.SqlDataAdapter(sqlCommand))
                            {
                                // Parameters are bound to the command before Fill runs so that any
                                // placeholders in the generated query have values when it
                                // executes.
                                Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(sqlCommand);
                                sqlDataAdapter.Fill(DesignData);
                            }
                        }
                    }
                    else
                    {
                        DesignData = schemaProvider.ExecuteQuery(SqlQueryHelper.SelectTopQuery(_sqlQueryHelper.GetQueryFromParent(emptySchemaInfoCollection, InitialFilterList, DataEngine.TableRelations), PreviewRowsCount));
                    }
                }
                else
                {
                    if (DataEngine.ConnectionOption == ConnectionOption.FromConnecionString)
                    {
                        DesignData = new DataTable();
                        using (var sqlCommand = new System.Data.SqlClient.SqlCommand(SqlQueryHelper.SelectTopQuery(_sqlQueryHelper.GetQueryFromParent(emptySchemaInfoCollection, InitialFilterList, DataEngine.TableRelations), PreviewRowsCount), DbConnection as System.Data.SqlClient.SqlConnection))
                        {
                            using (var sqlDataAdapter = new System.Data.SqlClient.SqlDataAdapter(sqlCommand))
                            {
                                Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(sqlCommand);
                                sqlDataAdapter.Fill(DesignData);
                            }
                        }
                    }
                    else
                    {
                        // In query mode the user's own query text from GenerateQueryText is run,
                        // and the query and dashboard parameters are assigned to the provider
                        // first so it can resolve them.
                        var textQueryText = GenerateQueryText();
                        schemaProvider.QueryParameters = QueryParameters;
                        schemaProvider.DashboardParameters = DashboardParameters;
                        DesignData = schemaProvider.ExecuteQuery(textQueryText.ToString());
                    }
                }
                // The invariant culture keeps the formatting of preview values independent of the
                // machine's regional settings.
                DesignData.Locale = System.Globalization.CultureInfo.InvariantCulture;
            }
            else if (ConnectionType == ConnectionProviderType.Odbc)
            {
                var schemaProviderCopy = new SchemaProvider(DataEngine.ConnectionString, ConnectionProviderType.Odbc, OdbcDbmsServerType);
                // The ODBC server type picks the SQL dialect. A server type with no case here
                // leaves DesignData as it was before the final Locale assignment.
                switch (OdbcDbmsServerType)
                {
                    // ODBC to SQL Server follows the same rules as the native SQL Server branch,
                    // using ODBC command and adapter types on the shared DbConnection.
                    case OdbcDbmsType.SqlServer:
                        if (DataEngine.IsQueryMode)
                        {
                            if (DataEngine.ConnectionOption == ConnectionOption.FromConnecionString)
                            {
                                DesignData = new DataTable();
                                using (System.Data.Odbc.OdbcCommand odbcCommand = new System.Data.Odbc.OdbcCommand(SqlQueryHelper.SelectTopQuery(_sqlQueryHelper.GetQueryFromParent(emptySchemaInfoCollection, InitialFilterList, DataEngine.TableRelations), PreviewRowsCount), DbConnection as System.Data.Odbc.OdbcConnection))
                                {
                                    using (var odbcDataAdapter = new System.Data.Odbc.OdbcDataAdapter(odbcCommand))
                                    {
                                        Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(odbcCommand);
                                        odbcDataAdapter.Fill(DesignData);
                                    }
                                }
                            }
                            else
                            {
                                schemaProviderCopy.QueryParameters = QueryParameters;
                                schemaProviderCopy.DashboardParameters = DashboardParameters;
                                DesignData = schemaProviderCopy.ExecuteQuery(GenerateQueryText().ToString());
                            }
                        }
                        else
                        {
                            if (DataEngine.ConnectionOption == ConnectionOption.FromConnecionString)
                            {
                                DesignData = new DataTable();
                                using (System.Data.Odbc.OdbcCommand odbcCommand = new System.Data.Odbc.OdbcCommand(SqlQueryHelper.SelectTopQuery(_sqlQueryHelper.GetQueryFromParent(emptySchemaInfoCollection, InitialFilterList, DataEngine.TableRelations), PreviewRowsCount), DbConnection as System.Data.Odbc.OdbcConnection))
                                {
                                    using (var odbcDataAdapter = new System.Data.Odbc.OdbcDataAdapter(odbcCommand))
                                    {
                                        Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(odbcCommand);
                                        odbcDataAdapter.Fill(DesignData);
                                    }
                                }
                            }
                            else
                            {
                                DesignData = schemaProviderCopy.ExecuteQuery(SqlQueryHelper.SelectTopQuery(_sqlQueryHelper.GetQueryFromParent(emptySchemaInfoCollection, InitialFilterList, DataEngine.TableRelations), PreviewRowsCount));
                            }
                        }
                        break;
                    case OdbcDbmsType.MySql:
                        // MySQL has no connection-option check: table mode builds a MySQL top-N
                        // query and query mode runs the user's query text.
                        if (!DataEngine.IsQueryMode)
                        {
                            DesignData = schemaProviderCopy.ExecuteQuery(MySqlQueryHelper.SelectTopQuery(_mySqlQueryHelper.GetQueryFromParent(emptySchemaInfoCollection, InitialFilterList, DataEngine.TableRelations), PreviewRowsCount));
                        }
                        else
                        {
                            var textQueryText = GenerateQueryText();
                            schemaProviderCopy.QueryParameters = QueryParameters;
                            schemaProviderCopy.DashboardParameters = DashboardParameters;
                            DesignData = schemaProviderCopy.ExecuteQuery(textQueryText.ToString());
                        }
                        break;
                    case OdbcDbmsType.Oracle:
                        if (DataEngine.IsQueryMode)
                        {
                            schemaProviderCopy.QueryParameters = QueryParameters;
                            schemaProviderCopy.DashboardParameters = DashboardParameters;
                            DesignData = schemaProviderCopy.ExecuteQuery(GenerateQueryText().ToString());
                        }
                        else
                        {
                            // The Oracle row limit comes from SetTopQuery, which also receives the
                            // initial filter list, in place of a SelectTopQuery call.
                            var queryText = OracleQueryHelper.SetTopQuery(_oracleQueryHelper.GetQueryFromParent(emptySchemaInfoCollection, InitialFilterList, DataEngine.TableRelations), PreviewRowsCount, InitialFilterList);
                            DesignData = schemaProviderCopy.ExecuteQuery(queryText);
                        }
                        break;
                    case OdbcDbmsType.Hive:
                        // Hive ignores query mode and always previews through the generated Hive
                        // top-N query.
                        var TextQueryText = HiveQueryHelper.SelectTopQuery(_hiveQueryHelper.GetQueryFromParent(emptySchemaInfoCollection, InitialFilterList, DataEngine.TableRelations), PreviewRowsCount);
                        DesignData = schemaProviderCopy.ExecuteQuery(TextQueryText);
                        DesignData.Locale = System.Globalization.CultureInfo.InvariantCulture;
                        break;
                }
                DesignData.Locale = System.Globalization.CultureInfo.InvariantCulture;
            }
            else if (ConnectionType == ConnectionProviderType.Npgsql)
            {
                // PostgreSQL builds its table-mode query with GenerateQueryFromParent in place of
                // GetQueryFromParent, and runs the user's query text in query mode.
                var schemaProviderCopy = new SchemaProvider(DataEngine.ConnectionString, ConnectionProviderType.Npgsql);
                if (!DataEngine.IsQueryMode)
                {
                    DesignData = schemaProviderCopy.ExecuteQuery(PostgreSqlQueryHelper.SelectTopQuery(_postgreSqlQueryHelper.GenerateQueryFromParent(emptySchemaInfoCollection, InitialFilterList, DataEngine.TableRelations), PreviewRowsCount));
                }
                else
                {
                    var textQueryText = GenerateQueryText();
                    schemaProviderCopy.QueryParameters = QueryParameters;
                    schemaProviderCopy.DashboardParameters = DashboardParameters;
                    DesignData = schemaProviderCopy.ExecuteQuery(textQueryText.ToString());
                }
                DesignData.Locale = System.Globalization.CultureInfo.InvariantCulture;
            }
            else if (ConnectionType == ConnectionProviderType.OdbcAnsiSql && !IsExtractMode)
            {
                // ODBC ANSI SQL is queried live only outside extract mode. The provider receives
                // the server's supported keywords so the preview query can be shaped to them. In
                // extract mode this type falls through to the branches below.
                var schemaProviderCopy = new SchemaProvider(DataEngine.ConnectionString, ConnectionProviderType.OdbcAnsiSql) { OdbcServerSupportedKeywords = DataEngine.OdbcServerSupportedKeywords };
                DesignData = schemaProviderCopy.ExecuteQuery(odbcAnsiSqlHelper.GetSelectQueryForDatasourcePreview(emptySchemaInfoCollection, DataEngine.TableRelations, InitialFilterList, PreviewRowsCount));
                DesignData.Locale = System.Globalization.CultureInfo.InvariantCulture;
            }
            else if (ConnectionType == ConnectionProviderType.LocalData)
            {
                // Local data has no source to query, so the method returns here and neither
                // DesignData nor the create-table query is regenerated.
                return;
            }
            else if (ConnectionType != ConnectionProviderType.SqlCe && OdbcDbmsServerType != OdbcDbmsType.Hive)
            {
                // Every remaining type except SqlCe, including ODBC ANSI SQL in extract mode, is
                // previewed from the internal connection string through the SQLite provider,
                // provided the ODBC server type is not Hive.
                var schemaProviderCopy = new SchemaProvider(DataEngine.InternalConnectionString, ConnectionProviderType.Sqlite);
                DesignData = schemaProviderCopy.ExecuteQuery(HiveQueryHelper.SelectTopQuery(_SqliteQueryHelper.GetQueryFromParent(emptySchemaInfoCollection, InitialFilterList, DataEngine.TableRelations), PreviewRowsCount));
                DesignData.Locale = System.Globalization.CultureInfo.InvariantCulture;
            }
            else
            {
                // For SqlCe, or when the ODBC server type is Hive, no preview query runs here.
                // Only the row settings are reset: load-all is turned off and the count goes back
                // to 100.
                IsLoadAllRows = false;
                PreviewRowsCount = 100;
            }
            // Runs after every branch except LocalData, using whatever schema and DesignData state
            // the branch left.
            GenerateCreateTableQuery();
        }
        /// <summary>
        /// Evaluates the marked parts of an aggregated calculated column against the data source
        /// and returns the expression with those parts replaced by their computed values, or "0"
        /// when the result is empty.
        /// </summary>
        public static string GetTotalExpression(ServerDataProviderParameters parameter, string connectionString, string tempConnectionString, SchemaInfo schema, ConnectionProviderType connectionType, OdbcDbmsType odbctype, bool isExtract)
        {
            ServerDataProvider dataProvider = null;
            // File-based and copied sources (Sqlite, OleDb, Excel, Sharepoint, Csv) and ODBC ANSI
            // SQL in extract mode are read through SQLite on the temporary connection string.
            // Every other type uses the real connection string with its own provider type.
            switch (connectionType)
            {
                case ConnectionProviderType.Sqlite:
                case ConnectionProviderType.OleDb:
                    dataProvider = new ServerDataProvider(tempConnectionString, ConnectionProviderType.Sqlite, odbctype);
                    break;

                case ConnectionProviderType.OdbcAnsiSql:
                    dataProvider = isExtract ? new ServerDataProvider(tempConnectionString, ConnectionProviderType.Sqlite, odbctype) : new ServerDataProvider(connectionString, ConnectionProviderType.OdbcAnsiSql, odbctype);
                    break;
                case ConnectionProviderType.Excel:
                case ConnectionProviderType.Sharepoint:
                case ConnectionProviderType.Csv:
                    // Excel and Sharepoint connection string contains the temporary connection name.
                    // Hence, we are using the tempconnectionstring.
                    dataProvider = new ServerDataProvider(tempConnectionString, ConnectionProviderType.Sqlite, odbctype);
                    break;
                default:
                    dataProvider = new ServerDataProvider(connectionString, connectionType, odbctype);
                    break;


            }

            DataTable table = null;

            var startIndicator = ((char)127).ToString();

            // Works on a clone of the parameter whose schema collection holds only this column, so
            // each query computes just this one expression.
            ServerDataProviderParameters parameterCopy = parameter.Clone();
            parameterCopy.SchemaInfoCollection.Clear();
            parameterCopy.SchemaInfoCollection.Add(schema);
            var expression = schema.Expression.FormattedExpressionForTotalFunction;
            // The inner functions are the marker-delimited pieces of the total-function text, and
            // each one is evaluated on its own.
            var innerFunctions = ExpressionStringGeneration.FindInnerFunctions(expression, startIndicator);
            if (innerFunctions.Count > 0)
            {
                foreach (var function in innerFunctions)
                {
                    // Each function is run without its markers, and its single-row result replaces
                    // that function's text in the expression. For example, if the text is "X + F"
                    // and F's query returns one row holding 250, the expression becomes "X + 250".
                    parameterCopy.SchemaInfoCollection[0].Expression.FormattedExpression = function.Replace(startIndicator, "");
                    table = dataProvider.GetTable(parameterCopy);
                    // When the query does not return exactly one row, the function text is left in
                    // the expression unchanged. A single row with an empty value is replaced by
                    // "0".
                    if (table.Rows.Count == 1)
                    {
                        var totalText = table.Rows[0].ItemArray[0].ToString();
                        expression = expression.Replace(function, string.IsNullOrEmpty(totalText) ? "0" : totalText);
                    }
                }
            }
            else
            {
                // With no inner functions, the whole marker-stripped expression is run as one
                // query. A single-row result replaces it, and otherwise the stripped text itself
                // is returned.
                expression = expression.Replace(startIndicator, "");
                parameterCopy.SchemaInfoCollection[0].Expression.FormattedExpression = expression;
                table = dataProvider.GetTable(parameterCopy);
                if (table.Rows.Count == 1)
                {
                    expression = table.Rows[0].ItemArray[0].ToString();
                }
            }

            // An empty result is normalised to "0" so callers always get a usable value.
            if (string.IsNullOrEmpty(expression))
            {
                return "0";
            }
            return expression;
        }
        /// <summary>
        /// Builds the ODBC ANSI SQL preview query directly from SchemaInfoCollectionDetails,
        /// without the cloning, Byte[] deselection or removed-column filtering that
        /// OnExpressionCollectionChanged applies.
        /// </summary>
        private string GenerateOdbcAnsiSqlQueryText()
        {
            return odbcAnsiSqlHelper.GetSelectQueryForDatasourcePreview(SchemaInfoCollectionDetails, DataEngine.TableRelations, InitialFilterList, PreviewRowsCount);
        }
        #endregion
    }
}
