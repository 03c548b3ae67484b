using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Models;
namespace Syncfusion.Dashboard.JavaScript.Web
{
    ///<summary>
    ///The PivotChart is used to visualize the PivotChart and as well as populate a multi-dimensional aggregated data.
    ///
    /// PivotChart is one of the visualization technique which lets the user to quickly analyze or deep dive into a huge amount of aggregated data.
    /// Powered by Dashboard Platform , EJ PivotChart can be loaded with pivot data from any OLAP client side and server side data sources.
    /// PivotChart provides support to view the aggregated data in chart.
    /// It supports programmatic features such as Drilling, Grouping, Sorting, Client Side Events, Popup Events,Server Side Events and much more.
    ///
    /// @control
    ///
    /// @default "EJ.PivotChart"
    ///</summary>
    [ToolboxBitmap(typeof(ResourceFinder), "Syncfusion.EJ.Pivot.Images.PivotChart_ToolBox.png")]
    [ToolboxData("<{0}:PivotChart runat=server></{0}:PivotChart>")]
    [Designer(typeof(PivotChartDesigner))]
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class PivotChart : CommonControl
    {
        /// <summary>
        /// Holds the insatnce of PivotChart properties
        /// </summary>
        public PivotChartProperties Model = new PivotChartProperties();


        /// <summary>
        /// WCF Service Methods to initialize the PivotChart control.
        /// @tag Server Side API
        /// </summary>     
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotChart Properties")]
        [Description("WCF Service Methods")]
        [MergableProperty(false)]
        public PivotChartServiceMethods ServiceMethodSettings
        {
            // The getter and setter use different stores: the getter reads and lazily creates a
            // PivotChartServiceMethods in ViewState, while the setter writes
            // Model.ServiceMethodSettings. A value assigned through the setter is therefore not
            // what the getter returns, and markup inner content is filled through the getter's
            // instance.
            get
            {
                var service = (PivotChartServiceMethods)ViewState["ServiceMethodSettings"];
                if (service == null)
                {
                    // Creating and storing the instance on first read means the getter never
                    // returns null, so the page parser and callers can set members on it directly.
                    ViewState["ServiceMethodSettings"] = service = new PivotChartServiceMethods();
                }
                return service;
            }
            set { Model.ServiceMethodSettings = value; }
        }


        #region  Data source binding options

        /// <summary>
        /// 
        /// Specifies the dataSource for the PivotChart control.
        /// {:}
        /// Based on DataSource-type, dataBinding is performed as follows,
        /// 1) If the DataSource-type is JSON, then all records of the JSON data (data.json) is assigned to the dataSource property.
        /// 2) If the DataSource-type is XML, then the data source (data.json) is internally converted to JSON format and is assigned to this property.
        /// 3) If the DataSource-type is OLAP, then the dataSource is framed by processing Connection String, Dimension configuration and Cube Name that are mentioned in data source, provided the Cube Name should be valid.
        /// {/:}
        /// @type Syncfusion.Dashboard.JavaScript.Models.PivotDataSource
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("Data Source")]
        [Description("Data Source initilization")]
        [MergableProperty(false)]
        public PivotDataSource DataSource
        {
            // Same split as ServiceMethodSettings: reads come from ViewState, writes go to
            // Model.DataSource, so the two can hold different objects.
            get
            {
                var dataSource = (PivotDataSource)ViewState["DataSource"];
                if (dataSource == null)
                {
                    // Lazily created so the getter never returns null and inner markup such as
                    // cube or connection settings has an object to fill.
                    ViewState["DataSource"] = dataSource = new PivotDataSource();
                }
                return dataSource;
            }
            set
            {
                Model.DataSource = value;
            }
        }

        #endregion

        #region PivotChart Properties

        /// <summary>
        /// To get or set X - Axis properties of the chart..
        /// Type: <Axis>
        /// </summary>     
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotChart Properties")]
        [Description("X-axis properties")]
        [Browsable(true)]
        public Axis PrimaryXAxis
        {

            // Pure pass-through to Model, so whatever Model holds, including null if Model was
            // never given an axis, is returned unchanged; the same holds for the other appearance
            // properties below.
            get
            {
                return Model.PrimaryXAxis;
            }
            set { Model.PrimaryXAxis = value; }
        }

        /// <summary>
        /// To get or set Y - Axis properties of the chart.
        /// Type: <Axis>
        /// </summary> 
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotChart Properties")]
        [Description("Y-axis properties")]
        [Browsable(true)]

        public Axis PrimaryYAxis
        {
            get
            {
                return Model.PrimaryYAxis;
            }
            set { Model.PrimaryYAxis = value; }
        }

        /// <summary>
        /// To get or set legend properties of the chart.
        /// Type: <Legend>
        /// </summary> 
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotChart Properties")]
        [Description("Legend Settings")]
        [Browsable(true)]
        public Legend Legend
        {

            get
            {
                return Model.Legend;
            }
            set { Model.Legend = value; }
        }

        /// <summary>
        /// To get or set chart area properties of the chart.
        /// Syntax: {chartArea:{background: "#FF0234"}}
        /// Type: <ChartArea>
        /// </summary> 

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotChart Prpoperties")]
        [Description("ChartArea Settings")]
        [Browsable(true)]
        public ChartArea ChartArea
        {

            get
            {
                return Model.ChartArea;
            }
            set { this.Model.ChartArea = value; }
        }

        /// <summary>
        /// To get or set help series options properties of chart series.
        ///
        /// </summary>
        /// <value>commonSeriesOptions</value>
        /// <Type>CommonSeriesOptions</Type>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotChart Properties")]
        [Description("seriesOptions")]
        [Browsable(true)]
        public CommonSeriesOptions CommonSeriesOptions
        {
            // Pass-through to Model; no ViewState copy is kept, so this value is not carried
            // across postbacks by this control.
            get { return Model.CommonSeriesOptions; }
            set { Model.CommonSeriesOptions = value; }
        }

        /// <summary>
        /// To get or set cross hair properties of the chart.
        /// </summary> 
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotChart Properties")]
        [Description("CrossHair Settings")]
        [Browsable(true)]
        public CrossHair CrossHair
        {
            get
            {
                return Model.CrossHair;
            }
            set { this.Model.CrossHair = value; }
        }


        /// <summary>
        /// To get or set PivotChart size properties of the chart.
        /// Type: ModelSize
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotChart Properties")]
        [Description("PivotChart Size")]
        [Browsable(true)]
        public ModelSize Size
        {
            get
            {
                return Model.Size;
            }
            set { this.Model.Size = value; }
        }

        /// <summary>
        /// To add title as string or  an object with title text and its properties.
        /// {: }
        ///Property for Chart title style.
        ///{:style} Chart title text style.
        ///  {:size} Size for chart title text.
        ///   {:fontStyle} StyleName for Chart title text.
        ///    {:fontFamily} FontFamily for chart title text.
        ///     {:fontWeight} FontWeight for chart title text.
        ///     {:color} FontColor for chart title text.
        ///   {:opacity} Opacity for chart title text.
        /// {:absoluteBounds} Absolute bounds for drawing chart title text.
        /// {: / }
        /// {: / }
        ///
        /// {: }
        /// Default:
        /// {
        ///title: {
        ///    text: null,
        ///    style: {
        ///        size: null,
        ///        fontStyle: "",
        ///        fontFamily: "",
        ///        fontWeight: "",
        ///        color: "",
        ///        opacity: null
        ///    
        ///},
        ///
        ///    absoluteBounds: { pointX: null, pointY: null, width: 0, height: 0 }
        /// }
        /// }
        /// A string values refer to chart title text.
        /// Type: String | Object
        /// {: / }
        /// </summary> 
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotChart Properties")]
        [Description("Title Settings")]
        [Browsable(true)]
        public ChartTitle Title
        {
            get
            {
                return Model.Title;
            }
            set { this.Model.Title = value; }
        }



        /// <summary>
        /// To get or set PivotChart Border properties. 
        /// Type: <LayoutBorder>
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotChart Properties")]
        [Browsable(true)]
        [Description("PivotChart Border Settings")]
        [MergableProperty(false)]
        public LayoutBorder Border
        {
            get
            {
                return Model.Border;
            }
            set { this.Model.Border = value; }
        }


        /// <summary>
        /// Allows to set PivotChart Background 
        /// {:}
        /// Syntax: Background = “#FFE111”
        /// {/:}
        /// </summary>
        [Category("PivotChart Properties")]
        [Description("Background Settings")]
        [Browsable(true)]
        public string Background
        {
            // A plain string, not an inner property, so it is written as a markup attribute and
            // passed to Model as given with no color parsing here.
            get
            {
                return Model.Background;
            }
            set { this.Model.Background = value; }
        }



        /// <summary>
        /// Allows users to set zooming.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotChart Properties")]
        [Description("PivotChart Zooming Settings")]
        [MergableProperty(false)]
        [Browsable(true)]
        public Zooming Zooming
        {
            get
            {
                return Model.Zooming;
            }
            set { this.Model.Zooming = value; }
        }

        /***********************************
       FIELDS WONT HAVE TYPE CONVERTER
      ***********************************/

        /// <summary>
        /// To get or set element spacing between chart element and layout boundary.
        /// Type: Number
        /// </summary>   
        [Category("PivotChart Properties")]
        public double ElementSpacing
        {
            // Value types such as this one are stored only in Model; nothing here checks range, so
            // a negative spacing or rotation reaches the client unchanged.
            get
            {
                return Model.ElementSpacing;
            }
            set { Model.ElementSpacing = value; }
        }

        /// <summary>
        /// To get or set chart is responsive for browser resizing.
        /// Set true to make the chart resizable along with the browser window.
        /// Type: Boolean
        /// Default: true
        /// </summary>         
        [Category("PivotChart Properties")]
        [Description("IsResponsive Settings")]
        [Browsable(true)]
        public bool IsResponsive
        {
            get
            {
                return Model.IsResponsive;
            }
            set { Model.IsResponsive = value; }
        }

        /// <summary>
        /// To get or set 3 dimension of the chart.
        /// Default: false.
        /// Type: Boolean
        /// </summary>
        [Category("PivotChart Properties")]
        [Description("Enable3D Settings")]
        [Browsable(true)]
        public bool Enable3D
        {
            get
            {
                return Model.Enable3D;
            }
            set { this.Model.Enable3D = value; }
        }

        /// <summary>
        /// Sets and gets value to enable or disable the context menu.
        /// </summary>    
        [Category("PivotChart Properties")]
        [Description("EnableContextMenu Settings")]
        [Browsable(true)]
        public bool EnableContextMenu
        {
            get
            {
                return Model.EnableContextMenu;
            }
            set { Model.EnableContextMenu = value; }
        }

        /// <summary>
        /// Gets or sets the value that specifies whether to enable the first series(by default) at initail.
        /// when you set false, then series intialization will ignore.
        /// </summary>
        [Category("PivotChart Properties")]
        public bool InitSeriesRender
        {
            get
            {
                return Model.InitSeriesRender;
            }
            set { Model.InitSeriesRender = value; }
        }

        /// <summary>
        /// Set the theme for the chart.
        /// Type: ChartThemes
        ///  default: Material
        /// Themes:
        /// Metro - Apply metro theme for chart.
        ///  MetroDark -  Apply metrodark theme for chart.
        ///  Azure - Apply azure theme for chart. 
        ///   Flatlight - Apply flatlight theme for chart.
        ///    HighContrast - Apply highcontrast theme for chart.
        ///    Material - Apply material theme for chart.
        ///     Fabric - Apply fabric theme for chart.
        /// </summary>
        [Category("PivotChart Properties")]
        public ChartTheme Theme
        {
            get
            {
                return Model.Theme;
            }
            set { Model.Theme = value; }
        }

        /// <summary>
        /// To get or set datamanager url.
        /// Type: String
        /// </summary>    
        [Category("PivotChart Properties")]
        public string Url
        {
            get
            {
                return Model.Url;
            }
            set { Model.Url = value; }
        }

        /// <summary>
        /// To add CSS class name to the chart element for custom styles.
        /// Type: String
        /// </summary>
        [Category("PivotChart Properties")]
        public string CssClass
        {
            get
            {
                return Model.CssClass;
            }
            set { Model.CssClass = value; }

        }

        /// <summary>
        /// To rotate the chart.
        /// Default value: 0.
        /// Type: Number
        /// </summary>    
        [Category("PivotChart Properties")]
        public int Rotation
        {
            get
            {
                return Model.Rotation;
            }
            set { this.Model.Rotation = value; }
        }

        /// <summary>
        /// To set the locale for the control.
        /// Type: String
        /// </summary>
        [Category("PivotChart Properties")]
        public string Locale
        {
            get
            {
                return Model.Locale;
            }
            set { Model.Locale = value; }
        }

        /// <summary>
        /// To get or set back-ground image url.
        /// Type: String
        /// </summary> 
        [Category("PivotChart Properties")]
        public string BackGroundImageUrl
        {
            get
            {
                return Model.BackGroundImageUrl;
            }
            set { Model.BackGroundImageUrl = value; }
        }

        /// <summary>
        /// Sets and gets the color palette for Series in the Chart. 
        /// Default palette:[ '#FF0097', '#00F7FF', '#8400FF', '#FF3800', '#B2FF00', '#FF9400', '#FF00CE', '#0484FF', '#9A00FF', '#FF0000', '#90FF01', '#FFCA01']
        /// Type: { palette: ["red","blue","green"] }
        /// Default value : null
        /// </summary>
        [Category("PivotChart Properties")]
        public List<string> Palette
        {
            get
            {
                // The list instance is shared with Model, so changes made to the returned list
                // change Model.Palette directly.
                return Model.Palette;
            }
            set { Model.Palette = value; }
        }

        /// <summary>
        /// Used to get or set the currrent report.
        /// Type: String
        /// </summary>     
        [Category("PivotChart Properties")]
        public string CurrentReport
        {
            get
            {
                return Model.CurrentReport;
            }
            set { Model.CurrentReport = value; }
        }

        /// <summary>
        /// Used to provide the custom object.
        /// </summary> 
        [Category("PivotChart Properties")]
        [Browsable(false)]
        public Dictionary<string, object> CustomObject
        {
            get
            {
                // The dictionary is handed over by reference; entries added by callers go into
                // Model's dictionary.
                return Model.CustomObject;
            }
            set { Model.CustomObject = value; }
        }

        #endregion

        #region Event

        /// <summary>
        /// Triggers after the drill completed successfully.
        /// </summary>     
        public event PivotChartEventHandler DrillSuccess;

        /// <summary>
        /// Triggers on the Excel exporting.
        /// </summary>
        public event PivotChartEventHandler ServerExcelExporting;

        /// <summary>
        /// Triggers on the PDF exporting.
        /// </summary>
        public event PivotChartEventHandler ServerPDFExporting;

        /// <summary>
        /// Triggers on the word exporting.
        /// </summary>
        public event PivotChartEventHandler ServerWordExporting;

        /// <summary>
        /// Triggers on the image exporting.
        /// </summary>
        public event PivotChartEventHandler ServerImageExporting;

        #endregion

        /// <summary>
        /// List of Server Side events of the control
        /// </summary>
        internal List<string> ServerEvents
        {
            // Builds a fresh list on every read, one client name for each event that has at least
            // one server handler attached. The names must match the EventName cases in
            // PostBackEventHandler, or a postback from the client will find no handler.
            get
            {
                List<string> events = new List<string>();

                if (DrillSuccess != null)
                {
                    events.Add("drillSuccess");
                }

                if (ServerExcelExporting != null)
                {
                    events.Add("excelExport");
                }

                if (ServerPDFExporting != null)
                {
                    events.Add("pdfExport");
                }

                if (ServerWordExporting != null)
                {
                    events.Add("wordExport");
                }

                if (ServerImageExporting != null)
                {
                    events.Add("imageExport");
                }


                // Returns null rather than an empty list when no server handler is attached, so
                // callers must test for null before using the result.
                return events.Count > 0 ? events : null;
            }
        }


        #region Client Side Events
        /// <summary>
        /// Client Side events for PivotChart
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotChart Properties")]
        [Description("Client Side Events")]
        [MergableProperty(false)]
        public PivotChartClientSideEvents ClientSideEvents
        {
            // The setter copies handler names into Model through a private field instance, while
            // the getter returns a separate ViewState-backed instance, so the getter does not
            // reflect what was set.
            set { clientSideEvents.SetValues(Model, value); }
            get
            {
                // Created on first read and stored in ViewState so markup can fill the client
                // event names without a null check.
                var clientSideEvents = (PivotChartClientSideEvents)ViewState["ClientSideEvents"];
                if (clientSideEvents == null)
                {
                    ViewState["ClientSideEvents"] = clientSideEvents = new PivotChartClientSideEvents();
                }
                return clientSideEvents;
            }
        }

        /// <summary>
        /// Used only as the receiver for SetValues in the setter; its own property values are not
        /// read there.
        /// </summary>
        private PivotChartClientSideEvents clientSideEvents = new PivotChartClientSideEvents();

        #endregion
        #region Server Side

        /// <summary>
        /// This event will be triggered on the server side for handling the events which are mapped on the server side.
        /// The object consists of the EventType and the arguments which are related to an event
        /// </summary>
        /// <param name="EventName"> Name of the event arised</param>
        /// <param name="args"> Arguments related to it</param>
        public override void PostBackEventHandler(string EventName, Dictionary<string, object> args)
        {
            // Built before the switch, so an args dictionary without "type" or "args" fails here
            // even for event names that match no case.
            PivotChartEventArgs e = new PivotChartEventArgs(args);
            // Names not listed below are ignored without error. Each case raises its event only
            // when a handler is attached, so an event posted without a handler does nothing.
            switch (EventName)
            {

                case "drillSuccess":
                    if (DrillSuccess != null)
                    {
                        DrillSuccess(this, e);
                    }
                    break;

                case "excelExport":
                    if (ServerExcelExporting != null)
                    {
                        ServerExcelExporting(this, e);
                    }
                    break;

                case "pdfExport":
                    if (ServerPDFExporting != null)
                    {
                        ServerPDFExporting(this, e);
                    }
                    break;

                case "imageExport":
                    if (ServerImageExporting != null)
                    {
                        ServerImageExporting(this, e);
                    }
                    break;

                case "wordExport":
                    if (ServerWordExporting != null)
                    {
                        ServerWordExporting(this, e);
                    }
                    break;

            }
        }


        /// <summary>
        /// This method is used to update the field in the server side model
        /// </summary>
        /// <param name="ClientModel">Consists of the client side fields</param>
        public override void UpdateServerModel(Dictionary<string, object> ClientModel)
        {
            try
            {
                // Only currentReport is copied back from the client model. A missing key or a
                // non-string value throws, and the empty catch swallows it, leaving the previous
                // CurrentReport as it was.
                Model.CurrentReport = (string)ClientModel["currentReport"];

            }
            catch
            {

            }

        }



        #endregion

        #region Events
        /// <summary>
        /// OnInit event triggers when an object is initialized.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }


        /// <summary>
        /// Onload event triggers while an object load
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }



        /// <summary>
        /// Renders the object in the browser.
        /// This method is used to draw the objects in the browser on post back.
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(HtmlTextWriter writer)
        {

            // A new creator is built on every render, so the emitted markup always reflects the
            // current property values.
            var Creator = new PivotChartCreator(this);
            HtmlString writeStr = new HtmlString(Creator.ToHtmlString().ToString());
            writer.Write(writeStr);
            // Base rendering runs after the chart markup is written, so any child output follows
            // the chart container.
            base.Render(writer);
            // Script setup runs after all markup is written, so the element the script targets is
            // already on the page.
            Creator.InitializeScript();

        }


        /// <summary>
        /// LoadViewState loads the changes in the view.
        /// </summary>
        /// <param name="state"></param>
        protected override void LoadViewState(object state)
        {
            Pair pair = state as Pair;
            if (pair != null)
            {
                base.LoadViewState(pair.First);
                Model.CurrentReport = pair.Second as string;
            }
            else
            {
                base.LoadViewState(state);
            }
        }

        /// <summary>
        ///Saving the view, performs the unnecessary calculations once the view has been initialized.
        /// </summary>
        /// <returns></returns>
        protected override object SaveViewState()
        {
            // Only CurrentReport is saved besides the base view state; every other Model property
            // must be set again on each request.
            object baseState = base.SaveViewState();
            return new Pair(baseState, Model.CurrentReport);
        }

        #endregion

        public string Render()
        {
            var Creator = new PivotChartCreator(this);
            // At run time only an empty container carrying the control ID is emitted.
            var result = Creator.CreateContainer(ID).ToHtmlString();
            if (DesignMode)
            {
                // In the designer the full chart markup is produced instead, so a preview is shown
                // without client script.
                result = Creator.ToHtmlString();
            }
            return result;
        }


        /// <summary>
        /// Get the dependent script at design time
        /// </summary>
        /// <returns></returns>
        public override List<string> GetDependentFiles()
        {
            return DependentScripts();
        }

        /// <summary>
        /// Arrange the files in the given order.
        /// </summary>
        public List<string> DependentScripts()
        {
            // The order is the browser load order: each file depends on the ones before it, with
            // core and globalize first and pivotchart last. Reordering the entries can break
            // script initialization.
            return new List<string>()
            {

                "Syncfusion.EJ.Pivot.Resources.common.ej.core.min.js",
                 
                "Syncfusion.EJ.Pivot.Resources.common.ej.globalize.min.js",
                 
                "Syncfusion.EJ.Pivot.Resources.common.ej.data.min.js",
                
                "Syncfusion.EJ.Pivot.Resources.web.ej.tooltip.min.js",
                
                "Syncfusion.EJ.Pivot.Resources.web.ej.dialog.min.js",
                
                "Syncfusion.EJ.Pivot.Resources.web.ej.waitingpopup.min.js",
                
                "Syncfusion.EJ.Pivot.Resources.datavisualization.ej.chart.min.js",
                
                "Syncfusion.EJ.Pivot.Resources.web.ej.olap.base.min.js",
                
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivotanalysis.base.min.js",
                
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivot.common.min.js",
                 
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivotchart.min.js"

            };
        }

        /// <summary>
        /// Specifies the Event Handler for PivotChart class
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void PivotChartEventHandler(object sender, PivotChartEventArgs e);

    }


    #region Event Argument Class
    /// <summary>
    /// Event args which holds the arguments of client side events
    /// </summary>
    public class PivotChartEventArgs : EventArgs
    {
        public string EventType { get; set; }
        public Dictionary<string, object> Arguments { get; set; }
        public PivotChartEventArgs(Dictionary<string, object> args)
        {
            // "type" must be present and not null, or this throws; the value is kept as text.
            EventType = args["type"].ToString();
            // A non-dictionary "args" value yields null here rather than an exception, so handlers
            // must allow a null Arguments.
            Arguments = args["args"] as Dictionary<string, object>;
        }
    }

    #endregion



}
