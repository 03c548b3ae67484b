/*
 * Defines a Web Forms pivot grid control whose settings live in a public PivotGridProperties
 * model, with most page-facing properties reading and writing that model directly. At render time
 * a PivotGridCreator is built from the control and takes its ID, ClientID, UniqueID, model and
 * list of server event names, then writes the markup. Postbacks come back through
 * PostBackEventHandler, which routes a client event name to the matching .NET event using the same
 * names ServerEvents reports. UpdateServerModel copies the client's current report into the model.
 * A designer and an action list supply the design-time image and a CssClass shortcut.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

#region Namespace
using Syncfusion.Dashboard.JavaScript.Base;
using Syncfusion.Dashboard.JavaScript.Shared;
using Syncfusion.Dashboard.JavaScript;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using Syncfusion.Dashboard.JavaScript.Models;
using System.Drawing.Design;
using System.Drawing;
using System.Reflection;
using System.Linq.Expressions;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
#endregion

namespace Syncfusion.Dashboard.JavaScript.Web
{
    #region Pivot GridDesigner

    // Markup written in the tag body is parsed into the settings properties rather than into child
    // controls, because of ParseChildren(true) and PersistChildren(false).
    [ToolboxBitmap(typeof(ResourceFinder), "Syncfusion.EJ.Pivot.Images.PivotGrid_ToolBox.png")]
    [ToolboxData("<{0}:PivotGrid runat=server></{0}:PivotGrid>")]
    [Designer(typeof(PivotGridDesigner))]
    [ParseChildren(true)]
    [PersistChildren(false)]
    #endregion
    public class PivotGrid : CommonControl
    {
        /// <summary>
        /// Single store for the settings that most properties below read and write. The creator
        /// returns this same object as its Model, so whatever is set here before rendering is what
        /// the creator works from.
        /// </summary>
        public PivotGridProperties Model = new PivotGridProperties();

        #region Public Properties

        /// <summary>
        /// Each simple property below is a plain pass-through to the field of the same name on
        /// Model, with no checks or defaults of its own. Any default comes from
        /// PivotGridProperties.
        /// </summary>
        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public string Url
        {
            set { Model.Url = value; }
            get { return Model.Url; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public string Locale
        {
            set { Model.Locale = value; }
            get { return Model.Locale; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public string PivotTableFieldListID
        {
            set { Model.PivotTableFieldListID = value; }
            get { return Model.PivotTableFieldListID; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        [DefaultValue("")]
        [Localizable(true)]
        [Browsable(true)]
        [JsonProperty("cssClass")]
        public string CssClass
        {
            set { Model.CssClass = value; }
            get { return Model.CssClass; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        [JsonConverter(typeof(StringEnumConverter))]
        public Syncfusion.Dashboard.JavaScript.PivotGridLayout Layout
        {
            set { Model.Layout = value; }
            get { return Model.Layout; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableCellContext
        {
            set { Model.EnableCellContext = value; }
            get { return Model.EnableCellContext; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnablePivotFieldList
        {
            set { Model.EnablePivotFieldList = value; }
            get { return Model.EnablePivotFieldList; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableCellSelection
        {
            set { Model.EnableCellSelection = value; }
            get { return Model.EnableCellSelection; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableVirtualScrolling
        {
            set { Model.EnableVirtualScrolling = value; }
            get { return Model.EnableVirtualScrolling; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableAdvancedFilter
        {
            set { Model.EnableAdvancedFilter = value; }
            get { return Model.EnableAdvancedFilter; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnablePaging
        {
            set { Model.EnablePaging = value; }
            get { return Model.EnablePaging; }
        }
        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool IsResponsive
        {
            set { Model.IsResponsive = value; }
            get { return Model.IsResponsive; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableConditionalFormatting
        {
            set { Model.EnableConditionalFormatting = value; }
            get { return Model.EnableConditionalFormatting; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableCellEditing
        {
            set { Model.EnableCellEditing = value; }
            get { return Model.EnableCellEditing; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableCellDoubleClick
        {
            set { Model.EnableCellDoubleClick = value; }
            get { return Model.EnableCellDoubleClick; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableDrillThrough
        {
            set { Model.EnableDrillThrough = value; }
            get { return Model.EnableDrillThrough; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableRTL
        {
            set { Model.EnableRTL = value; }
            get { return Model.EnableRTL; }
        }

        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableContextMenu
        {
            set { Model.EnableContextMenu = value; }
            get { return Model.EnableContextMenu; }
        }
        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableColumnResizing
        {
            set { Model.EnableColumnResizing = value; }
            get { return Model.EnableColumnResizing; }
        }

        [Category("PivotGrid Properties")]
        public bool EnableToolTip
        {
            set { Model.EnableToolTip = value; }
            get { return Model.EnableToolTip; }
        }

        [Category("PivotGrid Properties")]
        public bool EnableToolTipAnimation
        {
            set { Model.EnableToolTipAnimation = value; }
            get { return Model.EnableToolTipAnimation; }
        }

        [Category("PivotGrid Properties")]
        public bool EnableColumnGrandTotal
        {
            set { Model.EnableColumnGrandTotal = value; }
            get { return Model.EnableColumnGrandTotal; }
        }

        [Category("PivotGrid Properties")]
        public bool EnableRowGrandTotal
        {
            set { Model.EnableRowGrandTotal = value; }
            get { return Model.EnableRowGrandTotal; }
        }

        [Category("PivotGrid Properties")]
        public bool EnableCollapseByDefault
        {
            set { Model.EnableCollapseByDefault = value; }
            get { return Model.EnableCollapseByDefault; }
        }

        [Category("PivotGrid Properties")]
        public bool EnableGrandTotal
        {
            set { Model.EnableGrandTotal = value; }
            get { return Model.EnableGrandTotal; }
        }

        [Category("PivotGrid Properties")]
        public bool EnableJSONRendering
        {
            set { Model.EnableJSONRendering = value; }
            get { return Model.EnableJSONRendering; }
        }

        [Category("PivotGrid Properties")]
        public bool EnableGroupingBar
        {
            set { Model.EnableGroupingBar = value; }
            get { return Model.EnableGroupingBar; }
        }

        [Category("PivotGrid Properties")]
        public bool EnableDeferUpdate
        {
            set { Model.EnableDeferUpdate = value; }
            get { return Model.EnableDeferUpdate; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("Hyperlink Settings")]
        [Description("Configuring hyperlink settings")]
        [MergableProperty(false)]
        public HyperlinkSettings HyperlinkSettings
        {
            // Reads the instance cached in ViewState under "HyperlinkSettings". On first access it
            // creates an empty one and caches it, so repeated gets return the same object and
            // never null.
            get
            {
                HyperlinkSettings hyperlinkSettings = (HyperlinkSettings)this.ViewState["HyperlinkSettings"];

                if (hyperlinkSettings == null)
                {
                    hyperlinkSettings = new HyperlinkSettings();
                    this.ViewState["HyperlinkSettings"] = hyperlinkSettings;
                }
                return hyperlinkSettings;
            }
            set
            {
                this.Model.HyperlinkSettings = value;
            }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("FrozenHeader Settings")]
        [Description("Configuring forzenheader settings")]
        [MergableProperty(false)]
        public FrozenHeaderSettings FrozenHeaderSettings
        {
            // Same lazy ViewState pattern as HyperlinkSettings, under the key
            // "FrozenHeaderSettings": created empty on first read, then reused.
            get
            {
                FrozenHeaderSettings forzenHeaderSettings = (FrozenHeaderSettings)this.ViewState["FrozenHeaderSettings"];

                if (forzenHeaderSettings == null)
                {
                    forzenHeaderSettings = new FrozenHeaderSettings();
                    this.ViewState["FrozenHeaderSettings"] = forzenHeaderSettings;
                }
                return forzenHeaderSettings;
            }
            set
            {
                this.Model.FrozenHeaderSettings = value;
            }
        }


        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("ConditionalFormat Settings")]
        [Description("Configuring conditionalformat settings")]
        [MergableProperty(false)]
        public ConditionalFormatSettings ConditionalFormatSettings
        {
            // Lazily creates and caches an empty ConditionalFormatSettings in ViewState under
            // "ConditionalFormatSettings", so the getter never returns null.
            get
            {
                ConditionalFormatSettings conditionalSettings = (ConditionalFormatSettings)this.ViewState["ConditionalFormatSettings"];

                if (conditionalSettings == null)
                {
                    conditionalSettings = new ConditionalFormatSettings();
                    this.ViewState["ConditionalFormatSettings"] = conditionalSettings;
                }
                return conditionalSettings;
            }
            set
            {
                this.Model.ConditionalFormatSettings = value;
            }
        }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("ValueSort Settings")]
        [Description("Configuring valuesort settings")]
        [MergableProperty(false)]
        public ValueSortSettings ValueSortSettings
        {
            // Lazily creates and caches an empty ValueSortSettings in ViewState under
            // "ValueSortSettings" on first read.
            get
            {
                ValueSortSettings ValuesortSettings = (ValueSortSettings)this.ViewState["ValueSortSettings"];

                if (ValuesortSettings == null)
                {
                    ValuesortSettings = new ValueSortSettings();
                    this.ViewState["ValueSortSettings"] = ValuesortSettings;
                }
                return ValuesortSettings;
            }
            set
            {
                this.Model.ValueSortSettings = value;
            }
        }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("Service method Settings")]
        [Description("Service methods initilization")]
        [MergableProperty(false)]
        public PivotGridServiceMethods ServiceMethodSettings
        {
            // Lazily creates and caches an empty PivotGridServiceMethods in ViewState under
            // "ServiceMethodSettings", so callers can fill in its members without a null check.
            get
            {
                PivotGridServiceMethods serviceMethodSettings = (PivotGridServiceMethods)this.ViewState["ServiceMethodSettings"];

                if (serviceMethodSettings == null)
                {
                    serviceMethodSettings = new PivotGridServiceMethods();
                    this.ViewState["ServiceMethodSettings"] = serviceMethodSettings;
                }
                return serviceMethodSettings;
            }
            set
            {
                this.Model.ServiceMethodSettings = value;
            }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("Data Source")]
        [Description("Data Source initilization")]
        [MergableProperty(false)]
        public PivotDataSource DataSource
        {
            // Lazily creates and caches an empty PivotDataSource in ViewState under "DataSource"
            // on first read.
            get
            {
                PivotDataSource dataSource = (PivotDataSource)this.ViewState["DataSource"];

                if (dataSource == null)
                {
                    dataSource = new PivotDataSource();
                    this.ViewState["DataSource"] = dataSource;
                }
                return dataSource;
            }
            set
            {
                this.Model.DataSource = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid and from data binding, so this dictionary can only be set
        /// in code.
        /// </summary>
        [Category("PivotGrid Properties")]
        [Browsable(false)]
        [Bindable(false)]
        public Dictionary<string, object> CustomObject
        {
            set { Model.CustomObject = value; }
            get { return Model.CustomObject; }
        }

        /// <summary>
        /// Hidden from the property grid and from data binding like CustomObject. Like the other
        /// simple properties, it reads and writes Model.
        /// </summary>
        [Category("PivotGrid Properties")]
        [Browsable(false)]
        [Bindable(false)]
        public Dictionary<string, object> JSONRecords
        {
            set { Model.JSONRecords = value; }
            get { return Model.JSONRecords; }
        }
        #endregion
        #region New Event

        public delegate void PivotGridEventHandler(Object sender, PivotGridEventArgs e);

        public event PivotGridEventHandler DrillSuccess;

        public event PivotGridEventHandler ValueCellHyperlinkClick;

        public event PivotGridEventHandler RowHeaderHyperlinkClick;

        public event PivotGridEventHandler ColumnHeaderHyperlinkClick;

        public event PivotGridEventHandler SummaryCellHyperlinkClick;

        public event PivotGridEventHandler CellContext;

        public event PivotGridEventHandler CellSelection;

        public event PivotGridEventHandler ServerExcelExporting;

        public event PivotGridEventHandler ServerPDFExporting;

        public event PivotGridEventHandler ServerWordExporting;

        public event PivotGridEventHandler ServerCSVExporting;

        /// <summary>
        /// Builds a fresh list on every read, containing the client-side event name for each server
        /// event that has at least one subscriber, in the order of the checks below. For example,
        /// if only CellSelection and ServerPDFExporting are handled, the result is
        /// ["valueCellClick", "pdfExport"]. These names must match the case labels in
        /// PostBackEventHandler.
        /// </summary>
        internal List<string> ServerEvents
        {
            get
            {
                List<string> serverEvents = new List<string>();

                if (DrillSuccess != null)
                    serverEvents.Add("drillSuccess");
                if (ValueCellHyperlinkClick != null)
                    serverEvents.Add("valueCellHyperlinkClick");
                if (RowHeaderHyperlinkClick != null)
                    serverEvents.Add("rowHeaderHyperlinkClick");
                if (ColumnHeaderHyperlinkClick != null)
                    serverEvents.Add("columnHeaderHyperlinkClick");
                if (SummaryCellHyperlinkClick != null)
                    serverEvents.Add("summaryCellHyperlinkClick");
                if (CellContext != null)
                    serverEvents.Add("cellContext");
                // The CellSelection event is reported under the client name "valueCellClick", not
                // a name based on its own.
                if (CellSelection != null)
                    serverEvents.Add("valueCellClick");
                if (ServerExcelExporting != null)
                    serverEvents.Add("excelExport");
                if (ServerPDFExporting != null)
                    serverEvents.Add("pdfExport");
                if (ServerWordExporting != null)
                    serverEvents.Add("wordExport");
                if (ServerCSVExporting != null)
                    serverEvents.Add("csvExport");


                // Returns null rather than an empty list when nothing is subscribed. Code that
                // reads this, such as the creator's ServerEvents, must allow for null.
                return serverEvents.Count > 0 ? serverEvents : null;
            }
        }

        /// <summary>
        /// Used only as the receiver of SetValues in the ClientSideEvents setter.
        /// </summary>
        private PivotGridClientSideEvents clientSideEvents = new PivotGridClientSideEvents();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("Event Settings")]
        [Description("Client side events initilization")]
        [MergableProperty(false)]
        public PivotGridClientSideEvents ClientSideEvents
        {
            // Lazily creates and caches an empty PivotGridClientSideEvents in ViewState under
            // "ClientSideEvents" on first read.
            get
            {
                PivotGridClientSideEvents clientevents = (PivotGridClientSideEvents)this.ViewState["ClientSideEvents"];
                if (clientevents == null)
                {
                    clientevents = new PivotGridClientSideEvents();
                    this.ViewState["ClientSideEvents"] = clientevents;
                }
                return clientevents;
            }
            set
            {
                // Passes the model and the assigned events to SetValues on the private
                // clientSideEvents field.
                this.clientSideEvents.SetValues(this.Model, value);
            }
        }
        #endregion

        #region Server side Event

        /// <summary>
        /// Routes a postback to one of the .NET events by the client event name. The names match
        /// those added in ServerEvents, for example "valueCellClick" raises CellSelection. Unknown
        /// names, or events with no subscriber, do nothing.
        /// </summary>
        public override void PostBackEventHandler(string EventName, Dictionary<string, object> args)
        {
            // The event args are built before the switch, so args needs a "type" key even for an
            // event name that is not handled. A missing key throws from the PivotGridEventArgs
            // constructor.
            PivotGridEventArgs events = new PivotGridEventArgs(args);
            switch (EventName)
            {

                case "drillSuccess":
                    if (DrillSuccess != null)
                        DrillSuccess(this, events);
                    break;
                case "valueCellHyperlinkClick":
                    if (ValueCellHyperlinkClick != null)
                        ValueCellHyperlinkClick(this, events);
                    break;
                case "rowHeaderHyperlinkClick":
                    if (RowHeaderHyperlinkClick != null)
                        RowHeaderHyperlinkClick(this, events);
                    break;
                case "columnHeaderHyperlinkClick":
                    if (ColumnHeaderHyperlinkClick != null)
                        ColumnHeaderHyperlinkClick(this, events);
                    break;
                case "summaryCellHyperlinkClick":
                    if (SummaryCellHyperlinkClick != null)
                        SummaryCellHyperlinkClick(this, events);
                    break;
                case "cellContext":
                    if (CellContext != null)
                        CellContext(this, events);
                    break;
                case "valueCellClick":
                    if (CellSelection != null)
                        CellSelection(this, events);
                    break;
                case "excelExport":
                    if (ServerExcelExporting != null)
                        ServerExcelExporting(this, events);
                    break;
                case "pdfExport":
                    if (ServerPDFExporting != null)
                        ServerPDFExporting(this, events);
                    break;
                case "csvExport":
                    if (ServerCSVExporting != null)
                        ServerCSVExporting(this, events);
                    break;
                case "wordExport":
                    if (ServerWordExporting != null)
                        ServerWordExporting(this, events);
                    break;
            }
        }
        #endregion

        #region InternaL methods
        /// <summary>
        /// Copies only the client's "currentReport" value into the model. If the key is missing or
        /// the value is not a string, the exception is swallowed and CurrentReport keeps its
        /// previous value.
        /// </summary>
        public override void UpdateServerModel(Dictionary<string, object> ClientModel)
        {
            try
            {
                this.Model.CurrentReport = (string)ClientModel["currentReport"];
            }

            catch { }
        }

        #endregion

        #region Initialize and Rendering methods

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
        /// A new creator is built on each render from the control's current state. Its full markup
        /// is written first, then the base rendering, and InitializeScript is called last.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            PivotGridCreator pivotGridCreator = new PivotGridCreator(this);
            HtmlString htmlString = new HtmlString(pivotGridCreator.ToHtmlString().ToString());
            writer.Write(htmlString);
            base.Render(writer);
            pivotGridCreator.InitializeScript();
        }
        #endregion

        #region Helper
        /// <summary>
        /// Returns only the empty container element carrying this control's ID. In DesignMode it
        /// returns the creator's full markup instead, replacing the container string built just
        /// before.
        /// </summary>
        public string Render()
        {

            PivotGridCreator pivotGridCreator = new PivotGridCreator(this);
            string content = pivotGridCreator.CreateContainer(this.ID).ToHtmlString();
            if (DesignMode)
            {
                content = pivotGridCreator.ToHtmlString();
            }
            return content;

        }

        /// <summary>
        /// Uses the same list DependentScripts builds, as a new instance each call.
        /// </summary>
        public override List<string> GetDependentFiles()
        {
            return DependentScripts();
        }


        /// <summary>
        /// Lists 16 embedded resource names. The shared common scripts come first, then the web
        /// widgets, then the pivot scripts, with the pivot grid script last.
        /// </summary>
        public List<string> DependentScripts()
        {
            return new List<string>() { "Syncfusion.EJ.Pivot.Resources.common.ej.core.min.js", 
                "Syncfusion.EJ.Pivot.Resources.common.ej.globalize.min.js", 
                "Syncfusion.EJ.Pivot.Resources.common.ej.data.min.js", 
                "Syncfusion.EJ.Pivot.Resources.common.ej.draggable.min.js", 
                "Syncfusion.EJ.Pivot.Resources.common.ej.scroller.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.button.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.checkbox.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.dialog.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.maskedit.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.treeview.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.waitingpopup.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.olap.base.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivotanalysis.base.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivot.common.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivotschemadesigner.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivotgrid.min.js"
            };
        }
        #endregion
    }

    /// <summary>
    /// Adapts a PivotGrid to the shared Control base: it supplies the tag name, the plugin name and
    /// the model, and uses the grid's identifiers and server event list.
    /// </summary>
    internal class PivotGridCreator : Syncfusion.Dashboard.JavaScript.Control
    {
        /// <summary>
        /// Replaced by the passed control in the second constructor. The parameterless constructor
        /// keeps this fresh PivotGrid and its default model.
        /// </summary>
        PivotGrid pivotGrid = new PivotGrid();
        #region Constructor

        public PivotGridCreator()
        {

        }

        public PivotGridCreator(PivotGrid control)
        {
            this.ID = control.ID;
            this.Parent = control;
            this.pivotGrid = control;
            this.ClientID = control.ClientID;
            this.UniqueID = control.UniqueID;
            // Copies the grid's ServerEvents once, at construction, so subscriptions added after
            // the creator is built are not seen. The value is null when no server event has a
            // subscriber.
            this.ServerEvents = control.ServerEvents;
        }
        #endregion

        #region Overriden methods

        public override string TagName
        {
            get { return "div"; }
        }

        public override string PluginName
        {
            get { return "ejPivotGrid"; }
        }

        /// <summary>
        /// Returns the grid's own model object, not a copy, so the creator sees exactly the
        /// settings on the control.
        /// </summary>
        protected override object Model
        {
            get { return pivotGrid.Model; }
        }

        /// <summary>
        /// Builds an element from TagName with only an id attribute. For controlId "PivotGrid1"
        /// this is a div whose id is PivotGrid1. The string is passed through String.Format with an
        /// empty argument array before being wrapped.
        /// </summary>
        public override HtmlString CreateContainer(string controlId)
        {
            TagBuilder tagBuilder = new TagBuilder(TagName);
            tagBuilder.Attributes.Add("id", controlId);
            return new HtmlString(String.Format(tagBuilder.ToString(), new object[0]));
        }
        #endregion

    }

    internal class PivotGridDesigner : System.Web.UI.Design.ControlDesigner
    {
        #region Constructor

        public PivotGridDesigner() { }

        #endregion

        #region Properties
        // Makes the properties avaiable to the action list via the designer
        public PivotGrid PivotGrid
        {
            get
            {
                // Null when the designed component is not a PivotGrid, because of the "as" cast.
                return Component as PivotGrid;
            }
        }

        private DesignerActionListCollection actionList;
        public PivotGrid HostControl
        {
            get
            {
                return Component as PivotGrid;
            }
        }
        #endregion

        #region Override

        /// <summary>
        /// Builds the collection on first access from the base lists plus one
        /// PivotGridDesignerActionList, then reuses the cached collection. This means the custom
        /// list is added only once.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionList == null)
                {
                    actionList = base.ActionLists;
                    actionList.Add(new PivotGridDesignerActionList(this));
                }
                return actionList;
            }
        }

        /// <summary>
        /// Shows a fixed 400 by 300 image in place of the live grid. The image URL is resolved as
        /// an embedded web resource through the component's page, keyed by this designer's type.
        /// The grid's ID is put in the img id.
        /// </summary>
        public override string GetDesignTimeHtml()
        {
            PivotGrid pivotGrid = (PivotGrid)this.Component;
            IWebApplication service = (IWebApplication)this.GetService(typeof(IWebApplication));
            DesignerHelper.GetResourceInfo(service);
            string imgsrc = pivotGrid.Page.ClientScript.GetWebResourceUrl(this.GetType(), "Syncfusion.EJ.Pivot.Images.PivotGrid_Designer.png");
            ControlCollection control = ((System.Web.UI.Control)this.Component).Controls;
            return CreatePlaceHolderDesignTimeHtml("<img id='" + this.PivotGrid.ID + "'" + " src='" + imgsrc + "' height=300 width=400></img>");
        }
        #endregion
    }

    internal class PivotGridDesignerActionList : DesignerActionList
    {
        #region Constructors

        /// <summary>
        /// The grid and the designer are taken from the designer passed to the constructor, and the
        /// base is given the same grid as its component.
        /// </summary>
        private PivotGrid pivotGrid;

        private PivotGridDesigner pivotGriddesigner;
        public PivotGridDesignerActionList(PivotGridDesigner designer)
            : base((IComponent)designer.PivotGrid)
        {
            this.pivotGriddesigner = designer;
            this.pivotGrid = designer.PivotGrid;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The getter reads the model directly. The setter goes through SetProperty, so the change
        /// is made via the component's property descriptor rather than by assigning the model.
        /// </summary>
        public string CssClass
        {
            get { return this.pivotGrid.Model.CssClass; }
            set { this.SetProperty("CssClass", pivotGrid, value); }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Looks up the named property on the component through TypeDescriptor and sets it through
        /// that descriptor. If no property has that name, the indexer gives null and this throws.
        /// </summary>
        private void SetProperty(string propertyName, object component, object value)
        {
            TypeDescriptor.GetProperties(component)[propertyName].SetValue(component, value);
        }

        /// <summary>
        /// Offers one item, CssClass, whose member name must match the CssClass property of this
        /// action list for the designer to bind it.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {

            DesignerActionItemCollection actionItemCollection = new DesignerActionItemCollection();
            actionItemCollection.Add(new DesignerActionPropertyItem("CssClass", "CssClass", "PivotGrid Properties", "Apply the theme color"));
            return actionItemCollection;
        }
        #endregion
    }
    #region Pivot Events

    /// <summary>
    /// Carries the postback's "type" value as a string and its "args" entry as a dictionary.
    /// Arguments is null when "args" is not a Dictionary&lt;string, object&gt;, and the constructor
    /// throws if either key is missing or "type" is null.
    /// </summary>
    public class PivotGridEventArgs : EventArgs
    {
        public string EventType { get; set; }
        public Dictionary<string, object> Arguments { get; set; }
        public PivotGridEventArgs(Dictionary<string, object> args)
        {
            this.EventType = args["type"].ToString();
            this.Arguments = args["args"] as Dictionary<string, object>;
        }
    }
    #endregion

}
