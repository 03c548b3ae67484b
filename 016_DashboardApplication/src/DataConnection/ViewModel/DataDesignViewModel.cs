/*
 * Runs the custom SQL text from the data design view and rebuilds the schema tree and shared
 * data-engine state from its result. For the OleDbService provider the query is not run here: it
 * is stored as the filter expression of a single synthetic table node. For other providers the
 * current schema is snapshotted and a SchemaProvider executes a column query. A query that starts
 * with exec or execute is also parsed into a procedure name and parameter values, which fill the
 * stored-procedure parameter window's view model before a temporary table is created. Afterwards
 * filters, relations, query text and blending relations are reset, and the new columns are
 * compared with the existing table views to choose a full reset or a report-only reset. Failures
 * go to DisplayQueryExecutionError, which can call ExecuteQuery again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Serialization.Serialization.DataSources;
using System.Windows;
using System.Windows.Input;
using Syncfusion.Dashboard.Base.Serialization;
using System.Windows.Threading;
using Syncfusion.UI.Xaml.Grid;
using DashboardApplication.CustomControls;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.Views;
using System.Text.RegularExpressions;
using DashboardApplication.ViewModel;
using System.Data.Common;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Windows.Controls;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// A view model class for data design view.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Executes the query based on the given command parameter.
        /// </summary>
        /// <param name="commandParameter">The command parameter.</param>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals",Justification = "Noncompliance does not affect the design of this module.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",Justification = "Justification for the suppression has been discussed and approved.")]
        public void ExecuteQuery(object commandParameter)
        {
            // Drops previously loaded data so the preview cannot show rows from the earlier query
            // while the new one runs.
            if (Data != null)
            {
                Data = null;
            }
            // The query is logged before the empty check below, so an empty query is still logged.
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Custom SQL Query", GeneratedQuery);
            DesignerLogManager.EventLogger.LogEvent("Executing custom SQL query", DesignerLogManager.EventLogger.Module.DataDesign);
            // A null or empty GeneratedQuery stops here; only Data and the log have been touched.
            if (string.IsNullOrEmpty(GeneratedQuery)) return;
            // OleDbService path: nothing is executed; the query text travels in the table node's
            // FilterExpression instead.
            if (ConnectionType == ConnectionProviderType.OleDbService)
            {
                const string TableName = "Custom";
                // Evaluates to "CustomTable", the caption of the header node under the "Custom"
                // table node.
                const string TableHeaderName = TableName + "Table";
                // Table node whose Key is the bracketed name "[Custom]" and whose FilterExpression
                // carries the whole query.
                var tableColumn = new SchemaInfo
                {
                    ColumnName = TableName,
                    UniqueColumnName = TableName,
                    Caption = TableName,
                    Key = "[" + TableName + "]",
                    TreeNodeType = NodeType.Table,
                    FilterExpression = GeneratedQuery
                };
                // Header node, marked selected, that is added as the only child of the table node.
                var tableHeadercolumn = new SchemaInfo
                {
                    ColumnName = TableHeaderName,
                    UniqueColumnName = TableHeaderName,
                    Caption = TableHeaderName,
                    Key = TableHeaderName,
                    TreeNodeType = NodeType.TableHeader,
                    IsSelected = true
                };
                tableColumn.SchemaInfoCollection.Add(tableHeadercolumn);
                SelectedSchemaInfo = tableColumn;
                IsQueryExecuted = true;
                // Clearing before adding leaves the synthetic table as the only root in the schema
                // collection.
                SchemaInfoCollectionDetails.Clear();
                SchemaInfoCollectionDetails.Add(tableColumn);
                OnSchemaInfoCollectionChanged();
                CanUploadFile = true;
            }
            else
            {
                QueryString = string.Empty;
                SchemaProvider schemaProvider;
                // Keeps a clone of each current schema item so the previous tree is still
                // available after the live collection is rebuilt.
                TempSchemaInfoCollectionDetails = new List<SchemaInfo>();
                SchemaInfoCollectionDetails.ForEach(i => TempSchemaInfoCollectionDetails.Add(i.Clone() as SchemaInfo));
                // Dictionary.Add throws on a duplicate key, so any existing snapshot for this data
                // source is removed before a clone of its current connection properties is stored.
                if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(DataSourceName))
                {
                    if (mainWindow.ListOfOldSchemaCollectionsForQueryView.ContainsKey(DataSourceName))
                    {
                        mainWindow.ListOfOldSchemaCollectionsForQueryView.Remove(DataSourceName);
                    }
                    mainWindow.ListOfOldSchemaCollectionsForQueryView.Add(DataSourceName, DataSourceWizardViewModel.RdbDictionary[DataSourceName].Clone() as RelationalConnectionProperties);
                }
                // A non-empty SelectedQuery takes precedence; otherwise the full GeneratedQuery is
                // run.
                string queryString = !string.IsNullOrEmpty(SelectedQuery)
                                            ? SelectedQuery
                                            : GeneratedQuery;
                // Starts as an empty table so the column-count checks further down still work when
                // no branch below fills it.
                DataTable tableColumnInfo = new DataTable();
                // A provider-specific connection is opened only for the MySQL and PostgreSQL ODBC
                // types, chosen by ConnectionType; for any other combination DbConnection is left
                // as it was.
                if (OdbcDbmsServerType == OdbcDbmsType.MySQL || OdbcDbmsServerType == OdbcDbmsType.PostgreSQL)
                {
                    switch (ConnectionType)
                    {
                        case ConnectionProviderType.OleDbSqlServer:
                            DbConnection = new SqlConnection(ConnectionString);
                            // A freshly constructed connection is closed, so in practice Open runs
                            // every time one of these cases is hit.
                            if (DbConnection.State == ConnectionState.Closed)
                            {
                                DbConnection.Open();
                            }
                            break;
                        case ConnectionProviderType.SystemData:
                            DbConnection = new Npgsql.NpgsqlConnection(ConnectionString);
                            if (DbConnection.State == ConnectionState.Closed)
                            {
                                DbConnection.Open();
                            }
                            break;
                        case ConnectionProviderType.Oracle:
                            DbConnection = new OdbcConnection(ConnectionString);
                            if (DbConnection.State == ConnectionState.Closed)
                            {
                                DbConnection.Open();
                            }
                            break;
                    }
                }

                try
                {
                    ShowDataPreview = Visibility.Visible;
                    ShowLoadingOverlay = Visibility.Collapsed;
                    DataPreviewViewModel.ShowNoRecordMessage = Visibility.Visible;
                    LoadDataGridOption = false;
                    // Chained assignment: both SelectedRows and WaitingText become empty strings.
                    DataPreviewViewModel.SelectedRows =
                    DataPreviewViewModel.WaitingText = string.Empty;
                    // Exasol, PostgreSQL and OpenEdge skip this block and go to the ODBC branch
                    // further down.
                    if (OdbcDbmsServerType != OdbcDbmsType.Exasol && OdbcDbmsServerType != OdbcDbmsType.PostgreSQL && OdbcDbmsServerType != OdbcDbmsType.OpenEdge)
                    {
                        // Any other connection type runs no query here, so tableColumnInfo stays
                        // an empty table.
                        if (ConnectionType == ConnectionProviderType.OleDbSqlServer || ConnectionType == ConnectionProviderType.SystemData || ConnectionType == ConnectionProviderType.Oracle)
                        {
                            schemaProvider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);
                            schemaProvider.QueryParameters.Clear();
                            schemaProvider.DashboardParameters.Clear();
                            // Matches exec or execute as a whole word at the start of the text,
                            // ignoring leading whitespace and case; a name such as exec_x does not
                            // match because the underscore is a word character.
                            if (Regex.Match(queryString, @"^\s*\bexec\b", RegexOptions.IgnoreCase).Success || Regex.Match(queryString, @"^\s*\bexecute\b", RegexOptions.IgnoreCase).Success)
                            {
                                DataEngine.ConnectionOption = ConnectionOption.ExecuteSP;
                                string procedureName = string.Empty;
                                string internalSPName = string.Empty;
                                string updateQuery = queryString;
                                var boundparameters = new List<DashboardParameter>();
                                // Dashboard parameters are registered on the provider before the
                                // procedure is inspected, so the column query below can resolve
                                // them.
                                AddDashboardParametersToSchemaProvider(schemaProvider);
                                // Collects only the dynamic parameters whose placeholder, in the
                                // form @{{:Name}}, actually appears in the query.
                                foreach (DashboardParameter parameter in mainWindowViewModel.DynamicQueryParameters)
                                {
                                    if (queryString.Contains("@{{:" + parameter.ParameterName + "}}"))
                                        boundparameters.Add(parameter);
                                }

                                foreach (var business in boundparameters)
                                {
                                    // Each placeholder is replaced by @ plus the parameter ID;
                                    // with ID p1, "@Region = @{{:Region}}" becomes "@Region =
                                    // @p1".
                                    updateQuery = updateQuery.Replace("@{{:" + business.ParameterName + "}}", "@" + business.ParameterID);
                                }
                                // Bracketed names: every [..] segment in the query is joined in
                                // order; "EXEC [dbo].[GetSales] @Year = 1" gives procedureName
                                // "[dbo].[GetSales]" and internalSPName "GetSales".
                                if (updateQuery.Contains("[") || updateQuery.Contains("]"))
                                {
                                    List<string> supName = Regex.Matches(updateQuery, @"\[([^]]*)\]").Cast<Match>().Select(i => i.Groups[1].Value).ToList();
                                    foreach (string item in supName)
                                    {
                                        procedureName = procedureName.Trim() + "[" + item + "].";
                                    }
                                    procedureName = procedureName.TrimEnd('.');
                                    internalSPName = supName.Last();
                                }
                                else
                                {
                                    // Unbracketed names: the second whitespace token is the
                                    // procedure, so "EXEC dbo.GetSales @Year = 1" gives
                                    // "dbo.GetSales" and the bare "GetSales". A query with only
                                    // one token throws here and ends in the general catch.
                                    string[] afterSplit = Regex.Split(queryString.Trim(), @"\s+");
                                    procedureName = afterSplit[1];
                                    internalSPName = afterSplit[1].Split('.').Last();
                                }
                                // Splitting on '=' yields one piece per assigned parameter after
                                // the first piece, so all four arrays are sized to the number of
                                // '=' signs and filled in order of appearance.
                                var strArr = updateQuery.Split('=');
                                var parameterValues = new string[strArr.Length - 1];
                                var parameterNames = new string[strArr.Length - 1];
                                var dashboardParameterId = new string[strArr.Length - 1];
                                var IsParameter = new bool[strArr.Length - 1];
                                int Index = 0;
                                for (int i = 1; i < strArr.Length; i++)
                                {
                                    // A quoted piece yields the text between its first pair of
                                    // quotes; otherwise the text after the first space up to the
                                    // next comma is taken. For "@Year = 2020, @Region = 'West'"
                                    // this yields 2020 and then West; the unquoted rule depends on
                                    // the space after '='.
                                    string s = strArr[i].Trim().StartsWith("'") ? new string(strArr[i].SkipWhile(c => c != '\'').Skip(1).TakeWhile(c => c != '\'').ToArray()).Trim() : new string(strArr[i].SkipWhile(c => c != ' ').Skip(1).TakeWhile(c => c != ',').ToArray()).Trim();
                                    // If any whole space-separated token, ignoring a leading '@',
                                    // equals a dynamic parameter ID (case-insensitive), the value
                                    // is replaced by that parameter's default and its name and ID
                                    // are recorded at the same index.
                                    var fromSpaceSplit = strArr[i].Split(' ');
                                    for (int j = 0; j < fromSpaceSplit.Length; j++)
                                    {
                                        string value = fromSpaceSplit[j];
                                        if (mainWindowViewModel.DynamicQueryParameters.Any(j1 => j1.ParameterID.Equals(value.TrimStart('@'), StringComparison.InvariantCultureIgnoreCase)))
                                        {
                                            var parameter = new DashboardParameter();
                                            parameter = mainWindowViewModel.DynamicQueryParameters.Find(j1 => j1.ParameterID.Equals(value.TrimStart('@'), StringComparison.InvariantCultureIgnoreCase));
                                            s = parameter.DefaultValue;
                                            IsParameter[Index] = true;
                                            parameterNames[Index] = parameter.ParameterName;
                                            dashboardParameterId[Index] = parameter.ParameterID;
                                        }
                                    }
                                    parameterValues[Index] = s;
                                    Index++;
                                }
                                // Runs the column query built from the original text so
                                // tableColumnInfo describes the procedure's result columns.
                                tableColumnInfo = schemaProvider.ExecuteQuery(GenerateColumnQuery(queryString));

                                //Source SP parameter details
                                var strQuery = new DataTable();
                                DataTable getDefaultParameterDatatable = new DataTable();
                                var paraName = new List<string>();
                                var paraName1 = new List<string>();
                                // The full, possibly schema-qualified name is used to list the
                                // parameters; the bare name is used to read their declared
                                // defaults.
                                strQuery = schemaProvider.GetSPParameters(procedureName);
                                getDefaultParameterDatatable = schemaProvider.GetSPDefaultParameter(internalSPName);
                                if (getDefaultParameterDatatable != null && getDefaultParameterDatatable.Rows.Count > 0)
                                {
                                    // paraName holds the names of parameters that declare defaults
                                    // and paraName1 their default text with quotes trimmed; the
                                    // last row also has carriage returns and line feeds trimmed.
                                    foreach (DataRow parameterRow in getDefaultParameterDatatable.Rows)
                                    {
                                        char[] spChars = { '\'', '\r', '\n' };
                                        paraName.Add(parameterRow.ItemArray[0].ToString());
                                        paraName1.Add(getDefaultParameterDatatable.Rows.IndexOf(parameterRow) == getDefaultParameterDatatable.Rows.Count - 1 ? parameterRow.ItemArray[1].ToString().Trim(spChars) : parameterRow.ItemArray[1].ToString().Trim('\''));
                                    }
                                }
                                // Takes each "@name =" match and drops the trailing '=', so "@Year
                                // = 2020, @Region = 'West'" gives ["@Year", "@Region"]; a name's
                                // position in this list is the index into the value arrays filled
                                // above.
                                var select = Regex.Matches(updateQuery, @"\@.*?\=").Cast<Match>().Select(i => i.Groups[0].Value.Trim().Substring(0, i.Groups[0].Value.Length - 1).Trim()).ToList();
                                // A new parameter window is created on every execution and its
                                // ParameterAdded event is wired to this view model.
                                ParameterWindow = new ExecuteStoredProcedureParameterWindow();
                                ParameterWindow.ViewModel.ParameterAdded += ViewModel_ParameterAdded;
                                int count = 0;
                                // Builds one QueryParameters per procedure parameter. A value
                                // written as NULL (any case) becomes empty text with PassNullValue
                                // set. HasDefaultValue is true only when the procedure declares a
                                // default and the query does not assign that parameter.
                                foreach (DataRow row in strQuery.Rows)
                                {
                                    bool parameterdata = select.Any(i => (i == row.ItemArray[0].ToString()));
                                    ParameterWindow.ViewModel.Parameters.Add(new QueryParameters
                                    {
                                        DataType = string.IsNullOrEmpty(row.Field<string>("DataType")) ? "object" : row.Field<string>("DataType"),
                                        Name = row.Field<string>("ParameterName"),
                                        MaxLength = row.Field<short>("Length"),
                                        Value = parameterdata ? (parameterValues[select.IndexOf(row.ItemArray[0].ToString())].Equals("NULL", StringComparison.OrdinalIgnoreCase)) ? string.Empty : parameterValues[select.IndexOf(row.ItemArray[0].ToString())] : null,
                                        ParameterValue = parameterdata ? (!string.IsNullOrEmpty(parameterNames[select.IndexOf(row.ItemArray[0].ToString())]) ? parameterNames[select.IndexOf(row.ItemArray[0].ToString())] : (parameterValues[select.IndexOf(row.ItemArray[0].ToString())].Equals("NULL", StringComparison.OrdinalIgnoreCase)) ? string.Empty : parameterValues[select.IndexOf(row.ItemArray[0].ToString())]) : null,
                                        IsDashboardParameter = parameterdata ? IsParameter[select.IndexOf(row.ItemArray[0].ToString())] : false,
                                        SelectedParameter = parameterdata ? parameterNames[select.IndexOf(row.ItemArray[0].ToString())] : null,
                                        DashboardParameter = parameterdata ? dashboardParameterId[select.IndexOf(row.ItemArray[0].ToString())] : null,
                                        HasOutputParameter = row.Field<bool>("IsOutputParameter"),
                                        HasDefaultValue = paraName.Any(i => (i == row.ItemArray[0].ToString())) && (select.Count == 0 || (select.All(i => i != row.ItemArray[0].ToString()))) ? true : false,
                                        IsDefaultValue = paraName.Any(i => (i == row.ItemArray[0].ToString())) ? true : false,
                                        DefaultValue = paraName.Any(i => (i == row.ItemArray[0].ToString())) ? paraName1[paraName.IndexOf(row.ItemArray[0].ToString())] : string.Empty,
                                        ParameterType = new ObservableCollection<string>() { ResourceWrapper.NullValueFormatCustom, ResourceWrapper.StoredProcedureParameterTypeValue, ResourceWrapper.ImageToolBarModeDefault, ResourceWrapper.NullValueFormatNull },
                                        PassNullValue = (parameterdata && (parameterValues[select.IndexOf(row.ItemArray[0].ToString())].Equals("NULL", StringComparison.OrdinalIgnoreCase))) || (paraName.Any(i => (i == row.ItemArray[0].ToString())) && (paraName1[paraName.IndexOf(row.ItemArray[0].ToString())].Equals("NULL", StringComparison.OrdinalIgnoreCase))) ? true : false
                                    });
                                    count++;
                                }
                                Parameters = ParameterWindow.ViewModel.Parameters;
                                foreach (QueryParameters parameter in Parameters)
                                {
                                    // The Default choice stays in the option list only for
                                    // parameters that declare a default.
                                    if (!parameter.IsDefaultValue)
                                        parameter.ParameterType.Remove(ResourceWrapper.ImageToolBarModeDefault);
                                    // Priority: declared default plus NULL gives Null, then
                                    // declared default, then NULL, then dashboard parameter value,
                                    // and otherwise Custom; the index is then looked up in the
                                    // possibly shortened option list.
                                    parameter.SelectedValueType = parameter.HasDefaultValue && parameter.PassNullValue ? ResourceWrapper.NullValueFormatNull : parameter.HasDefaultValue ? ResourceWrapper.ImageToolBarModeDefault : parameter.PassNullValue ? ResourceWrapper.NullValueFormatNull : parameter.IsDashboardParameter ? ResourceWrapper.StoredProcedureParameterTypeValue : ResourceWrapper.NullValueFormatCustom;
                                    parameter.SelectedParameterIndex = parameter.ParameterType.IndexOf(parameter.SelectedValueType);
                                }
                                // Both counts are zero only for a procedure with no parameters; it
                                // gets its temporary table and schema view at once and returns,
                                // skipping the reset steps below.
                                if (Parameters.Count == 0 && Parameters.Count == strQuery.Rows.Count)
                                {
                                    CreateSQLTemporaryTable(procedureName, StoredProcCaption, Parameters);
                                    AddTableSchemaView(0, 100, 100);
                                    OnSchemaInfoCollectionChanged();
                                    CompleteDataDesignFinish(false);
                                    return;
                                }
                                // For procedures with parameters the temporary table is created
                                // from the collected values and execution carries on to the shared
                                // reset steps.
                                CreateSQLTemporaryTable(procedureName, StoredProcCaption, Parameters);
                            }
                            else
                            {
                                // Parameters left over from an earlier stored-procedure run are
                                // cleared before switching the engine to query mode.
                                if (ConnectionOption == ConnectionOption.ExecuteSP)
                                    DataEngine.Parameters.Clear();
                                schemaProvider.DashboardParameters = new List<DashboardParameter>();
                                DataEngine.ConnectionOption = ConnectionOption.QueryMode;
                                AddDashboardParametersToSchemaProvider(schemaProvider);
                                foreach (QueryParameters parameter in QueryParameters)
                                {
                                    // Each query parameter is copied field by field into the
                                    // provider, so the provider gets its own parameter objects
                                    // rather than the view model's.
                                    schemaProvider.QueryParameters.Add(new QueryParameters() { Name = parameter.Name, DataType = parameter.DataType, MaxLength = parameter.MaxLength, Value = parameter.Value, HasDefaultValue = parameter.HasDefaultValue, DefaultValue = parameter.DefaultValue, PassNullValue = parameter.PassNullValue, IsDefaultValue = parameter.IsDefaultValue, ParameterType = parameter.ParameterType, SelectedParameter = parameter.SelectedParameter, SelectedParameterIndex = parameter.SelectedParameterIndex, SelectedValueType = parameter.SelectedValueType, DateTime = parameter.DateTime });

                                }
                                tableColumnInfo = schemaProvider.ExecuteQuery(GenerateColumnQuery(queryString));
                                // Invariant culture keeps number and date parsing of the result
                                // independent of the machine's regional settings.
                                tableColumnInfo.Locale = CultureInfo.InvariantCulture;
                            }
                        }
                    }
                    else if (OdbcDbmsServerType == OdbcDbmsType.Exasol || OdbcDbmsServerType == OdbcDbmsType.PostgreSQL || OdbcDbmsServerType == OdbcDbmsType.OpenEdge)
                    {
                        // An existing DbConnection is reused; a new ODBC connection is created
                        // only when none is set.
                        if (DbConnection == null)
                        {
                            DbConnection = new OdbcConnection(ConnectionString);
                        }
                        schemaProvider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);
                        DataEngine.InternalConnectionString = ConnectionString;
                        schemaProvider.QueryParameters.Clear();
                        AddDashboardParametersToSchemaProvider(schemaProvider);
                        foreach (QueryParameters parameter in QueryParameters)
                        {
                            // This path copies only the type, name, selected parameter and date
                            // values of each query parameter.
                            schemaProvider.QueryParameters.Add(new QueryParameters() { DataType = parameter.DataType, Name = parameter.Name, SelectedParameter = parameter.SelectedParameter, DateTime = parameter.DateTime });
                        }
                        tableColumnInfo = schemaProvider.ExecuteQuery(GenerateColumnQuery(queryString));
                        tableColumnInfo.Locale = CultureInfo.InvariantCulture;
                    }
                    //reset the colum schema informations 
                    if (DataEngine.InitialFilterList != null)
                    {
                        DataEngine.InitialFilterList.Clear();
                    }
                    if (InitialFilterList != null)
                    {
                        InitialFilterList.Clear();
                    }
                    if (DataEngine.TableRelations != null)
                        DataEngine.TableRelations.Clear();

                    // HasAnyTable is only ever set to true here, never back to false.
                    if (tableColumnInfo.Columns.Count > 0)
                        HasAnyTable = true;
                    // IsQueryChanged is true only when a previous QueryText exists and differs; on
                    // a first run, when QueryText is null, it stays false.
                    if (!string.IsNullOrEmpty(queryString) && DataEngine.QueryText != null && !DataEngine.QueryText.Equals(queryString))
                    {
                        IsQueryChanged = true;
                    }
                    else
                    {
                        IsQueryChanged = false;
                    }
                    DataEngine.QueryText = queryString;
                    DataEngine.IsQueryMode = true;
                    // The stored-procedure path already produced its table through
                    // CreateSQLTemporaryTable, so only query mode builds the query table view
                    // here.
                    if(ConnectionOption != ConnectionOption.ExecuteSP)
                        SetQueryTableView(queryString, true, DataSourceName, tableColumnInfo);

                    if (tableColumnInfo != null && TableSchemaViews.Count > 0 && ConnectionType != ConnectionProviderType.ExcelQuery)
                    {
                        // Count totals the schema items across all table views and CompareCount
                        // counts result columns whose caption matches one of them.
                        int Count = 0, CompareCount = 0;
                        TableSchemaViews.ForEach(j =>
                        {
                            Count += j.SelectedTable.SchemaInfoCollection.Count;
                            foreach (DataColumn column in tableColumnInfo.Columns)
                            {
                                if (j.SelectedTable.SchemaInfoCollection.Any(k => k.Caption.Equals(column.Caption)))
                                    CompareCount++;
                            }
                        });
                        // Integer division: with 10 existing items and 4 matches, 5 > 4 triggers
                        // the warning; with 5 matches only report information is reset.
                        if ((Count / 2) > CompareCount)
                        {
                            if (iAlertBoxService.Show(ResourceWrapper.DataSourceChangeDesignViewWarningMessage + " " + ResourceWrapper.DataSourceRemoveColumnDoYouWantToContinue, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                            {
                                // Declining keeps query mode and returns before IsQueryExecuted
                                // and the schema-changed notification are updated.
                                IsQueryMode = true;
                                return;
                            }
                            Reset();
                        }
                        else
                        {
                            ResetReportInformation();
                        }
                    }
                    if (DataEngine.MultiDataSourceJoinRelations != null && DataEngine.MultiDataSourceJoinRelations.Count > 0)
                    {
                        // Blending relations that reference this data source on either side are
                        // removed because they point at the old columns, then widgets are
                        // refreshed.
                        DataEngine.MultiDataSourceJoinRelations.RemoveAll(i => i.LeftDataSource == DataEngine.DataSourceName || i.RightDataSource == DataEngine.DataSourceName);
                        MainWindow.RefreshWidgetsForDataBlendingRelationshipUpdate();
                    }

                    IsQueryExecuted = true;
                    HasRelatedTable = false;
                    IsEditedInitialFilter = false;
                    IsStoredProcedureModified = false;
                    OnSchemaInfoCollectionChanged();

                    // The success alert is suppressed when the run comes from a parameter update.
                    if (!isFromParameterUpadate)
                        AlertBox.Show(ResourceWrapper.QueryExecuteSuccessMessage);
                }
                catch (AggregateException ex)
                {
                    // An AggregateException that wraps exactly one inner exception is reported
                    // through that inner exception so the message is meaningful.
                    DisplayQueryExecutionError(queryString,
                        (ex.InnerException != null && ex.InnerExceptions.Count == 1) ? ex.InnerException : ex);
                }
                catch (Exception ex)
                {
                    DisplayQueryExecutionError(queryString, ex);
                } 
            }
        }

        /// <summary>
        /// Resets the preview, shows an error alert and either runs ExecuteQuery again or writes
        /// the exception log, depending on the user's choice.
        /// </summary>
        private void DisplayQueryExecutionError(string query, Exception ex)
        {
            var errorMessage = ex.Message;
            // A hidden preview is made visible with its loading overlay before the grid is
            // emptied.
            if (ShowDataPreview == Visibility.Collapsed)
            {
                ShowDataPreview = Visibility.Visible;
                ShowLoadingOverlay = Visibility.Visible;
                DataPreviewViewModel.ShowNoRecordMessage = Visibility.Visible;
                DataPreviewViewModel.WaitingText = string.Empty;
            }
            DataPreviewViewModel.FilteredDataSource = null;
            DataPreviewViewModel.DataSource = null;
            DataPreviewViewModel.GridColumns.Clear();
            // This exact SQL message, for a query that still contains an @{{:Name}} dashboard
            // placeholder, gets an invalid-parameter alert and returns without offering a retry or
            // writing the log.
            if (ex.Message.Equals("Incorrect syntax near ','.") && !string.IsNullOrEmpty(query))
            {
                if (DashboardParameters?.Count > 0 && DashboardParameters.Any(i => Regex.IsMatch(query,
                        "@{{:" + i.ParameterName + "}}", RegexOptions.IgnoreCase)))
                {
                    AlertBox.Show(ResourceWrapper.InvalidParameter, ResourceWrapper.AlertBoxError,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            // Choosing OK runs ExecuteQuery again; it does not read its argument, so the same
            // stored query runs, and this can repeat as long as the user keeps choosing OK. Cancel
            // writes the exception log instead.
            AlertBox.IsRetry = true;
            if (iAlertBoxService.Show(GetExceptionString(query, errorMessage), ResourceWrapper.AlertBoxError,
                MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK) == MessageBoxResult.OK)
            {
                ExecuteQuery(null);
            }
            else
            {
                ExceptionLog.WriteExceptionLog(ex, query);
            }
        }
    }
}
