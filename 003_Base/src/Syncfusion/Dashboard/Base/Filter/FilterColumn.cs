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

        public OperatorType SelectedOperator { get; set; }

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

        public string SelectedBoolValues { get; set; }

        public int SelectedIndex { get; set; }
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

        public Engine.SummaryType SummaryType { get; set; }

        public string TopMeasureName { get; set; }

        public Data.DateTimeFormat TopNDateFormat { get; set; }

        public bool IsTopNDateFormat { get; set; }

        /// <summary>Gets or sets the index of the chosen top or bottom mode in the designer's list.</summary>
        public int TopModeIndex { get; set; }

        /// <summary>Gets or sets the index of the chosen summary in the designer's list.</summary>
        public int TopSummaryIndex { get; set; }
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
