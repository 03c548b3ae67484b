/*
 * Hosts a schema-browsing control inside the templated part named DataSetControlHolder, passes
 * this control's dependency property values on to it, and starts copy drag-and-drop of schema
 * items from its lists and trees. OnApplyTemplate creates or reuses DataSetSchemas, copies in the
 * current property values and attaches the mouse and stylus handlers. The property callbacks
 * forward later changes only once DataSetSchemas exists. The flag _isDragSource is shared across
 * handlers: a press on a list row sets it, leaving the control clears it, and list drags on mouse
 * move require it. Dispose detaches the list handlers, disposes the schema control and clears
 * bindings.
 */
#region Using space
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;
using Syncfusion.Dashboard.Base.Data;
using Prism.Events;
using DashboardApplication.DataSets;
using System.Windows.Data;
using DashboardApplication.CustomControls;
using DashboardApplication.DesignerLogManager;
#endregion

namespace DashboardApplication.DataSets
{
    /// <summary>
    /// The static constructor overrides the default style key, so the template that supplies the
    /// DataSetControlHolder part comes from a style keyed on this type.
    /// </summary>
    public class DataSetDesigner : Control, IDisposable
    {
        #region Fields
        /// <summary>
        /// Becomes true when a mouse or stylus press lands on a ListBoxItem. Mouse leave and stylus
        /// leave reset it.
        /// </summary>
        private bool _isDragSource;
        /// <summary>
        /// Holds the ListBoxItem container found under the stylus, or null when the touch missed a
        /// row. Stylus leave clears it.
        /// </summary>
        private object item;

        #endregion

        #region Dependencypropeties
        /// <summary>
        /// Changes reach the schema control only after OnApplyTemplate has created it; before that,
        /// OnApplyTemplate copies the value itself. Null values are not forwarded, so clearing this
        /// property leaves the schema control's SelectedControl as it was.
        /// </summary>
        public static readonly DependencyProperty RelationalControlProperty = DependencyProperty.Register("RelationalControl", typeof(FrameworkElement), typeof(DataSetDesigner), new PropertyMetadata(null, new PropertyChangedCallback((obj, args) =>
        {
            var nex = obj as DataSetDesigner;
            if (nex != null && args.NewValue != null && nex.DataSetSchemas != null)
            {
                nex.DataSetSchemas.SelectedControl = args.NewValue as FrameworkElement;
            }
        })));

        /// <summary>
        /// Every change, including a change back to false, is forwarded once the schema control
        /// exists. Before that, OnApplyTemplate copies the value.
        /// </summary>
        public static readonly DependencyProperty IsCubeDataProperty = DependencyProperty.Register("IsCubeData", typeof(bool), typeof(DataSetDesigner), new PropertyMetadata(false, new PropertyChangedCallback((obj, args) =>
        {
            var nex = obj as DataSetDesigner;
            if (nex != null && nex.DataSetSchemas != null)
            {
                nex.DataSetSchemas.IsCubeData = (bool)args.NewValue;
            }
        })));
        #endregion

        #region PublicProperties

        /// <summary>
        /// DataSetControlHolder
        /// Template part that hosts the DataSetSchemas control.
        /// </summary>
        internal ContentControl DataSetControlHolder { get; set; }
        /// <summary>
        /// DataSetSchemas
        /// UI control for Datasetdesigner.
        /// </summary>
        internal DataSetControl DataSetSchemas { get; set; }

        /// <summary>
        /// RelationalControl, to hold selected controls in the ControlDesigner
        /// Whenever there is change in the ControlDesigner selected control, this
        /// property is set
        /// </summary>
        public FrameworkElement RelationalControl
        {
            get { return (FrameworkElement)GetValue(RelationalControlProperty); }
            set { this.SetValue(RelationalControlProperty, value); }
        }

        public ItemCollection NewItemCollection { get; internal set; }
        #endregion

        #region Overridden methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // If the template has no ContentControl named DataSetControlHolder, nothing below
            // runs: no schema control is created and no drag handlers are attached.
            DataSetControlHolder = GetTemplateChild("DataSetControlHolder") as ContentControl;
            if (DataSetControlHolder != null)
            {
                // When the template is applied again, the existing schema control is reused. A
                // newly created one gets a fresh EventAggregator instance.
                DataSetSchemas = DataSetSchemas ?? new DataSetControl(new EventAggregator());
                DataSetControlHolder.Content = DataSetSchemas;
                DataSetSchemas.Visibility = System.Windows.Visibility.Visible;
                // Values set before the template was applied are copied here, because the change
                // callbacks skip forwarding while DataSetSchemas is null.
                if (RelationalControl != null)
                {
                    DataSetSchemas.SelectedControl = RelationalControl;
                }
                DataSetSchemas.IsCubeData = IsCubeData;
                DataSetSchemas.ItemsSource = RelationalDataSource;

                // The three lists and two trees share one MouseMove handler, which tells a ListBox
                // from a TreeView by the sender's type.
                DataSetSchemas.DimensionList.MouseMove += DataSet_Schemas_MouseMove;
                DataSetSchemas.MeasureList.MouseMove += DataSet_Schemas_MouseMove;
                DataSetSchemas.ExpressionList.MouseMove += DataSet_Schemas_MouseMove;
                DataSetSchemas.DimensionTree.MouseMove += DataSet_Schemas_MouseMove;
                DataSetSchemas.MeasureTree.MouseMove += DataSet_Schemas_MouseMove;
                // This handler arms dragging only when a press lands on a ListBoxItem container,
                // so a press on empty list space does not arm it.
                DataSetSchemas.DimensionList.PreviewMouseLeftButtonDown += DataSetSchemas_PreviewMouseLeftButtonDown;
                DataSetSchemas.MeasureList.PreviewMouseLeftButtonDown += DataSetSchemas_PreviewMouseLeftButtonDown;
                DataSetSchemas.ExpressionList.PreviewMouseLeftButtonDown += DataSetSchemas_PreviewMouseLeftButtonDown;
                DataSetSchemas.DimensionTree.PreviewMouseLeftButtonDown += DataSetSchemas_PreviewMouseLeftButtonDown;
                DataSetSchemas.MeasureTree.PreviewMouseLeftButtonDown+= DataSetSchemas_PreviewMouseLeftButtonDown;
                
                // Leaving the whole schema control disarms list dragging. Moving back in with the
                // button still held therefore does not start a list drag.
                DataSetSchemas.MouseLeave += DataSetSchemas_MouseLeave;

                // Stylus input takes its own path: the drag starts on stylus down rather than
                // waiting for movement.
                DataSetSchemas.DimensionList.StylusDown += DimensionListStylusDown;
                DataSetSchemas.DimensionList.StylusLeave += DimensionListStylusLeave;
                DataSetSchemas.MeasureList.StylusDown += DimensionListStylusDown;
                DataSetSchemas.MeasureList.StylusLeave += DimensionListStylusLeave;
                DataSetSchemas.ExpressionList.StylusDown += DimensionListStylusDown;
                DataSetSchemas.ExpressionList.StylusLeave += DimensionListStylusLeave;
                DataSetSchemas.DimensionTree.StylusDown += DimensionListStylusDown;
                DataSetSchemas.DimensionTree.StylusLeave += DimensionListStylusLeave;
                DataSetSchemas.MeasureTree.StylusDown += DimensionListStylusDown;
                DataSetSchemas.MeasureTree.StylusLeave += DimensionListStylusLeave;
            }
        }

        /// <summary>
        /// Resets both pieces of stylus drag state and marks the event handled.
        /// </summary>
        protected void DimensionListStylusLeave(object sender, RoutedEventArgs e)
        {
            _isDragSource = false;
            item = null;
            e.Handled = true;
        }

        /// <summary>
        /// Starts a copy drag as soon as the stylus touches. For a ListBox, the payload is the
        /// Content of the ListBoxItem under the stylus. For a TreeView, it is the tree's
        /// SelectedItem.
        /// </summary>
        protected void DimensionListStylusDown(object sender, RoutedEventArgs e)
        {
            var parentItemsControl = sender as ListBox;
            item = ItemsControl.ContainerFromElement(parentItemsControl, e.OriginalSource as DependencyObject) as ListBoxItem;
            if (item != null)
            {
                _isDragSource = true;
            }
            try
            {
                // Touches on a Thumb, such as a scrollbar thumb, or on a Path shape start no drag,
                // so those elements keep their own behaviour.
                if (!(e.OriginalSource is Thumb) && !(e.OriginalSource is Path))
                {
                    if (parentItemsControl != null || sender is TreeView)
                    {
                        var lst = parentItemsControl;
                        var lstItem = (ListBoxItem)item;
                        // List branch: the item's Content is the drag data, and the source ListBox
                        // is stored next to it under the "DragSource" format.
                        if (lstItem != null && _isDragSource)
                        {
                            if (lstItem != null)
                            {
                                var selectedItem = lstItem.Content;
                                if (selectedItem != null)
                                {
                                    DataObject obj = new DataObject(selectedItem);
                                    obj.SetData("DragSource", lst);
                                    // DoDragDrop does not return until the drop completes or is
                                    // cancelled, so e.Handled below is set only after the drag
                                    // ends.
                                    DragDrop.DoDragDrop(lst, obj, DragDropEffects.Copy);
                                }
                            }
                        }
                        else
                        {
                            // This branch is reached for a TreeView sender, and also for a ListBox
                            // touch that missed a row. The lst == null test keeps the ListBox case
                            // from doing anything.
                            var treeview = sender as TreeView;
                            if (lst == null)
                            {
                                if (treeview != null)
                                {
                                    var tree = treeview;
                                    if (tree != null)
                                    {
                                        // The tree payload is whatever is selected at the moment
                                        // of the touch. It is not looked up from the touched
                                        // element.
                                        object selectedItem = tree.SelectedItem;
                                        if (selectedItem != null)
                                        {
                                            DataObject obj = new DataObject(selectedItem);
                                            obj.SetData("DragSource", tree);
                                            DragDrop.DoDragDrop(tree, obj, DragDropEffects.Copy);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException ArgNullException)
            {
                // Only these three exception types are logged and shown to the user. Any other
                // exception leaves the handler unhandled.
                ExceptionLog.WriteExceptionLog(ArgNullException);
                AlertBox.Show(ArgNullException, MessageBoxImage.Error);
            }
            catch (ArgumentOutOfRangeException ArgumentOutOfRangeException)
            {
                ExceptionLog.WriteExceptionLog(ArgumentOutOfRangeException);
                AlertBox.Show(ArgumentOutOfRangeException, MessageBoxImage.Error);
            }
            catch (InvalidCastException InvalidCastException)
            {
                ExceptionLog.WriteExceptionLog(InvalidCastException);
                AlertBox.Show(InvalidCastException, MessageBoxImage.Error);
            }

            // The stylus-down event stops routing here whether or not a drag started.
            e.Handled = true;
        }

        void DataSetSchemas_MouseLeave(object sender, MouseEventArgs e)
        {
            _isDragSource = false;
        }

        /// <summary>
        /// Only records that a row was pressed; the drag itself waits for MouseMove with the left
        /// button held. The event is not marked handled, so the list still handles the click and
        /// updates SelectedItem, which MouseMove then drags.
        /// </summary>
        void DataSetSchemas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var parentItemsControl = sender as ListBox;
            if (ItemsControl.ContainerFromElement(parentItemsControl, e.OriginalSource as DependencyObject) is ListBoxItem)
            {
                _isDragSource = true;
            }
        }
        #endregion

        #region Register class
        /// <summary>
        /// Class constructor, to register dependency property and override default
        /// style
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static DataSetDesigner()
        {
            // Without this override the control would fall back to the base Control style, which
            // has no template. OnApplyTemplate would then find no DataSetControlHolder.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DataSetDesigner),
                new FrameworkPropertyMetadata(typeof(DataSetDesigner)));
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Starts a copy drag while the left button is held. A ListBox must have _isDragSource set,
        /// and its SelectedItem is dragged. A TreeView drags its SelectedItem without checking the
        /// flag. Each drag first logs an event with its parameters through EventLogger.
        /// </summary>
        void DataSet_Schemas_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                try
                {
                    if (!(e.OriginalSource is Thumb) && !(e.OriginalSource is Path))
                    {
                        var list = sender as ListBox;
                        if (list != null && _isDragSource == true)
                        {
                            // This is the row the earlier press selected, since that press also
                            // set _isDragSource.
                            object selectedItem = list.SelectedItem;
                            if (selectedItem != null)
                            {
                                ///Here we will log the data source schema drag event.
                                ///When a new data source is dragged from dataset designer
                                ///We will log a SchemaInfo object type.

                                EventLogger.ParameterDictionary.Add("Sender Type", "ListBox");
                                // Parameters are added to EventLogger's dictionary first, then
                                // LogEvent records the event under the ControlDesign module.
                                EventLogger.ParameterDictionary.Add("DataSet Control Items Count", list.Items.Count.ToString());
                                EventLogger.ParameterDictionary.Add("Selected Item ", selectedItem.ToString());

                                EventLogger.LogEvent("A Schemainfo is dragged", EventLogger.Module.ControlDesign);

                                DataObject obj = new DataObject(selectedItem);
                                obj.SetData("DragSource", list);
                                DragDrop.DoDragDrop(list, obj, DragDropEffects.Copy);
                            }
                        }
                        else
                        {
                            // As in the stylus handler, a ListBox sender that is not armed falls
                            // through to here, and the list == null test stops it.
                            var treeview = sender as TreeView;
                            if (list == null)
                            {
                                if (treeview != null)
                                {
                                    var tree = treeview;
                                    if (tree != null)
                                    {
                                        object selectedItem = tree.SelectedItem;
                                        if (selectedItem != null)
                                        {

                                            ///Here we will log the data source schema drag event.
                                            ///When a new data source is dragged from dataset designer
                                            ///We will log a SchemaInfo object type.

                                            EventLogger.ParameterDictionary.Add("Sender Type", "TreeView");
                                            // The item count is logged only for a tree that has
                                            // items; for an empty tree the key is left out.
                                            if (treeview.Items != null && treeview.Items.Count > 0)
                                            {
                                                EventLogger.ParameterDictionary.Add("Tree view Items Count", treeview.Items.Count.ToString());
                                            }
                                            EventLogger.ParameterDictionary.Add("Selected Item ", selectedItem.ToString());

                                            EventLogger.LogEvent("A Treeview SchemaInfo is dragged from data set designer", EventLogger.Module.ControlDesign);

                                            DataObject obj = new DataObject(selectedItem);
                                            obj.SetData("DragSource", tree);
                                            // The tree itself is stored under "DragSource",
                                            // matching the ListBox case, so both kinds of source
                                            // carry the same extra format.
                                            DragDrop.DoDragDrop(tree, obj, DragDropEffects.Copy);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (ArgumentNullException ArgNullException)
                {
                    ExceptionLog.WriteExceptionLog(ArgNullException);
                    AlertBox.Show(ArgNullException, MessageBoxImage.Error);
                }
                catch (ArgumentOutOfRangeException ArgumentOutOfRangeException)
                {
                    ExceptionLog.WriteExceptionLog(ArgumentOutOfRangeException);
                    AlertBox.Show(ArgumentOutOfRangeException, MessageBoxImage.Error);
                }
                catch (InvalidCastException InvalidCastException)
                {
                    ExceptionLog.WriteExceptionLog(InvalidCastException);
                    AlertBox.Show(InvalidCastException, MessageBoxImage.Error);
                }
            }
        }
        #endregion

        #region Dependency properties
        // Using a DependencyProperty as the backing store for RelationalDataSource.  This enables animation, styling, binding, etc...
        internal static readonly DependencyProperty RelationalDataSourceProperty = DependencyProperty.Register("RelationalDataSource",
                 typeof(List<SchemaInfo>),
                 typeof(DataSetDesigner),
                 new UIPropertyMetadata(null, (dependencyObject, args) =>
                 {
                     // Every change, including null, goes to ItemsSource and makes the schema
                     // control visible again. Before the template is applied, OnApplyTemplate
                     // picks the value up instead.
                     var control = dependencyObject as DataSetDesigner;
                     if (control != null && control.DataSetSchemas != null)
                     {
                         control.DataSetSchemas.ItemsSource = args.NewValue as List<SchemaInfo>;
                         control.DataSetSchemas.Visibility = Visibility.Visible;
                     }
                 }));

        public bool IsCubeData
        {
            get { return (bool)GetValue(IsCubeDataProperty); }
            set { SetValue(IsCubeDataProperty, value); }
        }

        /// <summary>
        /// Internal, so only code in this assembly supplies the schema list. OnApplyTemplate reads
        /// it to fill ItemsSource.
        /// </summary>
        internal List<SchemaInfo> RelationalDataSource
        {
            get { return (List<SchemaInfo>)GetValue(RelationalDataSourceProperty); }
            set { SetValue(RelationalDataSourceProperty, value); }
        }
        #endregion

        #region IDisposable methods
        /// <summary>
        /// Calls the private overload with disposing set to true, then suppresses finalization of
        /// this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        void Dispose(bool disposing)
        {
            // All cleanup happens in the disposing branch, and most of it only when the template
            // part was found.
            if (disposing)
            {
                if (DataSetControlHolder != null)
                {
                    if (DataSetSchemas != null)
                    {
                        // Clearing this first runs its callback while DataSetSchemas is still set,
                        // so the schema control's ItemsSource becomes null before the control is
                        // disposed.
                        RelationalDataSource = null;
                        DataSetSchemas.MouseMove -= DataSet_Schemas_MouseMove;
                        DataSetSchemas.DimensionList.MouseMove -= DataSet_Schemas_MouseMove;
                        DataSetSchemas.MeasureList.MouseMove -= DataSet_Schemas_MouseMove;
                        DataSetSchemas.ExpressionList.MouseMove -= DataSet_Schemas_MouseMove;
                        DataSetSchemas.DimensionList.PreviewMouseLeftButtonDown -= DataSetSchemas_PreviewMouseLeftButtonDown;
                        DataSetSchemas.MeasureList.PreviewMouseLeftButtonDown -= DataSetSchemas_PreviewMouseLeftButtonDown;
                        DataSetSchemas.ExpressionList.PreviewMouseLeftButtonDown -= DataSetSchemas_PreviewMouseLeftButtonDown;
                        // After disposal DataSetSchemas is set to null. Later property changes,
                        // such as clearing RelationalControl next, are then no longer forwarded to
                        // it.
                        DataSetSchemas.Dispose();
                        DataSetSchemas = null;
                        RelationalControl = null;
                    }
                    // Removing the content detaches the schema control from the holder before the
                    // holder reference is dropped.
                    DataSetControlHolder.Content = null;
                    DataSetControlHolder = null;
                }
                // Runs whenever disposing is true, even when no template was applied, and removes
                // every binding set on this control's dependency properties.
                BindingOperations.ClearAllBindings(this);
            }
        }
        #endregion
    }
}
