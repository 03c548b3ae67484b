using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// The filter of a column as a dashboard package stores it.
    /// </summary>
    public class FilterColumnSettings
    {

        public FieldInfo ColumnInfo { get; set; }

        public Filter.DateFilter DateFilterInfo { get; set; }

        public Filter.DimensionFilter DimensionFilterInfo { get; set; }

        public bool HasEmpty { get; set; }

        public bool HasNull { get; set; }

        public bool IsMultipleSequence { get; set; }

        public Filter.MeasureFilters MeasureFilterInfo { get; set; }

        public Filter.RelativeDateFilter RelativeDateFilter { get; set; }

        public Filter.OperatorType SelectedOperator { get; set; }

        public string EndSequence { get; set; }

        public List<string> ExceptedValues { get; set; } = new List<string>();

        public bool IsExcept { get; set; }

        public bool IsSelectedItemsSerialized { get; set; }

        public bool IsSequence { get; set; }

        public bool IsTop { get; set; }

        public List<Filter.FilterSequence> MultipleSequence { get; set; } = new List<Filter.FilterSequence>();

        public List<int> SelectedIndexes { get; set; } = new List<int>();

        public string StartSequence { get; set; }

        public int SelectedIndex { get; set; }

        public Filter.TopNFilterProperties TopProperties { get; set; }
    }

    /// <summary>
    /// The custom sort of a column as a dashboard package stores it.
    /// </summary>
    public class SortColumnSettings
    {

        public FieldInfo ColumnInfo { get; set; }

        public string FieldMeasureName { get; set; }

        public List<string> ReorderedListItems { get; set; } = new List<string>();

        public CustomSortOrder CustomSortOrder { get; set; }

        public int MaxReorderedIndex { get; set; }

        public Engine.SummaryType FieldSummaryType { get; set; }

        public Data.SortDirection SortDirection { get; set; }
    }

    /// <summary>
    /// The texts a filter shows for the values of a date column in a custom format.
    /// </summary>
    public class DisplayCustomDateTimeFormat
    {

        public List<DisplayCustomDateTimeFormat> DisplayValueForCustomDateFormat { get; set; } = new List<DisplayCustomDateTimeFormat>();

        public string Key { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// A column's custom sort: by another column or measure, or in an order the user chose.
    /// </summary>
    public class CustomSorting
    {

        public Data.SchemaInfo ColumnInfo { get; set; }

        public string FieldMeasureName { get; set; }

        public List<string> ReorderedListItems { get; set; } = new List<string>();

        public CustomSortOrder CustomSortOrder { get; set; }

        public int MaxReorderedIndex { get; set; }

        public Engine.SummaryType FieldSummaryType { get; set; }

        public Data.SortDirection CustomSortDirection { get; set; }
    }

    /// <summary>
    /// How a column's values are ordered in a custom sort: as the user arranged them, or by a rule.
    /// </summary>
    public enum CustomSortOrder
    {
        Manual,
        Custom
    }
}
