using Syncfusion.Dashboard.Json.Base.Schema;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace DashboardApplication.DataConnection.Json
{
    /// <summary>
    /// Represents customschematree
    /// </summary>
  public  class JsonCustomSchemaSource : DashboardApplication.ViewModel.ViewModelBase
    {
        #region private field variables
        /// <summary>
        /// Readonly and has no setter, so the CollectionChanged handler added in the constructor
        /// stays attached for the life of the node.
        /// </summary>
        private readonly ObservableCollection<JsonCustomSchemaSource> childSchemas = new ObservableCollection<JsonCustomSchemaSource>();
        /// <summary>
        /// Three states: true, false, and null for a parent whose children are mixed.
        /// </summary>
        private bool? isSchemaChecked = false;    
        /// <summary>
        /// These flags are set while a node pushes its state down to its children or up to its
        /// parent. They stop the opposite step from running again during that push and looping.
        /// </summary>
        internal bool HandlingChildSelection = false;
        internal bool HandlingParentSelection = false;        
        #endregion 

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonCustomSchemaSource"/> class.
        /// </summary>
        public JsonCustomSchemaSource()
        {
            ChildSchemas.CollectionChanged += ChildSchemas_CollectionChanged;
        }

        #region JsonSchema selection event
        internal event NotifyJsonSchemaSelectionChanged JsonSchemaSelectionChanged;
        void OnJsonSchemaSelectionChanged()
        {
            if (JsonSchemaSelectionChanged != null)
                JsonSchemaSelectionChanged(this);
        }
        #endregion

        #region private methods
        private void ChildSchemas_CollectionChanged(
       object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only adds link a child to this node. Removing a child leaves its Parent as it was,
            // and a Reset does not relink anything.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var newSchema in e.NewItems)
                {
                    ((JsonCustomSchemaSource)newSchema).Parent = this;
                }
            }

        }
        #endregion

        #region static methods
        private static void OnCheckedChanged(JsonCustomSchemaSource currentInstance)
        {

            // Push down only when the change did not come from a child's recount; otherwise
            // checking one child would overwrite all of its siblings.
            if (!currentInstance.HandlingParentSelection)
            {
                // A null state is never pushed down, so a parent that turns mixed leaves each
                // child's own state alone.
                if (currentInstance.IsSchemaChecked!=null)
                {
                    currentInstance.HandlingChildSelection = true;
                    foreach (var childSchema in currentInstance.ChildSchemas)
                    {
                        childSchema.IsSchemaChecked = currentInstance.IsSchemaChecked;
                    }
                    currentInstance.HandlingChildSelection = false;
                }
            }

            // Recount upward only when the parent is not the one pushing into its children, so the
            // parent is set once after the push and not once per child.
            if (currentInstance.Parent != null && !currentInstance.Parent.HandlingChildSelection)
            {
                // firstNode marks a checked child, lastNode an unchecked child, and otherNode a
                // child with a mixed state.
                bool? firstNode = false; bool? lastNode = false; bool? otherNode = false;
                foreach (var childSchema in currentInstance.Parent.ChildSchemas)
                {
                    if (childSchema.IsSchemaChecked == true)
                    {
                        firstNode = true;
                    }
                    else if (childSchema.IsSchemaChecked == false)
                        lastNode = true;
                    else
                        otherNode = true;

                    // Once two different kinds are seen the parent must be mixed, so the rest of
                    // the children are skipped.
                    if ((firstNode == true && lastNode == true) || (lastNode == true && otherNode == true))
                        break;

                    if (otherNode == true && firstNode == true)
                        break;
                }

                // Setting this flag stops the parent's own change from pushing the result back
                // down into its children.
                currentInstance.Parent.HandlingParentSelection = true;
                // All checked makes the parent true, all unchecked makes it false, and anything
                // mixed makes it null. For example, children true, true, false give null.
                if (firstNode == true && lastNode != true && otherNode != true)
                    currentInstance.Parent.IsSchemaChecked = true;
                else if (lastNode == true && firstNode != true && otherNode != true)
                    currentInstance.Parent.IsSchemaChecked = false;
                else
                    currentInstance.Parent.IsSchemaChecked = null;

                currentInstance.Parent.HandlingParentSelection = false;
            }
        }
        #endregion  

        #region public properties
        /// <summary>
        /// Gets or sets a value indicating whether [is anonymous schema].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is anonymous schema]; otherwise, <c>false</c>.
        /// </value>
        public bool IsAnonymousSchema { get; set; }
        /// <summary>
        /// Gets of sets IsInternalAllSchema
        /// </summary>
        public bool IsInternalAllSchema { get; set; }       
        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpanded { get; set; }
        /// <summary>
        /// Gets or sets Parent
        /// </summary>
        internal JsonCustomSchemaSource Parent { get; set; }

        /// <summary>
        /// Gets or sets the name of the schema.
        /// </summary>
        /// <value>
        /// The name of the schema.
        /// </value>
        public string SchemaName { get; set; }
        /// <summary>
        /// Gets or sets the type of the schema.
        /// </summary>
        /// <value>
        /// The type of the schema.
        /// </value>
        public JsonCustomSchemaType SchemaType { get; set; }
        /// <summary>
        /// Gets or sets the inner array count.
        /// </summary>
        /// <value>
        /// The inner array count.
        /// </value>
        public int InnerArrayCount { get; set; }
        /// <summary>
        /// Gets or sets the type of the finite array schema.
        /// </summary>
        /// <value>
        /// The type of the finite array schema.
        /// </value>
        public JsonCustomSchemaType FiniteArraySchemaType { get; set; }
        /// <summary>
        /// Gets or sets the type of the value.
        /// </summary>
        /// <value>
        /// The type of the value.
        /// </value>
        public JsonCustomValueType ValueType { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is schema checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is schema checked; otherwise, <c>false</c>.
        /// </value>
        public bool? IsSchemaChecked
        {
            get { return isSchemaChecked; }
            set
            {
                // Setting the same value again does nothing, which ends the up and down spread
                // once a node's state is already settled.
                if (isSchemaChecked != value)
                {
                    isSchemaChecked = value;
                    OnPropertyChanged("IsSchemaChecked");
                    // Spreading runs after the change notice and before the selection event, so
                    // event handlers see the whole tree already updated.
                    OnCheckedChanged(this);
                    OnJsonSchemaSelectionChanged();
                }
            }
        }
        /// <summary>
        /// Gets a value indicating whether this instance has child.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has child; otherwise, <c>false</c>.
        /// </value>
        public bool HasChild
        {
            get { return childSchemas.Count > 0 ? true : false; }
        }
     /// <summary>
     /// Gets or sets the child schemas.
     /// </summary>
     /// <value>
     /// The child schemas.
     /// </value>
     public ObservableCollection<JsonCustomSchemaSource> ChildSchemas
        {
            get { return childSchemas; }
        }
        #endregion
    }
}
