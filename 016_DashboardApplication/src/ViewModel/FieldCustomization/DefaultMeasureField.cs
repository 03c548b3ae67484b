/*
 * Holds one field of a data schema as a bindable item: caption, data types, column types, names, a
 * measure value, an index, a tree node type and a list of child items of the same type, so items
 * can nest as a tree. Only IsChecked, TreeNodeType and SchemaInfoCollection raise change notices,
 * so bindings won't see later changes to the other properties.
 */
namespace DashboardApplication.ViewModel.FieldCustomization
{
    using Syncfusion.Dashboard.Base.Serialization;
    using System;
    using System.Collections.Generic;

    public class DefaultMeasureField : ViewModelBase
    {
        public string Caption { get; set; }

        public string DataType { get; set; }

        public string ActualDataType { get; set; }

        public Syncfusion.Dashboard.Base.Data.FieldType ColumnType { get; set; }

        public Syncfusion.Dashboard.Base.Data.FieldType CustomColumnType { get; set; }

        private bool isChecked;
        /// <summary>
        /// The setter raises its notice on every assignment, even when the value does not change.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                this.isChecked = value;
                this.OnPropertyChanged("IsChecked");
            }
        }
        public string UniqueColumnName { get; set; }

        public string ColumnName { get; set; }

        public string MeasureValue { get; set; }

        /// <summary>
        /// Controls that show an item through ToString display its Caption; an unset caption yields
        /// null.
        /// </summary>
        public override string ToString()
        {
            return this.Caption;
        }
               
        public int Index
        {
            get;
            set;
        }
              
        private NodeType treeNodeType;
       
        public NodeType TreeNodeType
        {
            get
            {
                return this.treeNodeType;
            }
            set
            {
                this.treeNodeType = value;
                this.OnPropertyChanged("TreeNodeType");
            }
        }

        /// <summary>
        /// Starts as an empty list, so child items can be added without a null check. A List raises
        /// no change events, so additions reach bindings only when the property is assigned again.
        /// </summary>
        private List<DefaultMeasureField> schemaInfoCollection=new List<DefaultMeasureField>();

        public List<DefaultMeasureField> SchemaInfoCollection
        {
            get
            {
                return this.schemaInfoCollection;
            }
            set
            {
                this.schemaInfoCollection = value;
                this.OnPropertyChanged("SchemaInfoCollection");
            }
        }
    }
}
