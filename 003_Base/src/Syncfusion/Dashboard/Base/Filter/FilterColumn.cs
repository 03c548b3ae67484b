using System.Collections.ObjectModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base.Filter
{
    /// <summary>
    /// A filter on one column: the values of a dimension, the range of a measure or the dates of a
    /// date column, and whether null and empty values pass.
    /// </summary>
    public class FilterColumn : ICloneable
    {
        public FilterColumn()
        {
            this.DimensionFilterInfo = new DimensionFilter();
            this.MeasureFilterInfo = new MeasureFilters();
            this.DateFilterInfo = new DateFilter();
        }

        public SchemaInfo ColumnInfo { get; set; }

        public DimensionFilter DimensionFilterInfo { get; set; }

        public MeasureFilters MeasureFilterInfo { get; set; }

        public DateFilter DateFilterInfo { get; set; }

        public RelativeDateFilter RelativeDateFilter { get; set; }

        public Serialization.OperatorType SelectedOperator { get; set; }

        public bool HasNull { get; set; }

        public bool HasEmpty { get; set; }

        public object Clone()
        {
            var copy = (FilterColumn)this.MemberwiseClone();
            copy.DimensionFilterInfo = this.DimensionFilterInfo?.Clone() as DimensionFilter;
            copy.MeasureFilterInfo = this.MeasureFilterInfo?.Clone() as MeasureFilters;
            copy.DateFilterInfo = this.DateFilterInfo?.Clone() as DateFilter;
            return copy;
        }

        /// <summary>Gets or sets the texts shown for the values of a date column in a custom format (stored through DisplayCustomDateTimeFormat).</summary>
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<string, string> DisplayValueForCustomDateFormat { get; set; }

        public string EndSequence { get; set; }

        public List<string> ExceptedValues { get; set; } = new List<string>();

        public bool IsExcept { get; set; }

        public bool IsMultipleSequence { get; set; }

        public bool IsSelectedItemsSerialized { get; set; }

        public bool IsSequence { get; set; }

        public bool IsTop { get; set; }

        public List<FilterSequence> MultipleSequenceList { get; set; } = new List<FilterSequence>();

        public List<int> SelectedIndexes { get; set; } = new List<int>();

        public List<string> Source { get; set; } = new List<string>();

        public string StartSequence { get; set; }

        public int SelectedIndex { get; set; }

        public TopNFilterProperties TopProperties { get; set; }

        /// <summary>Gets or sets whether the filter was passed in a URL parameter of the dashboard.</summary>
        public bool IsUrlParameterFilter { get; set; }
    }

    /// <summary>
    /// The values of a dimension filter and how they are matched.
    /// </summary>
    public class DimensionFilter : ICloneable
    {
        public DimensionFilter()
        {
            this.Text = new List<string>();
        }

        public TextFilterOption Conditions { get; set; }

        public List<string> Text { get; set; }

        public object Clone()
        {
            return new DimensionFilter { Conditions = this.Conditions, Text = this.Text?.ToList() };
        }

        public bool IsBoolean { get; set; }

        /// <summary>Gets or sets the values a boolean column keeps: "True", "False" and "Null".</summary>
        public List<string> SelectedBoolValues { get; set; } = new List<string>();

        public int SelectedIndex { get; set; }
    }

    /// <summary>
    /// The measure filter a widget keeps for one of its measures, named by the measure's caption.
    /// </summary>
    public class RangeSettings
    {
        public NumberFilterOption Conditions { get; set; }

        public string HeaderName { get; set; }

        public List<double> Value { get; set; } = new List<double>();
    }

    /// <summary>
    /// The values of a measure filter and how they are compared.
    /// </summary>
    public class MeasureFilters : ICloneable
    {
        public MeasureFilters()
        {
            this.Values = new List<double>();
        }

        public NumberFilterOption Conditions { get; set; }

        public List<double> Values { get; set; }

        public object Clone()
        {
            return new MeasureFilters { Conditions = this.Conditions, Values = this.Values?.ToList() };
        }

        public string ColumnFullName { get; set; }

        public bool IsNullPresent { get; set; }

        public int SelectedIndex { get; set; }
    }

    /// <summary>
    /// The dates of a date filter: listed values (in the column's date format) or a start and end.
    /// </summary>
    public class DateFilter : ICloneable
    {
        public DateFilter()
        {
            this.DateFilterList = new List<string>();
            this.DisplayDateFilterList = new List<string>();
        }

        public FilterColumnAction Action { get; set; }

        public DateTimeFormat DateFormat { get; set; }

        public InitialDateType DateFilterType { get; set; }

        public DateFilterType ExactDateFilterType { get; set; }

        public List<string> DateFilterList { get; set; }

        public List<string> DisplayDateFilterList { get; set; }

        public List<string> SelectedDateList { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public object Clone()
        {
            var copy = (DateFilter)this.MemberwiseClone();
            copy.DateFilterList = this.DateFilterList?.ToList();
            copy.DisplayDateFilterList = this.DisplayDateFilterList?.ToList();
            copy.SelectedDateList = this.SelectedDateList?.ToList();
            return copy;
        }

        public bool IsExactDate { get; set; }

        public bool IsShowtime { get; set; }

        public int SelectedIndex { get; set; }
    }

    /// <summary>
    /// A date range given by its start and end text.
    /// </summary>
    public class DateRange
    {
        public string Start { get; set; }

        public string End { get; set; }
    }

    /// <summary>
    /// A relative date filter ("last month", "this year"...) with the start and end it resolves to.
    /// </summary>
    public class RelativeDateFilter
    {
        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string AnchorDate { get; set; }

        public int Range { get; set; }

        public string UniqueColumnName { get; set; }

        public bool UseAnchorDate { get; set; }

        public DateInstance Instance { get; set; }

        public Data.RelativeDateFormat RelativeDateFormatType { get; set; }
    }

    /// <summary>
    /// A relative date choice offered by a date widget.
    /// </summary>
    public class RelativeDateInfo
    {
        public string DisplayText { get; set; }

        public bool IsCustomRange { get; set; }

        public RelativeDateFilter Filter { get; set; }
    }

    /// <summary>
    /// Resolves a relative date filter to a date range for a data source.
    /// </summary>
    public class RelativeDateFiltration
    {
        /// <summary>
        /// Returns the range of the filter in the form the data source compares dates: CSV sources
        /// get dates without milliseconds. A filter whose dates do not parse gives null.
        /// </summary>
        public DateRange GetRelativeFilterRange(RelativeDateFilter filter, ConnectionProviderType connectionType)
        {
            if (filter == null)
            {
                return null;
            }

            DateTime start, end;
            if (!DateTime.TryParse(filter.StartDate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out start)
                || !DateTime.TryParse(filter.EndDate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out end))
            {
                return null;
            }

            return Range(start, end, connectionType);
        }

        public DateRange FilterRelativeDateByYear(RelativeDateFilter filter, ConnectionProviderType connectionType)
        {
            return ByUnit(filter, connectionType, d => new DateTime(d.Year, 1, 1), (d, n) => d.AddYears(n));
        }

        public DateRange FilterRelativeDateByQuarter(RelativeDateFilter filter, ConnectionProviderType connectionType)
        {
            return ByUnit(filter, connectionType, d => new DateTime(d.Year, (((d.Month - 1) / 3) * 3) + 1, 1), (d, n) => d.AddMonths(3 * n));
        }

        public DateRange FilterRelativeDateByMonth(RelativeDateFilter filter, ConnectionProviderType connectionType)
        {
            return ByUnit(filter, connectionType, d => new DateTime(d.Year, d.Month, 1), (d, n) => d.AddMonths(n));
        }

        /// <summary>Weeks start on Sunday.</summary>
        public DateRange FilterRelativeDateByWeek(RelativeDateFilter filter, ConnectionProviderType connectionType)
        {
            return ByUnit(filter, connectionType, d => d.Date.AddDays(-(int)d.DayOfWeek), (d, n) => d.AddDays(7 * n));
        }

        public DateRange FilterRelativeDateByDay(RelativeDateFilter filter, ConnectionProviderType connectionType)
        {
            return ByUnit(filter, connectionType, d => d.Date, (d, n) => d.AddDays(n));
        }

        public static DateRange FilterRelativeDateByHour(RelativeDateFilter filter, ConnectionProviderType connectionType)
        {
            return ByUnit(filter, connectionType, d => d.Date.AddHours(d.Hour), (d, n) => d.AddHours(n));
        }

        /// <summary>
        /// The range a relative date filter keeps in units of a calendar period, counted from its
        /// anchor date (today unless the filter sets one): this period; the N periods before it (last,
        /// previous, past); the N after it (next, upcoming); this period up to the anchor (till, to date);
        /// this period and the N after or before it; or the N periods ending at the anchor.
        /// </summary>
        private static DateRange ByUnit(RelativeDateFilter filter, ConnectionProviderType connectionType, Func<DateTime, DateTime> startOf, Func<DateTime, int, DateTime> add)
        {
            if (filter == null)
            {
                return null;
            }

            DateTime anchor;
            if (!filter.UseAnchorDate || !DateTime.TryParse(filter.AnchorDate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out anchor))
            {
                anchor = DateTime.Now;
            }

            var count = Math.Max(filter.Range, 1);
            var current = startOf(anchor);
            DateTime start, end;
            switch (filter.Instance)
            {
                case DateInstance.Last:
                case DateInstance.Previous:
                case DateInstance.Past:
                case DateInstance.LastCount:
                case DateInstance.DateRangeForPast:
                    start = add(current, -count);
                    end = current;
                    break;
                case DateInstance.Next:
                case DateInstance.Succeeding:
                case DateInstance.UpCome:
                case DateInstance.Upcoming:
                case DateInstance.NextCount:
                case DateInstance.DateRangeForNext:
                    start = add(current, 1);
                    end = add(current, count + 1);
                    break;
                case DateInstance.Till:
                case DateInstance.XMonthToDate:
                case DateInstance.DateRangeYtd:
                    start = current;
                    end = anchor.AddTicks(1);
                    break;
                case DateInstance.ThisAndNext:
                case DateInstance.ThisNextCount:
                    start = current;
                    end = add(current, count + 1);
                    break;
                case DateInstance.ThisLastCount:
                    start = add(current, -count);
                    end = add(current, 1);
                    break;
                case DateInstance.LastPeriodic:
                case DateInstance.LastNDays:
                case DateInstance.LastNWeeks:
                case DateInstance.LastNMonths:
                case DateInstance.LastNYears:
                    start = add(anchor, -count);
                    end = anchor.AddTicks(1);
                    break;
                default:
                    start = current;
                    end = add(current, 1);
                    break;
            }

            filter.StartDate = start.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
            filter.EndDate = end.AddMilliseconds(-1).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
            return Range(start, end.AddMilliseconds(-1), connectionType);
        }

        private static DateRange Range(DateTime start, DateTime end, ConnectionProviderType connectionType)
        {
            var format = connectionType == ConnectionProviderType.Csv ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff";
            return new DateRange
            {
                Start = start.ToString(format, System.Globalization.CultureInfo.InvariantCulture),
                End = end.ToString(format, System.Globalization.CultureInfo.InvariantCulture)
            };
        }
    }

    /// <summary>
    /// One range of a sequence filter (values from a start to an end).
    /// </summary>
    public class FilterSequence
    {
        public List<string> AddedValues { get; set; } = new List<string>();

        public string EndValue { get; set; }

        public string StartValue { get; set; }
    }

    /// <summary>
    /// A top N filter of a column: how many values, ranked by which measure.
    /// </summary>
    public class TopNFilterProperties
    {
        public int NoOfRecords { get; set; }

        /// <summary>Gets or sets whether the highest or the lowest records are kept.</summary>
        public FilterRange Mode { get; set; }

        public Engine.SummaryType SummaryType { get; set; }

        public string TopMeasureName { get; set; }

        public Data.DateTimeFormat TopNDateFormat { get; set; }

        public bool IsTopNDateFormat { get; set; }

        /// <summary>Gets or sets the index of the chosen top or bottom mode in the designer's list.</summary>
        public int TopModeIndex { get; set; }

        /// <summary>Gets or sets the index of the chosen summary in the designer's list.</summary>
        public int TopSummaryIndex { get; set; }
    }

    /// <summary>Which end of the ranking a top N filter keeps.</summary>
    public enum FilterRange
    {
        Top,
        Bottom
    }

    /// <summary>Which period a relative date filter keeps, counted from today.</summary>
    public enum DateInstance
    {
        This,
        Last,
        Next,
        Past,
        Previous,
        Succeeding,
        Till,
        UpCome,
        Upcoming,
        ThisAndNext,
        ThisNextCount,
        ThisLastCount,
        NextCount,
        LastCount,
        LastPeriodic,
        LastNDays,
        LastNWeeks,
        LastNMonths,
        LastNYears,
        XMonthToDate,
        CustomRange,
        DateRangeYtd,
        DateRangeForThis,
        DateRangeForPast,
        DateRangeForNext
    }
}
