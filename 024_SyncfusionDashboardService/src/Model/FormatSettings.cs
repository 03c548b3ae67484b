using System.Runtime.Serialization;
using Syncfusion.Dashboard.Base.Data;
using DateTimeFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Meausure format settings
    /// </summary>
    public class FormatSettings
    {
        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        /// <value>
        /// The name of the column.
        /// </value>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the type of the format.
        /// </summary>
        /// <value>
        /// The type of the format.
        /// </value>
        public DataValueFormat FormatType { get; set; }

        /// <summary>
        /// Gets or sets the format prop.
        /// </summary>
        /// <value>
        /// The format prop.
        /// </value>
        public MeasureFormat FormatProp { get; set; }

        /// <summary>
        /// Gets or sets the type of the data.
        /// </summary>
        /// <value>
        /// The type of the data.
        /// </value>
        public string DataType { get; set; }

        /// <summary>
        /// column type
        /// </summary>
        public FieldType ColumnType { get; set; }

        /// <summary>
        /// Gets or sets the date format.
        /// </summary>
        /// <value>
        /// The date format.
        /// </value>
        public DateTimeFormat DateFormat { get; set; }
    }
}
