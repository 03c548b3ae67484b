/*
 * Restores the table tree of a saved data design by pairing each stored Table with the SchemaInfo
 * entries loaded from the source whose Key equals its TableKey. A matching entry is reused when
 * its unique column name agrees; otherwise it is cloned and renamed, so one source table can back
 * several stored tables. The matched entry then takes the stored captions, data types, fiscal-year
 * settings and selection flags of its fields, and gains placeholder children for stored fields the
 * source no longer lists. It may also get an expression-field group, and is then passed with the
 * stored position to DeserializeDataSources.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using CefSharp;
using DashboardApplication.ViewModel;
using log4net;
using Microsoft.AnalysisServices;
using Microsoft.WindowsAzure.Storage;
using Npgsql;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.ThriftHive.Base;
using Syncfusion.Server.Base;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Every stored table is checked against every schema entry, so the work grows with both
        /// counts. expressionSchemaInfo is a parameter, so a value assigned to it below only
        /// reaches the DeserializeDataSources calls made inside this method.
        /// </summary>
        private void DeserializeTableSchema(List<Table> tableCollection, List<SchemaInfo> schemaInfoCollection, SchemaInfo expressionSchemaInfo)
        {
            tableCollection.ForEach(delegate(Table uniqueName)
            {
                schemaInfoCollection.ForEach(delegate(SchemaInfo schemaInfo)
                {
                    // Reset for each pair, so an entry matched for an earlier table never carries
                    // over to a pair that does not match.
                    SchemaInfo selectedTable = null;
                    if (uniqueName.TableKey.Equals(schemaInfo.Key))
                    {
                        // Equal unique names mean the stored table is the loaded entry itself, so
                        // that entry object is updated in place.
                        if (schemaInfo.UniqueColumnName == uniqueName.UniqueColumnName)
                        {
                            selectedTable = schemaInfo;
                        }
                        else
                        {
                            // A different unique name under the same key means a second copy of
                            // one source table. The clone gets the stored caption, name and key,
                            // so the loaded entry keeps its own identity.
                            selectedTable = schemaInfo.Clone() as SchemaInfo;
                            selectedTable.Caption = uniqueName.Caption;
                            selectedTable.UniqueColumnName = uniqueName.UniqueColumnName;
                            selectedTable.Key = uniqueName.TableKey;
                            selectedTable.SchemaInfoCollection.ForEach(delegate(SchemaInfo k)
                            {
                                uniqueName.Fields.ForEach(delegate(FieldInfo l)
                                {
                                    // A child's key is rebuilt from the current connection
                                    // settings plus the clone's new unique name. Stored fields
                                    // whose Key equals it hand their caption, unique name, key and
                                    // deserialized parent to that child.
                                    if (l.Key == RelationalEngine.GetKey(ConnectionType,
                                            OdbcDbmsServerType, selectedTable.UniqueColumnName, k.ColumnName,
                                            ConnectionString))
                                    {
                                        k.Caption = l.Caption;
                                        k.UniqueColumnName = l.UniqueColumnName;
                                        k.Key = l.Key;
                                        k.Parent = mainWindowViewModel.SchemaInfoDeserialization(l.Parent);
                                    }
                                });
                            });
                        }
                    }
                    // Only pairs whose keys matched reach the steps below.
                    if (selectedTable != null)
                    {
                        selectedTable.IsSelected = true;
                        // Stored tables are found again by unique column name, which also covers a
                        // clone renamed above.
                        foreach (
                            var t1 in tableCollection.Where(t1 => t1.UniqueColumnName == selectedTable.UniqueColumnName))
                        {
                            selectedTable.Caption = t1.Caption;
                            selectedTable.SchemaInfoCollection.ToList().ForEach(delegate(SchemaInfo t)
                            {
                                // Cleared first, so a child matched by no stored field ends up
                                // unselected.
                                t.IsSelected = false;
                                t1.Fields.ForEach(delegate(FieldInfo l)
                                {
                                    if (t.UniqueColumnName == l.UniqueColumnName)
                                    {
                                        t.Caption = l.Caption;
                                        t.IsDataTypeChanged = l.IsDataTypeChanged;
                                        t.IsFiscalYearStartChanged = l.IsFiscalYearStartChanged;
                                        t.FiscalYearStart = l.FiscalYearStart;
                                        t.FiscalYearFormat = l.FiscalYearFormat;
                                        t.DataType = l.DataType;
                                        t.IsSelected = l.IsSelected;
                                    }
                                    // A stored field with no child of the same unique name is
                                    // added as a new child. It is flagged IsRemovedFromSource
                                    // because the loaded schema does not list it.
                                    if (
                                        !selectedTable.SchemaInfoCollection.Any(
                                            addedTableSchema => addedTableSchema.UniqueColumnName == l.UniqueColumnName))
                                    {
                                        // Enum.Parse throws if the stored SummaryType text names
                                        // no SummaryType member.
                                        selectedTable.SchemaInfoCollection.Add(new SchemaInfo
                                        {
                                            Key = l.Key,
                                            ColumnName = l.ColumnName,
                                            UniqueColumnName = l.UniqueColumnName,
                                            ActualDataType = l.ActualDataType,
                                            DataType = l.DataType,
                                            DefaultDataType = l.DefaultDataType,
                                            IsDataTypeChanged = l.IsDataTypeChanged,
                                            FiscalYearStart = l.FiscalYearStart,
                                            IsFiscalYearStartChanged = l.IsFiscalYearStartChanged,
                                            FiscalYearFormat = l.FiscalYearFormat,
                                            SummaryType = (SummaryType) Enum.Parse(typeof (SummaryType), l.SummaryType),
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
                                    // Runs once for each stored field, though the result depends
                                    // only on t1. Any child whose unique name appears in none of
                                    // t1's fields is marked IsRemovedFromSource.
                                    selectedTable.SchemaInfoCollection.FindAll(addedTable => t1.Fields.All(schemaTable => schemaTable.UniqueColumnName != addedTable.UniqueColumnName)).ForEach(table =>
                                        {
                                            table.IsRemovedFromSource = true;
                                        });
                                });
                            });
                        }

                        // A second pass sets each child's final IsSelected, overriding the values
                        // copied above. For example, with stored fields A selected and B not,
                        // children A, B and a child C missing from the store end up true, false
                        // and false.
                        foreach (var t in tableCollection.Where(t => t.UniqueColumnName == selectedTable.UniqueColumnName))
                        {
                            selectedTable.SchemaInfoCollection.ForEach(schema =>
                                {
                                    if (t.Fields.Any(treeViewSelectedTable => treeViewSelectedTable.UniqueColumnName == schema.UniqueColumnName && treeViewSelectedTable.IsSelected))
                                    {
                                        schema.IsSelected = true;
                                    }
                                    else
                                    {
                                        schema.IsSelected = false;
                                    }
                                });
                        }
                        // Always reads the first stored table, whatever table matched. It cannot
                        // be empty here, because this code only runs inside the loop over
                        // tableCollection.
                        var selectedItems = tableCollection.FirstOrDefault().Fields.Where(fields => fields.IsExpression);
                        if (selectedItems.Any())
                        {
                            // Built again for each matched pair, replacing any group from an
                            // earlier pair. It uses the fixed ExpressionKey, so it is not tied to
                            // a source table.
                            expressionSchemaInfo = new SchemaInfo
                                {
                                    ColumnName = "Expression Fields",
                                    Caption = "Expression Fields",
                                    IsExpression = true,
                                    IsSelected = true,
                                    TreeNodeType = NodeType.Table,
                                    Key = ExpressionKey
                                };

                            foreach (var expItem in selectedItems)
                            {
                                // Every expression field is added as a selected Measure with Sum
                                // summary, whatever summary the stored field holds.
                                expressionSchemaInfo.SchemaInfoCollection.Add(new SchemaInfo
                                {
                                    ColumnName = expItem.ColumnName,
                                    UniqueColumnName = expItem.UniqueColumnName,
                                    Key = expItem.Key,
                                    DataType = expItem.DataType,
                                    IsExpression = true,
                                    Expression = expItem.Expression,
                                    ColumnType = FieldType.Measure,
                                    SummaryType = SummaryType.Sum,
                                    Format = expItem.Format,
                                    FormatProperties = expItem.FormatProperties,
                                    DataSourceName = expItem.DataSourceName,
                                    Parent = expressionSchemaInfo,
                                    Caption = expItem.Caption,
                                    IsSelected = true,
                                    TableName = expItem.TableName
                                });
                            }
                        }

                        // The location is read from the stored table that matched this schema
                        // entry, so each restored table keeps its own position.
                        DeserializeDataSources(selectedTable, uniqueName.LocationX, uniqueName.LocationY, expressionSchemaInfo);
                    }
                });
            });
        }
    }
}
