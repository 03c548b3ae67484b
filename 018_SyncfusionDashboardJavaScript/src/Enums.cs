/*
 * Option values for the pivot widgets. Several of these enums have a single member, so an unset
 * field of that type already holds that member.
 */
namespace Syncfusion.Dashboard.JavaScript
{
    public enum PivotAnalysisMode { Tabular, Olap, Server }
    public enum PivotOperationalMode { RelationalOLAP, ServerMode, ClientMode }
    public enum PivotGridLayout { Flat, Boxes, Hierarchical }
    public enum PivotSchemaDesignerLayout { horizontal, stacked }
    public enum PivotChartType { Column }
    public enum ClientExportMode { Server }
    public enum PivotPagerMode { Default, Pages }
    public enum PivotClientDisplayMode { Table }
    public enum PivotClientDefaultView { GridView }
    public enum PivotClientControlPlacement { Left }
    public enum ConditionalOptions { None, GreaterThanOrEqualTo }
    public enum PivotSummaryType { Sum }
    /// <summary>
    /// None is zero, so an unset filter type means no advanced filter.
    /// </summary>
    public enum PivotGridAdvancedFilterType { None, LabelFilter, ValueFilter }
    public enum PivotGridValueFilterOptions { None }
    public enum PivotGridLabelFilterOptions { None }
    public enum PivotFilterType { Include }
    public enum AxisName { Rows }
    /// <summary>
    /// Ascending is the zero member, so a SortedColumn whose Direction is never set sorts
    /// ascending.
    /// </summary>
    public enum SortOrder { Ascending, Descending }
    public enum NumberFormat { None }
}

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>Whether a slider picks one value or a range.</summary>
    public enum SlideType { Slider, Range, range }
}
