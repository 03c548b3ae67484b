/*
 * Restores saved table and column settings onto the data-design schema tree. Both methods find a
 * table node, overlay captions, types and selection from saved tableCollection entries with the
 * same unique name, and append saved fields the node lacks as unselected entries flagged
 * IsRemovedFromSource. They then rebuild an expression-field group from the first saved table and
 * pass everything to DeserializeDataSources. They share the j field as a cursor into
 * tableCollection: each restored table takes entry j's position and advances j, so tables must be
 * restored in the order tableCollection lists them. DeserializeSchemaItems works on a clone and
 * matches columns by name ignoring case, while DeserializeSelectedTable edits the tree in place
 * and matches exact unique names, nested fields included.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using System.Windows.Threading;
using Syncfusion.Server.Base.Encryption;
using Syncfusion.Windows.Shared;
using SchemaInfo = Syncfusion.Dashboard.Base.Data.SchemaInfo;
using DashboardApplication.ViewModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Input;
using Microsoft.AnalysisServices.AdomdClient;
using Microsoft.Win32;
using CefSharp.Wpf;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Specifies   DataDesignViewModel
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region GetColumns
        /// <summary>
        /// Deserializes the schema items.
        /// </summary>
        /// <param name="viewModel">ViewModel for ReloadColumn </param>
        /// <param name="tableInfo">TableInfo for ReloadColumn </param>
        /// <param name="sourceSchemaInfo">Schema info of the data source the table belongs to.</param>
        public void DeserializeSchemaItems(ReloadColumns viewModel, Table tableInfo, SchemaInfo sourceSchemaInfo)
        {
            // The reload view model's schema item is rebuilt from the current collection and
            // selection before anything else, and this happens even when tableInfo is null; a null
            // tableInfo then skips all restoring.
            viewModel.schemaItem = this.GenerateSourceSchemaInfoCollection(this.schemaInfoCollection, this.selectedItems, viewModel.View.SchemaInfo, viewModel.tableNames, tableInfo, viewModel.viewNames, sourceSchemaInfo);
            if (tableInfo != null)
            {
                // An empty view schema leaves nothing to overlay, so no table is restored and j
                // does not advance.
                if (viewModel.View.SchemaInfo.SchemaInfoCollection.Count > 0)
                {
                    // Update listitem
                    if (viewModel.View.SchemaInfo.SchemaInfoCollection.Any(selectedColumn => this.selectedItems.Any(schema => schema.UniqueColumnName == selectedColumn.UniqueColumnName)))
                    {
                        // Restoring continues only when the view holds an entry whose unique
                        // name equals tableInfo's, which the First call below relies on.
                        if (viewModel.View.SchemaInfo.SchemaInfoCollection.Any(selectedColumn => selectedColumn.UniqueColumnName == tableInfo.UniqueColumnName))
                        {
                            // Add new column to the following list items.
                            var selectedTable = viewModel.View.SchemaInfo.SchemaInfoCollection.First(selectedColumn => selectedColumn.UniqueColumnName == tableInfo.UniqueColumnName).Clone() as SchemaInfo;
                            // Edits from here on go to the object Clone returned, not to the
                            // view's entry. The key, unique name and caption come from the saved
                            // table, so the restored node takes the saved identity.
                            selectedTable.IsSelected = true;
                            selectedTable.Key = tableInfo.TableKey;
                            selectedTable.UniqueColumnName = tableInfo.UniqueColumnName;
                            selectedTable.Caption = tableInfo.Caption;

                            // For each column of the clone, every saved field with the same
                            // ColumnName under CurrentCultureIgnoreCase overwrites its settings,
                            // so "OrderID" and "orderid" match. If several saved fields match one
                            // column, the last one's values remain. Columns with no saved match
                            // keep the values from the view.
                            selectedTable.SchemaInfoCollection.ForEach(selectedColumn => tableInfo.Fields.Where(columnSchemaInfo => selectedColumn.ColumnName.Equals(columnSchemaInfo.ColumnName, StringComparison.CurrentCultureIgnoreCase)).ToList().ForEach(columnSchemaInfo =>
                            {
                                selectedColumn.Caption = columnSchemaInfo.Caption;
                                selectedColumn.DataType = columnSchemaInfo.DataType;
                                selectedColumn.IsDataTypeChanged = columnSchemaInfo.IsDataTypeChanged;
                                selectedColumn.IsFiscalYearStartChanged = columnSchemaInfo.IsFiscalYearStartChanged;
                                selectedColumn.FiscalYearFormat = columnSchemaInfo.FiscalYearFormat;
                                selectedColumn.FiscalYearStart = columnSchemaInfo.FiscalYearStart;
                                selectedColumn.IsSelected = columnSchemaInfo.IsSelected;
                                selectedColumn.UniqueColumnName = columnSchemaInfo.UniqueColumnName;
                                selectedColumn.Key = columnSchemaInfo.Key;
                                // Parent is rebuilt from the saved field's parent through the main
                                // window view model rather than pointing at selectedTable.
                                selectedColumn.Parent = this.mainWindowViewModel.SchemaInfoDeserialization(columnSchemaInfo.Parent);
                            }));

                            // Update pre added table columns with default items.
                            tableInfo.Fields.ForEach(columnSchemaInfo =>
                            {
                                // Saved fields with no column of the same name, using the same
                                // case-insensitive compare, are appended as unselected and flagged
                                // IsRemovedFromSource. Enum.Parse needs SummaryType to hold a
                                // SummaryType member name: null throws ArgumentNullException and
                                // an unknown name throws ArgumentException, which ends the restore
                                // before DeserializeDataSources and before j advances.
                                if (!selectedTable.SchemaInfoCollection.Any(selectedColumn => selectedColumn.ColumnName.Equals(columnSchemaInfo.ColumnName, StringComparison.CurrentCultureIgnoreCase)))
                                    selectedTable.SchemaInfoCollection.Add(new SchemaInfo
                                    {
                                        Key = columnSchemaInfo.Key,
                                        ColumnName = columnSchemaInfo.ColumnName,
                                        UniqueColumnName = columnSchemaInfo.UniqueColumnName,
                                        ActualDataType = columnSchemaInfo.ActualDataType,
                                        DataType = columnSchemaInfo.DataType,
                                        DefaultDataType = columnSchemaInfo.DefaultDataType,
                                        IsDataTypeChanged = columnSchemaInfo.IsDataTypeChanged,
                                        SummaryType = (Syncfusion.Dashboard.Base.Engine.SummaryType)Enum.Parse(typeof(Syncfusion.Dashboard.Base.Engine.SummaryType), columnSchemaInfo.SummaryType),
                                        Caption = columnSchemaInfo.Caption,
                                        SortDirection = columnSchemaInfo.SortDirection,
                                        DisplaySeries = columnSchemaInfo.DisplaySeries,
                                        Expression = columnSchemaInfo.Expression,
                                        IsExpression = columnSchemaInfo.IsExpression,
                                        IsAggregation = columnSchemaInfo.IsAggregation,
                                        IsAllowDbNull = columnSchemaInfo.IsAllowDbNull,
                                        DataSourceName = columnSchemaInfo.DataSourceName,
                                        TableName = columnSchemaInfo.TableName,
                                        IsInclude = columnSchemaInfo.IsInclude,
                                        IsPrimaryKey = columnSchemaInfo.IsPrimaryKey,
                                        IsForeignKey = columnSchemaInfo.IsForeignKey,
                                        IsFiscalYearStartChanged = columnSchemaInfo.IsFiscalYearStartChanged,
                                        FiscalYearStart = columnSchemaInfo.FiscalYearStart,
                                        FiscalYearFormat = columnSchemaInfo.FiscalYearFormat,
                                        PrimaryKeyColumn = columnSchemaInfo.PrimaryKeyColumn,
                                        FormatProperties = columnSchemaInfo.FormatProperties,
                                        IsSelected = false,
                                        Parent = selectedTable,
                                        IsRemovedFromSource = true
                                    });
                            });

                            // Set treeviewitem with default items.
                            foreach (var t in this.tableCollection.Where(t => t.UniqueColumnName.Equals(selectedTable.UniqueColumnName, StringComparison.CurrentCultureIgnoreCase)))
                            {
                                // For each saved table with the same unique name, a column ends up
                                // selected only when that table has a selected field with the same
                                // unique name. Every other column is cleared, including those
                                // appended just above. This overrides the IsSelected copied
                                // earlier, and when several saved tables match, the last one
                                // decides.
                                selectedTable.SchemaInfoCollection.ForEach(schema =>
                                {
                                    if (t.Fields.Any(treeViewSelectedTable => treeViewSelectedTable.UniqueColumnName.Equals(schema.UniqueColumnName, StringComparison.CurrentCultureIgnoreCase) && treeViewSelectedTable.IsSelected))
                                        schema.IsSelected = true;
                                    else
                                    {
                                        schema.IsSelected = false;
                                    }
                                });
                            }

                            // Expression fields are read from the first saved table only,
                            // whichever table is being restored. Where is lazy, so the Any check
                            // and the foreach below each walk Fields again.
                            var expressionFields =
                               this.tableCollection.FirstOrDefault()
                                  .Fields.Where(fields => fields.IsExpression);
                            if (expressionFields.Any())
                            {
                                // A new group node is assigned to the shared expressionSchemaInfo
                                // field here. When there are no expression fields, the field keeps
                                // whatever it held before, and that value is what reaches
                                // DeserializeDataSources.
                                expressionSchemaInfo = new SchemaInfo()
                                {
                                    ColumnName = "Expression Fields",
                                    IsExpression = true,
                                    IsSelected = true,
                                    TreeNodeType = NodeType.Group,
                                    Key = this.ExpressionKey,
                                };

                                // Each expression field becomes a selected child with ColumnType
                                // Expression and summary Sum. The Where filter is checked lazily
                                // per item against the growing group, so among fields sharing a
                                // Key only the first is kept: keys A, B, A give two children, A
                                // and B.
                                foreach (var exp in expressionFields.Select(expItem =>
                                    new SchemaInfo()
                                    {
                                        ColumnName = expItem.ColumnName,
                                        UniqueColumnName = expItem.UniqueColumnName,
                                        Key = expItem.Key,
                                        DataType = expItem.DataType,
                                        IsExpression = expItem.IsExpression,
                                        Expression = expItem.Expression,
                                        ColumnType = FieldType.Expression,
                                        SummaryType = SummaryType.Sum,
                                        Format = expItem.Format,
                                        FormatProperties = expItem.FormatProperties,
                                        DataSourceName = expItem.DataSourceName,
                                        Parent = expressionSchemaInfo,
                                        Caption = expItem.Caption,
                                        TableName = expItem.TableName,
                                        IsSelected = true
                                    }).Where(exp => !expressionSchemaInfo.SchemaInfoCollection.Any(ex => ex.Key == exp.Key)))
                                {
                                    // Adding to the group while the foreach runs works because the
                                    // loop enumerates the saved Fields, not the group's own
                                    // collection.
                                    expressionSchemaInfo.SchemaInfoCollection.Add(exp);
                                }

                            }
                            // The position comes from tableCollection entry j, not from the saved
                            // table matched by name, so j must line up with the order in which
                            // tables are restored.
                            this.DeserializeDataSources(selectedTable,
                                this.tableCollection[this.j].LocationX, this.tableCollection[this.j].LocationY, this.expressionSchemaInfo);
                            // Advancing j gives the next restored table the next saved position. A
                            // call that returns early leaves j unchanged.
                            this.j++;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Restores the saved state of the table whose unique name matches the given column.
        /// </summary>
        /// <param name="column">Unique name of the table to restore.</param>
        public void DeserializeSelectedTable(string column)
        {
            // Every data source node is expanded, whether or not it contains the requested table.
            this.schemaInfoCollection.ForEach(sourceSchemaInfo =>
            {
                sourceSchemaInfo.IsExpanded = true;
                sourceSchemaInfo.SchemaInfoCollection.ForEach(item =>
                {
                    // string.Equals here is ordinal and case-sensitive, and a null column throws
                    // NullReferenceException at the first child visited. Each matching child
                    // across all data sources is restored and consumes one j position.
                    if (column.Equals(item.UniqueColumnName))
                    {
                        // Unlike DeserializeSchemaItems, the item itself is edited, so changes
                        // appear directly in schemaInfoCollection. It is marked selected and
                        // collapsed.
                        var selectedTable = item;
                        selectedTable.IsSelected = true;
                        selectedTable.IsExpanded = false;

                        // Update the table columns with the saved items.
                        foreach (var t1 in this.tableCollection.Where(table => table.UniqueColumnName == selectedTable.UniqueColumnName))
                        {
                            // When several saved tables share the unique name, each one overlays
                            // in turn and the last caption stays.
                            selectedTable.Caption = t1.Caption;
                            selectedTable.SchemaInfoCollection.ForEach(t =>
                            {
                                // Selection is reset before saved values are applied. Measures
                                // clear their own flag and other columns clear their children, so
                                // only what the saved fields mark as selected is switched back on.
                                if (t.ColumnType == FieldType.Measure)
                                    t.IsSelected = false;
                                else
                                {
                                    t.SchemaInfoCollection.ForEach(k => k.IsSelected = false);
                                }

                                t1.Fields.ForEach(l =>
                                {
                                    // Measures match on unique name alone and take the saved
                                    // caption, type-change flag and selection.
                                    if (l.ColumnType == FieldType.Measure && l.ColumnType == t.ColumnType)
                                    {
                                        if (t.UniqueColumnName == l.UniqueColumnName)
                                        {
                                            t.Caption = l.Caption;
                                            t.IsDataTypeChanged = l.IsDataTypeChanged;
                                            t.IsSelected = l.IsSelected;
                                            // The existing child collection is replaced, not
                                            // merged, by one deserialized from the saved
                                            // FieldInfoCollection.
                                            t.SchemaInfoCollection = this.mainWindow.ViewModel.SchemaInfoCollectionDeserialization(l.FieldInfoCollection);
                                        }
                                    }
                                    else if (t.UniqueColumnName == l.UniqueColumnName && l.ColumnType == t.ColumnType)
                                    {
                                        // Non-measure columns with the same unique name and column
                                        // type are updated child by child. Each saved FieldInfo
                                        // overwrites the child with the equal unique name and
                                        // replaces that child's own collection.
                                        foreach (var fieldInfo in l.FieldInfoCollection)
                                        {
                                            foreach (var schema in t.SchemaInfoCollection)
                                            {
                                                if (fieldInfo.UniqueColumnName == schema.UniqueColumnName)
                                                {
                                                    schema.Caption = fieldInfo.Caption;
                                                    schema.IsDataTypeChanged = fieldInfo.IsDataTypeChanged;
                                                    schema.IsSelected = fieldInfo.IsSelected;
                                                    // The column's own selection is copied only when at
                                                    // least one child matched, so a column whose
                                                    // children all fail to match keeps its existing
                                                    // IsSelected.
                                                    t.IsSelected = l.IsSelected;
                                                    schema.SchemaInfoCollection = this.mainWindow.ViewModel.SchemaInfoCollectionDeserialization(fieldInfo.FieldInfoCollection);
                                                }
                                            }
                                        }
                                    }
                                });
                            });

                            // Saved fields missing from the node, compared by exact unique name,
                            // are appended as unselected and flagged IsRemovedFromSource, with
                            // their child fields deserialized. SummaryType follows the same
                            // Enum.Parse rule as in DeserializeSchemaItems.
                            t1.Fields.ForEach(l =>
                            {
                                if (!selectedTable.SchemaInfoCollection.Any(addedTableSchema => addedTableSchema.UniqueColumnName == l.UniqueColumnName))
                                    selectedTable.SchemaInfoCollection.Add(new SchemaInfo
                                    {
                                        Key = l.Key,
                                        ColumnName = l.ColumnName,
                                        UniqueColumnName = l.UniqueColumnName,
                                        ActualDataType = l.ActualDataType,
                                        DataType = l.DataType,
                                        DefaultDataType = l.DefaultDataType,
                                        IsDataTypeChanged = l.IsDataTypeChanged,
                                        SummaryType = (Syncfusion.Dashboard.Base.Engine.SummaryType)Enum.Parse(typeof(Syncfusion.Dashboard.Base.Engine.SummaryType), l.SummaryType),
                                        Caption = l.Caption,
                                        SortDirection = l.SortDirection,
                                        DisplaySeries = l.DisplaySeries,
                                        Expression = l.Expression,
                                        IsExpression = l.IsExpression,
                                        IsAggregation = l.IsAggregation,
                                        IsAllowDbNull = sourceSchemaInfo.IsAllowDbNull,
                                        DataSourceName = l.DataSourceName,
                                        TableName = l.TableName,
                                        IsInclude = l.IsInclude,
                                        IsPrimaryKey = l.IsPrimaryKey,
                                        IsForeignKey = l.IsForeignKey,
                                        PrimaryKeyColumn = l.PrimaryKeyColumn,
                                        FormatProperties = l.FormatProperties,
                                        IsSelected = false,
                                        Parent = selectedTable,
                                        IsRemovedFromSource = true,
                                        SchemaInfoCollection = this.mainWindow.ViewModel.SchemaInfoCollectionDeserialization(l.FieldInfoCollection)
                                    });
                            });
                        }

                        // Set treeviewitem with default items.
                        foreach (var t in this.tableCollection.Where(table => table.UniqueColumnName == selectedTable.UniqueColumnName))
                        {
                            // This pass sets top-level selection only, overriding the values set
                            // above and using exact unique-name comparison. Nested children keep
                            // the selection restored from the saved FieldInfo entries.
                            selectedTable.SchemaInfoCollection.ForEach(schema =>
                            {
                                if (t.Fields.Any(treeViewSelectedTable => treeViewSelectedTable.UniqueColumnName == schema.UniqueColumnName && treeViewSelectedTable.IsSelected))
                                    schema.IsSelected = true;
                                else
                                {
                                    schema.IsSelected = false;
                                }
                            });
                        }

                        // Expression fields are again taken from the first saved table. They are
                        // rebuilt into a new shared group node and deduplicated by Key, as in
                        // DeserializeSchemaItems, and without any the field keeps its earlier
                        // value.
                        var expressionFields =
                           this.tableCollection.FirstOrDefault()
                              .Fields.Where(fields => fields.IsExpression);
                        if (expressionFields.Any())
                        {
                            expressionSchemaInfo = new SchemaInfo()
                            {
                                ColumnName = "Expression Fields",
                                IsExpression = true,
                                IsSelected = true,
                                TreeNodeType = NodeType.Group,
                                Key = this.ExpressionKey,
                            };

                            foreach (var exp in expressionFields.Select(expItem =>
                                new SchemaInfo()
                                {
                                    ColumnName = expItem.ColumnName,
                                    UniqueColumnName = expItem.UniqueColumnName,
                                    Key = expItem.Key,
                                    DataType = expItem.DataType,
                                    IsExpression = true,
                                    Expression = expItem.Expression,
                                    ColumnType = FieldType.Expression,
                                    SummaryType = SummaryType.Sum,
                                    Format = expItem.Format,
                                    FormatProperties = expItem.FormatProperties,
                                    DataSourceName = expItem.DataSourceName,
                                    Parent = expressionSchemaInfo,
                                    Caption = expItem.Caption,
                                    TableName = expItem.TableName,
                                    IsSelected = true
                                }).Where(exp => !expressionSchemaInfo.SchemaInfoCollection.Any(ex => ex.Key == exp.Key)))
                            {
                                expressionSchemaInfo.SchemaInfoCollection.Add(exp);
                            }
                        }

                        // Each restored match gets the position of entry j and then j advances, so
                        // restoring two tables in one call uses entries j and j+1.
                        this.DeserializeDataSources(selectedTable,
                            this.tableCollection[this.j].LocationX, this.tableCollection[this.j].LocationY, this.expressionSchemaInfo);
                        this.j++;
                    }
                });
            });
        }

        #endregion
    }
}
