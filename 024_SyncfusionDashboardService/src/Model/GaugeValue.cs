using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Class for Gauge
    /// </summary>
    public class GaugeValue
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance has target.
        /// </summary>
        /// <value><c>true</c> if this instance has target; otherwise, <c>false</c>.</value>
        public bool HasTarget { get; set; }

        /// <summary>
        /// Gets or sets the actual value.
        /// </summary>
        /// <value>The actual value.</value>
        public double ActualValue { get; set; }

        /// <summary>
        /// Gets or sets the target value.
        /// </summary>
        /// <value>The target value.</value>
        public double TargetValue { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the start value.
        /// </summary>
        /// <value>The start value.</value>
        public double StartValue { get; set; }

        /// <summary>
        /// Gets or sets the end value.
        /// </summary>
        /// <value>The end value.</value>
        public double EndValue { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }
    }
}
