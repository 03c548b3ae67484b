namespace Syncfusion.Dashboard.JavaScript.Models
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Web.UI;
    using Syncfusion.Dashboard.JavaScript;

    using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

    /// <summary>
    /// Option model for the pivot grid widget. Each property's JsonProperty name is the option key
    /// the browser widget reads, so renaming a JSON name silently stops that option from reaching
    /// the client, while renaming the C# property does not.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class PivotGridProperties : EJTagHelper
	{
        ///<summary>
        ///To get and set the URl of the WCF Service.
		///</summary>
		///<TooltipContent> [EJMVC]ej.PivotGrid().url </TooltipContent>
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
        ///To get and set the CSS class name for PivotGrid.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().cssClass </TooltipContent>
        [JsonProperty("cssClass")]
        [DefaultValue("")]
        public string CssClass { get { return cssClass; } set { cssClass = value; } }

        string currentReport = string.Empty;

        ///<summary>
        ///To get and set the name of the current report loaded.
        ///</summary>
		///<TooltipContent> [EJMVC]ej.PivotGrid().currentReport </TooltipContent>
        [JsonProperty("currentReport")]
        [DefaultValue("")]
        public string CurrentReport { get { return currentReport; } set { currentReport = value; } }

        PivotGridLayout layout;
        ///<summary>
        ///To set layout of Pivot chart.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().layout </TooltipContent>
        [JsonProperty("layout")]
        [DefaultValue(PivotGridLayout.Boxes)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PivotGridLayout Layout
        {
            get { return layout; }
            set { layout = value; }
        }

        bool enableCellContext;
        ///<summary>
        ///To specify whether to enable Cell selection(Drillup and Drilldown).
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableCellContext </TooltipContent>
        [JsonProperty("enableCellContext")]
        [DefaultValue(false)]
        public bool EnableCellContext
        {
            get { return enableCellContext; }
            set { enableCellContext = value; }
        }

        bool enableCellSelection;
        ///<summary>
        ///To specify whether to enable Cell selection(Drillup and Drilldown).
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableCellSelection </TooltipContent>
        [JsonProperty("enableCellSelection")]
        [DefaultValue(false)]
        public bool EnableCellSelection
        {
            get { return enableCellSelection; }
            set { enableCellSelection = value; }
        }

        bool enableDrillThrough;
        ///<summary>
        ///To specify whether to enable Drill To feature.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableDrillThrough </TooltipContent>
        [JsonProperty("enableDrillThrough")]
        [DefaultValue(false)]
        public bool EnableDrillThrough
        {
            get { return enableDrillThrough; }
            set { enableDrillThrough = value; }
        }

		bool isResponsive;
        ///<summary>
        ///To specify whether to enable responsive in PivotGrid control.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().isResponsive </TooltipContent>
		[JsonProperty("isResponsive")]
        [DefaultValue(false)]
        public bool IsResponsive
        {
            get { return isResponsive; }
            set { isResponsive = value; }
        }

        bool enableAdvancedFilter;
        ///<summary>
        ///To specify whether to enable advance filter in PivotGrid control.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableAdvancedFilter </TooltipContent>
        [JsonProperty("enableAdvancedFilter")]
        [DefaultValue(false)]
        public bool EnableAdvancedFilter
        {
            get { return enableAdvancedFilter; }
            set { enableAdvancedFilter = value; }
        }

        bool enableConditionalFormatting;
        ///<summary>
        ///To enable conditional formatting in PivotGrid control.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableConditionalFormatting </TooltipContent>
        [JsonProperty("enableConditionalFormatting")]
        [DefaultValue(false)]
        public bool EnableConditionalFormatting
        {
            get { return enableConditionalFormatting; }
            set { enableConditionalFormatting = value; }
        }

        bool enableCellEditing;
        ///<summary>
        ///To specify whether to enable cell editing in PivotGrid control.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableCellEditing </TooltipContent>
        [JsonProperty("enableCellEditing")]
        [DefaultValue(false)]
        public bool EnableCellEditing
        {
            get { return enableCellEditing; }
            set { enableCellEditing = value; }
        }

        bool enableCellDoubleClick;
        ///<summary>
        ///To specify whether to enable cell double click in PivotGrid control.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableCellDoubleClick </TooltipContent>
        [JsonProperty("enableCellDoubleClick")]
        [DefaultValue(false)]
        public bool EnableCellDoubleClick
        {
            get { return enableCellDoubleClick; }
            set { enableCellDoubleClick = value; }
        }

        HyperlinkSettings hyperlinkSettings = new HyperlinkSettings();
        ///<summary>
        ///To enable hyperlink header and value cells in PivotGrid control.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().hyperlinkSettings </TooltipContent>
        [JsonProperty("hyperlinkSettings")]
        public HyperlinkSettings HyperlinkSettings
        {
            get { return hyperlinkSettings; }
            // Whatever is assigned is what gets stored and serialized, including null, so a caller
            // that assigns null sends no hyperlink settings.
            set { hyperlinkSettings = new HyperlinkSettings(); hyperlinkSettings = value; }
        }

        /// <summary>
        /// Typed as object so that any shape, such as a typed settings model, an anonymous object
        /// or a dictionary, can be assigned and is serialized as it stands. The initial value only
        /// applies until something is assigned.
        /// </summary>
        object conditionalFormatSettings = new ConditionalFormatSettings();
        ///<summary>
        ///To set the conditional formatting.
        ///</summary> 
        ///<TooltipContent> [EJMVC]ej.PivotGrid().conditionalFormatSettings </TooltipContent>  
        [JsonProperty("conditionalFormatSettings")]
        public object ConditionalFormatSettings
        {
            get { return conditionalFormatSettings; }
            set { conditionalFormatSettings = value; }
        }

        ValueSortSettings valueSortSettings = new ValueSortSettings();
        ///<summary>
        ///To set the sort the values in numerical order.
        ///</summary> 
        ///<TooltipContent> [EJMVC]ej.PivotGrid().valueSortSettings </TooltipContent>  
        [JsonProperty("valueSortSettings")]
        public ValueSortSettings ValueSortSettings
        {
            get { return valueSortSettings; }
            // As with hyperlink settings, only the assigned value is kept, and null is stored as
            // given.
            set { valueSortSettings = new ValueSortSettings(); valueSortSettings = value; }
        }

        FrozenHeaderSettings frozenHeaderSettings = new FrozenHeaderSettings();
        ///<summary>
        ///To set the frozen headers.
        ///</summary>  
        ///<TooltipContent> [EJMVC]ej.PivotGrid().frozenHeaderSettings </TooltipContent>
        [JsonProperty("frozenHeaderSettings")]
        public FrozenHeaderSettings FrozenHeaderSettings
        {
            get { return frozenHeaderSettings; }
            // Only the assigned value is kept, and null is stored as given.
            set { frozenHeaderSettings = new FrozenHeaderSettings(); frozenHeaderSettings = value; }
        }

        bool enableVirtualScrolling;
        ///<summary>
        ///To enable virtual scrolling in PivotGrid control.
        ///</summary>  
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableVirtualScrolling </TooltipContent>
        [JsonProperty("enableVirtualScrolling")]
        [DefaultValue(false)]
        public bool EnableVirtualScrolling
        {
            get { return enableVirtualScrolling; }
            set { enableVirtualScrolling = value; }
        }
        bool enablePaging;
        ///<summary>
        ///To enable the paging in PivotGrid control.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enablePaging </TooltipContent>
        [JsonProperty("enablePaging")]
        [DefaultValue(false)]
        public bool EnablePaging
        {
            get { return enablePaging; }
            set
            {
                enablePaging = value;

            }
        }
        /// <summary>
        /// The client locale name. An empty string is the declared default.
        /// </summary>
        string locale=string.Empty;
        ///<summary>
        ///To set the locale
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().locale </TooltipContent>
        [JsonProperty("locale")]
        [DefaultValue("")]
        public string Locale
        {
            get { return locale; }
            set { locale = value; }
        }

        ///<summary>
        ///To set the PivotTableFieldList ID.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().pivotTableFieldListID </TooltipContent>
        string pivotTableFieldListID=string.Empty;
        /// <summary>
        /// The JSON key uses the "ID" casing as written. The client option name must match it
        /// exactly.
        /// </summary>
        [JsonProperty("pivotTableFieldListID")]
        [DefaultValue("")]
        public string PivotTableFieldListID
        {
            get { return pivotTableFieldListID; }
            set { pivotTableFieldListID = value; }
        }
        bool enableRTL = false;
        ///<summary>
        ///To enable the rendering of control from right to left direction.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableRTL </TooltipContent>
        [JsonProperty("enableRTL")]
        [DefaultValue(false)]
        public bool EnableRTL
        {
            get { return enableRTL; }
            set { enableRTL = value; }            
        }

        bool enableContextMenu = false;
        ///<summary>
        ///To enable default context menu in PivotGrid control.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableContextMenu </TooltipContent>
        [JsonProperty("enableContextMenu")]
        [DefaultValue(false)]
        public bool EnableContextMenu
        {
            get { return enableContextMenu; }
            set { enableContextMenu = value; }            
        }

        bool enableColumnResizing = false;
        ///<summary>
        ///To enable the customize the column width by resize the column normally.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableColumnResizing </TooltipContent>
        [JsonProperty("enableColumnResizing")]
        [DefaultValue(false)]
        public bool EnableColumnResizing
        {
            get { return enableColumnResizing; }
            set { enableColumnResizing = value; }

        }

        /// <summary>
        /// Tooltips are on unless turned off. This field and its DefaultValue both start as true.
        /// </summary>
        bool enableToolTip = true;
        ///<summary>
        ///To enable tooltip in PivotGrid control.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableToolTip </TooltipContent>
        [JsonProperty("enableToolTip")]
        [DefaultValue(true)]
        public bool EnableToolTip
        {
            get { return enableToolTip; }
            set { enableToolTip = value; }
        }

        bool enableToolTipAnimation;
        ///<summary>
        ///To enable the tooltip animation.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableToolTipAnimation </TooltipContent>  
        [JsonProperty("enableToolTipAnimation")]
        [DefaultValue(true)]
        public bool EnableToolTipAnimation
        {
            get { return enableToolTipAnimation; }
            set { enableToolTipAnimation = value; }
        }


        /// <summary>
        /// The grand-total switches start as true, and their DefaultValue attributes agree with
        /// that.
        /// </summary>
        bool enableColumnGrandTotal = true;
        ///<summary>
        ///To enable grand total in column direction.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableColumnGrandTotal </TooltipContent>
        [JsonProperty("enableColumnGrandTotal")]
        [DefaultValue(true)]
        public bool EnableColumnGrandTotal
        {
            get { return enableColumnGrandTotal; }
            set { enableColumnGrandTotal = value; }
        }

        bool enableRowGrandTotal = true;
        ///<summary>
        ///To enable grand total in row direction.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableRowGrandTotal </TooltipContent>
        [JsonProperty("enableRowGrandTotal")]
        [DefaultValue(true)]
        public bool EnableRowGrandTotal
        {
            get { return enableRowGrandTotal; }
            set { enableRowGrandTotal = value; }
        }

        bool enableGrandTotal = true;
        ///<summary>
        ///To enable grand total.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableGrandTotal </TooltipContent>
        [JsonProperty("enableGrandTotal")]
        [DefaultValue(true)]
        public bool EnableGrandTotal
        {
            get { return enableGrandTotal; }
            set { enableGrandTotal = value; }
        }
        
        bool enableCollapseByDefault;
        ///<summary>
        ///To specifies whether the grid should be collapsed by default.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableCollapseByDefault </TooltipContent>  
        [JsonProperty("enableCollapseByDefault")]
        [DefaultValue(false)]
        public bool EnableCollapseByDefault
        {
            get { return enableCollapseByDefault; }
            set { enableCollapseByDefault = value; }
        }

        bool enableJSONRendering;
        ///<summary>
        ///To enables the application of rendering pivot table using JSON data instead of relational DataTable.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableJSONRendering </TooltipContent>  
        [JsonProperty("enableJSONRendering")]
        [DefaultValue(false)]
        public bool EnableJSONRendering
        {
            get { return enableJSONRendering; }
            set { enableJSONRendering = value; }
        }

        bool enableGroupingBar;
        ///<summary>
        ///To enable grouping bar.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableGroupingBar </TooltipContent>  
        [JsonProperty("enableGroupingBar")]
        [DefaultValue(false)]
        public bool EnableGroupingBar
        {
            get { return enableGroupingBar; }
            set { enableGroupingBar = value; }
        }

        bool enablePivotFieldList = true;
        ///<summary>
        ///To enable pivot field list.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enablePivotFieldList </TooltipContent>  
        [JsonProperty("enablePivotFieldList")]
        [DefaultValue(true)]
        public bool EnablePivotFieldList
        {
            get { return enablePivotFieldList; }
            set { enablePivotFieldList = value; }
        }

        bool enableDeferUpdate;
        ///<summary>
        ///To enables the application of deferred update over datasource.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().enableDeferUpdate </TooltipContent>  
        [JsonProperty("enableDeferUpdate")]
        [DefaultValue(false)]
        public bool EnableDeferUpdate
        {
            get { return enableDeferUpdate; }
            set { enableDeferUpdate = value; }
        }

        /// <summary>
        /// Typed as object like the conditional format settings, so a custom service-method mapping
        /// of any shape can replace the default model.
        /// </summary>
        object serviceMethodSettings = new PivotGridServiceMethods();
        ///<summary>
        ///To set the jsonList with the first row as column heads
        ///</summary> 
        ///<TooltipContent> [EJMVC]ej.PivotGrid().serviceMethodSettings </TooltipContent>  
        [JsonProperty("serviceMethodSettings")]
        public object ServiceMethodSettings
        {
            get { return serviceMethodSettings; }
            set { serviceMethodSettings = value; }
        }

        ///<summary>
        ///To set the customObject with the parameter as key and value as values.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().customObject </TooltipContent>  
        [JsonProperty("customObject")]
        [DefaultValue(null)]
        public Dictionary<string, object> CustomObject
        {
            // The key/value pairs are sent to the client as they are. Keys must be unique, because
            // Dictionary rejects a duplicate Add.
            get { return customObject; }
            set { customObject = value; }
        }
        Dictionary<string, object> customObject = new Dictionary<string, object>();

        ///<summary>
        ///To set the jsonRecords with the first row as column heads.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().jsonRecords </TooltipContent>  
        [JsonProperty("jsonRecords")]
        [DefaultValue(null)]
        public Dictionary<string, object> JSONRecords
        {
            get { return jsonRecords; }
            set { jsonRecords = value; }
        }
        Dictionary<string, object> jsonRecords = new Dictionary<string, object>();


        ///<summary>
        ///To get the object which stores selected cells information
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotGrid().selectedCells </TooltipContent>
        [JsonProperty("selectedCells")]
        [DefaultValue(null)]
        public Dictionary<string, object> SelectedCells
        {
            get { return selectedCells; }
            set { selectedCells = value; }
        }

        Dictionary<string, object> selectedCells = new Dictionary<string, object>();

        ///<summary>
        ///To set the client or server side for analysis of components in ej.PivotGrid
        ///</summary> 
        ///<TooltipContent> [MVC]ej.PivotGrid().analysisMode </TooltipContent>  
        PivotAnalysisMode analysisMode = PivotAnalysisMode.Server;
        /// <summary>
        /// Analysis runs on the server unless this is changed. The field initializer and the
        /// DefaultValue both say Server.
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
        ///<TooltipContent> [EJMVC]ej.PivotGrid().operationalMode </TooltipContent>  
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
        ///<TooltipContent> [EJMVC]ej.PivotGrid().dataSource </TooltipContent>  
        [JsonProperty("dataSource")]
        public PivotDataSource DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        /// <summary>
        /// The event properties below each hold the name of a client-side handler function as a
        /// string. They stay null, which is their DefaultValue, until one is assigned.
        /// </summary>
        string beforeServiceInvoke;
        /// <summary>
        ///  To trigger the client side event “beforeServiceInvoke”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotGrid().beforeServiceInvoke</TooltipContent>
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
        /// <TooltipContent>[MVC]ej.PivotGrid().afterServiceInvoke</TooltipContent>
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
        /// <TooltipContent>[MVC]ej.PivotGrid().drillSuccess</TooltipContent>
        [JsonProperty("drillSuccess")]
        [DefaultValue(null)]
        public string DrillSuccess
        {
            get { return drillSuccess; }
            set { drillSuccess = value; }
        }
        
        string excelExport;
        /// <summary>
        ///  To trigger the client side event "excelExport".
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().excelExport</TooltipContent>
        [JsonProperty("excelExport")]
        [DefaultValue(null)]
        public string ServerExcelExporting
        {
            get { return excelExport; }
            set { excelExport = value; }
        }

        string pdfExport;
        /// <summary>
        ///  To trigger the client side event "pdfExport".
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().pdfExport</TooltipContent>
        [JsonProperty("pdfExport")]
        [DefaultValue(null)]
        public string ServerPDFExporting
        {
            get { return pdfExport; }
            set { pdfExport = value; }
        }

        string csvExport;
        /// <summary>
        ///  To trigger the client side event "csvExport".
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().csvExport</TooltipContent>
        [JsonProperty("csvExport")]
        [DefaultValue(null)]
        public string ServerCSVExporting
        {
            get { return csvExport; }
            set { csvExport = value; }
        }

        string wordExport;
        /// <summary>
        ///  To trigger the client side event "wordExport".
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().wordExport</TooltipContent>
        [JsonProperty("wordExport")]
        [DefaultValue(null)]
        public string ServerWordExporting
        {
            get { return wordExport; }
            set { wordExport = value; }
        }
        
        string load;
        ///<summary>
        ///To trigger the client side event “load”.
        ///</summary>
        /// <TooltipContent>[MVC]ej.PivotGrid().load</TooltipContent>
        [JsonProperty("load")]
        [DefaultValue(null)]
        public string Load
        {
            get { return load; }
            set { load = value; }
        }

        string saveReport;
        /// <summary>
        ///  To trigger the client side event “saveReport”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotGrid().saveReport</TooltipContent>
        [JsonProperty("saveReport")]
        [DefaultValue(null)]
        public string SaveReport
        {
            get { return saveReport; }
            set { saveReport = value; }
        }

        string loadReport;
        /// <summary>
        ///  To trigger the client side event “loadReport”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotGrid().loadReport</TooltipContent>
        [JsonProperty("loadReport")]
        [DefaultValue(null)]
        public string LoadReport
        {
            get { return loadReport; }
            set { loadReport = value; }
        }
        
        string renderComplete;
        /// <summary>
        ///  To trigger the client side event “renderComplete”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotGrid().renderComplete</TooltipContent>
        [JsonProperty("renderComplete")]
        [DefaultValue(null)]
        public string RenderComplete
        {
            get { return renderComplete; }
            set { renderComplete = value; }
        }

        string renderFailure;
        /// <summary>
        ///  To trigger the client side event “renderFailure”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotGrid().renderFailure</TooltipContent>
        [JsonProperty("renderFailure")]
        [DefaultValue(null)]
        public string RenderFailure
        {
            get { return renderFailure; }
            set { renderFailure = value; }
        }
        
        string renderSuccess;
        /// <summary>
        ///  To trigger the client side event “renderSuccess”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotGrid().renderSuccess</TooltipContent>
        [JsonProperty("renderSuccess")]
        [DefaultValue(null)]
        public string RenderSuccess
        {
            get { return renderSuccess; }
            set { renderSuccess = value; }
        }
        
        string cellContext;
        /// <summary>
        ///  To trigger the client side event “cellContext”.
        /// </summary>
        /// <TooltipContent>[MVC]ej.PivotGrid().cellContext</TooltipContent>
        [JsonProperty("cellContext")]
        [DefaultValue(null)]
        public string CellContext
        {
            get { return cellContext; }
            set { cellContext = value; }
        }

        string cellSelection;
        /// <summary>
        ///  To trigger the client side event “cellSelection”.
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().cellSelection</TooltipContent>
        [JsonProperty("cellSelection")]
        [DefaultValue(null)]
        public string CellSelection
        {
            get { return cellSelection; }
            set { cellSelection = value; }
        }

        string valueCellHyperlinkClick;
        /// <summary>
        ///  To trigger the client side event “valueCellHyperlinkClick”.
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().valueCellHyperlinkClick</TooltipContent>
        [JsonProperty("valueCellHyperlinkClick")]
        [DefaultValue(null)]
        public string ValueCellHyperlinkClick
        {
            get { return valueCellHyperlinkClick; }
            set { valueCellHyperlinkClick = value; }
        }

        string rowHeaderHyperlinkClick;
        /// <summary>
        ///  To trigger the client side event “rowHeaderHyperlinkClick”.
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().rowHeaderHyperlinkClick</TooltipContent>
        [JsonProperty("rowHeaderHyperlinkClick")]
        [DefaultValue(null)]
        public string RowHeaderHyperlinkClick
        {
            get { return rowHeaderHyperlinkClick; }
            set { rowHeaderHyperlinkClick = value; }
        }

        string columnHeaderHyperlinkClick;
        /// <summary>
        ///  To trigger the client side event “columnHeaderHyperlinkClick”.
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().columnHeaderHyperlinkClick</TooltipContent>
        [JsonProperty("columnHeaderHyperlinkClick")]
        [DefaultValue(null)]
        public string ColumnHeaderHyperlinkClick
        {
            get { return columnHeaderHyperlinkClick; }
            set { columnHeaderHyperlinkClick = value; }
        }

        string summaryCellHyperlinkClick;
        /// <summary>
        ///  To trigger the client side event “summaryCellHyperlinkClick”.
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().summaryCellHyperlinkClick</TooltipContent>
        [JsonProperty("summaryCellHyperlinkClick")]
        [DefaultValue(null)]
        public string SummaryCellHyperlinkClick
        {
            get { return summaryCellHyperlinkClick; }
            set { summaryCellHyperlinkClick = value; }
        }

        string applyFieldCaption;
        /// <summary>
        ///  To trigger the client side event “applyFieldCaption”.
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().applyFieldCaption</TooltipContent>
        [JsonProperty("applyFieldCaption")]
        [DefaultValue(null)]
        public string ApplyFieldCaption
        {
            get { return applyFieldCaption; }
            set { applyFieldCaption = value; }
        }

        string beforePivotEnginePopulate;
        /// <summary>
        ///  To trigger the client side event “beforePivotEnginePopulate”.
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().beforePivotEnginePopulate</TooltipContent>
        [JsonProperty("beforePivotEnginePopulate")]
        [DefaultValue(null)]
        public string BeforePivotEnginePopulate
        {
            get { return beforePivotEnginePopulate; }
            set { beforePivotEnginePopulate = value; }
        }

        string cellEdit;
        /// <summary>
        ///  To trigger the client side event “cellEdit”.
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().cellEdit</TooltipContent>
        [JsonProperty("cellEdit")]
        [DefaultValue(null)]
        public string CellEdit
        {
            get { return cellEdit; }
            set { cellEdit = value; }
        }

        string cellDoubleClick;
        /// <summary>
        ///  To trigger the client side event “cellDoubleClick”.
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().cellDoubleClick</TooltipContent>
        [JsonProperty("cellDoubleClick")]
        [DefaultValue(null)]
        public string CellDoubleClick
        {
            get { return cellDoubleClick; }
            set { cellDoubleClick = value; }
        }

        string drillThrough;
        /// <summary>
        ///  To trigger the client side event “drillThrough”.
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().drillThrough</TooltipContent>
        [JsonProperty("drillThrough")]
        [DefaultValue(null)]
        public string DrillThrough
        {
            get { return drillThrough; }
            set { drillThrough = value; }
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

        string beforeExport;
        ///<summary>
        ///  To trigger the client side event "beforeExport".
        /// </summary>
        /// <TooltipContent>[EJMVC]ej.PivotGrid().beforeExport</TooltipContent>
        [JsonProperty("beforeExport")]
        [DefaultValue(null)]
        public string BeforeExport
        {
            get
            {
                return this.beforeExport;
            }
            set
            {
                this.beforeExport = value;
            }
        }

        /// <summary>
        /// Determines the control name to sed to javascript
        /// </summary>
        protected override object GetControlDetails()
        {
            return new {
                Name = typeof(PivotGrid)
            };
        }
	}

    /// <summary>
    /// Options for the pager widget linked to a pivot grid. It does not derive from EJTagHelper and
    /// has no GetControlDetails override, so it is only a plain serializable options object.
    /// </summary>
    public class PivotPagerProperties
    {
        string targetControlID;
        ///<summary>
        ///To specify the target control(PivotGrid) name for the pivotPager.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotPager().targetControlID </TooltipContent>
        [JsonProperty("targetControlID")]
        [DefaultValue("")]
        public string TargetControlID
        {
            get { return targetControlID; }
            set { targetControlID = value; }
        }

        PivotPagerMode mode = PivotPagerMode.Pages;
        ///<summary>
        ///To specify the PageMode to the PivotPager control.
        ///</summary>
        ///<TooltipContent> [EJMVC]ej.PivotPager().mode </TooltipContent>
        [JsonProperty("mode")]
        [DefaultValue(PivotPagerMode.Pages)]
        public PivotPagerMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        string locale=string.Empty;
        ///<summary>
        ///To specify the Locale
        ///</summary>
         [JsonProperty("locale")]
        [DefaultValue("")]
        public string Locale
        {
            get { return locale; }
            set { locale = value; }
        }
    }
}
