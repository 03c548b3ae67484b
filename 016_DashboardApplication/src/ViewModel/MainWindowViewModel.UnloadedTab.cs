/*
 * Two routines carry a saved relational report over to a data source's current columns. The static
 * method edits a report in place: it looks up each field's key among the old query-view columns
 * and swaps in the key of the new column with the same name and the same expression flag. The
 * instance method builds a new RelationalReportSettings from a source report. For each kind of
 * report element, it keeps only the elements that find a counterpart in schemaInfos, re-keying
 * them and the measure, weight and condition references they hold as it goes. Both routines work
 * only on their arguments; the instance method also relies on IsNumericDataType.
 */
namespace DashboardApplication.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;

    public partial class MainWindowViewModel : ViewModelBase
    {
        #region Shared  Report Load
        /// <summary>
        /// Points the fields of a widget's saved report that were taken from a data source's
        /// query view at the columns of its new schema: a field keyed as an old query-view column
        /// takes the key of the new column of the same name; fields whose column is gone keep
        /// their key.
        /// </summary>
        /// <param name="newSchema">Columns of the data source as it is now</param>
        /// <param name="oldSchemaForQueryView">Columns of the query view as the report was saved</param>
        /// <param name="report">The saved report of the widget</param>
        public static void ResetReportInfoForUnLoadTab(List<SchemaInfo> newSchema, List<SchemaInfo> oldSchemaForQueryView, RelationalReportSettings report)
        {
            // A null report leaves nothing to re-key, so the method returns before flattening
            // either schema list; the schema lists themselves are not checked for null.
            if (report == null)
            {
                return;
            }

            // Flattens one level: an entry whose SchemaInfoCollection is non-empty contributes its
            // children instead of itself, and any other entry contributes itself. Example: an
            // entry holding columns A and B, plus a lone column C, yields [A, B, C]. Children that
            // have their own children are not flattened further.
            List<SchemaInfo> newColumns = newSchema.SelectMany(i => i.SchemaInfoCollection.Count > 0 ? i.SchemaInfoCollection : new List<SchemaInfo> { i }).ToList();
            // The old schema is flattened the same way, so both lists hold column entries that can
            // be compared one to one.
            List<SchemaInfo> oldColumns = oldSchemaForQueryView.SelectMany(i => i.SchemaInfoCollection.Count > 0 ? i.SchemaInfoCollection : new List<SchemaInfo> { i }).ToList();
            // All six element lists are walked in a single pass, including Calculations and KPI
            // elements; CustomWidgetElements are not part of this chain, so those fields keep
            // their keys.
            foreach (FieldInfo field in report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).Concat(report.FilterElements).Concat(report.TopNFilterElements).Concat(report.KpiElements))
            {
                // A field whose key is not among the old columns gets a null oldColumn and is left
                // unchanged; if two old columns share a key, the first one found is used.
                SchemaInfo oldColumn = oldColumns.FirstOrDefault(i => i.Key == field.Key);
                // The match is by column name and by the field's own IsExpression flag, so an
                // expression can only take the key of an expression and a plain field only that of
                // a plain column. Example: the field has key K1, old K1 is named "Sales", and the
                // new "Sales" has key K7, so the field gets K7. With several candidates, the first
                // wins.
                SchemaInfo newColumn = oldColumn == null ? null : newColumns.FirstOrDefault(i => i.ColumnName == oldColumn.ColumnName && i.IsExpression == field.IsExpression);
                if (newColumn != null)
                {
                    // The key is written onto the report's own FieldInfo object; the method
                    // returns nothing, so the caller sees the change through the report it passed
                    // in.
                    field.Key = newColumn.Key;
                }
            }
        }

        /// <summary>
        /// Set the relational report object.
        /// </summary>
        /// <param name="item">RelationalReportSettings item</param>
        /// <param name="schemaInfos">List of schema info</param>
        /// <param name="listOfFields">List of Fields</param>
        /// <returns>RelationalReportSettings item</returns>
        public RelationalReportSettings SetRelationalReportForUnloadedTab(RelationalReportSettings item, List<SchemaInfo> schemaInfos, List<SchemaInfo> listOfFields)
        {
            // The settings object is new, but the element objects added to it below are the source
            // report's own, edited in place, so item and the result share them afterwards.
            RelationalReportSettings RelReport = new RelationalReportSettings();
            RelReport.ReportName = item.ReportName;
            RelReport.EnableTreeViewFilter = item.EnableTreeViewFilter;
            // A null listener list on the source leaves the new report's list cleared, instead of
            // passing null to AddRange.
            if (item.Listeners != null)
            {
                RelReport.Listeners.AddRange(item.Listeners);
            }
            else
            {
                RelReport.Listeners.Clear();
            }

            // The list is cleared before copying, so it ends up holding exactly the source's
            // entries, or none when the source list is null.
            if (item.MeasureFilterForControl != null)
            {
                RelReport.MeasureFilterForControl.Clear();
                RelReport.MeasureFilterForControl.AddRange(item.MeasureFilterForControl);
            }
            else
            {
                RelReport.MeasureFilterForControl.Clear();
            }

            RelReport.ReportColumnCount = item.ReportColumnCount;
            // Every element is compared with every schema entry, and for each pair every entry of
            // listOfFields is visited, so the cost grows as elements × schemaInfos × listOfFields.
            // An element that matches no schema entry is dropped from the rebuilt report.
            foreach (var innerItem in item.ColumnElements)
            {
                // Set to the element itself once any schema entry matches it; it stays null when
                // nothing matches, and then the element is not added.
                FieldInfo schemaInfo = null;
                schemaInfos.ForEach(i =>
                {
                    // The flag is reset for each schema entry, so ColumnInfo is pointed back only
                    // when the measure filter was re-keyed against the same entry the element
                    // itself matched.
                    bool isMeasureFilterPresent = false;
                    // A listOfFields entry that shares column and parent names with schema entry i
                    // links the names the element used to i. Any reference held by the key or
                    // unique name of that entry is rewritten to i's key or unique name. These
                    // rewrites happen even when the element itself is later dropped.
                    listOfFields.ForEach(field =>
                    {
                        if (field.ColumnName.Equals(i.ColumnName) && field.Parent.ColumnName.Equals(i.Parent.ColumnName))
                        {
                            // Contains is a substring test, so a full name that merely embeds the
                            // field key also matches; the whole full name is then replaced by
                            // i.Key, not just the embedded part.
                            if (innerItem.IsMeasureFilter && innerItem.FilterFieldInfo.MeasureFilterInfo.ColumnFullName.Contains(field.Key))
                            {
                                innerItem.FilterFieldInfo.MeasureFilterInfo.ColumnFullName = i.Key;
                                isMeasureFilterPresent = true;
                            }

                            // The weight column is matched by key but receives both the unique
                            // name and the key of i, so the two stay in step.
                            if (innerItem.WeightColumn != null && innerItem.WeightColumn.Key.Equals(field.Key))
                            {
                                innerItem.WeightColumn.UniqueColumnName = i.UniqueColumnName;
                                innerItem.WeightColumn.Key = i.Key;
                            }

                            // Condition and top-measure references are stored as unique column
                            // names rather than keys, which is why they are compared with
                            // field.UniqueColumnName.
                            if (innerItem.ConditionMeasureName != null && innerItem.ConditionMeasureName.Equals(field.UniqueColumnName))
                            {
                                innerItem.ConditionMeasureName = i.UniqueColumnName;
                            }

                            if (innerItem.IsTop && innerItem.TopMeasureName.Equals(field.UniqueColumnName))
                            {
                                innerItem.TopMeasureName = i.UniqueColumnName;
                            }
                        }
                    });

                    // A plain element matches by its own column name and its parent's column name.
                    // The loop does not stop at a match, so when several schema entries fit, the
                    // last one's key is the one left on the element.
                    if (!innerItem.IsExpression && i.ColumnName.Equals(innerItem.ColumnName) && i.Parent.ColumnName.Equals(innerItem.Parent.ColumnName))
                    {
                        innerItem.Key = i.Key;
                        if (innerItem.DataType != i.DataType)
                        {
                            // The type is replaced only when IsNumericDataType classifies the two
                            // types differently; if both are classed alike, the saved DataType,
                            // SummaryType and ColumnType stay even though the type names differ.
                            // When it is replaced, summary and column type come from the schema
                            // entry as well.
                            if ((this.IsNumericDataType(innerItem.DataType)) != (this.IsNumericDataType(i.DataType)))
                            {
                                innerItem.DataType = i.DataType;
                                innerItem.SummaryType = Convert.ToString(i.SummaryType);
                                innerItem.ColumnType = i.ColumnType;
                                // A column that has just become DateTime and has no format gets
                                // DateAndTime, so it is not left at None; a format that was
                                // already set is kept.
                                if (innerItem.DataType == "DateTime" && innerItem.DateTimeFormat == DateTimeFormat.None)
                                {
                                    innerItem.DateTimeFormat = DateTimeFormat.DateAndTime;
                                }
                            }
                        }

                        // The filter's ColumnInfo is pointed at the element itself, now carrying
                        // the new key, only when this same schema entry re-keyed the measure
                        // filter.
                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterFieldInfo.ColumnInfo = innerItem;
                        }

                        schemaInfo = innerItem;
                    }
                    else if (innerItem.IsExpression && innerItem.ColumnName.Equals(i.ColumnName) && i.IsExpression)
                    {
                        // Update the Expression updation in datasource schema
                        innerItem.Key = i.Key;
                        // Expression elements match schema entries that are also expressions with
                        // the same column name, with no parent check. Their stored expression and
                        // formatted expression text are replaced by the schema's.
                        innerItem.Expression.Expression = i.Expression.Expression;
                        innerItem.Expression.FormattedExpression = i.Expression.FormattedExpression;

                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterFieldInfo.ColumnInfo = innerItem;
                        }

                        schemaInfo = innerItem;
                    }
                });

                // Survivors are added in source order, so the rebuilt column list keeps the
                // original relative order.
                if (schemaInfo != null)
                {
                    RelReport.ColumnElements.Add(schemaInfo);
                }
            }

            // KPI elements are rebuilt as new FieldInfo objects, but their actual and target
            // columns are the source's own objects, re-keyed in place.
            foreach (var innerItem in item.KpiElements)
            {
                KpiColumnInfo ActualColumn = null;
                KpiColumnInfo TargetColumn = null;
                schemaInfos.ForEach(i =>
                {
                    listOfFields.ForEach(field =>
                    {
                        // Schema entries that are calculated fields or KPI elements are skipped,
                        // so a KPI's columns can only bind to other schema columns.
                        if (i.CustomColumnType != FieldType.CalculatedField && i.CustomColumnType != FieldType.KPIElement)
                        {
                            // Unlike the other lists, the KPI match uses the column name and the
                            // saved key, with no parent check, and it also takes the schema's
                            // summary type. Example: the actual column has key K1, a field
                            // "Profit" has key K1, and schema "Profit" has key K9, so the actual
                            // column becomes K9.
                            if (field.ColumnName.Equals(i.ColumnName) && innerItem.KpiInfo.ActualColumn.Key.Equals(field.Key))
                            {
                                innerItem.KpiInfo.ActualColumn.Key = i.Key;
                                innerItem.KpiInfo.ActualColumn.SummaryType = i.SummaryType;
                                ActualColumn = innerItem.KpiInfo.ActualColumn;
                            }

                            if (field.ColumnName.Equals(i.ColumnName) && innerItem.KpiInfo.TargetColumn.Key.Equals(field.Key))
                            {
                                innerItem.KpiInfo.TargetColumn.Key = i.Key;
                                innerItem.KpiInfo.TargetColumn.SummaryType = i.SummaryType;
                                TargetColumn = innerItem.KpiInfo.TargetColumn;
                            }
                        }
                    });
                });

                // Only the properties set here and below carry over to the new KPI element; any
                // others on the source element are not copied.
                FieldInfo fieldInfo = new FieldInfo
                {
                    IsKpiSchema = innerItem.IsKpiSchema,
                    UniqueColumnName = innerItem.UniqueColumnName,
                    CustomColumnType = innerItem.CustomColumnType,
                    IsMeasureFilter = innerItem.IsMeasureFilter,
                    FormatProperties = innerItem.FormatProperties,
                    KpiInfo = new KpiInformation(ActualColumn, TargetColumn)
                };
                // These KpiInfo settings are copied after construction, because the constructor
                // receives only the two columns.
                fieldInfo.KpiInfo.ColumnType = innerItem.KpiInfo.ColumnType;
                fieldInfo.KpiInfo.MappingName = innerItem.KpiInfo.MappingName;
                fieldInfo.KpiInfo.DisplayName = innerItem.KpiInfo.DisplayName;
                fieldInfo.KpiInfo.DisplayExpression = innerItem.KpiInfo.DisplayExpression;
                fieldInfo.KpiInfo.Indication = innerItem.KpiInfo.Indication;
                fieldInfo.KpiInfo.KpiCalculationType = innerItem.KpiInfo.KpiCalculationType;
                fieldInfo.KpiInfo.SetBackground = innerItem.KpiInfo.SetBackground;
                fieldInfo.FilterFieldInfo = innerItem.FilterFieldInfo;

                // The KPI is kept only when both columns and both keys are non-null. A column that
                // matched nothing is passed as null, so this check removes it.
                if (fieldInfo.KpiInfo.ActualColumn != null && fieldInfo.KpiInfo.TargetColumn != null && fieldInfo.KpiInfo.ActualColumn.Key != null && fieldInfo.KpiInfo.TargetColumn.Key != null)
                {
                    RelReport.KpiElements.Add(fieldInfo);
                }
            }

            // Row elements go through the same per-schema-entry matching as column elements; only
            // those that find a schema entry are kept.
            foreach (var innerItem in item.RowElements)
            {
                FieldInfo schemaInfo = null;
                schemaInfos.ForEach(i =>
                {
                    // The flag is reset per schema entry, as in the column loop, so ColumnInfo is
                    // tied to the entry that matched the row element.
                    bool isMeasureFilterPresent = false;
                    listOfFields.ForEach(field =>
                    {
                        if (field.ColumnName.Equals(i.ColumnName) && field.Parent.ColumnName.Equals(i.Parent.ColumnName))
                        {
                            if (innerItem.IsMeasureFilter && innerItem.FilterFieldInfo.MeasureFilterInfo.ColumnFullName.Contains(field.Key))
                            {
                                innerItem.FilterFieldInfo.MeasureFilterInfo.ColumnFullName = i.Key;
                                isMeasureFilterPresent = true;
                            }

                            if (innerItem.WeightColumn != null && innerItem.WeightColumn.Key.Equals(field.Key))
                            {
                                innerItem.WeightColumn.UniqueColumnName = i.UniqueColumnName;
                                innerItem.WeightColumn.Key = i.Key;
                            }

                            if (innerItem.ConditionMeasureName != null && innerItem.ConditionMeasureName.Equals(field.UniqueColumnName))
                            {
                                innerItem.ConditionMeasureName = i.UniqueColumnName;
                            }

                            if (innerItem.IsTop && innerItem.TopMeasureName.Equals(field.UniqueColumnName))
                            {
                                innerItem.TopMeasureName = i.UniqueColumnName;
                            }
                        }
                    });

                    // The same rule as for columns applies: name plus parent name, and the last
                    // matching entry's key wins.
                    if (!innerItem.IsExpression && i.ColumnName.Equals(innerItem.ColumnName) && i.Parent.ColumnName.Equals(innerItem.Parent.ColumnName))
                    {
                        innerItem.Key = i.Key;
                        if (innerItem.DataType != i.DataType)
                        {
                            if ((this.IsNumericDataType(innerItem.DataType)) != (this.IsNumericDataType(i.DataType)))
                            {
                                innerItem.DataType = i.DataType;
                                innerItem.SummaryType = Convert.ToString(i.SummaryType);
                                innerItem.ColumnType = i.ColumnType;
                                if (innerItem.DataType == "DateTime" && innerItem.DateTimeFormat == DateTimeFormat.None)
                                {
                                    innerItem.DateTimeFormat = DateTimeFormat.DateAndTime;
                                }
                            }
                        }

                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterFieldInfo.ColumnInfo = innerItem;
                        }

                        schemaInfo = innerItem;
                    }
                    else if (innerItem.IsExpression && innerItem.ColumnName.Equals(i.ColumnName) && i.IsExpression)
                    {
                        // Update the Expression updation in datasource schema
                        innerItem.Key = i.Key;
                        innerItem.Expression.Expression = i.Expression.Expression;
                        innerItem.Expression.FormattedExpression = i.Expression.FormattedExpression;

                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterFieldInfo.ColumnInfo = innerItem;
                        }

                        schemaInfo = innerItem;
                    }
                });

                if (schemaInfo != null)
                {
                    RelReport.RowElements.Add(schemaInfo);
                }
            }

            // Calculations use the same matching, so a calculation that is not an expression
            // survives only if a plain schema column has the same name and parent name.
            foreach (var innerItem in item.Calculations)
            {
                FieldInfo schemaInfo = null;
                schemaInfos.ForEach(i =>
                {
                    bool isMeasureFilterPresent = false;
                    listOfFields.ForEach(field =>
                    {
                        if (field.ColumnName.Equals(i.ColumnName) && field.Parent.ColumnName.Equals(i.Parent.ColumnName))
                        {
                            // The measure filter full name is re-keyed only when it refers to the
                            // old field's key.
                            if (innerItem.IsMeasureFilter && innerItem.FilterFieldInfo.MeasureFilterInfo.ColumnFullName.Contains(field.Key))
                            {
                                innerItem.FilterFieldInfo.MeasureFilterInfo.ColumnFullName = i.Key;
                                isMeasureFilterPresent = true;
                            }

                            if (innerItem.WeightColumn != null && innerItem.WeightColumn.Key.Equals(field.Key))
                            {
                                innerItem.WeightColumn.UniqueColumnName = i.UniqueColumnName;
                                innerItem.WeightColumn.Key = i.Key;
                            }

                            if (innerItem.ConditionMeasureName != null && innerItem.ConditionMeasureName.Equals(field.UniqueColumnName))
                            {
                                innerItem.ConditionMeasureName = i.UniqueColumnName;
                            }

                            if (innerItem.IsTop && innerItem.TopMeasureName.Equals(field.UniqueColumnName))
                            {
                                innerItem.TopMeasureName = i.UniqueColumnName;
                            }
                        }
                    });

                    // A plain calculation takes the key of the schema column it matched; its type
                    // is updated only on a change of numeric class.
                    if (!innerItem.IsExpression && i.ColumnName.Equals(innerItem.ColumnName) && i.Parent.ColumnName.Equals(innerItem.Parent.ColumnName))
                    {
                        innerItem.Key = i.Key;
                        if (innerItem.DataType != i.DataType)
                        {
                            if ((this.IsNumericDataType(innerItem.DataType)) != (this.IsNumericDataType(i.DataType)))
                            {
                                innerItem.DataType = i.DataType;
                                innerItem.SummaryType = Convert.ToString(i.SummaryType);
                                innerItem.ColumnType = i.ColumnType;
                                if (innerItem.DataType == "DateTime" && innerItem.DateTimeFormat == DateTimeFormat.None)
                                {
                                    innerItem.DateTimeFormat = DateTimeFormat.DateAndTime;
                                }
                            }
                        }

                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterFieldInfo.ColumnInfo = innerItem;
                        }

                        schemaInfo = innerItem;
                    }
                    else if (innerItem.IsExpression && innerItem.ColumnName.Equals(i.ColumnName) && i.IsExpression)
                    {
                        // Update the Expression updation in datasource schema
                        innerItem.Key = i.Key;
                        innerItem.Expression.Expression = i.Expression.Expression;
                        innerItem.Expression.FormattedExpression = i.Expression.FormattedExpression;

                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterFieldInfo.ColumnInfo = innerItem;
                        }

                        schemaInfo = innerItem;
                    }
                });

                if (schemaInfo != null)
                {
                    RelReport.Calculations.Add(schemaInfo);
                }
            }

            // Filter elements use the same matching as the lists above; their condition below
            // tests the names before the expression flag, which does not change which elements
            // match.
            foreach (var innerItem in item.FilterElements)
            {
                FieldInfo schemaInfo = null;
                schemaInfos.ForEach(i =>
                {
                    bool isMeasureFilterPresent = false;
                    listOfFields.ForEach(field =>
                    {
                        if (field.ColumnName.Equals(i.ColumnName) && field.Parent.ColumnName.Equals(i.Parent.ColumnName))
                        {
                            if (innerItem.IsMeasureFilter && innerItem.FilterFieldInfo.MeasureFilterInfo.ColumnFullName.Contains(field.Key))
                            {
                                innerItem.FilterFieldInfo.MeasureFilterInfo.ColumnFullName = i.Key;
                                isMeasureFilterPresent = true;
                            }

                            if (innerItem.WeightColumn != null && innerItem.WeightColumn.Key.Equals(field.Key))
                            {
                                innerItem.WeightColumn.UniqueColumnName = i.UniqueColumnName;
                                innerItem.WeightColumn.Key = i.Key;
                            }

                            if (innerItem.ConditionMeasureName != null && innerItem.ConditionMeasureName.Equals(field.UniqueColumnName))
                            {
                                innerItem.ConditionMeasureName = i.UniqueColumnName;
                            }

                            if (innerItem.IsTop && innerItem.TopMeasureName.Equals(field.UniqueColumnName))
                            {
                                innerItem.TopMeasureName = i.UniqueColumnName;
                            }
                        }
                    });

                    // The same rule as for columns applies: a non-expression filter matches by
                    // name and parent name, and the last matching entry's key wins.
                    if (i.ColumnName.Equals(innerItem.ColumnName) && i.Parent.ColumnName.Equals(innerItem.Parent.ColumnName) && !innerItem.IsExpression)
                    {
                        innerItem.Key = i.Key;
                        if (innerItem.DataType != i.DataType)
                        {
                            if ((this.IsNumericDataType(innerItem.DataType)) != (this.IsNumericDataType(i.DataType)))
                            {
                                innerItem.DataType = i.DataType;
                                innerItem.SummaryType = Convert.ToString(i.SummaryType);
                                innerItem.ColumnType = i.ColumnType;
                                if (innerItem.DataType == "DateTime" && innerItem.DateTimeFormat == DateTimeFormat.None)
                                {
                                    innerItem.DateTimeFormat = DateTimeFormat.DateAndTime;
                                }
                            }
                        }

                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterFieldInfo.ColumnInfo = innerItem;
                        }

                        schemaInfo = innerItem;
                    }
                    else if (innerItem.IsExpression && innerItem.ColumnName.Equals(i.ColumnName) && i.IsExpression)
                    {
                        // Update the Expression updation in datasource schema
                        innerItem.Key = i.Key;
                        innerItem.Expression.Expression = i.Expression.Expression;
                        innerItem.Expression.FormattedExpression = i.Expression.FormattedExpression;

                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterFieldInfo.ColumnInfo = innerItem;
                        }

                        schemaInfo = innerItem;
                    }
                });

                if (schemaInfo != null)
                {
                    RelReport.FilterElements.Add(schemaInfo);
                }
            }

            // Only entries flagged IsTop are considered. One survives only when its measure's
            // unique name belongs to a listOfFields entry that has a matching schema entry; all
            // other top-N entries are dropped.
            foreach (var innerItem in item.TopNFilterElements)
            {
                FieldInfo schemaInfo = null;
                if (innerItem.IsTop)
                {
                    schemaInfos.ForEach(i =>
                    {
                        listOfFields.ForEach(field =>
                        {
                            // Here the match goes through the measure the filter ranks by, not the
                            // element's own column; only TopMeasureName is renamed, and the
                            // element's Key is left as it was.
                            if (innerItem.TopMeasureName.Equals(field.UniqueColumnName) && field.ColumnName.Equals(i.ColumnName) && field.Parent.ColumnName.Equals(i.Parent.ColumnName))
                            {
                                innerItem.TopMeasureName = i.UniqueColumnName;
                                // Setting schemaInfo here is what keeps the entry; a measure that
                                // never matches leaves it null.
                                schemaInfo = innerItem;
                            }
                        });
                    });
                }

                if (schemaInfo != null)
                {
                    RelReport.TopNFilterElements.Add(schemaInfo);
                }
            }

            // Each custom widget group is rebuilt under the same name and added even when none of
            // its elements survive, so the result has as many groups as the source.
            foreach (var outerItem in item.CustomWidgetElements)
            {
                CustomElements customElements = new CustomElements();
                customElements.ElementName = outerItem.ElementName;
                // Elements inside a group use the same matching as column elements and are kept
                // only if some schema entry matches them.
                foreach (var innerItem in outerItem.CustomElement)
                {
                    FieldInfo schemaInfo = null;
                    schemaInfos.ForEach(i =>
                    {
                        // The flag is reset per schema entry, as in the other loops.
                        bool isMeasureFilterPresent = false;
                        listOfFields.ForEach(field =>
                        {
                            if (field.ColumnName.Equals(i.ColumnName) && field.Parent.ColumnName.Equals(i.Parent.ColumnName))
                            {
                                if (innerItem.IsMeasureFilter && innerItem.FilterFieldInfo.MeasureFilterInfo.ColumnFullName.Contains(field.Key))
                                {
                                    innerItem.FilterFieldInfo.MeasureFilterInfo.ColumnFullName = i.Key;
                                    isMeasureFilterPresent = true;
                                }

                                if (innerItem.WeightColumn != null && innerItem.WeightColumn.Key.Equals(field.Key))
                                {
                                    innerItem.WeightColumn.UniqueColumnName = i.UniqueColumnName;
                                    innerItem.WeightColumn.Key = i.Key;
                                }

                                if (innerItem.ConditionMeasureName != null && innerItem.ConditionMeasureName.Equals(field.UniqueColumnName))
                                {
                                    innerItem.ConditionMeasureName = i.UniqueColumnName;
                                }

                                if (innerItem.IsTop && innerItem.TopMeasureName.Equals(field.UniqueColumnName))
                                {
                                    innerItem.TopMeasureName = i.UniqueColumnName;
                                }
                            }
                        });

                        // A plain element in a group matches by name and parent name; the last
                        // matching schema entry's key is the one kept.
                        if (!innerItem.IsExpression && i.ColumnName.Equals(innerItem.ColumnName) && i.Parent.ColumnName.Equals(innerItem.Parent.ColumnName))
                        {
                            innerItem.Key = i.Key;
                            if (innerItem.DataType != i.DataType)
                            {
                                if ((this.IsNumericDataType(innerItem.DataType)) != (this.IsNumericDataType(i.DataType)))
                                {
                                    innerItem.DataType = i.DataType;
                                    innerItem.SummaryType = Convert.ToString(i.SummaryType);
                                    innerItem.ColumnType = i.ColumnType;
                                    if (innerItem.DataType == "DateTime" && innerItem.DateTimeFormat == DateTimeFormat.None)
                                    {
                                        innerItem.DateTimeFormat = DateTimeFormat.DateAndTime;
                                    }
                                }
                            }

                            if (isMeasureFilterPresent)
                            {
                                innerItem.FilterFieldInfo.ColumnInfo = innerItem;
                            }

                            schemaInfo = innerItem;
                        }
                        else if (innerItem.IsExpression && innerItem.ColumnName.Equals(i.ColumnName) && i.IsExpression)
                        {
                            // Update the Expression updation in datasource schema
                            innerItem.Key = i.Key;
                            innerItem.Expression.Expression = i.Expression.Expression;
                            innerItem.Expression.FormattedExpression = i.Expression.FormattedExpression;

                            if (isMeasureFilterPresent)
                            {
                                innerItem.FilterFieldInfo.ColumnInfo = innerItem;
                            }

                            schemaInfo = innerItem;
                        }
                    });

                    // Surviving elements are added in their source order within the group.
                    if (schemaInfo != null)
                    {
                        customElements.CustomElement.Add(schemaInfo);
                    }
                }

                RelReport.CustomWidgetElements.Add(customElements);
            }

            // The returned report holds the copied settings and the surviving elements; item has
            // also been edited, both in its survivors and in the references of dropped elements.
            return RelReport;
        }
        #endregion
    }
}
