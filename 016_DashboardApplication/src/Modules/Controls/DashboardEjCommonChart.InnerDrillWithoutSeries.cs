/*
 * Builds the chart series for one drilled-down level of a basic chart that has no series column,
 * with helpers for that path and for designer previews. GetInnerDrillForBasicChartWithoutSeries
 * makes one series per measure column and takes each point from a row of the data table. The x
 * value comes from the row element one level below the selected drill path. For the three stacked
 * bar and line types, helper methods sum absolute measure values per row or per category so that
 * values can be shown as percentages. Other helpers list the distinct values at a row level and
 * turn the selected drill path into filter columns. Most methods read shared instance state such
 * as ChartType, PlotAxisColumns and the primary and secondary axis names.
 */
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using ChartPoints = Syncfusion.Dashboard.JavaScript.DataVisualization.Models.Points;
using System.Windows;
using System.Windows.Controls;
namespace DashboardApplication.Modules.Controls
{

    public partial class DashboardEjCommonChart : DashboardDataControl
    {

        #region Internal Method
        private void GetInnerDrillForBasicChartWithoutSeries(RelationalReport report, DataTable Datatable, ChartProperties ejChart, List<string> selectedValues, Dictionary<string, string> summaryString)
        {
            // Runs before any series is built, and ahead of the checks below that read
            // SecondaryMaxPointYAxisName, PrimaryMaxPointYAxisName, IsAllPrimary and
            // IsAllSecondary.
            PlotAxisSettingsForColumnAndRows(report, Datatable, summaryString);

            // Only columns with AxisType.Measure are counted; each one becomes a separate series,
            // and the same list later feeds the per-row sums.
            var measureColumns = report.ColumnElements.FindAll(i => i.AxisType == AxisType.Measure);

            foreach (var item in measureColumns)
            {
                // yValue is a key/value pair whose Value is the measure's summary caption; when no
                // key matches, FirstOrDefault gives a pair whose Value is null.
                var yValue = summaryString.FirstOrDefault(i => i.Key == item.UniqueColumnName);

                // The x column is the row element at index selectedValues.Count, one level below
                // the drill path. With two selected values it is RowElements[2], so RowElements
                // must have more entries than selectedValues.
                var xAxisPoints = report.RowElements[selectedValues.Count].UniqueColumnName;
                Series chartSeries = GetChartSeries(yValue.Value, item.UniqueColumnName, string.Empty, string.Empty, string.Empty, ejChart);

                // A series gets its own YAxisName only when its caption names one of the two axes
                // and the measures are split across both axes, not all on one side.
                if (SecondaryMaxPointYAxisName.Equals(yValue.Value) || PrimaryMaxPointYAxisName.Equals(yValue.Value))
                {
                    if (!this.IsAllSecondary && !this.IsAllPrimary)
                    {
                        // This name matches the Name given to the secondary axis below, or to the
                        // renamed primary axis, so the series is plotted against that axis.
                        chartSeries.YAxisName = yValue.Value;
                    }
                }

                // An empty table adds no series for this measure, but the axis setup after the
                // loop still runs.
                if (Datatable.Rows.Count > 0)
                {
                    foreach (DataRow dr in Datatable.Rows)
                    {
                        // The row sum covers every measure column, not only the current one, so
                        // each stacked point is shown as its share of the whole stack at that x.
                        double bysumvalue = GetSumValueofStackedSeries(dr, measureColumns);
                        // X becomes "(Null)" for null cells and "(Blanks)" for empty text, and
                        // double quotes become single quotes. Y is 0 for null cells. For stacked
                        // percentage formats, Text is the value over the row sum times 100,
                        // rounded to DecimalPoints: 30 in a row of 30 and -90 gives 30 / 120 * 100
                        // = "25%". Both branches of Text add the custom adornment text after a
                        // space.
                        chartSeries.Points.Add(new Points() { X = dr[xAxisPoints] is DBNull || dr[xAxisPoints] == null ? "(Null)" : string.IsNullOrEmpty(dr[xAxisPoints].ToString()) ? "(Blanks)" : dr[xAxisPoints].ToString().Replace('"', '\''),
                            Y = dr[item.UniqueColumnName] != DBNull.Value && dr[item.UniqueColumnName] != null ? System.Convert.ToDouble(dr[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0,
                            Text = (ChartType == SeriesType.FastStackedBar || ChartType == SeriesType.StackingLine || ChartType == SeriesType.StepStackedLine) && item.FormatProperties.FormatType == DataValueFormat.Percentage ? ((Math.Round((dr[item.UniqueColumnName] != DBNull.Value && dr[item.UniqueColumnName] != null ? Convert.ToDouble(dr[item.UniqueColumnName]) : 0) / bysumvalue * 100, item.FormatProperties.DecimalPoints)) + "%") + (IsAdornmentCustomText ? (" " + AdornmentCustomText) : string.Empty)
                            : GetFormattedTextForBasicChart((dr[item.UniqueColumnName]) != DBNull.Value && dr[item.UniqueColumnName] != null ? System.Convert.ToDouble(dr[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0, item) + (IsAdornmentCustomText ? (" " + AdornmentCustomText) : string.Empty)
                        });
                    }

                    // The chart fills the #point.x# and #point.text# placeholders, so the tooltip
                    // shows the formatted Text rather than the raw Y value.
                    chartSeries.Tooltip.Format = report.RowElements[selectedValues.Count].Caption + " : #point.x#" + "<br/>" + yValue.Value + " : #point.text#";

                    // Explode is false only at the deepest level: with three row elements and two
                    // selected values, 3 - 1 == 2, so there is no further level to drill into.
                    chartSeries.Explode = report.RowElements.Count - 1 == selectedValues.Count ? false : true;
                    ejChart.Series.Add(chartSeries);
                }
            }

            // Both axis names must be set before a second, opposed axis is added; otherwise the
            // chart keeps a single y axis.
            if (!string.IsNullOrEmpty(SecondaryMaxPointYAxisName) && !string.IsNullOrEmpty(PrimaryMaxPointYAxisName))
            {
                IsShowSecondaryAxis = true;
                // When more than one plot column maps to "SecondaryAxis", a single measure name
                // would not fit, so the title uses the generic legend text instead.
                string axisTitle = PlotAxisColumns.Values.Count(i => i.Equals("SecondaryAxis")) > 1 ? ResourceWrapper.LegendTextValues : SecondaryMaxPointYAxisName;
                string priaryTitle = PlotAxisColumns.Values.Count(i => i.Equals("PrimaryAxis")) > 1 ? ResourceWrapper.LegendTextValues : PrimaryMaxPointYAxisName;
                // The new axis is drawn on the opposite side, and its orientation follows the
                // chart type: horizontal for the bar types when IsBasicChartType is set.
                ejChart.Axes.Add(new Syncfusion.Dashboard.JavaScript.DataVisualization.Models.Axis()
                {
                    Visible = ShowSecondaryYAxis,
                    Font = { FontSize = SecondaryValueAxisLabelFontSize, Color = "#636363" },
                    OpposedPosition = true,
                    Orientation = (ChartType == SeriesType.Bar || ChartType == SeriesType.StackingBar || ChartType == SeriesType.FastStackedBar) && IsBasicChartType ? "Horizontal" : "Vertical",
                    Title =
                    {
                        Text = axisTitle,
                        Font =
                        {
                            FontSize = "10",
                            Color = "#636363"
                        }
                    },
                    Name = SecondaryMaxPointYAxisName,
                    MajorGridLines =
                    {
                        Visible = ShowSecondaryAxisGridLine,
                        Color = "#dfdfdf"
                    },
                    AxisLine =
                    {
                        Color = "#bdbdbd"
                    }
                });

                // The primary axis is renamed to PrimaryMaxPointYAxisName so that series given
                // that name in the loop bind to it.
                ejChart.PrimaryYAxis.Name = PrimaryMaxPointYAxisName;
                ejChart.PrimaryYAxis.Title.Text = priaryTitle;
                ejChart.PrimaryYAxis.Orientation = (ChartType == SeriesType.Bar || ChartType == SeriesType.StackingBar || ChartType == SeriesType.FastStackedBar) && IsBasicChartType ? "Horizontal" : "Vertical";
            }
            else if (IsAllSecondary && !IsAllPrimary)
            {
                // When every measure is on the secondary side, no extra axis is added; the primary
                // axis is simply moved to the opposite side.
                ejChart.PrimaryYAxis.OpposedPosition = true;
            }
        }

        /// <summary>
        /// Returns the distinct values of the row element at level, in the order the main data
        /// source yields them, keeping only values that also appear in the given table. Null cells
        /// in both sources map to the same marker string, so they can match each other.
        /// </summary>
        public IEnumerable<string> GetDistinctValuesForColumn(RelationalReport report, DataTable table, int level)
        {
            // The marker is "(Null)" followed by one extra character, which keeps it apart from a
            // real cell holding the text "(Null)".
            string nullString = Convert.ToString("(Null)\x7f");
            string argument = report.RowElements[level].UniqueColumnName;

            var schemaInfoCollection = new List<SchemaInfo>();
            schemaInfoCollection.Add(report.RowElements[level]);

            List<string> values = new List<string>();
            var applyColumnwiseFiltervalues = table.AsEnumerable().Select(i => (i[argument] is DBNull || i[argument] == null) ? nullString : Convert.ToString(i[argument], CultureInfo.InvariantCulture)).Distinct();

            // The data engine is queried with only this one column in the schema list, so it
            // returns the values of that level without the other columns.
            var loadedValues = DataEngine.GetDataFromMainSource(report, schemaInfoCollection).AsEnumerable().Select(i => (i[argument] is DBNull || i[argument] == null) ? nullString : Convert.ToString(i[argument], CultureInfo.InvariantCulture)).Distinct();

            // The result is an intersection that keeps the loaded order; an empty table yields an
            // empty list.
            values.AddRange(loadedValues.Where(item => applyColumnwiseFiltervalues.Any(d => d.Equals(item))));


            return values;
        }
        /// <summary>
        /// Fills dict with one entry per category value in columnCol, holding the sum of absolute
        /// PlotAxis measure values over the rows of that category. It does this only for the three
        /// stacked types. A value repeated in columnCol makes dict.Add throw.
        /// </summary>
        private void GetStackedSeriesValue(RelationalReport report, DataTable Datatable, string argumentColumn, IEnumerable<string> columnCol, string nullString, Dictionary<string, double> dict)
        {
            if (ChartType == SeriesType.FastStackedBar || ChartType == SeriesType.StepStackedLine || ChartType == SeriesType.StackingLine)
            {
                string columnValues = argumentColumn;
                foreach (string col in columnCol)
                {
                    DataTable dTable;
                    var column = report.RowElements.Find(i => i.UniqueColumnName == columnValues);
                    if (column != null && column.ActualDataType == "TimeSpan")
                    {
                        // TimeSpan columns are matched by parsing each value and comparing it with
                        // a typed field, not with a text filter; CopyToDataTable throws when no
                        // row matches.
                        dTable = Datatable.AsEnumerable().Where(row => row.Field<TimeSpan>(columnValues) == TimeSpan.Parse(col)).CopyToDataTable();
                    }
                    else
                    {
                        // The filter escapes "]" in the column name and doubles single quotes in
                        // the value, so a value such as O'Neil becomes 'O''Neil'. Any non-null col
                        // takes the first branch.
                        var condition = col != null ? "[" + columnValues.Replace("]", "\\]") + "] = '" + col.Replace("'", "''") + "'" : string.IsNullOrEmpty(col) ? "[" + columnValues.Replace("]", "\\]") + "]=''" : "Isnull(" + columnValues.Replace("]", "\\]") + ",'') = ''";
                        // The null marker switches the filter to "is Null". The filter is set on
                        // the shared DefaultView and stays in place after this method returns.
                        Datatable.DefaultView.RowFilter = col != nullString ? condition : "[" + columnValues.Replace("]", "\\]") + "] is Null";
                        dTable = Datatable.DefaultView.ToTable();
                    }
                    // The category column is dropped from the copy, so only the measure columns
                    // are read from it below.
                    dTable.Columns.Remove(columnValues);
                    double sumByColumnValues = 0;
                    // This sum uses PlotAxis columns, while the inner-drill path sums Measure
                    // columns.
                    var measureCollection = report.ColumnElements.FindAll(i => i.AxisType == AxisType.PlotAxis);

                    for (int j = 0; j < measureCollection.Count; j++)
                    {
                        foreach (DataRow dr in dTable.Rows)
                        {
                            double yValue = dr[measureCollection[j].UniqueColumnName] != DBNull.Value && dr[measureCollection[j].UniqueColumnName] != null ? Convert.ToDouble(dr[measureCollection[j].UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                            sumByColumnValues += Math.Abs(yValue);
                        }
                    }

                    // A category whose values are all zero is stored as 1, so later divisions give
                    // 0% instead of an infinite or NaN result.
                    if(sumByColumnValues == 0) {
                        sumByColumnValues = 1; // For Avoiding Divide by zero argument exception
                    }

                    dict.Add(col, sumByColumnValues);
                }


            }
        }

        /// <summary>
        /// Returns the sum of absolute values of the given measures in one row for the three
        /// stacked types; other types return 1. For example, measures 20 and -30 give 50.
        /// </summary>
        private double GetSumValueofStackedSeries(DataRow dataRow, List<SchemaInfo> measures)
        {
            double bySumValue = 0;
            if (ChartType == SeriesType.FastStackedBar || ChartType == SeriesType.StepStackedLine || ChartType == SeriesType.StackingLine)
            {
                // Only the measures are counted, so the category cell of the row is not.
                foreach (var measure in measures)
                {
                    bySumValue += dataRow[measure.UniqueColumnName] != DBNull.Value && dataRow[measure.UniqueColumnName] != null ? Math.Abs(System.Convert.ToDouble(dataRow[measure.UniqueColumnName], CultureInfo.InvariantCulture)) : 0;
                }
            }

            // A zero sum also covers non-stacked types, which never enter the loop, so the caller
            // can always divide by the result.
            if(bySumValue == 0) {
                bySumValue = 1; // For Avoiding Divide by zero argument exception
            }
            
            return bySumValue;
        }
       
        //method returns the value as a percentage of the total for its key

        internal static string TotalValue(Dictionary<string, double> dict, string x, double y, int decimalPoints)
        {
            double value;
            // Stays 0 when x is not a key, and then the division gives an infinite or NaN result
            // rather than an exception.
            double nearestKeyGreaterthanX = 0;
            // The first key that equals x as a string wins; dictionary keys are unique, so at most
            // one can match.
            foreach (KeyValuePair<string, double> entry in dict)
            {

                string key = entry.Key;
                value = entry.Value;
                if (key.ToString().Equals(x.ToString()))
                {
                    nearestKeyGreaterthanX = value;
                    break;
                }
            }
            // With y = 30, a stored sum of 120 and decimalPoints = 2, the result is "25.00%". "N"
            // formatting uses the current culture for group and decimal separators.
            return string.Concat((Convert.ToDouble(y) / (Convert.ToDouble(nearestKeyGreaterthanX)) * 100).ToString("N" + decimalPoints) + "%");

        }

        /// <summary>
        /// Turns the selected drill path into filters: selectedValues[i] becomes a filter on
        /// RowElements[i], so the list order must follow the row element order.
        /// </summary>
        private static List<FilterColumn> GetServerModeInnerDrillTable(List<string> selectedValues, RelationalReport report)
        {
            List<FilterColumn> columns = new List<FilterColumn>();
            for (int i = 0; i < selectedValues.Count; i++)
            {
                FilterColumn filterColumn = new FilterColumn();
                var values = new List<string>();
                values.Add(selectedValues[i]);
                filterColumn.ColumnInfo = report.RowElements[i];

                // DateTime columns get an include date filter whose list leaves out "(Null)"; a
                // null selection is carried by HasNull below instead.
                if (filterColumn.ColumnInfo.DataType == "DateTime")
                {
                    filterColumn.DateFilterInfo = new DateFilter
                    {
                        Action = FilterColumnAction.Include,
                        DateFormat = filterColumn.ColumnInfo.DateTimeFormat
                    };
                    filterColumn.DateFilterInfo.DateFilterList.Clear();
                    filterColumn.DateFilterInfo.DateFilterList.AddRange(values.Where(value => value != "(Null)").ToList());
                }
                else
                {
                    // Other types get a text filter that must match the selected value exactly.
                    filterColumn.DimensionFilterInfo = new DimensionFilter();
                    filterColumn.DimensionFilterInfo.Text.AddRange(values);
                    filterColumn.DimensionFilterInfo.Conditions = TextFilterOption.Is;
                }

                // The "(Null)" and "(Blanks)" markers match what the inner-drill path writes into
                // X, so a clicked point maps back to a null or empty filter.
                if (values[0].ToString().Equals("(Null)"))
                {
                    filterColumn.HasNull = true;
                    // This flag is set on the report's own row element, not on a copy, so the
                    // change stays on the report after this call.
                    filterColumn.ColumnInfo.IsSelectAllForAllowFilter = false;
                }
                if (values[0].ToString().Equals("(Blanks)"))
                {
                    filterColumn.HasEmpty = true;
                    filterColumn.ColumnInfo.IsSelectAllForAllowFilter = false;
                }
                columns.Add(filterColumn);
            }
            return columns;
        }

        /// <summary>
        /// Hides the base method. It returns true only when sorting by measure is enabled and the
        /// chart type is one of the four accumulation types.
        /// </summary>
        protected new bool CheckAccumulationSortMeasure(bool isSortMeasureEnable)
        {
            if (isSortMeasureEnable)
            {
                // function which return true in case of sunburst and tree map chart type.
                if (this.ChartType == SeriesType.Treemap
                    || this.ChartType == SeriesType.Sunburst
                    || this.ChartType == SeriesType.Doughnut
                    || this.ChartType == SeriesType.Pie)
                {
                    return true;
                }
            }

            return false;
        }


        #endregion Internal Method
        #region Public Method

        //Method created to getting dummy point to set for chart series, for maintin spcicfy format to preview from designer 
        public static void GetInitialChartSeriesPoints(int number, Syncfusion.Dashboard.JavaScript.DataVisualization.Models.Series chartSeries, SeriesType chartType, DashboardEjCommonChart selctedChart)
        {
            // Stacked bar and line types, outside the comparison chart, get points with percentage
            // Text; every other case gets the same Y values without Text.
            if (!(selctedChart is DashboardEjComparisonChart) && (chartType == SeriesType.FastStackedBar ||
                chartType == SeriesType.StepStackedLine || chartType == SeriesType.StackingLine)) // checking if chart is not a comparison chart and the type is stacked funnel or a stacked stepline or stackline
            {
                // Each supported number adds four points with X values "5", "7", "9" and "11"; any
                // number other than 0, 1 or 2 adds nothing.
                switch (number)
                {
                    case 0: // first dummy set
                        for (int i = 1; i < 5; i++)
                        {
                            ChartPoints interactiveLgPoints = new ChartPoints()
                            {
                                X = i.ToString(CultureInfo.InvariantCulture).Equals("1") ? "5" :
                            i.ToString(CultureInfo.InvariantCulture).Equals("2") ? "7" :
                            i.ToString(CultureInfo.InvariantCulture).Equals("3") ? "9" :
                            i.ToString(CultureInfo.InvariantCulture).Equals("4") ? "11" : "15",
                                Y = i.Equals(1) ? 15 : i.Equals(2) ? 10 : i.Equals(3) ? 17 : i.Equals(4) ? 18 : 25,
                                Text = i.Equals(1) ? "30%" : i.Equals(2) ? "50%" : i.Equals(3) ? "36.17%" : i.Equals(4) ? "50%" : "41.60%"
                            };
                            chartSeries.Points.Add(interactiveLgPoints);
                        }
                        break;
                    case 1: // secound dummy set
                        for (int i = 1; i < 5; i++)
                        {
                            ChartPoints interactiveLgPoints = new ChartPoints()
                            {
                                X = i.ToString(CultureInfo.InvariantCulture).Equals("1") ? "5" :
                            i.ToString(CultureInfo.InvariantCulture).Equals("2") ? "7" :
                            i.ToString(CultureInfo.InvariantCulture).Equals("3") ? "9" :
                            i.ToString(CultureInfo.InvariantCulture).Equals("4") ? "11" : "15",
                                Y = i.Equals(1) ? 35 : i.Equals(2) ? 10 : i.Equals(3) ? 30: i.Equals(4) ? 18 : 35,
                                Text = i.Equals(1) ? "70%" : i.Equals(2) ? "50%" : i.Equals(3) ? "63.83%" : i.Equals(4) ? "50%" : "58.40%"
                            };
                            chartSeries.Points.Add(interactiveLgPoints);
                        }
                        break;
                    case 2: // third dummy set
                        for (int i = 1; i < 5; i++)
                        {
                            ChartPoints interactiveLgPoints = new ChartPoints()
                            {
                                X = i.ToString(CultureInfo.InvariantCulture).Equals("1") ? "5" :
                                i.ToString(CultureInfo.InvariantCulture).Equals("2") ? "7" :
                                i.ToString(CultureInfo.InvariantCulture).Equals("3") ? "9" :
                                i.ToString(CultureInfo.InvariantCulture).Equals("4") ? "11" : "15",
                                Y = i.Equals(1) ? 30 : i.Equals(2) ? 23 : i.Equals(3) ? 60 : i.Equals(4) ? 40 : 37
                            };
                            chartSeries.Points.Add(interactiveLgPoints);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (number)
                {
                    case 0: // first dummy set
                        for (int i = 1; i < 5; i++)
                        {
                            ChartPoints interactiveLgPoints = new ChartPoints()
                            {
                                X = i.ToString(CultureInfo.InvariantCulture).Equals("1") ? "5" :
                                    i.ToString(CultureInfo.InvariantCulture).Equals("2") ? "7" :
                                    i.ToString(CultureInfo.InvariantCulture).Equals("3") ? "9" :
                                    i.ToString(CultureInfo.InvariantCulture).Equals("4") ? "11" : "15",
                                Y = i.Equals(1) ? 15 : i.Equals(2) ? 10 : i.Equals(3) ? 17 : i.Equals(4) ? 18 : 25
                            };
                            chartSeries.Points.Add(interactiveLgPoints);
                        }
                        break;
                    case 1: // secound dummy set
                        for (int i = 1; i < 5; i++)
                        {
                            ChartPoints interactiveLgPoints = new ChartPoints()
                            {
                                X = i.ToString(CultureInfo.InvariantCulture).Equals("1") ? "5" :
                                    i.ToString(CultureInfo.InvariantCulture).Equals("2") ? "7" :
                                    i.ToString(CultureInfo.InvariantCulture).Equals("3") ? "9" :
                                    i.ToString(CultureInfo.InvariantCulture).Equals("4") ? "11" : "15",
                                Y = i.Equals(1) ? 35 : i.Equals(2) ? 10 : i.Equals(3) ? 30 : i.Equals(4) ? 18 : 35
                            };
                            chartSeries.Points.Add(interactiveLgPoints);
                        }
                        break;
                    case 2: // third dummy set
                        for (int i = 1; i < 5; i++)
                        {
                            ChartPoints interactiveLgPoints = new ChartPoints()
                            {
                                X = i.ToString(CultureInfo.InvariantCulture).Equals("1") ? "5" :
                                    i.ToString(CultureInfo.InvariantCulture).Equals("2") ? "7" :
                                    i.ToString(CultureInfo.InvariantCulture).Equals("3") ? "9" :
                                    i.ToString(CultureInfo.InvariantCulture).Equals("4") ? "11" : "15",
                                Y = i.Equals(1) ? 30 : i.Equals(2) ? 23 : i.Equals(3) ? 60 : i.Equals(4) ? 40 : 37

                            };
                            chartSeries.Points.Add(interactiveLgPoints);
                        }
                        break;
                    default:
                        break;
                }

            }
        }
        #endregion Public Method
    }
}
