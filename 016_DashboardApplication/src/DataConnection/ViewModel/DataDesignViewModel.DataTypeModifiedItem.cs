/*
 * Brings a named report's bound fields back in line with the data types and fiscal-year settings
 * edited in the schema details, for one dashboard widget. RemovedDataTypeModifiedItem walks every
 * column of every table in SchemaInfoCollectionDetails. For each column it first drops bound
 * elements that the widget can no longer use under the new type. It then copies the new type and
 * fiscal-year settings onto the matching elements that remain, clears their filter state and
 * recomputes their act-as type. Last, it drops date-only bindings on date widgets when no
 * date-typed element is left. The two static helpers turn the widget's runtime type and an
 * element's axis into the enums that the act-as type calls take.
 */
#define CODE_ANALYSIS

#region Using directives

using System;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using System.Collections.Generic;
using DashboardApplication.ViewModel;
using DashboardApplication.Serialization;
using Syncfusion.Dashboard.Base.Engine;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules.SchemaDesigner;
using Syncfusion.Dashboard.Base.Report;
using DashboardApplication.DashboardControls;
using Win = System.Windows;
using System.Windows;
using Prism.Events;
using Syncfusion.Dashboard.Base.Serialization;
using System.Windows.Input;
using Syncfusion.DashboardDesigner.Security;
using ICSharpCode.AvalonEdit;
using Npgsql;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics.CodeAnalysis;
#endregion

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Returns at once when the widget has no data engine or the report name is not found, and
        /// leaves the report as it was. Within each schema column the steps run in order: removals,
        /// then sync, then date-widget cleanup. Every removal tests that the schema type differs
        /// from the element type. Once the sync step has copied the type across, that test is
        /// false, so moving a removal after the sync would stop it from firing.
        /// </summary>
        [SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        internal void RemovedDataTypeModifiedItem(string reportName, IDashboardDataItem dashboardDataItem)
        {
            var engine = dashboardDataItem.DataEngine;
            var tempDashboardReport = dashboardDataItem.CurrentDashboardReport;
            if (engine == null)
                return;
            // The report is looked up by name in the widget's current dashboard report, so only
            // that report's element collections change.
            var relational = tempDashboardReport.Reports.FindReportByName(reportName);
            if (relational == null)
                return;
            // SelectMany flattens the per-table schema collections into one run over all columns
            // of all tables. Each column is handled fully before the next one starts.
            foreach (var schemaColumnInfo in this.SchemaInfoCollectionDetails.SelectMany(tablename => tablename.SchemaInfoCollection))
            {
                // Copy of the loop variable, captured by the lambdas below.
                var tempColumnSchema = schemaColumnInfo;
                // Only measures and expressions whose type changed are pulled out of value slots.
                // Which collection holds those slots depends on the kind of widget.
                if (tempColumnSchema.ColumnType == FieldType.Measure || tempColumnSchema.ColumnType == FieldType.Expression)
                {
                    if (dashboardDataItem is DashboardEjTreeMap || dashboardDataItem is DashboardEjChart || dashboardDataItem is DashboardEjRangeNavigator
                   || dashboardDataItem is DashboardEjChoroplethMap || dashboardDataItem is DashboardEjBubbleMap)
                    {
                        // The Any check skips the work when nothing matches. The matches are
                        // copied with ToList before Remove is called, so the collection is not
                        // changed while it is being enumerated.
                        if (relational.RowElements.Any(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.DataType != schemaInfo.DataType))
                            relational.RowElements.Where(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.DataType != schemaInfo.DataType).ToList().ForEach(schemaInfo => relational.RowElements.Remove(schemaInfo));
                    }
                    else if (dashboardDataItem is DashboardEjComparisonChart ||
                      dashboardDataItem is DashboardEjCard || dashboardDataItem is DashboardEjGauge)
                    {
                        // Comparison charts, cards and gauges keep their measures in Calculations
                        // rather than RowElements.
                        if (relational.Calculations.Any(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.DataType != schemaInfo.DataType))
                            relational.Calculations.Where(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.DataType != schemaInfo.DataType).ToList().ForEach(schemaInfo => relational.Calculations.Remove(schemaInfo));
                    }
                    else if (dashboardDataItem is DashboardCustomWidget)
                    {
                        // A custom widget holds its bindings in groups, and each group's
                        // CustomElements list is checked on its own.
                        foreach (var elements in relational.CustomWidgetElements)
                        {
                            if (elements.CustomElements.Any(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.DataType != schemaInfo.DataType))
                                elements.CustomElements.Where(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.DataType != schemaInfo.DataType).ToList().ForEach(schemaInfo => elements.CustomElements.Remove(schemaInfo));
                        }
                    }
                }
                // Map widgets also lose a date-typed dimension whose bound element has a different
                // type. This check runs even when the measure block above already ran for the same
                // widget.
                if ((dashboardDataItem is DashboardEjBubbleMap || dashboardDataItem is DashboardEjChoroplethMap))
                {
                    if (tempColumnSchema.ColumnType == FieldType.Dimension)
                    {
                        // The comparison is exact and case-sensitive, so each spelling of a date
                        // type is listed separately. A dimension whose new type is, say, "Date"
                        // matches, while "DATE" would not.
                        if (tempColumnSchema.DataType == "DateTime" || tempColumnSchema.DataType == "date" || tempColumnSchema.DataType == "DATETIME" || tempColumnSchema.DataType == "datetime2" || tempColumnSchema.DataType == "datetimeoffset" || tempColumnSchema.DataType == "datetime" || tempColumnSchema.DataType == "Date")
                        {
                            if (relational.RowElements.Any(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.DataType != schemaInfo.DataType))
                                relational.RowElements.Where(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.DataType != schemaInfo.DataType).ToList().ForEach(schemaInfo => relational.RowElements.Remove(schemaInfo));
                        }
                    }
                }
                // The pattern binds the widget as a grid so its template columns can be reached
                // below.
                if (dashboardDataItem is DashboardEjGrid ejGrid)
                {
                    // This test uses CustomColumnType, not ColumnType. Any KPI whose actual or
                    // target column has this key is removed whether or not the type changed.
                    if (tempColumnSchema.CustomColumnType == FieldType.Dimension || tempColumnSchema.CustomColumnType == FieldType.DateTime)
                    {
                        if (relational.KpiElements.Any(schemaInfo => tempColumnSchema.Key == schemaInfo.KpiInfo.ActualColumn.Key || tempColumnSchema.Key == schemaInfo.KpiInfo.TargetColumn.Key))
                            relational.KpiElements.Where(schemaInfo => tempColumnSchema.Key == schemaInfo.KpiInfo.ActualColumn.Key || tempColumnSchema.Key == schemaInfo.KpiInfo.TargetColumn.Key).ToList().ForEach(schemaInfo => relational.KpiElements.Remove(schemaInfo));
                        // Template columns are keyed by the UniqueColumnName of the column
                        // elements whose type differs. Those column elements stay in place and are
                        // updated by the sync step further down.
                        if ((ejGrid.TemplateColumns != null) && ejGrid.TemplateColumns.Count > 0)
                            relational.ColumnElements.Where(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.DataType != schemaInfo.DataType).ToList().ForEach(schemaInfo => ejGrid.TemplateColumns.Remove(schemaInfo.UniqueColumnName));
                    }
                }


                // A filter area drops any column element whose type no longer matches the schema,
                // so the sync step never sees it.
                if (dashboardDataItem is DashboardFilterArea && relational.ColumnElements.Any(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.DataType != schemaInfo.DataType))
                    relational.ColumnElements.Where(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.DataType != schemaInfo.DataType).ToList().ForEach(schemaInfo => relational.ColumnElements.Remove(schemaInfo));

                // For sources other than CSV, elements are matched to the schema column by Key.
                // For CSV, the match uses the UniqueColumnName of each entry in the column's own
                // SchemaInfoCollection.
                if (engine.ConnectionType != ConnectionProviderType.Csv)
                {
                    // Column, row and calculation elements are searched together. A change to
                    // FiscalYearFormat alone is enough to trigger the update, even when the type
                    // is unchanged.
                    foreach (var tempSchema in
                        relational.ColumnElements.Concat(relational.RowElements)
                       .Concat(relational.Calculations)
                        .Where(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && (tempColumnSchema.DataType != schemaInfo.DataType || tempColumnSchema.FiscalYearFormat != schemaInfo.FiscalYearFormat)))
                    {
                        tempSchema.DataType = tempColumnSchema.DataType;
                        tempSchema.DefaultDataType = tempColumnSchema.DefaultDataType;
                        tempSchema.IsDataTypeChanged = tempColumnSchema.IsDataTypeChanged;
                        tempSchema.IsFiscalYearStartChanged = tempColumnSchema.IsFiscalYearStartChanged;
                        tempSchema.FiscalYearFormat = tempColumnSchema.FiscalYearFormat;
                        tempSchema.FiscalYearStart = tempColumnSchema.FiscalYearStart;
                        // Every filter-related setting is reset, so the element starts unfiltered
                        // under its new type: no measure or plain filter, no relative-date items,
                        // no filter values or info, select-all on, no top-N and no condition.
                        tempSchema.IsMeasureFilter = false;
                        tempSchema.IsFilter = false;
                        tempSchema.RelativeDateItems.Clear();
                        tempSchema.IsRelativeDateFilterApplied = false;
                        tempSchema.FilterValues.Clear();
                        tempSchema.FilterInfo = null;
                        tempSchema.IsSelectAllForAllowFilter = true;
                        tempSchema.IsTop = false;
                        tempSchema.HasCondition = false;
                        // The act-as type is recomputed from the widget kind and the element's
                        // axis. GetAxisElementType maps both Row and Column axes to Row.
                        DashboardDesigner.SetActAsType(tempSchema, GetRelationalControlType(dashboardDataItem), GetAxisElementType(tempSchema.AxisType));
                    }
                    // Custom widget elements are matched on type alone, so a change to the fiscal
                    // format by itself does not update them here.
                    if (relational.IsCustomWidget)
                    {
                        foreach (var customeElementGroup in relational.CustomWidgetElements)
                        {
                            foreach (var tempSchema in
                            customeElementGroup.CustomElements
                                .Where(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.DataType != schemaInfo.DataType))
                            {
                                tempSchema.DataType = tempColumnSchema.DataType;
                                tempSchema.DefaultDataType = tempColumnSchema.DefaultDataType;
                                tempSchema.IsDataTypeChanged = tempColumnSchema.IsDataTypeChanged;
                                tempSchema.IsFiscalYearStartChanged = tempColumnSchema.IsFiscalYearStartChanged;
                                tempSchema.FiscalYearFormat = tempColumnSchema.FiscalYearFormat;
                                tempSchema.FiscalYearStart = tempColumnSchema.FiscalYearStart;
                                tempSchema.IsMeasureFilter = false;
                                tempSchema.IsFilter = false;
                                tempSchema.RelativeDateItems.Clear();
                                tempSchema.IsRelativeDateFilterApplied = false;
                                tempSchema.FilterValues.Clear();
                                tempSchema.FilterInfo = null;
                                tempSchema.IsSelectAllForAllowFilter = true;
                                tempSchema.IsTop = false;
                                tempSchema.HasCondition = false;
                                // The custom-widget variant takes the widget and the full group
                                // list in place of an axis type.
                                DashboardDesigner.SetActAsTypeForCustomWidget(tempSchema, GetRelationalControlType(dashboardDataItem), dashboardDataItem, relational.CustomWidgetElements);
                            }
                        }
                    }
                }
                else
                {
                    // In the CSV branch, each entry of the column's own SchemaInfoCollection is
                    // matched against the bound elements by UniqueColumnName.
                    foreach (var tempColumnSchemaWrite in tempColumnSchema.SchemaInfoCollection)
                    {
                        // Copy of the inner loop variable, captured by the Where lambda.
                        var tempSchemaWrite = tempColumnSchemaWrite;
                        foreach (
                               var tempSchema in
                                relational.ColumnElements.Concat(relational.RowElements)
                          .Concat(relational.Calculations)
                                .Where(
                                    schemaInfo =>
                                        tempSchemaWrite.UniqueColumnName == schemaInfo.UniqueColumnName &&
                                        (tempSchemaWrite.DataType != schemaInfo.DataType || tempColumnSchema.FiscalYearFormat != schemaInfo.FiscalYearFormat)))
                        {
                            // The type fields come from the inner entry, while the fiscal-year
                            // fields come from the outer schema column.
                            tempSchema.DataType = tempSchemaWrite.DataType;
                            tempSchema.DefaultDataType = tempSchemaWrite.DefaultDataType;
                            tempSchema.IsDataTypeChanged = tempSchemaWrite.IsDataTypeChanged;
                            tempSchema.IsMeasureFilter = false;
                            // These three fiscal-year assignments are the only ones that read from
                            // the outer column in this loop.
                            tempSchema.IsFiscalYearStartChanged = tempColumnSchema.IsFiscalYearStartChanged;
                            tempSchema.FiscalYearFormat = tempColumnSchema.FiscalYearFormat;
                            tempSchema.FiscalYearStart = tempColumnSchema.FiscalYearStart;
                            tempSchema.IsFilter = false;
                            tempSchema.RelativeDateItems.Clear();
                            tempSchema.IsRelativeDateFilterApplied = false;
                            tempSchema.FilterValues.Clear();
                            tempSchema.FilterInfo = null;
                            tempSchema.IsSelectAllForAllowFilter = true;
                            tempSchema.IsTop = false;
                            tempSchema.HasCondition = false;
                            DashboardDesigner.SetActAsType(tempSchema, GetRelationalControlType(dashboardDataItem), GetAxisElementType(tempSchema.AxisType));
                        }

                        // Custom widget elements in the CSV branch must match both
                        // UniqueColumnName and Key, and their fiscal-year fields are left as they
                        // were.
                        if (relational.IsCustomWidget)
                        {
                            foreach (var customeElementGroup in relational.CustomWidgetElements)
                            {
                                foreach (var tempSchema in
                                customeElementGroup.CustomElements
                                    .Where(schemaInfo => tempSchemaWrite.UniqueColumnName == schemaInfo.UniqueColumnName && tempSchemaWrite.Key == schemaInfo.Key && tempSchemaWrite.DataType != schemaInfo.DataType))
                                {
                                    tempSchema.DataType = tempSchemaWrite.DataType;
                                    tempSchema.DefaultDataType = tempSchemaWrite.DefaultDataType;
                                    tempSchema.IsDataTypeChanged = tempSchemaWrite.IsDataTypeChanged;
                                    tempSchema.IsMeasureFilter = false;
                                    tempSchema.IsFilter = false;
                                    tempSchema.RelativeDateItems.Clear();
                                    tempSchema.IsRelativeDateFilterApplied = false;
                                    tempSchema.FilterValues.Clear();
                                    tempSchema.FilterInfo = null;
                                    tempSchema.IsSelectAllForAllowFilter = true;
                                    tempSchema.IsTop = false;
                                    tempSchema.HasCondition = false;
                                    DashboardDesigner.SetActAsTypeForCustomWidget(tempSchema, GetRelationalControlType(dashboardDataItem), dashboardDataItem, relational.CustomWidgetElements);
                                }
                            }
                        }
                    }
                }
                // This runs after the sync, so the element types tested here are already the new
                // ones.
                if (tempColumnSchema.ColumnType == FieldType.Dimension)
                {
                    // A date picker or range slider whose column elements no longer include any
                    // date-typed entry loses every element with this column's key, with no check
                    // on type. For example, if the only bound column's type was changed from
                    // "date" to a non-date type, the sync step set that new type, no date entry
                    // remains, and the element is removed.
                    if ((dashboardDataItem is DashboardEjDatePicker || dashboardDataItem is DashboardEjRangeSlider) && !relational.ColumnElements.Any(schemaInfo => schemaInfo.DataType == "DateTime" || schemaInfo.DataType == "date" || schemaInfo.DataType == "DATETIME" || schemaInfo.DataType == "datetime2" || schemaInfo.DataType == "datetimeoffset" || schemaInfo.DataType == "datetime" || schemaInfo.DataType == "Date"))
                        relational.ColumnElements.Where(schemaInfo => tempColumnSchema.Key == schemaInfo.Key).ToList().ForEach(schemaInfo => relational.ColumnElements.Remove(schemaInfo));
                }
                // The range navigator applies the same rule to RowElements, since its dimension
                // sits on the row axis.
                if (tempColumnSchema.ColumnType == FieldType.Dimension && dashboardDataItem is DashboardEjRangeNavigator)
                {
                    if (!relational.RowElements.Any(schemaInfo => schemaInfo.DataType == "DateTime" || schemaInfo.DataType == "date" || schemaInfo.DataType == "DATETIME" || schemaInfo.DataType == "datetime2" || schemaInfo.DataType == "datetimeoffset" || schemaInfo.DataType == "datetime" || schemaInfo.DataType == "Date"))
                        relational.RowElements.Where(schemaInfo => tempColumnSchema.Key == schemaInfo.Key).ToList().ForEach(schemaInfo => relational.RowElements.Remove(schemaInfo));
                }
            }
        }
        /// <summary>
        /// The runtime type name is compared as an exact string. A derived class with another name,
        /// or a widget kind not listed here such as the filter area, maps to
        /// RelationalControlType.None.
        /// </summary>
        private static RelationalControlType GetRelationalControlType(IDashboardDataItem dashboardDataItem)
        {
            switch (dashboardDataItem.GetType().Name)
            {
                case "DashboardEjGrid":
                    return RelationalControlType.Grid;
                case "DashboardEjChart":
                    return RelationalControlType.Chart;
                case "DashboardEjComparisonChart":
                    return RelationalControlType.ComparisonChart;
                case "DashboardEjProportionChart":
                    return RelationalControlType.ProportionChart;
                case "DashboardEjRangeSlider":
                    return RelationalControlType.RangeSlider;
                case "DashboardEjTreeMap":
                    return RelationalControlType.TreeMap;
                case "DashboardEjBubbleMap":
                    return RelationalControlType.BubbleMap;
                case "DashboardEjChoroplethMap":
                    return RelationalControlType.ChoroplethMap;
                case "DashboardEjGauge":
                    return RelationalControlType.Gauge;
                case "DashboardEjFilterComboBox":
                    return RelationalControlType.FilterComboBox;
                case "DashboardEjCard":
                    return RelationalControlType.Card;
                case "DashboardEjRangeNavigator":
                    return RelationalControlType.RangeNavigator;
                case "DashboardEjDatePicker":
                    return RelationalControlType.DatePicker;
                case "DashboardEjCheckBox":
                    return RelationalControlType.CheckBox;
                case "DashboardEjListBox":
                    return RelationalControlType.ListBox;
                case "DashboardPivotGrid":
                    return RelationalControlType.PivotGrid;
                case "DashboardCustomWidget":
                    return RelationalControlType.CustomWidget;
                default:
                    return RelationalControlType.None;
            }
        }

        /// <summary>
        /// Maps an element's axis to the axis-element kind that SetActAsType takes. Row, Column and
        /// any value not listed all give Row, and Calculation gives Measure.
        /// </summary>
        private static AxisElementType GetAxisElementType(AxisType axisType)
        {
            switch (axisType)
            {
                case AxisType.Row:
                    return AxisElementType.Row;
                case AxisType.Column:
                    return AxisElementType.Row;
                case AxisType.Calculation:
                    return AxisElementType.Measure;
                case AxisType.Label:
                    return AxisElementType.Label;
                case AxisType.Series:
                    return AxisElementType.Series;
                case AxisType.X:
                    return AxisElementType.X;
                case AxisType.Y:
                    return AxisElementType.Y;
                case AxisType.Size:
                    return AxisElementType.Size;
                default:
                    return AxisElementType.Row;
            }
        }
    }
}
