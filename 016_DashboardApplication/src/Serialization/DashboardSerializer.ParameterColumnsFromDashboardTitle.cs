/*
 * Collects the data columns named by {{:...}} placeholders in the current dashboard's title and
 * description into the caller's list of ParameterColumn entries, grouped by data source. Each
 * placeholder is split into an optional summary or date function, a column name and, for weighted
 * averages, a weight column. The column is then resolved in one of two ways: through a data-source
 * key that CheckIfKeyPresent finds in the text, or by searching every schema in RdbDictionary by
 * caption. It is filtered by field type, data type and summary type before it is recorded. The
 * locals element and columnList carry over from one placeholder to the next and across both loops,
 * so an UpdatedTime placeholder is attached to whichever entry was resolved before it. Entries
 * already in param are reused and extended rather than replaced.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.DesignLayout;
using DashboardApplication.DataConnection.ViewModel;

namespace DashboardApplication.Serialization
{
    internal partial class DashboardSerializer
    {
        /// <summary>
        /// Works in place on the caller's list. Existing entries are found by their DataSource
        /// value and have their Columns lists extended, and new entries are appended as clones of
        /// the working element. Nothing is removed from param.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal static void UpdateParameterColumnCollectionFromDashboardTitle(ref List<ParameterColumn> param)
        {
            // Local alias of the static dictionary keyed by data source. Its values supply
            // SchemaDetails for caption lookups, and DataSourceId for the unique names given to
            // new entries.
            var rdbDictionary = DataSourceWizardViewModel.RdbDictionary;
            // Working entry shared by every placeholder in both loops. It is replaced whenever a
            // data source is resolved. Until then it stays this fresh instance with no DataSource
            // assigned here, and an UpdatedTime placeholder seen first is attached to it.
            ParameterColumn element = new ParameterColumn();
            var titleRegex = new Regex(@"{{:(.*?)}}");

            // Calculation placeholders are wrapped as "{{:~...~}}". They also match titleRegex,
            // which is why the loop below skips each plain match that holds "~".
            var calculationRegex = new Regex(@"{{:~(.*?)~}}");

            // Column list of the working entry, kept in step with element.Columns so that items
            // added to it land in the resolved entry. Like element, it carries over between
            // placeholders.
            List<ParameterColumnItem> columnList = new List<ParameterColumnItem>();

            // Each alternative is case-insensitive, anchored to the start of the column text and
            // stops at the opening parenthesis, because the trailing lazy group matches nothing.
            // For "Sum(Sales)" the match Value is "Sum(". That Value is passed to
            // SetDateOrSummaryType and also used to cut the function name off the column text.
            var aggregateFunctionRegex =
                new Regex(
                    @"((?i)^DistinctCount(\(.*?))|((?i)^DCount(\(.*?))|((?i)^Minimum(\(.*?))|((?i)^Maximum(\(.*?))|((?i)^Average(\(.*?))|((?i)^StandardDeviation(\(.*?))|((?i)^Variance(\(.*?))|((?i)^WeightedAvg([\(.*?)]))|((?i)^WeightedAverage([\(.*?)]))|((?i)^StDev(\(.*?))|((?i)^Var(\(.*?))|((?i)^Sum(\(.*?))|((?i)^Avg(\(.*?))|((?i)^Count(\(.*?))|((?i)^Year(\(.*?))|((?i)^MonthYear(\(.*?))|((?i)^MonthName(\(.*?))|((?i)^DayMonthYear(\(.*?))|((?i)^MonthDayYear(\(.*?))|((?i)^QuarterYear(\(.*?))|((?i)^Quarter(\(.*?))|((?i)^DateHour(\(.*?))|((?i)^DayOfWeek(\(.*?))|((?i)^DayOfYear(\(.*?))|((?i)^Hours(\(.*?))|((?i)^Minutes(\(.*?))|((?i)^Seconds(\(.*?))|((?i)^WeekOfMonth(\(.*?))|((?i)^WeekOfYear(\(.*?))|((?i)^Day(\(.*?))|((?i)^Max(\(.*?))|((?i)^Min(\(.*?))|((?i)^WeekYear(\(.*?))|((?i)^Time(\(.*?))|((?i)^Date(\(.*?))|((?i)^DateTime(\(.*?))|((?i)^TimeSpan(\(.*?))|((?i)^TimeSpanHours(\(.*?))|((?i)^TimeSpanMinutes(\(.*?))|((?i)^TimeSpanDays(\(.*?))|((?i)^TimeSpanWeeks(\(.*?))|((?i)^TimeSpanMonths(\(.*?))|((?i)^TimeSpanYears(\(.*?))|((?i)^TimeSpanInMinutes(\(.*?))|((?i)^TimeSpanInHours(\(.*?))|((?i)^First(\(.*?))|((?i)^Last(\(.*?))");

            // Holds the same functions as aggregateFunctionRegex minus First and Last. It is used
            // only for placeholders that mention UpdatedTime.
            var dateAggregateFunctionRegex =
                new Regex(
                    @"((?i)^DistinctCount(\(.*?))|((?i)^DCount(\(.*?))|((?i)^Minimum(\(.*?))|((?i)^Maximum(\(.*?))|((?i)^Average(\(.*?))|((?i)^StandardDeviation(\(.*?))|((?i)^Variance(\(.*?))|((?i)^WeightedAvg([\(.*?)]))|((?i)^WeightedAverage([\(.*?)]))|((?i)^StDev(\(.*?))|((?i)^Var(\(.*?))|((?i)^Sum(\(.*?))|((?i)^Avg(\(.*?))|((?i)^Count(\(.*?))|((?i)^Year(\(.*?))|((?i)^MonthYear(\(.*?))|((?i)^MonthName(\(.*?))|((?i)^DayMonthYear(\(.*?))|((?i)^MonthDayYear(\(.*?))|((?i)^QuarterYear(\(.*?))|((?i)^Quarter(\(.*?))|((?i)^DateHour(\(.*?))|((?i)^DayOfWeek(\(.*?))|((?i)^DayOfYear(\(.*?))|((?i)^Hours(\(.*?))|((?i)^Minutes(\(.*?))|((?i)^Seconds(\(.*?))|((?i)^WeekOfMonth(\(.*?))|((?i)^WeekOfYear(\(.*?))|((?i)^Day(\(.*?))|((?i)^Max(\(.*?))|((?i)^Min(\(.*?))|((?i)^WeekYear(\(.*?))|((?i)^Time(\(.*?))|((?i)^Date(\(.*?))|((?i)^DateTime(\(.*?))|((?i)^TimeSpan(\(.*?))|((?i)^TimeSpanHours(\(.*?))|((?i)^TimeSpanMinutes(\(.*?))|((?i)^TimeSpanDays(\(.*?))|((?i)^TimeSpanWeeks(\(.*?))|((?i)^TimeSpanMonths(\(.*?))|((?i)^TimeSpanYears(\(.*?))|((?i)^TimeSpanInMinutes(\(.*?))|((?i)^TimeSpanInHours(\(.*?))");

	              // Title and description are read into one string, so placeholders from both
	              // fields are collected in one pass, title ones first. The casts require
	              // Application.Current.MainWindow to be a MainWindow that has a current dashboard
	              // report.
	              string tempTitle = (((MainWindow)Application.Current.MainWindow).DashboardDesigner.CurrentDashboardReport.DesignPanel.DashboardTitle + " " + ((MainWindow)Application.Current.MainWindow).DashboardDesigner.CurrentDashboardReport.DesignPanel.DashboardDescription);
            // Both scans start on the same text. match walks every {{:...}} occurrence, and match1
            // walks only the tilde-wrapped ones.
            Match match = titleRegex.Match(tempTitle);
            Match match1 = calculationRegex.Match(tempTitle);
            // Plain placeholders are processed first. Calculation placeholders also match
            // titleRegex, so they are skipped here and handled by the calculation loop below.
            if (match.Success)
            {
                // Each pass handles one placeholder. Every early exit advances match itself before
                // continue, because continue skips the advance at the bottom and the loop would
                // otherwise repeat the same placeholder without end.
                while (match.Success)
                {
                    if (match.Value.Contains("~"))
                    {
                        match = match.NextMatch();
                        continue;
                    }
                    // Per-placeholder results, reset for each match: the summary type and date
                    // format set by SetDateOrSummaryType, the weight column of a weighted average,
                    // and the flag that call returns.
                    SummaryType measureType = SummaryType.None;
                    DateTimeFormat dateFormat = DateTimeFormat.None;
                    string tempColumnForWa = null;
                    // Strips the three-character "{{:" and the two-character "}}".
                    // "{{:Sum(Sales)}}" has 15 characters, so Substring(3, 10) gives "Sum(Sales)".
                    string columnName = match.Value.Substring(3, match.Value.Length - 5);
                    bool isTextCopy = false;
                    bool isCalc = false;
                    // Tested on the whole placeholder, so wrapped forms such as
                    // "{{:Year(UpdatedTime)}}" also take this branch and never reach the schema
                    // lookup further down.
                    if (match.Value.Contains("UpdatedTime"))
                    {
                        Match aggregateMatch = dateAggregateFunctionRegex.Match(columnName);

                        if (aggregateMatch.Success)
                        {
                            // Sets measureType and dateFormat from the function text, for example
                            // from "Year(" in "Year(UpdatedTime)". The returned flag goes into
                            // isTextCopy.
                            isTextCopy = DashboardControlsContainer.SetDateOrSummaryType(out measureType, out dateFormat, aggregateMatch.Value);
                            // Keeps the text after the function name, and the next step drops the
                            // closing parenthesis. "Year(UpdatedTime)" becomes "UpdatedTime)" and
                            // then "UpdatedTime". The length check stops an empty remainder from
                            // being cut to a negative length.
                            columnName = columnName.Substring(columnName.IndexOf(aggregateMatch.Value, StringComparison.Ordinal) + aggregateMatch.Value.Length).Trim();
                            if (columnName.Length != 0)
                            {
                                columnName = columnName.Substring(0, columnName.Length - 1);
                            }
                            // A date function whose call returned false may wrap a Max or Min
                            // call, as in "Year(Max(UpdatedTime))", so the remaining text is
                            // matched again. The inner call writes a new measureType, but its date
                            // format goes to tempDateFormat and is dropped, so the outer date
                            // format is kept.
                            if (isTextCopy == false && dateFormat != DateTimeFormat.None)
                            {

                                var dateMatches = dateAggregateFunctionRegex.Match(columnName);
                                DateTimeFormat tempDateFormat = DateTimeFormat.None;


                                if (dateMatches.Success)
                                {
                                    if (DashboardControlsContainer.SetDateOrSummaryType(out measureType, out tempDateFormat, dateMatches.Value))
                                    {
                                        // Only a Maximum or Minimum inner function is cut away,
                                        // turning "Max(UpdatedTime)" into "UpdatedTime". Other
                                        // inner functions leave the text unchanged but still
                                        // replace measureType.
                                        if (measureType == SummaryType.Maximum || measureType == SummaryType.Minimum)
                                        {
                                            columnName = columnName.Substring(columnName.IndexOf(dateMatches.Value, StringComparison.Ordinal) + dateMatches.Value.Length).Trim();
                                            if (columnName.Length != 0)
                                            {
                                                columnName = columnName.Substring(0, columnName.Length - 1);
                                            }
                                        }
                                    }
                                }
                            }
                        }


                        // An item is added when the list is empty. It is also added when the list
                        // holds no identical item and no param entry already has a column with
                        // this summary type, date format and match text.
                        if (columnList.Count == 0 || (columnList.Any(i => i.MeasureSummaryType == measureType && i.DateFormat == dateFormat && i.ColumnName == columnName && i.MatchText == match.Value) == false && param.Any(i => i.Columns.Any(j => j.MeasureSummaryType == measureType && j.DateFormat == dateFormat && j.MatchText == match.Value)) == false))
                        {
                            // The stored item uses the literal "{{:UpdatedTime}}" as its match
                            // text and an empty column name, whatever wrapper the placeholder had.
                            // Only the summary type and date format carry the function.
                            columnList.Add(new ParameterColumnItem { MatchText = "{{:UpdatedTime}}", MeasureSummaryType = measureType, DateFormat = dateFormat, ColumnName = string.Empty });
                        }
                        // Attaches the list to the working element. columnList may be the list of
                        // an entry resolved by an earlier placeholder, in which case the item
                        // joins that data source's entry. A clone is appended only when no param
                        // entry holds this same list instance.
                        if (columnList != null && columnList.Count != 0)
                        {
                            element.Columns = columnList;
                            if (param.Count == 0 || param.Any(i => ReferenceEquals(i.Columns, columnList)) == false)
                                param.Add(element.Clone() as ParameterColumn);
                        }





                    }
                    else
                    {
                        // Handles every other plain placeholder. An optional function is split
                        // off, the column is resolved to a data source and a schema field, and it
                        // is then filtered and recorded.
                        Match aggregateMatch = aggregateFunctionRegex.Match(columnName);


                        if (aggregateMatch.Success)
                        {
                            aggregateMatch = aggregateFunctionRegex.Match(columnName);
                            // The returned flag, kept as isTextCopy, decides which summary types
                            // the field-type checks below accept.
                            isTextCopy = DashboardControlsContainer.SetDateOrSummaryType(out measureType, out dateFormat, aggregateMatch.Value);
                            // Unlike the UpdatedTime branch, the remainder is not trimmed here.
                            // "Sum(Sales)" gives "Sales)" and then "Sales".
                            columnName = columnName.Substring(columnName.IndexOf(aggregateMatch.Value, StringComparison.Ordinal) + aggregateMatch.Value.Length);
                            if (columnName.Length != 0)
                            {
                                columnName = columnName.Substring(0, columnName.Length - 1);
                            }
                            if (isTextCopy == false && dateFormat != DateTimeFormat.None)
                            {
                                // The nested match here uses the full function list. The text is
                                // still cut only when the inner call returns true with Maximum or
                                // Minimum, so "MonthYear(Min(OrderDate))" is cut down to
                                // "OrderDate" in that case.
                                var dateMatches = aggregateFunctionRegex.Match(columnName);
                                DateTimeFormat tempDateFormat = DateTimeFormat.None;

                                if (dateMatches.Success)
                                {
                                    if (DashboardControlsContainer.SetDateOrSummaryType(out measureType, out tempDateFormat, dateMatches.Value))
                                    {
                                        if (measureType == SummaryType.Maximum || measureType == SummaryType.Minimum)
                                        {
                                            columnName = columnName.Substring(columnName.IndexOf(dateMatches.Value, StringComparison.Ordinal) + dateMatches.Value.Length).Trim();
                                            if (columnName.Length != 0)
                                            {
                                                columnName = columnName.Substring(0, columnName.Length - 1);
                                            }
                                        }
                                    }
                                }
                            }
                            // A weighted average carries two bracketed columns, value then weight.
                            // "WeightedAvg([Sales],[Qty])" leaves "[Sales],[Qty]", which splits on
                            // "],[" into "[Sales" and "Qty]". The leading bracket comes off the
                            // first part and the trailing bracket off the last, giving columnName
                            // "Sales" and tempColumnForWa "Qty".
                            if (measureType == SummaryType.WeightedAverage)
                            {
                                string[] columnArray = columnName.Split(new[] { "],[" }, StringSplitOptions.None);
                                if (columnArray.Length != 0)
                                {
                                    columnName = columnArray[0].Trim().Substring(1);
                                    tempColumnForWa = columnArray[columnArray.Length - 1].Trim();
                                    if (tempColumnForWa.Length != 0)
                                    {
                                        tempColumnForWa = tempColumnForWa.Substring(0, tempColumnForWa.Length - 1);
                                    }
                                }
                            }
                        }

                        // A non-null result is the data-source key used to find both the entry and
                        // the schema. A null result sends the placeholder to the search across
                        // every data source further down.
                        var dataSource = DashboardControlsContainer.CheckIfKeyPresent(columnName);
                        if (dataSource != null)
                        {
                            // Reuses the param entry for this data source if one exists, so
                            // columns from several placeholders on the same source gather in one
                            // entry.
                            var existedElement = param.FirstOrDefault(i => i.DataSource == dataSource) != null ? param.First(i => i.DataSource == dataSource) : null;

                            if (existedElement != null)
                            {
                                element = existedElement;
                                // A reused entry with no Columns gets a new list. element and
                                // columnList are pointed at it so that the add below writes into
                                // the entry stored in param.
                                columnList = element.Columns ?? (new List<ParameterColumnItem>());
                                element.Columns = columnList;
                            }
                            else
                            {
                                // A new entry's unique name is "DataSource_" followed by the
                                // DataSourceId of the matching RdbDictionary entry. It stays null
                                // while the dictionary is empty.
                                string tempUniqueName = null;
                                if (DataSourceWizardViewModel.RdbDictionary.Count > 0)
                                {
                                    var originalRdb =
                                        DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(dataSource));
                                    tempUniqueName = "DataSource_" + originalRdb.Value.DataSourceId;
                                }
                                element = new ParameterColumn { DataSource = dataSource,UniqueDataSourceName = tempUniqueName };

                                element.Columns = columnList = new List<ParameterColumnItem>();

                            }
                            // Removes the qualifier so the lookup uses the bare caption: with data
                            // source Orders, "Orders.Sales" becomes "Sales". Replace removes every
                            // occurrence of the qualifier, not only a leading one.
                            columnName = columnName.Replace(dataSource + ".", "");
                            // If the key is not in rdbDictionary or no caption matches, nothing is
                            // recorded. A new entry is still appended at the end of this branch.
                            if (rdbDictionary.ContainsKey(dataSource))
                            {
                                var tempSchemaDetails = (List<SchemaInfo>)rdbDictionary[dataSource].SchemaDetails;
                                // Takes the first field whose Caption equals the column name,
                                // searching all schema collections of this data source.
                                var schema = tempSchemaDetails.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == columnName);
                                if (schema != null)
                                {
                                    // The switch only rejects. A rejected placeholder moves on to
                                    // the next match before the append at the end of the branch,
                                    // so no new data-source entry is added for it. Field types not
                                    // listed here pass unchecked.
                                    switch (schema.ColumnType)
                                    {
                                        case FieldType.NumericField:
                                        case FieldType.MeasureField:
                                            // For date-typed number or measure fields, a text-copy
                                            // result passes only with DCount, DistinctCount,
                                            // Minimum or Maximum.
                                            if (schema.DataType == "date" || schema.DataType == "DateTime")
                                            {
                                                if (isTextCopy && measureType != SummaryType.DCount && measureType != SummaryType.DistinctCount && measureType != SummaryType.Minimum && measureType != SummaryType.Maximum)
                                                {
                                                    match = match.NextMatch();
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                // For other data types, a text-copy result passes
                                                // only with DCount or DistinctCount.
                                                if (isTextCopy && measureType != SummaryType.DCount && measureType != SummaryType.DistinctCount)
                                                {
                                                    match = match.NextMatch();
                                                    continue;
                                                }
                                                // A String field that is not a text copy is rejected
                                                // when a date function was applied to it.
                                                if (!isTextCopy && schema.DataType == "String")
                                                {
                                                    if (dateFormat != DateTimeFormat.None)
                                                    {
                                                        match = match.NextMatch();
                                                        continue;
                                                    }
                                                }
                                            }

                                            break;
                                        case FieldType.MeasureCalcField:
                                        case FieldType.CalcField:
                                            // A weighted average on a calculated field needs a
                                            // weight column from the same data source. A weight
                                            // with a data-source key has that key stripped; a
                                            // weight without one is taken to belong to the field's
                                            // own source.
                                            if (measureType == SummaryType.WeightedAverage)
                                            {

                                                var isMatch = DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWa);
                                                if (isMatch != null)
                                                    tempColumnForWa = tempColumnForWa.Replace(isMatch + ".", "");
                                                else
                                                    isMatch = schema.DataSourceName;

                                                // If the weight caption exists in this schema and
                                                // the sources agree, the item's column name joins
                                                // value and weight with a fixed marker, so "Sales"
                                                // and "Qty" give
                                                // "SalesSyncfusion_Expression_Unique_NameQty".
                                                // Otherwise the placeholder is skipped.
                                                if (tempSchemaDetails.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == tempColumnForWa) != null && isMatch == schema.DataSourceName)
                                                {
                                                    columnName = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWa);
                                                }
                                                else
                                                {
                                                    match = match.NextMatch();
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                // Any other summary on a calculated field is
                                                // rejected when a date function was applied.
                                                if (dateFormat != DateTimeFormat.None)
                                                {
                                                    match = match.NextMatch();
                                                    continue;
                                                }
                                            }
                                            break;

                                    }

                                    // A plain calculated field accepts only None, DCount,
                                    // DistinctCount, Sum, Maximum, Minimum, Average,
                                    // StandardDeviation or WeightedAverage. Any other summary
                                    // skips the placeholder.
                                    if (schema.ColumnType == FieldType.CalcField && (measureType != SummaryType.None && measureType != SummaryType.DCount && measureType != SummaryType.DistinctCount && measureType != SummaryType.Sum && measureType != SummaryType.Maximum && measureType != SummaryType.Minimum && measureType != SummaryType.Average && measureType != SummaryType.StandardDeviation && measureType != SummaryType.WeightedAverage))
                                    {
                                        match = match.NextMatch();
                                        continue;
                                    }
                                    else
                                    {
                                        // Both kinds of calculated field also refuse
                                        // DateTimeMaximum and DateTimeMinimum.
                                        if (schema.ColumnType == FieldType.CalcField || schema.ColumnType == FieldType.MeasureCalcField)
                                        {
                                            if (measureType == SummaryType.DateTimeMaximum || measureType == SummaryType.DateTimeMinimum)
                                            {
                                                match = match.NextMatch();
                                                continue;
                                            }
                                        }
                                    }

                                    // Adds the item unless the list already has one with the same
                                    // column name, summary type, date format, match text and
                                    // column type. A placeholder repeated in title and description
                                    // is therefore recorded once per entry.
                                    if (columnList.FirstOrDefault(i => i.ColumnName == columnName && i.MeasureSummaryType == measureType && i.DateFormat == dateFormat && i.MatchText == match.Value && i.ColumnType == schema.ColumnType) == null)
                                    {
                                        columnList.Add(new ParameterColumnItem { MatchText = match.Value, ColumnName = columnName, ColumnType = isCalc ? FieldType.MeasureCalcField : schema.ColumnType, MeasureSummaryType = measureType, DateFormat = dateFormat });
                                    }
                                }
                            }
                            // Only a newly made entry is appended, as a clone. A reused entry is
                            // already in param.
                            if (existedElement == null)
                                param.Add(element.Clone() as ParameterColumn);
                        }
                        else
                        {
                            // Without a data-source key, every data source is searched for a field
                            // with this caption. Inside this foreach, continue moves to the next
                            // data source rather than the next placeholder. The first source whose
                            // field passes the checks receives the item, and break then ends the
                            // search.
                            foreach (var rdb in rdbDictionary.Values)
                            {
                                var schema = rdb.SchemaDetails.SelectMany(i => i.SchemaInfoCollection).FirstOrDefault(j => j.Caption == columnName);

                                if (schema != null)
                                {
                                    // The entry for this source is looked up now, but element and
                                    // columnList switch to it only after the field passes the
                                    // switch. A source rejected there leaves the working entry
                                    // untouched.
                                    var tempElement = param.FirstOrDefault(i => i.DataSource == schema.DataSourceName) != null ? param.First(i => i.DataSource == schema.DataSourceName) : null;

                                    switch (schema.ColumnType)
                                    {
                                        case FieldType.NumericField:

                                        case FieldType.MeasureField:
                                            // Same date-typed and text-copy rules as the prefixed
                                            // path, but there is no String check in this branch.
                                            if (schema.DataType == "date" || schema.DataType == "DateTime")
                                            {
                                                if (isTextCopy && measureType != SummaryType.DCount && measureType != SummaryType.DistinctCount && measureType != SummaryType.Minimum && measureType != SummaryType.Maximum)
                                                {
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                if (isTextCopy && measureType != SummaryType.DCount && measureType != SummaryType.DistinctCount)
                                                {
                                                    continue;
                                                }
                                            }

                                            break;
                                        case FieldType.MeasureCalcField:
                                        case FieldType.CalcField:
                                            // The weight column is checked against this data
                                            // source's schema. A weight that is missing there, or
                                            // that belongs to another source, moves the search on
                                            // to the next source.
                                            if (measureType == SummaryType.WeightedAverage)
                                            {
                                                var isMatch = DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWa);
                                                if (isMatch != null)
                                                    tempColumnForWa = tempColumnForWa.Replace(isMatch + ".", "");
                                                else
                                                    isMatch = schema.DataSourceName;

                                                if (rdb.SchemaDetails.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == tempColumnForWa) != null && isMatch == schema.DataSourceName)
                                                {
                                                    columnName = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWa);
                                                }
                                                else
                                                {
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                if (dateFormat != DateTimeFormat.None)
                                                {
                                                    continue;
                                                }
                                            }
                                            break;
                                    }
                                    // Same reuse-or-create step as the prefixed path, based on the
                                    // schema's own DataSourceName.
                                    if (tempElement != null)
                                    {
                                        element = tempElement;
                                        columnList = element.Columns ?? (new List<ParameterColumnItem>());
                                        element.Columns = columnList;
                                    }
                                    else
                                    {
                                        string tempUniqueName = null;
                                        if (DataSourceWizardViewModel.RdbDictionary.Count > 0)
                                        {
                                            var originalRdb =
                                                DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(schema.DataSourceName));
                                            tempUniqueName = "DataSource_" + originalRdb.Value.DataSourceId;
                                        }
                                           element = new ParameterColumn { DataSource = schema.DataSourceName,UniqueDataSourceName = tempUniqueName };
                                        element.Columns = columnList = new List<ParameterColumnItem>();

                                    }
                                    // Same summary list for plain calculated fields as the
                                    // prefixed path, written as the accepted case. If it fails,
                                    // element and columnList have already been switched to this
                                    // source, nothing is added or appended, and the search
                                    // continues with the next source. The DateTimeMaximum and
                                    // DateTimeMinimum check of the prefixed path is not applied
                                    // here.
                                    if ((schema.ColumnType != FieldType.CalcField || measureType == SummaryType.None || measureType == SummaryType.DCount || measureType == SummaryType.DistinctCount || measureType == SummaryType.Sum || measureType == SummaryType.Maximum || measureType == SummaryType.Minimum || measureType == SummaryType.Average || measureType == SummaryType.StandardDeviation || measureType == SummaryType.WeightedAverage))
                                    {
                                        if (columnList.FirstOrDefault(i => i.ColumnName == columnName && i.MeasureSummaryType == measureType && i.DateFormat == dateFormat && i.MatchText == match.Value && i.ColumnType == schema.ColumnType) == null)
                                        {
                                            columnList.Add(new ParameterColumnItem { MatchText = match.Value, ColumnName = columnName, ColumnType = isCalc ? FieldType.MeasureCalcField : schema.ColumnType, MeasureSummaryType = measureType, DateFormat = dateFormat });
                                        }
                                        // A new entry is appended as a clone. break stops at the
                                        // first source that took the item, so a caption shared by
                                        // several sources is recorded only once.
                                        if (tempElement == null)
                                            param.Add(element.Clone() as ParameterColumn);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Moves to the next {{:...}} match once a placeholder has been handled or
                    // recorded.
                    match = match.NextMatch();
                }
            }
            // Calculation placeholders are processed here, after any plain ones.
            if (match1.Success)
            {
                // Runs the same resolution steps as the plain loop for each tilde-wrapped
                // placeholder, with no UpdatedTime branch. element and columnList still hold
                // whatever the plain loop resolved last.
                while (match1.Success)
                {
                    SummaryType measureType = SummaryType.None;
                    DateTimeFormat dateFormat = DateTimeFormat.None;
                    string tempColumnForWa = null;
                    // Strips "{{:~" and "~}}". "{{:~Sum(Sales)~}}" has 17 characters, so
                    // Substring(4, 10) gives "Sum(Sales)".
                    string columnName = match1.Value.Substring(4, match1.Value.Length - 7);

                    Match aggregateMatch = aggregateFunctionRegex.Match(columnName);

                    bool isTextCopy = false;
                    bool isCalc = false;


                    if (aggregateMatch.Success)
                    {
                        // The function split works as in the plain loop: "Sum(" is taken off
                        // "Sum(Sales)", and the closing parenthesis is dropped below.
                        isTextCopy = DashboardControlsContainer.SetDateOrSummaryType(out measureType, out dateFormat, aggregateMatch.Value);
                        columnName = columnName.Substring(columnName.IndexOf(aggregateMatch.Value, StringComparison.Ordinal) + aggregateMatch.Value.Length);
                        if (columnName.Length != 0)
                        {
                            columnName = columnName.Substring(0, columnName.Length - 1);
                        }
                        // An inner Max or Min inside a date function is cut away as in the plain
                        // loop, and the inner call replaces measureType.
                        if (isTextCopy == false && dateFormat != DateTimeFormat.None)
                        {

                            var dateMatches = aggregateFunctionRegex.Match(columnName);
                            DateTimeFormat tempDateFormat = DateTimeFormat.None;


                            if (dateMatches.Success)
                            {
                                if (DashboardControlsContainer.SetDateOrSummaryType(out measureType, out tempDateFormat, dateMatches.Value))
                                {
                                    if (measureType == SummaryType.Maximum || measureType == SummaryType.Minimum)
                                    {
                                        columnName = columnName.Substring(columnName.IndexOf(dateMatches.Value, StringComparison.Ordinal) + dateMatches.Value.Length).Trim();
                                        if (columnName.Length != 0)
                                        {
                                            columnName = columnName.Substring(0, columnName.Length - 1);
                                        }
                                    }
                                }
                            }
                        }
                        // Weighted averages split into value and weight columns here too, so
                        // "{{:~WeightedAvg([Sales],[Qty])~}}" gives Sales and Qty.
                        if (measureType == SummaryType.WeightedAverage)
                        {
                            string[] columnArray = columnName.Split(new[] { "],[" }, StringSplitOptions.None);
                            if (columnArray.Length != 0)
                            {
                                columnName = columnArray[0].Trim().Substring(1);
                                tempColumnForWa = columnArray[columnArray.Length - 1].Trim();
                                if (tempColumnForWa.Length != 0)
                                {
                                    tempColumnForWa = tempColumnForWa.Substring(0, tempColumnForWa.Length - 1);
                                }
                            }
                        }
                    }
                    // A column with a data-source key goes to that source's entry as in the plain
                    // loop, with the same rejections. Each rejection advances match1 before
                    // continue.
                    var dataSource = DashboardControlsContainer.CheckIfKeyPresent(columnName);
                    if (dataSource != null)
                    {
                        var existedElement = param.FirstOrDefault(i => i.DataSource == dataSource) != null ? param.First(i => i.DataSource == dataSource) : null;

                        if (existedElement != null)
                        {
                            element = existedElement;
                            columnList = element.Columns ?? (new List<ParameterColumnItem>());
                            element.Columns = columnList;
                        }
                        else
                        {
                            string tempUniqueName = null;
                            if (DataSourceWizardViewModel.RdbDictionary.Count > 0)
                            {
                                var originalRdb =
                                    DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(dataSource));
                                tempUniqueName = "DataSource_" + originalRdb.Value.DataSourceId;
                            }
                            element = new ParameterColumn { DataSource = dataSource,UniqueDataSourceName = tempUniqueName };

                            element.Columns = columnList = new List<ParameterColumnItem>();

                        }
                        // Strips the data-source qualifier so the schema lookup uses the bare
                        // caption.
                        columnName = columnName.Replace(dataSource + ".", "");
                        // A missing key or caption records nothing, but a new entry is still
                        // appended at the end of this branch.
                        if (rdbDictionary.ContainsKey(dataSource))
                        {
                            var tempSchemaDetails = (List<SchemaInfo>)rdbDictionary[dataSource].SchemaDetails;
                            var schema = tempSchemaDetails.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == columnName);

                            if (schema != null)
                            {
                                // Same field-type rules as the plain loop's prefixed path,
                                // including rejecting a String field that has a date function.
                                switch (schema.ColumnType)
                                {
                                    case FieldType.NumericField:
                                    case FieldType.MeasureField:
                                        if (schema.DataType == "date" || schema.DataType == "DateTime")
                                        {
                                            if (isTextCopy && measureType != SummaryType.DCount && measureType != SummaryType.DistinctCount && measureType != SummaryType.Minimum && measureType != SummaryType.Maximum)
                                            {
                                                match1 = match1.NextMatch();
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            if (isTextCopy && measureType != SummaryType.DCount && measureType != SummaryType.DistinctCount)
                                            {
                                                match1 = match1.NextMatch();
                                                continue;
                                            }
                                            if (!isTextCopy && schema.DataType == "String")
                                            {
                                                if (dateFormat != DateTimeFormat.None)
                                                {
                                                    match1 = match1.NextMatch();
                                                    continue;
                                                }
                                            }
                                        }

                                        break;
                                    case FieldType.MeasureCalcField:
                                    case FieldType.CalcField:
                                        // The weight column must exist in the same source's
                                        // schema. If it does, the stored column name becomes
                                        // value, marker and weight, as in the plain loop.
                                        if (measureType == SummaryType.WeightedAverage)
                                        {

                                            var isMatch = DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWa);
                                            if (isMatch != null)
                                                tempColumnForWa = tempColumnForWa.Replace(isMatch + ".", "");
                                            else
                                                isMatch = schema.DataSourceName;

                                            if (tempSchemaDetails.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == tempColumnForWa) != null && isMatch == schema.DataSourceName)
                                            {
                                                columnName = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWa);
                                            }
                                            else
                                            {
                                                match1 = match1.NextMatch();
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            if (dateFormat != DateTimeFormat.None)
                                            {
                                                match1 = match1.NextMatch();
                                                continue;
                                            }
                                        }
                                        break;

                                }

                                // Same summary limits for plain calculated fields as the plain
                                // loop.
                                if (schema.ColumnType == FieldType.CalcField && (measureType != SummaryType.None && measureType != SummaryType.DCount && measureType != SummaryType.DistinctCount && measureType != SummaryType.Sum && measureType != SummaryType.Maximum && measureType != SummaryType.Minimum && measureType != SummaryType.Average && measureType != SummaryType.StandardDeviation && measureType != SummaryType.WeightedAverage))
                                {
                                    match1 = match1.NextMatch();
                                    continue;
                                }
                                else
                                {
                                    // DateTimeMaximum and DateTimeMinimum are refused on either
                                    // kind of calculated field.
                                    if (schema.ColumnType == FieldType.CalcField || schema.ColumnType == FieldType.MeasureCalcField)
                                    {
                                        if (measureType == SummaryType.DateTimeMaximum || measureType == SummaryType.DateTimeMinimum)
                                        {
                                            match1 = match1.NextMatch();
                                            continue;
                                        }
                                    }
                                }

                                // The duplicate check uses the calculation placeholder's own text
                                // as match text. A column referenced by both a plain and a tilde
                                // placeholder therefore yields two items.
                                if (columnList.FirstOrDefault(i => i.ColumnName == columnName && i.MeasureSummaryType == measureType && i.DateFormat == dateFormat && i.MatchText == match1.Value && i.ColumnType == schema.ColumnType) == null)
                                {
                                    columnList.Add(new ParameterColumnItem { MatchText = match1.Value, ColumnName = columnName, ColumnType = isCalc ? FieldType.MeasureCalcField : schema.ColumnType, MeasureSummaryType = measureType, DateFormat = dateFormat });
                                }
                            }
                        }
                        // Only a newly made entry is appended, as a clone.
                        if (existedElement == null)
                            param.Add(element.Clone() as ParameterColumn);
                    }
                    else
                    {
                        // Without a data-source key, every data source is searched by caption as
                        // in the plain loop. continue tries the next source, and break ends the
                        // search after the first source that takes the item.
                        foreach (var rdb in rdbDictionary.Values)
                        {
                            var schema = rdb.SchemaDetails.SelectMany(i => i.SchemaInfoCollection).FirstOrDefault(j => j.Caption == columnName);

                            if (schema != null)
                            {
                                // The entry for this source is looked up before the checks but
                                // taken only once they pass.
                                var tempElement = param.FirstOrDefault(i => i.DataSource == schema.DataSourceName) != null ? param.First(i => i.DataSource == schema.DataSourceName) : null;

                                switch (schema.ColumnType)
                                {
                                    case FieldType.NumericField:

                                    case FieldType.MeasureField:
                                        if (schema.DataType == "date" || schema.DataType == "DateTime")
                                        {
                                            if (isTextCopy && measureType != SummaryType.DCount && measureType != SummaryType.DistinctCount && measureType != SummaryType.Minimum && measureType != SummaryType.Maximum)
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            if (isTextCopy && measureType != SummaryType.DCount && measureType != SummaryType.DistinctCount)
                                            {
                                                continue;
                                            }
                                            // Here any String field that is not a text copy is
                                            // rejected, whatever the date format. The plain loop's
                                            // search across sources has no such check.
                                            if (!isTextCopy && schema.DataType == "String")
                                            {
                                                continue;
                                            }
                                        }

                                        break;
                                    case FieldType.MeasureCalcField:
                                    case FieldType.CalcField:
                                        if (measureType == SummaryType.WeightedAverage)
                                        {
                                            // The weight column is checked against this source's
                                            // schema. A weight that is missing there, or from
                                            // another source, moves on to the next source.
                                            var isMatch = DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWa);
                                            if (isMatch != null)
                                                tempColumnForWa = tempColumnForWa.Replace(isMatch + ".", "");
                                            else
                                                isMatch = schema.DataSourceName;

                                            if (rdb.SchemaDetails.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == tempColumnForWa) != null && isMatch == schema.DataSourceName)
                                            {
                                                columnName = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWa);
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            // A date function on a calculated field moves on to
                                            // the next source.
                                            if (dateFormat != DateTimeFormat.None)
                                            {
                                                continue;
                                            }
                                        }
                                        break;
                                }
                                // The working entry switches to this source only after the field
                                // has passed the switch.
                                if (tempElement != null)
                                {
                                    element = tempElement;
                                    columnList = element.Columns ?? (new List<ParameterColumnItem>());
                                    element.Columns = columnList;
                                }
                                else
                                {
									string tempUniqueName = null;
                                    if (DataSourceWizardViewModel.RdbDictionary.Count > 0)
                                    {
                                        var originalRdb =
                                            DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(schema.DataSourceName));
                                        tempUniqueName = "DataSource_" + originalRdb.Value.DataSourceId;
                                    }
                                    element = new ParameterColumn { DataSource = schema.DataSourceName,UniqueDataSourceName = tempUniqueName };

                                    element.Columns = columnList = new List<ParameterColumnItem>();

                                }
                                // This path records a plain calculated field only for the same
                                // summary list as the other paths. Other column types are always recorded.
                                if (schema.ColumnType != FieldType.CalcField || measureType == SummaryType.None || measureType == SummaryType.DCount || measureType == SummaryType.DistinctCount || measureType == SummaryType.Sum || measureType == SummaryType.Maximum || measureType == SummaryType.Minimum || measureType == SummaryType.Average || measureType == SummaryType.StandardDeviation || measureType == SummaryType.WeightedAverage)
                                {
                                    // A duplicate is judged by column name, summary type, date
                                    // format, the tilde placeholder's text and column type.
                                    if (columnList.FirstOrDefault(i => i.ColumnName == columnName && i.MeasureSummaryType == measureType && i.DateFormat == dateFormat && i.MatchText == match1.Value && i.ColumnType == schema.ColumnType) == null)
                                    {
                                        columnList.Add(new ParameterColumnItem { MatchText = match1.Value, ColumnName = columnName, ColumnType = isCalc ? FieldType.MeasureCalcField : schema.ColumnType, MeasureSummaryType = measureType, DateFormat = dateFormat });
                                    }
                                    // A new entry is appended as a clone, and the search stops at
                                    // the first source that took the item.
                                    if (tempElement == null)
                                        param.Add(element.Clone() as ParameterColumn);
                                    break;
                                }
                            }
                        }
                    }
                    // Moves to the next tilde-wrapped placeholder once this one has been handled
                    // or recorded.
                    match1 = match1.NextMatch();
                }

            }
        }
    }
}
