using System;
using System.Web;
using Syncfusion.Dashboard.JavaScript;
using System.Web.Script.Serialization;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// PivotChartPropertiesBuilder is a class used to sets the properties of the PivotChart. 
    /// </summary>
    public class PivotChartPropertiesBuilder:
        IPropertiesBuilder,
        IHtmlString
    {
        /// <summary>
        /// Holds the chart that every setter below writes into. Render and ToHtmlString also read
        /// from this same instance.
        /// </summary>
        public PivotChart pivotChart;

        /// <summary>
        /// Wraps a chart by building a new PivotChart from the given chart's ID and
        /// PivotChartModel. All later settings go to the model reachable from that new instance.
        /// </summary>
        public PivotChartPropertiesBuilder(PivotChart pivotChart)
        {
            // Only the ID and the model are carried over from the argument. No other state of the
            // passed chart reaches this builder.
            this.pivotChart = new PivotChart(pivotChart.ID, pivotChart.PivotChartModel);
        }

        /// <summary>
        /// Sets no chart. Any setter that reaches through pivotChart needs a chart to be assigned
        /// first.
        /// </summary>
        public PivotChartPropertiesBuilder()
            : base()
        {
        }

        /// <summary>
        ///  Sets the XMLA URL to the connection string property. 
        /// </summary>
        /// <param name="url">Specify the string value</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Url(string url)
        {
            // Stored as given. No check is made for null, empty or well-formed values.
            this.pivotChart.PivotChartModel.Url = url;
            return this;
        }

        /// <summary>
        ///  Specifies whether the size of the PivotChart needs to be rescaled automatically or not. 
        /// </summary>
        /// <param name="isResponsive">Specify the Boolean value</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder IsResponsive(bool isResponsive)
        {
            this.pivotChart.PivotChartModel.IsResponsive = isResponsive;
            return this;
        }

        /// <summary>
        /// Specifies if chart needs to be rendered in 3 dimensional appearance.
        /// </summary>
        /// <param name="enable3D">Specify the Boolean value</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Enable3D(bool enable3D)
        {
            this.pivotChart.PivotChartModel.Enable3D = enable3D;
            return this;
        }

        /// <summary>
        /// Specifies if context menu needs to be enabled in the PivotChart. 
        /// </summary>
        /// <param name="enableContextMenu">Specify the Boolean value</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder EnableContextMenu(bool enableContextMenu)
        {
            this.pivotChart.PivotChartModel.EnableContextMenu = enableContextMenu;
            return this;
        }

        /// <summary>
        /// Specifies the rotation value at which the PivotChart should get rendered. 
        /// </summary>
        /// <param name="rotation">Specify the Integer value</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Rotation(int rotation)
        {
            // The integer goes to the model unchanged. No range or unit is enforced here.
            this.pivotChart.PivotChartModel.Rotation = rotation;
            return this;
        }

        /// <summary>
        /// Specifies the settings of the default header like header font, color and header visible or not which are in PivotChart.  
        /// </summary>
        /// <param name="title">title</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Title(DataVisualization.Models.ChartTitle title)
        {
            // Shares the Title property with the action-based overload. Whichever Title call runs
            // last decides the title.
            this.pivotChart.PivotChartModel.Title = title;
            return this;
        }

        /// <summary>
        /// Specifies the localization of the PivotChart.  
        /// </summary>
        /// <param name="localization">Specify the string value</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Locale(string localization)
        {
            // The locale string is passed through without validation.
            this.pivotChart.PivotChartModel.Locale = localization;
            return this;
        }

        /// <summary>
        /// Specifies the analysis mode of the PivotChart to be operate between the XMLA and PIVOT view. 
        /// </summary>
        /// <param name="analysisMode">PivotAnalysisMode</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder AnalysisMode(PivotAnalysisMode analysisMode)
        {
            this.pivotChart.PivotChartModel.AnalysisMode = analysisMode;
            return this;
        }

        /// <summary>
        /// Specifies the rendering mode of the PivotChart to client side or server side. 
        /// </summary>
        /// <param name="operationalMode">PivotOperationalMode</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder OperationalMode(PivotOperationalMode operationalMode)
        {
            this.pivotChart.PivotChartModel.OperationalMode = operationalMode;
            return this;
        }

        /// <summary>
        /// Sets the settings of the legends of the PivotChart. 
        /// </summary>
        /// <param name="legend">legend</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Legend(Action<DataVisualization.LegendBuilder> legend)
        {
            // A fresh Legend replaces any earlier one before the action runs. Calling Legend twice
            // therefore discards the first call's settings.
            DataVisualization.Models.Legend legendBuilder = new DataVisualization.Models.Legend();
            this.pivotChart.PivotChartModel.Legend = legendBuilder;
            DataVisualization.LegendBuilder legendObject = new DataVisualization.LegendBuilder(legendBuilder);

            // With a null action the chart still gets a new, default legend, because the
            // assignment above has already run.
            if (legend != null)
            {
                legend(legendObject);
            }
            return this;
        }

        /// <summary>
        /// Sets the settings of the primary x-axis.
        /// X-axis represents horizontal axis of the chart area. 
        /// </summary>
        /// <param name="axisValue">axisValue</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder PrimaryXAxis(Action<DataVisualization.AxisBuilder> axisValue)
        {
            // Each call starts from a new Axis. Settings from an earlier PrimaryXAxis call are
            // lost.
            DataVisualization.Models.Axis primaryXaxis = new DataVisualization.Models.Axis();
            this.pivotChart.PivotChartModel.PrimaryXAxis = primaryXaxis;
            // Orientation is set before the caller's action runs. The action can still override
            // it, and its value is the one kept.
            primaryXaxis.Orientation = Orientation.Horizontal.ToString();

            DataVisualization.AxisBuilder axisBuilder = new DataVisualization.AxisBuilder(primaryXaxis);
            if (axisValue != null)
            {
                axisValue(axisBuilder);
            }
            return this;
        }

        /// <summary>
        /// Sets the settings of the primary y-axis. 
        /// Y-axis represents vertical axis of the chart area.
        /// </summary>
        /// <param name="axisValue">axisValue</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder PrimaryYAxis(Action<DataVisualization.AxisBuilder> axisValue)
        {
            // Each call replaces the vertical axis with a new Axis object.
            DataVisualization.Models.Axis primaryYaxis = new DataVisualization.Models.Axis();
            this.pivotChart.PivotChartModel.PrimaryYAxis = primaryYaxis;
            // Set before the action runs, so an orientation given in the action wins over this
            // default.
            primaryYaxis.Orientation = Orientation.Vertical.ToString();

            // The builder edits primaryYaxis in place. That object is already attached to the
            // model, so no reassignment is needed afterwards.
            DataVisualization.AxisBuilder x = new DataVisualization.AxisBuilder(primaryYaxis);
            if (axisValue != null)
            {
                axisValue(x);
            }
            return this;
        }

        /// <summary>
        /// Sets the settings of series which are plotted. 
        /// </summary>
        /// <param name="commonSeriesOptions">commonSeriesOptions</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder CommonSeriesOptions(Action<DataVisualization.CommonSeriesOptionsBuilder> commonSeriesOptions)
        {
            // Common series settings are rebuilt from scratch on every call.
            DataVisualization.Models.CommonSeriesOptions commonSeries = new DataVisualization.Models.CommonSeriesOptions();
            this.pivotChart.PivotChartModel.CommonSeriesOptions = commonSeries;
            DataVisualization.CommonSeriesOptionsBuilder x = new DataVisualization.CommonSeriesOptionsBuilder(commonSeries);
            // A null action still leaves a default CommonSeriesOptions attached.
            if (commonSeriesOptions != null)
            {
                commonSeriesOptions(x);
            }
            return this;
        }

        /// <summary>
        /// Sets the settings of the cross hair that is used to analyze the series.
        /// </summary>
        /// <param name="crossHair">crossHair</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder CrossHair(Action<DataVisualization.CrossHairBuilder> crossHair)
        {
            // A new CrossHair replaces any previous one, even when the action is null.
            DataVisualization.Models.CrossHair crossHairobj = new DataVisualization.Models.CrossHair();
            this.pivotChart.PivotChartModel.CrossHair = crossHairobj;
            DataVisualization.CrossHairBuilder x = new DataVisualization.CrossHairBuilder(crossHairobj);
            if (crossHair != null)
            {
                crossHair(x);
            }
            return this;
        }

        /// <summary>
        /// Sets the size of the PivotChart. 
        /// </summary>
        /// <param name="size">size</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Size(Action<DataVisualization.ModelSizeBuilder> size)
        {
            // Size is reset to a new ModelSize on each call. Width and height from an earlier call
            // do not survive.
            DataVisualization.Models.ModelSize modelSize = new DataVisualization.Models.ModelSize();
            this.pivotChart.PivotChartModel.Size = modelSize;
            DataVisualization.ModelSizeBuilder x = new DataVisualization.ModelSizeBuilder(modelSize);
            if (size != null)
            {
                size(x);
            }
            return this;
        }

        /// <summary>
        /// Specifies the settings of the default header like header font, color and header visible or not which are in PivotChart.  
        /// </summary>
        /// <param name="title">title</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Title(Action<DataVisualization.ChartTitleBuilder> title)
        {
            // Replaces whatever Title was set before, including a title passed to the other
            // overload.
            DataVisualization.Models.ChartTitle titleobj = new DataVisualization.Models.ChartTitle();
            this.pivotChart.PivotChartModel.Title = titleobj;
            DataVisualization.ChartTitleBuilder x = new DataVisualization.ChartTitleBuilder(titleobj);
            if (title != null)
            {
                title(x);
            }
            return this;
        }

        /// <summary>
        /// Sets the settings of the layout that is used to separates chart elements. 
        /// </summary>
        /// <param name="chartBorder">chartBorder</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Border(Action<DataVisualization.LayoutBorderBuilder> chartBorder)
        {
            // Each call attaches a new LayoutBorder before the action runs.
            DataVisualization.Models.LayoutBorder border = new DataVisualization.Models.LayoutBorder();
            this.pivotChart.PivotChartModel.Border = border;
            DataVisualization.LayoutBorderBuilder x = new DataVisualization.LayoutBorderBuilder(border);
            if (chartBorder != null)
            {
                chartBorder(x);
            }
            return this;
        }

        /// <summary>
        /// Sets the settings of the area in which the series are drawn. 
        /// </summary>
        /// <param name="chartAreaBorder">chartAreaBorder</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder ChartArea(Action<DataVisualization.ChartAreaBuilder> chartAreaBorder)
        {
            // The chart area is replaced by a fresh object. Repeated calls do not merge settings.
            DataVisualization.Models.ChartArea chartarea = new DataVisualization.Models.ChartArea();
            this.pivotChart.PivotChartModel.ChartArea = chartarea;
            DataVisualization.ChartAreaBuilder x = new DataVisualization.ChartAreaBuilder(chartarea);
            if (chartAreaBorder != null)
            {
                chartAreaBorder(x);
            }
            return this;
        }

        /// <summary>
        /// Sets the settings of the zooming that is used to increase or decrease the size of the chart series vertically or horizontally.
        /// </summary>
        /// <param name="zooming">zooming</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Zooming(Action<DataVisualization.ZoomingBuilder> zooming)
        {
            // Zooming settings start from a new object on every call.
            DataVisualization.Models.Zooming zoom = new DataVisualization.Models.Zooming();
            this.pivotChart.PivotChartModel.Zooming = zoom;
            DataVisualization.ZoomingBuilder x = new DataVisualization.ZoomingBuilder(zoom);
            if (zooming != null)
            {
                zooming(x);
            }
            return this;
        }

        /// <summary>
        ///  Sets the settings of the pivot table as data source to the PivotChart. 
        /// </summary>
        /// <param name="dataSource">dataSource</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder DataSource(Action<PivotDataSourceBuilder> dataSource)
        {
            // The data source is replaced by an empty PivotDataSource before the action fills it.
            // A null action leaves that empty source attached.
            Syncfusion.Dashboard.JavaScript.Models.PivotDataSource pivotSource = new Models.PivotDataSource();
            this.pivotChart.PivotChartModel.DataSource = pivotSource;
            PivotDataSourceBuilder pivotDataSource = new PivotDataSourceBuilder(pivotSource);
            if (dataSource != null)
            {
                dataSource(pivotDataSource);
            }
            return this;
        }

        /// <summary>
        /// Sets the background color of the PivotChart.  
        /// </summary>
        /// <param name="color">Specify the string value</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Background(string color)
        {
            this.pivotChart.PivotChartModel.Background = color;
            return this;
        }

        /// <summary>
        /// Sets the space to an angle per data point in the pie chart.
        /// </summary>
        /// <param name="elementSpacing">Specify the Double value</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder ElementSpacing(double elementSpacing)
        {
            // The double is stored unchanged. No range is enforced here.
            this.pivotChart.PivotChartModel.ElementSpacing = elementSpacing;
            return this;
        }

        /// <summary>
        /// Specifies whether the series needs to be appearing automatically or not.
        /// </summary>
        /// <param name="initSeriesRender">Specify the Boolean value</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder InitSeriesRender(bool initSeriesRender)
        {
            this.pivotChart.PivotChartModel.InitSeriesRender = initSeriesRender;
            return this;
        }

        /// <summary>
        /// Specifies the theme for the PivotChart model.  
        /// </summary>
        /// <param name="theme">ChartTheme</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Theme(DataVisualization.ChartTheme theme)
        {
            this.pivotChart.PivotChartModel.Theme = theme;
            return this;
        }

        /// <summary>
        /// Sets the settings of PivotChart methods.
        /// </summary>
        /// <param name="servicemethodsettings">servicemethodsettings</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder ServiceMethodSettings(Action<PivotChartServiceMethodsBuilder> servicemethodsettings)
        {
            // Service method names are rebuilt on each call. Names set by an earlier call are
            // dropped.
            Syncfusion.Dashboard.JavaScript.Models.PivotChartServiceMethods pivotServiceMethodSettings = new Models.PivotChartServiceMethods();
            this.pivotChart.PivotChartModel.ServiceMethodSettings = pivotServiceMethodSettings;
            PivotChartServiceMethodsBuilder pivotserviceMethodSettings = new PivotChartServiceMethodsBuilder(pivotServiceMethodSettings);
            if (servicemethodsettings != null)
            {
                servicemethodsettings(pivotserviceMethodSettings);
            }
            return this;
        }

        /// <summary>
        /// Sets the custom object for the PivotChart in server side. This can be retrieved at server methods. 
        /// </summary>
        /// <param name="customObject">customObject</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder CustomObject(Dictionary<string, object> customObject)
        {
            // The dictionary reference is stored as given. Later changes the caller makes to the
            // same dictionary are seen through the model.
            this.pivotChart.PivotChartModel.CustomObject = customObject;
            return this;
        }

        /// <summary>
        /// Specifies the url of a background image.  
        /// </summary>
        /// <param name="backGroundImageUrl">Specify the string value</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder BackGroundImageUrl(string backGroundImageUrl)
        {
            this.pivotChart.PivotChartModel.BackGroundImageUrl = backGroundImageUrl;
            return this;
        }

        /// <summary>
        /// Sets the interior color to Pivotchart.  
        /// </summary>
        /// <param name="palette">Specify the list of string</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder Palette(List<string> palette)
        {
            // The list reference is stored, not copied. A null list is accepted.
            this.pivotChart.PivotChartModel.Palette = palette;
            return this;
        }

        /// <summary>
        /// Specifies the settings of PivotChart events.
        /// </summary>
        /// <param name="clientSideEvents">clientSideEvents</param>
        /// <returns>PivotChartPropertiesBuilder</returns>
        public PivotChartPropertiesBuilder ClientSideEvents(Action<PivotChartClientSideEventsBuilder> clientSideEvents)
        {
            // Unlike the other sections, events are written straight onto the existing model.
            // Repeated calls add to or overwrite individual handlers rather than resetting them
            // all.
            PivotChartClientSideEventsBuilder clientSideEventsBuilder = new PivotChartClientSideEventsBuilder(this.pivotChart.PivotChartModel);
            // A null action changes nothing.
            if (clientSideEvents != null)
            {
                clientSideEvents(clientSideEventsBuilder);
            }
            return this;
        }

        /// <summary>
        /// Render the PivotChart Model.
        /// </summary>
        public void Render()
        {
            // Renders the chart held by this builder, with every setting applied so far.
            pivotChart.Render();
        }

        /// <summary>
        /// Converts to html string.
        /// </summary>
        /// <returns>Converts to html string. </returns>
        public String ToHtmlString()
        {
            // Lets the builder be written directly into page markup through IHtmlString.
            return pivotChart.ToHtmlString();
        }
    }
}
