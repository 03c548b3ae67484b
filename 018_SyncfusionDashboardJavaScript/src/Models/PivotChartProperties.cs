using System.Collections.Generic;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using System.ComponentModel;

namespace Syncfusion.Dashboard.JavaScript.Models
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show this object's members as expandable
    /// child rows.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotChartProperties : ChartProperties
    {
        #region Declarations
        /// <summary>
        /// Declared separately from the ChartProperties members and serialized under their own JSON
        /// keys.
        /// </summary>
        private string url = string.Empty;
        private string cssClass = string.Empty;
        /// <summary>
        /// Typed as PivotChartServiceMethods, unlike the object-typed settings on
        /// PivotClientProperties, so only that type can be assigned. Its defaults come from
        /// PivotChartServiceMethods.
        /// </summary>
        private PivotChartServiceMethods serviceMethodSettings = new PivotChartServiceMethods();
        private string locale = string.Empty;
        private string currentReport = string.Empty;
        /// <summary>
        /// Starts empty rather than null, so callers can add entries directly through the getter.
        /// </summary>
        private Dictionary<string, object> customObject = new Dictionary<string, object>();
        private string backGroundImageUrl = string.Empty;
        /// <summary>
        /// Starts as an empty list, so an unset palette serializes as [] rather than null.
        /// </summary>
        private List<string> palette = new List<string>();
        private PivotAnalysisMode analysisMode = PivotAnalysisMode.Tabular;
        private PivotOperationalMode operationalMode = PivotOperationalMode.ServerMode;
        private PivotDataSource dataSource;
        private string load=null;
        private string beforeServiceInvoke;
        private string afterServiceInvoke;
        private bool isResponsive=false;
        private bool enable3D=false;
        /// <summary>
        /// Defaults to 0. Per the Rotation summary, both signs of degrees are accepted, and nothing
        /// here clamps the range.
        /// </summary>
        private int rotation;
        private bool enableContextMenu= false;

        private string drillSuccess=null;
        private string renderComplete=null;
        private string renderFailure=null;
        private string renderSuccess = null;
        private string beforeExport=null;
        private string destroy = null;
        #endregion
        #region Methods
        /// <summary>
        /// Overrides the base hook to report PivotChart as the control type, wrapped in an
        /// anonymous object under ControlName.
        /// </summary>
        protected override object GetControlDetails()
        {
            return new { ControlName = typeof(PivotChart) };
        }
        #endregion
        #region Properties
        /// <summary>
        /// Represents the URL of the service which is used to interact while transacting with service
        /// </summary>
        /// <default>`null`</default>
        [JsonPropertyAttribute("url")]
        [DefaultValue("")]
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// Gets or sets the custom class names that you wanted to add to the pivot grid, pivot chart and pivot treemap
        /// </summary>
        [JsonPropertyAttribute("cssClass")]
        [DefaultValue("")]
        public string CssClass
        {
            get { return cssClass; }
            set { cssClass = value; }
        }
        /// <summary>
        /// Sets the client to redraw its elements to the size of its parent element.
        /// </summary>
        [JsonPropertyAttribute("isResponsive")]
        [DefaultValue(false)]
        public bool IsResponsive
        {
            get { return isResponsive; }
            set { isResponsive = value; }
        }

        /// <summary>
        /// Renders the chart as a three dimensional only if chart supports 3D rendering
        /// </summary>
        [JsonPropertyAttribute("enable3D")]
        [DefaultValue(false)]
        public bool Enable3D
        {
            get { return enable3D; }
            set { enable3D = value; }
        }
        /// <summary>
        /// Enables context menu , so that this helps the user to export the report in different formats
        /// </summary>
        [JsonPropertyAttribute("enableContextMenu")]
        [DefaultValue(false)]
        public bool EnableContextMenu
        {
            get { return enableContextMenu; }
            set { enableContextMenu = value; }
        }

        /// <summary>
        /// Rotates the chart series in either clock wise or anti clock wise direction, it accepts the positive or negative degrees. 
        /// </summary>
        
        [JsonPropertyAttribute("rotation")]
        [DefaultValue(0)]
        public int Rotation
        {
            // Stored as given, with no wrapping into 0 to 360. For example, -45 stays -45.
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>
        /// Defines the local texts for the PivotGrid like collapse, expand, next page, previous page textsors 
        /// string option to no filter, string to select all etc. 
        /// This is useful if you need to support other languages.
        /// </summary>
        /// <remarks>It is null for en-US culture</remarks>
        /// <default>null</default>
        [JsonPropertyAttribute("locale")]
        [DefaultValue("")]
        public string Locale
        {
            get { return locale; }
            set { locale = value; }
        }
        /// <summary>
        /// Gets the name of the current report. 
        /// </summary>
        [JsonPropertyAttribute("currentReport")]
        [DefaultValue("")]
        public string CurrentReport
        {
            get { return currentReport; }
            set { currentReport = value; }
        }
        /// <summary>
        /// Defines the client service methods that are provided by the user, to initialize server methods for default actions 
        /// </summary>
        /// <value>
        /// <b>serviceMethodsettings </b>
        /// </value>

        [JsonPropertyAttribute("serviceMethodSettings")]
        public PivotChartServiceMethods ServiceMethodSettings
        {
            // The same instance is returned each time, so setting its members through the getter
            // changes what is serialized.
            get { return serviceMethodSettings; }
            set { serviceMethodSettings = value; }
        }

        /// <summary>
        /// Gets or sets custom parameters that will be passed to the pivot client to perform management operation.
        /// </summary>
        [JsonPropertyAttribute("customObject")]
        [DefaultValue(null)]
        public Dictionary<string, object> CustomObject
        {
            get { return customObject; }
            set { customObject = value; }
        }

        /// <summary>
        /// Defines the view of the PivotClient control, either as a tabular format or matrix format.
        /// </summary>
        [JsonPropertyAttribute("analysisMode")]
        [DefaultValue(PivotAnalysisMode.Tabular)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PivotAnalysisMode AnalysisMode
        {
            get { return analysisMode; }
            set { analysisMode = value; }
        }

        /// <summary>
        /// Defines the operational mode for the PivotClient control, for processing the olap and relational data 
        /// </summary>
        [JsonPropertyAttribute("operationalMode")]
        [DefaultValue(PivotOperationalMode.ServerMode)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PivotOperationalMode OperationalMode
        {
            get { return operationalMode; }
            set { operationalMode = value; }
        }

        /// <summary>
        /// Defines the data source properties for a PivotClient control such as cube name, connection string and catalog.
        /// </summary>
        [JsonPropertyAttribute("dataSource")]
        public PivotDataSource DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

       

        /// <summary>
        /// Name of the JavaScript function that will be executed when loading the pivot
        /// </summary>
        /// <remarks> Just include the name of the function without any parenthesis.</remarks>
        [JsonPropertyAttribute("load")]
        [DefaultValue(null)]
        public string Load
        {
            get { return load; }
            set { load = value; }
        }
        /// <summary>
        /// Holds the name of a client function for beforeServiceInvoke. Null means none is set.
        /// </summary>
        [JsonPropertyAttribute("beforeServiceInvoke")]
        [DefaultValue(null)]
        public string BeforeServiceInvoke
        {
            get { return beforeServiceInvoke; }
            set { beforeServiceInvoke = value; }
        }
        /// <summary>
        /// Holds the name of a client function for afterServiceInvoke. Null means none is set.
        /// </summary>
        [JsonPropertyAttribute("afterServiceInvoke")]
        [DefaultValue(null)]
        public string AfterServiceInvoke
        {
            get { return afterServiceInvoke; }
            set { afterServiceInvoke = value; }
        }

        /// <summary>
        /// Triggers the function when the chart loads dynamically.
        /// </summary>
        [JsonPropertyAttribute("drillSuccess")]
        [DefaultValue(null)]
        public string DrillSuccess
        {
            get { return drillSuccess; }
            set { drillSuccess = value; }
        }

        /// <summary>
        /// Hooks the render complete event for a widget, and triggers the function when the chart control completely rendered on the client
        /// </summary>
        [JsonPropertyAttribute("renderComplete")]
        [DefaultValue(null)]
        public string RenderComplete
        {
            get { return renderComplete; }
            set { renderComplete = value; }
        }

        /// <summary>
        /// Hooks the render success event for a widget, and triggers the function when the chart control rendered successfully
        /// </summary>
        [JsonPropertyAttribute("renderSuccess")]
        [DefaultValue(null)]
        public string RenderSuccess
        {
            get { return renderSuccess; }
            set { renderSuccess = value; }
        }

        /// <summary>
        /// Hooks the render failure event for a widget, and triggers the function if the chart control failed to render on the device.
        /// </summary>
        [JsonPropertyAttribute("renderFailure")]
        [DefaultValue(null)]
        public string RenderFailure
        {
            get { return renderFailure; }
            set { renderFailure = value; }
        }

        /// <summary>
        /// Triggers the function before the chart gets exported as an image.
        /// </summary>
        [JsonPropertyAttribute("beforeExport")]
        [DefaultValue(null)]
        public string BeforeExport
        {
            get { return beforeExport; }
            set { beforeExport = value; }
        }

        /// <summary>
        /// Sets the chart to stop listening to its environment and also destroys any context when the Chart widget is destroyed
        /// </summary>
        [JsonPropertyAttribute("destroy")]
        [DefaultValue(null)]
        public string Destroy
        {
            get { return destroy; }
            set { destroy = value; }
        }

        /// <summary>
        /// Defines the background image URL
        /// </summary>
        [JsonPropertyAttribute("backGroundImageUrl")]
        [DefaultValue("")]
        public string BackGroundImageUrl
        {
            get { return backGroundImageUrl; }
            set { backGroundImageUrl = value; }
        }

        /// <summary>
        /// Applies different palette colors for the chart.
        /// </summary>
        [JsonPropertyAttribute("palette")]
        public List<string> Palette
        {
            // The list is returned by reference. Each entry is a color string passed through
            // without checks.
            get { return palette; }
            set { palette = value; }
        }

        public bool ShouldSerializePrimaryXAxis()
        {

            if (Utils.PropertyCompare(PrimaryXAxis, new Axis()))
            {
                //because there is not type converter defined for the unwanted object to load in design page
                return true;
            }
            return false;
        }

        public bool ShouldSerializePrimaryYAxis()
        {
            if (Utils.PropertyCompare(PrimaryYAxis, new Axis()))
            {
                //because there is not type converter defined for the unwanted object to load in design page
                return true;
            }
            return false;
        }
        #endregion
    }

}
