/*
 * Removes a table from the data design surface and undoes its effects on the shared view-model
 * state. It first finds every table that depends on the chosen one through
 * DataEngine.TableRelations. Depending on whether there are dependents, it asks the user to
 * confirm a loss of expression fields, filter columns or dependent tables, and every "No" answer
 * rewires the view's events and returns before anything is changed. Once confirmed, it clears
 * filters, relations, selection lists, schema details, expression fields and data-blending joins.
 * Last, it regenerates the create-table query for SQL-style providers and resets the preview and
 * wizard flags according to how many views remain.
 */
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.Dashboard.Serialization.Serialization.DataSources;
using Syncfusion.UI.Xaml.Grid;
using DashboardApplication.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DashboardApplication.ViewModel;
namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DataDesignViewModel : DashboardApplication.ViewModel.ViewModelBase, DashboardApplication.DataConnection.ViewModel.IDataDesignViewModel, System.IDisposable
    {
        /// <summary>
        /// Entry point for removing one TableSchemaView. The steps are order-sensitive: dependents
        /// are computed first, all prompts come before any mutation, and SelectedTables,
        /// TableSchemaViews, SchemaInfoCollectionDetails, InitialFilterList and DataEngine are then
        /// edited in sequence. Later steps look tables up by UniqueColumnName or Key, so the
        /// earlier removals change what they find.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal void TableSchemaRemove(DashboardApplication.CustomControls.TableSchemaView schemaView)
        {
            // relatedTables ends up holding every table reachable from the selected one through
            // child relations, excluding the selected table itself. When it is empty, the
            // single-table path is taken throughout the method.
            System.Collections.Generic.List<string> relatedTables;
            System.Collections.Generic.List<string> childTables = new System.Collections.Generic.List<string>();
            relatedTables = new System.Collections.Generic.List<string>();
            // Without any relations both lists stay empty, so the table is treated as having no
            // dependents.
            if (DataEngine.TableRelations != null && DataEngine.TableRelations.Count > 0)
            {
                // Getting child tables

                GetChildTables(schemaView.SelectedTable.UniqueColumnName, childTables);
                // The selected table is removed from the list even if GetChildTables put it there,
                // so it never appears among its own dependents.
                childTables.Remove(schemaView.SelectedTable.UniqueColumnName);
                relatedTables.AddRange(childTables);
                
                // Expands the dependent set until a pass adds nothing, measured by the list count.
                // For example, with relations A→B and B→C and A selected, the first pass starts
                // from [B]. If GetChildTables(B) appends C, the count goes from 1 to 2 and another
                // pass runs over the snapshot [B, C].
                do
                {
                    // The loop enumerates a snapshot because GetChildTables appends to
                    // relatedTables, and changing a List during foreach throws
                    // InvalidOperationException.
                    childTables = relatedTables.ToList();
                    foreach (string i in childTables)
                    {
                        GetChildTables(i, relatedTables);
                    }
                    // Removed again on every pass because a relation chain may lead back to the
                    // selected table.
                    relatedTables.Remove(schemaView.SelectedTable.UniqueColumnName);

                } while (childTables.Count != relatedTables.Count);
            }
            if (schemaView != null)
            {
                // Only a table with no dependents gets the expression-field and filter-column
                // checks below.
                if (relatedTables.Count == 0)
                {
                    // The entry whose Key equals ExpressionKey holds the expression fields;
                    // available becomes true when any expression's formatted text contains the key
                    // of one of this table's columns.
                    var schemaInfo = SchemaInfoCollectionDetails.Find(schema => schema.Key == ExpressionKey);
                    var available = false;
                    var available1 = false;
                    if (schemaInfo != null)
                    {
                        foreach (var key in schemaInfo.SchemaInfoCollection)
                        {
                            foreach (var key1 in schemaView.SelectedTable.SchemaInfoCollection)
                            {
                                // This is a plain substring test on the formatted expression text,
                                // so any expression whose text contains the column key counts as a
                                // reference.
                                if (key.Expression.FormattedExpression.Contains(key1.Key))
                                {
                                    available = true;
                                    break;
                                }
                            }
                            if (available)
                            {
                                break;
                            }
                        }
                    }
                    // available1 becomes true when any initial filter's column key equals the key
                    // of a column in the table being removed.
                    if (InitialFilterList != null && InitialFilterList.Count > 0)
                    {
                        foreach (var key in InitialFilterList)
                        {
                            foreach (var value in schemaView.SelectedTable.SchemaInfoCollection)
                            {
                                if (key.ColumnInfo.Key.Equals(value.Key))
                                {
                                    available1 = true;
                                    break;
                                }
                            }
                            if (available1)
                            {
                                break;
                            }
                        }
                    }
                    // The warnings appear only when more than one table is selected. The
                    // expression-field warning takes precedence, so when both flags are set only
                    // that prompt is shown.
                    if (available && SelectedTables.Count > 1)
                    {
                        if (iAlertBoxService.Show(ResourceWrapper.DeleteMergedTableWithExpressionFields, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.No)
                        {
                            // Answering No rewires the view's events and leaves every collection
                            // as it was.
                            schemaView.WireEvents();
                            return;
                        }
                    }
                    else if (available1 && SelectedTables.Count > 1)
                    {
                        if (iAlertBoxService.Show(ResourceWrapper.DeleteMergedTableWithFilterColumns, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.No)
                        {
                            schemaView.WireEvents();
                            return;
                        }
                    }
                    // Clears the expression-table marker on the removed view and on whichever view
                    // still carries one. SingleOrDefault throws if two views have ExpressionTable
                    // set, so at most one may hold it.
                    if (schemaInfo != null)
                    {
                        schemaView.ExpressionTable = null;
                        var removeTable = TableSchemaViews.SingleOrDefault(i => (i.ExpressionTable != null));
                        if (removeTable != null)
                        {
                            removeTable.ExpressionTable = null;
                        }
                    }
                }
               
                // Dependent tables need an explicit confirmation that names each of them.
                if (relatedTables.Count > 0)
                {
                    // The message is the header, a blank line, one " - name" line per dependent, a
                    // blank line, then the question. For dependents [Orders, Items] the body reads
                    // " - Orders" and " - Items" on separate lines.
                    var messageList = ResourceWrapper.FollowingTableWillBeRemoved + Environment.NewLine + Environment.NewLine;
                    messageList = relatedTables.Aggregate(messageList, (current, item) => current + " - " + item + Environment.NewLine);
                    messageList += Environment.NewLine;
                    messageList += ResourceWrapper.DoYouWishToContinue + Environment.NewLine;
                    if (iAlertBoxService.Show(messageList,
                        ResourceWrapper.DataConnectionHeaderTextDashboardDesigner, MessageBoxButton.YesNo,
                        MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None) ==
                        MessageBoxResult.No)
                    {
                        schemaView.WireEvents();
                        // For these providers, declining regenerates the create-table query before
                        // the method returns.
                        if (ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SqlServer ||
                            ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.PostgreSQL ||
                            ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.MySQL ||
                            ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.CSV ||
                            ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.ODBC
                            )
                        {
                            // Cancelling rebuilds the query so it stays in step with the current
                            // view state.
                            GenerateCreateTableQuery();
                        }
                        return;
                    }
                }
                // Filters on the removed table's columns are dropped. For OData every filter is
                // cleared regardless of table.
                if (InitialFilterList != null)
                {
                    if (ConnectionType != Syncfusion.Dashboard.Base.Data.ConnectionProviderType.ODataService)
                    {
                        // Indices are gathered first and the matching objects are removed
                        // afterwards, so removals do not shift positions while the index loop is
                        // still running.
                        var indexList = new List<int>();
                        for (int j = 0; j < InitialFilterList.Count; j++)
                        {
                            if (schemaView.SelectedTable.SchemaInfoCollection.Exists(i => i.UniqueColumnName.Equals(InitialFilterList[j].ColumnInfo.UniqueColumnName)))
                            {
                                indexList.Add(j);
                            }
                        }
                        var tempFilterColumn = new List<FilterColumn>();
                        indexList.ForEach(i => tempFilterColumn.Add(InitialFilterList[i]));
                        tempFilterColumn.ForEach(i => InitialFilterList.Remove(i));
                        tempFilterColumn.Clear();
                    }
                    else
                    {
                        // Walking backwards from Count - 1 removes every element without skipping
                        // any, because each RemoveAt leaves the remaining lower indices unchanged.
                        for (int i = InitialFilterList.Count - 1; i >= 0; i--)
                        {
                            InitialFilterList.RemoveAt(i);
                        }
                    }
                }

                // table default unselect
                var availableResult = schemaView.SelectedTable.IsExpanded;
                // Setting false and then true guarantees the property really changes at least
                // once, whatever its starting value, before the original value is restored.
                schemaView.SelectedTable.IsExpanded = false;
                schemaView.SelectedTable.IsExpanded = true;
                schemaView.SelectedTable.IsExpanded = availableResult;
                // On the single-table path ItemRemoved is raised here. The dependent path raises
                // it later, once for the selected view and once for each removed dependent view.
                if (relatedTables.Count == 0)
                {
                    OnItemRemoved(new SelectedTableEvents { SchemaInfo = schemaView.SelectedTable });
                }
                // The query is rebuilt for SqlServer outside query mode and for PostgreSQL, MySQL,
                // CSV and ODBC in any mode.
                if ((!IsQueryMode && (ConnectionType ==
                                        Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SqlServer)) ||
                    (ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.PostgreSQL || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.MySQL || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.CSV || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.ODBC))
                {
                    GenerateCreateTableQuery();
                }
                // Parameters are cleared once any confirmation has been accepted.
                DataEngine.Parameters.Clear();
                // Dependent-table path: removes the relations, the selected view and every
                // dependent view that matches a supported provider.
                if (relatedTables.Count > 0)
                {
                    
                    if (DataEngine.TableRelations != null && DataEngine.TableRelations.Count > 0)
                    {
                        // With exactly two entries in SchemaInfoCollectionDetails, all relations
                        // are cleared at once. Otherwise the relations of each dependent and of
                        // the selected table are removed one by one.
                        if (SchemaInfoCollectionDetails.Count == 2)
                        {
                            DataEngine.TableRelations.Clear();
                        }
                        else
                        {
                            // After this line relatedTables also contains the selected table. The
                            // loop further down still skips it, because its view has already left
                            // TableSchemaViews and so the lookup yields null.
                            relatedTables.Add(schemaView.SelectedTable.UniqueColumnName);
                            foreach (var item in relatedTables)
                            {
                                RemoveTableRelation(item);
                            }
                        }
                        if (DataEngine.TableRelations.Count == 0)
                        {
                            HasRelatedTable = false;
                        }
                    }
                    // The removed table's columns return to their default data types and their
                    // captions revert to the column names.
                    TableSchemaViews.Remove(schemaView);
                    schemaView.SelectedTable.IsSelected = false;
                    schemaView.SelectedTable.SchemaInfoCollection.ForEach(i =>
                    {
                        i.DataType = i.DefaultDataType;
                    });

                    var changedNames =
                        schemaView.SelectedTable.SchemaInfoCollection.FindAll(i => i.ColumnName != i.Caption);
                    changedNames.ForEach(j => { j.Caption = j.ColumnName; });
                    // On this path the whole expression-fields entry is dropped rather than
                    // trimmed field by field.
                    var schemaInfo1 = SchemaInfoCollectionDetails.Find(schema => schema.Key == ExpressionKey);
                    if (schemaInfo1 != null)
                    {
                        SchemaInfoCollectionDetails.Remove(schemaInfo1);
                        schemaView.ExpressionTable = null;
                        var removeTable = TableSchemaViews.SingleOrDefault(i => (i.ExpressionTable != null));
                        if (removeTable != null)
                        {
                            removeTable.ExpressionTable = null;
                        }
                    }
                    // Removes the details entry for the selected table, matched by
                    // UniqueColumnName.
                    if (SchemaInfoCollectionDetails.Count > 0)
                    {
                        if (SchemaInfoCollectionDetails.Any(i => i.UniqueColumnName == schemaView.SelectedTable.UniqueColumnName))
                        {   
                            SchemaInfoCollectionDetails.Remove(SchemaInfoCollectionDetails.FirstOrDefault(i => i.UniqueColumnName == schemaView.SelectedTable.UniqueColumnName));
                        }
                    }
                    // After the direct Remove, entries whose UniqueColumnName matches the removed
                    // table's are deselected and removed from SelectedTables.
                    SelectedTables.Remove(schemaView.SelectedTable);
                    for (int index = 0; index < SelectedTables.Count; index++)
                    {
                        if (SelectedTables[index].UniqueColumnName.Equals(schemaView.SelectedTable.UniqueColumnName))
                        {
                            SelectedTables[index].IsSelected = false;
                            SelectedTables.RemoveAt(index);
                        }
                    }
                    TableSchemaViews.Remove(schemaView);
                    schemaView.SelectedTable.IsSelected = false;
                    // Same toggle as above: the property changes at least once before its original
                    // value is restored.
                    var isExpanded = schemaView.SelectedTable.IsExpanded;
                    schemaView.SelectedTable.IsExpanded = false;
                    schemaView.SelectedTable.IsExpanded = true;
                    schemaView.SelectedTable.IsExpanded = isExpanded;
                    OnItemRemoved(new SelectedTableEvents() { SchemaInfo = schemaView.SelectedTable });
                    // The provider test does not depend on the item, so for providers outside this
                    // list no dependent view is removed here. Each name is mapped to its view, and
                    // names without a view, including the selected table added earlier, are
                    // skipped.
                    foreach (var removeTable in relatedTables.Where(item => (ConnectionType ==
                            Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SqlServer || ConnectionType ==
                                Syncfusion.Dashboard.Base.Data.ConnectionProviderType.ODBC || ConnectionType ==
                                Syncfusion.Dashboard.Base.Data.ConnectionProviderType.CSV || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Excel || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.TextFile || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.JSON || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.XML
                                 || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.PostgreSQL || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.MDB || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.MySQL)
                            ).Select(item => TableSchemaViews.FirstOrDefault(p => p.SelectedTable.UniqueColumnName == item)).Where(removeTable => removeTable != null))
                    {
                        // Uses the same index-then-remove pass as above to drop filters on the
                        // dependent table's columns.
                        if (InitialFilterList != null)
                        {
                            var indexList = new List<int>();
                            for (int j = 0; j < InitialFilterList.Count; j++)
                            {
                                if (removeTable.SelectedTable.SchemaInfoCollection.Exists(i => i.UniqueColumnName.Equals(InitialFilterList[j].ColumnInfo.UniqueColumnName)))
                                {
                                    indexList.Add(j);
                                }
                            }
                            var tempFilterColumn = new List<FilterColumn>();
                            indexList.ForEach(i => tempFilterColumn.Add(InitialFilterList[i]));
                            tempFilterColumn.ForEach(i => InitialFilterList.Remove(i));
                            tempFilterColumn.Clear();
                        }
                        // The dependent table is deselected, its captions are reset, its details
                        // entry is removed, and it is taken out of _selectedTables by reference
                        // and by UniqueColumnName.
                        removeTable.SelectedTable.IsSelected = false;
                        var changedNames1 =
                            removeTable.SelectedTable.SchemaInfoCollection.FindAll(i => i.ColumnName != i.Caption);
                        changedNames1.ForEach(j => { j.Caption = j.ColumnName; });

                        if (SchemaInfoCollectionDetails.Count > 0)
                        {
                            if (SchemaInfoCollectionDetails.Any(i => i.UniqueColumnName == removeTable.SelectedTable.UniqueColumnName))
                            {
                                SchemaInfoCollectionDetails.Remove(SchemaInfoCollectionDetails.FirstOrDefault(i => i.UniqueColumnName == removeTable.SelectedTable.UniqueColumnName));
                            }
                        }
                        _selectedTables.Remove(removeTable.SelectedTable);
                        for (int index = 0; index < _selectedTables.Count; index++)
                        {
                            if (_selectedTables[index].UniqueColumnName.Equals(
                                removeTable.SelectedTable.UniqueColumnName))
                            {
                                _selectedTables[index].IsSelected = false;
                                _selectedTables.RemoveAt(index);
                            }
                        }
                        // The dependent view is removed, its IsExpanded value is toggled and
                        // restored, and ItemRemoved is raised for it.
                        TableSchemaViews.Remove(removeTable);
                        var isExpanded1 = removeTable.SelectedTable.IsExpanded;
                        removeTable.SelectedTable.IsExpanded = false;
                        removeTable.SelectedTable.IsExpanded = true;
                        removeTable.SelectedTable.IsExpanded = isExpanded1;
                        OnItemRemoved(new SelectedTableEvents()
                        {
                            SchemaInfo = removeTable.SelectedTable
                        });
                    }
                    // The data grid is refreshed here only for ODBC sources whose server type is
                    // Teradata.
                    if (ConnectionType == ConnectionProviderType.ODBC && OdbcDbmsServerType == OdbcDbmsType.Teradata)
                    {
                        UpdateDataGridData();
                    }
                }
                else
                {
                    // Single-table path: the view is removed, and the table is deselected and
                    // collapsed, with its captions reset to the column names.
                    TableSchemaViews.Remove(schemaView);
                    schemaView.SelectedTable.IsSelected = false;
                    schemaView.SelectedTable.IsExpanded = false;
                    schemaView.SelectedTable.SchemaInfoCollection.FindAll(i => i.ColumnName != i.Caption).ForEach(j => { j.Caption = j.ColumnName; });
                    // For stored procedures, every selected entry with the same Caption is
                    // removed, along with the procedure name, the parameter-info procedure name
                    // and the temporary table name. ToList lets entries be removed while
                    // iterating.
                    if (DataEngine.ConnectionOption == ConnectionOption.StoredProcedure)
                    {
                        foreach (var item in SelectedTables.ToList())
                        {
                            if (item.Caption == schemaView.SelectedTable.Caption)
                            {
                                SelectedTables.Remove(item);
                            }
                        }
                        DataEngine.StoredProcedureName = null;
                        DataEngine.StoredProcedureParameterInfo.StoredProcedureName = null;
                        DataEngine.TemporaryTableName = null;
                    }
                    else
                    {
                        SelectedTables.Remove(schemaView.SelectedTable);
                    }
                    // Afterwards, entries whose UniqueColumnName matches the removed table's are
                    // deselected and removed from SelectedTables.
                    for (int index = 0; index < SelectedTables.Count; index++)
                    {
                        if (SelectedTables[index].UniqueColumnName.Equals(schemaView.SelectedTable.UniqueColumnName))
                        {
                            SelectedTables[index].IsSelected = false;
                            SelectedTables.RemoveAt(index);
                        }
                    }
                    // Only relations involving this table are removed, and HasRelatedTable turns
                    // false once none remain.
                    if (DataEngine.TableRelations != null && DataEngine.TableRelations.Count > 0)
                    {
                        RemoveTableRelation(schemaView.SelectedTable.UniqueColumnName);
                        if (DataEngine.TableRelations.Count == 0)
                            HasRelatedTable = false;
                    }
                }

                // A blending join is removed only when the removed table's data source is on one
                // side and that side's join column belongs to this table in
                // OriginalSchemaInfoCollection. The loop walks a copy so removing from the live
                // list is allowed.
                if ((DataEngine.MultiDataSourceJoinRelations != null &&
                 DataEngine.MultiDataSourceJoinRelations.Count > 0))
                {
                    var isRemoveQuery = false;
                    List<MultiDataSourceJoinRelation> list = new List<MultiDataSourceJoinRelation>(DataEngine.MultiDataSourceJoinRelations);
                    foreach (var MultiRelationItem in list)
                    {
                        if ((MultiRelationItem.LeftDataSource == schemaView.SelectedTable.DataSourceName) || (MultiRelationItem.RightDataSource == schemaView.SelectedTable.DataSourceName))
                        {
                            var dataEngineTable = DataEngine.OriginalSchemaInfoCollection.FirstOrDefault(j => j.UniqueColumnName == schemaView.SelectedTable.UniqueColumnName);
                            if (dataEngineTable != null && ((MultiRelationItem.LeftDataSource == schemaView.SelectedTable.DataSourceName && dataEngineTable.SchemaInfoCollection.Any(i => i.UniqueColumnName == MultiRelationItem.LeftDataSourceColumn)) ||
                                          (MultiRelationItem.RightDataSource == schemaView.SelectedTable.DataSourceName && dataEngineTable.SchemaInfoCollection.Any(i => i.UniqueColumnName == MultiRelationItem.RightDataSourceColumn))))
                            {
                                DataEngine.MultiDataSourceJoinRelations.Remove(MultiRelationItem);
                                isRemoveQuery = true;
                            }
                        }
                    }

                    // When any join was removed, every engine in RdbDictionary receives this
                    // engine's join list, the blending engines are rebuilt from the relational
                    // engines, and widgets are refreshed.
                    if (isRemoveQuery)
                    {
                        if (DataSourceWizardViewModel.RdbDictionary != null && DataSourceWizardViewModel.RdbDictionary.Count > 0)
                        {
                            DataSourceWizardViewModel.RdbDictionary.ForEach(i => { i.Value.DataEngine.MultiDataSourceJoinRelations = DataEngine.MultiDataSourceJoinRelations; });
                            BlendingDataEngine.GetBlendingEngines(DataSourceWizardViewModel.GetRelationalEngines());
                            MainWindow.RefreshWidgetsForDataBlendingRelationshipUpdate();
                        }
                    }
                }

                #region Expression Field Handling
                // Trims the expression-fields entry, the one whose ColumnName is
                // ExpressionFieldsText and whose Key is ExpressionKey, so that no expression still
                // refers to a removed column.
                if (SchemaInfoCollectionDetails != null && SchemaInfoCollectionDetails.Any(i => i.ColumnName == DashboardApplication.Localization.ResourceWrapper.ExpressionFieldsText && i.Key == this.ExpressionKey))
                {
                    var grandParentSchemaInfo = SchemaInfoCollectionDetails.FirstOrDefault(i => i.ColumnName == DashboardApplication.Localization.ResourceWrapper.ExpressionFieldsText && i.Key == this.ExpressionKey);
                    if (grandParentSchemaInfo != null)
                    {
                        // The loop below walks expressionSchemaInfo's fields, while removals go to
                        // the entry looked up in SchemaInfoCollectionDetails by the same
                        // UniqueColumnName.
                        var expressionSchemaInfo = grandParentSchemaInfo.Clone() as SchemaInfo;
                        // Clone the ExpressionFields table
                        if (expressionSchemaInfo != null)
                        {
                            // With no tables left, every expression field is cleared and the whole
                            // entry is removed.
                            if (SelectedTables.Count == 0)
                            {
                                SchemaInfoCollectionDetails.FirstOrDefault(i => i.UniqueColumnName == expressionSchemaInfo.UniqueColumnName).SchemaInfoCollection.Clear();
                                SchemaInfoCollectionDetails.Remove(SchemaInfoCollectionDetails.FirstOrDefault(i => i.UniqueColumnName == expressionSchemaInfo.UniqueColumnName));
                            }
                            else
                            {
                                expressionSchemaInfo.SchemaInfoCollection.ForEach(i =>
                                {
                                    // A field is removed when the removed table's TreeNodeType is
                                    // DesignType, or when its formatted expression contains the
                                    // key of any of that table's columns. A field with a null
                                    // formatted expression is removed only in the DesignType case.
                                    if (schemaView.SelectedTable.TreeNodeType == ParameterValueList.DesignType || (i.Expression.FormattedExpression!=null && schemaView.SelectedTable.SchemaInfoCollection.Any(j => i.Expression.FormattedExpression.Contains(j.Key))))
                                    {
                                        SchemaInfoCollectionDetails.FirstOrDefault(j => j.UniqueColumnName == expressionSchemaInfo.UniqueColumnName).SchemaInfoCollection.Remove(SchemaInfoCollectionDetails.FirstOrDefault(j => j.UniqueColumnName == expressionSchemaInfo.UniqueColumnName).SchemaInfoCollection.FirstOrDefault(j => j.UniqueColumnName == i.UniqueColumnName));
                                    }
                                });
                                // An entry left with no fields is removed from the details.
                                if (grandParentSchemaInfo.SchemaInfoCollection.Count == 0)
                                {
                                    SchemaInfoCollectionDetails.Remove(SchemaInfoCollectionDetails.FirstOrDefault(i => i.UniqueColumnName == expressionSchemaInfo.UniqueColumnName));
                                }
                            }
                        }
                    }
                }
                #endregion

                // The details entry is matched by UniqueColumnName first and by Key as a fallback,
                // and at most one entry is removed.
                if (SchemaInfoCollectionDetails.Count > 0 && SchemaInfoCollectionDetails.Any(i => i.UniqueColumnName == schemaView.SelectedTable.UniqueColumnName))
                {
                    SchemaInfoCollectionDetails.Remove(SchemaInfoCollectionDetails.FirstOrDefault(i => i.UniqueColumnName == schemaView.SelectedTable.UniqueColumnName));
                }
                else if (SchemaInfoCollectionDetails.Count > 0)
                {
                    if (SchemaInfoCollectionDetails.Any(i => i.Key == schemaView.SelectedTable.Key))
                    {
                        SchemaInfoCollectionDetails.Remove(SchemaInfoCollectionDetails.FirstOrDefault(i => i.Key == schemaView.SelectedTable.Key));
                    }
                }
                if (ConnectionType != ConnectionProviderType.Teradata)    //When removing the table we are checking here
                {
                    SetDefaultUniqueCaption();
                }
                // Nested entries in SelectedSchemaInfo matching the removed table take its
                // IsSelected value, which both paths above have already set to false.
                if (SelectedSchemaInfo != null)
                {
                    var collection = SelectedSchemaInfo.SchemaInfoCollection.SelectMany(item => item.SchemaInfoCollection, (item, selectedtable) => new { item, selectedtable }).Where(a => a.selectedtable.UniqueColumnName == schemaView.SelectedTable.UniqueColumnName).Select(a => a.selectedtable);
                    foreach (var schema in collection)
                    {
                        schema.IsSelected = schemaView.SelectedTable.IsSelected;
                    }
                    // For non-OData sources, each top-level column gets its default data type
                    // back, its changed flag cleared, a January fiscal-year start and the Calendar
                    // fiscal format.
                    if (ConnectionType != ConnectionProviderType.ODataService)
                    {
                        SelectedSchemaInfo.SchemaInfoCollection.ForEach(schema =>
                        {
                            schema.DataType = schema.DefaultDataType;
                        });
                        SelectedSchemaInfo.SchemaInfoCollection.ForEach(schema =>
                        {
                            schema.IsDataTypeChanged = false;
                        });
                        SelectedSchemaInfo.SchemaInfoCollection.ForEach(schema =>
                        {
                            schema.FiscalYearStart = ResourceWrapper.RelationalSplitButtonHeaderTextMonthJanuary;
                        });
                        SelectedSchemaInfo.SchemaInfoCollection.ForEach(schema =>
                        {
                            schema.FiscalYearFormat = FiscalFormat.Calendar;
                        });
                    }
                    else
                    {
                        // OData columns have no fiscal reset. Their data types are reset down
                        // through complex fields, up to three nested levels below each column.
                        SelectedSchemaInfo.SchemaInfoCollection.ForEach(schema =>
                        {
                            schema.DataType = schema.DefaultDataType;
                            schema.IsDataTypeChanged = false;
                            if (schema.ColumnType == FieldType.ComplexField && schema.SchemaInfoCollection.Count > 0)
                            {
                                schema.SchemaInfoCollection.ForEach(a =>
                                {
                                    a.DataType = a.DefaultDataType;
                                    a.IsDataTypeChanged = false;

                                    if (a.SchemaInfoCollection.Count > 0)
                                    {
                                        a.SchemaInfoCollection.ForEach(b =>
                                        {
                                            b.DataType = b.DefaultDataType;
                                            b.IsDataTypeChanged = false;
                                            if (b.SchemaInfoCollection.Count > 0)
                                            {
                                                b.SchemaInfoCollection.ForEach(c => { c.DataType = c.DefaultDataType; });
                                                b.SchemaInfoCollection.ForEach(c => { c.IsDataTypeChanged = false; });
                                            }
                                        });
                                    }
                                });
                            }
                        });
                    }
                }

            }

            // Uses the same provider condition as before, now evaluated even when schemaView is
            // null.
            if ((!IsQueryMode && (ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SqlServer)) ||
                    (ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.PostgreSQL || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.MySQL || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.CSV || ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.ODBC))
            {
                GenerateCreateTableQuery();
            }
            // The preview state is reset when no view remains. Otherwise the finish button stays
            // enabled.
            EnableExportSelectedItems = false;
            if (TableSchemaViews.Count == 0)
            {
                HasAnyTable = false;
                EnableFinish = false;
                SelectedColumn = null;
                DataPreviewViewModel.GridColumns.Clear();
                DataPreviewViewModel.SelectedRows = string.Empty;
                LoadDataGridOption = true;
                //To collapse the DataPreviewGrid when all the tables are removed
                UpdateDataGridVisibility = Visibility.Collapsed;
            }
            else
            {
                HasAnyTable = true;
                EnableFinish = true;   
            }
            // The engine's table name becomes the Key of the first original schema entry, or null
            // when the collection is empty.
            DataEngine.TableName = OriginalSchemaCollection.Count > 0 ? OriginalSchemaCollection[0].Key : null;
            UpdateDataSourceFile = true;
            ConnectionOption = ConnectionOption.Query;
            // Only RdbDictionary entries whose engine has this data source name are cleaned up.
            if (DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Count > 0)
            {
                foreach (var item in DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary)
                {
                    // Removing Data Blending queries for the removed table
                    if (item.Value.DataEngine.DataSourceName == DataEngine.DataSourceName)
                    {
                        if (item.Value.DataEngine.MultiDataSourceJoinRelations != null && item.Value.DataEngine.MultiDataSourceJoinRelations.Count > 0)
                        {
                            // When this source has no tables left, every join touching it is
                            // removed. Otherwise, any join on this source whose column is missing
                            // from every remaining table is dropped.
                            if (item.Value.DataEngine.OriginalSchemaInfoCollection.Count == 0)
                            {
                                item.Value.DataEngine.MultiDataSourceJoinRelations.RemoveAll(i => (i.LeftDataSource == DataEngine.DataSourceName || i.RightDataSource == DataEngine.DataSourceName));
                            }
                            else
                            {
                                // Left and right sides are checked separately. For example, a join
                                // whose RightDataSource is this source and whose
                                // RightDataSourceColumn matches no column in any remaining table
                                // is removed, even if its left column still exists.
                                item.Value.DataEngine.MultiDataSourceJoinRelations.RemoveAll(i => (i.LeftDataSource == this.DataEngine.DataSourceName && !item.Value.DataEngine.OriginalSchemaInfoCollection.Any(schema => schema.SchemaInfoCollection.Any(k => k.UniqueColumnName == i.LeftDataSourceColumn))));
                                item.Value.DataEngine.MultiDataSourceJoinRelations.RemoveAll(i => (i.RightDataSource == this.DataEngine.DataSourceName && !item.Value.DataEngine.OriginalSchemaInfoCollection.Any(schema => schema.SchemaInfoCollection.Any(k => k.UniqueColumnName == i.RightDataSourceColumn))));
                            }
                        }
                    }
                }
            }
        }
    }
}
