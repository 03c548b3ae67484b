/*
 * Turns a chart widget's report result table into axis choices and serialized series data.
 * PlotAxisFromCalculationElements and SetChartSeriesFromRowColumnElements both find the report
 * named by the chart and read its per-column axis map. They share instance state: the primary and
 * secondary axis label names, the axis titles, the IsAllPrimary and IsAllSecondary flags and
 * SeriesList. SetChartSeriesFromRowColumnElements reads the label names and flags as they stand
 * when it runs, after its own axis step for stacked column and waterfall widgets. The per-row
 * point builders turn null cells into 0, (Null) or (Blanks), and the two static helpers show a
 * value as a percentage of its group's total.
 */
namespace Syncfusion.DashboardService
{
#region Usings

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Web.Script.Serialization;
    using Syncfusion.DashboardService.Model;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Widgets;
    

#endregion

    /// <summary>
    /// Class DashboardDataProcessor
    /// </summary>
    public partial class DashboardDataProcessor : IDisposable
    {
        #region ChartMethods

        /// <summary>
        /// Plots the axis from calculation elements.
        /// </summary>
        /// <param name="chartControl">The chart control.</param>
        /// <param name="resultTable">The result table.</param>
        /// <param name="dataEngine">The data engine.</param>
        public void PlotAxisFromCalculationElements(ChartItem chartControl, DataTable resultTable, RelationalEngine dataEngine)
        {
            // These are running maxima. maxforsecondary and max hold the best value chosen so far
            // on each axis, and max2 and max1 hold the current column's maximum. Because the
            // running maxima start at 0, a column whose values are all negative never wins.
            double maxforsecondary = 0;
            double max1 = 0;
            double max = 0;
            double max2 = 0;
            // Both names are cleared first. If no column wins on an axis, its name stays empty and
            // the titles at the end are left as they were.
            this.SecondaryAxisMaximumValueColumnName = string.Empty;
            this.PrimaryAxisMaximumValueColumnName = string.Empty;
            String secondary_caption = string.Empty;
            String primary_caption = string.Empty;
            // The report whose name the chart holds supplies the calculation and column elements
            // used below.
            RelationalReport report = this.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            // Row filters are set on this copy's own DefaultView, so resultTable's view is not
            // changed by the filtering below.
            DataTable filterTable = resultTable.Copy();
            // For Individual Axis
            Dictionary<string, string> plotAxis = new Dictionary<string, string>();
            // Maps plotted columns to PrimaryAxis or SecondaryAxis. Its keys may be captions or
            // unique column names, which the loop below evens out. The empty dictionary created
            // just above is replaced here.
            plotAxis = GetPlotAxisColumnsDetails(chartControl, report);
            // SetChartSeriesFromRowColumnElements reads these two flags to decide whether each
            // series carries an axis label.
            this.IsAllSecondary = plotAxis != null && plotAxis.Values.All(i => i.Equals("SecondaryAxis"));
            this.IsAllPrimary = plotAxis != null && plotAxis.Values.All(i => i.Equals("PrimaryAxis"));
            // Keys that match a column caption are re-keyed to that column's unique name and keep
            // their axis value, so later lookups by UniqueColumnName find them.
            foreach (SchemaInfo column in report.ColumnElements)
            {
                // This loop iterates a snapshot made by ToDictionary, because removing and adding
                // keys on plotAxis while enumerating it directly would throw.
                foreach (var keyvalue in plotAxis.ToDictionary(i => i.Key, i => i.Value))
                {
                    if (keyvalue.Key == column.Caption)
                    {
                        // The re-key is skipped when the unique name is already a key, so Add
                        // cannot hit a duplicate key.
                        if (plotAxis.Keys.All(i => !i.Equals(column.UniqueColumnName)))
                        {
                            plotAxis.Remove(keyvalue.Key);
                            plotAxis.Add(column.UniqueColumnName, keyvalue.Value);
                        }
                    }
                }
            }

            // Each calculation column splits the data. For every distinct value it holds, the
            // matching rows are scanned column by column to find which column and split value
            // reach the highest maximum on each axis.
            foreach (SchemaInfo schema in report.Calculations)
            {
                string column = schema.UniqueColumnName;
                foreach (object values in GetDistinctValuesForBasicChart(resultTable, column))
                {
                    bool IsDbNullValue = values is DBNull;
                    // Builds the DataView filter for the current split value. Closing brackets in
                    // the column name are escaped, and single quotes in the value are doubled, so
                    // the value it's becomes 'it''s'. A null value filters with Is Null instead.
                    filterTable.DefaultView.RowFilter = (values != null) ? "[" + column.Replace("]", "\\]") + "] = " + "'" + (string.IsNullOrEmpty(Convert.ToString(values, CultureInfo.InvariantCulture)) ? values : values.ToString().Replace("'", "''")) + "'" : "[" + column.Replace("]", "\\]") + "]" + "Is Null";
                    foreach (SchemaInfo colName in report.ColumnElements)
                    {
                        // These are the distinct values of this column within the filtered rows.
                        // Taking the maximum over them is enough, since duplicates cannot change a
                        // maximum.
                        DataTable distinctTable = filterTable.DefaultView.ToTable(true, colName.UniqueColumnName);
                        // Any column not mapped to SecondaryAxis, including one missing from
                        // plotAxis, takes the primary branch.
                        if (plotAxis != null && plotAxis.ContainsKey(colName.UniqueColumnName) && plotAxis[colName.UniqueColumnName].Equals("SecondaryAxis"))
                        {
                            // Only non-null cells are counted. When a column has none, max2 keeps
                            // its value from the previous column.
                            if (distinctTable.Rows.Cast<DataRow>().Where(m => m[colName.UniqueColumnName] != DBNull.Value && m[colName.UniqueColumnName] != null).ToList().Count > 0)
                            {
                                ////// Catch Maximum Value of the Selected Column
                                max2 = distinctTable.Rows.Cast<DataRow>().Where(m => m[colName.UniqueColumnName] != DBNull.Value && m[colName.UniqueColumnName] != null).Max(m => Convert.ToDouble(m[colName.UniqueColumnName], CultureInfo.InvariantCulture));
                            }

                            // With >=, a later column that ties the best so far replaces it. For
                            // column maxima 3, 7 and 7, the third column is kept.
                            if (max2 >= maxforsecondary)
                            {
                                // The label is the custom legend text when legends are shown and
                                // customised. Otherwise it is the split value, followed by the
                                // marker, the aggregation text and caption in parentheses, the
                                // marker again, and _ plus the unique column name. The split value
                                // shows as (Blanks) when it is empty and (Null) when it is null.
                                this.SecondaryAxisMaximumValueColumnName = (chartControl.Properties.ShowLegends && chartControl.Properties.IsCustomLegend) ? SetCustomlegendForRowColumnAndCalcElements(chartControl, (!IsDbNullValue && values != null) ? (values.ToString().Length == 0 ? "(Blanks)" : values) : "(Null)", colName, dataEngine) : (!IsDbNullValue && values != null) ? (values.ToString().Length == 0 ? "(Blanks)" : values) + DashboardConstants.UniqueStringMarker + "(" + GetAggregationText(colName, dataEngine.ConnectionType) + colName.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + colName.UniqueColumnName : "(Null)" + DashboardConstants.UniqueStringMarker + "(" + GetAggregationText(colName, dataEngine.ConnectionType) + colName.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + colName.UniqueColumnName;
                                // An empty or null custom legend falls back to the same default
                                // label built above.
                                this.SecondaryAxisMaximumValueColumnName = this.SecondaryAxisMaximumValueColumnName != null && this.SecondaryAxisMaximumValueColumnName.Length != 0 ? this.SecondaryAxisMaximumValueColumnName : (!IsDbNullValue && values != null) ? (values.ToString().Length == 0 ? "(Blanks)" : values) + DashboardConstants.UniqueStringMarker + "(" + GetAggregationText(colName, dataEngine.ConnectionType) + colName.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + colName.UniqueColumnName
                                    : "(Null)" + DashboardConstants.UniqueStringMarker + "(" + GetAggregationText(colName, dataEngine.ConnectionType) + colName.Caption + ")" + DashboardConstants.UniqueStringMarker + "_" + colName.UniqueColumnName;
                                // This is the caption without the value part. It becomes the
                                // secondary title when only one column is mapped to that axis.
                                secondary_caption = GetAggregationText(colName, dataEngine.ConnectionType) + colName.Caption;
                                maxforsecondary = max2;
                            }
                        }
                        else
                        {
                            // The primary side works the same way, and max1 also keeps its old
                            // value when a column has no non-null cells.
                            if (distinctTable.Rows.Cast<DataRow>().Where(m => m[colName.UniqueColumnName] != DBNull.Value && m[colName.UniqueColumnName] != null).ToList().Count > 0)
                            {
                                // Catch Maximum Value of the Selected Column
                                max1 = distinctTable.Rows.Cast<DataRow>().Where(m => m[colName.UniqueColumnName] != DBNull.Value && m[colName.UniqueColumnName] != null).Max(m => Convert.ToDouble(m[colName.UniqueColumnName], CultureInfo.InvariantCulture));
                            }

                            // As on the secondary side, a tie with the best primary maximum so far
                            // moves the choice to this later column.
                            if (max1 >= max)
                            {
                                // This builds the same label as the secondary branch, but without
                                // the trailing _ and unique column name.
                                this.PrimaryAxisMaximumValueColumnName = (chartControl.Properties.ShowLegends && chartControl.Properties.IsCustomLegend) ? SetCustomlegendForRowColumnAndCalcElements(chartControl, (!IsDbNullValue && values != null) ? (values.ToString().Length == 0 ? "(Blanks)" : values) : "(Null)", colName, dataEngine) : (!IsDbNullValue && values != null) ? (values.ToString().Length == 0 ? "(Blanks)" : values) + DashboardConstants.UniqueStringMarker + "(" + GetAggregationText(colName, dataEngine.ConnectionType) + colName.Caption + ")" : "(Null)" + DashboardConstants.UniqueStringMarker + "(" + GetAggregationText(colName, dataEngine.ConnectionType) + colName.Caption + ")";
                                // An empty or null custom legend again falls back to the default
                                // primary label.
                                this.PrimaryAxisMaximumValueColumnName = this.PrimaryAxisMaximumValueColumnName != null && this.PrimaryAxisMaximumValueColumnName.Length != 0 ? this.PrimaryAxisMaximumValueColumnName : (!IsDbNullValue && values != null) ? (values.ToString().Length == 0 ? "(Blanks)" : values) + DashboardConstants.UniqueStringMarker + "(" + GetAggregationText(colName, dataEngine.ConnectionType) + colName.Caption + ")" : "(Null)" + DashboardConstants.UniqueStringMarker + "(" + GetAggregationText(colName, dataEngine.ConnectionType) + colName.Caption + ")";
                                primary_caption = GetAggregationText(colName, dataEngine.ConnectionType) + colName.Caption;
                                max = max1;
                            }
                        }
                    }
                }
            }

            // Titles change only when both axes have a winning column. An axis with more than one
            // mapped column is titled Values instead of a single caption.
            if (this.SecondaryAxisMaximumValueColumnName.Length != 0 && this.PrimaryAxisMaximumValueColumnName.Length != 0)
            {
                this.SecondaryAxisTitle = plotAxis.Values.Count(i => i.Equals("SecondaryAxis")) > 1 ? "Values" : secondary_caption;
                this.PrimaryAxisTitle = plotAxis.Values.Count(i => i.Equals("PrimaryAxis")) > 1 ? "Values" : primary_caption;
            }
        }

        /// <summary>
        /// Gets the chart column measure data.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="sumValue">The sum value.</param>
        /// <param name="formatField">The format field.</param>
        /// <param name="column">The column.</param>
        /// <param name="bubble">The bubble.</param>
        /// <param name="dataEngine">The data engine.</param>
        /// <returns>Returns chart column measure data.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public IEnumerable<object> GetChartColumnMeasureData(DataTable table, double sumValue, List<FormatSettings> formatField, SchemaInfo column, SchemaInfo bubble, RelationalEngine dataEngine)
        {
            // This is the sum of absolute measure values, each passed through Columnseralize, with
            // null cells counted as 0. Negatives add to the total instead of cancelling, and the
            // total is computed once here, before any point is built.
            var total = table.AsEnumerable().Sum(x => Math.Abs(Columnseralize((x[formatField[1].ColumnName] != DBNull.Value && x[formatField[1].ColumnName] != null) ? Convert.ToDouble(x[formatField[1].ColumnName], CultureInfo.InvariantCulture) : 0)));
            // Points are produced lazily, so this Select runs only when the caller enumerates the
            // result, for example while serializing it.
            return table.DefaultView.OfType<DataRowView>().Select(row =>
            {
                // The bubble size comes from the third format field when there is one. Otherwise
                // it repeats the measure value, and null cells become 0.
                double size = (formatField.Count > 2) ? (row.Row[formatField[2].ColumnName] != DBNull.Value && row.Row[formatField[2].ColumnName] != null) ? Convert.ToDouble(row.Row[formatField[2].ColumnName], CultureInfo.InvariantCulture) : 0 : (row.Row[formatField[1].ColumnName] != DBNull.Value && row.Row[formatField[1].ColumnName] != null) ? Convert.ToDouble(row.Row[formatField[1].ColumnName], CultureInfo.InvariantCulture) : 0;
                // The measure value, with a null cell counted as 0.
                double value = (row.Row[formatField[1].ColumnName] != DBNull.Value && row.Row[formatField[1].ColumnName] != null) ? Convert.ToDouble(row.Row[formatField[1].ColumnName], CultureInfo.InvariantCulture) : 0;
                // Every point is labelled Grand Total. When sumValue is non-zero and the measure's
                // format properties say Percentage, the text is the value's share of sumValue
                // rounded to 2 places, so 25 out of 200 gives 12.5%. Otherwise ApplyChartDataLabel
                // formats it against total.
                return new
                {
                    x = "Grand Total",
                    y = value,
                    text = (sumValue != 0 && formatField[1].FormatProp.FormatType == DataValueFormat.Percentage) ? (Math.Round((value / sumValue) * 100, 2)).ToString(CultureInfo.InvariantCulture) + "%" : this.ApplyChartDataLabel("Grand Total", value, formatField[1].FormatType == DataValueFormat.Percentage ? "Percentage" : "Value", total, formatField, false, null),
                    size = size,
                    color = GetAggregationText(column, dataEngine.ConnectionType) + column.Caption,
                    tooltip = (bubble != null) ? GetAggregationText(bubble, dataEngine.ConnectionType) + bubble.Caption + " : " + FormattingEngine.GetFormattedText(size, bubble) : null,
                    uniqueColName = column.UniqueColumnName
                };
            });
        }

        /// <summary>
        /// Gets the proportion chart series data.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="formatFields">The format fields.</param>
        /// <param name="schema">The schema.</param>
        /// <param name="chartType">Type of the chart.</param>
        /// <param name="dataLabel">The data label.</param>
        /// <param name="dataEngine">The data engine.</param>
        /// <returns>Returns proportion chart series.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public IEnumerable<object> GetProportionChartSeriesData(DataTable table, List<FormatSettings> formatFields, List<SchemaInfo> schema, string chartType, string dataLabel, RelationalEngine dataEngine)
        {
            // This is the same absolute total as in GetChartColumnMeasureData, and every point's
            // data label is computed against it.
            var total = table.AsEnumerable().Sum(x => Math.Abs(Columnseralize((x[formatFields[1].ColumnName] != DBNull.Value && x[formatFields[1].ColumnName] != null) ? Convert.ToDouble(x[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0)));
            // For accumulation charts, each row's first field is read as a column's unique name,
            // so each point stands for one measure, named by its schema entry.
            if (IsAccumulationChart(chartType))
            {
                // Only the first 60 rows of the view become points, because Take(60) is applied
                // after the Select.
                return table.DefaultView.OfType<DataRowView>().Select(row =>
                {
                    var x = row.Row[formatFields[0].ColumnName];
                    var y = (row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null) ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0;
                    string text = string.Empty;
                    SchemaInfo seriesSchemaInfo = null;
                    // When several schema entries match, the last one wins. With no match, the
                    // point's x label stays empty and no schema info is passed to
                    // ApplyChartDataLabel.
                    foreach (var info in schema)
                    {
                        if (x.ToString() == info.UniqueColumnName)
                        {
                            text = GetAggregationText(info, dataEngine.ConnectionType) + info.Caption + DashboardConstants.UniqueStringMarker + "_" + info.UniqueColumnName;
                            seriesSchemaInfo = info;
                        }
                    }

                    // y and z both hold the measure as a double, with null as 0. The text uses the
                    // chart's chosen data label mode and the raw x cell, not the built label.
                    return new { x = text, y = (row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null) ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0, text = this.ApplyChartDataLabel(x, y, dataLabel, total, formatFields, true, seriesSchemaInfo), z = (row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null) ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0 };
                }).Take(60);
            }

            // Other chart types take x as a category label: NaN becomes 0, a null cell becomes
            // (Null), an empty string becomes (Blanks), and anything else keeps its string form. y
            // keeps the raw cell object, while z and the label use the value converted to double.
            return table.DefaultView.OfType<DataRowView>().Select(row => new
            {
                x = row.Row[formatFields[0].ColumnName].Equals(double.NaN) ? "0" : (row.Row[formatFields[0].ColumnName] is DBNull || row.Row[formatFields[0].ColumnName] == null) ? "(Null)" : (string.IsNullOrEmpty(row.Row[formatFields[0].ColumnName].ToString())) ? "(Blanks)" : (formatFields[0].DataType == "DateTime" || formatFields[0].DataType == "date" || formatFields[0].DataType == "Boolean") ? row.Row[formatFields[0].ColumnName].ToString() : row.Row[formatFields[0].ColumnName].ToString(),
                y = (row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null) ? row.Row[formatFields[1].ColumnName] : 0,
                text = this.ApplyChartDataLabel(row.Row[formatFields[0].ColumnName], (row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null) ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0, formatFields[1].FormatType == DataValueFormat.Percentage ? "Percentage" : "Value", total, formatFields, false, null),
                z = (row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null) ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0,
            });
        }
      
        /// <summary>
        /// Sets the chart series from row column elements.
        /// </summary>
        /// <param name="dataEngine">The data engine.</param>
        /// <param name="resultTable">The result table.</param>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="chartControl">The chart control.</param>
        public void SetChartSeriesFromRowColumnElements(RelationalEngine dataEngine, DataTable resultTable, Dictionary<string, object> dictionary, ChartItem chartControl)
        {
            RelationalReport report = this.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            // Measures each become a series. Dimensions are paired with measures by position and
            // serve as bubble sizes.
            List<SchemaInfo> measure = report.ColumnElements.FindAll(measures => measures.ColumnType == FieldType.Measure);
            List<SchemaInfo> dimension = report.ColumnElements.FindAll(dimesnions => dimesnions.ColumnType == FieldType.Dimension);
            List<FormatSettings> formatFields = new List<FormatSettings>();
            // SeriesList is replaced on every call, so it ends up holding exactly one list with
            // this call's series names.
            this.SeriesList = new List<List<string>>();
            bool axisBool = false;
            List<string> seriesNameCollection = new List<string>();
            // Materializes the current view, so any row filter or sort already set on the passed
            // table applies to every later step.
            resultTable = resultTable.DefaultView.ToTable();
            // For Individual Axis
            Dictionary<string, string> plotAxis = new Dictionary<string, string>();
            Dictionary<string, object> dict = new Dictionary<string, object>();
            plotAxis = GetPlotAxisColumnsDetails(chartControl, report);
            // This copy is filtered per group for the 100% stacking totals, so resultTable itself
            // stays unfiltered.
            DataTable filterTable = resultTable.Copy();
            // Stacked column and waterfall widgets run their axis step here, before any series
            // reads the axis label names.
            if (chartControl.WidgetType == ItemType.stackedColumnChart)
            {
                this.DefaultPlotAxisFromColumnRowElements(chartControl, resultTable, dataEngine, report);
            }
            else if (chartControl.WidgetType == ItemType.waterfallChart)
            {
                this.PlotAxisFromColumnRowElements(chartControl, resultTable, dataEngine);
            }

            // For the 100% stacking types, dict gets one entry per distinct value of the first row
            // element. Each entry holds the sum of absolute values of all column elements over
            // that group's rows, and dict is then passed to GetChartForRowColSeriesData.
            if (chartControl.Properties.ChartType == "StackingColumn100" || chartControl.Properties.ChartType == "StackingBar100" || chartControl.Properties.ChartType == "StackingArea100")
            {
                string columnToRowFilter = report.RowElements[0].UniqueColumnName;
                // Groups are compared as strings, so a null cell falls into the empty-string
                // group.
                foreach (var group in filterTable.AsEnumerable().Select(col => col[columnToRowFilter].ToString()).Distinct())
                {
                    // For a non-null group, the filter is an equality such as [Region] = 'East',
                    // with closing brackets escaped and quotes doubled.
                    string filterCondition = (group != null) ? "[" + (columnToRowFilter.Replace("]", "\\]")) + "] = " + "'" + group.Replace("'", "''") + "'" : string.IsNullOrEmpty(group) ? "[" + (columnToRowFilter.Replace("]", "\\]")) + "]=''" : "Isnull(" + (columnToRowFilter.Replace("]", "\\]")) + ",'') = ''";
                    // A group whose text is literally (Null) is filtered with Is Null instead.
                    filterTable.DefaultView.RowFilter = group != "(Null)" ?  filterCondition    : "[" + (columnToRowFilter.Replace("]", "\\]")) + "] is Null";
                    DataTable table = filterTable.DefaultView.ToTable();
                    // The grouping column is dropped from the group's table. The sum below reads
                    // only the column elements.
                    table.Columns.Remove(columnToRowFilter);
                    double valueSum = 0;
                    for (int i = 0; i < report.ColumnElements.Count; i++)
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            // Null cells count as 0. For example, a group with rows A=10, B=3 and
                            // A=-5, B=0 sums to 18.
                            double value = (row[report.ColumnElements[i].UniqueColumnName] != DBNull.Value && row[report.ColumnElements[i].UniqueColumnName] != null) ? Convert.ToDouble(row[report.ColumnElements[i].UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                            valueSum = valueSum + Math.Abs(value);
                        }
                    }

                    // A group whose values are all zero gets a total of 1, so later divisions by
                    // this total cannot divide by zero.
                    if (valueSum == 0)
                    {
                        valueSum = 1;
                    }

                    // The groups come from Distinct, so Add never sees a duplicate key.
                    dict.Add(group.ToString(), valueSum);
                }
            }

            int schemaIndex = 0;
            foreach (var column in measure)
            {
                // Format fields are rebuilt for each measure: all row elements first, then the
                // measure, then the paired dimension if there is one. With a single row element,
                // the measure sits at index 1 and the bubble at index 2.
                formatFields = report.RowElements.Select(col => new FormatSettings { ColumnName = col.UniqueColumnName, FormatType = col.Format, FormatProp = col.FormatProperties, DateFormat = col.DateTimeFormat, ColumnType = col.ColumnType, DataType = col.DataType }).ToList();
                formatFields.Add(new FormatSettings { ColumnName = column.UniqueColumnName, FormatType = column.Format, FormatProp = column.FormatProperties, DateFormat = column.DateTimeFormat, ColumnType = column.ColumnType, DataType = column.DataType });
                // The n-th measure pairs with the n-th dimension. Measures past the last dimension
                // get no bubble schema.
                SchemaInfo bubbleSchema = (schemaIndex < dimension.Count) ? dimension[schemaIndex] : null;
                if (bubbleSchema != null)
                {
                    formatFields.Add(new FormatSettings { ColumnName = bubbleSchema.UniqueColumnName, FormatType = bubbleSchema.Format, FormatProp = bubbleSchema.FormatProperties, DateFormat = bubbleSchema.DateTimeFormat, ColumnType = bubbleSchema.ColumnType, DataType = bubbleSchema.DataType });
                }

                // Custom legends apply only to non-accumulation charts that show legends and have
                // them customised. An empty custom name falls back to the aggregation text,
                // caption, marker, _ and unique name.
                string seriesName = (!IsAccumulationChart(chartControl.Properties.ChartType) && (chartControl.Properties.ShowLegends && chartControl.Properties.IsCustomLegend)) ? this.CustomizeLegendForRowAndColumnElements(chartControl, column, dataEngine) : GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName;
                seriesName = seriesName.Length == 0 ? GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName : seriesName;
                if (!IsAccumulationChart(chartControl.Properties.ChartType))
                {
                    if (chartControl.WidgetType == ItemType.waterfallChart)
                    {
                        // Waterfall series take their axis from the plot-axis map, which must hold
                        // this measure's unique name, since First throws when nothing matches.
                        // Other charts use the column's own AxisType.
                        axisBool = plotAxis.First(i => i.Key == column.UniqueColumnName).Value.Equals("SecondaryAxis");
                    }
                    else
                    {
                        axisBool = column.AxisType == AxisType.SecondaryAxis;
                    }

                    // The axis label name is attached only when the measures span both axes and
                    // both Y axes are shown. Otherwise just the data is serialized. Add throws if
                    // two measures produce the same series name.
                    dictionary.Add(seriesName, !this.IsAllSecondary && !this.IsAllPrimary && chartControl.Properties.ShowPrimaryYAxis && chartControl.Properties.ShowSecondaryYAxis ? this.Serializer.Serialize(new { axisLabel = axisBool ? this.SecondaryAxisMaximumValueColumnName : this.PrimaryAxisMaximumValueColumnName, data = this.GetChartForRowColSeriesData(resultTable, dict, formatFields, column, bubbleSchema, dataEngine) }) : this.Serializer.Serialize(new { data = this.GetChartForRowColSeriesData(resultTable, dict, formatFields, column, bubbleSchema, dataEngine) }));
                }
                else
                {
                    // Accumulation entries carry no axis label, and their points come from
                    // GetChartSeriesData with the chart's data label setting.
                    dictionary.Add(GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName, this.Serializer.Serialize(new { data = this.GetChartSeriesData(resultTable, formatFields, column, chartControl.Properties.ChartType, chartControl.Properties.ChartDataLabel, dataEngine) }));
                }

                // Names are recorded in measure order, which matches the order in which entries
                // were added to dictionary.
                seriesNameCollection.Add(seriesName);
                schemaIndex++;
            }

            // return whole selected series collection
            this.SeriesList.Add(seriesNameCollection);
        }

        /// <summary>
        /// Stackeds the total value.
        /// </summary>
        /// <param name="dict">The dictionary.</param>
        /// <param name="x">The x value.</param>
        /// <param name="y">The y value.</param>
        /// <param name="decimalPoints">The decimal points.</param>
        /// <returns>Returns stacked total value.</returns>
        private static string StackedTotalValue(Dictionary<string, object> dict, string x, double y, int decimalPoints)
        {
            // Looks up the group total for category x by string comparison. The first matching key
            // is used.
            double sum = 0;
            foreach (var item in dict)
            {
                var val1 = item.Key;
                double value = Convert.ToDouble(item.Value, CultureInfo.InvariantCulture);
                if (val1.ToString().Equals(x.ToString()))
                {
                    sum = value;
                    break;
                }
            }

            // Returns the share of the group total, rounded with Math.Round and written in
            // invariant culture. For example, y 4.5 against a total of 18 with 2 decimals gives
            // 25%.
            return (Math.Round((Convert.ToDouble(y, CultureInfo.InvariantCulture) / sum) * 100, decimalPoints)).ToString(CultureInfo.InvariantCulture) + "%";
        }

        /// <summary>
        /// Gets the total value.
        /// </summary>
        /// <param name="dict">The dictionary.</param>
        /// <param name="x">The x value.</param>
        /// <param name="y">The y value.</param>
        /// <param name="decimalPoints">The decimal points.</param>
        /// <returns>Returns total value.</returns>
        private static string TotalValue(Dictionary<string, object> dict, object x, double y, int decimalPoints)
        {
            // Works like StackedTotalValue, but x may be any object and is matched by its string
            // form. The first matching key is used.
            double sum = 0;
            foreach (var item in dict)
            {
                var key = item.Key;
                double value = Convert.ToDouble(item.Value, CultureInfo.InvariantCulture);
                if (key.ToString().Equals(x.ToString()))
                {
                    sum = value;
                    break;
                }
            }

            // Unlike StackedTotalValue, the rounding and separators here come from the N format in
            // the current culture. So y 1 against a total of 3 with 2 decimals gives 33.33%, and
            // large shares get group separators. The final ToString on the string does not change
            // it.
            return (Convert.ToDouble(y) / sum * 100).ToString("N" + decimalPoints).ToString(CultureInfo.InvariantCulture) + "%";
        }

        #endregion
    }
}
