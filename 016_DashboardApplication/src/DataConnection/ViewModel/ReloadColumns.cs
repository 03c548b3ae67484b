namespace DashboardApplication.DataConnection.ViewModel
{
    using System.Collections.Generic;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// The columns of a table of the data design view read again from a saved table: the table
    /// chosen in the view, the table and view names of its data source, and the table node built
    /// again from them.
    /// </summary>
    public class ReloadColumns
    {
        /// <summary>
        /// The table node built again.
        /// </summary>
        internal SchemaInfo schemaItem;

        /// <summary>
        /// The names of the data source's tables.
        /// </summary>
        internal List<string> tableNames = new List<string>();

        /// <summary>
        /// The names of the data source's views.
        /// </summary>
        internal List<string> viewNames = new List<string>();

        /// <summary>
        /// Gets or sets the table chosen in the data design view.
        /// </summary>
        public SelectedTableEvents View { get; set; }
    }
}
