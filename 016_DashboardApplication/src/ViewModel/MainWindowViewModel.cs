/*
 * Rebuilds a relational report so that its elements point at the entries of a new schema.
 * SetRelationalReports copies report-level settings into a fresh RelationalReport, then walks each
 * element section of the source: columns, KPIs, rows, calculations, filters, top-N filters, custom
 * widget groups and summaries. For each element it scans every schema entry, and for each entry
 * every field in listOfFields, so that old keys and unique names in the element are swapped for
 * the schema entry's ones. Elements with no match are left out. Matched elements are edited in
 * place and added as the same objects, so the source report changes too.
 */
#region Namespaces

using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Engine;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion
namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// Main window view model.
    /// </summary>
    public partial class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Method to set relational reports
        /// </summary>
        /// <param name="item">specifies reltion reports</param>
        /// <param name="schemaInfos">Schema Info</param>
        /// <param name="listOfFields">specifies listed field</param>
        /// <param name="dataEngine">Data engine</param>
        /// <returns>changed releational report</returns>
        public RelationalReport SetRelationalReports(RelationalReport item, List<SchemaInfo> schemaInfos, List<FieldInfo> listOfFields, RelationalEngine dataEngine)
        {
            // The result starts empty and is filled section by section; the sections of item are
            // only read for iteration, but the SchemaInfo objects inside them are rewritten as
            // they are matched.
            RelationalReport report = new RelationalReport();
            report.ReportName = item.ReportName;
            report.EnableTreeViewFilter = item.EnableTreeViewFilter;
            // When item has listeners they are appended to whatever the new report's list already
            // holds, while a null list leaves the new report's list cleared.
            if (item.Listeners != null)
            {
                report.Listeners.AddRange(item.Listeners);
            }
            else
            {
                report.Listeners.Clear();
            }

            // The measure filter list is cleared before copying in both branches, so a null source
            // list ends up as an empty list rather than a null one.
            if (item.MeasureFilterForControl != null)
            {
                report.MeasureFilterForControl.Clear();
                report.MeasureFilterForControl.AddRange(item.MeasureFilterForControl);
            }
            else
            {
                report.MeasureFilterForControl.Clear();
            }

            // Column count is copied as is; it is not recomputed from how many column elements
            // survive the matching below.
            report.ReportColumnCount = item.ReportColumnCount;
            // Each column element is tried against every schema entry, so the cost grows with
            // elements times schema entries times fields.
            foreach (SchemaInfo innerItem in item.ColumnElements)
            {
                // Acts as a found flag: it can only ever be set to innerItem itself, and the
                // element is added at most once after all schema entries are scanned, even if
                // several entries match.
                SchemaInfo columnInfo = null;
                schemaInfos.ForEach(delegate(SchemaInfo i)
                {
                    // Reset for each schema entry, so FilterInfo.ColumnInfo below is set only when
                    // the same entry both rekeyed the measure filter and matched the element.
                    bool isMeasureFilterPresent = false;
                    // The field scan runs before the element match below, so the renames it makes
                    // and the isMeasureFilterPresent flag are already in place when the element is
                    // matched to this schema entry.
                    listOfFields.ForEach(delegate(FieldInfo field)
                    {
                        // A field and a schema entry describe the same data column when column
                        // name, caption and parent column name all agree; Caption and Parent are
                        // read directly, so each field and schema entry needs both.
                        if (field.ColumnName.Equals(i.ColumnName) && field.Caption.Equals(i.Caption) && field.Parent.ColumnName.Equals(i.Parent.ColumnName))
                        {
                            // Contains is a substring test, so a field key found anywhere inside
                            // ColumnFullName counts; once replaced, ColumnFullName holds the
                            // schema key and later fields are tested against that new value.
                            if (innerItem.IsMeasureFilter && innerItem.FilterInfo.MeasureFilterInfo.ColumnFullName.Contains(field.Key))
                            {
                                innerItem.FilterInfo.MeasureFilterInfo.ColumnFullName = i.Key;
                                isMeasureFilterPresent = true;
                            }

                            // Weight column is matched by exact key and gets both the unique name
                            // and the key of the schema entry, so both stay consistent with each
                            // other.
                            if (innerItem.WeightColumn != null && innerItem.WeightColumn.Key.Equals(field.Key))
                            {
                                innerItem.WeightColumn.UniqueColumnName = i.UniqueColumnName;
                                innerItem.WeightColumn.Key = i.Key;
                            }

                            // Conditional formatting and top-N measures are tracked by unique
                            // column name, not by key, so they are compared with
                            // field.UniqueColumnName and replaced with the schema entry's unique
                            // name.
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
                    // A plain element matches a schema entry on the same three values used for
                    // fields above; expression elements are handled by the branch below instead.
                    if (!innerItem.IsExpression && i.ColumnName.Equals(innerItem.ColumnName) && innerItem.Caption.Equals(i.Caption) && i.Parent.ColumnName.Equals(innerItem.Parent.ColumnName))
                    {
                        innerItem.Key = i.Key;
                        // The type is replaced only when numeric-ness flips. For example Int32 to
                        // Double keeps the old type and summary, while String to Int32 takes
                        // DataType, SummaryType and ColumnType from the schema entry.
                        if (innerItem.DataType != i.DataType && IsNumericDataType(innerItem.DataType) != IsNumericDataType(i.DataType))
                        {
                            innerItem.DataType = i.DataType;
                            innerItem.SummaryType = i.SummaryType;
                            innerItem.ColumnType = i.ColumnType;
                            // A value of 0 is taken as no format chosen yet, so a column that has
                            // just become DateTime gets MMMYY; an existing non-zero format is
                            // kept.
                            if (innerItem.DataType == "DateTime" && innerItem.DateTimeFormat == 0)
                            {
                                innerItem.DateTimeFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.MMMYY;
                            }
                        }

                        // Points the measure filter back at this element so the filter and the
                        // element it belongs to stay linked after rekeying.
                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterInfo.ColumnInfo = innerItem;
                        }

                        // The element object itself is kept, not a copy, which is why the source
                        // report's element also carries the new key.
                        columnInfo = innerItem;
                    }
                    else if (innerItem.IsExpression && innerItem.ColumnName.Equals(i.ColumnName) && i.IsExpression)
                    {
                        // Expression elements match only another expression with the same column
                        // name; caption and parent are not compared, and the schema entry's
                        // expression text and formatted text replace the element's own.
                        innerItem.Key = i.Key;
                        innerItem.Expression.Expression = i.Expression.Expression;
                        innerItem.Expression.FormattedExpression = i.Expression.FormattedExpression;
                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterInfo.ColumnInfo = innerItem;
                        }

                        columnInfo = innerItem;
                    }
                });
                // Elements that matched no schema entry are dropped from the new report.
                if (columnInfo != null)
                {
                    report.ColumnElements.Add(columnInfo);
                }
            }

            // KPI elements are rebuilt as new SchemaInfo objects rather than reused, and only the
            // actual and target column keys are remapped.
            foreach (SchemaInfo innerItem in item.KpiElements)
            {
                KpiColumnInfo ActualColumn = null; // This variable is used to track kpi filter Actual column
                KpiColumnInfo TargetColumn = null; // This variable is used to track kpi filter Target column
                // Every schema entry is paired with every field here with no caption or parent
                // check, so the KPI match rests on column name plus the old key of the actual or
                // target column.
                schemaInfos.ForEach(delegate(SchemaInfo i)
                {
                    listOfFields.ForEach(delegate(FieldInfo field)
                    {
                        // Schema entries marked as sparkline or bullet graph columns are never
                        // used as a source for KPI keys.
                        if (!(i.CustomColumnType == FieldType.SparklineColumn || i.CustomColumnType == FieldType.BulletGraph))
                        {
                            // After the key is replaced with i.Key, later fields are compared
                            // against the new key, so the summary type comes from the schema entry
                            // that matched.
                            if (field.ColumnName.Equals(i.ColumnName) && innerItem.KpiInfo.ActualColumn.Key.Equals(field.Key))
                            {
                                innerItem.KpiInfo.ActualColumn.Key = i.Key;
                                innerItem.KpiInfo.ActualColumn.SummaryType = i.SummaryType;
                                ActualColumn = innerItem.KpiInfo.ActualColumn;
                            }
                            // Target column is handled the same way as the actual column and
                            // independently of it; both may be matched by the same schema entry.
                            if (field.ColumnName.Equals(i.ColumnName) && innerItem.KpiInfo.TargetColumn.Key.Equals(field.Key))
                            {
                                innerItem.KpiInfo.TargetColumn.Key = i.Key;
                                innerItem.KpiInfo.TargetColumn.SummaryType = i.SummaryType;
                                TargetColumn = innerItem.KpiInfo.TargetColumn;
                            }
                        }
                    });
                });
                // The new SchemaInfo takes only these settings from the KPI element; fields not
                // listed here keep their default values.
                SchemaInfo info = new SchemaInfo
                {
                    IsKpiSchema = innerItem.IsKpiSchema,
                    UniqueColumnName = innerItem.UniqueColumnName,
                    CustomColumnType = innerItem.CustomColumnType,
                    IsMeasureFilter = innerItem.IsMeasureFilter,
                    FormatProperties = innerItem.FormatProperties,
                    KpiInfo = new KpiInformation(innerItem.KpiInfo.ActualColumn, innerItem.KpiInfo.TargetColumn)
                };
                // These KPI display and calculation settings are copied one by one onto the new
                // KpiInformation after construction.
                info.KpiInfo.ColumnType = innerItem.KpiInfo.ColumnType;
                info.KpiInfo.MappingName = innerItem.KpiInfo.MappingName;
                info.KpiInfo.DisplayName = innerItem.KpiInfo.DisplayName;
                info.KpiInfo.DisplayExpression = innerItem.KpiInfo.DisplayExpression;
                info.KpiInfo.Indication = innerItem.KpiInfo.Indication;
                info.KpiInfo.KpiCalculationType = innerItem.KpiInfo.KpiCalculationType;
                info.KpiInfo.SetBackground = innerItem.KpiInfo.SetBackground;
                // FilterInfo is assigned by reference, so the new KPI element and the source
                // element share the same filter object.
                info.FilterInfo = innerItem.FilterInfo;
                // The KPI is kept only when both its actual and target columns matched a schema
                // entry and have a key.
                if (ActualColumn != null && TargetColumn != null && info.KpiInfo.ActualColumn.Key != null && info.KpiInfo.TargetColumn.Key != null)
                {
                    report.KpiElements.Add(info);
                }
            }

            // Row elements go through the same matching and rekeying as column elements, with the
            // same three-value match and the same type and format rules.
            foreach (SchemaInfo innerItem in item.RowElements)
            {
                SchemaInfo rowInfo = null;
                schemaInfos.ForEach(delegate(SchemaInfo i)
                {
                    bool isMeasureFilterPresent = false;
                    listOfFields.ForEach(delegate(FieldInfo field)
                    {
                        if (field.ColumnName.Equals(i.ColumnName) && field.Caption.Equals(i.Caption) && field.Parent.ColumnName.Equals(i.Parent.ColumnName))
                        {
                            if (innerItem.IsMeasureFilter && innerItem.FilterInfo.MeasureFilterInfo.ColumnFullName.Contains(field.Key))
                            {
                                innerItem.FilterInfo.MeasureFilterInfo.ColumnFullName = i.Key;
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
                    if (!innerItem.IsExpression && i.ColumnName.Equals(innerItem.ColumnName) && innerItem.Caption.Equals(i.Caption) && i.Parent.ColumnName.Equals(innerItem.Parent.ColumnName))
                    {
                        innerItem.Key = i.Key;
                        if (innerItem.DataType != i.DataType && IsNumericDataType(innerItem.DataType) != IsNumericDataType(i.DataType))
                        {
                            innerItem.DataType = i.DataType;
                            innerItem.SummaryType = i.SummaryType;
                            innerItem.ColumnType = i.ColumnType;
                            if (innerItem.DataType == "DateTime" && innerItem.DateTimeFormat == 0)
                            {
                                innerItem.DateTimeFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.MMMYY;
                            }
                        }

                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterInfo.ColumnInfo = innerItem;
                        }

                        rowInfo = innerItem;
                    }
                    else if (innerItem.IsExpression && innerItem.ColumnName.Equals(i.ColumnName) && i.IsExpression)
                    {
                        innerItem.Key = i.Key;
                        innerItem.Expression.Expression = i.Expression.Expression;
                        innerItem.Expression.FormattedExpression = i.Expression.FormattedExpression;
                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterInfo.ColumnInfo = innerItem;
                        }

                        rowInfo = innerItem;
                    }
                });
                if (rowInfo != null)
                {
                    report.RowElements.Add(rowInfo);
                }
            }

            // Calculations use the column matching rules too, and any that find no schema entry
            // are dropped.
            foreach (SchemaInfo innerItem in item.Calculations)
            {
                SchemaInfo columnInfo = null;
                schemaInfos.ForEach(delegate(SchemaInfo i)
                {
                    bool isMeasureFilterPresent = false;
                    // As in the other sections, a measure filter here takes the new key only from a
                    // matching field whose key ColumnFullName contains.
                    listOfFields.ForEach(delegate(FieldInfo field)
                    {
                        if (field.ColumnName.Equals(i.ColumnName) && field.Caption.Equals(i.Caption) && field.Parent.ColumnName.Equals(i.Parent.ColumnName))
                        {
                            if (innerItem.IsMeasureFilter && innerItem.FilterInfo.MeasureFilterInfo.ColumnFullName.Contains(field.Key))
                            {
                                innerItem.FilterInfo.MeasureFilterInfo.ColumnFullName = i.Key;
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
                    if (!innerItem.IsExpression && i.ColumnName.Equals(innerItem.ColumnName) && innerItem.Caption.Equals(i.Caption) && i.Parent.ColumnName.Equals(innerItem.Parent.ColumnName))
                    {
                        innerItem.Key = i.Key;
                        if (innerItem.DataType != i.DataType && IsNumericDataType(innerItem.DataType) != IsNumericDataType(i.DataType))
                        {
                            innerItem.DataType = i.DataType;
                            innerItem.SummaryType = i.SummaryType;
                            innerItem.ColumnType = i.ColumnType;
                            if (innerItem.DataType == "DateTime" && innerItem.DateTimeFormat == 0)
                            {
                                innerItem.DateTimeFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.MMMYY;
                            }
                        }

                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterInfo.ColumnInfo = innerItem;
                        }

                        columnInfo = innerItem;
                    }
                    else if (innerItem.IsExpression && innerItem.ColumnName.Equals(i.ColumnName) && i.IsExpression)
                    {
                        innerItem.Key = i.Key;
                        innerItem.Expression.Expression = i.Expression.Expression;
                        innerItem.Expression.FormattedExpression = i.Expression.FormattedExpression;
                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterInfo.ColumnInfo = innerItem;
                        }

                        columnInfo = innerItem;
                    }
                });
                if (columnInfo != null)
                {
                    report.Calculations.Add(columnInfo);
                }
            }

            // Filter elements follow the same steps with a looser match that ignores caption, so a
            // filter still finds its column when only the caption differs.
            foreach (SchemaInfo innerItem in item.FilterElements)
            {
                SchemaInfo columnInfo = null;
                schemaInfos.ForEach(delegate(SchemaInfo i)
                {
                    bool isMeasureFilterPresent = false;
                    listOfFields.ForEach(delegate(FieldInfo field)
                    {
                        // Field-to-schema pairing here also skips the caption comparison, which
                        // keeps it in line with the element match below.
                        if (field.ColumnName.Equals(i.ColumnName) && field.Parent.ColumnName.Equals(i.Parent.ColumnName))
                        {
                            if (innerItem.IsMeasureFilter && innerItem.FilterInfo.MeasureFilterInfo.ColumnFullName.Contains(field.Key))
                            {
                                innerItem.FilterInfo.MeasureFilterInfo.ColumnFullName = i.Key;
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
                    // Caption is not part of this test; column name and parent column name must
                    // match and the element must not be an expression.
                    if (i.ColumnName.Equals(innerItem.ColumnName) && i.Parent.ColumnName.Equals(innerItem.Parent.ColumnName) && !innerItem.IsExpression)
                    {
                        innerItem.Key = i.Key;
                        if (innerItem.DataType != i.DataType && IsNumericDataType(innerItem.DataType) != IsNumericDataType(i.DataType))
                        {
                            innerItem.DataType = i.DataType;
                            innerItem.SummaryType = i.SummaryType;
                            innerItem.ColumnType = i.ColumnType;
                            if (innerItem.DataType == "DateTime" && innerItem.DateTimeFormat == 0)
                            {
                                innerItem.DateTimeFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.MMMYY;
                            }
                        }

                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterInfo.ColumnInfo = innerItem;
                        }

                        columnInfo = innerItem;
                    }
                    else if (innerItem.IsExpression && innerItem.ColumnName.Equals(i.ColumnName) && i.IsExpression)
                    {
                        innerItem.Key = i.Key;
                        innerItem.Expression.Expression = i.Expression.Expression;
                        innerItem.Expression.FormattedExpression = i.Expression.FormattedExpression;
                        if (isMeasureFilterPresent)
                        {
                            innerItem.FilterInfo.ColumnInfo = innerItem;
                        }

                        columnInfo = innerItem;
                    }
                });
                if (columnInfo != null)
                {
                    report.FilterElements.Add(columnInfo);
                }
            }

            // Top-N filter elements are kept only through their top measure; key, data type and
            // measure filter are not remapped here.
            foreach (SchemaInfo innerItem in item.TopNFilterElements)
            {
                SchemaInfo columnInfo = null;
                // Elements with IsTop false never match, so they are always left out of the new
                // report.
                if (innerItem.IsTop)
                {
                    schemaInfos.ForEach(delegate(SchemaInfo i)
                    {
                        listOfFields.ForEach(delegate(FieldInfo field)
                        {
                            // The measure is renamed when it names the field's unique column and
                            // that field pairs with this schema entry; after renaming, later
                            // fields are compared with the new name.
                            if (innerItem.TopMeasureName.Equals(field.UniqueColumnName) && field.ColumnName.Equals(i.ColumnName) && field.Caption.Equals(i.Caption) && field.Parent.ColumnName.Equals(i.Parent.ColumnName))
                            {
                                innerItem.TopMeasureName = i.UniqueColumnName;
                                columnInfo = innerItem;
                            }
                        });
                    });
                }
                // Only top-N elements whose measure was found in the new schema survive.
                if (columnInfo != null)
                {
                    report.TopNFilterElements.Add(columnInfo);
                }
            }

            // Each custom widget group becomes a new group object carrying the same element name,
            // while its elements are matched like column elements.
            foreach (CustomWidgetElements elements in item.CustomWidgetElements)
            {
                CustomWidgetElements customElement = new CustomWidgetElements();
                customElement.ElementName = elements.ElementName;
                // Elements inside a group use the full three-value match and the same rekeying of
                // measure filter, weight, condition and top measure.
                foreach (SchemaInfo innerItem in elements.CustomElements)
                {
                    SchemaInfo columnInfo = null;
                    schemaInfos.ForEach(delegate(SchemaInfo i)
                    {
                        bool isMeasureFilterPresent = false;
                        listOfFields.ForEach(delegate(FieldInfo field)
                        {
                            if (field.ColumnName.Equals(i.ColumnName) && field.Caption.Equals(i.Caption) && field.Parent.ColumnName.Equals(i.Parent.ColumnName))
                            {
                                if (innerItem.IsMeasureFilter && innerItem.FilterInfo.MeasureFilterInfo.ColumnFullName.Contains(field.Key))
                                {
                                    innerItem.FilterInfo.MeasureFilterInfo.ColumnFullName = i.Key;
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
                        if (!innerItem.IsExpression && i.ColumnName.Equals(innerItem.ColumnName) && innerItem.Caption.Equals(i.Caption) && i.Parent.ColumnName.Equals(innerItem.Parent.ColumnName))
                        {
                            innerItem.Key = i.Key;
                            if (innerItem.DataType != i.DataType && IsNumericDataType(innerItem.DataType) != IsNumericDataType(i.DataType))
                            {
                                innerItem.DataType = i.DataType;
                                innerItem.SummaryType = i.SummaryType;
                                innerItem.ColumnType = i.ColumnType;
                                if (innerItem.DataType == "DateTime" && innerItem.DateTimeFormat == 0)
                                {
                                    innerItem.DateTimeFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.MMMYY;
                                }
                            }

                            if (isMeasureFilterPresent)
                            {
                                innerItem.FilterInfo.ColumnInfo = innerItem;
                            }

                            columnInfo = innerItem;
                        }
                        else if (innerItem.IsExpression && innerItem.ColumnName.Equals(i.ColumnName) && i.IsExpression)
                        {
                            innerItem.Key = i.Key;
                            innerItem.Expression.Expression = i.Expression.Expression;
                            innerItem.Expression.FormattedExpression = i.Expression.FormattedExpression;
                            if (isMeasureFilterPresent)
                            {
                                innerItem.FilterInfo.ColumnInfo = innerItem;
                            }

                            columnInfo = innerItem;
                        }
                    });
                    // Unmatched custom elements are dropped one by one; the group itself stays.
                    if (columnInfo != null)
                    {
                        customElement.CustomElements.Add(columnInfo);
                    }
                }

                // The group is added even when none of its elements matched, so the new report
                // keeps a group with an empty element list.
                report.CustomWidgetElements.Add(customElement);
            }

            // Summary elements take one of three paths: plain ones are rekeyed and kept only if
            // matched, grouped-data ones are kept unchanged, and expression ones are not added at
            // all.
            foreach (SchemaInfo data in item.SummaryElements)
            {
                SchemaInfo summaryInfo = null;
                // Only summaries that are neither grouped-data selections nor expressions go
                // through key matching.
                if (!data.IsSelectFromGroupedData && !data.IsExpression)
                {
                    schemaInfos.ForEach(delegate(SchemaInfo i)
                    {
                        listOfFields.ForEach(delegate(FieldInfo field)
                        {
                            // A summary is matched by its old key equal to a field key, plus the
                            // usual pairing of that field with the schema entry; its new key is
                            // the schema entry's key.
                            if (!data.IsExpression && field.ColumnName.Equals(i.ColumnName) && field.Caption.Equals(i.Caption) && field.Parent.ColumnName.Equals(i.Parent.ColumnName) && data.Key.Equals(field.Key))
                            {
                                data.Key = i.Key;
                                summaryInfo = data;
                            }
                        });
                    });

                    // A plain summary with no matching field is dropped from the new report.
                    if (summaryInfo != null)
                    {
                        report.SummaryElements.Add(summaryInfo);
                    }
                }
                else
                {
                    // Grouped-data summaries are kept as they are without any key change, provided
                    // they are not expressions.
                    if (!data.IsExpression)
                    {
                        report.SummaryElements.Add(data);
                    }
                }
            }

            // The returned report holds the rekeyed elements; the same element objects are also
            // still referenced by the source report passed in.
            return report;
        }

        /// <summary>
        /// Returns whether the given data type name is a numeric type.
        /// </summary>
        /// <param name="dataType">data type name</param>
        /// <returns>True if the data type is numeric</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal bool IsNumericDataType(string dataType)
        {
            // The name is compared with each entry ignoring case under the invariant culture, so
            // "int32" and "FLOAT" count as numeric, while names not in the list such as "String"
            // or "DateTime", or a null name, give false.
            if (new List<string>() { "Decimal", "Double", "float", "Integer", "Int16", "Int32", "Int64", "Long", "UInt32", "UInt64", "UInt16", "Short", "Byte", "numeric" }.Any(i => i.Equals(dataType, StringComparison.InvariantCultureIgnoreCase)))
            {
                // A true result tells the callers above that a data type change stays within
                // numbers, so only a flip between numeric and non-numeric replaces the type
                // details.
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
