namespace Syncfusion.Dashboard.Framework
{
    /// <summary>
    /// What the data design does once a saved table stands on it again.
    /// </summary>
    public enum TableActions
    {
        /// <summary>The full query of the data source is generated again with the table in it.</summary>
        PrepareQuery
    }
}

namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Framework;

    /// <summary>
    /// The placing of a saved table of a MySQL, PostgreSQL or remote XML source.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Places a saved table on the data design at the default position (as the other
        /// connections' tables are placed) and then does what <paramref name="action"/> asks.
        /// </summary>
        /// <param name="data">The saved table; nothing is placed when it is null or has no fields.</param>
        /// <param name="action">What is done once the table stands on the design.</param>
        /// <param name="isPartOfSelection">False when every saved table was found again, else null (not told).</param>
        internal void DeserializeDataSource(SchemaInfo data, TableActions action, bool? isPartOfSelection)
        {
            this.DeserializeDataSources(data, 200, 137, null);
            if (action == TableActions.PrepareQuery)
            {
                this.GeneratedFullQuery();
            }
        }
    }
}
