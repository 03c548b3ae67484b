/*
 * Sorts dashboard result tables for charts, works out the date range for a date-picker filter, and
 * adjusts date columns for sorting and null display. ApplySortingOrder first normalizes the sort
 * keyword. For chart types it then sorts either by a per-row total across the measure columns
 * ("All") or by one named measure. On the way it can re-summarize the table through a
 * SummaryEngine and regroup rows by the first row element. DatePickerGlobalFilter reads start and
 * end dates from the passed table, from the engine's min/max query, or, for SSAS, from the table's
 * earliest and latest values. Every method is static except DatePickerGlobalFilter, which reads
 * the current dashboard package.
 */
namespace Syncfusion.DashboardService
{
    using System;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.ThriftHive.Base;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Base.Filter;

    /// <summary>
    /// The DashboardService processes the data and stores the result as outcome labels, summary tables and filter values.
    /// This provides a set of properties and methods useful for data processing.
    /// </summary>
    public partial class DashboardDataProcessor : IDisposable
    {
        /// <summary>
        /// Applies the sorting order.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="sortedMeasure">The sorted column.</param>
        /// <param name="sortType">Type of the sort.</param>
        /// <param name="chartType">Type of the chart.</param>
        /// <param name="activeReport">The active report.</param>
        /// <param name="isQueryMode">Select whether flatTql / normal</param>
        /// <returns>returns the sorted data table</returns>
        public static DataTable ApplySortingOrder(DataTable table, string sortedMeasure, string sortType, string chartType, RelationalReport activeReport, bool isQueryMode)
        {
            // The view starts unsorted over the input; if sortedMeasure or sortType is null, the
            // method falls through and returns an unsorted copy of the whole table.
            DataView sortedView = new DataView(table);
            // changetable stays true unless a string or date field in the summary schema carries
            // its own sort direction; expression holds the sort clause built further down.
            bool changetable = true; string expression = string.Empty;
            if (sortedMeasure != null && sortType != null)
            {
                // Long and short spellings both become "Asc" or "Desc", the exact words appended
                // to the DataView sort string; other values pass through unchanged.
                if (sortType == "Ascending" || sortType == "Asc")
                {
                    sortType = "Asc";
                }
                else if (sortType == "Descending" || sortType == "Desc")
                {
                    sortType = "Desc";
                }

                // An empty table, "None" or "Default" returns the input object itself, not a copy.
                if (sortType == "None" || table.Rows.Count == 0)
                {
                    return table;
                }

                if (sortType == "Default")
                {
                    return table;
                }

                // Only the listed chart types are sorted; any other chart type returns the input
                // table untouched.
                switch (chartType)
                {
                    case "Bar":
                    case "Line":
                    case "Area":
                    case "Spline":
                    case "SplineArea":
                    case "Scatter":
                    case "Bubble":
                    case "StackingArea":
                    case "Column":
                    case "StackingColumn":
                    case "StackingColumn100":
                    case "StackingBar":
                    case "StackingBar100":
                    case "StackingArea100":
                    case "Pie":
                    case "Doughnut":
                    case "Pyramid":
                    case "Funnel":
                        switch (sortedMeasure)
                        {
                            // "All" orders rows by their combined measure value instead of by a
                            // single column.
                            case ("All"):
                                DataTable tempTableall = sortedView.ToTable();
                                // SumColumn is added to a copy, so the caller's table gets no
                                // extra column; it is removed again once the order is fixed.
                                tempTableall.Columns.Add("SumColumn", typeof(double));
                                for (int i = 0; i <= tempTableall.Rows.Count - 1; i++)
                                {
                                    double total = 0.0;
                                    // Columns 0 through ColumnElements.Count inclusive are read by
                                    // position, so with two column elements the columns at index
                                    // 0, 1 and 2 are summed.
                                    for (int j = 0; j <= activeReport.ColumnElements.Count; j++)
                                    {
                                        double tempValue;
                                        // Cells that do not parse as numbers, including a label or
                                        // DBNull (empty text), count as 0, so a row holding
                                        // "North", 10 and 5 totals 15.
                                        if (!double.TryParse(tempTableall.Rows[i][j].ToString(), out tempValue))
                                        {
                                            tempValue = 0;
                                        }

                                        total = total + tempValue;
                                    }

                                    tempTableall.Rows[i]["SumColumn"] = total;
                                }

                                // For any sortType other than Asc or Desc, sortedView still wraps
                                // the unsorted input and the final ToTable returns it in original
                                // order.
                                switch (sortType)
                                {
                                    case "Asc":
                                        sortedView = new DataView(tempTableall);
                                        sortedView.Sort = "SumColumn ASC";
                                        // ToTable materializes the sorted order so the helper
                                        // column can be dropped before the result is wrapped in a
                                        // fresh view.
                                        DataTable sorttable = sortedView.ToTable();
                                        sorttable.Columns.Remove("SumColumn");
                                        sortedView = new DataView(sorttable);

                                        break;
                                    case "Desc":
                                        sortedView = new DataView(tempTableall);
                                        sortedView.Sort = "SumColumn DESC";
                                        DataTable sortTable = sortedView.ToTable();
                                        sortTable.Columns.Remove("SumColumn");
                                        sortedView = new DataView(sortTable);
                                        break;
                                }

                                break;
                            // Here sortedMeasure names the single column to sort by.
                            default:

                                DataTable tempTable = sortedView.ToTable();
                                // Re-summarizing runs only when the report has both a calculation
                                // and a row element; otherwise tempTable is a plain copy of the
                                // input.
                                if (activeReport.Calculations.Count > 0 && activeReport.RowElements.Count > 0)
                                {
                                    // The first calculation's column is dropped before
                                    // summarizing, so the engine works on the column elements and
                                    // one row element only.
                                    tempTable.Columns.Remove(activeReport.Calculations[0].UniqueColumnName.ToString());
                                    SummaryEngine engine = new SummaryEngine();
                                    // The engine schema becomes every column element plus the
                                    // first row element whose column exists in the table; First
                                    // throws if none exists.
                                    engine.SchemaInfoCollection.Clear();
                                    engine.SchemaInfoCollection.AddRange(activeReport.ColumnElements);
                                    SchemaInfo info;
                                    info = activeReport.RowElements.First(i => tempTable.Columns.Contains(i.UniqueColumnName));
                                    engine.SchemaInfoCollection.Add(info);
                                    for (int j = 0; j < engine.SchemaInfoCollection.Count; j++)
                                    {
                                        // Object and DateTime fields are summarized as "object"
                                        // and turned into "DateTime" by the loop after
                                        // summarizing.
                                        if (engine.SchemaInfoCollection[j].DataType == "object" || engine.SchemaInfoCollection[j].DataType == "DateTime")
                                        {
                                            engine.SchemaInfoCollection[j].DataType = "object";
                                        }
                                    }

                                    // Weighted summaries are computed as plain averages here; only
                                    // schemas that have a WeightColumn are set back to Weighted
                                    // afterwards.
                                    foreach (SchemaInfo schema in engine.SchemaInfoCollection.Where(schema => schema.SummaryType == SummaryType.Weighted))
                                    {
                                        schema.SummaryType = SummaryType.Average;
                                    }

                                    // Maps an expression column's unique name to its caption-based
                                    // TopMeasureName, so the caption can be put back after
                                    // summarizing.
                                    Dictionary<string, string> calculationColName = new Dictionary<string, string>();
                                    foreach (SchemaInfo row in activeReport.ColumnElements)
                                    {
                                        // The break stops at the first matching expression column,
                                        // so at most one measure is renamed.
                                        SchemaInfo schemaInfo = engine.SchemaInfoCollection.FirstOrDefault(s => s.AxisType == AxisType.Column && s.TopMeasureName == row.Caption);
                                        if (row.IsExpression && schemaInfo != null)
                                        {
                                            calculationColName.Add(row.UniqueColumnName, schemaInfo.TopMeasureName);
                                            schemaInfo.TopMeasureName = row.UniqueColumnName;
                                            break;
                                        }
                                    }

                                    // Summarizes with that expression measure keyed by its unique
                                    // column name instead of its caption.
                                    tempTable = engine.GetSummarizedData(tempTable, engine.ConnectionType, isQueryMode);

                                    foreach (SchemaInfo row in activeReport.ColumnElements)
                                    {
                                        // The lookup uses the unique name set above, so the
                                        // dictionary always holds a key for the column it finds.
                                        SchemaInfo schemaInfo = engine.SchemaInfoCollection.FirstOrDefault(s => s.AxisType == AxisType.Column && s.TopMeasureName == row.UniqueColumnName);
                                        if (row.IsExpression && schemaInfo != null)
                                        {
                                            schemaInfo.TopMeasureName = calculationColName[row.UniqueColumnName];
                                            break;
                                        }
                                    }

                                    foreach (SchemaInfo schema in engine.SchemaInfoCollection.Where(schema => schema.WeightColumn != null))
                                    {
                                        schema.SummaryType = SummaryType.Weighted;
                                    }

                                    // Every object or DateTime schema now ends as DateTime,
                                    // including fields that were "object" to begin with; those on
                                    // the Top or Row axis are also marked as Number fields.
                                    for (int sc = 0; sc < engine.SchemaInfoCollection.Count; sc++)
                                    {
                                        if (engine.SchemaInfoCollection[sc].DataType == "object" || engine.SchemaInfoCollection[sc].DataType == "DateTime")
                                        {
                                            engine.SchemaInfoCollection[sc].DataType = "DateTime";
                                            if (engine.SchemaInfoCollection[sc].AxisType == AxisType.Top || engine.SchemaInfoCollection[sc].AxisType == AxisType.Row)
                                            {
                                                engine.SchemaInfoCollection[sc].CustomColumnType = engine.SchemaInfoCollection[sc].ColumnType = FieldType.Number;
                                            }
                                        }
                                    }

                                    // If any string or date field has its own sort direction, the
                                    // measure sort below is skipped and the method ends by
                                    // returning a copy of the original input rather than the
                                    // summarized table.
                                    engine.SchemaInfoCollection.ForEach(i =>
                                    {
                                        if (i.ColumnType == FieldType.String || i.ColumnType == FieldType.Date)
                                        {
                                            if (i.SortDirection != SortDirection.Unsorted)
                                            {
                                                changetable = false;
                                            }
                                        }
                                    });
                                }

                                if (changetable)
                                {
                                    sortedView = new DataView(tempTable);
                                    // Marker used in the list of group keys for null or DBNull
                                    // values, so those groups can be filtered with IS NULL further
                                    // down.
                                    string nullString = "(Null)\u007F";
                                    // expression is empty at this point, so the sort string is
                                    // just the bracketed measure plus direction, e.g. "Sales" with
                                    // Desc gives "[Sales] Desc".
                                    expression = string.IsNullOrWhiteSpace(expression) ? "[" + sortedMeasure + "] " : expression + ",[" + sortedMeasure + "] ";
                                    sortedView.Sort = expression + sortType;
                                    // With calculations and row elements the rows are regrouped:
                                    // the distinct row-element values, in sorted order, set the
                                    // group order, and each group's rows are copied from the
                                    // original input.
                                    if (activeReport.Calculations.Count > 0)
                                    {
                                        if (activeReport.RowElements.Count > 0)
                                        {
                                            string columnName;
                                            SchemaInfo schemaInfo;
                                            schemaInfo = activeReport.RowElements.First(j => tempTable.Columns.Contains(j.UniqueColumnName));
                                            columnName = schemaInfo.UniqueColumnName;
                                            // Distinct keeps the first appearance of each key, so
                                            // sorted keys B, A, B give the group order B, A.
                                            List<string> dic = sortedView.ToTable().AsEnumerable().Select(i => (i[columnName] is DBNull || i[columnName] == null) ? nullString : Convert.ToString(i[columnName], CultureInfo.InvariantCulture)).Distinct().ToList();
                                            tempTable = new DataTable();
                                            foreach (string value in dic)
                                            {
                                                // Filters run against the unsorted input, not the
                                                // summary, so rows inside a group keep their input
                                                // order and carry all original columns.
                                                DataView tempView = new DataView(table);
                                                string expr;
                                                if (value != null)
                                                {
                                                    // Brackets in the column name and single quotes in
                                                    // the value are escaped for DataView filter syntax,
                                                    // so a value O'Neil is matched as 'O''Neil'.
                                                    expr = "[" + columnName.Replace("]", "\\]") + "] = '" + value.Replace("'", "''") + "'";
                                                }
                                                else if (value.Length == 0)
                                                {
                                                    expr = "[" + columnName.Replace("]", "\\]") + "]=''";
                                                }
                                                else
                                                {
                                                    expr = "Isnull(" + columnName.Replace("]", "\\]") + ",'') = ''";
                                                }

                                                // The null marker is swapped for an IS NULL test so
                                                // DBNull groups are still found.
                                                tempView.RowFilter = value != nullString ? expr :
                                                    "[" + columnName.Replace("]", "\\]") + "] is Null";
                                                // Merge appends each group's rows to the new table,
                                                // and the first merge also brings over the schema.
                                                tempTable.Merge(tempView.ToTable());
                                                tempTable.Locale = CultureInfo.InvariantCulture;
                                            }

                                            sortedView = new DataView(tempTable);
                                        }
                                    }
                                }

                                // An empty view falls back to returning the input table itself.
                                if (sortedView != null && sortedView.Count > 0)
                                {
                                    DataTable resultTable = sortedView.ToTable();
                                    // Any SumColumn that reaches this point, for example one
                                    // carried in the input, is dropped from the output.
                                    if (resultTable.Columns.Contains("SumColumn"))
                                    {
                                        resultTable.Columns.Remove("SumColumn");
                                    }

                                    return resultTable;
                                }

                                return table;
                        }

                        break;
                    default:
                        return table;
                }
            }

            // Reached when no sort was requested, after the "All" branch, or for an unknown "All"
            // sort type; the result is always a new table.
            return sortedView.ToTable();
        }

        /// <summary>
        /// Sets the date time format if any.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <param name="resultTable">The result table.</param>
        /// <returns>The actions</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static DataTable SetDateTimeFormatIfAny(List<SchemaInfo> schema, DataTable resultTable)
        {
            // Only the schema entries change; the table comes back as the same object, untouched.
            for (int i = 0; i < schema.Count; i++)
            {
                SchemaInfo columnInfo = schema[i];
                if (columnInfo.DataType.Equals("date") || columnInfo.DataType.Equals("DateTime"))
                {
                    DateTimeFormat dateTimeFormat = columnInfo.DateTimeFormat;
                    // Quarter-year and year-date columns get the NoDisplay null mode; other date
                    // formats keep their current setting.
                    if (dateTimeFormat == DateTimeFormat.QuarterYear || dateTimeFormat == DateTimeFormat.YearDate)
                    {
                        columnInfo.NullValue = NullValueDisplayMode.NoDisplay;
                    }
                }
            }

            return resultTable;
        }

        /// <summary>
        /// Gets a value indicating whether [this is accumulation chart].
        /// </summary>
        /// <param name="chartType">Type of chart.</param>
        /// <returns>Returns a boolean.</returns>
        public static bool IsAccumulationChart(string chartType)
        {
            // Pie, Pyramid, Doughnut and Funnel count as accumulation charts; any other name,
            // including null, gives false.
            return chartType == "Pie" || chartType == "Pyramid" || chartType == "Doughnut" || chartType == "Funnel";
        }

        /// <summary>
        /// This method used to apply the filter expression for unique date column name to filter the datatable
        /// </summary>
        /// <param name="table">Datas in table form</param>
        /// <param name="colElements">datas in List form</param>
        /// <param name="isRelative">Checks wether the datasource is RelativeEngine or not</param>
        /// <param name="dataEngine">the database engine</param>
        /// <param name="isHighlightDates">check the date has to be highlight or not</param>
        /// <param name="filterColumns">Filter column lists</param>
        /// <param name="reportName">Selected report name</param>
        /// <returns>the startdate and enddte </returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<object> DatePickerGlobalFilter(DataTable table, List<SchemaInfo> colElements, bool isRelative, RelationalEngine dataEngine, bool isHighlightDates, List<FilterColumn> filterColumns, string reportName)
        {
            // Stays empty when colElements is empty; otherwise it ends with exactly two boxed
            // strings, start then end, each empty if no date was found.
            List<object> result = new List<object>();
            if (colElements.Count != 0)
            {
                // Only the first column element is used, and its dates are written with the
                // current culture's short date pattern.
                string columnName = colElements[0].UniqueColumnName;
                string format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                string from = string.Empty;
                string to = string.Empty;
                bool isSsas = dataEngine.ConnectionType == ConnectionProviderType.Ssas;
                // The report found by name in the current dashboard is passed to the min/max
                // query.
                RelationalReport selectedModel = XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(reportName);
                if (!isSsas)
                {
                    if (isHighlightDates)
                    {
                        if (table.Rows.Count != 0)
                        {
                            DataView view = new DataView(table);
                            string value = SsasUtility.AppendEscapeCharacter(colElements[0].UniqueColumnName);
                            // The filter keeps every non-null, non-empty row, so the start and end dates come
                            // from the first and last rows and rely on the table already being in
                            // date order.
                            view.RowFilter = "[" + value + "] IS NOT NULL AND Convert([" + value + "], 'System.String') <> ''";
                            // The DateTime type check looks at the table's first column, while the
                            // values themselves are read from columnName.
                            bool isDateValue = table.Columns[0].DataType == typeof(DateTime);
                            table = view.ToTable();
                            // Relative sources take a DateTime cell directly or parse its
                            // invariant text; other sources need exact day-first dd/MM/yyyy text.
                            from = (isRelative ? isDateValue ? (DateTime)table.Rows[0][columnName] : DateTime.Parse(Convert.ToString(table.Rows[0][columnName], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) : DateTime.ParseExact(Convert.ToString(table.Rows[0][columnName], CultureInfo.InvariantCulture), "dd/MM/yyyy", CultureInfo.InvariantCulture)).ToString(format, CultureInfo.InvariantCulture);
                            to = (isRelative ? isDateValue ? (DateTime)table.Rows[table.Rows.Count - 1][columnName] : DateTime.Parse(Convert.ToString(table.Rows[table.Rows.Count - 1][columnName], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) : DateTime.ParseExact(Convert.ToString(table.Rows[table.Rows.Count - 1][columnName], CultureInfo.InvariantCulture), "dd/MM/yyyy", CultureInfo.InvariantCulture)).ToString(format, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        // Min/max values may come back in any of these three layouts, and
                        // ParseExact tries each in turn.
                        string[] formats = { "yyyy/MM/dd", "yyyyMMdd", "dd/MM/yyyy" };
                        List<FilterColumn> filter = new List<FilterColumn>();
                        DataTable minMaxDate;

                        // A clone of the column's own filter, tied to the column element, is
                        // combined with any passed filter columns for the min/max query.
                        if (colElements[0].FilterInfo != null)
                        {
                            FilterColumn jsonFilter = colElements[0].FilterInfo.Clone() as FilterColumn;
                            jsonFilter.ColumnInfo = colElements[0];
                            filter.Add(jsonFilter);
                        }

                        if (filterColumns != null)
                        {
                            filter.AddRange(filterColumns);
                        }

                        minMaxDate = new DataTable();
                        minMaxDate = dataEngine.GetMaxMinValues(colElements[0], filter, true, selectedModel);
                        minMaxDate.Locale = CultureInfo.InvariantCulture;
                        // Row 0 holds the start in item 0 and the end in item 1; if either is
                        // empty, both dates stay empty.
                        if (!string.IsNullOrEmpty(minMaxDate.Rows[0].ItemArray[0].ToString()) && !string.IsNullOrEmpty(minMaxDate.Rows[0].ItemArray[1].ToString()))
                        {
                            // DateTime-format columns accept a boxed DateTime or
                            // invariant-parsable text; other formats must match one of the three
                            // layouts.
                            from = colElements[0].DateTimeFormat == DateTimeFormat.DateTime ? (minMaxDate.Rows[0].ItemArray[0] as DateTime? ?? DateTime.Parse(minMaxDate.Rows[0].ItemArray[0].ToString(), CultureInfo.InvariantCulture)).ToString(format) : DateTime.ParseExact(minMaxDate.Rows[0].ItemArray[0].ToString(), formats, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None).ToString(format);
                            to = colElements[0].DateTimeFormat == DateTimeFormat.DateTime ? (minMaxDate.Rows[0].ItemArray[1] as DateTime? ?? DateTime.Parse(minMaxDate.Rows[0].ItemArray[1].ToString(), CultureInfo.InvariantCulture)).ToString(format) : DateTime.ParseExact(minMaxDate.Rows[0].ItemArray[1].ToString(), formats, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None).ToString(format);
                        }
                    }
                }
                else
                {
                    // The SSAS path ignores isHighlightDates and takes the earliest and latest
                    // values of the first column, so row order does not matter here.
                    if (table.Rows.Count != 0)
                    {
                        DataView view = new DataView(table);
                        string value = SsasUtility.AppendEscapeCharacter(colElements[0].UniqueColumnName);
                        view.RowFilter = "[" + value + "] IS NOT NULL OR [" + value + "] = ''";
                        table = view.ToTable();
                        DataTable ssasTable = table;
                        if (ssasTable.Rows.Count > 0)
                        {
                            // Each value goes through Convert.ToDateTime, and the results are
                            // written with ToShortDateString, which follows the current culture.
                            DateTime min = ssasTable.AsEnumerable().Min(r => Convert.ToDateTime(r.Field<object>(ssasTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                            DateTime max = ssasTable.AsEnumerable().Max(r => Convert.ToDateTime(r.Field<object>(ssasTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                            from = min.ToShortDateString();
                            to = max.ToShortDateString();
                        }
                    }
                }

                // The strings are wrapped in BoxedValue so the list can carry them as objects.
                result.Add(new BoxedValue<string>(from));
                result.Add(new BoxedValue<string>(to));
            }

            return result;
        }
        #region Sorting
        /// <summary>
        /// Applies the default sort.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="elements">The columnElements.</param>
        /// <returns>The actions</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static DataTable ApplyDefaultSort(DataTable table, List<SchemaInfo> elements)
        {
            // Only Date-type columns with a sort direction and one of the six listed
            // DateTimeFormat values take part; columns with other formats are ignored.
            List<SchemaInfo> list = (from ele in elements
                                     where
                                         ele.ColumnType == FieldType.Date && ele.SortDirection != SortDirection.Unsorted && (ele.DateTimeFormat == DateTimeFormat.Date || ele.DateTimeFormat == DateTimeFormat.Year || ele.DateTimeFormat == DateTimeFormat.MonthYear || ele.DateTimeFormat == DateTimeFormat.DayMonth || ele.DateTimeFormat == DateTimeFormat.DayMonthYear || ele.DateTimeFormat == DateTimeFormat.QuarterYear)
                                     select ele).ToList();
            // With no qualifying column, the input table itself comes back unsorted.
            if (list.Count == 0)
            {
                return table;
            }

            StringBuilder defaultSortExpression = new StringBuilder();

            // Each element adds its clause, in list order, to one shared builder through
            // GenerateColumnFilterExpression, and the combined text becomes the sort string.
            defaultSortExpression = list.Aggregate(defaultSortExpression, (current, element) => GenerateColumnFilterExpression(element, current));
            // Setting DefaultView.Sort changes the input table's default view; ToTable then
            // returns a sorted copy.
            table.DefaultView.Sort = defaultSortExpression.ToString();
            return table.DefaultView.ToTable();
        }
        #endregion
    }
}
