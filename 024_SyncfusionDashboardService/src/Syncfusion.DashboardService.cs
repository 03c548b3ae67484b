/*
 * Builds the data that a client-side chart control needs for one dashboard widget, as part of the
 * partial DashboardDataProcessor class. SetChartSeriesFromColumnElementsAlone turns a query result
 * table into per-series JSON entries in a dictionary the caller supplies, and records the series
 * keys in the shared SeriesList property. For accumulation charts it produces one unpivoted
 * argument/value series; for other charts it produces one series per column element not marked
 * YAxisSecondary. GetChartProperties then adds a ConfigInfo entry and a DynamicData entry.
 * ConfigInfo describes titles, axes, tooltips, drill-down and formats. DynamicData holds selected
 * filters, SeriesList and virtual scrolling state, so SeriesList needs to be filled for the same
 * chart before that call.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Runtime.Caching;
using System.Security.Claims;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Activation;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Web;
using System.Web.Services.Description;
using System.Xml;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardService.Model;
using Syncfusion.Dashboard.Encryption;
using System.Resources;
using Syncfusion.ThriftHive.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Syncfusion.Server.Base.Encryption;
using System.Security.Principal;
using System.Web.Security;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
namespace Syncfusion.DashboardService
{
	public partial class DashboardDataProcessor : IDisposable
	{
		/// <summary>
		/// Set Chart Properties From Column Elements Only For Stacked Chart.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public void SetChartSeriesFromColumnElementsAlone(ChartItem chartControl, DataTable resultTable, RelationalEngine dataEngine, Dictionary<string, dynamic> dictionary, List<SchemaInfo> schema)
		{            
            // The chart's ReportName must name a report in the current dashboard, because the
            // lookup result is dereferenced on the next line.
            RelationalReport relationalReport = this.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);          
            // Column elements are split by axis. Each element not marked YAxisSecondary becomes
            // its own series below, while YAxisSecondary elements are only paired with those
            // series by position. Both lists keep the order of ColumnElements.
            List<SchemaInfo> attributeElements = relationalReport.ColumnElements.FindAll(i => i.AxisType != AxisType.YAxisSecondary);
            List<SchemaInfo> yAxisSecondaryElements = relationalReport.ColumnElements.FindAll(i => i.AxisType == AxisType.YAxisSecondary);
            // This table is first the Argument/Values target of the accumulation unpivot; in the
            // other branch it is replaced with a projection for each series.
            DataTable distinctTable = new DataTable();            
           
            // SeriesList is replaced rather than appended to, so keys from an earlier chart are
            // dropped. Only the non-accumulation branch adds to it, so accumulation charts leave
            // it as an empty list.
            this.SeriesList = new List<List<string>>();
            List<string> series = new List<string>();
            Dictionary<string, string> axisOfColumns = new Dictionary<string, string>();
            // Maps a unique column name to its axis name. It is read only for plain charts, when
            // deciding whether a series belongs to the secondary axis.
            axisOfColumns= GetPlotAxisColumnsDetails(chartControl, relationalReport);
            distinctTable.Columns.Add(new DataColumn("Argument", typeof(string)));
            distinctTable.Columns.Add(new DataColumn("Values", typeof(double)));
			// Plot axis preparation runs only for stacked and plain chart widgets; any other
			// widget type skips straight to series building.
			if (chartControl.WidgetType == ItemType.StackedChart)
			{
                this.DefaultPlotAxisFromColumnRowElements(chartControl, resultTable, dataEngine, relationalReport);
			}
			else if (chartControl.WidgetType == ItemType.Chart)
			{
                this.PlotAxisFromColumnRowElements(chartControl, resultTable, dataEngine);
			}
            // Unpivots the result column by column into Argument/Values rows. For example, columns
            // Sales and Profit with rows (10,20) and (30,40) give (Sales,10), (Sales,30),
            // (Profit,20), (Profit,40). Every cell must be convertible to double, because Values
            // is a double column.
            if (IsAccumulationChart(chartControl.Properties.ChartType))
            {
                foreach (DataColumn column in resultTable.Columns)
                {
                    foreach (DataRow row in resultTable.Rows)
                    {
                        object[] values = { column.ColumnName, row[column.ColumnName] };
                        DataRow newrow = distinctTable.NewRow();
                        newrow.ItemArray = values;
                        distinctTable.Rows.Add(newrow);
                    }
                }

                // Fixes the unpivoted table to the invariant culture, so the table's
                // culture-sensitive comparisons do not follow the server culture.
                distinctTable.Locale = CultureInfo.InvariantCulture;
                resultTable = distinctTable;
                // All values share one Values column, so the first column element's format, data
                // type and date format apply to every slice. This needs at least one column
                // element.
                List<FormatSettings> formatListForOther = new List<FormatSettings> { new FormatSettings { ColumnName = "Argument", FormatProp = null, FormatType = DataValueFormat.NoFormat, DataType = "string", ColumnType = FieldType.Attribute, DateFormat = DateTimeFormat.None }, new FormatSettings { ColumnName = "Values", FormatProp = relationalReport.ColumnElements[0].FormatProperties, FormatType = relationalReport.ColumnElements[0].Format, DataType = "double", ColumnType = relationalReport.ColumnElements[0].ColumnType, DateFormat = relationalReport.ColumnElements[0].DateTimeFormat } };
                // Exactly one dictionary entry is added. Its key is the first column element's
                // aggregation text plus its caption, and Add throws if the caller's dictionary
                // already holds that key.
                dictionary.Add(
                    GetAggregationText(relationalReport.ColumnElements[0], dataEngine.ConnectionType) + relationalReport.ColumnElements[0].Caption,
                    this.Serializer.Serialize(
                       new
                       {
                           SeriesData = this.GetProportionChartSeriesData(resultTable, formatListForOther, schema, chartControl.Properties.ChartType, chartControl.Properties.ChartDataLabel, dataEngine)
                       }));
            }
            else
            {
                double sum = 0;
                // Only 100% stacked types need a grand total: the absolute value of every
                // non-string cell across all rows and columns. For example, cells 10, -5 and 15
                // give 30. Every other chart type passes 0.
                if (chartControl.Properties.ChartType == "StackingColumn100" || chartControl.Properties.ChartType == "StackingBar100" || chartControl.Properties.ChartType == "StackingArea100")
                {
                    foreach (System.Data.DataRow row in resultTable.Rows)
                    {
                        for (int i = 0; i < row.ItemArray.Length; i++)
                        {
                            // String cells, such as argument labels, are skipped. DBNull cells are
                            // not strings, so they reach the next line and add 0.
                            if (row[i].GetType() != typeof(System.String))
                            {
                                sum += (row[i] != System.DBNull.Value && row[i] != null) ? Math.Abs(Convert.ToDouble(row[i], CultureInfo.InvariantCulture)) : 0;
                            }
                        }
                    }

                    // An empty or all-zero table would give a total of 0; it is raised to 1 so the
                    // total passed to each series is never zero.
                    if (sum == 0)
                    {
                        sum = 1;
                    }
                }
                
                // Both values live across iterations. position counts attribute elements, so the
                // n-th attribute element is paired with the n-th YAxisSecondary element.
                bool axisRelatedToSecondary = false;
                int position = 0;
                foreach (SchemaInfo column in attributeElements)
                {
                    // Example: attribute elements A, B, C and secondary elements S1, S2 pair A
                    // with S1 and B with S2, and leave C alone. Any secondary element beyond the
                    // attribute count is never plotted.
                    SchemaInfo secondColumn = position < yAxisSecondaryElements.Count ? yAxisSecondaryElements[position] : null;
                    // ToTable(false, ...) keeps every row of the default view, without removing
                    // duplicates, and only the named columns. Each name must exist in resultTable.
                    distinctTable = secondColumn == null
                                        ? resultTable.DefaultView.ToTable(false, column.UniqueColumnName)
                                        : resultTable.DefaultView.ToTable(false, column.UniqueColumnName, secondColumn.UniqueColumnName);
                    // The added DummyX column is empty. It is listed first in formatList as an
                    // unformatted string attribute, ahead of the measure column.
                    distinctTable.Columns.Add("DummyX", typeof(string));
                    List<FormatSettings> formatList = new List<FormatSettings> { new FormatSettings { ColumnName = "DummyX", FormatProp = null, FormatType = DataValueFormat.NoFormat, DataType = "string", ColumnType = FieldType.Attribute, DateFormat = DateTimeFormat.None }, new FormatSettings { ColumnName = column.UniqueColumnName, FormatType = column.Format, FormatProp = column.FormatProperties, ColumnType = column.ColumnType, DataType = column.DataType, DateFormat = column.DateTimeFormat } };

                    // When a secondary column is paired in, its format is appended, so both value
                    // columns of the projection carry format settings.
                    if (secondColumn != null)
                    {
                        FormatSettings formatInfo = new FormatSettings
                        {
                            ColumnName =
                           secondColumn.
                            UniqueColumnName,
                            FormatType =
                            secondColumn.Format,
                            FormatProp =
                            secondColumn.FormatProperties,
                            ColumnType =
                            secondColumn.ColumnType,
                            DataType =
                            secondColumn.DataType,
                            DateFormat =
                            secondColumn.DateTimeFormat
                        };
                        formatList.Add(formatInfo);
                    }
                    
                // Plain charts take the axis from axisOfColumns. First throws
                // InvalidOperationException if the column's unique name has no entry. Stacked
                // charts use the element's own AxisType instead.
                if (chartControl.WidgetType == ItemType.Chart)
                    {
                        axisRelatedToSecondary = axisOfColumns.First(k => k.Key == column.UniqueColumnName).Value.Equals("SecondaryAxis");                           
                    }
                    else
                    {
                        axisRelatedToSecondary = column.AxisType == AxisType.Secondary;                        
                    }
                    // The series key is the custom legend text when legends are shown and
                    // customised. Otherwise it is aggregation text, caption, UniqueStringMarker,
                    // "_" and the unique column name; the unique name keeps keys apart when two
                    // elements share a caption.
                    string data = chartControl.Properties.ShowLegends && chartControl.Properties.IsCustomLegend ?
                                this.CustomizeLegendForRowAndColumnElements(chartControl, column, dataEngine) : GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName;
                    // An empty custom legend text falls back to the same default key, so the key
                    // is never an empty string.
                    data = data.Length == 0 ? GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName : data;                  
                    // AxisName is included only when series are split across both axes and both Y
                    // axes are shown. It names the maximum-value column of the series' axis. A
                    // repeated key, for example two identical custom legends, makes Add throw
                    // ArgumentException.
                    dictionary.Add(
                        data, !this.IsAllSecondary && !this.IsAllPrimary && chartControl.Properties.ShowPrimaryYAxis && chartControl.Properties.ShowSecondaryYAxis ?
                                 this.Serializer.Serialize(new { AxisName = axisRelatedToSecondary ? this.SecondaryAxisMaximumValueColumnName : this.PrimaryAxisMaximumValueColumnName, SeriesData = this.GetChartColumnMeasureData(distinctTable, sum, formatList, column, secondColumn, dataEngine) }) :
                                 this.Serializer.Serialize(new { SeriesData = this.GetChartColumnMeasureData(distinctTable, sum, formatList, column, secondColumn, dataEngine) }));
                    // Keys are collected in plot order. The whole list becomes a single SeriesList
                    // entry after the loop.
                    series.Add(data);  
                    position++;                  
                }             
                this.SeriesList.Add(series);
            }
        }

        /// <summary>
        /// Method to form the chart serializable data to be passed to client side chart control
        /// </summary>
        /// <param name="dictionaryData">dictionary data to hold chart results</param>
        /// <param name="chartData">chart result</param>
        /// <param name="chartControl">chart UI object</param>
        /// <param name="dataEngine">dataengine object which holds the collection of SPs</param>
        /// <param name="comparisonList">the list of comparision prop</param>
        /// <param name="customLegendList">Custom List</param>
        /// <param name="relationalReport">relation report object</param>
        /// <param name="rowCount">rowCount</param>
        /// <param name="schema">collection of schema</param>
        /// <param name="isLoad">whether only the dynamic data is needed</param>
        /// <returns>chart result</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public Dictionary<string, dynamic> GetChartProperties(Dictionary<string, dynamic> dictionaryData, Dictionary<string, dynamic> chartData, ChartItem chartControl, RelationalEngine dataEngine, List<dynamic> comparisonList, List<dynamic> customLegendList, RelationalReport relationalReport, long rowCount, List<SchemaInfo> schema, bool isLoad)
        {
            // Titles, tooltips and the header are read from this looked-up report. The axis model,
            // drill-down flags and measure columns use the relationalReport argument instead.
            RelationalReport reportConfiguration = this.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            List<SelectedFilterValue> selectedFilters = new List<SelectedFilterValue>();
            // Filters are cloned so that the server date and time format conversion changes the
            // copies, not the values stored on chartControl. With no filters, an empty list is
            // serialized.
            if (chartControl.SelectedFilterValues != null && chartControl.SelectedFilterValues.Count != 0)
            {
                selectedFilters.AddRange(chartControl.SelectedFilterValues.Select(i => i.Clone() as SelectedFilterValue).ToList());
                SetCurrentCultureStandardDateFormat(selectedFilters, this.ServerDateFormat, this.ServerTimeFormat);
                selectedFilters[0].UniqueColumnName.ToString().ToUpperInvariant();
            }

            ////use to get the list of attributes to be serialized
            ChartPropertyModel chartAxisPropertyModel = GetChartAxisProperties(relationalReport, 0);
            // Id is always set; every other setting is filled only when isLoad is false. Because
            // ConfigInfo drops null-valued properties, a load call leaves out the reference-typed
            // settings it never set.
            ChartPropSettings settings = new ChartPropSettings();
            settings.Id = chartControl.ReportName;
            if (!isLoad)
            {
                // Unique names are normalized the same way here and in ArgumentColumn,
                // SeriesColumn, the drill-down Item2 and MeasureColumns: upper-cased invariantly,
                // with spaces and parentheses removed. For example, "Order Date (Year)" becomes
                // "ORDERDATEYEAR".
                settings.DateTimeColumns = schema.Where(i => i.DataType == "DateTime" || i.DataType == "date").Select(j => j.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)).ToList();
                settings.Row = chartControl.Row;
                settings.Column = chartControl.Column;
                settings.Page = GetPageNumber(chartControl.Row);
                // FirstOrDefault yields null when there are no row elements or no calculations,
                // and that null is then dropped from the JSON.
                settings.ArgumentColumn = reportConfiguration.RowElements.Select(i => i.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)).FirstOrDefault();
                settings.SeriesColumn = reportConfiguration.Calculations.Select(i => i.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)).FirstOrDefault();
                // Custom X text is ignored while drill-down is allowed. With no row elements and
                // no calculations the title is empty. With exactly one row element it is that
                // element's caption, as it is with several row elements and no calculation;
                // otherwise it is the first calculation's caption, which requires a calculation to exist.
                settings.XTitle = !string.IsNullOrEmpty(chartControl.Properties.XCustomText) && !chartControl.Properties.AllowDrilldown ? chartControl.Properties.XCustomText : (reportConfiguration.RowElements.Count == 0 && reportConfiguration.Calculations.Count == 0 && reportConfiguration.ColumnElements.Count > 1) ? string.Empty : (reportConfiguration.RowElements.Count == 0 && reportConfiguration.Calculations.Count == 0 && reportConfiguration.ColumnElements.Count == 1) ? string.Empty : (reportConfiguration.RowElements.Count == 1 || (reportConfiguration.RowElements.Count > 1 && reportConfiguration.Calculations.Count == 0)) ? reportConfiguration.RowElements[0].Caption : reportConfiguration.Calculations[0].Caption;
                // Custom Y text wins unless drill-down is allowed. With more than one column
                // element the title is "Values"; otherwise it is the aggregated caption of the
                // first column element, which must exist.
                settings.YTitle = !string.IsNullOrEmpty(chartControl.Properties.YCustomText) && !chartControl.Properties.AllowDrilldown ? chartControl.Properties.YCustomText : reportConfiguration.ColumnElements.Count > 1 ? "Values" : GetAggregationText(reportConfiguration.ColumnElements[0], dataEngine.ConnectionType) + reportConfiguration.ColumnElements[0].Caption;
                settings.XType = chartAxisPropertyModel.XType;
                settings.YType = chartAxisPropertyModel.YType;
                settings.XTypeChar = chartAxisPropertyModel.XFormat;
                settings.YTypeChar = chartAxisPropertyModel.YFormat;
                // The four tooltip flags exclude one another. With at least one column element,
                // exactly one of them is true, chosen by whether row elements and calculations
                // exist. With no column elements, all four are false.
                settings.TooltipForColumns = reportConfiguration.RowElements.Count == 0 && reportConfiguration.Calculations.Count == 0 && reportConfiguration.ColumnElements.Count != 0;
                settings.TooltipForRowColumns = reportConfiguration.RowElements.Count != 0 && reportConfiguration.ColumnElements.Count != 0 && reportConfiguration.Calculations.Count == 0;
                settings.TooltipForRowCalc = reportConfiguration.Calculations.Count != 0 && reportConfiguration.ColumnElements.Count != 0 && reportConfiguration.RowElements.Count == 0;
                settings.TooltipForRowColCalc = reportConfiguration.RowElements.Count != 0 && reportConfiguration.ColumnElements.Count != 0 && reportConfiguration.Calculations.Count != 0;
                settings.Argument = reportConfiguration.RowElements.Count != 0 ? reportConfiguration.RowElements[0].Caption : string.Empty;
                settings.Seriesname = reportConfiguration.Calculations.Count != 0 ? reportConfiguration.Calculations[0].Caption : string.Empty;
                settings.CustomLegend = chartControl.Properties.IsCustomLegend && chartControl.Properties.ShowLegends;
                // Drill-down needs more than one row element in relationalReport, since the
                // drilled properties below read its second row element.
                settings.IsDrillDown = chartControl.Properties.AllowDrilldown && relationalReport.RowElements.Count > 1;
                ////used to append custom text to adornment labels in HTML5
                settings.CustomAdornmentText = chartControl.Properties.IsAdornmentCustomText ? " " + chartControl.Properties.AdornmentCustomText : string.Empty;
                // The label formats copied here are cleared at the end of this method, so they
                // must be set for this chart before the call.
                settings.XAxisLabelFormat = this.XAxisLabelFormat;
                settings.YAxisLabelFormat = this.yAxisLabelFormat;
                settings.ShowXAxis = chartControl.Properties.ShowPrimaryXAxis;
                settings.ShowYAxis = chartControl.Properties.ShowPrimaryYAxis;
                settings.ShowSecondaryYAxis = chartControl.Properties.ShowSecondaryYAxis;
                // Only accumulation charts with ShowHeader get a header. It is "yes" when there
                // are several column elements, otherwise the aggregated caption of the single
                // column element; everything else gets an empty string.
                settings.ShowHeader = (chartControl.Properties.ShowHeader && IsAccumulationChart(chartControl.Properties.ChartType)) ? (reportConfiguration.ColumnElements.Count > 1) ? "yes" : GetAggregationText(reportConfiguration.ColumnElements[0], dataEngine.ConnectionType) + reportConfiguration.ColumnElements[0].Caption : string.Empty;
                settings.Properties = chartControl.Properties;
                settings.IsMasterFilter = chartControl.IsMasterFilter;
                settings.SecondaryAxisMaximumValueColumnName = this.SecondaryAxisMaximumValueColumnName;
                settings.PrimaryAxisMaximumValueColumnName = this.PrimaryAxisMaximumValueColumnName;
                settings.IsAllSecondary = this.IsAllSecondary;
                settings.IsAllPrimary = this.IsAllPrimary;
                // Unlike XTitle and YTitle, both axis titles take their custom text even when
                // drill-down is allowed.
                settings.SecondaryAxisTitle = !string.IsNullOrEmpty(chartControl.Properties.SecondaryYAxisCustomText) ? chartControl.Properties.SecondaryYAxisCustomText : this.SecondaryAxisTitle;
                settings.PrimaryAxisTitle = !string.IsNullOrEmpty(chartControl.Properties.YCustomText) ? chartControl.Properties.YCustomText : this.PrimaryAxisTitle;
                settings.ShowSecondaryAxisGridLine = chartControl.Properties.ShowSecondaryAxisGridLine;
                // This is true only for accumulation charts, in three layouts: columns and
                // calculations without rows; more than one column with rows but no calculations;
                // or columns, rows and calculations together. For example, columns alone give
                // false.
                settings.MultipleSeries = (reportConfiguration.ColumnElements.Count > 0 && reportConfiguration.RowElements.Count == 0 && reportConfiguration.Calculations.Count > 0 && IsAccumulationChart(chartControl.Properties.ChartType)) || (reportConfiguration.ColumnElements.Count > 1 && reportConfiguration.RowElements.Count > 0 && reportConfiguration.Calculations.Count == 0 && IsAccumulationChart(chartControl.Properties.ChartType)) || (reportConfiguration.ColumnElements.Count > 0 && reportConfiguration.RowElements.Count > 0 && reportConfiguration.Calculations.Count > 0 && IsAccumulationChart(chartControl.Properties.ChartType));
                settings.ComparisonMultipleSeries = reportConfiguration.Calculations.Count > 0;
                // Each column element becomes a tuple. Its format properties, format string and
                // format name are filled only for measures, while the custom culture is filled for
                // every element.
                settings.ColumnProperties = reportConfiguration.ColumnElements.Select(i => new { Item1 = i.Caption, Item2 = i.ColumnType == FieldType.Measure ? i.FormatProperties : null, Item3 = i.ColumnType == FieldType.Measure ? this.GetStringFormat(i.Format, i.FormatProperties) : string.Empty, Item4 = GetCustomCulture(i.Format, i.FormatProperties).ToString(), Item5 = i.ColumnType == FieldType.Measure ? i.Format.ToString() : string.Empty }).ToList();
                settings.PrimaryAxisFormatProp = new
                {
                    Item1 = chartControl.Properties.PrimaryAxisFormatProperties,
                    Item2 = this.GetStringFormat(chartControl.Properties.PrimaryAxisFormat, chartControl.Properties.PrimaryAxisFormatProperties),
                    Item3 = GetCustomCulture(chartControl.Properties.PrimaryAxisFormat, chartControl.Properties.PrimaryAxisFormatProperties).ToString(),
                    Item4 = chartControl.Properties.PrimaryAxisFormat.ToString()
                };
                settings.SecondaryAxisFormatProp = new
                {
                    Item1 = chartControl.Properties.SecondaryAxisFormatProperties,
                    Item2 = this.GetStringFormat(chartControl.Properties.SecondaryAxisFormat, chartControl.Properties.SecondaryAxisFormatProperties),
                    Item3 = GetCustomCulture(chartControl.Properties.SecondaryAxisFormat, chartControl.Properties.SecondaryAxisFormatProperties).ToString(),
                    Item4 = chartControl.Properties.SecondaryAxisFormat.ToString()
                };
                settings.IsLinked = chartControl.IsLinked;
                // Link data is built from every report element, in the order column elements, row
                // elements, calculations.
                settings.ControlLinkData = GetControlLinkData(chartControl.IsLinked, chartControl.DashboardLinks, reportConfiguration.ColumnElements.Concat(reportConfiguration.RowElements).Concat(reportConfiguration.Calculations).ToList());
                settings.ComparisonChartProp = comparisonList;
                settings.CustomLegends = customLegendList;
                settings.ChartSeriesHeaderName = reportConfiguration.Calculations.Count > 0 ? reportConfiguration.Calculations[0].Key : string.Empty;
                // Drilled properties exist only under the same condition as IsDrillDown. Items 5
                // and 6 both carry the second row element's caption. Because rows then number at
                // least two, Item13 is either empty or "first row caption(aggregated measure
                // caption)".
                settings.DrilledChartProperties = chartControl.Properties.AllowDrilldown && relationalReport.RowElements.Count > 1 ? new
                {
                    Item1 = chartControl.Properties.PieDoughnutCoefficient,
                    Item2 = reportConfiguration.RowElements.Select(i => i.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)).FirstOrDefault(),
                    Item3 = chartControl.Properties.DoughnutSize,
                    Item4 = chartControl.Properties.ChartType,
                    Item5 = relationalReport.RowElements[1].Caption,
                    Item6 = relationalReport.RowElements[1].Caption,
                    Item7 = GetAggregationText(relationalReport.ColumnElements[0], dataEngine.ConnectionType) + relationalReport.ColumnElements[0].Caption,
                    Item8 = chartControl.Properties.PercentageFormat,
                    Item9 = relationalReport.RowElements.Count != 0,
                    Item10 = chartControl.Properties.ShowPrimaryXAxis,
                    Item11 = chartControl.Properties.ShowPrimaryYAxis,
                    Item12 = chartControl.Properties.ShowSecondaryAxisGridLine,
                    Item13 = (chartControl.Properties.ShowHeader && IsAccumulationChart(chartControl.Properties.ChartType)) ? (relationalReport.ColumnElements.Count.Equals(1) && relationalReport.RowElements.Count.Equals(0)) ? string.Empty : relationalReport.RowElements[0].Caption + "(" + GetAggregationText(relationalReport.ColumnElements[0], dataEngine.ConnectionType) + relationalReport.ColumnElements[0].Caption + ")" : string.Empty,
                    Item14 = chartAxisPropertyModel.XType,
                    Item15 = chartAxisPropertyModel.YType,
                    Item16 = chartAxisPropertyModel.XFormat,
                    Item17 = chartAxisPropertyModel.YFormat,
                    Item18 = relationalReport.RowElements.Count,
                    Item19 = true
                } : null;
                //// set descriptive objects : Start
                settings.MeasureColumns = relationalReport.ColumnElements.Select(i => new { Item1 = GetAggregationText(i, dataEngine.ConnectionType) + i.Caption, Item2 = i.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) }).ToList();
                //// set descriptive objects : End
                settings.ActionSetting = this.SetActionSettingValue(settings.IsDrillDown);
            }

            // The two entries are serialized differently: ConfigInfo through Newtonsoft with nulls
            // ignored, and DynamicData on the next line through this.Serializer. Both use Add, so
            // a dictionary that already holds either key makes it throw.
            dictionaryData.Add("ConfigInfo", Newtonsoft.Json.JsonConvert.SerializeObject(settings, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
            ////Serialize the dynamic data for chart rendering
            dictionaryData.Add("DynamicData", this.Serializer.Serialize(new { SelectedFilters = selectedFilters, SeriesList = this.SeriesList, ComparisonList = comparisonList, SeriesCustomLegends = chartControl.Properties.SeriesCustomLegends, CustomLegends = chartControl.Properties.CustomLegends, HasMoreData = this.VirtualScrollingSettings.HasMoreData, TotalCount = this.VirtualScrollingSettings.TotalCount }));
            //// reset the value of types to default
            this.YAxisLabelFormat = this.XAxisLabelFormat = this.yLabel = this.XLabel = string.Empty;
            // The result is the same dictionaryData instance that was passed in, now holding both
            // entries; the incoming chartData value is never read.
            chartData = dictionaryData;
            return chartData;
        }
	}
}
