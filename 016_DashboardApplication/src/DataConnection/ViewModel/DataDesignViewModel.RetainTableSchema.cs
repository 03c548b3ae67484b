/*
 * Restores the tables a user had saved on the data design canvas after the source schema has been
 * fetched again. Each saved table in _addedTableSchema is matched by Key against the fresh tree,
 * and the saved captions, selections, data types and flags are copied onto the live columns.
 * Access, Excel, CSV and Oracle sources rebuild their canvas views directly from the top-level
 * list. Other relational and Olap sources first fill the tree through ListSchemaObjects, which
 * uses LoadTableColumns for tables already on the canvas. A stored-procedure source instead hands
 * the procedure to the data engine and reads the result from a timestamped temporary table.
 * Finally, the saved tables take the merged column lists, SelectedTables and
 * SchemaInfoCollectionDetails are rebuilt in saved order, and the captured expression-field entry
 * is appended back.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Syncfusion.Dashboard.Base.Data;
    using DashboardApplication.CustomControls;
    using System.Collections.ObjectModel;
    using Syncfusion.Dashboard.Base.Engine;
    using DashboardApplication.Localization;
    using DashboardApplication.Commands;
    using System.Data.Common;
    using DashboardApplication.ViewModel;
    using System.Runtime.CompilerServices;
    using Syncfusion.Dashboard.Base.Serialization;
    using DashboardApplication.Views;
    using System.Windows;
    using System.Data.Odbc;
    using System.Data.SqlClient;
    using Microsoft.AnalysisServices.AdomdClient;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// ViewModel for Source - Data Design window
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Retain table schema view.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        private void RetainTableSchema(List<SchemaInfo> tableSchemaInfo)
        {
            // The expression-field entry is captured before the details list is cleared, so it can
            // be reattached as the last item at the end. It is null when no entry has that column
            // name.
            SchemaInfo expressionColumns = SchemaInfoCollectionDetails.Find(i => i.ColumnName == "Expression Fields");
            // Both lists are rebuilt from scratch below. Clearing them here means an empty saved
            // set leaves both empty when the method returns early.
            SchemaInfoCollectionDetails.Clear();
            SelectedTables.Clear();
            // Views built in the file-based branch are gathered here first and only added to
            // TableSchemaViews in one pass after all tables are processed.
            ObservableCollection<TableSchemaView> updatedtableSchemaView = new ObservableCollection<TableSchemaView>();
            // With no saved tables there is nothing to match. The early return leaves
            // SchemaInfoCollectionDetails and SelectedTables empty and SourceSchemaInformation
            // unchanged.
            if (this._addedTableSchema.Count == 0)
            {
                return;
            }

            // Saved entries flagged as expressions have no counterpart in the fetched schema, so
            // they are dropped before any matching by Key.
            _addedTableSchema.RemoveAll(item => item.IsExpression);
            // Access, Excel, CSV and Oracle sources match saved tables against the top-level list
            // as given and build one canvas view per match. They skip the folder listing used by
            // the other providers.
            if (ConnectionType == ConnectionProviderType.Access || ConnectionType == ConnectionProviderType.Excel || ConnectionType == ConnectionProviderType.CSV || ConnectionType == ConnectionProviderType.Oracle)
            {
                this._addedTableSchema.ForEach(addedschema =>
                {
                    // Each saved table is paired by Key with the source tables. A saved table with
                    // no match yields no view, and each match yields one view, details entry and
                    // selected table.
                    foreach (var sourceSchema in tableSchemaInfo.Where(item => addedschema.Key == item.Key))
                    {
                        SchemaInfo sch;
                        // When the unique names differ, a clone is used so the source node keeps
                        // its own identity. The clone takes the saved table's caption, unique name
                        // and key.
                        if (sourceSchema.UniqueColumnName != addedschema.UniqueColumnName)
                        {
                            sch = sourceSchema.Clone() as SchemaInfo;
                            sch.Caption = addedschema.Caption;
                            sch.UniqueColumnName = addedschema.UniqueColumnName;
                            sch.Key = addedschema.Key;
                            // A cloned column takes the saved column's caption, unique name, key
                            // and parent when the saved key equals the key GetKey builds from the
                            // provider settings, the clone's unique table name and the live column
                            // name. This relinks the columns to the clone's identity.
                            sch.SchemaInfoCollection.ForEach(k =>
                            {
                                addedschema.SchemaInfoCollection.ForEach(l =>
                                {
                                    if (l.Key == RelationalEngine.GetKey(this.ConnectionType, this.OdbcDbmsServerType, sch.UniqueColumnName, k.ColumnName, this.ConnectionString))
                                    {
                                        k.Caption = l.Caption;
                                        k.UniqueColumnName = l.UniqueColumnName;
                                        k.Key = l.Key;
                                        k.Parent = l.Parent;
                                    }
                                });
                            });
                        }
                        else
                        {
                            // With equal unique names the live node itself is used, so every
                            // change below is written into tableSchemaInfo directly.
                            sch = sourceSchema;
                        }

                        // The saved table is looked up again by the unique name sch now carries,
                        // and its columns are paired with the live columns by Key. Live columns
                        // with no saved match keep their fetched values.
                        this._addedTableSchema.FirstOrDefault(i => i.UniqueColumnName == sch.UniqueColumnName).SchemaInfoCollection.ForEach(schema =>
                        {
                            sch.SchemaInfoCollection.ForEach(j =>
                            {
                                if (schema.Key == j.Key)
                                {
                                    // A column earlier marked as removed from the source but
                                    // present again is reselected. Its removed flag is then
                                    // cleared on the saved copy and on the live column.
                                    if (schema.IsRemovedFromSource)
                                    {
                                        schema.IsSelected = true;
                                    }

                                    schema.IsRemovedFromSource = false;
                                    // Saved user settings win over freshly read ones: caption,
                                    // selection, the three data type fields and the changed flag.
                                    j.Caption = schema.Caption;
                                    j.IsSelected = schema.IsSelected;
                                    j.IsRemovedFromSource = false;
                                    j.DataType = schema.DataType;
                                    j.ActualDataType = schema.ActualDataType;
                                    j.DefaultDataType = schema.DefaultDataType;
                                    j.IsDataTypeChanged = schema.IsDataTypeChanged;
                                }
                            });
                        });

                        // TableSchemaViews is emptied on every match. The views built in this
                        // branch survive because they are held in updatedtableSchemaView until the
                        // end.
                        this.TableSchemaViews.Clear();
                        TableSchemaView tableSchemaView = new TableSchemaView { IsDipMode = IsDipMode };
                        if (this.ConnectionType == ConnectionProviderType.Olap)
                        {
                            tableSchemaView.CommandBindings.Add(new CommandBinding(DashboardCommands.SsasTableSchemaCheckboxCommand, tableSchemaView.SsasCheckbox_Click));
                        }

                        // The view's table-removed and column-edited events are routed to this
                        // view model's handlers.
                        tableSchemaView.TableSchemaRemoved += this.TableSchemaView_TableSchemaRemoved;
                        tableSchemaView.SchemaInfoEdited += this.TableSchemaView_SchemaInfoEdited;
                        tableSchemaView.SelectedTable = sch;
                        tableSchemaView.FieldListVisibility = Visibility.Visible;
                        // The first column becomes the selected column, so sch needs at least one
                        // column. On an empty List the indexer throws ArgumentOutOfRangeException.
                        this.SelectedColumn = sch.SchemaInfoCollection[0];
                        this.SelectedSchemaInfo = sch;
                        // The saved canvas position is found by unique table name in this data
                        // source's stored connection properties. The view is then placed at that
                        // Top and Left on the canvas.
                        var positions = DataSourceWizardViewModel.RdbDictionary[this.DataSourceName].TablePositions.FirstOrDefault(t => t.Name == sch.UniqueColumnName);
                        Canvas.SetTop(tableSchemaView, positions.Top);
                        Canvas.SetLeft(tableSchemaView, positions.Left);
                        tableSchemaView.ExpressionTable = null;
                        updatedtableSchemaView.Add(tableSchemaView);
                        this.SchemaInfoCollectionDetails.Add(sch);
                        this.SelectedTables.Add(sch);
                    }
                });

                // The change handler is detached while the rebuilt views are added, so it does not
                // run once per added view. It is reattached right after.
                this.TableSchemaViews.CollectionChanged -= this.TableSchemaViews_CollectionChanged;

                for (int i = 0; i < updatedtableSchemaView.Count; i++)
                {
                    this.TableSchemaViews.Add(updatedtableSchemaView[i]);
                }

                this.TableSchemaViews.CollectionChanged += this.TableSchemaViews_CollectionChanged;
            }
            else
            {
                // Outside query mode the tree folders are first filled with the live tables, views
                // and procedures, or cubes for Olap, so there is something to match against.
                if (!this.DataEngine.IsQueryMode)
                {
                    this.ListSchemaObjects(tableSchemaInfo);
                }

                List<SchemaInfo> tableViewInfo = new List<SchemaInfo>();
            
                // In query mode the top-level list itself is the candidate list. A schema node is
                // expanded when any saved table's parent has the unique name of one of that
                // schema's children.
                if (this.DataEngine.IsQueryMode)
                {
                    this.UpdateSchemaDefaultChild(tableSchemaInfo);
                    tableViewInfo = tableSchemaInfo;
                    tableViewInfo.ForEach(i =>
                    {
                        i.SchemaInfoCollection.ForEach(j =>
                        {
                            if (this._addedTableSchema.Any(k => k.Parent != null && k.Parent.UniqueColumnName == j.UniqueColumnName))
                            {
                                i.IsExpanded = true;
                            }
                        });
                    });
                }
                else
                {
                    if (ConnectionType != ConnectionProviderType.Olap)
                    {
                        // The relational tree runs schema, folder, object, so two SelectMany
                        // levels flatten it to the objects. Only tables, views and stored
                        // procedures are kept as match candidates.
                        tableViewInfo = tableSchemaInfo.SelectMany(item => item.SchemaInfoCollection, (item, tableView) => new { item, tableView })
                                .SelectMany(a => a.tableView.SchemaInfoCollection, (a, table) => new { a, table })
                                .Where(a => a.table.TreeNodeType == NodeType.Table || a.table.TreeNodeType == NodeType.View || a.table.TreeNodeType == NodeType.StoreProcedure)
                                .Select(a => a.table).ToList();
                    }
                    else
                    {
                        // Olap cubes sit directly under each schema, so one level of flattening
                        // suffices, and cubes are kept along with tables, views and procedures.
                        tableViewInfo = tableSchemaInfo.SelectMany(item => item.SchemaInfoCollection, (item, tableView) => new { item, tableView })
                                .Where(a => a.tableView.TreeNodeType == NodeType.Table || a.tableView.TreeNodeType == NodeType.Cube || a.tableView.TreeNodeType == NodeType.View || a.tableView.TreeNodeType == NodeType.StoreProcedure)
                                .Select(a => a.tableView).ToList();
                    }
                }

                // ConnectionOption.Query marks a stored-procedure source. The procedure is handed
                // to the data engine and its result is read back to build a single query view.
                if (DataEngine.ConnectionOption == ConnectionOption.Query)
                {
                    Point top = new Point();
                    // A UTC timestamp down to milliseconds makes the temporary table name distinct
                    // per run. The same timestamp is also passed to SetStoredProcedure and used in
                    // the SELECT below, so all three refer to one name.
                    this.timeStamp = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff", System.Globalization.CultureInfo.InvariantCulture);
                    this.TemporaryTableName = "[#SyncfusionDashboardStoredProcTempTable" + this.timeStamp + "]";
                    DataTable schemaTable = new DataTable();
                    // Connection properties and parameters come from the wizard's entry for this
                    // data source name.
                    this.RelationalConnectionProperties = DataSourceWizardViewModel.RdbDictionary[this.DataSourceName];
                    this.Parameters = this.RelationalConnectionProperties.DataEngine.Parameters;
                    // Outside query mode, the position of the first saved table is remembered so a
                    // replacement view can be placed at the same spot. The old views are then
                    // cleared.
                    if (!IsQueryMode)
                    {
                        top.X = this.RelationalConnectionProperties.TablePositions[0].Left;
                        top.Y = this.RelationalConnectionProperties.TablePositions[0].Top;
                        this.TableSchemaViews.Clear();
                    }

                    ObservableCollection<QueryParameters> newParameters = new ObservableCollection<QueryParameters>();
                    // The procedure name comes from Data when Data's key has the form
                    // [schema].[caption], built from its grandparent's column name and its
                    // caption. For example, grandparent "dbo" and caption "GetSales" give
                    // "[dbo].[GetSales]". Otherwise the previous name is kept, or null if there
                    // was none. The caption comes from Data whenever Data is set.
                    this.StoreProcParameterInfo = new ParameterInfo()
                    {
                        StoredProcedureName = this.Data != null && (this.Data as SchemaInfo).Key == "[" + (this.Data as SchemaInfo).Parent.Parent.ColumnName + "].[" + (this.Data as SchemaInfo).Caption + "]" ? "[" + (this.Data as SchemaInfo).Parent.Parent.ColumnName + "].[" + (this.Data as SchemaInfo).Caption + "]" : this.StoreProcParameterInfo == null ? null : this.StoreProcParameterInfo.StoredProcedureName,
                        StoredProcedureCaption = this.Data == null ? this.StoreProcParameterInfo == null ? null : this.StoreProcParameterInfo.StoredProcedureCaption : (this.Data as SchemaInfo).Caption
                    };

                    foreach (QueryParameters param in newParameters)
                    {
                        this.StoreProcParameterInfo.ParameterCollection.Add(param);
                    }

                    mainWindowViewModel.IsTableUpdated = false;
                    // The name passed here follows the same rule as StoredProcedureName above. The
                    // timestamp ties the engine's output to the temporary table read below.
                    this.DataEngine.SetStoredProcedure(this.Parameters, newParameters, this.Data != null && (this.Data as SchemaInfo).Key == "[" + (this.Data as SchemaInfo).Parent.Parent.ColumnName + "].[" + (this.Data as SchemaInfo).Caption + "]" ? "[" + (this.Data as SchemaInfo).Parent.Parent.ColumnName + "].[" + (this.Data as SchemaInfo).Caption + "]" : this.StoreProcParameterInfo == null ? null : this.StoreProcParameterInfo.StoredProcedureName, this.timeStamp, this.ConnectionString, this.ConnectionType, this.OdbcDbmsServerType, this.DbConnection, this.DataEngine.DashboardParameters);
                    mainWindowViewModel.IsTableUpdated = true;
                    if (!mainWindowViewModel.IsTableUpdated)
                    {
                        return;
                    }

                    // Only MSSQL and ODBC-over-Access connections fill schemaTable here. For any
                    // other provider the table stays empty before the query view is built.
                    string queryCommand = "SELECT *FROM [#SyncfusionDashboardStoredProcTempTable" + this.timeStamp + "]";
                    try
                    {
                        if (this.ConnectionType == ConnectionProviderType.MSSQL)
                        {
                            // A DataAdapter's Fill opens a closed connection and restores it
                            // afterwards, so DbConnection may be open or closed here. It must be
                            // of the cast type, otherwise the cast yields null.
                            using (SqlCommand command = new SqlCommand(queryCommand, this.DbConnection as SqlConnection))
                            {
                                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                {
                                    adapter.Fill(schemaTable);
                                }
                            }
                        }
                        else if (this.ConnectionType == ConnectionProviderType.Odbc && this.OdbcDbmsServerType == OdbcDbmsType.Access)
                        {
                            using (OdbcCommand command = new OdbcCommand(queryCommand, this.DbConnection as OdbcConnection))
                            {
                                using (OdbcDataAdapter odbcAdapter = new OdbcDataAdapter(command))
                                {
                                    odbcAdapter.Fill(schemaTable);
                                }
                            }
                        }
                    }
                    catch (SqlException sqlEx)
                    {
                        // On a SQL error the user chooses. OK reruns SetStoredProcedure with an
                        // empty parameter list and Data's raw key, then continues with whatever
                        // schemaTable holds. Cancel logs the exception and returns before any of
                        // the final bookkeeping.
                        AlertBox.IsRetry = true;
                        if (this.iAlertBoxService.Show(sqlEx.Message, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.OK)
                        {
                            ObservableCollection<QueryParameters> reNewParameters = new ObservableCollection<QueryParameters>();
                            this.DataEngine.SetStoredProcedure(this.Parameters, reNewParameters, (this.Data as SchemaInfo).Key, this.timeStamp, this.ConnectionString, this.ConnectionType, this.OdbcDbmsServerType, this.DbConnection, this.DataEngine.DashboardParameters);
                        }
                        else
                        {
                            ExceptionLog.WriteExceptionLog(sqlEx, null);
                            return;
                        }
                    }
                    catch (InvalidOperationException invalidOperationException)
                    {
                        // Same retry-or-log handling as the SQL case, for
                        // InvalidOperationException raised while filling the table.
                        AlertBox.IsRetry = true;
                        if (this.iAlertBoxService.Show(invalidOperationException.Message, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.OK)
                        {
                            ObservableCollection<QueryParameters> reNewParameters = new ObservableCollection<QueryParameters>();
                            this.DataEngine.SetStoredProcedure(this.Parameters, reNewParameters, (this.Data as SchemaInfo).Key, this.timeStamp, this.ConnectionString, this.ConnectionType, this.OdbcDbmsServerType, this.DbConnection, this.DataEngine.DashboardParameters);
                        }
                        else
                        {
                            ExceptionLog.WriteExceptionLog(invalidOperationException, null);
                            return;
                        }
                    }

                    // The view model and the engine are both switched to query mode and given the
                    // temporary table name before the query view is built from schemaTable.
                    this.ConnectionOption = ConnectionOption.Query;
                    this.DataEngine.ConnectionOption = ConnectionOption.Query;
                    this.DataEngine.TemporaryTableName = this.TemporaryTableName;
                    // The invariant locale keeps the DataTable's sorting and string comparisons
                    // independent of the user's culture.
                    schemaTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
                    // The saved tables are put into the details list so SetQueryTableView works
                    // with them. ClonedSchema is then the first entry, or null if the list is
                    // empty.
                    this.SchemaInfoCollectionDetails.AddRange(this._addedTableSchema);
                    this.SetQueryTableView(string.Empty, false, DataSourceName, schemaTable);
                    this.ClonedSchema = this.SchemaInfoCollectionDetails.FirstOrDefault();
                    // On refresh, the saved table with ClonedSchema's caption copies its selection
                    // and data type settings onto ClonedSchema's columns, paired by Key.
                    if (this.IsRefresh)
                    {
                        this._addedTableSchema.FirstOrDefault(i => i.Caption == this.ClonedSchema.Caption).SchemaInfoCollection.ForEach(schema =>
                        {
                            this.ClonedSchema.SchemaInfoCollection.ForEach(j =>
                            {
                                if (schema.Key == j.Key)
                                {
                                    j.IsSelected = schema.IsSelected;
                                    j.IsDataTypeChanged = schema.IsDataTypeChanged;
                                    j.DataType = schema.DataType;
                                    j.DefaultDataType = schema.DefaultDataType;
                                    j.ActualDataType = schema.ActualDataType;
                                }
                            });
                        });
                    }           

                    // Tree nodes whose caption matches a saved table are revealed by expanding
                    // their parent. Relational nodes are also expanded, while Olap nodes are
                    // selected instead.
                    foreach (var tableView in tableViewInfo.Where(item => this._addedTableSchema.Any(i => i.Caption == item.Caption)))
                    {
                        tableView.Parent.IsExpanded = true;
                        if (ConnectionType != ConnectionProviderType.Olap)
                        {
                            tableView.IsExpanded = true;
                        }
                        else
                        {
                            tableView.IsSelected = true;
                        }
                    }
                    // A view is added only when none already shows a table with ClonedSchema's
                    // key, and only outside query mode. It is placed at the position remembered
                    // above.
                    if (!this.TableSchemaViews.Any(i => i.SelectedTable.Key == ClonedSchema.Key) && !IsQueryMode)
                    {
                        this.AddTableSchemaView(0, top.X, top.Y);
                    }

                    // In this branch SelectedTables ends with exactly one entry, the query table.
                    this.SelectedTables.Clear();
                    this.SelectedTables.Add(this.ClonedSchema);
                }
                else if (!this.DataEngine.IsQueryMode)
                {
                    // The loop runs over a copy because entries are removed from _addedTableSchema
                    // inside it. Removing during a foreach over the list itself would throw
                    // InvalidOperationException.
                    foreach (var item in _addedTableSchema.ToList())
                    {
                        // A saved table with no live match by name (ignoring case) raises a
                        // warning, removes its view and is dropped from the saved tables, so the
                        // other tables are still restored and the final bookkeeping still runs.
                        if (!tableViewInfo.Any(i => i.ColumnName.Equals(item.ColumnName, StringComparison.OrdinalIgnoreCase)))
                        {
                            // The warning shows the table's unique name in quotes, followed by the
                            // localized not-found text.
                            iAlertBoxService.Show("' " + item.UniqueColumnName + " '" + ResourceWrapper.DataSourceTableNotFound, ResourceWrapper.AlertBoxWarning, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                            if (this.TableSchemaViews.Any(i => i.SelectedTable.UniqueColumnName == item.UniqueColumnName))
                            {
                                TableSchemaView tableSchemaViewItem = this.TableSchemaViews.FirstOrDefault(i => i.SelectedTable.UniqueColumnName == item.UniqueColumnName);
                                if (tableSchemaViewItem != null)
                                {
                                    TableSchemaViews.Remove(tableSchemaViewItem);
                                }
                            }

                            _addedTableSchema.Remove(item);
                        }
                    }

                    // Unlike the file-based branch, matching here is against the flattened tree
                    // objects. Because of the pass above, every saved table left has a name match
                    // in the tree.
                    this._addedTableSchema.ForEach(addedschema =>
                    {
                        foreach (var sourceSchema in tableViewInfo.Where(item => addedschema.Key == item.Key))
                        {
                            SchemaInfo sch;
                            // For ODBC ANSI SQL in extract mode, the source node's key information
                            // is updated before the unique-name comparison and the column merge
                            // below.
                            if (this.ConnectionType == ConnectionProviderType.OdbcAnsiSql && this.IsExtractMode)
                            {
                                MainWindowViewModel.UpdateSchemaKeyInformationForOdbcAnsiSql(sourceSchema);
                            }
                          
                            if (sourceSchema.UniqueColumnName != addedschema.UniqueColumnName)
                            {
                                sch = sourceSchema.Clone() as SchemaInfo;
                                sch.Caption = addedschema.Caption;
                                sch.UniqueColumnName = addedschema.UniqueColumnName;
                                sch.Key = addedschema.Key;
                                sch.SchemaInfoCollection.ForEach(k =>
                                {
                                    addedschema.SchemaInfoCollection.ForEach(l =>
                                    {
                                        if (l.Key == RelationalEngine.GetKey(this.ConnectionType, this.OdbcDbmsServerType, sch.UniqueColumnName, k.ColumnName, this.ConnectionString))
                                        {
                                            k.Caption = l.Caption;
                                            k.UniqueColumnName = l.UniqueColumnName;
                                            k.Key = l.Key;
                                            k.Parent = l.Parent;
                                        }
                                    });
                                });
                            }
                            else
                            {
                                sch = sourceSchema;
                            }

                            // The schema folder is expanded so the restored table shows in the
                            // tree. The table node is expanded for relational sources and selected
                            // for Olap.
                            sch.Parent.IsExpanded = true;
                            if (ConnectionType != ConnectionProviderType.Olap)
                                sch.IsExpanded = true;
                            else
                                sch.IsSelected = true;

                            if (ConnectionType != ConnectionProviderType.Olap)
                            {
                                // Same column merge as the file-based branch, but it also carries
                                // over column type and the fiscal-year format, start and changed
                                // flag.
                                this._addedTableSchema.FirstOrDefault(i => i.UniqueColumnName == sch.UniqueColumnName).SchemaInfoCollection.ForEach(schema =>
                                {
                                    sch.SchemaInfoCollection.ForEach(j =>
                                    {
                                        if (schema.Key == j.Key)
                                        {
                                            if (schema.IsRemovedFromSource)
                                            {
                                                schema.IsSelected = true;
                                            }
                                            schema.IsRemovedFromSource = false;
                                            j.Caption = schema.Caption;
                                            j.IsSelected = schema.IsSelected;
                                            j.IsRemovedFromSource = false;
                                            j.DataType = schema.DataType;
                                            j.DefaultDataType = schema.DefaultDataType;
                                            j.ActualDataType = schema.ActualDataType;
                                            j.ColumnType = schema.ColumnType;
                                            j.IsDataTypeChanged = schema.IsDataTypeChanged;
                                            j.FiscalYearFormat = schema.FiscalYearFormat;
                                            j.FiscalYearStart = schema.FiscalYearStart;
                                            j.IsFiscalYearStartChanged = schema.IsFiscalYearStartChanged;
                                        }

                                        // Columns missing from the saved table being matched are
                                        // treated as new and selected, but only on the initial
                                        // load and not on refresh.
                                        if (!addedschema.SchemaInfoCollection.Any(column => column.Key == j.Key) && !this.IsRefresh)
                                        {
                                            j.IsSelected = true;
                                        }
                                    });
                                });
                                // Bin columns are taken from the saved table and appended to the
                                // merged live list. FindAll returns an empty list when there are
                                // none, so nothing is added then.
                                sch.SchemaInfoCollection.AddRange(this._addedTableSchema.FirstOrDefault(i => i.UniqueColumnName == sch.UniqueColumnName).SchemaInfoCollection.FindAll(column => column.IsBin));
                            }
                            else
                            {
                                // Olap columns pair only when Key and ColumnType both agree.
                                // Fields copy caption, selection and types. Hierarchies are always
                                // selected, and their levels are merged one level down by Key.
                                this._addedTableSchema.FirstOrDefault(i => i.UniqueColumnName == sch.UniqueColumnName).SchemaInfoCollection.ForEach(schema =>
                                {
                                    sch.SchemaInfoCollection.ForEach(j =>
                                    {
                                        if (schema.Key == j.Key && schema.ColumnType == j.ColumnType)
                                        {
                                            if (schema.ColumnType == FieldType.Field)
                                            {
                                                // Unlike the relational merge, the removed flag is
                                                // cleared only when it was set, and both changes
                                                // stay inside this check.
                                                if (schema.IsRemovedFromSource)
                                                {
                                                    schema.IsSelected = true;
                                                    schema.IsRemovedFromSource = false;
                                                }
                                                j.Caption = schema.Caption;
                                                j.IsSelected = schema.IsSelected;
                                                j.IsRemovedFromSource = false;
                                                j.DefaultDataType = schema.DefaultDataType;
                                                j.ActualDataType = schema.ActualDataType;
                                                j.ColumnType = schema.ColumnType;
                                            }
                                            else if (schema.ColumnType == FieldType.Heirarchy)
                                            {
                                                j.IsSelected = true;
                                                schema.SchemaInfoCollection.ForEach(x =>
                                                {
                                                    j.SchemaInfoCollection.ForEach(y =>
                                                    {
                                                        if (x.Key == y.Key)
                                                        {
                                                            if (x.IsRemovedFromSource)
                                                            {
                                                                x.IsSelected = true;
                                                                x.IsRemovedFromSource = false;
                                                            }
                                                            y.Caption = x.Caption;
                                                            y.IsSelected = x.IsSelected;
                                                            y.IsRemovedFromSource = false;
                                                            y.DefaultDataType = x.DefaultDataType;
                                                            y.ActualDataType = x.ActualDataType;
                                                            y.ColumnType = x.ColumnType;
                                                        }
                                                    });
                                                });
                                            }
                                        }

                                        // For field nodes, data type overrides are copied down as
                                        // far as three nested levels, paired by UniqueColumnName.
                                        // Only saved nodes with IsDataTypeChanged set are copied:
                                        // a saved child with the flag set and DataType X gives the
                                        // live child of the same unique name DataType X.
                                        if (j.ColumnType == FieldType.Field)
                                        {
                                            j.SchemaInfoCollection.ForEach(m =>
                                            {
                                                schema.SchemaInfoCollection.ForEach(k =>
                                                {
                                                    if (k.UniqueColumnName == m.UniqueColumnName && k.IsDataTypeChanged)
                                                    {
                                                        m.IsDataTypeChanged = k.IsDataTypeChanged;
                                                        m.DataType = k.DataType;
                                                    }
                                                    // A deeper level is walked only when both the live
                                                    // and the saved node have children there. Otherwise
                                                    // the recursion stops at that branch.
                                                    if (m.SchemaInfoCollection.Count != 0 && k.SchemaInfoCollection.Count != 0)
                                                    {
                                                        m.SchemaInfoCollection.ForEach(n =>
                                                        {
                                                            k.SchemaInfoCollection.ForEach(s =>
                                                            {
                                                                if (n.UniqueColumnName == s.UniqueColumnName && s.IsDataTypeChanged)
                                                                {
                                                                    n.IsDataTypeChanged = s.IsDataTypeChanged;
                                                                    n.DataType = s.DataType;
                                                                }
                                                                if (n.SchemaInfoCollection.Count != 0 && s.SchemaInfoCollection.Count != 0)
                                                                {
                                                                    n.SchemaInfoCollection.ForEach(p =>
                                                                    {
                                                                        s.SchemaInfoCollection.ForEach(z =>
                                                                        {
                                                                            if (p.UniqueColumnName == z.UniqueColumnName && z.IsDataTypeChanged)
                                                                            {
                                                                                p.IsDataTypeChanged = z.IsDataTypeChanged;
                                                                                p.DataType = z.DataType;
                                                                            }
                                                                        });
                                                                    });
                                                                }
                                                            });
                                                        });
                                                    }
                                                });
                                            });
                                        }

                                        // This check looks at the columns of the first entry of
                                        // _addedTableSchema, not at addedschema. Outside refresh,
                                        // live columns absent there are selected.
                                        if (!this._addedTableSchema.FirstOrDefault().SchemaInfoCollection.Any(column => column.Key == j.Key) && !this.IsRefresh)
                                        {
                                            j.IsSelected = true;
                                        }
                                    });
                                });
                            }
                            // When a canvas view already shows this table, its column list is
                            // replaced with the merged one. The template is reapplied so the view
                            // redraws with the restored columns.
                            var tableSchemaViewItem = TableSchemaViews.FirstOrDefault(i => i.SelectedTable.UniqueColumnName == sch.UniqueColumnName);

                            if (tableSchemaViewItem != null)
                            {
                                tableSchemaViewItem.SelectedTable.SchemaInfoCollection.Clear();
                                tableSchemaViewItem.SelectedTable.SchemaInfoCollection.AddRange(sch.SchemaInfoCollection);
                                tableSchemaViewItem.ExpressionTable = null;
                                tableSchemaViewItem.OnApplyTemplate();
                            }

                            // Each matched table adds one entry to the details list and one to
                            // SelectedTables, which the ordering pass below then sorts.
                            this.SchemaInfoCollectionDetails.Add(sch);
                            this.SelectedTables.Add(sch);
                        }
                    });
                }
            }

            // Every saved table takes the merged column list of the details entry with the same
            // unique name. This leaves _addedTableSchema and the details list holding the same
            // columns.
            this._addedTableSchema.ForEach(k =>
            {
                SchemaInfoCollectionDetails.ForEach(schema =>
                {
                    if (k.UniqueColumnName == schema.UniqueColumnName)
                    {
                        k.SchemaInfoCollection.Clear();
                        k.SchemaInfoCollection.AddRange(schema.SchemaInfoCollection);
                    }
                });
            });

            // Removed columns are found against the live tree normally. In query mode they are
            // found against the saved tables, whose columns now come from the procedure result.
            if (DataEngine.ConnectionOption != ConnectionOption.Query)
            {
                GetRemovedSchemaDetailsWhileRefresh(tableSchemaInfo);
            }
            else
            {
                GetRemovedSchemaDetailsWhileRefresh(this._addedTableSchema);
            }

            List<SchemaInfo> tempSchemaInfoCollection = new List<SchemaInfo>();
            if (DataEngine.ConnectionOption == ConnectionOption.Query)
            {
                // Query mode pairs saved and selected tables by Caption, because the query table
                // is identified by its caption rather than a tree unique name.
                List<SchemaInfo> tempoSelectedTables = new List<SchemaInfo>();
                this._addedTableSchema.ForEach(y =>
                {
                    // SelectedTables is rebuilt in the saved order without duplicates. Captions
                    // with no match are skipped.
                    SchemaInfo selectedTable = SelectedTables.Find(i => i.Caption == y.Caption);
                    if (selectedTable != null && !tempoSelectedTables.Contains(selectedTable))
                    {
                        tempoSelectedTables.Add(selectedTable);
                    }
                });

                this.SelectedTables = tempoSelectedTables;

                // The details list gets the same caption-matched tables as SelectedTables, in
                // saved order and without duplicates.
                this._addedTableSchema.ForEach(y =>
                {
                    SchemaInfo selectedTable = this.SelectedTables.Find(i => i.Caption == y.Caption);
                    if (selectedTable != null && !tempSchemaInfoCollection.Contains(selectedTable))
                    {
                        tempSchemaInfoCollection.Add(selectedTable);
                    }
                });
            }
            else
            {
                // Outside query mode, SelectedTables is reordered to follow the saved order,
                // pairing entries by UniqueColumnName. Nothing is added when SelectedTables is
                // empty.
                List<SchemaInfo> tempoSelectedTables = new List<SchemaInfo>();
                this._addedTableSchema.ForEach(y =>
                {
                    if (!tempoSelectedTables.Contains(SelectedTables.Find(i => i.UniqueColumnName == y.UniqueColumnName)) && SelectedTables.Count > 0)
                    {
                        tempoSelectedTables.Add(SelectedTables.Find(i => i.UniqueColumnName == y.UniqueColumnName));
                    }
                });
                this.SelectedTables = tempoSelectedTables;             
                
                this._addedTableSchema.ForEach(y =>
                {
                    // The details list is rebuilt from the saved tables themselves, one per unique
                    // name in saved order. After the merge above, these hold the live columns.
                    if (!tempSchemaInfoCollection.Contains(this._addedTableSchema.Find(i => i.UniqueColumnName == y.UniqueColumnName)))
                    {
                        tempSchemaInfoCollection.Add(this._addedTableSchema.Find(i => i.UniqueColumnName == y.UniqueColumnName));
                    }
                });
            }

            // The expression-field entry captured at the start always goes last, after the source
            // tables.
            if (expressionColumns != null)
            {
                tempSchemaInfoCollection.Add(expressionColumns);
            }

            // SourceSchemaInformation keeps the whole live tree passed in, not just the matched
            // tables.
            this.SchemaInfoCollectionDetails = tempSchemaInfoCollection;
            this.SourceSchemaInformation = tableSchemaInfo;
        }

        /// <summary>
        /// Lists the tables, views and stored procedures under each schema of the live tree (the
        /// "Tables", "Views" and "Stored Procedures" folders), and the columns of the tables on the
        /// canvas; for Olap, the cubes of each schema. Runs on connect and on each refresh.
        /// </summary>
        private void ListSchemaObjects(List<SchemaInfo> tableSchemaInfo)
        {
            // Non-Olap schemas are prepared by UpdateSchemaDefaultChild before their folder nodes
            // are checked by name below.
            if (ConnectionType != ConnectionProviderType.Olap)
            {
                this.UpdateSchemaDefaultChild(tableSchemaInfo);
            }
                                          
            tableSchemaInfo.ForEach(schema =>
            {
                if (ConnectionType != ConnectionProviderType.Olap)
                {
                    schema.SchemaInfoCollection.ForEach(i =>
                    {
                        if (i.ColumnName == "Tables")
                        {
                            // The folder's parent is the schema node, so tables are fetched per
                            // schema name. GenerateTableInfo fills the folder and receives
                            // SelectedTables.
                            DataTable dt = SchemaProvider.GetTables(i.Parent.ColumnName);
                            dt.TableName = "Tables";
                            SchemaInfo.GenerateTableInfo(dt, i, NodeType.Table, ConnectionType, OdbcDbmsServerType, this.SelectedTables);

                            // Children are sorted by caption so the tree lists them
                            // alphabetically. This replaces the list object instead of sorting it
                            // in place.
                            i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                            i.SchemaInfoCollection.ForEach(j =>
                            {
                                // Columns are loaded only for tables already on the canvas. The
                                // match compares the canvas table's ColumnName with the node's
                                // Caption, case-sensitively.
                                if (this.TableSchemaViews.Any(tableSchema => tableSchema.SelectedTable.ColumnName.Equals(j.Caption, StringComparison.Ordinal)))
                                {
                                    this.LoadTableColumns(j);
                                }
                            });
                        }
                        else if (i.ColumnName == "Views")
                        {
                            DataTable dt = SchemaProvider.GetViews(i.Parent.ColumnName);
                            dt.TableName = "Views";
                            SchemaInfo.GenerateTableInfo(dt, i, NodeType.View, this.ConnectionType, this.OdbcDbmsServerType, this.SelectedTables);
                            
                            i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                            i.SchemaInfoCollection.ForEach(j =>
                            {
                                // Views on the canvas are matched by unique name,
                                // case-sensitively. Only those get their columns read.
                                if ((this.TableSchemaViews.Any(tableSchema => tableSchema.SelectedTable.UniqueColumnName.Equals(j.UniqueColumnName, StringComparison.Ordinal))))
                                {
                                    DataTable viewColumns = SchemaProvider.GetViewColumns(j.Parent.Parent.ColumnName, j.ColumnName);
                                    viewColumns.TableName = "View Columns";
                                    if (this.ConnectionType == ConnectionProviderType.OdbcAnsiSql)
                                    {
                                        OdbcAnsiSqlHelper odbcAnsiSqlHelper = new OdbcAnsiSqlHelper(this.ConnectionString, true, this.mainWindowViewModel.User);
                                        odbcAnsiSqlHelper.UpdateColumnInfo(j, this.ConnectionString);
                                        // This return leaves only the lambda for the current view,
                                        // so the ForEach moves on to the next view. For ODBC ANSI
                                        // SQL the helper fills the columns and viewColumns goes
                                        // unused.
                                        return;
                                    }

                                    SchemaInfo.GenerateTableColumnInfo(viewColumns, j, NodeType.TableColumn, this.ConnectionType, this.OdbcDbmsServerType, this.SelectedTables);
                                }
                            });
                        }
                        else if (i.ColumnName == "Stored Procedures")
                        {
                            // Stored procedures are fetched with no schema argument, so this call
                            // runs once for each schema's "Stored Procedures" folder.
                            DataTable storeProcedures = SchemaProvider.GetStoredProcedures();
                            storeProcedures.TableName = "Stored Procedures";
                            SchemaInfo.GenerateStoredProcedureInfo(storeProcedures, i, NodeType.StoreProcedure, this.ConnectionType, this.OdbcDbmsServerType);
                            i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                            i.SchemaInfoCollection.ForEach(j =>
                            {
                                // A canvas table matches a procedure node when "dbo_" plus its
                                // unique name equals the node's unique name. For example, canvas
                                // "GetSales" matches node "dbo_GetSales".
                                if (this.TableSchemaViews.Any(tableSchema => ("dbo_" + tableSchema.SelectedTable.UniqueColumnName).Equals(j.UniqueColumnName, StringComparison.Ordinal)))
                                {
                                    DataTable spColumns = SchemaProvider.GetViewColumns(j.Parent.Parent.ColumnName, j.ColumnName);
                                    spColumns.TableName = "Stored Procedures";
                                    SchemaInfo.GenerateStoredProcedureInfo(spColumns, j, NodeType.StoreProcedure, this.ConnectionType, this.OdbcDbmsServerType);
                                }
                            });
                        }
                    });
                }
                else
                {
                    // Olap cubes are read over an ADOMD connection, keeping only CubeType.Cube.
                    // Each cube's name serves as its column name, key, unique name and caption,
                    // and the using block disposes the connection even if enumeration throws.
                    using (AdomdConnection ssasConnection = new AdomdConnection(this.ConnectionString))
                    {
                        ssasConnection.Open();
                        foreach (CubeDef c in ssasConnection.Cubes.Cast<CubeDef>().Where(i => i.Type == CubeType.Cube))
                        {
                            schema.SchemaInfoCollection.Add(new SchemaInfo() { ColumnName = c.Name, Key = c.Name, UniqueColumnName = c.Name, Caption = c.Name, TreeNodeType = NodeType.Cube, Parent = schema });
                        }

                        ssasConnection.Close();
                    }
                    // Cubes shown on the canvas, compared by caption ignoring case, get their
                    // field tree built from that cube's schema through a CubeEngine.
                    schema.SchemaInfoCollection.ForEach(i =>
                    {
                        this.TableSchemaViews.ForEach(tableSchema =>
                        {
                            if (tableSchema.SelectedTable.Caption.Equals(i.ColumnName, StringComparison.OrdinalIgnoreCase))
                            {
                                CubeEngine cubeEngine = new CubeEngine(this.ConnectionString);
                                cubeEngine.CubeName = i.ColumnName;
                                i.SchemaInfoCollection = OlapSchema.FillSchemaNode(cubeEngine.CubeSchema, this.DataSourceName);
                            }
                        });
                    });
                }
            });
        }

        /// <summary>
        /// Reads the columns of a table of the live tree (its schema is its folder's parent).
        /// </summary>
        private void LoadTableColumns(SchemaInfo j)
        {
            // Salesforce passes the table's caption as an extra argument. The node's grandparent
            // is its schema, since its parent is the "Tables" folder.
            DataTable tableColumns = this.ConnectionType == ConnectionProviderType.Salesforce ? SchemaProvider.GetSalesForceTableColumns(j.Parent.Parent.ColumnName, j.ColumnName, j.Caption) : SchemaProvider.GetTableColumns(j.Parent.Parent.ColumnName, j.ColumnName);
            tableColumns.TableName = "Table Columns";
            if (this.ConnectionType == ConnectionProviderType.OdbcAnsiSql)
            {
                OdbcAnsiSqlHelper odbcAnsiSqlHelper = new OdbcAnsiSqlHelper(this.ConnectionString, true, this.mainWindowViewModel.User);
                odbcAnsiSqlHelper.UpdateColumnInfo(j, this.ConnectionString);
                // For ODBC ANSI SQL the helper fills in the columns, so the fetched
                // tableColumns table is unused for that provider.
                return;
            }

            // The fetched columns become TableColumn nodes under the table node, with
            // SelectedTables passed along as in the listing calls.
            SchemaInfo.GenerateTableColumnInfo(tableColumns, j, NodeType.TableColumn, this.ConnectionType, this.OdbcDbmsServerType, this.SelectedTables);
        }
    }
}
