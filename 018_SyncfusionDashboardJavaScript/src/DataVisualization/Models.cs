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
        public Axis PrimaryXAxis { get; set; }
        public Axis PrimaryYAxis { get; set; }
        public Legend Legend { get; set; }
        public ChartArea ChartArea { get; set; }
        public CommonSeriesOptions CommonSeriesOptions { get; set; }
        public CrossHair CrossHair { get; set; }
        public ModelSize Size { get; set; }
        public ChartTitle Title { get; set; }
        public LayoutBorder Border { get; set; }
        public Zooming Zooming { get; set; }

        [DefaultValue(null)]
        public string Background { get; set; }

        [DefaultValue(0d)]
        public double ElementSpacing { get; set; }

        [DefaultValue(false)]
        public bool InitSeriesRender { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [DefaultValue(ChartTheme.Flatlight)]
        public ChartTheme Theme { get; set; }

        // The names of the client handlers of the chart's events.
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
        public List<CircularScales> Scales { get; set; } = new List<CircularScales>();
        public List<InteriorGradients> InteriorGradient { get; set; } = new List<InteriorGradients>();
        public CircularFrame Frame { get; set; }

        [DefaultValue(null)]
        public string BackgroundColor { get; set; }

        [DefaultValue(false)]
        public bool ReadOnly { get; set; }

        [DefaultValue(false)]
        public bool IsRadialGradient { get; set; }

        [DefaultValue(0d)]
        public double Width { get; set; }

        [DefaultValue(0d)]
        public double Height { get; set; }

        [DefaultValue(0d)]
        public double Radius { get; set; }

        [DefaultValue(0)]
        public int AnimationSpeed { get; set; }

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

    /// <summary>The gauge's look.</summary>
    public enum Themes { Flatlight, Flatdark }

    public class Axis
    {
        [DefaultValue(null)]
        public string Orientation { get; set; }
    }

    public class Legend { }
    public class ChartArea { }
    public class CommonSeriesOptions { }
    public class CrossHair { }
    public class ModelSize { }
    public class ChartTitle { }
    public class LayoutBorder { }
    public class Zooming { }
    public class CircularFrame { }
    public class CircularScales { }
    public class InteriorGradients { }
    public class CircularColorInfo { }
}

namespace Syncfusion.Dashboard.JavaScript.DataVisualization
{
    using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;

    /// <summary>The chart's look.</summary>
    public enum ChartTheme { Flatlight, Flatdark }

    // Builders handed to the caller's action to fill a part of the chart model.
    public class AxisBuilder { private readonly Axis model; public AxisBuilder(Axis model) { this.model = model; } }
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
}

namespace Syncfusion.Dashboard.JavaScript.Olap
{
    // Builders handed to the caller's action to fill the gauge's gradients and scales.
    public class OlapInteriorGradientBuilder { private readonly PivotGauge gauge; public OlapInteriorGradientBuilder(PivotGauge gauge) { this.gauge = gauge; } }
    public class OlapScalesPropertiesBuilder { private readonly PivotGauge gauge; public OlapScalesPropertiesBuilder(PivotGauge gauge) { this.gauge = gauge; } }
}
