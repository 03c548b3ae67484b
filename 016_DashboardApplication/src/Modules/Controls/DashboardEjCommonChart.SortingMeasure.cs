/*
 * Reorders a chart's data table by the selected sorting measure and turns numeric values into
 * label text for basic charts. GetSortingMeasureChartTable looks up the report named by the
 * control's Tag and settles SortingMeasure against its non-filter column elements. It works on a
 * copy of the rows: it adds a per-row sum column when "All" is chosen, and summarizes through
 * SummaryEngine when the report has both calculations and row elements. It then sorts with a
 * DataView, unless an ordinal or nominal field already carries its own sort direction.
 * GetFormattedTextForBasicChart applies the schema's MeasureFormat to one value and stores the
 * abbreviation suffix in AbbreviatedString as a side effect. The CODE_ANALYSIS symbol keeps the
 * conditional SuppressMessage attribute in the build.
 */
#define CODE_ANALYSIS
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Globalization;
using System.Threading;

using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;


using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;




namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    ///  common EJ chart for Bar,pie,line,area,donnut,funel charts.
    /// </summary>
    public partial class DashboardEjCommonChart : DashboardDataControl
    {
        /// <summary>
        /// Gets the sortingMeasure chart table.
        /// </summary>
        /// <param name="dataTable">The data table.</param>
        /// <returns>sortingmeasure datatable</returns>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        protected DataTable GetSortingMeasureChartTable(DataTable dataTable)
        {
            if (dataTable != null)
            {
                // Invariant locale keeps string comparisons in the later Sort and RowFilter
                // expressions independent of the user's culture.
                dataTable.Locale = CultureInfo.InvariantCulture;
            }
            DataView view = null;
            // Stays true unless an ordinal or nominal field has its own sort direction; only then
            // is the measure sort below skipped.
            var changetable = true;
            // Holds each schema's SummaryType by its index in SchemaInfoCollection, so it can be
            // put back after summarization changes it.
            var summaryTypecollection = new List<SummaryType>();
            var r = this.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(Tag, CultureInfo.InvariantCulture)).Clone() as RelationalReport;
            // Measures and dimensions of the column axis, in report order; list[0] is the fallback
            // sort field, so the fallback branches need at least one such element.
            var list = r.ColumnElements.FindAll(i => i.AxisType != AxisType.Filter);
            // Gives a default when no sorting measure is set but measures exist. Also used for
            // "All" on bar, column, pie or doughnut types when the report has columns and
            // calculations. The default is the first measure, or the first column element when
            // Measures is empty.
            if (this.SortingMeasure == null && this.Measures != null || (this.SortingMeasure != null && this.SortingMeasure.UniqueColumnName == "All"
                && (this.ChartType == SeriesType.Bar || this.ChartType == SeriesType.StackingBar || this.ChartType == SeriesType.Pie || this.ChartType == SeriesType.Column || this.ChartType == SeriesType.StackingColumn || this.ChartType == SeriesType.Doughnut) && (r.RowElements.Count >= 0 && r.ColumnElements.Count > 0 && r.Calculations.Count > 0)))
            {
                this.SortingMeasure = this.Measures.Count == 0 ? new HeaderAliasPair { UniqueColumnName = list[0].UniqueColumnName, Alias = r.ColumnElements[0].Caption } : this.Measures[0];
            }
            else if (this.SortingMeasure != null && this.SortingMeasure.UniqueColumnName != "All" && !list.Any(i => i.UniqueColumnName == this.SortingMeasure.UniqueColumnName))
            {
                // A sorting measure no longer among the non-filter columns is replaced by the
                // first one, so a removed field is never used in a Sort expression.
                this.SortingMeasure = new HeaderAliasPair() { UniqueColumnName = list[0].UniqueColumnName, Alias = list[0].Caption };
            }
            //Issue:503438; we get summary in the chart, especially for pie and doughnut charts
            if (this.SortingMeasure != null && this.Measures != null && this.SortingMeasure.UniqueColumnName == "All"
                && this.ChartType != SeriesType.Bar && this.ChartType != SeriesType.StackingBar && this.ChartType != SeriesType.Pie && this.ChartType != SeriesType.Column && this.ChartType != SeriesType.StackingColumn && this.ChartType != SeriesType.Doughnut && r.ColumnElements.Count > 0)
            {
                // For other chart types, "All" is kept only when the report has neither row
                // elements nor calculations; otherwise it falls back to the first measure.
                if (r.RowElements.Count > 0 || r.Calculations.Count > 0)
                {
                    this.SortingMeasure = this.Measures.Count == 0 ? new HeaderAliasPair { UniqueColumnName = list[0].UniqueColumnName, Alias = r.ColumnElements[0].Caption } : this.Measures[0];
                }
            }
            var view1 = new DataView(dataTable);
            // ToTable yields a separate table, so the sum column and summarization below do not
            // touch the caller's dataTable.
            var tempTable = view1.ToTable();

            if (this.SortingMeasure != null && this.SortingMeasure.UniqueColumnName == "All")
            {
                // Row totals used to sort by "All"; the column is removed again before a sorted
                // table is returned.
                tempTable.Columns.Add("SumColumn", typeof(double));
                for (var i = 0; i <= tempTable.Rows.Count - 1; i++)
                {
                    var sum = 0.0;
                    // Adds cells by position, the first list.Count columns, not by name.
                    // Unparsable cells count as zero, so "5", "x", "2.5" sum to 7.5.
                    for (var j = 0; j < list.Count; j++)
                    {
                        double num;
                        if (!Double.TryParse(tempTable.Rows[i][j].ToString(), out num))
                        {
                            num = 0.0;
                        }
                        sum = sum + num;
                    }
                    tempTable.Rows[i]["SumColumn"] = sum;
                }
            }

            // Calculations with row elements mean the raw rows must first be aggregated per
            // category before a measure can be sorted.
            if (r.Calculations.Count > 0 && r.RowElements.Count > 0)
            {
                var data = new SummaryEngine();
                data.SchemaInfoCollection.Clear();
                data.SchemaInfoCollection.AddRange(list);
                // The first row element present in the table becomes the grouping field for the
                // summary.
                data.SchemaInfoCollection.Add(r.RowElements.FirstOrDefault(i => tempTable.Columns.Contains(i.UniqueColumnName)));
                var summaryTypedictionary = new Dictionary<string, string>();

                for (var j = 0; j < data.SchemaInfoCollection.Count; j++)
                {
                    summaryTypecollection.Add(data.SchemaInfoCollection[j].SummaryType);
                    // Object, DateTime and Guid fields are summarized as "object"; Guid names are
                    // remembered so their type can be restored at the end.
                    if (data.SchemaInfoCollection[j].DataType == "object" || data.SchemaInfoCollection[j].DataType == "DateTime" || data.SchemaInfoCollection[j].DataType == "Guid")
                    {
                        if (data.SchemaInfoCollection[j].DataType == "Guid") summaryTypedictionary.Add(data.SchemaInfoCollection[j].UniqueColumnName, data.SchemaInfoCollection[j].DataType);
                        data.SchemaInfoCollection[j].DataType = "object";
                    }
                }
                // Weighted averages are summarized as plain sums here and switched back, for
                // schemas with a WeightColumn, after GetSummarizedData.
                foreach (var rel in data.SchemaInfoCollection.Where(schema => (schema.SummaryType == SummaryType.WeightAverage)))
                {
                    rel.SummaryType = SummaryType.Sum;
                }

                //Expression - WeightageAverage
                var bindExpression = new Dictionary<string, string>();
                foreach (var row in list)
                {
                    // For the first expression column whose caption is a plot-axis TopMeasureName,
                    // that name is pointed at the column's unique name for the summary;
                    // bindExpression keeps the caption to restore it.
                    var weight = data.SchemaInfoCollection.FirstOrDefault(s => s.AxisType == AxisType.PlotAxis && s.TopMeasureName == row.Caption);
                    if (row.IsExpression && weight != null)
                    {
                        bindExpression.Add(row.UniqueColumnName, weight.TopMeasureName);
                        weight.TopMeasureName = row.UniqueColumnName;
                       break;
                    }
                }

                // tempTable is replaced by the aggregated rows.
                tempTable = data.GetSummarizedData(tempTable, DataEngine.ConnectionType, DataEngine.IsQueryMode);

                foreach (var row in list)
                {
                    // Reverses the TopMeasureName swap made before summarizing, using the caption
                    // stored in bindExpression.
                    var weight = data.SchemaInfoCollection.FirstOrDefault(s => s.AxisType == AxisType.PlotAxis && s.TopMeasureName == row.UniqueColumnName);
                    if (row.IsExpression && weight != null)
                    {
                        weight.TopMeasureName = bindExpression[row.UniqueColumnName];
                        break;
                    }
                }

                foreach (var schema in data.SchemaInfoCollection.Where(schema => (schema.WeightColumn != null)))
                {
                    schema.SummaryType = SummaryType.WeightAverage;
                }

                //Bug 597515: Chart receives error 'unable to convert from Datetime to Double'
                for (var j = 0; j < data.SchemaInfoCollection.Count; j++)
                {
                    // Any field still typed "object" becomes "DateTime", including ones that
                    // started as Guid or object; its summary type is restored and row or column
                    // fields are marked dimensional.
                    if (data.SchemaInfoCollection[j].DataType == "object" || data.SchemaInfoCollection[j].DataType == "DateTime")
                    {
                        data.SchemaInfoCollection[j].DataType = "DateTime";
                        data.SchemaInfoCollection[j].SummaryType = summaryTypecollection[j];
                        if (data.SchemaInfoCollection[j].AxisType == AxisType.Row || data.SchemaInfoCollection[j].AxisType == AxisType.Column)
                            data.SchemaInfoCollection[j].CustomColumnType = data.SchemaInfoCollection[j].ColumnType = FieldType.Dimensional;
                    }
                }

                // The inner loop runs only when a Guid field was recorded; it then restores Guid
                // types and reapplies the saved summary types.
                for (var j = 0; j < data.SchemaInfoCollection.Count; j++)
                {
                    foreach (var expression in summaryTypedictionary)
                    {
                        if (data.SchemaInfoCollection[j].UniqueColumnName == expression.Key)
                        {
                            data.SchemaInfoCollection[j].DataType = "Guid";
                        }
                        data.SchemaInfoCollection[j].SummaryType = summaryTypecollection[j];
                        if (data.SchemaInfoCollection[j].AxisType == AxisType.Row || data.SchemaInfoCollection[j].AxisType == AxisType.Column)
                            data.SchemaInfoCollection[j].CustomColumnType = data.SchemaInfoCollection[j].ColumnType = FieldType.Dimensional;
                    }
                }
            }
            var filterschemas = new List<SchemaInfo>();
            // With drilldown over several row levels and several measures, only the first
            // measure's sort setting is considered.
            if (this.EnableDrilldown && r.RowElements.Count > 1 && list.Count > 1)
            {
                filterschemas.Add(list[0]);
            }
            else
            {
                filterschemas.AddRange(list);
            }

            if (r.RowElements.Count > 0)
            {
                // The first row element is forced to ordinal so that its sort direction is checked
                // in the loop below.
                r.RowElements[0].ColumnType = FieldType.Ordinal;
                filterschemas.Add(r.RowElements[0]);
            }
            if (!this.EnableDrilldown || r.RowElements.Count <= 1)
            {
                // Calculations count unless drilldown spans several row levels, and never for
                // comparison or proportion charts.
                if (!(this is DashboardEjComparisonChart) && !(this is DashboardEjProportionChart))
                    filterschemas.AddRange(r.Calculations);
            }
            filterschemas.ForEach(i =>
            {
                if (i.ColumnType == FieldType.Ordinal || i.ColumnType == FieldType.Nominal)
                {
                    if (i.SortDirection != SortDirection.None)
                    {
                        changetable = false;
                    }
                }
            });

            // The measure sort also needs a sort type, no custom sort on the first column element,
            // and no sorting info on the first row element; r.ColumnElements[0] requires at least
            // one column element.
            if (changetable && this.SortType != BarChartSortType.None && !r.ColumnElements[0].IsCustomSortApplied && (r.RowElements.Count == 0 || r.RowElements[0].SortingInfo == null))
            {
                var sortMeasure = this.SortingMeasure == null ? list[0].UniqueColumnName : this.SortingMeasure.UniqueColumnName;
                var sortType = this.SortType == BarChartSortType.Ascending ? " ASC" : " DESC";
                // Marks empty category cells with a key that cannot clash with a literal "(Null)"
                // value; it is turned back into an "is Null" filter below.
                var nullString = "(Null)" + '\u007F';
                // Any non-letter, such as a space or digit, can break the Sort expression; "Sales
                // Amount" takes the rename path below.
                var hasSpecialchars = sortMeasure.ToCharArray().Any(t => !Char.IsLetter(t));
                // For "All" on column, stacking column or doughnut charts, none of the branches
                // below builds a view, so the input table is returned unchanged.
                var isSumChart = ChartType == SeriesType.Bar || ChartType == SeriesType.StackingBar || ChartType == SeriesType.Pie;
                if (this.SortingMeasure != null && this.SortType == BarChartSortType.Ascending && isSumChart
                    && this.SortingMeasure.UniqueColumnName == "All" && tempTable.Columns.Contains("SumColumn"))
                {
                    view = new DataView(tempTable) { Sort = "SumColumn ASC" };
                }
                else if (this.SortingMeasure != null && this.SortType == BarChartSortType.Descending && isSumChart
                    && this.SortingMeasure.UniqueColumnName == "All" && tempTable.Columns.Contains("SumColumn"))
                {
                    view = new DataView(tempTable) { Sort = "SumColumn DESC" };
                }
                else if (this.SortingMeasure == null || this.SortingMeasure.UniqueColumnName != "All")
                {
                    // The column is briefly renamed "Temp" so the Sort expression parses; DataView
                    // builds its sort index when Sort is set, so the name can be restored right
                    // after. If the measure is missing, the view stays unsorted.
                    if (hasSpecialchars)
                    {
                        view = new DataView(tempTable);
                        var name = sortMeasure;
                        var index = tempTable.Columns.IndexOf(sortMeasure);
                        if (index >= 0)
                        {
                            view.Table.Columns[index].ColumnName = "Temp";
                            sortMeasure = "Temp";
                            view = new DataView(tempTable) { Sort = sortMeasure + sortType };
                            view.Table.Columns[index].ColumnName = name;
                        }

                        // Lists the distinct categories in sorted order, then rebuilds the table
                        // from all matching raw rows of dataTable, category by category. A sorted
                        // summary of B (30), A (10) yields all B rows, then all A rows.
                        if (r.Calculations.Count > 0 && r.RowElements.Count > 0)
                        {
                            var data = r.RowElements.First(j => tempTable.Columns.Contains(j.UniqueColumnName)).UniqueColumnName;                                                  
                            var rawData = view.ToTable().AsEnumerable().Select(i => i[data] is DBNull || i[data] == null ? nullString : Convert.ToString(i[data], CultureInfo.InvariantCulture)).Distinct().ToList();
                            tempTable = new DataTable();
                            foreach (var raw in rawData)
                            {
                                var view2 = new DataView(dataTable);
                                // Brackets in the column name are escaped and single quotes in the
                                // value doubled, so it's becomes 'it''s'.
                                var filter = raw != null ? ("[" + data.Replace("]", "\\]") + "] = '" + raw.Replace("'", "''") + "'") :
                                    (string.IsNullOrEmpty(raw) ? ("[" + data.Replace("]", "\\]") + "]=''") :
                                        ("Isnull(" + data.Replace("]", "\\]") + ",'') = ''"));
                                // Rows whose category was DBNull are matched with "is Null", since
                                // no string comparison finds them.
                                view2.RowFilter = raw != nullString ? filter : ("[" + data.Replace("]", "\\]") + "] is Null");
                                // Merging into the empty table takes the schema from the first
                                // filtered table.
                                tempTable.Merge(view2.ToTable());
                            }
                            // A new DataTable starts with the current culture, so the invariant
                            // locale is set again.
                            tempTable.Locale = CultureInfo.InvariantCulture;
                            view = new DataView(tempTable);
                        }
                    }
                    else if (r.Calculations.Count > 0 && r.RowElements.Count > 0)
                    {
                        // Same category-order rebuild as above, for measure names that can go
                        // straight into a Sort expression.
                        var data = r.RowElements.First(j => tempTable.Columns.Contains(j.UniqueColumnName)).UniqueColumnName;
                        view = new DataView(tempTable) { Sort = sortMeasure + sortType };
                        var rawData = view.ToTable().AsEnumerable().Select(i => i[data] is DBNull || i[data] == null ? nullString : Convert.ToString(i[data], CultureInfo.InvariantCulture)).Distinct().ToList();
                        tempTable = new DataTable();
                        foreach (var raw in rawData)
                        {
                            var view2 = new DataView(dataTable);
                            var filter = raw != null ? ("[" + data.Replace("]", "\\]") + "] = '" + raw.Replace("'", "''") + "'") :
                                (string.IsNullOrEmpty(raw) ? ("[" + data.Replace("]", "\\]") + "]=''") :
                                    ("Isnull(" + data.Replace("]", "\\]") + ",'') = ''"));
                            view2.RowFilter = raw != nullString ? filter : ("[" + data.Replace("]", "\\]") + "] is Null");
                            tempTable.Merge(view2.ToTable());
                        }
                        tempTable.Locale = CultureInfo.InvariantCulture;
                        view = new DataView(tempTable);
                    }
                    else
                    {
                        view = new DataView(tempTable) { Sort = sortMeasure + sortType };
                    }
                }
            }
            // An empty or missing view returns the original dataTable, not tempTable, so
            // summarization without sorting is discarded.
            if (view != null && view.Count > 0)
            {
                    DataTable table = view.ToTable();
                    if (table.Columns.Contains("SumColumn"))
                    {
                        table.Columns.Remove("SumColumn");
                    }
                    return table;
            }
            return dataTable;
        }

         /// <summary>
         /// Builds the label text for one value: it applies unit abbreviation, culture and format
         /// string, then swaps group and decimal separators to their aliases, adds negative styling
         /// and wraps the result in prefix and suffix.
         /// </summary>
         protected string GetFormattedTextForBasicChart(double round, SchemaInfo schema)
        {
            // A missing format is created and stored on the schema, so later calls reuse it.
            var format = schema.FormatProperties ?? (schema.FormatProperties = new MeasureFormat());
            // Counts are whole numbers, so decimals are forced to zero in the schema's stored
            // format.
            if (schema.SummaryType == SummaryType.Count || schema.SummaryType == SummaryType.DistinctCount)
                format.DecimalPoints = 0;
            var formattype = schema.Format;
            string formattedstring;
            var value = round;
            // Item1 is the abbreviation suffix and Item2 the scaled value. With no unit, the value
            // goes through AdjustZeros as text and is parsed back.
            var split = ApplyFormatUnit(value, format, false);
            value = format.Unit != NumberFormat.None ? split.Item2 : Convert.ToDouble(AdjustZeros(split.Item2.ToString()));
            this.AbbreviatedString = split.Item1;
            // The format's own culture wins; otherwise the current thread's culture is used.
            var culture = string.IsNullOrEmpty(format.Culture) ? CultureInfo.CreateSpecificCulture(Thread.CurrentThread.CurrentCulture.Name) : CultureInfo.CreateSpecificCulture(format.Culture);
            string finalString = this.GetStringFormat(formattype, format);
            // Negative plain numbers are formatted from their absolute value, and
            // ApplyNegativeFormatting adds the configured negative style in place of the default
            // minus sign.
            if ((format.FormatType == DataValueFormat.None || format.FormatType == DataValueFormat.Number) && round < 0)
            {
                value = Math.Abs(value);
                formattedstring = value.ToString(finalString, culture) + this.AbbreviatedString;
                // Splits on the decimal separator and swaps group separators in the integer part
                // only. With "," and "." replaced by aliases "." and ",", "1,234.50" becomes
                // "1.234,50".
                var valuesArr = formattedstring.Split(format.DecimalSeparator.CurrentValue.ToCharArray());
                valuesArr[0] = valuesArr[0].Replace(format.GroupSeparator.CurrentValue, format.GroupSeparator.AliasValue);
                formattedstring = valuesArr.Length > 1 ? valuesArr[0] + format.DecimalSeparator.AliasValue + valuesArr[1] : valuesArr[0];
                formattedstring = ApplyNegativeFormatting(formattedstring, format);
            }
            else
            {
                formattedstring = value.ToString(finalString, culture) + this.AbbreviatedString;
                var values1 = formattedstring.Split(format.DecimalSeparator.CurrentValue.ToCharArray());
                values1[0] = values1[0].Replace(format.GroupSeparator.CurrentValue, format.GroupSeparator.AliasValue);
                formattedstring = values1.Length > 1 ? values1[0] + format.DecimalSeparator.AliasValue + values1[1] : values1[0];
            }
            // Prefix and suffix wrap the whole text, after any negative styling.
            formattedstring = format.Prefix + formattedstring + format.Suffix;
            return formattedstring;
        }
    }
}
