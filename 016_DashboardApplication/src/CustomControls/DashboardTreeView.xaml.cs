using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// The schema tree of the data design view: tables, views and their columns shown as one list,
    /// each node followed by its children while it is expanded. A double-click expands or collapses
    /// the node; a server's table is first given its columns.
    /// </summary>
    public partial class DashboardTreeView : UserControl
    {
        public DashboardTreeView()
        {
            this.InitializeComponent();
            this.Data = new DashboardTreeViewData(this.FieldList);
        }

        /// <summary>Gets the nodes and the connection they are read from.</summary>
        public DashboardTreeViewData Data { get; private set; }

        public SchemaInfo SelectedItem
        {
            get { return this.FieldList.SelectedItem as SchemaInfo; }
            set { this.FieldList.SelectedItem = value; }
        }

        private void FieldList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var node = this.SelectedItem;
            if (node != null && (node.SchemaInfoCollection == null || node.SchemaInfoCollection.Count == 0))
            {
                this.Data.LoadColumns(node);
            }

            if (node != null && node.SchemaInfoCollection != null && node.SchemaInfoCollection.Count > 0)
            {
                node.IsExpanded = !node.IsExpanded;
                this.Data.Refresh();
                this.SelectedItem = node;
            }
        }
    }

    /// <summary>
    /// The nodes of a <see cref="DashboardTreeView"/>: its root nodes, the tables chosen in the
    /// designer, and the connection the schema comes from.
    /// </summary>
    public class DashboardTreeViewData
    {
        private readonly ListBox list;

        private readonly List<SchemaInfo> rootItems = new List<SchemaInfo>();

        public DashboardTreeViewData(ListBox list)
        {
            this.list = list;
            this.SelectedTables = new List<SchemaInfo>();
        }

        public string DataSourceName { get; set; }

        public string ConnectionString { get; set; }

        public SchemaProvider SchemaProvider { get; set; }

        public ConnectionProviderType ConnectionType { get; set; }

        public OdbcDbmsType OdbcType { get; set; }

        public List<SchemaInfo> SelectedTables { get; private set; }

        /// <summary>Gets the nodes as shown, expanded children after their parent.</summary>
        public ItemCollection Items
        {
            get { return this.list.Items; }
        }

        public void ClearAll()
        {
            this.rootItems.Clear();
            this.list.Items.Clear();
        }

        public void AddRootItems(List<SchemaInfo> items)
        {
            this.rootItems.AddRange(items);
            this.Refresh();
        }

        /// <summary>Reads the columns of a server's table or view (under its schema's Tables or Views folder).</summary>
        internal void LoadColumns(SchemaInfo node)
        {
            if ((node.TreeNodeType == NodeType.Table || node.TreeNodeType == NodeType.View) && node.Parent?.Parent != null && this.SchemaProvider != null)
            {
                SchemaInfo.GenerateTableColumnInfo(this.SchemaProvider.GetTableColumns(node.Parent.Parent.ColumnName, node.ColumnName), node, NodeType.TableColumn, this.ConnectionType, this.OdbcType, this.SelectedTables);
            }
        }

        internal void Refresh()
        {
            this.list.Items.Clear();
            foreach (var item in this.rootItems)
            {
                this.Add(item);
            }
        }

        private void Add(SchemaInfo node)
        {
            this.list.Items.Add(node);
            if (node.IsExpanded && node.SchemaInfoCollection != null)
            {
                foreach (var child in node.SchemaInfoCollection)
                {
                    this.Add(child);
                }
            }
        }
    }
}
