using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardService.Base;
using Syncfusion.DashboardService.ResourceHandler;
using static Syncfusion.DashboardService.DashboardWidgets.DatePickerWidget;

namespace Syncfusion.DashboardService
{
    /// <summary>
    /// The state of one loaded dashboard that the widgets read from the service.
    /// </summary>
    public partial class DashboardService
    {
        /// <summary>
        /// The folder the dashboard package was extracted to.
        /// </summary>
        internal string _reportLocation;

        internal DashboardResourceWrapper _resourceWrapper = new DashboardResourceWrapper();

        internal DashboardSettings _xmlElementObject;

        /// <summary>
        /// The user each data source is queried as, by data source name.
        /// </summary>
        internal Dictionary<string, string> ImpersonationMapping = new Dictionary<string, string>();

        public static void ErrorLogger(Exception exception, string message)
        {
            DashboardServiceBase.ErrorLogger(message == null ? exception : new InvalidOperationException(message, exception));
        }
    
        /// <summary>
        /// The format the ends of a relative date given in a URL are written in: with the time of
        /// day for hours and minutes, the date alone otherwise. For example "last 3 hours" gives
        /// "yyyy-MM-dd HH:mm:ss" and "last 7 days" gives "yyyy-MM-dd".
        /// </summary>
        public static string FormatRelativeDateFromApi(string relativeDate)
        {
            return Regex.IsMatch(relativeDate ?? string.Empty, "hour|minute", RegexOptions.IgnoreCase) ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd";
        }

        /// <summary>
        /// The range a relative date of a URL stands for, as a relative date item named by the
        /// text: "today", "yesterday", "tomorrow", or "this|current|last|previous|next [N]
        /// day|week|month|quarter|year|hour|minute[s]". "last N days" are the N whole days before
        /// today; "this month" is the month of today. An unknown text gives no item.
        /// </summary>
        public static List<RelativeDateInfo> GetRelativeDateItemsFromApi(string relativeDate, string relativeDateFormat)
        {
            var items = new List<RelativeDateInfo>();
            string text = (relativeDate ?? string.Empty).Trim().ToLowerInvariant();
            text = text == "today" ? "this day" : text == "yesterday" ? "last 1 day" : text == "tomorrow" ? "next 1 day" : text;
            Match match = Regex.Match(text, @"^(this|current|last|previous|next)\s*(\d*)\s*(minute|hour|day|week|month|quarter|year)s?$");
            if (!match.Success)
            {
                return items;
            }

            string unit = match.Groups[3].Value;
            int count = match.Groups[2].Value.Length == 0 ? 1 : int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
            DateTime now = DateTime.Now;
            DateTime current = unit == "minute" ? now.Date.AddHours(now.Hour).AddMinutes(now.Minute) : unit == "hour" ? now.Date.AddHours(now.Hour) : unit == "week" ? now.Date.AddDays(-(int)now.DayOfWeek) : unit == "month" ? new DateTime(now.Year, now.Month, 1) : unit == "quarter" ? new DateTime(now.Year, (((now.Month - 1) / 3) * 3) + 1, 1) : unit == "year" ? new DateTime(now.Year, 1, 1) : now.Date;
            Func<DateTime, int, DateTime> add = (date, steps) => unit == "minute" ? date.AddMinutes(steps) : unit == "hour" ? date.AddHours(steps) : unit == "day" ? date.AddDays(steps) : unit == "week" ? date.AddDays(7 * steps) : unit == "month" ? date.AddMonths(steps) : unit == "quarter" ? date.AddMonths(3 * steps) : date.AddYears(steps);
            string direction = match.Groups[1].Value;
            DateTime start = direction == "last" || direction == "previous" ? add(current, -count) : direction == "next" ? add(current, 1) : current;
            DateTime end = (direction == "next" ? add(current, count + 1) : direction == "last" || direction == "previous" ? current : add(current, 1)).AddSeconds(-1);
            items.Add(new RelativeDateInfo { DisplayText = relativeDate, Filter = new RelativeDateFilter { StartDate = start.ToString(relativeDateFormat, CultureInfo.InvariantCulture), EndDate = end.ToString(relativeDateFormat, CultureInfo.InvariantCulture) } });
            return items;
        }

        /// <summary>
        /// The start and end of each relative date item, by its text.
        /// </summary>
        public static RelativeDateRange<string, List<string>> GetRelativeDateRangeForDashboardParameters(List<RelativeDateInfo> relativeDateItems)
        {
            var ranges = new RelativeDateRange<string, List<string>>();
            foreach (RelativeDateInfo item in relativeDateItems.Where(item => item.Filter != null && !ranges.ContainsKey(item.DisplayText)))
            {
                ranges.Add(item.DisplayText, new List<string> { item.Filter.StartDate, item.Filter.EndDate });
            }

            return ranges;
        }
    }
}
