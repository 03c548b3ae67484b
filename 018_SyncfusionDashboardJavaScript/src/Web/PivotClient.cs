/*
 * Exposes a pivot client as an ASP.NET Web Forms server control. Its scalar properties read and
 * write straight through to the PivotClientProperties instance in Model, while the nested settings
 * objects are created lazily in ViewState. At render time a PivotClientCreator built from the
 * control produces the markup and then initializes its script; the string Render overload returns
 * markup from the same creator for MVC-style use. Client postbacks arrive through
 * PostBackEventHandler, which raises ServerExporting, and UpdateServerModel copies the client's
 * current report back into Model. PivotClientEventArgs unpacks the postback payload, and
 * PivotGaugeClientSideEvents copies gauge handler names onto a gauge model.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using Syncfusion.Dashboard.JavaScript;
using Syncfusion.Dashboard.JavaScript.Models;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    /// <summary>
    /// ParseChildren(true) together with PersistChildren(false) makes nested elements in the page
    /// markup bind to the InnerProperty settings below instead of becoming child controls.
    /// </summary>
    [ToolboxData("<{0}:PivotClient runat=server></{0}:PivotClient>")]
    [ToolboxBitmap(typeof(ResourceFinder), "Syncfusion.EJ.Pivot.Images.PivotClient_ToolBox.png")]
    [ParseChildren(true)]
    [PersistChildren(false)]
    [Designer(typeof(PivotClientDesigner))]
	public class PivotClient: CommonControl
	{
        #region lib-header

        /// <summary>
        /// This is the backing store for the scalar properties below, and each of their getters and
        /// setters is a direct pass-through to it. Assigning a new instance therefore replaces
        /// every such value at once.
        /// </summary>
        public PivotClientProperties Model = new PivotClientProperties();

        [Bindable(true)]
        [Category("PivotClient Properties")]
        public string Url { get { return Model.Url; } set { Model.Url = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        [Localizable(true)]
        public string CssClass { get { return Model.CssClass; } set { Model.CssClass = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        public string Title { get { return Model.Title; } set { Model.Title = value; } }


        [Bindable(true)]
        [Category("OlapClient Properties")]
        public int MemberEditorPageSize { get { return Model.MemberEditorPageSize; } set { Model.MemberEditorPageSize = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        public string Locale { get { return Model.Locale; } set { Model.Locale = value; } }


        [JsonConverter(typeof(StringEnumConverter))]
        [Bindable(true)]
        [Category("PivotClient Properties")]
        public PivotGridLayout GridLayout { get { return Model.GridLayout; } set { Model.GridLayout = value; } }


        [JsonConverter(typeof(StringEnumConverter))]
        [Bindable(true)]
        [Category("PivotClient Properties")]
        public PivotChartType ChartType { get { return Model.ChartType; } set { Model.ChartType = value; } }


        [JsonConverter(typeof(StringEnumConverter))]
        [Bindable(true)]
        [Category("PivotClient Properties")]
        public ClientExportMode ClientExportMode { get { return Model.ClientExportMode; } set { Model.ClientExportMode = value; } }


        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotClient Properties")]
        [Description("Display Settings")]
        [MergableProperty(false)]
        public PivotClientDisplayOptions DisplaySettings
        {
            // On first read the getter creates an empty PivotClientDisplayOptions in ViewState, so
            // it never returns null and markup can fill its fields in place. The setter assigns
            // Model.DisplaySettings instead and does not touch the ViewState entry.
            // ToolbarIconSettings, Size, ServiceMethodSettings and DataSource split their getter
            // and setter the same way.
            get
            {
                if (ViewState["DisplaySettings"] == null) { ViewState["DisplaySettings"] = new PivotClientDisplayOptions();}
                return (PivotClientDisplayOptions)ViewState["DisplaySettings"];
            }set { Model.DisplaySettings=value;}
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotClient Properties")]
        [Description("Toolbar Icon Settings")]
        [MergableProperty(false)]
        public PivotClientToolbarIconSettings ToolbarIconSettings
        {
            get
            {
                if (ViewState["ToolbarIconSettings"] == null) { ViewState["ToolbarIconSettings"] = new PivotClientToolbarIconSettings();}
                return (PivotClientToolbarIconSettings)ViewState["ToolbarIconSettings"];
            }set { Model.ToolbarIconSettings=value;}
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotClient Properties")]
        [Description("Size")]
        [MergableProperty(false)]
        public PivotClientSize Size
        {
            get
            {
                if (ViewState["Size"] == null) { ViewState["Size"] = new PivotClientSize();}
                return (PivotClientSize)ViewState["Size"];
            }set { Model.Size=value;}
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("PivotClient Properties")]
        [Description("WCF Service Methods")]
        [MergableProperty(false)]
        public PivotClientServiceMethods ServiceMethodSettings
        {
            get
            {
                if (ViewState["ServiceMethodSettings"] == null) { ViewState["ServiceMethodSettings"] = new PivotClientServiceMethods();}
                return (PivotClientServiceMethods)ViewState["ServiceMethodSettings"];
            }set { Model.ServiceMethodSettings=value;}
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("Event Settings")]
        [Description("Client side events initilization")]
        [MergableProperty( false )]
        public PivotClientClientSideEvents ClientSideEvents
        {
        // The getter uses the same lazy ViewState creation as the other settings. The setter does
        // not store value itself; it passes Model and value to SetValues on the private
        // clientSideEvents instance.
        get
        {
        if (ViewState["ClientSideEvents"] == null) { ViewState["ClientSideEvents"] = new PivotClientClientSideEvents();}
        return (PivotClientClientSideEvents)ViewState["ClientSideEvents"];
        }
        set { 
        clientSideEvents.SetValues(Model, value);
        }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("Data Source")]
        [Description("Data Source initilization")]
        [MergableProperty( false )]
        public PivotDataSource DataSource
        {
        get
        {
        if (ViewState["DataSource"] == null) { ViewState["DataSource"] = new PivotDataSource();}
        return (PivotDataSource)ViewState["DataSource"];
        }
        set { 
        Model.DataSource=value;
        }
        }
        
         [Category("PivotClient Properties")]
        [Browsable(false)]
        public Dictionary<string, object> CustomObject
        {
            get { return Model.CustomObject; }
            set { Model.CustomObject = value; }
        }


        [Bindable(true)]
        [Category("OlapClient Properties")]
        public bool EnableMemberEditorPaging { get { return Model.EnableMemberEditorPaging; } set { Model.EnableMemberEditorPaging = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        public bool EnableMeasureGroups { get { return Model.EnableMeasureGroups; } set { Model.EnableMeasureGroups = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        public bool IsResponsive { get { return Model.IsResponsive; } set { Model.IsResponsive = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        public bool EnableDeferUpdate { get { return Model.EnableDeferUpdate; } set { Model.EnableDeferUpdate = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        public bool EnableAdvancedFilter { get { return Model.EnableAdvancedFilter; } set { Model.EnableAdvancedFilter = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        public bool EnablePivotTreeMap { get { return Model.EnablePivotTreeMap; } set { Model.EnablePivotTreeMap = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        public bool EnableRTL { get { return Model.EnableRTL; } set { Model.EnableRTL = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        public bool EnableSplitter { get { return Model.EnableSplitter; } set { Model.EnableSplitter = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        public bool EnableToolBar { get { return Model.EnableToolBar; } set { Model.EnableToolBar = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        public bool EnablePaging { get { return Model.EnablePaging; } set { Model.EnablePaging = value; } }


        [Bindable(true)]
        [Category("PivotClient Properties")]
        public bool EnableVirtualScrolling { get { return Model.EnableVirtualScrolling; } set { Model.EnableVirtualScrolling = value; } }


		public delegate void PivotClientEventHandler(object sender, PivotClientEventArgs e);
        /// <summary>
        /// PostBackEventHandler raises this for the "pivotClientExport" event. Whether a handler is
        /// attached also decides what ServerEvents reports.
        /// </summary>
        public event  PivotClientEventHandler ServerExporting;


        /// <summary>
        /// Lists the client event names that have a server-side handler: only "pivotClientExport",
        /// which is added when ServerExporting has a subscriber. When nothing is subscribed it
        /// returns null rather than an empty list, so callers must check for null.
        /// </summary>
        internal List<string> ServerEvents
        {
            get
            {
                List<string> Events = new List<string>();
				if (ServerExporting != null) { Events.Add("pivotClientExport"); }
                return (Events.Count > 0) ? Events : null;
            }
        }

        /// <summary>
        /// Dispatches a client postback by name. The event args are built before the name is
        /// checked, so args must hold a "type" key for any EventName. Other names, or
        /// "pivotClientExport" with no subscriber, are ignored.
        /// </summary>
        public override void PostBackEventHandler(string EventName, Dictionary<string, object> args)
        {
            PivotClientEventArgs ev = new PivotClientEventArgs(args);
			if( EventName == "pivotClientExport" && ServerExporting != null ) { ServerExporting(this, ev); }
        }

        public override void UpdateServerModel(Dictionary<string, object> ClientModel)
        {
			// Copies the client's "currentReport" into Model.CurrentReport. Any failure, such as a
			// missing key, a non-string value or a null dictionary, is swallowed and leaves the
			// previous report in place. A key that is present with a null value sets the report to
			// null.
			try { Model.CurrentReport = (string)ClientModel["currentReport"] ; } catch {}
        }

        #endregion

		#region "Overrides"
		/// <summary>
		/// Serves only as the receiver for the SetValues call in the ClientSideEvents setter. It is
		/// a different object from the one the getter keeps in ViewState.
		/// </summary>
		private PivotClientClientSideEvents clientSideEvents = new PivotClientClientSideEvents();

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
          }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

         }

        /// <summary>
        /// Each render builds a new creator. It writes the creator's full markup first, then the
        /// base rendering, and calls InitializeScript last, after the markup is already in the
        /// writer.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            PivotClientCreator ejPivotClientControl = new PivotClientCreator(this);
            HtmlString html = new HtmlString(ejPivotClientControl.ToHtmlString());
            writer.Write(html);
            base.Render(writer);
            ejPivotClientControl.InitializeScript();
        }

        #endregion



        #region "AspMvc Integration"

        /// <summary>
        /// Outside the designer this returns only the container element carrying the control's ID.
        /// In design mode the container markup is still built but discarded, and the creator's full
        /// markup is returned instead.
        /// </summary>
        public string Render()
        {
            PivotClientCreator ejPivotClientControl = new PivotClientCreator(this);
            string markup = ejPivotClientControl.CreateContainer(this.ID).ToHtmlString();
            if (this.DesignMode)
            {
                markup = ejPivotClientControl.ToHtmlString();
            }
            return markup;
        }
        #endregion

        #region "JavaScript Files"

        public override List<string> GetDependentFiles()
        {
            return DependentScripts();
        }

        /// <summary>
        /// Returns a new list on each call, so callers may change it without affecting one another.
        /// The embedded resource names run from the shared core scripts, through the widgets and
        /// chart, to the pivot grid and pivot client scripts last.
        /// </summary>
        public List<string> DependentScripts()
        {
            return new List<string>()
            {
	 		    "Syncfusion.EJ.Pivot.Resources.common.ej.core.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.common.ej.globalize.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.common.ej.data.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.common.ej.draggable.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.common.ej.scroller.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.tooltip.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.button.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.checkbox.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.dialog.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.dropdownlist.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.maskedit.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.tab.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.toolbar.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.treeview.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.waitingpopup.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.datavisualization.ej.chart.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.olap.base.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.pivotanalysis.base.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.pivot.common.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.pivotchart.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.pivotgrid.min.js" ,
			    "Syncfusion.EJ.Pivot.Resources.web.ej.pivotclient.min.js"
            };
        }
        #endregion
    }

	/// <summary>
    /// Represents the event arguments of the pivotclient server event handler.
    /// </summary>
    public class PivotClientEventArgs : EventArgs
    {
        /// <summary>
        /// Gets and sets the ID of the event.
        /// </summary>
        public string EventType { get; set; }

        /// <summary>
        /// Gets and sets client models planned to send across.
        /// </summary>
	    public Dictionary<string, object> Arguments { get; set; }

        /// <summary>
        /// args must contain both "type" and "args". A missing key throws KeyNotFoundException, and
        /// a null "type" value throws NullReferenceException. If "args" is not a
        /// Dictionary&lt;string, object&gt;, Arguments becomes null instead of throwing.
        /// </summary>
        public PivotClientEventArgs(Dictionary<string, object> args)
        {
            EventType = args["type"].ToString();
            Arguments = args["args"] as Dictionary<string, object>;
        }
    }

    /// <summary>
    /// Represents the settings of client side events of the component.
    /// </summary>	
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotGaugeClientSideEvents
    {
        /// <summary>
        /// Each property holds the name of a client-side handler as a string. NotifyParentProperty
        /// lets the designer refresh the parent property when one of them changes.
        /// </summary>
        [Browsable(true)][NotifyParentProperty(true)]
        public string BeforeServiceInvoke { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string AfterServiceInvoke { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string RenderSuccess { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string RenderFailure { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string DrawTicks { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string DrawLabels { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string DrawPointerCap { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string RenderComplete { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string DrawRange { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string DrawCustomLabel { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string DrawIndicators { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string MouseClick { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string MouseClickMove { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string MouseClickUp { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string Destroy { get; set; }
        [Browsable(true)][NotifyParentProperty(true)]
        public string Load { get; set; }
        /// <summary>
        /// Copies all sixteen handler names from events onto propModel and returns that same
        /// propModel, so the call can be chained. It reads only its events argument and ignores
        /// this instance's values; a null propModel or events throws NullReferenceException. For
        /// example, if events.Load is "onLoad" then propModel.Load becomes "onLoad", and any unset
        /// property copies null over whatever propModel held.
        /// </summary>
        public Syncfusion.Dashboard.JavaScript.Olap.Models.PivotGaugeProperties SetValues(Syncfusion.Dashboard.JavaScript.Olap.Models.PivotGaugeProperties propModel, PivotGaugeClientSideEvents events)
        {
            propModel.BeforeServiceInvoke = events.BeforeServiceInvoke;
            propModel.AfterServiceInvoke = events.AfterServiceInvoke;
            propModel.RenderSuccess = events.RenderSuccess;
            propModel.RenderComplete = events.RenderComplete;
            propModel.RenderFailure = events.RenderFailure;
            propModel.DrawTicks = events.DrawTicks;
            propModel.DrawLabels = events.DrawLabels;
            propModel.DrawPointerCap = events.DrawPointerCap;
            propModel.RenderComplete = events.RenderComplete;
            propModel.DrawRange = events.DrawRange;
            propModel.DrawCustomLabel = events.DrawCustomLabel;
            propModel.DrawIndicators = events.DrawIndicators;
            propModel.MouseClick = events.MouseClick;
            propModel.MouseClickMove = events.MouseClickMove;
            propModel.MouseClickUp = events.MouseClickUp;
            propModel.Destroy = events.Destroy;
            propModel.Load = events.Load;
            return propModel;
        }
    }
}
