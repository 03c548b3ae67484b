using Syncfusion.Dashboard.JavaScript.Base;

using Syncfusion.Dashboard.JavaScript;
using Syncfusion.Dashboard.JavaScript.Models;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Syncfusion.Dashboard.JavaScript.Olap.Models;
namespace Syncfusion.Dashboard.JavaScript.Olap
{
	/// <summary>
    /// Represents the  PivotGauge control control and its properties.
    /// </summary>
	public  class PivotGaugePropertiesBuilder :  IPropertiesBuilder, IHtmlString
	{
		  /// <summary>
		  /// Holds a fresh PivotGauge built in the constructor. Render and ToHtmlString both use
		  /// it, so they see every setting applied through this builder.
		  /// </summary>
		  PivotGauge pivotGauge;

        /// <summary>
        ///Initializes a new instance of the PropertyBuilder class for PivotGauge.
        /// </summary>
        /// <param name="pivotGauge">Accepts the pivotGauge.</param>
		public PivotGaugePropertiesBuilder(PivotGauge pivotGauge)
		{
            // Only the ID and model are passed on. The model object itself is shared with the
            // source gauge, so settings made here also change the source's model.
            this.pivotGauge = new PivotGauge(pivotGauge.ID, pivotGauge.PivotGaugeModel);
		}

        /// <summary>
        /// With this constructor pivotGauge stays null, so any setter, Render or ToHtmlString
        /// throws NullReferenceException until the field is assigned.
        /// </summary>
        public PivotGaugePropertiesBuilder()
        {

        }
        /// <summary>
        /// Enables or disables readonly mode of the widget.
        /// </summary>
		public PivotGaugePropertiesBuilder ReadOnly()
        {
            // The parameterless overload always turns the option on. Use the bool overload to turn
            // it off.
            pivotGauge.PivotGaugeModel.ReadOnly = true;
			return this;
		}

        public PivotGaugePropertiesBuilder ReadOnly(bool readOnly)
		{
			pivotGauge.PivotGaugeModel.ReadOnly = readOnly;
            		return this;
		}

        /// <summary>
        /// Enables or disables animation support to the gauge elements.
        /// </summary>
		public PivotGaugePropertiesBuilder Animate()
        {
            // Writes the same EnableAnimation property as EnableAnimation(bool), so whichever call
            // comes last decides the value.
            pivotGauge.PivotGaugeModel.EnableAnimation = true;
			return this;
		}

        public PivotGaugePropertiesBuilder Animate(bool animate)
		{
			pivotGauge.PivotGaugeModel.EnableAnimation = animate;
            		return this;
		}

        /// <summary>
        /// Enable or disable radial gradient movement.
        /// </summary>
		public PivotGaugePropertiesBuilder IsRadialGradient()
        {
            // The parameterless IsRadialGradient writes true, like ReadOnly() and Animate().
            pivotGauge.PivotGaugeModel.IsRadialGradient = true;
			return this;
		}

        public PivotGaugePropertiesBuilder IsRadialGradient(bool isRadialGradient)
		{
			pivotGauge.PivotGaugeModel.IsRadialGradient = isRadialGradient;
            		return this;
		}

        /// <summary>
        /// The theme for the gauge can be changed by using this property.      
        /// </summary>
		public PivotGaugePropertiesBuilder Theme(Themes theme)
        {
            pivotGauge.PivotGaugeModel.Theme = theme;
			return this;
		}

        /// <summary>
        /// The frame around the gauge can be styled using this property.
        /// </summary>
		public PivotGaugePropertiesBuilder Frame(CircularFrame frame)
        {
            pivotGauge.PivotGaugeModel.Frame = frame;
			return this;
		}

        /// <summary>
        /// The background color for the gauge can be customized by using this property. But the frame will not be affected.
        /// </summary>
		public PivotGaugePropertiesBuilder BackgroundColor(string backgroundColor)
        {
            pivotGauge.PivotGaugeModel.BackgroundColor = backgroundColor;
			return this;
		}

        /// <summary>
        /// The height of the gauge can be set by using this property.
        /// </summary>
		public PivotGaugePropertiesBuilder Height(double height)
        {
            pivotGauge.PivotGaugeModel.Height = height;
			return this;
		}

        /// <summary>
        /// The width of the gauge can be set by using this property.
        /// </summary>
        public PivotGaugePropertiesBuilder Width(double width)
		{
			pivotGauge.PivotGaugeModel.Width = width;
			return this;
		}

        /// <summary>
        /// Specifies the radius of the circular gauge
        /// </summary>
        public PivotGaugePropertiesBuilder Radius(double radius)
        {
            pivotGauge.PivotGaugeModel.Radius = radius;
            return this;
        }

        /// <summary>
        /// Animation delay time can be changed by using this property.
        /// </summary>
		public PivotGaugePropertiesBuilder AnimationSpeed(int animationSpeed)
        {
            pivotGauge.PivotGaugeModel.AnimationSpeed = animationSpeed;
			return this;
		}

        /// <summary>
        /// Sets the URL to the service method. When you do not set a URL to the service method, it is considered that the control works as client-side.
        /// </summary>
		public PivotGaugePropertiesBuilder Url(string url)
        {
            pivotGauge.PivotGaugeModel.Url = url;
			return this;
		}

        /// <summary>
        /// Binds the Data to the pivotGauge Control.
        /// </summary>
		public PivotGaugePropertiesBuilder DataSource( Action<PivotDataSourceBuilder> dataSource)
        {                     
            // A new data source replaces any earlier one before the callback runs. Calling this
            // twice throws away what the first call configured.
            PivotDataSource model = new PivotDataSource();
			pivotGauge.PivotGaugeModel.DataSource = model;  
			PivotDataSourceBuilder modelbuilder = new PivotDataSourceBuilder(model);
            // A null callback still leaves an empty PivotDataSource on the model, not the previous
            // one.
            if (dataSource != null)
			{
				dataSource(modelbuilder);
			}
			return this;
		}

        /// <summary>
        /// This option is used to specify a custom CSS file that redefines the default appearance of the gauge.
        /// </summary>
		public PivotGaugePropertiesBuilder CssClass(string cssClass)
        {
            pivotGauge.PivotGaugeModel.CssClass = cssClass;
			return this;
		}

        /// <summary>
        /// Localizing the gauge per culture.
        /// </summary>
		public PivotGaugePropertiesBuilder Locale(string localization)
        {
            pivotGauge.PivotGaugeModel.Locale = localization;
			return this;
		}

        /// <summary>
        /// Checks whether to show the number of rows count value in response payload.
        /// </summary>
        public PivotGaugePropertiesBuilder RowsCount(int rowsCount)
        {
            pivotGauge.PivotGaugeModel.RowsCount = rowsCount;
            return this;
        }
        /// <summary>
        /// Checks whether to show the number of columns count value in response payload.
        /// </summary>
        public PivotGaugePropertiesBuilder ColumnsCount(int columnsCount)
        {
            pivotGauge.PivotGaugeModel.ColumnsCount = columnsCount;
            return this;
        }
        /// <summary>
        /// Checks whether the gauge is responsive
        /// </summary>
        public PivotGaugePropertiesBuilder IsResponsive(bool isResponsive)
        {
            pivotGauge.PivotGaugeModel.IsResponsive = isResponsive;
            return this;
        }
        /// <summary>
        /// Enables or disables the tooltip of the pointer.
        /// </summary>
        public PivotGaugePropertiesBuilder EnableTooltip(bool enableTooltip)
        {
            pivotGauge.PivotGaugeModel.EnableTooltip = enableTooltip;
            return this;
        }
        /// <summary>
        /// Enables or disables the animation of the pointer
        /// </summary>
        public PivotGaugePropertiesBuilder EnableAnimation(bool enableAnimation)
        {
            pivotGauge.PivotGaugeModel.EnableAnimation = enableAnimation;
            return this;
        }
        /// <summary>
        /// Checks whether to show the value of the header label.
        /// </summary>
        public PivotGaugePropertiesBuilder ShowHeaderLabel(bool showHeaderLabels)
        {
            pivotGauge.PivotGaugeModel.ShowHeaderLabel = showHeaderLabels;
            return this;
        }
        /// <summary>
        ///  Enables or disables the support to render the gauge from right to left direction.
        /// </summary>
        public PivotGaugePropertiesBuilder EnableRTL(bool enableRTL)
        {
            pivotGauge.PivotGaugeModel.EnableRTL = enableRTL;
            return this;
        }
        /// <summary>
        /// Creates or fetches client-side service method details for Dashboard widgets.
        /// </summary>
        public PivotGaugePropertiesBuilder ServiceMethodSettings(Action<PivotGaugeServiceMethodsBuilder> servicemethodsettings)
        {
            // Same rule as DataSource: the settings object is replaced first, then the callback
            // fills it. A null callback leaves a default instance.
            PivotGaugeServiceMethods model = new PivotGaugeServiceMethods();
			pivotGauge.PivotGaugeModel.ServiceMethodSettings = model;               
			PivotGaugeServiceMethodsBuilder modelbuilder = new PivotGaugeServiceMethodsBuilder(model);
            if (servicemethodsettings != null)
			{
				servicemethodsettings(modelbuilder);
			}
			return this;
		}

        /// <summary>
        /// Represents the InteriorGradient property
        /// </summary>
        /// <param name="interiorgradient">Accepts the interiorGradient builder</param>
        /// <returns>Returns the interiorgradient instance</returns>
        public PivotGaugePropertiesBuilder InteriorGradient(Action<OlapInteriorGradientBuilder> interiorgradient)
		{
			// The new empty list replaces any earlier gradients. The builder below gets the gauge,
			// not this list, and reaches the list through the model.
			List<InteriorGradients> interiorGradient = new List<InteriorGradients>();
			pivotGauge.PivotGaugeModel.InteriorGradient = interiorGradient;
			pivotGauge.PivotGaugeModel.InteriorGradient = interiorGradient;	
			OlapInteriorGradientBuilder interiorGradientBuilder = new OlapInteriorGradientBuilder(pivotGauge);
            if (interiorgradient != null)
			{
				interiorgradient(interiorGradientBuilder);
			}
			return this;
		}

        /// <summary>
        /// Represents the Scales property
        /// </summary>
        /// <param name="scale">Accepts the scale builder</param>
        /// <returns>Returns the scale instance</returns>
        public PivotGaugePropertiesBuilder Scales(Action<OlapScalesPropertiesBuilder> scale)
		{
			// Scales are reset to an empty list before the callback runs. ShouldSerializeScales
			// then drops the key from the output while the list stays empty.
			List<CircularScales> scales = new List<CircularScales>();
			pivotGauge.PivotGaugeModel.Scales = scales;
			pivotGauge.PivotGaugeModel.Scales = scales;	
			OlapScalesPropertiesBuilder scalesBuilder = new OlapScalesPropertiesBuilder(pivotGauge);
			if (scale != null)
			{
				scale(scalesBuilder);
			}
			return this;
		}


		public PivotGaugePropertiesBuilder LabelFormatSettings(Action<LabelFormatsBuilder> labelFormatSettings)
       {
            // Replaces the label format with a new default before the callback runs. A null
            // callback resets any earlier format.
            LabelFormat model = new LabelFormat();
			pivotGauge.PivotGaugeModel.LabelFormatSettings = model;               
			LabelFormatsBuilder modelbuilder = new LabelFormatsBuilder(model);
            if (labelFormatSettings != null)
			{
				labelFormatSettings(modelbuilder);
			}
			return this;
		}

        /// <summary>
        /// The dictionary is stored by reference, so later changes by the caller show up in the
        /// model. A null here replaces the empty default.
        /// </summary>
        public PivotGaugePropertiesBuilder CustomObject(Dictionary<string, object> customObject)
        {
            pivotGauge.PivotGaugeModel.CustomObject = customObject;
			return this;
        }

        /// <summary>
        /// Triggers when control events happen
        /// </summary>
        /// <param name="clientSideEvents">Triggers when control events happen</param>

		public PivotGaugePropertiesBuilder ClientSideEvents(Action<PivotGaugeClientSideEventsBuilder> clientSideEvents)
		{
			// Unlike the other nested setters, this leaves existing handlers alone and only
			// overwrites the ones the callback sets.
			PivotGaugeClientSideEventsBuilder eventsBuilder = new PivotGaugeClientSideEventsBuilder(pivotGauge.PivotGaugeModel);
			if (clientSideEvents != null)
			{
				clientSideEvents(eventsBuilder);
			}
			return this;
		}

		/// <summary>
		/// Render the PivotGauge.
		/// </summary>

		public void Render()
		{
			// Output uses the model as it stands at this call, so every setter must run before
			// Render or ToHtmlString.
			pivotGauge.Render();
		}

		/// <summary>
        /// To HTML string
        /// </summary>
        /// <returns>String value</returns>

		public string ToHtmlString()
		{
			return pivotGauge.ToHtmlString();
		}

	}
}
