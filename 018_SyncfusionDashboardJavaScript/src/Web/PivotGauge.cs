/*
 * Exposes a pivot gauge as an ASP.NET server control whose settings live in one
 * PivotGaugeProperties object, Model. Simple properties read and write Model directly. The nested
 * settings objects are created on first read and kept in ViewState, while their setters write to
 * Model. At render time, a PivotGaugeCreator built from the control writes its markup, the base
 * render runs, and then the creator's initialization script step is called. GetDependentFiles
 * returns the embedded script resources the gauge needs on the page.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using System;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Models;
using Syncfusion.Dashboard.JavaScript.Olap.Models;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    /// <summary>
    /// ToolboxData sets the tag inserted when the control is dragged onto a page.
    /// ParseChildren(true) with PersistChildren(false) makes nested markup elements parse as the
    /// InnerProperty settings below rather than as child controls.
    /// </summary>
    [ToolboxBitmap(typeof(ResourceFinder), "Syncfusion.EJ.Pivot.Images.PivotGauge_ToolBox.png")]
    [ToolboxData("<{0}:PivotGauge runat=server></{0}:PivotGauge>")]
    [Designer(typeof(PivotGaugeDesigner))]
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class PivotGauge : CommonControl
    {
        /// <summary>
        /// Public field shared by every simple property here. Reading one of those properties
        /// returns the model value, and writing one changes the model directly, with no ViewState
        /// involved in this class.
        /// </summary>
        public PivotGaugeProperties Model=new PivotGaugeProperties();
        /// <summary>
        /// Helper instance used only by the ClientSideEvents setter, for its SetValues method that
        /// copies event strings into Model.
        /// </summary>
        PivotGaugeClientSideEvents clientEvents = new PivotGaugeClientSideEvents();

        #region Public Properties

        /// <summary>
        /// To Url for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public string Url
        {
            get
            {
                // Like every simple property in this class, the getter and setter pass straight
                // through to the matching Model member, so the control and any code holding Model
                // see the same value.
                return Model.Url;            
            }
            set
            {
               Model.Url=value;           
            }
        }

        /// <summary>
        /// To CssClass for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public string CssClass
        {
            get
            {
                return Model.CssClass;            
            }
            set
            {
               Model.CssClass=value;           
            }
        }

        /// <summary>
        /// To Locale for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public string Locale
        {
            get
            {
                return Model.Locale;            
            }
            set
            {
               Model.Locale=value;           
            }
        }

        /// <summary>
        /// To BackgroundColor for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public string BackgroundColor
        {
            get
            {
                return Model.BackgroundColor;            
            }
            set
            {
               Model.BackgroundColor=value;           
            }
        }

        /// <summary>
        /// To EnableTooltip for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public bool EnableTooltip
        {
            get
            {
                return Model.EnableTooltip;            
            }
            set
            {
               Model.EnableTooltip=value;           
            }
        }

        /// <summary>
        /// Enables or disables the animation state of the circular gauge.
        /// </summary>
        [Category("PivotGauge Properties")]
        [Browsable(true)]
        public bool EnableAnimation
        {
            get
            {
                return Model.EnableAnimation;            
            }
            set
            {
               Model.EnableAnimation=value;           
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether the circular gauge should render its size dynamically based on its container size.
        /// </summary>
        [Browsable(true)]
        [Category("PivotGauge Properties")]
        public bool IsResponsive
        {
            get
            {
                return Model.IsResponsive;            
            }
            set
            {
               Model.IsResponsive=value;           
            }
        }

                /// <summary>
        /// Show or hide header for pivotgauge control
        /// </summary>
        [Category("PivotGauge Properties")]
        public bool ShowHeaderLabel
        {
            get
            {
                return Model.ShowHeaderLabel;            
            }
            set
            {
               Model.ShowHeaderLabel=value;           
            }
        }

                /// <summary>
        /// To ReadOnly for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public bool ReadOnly
        {
            get
            {
                return Model.ReadOnly;            
            }
            set
            {
               Model.ReadOnly=value;           
            }
        }

                /// <summary>
        /// To IsRadialGradient for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public bool IsRadialGradient
        {
            get
            {
                return Model.IsRadialGradient;            
            }
            set
            {
               Model.IsRadialGradient=value;           
            }
        }

                /// <summary>
        /// To EnableRTL for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public bool EnableRTL
        {
            get
            {
                return Model.EnableRTL;            
            }
            set
            {
               Model.EnableRTL=value;           
            }
        }

                /// <summary>
        /// To Theme for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public Themes Theme
        {
            get
            {
                return Model.Theme;            
            }
            set
            {
               Model.Theme=value;           
            }
        }

                /// <summary>
        /// To Height for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public double Height
        {
            get
            {
                // Any double is stored as given; the same holds for Width and Radius, and no range
                // or sign check is made here.
                return Model.Height;            
            }
            set
            {
               Model.Height=value;           
            }
        }

                /// <summary>
        /// To Width for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public double Width
        {
            get
            {
                return Model.Width;            
            }
            set
            {
               Model.Width=value;           
            }
        }

                /// <summary>
        /// To Radius for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public double Radius
        {
            get
            {
                return Model.Radius;            
            }
            set
            {
               Model.Radius=value;           
            }
        }

                /// <summary>
        /// To Frame for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        public CircularFrame Frame
        {
            get
            {
                return Model.Frame;            
            }
            set
            {
               Model.Frame=value;           
            }
        }

                /// <summary>
        /// Indicates the animation speed of the circular gauge.
        /// </summary>
        [Category("PivotGauge Properties")]
        public int AnimationSpeed
        {
            get
            {
                // Stored without checks, including zero or negative values.
                return Model.AnimationSpeed;            
            }
            set
            {
               Model.AnimationSpeed=value;           
            }
        }

                /// <summary>
        /// Gets/Sets the number of rows.
        /// </summary>
        [Category("PivotGauge Properties")]
        public int RowsCount
        {
            get
            {
                // Stored without checks; this and ColumnsCount pass zero or negative counts on as
                // set.
                return Model.RowsCount;            
            }
            set
            {
               Model.RowsCount=value;           
            }
        }

                /// <summary>
        /// Gets/Sets the number of columns.
        /// </summary>
        [Category("PivotGauge Properties")]
        public int ColumnsCount
        {
            get
            {
                return Model.ColumnsCount;            
            }
            set
            {
               Model.ColumnsCount=value;           
            }
        }

                /// <summary>
        /// Collection of interior gradients.
        /// </summary>
        [Category("PivotGauge Properties")]
        [PersistenceModeAttribute(System.Web.UI.PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        [Description("Interoir Gradient values")]
        public List<Syncfusion.Dashboard.JavaScript.DataVisualization.Models.InteriorGradients> InteriorGradient
        {
            get
            {
                // Model.InteriorGradient must hold a List of InteriorGradients or be null, since
                // any other collection type makes the cast throw InvalidCastException. When it is
                // null, a new empty list is returned on each call and is not stored on Model.
                if (Model.InteriorGradient != null) {
                    return (List<Syncfusion.Dashboard.JavaScript.DataVisualization.Models.InteriorGradients>)Model.InteriorGradient;
                } else {
                    return new List<Syncfusion.Dashboard.JavaScript.DataVisualization.Models.InteriorGradients>();
                }
                
            }
        }

                /// <summary>
        /// Collection of scales and its related properties.
        /// </summary>
        [Category("PivotGauge Properties")]
        [PersistenceModeAttribute(System.Web.UI.PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        [Description("Scale Properties")]
        public List<CircularScales> Scales
        {
            get
            {
                // Same rule as InteriorGradient: Model.Scales must be a List of CircularScales or
                // null, and null yields a new empty list each call that Model does not keep.
                if (Model.Scales != null) {
                    return (List<CircularScales>)Model.Scales;
                } else {
                    return new List<CircularScales>();
                }
                
            }
        }

                /// <summary>
        /// To ClientSideEvents for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        [PersistenceModeAttribute(System.Web.UI.PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        [Description("Client Side Events")]
        public PivotGaugeClientSideEvents ClientSideEvents
        {
            get
            {
                // Created on first read and kept in ViewState, so later reads in the same request
                // return the same object. The cast assumes nothing else stored a different type
                // under this key.
                PivotGaugeClientSideEvents result = (PivotGaugeClientSideEvents)this.ViewState["ClientSideEvents"];
                if (result == null)
                {
                    this.ViewState["ClientSideEvents"] = result = new PivotGaugeClientSideEvents();
                }
                return result;
            }
            set
            {
            // Copies the event strings from value into Model through clientEvents.SetValues,
            // rather than storing value itself.
            clientEvents.SetValues(Model, value);
            }
        }

                /// <summary>
        /// To ServiceMethodSettings for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        [PersistenceModeAttribute(System.Web.UI.PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        [Description("service Methods")]
        public PivotGaugeServiceMethods ServiceMethodSettings
        {
            get
            {
                // Same lazy ViewState pattern as ClientSideEvents, under its own key.
                PivotGaugeServiceMethods result = (PivotGaugeServiceMethods)this.ViewState["ServiceMethodSettings"];
                if (result == null)
                {
                    this.ViewState["ServiceMethodSettings"] = result = new PivotGaugeServiceMethods();
                }
                return result;
            }
            set
            {
               // Assigns the given object to Model.
               Model.ServiceMethodSettings=value;           
            }
        }

                /// <summary>
        /// To CustomObject for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        [Browsable(false)]
        public Dictionary<string, object> CustomObject
        {
            get
            {
                // Hidden from the property grid by Browsable(false); the dictionary is read from
                // and written to Model as is.
                return Model.CustomObject;            
            }
            set
            {
               Model.CustomObject=value;           
            }
        }

                /// <summary>
        /// To DataSource for For PivotGauge. 
        /// </summary>
        [Category("Data Source")]
        [PersistenceModeAttribute(System.Web.UI.PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        [Description("Data Source initilization")]
        public PivotDataSource DataSource
        {
            get
            {
                // Same lazy ViewState pattern, under the DataSource key.
                PivotDataSource result = (PivotDataSource)this.ViewState["DataSource"];
                if (result == null)
                {
                    this.ViewState["DataSource"] = result = new PivotDataSource();
                }
                return result;
            }
            set
            {
               Model.DataSource=value;           
            }
        }

                /// <summary>
        /// To LabelFormatSettings for For PivotGauge. 
        /// </summary>
        [Category("PivotGauge Properties")]
        [PersistenceModeAttribute(System.Web.UI.PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        [Description("Label Format")]
        public LabelFormat LabelFormatSettings
        {
            get
            {
                LabelFormat result = (LabelFormat)this.ViewState["LabelFormatSettings"];
                // The cast to object forces a reference comparison with null, so any == operator
                // defined on LabelFormat is not used for this check.
                if ((object)result == null)
                {
                    this.ViewState["LabelFormatSettings"] = result = new LabelFormat();
                }
                return result;
            }
            set
            {
               Model.LabelFormatSettings=value;           
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the instance for PivotGauge class.
        /// </summary>
        public PivotGauge()
        {
        }

        #endregion

        #region Render

        /// <summary>
        /// Overrides the OnInit event for gauge
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            // OnInit, OnLoad and OnPreRender add nothing to the base behavior; each only forwards
            // to it.
            base.OnInit(e);
        }

        /// <summary>
        /// Overrides the OnLoad event for gauge
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// To OnPreRender for For PivotGauge. 
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }

        /// <summary>
        /// To Render for PivotGauge. 
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Each render builds a new creator from the control's current settings. Its HTML is
            // written first, then the base render runs, and InitializeScript is called last, after
            // the markup has been written.
            PivotGaugeCreator creator = new PivotGaugeCreator(this);
            HtmlString innerHtml = new HtmlString(creator.ToHtmlString().ToString());
            writer.Write(innerHtml);
            base.Render(writer);
            creator.InitializeScript();
        }


          /// <summary>
        /// To Render for PivotGauge. 
        /// </summary>
        public string Render()
        {
            PivotGaugeCreator creator = new PivotGaugeCreator(this);
            // Outside design mode, only the container element with this.ID is returned; in design
            // mode, the creator's full HTML replaces it. For example, an ID of gauge1 outside
            // design mode gives just the container element with id gauge1.
            var renderText = creator.CreateContainer(this.ID).ToHtmlString();
            if (DesignMode)
            {
                renderText = creator.ToHtmlString();
            }
            return renderText;
        }
        #endregion

        #region Initialization

        /// <summary>
        /// To get the files which are used in PivotGauge. 
        /// </summary>
        public override List<string> GetDependentFiles()
        {
            // Delegates to DependentScripts, so both return the same list content.
            return DependentScripts();
        }

        /// <summary>
        /// To Dependent Script for PivotGauge. 
        /// </summary>
        public List<string> DependentScripts()
        {
           // Builds a new list on each call, so callers can add or remove entries without
           // affecting later calls. Its ten entries are embedded resource names, running from the
           // common core, data and globalize scripts through the tooltip, waiting popup, circular
           // gauge and pivot base scripts, with the pivot gauge script last. A resource renamed in
           // the assembly must be renamed here too.
           return new List<string> {"Syncfusion.EJ.Pivot.Resources.common.ej.core.min.js","Syncfusion.EJ.Pivot.Resources.common.ej.data.min.js","Syncfusion.EJ.Pivot.Resources.common.ej.globalize.min.js","Syncfusion.EJ.Pivot.Resources.web.ej.tooltip.min.js","Syncfusion.EJ.Pivot.Resources.web.ej.waitingpopup.min.js","Syncfusion.EJ.Pivot.Resources.datavisualization.ej.circulargauge.min.js","Syncfusion.EJ.Pivot.Resources.web.ej.olap.base.min.js","Syncfusion.EJ.Pivot.Resources.web.ej.pivotanalysis.base.min.js","Syncfusion.EJ.Pivot.Resources.web.ej.pivot.common.min.js","Syncfusion.EJ.Pivot.Resources.web.ej.pivotgauge.min.js"};
        }

        #endregion
    }
}
