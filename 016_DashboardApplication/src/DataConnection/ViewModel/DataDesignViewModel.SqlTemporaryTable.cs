/*
 * Runs a SQL Server stored procedure into a session temporary table and then shows its result set
 * as a table on the data design canvas. It also manages table and column captions and table
 * relations when tables are removed. ViewModel_ParameterAdded reacts when the parameter window
 * confirms its values and calls CreateSQLTemporaryTable. That method opens DbConnection, has
 * DataEngine run the procedure into a time-stamped temporary table, and reads the table back
 * through FillStoredProcedureResult on the same connection. It then clears TableSchemaViews and
 * sets ClonedSchema, and the handler uses both to place a single new table view and close
 * ParameterWindow.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    #region USING DIRECTIVES
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Data.Odbc;
    using System.Data.SqlClient;
    using System.Diagnostics.CodeAnalysis;
    using System.Dynamic;
    using System.Globalization;
    using System.Linq;
    using System.Net.Http;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.DesignerLogManager;
    using DashboardApplication.Model.DashboardCommandManager;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.DataSources;
    #endregion

    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region PUBLIC METHODS

        /// <summary>
        /// Started event handling, when parameter window closed and parent window must be closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ViewModel_ParameterAdded(object sender, EventArgs e)
        {
            // The key is the bracketed procedure name passed to DataEngine. For a grandparent
            // schema node "dbo" and a caption "GetSales" it becomes "[dbo].[GetSales]".
            string key = string.Empty;
            string storedProcCaption = string.Empty;
            if (Data != null && (Data as SchemaInfo).Parent.Parent.ColumnName != null)
            {
                storedProcCaption = (Data as SchemaInfo).Caption;
                this.StoredProcCaption = storedProcCaption;
                key = "[" + (Data as SchemaInfo).Parent.Parent.ColumnName + "]" + "." + "[" + storedProcCaption + "]";
            }
            else if (this.StoreProcParameterInfo != null)
            {
                key = this.StoreProcParameterInfo.StoredProcedureName;
                this.StoredProcCaption = this.StoreProcParameterInfo.StoredProcedureCaption;
                storedProcCaption = this.StoreProcParameterInfo.StoredProcedureCaption;
            }

            var position = new Point();
            // The sender must be the ExecuteParameterViewModel that raised the event; its
            // Parameters are the values the user entered.
            ObservableCollection<QueryParameters> queryParams = (sender as DashboardApplication.DataConnection.ViewModel.ExecuteParameterViewModel).Parameters;

            // With no parameters, the handler returns before anything runs and ParameterWindow
            // stays open.
            if (queryParams.Count == 0)
            {
                return;
            }

            // The table is placed at the drop point relative to the canvas. Without a drag it goes
            // at the first saved table position of this data source, and otherwise at (0, 0).
            if (this.DragEventArgs != null)
            {
                position = (this.DragEventArgs as DragEventArgs).GetPosition((this.DragEventArgs as DragEventArgs).Source as ScrollableCanvas);
            }
            else if (!(DataSourceWizardViewModel.RdbDictionary[this.DataSourceName].TablePositions.Count == 0))
            {
                position.X = DataSourceWizardViewModel.RdbDictionary[this.DataSourceName].TablePositions[0].Left;
                position.Y = DataSourceWizardViewModel.RdbDictionary[this.DataSourceName].TablePositions[0].Top;
            }

            // A non-empty return is an error message, so the handler stops and the parameter
            // window stays open for correction.
            if (!string.IsNullOrEmpty(this.CreateSQLTemporaryTable(key, storedProcCaption, queryParams)))
            {
                return;
            }

            // A successful CreateSQLTemporaryTable has just cleared TableSchemaViews and set
            // ClonedSchema to the new result schema, so the view is added at index 0 unless one
            // with that key is already present.
            if (!TableSchemaViews.Any(i => i.SelectedTable.Key == this.ClonedSchema.Key) && this.mainWindowViewModel.IsTableUpdated)
            {
                AddTableSchemaView(0, position.X, position.Y);
            }

            this.OnSchemaInfoCollectionChanged();
            this.mainWindowViewModel.IsTableUpdated = true;
            if (mainWindowViewModel.IsTableUpdated)
            {
                ParameterWindow.Close();
            }
        }

        /// <summary>
        /// Creates the SQL temporary table.
        /// </summary>
        /// <param name="StoreProcKey">The store proc key.</param>
        /// <param name="StoreProcCaption">The store proc caption.</param>
        /// <param name="Parameters">The parameters.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        private string CreateSQLTemporaryTable(string StoreProcKey, string StoreProcCaption, ObservableCollection<QueryParameters> Parameters)
        {
            // Open Connection 
            if (this.ConnectionType == ConnectionProviderType.SqlServer)
            {
                // Only SQL Server, either direct or through ODBC, opens a new connection here. The
                // same DbConnection is later used to read the temporary table back.
                DbConnection = new SqlConnection(this.ConnectionString);
                DbConnection.Open();
            }
            else if (this.ConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.SQLServer)
            {
                DbConnection = new OdbcConnection(this.ConnectionString);
                DbConnection.Open();
            }


            // The timestamp has 17 digits down to the millisecond and makes each call's temporary
            // table name distinct. The '#' prefix makes it a session-local SQL Server temporary
            // table.
            this.timeStamp = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
            this.TemporaryTableName = "[#SyncfusionDashboardStoredProcTempTable" + this.timeStamp + "]";

            DataTable dataTable = new DataTable();
            ObservableCollection<QueryParameters> paramCollection = new ObservableCollection<QueryParameters>();

            // This record is what ViewModel_ParameterAdded falls back on when it is raised again
            // without a tree node.
            this.StoreProcParameterInfo = new ParameterInfo() { StoredProcedureName = StoreProcKey, StoredProcedureCaption = StoreProcCaption };
            foreach (var param in paramCollection)
            {
                this.StoreProcParameterInfo.ParameterCollection.Add(param);
            }

            #region Temporary Parameters
            // Dashboard parameters are rebuilt from the main window's dynamic query parameters
            // only when some entered parameter is bound to one. Otherwise the engine's existing
            // list is passed on unchanged.
            if (Parameters.Any(i => i.IsDashboardParameter))
            {
                this.DataEngine.DashboardParameters = new List<DashboardParameter>();
                foreach (var dashboardParameter in mainWindowViewModel.DynamicQueryParameters)
                {
                    this.DataEngine.DashboardParameters.Add(new DashboardParameter
                    {
                        ParameterID = dashboardParameter.ParameterID,
                        ParameterName = dashboardParameter.ParameterName,
                        DataType = dashboardParameter.DataType,
                        Mode = dashboardParameter.Mode,
                        CurrentUserDetail = dashboardParameter.CurrentUserDetail,
                        DefaultValue = dashboardParameter.DefaultValue,
                        IsCustomDateRange = dashboardParameter.IsCustomDateRange,
                        DefaultValueCollection = dashboardParameter.DefaultValueCollection,
                        IsEnableDateRange = dashboardParameter.IsEnableDateRange,
                        RangeStartDate = dashboardParameter.RangeStartDate,
                        RangeEndDate = dashboardParameter.RangeEndDate,
                        RelativeDateItems = dashboardParameter.RelativeDateItems,
                        SelectedRelativeDate = dashboardParameter.SelectedRelativeDate
                    });
                }
            }
            #endregion

            // IsTableUpdated stays false if SetStoredProcedure throws, because the catch returns
            // before it is set back to true.
            this.mainWindowViewModel.IsTableUpdated = false;
            try
            {
                this.DataEngine.SetStoredProcedure(Parameters, paramCollection, StoreProcKey, this.timeStamp, this.ConnectionString, this.ConnectionType, this.OdbcDbmsServerType, DbConnection, this.DataEngine.DashboardParameters);
            }
            catch (Exception ex)
            {
                // When both this specific HResult and the null-reference message text match, the
                // error is only logged with no alert. Every other failure is shown to the user and
                // then logged. Both paths return the message so the caller treats the call as
                // failed.
                if (ex.HResult == -2147467261 && ex.Message.Contains("Object reference not set to an instance of an object"))
                {
                    ExceptionLog.WriteExceptionLog(ex);
                    return ex.Message;
                }
                else
                {
                    iAlertBoxService.Show(ex.Message, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                    ExceptionLog.WriteExceptionLog(ex);
                    return ex.Message;
                }
            }

            this.mainWindowViewModel.IsTableUpdated = true;

            // The collection handed to SetStoredProcedure above becomes the view model's current
            // parameter list.
            this.QueryParameters = paramCollection;

            // Each old engine value is compared with each new value. The return inside the inner
            // callback only leaves that callback, so a later comparison can overwrite the flag
            // again. With no previous parameters and at least one new parameter, the procedure
            // always counts as modified.
            if (this.DataEngine.Parameters.Count > 0)
            {
                this.DataEngine.Parameters.ForEach(oldParam =>
                {
                    this.QueryParameters.ForEach(newParam =>
                    {
                        if (!string.IsNullOrEmpty(newParam.Value) && newParam.Value.Equals(oldParam.Value))
                        {
                            this.IsStoredProcedureModified = false;
                            return;
                        }

                        this.IsStoredProcedureModified = true;
                    });
                });
            }
            else if (this.DataEngine.Parameters.Count == 0 && this.QueryParameters.Count > 0)
            {
                this.IsStoredProcedureModified = true;
            }

            // Each parameter is copied into a new QueryParameters object, so the engine's list
            // does not hold the same instances as QueryParameters.
            this.DataEngine.Parameters = new ObservableCollection<QueryParameters>();

            foreach (var param in this.QueryParameters)
            {
                this.DataEngine.Parameters.Add(new QueryParameters { Name = param.Name, Value = param.Value, MaxLength = param.MaxLength, DataType = param.DataType, ParameterValue = param.ParameterValue, SelectedParameter = param.SelectedParameter, IsDashboardParameter = param.IsDashboardParameter, DashboardParameter = param.DashboardParameter, CurrentUserValue = param.CurrentUserValue, HasDefaultValue = param.HasDefaultValue, DefaultValue = param.DefaultValue, PassNullValue = param.PassNullValue, IsDefaultValue = param.IsDefaultValue, ParameterType = param.ParameterType, SelectedParameterIndex = param.SelectedParameterIndex, SelectedValueType = param.SelectedValueType, DateTime = param.DateTime });
            }


            if (!this.mainWindowViewModel.IsTableUpdated)
            {
                // Error occurred with stored procedure execution or parameters set. So, Need to return.
                return string.Empty;
            }

            // The query reads the table named with the same timestamp as TemporaryTableName.
            string selectQuery = "SELECT *FROM [#SyncfusionDashboardStoredProcTempTable" + this.timeStamp + "]";
            try
            {
                // Fill the result values of the stored procedure from the temporary table
                this.FillStoredProcedureResult(selectQuery, dataTable);
            }
            catch (SqlException sqlex)
            {
                // On a SqlException or OdbcException, OK runs the procedure again with a fresh,
                // empty parameter collection and then reads again. Exceptions from that retry are
                // not caught here. Cancel only logs the error, and the method continues with
                // whatever dataTable holds.
                AlertBox.IsRetry = true;
                if (iAlertBoxService.Show(sqlex.Message, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.OK)
                {
                    ObservableCollection<QueryParameters> queryParams = new ObservableCollection<QueryParameters>();
                    this.DataEngine.SetStoredProcedure(Parameters, queryParams, StoreProcKey, this.timeStamp, this.ConnectionString, this.ConnectionType, this.OdbcDbmsServerType, DbConnection, this.DataEngine.DashboardParameters);
                    this.FillStoredProcedureResult(selectQuery, dataTable);
                }
                else
                {
                    ExceptionLog.WriteExceptionLog(sqlex);
                }
            }
            catch (OdbcException odbcex)
            {
                AlertBox.IsRetry = true;
                if (iAlertBoxService.Show(odbcex.Message, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.OK)
                {
                    ObservableCollection<QueryParameters> queryParams = new ObservableCollection<QueryParameters>();
                    this.DataEngine.SetStoredProcedure(Parameters, queryParams, StoreProcKey, this.timeStamp, this.ConnectionString, this.ConnectionType, this.OdbcDbmsServerType, DbConnection, this.DataEngine.DashboardParameters);
                    this.FillStoredProcedureResult(selectQuery, dataTable);
                }
                else
                {
                    ExceptionLog.WriteExceptionLog(odbcex);
                }
            }
            catch (InvalidOperationException invalidEx)
            {
                // Unlike the two branches above, this retry passes the existing paramCollection
                // rather than a new one.
                AlertBox.IsRetry = true;
                if (iAlertBoxService.Show(invalidEx.Message, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.OK)
                {
                    this.DataEngine.SetStoredProcedure(Parameters, paramCollection, StoreProcKey, this.timeStamp, this.ConnectionString, this.ConnectionType, this.OdbcDbmsServerType, DbConnection, this.DataEngine.DashboardParameters);
                    this.FillStoredProcedureResult(selectQuery, dataTable);
                }
                else
                {
                    ExceptionLog.WriteExceptionLog(invalidEx);
                }
            }

            // These values record on both the view model and the engine that the data now comes
            // from a stored procedure through this temporary table.
            this.ConnectionOption = ConnectionOption.SqlProcedure;
            this.DataEngine.ConnectionOption = ConnectionOption.SqlProcedure;
            this.DataEngine.StoredProcedureName = StoreProcKey;
            this.DataEngine.StoredProcedureCaption = StoreProcCaption;
            this.DataEngine.TemporaryTableName = this.TemporaryTableName;

            // Using the invariant locale keeps the result table's formatting the same whatever the
            // user's culture is. SetQueryTableView builds the schema from dataTable under the data
            // source name.
            dataTable.Locale = CultureInfo.InvariantCulture;
            this.SetQueryTableView(string.Empty, false, this.DataSourceName, dataTable);

            // ClonedSchema becomes the first schema produced, and ViewModel_ParameterAdded
            // compares view keys against it.
            this.ClonedSchema = this.SchemaInfoCollectionDetails.FirstOrDefault();

            // Clearing the views lets the caller add one fresh view for the procedure result. An
            // empty return means success.
            TableSchemaViews.Clear();

            return string.Empty;
        }

        /// <summary>
        /// Fills the data table from the temporary table on the open connection.
        /// </summary>
        /// <param name="selectQuery">The select query.</param>
        /// <param name="dataTable">The data table.</param>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        private void FillStoredProcedureResult(string selectQuery, DataTable dataTable)
        {
            // A '#' temporary table is visible only to the session that created it, so the query
            // must run on the DbConnection opened in CreateSQLTemporaryTable. For any other
            // connection type nothing is filled.
            if (this.ConnectionType == ConnectionProviderType.SqlServer)
            {
                using (var command = new SqlCommand(selectQuery, this.DbConnection as SqlConnection))
                using (var sqlDataAdapter = new SqlDataAdapter(command))
                {
                    sqlDataAdapter.Fill(dataTable);
                }
            }
            else if (this.ConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.SQLServer)
            {
                using (var command = new OdbcCommand(selectQuery, this.DbConnection as OdbcConnection))
                using (var odbcDataAdapter = new OdbcDataAdapter(command))
                {
                    odbcDataAdapter.Fill(dataTable);
                }
            }
        }

        /// <summary>
        /// Gets the SQL data type of the given type name.
        /// </summary>
        /// <param name="DataType">The type name.</param>
        /// <returns>The SQL data type.</returns>
        private static string GetSqlDataType(string DataType)
        {
            // Matching is case-sensitive. For example, "Int64" maps to "INTEGER", while "Decimal"
            // or "boolean" fall through to "VARCHAR(450)".
            switch (DataType)
            {
                case "Boolean":
                    return "BIT";
                case "DateTime":
                    return "DATETIME";
                case "date":
                    return "DATE";
                case "Double":
                case "float":
                    return "FLOAT";
                case "int":
                case "Int32":
                case "Long":
                case "Integer":
                case "Int64":
                case "Int16":
                    return "INTEGER";
                case "string":
                default:
                    return "VARCHAR(450)";
            }
        }

        /// <summary>
        /// Gets the schema info collection.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="draggedData">The dragged data.</param>
        /// <returns></returns>
        public static SchemaInfo GetSchemaInfoCollection(System.Data.DataTable result, SchemaInfo draggedData)
        {
            // The table node copies the dragged item's names and key and is marked selected.
            SchemaInfo schemaInfo = new SchemaInfo
            {
                ColumnName = draggedData.ColumnName,
                UniqueColumnName = draggedData.UniqueColumnName,
                Caption = draggedData.Caption,
                Key = draggedData.Key,
                TreeNodeType = NodeType.Table,
                IsSelected = true,
            };

            // One selected column child is added for each result column, in column order. For
            // table unique name "T" and column "A,B", the unique name becomes "T_A" followed by
            // the '\x0089' character in place of the comma and then "B". The column's data type is
            // the managed type name that SqlDataType reports for the column's CLR type.
            foreach (DataColumn dataColumn in result.Columns)
            {
                schemaInfo.SchemaInfoCollection.Add(new SchemaInfo()
                {
                    ColumnName = dataColumn.ColumnName,
                    UniqueColumnName = HideComma((schemaInfo.UniqueColumnName + "_" + dataColumn.ColumnName).Trim()),
                    Caption = dataColumn.ColumnName,
                    TreeNodeType = NodeType.Column,
                    Key = dataColumn.ColumnName,
                    ActualDataType = dataColumn.DataType.Name,
                    DataType = SqlDataType.GetManagedType(dataColumn.DataType.Name).Name,
                    DefaultDataType = SqlDataType.GetManagedType(dataColumn.DataType.Name).Name,
                    Parent = schemaInfo,
                    ColumnDetails = dataColumn.ColumnName + " (" + dataColumn.DataType.Name + ") ",
                    IsSelected = true
                });
            }

            return schemaInfo;
        }

        /// <summary>
        /// Replaces the commas in the name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private static string HideComma(string name)
        {
            // Replace comma with some special character type which is not allowed while adding of data source table.
            return string.IsNullOrWhiteSpace(name) ? name : name.Replace(",", '\x0089'.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Sets unique captions for the selected tables and their columns.
        /// </summary>
        internal void SetDefaultUniqueCaption()
        {
            // The caption lists collect across all selected tables, so a column is renamed if any
            // earlier column in this table or a previous table has the same caption, ignoring
            // case.
            List<string> columnCaption = new List<string>();
            List<string> tableCaption = new List<string>();
            foreach (SchemaInfo schemaInfo in this._selectedTables)
            {
                string tempUniqueTableName = schemaInfo.Caption;
                // On a clash, the table caption gets its grandparent node's name. Two "Orders"
                // tables under "sales" and "hr" become "Orders" and "Orders (hr)", or "Orders_hr"
                // for the Pervasive ANSI driver outside extract mode. Without a grandparent, the
                // unique column name is used. The new caption is not checked again against the
                // list.
                if (tableCaption.Any(tablename => string.Equals(tablename, tempUniqueTableName, StringComparison.CurrentCultureIgnoreCase)))
                {
                    tempUniqueTableName = (schemaInfo.Parent != null) && (schemaInfo.Parent.Parent != null) ? this.ConnectionType == ConnectionProviderType.Ansi && this.odbcAnsiSqlHelper.QueryBuilder.GetOdbcAnsiDriverType() == OdbcAnsiDriverType.Pervasive && !this.IsExtractMode ? schemaInfo.ColumnName + "_" + schemaInfo.Parent.Parent.ColumnName : schemaInfo.ColumnName + " (" + schemaInfo.Parent.Parent.ColumnName + ")" : schemaInfo.UniqueColumnName;
                    schemaInfo.Caption = tempUniqueTableName;
                }

                foreach (var columnSchema in schemaInfo.SchemaInfoCollection)
                {
                    // A clashing column takes the table caption computed above. A second "Id" in
                    // table "Orders" becomes "Id (Orders)", or "Id_Orders" in the Pervasive case.
                    if (columnCaption.Any(caption => string.Equals(caption, columnSchema.Caption, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        columnSchema.Caption = this.ConnectionType == ConnectionProviderType.Ansi && this.odbcAnsiSqlHelper.QueryBuilder.GetOdbcAnsiDriverType() == OdbcAnsiDriverType.Pervasive && !this.IsExtractMode ? columnSchema.ColumnName + "_" + tempUniqueTableName : columnSchema.ColumnName + " (" + tempUniqueTableName + ")";
                    }

                    columnCaption.Add(columnSchema.Caption);
                }

                tableCaption.Add(tempUniqueTableName);
            }
        }

        /// <summary>
        /// Get the data type of string.
        /// </summary>
        /// <param name="col">Data type.</param>
        /// <returns>relevent Column type.</returns>
        internal static ColumnType GetColumnType(string col)
        {

            // Null counts as String. Names are matched exactly and case-sensitively, and the
            // numeric list is checked first.
            if (col == null)
            {
                return ColumnType.String;
            }

            string[] numeric = { "float", "Double", "Decimal", "Long", "int", "Int32", "Int64", "Int16", "smallint", "Short", "UInt16", "UInt64", "UInt32", "UInt64" };
            string[] text = { "String", "nvarchar", "varchar" };
            // Byte and byte-array type names are classed as Boolean here.
            string[] boolean = { "Byte", "Byte[]", "Boolean" };
            string[] dateTime = { "DateTime", "datetime", "DateTimeOffset", "date", "TimeSpan" };

            if (numeric.Any(i => i == col))
            {
                return ColumnType.Numeric;
            }

            if (text.Any(i => i == col))
            {
                return ColumnType.String;
            }

            if (boolean.Any(i => i == col))
            {
                return ColumnType.Boolean;
            }

            if (dateTime.Any(i => i == col))
            {
                return ColumnType.DateTime;
            }

            // Any name in none of the lists, such as "Guid", returns None.
            return ColumnType.None;
        }

        /// <summary>
        /// Occurs when table schema is removed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="EventArgs"/> instance containing the event data.</param>
        internal void TableSchemaView_TableSchemaRemoved(object sender, EventArgs args)
        {

            TableSchemaView inputTableSchemaView = sender as TableSchemaView;
            // These entries fill EventLogger's shared dictionary before the event is logged.
            EventLogger.ParameterDictionary.Add("Table Name", inputTableSchemaView.SelectedTable.TableName);
            EventLogger.ParameterDictionary.Add("Data source Name", inputTableSchemaView.SelectedTable.DataSourceName);
            EventLogger.ParameterDictionary.Add("Tree Node Type", inputTableSchemaView.SelectedTable.TreeNodeType.ToString());
            EventLogger.LogEvent("Table removed", EventLogger.Module.DataDesign);

            // Removing the first table resets the preview to 100 rows and turns off loading all
            // rows.
            var schemaIndex = TableSchemaViews.IndexOf(sender as TableSchemaView);
            if (schemaIndex == 0)
            {
                this.IsLoadAllRows = false;
                this.PreviewRowsCount = 100;
            }

            if (schemaIndex >= 0)
            {
                if (inputTableSchemaView != null)
                {
                    // Each column's selection in the removed view is copied back, matched by
                    // caption, onto the same-named table in OriginalSchemaCollection.
                    foreach (var schema in from i in this.OriginalSchemaCollection where i.ColumnName == inputTableSchemaView.SelectedTable.ColumnName select i)
                    {
                        foreach (var columnSelected in schema.SchemaInfoCollection)
                        {
                            foreach (var item in from i in inputTableSchemaView.SelectedTable.SchemaInfoCollection where i.Caption == columnSelected.Caption select i)
                            {
                                columnSelected.IsSelected = item.IsSelected;
                            }
                        }
                    }

                    // The command receives the view's index, its canvas position and a clone of
                    // the table. After it is registered, this.command is executed.
                    var removedTable = inputTableSchemaView.SelectedTable.Clone();
                    DashboardCommandManagerInformation.SetCommand(new DataTableChangedCommand(this, schemaIndex, inputTableSchemaView.SelectedTable, Canvas.GetLeft(TableSchemaViews[schemaIndex]), Canvas.GetTop(TableSchemaViews[schemaIndex]), false, true, removedTable as SchemaInfo));
                }

                this.command.Execute();
            }

            if (inputTableSchemaView != null)
            {
                // Listeners are told about the removed table whether or not it was found in
                // TableSchemaViews.
                this.OnItemRemoved(new SelectedTableEvents() { SchemaInfo = inputTableSchemaView.SelectedTable });
            }
        }

        /// <summary>
        /// To get the Child tables of the removed table.
        /// </summary>
        /// <param name="removedTableUniqueColumnName">Unique schema name of the removed table.</param>
        /// <returns>List of related children</returns>
        public List<string> GetChildTables(string removedTableUniqueColumnName, List<string> relatedChildren)
        {
            // Once one relation row matches, isColumnsDetected stays true, so every later row is
            // examined as well. Row 0 matches on either side, and other rows match only on their
            // right table.
            bool isColumnsDetected = false;
            //Need to get the parent table of the removed table.
            for (int relationRow = 0; relationRow < DataEngine.TableRelations.Count; relationRow++)
            {
                bool isColumnAvailable = false;
                if (isColumnsDetected || (relationRow == 0 && this.DataEngine.TableRelations[relationRow].LeftTableUniqueColumnName == removedTableUniqueColumnName) ||
                    this.DataEngine.TableRelations[relationRow].RightTableUniqueColumnName == removedTableUniqueColumnName)
                {
                    isColumnsDetected = true;
                    foreach (var relationShip in this.DataEngine.TableRelations[relationRow].RelationshipConditions)
                    {
                        // isColumnAvailable is set when a condition involves neither of its
                        // columns among the removed table's columns. A table name is added only if
                        // every condition of the row involves the removed table's columns.
                        if (!this.SchemaInfoCollectionDetails.FirstOrDefault(m => m.IsExpression == false && m.UniqueColumnName == removedTableUniqueColumnName).SchemaInfoCollection.Any(k => k.UniqueColumnName == relationShip.RightUniqueColumnName || k.UniqueColumnName == relationShip.LeftUniqueColumnName))
                        {
                            isColumnAvailable = true;
                            break;
                        }
                    }

                    if (!isColumnAvailable)
                    {
                        // With relations [A-B, B-C] and A removed: row 0 matches on its left, its
                        // conditions use A's columns, and its left name, A, is added. Row 1 is
                        // examined but its conditions use no A column, so nothing more is added.
                        if (relationRow == 0 && this.DataEngine.TableRelations[relationRow].LeftTableUniqueColumnName == removedTableUniqueColumnName && !relatedChildren.Contains(this.DataEngine.TableRelations[relationRow].LeftTableUniqueColumnName))
                        {
                            relatedChildren.Add(this.DataEngine.TableRelations[relationRow].LeftTableUniqueColumnName);
                        }
                        else if (!relatedChildren.Contains(this.DataEngine.TableRelations[relationRow].RightTableUniqueColumnName))
                        {
                            relatedChildren.Add(this.DataEngine.TableRelations[relationRow].RightTableUniqueColumnName);
                        }
                    }
                }
            }

            // The caller's list is filled in place, skipping duplicates, and the same list is
            // returned.
            return relatedChildren;
        }

        /// <summary>
        /// To remove the relationship of the removed Table in the Relation table.
        /// </summary>
        /// <param name="removedTableUniqueColumnName">unique schema name of the removed table.</param>
        public void RemoveTableRelation(string removedTableUniqueColumnName)
        {
            // Index 0 is read without a count check, so the method expects at least one relation.
            // If the first relation starts at the removed table, that relation is dropped and
            // every remaining relation's left table becomes its former right table. With [A-B,
            // A-C] and A removed, this leaves [B-C].
            if (this.DataEngine.TableRelations[0].LeftTableUniqueColumnName == removedTableUniqueColumnName)
            {
                var leftUniqueColumnName = this.DataEngine.TableRelations[0].RightTableUniqueColumnName;
                this.DataEngine.TableRelations.RemoveAt(0);
                this.DataEngine.TableRelations.ForEach(k => k.LeftTableUniqueColumnName = leftUniqueColumnName);
            }

            // If the first relation now ends at the removed table, it is dropped and every
            // remaining left table becomes its left table.
            if (this.DataEngine.TableRelations.Count > 0 && this.DataEngine.TableRelations[0].RightTableUniqueColumnName == removedTableUniqueColumnName)
            {
                var rightUniqueColumnName = this.DataEngine.TableRelations[0].LeftTableUniqueColumnName;
                this.DataEngine.TableRelations.RemoveAt(0);
                this.DataEngine.TableRelations.ForEach(k => k.LeftTableUniqueColumnName = rightUniqueColumnName);
            }

            // Any other relation that ends at the removed table is dropped.
            this.DataEngine.TableRelations.RemoveAll(i => i.RightTableUniqueColumnName == removedTableUniqueColumnName);

            if (this.DataEngine.TableRelations.Count > 0)
            {
                for (int secondRow = 0; secondRow < this.DataEngine.TableRelations.Count; secondRow++)
                {
                    this.DataEngine.TableRelations.ForEach(relation =>
                    {
                        // Join conditions whose left or right column belongs to the removed table
                        // are dropped from each remaining relation.
                        relation.RelationshipConditions.RemoveAll(condition =>
                        {
                            return this.SchemaInfoCollectionDetails.FirstOrDefault(m => m.IsExpression == false && m.UniqueColumnName == removedTableUniqueColumnName).SchemaInfoCollection.Any(j => j.UniqueColumnName == condition.LeftUniqueColumnName || j.UniqueColumnName == condition.RightUniqueColumnName);
                        });
                    });
                }
            }
        }
        #endregion
    }
}
