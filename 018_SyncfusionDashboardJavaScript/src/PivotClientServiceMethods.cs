using System.Linq;
using System.ComponentModel;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using Syncfusion.Dashboard.JavaScript.Models;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Each string names a server-side action that the browser component calls for one operation.
    /// Renaming an action on the server means changing the matching value here.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotClientServiceMethods
    {
        /// <summary>
        /// Each default must equal its DefaultValue attribute, so an unchanged name is treated as
        /// the default when serializing.
        /// </summary>
        private string initialize = "InitializeClient";
        private string removeSplitButton = "RemoveSplitButton";
        private string filterElement = "FilterElement";
        private string nodeDropped = "NodeDropped";
        private string toggleAxis = "ToggleAxis";
        private string fetchMemberTreeNodes = "FetchMemberTreeNodes";
        private string cubeChanged = "CubeChanged";
        private string measureGroupChanged = "MeasureGroupChanged";
        private string toolbarServices = "ToolbarOperations";
        private string memberExpand = "MemberExpanded";
        private string saveReport = "SaveReportToDB";
        private string fetchReportList = "FetchReportListFromDB";
        private string loadReport = "LoadReportFromDB";
        private string updateReport = "UpdateReport";
        /// <summary>
        /// The field name differs from the property name Export, but the JSON key still follows the
        /// field as "exportPivotClient".
        /// </summary>
        private string exportPivotClient = "Export";
        /// <summary>
        /// This field is exposed as GetMDXQuery but serialized under the key "mdxQuery".
        /// </summary>
        private string mdxQuery = "GetMDXQuery";

        /// <summary>
        /// Gets or sets the Initialize method that loads the appearance of the pivot table.
        /// </summary>
        [DefaultValue("InitializeClient")]
        [JsonProperty("initialize")]      
        [Browsable(true), NotifyParentProperty(true)]
        public string Initialize
        {
            get { return initialize; }
            set { initialize = value; }
        }

        /// <summary>
        /// Gets or sets the RemoveSplitButton method that removes the row and column tag from the axis and banish it.
        /// </summary>
        [DefaultValue("RemoveSplitButton")]
        [JsonProperty("removeSplitButton")]
        [Browsable(true), NotifyParentProperty(true)]
        public string RemoveSplitButton
        {
            get { return removeSplitButton; }
            set { removeSplitButton = value; }
        }

        /// <summary>
        /// Gets or sets the FilteElement method that loads the values in the advanced filter fields.
        /// </summary>
        [DefaultValue("FilterElement")]
        [JsonProperty("filterElement")]        
        [Browsable(true), NotifyParentProperty(true)]
        public string FilterElement
        {
            get { return filterElement; }
            set { filterElement = value; }
        }

        /// <summary>
        /// Gets or sets the NodeDropped method that performs the axis fields drop operation.
        /// </summary>
        [DefaultValue("NodeDropped")]
        [JsonProperty("nodeDropped")]
        [Browsable(true), NotifyParentProperty(true)]
        public string NodeDropped
        {
            get { return nodeDropped; }
            set { nodeDropped = value; }
        }

        /// <summary>
        /// Gets or sets the ToggleAxis method that switches the row and column tag.
        /// </summary>
        [DefaultValue("ToggleAxis")]
        [JsonProperty("toggleAxis")]       
        [Browsable(true), NotifyParentProperty(true)]
        public string ToggleAxis
        {
            get { return toggleAxis; }
            set { toggleAxis = value; }
        }

        /// <summary>
        /// Gets or sets the FetchMemberTreeNodes method that loads the corresponding editor's contents.
        /// </summary>
        [DefaultValue("FetchMemberTreeNodes")]
        [JsonProperty("fetchMemberTreeNodes")]       
        [Browsable(true), NotifyParentProperty(true)]
        public string FetchMemberTreeNodes
        {
            get { return fetchMemberTreeNodes; }
            set { fetchMemberTreeNodes = value; }
        }

        /// <summary>
        /// Gets or sets the CubeChanged method that deals with the changing the cube.
        /// </summary>
        [DefaultValue("CubeChanged")]
        [JsonProperty("cubeChanged")]
        [Browsable(true), NotifyParentProperty(true)]
        public string CubeChanged
        {
            get { return cubeChanged; }
            set { cubeChanged = value; }
        }

        /// <summary>
        /// Gets or sets the MeasureGroupChanged method deals with the changing the Measure Group.
        /// </summary>
        [DefaultValue("MeasureGroupChanged")]
        [JsonProperty("measureGroupChanged")]  
        [Browsable(true), NotifyParentProperty(true)]
        public string MeasureGroupChanged
        {
            get { return measureGroupChanged; }
            set { measureGroupChanged = value; }
        }

        /// <summary>
        /// Gets or sets the ToolbarOperations method that performs the toolbar operations.
        /// </summary>
        [DefaultValue("ToolbarOperations")]
        [JsonProperty("toolbarServices")]
        [Browsable(true), NotifyParentProperty(true)]
        public string ToolbarServices
        {
            get { return toolbarServices; }
            set { toolbarServices = value; }
        }

        /// <summary>
        /// Gets or sets the MemberExpanded method that handles the bookmark functionality.
        /// </summary>
        [DefaultValue("MemberExpanded")]
        [JsonProperty("memberExpand")]       
        [Browsable(true), NotifyParentProperty(true)]
        public string MemberExpand
        {
            get { return memberExpand; }
            set { memberExpand = value; }
        }

        /// <summary>
        /// Gets or sets the SaveReportToDB method that handles the report saving operation.
        /// </summary>
        [DefaultValue("SaveReportToDB")]
        [JsonProperty("saveReport")]        
        [Browsable(true), NotifyParentProperty(true)]
        public string SaveReport
        {
            get { return saveReport; }
            set { saveReport = value; }
        }

        /// <summary>
        /// Gets or sets the FetchReportListFromDB method that fetches the report list from the ReportManager.
        /// </summary>
        [DefaultValue("FetchReportListFromDB")]
        [JsonProperty("fetchReportList")]        
        [Browsable(true), NotifyParentProperty(true)]
        public string FetchReportList
        {
            get { return fetchReportList; }
            set { fetchReportList = value; }
        }

        /// <summary>
        /// Gets or sets the LoadReportFromDB method that handles the loading report from the report manager.
        /// </summary>
        [DefaultValue("LoadReportFromDB")]
        [JsonProperty("loadReport")]        
        [Browsable(true), NotifyParentProperty(true)]
        public string LoadReport
        {
            get { return loadReport; }
            set { loadReport = value; }
        }

        /// <summary>
        /// Gets or sets the UpdateReport method of the ReportManager.
        /// </summary>
        [DefaultValue("UpdateReport")]
        [JsonProperty("updateReport")]        
        [Browsable(true), NotifyParentProperty(true)]
        public string UpdateReport
        {
            get { return updateReport; }
            set { updateReport = value; }
        }

        /// <summary>
        /// Gets or sets the GetMDXQuery method that gets the MDX Query.
        /// </summary>
        [DefaultValue("GetMDXQuery")]
        [JsonProperty("mdxQuery")]
        [Browsable(true), NotifyParentProperty(true)]
        public string GetMDXQuery
        {
            get { return mdxQuery; }
            set { mdxQuery = value; }
        }

        /// <summary>
        /// Gets or sets the Export method that exports the PivotClient
        /// </summary>
        [DefaultValue("Export")]
        [JsonProperty("exportPivotClient")]        
        [Browsable(true), NotifyParentProperty(true)]
        public string Export
        {
            get { return exportPivotClient; }
            set { exportPivotClient = value; }
        }
    }

    /// <summary>
    /// Each setter replaces one action name on the shared settings object and returns the builder
    /// for chaining. No value is checked, so null or empty strings pass through to serialization
    /// unchanged.
    /// </summary>
    public class PivotClientServiceMethodsBuilder
    {
        /// <summary>
        /// This initial instance is always overwritten by the constructor argument.
        /// </summary>
        private PivotClientServiceMethods serviceMethodSettings = new PivotClientServiceMethods();

        /// <summary>
        /// Initializes a new instance of the serviceMethodSettings
        /// class which is used to configure the service methods of the pivot client
        /// </summary>
        /// <param name="serviceMethodSettings">The pivot client service method settings object.</param>
        public PivotClientServiceMethodsBuilder(PivotClientServiceMethods serviceMethodSettings)
        {
            // The reference is shared with the caller, so edits land on the object the caller
            // attached to the model.
            this.serviceMethodSettings = serviceMethodSettings;
        }
        /// <summary>
        /// Initialize - Gets or sets the Initialize method that loads the appearance of the pivot table.
        /// </summary>
        /// <param name="initialize">The Initialize method that loads the appearance of the pivot table.</param>
        public PivotClientServiceMethodsBuilder Initialize(string initialize)
        {
            serviceMethodSettings.Initialize = initialize;
            return this;
        }

        /// <summary>
        /// RemoveSplitButton - Gets or sets the RemoveSplitButton method that removes the row and column tag from the axis and banish it.
        /// </summary>
        /// <param name="removeSplitButton">The RemoveSplitButton method that removes the row and column tag from the axis and banish it.</param>
        public PivotClientServiceMethodsBuilder RemoveSplitButton(string removeSplitButton)
        {
            serviceMethodSettings.RemoveSplitButton = removeSplitButton;
            return this;
        }

        /// <summary>
        /// FilterElement - Gets or sets the FilteElement method that loads the values in the advanced filter fields.
        /// </summary>
        /// <param name="filterElement">The FilteElement method that loads the values in the advanced filter fields.</param>
        public PivotClientServiceMethodsBuilder FilterElement(string filterElement)
        {
            serviceMethodSettings.FilterElement = filterElement;
            return this;
        }

        /// <summary>
        /// NodeDropped - Gets or sets the NodeDropped method that performs the axis fields drop operation.
        /// </summary>
        /// <param name="nodeDropped">The NodeDropped method that performs the axis fields drop operation.</param>
        public PivotClientServiceMethodsBuilder NodeDropped(string nodeDropped)
        {
            serviceMethodSettings.NodeDropped = nodeDropped;
            return this;
        }

        /// <summary>
        /// ToggleAxis - Gets or sets the ToggleAxis method that switches the row and column tag.
        /// </summary>
        /// <param name="toggleAxis">The ToggleAxis method that switches the row and column tag.</param>
        public PivotClientServiceMethodsBuilder ToggleAxis(string toggleAxis)
        {
            serviceMethodSettings.ToggleAxis = toggleAxis;
            return this;
        }

        /// <summary>
        ///  FetchMemberTreeNodes - Gets or sets the FetchMemberTreeNodes method that loads the corresponding editor's contents.
        /// </summary>
        /// <param name="fetchMemberTreeNodes">The FetchMemberTreeNodes method that loads the corresponding editor's contents.</param>
        public PivotClientServiceMethodsBuilder FetchMemberTreeNodes(string fetchMemberTreeNodes)
        {
            serviceMethodSettings.FetchMemberTreeNodes = fetchMemberTreeNodes;
            return this;
        }

        /// <summary>
        /// CubeChanged - Gets or sets the CubeChanged method that deals with the changing the cube.
        /// </summary>
        /// <param name="cubeChanged">The CubeChanged method that deals with the changing the cube..</param>
        public PivotClientServiceMethodsBuilder CubeChanged(string cubeChanged)
        {
            serviceMethodSettings.CubeChanged = cubeChanged;
            return this;
        }

        /// <summary>
        /// MeasureGroupChanged - Gets or sets the MeasureGroupChanged method deals with the changing the Measure Group.
        /// </summary>
        /// <param name="measureGroupChanged">The MeasureGroupChanged method deals with the changing the Measure Group.</param>
        public PivotClientServiceMethodsBuilder MeasureGroupChanged(string measureGroupChanged)
        {
            serviceMethodSettings.MeasureGroupChanged = measureGroupChanged;
            return this;
        }

        /// <summary>
        /// ToolbarServices - Gets or sets the ToolbarOperations method that performs the toolbar operations.
        /// </summary>
        /// <param name="toolbarServices">The ToolbarOperations method that performs the toolbar operations.</param>
        public PivotClientServiceMethodsBuilder ToolbarServices(string toolbarServices)
        {
            serviceMethodSettings.ToolbarServices = toolbarServices;
            return this;
        }

        /// <summary>
        /// MemberExpand - Gets or sets the MemberExpanded method that handles the bookmark functionality.
        /// </summary>
        /// <param name="memberExpand">The MemberExpanded method that handles the bookmark functionality.</param>
        public PivotClientServiceMethodsBuilder MemberExpand(string memberExpand)
        {
            serviceMethodSettings.MemberExpand = memberExpand;
            return this;
        }

        /// <summary>
        /// SaveReport - Gets or sets the SaveReportToDB method that handles the report saving operation.
        /// </summary>
        /// <param name="saveReport">The SaveReportToDB method that handles the report saving operation.</param>
        public PivotClientServiceMethodsBuilder SaveReport(string saveReport)
        {
            serviceMethodSettings.SaveReport = saveReport;
            return this;
        }

        /// <summary>
        /// FetchReportList - Gets or sets the FetchReportListFromDB method that fetches the report list from the ReportManager.
        /// </summary>
        /// <param name="fetchReportList">The FetchReportListFromDB method that fetches the report list from the ReportManager.</param>
        public PivotClientServiceMethodsBuilder FetchReportList(string fetchReportList)
        {
            serviceMethodSettings.FetchReportList = fetchReportList;
            return this;
        }

        /// <summary>
        /// LoadReport - Gets or sets the LoadReportFromDB method that handles the loading report from the report manager.
        /// </summary>
        /// <param name="loadReport">The LoadReportFromDB method that handles the loading report from the report manager.</param>
        public PivotClientServiceMethodsBuilder LoadReport(string loadReport)
        {
            serviceMethodSettings.LoadReport = loadReport;
            return this;
        }

        /// <summary>
        /// UpdateReport - Gets or sets the UpdateReport method of the ReportManager.
        /// </summary>
        /// <param name="updateReport">The UpdateReport method of the ReportManager.</param>
        public PivotClientServiceMethodsBuilder UpdateReport(string updateReport)
        {
            serviceMethodSettings.UpdateReport = updateReport;
            return this;
        }

        /// <summary>
        /// Export - Gets or sets the Export method that exports the PivotClient.
        /// </summary>
        /// <param name="exportPivotClient">The Export method that exports the PivotClient.</param>
        public PivotClientServiceMethodsBuilder Export(string exportPivotClient)
        {
            serviceMethodSettings.Export = exportPivotClient;
            return this;
        }

        /// <summary>
        /// GetMDXQuery - Gets or sets the GetMDXQuery method that gets the MDX Query.
        /// </summary>
        /// <param name="mdxQuery">The GetMDXQuery method that gets the MDX Query.</param>
        public PivotClientServiceMethodsBuilder GetMDXQuery(string mdxQuery)
        {
            serviceMethodSettings.GetMDXQuery = mdxQuery;
            return this;
        }
    }    
}
