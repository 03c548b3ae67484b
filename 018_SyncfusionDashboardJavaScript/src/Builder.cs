/*
 * Fluent helpers that write pivot chart settings into model objects the caller hands in. Label
 * formatting goes onto a LabelFormat, service method names onto PivotChartServiceMethods, and
 * client-side event strings onto PivotChartProperties. Each builder keeps a reference to the
 * object it was given. Every method assigns one property on that object and returns the same
 * builder, so calls can be chained in any order. There is no build step: each change is visible
 * through the caller's object as soon as the call returns, and a later call to the same method
 * overwrites the earlier value.
 */
namespace Syncfusion.Dashboard.JavaScript
{
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Web;
    using Syncfusion.Dashboard.JavaScript.Models;


    #region  PivotChart

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LabelFormatsBuilder
    {
        LabelFormat labelFormatSettings = new LabelFormat();

        /// <summary>
        /// The given LabelFormat replaces the field's initial instance, so every method below edits
        /// the caller's object rather than a private copy. Passing null makes the first chained
        /// call throw NullReferenceException.
        /// </summary>
        public LabelFormatsBuilder(LabelFormat labelFormatSettings)
        {
            this.labelFormatSettings = labelFormatSettings;
        }

        /// <summary>
        /// Each method follows one pattern: assign one property, then return this. For example, new
        /// LabelFormatsBuilder(fmt).DecimalPlaces(2).PrefixText("$") leaves fmt.DecimalPlaces at 2
        /// and fmt.PrefixText at "$", and leaves the other settings as they were.
        /// </summary>
        public LabelFormatsBuilder NumberFormats(NumberFormat numberFormat)
        {
            this.labelFormatSettings.NumberFormat = numberFormat;
            return this;
        }

        /// <summary>
        /// The value is stored without a range check, so zero or a negative count passes straight
        /// through. If this is never called, LabelFormat keeps its own starting value of 4.
        /// </summary>
        public LabelFormatsBuilder DecimalPlaces(int decimalPlaces)
        {
            this.labelFormatSettings.DecimalPlaces = decimalPlaces;
            return this;
        }

        /// <summary>
        /// The text is stored exactly as given, null included; no trimming or escaping happens
        /// here.
        /// </summary>
        public LabelFormatsBuilder PrefixText(string prefixText)
        {
            this.labelFormatSettings.PrefixText = prefixText;
            return this;
        }

        public LabelFormatsBuilder SuffixText(string suffixText)
        {
            this.labelFormatSettings.SuffixText = suffixText;
            return this;
        }
    }

    #endregion PivotChart

    #region Service Method Model

    /// <summary>
    /// Sets the string members of a caller-supplied PivotChartServiceMethods object, one member per
    /// method.
    /// </summary>
    public class PivotChartServiceMethodsBuilder
    {
        PivotChartServiceMethods serviceMethodSettings = new PivotChartServiceMethods();

        /// <summary>
        /// As with the label builder, the argument becomes the object that is modified, so the
        /// caller sees every change. A null argument fails on the first method call.
        /// </summary>
        public PivotChartServiceMethodsBuilder(PivotChartServiceMethods serviceMethodSettings)
        {
            this.serviceMethodSettings = serviceMethodSettings;
        }

        /// <summary>
        /// Stores the string unchanged and does not check it against anything. Calling this twice
        /// keeps only the second value.
        /// </summary>
        public PivotChartServiceMethodsBuilder Initialize(string initialize)
        {
            serviceMethodSettings.Initialize = initialize;
            return this;
        }

        public PivotChartServiceMethodsBuilder Drilldown(string drilldown)
        {
            serviceMethodSettings.Drilldown = drilldown;
            return this;
        }

        /// <summary>
        /// Assigns the ExportPivotChart member in the same way as Initialize and Drilldown,
        /// independently of them.
        /// </summary>
        public PivotChartServiceMethodsBuilder ExportPivotChart(string exportPivotChart)
        {
            serviceMethodSettings.ExportPivotChart = exportPivotChart;
            return this;
        }
    }

    #endregion Service Method Model

    #region Events Model

    /// <summary>
    /// Writes event strings straight onto the chart's PivotChartProperties, so the events sit on
    /// the same object that carries the chart's other properties.
    /// </summary>
    public class PivotChartClientSideEventsBuilder
    {
        /// <summary>
        /// Unlike the two builders above, this field has no initializer. The constructor argument
        /// is the only instance this builder ever writes to.
        /// </summary>
        PivotChartProperties pivotChartModel;

        public PivotChartClientSideEventsBuilder(PivotChartProperties pivotChartProp)
        {
            pivotChartModel = pivotChartProp;
        }

        /// <summary>
        /// Every event method here stores its string on the PivotChartProperties member of the same
        /// name and returns this. The string is not validated, and a repeated call for the same
        /// event replaces the earlier string.
        /// </summary>
        public PivotChartClientSideEventsBuilder Load(string load)
        {
            pivotChartModel.Load = load;
            return this;
        }

        public PivotChartClientSideEventsBuilder BeforeServiceInvoke(string beforeServiceInvoke)
        {
            pivotChartModel.BeforeServiceInvoke = beforeServiceInvoke;
            return this;
        }

        public PivotChartClientSideEventsBuilder AfterServiceInvoke(string afterServiceInvoke)
        {
            pivotChartModel.AfterServiceInvoke = afterServiceInvoke;
            return this;
        }

        public PivotChartClientSideEventsBuilder DrillSuccess(string drillSuccess)
        {
            pivotChartModel.DrillSuccess = drillSuccess;
            return this;
        }

        public PivotChartClientSideEventsBuilder RenderComplete(string renderComplete)
        {
            pivotChartModel.RenderComplete = renderComplete;
            return this;
        }

        public PivotChartClientSideEventsBuilder RenderFailure(string renderFailure)
        {
            pivotChartModel.RenderFailure = renderFailure;
            return this;
        }

        public PivotChartClientSideEventsBuilder RenderSuccess(string renderSuccess)
        {
            pivotChartModel.RenderSuccess = renderSuccess;
            return this;
        }

        public PivotChartClientSideEventsBuilder BeforeExport(string beforeExport)
        {
            pivotChartModel.BeforeExport = beforeExport;
            return this;
        }

        public PivotChartClientSideEventsBuilder AxesLabelRendering(string axesLabelRendering)
        {
            pivotChartModel.AxesLabelRendering = axesLabelRendering;
            return this;
        }

        public PivotChartClientSideEventsBuilder AxesRangeCalculate(string axesRangeCalculate)
        {
            pivotChartModel.AxesRangeCalculate = axesRangeCalculate;
            return this;
        }

        public PivotChartClientSideEventsBuilder AxesTitleRendering(string axesTitleRendering)
        {
            pivotChartModel.AxesTitleRendering = axesTitleRendering;
            return this;
        }

        public PivotChartClientSideEventsBuilder ChartAreaBoundsCalculate(string chartAreaBoundsCalculate)
        {
            pivotChartModel.ChartAreaBoundsCalculate = chartAreaBoundsCalculate;
            return this;
        }

        public PivotChartClientSideEventsBuilder LegendItemRendering(string legendItemRendering)
        {
            pivotChartModel.LegendItemRendering = legendItemRendering;
            return this;
        }

        /// <summary>
        /// The method and the model property share the spelling LengendBoundsCalculate, so callers
        /// must use that name as written.
        /// </summary>
        public PivotChartClientSideEventsBuilder LengendBoundsCalculate(string lengendBoundsCalculate)
        {
            pivotChartModel.LengendBoundsCalculate = lengendBoundsCalculate;
            return this;
        }

        public PivotChartClientSideEventsBuilder PreRender(string preRender)
        {
            pivotChartModel.PreRender = preRender;
            return this;
        }

        public PivotChartClientSideEventsBuilder SeriesRendering(string seriesRendering)
        {
            pivotChartModel.SeriesRendering = seriesRendering;
            return this;
        }

        public PivotChartClientSideEventsBuilder SymbolRendering(string symbolRendering)
        {
            pivotChartModel.SymbolRendering = symbolRendering;
            return this;
        }

        public PivotChartClientSideEventsBuilder TitleRendering(string titleRendering)
        {
            pivotChartModel.TitleRendering = titleRendering;
            return this;
        }

        public PivotChartClientSideEventsBuilder AxesLabelsInitialize(string axesLabelsInitialize)
        {
            pivotChartModel.AxesLabelsInitialize = axesLabelsInitialize;
            return this;
        }

        public PivotChartClientSideEventsBuilder PointRegionClick(string pointRegionClick)
        {
            pivotChartModel.PointRegionClick = pointRegionClick;
            return this;
        }

        public PivotChartClientSideEventsBuilder PointRegionMouseMove(string pointRegionMouseMove)
        {
            pivotChartModel.PointRegionMouseMove = pointRegionMouseMove;
            return this;
        }

        public PivotChartClientSideEventsBuilder LegendItemClick(string legendItemClick)
        {
            pivotChartModel.LegendItemClick = legendItemClick;
            return this;
        }

        public PivotChartClientSideEventsBuilder LegendItemMouseMove(string legendItemMouseMove)
        {
            pivotChartModel.LegendItemMouseMove = legendItemMouseMove;
            return this;
        }

        public PivotChartClientSideEventsBuilder DisplayTextRendering(string displayTextRendering)
        {
            pivotChartModel.DisplayTextRendering = displayTextRendering;
            return this;
        }

        public PivotChartClientSideEventsBuilder ToolTipInitialize(string toolTipInitialize)
        {
            pivotChartModel.ToolTipInitialize = toolTipInitialize;
            return this;
        }

        public PivotChartClientSideEventsBuilder TrackAxisToolTip(string trackAxisToolTip)
        {
            pivotChartModel.TrackAxisToolTip = trackAxisToolTip;
            return this;
        }

        public PivotChartClientSideEventsBuilder TrackToolTip(string trackToolTip)
        {
            pivotChartModel.TrackToolTip = trackToolTip;
            return this;
        }

        public PivotChartClientSideEventsBuilder AnimationComplete(string animationComplete)
        {
            pivotChartModel.AnimationComplete = animationComplete;
            return this;
        }
        /// <summary>
        /// Create and Destroy write to the same PivotChartProperties object as the rendering and
        /// interaction events above, following the same assign-and-return pattern.
        /// </summary>
        public PivotChartClientSideEventsBuilder Create(string create)
        {
            pivotChartModel.Create = create;
            return this;
        }

        public PivotChartClientSideEventsBuilder Destroy(string destroy)
        {
            pivotChartModel.Destroy = destroy;
            return this;
        }
    }

    #endregion Events Model

}
