using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Represents the initial filters
    /// </summary>
    public class InitialFilterModel
    {
        /// <summary>
        /// *********************************  INITIAL FILTER PROPERTIES ********************************* *
        /// Gets or sets the report name.
        /// </summary>
        /// <value>The name of the report.</value>
        private string _reportName;

        /// <summary>
        /// Gets or sets the properties for filter control.
        /// </summary>
        /// <value>The properties.</value>
        private string _dataSource;

        /// <summary>
        /// Gets or sets the values collection.
        /// </summary>
        /// <value>The values.</value>
        private Dictionary<string, List<string>> _values;

        /// <summary>
        /// Initializes a new instance of the <see cref="InitialFilterModel"/> class.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="dataSource">The data source.</param>
        /// <param name="values">The values.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed")]
        internal InitialFilterModel(string reportName, string dataSource, Dictionary<string, List<string>> values)
        {
            // The dictionary is stored by reference, so later changes the caller makes to it show
            // through Values.
            _reportName = reportName;
            _dataSource = dataSource;
            _values = values;
        }

        /// <summary>
        /// Gets or sets the name of the report.
        /// </summary>
        /// <value>The name of the report.</value>
        public string ReportName
        {
            // Read only. The name can only be set through the internal constructor.
            get
            {
                return _reportName;
            }
        }

        /// <summary>
        /// Gets or sets the datasource.
        /// </summary>
        /// <value>The datasource.</value>
        public string DataSource
        {
            get
            {
                return _dataSource;
            }
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>The values.</value>
        internal Dictionary<string, List<string>> Values
        {
            // Internal, so outside assemblies cannot read the per-column value lists.
            get
            {
                return _values;
            }
        }
    }
}
