using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using Syncfusion.Dashboard.JavaScript.Models;
using System.Drawing;
using Syncfusion.Dashboard.JavaScript;
using Syncfusion.Dashboard.JavaScript.Web.Olap;
using Syncfusion.Dashboard.JavaScript.Shared;
namespace Syncfusion.Dashboard.JavaScript.Web
{
    /// <summary>
    /// The PivotSchemaDesign is a control to change the measures and dimension settings 
    /// that includes pivot table and a wrapper for a schema designer for flexible and intuitive UI.
    /// </summary>
    /// <seealso cref="System.Web.UI.WebControls.WebControl" />
    [ToolboxBitmap(typeof(ResourceFinder), "Syncfusion.EJ.Pivot.Images.PivotSchemaDesigner_ToolBox.png")]
    [ToolboxData("<{0}:PivotSchemaDesigner runat=server></{0}:PivotSchemaDesigner>")]
    [Designer(typeof(PivotSchemaDesignerDesigner))]
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class PivotSchemaDesigner : CommonControl
    {
        #region variables
        /// <summary>
        /// Only the ClientSideEvents setter uses this field, to copy the event names into Model;
        /// the getter keeps its own instance in ViewState.
        /// </summary>
        PivotSchemaDesignerClientSideEvents clientSideEvents = new PivotSchemaDesignerClientSideEvents();
        
        #endregion

        #region Properties
        /// <summary>
        /// Specifies the path of XML report file.
        /// Example PivotAnalysis/Sample.xml
        /// </summary>
        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public string Url { get { return Model.Url; } set { Model.Url = value; } }

        /// <summary>
        /// Specifies the locale for Date, Time, Number formatting.
        /// </summary>
        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public string Locale { get { return Model.Locale; } set { Model.Locale = value; } }

        /// <summary>
        /// Sets the additional css class name of the PivotSchemaDesigner. 
        /// </summary>
        [JsonProperty("cssClass")]
        [DefaultValue("")]
        [Browsable(true)]
        [Bindable(true)]       
        [Category("PivotGrid Properties")]
        [Localizable(true)]
        public string CssClass { get { return Model.CssClass; } set { Model.CssClass = value; } }

        /// <summary>
        /// Specifies the height for PivotSchemaDesigner
        /// </summary>
        public string Height { get { return Model.Height; } set { Model.Height = value; } }

        /// <summary>
        /// Specifies width for PivotSchemaDesigner
        /// </summary>
        public string Width { get { return Model.Width; } set { Model.Width = value; } }

        /// <summary>
        /// The component can be linked with corresponding components by using EJPivot component’s id value.Set the component’s id value to pivotControl property.
        /// </summary>
        public string PivotControl { get { return Model.PivotControl; } set { Model.PivotControl = value; } }

        /// <summary>
        ///A value indicating whether by default EnableWrapper is enabled or disabled
        /// </summary>
        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableWrapper { get { return Model.EnableWrapper; } set { Model.EnableWrapper = value; } }

        /// <summary>
        ///A value indicating whether by default EnableDragDrop is enabled or disabled
        /// </summary>
        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableDragDrop { get { return Model.EnableDragDrop; } set { Model.EnableDragDrop = value; } }

        /// <summary>
        /// Specifies a value that indicating whether to enable or disable the RTL (Right to Left) option.
        /// </summary>
        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public bool EnableRTL { get { return Model.EnableRTL; } set { Model.EnableRTL = value; } }

        /// <summary>
        /// Specifies the layout of the schema designer.
        /// <see cref="Layout"/>
        /// </summary>
        [Bindable(true)]
        [Category("PivotGrid Properties")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PivotSchemaDesignerLayout Layout { get { return Model.Layout; } set { Model.Layout = value; } }

        /// <summary>
        /// Triggers when the control widget is destroyed.
        ///<see cref="PivotSchemaDesignerProperties.Destroy"/>
        /// </summary>
        [Bindable(true)]
        [Category("PivotGrid Properties")]
        public string Destroy { get { return Model.Destroy; } set { Model.Destroy = value; } }

        /// <summary>
        /// Client side events.
        /// <see cref="PivotSchemaDesignerClientSideEvents"/>
        /// </summary>
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        [Category("Event Settings")]
        [Description("Client side events initilization")]
        [MergableProperty(false)]
        public PivotSchemaDesignerClientSideEvents ClientSideEvents
        {
            // The object is created lazily and stored in ViewState, so markup parsing can fill an
            // inner-property object that outlives a postback.
            get
            {

                var clientSideEvents = this.ViewState["ClientSideEvents"] as PivotSchemaDesignerClientSideEvents;
                if (clientSideEvents == null)
                {
                    this.ViewState["ClientSideEvents"] = clientSideEvents = new PivotSchemaDesignerClientSideEvents();
                }
                return clientSideEvents;
            }
            set
            {
                // The setter does not store the value in ViewState; it copies the two
                // service-invoke handlers onto Model, so later reads of the getter return the
                // ViewState instance and not the assigned one.
                clientSideEvents.SetValues(Model, value);
            }
        }

        
        /// <summary>
        ///<see cref="OlapProperties"/>
        /// </summary>
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        [Category("Olap Settings")]
        [Description("Configuring Olap settings")]
        [MergableProperty(false)]
        public OlapProperties OlapSettings
        {
            // The getter returns Model.Olap, creating it when absent, and the
            // setter writes straight to Model.Olap and leaves ViewState unchanged.
            get
            {
                var olap = Model.Olap as OlapProperties ?? this.ViewState["OlapSettings"] as OlapProperties;
                if (olap == null)
                {
                    this.ViewState["OlapSettings"] = olap = new OlapProperties();
                }
                Model.Olap = olap;
                return olap;
            }
            set
            {                
                Model.Olap = value;
            }
        }

        /// <summary>
        /// Service method settings.
        /// </summary>
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        [Category("Service method Settings")]
        [Description("Service methods initilization")]
        [MergableProperty(false)]
        public object ServiceMethodSettings
        {
            get { return Model.ServiceMethodSettings; }
            set { Model.ServiceMethodSettings = value; }
        }

        #endregion
        
        /// <summary>
        /// All simple properties proxy to this model, which the creator hands to the client plugin
        /// as its options.
        /// </summary>
        public PivotSchemaDesignerProperties Model = new PivotSchemaDesignerProperties();

         #region Constructor
        public PivotSchemaDesigner()
        {
            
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
            // This runs in the same order as the pager: container markup first, then child
            // controls, then the initialisation script.
            PivotSchemaDesignerCreator creator = new PivotSchemaDesignerCreator(this);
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
            PivotSchemaDesignerCreator creator = new PivotSchemaDesignerCreator(this);
            // Outside design mode only a div carrying the control ID is returned.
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
            var res = base.GetDependentFiles();
            res.AddRange(DependentScripts());
                      
            return res;
        }
       
        /// <summary>
        /// Retrieves the list of js files that are to be registered
        /// </summary>
        public List<string> DependentScripts()
        {            
            // The list contains the grid and the schema designer scripts and the widgets they use;
            // core, data and globalize come last, so ordering is left to whoever registers this
            // list.
            return new List<string>
            {
                
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivotgrid.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivotschemadesigner.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivot.common.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.waitingpopup.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.treeview.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.maskedit.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.dropdownlist.min.js",                
                "Syncfusion.EJ.Pivot.Resources.web.ej.dialog.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.checkbox.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.button.min.js",                
                "Syncfusion.EJ.Pivot.Resources.common.ej.scroller.min.js",
                "Syncfusion.EJ.Pivot.Resources.common.ej.draggable.min.js",
                "Syncfusion.EJ.Pivot.Resources.common.ej.globalize.min.js",
                "Syncfusion.EJ.Pivot.Resources.common.ej.data.min.js",
                "Syncfusion.EJ.Pivot.Resources.common.ej.core.min.js"
            };
        }
        #endregion
    }
    
}
