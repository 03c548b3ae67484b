using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Represents the filter settings for each report.
    /// </summary>
    public class InitialFilterCBoxModel
    {
        /// <summary>
        /// Gets or sets the name of the report.
        /// </summary>
        /// <value>The name of the report.</value>
        public string ReportName { get; set; }

        /// <summary>
        /// Gets or sets the properties for filter control.
        /// </summary>
        /// <value>The properties.</value>
        public ItemSelection SelectedValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is multi select.
        /// </summary>
        /// <value><c>true</c> if this instance is multi select; otherwise, <c>false</c>.</value>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
        public bool IsMultiSelect { get; set; }

        /// <summary>
        /// Gets or sets the column.
        /// </summary>
        /// <value>The column.</value>
        public SchemaInfo Column { get; set; }
    }
}
