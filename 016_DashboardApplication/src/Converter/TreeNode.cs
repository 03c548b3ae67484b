using System.Windows;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// What the schema tree draws for one node (table, column or parameter), as
    /// TreeViewItemTemplateConverter works it out from the node's state.
    /// </summary>
    public class TreeNode
    {
        public bool IsSelected { get; set; }

        public Visibility BorderVisibility { get; set; }

        public string TickPathFill { get; set; }

        public string FieldText { get; set; }

        public Visibility PathVisibility { get; set; }

        public object TreeNodeContent { get; set; }

        public string NodeType { get; set; }

        public string GripperForeground { get; set; }

        public Visibility NodeTypeVisibility { get; set; }

        public string NodeColor { get; set; }
    }
}
