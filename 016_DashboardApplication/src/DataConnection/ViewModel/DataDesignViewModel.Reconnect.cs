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
        /// Fills the Tables and Views folders of the new connection's schema with what the new
        /// connection holds, gives the tables and views named as the old data source's tables
        /// their columns, and adds those tables and views to the reconnected schema.
        /// </summary>
        /// <param name="oldDatasource">The data source being reconnected.</param>
        /// <param name="newConnectionType">The type of the new connection.</param>
        /// <param name="newConnectionString">The new connection string.</param>
        /// <param name="newSelectedDbmsType">The database an ODBC connection reaches.</param>
        /// <param name="newSchemaCollections">The schemas of the new connection, with their folders.</param>
        /// <param name="newSchemaInfoCollections">The reconnected schema the tables are added to.</param>
        private void LoadReconnectedTablesAndViews(DataSource oldDatasource, ConnectionProviderType newConnectionType, string newConnectionString, OdbcDbmsType newSelectedDbmsType, List<SchemaInfo> newSchemaCollections, List<SchemaInfo> newSchemaInfoCollections)
        {
            this.oldDatasource = oldDatasource;
            this.newConnectionType = newConnectionType;
            this.newConnectionString = newConnectionString;
            this.newSelectedDbmsType = newSelectedDbmsType;
            this.newSchemaCollections = newSchemaCollections;
            this.newSchemaInfoCollections = newSchemaInfoCollections;
            this.tableNames = oldDatasource.TreeViewSchemaInfo.Select(table => table.Header).Distinct().ToList();
            foreach (SchemaInfo folder in newSchemaCollections.SelectMany(schema => schema.SchemaInfoCollection).ToList())
            {
                this.tempSelectedSchema = null;
                this.datatablecolumns = null;
                this.EnableOpenSelectedButton(folder);
                if (this.datatablecolumns == null)
                {
                    continue;
                }

                // The columns read for the old tables' names go to the tables of this folder.
                foreach (SchemaInfo table in folder.SchemaInfoCollection.Where(table => this.tableNames.Contains(table.ColumnName)))
                {
                    SchemaInfo.GenerateTableColumnInfo(this.datatablecolumns, table, NodeType.TableColumn, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                }
            }

            // Each folder's reading adds the tables of the schema the old tables were found in, so
            // a schema read after that one adds them again: each table stays once.
            var addedTables = new HashSet<SchemaInfo>();
            newSchemaInfoCollections.RemoveAll(table => !addedTables.Add(table));
        }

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
            foreach (SchemaInfo table in tables.Where(table => table.ColumnName == oldTable.Header))
            {
                table.TreeNodeType = oldTable.NodeType;
            }
        }
    }
}
