using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using System.ComponentModel;

namespace Syncfusion.Dashboard.JavaScript.Models
{
    /// <summary>
    /// Represents the service methods client properties
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotChartServiceMethods
    {
        #region Properties

        /// <summary>
        /// Hooks service method to the client to trigger during initialize
        /// </summary>
        [JsonPropertyAttribute("initialize")]
        [Browsable(true), NotifyParentProperty(true)]
        [DefaultValue("InitializeChart")]
        public string Initialize
        {
            // The field initializers below match these DefaultValue strings, so a new instance
            // already carries the service method names the attributes declare.
            get { return initialize; }
            set { initialize = value; }
        }

        /// <summary>
        /// Hooks service method to the client to trigger during chart drill operation
        /// </summary>
        [JsonPropertyAttribute("drillDown")]
        [Browsable(true), NotifyParentProperty(true)]
        [DefaultValue("DrillChart")]
        public string Drilldown
        {
            // The JSON key is "drillDown" with a capital D, while the property is spelled
            // Drilldown.
            get { return drilldown; }
            set { drilldown = value; }
        }

        /// <summary>
        /// Hooks service method to the client to trigger during chart exporting
        /// </summary>
        [JsonPropertyAttribute("exportPivotChart")]
        [Browsable(true), NotifyParentProperty(true)]
        [DefaultValue("Export")]
        public string ExportPivotChart
        {
            get { return exportPivotChart; }
            set { exportPivotChart = value; }
        }

        #endregion

        #region LocalData

        /// <summary>
        /// These initial values must stay in step with the DefaultValue attributes above. If they
        /// differ, a designer may treat a changed value as the default, or the reverse.
        /// </summary>
        private string initialize = "InitializeChart";
        private string drilldown = "DrillChart";
        private string exportPivotChart = "Export";
        #endregion
    }
}
