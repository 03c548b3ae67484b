/*
 * Checks a calculated-field expression for the dialog by running local checks first and then
 * sending a trial query, built from the formatted expression, to the connected data source.
 * IsValidExpression returns an empty string when the expression passes. Otherwise it returns an
 * error message: ErrorText from a helper check, a localized resource text, or the message of the
 * exception the provider threw. Before querying, it copies the connection type, extract mode and
 * ODBC server type onto the main window's view model and onto this view model's
 * ExpressionStringGeneration, then formats the expression against the schema. A switch on the
 * provider picks the SQL dialect and the client that runs the query, and a numeric check follows
 * any branch that did not return early.
 */
#define CODE_ANALYSIS

using System.Linq;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Represents an view model for Calculated field dialog.
    /// </summary>
    public partial class CalculatedFieldViewModel : DashboardApplication.ViewModel.ViewModelBase
    {
        /// <summary>
        /// Check whether the expression is valid or not.
        /// </summary>
        /// <param name="expression">The given expression.</param>
        /// <returns>The error generated from validation of expression.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private async System.Threading.Tasks.Task<string> IsValidExpression(string expression)
        {
            // IsBlendingExpression must be set before the later steps because they read it. It
            // selects TempSchemaForBlending instead of _schemaInfoCollection for formatting, and
            // in the SqlClient case it routes the query through GetQueryForBlendingExpression. The
            // trimmed text is used only for this check; every later step works on the untrimmed
            // expression.
            this.IsBlendingExpression = this.GetExpressionIsBlending(expression.Trim(), this.ConnectionProperties.DataEngine.DataSourceName);
            // Each helper check reports failure by returning false and leaves its message in
            // ErrorText, which is what gets returned. Column names are checked before braces, so
            // when both are wrong the column-name message wins.
            if (!this.IsValidExpressionColumnName())
            {
                return this.ErrorText;
            }

            // Brace balance is checked on the raw expression text before any formatting or
            // database work, so a malformed expression never reaches a connection.
            if (!this.IsValidBracesinExpression(expression))
            {
                return this.ErrorText;
            }

            // Declared here because only the user-function branch below assigns it; the other
            // paths return ErrorText, exception messages or the numeric-check result instead.
            string expressionValidationResult;
            // Expressions calling FULLNAME(), CURRENTUSER() or EMAIL() in any letter case are
            // validated only by the static IsValidServerExpression against the original columns.
            // The method returns that result directly, so these expressions never go through the
            // total check, parameter handling or a database query.
            if (expression.ToUpperInvariant().Contains("FULLNAME()") || expression.ToUpperInvariant().Contains("CURRENTUSER()") || expression.ToUpperInvariant().Contains("EMAIL()"))
            {
                // An empty result means success. The expression is then recorded as a boolean user
                // filter, and the static ReturnExpression and FunctionType of
                // ExpressionStringGeneration are copied into _userExpression and _userFnType right
                // after the call.
                expressionValidationResult = Syncfusion.Dashboard.Base.Engine.ExpressionStringGeneration.IsValidServerExpression(expression, this._originalColumnInfoCollection);
                if (string.IsNullOrEmpty(expressionValidationResult))
                {
                    this.TypeOfExpression = typeof(bool);
                    this._isUserFilter = true;
                    this._userExpression = Syncfusion.Dashboard.Base.Engine.ExpressionStringGeneration.ReturnExpression;
                    this._userFnType = Syncfusion.Dashboard.Base.Engine.ExpressionStringGeneration.FunctionType;
                }

                // Either an empty string (valid user filter) or the error text from
                // IsValidServerExpression; no later step runs for these expressions.
                return expressionValidationResult;
            }

            // Whitespace is removed and the text is upper-cased before matching, so "total (x)"
            // becomes "TOTAL(X)" and still matches. Each rowExpression entry is matched with "("
            // appended; for example, an entry FOO matches "foo ( a )" once it becomes "FOO(A)". An
            // entry is matched only when it is written in upper case, because the expression text
            // is upper-cased but the entry is not.
            if (System.Text.RegularExpressions.Regex.Replace(expression, @"\s", string.Empty).ToUpperInvariant().Contains("TOTAL(") || this.rowExpression.Any(i => System.Text.RegularExpressions.Regex.Replace(expression, @"\s", string.Empty).ToUpperInvariant().Contains(i + "(")))
            {
                // Only expressions that use TOTAL or a row-expression function get this extra
                // check. A failure returns the ErrorText that ValidateTotalExpression leaves
                // behind.
                if (!ValidateTotalExpression(expression))
                {
                    return this.ErrorText;
                }
            }

            // This is a first guess from the raw expression, made only when dashboard parameters
            // exist. It can still become true later, when a parameter ID shows up in the formatted
            // text, but nothing below resets it to false.
            this._isDashboardParameter = this.DashboardParameters != null && this.DashboardParameters.Count > 0 ? this.IsDashboardNamePresent(expression) : false;
            //// Here we used the database type conditional statement in order to work this expression validation for all the database.

            if (this._connectionProperties != null)
            {
                // Outside the summary row editor, TempConnectionString takes the connection
                // properties' value. When that value is null or empty, the view model keeps its
                // current TempConnectionString.
                if (!this.IsFromSummaryRowEditorWindow)
                {
                    this.TempConnectionString = string.IsNullOrEmpty(this._connectionProperties.TempConnectionString) ? this.TempConnectionString : this._connectionProperties.TempConnectionString;
                }

                // Dispatcher.Invoke runs the block synchronously on the UI thread, so the main
                // window's view model is updated before formatting starts. The cast requires the
                // application's main window to be a MainWindow, otherwise it throws
                // InvalidCastException.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    var mainWindow = (MainWindow)System.Windows.Application.Current.MainWindow;
                    mainWindow.ViewModel.ConnectionProviderType = this.ConnectionType;
                    mainWindow.ViewModel.IsExtractMode = IsExtractMode;
                    mainWindow.ViewModel.OdbcDbmsServerType = this._odbcDbmsServerType;
                });
                // These settings of the view model's generator must be assigned before
                // MultipleTableExpressionFormat runs, because that call formats the expression for
                // the current provider.
                this.ExpressionStringGeneration.ConnectionType = this.ConnectionType;
                this.ExpressionStringGeneration.IsExtractMode = IsExtractMode;
                this.ExpressionStringGeneration.OdbcDbmsServerType = this._odbcDbmsServerType;
                // The dashboard parameters go onto the generator's data engine together with the
                // settings above, so they are in place when the expression is formatted.
                this.ExpressionStringGeneration.DataEngine.DashboardParameters = DashboardParameters;
                // The formatted text produced here is the provider-specific SQL or MDX fragment
                // placed into every query below. When the expression blends sources, it is
                // resolved against the temporary blending schema instead of the connection's own
                // schema.
                var expressionFormat = this.ExpressionStringGeneration.MultipleTableExpressionFormat(this.IsBlendingExpression ? this.TempSchemaForBlending : this._schemaInfoCollection, expression, true, this._originalColumnInfoCollection);
                // UsedColumns is read straight after formatting, because it reflects the most
                // recent call.
                this.TempUsedColumns = this.ExpressionStringGeneration.UsedColumns;
                // The placeholder character is stripped from the formatted text before any query
                // is built from it.
                const char Placeholder = '\u007F';
                string multipleColumn = Placeholder.ToString();
                expressionFormat = expressionFormat.Replace(multipleColumn, string.Empty);
                // INDEX() becomes the constant 1, so a row-number call is tested as a literal; for
                // example, "INDEX() + [x]" is checked as "1 + [x]". The MySQL branch still looks
                // at the untouched expression for "INDEX(" to decide how to initialise its counter
                // variable.
                expressionFormat = expressionFormat.Replace("INDEX()", "1");
                // A running function is checked as the summary it runs (RUNNINGSUM(SUM(x)) as (SUM(x))):
                // the widget's query writes it over its rows, which the test query has none of.
                expressionFormat = System.Text.RegularExpressions.Regex.Replace(expressionFormat, @"(?<![\w.])RUNNING(SUM|AVG|COUNT|MAX|MIN|VAR|STDEV)\s*\(", "(", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // This second parameter check runs on the formatted text, so it catches parameters
                // that only show up after formatting. Any parameter whose ParameterID occurs in
                // the text switches _isDashboardParameter on.
                if (this.DashboardParameters != null && this.DashboardParameters.Count > 0 && this.DashboardParameters.Any(i => expressionFormat.Contains(i.ParameterID)))
                {
                    this._isDashboardParameter = true;
                    // Only the first parameter found in the text is inspected for multi-select
                    // mode. Others that also appear are substituted later but do not get this
                    // check.
                    var singleDashboardParameter = this.DashboardParameters.FirstOrDefault(i => expressionFormat.Contains(i.ParameterID));

                    //// Before changing this condition, pls make sure this not affect multiselect-single type data binding.
                    if (singleDashboardParameter != null && singleDashboardParameter.Mode == Syncfusion.Dashboard.Base.Serialization.ParameterMode.MultiSelect && expressionFormat.ToUpper().Contains("CONCAT"))
                    {
                        // A multi-select parameter combined with CONCAT is rejected with this
                        // fixed syntax message without contacting the database. The CONCAT test
                        // upper-cases with the current culture.
                        return "Incorrect syntax near ','.";
                    }
                }

                if (this._isDashboardParameter)
                {
                    // Parameter references in the formatted text are replaced by
                    // GetDashboardParameterExpression using the connection engine's parameters,
                    // the ODBC server type and the connection type, before the text goes into any
                    // query.
                    expressionFormat = Syncfusion.Dashboard.Base.Engine.ExpressionEvaluator.GetDashboardParameterExpression(expressionFormat, ConnectionProperties.DataEngine.DashboardParameters, this._odbcDbmsServerType, this.ConnectionType);
                }

                // Both start empty, and branches that do not assign them leave them that way.
                // tableName is passed to IsNumericExpression after the switch, so the ODBC
                // non-extract path, the SqlClient and OleDb SQL query-mode paths and the blending
                // path all hand it an empty table name.
                var tableName = string.Empty;
                var query = string.Empty;

                // The switch reads the data engine's own ConnectionType rather than this view
                // model's ConnectionType. A provider not listed here runs no query and goes
                // straight to the numeric check.
                switch (this._connectionProperties.DataEngine.ConnectionType)
                {
                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SqlClient:
                        // Blending expressions skip the table and subquery logic entirely; their
                        // query comes from GetQueryForBlendingExpression and then runs on the same
                        // SqlClient path.
                        if (!this.IsBlendingExpression)
                        {
                            // In table mode the FROM clause is the join built from the table
                            // relations. Query mode and temporary data sources instead wrap a
                            // subquery aliased "DashboardSelectSubQuery".
                            if (!this._connectionProperties.DataEngine.IsQueryMode && this.ConnectionProperties.DataEngine.ConnectionOption != Syncfusion.Dashboard.Base.Data.ConnectionOption.TemporaryDataSource)
                            {
                                tableName = Syncfusion.Dashboard.Base.Helpers.SqlQueryHelper.GetTableRelationQuery(this.ConnectionProperties.DataEngine.TableRelations, this._schemaInfoCollection);
                                // For ACOS or ASIN, the text from EvaluateAcosFunction is
                                // prepended to a BEGIN ... END ELSE BEGIN ... END pair. T-SQL
                                // accepts ELSE only after an IF, so that prefix must end in an IF
                                // condition. One arm selects the expression over every row and the
                                // other selects only the first row.
                                if (expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ACOS(") || expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ASIN("))
                                {
                                    query = Syncfusion.Dashboard.Base.Engine.ExpressionStringGeneration.EvaluateAcosFunction(expression, tableName);
                                    query = query + " BEGIN SELECT " + expressionFormat + " FROM " + tableName + " END ELSE BEGIN SELECT TOP 1(" + expressionFormat + ") FROM " + tableName + " END";
                                }
                                else
                                {
                                    // For example, a formatted expression "[a]+[b]" over table
                                    // "[t]" gives "SELECT TOP 1([a]+[b]) FROM [t]", so the
                                    // expression is evaluated against a single row.
                                    query = "SELECT TOP 1(" + expressionFormat + ") FROM " + tableName;
                                }
                            }
                            else
                            {
                                query = "SELECT TOP 1(" + expressionFormat + ") FROM ";
                                if (this.ConnectionProperties.DataEngine.ConnectionOption == Syncfusion.Dashboard.Base.Data.ConnectionOption.TemporaryDataSource)
                                {
                                    // The temporary table is read through a derived table with the
                                    // same alias used in query mode, so the expression's column
                                    // references resolve the same way in both cases.
                                    query = query + "(SELECT *FROM " + this.ConnectionProperties.DataEngine.TemporaryTableName + ")" + "\"" + "DashboardSelectSubQuery" + "\"";
                                }
                                else
                                {
                                    query = query + "(" + this.ConnectionProperties.DataEngine.QueryText + ")" + "\"" + "DashboardSelectSubQuery" + "\"";
                                }
                            }
                        }
                        else
                        {
                            // The blending query replaces everything above for SqlClient, but it
                            // still runs through the connection, parameter and error handling
                            // below.
                            query = this.GetQueryForBlendingExpression(expressionFormat);
                        }

                        {
                            System.Data.SqlClient.SqlConnection sqlConnection;
                            // For a temporary data source the engine's existing DatabaseConnection
                            // is reused, and the finally block leaves it open. In every other case
                            // a new connection is built from the connection string and closed
                            // after the query.
                            if (this.ConnectionProperties.DataEngine.ConnectionOption == Syncfusion.Dashboard.Base.Data.ConnectionOption.TemporaryDataSource)
                            {
                                sqlConnection = this.ConnectionProperties.DataEngine.DatabaseConnection as System.Data.SqlClient.SqlConnection;
                            }
                            else
                            {
                                sqlConnection = new System.Data.SqlClient.SqlConnection(this._connectionProperties.DataEngine.ConnectionString);
                            }

                            // A reused connection may already be open, so it is opened only when
                            // its state is Closed.
                            if (sqlConnection.State == System.Data.ConnectionState.Closed)
                            {
                                await sqlConnection.OpenAsync();
                            }

                            var sqlCommand = new System.Data.SqlClient.SqlCommand(query, sqlConnection);
                            // Each engine parameter is copied onto the command, with its name
                            // normalised to one leading '@'; for example, "id" and "@id" both
                            // become "@id". This lets a query-mode statement that refers to
                            // parameters compile.
                            if (this.ConnectionProperties.DataEngine.Parameters != null && this.ConnectionProperties.DataEngine.Parameters.Count > 0)
                            {
                                foreach (var parameter in this.ConnectionProperties.DataEngine.Parameters)
                                {
                                    var sqlParameter = sqlCommand.CreateParameter();
                                    sqlParameter.ParameterName = "@" + parameter.Name.TrimStart('@');
                                    sqlParameter.Value = parameter.Value;
                                    sqlCommand.Parameters.Add(sqlParameter);
                                }
                            }

                            // Dashboard parameters are bound to the command only in query mode,
                            // and the command returned by ExecuteDashboardParameterCommandparamter
                            // replaces the original.
                            if (this.ConnectionProperties.DataEngine.DashboardParameters != null && this.ConnectionProperties.DataEngine.DashboardParameters.Count > 0 && this.ConnectionProperties.DataEngine.IsQueryMode)
                            {
                                sqlCommand = Syncfusion.Dashboard.Base.Engine.RelationalEngine.ExecuteDashboardParameterCommandparamter(sqlCommand, this.ConnectionProperties.DataEngine.DashboardParameters, ConnectionType) as System.Data.SqlClient.SqlCommand;
                            }

                            sqlCommand.GetPreparedSql();
                            try
                            {
                                // The statement is executed and its rows are never read. Success
                                // simply means the server raised no error for the expression over
                                // the selected row or rows.
                                await sqlCommand.ExecuteNonQueryAsync();
                            }
                            catch (System.Exception exception)
                            {
                                // The failure is logged together with the query text before the
                                // message is translated for the user.
                                ExceptionLog.WriteExceptionLog(exception, query, "IsValidExpression", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\DataConnection\\ViewModel\\CalculatedFieldViewModel.cs", 2189);
                                // SQL Server raises this exact message when, for example, ACOS or
                                // ASIN receives a value outside -1 to 1. It is swapped for the
                                // localized invalid-float alert, and any other server message is
                                // returned as it is.
                                if (exception.Message.Equals("An invalid floating point operation occurred."))
                                {
                                    return DashboardApplication.Localization.ResourceWrapper.ExpressionFieldInvalidFloatDataAlertMessage;
                                }
                                else
                                {
                                    return exception.Message;
                                }
                            }
                            finally
                            {
                                // Only a connection created in this method is closed; the engine's
                                // shared connection for a temporary data source is left as it was.
                                if (this.ConnectionProperties.DataEngine.ConnectionOption != Syncfusion.Dashboard.Base.Data.ConnectionOption.TemporaryDataSource)
                                {
                                    sqlConnection.Close();
                                }
                            }
                        }

                        break;

                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Hadoop:
                        // Hive queries cast the result to decimal(38,6). ACOS and ASIN are
                        // evaluated over all rows without a limit, while other expressions use
                        // LIMIT 1.
                        tableName = Syncfusion.Dashboard.Base.Helpers.HiveQueryHelper.GetTableRelationQuery(this.ConnectionProperties.DataEngine.TableRelations, this._schemaInfoCollection);
                        if (expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ACOS(") || expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ASIN("))
                        {
                            query = "SELECT (CAST(" + expressionFormat + " AS decimal(38,6))) FROM " + tableName;
                        }
                        else
                        {
                            query = "SELECT (CAST(" + expressionFormat + " AS decimal(38,6))) FROM " + tableName + " Limit 1";
                        }

                        // The connection string is comma-separated: part 0 is the host, part 1 the
                        // port, and part 2 selects the server mode. For example, "h,10000,1"
                        // connects to port 10000 as Hiveserver2, and a 0 in part 2 would select
                        // HiveServer.
                        var connectionString = this._connectionProperties.DataEngine.ConnectionString.Split(',');
                        var hqlConnection = new Syncfusion.ThriftHive.Base.HqlConnection(connectionString[0], System.Convert.ToInt32(connectionString[1], System.Globalization.CultureInfo.InvariantCulture), System.Convert.ToInt32(connectionString[2], System.Globalization.CultureInfo.InvariantCulture) == 0 ? Syncfusion.ThriftHive.Base.HiveServer.HiveServer : Syncfusion.ThriftHive.Base.HiveServer.Hiveserver2);
                        // The connection is opened before the try block. The finally block still
                        // closes it whether the command succeeds or fails.
                        hqlConnection.Open();
                        var hqlCommand = new Syncfusion.ThriftHive.Base.HqlCommand(query, hqlConnection);
                        try
                        {
                            hqlCommand.ExecuteNonQuery();
                        }
                        catch (System.Exception exception)
                        {
                            ExceptionLog.WriteExceptionLog(exception, query, "IsValidExpression", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\DataConnection\\ViewModel\\CalculatedFieldViewModel.cs", 2219);
                            // An exception carrying this HResult is replaced by the localized
                            // HiveThriftBaseErrors message; any other exception returns its own
                            // message.
                            if (exception.HResult == -2146233088)
                            {
                                return DashboardApplication.Localization.ResourceWrapper.HiveThriftBaseErrors;
                            }
                            else
                            {
                                return exception.Message;
                            }
                        }
                        finally
                        {
                            hqlConnection.Close();
                        }

                        break;

                    // These file-based and service sources are all queried through SQLite, so they
                    // share the LIMIT dialect and ExecuteSqliteQuery.
                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Sqlite:
                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Excel:
                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Csv:
                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Dbf:
                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Json:
                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.OData:
                        // The FROM clause comes from the SQLite query helper's join over the table
                        // relations and schema, the same dialect used for the query text below.
                        tableName = Syncfusion.Dashboard.Base.Data.Helpers.SqliteQueryHelper.GetTableRelationQuery(this.ConnectionProperties.DataEngine.TableRelations, this._schemaInfoCollection);

                        if (expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ACOS(") || expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ASIN("))
                        {
                            query = "SELECT " + expressionFormat + " FROM " + tableName;
                        }
                        else
                        {
                            query = "SELECT " + expressionFormat + " FROM " + tableName + " Limit 1";
                        }

                        // ExecuteSqliteQuery reports errors as returned text rather than
                        // exceptions; an empty or null result means the query ran.
                        var executionResult = this.ExecuteSqliteQuery(query);
                        if (!string.IsNullOrEmpty(executionResult))
                        {
                            return executionResult;
                        }

                        break;

                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Odbc:
                        // In extract mode ODBC data is queried through SQLite, exactly like the
                        // file-based sources. Otherwise the query is generated and run by the ANSI
                        // SQL ODBC classes.
                        if (this._connectionProperties.DataEngine.IsExtractMode)
                        {
                            tableName = Syncfusion.Dashboard.Base.Data.Helpers.SqliteQueryHelper.GetTableRelationQuery(this.ConnectionProperties.DataEngine.TableRelations, this._schemaInfoCollection);
                            if (expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ACOS(") || expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ASIN("))
                            {
                                query = "SELECT " + expressionFormat + " FROM " + tableName;
                            }
                            else
                            {
                                query = "SELECT " + expressionFormat + " FROM " + tableName + " Limit 1";
                            }

                            var result = this.ExecuteSqliteQuery(query);
                            if (!string.IsNullOrEmpty(result))
                            {
                                return result;
                            }
                        }
                        else
                        {
                            // Both the expression generator and the query builder receive the
                            // server's supported keyword list along with the connection string.
                            var odbcAnsiSqlExpression = new Syncfusion.Dashboard.Base.Data.OdbcAnsiSql.OdbcAnsiSqlExpression(this._connectionProperties.DataEngine.ConnectionString) { OdbcServerSupportedKeywords = this._connectionProperties.DataEngine.OdbcServerSupportedKeywords };
                            query = odbcAnsiSqlExpression.GenerateIsValidExpressionQuery(this._schemaInfoCollection, this.ConnectionProperties.DataEngine.TableRelations, expressionFormat);
                            var odbcAnsiSqlQueryBuilder = new Syncfusion.Dashboard.Base.Data.OdbcAnsiSql.OdbcAnsiSqlQueryBuilder(this._connectionProperties.DataEngine.ConnectionString) { OdbcServerSupportedKeywords = this._connectionProperties.DataEngine.OdbcServerSupportedKeywords };

                            try
                            {
                                // Only an OdbcException is caught here; its message is logged with
                                // the query and returned as the validation error.
                                odbcAnsiSqlQueryBuilder.ExecuteReaderQueryAsync(query, null, this._connectionProperties.DataEngine.ConnectionString, Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Odbc);
                            }
                            catch (System.Data.Odbc.OdbcException odbcException)
                            {
                                ExceptionLog.WriteExceptionLog(odbcException, query, "IsValidExpression", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\DataConnection\\ViewModel\\CalculatedFieldViewModel.cs", 2281);
                                return odbcException.Message;
                            }
                        }

                        break;

                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.OleDbPostgreSQL:
                        // The table relation query is built in both modes, but only table mode
                        // uses it. Query mode wraps QueryText in a subquery.
                        tableName = Syncfusion.Dashboard.Base.Data.Helpers.PostgreSqlQueryHelper.GetTableRelationQuery(this.ConnectionProperties.DataEngine.TableRelations, this._schemaInfoCollection);
                        if (!this.ConnectionProperties.DataEngine.IsQueryMode)
                        {
                            if (expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ACOS(") || expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ASIN("))
                            {
                                query = "SELECT " + expressionFormat + " FROM " + tableName;
                            }
                            else
                            {
                                query = "SELECT " + expressionFormat + " FROM " + tableName + " Limit 1";
                            }
                        }
                        else
                        {
                            // In query mode the user's query becomes a derived table aliased
                            // "DashboardSelectSubQuery", and only its first row is read.
                            query = "SELECT " + expressionFormat + " FROM (" + this.ConnectionProperties.DataEngine.QueryText + ")" + "\"" + "DashboardSelectSubQuery" + "\"" + " Limit 1";
                        }

                        // The connection is created outside the try but opened inside it, so a
                        // failure to open is also reported as a returned message, and the finally
                        // block closes the connection in every case.
                        var NpgsqlodbcConnection = new Npgsql.NpgsqlConnection(this._connectionProperties.DataEngine.ConnectionString);
                        try
                        {
                            await NpgsqlodbcConnection.OpenAsync();
                            var NpgsqlodbcCommand = NpgsqlodbcConnection.CreateCommand();
                            NpgsqlodbcCommand.CommandText = query;
                            NpgsqlodbcCommand.Connection = NpgsqlodbcConnection;
                            // Parameter names are normalised to one leading '@', just as on the
                            // SqlClient path.
                            if (this.ConnectionProperties.DataEngine.Parameters != null && this.ConnectionProperties.DataEngine.Parameters.Count > 0)
                            {
                                foreach (var parameter in this.ConnectionProperties.DataEngine.Parameters)
                                {
                                    var parmeter = NpgsqlodbcCommand.CreateParameter();
                                    parmeter.ParameterName = "@" + parameter.Name.TrimStart('@');
                                    parmeter.Value = parameter.Value;
                                    NpgsqlodbcCommand.Parameters.Add(parmeter);
                                }
                            }

                            // As with SqlClient, dashboard parameters are bound only in query
                            // mode.
                            if (this.ConnectionProperties.DataEngine.DashboardParameters != null && this.ConnectionProperties.DataEngine.DashboardParameters.Count > 0 && this.ConnectionProperties.DataEngine.IsQueryMode)
                            {
                                NpgsqlodbcCommand = Syncfusion.Dashboard.Base.Engine.RelationalEngine.ExecuteDashboardParameterCommandparamter(NpgsqlodbcCommand, this.ConnectionProperties.DataEngine.DashboardParameters, ConnectionType) as Npgsql.NpgsqlCommand;
                            }

                            NpgsqlodbcCommand.GetPreparedSql();
                            // Opening the reader executes the query; the rows themselves are not
                            // read.
                            await NpgsqlodbcCommand.ExecuteReaderAsync();
                        }
                        catch (System.Data.Odbc.OdbcException odbcException)
                        {
                            ExceptionLog.WriteExceptionLog(odbcException, query, "IsValidExpression", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\DataConnection\\ViewModel\\CalculatedFieldViewModel.cs", 2328);
                            return odbcException.Message;
                        }
                        catch (System.Exception exception)
                        {
                            ExceptionLog.WriteExceptionLog(exception, query, "IsValidExpression", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\DataConnection\\ViewModel\\CalculatedFieldViewModel.cs", 2333);
                            return exception.Message;
                        }
                        finally
                        {
                            NpgsqlodbcConnection.Close();
                        }

                        break;

                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.OleDb:
                        // For OleDb the query text depends on the ODBC server type. Sql, MySql and
                        // Oracle only build the query here and run it in the shared block after
                        // this switch, while Jet and Hadoop run their own query inside their case.
                        switch (this._odbcDbmsServerType)
                        {
                            case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Sql:
                                // These rules match the SqlClient table-mode and subquery rules
                                // above, including the ACOS/ASIN IF batch.
                                if (!this._connectionProperties.DataEngine.IsQueryMode && this.ConnectionProperties.DataEngine.ConnectionOption != Syncfusion.Dashboard.Base.Data.ConnectionOption.TemporaryDataSource)
                                {
                                    tableName = Syncfusion.Dashboard.Base.Helpers.SqlQueryHelper.GetTableRelationQuery(this.ConnectionProperties.DataEngine.TableRelations, this._schemaInfoCollection);
                                    if (expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ACOS(") || expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ASIN("))
                                    {
                                        query = Syncfusion.Dashboard.Base.Engine.ExpressionStringGeneration.EvaluateAcosFunction(expression, tableName);
                                        query = query + " BEGIN SELECT " + expressionFormat + " FROM " + tableName + " END ELSE BEGIN SELECT TOP 1(" + expressionFormat + ") FROM " + tableName + " END";
                                    }
                                    else
                                    {
                                        query = "SELECT TOP 1(" + expressionFormat + ") FROM " + tableName;
                                    }
                                }
                                else
                                {
                                    query = "SELECT TOP 1(" + expressionFormat + ") FROM ";
                                    if (this.ConnectionProperties.DataEngine.ConnectionOption == Syncfusion.Dashboard.Base.Data.ConnectionOption.TemporaryDataSource)
                                    {
                                        query = query + "(SELECT *FROM " + this.ConnectionProperties.DataEngine.TemporaryTableName + ")" + "\"" + "DashboardSelectSubQuery" + "\"";
                                    }
                                    else
                                    {
                                        query = query + "(" + this.ConnectionProperties.DataEngine.QueryText + ")" + "\"" + "DashboardSelectSubQuery" + "\"";
                                    }
                                }

                                break;

                            case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.MySql:
                                // MySQL builds its relation query up front for every mode, but
                                // only table mode uses it.
                                tableName = Syncfusion.Dashboard.Base.Helpers.MySqlQueryHelper.GetTableRelationQuery(this.ConnectionProperties.DataEngine.TableRelations, this._schemaInfoCollection);
                                if (!this._connectionProperties.DataEngine.IsQueryMode)
                                {
                                    // If the formatted text contains ACOS, ASIN or INDEX, every
                                    // row is selected without a limit.
                                    if (expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ACOS(") || expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ASIN(") || expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("INDEX("))
                                    {
                                        query = "SELECT " + expressionFormat + " FROM " + tableName;
                                    }
                                    else if (expression.Contains("INDEX("))
                                    {
                                        query = "SELECT " + expressionFormat + " FROM " + tableName + "JOIN(SELECT @i:= 0) r";
                                    }
                                    else
                                    {
                                        query = "SELECT " + expressionFormat + " FROM " + tableName + " Limit 1";
                                    }
                                }
                                else
                                {
                                    // In query mode, @i is initialised with a separate SET
                                    // statement ahead of the SELECT, and the user query is aliased
                                    // t. Without INDEX( the query is aliased T and limited to one
                                    // row.
                                    if (expression.Contains("INDEX("))
                                    {
                                        query = "SET @i=0; SELECT " + expressionFormat + " FROM (" + this.ConnectionProperties.DataEngine.QueryText + ") t";
                                    }
                                    else
                                    {
                                        query = "SELECT " + expressionFormat + " FROM (" + this.ConnectionProperties.DataEngine.QueryText + ")" + "as T Limit 1";
                                    }
                                }

                                break;

                            case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Oracle:
                                // Oracle limits rows with ROWNUM <= 1 instead of LIMIT or TOP.
                                // ACOS and ASIN again run over every row.
                                if (!this._connectionProperties.DataEngine.IsQueryMode)
                                {
                                    tableName = Syncfusion.Dashboard.Base.Data.Helpers.OracleQueryHelper.GetTableRelationQuery(this.ConnectionProperties.DataEngine.TableRelations, this._schemaInfoCollection);
                                    if (expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ACOS(") || expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ASIN("))
                                    {
                                        query = "SELECT " + expressionFormat + " FROM " + tableName;
                                    }
                                    else
                                    {
                                        query = "SELECT " + expressionFormat + " FROM " + tableName + " WHERE ROWNUM <=1 ";
                                    }
                                }
                                else
                                {
                                    query = "SELECT " + expressionFormat + " FROM ";
                                    query = query + "(" + this.ConnectionProperties.DataEngine.QueryText + ")" + "\"" + "DashboardSelectSubQuery" + "\"" + " WHERE ROWNUM <=1";
                                }

                                break;

                            case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Jet:
                                // Jet queries use the Access relation helper and a decimal(38,6)
                                // cast, but they are executed through ExecuteSqliteQuery rather
                                // than the ODBC block below.
                                tableName = Syncfusion.Dashboard.Base.Data.Helpers.MicrosoftAccessQueryHelper.GetTableRelationQuery(this.ConnectionProperties.DataEngine.TableRelations, this._schemaInfoCollection);
                                if (expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ACOS(") || expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ASIN("))
                                {
                                    query = "SELECT (CAST(" + expressionFormat + " AS decimal(38,6))) FROM " + tableName;
                                }
                                else
                                {
                                    query = "SELECT (CAST(" + expressionFormat + " AS decimal(38,6))) FROM " + tableName + " Limit 1";
                                }

                                var result = this.ExecuteSqliteQuery(query);
                                if (!string.IsNullOrEmpty(result))
                                {
                                    return result;
                                }

                                break;

                            case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Hadoop:
                                // Hive under OleDb builds its query the same way as the Hadoop
                                // provider above.
                                tableName = Syncfusion.Dashboard.Base.Helpers.HiveQueryHelper.GetTableRelationQuery(this.ConnectionProperties.DataEngine.TableRelations, this._schemaInfoCollection);
                                if (expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ACOS(") || expressionFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("ASIN("))
                                {
                                    query = "SELECT (CAST(" + expressionFormat + " AS decimal(38,6))) FROM " + tableName;
                                }
                                else
                                {
                                    query = "SELECT (CAST(" + expressionFormat + " AS decimal(38,6))) FROM " + tableName + " Limit 1";
                                }

                                // The connection string is split on commas. With six or more
                                // parts, parts 4 and 5 are passed as two extra constructor
                                // arguments and part 3 is not read. For example, "h,10000,0,x,u,p"
                                // uses HiveServer with "u" and "p".
                                var connectionStrings = this._connectionProperties.DataEngine.ConnectionString.Split(',');
                                Syncfusion.ThriftHive.Base.HqlConnection hiveConnection;
                                if (connectionStrings.Length >= 6)
                                {
                                    hiveConnection = new Syncfusion.ThriftHive.Base.HqlConnection(connectionStrings[0], System.Convert.ToInt32(connectionStrings[1], System.Globalization.CultureInfo.InvariantCulture), System.Convert.ToInt32(connectionStrings[2], System.Globalization.CultureInfo.InvariantCulture) == 0 ? Syncfusion.ThriftHive.Base.HiveServer.HiveServer : Syncfusion.ThriftHive.Base.HiveServer.Hiveserver2, connectionStrings[4], connectionStrings[5]);
                                }
                                else
                                {
                                    hiveConnection = new Syncfusion.ThriftHive.Base.HqlConnection(connectionStrings[0], System.Convert.ToInt32(connectionStrings[1], System.Globalization.CultureInfo.InvariantCulture), System.Convert.ToInt32(connectionStrings[2], System.Globalization.CultureInfo.InvariantCulture) == 0 ? Syncfusion.ThriftHive.Base.HiveServer.HiveServer : Syncfusion.ThriftHive.Base.HiveServer.Hiveserver2);
                                }

                                // The connection is opened before the try block, and the finally
                                // block closes it after the command runs.
                                hiveConnection.Open();
                                var hiveCommand = new Syncfusion.ThriftHive.Base.HqlCommand(query, hiveConnection);
                                try
                                {
                                    hiveCommand.ExecuteNonQuery();
                                }
                                catch (System.Exception exception)
                                {
                                    ExceptionLog.WriteExceptionLog(exception, query, "IsValidExpression", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\DataConnection\\ViewModel\\CalculatedFieldViewModel.cs", 2470);
                                    // The same HResult mapping to HiveThriftBaseErrors is used as
                                    // on the Hadoop provider path.
                                    if (exception.HResult == -2146233088)
                                    {
                                        return DashboardApplication.Localization.ResourceWrapper.HiveThriftBaseErrors;
                                    }
                                    else
                                    {
                                        return exception.Message;
                                    }
                                }
                                finally
                                {
                                    hiveConnection.Close();
                                }

                                break;
                        }

                        // Jet and Hadoop have already run their queries, so only the other OleDb
                        // server types reach this shared ODBC execution.
                        if (this._odbcDbmsServerType != Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Jet && this._odbcDbmsServerType != Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Hadoop)
                        {
                            System.Data.Odbc.OdbcConnection odbcConnection;
                            // The engine's existing connection is reused only for SQL Server with
                            // a temporary data source. The finally block uses the same condition,
                            // so it closes only connections created here.
                            if (this._odbcDbmsServerType == Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Sql && this.ConnectionProperties.DataEngine.ConnectionOption == Syncfusion.Dashboard.Base.Data.ConnectionOption.TemporaryDataSource)
                            {
                                odbcConnection = this.ConnectionProperties.DataEngine.DatabaseConnection as System.Data.Odbc.OdbcConnection;
                            }
                            else
                            {
                                odbcConnection = new System.Data.Odbc.OdbcConnection(this._connectionProperties.DataEngine.ConnectionString);
                            }

                            try
                            {
                                // A reused connection may already be open. Opening happens inside
                                // the try, so an OdbcException raised while connecting becomes a
                                // returned message.
                                if (odbcConnection.State == System.Data.ConnectionState.Closed)
                                {
                                    await odbcConnection.OpenAsync();
                                }

                                var odbcCommand = odbcConnection.CreateCommand();
                                odbcCommand.CommandText = query;
                                odbcCommand.Connection = odbcConnection;
                                // Parameter names are normalised to one leading '@' before they
                                // are added to the ODBC command.
                                if (this.ConnectionProperties.DataEngine.Parameters != null && this.ConnectionProperties.DataEngine.Parameters.Count > 0)
                                {
                                    foreach (var parameter in this.ConnectionProperties.DataEngine.Parameters)
                                    {
                                        var parmeter = odbcCommand.CreateParameter();
                                        parmeter.ParameterName = "@" + parameter.Name.TrimStart('@');
                                        parmeter.Value = parameter.Value;
                                        odbcCommand.Parameters.Add(parmeter);
                                    }
                                }

                                // Unlike the SqlClient and PostgreSQL paths, dashboard parameters
                                // are bound here whatever the query mode.
                                if (this.ConnectionProperties.DataEngine.DashboardParameters != null && this.ConnectionProperties.DataEngine.DashboardParameters.Count > 0)
                                {
                                    odbcCommand = Syncfusion.Dashboard.Base.Engine.RelationalEngine.ExecuteDashboardParameterCommandparamter(odbcCommand, this.ConnectionProperties.DataEngine.DashboardParameters, ConnectionType) as System.Data.Odbc.OdbcCommand;
                                }

                                odbcCommand.GetPreparedSql();
                                // SQL Server statements, including the ACOS/ASIN IF batch, run as
                                // a non-query; the other server types open a reader, and its rows
                                // are not read.
                                if (this._odbcDbmsServerType == Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Sql)
                                {
                                    await odbcCommand.ExecuteNonQueryAsync();
                                }
                                else
                                {
                                    await odbcCommand.ExecuteReaderAsync();
                                }
                            }
                            catch (System.Data.Odbc.OdbcException odbcException)
                            {
                                ExceptionLog.WriteExceptionLog(odbcException, query, "IsValidExpression", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\DataConnection\\ViewModel\\CalculatedFieldViewModel.cs", 2519);
                                // The full driver-prefixed message must match exactly to be
                                // replaced by the localized invalid-float alert; any other wording
                                // is returned unchanged.
                                if (odbcException.Message.Equals("ERROR [42000] [Microsoft][ODBC SQL Server Driver][SQL Server]An invalid floating point operation occurred."))
                                {
                                    return DashboardApplication.Localization.ResourceWrapper.ExpressionFieldInvalidFloatDataAlertMessage;
                                }
                                else
                                {
                                    return odbcException.Message;
                                }
                            }
                            finally
                            {
                                //// Here was trying to execute the SQL query other than temporary and SQL database type
                                //// That's why we close the connection on finally block.
                                if (!(this._odbcDbmsServerType == Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Sql && this.ConnectionProperties.DataEngine.ConnectionOption == Syncfusion.Dashboard.Base.Data.ConnectionOption.TemporaryDataSource))
                                {
                                    odbcConnection.Close();
                                }
                            }
                        }

                        break;

                    case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Essbase:
                        // Essbase needs at least one schema entry: the cube name is the caption of
                        // the first entry, wrapped in brackets, for example "Sales" becomes
                        // "[Sales]".
                        tableName = "[" + this._schemaInfoCollection[0].Caption + "]";
                        // The expression is tested as an MDX calculated member,
                        // [Measures].[Expression1], selected on the column axis of the cube.
                        query = "WITH MEMBER [Measures].[Expression1] AS " + expressionFormat + "select [Measures].[Expression1] on Columns from " + tableName;
                        // The using blocks dispose the connection and the command. Filling a
                        // DataTable forces the MDX to execute, so a bad member definition throws
                        // inside the try block.
                        using (var adomdConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(this._connectionProperties.DataEngine.ConnectionString))
                        {
                            adomdConnection.Open();
                            try
                            {
                                using (Microsoft.AnalysisServices.AdomdClient.AdomdCommand command = new Microsoft.AnalysisServices.AdomdClient.AdomdCommand(query, adomdConnection))
                                {
                                    System.Data.DataTable data = new System.Data.DataTable();
                                    Microsoft.AnalysisServices.AdomdClient.AdomdDataAdapter adapter = new Microsoft.AnalysisServices.AdomdClient.AdomdDataAdapter(command);
                                    adapter.Fill(data);
                                }
                            }
                            catch (System.Exception exception)
                            {
                                ExceptionLog.WriteExceptionLog(exception, query, "IsValidExpression", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\DataConnection\\ViewModel\\CalculatedFieldViewModel.cs", 2553);
                                return exception.Message;
                            }
                        }

                        break;
                }

                // This check runs only when no provider branch returned an error. Its text is
                // passed the table name and the formatted expression, and any non-empty result is
                // returned as the validation error.
                var isValidExpression = this.IsNumericExpression(tableName, expressionFormat);
                if (!string.IsNullOrEmpty(isValidExpression))
                {
                    return isValidExpression;
                }
            }

            // An empty string means the expression is valid. When _connectionProperties is null,
            // passing the local checks alone is enough to get here.
            return string.Empty;
        }
    }
}
