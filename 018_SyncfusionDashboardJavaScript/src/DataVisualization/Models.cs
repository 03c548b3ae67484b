/*
 * Declares the chart and circular gauge option classes that the pivot widgets share, their nested
 * parts, the enums those parts take, and small builder classes that each wrap one part for a
 * caller's configuring action. The root classes derive from EJTagHelper and carry the expandable
 * object converter, while the nested classes are plain property bags. Most nested parts are
 * created up front so their members can be set directly; a few, such as ChartArea and CrossHair,
 * start as null. Enum-typed properties carry the string-enum converter attribute, and several
 * string properties hold only the names of client-side event handlers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

namespace Syncfusion.Dashboard.JavaScript.DataVisualization.Models
{
    /// <summary>
    /// The options of a chart widget that the pivot chart shares: its parts and its client events.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartProperties : EJTagHelper
    {
        /// <summary>
        /// PrimaryXAxis and PrimaryYAxis start as separate Axis instances, each with its own Font,
        /// Title and line objects, so setting a member on one axis leaves the other unchanged.
        /// </summary>
        public Axis PrimaryXAxis { get; set; } = new Axis();
        public Axis PrimaryYAxis { get; set; } = new Axis();
        public List<Axis> Axes { get; set; } = new List<Axis>();
        public Legend Legend { get; set; } = new Legend();
        /// <summary>
        /// ChartArea starts as null, as do CrossHair, Border, Margin and Zooming below. Every other
        /// part starts as a new object or an empty list.
        /// </summary>
        public ChartArea ChartArea { get; set; }
        public CommonSeriesOptions CommonSeriesOptions { get; set; } = new CommonSeriesOptions();
        public List<Series> Series { get; set; } = new List<Series>();
        /// <summary>
        /// Each entry pairs a series index with a point index in that series.
        /// </summary>
        public List<SelectedDataPointIndexes> SelectedDataPointIndexes { get; set; } = new List<SelectedDataPointIndexes>();
        public CrossHair CrossHair { get; set; }
        public ModelSize Size { get; set; } = new ModelSize();
        public ChartTitle Title { get; set; } = new ChartTitle();
        public LayoutBorder Border { get; set; }
        public Margin Margin { get; set; }
        public Zooming Zooming { get; set; }
        public List<string> Palette { get; set; } = new List<string>();

        /// <summary>
        /// DefaultValue only describes a default to designers and serializers and sets nothing
        /// itself. Each value given here matches what the runtime already gives the property:
        /// false, null, 0, and Flatlight for Theme.
        /// </summary>
        [DefaultValue(false)]
        public bool CanResize { get; set; }

        [DefaultValue(false)]
        public bool AdaptiveRendering { get; set; }

        [DefaultValue(false)]
        public bool SideBySideSeriesPlacement { get; set; }

        [DefaultValue(null)]
        public string Background { get; set; }

        [DefaultValue(0d)]
        public double ElementSpacing { get; set; }

        [DefaultValue(false)]
        public bool InitSeriesRender { get; set; }

        /// <summary>
        /// Flatlight is member 0 of ChartTheme, so a new ChartProperties already has Theme
        /// Flatlight, which agrees with the DefaultValue attribute.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [DefaultValue(ChartTheme.Flatlight)]
        public ChartTheme Theme { get; set; }

        // The names of the client handlers of the chart's events.
        public string Load { get; set; }
        public string SeriesRegionClick { get; set; }
        public string AnimationComplete { get; set; }
        public string AxesLabelRendering { get; set; }
        public string AxesLabelsInitialize { get; set; }
        public string AxesRangeCalculate { get; set; }
        public string AxesTitleRendering { get; set; }
        public string ChartAreaBoundsCalculate { get; set; }
        public string Create { get; set; }
        public string DisplayTextRendering { get; set; }
        public string LegendItemClick { get; set; }
        public string LegendItemMouseMove { get; set; }
        public string LegendItemRendering { get; set; }
        public string LengendBoundsCalculate { get; set; }
        public string PointRegionClick { get; set; }
        public string PointRegionMouseMove { get; set; }
        public string PreRender { get; set; }
        public string SeriesRendering { get; set; }
        public string SymbolRendering { get; set; }
        public string TitleRendering { get; set; }
        public string ToolTipInitialize { get; set; }
        public string TrackAxisToolTip { get; set; }
        public string TrackToolTip { get; set; }
    }

    /// <summary>
    /// The options of a circular gauge widget that the pivot gauge shares.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CircularGaugeProperties : EJTagHelper
    {
        /// <summary>
        /// Scales and InteriorGradient start as empty lists, while Frame starts as null.
        /// </summary>
        public List<CircularScales> Scales { get; set; } = new List<CircularScales>();
        public List<InteriorGradients> InteriorGradient { get; set; } = new List<InteriorGradients>();
        public CircularFrame Frame { get; set; }

        [DefaultValue(null)]
        public string BackgroundColor { get; set; }

        [DefaultValue(false)]
        public bool ReadOnly { get; set; }

        [DefaultValue(false)]
        public bool IsRadialGradient { get; set; }

        /// <summary>
        /// Width, Height and Radius are non-nullable doubles and AnimationSpeed is an int, so each
        /// is 0 on a new gauge until set.
        /// </summary>
        [DefaultValue(0d)]
        public double Width { get; set; }

        [DefaultValue(0d)]
        public double Height { get; set; }

        [DefaultValue(0d)]
        public double Radius { get; set; }

        [DefaultValue(0)]
        public int AnimationSpeed { get; set; }

        /// <summary>
        /// Flatlight is member 0 of Themes, so a new gauge starts with it.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [DefaultValue(Themes.Flatlight)]
        public Themes Theme { get; set; }

        // The names of the client handlers of the gauge's events.
        public string DrawCustomLabel { get; set; }
        public string DrawIndicators { get; set; }
        public string DrawLabels { get; set; }
        public string DrawPointerCap { get; set; }
        public string DrawRange { get; set; }
        public string DrawTicks { get; set; }
        public string MouseClick { get; set; }
        public string MouseClickMove { get; set; }
        public string MouseClickUp { get; set; }
    }

    /// <summary>How many items a map or tree map lets the user select.</summary>
    public enum SelectionMode { Default, Single, Multiple, multiple, none }

    /// <summary>The gauge's look.</summary>
    public enum Themes { Flatlight, Flatdark }

    /// <summary>
    /// Orientation here is a string and not the Orientation enum declared under
    /// Syncfusion.Dashboard.JavaScript.
    /// </summary>
    public class Axis
    {
        [DefaultValue(null)]
        public string Orientation { get; set; }
        public string Name { get; set; }
        public string LabelFormat { get; set; }
        public bool? Visible { get; set; }
        public bool? OpposedPosition { get; set; }
        public int? LabelRotation { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public LabelIntersectAction? LabelIntersectAction { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public AxisValueType? ValueType { get; set; }
        /// <summary>
        /// Range starts as null, while Font, Title, MajorGridLines and AxisLine start created.
        /// AxisLine reuses GridLines, so the axis line takes only Visible and Color.
        /// </summary>
        public Range Range { get; set; }
        public Font Font { get; set; } = new Font();
        public Title Title { get; set; } = new Title();
        public GridLines MajorGridLines { get; set; } = new GridLines();
        public GridLines AxisLine { get; set; } = new GridLines();
    }

    /// <summary>The visible range of an axis.</summary>
    public class Range
    {
        /// <summary>
        /// Min, Max and Interval are independent nullable doubles; the class does not relate them.
        /// </summary>
        public double? Min { get; set; }
        public double? Max { get; set; }
        public double? Interval { get; set; }
    }

    /// <summary>
    /// The chart-side font, with family, size and color all as strings. Axis, Title, Legend,
    /// DataLabel, Tooltip, Series and the range navigator's axis settings all use it.
    /// </summary>
    public class Font
    {
        public string FontFamily { get; set; }
        public string FontSize { get; set; }
        public string Color { get; set; }
    }

    /// <summary>The title of an axis.</summary>
    public class Title
    {
        public string Text { get; set; }
        public bool? Visible { get; set; }
        public bool? EnableTrim { get; set; }
        public Font Font { get; set; } = new Font();
    }

    /// <summary>Grid lines or the line of an axis.</summary>
    public class GridLines
    {
        public bool? Visible { get; set; }
        public string Color { get; set; }
    }

    /// <summary>
    /// Position and Shape are nullable, and Font starts created.
    /// </summary>
    public class Legend
    {
        public bool? Visible { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public LegendPosition? Position { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ChartShape? Shape { get; set; }
        public Font Font { get; set; } = new Font();
    }

    /// <summary>
    /// Declares no members.
    /// </summary>
    public class ChartArea { }

    /// <summary>The options every series of the chart takes unless it sets its own.</summary>
    public class CommonSeriesOptions
    {
        /// <summary>
        /// HighlightSettings and SelectionSettings below are two separate InteractionSettings
        /// instances, each with its own Border.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SeriesType? Type { get; set; }
        public bool? EnableAnimation { get; set; }
        /// <summary>
        /// PieCoefficient, DoughnutCoefficient and DoughnutSize are nullable doubles that stay
        /// unset until given.
        /// </summary>
        public double? PieCoefficient { get; set; }
        public double? DoughnutCoefficient { get; set; }
        public double? DoughnutSize { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ChartLabelPosition? LabelPosition { get; set; }
        public Marker Marker { get; set; } = new Marker();
        public Tooltip Tooltip { get; set; } = new Tooltip();
        public InteractionSettings HighlightSettings { get; set; } = new InteractionSettings();
        public InteractionSettings SelectionSettings { get; set; } = new InteractionSettings();
    }

    /// <summary>How points or series are highlighted or selected.</summary>
    public class InteractionSettings
    {
        /// <summary>
        /// Mode is Series or Point, and Pattern is None or Border; Border starts created.
        /// </summary>
        public bool? Enable { get; set; }
        public double? Opacity { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ChartPattern? Pattern { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ChartMode? Mode { get; set; }
        public BorderSettings Border { get; set; } = new BorderSettings();
    }

    /// <summary>
    /// Width and Color of a border, used by markers and by the highlight and selection settings.
    /// </summary>
    public class BorderSettings
    {
        public double? Width { get; set; }
        public string Color { get; set; }
    }

    /// <summary>
    /// DataLabel starts created, so Marker.DataLabel.Font.Color can be set directly on a new
    /// Marker.
    /// </summary>
    public class Marker
    {
        public bool? Visible { get; set; }
        public double? Opacity { get; set; }
        public BorderSettings Border { get; set; } = new BorderSettings();
        public DataLabel DataLabel { get; set; } = new DataLabel();
    }

    /// <summary>
    /// HorizontalTextAlignment and VerticalTextAlignment share TextAlignment, so each accepts all
    /// five members, from Near to Bottom.
    /// </summary>
    public class DataLabel
    {
        public bool? Visible { get; set; }
        public double? Angle { get; set; }
        public double? Offset { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ChartShape? Shape { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public TextAnchor? TextAnchor { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public TextPosition? TextPosition { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public TextAlignment? HorizontalTextAlignment { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public TextAlignment? VerticalTextAlignment { get; set; }
        public Font Font { get; set; } = new Font();
    }

    /// <summary>
    /// Format is a plain string, and Font starts created.
    /// </summary>
    public class Tooltip
    {
        public bool? Visible { get; set; }
        public string Format { get; set; }
        public Font Font { get; set; } = new Font();
    }

    /// <summary>
    /// Points and Trendlines start as empty lists, and Font, Marker and Tooltip start as new
    /// objects, so each series owns its own copies of these.
    /// </summary>
    public class Series
    {
        public string Name { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public SeriesType? Type { get; set; }
        public object DataSource { get; set; }
        public string XName { get; set; }
        public string YName { get; set; }
        public string YAxisName { get; set; }
        public string Fill { get; set; }
        public double? Opacity { get; set; }
        public double? Width { get; set; }
        public bool? Explode { get; set; }
        public double? ExplodeOffset { get; set; }
        public bool? EnableSmartLabels { get; set; }
        public List<Points> Points { get; set; } = new List<Points>();
        public List<Trendlines> Trendlines { get; set; } = new List<Trendlines>();
        public Font Font { get; set; } = new Font();
        public Marker Marker { get; set; } = new Marker();
        public Tooltip Tooltip { get; set; } = new Tooltip();
    }

    /// <summary>A point of a series.</summary>
    public class Points
    {
        /// <summary>Gets or sets the point's category as the chart shows it ("(Null)" and "(Blanks)" for missing ones).</summary>
        public string X { get; set; }
        /// <summary>
        /// Y and Size are nullable, so a point can leave either unset.
        /// </summary>
        public double? Y { get; set; }
        public double? Size { get; set; }
        public string Text { get; set; }
        public bool? Visible { get; set; }
    }

    /// <summary>
    /// Visibility is a string rather than a bool, while Type and PolynomialOrder are nullable.
    /// </summary>
    public class Trendlines
    {
        public string Name { get; set; }
        public string Visibility { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public TrendlineType? Type { get; set; }
        public string Fill { get; set; }
        public int? PolynomialOrder { get; set; }
        public string DashArray { get; set; }
    }

    /// <summary>
    /// Both indexes are plain ints, so a new entry refers to series 0, point 0 until set.
    /// </summary>
    public class SelectedDataPointIndexes
    {
        public int SeriesIndex { get; set; }
        public int PointIndex { get; set; }
    }

    /// <summary>
    /// Four nullable doubles; all four are unset on a new instance.
    /// </summary>
    public class Margin
    {
        public double? Top { get; set; }
        public double? Bottom { get; set; }
        public double? Left { get; set; }
        public double? Right { get; set; }
    }

    public class CrossHair { }

    /// <summary>
    /// Width and Height are strings rather than numbers, so a value such as "100%" fits as well as
    /// "400".
    /// </summary>
    public class ModelSize
    {
        public string Width { get; set; }
        public string Height { get; set; }
    }

    /// <summary>The title of the chart.</summary>
    public class ChartTitle : Title
    {
    }

    /// <summary>
    /// LayoutBorder, Zooming, CircularFrame, InteriorGradients and CircularColorInfo declare no
    /// members.
    /// </summary>
    public class LayoutBorder { }
    public class Zooming { }
    public class CircularFrame { }
    /// <summary>A scale of a circular gauge: the angle it starts at and the angle it sweeps, in degrees.</summary>
    public class CircularScales
    {
        /// <summary>
        /// Both angles are nullable doubles.
        /// </summary>
        public double? StartAngle { get; set; }
        public double? SweepAngle { get; set; }
    }
    public class InteriorGradients { }
    public class CircularColorInfo { }
}

namespace Syncfusion.Dashboard.JavaScript.DataVisualization
{
    using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;

    /// <summary>The chart's look.</summary>
    public enum ChartTheme { Flatlight, Flatdark }

    /// <summary>The kinds of chart series the designer draws.</summary>
    public enum SeriesType
    {
        /// <summary>
        /// Members that differ only in case, such as Pie and pie or Bubble and bubble, are distinct
        /// values. Line is 0, Spline is 1, and each later member counts on by one.
        /// </summary>
        Line, Spline, StepLine, SteppedLine, StepStackedLine, Area, SplineArea, StepArea, HorizontalArea, RangeArea, Column, ColumnRange, DoubleColumn, Bar, ReverseBar, Rangebar,
        StackingColumn, StackingColumn100, StackingColumnPercent, StackingDoubleColumn, StackedColumn100,
        StackingBar, Stackingbar, StackingBar100, StackingBarPercent, StackingBarPercentStacked, StackingDoubleBar, StackedBar, StackedBar100, StackedBarHundredPercentage, BarStacked, FastStackedBar,
        StackingArea, StackingArea100, StackedArea100, StackingStepArea, StackingLine, StackingLine100, StackingRows, Rows, FullStacked, FullReverseStacked,
        Pie, pie, Doughnut, doughnut, Donut, Funnel, Pyramid, pyramid, Bubble, bubble, Scatter, Polar, Radar,
        Candlestick, Boxandwhisker, BoxAndWhisker, ErrorBar, Histogram, Pareto, Waterfall, StackedWaterfall, Gantt, Network, Sunburst, Treemap, TabularValueArea
    }
    public enum TrendlineType { Linear, Exponential, Logarithmic, Polynomial, Power }
    public enum LegendPosition { Top, Bottom, Left, Right }
    public enum TextPosition { Top, Inside, Outside }
    public enum TextAnchor { Middle, Far }
    /// <summary>
    /// TextAlignment is used for both the horizontal and the vertical text alignment of a data
    /// label.
    /// </summary>
    public enum TextAlignment { Near, Center, Far, Start, Bottom }
    /// <summary>
    /// Used by the range navigator's label style.
    /// </summary>
    public enum HorizontalAlignment { Left, Center, Right }
    public enum LabelIntersectAction { None, Hide, Trim, MultipleRows }
    public enum ChartLabelPosition { Auto, Inside, Outside, Outer }
    public enum ChartShape { None, Circle }
    public enum AxisValueType { Double, Category, DateTime }
    public enum ChartPattern { None, Border }
    public enum ChartMode { Series, Point }
    public enum TickPosition { Above, Below, Cross }
    public enum LabelPosition { Above, Below }
    public enum FlowDirection { Forward, Backward }

    // Builders handed to the caller's action to fill a part of the chart model.
    public class AxisBuilder { private readonly Axis model; public AxisBuilder(Axis model) { this.model = model; } }
    /// <summary>
    /// Each builder keeps the reference it is given in a readonly field and not a copy, so it
    /// refers to the instance passed in, such as a chart's Legend.
    /// </summary>
    public class LegendBuilder { private readonly Legend model; public LegendBuilder(Legend model) { this.model = model; } }
    public class ChartAreaBuilder { private readonly ChartArea model; public ChartAreaBuilder(ChartArea model) { this.model = model; } }
    public class CommonSeriesOptionsBuilder { private readonly CommonSeriesOptions model; public CommonSeriesOptionsBuilder(CommonSeriesOptions model) { this.model = model; } }
    public class CrossHairBuilder { private readonly CrossHair model; public CrossHairBuilder(CrossHair model) { this.model = model; } }
    public class ModelSizeBuilder { private readonly ModelSize model; public ModelSizeBuilder(ModelSize model) { this.model = model; } }
    public class ChartTitleBuilder { private readonly ChartTitle model; public ChartTitleBuilder(ChartTitle model) { this.model = model; } }
    public class LayoutBorderBuilder { private readonly LayoutBorder model; public LayoutBorderBuilder(LayoutBorder model) { this.model = model; } }
    public class ZoomingBuilder { private readonly Zooming model; public ZoomingBuilder(Zooming model) { this.model = model; } }
}

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>The direction of a chart axis.</summary>
    public enum Orientation { Horizontal, Vertical }

    /// <summary>The shape of a gauge's needle or goal pointer.</summary>
    public enum NeedleType { Triangle, Rectangle, Arrow, Trapezoid }
}

namespace Syncfusion.Dashboard.JavaScript.Olap
{
    // Builders handed to the caller's action to fill the gauge's gradients and scales.
    public class OlapInteriorGradientBuilder { private readonly PivotGauge gauge; public OlapInteriorGradientBuilder(PivotGauge gauge) { this.gauge = gauge; } }
    /// <summary>
    /// Both gauge builders hold the PivotGauge itself and not a single part of its model.
    /// </summary>
    public class OlapScalesPropertiesBuilder { private readonly PivotGauge gauge; public OlapScalesPropertiesBuilder(PivotGauge gauge) { this.gauge = gauge; } }
}
