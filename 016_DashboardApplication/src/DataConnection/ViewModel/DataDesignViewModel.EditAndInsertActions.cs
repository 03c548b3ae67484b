/*
 * Restores a saved data design onto the live schema tree of the data connection view. Both methods
 * walk the tree as three nested levels: top-level nodes, their child nodes, and the table nodes
 * beneath those. They match each saved Table to a table node by key. The matched node, or a clone
 * of it when the saved table used a different unique name, takes the saved captions, data types
 * and selections. It also gains columns for saved fields the source no longer has, and columns the
 * saved table lacks are flagged. Each matched node is then handed to DeserializeDataSources with a
 * saved layout position and an expression-field group built from the first saved table.
 * EditActions and InsertActions run the same steps; InsertActions uses early returns in place of
 * nested conditions.
 */
using DashboardApplication.Model;
using DashboardApplication.ViewModel;
using DashboardApplication.Views.DataConnection;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// A class contains ViewModel and other business logic implementation for DataView
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Composition of nested functions to be performed in edit mode
        /// </summary>
        private void EditActions(List<SchemaInfo> schemaInfoCollection, List<Table> tableCollection)
        {
            // Declared outside every loop and rebuilt on each match only when the first saved
            // table has expression fields; otherwise it stays null, and null is what
            // DeserializeDataSources receives.
            SchemaInfo expressionSchemaInfo = null;
            // Counts matched table nodes across all loop levels, not the saved table being
            // processed. The n-th match takes the position of tableCollection[n], so positions
            // line up with their tables only when each saved table matches exactly one node, in
            // list order.
            int j = 0;
            // The whole tree is scanned once per saved table. A saved table whose TableKey equals
            // no node's Key changes nothing but the expansion of the upper nodes.
            tableCollection.ForEach(uniqueName => // All selected tables
            {
                // Get selected uniquecolumns tables
                schemaInfoCollection.ForEach(schemaInfo => // Tablename
                {
                    // Reset for each top-level node, so a match found under one node never leaks
                    // into the next.
                    SchemaInfo selectedTable = null;
                    // Every top-level and child node is expanded on each pass, whether or not any
                    // table below it matches.
                    schemaInfo.IsExpanded = true;
                    schemaInfo.SchemaInfoCollection.ForEach(k => // SchemaInfo of a table
                    {
                        k.IsExpanded = true;
                        k.SchemaInfoCollection.ForEach(z => // table in a database
                        {
                            // Only table nodes whose Key equals the saved TableKey are processed;
                            // all others pass through untouched.
                            if (uniqueName.TableKey.Equals(z.Key))
                            {
                                // An equal unique name means the saved table is this tree node,
                                // which is updated in place. A different name means the same
                                // source table was saved under another unique name, so the
                                // settings go onto a clone instead of the tree node.
                                if (z.UniqueColumnName == uniqueName.UniqueColumnName)
                                {
                                    selectedTable = z;
                                }
                                else
                                {
                                    selectedTable = z.Clone() as SchemaInfo;
                                    selectedTable.Caption = uniqueName.Caption;
                                    selectedTable.UniqueColumnName = uniqueName.UniqueColumnName;
                                    selectedTable.Key = uniqueName.TableKey;
                                    // Pairs each cloned column with the saved field whose Key
                                    // equals the key GetKey builds from the connection settings,
                                    // the clone's new unique name and the column name. Only such a
                                    // column takes the field's caption, unique name, key and a
                                    // parent deserialized by the main window view model; the
                                    // others keep the values cloned from the source node.
                                    selectedTable.SchemaInfoCollection.ForEach(m =>
                                    {
                                        uniqueName.Fields.ForEach(l =>
                                        {
                                            if (l.Key == Syncfusion.Dashboard.Base.Engine.RelationalEngine.GetKey(this.ConnectionType, this.OdbcDbmsServerType, selectedTable.UniqueColumnName, m.ColumnName, this.ConnectionString))
                                            {
                                                m.Caption = l.Caption;
                                                m.UniqueColumnName = l.UniqueColumnName;
                                                m.Key = l.Key;
                                                m.Parent = mainWindowViewModel.SchemaInfoDeserialization(l.Parent);
                                            }
                                        });
                                    });
                                }

                                schemaInfo.IsExpanded = true;
                                if (selectedTable != null)
                                {
                                    selectedTable.IsSelected = true;
                                    selectedTable.IsExpanded = true;

                                    // Every saved table sharing the node's unique name is applied
                                    // in turn, so if there are several, the last one's caption and
                                    // field settings win.
                                    foreach (var t1 in tableCollection.Where(t1 => t1.UniqueColumnName == selectedTable.UniqueColumnName))
                                    {
                                        selectedTable.Caption = t1.Caption;
                                        // ToList snapshots the columns, so columns added below for
                                        // missing fields can be appended without breaking the
                                        // enumeration. Those added columns are not visited by this
                                        // loop.
                                        selectedTable.SchemaInfoCollection.ToList().ForEach(t =>
                                        {
                                            // Each existing column starts deselected and is
                                            // selected again only through a saved field with the
                                            // same unique name.
                                            t.IsSelected = false;
                                            t1.Fields.ForEach(l =>
                                            {
                                                if (t.UniqueColumnName == l.UniqueColumnName)
                                                {
                                                    t.Caption = l.Caption;
                                                    t.IsDataTypeChanged = l.IsDataTypeChanged;
                                                    t.DataType = l.DataType;
                                                    t.IsSelected = l.IsSelected;
                                                }
                                                // A saved field with no column of the same unique
                                                // name is kept as a new column built from its saved
                                                // values and flagged IsRemovedFromSource. Once
                                                // added, it satisfies this check, so later passes
                                                // over the same field add no second copy.
                                                if (!selectedTable.SchemaInfoCollection.Where(addedTableSchema => addedTableSchema.UniqueColumnName == l.UniqueColumnName).Any()) // Schema table's fields
                                                {
                                                    // SummaryType is saved as text and parsed by member
                                                    // name; text that names no SummaryType member makes
                                                    // Enum.Parse throw.
                                                    selectedTable.SchemaInfoCollection.Add(new SchemaInfo()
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
                                                        IsAllowDbNull = l.IsAllowDbNull,
                                                        DataSourceName = l.DataSourceName,
                                                        TableName = l.TableName,
                                                        IsInclude = l.IsInclude,
                                                        IsPrimaryKey = l.IsPrimaryKey,
                                                        IsForeignKey = l.IsForeignKey,
                                                        PrimaryKeyColumn = l.PrimaryKeyColumn,
                                                        FormatProperties = l.FormatProperties,
                                                        IsSelected = l.IsSelected,
                                                        Parent = selectedTable,
                                                        IsRemovedFromSource = true
                                                    });
                                                }

                                                // Flags every column whose unique name appears in
                                                // none of the saved table's fields. The flag is only
                                                // ever set, never cleared, so repeating this for
                                                // each column and field yields the same result as
                                                // running it once.
                                                selectedTable.SchemaInfoCollection.FindAll(addedTable =>
                                                {
                                                    return t1.Fields.All(schemaTable => schemaTable.UniqueColumnName != addedTable.UniqueColumnName);
                                                }).ForEach(table =>
                                                {
                                                    table.IsRemovedFromSource = true;
                                                });
                                            });
                                        });
                                    }
                                    // This pass decides the final selection. Each column,
                                    // including the ones just added, is selected only if the saved
                                    // table has a selected field with the same unique name,
                                    // overriding the IsSelected values set during reconciliation.
                                    foreach (var t in tableCollection.Where(t => t.UniqueColumnName == selectedTable.UniqueColumnName))
                                        selectedTable.SchemaInfoCollection.ForEach(schema => // Treeview selection checking
                                        {
                                            if (t.Fields.Where(treeViewSelectedTable => treeViewSelectedTable.UniqueColumnName == schema.UniqueColumnName && treeViewSelectedTable.IsSelected).Any())
                                            {
                                                schema.IsSelected = true;
                                            }
                                            else
                                            {
                                                schema.IsSelected = false;
                                            }
                                        });

                                    // Expression Field check
                                    var expressionFields = tableCollection.FirstOrDefault().Fields.Where(expression => expression.IsExpression == true);
                                    // Expression fields always come from the first saved table,
                                    // whichever table matched. For example, if only the second
                                    // saved table holds expression fields, no group is built.
                                    if (expressionFields.Any())
                                    {
                                        // The group node is keyed with this view model's
                                        // ExpressionKey, typed as an Expression node and marked
                                        // selected, so it appears checked in the tree.
                                        expressionSchemaInfo = new SchemaInfo() { ColumnName = "Expression Fields", Caption = "Expression Fields", IsExpression = true, IsSelected = true, TreeNodeType = NodeType.Expression, Key = this.ExpressionKey };
                                        // Each expression field becomes a selected child of the
                                        // group with ColumnType Expression. Its SummaryType is
                                        // fixed to Sum whatever was saved, and Parent points back
                                        // to the group node.
                                        foreach (var expItem in expressionFields.Select(expItem => new SchemaInfo
                                        {
                                            ColumnName = expItem.ColumnName,
                                            UniqueColumnName = expItem.UniqueColumnName,
                                            Key = expItem.Key,
                                            DataType = expItem.DataType,
                                            IsExpression = true,
                                            Expression = expItem.Expression,
                                            ColumnType = FieldType.Expression,
                                            SummaryType = Syncfusion.Dashboard.Base.Engine.SummaryType.Sum,
                                            Format = expItem.Format,
                                            FormatProperties = expItem.FormatProperties,
                                            DataSourceName = expItem.DataSourceName,
                                            Parent = expressionSchemaInfo,
                                            Caption = expItem.Caption,
                                            IsSelected = true,
                                            TableName = expItem.TableName
                                        }))
                                            expressionSchemaInfo.SchemaInfoCollection.Add(expItem);
                                    }

                                    // Passes the reconciled table, the j-th saved table's position
                                    // and the expression group, which may be null, to
                                    // DeserializeDataSources, then advances j for the next match.
                                    this.DeserializeDataSources(selectedTable, tableCollection[j].LocationX, tableCollection[j].LocationY, expressionSchemaInfo);
                                    j++;
                                }
                            }
                        });
                    });
                });
            });
        }

        /// <summary>
        /// Restores the saved tables and fields into the schema tree
        /// </summary>
        private void InsertActions(List<SchemaInfo> schemaInfoCollection, List<Table> tableCollection)
        {
            // Shared across all matches in the same way as in EditActions: it stays null unless
            // the first saved table has expression fields.
            SchemaInfo expressionSchemaInfo = null;
            // Counts matches rather than saved tables; the n-th matched node receives the layout
            // position of tableCollection[n].
            int j = 0;
            tableCollection.ForEach(uniqueName => // All selected tables
            {
                // Every top-level node is scanned for each saved table, and every node visited is
                // expanded whether or not it contains a match.
                schemaInfoCollection.ForEach(schemaInfo => // Tablename
                {
                    // Cleared per top-level node, so a selection never carries from one top-level
                    // node to the next.
                    SchemaInfo selectedTable = null;
                    schemaInfo.IsExpanded = true;
                    schemaInfo.SchemaInfoCollection.ForEach(k => // SchemaInfo of a table
                    {
                        k.IsExpanded = true;
                        k.SchemaInfoCollection.ForEach(z => // table in a database
                        {
                            // Returning from the lambda skips only this table node; List.ForEach
                            // then moves on to the next node, so the guard acts like continue.
                            if (!uniqueName.TableKey.Equals(z.Key))
                            {
                                return;
                            }

                            // With a matching unique name the tree node itself is reconciled.
                            // Otherwise a clone takes the saved table's caption, unique name and
                            // key, so one source table saved under two names yields two separate
                            // results.
                            if (z.UniqueColumnName == uniqueName.UniqueColumnName)
                            {
                                selectedTable = z;
                            }
                            else
                            {
                                selectedTable = z.Clone() as SchemaInfo;
                                selectedTable.Caption = uniqueName.Caption;
                                selectedTable.UniqueColumnName = uniqueName.UniqueColumnName;
                                selectedTable.Key = uniqueName.TableKey;
                                selectedTable.SchemaInfoCollection.ForEach(column =>
                                {
                                    uniqueName.Fields.ForEach(field =>
                                    {
                                        // Recomputed for each column and field pair from the
                                        // connection type, ODBC server type, connection string,
                                        // the clone's unique name and the column name. A column is
                                        // renamed, rekeyed and reparented only when a field's Key
                                        // equals this value.
                                        string columnKey = Syncfusion.Dashboard.Base.Engine.RelationalEngine.GetKey(this.ConnectionType, this.OdbcDbmsServerType, selectedTable.UniqueColumnName, column.ColumnName, this.ConnectionString);
                                        if (field.Key == columnKey)
                                        {
                                            column.Caption = field.Caption;
                                            column.UniqueColumnName = field.UniqueColumnName;
                                            column.Key = field.Key;
                                            column.Parent = mainWindowViewModel.SchemaInfoDeserialization(field.Parent);
                                        }
                                    });
                                });
                            }

                            schemaInfo.IsExpanded = true;
                            if (selectedTable == null)
                            {
                                return;
                            }

                            selectedTable.IsSelected = true;
                            selectedTable.IsExpanded = true;

                            // Applies every saved table sharing this unique name in list order;
                            // the last one's captions, data types and selections are the ones
                            // left.
                            foreach (var savedTable in tableCollection.Where(table => table.UniqueColumnName == selectedTable.UniqueColumnName))
                            {
                                selectedTable.Caption = savedTable.Caption;
                                // Enumerates a snapshot, so the columns appended below for missing
                                // fields are neither visited here nor break the enumeration.
                                selectedTable.SchemaInfoCollection.ToList().ForEach(column =>
                                {
                                    // Cleared first so that a column with no saved counterpart
                                    // ends unselected at this stage.
                                    column.IsSelected = false;
                                    savedTable.Fields.ForEach(field =>
                                    {
                                        if (column.UniqueColumnName == field.UniqueColumnName)
                                        {
                                            column.Caption = field.Caption;
                                            column.IsDataTypeChanged = field.IsDataTypeChanged;
                                            column.DataType = field.DataType;
                                            column.IsSelected = field.IsSelected;
                                        }

                                        // Fields kept in the saved table but no longer in the source
                                        if (!selectedTable.SchemaInfoCollection.Any(existing => existing.UniqueColumnName == field.UniqueColumnName))
                                        {
                                            // Keeps a saved field the source no longer supplies,
                                            // copying its saved settings and marking it
                                            // IsRemovedFromSource. Enum.Parse throws if the saved
                                            // summary text names no SummaryType member.
                                            selectedTable.SchemaInfoCollection.Add(new SchemaInfo()
                                            {
                                                Key = field.Key,
                                                ColumnName = field.ColumnName,
                                                UniqueColumnName = field.UniqueColumnName,
                                                ActualDataType = field.ActualDataType,
                                                DataType = field.DataType,
                                                DefaultDataType = field.DefaultDataType,
                                                IsDataTypeChanged = field.IsDataTypeChanged,
                                                SummaryType = (Syncfusion.Dashboard.Base.Engine.SummaryType)Enum.Parse(typeof(Syncfusion.Dashboard.Base.Engine.SummaryType), field.SummaryType),
                                                Caption = field.Caption,
                                                SortDirection = field.SortDirection,
                                                DisplaySeries = field.DisplaySeries,
                                                Expression = field.Expression,
                                                IsExpression = field.IsExpression,
                                                IsAggregation = field.IsAggregation,
                                                IsAllowDbNull = field.IsAllowDbNull,
                                                DataSourceName = field.DataSourceName,
                                                TableName = field.TableName,
                                                IsInclude = field.IsInclude,
                                                IsPrimaryKey = field.IsPrimaryKey,
                                                IsForeignKey = field.IsForeignKey,
                                                PrimaryKeyColumn = field.PrimaryKeyColumn,
                                                FormatProperties = field.FormatProperties,
                                                IsSelected = field.IsSelected,
                                                Parent = selectedTable,
                                                IsRemovedFromSource = true
                                            });
                                        }

                                        // Flags every column absent from the saved fields. Running
                                        // this inside the field loop repeats identical work
                                        // without changing the outcome.
                                        selectedTable.SchemaInfoCollection
                                            .FindAll(existing => savedTable.Fields.All(savedField => savedField.UniqueColumnName != existing.UniqueColumnName))
                                            .ForEach(existing => existing.IsRemovedFromSource = true);
                                    });
                                });
                            }

                            // Rewrites selection after reconciliation, so these values replace any
                            // IsSelected set while merging fields.
                            foreach (var savedTable in tableCollection.Where(table => table.UniqueColumnName == selectedTable.UniqueColumnName))
                            {
                                // Treeview selection checking
                                selectedTable.SchemaInfoCollection.ForEach(schema =>
                                {
                                    // True only when a saved field with this column's unique name
                                    // exists and is itself selected. For example, a field saved
                                    // with IsSelected false leaves its column unchecked.
                                    schema.IsSelected = savedTable.Fields.Any(field => field.UniqueColumnName == schema.UniqueColumnName && field.IsSelected);
                                });
                            }

                            // Expression Field check
                            var expressionFields = tableCollection.FirstOrDefault().Fields.Where(expression => expression.IsExpression == true);
                            // Tests the first saved table only; expression fields saved on any
                            // other table are not restored.
                            if (expressionFields.Any())
                            {
                                expressionSchemaInfo = new SchemaInfo() { ColumnName = "Expression Fields", Caption = "Expression Fields", IsExpression = true, IsSelected = true, TreeNodeType = NodeType.Expression, Key = this.ExpressionKey };
                                // Select is deferred, so the items are built in the foreach below,
                                // after expressionSchemaInfo already holds the new group node that
                                // each item's Parent refers to.
                                var expressionItems = expressionFields.Select(expItem => new SchemaInfo
                                {
                                    ColumnName = expItem.ColumnName,
                                    UniqueColumnName = expItem.UniqueColumnName,
                                    Key = expItem.Key,
                                    DataType = expItem.DataType,
                                    IsExpression = true,
                                    Expression = expItem.Expression,
                                    ColumnType = FieldType.Expression,
                                    SummaryType = Syncfusion.Dashboard.Base.Engine.SummaryType.Sum,
                                    Format = expItem.Format,
                                    FormatProperties = expItem.FormatProperties,
                                    DataSourceName = expItem.DataSourceName,
                                    Parent = expressionSchemaInfo,
                                    Caption = expItem.Caption,
                                    IsSelected = true,
                                    TableName = expItem.TableName
                                });
                                // Every item is a selected Expression column with SummaryType Sum,
                                // added under the group in the saved order.
                                foreach (var expressionItem in expressionItems)
                                {
                                    expressionSchemaInfo.SchemaInfoCollection.Add(expressionItem);
                                }
                            }

                            // Hands over the j-th saved table's position, which belongs to
                            // uniqueName only when matches occur one per saved table in order,
                            // together with the possibly null expression group; j then advances.
                            this.DeserializeDataSources(selectedTable, tableCollection[j].LocationX, tableCollection[j].LocationY, expressionSchemaInfo);
                            j++;
                        });
                    });
                });
            });
        }
    }
}
