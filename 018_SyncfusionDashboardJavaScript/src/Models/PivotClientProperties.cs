using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using System.Collections.Generic;
using System.ComponentModel;

namespace Syncfusion.Dashboard.JavaScript.Models
{
    public class PivotClientProperties 
    {

        #region Local Variables

        private string url = string.Empty;
        private string locale = string.Empty;
        private string title = string.Empty;
        private string cssClass = string.Empty;
        private PivotGridLayout gridLayout;
        private PivotChartType chartType;
        /// <summary>
        /// Typed as object so a caller can assign any shape that serializes to the expected JSON.
        /// It starts as a PivotClientDisplayOptions instance, so the key is present even when never
        /// assigned.
        /// </summary>
        private object displaySettings = new PivotClientDisplayOptions();
        /// <summary>
        /// Typed as object like displaySettings, so any serializable shape can replace the default
        /// PivotClientToolbarIconSettings instance.
        /// </summary>
        private object toolbarIconSettings = new PivotClientToolbarIconSettings();
        /// <summary>
        /// Starts as a PivotClientServiceMethods instance, so the widget gets service method names
        /// without the caller setting any. Replacing it with another object changes the names sent
        /// to the browser.
        /// </summary>
        private object serviceMethodSettings = new PivotClientServiceMethods();
        /// <summary>
        /// Serialized under the JSON key "size", not "clientSize". The Size property exposes it.
        /// </summary>
        private object clientSize = new PivotClientSize();
        private ClientExportMode clientExportMode;
        private bool enableDeferUpdate = false;
        private bool enablePivotTreeMap = false;
        private bool enableRTL = false;
        private bool enableSplitter = false;
        private bool enableToolBar = false;
        private bool enablePaging = false;
        private bool enableVirtualScrolling = false;
        private bool enableMeasureGroups = false;
        private bool enableMemberEditorPaging = false;
        private bool enableAdvancedFilter = false;
        private bool isResponsive = false;
        /// <summary>
        /// Starts empty rather than null, so reading CurrentReport before any assignment gives ""
        /// and not a null reference.
        /// </summary>
        private string currentReport = string.Empty;
        /// <summary>
        /// Holds 100 until set. The summary on MemberEditorPageSize ties it to
        /// enableMemberEditorPaging.
        /// </summary>
        private int memberEditorPageSize = 100;
        /// <summary>
        /// Starts as an empty dictionary, so callers can add entries through the getter without
        /// creating one first. The setter accepts null, which removes that guarantee.
        /// </summary>
        private Dictionary<string, object> customObject = new Dictionary<string, object>();
        /// <summary>
        /// These initial values match the DefaultValue attributes on AnalysisMode and
        /// OperationalMode.
        /// </summary>
        private PivotAnalysisMode analysisMode = PivotAnalysisMode.Tabular;
        private PivotOperationalMode operationalMode = PivotOperationalMode.ServerMode;
        /// <summary>
        /// Stays null until assigned, since there is no initializer.
        /// </summary>
        private PivotDataSource dataSource;

        #region Event Names

        /// <summary>
        /// Each event field holds the name of a client-side JavaScript function, not a delegate.
        /// Null means no handler name is set for that event.
        /// </summary>
        private string beforeServiceInvoke;
        private string afterServiceInvoke;
        /// <summary>
        /// The explicit null initializers here have the same effect as leaving them out, because
        /// string fields default to null.
        /// </summary>
        private string load = null;
        private string chartLoad = null;
        private string treeMapLoad = null;
        private string renderSuccess = null;
        private string renderFailure = null;
        private string renderComplete = null;
        private string destroy = null;
        private string beforeExport = null;
        private string saveReport = null;
        private string loadReport = null;
        private string fetchReport = null;
        #endregion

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
            // Starts as "" rather than null, even though the doc tag below says null.
            get { return url; }
            set { url = value; }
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
        /// Gets or sets the no of member that needs to be displayed in the member editor dialog at a time, only if member editor paging is enabled
        /// </summary>
        [JsonPropertyAttribute("memberEditorPageSize")]
        [DefaultValue("")]
        public int MemberEditorPageSize
        {
            // The value is stored exactly as given. Zero or negative sizes pass through to the
            // client unchecked.
            get { return memberEditorPageSize; }
            set { memberEditorPageSize = value; }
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
        /// Gets or sets the title of the PivotTable.
        /// </summary>
        [JsonPropertyAttribute("title")]
        [DefaultValue("")]
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Defines the how the Grid values should be rendered - flat or hierarchical format
        /// </summary>
        /// <value>
        /// <b>gridLayout</b> = PivotGridLayout.Hierarchical <br />
        /// <img src = "~/images/PivotGrid/gridlayouts.png" />
        /// </value>
        /// <aspdefaultvalueignore />
        /// <default>PivotGridLayout.Flat</default>
        /// <remarks>
        /// The below image is an illustration for both PivotGrid Layouts
        /// Flat Layout
        /// <img src="~/images/PivotGrid/spec_flatlayout.jpg" />
        /// Hierarchical Layout
        /// <img src="~/images/PivotGrid/spec_hierarchicallayout.jpg" />
        /// </remarks>
        [JsonPropertyAttribute("gridLayout")]
        [DefaultValue(PivotGridLayout.Flat)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PivotGridLayout GridLayout
        {
            // Nothing here validates the value. Any defined or cast enum value is serialized as
            // its name through StringEnumConverter.
            get { return gridLayout; }
            set { gridLayout = value; }
        }
        /// <summary>
        /// Gets or sets the chart type for the PivotChart.
        /// </summary>
        [JsonPropertyAttribute("chartType")]
        [DefaultValue(PivotChartType.Column)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PivotChartType ChartType
        {
            // Serialized as the enum member name rather than its number, because of
            // StringEnumConverter.
            get { return chartType; }
            set { chartType = value; }
        }

        /// <summary>
        /// Defines the client display options such as availability of chart, grid, pivotTreeMap and field list in a Pivot Table 
        /// </summary>
        /// <value>
        /// <b>displaySettings </b>
        /// <p class="res-text" deppath="/Syncfusion-Pivot-Table.html">10. Control Rendering, Mode of rendering the Pivot Table control</p>
        /// </value>
        [JsonPropertyAttribute("displaySettings")]
        public object DisplaySettings
        {
            // Assigning null here sends null for this key in place of the default options object.
            get { return displaySettings; }
            set { displaySettings = value; }
        }

        /// <summary>
        /// Defines the client toolbar icons availability in a toolbar 
        /// </summary>
        /// <value>
        /// <b>toolbarIconsSettings </b>
        /// <p class="res-text" deppath="/Syncfusion-Pivot-Table.html">15. Toolbar, Tool bar options</p>
        /// </value>
        [JsonPropertyAttribute("toolbarIconSettings")]
        public object ToolbarIconSettings
        {
            get { return toolbarIconSettings; }
            set { toolbarIconSettings = value; }
        }

        /// <summary>
        /// Defines the size of the client control
        /// </summary>
        [JsonPropertyAttribute("size")]
        public object Size
        {
            // The JSON key is "size", which differs from the field name clientSize.
            get { return clientSize; }
            set { clientSize = value; }
        }

        /// <summary>
        /// Defines the client export mode such as server, client export 
        /// </summary>
        [JsonPropertyAttribute("clientExportMode")]
        [DefaultValue(ClientExportMode.Server)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ClientExportMode ClientExportMode
        {
            // Written to JSON as the enum name, such as "Server", because of StringEnumConverter.
            get { return clientExportMode; }
            set { clientExportMode = value; }
        }

        /// <summary>
        /// Enables or disables the ability to defer every update in the control.
        /// </summary>
        [JsonPropertyAttribute("enableDeferUpdate")]
        [DefaultValue(false)]
        public bool EnableDeferUpdate
        {
            get { return enableDeferUpdate; }
            set { enableDeferUpdate = value; }
        }

        /// <summary>
        ///  Enables or Disables the ability to display the PivotTreeMap
        /// </summary>
        [JsonPropertyAttribute("enablePivotTreeMap")]
        [DefaultValue(false)]
        public bool EnablePivotTreeMap
        {
            get { return enablePivotTreeMap; }
            set { enablePivotTreeMap = value; }
        }

        /// <summary>
        /// Gets or sets a value that enables the preview to OLAP data in RTL (Right to Left) direction.
        /// </summary>
        [JsonPropertyAttribute("enableRTL")]
        [DefaultValue(false)]
        public bool EnableRTL
        {
            get { return enableRTL; }
            set { enableRTL = value; }
        }

        /// <summary>
        /// Gets or sets the appearance of the PivotGrid viewing area.
        /// </summary>
        [JsonPropertyAttribute("enableSplitter")]
        [DefaultValue(false)]
        public bool EnableSplitter
        {
            get { return enableSplitter; }
            set { enableSplitter = value; }
        }

        /// <summary>
        /// Enables or disables the display of the toolbar option that is used to restore the default report, export options to excel,word,pdf etc, graph and grid options.
        /// </summary>
        [JsonPropertyAttribute("enableToolBar")]
        [DefaultValue(false)]
        public bool EnableToolBar
        {
            get { return enableToolBar; }
            set { enableToolBar = value; }
        }

        /// <summary>
        /// Enables or disables the paging ability in the PivotClient
        /// </summary>
        [JsonPropertyAttribute("enablePaging")]
        [DefaultValue(false)]
        public bool EnablePaging
        {
            get { return enablePaging; }
            set { enablePaging = value; }
        }

        /// <summary>
        /// Enables or disables the Virtual Scrolling ability in the PivotClient
        /// </summary>
        [JsonPropertyAttribute("enableVirtualScrolling")]
        [DefaultValue(false)]
        public bool EnableVirtualScrolling
        {
            get { return enableVirtualScrolling; }
            set { enableVirtualScrolling = value; }
       
        }

        /// <summary>
        /// Defines the client service methods that are provided by the user, to initialize server methods for default actions 
        /// </summary>
        /// <value> 
        /// <b>serviceMethodsettings </b>
        /// <p class="res-text" deppath="/Syncfusion-Pivot-Table.html">12. External Events, Events which is associated with the chart</p>
        /// </value>
        [JsonPropertyAttribute("serviceMethodSettings")]
        public object ServiceMethodSettings
        {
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
            // The dictionary is returned by reference, so changes made through the getter affect
            // what gets serialized.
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
            // Null until a caller assigns one.
            get { return dataSource; }
            set { dataSource = value; }
        }

        /// <summary>
        /// Gets or sets the measure groups of the data source to display in groups. 
        /// </summary>
        [JsonPropertyAttribute("enableMeasureGroups")]
        [DefaultValue(false)]
        public bool EnableMeasureGroups
        {
            get { return enableMeasureGroups; }
            set { enableMeasureGroups = value; }
        }

        /// <summary>
        /// Gets or sets the option to enable paging for the member editor dialog.
        /// </summary>
        [JsonPropertyAttribute("enableMemberEditorPaging")]
        [DefaultValue(false)]
        public bool EnableMemberEditorPaging
        {
            get { return enableMemberEditorPaging; }
            set { enableMemberEditorPaging = value; }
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
        /// Enable or disable the advanced filter option. 
        /// </summary>
        [JsonPropertyAttribute("enableAdvancedFilter")]
        [DefaultValue(false)]
        public bool EnableAdvancedFilter
        {
            get { return enableAdvancedFilter; }
            set { enableAdvancedFilter = value; }
        }

        /// <summary>
        /// Gets the name of the current report. 
        /// </summary>
        [JsonPropertyAttribute("currentReport")]
        [DefaultValue("")]
        public string CurrentReport
        {
            // Serialized under "currentReport". The value is passed through unchanged.
            get { return currentReport; }
            set { currentReport = value; }
        }

        #region Event Names

        /// <summary>
        /// Triggers the function before the service method is invoked
        /// </summary>
        [JsonPropertyAttribute("beforeServiceInvoke")]
        [DefaultValue(null)]
        public string BeforeServiceInvoke
        {
            // Set only the bare function name. The string is serialized as plain JSON text.
            get { return beforeServiceInvoke; }
            set { beforeServiceInvoke = value; }
        }

        /// <summary>
        /// Holds the name of a client function for the afterServiceInvoke event. Null means none is
        /// set.
        /// </summary>
        [JsonPropertyAttribute("afterServiceInvoke")]
        [DefaultValue(null)]
        public string AfterServiceInvoke
        {
            get { return afterServiceInvoke; }
            set { afterServiceInvoke = value; }
        }

        /// <summary>
        /// Name of the JavaScript function that will be executed when loading the pivot
        /// </summary>
        /// <remarks> Just include the name of the function without any parenthesis.</remarks>
        [JsonPropertyAttribute("load")]
        [DefaultValue(null)]
        public string Load
        {
            // A parenthesized value such as "f()" would be sent as written, because nothing here
            // strips parentheses.
            get { return load; }
            set { load = value; }
        }

        /// <summary>
        /// Helps to Track the chart loading progress
        /// </summary>
         /// <value>
        /// <b>chartLoad:function(args) { }</b>
        /// <p> args.chart - Get the associated chart instance in a pivotclient</p>
        /// </value>
        /// <value>
        /// <code>
        /// //Hook the Client Side event with the plugin property to along with the function name
        /// var pluginClientModel =  new Syncfusion.Dashboard.JavaScript.Models.PivotClientProperties()
        /// {
        ///     ... ... 
        ///     ChartLoad = "PivotChartLoad",
        ///     ... ...
        /// };
        /// 
        /// //Script to handle the event 
        /// PivotChartLoad: function(args) 
        /// { 
        ///  // Write your own logic here
        /// },
        /// </code>
        /// </value>
        [JsonPropertyAttribute("chartLoad")]
        [DefaultValue(null)]
        public string ChartLoad
        {
            // Holds the function name as a string. The code sample above assigns "PivotChartLoad".
            get { return chartLoad; }
            set { chartLoad = value; }
        }

        /// <summary>
        /// Triggers the function that occurs while the treeMap load
        /// </summary>
        /// <remarks> Just include the name of the function without any parenthesis.</remarks>
        [JsonPropertyAttribute("treeMapLoad")]
        [DefaultValue(null)]
        public string TreeMapLoad
        {
            get { return treeMapLoad; }
            set { treeMapLoad = value; }
        }


        /// <summary>
        /// Hooks the render success event for a widget, and triggers the function when the control rendered successfully
        /// </summary>
        [JsonPropertyAttribute("renderSuccess")]
        [DefaultValue(null)]
        public string RenderSuccess
        {
            get { return renderSuccess; }
            set { renderSuccess = value; }
        }

        /// <summary>
        /// Hooks the render failure event for a widget, and triggers the function if the control failed to render on the device
        /// </summary>
        [JsonPropertyAttribute("renderFailure")]
        [DefaultValue(null)]
        public string RenderFailure
        {
            get { return renderFailure; }
            set { renderFailure = value; }
        }

        /// <summary>
        /// Hooks the render complete event for a PivotTable, and triggers the function when the control completely rendered on the clients
        /// </summary>
        [JsonPropertyAttribute("renderComplete")]
        [DefaultValue(null)]
        public string RenderComplete
        {
            get { return renderComplete; }
            set { renderComplete = value; }
        }

        /// <summary>
        /// Triggers the function before the report gets exported.
        /// </summary>
        [JsonPropertyAttribute("beforeExport")]
        [DefaultValue(null)]
        public string BeforeExport
        {
            get { return beforeExport; }
            set { beforeExport = value; }
        }

        /// <summary>
        /// Gets the client report save.  
        /// </summary>
        [JsonPropertyAttribute("saveReport")]
        [DefaultValue(null)]
        public string SaveReport
        {
            // SaveReport, LoadReport and FetchReport hold client function names, like the other
            // event properties.
            get { return saveReport; }
            set { saveReport = value; }
        }

        /// <summary>
        /// Gets the client report load.  
        /// </summary>
        [JsonPropertyAttribute("loadReport")]
        [DefaultValue(null)]
        public string LoadReport
        {
            get { return loadReport; }
            set { loadReport = value; }
        }

        /// <summary>
        /// Gets the client report list fetch.  
        /// </summary>
         [JsonPropertyAttribute("fetchReport")]
        [DefaultValue(null)]
        public string FetchReport
        {
            get { return fetchReport; }
            set { fetchReport = value; }
        }
        /// <summary>
        /// Triggers the function when the PivotTable destroys its resources and detaches itself from the element
        /// </summary>
        /// <remarks> Just include the name of the function without any parenthesis.</remarks>
        [JsonPropertyAttribute("destroy")]
        [DefaultValue(null)]
        public string Destroy
        {
            // Serialized under "destroy". Null means no teardown handler name is set.
            get { return destroy; }
            set { destroy = value; }
        }


        #endregion

        #endregion
    }
}
