/*
 * Turns a comparison chart dashboard item into serialized series data and chart properties.
 * GetData copies the item into a ChartItem, puts the report's primary columns before its secondary
 * ones, widens the virtual scrolling window by one row and fetches filtered data. A non-empty
 * table then goes to one of four series builders, chosen by which row, column and calculation
 * elements the report has. The builders and DefaultPlotAxisFromCalculationElements share state on
 * DashboardDataProcessor (SeriesList, DistinctValuesProportion, axis titles, secondary maximum),
 * which SetCustomChartSeriesType reads afterwards, so GetData's call order matters.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
using Syncfusion.DashboardService.Model;
using System.Linq;
#endregion

namespace Syncfusion.DashboardService.DashboardWidgets
{
    /// <summary>
    /// GetData and the series builders work on the DashboardItem and DashboardDataProcessor set by
    /// the caller, so both must be assigned before GetData runs; UpdateOldReports and
    /// GetFilterPanelData use neither.
    /// </summary>
    public class ComboChartWidget : IFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComboChartWidget"/> class.
        /// </summary>
        public ComboChartWidget()
        {
            // Paging starts at rows 1 through 50, matching CountPerPage. GetData raises End to 51
            // before the query, so a result of 51 rows tells ValidateComboChartDataForTotalCount
            // that more rows exist.
            VirtualScrollingSettings = new ControlVirtualScrollingSettings();
            VirtualScrollingSettings.CountPerPage = 50;
            VirtualScrollingSettings.Start = 1;
            VirtualScrollingSettings.End = 50;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the dashboard item.
        /// </summary>
        /// <value>
        /// The dashboard item.
        /// </value>
        public DashboardItem DashboardItem { get; set; }

        /// <summary>
        /// Gets or sets the filter panel combo box.
        /// </summary>
        /// <value>
        /// The filter panel combo box.
        /// </value>
        public FilterPanelComboBox FilterPanelComboBox { get; set; }

        /// <summary>
        /// Gets or sets the filter panel checkbox.
        /// </summary>
        /// <value>
        /// The filter panel checkbox.
        /// </value>
        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }

        /// <summary>
        /// Gets or sets the filter panel date picker.
        /// </summary>
        /// <value>
        /// The filter panel date picker.
        /// </value>
        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }

        /// <summary>
        /// Gets or sets the filter panel slider.
        /// </summary>
        /// <value>
        /// The filter panel slider.
        /// </value>
        public FilterPanelSlider FilterPanelSlider { get; set; }

        /// <summary>
        /// Gets or sets the filter panel list box.
        /// </summary>
        /// <value>
        /// The filter panel list box.
        /// </value>
        public FilterPanelListbox FilterPanelListBox { get; set; }

        ///<summary>
        /// Gets or sets the virtual scrolling settings.
        ///</summary>
        ///<value>
        /// The virtual scrolling settings.
        ///</value>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        ///<summary>
        /// Gets or sets the ControlDrilldownSettings.
        ///</summary>
        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        ///<summary>
        /// Gets or sets the dashboard data processor.
        ///</summary>
        ///<value>
        /// The dashboard data processor.
        /// </value>
        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        ///<summary>
        /// Gets or sets the AllowFilterSettings.
        ///</summary>
        ///<value>
        /// The AllowFilterSettings.
        /// </value>
        public AllowFilterSettings AllowFilterSettings { get; set; }

        /// <summary>
        /// Forwarded unchanged to GetChartProperties as its last argument; nothing else in this
        /// class reads it.
        /// </summary>
        public bool IsLoad { get; set; }

        #endregion

        #region Public Members

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, object> GetData()
        {
            // widgetData collects one serialized series per legend name, or a single "id" entry of
            // "[]" when the query returns no rows. newDictionary wraps it under the "Data" key for
            // GetChartProperties.
            Dictionary<string, object> widgetData = new Dictionary<string, object>();
            Dictionary<string, object> newDictionary = new Dictionary<string, object>();

            ComparisonChartItem comparisonChartControl = DashboardItem as ComparisonChartItem;
            // A comparison item without a data source is reported as not configured instead of
            // being queried.
            if (comparisonChartControl != null && comparisonChartControl.DataSource == null)
            {
                return this.DashboardDataProcessor.SetWidgetNotConfigured(comparisonChartControl);
            }

            // Works on a ChartItem copy so the processor's chart helpers, which take a ChartItem,
            // can be used for the comparison item.
            ChartItem chartControl = SetChartItemProperties(comparisonChartControl);

            RelationalReport currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(comparisonChartControl.ReportName);

            // A report with no column elements has no measures to plot. With a shared data source
            // this is raised as a server error; otherwise the widget is shown as not configured.
            if (currentReport.ColumnElements.Count == 0)
            {
                if (this.DashboardDataProcessor.HasSharedDataSource)
                    throw new ServerException(Syncfusion.DashboardService.Properties.Resources.ServerError);
                return this.DashboardDataProcessor.SetWidgetNotConfigured(comparisonChartControl);
            }

            // Cloned before the columns are reordered below, so GetChartProperties receives the
            // column order as it was in the report.
            RelationalReport comboChartReport = (RelationalReport)currentReport.Clone();

            List<SchemaInfo> columns = new List<SchemaInfo>();
            // A second clone supplies the original column list while currentReport.ColumnElements
            // is cleared and refilled.
            RelationalReport clonedReport = currentReport.Clone() as RelationalReport;
            columns.AddRange(clonedReport.ColumnElements);

            if (clonedReport.ColumnElements.Count > 0)
            {
                // Rebuilds the column list with every Primary element first and then every
                // Secondary element, each group in its original order; elements with any other
                // axis type are not added back. For example, S1 (secondary), P1 (primary), S2
                // (secondary) become P1, S1, S2. This edits currentReport in place.
                currentReport.ColumnElements.Clear();
                //adding primary series
                currentReport.ColumnElements.AddRange(columns.Where(i => i.AxisType == AxisType.Primary).ToList());
                //adding secondary series
                currentReport.ColumnElements.AddRange(columns.Where(i => i.AxisType == AxisType.Secondary).ToList());
            }

            List<SchemaInfo> customChartSeriesType = new List<SchemaInfo>();

            // Virtual scrolling applies only to plain row and column reports. Any calculation
            // element, or an empty row list, turns it off.
            VirtualScrollingSettings.IsVirtualScrolling = currentReport.Calculations.Count == 0 && currentReport.RowElements.Count > 0;

            // Raises End by one (50 to 51 on a fresh widget) in the same cases that
            // ValidateComboChartDataForTotalCount handles. A result holding End - Start + 1 rows
            // therefore shows that at least one row lies beyond the page.
            if (VirtualScrollingSettings != null && DashboardItem.WidgetType != ItemType.TreeMapControl && currentReport.Calculations.Count == 0)
                VirtualScrollingSettings.End += 1;

            // Fetches the filtered table. Through customChartSeriesType it also returns the row,
            // column and calculation schema list used for series typing and chart properties.
            DataTable resultTable = GetProcessedComparisonChartData(comparisonChartControl, out customChartSeriesType);

            // Picks the series builder from the report's shape. Rows 0, columns 2, calculations 0
            // takes the first branch, and rows 1, columns 2, calculations 0 the second. Rows 0,
            // columns 2, calculations 1 takes the third, and rows 1, columns 2, calculations 1
            // falls through to SetComparisonChartSeriesWhenAllElementsExists.
            if (resultTable.Rows.Count != 0)
            {
                if (currentReport.ColumnElements.Count > 0 && currentReport.Calculations.Count == 0 && currentReport.RowElements.Count == 0)
                    this.DashboardDataProcessor.SetChartSeriesFromColumnElementsAlone(chartControl, resultTable, this.DashboardDataProcessor.DataEngine, widgetData, customChartSeriesType);
                else if (currentReport.Calculations.Count == 0)
                    this.DashboardDataProcessor.SetChartSeriesFromRowColumnElements(this.DashboardDataProcessor.DataEngine, resultTable, widgetData, chartControl);
                else if (currentReport.Calculations.Count > 0 && currentReport.RowElements.Count == 0 && currentReport.ColumnElements.Count > 0)
                    SetComparisonChartSeriesFromColumnsCalculatedElements(this.DashboardDataProcessor.DataEngine, resultTable, widgetData, chartControl);
                else
                    SetComparisonChartSeriesWhenAllElementsExists(this.DashboardDataProcessor.DataEngine, resultTable, chartControl, widgetData);
            }
            else widgetData.Add("id", "[]");

            // Runs after the series builders because, for reports with calculations, it reads the
            // DistinctValuesProportion they leave on the processor. Each entry gives a series
            // type, with Secondary columns drawn as "Line".
            List<object> columnsConfig = SetCustomChartSeriesType(chartControl, this.DashboardDataProcessor.DataEngine);
            List<object> customLegend = DashboardDataProcessor.SetCustomLegendForProportionChart(chartControl, currentReport, this.DashboardDataProcessor.DataEngine);

            Dictionary<string, object> property = null;
            // The whole series dictionary is serialized into one string before being combined with
            // chart-wide properties.
            newDictionary.Add("Data", this.DashboardDataProcessor.Serializer.Serialize(widgetData));

            // comboChartReport is the clone taken before the reorder. TotalCount is the value
            // ValidateComboChartDataForTotalCount last computed. property starts as null and is
            // replaced by the return value.
            property = this.DashboardDataProcessor.GetChartProperties(newDictionary, property, chartControl, this.DashboardDataProcessor.DataEngine, columnsConfig, customLegend, comboChartReport, VirtualScrollingSettings.TotalCount, customChartSeriesType, IsLoad);

            return property;
        }

        ///<summary>
        /// Updates the old reports and manipulates the report, to ensure compatability across editions.
        ///</summary>
        ///<param name="report">The report to be manipulated.</param>
        ///<param name="dashboardItem">The dashboard item from the report.</param>
        public void UpdateOldReports(RelationalReport report, object dashboardItem)
        {
            // Moves selections stored only in Properties.SelectedValues into SelectedFilterValues.
            // Nothing changes when SelectedFilterValues already has entries or when there are no
            // stored selections.
            ComparisonChartItem item = dashboardItem as ComparisonChartItem;
            if (item.SelectedFilterValues == null || item.SelectedFilterValues.Count == 0)
            {
                if (item.Properties.SelectedValues != null && item.Properties.SelectedValues.Count != 0)
                {
                    // The list may be null here, so it is created before being refilled from
                    // VersionCompatibility.UpdateSelectedFilterValues.
                    item.SelectedFilterValues = item.SelectedFilterValues ?? new List<SelectedFilterValue>();
                    item.SelectedFilterValues.Clear();
                    item.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(item, report));
                }
            }
        }

        /// <summary>
        /// Gets the data for the filter panel widget.
        /// </summary>
        /// <returns>returns the data associated with the filter panel.</returns>
        public Dictionary<string, object> GetFilterPanelData()
        {
            // The combo chart supplies no filter-panel data; callers receive null.
            return null;
        }

        ///<summary>
        /// Sets the comparison chart series when all elements exists.
        ///</summary>
        ///<param name="dataEngine">The relational engine.</param>
        ///<param name="resultTable"> executed result table.</param>
        ///<param name="chartControl">The chart control.</param>
        ///<param name="dictionary">The dictionary.</param>
        public void SetComparisonChartSeriesWhenAllElementsExists(RelationalEngine dataEngine, DataTable resultTable, ChartItem chartControl, Dictionary<string, object> dictionary)
        {
            // Replaces the processor's series list. After the loops it holds one list of legend
            // names per distinct calculation value, in the order the values were plotted.
            this.DashboardDataProcessor.SeriesList = new List<List<string>>();
            List<string> chartSeriesList = new List<string>();
            List<FormatSettings> formatSettings = new List<FormatSettings>();

            DataTable seriesOrgTable = new DataTable();
            DataTable finalOrgTable = new DataTable();

            // Looks the report up again by the chart's report name instead of receiving it from
            // GetData.
            RelationalReport currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            // Each calculation element splits the data. Every distinct value of that calculation
            // becomes a group of series, one per column element.
            foreach (SchemaInfo dataColumn in currentReport.Calculations)
            {
                string calculationName = dataColumn.UniqueColumnName;
                // Sorts a copy of the table by the calculation column in its configured direction,
                // and ToTable(true) also drops duplicate rows. resultTable is reassigned, so later
                // calculations start from this sorted, de-duplicated table.
                DataTable sortTable = resultTable.Copy();
                // Brackets around the name let column names with spaces or symbols work in the
                // sort expression. Descending sorts DESC and every other direction sorts ASC.
                sortTable.DefaultView.Sort = dataColumn.SortDirection == SortDirection.Descending ? "[" + calculationName + "] DESC" : "[" + calculationName + "] ASC";

                resultTable = sortTable.DefaultView.ToTable(true);
                // Stores the distinct calculation values on the processor, where
                // SetCustomChartSeriesType reads them later to build matching series types.
                this.DashboardDataProcessor.DistinctValuesProportion = DashboardDataProcessor.GetDistinctValuesForBasicChart(resultTable, calculationName);

                for (int index = 0; index < this.DashboardDataProcessor.DistinctValuesProportion.Count; index++)
                {
                    //To plot axes from Calculation elements separately
                    DefaultPlotAxisFromCalculationElements(chartControl, resultTable, dataEngine, this.DashboardDataProcessor.DistinctValuesProportion[index]);
                    // Starts a fresh list of legend names for this distinct value.
                    chartSeriesList = new List<string>();

                    //For computing axisValue that are plotted
                    foreach (SchemaInfo dataCol in currentReport.ColumnElements)
                    {
                        // Limits the view to rows with the current calculation value. A null value
                        // gives an Is Null test; any other value gives an equality on its
                        // invariant-culture text, with single quotes doubled and ']' in the column
                        // name escaped. The value O'Neil on column Region gives [Region] =
                        // 'O''Neil'; an empty or DBNull value compares against ''.
                        resultTable.DefaultView.RowFilter = this.DashboardDataProcessor.DistinctValuesProportion[index] == null
                                                                    ? "[" + calculationName.Replace("]", "\\]") + "]Is Null"
                                                                    : "[" + calculationName.Replace("]", "\\]") + "] = '" + (!string.IsNullOrEmpty(Convert.ToString(this.DashboardDataProcessor.DistinctValuesProportion[index], CultureInfo.InvariantCulture)) ? Convert.ToString(this.DashboardDataProcessor.DistinctValuesProportion[index], CultureInfo.InvariantCulture).Replace("'", "''") : this.DashboardDataProcessor.DistinctValuesProportion[index]) + "'";

                        seriesOrgTable.Merge(resultTable.DefaultView.ToTable());
                        seriesOrgTable.Locale = CultureInfo.InvariantCulture;
                        // For an "Asc" or "Desc" sort type, the filtered rows are ordered by the
                        // sorted measure column before being copied. Any other sort type copies
                        // the filtered view as it is.
                        switch (chartControl.Properties.SortType)
                        {
                            case "Asc":
                                resultTable.DefaultView.Sort = "[" + chartControl.Properties.SortedMeasure.UniqueColumnName + "] Asc";
                                finalOrgTable = resultTable.DefaultView.ToTable();
                                break;
                            case "Desc":
                                resultTable.DefaultView.Sort = "[" + chartControl.Properties.SortedMeasure.UniqueColumnName + "] Desc";
                                finalOrgTable = resultTable.DefaultView.ToTable();
                                break;
                            default:
                                finalOrgTable = resultTable.DefaultView.ToTable();
                                break;
                        }
                        finalOrgTable.Locale = CultureInfo.InvariantCulture;

                        // The list is reused across columns, so it is cleared and refilled with
                        // two entries: the first row element for the category axis and the current
                        // column for the value. From GetData, a report with column elements
                        // reaches this method only when it has row elements, so RowElements[0]
                        // exists.
                        formatSettings.Clear();
                        formatSettings.Add(new FormatSettings
                        {
                            ColumnName = currentReport.RowElements[0].UniqueColumnName,
                            FormatProp = currentReport.RowElements[0].FormatProperties,
                            FormatType = currentReport.RowElements[0].Format,
                            DataType = currentReport.RowElements[0].DataType,
                            ColumnType = currentReport.RowElements[0].ColumnType,
                            DateFormat = currentReport.RowElements[0].DateTimeFormat
                        });

                        formatSettings.Add(new FormatSettings
                        {
                            ColumnName = dataCol.UniqueColumnName,
                            FormatType = dataCol.Format,
                            FormatProp = dataCol.FormatProperties,
                            ColumnType = dataCol.ColumnType,
                            DataType = dataCol.DataType,
                            DateFormat = dataCol.DateTimeFormat
                        });
                        string legendName;
                        // Default legend text is the calculation value ("(Null)" for null or
                        // DBNull, "(Blanks)" for empty text), the marker, the aggregation text and
                        // caption in parentheses, the marker again, then "_" and the unique column
                        // name. Value East on column Sales with unique name Sales_1 gives East +
                        // marker + (aggregation text + Sales) + marker + _Sales_1.
                        if (!chartControl.Properties.IsCustomLegend || !chartControl.Properties.ShowLegends)
                            legendName = (this.DashboardDataProcessor.DistinctValuesProportion[index] is DBNull || this.DashboardDataProcessor.DistinctValuesProportion[index] == null ? "(Null)" : (string.IsNullOrEmpty(Convert.ToString(this.DashboardDataProcessor.DistinctValuesProportion[index], CultureInfo.InvariantCulture)) ? "(Blanks)" : this.DashboardDataProcessor.DistinctValuesProportion[index])) + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(dataCol, dataEngine.ConnectionType) + dataCol.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + dataCol.UniqueColumnName;
                        else
                            legendName = SetComparisonCustomlegendForRowColumnAndCalcElements(chartControl, (this.DashboardDataProcessor.DistinctValuesProportion[index] is DBNull || this.DashboardDataProcessor.DistinctValuesProportion[index] == null) ? "(Null)" : (string.IsNullOrEmpty(Convert.ToString(this.DashboardDataProcessor.DistinctValuesProportion[index], CultureInfo.InvariantCulture)) ? "(Blanks)" : this.DashboardDataProcessor.DistinctValuesProportion[index]), dataCol, dataEngine);

                        // The custom-legend helper returns an empty string when no custom legend
                        // matches the column, so the default text is used instead.
                        if (string.IsNullOrEmpty(legendName))
                            legendName = (this.DashboardDataProcessor.DistinctValuesProportion[index] is DBNull || this.DashboardDataProcessor.DistinctValuesProportion[index] == null ? "(Null)" : (string.IsNullOrEmpty(Convert.ToString(this.DashboardDataProcessor.DistinctValuesProportion[index], CultureInfo.InvariantCulture)) ? "(Blanks)" : this.DashboardDataProcessor.DistinctValuesProportion[index])) + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(dataCol, dataEngine.ConnectionType) + dataCol.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + dataCol.UniqueColumnName;

                        chartSeriesList.Add(legendName);

                        // Dictionary.Add throws if two series produce the same legend name.
                        // secondaryMaxValue is sent only for a Secondary column when the report
                        // has both primary and secondary columns and both Y axes are shown. It
                        // names the series DefaultPlotAxisFromCalculationElements found holding
                        // the largest secondary value.
                        dictionary.Add(legendName, dataCol.AxisType == AxisType.Secondary && !this.DashboardDataProcessor.IsAllPrimary && chartControl.Properties.ShowPrimaryYAxis && chartControl.Properties.ShowSecondaryYAxis ? this.DashboardDataProcessor.Serializer.Serialize(new
                        {
                            type = legendName,
                            secondaryMaxValue = this.DashboardDataProcessor.SecondaryAxisMaximumValueColumnName,
                            data = this.DashboardDataProcessor.GetChartSeriesData(finalOrgTable, formatSettings, dataCol, chartControl.Properties.ChartType, chartControl.Properties.ChartDataLabel, dataEngine)
                        }) : this.DashboardDataProcessor.Serializer.Serialize(new
                        {
                            type = legendName,
                            data = this.DashboardDataProcessor.GetChartSeriesData(finalOrgTable, formatSettings, dataCol, chartControl.Properties.ChartType, chartControl.Properties.ChartDataLabel, dataEngine)
                        }));
                    }
                    // One entry per distinct value, holding one legend name per column element.
                    this.DashboardDataProcessor.SeriesList.Add(chartSeriesList);
                }
            }
        }

        ///<summary>
        /// Sets the comparison chart series from columns calculated elements.
        ///</summary>
        ///<param name="dataEngine">The relational engine.</param>
        ///<param name="resultTable">executed result table.</param>
        ///<param name="dictionary">The dictionary.</param>
        ///<param name="chartControl">The chart control.</param>
        public void SetComparisonChartSeriesFromColumnsCalculatedElements(RelationalEngine dataEngine, DataTable resultTable, Dictionary<string, object> dictionary, ChartItem chartControl)
        {
            RelationalReport currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            // Column elements marked Calculated supply an optional third value for each series.
            // They are paired with the column elements by position through seriesNum.
            var calculationList = currentReport.ColumnElements.FindAll(i => i.AxisType == AxisType.Calculated);
            // Passed to every GetChartRowColumnData call in this method, so anything those calls
            // store in it is visible to later series and distinct values.
            Dictionary<string, object> primaryKeyDictionary = new Dictionary<string, object>();
            this.DashboardDataProcessor.SeriesList = new List<List<string>>();
            List<string> chartSeriesList = new List<string>();
            List<FormatSettings> formatSettings = new List<FormatSettings>();

            DataTable seriesOrgTable = new DataTable();
            DataTable finalOrgTable = new DataTable();

            // Axis information is computed once for the whole table here. It is then recomputed
            // per distinct value inside the loop, which overwrites the secondary maximum, axis
            // titles and IsAllPrimary flag that DefaultPlotAxisFromCalculationElements sets.
            this.DashboardDataProcessor.PlotAxisFromCalculationElements(chartControl, resultTable, dataEngine);
            foreach (SchemaInfo dataColumn in currentReport.Calculations)
            {
                string calculationName = dataColumn.UniqueColumnName;
                // Unlike the all-elements path, the table is not sorted or de-duplicated first, so
                // distinct values come in the order GetDistinctValuesForBasicChart returns them.
                this.DashboardDataProcessor.DistinctValuesProportion = DashboardDataProcessor.GetDistinctValuesForBasicChart(resultTable, calculationName);

                for (int index = 0; index < this.DashboardDataProcessor.DistinctValuesProportion.Count; index++)
                {
                    //To plot axes from Calculation elements separately
                    DefaultPlotAxisFromCalculationElements(chartControl, resultTable, dataEngine, this.DashboardDataProcessor.DistinctValuesProportion[index]);
                    chartSeriesList = new List<string>();

                    //For computing axisValue that are plotted
                    int seriesNum = 0;
                    // seriesNum counts column elements within one distinct value and restarts at
                    // zero for the next, so the n-th column always pairs with the n-th Calculated
                    // column.
                    foreach (SchemaInfo dataCol in currentReport.ColumnElements)
                    {
                        // Same filter rule as the all-elements path: an Is Null test for a null
                        // value, otherwise an equality on the quoted, invariant-culture text.
                        resultTable.DefaultView.RowFilter = this.DashboardDataProcessor.DistinctValuesProportion[index] == null ? "[" + calculationName.Replace("]", "\\]") + "]Is Null"
                                                                                                       : "[" + calculationName.Replace("]", "\\]") + "] = '" + (!string.IsNullOrEmpty(Convert.ToString(this.DashboardDataProcessor.DistinctValuesProportion[index], CultureInfo.InvariantCulture)) ? Convert.ToString(this.DashboardDataProcessor.DistinctValuesProportion[index], CultureInfo.InvariantCulture).Replace("'", "''") : this.DashboardDataProcessor.DistinctValuesProportion[index]) + "'";

                        seriesOrgTable.Merge(resultTable.DefaultView.ToTable());
                        seriesOrgTable.Locale = CultureInfo.InvariantCulture;
                        // No chart sort is applied here; the filtered view is copied in its
                        // existing row order.
                        finalOrgTable = resultTable.DefaultView.ToTable();
                        finalOrgTable.Locale = CultureInfo.InvariantCulture;

                        // Rebuilt for each column: a fixed string dimension named DummyX comes
                        // first, then the column's own format, then the paired Calculated column's
                        // format when one exists.
                        formatSettings.Clear();

                        // For supporting multiple Row elements in ComboChart.
                        formatSettings.Add(new FormatSettings
                        {
                            ColumnName = "DummyX",
                            FormatProp = null,
                            FormatType = Syncfusion.Dashboard.Base.Data.DataValueFormat.Standard,
                            DataType = "string",
                            ColumnType = Syncfusion.Dashboard.Base.Data.FieldType.Dimension,
                            DateFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.ShortDate
                        });

                        formatSettings.Add(new FormatSettings
                        {
                            ColumnName = dataCol.UniqueColumnName,
                            FormatType = dataCol.Format,
                            FormatProp = dataCol.FormatProperties,
                            ColumnType = dataCol.ColumnType,
                            DataType = dataCol.DataType,
                            DateFormat = dataCol.DateTimeFormat
                        });

                        // Pairs by position. With three column elements, two of them Calculated,
                        // entries 0 and 1 get a partner and entry 2 gets null, which leaves
                        // formatSettings with two entries.
                        SchemaInfo dynamicCol = (seriesNum < calculationList.Count) ? calculationList[seriesNum] : null;

                        if (dynamicCol != null)
                        {
                            formatSettings.Add(new FormatSettings
                            {
                                ColumnName = dynamicCol.UniqueColumnName,
                                FormatType = dynamicCol.Format,
                                FormatProp = dynamicCol.FormatProperties,
                                ColumnType = dynamicCol.ColumnType,
                                DataType = dynamicCol.DataType,
                                DateFormat = dynamicCol.DateTimeFormat
                            });
                        }

                        string legendName;

                        // Same default legend text as in
                        // SetComparisonChartSeriesWhenAllElementsExists. The custom-legend helper
                        // is used only when custom legends are both enabled and shown.
                        if (!chartControl.Properties.IsCustomLegend || !chartControl.Properties.ShowLegends)
                            legendName = (this.DashboardDataProcessor.DistinctValuesProportion[index] is DBNull || this.DashboardDataProcessor.DistinctValuesProportion[index] == null ? "(Null)" : (string.IsNullOrEmpty(Convert.ToString(this.DashboardDataProcessor.DistinctValuesProportion[index], CultureInfo.InvariantCulture)) ? "(Blanks)" : this.DashboardDataProcessor.DistinctValuesProportion[index])) + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(dataCol, dataEngine.ConnectionType) + dataCol.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + dataCol.UniqueColumnName;
                        else
                            legendName = SetComparisonCustomlegendForRowColumnAndCalcElements(chartControl, (this.DashboardDataProcessor.DistinctValuesProportion[index] is DBNull || this.DashboardDataProcessor.DistinctValuesProportion[index] == null) ? "(Null)" : (string.IsNullOrEmpty(Convert.ToString(this.DashboardDataProcessor.DistinctValuesProportion[index], CultureInfo.InvariantCulture)) ? "(Blanks)" : this.DashboardDataProcessor.DistinctValuesProportion[index]), dataCol, dataEngine);

                        // Fallback for when the custom-legend helper returns an empty string.
                        if (string.IsNullOrEmpty(legendName))
                            legendName = (this.DashboardDataProcessor.DistinctValuesProportion[index] is DBNull || this.DashboardDataProcessor.DistinctValuesProportion[index] == null ? "(Null)" : (string.IsNullOrEmpty(Convert.ToString(this.DashboardDataProcessor.DistinctValuesProportion[index], CultureInfo.InvariantCulture)) ? "(Blanks)" : this.DashboardDataProcessor.DistinctValuesProportion[index])) + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(dataCol, dataEngine.ConnectionType) + dataCol.Caption + ")";

                        chartSeriesList.Add(legendName);

                        // GetChartRowColumnData receives the Calculated partner, the current
                        // distinct value and the shared primaryKeyDictionary. secondaryMaxValue is
                        // added under the same conditions as in the all-elements path, and a
                        // repeated legend name makes Add throw.
                        dictionary.Add(legendName, dataCol.AxisType == AxisType.Secondary && !this.DashboardDataProcessor.IsAllPrimary && chartControl.Properties.ShowSecondaryYAxis && chartControl.Properties.ShowPrimaryYAxis ? this.DashboardDataProcessor.Serializer.Serialize(new
                        {
                            type = legendName,
                            secondaryMaxValue = this.DashboardDataProcessor.SecondaryAxisMaximumValueColumnName,
                            data = this.DashboardDataProcessor.GetChartRowColumnData(finalOrgTable, primaryKeyDictionary, formatSettings, dataCol, dynamicCol, this.DashboardDataProcessor.DistinctValuesProportion[index], dataEngine)
                        }) : this.DashboardDataProcessor.Serializer.Serialize(new
                        {
                            type = legendName,
                            data = this.DashboardDataProcessor.GetChartRowColumnData(finalOrgTable, primaryKeyDictionary, formatSettings, dataCol, dynamicCol, this.DashboardDataProcessor.DistinctValuesProportion[index], dataEngine)
                        }));
                        // The partner index advances only after the series is stored, which keeps
                        // the pairing in column order.
                        seriesNum++;
                    }
                    // One entry per distinct value, holding one legend name per column element.
                    this.DashboardDataProcessor.SeriesList.Add(chartSeriesList);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the chart item properties.
        /// </summary>
        /// <param name="comparisonchartControl">The  comparisonchartControl.</param>
        /// <returns>returns the charItem with all the properties.</returns>
        private static ChartItem SetChartItemProperties(ComparisonChartItem comparisonchartControl)
        {
            // Copies the comparison item field by field into a new ChartItem. SelectedFilterValues
            // is not assigned: the new item's list is cleared and then filled entry by entry from
            // the source list.
            ChartItem chartControl = new ChartItem();
            chartControl.Column = comparisonchartControl.Column;
            chartControl.ColumnSpan = comparisonchartControl.ColumnSpan;
            chartControl.DataSource = comparisonchartControl.DataSource;
            chartControl.IsCrossDataSourceFilter = comparisonchartControl.IsCrossDataSourceFilter;
            chartControl.IsMasterFilter = comparisonchartControl.IsMasterFilter;
            chartControl.Label = comparisonchartControl.Label;
            chartControl.Name = comparisonchartControl.Name;
            chartControl.Position = comparisonchartControl.Position;
            chartControl.Properties = comparisonchartControl.Properties;
            chartControl.ReportName = comparisonchartControl.ReportName;
            chartControl.Responsive = comparisonchartControl.Responsive;
            chartControl.Row = comparisonchartControl.Row;
            chartControl.RowSpan = comparisonchartControl.RowSpan;
            chartControl.WidgetType = comparisonchartControl.WidgetType;
            chartControl.IsLinked = comparisonchartControl.IsLinked;
            chartControl.DashboardLinks = comparisonchartControl.DashboardLinks;
            chartControl.ActionSettings = comparisonchartControl.ActionSettings;
            chartControl.SelectedFilterValues.Clear();
            foreach (SelectedFilterValue item in comparisonchartControl.SelectedFilterValues)
            {
                chartControl.SelectedFilterValues.Add(item);
            }
            return chartControl;
        }

        ///<summary>
        /// Sets the comparison custom legend for row column and calc elements.
        ///</summary>
        ///<param name="chartControl">The chart control.</param>
        ///<param name="filterItem">The filter item.</param>
        ///<param name="column">The column.</param>
        ///<param name="dataEngine">The data engine.</param>
        ///<returns>returns the custom legend in comparison chart.</returns>
        private static string SetComparisonCustomlegendForRowColumnAndCalcElements(ChartItem chartControl, object filterItem, SchemaInfo column, RelationalEngine dataEngine)
        {
            string finalLegendName = string.Empty;

            // Custom names apply only when custom legends are on, drilldown is off and legends are
            // shown. Otherwise the empty string is returned and the series builders use their
            // default text.
            if (chartControl.Properties.IsCustomLegend && !chartControl.Properties.AllowDrilldown && chartControl.Properties.ShowLegends)
            {
                foreach (CustomLegend legend in chartControl.Properties.CustomLegends)
                {
                    // defaultCaption is the aggregation-text-plus-caption form of a legend name.
                    // prevCaption plus prevexpr rebuild the default series name, and finalexpr is
                    // the unique column name used for matching.
                    string defaultCaption = DashboardDataProcessor.GetAggregationText(column, dataEngine.ConnectionType) + column.Caption;

                    string prevCaption = filterItem + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + ")";

                    string prevexpr = DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName;

                    string finalexpr = column.UniqueColumnName;

                    // A legend named by caption with no display name is converted in place: the
                    // caption moves to DisplayName and Name becomes the unique column name. This
                    // edits the CustomLegend objects in the chart properties, so a converted
                    // legend is matched by unique name from then on.
                    if (legend.Name == defaultCaption && string.IsNullOrEmpty(legend.DisplayName))
                    {
                        legend.DisplayName = legend.Name;
                        legend.Name = finalexpr;
                    }

                    // Every legend is checked, and the last one whose Name equals the unique
                    // column name decides the result. Value East with CustomName Revenue gives
                    // East + marker + (Revenue) + marker + _ + unique name; without a CustomName
                    // the default series text is returned.
                    if (legend.Name == finalexpr)
                    {
                        if (string.IsNullOrEmpty(legend.CustomName))
                        {
                            finalLegendName = prevCaption + prevexpr;
                        }
                        else
                        {
                            finalLegendName = filterItem + DashboardConstants.UniqueStringMarker + "(" + legend.CustomName + ")" + prevexpr;
                        }
                    }
                }
            }
            return finalLegendName;
        }

        ///<summary>
        /// Sets the custom chart series type.
        ///</summary>
        ///<param name="chartControl">The chart control.</param>
        ///<param name="dataEngine">The data engine.</param>
        ///<returns>return the ColumnConfig</returns>
        private List<object> SetCustomChartSeriesType(ChartItem chartControl, RelationalEngine dataEngine)
        {
            // Looks the report up by name to read its calculation and column elements.
            RelationalReport currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            List<object> columnsConfig = new List<object>();
            // To show all the series name in chart legend
            chartControl.Properties.IsBasicChartType = false;
            // With calculations there is one entry per distinct value and column element, in the
            // same nested order the series builders use: 2 distinct values and 3 columns give 6
            // entries. The distinct values are the ones the last series builder stored on the
            // processor.
            if (currentReport.Calculations.Count > 0)
            {
                foreach (object distinctValue in this.DashboardDataProcessor.DistinctValuesProportion)
                {
                    foreach (SchemaInfo column in currentReport.ColumnElements)
                    {
                        // Names follow the builders' default legend pattern. When custom legends
                        // are enabled and shown, the helper's result is used with no fallback, so
                        // it can be empty when drilldown is on or no legend matches.
                        string colunmName = !chartControl.Properties.IsCustomLegend || !chartControl.Properties.ShowLegends
                                                   ? (distinctValue is DBNull || distinctValue == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(distinctValue, CultureInfo.InvariantCulture)) ? "(Blanks)" : distinctValue) + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName
                                                   : SetComparisonCustomlegendForRowColumnAndCalcElements(chartControl, distinctValue is DBNull || distinctValue == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(distinctValue, CultureInfo.InvariantCulture)) ? "(Blanks)" : distinctValue, column, dataEngine);

                        // Secondary columns are always drawn as Line; all others use the chart's
                        // configured type.
                        columnsConfig.Add(new { type = column.AxisType == AxisType.Secondary ? "Line" : chartControl.Properties.ChartType, name = colunmName });
                    }
                }
            }
            else
            {
                // Without calculations there is one entry per column element. It is named by the
                // processor's row and column legend customizer when custom legends are shown,
                // otherwise by aggregation text, caption, marker and unique column name.
                foreach (SchemaInfo column in currentReport.ColumnElements)
                {
                    string colunmName = chartControl.Properties.IsCustomLegend && chartControl.Properties.ShowLegends
                                                   ? this.DashboardDataProcessor.CustomizeLegendForRowAndColumnElements(chartControl, column, dataEngine)
                                                   : DashboardDataProcessor.GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName;
                    columnsConfig.Add(new { type = column.AxisType == AxisType.Secondary ? "Line" : chartControl.Properties.ChartType, name = colunmName });
                }
            }
            return columnsConfig;
        }

        ///<summary>
        /// Defaults the plot axis from calculation elements.
        ///</summary>
        ///<param name="chartControl">The chart control.</param>
        ///<param name="resultTable">executed result table.</param>
        ///<param name="dataEngine">The data engine.</param>
        ///<param name="seriesName">Name of the series.</param>
        private void DefaultPlotAxisFromCalculationElements(ChartItem chartControl, DataTable resultTable, RelationalEngine dataEngine, object seriesName)
        {
            RelationalReport currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            // maximum starts at 0 and only grows. A secondary column whose largest value is
            // negative never becomes the secondary-maximum series, and a null maximum (no non-null
            // values) fails the comparison.
            double maximum = 0;
            // Cleared first, so a series with no qualifying secondary column leaves it empty
            // instead of keeping an earlier value's name.
            this.DashboardDataProcessor.SecondaryAxisMaximumValueColumnName = string.Empty;
            string primaryAxisTitle = string.Empty;
            string secondaryAxisTitle = string.Empty;
            DataTable copyResultTable = resultTable.Copy();
            this.DashboardDataProcessor.IsAllSecondary = false;
            // IsAllPrimary is false only when at least one Primary and at least one Secondary
            // column exist; a report with only Secondary columns, or only Primary ones, sets it
            // true. IsAllSecondary is reset to false on every call.
            this.DashboardDataProcessor.IsAllPrimary = currentReport.ColumnElements.Count(x => x.AxisType == AxisType.Primary) != 0 &&
                                                              currentReport.ColumnElements.Count(x => x.AxisType == AxisType.Secondary) != 0 ? false : true;
            foreach (SchemaInfo dataColumn in currentReport.Calculations)
            {
                string calculationName = dataColumn.UniqueColumnName;
                // The filter expression uses the same quoting as the series builders; an empty
                // seriesName is written as it is, giving = ''.
                copyResultTable.DefaultView.RowFilter = seriesName == null ? "[" + calculationName.Replace("]", "\\]") + "]Is Null"
                                                                                : "[" + calculationName.Replace("]", "\\]") + "] = '" + (string.IsNullOrEmpty(Convert.ToString(seriesName, CultureInfo.InvariantCulture)) ? seriesName : Convert.ToString(seriesName, CultureInfo.InvariantCulture).Replace("'", "''")) + "'";
                foreach (SchemaInfo item in currentReport.ColumnElements)
                {
                    if (item.AxisType == AxisType.Secondary)
                    {
                        // Largest non-null value of this column among copyResultTable.Rows,
                        // converted to double with the invariant culture; null when there is no
                        // such value.
                        double? currentMaximum = copyResultTable.Rows.Cast<DataRow>().Where(m => m[item.UniqueColumnName] != DBNull.Value && m[item.UniqueColumnName] != null).Max(m => (double?)Convert.ToDouble(m[item.UniqueColumnName], CultureInfo.InvariantCulture));
                        // Ties go to the later column. With secondary maxima 40 and 70, the first
                        // sets maximum to 40 and the second (70 >= 40) replaces it; had both been
                        // 70, the second would still win.
                        if (currentMaximum >= maximum)
                        {
                            // Name of the winning series, built like the legend text the series
                            // builders produce for this value and column.
                            this.DashboardDataProcessor.SecondaryAxisMaximumValueColumnName = chartControl.Properties.IsCustomLegend && chartControl.Properties.ShowLegends
                                                                                                   ? SetComparisonCustomlegendForRowColumnAndCalcElements(chartControl, (seriesName is DBNull || seriesName == null) ? "(Null)" : (string.IsNullOrEmpty(Convert.ToString(seriesName, CultureInfo.InvariantCulture)) ? "(Blanks)" : seriesName), item, dataEngine)
                                                                                                   : ((seriesName is DBNull || seriesName == null) ? "(Null)" : (string.IsNullOrEmpty(Convert.ToString(seriesName, CultureInfo.InvariantCulture)) ? "(Blanks)" : seriesName)) + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + item.UniqueColumnName;

                            // If the custom-legend helper returned empty, falls back to the
                            // default text. When seriesName converts to empty text, including
                            // null, "(Blanks)" is used instead.
                            this.DashboardDataProcessor.SecondaryAxisMaximumValueColumnName = !string.IsNullOrEmpty(this.DashboardDataProcessor.SecondaryAxisMaximumValueColumnName)
                                                                        ? this.DashboardDataProcessor.SecondaryAxisMaximumValueColumnName
                                                                        : (!string.IsNullOrEmpty(Convert.ToString(seriesName, CultureInfo.InvariantCulture)) ? ((seriesName is DBNull || seriesName == null) ? "(Null)" : (string.IsNullOrEmpty(Convert.ToString(seriesName, CultureInfo.InvariantCulture)) ? "(Blanks)" : seriesName)) + DashboardConstants.UniqueStringMarker + "(" + DashboardDataProcessor.GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + item.UniqueColumnName : "(Blanks)");

                            // The secondary title follows whichever column last set the maximum.
                            secondaryAxisTitle = DashboardDataProcessor.GetAggregationText(item, dataEngine.ConnectionType) + item.Caption;
                            maximum = currentMaximum.Value;
                        }
                    }
                    else
                    {
                        // Any non-Secondary column, whatever its axis type, sets the primary
                        // title; the last one visited wins.
                        primaryAxisTitle = DashboardDataProcessor.GetAggregationText(item, dataEngine.ConnectionType) + item.Caption;
                    }
                }
            }

            // More than one Secondary (or Primary) column gives the generic title Values. With
            // exactly one, its aggregation text and caption are used, provided it was recorded
            // above; otherwise the title stays empty.
            this.DashboardDataProcessor.SecondaryAxisTitle = currentReport.ColumnElements.Count(x => x.AxisType.Equals(AxisType.Secondary)) > 1 ? "Values" : secondaryAxisTitle;
            this.DashboardDataProcessor.PrimaryAxisTitle = currentReport.ColumnElements.Count(x => x.AxisType.Equals(AxisType.Primary)) > 1 ? "Values" : primaryAxisTitle;
        }

        /// <summary>
        /// Queries the report through the processor's ApplyFilter and lets
        /// ValidateComboChartDataForTotalCount trim the page or move the scroll window. It then
        /// runs the processed-data step over the row, column and calculation schema, and also
        /// returns that schema through schemaInfo.
        /// </summary>
        private DataTable GetProcessedComparisonChartData(DashboardItem controlObj, out List<SchemaInfo> schemaInfo)
        {
            ChartItem chartControl = SetChartItemProperties(controlObj as ComparisonChartItem);
            RelationalReport currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            List<SchemaInfo> columns = new List<SchemaInfo>();
            RelationalReport clonedReport = currentReport.Clone() as RelationalReport;
            columns.AddRange(clonedReport.ColumnElements);
            // Calculations are appended only when present, so schemaInfo lists rows, then columns,
            // then calculations.
            var currentChartColumns = currentReport.Calculations.Count == 0 ? new List<SchemaInfo>(currentReport.RowElements.Concat(currentReport.ColumnElements).ToList()) :
                               new List<SchemaInfo>(currentReport.RowElements.Concat(currentReport.ColumnElements).Concat(currentReport.Calculations).ToList());

            schemaInfo = currentChartColumns;

            bool generateAlias = true;

            // generateAlias is true for both queries, and the other flags and the null argument
            // are passed the same way each time.
            DataTable resultTable = this.DashboardDataProcessor.ApplyFilter(this.DashboardDataProcessor.DataEngine, chartControl.ReportName, false, generateAlias, false, null, false).Table;

            // A true result means the scroll window was moved back to end at the last available
            // row, so the report is queried again with the same arguments. Between the two calls
            // only the scrolling window has changed.
            if (ValidateComboChartDataForTotalCount(resultTable, currentReport))
            {
                resultTable = this.DashboardDataProcessor.ApplyFilter(this.DashboardDataProcessor.DataEngine, chartControl.ReportName, false, generateAlias, false, null, false).Table;
            }

            // The processed table, not the raw query result, is what GetData's series builders
            // receive.
            resultTable = DashboardDataProcessor.ApplyDataProcessor(this.DashboardDataProcessor.XmlDashboardsPackageObject, resultTable, currentChartColumns, chartControl, this.DashboardDataProcessor.DataEngine.IsQueryMode);

            return resultTable;
        }

        /// <summary>
        /// Adjusts VirtualScrollingSettings from the fetched row count and reports whether the
        /// window was moved, so that the caller queries again. It acts only for widgets other than
        /// tree maps, with no calculations and a non-null table, the same cases for which GetData
        /// widened End; otherwise it returns false and changes nothing.
        /// </summary>
        public bool ValidateComboChartDataForTotalCount(DataTable resultTable, RelationalReport currentReport)
        {
            if (VirtualScrollingSettings != null && DashboardItem.WidgetType != ItemType.TreeMapControl && currentReport.Calculations.Count == 0 && resultTable != null)
            {
                int dataRowCount = 0;
                // A full widened window (51 rows for Start 1 and End 51) means more data exists.
                // The extra row is removed from the table, End returns to 50 and TotalCount
                // becomes End + 50 = 100, one page past the current end.
                if (resultTable.Rows.Count == (VirtualScrollingSettings.End - VirtualScrollingSettings.Start + 1))
                {
                    resultTable.Rows.RemoveAt(resultTable.Rows.Count - 1);
                    VirtualScrollingSettings.HasMoreData = true;
                    VirtualScrollingSettings.End = VirtualScrollingSettings.End - 1;
                    VirtualScrollingSettings.TotalCount = VirtualScrollingSettings.End + 50;
                }
                // Counted after any extra row has been removed.
                dataRowCount = resultTable.Rows.Count; //Current maximum data that is available in server. Will resuse this computation

                // Handles a short page with no more data; the literal 50 matches the CountPerPage
                // set in the constructor. HasMoreData is not reset here, so a true value left by
                // an earlier call skips both branches.
                if (!VirtualScrollingSettings.HasMoreData && dataRowCount < 50)
                {
                    // difference is how many rows the page falls short of 50; End first drops the
                    // extra row GetData added.
                    int difference = Math.Abs(dataRowCount - 50);
                    VirtualScrollingSettings.End = VirtualScrollingSettings.End - 1;
                    //Due to passing the end count as 50.
                    if (VirtualScrollingSettings.Start - difference < 1)
                    {
                        // The window cannot move below row 1. For Start 1 and 30 rows, difference
                        // 20 gives 1 - 20 < 1, so TotalCount is simply the 30 rows fetched.
                        VirtualScrollingSettings.HasMoreData = false;
                        VirtualScrollingSettings.TotalCount = resultTable.Rows.Count;
                    }
                    else
                    {
                        // Otherwise the window slides back by the shortfall and true is returned.
                        // Start 101, End 151 and 30 rows give difference 20 and End 150, then
                        // TotalCount 130, End 130 and Start 81.
                        VirtualScrollingSettings.TotalCount = VirtualScrollingSettings.End - difference;
                        VirtualScrollingSettings.End = VirtualScrollingSettings.End - difference;
                        VirtualScrollingSettings.Start = VirtualScrollingSettings.Start - difference;
                        VirtualScrollingSettings.HasMoreData = false;
                        return true;
                    }
                }
                else if (!VirtualScrollingSettings.HasMoreData && dataRowCount == 50)
                {
                    // Exactly 50 rows that did not fill the widened window; with End 51 this gives
                    // a TotalCount of 50.
                    VirtualScrollingSettings.TotalCount = VirtualScrollingSettings.End - 1;
                }
            }

            // Returned in every case except the shifted window.
            return false;
        }

        #endregion
    }
}
