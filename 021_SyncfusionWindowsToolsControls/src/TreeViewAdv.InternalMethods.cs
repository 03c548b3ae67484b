/*
 * Implements keyboard navigation, drag-visual construction, selection bookkeeping and visual-tree
 * lookups for the tree control. Up/Down keys set m_bUpdownNavigation, which ChangeSelection later
 * reads to decide whether Ctrl-navigation extends the selection. ChangeSelection snapshots the
 * previous selection, raises the preview event, picks a single, sequential, segment or random
 * selection routine from modifier keys and flags, and then raises SelectedItemChanged and
 * SelectionChanged. IsSelectionChangeActive is the shared re-entrancy guard that ChangeSelection,
 * ClearSelection and HandleSelectionAndCollapsed all set around their changes. The static helpers
 * climb the visual tree from an element to the nearest ancestor of a wanted type, and the drag
 * helpers build and tear down drag visuals and fake items.
 */
#region Using directives.

using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Shapes;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls.TreeHelper;
using Syncfusion.Windows.Shared.Animations;
using System.Windows.Markup;
using Microsoft.Win32;
using System.Windows.Threading;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Windows.Tools;

#endregion

namespace Syncfusion.Windows.Tools.Controls
{
    #region TreeViewAdv Class
    /// <summary>
    /// Provides TreeViewAdv control.
    /// </summary>
    public partial class TreeViewAdv : ItemsControl, IItemsPanelRef, IItemContainer
    {
        #region Virtual Methods
       
        /// <summary>
        /// In charge of managing down and up keydown actions.
        /// </summary>
        /// <param name="e">Events argmuments for key action.</param>
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // The base handler runs first, so a key already marked handled by it skips all of the
            // logic below.
            base.OnKeyDown(e);
            if (!e.Handled)
            {
                var key = e.Key;
                switch (key)
                {
                    case Key.Up:
                    case Key.Down:
                        // The flag stays set after the key is processed. While it is set, a
                        // Ctrl-modified selection change in ChangeSelection skips RandomSelection
                        // unless bRandom is passed.
                        m_bUpdownNavigation = true;
                        // Only when nothing inside the tree has focus and there is no selection
                        // does an arrow key jump to the first item and consume the event.
                        // Otherwise the key stays unhandled so other handlers can move focus.
                        if (FocusManager.GetFocusedElement(this) == null && this.SelectedItem == null && this.SelectedItems.Count == 0)
                        {
                            FocusFirstItem();
                            e.Handled = true;
                            break;
                        }
                        break;
                    default:
                        // Any other key ends arrow-key navigation mode and resets the count field
                        // to zero.
                        m_bUpdownNavigation = false;
                        count = 0;
                        break;                    
                }
            }
        }
        /// <summary>
        /// Overrides toString function.
        /// </summary>
        /// <returns>string root.</returns>
        public override string ToString()
        {
            // The base result is discarded, so the text is "Root" whatever the tree contains.
            base.ToString();
            return "Root";
        }
        /// <summary>
        /// Retrieves ItemsPanel type.
        /// </summary>
        /// <returns>ItemPanelType</returns>
        protected virtual Type GetItemsPanelType()
        {
            // Derived classes can override this to have a different panel type used.
            return typeof(TreeViewAdvItemsPanel);
        }
        #endregion
        #region Internal Methods
        /// <summary>
        /// Retrieves visual root presenter.
        /// </summary>
        /// <param name="d">dependency obje ctpointer</param>
        /// <returns>PresentationSource value</returns>
        internal static Visual GetVisualRoot(DependencyObject d)
        {
            // A Visual gets its root from its presentation source. This yields null while the
            // visual is not connected to a source, for example before it is shown.
            if ((d is Visual) || (d is Visual3D))
            {
                PresentationSource presentationSource = PresentationSource.FromVisual(d as Visual);
                if (presentationSource != null)
                {
                    return presentationSource.RootVisual;
                }
            }
            else
            {
                // Content elements are walked through their logical Parent until a Visual is
                // reached. A null parent ends the recursion with null.
                var content = d as FrameworkContentElement;
                if (content != null)
                {
                    return GetVisualRoot(content.Parent);
                }
            }
            return null;
        }
        /// <summary>
        /// Retrieve the particular panelType from the items control
        /// </summary>
        /// <param name="owner">items control</param>
        /// <param name="panelType">type of the panel</param>
        internal static Panel GetItemsPanel(ItemsControl owner, Type panelType)
        {
            // Returns null if either argument is null or no matching panel exists.
            Panel itemsPanel = null;
            if (owner != null && panelType != null)
            {
                Panel tempPanel = null;
                // Nested TreeViewItemAdv containers are ItemsControls with panels of their own. A
                // candidate panel is therefore taken only when its nearest ItemsControl ancestor
                // is owner itself, so the first panel owned by a child item is skipped.
                foreach (Visual visual in owner.EnumChildrenOfType(panelType))
                {
                    tempPanel = visual as Panel;
                    if (tempPanel != null && GetItemsControlFromChildren(tempPanel) == owner)
                    {
                        itemsPanel = tempPanel;
                        break;
                    }
                }
            }
            return itemsPanel;
        }
        /// <summary>
        /// Scroll To End.
        /// </summary>
        internal void ScrollToEndHandle(KeyEventArgs e)
        {
            // The viewport is moved to the end before focusing, and the scrollToEnd flag is set
            // for other code to read.
            ScrollTo_StartOrEnd(false);//scroll to end            
            // A successful focus of the last item consumes the key and changes no selection here.
            if (FocusLastItem())
            {
                e.Handled = true;
                return;
            }
            // As a fallback, the container of the last item is searched for in the generators of
            // the root containers. This search goes only one level below the root.
            object lastItem = GetLastItem();
            TreeViewItemAdv lastselectedContainer = null;
            foreach (object itemobject in Items)
            {
                // Items can be containers themselves or data items that need their generated
                // container.
                TreeViewItemAdv exTVI = itemobject is TreeViewItemAdv ? (TreeViewItemAdv)itemobject : ItemContainerGenerator.ContainerFromItem(itemobject) as TreeViewItemAdv;
                if (exTVI != null)
                {
                    lastselectedContainer = exTVI.ItemContainerGenerator.ContainerFromItem(lastItem) as TreeViewItemAdv;
                    if (lastselectedContainer != null)
                    {
                        break;
                    }
                }
            }
            if (lastselectedContainer != null)
            {
                // Select(true) is expected to update SelectedContainer, which is then focused. The
                // key event is not marked handled on this path.
                lastselectedContainer.Select(true);
                SelectedContainer.Focus();
            }
        }
        /// <summary>
        /// Scroll To Home.
        /// </summary>
        internal void ScrollToHomeHandle(KeyEventArgs e)
        {
            // Unlike End, Home has no fallback, so the event stays unhandled when the first item
            // can't be focused.
            ScrollTo_StartOrEnd(true);//scroll to start            
            if (FocusFirstItem())
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// In charge of scrolling to start or end of the given tree items.
        /// </summary>
        /// <param name="start">True if scrolling has to do from the Start position</param>
        private void ScrollTo_StartOrEnd(bool start)
        {
            // ScrollHost must already be set; it is dereferenced without a check.
            ScrollViewer scrollviewer = this.ScrollHost;

            if (start)
            {
                scrollviewer.ScrollToHome();
                // The scrollToHome and scrollToEnd flags are only set here, never cleared, so
                // other code must reset them.
                this.scrollToHome = true;
            }
                
            else
            {
                scrollviewer.ScrollToEnd();
                this.scrollToEnd = true;
            }
        }
        /// <summary>
        /// In charge of retrieving adorner layer.
        /// </summary>
        /// <returns>AdornerLayout refrence.</returns>
        internal AdornerLayer GetAdornerLayer()
        {
            // Returns null while m_itemsHost has not been assigned.
            AdornerLayer layer = null;
            if (this.m_itemsHost != null)
                layer = AdornerLayer.GetAdornerLayer(this.m_itemsHost);
            return layer;
        }
        /// <summary>
        /// In charge of retrieving reference to page items control.
        /// </summary>
        /// <returns>ItemControl reference.</returns>
        internal ItemsControl GetDraggingContainer()
        {
            // A user-supplied DraggingContainer is reused with only its opacity changed. Otherwise
            // an ItemsControl of Rectangles is built, and null is returned when there are neither
            // dragging items nor selected items.
            ItemsControl visual = null;
            if (this.DraggingContainer == null)
            {
                if ((this.m_draggingItmes != null && this.m_draggingItmes.Count > 0) || this.SelectedItems.Count > 0)
                {
                    visual = new ItemsControl();
                    visual.Opacity = DraggingContainerOpacity;
                    Rectangle control = null;
                    TreeViewItemAdv container = null;
                    Size size = new Size(0, 0);
                    // Under extended virtualization the visual is a single 50×50 badge showing the
                    // selection count. The break after the first add means at most one badge is
                    // made, whatever the number of selected items.
                    if (IsVirtualizing && this.VirtualizationMode == VirtualizationMode.Extended)
                    {
                        for (int i = 0; i < this.SelectedItems.Count; i++)
                        {
                            // If the resource lookup or template load throws, the exception is
                            // swallowed and the next iteration tries again. When every attempt
                            // fails, the result is an empty ItemsControl.
                            try
                            {
                                DataTemplate draggingtemplate = (DataTemplate)this.FindResource("draggingContainerTemplate");
                                if (draggingtemplate != null)
                                {
                                    control = new Rectangle();
                                    Grid gridCount = draggingtemplate.LoadContent() as Grid;
                                    (gridCount.FindDescendant(typeof(TextBlock)) as TextBlock).Text = this.SelectedItems.Count.ToString();
                                    control.Height = 50;
                                    control.Width = 50;
                                    control.Fill = new VisualBrush(gridCount);
                                    visual.Items.Add(control);
                                    break;
                                }
                            }
                            catch { }                           
                        }
                    }
                    else
                    {
                        // Otherwise there is one rectangle per dragged item, painted with the
                        // container's brush and sized to its header. m_draggingItmesContiners is
                        // read at the same index as m_draggingItmes, so the two lists must line
                        // up.
                        for (int i = 0; this.m_draggingItmes != null && i < this.m_draggingItmes.Count; i++)
                        {
                            container = this.m_draggingItmesContiners[i];
                            if (container != null)
                            {
                                if (container.CompleteHeaderElement != null)
                                {
                                    control = new Rectangle();
                                    control.Height = container.CompleteHeaderElement.ActualHeight;
                                    control.Fill = GetItemBrush(container);
                                    control.Width = 0;
                                    // In multi-column mode the width comes from dragvisualborder,
                                    // capped by a nonzero DragAdornerWidth. For example, a border
                                    // width of 300 with DragAdornerWidth 200 gives 200, and
                                    // visualtext is resized to match. A zero border width falls
                                    // back to the header width.
                                    if (this.MultiColumnEnable)
                                    {
                                        if (this.dragvisualborder.Width != 0)
                                        {
                                            control.Width = this.dragvisualborder.Width;

                                            if (this.DragAdornerWidth != 0 && (control.Width != 0) && control.Width > this.DragAdornerWidth)
                                            {
                                                control.Width = this.DragAdornerWidth;
                                            }
                                            visualtext.Width = control.Width;
                                            this.dragvisualborder.Child = visualtext;
                                        }

                                        if (this.dragvisualborder.Width == 0 && control.Width == 0)
                                        {
                                            control.Width = container.CompleteHeaderElement.ActualWidth;
                                        }
                                    }
                                    else
                                    {
                                        control.Width = container.CompleteHeaderElement.ActualWidth;
                                    }
                                    visual.Items.Add(control);
                                    // Rectangles stack vertically, so heights add up and the width
                                    // is the widest one. Headers of 20×100 and 20×150 give a
                                    // 40×150 visual.
                                    size.Height += control.Height;
                                    if (size.Width < control.Width)
                                        size.Width = control.Width;
                                }
                            }
                        }
                    }
                    // The extended-virtualization visual is returned without an explicit size.
                    if (this.VirtualizationMode == VirtualizationMode.Extended)
                    {
                        return visual;
                    }
                    else
                    {
                        visual.Width = size.Width;
                        visual.Height = size.Height;
                    }
                }
            }
            else
            {
                visual = this.DraggingContainer;
                visual.Opacity = DraggingContainerOpacity;
            }
            return visual;
        }
        /// <summary>
        /// In charge of removing given items form container.
        /// </summary>
        /// <param name="movedElement">move element value.</param>
        internal void RemoveItemFromContainer(TreeViewItemAdv movedElement)
        {
            // Only drops the container from the selected-container list; its IsSelected value is
            // left as it is.
            if (this.m_selectedContainers.Contains(movedElement))
            {
                this.m_selectedContainers.Remove(movedElement);
            }
        }

        /// <summary>
        /// Changes the selection of the current item and the its containers.
        /// </summary>
        /// <param name="data">item</param>
        /// <param name="container">container</param>
        /// <param name="selected">bool to represents slection.</param>
        /// 
        internal void ChangeSelection(object data, TreeViewItemAdv container, bool selected, bool bRandom)
        {
            // Nested calls made while a selection change is in progress return immediately. The
            // guard is cleared in the finally block, before the events are raised, so event
            // handlers may start new changes.
            if (IsSelectionChangeActive)
            {
                return;
            }
            // Shift-modified changes during a drag are ignored entirely.
            if (IsDragging && Keyboard.Modifiers == ModifierKeys.Shift)
            {
                return;
            }
            IsSelectionChangeActive = true;
            object oldSelectedItem = SelectedItem;

            // The snapshot of the previous selection stores the bound data object,
            // m_treeviewitemactualobject, when ItemsSource is used, and the container itself
            // otherwise. Duplicates are skipped.
            IList oldSelection = new List<object>();
            if (SelectedTreeViewItems != null)
            {
                foreach (TreeViewItemAdv item in SelectedTreeViewItems)
                {
                    TreeViewItemAdv tvitem = item as TreeViewItemAdv;
                    // After linear item changes, a bound item is recorded only if its DataContext
                    // is still in Items or it has a parent tree item, and there is no fallback to
                    // the container.
                    if (this.isLinearItemsChanged)
                    {
                        if (tvitem.DataContext != null && tvitem.m_treeviewitemactualobject != null && this.ItemsSource != null && this.Items.Contains(tvitem.DataContext))
                        {
                            if (!oldSelection.Contains(tvitem.m_treeviewitemactualobject))
                                oldSelection.Add(tvitem.m_treeviewitemactualobject);
                        }
                        else if (tvitem.ParentTreeViewItem!=null && tvitem.DataContext != null && tvitem.m_treeviewitemactualobject != null && this.ItemsSource != null && !oldSelection.Contains(tvitem.m_treeviewitemactualobject))
                        {                                    
                            oldSelection.Add(tvitem.m_treeviewitemactualobject);
                        }
                    }
                    else
                    {

                        if (tvitem.DataContext != null && tvitem.m_treeviewitemactualobject != null && this.ItemsSource != null && !this.Items.Contains(tvitem.DataContext))
                        {
                            if (!oldSelection.Contains(tvitem.m_treeviewitemactualobject))
                                oldSelection.Add(tvitem.m_treeviewitemactualobject);
                        }
                        else if (this.ItemsSource != null && tvitem.m_treeviewitemactualobject != null)
                        {
                            if (!oldSelection.Contains(tvitem.m_treeviewitemactualobject))
                                oldSelection.Add(tvitem.m_treeviewitemactualobject);
                        }
                        else if (!oldSelection.Contains(tvitem))
                        {
                            oldSelection.Add(tvitem);
                        }
                    }
                }
            }
            // When the current selection is empty or has shrunk below the stored oldselectedItems,
            // the stored list is used as the previous selection instead. For example, 3 stored
            // items and 2 selected containers gives the 3 stored items.
            if (SelectedTreeViewItems != null && (SelectedTreeViewItems.Count <= 0 || SelectedTreeViewItems.Count < oldselectedItems.Count))
            {
                oldSelection.Clear();
                if(this.oldselectedItems.Count>0)
                    oldSelection = this.oldselectedItems;
            }
            else if (oldSelection.Count <= this.oldselectedItems.Count && this.oldselectedItems.Count > 0)
            {
                oldSelection.Clear();
                if (this.oldselectedItems.Count > 0)
                    oldSelection = this.oldselectedItems; //set the last selected items of the backing store
            }
            // In single-select mode the previous selection is just the former SelectedItem.
            if (!this.AllowMultiSelect)
            {
                if (oldSelectedItem != null)
                {
                    oldSelection.Clear();
                    oldSelection.Add(oldSelectedItem);
                }
            }
            object newSelectedItem = data;

            // When the same item is selected again without Ctrl, Shift or issingleselection, the
            // snapshot is emptied so the item counts as newly added. The reported old item then
            // becomes the first selected item.
            if (oldSelectedItem == newSelectedItem)
            {
                if (oldSelection.Contains(oldSelectedItem))
                {
                    if (this.SelectedItems.Count > 0)
                    {
                        if (Keyboard.Modifiers == ModifierKeys.Control || Keyboard.Modifiers == ModifierKeys.Shift || this.issingleselection)
                        {                         

                        }
                        else
                        {
                            oldSelection.Clear();
                        }
                    }
                }
                if (this.SelectedItems.Count > 0)
                {
                    oldSelectedItem = this.SelectedItems[0];
                }
                // issingleselection acts once and is reset by the first re-selection that sees it.
                if (this.issingleselection)
                {
                    this.issingleselection = false;
                }
            }

            // The preview event fires before any selection state changes, with data as the
            // proposed new item.
            RoutedPropertyChangedEventArgs<object> preveventargs =
                new RoutedPropertyChangedEventArgs<object>(oldSelectedItem, newSelectedItem, PreviewSelectedItemChangedEvent);

            OnPreviewSelectedItemChanged(preveventargs);
             
            try
            {
                // Single-select mode always replaces the selection.
                if (!AllowMultiSelect)
                {
                    SingleSelection(data, container, selected);
                }
                else if ((this.IsKeyboardFocusWithin && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift))
                {
                    if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        // This reads as "no anchor, or the anchor is unselected while selecting".
                        // If the clicked container is not selected, the request is turned into a
                        // deselect. Otherwise it becomes the anchor, and its root-level index is
                        // stored, which is -1 when it isn't a root child.
                        if (this.m_startSelectContainer == null || !m_startSelectContainer.IsSelected && selected)
                        {
                            if (!container.IsSelected)
                            { 
                                selected = false;
                            }
                            else
                            {
                                m_startSelectContainer = container;
                                if (container != null)
                                {
                                    this.m_startIndex = this.ItemContainerGenerator.IndexFromContainer(container);
                                }
                            }
                            SegmentSelection(data, container, selected);
                        }
                        // externalSelect is cleared and canExecuteshift set before
                        // SequentialSelection runs, so that call sees the updated values.
                        externalSelect = false;
                        canExecuteshift = true;
                        SequentialSelection(data, container, selected);
                    }
                    else
                    {
                        if (this.m_startSelectContainer == null)
                        {
                            // Without an anchor, Shift selection is measured from the first item.
                            m_startSelectContainer = GetItem(0);
                        }
                        // Externally started or right-button selections select only the segment,
                        // and only when selecting; a deselect request does nothing here.
                        if (externalSelect == false && !isRightMouseButtonDown)
                        {
                            SequentialSelection(data, container, selected);
                        }
                        else
                        {
                            if (selected)
                            { 
                                externalSelect = false;
                                SegmentSelection(data, container, selected);
                            }                        
                        }
                    }
                }
                else if ((SelectedItem != null || SelectedItems.Count != 0) && ((((Keyboard.Modifiers & (ModifierKeys.Control)) == ModifierKeys.Control) && !Keyboard.IsKeyDown(Key.Home) && !Keyboard.IsKeyDown(Key.End)) || bRandom))
                {
                    if (!this.m_bUpdownNavigation || bRandom)
                    {                        
                        RandomSelection(data, container, selected);
                    }
                }
                else
                {                   
                    // For a multi-select change that is not a mouse selection and not of a
                    // just-dropped object, a plain mouse-click selection replaces the selection.
                    // Changes coming from collection updates or container preparation add to it
                    // instead.
                    if (container != null && this.AllowMultiSelect && (!m_ismouseSelection) && this.droppedobjects != null && !this.droppedobjects.Contains(data))
                    {
                        if (!m_selectedInCollectionChanged && !isSelectedFromPrepareContainer && isSelectionbymouseclick)
                        {
                            SingleSelection(data, container, selected);
                        }
                        else
                        {                            
                            RandomSelection(data, container, selected);
                        }
                        
                    }
                    else
                    {
                        // If droppedobjects is null, neither branch selects anything.
                        if(!m_selectedInCollectionChanged && !isSelectedFromPrepareContainer && this.droppedobjects != null && !this.droppedobjects.Contains(data))
                            SingleSelection(data, container, selected);
                        // m_selectedInCollectionChanged works once and is cleared after it has
                        // been seen here.
                        if (m_selectedInCollectionChanged)
                        {
                            m_selectedInCollectionChanged = false;
                        }
                    }
                }
            }
            finally
            {
                // Clearing the guard in finally keeps the tree usable even if a selection routine
                // throws.
                IsSelectionChangeActive = false;
            }
            

            // On selection, the reported new item becomes the container's Header rather than data,
            // and it is taken out of the snapshot so it is not also reported as removed.
            if (selected)
            {
                newSelectedItem = container.Header;
                if (oldSelection.Contains(newSelectedItem))
                {
                    oldSelection.Remove(newSelectedItem);
                }
                // An externally started selection outside multi-selection mode is applied again
                // through RandomSelection, and this runs outside the guard.
                if (this.externalSelect && !this.IsMultiselection)
                {
                    RandomSelection(data, container, selected);
                }                
            }
           
            else if (this.SelectedItems.Count > 0)
            {
                // On deselection, the first remaining selected item is reported as the new item,
                // or null when none is left.
                newSelectedItem = this.SelectedItems[0];
            }
            else
            {
                newSelectedItem = null;

            }
            // allowSelectedTreeItem is false only while SelectedTreeItem is synchronised here.
            this.allowSelectedTreeItem = false;
            if (selected)
            {
                this.SelectedTreeItem = data;
            }
            else
            { 
                this.SelectedTreeItem = null; 
            }
            this.allowSelectedTreeItem = true;

            // UnSubscribeSelectionChangedEvent suppresses both events for one call and is cleared
            // at the end.
            if (!this.UnSubscribeSelectionChangedEvent)
            {
                RoutedPropertyChangedEventArgs<object> eventargs =
                    new RoutedPropertyChangedEventArgs<object>(oldSelectedItem, newSelectedItem, SelectedItemChangedEvent);                
                OnSelectedItemChanged(eventargs);
            }

           
            // Building the arguments runs RemovedItemsList and AddedItemsList, which set the two
            // counters checked next, so this order is required. For example, a snapshot of {A,B}
            // with a selection of {B,C} gives removed {A} and added {C}.
            SelectionChangedEventArgs args = new SelectionChangedEventArgs(TreeViewAdv.SelectionChangedEvent, RemovedItemsList(oldSelection, SelectedItems), AddedItemsList(oldSelection, SelectedItems));
            
            // A change with nothing added or removed raises no SelectionChanged event.
            if (addeditemscount == 0 && removeditemscount == 0)
            {
                UnSubscribeSelectionChangedEvent = true;
            }
            if (!UnSubscribeSelectionChangedEvent)
            {
                OnSelectionChanged(args);
            }
            if (UnSubscribeSelectionChangedEvent)
            {
                    UnSubscribeSelectionChangedEvent = false;
            }
            oldSelection.Clear();
            oldSelection = null;
        }
        /// <summary>
        /// Every snapshot entry missing from the current SelectedItems counts as removed, and the
        /// count is kept in removeditemscount.
        /// </summary>
        private IList RemovedItemsList(IList oldvalues , IList Selecteditems)
        {
            IList selectionlist = new List<object>();
            foreach(object item in oldvalues)
            {
                if (!this.SelectedItems.Contains(item))
                {
                    selectionlist.Add(item);                    
                }
            }
            removeditemscount = selectionlist.Count;
            return selectionlist;
        }
        /// <summary>
        /// Collects the selected items that are absent from the snapshot, without duplicates, and
        /// stores the count in addeditemscount. For example, a selection of {A,B,C} against a
        /// snapshot of {B} gives {A,C} and a count of 2.
        /// </summary>
        private IList AddedItemsList(IList oldvalues, IList Selecteditems)
        {
            IList selectionlist = new List<object>();
            foreach (object item in Selecteditems)
            {
                if (!selectionlist.Contains(item) && !oldvalues.Contains(item))
               {
                    selectionlist.Add(item);
               }
               else if(selectionlist.Count == 0 && !oldvalues.Contains(item) && (Keyboard.Modifiers != ModifierKeys.Control && Keyboard.Modifiers != ModifierKeys.Shift))
               {
                   selectionlist.Add(item);
               }
            }
            addeditemscount = selectionlist.Count;
            return selectionlist;
        }
        /// <summary>
        /// Clear the selection on the Treeview.
        /// </summary>
        public void ClearSelection()
        {
            // The guard keeps the IsSelected changes below from re-entering ChangeSelection. The
            // loop runs backward so it tolerates entries being removed from the list while it
            // iterates.
            IsSelectionChangeActive = true;

            for (int i = m_selectedContainers.Count - 1; i >= 0; i--)
            {
                m_selectedContainers[i].IsSelected = false;
            }
            m_selectedContainers.Clear();
            // Resetting the anchor makes the next Shift selection start fresh.
            m_startSelectContainer = null;
            SelectedItems.Clear();
            this.SelectedTreeItem = null;
            SetSelectedItem(null);
            UpdateSelectedValue(null);
            this.SelectedTreeItemObject = null;

            IsSelectionChangeActive = false;
        }
        /// <summary>
        /// Handles the selections on collapsed tree items.
        /// </summary>
        /// <param name="collapsed">tree item(tree item which is been collapsed).</param>
        internal void HandleSelectionAndCollapsed(TreeViewItemAdv collapsed)
        {
            // The primary selected container is captured before the loop deselects anything.
            TreeViewItemAdv parent = m_selectedContainer;

            for (int i = m_selectedContainers.Count - 1; i >= 0; i--)
            {
                TreeViewItemAdv item = m_selectedContainers[i];
                if (item != null)
                {
                    // IsInChildren is asked to compare by bound data when ItemsSource is set, and
                    // by containers otherwise.
                    if (this.ItemsSource != null ? IsInChildren(collapsed, item, true) : IsInChildren(collapsed, item, false))
                    {
                        // Each selected descendant of the collapsed item is deselected under the
                        // guard; the collapsed item itself keeps its state.
                        if (collapsed != item)
                        {
                            IsSelectionChangeActive = true;
                            if (item.ParentItemsControl != null)
                            {
                                RandomSelection(item.ParentItemsControl.ItemContainerGenerator.ItemFromContainer(item), item, false);

                                item.UpdateLayout();
                            }
                            IsSelectionChangeActive = false;
                        }
                    }
                }
            }

            // If the former primary selection lay beneath the collapsed item, selection moves up
            // to it. For example, in the chain A > B > C with C selected, collapsing A walks
            // C→B→A, finds A and selects A.
            if (parent != null && collapsed != null)
            {
                if (!collapsed.IsSelected)
                {
                    do
                    {
                        parent = parent.ParentTreeViewItem;
                        if (parent == collapsed)
                        {                        
                            ChangeSelection(collapsed.ParentItemsControl.ItemContainerGenerator.ItemFromContainer(collapsed), collapsed, true, false);
                            return;
                        }
                    } while (parent != null);
                }
            }
        }

        /// <summary>
        /// Checks whether a navigation key is pressed.
        /// </summary>
        /// <returns>True if an arrow key is down.</returns>
        internal bool WasNavigationKeyDown()
        {
            // Only the four arrow keys count; Home, End and page keys do not.
            return (Keyboard.IsKeyDown(Key.Up) ||
                Keyboard.IsKeyDown(Key.Down) ||
                Keyboard.IsKeyDown(Key.Left) ||
                Keyboard.IsKeyDown(Key.Right));
        }
        /// <summary>
        /// Gets the TreeView from the static tree.
        /// </summary>
        /// <param name="element">Takes ref of FrameworkElement.</param>
        /// <returns>TreeViewAdv.</returns>
        internal static TreeViewAdv GetTreeViewFromChildren(FrameworkElement element)
        {
            // Returns null for a null element or when no tree is found.
            TreeViewAdv t = null;
            if (element != null)
            {
                // An item answers through its ParentTreeView, and a null result there falls back
                // to the ancestor search.
                if (element is TreeViewItemAdv)
                {
                    t = ((TreeViewItemAdv)element).ParentTreeView;
                }
                else
                {
                    t = element as TreeViewAdv;
                }
                if (t == null)
                {
                    t = element.FindAncestor(typeof(TreeViewAdv)) as TreeViewAdv;
                }
            }
            return t;
        }
        /// <summary>
        /// Gets the TreeViewItem From children.
        /// </summary>
        /// <param name="element">Refers the framework element.</param>
        /// <returns>TreeViewItemAdv is returned.</returns>
        public static TreeViewItemAdv GetTreeViewItemFromChildren(FrameworkElement element)
        {
            // Walks visual parents to the nearest TreeViewItemAdv. A parent that isn't a
            // FrameworkElement ends the walk with null.
            TreeViewItemAdv item = null;
            bool m_isScrollViewer = false;
            if (element != null)
            {
                item = element as TreeViewItemAdv;
                if (item == null)
                {
                    while (element != null)
                    {
                        element = VisualTreeHelper.GetParent(element) as FrameworkElement;
                        if (element is TreeViewItemAdv)
                        {
                            TreeViewAdvItemsPanel.m_scrollmovemanually = false;
                            item = (TreeViewItemAdv)element;
                               
                            break;
                        }
                        else if (element is ScrollBar)
                        {
                            // Passing a ScrollBar on the way sets the shared static flag, and
                            // reaching an item clears it. When the element itself is an item, the
                            // flag is left untouched.
                            TreeViewAdvItemsPanel.m_scrollmovemanually = true;
                        }
                        // Only ScrollViewers below the found item are recorded, because the loop
                        // breaks as soon as the item is reached.
                        if (element is ScrollViewer)
                        {
                            m_isScrollViewer = true;
                        }                        
                    }
                }
            }
            if (item != null)
            {
                TreeViewAdv tree = GetTreeViewFromChildren(item);
                if (tree != null)
                {
                    // The owning tree records whether the item was reached without crossing a
                    // ScrollViewer.
                    if (m_isScrollViewer)
                    {
                        tree.m_IsDraggedItemIsTreeViewItemAdv = false;
                    }
                    else
                    {
                        tree.m_IsDraggedItemIsTreeViewItemAdv = true;
                    }
                }
            }
            return item;
        }
        /// <summary>
        /// Gets the TreeVeiw Item its childrens in Descendant mode.
        /// </summary>
        /// <param name="element">Refers the framework element.</param>
        /// <returns>TreeViewItemAdv is returned.</returns>
        internal static TreeViewItemAdv GetTreeViewItemFromChildrenInDescendantMode(FrameworkElement element)
        {
            // Looks for the first TreeViewItemAdv among element's descendants and returns null
            // when there is none.
            TreeViewItemAdv item = element.FindDescendant(typeof(TreeViewItemAdv)) as TreeViewItemAdv;
            if (item != null)
            {
                if (VisualTreeHelper.HitTest(item, Mouse.GetPosition(item)) != null)
                    return item;
                GetTreeViewItemFromChildrenInDescendantMode(item);
            }
            return item;
        }
       

        /// <summary>
        /// Gets the ContentPresenter from the given children.
        /// </summary>
        /// <param name="element">Takes ref of FramworkElement</param>
        /// <returns>ContentPresenter.</returns>
        public static ContentPresenter GetPresenterFromChildren(FrameworkElement element)
        {
            // Returns element itself if it is a ContentPresenter, else the nearest
            // ContentPresenter visual ancestor, else null.
            ContentPresenter content = null;
            if (element != null)
            {
                content = element as ContentPresenter;
                if (content == null)
                {
                    while (element != null)
                    {
                        element = VisualTreeHelper.GetParent(element) as FrameworkElement;
                        if (element is ContentPresenter)
                        {
                            content = (ContentPresenter)element;
                            break;
                        }
                    }
                }
            }
            return content;
        }
        /// <summary>
        /// Gets the Expander from the given children.
        /// </summary>
        /// <param name="element">Takes ref of FramworkElement</param>
        /// <returns>Expander.</returns>
        internal static Expander GetExpanderChildren(FrameworkElement element)
        {
            // Returns element itself if it is an Expander, else the nearest Expander visual
            // ancestor, else null.
            Expander expander = null;
            if (element != null)
            {
                expander = element as Expander;
                if (expander == null)
                {
                    while (element != null)
                    {
                        element = VisualTreeHelper.GetParent(element) as FrameworkElement;
                        if (element is Expander)
                        {
                            expander = (Expander)element;
                            break;
                        }
                    }
                }
            }
            return expander;
        }

        /// <summary>
        /// Gets the ItemsControl from the given children.
        /// </summary>
        /// <param name="element">Takes ref of FramworkElement</param>
        /// <returns>ItemsControl.</returns>
        internal static ItemsControl GetItemsControlFromChildren(FrameworkElement element)
        {
            // Returns element itself if it is an ItemsControl. A TreeViewItemAdv passed in
            // therefore comes back unchanged, while a panel yields the control that hosts it.
            ItemsControl items = null;
            if (element != null)
            {
                items = element as ItemsControl;
                if (items == null)
                {
                    while (element != null)
                    {
                        element = VisualTreeHelper.GetParent(element) as FrameworkElement;
                        if (element is ItemsControl)
                        {
                            items = (ItemsControl)element;
                            break;
                        }
                    }
                }
            }
            return items;
        }
        /// <summary>
        /// In charge of retrieving page control.
        /// </summary>
        /// <param name="element">returns  FramworkElement.</param>
        /// <returns>Page control.</returns>
        internal static Page GetPageFromChildren(FrameworkElement element)
        {
            // Returns element itself if it is a Page, else the nearest Page visual ancestor, else
            // null.
            Page page = null;
            if (element != null)
            {
                page = element as Page;
                if (page == null)
                {
                    while (element != null)
                    {
                        element = VisualTreeHelper.GetParent(element) as FrameworkElement;
                        if (element is Page)
                        {
                            page = (Page)element;
                            break;
                        }
                    }
                }
            }
            return page;
        }
        /// <summary>
        /// Retrieves child window.
        /// </summary>
        /// <param name="element">refers to FramworkElement.</param>
        /// <returns>window refrrence value is returned.</returns>
        internal static Window GetWindowFromChildren(FrameworkElement element)
        {
            // Returns element itself if it is a Window, else the nearest Window visual ancestor,
            // else null.
            Window win = null;
            if (element != null)
            {
                win = element as Window;
                if (win == null)
                {
                    while (element != null)
                    {
                        element = VisualTreeHelper.GetParent(element) as FrameworkElement;
                        if (element is Window)
                        {
                            win = (Window)element;
                            break;
                        }
                    }
                }
            }
            return win;
        }
        /// <summary>
        /// Hides all the fake items.
        /// </summary>
        /// <param name="items">Item datacontext</param>
        internal static void HideAllFakeItems(ItemsControl items)
        {
            // Invisible controls are skipped, and so is the whole subtree below them.
            if (items != null && items.IsVisible)
            {
                IItemsPanelRef tree = items as IItemsPanelRef;
                if (tree != null && tree.ItemsPanel != null)
                {
                    tree.ItemsPanel.HideFakeItems();
                    if (tree.ItemsPanel.CountInternalItems > 0)
                    {
                        ItemsControl itemsControl = null;
                        // Recurses into every internal item that is an ItemsControl, hiding the
                        // fake items level by level.
                        for (int i = 0; i < tree.ItemsPanel.CountInternalItems; i++)
                        {
                            itemsControl = tree.ItemsPanel.GetInternalItem(i) as ItemsControl;
                            if (itemsControl != null)
                            {
                                HideAllFakeItems(itemsControl);
                            }
                        }
                    }
                }
            }
        }                
        /// <summary>
        /// In charge of releasing drag operation. It removes all unused elements and temp effects.
        /// </summary>
        /// <param name="tree">TreeViewAdv control.</param>
        internal static void ReleaseDragDropData(TreeViewAdv tree)
        {
            if (tree != null)
            {
                // The source tree's fake items are hidden and its panel rendering invalidated.
                HideAllFakeItems(tree);
                tree.InvalidatePanelRender(tree);
            }
            // The tree under the drag is cleaned too, the fake items are removed, and the shared
            // reference is cleared so the next drag starts without a target.
            if (DragOverTreeView != null)
            {
                HideAllFakeItems(DragOverTreeView);
                FakeItemsPanel.RemoveFakeItems();
                DragOverTreeView = null;
            }
        }
        /// <summary>
        /// In charge of updating panel child elements.
        /// </summary>
        /// <param name="items">itemsControl reference.</param>
        internal void InvalidatePanelMeasure(ItemsControl items)
        {
            // Collapsed controls are skipped; merely hidden ones are still processed.
            if (items != null && items.Visibility != Visibility.Collapsed)
            {
                IItemsPanelRef tree = items as IItemsPanelRef;
                TreeViewAdvItemsPanel panel = tree != null ? tree.ItemsPanel : null;
                if (tree != null && panel != null)
                {
                    if (panel.Children.Count > 0)
                    {
                        TreeViewItemAdv item = null;
                        for (int i = 0; i < panel.Children.Count; i++)
                        {
                            item = panel.GetInternalItem(i) as TreeViewItemAdv;
                            if (item != null)
                            {
                                if (!item.IsLoaded)
                                {
                                    // Unloaded items get their template applied before the
                                    // recursion, so that they can supply a panel of their own.
                                    item.ApplyTemplate();
                                }
                                InvalidatePanelMeasure(item);
                            }
                        }
                    }
                    // Child panels are measured before their parent. Each level also forces a
                    // synchronous UpdateLayout, so the cost grows with the depth and size of the
                    // tree.
                    panel.InvalidateMeasure();
                    panel.UpdateLayout();
                }
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets the TreeViewAdvItem from items
        /// </summary>
        /// <param name="item">object of the items</param>
        /// <returns>TreeViewAdvItem</returns>
        public TreeViewItemAdv GetContainerFromItem(object item)
        {
            // The root generator is tried first, so root-level items resolve directly.
            TreeViewItemAdv container = ItemContainerGenerator.ContainerFromItem(item) as TreeViewItemAdv;
            if (container != null)
                return container;
            else
            {
                // As a fallback, the lists m_itemObject and m_treeviewadv are searched at the same
                // index using Equals. The loop is bounded by m_itemObject, so the two lists must
                // have matching lengths.
                if (m_treeviewadv != null && m_treeviewadv.Count > 0)
                {
                    for (int i = 0; i < m_itemObject.Count; i++)
                    {
                        if (m_itemObject[i].Equals(item))
                            return m_treeviewadv[i] as TreeViewItemAdv;                            
                    }
                }
            }
            // Returns null when neither lookup finds a container.
            return null;
        }

        #endregion
    }
    #endregion
}
