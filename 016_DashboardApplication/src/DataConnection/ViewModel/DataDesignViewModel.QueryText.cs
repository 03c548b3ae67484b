/*
 * Builds the preview SQL for the data design view, runs a delayed search over the schema tree, and
 * exports the full data set to an Excel workbook on a background worker. GenerateQueryText picks a
 * select prefix for the dialect, can append computed columns from the "Expression Fields" schema
 * node, and then closes with a from clause. That from clause wraps the user's query, a temporary
 * table or a timestamped temp table. SearchTable restarts a one-shot 500 ms timer on each call,
 * and when the timer fires it filters or restores the tree on the UI dispatcher. ExportAll asks
 * for a target file first, then fills and saves the workbook off the UI thread. Its abort, cancel
 * and completion paths close the workbook and re-enable the window.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Timers;
    using System.Windows;
    using System.Windows.Threading;
    using DashboardApplication.CustomControls;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using DashboardApplication.DesignerLogManager;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Helpers;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Helpers;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.XlsIO;
    #endregion



    /// <summary>
    /// This class handles the interaction between of grid with data table,title bar,search box and basic format properties 
    /// and provides all the viewmodel related functionalities to the grid controls.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Private Methods

        /// <summary>
        /// Generate sql text based on query preview properties set by user.
        /// </summary>
        /// <returns>sql string with specific preview properties</returns>
        private StringBuilder GenerateQueryText()
        {
            // The text is built in three parts appended in this order: a dialect prefix, optional
            // expression columns, then the from clause. The result reads like "select top 100 *
            // ,expr as [Caption] from (...) alias".
            StringBuilder sqlTextBuilder = new StringBuilder();
            // 1-based position of the current expression column. From the second column on, a
            // newline and comma come before it; the first column gets its comma from the single
            // Append before the loop.
            int count = 1;
            // One evaluator is reused for every aggregated expression column in the loop below.
            ExpressionEvaluator expressionEvaluator = new ExpressionEvaluator();
            // SQL Server over ODBC and SqlClient put the row limit in the prefix. For example,
            // PreviewRowsCount 100 gives "select top 100 * ", and their from clause adds no
            // further limit.
            if (OdbcDbmsServerType == OdbcDbmsType.SqlServer || ConnectionType == ConnectionProviderType.SqlClient)
            {
                sqlTextBuilder.Append("select top " + PreviewRowsCount + " * \n\t ");
            }
            else if (OdbcDbmsServerType == OdbcDbmsType.MySql)
            {
                // If any schema node has an INDEX() expression child, a session variable @i is
                // reset to 0 first. The text then holds two statements separated by a semicolon.
                if (this.SchemaInfoCollectionDetails.Any(i => i.SchemaInfoCollection.Any(j => j.Expression.DisplayText == "INDEX()")))
                {
                    sqlTextBuilder.Append("set @i=0;select * \n\t ");
                }
                else
                {
                    sqlTextBuilder.Append("select * \n\t ");
                }
            }
            else if (OdbcDbmsServerType == OdbcDbmsType.OracleDb)
            {
                // For Oracle, when the expression key node exists, the helper builds the select
                // list from the schema and the dynamic parameters; otherwise a plain "Select *" is
                // used. Connection types matched by none of these branches get no prefix here.
                sqlTextBuilder.Append(this.SchemaInfoCollectionDetails.Any(i => i.Key == this.ExpressionKey) ? OracleQueryHelper.GetCustomCodeViewQuery(this.SchemaInfoCollectionDetails, this.mainWindowViewModel.DynamicQueryParameters) : "Select * \n\t");
            }
            else if(ConnectionType == ConnectionProviderType.Npgsql)
            {
                // PostgreSQL over Npgsql follows the same pattern as Oracle, using its own helper.
                sqlTextBuilder.Append(this.SchemaInfoCollectionDetails.Any(i => i.Key == this.ExpressionKey) ? PostgreSqlQueryHelper.GetCustomCodeViewQuery(this.SchemaInfoCollectionDetails, this.mainWindowViewModel.DynamicQueryParameters) : "Select * \n\t");
            }
            // Expression columns are considered only when the schema list contains the node keyed
            // by ExpressionKey.
            if (this.SchemaInfoCollectionDetails.Any(i => i.Key == this.ExpressionKey))
            {
                // The expression node is found by its column name and may be null; the check
                // inside the branch below handles that.
                SchemaInfo expressionField = this.SchemaInfoCollectionDetails.FirstOrDefault(j => j.ColumnName == "Expression Fields");
                // Only ODBC and SqlClient connections that are not Oracle get columns appended
                // here. Oracle and PostgreSQL already got their expression columns from their
                // helpers above.
                if ((this.ConnectionType == ConnectionProviderType.Odbc || ConnectionType == ConnectionProviderType.SqlClient) && this.OdbcDbmsServerType != OdbcDbmsType.OracleDb)
                {
                    if (expressionField != null && expressionField.SchemaInfoCollection.Count > 0)
                    {
                        // This comma joins the first expression column to the "*" written by the
                        // prefix.
                        sqlTextBuilder.Append(",");
                        foreach (SchemaInfo schemaInfo in expressionField.SchemaInfoCollection)
                        {
                            if (count > 1)
                            {
                                sqlTextBuilder.Append("\n\t,");
                            }
                            // Plain expressions are written as their expression text with an alias
                            // quoted for the dialect. Aggregated ones are first turned into SQL by
                            // the evaluator.
                            if (!schemaInfo.IsAggregation)
                            {
                                // A missing user is replaced by one whose name, full name and
                                // email are empty. The property reads below then do not hit null,
                                // and each substituted value becomes ''.
                                if (this.mainWindow.ViewModel.User == null)
                                {
                                    this.mainWindow.ViewModel.User = new CurrentUser() { FullName = string.Empty, UserName = string.Empty, Email = string.Empty };
                                }
                                // User filters are turned into CASE columns only in query mode.
                                // Outside query mode such a column falls through to the parameter
                                // check and then to the plain expression branches.
                                if (schemaInfo.Expression.IsUserFilter && this.IsQueryMode)
                                {
                                    // If the function type matches none of the three cases,
                                    // queryResult stays empty.
                                    string queryResult = string.Empty;
                                    switch (schemaInfo.Expression.UserFunctionType)
                                    {
                                        case UserFunctionType.CurrentUsername:
                                            // The placeholder constant inside the formatted
                                            // expression is replaced by the user value as a quoted
                                            // literal. For example, O'Neil becomes 'O''Neil'.
                                            queryResult = schemaInfo.Expression.UserFormattedExpression.Replace(CommonConstants.DashboardConstString, ToSqlLiteral(this.mainWindow.ViewModel.User.UserName));
                                            break;
                                        case UserFunctionType.CurrentFullName:
                                            queryResult = schemaInfo.Expression.UserFormattedExpression.Replace(CommonConstants.DashboardConstString, ToSqlLiteral(this.mainWindow.ViewModel.User.FullName));
                                            break;
                                        case UserFunctionType.CurrentEmail:
                                            queryResult = schemaInfo.Expression.UserFormattedExpression.Replace(CommonConstants.DashboardConstString, ToSqlLiteral(this.mainWindow.ViewModel.User.Email));
                                            break;
                                    }
                                    // A user filter becomes a text column holding 'True' or
                                    // 'False' for each row. Its caption is quoted for the dialect.
                                    sqlTextBuilder.Append("(CASE WHEN " + queryResult + " THEN 'True' ELSE 'False' END) AS " + (this.OdbcDbmsServerType == OdbcDbmsType.MySql ? "`" + schemaInfo.Caption + "`" : "[" + schemaInfo.Caption + "]"));
                                }
                                else if (schemaInfo.Expression.IsDashboardParameter)
                                {
                                    // Dashboard parameter expressions are resolved against the
                                    // current dynamic query parameters for this dialect before the
                                    // alias is added.
                                    string queryResult = ExpressionEvaluator.GetDashboardParameterExpression(schemaInfo.Expression.FormattedExpression, this.mainWindowViewModel.DynamicQueryParameters, OdbcDbmsServerType, ConnectionType);
                                    // Aliases are quoted by dialect: square brackets for SQL
                                    // Server, backticks for MySQL, and double quotes for Oracle
                                    // and PostgreSQL.
                                    if (this.ConnectionType == ConnectionProviderType.SqlClient && this.OdbcDbmsServerType == OdbcDbmsType.None)
                                    {
                                        sqlTextBuilder.Append(queryResult + " as [" + schemaInfo.Caption + "]");
                                    }
                                    else if (this.ConnectionType == ConnectionProviderType.Odbc)
                                    {
                                        if (this.OdbcDbmsServerType == OdbcDbmsType.SqlServer)
                                        {
                                            sqlTextBuilder.Append(queryResult + " as [" + schemaInfo.Caption + "]");
                                        }
                                        if (this.OdbcDbmsServerType == OdbcDbmsType.MySql)
                                        {
                                            sqlTextBuilder.Append(queryResult + " as `" + schemaInfo.Caption + "`");
                                        }
                                        if (this.OdbcDbmsServerType == OdbcDbmsType.OracleDb)
                                        {
                                            sqlTextBuilder.Append(queryResult + " as \"" + schemaInfo.Caption + "\"");
                                        }
                                    }
                                    else if (this.ConnectionType == ConnectionProviderType.Npgsql && this.OdbcDbmsServerType == OdbcDbmsType.None)
                                    {
                                        sqlTextBuilder.Append(queryResult + " as \"" + schemaInfo.Caption + "\"");
                                    }
                                }
                                else if (this.ConnectionType == ConnectionProviderType.SqlClient && this.OdbcDbmsServerType == OdbcDbmsType.None)
                                {
                                    // Plain, non-parameter expression on SqlClient: the formatted
                                    // expression is used as-is with a bracketed alias.
                                    sqlTextBuilder.Append(schemaInfo.Expression.FormattedExpression + " as [" + schemaInfo.Caption + "]");
                                }
                                else if (this.ConnectionType == ConnectionProviderType.Odbc)
                                {
                                    // Over ODBC the server type alone chooses the alias quoting,
                                    // with the same three styles as the parameter branch above.
                                    if (this.OdbcDbmsServerType == OdbcDbmsType.SqlServer)
                                    {
                                        sqlTextBuilder.Append(schemaInfo.Expression.FormattedExpression + " as [" + schemaInfo.Caption + "]");
                                    }
                                    if (this.OdbcDbmsServerType == OdbcDbmsType.MySql)
                                    {
                                        sqlTextBuilder.Append(schemaInfo.Expression.FormattedExpression + " as `" + schemaInfo.Caption + "`");
                                    }
                                    if (this.OdbcDbmsServerType == OdbcDbmsType.OracleDb)
                                    {
                                        sqlTextBuilder.Append(schemaInfo.Expression.FormattedExpression + " as \"" + schemaInfo.Caption + "\"");
                                    }
                                }
                                else if (this.ConnectionType == ConnectionProviderType.Npgsql && this.OdbcDbmsServerType == OdbcDbmsType.None)
                                {
                                    sqlTextBuilder.Append(schemaInfo.Expression.FormattedExpression + " as \"" + schemaInfo.Caption + "\"");
                                }
                            }
                            else
                            {
                                // Aggregations get the whole schema list and the dynamic
                                // parameters, so the evaluator can refer to other fields when it
                                // builds the aggregate text.
                                if (this.OdbcDbmsServerType == OdbcDbmsType.None && this.ConnectionType == ConnectionProviderType.SqlClient)
                                {
                                    // On SqlClient the aggregate alias is written in single quotes
                                    // rather than brackets.
                                    sqlTextBuilder.Append(expressionEvaluator.GetFormattedExpressionForAggregation(schemaInfo, this.SchemaInfoCollectionDetails, ConnectionProviderType.SqlClient, this.OdbcDbmsServerType, this.mainWindowViewModel.DynamicQueryParameters) + " AS '" + schemaInfo.Caption + "'");
                                }
                                else
                                {
                                    if (this.OdbcDbmsServerType == OdbcDbmsType.SqlServer)
                                    {
                                        sqlTextBuilder.Append(expressionEvaluator.GetFormattedExpressionForAggregation(schemaInfo, this.SchemaInfoCollectionDetails, ConnectionProviderType.Odbc, OdbcDbmsType.SqlServer, this.mainWindowViewModel.DynamicQueryParameters) + " AS '" + schemaInfo.Caption + "'");
                                    }
                                    if (this.OdbcDbmsServerType == OdbcDbmsType.MySql)
                                    {
                                        // MySQL aggregates keep backtick quoting for the alias,
                                        // the same as its plain expressions.
                                        sqlTextBuilder.Append(expressionEvaluator.GetFormattedExpressionForAggregation(schemaInfo, this.SchemaInfoCollectionDetails, ConnectionProviderType.Odbc, OdbcDbmsType.MySql, this.mainWindowViewModel.DynamicQueryParameters) + " AS `" + schemaInfo.Caption + "`");
                                    }
                                    else if (this.OdbcDbmsServerType == OdbcDbmsType.OracleDb)
                                    {
                                        // Oracle aggregates over ODBC are aliased in single
                                        // quotes.
                                        sqlTextBuilder.Append(expressionEvaluator.GetFormattedExpressionForAggregation(schemaInfo, this.SchemaInfoCollectionDetails, ConnectionProviderType.Odbc, OdbcDbmsType.OracleDb, this.mainWindowViewModel.DynamicQueryParameters) + " AS '" + schemaInfo.Caption + "'");
                                    }
                                    else if (this.OdbcDbmsServerType == OdbcDbmsType.None && this.ConnectionType == ConnectionProviderType.Npgsql)
                                    {
                                        sqlTextBuilder.Append(expressionEvaluator.GetFormattedExpressionForAggregation(schemaInfo, this.SchemaInfoCollectionDetails, ConnectionProviderType.Npgsql, this.OdbcDbmsServerType, this.mainWindowViewModel.DynamicQueryParameters) + " AS \"" + schemaInfo.Caption + "\"");
                                    }
                                }
                            }
                            // The position advances for every child, including ones for which no
                            // branch appended text.
                            count++;
                        }
                    }
                }
            }
            // The from clause depends on how the data was chosen. DataQuery wraps the user's own
            // query text as a derived table.
            if (this.DataEngine.ConnectionOption == ConnectionOption.DataQuery)
            {
                if (this.OdbcDbmsServerType == OdbcDbmsType.SqlServer || ConnectionType == ConnectionProviderType.SqlClient)
                {
                    // No limit is added here because the TOP clause in the prefix already caps the
                    // rows.
                    sqlTextBuilder.Append(" from \n\t( " + this.DataEngine.QueryText + " ) \n\t\"DashboardSelectSubQuery\"");
                }
                else if (this.OdbcDbmsServerType == OdbcDbmsType.MySql || this.ConnectionType == ConnectionProviderType.Npgsql)
                {
                    // MySQL and PostgreSQL put the limit at the end. For example, with 100 rows
                    // the text ends "( ... ) as T limit 100".
                    sqlTextBuilder.Append(" from \n\t ( " + this.DataEngine.QueryText + " ) \n\tas T limit " + PreviewRowsCount);
                }
                else if (this.OdbcDbmsServerType == OdbcDbmsType.OracleDb)
                {
                    // Oracle caps the rows with a rownum filter on the wrapped query, e.g. "where
                    // rownum <= 100".
                    sqlTextBuilder.Append(" from \n\t ( " + this.DataEngine.QueryText + " ) \n\tDashboardSelectSubQuery where rownum <= " + PreviewRowsCount);
                }
            }
            else if (this.ConnectionOption == ConnectionOption.TableSelect && this.IsQueryMode)
            {
                // When a table was picked in query mode, the preview reads from the temporary
                // table named by TemporaryTableName.
                sqlTextBuilder.Append(" from \n\t( SELECT *FROM " + this.TemporaryTableName + " ) \n\t\"DashboardSelectSubQuery\"");
            }
            else
            {
                // Every other case reads from a bracketed temp table whose name ends with the
                // timeStamp value.
                sqlTextBuilder.Append(" from \n\t( SELECT *FROM [#SyncfusionDashboardStoredProcTempTable" + timeStamp + "] ) \n\t\"DashboardSelectSubQuery\"");
            }
            return sqlTextBuilder;
        }

        /// <summary>
        /// Quotes a value as a sql string literal.
        /// </summary>
        /// <param name="value">Value to quote</param>
        /// <returns>Quoted value with embedded quotes doubled</returns>
        private static string ToSqlLiteral(string value)
        {
            // A null value becomes the empty literal '', and each embedded apostrophe is doubled
            // so the value stays one literal.
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Gets expression count based on foreign column key.
        /// </summary>
        /// <param name="schemaInfoCollection">Get schema information as input</param>
        /// <returns>Returns expression count as integer</returns>
        private static int GetExpressionCount(List<SchemaInfo> schemaInfoCollection)
        {
            // Returns the lowest N, starting at 1, for which no child of the expression node has
            // the key "Expression" + N.
            int expressionCount;
            // A missing expression node skips the while loop below, so the result is 1.
            SchemaInfo expressionField = schemaInfoCollection.FirstOrDefault(j => j.ColumnName == "Expression Fields");
            // An existing node with no children also gives 1.
            if (expressionField != null && expressionField.SchemaInfoCollection.Count == 0)
            {
                expressionCount = 1;
            }
            else
            {
                int i = 1;
                // The keys are probed in order and the loop stops at the first gap. Children
                // Expression1 and Expression2 give 3; Expression1 and Expression3 give 2.
                while (expressionField != null && expressionField.SchemaInfoCollection.Any(x => x.Key.ToString() == "Expression" + i))
                {
                    i++;
                }
                expressionCount = i;
            }
            return expressionCount;
        }

        /// <summary>
        /// Creates a timer to get reset if user stop searching
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"),
         SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges")]
        internal void SearchTable()
        {
            // Nothing happens until an original schema has been loaded to search in.
            if (_originalSourceSchema.Any())
            {
                if (this._errorTimer == null)
                {
                    // The timer is created once and kept in _errorTimer. AutoReset is false, so
                    // each Start fires Elapsed at most once.
                    this._errorTimer = new Timer(500) { AutoReset = false };
                    // Elapsed runs off the UI thread, so the work is sent to the application
                    // dispatcher at background priority, since it replaces and expands the bound
                    // schema collections.
                    this._errorTimer.Elapsed += (schema, eventArgs) =>
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                                                               new Action(() =>
                                                               {
                                                                   try
                                                                   {
                                                                       // A null search text, or an Exasol connection during
                                                                       // refresh, exits early from inside the try.
                                                                       // OnSearchCompleted is then not raised.
                                                                       if (this.SearchText == null || (ConnectionType == ConnectionProviderType.Exasol && this.IsRefresh))
                                                                       {
                                                                           return;
                                                                       }
                                                                       // Clearing the search box restores and re-collapses
                                                                       // the full tree through ExpandTable.
                                                                       if (string.IsNullOrEmpty(this.SearchText))
                                                                       {
                                                                           this.ExpandTable();
                                                                       }
                                                                       else
                                                                       {
                                                                           // When no search mode is chosen, the table-name
                                                                           // search resource is used as the mode.
                                                                           string searchType = string.IsNullOrEmpty(this.TextWiseSearch) ? ResourceWrapper.CustomSearchBoxTable : this.TextWiseSearch;
                                                                           // The filtered result replaces the displayed list.
                                                                           // _originalSourceSchema is kept as is so that a
                                                                           // later empty search can restore it.
                                                                           this.SourceSchemaInformation = this._searchBox.CustomSearchValue(this.SearchText, this._originalSourceSchema, searchType, ResourceWrapper.CustomSearchBoxContains);
                                                                           // For Exasol, every top-level result is expanded
                                                                           // whatever the search mode.
                                                                           if (this.DataEngine.ConnectionType == ConnectionProviderType.Exasol)
                                                                           {
                                                                               this.SourceSchemaInformation.ForEach(i => i.IsExpanded = true);
                                                                           }
                                                                           else if (this.SourceSchemaInformation.Count != 0 && this.SourceSchemaInformation[0].TreeNodeType != NodeType.Table)
                                                                           {
                                                                               if (!searchType.Equals("Table"))
                                                                               {
                                                                                   this.SourceSchemaInformation.ForEach(i => i.IsExpanded = true);
                                                                               }
                                                                           }
                                                                           else if (this.SourceSchemaInformation.Count != 0)
                                                                           {
                                                                               foreach (SchemaInfo schemaInfo in this.SourceSchemaInformation)
                                                                               {
                                                                                   schemaInfo.IsExpanded = true;
                                                                                   if (schemaInfo.SchemaInfoCollection != null)
                                                                                   {
                                                                                       foreach (var subSchema in schemaInfo.SchemaInfoCollection)
                                                                                       {
                                                                                           subSchema.IsExpanded = true;
                                                                                           if (!searchType.Equals("Table") && subSchema.SchemaInfoCollection != null)
                                                                                           {
                                                                                               subSchema.SchemaInfoCollection.ForEach(i => i.IsExpanded = true);
                                                                                           }
                                                                                       }
                                                                                   }
                                                                               }
                                                                           }
                                                                       }
                                                                       // Raised after both the filter path and the reset
                                                                       // path.
                                                                       this.OnSearchCompleted();
                                                                   }
                                                                   catch (Exception ex)
                                                                   {
                                                                       // Any error is logged and shown in an error alert.
                                                                       // The timer is not started again until the next
                                                                       // SearchTable call.
                                                                       ExceptionLog.WriteExceptionLog(ex);
                                                                       this.iAlertBoxService.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                                                                   }
                                                               }));
                }
                else
                {
                    //if timer is already created the reset the timer again to identify the next input change
                    if (this._errorTimer.Enabled)
                    {
                        // Stopping and then starting at the end restarts the 500 ms countdown.
                        // Typing "abc" quickly therefore runs one search, 500 ms after the last
                        // key.
                        this._errorTimer.Stop();
                    }
                }
                this._errorTimer.Start();
            }
        }

        /// <summary>
        /// Expand the table details for specific key.
        /// </summary>
        private void ExpandTable()
        {
            // For these provider types every top-level node is expanded before the list is sorted.
            if (this.ConnectionType == ConnectionProviderType.OleDb || this.ConnectionType == ConnectionProviderType.Exasol ||
                this.ConnectionType == ConnectionProviderType.SqlClient || this.ConnectionType == ConnectionProviderType.Npgsql ||
                this.ConnectionType == ConnectionProviderType.Odbc)
            {
                this.SourceSchemaInformation.ForEach(i => i.IsExpanded = true);
            }
            // The list is sorted before the collapse rules below run on it.
            SortSourceSchemaInfoCollectionTable();

            // A top level that is not made of tables is fully collapsed.
            if (this.SourceSchemaInformation.Count != 0 && this.SourceSchemaInformation[0].TreeNodeType != NodeType.Table)
            {
                this.SourceSchemaInformation.ForEach(i => i.IsExpanded = false);
            }
            else
                if (this.SourceSchemaInformation.Count != 0 && !this.IsRefresh)
                {
                    foreach (SchemaInfo schemaInfo in this.SourceSchemaInformation)
                    {
                        schemaInfo.IsExpanded = false;
                        foreach (var subSchema in schemaInfo.SchemaInfoCollection)
                        {
                            subSchema.IsExpanded = false;
                            subSchema.SchemaInfoCollection.ForEach(i => i.IsExpanded = false);
                        }
                    }
                }
                else if (this.IsRefresh)
                {
                    foreach (SchemaInfo schemaInfo in this.SourceSchemaInformation)
                    {
                        foreach (var subSchema in schemaInfo.SchemaInfoCollection)
                        {
                            subSchema.SchemaInfoCollection.ForEach(i => i.IsExpanded = false);
                        }
                    }
                }
            // Finally the displayed list is reassigned to the unfiltered original schema.
            this.SourceSchemaInformation = this._originalSourceSchema;
        }

        /// <summary>
        /// This method exports all records from the datagrid when export all is clicked.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ExportAll(object sender)
        {
            // The table is captured by the worker lambda and filled on the worker thread.
            System.Data.DataTable table = null;
            DesignerLogManager.EventLogger.LogEvent("Export All is selected", EventLogger.Module.PreviewGrid);
            // An engine and a one-sheet workbook are created before the save dialog is shown. The
            // dialog decides the file format.
            ExcelEngine excelEngine = new ExcelEngine();
            IApplication application = excelEngine.Excel;
            IWorkbook newbookWorkbook = application.Workbooks.Create(1);
            IWorksheet work = newbookWorkbook.Worksheets[0];
            Microsoft.Win32.SaveFileDialog openDialog = new Microsoft.Win32.SaveFileDialog();
            // FilterIndex is 1-based, so 2 preselects the xlsx entry of the two-entry filter.
            openDialog.FilterIndex = 2;
            openDialog.Filter = "Excel 97 to 2003 Files(*.xls)|*.xls|Excel 2007 to 2013 Files(*.xlsx)|*.xlsx";

            if (openDialog.ShowDialog() == true)
            {
                // Picking the first filter saves in the 97-2003 format; any other choice uses the
                // 2013 format.
                newbookWorkbook.Version = openDialog.FilterIndex == 1 ? ExcelVersion.Excel97to2003 :
                    ExcelVersion.Excel2013;
            }
            else
            {
                // Closing the dialog without choosing a file ends the export before any worker is
                // started.
                return;
            }

            try
            {
                // This worker can be cancelled and also aborted from the alert box's abort button.
                DataConnection.Helpers.CancelSupportedBackgroundWorker backGroundWorker = new DataConnection.Helpers.CancelSupportedBackgroundWorker { WorkerSupportsCancellation = true };
                CustomControls.AlertBox alertBox = new AlertBox
                {
                    IsBusy = true,
                    WaitingText = ResourceWrapper.WaitingIndicatorSubtitleExport,
                    WaitingHeaderText = ResourceWrapper.WaitingIndicatorSubtitleExport
                };

                // Abort re-enables the window and deletes the chosen file, which may be partly
                // written. It then cancels, aborts and disposes the worker, and releases the
                // workbook and engine.
                alertBox.AbortButton.Click += (ob, arg) =>
                {
                    Window.IsHitTestVisible = true;
                    if (!string.IsNullOrEmpty(openDialog.FileName))
                    {
                        System.IO.File.Delete(openDialog.FileName);
                    }
                    backGroundWorker.CancelAsync();
                    backGroundWorker.Abort();
                    backGroundWorker.Dispose();
                    GC.Collect();
                    newbookWorkbook.Close();
                    excelEngine.Dispose();
                };

                // The window ignores input until the export ends or is aborted.
                Window.IsHitTestVisible = false;

                backGroundWorker.DoWork += (obj, args) =>
                {
                    try
                    {
                        // The full data is fetched on the worker thread. It is imported with
                        // column headers starting at row 1, column 1.
                        table = this.GetFullData();
                        work.ImportDataTable(table, true, 1, 1, true);
                        // Cancellation is checked after the import and before the file is written.
                        // A cancel before this point therefore writes nothing to disk.
                        if (backGroundWorker.CancellationPending)
                        {
                            args.Cancel = true;
                            return;
                        }
                        // The dialog's OpenFile opens the chosen path for writing, and SaveAs
                        // writes the workbook into that stream.
                        using (Stream stream = openDialog.OpenFile())
                        {
                            newbookWorkbook.SaveAs(stream);
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // Abort ends up here. The busy indicator is cleared through the dispatcher
                        // because this code runs on the worker thread.
                        this.Dispatcher.Invoke(new Action(() =>
                            {
                                alertBox.IsBusy = false;
                            }), DispatcherPriority.Background);
                        args.Cancel = true;
                    }
                    catch (Exception ex)
                    {
                        // Other failures are logged and shown as a warning, and the run is marked
                        // cancelled so the completion handler takes its cleanup branch.
                        ExceptionLog.WriteExceptionLog(ex);
                        this.iAlertBoxService.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None);
                        args.Cancel = true;
                    }
                };

                backGroundWorker.RunWorkerCompleted += (obj, args) =>
                {
                    // Cancelled or failed runs only release the workbook and engine and re-enable
                    // the window.
                    if (args.Cancelled)
                    {

                        alertBox.IsBusy = false;
                        newbookWorkbook.Close();
                        excelEngine.Dispose();
                        Window.IsHitTestVisible = true;
                    }
                    else
                    {
                        alertBox.IsBusy = false;
                        this.Window.EnableLightBoxEffect = true;
                        // The user is offered to open the file only when it exists on disk after
                        // the save.
                        if (!args.Cancelled && !string.IsNullOrEmpty(openDialog.FileName) && System.IO.File.Exists(openDialog.FileName))
                        {

                            if (this.iAlertBoxService.Show(ResourceWrapper.DataPreviewViewWorkbook, MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.None) == MessageBoxResult.Yes)
                            {
                                // Process.Start with a file path opens it in the application
                                // associated with its extension.
                                System.Diagnostics.Process.Start(openDialog.FileName);
                            }
                        }
                        // The light-box effect is shown only while the "view workbook" prompt is
                        // open.
                        Window.EnableLightBoxEffect = false;
                        newbookWorkbook.Close();
                        excelEngine.Dispose();
                        Window.IsHitTestVisible = true;
                    }
                };
                // Starts the work, passing the main window as the worker argument.
                backGroundWorker.RunWorkerAsync(Application.Current.MainWindow);
            }
            catch (Exception ex)
            {
                // Only errors raised while setting up the worker reach this handler; errors inside
                // DoWork are handled there.
                ExceptionLog.WriteExceptionLog(ex);
                this.iAlertBoxService.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
            }
            // This runs right after the worker starts, not when it finishes, and it also runs
            // after a setup error.
            Window.EnableLightBoxEffect = false;
        }
        #endregion
    }
}
