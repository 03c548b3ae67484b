/*
 * Models the grid widget's option set as a tree of plain objects. GridProperties holds grid-wide
 * switches, event handler names and the lists of columns, sorted columns and summary rows, with
 * paging and scrolling kept in their own objects. Enum-typed members carry a StringEnumConverter
 * attribute so they serialize by member name. Nullable booleans and numbers let an option stay
 * unset rather than take false or zero.
 */
using System.Collections.Generic;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

namespace Syncfusion.Dashboard.JavaScript.Models
{
    // The options of the grid widget, as the designer (part 016) fills them.

    public class GridProperties : EJTagHelper
    {
        public object DataSource { get; set; }
        /// <summary>
        /// Starts as an empty list, so columns can be added at once. SortedColumns and SummaryRows
        /// start null and must be created before use.
        /// </summary>
        public List<Column> Columns { get; set; } = new List<Column>();
        public List<SortedColumn> SortedColumns { get; set; }
        public List<SummaryRow> SummaryRows { get; set; }
        public bool? ShowSummary { get; set; }
        public bool? AllowSorting { get; set; }
        public bool? AllowFiltering { get; set; }
        public bool? AllowPaging { get; set; }
        public bool? AllowSelection { get; set; }
        public bool? AllowResizing { get; set; }
        public bool? AllowResizeToFit { get; set; }
        public bool? AllowTextWrap { get; set; }
        public bool? AllowScrolling { get; set; }
        public bool? EnableAltRow { get; set; }
        public string Locale { get; set; }
        /// <summary>
        /// For example, GridLines.Horizontal is written as the text Horizontal, not the number 1.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public GridLines? GridLines { get; set; }
        /// <summary>
        /// The JSON key is selectionType even though the property is spelled Selectiontype.
        /// </summary>
        [JsonProperty("selectionType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public SelectionType? Selectiontype { get; set; }
        public PageSettings PageSettings { get; set; }
        /// <summary>
        /// Created on construction, unlike PageSettings, which stays null until it is assigned.
        /// </summary>
        public ScrollSettings ScrollSettings { get; set; } = new ScrollSettings();

        // The names of the client handlers of the grid's events.
        public string Create { get; set; }
        public string Load { get; set; }
        public string ActionBegin { get; set; }
        public string ActionComplete { get; set; }
        public string RowSelected { get; set; }
        public string RowDataBound { get; set; }
        public string QueryCellInfo { get; set; }
    }

    public class Column
    {
        public string Field { get; set; }
        public string HeaderText { get; set; }
        public string Type { get; set; }
        public string Format { get; set; }
        public object Width { get; set; }
        public string Tooltip { get; set; }
        public string Template { get; set; }
        public string TemplateID { get; set; }
        public string ForeignKeyField { get; set; }
        public string ForeignKeyValue { get; set; }
        public object DataSource { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public TextAlign? TextAlign { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public TextAlign? HeaderTextAlign { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ClipMode? ClipMode { get; set; }
    }

    public class SortedColumn
    {
        public string Field { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public SortOrder Direction { get; set; }
    }

    public class SummaryRow
    {
        /// <summary>
        /// Begins empty, so a new SummaryRow holds no columns until some are added.
        /// </summary>
        public List<SummaryColumn> SummaryColumns { get; set; } = new List<SummaryColumn>();
    }

    public class SummaryColumn
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public SummaryType SummaryType { get; set; }
        public string DisplayColumn { get; set; }
        public string DataMember { get; set; }
        public string Template { get; set; }
    }

    public class PageSettings
    {
        /// <summary>
        /// Null leaves the page size unset instead of forcing a value of zero.
        /// </summary>
        public int? PageSize { get; set; }
        public bool? EnableTemplates { get; set; }
        public string Template { get; set; }
    }

    public class ScrollSettings
    {
        public object Height { get; set; }
        public object Width { get; set; }
        public bool? AutoHide { get; set; }
        public bool? EnableTouchScroll { get; set; }
        public bool? AllowVirtualScrolling { get; set; }
    }
}

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// These are the enums that the grid model's converter attributes write by name.
    /// </summary>
    public enum GridLines { Both, Horizontal, Vertical, None }
    public enum SelectionType { Single, Multiple }
    public enum ClipMode { Clip, Ellipsis }
    public enum TextAlign { Left, Right, Center }
    /// <summary>How a grid's summary column is computed; Custom takes the column's template.</summary>
    public enum SummaryType { Custom }
}
