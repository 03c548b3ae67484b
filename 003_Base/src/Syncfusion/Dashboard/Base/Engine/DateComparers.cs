/*
 * Orders values by a date part that they carry as text. DatePartComparer turns each value into
 * invariant text, asks its subclass for a comparable key, and orders by that key. The subclasses
 * build their keys in different ways: by parsing dates against fixed formats, by looking up month
 * or day names, or by packing a quarter or week number together with its year into one integer.
 * SortDirectionComparer is separate from this hierarchy and picks between a supplied comparer and
 * the default order.
 */
using System;
using System.Collections;
using System.Globalization;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// Orders values by a key read from their text, ascending or descending by the given direction.
    /// Values whose key cannot be read sort after the others, by their text.
    /// </summary>
    public abstract class DatePartComparer : IComparer
    {
        private readonly SortDirection direction;

        protected DatePartComparer(SortDirection direction)
        {
            this.direction = direction;
        }

        public int Compare(object x, object y)
        {
            // Convert.ToString turns a null value into empty text, which no subclass here reads as
            // a key. Keys are parsed again on every comparison; nothing is cached between calls.
            var textX = Convert.ToString(x, CultureInfo.InvariantCulture);
            var textY = Convert.ToString(y, CultureInfo.InvariantCulture);
            IComparable keyX = this.GetKey(textX), keyY = this.GetKey(textY);
            int result;
            if (keyX != null && keyY != null)
            {
                result = keyX.CompareTo(keyY);
            }
            else if (keyX == null && keyY == null)
            {
                // When neither value has a key, the texts are ordered ordinally. That order is
                // then reversed for a descending sort, like the key order.
                result = string.Compare(textX, textY, StringComparison.Ordinal);
            }
            else
            {
                // This returns before the direction is applied. Values without a key therefore
                // stay after the keyed ones in descending sorts as well as ascending ones.
                return keyX == null ? 1 : -1;
            }

            return this.direction == SortDirection.Descending ? -result : result;
        }

        /// <summary>Returns the sortable key of the text, or null when it cannot be read.</summary>
        protected abstract IComparable GetKey(string text);

        /// <summary>
        /// The parse attempts run in a fixed order: the exact formats under the current culture,
        /// then the same formats under the invariant culture, then a general parse in each culture.
        /// In a custom format, "/" stands for the culture's date separator. So in a culture that
        /// uses "." as its separator, the "dd/MM/yyyy" formats match "/" text only in the invariant
        /// pass.
        /// </summary>
        protected static DateTime? ParseDate(string text, params string[] formats)
        {
            DateTime value;
            if (formats.Length > 0 && DateTime.TryParseExact(text, formats, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out value))
            {
                return value;
            }

            if (formats.Length > 0 && DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out value))
            {
                return value;
            }

            // This is the only path taken when no formats are passed, as DateTimeComparer does.
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out value) || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out value))
            {
                return value;
            }

            return null;
        }

        /// <summary>
        /// Month names are matched without regard to case, in this order: current-culture full
        /// names, current-culture abbreviated names, then the invariant forms. After that, plain
        /// numbers from 1 to 12 are accepted. For example, "13" gets no key, while "Mar" and "3"
        /// both map to 3.
        /// </summary>
        protected static int? MonthNumber(string text)
        {
            for (int month = 1; month <= 12; month++)
            {
                if (string.Equals(text, CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(text, CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(month), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(text, CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(month), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(text, CultureInfo.InvariantCulture.DateTimeFormat.GetAbbreviatedMonthName(month), StringComparison.OrdinalIgnoreCase))
                {
                    return month;
                }
            }

            int number;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number >= 1 && number <= 12 ? number : (int?)null;
        }
    }

    /// <summary>Orders full dates and times.</summary>
    public class DateTimeComparer : DatePartComparer
    {
        public DateTimeComparer(SortDirection direction) : base(direction)
        {
        }

        protected override IComparable GetKey(string text)
        {
            return ParseDate(text);
        }
    }

    /// <summary>Orders dates with their hour ("dd/MM/yyyy HH" and the like).</summary>
    public class DateHourComparer : DatePartComparer
    {
        public DateHourComparer(SortDirection direction) : base(direction)
        {
        }

        protected override IComparable GetKey(string text)
        {
            // The formats are tried in this order, so text that fits both day-first and
            // month-first forms is read day-first. For example, "05/06/2021 10" becomes 5 June at
            // hour 10.
            return ParseDate(text, "dd/MM/yyyy HH", "MM/dd/yyyy HH", "yyyy-MM-dd HH", "dd/MM/yyyy hh tt", "MM/dd/yyyy hh tt");
        }
    }

    /// <summary>Orders days of the month (1 to 31).</summary>
    public class DayComparer : DatePartComparer
    {
        public DayComparer(SortDirection direction) : base(direction)
        {
        }

        protected override IComparable GetKey(string text)
        {
            int day;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out day) ? day : (IComparable)null;
        }
    }

    /// <summary>Orders names of the week days, Sunday first.</summary>
    public class DayOfWeekComparer : DatePartComparer
    {
        public DayOfWeekComparer(SortDirection direction) : base(direction)
        {
        }

        protected override IComparable GetKey(string text)
        {
            // The loop index is cast to DayOfWeek, where 0 is Sunday. This gives keys from 0 to 6.
            // Only full day names are matched, so abbreviations such as "Mon" get no key and sort
            // last.
            for (int day = 0; day < 7; day++)
            {
                if (string.Equals(text, CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((DayOfWeek)day), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(text, CultureInfo.InvariantCulture.DateTimeFormat.GetDayName((DayOfWeek)day), StringComparison.OrdinalIgnoreCase))
                {
                    return day;
                }
            }

            return null;
        }
    }

    /// <summary>Orders month names (or numbers), January first.</summary>
    public class MonthComparer : DatePartComparer
    {
        public MonthComparer(SortDirection direction) : base(direction)
        {
        }

        protected override IComparable GetKey(string text)
        {
            return MonthNumber(text);
        }
    }

    /// <summary>Orders "Month Year" values.</summary>
    public class MonthYearComparer : DatePartComparer
    {
        public MonthYearComparer(SortDirection direction) : base(direction)
        {
        }

        protected override IComparable GetKey(string text)
        {
            // A parsed "March 2020" becomes the first day of that month. This means months compare
            // in calendar order across years.
            return ParseDate(text, "MMMM yyyy", "MMM yyyy", "MM/yyyy", "yyyy-MM");
        }
    }

    /// <summary>Orders "Q1 2020" style quarter values.</summary>
    public class QuarterYearComparer : DatePartComparer
    {
        public QuarterYearComparer(SortDirection direction) : base(direction)
        {
        }

        protected override IComparable GetKey(string text)
        {
            // Splitting on spaces and hyphens lets "Q3 2020" and "Q3-2020" both split into two
            // parts.
            var parts = (text ?? string.Empty).Split(new[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries);
            int quarter, year;
            if (parts.Length == 2 && parts[0].StartsWith("Q", StringComparison.OrdinalIgnoreCase)
                && int.TryParse(parts[0].Substring(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out quarter)
                && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out year))
            {
                // For example, Q3 2020 gives 2020 × 10 + 3 = 20203. The year dominates the key as
                // long as the quarter stays below 10.
                return (year * 10) + quarter;
            }

            return null;
        }
    }

    /// <summary>Orders "W1 2020" style week values.</summary>
    public class WeekYearComparer : DatePartComparer
    {
        public WeekYearComparer(SortDirection direction) : base(direction)
        {
        }

        protected override IComparable GetKey(string text)
        {
            var parts = (text ?? string.Empty).Split(new[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries);
            int week, year;
            // TrimStart also lets a bare number stand as the week, so "12 2020" is read the same
            // way as "W12 2020".
            if (parts.Length == 2 && int.TryParse(parts[0].TrimStart('W', 'w'), NumberStyles.Integer, CultureInfo.InvariantCulture, out week)
                && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out year))
            {
                // For example, W12 2020 gives 2020 × 100 + 12 = 202012. This keeps year-then-week
                // order for week numbers below 100.
                return (year * 100) + week;
            }

            return null;
        }
    }

    /// <summary>Orders "dd/MM/yyyy" dates.</summary>
    public class DayMonthYearComparer : DatePartComparer
    {
        public DayMonthYearComparer(SortDirection direction) : base(direction)
        {
        }

        protected override IComparable GetKey(string text)
        {
            // The day-first formats are listed first, so "05-06-2021" reads as 5 June.
            return ParseDate(text, "dd/MM/yyyy", "dd-MM-yyyy", "d/M/yyyy");
        }
    }

    /// <summary>Orders "MM/dd/yyyy" dates.</summary>
    public class MonthDayYearComparer : DatePartComparer
    {
        public MonthDayYearComparer(SortDirection direction) : base(direction)
        {
        }

        protected override IComparable GetKey(string text)
        {
            // This is the month-first counterpart of DayMonthYearComparer, so "05-06-2021" reads
            // here as 6 May.
            return ParseDate(text, "MM/dd/yyyy", "MM-dd-yyyy", "M/d/yyyy");
        }
    }

    /// <summary>
    /// Uses the given comparer when the direction is descending, and the default order otherwise.
    /// </summary>
    public class SortDirectionComparer : IComparer
    {
        private readonly IComparer descendingComparer;

        private readonly SortDirection direction;

        public SortDirectionComparer(IComparer descendingComparer, SortDirection direction)
        {
            this.descendingComparer = descendingComparer;
            this.direction = direction;
        }

        public int Compare(object x, object y)
        {
            // Descending sorts rely entirely on the supplied comparer, which must produce the
            // reversed order itself. Ascending sorts ignore that comparer and use
            // Comparer.Default, which compares the values through IComparable.
            return this.direction == SortDirection.Descending ? this.descendingComparer.Compare(x, y) : Comparer.Default.Compare(x, y);
        }
    }
}
