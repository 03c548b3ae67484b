using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using System.ComponentModel;

namespace Syncfusion.Dashboard.JavaScript.Models
{
    /// <summary>
    /// The server methods the tree map calls.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotTreeMapServiceMethods
    {
        private string initialize = "InitializeTreeMap";
        private string drilldown = "DrillTreeMap";

        /// <summary>
        /// Hooks service method to the client to trigger during initialize
        /// </summary>
        [JsonPropertyAttribute("initialize")]
        [Browsable(true), NotifyParentProperty(true)]
        [DefaultValue("InitializeTreeMap")]
        public string Initialize
        {
            get { return initialize; }
            set { initialize = value; }
        }

        /// <summary>
        /// Hooks service method to the client to trigger during tree map drill operation
        /// </summary>
        [JsonPropertyAttribute("drillDown")]
        [Browsable(true), NotifyParentProperty(true)]
        [DefaultValue("DrillTreeMap")]
        public string Drilldown
        {
            get { return drilldown; }
            set { drilldown = value; }
        }
    }
}
