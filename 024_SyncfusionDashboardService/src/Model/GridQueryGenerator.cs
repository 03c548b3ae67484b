using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Sort data model.
    /// </summary>
    public class GridSortData
    {
        /// <summary>
        /// Gets or sets the sort order..
        /// </summary>
        /// <value>
        /// Sort Order.
        /// </value>
        public SortOrder Direction { get; set; }


        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        /// <value>
        /// Name of the filed.
        /// </value>
        public string FieldName { get; set; }
    }

    /// <summary>
    /// Allow filter derivative
    /// </summary>
    public class AllowFilterData
    {
        /// <summary>
        /// Gets or sets the field.
        /// </summary>
        /// <value>
        /// The field.
        /// </value>
        public string Field
        {
            // Plain string triple. Its operator vocabulary is not checked here.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the operators.
        /// </summary>
        /// <value>The operators.</value>
        public string Operator
        {
            get;
            set;
        }
    }
}
