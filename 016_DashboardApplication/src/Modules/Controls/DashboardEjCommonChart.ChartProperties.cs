/*
 * Builds the settings object for a browser-rendered chart from this control's display options and
 * its bound report, then wraps chart markup in an HTML page written to disk. GetChartProperties
 * reads the report found through the control's Tag, the chart type and the theme. It fills axes,
 * legend, labels, selection and handler names in a fixed order, and later steps may overwrite
 * fields set earlier. GenerateControlString takes the markup of the runtime chart subtype, passes
 * it through GetHtmlString with fixed script and stylesheet lists, and returns the saved file's
 * path. InjectPropertyToBrowser pushes a single property change into the running page as a script
 * call.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls.Themes;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Syncfusion.Dashboard.Base.Serialization;
using Range = Syncfusion.Dashboard.JavaScript.DataVisualization.Models.Range;
using TextPosition = Syncfusion.Dashboard.JavaScript.DataVisualization.TextPosition;
using TextAlignment = Syncfusion.Dashboard.JavaScript.DataVisualization.TextAlignment;

namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjCommonChart : DashboardDataControl
    {
        /// <summary>
        /// Opening of every generated page. It holds the markup before the head and the start of
        /// the head, with a charset meta tag and a script defining window.destroyAll. That function
        /// unbinds handlers from elements with the e-js class, destroys their widgets and ignores
        /// any error. The head is left open so GetHtmlString can append script and link tags and
        /// then close it.
        /// </summary>
        private const string BeforeHeadHtml = "<!-- saved from url=(0014)about:internet -->\n<!DOCTYPE html>\n"
                                  + "<html xmlns=\"http://www.w3.org/1999/xhtml\">\n"
                                  + @"<head>
<meta charset=""utf-8""/> 
<script>window.destroyAll = function(){try{ej.widget.destroyAll($('.e-js').off());}catch(e){}}; </script>";


        /// <summary>
        /// Only the first entry is read, and only when GetChartProperties is called with
        /// hasSelection true; its point and series indexes become the preselected data point.
        /// </summary>
        public List<SelectedFilterValue> SelectedFilterInfo { get; set; }

       
        /// <summary>
        /// Switches stacked charts between per-segment and whole-stack labels. It picks a label
        /// offset of -18 or 10, an anchor of Far or Middle for stacking bars, and which pre-render
        /// handler stacking charts get.
        /// </summary>
        public bool ShowSegmentWiseLabel { get; set; }

        /// <summary>
        /// Applied only when ChartType is Pie.
        /// </summary>
        public double PieDoughnutCoefficient { get; set; }

        /// <summary>
        /// Applied only when ChartType is Doughnut, together with a fixed doughnut coefficient of
        /// 0.3.
        /// </summary>
        public double DoughnutSize { get; set; }

     
        /// <summary>
        /// Read only when DataEngine is null, to choose Bar over ChartType. The multi-measure check
        /// inside GetChartProperties counts the report's row elements instead and does not read
        /// this property.
        /// </summary>
        public bool IsMultipleMeasure { get; set; }

        public Boolean? ShowXAxisTitle { get { return (bool)GetValue(ShowXAxisTitleProperty); } set { SetValue(ShowXAxisTitleProperty, value); } }

       
        public Boolean? ShowYAxisTitle { get { return (bool)GetValue(ShowYAxisTitleProperty); } set { SetValue(ShowYAxisTitleProperty, value); } }

       
        /// <summary>
        /// Only Hide, MultipleRows and Trim are mapped to the X-axis setting; any other value
        /// leaves the widget default in place.
        /// </summary>
        public PrimaryXAxisLabelIntersectAction AxisLabelIntersectAction { get; set; }

       
        /// <summary>
        /// Drives data-label visibility for Pie, Doughnut, Funnel and Pyramid.
        /// </summary>
        public bool ShowAdornment { get { return (bool)GetValue(ShowAdornmentProperty); } set { SetValue(ShowAdornmentProperty, value); } }

        /// <summary>
        /// Drives data-label visibility for every chart type other than those four accumulation
        /// types.
        /// </summary>
        public bool ShowAdornmentInfo { get { return (bool)GetValue(ShowAdornmentInfoProperty); } set { SetValue(ShowAdornmentInfoProperty, value); } }

       

       
        /// <summary>
        /// Controls the major grid lines of the primary Y axis, not the X axis.
        /// </summary>
        public bool ShowVerticalLine { get; set; }

        
        /// <summary>
        /// Controls the major grid lines of the primary X axis.
        /// </summary>
        public bool ShowHorizontalLine { get; set; }

      

        /// <summary>
        /// Legend visibility for Pie, Doughnut, Funnel and Pyramid; when true it also applies
        /// LegendPosition, whatever the chart type.
        /// </summary>
        public bool ShowLegendForProportionChart { get { return (bool)GetValue(ShowLegendForProportionChartProperty); } set { SetValue(ShowLegendForProportionChartProperty, value); } }

      
        /// <summary>
        /// Legend visibility for every other chart type; when true it also applies LegendPosition.
        /// </summary>
        public bool ShowLegend { get { return (bool)GetValue(ShowLegendProperty); } set { SetValue(ShowLegendProperty, value); } }

        
        /// <summary>
        /// Converted to the widget's legend position by member name, ignoring case, so each name
        /// used here must also exist there or Enum.Parse throws an ArgumentException.
        /// </summary>
        public LegendDockPosition LegendPosition { get; set; }

        
        /// <summary>
        /// Drives most branches of GetChartProperties, from legend and label visibility to label
        /// placement and client handlers.
        /// </summary>
        public SeriesType ChartType { get { return (SeriesType)GetValue(SeriesTypeProperty); } set { SetValue(SeriesTypeProperty, value); } }

       
        public bool EnableAnimation { get; set; }

       
        /// <summary>
        /// Applied to the X-axis label font only in the light theme.
        /// </summary>
        public string CategoryAxisLabelFontSize { get; set; }

        
        /// <summary>
        /// Applied to the Y-axis label font only in the light theme.
        /// </summary>
        public string PrimaryValueAxisLabelFontSize { get; set; }

       
        /// <summary>
        /// Applied to data labels for every chart type and theme.
        /// </summary>
        public string DataLabelFontSize { get; set; }

        /// <summary>
        /// When Value or Percentage on an accumulation chart with a bound report, legend clicks go
        /// to the accumulation handler.
        /// </summary>
        public DataLabelFormat PieChartLabel { get; set; }

     
        /// <summary>
        /// Converted to a data-label angle; it is ignored for proportion charts.
        /// </summary>
        public AxisLabelRotation ValueLabelRotation { get; set; }

        /// <summary>
        /// Converted to an X-axis label angle through LabelRotation; Clockwise leaves the X-axis
        /// rotation at its default.
        /// </summary>
        public AxisLabelRotation LabelRotationValue { get; set; }

        /// <summary>
        /// Together with IsMultipleMeasure, decides the series type when there is no data engine.
        /// </summary>
        public bool IsBasicChartType { get; set; }

       
        /// <summary>
        /// ShowXAxis and ShowYAxis hide or show the whole axis, not only its title.
        /// </summary>
        public bool ShowXAxis { get; set; }

        
        public bool ShowYAxis { get { return (bool)GetValue(ShowYAxisProperty); } set { SetValue(ShowYAxisProperty, value); } }

        

        /// <summary>
        /// Builds a new ChartProperties on each call. rowElementIndex selects the row element of
        /// the bound report that sets the X-axis value type and label format; an index past the row
        /// elements falls back to a category axis. hasSelection allows the first SelectedFilterInfo
        /// entry to be preselected. Steps run top to bottom and later ones can overwrite earlier
        /// fields, such as PreRender.
        /// </summary>
        protected ChartProperties GetChartProperties(int rowElementIndex, bool hasSelection)
        {
            // Stays null when Tag or CurrentDashboardReport is null; each later use tests it and
            // falls back to defaults.
            RelationalReport bindedReport = null;
            // Despite its name this holds the proportion-chart cast. It is non-null only when the
            // control is a DashboardEjProportionChart; the comparison subtype is tested separately
            // where needed.
            var comparisonChart = this as DashboardEjProportionChart;
            if (Tag != null && CurrentDashboardReport != null)
            {
                bindedReport = CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(Tag,CultureInfo.InvariantCulture));
            }


            // More than one row element counts as multiple measures. For example, two row elements
            // give true, while one row element or no report gives false.
            var isMultipleMeasure = bindedReport != null && bindedReport.RowElements.Count > 1;
            // X-axis column elements. This is null when there is no report; the later branch tests
            // bindedReport before reading its Count.
            var rowElementChartRules = bindedReport?.ColumnElements.FindAll(i => i.AxisType == AxisType.XAxis);


            // Nested initializers such as Legend = { ... } fill objects that the constructor
            // already created. Highlighting is on for multiple measures or a master filter, and
            // selection only for a master filter with one measure. Traced modes: two row elements
            // on a non-proportion chart highlight by Series. A proportion chart highlights and
            // selects by Point. A master filter with calculations selects by Point, otherwise
            // selection is by Series.
            var models = new ChartProperties()
                             {
                                 CanResize = true,
                                 AdaptiveRendering = true,
                                 Legend =
                                     {
                                         Visible = ChartType != SeriesType.Pie && ChartType !=SeriesType.Doughnut && ChartType !=SeriesType.Funnel && ChartType !=SeriesType.Pyramid ? ShowLegend : ShowLegendForProportionChart,

                                     },

                                 PrimaryXAxis = { Range = new Range { Interval = 1 }, Font={FontFamily = ResourceWrapper.ChartDefaultFontFamily },MajorGridLines = { Visible = ShowHorizontalLine }, Visible = ShowXAxis },
                                 PrimaryYAxis = { Font = { FontFamily = ResourceWrapper.ChartDefaultFontFamily }, MajorGridLines = { Visible = ShowVerticalLine }, Visible = ShowYAxis },
                                 CommonSeriesOptions =
                                     {
                                         HighlightSettings =
                                             {
                                                 Enable = isMultipleMeasure || IsMasterFilter,
                                                 Pattern = ChartPattern.Border,
                                                 Opacity = 0.8,
                                                 Border = { Width = 1 },
                                                 Mode = (isMultipleMeasure || (bindedReport != null && bindedReport.Calculations.Count == 0)) && comparisonChart == null? ChartMode.Series : ChartMode.Point
                                             },
                                         SelectionSettings =
                                             {
                                                 Enable = IsMasterFilter && !isMultipleMeasure,
                                                 Pattern = ChartPattern.Border,
                                                 Border = { Width = 1 },
                                                 Opacity = 0.8,
                                                 Mode = (IsMasterFilter && bindedReport != null && bindedReport.Calculations.Count > 0) || comparisonChart != null ? ChartMode.Point : ChartMode.Series
                                             },
                                         Marker =
                                             {
                                                 DataLabel =
                                                     {
                                                         Visible = ChartType != SeriesType.Pie && ChartType != SeriesType.Doughnut && ChartType != SeriesType.Funnel && ChartType != SeriesType.Pyramid ? ShowAdornmentInfo : ShowAdornment,
                                                         Font = { FontFamily = ResourceWrapper.ChartDefaultFontFamily }
                                                     }
                                             },
                                         Tooltip = { Visible = true },
                                         EnableAnimation = EnableAnimation,
                                     },
                                     

                                 
                                 Create = "widgetRenderComplete"
                             };
            
            // Only the first selected entry is marked and further entries are ignored; a null or
            // empty list marks nothing.
            if (SelectedFilterInfo != null && SelectedFilterInfo.Count > 0 && hasSelection)
            {
                models.SelectedDataPointIndexes.Add(new SelectedDataPointIndexes { PointIndex = SelectedFilterInfo[0].PointIndex, SeriesIndex = SelectedFilterInfo[0].SeriesIndex });
            }

            // The outer label position applies to every chart type once ShowAdornment is true, not
            // only to accumulation charts.
            if (ShowAdornment)
            {
                models.CommonSeriesOptions.LabelPosition = ChartLabelPosition.Outer;
            }
            // ToList copies the theme palette into a new list, so changing models.Palette later
            // leaves the theme's own collection untouched.
            models.Palette = (Theme == ControlTheme.Light ? LightTheme.Palette : DarkTheme.Palette).ToList();

            // Assigned only after the legend and handler steps, and GetChartAxisLabelType may
            // change it again through its ref parameter.
            AxisValueType xaxisType;
            // Marker visibility follows ShowMarker only for these six types; other types keep the
            // widget default.
            switch (ChartType)
            {
                case SeriesType.Line:
                case SeriesType.Area:
                case SeriesType.Spline:
                case SeriesType.StepArea:
                case SeriesType.StackingColumn:
                case SeriesType.Column:
                    models.CommonSeriesOptions.Marker.Visible = ShowMarker;
                    break;

            }

            // Pie takes its coefficient from PieDoughnutCoefficient, while Doughnut uses a fixed
            // inner coefficient of 0.3 and takes its size from DoughnutSize.
            if (ChartType == SeriesType.Pie || ChartType == SeriesType.Doughnut)
            {
                if (ChartType == SeriesType.Pie)
                    models.CommonSeriesOptions.PieCoefficient = PieDoughnutCoefficient;
                else
                {
                    models.CommonSeriesOptions.DoughnutCoefficient = 0.3;
                    models.CommonSeriesOptions.DoughnutSize = DoughnutSize;
                }
            }

            // The font size applies to all types. The switch below sets placement per type, and
            // types without a case, such as Pie, keep the default placement.
            models.CommonSeriesOptions.Marker.DataLabel.Font.FontSize = DataLabelFontSize;
            switch (ChartType)
            {
                case SeriesType.Bar:
                    models.CommonSeriesOptions.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Far;
                    models.CommonSeriesOptions.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Near;
                    // Bar labels are pushed 10 units out, while Column and DoubleColumn below use
                    // -18.
                    models.CommonSeriesOptions.Marker.DataLabel.Offset = 10;
                    break;
                case SeriesType.StackingDoubleColumn:
                    models.CommonSeriesOptions.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Far;
                    models.CommonSeriesOptions.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Near;
                    // For example, ShowSegmentWiseLabel true gives an offset of -18 and false
                    // gives 10, with the text kept inside the column.
                    models.CommonSeriesOptions.Marker.DataLabel.Offset = ShowSegmentWiseLabel ? -18 : 10;
                    models.CommonSeriesOptions.Marker.DataLabel.TextPosition = TextPosition.Inside;
                    break;
                case SeriesType.ReverseBar:
                    models.CommonSeriesOptions.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Near;
                    models.CommonSeriesOptions.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Far;
                    break;
                case SeriesType.StackingBar:
                case SeriesType.StackingDoubleBar:
                    // Segment-wise labels anchor at the Far end of each segment; whole-stack
                    // labels stay in the Middle.
                    models.CommonSeriesOptions.Marker.DataLabel.TextAnchor = ShowSegmentWiseLabel ? TextAnchor.Far : TextAnchor.Middle;
                    models.CommonSeriesOptions.Marker.DataLabel.TextPosition = TextPosition.Inside;
                    break;
                case SeriesType.StackingColumn:
                    models.CommonSeriesOptions.Marker.DataLabel.Offset = ShowSegmentWiseLabel ? -18 : 10;
                    models.CommonSeriesOptions.Marker.DataLabel.TextPosition = TextPosition.Inside;
                    models.CommonSeriesOptions.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Far;
                    models.CommonSeriesOptions.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Near;
                    break;
                case SeriesType.DoubleColumn:
                    models.CommonSeriesOptions.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Far;
                    models.CommonSeriesOptions.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Near;
                    models.CommonSeriesOptions.Marker.DataLabel.Offset = -18;
                    break;
                case SeriesType.Column:
                    models.CommonSeriesOptions.Marker.DataLabel.Offset = -18;
                    models.CommonSeriesOptions.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Far;
                    models.CommonSeriesOptions.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Near;
                    break;
                case SeriesType.Line:
                case SeriesType.Spline:
                case SeriesType.Area:
                case SeriesType.StepLine:
                case SeriesType.Scatter:
                case SeriesType.StepArea:
                    models.CommonSeriesOptions.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Far;
                    models.CommonSeriesOptions.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Near;
                    break;
            }
            
            // Both legend flags apply the same parsed position, so either one being true is
            // enough; with both false the widget's default position stays.
            if (ShowLegendForProportionChart)
            {
                models.Legend.Position = (Syncfusion.Dashboard.JavaScript.DataVisualization.LegendPosition)Enum.Parse(typeof(Syncfusion.Dashboard.JavaScript.DataVisualization.LegendPosition), LegendPosition.ToString(), true);
            }
            if (ShowLegend)
            {
                models.Legend.Position = (Syncfusion.Dashboard.JavaScript.DataVisualization.LegendPosition)Enum.Parse(typeof(Syncfusion.Dashboard.JavaScript.DataVisualization.LegendPosition), LegendPosition.ToString(), true);
            }
            models.Legend.Shape = ChartShape.Circle;
            // The series type is set here only when there is no data engine. For example,
            // IsBasicChartType false and IsMultipleMeasure true give Bar whatever ChartType is.
            if (DataEngine == null)
            {
                models.CommonSeriesOptions.Type = !IsBasicChartType && IsMultipleMeasure ? SeriesType.Bar : ChartType;

            }
            // Client handlers are attached only when a bound report has at least one X-axis column
            // element.
            if (bindedReport != null && rowElementChartRules.Count > 0)
            {
                if (comparisonChart == null)
                {
                    // Non-proportion charts get the legend item handler. Axis label rendering is
                    // added for all types except DoubleColumn, StackingDoubleBar and Column.
                    models.LegendItemRendering = "LegendItemRendering";
                    if (ChartType != SeriesType.DoubleColumn && ChartType != SeriesType.StackingDoubleBar && ChartType != SeriesType.Column)
                    {
                        models.AxesLabelRendering = "ChartAxisRenderer";
                    }
                }


                // Proportion charts, and comparison charts whose report has calculations, use the
                // proportion-chart clear handler; all other charts use the general one.
                models.SeriesRegionClick = comparisonChart == null && !(this is DashboardEjComparisonChart && bindedReport.Calculations.Count > 0) ? "clearPreviousSelection" : "clearPreviousSelectionForProportionChart";
                if (PieChartLabel == DataLabelFormat.Value || PieChartLabel == DataLabelFormat.Percentage)
                {

                    // Accumulation charts route legend clicks to their own handler only when
                    // PieChartLabel is Value or Percentage.
                    if (ChartType == SeriesType.Pie || ChartType == SeriesType.Doughnut || ChartType == SeriesType.Funnel || ChartType == SeriesType.Pyramid)
                    {
                        models.LegendItemClick = "chartLegendClickForAccumulation";
                    }
                }

                // StackingDoubleBar is not in this list, so it gets the general pre-render handler
                // from the next check.
                if (ChartType == SeriesType.StackingBar || ChartType == SeriesType.StackingDoubleColumn || ChartType == SeriesType.StackingColumn)
                {

                    models.ToolTipInitialize = "tool";
                    if (!ShowSegmentWiseLabel)
                        models.PreRender = "StackPreRender";
                    else
                        models.PreRender = "PreRenderForExceptStackingAndAccumulation";
                    // Stacking types never match the accumulation check above, so this does not
                    // overwrite the accumulation legend handler.
                    models.LegendItemClick = "chartLegendClick";
                }
                // Accumulation types get no PreRender at all, and stacking types keep what the
                // previous block chose.
                if (ChartType != SeriesType.Pie && ChartType != SeriesType.Doughnut && ChartType != SeriesType.Pyramid && ChartType != SeriesType.Funnel && ChartType != SeriesType.StackingBar && ChartType != SeriesType.StackingDoubleColumn && ChartType != SeriesType.StackingColumn)
                {
                    models.PreRender = "PreRenderForExceptStackingAndAccumulation";
                }
            }
            // This step does not depend on the report. StackingBar needs segment-wise labels for
            // this handler, while StackingDoubleBar always gets it.
            if (ChartType == SeriesType.StackingBar && ShowSegmentWiseLabel)
                models.DisplayTextRendering = "StackingBarDispalyPosition";
            else if (ChartType == SeriesType.StackingDoubleBar)
            {
                models.DisplayTextRendering = "StackingBarDispalyPosition";
            }
            // An out-of-range index or no report gives a Category axis and a null schema, which
            // makes the label format {value}. For example, a row element with CustomColumnType
            // Integer yields Category, and GetChartAxisLabelType then returns {value} and leaves
            // the type as it is.
            xaxisType = bindedReport != null && bindedReport.RowElements.Count > rowElementIndex ? GetChartAxisType(bindedReport.RowElements[rowElementIndex]) : AxisValueType.Category;
            models.PrimaryXAxis.LabelFormat = GetChartAxisLabelType(bindedReport != null && bindedReport.RowElements.Count > rowElementIndex ? bindedReport.RowElements[rowElementIndex] : null, ref xaxisType);
            models.PrimaryXAxis.ValueType = xaxisType;
            models.PrimaryYAxis.ValueType = AxisValueType.Double;
            // ShowXAxisTitle and ShowYAxisTitle are nullable in type but read their dependency
            // properties, which default to true, so .Value always holds a value here.
            models.PrimaryXAxis.Title.Visible = ShowXAxisTitle.Value;
            models.PrimaryYAxis.Title.Visible = ShowYAxisTitle.Value;
            models.PrimaryXAxis.Title.EnableTrim = true;
            models.PrimaryXAxis.Title.Font.FontFamily =ResourceWrapper.ChartDefaultFontFamily;
            models.PrimaryYAxis.Title.Font.FontFamily = ResourceWrapper.ChartDefaultFontFamily;
            models.PrimaryYAxis.Title.EnableTrim = true;
            models.Legend.Font.FontFamily = ResourceWrapper.ChartDefaultFontFamily;
            switch (AxisLabelIntersectAction)
            {
                case PrimaryXAxisLabelIntersectAction.Hide:
                    models.PrimaryXAxis.LabelIntersectAction = LabelIntersectAction.Hide;
                    break;
                case PrimaryXAxisLabelIntersectAction.MultipleRows:
                    models.PrimaryXAxis.LabelIntersectAction = LabelIntersectAction.MultipleRows;
                    break;
                case PrimaryXAxisLabelIntersectAction.Trim:
                    models.PrimaryXAxis.LabelIntersectAction = LabelIntersectAction.Trim;
                    break;
            }
            // The data-label angle is set only for non-proportion charts. The mapping matches
            // LabelRotation, with 90 for any unlisted value.
            if (comparisonChart == null)
            {
                switch (ValueLabelRotation)
                {
                    case AxisLabelRotation.Clockwise:
                        models.CommonSeriesOptions.Marker.DataLabel.Angle = 0;
                        break;

                    case AxisLabelRotation.AntiClockwise:
                        models.CommonSeriesOptions.Marker.DataLabel.Angle = -90;
                        break;

                    case AxisLabelRotation.Anticlockwise45:
                        models.CommonSeriesOptions.Marker.DataLabel.Angle = -45;
                        break;

                    case AxisLabelRotation.Clockwise45:
                        models.CommonSeriesOptions.Marker.DataLabel.Angle = 45;
                        break;
                    default:
                        models.CommonSeriesOptions.Marker.DataLabel.Angle = 90;
                        break;
                }
            }
           


            // Rotation values go through LabelRotation; for example, Anticlockwise45 gives -45
            // degrees on the X-axis labels and any unlisted value gives 90.
            switch (LabelRotationValue)
            {
                case AxisLabelRotation.Clockwise:
                    models.PrimaryYAxis.ValueType = AxisValueType.Double;
                    break;

                case AxisLabelRotation.AntiClockwise:
                    models.PrimaryXAxis.LabelRotation = LabelRotation(AxisLabelRotation.AntiClockwise);
                    break;

                case AxisLabelRotation.Anticlockwise45:
                    models.PrimaryXAxis.LabelRotation = LabelRotation(AxisLabelRotation.Anticlockwise45);
                    break;

                case AxisLabelRotation.Clockwise45:
                    models.PrimaryXAxis.LabelRotation = LabelRotation(AxisLabelRotation.Clockwise45);
                    break;
                default:
                    models.PrimaryXAxis.LabelRotation = LabelRotation(AxisLabelRotation.Clockwise);
                    break;
            }

            // Only the light branch assigns font sizes: the category and value axis sizes plus
            // fixed title and legend sizes. The dark branch sets colours only, so sizes keep their
            // defaults there.
            if (Theme == ControlTheme.Light)
            {
                models.PrimaryXAxis.AxisLine.Color = "#bdbdbd";
                models.PrimaryYAxis.AxisLine.Color = "#bdbdbd";
                models.PrimaryXAxis.Font.FontSize = CategoryAxisLabelFontSize;
                models.PrimaryYAxis.Font.FontSize = PrimaryValueAxisLabelFontSize;
                models.PrimaryYAxis.Title.Font.FontSize = "10";
                models.PrimaryXAxis.Title.Font.FontSize = "10";
                models.Legend.Font.FontSize = "12";
                models.Legend.Font.Color = "#636363";
                models.PrimaryXAxis.Font.Color = "#636363";
                models.PrimaryXAxis.MajorGridLines.Color = "#dfdfdf";
                models.PrimaryXAxis.Title.Font.Color = "#636363";
                models.PrimaryYAxis.Font.Color = "#636363";
                models.PrimaryYAxis.MajorGridLines.Color = "#dfdfdf";
                models.PrimaryYAxis.Title.Font.Color = "#636363";

            }
             else
            {
                models.Legend.Font.Color = "#C1C1C1";
                models.PrimaryXAxis.Font.Color = "#C1C1C1";
                models.PrimaryXAxis.MajorGridLines.Color = "#606060";
                models.PrimaryXAxis.Title.Font.Color = "#C1C1C1";
                models.PrimaryYAxis.Font.Color = "#C1C1C1";
                models.PrimaryYAxis.MajorGridLines.Color = "#606060";
                models.PrimaryYAxis.Title.Font.Color = "#C1C1C1";

               
            }

            return models;
        }

        /// <summary>
        /// Maps the rotation enum to degrees: Clockwise 0, AntiClockwise -90, Anticlockwise45 -45,
        /// Clockwise45 45, and any other member 90.
        /// </summary>
        private static int? LabelRotation(AxisLabelRotation angle)
        {
            switch (angle)
            {
                case AxisLabelRotation.Clockwise:
                    return 0;
                case AxisLabelRotation.AntiClockwise:
                    return -90;

                case AxisLabelRotation.Anticlockwise45:
                    return -45;

                case AxisLabelRotation.Clockwise45:
                    return 45;
                default:
                    return 90;
            }
        }

        /// <summary>
        /// To get the ChartAxisLabelType
        /// </summary>
        private static string GetChartAxisLabelType(SchemaInfo info, ref AxisValueType type)
        {
            // Only a DateTime axis with schema info gets a date pattern; everything else,
            // including a null info, returns the plain {value} template and leaves the type
            // unchanged.
            if (type == AxisValueType.DateTime && info != null)
            {
                switch (info.DateTimeFormat)
                {
                    case DateTimeFormat.YYYYMM:
                        return "MMM yyyy";
                    case DateTimeFormat.YYYYDDD:
                    case DateTimeFormat.YYYYDDD_S:
                    case DateTimeFormat.YYYYQn:
                    case DateTimeFormat.YYYY_Qn:
                    case DateTimeFormat.YYYY_n:
                    case DateTimeFormat.YYYYwww:
                    case DateTimeFormat.YYYY_www:
                    case DateTimeFormat.YYYYwww_S:
                        // These formats are plotted as numbers, so the caller's axis type is
                        // switched to Double through the ref parameter.
                        type = AxisValueType.Double;
                        return "{value}";
                    case DateTimeFormat.Qn_YYYY:
                    case DateTimeFormat.n_YYYY:
                    case DateTimeFormat.www_YYYY:
                    case DateTimeFormat.DDD_YYYY:
                        // These formats are plotted as categories instead of dates, again by
                        // changing the caller's type.
                        type = AxisValueType.Category;
                        return "{value}";
                    case DateTimeFormat.Qn_S_YYYY:
                        return "MM/dd/yyyy";
                    // Any format not listed falls back to a day-month-year pattern.
                    default:
                        return "dd/MM/yyyy";
                }
            }
            return "{value}";
        }
        /// <summary>
        /// To set the ChartAxisType
        /// </summary>
        private static AxisValueType GetChartAxisType(SchemaInfo info)
        {
            // Integer and Long columns become discrete categories, and every other column type
            // gives a numeric Double axis. info must not be null; the caller checks the index
            // before calling.
            if (info.CustomColumnType == FieldType.Integer || info.CustomColumnType == FieldType.Long)
                return AxisValueType.Category;
            return AxisValueType.Double;
        }

        /// <summary>
        /// Chooses the markup by runtime subtype in the order proportion, comparison, basic; if
        /// none matches, the page has a head but an empty body. The page is written under the
        /// roaming HTML folder for this application instance, named after the control, and its path
        /// is returned.
        /// </summary>
        public override string GenerateControlString()
        {
            // Scripts are emitted in this list order, so moving an entry changes the load order in
            // the page.
            var scriptFiles = new List<string> {  "jquery-1.11.3.min.js", "jquery.globalize.min.js", "ej.dashboardViewer.web.all.min.js",  "common.js", "charthelper.js", "chartdrilldown.js", "globalize.cultures.min.js", "scrollEvents.js", "ej.cultures.all.min.js"};
            // The key is the stylesheet file and the value its folder prefix; for example,
            // chromium.css becomes the href themes/chromium.css.
            var cssFiles = new Dictionary<string, string> { {"ej.dashboardViewer.all.min.css", @"themes/default-theme/" }, { "chromium.css", @"themes/" } };

            string bodyString = string.Empty;
            var proportionChart = this as DashboardEjProportionChart;
            var comparisonChart = this as DashboardEjComparisonChart;
            var chart = this as DashboardEjChart;
            if (proportionChart != null)
            {
                bodyString = GetHtmlString(proportionChart.GetProportionChart(), scriptFiles, cssFiles).ToString();
            }
            else if (comparisonChart != null)
            {
                bodyString = GetHtmlString(comparisonChart.GetComparisonChart(), scriptFiles, cssFiles).ToString();
            }
            else if (chart != null)
            {
                bodyString = GetHtmlString(chart.GetBasicChart(), scriptFiles, cssFiles).ToString();
            }
            // This needs Application.Current.MainWindow to be a MainWindow, or the cast throws.
            // Pages go into a separate folder per InstanceGuid.
            var htmlPath = FileAndDirectoryConstants.RoamingHtmlFolder + "App_" + ((MainWindow)Application.Current.MainWindow).InstanceGuid + @"\Html\" + Name + ".html";
            // WriteAllText overwrites an earlier page with the same Name and throws if the Html
            // folder does not exist.
            File.WriteAllText(htmlPath, bodyString);
            return htmlPath;
        }
        /// <summary>
        /// Assembles the page: the fixed opening, one script tag per file under scripts/, one link
        /// tag per stylesheet, then the closing head tag. bodyString is appended as given, so it
        /// must carry its own body element, and the result ends with &lt;/html&gt;.
        /// </summary>
        private static StringBuilder GetHtmlString(string bodyString, IEnumerable<string> jsFiles, Dictionary<string, string> cssFiles)
        {
            var fullHtml = new StringBuilder();
            fullHtml.Append(BeforeHeadHtml);
            foreach (string item in jsFiles)
            {
                fullHtml.Append("<script src=\"scripts/" + item + "\" type=\"text/javascript\"></script>");
            }
            foreach (KeyValuePair<string, string> item in cssFiles)
            {
                fullHtml.Append("<link href=\"" + item.Value + item.Key + "\" rel=\"stylesheet\"></link>");
            }
            fullHtml.Append("</head>\n");
            fullHtml.Append(bodyString);
            fullHtml.Append("</html>");
            return fullHtml;
        }
        /// <summary>
        /// The rule against catching Exception is suppressed because the method catches every error
        /// from building or running the script.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void InjectPropertyToBrowser(string property, string value)
        {
            try
            {
                // Nothing happens when no browser is attached.
                if (WebBrowser != null)
                {
                    // Only the exact strings true and false are passed unquoted, so the script
                    // receives a boolean; any other value, such as True, takes the string path.
                    if (value == "true" || value == "false")
                    {
                        WebBrowser.ExecuteScriptAsync("PropertyInjector('" + property + "'," + value + ");");
                    }
                    else
                    {
                        // Backslashes are escaped first so that the later escapes are not doubled,
                        // and null becomes an empty string. Example: it's becomes it\'s inside
                        // single quotes.
                        var escapedValue = (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
                        WebBrowser.ExecuteScriptAsync("PropertyInjector('" + property + "','" + escapedValue + "');");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and then shown in an alert instead of being rethrown, so the
                // caller carries on.
                ExceptionLog.WriteExceptionLog(ex);
                AlertBox.Show(ex, MessageBoxImage.Error);
            }

        }
    }
}
