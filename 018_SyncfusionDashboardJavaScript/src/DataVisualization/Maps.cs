/*
 * Declares the option objects of three client widgets, the tree map, the map and the range
 * navigator, as plain property bags that a caller fills in. Each root class derives from
 * EJTagHelper, and nested settings hang off it as child objects and lists. Nullable value
 * properties let an option stay unset instead of taking false or 0, and enum-typed ones carry the
 * string-enum converter attribute. Some children start as new objects or empty lists and others
 * start as null, so the parts a caller must create first differ from class to class.
 */
using System.Collections.Generic;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

namespace Syncfusion.Dashboard.JavaScript.DataVisualization.Models
{
    // The options of the tree map, map and range navigator widgets, as the designer (part 016) fills them.

    public enum DockPosition { None, Top, Bottom, Left, Right, Center, TopRight, BottomLeft, BottomRight }

    /// <summary>Where a tree map's legend stands (the designer saves it by name in the tree map's properties).</summary>
    public enum TreeMapDockPosition { Top, Bottom, Left, Right }
    public enum LegendMode { Default, Interactive }
    /// <summary>
    /// ItemSelectionMode has only Default, so a tree map's SelectionMode is either Default or null.
    /// </summary>
    public enum ItemSelectionMode { Default }
    /// <summary>
    /// VisibilityMode has the single member Top, so a label's visibility mode is either Top or
    /// unset.
    /// </summary>
    public enum VisibilityMode { Top }

    /// <summary>
    /// Root options of the tree map. DataSource is typed object, so any value can be assigned to it
    /// without conversion.
    /// </summary>
    public class TreeMapProperties : EJTagHelper
    {
        public object DataSource { get; set; }
        public string WeightValuePath { get; set; }
        public string ColorValuePath { get; set; }
        public string Header { get; set; }
        public bool? ShowLegend { get; set; }
        public bool? ShowTooltip { get; set; }
        public string TooltipTemplate { get; set; }
        /// <summary>
        /// ShowSubItems, unlike the bool options around it, is a plain bool, so it always has a
        /// value and is false until set.
        /// </summary>
        public bool ShowSubItems { get; set; }
        public bool? EnableDrillDown { get; set; }
        public string DrillDownHeaderColor { get; set; }
        public bool? HighlightOnSelection { get; set; }
        public string HighlightBorderBrush { get; set; }
        public double? HighlightBorderThickness { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ItemSelectionMode? SelectionMode { get; set; }
        /// <summary>
        /// Levels starts as an empty list, so levels can be added at once. LeafItemSettings,
        /// TreeMapLegend and both color mappings start as null and must be created before their
        /// members are set.
        /// </summary>
        public List<TreeMapLevel> Levels { get; set; } = new List<TreeMapLevel>();
        public LeafItemsSetting LeafItemSettings { get; set; }
        public TreeMapLegend TreeMapLegend { get; set; }
        public List<TreeMapRangeColorMapping> TreeMapRangeColorMappings { get; set; }
        public TreeMapDesaturationColorMapping TreeMapDesaturationColorMapping { get; set; }

        // The names of the client handlers of the tree map's events.
        public string Loaded { get; set; }
        public string PreRender { get; set; }
        public string HeaderTemplateRendering { get; set; }
        public string TreeMapItemSelected { get; set; }
        public string DrillDownItemSelected { get; set; }
    }

    /// <summary>
    /// One grouping level of the tree map. Each entry in Levels is its own instance with its own
    /// GroupPath, gaps, padding and label options, and every value member is nullable.
    /// </summary>
    public class TreeMapLevel
    {
        public string GroupPath { get; set; }
        public double? GroupGap { get; set; }
        public double? GroupPadding { get; set; }
        public double? GroupBorderThickness { get; set; }
        public bool? ShowHeader { get; set; }
        public bool? ShowLabels { get; set; }
        public string LabelTemplate { get; set; }
        /// <summary>
        /// LabelPosition takes the nine-member DockPosition, including None and Center, unlike the
        /// legend's four-member TreeMapDockPosition.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public DockPosition? LabelPosition { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public VisibilityMode? LabelVisibilityMode { get; set; }
    }

    /// <summary>
    /// Holds the same four label members as TreeMapLevel but none of its grouping members.
    /// </summary>
    public class LeafItemsSetting
    {
        public bool? ShowLabels { get; set; }
        public string LabelTemplate { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public DockPosition? LabelPosition { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public VisibilityMode? LabelVisibilityMode { get; set; }
    }

    /// <summary>
    /// DockPosition here is typed TreeMapDockPosition, so only Top, Bottom, Left or Right fit. Mode
    /// is Default or Interactive.
    /// </summary>
    public class TreeMapLegend
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public TreeMapDockPosition? DockPosition { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public LegendMode? Mode { get; set; }
        public double? Width { get; set; }
        public double? Height { get; set; }
        public string LeftLabel { get; set; }
        public string RightLabel { get; set; }
    }

    /// <summary>
    /// One entry of TreeMapRangeColorMappings: a From/To pair with its Color and Legendlabel. Both
    /// ends are nullable, so either can be left unset.
    /// </summary>
    public class TreeMapRangeColorMapping
    {
        public double? From { get; set; }
        public double? To { get; set; }
        public string Color { get; set; }
        public string Legendlabel { get; set; }
    }

    /// <summary>
    /// Adds RangeMinimum and RangeMaximum to the From/To pair and carries a single Color. Unlike
    /// the range mappings, it is one object and not a list.
    /// </summary>
    public class TreeMapDesaturationColorMapping
    {
        public double? From { get; set; }
        public double? To { get; set; }
        public double? RangeMinimum { get; set; }
        public double? RangeMaximum { get; set; }
        public string Color { get; set; }
    }

    /// <summary>
    /// Root options of the map. Layers starts as an empty list, while NavigationControl and
    /// ZoomSettings start as null.
    /// </summary>
    public class MapProperties : EJTagHelper
    {
        public string Background { get; set; }
        public bool? EnableAnimation { get; set; }
        public List<ShapeLayer> Layers { get; set; } = new List<ShapeLayer>();
        public NavigationControl NavigationControl { get; set; }
        public ZoomSettings ZoomSettings { get; set; }

        // The names of the client handlers of the map's events.
        public string ShapeSelected { get; set; }
        public string OnRenderComplete { get; set; }
    }

    /// <summary>
    /// One layer of the map. ShapeData, DataSource and AlternatePropertyPath are typed object, and
    /// every nested setting starts as null.
    /// </summary>
    public class ShapeLayer
    {
        public object ShapeData { get; set; }
        public object DataSource { get; set; }
        public string ShapeDataPath { get; set; }
        public string ShapePropertyPath { get; set; }
        public object AlternatePropertyPath { get; set; }
        public bool? EnableSelection { get; set; }
        public bool? EnableMouseHover { get; set; }
        /// <summary>
        /// This SelectionMode is the enum declared with the chart models in this same namespace.
        /// Its members include both Multiple and multiple as separate values.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SelectionMode? SelectionMode { get; set; }
        public bool? ShowTooltip { get; set; }
        public string TooltipTemplate { get; set; }
        public bool? ShowMapItems { get; set; }
        public string MapItemsTemplate { get; set; }
        public ShapeSetting ShapeSettings { get; set; }
        public MapLabelSetting LabelSettings { get; set; }
        public MapLegendSetting LegendSettings { get; set; }
        public BubbleSetting BubbleSettings { get; set; }
    }

    public class ShapeSetting
    {
        public string Fill { get; set; }
        public string Stroke { get; set; }
        public double? StrokeThickness { get; set; }
        public string HighlightColor { get; set; }
        public string HighlightStroke { get; set; }
        public string ValuePath { get; set; }
        public string ColorValuePath { get; set; }
        public bool? EnableGradient { get; set; }
    }

    /// <summary>
    /// Declares no properties, so a LegendSettings instance holds no options of its own.
    /// </summary>
    public class MapLegendSetting
    {
    }

    public class MapLabelSetting
    {
        public bool? ShowLabels { get; set; }
        public string LabelPath { get; set; }
    }

    /// <summary>
    /// MinValue and MaxValue are independent nullable doubles, and nothing in the class relates one
    /// to the other.
    /// </summary>
    public class BubbleSetting
    {
        public bool? ShowBubble { get; set; }
        public string ValuePath { get; set; }
        public string Color { get; set; }
        public double? BubbleOpacity { get; set; }
        public double? MinValue { get; set; }
        public double? MaxValue { get; set; }
    }

    /// <summary>
    /// Level and MaxValue are whole numbers, while Factor is a double.
    /// </summary>
    public class ZoomSettings
    {
        public bool? EnableZoom { get; set; }
        public int? Level { get; set; }
        public int? MaxValue { get; set; }
        public double? Factor { get; set; }
    }

    /// <summary>
    /// The property DockPosition has the same name as its enum type; C# resolves the name to the
    /// type or to the property as the context needs.
    /// </summary>
    public class NavigationControl
    {
        public bool? EnableNavigation { get; set; }
        public string Content { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public DockPosition? DockPosition { get; set; }
    }

    /// <summary>
    /// Unlike the tree map and map roots, every nested object here starts created. A caller can
    /// therefore write LabelSetting.HigherLevel.Style.Font.Color directly: LabelSetting builds its
    /// two levels, each level builds its Style and GridLineStyle, and the style builds its Font.
    /// </summary>
    public class RangeNavigatorProperties : EJTagHelper
    {
        public bool? AllowSnapping { get; set; }
        public bool? EnableAutoResizing { get; set; }
        public bool? EnableDeferredUpdate { get; set; }
        public string Padding { get; set; }
        /// <summary>
        /// Series is the chart Series class from the chart models, the same type ChartProperties
        /// lists.
        /// </summary>
        public List<Series> Series { get; set; } = new List<Series>();
        public RangeNavigatorLabelSettings LabelSetting { get; set; } = new RangeNavigatorLabelSettings();
        public RangeNavigatorStyleSettings NavigatorStyleSettings { get; set; } = new RangeNavigatorStyleSettings();
        public RangeNavigatorTooltipSettings TooltipSettings { get; set; } = new RangeNavigatorTooltipSettings();
        public RangeNavigatorAxisSettings ValueAxisSettings { get; set; } = new RangeNavigatorAxisSettings();
        public RangeNavigatorSelectedRange SelectedRangeSettings { get; set; } = new RangeNavigatorSelectedRange();
        /// <summary>
        /// SizeSettings reuses the chart's ModelSize, whose Width and Height are strings.
        /// </summary>
        public ModelSize SizeSettings { get; set; } = new ModelSize();

        // The names of the client handlers of the range navigator's events.
        public string Load { get; set; }
        public string Loaded { get; set; }
        public string RangeChanged { get; set; }
    }

    public class RangeNavigatorLabelSettings
    {
        public RangeNavigatorLevel HigherLevel { get; set; } = new RangeNavigatorLevel();
        public RangeNavigatorLevel LowerLevel { get; set; } = new RangeNavigatorLevel();
    }

    public class RangeNavigatorLevel
    {
        /// <summary>
        /// RangeNavigatorLabelPlacement and NavigatorIntervalType are declared in the enclosing
        /// DataVisualization namespace. C# name lookup searches outward from this nested namespace,
        /// so they resolve without a using directive.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public RangeNavigatorLabelPlacement? LabelPlacement { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public NavigatorIntervalType? IntervalType { get; set; }
        public RangeNavigatorLabelStyle Style { get; set; } = new RangeNavigatorLabelStyle();
        public RangeNavigatorLine GridLineStyle { get; set; } = new RangeNavigatorLine();
    }

    public class RangeNavigatorLabelStyle
    {
        public RangeNavigatorFont Font { get; set; } = new RangeNavigatorFont();
        /// <summary>
        /// HorizontalAlignment is found the same way, in the enclosing DataVisualization namespace.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public HorizontalAlignment? HorizontalAlignment { get; set; }
    }

    /// <summary>
    /// The range navigator's own font, with Family, FontSize, Opacity, Style and Weight. It is a
    /// different type from the chart Font that RangeNavigatorAxisSettings uses.
    /// </summary>
    public class RangeNavigatorFont
    {
        public string Color { get; set; }
        public string Family { get; set; }
        public string FontSize { get; set; }
        public double? Opacity { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public RangeNavigatorFontStyle? Style { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public RangeNavigatorFontWeight? Weight { get; set; }
    }

    /// <summary>
    /// One line style used for grid lines, tick lines, the axis line and the navigator border; each
    /// use creates its own instance.
    /// </summary>
    public class RangeNavigatorLine
    {
        public string Color { get; set; }
        public double? Width { get; set; }
        public double? Size { get; set; }
        public bool? Visible { get; set; }
        public string DashArray { get; set; }
    }

    public class RangeNavigatorStyleSettings
    {
        public string Background { get; set; }
        public string ThumbColor { get; set; }
        public string ThumbStroke { get; set; }
        public string LeftThumbTemplate { get; set; }
        public string RightThumbTemplate { get; set; }
        public string SelectedRegionColor { get; set; }
        public string UnselectedRegionColor { get; set; }
        public double? UnselectedRegionOpacity { get; set; }
        public RangeNavigatorLine MajorGridLineStyle { get; set; } = new RangeNavigatorLine();
        public RangeNavigatorLine MinorGridLineStyle { get; set; } = new RangeNavigatorLine();
        public RangeNavigatorLine Border { get; set; } = new RangeNavigatorLine();
    }

    /// <summary>
    /// TooltipDisplayMode is a plain string rather than an enum, so any text is accepted.
    /// </summary>
    public class RangeNavigatorTooltipSettings
    {
        public bool? Visible { get; set; }
        public string LabelFormat { get; set; }
        public string BackgroundColor { get; set; }
        public string TooltipDisplayMode { get; set; }
        public RangeNavigatorFont Font { get; set; } = new RangeNavigatorFont();
    }

    /// <summary>
    /// Font here resolves to the chart models' Font class, with FontFamily, FontSize and Color, and
    /// not to RangeNavigatorFont, so its members differ from the tooltip font's members.
    /// </summary>
    public class RangeNavigatorAxisSettings
    {
        public bool? Visible { get; set; }
        public string RangePadding { get; set; }
        public Font Font { get; set; } = new Font();
        public RangeNavigatorLine AxisLine { get; set; } = new RangeNavigatorLine();
        public RangeNavigatorLine MajorTickLines { get; set; } = new RangeNavigatorLine();
        public RangeNavigatorLine MajorGridLines { get; set; } = new RangeNavigatorLine();
    }

    /// <summary>
    /// Start and End are typed object, so a date, a number or a string can be assigned to either.
    /// </summary>
    public class RangeNavigatorSelectedRange
    {
        public object Start { get; set; }
        public object End { get; set; }
    }
}

namespace Syncfusion.Dashboard.JavaScript.DataVisualization
{
    /// <summary>
    /// RangeNavigatorLabelPlacement, like the two font enums below it, has a single member, so a
    /// set value can only be Inside or Normal.
    /// </summary>
    public enum RangeNavigatorLabelPlacement { Inside }
    public enum RangeNavigatorFontStyle { Normal }
    public enum RangeNavigatorFontWeight { Normal }
    /// <summary>
    /// Year and Years are separate members: Days is 0, Weeks 1, Months 2, Quarters 3, Year 4 and
    /// Years 5.
    /// </summary>
    public enum NavigatorIntervalType { Days, Weeks, Months, Quarters, Year, Years }
}
