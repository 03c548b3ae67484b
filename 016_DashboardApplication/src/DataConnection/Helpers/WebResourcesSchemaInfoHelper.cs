namespace DashboardApplication.DataConnection.Helpers
{
    using System.Collections.Generic;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// The tables that the web resource connections of the data source wizard offer.
    /// </summary>
    internal static class WebResourcesSchemaInfoHelper
    {
        /// <summary>
        /// Returns the tables of a signed-in Twitter connection. No part of the program reads
        /// Twitter data (there is no Twitter engine or provider), so the connection offers no
        /// table and the wizard shows it with none.
        /// </summary>
        internal static List<SchemaInfo> GetTwitterSchemaInfo()
        {
            return new List<SchemaInfo>();
        }
    }
}
