using Syncfusion.Dashboard.JavaScript.Base;

using Syncfusion.Dashboard.JavaScript;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Syncfusion.Dashboard.JavaScript.Models;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

namespace Syncfusion.Dashboard.JavaScript.Olap.Models
{
    /// <summary>
    /// Represents the property class of PivotGauge.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class PivotGaugeProperties: CircularGaugeProperties
	{
        
        
        /// <summary>
        /// String options default to empty, which matches their DefaultValue("") and so marks them
        /// as unset.
        /// </summary>
        string url = string.Empty;
        
        string cssClass = string.Empty;
        
        string locale = string.Empty;
        
        /// <summary>
        /// Row and column counts default to 0, which matches DefaultValue(0).
        /// </summary>
        int rowsCount;
        
        int columnsCount;
        
        bool enableTooltip;
        
        /// <summary>
        /// This field is separate from the base class's state, so EnableAnimation here is backed
        /// only by this field.
        /// </summary>
        bool enableAnimation;
        
        bool isResponsive;
        
        bool showHeaderLabel;
        
        bool enableRTL;
        
        /// <summary>
        /// Both settings start as default instances, not null. That means
        /// ShouldSerializeServiceMethods returns true unless someone assigns null.
        /// </summary>
        object serviceMethodSettings = new PivotGaugeServiceMethods();
        
        object labelFormatSettings = new LabelFormat();
        
        PivotDataSource dataSource;
        
        /// <summary>
        /// Starts as an empty dictionary although DefaultValue says null, so the two do not match
        /// until null is assigned.
        /// </summary>
        Dictionary<string, object> customObject = new Dictionary<string, object>();
        
        /// <summary>
        /// Event handlers default to null, matching DefaultValue(null), so handlers never set count
        /// as default values.
        /// </summary>
        string beforeServiceInvoke;
        string afterServiceInvoke;
        
        string renderSuccess;
        
        string renderComplete;
        
        string renderFailure;
        
        string destroy;
        
        string load;

        /// <summary>
        /// Specifies the value to the PivotGauge constructor.
        /// </summary>
        /// 
        protected override  object  GetControlDetails()
        {
            // Tells the base which control type this model belongs to, here PivotGauge.
            return new ControlModel<Type>(typeof(PivotGauge));
            
        }

        /// <summary>
        /// Sets the URL to the service method. When you do not set a URL to the service method, it is considered that the control works as client-side.
        /// </summary>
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

        /// <summary>
        /// There is no DefaultValue here, and the field starts null until a data source is
        /// assigned.
        /// </summary>
        [JsonProperty("dataSource")]
		public PivotDataSource DataSource
		{
		  get { return this.dataSource; }
		  set { this.dataSource = value; }
		}

        /// <summary>
        /// This option is used to specify a custom CSS file that redefines the default appearance of the gauge.
        /// </summary>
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

     
        /// <summary>
        /// Localizing the gauge per culture.
        /// </summary>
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
        /// Checks whether to show the number of rows count value in response payload.
        /// </summary>
        [JsonProperty("rowsCount")]
        [DefaultValue(0)]
        public int RowsCount
        {
            get
            {
                return this.rowsCount;
            }
            set
            {
                this.rowsCount = value;
            }

        }

        /// <summary>
        /// Checks whether to show the number of columns count value in response payload.
        /// </summary>
        [JsonProperty("columnsCount")]
        [DefaultValue(0)]
        public int ColumnsCount
        {
            get
            {
                return this.columnsCount;
            }
            set
            {
                this.columnsCount = value;
            }

        }

        /// <summary>
        /// Enables or disables the tooltip of the pointer.
        /// </summary>
        [JsonProperty("enableTooltip")]
        [DefaultValue(false)]
        public bool EnableTooltip
        {
            get
            {
                return this.enableTooltip;
            }
            set
            {
                this.enableTooltip = value;
            }

        }

        /// <summary>
        /// Enables or disables the animation of the pointer
        /// </summary>
        [JsonProperty("enableAnimation")]
        [DefaultValue(false)]
        public bool EnableAnimation
        {
            get
            {
                return this.enableAnimation;
            }
            set
            {
                this.enableAnimation = value;
            }

        }

        /// <summary>
        /// Checks whether the gauge is responsive
        /// </summary>
        [JsonProperty("isResponsive")]
        [DefaultValue(false)]
        public bool IsResponsive
        {
            get
            {
                return this.isResponsive;
            }
            set
            {
                this.isResponsive = value;
            }

        }

        /// <summary>
        /// Checks whether to show the value of the header label.
        /// </summary>
        [JsonProperty("showHeaderLabel")]
        [DefaultValue(false)]
        public bool ShowHeaderLabel
        {
            get
            {
                return this.showHeaderLabel;
            }
            set
            {
                this.showHeaderLabel = value;
            }

        }

        /// <summary>
        ///  Enables or disables the support to render the gauge from right to left direction.
        /// </summary>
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
        /// Creates or fetches client-side service method details for Dashboard widgets.
        /// </summary>
        [JsonProperty("serviceMethodSettings")]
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

        

        /// <summary>
        /// Typed as object so any label format shape can be stored. Serialization uses the runtime
        /// type.
        /// </summary>
        [JsonProperty("labelFormatSettings")]
        public object LabelFormatSettings
        {
            get
            {
                return this.labelFormatSettings;
            }
            set
            {
                this.labelFormatSettings = value;
            }

        }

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

       
       /// <summary>
        /// Occurs after the AJAX call has completed the data persisting operation.
		/// </summary>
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
        /// Occurs when widget is destroyed.
        /// </summary>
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
        /// Occurs when widget is created successfully.
        /// </summary>
    [JsonProperty("renderSuccess")]
    [DefaultValue(null)]
	 public string RenderSuccess
	 {
		get
		{
			return this.renderSuccess;
		}
		set
		{
			this.renderSuccess = value;
		}

	 }

        /// <summary>
        /// Occurs when all the report contents are completely refreshed.
        /// </summary>
    [JsonProperty("renderComplete")]
    [DefaultValue(null)]
	 public string RenderComplete
	 {
		get
		{
			return this.renderComplete;
		}
		set
		{
			this.renderComplete = value;
		}

	 }

        /// <summary>
        /// Occurs when when fetching the report failed.
        /// </summary>
    [JsonProperty("renderFailure")]
    [DefaultValue(null)]
	 public string RenderFailure
	 {
		get
		{
			return this.renderFailure;
		}
		set
		{
			this.renderFailure = value;
		}

	 }

        /// <summary>
        /// Occurs when widget is created.
        /// </summary>
    [JsonProperty("load")]
    [DefaultValue(null)]
	 public string Load
	 {
		get
		{
			return this.load;
		}
		set
		{
			this.load = value;
		}

	 }


        /// <summary>
        /// Check whether to serialize the servicemethodsettings.
        /// </summary>
        public Boolean ShouldSerializeServiceMethods()
        {

            // Returns true whenever the settings object is not null, including a default one that
            // was never configured.
            if (ServiceMethodSettings != null)
            {
                return true;
            }
                return false;
            }

        /// <summary>
        /// Check whether to serialize the Interior Gradient.
        /// </summary>
        public Boolean ShouldSerializeInteriorGradient()
        {
            // Reads the base list directly, so a null InteriorGradient throws here instead of
            // returning false. Both builders always assign a list.
            if ((base.InteriorGradient).Count != 0)
            {
                return true;
            }
                return false;
            }

        /// <summary>
        /// Check whether to serialize the scales.
        /// </summary>
        public Boolean ShouldSerializeScales()
        {
            // Same rule as for gradients: an empty list is left out of the output, and a null list
            // throws.
            if ((base.Scales).Count != 0)
            {
                return true;
            }
                return false;
            }

    }
}
