/*
 * Turns dashboard report data into the shapes its widgets use. It finds the bound placeholders in
 * a label's text, filters the rows for a check box dropdown, and flattens table rows into keyed
 * dictionaries for tree maps and maps. It also builds number format strings, legend keys, axis
 * range bounds and date strings. The check box dropdown path writes filter settings onto the
 * report's SchemaInfo objects before calling ApplyFilter on DataEngine, so those objects still
 * carry the last filter after it returns. Helpers read or write instance state shared across the
 * partial class, such as ServerDateFormat, multiCurrency, FilterData and CurrentDashboardSettings,
 * and Dispose releases these references once, guarded by the disposed flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Globalization;
using System.IdentityModel.Tokens;
using System.IO.Compression;
using System.Linq;
using System.Net.Mime;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Server.Base.Encryption;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardService.Model;
using Newtonsoft.Json.Linq;
using System.Runtime.Caching;
using System.Reflection.Emit;

namespace Syncfusion.DashboardService
{
    public partial class DashboardDataProcessor : IDisposable
    {
        #region Label item

        /// <summary>
        /// Parameters columns for label.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="dataSource">The data source.</param>
        internal List<LabelParameterInfo> GetParameterColumnsForLabel(string text, string dataSource)
        {
            // Entries are added in placeholder order, one per accepted match, so a placeholder
            // that appears twice in the text yields two entries.
            var parameter = new List<LabelParameterInfo>();
            // The lazy pattern ends each placeholder at the first closing double brace, so "{{:A}}
            // and {{:B}}" gives two matches rather than one that spans both.
            var regex = new Regex("{{:(.*?)}}");
            // Matches a case-insensitive function name at the start of the placeholder body, up to
            // and including its opening parenthesis. The lazy tail matches nothing, so the matched
            // value is only the prefix, such as "Sum(" for "Sum(Sales)". "Date(" is tried before
            // "DateTime(", but it needs a parenthesis right after "Date", so "DateTime(Order)"
            // still matches the DateTime alternative.
            Regex dataSourceRegex= new Regex(@"((?i)^DistinctCount(\(.*?))|((?i)^DCount(\(.*?))|((?i)^Minimum(\(.*?))|((?i)^Maximum(\(.*?))|((?i)^Average(\(.*?))|((?i)^StandardDeviation(\(.*?))|((?i)^Variance(\(.*?))|((?i)^WeightedAvg([\(.*?)]))|((?i)^WeightedAverage([\(.*?)]))|((?i)^StDev(\(.*?))|((?i)^Var(\(.*?))|((?i)^Sum(\(.*?))|((?i)^Avg(\(.*?))|((?i)^Count(\(.*?))|((?i)^Year(\(.*?))|((?i)^MonthYear(\(.*?))|((?i)^MonthName(\(.*?))|((?i)^DayMonthYear(\(.*?))|((?i)^MonthDayYear(\(.*?))|((?i)^QuarterYear(\(.*?))|((?i)^Quarter(\(.*?))|((?i)^DateHour(\(.*?))|((?i)^DayOfWeek(\(.*?))|((?i)^DayOfYear(\(.*?))|((?i)^Hours(\(.*?))|((?i)^Minutes(\(.*?))|((?i)^Seconds(\(.*?))|((?i)^WeekOfMonth(\(.*?))|((?i)^WeekOfYear(\(.*?))|((?i)^Day(\(.*?))|((?i)^Max(\(.*?))|((?i)^Min(\(.*?))|((?i)^WeekYear(\(.*?))|((?i)^Time(\(.*?))|((?i)^Date(\(.*?))|((?i)^DateTime(\(.*?))");
            var match = regex.Match(text);
            if (match.Success)
            {
                while (match.Success)
                {
                    // Drops the three-character opener and the two-character closer, so
                    // "{{:Sum(Sales)}}" becomes "Sum(Sales)".
                    var iteratorValue = match.Value.Substring(3, match.Value.Length - 5);
                    var labeldataSourceString = iteratorValue;
                    var dataSourceMatcher = dataSourceRegex.Match(labeldataSourceString);
                    if (dataSourceMatcher.Success)
                    {
                        // Keeps what follows the function prefix. With the last character removed
                        // below, "Sum(Sales)" gives "Sales".
                        iteratorValue = iteratorValue.Substring(iteratorValue.IndexOf(dataSourceMatcher.Value, StringComparison.Ordinal) + dataSourceMatcher.Value.Length);
                        if (iteratorValue.Length != 0)
                        {
                            // Assumes the body ends with the function's closing parenthesis and
                            // drops that last character. An empty remainder is left as it is.
                            iteratorValue = iteratorValue.Substring(0, iteratorValue.Length - 1);
                        }
                        // Compared without regard to case. A weighted average carries two
                        // bracketed columns: "WeightedAvg([Sales],[Qty])" has become
                        // "[Sales],[Qty]" at this point, and it is split on "],[" into "[Sales"
                        // and "Qty]". The outer brackets are then stripped and the two names are
                        // joined with the fixed separator string, giving the value column, the
                        // separator, then the weight column.
                        if (dataSourceMatcher.Value.Trim().ToUpperInvariant() == "weightedaverage(".ToUpperInvariant() || dataSourceMatcher.Value.Trim().ToUpperInvariant() == "weightedavg(".ToUpperInvariant())
                        {
                            var splitStr = iteratorValue.Split(new string[] { "],[" }, StringSplitOptions.None);
                            if (splitStr.Length != 0)
                            {
                                iteratorValue = splitStr[0].Trim().Substring(1);
                                var weightedValue = splitStr[splitStr.Length - 1].Trim();
                                weightedValue = weightedValue.Substring(0, weightedValue.Length - 1);
                                iteratorValue = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", iteratorValue, "Syncfusion_Expression_Unique_Name", weightedValue);
                            }
                        }
                    }

                    // If the placeholder names a table, that table takes over as the data source
                    // for this placeholder only. Later placeholders start again from the
                    // widget's data source.
                    var itemDataSource = dataSource;
                    var tableName = CheckIfKeyPresent(iteratorValue);
                    if (tableName != null)
                    {
                        itemDataSource = tableName;
                        // Removes every occurrence of the table name followed by a dot.
                        iteratorValue = iteratorValue.Replace(tableName + ".", string.Empty);
                    }

                    // Parameter columns are looked up for each placeholder against its own data
                    // source, which may have been overridden, using the dashboard's configured
                    // parameter columns. A null result skips the placeholder.
                    var columsList = GetParameterColumns(itemDataSource,CurrentDashboardSettings.ParameterColumns);
                    
                    if (columsList != null)
                    {
                        // Matches on the full placeholder text including its braces, not on the
                        // stripped body, so the configured ParameterText must use the same
                        // "{{:...}}" form.
                        var parameterList = columsList.FirstOrDefault(i => i.ParameterText == match.Value);

                        if (parameterList != null)
                        {
                            parameter.Add(new LabelParameterInfo()
                                        {
                                            ParameterText = match.Value,
                                            DataSource = match.Value == "{{:UpdatedTime}}" ? string.Empty : itemDataSource
                                        });
                        }
                    }
                    // Moves to the next non-overlapping placeholder. Text with no placeholders
                    // returns the empty list.
                    match = match.NextMatch();
                }
            }

            return parameter;
        }
        #endregion

        /// <summary>
        /// Serialize Tree Map Data
        /// </summary>
        /// <param name="table">Data Table</param>
        /// <param name="elements">Measure Elements</param>
        internal IEnumerable<Dictionary<string, object>> SerializeTreeMapData(DataTable table, List<SchemaInfo> elements)
        {
            // Rows are read through DefaultView, so its current sort and row filter apply. Each
            // column name becomes an upper-case key with spaces, parentheses and ampersands
            // removed, so "Sum (Sales & Tax)" gives "SUMSALESTAX". Two columns that reduce to the
            // same key make ToDictionary throw. The outer Select is deferred, so the work runs
            // only when the caller enumerates the result.
            return table.DefaultView.OfType<DataRowView>().Select(row => table.Columns.Cast<DataColumn>().AsParallel().
                ToDictionary(column => column.ColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace("&", string.Empty),
                    column => GetFormattedData(row.Row[column.ColumnName], elements, column.ColumnName, true)));
        }

        /// <summary>
        /// Gets the processed check box DDL data.
        /// </summary>
        /// <param name="controlObj">The control obj.</param>
        /// <param name="schemaInfos">The schema infos.</param>
        /// <param name="isFromVirtualScrolling">if set to <c>true</c> [is from virtual scrolling].</param>
        /// <param name="allowFilterInfo">The allow filter info.</param>
        /// <param name="isContain">if set to <c>true</c> [is contain].</param>
        /// <param name="selectedItems">The selected items.</param>
        /// <param name="hasNull">if set to <c>true</c> [has null].</param>
        /// <param name="hasEmpty">if set to <c>true</c> [has empty].</param>
        internal DataTable GetProcessedCheckBoxDDLData(DashboardItem controlObj, out List<SchemaInfo> schemaInfos, bool isFromVirtualScrolling = false, List<AllowFilterData> allowFilterInfo = null, bool isContain = false, List<string> selectedItems = null, bool hasNull = false, bool hasEmpty = false)
        {
            // Copies the selected items. The copy is read only for its count, which chooses the
            // date filter action.
            List<String> clonedList = selectedItems != null ? selectedItems.Select(i => (String)i.Clone()).ToList() : new List<string>();
            // The widget's report is found by ReportName, and the schema entries of this report
            // are changed in place below.
            var relationalReport = XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(controlObj.ReportName);
            // Column elements come first, followed by row elements. When there are no row
            // elements, the report's column element list itself is used rather than a copy.
            List<SchemaInfo> schemaInfoList = relationalReport.RowElements.Count == 0 ? relationalReport.ColumnElements : relationalReport.ColumnElements.Concat(relationalReport.RowElements).ToList();
            bool checkApplyAllFilter = true;

            // Virtual scrolling builds the grid filter from the caller's allow-filter data and
            // selections. When both are null or empty, nothing is changed and the single
            // ApplyFilter at the end runs on the existing schema state.
            if (isFromVirtualScrolling)
            {
                if ((allowFilterInfo != null && allowFilterInfo.Count > 0) || (selectedItems != null && selectedItems.Count > 0))
                {
                    if (allowFilterInfo != null)
                    {
                        foreach (var filterData in allowFilterInfo)
                        {
                            foreach (var schemaInfo in schemaInfoList)
                            {
                                // Schema names are normalised before comparing: upper-cased,
                                // spaces removed, then every character other than a letter, digit,
                                // underscore or '#' dropped. So "Order Date (Year)" compares as
                                // "ORDERDATEYEAR" against the upper-cased Field. Each matching
                                // entry replaces the column's previous GridAllowFilterInfo, so the
                                // last entry for a field wins.
                                if (Regex.Replace(schemaInfo.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty) == filterData.Field.ToUpperInvariant())
                                {
                                    if (schemaInfo.CustomColumnType == FieldType.Level || schemaInfo.CustomColumnType == FieldType.Measure)
                                    {
                                        if (schemaInfo.DataType == "DateTime")
                                        {
                                            // Date columns get a date filter whose action is
                                            // OnGridScroll when there are no selections and
                                            // Include otherwise. Its list holds the selections
                                            // followed by the allow-filter value.
                                            schemaInfo.GridAllowFilterInfo = new FilterColumn { ColumnInfo = schemaInfo, DateFilterInfo = new DateFilter { Action = clonedList.Count == 0 ? FilterColumnAction.OnGridScroll : FilterColumnAction.Include, DateFormat = schemaInfo.DateTimeFormat } };
                                            if (selectedItems != null) { schemaInfo.GridAllowFilterInfo.DateFilterInfo.DateFilterList.Clear(); schemaInfo.GridAllowFilterInfo.DateFilterInfo.DateFilterList.AddRange(selectedItems); }
                                            else { schemaInfo.GridAllowFilterInfo.DateFilterInfo.DateFilterList.Clear(); }
                                            schemaInfo.GridAllowFilterInfo.DateFilterInfo.DateFilterList.Add(filterData.Value);
                                        }
                                        else
                                        {
                                            // Other Level and Measure columns get a text filter:
                                            // Include when isContain is set, Exclude otherwise.
                                            // Its text list holds the selections plus the
                                            // allow-filter value.
                                            schemaInfo.GridAllowFilterInfo = new FilterColumn { ColumnInfo = schemaInfo, DimensionFilterInfo = new DimensionFilter { Conditions = isContain == true ? TextFilterOption.Include : TextFilterOption.Exclude } };
                                            schemaInfo.GridAllowFilterInfo.DimensionFilterInfo.Text.Clear();
                                            if (selectedItems != null) { schemaInfo.GridAllowFilterInfo.DimensionFilterInfo.Text.AddRange(selectedItems); }
                                            else { schemaInfo.GridAllowFilterInfo.DimensionFilterInfo.Text.Clear(); }
                                            schemaInfo.GridAllowFilterInfo.DimensionFilterInfo.Text.Add(filterData.Value);
                                        }
                                    }
                                    else
                                    {
                                        // All remaining column types get an equality measure
                                        // filter. The value is parsed as an invariant-culture
                                        // double, so a non-numeric value throws FormatException.
                                        schemaInfo.GridAllowFilterInfo = new FilterColumn { ColumnInfo = schemaInfo, MeasureFilterInfo = new MeasureFilters { Conditions = NumberFilterOption.IsEqualTo } };
                                        schemaInfo.GridAllowFilterInfo.MeasureFilterInfo.Values.Clear();
                                        schemaInfo.GridAllowFilterInfo.MeasureFilterInfo.Values.Add((Convert.ToDouble(filterData.Value, CultureInfo.InvariantCulture)));
                                    }

                                }
                            }
                        }
                    }
                    bool isNull = hasNull;
                    bool isEmpty = hasEmpty;
                    var includedItems = new List<string>();
                    // "(Null)" and "(Blanks)" are markers, not values. Selecting one clears the
                    // matching hasNull or hasEmpty flag passed in, and every other entry becomes
                    // an included item. For example, the selections "(Null)" and "East" with
                    // hasNull true give HasNull false and the list "East".
                    if (selectedItems != null && selectedItems.Count > 0)
                    {
                        for (int i = 0; i < selectedItems.Count; i++)
                        {
                            if (selectedItems[i] == "(Null)")
                                isNull = false;
                            else if (selectedItems[i] == "(Blanks)")
                                isEmpty = false;
                            else
                                includedItems.Add(selectedItems[i]);
                        }
                        // Runs after the allow-filter loop and covers every Level and Measure
                        // column, so for those columns it replaces the filter set above with one
                        // built only from the selections.
                        foreach (var schemaInfo in schemaInfoList)
                        {
                            if (schemaInfo.CustomColumnType == FieldType.Level || schemaInfo.CustomColumnType == FieldType.Measure)
                            {
                                if (schemaInfo.DataType == "DateTime")
                                {
                                    schemaInfo.GridAllowFilterInfo = new FilterColumn { ColumnInfo = schemaInfo, DateFilterInfo = new DateFilter { Action = clonedList.Count == 0 ? FilterColumnAction.OnGridScroll : isContain == true ? FilterColumnAction.Include : FilterColumnAction.Exclude, DateFormat = schemaInfo.DateTimeFormat }, HasNull = isNull, HasEmpty = isEmpty };
                                    if (selectedItems != null) { schemaInfo.GridAllowFilterInfo.DateFilterInfo.DateFilterList.Clear(); schemaInfo.GridAllowFilterInfo.DateFilterInfo.DateFilterList.AddRange(includedItems); }
                                    else { schemaInfo.GridAllowFilterInfo.DateFilterInfo.DateFilterList.Clear(); }
                                }
                                else
                                {
                                    // Text columns use Include when isContain is set and
                                    // ExcludeAll otherwise, while the date branch above uses
                                    // Exclude in that case.
                                    schemaInfo.GridAllowFilterInfo = new FilterColumn { ColumnInfo = schemaInfo, DimensionFilterInfo = new DimensionFilter { Conditions = isContain == true ? TextFilterOption.Include : TextFilterOption.ExcludeAll }, HasNull = isNull, HasEmpty = isEmpty };
                                    if (selectedItems != null) { schemaInfo.GridAllowFilterInfo.DimensionFilterInfo.Text.Clear(); schemaInfo.GridAllowFilterInfo.DimensionFilterInfo.Text.AddRange(includedItems); }
                                    else { schemaInfo.GridAllowFilterInfo.DimensionFilterInfo.Text.Clear(); }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                List<String> includedItems = new List<string>();
                bool isNull = hasNull;
                bool isEmpty = hasEmpty;
                var hasFilterData = false;
                FilterColumn indexFilter = new FilterColumn();
                FilterColumn mergeFilter = new FilterColumn();
                // Without virtual scrolling, the selections come from FilterData. Every entry
                // keyed by this widget's report adds the items of its first value, under the same
                // null and blank marker rules.
                FilterData.ForEach(filterItem =>
                {
                    if (filterItem.Key == controlObj.ReportName)
                    {
                        hasFilterData = true;
                        for (int count = 0; count < filterItem.GetValue()[0].Items.Length; count++)
                        {
                            if (filterItem.GetValue()[0].Items[count].Value == "(Null)")
                                isNull = false;
                            else if (filterItem.GetValue()[0].Items[count].Value == "(Blanks)")
                                isEmpty = false;
                            else
                                includedItems.Add(filterItem.GetValue()[0].Items[count].Value);
                        }
                    }
                });
                // The two-pass merge below is used only for check box dropdowns that have saved
                // filter data. Every other case falls through to a single ApplyFilter.
                if (hasFilterData && controlObj.WidgetType == ItemType.CheckBoxDDL)
                {
                    // indexFilter and mergeFilter are reassigned for each Level or Measure column,
                    // so the pair built for the last such column is the one applied. If there is
                    // no such column, both stay empty FilterColumn objects.
                    foreach (var schemaInfo in schemaInfoList)
                    {
                        if (schemaInfo.CustomColumnType == FieldType.Level || schemaInfo.CustomColumnType == FieldType.Measure)
                        {
                            if (schemaInfo.DataType == "DateTime")
                            {
                                indexFilter = new FilterColumn { ColumnInfo = schemaInfo, DateFilterInfo = new DateFilter { Action = FilterColumnAction.Include, DateFormat = schemaInfo.DateTimeFormat }, HasNull = isNull, HasEmpty = isEmpty };
                                if (includedItems != null) { indexFilter.DateFilterInfo.DateFilterList.Clear(); indexFilter.DateFilterInfo.DateFilterList.AddRange(includedItems); }
                                else
                                {
                                    indexFilter.DateFilterInfo.DateFilterList.Clear();
                                }
                                mergeFilter = new FilterColumn { ColumnInfo = schemaInfo, DateFilterInfo = new DateFilter { Action = FilterColumnAction.Exclude, DateFormat = schemaInfo.DateTimeFormat }, HasNull = isNull, HasEmpty = isEmpty };
                                if (includedItems != null) { mergeFilter.DateFilterInfo.DateFilterList.Clear(); mergeFilter.DateFilterInfo.DateFilterList.AddRange(includedItems); }
                                else
                                {
                                    mergeFilter.DateFilterInfo.DateFilterList.Clear();
                                }
                            }
                            else
                            {
                                // Text columns pair an IndexOf filter with an ExcludeAll filter
                                // over the same items, in the way dates pair Include with Exclude.
                                indexFilter = new FilterColumn { ColumnInfo = schemaInfo, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.IndexOf }, HasNull = isNull, HasEmpty = isEmpty };
                                if (includedItems != null) { indexFilter.DimensionFilterInfo.Text.AddRange(includedItems); }
                                else
                                {
                                    indexFilter.DimensionFilterInfo.Text.Clear();
                                }
                                mergeFilter = new FilterColumn { ColumnInfo = schemaInfo, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.ExcludeAll }, HasNull = isNull, HasEmpty = isEmpty };
                                if (includedItems != null) { mergeFilter.DimensionFilterInfo.Text.AddRange(includedItems); }
                                else
                                {
                                    mergeFilter.DimensionFilterInfo.Text.Clear();
                                }
                            }
                        }
                    }

                    // The two filters are placed on the first schema entry one after the other,
                    // each just before its own ApplyFilter call. The first call yields the rows
                    // matching the selections and the second the rows they exclude. After the
                    // method returns, the first entry keeps mergeFilter.
                    schemaInfoList[0].GridAllowFilterInfo = indexFilter;
                    var dtMach = ApplyFilter(DataEngine, controlObj.ReportName, false, checkApplyAllFilter, false, null, false).Table;
                    schemaInfoList[0].GridAllowFilterInfo = mergeFilter;
                    var dtExcept = ApplyFilter(DataEngine, controlObj.ReportName, false, checkApplyAllFilter, false, null, false).Table;
                    // Merges the excluded rows into a copy of the matched rows, ignoring columns
                    // that exist only in the second table. When the tables have no primary key,
                    // Merge appends the rows, so the matched values come first.
                    var mergeTable = dtMach.Copy();
                    mergeTable.Merge(dtExcept, true, MissingSchemaAction.Ignore);
                    schemaInfos = schemaInfoList;
                    return mergeTable;
                }
            }
            // Runs the report's filter once with whatever GridAllowFilterInfo the schema entries
            // now hold.
            var dt = ApplyFilter(DataEngine, controlObj.ReportName, false, checkApplyAllFilter, false, null, false).Table;
            schemaInfos = schemaInfoList;
            return dt;
        }

        /// <summary>
        /// Serialize Map Table
        /// </summary>
        /// <param name="table">Data Table</param>
        /// <param name="elements">Measure Elements</param>
        internal IEnumerable<Dictionary<string, string>> SerializeMapTable(DataTable table, List<SchemaInfo> elements)
        {
            //Date Time Format for Range Slider
            if (table.Columns.Count > 3)
            {
                // With more than three columns, the first element with IsCustomDateApplied is
                // cloned, renamed with a "_DisplayValue" suffix and appended to the caller's list,
                // so the display column finds a schema entry. Each such call appends another
                // entry, and a list with no such element makes the Clone call throw.
                var schemaInfo = elements.Where(i => i.IsCustomDateApplied).FirstOrDefault().Clone() as SchemaInfo;
                schemaInfo.UniqueColumnName = schemaInfo.UniqueColumnName + "_DisplayValue";
                elements.Add(schemaInfo);
            }
            // AsOrdered keeps the rows in view order. Keys are "M" plus the trimmed column name
            // with spaces and parentheses removed, keeping case and all other characters, so "Sum
            // (Sales)" gives "MSumSales".
            return table.DefaultView.OfType<DataRowView>().AsParallel().AsOrdered().Select(row => table.Columns.Cast<DataColumn>().AsParallel().
                ToDictionary(column => "M" + column.ColumnName.Trim().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty),
                    column =>
                    {
                        double value;
                        // Every column needs an element with the same UniqueColumnName. For
                        // Column-axis elements, the formatted value is parsed in the current
                        // culture and written back in invariant form, so "1,234.50" under an
                        // English culture becomes "1234.5". Text that does not parse, such as a
                        // value with a currency symbol, falls back to the raw cell text. Other
                        // axes always use the raw trimmed cell text.
                        return ((elements.FirstOrDefault(i => i.UniqueColumnName == column.ColumnName)).AxisType == AxisType.Column) ? (double.TryParse(GetFormattedData(row.Row[column.ColumnName], elements, column.ColumnName, true).ToString().Trim(), out value)) ? value.ToString(CultureInfo.InvariantCulture) : row.Row[column.ColumnName].ToString().Trim() : row.Row[column.ColumnName].ToString().Trim();
                    }));
        }

        #region Public Method

        /// <summary>
        /// Gets the string format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="properties">The properties.</param>
        internal string GetStringFormat(DataValueFormat format, MeasureFormat properties)
        {
            // Builds a standard numeric format string from a letter and a precision. Null
            // properties or an unlisted format give an empty string.
            var valueCurrency = new StringBuilder();
            if (properties != null)
            {
                // The shared multiCurrency field takes this measure's culture, even for formats
                // that produce no string.
                multiCurrency = properties.Culture;
                if (properties.Unit == NumberFormat.None)
                {
                    // With no unit, the passed MeasureFormat is set to two decimals and the
                    // caller's object keeps that value. Currency then yields "C2".
                    properties.DecimalPoints = 2;
                }
                switch (format)
                {
                    case DataValueFormat.Currency:
                        valueCurrency.Append("C");
                        valueCurrency.Append(properties.DecimalPoints);
                        break;
                    case DataValueFormat.Double:
                    case DataValueFormat.Decimal:
                        valueCurrency.Append("N");
                        valueCurrency.Append(properties.DecimalPoints);
                        break;
                    case DataValueFormat.Percent:
                        valueCurrency.Append("P");
                        valueCurrency.Append(properties.DecimalPoints);
                        break;
                    default:
                        valueCurrency.Append(string.Empty);
                        break;
                }
            }

            return valueCurrency.ToString();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Sets the custom legend for row column and calculate elements.
        /// </summary>
        /// <param name="chartControl">The chart control.</param>
        /// <param name="filterItem">The filter item.</param>
        /// <param name="column">The column.</param>
        /// <param name="dataEngine">The data engine.</param>
        private static string SetCustomlegendForRowColumnAndCalcElements(ChartItem chartControl, object filterItem, SchemaInfo column, RelationalEngine dataEngine)
        {
            // Returns an empty string unless custom legends are both enabled and shown and one of
            // them matches this column.
            var measuredKey = string.Empty;
            if (chartControl.Properties.IsCustomLegend && chartControl.Properties.ShowLegends)
            {
                foreach (var customLegend in chartControl.Properties.CustomLegends)
                {
                    // cusLegend is the caption form of the legend name, including the aggregation
                    // text, and customName is the unique-column-name form. Both start with
                    // filterItem and the marker.
                    var cusLegend = filterItem + DashboardConstants.UniqueStringMarker + "(" + GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + ")";
                    var upUniqueName = DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName;
                    var customName = filterItem + DashboardConstants.UniqueStringMarker + "(" + column.UniqueColumnName + ")";
                    if (customLegend.Name == cusLegend && customLegend.DisplayName == null)
                    {
                        // A legend still stored under the caption form with no display name is
                        // converted in place. Its old name becomes the display name and its name
                        // becomes the unique-column form, so it matches the check below in this
                        // pass and in later calls.
                        customLegend.DisplayName = customLegend.Name;
                        customLegend.Name = customName;
                    }
                    if (customLegend.Name == customName)
                    {
                        // The key prefers the user's CustomName over the caption form and ends
                        // with the marker, an underscore and the unique column name. If several
                        // legends match, the last one wins.
                        measuredKey = (string.IsNullOrEmpty(customLegend.CustomName)) ? cusLegend + upUniqueName : customLegend.CustomName + upUniqueName;
                    }
                }
            }
            return measuredKey;
        }

        /// <summary>
        /// Sets the null or empty filter.
        /// </summary>
        /// <param name="filterDataValues">The filter data values.</param>
        /// <param name="schemaInfo">The schema info.</param>
        /// <param name="isInclude">if set to <c>true</c> [is include].</param>
        /// <param name="filter">The filter.</param>
        private static void SetNullOrEmptyFilter(MasterFilterValueWrapper[] filterDataValues, SchemaInfo schemaInfo, bool isInclude, FilterColumn filter)
        {
            if (filterDataValues == null)
            {
                // A null array leaves the filter unchanged.
                return;
            }
            foreach (var filterValue in filterDataValues)
            {
                // Values are looked up under the column's unique name, upper-cased with spaces
                // removed. A wrapper with no values for that key leaves the filter as it is.
                var temp = filterValue.GetColumnValues(schemaInfo.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty));
                if (temp != null)
                {
                    // A null entry or the "(Null)" marker counts as null. An empty or
                    // whitespace-only string, or "(Blanks)", counts as empty.
                    var checkNullValue = temp.Any(fitlerValue => fitlerValue == null || fitlerValue == "(Null)");
                    var checkEmptyValue = temp.Any(fitlerValue => fitlerValue != null && (fitlerValue.Length == 0 || fitlerValue == "(Blanks)" || fitlerValue.Trim().Length == 0));
                    // For include filters, the flags are set when such a value was selected. For
                    // exclude filters they are inverted, so excluding "(Null)" gives HasNull
                    // false. Each wrapper with values overwrites the flags, so the last one
                    // decides, and filter.ColumnInfo must already be set.
                    filter.HasNull = isInclude ? checkNullValue : !checkNullValue;
                    filter.HasEmpty = isInclude ? checkEmptyValue : !checkEmptyValue;
                    filter.ColumnInfo.IsInclude = isInclude;
                }
            }
        }

        /// <summary>
        /// Calculates the min and max.
        /// </summary>
        /// <param name="rangeStartValue">The range start value.</param>
        /// <param name="rangeEndValue">The range end value.</param>
        /// <param name="rangeStart">The range start.</param>
        /// <param name="rangeEnd">The range end.</param>
        private static void CalculateMinAndMax(double rangeStartValue, double rangeEndValue, out double rangeStart, out double rangeEnd)
        {
            // The step passed to CalculateRangeEndValue depends on the larger magnitude of the two
            // bounds: above 25 uses 10, above 2.5 uses 5, above 1 uses 2.5, above 0.5 uses 1, and
            // anything smaller uses 0.5. For example, bounds 3 and 20 use 5, and bounds -30 and 4
            // use 10. Only the end value is recalculated; the start passes through unchanged.
            if (Math.Abs(rangeStartValue) > 25 || Math.Abs(rangeEndValue) > 25)
            {
                rangeEndValue = CalculateRangeEndValue(rangeStartValue, rangeEndValue, 10);
            }
            else if (Math.Abs(rangeStartValue) <= 25 || Math.Abs(rangeEndValue) <= 25)
            {
                if (Math.Abs(rangeStartValue) > 2.5 || Math.Abs(rangeEndValue) > 2.5)
                {
                    rangeEndValue = CalculateRangeEndValue(rangeStartValue, rangeEndValue, 5);
                }
                else if (Math.Abs(rangeStartValue) <= 2.5 || Math.Abs(rangeEndValue) <= 2.5)
                {
                    if (Math.Abs(rangeStartValue) > 1 || Math.Abs(rangeEndValue) > 1)
                    {
                        rangeEndValue = CalculateRangeEndValue(rangeStartValue, rangeEndValue, 2.5);
                    }
                    else if (Math.Abs(rangeStartValue) <= 1 || Math.Abs(rangeEndValue) <= 1)
                    {
                        if (Math.Abs(rangeStartValue) > 0.5 || Math.Abs(rangeEndValue) > 0.5)
                        {
                            rangeEndValue = CalculateRangeEndValue(rangeStartValue, rangeEndValue, 1);
                        }
                        else if (Math.Abs(rangeStartValue) <= 0.5 || Math.Abs(rangeEndValue) <= 0.5)
                        {
                            rangeEndValue = CalculateRangeEndValue(rangeStartValue, rangeEndValue, 0.5);
                        }
                    }
                }
            }
            // A range that is still zero to zero after this step is widened to 0 through 100, so
            // the axis has a span.
            if (rangeStartValue.Equals(0) && rangeEndValue.Equals(0))
            {
                rangeStartValue = 0;
                rangeEndValue = 100;
            }
            rangeStart = rangeStartValue;
            rangeEnd = rangeEndValue;
        }

        /// <summary>
        /// Gets the std date for range.
        /// </summary>
        /// <param name="dateString">The date string.</param>
        /// <param name="dateFormat">The date format.</param>
        private string GetStdDateForRange(string dateString, string dateFormat)
        {
            if (!string.IsNullOrEmpty(dateString))
            {
                // The server date format is used when set; otherwise the current culture's short
                // date pattern is used. Both steps below use this same pattern, so the string
                // written by SetCurrentCultureForStdDate is read back with it.
                var standardDateFormat = !string.IsNullOrEmpty(ServerDateFormat) ? ServerDateFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                // The round trip through that pattern drops any part of the value the pattern
                // lacks. With a date-only pattern, the time of day becomes midnight before
                // dateFormat is applied. Input that cannot be read throws FormatException.
                dateString = SetCurrentCultureForStdDate(dateString);
                var dateTime = DateTime.ParseExact(dateString, standardDateFormat,
                    CultureInfo.InvariantCulture, DateTimeStyles.None);
                return dateTime.ToString(dateFormat, CultureInfo.InvariantCulture);
            }
            return string.Empty;
        }


        /// <summary>
        /// Gets the standard date for data notification.
        /// </summary>
        /// <param name="dateValue">The date value.</param>
        /// <param name="dateFormat">The date format.</param>
        /// <param name="customFormat">The custom format.</param>
        public static string GetStandardDateForDataNotification(string dateValue, string dateFormat, string customFormat)
        {
            if (!string.IsNullOrEmpty(dateValue))
            {
                // dateValue must match customFormat exactly under the invariant culture, or
                // FormatException is thrown. Null or empty input returns an empty string.
                var dateTime = DateTime.ParseExact(dateValue, customFormat,
                    CultureInfo.InvariantCulture, DateTimeStyles.None);
                return dateTime.ToString(dateFormat, CultureInfo.InvariantCulture);
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the std date for range navigator.
        /// </summary>
        /// <param name="dateString">The date string.</param>
        /// <param name="dateFormat">The date format.</param>
        private static string GetStdDateForRangeNavigator(string dateString, string dateFormat)
        {
            if (!string.IsNullOrEmpty(dateString))
            {
                // Input must use this fixed ISO-style form with milliseconds and a trailing Z;
                // anything else throws FormatException.
                var dateTime = DateTime.ParseExact(dateString, "yyyy-MM-ddTHH:mm:ss.fffZ",
                    CultureInfo.InvariantCulture, DateTimeStyles.None);
                return dateTime.ToString(dateFormat, CultureInfo.InvariantCulture);
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the current culture for std date.
        /// </summary>
        /// <param name="dateString">The date string.</param>
        private string SetCurrentCultureForStdDate(string dateString)
        {
            if (!string.IsNullOrEmpty(dateString))
            {
                var standardDateFormat = !string.IsNullOrEmpty(ServerDateFormat) ? ServerDateFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                // Accepts any form that DateTime.Parse reads under the invariant culture and
                // rewrites it in the server or short date pattern.
                var dateTime = DateTime.Parse(dateString, CultureInfo.InvariantCulture, DateTimeStyles.None);
                return dateTime.ToString(standardDateFormat, CultureInfo.InvariantCulture);
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the server date for single.
        /// </summary>
        /// <param name="dateString">The date string.</param>
        private string GetServerDateForSingle(string dateString)
        {
            // Unlike the helpers above, this one has no empty check: the input must already be in
            // the server or short date pattern, and null or empty input throws. The result is an
            // eight-digit year, month and day string, which sorts as text.
            var standardDateFormat = !string.IsNullOrEmpty(ServerDateFormat) ? ServerDateFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            var dateTime = DateTime.ParseExact(dateString, standardDateFormat, CultureInfo.InvariantCulture,
                DateTimeStyles.None);
            return dateTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }
        #endregion

        /// <summary>
        /// Adjusts the zeros.
        /// </summary>
        /// <param name="formatted">The formatted.</param>
        /// <param name="decimalSeparator">The decimal separator.</param>
        /// <returns>String</returns>
        protected static string AdjustZeros(string formatted, string decimalSeparator)
        {
            // Text without the separator is returned unchanged.
            if (formatted.Contains(decimalSeparator))
            {
                var pattern = "[1-9]"; ;
                // remainder is the separator and everything after it, and adjusted is the part
                // before the separator.
                var remainder = formatted.Remove(0, formatted.IndexOf(decimalSeparator, StringComparison.Ordinal));
                var adjusted = formatted.Remove(formatted.IndexOf(decimalSeparator, StringComparison.Ordinal));
                
                // A right-to-left search finds the last non-zero digit of the remainder. A failed
                // match also reports index 0, so an all-zero fraction is dropped along with its
                // separator. For "12.500" the last non-zero digit is at index 1, giving "12.5",
                // while "12.000" gives "12". Any text after that digit, such as a trailing percent
                // sign, is cut off as well.
                if (Regex.Match(remainder, pattern, RegexOptions.RightToLeft).Index != 0)
                    adjusted += remainder.Substring(0, Regex.Match(remainder, pattern, RegexOptions.RightToLeft).Index + 1);
                return adjusted;
            }
            return formatted;
        }

        /// <summary>
        /// Clears the Resources used by this instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return here, so filterDataView is disposed at most once.
            if (disposed) return;

            if (disposing)
            {
                // release the managed resources                
                ColumnElements = null;
                FilterData = null;
                // filterDataView is disposed, while the other references are only cleared.
                filterDataView.Dispose();
                RangeData = null;
                Serializer = null;
                RelationalDataManagerList = null;
                MasterSlaveRelationData = null;
            }
            // The flag is set even when disposing is false, so any later call does nothing.
            disposed = true;
        }

        /// <summary>
        /// Clears the Resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Finalization is suppressed because cleanup has already run.
            GC.SuppressFinalize(this);
        }
    }
}
