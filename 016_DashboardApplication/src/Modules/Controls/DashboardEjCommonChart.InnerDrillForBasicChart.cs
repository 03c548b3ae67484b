/*
 * Builds the chart for the next level of a drill-down on a basic chart and hands it to a browser
 * script. The count of values selected so far picks the row element that becomes the X axis. It is
 * also passed to the script as the drill depth, next to breadcrumbs made of the first row caption
 * and those values. Without calculations, each plot-axis column becomes one series over all rows.
 * With calculations, the table is split by each distinct value of the first calculation column,
 * giving one series per value and column that has points. Both paths bind series to primary and
 * secondary axes through the class's max-point axis names before the chart is serialized to JSON.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjCommonChart : DashboardDataControl
    {
        /// <summary>
        /// Fetch Inner drill down for BasicChats
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        private void GetInnerDrillForBasicChart(RelationalReport report, DataTable Datatable, ChartProperties ejChart, List<string> selectedValues)
        {
		    // Maps each plot-axis column's unique name to the caption used for its series, legend
		    // and tooltip.
		    System.Collections.Generic.Dictionary<string, string> plotAxisColumns = new System.Collections.Generic.Dictionary<string, string>();
            System.Collections.Generic.List<string> crumbsValue = new System.Collections.Generic.List<string>();
            // Breadcrumbs start with the caption of the first row element, so RowElements must not
            // be empty; the selected values follow in drill order.
            crumbsValue.Add(report.RowElements[0].Caption.ToString());
            crumbsValue.AddRange(selectedValues);
            SerializeObject serializer = new SerializeObject();
            // Only columns placed on the plot axis produce series; every later loop walks this
            // same list.
            var columnElement = report.ColumnElements.FindAll(i => i.AxisType == AxisType.PlotAxis);

            foreach (var item in columnElement)
            {
                // For HIVE connections the caption carries no summary prefix; otherwise
                // GetSummaryString turns the summary type, or "AGG" for aggregations, into a
                // prefix. Add throws if two plot columns share a unique name.
                plotAxisColumns.Add(item.UniqueColumnName, (DataEngine.ConnectionType == ConnectionProviderType.HIVE ? "" : GetSummaryString(item.IsAggregation ? "AGG" : item.SummaryType.ToString())) + item.Caption);
            }

            // An empty table skips chart building and sends the no-data call at the end instead.
            if (Datatable.Rows.Count != 0)
            {
                string data;
                // With no calculation field there is one series per plot column; otherwise rows
                // are grouped by the first calculation's values.
                if (report.Calculations.Count == 0)
                {
                    PlotAxisSettingsForColumnAndRows(report, Datatable, plotAxisColumns);

                    foreach (var item in columnElement)
                    {
                        // Every key was added to plotAxisColumns from this same column list above,
                        // so the lookup finds the caption for this column.
                        var column = plotAxisColumns.FirstOrDefault(i => i.Key == item.UniqueColumnName);
                        var chartseries = GetChartSeries(column.Value, item.UniqueColumnName, string.Empty, string.Empty, string.Empty, ejChart);
                        // A series is put on a named axis only when its caption matches one of the
                        // max-point axis names and the series are split between primary and
                        // secondary axes.
                        if (SecondaryMaxPointYAxisName.Equals(column.Value) || PrimaryMaxPointYAxisName.Equals(column.Value))
                        {
                            if (!IsAllSecondary && !IsAllPrimary)
                            {
                                chartseries.YAxisName = column.Value;
                            }
                        }
                        if (Datatable.Rows.Count > 0)
                        {
                            foreach (DataRow row in Datatable.Rows)
                            {
                                // The row total over all plot columns is the denominator for
                                // percentage labels. For example, if the values are 30 and 70, the
                                // total is 100, so 30 is labelled "30%" when DecimalPoints is 0.
                                double totalValue = GetSumValueofStackedSeries(row, columnElement);
                                // The X value comes from the row element one level below the
                                // current selection, so RowElements needs more than
                                // selectedValues.Count entries. DBNull or null gives "(Null)", an
                                // empty string gives "(Blanks)", and double quotes become single
                                // quotes. A missing Y becomes 0. Percentage text is used only for
                                // percent-stacked chart types with percentage formatting; other
                                // cases use GetFormattedTextForBasicChart. In both, the custom
                                // adornment text is appended whenever IsAdornmentCustomText is
                                // set.
                                chartseries.Points.Add(new Points() { X = row[report.RowElements[selectedValues.Count].UniqueColumnName] is DBNull || row[report.RowElements[selectedValues.Count].UniqueColumnName] == null ? "(Null)" : string.IsNullOrEmpty(row[report.RowElements[selectedValues.Count].UniqueColumnName].ToString()) ? "(Blanks)" : row[report.RowElements[selectedValues.Count].UniqueColumnName].ToString().Replace('"', '\''), Y = row[((Syncfusion.Dashboard.Base.Data.SchemaInfo)(item)).UniqueColumnName] != DBNull.Value && row[((Syncfusion.Dashboard.Base.Data.SchemaInfo)(item)).UniqueColumnName] != null ? Convert.ToDouble(row[((Syncfusion.Dashboard.Base.Data.SchemaInfo)(item)).UniqueColumnName], CultureInfo.InvariantCulture) : 0, Text = (ChartType == SeriesType.StackingBarPercent || ChartType == SeriesType.StackingBarPercentStacked || ChartType == SeriesType.StackingColumnPercent) && ((Syncfusion.Dashboard.Base.Data.SchemaInfo)(item)).FormatProperties.FormatType == DataValueFormat.Percentage ? System.Math.Round(((row[((Syncfusion.Dashboard.Base.Data.SchemaInfo)(item)).UniqueColumnName] != DBNull.Value && row[((Syncfusion.Dashboard.Base.Data.SchemaInfo)(item)).UniqueColumnName] != null ? Convert.ToDouble(row[((Syncfusion.Dashboard.Base.Data.SchemaInfo)(item)).UniqueColumnName]) : 0) / totalValue) * 100, ((Syncfusion.Dashboard.Base.Data.SchemaInfo)(item)).FormatProperties.DecimalPoints) + "%" + (IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty) : GetFormattedTextForBasicChart(row[((Syncfusion.Dashboard.Base.Data.SchemaInfo)(item)).UniqueColumnName] != DBNull.Value && row[((Syncfusion.Dashboard.Base.Data.SchemaInfo)(item)).UniqueColumnName] != null ? Convert.ToDouble(row[((Syncfusion.Dashboard.Base.Data.SchemaInfo)(item)).UniqueColumnName], CultureInfo.InvariantCulture) : 0, item) + (IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty) });
                            }
                            // #point.x# and #point.text# are left for the chart script to fill in
                            // for each point.
                            chartseries.Tooltip.Format = report.RowElements[selectedValues.Count].Caption + " : #point.x#<br/>" + column.Value + " : #point.text#";
                            // Explode is false only at the last drill level. For example, with 3
                            // row elements and 2 selected values, 3 - 1 == 2 gives false.
                            chartseries.Explode = report.RowElements.Count - 1 == selectedValues.Count ? false : true;
                            ejChart.Series.Add(chartseries);
                        }
                    }
                    // Both max-point axis names must be set for a second axis to be created;
                    // otherwise the only axis change is moving the primary axis to the opposite
                    // side when every series is secondary.
                    if (!string.IsNullOrEmpty(SecondaryMaxPointYAxisName) && !string.IsNullOrEmpty(PrimaryMaxPointYAxisName))
                    {
                        IsShowSecondaryAxis = true;
                        // When more than one plot column is assigned to an axis, that axis gets
                        // the shared localized values title instead of a single column name.
                        string secondaryYAxisTitle = PlotAxisColumns.Values.Count(i => i.Equals("SecondaryAxis")) > 1 ? DashboardApplication.Localization.ResourceWrapper.LegendTextValues : SecondaryMaxPointYAxisName;
                        string primaryYAxisTitle = PlotAxisColumns.Values.Count(i => i.Equals("PrimaryAxis")) > 1 ? DashboardApplication.Localization.ResourceWrapper.LegendTextValues : PrimaryMaxPointYAxisName;

                        ejChart.Axes.Add(new Syncfusion.Dashboard.JavaScript.DataVisualization.Models.Axis()
                        {
                            Visible = ShowSecondaryYAxis,
                            Font = { FontSize = SecondaryValueAxisLabelFontSize, Color = "#636363" },
                            OpposedPosition = true,
                            Orientation = (ChartType == SeriesType.Bar || ChartType == SeriesType.StackingBar || ChartType == SeriesType.StackingBarPercentStacked) && IsBasicChartType ? "Horizontal" : "Vertical",
                            Title = { Text = secondaryYAxisTitle, Font = { FontSize = "10", Color = "#636363" } },
                            Name = SecondaryMaxPointYAxisName,
                            MajorGridLines = { Visible = ShowSecondaryAxisGridLine, Color = "#dfdfdf" },
                            AxisLine = { Color = "#bdbdbd" }
                        });

                        // The primary axis name must equal PrimaryMaxPointYAxisName so series
                        // whose YAxisName was set above attach to it.
                        ejChart.PrimaryYAxis.Name = PrimaryMaxPointYAxisName;
                        ejChart.PrimaryYAxis.Title.Text = primaryYAxisTitle;
                        ejChart.PrimaryYAxis.Orientation = (ChartType == SeriesType.Bar || ChartType == SeriesType.StackingBar) && IsBasicChartType ? "Horizontal" : "Vertical";
                    }
                    else if (IsAllSecondary && !IsAllPrimary)
                    {
                        ejChart.PrimaryYAxis.OpposedPosition = true;
                    }
                }
                else
                {
                    // The first calculation column splits the rows into series, and the next row
                    // level's column supplies the X categories.
                    string seriesField = report.Calculations[0].UniqueColumnName;
                    string argumentColumn = report.RowElements[selectedValues.Count].UniqueColumnName;
                    // Marks null cells in the distinct lists so they can be told apart from empty
                    // strings and given an "is Null" filter below.
                    string nullString = "Null\x7F";
                    string primaryYAxisName = string.Empty, secondaryYAxisName = string.Empty;
                    IEnumerable<string> distinctItemsForColumn = GetDistinctValuesForColumn(report, Datatable, selectedValues.Count);
                    // Distinct values of the series field, converted with the invariant culture,
                    // drive the outer loop: one pass per series value.
                    IEnumerable<string> arguments = Datatable.AsEnumerable().Select(i => (i[seriesField] is DBNull || i[seriesField] == null) ? nullString : Convert.ToString(i[seriesField], CultureInfo.InvariantCulture)).Distinct();
                    // Distinct category values of the X column, passed to GetStackedSeriesValue to
                    // fill per-category totals.
                    IEnumerable<string> values = Datatable.AsEnumerable().Select(i => (i[argumentColumn] is DBNull || i[argumentColumn] == null) ? nullString : Convert.ToString(i[argumentColumn])).Distinct();
                    if (Datatable.Rows.Count > 0)
                    {
                        Dictionary<string, double> yValues = new System.Collections.Generic.Dictionary<string, double>();
                        // Fills yValues with the totals that TotalValue later uses to turn a
                        // point's Y into a percentage of its category.
                        GetStackedSeriesValue(report, Datatable, argumentColumn, values, nullString, yValues);
                        PlotAxisSettingsForColumnsRowsAndCalculations(report, Datatable, seriesField, plotAxisColumns);

                        int dataCount;
                        dataCount = 0;
                        foreach (string value in arguments)
                        {
                            // Caps the series values handled: passes run for dataCount 0 through
                            // 200, so at most 201 values are processed and the rest are dropped.
                            if (dataCount > 200)
                            {
                                break;
                            }
                            // Builds a RowFilter that escapes ']' in the column name and doubles
                            // single quotes in the value. For example, Region and O'Hare give
                            // "[Region] = 'O''Hare'".
                            string argumentValue = value != null ? "[" + seriesField.Replace("]", "\\]") + "]" + " = '" + value.Replace("'", "''") + "'" : string.IsNullOrEmpty(value) ? "[" + seriesField.Replace("]", "\\]") + "]" + "=''" : "Isnull(" + seriesField.Replace("]", "\\]") + ",''" + ")" + " = ''";
                            // The filter is set on the shared table's DefaultView, so it stays in
                            // place after the loop ends.
                            Datatable.DefaultView.RowFilter = value != nullString ? argumentValue : "[" + seriesField.Replace("]", "\\]") + "]" + " is Null";
                            // ToTable copies only the filtered rows, and dropping the series
                            // column from the copy leaves the X and plot columns.
                            DataTable data1 = Datatable.DefaultView.ToTable();
                            data1.Columns.Remove(seriesField);
                            for (int j = 0; j < columnElement.Count; j++)
                            {
                                var column = plotAxisColumns.FirstOrDefault(k => k.Key == columnElement[j].UniqueColumnName);
                                string columnUniqueName = column.Key;
                                string columnCaption = column.Value;
                                // Inside this loop columnElement.Count is at least 1, so the label
                                // is the series value with null shown as "(Null)" and empty as
                                // "(Blanks)".
                                string legendLabel = columnElement.Count > 0 ? value == nullString ? "(Null)" : string.IsNullOrEmpty(value.ToString()) ? "(Blanks)" : value : value == nullString ? "(Null)" : string.IsNullOrEmpty(value.ToString()) ? "(Blanks)" : value;
                                // The legend joins the label, a \x7F separator and the column
                                // caption in parentheses, so the same value on two columns yields
                                // two distinct legends. For example, East and caption C give
                                // East\x7F(C).
                                string legend = columnElement.Count > 0 ? (value == nullString ? "(Null)" : string.IsNullOrEmpty(value.ToString()) ? "(Blanks)" : value) + '\x7F' + '(' + column.Value + ')' : (value == nullString ? "(Null)" : string.IsNullOrEmpty(value.ToString()) ? "(Blanks)" : value);
                                // The series ID uses the column's unique name where the legend
                                // uses its caption.
                                string seriesID = columnElement.Count > 0 ? (value == nullString ? "(Null)" : string.IsNullOrEmpty(value.ToString()) ? "(Blanks)" : value) + '\x7F' + '(' + columnElement[j].UniqueColumnName + ')' : (value == nullString ? "(Null)" : string.IsNullOrEmpty(value.ToString()) ? "(Blanks)" : value);
                                var series = GetChartSeries(legend, seriesID, legendLabel, columnUniqueName, columnCaption, ejChart);
                                // When the legend matches a max-point axis name, the series is
                                // bound to that axis and the column caption is kept as that axis's
                                // title.
                                if (SecondaryMaxPointYAxisName.Equals(legend) || PrimaryMaxPointYAxisName.Equals(legend))
                                {
                                    if (!IsAllSecondary && !IsAllPrimary)
                                    {
                                        series.YAxisName = legend;
                                        if (SecondaryMaxPointYAxisName.Equals(legend))
                                        {
                                            secondaryYAxisName = column.Value;
                                        }
                                        else
                                        {
                                            primaryYAxisName = column.Value;
                                        }
                                    }
                                }

                                int pareto = data1.Rows.Count;
                                int dt = distinctItemsForColumn.Count();
                                // Only for the first series value and first column, under
                                // descending sort, when this value lacks some categories: every
                                // distinct category is first added as a hidden zero point. The
                                // first series then holds all categories. Here a null, the null
                                // marker or an empty item all show as "(Null)".
                                if (dataCount == 0 && j == 0 && pareto < dt && SortType == BarChartSortType.Descending)
                                {
                                    foreach (var item in distinctItemsForColumn)
                                    {
                                        Points values1 = new Points()
                                        {
                                            X = item == null || item == nullString || string.IsNullOrEmpty(item) ? "(Null)" : item,
                                            Y = 0,
                                            Text = string.Empty,
                                            Visible = false
                                        };
                                        series.Points.Add(values1);
                                    }
                                }
                                foreach (DataRow row in data1.Rows)
                                {
                                    // Both sort branches build the same point; they differ only in
                                    // the local name for the category text.
                                    if (SortType != BarChartSortType.None)
                                    {
                                        string categoryValue = row[argumentColumn] is DBNull || row[argumentColumn] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(row[argumentColumn], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(row[argumentColumn], CultureInfo.InvariantCulture).Replace('"', '\'');
                                        double yValue = row[columnElement[j].UniqueColumnName] != DBNull.Value && row[columnElement[j].UniqueColumnName] != null ? Convert.ToDouble(row[columnElement[j].UniqueColumnName], CultureInfo.InvariantCulture) : 0;

                                        // Percentage text comes from TotalValue using the
                                        // category's total in yValues. Other text is formatted
                                        // normally, and in this branch the custom adornment text
                                        // is added only when ShowAdornmentInfo is also set.
                                        series.Points.Add(new Points() { X = row[argumentColumn] is DBNull || row[argumentColumn] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(row[argumentColumn], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(row[argumentColumn], CultureInfo.InvariantCulture).Replace('"', '\''), Y = row[columnElement[j].UniqueColumnName] != DBNull.Value && row[columnElement[j].UniqueColumnName] != null ? Convert.ToDouble(row[columnElement[j].UniqueColumnName], CultureInfo.InvariantCulture) : 0, Text = (ChartType == SeriesType.StackingBarPercent || ChartType == SeriesType.StackingColumnPercent || ChartType == SeriesType.StackingBarPercentStacked) && columnElement[j].FormatProperties.FormatType == DataValueFormat.Percentage ? TotalValue(yValues, categoryValue, yValue, columnElement[j].FormatProperties.DecimalPoints) + (IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty) : GetFormattedTextForBasicChart(row[columnElement[j].UniqueColumnName] != DBNull.Value && row[columnElement[j].UniqueColumnName] != null ? Convert.ToDouble(row[columnElement[j].UniqueColumnName], CultureInfo.InvariantCulture) : 0, columnElement[j]) + (ShowAdornmentInfo && IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty) });

                                    }
                                    else
                                    {
                                        string xValue = row[argumentColumn] is DBNull || row[argumentColumn] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(row[argumentColumn], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(row[argumentColumn], CultureInfo.InvariantCulture).Replace('"', '\'');
                                        double yValue = row[columnElement[j].UniqueColumnName] != DBNull.Value && row[columnElement[j].UniqueColumnName] != null ? Convert.ToDouble(row[columnElement[j].UniqueColumnName], CultureInfo.InvariantCulture) : 0;

                                        series.Points.Add(new Points() { X = row[argumentColumn] is DBNull || row[argumentColumn] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(row[argumentColumn], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(row[argumentColumn], CultureInfo.InvariantCulture).Replace('"', '\''), Y = row[columnElement[j].UniqueColumnName] != DBNull.Value && row[columnElement[j].UniqueColumnName] != null ? Convert.ToDouble(row[columnElement[j].UniqueColumnName], CultureInfo.InvariantCulture) : 0, Text = (ChartType == SeriesType.StackingBarPercent || ChartType == SeriesType.StackingColumnPercent || ChartType == SeriesType.StackingBarPercentStacked) && columnElement[j].FormatProperties.FormatType == DataValueFormat.Percentage ? TotalValue(yValues, xValue, yValue, columnElement[j].FormatProperties.DecimalPoints) + (IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty) : GetFormattedTextForBasicChart(row[columnElement[j].UniqueColumnName] != DBNull.Value && row[columnElement[j].UniqueColumnName] != null ? Convert.ToDouble(row[columnElement[j].UniqueColumnName], CultureInfo.InvariantCulture) : 0, columnElement[j]) + (ShowAdornmentInfo && IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty) });

                                    }
                                    // The tooltip shows the calculation caption with this series
                                    // value, then the category and value placeholders; it is
                                    // reassigned per row with the same text.
                                    series.Tooltip.Format = report.Calculations[0].Caption + " : " + (value == nullString ? "(Null)" : string.IsNullOrEmpty(value.ToString()) ? "(Blanks)" : value) + "<br/>" + report.RowElements[selectedValues.Count].Caption + " : #point.x#<br/>" + column.Value + " : #point.text#";
                                }
                                // Series that got no points, because no row matched and no hidden
                                // points were added, are left out of the chart.
                                if (series.Points.Count > 0)
                                {
                                    ejChart.Series.Add(series);
                                }
                            }
                            // Counts series values, not series, so the cap above is independent of
                            // the number of plot columns.
                            dataCount++;
                        }
                        if (!string.IsNullOrEmpty(SecondaryMaxPointYAxisName) && !string.IsNullOrEmpty(PrimaryMaxPointYAxisName))
                        {
                            IsShowSecondaryAxis = true;
                            // Unlike the first branch, the single-column title here is the caption
                            // recorded when a series was bound to the axis, and it stays empty if
                            // none matched.
                            secondaryYAxisName = PlotAxisColumns.Values.Count(i => i.Equals("SecondaryAxis")) > 1 ? DashboardApplication.Localization.ResourceWrapper.LegendTextValues : secondaryYAxisName;
                            primaryYAxisName = PlotAxisColumns.Values.Count(i => i.Equals("PrimaryAxis")) > 1 ? DashboardApplication.Localization.ResourceWrapper.LegendTextValues : primaryYAxisName;
                            ejChart.Axes.Add(new Syncfusion.Dashboard.JavaScript.DataVisualization.Models.Axis()
                            {
                                Visible = ShowSecondaryYAxis,
                                Font = { FontSize = SecondaryValueAxisLabelFontSize, Color = "#636363" },
                                OpposedPosition = true,
                                Orientation = (ChartType == SeriesType.Bar || ChartType == SeriesType.StackingBar) && IsBasicChartType ? "Horizontal" : "Vertical",
                                Title = { Text = secondaryYAxisName, Font = { FontSize = "10", Color = "#636363" } },
                                Name = SecondaryMaxPointYAxisName,
                                MajorGridLines = { Visible = ShowSecondaryAxisGridLine, Color = "#dfdfdf" },
                                AxisLine = { Color = "#bdbdbd" }
                            });
                            ejChart.PrimaryYAxis.Name = PrimaryMaxPointYAxisName;
                            ejChart.PrimaryYAxis.Title.Text = primaryYAxisName;
                            ejChart.PrimaryYAxis.Orientation = (ChartType == SeriesType.Bar || ChartType == SeriesType.StackingBar) && IsBasicChartType ? "Horizontal" : "Vertical";
                        }
                        else if (IsAllSecondary && !IsAllPrimary)
                        {
                            ejChart.PrimaryYAxis.OpposedPosition = true;
                        }
                    }
                    else
                    {
                        // Adds one series with empty names and no points.
                        var series = GetChartSeries(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, ejChart);
                        ejChart.Series.Add(series);
                    }
                }

                // Replaces any primary axis title set above with the custom text, so those earlier
                // titles do not reach the output.
                ejChart.PrimaryYAxis.Title.Text = this.SecondaryAxisCustomText;
                if (ejChart.Axes.Count > 0)
                {
                    // Axes[0] is the secondary axis added above, because no other axis is added in
                    // this method; its title and font are overwritten here.
                    ejChart.Axes[0].Title.Text = this.SecondaryYAxisCustomText;
                    ejChart.Axes[0].Title.Font.FontFamily = DashboardApplication.Localization.ResourceWrapper.ChartDefaultFontFamily;
                }
                // The X axis title is the caption of the level being drilled into.
                ejChart.PrimaryXAxis.Title.Text = report.RowElements[selectedValues.Count].Caption;
                data = serializer.SerializeToJson(ejChart);
                // Passes the chart JSON, the drill depth and the breadcrumb JSON to the page's
                // renderInnerDrill function without waiting for it.
                WebBrowser.ExecuteScriptAsync("renderInnerDrill(" + data + "," + selectedValues.Count + "," + serializer.SerializeToJson(crumbsValue) + ")");
            }
            else
            {
                // The empty-data call passes a quoted message string in place of chart JSON, with
                // the same depth and breadcrumbs.
                WebBrowser.ExecuteScriptAsync("renderInnerDrill('No Data Available', " + selectedValues.Count + "," + serializer.SerializeToJson(crumbsValue) + ")");
            }
        }
    }
}
