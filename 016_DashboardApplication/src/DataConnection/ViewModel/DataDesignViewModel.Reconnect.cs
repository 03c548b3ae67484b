namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// The reconnection of a data source to another connection.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Gives the tables of the new connection's schema that stand for a table of the old data
        /// source the node type the old table had (table, view, query …), so the reconnected
        /// source shows them as before. File and web sources hold their tables at the top of the
        /// schema; databases hold them in the folders (Tables, Views) of each schema.
        /// </summary>
        /// <param name="oldTable">A table of the old data source.</param>
        /// <param name="newSchemaCollections">The schema of the new connection.</param>
        /// <param name="isFileSource">Whether the tables are at the top of the schema.</param>
        private static void ChangeTreeNodeTypeToOldNodeType(Table oldTable, List<SchemaInfo> newSchemaCollections, bool isFileSource = true)
        {
            IEnumerable<SchemaInfo> tables = isFileSource
                ? newSchemaCollections
                : newSchemaCollections.SelectMany(schema => schema.SchemaInfoCollection).SelectMany(folder => folder.SchemaInfoCollection);
            foreach (SchemaInfo table in tables.Where(table => table.ColumnName == oldTable.Name))
            {
                table.TreeNodeType = oldTable.NodeType;
            }
        }
    }
}
