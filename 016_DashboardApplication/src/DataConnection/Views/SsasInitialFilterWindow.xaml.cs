using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DashboardApplication.DataConnection.ViewModel;
using System.Windows.Data;
namespace DashboardApplication.DataConnection.Views
{
    public partial class SsasInitialFilterWindow
    {

        #region Public Members
        #region Public property
        private SsasInitialFilterWindowViewModel _ssasViewModel;

        /// <summary>
        /// Gets or sets the ssas view model.
        /// </summary>
        /// <value>The ssas view model.</value>
        public SsasInitialFilterWindowViewModel SsasViewModel
        {
            get { return _ssasViewModel; }
            set { _ssasViewModel = value; }
        }


        #endregion
        #region IsClose
        /// <summary>
        /// Gets or sets a value indicating whether this instance is close.
        /// </summary>
        /// <value><c>true</c> if this instance is close; otherwise, <c>false</c>.</value>
        public bool IsClose
        {
            get
            {
                return (bool) GetValue(IsCloseProperty);
            }
            set
            {
                SetValue(IsCloseProperty, value);
            }
        }

        /// <summary>
        /// The is close property
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty =
                DependencyProperty.Register("IsClose", typeof(bool), typeof(SsasInitialFilterWindow),
                    new PropertyMetadata(false, (obj, args) =>
                    {
                        if ((bool)args.NewValue)
                        {
                            (obj as SsasInitialFilterWindow).Close();
                        }
                    }
                                                ));
        #endregion

        
        #region public constructor
        public SsasInitialFilterWindow()
        {
            InitializeComponent();
            DimensionTree.MouseMove += new System.Windows.Input.MouseEventHandler(DimensionTree_MouseMove);
            DimensionTree.TouchDown += new EventHandler<System.Windows.Input.TouchEventArgs>(DimensionTree_TouchDown);
            DataContext = SsasViewModel = new SsasInitialFilterWindowViewModel();
            // Here the binding source is SsasViewModel rather than DataContext, but the two refer
            // to the same object at this point.
            this.SetBinding(IsCloseProperty, new Binding("IsClose") { Source = SsasViewModel, Mode = BindingMode.TwoWay });
            // IsOpened is set only after the first render, so the view model knows the window is
            // actually visible.
            ContentRendered += FilterWindow_ContentRendered;

        }
        #endregion
        #endregion
        #region Private Methods
        #region LifeCycle
        /// <summary>
        /// filter window content rendered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FilterWindow_ContentRendered(object sender, EventArgs e)
        {
            SsasViewModel.IsOpened = true;
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Event for touch down in dimension tree for drag and drop
        /// </summary>
        /// <param name="sender">instance of object which raised this event</param>
        /// <param name="e">event args</param>
        private void DimensionTree_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            if (!(e.OriginalSource is System.Windows.Controls.Primitives.Thumb))
            {
                TreeView dependency = sender as TreeView;
                if (dependency != null)
                {
                    TreeView treeView = dependency;
                    object info = dependency.SelectedItem;
                    // The cast assumes every tree item is a SchemaInfo; any other item type throws
                    // here. KPI nodes are never dragged.
                    if (info != null && ((SchemaInfo)info).TreeNodeType != NodeType.SSASKpi)
                    {
                        // DoDragDrop blocks until the drop completes or is cancelled, and the drop
                        // target receives the SchemaInfo as its data.
                        DragDrop.DoDragDrop(treeView, info, DragDropEffects.Move);
                    }
                }
            }
            // The touch is marked handled even when no drag starts, including touches on a Thumb.
            e.Handled = true;
        }

        /// <summary>
        /// Event for mouse move in dimension tree for drag and drop
        /// </summary>
        /// <param name="sender">instance of object which raised this event</param>
        /// <param name="e">event args</param>
        private void DimensionTree_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Drags start only while the left button is held, and never from a Thumb such as a
            // scroll bar, so scrolling the tree does not begin a drag.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && !(e.OriginalSource is System.Windows.Controls.Primitives.Thumb))
            {
                TreeView dependency = sender as TreeView;
                if (dependency != null)
                {
                    TreeView treeView = dependency;
                    object info = dependency.SelectedItem;
                    // The dragged item is the selected item, not the item under the pointer, so a
                    // drag carries whatever was selected last.
                    if (info != null && ((SchemaInfo)info).TreeNodeType != NodeType.SSASKpi)
                    {
                        DragDrop.DoDragDrop(treeView, info, DragDropEffects.Move);
                    }
                }
            }
        }

        private void MyList_Drop_1(object sender, DragEventArgs e)
        {
            var treeNode = e.Data.GetData(typeof(SchemaInfo)) as SchemaInfo;
            // The drop is ignored when the data is not a SchemaInfo, or when it is a NoNode or KPI
            // node. This repeats the KPI check from the drag side, because data can come from
            // other drag sources.
            if (treeNode == null || treeNode.TreeNodeType == NodeType.NoNode || treeNode.TreeNodeType == NodeType.SSASKpi)
                return;
            SsasViewModel.AddFilter(treeNode);
        }
        #endregion

        #endregion
    }
}
