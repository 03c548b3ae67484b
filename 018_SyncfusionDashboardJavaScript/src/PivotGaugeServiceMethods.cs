/*
 * Holds the configurable name of the gauge's initialize service method, written out under the JSON
 * key initialize.
 */
using System.ComponentModel;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using Syncfusion.Dashboard.JavaScript.Models;

namespace Syncfusion.Dashboard.JavaScript
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotGaugeServiceMethods
    {
        /// <summary>
        /// The DefaultValue attribute below repeats this starting value, so change both together to
        /// keep them in step.
        /// </summary>
        private string initialize = "InitializeGauge";

        /// <summary>
        /// Gets or sets the PivotGauge initialize method.
        /// </summary>
        [DefaultValue("InitializeGauge")]
        [JsonProperty("initialize")]
        [Browsable(true), NotifyParentProperty(true)]
        public string Initialize
        {
            get { return initialize; }
            set { initialize = value; }
        }
    }
}
