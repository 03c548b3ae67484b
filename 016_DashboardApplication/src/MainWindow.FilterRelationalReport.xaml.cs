/*
 * Rebuilds a RelationalReport from saved report settings by matching each saved column to a live
 * schema entry and layering the saved per-column settings onto a copy of that entry.
 * LoadFilterRelationalReport picks one of eleven branches by the data source's connection type.
 * Each branch copies report-level fields and listener lists, then turns every saved FieldInfo into
 * a SchemaInfo carrying formatting, top-N, weight-column, filter, sort and summary settings. A
 * version check on the data source, made once per call, decides where DataSourceName comes from
 * and whether filter selections count as serialized. Saved columns without a schema match are
 * skipped, except expression fields in the Olap_DotConnect branch, and null is returned when no
 * schema tables are given or no branch matches.
 */
using DashboardApplication.DataConnection.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Common;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace DashboardApplication
{
    /// <summary>
    /// Main window of the dashboard designer, providing multiple dashboard and report capability.
    /// </summary>
    public partial class MainWindow : ChromelessWindow, IDisposable
    {
        /// <summary>
        /// To load the filter contents
        /// </summary>
        /// <param name="dataSourceItem">Load data source item</param>
        /// <param name="schemaInfos">Load schema info tables</param>
        /// <param name="xmlElementObj">Load design mode obj</param>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        public RelationalReport LoadFilterRelationalReport(DataSource dataSourceItem, List<SchemaInfo> schemaInfos, RelationalReportSettings xmlElementObj)
        {
            // Everything that builds a report sits inside this check, so a null or empty
            // schemaInfos returns null at the end without reading dataSourceItem or xmlElementObj
            // at all. Inside, each connection type has a self-contained branch that creates, fills
            // and returns its own report. The first branch whose type matches returns, so at most
            // one branch runs per call and no state is shared between branches apart from the
            // version flag computed next.
            if (schemaInfos != null && schemaInfos.Count > 0)
            {
                Version tempVersion = new Version(dataSourceItem.Version);
                // Data sources whose version is below this fixed threshold are handled with
                // different rules in every branch, through the flag computed on the next line.
                Version compareVersion = new Version("3.2.0.1");

                bool hasByPassFlag = compareVersion.CompareTo(tempVersion) > 0;

                #region DBXDataMap
                // The DBX branch matches saved keys to schema keys exactly, rebuilds each matched
                // column and returns the finished report, so no later branch is reached for this
                // connection type.
                if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.DBX)
                {
                    // A new report is created on every call, so nothing from an earlier load
                    // carries over; the report name, raw-data flag and tree-view filter flag come
                    // from the saved settings, while the data source name comes from
                    // dataSourceItem.
                    RelationalReport tempRelReport = new RelationalReport();
                    tempRelReport.ReportName = xmlElementObj.ReportName;
                    tempRelReport.IsRawData = xmlElementObj.IsRawData;
                    // The report's data source name is taken from the live data source object, not
                    // from the saved settings, so a renamed data source gives its current name to
                    // the rebuilt report.
                    tempRelReport.DataSourceName = dataSourceItem.Name;
                    tempRelReport.EnableTreeViewFilter = xmlElementObj.EnableTreeViewFilter;
                    // Saved listeners are appended to the new report's list; when the saved
                    // settings hold no listener list at all, the list is cleared instead, so a
                    // null saved list yields an empty list and never a null one.
                    if (xmlElementObj.Listeners != null)
                        tempRelReport.Listeners.AddRange(xmlElementObj.Listeners);
                    else
                        tempRelReport.Listeners.Clear();

                    // The measure filter list is cleared before the saved entries are appended, so
                    // the report ends up with exactly the saved entries; a null saved list also
                    // ends in an empty list.
                    if (xmlElementObj.MeasureFilterForControl != null)
                    {
                        tempRelReport.MeasureFilterForControl.Clear();
                        tempRelReport.MeasureFilterForControl.AddRange(xmlElementObj.MeasureFilterForControl);
                    }
                    else
                        tempRelReport.MeasureFilterForControl.Clear();

                    // ReportColumnCount is copied as saved and is not recomputed from the columns
                    // that survive matching below; if two of five saved columns find no schema
                    // entry, the report still carries the saved count while ColumnElements holds
                    // three items.
                    tempRelReport.ReportColumnCount = xmlElementObj.ReportColumnCount;

                    // Saved columns are handled one at a time and in saved order, so
                    // ColumnElements in the result keeps the saved order, with unmatched columns
                    // left out.
                    foreach (FieldInfo innerItem in xmlElementObj.ColumnElements)
                    {
                        SchemaInfo tempColumnSchemaInfo = null;
                        // Tables are searched in list order, and the break stops at the first
                        // table holding a child whose Key equals the saved key under plain string
                        // equality, which is ordinal and case-sensitive. Example: if tables A and
                        // B both hold a child keyed "Orders.Total", the child from A is used and B
                        // is never examined.
                        foreach (SchemaInfo tableSchemaInfo in schemaInfos)
                        {
                            // The variable is overwritten for each table searched, so after the
                            // loop it holds either the match from the first matching table or null
                            // when no table matched.
                            tempColumnSchemaInfo = tableSchemaInfo.SchemaInfoCollection.FirstOrDefault(i => i.Key == innerItem.Key);
                            if (tempColumnSchemaInfo != null)
                                break;
                        }

                        // A saved column whose key no longer exists in any schema table is skipped
                        // without an error; the returned report simply holds fewer columns than
                        // were saved.
                        if (tempColumnSchemaInfo != null)
                        {
                            // The matched schema entry provides the column's structural data; the
                            // saved settings are written onto the object returned by Clone, so the
                            // assignments below go to that object rather than to the entry held in
                            // schemaInfos.
                            SchemaInfo tempSchemaInfo = tempColumnSchemaInfo.Clone() as SchemaInfo;
                            // From here on, saved values replace what the clone carried for each
                            // property assigned, so the saved caption, unique name and date
                            // settings win over the schema's defaults.
                            tempSchemaInfo.Caption = innerItem.Caption;
                            tempSchemaInfo.UniqueColumnName = innerItem.UniqueColumnName;
                            tempSchemaInfo.IsRelativeDateFilterApplied = innerItem.IsRelativeDateFilterApplied;
                            // RelativeDateItems is cleared before the saved items are appended, so
                            // items carried over by the clone do not mix with the saved ones and
                            // the column ends up holding exactly the saved list.
                            tempSchemaInfo.RelativeDateItems.Clear();
                            tempSchemaInfo.RelativeDateItems.AddRange(innerItem.RelativeDateItems);
                            tempSchemaInfo.IsCustomDateApplied = innerItem.IsCustomDateApplied;
                            tempSchemaInfo.CustomDate = innerItem.CustomDate;
                            tempSchemaInfo.AdvancedDateTimeFormatSettings = innerItem.AdvancedDateTimeFormatSettings;
                            // The three data-type fields are copied together from the saved field,
                            // so the column comes back with both its actual type and the
                            // type-change state the saved settings recorded.
                            tempSchemaInfo.ActualDataType = innerItem.ActualDataType;
                            //Begin Defect id: 364473 IsDataTypeChanged property is not serialized
                            tempSchemaInfo.DefaultDataType = innerItem.DefaultDataType;
                            tempSchemaInfo.IsDataTypeChanged = innerItem.IsDataTypeChanged;
                            //End Defect id: 364473 IsDataTypeChanged property is not serialized
                            tempSchemaInfo.NullValue = innerItem.NullValue;
                            tempSchemaInfo.CustomText = innerItem.CustomText;
                            tempSchemaInfo.AxisType = innerItem.AxisType;
                            tempSchemaInfo.Format = innerItem.Format;
                            tempSchemaInfo.FormatProperties = innerItem.FormatProperties;
                            // Top-N settings travel as a group: the flag, the date-format variant,
                            // the measure, the summary type, the sort order, the count and the
                            // other-group option all come from the saved field, so a column
                            // restores the whole top-N setup or none of its parts differ from the
                            // save.
                            tempSchemaInfo.IsTop = innerItem.IsTop;
                            tempSchemaInfo.IsTopNDateFormat = innerItem.IsTopNDateFormat;
                            tempSchemaInfo.TopNDateFormat = innerItem.TopNDateFormat;
                            tempSchemaInfo.IsFilter = innerItem.IsFilter;
                            tempSchemaInfo.IsInclude = innerItem.IsInclude;
                            tempSchemaInfo.TopMeasureName = innerItem.TopMeasureName;
                            tempSchemaInfo.TopNSummaryType = innerItem.TopNSummaryType;
                            tempSchemaInfo.SortingOrder = innerItem.SortingOrder;
                            tempSchemaInfo.TopCount = innerItem.TopCount;
                            tempSchemaInfo.ShowOtherGroup = innerItem.ShowOtherGroup;
                            tempSchemaInfo.DateTimeFormat = innerItem.DateTimeFormat;
                            tempSchemaInfo.SortDirection = innerItem.SortDirection;
                            tempSchemaInfo.CustomColumnType = innerItem.CustomColumnType;
                            tempSchemaInfo.IsMeasureFilter = innerItem.IsMeasureFilter;
                            tempSchemaInfo.ShowGrandTotal = innerItem.ShowGrandTotal;
                            tempSchemaInfo.HasCondition = innerItem.HasCondition;
                            tempSchemaInfo.ConditionMeasureName = innerItem.ConditionMeasureName;
                            tempSchemaInfo.ConditionSummaryType = innerItem.ConditionSummaryType;
                            // The condition settings, meaning the flag, the measure name, the
                            // summary type and the conditions themselves, are assigned from the
                            // saved field in one block just before the data source name is chosen.
                            tempSchemaInfo.MeasureConditions = innerItem.MeasureConditions;
                            //Begin Defect id: 320692 DataSourceName property is not serialized
                            tempSchemaInfo.DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName;
                            //End Defect id: 320692 DataSourceName property is not serialized
                            tempSchemaInfo.Values.Clear();
                            // Values is emptied and refilled from the saved field, so the column
                            // carries exactly the saved values whatever the clone held.
                            tempSchemaInfo.Values.AddRange(innerItem.Values);
                            // With a saved weight column, a new SchemaInfo is built field by
                            // field. Identity fields such as caption, column and table names,
                            // keys, the expression flags and the actual data type come from the
                            // saved weight column, while the formatting, top-N, condition and
                            // data-type-change fields come from the owning column innerItem.
                            // DataSourceName in this branch uses the weight column's own Parent
                            // under the version flag. Without a saved weight column the property
                            // is set to null.
                            if (innerItem.WeightColumn != null)
                            {
                                tempSchemaInfo.WeightColumn = new SchemaInfo()
                                {
                                    Caption = innerItem.WeightColumn.Caption,
                                    ColumnName = innerItem.WeightColumn.ColumnName,
                                    UniqueColumnName = innerItem.WeightColumn.UniqueColumnName,
                                    TableName = innerItem.WeightColumn.TableName,
                                    Key = innerItem.WeightColumn.Key,
                                    ParentKey = innerItem.WeightColumn.ParentKey,
                                    IsExpression = innerItem.WeightColumn.IsExpression,
                                    IsAggregation = innerItem.WeightColumn.IsAggregation,
                                    IsAllowDbNull = innerItem.WeightColumn.IsAllowDbNull,
                                    Expression = innerItem.WeightColumn.Expression,
                                    ActualDataType = innerItem.WeightColumn.ActualDataType,
                                    DefaultDataType = innerItem.DefaultDataType,
                                    IsDataTypeChanged = innerItem.IsDataTypeChanged,
                                    NullValue = innerItem.NullValue,
                                    CustomText = innerItem.CustomText,
                                    AxisType = innerItem.AxisType,
                                    Format = innerItem.Format,
                                    FormatProperties = innerItem.FormatProperties,
                                    IsTop = innerItem.IsTop,
                                    IsTopNDateFormat = innerItem.IsTopNDateFormat,
                                    TopNDateFormat = innerItem.TopNDateFormat,
                                    IsFilter = innerItem.IsFilter,
                                    IsInclude = innerItem.IsInclude,
                                    TopMeasureName = innerItem.TopMeasureName,
                                    TopNSummaryType = innerItem.TopNSummaryType,
                                    SortingOrder = innerItem.SortingOrder,
                                    TopCount = innerItem.TopCount,
                                    ShowOtherGroup = innerItem.ShowOtherGroup,
                                    CustomColumnType = innerItem.CustomColumnType,
                                    DateTimeFormat = innerItem.DateTimeFormat,
                                    ShowGrandTotal = innerItem.ShowGrandTotal,
                                    HasCondition = innerItem.HasCondition,
                                    ConditionMeasureName = innerItem.ConditionMeasureName,
                                    ConditionSummaryType = innerItem.ConditionSummaryType,
                                    MeasureConditions = innerItem.MeasureConditions,
                                    DataSourceName = ((hasByPassFlag) && innerItem.WeightColumn.Parent != null) ? innerItem.WeightColumn.Parent.DataSourceName : innerItem.WeightColumn.DataSourceName
                                };
                                // The weight column's Values list is filled from the owning
                                // column's saved values, so after loading both hold the same
                                // items.
                                tempSchemaInfo.WeightColumn.Values.AddRange(innerItem.Values);
                            }
                            else
                                tempSchemaInfo.WeightColumn = null;
                            // IsSelectAllForAllowFilter is copied before the filter is rebuilt and
                            // is set whether or not a saved filter exists.
                            tempSchemaInfo.IsSelectAllForAllowFilter = innerItem.IsSelectAllForAllowFilter;
                            // A saved filter is rebuilt as a new FilterColumn, with its date,
                            // dimension and measure parts and its sequence and empty or null flags
                            // copied from the saved field; a null FilterFieldInfo leaves the
                            // column with FilterInfo set to null rather than with an empty filter.
                            if (innerItem.FilterFieldInfo != null)
                            {
                                tempSchemaInfo.FilterInfo = new FilterColumn()
                                {
                                    DateFilterInfo = innerItem.FilterFieldInfo.DateFilterInfo,
                                    DimensionFilterInfo = innerItem.FilterFieldInfo.DimensionFilterInfo,
                                    EndSequence = innerItem.FilterFieldInfo.EndSequence,
                                    IsExcept = innerItem.FilterFieldInfo.IsExcept,
                                    IsSequence = innerItem.FilterFieldInfo.IsSequence,
                                    IsMultipleSequence = innerItem.FilterFieldInfo.IsMultipleSequence,
                                    MeasureFilterInfo = innerItem.FilterFieldInfo.MeasureFilterInfo,
                                    StartSequence = innerItem.FilterFieldInfo.StartSequence,
                                    HasEmpty = innerItem.FilterFieldInfo.HasEmpty,
                                    HasNull = innerItem.FilterFieldInfo.HasNull
                                };
                                // The object initializer does not set the list parts of the
                                // filter, so excepted values and the multiple-sequence list are
                                // appended after construction into the new filter's own lists;
                                // MultipleSequence on the saved side feeds MultipleSequenceList on
                                // the new one.
                                tempSchemaInfo.FilterInfo.ExceptedValues.AddRange(innerItem.FilterFieldInfo.ExceptedValues);
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.AddRange(innerItem.FilterFieldInfo.MultipleSequence);
                                if (hasByPassFlag)
                                {
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = true;
                                }
                                else
                                tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = innerItem.FilterFieldInfo.IsSelectedItemsSerialized;
                                //Begin Add filter DisplayValueForCustomDateFormat in DBXDataMap
                                tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat = new Dictionary<string, string>();
                                // The display-value dictionary is created fresh on every rebuilt
                                // filter and filled only when the saved field has
                                // FilterInformation, so a filter without saved FilterInformation
                                // still gets an empty, non-null dictionary.
                                if (innerItem.FilterInformation != null)
                                {
                                    foreach (var item in innerItem.FilterInformation.DisplayValueForCustomDateFormat)
                                    {
                                        // Entries are copied one by one into the filter's own new
                                        // dictionary, so later changes to the saved map do not
                                        // show up in the rebuilt filter.
                                        tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat.Add(item.Key, item.Value);
                                    }
                                }
                                //End Add filter DisplayValueForCustomDateFormat in DBXDataMap
                            }
                            else
                                tempSchemaInfo.FilterInfo = null;
                            // IsCustomSortApplied is copied whether or not a saved sort
                            // description exists; the sort object itself is rebuilt only when
                            // SortFieldInfo is present.
                            tempSchemaInfo.IsCustomSortApplied = innerItem.IsCustomSortApplied;

                            // A saved custom sort becomes a new CustomSorting: the sort column is
                            // passed through ViewModel.SchemaInfoDeserialization, while direction,
                            // order, reordered items, the maximum reordered index, measure name
                            // and summary type are assigned as saved. A null SortFieldInfo sets
                            // SortingInfo to null.
                            if (innerItem.SortFieldInfo != null)
                            {
                                tempSchemaInfo.SortingInfo = new CustomSorting()
                                {
                                    CustomSortDirection = innerItem.SortFieldInfo.SortDirection,
                                    ColumnInfo = ViewModel.SchemaInfoDeserialization(innerItem.SortFieldInfo.ColumnInfo),
                                    CustomSortOrder = innerItem.SortFieldInfo.CustomSortOrder,
                                    ReorderedListItems = innerItem.SortFieldInfo.ReorderedListItems,
                                    MaxReorderedIndex = innerItem.SortFieldInfo.MaxReorderedIndex,
                                    FieldMeasureName = innerItem.SortFieldInfo.FieldMeasureName,
                                    FieldSummaryType = innerItem.SortFieldInfo.FieldSummaryType
                                };
                            }
                            else
                                tempSchemaInfo.SortingInfo = null;

                            // The saved filter values are appended to the column's FilterValues
                            // list after the filter and sort objects are in place.
                            tempSchemaInfo.FilterValues.AddRange(innerItem.FilterValues);
                            // SummaryType is stored as text in the saved field and parsed by name.
                            // Enum.Parse is case-sensitive with this overload and throws
                            // ArgumentException for a name that is not a SummaryType member, or
                            // ArgumentNullException for null, which aborts the whole load rather
                            // than skipping one column; a numeric string such as "3" parses to the
                            // value 3.
                            tempSchemaInfo.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), innerItem.SummaryType);
                            // The report receives a further copy made by Clone, not tempSchemaInfo
                            // itself.
                            tempRelReport.ColumnElements.Add(tempSchemaInfo.Clone() as SchemaInfo);
                        }
                    }
                    // Returning here means the DBX report is complete; an empty ColumnElements is
                    // possible when no saved key matched.
                    return tempRelReport;
                }
                #endregion DBXDataMap
                #region SF Map Source
                // The SFMapping branch repeats the DBX steps with exact key matching, but before
                // copying it also turns quarter numbers in saved date filters into quarter labels.
                // It writes those labels back into the saved FieldInfo, so the caller's settings
                // object is changed by the call.
                if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.SFMapping)
                {
                    // Each load builds a new report for this connection type and fills it from
                    // xmlElementObj and dataSourceItem only.
                    RelationalReport tempRelReport = new RelationalReport();
                    tempRelReport.ReportName = xmlElementObj.ReportName;
                    tempRelReport.IsRawData = xmlElementObj.IsRawData;
                    tempRelReport.DataSourceName = dataSourceItem.Name;
                    tempRelReport.EnableTreeViewFilter = xmlElementObj.EnableTreeViewFilter;
                    // In this branch ReportColumnCount is set before the listener lists; the saved
                    // count is used as is and does not reflect how many saved columns match below.
                    tempRelReport.ReportColumnCount = xmlElementObj.ReportColumnCount;

                    // A null saved listener list leads to a cleared list; otherwise the saved
                    // listeners are appended.
                    if (xmlElementObj.Listeners != null)
                        tempRelReport.Listeners.AddRange(xmlElementObj.Listeners);
                    else
                        tempRelReport.Listeners.Clear();

                    // Saved measure filters are appended when present, and the list is cleared
                    // when the saved list is null.
                    if (xmlElementObj.MeasureFilterForControl != null)
                        tempRelReport.MeasureFilterForControl.AddRange(xmlElementObj.MeasureFilterForControl);
                    else
                        tempRelReport.MeasureFilterForControl.Clear();

                    // Every saved column goes through the same match, copy, translate and add
                    // sequence; the order of the saved list decides the order of the report's
                    // columns.
                    foreach (FieldInfo innerItem in xmlElementObj.ColumnElements)
                    {
                        SchemaInfo tempColumnSchemaInfo = null;
                        foreach (SchemaInfo tableSchemaInfo in schemaInfos)
                        {
                            // Keys are compared exactly here, as in DBX, so "Orders.Total" and
                            // "orders.total" are different keys and the second would not match the
                            // first.
                            tempColumnSchemaInfo = tableSchemaInfo.SchemaInfoCollection.FirstOrDefault(i => i.Key == innerItem.Key);
                            if (tempColumnSchemaInfo != null)
                                break;
                        }
                        
                        // Unmatched saved columns are dropped without notice, and their quarter
                        // values are not translated because the translation happens inside this
                        // block.
                        if (tempColumnSchemaInfo != null)
                        {
                            // The matched entry is cloned so the saved settings are written onto
                            // the copy; the schema entry in schemaInfos is not the target of these
                            // assignments.
                            SchemaInfo tempSchemaInfo = tempColumnSchemaInfo.Clone() as SchemaInfo;
                            tempSchemaInfo.Caption = innerItem.Caption;
                            tempSchemaInfo.UniqueColumnName = innerItem.UniqueColumnName;
                            tempSchemaInfo.IsRelativeDateFilterApplied = innerItem.IsRelativeDateFilterApplied;
                            tempSchemaInfo.RelativeDateItems.Clear();
                            // The saved relative-date items replace, rather than extend, whatever
                            // the clone carried, because the list was cleared just before.
                            tempSchemaInfo.RelativeDateItems.AddRange(innerItem.RelativeDateItems);
                            tempSchemaInfo.IsCustomDateApplied = innerItem.IsCustomDateApplied;
                            tempSchemaInfo.CustomDate = innerItem.CustomDate;
                            tempSchemaInfo.AdvancedDateTimeFormatSettings = innerItem.AdvancedDateTimeFormatSettings;
                            tempSchemaInfo.ActualDataType = innerItem.ActualDataType;
                            //Begin Defect id: 364473 IsDataTypeChanged property is not serialized
                            tempSchemaInfo.DefaultDataType = innerItem.DefaultDataType;
                            tempSchemaInfo.IsDataTypeChanged = innerItem.IsDataTypeChanged;
                            //End Defect id: 364473 IsDataTypeChanged property is not serialized
                            tempSchemaInfo.NullValue = innerItem.NullValue;
                            tempSchemaInfo.CustomText = innerItem.CustomText;
                            tempSchemaInfo.AxisType = innerItem.AxisType;
                            tempSchemaInfo.Format = innerItem.Format;
                            tempSchemaInfo.FormatProperties = innerItem.FormatProperties;
                            tempSchemaInfo.IsTop = innerItem.IsTop;
                            tempSchemaInfo.IsTopNDateFormat = innerItem.IsTopNDateFormat;
                            tempSchemaInfo.TopNDateFormat = innerItem.TopNDateFormat;
                            tempSchemaInfo.IsFilter = innerItem.IsFilter;
                            tempSchemaInfo.IsInclude = innerItem.IsInclude;
                            tempSchemaInfo.TopMeasureName = innerItem.TopMeasureName;
                            tempSchemaInfo.TopNSummaryType = innerItem.TopNSummaryType;
                            tempSchemaInfo.SortingOrder = innerItem.SortingOrder;
                            tempSchemaInfo.TopCount = innerItem.TopCount;
                            tempSchemaInfo.ShowOtherGroup = innerItem.ShowOtherGroup;
                            tempSchemaInfo.DateTimeFormat = innerItem.DateTimeFormat;
                            tempSchemaInfo.SortDirection = innerItem.SortDirection;
                            tempSchemaInfo.CustomColumnType = innerItem.CustomColumnType;
                            tempSchemaInfo.IsMeasureFilter = innerItem.IsMeasureFilter;
                            tempSchemaInfo.ShowGrandTotal = innerItem.ShowGrandTotal;
                            tempSchemaInfo.HasCondition = innerItem.HasCondition;
                            tempSchemaInfo.ConditionMeasureName = innerItem.ConditionMeasureName;
                            tempSchemaInfo.ConditionSummaryType = innerItem.ConditionSummaryType;
                            // As in the other branches, the condition settings and measure
                            // conditions are assigned straight from the saved field without
                            // checks.
                            tempSchemaInfo.MeasureConditions = innerItem.MeasureConditions;
                            //Begin Defect id: 320692 DataSourceName property is not serialized
                            tempSchemaInfo.DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName;
                            //End Defect id: 320692 DataSourceName property is not serialized
                            tempSchemaInfo.Values.Clear();
                            // Values is emptied before the saved values are appended, so only the
                            // saved values remain on the rebuilt column.
                            tempSchemaInfo.Values.AddRange(innerItem.Values);

                            // The weight column is assembled field by field as in DBX: identity
                            // fields from the saved weight column, display and top-N fields from
                            // the owning column, and DataSourceName from the weight column's
                            // Parent when the version flag is set and that Parent exists.
                            if (innerItem.WeightColumn != null)
                            {
                                tempSchemaInfo.WeightColumn = new SchemaInfo()
                                {
                                    Caption = innerItem.WeightColumn.Caption,
                                    ColumnName = innerItem.WeightColumn.ColumnName,
                                    UniqueColumnName = innerItem.WeightColumn.UniqueColumnName,
                                    TableName = innerItem.WeightColumn.TableName,
                                    Key = innerItem.WeightColumn.Key,
                                    ParentKey = innerItem.WeightColumn.ParentKey,
                                    IsExpression = innerItem.WeightColumn.IsExpression,
                                    IsAggregation = innerItem.WeightColumn.IsAggregation,
                                    IsAllowDbNull = innerItem.WeightColumn.IsAllowDbNull,
                                    Expression = innerItem.WeightColumn.Expression,
                                    ActualDataType = innerItem.WeightColumn.ActualDataType,
                                    DefaultDataType = innerItem.DefaultDataType,
                                    IsDataTypeChanged = innerItem.IsDataTypeChanged,
                                    NullValue = innerItem.NullValue,
                                    CustomText = innerItem.CustomText,
                                    AxisType = innerItem.AxisType,
                                    Format = innerItem.Format,
                                    FormatProperties = innerItem.FormatProperties,
                                    IsTop = innerItem.IsTop,
                                    IsTopNDateFormat = innerItem.IsTopNDateFormat,
                                    TopNDateFormat = innerItem.TopNDateFormat,
                                    IsFilter = innerItem.IsFilter,
                                    IsInclude = innerItem.IsInclude,
                                    TopMeasureName = innerItem.TopMeasureName,
                                    TopNSummaryType = innerItem.TopNSummaryType,
                                    SortingOrder = innerItem.SortingOrder,
                                    TopCount = innerItem.TopCount,
                                    ShowOtherGroup = innerItem.ShowOtherGroup,
                                    CustomColumnType = innerItem.CustomColumnType,
                                    DateTimeFormat = innerItem.DateTimeFormat,
                                    ShowGrandTotal = innerItem.ShowGrandTotal,
                                    HasCondition = innerItem.HasCondition,
                                    ConditionMeasureName = innerItem.ConditionMeasureName,
                                    ConditionSummaryType = innerItem.ConditionSummaryType,
                                    MeasureConditions = innerItem.MeasureConditions,
                                    DataSourceName = ((hasByPassFlag) && innerItem.WeightColumn.Parent != null) ? innerItem.WeightColumn.Parent.DataSourceName : innerItem.WeightColumn.DataSourceName
                                };
                                // The owning column's values are appended to the weight column's
                                // Values, so both lists end up with the same items.
                                tempSchemaInfo.WeightColumn.Values.AddRange(innerItem.Values);
                            }
                            else
                                tempSchemaInfo.WeightColumn = null;
                            tempSchemaInfo.IsSelectAllForAllowFilter = innerItem.IsSelectAllForAllowFilter;
                            // FilterValues is emptied here and refilled only after the quarter
                            // translation below, so the clone's filter values never reach the
                            // result and the translated ones do.
                            tempSchemaInfo.FilterValues.Clear();

                            #region Relative Date
                            // Translation happens only when the saved filter's date format is
                            // Quarter. The condition needs a saved filter and a date filter part;
                            // for any other date format the saved values are copied as they are.
                            if (tempSchemaInfo.FilterValues != null &&
                                    innerItem.FilterFieldInfo != null &&
                                    innerItem.FilterFieldInfo.DateFilterInfo != null &&
                                    innerItem.FilterFieldInfo.DateFilterInfo.DateFormat == DateTimeFormat.Quarter)
                            {
                                List<string> tempFilterValues = new List<string>();
                                // Each saved value is turned into text and compared with "1" to
                                // "4", giving "Quarter 1" to "Quarter 4"; other texts produce no
                                // entry. Example: ["2","4"] becomes ["Quarter 2","Quarter 4"], and
                                // ["2","Q3"] becomes ["Quarter 2"] since "Q3" matches no case.
                                innerItem.FilterValues.ForEach(i =>
                                {
                                    // ToString makes the comparison work on the text form of each
                                    // entry, so a numeric 3 and the string "3" both map to
                                    // "Quarter 3".
                                    if (i.ToString().Equals("1"))
                                        tempFilterValues.Add("Quarter 1");
                                    else if (i.ToString().Equals("2"))
                                        tempFilterValues.Add("Quarter 2");
                                    else if (i.ToString().Equals("3"))
                                        tempFilterValues.Add("Quarter 3");
                                    else if (i.ToString().Equals("4"))
                                        tempFilterValues.Add("Quarter 4");
                                });
                                // The saved list is replaced only when at least one value
                                // translated. This rewrites innerItem itself, so a second load of
                                // the same settings object finds "Quarter 1" and the like, matches
                                // no numeric case, gets an empty temporary list and leaves the
                                // labels untouched.
                                if (tempFilterValues.Count > 0)
                                {
                                    innerItem.FilterValues.Clear();
                                    innerItem.FilterValues.AddRange(tempFilterValues);
                                }
                            }
                            #endregion

                            // The column receives the saved values after any translation, so a
                            // quarter filter reaches the report in label form.
                            tempSchemaInfo.FilterValues.AddRange(innerItem.FilterValues);
                            tempSchemaInfo.IsCustomSortApplied = innerItem.IsCustomSortApplied;
                            // The custom sort is rebuilt only from a saved SortFieldInfo; the
                            // column info inside it goes through
                            // ViewModel.SchemaInfoDeserialization, and everything else is assigned
                            // as saved.
                            if (innerItem.SortFieldInfo != null)
                            {
                                tempSchemaInfo.SortingInfo = new CustomSorting()
                                {
                                    CustomSortDirection = innerItem.SortFieldInfo.SortDirection,
                                    ColumnInfo = ViewModel.SchemaInfoDeserialization(innerItem.SortFieldInfo.ColumnInfo),
                                    CustomSortOrder = innerItem.SortFieldInfo.CustomSortOrder,
                                    ReorderedListItems = innerItem.SortFieldInfo.ReorderedListItems,
                                    MaxReorderedIndex = innerItem.SortFieldInfo.MaxReorderedIndex,
                                    FieldMeasureName = innerItem.SortFieldInfo.FieldMeasureName,
                                    FieldSummaryType = innerItem.SortFieldInfo.FieldSummaryType,
                                };
                            }
                            else
                                tempSchemaInfo.SortingInfo = null;

                            // The filter rebuild starts from the saved FilterFieldInfo, and its
                            // date list gets the same quarter translation as the filter values
                            // first.
                            if (innerItem.FilterFieldInfo != null)
                            {
                                #region Relative Date
                                // The saved DateFilterList is translated in place before its
                                // DateFilterInfo is attached to the new FilterColumn, so the
                                // attached list holds labels. Example: a DateFilterList of
                                // ["1","3"] becomes ["Quarter 1","Quarter 3"].
                                if (innerItem.FilterFieldInfo.DateFilterInfo != null &&
                                    innerItem.FilterFieldInfo.DateFilterInfo.DateFormat == DateTimeFormat.Quarter)
                                {
                                    List<string> tempDateFilterList = new List<string>();
                                    // Each date filter entry is compared as text, in the same way
                                    // as the filter values above, and texts other than "1" to "4"
                                    // add nothing.
                                    innerItem.FilterFieldInfo.DateFilterInfo.DateFilterList.ForEach(i =>
                                    {
                                        if (i.ToString().Equals("1"))
                                            tempDateFilterList.Add("Quarter 1");
                                        else if (i.ToString().Equals("2"))
                                            tempDateFilterList.Add("Quarter 2");
                                        else if (i.ToString().Equals("3"))
                                            tempDateFilterList.Add("Quarter 3");
                                        else if (i.ToString().Equals("4"))
                                            tempDateFilterList.Add("Quarter 4");
                                    });
                                    // The saved date list is replaced only when something
                                    // translated, so a list already in label form, or one holding
                                    // only other texts, is kept as it was.
                                    if (tempDateFilterList.Count > 0)
                                    {
                                        innerItem.FilterFieldInfo.DateFilterInfo.DateFilterList.Clear();
                                        innerItem.FilterFieldInfo.DateFilterInfo.DateFilterList.AddRange(tempDateFilterList);
                                    }
                                }
                                #endregion

                                // The new FilterColumn takes the date filter part after
                                // translation, together with the dimension and measure filter
                                // parts and the sequence and empty or null flags from the saved
                                // field.
                                tempSchemaInfo.FilterInfo = new FilterColumn()
                                {
                                    DateFilterInfo = innerItem.FilterFieldInfo.DateFilterInfo,
                                    DimensionFilterInfo = innerItem.FilterFieldInfo.DimensionFilterInfo,
                                    EndSequence = innerItem.FilterFieldInfo.EndSequence,
                                    IsExcept = innerItem.FilterFieldInfo.IsExcept,
                                    IsSequence = innerItem.FilterFieldInfo.IsSequence,
                                    IsMultipleSequence = innerItem.FilterFieldInfo.IsMultipleSequence,
                                    MeasureFilterInfo = innerItem.FilterFieldInfo.MeasureFilterInfo,
                                    StartSequence = innerItem.FilterFieldInfo.StartSequence,
                                    HasEmpty = innerItem.FilterFieldInfo.HasEmpty,
                                    HasNull = innerItem.FilterFieldInfo.HasNull
                                };
                                // Excepted values and the multiple-sequence list are appended to
                                // the new filter's own lists after construction, because the
                                // initializer does not set them.
                                tempSchemaInfo.FilterInfo.ExceptedValues.AddRange(innerItem.FilterFieldInfo.ExceptedValues);
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.AddRange(innerItem.FilterFieldInfo.MultipleSequence);
                                // An old data source version forces IsSelectedItemsSerialized to
                                // true; a current one keeps the saved flag.
                                if (hasByPassFlag)
                                {
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = true;
                                }
                                else
                                tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = innerItem.FilterFieldInfo.IsSelectedItemsSerialized;
                                //Begin Add filter DisplayValueForCustomDateFormat in DBXDataMap
                                tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat = new Dictionary<string, string>();
                                // Custom date display values are copied only when
                                // FilterInformation exists; otherwise the new filter keeps the
                                // empty dictionary created just before.
                                if (innerItem.FilterInformation != null)
                                {
                                    foreach (var item in innerItem.FilterInformation.DisplayValueForCustomDateFormat)
                                    {
                                        tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat.Add(item.Key, item.Value);
                                    }
                                }
                                //End Add filter DisplayValueForCustomDateFormat in DBXDataMap
                            }                                
                            else
                                tempSchemaInfo.FilterInfo = null;

                            // SummaryType is parsed last in this branch, so a bad name throws only
                            // after the quarter lists in the saved field have already been
                            // rewritten.
                            tempSchemaInfo.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), innerItem.SummaryType);

                            // The report receives a fresh clone of the finished column rather than
                            // tempSchemaInfo.
                            tempRelReport.ColumnElements.Add(tempSchemaInfo.Clone() as SchemaInfo);
                        }
                    }
                    // The finished SFMapping report is returned, carrying quarter labels wherever
                    // the saved date format was Quarter.
                    return tempRelReport;
                }
                #endregion
                #region DMAS XRef
                // The DMasXRef branch uses exact key matching, also copies DisplaySeries, parses
                // SummaryType partway through the property copies, and stores the working object
                // itself in the report without a further clone.
                if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.DMasXRef)
                {
                    // The new report takes its name, raw-data flag and tree-view filter flag from
                    // the saved settings and its data source name from dataSourceItem.
                    RelationalReport tempRelReport = new RelationalReport();
                    tempRelReport.ReportName = xmlElementObj.ReportName;
                    tempRelReport.IsRawData = xmlElementObj.IsRawData;
                    tempRelReport.DataSourceName = dataSourceItem.Name;
                    tempRelReport.EnableTreeViewFilter = xmlElementObj.EnableTreeViewFilter;

                    if (xmlElementObj.Listeners != null)
                        tempRelReport.Listeners.AddRange(xmlElementObj.Listeners);
                    else
                        tempRelReport.Listeners.Clear();

                    if (xmlElementObj.MeasureFilterForControl != null)
                        tempRelReport.MeasureFilterForControl.AddRange(xmlElementObj.MeasureFilterForControl);
                    else
                        tempRelReport.MeasureFilterForControl.Clear();

                    tempRelReport.ReportColumnCount = xmlElementObj.ReportColumnCount;

                    foreach (FieldInfo innerItem in xmlElementObj.ColumnElements)
                    {
                        SchemaInfo tempColumnSchemaInfo = null;
                        foreach (SchemaInfo tableSchemaInfo in schemaInfos)
                        {
                            // Keys must match exactly, and the first table in schemaInfos that
                            // contains the key supplies the entry.
                            tempColumnSchemaInfo = tableSchemaInfo.SchemaInfoCollection.FirstOrDefault(i => i.Key == innerItem.Key);
                            if (tempColumnSchemaInfo != null)
                                break;
                        }

                        // A saved column is rebuilt only when the search above found an entry;
                        // otherwise it is left out of the report.
                        if (tempColumnSchemaInfo != null)
                        {
                            // The saved settings below are written onto the clone, not onto the
                            // entry found in schemaInfos.
                            SchemaInfo tempSchemaInfo = tempColumnSchemaInfo.Clone() as SchemaInfo;
                            tempSchemaInfo.Caption = innerItem.Caption;
                            tempSchemaInfo.UniqueColumnName = innerItem.UniqueColumnName;
                            tempSchemaInfo.IsRelativeDateFilterApplied = innerItem.IsRelativeDateFilterApplied;
                            tempSchemaInfo.RelativeDateItems.Clear();
                            tempSchemaInfo.RelativeDateItems.AddRange(innerItem.RelativeDateItems);
                            tempSchemaInfo.IsCustomDateApplied = innerItem.IsCustomDateApplied;
                            tempSchemaInfo.CustomDate = innerItem.CustomDate;
                            tempSchemaInfo.AdvancedDateTimeFormatSettings = innerItem.AdvancedDateTimeFormatSettings;
                            tempSchemaInfo.ActualDataType = innerItem.ActualDataType;
                            tempSchemaInfo.DefaultDataType = innerItem.DefaultDataType;
                            tempSchemaInfo.IsDataTypeChanged = innerItem.IsDataTypeChanged;
                            tempSchemaInfo.NullValue = innerItem.NullValue;
                            tempSchemaInfo.CustomText = innerItem.CustomText;
                            tempSchemaInfo.AxisType = innerItem.AxisType;
                            tempSchemaInfo.Format = innerItem.Format;
                            tempSchemaInfo.IsTop = innerItem.IsTop;
                            tempSchemaInfo.IsTopNDateFormat = innerItem.IsTopNDateFormat;
                            tempSchemaInfo.TopNDateFormat = innerItem.TopNDateFormat;
                            tempSchemaInfo.IsFilter = innerItem.IsFilter;
                            tempSchemaInfo.IsInclude = innerItem.IsInclude;
                            tempSchemaInfo.TopMeasureName = innerItem.TopMeasureName;
                            tempSchemaInfo.TopNSummaryType = innerItem.TopNSummaryType;
                            tempSchemaInfo.SortingOrder = innerItem.SortingOrder;
                            tempSchemaInfo.TopCount = innerItem.TopCount;
                            tempSchemaInfo.ShowOtherGroup = innerItem.ShowOtherGroup;
                            tempSchemaInfo.FormatProperties = innerItem.FormatProperties;
                            // Parsing SummaryType here, in the middle of the copies, means an
                            // unknown name throws before the weight column, filter and sort are
                            // built; Enum.Parse accepts only exact member names or numeric
                            // strings.
                            tempSchemaInfo.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), innerItem.SummaryType);
                            tempSchemaInfo.SortDirection = innerItem.SortDirection;
                            // DisplaySeries is copied in this branch together with the other
                            // display settings.
                            tempSchemaInfo.DisplaySeries = innerItem.DisplaySeries;
                            tempSchemaInfo.DateTimeFormat = innerItem.DateTimeFormat;
                            tempSchemaInfo.IsMeasureFilter = innerItem.IsMeasureFilter;
                            tempSchemaInfo.ShowGrandTotal = innerItem.ShowGrandTotal;
                            tempSchemaInfo.HasCondition = innerItem.HasCondition;
                            tempSchemaInfo.ConditionMeasureName = innerItem.ConditionMeasureName;
                            tempSchemaInfo.ConditionSummaryType = innerItem.ConditionSummaryType;
                            tempSchemaInfo.MeasureConditions = innerItem.MeasureConditions;
                            // When the data source predates the threshold and the saved field has
                            // a Parent, the Parent's DataSourceName is used; otherwise the field's
                            // own value. Example: with the flag set, Parent.DataSourceName "Sales"
                            // and own value "Legacy", the result is "Sales"; with the flag clear
                            // it is "Legacy" even though a Parent exists.
                            tempSchemaInfo.DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName;
                            tempSchemaInfo.Values.Clear();
                            // Values is cleared and refilled, so the column holds exactly the
                            // saved values.
                            tempSchemaInfo.Values.AddRange(innerItem.Values);
                            tempSchemaInfo.CustomColumnType = innerItem.CustomColumnType;
                            // The weight column is built from its saved identity fields plus the
                            // owning column's display and top-N fields; in this branch its
                            // DataSourceName is chosen from the owning field and that field's
                            // Parent, not from the weight column's own Parent.
                            if (innerItem.WeightColumn != null)
                            {
                                tempSchemaInfo.WeightColumn = new SchemaInfo()
                                {
                                    Caption = innerItem.WeightColumn.Caption,
                                    ColumnName = innerItem.WeightColumn.ColumnName,
                                    UniqueColumnName = innerItem.WeightColumn.UniqueColumnName,
                                    TableName = innerItem.WeightColumn.TableName,
                                    Key = innerItem.WeightColumn.Key,
                                    ParentKey = innerItem.WeightColumn.ParentKey,
                                    IsExpression = innerItem.WeightColumn.IsExpression,
                                    IsAggregation = innerItem.WeightColumn.IsAggregation,
                                    IsAllowDbNull = innerItem.WeightColumn.IsAllowDbNull,
                                    Expression = innerItem.WeightColumn.Expression,
                                    ActualDataType = innerItem.WeightColumn.ActualDataType,
                                    DefaultDataType = innerItem.DefaultDataType,
                                    IsDataTypeChanged = innerItem.IsDataTypeChanged,
                                    NullValue = innerItem.NullValue,
                                    CustomText = innerItem.CustomText,
                                    AxisType = innerItem.AxisType,
                                    Format = innerItem.Format,
                                    FormatProperties = innerItem.FormatProperties,
                                    IsTop = innerItem.IsTop,
                                    IsTopNDateFormat = innerItem.IsTopNDateFormat,
                                    TopNDateFormat = innerItem.TopNDateFormat,
                                    IsFilter = innerItem.IsFilter,
                                    IsInclude = innerItem.IsInclude,
                                    TopMeasureName = innerItem.TopMeasureName,
                                    TopNSummaryType = innerItem.TopNSummaryType,
                                    SortingOrder = innerItem.SortingOrder,
                                    TopCount = innerItem.TopCount,
                                    ShowOtherGroup = innerItem.ShowOtherGroup,
                                    DateTimeFormat = innerItem.DateTimeFormat,
                                    ShowGrandTotal = innerItem.ShowGrandTotal,
                                    HasCondition = innerItem.HasCondition,
                                    ConditionMeasureName = innerItem.ConditionMeasureName,
                                    ConditionSummaryType = innerItem.ConditionSummaryType,
                                    MeasureConditions = innerItem.MeasureConditions,
                                    DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName
                                };
                                // The weight column's Values come from the owning column's saved
                                // values.
                                tempSchemaInfo.WeightColumn.Values.AddRange(innerItem.Values);
                            }
                            else
                                tempSchemaInfo.WeightColumn = null;
                            tempSchemaInfo.IsSelectAllForAllowFilter = innerItem.IsSelectAllForAllowFilter;
                            // FilterValues is cleared before the saved values are appended, so the
                            // clone's filter values do not survive.
                            tempSchemaInfo.FilterValues.Clear();
                            tempSchemaInfo.FilterValues.AddRange(innerItem.FilterValues);
                            // With a saved filter a new FilterColumn is built; without one
                            // FilterInfo ends up null.
                            if (innerItem.FilterFieldInfo != null)
                            {
                                tempSchemaInfo.FilterInfo = new FilterColumn()
                                {
                                    DateFilterInfo = innerItem.FilterFieldInfo.DateFilterInfo,
                                    DimensionFilterInfo = innerItem.FilterFieldInfo.DimensionFilterInfo,
                                    EndSequence = innerItem.FilterFieldInfo.EndSequence,
                                    IsExcept = innerItem.FilterFieldInfo.IsExcept,
                                    IsSequence = innerItem.FilterFieldInfo.IsSequence,
                                    IsMultipleSequence = innerItem.FilterFieldInfo.IsMultipleSequence,
                                    MeasureFilterInfo = innerItem.FilterFieldInfo.MeasureFilterInfo,
                                    StartSequence = innerItem.FilterFieldInfo.StartSequence,
                                    HasEmpty = innerItem.FilterFieldInfo.HasEmpty,
                                    HasNull = innerItem.FilterFieldInfo.HasNull
                                };
                                tempSchemaInfo.FilterInfo.ExceptedValues.AddRange(innerItem.FilterFieldInfo.ExceptedValues);
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.AddRange(innerItem.FilterFieldInfo.MultipleSequence);
                                // For data sources older than the threshold the filter is marked
                                // as having serialized selections whatever was saved.
                                if (hasByPassFlag)
                                {
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = true;
                                }
                                else
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = innerItem.FilterFieldInfo.IsSelectedItemsSerialized;
                                // A new dictionary is created for custom date display values and
                                // filled from FilterInformation when that exists, so the filter
                                // never shares the saved dictionary object.
                                tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat = new Dictionary<string, string>();
                                if (innerItem.FilterInformation != null)
                                {
                                    foreach (var item in innerItem.FilterInformation.DisplayValueForCustomDateFormat)
                                    {
                                        tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat.Add(item.Key, item.Value);
                                    }
                                }
                            }
                            else
                                tempSchemaInfo.FilterInfo = null;
                            // The custom-sort flag is copied first, then the sort object is
                            // rebuilt from SortFieldInfo or set to null.
                            tempSchemaInfo.IsCustomSortApplied = innerItem.IsCustomSortApplied;
                            if (innerItem.SortFieldInfo != null)
                            {
                                tempSchemaInfo.SortingInfo = new CustomSorting()
                                {
                                    CustomSortDirection = innerItem.SortFieldInfo.SortDirection,
                                    ColumnInfo = ViewModel.SchemaInfoDeserialization(innerItem.SortFieldInfo.ColumnInfo),
                                    CustomSortOrder = innerItem.SortFieldInfo.CustomSortOrder,
                                    ReorderedListItems = innerItem.SortFieldInfo.ReorderedListItems,
                                    MaxReorderedIndex = innerItem.SortFieldInfo.MaxReorderedIndex,
                                    FieldMeasureName = innerItem.SortFieldInfo.FieldMeasureName,
                                    FieldSummaryType = innerItem.SortFieldInfo.FieldSummaryType
                                };
                            }
                            else
                                tempSchemaInfo.SortingInfo = null;
                            // The working object itself is added to the report, with no further
                            // Clone as in the DBX, SFMapping and SqlServer branches.
                            tempRelReport.ColumnElements.Add(tempSchemaInfo);
                        }
                    }
                    // The DMasXRef report is complete at this point and is returned.
                    return tempRelReport;
                }
                #endregion
                #region Microsoft SQL Server
                // The SqlServer branch matches keys without regard to case and then restores the
                // saved ColumnName on the clone; otherwise it follows the DBX steps and adds a
                // clone of each finished column.
                if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.SqlServer)
                {
                    RelationalReport tempRelReport = new RelationalReport();
                    tempRelReport.ReportName = xmlElementObj.ReportName;
                    tempRelReport.IsRawData = xmlElementObj.IsRawData;
                    tempRelReport.DataSourceName = dataSourceItem.Name;
                    tempRelReport.EnableTreeViewFilter = xmlElementObj.EnableTreeViewFilter;

                    if (xmlElementObj.Listeners != null)
                        tempRelReport.Listeners.AddRange(xmlElementObj.Listeners);
                    else
                        tempRelReport.Listeners.Clear();

                    if (xmlElementObj.MeasureFilterForControl != null)
                        tempRelReport.MeasureFilterForControl.AddRange(xmlElementObj.MeasureFilterForControl);
                    else
                        tempRelReport.MeasureFilterForControl.Clear();

                    tempRelReport.ReportColumnCount = xmlElementObj.ReportColumnCount;

                    foreach (FieldInfo innerItem in xmlElementObj.ColumnElements)
                    {
                        SchemaInfo tempColumnSchemaInfo = null;
                        foreach (SchemaInfo tableSchemaInfo in schemaInfos)
                        {
                            // Both keys are lowered with the invariant culture before comparison,
                            // so "dbo.Orders.Total" matches "DBO.ORDERS.TOTAL"; the invariant
                            // culture keeps the result independent of the user's regional
                            // settings. A null Key on either side throws from ToLower.
                            tempColumnSchemaInfo = tableSchemaInfo.SchemaInfoCollection.FirstOrDefault(i => i.Key.ToLower(CultureInfo.InvariantCulture) == innerItem.Key.ToLower(CultureInfo.InvariantCulture));

                            if (tempColumnSchemaInfo != null)
                                break;
                        }

                        // A saved column with no case-insensitive match in any table is skipped
                        // and does not appear in the report.
                        if (tempColumnSchemaInfo != null)
                        {
                            SchemaInfo tempSchemaInfo = tempColumnSchemaInfo.Clone() as SchemaInfo;
                            tempSchemaInfo.Caption = innerItem.Caption;
                            tempSchemaInfo.UniqueColumnName = innerItem.UniqueColumnName;
                            // The saved ColumnName replaces the one carried by the matched entry,
                            // which was found by a case-insensitive comparison; an entry carrying
                            // "TOTAL" therefore ends up with the saved "Total".
                            tempSchemaInfo.ColumnName = innerItem.ColumnName;
                            tempSchemaInfo.IsRelativeDateFilterApplied = innerItem.IsRelativeDateFilterApplied;
                            tempSchemaInfo.RelativeDateItems.Clear();
                            tempSchemaInfo.RelativeDateItems.AddRange(innerItem.RelativeDateItems);
                            tempSchemaInfo.IsCustomDateApplied = innerItem.IsCustomDateApplied;
                            tempSchemaInfo.CustomDate = innerItem.CustomDate;
                            tempSchemaInfo.AdvancedDateTimeFormatSettings = innerItem.AdvancedDateTimeFormatSettings;
                            tempSchemaInfo.ActualDataType = innerItem.ActualDataType;
                            tempSchemaInfo.DefaultDataType = innerItem.DefaultDataType;
                            tempSchemaInfo.IsDataTypeChanged = innerItem.IsDataTypeChanged;
                            tempSchemaInfo.NullValue = innerItem.NullValue;
                            tempSchemaInfo.CustomText = innerItem.CustomText;
                            tempSchemaInfo.AxisType = innerItem.AxisType;
                            tempSchemaInfo.Format = innerItem.Format;
                            tempSchemaInfo.FormatProperties = innerItem.FormatProperties;
                            tempSchemaInfo.IsTop = innerItem.IsTop;
                            tempSchemaInfo.IsTopNDateFormat = innerItem.IsTopNDateFormat;
                            tempSchemaInfo.TopNDateFormat = innerItem.TopNDateFormat;
                            tempSchemaInfo.IsFilter = innerItem.IsFilter;
                            tempSchemaInfo.IsInclude = innerItem.IsInclude;
                            tempSchemaInfo.TopMeasureName = innerItem.TopMeasureName;
                            tempSchemaInfo.TopNSummaryType = innerItem.TopNSummaryType;
                            tempSchemaInfo.SortingOrder = innerItem.SortingOrder;
                            tempSchemaInfo.TopCount = innerItem.TopCount;
                            tempSchemaInfo.ShowOtherGroup = innerItem.ShowOtherGroup;
                            tempSchemaInfo.DateTimeFormat = innerItem.DateTimeFormat;
                            tempSchemaInfo.SortDirection = innerItem.SortDirection;
                            tempSchemaInfo.CustomColumnType = innerItem.CustomColumnType;
                            tempSchemaInfo.IsMeasureFilter = innerItem.IsMeasureFilter;
                            tempSchemaInfo.ShowGrandTotal = innerItem.ShowGrandTotal;
                            tempSchemaInfo.HasCondition = innerItem.HasCondition;
                            tempSchemaInfo.ConditionMeasureName = innerItem.ConditionMeasureName;
                            tempSchemaInfo.ConditionSummaryType = innerItem.ConditionSummaryType;
                            tempSchemaInfo.MeasureConditions = innerItem.MeasureConditions;
                            // DataSourceName follows the version rule: an older data source with a
                            // saved Parent takes the Parent's name, all other cases the field's
                            // own name.
                            tempSchemaInfo.DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName;
                            tempSchemaInfo.Values.Clear();
                            tempSchemaInfo.Values.AddRange(innerItem.Values);
                            // The weight column gets saved identity fields from the saved weight
                            // column and display settings from the owning column, and takes
                            // DataSourceName from the owning field or, under the version flag,
                            // from its Parent.
                            if (innerItem.WeightColumn != null)
                            {
                                tempSchemaInfo.WeightColumn = new SchemaInfo()
                                {
                                    Caption = innerItem.WeightColumn.Caption,
                                    ColumnName = innerItem.WeightColumn.ColumnName,
                                    UniqueColumnName = innerItem.WeightColumn.UniqueColumnName,
                                    TableName = innerItem.WeightColumn.TableName,
                                    Key = innerItem.WeightColumn.Key,
                                    ParentKey = innerItem.WeightColumn.ParentKey,
                                    IsExpression = innerItem.WeightColumn.IsExpression,
                                    IsAggregation = innerItem.WeightColumn.IsAggregation,
                                    IsAllowDbNull = innerItem.WeightColumn.IsAllowDbNull,
                                    Expression = innerItem.WeightColumn.Expression,
                                    ActualDataType = innerItem.WeightColumn.ActualDataType,
                                    DefaultDataType = innerItem.DefaultDataType,
                                    IsDataTypeChanged = innerItem.IsDataTypeChanged,
                                    NullValue = innerItem.NullValue,
                                    CustomText = innerItem.CustomText,
                                    AxisType = innerItem.AxisType,
                                    Format = innerItem.Format,
                                    FormatProperties = innerItem.FormatProperties,
                                    IsTop = innerItem.IsTop,
                                    IsTopNDateFormat = innerItem.IsTopNDateFormat,
                                    TopNDateFormat = innerItem.TopNDateFormat,
                                    IsFilter = innerItem.IsFilter,
                                    IsInclude = innerItem.IsInclude,
                                    TopMeasureName = innerItem.TopMeasureName,
                                    TopNSummaryType = innerItem.TopNSummaryType,
                                    SortingOrder = innerItem.SortingOrder,
                                    TopCount = innerItem.TopCount,
                                    ShowOtherGroup = innerItem.ShowOtherGroup,
                                    CustomColumnType = innerItem.CustomColumnType,
                                    DateTimeFormat = innerItem.DateTimeFormat,
                                    ShowGrandTotal = innerItem.ShowGrandTotal,
                                    HasCondition = innerItem.HasCondition,
                                    ConditionMeasureName = innerItem.ConditionMeasureName,
                                    ConditionSummaryType = innerItem.ConditionSummaryType,
                                    MeasureConditions = innerItem.MeasureConditions,
                                    DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName
                                };
                                // The owning column's saved values are appended to the new weight
                                // column's Values list.
                                tempSchemaInfo.WeightColumn.Values.AddRange(innerItem.Values);
                            }
                            else
                                tempSchemaInfo.WeightColumn = null;
                            tempSchemaInfo.IsSelectAllForAllowFilter = innerItem.IsSelectAllForAllowFilter;
                            // Filter values are replaced outright: the list is cleared, then the
                            // saved values are appended.
                            tempSchemaInfo.FilterValues.Clear();
                            tempSchemaInfo.FilterValues.AddRange(innerItem.FilterValues);
                            // A saved filter becomes a new FilterColumn whose list parts are
                            // appended after construction; a missing one leaves FilterInfo null.
                            if (innerItem.FilterFieldInfo != null)
                            {
                                tempSchemaInfo.FilterInfo = new FilterColumn()
                                {
                                    DateFilterInfo = innerItem.FilterFieldInfo.DateFilterInfo,
                                    DimensionFilterInfo = innerItem.FilterFieldInfo.DimensionFilterInfo,
                                    EndSequence = innerItem.FilterFieldInfo.EndSequence,
                                    IsExcept = innerItem.FilterFieldInfo.IsExcept,
                                    IsSequence = innerItem.FilterFieldInfo.IsSequence,
                                    IsMultipleSequence = innerItem.FilterFieldInfo.IsMultipleSequence,
                                    MeasureFilterInfo = innerItem.FilterFieldInfo.MeasureFilterInfo,
                                    StartSequence = innerItem.FilterFieldInfo.StartSequence,
                                    HasEmpty = innerItem.FilterFieldInfo.HasEmpty,
                                    HasNull = innerItem.FilterFieldInfo.HasNull
                                };
                                tempSchemaInfo.FilterInfo.ExceptedValues.AddRange(innerItem.FilterFieldInfo.ExceptedValues);
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.AddRange(innerItem.FilterFieldInfo.MultipleSequence);
                                if (hasByPassFlag)
                                {
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = true;
                                }
                                else
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = innerItem.FilterFieldInfo.IsSelectedItemsSerialized;
                                // Custom date display values go into a new dictionary that stays
                                // empty when the saved field has no FilterInformation.
                                tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat = new Dictionary<string, string>();
                                if (innerItem.FilterInformation != null)
                                {
                                    foreach (var item in innerItem.FilterInformation.DisplayValueForCustomDateFormat)
                                    {
                                        tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat.Add(item.Key, item.Value);
                                    }
                                }
                            }
                            else
                                tempSchemaInfo.FilterInfo = null;
                            tempSchemaInfo.IsCustomSortApplied = innerItem.IsCustomSortApplied;

                            // The sort column inside a saved custom sort is converted through
                            // ViewModel.SchemaInfoDeserialization before it is stored.
                            if (innerItem.SortFieldInfo != null)
                            {
                                tempSchemaInfo.SortingInfo = new CustomSorting()
                                {
                                    CustomSortDirection = innerItem.SortFieldInfo.SortDirection,
                                    ColumnInfo = ViewModel.SchemaInfoDeserialization(innerItem.SortFieldInfo.ColumnInfo),
                                    CustomSortOrder = innerItem.SortFieldInfo.CustomSortOrder,
                                    ReorderedListItems = innerItem.SortFieldInfo.ReorderedListItems,
                                    MaxReorderedIndex = innerItem.SortFieldInfo.MaxReorderedIndex,
                                    FieldMeasureName = innerItem.SortFieldInfo.FieldMeasureName,
                                    FieldSummaryType = innerItem.SortFieldInfo.FieldSummaryType
                                };
                            }
                            else
                                tempSchemaInfo.SortingInfo = null;

                            // SummaryType is parsed by member name after everything else is in
                            // place; an unknown name throws and no report is returned.
                            tempSchemaInfo.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), innerItem.SummaryType);
                            // A further clone of the finished column is what the report stores.
                            tempRelReport.ColumnElements.Add(tempSchemaInfo.Clone() as SchemaInfo);
                        }
                    }
                    // Returns the SqlServer report with columns in saved order, unmatched keys
                    // left out.
                    return tempRelReport;
                }
                #endregion
                #region ODBC
                // The ODBC branch matches keys case-insensitively like SqlServer, restores the
                // saved ColumnName, and adds a clone of each finished column.
                if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.ODBC)
                {
                    RelationalReport tempRelReport = new RelationalReport();
                    tempRelReport.ReportName = xmlElementObj.ReportName;
                    tempRelReport.IsRawData = xmlElementObj.IsRawData;
                    tempRelReport.DataSourceName = dataSourceItem.Name;
                    tempRelReport.EnableTreeViewFilter = xmlElementObj.EnableTreeViewFilter;

                    if (xmlElementObj.Listeners != null)
                        tempRelReport.Listeners.AddRange(xmlElementObj.Listeners);
                    else
                        tempRelReport.Listeners.Clear();

                    if (xmlElementObj.MeasureFilterForControl != null)
                        tempRelReport.MeasureFilterForControl.AddRange(xmlElementObj.MeasureFilterForControl);
                    else
                        tempRelReport.MeasureFilterForControl.Clear();

                    tempRelReport.ReportColumnCount = xmlElementObj.ReportColumnCount;

                    foreach (FieldInfo innerItem in xmlElementObj.ColumnElements)
                    {
                        SchemaInfo tempColumnSchemaInfo = null;
                        foreach (SchemaInfo tableSchemaInfo in schemaInfos)
                        {
                            // Keys are compared after lowering with the invariant culture, so
                            // differences in letter case between the saved key and the schema key
                            // do not prevent a match.
                            tempColumnSchemaInfo = tableSchemaInfo.SchemaInfoCollection.FirstOrDefault(i => i.Key.ToLower(CultureInfo.InvariantCulture) == innerItem.Key.ToLower(CultureInfo.InvariantCulture));
                            if (tempColumnSchemaInfo != null)
                                break;
                        }

                        // Only saved columns with a matching entry in some table are rebuilt; the
                        // rest are skipped.
                        if (tempColumnSchemaInfo != null)
                        {
                            SchemaInfo tempSchemaInfo = tempColumnSchemaInfo.Clone() as SchemaInfo;
                            tempSchemaInfo.Caption = innerItem.Caption;
                            tempSchemaInfo.UniqueColumnName = innerItem.UniqueColumnName;
                            // The saved ColumnName overrides the matched entry's, so the saved
                            // spelling is kept even when the key matched only after lowering.
                            tempSchemaInfo.ColumnName = innerItem.ColumnName;
                            tempSchemaInfo.IsRelativeDateFilterApplied = innerItem.IsRelativeDateFilterApplied;
                            tempSchemaInfo.RelativeDateItems.Clear();
                            tempSchemaInfo.RelativeDateItems.AddRange(innerItem.RelativeDateItems);
                            tempSchemaInfo.IsCustomDateApplied = innerItem.IsCustomDateApplied;
                            tempSchemaInfo.CustomDate = innerItem.CustomDate;
                            tempSchemaInfo.AdvancedDateTimeFormatSettings = innerItem.AdvancedDateTimeFormatSettings;
                            // Values is reset to the saved list early in this branch; each
                            // assignment here sets a separate property, so the position of this
                            // step among the copies does not change the result.
                            tempSchemaInfo.Values.Clear();
                            tempSchemaInfo.Values.AddRange(innerItem.Values);
                            tempSchemaInfo.ActualDataType = innerItem.ActualDataType;
                            tempSchemaInfo.DefaultDataType = innerItem.DefaultDataType;
                            tempSchemaInfo.IsDataTypeChanged = innerItem.IsDataTypeChanged;
                            tempSchemaInfo.NullValue = innerItem.NullValue;
                            tempSchemaInfo.CustomText = innerItem.CustomText;
                            tempSchemaInfo.AxisType = innerItem.AxisType;
                            tempSchemaInfo.Format = innerItem.Format;
                            tempSchemaInfo.FormatProperties = innerItem.FormatProperties;
                            tempSchemaInfo.IsTop = innerItem.IsTop;
                            tempSchemaInfo.IsTopNDateFormat = innerItem.IsTopNDateFormat;
                            tempSchemaInfo.TopNDateFormat = innerItem.TopNDateFormat;
                            tempSchemaInfo.IsFilter = innerItem.IsFilter;
                            tempSchemaInfo.IsInclude = innerItem.IsInclude;
                            tempSchemaInfo.TopMeasureName = innerItem.TopMeasureName;
                            tempSchemaInfo.TopNSummaryType = innerItem.TopNSummaryType;
                            tempSchemaInfo.SortingOrder = innerItem.SortingOrder;
                            tempSchemaInfo.TopCount = innerItem.TopCount;
                            tempSchemaInfo.ShowOtherGroup = innerItem.ShowOtherGroup;
                            tempSchemaInfo.DateTimeFormat = innerItem.DateTimeFormat;
                            tempSchemaInfo.SortDirection = innerItem.SortDirection;
                            tempSchemaInfo.CustomColumnType = innerItem.CustomColumnType;
                            tempSchemaInfo.IsMeasureFilter = innerItem.IsMeasureFilter;
                            tempSchemaInfo.ShowGrandTotal = innerItem.ShowGrandTotal;
                            tempSchemaInfo.HasCondition = innerItem.HasCondition;
                            tempSchemaInfo.ConditionMeasureName = innerItem.ConditionMeasureName;
                            tempSchemaInfo.ConditionSummaryType = innerItem.ConditionSummaryType;
                            tempSchemaInfo.MeasureConditions = innerItem.MeasureConditions;
                            // An older data source with a saved Parent takes its DataSourceName
                            // from that Parent; otherwise the field's own name is used.
                            tempSchemaInfo.DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName;
                            // Weight column construction follows the same field split as
                            // elsewhere: identity from the saved weight column, display, top-N and
                            // condition settings from the owning column.
                            if (innerItem.WeightColumn != null)
                            {
                                tempSchemaInfo.WeightColumn = new SchemaInfo()
                                {
                                    Caption = innerItem.WeightColumn.Caption,
                                    ColumnName = innerItem.WeightColumn.ColumnName,
                                    UniqueColumnName = innerItem.WeightColumn.UniqueColumnName,
                                    TableName = innerItem.WeightColumn.TableName,
                                    Key = innerItem.WeightColumn.Key,
                                    ParentKey = innerItem.WeightColumn.ParentKey,
                                    IsExpression = innerItem.WeightColumn.IsExpression,
                                    IsAggregation = innerItem.WeightColumn.IsAggregation,
                                    IsAllowDbNull = innerItem.WeightColumn.IsAllowDbNull,
                                    Expression = innerItem.WeightColumn.Expression,
                                    ActualDataType = innerItem.WeightColumn.ActualDataType,
                                    DefaultDataType = innerItem.DefaultDataType,
                                    IsDataTypeChanged = innerItem.IsDataTypeChanged,
                                    NullValue = innerItem.NullValue,
                                    CustomText = innerItem.CustomText,
                                    AxisType = innerItem.AxisType,
                                    Format = innerItem.Format,
                                    FormatProperties = innerItem.FormatProperties,
                                    IsTop = innerItem.IsTop,
                                    IsTopNDateFormat = innerItem.IsTopNDateFormat,
                                    TopNDateFormat = innerItem.TopNDateFormat,
                                    IsFilter = innerItem.IsFilter,
                                    IsInclude = innerItem.IsInclude,
                                    TopMeasureName = innerItem.TopMeasureName,
                                    TopNSummaryType = innerItem.TopNSummaryType,
                                    SortingOrder = innerItem.SortingOrder,
                                    TopCount = innerItem.TopCount,
                                    ShowOtherGroup = innerItem.ShowOtherGroup,
                                    CustomColumnType = innerItem.CustomColumnType,
                                    DateTimeFormat = innerItem.DateTimeFormat,
                                    ShowGrandTotal = innerItem.ShowGrandTotal,
                                    HasCondition = innerItem.HasCondition,
                                    ConditionMeasureName = innerItem.ConditionMeasureName,
                                    ConditionSummaryType = innerItem.ConditionSummaryType,
                                    MeasureConditions = innerItem.MeasureConditions,
                                    DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName
                                };
                                tempSchemaInfo.WeightColumn.Values.AddRange(innerItem.Values);
                            }
                            else
                                tempSchemaInfo.WeightColumn = null;
                            tempSchemaInfo.IsSelectAllForAllowFilter = innerItem.IsSelectAllForAllowFilter;
                            tempSchemaInfo.FilterValues.Clear();
                            tempSchemaInfo.FilterValues.AddRange(innerItem.FilterValues);
                            // The filter is rebuilt from FilterFieldInfo when present, or set to
                            // null.
                            if (innerItem.FilterFieldInfo != null)
                            {
                                tempSchemaInfo.FilterInfo = new FilterColumn()
                                {
                                    DateFilterInfo = innerItem.FilterFieldInfo.DateFilterInfo,
                                    DimensionFilterInfo = innerItem.FilterFieldInfo.DimensionFilterInfo,
                                    EndSequence = innerItem.FilterFieldInfo.EndSequence,
                                    IsExcept = innerItem.FilterFieldInfo.IsExcept,
                                    IsSequence = innerItem.FilterFieldInfo.IsSequence,
                                    IsMultipleSequence = innerItem.FilterFieldInfo.IsMultipleSequence,
                                    MeasureFilterInfo = innerItem.FilterFieldInfo.MeasureFilterInfo,
                                    StartSequence = innerItem.FilterFieldInfo.StartSequence,
                                    HasEmpty = innerItem.FilterFieldInfo.HasEmpty,
                                    HasNull = innerItem.FilterFieldInfo.HasNull
                                };
                                tempSchemaInfo.FilterInfo.ExceptedValues.AddRange(innerItem.FilterFieldInfo.ExceptedValues);
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.AddRange(innerItem.FilterFieldInfo.MultipleSequence);
                                // The version flag overrides the saved serialized-selection flag
                                // with true; a current data source keeps the saved value.
                                if (hasByPassFlag)
                                {
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = true;
                                }
                                else
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = innerItem.FilterFieldInfo.IsSelectedItemsSerialized;
                                tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat = new Dictionary<string, string>();
                                if (innerItem.FilterInformation != null)
                                {
                                    foreach (var item in innerItem.FilterInformation.DisplayValueForCustomDateFormat)
                                    {
                                        tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat.Add(item.Key, item.Value);
                                    }
                                }
                            }
                            else
                                tempSchemaInfo.FilterInfo = null;
                            tempSchemaInfo.IsCustomSortApplied = innerItem.IsCustomSortApplied;
                            if (innerItem.SortFieldInfo != null)
                            {
                                tempSchemaInfo.SortingInfo = new CustomSorting()
                                {
                                    CustomSortDirection = innerItem.SortFieldInfo.SortDirection,
                                    ColumnInfo = ViewModel.SchemaInfoDeserialization(innerItem.SortFieldInfo.ColumnInfo),
                                    CustomSortOrder = innerItem.SortFieldInfo.CustomSortOrder,
                                    ReorderedListItems = innerItem.SortFieldInfo.ReorderedListItems,
                                    MaxReorderedIndex = innerItem.SortFieldInfo.MaxReorderedIndex,
                                    FieldMeasureName = innerItem.SortFieldInfo.FieldMeasureName,
                                    FieldSummaryType = innerItem.SortFieldInfo.FieldSummaryType
                                };
                            }
                            else
                                tempSchemaInfo.SortingInfo = null;
                            // SummaryType is parsed from its saved name; Enum.Parse throws
                            // ArgumentException for a name that is not a member.
                            tempSchemaInfo.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), innerItem.SummaryType);
                            // The report stores a further clone of the finished column.
                            tempRelReport.ColumnElements.Add(tempSchemaInfo.Clone() as SchemaInfo);
                        }
                    }
                    // Returns the ODBC report.
                    return tempRelReport;
                }
                #endregion
                #region DB Mapping Wizard
                // The DBMappingWizard branch accepts three spellings of a schema key for each
                // saved column and, for a PostgreSQL server type, rebuilds the weight column's key
                // in quoted form; each finished column is added as a further clone.
                if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.DBMappingWizard)
                {
                    RelationalReport tempRelReport = new RelationalReport();
                    tempRelReport.ReportName = xmlElementObj.ReportName;
                    tempRelReport.IsRawData = xmlElementObj.IsRawData;
                    tempRelReport.DataSourceName = dataSourceItem.Name;
                    tempRelReport.EnableTreeViewFilter = xmlElementObj.EnableTreeViewFilter;
                    // ReportColumnCount is taken from the saved settings before the listener lists
                    // are copied, and it is not adjusted for saved columns that fail to match.
                    tempRelReport.ReportColumnCount = xmlElementObj.ReportColumnCount;

                    if (xmlElementObj.Listeners != null)
                        tempRelReport.Listeners.AddRange(xmlElementObj.Listeners);
                    else
                        tempRelReport.Listeners.Clear();

                    if (xmlElementObj.MeasureFilterForControl != null)
                        tempRelReport.MeasureFilterForControl.AddRange(xmlElementObj.MeasureFilterForControl);
                    else
                        tempRelReport.MeasureFilterForControl.Clear();

                    foreach (FieldInfo innerItem in xmlElementObj.ColumnElements)
                    {
                        SchemaInfo tempColumnSchemaInfo = null;
                        foreach (SchemaInfo tableSchemaInfo in schemaInfos)
                        {
                            // A child matches when its Key equals, ordinally and case-sensitively,
                            // the saved key itself, or a quoted form made of the first dot segment
                            // of the saved key, the table's ColumnName and the saved ColumnName,
                            // or a quoted form of the table's UniqueColumnName and the saved
                            // ColumnName. Example: saved Key "sales.x", table ColumnName "orders"
                            // and saved ColumnName "amount" give sales.orders in double quotes, a
                            // dot, then amount in double quotes. The candidates use the table
                            // under test, so they change from table to table.
                            tempColumnSchemaInfo = tableSchemaInfo.SchemaInfoCollection.FirstOrDefault(i =>
                                string.Equals(i.Key, innerItem.Key, StringComparison.Ordinal) ||
                                string.Equals(i.Key, "\"" + innerItem.Key.Split('.')[0] + "." + tableSchemaInfo.ColumnName + "\".\"" + innerItem.ColumnName + "\"", StringComparison.Ordinal) ||
                                string.Equals(i.Key, "\"" + tableSchemaInfo.UniqueColumnName + "\".\"" + innerItem.ColumnName + "\"", StringComparison.Ordinal));
                            // The first table whose children match any of the three forms ends the
                            // search.
                            if (tempColumnSchemaInfo != null)
                                break;
                        }

                        // When none of the three forms matched in any table, the saved column is
                        // skipped.
                        if (tempColumnSchemaInfo != null)
                        {
                            // The saved settings are layered onto a clone of the matched entry,
                            // which keeps its schema-side key, whichever of the three forms
                            // matched.
                            SchemaInfo tempSchemaInfo = tempColumnSchemaInfo.Clone() as SchemaInfo;
                            tempSchemaInfo.Caption = innerItem.Caption;
                            tempSchemaInfo.UniqueColumnName = innerItem.UniqueColumnName;
                            tempSchemaInfo.IsRelativeDateFilterApplied = innerItem.IsRelativeDateFilterApplied;
                            tempSchemaInfo.RelativeDateItems.Clear();
                            tempSchemaInfo.RelativeDateItems.AddRange(innerItem.RelativeDateItems);
                            tempSchemaInfo.IsCustomDateApplied = innerItem.IsCustomDateApplied;
                            tempSchemaInfo.CustomDate = innerItem.CustomDate;
                            tempSchemaInfo.AdvancedDateTimeFormatSettings = innerItem.AdvancedDateTimeFormatSettings;
                            tempSchemaInfo.ActualDataType = innerItem.ActualDataType;
                            tempSchemaInfo.DefaultDataType = innerItem.DefaultDataType;
                            tempSchemaInfo.IsDataTypeChanged = innerItem.IsDataTypeChanged;
                            tempSchemaInfo.NullValue = innerItem.NullValue;
                            tempSchemaInfo.CustomText = innerItem.CustomText;
                            tempSchemaInfo.AxisType = innerItem.AxisType;
                            tempSchemaInfo.Format = innerItem.Format;
                            tempSchemaInfo.FormatProperties = innerItem.FormatProperties;
                            tempSchemaInfo.IsTop = innerItem.IsTop;
                            tempSchemaInfo.IsTopNDateFormat = innerItem.IsTopNDateFormat;
                            tempSchemaInfo.TopNDateFormat = innerItem.TopNDateFormat;
                            tempSchemaInfo.IsFilter = innerItem.IsFilter;
                            tempSchemaInfo.IsInclude = innerItem.IsInclude;
                            tempSchemaInfo.TopMeasureName = innerItem.TopMeasureName;
                            tempSchemaInfo.TopNSummaryType = innerItem.TopNSummaryType;
                            tempSchemaInfo.SortingOrder = innerItem.SortingOrder;
                            tempSchemaInfo.TopCount = innerItem.TopCount;
                            tempSchemaInfo.ShowOtherGroup = innerItem.ShowOtherGroup;
                            tempSchemaInfo.DateTimeFormat = innerItem.DateTimeFormat;
                            tempSchemaInfo.SortDirection = innerItem.SortDirection;
                            tempSchemaInfo.CustomColumnType = innerItem.CustomColumnType;
                            tempSchemaInfo.IsMeasureFilter = innerItem.IsMeasureFilter;
                            tempSchemaInfo.ShowGrandTotal = innerItem.ShowGrandTotal;
                            tempSchemaInfo.HasCondition = innerItem.HasCondition;
                            tempSchemaInfo.ConditionMeasureName = innerItem.ConditionMeasureName;
                            tempSchemaInfo.ConditionSummaryType = innerItem.ConditionSummaryType;
                            tempSchemaInfo.MeasureConditions = innerItem.MeasureConditions;
                            // DataSourceName follows the version rule: the Parent's name for an
                            // older data source with a saved Parent, the field's own name
                            // otherwise.
                            tempSchemaInfo.DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName;
                            tempSchemaInfo.Values.Clear();
                            tempSchemaInfo.Values.AddRange(innerItem.Values);
                            if (innerItem.WeightColumn != null)
                            {
                                // For an OdbcDbmsServerType of PostgreSQL, the weight column's Key
                                // is rebuilt from the first two dot segments of its
                                // UniqueColumnName and its ColumnName in quoted form; otherwise
                                // the saved key is kept. Example: UniqueColumnName
                                // "sales.orders.qty" with ColumnName "qty" gives sales.orders in
                                // double quotes, a dot, then qty in double quotes. A
                                // UniqueColumnName without a dot makes index 1 throw
                                // IndexOutOfRangeException.
                                tempSchemaInfo.WeightColumn = new SchemaInfo()
                                {
                                    Caption = innerItem.WeightColumn.Caption,
                                    ColumnName = innerItem.WeightColumn.ColumnName,
                                    UniqueColumnName = innerItem.WeightColumn.UniqueColumnName,
                                    TableName = innerItem.WeightColumn.TableName,
                                    Key = dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.DBMappingWizard && dataSourceItem.ConnectionProperties.OdbcDbmsServerType == OdbcDbmsType.PostgreSQL ? "\"" + innerItem.WeightColumn.UniqueColumnName.Split('.')[0] + "." + innerItem.WeightColumn.UniqueColumnName.Split('.')[1] + "\".\"" + innerItem.WeightColumn.ColumnName + "\"" : innerItem.WeightColumn.Key,
                                    ParentKey = innerItem.WeightColumn.ParentKey,
                                    IsExpression = innerItem.WeightColumn.IsExpression,
                                    IsAggregation = innerItem.WeightColumn.IsAggregation,
                                    IsAllowDbNull = innerItem.WeightColumn.IsAllowDbNull,
                                    Expression = innerItem.WeightColumn.Expression,
                                    ActualDataType = innerItem.WeightColumn.ActualDataType,
                                    DefaultDataType = innerItem.DefaultDataType,
                                    IsDataTypeChanged = innerItem.IsDataTypeChanged,
                                    NullValue = innerItem.NullValue,
                                    CustomText = innerItem.CustomText,
                                    AxisType = innerItem.AxisType,
                                    Format = innerItem.Format,
                                    FormatProperties = innerItem.FormatProperties,
                                    IsTop = innerItem.IsTop,
                                    IsTopNDateFormat = innerItem.IsTopNDateFormat,
                                    TopNDateFormat = innerItem.TopNDateFormat,
                                    IsFilter = innerItem.IsFilter,
                                    IsInclude = innerItem.IsInclude,
                                    TopMeasureName = innerItem.TopMeasureName,
                                    TopNSummaryType = innerItem.TopNSummaryType,
                                    SortingOrder = innerItem.SortingOrder,
                                    TopCount = innerItem.TopCount,
                                    ShowOtherGroup = innerItem.ShowOtherGroup,
                                    CustomColumnType = innerItem.CustomColumnType,
                                    DateTimeFormat = innerItem.DateTimeFormat,
                                    ShowGrandTotal = innerItem.ShowGrandTotal,
                                    HasCondition = innerItem.HasCondition,
                                    ConditionMeasureName = innerItem.ConditionMeasureName,
                                    ConditionSummaryType = innerItem.ConditionSummaryType,
                                    MeasureConditions = innerItem.MeasureConditions,
                                    DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName
                                };
                                // The weight column receives the owning column's saved values.
                                tempSchemaInfo.WeightColumn.Values.AddRange(innerItem.Values);
                            }
                            else
                                tempSchemaInfo.WeightColumn = null;
                            tempSchemaInfo.IsSelectAllForAllowFilter = innerItem.IsSelectAllForAllowFilter;
                            tempSchemaInfo.FilterValues.Clear();
                            tempSchemaInfo.FilterValues.AddRange(innerItem.FilterValues);
                            if (innerItem.FilterFieldInfo != null)
                            {
                                tempSchemaInfo.FilterInfo = new FilterColumn()
                                {
                                    DateFilterInfo = innerItem.FilterFieldInfo.DateFilterInfo,
                                    DimensionFilterInfo = innerItem.FilterFieldInfo.DimensionFilterInfo,
                                    EndSequence = innerItem.FilterFieldInfo.EndSequence,
                                    IsExcept = innerItem.FilterFieldInfo.IsExcept,
                                    IsSequence = innerItem.FilterFieldInfo.IsSequence,
                                    IsMultipleSequence = innerItem.FilterFieldInfo.IsMultipleSequence,
                                    MeasureFilterInfo = innerItem.FilterFieldInfo.MeasureFilterInfo,
                                    StartSequence = innerItem.FilterFieldInfo.StartSequence,
                                    HasEmpty = innerItem.FilterFieldInfo.HasEmpty,
                                    HasNull = innerItem.FilterFieldInfo.HasNull
                                };
                                // The excepted values list is cleared before the saved ones are
                                // appended, so the new filter holds exactly the saved excepted
                                // values.
                                tempSchemaInfo.FilterInfo.ExceptedValues.Clear();
                                tempSchemaInfo.FilterInfo.ExceptedValues.AddRange(innerItem.FilterFieldInfo.ExceptedValues);
                                // The multiple-sequence list is likewise cleared and refilled from
                                // the saved MultipleSequence.
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.Clear();
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.AddRange(innerItem.FilterFieldInfo.MultipleSequence);
                                // An older data source forces the serialized-selection flag on;
                                // otherwise the saved flag is kept.
                                if (hasByPassFlag)
                                {
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = true;
                                }
                                else
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = innerItem.FilterFieldInfo.IsSelectedItemsSerialized;
                                // The custom date display map is new and filled only from
                                // FilterInformation when that is present.
                                tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat = new Dictionary<string, string>();
                                if (innerItem.FilterInformation != null)
                                {
                                    foreach (var item in innerItem.FilterInformation.DisplayValueForCustomDateFormat)
                                    {
                                        tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat.Add(item.Key, item.Value);
                                    }
                                }
                            }
                            else
                                tempSchemaInfo.FilterInfo = null;
                            tempSchemaInfo.IsCustomSortApplied = innerItem.IsCustomSortApplied;

                            if (innerItem.SortFieldInfo != null)
                            {
                                tempSchemaInfo.SortingInfo = new CustomSorting()
                                {
                                    CustomSortDirection = innerItem.SortFieldInfo.SortDirection,
                                    ColumnInfo = ViewModel.SchemaInfoDeserialization(innerItem.SortFieldInfo.ColumnInfo),
                                    CustomSortOrder = innerItem.SortFieldInfo.CustomSortOrder,
                                    ReorderedListItems = innerItem.SortFieldInfo.ReorderedListItems,
                                    MaxReorderedIndex = innerItem.SortFieldInfo.MaxReorderedIndex,
                                    FieldMeasureName = innerItem.SortFieldInfo.FieldMeasureName,
                                    FieldSummaryType = innerItem.SortFieldInfo.FieldSummaryType
                                };
                            }
                            else
                                tempSchemaInfo.SortingInfo = null;

                            // SummaryType is parsed from the saved name as the last property set.
                            tempSchemaInfo.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), innerItem.SummaryType);
                            // The report stores a clone of the finished column.
                            tempRelReport.ColumnElements.Add(tempSchemaInfo.Clone() as SchemaInfo);
                        }
                    }
                    // Returns the DBMappingWizard report.
                    return tempRelReport;
                }
                #endregion
                #region CData
                // The CData branch matches keys exactly, copies DisplaySeries, parses SummaryType
                // among the property copies and stores the working object itself in the report.
                if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.CData)
                {
                    RelationalReport tempRelReport = new RelationalReport();
                    tempRelReport.ReportName = xmlElementObj.ReportName;
                    tempRelReport.IsRawData = xmlElementObj.IsRawData;
                    tempRelReport.DataSourceName = dataSourceItem.Name;
                    tempRelReport.EnableTreeViewFilter = xmlElementObj.EnableTreeViewFilter;

                    if (xmlElementObj.Listeners != null)
                        tempRelReport.Listeners.AddRange(xmlElementObj.Listeners);
                    else
                        tempRelReport.Listeners.Clear();

                    if (xmlElementObj.MeasureFilterForControl != null)
                        tempRelReport.MeasureFilterForControl.AddRange(xmlElementObj.MeasureFilterForControl);
                    else
                        tempRelReport.MeasureFilterForControl.Clear();

                    tempRelReport.ReportColumnCount = xmlElementObj.ReportColumnCount;

                    foreach (FieldInfo innerItem in xmlElementObj.ColumnElements)
                    {
                        SchemaInfo tempColumnSchemaInfo = null;
                        foreach (SchemaInfo tableSchemaInfo in schemaInfos)
                        {
                            // An exact, case-sensitive key comparison picks the first matching
                            // child from the first table that has one.
                            tempColumnSchemaInfo = tableSchemaInfo.SchemaInfoCollection.FirstOrDefault(i => i.Key == innerItem.Key);
                            if (tempColumnSchemaInfo != null)
                                break;
                        }

                        if (tempColumnSchemaInfo != null)
                        {
                            SchemaInfo tempSchemaInfo = tempColumnSchemaInfo.Clone() as SchemaInfo;
                            tempSchemaInfo.Caption = innerItem.Caption;
                            tempSchemaInfo.UniqueColumnName = innerItem.UniqueColumnName;
                            tempSchemaInfo.IsRelativeDateFilterApplied = innerItem.IsRelativeDateFilterApplied;
                            tempSchemaInfo.RelativeDateItems.AddRange(innerItem.RelativeDateItems);
                            tempSchemaInfo.IsCustomDateApplied = innerItem.IsCustomDateApplied;
                            tempSchemaInfo.CustomDate = innerItem.CustomDate;
                            tempSchemaInfo.AdvancedDateTimeFormatSettings = innerItem.AdvancedDateTimeFormatSettings;
                            tempSchemaInfo.ActualDataType = innerItem.ActualDataType;
                            tempSchemaInfo.DefaultDataType = innerItem.DefaultDataType;
                            tempSchemaInfo.IsDataTypeChanged = innerItem.IsDataTypeChanged;
                            tempSchemaInfo.NullValue = innerItem.NullValue;
                            tempSchemaInfo.CustomText = innerItem.CustomText;
                            tempSchemaInfo.AxisType = innerItem.AxisType;
                            tempSchemaInfo.Format = innerItem.Format;
                            tempSchemaInfo.IsTop = innerItem.IsTop;
                            tempSchemaInfo.IsTopNDateFormat = innerItem.IsTopNDateFormat;
                            tempSchemaInfo.TopNDateFormat = innerItem.TopNDateFormat;
                            tempSchemaInfo.IsFilter = innerItem.IsFilter;
                            tempSchemaInfo.IsInclude = innerItem.IsInclude;
                            tempSchemaInfo.TopMeasureName = innerItem.TopMeasureName;
                            tempSchemaInfo.TopNSummaryType = innerItem.TopNSummaryType;
                            tempSchemaInfo.SortingOrder = innerItem.SortingOrder;
                            tempSchemaInfo.TopCount = innerItem.TopCount;
                            tempSchemaInfo.ShowOtherGroup = innerItem.ShowOtherGroup;
                            tempSchemaInfo.FormatProperties = innerItem.FormatProperties;
                            // A SummaryType name that is not a member throws here, before the
                            // weight column and filter are built, and ends the load.
                            tempSchemaInfo.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), innerItem.SummaryType);
                            tempSchemaInfo.SortDirection = innerItem.SortDirection;
                            // DisplaySeries is restored from the saved field in this branch.
                            tempSchemaInfo.DisplaySeries = innerItem.DisplaySeries;
                            tempSchemaInfo.DateTimeFormat = innerItem.DateTimeFormat;
                            tempSchemaInfo.IsMeasureFilter = innerItem.IsMeasureFilter;
                            tempSchemaInfo.ShowGrandTotal = innerItem.ShowGrandTotal;
                            tempSchemaInfo.HasCondition = innerItem.HasCondition;
                            tempSchemaInfo.ConditionMeasureName = innerItem.ConditionMeasureName;
                            tempSchemaInfo.ConditionSummaryType = innerItem.ConditionSummaryType;
                            tempSchemaInfo.MeasureConditions = innerItem.MeasureConditions;
                            // DataSourceName is the Parent's for an older data source with a saved
                            // Parent, and the field's own otherwise.
                            tempSchemaInfo.DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName;
                            tempSchemaInfo.Values.Clear();
                            tempSchemaInfo.Values.AddRange(innerItem.Values);
                            // CustomColumnType is set on the column after its values, and it is
                            // not among the fields copied onto the weight column built below.
                            tempSchemaInfo.CustomColumnType = innerItem.CustomColumnType;
                            // A saved weight column becomes a new SchemaInfo with its identity
                            // fields from the saved weight column and its display settings from
                            // the owning column; without one WeightColumn is null.
                            if (innerItem.WeightColumn != null)
                            {
                                tempSchemaInfo.WeightColumn = new SchemaInfo()
                                {
                                    Caption = innerItem.WeightColumn.Caption,
                                    ColumnName = innerItem.WeightColumn.ColumnName,
                                    UniqueColumnName = innerItem.WeightColumn.UniqueColumnName,
                                    TableName = innerItem.WeightColumn.TableName,
                                    Key = innerItem.WeightColumn.Key,
                                    ParentKey = innerItem.WeightColumn.ParentKey,
                                    IsExpression = innerItem.WeightColumn.IsExpression,
                                    IsAggregation = innerItem.WeightColumn.IsAggregation,
                                    IsAllowDbNull = innerItem.WeightColumn.IsAllowDbNull,
                                    Expression = innerItem.WeightColumn.Expression,
                                    ActualDataType = innerItem.WeightColumn.ActualDataType,
                                    DefaultDataType = innerItem.DefaultDataType,
                                    IsDataTypeChanged = innerItem.IsDataTypeChanged,
                                    NullValue = innerItem.NullValue,
                                    CustomText = innerItem.CustomText,
                                    AxisType = innerItem.AxisType,
                                    Format = innerItem.Format,
                                    FormatProperties = innerItem.FormatProperties,
                                    IsTop = innerItem.IsTop,
                                    IsTopNDateFormat = innerItem.IsTopNDateFormat,
                                    TopNDateFormat = innerItem.TopNDateFormat,
                                    IsFilter = innerItem.IsFilter,
                                    IsInclude = innerItem.IsInclude,
                                    TopMeasureName = innerItem.TopMeasureName,
                                    TopNSummaryType = innerItem.TopNSummaryType,
                                    SortingOrder = innerItem.SortingOrder,
                                    TopCount = innerItem.TopCount,
                                    ShowOtherGroup = innerItem.ShowOtherGroup,
                                    DateTimeFormat = innerItem.DateTimeFormat,
                                    ShowGrandTotal = innerItem.ShowGrandTotal,
                                    HasCondition = innerItem.HasCondition,
                                    ConditionMeasureName = innerItem.ConditionMeasureName,
                                    ConditionSummaryType = innerItem.ConditionSummaryType,
                                    MeasureConditions = innerItem.MeasureConditions,
                                    DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName
                                };
                                tempSchemaInfo.WeightColumn.Values.AddRange(innerItem.Values);
                            }
                            else
                                tempSchemaInfo.WeightColumn = null;
                            tempSchemaInfo.IsSelectAllForAllowFilter = innerItem.IsSelectAllForAllowFilter;
                            // Filter values are cleared and then set to the saved list.
                            tempSchemaInfo.FilterValues.Clear();
                            tempSchemaInfo.FilterValues.AddRange(innerItem.FilterValues);
                            if (innerItem.FilterFieldInfo != null)
                            {
                                tempSchemaInfo.FilterInfo = new FilterColumn()
                                {
                                    DateFilterInfo = innerItem.FilterFieldInfo.DateFilterInfo,
                                    DimensionFilterInfo = innerItem.FilterFieldInfo.DimensionFilterInfo,
                                    EndSequence = innerItem.FilterFieldInfo.EndSequence,
                                    IsExcept = innerItem.FilterFieldInfo.IsExcept,
                                    IsSequence = innerItem.FilterFieldInfo.IsSequence,
                                    IsMultipleSequence = innerItem.FilterFieldInfo.IsMultipleSequence,
                                    MeasureFilterInfo = innerItem.FilterFieldInfo.MeasureFilterInfo,
                                    StartSequence = innerItem.FilterFieldInfo.StartSequence,
                                    HasEmpty = innerItem.FilterFieldInfo.HasEmpty,
                                    HasNull = innerItem.FilterFieldInfo.HasNull
                                };
                                // Excepted values are cleared before appending, so the rebuilt
                                // filter holds only the saved ones.
                                tempSchemaInfo.FilterInfo.ExceptedValues.Clear();
                                tempSchemaInfo.FilterInfo.ExceptedValues.AddRange(innerItem.FilterFieldInfo.ExceptedValues);
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.Clear();
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.AddRange(innerItem.FilterFieldInfo.MultipleSequence);
                                if (hasByPassFlag)
                                {
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = true;
                                }
                                else
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = innerItem.FilterFieldInfo.IsSelectedItemsSerialized;
                                // A new, initially empty dictionary receives the custom date
                                // display values when FilterInformation exists.
                                tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat = new Dictionary<string, string>();
                                if (innerItem.FilterInformation != null)
                                {
                                    foreach (var item in innerItem.FilterInformation.DisplayValueForCustomDateFormat)
                                    {
                                        tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat.Add(item.Key, item.Value);
                                    }
                                }
                            }
                            else
                                tempSchemaInfo.FilterInfo = null;
                            tempSchemaInfo.IsCustomSortApplied = innerItem.IsCustomSortApplied;

                            if (innerItem.SortFieldInfo != null)
                            {
                                tempSchemaInfo.SortingInfo = new CustomSorting()
                                {
                                    CustomSortDirection = innerItem.SortFieldInfo.SortDirection,
                                    ColumnInfo = ViewModel.SchemaInfoDeserialization(innerItem.SortFieldInfo.ColumnInfo),
                                    CustomSortOrder = innerItem.SortFieldInfo.CustomSortOrder,
                                    ReorderedListItems = innerItem.SortFieldInfo.ReorderedListItems,
                                    MaxReorderedIndex = innerItem.SortFieldInfo.MaxReorderedIndex,
                                    FieldMeasureName = innerItem.SortFieldInfo.FieldMeasureName,
                                    FieldSummaryType = innerItem.SortFieldInfo.FieldSummaryType
                                };
                            }
                            else
                                tempSchemaInfo.SortingInfo = null;
                            // The working object is added directly to the report without a further
                            // clone.
                            tempRelReport.ColumnElements.Add(tempSchemaInfo);
                        }
                    }
                    // Returns the CData report.
                    return tempRelReport;
                }
                #endregion
                #region JSON String
                // The JSONString branch handles columns the same way as CData: exact key matching,
                // DisplaySeries copied, SummaryType parsed among the copies, and the working
                // object stored directly.
                if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.JSONString)
                {
                    RelationalReport tempRelReport = new RelationalReport();
                    tempRelReport.ReportName = xmlElementObj.ReportName;
                    tempRelReport.IsRawData = xmlElementObj.IsRawData;
                    tempRelReport.DataSourceName = dataSourceItem.Name;
                    tempRelReport.EnableTreeViewFilter = xmlElementObj.EnableTreeViewFilter;

                    if (xmlElementObj.Listeners != null)
                        tempRelReport.Listeners.AddRange(xmlElementObj.Listeners);
                    else
                        tempRelReport.Listeners.Clear();

                    if (xmlElementObj.MeasureFilterForControl != null)
                        tempRelReport.MeasureFilterForControl.AddRange(xmlElementObj.MeasureFilterForControl);
                    else
                        tempRelReport.MeasureFilterForControl.Clear();

                    tempRelReport.ReportColumnCount = xmlElementObj.ReportColumnCount;

                    foreach (FieldInfo innerItem in xmlElementObj.ColumnElements)
                    {
                        SchemaInfo tempColumnSchemaInfo = null;
                        foreach (SchemaInfo tableSchemaInfo in schemaInfos)
                        {
                            // The saved key must equal a schema key exactly; the first table
                            // containing it wins.
                            tempColumnSchemaInfo = tableSchemaInfo.SchemaInfoCollection.FirstOrDefault(i => i.Key == innerItem.Key);
                            if (tempColumnSchemaInfo != null)
                                break;
                        }

                        if (tempColumnSchemaInfo != null)
                        {
                            SchemaInfo tempSchemaInfo = tempColumnSchemaInfo.Clone() as SchemaInfo;
                            tempSchemaInfo.Caption = innerItem.Caption;
                            tempSchemaInfo.UniqueColumnName = innerItem.UniqueColumnName;
                            tempSchemaInfo.IsRelativeDateFilterApplied = innerItem.IsRelativeDateFilterApplied;
                            tempSchemaInfo.RelativeDateItems.Clear();
                            tempSchemaInfo.RelativeDateItems.AddRange(innerItem.RelativeDateItems);
                            tempSchemaInfo.IsCustomDateApplied = innerItem.IsCustomDateApplied;
                            tempSchemaInfo.CustomDate = innerItem.CustomDate;
                            tempSchemaInfo.AdvancedDateTimeFormatSettings = innerItem.AdvancedDateTimeFormatSettings;
                            tempSchemaInfo.ActualDataType = innerItem.ActualDataType;
                            tempSchemaInfo.DefaultDataType = innerItem.DefaultDataType;
                            tempSchemaInfo.IsDataTypeChanged = innerItem.IsDataTypeChanged;
                            tempSchemaInfo.NullValue = innerItem.NullValue;
                            tempSchemaInfo.CustomText = innerItem.CustomText;
                            tempSchemaInfo.AxisType = innerItem.AxisType;
                            tempSchemaInfo.Format = innerItem.Format;
                            tempSchemaInfo.IsTop = innerItem.IsTop;
                            tempSchemaInfo.IsTopNDateFormat = innerItem.IsTopNDateFormat;
                            tempSchemaInfo.TopNDateFormat = innerItem.TopNDateFormat;
                            tempSchemaInfo.IsFilter = innerItem.IsFilter;
                            tempSchemaInfo.IsInclude = innerItem.IsInclude;
                            tempSchemaInfo.TopMeasureName = innerItem.TopMeasureName;
                            tempSchemaInfo.TopNSummaryType = innerItem.TopNSummaryType;
                            tempSchemaInfo.SortingOrder = innerItem.SortingOrder;
                            tempSchemaInfo.TopCount = innerItem.TopCount;
                            tempSchemaInfo.ShowOtherGroup = innerItem.ShowOtherGroup;
                            tempSchemaInfo.FormatProperties = innerItem.FormatProperties;
                            // SummaryType is parsed by name in the middle of the copies; an
                            // unknown name throws before the rest of the column is built.
                            tempSchemaInfo.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), innerItem.SummaryType);
                            tempSchemaInfo.SortDirection = innerItem.SortDirection;
                            // DisplaySeries is restored from the saved field.
                            tempSchemaInfo.DisplaySeries = innerItem.DisplaySeries;
                            tempSchemaInfo.DateTimeFormat = innerItem.DateTimeFormat;
                            tempSchemaInfo.IsMeasureFilter = innerItem.IsMeasureFilter;
                            tempSchemaInfo.ShowGrandTotal = innerItem.ShowGrandTotal;
                            tempSchemaInfo.HasCondition = innerItem.HasCondition;
                            tempSchemaInfo.ConditionMeasureName = innerItem.ConditionMeasureName;
                            tempSchemaInfo.ConditionSummaryType = innerItem.ConditionSummaryType;
                            tempSchemaInfo.MeasureConditions = innerItem.MeasureConditions;
                            // The version flag and a saved Parent together decide that the
                            // Parent's DataSourceName is used; in all other cases the field's own
                            // name is.
                            tempSchemaInfo.DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName;
                            tempSchemaInfo.Values.Clear();
                            tempSchemaInfo.Values.AddRange(innerItem.Values);
                            tempSchemaInfo.CustomColumnType = innerItem.CustomColumnType;
                            // The weight column, if saved, is built from its saved identity fields
                            // and the owning column's display, top-N and condition settings.
                            if (innerItem.WeightColumn != null)
                            {
                                tempSchemaInfo.WeightColumn = new SchemaInfo()
                                {
                                    Caption = innerItem.WeightColumn.Caption,
                                    ColumnName = innerItem.WeightColumn.ColumnName,
                                    UniqueColumnName = innerItem.WeightColumn.UniqueColumnName,
                                    TableName = innerItem.WeightColumn.TableName,
                                    Key = innerItem.WeightColumn.Key,
                                    ParentKey = innerItem.WeightColumn.ParentKey,
                                    IsExpression = innerItem.WeightColumn.IsExpression,
                                    IsAggregation = innerItem.WeightColumn.IsAggregation,
                                    IsAllowDbNull = innerItem.WeightColumn.IsAllowDbNull,
                                    Expression = innerItem.WeightColumn.Expression,
                                    ActualDataType = innerItem.WeightColumn.ActualDataType,
                                    DefaultDataType = innerItem.DefaultDataType,
                                    IsDataTypeChanged = innerItem.IsDataTypeChanged,
                                    NullValue = innerItem.NullValue,
                                    CustomText = innerItem.CustomText,
                                    AxisType = innerItem.AxisType,
                                    Format = innerItem.Format,
                                    FormatProperties = innerItem.FormatProperties,
                                    IsTop = innerItem.IsTop,
                                    IsTopNDateFormat = innerItem.IsTopNDateFormat,
                                    TopNDateFormat = innerItem.TopNDateFormat,
                                    IsFilter = innerItem.IsFilter,
                                    IsInclude = innerItem.IsInclude,
                                    TopMeasureName = innerItem.TopMeasureName,
                                    TopNSummaryType = innerItem.TopNSummaryType,
                                    SortingOrder = innerItem.SortingOrder,
                                    TopCount = innerItem.TopCount,
                                    ShowOtherGroup = innerItem.ShowOtherGroup,
                                    DateTimeFormat = innerItem.DateTimeFormat,
                                    ShowGrandTotal = innerItem.ShowGrandTotal,
                                    HasCondition = innerItem.HasCondition,
                                    ConditionMeasureName = innerItem.ConditionMeasureName,
                                    ConditionSummaryType = innerItem.ConditionSummaryType,
                                    MeasureConditions = innerItem.MeasureConditions,
                                    DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName
                                };
                                tempSchemaInfo.WeightColumn.Values.AddRange(innerItem.Values);
                            }
                            else
                                tempSchemaInfo.WeightColumn = null;
                            tempSchemaInfo.IsSelectAllForAllowFilter = innerItem.IsSelectAllForAllowFilter;
                            // The column's filter values are replaced by the saved list.
                            tempSchemaInfo.FilterValues.Clear();
                            tempSchemaInfo.FilterValues.AddRange(innerItem.FilterValues);
                            if (innerItem.FilterFieldInfo != null)
                            {
                                tempSchemaInfo.FilterInfo = new FilterColumn()
                                {
                                    DateFilterInfo = innerItem.FilterFieldInfo.DateFilterInfo,
                                    DimensionFilterInfo = innerItem.FilterFieldInfo.DimensionFilterInfo,
                                    EndSequence = innerItem.FilterFieldInfo.EndSequence,
                                    IsExcept = innerItem.FilterFieldInfo.IsExcept,
                                    IsSequence = innerItem.FilterFieldInfo.IsSequence,
                                    IsMultipleSequence = innerItem.FilterFieldInfo.IsMultipleSequence,
                                    MeasureFilterInfo = innerItem.FilterFieldInfo.MeasureFilterInfo,
                                    StartSequence = innerItem.FilterFieldInfo.StartSequence,
                                    HasEmpty = innerItem.FilterFieldInfo.HasEmpty,
                                    HasNull = innerItem.FilterFieldInfo.HasNull
                                };
                                // Excepted values and the multiple-sequence list are both cleared
                                // before the saved items are appended.
                                tempSchemaInfo.FilterInfo.ExceptedValues.Clear();
                                tempSchemaInfo.FilterInfo.ExceptedValues.AddRange(innerItem.FilterFieldInfo.ExceptedValues);
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.Clear();
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.AddRange(innerItem.FilterFieldInfo.MultipleSequence);
                                if (hasByPassFlag)
                                {
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = true;
                                }
                                else
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = innerItem.FilterFieldInfo.IsSelectedItemsSerialized;
                                tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat = new Dictionary<string, string>();
                                if (innerItem.FilterInformation != null)
                                {
                                    foreach (var item in innerItem.FilterInformation.DisplayValueForCustomDateFormat)
                                    {
                                        tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat.Add(item.Key, item.Value);
                                    }
                                }
                            }
                            else
                                tempSchemaInfo.FilterInfo = null;
                            // The custom-sort flag is set from the saved field; the sort object
                            // follows from SortFieldInfo or becomes null.
                            tempSchemaInfo.IsCustomSortApplied = innerItem.IsCustomSortApplied;

                            if (innerItem.SortFieldInfo != null)
                            {
                                tempSchemaInfo.SortingInfo = new CustomSorting()
                                {
                                    CustomSortDirection = innerItem.SortFieldInfo.SortDirection,
                                    ColumnInfo = ViewModel.SchemaInfoDeserialization(innerItem.SortFieldInfo.ColumnInfo),
                                    CustomSortOrder = innerItem.SortFieldInfo.CustomSortOrder,
                                    ReorderedListItems = innerItem.SortFieldInfo.ReorderedListItems,
                                    MaxReorderedIndex = innerItem.SortFieldInfo.MaxReorderedIndex,
                                    FieldMeasureName = innerItem.SortFieldInfo.FieldMeasureName,
                                    FieldSummaryType = innerItem.SortFieldInfo.FieldSummaryType
                                };
                            }
                            else
                                tempSchemaInfo.SortingInfo = null;
                            // The working object goes into the report directly.
                            tempRelReport.ColumnElements.Add(tempSchemaInfo);
                        }
                    }
                    return tempRelReport;
                }
                #endregion
                #region MS Azure Mapping Wizard
                // The MSAzureMappingWizard branch clears both report lists before appending saved
                // entries, matches keys exactly, and stores the working object in the report
                // without a further clone.
                if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.MSAzureMappingWizard)
                {
                    RelationalReport tempRelReport = new RelationalReport();
                    tempRelReport.ReportName = xmlElementObj.ReportName;
                    tempRelReport.DataSourceName = dataSourceItem.Name;
                    tempRelReport.EnableTreeViewFilter = xmlElementObj.EnableTreeViewFilter;

                    // With a saved listener list, the report's list is cleared first and then
                    // filled, so it holds exactly the saved listeners; without one it is only
                    // cleared.
                    if (xmlElementObj.Listeners != null)
                    {
                        tempRelReport.Listeners.Clear();
                        tempRelReport.Listeners.AddRange(xmlElementObj.Listeners);
                    }
                    else
                        tempRelReport.Listeners.Clear();

                    // The measure filter list follows the same clear-then-append rule, ending with
                    // exactly the saved entries or none.
                    if (xmlElementObj.MeasureFilterForControl != null)
                    {
                        tempRelReport.MeasureFilterForControl.Clear();
                        tempRelReport.MeasureFilterForControl.AddRange(xmlElementObj.MeasureFilterForControl);
                    }
                    else
                        tempRelReport.MeasureFilterForControl.Clear();

                    tempRelReport.ReportColumnCount = xmlElementObj.ReportColumnCount;

                    foreach (FieldInfo innerItem in xmlElementObj.ColumnElements)
                    {
                        SchemaInfo tempColumnSchemaInfo = null;
                        foreach (SchemaInfo tableSchemaInfo in schemaInfos)
                        {
                            // Exact key comparison against each table in order; the break keeps
                            // the first match found.
                            tempColumnSchemaInfo = tableSchemaInfo.SchemaInfoCollection.FirstOrDefault(i => i.Key == innerItem.Key);
                            if (tempColumnSchemaInfo != null)
                                break;
                        }

                        if (tempColumnSchemaInfo != null)
                        {
                            SchemaInfo tempSchemaInfo = tempColumnSchemaInfo.Clone() as SchemaInfo;
                            tempSchemaInfo.Caption = innerItem.Caption;
                            tempSchemaInfo.UniqueColumnName = innerItem.UniqueColumnName;
                            tempSchemaInfo.IsRelativeDateFilterApplied = innerItem.IsRelativeDateFilterApplied;
                            tempSchemaInfo.RelativeDateItems.Clear();
                            tempSchemaInfo.RelativeDateItems.AddRange(innerItem.RelativeDateItems);
                            tempSchemaInfo.IsCustomDateApplied = innerItem.IsCustomDateApplied;
                            tempSchemaInfo.CustomDate = innerItem.CustomDate;
                            tempSchemaInfo.AdvancedDateTimeFormatSettings = innerItem.AdvancedDateTimeFormatSettings;
                            tempSchemaInfo.ActualDataType = innerItem.ActualDataType;
                            tempSchemaInfo.DefaultDataType = innerItem.DefaultDataType;
                            tempSchemaInfo.IsDataTypeChanged = innerItem.IsDataTypeChanged;
                            tempSchemaInfo.NullValue = innerItem.NullValue;
                            tempSchemaInfo.CustomText = innerItem.CustomText;
                            tempSchemaInfo.AxisType = innerItem.AxisType;
                            tempSchemaInfo.Format = innerItem.Format;
                            tempSchemaInfo.IsTop = innerItem.IsTop;
                            tempSchemaInfo.IsFilter = innerItem.IsFilter;
                            tempSchemaInfo.IsInclude = innerItem.IsInclude;
                            tempSchemaInfo.TopMeasureName = innerItem.TopMeasureName;
                            tempSchemaInfo.TopNSummaryType = innerItem.TopNSummaryType;
                            tempSchemaInfo.SortingOrder = innerItem.SortingOrder;
                            tempSchemaInfo.TopCount = innerItem.TopCount;
                            tempSchemaInfo.ShowOtherGroup = innerItem.ShowOtherGroup;
                            tempSchemaInfo.FormatProperties = innerItem.FormatProperties;
                            // SummaryType is parsed from its saved name; Enum.Parse throws for a
                            // name that is not a SummaryType member.
                            tempSchemaInfo.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), innerItem.SummaryType);
                            tempSchemaInfo.SortDirection = innerItem.SortDirection;
                            tempSchemaInfo.DisplaySeries = innerItem.DisplaySeries;
                            tempSchemaInfo.DateTimeFormat = innerItem.DateTimeFormat;
                            tempSchemaInfo.IsMeasureFilter = innerItem.IsMeasureFilter;
                            tempSchemaInfo.ShowGrandTotal = innerItem.ShowGrandTotal;
                            tempSchemaInfo.HasCondition = innerItem.HasCondition;
                            tempSchemaInfo.ConditionMeasureName = innerItem.ConditionMeasureName;
                            tempSchemaInfo.ConditionSummaryType = innerItem.ConditionSummaryType;
                            tempSchemaInfo.MeasureConditions = innerItem.MeasureConditions;
                            // An older data source with a saved Parent takes the Parent's
                            // DataSourceName; otherwise the field keeps its own.
                            tempSchemaInfo.DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName;
                            tempSchemaInfo.Values.Clear();
                            tempSchemaInfo.Values.AddRange(innerItem.Values);
                            tempSchemaInfo.CustomColumnType = innerItem.CustomColumnType;
                            // The weight column takes identity fields from the saved weight column
                            // and display settings from the owning column, and is null when none
                            // was saved.
                            if (innerItem.WeightColumn != null)
                            {
                                tempSchemaInfo.WeightColumn = new SchemaInfo()
                                {
                                    Caption = innerItem.WeightColumn.Caption,
                                    ColumnName = innerItem.WeightColumn.ColumnName,
                                    UniqueColumnName = innerItem.WeightColumn.UniqueColumnName,
                                    TableName = innerItem.WeightColumn.TableName,
                                    Key = innerItem.WeightColumn.Key,
                                    ParentKey = innerItem.WeightColumn.ParentKey,
                                    IsExpression = innerItem.WeightColumn.IsExpression,
                                    IsAggregation = innerItem.WeightColumn.IsAggregation,
                                    IsAllowDbNull = innerItem.WeightColumn.IsAllowDbNull,
                                    Expression = innerItem.WeightColumn.Expression,
                                    ActualDataType = innerItem.WeightColumn.ActualDataType,
                                    DefaultDataType = innerItem.DefaultDataType,
                                    IsDataTypeChanged = innerItem.IsDataTypeChanged,
                                    NullValue = innerItem.NullValue,
                                    CustomText = innerItem.CustomText,
                                    AxisType = innerItem.AxisType,
                                    Format = innerItem.Format,
                                    FormatProperties = innerItem.FormatProperties,
                                    IsTop = innerItem.IsTop,
                                    IsFilter = innerItem.IsFilter,
                                    IsInclude = innerItem.IsInclude,
                                    TopMeasureName = innerItem.TopMeasureName,
                                    TopNSummaryType = innerItem.TopNSummaryType,
                                    SortingOrder = innerItem.SortingOrder,
                                    TopCount = innerItem.TopCount,
                                    ShowOtherGroup = innerItem.ShowOtherGroup,
                                    DateTimeFormat = innerItem.DateTimeFormat,
                                    ShowGrandTotal = innerItem.ShowGrandTotal,
                                    HasCondition = innerItem.HasCondition,
                                    ConditionMeasureName = innerItem.ConditionMeasureName,
                                    ConditionSummaryType = innerItem.ConditionSummaryType,
                                    MeasureConditions = innerItem.MeasureConditions,
                                    DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName
                                };
                                tempSchemaInfo.WeightColumn.Values.AddRange(innerItem.Values);
                            }
                            else
                                tempSchemaInfo.WeightColumn = null;
                            tempSchemaInfo.IsSelectAllForAllowFilter = innerItem.IsSelectAllForAllowFilter;
                            tempSchemaInfo.FilterValues.Clear();
                            tempSchemaInfo.FilterValues.AddRange(innerItem.FilterValues);
                            // The filter is rebuilt from FilterFieldInfo, with its list parts
                            // appended after construction and the serialized flag set by the
                            // version rule.
                            if (innerItem.FilterFieldInfo != null)
                            {
                                tempSchemaInfo.FilterInfo = new FilterColumn()
                                {
                                    DateFilterInfo = innerItem.FilterFieldInfo.DateFilterInfo,
                                    DimensionFilterInfo = innerItem.FilterFieldInfo.DimensionFilterInfo,
                                    EndSequence = innerItem.FilterFieldInfo.EndSequence,
                                    IsExcept = innerItem.FilterFieldInfo.IsExcept,
                                    IsSequence = innerItem.FilterFieldInfo.IsSequence,
                                    IsMultipleSequence = innerItem.FilterFieldInfo.IsMultipleSequence,
                                    MeasureFilterInfo = innerItem.FilterFieldInfo.MeasureFilterInfo,
                                    StartSequence = innerItem.FilterFieldInfo.StartSequence,
                                    HasEmpty = innerItem.FilterFieldInfo.HasEmpty,
                                    HasNull = innerItem.FilterFieldInfo.HasNull
                                };
                                tempSchemaInfo.FilterInfo.ExceptedValues.AddRange(innerItem.FilterFieldInfo.ExceptedValues);
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.AddRange(innerItem.FilterFieldInfo.MultipleSequence);
                                if (hasByPassFlag)
                                {
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = true;
                                }
                                else
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = innerItem.FilterFieldInfo.IsSelectedItemsSerialized;
                                tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat = new Dictionary<string, string>();
                                if (innerItem.FilterInformation != null)
                                {
                                    foreach (var item in innerItem.FilterInformation.DisplayValueForCustomDateFormat)
                                    {
                                        tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat.Add(item.Key, item.Value);
                                    }
                                }
                            }
                            else
                                tempSchemaInfo.FilterInfo = null;
                            tempSchemaInfo.IsCustomSortApplied = innerItem.IsCustomSortApplied;

                            if (innerItem.SortFieldInfo != null)
                            {
                                tempSchemaInfo.SortingInfo = new CustomSorting()
                                {
                                    CustomSortDirection = innerItem.SortFieldInfo.SortDirection,
                                    ColumnInfo = ViewModel.SchemaInfoDeserialization(innerItem.SortFieldInfo.ColumnInfo),
                                    CustomSortOrder = innerItem.SortFieldInfo.CustomSortOrder,
                                    ReorderedListItems = innerItem.SortFieldInfo.ReorderedListItems,
                                    MaxReorderedIndex = innerItem.SortFieldInfo.MaxReorderedIndex,
                                    FieldMeasureName = innerItem.SortFieldInfo.FieldMeasureName,
                                    FieldSummaryType = innerItem.SortFieldInfo.FieldSummaryType
                                };
                            }
                            else
                                tempSchemaInfo.SortingInfo = null;
                            // The working object is added directly.
                            tempRelReport.ColumnElements.Add(tempSchemaInfo);
                        }
                    }
                    return tempRelReport;
                }
                #endregion
                #region Schema DB Mapping Wizard
                // The Schema_DBMappingWizard branch matches keys exactly, with a single comparison
                // rather than the three spellings of the DBMappingWizard branch, and stores the
                // working object in the report directly.
                if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.Schema_DBMappingWizard)
                {
                    RelationalReport tempRelReport = new RelationalReport();
                    tempRelReport.ReportName = xmlElementObj.ReportName;
                    tempRelReport.IsRawData = xmlElementObj.IsRawData;
                    tempRelReport.DataSourceName = dataSourceItem.Name;
                    tempRelReport.EnableTreeViewFilter = xmlElementObj.EnableTreeViewFilter;

                    if (xmlElementObj.Listeners != null)
                        tempRelReport.Listeners.AddRange(xmlElementObj.Listeners);
                    else
                        tempRelReport.Listeners.Clear();

                    if (xmlElementObj.MeasureFilterForControl != null)
                        tempRelReport.MeasureFilterForControl.AddRange(xmlElementObj.MeasureFilterForControl);
                    else
                        tempRelReport.MeasureFilterForControl.Clear();

                    tempRelReport.ReportColumnCount = xmlElementObj.ReportColumnCount;

                    foreach (FieldInfo innerItem in xmlElementObj.ColumnElements)
                    {
                        SchemaInfo tempColumnSchemaInfo = null;
                        foreach (SchemaInfo tableSchemaInfo in schemaInfos)
                        {
                            // Only an exact key match counts here; the first table that holds the
                            // key supplies the entry.
                            tempColumnSchemaInfo = tableSchemaInfo.SchemaInfoCollection.FirstOrDefault(i => i.Key == innerItem.Key);
                            if (tempColumnSchemaInfo != null)
                                break;
                        }

                        if (tempColumnSchemaInfo != null)
                        {
                            SchemaInfo tempSchemaInfo = tempColumnSchemaInfo.Clone() as SchemaInfo;
                            tempSchemaInfo.Caption = innerItem.Caption;
                            tempSchemaInfo.UniqueColumnName = innerItem.UniqueColumnName;
                            tempSchemaInfo.IsRelativeDateFilterApplied = innerItem.IsRelativeDateFilterApplied;
                            tempSchemaInfo.RelativeDateItems.Clear();
                            tempSchemaInfo.RelativeDateItems.AddRange(innerItem.RelativeDateItems);
                            tempSchemaInfo.IsCustomDateApplied = innerItem.IsCustomDateApplied;
                            tempSchemaInfo.CustomDate = innerItem.CustomDate;
                            tempSchemaInfo.AdvancedDateTimeFormatSettings = innerItem.AdvancedDateTimeFormatSettings;
                            tempSchemaInfo.ActualDataType = innerItem.ActualDataType;
                            tempSchemaInfo.DefaultDataType = innerItem.DefaultDataType;
                            tempSchemaInfo.IsDataTypeChanged = innerItem.IsDataTypeChanged;
                            tempSchemaInfo.NullValue = innerItem.NullValue;
                            tempSchemaInfo.CustomText = innerItem.CustomText;
                            tempSchemaInfo.AxisType = innerItem.AxisType;
                            tempSchemaInfo.Format = innerItem.Format;
                            tempSchemaInfo.IsTop = innerItem.IsTop;
                            tempSchemaInfo.IsFilter = innerItem.IsFilter;
                            tempSchemaInfo.IsInclude = innerItem.IsInclude;
                            tempSchemaInfo.TopMeasureName = innerItem.TopMeasureName;
                            tempSchemaInfo.TopNSummaryType = innerItem.TopNSummaryType;
                            tempSchemaInfo.SortingOrder = innerItem.SortingOrder;
                            tempSchemaInfo.TopCount = innerItem.TopCount;
                            tempSchemaInfo.ShowOtherGroup = innerItem.ShowOtherGroup;
                            tempSchemaInfo.FormatProperties = innerItem.FormatProperties;
                            // SummaryType is parsed by name among the property copies, so a bad
                            // name throws before the filter and sort are rebuilt.
                            tempSchemaInfo.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), innerItem.SummaryType);
                            tempSchemaInfo.SortDirection = innerItem.SortDirection;
                            tempSchemaInfo.DisplaySeries = innerItem.DisplaySeries;
                            tempSchemaInfo.DateTimeFormat = innerItem.DateTimeFormat;
                            tempSchemaInfo.IsMeasureFilter = innerItem.IsMeasureFilter;
                            tempSchemaInfo.ShowGrandTotal = innerItem.ShowGrandTotal;
                            tempSchemaInfo.HasCondition = innerItem.HasCondition;
                            tempSchemaInfo.ConditionMeasureName = innerItem.ConditionMeasureName;
                            tempSchemaInfo.ConditionSummaryType = innerItem.ConditionSummaryType;
                            tempSchemaInfo.MeasureConditions = innerItem.MeasureConditions;
                            // DataSourceName comes from the saved Parent for an older data source
                            // that has one, and from the field itself otherwise.
                            tempSchemaInfo.DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName;
                            tempSchemaInfo.Values.Clear();
                            tempSchemaInfo.Values.AddRange(innerItem.Values);
                            tempSchemaInfo.CustomColumnType = innerItem.CustomColumnType;
                            // A saved weight column is rebuilt from its saved identity fields plus
                            // the owning column's display settings; otherwise WeightColumn is
                            // null.
                            if (innerItem.WeightColumn != null)
                            {
                                tempSchemaInfo.WeightColumn = new SchemaInfo()
                                {
                                    Caption = innerItem.WeightColumn.Caption,
                                    ColumnName = innerItem.WeightColumn.ColumnName,
                                    UniqueColumnName = innerItem.WeightColumn.UniqueColumnName,
                                    TableName = innerItem.WeightColumn.TableName,
                                    Key = innerItem.WeightColumn.Key,
                                    ParentKey = innerItem.WeightColumn.ParentKey,
                                    IsExpression = innerItem.WeightColumn.IsExpression,
                                    IsAggregation = innerItem.WeightColumn.IsAggregation,
                                    IsAllowDbNull = innerItem.WeightColumn.IsAllowDbNull,
                                    Expression = innerItem.WeightColumn.Expression,
                                    ActualDataType = innerItem.WeightColumn.ActualDataType,
                                    DefaultDataType = innerItem.DefaultDataType,
                                    IsDataTypeChanged = innerItem.IsDataTypeChanged,
                                    NullValue = innerItem.NullValue,
                                    CustomText = innerItem.CustomText,
                                    AxisType = innerItem.AxisType,
                                    Format = innerItem.Format,
                                    FormatProperties = innerItem.FormatProperties,
                                    IsTop = innerItem.IsTop,
                                    IsFilter = innerItem.IsFilter,
                                    IsInclude = innerItem.IsInclude,
                                    TopMeasureName = innerItem.TopMeasureName,
                                    TopNSummaryType = innerItem.TopNSummaryType,
                                    SortingOrder = innerItem.SortingOrder,
                                    TopCount = innerItem.TopCount,
                                    ShowOtherGroup = innerItem.ShowOtherGroup,
                                    DateTimeFormat = innerItem.DateTimeFormat,
                                    ShowGrandTotal = innerItem.ShowGrandTotal,
                                    HasCondition = innerItem.HasCondition,
                                    ConditionMeasureName = innerItem.ConditionMeasureName,
                                    ConditionSummaryType = innerItem.ConditionSummaryType,
                                    MeasureConditions = innerItem.MeasureConditions,
                                    DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName
                                };
                                tempSchemaInfo.WeightColumn.Values.AddRange(innerItem.Values);
                            }
                            else
                                tempSchemaInfo.WeightColumn = null;
                            tempSchemaInfo.IsSelectAllForAllowFilter = innerItem.IsSelectAllForAllowFilter;
                            tempSchemaInfo.FilterValues.Clear();
                            tempSchemaInfo.FilterValues.AddRange(innerItem.FilterValues);
                            // The filter is rebuilt when FilterFieldInfo exists; its excepted
                            // values and sequences are appended after construction.
                            if (innerItem.FilterFieldInfo != null)
                            {
                                tempSchemaInfo.FilterInfo = new FilterColumn()
                                {
                                    DateFilterInfo = innerItem.FilterFieldInfo.DateFilterInfo,
                                    DimensionFilterInfo = innerItem.FilterFieldInfo.DimensionFilterInfo,
                                    EndSequence = innerItem.FilterFieldInfo.EndSequence,
                                    IsExcept = innerItem.FilterFieldInfo.IsExcept,
                                    IsSequence = innerItem.FilterFieldInfo.IsSequence,
                                    IsMultipleSequence = innerItem.FilterFieldInfo.IsMultipleSequence,
                                    MeasureFilterInfo = innerItem.FilterFieldInfo.MeasureFilterInfo,
                                    StartSequence = innerItem.FilterFieldInfo.StartSequence,
                                    HasEmpty = innerItem.FilterFieldInfo.HasEmpty,
                                    HasNull = innerItem.FilterFieldInfo.HasNull
                                };
                                tempSchemaInfo.FilterInfo.ExceptedValues.AddRange(innerItem.FilterFieldInfo.ExceptedValues);
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.AddRange(innerItem.FilterFieldInfo.MultipleSequence);
                                if (hasByPassFlag)
                                {
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = true;
                                }
                                else
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = innerItem.FilterFieldInfo.IsSelectedItemsSerialized;
                                tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat = new Dictionary<string, string>();
                                if (innerItem.FilterInformation != null)
                                {
                                    foreach (var item in innerItem.FilterInformation.DisplayValueForCustomDateFormat)
                                    {
                                        tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat.Add(item.Key, item.Value);
                                    }
                                }
                            }
                            else
                                tempSchemaInfo.FilterInfo = null;
                            tempSchemaInfo.IsCustomSortApplied = innerItem.IsCustomSortApplied;

                            if (innerItem.SortFieldInfo != null)
                            {
                                tempSchemaInfo.SortingInfo = new CustomSorting()
                                {
                                    CustomSortDirection = innerItem.SortFieldInfo.SortDirection,
                                    ColumnInfo = ViewModel.SchemaInfoDeserialization(innerItem.SortFieldInfo.ColumnInfo),
                                    CustomSortOrder = innerItem.SortFieldInfo.CustomSortOrder,
                                    ReorderedListItems = innerItem.SortFieldInfo.ReorderedListItems,
                                    MaxReorderedIndex = innerItem.SortFieldInfo.MaxReorderedIndex,
                                    FieldMeasureName = innerItem.SortFieldInfo.FieldMeasureName,
                                    FieldSummaryType = innerItem.SortFieldInfo.FieldSummaryType
                                };
                            }
                            else
                                tempSchemaInfo.SortingInfo = null;
                            // The working object goes into the report directly.
                            tempRelReport.ColumnElements.Add(tempSchemaInfo);
                        }
                    }
                    return tempRelReport;
                }
                #endregion
                #region  OLAP dotConnect
                // The Olap_DotConnect branch reads its schema from
                // DataSourceWizardViewModel.RdbDictionary instead of schemaInfos, finds each saved
                // field through OlapSchema.GetSchemaInfo, keeps expression fields even without a
                // match, and also restores the data type, parent and tree metadata.
                if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.Olap_DotConnect)
                {
                    RelationalReport tempRelReport = new RelationalReport();

                    tempRelReport.ReportName = xmlElementObj.ReportName;
                    // Report name, data source name and tree-view filter flag are set from the
                    // saved settings and dataSourceItem.
                    tempRelReport.DataSourceName = dataSourceItem.Name;
                    tempRelReport.EnableTreeViewFilter = xmlElementObj.EnableTreeViewFilter;

                    if (xmlElementObj.Listeners != null)
                        tempRelReport.Listeners.AddRange(xmlElementObj.Listeners);
                    else
                        tempRelReport.Listeners.Clear();

                    if (xmlElementObj.MeasureFilterForControl != null)
                        tempRelReport.MeasureFilterForControl.AddRange(xmlElementObj.MeasureFilterForControl);
                    else
                        tempRelReport.MeasureFilterForControl.Clear();

                    // Each saved field is matched against the data source's schema details in
                    // turn; columns are added in saved order.
                    foreach (FieldInfo innerItem in xmlElementObj.ColumnElements)
                    {
                        // The schema details are fetched by the data source's name for every saved
                        // field; the schemaInfos parameter is not used for matching in this branch
                        // and only has to be non-empty to reach it.
                        List<SchemaInfo> tempColumnSchemaInfo = DataSourceWizardViewModel.RdbDictionary[dataSourceItem.Name].SchemaDetails;
                        // The library helper locates the schema entry for the saved field within
                        // the data source's schema details; a null result is treated as no match.
                        SchemaInfo orginalColumnSchemaInfo = Syncfusion.Dashboard.Base.OlapSchema.GetSchemaInfo(innerItem, tempColumnSchemaInfo);

                        // A field continues when it matched or when it is an expression, so an
                        // expression field is kept even though the schema holds no entry for it.
                        if (orginalColumnSchemaInfo != null || innerItem.IsExpression)
                        {
                            // A matched field starts from a clone of its schema entry, an
                            // unmatched expression field from a new, blank SchemaInfo. ColumnName
                            // then falls back to Caption when the saved ColumnName is null: a
                            // field with no ColumnName and caption "Total Sales" gets ColumnName
                            // "Total Sales".
                            SchemaInfo tempSchemaInfo = orginalColumnSchemaInfo != null ? orginalColumnSchemaInfo.Clone() as SchemaInfo : new SchemaInfo();

                            //Defect id: 341967 For Singleton field
                            tempSchemaInfo.ColumnName = innerItem.ColumnName ?? innerItem.Caption;

                            tempSchemaInfo.Caption = innerItem.Caption;
                            tempSchemaInfo.UniqueColumnName = innerItem.UniqueColumnName;
                            tempSchemaInfo.IsRelativeDateFilterApplied = innerItem.IsRelativeDateFilterApplied;
                            tempSchemaInfo.RelativeDateItems.Clear();
                            tempSchemaInfo.RelativeDateItems.AddRange(innerItem.RelativeDateItems);
                            tempSchemaInfo.IsCustomDateApplied = innerItem.IsCustomDateApplied;
                            tempSchemaInfo.CustomDate = innerItem.CustomDate;
                            tempSchemaInfo.AdvancedDateTimeFormatSettings = innerItem.AdvancedDateTimeFormatSettings;
                            tempSchemaInfo.ActualDataType = innerItem.ActualDataType;
                            tempSchemaInfo.DefaultDataType = innerItem.DefaultDataType;
                            tempSchemaInfo.IsDataTypeChanged = innerItem.IsDataTypeChanged;
                            tempSchemaInfo.NullValue = innerItem.NullValue;
                            tempSchemaInfo.CustomText = innerItem.CustomText;
                            // DataType is copied from the saved field in this branch, so a blank
                            // entry made for an expression field still gets a data type.
                            tempSchemaInfo.DataType = innerItem.DataType;
                            tempSchemaInfo.AxisType = innerItem.AxisType;
                            tempSchemaInfo.Format = innerItem.Format;
                            tempSchemaInfo.FormatProperties = innerItem.FormatProperties;
                            tempSchemaInfo.IsTop = innerItem.IsTop;
                            tempSchemaInfo.IsFilter = innerItem.IsFilter;
                            tempSchemaInfo.IsInclude = innerItem.IsInclude;
                            tempSchemaInfo.TopMeasureName = innerItem.TopMeasureName;
                            tempSchemaInfo.TopNSummaryType = innerItem.TopNSummaryType;
                            tempSchemaInfo.SortingOrder = innerItem.SortingOrder;
                            tempSchemaInfo.TopCount = innerItem.TopCount;
                            tempSchemaInfo.ShowOtherGroup = innerItem.ShowOtherGroup;
                            tempSchemaInfo.DateTimeFormat = innerItem.DateTimeFormat;
                            tempSchemaInfo.SortDirection = innerItem.SortDirection;
                            tempSchemaInfo.CustomColumnType = innerItem.CustomColumnType;
                            tempSchemaInfo.IsMeasureFilter = innerItem.IsMeasureFilter;
                            tempSchemaInfo.ShowGrandTotal = innerItem.ShowGrandTotal;
                            tempSchemaInfo.HasCondition = innerItem.HasCondition;
                            tempSchemaInfo.ConditionMeasureName = innerItem.ConditionMeasureName;
                            // SortMeasureName is restored here along with the condition settings.
                            tempSchemaInfo.SortMeasureName = innerItem.SortMeasureName;
                            tempSchemaInfo.ConditionSummaryType = innerItem.ConditionSummaryType;
                            tempSchemaInfo.MeasureConditions = innerItem.MeasureConditions;
                            tempSchemaInfo.DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName;
                            tempSchemaInfo.Values.Clear();
                            tempSchemaInfo.Values.AddRange(innerItem.Values);
                            // The saved Parent is converted through
                            // ViewModel.SchemaInfoDeserialization and set on the column, so the
                            // rebuilt column carries its parent in SchemaInfo form.
                            tempSchemaInfo.Parent = ViewModel.SchemaInfoDeserialization(innerItem.Parent);
                            tempSchemaInfo.DefaultMeasure = innerItem.DefaultMeasure;
                            // A saved weight column is rebuilt from its saved identity fields and
                            // the owning column's display settings; its DataSourceName follows the
                            // owning field and that field's Parent.
                            if (innerItem.WeightColumn != null)
                            {
                                tempSchemaInfo.WeightColumn = new SchemaInfo()
                                {
                                    Caption = innerItem.WeightColumn.Caption,
                                    ColumnName = innerItem.WeightColumn.ColumnName,
                                    UniqueColumnName = innerItem.WeightColumn.UniqueColumnName,
                                    TableName = innerItem.WeightColumn.TableName,
                                    Key = innerItem.WeightColumn.Key,
                                    ParentKey = innerItem.WeightColumn.ParentKey,
                                    IsExpression = innerItem.WeightColumn.IsExpression,
                                    IsAggregation = innerItem.WeightColumn.IsAggregation,
                                    IsAllowDbNull = innerItem.WeightColumn.IsAllowDbNull,
                                    Expression = innerItem.WeightColumn.Expression,
                                    ActualDataType = innerItem.WeightColumn.ActualDataType,
                                    DefaultDataType = innerItem.DefaultDataType,
                                    IsDataTypeChanged = innerItem.IsDataTypeChanged,
                                    NullValue = innerItem.NullValue,
                                    CustomText = innerItem.CustomText,
                                    AxisType = innerItem.AxisType,
                                    Format = innerItem.Format,
                                    FormatProperties = innerItem.FormatProperties,
                                    IsTop = innerItem.IsTop,
                                    IsFilter = innerItem.IsFilter,
                                    IsInclude = innerItem.IsInclude,
                                    TopMeasureName = innerItem.TopMeasureName,
                                    TopNSummaryType = innerItem.TopNSummaryType,
                                    SortingOrder = innerItem.SortingOrder,
                                    TopCount = innerItem.TopCount,
                                    ShowOtherGroup = innerItem.ShowOtherGroup,
                                    CustomColumnType = innerItem.CustomColumnType,
                                    DateTimeFormat = innerItem.DateTimeFormat,
                                    ShowGrandTotal = innerItem.ShowGrandTotal,
                                    HasCondition = innerItem.HasCondition,
                                    ConditionMeasureName = innerItem.ConditionMeasureName,
                                    ConditionSummaryType = innerItem.ConditionSummaryType,
                                    MeasureConditions = innerItem.MeasureConditions,
                                    DataSourceName = ((hasByPassFlag) && innerItem.Parent != null) ? innerItem.Parent.DataSourceName : innerItem.DataSourceName
                                };
                                tempSchemaInfo.WeightColumn.Values.AddRange(innerItem.Values);
                            }
                            else
                                tempSchemaInfo.WeightColumn = null;
                            // Expression and its flag are copied from the saved field, which gives
                            // an unmatched expression field its expression on the blank entry.
                            tempSchemaInfo.IsExpression = innerItem.IsExpression;
                            tempSchemaInfo.Expression = innerItem.Expression;
                            tempSchemaInfo.IsSelectAllForAllowFilter = innerItem.IsSelectAllForAllowFilter;
                            tempSchemaInfo.FilterValues.Clear();
                            tempSchemaInfo.FilterValues.AddRange(innerItem.FilterValues);

                            // The filter is rebuilt from FilterFieldInfo when present; otherwise
                            // FilterInfo is null.
                            if (innerItem.FilterFieldInfo != null)
                            {
                                tempSchemaInfo.FilterInfo = new FilterColumn()
                                {
                                    DateFilterInfo = innerItem.FilterFieldInfo.DateFilterInfo,
                                    DimensionFilterInfo = innerItem.FilterFieldInfo.DimensionFilterInfo,
                                    EndSequence = innerItem.FilterFieldInfo.EndSequence,
                                    IsExcept = innerItem.FilterFieldInfo.IsExcept,
                                    IsSequence = innerItem.FilterFieldInfo.IsSequence,
                                    IsMultipleSequence = innerItem.FilterFieldInfo.IsMultipleSequence,
                                    MeasureFilterInfo = innerItem.FilterFieldInfo.MeasureFilterInfo,
                                    StartSequence = innerItem.FilterFieldInfo.StartSequence,
                                    HasEmpty = innerItem.FilterFieldInfo.HasEmpty,
                                    HasNull = innerItem.FilterFieldInfo.HasNull
                                };
                                tempSchemaInfo.FilterInfo.ExceptedValues.AddRange(innerItem.FilterFieldInfo.ExceptedValues);
                                tempSchemaInfo.FilterInfo.MultipleSequenceList.AddRange(innerItem.FilterFieldInfo.MultipleSequence);
                                // The version flag forces the serialized-selection flag to true; a
                                // current data source keeps the saved flag.
                                if(hasByPassFlag)
                                {
                                    tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = true;
                                }
                                else
                                tempSchemaInfo.FilterInfo.IsSelectedItemsSerialized = innerItem.FilterFieldInfo.IsSelectedItemsSerialized;
                                tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat = new Dictionary<string, string>();
                                if (innerItem.FilterInformation != null)
                                {
                                    foreach (var item in innerItem.FilterInformation.DisplayValueForCustomDateFormat)
                                    {
                                        tempSchemaInfo.FilterInfo.DisplayValueForCustomDateFormat.Add(item.Key, item.Value);
                                    }
                                }
                            }
                            else
                                tempSchemaInfo.FilterInfo = null;
                            // The custom-sort flag is copied, then the sort object is rebuilt with
                            // its column converted through ViewModel.SchemaInfoDeserialization, or
                            // set to null.
                            tempSchemaInfo.IsCustomSortApplied = innerItem.IsCustomSortApplied;
                            if (innerItem.SortFieldInfo != null)
                            {
                                tempSchemaInfo.SortingInfo = new CustomSorting()
                                {
                                    CustomSortDirection = innerItem.SortFieldInfo.SortDirection,
                                    ColumnInfo = ViewModel.SchemaInfoDeserialization(innerItem.SortFieldInfo.ColumnInfo),
                                    CustomSortOrder = innerItem.SortFieldInfo.CustomSortOrder,
                                    ReorderedListItems = innerItem.SortFieldInfo.ReorderedListItems,
                                    MaxReorderedIndex = innerItem.SortFieldInfo.MaxReorderedIndex,
                                    FieldMeasureName = innerItem.SortFieldInfo.FieldMeasureName,
                                    FieldSummaryType = innerItem.SortFieldInfo.FieldSummaryType
                                };
                            }
                            else
                                tempSchemaInfo.SortingInfo = null;
                            // Tree node type, default hierarchy and level names, default measure
                            // and level depth are restored so the column keeps its saved position
                            // in the schema tree.
                            tempSchemaInfo.TreeNodeType = innerItem.TreeNodeType;
                            tempSchemaInfo.DefaultHierarchyName = innerItem.DefaultHierarchyName;
                            tempSchemaInfo.DefaultLevelName = innerItem.DefaultLevelName;
                            tempSchemaInfo.DefaultMeasure = innerItem.DefaultMeasure;
                            // LevelDepth is copied as saved, with no check against the matched
                            // entry.
                            tempSchemaInfo.LevelDepth = innerItem.LevelDepth;
                            // SummaryType is parsed last; an unknown name throws after the column
                            // is otherwise complete, and the report is not returned.
                            tempSchemaInfo.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), innerItem.SummaryType);
                            // The report stores a clone of the finished column.
                            tempRelReport.ColumnElements.Add(tempSchemaInfo.Clone() as SchemaInfo);
                        }
                    }
                    // Returns the Olap_DotConnect report, which may include expression fields that
                    // had no schema entry.
                    return tempRelReport;
                }
                
                #endregion
                // Reached when schema tables were supplied but the connection type matched none of
                // the eleven branches; the caller gets null, not an empty report.
                return null;
            }
            else
            {
                // A null or empty schemaInfos also yields null, even for Olap_DotConnect, whose
                // branch reads its schema from another source.
                return null;
            }
        }
    }
}
