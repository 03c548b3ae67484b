/*
 * Rebuilds the data design schema tree after a custom query or stored procedure has run, and
 * checks calculated expressions against that query. SetQueryTableView reads the earlier tree into
 * a flat list, clears it, and rebuilds one table node whose columns come from the result
 * DataTable. It uses four static helpers that look up each column by name in the earlier list, so
 * a changed caption, data type or fiscal year start carries over. In query mode, calculated
 * expressions are re-formatted against the new columns. Each one is kept only if
 * IsValidExpressioninQueryMode can run it in a one-row query against the live connection. The
 * remaining methods clone cleared reports for a new data source and place a lone table on the
 * canvas.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.Common;
    using System.Data.Odbc;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using System.Windows.Controls;
    using System.Data.OleDb;
    using System.ServiceModel;

    using CefSharp;
    using Npgsql;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Json.Base;
    using Syncfusion.Dashboard;
    using Syncfusion.XlsIO;
    using Syncfusion.Dashboard.Base.Report;

    /// <summary>
    /// Data Design view 
    /// </summary>
    public partial class DataDesignViewModel : DashboardApplication.ViewModel.ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Sets the query table view.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="isQueryMode">if set to <c>true</c> [is query mode].</param>
        /// <param name="dataSourceName">Name of the data source.</param>
        /// <param name="tableColumnInfo">The table column information.</param>
        private void SetQueryTableView(string query, bool isQueryMode, string dataSourceName, DataTable tableColumnInfo)
        {
            // Gets a flat copy of every column node from the earlier tree before it is cleared, so
            // the lookup helpers can find earlier user edits by column name.
            List<SchemaInfo> schemas = new List<SchemaInfo>();
            SchemaInfo expressionSchemaInfo = null;
            // Stored procedure results are shown as the temporary table, and its name becomes the
            // column and unique name of the table node. For every other connection option, the
            // data source name is used unchanged.
            string uniqueTableName = DataEngine.ConnectionOption == ConnectionOption.StoredProcedure ? TemporaryTableName : dataSourceName;
            if (DataEngine.ConnectionOption == ConnectionOption.StoredProcedure)
            {
                // Strips one pair of square brackets, so a name like "[#tmp]" (length 6) becomes
                // Substring(1, 4) = "#tmp".
                if (uniqueTableName.StartsWith("[") && uniqueTableName.EndsWith("]"))
                {
                    uniqueTableName = uniqueTableName.Substring(1, TemporaryTableName.Length - 2);
                }

                // In stored procedure mode the Key of the table node is the temporary table name
                // as it stands, brackets included, while ColumnName and UniqueColumnName are the
                // stripped form.
                dataSourceName = TemporaryTableName;
                // Takes the calculated-expression group from the earlier tree before the tree is
                // cleared below. If query mode finds a group in the temporary collection, that
                // group replaces it.
                expressionSchemaInfo = SchemaInfoCollectionDetails.FirstOrDefault(i => i.IsExpression);
            }

            // Nested lists are flattened, so only the children of each top-level node go into the
            // lookup list, not the top-level nodes themselves.
            if (SchemaInfoCollectionDetails != null && SchemaInfoCollectionDetails.Count > 0)
            {
                SchemaInfoCollectionDetails.ForEach(i => schemas.AddRange(i.SchemaInfoCollection));
            }

            // Both collections are emptied, so everything added below forms the whole new tree.
            // The OdbcMySql branch adds only the schema returned by the helper.
            SchemaInfoCollectionDetails.Clear();
            SelectedTables.Clear();

            //To avoid double SchemaInfo for ODBCMySQL case, skipping standard SchemaInfoCollectionDetails structure for ODBCMySQL connection. 
            if (ConnectionType != ConnectionProviderType.OdbcMySql)
            {
                // When StoredProcedureCaption is null, the caption is the last dotted part of the
                // procedure name with brackets trimmed: "[dbo].[GetSales]" gives "[GetSales]" and
                // then "GetSales".
                SchemaInfoCollectionDetails.Add(new SchemaInfo
                {
                    Caption =
                        DataEngine.ConnectionOption == ConnectionOption.StoredProcedure
                            ? DataEngine.StoredProcedureCaption ?? DataEngine.StoredProcedureName.Split('.').Last().TrimStart('[').TrimEnd(']')
                            : dataSourceName,
                    ColumnName = uniqueTableName,
                    UniqueColumnName = uniqueTableName,
                    Key = dataSourceName,
                    Parent = SetParentSchemaInfo(),
                    IsSelected = true
                });

                /*  Parse each column value and caption from data table generated from the execution of the procedure. 
                    If the ActualDataType is resolved as date and the value is of type smallint the respective value is updated accordingly.   */
                SchemaInfoCollectionDetails.Where(j => !j.IsExpression).ForEach(k =>
                {
                    // The collection was just cleared, so the only non-expression group is the
                    // table node added above, and every result column becomes one leaf under it.
                    // An empty DataTable leaves the node with no children.
                    foreach (DataColumn column in tableColumnInfo.Columns)
                    {
                        // The Key is the column name quoted for the current provider by
                        // GetCodeViewKeyGeneration, while ActualDataType keeps the raw CLR type
                        // name of the column.
                        k.SchemaInfoCollection.Add(new SchemaInfo
                         {
                             ColumnName = column.ColumnName,
                             Caption = GetSchemaCaption(column, schemas),
                             Parent = k,
                             IsSelected = true,
                             UniqueColumnName = column.ColumnName,
                             TreeNodeType = NodeType.LeafNode,
                             ActualDataType = column.DataType.Name,
                             DataType = GetDataTypeForStoredProcedureSchema(column, schemas),
                             DefaultDataType = ManagedType.GetManagedType(column.DataType.Name).Name,
                             Key = GetCodeViewKeyGeneration(column.ColumnName),
                             IsDataTypeChanged = IsDataTypeChange(column, schemas),
                             FiscalYearStart = GetFiscalFormat(column, schemas),
                         });
                    }
                });
            }
            else
            {
                // For OdbcMySql the table schema is built by the ANSI SQL helper from the query
                // text, not from the result DataTable's columns.
                SchemaInfo schemaInfo = this.odbcAnsiSqlHelper.GetTableSchema(query);

                // In extract mode, file upload is switched on and the helper's schema gets its key
                // information updated before it is added to the tree.
                if (this.IsExtractMode)
                {
                    this.CanUploadFile = true;
                    DashboardApplication.ViewModel.MainWindowViewModel.UpdateSchemaKeyInformationForOdbcAnsiSql(schemaInfo);
                }

                // The helper's schema is added as the only entry of the rebuilt tree, with no
                // extra table node around it.
                SchemaInfoCollectionDetails.Add(schemaInfo);
            }

            // Calculated expressions are rebuilt only in query mode, and only when the temporary
            // collection holds earlier entries.
            if (isQueryMode &&
                TempSchemaInfoCollectionDetails != null
                &&
                TempSchemaInfoCollectionDetails.Count > 0)
            {
                // If several entries are expression groups, the last one wins, because each match
                // overwrites the variable.
                TempSchemaInfoCollectionDetails.ForEach(i =>
                {
                    if (i.IsExpression)
                    {
                        expressionSchemaInfo = i;
                    }
                });

                if (expressionSchemaInfo != null)
                {
                    // Lookup list that MultipleTableExpressionFormat uses to resolve names in each
                    // expression's display text. It is filled below with the new columns,
                    // parameter nodes and the expressions themselves.
                    ObservableCollection<SchemaInfo> listOfSchemaInfo =
                        new ObservableCollection<SchemaInfo>();
                    List<SchemaInfo> expSchemas = new List<SchemaInfo>();

                    // The expressions are cloned and then removed from their group. Only clones
                    // that pass the validity check below are put back, so expressions that no
                    // longer run against the new query are dropped.
                    expressionSchemaInfo.SchemaInfoCollection.ForEach(
                        i => expSchemas.Add(i.Clone() as SchemaInfo));
                    expressionSchemaInfo.SchemaInfoCollection.Clear();

                    // Every column node under each group of the rebuilt tree goes into the lookup
                    // list.
                    SchemaInfoCollectionDetails.ForEach(
                        schema =>
                        schema.SchemaInfoCollection.ForEach(
                            item => listOfSchemaInfo.Add(item)));

                    // Adds the schema nodes for each dashboard parameter in order. The loop stops
                    // entirely at the first parameter whose ID is already held by a lookup entry
                    // with an empty column name.
                    foreach (DashboardParameter dashboardparameter in DataEngine.DashboardParameters)
                    {
                        if (
                            listOfSchemaInfo.Any(
                                i =>
                                i.DashboardParameters.ParameterID ==
                                dashboardparameter.ParameterID && string.IsNullOrEmpty(i.ColumnName)))
                        {
                            break;
                        }

                        // The returned sequence is copied with ToList before its items are added
                        // to the lookup list.
                        DynamicParameterViewModel.SetOriginalSchemainfoForParameters(
                            dashboardparameter).ToList().ForEach(
                                i => listOfSchemaInfo.Add(i));
                    }

                    // Expressions are added last, so one calculated field can refer to another by
                    // its display text.
                    expSchemas.ForEach(i => listOfSchemaInfo.Add(i));

                    foreach (SchemaInfo expSchema in expSchemas)
                    {
                        // A new formatter is made for each expression and given the current data
                        // engine. It formats for the connection type and ODBC server type in use.
                        var expStringGeneration = new ExpressionStringGeneration(this.ConnectionType, this.OdbcDbmsServerType)
                        {
                            DataEngine = this.DataEngine
                        };

                        // The display text is formatted twice: once with the flag false into
                        // Expression, and once with the flag true into FormattedExpression. The
                        // validity check runs on the second result.
                        expSchema.Expression.Expression = expStringGeneration.MultipleTableExpressionFormat(SchemaInfoCollectionDetails, expSchema.Expression.DisplayText, false, listOfSchemaInfo);
                        expSchema.Expression.FormattedExpression = expStringGeneration.MultipleTableExpressionFormat(SchemaInfoCollectionDetails, expSchema.Expression.DisplayText, true, listOfSchemaInfo);

                        // Only expressions whose one-row test query runs without an exception
                        // caught by the check are put back into the group.
                        if (this.IsValidExpressioninQueryMode(expSchema))
                        {
                            expressionSchemaInfo.SchemaInfoCollection.Add(expSchema);
                            // The two count conditions together mean exactly one, so the group is
                            // added to the tree once, when its first valid expression arrives. If
                            // no expression passes, the group is left out.
                            if (SchemaInfoCollectionDetails != null
                                &&
                                expressionSchemaInfo.SchemaInfoCollection.Count > 0
                                &&
                                expressionSchemaInfo.SchemaInfoCollection.Count <= 1)
                            {
                                SchemaInfoCollectionDetails.Add(expressionSchemaInfo);
                            }
                        }
                    }
                }
            }

            if (DataEngine.ConnectionOption == ConnectionOption.StoredProcedure)
            {
                // In stored procedure mode the expression group is added as a clone. It is either
                // the one found in the earlier tree or the one picked up in query mode.
                if (expressionSchemaInfo != null)
                {
                    SchemaInfoCollectionDetails.Add(expressionSchemaInfo.Clone() as SchemaInfo);
                }

                // SelectedTables gets a relational-table node with the same caption and names as
                // the schema tree node. This is the table the designer treats as selected for a
                // stored procedure.
                SelectedTables.Add(new SchemaInfo
                {
                    Caption =
                      DataEngine.ConnectionOption == ConnectionOption.StoredProcedure
                      ? DataEngine.StoredProcedureCaption ?? DataEngine.StoredProcedureName.Split('.').Last().TrimStart('[').TrimEnd(']')
                      : dataSourceName,
                    ColumnName = uniqueTableName,
                    UniqueColumnName = uniqueTableName,
                    Key = dataSourceName,
                    Parent = SetParentSchemaInfo(),
                    TreeNodeType = NodeType.RelationalTable,
                    IsSelected = true
                });

                /*  Parse each column value and caption from data table generated from the execution of the procedure. If the ActualDataType is resolved as date 
                    and the value is of type smallint the respective value is updated accordingly. */
                SelectedTables.ForEach(k =>
                {
                    // Each column is built in the same way as in the schema tree, except the Key,
                    // which is always in square brackets, such as "[Amount]", whatever the
                    // provider.
                    foreach (DataColumn column in tableColumnInfo.Columns)
                    {
                        k.SchemaInfoCollection.Add(new SchemaInfo
                        {
                            ColumnName = column.ColumnName,
                            Caption = GetSchemaCaption(column, schemas),
                            Parent = k,
                            IsSelected = true,
                            UniqueColumnName = column.ColumnName,
                            TreeNodeType = NodeType.LeafNode,
                            ActualDataType = column.DataType.Name,
                            DataType = GetDataTypeForStoredProcedureSchema(column, schemas),
                            DefaultDataType = ManagedType.GetManagedType(column.DataType.Name).Name,
                            Key = "[" + column.ColumnName + "]",
                            IsDataTypeChanged = IsDataTypeChange(column, schemas),
                            FiscalYearStart = GetFiscalFormat(column, schemas),
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Gets the DataType from the schema and update it.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="schemas">The schemas.</param>
        /// <returns>The DataType.</returns>
        private static string GetDataTypeForStoredProcedureSchema(DataColumn item, List<SchemaInfo> schemas)
        {
            SchemaInfo schemaInfo = new SchemaInfo();

            // Find returns the first earlier node whose column name matches exactly, so duplicate
            // names in the flattened list resolve to the earliest one.
            schemaInfo = schemas.Find(i => i.ColumnName == item.ColumnName);

            // The earlier data type is used only when the user marked it as changed; otherwise the
            // managed type name derived from the column's CLR type is used.
            if (schemaInfo != null && schemaInfo.IsDataTypeChanged)
            {
                return schemaInfo.DataType;
            }

            return ManagedType.GetManagedType(item.DataType.Name).Name;
        }

        /// <summary>
        /// Get true, if user modified/changed the dataType.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="schemas">The schemas.</param>
        /// <returns>Returns boolean value.</returns>
        private static bool IsDataTypeChange(DataColumn item, List<SchemaInfo> schemas)
        {
            SchemaInfo schemaInfo = new SchemaInfo();

            // Returns true only when an earlier node with the same column name exists and has its
            // changed flag set. A new column returns false.
            schemaInfo = schemas.Find(i => i.ColumnName == item.ColumnName);

            if (schemaInfo != null && schemaInfo.IsDataTypeChanged)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the schema caption from the schema and update it.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="schemas">The schemas.</param>
        /// <returns>string. </returns>
        private static string GetSchemaCaption(DataColumn item, List<SchemaInfo> schemas)
        {
            SchemaInfo schemaInfo = new SchemaInfo();

            // Matched by column name. An earlier caption that differs from the DataColumn caption
            // (by default the column name) wins, so a column "amt" that was renamed "Revenue"
            // keeps "Revenue".
            schemaInfo = schemas.Find(i => i.ColumnName == item.ColumnName);

            if (schemaInfo != null && schemaInfo.Caption != item.Caption)
            {
                return schemaInfo.Caption;
            }

            return item.Caption;
        }

        /// <summary>
        /// Gets the fiscal format from the schema and update it.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="schemas">The schemas.</param>
        /// <returns>string.</returns>
        private static string GetFiscalFormat(DataColumn item, List<SchemaInfo> schemas)
        {
            SchemaInfo schemaInfo = new SchemaInfo();

            // The earlier fiscal year start is kept only when it was marked changed. New or
            // unchanged columns get the January enum name as a string.
            schemaInfo = schemas.Find(i => i.ColumnName == item.ColumnName);

            if (schemaInfo != null && schemaInfo.IsFiscalYearStartChanged)
            {
                return schemaInfo.FiscalYearStart;
            }

            return FiscalFormat.January.ToString();
        }

        /// <summary>
        /// Determines whether [is valid expressionin query mode] [the specified expression].
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns><c>true</c> if [is valid expressionin query mode] [the specified expression]; otherwise, <c>false</c>.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private bool IsValidExpressioninQueryMode(SchemaInfo expression)
        {
            // Works on a copy of the formatted expression. The code point 127 character is removed
            // before the expression is put into SQL.
            string exp = expression.Expression.FormattedExpression;
            string dummyExp = Char.ConvertFromUtf32(127);
            exp = exp.Replace(dummyExp, "");

            // Row-number calls are replaced by the constant 1, so "INDEX() + 2" is tested as "1 +
            // 2" and the check query needs no row numbering.
            exp = exp.Replace("INDEX()", "1");

            // Dashboard parameter references are turned into provider-specific SQL only when the
            // expression mentions at least one parameter ID.
            if (DashboardParameters != null && DashboardParameters.Count > 0 && DashboardParameters.Any(i => exp.Contains(i.ParameterID)))
            {
                exp = ExpressionEvaluator.GetDashboardParameterExpression(exp, DashboardParameters, this.OdbcDbmsServerType, this.ConnectionType);
            }

            // Each provider wraps the data engine's query text as a subquery aliased
            // DashboardSelectSubQuery and selects the expression from at most one row. Providers
            // not listed return true without any check.
            string query = string.Empty;
            switch (this.ConnectionType)
            {
                case ConnectionProviderType.Sql:

                    // With exp "[Price]*2" and query text "SELECT * FROM Sales", this builds
                    // SELECT TOP 1([Price]*2) FROM (SELECT * FROM Sales)"DashboardSelectSubQuery".
                    query = "SELECT TOP 1(" + exp + ") FROM ";
                    query = query + "(" + this.DataEngine.QueryText + ")\"DashboardSelectSubQuery\"";

                    // The connection is opened outside the try block, so an exception thrown while
                    // opening reaches the caller instead of becoming false.
                    SqlConnection connection = new SqlConnection(this.DataEngine.ConnectionString);
                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();
                    }

                    SqlCommand command = new SqlCommand(query, connection);

                    // Query parameters are bound so the subquery runs with the same values as the
                    // main query.
                    if (this.DataEngine.Parameters != null && this.DataEngine.Parameters.Count > 0)
                    {
                        foreach (QueryParameters parameter in this.DataEngine.Parameters)
                        {
                            SqlParameter commandParameter = command.CreateParameter();
                            // The name always gets exactly one leading "@": both "Region" and
                            // "@Region" become "@Region".
                            commandParameter.ParameterName = "@" + parameter.Name.TrimStart('@');
                            commandParameter.Value = parameter.Value;
                            command.Parameters.Add(commandParameter);
                        }
                    }

                    // Dashboard parameter values are bound only in query mode, and the returned
                    // command replaces the one built above.
                    if (this.DataEngine.DashboardParameters != null && this.DataEngine.DashboardParameters.Count > 0 && this.DataEngine.IsQueryMode)
                    {
                        command = RelationalEngine.ExecuteDashboardParameterCommandparamter(command, this.DataEngine.DashboardParameters, this.ConnectionType) as SqlCommand;
                    }

                    command.GetPreparedSql();

                    try
                    {
                        // The SELECT is run only to see whether it throws. Any exception, such as
                        // a bad column name or a type error in the expression, gives false, and
                        // the connection is closed either way.
                        command.ExecuteNonQuery();
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }

                case ConnectionProviderType.PostgreSql:

                    // PostgreSQL limits rows with a trailing Limit 1 instead of TOP.
                    query = "SELECT " + exp + " FROM (" + this.DataEngine.QueryText + ")\"DashboardSelectSubQuery\" Limit 1";

                    NpgsqlConnection npgsqlConnection =
                        new NpgsqlConnection(this.DataEngine.ConnectionString);
                    if (npgsqlConnection.State == ConnectionState.Closed)
                    {
                        npgsqlConnection.Open();
                    }

                    NpgsqlCommand npgsqlCommand = npgsqlConnection.CreateCommand();
                    npgsqlCommand.CommandText = query;
                    npgsqlCommand.Connection = npgsqlConnection;

                    if (DataEngine.Parameters != null && DataEngine.Parameters.Count > 0)
                    {
                        foreach (QueryParameters parameter in DataEngine.Parameters)
                        {
                            NpgsqlParameter commandParameter = npgsqlCommand.CreateParameter();
                            commandParameter.ParameterName = "@" + parameter.Name.TrimStart('@');
                            commandParameter.Value = parameter.Value;
                            npgsqlCommand.Parameters.Add(commandParameter);
                        }
                    }

                    if (this.DataEngine.DashboardParameters != null && this.DataEngine.DashboardParameters.Count > 0 && this.DataEngine.IsQueryMode)
                    {
                        npgsqlCommand = RelationalEngine.ExecuteDashboardParameterCommandparamter(npgsqlCommand, this.DataEngine.DashboardParameters, this.ConnectionType) as NpgsqlCommand;
                    }

                    npgsqlCommand.GetPreparedSql();

                    try
                    {
                        // The reader is never read, and closing the connection closes it. Only
                        // whether it throws matters here.
                        npgsqlCommand.ExecuteReader();
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    finally
                    {
                        npgsqlConnection.Close();
                    }

                case ConnectionProviderType.OdbcAnsiSql:
                    // The ODBC check query depends on the server type behind the driver, and uses
                    // the same row-limiting syntax as that server.
                    switch (this._odbcDbmsServerType)
                    {
                        case OdbcDbmsType.SQLServer:
                            query = "SELECT TOP 1(" + exp + ") FROM ";
                            query = query + "(" + this.DataEngine.QueryText + ")\"DashboardSelectSubQuery\"";
                            break;

                        case OdbcDbmsType.MySql:
                            // The original formatted text is checked for INDEX( because exp has
                            // already had INDEX() replaced. When it is present, the MySQL query
                            // first resets the @i variable and reads the subquery with no row
                            // limit.
                            if (expression.Expression.FormattedExpression.Contains("INDEX("))
                            {
                                query = "SET @i=0; SELECT " + exp + " FROM (" + this.DataEngine.QueryText + ") t";
                            }
                            else
                            {
                                query = "SELECT " + exp + " FROM (" + this.DataEngine.QueryText +
                                    ")as T Limit 1";
                            }
                            break;

                        case OdbcDbmsType.Oracle:
                            query = "SELECT " + exp + " FROM ";
                            // Oracle limits rows with ROWNUM <= 1 in a WHERE clause on the aliased
                            // subquery.
                            query = query + "(" + this.DataEngine.QueryText + ")\"DashboardSelectSubQuery\" WHERE ROWNUM <=1";
                            break;

                        // A server type with no check query of its own is not checked, as with the
                        // provider types that are not handled.
                        default:
                            return true;
                    }

                    OdbcConnection odbcConnection = null;
                    odbcConnection = new OdbcConnection(DataEngine.ConnectionString);

                    if (odbcConnection.State == ConnectionState.Closed)
                    {
                        odbcConnection.Open();
                    }

                    OdbcCommand odbcCommand = odbcConnection.CreateCommand();
                    odbcCommand.CommandText = query;
                    odbcCommand.Connection = odbcConnection;

                    if (this.DataEngine.Parameters != null && this.DataEngine.Parameters.Count > 0)
                    {
                        foreach (QueryParameters parameter in this.DataEngine.Parameters)
                        {
                            OdbcParameter commandParameter = odbcCommand.CreateParameter();
                            commandParameter.ParameterName = "@" + parameter.Name.TrimStart('@');
                            commandParameter.Value = parameter.Value;
                            odbcCommand.Parameters.Add(commandParameter);
                        }
                    }

                    // Here dashboard parameters are bound whenever any exist, without the
                    // query-mode condition used by the SQL Server and PostgreSQL branches.
                    if (this.DataEngine.DashboardParameters != null && this.DataEngine.DashboardParameters.Count > 0)
                    {
                        odbcCommand = RelationalEngine.ExecuteDashboardParameterCommandparamter(odbcCommand, this.DataEngine.DashboardParameters, this.ConnectionType) as OdbcCommand;
                    }

                    odbcCommand.GetPreparedSql();

                    // SQL Server runs the query as a non-query, and other server types open a
                    // reader. Only an OdbcException is turned into false here; other exception
                    // types reach the caller.
                    try
                    {
                        if (this._odbcDbmsServerType == OdbcDbmsType.SQLServer)
                        {
                            odbcCommand.ExecuteNonQuery();
                        }
                        else
                        {
                            odbcCommand.ExecuteReader();
                        }
                        return true;
                    }
                    catch (OdbcException)
                    {
                        return false;
                    }
                    finally
                    {
                        odbcConnection.Close();
                    }

                // Provider types with no check query of their own treat every expression as valid.
                default:
                    return true;
            }
        }

        /// <summary>
        /// To Generate the Code View Generation automatically.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>String Key.</returns>
        private string GetCodeViewKeyGeneration(string columnName)
        {
            // Quotes a column name as an identifier for the SQL dialect in use: "Sales Amount"
            // becomes "[Sales Amount]" for SQL Server, `Sales Amount` for MySQL, and "\"Sales
            // Amount\"" for PostgreSQL and Oracle.
            switch (this.ConnectionType)
            {
                case ConnectionProviderType.Sql:
                    return "[" + columnName + "]";

                case ConnectionProviderType.PostgreSql:
                    return "\"" + columnName + "\"";

                case ConnectionProviderType.OdbcAnsiSql:
                    switch (this.OdbcDbmsServerType)
                    {
                        case OdbcDbmsType.SQLServer:
                            return "[" + columnName + "]";

                        case OdbcDbmsType.MySql:
                            return "`" + columnName + "`";

                        case OdbcDbmsType.Oracle:
                            return "\"" + columnName + "\"";

                        default:
                            break;
                    }

                    break;
            }

            // Other providers and ODBC server types get the column name without quotes.
            return columnName;
        }

        /// <summary>
        /// Method to create new report whenever the data source is changed.
        /// </summary>
        /// <returns>Relational Report.</returns>
        private RelationalReportCollection GetReportsForNewDataSource()
        {
            // Returns an empty collection when the wizard dictionary has no entry for the current
            // data source name or that entry has no reports.
            var relationalReports = new RelationalReportCollection();

            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(DataSourceName) && DataSourceWizardViewModel.RdbDictionary[DataSourceName].Reports != null)
            {
                foreach (RelationalReport report in DataSourceWizardViewModel.RdbDictionary[DataSourceName].Reports)
                {
                    if (report != null)
                    {
                        // Each stored report is cloned before it is cleared, so the reports kept
                        // in the wizard dictionary stay as they are. Null reports and clones that
                        // are not a RelationalReport are skipped.
                        var tempReport = report.Clone() as RelationalReport;

                        if (tempReport != null)
                        {
                            // The cleared clone is cloned again, and that second copy is what goes
                            // into the result.
                            ClearRelationalReport(tempReport);
                            relationalReports.Add(tempReport.Clone() as RelationalReport);
                        }
                    }
                }
            }

            return relationalReports;
        }

        /// <summary>
        /// Method to clear the relational report.
        /// </summary>
        /// <param name="tempReport">The temp report.</param>
        private static void ClearRelationalReport(RelationalReport tempReport)
        {
            // Empties every element list in place, leaving the report with no rows, columns,
            // calculations or filters, with other report settings left as they were.
            tempReport.ColumnElements.Clear();
            tempReport.RowElements.Clear();
            tempReport.Calculations.Clear();
            tempReport.FilterElements.Clear();
            tempReport.TopNFilterElements.Clear();

            // Custom widget entries are kept, but each one's element list is emptied.
            foreach (CustomWidgetElements customElements in tempReport.CustomWidgetElements)
            {
                customElements.CustomElements.Clear();
            }
        }

        /// <summary>
        /// Method to add a single table into the canvas.
        /// </summary>
        private void AddSingleTable()
        {
            // Places a table on the canvas only when exactly one candidate table exists. It uses
            // (100, 100) unless a drag event gives a drop position.
            int schemaCount = 0;
            Point tablePoint = new Point(100, 100);
            SchemaInfo firstTable = new SchemaInfo();

            // SQL Server schemas are sorted by caption, and the Tables and Views children under
            // parent nodes are sorted and counted across all schemas.
            if (this.ConnectionType == ConnectionProviderType.Sql)
            {
                this.SourceSchemaInformation = this.SourceSchemaInformation.OrderBy(item => item.Caption).ToList();

                this.SourceSchemaInformation.ForEach(i =>
                {
                    if (i.TreeNodeType == NodeType.ParentNode)
                    {
                        i.SchemaInfoCollection.ForEach(j =>
                        {
                            if (j.ColumnName == "Tables" || j.ColumnName == "Views")
                            {
                                j.SchemaInfoCollection =
                                    j.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                schemaCount += j.SchemaInfoCollection.Count;
                                // firstTable is taken from each Tables or Views group that has an
                                // entry. It counts only when schemaCount ends at 1, where the single
                                // group with an entry supplied it.
                                firstTable = j.SchemaInfoCollection.FirstOrDefault() ?? firstTable;
                            }
                        });
                    }
                });

                // Exactly one table or view in total: it becomes the selected table, all its
                // columns are selected, and it is added at index 0.
                if (schemaCount == 1 && firstTable != null)
                {
                    this.SelectedSchemaInfo = firstTable;
                    firstTable.SchemaInfoCollection.ForEach(i => i.IsSelected = true);
                    // The drop position is taken relative to the scrollable canvas the drag came
                    // from, so the table lands where it was dropped.
                    if (this.DragEventArgs != null)
                    {
                        Point point = (this.DragEventArgs as System.Windows.DragEventArgs).GetPosition((this.DragEventArgs as System.Windows.DragEventArgs).Source as DashboardApplication.CustomControls.ScrollableCanvas);
                        tablePoint = point;
                    }
                    this.AddTableIntoCanvas(firstTable, 0, tablePoint.X, tablePoint.Y);
                }

            }
            else if (this.ConnectionType == ConnectionProviderType.OleDb ||
                     this.ConnectionType == ConnectionProviderType.Odbc ||
                     (this.ConnectionType == ConnectionProviderType.OdbcAnsiSql &&
                      this.OdbcDbmsServerType == OdbcDbmsType.Other) || this.ConnectionType == ConnectionProviderType.Excel)
            {
                // For OLE DB, ODBC, ODBC ANSI SQL with an "Other" server, and Excel, the top-level
                // schema list itself must hold exactly one entry. The join editor is then closed
                // before the table is added.
                if (this.SourceSchemaInformation.Count == 1)
                {
                    firstTable = this.SourceSchemaInformation.FirstOrDefault();
                    this.SelectedSchemaInfo = firstTable;

                    this.JoinEditorOpen = false;
                    firstTable.SchemaInfoCollection.ForEach(i => i.IsSelected = true);
                    if (this.DragEventArgs != null)
                    {
                        Point point = (this.DragEventArgs as System.Windows.DragEventArgs).GetPosition((this.DragEventArgs as System.Windows.DragEventArgs).Source as DashboardApplication.CustomControls.ScrollableCanvas);
                        tablePoint = point;
                    }
                    this.AddTableIntoCanvas(this.SourceSchemaInformation.FirstOrDefault(), 0, tablePoint.X, tablePoint.Y);
                }
            }
        }
    }
}
