using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Provides builder methods for Pivot schema designer.
    /// </summary>
    public class OlapBuilder
    {
        /// <summary>
        /// The constructor always replaces the initializer's object. The setters act on the
        /// OlapProperties passed in, which Olap() has already attached to the designer model.
        /// </summary>
        OlapProperties olapProperties = new OlapProperties();
        public OlapBuilder(OlapProperties olapProperties)
        {
            this.olapProperties = olapProperties;
        }
        /// <summary>
        /// Allow to select OLAP cube's KPI.
        /// </summary>
        public OlapBuilder ShowKPI(bool showKpi)
        {
            olapProperties.ShowKPI = showKpi;
            return this;
        }
        /// <summary>
        /// Allow to select OLAP cube's NamedSets.
        /// </summary>
        public OlapBuilder ShowNamedSets(bool showNamedSets)
        {
            olapProperties.ShowNamedSets = showNamedSets;
            return this;
        }
    }
    /// <summary>
    /// Sets the OLAP specific settings of the Pivot Schema Designer.
    /// </summary>
    /// <example>
    ///  <code>
    /// public class HomeController : Controller
    /// {
    ///   public ActionResult PivotSchemaDesigner()
    ///   {
    ///     ViewBag.PivotGridModel = new PivotGridModel()
    ///     {
    ///     DataSource = new PivotDataSource()
    ///     {
    ///         Cube = "Adventure Works",
    ///         ConnectionString = @"Data Source=localhost;Initial Catalog=Adventure Works DW2012;Provider=SQLNCLI11.1;Integrated Security=SSPI;",
    ///         Rows = new List&lt;PivotRows&gt;()
    ///     {
    ///         new PivotRows()
    ///         {
    ///             Name = "CurrencyKey",
    ///             Caption = "Currency Key",
    ///             ExpandAll = true,
    ///         }
    ///     },
    ///     Columns = new List&lt;PivotColumns&gt;()
    ///     {   new PivotColumns()  
    ///         {
    ///             Name = "CalendarYear", 
    ///             Caption = "Calender Year", 
    ///             ExpandAll = false, 
    ///         } 
    ///     },
    ///     Values = new List&lt;PivotValues&gt;()
    ///      {
    ///         new PivotValues()   
    ///         {   
    ///             Name = "OrderQuantity",
    ///             Caption = "Sum of OrderQuantity" 
    ///         }
    ///     },
    ///   },                                  
    ///  AnalysisMode = PivotAnalysisMode.Olap,                                  
    /// }; 
    /// var olapProperties = new OlapProperties 
    /// {
    ///     ShowKPI = true, 
    ///     ShowNamedSets = true, 
    /// }; 
    /// ViewBag.PivotSchemaDesignerModel=new PivotSchemaDesignerProperties
    /// {
    ///     PivotControl = "PivotGrid",
    ///     Olap = olapProperties, 
    /// };
    /// return View();
    ///}
    ///</code> 
    /// </example>

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class OlapProperties
    {
        /// <summary>
        /// The JSON key comes from the attribute, not from the property name, and is written as
        /// showKpi.
        /// </summary>
        private bool showKpi;
        /// <summary>
        /// Allow to select OLAP cube's KPI.
        /// </summary>
        [JsonProperty("showKpi")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool ShowKPI
        {
            get
            {
                return this.showKpi;
            }
            set
            {
                this.showKpi = value;
            }
        }
        /// <summary>
        /// This flag is written under the key ShowNamedSets, exactly as the attribute spells it.
        /// </summary>
        private bool showNamedSets;
        /// <summary>
        /// Allow to select OLAP cube's NamedSets.
        /// </summary>
        [JsonProperty("ShowNamedSets")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool ShowNamedSets
        {
            get
            {
                return this.showNamedSets;
            }
            set
            {
                this.showNamedSets = value;
            }
        }
    }

    /// <summary>
    /// Provides builder methods for Pivot Schema Designer.
    /// </summary>
    public class PivotSchemaDesignerServiceMethodsBuilder
    {
        /// <summary>
        /// The constructor always replaces the initializer's object. Setters write into the
        /// instance that ServiceMethodSettings has already attached to the designer model.
        /// </summary>
        private PivotSchemaDesignerServiceMethods serviceMethodSettings = new PivotSchemaDesignerServiceMethods();

        public PivotSchemaDesignerServiceMethodsBuilder(PivotSchemaDesignerServiceMethods serviceMethodSettings)
        {
            this.serviceMethodSettings = serviceMethodSettings;
        }

        /// <summary>
        /// Set the fetch members method name
        /// </summary>   
        public PivotSchemaDesignerServiceMethodsBuilder FetchMembers(string fetchMembers)
        {
            // Each setter overrides one default action name and returns this for chaining. The
            // value is stored as given, null included.
            serviceMethodSettings.FetchMembers = fetchMembers;
            return this;
        }
        /// <summary>
        /// Set the expansion method name
        /// </summary>   
        public PivotSchemaDesignerServiceMethodsBuilder MemberExpanded(string memberExpand)
        {
            serviceMethodSettings.MemberExpanded = memberExpand;
            return this;
        }
        /// <summary>
        /// Set the NodeDropped method name
        /// </summary>   
        public PivotSchemaDesignerServiceMethodsBuilder NodeDropped(string nodeDropped)
        {
            serviceMethodSettings.NodeDropped = nodeDropped;
            return this;
        }
        /// <summary>
        /// Set the Filtering method name
        /// </summary>   
        public PivotSchemaDesignerServiceMethodsBuilder Filtering(string filtering)
        {
            serviceMethodSettings.Filtering = filtering;
            return this;
        }
        /// <summary>
        /// Set the Remove button method name
        /// </summary>   
        public PivotSchemaDesignerServiceMethodsBuilder RemoveButton(string removeButton)
        {
            serviceMethodSettings.RemoveButton = removeButton;
            return this;
        }
        /// <summary>
        /// Set the node state modified method name
        /// </summary>   
        public PivotSchemaDesignerServiceMethodsBuilder NodeStateModified(string nodeStateModified)
        {
            serviceMethodSettings.NodeStateModified = nodeStateModified;
            return this;
        }
    }

    /// <summary>
    /// Sets the builder methods for PivotSchemaDesigner.
    /// </summary>
    public class PivotSchemaDesignerClientSideEventsBuilder
    {
        /// <summary>
        /// Holds the caller's properties object by reference, so each handler set below lands
        /// directly on the designer model.
        /// </summary>
        private PivotSchemaDesignerProperties PivotSchemaDesignerModel;

        public PivotSchemaDesignerClientSideEventsBuilder(PivotSchemaDesignerProperties pivotSchemaDesignerProp)
        {
            this.PivotSchemaDesignerModel = pivotSchemaDesignerProp;
        }
        /// <summary>
        /// Triggers before service invoke for PivotSchemaDesigner.
        /// </summary>
        public PivotSchemaDesignerClientSideEventsBuilder BeforeServiceInvoke(string beforeServiceInvoke)
        {
            PivotSchemaDesignerModel.BeforeServiceInvoke = beforeServiceInvoke;
            return this;
        }
        /// <summary>
        /// Triggers after service invoke for PivotSchemaDesigner.
        /// </summary>
        public PivotSchemaDesignerClientSideEventsBuilder AfterServiceInvoke(string afterServiceInvoke)
        {
            PivotSchemaDesignerModel.AfterServiceInvoke = afterServiceInvoke;
            return this;
        }
    }
    /// <summary>
    /// Provides builder methods for Pivot Schema Designer.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotSchemaDesignerServiceMethods
    {
        /// <summary>
        /// This default is used when ServiceMethodSettings is never called or leaves this member
        /// unset. The DefaultValue attribute repeats the same name, so change both together.
        /// </summary>
        private string fetchMembers = "FetchMembers";

        /// <summary>
        /// Sets the name of the fetch members action method.Default method name is FetchMembers.
        /// </summary>
        [JsonProperty("fetchmembers")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("FetchMembers")]
        public string FetchMembers
        {
            get
            {
                return this.fetchMembers;
            }
            set
            {
                this.fetchMembers = value;
            }
        }
        private string nodeStateModified = "NodeStateModified";

        /// <summary>
        /// Sets the name of the node state action method.Default method name is NodeStateModified.
        /// </summary>
        [JsonProperty("nodestatemodified")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("NodeStateModified")]
        public string NodeStateModified
        {
            get
            {
                return this.nodeStateModified;
            }
            set
            {
                this.nodeStateModified = value;
            }
        }

        private string nodeDropped = "NodeDropped";

        /// <summary>
        /// Sets the name of the node dropped action method.Default method name is NodeDropped.
        /// </summary>
        [JsonProperty("nodeDropped")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("NodeDropped")]
        public string NodeDropped
        {
            get
            {
                return this.nodeDropped;
            }
            set
            {
                this.nodeDropped = value;
            }
        }

        private string removeButton = "RemoveButton";

        /// <summary>
        /// Sets the name of the remove button action method.Default method name is RemoveButton.
        /// </summary>
        [JsonProperty("removebutton")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("RemoveButton")]
        public string RemoveButton
        {
            get
            {
                return this.removeButton;
            }
            set
            {
                this.removeButton = value;
            }
        }

        /// <summary>
        /// The field is named memberExpand, but the default action name, the property, the builder
        /// method and the DefaultValue attribute all use MemberExpanded.
        /// </summary>
        private string memberExpand = "MemberExpanded";

        /// <summary>
        /// Sets the name of the member expansion action method.Default method name is MemberExpanded.
        /// </summary>
        [JsonProperty("memberexpand")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("MemberExpanded")]
        public string MemberExpanded
        {
            get
            {
                return this.memberExpand;
            }
            set
            {
                this.memberExpand = value;
            }
        }

        private string filtering = "Filtering";

        /// <summary>
        /// Sets the name of the filtering action method.Default method name is Filtering.
        /// </summary>
        [JsonProperty("filtering")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("Filtering")]
        public string Filtering
        {
            get
            {
                return this.filtering;
            }
            set
            {
                this.filtering = value;
            }
        }
    }


    public class PivotSchemaDesignerPropertiesBuilder : IPropertiesBuilder, IHtmlString
    {
        /// <summary>
        /// Represents typed  PivotSchemaDesigner  control to create connection to dialog.
        /// </summary>
        public PivotSchemaDesigner pivotSchemaDesigner;

        #region PivotSchemaDesignerPropertiesBuilder
        /// <summary>
        /// Initializes a new instance of the <see cref="PivotSchemaDesignerPropertiesBuilder"/> class.
        /// </summary>
        /// <param name="pivotSchemaDesigner">The Pivot Schema Designer.</param>
        public PivotSchemaDesignerPropertiesBuilder(PivotSchemaDesigner pivotSchemaDesigner)
        {
            // Wraps a new PivotSchemaDesigner built from the given one's ID and model, and the
            // setters write to that model. A null argument throws here.
            this.pivotSchemaDesigner = new PivotSchemaDesigner(pivotSchemaDesigner.ID, pivotSchemaDesigner.PivotSchemaDesignerModel);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotSchemaDesignerPropertiesBuilder"/> class.
        /// </summary>
        public PivotSchemaDesignerPropertiesBuilder()
        {

        }

        #endregion

        #region PivotGrid

        /// <summary>
        /// Sets the URL of the PivotSchemaDesigner.
        /// </summary>
        ///<param name="url">The URL.</param>
        public PivotSchemaDesignerPropertiesBuilder Url(string url)
        {
            pivotSchemaDesigner.PivotSchemaDesignerModel.Url = url;
            return this;
        }

        ///<summary>
        /// Sets the localization of the PivotSchemaDesigner.
        /// </summary>
        public PivotSchemaDesignerPropertiesBuilder Locale(string locale)
        {
            pivotSchemaDesigner.PivotSchemaDesignerModel.Locale = locale;
            return this;
        }

        /// <summary>
        /// Enable or disable the right to left support of PivotSchemaDesigner.
        /// </summary>
        ///<param name="enableRTL">The RTL.</param>
        public PivotSchemaDesignerPropertiesBuilder EnableRTL(bool enableRTL)
        {
            pivotSchemaDesigner.PivotSchemaDesignerModel.EnableRTL = enableRTL;
            return this;
        }

        /// <summary>
        /// Sets the Pivot Schema Designer Layout.
        /// </summary>
        /// <value>The Linear.</value>  
        /// <example>This sample shows how to set Layout in property.
        /// <code>
        /// public ActionResult PivotSchemaDesignerDefault()
        /// {
        ///   ViewBag.liveEditModel = new PivotSchemaDesignerModel()
        ///   {
        ///     Layout = PivotSchemaDesignerLayout.stacked
        ///   };
        ///   return View();
        /// }
        /// </code>
        /// </example>
        ///<param name="Layout">The Layout.</param>
        public PivotSchemaDesignerPropertiesBuilder Layout(PivotSchemaDesignerLayout Layout)
        {
            pivotSchemaDesigner.PivotSchemaDesignerModel.Layout = Layout;
            return this;
        }
        #endregion

        #region Olap-Specific Properties
        /// <summary>
        /// Sets the CustomObject.
        /// </summary>
        /// <value>The Dictionary.</value>
        public PivotSchemaDesignerPropertiesBuilder CustomObject(Dictionary<string, object> customObject)
        {
            pivotSchemaDesigner.PivotSchemaDesignerModel.CustomObject = customObject;
            return this;
        }

        /// <summary>
        /// Sets the OLAP specific settings of the Pivot Schema Designer control.
        /// </summary>
        ///<param name="olapProperties">The OlapProperties.</param>
        public PivotSchemaDesignerPropertiesBuilder Olap(Action<OlapBuilder> olapProperties)
        {
            // A new OlapProperties replaces the previous one before the callback runs, so ShowKPI
            // and ShowNamedSets both start false whatever an earlier call set. A null callback
            // leaves them false.
            var olapModel = new OlapProperties();
            pivotSchemaDesigner.PivotSchemaDesignerModel.Olap = olapModel;
            var OlapSchemaBuilder = new OlapBuilder(olapModel);
            if (olapProperties != null)
            {
                olapProperties(OlapSchemaBuilder);
            }
            return this;
        }
        #endregion

        #region Common-Properties
        /// <summary>
        /// Sets server method for PivotSchemaDesigner.
        /// </summary>
        ///<param name="servicemethodsettings">serviceMethods</param>
        public PivotSchemaDesignerPropertiesBuilder ServiceMethodSettings(Action<PivotSchemaDesignerServiceMethodsBuilder> servicemethodsettings)
        {
            // The model gets an object holding the default action names, and the callback
            // overrides only the names it sets. A second call resets any name it does not set back
            // to its default.
            PivotSchemaDesignerServiceMethods pivotSchemaDSMethods = new PivotSchemaDesignerServiceMethods();
            pivotSchemaDesigner.PivotSchemaDesignerModel.ServiceMethodSettings = pivotSchemaDSMethods;
            var wServicemethodsBuilder = new PivotSchemaDesignerServiceMethodsBuilder(pivotSchemaDSMethods);
            if (servicemethodsettings != null)
            {
                servicemethodsettings(wServicemethodsBuilder);
            }
            return this;
        }

        /// <summary>
        /// Sets the client side events of the Pivot Schema designer.
        /// </summary>
        ///<param name="clientSideEvents">The ClientSideEvents.</param> 
        public PivotSchemaDesignerPropertiesBuilder ClientSideEvents(Action<PivotSchemaDesignerClientSideEventsBuilder> clientSideEvents)
        {

            // No new object is made here. The events builder writes into the designer model
            // itself, so earlier handlers survive unless overwritten.
            var clientsidebuilder = new PivotSchemaDesignerClientSideEventsBuilder(pivotSchemaDesigner.PivotSchemaDesignerModel);
            if (clientSideEvents != null)
            {
                clientSideEvents(clientsidebuilder);
            }
            return this;
        }

        /// <summary>
        /// Renders the component.
        /// </summary>
        public void Render()
        {
            pivotSchemaDesigner.Render();
        }
        public string ToHtmlString()
        {
            return pivotSchemaDesigner.ToHtmlString();
        }
        #endregion
    }
    /// <summary>
    /// Sets the PivotSchemaDesigner include upated properties and classes.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotSchemaDesignerProperties : EJTagHelper
    {
        /// <summary>
        /// Describes the control through the PivotSchemaDesigner type rather than through this
        /// properties class.
        /// </summary>
        protected override Object GetControlDetails()
        {
            Type instantiableType = typeof(PivotSchemaDesigner);
            return new AttributesHelper<Type>(instantiableType);
        }
        /// <summary>
        /// Gets or sets the Olap.
        /// </summary>
        /// <value>The Object.</value>
        [JsonProperty("Olap")]
        public Object Olap
        {
            get
            {
                return this.olap;
            }
            set
            {
                this.olap = value;
            }
        }
        /// <summary>
        /// String settings start empty rather than null until a builder method or caller assigns
        /// them.
        /// </summary>
        private string url = string.Empty;

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>The URL.</value>
        [JsonProperty("url")]
        [DefaultValue("")]
        public string Url
        {
            get
            {
                return this.url;
            }
            set
            {
                this.url = value;
            }
        }

        private string cssClass = string.Empty;

        /// <summary>
        /// Gets or sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        [JsonProperty("cssClass")]
        [DefaultValue("")]
        public string CssClass
        {
            get
            {
                return this.cssClass;
            }
            set
            {
                this.cssClass = value;
            }

        }
        private string height = string.Empty;

        /// <summary>
        /// Gets or sets the Height of the Property Designer.
        /// </summary>
        /// <value>The Height.</value>
        [JsonProperty("height")]
        [DefaultValue("")]
        public string Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }
        private string width = string.Empty;

        /// <summary>
        /// Gets or sets the Width.
        /// </summary>
        /// <value>The Width.</value>
        [JsonProperty("width")]
        [DefaultValue("")]
        public string Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }
        private string locale = string.Empty;

        /// <summary>
        /// Gets or sets the Locale.
        /// </summary>
        /// <value>The Locale.</value>
        [JsonProperty("locale")]
        [DefaultValue("")]
        public string Locale
        {
            get
            {
                return this.locale;
            }
            set
            {
                this.locale = value;
            }
        }

        /// <summary>
        /// Both fields start populated, so the model already carries the default action names and
        /// OLAP flags (both false) even if the builder's ServiceMethodSettings or Olap is never
        /// called. The builder methods always assign the typed instances to these object-typed
        /// fields.
        /// </summary>
        private object serviceMethodSettings = new PivotSchemaDesignerServiceMethods();
        private object olap = new OlapProperties();
        /// <summary>
        /// The custom object starts as an empty dictionary, not null. The builder's CustomObject
        /// replaces it with the caller's own instance by reference.
        /// </summary>
        private Dictionary<string, object> customObject = new Dictionary<string, object>();
        private string pivotControl = string.Empty;

        /// <summary>
        /// Gets or sets the Pivot Control.
        /// </summary>
        /// <value>The Pivot Control.</value>
        [JsonProperty("pivotControl")]
        [DefaultValue("")]
        public string PivotControl
        {
            get
            {
                return this.pivotControl;
            }
            set
            {
                this.pivotControl = value;
            }
        }

        /// <summary>
        /// Gets or sets the Enable Wrapper.
        /// </summary>
        /// <value>The Enable Wrapper.</value>
        /// <example>This sample shows how to set EnableWrapper in property.
        /// <code>
        /// public ActionResult PivotSchemaDesignerDefault()
        /// {
        ///   ViewBag.PivotSchema = new PivotSchemaDesignerModel()
        ///   {
        ///     EnableWrapper =false;
        ///   };
        ///   return View();
        /// }
        /// </code>
        /// </example>
        private bool enableWrapper = true;
        [JsonProperty("enableWrapper")]
        [DefaultValue(true)]
        public bool EnableWrapper
        {
            get
            {
                return this.enableWrapper;
            }
            set
            {
                this.enableWrapper = value;
            }

        }

        /// <summary>
        /// Gets or sets the Enable Drag and Drop.
        /// </summary>
        /// <value>The Enable Drag and Drop.</value>
        /// <example>This sample shows how to set Drag drop in property.
        /// <code>
        /// public ActionResult PivotSchemaDesignerDefault()
        /// {
        ///   ViewBag.PivotSchema = new PivotSchemaDesignerModel()
        ///   {
        ///     EnableDragDrop =false;
        ///   };
        ///   return View();
        /// }
        /// </code>
        /// </example>
        private bool enableDragDrop = true;
        /// <summary>
        /// The initializer (true) matches the DefaultValue attribute, so drag and drop is on unless
        /// it is turned off.
        /// </summary>
        [JsonProperty("enableDragDrop")]
        [DefaultValue(true)]
        public bool EnableDragDrop
        {
            get
            {
                return this.enableDragDrop;
            }
            set
            {
                this.enableDragDrop = value;
            }
        }

        /// <summary>
        /// Gets or sets the Enable RTL.
        /// </summary>
        /// <value>The Enable RTL.</value>
        /// <example>This sample shows how to set EnableRTL in property.
        /// <code>
        /// public ActionResult PivotSchemaDesignerDefault()
        /// {
        ///   ViewBag.liveEditModel = new PivotSchemaDesignerModel()
        ///   {
        ///     EnableRTL =false;
        ///   };
        ///   return View();
        /// }
        /// </code>
        /// </example>
        private bool enableRTL = false;
        [JsonProperty("enableRTL")]
        [DefaultValue(false)]
        public bool EnableRTL
        {
            get
            {
                return this.enableRTL;
            }
            set
            {
                this.enableRTL = value;
            }
        }

        /// <summary>
        /// Gets or sets the custom object.
        /// </summary>
        /// <value>The custom object.</value>
        [JsonProperty("customObject")]
        [DefaultValue(null)]
        public Dictionary<string, object> CustomObject
        {
            get
            {
                return this.customObject;
            }
            set
            {
                this.customObject = value;
            }
        }
        /// <summary>
        /// The handler stays null until ClientSideEvents sets it.
        /// </summary>
        private string beforeServiceInvoke;
        /// <summary>
        /// Gets or sets the Before Service Invoke Action.
        /// </summary>
        /// <value>The Before Service Invoke Action.</value>
        [JsonProperty("beforeServiceInvoke")]
        [DefaultValue(null)]
        public string BeforeServiceInvoke
        {
            get
            {
                return this.beforeServiceInvoke;
            }
            set
            {
                this.beforeServiceInvoke = value;
            }
        }

        private string afterServiceInvoke;
        /// <summary>
        /// Gets or sets the After Service Invoke Action.
        /// </summary>
        /// <value>The After Service Invoke Action.</value>
        [JsonProperty("afterServiceInvoke")]
        [DefaultValue(null)]
        public string AfterServiceInvoke
        {
            get
            {
                return this.afterServiceInvoke;
            }
            set
            {
                this.afterServiceInvoke = value;
            }
        }
        /// <summary>
        /// The field lists start as zero-length arrays rather than null, so they can be enumerated
        /// without a null check unless a caller assigns null.
        /// </summary>
        private string[] pivotTableFields = new string[0];
        /// <summary>
        /// Gets or sets the Pivot Table Fields.
        /// </summary>
        /// <value>The Pivot Table Fields in string.</value>
        /// <example>This sample shows how to set the Pivot Table Fields in property.
        /// <code>
        /// public ActionResult PivotSchemaDesignerDefault()
        /// {
        ///   ViewBag.liveEditModel = new PivotSchemaDesignerModel()
        ///   {
        ///     PivotTableFields = new string[] { "CalendarYear", "CalendarQuarter", "MonthNumberOfYear", "CurrencyName", "OrderQuantity"};
        ///       };
        ///        return View();
        ///      }
        /// </code>
        /// </example>
        [JsonProperty("pivotTableFields")]
        [DefaultValue("")]
        public string[] PivotTableFields
        {
            get
            {
                return this.pivotTableFields;
            }
            set
            {
                this.pivotTableFields = value;
            }
        }

        private string[] pivotCalculations = new string[0];
        /// <summary>
        /// Gets or sets the PivotCalculations .
        /// </summary>
        /// <value>The PivotCalculations in string.</value>
        [JsonProperty("pivotCalculations")]
        [DefaultValue("")]
        public string[] PivotCalculations
        {
            get
            {
                return this.pivotCalculations;
            }
            set
            {
                this.pivotCalculations = value;
            }
        }

        private string[] pivotColumns = new string[0];
        /// <summary>
        /// Gets or sets the Pivot Columns.
        /// </summary>
        /// <value>The Pivot Columns in string.</value>
        [JsonProperty("pivotColumns")]
        [DefaultValue("")]
        public string[] PivotColumns
        {
            get
            {
                return this.pivotColumns;
            }
            set
            {
                this.pivotColumns = value;
            }
        }

        private string[] pivotRows = new string[0];
        /// <summary>
        /// Gets or sets the Pivot Rows.
        /// </summary>
        /// <value>The Pivot Rows in string.</value>
        [JsonProperty("pivotRows")]
        [DefaultValue("")]
        public string[] PivotRows
        {
            get
            {
                return this.pivotRows;
            }
            set
            {
                this.pivotRows = value;
            }
        }

        private string[] filters = new string[0];
        /// <summary>
        /// Gets or sets the Filters.
        /// </summary>
        /// <value>The Filters in string.</value>
        [JsonProperty("filters")]
        [DefaultValue("")]
        public string[] Filters
        {
            get
            {
                return this.filters;
            }
            set
            {
                this.filters = value;
            }
        }

        /// <summary>
        /// Gets or sets the layout.
        /// </summary>
        /// <value>The toolbar's layout</value>
        [JsonProperty("layout")]
        [DefaultValue(PivotSchemaDesignerLayout.horizontal)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PivotSchemaDesignerLayout Layout
        {
            get
            {
                return this.layout;
            }
            set
            {
                this.layout = value;
            }
        }
        /// <summary>
        /// Using new on an enum gives its zero value, which is the starting layout until Layout is
        /// set.
        /// </summary>
        private PivotSchemaDesignerLayout layout = new PivotSchemaDesignerLayout();
        /// <summary>
        /// Gets or sets the Destroy.
        /// </summary>
        /// <value>The Destroy.</value>
        [JsonProperty("destroy")]
        [DefaultValue(null)]
        public string Destroy
        {
            get
            {
                return this.destroy;
            }
            set
            {
                this.destroy = value;
            }
        }
        /// <summary>
        /// Destroy stays null until it is assigned.
        /// </summary>
        private string destroy = null;

        /// <summary>
        /// Gets or sets the  service methods
        /// </summary>
        /// <value> The service method</value>
        [JsonProperty("serviceMethodSettings")]
        [DefaultValue("")]
        public object ServiceMethodSettings
        {
            get
            {
                return this.serviceMethodSettings;
            }
            set
            {
                this.serviceMethodSettings = value;
            }
        }
    }

}
