namespace Syncfusion.Dashboard.JavaScript.Models
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Web.UI;
    using Syncfusion.Dashboard.JavaScript;

    using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

    /// <summary>
    /// Option model for the pivot tree map widget. It mirrors the grid's service, report, locale,
    /// mode and event options under the same JSON keys. The JSON names are what the client reads.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class PivotTreeMapProperties : EJTagHelper
	{
        ///<summary>
        ///To get and set the URl of the WCF Service.
		///</summary>
		///<TooltipContent> [EJMVC]ej.PivotTreeMap().url </TooltipContent>
		[JsonProperty("url")]
        [DefaultValue("")]
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        string url = string.Empty;

        string cssClass=string.Empty;
        ///<summary>
        ///To get and set the CSS class name for PivotTreeMap.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotTreeMap().cssClass </TooltipContent>
        [JsonProperty("cssClass")]
        [DefaultValue("")]
        public string CssClass { get { return cssClass; } set { cssClass = value; } }

		bool isResponsive;
        ///<summary>
        ///To specify whether to enable responsive in PivotTreeMap control.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotTreeMap().isResponsive </TooltipContent>
		[JsonProperty("isResponsive")]
        [DefaultValue(false)]
        public bool IsResponsive
        {
            get { return isResponsive; }
            set { isResponsive = value; }
        }

        string locale=string.Empty;

        ///<summary>
        ///To set the locale
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotTreeMap().locale </TooltipContent>
        [JsonProperty("locale")]
        [DefaultValue("")]
        public string Locale
        {
            get { return locale; }
            set { locale = value; }
        }

        string currentReport = string.Empty;

        ///<summary>
        ///To get and set the name of the current report loaded.
        ///</summary>
		///<TooltipContent> [EJMVC]ej.PivotTreeMap().currentReport </TooltipContent>
        [JsonProperty("currentReport")]
        [DefaultValue("")]
        public string CurrentReport { get { return currentReport; } set { currentReport = value; } }


        /// <summary>
        /// Typed strongly here, unlike the grid's object-typed service methods, so only a
        /// PivotTreeMapServiceMethods instance or null can be assigned.
        /// </summary>
        PivotTreeMapServiceMethods serviceMethodSettings = new PivotTreeMapServiceMethods();
        ///<summary>
        ///To set the jsonList with the first row as column heads
        ///</summary> 
        ///<TooltipContent> [EJMVC]ej.PivotTreeMap().serviceMethodSettings </TooltipContent>  
        [JsonProperty("serviceMethodSettings")]
        public PivotTreeMapServiceMethods ServiceMethodSettings
        {
            get { return serviceMethodSettings; }
            set { serviceMethodSettings = value; }
        }


        /// <summary>
        /// Starts as an empty dictionary so entries can be added straight away. Keys must be
        /// unique.
        /// </summary>
        Dictionary<string, object> customObject = new Dictionary<string, object>();
        ///<summary>
        ///To set the customObject with the parameter as key and value as values.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotTreeMap().customObject </TooltipContent>  
        [JsonProperty("customObject")]
        [DefaultValue(null)]
        public Dictionary<string, object> CustomObject
        {
            get { return customObject; }
            set { customObject = value; }
        }
        
        ///<summary>
        ///To set the client or server side for analysis of components in ej.PivotTreeMap
        ///</summary> 
        ///<TooltipContent> [MVC]ej.PivotTreeMap().analysisMode </TooltipContent>  
        PivotAnalysisMode analysisMode = PivotAnalysisMode.Server;
        /// <summary>
        /// Server analysis unless changed. The initializer and the DefaultValue agree.
        /// </summary>
        [JsonProperty("analysisMode")]
        [DefaultValue(PivotAnalysisMode.Server)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PivotAnalysisMode AnalysisMode
        {
            get { return analysisMode; }
            set { analysisMode = value; }
        }

        PivotOperationalMode operationalMode;
        ///<summary>
        ///To set the operational mode as Relational or Multidimensional.
        ///</summary> 
        ///<TooltipContent> [EJMVC]ej.PivotTreeMap().operationalMode </TooltipContent>  
        [JsonProperty("operationalMode")]
        [DefaultValue(PivotOperationalMode.RelationalOLAP)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PivotOperationalMode OperationalMode
        {
            get { return operationalMode; }
            set { operationalMode = value; }
        }

        PivotDataSource dataSource;
        ///<summary>
        ///To set the DataSource as OLAP.
        ///</summary> 
        ///<TooltipContent> [EJMVC]ej.PivotTreeMap().dataSource </TooltipContent>  
        [JsonProperty("dataSource")]
        public PivotDataSource DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }
        
        /// <summary>
        /// The event properties below hold client handler function names as strings, or null when
        /// unset.
        /// </summary>
        string load;
        ///<summary>
        ///To trigger the client side event “load”.
        ///</summary>
        /// <TooltipContent>[MVC]ej.PivotTreeMap().load</TooltipContent>
        [JsonProperty("load")]
        [DefaultValue(null)]
        public string Load
        {
            get { return load; }
            set { load = value; }
        }

        string beforeServiceInvoke;
        /// <summary>
        ///  To trigger the client side event “beforeServiceInvoke”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotTreeMap().beforeServiceInvoke</TooltipContent>
        [JsonProperty("beforeServiceInvoke")]
        [DefaultValue(null)]
        public string BeforeServiceInvoke
        {
            get { return beforeServiceInvoke; }
            set { beforeServiceInvoke = value; }
        }

        string afterServiceInvoke;
        /// <summary>
        ///  To trigger the client side event “afterServiceInvoke”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotTreeMap().afterServiceInvoke</TooltipContent>
        [JsonProperty("afterServiceInvoke")]
        [DefaultValue(null)]
        public string AfterServiceInvoke
        {
            get { return afterServiceInvoke; }
            set { afterServiceInvoke = value; }
        }

        string drillSuccess;
        /// <summary>
        ///  To trigger the client side event “drillSuccess”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotTreeMap().drillSuccess</TooltipContent>
        [JsonProperty("drillSuccess")]
        [DefaultValue(null)]
        public string DrillSuccess
        {
            get { return drillSuccess; }
            set { drillSuccess = value; }
        }
        
        string renderComplete;
        /// <summary>
        ///  To trigger the client side event “renderComplete”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotTreeMap().renderComplete</TooltipContent>
        [JsonProperty("renderComplete")]
        [DefaultValue(null)]
        public string RenderComplete
        {
            get { return renderComplete; }
            set { renderComplete = value; }
        }
        
        string renderSuccess;
        /// <summary>
        ///  To trigger the client side event “renderSuccess”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotTreeMap().renderSuccess</TooltipContent>
        [JsonProperty("renderSuccess")]
        [DefaultValue(null)]
        public string RenderSuccess
        {
            get { return renderSuccess; }
            set { renderSuccess = value; }
        }

        string renderFailure;
        /// <summary>
        ///  To trigger the client side event “renderFailure”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotTreeMap().renderFailure</TooltipContent>
        [JsonProperty("renderFailure")]
        [DefaultValue(null)]
        public string RenderFailure
        {
            get { return renderFailure; }
            set { renderFailure = value; }
        }

        string destroy;
        /// <summary>
        ///  To trigger the client side event “destroy”.
        /// </summary>
        [JsonProperty("destroy")]
        [DefaultValue(null)]
        public string Destroy
        {
            get { return destroy; }
            set { destroy = value; }
        }
        
        /// <summary>
        /// Determines the control name to sed to javascript
        /// </summary>
        protected override object GetControlDetails()
        {
            return new {
                Name = typeof(PivotTreeMap)
            };
        }
	}
}
