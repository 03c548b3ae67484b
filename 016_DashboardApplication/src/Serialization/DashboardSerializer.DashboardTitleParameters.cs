/*
 * Turns a dashboard title text into the parameter columns the designer binds to. Each {{:...}} or
 * {{:~...~}} placeholder is parsed for an optional summary or date function prefix. Its column is
 * then looked up by caption in the schemas of the relational data sources held by the data source
 * wizard view model, and combinations the checks reject are dropped. Accepted items are grouped
 * into one ParameterColumn per data source, in a list that also replaces the main window
 * designer's ParameterColumns. Plain placeholders are read first, UpdatedTime ones take their own
 * path, and tilde placeholders are read in a second pass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Clipboard = System.Windows.Clipboard;
using MessageBox = System.Windows.MessageBox;
using System.Windows;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules;
using System.Net.Http;
using System.Net.Http.Headers;
using CefSharp;

namespace DashboardApplication.Serialization
{
    internal partial class DashboardSerializer
    {
        /// <summary>
        /// Parses text and returns the list of ParameterColumn entries. This is the same list
        /// object stored on the designer, so the designer sees every addition even if the result is
        /// ignored. It must run on the WPF UI thread, because reading Application.MainWindow checks
        /// thread access. It also needs the main window to be a MainWindow, or the cast throws. A
        /// null text makes the first Regex.Match throw. An empty text, or one with no placeholders,
        /// yields an empty list that still replaces the designer's previous columns.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal static List<ParameterColumn> GetDashboardTitleParameters(string text)
        {
            // Declared outside both scans and reset at the start of every placeholder.
            // SetDateOrSummaryType only assigns them when a function prefix matches, so without
            // the reset a bare column would inherit the previous placeholder's summary type and
            // date format.
            SummaryType measureType;
            DateTimeFormat dateFormat;

            // Assigns a fresh empty list to the designer and keeps the same reference here.
            // Everything added below goes straight into the designer's ParameterColumns, and
            // columns from any earlier call are dropped.
            var parameterColumnsList = ((MainWindow)System.Windows.Application.Current.MainWindow).DashboardDesigner.ParameterColumns = new List<ParameterColumn>();
            // The same dictionary object as RdbDictionary, keyed by data source name. Its
            // SchemaDetails hold the SchemaInfoCollection entries whose Caption is compared with
            // parsed column names. Later lines reach it both through this local and directly, and
            // both read the same data.
            var localRelationalDictionary = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary;
            // parameterColumn and columnList are working references reused across placeholders.
            // Each data source lookup below repoints them at the entry for the current source, and
            // they keep pointing there until the next lookup.
            var parameterColumn = new ParameterColumn();
            // Non-greedy, so "{{:A}} and {{:B}}" yields two tokens rather than one spanning both.
            // A tilde token such as "{{:~A~}}" also matches here as a whole, which is why the
            // first scan checks each match for "~".
            Regex r = new Regex(@"{{:(.*?)}}");
            // Matches only the tilde form; the text between "{{:~" and "~}}" is what the second
            // scan parses.
            Regex eleRegex = new Regex(@"{{:~(.*?)~}}");
            var columnList = new List<ParameterColumnItem>();
            Match m = r.Match(text);
            // Matches a function prefix at the very start of a column expression,
            // case-insensitively. For "Sum(Sales)" the match value is "Sum(", which is then cut
            // off the front together with the closing parenthesis. Every alternative is anchored
            // and includes the parenthesis, so "DistinctCount(Id)" cannot be taken for Count and
            // "Minimum(x)" cannot be taken for Min.
            Regex regexToMatchDate = new Regex(@"((?i)^DistinctCount(\(.*?))|((?i)^DCount(\(.*?))|((?i)^Minimum(\(.*?))|((?i)^Maximum(\(.*?))|((?i)^Average(\(.*?))|((?i)^StandardDeviation(\(.*?))|((?i)^Variance(\(.*?))|((?i)^WeightedAvg([\(.*?)]))|((?i)^WeightedAverage([\(.*?)]))|((?i)^StDev(\(.*?))|((?i)^Var(\(.*?))|((?i)^Sum(\(.*?))|((?i)^Avg(\(.*?))|((?i)^Count(\(.*?))|((?i)^Year(\(.*?))|((?i)^MonthYear(\(.*?))|((?i)^MonthName(\(.*?))|((?i)^DayMonthYear(\(.*?))|((?i)^MonthDayYear(\(.*?))|((?i)^QuarterYear(\(.*?))|((?i)^Quarter(\(.*?))|((?i)^DateHour(\(.*?))|((?i)^DayOfWeek(\(.*?))|((?i)^DayOfYear(\(.*?))|((?i)^Hours(\(.*?))|((?i)^Minutes(\(.*?))|((?i)^Seconds(\(.*?))|((?i)^WeekOfMonth(\(.*?))|((?i)^WeekOfYear(\(.*?))|((?i)^Day(\(.*?))|((?i)^Max(\(.*?))|((?i)^Min(\(.*?))|((?i)^WeekYear(\(.*?))|((?i)^Time(\(.*?))|((?i)^Date(\(.*?))|((?i)^DateTime(\(.*?))|((?i)^TimeSpan(\(.*?))|((?i)^TimeSpanHours(\(.*?))|((?i)^TimeSpanMinutes(\(.*?))|((?i)^TimeSpanDays(\(.*?))|((?i)^TimeSpanWeeks(\(.*?))|((?i)^TimeSpanMonths(\(.*?))|((?i)^TimeSpanYears(\(.*?))|((?i)^TimeSpanInMinutes(\(.*?))|((?i)^TimeSpanInHours(\(.*?))|((?i)^First(\(.*?))|((?i)^Last(\(.*?))");
            // The same alternatives without First and Last. Only the UpdatedTime path uses it, so
            // a First( or Last( prefix on an UpdatedTime placeholder is not recognised.
            Regex regexToMatchDate1 = new Regex(@"((?i)^DistinctCount(\(.*?))|((?i)^DCount(\(.*?))|((?i)^Minimum(\(.*?))|((?i)^Maximum(\(.*?))|((?i)^Average(\(.*?))|((?i)^StandardDeviation(\(.*?))|((?i)^Variance(\(.*?))|((?i)^WeightedAvg([\(.*?)]))|((?i)^WeightedAverage([\(.*?)]))|((?i)^StDev(\(.*?))|((?i)^Var(\(.*?))|((?i)^Sum(\(.*?))|((?i)^Avg(\(.*?))|((?i)^Count(\(.*?))|((?i)^Year(\(.*?))|((?i)^MonthYear(\(.*?))|((?i)^MonthName(\(.*?))|((?i)^DayMonthYear(\(.*?))|((?i)^MonthDayYear(\(.*?))|((?i)^QuarterYear(\(.*?))|((?i)^Quarter(\(.*?))|((?i)^DateHour(\(.*?))|((?i)^DayOfWeek(\(.*?))|((?i)^DayOfYear(\(.*?))|((?i)^Hours(\(.*?))|((?i)^Minutes(\(.*?))|((?i)^Seconds(\(.*?))|((?i)^WeekOfMonth(\(.*?))|((?i)^WeekOfYear(\(.*?))|((?i)^Day(\(.*?))|((?i)^Max(\(.*?))|((?i)^Min(\(.*?))|((?i)^WeekYear(\(.*?))|((?i)^Time(\(.*?))|((?i)^Date(\(.*?))|((?i)^DateTime(\(.*?))|((?i)^TimeSpan(\(.*?))|((?i)^TimeSpanHours(\(.*?))|((?i)^TimeSpanMinutes(\(.*?))|((?i)^TimeSpanDays(\(.*?))|((?i)^TimeSpanWeeks(\(.*?))|((?i)^TimeSpanMonths(\(.*?))|((?i)^TimeSpanYears(\(.*?))|((?i)^TimeSpanInMinutes(\(.*?))|((?i)^TimeSpanInHours(\(.*?))");

            // Holds the prefix match of the placeholder being parsed and is shared by both scans.
            Match dataMatch;

            // The {{:...}} tokens are read first, passing over the {{:~...~}} ones, which the
            // second scan below reads, so a text may mix both forms.
            if (m.Success)
            {
                // Every path through this loop must advance m before the next iteration. The early
                // exits below call NextMatch themselves before continue, because continue skips
                // the advance at the end of the loop body and would otherwise reprocess the same
                // placeholder forever.
                while (m.Success)
                {
                    if (m.Value.Contains("~"))
                    {
                        m = m.NextMatch();
                        continue;
                    }
                    measureType = SummaryType.None;
                    dateFormat = 0;
                    string tempColumnForWa=null;
                    // Strips the three-character "{{:" and the two-character "}}". For
                    // "{{:Sum(Sales)}}", which has length 15, Substring(3, 10) gives "Sum(Sales)".
                    string columnName = m.Value.Substring(3, m.Value.Length - 5);

                    var datetimeFlag = false;
                    var isParameterFlag = false;

                    // Any placeholder whose text contains UpdatedTime anywhere takes this path,
                    // which never consults the schemas. The placeholder is recorded with an empty
                    // column name and the fixed match text set below.
                    if (m.Value.Contains("UpdatedTime"))
                    {
                        // Uses the list without First and Last. When nothing matches, measureType
                        // and dateFormat stay at their reset values.
                        dataMatch = regexToMatchDate1.Match(columnName);
                        
                        if (dataMatch.Success)
                        {
                            // SetDateOrSummaryType fills measureType and dateFormat from the
                            // matched prefix. Its boolean result is kept as datetimeFlag and
                            // decides whether the nested-prefix check below runs.
                            datetimeFlag = DashboardControlsContainer.SetDateOrSummaryType(out measureType,out dateFormat,dataMatch.Value);
                            
                            // Keeps the text after the prefix, trims it, then drops its final
                            // character as the closing parenthesis. "Year(UpdatedTime)" becomes
                            // "UpdatedTime)" and then "UpdatedTime". The Length check leaves an
                            // empty remainder alone, so Substring is never given a length of -1.
                            columnName = columnName.Substring(columnName.IndexOf(dataMatch.Value, StringComparison.Ordinal) + dataMatch.Value.Length).Trim();
                            if (columnName.Length != 0)
                            {
                                columnName = columnName.Substring(0, columnName.Length - 1);
                            }
                            // A second prefix is looked for only when the outer one set a date
                            // format but SetDateOrSummaryType returned false. The inner call
                            // overwrites measureType, while its date format goes to a throwaway
                            // variable. The outer date format is therefore kept alongside the
                            // inner summary type.
                            if (!datetimeFlag)
                            {
                                if (dateFormat != DateTimeFormat.None)
                                {
                                    var dataMatch1 = regexToMatchDate1.Match(columnName);
                                    var dateFormat1 =DateTimeFormat.None;
                                    if (dataMatch1.Success && DashboardControlsContainer.SetDateOrSummaryType(out measureType, out dateFormat1, dataMatch1.Value))
                                    {
                                        // The inner prefix text is removed only for DistinctCount
                                        // and Count. For any other inner type the column name
                                        // still carries the inner function text, although
                                        // measureType already holds that inner type.
                                        if (measureType == SummaryType.DistinctCount ||
                                            measureType == SummaryType.Count)
                                        {

                                            columnName =
                                           columnName.Substring(columnName.IndexOf(dataMatch1.Value, StringComparison.Ordinal) +
                                                                dataMatch1.Value.Length)
                                               .Trim();
                                            if (columnName.Length != 0)
                                            {
                                                columnName = columnName.Substring(0, columnName.Length - 1);

                                            }
                                        }
                                    }
                                }


                            }
                        }
                        // By operator precedence, the item is added when the list is empty. It is
                        // also added when no item in the list has the same summary type, date
                        // format, column name and match text, and no parameter column anywhere has
                        // an item with the same summary type, date format and match text. The new
                        // item always stores "{{:UpdatedTime}}" and an empty column name, whatever
                        // prefix the placeholder carried, so only its summary type and date format
                        // vary.
                        if (columnList.Count == 0 || !columnList.Any(i => i.MeasureSummaryType == measureType && i.DateFormat == dateFormat && i.ColumnName == columnName && i.MatchText == m.Value) && !parameterColumnsList.Any(i => i.Columns.Any(j => j.MeasureSummaryType == measureType && j.DateFormat == dateFormat && j.MatchText == m.Value)))
                        {
                            columnList.Add(new ParameterColumnItem { MatchText = "{{:UpdatedTime}}", MeasureSummaryType = measureType, DateFormat = dateFormat, ColumnName = string.Empty });
                        }

                        // columnList is the working list left by the previous placeholder, or the
                        // initial empty list when this is the first one, so that is where the
                        // UpdatedTime item goes.
                        if (columnList != null && columnList.Count != 0)
                        {
                            parameterColumn.Columns = columnList;
                            // Uses reference comparison: a clone of parameterColumn is added only
                            // when no registered entry holds this exact list object. When the list
                            // already belongs to a registered entry, nothing new is added.
                            if (parameterColumnsList.Count == 0 || !parameterColumnsList.Any(i => i.Columns == columnList))
                                parameterColumnsList.Add(parameterColumn.Clone() as ParameterColumn);
                        }
                    }
                    else
                    {

                        // Non-UpdatedTime placeholders use the full prefix list, First and Last
                        // included.
                        dataMatch = regexToMatchDate.Match(columnName);
                        if (dataMatch.Success)
                        {
                            dataMatch = regexToMatchDate.Match(columnName);
                            datetimeFlag = DashboardControlsContainer.SetDateOrSummaryType(out measureType, out dateFormat, dataMatch.Value);
                            // Unlike the UpdatedTime path, the remainder is not trimmed before the
                            // closing parenthesis is dropped. Spaces inside the parentheses
                            // therefore stay in the column name, which must then equal a schema
                            // caption exactly.
                            columnName = columnName.Substring(columnName.IndexOf(dataMatch.Value, StringComparison.Ordinal) + dataMatch.Value.Length);
                            if (columnName.Length != 0)
                            {
                                columnName = columnName.Substring(0, columnName.Length - 1);
                            }
                            // Same nested-prefix handling as the UpdatedTime path, but checked
                            // against the full prefix list.
                            if (!datetimeFlag)
                            {
                                if (dateFormat != DateTimeFormat.None)
                                {
                                    var dataMatch1 = regexToMatchDate.Match(columnName);
                                    var dateFormat1 = DateTimeFormat.None;
                                    if (dataMatch1.Success && DashboardControlsContainer.SetDateOrSummaryType(out measureType, out dateFormat1, dataMatch1.Value))
                                    {
                                        if (measureType == SummaryType.DistinctCount ||
                                            measureType == SummaryType.Count)
                                        {
                                            columnName =
                                            columnName.Substring(columnName.IndexOf(dataMatch1.Value, StringComparison.Ordinal) +
                                                                 dataMatch1.Value.Length)
                                                .Trim();
                                            
                                            if (columnName.Length != 0)
                                            {
                                                columnName = columnName.Substring(0, columnName.Length - 1);
                                            }
                                        }
                                    }
                                }

                            }

                            // For a weighted average the argument holds two bracketed columns. A
                            // remainder of "[Sales],[Qty]" splits on "],[" into "[Sales" and
                            // "Qty]". The first part loses its leading bracket and becomes the
                            // value column "Sales". The last part loses its trailing bracket and
                            // becomes tempColumnForWa, "Qty".
                            if (measureType == SummaryType.WeightedAverage)
                            {
                                var columnNames = columnName.Split(new[] { "],[" }, StringSplitOptions.None);
                                if (columnNames.Length != 0)
                                {
                                    columnName = columnNames[0].Trim().Substring(1);
                                    tempColumnForWa= columnNames[columnNames.Length-1].Trim() ;
                                    if (tempColumnForWa.Length != 0) tempColumnForWa = tempColumnForWa.Substring(0, tempColumnForWa.Length - 1);
                                }
                            }
                        }
                        // A non-null result from CheckIfKeyPresent is taken as the column's data
                        // source, and the dataSource + "." prefix is removed from the column name
                        // further down. Without such a result, the else branch searches every data
                        // source for the caption.
                        string dataSource;
                        if ((dataSource = DashboardControlsContainer.CheckIfKeyPresent(columnName)) != null)
                        {
                            //dashboard control properties has datasource as its prefix
                            var schemaCollection = parameterColumnsList.FirstOrDefault(i => i.DataSource == dataSource) != null
                                ? parameterColumnsList.First(i => i.DataSource == dataSource)
                                : null;
                            if (schemaCollection != null)
                            {
                                parameterColumn = schemaCollection;
                                // A registered entry whose Columns is null gets a new list
                                // assigned back to it, so items added through columnList reach
                                // that entry.
                                columnList = parameterColumn.Columns ??
                                             new List<ParameterColumnItem>();
                                parameterColumn.Columns = columnList;
                            }
                            else
                            {
                                // UniqueDataSourceName is "DataSource_" followed by the
                                // DataSourceId of the dictionary entry whose key equals the data
                                // source name. It stays null when the dictionary is empty.
                                string dsId = null;
                                if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Count > 0)
                                {
                                    string pwd = "DataSource_";
                                    KeyValuePair<string, RelationalConnectionProperties> rdbProperties =
                                        DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(dataSource));
                                    dsId = pwd + rdbProperties.Value.DataSourceId;
                                }
                                // The new entry is not in the result list yet. It is added as a
                                // clone at the end of this branch, after its columns are filled,
                                // and until then it is reachable only through parameterColumn and
                                // columnList.
                                parameterColumn = new ParameterColumn
                                {
                                    DataSource = dataSource,
                                    UniqueDataSourceName = dsId,
                                    Columns = new List<ParameterColumnItem>()
                                };
                                columnList = parameterColumn.Columns;
                            }
                            // Removes every occurrence of the prefix; for data source "Orders",
                            // "Orders.Amount" becomes "Amount".
                            columnName = columnName.Replace((dataSource + "."), "");
                            // When the data source is not in the dictionary, or no caption
                            // matches, no item is added. A newly created entry for the data source
                            // is still registered below, with an empty column list.
                            if (localRelationalDictionary.ContainsKey(dataSource))
                            {
                                var schemaDetails = localRelationalDictionary[dataSource].SchemaDetails;
                                // Takes the first field with this caption across all schema groups
                                // of the source. Captions are compared exactly, case included.
                                var schema =schemaDetails.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == columnName);
                                if (schema != null)
                                {
                                    // The switch and the checks after it reject certain
                                    // combinations of field kind, data type, summary type and date
                                    // format. A rejection moves on to the next placeholder and
                                    // also skips the registration of a newly created entry below.
                                    switch (schema.ColumnType)
                                    {
                                        case FieldType.Dimension:
                                        case FieldType.TimeDimensionAttribute:

                                            // For a date dimension, a placeholder whose
                                            // SetDateOrSummaryType call returned true is kept only
                                            // with DistinctCount, Count, Maximum or Minimum. The
                                            // DataType strings "date" and "DateTime" are compared
                                            // case-sensitively.
                                            if (schema.DataType == "date" || schema.DataType == "DateTime")
                                            {
                                                if (datetimeFlag && measureType != SummaryType.DistinctCount && measureType != SummaryType.Count && measureType != SummaryType.Maximum && measureType != SummaryType.Minimum)
                                                {
                                                    m = m.NextMatch();
                                                    continue;
                                                }
                                            }
                                            else if (datetimeFlag && measureType != SummaryType.Maximum && measureType != SummaryType.Minimum)
                                            {
                                                // Reached for a non-date dimension with datetimeFlag
                                                // set whose summary type is neither Maximum nor
                                                // Minimum.
                                                m = m.NextMatch();
                                                continue;
                                            }
                                            else if (!datetimeFlag && schema.DataType == "String" && dateFormat != DateTimeFormat.None)
                                            {
                                                // Reached for a String dimension when datetimeFlag
                                                // is false but a date format was set, so this path
                                                // drops date formats on text columns.
                                                m = m.NextMatch();    
                                                continue;
                                            }
                                            break;
                                        case FieldType.Measure:
                                        case FieldType.CalcMeasure:
                                            // The weight column may carry its own data source
                                            // prefix, which is stripped; without one it is assumed
                                            // to share the value column's source. The pair is kept
                                            // only when the weight caption exists in this source's
                                            // schemas and both sources agree. The two names are
                                            // then joined by the
                                            // "Syncfusion_Expression_Unique_Name" separator,
                                            // giving, for example,
                                            // "SalesSyncfusion_Expression_Unique_NameQty".
                                            if (measureType == SummaryType.WeightedAverage)
                                            {
                                                string df;
                                                if ((df = DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWa)) != null)
                                                {
                                                    tempColumnForWa = tempColumnForWa.Replace((df + "."), "");
                                                }
                                                else
                                                {
                                                    df = schema.DataSourceName;
                                                }
                                                if (schemaDetails.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == tempColumnForWa)!=null && df==schema.DataSourceName)
                                                {
                                                    columnName = String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWa);
                                                }
                                                else
                                                {
                                                    m = m.NextMatch();
                                                    continue;
                                                }
                                            }
                                            else if (dateFormat != 0)
                                            {
                                                // Any other measure that carries a date format is
                                                // dropped.
                                                m = m.NextMatch();    
                                                continue;
                                            }
                                            break;
                                    }
                                    // Plain measures keep only None, Count, DistinctCount,
                                    // Maximum, Minimum, Average, StdDev, Variance and
                                    // WeightedAverage, and any other summary type drops the
                                    // placeholder. Calculated measures are not held to this list.
                                    if (schema.ColumnType == FieldType.Measure)
                                    {
                                        if (measureType != SummaryType.None && measureType != SummaryType.Count &&
                                            measureType != SummaryType.DistinctCount &&
                                            measureType != SummaryType.Maximum &&
                                            measureType != SummaryType.Minimum && measureType != SummaryType.Average &&
                                            measureType != SummaryType.StdDev && measureType != SummaryType.Variance &&
                                            measureType != SummaryType.WeightedAverage)
                                        {
                                            m = m.NextMatch();
                                            continue;
                                        }
                                    }
                                    // Both plain and calculated measures reject First and Last.
                                    if (schema.ColumnType == FieldType.Measure ||
                                        schema.ColumnType == FieldType.CalcMeasure)
                                    {
                                        if (measureType == SummaryType.First ||
                                            measureType == SummaryType.Last)
                                        {
                                            m = m.NextMatch();
                                            continue;
                                        }
                                    }
                                    // An item is added unless one with the same column name,
                                    // summary type, date format, match text and field kind is
                                    // already in this source's list, so a placeholder repeated in
                                    // the title yields one item. With isParameterFlag false on
                                    // every path here, ColumnType is the schema's field kind.
                                    if (columnList.FirstOrDefault(i => i.ColumnName == columnName && i.MeasureSummaryType == measureType && i.DateFormat == dateFormat && i.MatchText==m.Value && i.ColumnType==schema.ColumnType)==null)
                                    { columnList.Add(new ParameterColumnItem { MatchText = m.Value, ColumnName = columnName, ColumnType = isParameterFlag ? FieldType.CalcMeasure : schema.ColumnType, MeasureSummaryType = measureType, DateFormat = dateFormat }); }
                                }
                            }
                            // Only a newly created entry is added, as a clone taken after its
                            // columns were filled. A reused entry is already in the list and was
                            // updated in place through columnList.
                            if (schemaCollection == null)
                            {
                                parameterColumnsList.Add(parameterColumn.Clone() as ParameterColumn);
                            }
                        }
                        else
                        {
                            // Without a prefix, data sources are tried in dictionary order. The
                            // placeholder goes to the first source whose schemas have the caption
                            // and whose checks pass. Inside this loop, continue moves on to the
                            // next data source rather than the next placeholder, and the break
                            // after adding ends the search.
                            foreach (var rdp in localRelationalDictionary.Values)
                            {
                                var schemaCollection = rdp.SchemaDetails;
                                var schema = schemaCollection.SelectMany(i => i.SchemaInfoCollection).FirstOrDefault(i => i.Caption == columnName);
                                if (schema != null)
                                {
                                    switch (schema.ColumnType)
                                    {
                                        case FieldType.Dimension:
                                        case FieldType.TimeDimensionAttribute:

                                            // Same dimension checks as the prefixed path, except
                                            // that this path has no check for String columns
                                            // carrying a date format.
                                            if (schema.DataType == "date" || schema.DataType == "DateTime")
                                            {
                                                if (datetimeFlag && measureType != SummaryType.DistinctCount && measureType != SummaryType.Count && measureType != SummaryType.Maximum && measureType != SummaryType.Minimum)
                                                {
                                                    continue;
                                                }
                                            }
                                            else if (datetimeFlag && measureType != SummaryType.Maximum && measureType != SummaryType.Minimum)
                                            {
                                                continue;
                                            }
                                            break;
                                        case FieldType.Measure:
                                        case FieldType.CalcMeasure:
                                        // Same weighted-average pairing as the prefixed path,
                                        // checked against this data source's schemas. A failure
                                        // moves on to the next data source. On success, the joined
                                        // name is what gets stored.
                                        if (measureType == SummaryType.WeightedAverage)
                                        {
                                            string df;
                                            if ((df = DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWa)) != null)
                                            {
                                                tempColumnForWa = tempColumnForWa.Replace((df + "."), "");
                                            }
                                            else
                                            {
                                                df = schema.DataSourceName;
                                            }
                                            if (schemaCollection.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == tempColumnForWa) != null && df == schema.DataSourceName)
                                            {
                                                columnName = String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWa);
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                        else if (dateFormat != 0)
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                    // The entry for the schema's DataSourceName is looked up or
                                    // created before the measure check below. A rejection there
                                    // continues with the next data source and leaves any newly
                                    // created entry unregistered.
                                    var schemaCollect = parameterColumnsList.FirstOrDefault(i => i.DataSource == schema.DataSourceName) != null
                                        ? parameterColumnsList.First(i => i.DataSource == schema.DataSourceName)
                                        : null;
                                    if (schemaCollect != null)
                                    {
                                        parameterColumn = schemaCollect;
                                        columnList = parameterColumn.Columns ??
                                                     new List<ParameterColumnItem>();
                                        parameterColumn.Columns = columnList;
                                    }
                                    else
                                    {
                                        // Same UniqueDataSourceName rule as above, keyed by the
                                        // schema's DataSourceName.
                                        string dsId1 = null;
                                        if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Count > 0)
                                        {
                                            string pwd = "DataSource_";
                                            KeyValuePair<string, RelationalConnectionProperties> rdbProperties =
                                                DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(schema.DataSourceName));
                                            dsId1 = pwd + rdbProperties.Value.DataSourceId;
                                        }
                                        parameterColumn = new ParameterColumn
                                        {
                                            DataSource = schema.DataSourceName,
                                            UniqueDataSourceName = dsId1,
                                            Columns = new List<ParameterColumnItem>()
                                        };
                                        columnList = parameterColumn.Columns;
                                    }
                                    // Same allowed summary types for plain measures as the
                                    // prefixed path. This path has no First or Last check for
                                    // measures.
                                    if (schema.ColumnType == FieldType.Measure)
                                    {
                                        if (measureType != SummaryType.None && measureType != SummaryType.Count &&
                                            measureType != SummaryType.DistinctCount &&
                                            measureType != SummaryType.Maximum &&
                                            measureType != SummaryType.Minimum && measureType != SummaryType.Average &&
                                            measureType != SummaryType.StdDev && measureType != SummaryType.Variance &&
                                            measureType != SummaryType.WeightedAverage)
                                        {
                                            continue;
                                        }
                                    }
                                        // Adds the item under the same duplicate rule as the
                                        // prefixed path and registers a newly created entry as a
                                        // clone. The break then ends the data source search, so
                                        // one placeholder is recorded under at most one source.
                                        if (columnList.FirstOrDefault(i => i.ColumnName == columnName && i.MeasureSummaryType == measureType && i.DateFormat == dateFormat && i.MatchText == m.Value && i.ColumnType == schema.ColumnType) == null)
                                        { columnList.Add(new ParameterColumnItem { MatchText = m.Value, ColumnName = columnName, ColumnType = isParameterFlag ? FieldType.CalcMeasure : schema.ColumnType, MeasureSummaryType = measureType, DateFormat = dateFormat }); } if (schemaCollect == null)
                                        {
                                            parameterColumnsList.Add(parameterColumn.Clone() as ParameterColumn);
                                        }
                                        break;
                                   
                                }
                            }
                        }
                    }

                    // The normal advance, reached when a placeholder was recorded or matched no
                    // schema.
                    m = m.NextMatch();
                }
            }
            // Second pass over the tilde form. It parses with the full prefix list and has no
            // UpdatedTime special case. Its items keep the whole tilde token as MatchText, so they
            // stay separate from plain-form items for the same column.
            if (eleRegex.Match(text).Success)
            {
                Match m1 = eleRegex.Match(text);
                while (m1.Success)
                {
                    // Reset for each placeholder for the same reason as in the first pass.
                    measureType = SummaryType.None;
                    dateFormat = 0;
                    string tempColumnForWa=null;
                    // Strips the four-character "{{:~" and the three-character "~}}". For
                    // "{{:~Sum(Sales)~}}", which has length 17, Substring(4, 10) gives
                    // "Sum(Sales)".
                    string columnName = m1.Value.Substring(4, m1.Value.Length - 7);

                    dataMatch = regexToMatchDate.Match(columnName);
                    
                    var datetimeFlag = false;
                    var isParameterFlag = false;
                    // Prefix removal and nested-prefix handling follow the first pass. As there,
                    // the remainder is not trimmed before the closing parenthesis is dropped.
                    if (dataMatch.Success)
                    {
                        datetimeFlag = DashboardControlsContainer.SetDateOrSummaryType(out measureType,
                           out dateFormat, dataMatch.Value);
                        columnName = columnName.Substring(
                            columnName.IndexOf(dataMatch.Value, StringComparison.Ordinal) +
                            dataMatch.Value.Length);
                        if (columnName.Length != 0)
                        {
                            columnName = columnName.Substring(0,
                                columnName.Length - 1);
                        }
                        if (!datetimeFlag)
                        {
                            if (dateFormat != DateTimeFormat.None)
                            {
                                var dataMatch1 = regexToMatchDate.Match(columnName);
                                var dateFormat1 = DateTimeFormat.None;
                                if (dataMatch1.Success && DashboardControlsContainer.SetDateOrSummaryType(out measureType, out dateFormat1, dataMatch1.Value))
                                {
                                    if (measureType == SummaryType.DistinctCount ||
                                        measureType == SummaryType.Count)
                                    {
                                        columnName =
                                        columnName.Substring(columnName.IndexOf(dataMatch1.Value, StringComparison.Ordinal) +
                                                             dataMatch1.Value.Length)
                                            .Trim();
                                        if (columnName.Length != 0)
                                        {
                                            columnName = columnName.Substring(0, columnName.Length - 1);
                                        }
                                    }
                                }
                            }


                        }
                        // Splits "[A],[B]" into the value column A and the weight column
                        // tempColumnForWa B, exactly as in the first pass.
                        if (measureType == SummaryType.WeightedAverage)
                        {
                            var columnNames = columnName.Split(new[] { "],[" }, StringSplitOptions.None);
                        if (columnNames.Length != 0)
                        {
                            columnName = columnNames[0].Trim().Substring(1);
                            tempColumnForWa = columnNames[columnNames.Length - 1].Trim();
                            if (tempColumnForWa.Length != 0) tempColumnForWa = tempColumnForWa.Substring(0, tempColumnForWa.Length - 1);
                        }
                        }
                    }

                    string dataSource;
                    // From here the prefixed lookup, checks and registration repeat the first
                    // pass, with each early exit advancing m1 instead of m.
                    if ((dataSource = DashboardControlsContainer.CheckIfKeyPresent(columnName)) != null)
                    {
                        //dashboard control properties has datasource as its prefix
                        var schemaCollection = parameterColumnsList.FirstOrDefault(i => i.DataSource == dataSource) != null
                            ? parameterColumnsList.First(i => i.DataSource == dataSource)
                            : null;
                        if (schemaCollection != null)
                        {
                            parameterColumn = schemaCollection;
                            columnList = parameterColumn.Columns ??
                                         new List<ParameterColumnItem>();
                            parameterColumn.Columns = columnList;
                        }
                        else
                        {
                            string dsId = null;
                            if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Count > 0)
                            {
                                string pwd = "DataSource_";
                                KeyValuePair<string, RelationalConnectionProperties> rdbProperties =
                                    DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(dataSource));
                                dsId = pwd + rdbProperties.Value.DataSourceId;
                            }
                            parameterColumn = new ParameterColumn
                            {
                                DataSource = dataSource,
                                UniqueDataSourceName = dsId,
                                Columns = new List<ParameterColumnItem>()
                            };
                            columnList = parameterColumn.Columns;
                        }
                        columnName = columnName.Replace((dataSource + "."), "");
                        // A data source missing from the dictionary, or a caption that matches no
                        // field, adds no item, but a newly created entry is still registered
                        // below.
                        if (localRelationalDictionary.ContainsKey(dataSource))
                        {
                            var schemaDetails = localRelationalDictionary[dataSource].SchemaDetails;
                            var schema =
                                schemaDetails.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == columnName);
                            if (schema != null)
                            {
                                switch (schema.ColumnType)
                                {
                                    case FieldType.Dimension:
                                    case FieldType.TimeDimensionAttribute:

                                        if (schema.DataType == "date" || schema.DataType == "DateTime")
                                        {
                                            if (datetimeFlag && measureType != SummaryType.DistinctCount && measureType != SummaryType.Count && measureType != SummaryType.Maximum && measureType != SummaryType.Minimum)
                                            {
                                                // Advancing m1 before continue is required here too;
                                                // otherwise the while loop would reprocess the same
                                                // tilde placeholder endlessly.
                                                m1 = m1.NextMatch();
                                                continue;
                                            }
                                        }
                                        else if (datetimeFlag && measureType != SummaryType.Maximum && measureType != SummaryType.Minimum)
                                        {
                                            m1 = m1.NextMatch();
                                            continue;
                                        }
                                        else if (!datetimeFlag && schema.DataType == "String" && dateFormat != DateTimeFormat.None)
                                        {
                                            m1 = m1.NextMatch();
                                            continue;
                                        }
                                        break;
                                    case FieldType.Measure:
                                    case FieldType.CalcMeasure:
                                        // The weight column must exist in this source's schemas
                                        // and resolve to the same data source, or the placeholder
                                        // is dropped.
                                        if (measureType == SummaryType.WeightedAverage)
                                        {
                                            string df;
                                            if ((df = DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWa)) != null)
                                            {
                                                tempColumnForWa = tempColumnForWa.Replace((df + "."), "");
                                            }
                                            else
                                            {
                                                df = schema.DataSourceName;
                                            }
                                            if (schemaDetails.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == tempColumnForWa) != null && df == schema.DataSourceName)
                                            {
                                                columnName = String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWa);
                                            }
                                            else
                                            {
                                                m1 = m1.NextMatch();
                                                continue;
                                            }
                                        }
                                        else if (dateFormat != 0)
                                        {
                                            m1 = m1.NextMatch();
                                            continue;
                                        }
                                        break;
                                }
                                // Same allowed summary types for plain measures as the first pass.
                                if (schema.ColumnType == FieldType.Measure)
                                {
                                    if (measureType != SummaryType.None && measureType != SummaryType.Count &&
                                        measureType != SummaryType.DistinctCount &&
                                        measureType != SummaryType.Maximum &&
                                        measureType != SummaryType.Minimum && measureType != SummaryType.Average &&
                                        measureType != SummaryType.StdDev && measureType != SummaryType.Variance &&
                                        measureType != SummaryType.WeightedAverage)
                                    {
                                        m1 = m1.NextMatch();
                                        continue;
                                    }
                                }
                                if (schema.ColumnType == FieldType.Measure ||
                                    schema.ColumnType == FieldType.CalcMeasure)
                                {
                                    if (measureType == SummaryType.First ||
                                        measureType == SummaryType.Last)
                                    {
                                        m1 = m1.NextMatch();
                                        continue;
                                    }
                                }
                                // The duplicate rule includes m1.Value, so a tilde token and a
                                // plain token for the same column are stored as separate items.
                                if (columnList.FirstOrDefault(i => i.ColumnName == columnName && i.MeasureSummaryType == measureType && i.DateFormat == dateFormat && i.MatchText == m1.Value && i.ColumnType == schema.ColumnType) == null)
                                { columnList.Add(new ParameterColumnItem { MatchText = m1.Value, ColumnName = columnName, ColumnType = isParameterFlag ? FieldType.CalcMeasure : schema.ColumnType, MeasureSummaryType = measureType, DateFormat = dateFormat }); }
                            }
                        }
                        // Registers a newly created entry as a clone even when no caption matched,
                        // leaving an entry with no columns for that data source.
                        if (schemaCollection == null)
                        {
                            parameterColumnsList.Add(parameterColumn.Clone() as ParameterColumn);
                        }
                    }
                    else
                    {
                        // As in the first pass, continue here tries the next data source, and the
                        // break after adding ends the search.
                        foreach (var rdp in localRelationalDictionary.Values)
                        {
                            var schemaCollection = rdp.SchemaDetails;
                            var schema1 = schemaCollection.SelectMany(i => i.SchemaInfoCollection).FirstOrDefault(i => i.Caption == columnName);
                            if (schema1 != null)
                            {
                            switch (schema1.ColumnType)
                            {
                                case FieldType.Dimension:
                                case FieldType.TimeDimensionAttribute:

                                    if (schema1.DataType == "date" || schema1.DataType == "DateTime")
                                    {
                                        if (datetimeFlag && measureType != SummaryType.DistinctCount && measureType != SummaryType.Count && measureType != SummaryType.Maximum && measureType != SummaryType.Minimum)
                                        {
                                            continue;
                                        }
                                    }
                                    else if (datetimeFlag && measureType != SummaryType.Maximum && measureType != SummaryType.Minimum)
                                    {
                                        continue;
                                    }
                                    break;
                                case FieldType.Measure:
                                case FieldType.CalcMeasure:
                                    if (measureType == SummaryType.WeightedAverage)
                                    {
                                        string df;
                                        if ((df = DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWa)) != null)
                                        {
                                            tempColumnForWa = tempColumnForWa.Replace((df + "."), "");
                                        }
                                        else
                                        {
                                            df = schema1.DataSourceName;
                                        }
                                        if (schemaCollection.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == tempColumnForWa)!=null && df==schema1.DataSourceName)
                                        {
                                            columnName = String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWa);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else if (dateFormat != 0)
                                    {
                                        continue;
                                    }
                                    break;
                            }
                                // The entry is looked up or created before the measure check, so a
                                // rejected measure leaves a newly created entry for this source
                                // unregistered.
                                var schemaCollect = parameterColumnsList.FirstOrDefault(i => i.DataSource == schema1.DataSourceName) != null
                                    ? parameterColumnsList.First(i => i.DataSource == schema1.DataSourceName)
                                    : null;
                                if (schemaCollect != null)
                                {
                                    parameterColumn = schemaCollect;
                                    columnList = parameterColumn.Columns ??
                                                 new List<ParameterColumnItem>();
                                    parameterColumn.Columns = columnList;
                                }
                                else
                                {
                                    string dsId1 = null;
                                    if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Count > 0)
                                    {
                                        string pwd = "DataSource_";
                                        KeyValuePair<string, RelationalConnectionProperties> rdbProperties =
                                            DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(schema1.DataSourceName));
                                        dsId1 = pwd + rdbProperties.Value.DataSourceId;
                                    }
                                    parameterColumn = new ParameterColumn
                                    {
                                        DataSource = schema1.DataSourceName,
                                        UniqueDataSourceName = dsId1,
                                        Columns = new List<ParameterColumnItem>()
                                    };
                                    columnList = parameterColumn.Columns;
                                }
                                
                                if (schema1.ColumnType == FieldType.Measure)
                                {
                                    if (measureType != SummaryType.None && measureType != SummaryType.Count &&
                                        measureType != SummaryType.DistinctCount &&
                                        measureType != SummaryType.Maximum &&
                                        measureType != SummaryType.Minimum && measureType != SummaryType.Average &&
                                        measureType != SummaryType.StdDev && measureType != SummaryType.Variance &&
                                        measureType != SummaryType.WeightedAverage)
                                    {
                                        continue;
                                    }
                                }
                                // Same duplicate rule as the prefixed path, keyed on the tilde
                                // token.
                                if (columnList.FirstOrDefault(i => i.ColumnName == columnName && i.MeasureSummaryType == measureType && i.DateFormat == dateFormat && i.MatchText == m1.Value && i.ColumnType == schema1.ColumnType) == null)
                                { columnList.Add(new ParameterColumnItem { MatchText = m1.Value, ColumnName = columnName, ColumnType = isParameterFlag ? FieldType.CalcMeasure : schema1.ColumnType, MeasureSummaryType = measureType, DateFormat = dateFormat }); }
                                if (schemaCollect == null)
                                {
                                    parameterColumnsList.Add(parameterColumn.Clone() as ParameterColumn);
                                }
                                // Stops at the first data source that accepted the column.
                                break;
                            }
                        }
                    }

                    // Moves to the next tilde placeholder; early exits above have already advanced
                    // m1 themselves.
                    m1 = m1.NextMatch();
                }
            }


            // Returns the same list object that was stored on the designer. Entries appear in the
            // order their data sources were first registered, with UpdatedTime entries placed
            // wherever they were added.
            return parameterColumnsList;
        }

    }
}
