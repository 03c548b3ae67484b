/*
 * Builds placeholder chart models for the dashboard's chart controls and works out data-label
 * visibility and axis label settings for them. GetInitialChart fills a ChartProperties with sample
 * series whose builder comes from the DashboardEjChart, DashboardEjProportionChart or
 * DashboardEjComparisonChart passed in, then hands the points to GetInitialChartSeriesPoints.
 * SetDataLabel compares the control's size with a given size and counts the chart's points to
 * decide whether labels fit. The three PlotAxisSettings methods scan the report's measure columns
 * and record, in PrimaryMaxPointYAxisName and SecondaryMaxPointYAxisName, the label of the value
 * they pick on each axis, along with the IsAllPrimary and IsAllSecondary flags.
 */
namespace DashboardApplication.Modules.Controls
{
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.JavaScript.DataVisualization;
    using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Rendering chart controls using easy charts.
    /// </summary>
    public partial class DashboardEjCommonChart : DashboardDataControl
    {
        /// <summary>
        /// Method will initialize the inital chart model settings for the target chart.
        /// </summary>
        /// <param name="ejChart">Initial model to be intilialized for the chart.</param>
        /// <param name="selctedChart">chart object from which specific chart values to be assigned.</param>
        internal void GetInitialChart(ChartProperties ejChart, DashboardEjCommonChart selctedChart)
        {
            // Each series below comes from the first of these casts that is not null, in this
            // order; the comparison chart is used only when the other two casts are null.
            var combaitlechart = selctedChart as DashboardEjChart;
            var compairlechart = selctedChart as DashboardEjProportionChart;
            var chart = selctedChart as DashboardEjComparisonChart;

            // initial JS chart model for proportion and bubble charts.
            if (this.ChartType == SeriesType.Pie || this.ChartType == SeriesType.Pyramid
                || this.ChartType == SeriesType.Doughnut || this.ChartType == SeriesType.Funnel || this.ChartType == SeriesType.Bubble)
            {
                if (selctedChart != null)
                {
                    // In this branch the comparison builder receives ejChart, while in the loop
                    // further down it receives null for that argument.
                    var serie = combaitlechart != null ? combaitlechart.GetChartSeries(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, ejChart) :
                                compairlechart != null ? compairlechart.GetChartSeries(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, ejChart) :
                                chart.GetComparisonChartSeries(string.Empty, null, ejChart);
                    // Adds five sample points with X "1" to "5". For bubbles, odd items get Y and
                    // Size of itemOrder + 2 and even items get itemOrder, giving (1,3,3), (2,2,2),
                    // (3,5,5), (4,4,4), (5,7,7); other types get Y = itemOrder and Size 0.
                    for (var itemOrder = 1; itemOrder < 6; itemOrder++)
                    {
                        var item = new Syncfusion.Dashboard.JavaScript.DataVisualization.Models.Points
                        {
                            X = itemOrder.ToString(CultureInfo.InvariantCulture),
                            Y = this.ChartType == SeriesType.Bubble ? (itemOrder % 2) != 0 ?
                                itemOrder + 2 : itemOrder : itemOrder,
                            Size = this.ChartType == SeriesType.Bubble ? (itemOrder % 2) != 0 ?
                                itemOrder + 2 : itemOrder : 0
                        };
                        serie.Points.Add(item);
                    }

                    // Labels stay hidden on the placeholder, and smart label placement is turned
                    // on for every proportion type but not for bubbles.
                    serie.Marker.DataLabel.Visible = false; 
                    serie.EnableSmartLabels = this.ChartType != SeriesType.Bubble;
                    ejChart.Series.Add(serie);
                }
            }
            else
            {
                // Size is written as an invariant-culture string: an ActualHeight of 405 with
                // ScalingFactorY 1.5 gives (405 - 5) / 100 * 1.5 = "6". A zero or negative size
                // leaves the model's existing value.
                if (this.ActualHeight > 0)
                {
                    ejChart.Size.Height = Convert.ToString((this.ActualHeight - 5) / 100 * this.ScalingFactorY, CultureInfo.InvariantCulture);
                }

                if (this.ActualWidth > 0)
                {
                    ejChart.Size.Width = Convert.ToString((this.ActualWidth - 5) / 100 * this.ScalingFactorX, CultureInfo.InvariantCulture);
                }
                
                ejChart.Margin = new Margin
                {
                    Bottom = -5,
                    Left = 5,
                    Top = -5
                };


                // Runs at most three passes. Stacking types get a third, Line series only when the
                // chart is not a DashboardEjChart, and all other types stop after two series.
                for (var sertype = 0; sertype < 3; sertype++)
                {
                    var serie = combaitlechart != null ? combaitlechart.GetChartSeries(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, ejChart) :
                                compairlechart != null ? compairlechart.GetChartSeries(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, ejChart) :
                                chart.GetComparisonChartSeries(string.Empty, null, null);

                    //// rendering for stacked chart types.
                    if (this.ChartType == SeriesType.StackingColumn || this.ChartType == SeriesType.StackingBar || this.ChartType == SeriesType.StackingArea)
                    {
                        serie.Name = "Series" + sertype;
                        serie.Type = this.ChartType;

                        if (combaitlechart != null)
                        {
                            // Ends the whole method on the third pass; because nothing follows the
                            // loop, the two series already added stay in ejChart.
                            if (sertype == 2)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // For non-DashboardEjChart stacking charts the third series becomes a
                            // line overlaid on the two stacked series.
                            serie.Type = sertype.Equals(2) ? SeriesType.Line : this.ChartType;
                        }

                        GetInitialChartSeriesPoints(sertype, serie, this.ChartType, chart);
                    }
                    else if (this.ChartType == SeriesType.StackingColumn100 || this.ChartType == SeriesType.StackingBar100
                        || this.ChartType == SeriesType.StackingArea100)
                    {
                        serie.Name = "Series" + sertype;
                        serie.Type = this.ChartType;

                        // A DashboardEjChart gets two 100% stacked series; any other chart gets a
                        // third one of the same stacked type.
                        if (combaitlechart != null && sertype == 2)
                        {
                            break;
                        }

                        GetInitialChartSeriesPoints(sertype, serie, this.ChartType, chart);
                        // Tooltips show the point's x value, then its text.
                        serie.Tooltip.Format = "#point.x# : #point.text#";
                    }
                    else
                    {
                        // Basic types keep two series: Series0 of the chart's own type and Series1
                        // drawn as a line.
                        if (sertype == 2)
                        {
                            break;
                        }

                        serie.Name = "Series" + sertype;
                        serie.Type = sertype.Equals(0) ? this.ChartType : SeriesType.Line;

                        // The comparison chart's line series is bound to an extra axis named
                        // "Series1" on the opposite side. It is laid out horizontally only for Bar
                        // or StackingBar basic charts, and its visibility, font size and grid
                        // lines follow the control's secondary-axis settings.
                        if (chart != null && sertype == 1)
                        {
                            serie.YAxisName = "Series1";
                            ejChart.Axes.Add(new Axis
                            {
                                Visible = this.ShowSecondaryYAxis,
                                Font = { FontSize = this.SecondaryValueAxisLabelFontSize, Color = "#636363" },
                                OpposedPosition = true,
                                Orientation = (this.ChartType == SeriesType.Bar || this.ChartType == SeriesType.StackingBar) && this.IsBasicChartType ? "Horizontal" : "Vertical",
                                Title = { EnableTrim = true, Font = { FontSize = "10", Color = "#636363" } },
                                Name = "Series1",
                                MajorGridLines = { Visible = this.ShowSecondaryAxisGridLine, Color = "#dfdfdf" },
                                AxisLine = { Color = "#bdbdbd" }
                            });
                        }

                        GetInitialChartSeriesPoints(sertype, serie, (SeriesType)serie.Type, chart);
                    }

                    //// Set data label norms for different chart type.
                    switch (serie.Type)
                    {
                        // Column, StackingArea and the grouped types below all get bottom-aligned,
                        // centred labels; any other type, such as Bar or the 100% stacked types,
                        // keeps the library's default alignment.
                        case SeriesType.Column:
                            serie.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Bottom;
                            serie.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Center;
                            break;
                        case SeriesType.StackingArea:
                            serie.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Center;
                            serie.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Bottom;
                            break;
                        case SeriesType.Area:
                        case SeriesType.Line:
                        case SeriesType.Spline:
                        case SeriesType.Scatter:
                        case SeriesType.Bubble:
                        case SeriesType.SplineArea:
                        case SeriesType.StackingColumn:
                            serie.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Bottom;
                            serie.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Center;
                            break;
                    }

                    // This overrides the flag GetChartSeries returned, for every series in this
                    // branch.
                    serie.EnableSmartLabels = true;

                    ejChart.Series.Add(serie);

                    //// dataTextRendering setting for easy charts.
                    if (serie.Type == SeriesType.Line && this.ChartType == SeriesType.Column)
                    {
                        // Set once a line series is combined with a Column chart.
                        ejChart.DisplayTextRendering = "TextHideForSamepointsMeetInChart";
                    }

                }
            }
        }

        /// <summary>
        /// Method will set the Data Label for the specific chart type.
        /// </summary>
        /// <param name="ejChart">Chart object to be initialized.</param>
        /// <param name="height">Actual Height of the dashboard control.</param>
        /// <param name="width">Actual Width of the dashboard control.</param>
        internal void SetDataLabel(ChartProperties ejChart, double height, double width)
        {
            // Nothing changes unless labels are already on or the control is in design mode.
            // Because ShowAdornmentInfo is overwritten below, once this turns labels off, later
            // calls outside design mode stop here.
            if (!this.ShowAdornmentInfo && !this.IsInControlDesign)
            {
                return;
            }

            // Total number of points across all series, used as the label density measure.
            var seriesLength = 0;
            ejChart.Series.ForEach(item =>
            {
                seriesLength += item.Points.Count;
            });

            // Both offsets are the control's size as a whole percentage of the given height and
            // width, e.g. ActualWidth 300 of width 1000 gives 30.
            var heightOffset = Math.Round((this.ActualHeight / height) * 100);
            var widthOffset = Math.Round((this.ActualWidth / width) * 100);
            bool isadornmentVisible;
            
            // Labels are hidden if either side is 15% or less. Above that, the allowed point count
            // grows with width: under 8 up to 20%, under 12 up to 25%, under 15 up to 30%, under
            // 18 up to 35%, under 20 up to 40%, under 25 beyond. At 30% with 10 points, labels
            // show.
            if (heightOffset <= 15 || widthOffset <= 15)
            {
                isadornmentVisible = false;
            }
            else if (widthOffset <= 20)
            {
                if (seriesLength < 8)
                {
                    isadornmentVisible = true;
                }
                else
                {
                    isadornmentVisible = false;
                }
            }
            else if (widthOffset <= 25)
            {
                if (seriesLength < 12)
                {
                    isadornmentVisible = true;
                }
                else
                {
                    isadornmentVisible = false;
                }
            }
            else if (widthOffset <= 30)
            {
                if (seriesLength < 15)
                {
                    isadornmentVisible = true;
                }
                else
                {
                    isadornmentVisible = false;
                }
            }
            else if (widthOffset <= 35)
            {
                if (seriesLength < 18)
                {
                    isadornmentVisible = true;
                }
                else
                {
                    isadornmentVisible = false;
                }
            }
            else if (widthOffset <= 40)
            {
                if (seriesLength < 20)
                {
                    isadornmentVisible = true;
                }
                else
                {
                    isadornmentVisible = false;
                }
            }
            else
            {
                if (seriesLength < 25)
                {
                    isadornmentVisible = true;
                }
                else
                {
                    isadornmentVisible = false;
                }
            }

            // The result is written both to the control's state and to the common series options,
            // and AdornmentCalculation is cleared.
            this.ShowAdornmentInfo = isadornmentVisible;
            ejChart.CommonSeriesOptions.Marker.DataLabel.Visible = this.ShowAdornmentInfo;
            this.IsAdornmentModeEnabled = isadornmentVisible;
            this.AdornmentCalculation = false;
        }

        /// <summary>
        /// Method will helps to arrange certain values used in chart columns.
        /// </summary>
        /// <param name="report">Specified Report object.</param>
        /// <param name="tempDt">Data tables.</param>
        /// <param name="seriesField">Series field.</param>
        /// <param name="summaryString">summary functions.</param>
        internal void PlotAxisSettingsForColumnsRowsAndCalculations(RelationalReport report, DataTable tempDt, string seriesField, Dictionary<string, string> summaryString)
        {
            double? maxPointYAxis_F = 0;
            double? maxPointYAxis_S = 0;
            double? yAD1_F = 0;
            double? yAD1_S = 0;
            this.SecondaryMaxPointYAxisName = string.Empty;
            this.PrimaryMaxPointYAxisName = string.Empty;
            // Both flags are false when PlotAxisColumns is null, and both are true when it is
            // empty.
            this.IsAllSecondary = this.PlotAxisColumns != null && this.PlotAxisColumns.Values.All(i => i.Equals("SecondaryAxis"));
            this.IsAllPrimary = this.PlotAxisColumns != null && this.PlotAxisColumns.Values.All(i => i.Equals("PrimaryAxis"));
            // Null and DBNull series values map to this marker, which differs from a real "(Null)"
            // text value, so they can be filtered with "is Null" below.
            var nullString = "(Null)\u007F";
            // One pass per distinct series value, compared as invariant-culture strings.
            var distinctRecords = tempDt.AsEnumerable().Select(i => !(i[seriesField] is DBNull) && i[seriesField] != null ? Convert.ToString(i[seriesField], CultureInfo.InvariantCulture) : nullString).Distinct();
            var columnValues = report.ColumnElements.FindAll(i => i.AxisType == AxisType.ColumnValue);
            foreach (var items in distinctRecords)
            {
                // Escapes the column name's closing brackets and doubles the value's single quotes
                // for the RowFilter syntax, e.g. O'Brien becomes [Region] = 'O''Brien'.
                var filter = items != null
                 ? "[" + seriesField.Replace("]", "\\]") + "] = '" + items.Replace("'", "''") + "'"
                 : "Isnull(" + seriesField.Replace("]", "\\]") + ",'') = ''";
                tempDt.DefaultView.RowFilter = items != nullString ? filter
                    : "[" + seriesField.Replace("]", "\\]") + "] is Null";
                // ToTable copies the filtered rows. The last filter stays set on
                // tempDt.DefaultView after the method returns.
                var dataTable = tempDt.DefaultView.ToTable();
                // The series column is dropped from the copy only; tempDt keeps it.
                dataTable.Columns.Remove(seriesField);

                foreach (var valueitem in columnValues)
                {
                    // A measure with no entry in summaryString gives a default pair whose Value is
                    // null, which yields "()" in the label.
                    var summaryValue = summaryString.FirstOrDefault(j => j.Key == valueitem.UniqueColumnName);
                    var yAxisname = columnValues.Count > 0 ? (items == nullString ? "(Null)" : string.IsNullOrEmpty(items) ? "(Blanks)" : items) + "\u007F(" + summaryValue.Value + ")" : items == nullString ? "(Null)" : string.IsNullOrEmpty(items) ? "(Blanks)" : items;
                    foreach (DataRow drow in dataTable.Rows)
                    {
                        // A measure counts as secondary only when PlotAxisColumns maps it to
                        // "SecondaryAxis"; unmapped measures go to the primary side.
                        if (this.PlotAxisColumns != null && this.PlotAxisColumns.ContainsKey(valueitem.UniqueColumnName) && this.PlotAxisColumns[valueitem.UniqueColumnName].Equals("SecondaryAxis"))
                        {
                            // Null or DBNull cells count as 0.
                            yAD1_F = drow[valueitem.UniqueColumnName] != DBNull.Value && drow[valueitem.UniqueColumnName] != null ? Convert.ToDouble(drow[valueitem.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                            // The first measure column always replaces the name and maximum, even
                            // with a smaller value, so each row's first-column value resets the
                            // running maximum. Later columns win ties here with >=.
                            if (columnValues.IndexOf(valueitem) == 0 || yAD1_F >= maxPointYAxis_F)
                            {
                                this.SecondaryMaxPointYAxisName = yAxisname;
                                maxPointYAxis_F = yAD1_F;
                            }
                        }
                        else
                        {
                            yAD1_S = drow[valueitem.UniqueColumnName] != DBNull.Value && drow[valueitem.UniqueColumnName] != null ? Convert.ToDouble(drow[valueitem.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                            // The primary side uses a strict >, so on a tie the earlier label is
                            // kept. With primary columns A then B and a row A=5, B=8, the name
                            // ends on B's label and the maximum is 8.
                            if (columnValues.IndexOf(valueitem) == 0 || yAD1_S > maxPointYAxis_S)
                            {
                                this.PrimaryMaxPointYAxisName = yAxisname;
                                maxPointYAxis_S = yAD1_S;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method will helps to arrange certain values used in chart columns.
        /// </summary>
        /// <param name="report">Specified Report object.</param>
        /// <param name="ItemsSource">Items source.</param>
        /// <param name="seriesField">Series field.</param>
        /// <param name="summaryString">summary functions.</param>
        internal void PlotAxisSettingsForColumnsAndCalculations(RelationalReport report, DataTable ItemsSource, string seriesField, Dictionary<string, string> summaryString)
        {
            // Same scan as the method above, but row by row over a sorted table instead of per
            // distinct series value, so one series value can appear in several rows.
            double maxPointYAxis_F = 0;
            double maxPointYAxis_S = 0;
            double yAD1_F = 0;
            double yAD1_S = 0;
            this.SecondaryMaxPointYAxisName = string.Empty;
            this.PrimaryMaxPointYAxisName = string.Empty;
            this.IsAllSecondary = this.PlotAxisColumns != null ? this.PlotAxisColumns.Values.All(i => i.Equals("SecondaryAxis")) : false;
            this.IsAllPrimary = this.PlotAxisColumns != null ? this.PlotAxisColumns.Values.All(i => i.Equals("PrimaryAxis")) : false;
            // Rows are visited in the order GetSortingMeasureChartTable returns them, which
            // decides the winner of the first-column resets and ties.
            var dtSort = this.GetSortingMeasureChartTable(ItemsSource);
            var columnValues = report.ColumnElements.FindAll(i => i.AxisType == AxisType.ColumnValue);
            foreach (DataRow drow in dtSort.Rows)
            {
                foreach (var valueitem in columnValues)
                {
                    var summaryValue = summaryString.FirstOrDefault(i => i.Key == valueitem.UniqueColumnName);
                    var yAxisname = columnValues.Count > 0 ? (!(drow[seriesField] is DBNull) && drow[seriesField] != null ? string.IsNullOrEmpty(Convert.ToString(drow[seriesField], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(drow[seriesField], CultureInfo.InvariantCulture) : "(Null)") + "\u007F(" + summaryValue.Value + ")" : !(drow[seriesField] is DBNull) && drow[seriesField] != null ? string.IsNullOrEmpty(Convert.ToString(drow[seriesField], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(drow[seriesField], CultureInfo.InvariantCulture) : "(Null)";
                    if (this.PlotAxisColumns != null && this.PlotAxisColumns.ContainsKey(valueitem.UniqueColumnName) && this.PlotAxisColumns[valueitem.UniqueColumnName].Equals("SecondaryAxis"))
                    {
                        yAD1_F = drow[valueitem.UniqueColumnName] != DBNull.Value && drow[valueitem.UniqueColumnName] != null ? Convert.ToDouble(drow[valueitem.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                        // Same rules as above: the first measure always overwrites, and later
                        // secondary measures win ties.
                        if (columnValues.IndexOf(valueitem) == 0 || yAD1_F >= maxPointYAxis_F)
                        {
                            this.SecondaryMaxPointYAxisName = yAxisname;
                            maxPointYAxis_F = yAD1_F;
                        }
                    }
                    else
                    {
                        yAD1_S = drow[valueitem.UniqueColumnName] != DBNull.Value && drow[valueitem.UniqueColumnName] != null ? Convert.ToDouble(drow[valueitem.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                        if (columnValues.IndexOf(valueitem) == 0 || yAD1_S > maxPointYAxis_S)
                        {
                            this.PrimaryMaxPointYAxisName = yAxisname;
                            maxPointYAxis_S = yAD1_S;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method will helps to arrange certain values used in chart columns and rows.
        /// </summary>
        /// <param name="report">Specified Report object.</param>
        /// <param name="ItemsSource">Items source.</param>
        /// <param name="summaryString">summary functions.</param>
        internal void PlotAxisSettingsForColumnAndRows(RelationalReport report, DataTable ItemsSource, Dictionary<string, string> summaryString)
        {
            // Works per measure column rather than per row: each column's largest value is
            // compared against the others, and the label stored is the column's summary string
            // alone.
            double? maxPointYAxis_F = 0;
            double? maxPointYAxis_S = 0;
            double? yAD1_F = 0;
            double? yAD1_S = 0;
            this.SecondaryMaxPointYAxisName = string.Empty;
            this.PrimaryMaxPointYAxisName = string.Empty;
            this.IsAllSecondary = this.PlotAxisColumns != null ? this.PlotAxisColumns.Values.All(i => i.Equals("SecondaryAxis")) : false;
            this.IsAllPrimary = this.PlotAxisColumns != null ? this.PlotAxisColumns.Values.All(i => i.Equals("PrimaryAxis")) : false;
            var dtSort = this.GetSortingMeasureChartTable(ItemsSource);
            var columnValues = report.ColumnElements.FindAll(i => i.AxisType == AxisType.ColumnValue);
            foreach (var valueitem in columnValues)
            {
                if (this.PlotAxisColumns != null && this.PlotAxisColumns.ContainsKey(valueitem.UniqueColumnName) && this.PlotAxisColumns[valueitem.UniqueColumnName].Equals("SecondaryAxis"))
                {
                    double newData;
                    // The maximum is taken only when the column has at least one non-null cell;
                    // otherwise yAD1_F keeps the value from the previous secondary column, or 0.
                    if (dtSort.Rows.Cast<DataRow>().Where(m => m[valueitem.UniqueColumnName] != DBNull.Value && m[valueitem.UniqueColumnName] != null).ToList().Count > 0)
                    {
                        // Cells are parsed with invariant float and thousands rules; a cell that
                        // fails to parse counts as 0 because TryParse leaves newData at 0.
                        yAD1_F = dtSort.Rows.Cast<DataRow>().Where(m => m[valueitem.UniqueColumnName] != DBNull.Value && m[valueitem.UniqueColumnName] != null).Max(m => double.TryParse(Convert.ToString(m[valueitem.UniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out newData) ? Convert.ToDouble(m[valueitem.UniqueColumnName], CultureInfo.InvariantCulture) : newData);
                    }

                    if (columnValues.IndexOf(valueitem) == 0 || yAD1_F >= maxPointYAxis_F)
                    {
                        // The stored name is the column's summary text, or null if summaryString
                        // has no entry for it.
                        this.SecondaryMaxPointYAxisName = summaryString.FirstOrDefault(i => i.Key == valueitem.UniqueColumnName).Value;
                        maxPointYAxis_F = yAD1_F;
                    }
                }
                else
                {
                    double newData;
                    if (dtSort.Rows.Cast<DataRow>().Where(m => m[valueitem.UniqueColumnName] != DBNull.Value && m[valueitem.UniqueColumnName] != null).ToList().Count > 0)
                    {
                        // Same parse-or-zero maximum for primary columns; with no non-null cells
                        // yAD1_S keeps its previous value.
                        yAD1_S = dtSort.Rows.Cast<DataRow>().Where(m => m[valueitem.UniqueColumnName] != DBNull.Value && m[valueitem.UniqueColumnName] != null).Max(m => double.TryParse(Convert.ToString(m[valueitem.UniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out newData) ? Convert.ToDouble(m[valueitem.UniqueColumnName], CultureInfo.InvariantCulture) : newData);
                    }

                    // Strict > keeps the earlier column on a tie, while the first column always
                    // takes the name.
                    if (columnValues.IndexOf(valueitem) == 0 || yAD1_S > maxPointYAxis_S)
                    {
                        this.PrimaryMaxPointYAxisName = summaryString.FirstOrDefault(i => i.Key == valueitem.UniqueColumnName).Value;
                        maxPointYAxis_S = yAD1_S;
                    }
                }
            }
        }
    }
}
