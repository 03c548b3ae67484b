/*
 * Rebuilds the main window designer's parameter-column collection from placeholders written in
 * dashboard element text, in the plain form {{:...}} and the tilde form {{:~...~}}. Containers
 * that have a data engine supply their header, subtitle, description and card subtitle, and labels
 * supply their flattened rich text. Each placeholder is split into an optional aggregation or
 * date-format prefix and a column name. It is then checked against the schema of a connected
 * source from the data source wizard's dictionary and stored as a ParameterColumnItem in the
 * ParameterColumn for that source. The column and columnList locals carry the current entry
 * between placeholders and elements, and entries that gain items are added to the designer list,
 * in most paths as a clone when no entry for that source is registered yet. Plain column
 * placeholders in containers go to CheckColumnPresent, which can also replace the shared
 * placeholder regex.
 */
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DashboardApplication.Serialization
{
    /// <summary>
    /// DashboardSerializer.
    /// </summary>
    internal partial class DashboardSerializer
    {
        /// <summary>
        /// Refreshs the parameter columns collection.
        /// </summary>
        /// <param name="elements">The elements.</param>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal static void RefreshParameterColumnsCollection(UIElementCollection elements)
        {
            // Both the designer's ParameterColumns and the local variable are set to the same new
            // list, so every Add below goes straight into the designer's collection and all
            // earlier entries are discarded.
            var designer = (Application.Current.MainWindow as MainWindow).DashboardDesigner.ParameterColumns = new List<ParameterColumn>();
            // Runs before any element is scanned, so whatever it leaves in the list is found by
            // the data source lookups below. Because the list is passed by ref, the call can also
            // swap the local for another list, and every later lookup and Add then goes to that
            // list.
            UpdateParameterColumnCollectionFromDashboardTitle(ref designer);
            // The lookup lambdas below read this variable when they run, not when they are
            // created. Each reassignment therefore changes which entry the next FirstOrDefault,
            // First or Find returns.
            string dataSource;
            // The entry being filled. It is shared by every element and placeholder, so each
            // branch picks it afresh from the designer list, or creates a new one, before adding
            // items.
            ParameterColumn column = null;
            // Item list of the current entry. Adding to it changes any entry that holds the same
            // list reference, which is how items reach entries already registered in the designer
            // list.
            List<ParameterColumnItem> columnList = null;
            // Connected sources keyed by data source name. Each value supplies SchemaDetails for
            // validating columns and a DataSourceId for building UniqueDataSourceName. In the
            // schema-checked paths, a placeholder whose source is not a key adds nothing.
            var rdbDictionary = DataSourceWizardViewModel.RdbDictionary;
            // Lazy match of a {{:...}} placeholder. It also matches the tilde form {{:~...~}}, so
            // callers check the match for "~" before treating it as plain.
            var regex = new Regex("{{:(.*?)}}");
            // Tilde form of a placeholder. For "{{:~Year(Date)~}}" (length 17), Substring(4, 17 -
            // 7) gives "Year(Date)".
            var updatedDatetimeRegex = new Regex("{{:~(.*?)~}}");
            // Each alternative is anchored with ^ and ends in a lazy (.*?) after the opening
            // parenthesis, so the match is only the prefix up to and including "(". For example,
            // "Sum(Sales)" matches "Sum(". Alternation tries patterns left to right, which is why
            // longer names such as "Minimum", "DistinctCount" and "MonthYear" come before "Min",
            // "Count" and "Year". Keep that order when adding names.
            var regexForAggregationOrDateFormat = new Regex("((?i)^DistinctCount(\\(.*?))|((?i)^DCount(\\(.*?))|((?i)^Minimum(\\(.*?))|((?i)^Maximum(\\(.*?))|((?i)^Average(\\(.*?))|((?i)^StandardDeviation(\\(.*?))|((?i)^Variance(\\(.*?))|((?i)^WeightedAvg([\\(.*?)]))|((?i)^WeightedAverage([\\(.*?)]))|((?i)^StDev(\\(.*?))|((?i)^Var(\\(.*?))|((?i)^Sum(\\(.*?))|((?i)^Avg(\\(.*?))|((?i)^Count(\\(.*?))|((?i)^Year(\\(.*?))|((?i)^MonthYear(\\(.*?))|((?i)^MonthName(\\(.*?))|((?i)^DayMonthYear(\\(.*?))|((?i)^MonthDayYear(\\(.*?))|((?i)^QuarterYear(\\(.*?))|((?i)^Quarter(\\(.*?))|((?i)^DateHour(\\(.*?))|((?i)^DayOfWeek(\\(.*?))|((?i)^DayOfYear(\\(.*?))|((?i)^Hours(\\(.*?))|((?i)^Minutes(\\(.*?))|((?i)^Seconds(\\(.*?))|((?i)^WeekOfMonth(\\(.*?))|((?i)^WeekOfYear(\\(.*?))|((?i)^Day(\\(.*?))|((?i)^Max(\\(.*?))|((?i)^Min(\\(.*?))|((?i)^WeekYear(\\(.*?))|((?i)^Time(\\(.*?))|((?i)^Date(\\(.*?))|((?i)^DateTime(\\(.*?))|((?i)^TimeSpan(\\(.*?))|((?i)^TimeSpanHours(\\(.*?))|((?i)^TimeSpanMinutes(\\(.*?))|((?i)^TimeSpanDays(\\(.*?))|((?i)^TimeSpanWeeks(\\(.*?))|((?i)^TimeSpanMonths(\\(.*?))|((?i)^TimeSpanYears(\\(.*?))|((?i)^TimeSpanInMinutes(\\(.*?))|((?i)^TimeSpanInHours(\\(.*?))|((?i)^First(\\(.*?))|((?i)^Last(\\(.*?))", RegexOptions.Compiled);
            // Same list as above but without First and Last. It is used only for the plain
            // {{:...}} UpdatedTime placeholders.
            var aggregationAndDateFormatRegex = new Regex("((?i)^DistinctCount(\\(.*?))|((?i)^DCount(\\(.*?))|((?i)^Minimum(\\(.*?))|((?i)^Maximum(\\(.*?))|((?i)^Average(\\(.*?))|((?i)^StandardDeviation(\\(.*?))|((?i)^Variance(\\(.*?))|((?i)^WeightedAvg([\\(.*?)]))|((?i)^WeightedAverage([\\(.*?)]))|((?i)^StDev(\\(.*?))|((?i)^Var(\\(.*?))|((?i)^Sum(\\(.*?))|((?i)^Avg(\\(.*?))|((?i)^Count(\\(.*?))|((?i)^Year(\\(.*?))|((?i)^MonthYear(\\(.*?))|((?i)^MonthName(\\(.*?))|((?i)^DayMonthYear(\\(.*?))|((?i)^MonthDayYear(\\(.*?))|((?i)^QuarterYear(\\(.*?))|((?i)^Quarter(\\(.*?))|((?i)^DateHour(\\(.*?))|((?i)^DayOfWeek(\\(.*?))|((?i)^DayOfYear(\\(.*?))|((?i)^Hours(\\(.*?))|((?i)^Minutes(\\(.*?))|((?i)^Seconds(\\(.*?))|((?i)^WeekOfMonth(\\(.*?))|((?i)^WeekOfYear(\\(.*?))|((?i)^Day(\\(.*?))|((?i)^Max(\\(.*?))|((?i)^Min(\\(.*?))|((?i)^WeekYear(\\(.*?))|((?i)^Time(\\(.*?))|((?i)^Date(\\(.*?))|((?i)^DateTime(\\(.*?))|((?i)^TimeSpan(\\(.*?))|((?i)^TimeSpanHours(\\(.*?))|((?i)^TimeSpanMinutes(\\(.*?))|((?i)^TimeSpanDays(\\(.*?))|((?i)^TimeSpanWeeks(\\(.*?))|((?i)^TimeSpanMonths(\\(.*?))|((?i)^TimeSpanYears(\\(.*?))|((?i)^TimeSpanInMinutes(\\(.*?))|((?i)^TimeSpanInHours(\\(.*?))", RegexOptions.Compiled);
            // Elements are handled in collection order. Entries are looked up by source from the
            // designer list, so an entry that an earlier element created for a source also
            // receives the items that later elements find for that source.
            foreach (FrameworkElement containerElement in elements)
            {
                // Containers and labels go to separate branches. Any other element type
                // contributes nothing.
                var container = containerElement as DashboardControlsContainer;
                if (container != null)
                {
                    // Without a data engine there is no source name to resolve placeholders
                    // against, so none of the container's text is scanned.
                    if (container.DataEngine != null)
                    {
                        // sourceName and dataSource both start as the engine's source name. The
                        // lambdas read dataSource, and the qualified-name lookup in the tilde loop
                        // reads sourceName, so both must be kept equal when the source changes.
                        var sourceName = dataSource = container.DataEngine.DataSourceName;
                        // Writes the empty string back to the container, so a null subtitle stays
                        // empty after this method returns.
                        if (container.SubTitle == null)
                            container.SubTitle = string.Empty;
                        // The header and subtitle are joined by a space, but the description and
                        // card subtitle are appended directly. For header "Total", subtitle "" and
                        // description "{{:Sum(Sales)}}", the text is "Total {{:Sum(Sales)}}".
                        var names = container.HeaderText + " " + container.SubTitle + container.Description;
                        // The card is read from the hosted control's Content when Control is set,
                        // and from SelectedControl only when Control is null. Anything that is not
                        // a DashboardEjCard gives null and adds no text.
                        DashboardEjCard ucontainer = container.Control != null ? container.Control.Content as DashboardEjCard : container.SelectedControl as DashboardEjCard;
                        // The card subtitle counts only when it is shown and has text, so
                        // placeholders in a hidden card subtitle are not collected.
                        if (ucontainer != null && ucontainer.SubtitleVisibility && !string.IsNullOrEmpty(ucontainer.SubtitleText))
                        {
                            names += ucontainer.SubtitleText;
                        }
                        // Prefers the entry already registered for this source, then an entry with
                        // no source, then a new one. A new entry is not in the designer list until
                        // a later step adds it or a clone of it.
                        column = designer.FirstOrDefault(i => i.DataSource == dataSource) ??
                                 designer.FirstOrDefault(i => i.DataSource == null) ??
                                 new ParameterColumn();
                        // A new list is not attached to column here. The UpdatedTime branch
                        // attaches it only once it holds an item, so an element without
                        // placeholders leaves a fresh column empty.
                        columnList = column.Columns ?? new List<ParameterColumnItem>();
                        // Both forms are found by this pattern, so match1 can stand on a tilde
                        // placeholder. The loop below walks every occurrence in the combined text
                        // through NextMatch.
                        var match1 = regex.Match(names);
                        // Kept separate so that the tilde branch further down can run even when
                        // the plain branch has already run for the same text.
                        var matchForUpdatedTime = updatedDatetimeRegex.Match(names);
                        // Only the first match is checked for "~". If it is a tilde placeholder,
                        // every plain placeholder in this text is skipped, and tilde placeholders
                        // are handled below instead.
                        if (match1.Success && !match1.Value.Contains("~"))
                        {
                            // Advances with NextMatch after each pass, so every plain-pattern
                            // match is visited once. This includes any tilde forms that come after
                            // a plain first match.
                            for (; match1.Success; match1 = match1.NextMatch())
                            {
                                // Defaults for a name without a recognised prefix: the item is
                                // recorded as a Sum with no date format.
                                SummaryType summary = SummaryType.Sum;
                                DateTimeFormat dateFormat = DateTimeFormat.None;
                                // Strips "{{:" and "}}". For "{{:Sum(Sales)}}" (length 15),
                                // Substring(3, 10) gives "Sum(Sales)".
                                var columnName = match1.Value.Substring(3, match1.Value.Length - 5);
                                // Any placeholder whose text contains UpdatedTime anywhere takes
                                // this branch, for example {{:UpdatedTime}} or
                                // {{:Year(UpdatedTime)}}. All others go to CheckColumnPresent.
                                if (match1.Value.Contains("UpdatedTime"))
                                {
                                    // For {{:Year(UpdatedTime)}}, the inner text is
                                    // "Year(UpdatedTime)" and the match is "Year(". This pattern
                                    // lacks First and Last, so those prefixes are not recognised
                                    // on this path.
                                    var match3 = aggregationAndDateFormatRegex.Match(columnName);
                                    // Without a match, summary stays Sum, dateFormat stays None
                                    // and the name is left as written.
                                    if (match3.Success)
                                    {
                                        // Fills summary and dateFormat from the prefix. The code
                                        // below treats a false result together with a date format
                                        // as a date prefix that may wrap a nested aggregation.
                                        var isAggregationDone = DashboardControlsContainer.SetDateOrSummaryType(out summary, out dateFormat, match3.Value);
                                        // Drops everything up to the end of the matched prefix.
                                        // The next step then drops the closing ")". For example,
                                        // "Sum(Sales)" becomes "Sales)" and then "Sales".
                                        columnName = columnName.Substring(columnName.IndexOf(match3.Value, StringComparison.Ordinal) + match3.Value.Length).Trim();
                                        // Removes the last character, the closing parenthesis. The
                                        // length check keeps Substring from failing when nothing
                                        // followed the prefix, as with a bare "Year(".
                                        if (columnName.Length != 0)
                                            columnName = columnName.Substring(0, columnName.Length - 1);
                                        // A date format was found without an aggregation, so the
                                        // remaining text may hold a nested aggregation. For
                                        // example, "Year(Max(Date))" becomes "Max(Date)" and then
                                        // "Date". The inner name is stripped only for Maximum and
                                        // Minimum. For other summaries the inner text stays in the
                                        // column name, while summary still takes the inner value.
                                        if (isAggregationDone == false && dateFormat != DateTimeFormat.None)
                                        {
                                            // Looks for a second prefix at the start of what is
                                            // left, for example "Max(" in "Max(Date)".
                                            var match2 = aggregationAndDateFormatRegex.Match(columnName);
                                            // Receives the inner call's date format and is then
                                            // ignored, so dateFormat keeps the outer value. For
                                            // "Year(Max(Date))", that is the Year format.
                                            DateTimeFormat tempDateFormat = DateTimeFormat.None;
                                            if (match2.Success)
                                            {
                                                // The out parameter overwrites summary even when
                                                // this call returns false. Only a true result can
                                                // lead to stripping the inner prefix.
                                                if (DashboardControlsContainer.SetDateOrSummaryType(out summary, out tempDateFormat, match2.Value))
                                                {
                                                    if (summary == SummaryType.Maximum || summary == SummaryType.Minimum)
                                                    {
                                                        // Same strip as the outer one: "Max(Date)" loses
                                                        // "Max(" and is trimmed to "Date)", and the next
                                                        // step gives "Date".
                                                        columnName = columnName.Substring(columnName.IndexOf(match2.Value, StringComparison.Ordinal) + match2.Value.Length).Trim();
                                                        if (columnName.Length != 0)
                                                            columnName = columnName.Substring(0, columnName.Length - 1);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Becomes true when an UpdatedTime item already exists. In
                                    // that case no second item is added.
                                    var isUpdatedTimePresent = false;
                                    if (columnList.Count != 0)
                                    {
                                        // UpdatedTime is recorded at most once across the whole
                                        // collection. The search covers every entry, not just the
                                        // current list, but it only runs when the current list
                                        // already has items.
                                        isUpdatedTimePresent = columnList.Any(j => j.MatchText == "{{:UpdatedTime}}") ||
                                            designer.Any(i => i.Columns != null && i.Columns.Any(j => j.MatchText == "{{:UpdatedTime}}"));
                                    }
                                    // The item stores the fixed text {{:UpdatedTime}} and an empty
                                    // column name for any UpdatedTime placeholder form. Only the
                                    // summary and date format from the prefix carry over, so
                                    // {{:Year(UpdatedTime)}} gives MatchText {{:UpdatedTime}} with
                                    // the Year format.
                                    if (!isUpdatedTimePresent)
                                        columnList.Add(
                                            new ParameterColumnItem
                                            {
                                                MatchText = "{{:UpdatedTime}}",
                                                MeasureSummaryType = summary,
                                                DateFormat = dateFormat,
                                                ColumnName = string.Empty,
                                            });
                                    // columnList is never null here. The Count check keeps empty
                                    // lists out of the collection.
                                    if (columnList != null && columnList.Count != 0)
                                    {
                                        // Attaches the list, so an entry that was new owns its
                                        // items before it is registered.
                                        column.Columns = columnList;
                                        // On an empty designer list no entry can hold this list,
                                        // so the reference check is skipped and registration
                                        // follows.
                                        if (designer.Count != 0)
                                        {
                                            // Reference comparison. If any entry already holds
                                            // this exact list, the items were added in place, so
                                            // there is nothing more to register.
                                            if (designer.Any(i => i.Columns == columnList))
                                                continue;
                                        }
                                        // An entry without a data source takes this list in
                                        // preference to adding a new entry.
                                        if (designer.Find(i => i.DataSource == null) != null)
                                        {
                                            // Runs the same search a second time to get the entry,
                                            // then replaces whatever list that entry held with the
                                            // current one.
                                            designer.Find(i => i.DataSource == null).Columns = columnList;
                                        }
                                        else
                                        {
                                            // A clone is added, not column itself, because column
                                            // and its list keep being reused for the following
                                            // matches.
                                            designer.Add(column.Clone() as ParameterColumn);
                                        }
                                    }
                                }
                                else if (!match1.Value.ToString().Contains("UpdatedTime"))
                                {
                                    // Built anew for every plain column placeholder, and without
                                    // RegexOptions.Compiled. Its pattern is the same as
                                    // regexForAggregationOrDateFormat, First and Last included.
                                    var regex1 = new Regex("((?i)^DistinctCount(\\(.*?))|((?i)^DCount(\\(.*?))|((?i)^Minimum(\\(.*?))|((?i)^Maximum(\\(.*?))|((?i)^Average(\\(.*?))|((?i)^StandardDeviation(\\(.*?))|((?i)^Variance(\\(.*?))|((?i)^WeightedAvg([\\(.*?)]))|((?i)^WeightedAverage([\\(.*?)]))|((?i)^StDev(\\(.*?))|((?i)^Var(\\(.*?))|((?i)^Sum(\\(.*?))|((?i)^Avg(\\(.*?))|((?i)^Count(\\(.*?))|((?i)^Year(\\(.*?))|((?i)^MonthYear(\\(.*?))|((?i)^MonthName(\\(.*?))|((?i)^DayMonthYear(\\(.*?))|((?i)^MonthDayYear(\\(.*?))|((?i)^QuarterYear(\\(.*?))|((?i)^Quarter(\\(.*?))|((?i)^DateHour(\\(.*?))|((?i)^DayOfWeek(\\(.*?))|((?i)^DayOfYear(\\(.*?))|((?i)^Hours(\\(.*?))|((?i)^Minutes(\\(.*?))|((?i)^Seconds(\\(.*?))|((?i)^WeekOfMonth(\\(.*?))|((?i)^WeekOfYear(\\(.*?))|((?i)^Day(\\(.*?))|((?i)^Max(\\(.*?))|((?i)^Min(\\(.*?))|((?i)^WeekYear(\\(.*?))|((?i)^Time(\\(.*?))|((?i)^Date(\\(.*?))|((?i)^DateTime(\\(.*?))|((?i)^TimeSpan(\\(.*?))|((?i)^TimeSpanHours(\\(.*?))|((?i)^TimeSpanMinutes(\\(.*?))|((?i)^TimeSpanDays(\\(.*?))|((?i)^TimeSpanWeeks(\\(.*?))|((?i)^TimeSpanMonths(\\(.*?))|((?i)^TimeSpanYears(\\(.*?))|((?i)^TimeSpanInMinutes(\\(.*?))|((?i)^TimeSpanInHours(\\(.*?))|((?i)^First(\\(.*?))|((?i)^Last(\\(.*?))");
                                    // 3 is the length of "{{:" and 5 is the combined length of
                                    // "{{:" and "}}". Both are out arguments, so
                                    // CheckColumnPresent must assign them, and these starting
                                    // values never reach it.
                                    var splitIndex = 3;
                                    var splitLength = 5;
                                    // CheckColumnPresent hands back a replacement through its out
                                    // parameter for regex. Label elements later in this loop then
                                    // match with whatever pattern it returned, not with the one
                                    // built above.
                                    CheckColumnPresent(designer, rdbDictionary, out regex, out splitIndex, out splitLength, regex1, container, ref column, match1.Value, ref columnList);
                                }
                            }
                        }
                        // Tested independently of the plain branch. A container whose first
                        // placeholder is plain and whose later ones use tildes is therefore
                        // handled by both loops.
                        if (matchForUpdatedTime.Success && matchForUpdatedTime.Value.Contains("~"))
                        {
                            // Every path must call NextMatch before continue. A continue without
                            // it would test the same match again and loop forever.
                            while (matchForUpdatedTime.Success)
                            {
                                // Per-match defaults: a bare column name is recorded as a Sum with
                                // no date format.
                                SummaryType summary = SummaryType.Sum;
                                DateTimeFormat dateFormat = DateTimeFormat.None;
                                // Holds the weight column of a weighted average, and stays null
                                // for every other summary.
                                string temporaryColumnForWeightedAvgMeasure = null;
                                // Strips "{{:~" and "~}}". For "{{:~Sum(Sales)~}}" (length 17),
                                // Substring(4, 10) gives "Sum(Sales)".
                                var columnName = matchForUpdatedTime.Value.Substring(4, matchForUpdatedTime.Value.Length - 7);
                                // This pattern includes First and Last, so {{:~First(Name)~}} is
                                // split into a prefix and a column here, unlike on the UpdatedTime
                                // path.
                                var match3 = regexForAggregationOrDateFormat.Match(columnName);
                                // Stays false when there is no prefix, so the attribute rules
                                // below treat the name as unaggregated.
                                var isAggregationDone = false;
                                // Never set to true in this loop, so items added here always take
                                // the schema's column type.
                                var addSummary = false;
                                // Null when the container's source is not connected, and then
                                // stored as null in UniqueDataSourceName.
                                string kpiDataSource = null;
                                // The prefix "DataSource_" plus the data source id of the
                                // container's source becomes UniqueDataSourceName when a new entry
                                // is added below. It is computed only when the container's
                                // source is connected.
                                if (container.DataSource != null && rdbDictionary.ContainsKey(container.DataSource))
                                {
                                    // Keyed by container.DataSource rather than by dataSource. A
                                    // placeholder qualified with another source therefore still
                                    // records the id of the container's own source.
                                    kpiDataSource = "DataSource_" + rdbDictionary[container.DataSource].DataSourceId;
                                }
                                if (match3.Success)
                                {
                                    // Takes the summary and format of the outer prefix. A false
                                    // result combined with a date format leads to the nested check
                                    // below.
                                    isAggregationDone = DashboardControlsContainer.SetDateOrSummaryType(out summary, out dateFormat, match3.Value);
                                    // Unlike the plain-placeholder path, this path does not trim,
                                    // so spaces after the prefix stay part of the column name.
                                    columnName = columnName.Substring(columnName.IndexOf(match3.Value, StringComparison.Ordinal) + match3.Value.Length);
                                    // Drops the closing parenthesis. After "Sum(" is removed,
                                    // "Sales)" becomes "Sales".
                                    if (columnName.Length != 0)
                                        columnName = columnName.Substring(0, columnName.Length - 1);
                                    // A date prefix may wrap an aggregation, as in
                                    // "Year(Max(Date))", which leaves "Max(Date)" at this point.
                                    if (isAggregationDone == false && dateFormat != DateTimeFormat.None)
                                    {
                                        var match2 = regexForAggregationOrDateFormat.Match(columnName);
                                        // Collects the inner date format and is discarded, so the
                                        // outer date format stays in dateFormat.
                                        DateTimeFormat tempDateFormat = DateTimeFormat.None;
                                        if (match2.Success)
                                        {
                                            // The out parameter overwrites summary even on a false
                                            // result. Only a true result can strip the inner
                                            // prefix.
                                            if (DashboardControlsContainer.SetDateOrSummaryType(out summary, out tempDateFormat, match2.Value))
                                            {
                                                if (summary == SummaryType.Maximum || summary == SummaryType.Minimum)
                                                {
                                                    // For "Max(Date)" this leaves "Date)", and the next
                                                    // step gives "Date".
                                                    columnName = columnName.Substring(columnName.IndexOf(match2.Value, StringComparison.Ordinal) + match2.Value.Length).Trim();
                                                    if (columnName.Length != 0)
                                                        columnName = columnName.Substring(0, columnName.Length - 1);
                                                }
                                            }
                                        }
                                    }
                                    // A weighted average names two columns.
                                    // "WeightedAvg([Sales],[Qty])" leaves "[Sales],[Qty]" after
                                    // the prefix and ")" are removed. Splitting on "],[" gives
                                    // "[Sales" and "Qty]", so the value column is "Sales" and the
                                    // weight column is "Qty".
                                    if (summary == SummaryType.WeightedAverage)
                                    {
                                        // The separator is the literal "],[" with no spaces
                                        // allowed between the brackets, so "[Sales], [Qty]" is not
                                        // split.
                                        string[] secondColumn = columnName.Split(new[]
                                        {
                                            "],["
                                        }, StringSplitOptions.None);
                                        // Split returns at least one part, so the first and last
                                        // parts exist. Without the separator they are the same
                                        // part.
                                        if (secondColumn.Length != 0)
                                        {
                                            // Substring(1) removes the leading "[" and assumes the
                                            // first part is not empty.
                                            columnName = secondColumn[0].Trim().Substring(1);
                                            // The last part is trimmed, and the next step removes
                                            // its final character, the closing bracket.
                                            temporaryColumnForWeightedAvgMeasure = secondColumn[secondColumn.Length - 1].Trim();
                                            if (temporaryColumnForWeightedAvgMeasure.Length != 0)
                                                temporaryColumnForWeightedAvgMeasure = temporaryColumnForWeightedAvgMeasure.Substring(0, temporaryColumnForWeightedAvgMeasure.Length - 1);
                                        }
                                    }
                                }

                                // Reset for every match, because a qualified name in the previous
                                // match may have switched the source.
                                sourceName = dataSource = container.DataEngine.DataSourceName;
                                // Looked up again for each match. Items from an earlier match
                                // reach this list only through an entry that is already registered
                                // in the designer list.
                                column = designer.FirstOrDefault(i => i.DataSource == dataSource) ??
                                         designer.FirstOrDefault(i => i.DataSource == null) ??
                                         new ParameterColumn();
                                // When a new entry was created, its list stays detached until the
                                // registration step at the end of this iteration.
                                columnList = column.Columns ?? new List<ParameterColumnItem>();
                                // A name qualified by a data source key, in the form
                                // "Source.Column", moves this placeholder to that source's entry.
                                // The "Source." prefix is removed from the name.
                                var arrgex = DashboardControlsContainer.CheckIfKeyPresent(columnName);
                                // Null for an unqualified name, which keeps the container's own
                                // source.
                                if (arrgex != null)
                                {
                                    // sourceName is set as well, because the lookup on the next
                                    // line reads it.
                                    sourceName = dataSource = arrgex;
                                    // Unlike the unqualified lookup, this one does not reuse an
                                    // entry that has no data source.
                                    column = designer.FirstOrDefault(i => i.DataSource == sourceName) ??
                                         new ParameterColumn();
                                    columnList = column.Columns ?? new List<ParameterColumnItem>();
                                    // Replace removes every "Source." in the name, not only a
                                    // leading one. "Sales.Amount" with source Sales becomes
                                    // "Amount".
                                    columnName = columnName.Replace(dataSource + ".", "");
                                }
                                // Placeholders whose source is not connected add nothing.
                                if (rdbDictionary.ContainsKey(dataSource))
                                {
                                    // Each schema group has its own SchemaInfoCollection. The
                                    // groups are flattened here for the column lookup and again
                                    // for the weight-column check.
                                    var information = rdbDictionary[dataSource].SchemaDetails;
                                    // The first column with this exact (case-sensitive) name
                                    // across all schema groups of the source is used.
                                    var schema = information.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(j => j.ColumnName == columnName);
                                    if (schema != null)
                                    {
                                        // Rules per field type. A placeholder that breaks a rule
                                        // is skipped by moving to the next match before anything
                                        // is added.
                                        switch (schema.ColumnType)
                                        {
                                            // Attributes and calculated attributes share one set
                                            // of rules.
                                            case FieldType.Attribute:
                                            case FieldType.CalculatedAttribute:
                                                {
                                                    // Non-date attributes accept only DistinctCount or
                                                    // Count as an aggregation. A String attribute also
                                                    // rejects a date format.
                                                    if (schema.DataType != "date" && schema.DataType != "DateTime")
                                                    {
                                                        // For a String attribute Region,
                                                        // {{:~Count(Region)~}} is kept and
                                                        // {{:~Sum(Region)~}} is skipped.
                                                        if (isAggregationDone &&
                                                            summary != SummaryType.DistinctCount
                                                            && summary != SummaryType.Count)
                                                        {
                                                            matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                                            continue;
                                                        }
                                                        // A date format on a non-date attribute that is not
                                                        // a String, such as a number, is not rejected by
                                                        // this rule.
                                                        if (!isAggregationDone && schema.DataType == "String" && dateFormat != DateTimeFormat.None)
                                                        {
                                                            matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                                            continue;
                                                        }
                                                        // Leaves the switch, so the placeholder goes on to
                                                        // the measure checks and the add step.
                                                        break;
                                                    }
                                                    // Date attributes additionally accept Minimum and
                                                    // Maximum.
                                                    if (isAggregationDone &&
                                                        summary != SummaryType.DistinctCount
                                                        && summary != SummaryType.Count &&
                                                        summary != SummaryType.Minimum && summary != SummaryType.Maximum)
                                                    {
                                                        // Skips {{:~Sum(OrderDate)~}} on a date attribute,
                                                        // for example, while {{:~Max(OrderDate)~}} is kept.
                                                        matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                                        continue;
                                                    }
                                                    break;
                                                }
                                            // Measures and calculated measures share the
                                            // weighted-average and date-format rules.
                                            case FieldType.Measure:
                                            case FieldType.CalculatedMeasure:
                                                {
                                                    // A weighted average is kept only when the weight
                                                    // column is a plain Measure of the same source. The
                                                    // stored name joins both columns with the separator,
                                                    // for example
                                                    // "SalesSyncfusion_Expression_Unique_NameQty".
                                                    if (summary == SummaryType.WeightedAverage)
                                                    {
                                                        // The weight column may be qualified as
                                                        // Source.Column. The qualifier is removed from the
                                                        // name and kept for the source comparison below.
                                                        var kpiColumnName = DashboardControlsContainer.CheckIfKeyPresent(temporaryColumnForWeightedAvgMeasure);
                                                        if (kpiColumnName != null)
                                                            temporaryColumnForWeightedAvgMeasure = temporaryColumnForWeightedAvgMeasure.Replace(kpiColumnName + ".", "");
                                                        else
                                                        {
                                                            // An unqualified weight column is taken to belong to
                                                            // the value column's source.
                                                            kpiColumnName = schema.DataSourceName;
                                                        }
                                                        // The weight column must be a plain Measure in this
                                                        // same source's schema. A calculated measure, or a
                                                        // column from another source, rejects the whole
                                                        // placeholder.
                                                        if (information.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(j => j.ColumnName == temporaryColumnForWeightedAvgMeasure &&
                                                            j.ColumnType == FieldType.Measure) != null && kpiColumnName == schema.DataSourceName)
                                                        {
                                                            columnName = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", temporaryColumnForWeightedAvgMeasure);
                                                            // Leaves the switch with the joined name. The
                                                            // calculated-measure rule below can still reject it,
                                                            // since only Sum passes there.
                                                            break;
                                                        }

                                                        // Reached when the weight-column check fails, so the
                                                        // placeholder is skipped.
                                                        matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                                        continue;

                                                    }
                                                    // Measures take no date format.
                                                    if (dateFormat != DateTimeFormat.None)
                                                    {
                                                        // For example, {{:~Year(Sales)~}} on a measure is
                                                        // skipped.
                                                        matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                                        continue;
                                                    }
                                                    break;
                                                }
                                        }
                                        // Here a calculated measure allows only Sum. The label
                                        // path below allows a wider set of summaries.
                                        if (schema.ColumnType == FieldType.CalculatedMeasure && summary != SummaryType.Sum)
                                        {
                                            matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                            continue;
                                        }
                                        else if ((schema.ColumnType == FieldType.CalculatedMeasure ||
                                            schema.ColumnType == FieldType.Measure))
                                        {

                                            // Union and Concatenate never apply to measures.
                                            if ((summary == SummaryType.Union || summary == SummaryType.Concatenate))
                                            {
                                                matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                                continue;
                                            }
                                        }
                                        // The duplicate test treats an item as already present
                                        // when the column name matches and either the summary or
                                        // the date format matches. Two placeholders that differ in
                                        // only one of them therefore yield a single item.
                                        if (columnList.FirstOrDefault(j => j.ColumnName == columnName && (j.MeasureSummaryType == summary || j.DateFormat == dateFormat)) == null)
                                            columnList.Add(new ParameterColumnItem
                                            {
                                                MatchText = matchForUpdatedTime.Value,
                                                ColumnName = columnName,
                                                ColumnType = addSummary ? FieldType.Measure : schema.ColumnType,
                                                MeasureSummaryType = summary,
                                                DateFormat = dateFormat,
                                            });
                                    }
                                    else
                                    {
                                        // When the name is not a flat schema column, the OLAP
                                        // schema lookup decides. Nothing is added if it finds no
                                        // column either.
                                        var columnSchema = OlapSchema.GetSchemaInfo(columnName, information);
                                        // The OLAP result supplies the item's column type, and the
                                        // field-type rules of the switch above are not applied to
                                        // it.
                                        if (columnSchema != null && columnList.FirstOrDefault(j => j.ColumnName == columnName && (j.MeasureSummaryType == summary || j.DateFormat == dateFormat)) == null)
                                            columnList.Add(new ParameterColumnItem
                                            {
                                                MatchText = matchForUpdatedTime.Value,
                                                ColumnName = columnName,
                                                ColumnType = addSummary ? FieldType.Measure : columnSchema.ColumnType,
                                                MeasureSummaryType = summary,
                                                DateFormat = dateFormat,
                                            });

                                    }

                                }

                                // Registering an entry sets column.DataSource, so later matches
                                // for the same source append to the shared list without adding the
                                // entry again.
                                if (columnList != null && columnList.Count != 0 && column.DataSource != dataSource)
                                {
                                    column.DataSource = dataSource;
                                    // Null when the container's source is not in the dictionary.
                                    column.UniqueDataSourceName = kpiDataSource;
                                    column.Columns = columnList;
                                    designer.Add(column.Clone() as ParameterColumn);
                                }
                                // Moves to the next tilde placeholder. Each skip above does the
                                // same before its continue.
                                matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                            }
                        }
                    }
                }
                else
                {
                    // Reached for elements that are not containers. Only DashboardLabel is handled
                    // here.
                    DashboardLabel dashboardLabelControl = containerElement as DashboardLabel;
                    // A label without its display-text element is skipped.
                    if (dashboardLabelControl != null && dashboardLabelControl.Part_DisplayText != null)
                    {
                        // The label's rich text is flattened to plain text so placeholders can be
                        // matched across formatting runs.
                        TextRange textRange = new TextRange(
                        dashboardLabelControl.Part_DisplayText.Document.ContentStart,
                        dashboardLabelControl.Part_DisplayText.Document.ContentEnd);
                        // TextRange.Text separates paragraphs with line breaks, and the regex dot
                        // does not match a newline. A placeholder broken across paragraphs is
                        // therefore not found.
                        var text = textRange.Text;
                        // Declared outside the loops and reassigned for every placeholder.
                        var columnName = string.Empty;
                        // Both flags are reset at the start of each placeholder. addSummary marks
                        // an aggregated attribute that is to be stored as a Measure item.
                        bool isAggregationDone = false;
                        bool addSummary = false;
                        var match = regex.Match(text);
                        // Found up front. The tilde loop below runs only when the plain branch is
                        // not taken.
                        var matchForUpdatedTime = updatedDatetimeRegex.Match(text);
                        // Plain and tilde placeholders in a label are exclusive. The tilde branch
                        // runs only when the first {{:...}} match is not itself a tilde
                        // placeholder's text being rejected by this check.
                        if (match.Success && !match.Value.Contains("~"))
                        {
                            // Each continue in this loop that sits outside the foreach over
                            // sources is preceded by match = match.NextMatch(). Inside that
                            // foreach, continue moves to the next source instead.
                            while (match.Success)
                            {
                                string dataSourceForUpdatedTime = null;
                                // Reset for each placeholder, so an earlier match's aggregation
                                // does not carry over into this one.
                                isAggregationDone = false;
                                addSummary = false;
                                // dataSourceForUpdatedTime is always null here, so this picks the
                                // entry without a data source, or a fresh one.
                                column = designer.FirstOrDefault(i => i.DataSource == dataSourceForUpdatedTime) != null ? designer.First(i => i.DataSource == dataSourceForUpdatedTime) : new ParameterColumn();
                                // The list is attached at once, so a new entry owns it even if
                                // nothing is added. The lines after this read it back.
                                columnList = column.Columns ?? new List<ParameterColumnItem>();
                                column.Columns = columnList;
                                columnList = column.Columns ?? new List<ParameterColumnItem>();
                                // Per-placeholder defaults of Sum and no date format.
                                SummaryType summary1 = SummaryType.Sum;
                                DateTimeFormat dateTimeFormat = DateTimeFormat.None;
                                // Strips "{{:" and "}}" the same way as for containers, so
                                // "{{:Sum(Sales)}}" gives "Sum(Sales)".
                                columnName = match.Value.Substring(3, match.Value.Length - 5);
                                // Same UpdatedTime handling as for containers, except that the
                                // entry always comes from the null-source lookup above.
                                if (match.Value.Contains("UpdatedTime"))
                                {
                                    // Uses the pattern without First and Last, as the container
                                    // UpdatedTime path does.
                                    var match3 = aggregationAndDateFormatRegex.Match(columnName);
                                    if (match3.Success)
                                    {
                                        isAggregationDone = DashboardControlsContainer.SetDateOrSummaryType(out summary1, out dateTimeFormat, match3.Value);
                                        // Trimmed here, unlike the column placeholders in the else
                                        // branch below.
                                        columnName = columnName.Substring(columnName.IndexOf(match3.Value, StringComparison.Ordinal) + match3.Value.Length).Trim();
                                        if (columnName.Length != 0)
                                            columnName = columnName.Substring(0, columnName.Length - 1);
                                        // A date prefix that wraps an aggregation, for example
                                        // "Year(Min(UpdatedTime))", is handled as in the container
                                        // path.
                                        if (isAggregationDone == false && dateTimeFormat != DateTimeFormat.None)
                                        {
                                            var match2 = aggregationAndDateFormatRegex.Match(columnName);
                                            // Discarded after the inner call, so the outer date
                                            // format is kept.
                                            DateTimeFormat tempDateFormat = DateTimeFormat.None;
                                            if (match2.Success)
                                            {
                                                // Only a Maximum or Minimum inner prefix is removed
                                                // from the name. Other inner summaries still
                                                // overwrite summary1.
                                                if (DashboardControlsContainer.SetDateOrSummaryType(out summary1, out tempDateFormat, match2.Value))
                                                {
                                                    if (summary1 == SummaryType.Maximum || summary1 == SummaryType.Minimum)
                                                    {
                                                        columnName = columnName.Substring(columnName.IndexOf(match2.Value, StringComparison.Ordinal) + match2.Value.Length).Trim();
                                                        if (columnName.Length != 0)
                                                            columnName = columnName.Substring(0, columnName.Length - 1);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    var isUpdatedTimePresent = false;
                                    if (columnList.Count != 0)
                                    {
                                        isUpdatedTimePresent = columnList.Any(j => j.MatchText == "{{:UpdatedTime}}") ||
                                            designer.Any(i => i.Columns != null && i.Columns.Any(j => j.MatchText == "{{:UpdatedTime}}"));
                                    }
                                    // The stored item has the fixed match text and an empty column
                                    // name, with the summary and format taken from the prefix.
                                    if (!isUpdatedTimePresent)
                                        columnList.Add(
                                            new ParameterColumnItem
                                            {
                                                MatchText = "{{:UpdatedTime}}",
                                                MeasureSummaryType = summary1,
                                                DateFormat = dateTimeFormat,
                                                ColumnName = string.Empty,
                                            });

                                    if (columnList != null && columnList.Count != 0)
                                    {
                                        column.Columns = columnList;
                                        // Adds a clone unless some entry already holds this list.
                                        if (designer.Count == 0 || !designer.Any(i => i.Columns == columnList))
                                            designer.Add(column.Clone() as ParameterColumn);
                                    }

                                }
                                else if (!match.Value.Contains("UpdatedTime"))
                                {
                                    // Resets the summary and format already set at the start of
                                    // the loop. The column name is then stripped again from the
                                    // match.
                                    summary1 = SummaryType.Sum;
                                    dateTimeFormat = DateTimeFormat.None;
                                    columnName = match.Value.Substring(3, match.Value.Length - 5);
                                    // Includes First and Last, so {{:First(Name)}} gets a
                                    // recognised prefix here.
                                    var match1 = regexForAggregationOrDateFormat.Match(columnName);
                                    // Weight column of a weighted average, and null otherwise.
                                    string tempColumnForWeightedAverage = null;
                                    if (match1.Success)
                                    {
                                        // The isAggregationDone value set here drives the
                                        // attribute rules below.
                                        isAggregationDone = DashboardControlsContainer.SetDateOrSummaryType(out summary1, out dateTimeFormat, match1.Value);
                                        // Not trimmed, so {{:Sum( Sales)}} leaves " Sales" with
                                        // its leading space, and the exact-name lookups compare
                                        // that text as it stands.
                                        columnName = columnName.Substring(columnName.IndexOf(match1.Value, StringComparison.Ordinal) + match1.Value.Length);
                                        if (columnName.Length != 0)
                                            columnName = columnName.Substring(0, columnName.Length - 1);
                                        // A nested aggregation inside a date prefix, handled as in
                                        // the container paths.
                                        if (isAggregationDone == false && dateTimeFormat != DateTimeFormat.None)
                                        {
                                            var match2 = regexForAggregationOrDateFormat.Match(columnName);
                                            DateTimeFormat tempDateFormat = DateTimeFormat.None;
                                            if (match2.Success)
                                            {
                                                if (DashboardControlsContainer.SetDateOrSummaryType(out summary1, out tempDateFormat, match2.Value))
                                                {
                                                    if (summary1 == SummaryType.Maximum || summary1 == SummaryType.Minimum)
                                                    {
                                                        // For "Min(Date)" this leaves "Date)", and the next
                                                        // step gives "Date".
                                                        columnName = columnName.Substring(columnName.IndexOf(match2.Value, StringComparison.Ordinal) + match2.Value.Length).Trim();
                                                        if (columnName.Length != 0)
                                                            columnName = columnName.Substring(0, columnName.Length - 1);
                                                    }
                                                }
                                            }
                                        }

                                        // A weighted average is split as in the container tilde
                                        // path, so "[Sales],[Qty]" gives "Sales" and "Qty".
                                        if (summary1 == SummaryType.WeightedAverage)
                                        {
                                            string[] secondColumn = columnName.Split(new[]
                                            {
                                                "],["
                                            }, StringSplitOptions.None);
                                            if (secondColumn.Length != 0)
                                            {
                                                columnName = secondColumn[0].Trim().Substring(1);

                                                tempColumnForWeightedAverage = secondColumn[secondColumn.Length - 1].Trim();
                                                if (tempColumnForWeightedAverage.Length != 0)
                                                    tempColumnForWeightedAverage = tempColumnForWeightedAverage.Substring(0, tempColumnForWeightedAverage.Length - 1);
                                            }
                                        }
                                    }
                                    // A qualified name such as "Source.Column" selects its source
                                    // directly. An unqualified name is looked up across all
                                    // connected sources below.
                                    string dataSourceUsed = DashboardControlsContainer.CheckIfKeyPresent(columnName);
                                    // dataSource is null for an unqualified name. The else branch
                                    // then takes each candidate's source name from its schema.
                                    dataSource = dataSourceUsed;
                                    if (dataSourceUsed != null)
                                    {
                                        // Only an entry registered for this source is reused.
                                        // Otherwise a new entry is made.
                                        column = designer.FirstOrDefault(i => i.DataSource == dataSource) != null ? designer.First(i => i.DataSource == dataSource) : new ParameterColumn();
                                        // The list is attached at once, so a new entry that gets
                                        // items is ready to register.
                                        columnList = column.Columns ?? new List<ParameterColumnItem>();
                                        column.Columns = columnList;
                                        // For "Sales.Amount" with source Sales, the name becomes
                                        // "Amount".
                                        columnName = columnName.Replace(dataSource + ".", "");

                                        // A qualified name whose source is not connected adds
                                        // nothing, and an empty new entry is not registered.
                                        if (rdbDictionary.ContainsKey(dataSource))
                                        {
                                            var information = rdbDictionary[dataSource].SchemaDetails;
                                            // Exact, case-sensitive comparison of column names.
                                            var schema = information.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(j => j.ColumnName == columnName);
                                            if (schema != null)
                                            {
                                                // Same validation as the container tilde path, but a
                                                // wider set of summaries is allowed for calculated
                                                // measures afterwards.
                                                switch (schema.ColumnType)
                                                {
                                                    case FieldType.Attribute:
                                                    case FieldType.CalculatedAttribute:
                                                        {
                                                            if (schema.DataType != "date" && schema.DataType != "DateTime")
                                                            {
                                                                // Non-date attributes allow only DistinctCount or
                                                                // Count as an aggregation. addSummary is not set on
                                                                // this path, so a counted attribute keeps its
                                                                // attribute type.
                                                                if (isAggregationDone &&
                                                                    summary1 != SummaryType.DistinctCount
                                                                    && summary1 != SummaryType.Count)
                                                                {
                                                                    match = match.NextMatch();
                                                                    continue;
                                                                }
                                                                // A date format on a String attribute is rejected.
                                                                // Other non-date types pass this check.
                                                                if (!isAggregationDone && schema.DataType == "String" && dateTimeFormat != DateTimeFormat.None)
                                                                {
                                                                    match = match.NextMatch();
                                                                    continue;
                                                                }
                                                                break;
                                                            }
                                                            // Date attributes additionally accept Minimum and
                                                            // Maximum.
                                                            if (isAggregationDone &&
                                                                summary1 != SummaryType.DistinctCount
                                                                && summary1 != SummaryType.Count
                                                                && summary1 != SummaryType.Minimum
                                                                && summary1 != SummaryType.Maximum)
                                                            {
                                                                match = match.NextMatch();
                                                                continue;
                                                            }
                                                            break;
                                                        }
                                                    case FieldType.Measure:
                                                    case FieldType.CalculatedMeasure:
                                                        {
                                                            // A weighted average needs a plain Measure weight
                                                            // column in the same source.
                                                            if (summary1 == SummaryType.WeightedAverage)
                                                            {
                                                                var kpiColumnName = DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWeightedAverage);
                                                                if (kpiColumnName != null)
                                                                    tempColumnForWeightedAverage = tempColumnForWeightedAverage.Replace(kpiColumnName + ".", "");
                                                                else
                                                                {
                                                                    // An unqualified weight column is taken to be in the
                                                                    // value column's source.
                                                                    kpiColumnName = schema.DataSourceName;
                                                                }
                                                                if (information.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(j => j.ColumnName == tempColumnForWeightedAverage &&
                                                                    j.ColumnType == FieldType.Measure) != null && kpiColumnName == schema.DataSourceName)
                                                                {
                                                                    // Joins the value and weight column names with the
                                                                    // separator, as in the container path.
                                                                    columnName = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWeightedAverage);
                                                                    break;
                                                                }

                                                                match = match.NextMatch();
                                                                continue;

                                                            }
                                                            // A date format on a measure skips the placeholder.
                                                            if (dateTimeFormat != DateTimeFormat.None)
                                                            {
                                                                match = match.NextMatch();
                                                                continue;
                                                            }
                                                            break;
                                                        }
                                                }
                                                // Calculated measures in labels accept Sum,
                                                // DistinctCount, Count, Average, Maximum, Minimum,
                                                // StandardDeviation, Variance and WeightedAverage.
                                                if (schema.ColumnType == FieldType.CalculatedMeasure &&
                                                    summary1 != SummaryType.Sum && summary1 != SummaryType.DistinctCount
                                                    && summary1 != SummaryType.Count && summary1 != SummaryType.Average
                                                    && summary1 != SummaryType.Maximum && summary1 != SummaryType.Minimum
                                                    && summary1 != SummaryType.StandardDeviation && summary1 != SummaryType.Variance
                                                    && summary1 != SummaryType.WeightedAverage
                                                    )
                                                {
                                                    // Rejects a calculated measure whose summary is not
                                                    // in the listed set.
                                                    match = match.NextMatch();
                                                    continue;
                                                }
                                                else if ((schema.ColumnType == FieldType.CalculatedMeasure ||
                                                    schema.ColumnType == FieldType.Measure))
                                                {
                                                    // Union and Concatenate are rejected for both kinds
                                                    // of measure.
                                                    if ((summary1 == SummaryType.Union || summary1 == SummaryType.Concatenate))
                                                    {
                                                        match = match.NextMatch();
                                                        continue;
                                                    }
                                                }
                                                // An item with the same column and the same date
                                                // format counts as present even when the summaries
                                                // differ, so the second such placeholder adds
                                                // nothing.
                                                if (columnList.FirstOrDefault(j => j.ColumnName == columnName && (j.MeasureSummaryType == summary1 || j.DateFormat == dateTimeFormat)) == null)
                                                    columnList.Add(new ParameterColumnItem
                                                    {
                                                        MatchText = match.Value,
                                                        ColumnName = columnName,
                                                        ColumnType = addSummary ? FieldType.Measure : schema.ColumnType,
                                                        MeasureSummaryType = summary1,
                                                        DateFormat = dateTimeFormat,
                                                    });
                                            }
                                        }
                                        // The entry is added once per source. Its
                                        // UniqueDataSourceName is "DataSource_" plus the source
                                        // id, set only when sources exist.
                                        if (columnList != null && columnList.Count != 0 && column.DataSource != dataSource)
                                        {
                                            // Stays null when no source is connected.
                                            string targetId = null;
                                            if (DataSourceWizardViewModel.RdbDictionary.Count > 0)
                                            {
                                                // Finds the pair whose key equals dataSource by
                                                // scanning the dictionary.
                                                targetId = "DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(j => j.Key == dataSource).Value.DataSourceId;
                                            }
                                            // Setting DataSource on column makes the registration
                                            // condition false for this object afterwards.
                                            column.DataSource = dataSource;
                                            column.UniqueDataSourceName = targetId;
                                            column.Columns = columnList;
                                            // A clone of the entry is what goes into the designer
                                            // list.
                                            designer.Add(column.Clone() as ParameterColumn);
                                        }
                                    }
                                    else
                                    {
                                        // An unqualified name goes to the first connected source
                                        // whose schema contains it. The break after an entry is
                                        // added or found stops the search.
                                        foreach (var source in rdbDictionary.Values)
                                        {
                                            // Exact, case-sensitive match. Sources are tried in
                                            // dictionary order, and the first one that has this
                                            // column and passes the rules takes the item.
                                            var schema = source.SchemaDetails.SelectMany(i => i.SchemaInfoCollection).FirstOrDefault(j => j.ColumnName == columnName);
                                            if (schema != null)
                                            {
                                                // The schema's own source name becomes dataSource,
                                                // and it selects the entry and the id below.
                                                dataSource = schema.DataSourceName;
                                                switch (schema.ColumnType)
                                                {
                                                    // Rules here differ from the qualified path. Any
                                                    // non-date attribute with a date format is rejected,
                                                    // and aggregated attributes may use Maximum and
                                                    // Minimum as well as the count summaries.
                                                    case FieldType.Attribute:
                                                    case FieldType.CalculatedAttribute:
                                                        {

                                                            // An aggregated attribute is stored as a Measure
                                                            // through addSummary. This path allows Max and Min
                                                            // as well as the count summaries.
                                                            if (isAggregationDone)
                                                            {
                                                                // addSummary stays true for later sources of this
                                                                // placeholder, since it is reset only once per
                                                                // placeholder.
                                                                if ((summary1 == SummaryType.DistinctCount
                                                                || summary1 == SummaryType.Count
                                                                || summary1 == SummaryType.Maximum
                                                                || summary1 == SummaryType.Minimum))
                                                                    addSummary = true;
                                                                else
                                                                {
                                                                    // Moves to the next source. The placeholder is
                                                                    // dropped only after every source has been tried.
                                                                    continue;
                                                                }
                                                            }
                                                            else if (dateTimeFormat != DateTimeFormat.None && schema.DataType != "date" && schema.DataType != "DateTime")
                                                            {
                                                                // A date format on a non-date attribute sends the
                                                                // search to the next source.
                                                                continue;
                                                            }
                                                            break;
                                                        }
                                                    case FieldType.Measure:
                                                    case FieldType.CalculatedMeasure:
                                                        {
                                                            // The weighted-average check runs against this
                                                            // source's schema only.
                                                            if (summary1 == SummaryType.WeightedAverage)
                                                            {
                                                                string kpiColumnName = DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWeightedAverage);
                                                                if (kpiColumnName != null)
                                                                    tempColumnForWeightedAverage = tempColumnForWeightedAverage.Replace(kpiColumnName + ".", "");
                                                                else
                                                                {
                                                                    kpiColumnName = schema.DataSourceName;
                                                                }

                                                                // The weight column must be a Measure of this
                                                                // source.
                                                                if (source.SchemaDetails.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(j => j.ColumnName == tempColumnForWeightedAverage &&
                                                                    j.ColumnType == FieldType.Measure) != null && kpiColumnName == schema.DataSourceName)
                                                                {
                                                                    columnName = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWeightedAverage);
                                                                    // This break leaves only the switch, and the
                                                                    // weighted-average name continues to the add step.
                                                                    break;
                                                                }
                                                                // Tries the next source when the weight-column check
                                                                // fails.
                                                                continue;
                                                            }
                                                            if (dateTimeFormat != DateTimeFormat.None)
                                                            {
                                                                // A measure with a date format is tried against the
                                                                // next source.
                                                                continue;
                                                            }
                                                            break;
                                                        }
                                                }
                                                // Entry for the resolved source, or a new one whose
                                                // list is attached on the following lines.
                                                column = designer.FirstOrDefault(i => i.DataSource == dataSource) != null ? designer.First(i => i.DataSource == dataSource) : new ParameterColumn();
                                                columnList = column.Columns ?? new List<ParameterColumnItem>();
                                                column.Columns = columnList;
                                                // A calculated measure is added here only with Sum.
                                                // Any other summary falls through to the next
                                                // source.
                                                if (schema.ColumnType != FieldType.CalculatedMeasure || summary1 == SummaryType.Sum)
                                                {
                                                    if ((schema.ColumnType == FieldType.CalculatedMeasure ||
                                                        schema.ColumnType == FieldType.Measure))
                                                    {

                                                        // Union and Concatenate on a measure send the search
                                                        // to the next source.
                                                        if ((summary1 == SummaryType.Union || summary1 == SummaryType.Concatenate))
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                    // Two separate checks with the same effect as the
                                                    // combined name and (summary or format) test used
                                                    // elsewhere.
                                                    if (columnList.FirstOrDefault(j => j.ColumnName == columnName && j.MeasureSummaryType == summary1) == null
                                                        && columnList.FirstOrDefault(j => j.ColumnName == columnName && j.DateFormat == dateTimeFormat) == null)
                                                        columnList.Add(new ParameterColumnItem
                                                        {
                                                            MatchText = match.Value,
                                                            ColumnName = columnName,
                                                            ColumnType = addSummary ? FieldType.Measure : schema.ColumnType,
                                                            MeasureSummaryType = summary1,
                                                            DateFormat = dateTimeFormat,
                                                        });
                                                    // The entry is already registered for this source,
                                                    // so the only remaining step is to stop searching
                                                    // sources.
                                                    if (columnList == null || columnList.Count == 0 || column.DataSource == dataSource)
                                                        break;
                                                    // The id is built from the dictionary pair whose key
                                                    // is the schema's source name.
                                                    string targetId = null;
                                                    if (DataSourceWizardViewModel.RdbDictionary.Count > 0)
                                                    {
                                                        targetId = "DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(j => j.Key == dataSource).Value.DataSourceId;
                                                    }
                                                    column.DataSource = dataSource;
                                                    column.UniqueDataSourceName = targetId;
                                                    column.Columns = columnList;
                                                    // Registers a clone once, and then the search over
                                                    // sources stops.
                                                    designer.Add(column.Clone() as ParameterColumn);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Advances after every outcome of the foreach over sources,
                                // including when no source accepted the name.
                                match = match.NextMatch();
                            }
                        }
                        else while (matchForUpdatedTime.Success && matchForUpdatedTime.Value.Contains("~"))
                        {
                            // Reset for each tilde placeholder.
                            isAggregationDone = false;
                            addSummary = false;
                            SummaryType summary = SummaryType.Sum;
                            DateTimeFormat dateFormat = DateTimeFormat.None;
                            // Same 4/7 strip as above, for example "{{:~Sum(Sales)~}}" becomes
                            // "Sum(Sales)".
                            columnName = matchForUpdatedTime.Value.Substring(4, matchForUpdatedTime.Value.Length - 7);
                            // Includes First and Last.
                            var match3 = regexForAggregationOrDateFormat.Match(columnName);
                            string tempColumnForWeightedAverage = null;
                            if (match3.Success)
                            {
                                isAggregationDone = DashboardControlsContainer.SetDateOrSummaryType(out summary, out dateFormat, match3.Value);
                                // Not trimmed, as in the other column paths.
                                columnName = columnName.Substring(columnName.IndexOf(match3.Value, StringComparison.Ordinal) + match3.Value.Length);
                                // Drops the closing parenthesis.
                                if (columnName.Length != 0)
                                    columnName = columnName.Substring(0, columnName.Length - 1);
                                // This path has no nested-prefix step after a date format, so
                                // "Year(Max(Date))" keeps "Max(Date)" as its column name. A
                                // weighted average is split as in the other paths.
                                if (summary == SummaryType.WeightedAverage)
                                {
                                    string[] secondColumn = columnName.Split(new[]
                                    {
                                        "],["
                                    }, StringSplitOptions.None);
                                    if (secondColumn.Length != 0)
                                    {
                                        columnName = secondColumn[0].Trim().Substring(1);
                                        tempColumnForWeightedAverage = secondColumn[secondColumn.Length - 1].Trim();
                                        if (tempColumnForWeightedAverage.Length != 0)
                                            tempColumnForWeightedAverage = tempColumnForWeightedAverage.Substring(0, tempColumnForWeightedAverage.Length - 1);
                                    }
                                }
                            }
                            // Qualified names select their source directly. Other names search all
                            // sources in the else branch.
                            dataSource = DashboardControlsContainer.CheckIfKeyPresent(columnName);
                            if (dataSource != null)
                            {
                                // Reuses only an entry registered for this source.
                                column = designer.FirstOrDefault(i => i.DataSource == dataSource) != null ? designer.First(i => i.DataSource == dataSource) : new ParameterColumn();
                                columnList = column.Columns ?? new List<ParameterColumnItem>();
                                column.Columns = columnList;
                                // Removes the "Source." qualifier from the name.
                                columnName = columnName.Replace(dataSource + ".", "");
                                if (rdbDictionary.ContainsKey(dataSource))
                                {
                                    var information = rdbDictionary[dataSource].SchemaDetails;
                                    // Unlike the other lookups, this one compares column names
                                    // case-insensitively.
                                    var schema = information.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.ColumnName.ToLower() == columnName.ToLower());
                                    if (schema != null)
                                    {
                                        // The rules in this switch apply to qualified tilde
                                        // placeholders in labels.
                                        switch (schema.ColumnType)
                                        {
                                            case FieldType.Attribute:
                                            case FieldType.CalculatedAttribute:
                                                {
                                                    // Only the count summaries are allowed on an
                                                    // aggregated attribute here, whether or not it holds
                                                    // dates.
                                                    if (isAggregationDone)
                                                    {
                                                        if (summary != SummaryType.DistinctCount
                                                            && summary != SummaryType.Count)
                                                        {
                                                            matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                                            // The next tilde placeholder of the label is taken.
                                                            continue;
                                                        }
                                                        // Count-type aggregations turn an attribute into a
                                                        // Measure item.
                                                        addSummary = true;
                                                    }
                                                    else if (dateFormat != DateTimeFormat.None && schema.DataType != "date" && schema.DataType != "DateTime")
                                                    {
                                                        // A date format on a non-date attribute skips the
                                                        // placeholder. Unlike the plain qualified path,
                                                        // number attributes are rejected as well as String
                                                        // ones.
                                                        matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                                        continue;
                                                    }
                                                    break;
                                                }
                                            case FieldType.Measure:
                                            case FieldType.CalculatedMeasure:
                                                {
                                                    // Same weighted-average rule as the other paths.
                                                    if (summary == SummaryType.WeightedAverage)
                                                    {
                                                        string kpiColumnName = DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWeightedAverage);
                                                        if (kpiColumnName != null)
                                                            tempColumnForWeightedAverage = tempColumnForWeightedAverage.Replace(kpiColumnName + ".", "");
                                                        else
                                                        {
                                                            kpiColumnName = schema.DataSourceName;
                                                        }
                                                        if (information.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(j => j.ColumnName == tempColumnForWeightedAverage &&
                                                            j.ColumnType == FieldType.Measure) != null && kpiColumnName == schema.DataSourceName)
                                                        {
                                                            columnName = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWeightedAverage);
                                                            break;
                                                        }
                                                        matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                                        continue;
                                                    }
                                                    // A date format on a measure skips the placeholder.
                                                    if (dateFormat != DateTimeFormat.None)
                                                    {
                                                        matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                                        continue;
                                                    }
                                                    break;
                                                }
                                        }
                                        // Calculated measures accept the same wider set of
                                        // summaries as on the plain qualified path.
                                        if (schema.ColumnType == FieldType.CalculatedMeasure &&
                                            summary != SummaryType.Sum && summary != SummaryType.DistinctCount
                                            && summary != SummaryType.Count && summary != SummaryType.Average
                                            && summary != SummaryType.Maximum && summary != SummaryType.Minimum
                                            && summary != SummaryType.StandardDeviation && summary != SummaryType.Variance
                                            && summary != SummaryType.WeightedAverage)
                                        {
                                            matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                            continue;
                                        }
                                        else if ((schema.ColumnType == FieldType.CalculatedMeasure ||
                                            schema.ColumnType == FieldType.Measure))
                                        {
                                            if ((summary == SummaryType.Union || summary == SummaryType.Concatenate))
                                            {
                                                matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                                                continue;
                                            }
                                        }
                                        // The duplicate test matches on the column name plus
                                        // either the summary or the date format.
                                        if (columnList.FirstOrDefault(j => j.ColumnName == columnName && (j.MeasureSummaryType == summary || j.DateFormat == dateFormat)) == null)
                                            columnList.Add(new ParameterColumnItem
                                            {
                                                MatchText = matchForUpdatedTime.Value,
                                                ColumnName = columnName,
                                                ColumnType = addSummary ? FieldType.Measure : schema.ColumnType,
                                                MeasureSummaryType = summary,
                                                DateFormat = dateFormat,
                                            });
                                    }
                                }
                                // Registers a new entry for this source once it has items.
                                if (columnList != null && columnList.Count != 0 && column.DataSource != dataSource)
                                {
                                    string targetId = null;
                                    if (DataSourceWizardViewModel.RdbDictionary.Count > 0)
                                    {
                                        targetId = "DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(j => j.Key == dataSource).Value.DataSourceId;
                                    }
                                    column.DataSource = dataSource;
                                    column.UniqueDataSourceName = targetId;
                                    column.Columns = columnList;
                                    // The clone is what lands in the designer list.
                                    designer.Add(column.Clone() as ParameterColumn);
                                }
                            }
                            else
                            {
                                // Searches the sources in dictionary order. Here continue moves on
                                // to the next source rather than to the next placeholder.
                                foreach (var source in rdbDictionary.Values)
                                {
                                    // Sources are tried in dictionary order.
                                    var information = source.SchemaDetails;
                                    // Case-sensitive here, unlike the qualified tilde lookup.
                                    var schema = information.SelectMany(i => i.SchemaInfoCollection).FirstOrDefault(j => j.ColumnName == columnName);
                                    if (schema != null)
                                    {
                                        // The schema's own source name selects the entry and the
                                        // id.
                                        dataSource = schema.DataSourceName;
                                        switch (schema.ColumnType)
                                        {
                                            case FieldType.Attribute:
                                            case FieldType.CalculatedAttribute:
                                                {

                                                    // In this path only DistinctCount and Count are
                                                    // accepted for attributes, not Maximum or Minimum.
                                                    if (isAggregationDone)
                                                    {
                                                        // Unlike the plain unqualified path, Maximum and
                                                        // Minimum are not allowed on attributes here.
                                                        if ((summary == SummaryType.DistinctCount
                                                            || summary == SummaryType.Count))
                                                            addSummary = true;
                                                        else
                                                        {
                                                            // Tries the next source.
                                                            continue;
                                                        }
                                                    }
                                                    else if (dateFormat != DateTimeFormat.None && schema.DataType != "date" && schema.DataType != "DateTime")
                                                    {
                                                        continue;
                                                    }
                                                    break;
                                                }
                                            case FieldType.Measure:
                                            case FieldType.CalculatedMeasure:
                                                {
                                                    // The weight column must be a Measure in this
                                                    // source.
                                                    if (summary == SummaryType.WeightedAverage)
                                                    {
                                                        string kpiColumnName = DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWeightedAverage);
                                                        if (kpiColumnName != null)
                                                            tempColumnForWeightedAverage = tempColumnForWeightedAverage.Replace(kpiColumnName + ".", "");
                                                        else
                                                        {
                                                            kpiColumnName = schema.DataSourceName;
                                                        }
                                                        if (source.SchemaDetails.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(j => j.ColumnName == tempColumnForWeightedAverage &&
                                                            j.ColumnType == FieldType.Measure) != null && kpiColumnName == schema.DataSourceName)
                                                        {
                                                            columnName = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWeightedAverage);
                                                            break;
                                                        }
                                                        // Tries the next source when the weight column does
                                                        // not qualify.
                                                        continue;
                                                    }
                                                    if (dateFormat != DateTimeFormat.None)
                                                    {
                                                        // A measure with a date format is tried against the
                                                        // next source.
                                                        continue;
                                                    }
                                                    break;
                                                }
                                        }
                                        // Entry for the resolved source, reused when it is
                                        // registered, and otherwise a new one.
                                        column = designer.FirstOrDefault(i => i.DataSource == dataSource) != null ? designer.First(i => i.DataSource == dataSource) : new ParameterColumn();
                                        columnList = column.Columns ?? new List<ParameterColumnItem>();
                                        column.Columns = columnList;
                                        // A calculated measure is added only with Sum. Otherwise
                                        // the next source is tried.
                                        if (schema.ColumnType != FieldType.CalculatedMeasure || summary == SummaryType.Sum)
                                        {
                                            if ((schema.ColumnType == FieldType.CalculatedMeasure ||
                                                schema.ColumnType == FieldType.Measure))
                                            {

                                                // Union and Concatenate move the search to the next
                                                // source.
                                                if ((summary == SummaryType.Union || summary == SummaryType.Concatenate))
                                                {
                                                    continue;
                                                }
                                            }
                                            // Same duplicate test as elsewhere.
                                            if (columnList.FirstOrDefault(j => j.ColumnName == columnName && (j.MeasureSummaryType == summary || j.DateFormat == dateFormat)) == null)
                                                columnList.Add(new ParameterColumnItem
                                                {
                                                    MatchText = matchForUpdatedTime.Value,
                                                    ColumnName = columnName,
                                                    ColumnType = addSummary ? FieldType.Measure : schema.ColumnType,
                                                    MeasureSummaryType = summary,
                                                    DateFormat = dateFormat,
                                                });
                                            // Stops the source search once the item is in a list
                                            // whose entry is already registered.
                                            if (columnList == null || columnList.Count == 0 || column.DataSource == dataSource)
                                                break;
                                            string targetId = null;
                                            if (DataSourceWizardViewModel.RdbDictionary.Count > 0)
                                            {
                                                targetId = "DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(j => j.Key == dataSource).Value.DataSourceId;
                                            }
                                            column.DataSource = dataSource;
                                            column.UniqueDataSourceName = targetId;
                                            column.Columns = columnList;
                                            // Registers a clone and stops searching sources.
                                            designer.Add(column.Clone() as ParameterColumn);
                                            break;
                                        }
                                    }
                                }
                            }
                            // Advances at the bottom. Continue inside the foreach over sources
                            // only moves to the next source, while the skips in the qualified
                            // branch advance on their own before their continue.
                            matchForUpdatedTime = matchForUpdatedTime.NextMatch();
                        }
                    }
                }
            }
        }
    }
}
