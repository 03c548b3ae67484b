/*
 * Builds the series and property payloads for chart widgets and KPI proportion-chart widgets, for
 * the first view and for each drill-down level. GetData chooses the path. At the top level it
 * fetches the report's rows through GetProcessedChartData and hands them to one of four series
 * builders, chosen by which row, column and calculated elements the report has. At a drill level
 * it queries the next row element, filtered by the clicked values, and emits numbered DrilledData
 * series plus a DrilledChartProp entry. Every builder adds to one shared dictionary keyed by
 * legend text and also registers custom legends on the chart item. VirtualScrollingSettings
 * carries paging state between the query, ValidateChartDataForTotalCount and the final chart
 * properties, and DashboardDataProcessor must be assigned before GetData runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Syncfusion.DashboardService.Model;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardService.ResourceHandler;
using System.ServiceModel.Web;
using System.Globalization;
using System.Web.UI;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
namespace Syncfusion.DashboardService.DashboardWidgets
{
    /// <summary>
    /// To perform chart-related operations.
    /// </summary>
    public class ChartWidget : IFactory
    {
        /// <summary>
        /// Taken from the owning service in the constructor; no shown method here reads it again.
        /// </summary>
        private DashboardSettings _xmlElementObject { get; set; }

        /// <summary>
        /// Gets or sets the Dashboard Item.
        /// </summary>
        public DashboardItem DashboardItem { get; set; }

        /// <summary>
        /// Gets or sets the filter panel combobox.
        /// </summary>
        public FilterPanelComboBox FilterPanelComboBox { get; set; }


        /// <summary>
        /// Gets or sets the filter panel checkbox.
        /// </summary>
        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }


        /// <summary>
        /// Gets or sets the filter panel date picker.
        /// </summary>
        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }

        /// <summary>
        /// Gets or sets the filter panel slider.
        /// </summary>
        public FilterPanelSlider FilterPanelSlider { get; set; }

        /// <summary>
        /// Gets or sets the filter panel listbox.
        /// </summary>
        public FilterPanelListbox FilterPanelListBox { get; set; }

        /// <summary>
        /// Gets or sets the virtual scrolling settings of the chart.
        /// </summary>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        /// <summary>
        /// Supplies the localized text stored in InformativeErrorMessage when a data-source query
        /// in GetServerModeInnerLevelData fails.
        /// </summary>
        private DashboardResourceWrapper ResourceWrapper { get; set; }

        /// <summary>
        /// Maps a data source name to the user name to impersonate. The constructor replaces this
        /// initial empty dictionary with the service's own instance, so later changes to the
        /// service's map are seen here.
        /// </summary>
        internal Dictionary<string, string> ImpersonationMapping = new Dictionary<string, string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartWidget" /> class.
        /// </summary>
        /// <param name="dashboardService">The dashboard service object.</param>
        public ChartWidget(DashboardService dashboardService)
        {
            // Drill-down starts empty: IsDrilldown is false and Data is null, so a fresh widget
            // takes the top-level branch of GetData.
            this.ControlDrilldownSettings = new ControlDrilldownSettings();
            this.VirtualScrollingSettings = new ControlVirtualScrollingSettings();
            // The first page covers rows 1 to 50. GetData may raise End to 51 to probe for a
            // further row, and ValidateChartDataForTotalCount lowers it again.
            this.VirtualScrollingSettings.CountPerPage = 50;
            this.VirtualScrollingSettings.Start = 1;
            this.VirtualScrollingSettings.End = 50;
            // The service's settings, resource wrapper and impersonation map are read once here,
            // so the service must have them ready before this constructor runs.
            _xmlElementObject = dashboardService._xmlElementObject;
            ResourceWrapper = dashboardService._resourceWrapper;
            ImpersonationMapping = dashboardService.ImpersonationMapping;
        }

        /// <summary>
        /// Gets  or sets the drilldown settings of the chart.
        /// </summary>
        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        /// <summary>
        /// Gets or sets the dashboard model of the chart.
        /// </summary>
        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is load.
        /// </summary>
        public bool IsLoad { get; set; }

        /// <summary>
        /// Gets or sets the AllowFilterSettings of the dashboard export.
        /// </summary>
        public AllowFilterSettings AllowFilterSettings { get; set; }

        #region Chart Widget Methods

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <returns>Chart properties serialize in string format.</returns>
        public Dictionary<string, object> GetData()
        {
            // Filled only on the drill-down path, by GetInnerDrillChartTable, and then passed to
            // GetInnerDrillSeriesPoints.
            List<FormatSettings> drillColumnName;
            var dictionary = new Dictionary<string, object>();
            var propertyData = new Dictionary<string, object>();
            List<string> legends = new List<string>();
            // A KPI item is a ProportionChartItem and is turned into a ChartItem by
            // SetChartItemProperties; any other item is cast with as, so the rest of the method
            // works on one ChartItem shape.
            var chartControl = this.DashboardItem.WidgetType == ItemType.KPI ? DashboardDataProcessor.SetChartItemProperties(this.DashboardItem as ProportionChartItem) : this.DashboardItem as ChartItem;
            List<SchemaInfo> schemaInfo = new List<SchemaInfo>();
            // An empty string has Length 0, so GetProcessedChartData called from this method
            // always takes its undrilled branch.
            object chartDrilledData = string.Empty;
            // A chart with no data source gets the standard not-configured payload before any
            // report lookup or query takes place.
            if (chartControl != null && chartControl.DataSource == null)
            {
                return DashboardDataProcessor.SetWidgetNotConfigured(chartControl);
            }

            // The top-level branch runs only when drill-down is off and no drilled values are
            // present; any other combination goes to the drill-down branch below.
            if (!this.ControlDrilldownSettings.IsDrilldown && this.ControlDrilldownSettings.Data == null)
            {
                var reportWithNoColumns = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
                // With no column elements there is nothing to plot. On a shared data source this
                // is reported as a server error; otherwise the not-configured payload is returned.
                if (reportWithNoColumns.ColumnElements.Count == 0)
                {
                    if (this.DashboardDataProcessor.HasSharedDataSource)
                    {
                        throw new ServerException(Properties.Resources.ServerError);
                    }

                    return DashboardDataProcessor.SetWidgetNotConfigured(chartControl);
                }
                
                // Taken before SetRelationalReportForInitialChart trims the report's row elements,
                // and later passed to GetChartProperties as the report state from before that
                // trim.
                var currentDashboardReport = (RelationalReport)reportWithNoColumns.Clone();
                // When the report has both rows and columns, only its first row element is kept,
                // so the top-level query groups by that level alone.
                this.DashboardDataProcessor.XmlDashboardsPackageObject = SetRelationalReportForInitialChart(this.DashboardDataProcessor.XmlDashboardsPackageObject, chartControl);
                var engine = this.DashboardDataProcessor.DataEngine;
                // Reports without calculations ask for one row beyond the page. With the default
                // window 1..50, End becomes 51, and a 51-row result tells
                // ValidateChartDataForTotalCount that more data exists.
                if (this.VirtualScrollingSettings != null && this.DashboardItem.WidgetType != ItemType.KPI)
                {
                    if (reportWithNoColumns.Calculations.Count == 0)
                    {
                        this.VirtualScrollingSettings.End = this.VirtualScrollingSettings.End + 1;
                    }
                }

                // Also fills schemaInfo with the row, column and, when present, calculated
                // elements used by the query. The column-only builder needs that list.
                var resultTable = this.GetProcessedChartData(chartControl, out schemaInfo, chartDrilledData);
                if (resultTable.Rows.Count != 0)
                {
                    // Column and plot-axis elements are the ones drawn as series; elements on the
                    // Measure axis are not counted here.
                    var chartElements = reportWithNoColumns.ColumnElements.FindAll(i => i.AxisType == AxisType.Column || i.AxisType == AxisType.PlotAxis);
                    // Column elements with no calculations and no row elements: each column
                    // becomes a series, with no argument dimension.
                    if (chartElements.Count > 0 && reportWithNoColumns.Calculations.Count == 0 && reportWithNoColumns.RowElements.Count == 0)
                    {
                        this.DashboardDataProcessor.SetChartSeriesFromColumnElementsAlone(chartControl, resultTable, engine, dictionary, schemaInfo);
                    }
                    else if (reportWithNoColumns.Calculations.Count == 0)
                    {
                        this.DashboardDataProcessor.SetChartSeriesFromRowColumnElements(engine, resultTable, dictionary, chartControl);
                    }
                    else if (reportWithNoColumns.Calculations.Count > 0 && reportWithNoColumns.RowElements.Count == 0 && chartElements.Count > 0)
                    {
                        this.SetChartSeriesFromColumnsCalculatedElements(engine, resultTable, dictionary, chartControl, schemaInfo);
                    }
                    else
                    {
                        this.SetChartSeriesWhenAllElementsExists(engine, resultTable, chartControl, dictionary);
                    }
                }
                else
                {
                    // An empty result still gives the client a Data entry holding an empty id
                    // array.
                    dictionary.Add("id", "[]");
                }

                // Returns an empty list unless the chart is a non-basic type that has comparison
                // types.
                var chartPointsCustom = SetChartSeriesCustomIfAny(chartControl);

                #region Setting proportion chart custom legend
                //// Setting proportion chart custom legend                
                List<object> legendCustom = DashboardDataProcessor.SetCustomLegendForProportionChart(chartControl, reportWithNoColumns, engine);
                #endregion

                // The series dictionary is serialized into a single string under "Data";
                // chart-level properties are then merged in by GetChartProperties.
                propertyData.Add("Data", this.DashboardDataProcessor.Serializer.Serialize(dictionary));

                Dictionary<string, object> chartProperty = null;
                // TotalCount here is whatever GetProcessedChartData's validation left in
                // VirtualScrollingSettings, so the client's scroll range matches the rows
                // returned.
                return this.DashboardDataProcessor.GetChartProperties(propertyData, chartProperty, chartControl, engine, chartPointsCustom, legendCustom, currentDashboardReport, this.VirtualScrollingSettings.TotalCount, schemaInfo, this.IsLoad);
            }
            else
            {
                var engine = this.DashboardDataProcessor.DataEngine;
                var resultReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
                // Taken before GetInnerDrillChartTable runs, which marks some date elements on the
                // report with a null display mode.
                var chartReport = (RelationalReport)resultReport.Clone();
                // The returned table holds all row elements up to and including the next drill
                // level, plus the column elements and calculations, filtered by the clicked
                // values.
                DataTable drillData = this.GetInnerDrillChartTable(this.ControlDrilldownSettings.Data, this.ControlDrilldownSettings.ControlId, out drillColumnName, this.DashboardDataProcessor.DataEngine);
                
                if (drillData.Rows.Count != 0)
                {
                    // Removes the columns of the levels already drilled, which hold one value each
                    // after filtering. For Data = ["2023"], the column of RowElements[0] is
                    // removed and RowElements[1] remains as the argument.
                    for (int count = 0; count < this.ControlDrilldownSettings.Data.Length; count++)
                    {
                        drillData.Columns.Remove(chartReport.RowElements[count].UniqueColumnName);
                    }
                    
                    // Sorts by the chart's chosen measure before the series are built, so every
                    // series lists its points in the same order.
                    drillData = DashboardDataProcessor.ApplySortingOrder(drillData, chartControl.Properties.SortedMeasure.UniqueColumnName, chartControl.Properties.SortType, chartControl.Properties.ChartType, resultReport, this.DashboardDataProcessor.DataEngine.IsQueryMode);
 
                    legends = this.GetInnerDrillSeriesPoints(this.ControlDrilldownSettings.Data, dictionary, drillData, drillColumnName, chartControl, engine);
                }

                // Data is passed as a dynamic value, and its Length gives the drill depth used by
                // the property builder.
                chartDrilledData = this.ControlDrilldownSettings.Data;
                // Adds DrilledChartProp only while further row levels remain below this one. The
                // dictionary is returned as is, without going through GetChartProperties.
                this.GetInnerDrillChartProperties(chartReport, chartDrilledData, dictionary, chartControl, legends, engine, this.VirtualScrollingSettings.TotalCount);
                return dictionary;
            }
        }

        /// <summary>
        /// Update old versions of chart selected details.
        /// </summary>
        /// <param name="report">Set report.</param> 
        /// <param name="dashboardItem">Set dashboard item.</param>
        public void UpdateOldReports(RelationalReport report, dynamic dashboardItem)
        {
            // dashboardItem is dynamic, so this comparison and the casts below are resolved at run
            // time against the item's actual type.
            if (dashboardItem.WidgetType == ItemType.KPI)
            {
                var proportionChart = dashboardItem as ProportionChartItem;
                // Migrates selections stored in the older Properties.SelectedValues form into
                // SelectedFilterValues. The migration runs only when no SelectedFilterValues exist
                // yet, so a later call never overwrites newer selections.
                if ((proportionChart.SelectedFilterValues == null || proportionChart.SelectedFilterValues.Count == 0) && (proportionChart.Properties.SelectedValues != null && proportionChart.Properties.SelectedValues.Count > 0))
                {                   
                    // Creates the list when it is null. Clear then guarantees the list holds only
                    // the converted values.
                    proportionChart.SelectedFilterValues = proportionChart.SelectedFilterValues ?? new List<SelectedFilterValue>();
                    proportionChart.SelectedFilterValues.Clear();
                    proportionChart.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(proportionChart, report));
                }
            }
            else
            {
                var chart = dashboardItem as ChartItem;
                // For chart items the same rule applies: conversion happens only when
                // SelectedFilterValues is null or empty and the old SelectedValues list has
                // entries.
                if (chart.SelectedFilterValues == null || chart.SelectedFilterValues.Count == 0)
                {
                    if (chart.Properties.SelectedValues != null && chart.Properties.SelectedValues.Count > 0)
                    {                        
                        chart.SelectedFilterValues = chart.SelectedFilterValues ?? new List<SelectedFilterValue>();
                        chart.SelectedFilterValues.Clear();
                        chart.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(chart, report));
                    }
                }
            }
        }

        /// <summary>
        /// To get the filter panel data.
        /// </summary>
        /// <returns>Returns the filter panel data.</returns>
        public Dictionary<string, object> GetFilterPanelData()
        {
            return null;
        }

        /// <summary>
        /// To set the chart series when row, column and calculated elements exist.
        /// </summary>
        /// <param name="dataEngine">DataEngine object.</param>
        /// <param name="resultTable">check result table.</param>
        /// <param name="chartControl">ChartControl object.</param>
        /// <param name="dictionary">Dictionary value.</param>
        public void SetChartSeriesWhenAllElementsExists(RelationalEngine dataEngine, DataTable resultTable, ChartItem chartControl, Dictionary<string, object> dictionary)
        {
            // Reads the report after GetData has trimmed its row elements, so RowElements[0] is
            // the argument dimension throughout this method.
            var currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            List<SchemaInfo> chartElements = currentReport.ColumnElements.FindAll(i => i.AxisType == AxisType.Column || i.AxisType == AxisType.PlotAxis);
            // Measure-axis elements are paired with chart elements by position: the n-th chart
            // element uses the n-th measure, when one exists.
            List<SchemaInfo> measureElements = currentReport.ColumnElements.FindAll(i => i.AxisType == AxisType.Measure);
            List<FormatSettings> columnNames = new List<FormatSettings>();

            DataTable rowTable = new DataTable();
            DataTable chartSeriesTable = new DataTable();
            bool isSecondaryAxis = false;
            var dimConfigValue = new Dictionary<string, string>();
            Dictionary<string, object> sum = new Dictionary<string, object>();
            // Maps each chart element's unique name to its axis setting. Every chart element needs
            // an entry, because the First call below throws InvalidOperationException when none
            // matches.
            dimConfigValue = DashboardDataProcessor.GetPlotAxisColumnsDetails(chartControl, currentReport);

            //// Plot Axis for Calculated Elements
            if (chartControl.WidgetType == ItemType.Pie || chartControl.WidgetType == ItemType.Funnel)
            {
                this.DashboardDataProcessor.PlotAxisFromCalculationElements(chartControl, resultTable, dataEngine);
            }

            // For the three 100% stacking types, each argument value gets a total of absolute
            // values, so every point can be shown as its share of that total.
            if (chartControl.Properties.ChartType == "StackingColumn100" || chartControl.Properties.ChartType == "StackingBar100" || chartControl.Properties.ChartType == "StackingArea100")
            {
                string columValues = currentReport.RowElements[0].UniqueColumnName;
                DataTable tableNew = resultTable.Copy();
                
                // Null cells are grouped under the text "(Null)"; all other values are compared as
                // invariant-culture strings, so 1 and "1" fall into the same group.
                foreach (string value in tableNew.AsEnumerable().Select(i => i[columValues] is DBNull || i[columValues] == null ? "(Null)" : Convert.ToString(i[columValues], CultureInfo.InvariantCulture)).Distinct())
                {
                    string distinctValue;
                    if (value != null)
                    {
                        // Square brackets in the column name and single quotes in the value are
                        // escaped so the RowFilter expression parses. For example, O'Neil becomes
                        // 'O''Neil'.
                        distinctValue = "[" + columValues.Replace("]", "\\]") + "] = '" + value.Replace("'", "''") + "'";
                    }
                    else
                    {
                        distinctValue = string.IsNullOrEmpty(value) ? "[" + columValues.Replace("]", "\\]") + "]=''" : "Isnull(" + columValues.Replace("]", "\\]") + ",'') = ''";
                    }

                    // A "(Null)" group cannot match by equality, so it filters with "is Null"
                    // instead.
                    tableNew.DefaultView.RowFilter = value != "(Null)" ? distinctValue : "[" + columValues.Replace("]", "\\]") + "] is Null";

                    DataTable dataTable = tableNew.DefaultView.ToTable();
                    dataTable.Columns.Remove(columValues);
                    double sum1 = 0;
                    for (int col = 0; col < currentReport.ColumnElements.Count; col++)
                    {
                        foreach (DataRow inner in dataTable.Rows)
                        {
                            // Nulls count as 0. Values from every column element are added as
                            // absolute values: for the cells 3, -2 and 5, sum1 becomes 10.
                            double colvalue = inner[currentReport.ColumnElements[col].UniqueColumnName] != System.DBNull.Value && inner[currentReport.ColumnElements[col].UniqueColumnName] != null ? Convert.ToDouble(inner[currentReport.ColumnElements[col].UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                            sum1 = sum1 + Math.Abs(colvalue);
                        }
                    }

                    // When a group's values are all zero or null, its total is stored as 1, so the
                    // group still has a nonzero total.
                    if (sum1 == 0)
                    {
                        sum1 = 1;
                    }

                    // Keys are the argument texts, "(Null)" included, and the series builder looks
                    // up each point's total by its argument.
                    sum.Add(value, sum1);
                }
            }

            foreach (var column in currentReport.Calculations)
            {
                string calcColumn = column.UniqueColumnName;
                // Holds the distinct arguments of the first row element. It is used only to decide
                // on, and build, placeholder points for the first series.
                var distinctValues = GetDistinctValuesForColumn(currentReport, resultTable, 0);
                // Also replaces resultTable with a copy sorted by this calculation, unless the
                // first calculation is a date type, so later filters read the sorted rows.
                var distinctValuesForSorting = GetDistinctValuesForSorting(dataEngine, ref resultTable, currentReport, column, calcColumn);
                // Cartesian charts get one series per calculated value and chart element.
                // Accumulation charts, such as pie and funnel, use the branch further below.
                if (!DashboardDataProcessor.IsAccumulationChart(chartControl.Properties.ChartType))
                {
                    int count = 0;
                    foreach (var distinctValue in distinctValuesForSorting)
                    {
                        // Selects the rows of one calculated value. Null uses "Is Null"; other
                        // values are escaped the same way as above.
                        resultTable.DefaultView.RowFilter = distinctValue == null ? "[" + calcColumn.Replace("]", "\\]") + "]Is Null" : "[" + calcColumn.Replace("]", "\\]") + "] = '" + (!string.IsNullOrEmpty(Convert.ToString(distinctValue, CultureInfo.InvariantCulture)) ? Convert.ToString(distinctValue, CultureInfo.InvariantCulture).Replace("'", "''") : distinctValue) + "'";                  
                        rowTable.Merge(resultTable.DefaultView.ToTable());

                        rowTable.Locale = CultureInfo.InvariantCulture;
                        // Keeps only the rows of this calculated value, across all arguments, and
                        // is fed to the point builder for each chart element.
                        chartSeriesTable = resultTable.DefaultView.ToTable();

                        chartSeriesTable.Locale = CultureInfo.InvariantCulture;
                        int innerCount = 0;
                        foreach (var item in chartElements)
                        {
                            columnNames.Clear();
                            // The point builder receives the argument column first, then the
                            // series value column, then the paired measure when one exists.
                            columnNames.Add(new FormatSettings() { ColumnName = currentReport.RowElements[0].UniqueColumnName, FormatProp = currentReport.RowElements[0].FormatProperties, FormatType = currentReport.RowElements[0].Format, DataType = currentReport.RowElements[0].DataType, ColumnType = currentReport.RowElements[0].ColumnType, DateFormat = currentReport.RowElements[0].DateTimeFormat });
                            columnNames.Add(new FormatSettings() { ColumnName = item.UniqueColumnName, FormatType = item.Format, FormatProp = item.FormatProperties, ColumnType = item.ColumnType, DataType = item.DataType, DateFormat = item.DateTimeFormat });
                            SchemaInfo schema = innerCount < measureElements.Count ? measureElements[innerCount] : null;
                            if (schema != null)
                            {
                               columnNames.Add(new FormatSettings() { ColumnName = schema.UniqueColumnName, FormatType = schema.Format, FormatProp = schema.FormatProperties, ColumnType = schema.ColumnType, DataType = schema.DataType, DateFormat = schema.DateTimeFormat });
                            }

                            bool isValueDBNull = distinctValue is DBNull;
                           
                            // Decides which axis-maximum column name is attached to the series
                            // when the chart mixes axes.
                            isSecondaryAxis = dimConfigValue.Where(k => k.Key == item.UniqueColumnName).First().Value.Equals("SecondaryAxis");                          
                            string filterText;
                            // A custom-legend lookup can return an empty string, and the fallback
                            // below then supplies the default key.
                            if (chartControl.WidgetType != ItemType.KPI && chartControl.Properties.ShowLegends && chartControl.Properties.IsCustomLegend)
                            {
                                filterText = SetCustomlegendForRowColumnAndCalcElements(chartControl, !isValueDBNull && distinctValue != null ? (!string.IsNullOrEmpty(Convert.ToString(distinctValue, CultureInfo.InvariantCulture)) ? distinctValue : "(Blanks)") : "(Null)", item, dataEngine);
                            }
                            else
                            {
                                // The default key is value, marker, "(aggregation caption)",
                                // marker, "_unique name". For the value East and column Sales it
                                // reads East, marker, "(" + A + caption + ")", marker, "_" +
                                // Sales's unique name, where A is GetAggregationText's result.
                                filterText = (!isValueDBNull && distinctValue != null ? (!string.IsNullOrEmpty(Convert.ToString(distinctValue, CultureInfo.InvariantCulture)) ? distinctValue : "(Blanks)") : "(Null)") + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + item.UniqueColumnName;
                            }

                            string columnCustomName = filterText;

                            // Both a DBNull and a null value are recorded in the legends as
                            // "(Null)".
                            object filterItemValue = isValueDBNull || distinctValue == null ? "(Null)" : distinctValue;

                            columnCustomName = string.IsNullOrEmpty(columnCustomName) ? filterItemValue + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + ")" + DashboardConstants.UniqueStringMarker : columnCustomName;

                            string columnCustomNameInEditorDialog = filterItemValue + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + ")";

                            // Legend identity uses the unique column name rather than the caption,
                            // so two columns with the same caption still get separate legend
                            // entries.
                            var uniqueName = filterItemValue + DashboardConstants.UniqueStringMarker + "(" + item.UniqueColumnName + ")";

                            // Adds the legend only once per value and column. Double quotes are
                            // swapped for single quotes in the stored names.
                            if (!chartControl.Properties.CustomLegends.Any(k => k.Name == uniqueName))
                            {
                                chartControl.Properties.CustomLegends.Add(
                                    new CustomLegend()
                                    {
                                        Name = uniqueName.Replace('"', '\''),
                                        DisplayName =
                                            columnCustomNameInEditorDialog,
                                        CustomName = filterItemValue.ToString().Replace('"', '\''),
                                        IsEdited = true
                                    });
                            }
                            // Code to handle default legend name. 
                            // If it does not exist in seriescustomlegends then add it. 
                            if (!chartControl.Properties.SeriesCustomLegends.Any(k => k.Name == filterItemValue.ToString()))
                            {
                                // Keeps one editable series legend per distinct value, starting
                                // with the value itself as its display and custom name.
                                chartControl.Properties.SeriesCustomLegends.Add(
                                    new CustomLegend()
                                    {
                                        Name = filterItemValue.ToString(),
                                        DisplayName = filterItemValue.ToString(),
                                        CustomName = filterItemValue.ToString(),
                                        IsEdited = false
                                    });
                            }

                            //// Rounding the first points manually to fix the issue. "Render" event won't be called for the the first point in chart. 

                            bool areDefaultPointsNeeded = count == 0 && item.UniqueColumnName == currentReport.ColumnElements[0].UniqueColumnName && distinctValues.Count() > chartSeriesTable.Rows.Count && chartControl.Properties.SortType == "None";
                            // Placeholders are needed only for the first calculated value's series
                            // on the first column element, when that series has fewer rows than
                            // there are distinct arguments and no sort is set.
                            IEnumerable<object> chartDefaultPoints = null;

                            if (areDefaultPointsNeeded)
                            {
                                // One hidden zero point is made per distinct argument and placed
                                // before the real points, so this first series carries every
                                // argument, including ones missing from its filtered rows.
                                chartDefaultPoints = GetDefaultPoints(distinctValues, item);
                            }

                            // Dictionary.Add throws when two series produce the same key.
                            // MaxValueCol is included only when the chart has series on both the
                            // primary and the secondary axis.
                            dictionary.Add(columnCustomName, ((!this.DashboardDataProcessor.IsAllSecondary && !this.DashboardDataProcessor.IsAllPrimary) ? this.DashboardDataProcessor.Serializer.Serialize(new
                            {
                                MaxValueCol = isSecondaryAxis ? this.DashboardDataProcessor.SecondaryAxisMaximumValueColumnName : this.DashboardDataProcessor.PrimaryAxisMaximumValueColumnName,
                                id = chartDefaultPoints != null ?  chartDefaultPoints.Concat(this.DashboardDataProcessor.GetChartRowColumnValuesData(chartSeriesTable, sum, columnNames, item, schema, distinctValue, dataEngine)) : this.DashboardDataProcessor.GetChartRowColumnValuesData(chartSeriesTable, sum, columnNames, item, schema, distinctValue, dataEngine)
                            }) : this.DashboardDataProcessor.Serializer.Serialize(new
                            {
                                id = chartDefaultPoints != null ? chartDefaultPoints.Concat(this.DashboardDataProcessor.GetChartRowColumnValuesData(chartSeriesTable, sum, columnNames, item, schema, distinctValue, dataEngine)) : this.DashboardDataProcessor.GetChartRowColumnValuesData(chartSeriesTable, sum, columnNames, item, schema, distinctValue, dataEngine)
                            })));
                            innerCount++;
                        }

                        // Counts calculated values, so placeholder points are never made after the
                        // first value.
                        count++;
                    }
                }
                else
                {
                    ////For Accumulated series ex: Pie,Funnel like charts
                    var valuesFromCalculatedColumn = GetDistinctValuesForSorting(dataEngine, ref resultTable, currentReport, column, calcColumn);
                    // Makes one series per column element and calculated value, with the rows of
                    // that value as its points.
                    foreach (var reportElement in currentReport.ColumnElements)
                    {
                        for (int valueCount = 0; valueCount < valuesFromCalculatedColumn.Count; valueCount++)
                        {
                            ////Getting only top 200 records.
                            if (valueCount > 200)
                            {
                                break;
                            }
                            // The row filter is built the same way as in the cartesian branch.
                            resultTable.DefaultView.RowFilter = valuesFromCalculatedColumn[valueCount] == null ? "[" + calcColumn.Replace("]", "\\]") + "]Is Null" : "[" + calcColumn.Replace("]", "\\]") + "] = '" + (!string.IsNullOrEmpty(Convert.ToString(valuesFromCalculatedColumn[valueCount], CultureInfo.InvariantCulture)) ? Convert.ToString(valuesFromCalculatedColumn[valueCount], CultureInfo.InvariantCulture).Replace("'", "''") : valuesFromCalculatedColumn[valueCount]) + "'";
                            rowTable.Merge(resultTable.DefaultView.ToTable());
                            // Sorts by the chart's chosen measure when Asc or Desc is set; any
                            // other sort type keeps the filtered order.
                            switch (chartControl.Properties.SortType)
                            {
                                case "Asc":
                                    resultTable.DefaultView.Sort = "[" + chartControl.Properties.SortedMeasure.UniqueColumnName + "] Asc";
                                    chartSeriesTable = resultTable.DefaultView.ToTable();
                                    break;
                                case "Desc":
                                    resultTable.DefaultView.Sort = "[" + chartControl.Properties.SortedMeasure.UniqueColumnName + "] Desc";
                                    chartSeriesTable = resultTable.DefaultView.ToTable();
                                    break;
                                default:
                                    chartSeriesTable = resultTable.DefaultView.ToTable();
                                    break;
                            }

                            columnNames.Clear();
                            // The argument is again the first row element, and the value column is
                            // the current column element.
                            columnNames.Add(new FormatSettings() { ColumnName = currentReport.RowElements[0].UniqueColumnName, FormatProp = currentReport.RowElements[0].FormatProperties, FormatType = currentReport.RowElements[0].Format, DataType = currentReport.RowElements[0].DataType, ColumnType = currentReport.RowElements[0].ColumnType, DateFormat = currentReport.RowElements[0].DateTimeFormat });
                            columnNames.Add(new FormatSettings() { ColumnName = reportElement.UniqueColumnName, FormatType = reportElement.Format, FormatProp = reportElement.FormatProperties, ColumnType = reportElement.ColumnType, DataType = reportElement.DataType, DateFormat = reportElement.DateTimeFormat });
                            // Keys use "(Null)" for a null value and "(Blanks)" for an empty
                            // string, then follow the same marker pattern as the cartesian series.
                            dictionary.Add(((valuesFromCalculatedColumn[valueCount] == null) ? "(Null)" : ((valuesFromCalculatedColumn[valueCount] == null || valuesFromCalculatedColumn[valueCount].ToString() == string.Empty) ? "(Blanks)" : valuesFromCalculatedColumn[valueCount]).ToString())
                            + DashboardConstants.UniqueStringMarker + "("
                            + DashboardDataProcessor.GetAggregationText(reportElement, dataEngine.ConnectionType) + reportElement.Caption + ")" + DashboardConstants.UniqueStringMarker
                            + "_" + reportElement.UniqueColumnName, this.DashboardDataProcessor.Serializer.Serialize(
                                   new
                                   {
                                       id = this.DashboardDataProcessor.GetChartSeriesData(chartSeriesTable, columnNames,
                                                 reportElement, chartControl.Properties.ChartType, chartControl.Properties.ChartDataLabel, dataEngine)
                                   }));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To set the chart series for column elements and measure elements.
        /// </summary>
        /// <param name="dataEngine">DataEngine object.</param>
        /// <param name="resultTable">check result table.</param>
        /// <param name="dictionary">Dictionary value.</param>
        /// <param name="chartControl">ChartControl object.</param>
        /// <param name="schema">SchemaInfo List value.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public void SetChartSeriesFromColumnsCalculatedElements(RelationalEngine dataEngine, DataTable resultTable, Dictionary<string, object> dictionary, ChartItem chartControl, List<SchemaInfo> schema)
        {
            // With no row elements, the arguments come either from the column names (accumulation
            // charts) or from the empty DummyX column (other charts).
            var currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            List<SchemaInfo> chartElements = currentReport.ColumnElements.FindAll(i => i.AxisType == AxisType.Column || i.AxisType == AxisType.PlotAxis);
            List<SchemaInfo> measureElements = currentReport.ColumnElements.FindAll(i => i.AxisType == AxisType.Measure);
            Dictionary<string, object> sum = new Dictionary<string, object>();

            // For pie-like charts, only the first calculation is used. Each result row is
            // unpivoted into one row per column element.
            if (DashboardDataProcessor.IsAccumulationChart(chartControl.Properties.ChartType))
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("Argument", typeof(string)));
                dt.Columns.Add(new DataColumn("Values", typeof(double)));
                string calcColumn = currentReport.Calculations[0].UniqueColumnName;
                dt.Columns.Add(new DataColumn(calcColumn, typeof(string)));
                // Lists the unique names of every column element, in report order; these become
                // the Argument texts.
                string[] rowArray = new string[currentReport.ColumnElements.Count];
                for (int item = 0; item < currentReport.ColumnElements.Count; item++)
                {
                    rowArray[item] = currentReport.ColumnElements[item].UniqueColumnName;
                }
                // For a row with Sales 10, Profit 3 and Region East, where Region is the
                // calculation, the new table gets (Sales, 10, East) and (Profit, 3, East).
                foreach (DataRow dr in resultTable.Rows)
                {
                    foreach (string s in rowArray)
                    {
                        List<string> list = new List<string>();
                        list.Add(s);
                        list.Add(dr[s].ToString());
                        list.Add(dr[calcColumn].ToString());
                        DataRow row = dt.NewRow();
                        // Every cell is assigned as a string, and the typed Values column converts
                        // its text to double when the row is set.
                        row.ItemArray = list.ToArray();                        
                        dt.Rows.Add(row);
                    }
                }

                dt.Locale = CultureInfo.InvariantCulture;
                resultTable = dt;
                List<FormatSettings> formatSettings = new List<FormatSettings>();
                // The format list describes the new table: a string argument, a double value shown
                // with two decimals, and the calculated column with its own type and format.
                formatSettings.Add(new FormatSettings() { ColumnName = "Argument", FormatProp = null, FormatType = 0, DataType = "string", ColumnType = FieldType.Dimension, DateFormat = 0 });
                formatSettings.Add(new FormatSettings() { ColumnName = "Values", FormatProp = new MeasureFormat() { DecimalPoints = 2, Unit = 0 }, FormatType = 0, ColumnType = FieldType.Measure, DataType = "double", DateFormat = 0 });
                formatSettings.Add(new FormatSettings() { ColumnName = calcColumn, FormatProp = null, FormatType = 0, DataType = currentReport.Calculations[0].DataType, ColumnType = currentReport.Calculations[0].ColumnType, DateFormat = currentReport.Calculations[0].DateTimeFormat });
                List<object> distinctValues = DashboardDataProcessor.GetDistinctValuesForBasicChart(resultTable, calcColumn);

                // Makes one series per distinct calculated value; the loop ends once the index
                // passes 200.
                for (int j = 0; j < distinctValues.Count; j++)
                {
                    if (j > 200)
                    {
                        break;
                    }
                    // Filters the unpivoted table, so each series holds one point per column
                    // element for that calculated value.
                    resultTable.DefaultView.RowFilter = distinctValues[j] == null ? "[" + calcColumn.Replace("]", "\\]") + "]Is Null" : "[" + calcColumn.Replace("]", "\\]") + "] = '" + (!string.IsNullOrEmpty(distinctValues[j].ToString()) ? distinctValues[j].ToString().Replace("'", "''") : distinctValues[j]) + "'";
                    dictionary.Add(distinctValues[j] is DBNull || distinctValues[j] == null ? "(Null)" : (string.IsNullOrEmpty(distinctValues[j].ToString()) ? "(Blanks)" : distinctValues[j].ToString()), this.DashboardDataProcessor.Serializer.Serialize(
                      new
                      {
                          id = this.DashboardDataProcessor.GetProportionChartSeriesData(resultTable.DefaultView.ToTable(), formatSettings, schema, chartControl.Properties.ChartType, chartControl.Properties.ChartDataLabel, dataEngine)
                      }));
                }
            }
            else
            {
                List<FormatSettings> columnNames = new List<FormatSettings>();
                bool isSecondaryAxis = false;
                var dimConfigValue = new Dictionary<string, string>();
                // As in the other builders, every chart element must have an axis entry here, or
                // the First call below throws.
                dimConfigValue = DashboardDataProcessor.GetPlotAxisColumnsDetails(chartControl, currentReport);

                //// Plot Axis for Calculated Elements
                if (chartControl.WidgetType == ItemType.Pie || chartControl.WidgetType == ItemType.Funnel)
                {
                    this.DashboardDataProcessor.PlotAxisFromCalculationElements(chartControl, resultTable, dataEngine);
                }

                // Unlike the argument-keyed totals above, these are keyed by column unique name,
                // since there is no row dimension; each total sums the absolute values of its
                // column.
                if (chartControl.Properties.ChartType == "StackingColumn100" || chartControl.Properties.ChartType == "StackingBar100" || chartControl.Properties.ChartType == "StackingArea100")
                {
                    foreach (SchemaInfo item in currentReport.ColumnElements)
                    {
                        double sum1 = 0;
                        foreach (var d in resultTable.AsEnumerable().Select(i => i[item.UniqueColumnName] is DBNull || i[item.UniqueColumnName] == null ? 0.0 : Convert.ToDouble(i[item.UniqueColumnName], CultureInfo.InvariantCulture)).ToList())
                        {
                            sum1 = sum1 + Math.Abs(d);
                        }

                        // A column whose values are all zero or null gets a total of 1 instead of
                        // 0.
                        if (sum1 == 0)
                        {
                            sum1 = 1;
                        }

                        sum.Add(item.UniqueColumnName, sum1);
                    }
                }

                foreach (var column in currentReport.Calculations)
                {
                    string calcColumn = column.UniqueColumnName;
                    // Each distinct value of this calculation becomes one group of series, one per
                    // chart element.
                    List<Object> distinctValues = DashboardDataProcessor.GetDistinctValuesForBasicChart(resultTable, calcColumn);
                    foreach (var distVal in distinctValues)
                    {
                        // Filters the result rows to this calculated value; null matches with Is
                        // Null, and brackets and quotes are escaped.
                        resultTable.DefaultView.RowFilter = distVal == null ? "[" + calcColumn.Replace("]", "\\]") + "]Is Null" : "[" + calcColumn.Replace("]", "\\]") + "] = '" + (!string.IsNullOrEmpty(Convert.ToString(distVal, CultureInfo.InvariantCulture)) ? Convert.ToString(distVal, CultureInfo.InvariantCulture).Replace("'", "''") : distVal) + "'";
                        int innerCount = 0;
                        foreach (var item in chartElements)
                        {
                            columnNames.Clear();

                            // DummyX stands in for the argument column, because there is no row
                            // element to supply one.
                            columnNames.Add(new FormatSettings() { ColumnName = "DummyX", FormatProp = null, FormatType = 0, DataType = "string", ColumnType = FieldType.Dimension, DateFormat = 0 });
                            columnNames.Add(new FormatSettings() { ColumnName = item.UniqueColumnName, FormatType = item.Format, FormatProp = item.FormatProperties, ColumnType = item.ColumnType, DataType = item.DataType, DateFormat = item.DateTimeFormat });
                            SchemaInfo schemaInfo = innerCount < measureElements.Count ? measureElements[innerCount] : null;
                            if (schemaInfo != null)
                            {
                                columnNames.Add(new FormatSettings() { ColumnName = schemaInfo.UniqueColumnName, FormatType = schemaInfo.Format, FormatProp = schemaInfo.FormatProperties, ColumnType = schemaInfo.ColumnType, DataType = schemaInfo.DataType, DateFormat = schemaInfo.DateTimeFormat });
                            }

                            // ToTable(true, ...) keeps only distinct combinations of this element
                            // and its paired measure, so repeated value pairs become a single
                            // point.
                            DataTable dataTable = schemaInfo == null ? resultTable.DefaultView.ToTable(true, item.UniqueColumnName) : resultTable.DefaultView.ToTable(true, item.UniqueColumnName, schemaInfo.UniqueColumnName);

                            // Added after the distinct step and left empty, so every point has the
                            // same blank argument.
                            dataTable.Columns.Add("DummyX", typeof(string));
                            bool isValueDBNull = distVal is DBNull;
                      
                            isSecondaryAxis = dimConfigValue.Where(k => k.Key == item.UniqueColumnName).First().Value.Equals("SecondaryAxis");
                            string filterText;
                            // As above, a custom legend that yields an empty string falls back to
                            // a key built from the value, aggregation and caption.
                            if (chartControl.Properties.ShowLegends && chartControl.Properties.IsCustomLegend)
                            {
                                filterText = SetCustomlegendForRowColumnAndCalcElements(chartControl, !isValueDBNull && distVal != null ? (!string.IsNullOrEmpty(Convert.ToString(distVal, CultureInfo.InvariantCulture)) ? distVal : "(Blanks)") : "(Null)", item, dataEngine);
                            }
                            else
                            {
                                filterText = (!isValueDBNull && distVal != null ? (!string.IsNullOrEmpty(Convert.ToString(distVal, CultureInfo.InvariantCulture)) ? distVal : "(Blanks)") : "(Null)") + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + item.UniqueColumnName;
                            }

                            string columnCustomName = filterText;
                            columnCustomName = string.IsNullOrEmpty(columnCustomName) ? distVal + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + ")" : columnCustomName;
                            string columnCustomNameForDialog = distVal + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + ")";
                            // Uses the raw value, and an empty one where the value is null, while
                            // the CustomName stored below uses "(Null)".
                            var uniqueName = distVal + DashboardConstants.UniqueStringMarker + "(" + item.UniqueColumnName + ")";

                            var filterItemValue = isValueDBNull || distVal == null ? "(Null)" : distVal;
                            if (!chartControl.Properties.CustomLegends.Any(k => k.Name == uniqueName))
                            {
                                chartControl.Properties.CustomLegends.Add(
                                    new CustomLegend()
                                    {
                                        Name = uniqueName.Replace('"', '\''),
                                        DisplayName = columnCustomNameForDialog,
                                        CustomName = filterItemValue.ToString().Replace('"', '\''),
                                        IsEdited = true
                                    });
                            }
                            // Code to handle default legend name. 
                            // If it does not exist in seriescustomlegends then add it. 
                            if (!chartControl.Properties.SeriesCustomLegends.Any(k => k.Name == filterItemValue.ToString()))
                            {
                                chartControl.Properties.SeriesCustomLegends.Add(
                                    new CustomLegend()
                                    {
                                        Name = filterItemValue.ToString(),
                                        DisplayName = filterItemValue.ToString(),
                                        CustomName = filterItemValue.ToString(),
                                        IsEdited = false
                                    });
                            }


                            // Adds one serialized series per key; MaxValueCol is included only
                            // when the chart mixes primary and secondary axes.
                            dictionary.Add(columnCustomName, ((!this.DashboardDataProcessor.IsAllSecondary && !this.DashboardDataProcessor.IsAllPrimary) ? this.DashboardDataProcessor.Serializer.Serialize(new
                            {
                                MaxValueCol = isSecondaryAxis ? this.DashboardDataProcessor.SecondaryAxisMaximumValueColumnName : this.DashboardDataProcessor.PrimaryAxisMaximumValueColumnName,
                                id = this.DashboardDataProcessor.GetChartRowColumnData(dataTable, sum, columnNames, item, schemaInfo, distVal, dataEngine)
                            }) : this.DashboardDataProcessor.Serializer.Serialize(new
                            {
                                id = this.DashboardDataProcessor.GetChartRowColumnData(dataTable, sum, columnNames, item, schemaInfo, distVal, dataEngine)
                            })));
                            innerCount++;
                        }

                    }
                }
            }
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        ///Checking Clearing the report calculated elements if we have the calculation item without the row element. 
        /// </summary>
        /// <param name="dashboardPackage">To get the dashboard package for the chart widget</param>
        /// <param name="chartControl">To get the chart control object</param>
        /// <returns>Returns the dashboard Package</returns>
        private static DashboardsPackage SetRelationalReportForInitialChart(DashboardsPackage dashboardPackage, ChartItem chartControl)
        {
            // Changes the report found in the package directly, and that package is returned as
            // the result.
            var currentReport = dashboardPackage.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            // Only a report with both rows and columns is trimmed; one with only rows or only
            // columns keeps all its elements.
            if (currentReport.ColumnElements.Count > 0 && currentReport.RowElements.Count > 0)
            {
                // Keeps the top-level row element, so the first query groups by the first drill
                // level only.
                var selectedRowElement = currentReport.RowElements[0];
                currentReport.RowElements.Clear();
                currentReport.RowElements.Add(selectedRowElement);
            }

            return dashboardPackage;
        }
        /// <summary>
        /// To fill the filter informations while drilling the data.
        /// </summary>
        /// <param name="drilledData">To add the column values with selected filter values.</param>
        /// <param name="currentReport">To get the current report object.</param>
        /// <param name="filterColumns">To get the filter columns of the chart.</param>
        private static void FillFilterInformationForDrilledData(dynamic drilledData, RelationalReport currentReport,
                                                         List<FilterColumn> filterColumns)
        {           
            // Drilled value i filters row element i, so the values must be listed from the top
            // level downward.
            for (int count = 0; count <= drilledData.Length - 1; count++)
            {
                var filterColumn = new FilterColumn();
                List<string> values = new List<string>();
                // Each filter has exactly one value, the clicked value converted to text.
                values.Add(Convert.ToString(drilledData[count]));
                // ColumnInfo holds the report's own element, so the DataType change below stays on
                // that element.
                filterColumn.ColumnInfo = currentReport.RowElements[count];
                if (filterColumn.ColumnInfo.DataType == "date" || filterColumn.ColumnInfo.DataType == "DateTime")
                {
                    // Both "date" and "DateTime" are filtered as "DateTime" date filters that use
                    // the column's display format.
                    filterColumn.ColumnInfo.DataType = "DateTime";
                    filterColumn.DateFilterInfo = new DateFilter();
                    filterColumn.DateFilterInfo.Action = 0;
                    filterColumn.DateFilterInfo.DateFormat = filterColumn.ColumnInfo.DateTimeFormat;
                    filterColumn.DateFilterInfo.DateFilterList.Clear();
                    // A "(Null)" value is left out of the date list; it is handled by HasNull
                    // below.
                    filterColumn.DateFilterInfo.DateFilterList.AddRange(values.Where(value => (value != "(Null)")).ToList());
                }
                else
                {
                    filterColumn.DimensionFilterInfo = new DimensionFilter();
                    // Dimension filters use an In condition on the single value; "(Null)" and
                    // "(Blanks)" stay in the list as text.
                    filterColumn.DimensionFilterInfo.Conditions = TextFilterOption.In;
                    filterColumn.DimensionFilterInfo.Text.Clear();
                    filterColumn.DimensionFilterInfo.Text.AddRange(values);
                }

                // The placeholder texts become flags: "(Null)" sets HasNull, "(Blanks)" sets
                // HasEmpty, and both turn off select-all for the column.
                if (Convert.ToString(drilledData[count]) == "(Null)")
                {
                    filterColumn.HasNull = true;
                    filterColumn.ColumnInfo.IsSelectAllForAllowFilter = false;
                }
                else if (Convert.ToString(drilledData[count]) == "(Blanks)")
                {
                    filterColumn.HasEmpty = true;
                    filterColumn.ColumnInfo.IsSelectAllForAllowFilter = false;
                }

                filterColumns.Add(filterColumn);
            }
        }

        /// <summary>
        /// To set the chart series for CustomComparisonTypes elements.
        /// </summary>
        /// <param name="chartControl">ChartControl object.</param>
        /// <returns>Returns the custom chart points.</returns>
        private static List<object> SetChartSeriesCustomIfAny(ChartItem chartControl)
        {
            List<object> chartPointsCustom = new List<object>();
            // Basic chart types, and charts without comparison types, return an empty list.
            if (!chartControl.Properties.IsBasicChartType && chartControl.Properties.CustomComparisonTypes != null)
            {
                // With custom legends shown, each comparison type is matched to a legend by Name
                // against the comparison Key. The target is the legend's CustomName, or its Name
                // when CustomName is empty.
                if (chartControl.Properties.IsCustomLegend && chartControl.Properties.ShowLegends)
                {
                    for (int count = 0; count < chartControl.Properties.CustomComparisonTypes.Count; count++)
                    {
                        foreach (CustomLegend temLegend in chartControl.Properties.CustomLegends)
                        {
                            if (temLegend.Name == chartControl.Properties.CustomComparisonTypes[count].Key)
                            {
                                if (string.IsNullOrEmpty(temLegend.CustomName))
                                {
                                    chartPointsCustom.Add(new
                                    {
                                        IsTargetChart = chartControl.Properties.CustomComparisonTypes[count].ChartType,
                                        Target = temLegend.Name
                                    });
                                }
                                else
                                {
                                    chartPointsCustom.Add(new
                                    {
                                        IsTargetChart = chartControl.Properties.CustomComparisonTypes[count].ChartType,
                                        Target = temLegend.CustomName
                                    });
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int count = 0; count < chartControl.Properties.CustomComparisonTypes.Count; count++)
                    {
                        // Without custom legends, the comparison Key itself is the target series
                        // name.
                        chartPointsCustom.Add(new
                        {
                            IsTargetChart = chartControl.Properties.CustomComparisonTypes[count].ChartType,
                            Target = chartControl.Properties.CustomComparisonTypes[count].Key
                        });
                    }
                }
            }

            return chartPointsCustom;
        }

        private static IEnumerable<dynamic> GetDefaultPoints(IEnumerable<string> distinctValuesForColumn, SchemaInfo column)
        {
            // Builds a one-character string holding the \x7F character, which is removed from each
            // argument before it is used as a placeholder label.
            string delete = string.Empty + '\x7F';
            // Each placeholder has value 0, empty text fields and vis = false. The sequence is
            // lazy, so it is rebuilt every time it is enumerated.
            return
                distinctValuesForColumn.Select(
                    i =>
                    new
                    {
                        i = i.Replace(delete, string.Empty),
                        v = 0,
                        c = string.Empty,
                        y = 0,
                        px = string.Empty,
                        col = column.UniqueColumnName,
                        vis = false,
                    });
        }

        /// <summary>
        /// drillLevel chooses the row element, where 0 is the top level. Nulls become "(Null)", and
        /// other values are compared as invariant-culture text.
        /// </summary>
        private static IEnumerable<string> GetDistinctValuesForColumn(RelationalReport report, DataTable resultTable, int drillLevel)
        {
            string nullString = "(Null)";

            string argument = report.RowElements[drillLevel].UniqueColumnName;
            // Returned lazily, so each Count() call by a caller enumerates the table again.
            return resultTable.AsEnumerable().
                Select(i => i[argument] is DBNull || i[argument] == null ? nullString : Convert.ToString(i[argument], CultureInfo.InvariantCulture))
                .Distinct();
        }

        /// <summary>
        /// Gets the custom legend name for the row, column and calculated elements.
        /// </summary>
        /// <param name="chartControl">ChartControl object.</param>
        /// <param name="filterItem">The value of the calculated element.</param>
        /// <param name="column">The column element of the series.</param>
        /// <param name="dataEngine">DataEngine object.</param>
        /// <returns>Returns the legend name.</returns>
        private static string SetCustomlegendForRowColumnAndCalcElements(ChartItem chartControl, object filterItem, SchemaInfo column, RelationalEngine dataEngine)
        {
            string legendName = string.Empty;
            // Returns an empty string unless custom legends are both enabled and shown; callers
            // then build the default key.
            if (chartControl.Properties.IsCustomLegend && chartControl.Properties.ShowLegends)
            {
                foreach (CustomLegend legend in chartControl.Properties.CustomLegends)
                {
                    // The three names do not depend on the loop variable; they are compared with
                    // each stored legend in turn.
                    string displayName = filterItem + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + ")";
                    string columnSuffix = DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName;
                    string uniqueName = filterItem + DashboardConstants.UniqueStringMarker + "(" + column.UniqueColumnName + ")";
                    // A legend stored under the caption-based name, with no DisplayName, is moved
                    // to the unique-column-name form and keeps the old name as its display text.
                    if (legend.Name == displayName && legend.DisplayName == null)
                    {
                        legend.DisplayName = legend.Name;
                        legend.Name = uniqueName;
                    }

                    // With grouped custom legends, every pass sets the same caption-based key, so
                    // the result does not depend on the stored legends.
                    if (chartControl.Properties.IsGroupCustomLegend)
                    {
                        legendName = displayName + columnSuffix;
                    }
                    else if (legend.Name == uniqueName)
                    {
                        // A matching legend gives its CustomName, or the caption-based name when
                        // CustomName is empty, followed by the column suffix, the marker and the
                        // legend's Name. When several legends match, the last one wins.
                        if (string.IsNullOrEmpty(legend.CustomName))
                        {
                            legendName = displayName + columnSuffix + DashboardConstants.UniqueStringMarker + legend.Name;
                        }
                        else
                        {
                            legendName = legend.CustomName + columnSuffix + DashboardConstants.UniqueStringMarker + legend.Name;
                        }
                    }
                }
            }

            return legendName;
        }

        /// <summary>
        /// Gets the distinct values of the calculated element in sorted order.
        /// </summary>
        /// <param name="dataEngine">DataEngine object.</param>
        /// <param name="resultTable">The result table, replaced by its sorted copy.</param>
        /// <param name="currentReport">The current report.</param>
        /// <param name="calcColumn">The calculated element.</param>
        /// <param name="calcColumnName">The unique name of the calculated element.</param>
        /// <returns>Returns the distinct values.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Reviewed")]
        private List<object> GetDistinctValuesForSorting(RelationalEngine dataEngine, ref DataTable resultTable, RelationalReport currentReport, SchemaInfo calcColumn, string calcColumnName)
        {
            // Sets the impersonated user for this data source from the mapping before the query
            // below, or clears it to null when the source has no mapping.
            if (dataEngine.PublishSettings.CredentialRetrievalType == CredentialRetrievalType.Impersonation)
            {
                dataEngine.PublishSettings.ImpersonateUserName = ImpersonationMapping.ContainsKey(dataEngine.DataSourceName) ? ImpersonationMapping[dataEngine.DataSourceName] : null;
            }

            // The data type of the first calculation decides how sorting is done, even when a
            // later calculation is being processed.
            if (currentReport.Calculations[0].DataType != "DateTime" && currentReport.Calculations[0].DataType != "datetimeoffset")
            {
                DataTable sortedTable = resultTable.Copy();
                // Uses the direction of the calculation passed in. Anything other than Descending
                // sorts ascending.
                sortedTable.DefaultView.Sort = calcColumn.SortDirection == SortDirection.Descending ? "[" + calcColumnName + "] DESC" : "[" + calcColumnName + "] ASC";
                // ToTable(true) drops duplicate rows, and the sorted, distinct table replaces the
                // caller's table through the ref parameter.
                sortedTable = sortedTable.DefaultView.ToTable(true);
                resultTable = sortedTable;
            }

            List<object> distinctValuesProportion = DashboardDataProcessor.GetDistinctValuesForBasicChart(resultTable, calcColumnName);
            // Date calculations are ordered by a separate query that fetches only that column from
            // the data source.
            if (currentReport.Calculations[0].DataType == "DateTime" || currentReport.Calculations[0].DataType == "datetimeoffset")
            {
                List<SchemaInfo> calculationSchema = new List<SchemaInfo>() { currentReport.Calculations[0].Clone() as SchemaInfo };
                // Keeps fetched values that appear in the current distinct list. If the current
                // list holds a null, every fetched value is kept, because a null makes the Any
                // test true.
                List<object> sortedValues = DashboardDataProcessor.GetDistinctValuesForBasicChart(dataEngine.GetDataFromMainSource(currentReport, calculationSchema), calcColumnName)
                    .Where(item => distinctValuesProportion.Any(value => value == null || value.Equals(item))).ToList();
                distinctValuesProportion = sortedValues;
            }

            return distinctValuesProportion;
        }

        /// <summary>
        /// Adds the absolute sum of the column elements for each distinct argument value, used by the 100% stacking charts.
        /// </summary>
        /// <param name="sourceTable">The table that holds the data.</param>
        /// <param name="columnName">The argument column name.</param>
        /// <param name="report">The current report.</param>
        /// <param name="sum">The dictionary to fill.</param>
        private static void AddStackingPercentageSums(DataTable sourceTable, string columnName, RelationalReport report, Dictionary<string, object> sum)
        {
            // Works on a copy, so the row filter set on it does not change the caller's table.
            DataTable tableNew = sourceTable.Copy();
            string escapedColumn = columnName.Replace("]", "\\]");
            // Groups rows by the argument column, with nulls grouped as "(Null)", and sums
            // absolute values across every column element for each group.
            foreach (string value in tableNew.AsEnumerable().Select(i => i[columnName] is DBNull || i[columnName] == null ? "(Null)" : Convert.ToString(i[columnName], CultureInfo.InvariantCulture)).Distinct())
            {
                // Quotes in the value are doubled and closing brackets in the column name are
                // escaped, as in the inline version inside SetChartSeriesWhenAllElementsExists.
                tableNew.DefaultView.RowFilter = value != "(Null)" ? "[" + escapedColumn + "] = '" + value.Replace("'", "''") + "'" : "[" + escapedColumn + "] is Null";
                DataTable dataTable = tableNew.DefaultView.ToTable();
                dataTable.Columns.Remove(columnName);
                double total = 0;
                foreach (SchemaInfo element in report.ColumnElements)
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        object cellValue = row[element.UniqueColumnName];
                        total = total + (cellValue != System.DBNull.Value && cellValue != null ? Math.Abs(Convert.ToDouble(cellValue, CultureInfo.InvariantCulture)) : 0);
                    }
                }

                // An all-zero or all-null group gets a total of 1. For the cells 4, -6 and null,
                // the stored total is 10.
                if (total == 0)
                {
                    total = 1;
                }

                sum.Add(value, total);
            }
        }

        /// <summary>
        /// Sets the series points of the drilled chart.
        /// </summary>
        /// <param name="data">The drilled values.</param>
        /// <param name="drilledDict">Dictionary that receives the series.</param>
        /// <param name="innerDrillTable">The drilled data.</param>
        /// <param name="columnNames">The format settings of the drilled columns.</param>
        /// <param name="chartControl">ChartControl object.</param>
        /// <param name="dataEngine">DataEngine object.</param>
        /// <returns>Returns the legend names.</returns>
        private List<string> GetInnerDrillSeriesPoints(dynamic data, Dictionary<string, object> drilledDict, DataTable innerDrillTable, List<FormatSettings> columnNames, ChartItem chartControl, RelationalEngine dataEngine)
        {
            List<string> legends = new List<string>();
            Dictionary<string, object> sum = new Dictionary<string, object>();
            var currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            // The number of clicked values is the level being drawn. After one click,
            // RowElements[1] supplies the arguments.
            int drillLevel = data.Length;
            List<SchemaInfo> rowElements = new List<SchemaInfo>();
            rowElements.Add(currentReport.RowElements[drillLevel]);
            bool isStackingPercentage = chartControl.Properties.ChartType == "StackingColumn100" || chartControl.Properties.ChartType == "StackingBar100" || chartControl.Properties.ChartType == "StackingArea100";
            // With calculations, each distinct calculated value gives one series per column
            // element. Without them, each column element is one series over the whole table.
            if (currentReport.Calculations.Count > 0)
            {
                DataTable rowTable = new DataTable();
                if (chartControl.WidgetType == ItemType.Pie)
                {
                    this.DashboardDataProcessor.PlotAxisFromCalculationElements(chartControl, innerDrillTable, dataEngine);
                }

                if (isStackingPercentage)
                {
                    // Totals are keyed by the next level's argument values, in the same way as at
                    // the top level.
                    AddStackingPercentageSums(innerDrillTable, rowElements[0].UniqueColumnName, currentReport, sum);
                }

                int seriesCount = 0;
                foreach (var calculation in currentReport.Calculations)
                {
                    string calcColumn = calculation.UniqueColumnName;
                    // Lists the distinct arguments at this level and decides whether placeholder
                    // points are needed.
                    var distinctValuesForColumn = GetDistinctValuesForColumn(currentReport, innerDrillTable, drillLevel);
                    List<object> distinctValues = DashboardDataProcessor.GetDistinctValuesForBasicChart(innerDrillTable, calcColumn);
                    // Ascending and Descending use default object ordering; any other direction
                    // keeps the order GetDistinctValuesForBasicChart returned.
                    switch (calculation.SortDirection)
                    {
                        case SortDirection.Ascending:
                            distinctValues = distinctValues.OrderBy(x => x).ToList();
                            break;
                        case SortDirection.Descending:
                            distinctValues = distinctValues.OrderByDescending(x => x).ToList();
                            break;
                    }

                    foreach (var distinctValue in distinctValues)
                    {
                        // Escapes the calculated column name through SsasUtility before it is
                        // placed in the row filter.
                        string escapedColumn = SsasUtility.AppendEscapeCharacter(calcColumn);
                        innerDrillTable.DefaultView.RowFilter = distinctValue == null ? "[" + escapedColumn + "]Is Null" : "[" + escapedColumn + "] = '" + (!string.IsNullOrEmpty(Convert.ToString(distinctValue, CultureInfo.InvariantCulture)) ? Convert.ToString(distinctValue, CultureInfo.InvariantCulture).Replace("'", "''") : distinctValue) + "'";
                        rowTable.Merge(innerDrillTable.DefaultView.ToTable());
                        rowTable.Locale = CultureInfo.InvariantCulture;
                        DataTable chartSeriesTable = innerDrillTable.DefaultView.ToTable();
                        IEnumerable<object> chartDefaultPoints = null;
                        chartSeriesTable.Locale = CultureInfo.InvariantCulture;
                        // count runs from 1, so columnNames[count] lines up with column element
                        // count-1, because columnNames[0] is the argument column.
                        for (int count = 1; count <= currentReport.ColumnElements.Count; count++)
                        {
                            SchemaInfo column = currentReport.ColumnElements[count - 1];
                            bool isValueDBNull = distinctValue is DBNull;
                            // Only the very first series of the call can create placeholders. The
                            // variable is reset only once per calculated value, so the other
                            // columns of that first value reuse the same placeholders.
                            if (seriesCount == 0 && distinctValuesForColumn.Count() > chartSeriesTable.Rows.Count && chartControl.Properties.SortType == "None")
                            {
                                chartDefaultPoints = GetDefaultPoints(distinctValuesForColumn, currentReport.ColumnElements[0]);
                            }

                            // seriesCount runs across all calculations and values, so the keys
                            // DrilledData1, DrilledData2 and so on never repeat within one call.
                            seriesCount++;
                            string legendName;
                            if (chartControl.Properties.ShowLegends && chartControl.Properties.IsCustomLegend)
                            {
                                legendName = SetCustomlegendForRowColumnAndCalcElements(chartControl, isValueDBNull || distinctValue == null ? "(Null)" : distinctValue, column, dataEngine);
                            }
                            else
                            {
                                legendName = (!isValueDBNull && distinctValue != null ? (!string.IsNullOrEmpty(distinctValue.ToString()) ? distinctValue : "(Blanks)") : "(Null)") + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName;
                            }

                            legends.Add(legendName);
                            // Each series gets the argument column and its own column element.
                            List<FormatSettings> seriesColumns = new List<FormatSettings>() { columnNames[0], columnNames[count] };
                            // MaxValueCol is written only when this series is the primary or
                            // secondary axis maximum column and the chart has series on both axes.
                            bool hasMaxValueColumn = (this.DashboardDataProcessor.SecondaryAxisMaximumValueColumnName.Equals(legendName) || this.DashboardDataProcessor.PrimaryAxisMaximumValueColumnName.Equals(legendName)) && !this.DashboardDataProcessor.IsAllSecondary && !this.DashboardDataProcessor.IsAllPrimary;
                            IEnumerable<object> seriesData = this.DashboardDataProcessor.GetDrilledChartData(chartSeriesTable, sum, seriesColumns, chartControl.Properties.ChartType, chartControl.Properties.ChartDataLabel, distinctValue, column, dataEngine);
                            IEnumerable<object> points = chartDefaultPoints != null ? chartDefaultPoints.Concat(seriesData) : seriesData;
                            drilledDict.Add("DrilledData" + seriesCount, hasMaxValueColumn ? this.DashboardDataProcessor.Serializer.Serialize(new
                            {
                                MaxValueCol = legendName,
                                id = points
                            }) : this.DashboardDataProcessor.Serializer.Serialize(new
                            {
                                id = points
                            }));
                        }
                    }
                }
            }
            else
            {
                if (isStackingPercentage)
                {
                    AddStackingPercentageSums(innerDrillTable, rowElements[0].UniqueColumnName, currentReport, sum);
                }

                if (chartControl.WidgetType == ItemType.Pie)
                {
                    this.DashboardDataProcessor.PlotAxisFromColumnRowElements(chartControl, innerDrillTable, dataEngine);
                }

                // Without calculations, columnNames holds the argument followed by the column
                // elements, so each later entry becomes one series, numbered from 1.
                for (int count = 1; count < columnNames.Count; count++)
                {
                    // Finds the element by unique name; the legend expression below reads its
                    // caption and unique name.
                    SchemaInfo column = currentReport.ColumnElements.FirstOrDefault(col => col.UniqueColumnName == columnNames[count].ColumnName);
                    legends.Add(chartControl.Properties.ShowLegends && chartControl.Properties.IsCustomLegend ? this.DashboardDataProcessor.CustomizeLegendForRowAndColumnElements(chartControl, column, dataEngine) : DashboardDataProcessor.GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName);
                    List<FormatSettings> seriesColumns = new List<FormatSettings>() { columnNames[0], columnNames[count] };
                    // One legend is added per iteration, so legends[count - 1] is the one just
                    // added.
                    string legendName = legends[count - 1];
                    bool hasMaxValueColumn = (this.DashboardDataProcessor.SecondaryAxisMaximumValueColumnName.Equals(legendName) || this.DashboardDataProcessor.PrimaryAxisMaximumValueColumnName.Equals(legendName)) && !this.DashboardDataProcessor.IsAllSecondary && !this.DashboardDataProcessor.IsAllPrimary;
                    // The whole table is used for every series, and no calculated value is passed.
                    IEnumerable<object> seriesData = this.DashboardDataProcessor.GetDrilledChartData(innerDrillTable, sum, seriesColumns, chartControl.Properties.ChartType, chartControl.Properties.ChartDataLabel, null, column, dataEngine);
                    drilledDict.Add("DrilledData" + count, hasMaxValueColumn ? this.DashboardDataProcessor.Serializer.Serialize(new
                    {
                        MaxValueCol = legendName,
                        id = seriesData
                    }) : this.DashboardDataProcessor.Serializer.Serialize(new
                    {
                        id = seriesData
                    }));
                }
            }

            return legends;
        }

        /// <summary>
        /// Sets the properties of the drilled chart.
        /// </summary>
        /// <param name="relationalReport">The report of the chart.</param>
        /// <param name="data">The drilled values.</param>
        /// <param name="drilledDict">Dictionary that receives the properties.</param>
        /// <param name="chartControl">ChartControl object.</param>
        /// <param name="legends">The legend names.</param>
        /// <param name="dataEngine">DataEngine object.</param>
        /// <param name="rowCount">The total record count.</param>
        private void GetInnerDrillChartProperties(RelationalReport relationalReport, dynamic data, Dictionary<string, object> drilledDict, DashboardItem chartControl, List<string> legends, RelationalEngine dataEngine, long rowCount)
        {
            // Adds properties only while more row levels remain below the drilled depth.
            if (relationalReport.RowElements.Count != data.Length)
            {
                ChartItem chartItem = chartControl as ChartItem;
                int drillLevel = data.Length;
                // Axis types and formats come from the row element at the new drill level.
                ChartPropertyModel axisProperties = DashboardDataProcessor.GetChartAxisProperties(relationalReport, drillLevel);
                drilledDict.Add("DrilledChartProp", this.DashboardDataProcessor.Serializer.Serialize(new
                {
                    Properties = chartItem.Properties,
                    XAxisTitle = relationalReport.RowElements[drillLevel].Caption,
                    DrillColumnCaption = relationalReport.RowElements[drillLevel].Caption,
                    Legends = legends,
                    YAxisTitle = !string.IsNullOrEmpty(chartItem.Properties.YCustomText) ? chartItem.Properties.YCustomText : (relationalReport.ColumnElements.Count > 1 ? "Values" : DashboardDataProcessor.GetAggregationText(relationalReport.ColumnElements[0], dataEngine.ConnectionType) + relationalReport.ColumnElements[0].Caption),
                    PercentageFormat = chartItem.Properties.PercentageFormat,
                    XType = axisProperties.XType,
                    YType = axisProperties.YType,
                    XFormat = axisProperties.XFormat,
                    YFormat = axisProperties.YFormat,
                    CalculationTitle = relationalReport.Calculations.Count > 0 ? relationalReport.Calculations[0].Caption : string.Empty,
                    AdornmentCustomText = chartItem.Properties.AdornmentCustomText,
                    ChartDataLabel = chartItem.Properties.ChartDataLabel,
                    ChartType = chartItem.Properties.ChartType,
                    IsRowColumnChart = relationalReport.RowElements.Count != 0 && relationalReport.ColumnElements.Count != 0 && relationalReport.Calculations.Count == 0,
                    IsRowColumnCalculationChart = relationalReport.RowElements.Count != 0 && relationalReport.ColumnElements.Count != 0 && relationalReport.Calculations.Count != 0,
                    IsDrilled = true,
                    SecondaryMaxValueCol = this.DashboardDataProcessor.SecondaryAxisMaximumValueColumnName,
                    PrimaryMaxValueCol = this.DashboardDataProcessor.PrimaryAxisMaximumValueColumnName,
                    IsAllSecondary = this.DashboardDataProcessor.IsAllSecondary,
                    IsAllPrimary = this.DashboardDataProcessor.IsAllPrimary,
                    TotalCount = rowCount,
                    SecondaryAxisTitle = !string.IsNullOrEmpty(chartItem.Properties.SecondaryYAxisCustomText) ? chartItem.Properties.SecondaryYAxisCustomText : this.DashboardDataProcessor.SecondaryAxisTitle,
                    PrimaryAxisTitle = !string.IsNullOrEmpty(chartItem.Properties.YCustomText) ? chartItem.Properties.YCustomText : this.DashboardDataProcessor.PrimaryAxisTitle,
                    IsMultiSeries = relationalReport.ColumnElements.Count > 1 || relationalReport.Calculations.Count > 0
                }));
            }
        }

        /// <summary>
        /// Gets the data of the drilled chart.
        /// </summary>
        /// <param name="data">The drilled values.</param>
        /// <param name="controlId">The report name of the chart.</param>
        /// <param name="columnNames">The format settings of the drilled columns.</param>
        /// <param name="dataEngine">DataEngine object.</param>
        /// <returns>Returns the drilled data.</returns>
        private DataTable GetInnerDrillChartTable(dynamic data, string controlId, out List<FormatSettings> columnNames, RelationalEngine dataEngine)
        {
            var currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(controlId);
            List<SchemaInfo> schemaInfo;
            // Data.Length must be less than the number of row elements, because
            // RowElements[drillLevel] is read as the next level.
            int drillLevel = data.Length;
            List<SchemaInfo> selectedElements = new List<SchemaInfo>();
            selectedElements.Add(currentReport.RowElements[drillLevel]);
            selectedElements.AddRange(currentReport.ColumnElements);
            selectedElements.AddRange(currentReport.Calculations);
            // columnNames is ordered as the next row element, then the column elements, then the
            // calculations; GetInnerDrillSeriesPoints indexes into it in this order.
            columnNames = selectedElements.Select(element => new FormatSettings() { ColumnName = element.UniqueColumnName, FormatType = element.Format, FormatProp = element.FormatProperties, DateFormat = element.DateTimeFormat, DataType = element.DataType, ColumnType = element.ColumnType }).ToList();
            foreach (var element in selectedElements)
            {
                // Date columns shown in DayMonthYear format, or with format 0, are set to display
                // nulls as Null before the query.
                if (element.DataType.Equals("date") || element.DataType.Equals("DateTime"))
                {
                    if (element.DateTimeFormat == DateTimeFormat.DayMonthYear || element.DateTimeFormat == 0)
                    {
                        element.NullValue = NullValueDisplayMode.Null;
                    }
                }
            }

            // Passes the package, which GetServerModeInnerLevelData needs in order to find the
            // chart's widget when setting filter columns.
            return this.GetServerModeInnerLevelData(data, dataEngine, currentReport, out schemaInfo, this.DashboardDataProcessor.XmlDashboardsPackageObject);
        }

        /// <summary>
        /// Get the ProcessedChartData as Datatable.
        /// </summary>
        /// <param name="controlObj">Get the Chart Control Dashboard Item Object</param>
        /// <param name="schemaInfo">Schema Info</param>
        /// <param name="drilledData">Gets the drilled data.</param>
        /// <returns>Returns the processed data</returns>
        private DataTable GetProcessedChartData(DashboardItem controlObj, out List<SchemaInfo> schemaInfo, dynamic drilledData)
        {
            // Converts KPI items in the same way as GetData, so the filter and processor calls get
            // a ChartItem.
            ChartItem chartItem = controlObj.WidgetType == ItemType.KPI ? DashboardDataProcessor.SetChartItemProperties(this.DashboardItem as ProportionChartItem) : (ChartItem)controlObj;
            var resultTable = new DataTable();
            var currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(controlObj.ReportName);
            if (this.DashboardDataProcessor.XmlDashboardsPackageObject.SettingsWithTitle != null && currentReport != null)
            {
                var version = this.DashboardDataProcessor.XmlDashboardsPackageObject.SettingsWithTitle.Version;
                // Versions are compared part by part (as text only when one doesn't parse). Dashboards
                // saved at or below this value get 100% stacking columns forced to percentage format
                // with two decimals.
                string bugFixedVersion = "2.3.0.32";
                var chart = this.DashboardItem as ChartItem;
                var result = DashboardDataProcessor.CompareVersions(version, bugFixedVersion);
                // Only chart items are changed; a KPI item casts to null here and keeps its
                // formats.
                if (currentReport != null && chart != null)
                {
                    if (chart.Properties.ChartType == "StackingColumn100" || chart.Properties.ChartType == "StackingBar100" || chart.Properties.ChartType == "StackingArea100")
                    {
                        // A result of zero or less means the saved version is not later than the
                        // given one. Every column element is then set to percentage with two
                        // decimals.
                        if (result <= 0)
                        {
                            foreach (var column in currentReport.ColumnElements)
                            {
                                column.FormatProperties.DecimalPoints = 2;
                                column.FormatProperties.FormatType = Syncfusion.Dashboard.Base.Data.DataValueFormat.Percentage;
                            }
                        }
                    }
                }
            }

            // drilledData is dynamic, and an empty string or an empty array both give Length 0.
            if (drilledData.Length == 0)
            {
                if (currentReport.Calculations.Count == 0)
                {
                    // The schema lists row elements, then column elements, then, when present,
                    // calculations. The series builders rely on these elements' unique names as
                    // column names.
                    schemaInfo = currentReport.RowElements.Concat(currentReport.ColumnElements).ToList();
                }
                else
                {
                    schemaInfo = currentReport.RowElements.Concat(currentReport.ColumnElements).Concat(currentReport.Calculations).ToList();
                }

                bool applyVirtualProps = true;
                // Fetches the filtered rows for the current virtual-scrolling window.
                resultTable = this.DashboardDataProcessor.ApplyFilter(this.DashboardDataProcessor.DataEngine, chartItem.ReportName, false, applyVirtualProps).Table;                
                // A true result means the window was shifted back to fit the remaining rows, so
                // the query is run again for the new Start and End.
                if (ValidateChartDataForTotalCount(resultTable, currentReport))
                {
                    resultTable = this.DashboardDataProcessor.ApplyFilter(this.DashboardDataProcessor.DataEngine, chartItem.ReportName, false, applyVirtualProps).Table;
                }

                // Runs the shared data processing on the rows before series are built, and the
                // locale is then fixed so later conversions and filters do not depend on the
                // server culture.
                resultTable = DashboardDataProcessor.ApplyDataProcessor(this.DashboardDataProcessor.XmlDashboardsPackageObject, resultTable, schemaInfo, chartItem, this.DashboardDataProcessor.DataEngine.IsQueryMode);
                resultTable.Locale = CultureInfo.InvariantCulture;
            }
            else
            {
                // The drilled path reads the rows with drill filters and paging, and it re-queries
                // under the same rule as above.
                resultTable = this.GetServerModeInnerLevelData(drilledData, this.DashboardDataProcessor.DataEngine, currentReport, out schemaInfo, null);
                if (ValidateChartDataForTotalCount(resultTable, currentReport))
                {
                    resultTable = this.GetServerModeInnerLevelData(drilledData, this.DashboardDataProcessor.DataEngine, currentReport, out schemaInfo, null);
                }
            }

            return resultTable;
        }

        // Evaluating whether the number of records visible in the widget can be reduced further or if we still need to load more records
        /// <summary>
        /// check Validation For ChartTotal Count.
        /// </summary>
        /// <param name="resultTable">check result table.</param>
        /// <param name="currentReport">check current report.</param>
        /// <returns>Returns true.</returns>
        public bool ValidateChartDataForTotalCount(DataTable resultTable, RelationalReport currentReport)
        {
            // KPI widgets and reports with calculations are never paged here, and the method
            // returns false for them.
            if (this.VirtualScrollingSettings != null && this.DashboardItem.WidgetType != ItemType.KPI)
            {
                if (currentReport.Calculations.Count == 0 && resultTable != null)
                {
                    int tablecount = 0;

                    // A full window means the probe row added by GetData came back. With Start 1
                    // and End 51, a 51-row result drops the last row, sets HasMoreData, moves End
                    // back to 50 and sets TotalCount to 100.
                    if (resultTable.Rows.Count == this.VirtualScrollingSettings.End - this.VirtualScrollingSettings.Start + 1)
                    {
                        resultTable.Rows.RemoveAt(resultTable.Rows.Count - 1);
                        this.VirtualScrollingSettings.HasMoreData = true;
                        this.VirtualScrollingSettings.End = this.VirtualScrollingSettings.End - 1;
                        this.VirtualScrollingSettings.TotalCount = this.VirtualScrollingSettings.End + 50;
                    }
                    // Counts the rows after any probe row has been removed.
                    tablecount = resultTable.Rows.Count;

                    // A short page with no further data: Difference is how many rows are missing
                    // from a page of 50.
                    if (!this.VirtualScrollingSettings.HasMoreData && tablecount < 50)
                    {
                        int Difference = Math.Abs(tablecount - 50);
                        this.VirtualScrollingSettings.End = this.VirtualScrollingSettings.End - 1;
                        // Near the start of the data, for example Start 1 with 30 rows, the window
                        // cannot move back. TotalCount becomes 30 and no re-query happens.
                        if (this.VirtualScrollingSettings.Start - Difference < 1)
                        {
                            this.VirtualScrollingSettings.HasMoreData = false;
                            this.VirtualScrollingSettings.TotalCount = resultTable.Rows.Count;
                        }
                        else
                        {
                            // Otherwise the window moves back. For Start 101, End 151 and 30 rows,
                            // Difference is 20: End becomes 130, Start 81 and TotalCount 130, and
                            // true asks the caller to query again.
                            this.VirtualScrollingSettings.TotalCount = this.VirtualScrollingSettings.End - Difference;
                            this.VirtualScrollingSettings.End = this.VirtualScrollingSettings.End - Difference;
                            this.VirtualScrollingSettings.Start = this.VirtualScrollingSettings.Start - Difference;
                            this.VirtualScrollingSettings.HasMoreData = false;
                            return true;
                        }                      
                    }
                    else if (!this.VirtualScrollingSettings.HasMoreData && tablecount == 50)
                    {
                        // An exact page of 50 with no more data keeps the count at End minus 1.
                        this.VirtualScrollingSettings.TotalCount = this.VirtualScrollingSettings.End - 1;
                    }
                }

            }
            return false;
        }

        private DataTable GetServerModeInnerLevelData(dynamic drilledData, RelationalEngine dataEngine, RelationalReport currentReport, out List<SchemaInfo> schemaInfo, DashboardsPackage xmlDashboardPackageObject)
        {
            List<SchemaInfo> selectedSchemaInfo = new List<SchemaInfo>();
            List<FilterColumn> pivotFilterColumns;
            // Uses <=, so the clicked levels plus one more are included. Two clicked values select
            // RowElements 0, 1 and 2.
            for (int count = 0; count <= drilledData.Length; count++)
            {
                selectedSchemaInfo.Add(currentReport.RowElements[count]);
            }

            if (dataEngine.PublishSettings.CredentialRetrievalType == CredentialRetrievalType.Impersonation)
            {
                // The impersonated user is set from the mapping before any count or data query
                // runs, or cleared to null when the source has no mapping.
                dataEngine.PublishSettings.ImpersonateUserName = ImpersonationMapping.ContainsKey(dataEngine.DataSourceName) ? ImpersonationMapping[dataEngine.DataSourceName] : null;
            }

            selectedSchemaInfo.AddRange(currentReport.ColumnElements);
            selectedSchemaInfo.AddRange(currentReport.Calculations);
            schemaInfo = selectedSchemaInfo;
            pivotFilterColumns = new List<FilterColumn>();
            // Starts from the report's existing filter columns and then appends one filter per
            // clicked value.
            pivotFilterColumns = this.DashboardDataProcessor.GetFilterColumnsRevamp(dataEngine, currentReport.ReportName);
            FillFilterInformationForDrilledData(drilledData, currentReport, pivotFilterColumns);
            // Finds the first widget whose item uses this report and applies its filter columns to
            // the report; the package passed in must contain that widget.
            this.DashboardDataProcessor.SetFilterColumnsForChart(currentReport, (from x in xmlDashboardPackageObject.CurrentDashboard.Widgets where x.DashboardItem.ReportName == currentReport.ReportName select x).FirstOrDefault<Report>().DashboardItem);
            if (this.VirtualScrollingSettings != null)
            {
                ControlVirtualScrollingSettings vsettings = this.VirtualScrollingSettings;
                // The total is counted only on virtual-scrolling or auto-refresh requests. Paging
                // stays on only while that total exceeds CountPerPage: a total of 120 with 50 per
                // page keeps it on.
                if ((vsettings.IsVirtualScrolling || vsettings.IsFromAutoRefresh))
                {
                    vsettings.TotalCount = Convert.ToInt32(dataEngine.GetCountFromMainSource(currentReport, schemaInfo, pivotFilterColumns), CultureInfo.InvariantCulture);
                    vsettings.IsVirtualScrolling = vsettings.TotalCount > vsettings.CountPerPage;
                }

                try
                {
                    if (vsettings.IsVirtualScrolling)
                    {
                        // Reads only the rows from Start to End of the filtered result.
                        return dataEngine.GetDataFromMainSource(currentReport, schemaInfo, pivotFilterColumns, vsettings.Start, vsettings.End);
                    }
                    else
                    {
                        return dataEngine.GetDataFromMainSource(currentReport, schemaInfo, pivotFilterColumns);
                    }
                }
                catch
                {
                    // Records a localized data-source message for the caller before rethrowing;
                    // throw keeps the original exception and stack.
                    this.DashboardDataProcessor.InformativeErrorMessage = this.ResourceWrapper.ResourceWrapper("DataSource_Related_Exceptions");
                    throw;
                }
            }
            else
            {
                try
                {
                    // Without paging settings, every filtered row is read in one query.
                    return dataEngine.GetDataFromMainSource(currentReport, schemaInfo, pivotFilterColumns);
                }
                catch
                {
                    this.DashboardDataProcessor.InformativeErrorMessage = this.ResourceWrapper.ResourceWrapper("DataSource_Related_Exceptions");
                    throw;
                }
            }
        }

        #endregion
    }
}
