using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using System.ComponentModel;

namespace Syncfusion.Dashboard.JavaScript.Models
{

    /// <summary>
    /// Defines the conditional formatting values
    /// </summary>
    /// <adddeclarationsandenum>conditionalformatsettings.html</adddeclarationsandenum>
    public class ConditionalFormatSettings
    {
        #region Declarations
        /// <summary>
        /// Every string starts as "" and style starts as a new Style, so a fresh instance
        /// serializes with no null members.
        /// </summary>
        private string name=string.Empty;
        private Style style=new Style();
        /// <summary>
        /// None is the starting condition, matching the DefaultValue on ConditionalOptions.
        /// </summary>
        private ConditionalOptions conditionalOptions=ConditionalOptions.None;
        private string value=string.Empty;
        private string measures=string.Empty;
        #endregion
        #region Properties


        /// <summary>
        /// Gets or sets the name of the conditional format.
        /// </summary>
        [JsonPropertyAttribute("name")]
        [Browsable(true)]
        [DefaultValue("")]
        public string Name
        {
            // Serialized under "name". The value is not checked for uniqueness across settings.
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Defines the style like background color, displays the font size, border color , border styles of conditional formatting
        /// </summary>
        [JsonPropertyAttribute("style")]
        [Browsable(true)]
        public Style Style
        {
            // Returns the shared Style instance. Assigning null serializes null for "style".
            get { return style; }
            set { style = value; }
        }

        /// <summary>
        /// Defines the condition options like Greater than, equals less than etc
        /// </summary>
        /// <value>
        /// <code>
        /// //Bind conditional formatting for the actual sales measure in olap data source
        /// PivotGridModel.EJPivotGridModel = new Syncfusion.Dashboard.JavaScript.Models.PivotClientProperties
        /// {
        ///     ConditionalFormattings = new List<ConditionalFormatSettings>() {
        ///         new ConditionalFormatSettings
        ///         {
        ///             name = "Actual Sales",
        ///             value = "500",
        ///             measures = new Measures()
        ///             {
        ///                 aggregates = new MeasureAggregates()
        ///                 {
        ///                     name="Actual Sales"
        ///                 },
        ///                 currentmember="",
        ///                 axis="Columns"
        ///             },                        
        ///             Style = new Style()
        ///             {
        ///                 BackgroundColor = "#9CC513",
        ///             },
        ///             ConditionalOption = ConditionalOptions.GreaterThanOrEqualTo
        ///         },
        ///         new ConditionalFormatSettings
        ///         {
        ///             name = "Actual Sales",
        ///             value = "200",
        ///             measures = new Measures()
        ///             {
        ///                 aggregates = new MeasureAggregates()
        ///                 {
        ///                     name="Actual Sales"
        ///                 },
        ///                 currentmember="",
        ///                 axis="Columns"
        ///             },                       
        ///             Style = new Style()
        ///             {
        ///                 BackgroundColor = "#25480D",
        ///             },
        ///             ConditionalOption = ConditionalOptions.GreaterThanOrEqualTo
        ///         },
        ///         new ConditionalFormatSettings
        ///         {
        ///             name = "Actual Sales",
        ///             value = "50",
        ///             measures = new Measures()
        ///             {
        ///                 aggregates = new MeasureAggregates()
        ///                 {
        ///                     name="Actual Sales"
        ///                 },
        ///                 currentmember="",
        ///                 axis="Columns"
        ///             },                       
        ///             Style = new Style()
        ///             {
        ///                 BackgroundColor = "#37BFAD",
        ///             },
        ///             ConditionalOption = ConditionalOptions.GreaterThanOrEqualTo
        ///         }
        ///         },
        ///     ... ...
        /// };
        /// 
        /// //Output
        /// 
        /// 
        ///         ConditionalFormatting: function (args) {
        ///             if (args.data["[Measures].[Actual Sales]"]
        ///                 && parseFloat(args.data["[Measures].[Actual Sales]"]) >= 500) {
        ///                 args.style.backgroundColor = '#9CC513';
        ///             }
        ///             if (args.data["[Measures].[Actual Sales]"]
        ///                 && parseFloat(args.data["[Measures].[Actual Sales]"]) >= 200) {
        ///                 args.style.backgroundColor = '#25480D';
        ///             }
        ///             if (args.data["[Measures].[Actual Sales]"]
        ///                 && parseFloat(args.data["[Measures].[Actual Sales]"]) >= 50) {
        ///                 args.style.backgroundColor = '#37BFAD';
        ///             }
        ///             return args;
        ///         },
        ///     
        /// </code>
        /// </value>
        [JsonPropertyAttribute("condition")]
        [JsonConverter(typeof(StringEnumConverter))]
        [DefaultValue(ConditionalOptions.None)]
        public ConditionalOptions ConditionalOptions
        {
            // Serialized under the key "condition", not "conditionalOptions", and as the enum name
            // through StringEnumConverter.
            get { return conditionalOptions; }
            set { conditionalOptions = value; }
        }

        /// <summary>
        /// Gets or sets the value of the measure to format the data conditionally while displaying the report
        /// </summary>
        [JsonPropertyAttribute("value")]
        [Browsable(true)]
        [DefaultValue("")]
        public string Value
        {
            // Kept as a string. In the sample output above, the client compares it with
            // parseFloat, as in the check that a value is at least 500.
            get { return value; }
            // The this qualifier is required because the setter's implicit value parameter hides
            // the field named value.
            set { this.value = value; }
        }
        /// <summary>
        /// Gets or sets the measures for the client to format based on the perticular values in a report
        /// </summary>
        [JsonPropertyAttribute("measures")]
        [Browsable(true)]
        [DefaultValue("")]
        public string Measures
        {
            // A plain string, such as "[Measures].[Actual Sales]" in the Style example, not a
            // structured object.
            get { return measures; }
            set { measures = value; }
        }
        #endregion

    }
    /// <summary>
    /// Defines the style properties 
    /// </summary>
    /// <remarks>
    /// We can use this code snippet for setting the style for the pivot report based on the conditional formatting
    /// <code>
    ///public List<ConditionalFormatSettings> ConditionalFormattings
    ///{
    ///    get
    ///    {
    ///        return new List<ConditionalFormatSettings>() {
    ///                new ConditionalFormatSettings
    ///                {
    ///                    name = "Sales",
    ///                    value = "50000",
    ///                    measures = "[Measures].[Actual Sales]",
    ///                    Style = new Style()
    ///                    {
    ///                        BackgroundColor = "#1A41D6",
    ///                        BorderColor="#9C808C",
    ///                        BorderStyle="dashed",
    ///                        BorderWidth="1px",
    ///                        FontSize="10px",
    ///                        FontStyle="italics"
    ///                    },
    ///                    ConditionalOption = ConditionalOptions.GreaterThanOrEqualTo
    ///                }
    ///            };        
    ///        }
    ///}
    /// </code>
    /// </remarks>
    public class Style
    {
        #region Declartions
        /// <summary>
        /// These members have no JsonPropertyAttribute, so their JSON names depend on the
        /// serializer's handling of the property names.
        /// </summary>
        private string backgroundcolor=string.Empty;
        private string bordercolor=string.Empty;
        private string borderstyle=string.Empty;
        private string borderwidth=string.Empty;
        private string fontsize=string.Empty;
        private string fontstyle=string.Empty;
        #endregion
        #region Properties


        /// <summary>
        /// Gets or sets the background color for the client to format conditionally based on the values of the report
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        public string BackgroundColor
        {
            // Stored as given, for example "#1A41D6". No color format is checked.
            get { return backgroundcolor; }
            set { backgroundcolor = value; }
        }

        /// <summary>
        /// Gets or sets the border color for the client to format conditionally based on the values of the report
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        public string BorderColor
        {
            get { return bordercolor; }
            set { bordercolor = value; }
        }

        /// <summary>
        /// Gets or sets the border style for the client to format conditionally based on the values of the report
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        public string BorderStyle
        {
            get { return borderstyle; }
            set { borderstyle = value; }
        }

        /// <summary>
        /// Gets or sets the border width for the client to format conditionally based on the values of the report
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        public string BorderWidth
        {
            // Width and size take CSS-style text such as "1px" or "10px", and the unit is part of
            // the string.
            get { return borderwidth; }
            set { borderwidth = value; }
        }

        /// <summary>
        /// Gets or sets the fontsize for the client to format conditionally based on the values of the report
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        public string FontSize
        {
            get { return fontsize; }
            set { fontsize = value; }
        }

        /// <summary>
        /// Gets or sets the font style for the client to format conditionally based on the values of the report
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        public string FontStyle
        {
            get { return fontstyle; }
            set { fontstyle = value; }
        }
        #endregion
    }

}
