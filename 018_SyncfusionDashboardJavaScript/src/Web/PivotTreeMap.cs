/*
 * Defines the server control for the pivot tree map widget, most of whose settings forward to a
 * PivotTreeMapProperties model. The file also holds the event-argument type for its postbacks and,
 * in the Olap namespace, the client-event holder used by PivotSchemaDesigner. A drillSuccess
 * postback enters through PostBackEventHandler and reaches DrillSuccess subscribers, and
 * ServerEvents advertises that subscription to the creator. UpdateServerModel pulls the current
 * report back from the client model. Rendering builds a PivotTreeMapCreator over the control, and
 * GetDependentFiles appends the tree map's script resources to the base list.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using Syncfusion.Dashboard.JavaScript.Models;
using System.Drawing;
using Syncfusion.Dashboard.JavaScript;


namespace Syncfusion.Dashboard.JavaScript.Web
{
    /// <summary>
    /// The PivotTreeMap control is used to visualize both the hierarchical and quantitative data in form of nested rectangles.
    /// </summary>
    /// <seealso cref="System.Web.UI.WebControls.WebControl" />
    [ToolboxBitmap(typeof(ResourceFinder), "Syncfusion.EJ.Pivot.Images.PivotTreeMap_ToolBox.png")]
    [ToolboxData("<{0}:PivotTreeMap runat=server></{0}:PivotTreeMap>")]
    [Designer(typeof(PivotTreeMapDesigner))]
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class PivotTreeMap : CommonControl
    {
        #region Properties

        /// <summary>
        /// Service Methods
        /// <see cref="PivotTreeMapServiceMethods"/>
        /// </summary>
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        [Category("PivotTreeMap Properties")]
        [Description("WCF Service Methods")]        
        [MergableProperty(false)]
        public PivotTreeMapServiceMethods ServiceMethodSettings
        {
            // The getter hands back a ViewState-held instance, creating and storing an empty one
            // on first access so inner-property markup has an object to fill; the setter instead
            // assigns Model.ServiceMethodSettings.
            get
            {

                var settings = this.ViewState["ServiceMethodSettings"] as PivotTreeMapServiceMethods;
                if (settings == null)
                {
                    this.ViewState["ServiceMethodSettings"] = settings = new PivotTreeMapServiceMethods();
                }
                return settings;
            }
            set
            {
                Model.ServiceMethodSettings = value;
            }
        }       
   
        /// <summary>
        /// ClientSideEvents
        /// <see cref="PivotTreeMapClientSideEvents"/>
        /// </summary>
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        [Category("PivotTreeMap Properties")]
        [Description("Client Side Events")]
        [MergableProperty(false)]
        public PivotTreeMapClientSideEvents ClientSideEvents
        {
            get
            {
                // Same lazy pattern: the first read stores a new empty instance under the
                // "ClientSideEvents" key.
                var clientSideEvents = this.ViewState["ClientSideEvents"] as PivotTreeMapClientSideEvents;
                if (clientSideEvents == null)
                {
                    this.ViewState["ClientSideEvents"] = clientSideEvents = new PivotTreeMapClientSideEvents();
                }
                return clientSideEvents;
            }
            set
            {
                // The clientSideEvents field serves only as the receiver; SetValues copies all
                // eight handler names from value into Model, so a null value throws.
                clientSideEvents.SetValues(Model, value);
            }
        }       

        /// <summary>
        /// DataSource property for PivotTreeMap widget
        /// <see cref="PivotDataSource"/>
        /// </summary>
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        [Category("Data Source")]
        [Description("Data Source initilization")]
        [MergableProperty(false)]
        public PivotDataSource DataSource
        {
            get
            {
                // Returns the ViewState copy created on first read; assignment goes to
                // Model.DataSource instead.
                var dataSource = this.ViewState["DataSource"] as PivotDataSource;
                if (dataSource == null)
                {
                    this.ViewState["DataSource"] = dataSource = new PivotDataSource();
                }
                return dataSource;
            }
            set 
            {
                Model.DataSource = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is responsive.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is responsive; otherwise, <c>false</c>.
        /// </value>
        [Category("PivotTreeMap Properties")]
        [Description("IsResponsive Settings")]
        [Browsable(true)]
        public bool IsResponsive
        {
            get { return Model.IsResponsive; }
            set { Model.IsResponsive = value; }

        }        
        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        /// <value>
        /// The url.
        /// </value>
        [Category("PivotTreeMap Properties")]
        public string Url { get { return Model.Url; } set { Model.Url = value; } }

        [Category("PivotTreeMap Properties")]
        public string CssClass { get { return Model.CssClass; } set { Model.CssClass = value; } }

        [Category("PivotTreeMap Properties")]
        public string Locale { get { return Model.Locale; } set { Model.Locale = value; } }

        /// <summary>
        /// Gets or sets the custom object.
        /// </summary>
        /// <value>
        /// The custom object.
        /// </value>
        [Category("PivotTreeMap Properties")]
        [Browsable(false)]
        public Dictionary<string, object> CustomObject
        {
            // Browsable(false) keeps this dictionary out of the property grid; it is still read
            // and written through Model.
            get { return Model.CustomObject; }
            set { Model.CustomObject = value; }
        }


        #endregion

        #region Public members
       
       /// <summary>
       /// Shared store for the forwarding properties and for CurrentReport as updated from the
       /// client; PivotTreeMapCreator returns this same instance as its Model.
       /// </summary>
       public PivotTreeMapProperties Model = new PivotTreeMapProperties();
       private PivotTreeMapClientSideEvents clientSideEvents = new PivotTreeMapClientSideEvents();
        #endregion


        #region Constructor
        public PivotTreeMap()
        {
            
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// Signature used by DrillSuccess; handlers receive this control and the arguments parsed
        /// from the postback payload.
        /// </summary>
        public delegate void PivotTreeMapEventHandler(object sender, PivotTreeMapEventArgs e);
        #endregion

        #region Server events
        
        /// <summary>
        ///PivotTreeMap server-side event is triggered when the drill process is success
        /// </summary>
        public event PivotTreeMapEventHandler DrillSuccess;
        internal List<string> ServerEvents
        {
            get
            {
                // Yields null rather than an empty list when nothing is subscribed; with a
                // DrillSuccess handler attached it holds the single name "drillSuccess", which the
                // creator copies when it is constructed.
                var ServerEvents = new List<string>();
                if (DrillSuccess != null)
                {
                    ServerEvents.Add("drillSuccess");
                }
                return ServerEvents.Count > 0 ? ServerEvents : null;
            }
        }
        #endregion

       
        #region PostBack Events
        public override void PostBackEventHandler(string EventName, Dictionary<string, object> args)
        {
            // Building the args first means a payload without a "type" key throws before the name
            // is compared. Only "drillSuccess" with at least one subscriber raises DrillSuccess;
            // any other name is ignored.
            PivotTreeMapEventArgs pivotTreeMapEventArgs = new PivotTreeMapEventArgs(args);
            if (EventName == "drillSuccess" && DrillSuccess != null)
            {
                DrillSuccess(this, pivotTreeMapEventArgs);
            }
        }
        #endregion

        #region Server Model Updations
        
        public override void UpdateServerModel(Dictionary<string, object> ClientModel)
        {
            // A missing "currentReport" key or a non-string value throws inside the try and is
            // swallowed, leaving CurrentReport unchanged; a null value is assigned as null.
            try
            {
                this.Model.CurrentReport = (string)ClientModel["currentReport"];
            }
            catch { }

        }
        #endregion
       
        #region Initialization

        protected override void OnInit(EventArgs e)
        {
            
            base.OnInit(e);
        }
       
        #endregion
       
        #region Life cycle events
        protected override void OnLoad(EventArgs e)
        {
            
            base.OnLoad(e);
        }
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

        }
       
        #endregion
      
        #region Rendering
        protected override void Render(HtmlTextWriter writer)
        {
            // Same order as the other controls: creator markup first, then base output, then
            // script initialization.
            PivotTreeMapCreator creator = new PivotTreeMapCreator(this);
            HtmlString container = new HtmlString(creator.ToHtmlString().ToString());
            writer.Write(container);
            base.Render(writer);
            creator.InitializeScript();
        }

        /// <summary>
        /// Render control in HTML
        /// </summary>
        public string Render()
        {
            // Returns the creator's container div, so ID "treemap1" gives an empty div with id
            // treemap1; in design mode the full ToHtmlString output replaces it.
            PivotTreeMapCreator creator = new PivotTreeMapCreator(this);
            string html = creator.CreateContainer(this.ID).ToHtmlString();
            if (DesignMode)
            {
                html = creator.ToHtmlString();
            }
            return html;
        }
      
        #endregion

        #region Get all dependent files
       
        /// <summary>
        /// Retrieves the list of js and css dependents files that are to be registered
        /// </summary>
        public override List<string> GetDependentFiles()
        {
            // Base entries come first, followed by the nine tree map scripts in the listed order.
            var res = base.GetDependentFiles();
            res.AddRange(DependentScripts());
                      
            return res;
        }
       
        /// <summary>
        /// Retrieves the list of js files that are to be registered
        /// </summary>
        public List<string> DependentScripts()
        {            
            // A new list on every call; the shared ej scripts precede the tree map visualization,
            // and the pivot tree map script comes last.
            return new List<string>
            {
                "Syncfusion.EJ.Pivot.Resources.common.ej.core.min.js",
                "Syncfusion.EJ.Pivot.Resources.common.ej.data.min.js",
                "Syncfusion.EJ.Pivot.Resources.common.ej.globalize.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.tooltip.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.dialog.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.waitingpopup.min.js",                
                "Syncfusion.EJ.Pivot.Resources.datavisualization.ej.treemap.min.js",               
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivot.common.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivottreemap.min.js",                
            };
        }
        #endregion
    }
    #region Custom EventArgs

    /// <summary>
    /// Class PivotTreeMapEventArgs.
    /// </summary>
    public class PivotTreeMapEventArgs : EventArgs
    {
        public string EventType { get; set; }
        public Dictionary<string, object> Arguments { get; set; }
        /// <summary>
        /// EventType comes from args["type"] via ToString, so a missing key throws
        /// KeyNotFoundException and a null value throws NullReferenceException.
        /// </summary>
        public PivotTreeMapEventArgs(Dictionary<string, object> args)
        {
            this.EventType = args["type"].ToString();
            // An "args" entry that is not a Dictionary<string, object> leaves Arguments null
            // instead of throwing; a missing key still throws.
            this.Arguments = args["args"] as Dictionary<string, object>;
        }
    }    
    #endregion
}

namespace Syncfusion.Dashboard.JavaScript.Web.Olap
{
    /// <summary>
    /// ExpandableObjectConverter lets the property grid expand the two handler names inline under
    /// ClientSideEvents.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotSchemaDesignerClientSideEvents
    {
        /// <summary>
        /// Triggers before the server is invoked
        /// <see cref="PivotSchemaDesignerProperties.BeforeServiceInvoke"/>
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string BeforeServiceInvoke { get; set; }

        /// <summary>
        /// Triggers when the request has been successfully accomplished.
        /// <see cref="PivotSchemaDesignerProperties.AfterServiceInvoke"/>
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string AfterServiceInvoke { get; set; }

        /// <summary>
        /// Copies both handler names onto propModel and returns that same instance; only the values
        /// of events are used, never the receiver's own.
        /// </summary>
        public PivotSchemaDesignerProperties SetValues(PivotSchemaDesignerProperties propModel, PivotSchemaDesignerClientSideEvents events)
        {

            propModel.AfterServiceInvoke = events.AfterServiceInvoke;
            propModel.BeforeServiceInvoke = events.BeforeServiceInvoke;
            return propModel;
        }
    }
}
