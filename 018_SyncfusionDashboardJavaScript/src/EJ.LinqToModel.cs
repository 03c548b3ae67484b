/*
 * Defines the pivot chart label format model: a number format, a decimal place count, and prefix
 * and suffix texts. Each setting is serialized under the camelCase name given by
 * JsonPropertyAttribute. The setters store values with no checks, and LabelFormatsBuilder writes
 * through these public properties.
 */
namespace Syncfusion.Dashboard.JavaScript
{
    using System.Web.Routing;
    using System.Web;
    using Syncfusion.Dashboard.JavaScript.Web;
    using System.ComponentModel;

    using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

    #region  PivotChart

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LabelFormat : EJTagHelper
    {

        /// <summary>
        /// Specifies the number format of the label.
        /// </summary>

        NumberFormat numberFormat;
        /// <summary>
        /// The backing field has no initializer, so it starts at default(NumberFormat), the same
        /// value the DefaultValue attribute names. The JsonConverter attribute selects the
        /// converter used for its output.
        /// </summary>
        [JsonPropertyAttribute("numberFormat")]
        [DefaultValue(default(NumberFormat))]
        [Browsable(true), NotifyParentProperty(true)]
        [JsonConverter(typeof(StringEnumConverter))]
        public NumberFormat NumberFormat
        {
            get
            {
                return this.numberFormat;
            }
            set
            {

                this.numberFormat = value;
            }

        }

        /// <summary>
        /// Specifies the number of decimal places.
        /// </summary>

        int decimalPlaces = 4;
        /// <summary>
        /// The backing field starts at 4, so a new LabelFormat has four decimal places until
        /// something assigns another value. The setter accepts any int, including negatives.
        /// </summary>
        [JsonPropertyAttribute("decimalPlaces")]
        [DefaultValue("4")]
        [Browsable(true), NotifyParentProperty(true)]
        public int DecimalPlaces
        {
            get
            {
                return this.decimalPlaces;
            }
            set
            {
                this.decimalPlaces = value;
            }

        }

        /// <summary>
        /// Specifies the text that appears before the label text.
        /// </summary>

        string prefixText = "";
        /// <summary>
        /// Starts as an empty string, which matches its DefaultValue. Null is stored as given.
        /// </summary>
        [JsonPropertyAttribute("prefixText")]
        [DefaultValue("")]
        [Browsable(true), NotifyParentProperty(true)]

        public string PrefixText
        {
            get
            {
                return this.prefixText;
            }
            set
            {
                this.prefixText = value;
            }

        }

        /// <summary>
        /// Specifies the text that appears after the label text.
        /// </summary>

        string suffixText = "";
        /// <summary>
        /// Works the same way as PrefixText: it starts empty, and the setter stores any value,
        /// including null, unchanged.
        /// </summary>
        [JsonPropertyAttribute("suffixText")]
        [DefaultValue("")]
        [Browsable(true), NotifyParentProperty(true)]

        public string SuffixText
        {
            get
            {
                return this.suffixText;
            }
            set
            {
                this.suffixText = value;
            }

        }

    }

    #endregion PivotChart
}
