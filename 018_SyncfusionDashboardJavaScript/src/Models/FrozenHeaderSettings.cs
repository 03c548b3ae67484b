using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using System.ComponentModel;

namespace Syncfusion.Dashboard.JavaScript.Models
{
    /// <summary>
    /// Defines the table heading to be freezed
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FrozenHeaderSettings : EJTagHelper
    {
        /// <summary>
        /// The three flags are independent booleans. Nothing here keeps enableFrozenHeaders
        /// consistent with the separate column and row flags.
        /// </summary>
        private bool enableFrozenHeaders=false;
        private bool enableFrozenColumnHeaders=false;
        private bool enableFrozenRowHeaders=false;
 /// <summary>
        /// Enables or disables the freeze for both Column and Row Headers
        /// </summary>
        [JsonPropertyAttribute("enableFrozenHeaders")]
        [Browsable(true), NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool EnableFrozenHeaders
        {
            // NotifyParentProperty makes a designer refresh the owning property when this value
            // changes.
            get { return enableFrozenHeaders; }
            set { enableFrozenHeaders = value; }
        }

        /// <summary>
        /// Enables or disables the freeze for Column Header
        /// </summary>
        [JsonPropertyAttribute("enableFrozenColumnHeaders")]
        [Browsable(true), NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool EnableFrozenColumnHeaders
        {
            // Serialized under "enableFrozenColumnHeaders". The default is false.
            get { return enableFrozenColumnHeaders; }
            set { enableFrozenColumnHeaders = value; }
        }

        /// <summary>
        /// Enables or disables the freeze for Row Header
        /// </summary>
        [JsonPropertyAttribute("enableFrozenRowHeaders")]
        [Browsable(true), NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool EnableFrozenRowHeaders
        {
            // Serialized under "enableFrozenRowHeaders". The default is false.
            get { return enableFrozenRowHeaders; }
            set { enableFrozenRowHeaders = value; }
        }
    }
}
