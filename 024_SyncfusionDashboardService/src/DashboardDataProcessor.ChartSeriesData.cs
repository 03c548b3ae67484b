/*
 * Helpers for dashboard grids and charts. GetColumnUrlLinkText rewrites the placeholders in a
 * column's link template into normalized column names, wrapping date columns in a date-format
 * call. Two static methods set SortDirection on grid schema entries, and GetConnectionString
 * decrypts a data source's connection string in place. The three chart methods share one pattern.
 * They eagerly sum the absolute measure values of every table row into total, then return a lazy
 * query over table.DefaultView that builds one anonymous point per row. formatFields[0] is the
 * category column, [1] the measure and [2] the bubble column.
 */
namespace Syncfusion.DashboardService
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.DashboardService.Model;

    /// <summary>
    /// provides methods for use of data processing and conversion
    /// </summary>
    public partial class DashboardDataProcessor : IDisposable
    {
        /// <summary>
        /// This function is used to provide the column URL link text for the given column URL link.
        /// </summary>
        /// <param name="visibleColumnSchemaInfo">Specifies the SchemaInfo for the selected visible Grid Column</param>
        /// <param name="visibleColumnSchema">List of visible Grid column schema information</param>
        /// <param name="linkDetails">Specifies the DashboardLink object</param>
        /// <param name="gridSchemas">Specifies the GridSchemaInformation.</param>
        /// <returns>returns column URL link</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1055:UriReturnValuesShouldNotBeStrings", Justification = "Reviewed")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static string GetColumnUrlLinkText(SchemaInfo visibleColumnSchemaInfo, List<SchemaInfo> visibleColumnSchema, DashboardLink linkDetails, List<SchemaInfo> gridSchemas)
        {
            // Both values stay empty when linkDetails or its list is null, and the empty string
            // then falls through to the try block at the end.
            string columnUrl = string.Empty;
            string uniqueColumnName = string.Empty;
            if (linkDetails != null && linkDetails.ColumnUrlDetailsList != null)
            {
                // Precondition: ColumnUrlDetailsList must hold an entry for this column. With
                // none, FirstOrDefault yields null and the member access throws a
                // NullReferenceException.
                columnUrl = linkDetails.ColumnUrlDetailsList.FirstOrDefault(i => i.UniqueColumnName == visibleColumnSchemaInfo.UniqueColumnName).UrlLink;
                // The predicate uses ordinal string equality, so this is the same text as
                // visibleColumnSchemaInfo.UniqueColumnName.
                uniqueColumnName = linkDetails.ColumnUrlDetailsList.FirstOrDefault(i => i.UniqueColumnName == visibleColumnSchemaInfo.UniqueColumnName).UniqueColumnName;
                // The returned entries are matched against placeholders by their Matchtext, and
                // each entry's UniqueColumnName supplies the column the placeholder refers to.
                var linkParameter = GetLinkParameterInfo(columnUrl, gridSchemas, uniqueColumnName);
                // The lazy (.*?) makes each "{{:...}}" a separate match. For example,
                // "page?a={{:Region}}&b={{:Order Date}}" yields two matches, "{{:Region}}" and
                // "{{:Order Date}}", rather than one match spanning both.
                Regex pattern = new Regex("{{:(.*?)}}");
                var match = pattern.Match(columnUrl);
                // The loop moves to the next placeholder whether or not it has a matching link
                // parameter; one without is left as it is. A matched placeholder is rewritten in
                // columnUrl, but the iteration continues over the original match sequence.
                if (match.Success && linkParameter.Count > 0)
                {
                    while (match.Success)
                    {
                        var item = linkParameter.FirstOrDefault(i => i.Matchtext == match.Value);
                        if (item != null)
                        {
                            SchemaInfo schemainfo;
                            string urlText = string.Empty;
                            // The name is trimmed, upper-cased with the invariant culture and
                            // stripped of spaces, then of every character other than letters,
                            // digits, '_' and '#'. For example, "Order Date" becomes "ORDERDATE",
                            // and " Sales-Amount " becomes "SALESAMOUNT".
                            string parameterUniqeName = Regex.Replace(item.UniqueColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty), "[^a-zA-Z0-9_#]+", string.Empty);
                            // The lookup compares names case-insensitively against the visible
                            // columns. The DataType check is case-sensitive and accepts only
                            // "DateTime" or "Date", so any other column gets no date format.
                            schemainfo = visibleColumnSchema.FirstOrDefault(i => i.UniqueColumnName.ToUpperInvariant().Equals(parameterUniqeName.ToUpperInvariant()) && (i.DataType.Equals("DateTime") || i.DataType.Equals("Date")));
                            if (schemainfo != null)
                            {
                                // A non-empty result here selects the date-format form of the
                                // placeholder below. An empty result leaves the plain form.
                                urlText = GetDateTimeFormatString(schemainfo);
                            }

                            // string.Replace rewrites every occurrence of the matched text, so a
                            // placeholder repeated in the template is handled at its first match.
                            // Later identical matches find nothing left to replace. If the format
                            // string were "dd/MM/yyyy", "{{:Order Date}}" would become
                            // "{{:~_dateFormat(ORDERDATE,'dd/MM/yyyy')}}". For a non-date column
                            // it becomes "{{:ORDERDATE}}".
                            columnUrl = columnUrl.Replace(
                                                            match.Value,
                                                            !string.IsNullOrEmpty(urlText) ? "{{:~_dateFormat(" + parameterUniqeName + ",'" + urlText + "')}}" : "{{:" + parameterUniqeName + "}}");
                        }

                        match = match.NextMatch();
                    }
                }
            }

            // GetUri returns null when UriBuilder rejects the text, and calling ToString on that
            // null throws. The catch then returns the rewritten template as plain text. The result
            // is therefore either the URI built by UriBuilder, which treats text without a scheme
            // as http, or columnUrl unchanged.
            try
            {
                return GetUri(columnUrl).ToString();
            }
            catch
            {
                return columnUrl.ToString();
            }
        }

        /// <summary>
        /// To Get Connection String
        /// </summary>
        /// <param name="dataSourceItem">Datasource object</param>
        public static void GetConnectionString(DataSource dataSourceItem)
        {
            // The method mutates its argument and returns nothing. It decrypts only when
            // IsEncrypted is set and does not reset that flag, so it should run once per item; a
            // second call would decrypt the already decrypted text.
            dataSourceItem.ConnectionProperties.ConnectionString = dataSourceItem.ConnectionProperties.IsEncrypted ? Dashboard.Base.Engine.RelationalEngine.DecryptConnectionString(dataSourceItem.ConnectionProperties.ConnectionString) : dataSourceItem.ConnectionProperties.ConnectionString;
        }

        /// <summary>
        /// To get URL content as Uri datatype
        /// </summary>
        /// <param name="data">URI value as string</param>
        /// <returns>Uri value</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings", Justification = "Reviewed")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        public static Uri GetUri(string data)
        {
            try
            {
                // Any exception from UriBuilder, for example on null or malformed text, turns into
                // a null return, so callers must check for null before using the result.
                return new UriBuilder(data).Uri;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Applies the default measure sort order to the grid columns
        /// </summary>
        /// <param name="gridSchemaInformation">List of grid schema information</param>
        /// <param name="gridControl">grid control object</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static void DefaultMeasureSortProcess(List<SchemaInfo> gridSchemaInformation, GridItem gridControl)
        {
            // Enum.Parse is case-sensitive here. A SortType that is not a BarChartSortType name
            // throws ArgumentException, and a null SortType throws ArgumentNullException.
            BarChartSortType sortType = (BarChartSortType)Enum.Parse(typeof(BarChartSortType), gridControl.Properties.SortType);
            // With a User sort, every schema keeps the SortDirection it already had.
            if (sortType != BarChartSortType.User)
            {
                foreach (SchemaInfo schemaInformation in gridSchemaInformation)
                {
                    // The match is ordinal and case-sensitive. Every sort type other than
                    // Ascending and User gives the measure column DESC, and all other columns are
                    // reset to NONE, so only the measure column stays sorted.
                    if (schemaInformation.UniqueColumnName == gridControl.Properties.MeasureName.UniqueColumnName)
                    {
                        schemaInformation.SortDirection = sortType == BarChartSortType.Ascending ? SortDirection.ASC : SortDirection.DESC;
                    }
                    else
                    {
                        schemaInformation.SortDirection = SortDirection.NONE;
                    }
                }
            }
        }

        /// <summary>
        /// Process the grid sorting
        /// </summary>
        /// <param name="gridSchemaInformation">List of Grid Schema information</param>
        /// <param name="sortSettings">Gridview model items</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static void GridSortProcessInViewer(List<SchemaInfo> gridSchemaInformation, SortSettings sortSettings)
        {
            // When sortSettings or its SortedColumn is null, nothing is changed. When SortedColumn
            // is empty, the inner loop never runs and every direction is kept.
            foreach (SchemaInfo schemaInformation in gridSchemaInformation)
            {
                if (sortSettings != null && sortSettings.SortedColumn != null)
                {
                    // The result per schema entry is the direction of its matching setting, or
                    // NONE if none matches. For settings [A asc, B desc] and schema B, the first
                    // pass sets NONE, then the second sets DESC and breaks. Schema C ends as NONE.
                    foreach (SortSetting sortSetting in sortSettings.SortedColumn)
                    {
                        // The names are compared case-insensitively with the invariant culture, so
                        // "Sales" matches a setting named "SALES".
                        if (schemaInformation.UniqueColumnName.ToUpperInvariant() == sortSetting.FieldName.ToUpperInvariant())
                        {
                            schemaInformation.SortDirection = sortSetting.Direction;
                            break;
                        }

                        schemaInformation.SortDirection = SortDirection.NONE;
                    }
                }
            }
        }

        /// <summary>
        /// Used to fetch the Chart data for Pie, Doughnut.
        /// </summary>
        /// <param name="table">specifies the Datatable from which information should be fetched</param>
        /// <param name="formatFields">Specifies the Chart format fields</param>
        /// <param name="column">Specifies columnSchema information of Grouped column</param>
        /// <param name="chartType">Specifies the chart type</param>
        /// <param name="dataLabel">Specify the datalabel type</param>
        /// <param name="dataEngine">Specifies Relation engine.</param>
        /// <returns>returns the Datatable result set</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public IEnumerable<object> GetChartSeriesData(DataTable table, List<FormatSettings> formatFields, SchemaInfo column, string chartType, string dataLabel, Dashboard.Base.Engine.RelationalEngine dataEngine)
        {
            // The total is computed eagerly over every row of the table, not just those in
            // DefaultView. A DBNull or null measure counts as 0 before Columnseralize and Math.Abs
            // are applied. The total is handed to ApplyChartDataLabel for each point.
            object total = table.AsEnumerable().Sum(x => Math.Abs(Columnseralize(x[formatFields[1].ColumnName] != DBNull.Value && x[formatFields[1].ColumnName] != null ? Convert.ToDouble(x[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0)));
            // Accumulation charts label points with the caller's dataLabel mode and pass true to
            // ApplyChartDataLabel. Other chart types derive the mode from the measure's format and
            // pass false.
            if (IsAccumulationChart(chartType))
            {
                // The query is deferred, so rows are read from DefaultView, with its current sort
                // and filter, only when the caller enumerates it. Take(60) limits accumulation
                // charts to the first 60 rows in view order.
                return (from DataRowView row in table.DefaultView.OfType<DataRowView>()
                       select new
                       {
                           // The category cases are tested in order. A boxed double NaN gives "0",
                           // because double.Equals treats NaN as equal to NaN. DBNull or null
                           // gives "(Null)", empty text gives "(Blanks)", and anything else gives
                           // the value's ToString text.
                           Category = row.Row[formatFields[0].ColumnName].Equals(double.NaN) ? "0" : row.Row[formatFields[0].ColumnName] is DBNull || row.Row[formatFields[0].ColumnName] == null ? "(Null)" : row.Row[formatFields[0].ColumnName].ToString().Length == 0 ? "(Blanks)" : formatFields[0].DataType == "DateTime" || formatFields[0].DataType == "date" || formatFields[0].DataType == "Boolean" ? row.Row[formatFields[0].ColumnName].ToString() : row.Row[formatFields[0].ColumnName].ToString(),
                           Value = row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0,
                           DataLabel = ApplyChartDataLabel(row.Row[formatFields[0].ColumnName], row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0, dataLabel, total, formatFields, true),
                           Tooltip = row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0
                       }).Take(60);
            }
            else
            {
                // Unlike the accumulation branch, this query has no row limit. Each point also
                // carries AggregationType, which is the aggregation text followed by the column
                // caption, and MeasureTooltip, which is the column's unique name.
                return from DataRowView row in table.DefaultView.OfType<DataRowView>()
                       select new
                       {
                           Category = row.Row[formatFields[0].ColumnName].Equals(double.NaN) ? "0" : row.Row[formatFields[0].ColumnName] is DBNull || row.Row[formatFields[0].ColumnName] == null ? "(Null)" : row.Row[formatFields[0].ColumnName].ToString().Length == 0 ? "(Blanks)" : formatFields[0].DataType == "DateTime" || formatFields[0].DataType == "date" || formatFields[0].DataType == "Boolean" ? row.Row[formatFields[0].ColumnName].ToString() : row.Row[formatFields[0].ColumnName].ToString(),
                           Value = row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0,
                           DataLabel = ApplyChartDataLabel(row.Row[formatFields[0].ColumnName], row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0, formatFields[1].FormatType == DataValueFormat.Percent ? "Percentage" : "Value", total, formatFields, false),
                           Tooltip = row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0,
                           AggregationType = GetAggregationText(column, dataEngine.ConnectionType) + column.Caption,
                           MeasureTooltip = column.UniqueColumnName
                       };
            }
        }

        /// <summary>
        /// Used to fetch the chart data for charts with Rows and colums
        /// </summary>
        /// <param name="table">specifies the Datatable from which information should be fetched</param>
        /// <param name="stackedValues">Specifies the stacked Data.</param>
        /// <param name="formatFields">Specifies the Chart format fields</param>
        /// <param name="column">Specifies columnSchema information of Grouped column</param>
        /// <param name="bubble">Specifies the bubble.</param>
        /// <param name="filterCollection">Specifies the Filter collection</param>
        /// <param name="dataEngine">Specifies the Relational engine.</param>
        /// <returns>Dtaatable as the result set</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public IEnumerable<object> GetChartRowColumnValuesData(DataTable table, Dictionary<string, object> stackedValues, List<FormatSettings> formatFields, SchemaInfo column, SchemaInfo bubble, object filterCollection, Dashboard.Base.Engine.RelationalEngine dataEngine)
        {
            // This is the same eager total as in GetChartSeriesData. It is used only when the
            // stacked percentage branch below is not taken.
            object total = table.AsEnumerable().Sum(x => Math.Abs(Columnseralize(x[formatFields[1].ColumnName] != DBNull.Value && x[formatFields[1].ColumnName] != null ? Convert.ToDouble(x[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0)));
            return from DataRowView row in table.DefaultView.OfType<DataRowView>()
                   let categoryValue = row.Row[formatFields[0].ColumnName].Equals(double.NaN) ? (object)0 : row.Row[formatFields[0].ColumnName] is DBNull || row.Row[formatFields[0].ColumnName] == null ? "(Null)" : row.Row[formatFields[0].ColumnName].ToString().Length == 0 ? "(Blanks)" : formatFields[0].DataType == "DateTime" || formatFields[0].DataType == "date" || formatFields[0].DataType == "Boolean" ? row.Row[formatFields[0].ColumnName].ToString() : row.Row[formatFields[0].ColumnName]
                   let bubbleValue = bubble != null ? row.Row[formatFields[2].ColumnName] != DBNull.Value && row.Row[formatFields[2].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[2].ColumnName], CultureInfo.InvariantCulture) : 0 : row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0
                   select new
                   {
                       Category = row.Row[formatFields[0].ColumnName].Equals(double.NaN) ? "0" : row.Row[formatFields[0].ColumnName] is DBNull || row.Row[formatFields[0].ColumnName] == null ? "(Null)" : row.Row[formatFields[0].ColumnName].ToString().Length == 0 ? "(Blanks)" : formatFields[0].DataType == "DateTime" || formatFields[0].DataType == "date" || formatFields[0].DataType == "Boolean" ? row.Row[formatFields[0].ColumnName].ToString() : row.Row[formatFields[0].ColumnName].ToString(),
                       Value = row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0,
                       DataLabel = stackedValues.Count > 0 && formatFields[1].FormatProp.FormatType == DataValueFormat.Percent ? TotalValue(stackedValues, categoryValue, row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0, column.FormatProperties.DecimalPoints) : ApplyChartDataLabel(row.Row[formatFields[0].ColumnName], row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0, formatFields[1].FormatType == DataValueFormat.Percent ? "Percentage" : "Value", total, formatFields, false),
                       Tooltip = bubbleValue,
                       AggregationType = (filterCollection != DBNull.Value && filterCollection != null ? filterCollection.ToString().Length == 0 ? "(Blanks)" : filterCollection : "(Null)") + DashboardConstants.UniqueStringMarker + "(" + GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + ")",
                       MeasureTooltip = bubble != null ? GetAggregationText(bubble, dataEngine.ConnectionType) + bubble.Caption + " : " + Syncfusion.Dashboard.Base.Engine.FormattingEngine.GetFormattedText(bubbleValue, bubble) : null,
                       MeasureUniqueName = column.UniqueColumnName
                   };
        }

        /// <summary>
        /// Get Chart Row Columns data
        /// </summary>
        /// <param name="table">Data from the result set</param>
        /// <param name="stackedValue">Staked Values</param>
        /// <param name="formatFields">Format fields</param>
        /// <param name="column">Colum</param>
        /// <param name="bubble">Bubble</param>
        /// <param name="filter">Filter</param>
        /// <param name="dataEngine">The data Engine </param>
        /// <returns>Chart data points</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public IEnumerable<object> GetChartRowColumnData(DataTable table, Dictionary<string, object> stackedValue, List<FormatSettings> formatFields, SchemaInfo column, SchemaInfo bubble, object filter, Dashboard.Base.Engine.RelationalEngine dataEngine)
        {
            // This is the same eager total over every table row, used only by the non-stacked
            // label below.
            object total = table.AsEnumerable().Sum(x => Math.Abs(Columnseralize(x[formatFields[1].ColumnName] != DBNull.Value && x[formatFields[1].ColumnName] != null ? Convert.ToDouble(x[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0)));
            // Each row becomes one point whose Category is the measure column's caption, not a row
            // value. Points from this method therefore group under the measure name.
            return from DataRowView row in table.DefaultView.OfType<DataRowView>()
                   let uniqueColumnName = column.UniqueColumnName
                   let value = row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0
                   let bubbleValue = bubble != null ? row.Row[formatFields[2].ColumnName] != DBNull.Value && row.Row[formatFields[2].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[2].ColumnName], CultureInfo.InvariantCulture) : 0 : row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0
                   let tooltip = column.Caption
                   let dataLabelValue = row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0
                   let dataLabel = stackedValue.Count > 0 ? StackedTotalValue(stackedValue, uniqueColumnName, value, column.FormatProperties.DecimalPoints) : ApplyChartDataLabel("Grand Total", row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0, formatFields[1].FormatType == DataValueFormat.Percent ? "Percentage" : "Value", total, formatFields, false)
                   select new
                   {
                       Category = tooltip,
                       Value = dataLabelValue,
                       DataLabel = dataLabel,
                       Tooltip = bubbleValue,
                       AggregationType = (filter != DBNull.Value && filter != null ? filter.ToString().Length == 0 ? "(Blanks)" : filter : "(Null)") + DashboardConstants.UniqueStringMarker + "(" + GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + ")",
                       MeasureTooltip = bubble != null ? GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + " : " + Syncfusion.Dashboard.Base.Engine.FormattingEngine.GetFormattedText(bubbleValue, bubble) : null,
                       MeasureUniqueName = uniqueColumnName
                   };
        }
    }
}
