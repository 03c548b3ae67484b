/*
 * Opens a dashboard link's test URL in the default browser after filling in its placeholders. The
 * URL comes from the widget or grid test-URL label, depending on which text box raised the event.
 * A leading ~currentdomain~ token is replaced with the signed-in user's server. Each {{:...}}
 * placeholder is replaced with the first-row value of a matching column in the active report's
 * data table. A placeholder may wrap a column caption in an aggregate or date function, such as
 * Sum(Sales) or Year(OrderDate). SetDateOrSummaryType maps that prefix to a SummaryType or
 * DateTimeFormat, which picks among schema items sharing the caption. Substituted text is also
 * stored in DashboardLink.ButtonPath.
 */
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.DesignerLogManager;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.DashboardDesigner.Security;
using System.Diagnostics;
using System.Windows.Interactivity;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Linq;
using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Serialization;
using System.Globalization;
using System;

namespace DashboardApplication.ChildWindows.Actions
{
    internal class TestUrlClick : TargetedTriggerAction<DashboardLinking>
    {
        protected override void Invoke(object parameter)
        {
            // Both are reset to Sum and None for every placeholder inside the loop.
            SummaryType measureType;
            DateTimeFormat dateFormat;
            string comboBoxValue = string.Empty;
            // The widget TestUrl content is logged even when the grid URL is the one opened below.
            EventLogger.ParameterDictionary.Add("URL", Target.TestUrl.Content.ToString());
            EventLogger.LogEvent("Test URL is clicked", EventLogger.Module.WidgetProperty);
            TextChangedEventArgs args = parameter as TextChangedEventArgs;
            // Only a TextChanged event from a TextBox other than GridURLPath selects the widget
            // URL. Any other parameter, including a click's RoutedEventArgs or null, uses
            // GridTestUrl.
            if (parameter != null && args != null && args.OriginalSource is TextBox && !((TextBox)args.OriginalSource).Name.Equals("GridURLPath"))
            {
                comboBoxValue = Target.TestUrl.Content.ToString();
            }
            else
            {
                comboBoxValue = Target.GridTestUrl.Content.ToString();
            }



            // The check ignores case. For example, "~CurrentDomain~/dash" splits on '~' into "",
            // "CurrentDomain" and "/dash". That is three parts, so "~CurrentDomain~" is replaced
            // with the server, giving "<server>/dash".
            if(comboBoxValue.ToLower().StartsWith("~currentdomain~"))
            {
                var splitStr=comboBoxValue.Split(new[]{'~'});
                var config = (System.Windows.Application.Current.MainWindow as MainWindow).UserManager;
                
                // Without a UserManager or signed-in user the token stays in the URL unchanged.
                if(splitStr.Length>2 && config != null && config.CurrentUser != null)
                {
                comboBoxValue=comboBoxValue.Replace("~"+splitStr[1]+"~",config.CurrentUser.Server);
                Target.DashboardLink.ButtonPath=comboBoxValue;
                }
            }

            // Lazily captures the text between "{{:" and "}}", so "{{:A}}x{{:B}}" yields two
            // separate matches.
            Regex placeholderRegex = new Regex("{{:(.*?)}}");
            // Each alternative is anchored to the start and case-insensitive. Because .*? may
            // match nothing, a hit is normally just the function name and its opening parenthesis,
            // e.g. "Sum(" from "Sum(Sales)". Every name includes the parenthesis, so "Day(" cannot
            // match "DayOfWeek(".
            var columnRegex = new Regex(@"((?i)^DistinctCount(\(.*?))|((?i)^DCount(\(.*?))|((?i)^Minimum(\(.*?))|((?i)^Maximum(\(.*?))|((?i)^Average(\(.*?))|((?i)^StandardDeviation(\(.*?))|((?i)^Variance(\(.*?))|((?i)^WeightedAvg([\(.*?)]))|((?i)^WeightedAverage([\(.*?)]))|((?i)^StDev(\(.*?))|((?i)^Var(\(.*?))|((?i)^Sum(\(.*?))|((?i)^Avg(\(.*?))|((?i)^Count(\(.*?))|((?i)^Time(\(.*?))|((?i)^Date(\(.*?))|((?i)^Year(\(.*?))|((?i)^MonthYear(\(.*?))|((?i)^Month(\(.*?))|((?i)^DayMonthYear(\(.*?))|((?i)^MonthDayYear(\(.*?))|((?i)^QuarterYear(\(.*?))|((?i)^Quarter(\(.*?))|((?i)^DateHour(\(.*?))|((?i)^DayOfWeek(\(.*?))|((?i)^DayOfYear(\(.*?))|((?i)^Hour(\(.*?))|((?i)^Minute(\(.*?))|((?i)^Second(\(.*?))|((?i)^WeekOfMonth(\(.*?))|((?i)^WeekOfYear(\(.*?))|((?i)^Day(\(.*?))|((?i)^WeekYear(\(.*?))|((?i)^Default(\(.*?))|((?i)^Max(\(.*?))|((?i)^Min(\(.*?))");
            string columnName = string.Empty;
            var hasDateFormatOrAggregateFunction = false;
            SchemaInfo schemaInfo = null;
            var match = placeholderRegex.Match(comboBoxValue);
            if (match.Success)
            {
                while (match.Success)
                {
                    schemaInfo = null;
                    measureType = SummaryType.Sum;
                    dateFormat = DateTimeFormat.None;
                    // Drops the three-character "{{:" and the two-character "}}", turning
                    // "{{:Sum(Sales)}}" into "Sum(Sales)".
                    columnName = match.Value.Substring(3, match.Value.Length - 5);
                    var columnNameMatch = columnRegex.Match(columnName);
                    hasDateFormatOrAggregateFunction = false;
                    if (columnNameMatch.Success)
                    {
                        hasDateFormatOrAggregateFunction = SetDateOrSummaryType(out measureType, out dateFormat, columnNameMatch.Value);
                        // Keeps the text after the function prefix: "Sum(Sales)" becomes "Sales)".
                        columnName = columnName.Substring(columnName.IndexOf(columnNameMatch.Value, StringComparison.Ordinal) + columnNameMatch.Value.Length);
                        //Get columnName within Parenthesis
                        if(columnName.Length!=0)
                        {
                        // Drops the final character, assumed to be the closing parenthesis:
                        // "Sales)" becomes "Sales". A caption with nothing after the prefix stays
                        // empty.
                        columnName = columnName.Substring(0, columnName.Length - 1);
                        }


                    }

                    // Without a data engine on the selected item there is no report. The loop then
                    // breaks, leaving later placeholders unfilled.
                    var activeReport = Target.DashboardLink.SelectedItem.DataEngine != null ? Target.DashboardLink.SelectedItem.CurrentDashboardReport.ActiveReport : null;
                    if (activeReport != null)
                    {
                        List<SchemaInfo> schemaInfoList = new List<SchemaInfo>();
                        // Custom widgets keep their fields in CustomWidgetElements. Other reports
                        // keep them in column, row and calculation elements, all searched by
                        // caption.
                        if (activeReport.IsCustomWidget)
                        {
                            foreach (CustomWidgetElements elements in activeReport.CustomWidgetElements)
                            {
                               schemaInfoList.AddRange(elements.CustomElements.Where(i => i.Caption == columnName));
                            }
                        }
                        else
                        {
                            schemaInfoList = activeReport.ColumnElements.Concat(activeReport.RowElements.Concat(activeReport.Calculations)).Where(i => i.Caption == columnName).ToList();
                        }
                        if (schemaInfoList != null && schemaInfoList.Count > 0)
                        {
                            // An aggregate selects the candidate by SummaryType. Otherwise it is
                            // selected by DateTimeFormat, which is None for a bare caption. No
                            // candidate with that type or format leaves schemaInfo null.
                            if (hasDateFormatOrAggregateFunction)
                            {
                                schemaInfo = schemaInfoList.FirstOrDefault(i => i.SummaryType == measureType);
                            }
                            else
                            {
                                schemaInfo = schemaInfoList.FirstOrDefault(i => i.DateTimeFormat == dateFormat);
                            }
                        }

                        // Only the first row of ActiveControlTable is read, by the schema item's
                        // UniqueColumnName. No schema match or an empty table gives an empty
                        // string, so the placeholder is simply removed.
                        var test = schemaInfo != null && Target.DashboardLink.SelectedItem.CurrentDashboardReport.ActiveReport.ActiveControlTable != null && Target.DashboardLink.SelectedItem.CurrentDashboardReport.ActiveReport.ActiveControlTable.Rows.Count > 0 ? Target.DashboardLink.SelectedItem.CurrentDashboardReport.ActiveReport.ActiveControlTable.Rows[0][schemaInfo.UniqueColumnName] : string.Empty;
                        // Replace substitutes every occurrence of this placeholder text. The
                        // invariant culture keeps numbers and dates in a fixed format regardless
                        // of the user's locale.
                        comboBoxValue = comboBoxValue.Replace(match.Value, Convert.ToString(test, CultureInfo.InvariantCulture));
                        // NextMatch continues in the original, unreplaced text. Later placeholders
                        // are therefore still found, even though comboBoxValue has already
                        // changed.
                        match = match.NextMatch();
                        Target.DashboardLink.ButtonPath = comboBoxValue;
                    }
                    else
                    {
                        // Breaking leaves match.Success true, so the check below skips opening the
                        // browser.
                        break;
                    }

                }
                // The browser opens once, after every placeholder has been filled.
                if (!match.Success)
                {
                    Navigate(comboBoxValue);
                }
            }
            else if (comboBoxValue.Length>0)
            {
                // A URL without placeholders opens as it is, unless it is empty.
                Navigate(comboBoxValue);
            }
           
        }

        /// <summary>
        /// Reads the default value of HKEY_CLASSES_ROOT\HTTP\shell\open\command and returns the
        /// text between its first pair of double quotes. For example, "\"&lt;dir&gt;\browser.exe\"
        /// \"%1\"" gives "&lt;dir&gt;\browser.exe", so the value must start with a quoted path.
        /// </summary>
        private static string GetDefaultBrowserPath()
        {
            string urlAssociation = @"HTTP\shell\open\command";

            using (RegistryKey browserKey = Registry.ClassesRoot.OpenSubKey(urlAssociation, false))
            {
                return ((string)browserKey.GetValue(null, null)).Split('"')[1];
            }
        }

        private static void Navigate(string url)
        {
            string defaultBrowserPath = GetDefaultBrowserPath();
            // Double quotes in the URL become %22, keeping the whole URL a single quoted
            // command-line argument.
            Process.Start(defaultBrowserPath, "\"" + url.Replace("\"", "%22") + "\"");
        }

        /// <summary>
        /// Returns true only for aggregate prefixes, which set summaryType. Date prefixes set
        /// dateFormat and return false. Unknown text leaves Sum and None and returns false, so
        /// "Year(" gives Year and false.
        /// </summary>
        private static bool SetDateOrSummaryType(out SummaryType summaryType, out DateTimeFormat dateFormat, string matchText)
        {
            var hasDateFormatOrAggregateFunction = false;
            summaryType = SummaryType.Sum;
            dateFormat = DateTimeFormat.None;
            // Lower-casing with the invariant culture lets "SUM(", "Sum(" and "sum(" reach the
            // same case, matching the regex's case-insensitive names.
            switch(matchText.ToLowerInvariant())
            {
                case "sum(":
                    {
                        summaryType = SummaryType.Sum;
                        hasDateFormatOrAggregateFunction = true;
                    }
                    break;
                case "count(":
                    {
                        summaryType = SummaryType.Count;
                        hasDateFormatOrAggregateFunction = true;
                    }
                    break;
                case "max(":
                case "maximum(":
                    {
                        summaryType = SummaryType.Maximum;                        
                        hasDateFormatOrAggregateFunction = true;
                    }
                    break;
                case "min(":
                case "minimum(":
                    {
                        summaryType = SummaryType.Minimum;                        
                        hasDateFormatOrAggregateFunction = true;
                    }
                    break;
                case "distinctcount(":
                case "dcount(":
                    {
                        summaryType = SummaryType.DistinctCount;
                        hasDateFormatOrAggregateFunction = true;
                    }
                    break;
                case "avg(":
                case "average(":
                    {
                        summaryType = SummaryType.Average;                        
                        hasDateFormatOrAggregateFunction = true;
                    }
                    break;
                case "var(":
                case "variance(":
                    {
                        summaryType = SummaryType.Variance;
                        hasDateFormatOrAggregateFunction = true;
                    }
                    break;
                case "stdev(":
                case "standarddeviation(":
                    {
                        summaryType = SummaryType.StandardDeviation;
                        hasDateFormatOrAggregateFunction = true;
                    }
                    break;
                case "weightedaverage(":
                case "weightedavg(":
                    {
                        summaryType = SummaryType.WeightedAverage;
                        hasDateFormatOrAggregateFunction = true;
                    }
                    break;
                // Date-function cases leave summaryType at its Sum default, which is not used
                // because the method returns false.
                case "year(":
                    {
                        dateFormat = DateTimeFormat.Year;
                    }
                    break;
                case "monthyear(":
                    {
                        dateFormat = DateTimeFormat.MonthYear;
                    }
                    break;
                case "month(":
                    {
                        dateFormat = DateTimeFormat.Month;
                    }
                    break;
                case "quarter(":
                    {
                        dateFormat = DateTimeFormat.Quarter;
                    }
                    break;
                case "quarteryear(":
                    {
                        dateFormat = DateTimeFormat.QuarterYear;
                    }
                    break;
                case "datehour(":
                    {
                        dateFormat = DateTimeFormat.DateHour;
                    }
                    break;
                case "day(":
                    {
                        dateFormat = DateTimeFormat.Day;
                    }
                    break;
                case "daymonthyear(":
                    {
                        dateFormat = DateTimeFormat.DayMonthYear;
                    }
                    break;

                case "monthdayyear(":
                    {
                        dateFormat = DateTimeFormat.MonthDayYear;
                    }
                    break;

                case "dayofweek(":
                    {
                        dateFormat = DateTimeFormat.DayOfWeek;
                    }
                    break;
                case "dayofyear(":
                    {
                        dateFormat = DateTimeFormat.DayOfYear;
                    }
                    break;
                case "hour(":
                    {
                        dateFormat = DateTimeFormat.Hour;
                    }
                    break;
                case "minute(":
                    {
                        dateFormat = DateTimeFormat.Minute;
                    }
                    break;
                case "second(":
                    {
                        dateFormat = DateTimeFormat.Second;
                    }
                    break;
                case "weekofmonth(":
                    {
                        dateFormat = DateTimeFormat.WeekOfMonth;
                    }
                    break;
                case "weekofyear(":
                    {
                        dateFormat = DateTimeFormat.WeekOfYear;
                    }
                    break;

                case "weekyear(":
                    {
                        dateFormat = DateTimeFormat.WeekYear;
                    }
                    break;

                case "default(":
                    {
                        dateFormat = DateTimeFormat.Default;
                    }
                    break;
                case "time(":
                    {
                        dateFormat = DateTimeFormat.Time;
                    }
                    break;
                case "date(":
                    {
                        dateFormat = DateTimeFormat.DateOnly;
                    }
                    break;
            }
            return hasDateFormatOrAggregateFunction;
            
        }
    }
}
