/*
 * Handles a schema tree node dropped onto the data design canvas: it loads missing column
 * metadata, then branches on the node kind. A stored procedure switches the engine to SQL query
 * mode and either runs directly or collects parameters through a modal window. A table, view or
 * column marks its columns as selected, joins the selected-table list, looks up foreign-key
 * relations with tables already on the canvas and, through a BackgroundWorker, either opens the
 * join editor or adds a TableSchemaView at the given canvas position. btnCancel_Click undoes a
 * pending selection, and every path ends by logging the drop.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DashboardApplication.Commands;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
using System.ComponentModel;
using Syncfusion.Dashboard.Base.Data.Helpers;
using System.Diagnostics.CodeAnalysis;
namespace DashboardApplication.DataConnection.ViewModel
{
	public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
	{
      /// <summary>
      /// Method to add the table SchemaInfo into Canvas
      /// </summary>
      /// <param name="droppedData">SchemaInfo instance</param>
      /// <param name="index">index value</param>
      /// <param name="left">left value</param>
      /// <param name="top">top value</param>
      /// <param name="isUndoCheck">Specify whether the AddTableIntoCanvas is executed for Undo or not</param>
      /// <param name="oldSchema">Specify the old SchemaInfo for Undo</param>
      [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal void AddTableIntoCanvas(SchemaInfo droppedData,int index, double left, double top,bool isUndoCheck = false,SchemaInfo oldSchema = null)
        {
            // Toggling IsExpanded on and back off leaves a collapsed node collapsed while running
            // whatever the setter does on expansion.
            if (!droppedData.IsExpanded)
            {
                droppedData.IsExpanded = true;
                droppedData.IsExpanded = false;
            }
            // A server's table (under its schema's Tables or Views folder) has its columns read
            // when it is first chosen, so they are available to the checks below.
            if (droppedData.SchemaInfoCollection.Count == 0 && (droppedData.TreeNodeType == NodeType.Table || droppedData.TreeNodeType == NodeType.View) && droppedData.Parent?.Parent != null && SchemaProvider != null)
            {
                LoadTableColumns(droppedData);
            }
            // An ODBC (ANSI SQL) table is listed without its columns: they are read from the driver's catalog.
            if (droppedData.SchemaInfoCollection.Count == 0 && (droppedData.TreeNodeType == NodeType.Tables || droppedData.TreeNodeType == NodeType.Views) && ConnectionType == ConnectionProviderType.OdbcAnsiSql && odbcAnsiSqlHelper != null)
            {
                odbcAnsiSqlHelper.UpdateColumnInfo(droppedData, ConnectionString);
            }
            // Data, SelectedSchemaInfo and ClonedSchema all start as the same dropped node. Later
            // steps compare them and may repoint Data and ClonedSchema to a parent table.
            Data = droppedData;
            SelectedSchemaInfo = droppedData;
            if (ConnectionType == ConnectionProviderType.OdbcAnsiSql && IsExtractMode)
            {
                // For a calculated column the key information is refreshed on its owning table,
                // not on the column node.
                MainWindowViewModel.UpdateSchemaKeyInformationForOdbcAnsiSql(SelectedSchemaInfo.TreeNodeType == NodeType.CalcColumn ? SelectedSchemaInfo.Parent : SelectedSchemaInfo);
            }
            // A Tables, Views or NamedExpression node that still has no children after loading has
            // nothing to show, so the user is told and nothing is added.
            if (SelectedSchemaInfo.SchemaInfoCollection.Count == 0)
            {
                if (SelectedSchemaInfo.TreeNodeType == NodeType.Tables || SelectedSchemaInfo.TreeNodeType == NodeType.Views || SelectedSchemaInfo.TreeNodeType == NodeType.NamedExpression)
                {
                    iAlertBoxService.Show(ResourceWrapper.AlertBoxInformationNoData, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }
            SelectedSchemaInfo.DataSourceName = DataSourceName;
            // The first child becomes the selected column. A node with no children, such as a
            // single column, selects itself.
            SelectedColumn = SelectedSchemaInfo.SchemaInfoCollection.Count > 0 ? SelectedSchemaInfo.SchemaInfoCollection[0] : SelectedSchemaInfo;
            ClonedSchema = Data as SchemaInfo;

            // The selected-table list is created lazily and kept across drops, so it accumulates
            // every table added in this session.
            this._selectedTables = _selectedTables ?? new List<SchemaInfo>();
            if ((Data as SchemaInfo).TreeNodeType == NodeType.Stored_Procedures)
            {
                ConnectionOption = ConnectionOption.SqlQuery;
                DataEngine.ConnectionOption = ConnectionOption.SqlQuery;
                DataTable spParameters = new DataTable();
                DataTable spParameterDefaultValue = new DataTable();
                var procedureParameters = new List<string>();
                var defaultValueParameters = new List<string>();
                // Parameter definitions are looked up by the procedure's Key, while default values
                // are looked up by its Caption.
                var provider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);
                spParameters = provider.GetSPParameters((Data as SchemaInfo).Key);
                spParameters.Locale = CultureInfo.InvariantCulture;
                spParameterDefaultValue = provider.GetSPDefaultParameter((Data as SchemaInfo).Caption);
                if (spParameterDefaultValue != null && spParameterDefaultValue.Rows.Count > 0)
                {
                    // Builds two parallel lists, parameter names and their default texts, matched
                    // by position so IndexOf on a name finds its default.
                    foreach (DataRow row in spParameterDefaultValue.Rows)
                    {
                        char[] chars = { '\'', '\r', '\n' };
                        procedureParameters.Add(row.ItemArray[0].ToString());
                        // Only the last row's default is also stripped of CR and LF. For example,
                        // a last-row value 'abc' followed by a newline becomes abc, and an earlier
                        // 'abc' becomes abc with only the quotes removed.
                        defaultValueParameters.Add(spParameterDefaultValue.Rows.IndexOf(row) == spParameterDefaultValue.Rows.Count - 1 ? row.ItemArray[1].ToString().Trim(chars) : row.ItemArray[1].ToString().Trim('\''));
                    }
                }
                ParameterWindow = new ExecuteStoredProcedureParameterWindow();
                ParameterWindow.ViewModel.ParameterAdded += ViewModel_ParameterAdded;
                foreach (DataRow dataRow in spParameters.Rows)
                {
                    // An empty DataType falls back to "object". A parameter counts as defaulted
                    // only when its name appears in the defaults list, and PassNullValue is set
                    // when that default text is NULL in any letter case.
                    ParameterWindow.ViewModel.Parameters.Add(new QueryParameters
                    {
                        DataType = string.IsNullOrEmpty(dataRow.Field<string>("DataType")) ? "object" : dataRow.Field<string>("DataType"),
                        Name = dataRow.Field<string>("ParameterName"),
                        MaxLength = dataRow.Field<short>("Length"),
                        IsDefaultValue = procedureParameters.Any(i => i.Equals(dataRow.ItemArray[0].ToString())) ? true : false,
                        DefaultValue = procedureParameters.Any(i => i.Equals(dataRow.ItemArray[0].ToString())) ? defaultValueParameters[procedureParameters.IndexOf(dataRow.ItemArray[0].ToString())] : string.Empty,
                        Value = string.Empty,
                        ParameterValue = string.Empty,
                        ParameterType = new ObservableCollection<string>() { ResourceWrapper.NullValueFormatCustom, ResourceWrapper.StoredProcedureParameterTypeValue, ResourceWrapper.ImageToolBarModeDefault, ResourceWrapper.NullValueFormatNull },
                        PassNullValue = procedureParameters.Any(i => i == dataRow.ItemArray[0].ToString()) && defaultValueParameters[procedureParameters.IndexOf(dataRow.ItemArray[0].ToString())].Equals("NULL", StringComparison.OrdinalIgnoreCase) ? true : false,
                        HasOutputParameter = dataRow.Field<bool>("IsOutputParameter")
                    });
                }
                this.Parameters = ParameterWindow.ViewModel.Parameters;
                // A procedure with no parameters needs no dialog: it is run into a temporary table
                // at once and this method returns without reaching the table-drop logic below.
                if (this.Parameters.Count == 0)
                {
                    CreateSQLTemporaryTable((Data as SchemaInfo).Key, (Data as SchemaInfo).Caption, this.Parameters);
                    // A view is added only when no existing view shows this procedure's Key and
                    // the main window reports the table as updated, so a repeated drop does not
                    // duplicate it.
                    if (!TableSchemaViews.Any(i => i.SelectedTable.Key == ClonedSchema.Key) && mainWindowViewModel.IsTableUpdated)
                    {
                        AddTableSchemaView(0, 100, 100);
                    }

                    OnSchemaInfoCollectionChanged();

                    CompleteDataDesignFinish(false);
                    if (TableSchemaViews.Count > 0)
                    {
                        EnableFinish = true;
                        HasAnyTable = true;
                    }
                    else
                    {
                        if ((Data as SchemaInfo).TreeNodeType == NodeType.Stored_Procedures)
                        {
                            iAlertBoxService.Show(ResourceWrapper.AlertBoxInformationNoData, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            return;
                        }
                    }
                    // Both outcomes of the no-parameter path end here.
                    return;
                }
                ParameterWindow.ShowDialog();
                // If the parameter dialog was closed without running, the drop is abandoned.
                // Otherwise the method continues, but the table branch below is skipped because
                // the engine is now in SqlQuery mode.
                if (ParameterWindow.ViewModel.IsClose)
                    return;
            }
            else
            {
                // Any other node resets the engine from SqlQuery mode, so a previous
                // stored-procedure drop does not affect this table.
                ConnectionOption = ConnectionOption.Default;
                DataEngine.ConnectionOption = ConnectionOption.Default;
            }
            // Only a plain table, view or column drop goes through selection, relation lookup and
            // canvas placement.
            if (Data is SchemaInfo && (Data as SchemaInfo).TreeNodeType != NodeType.ConnectionGroup && DataEngine.ConnectionOption != ConnectionOption.SqlQuery && (Data as SchemaInfo).TreeNodeType!=NodeType.Stored_Procedures)
            {
                // During a refresh or an undo, existing selection state is kept instead of being
                // reset.
                if (!IsRefresh && !isUndoCheck)
                {
                    //Reset the IsSelected property of SchemaInfo instance formerly got added on Data design view
                    ClonedSchema.IsSelected = false;
                }
                if (ClonedSchema == SelectedSchemaInfo)
                {
                    if (!IsRefresh && !isUndoCheck)
                    {
                        // On a fresh drop every column is checked except those whose DataType is
                        // exactly "Object".
                        ClonedSchema.SchemaInfoCollection.ForEach(i =>
                        {
                            if (i.DataType != "Object")
                                i.IsSelected = true;
                        });
                        ClonedSchema.IsSelected = true;
                    }
                    // Undo restores each column's checked state from the old schema by matching
                    // Caption. Columns with no matching caption keep their current state.
                    if (isUndoCheck && oldSchema!=null)
                    {
                        foreach (SchemaInfo item in oldSchema.SchemaInfoCollection)
                        {
                            foreach (SchemaInfo column in ClonedSchema.SchemaInfoCollection.Where(i => i.Caption == item.Caption))
                            {
                                column.IsSelected = item.IsSelected;
                            }
                        }
                    }
                    if (SelectedSchemaInfo.Parent != null && !SelectedSchemaInfo.Parent.SchemaInfoCollection.Contains(ClonedSchema))
                    {
                        // In column search mode the node is appended to its parent only when no
                        // sibling has the same UniqueColumnName.
                        if (TextWiseSearch == "Column")
                        {
                            if(!SelectedSchemaInfo.Parent.SchemaInfoCollection.Any(i=>i.UniqueColumnName.Equals(ClonedSchema.UniqueColumnName)))
                            SelectedSchemaInfo.Parent.SchemaInfoCollection.Add(ClonedSchema);
                        }
                        else
                        {
                            // Otherwise each sibling with the same UniqueColumnName is replaced in
                            // place, so the parent's order is kept.
                            for (int i = 0; i < SelectedSchemaInfo.Parent.SchemaInfoCollection.Count; i++)
                            {
                                if (SelectedSchemaInfo.Parent.SchemaInfoCollection[i].UniqueColumnName.Equals(ClonedSchema.UniqueColumnName))
                                {
                                    SelectedSchemaInfo.Parent.SchemaInfoCollection.RemoveAt(i);
                                    SelectedSchemaInfo.Parent.SchemaInfoCollection.Insert(i, ClonedSchema);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // When the selected node is a child of ClonedSchema, only that child is
                    // checked.
                    ClonedSchema.SchemaInfoCollection.ForEach(i =>
                    {
                        if (i == SelectedSchemaInfo)
                        {
                            i.IsSelected = true;
                        }
                    });
                }
                // A dropped column has no children, so the drop is promoted to its table: sibling
                // columns are unchecked and Data and ClonedSchema become the parent. Dropping
                // column Id of table Orders leaves only Id checked and adds Orders.
                if (SelectedSchemaInfo.SchemaInfoCollection.Count == 0)
                {
                    if (SelectedSchemaInfo.Parent != null)
                    {
                        foreach (var item in SelectedSchemaInfo.Parent.SchemaInfoCollection.Where(i => i.UniqueColumnName != SelectedSchemaInfo.UniqueColumnName))
                        {
                            item.IsSelected = false;
                        }
                        Data = ClonedSchema = SelectedSchemaInfo.Parent;
                    }
                }
                // Tables are identified by UniqueColumnName, so dropping the same table twice adds
                // it to the list only once.
                if (!_selectedTables.Any(i => i.UniqueColumnName == (Data as SchemaInfo).UniqueColumnName))
                {
                    _selectedTables.Add(Data as SchemaInfo);
                    if (ConnectionType != ConnectionProviderType.Pas && ConnectionType != ConnectionProviderType.Multidimensional)
                    {
                        this.SetDefaultUniqueCaption();
                    }
                }
                AddTable = true;
                // Relations are searched only once at least two real tables are selected, counting
                // every entry whose Key is not ExpressionKey. The first table dropped gives a
                // count of 1 and skips this block, and the second gives 2.
                if (_selectedTables.Count(i => i.Key != ExpressionKey) > 1)
                {
                    // A temporary connection string already set is kept; otherwise the engine's
                    // internal one is used.
                    TempConnectionStringForJoinTable = !string.IsNullOrEmpty(TempConnectionStringForJoinTable) ? TempConnectionStringForJoinTable : DataEngine.InternalConnectionString;
                    // SQLite, OData, KBCSV and file (Excel, XER, CSV) sources read their relations
                    // through the engine's internal connection string, the SQLite extract their
                    // tables are copied into. Other sources use the original connection string.
                    SchemaProvider provider = ((ConnectionType == ConnectionProviderType.SQLiteNetFramework) || ConnectionType == ConnectionProviderType.OData || ConnectionType == ConnectionProviderType.KBCSV || ConnectionType == ConnectionProviderType.File) ? new SchemaProvider(TempConnectionStringForJoinTable, ConnectionProviderType.SQLite, OdbcDbmsServerType) : new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);
                    provider.OdbcServerSupportedKeywords = OdbcServerSupportedKeywords;
                    // Schemas are loaded before relations are requested for the names of all
                    // selected tables.
                    provider.GetSchemas();
                    _dataTableRelations = provider.GetTableRelations(new SchemaInfoHelper(ConnectionType, OdbcDbmsServerType, mainWindowViewModel.User).GetSelectedTableName(_selectedTables));
                    if (_dataTableRelations != null && _dataTableRelations.Rows.Count > 0)
                    {
                        var droppedTableSchema = Data as SchemaInfo;
                        if (droppedTableSchema != null)
                        {
                            // Builds a DataTable.Select filter matching relations where the
                            // dropped table is on either side. Single quotes in the key are
                            // doubled so the literal stays valid, for example O'Brien becomes
                            // O''Brien.
                            var condition = "RightTable = '" + droppedTableSchema.Key.Replace("'", "''") + "' or LeftTable = '" + droppedTableSchema.Key.Replace("'", "''") + "'";
                            var relations = _dataTableRelations.Select(condition);
                            if (relations.Any())
                            {
                                var tableRelation = new TableRelation();
                                // The left table is filled in only when exactly two tables are
                                // selected, the one that is not the dropped table. With more
                                // tables it stays unset.
                                if (_selectedTables.Count == 2)
                                {
                                    tableRelation.LeftTableUniqueColumnName = _selectedTables.First(i => i.UniqueColumnName != droppedTableSchema.UniqueColumnName).UniqueColumnName;
                                }
                                // The join type comes from the first matching row, and each
                                // matching row then adds one condition.
                                tableRelation.JoinRelation = relations.First().Field<string>("RelationShip");
                                tableRelation.RightTableUniqueColumnName = droppedTableSchema.UniqueColumnName;
                                foreach (DataRow relation in relations)
                                {
                                    var condtion = new RelationshipCondtion();
                                    // Condition column keys are looked up across every selected
                                    // table's columns. A key with no match leaves that side of the
                                    // condition empty.
                                    _selectedTables.ForEach(j =>
                                    {
                                        foreach (var column in j.SchemaInfoCollection)
                                        {
                                            if (column.Key == relation.Field<string>("LeftTableCondition"))
                                            {
                                                condtion.LeftUniqueColumnName = column.UniqueColumnName;
                                            }
                                            if (column.Key == relation.Field<string>("RightTableCondition"))
                                            {
                                                condtion.RightUniqueColumnName = column.UniqueColumnName;
                                            }
                                        }
                                    });
                                    condtion.SelectedRightColumnValue = string.Empty;
                                    // Generated conditions always use equality joined with AND,
                                    // the same defaults a user would see in the join editor.
                                    condtion.Condition = ResourceWrapper.JoinConditionEqual;
                                    condtion.ConditionRelationShip = ResourceWrapper.InitialFilterAnd;
                                    tableRelation.RelationshipConditions.Add(condtion);
                                }
                                DataEngine.TableRelations.Add(tableRelation);
                            }
                        }
                    }
                }
                // Decides, before the worker starts, whether the dropped table already takes part
                // in a relation, either one just generated or one that existed before.
                var isRelationExist = DataEngine.TableRelations.Any(relation => { var table = Data as SchemaInfo; return table != null && (relation.LeftTableUniqueColumnName == table.UniqueColumnName || relation.RightTableUniqueColumnName == table.UniqueColumnName); });
                var worker = new BackgroundWorker();
                worker.DoWork += (obj, args) =>
                {
                    // The whole DoWork body is marshalled back to the UI thread, because it opens
                    // WPF windows and changes collections bound to the UI.
                    App.Current.Dispatcher.Invoke(() =>
                    {
                        if (!isRelationExist)
                        {
                            if (_selectedTables.Count(i => i.Key != ExpressionKey) > 1)
                            {

                                JoinEditor = new JoinEditor();
                                // The editor starts empty, is filled with the existing relations
                                // if there are any, and then gets one new row for the dropped
                                // table. The first row shows its left table selector.
                                JoinEditor.ViewModel.JoinEditorModel.Clear();
                                JoinEditor.ViewModel.DataDesignViewModel = this;
                                if (DataEngine.TableRelations != null && DataEngine.TableRelations.Count > 0)
                                {
                                    JoinEditor.ViewModel.JoinEditorModel = JoinEditor.ViewModel.OldTableRelation();
                                }
                                JoinEditor.ViewModel.JoinEditorModel.Add(JoinEditor.ViewModel.NewTableRelation(Data as SchemaInfo));
                                JoinEditor.ViewModel.JoinEditorModel[0].LeftTableVisibility = Visibility.Visible;
                                JoinEditor.ViewModel.JoinEditorTypes = JoinEditorViewModel.JoinEditorType.Merge;
                                JoinEditor.ViewModel.JoinEditorButtonContent = DashboardApplication.DataConnection.ViewModel.JoinEditorViewModel.JoinEditorType.Merge.ToString();
                                JoinEditor.ShowDialog();
                                // The join editor can change the selection while it is open, so
                                // the dropped node is selected again afterwards.
                                SelectedSchemaInfo = droppedData;
                            }
                            else
                            {
                                // A single table needs no join. Its clone, with every column
                                // stamped with the current data source name, is added to the
                                // details list unless a detail with the same UniqueColumnName is
                                // already present.
                                JoinEditorOpen = false;
                                foreach (SchemaInfo item in _selectedTables.Where(item => SchemaInfoCollectionDetails.All(i => i.UniqueColumnName != item.UniqueColumnName)))
                                {
                                    SchemaInfo cloneIndependentItem = item.Clone() as SchemaInfo;
                                    cloneIndependentItem.SchemaInfoCollection.ForEach(i => i.DataSourceName = DataSourceName);
                                    SchemaInfoCollectionDetails.Add(cloneIndependentItem);
                                }
                            }
                        }
                        else
                        {
                            // When a relation exists, the selected tables missing from the details
                            // list are added as clones, without restamping the data source name.
                            foreach (SchemaInfo item in _selectedTables.Where(item => SchemaInfoCollectionDetails.All(i => i.UniqueColumnName != item.UniqueColumnName)))
                            {
                                SchemaInfoCollectionDetails.Add(item.Clone() as SchemaInfo);
                            }
                        }
                    });
                };
                worker.RunWorkerCompleted += (obj, args) =>
                {
                    // A view is placed only when no join editor is pending and a table is being
                    // added. Outside query mode the create-table query is generated first.
                    if (!JoinEditorOpen && AddTable)
                    {
                        IsInEditingMode = false;
                        if (!IsQueryMode)
                        {
                            GenerateCreateTableQuery();
                        }
                        AddTableSchemaView(index, left, top);
                        EnableFinish = true;
                        HasAnyTable = true;
                    }
                    if (DataEngine.TableRelations != null && DataEngine.TableRelations.Count > 0)
                    {
                        HasRelatedTable = true;
                    }
                    // The finish step runs on every completion, whether or not a view was added.
                    CompleteDataDesignFinish(false);
                };
                worker.RunWorkerAsync(this);
            }
            // RunWorkerAsync does not wait for the worker, so this check sees the views present at
            // this moment, not one the worker is about to add.
            if (TableSchemaViews.Count > 0)
            {
                EnableFinish = true;
                HasAnyTable = true;
            }
            else
            {
                if ((Data as SchemaInfo).TreeNodeType == NodeType.Stored_Procedures)
                {
                    iAlertBoxService.Show(ResourceWrapper.AlertBoxInformationNoData, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }
            // Listeners are told about the added item except for Tabular, OData, OleDB and Excel
            // connections.
            if (Data != null && ConnectionType !=  ConnectionProviderType.Tabular && ConnectionType != ConnectionProviderType.OData && ConnectionType != ConnectionProviderType.OleDB && ConnectionType != ConnectionProviderType.Excel)
            {
                OnItemAdded(new SelectedTableEvents() { SchemaInfo = droppedData });
            }

            // Log the TableName/ColumnName when user drag on data design view.
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Dropped Item", droppedData.ColumnName);
            // Log entries record the dropped item's table, the connection type and how many tables
            // are now selected.
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Table name of dropped item", droppedData.TableName);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ConnectionType", this.ConnectionType.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("TableCount", _selectedTables.Count.ToString());
            // Column data types are logged for relational sources only, one entry per column keyed
            // as "SchemaInfo:" plus the column name.
            if (ConnectionType != ConnectionProviderType.Multidimensional && ConnectionType != ConnectionProviderType.Pas && droppedData.SchemaInfoCollection != null
                && droppedData.SchemaInfoCollection.Count > 0)
            {
                for (var i = 0; i < droppedData.SchemaInfoCollection.Count; i++)
                {
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("SchemaInfo:" + droppedData.SchemaInfoCollection[i].ColumnName, "DataType:" + droppedData.SchemaInfoCollection[i].DataType);
                }
            }

            // Log the Module name and Method description when table added on data design view.
            DesignerLogManager.EventLogger.LogEvent("Table dropped in Data design view", DesignerLogManager.EventLogger.Module.DataDesign);
        }
        /// <summary>
        /// This method removes the current table from the selection and resets its selection state.
        /// </summary>
        /// <param name="sender">current instance</param>
        /// <param name="e">event arguments</param>
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Reverses a pending drop: the table leaves the selection, and Data is cleared last,
            // after listeners are told.
            SelectedTables.Remove(Data as SchemaInfo);
            // Collapsing and then expanding runs both setter paths, and the saved value then
            // restores the node's original expansion state.
            var isExpand = (Data as SchemaInfo).IsExpanded;
            (Data as SchemaInfo).IsExpanded = false;
            (Data as SchemaInfo).IsExpanded = true;
            (Data as SchemaInfo).IsExpanded = isExpand;
            (Data as SchemaInfo).IsSelected = false;
            OnItemRemoved(new SelectedTableEvents() { SchemaInfo = Data as SchemaInfo });
            Data = null;
        }
        private void AddTableSchemaView(int index, double left, double top)
        {
           // Each call builds a new view, so the Contains check below only guards against the same
           // instance being added twice.
           var tableSchemaView = new TableSchemaView
            {
                IsDipMode = IsDipMode
            };
            // Multidimensional sources get a command binding that routes the view's checkbox
            // command to its SSAS click handler.
            if (ConnectionType == ConnectionProviderType.Multidimensional)
            {
                tableSchemaView.CommandBindings.Add(new CommandBinding(DashboardCommands.SsasTableSchemaCheckboxCommand, (tableSchemaView.SsasCheckbox_Click)));
            }
            tableSchemaView.InitialFilterList = InitialFilterList;
            tableSchemaView.SchemaInfoEdited += TableSchemaView_SchemaInfoEdited;
            tableSchemaView.TableSchemaRemoved += TableSchemaView_TableSchemaRemoved;
            // The view shows ClonedSchema, which is the parent table when a single column was
            // dropped.
            tableSchemaView.SelectedTable = ClonedSchema;
            tableSchemaView.FieldListVisibility = Visibility.Visible;
            if (!TableSchemaViews.Contains(tableSchemaView))
            {
                TableSchemaViews.Add(tableSchemaView);
            }
            // The position is applied to the view at the given index, not necessarily the one just
            // created. The no-parameter stored-procedure path passes index 0 with left 100 and top
            // 100.
            Canvas.SetTop(TableSchemaViews[index], top);
            Canvas.SetLeft(TableSchemaViews[index], left);
        }     
	}
}
