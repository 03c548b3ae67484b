/*
 * Handles selection bookkeeping and the start of drag operations for the tree view, with two
 * parallel collections: m_selectedContainers holds TreeViewItemAdv containers and SelectedItems
 * holds the matching data items, or the containers themselves when no data item maps back.
 * AddNodeToSelectedItems and RemoveNodeFromSelectedItems keep the two in step, and SelectDiapason
 * either toggles one node or hands a range to FindSelectItems. For range walks,
 * PushInnerItemToStack and PushOuterItemToStack feed two stacks that GetNextTreeViewItemAdv and
 * GetNextobject drain. DragStarted builds the dragged set from the selection via
 * UpdateDraggingItems, wraps it with GetDragDataObject, raises DragStart, runs a blocking
 * DragDrop.DoDragDrop, calls RemoveDragItem on a Move result, raises DragCompleted and resets the
 * drag state. GetNodeFromPath resolves a separator-delimited path of header texts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Syncfusion.Windows.Shared;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// The treeview provide the hierarchical display of data.
    /// </summary>
    public partial class TreeViewAdv : ItemsControl, IItemsPanelRef, IItemContainer
    {
        #region Selection Methods

        // TreeViewItemAdv IsDirectlySelection
        private bool IsDirectlySelection(TreeViewItemAdv currentNode, TreeViewItemAdv targerNode)
        {
            // Answers whether targerNode lies after currentNode in tree order. The result defaults
            // to true and only becomes false once both nodes can be compared as siblings and the
            // target turns out to be currentNode itself, an ancestor of it, or an earlier sibling
            // branch.
            bool res = true;
            // With either node null, no comparison is made and the result stays true.
            if ((currentNode != null) && (targerNode != null))
            {
                int iLevel = currentNode.GetNodeLevel();
                int iLevel2 = targerNode.GetNodeLevel();

                TreeViewItemAdv item = currentNode;
                TreeViewItemAdv item2 = targerNode;
                // Lifts the deeper node until both sit at the same depth, stopping early at a root
                // node, which has no ParentTreeViewItem.
                while (iLevel > iLevel2 && item.ParentTreeViewItem != null)
                {
                    item = item.ParentTreeViewItem;
                    iLevel = item.GetNodeLevel();
                }
                while (iLevel < iLevel2 && item2.ParentTreeViewItem != null)
                {
                    item2 = item2.ParentTreeViewItem;
                    iLevel2 = item2.GetNodeLevel();
                }
                // If a root stopped the climb before the depths matched, the nodes are never
                // compared and the result stays true.
                if (iLevel == iLevel2)
                {
                    // Walks both nodes up in lockstep until they share a parent, so their
                    // positions can be compared as siblings of one items control.
                    while ((item.ParentItemsControl != item2.ParentItemsControl) &&
                        ((item.ParentItemsControl != null) && (item2.ParentItemsControl != null)))
                    {
                        item = (TreeViewItemAdv)item.ParentTreeViewItem;
                        item2 = (TreeViewItemAdv)item2.ParentTreeViewItem;
                        iLevel = item.GetNodeLevel();
                        iLevel2 = item2.GetNodeLevel();
                    }

                    if (item.ParentItemsControl == item2.ParentItemsControl)
                    {
                        // iLevel and iLevel2 are reused here to hold sibling indexes rather than
                        // depths.
                        iLevel = item.ParentItemsControl.ItemContainerGenerator.IndexFromContainer(item);
                        iLevel2 = item2.ParentItemsControl.ItemContainerGenerator.IndexFromContainer(item2);

                        // item equal to targerNode means the target is currentNode itself or one
                        // of its ancestors. Otherwise the index decides: a current branch at index
                        // 3 and a target branch at index 1 give 3 > 1, so false.
                        if (item == targerNode || iLevel > iLevel2)
                        {
                            res = false;
                        }
                    }
                }
            }
            return res;
        }

        // SelectDiapason -> TreeViewItemAdv
        private bool SelectDiapason(TreeViewItemAdv currentNode, TreeViewItemAdv targetNode, bool bReset, bool bSelect)
        {
			// retVal only changes when FindSelectItems runs; the single-node path always returns
			// false.
			bool retVal = false;
            // Empties the container stack so a range walk does not pick up entries left over from
            // an earlier walk.
            m_itemsStack.Clear();
            
            // With a reset requested during external selection, both selection lists are emptied
            // first, but the containers' IsSelected flags are not changed here.
            if (bReset && externalSelect)
            {
                ClearItemContainers();
            }

            if ((currentNode != null) && (targetNode != null))
            {
                // Equal endpoints are treated as a single-node toggle unless Shift is the only
                // modifier held. With Shift alone, even one node goes through the range search
                // below.
                if ((currentNode == targetNode) && Keyboard.Modifiers != ModifierKeys.Shift)
                {
                    if (bSelect)
                    {
                        AddNodeToSelectedItems(currentNode);
                    }
                    else
                    {
                        RemoveNodeFromSelectedItems(currentNode);
                    }
                }
                else
                {
                    // Range search is skipped entirely for external selection.
                    if (!externalSelect)
                    {
						FindSelectItems(currentNode, targetNode, ref retVal, bSelect);
                    }
                }
            }
            else
            {
                // A missing endpoint still allows a range walk, but only in Extended
                // virtualization mode, where FindSelectItems receives the null node or nodes.
                if (IsVirtualizing && VirtualizationMode == Syncfusion.Windows.Tools.VirtualizationMode.Extended && !externalSelect)
                {
					FindSelectItems(currentNode, targetNode, ref retVal, bSelect);
                }
            }
            return retVal;
        }

        // ClearItemContainters
        private void ClearItemContainers()
        {
            // Unlike ResetSelectedItems, this only empties the lists and leaves each container's
            // IsSelected value as it was.
            m_selectedContainers.Clear();
            SelectedItems.Clear();
        }

        /// <summary>
        /// Gets the next visual element from the stack and the item considered for the selection operation.
        /// </summary>
        /// <returns>The next element from the stack and the counter variable along with that.</returns>
        private TreeViewItemAdv GetNextTreeViewItemAdv(ref int counter)
        {
            TreeViewItemAdv item;
            // Containers pushed by PushInnerItemToStack take priority, so nested children are
            // visited before the walk moves on by index.
            if (m_itemsStack.Count != 0)
            {
                item = m_itemsStack.Pop();
            }
            else if (IsVirtualizing && VirtualizationMode == Syncfusion.Windows.Tools.VirtualizationMode.Extended)
            {
                // Extended mode reads the container at the current counter and then advances it.
                // For example, counter 4 reads index 4 and leaves 5.
                item = GetItemContainer(counter++);
            }
            else
            {
                // Other modes advance first and then read, so counter 4 becomes 5 and index 5 is
                // read.
                item = GetItemContainer(++counter);
            }
            return item;
        }

        /// <summary>
        /// Gets the next object which is there in the stack.
        /// </summary>
        /// <returns>The next element if any in the stack. Otherwise returns null.</returns>
        private object GetNextobject(ref int counter)
        {
            // Returns the most recently pushed data object that had no realized container, or null
            // once the object stack is empty.
            object obj = null;
            if (l_itemStack.Count != 0)
            {
                obj = l_itemStack.Pop();
            }
            return obj;
        }

        /// <summary>
        ///  Adds the node to selecteditems collection for the later use.
        /// </summary>
        /// <param name="node">The node to be selected</param>
        public void AddNodeToSelectedItems(TreeViewItemAdv node)
        {
            // In single-select mode, this call is ignored as soon as anything is already selected.
            if (SelectedItems.Count < 1 || AllowMultiSelect)
            {
                // Null nodes, nodes already tracked and read-only nodes are all skipped, so a
                // container never appears twice in m_selectedContainers.
                if ((node != null) && !m_selectedContainers.Contains(node) && !node.IsReadOnly)
                {
                    this.m_ismouseSelection = false;
                    if (!m_selectedContainers.Contains(node))
                    {
                        m_selectedContainers.Add(node);
                    }
                    if (!node.IsSelected)
                    {
                        node.IsSelected = true;
                    }
                    

                    // Maps the container back to the item it was generated for. WPF's
                    // ItemFromContainer returns DependencyProperty.UnsetValue for a container the
                    // generator does not know, and the node itself is stored in that case.
                    object requiredItem = null;

                        if (node.ParentItemsControl != null)
                        {
                            requiredItem = node.ParentItemsControl.ItemContainerGenerator.ItemFromContainer(node);
                        }

                    
                    // SelectedItems therefore holds data items for bound trees and falls back to
                    // the containers themselves. It is guarded against duplicates in either case.
                    if (requiredItem != null && requiredItem != DependencyProperty.UnsetValue)
                    {
                        if (!SelectedItems.Contains(requiredItem))
                        {
                            SelectedItems.Add(requiredItem);
                        }
                    }
                    else
                    {
                        if (!(SelectedItems.Contains(node)))
                        {
                            SelectedItems.Add(node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the node from selecteditems collection.
        /// </summary>
        /// <param name="node">The node to be removed from the selection.</param>
        public void RemoveNodeFromSelectedItems(TreeViewItemAdv node)
        {
            // Only nodes tracked in m_selectedContainers and not read-only are deselected. The
            // same item lookup as AddNodeToSelectedItems is used, so the object that was added is
            // the one removed.
            if (node != null && m_selectedContainers.Contains(node) && !node.IsReadOnly)
            {
                node.IsSelected = false;
                object requiredItem = null;
                if (node.ParentItemsControl != null)
                {
                    requiredItem = node.ParentItemsControl.ItemContainerGenerator.ItemFromContainer(node);
                }
                m_selectedContainers.Remove(node);
                if (requiredItem != null && requiredItem != DependencyProperty.UnsetValue)
                {
                    SelectedItems.Remove(requiredItem);
                }
                else
                {
                    SelectedItems.Remove(node);
                }
            }
        }

        
        /// <summary>
        /// Pushes the innerItems to the stack.
        /// </summary>
        /// <param name="node">The Node whose items are to be pushed to the stack.</param>
        /// <param name="i">The index value of the item to be pushed.</param>
        private void PushInnerItemToStack(TreeViewItemAdv node, int i)
        {
            TreeViewItemAdv item;
            object nextObj = null;
            // A child may be a container placed directly in Items, or a data item whose container
            // comes from the generator.
            item = node.Items[i] as TreeViewItemAdv;
            if (item == null)
            {
                item = node.ItemContainerGenerator.ContainerFromItem(node.Items[i]) as TreeViewItemAdv;

                // If no container has been realized for the data item, the raw item is kept aside
                // on l_itemStack instead, so exactly one of the two stacks receives each non-null
                // child.
                if (item == null)
                {
                    nextObj = node.Items[i];
                }
            }
            if (item != null)
            {
                m_itemsStack.Push(item);
            }

            if (nextObj != null)
            {
                l_itemStack.Push(nextObj);
            }

        }

        /// <summary>
        /// Pushes the outerItems to the stack
        /// </summary>
        /// <param name="node">The Node whose items are to be pushed to the stack.</param>
        /// <param name="i">The index value of the item to be pushed.</param>
        private void PushOuterItemToStack(List<IVirtualTree> node, int i)
        {
            object nextObj = null;
            // Pushes the i-th entry of the IVirtualTree list onto the object stack. Null entries
            // are dropped.
            nextObj = node[i];
            if (nextObj != null)
            {
                l_itemStack.Push(nextObj);
            }
        }

        /// <summary>
        /// Resets the Selected Items.
        /// </summary>
        private void ResetSelectedItems()
        {
            // Walks backwards, rechecking Count on each pass, and clears IsSelected on every
            // tracked container before both lists are emptied.
            for (int i = m_selectedContainers.Count - 1; i >= 0; i--)
            {
                if (m_selectedContainers.Count > 0)
                {
                    TreeViewItemAdv node = m_selectedContainers[i];
                    if (node != null)
                    {
                        node.IsSelected = false;
                    }
                }
            }
            m_selectedContainers.Clear();
            SelectedItems.Clear();
        }
        #endregion

        #region Operations Method

        // TreeView.OnShowRootLinesChanged
        private static void OnShowRootLinesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Dependency-property change callback that forwards to the instance's
            // UpdateShowRootLines. Owners that are not a TreeViewAdv are ignored.
            TreeViewAdv tv = d as TreeViewAdv;
            if (tv != null)
            {
                tv.UpdateShowRootLines();
            }
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Answers whether child sits anywhere below parent. A tree built from items searches
        /// downward through parent's children, while an ItemsSource tree climbs upward from child.
        /// </summary>
        internal static bool IsInChildren(TreeViewItemAdv parent, TreeViewItemAdv child, bool isItemsSource)
        {
            bool res = false;
            {
                if (!isItemsSource)
                {
                    // The search only runs with both nodes present, and the result is false
                    // otherwise.
                    if (parent == null || child == null)
                    {
                        return res;
                    }
                    // A direct child placed in Items is found without recursion.
                    if (parent.Items.Contains(child))
                    {
                        res = true;
                    }
                    else
                    {
                        TreeViewItemAdv item = null;
                        for (int i = 0; i < parent.Items.Count; i++)
                        {
                            // Each entry is used as a container directly or resolved through the
                            // generator. Entries with no realized container are skipped, so
                            // unrealized branches are not searched.
                            item = (parent.Items[i] is TreeViewItemAdv)
                                       ? (TreeViewItemAdv)parent.Items[i]
                                       : parent.ItemContainerGenerator.ContainerFromItem(parent.Items[i]) as TreeViewItemAdv;
                            if (item != null)
                            {
                                if (item == child)
                                {
                                    res = true;
                                    break;
                                }
                                else if (IsInChildren(item, child, isItemsSource))
                                {
                                    res = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Follows ParentTreeViewItem links up from child's parent to the root,
                    // returning true as soon as parent is met.
                    for (TreeViewItemAdv node = child.ParentTreeViewItem; node != null; node = (TreeViewItemAdv)(node.ParentTreeViewItem))
                    {
                        if (node == parent)
                        {
                            res = true;
                            break;
                        }
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Resolves the container that sits below item and displays the data context of the
        /// templated parent of the element under the mouse. The result is null when either argument
        /// is null or the lookup finds nothing.
        /// </summary>
        private TreeViewItemAdv GetDraggedUserItem(TreeViewItemAdv item, FrameworkElement originalSource)
        {
            TreeViewItemAdv userItem = null;
            if (item != null && originalSource != null)
            {

                FrameworkElement templateParent = originalSource.TemplatedParent as FrameworkElement;
                userItem = item.ItemContainerGenerator.ContainerFromItem(templateParent.DataContext) as TreeViewItemAdv;
            }
            return userItem;
        }

        private void DragStarted()
        {
            // Drag bookkeeping from any earlier drag is reset before a new one begins.
            finalindex = 0;
            if (droppedobjects != null)
            {
                droppedobjects.Clear();
            }
            // The whole drag sequence, including the cleanup at the end, runs only when both
            // dragging lists exist.
            if (m_draggingItmes != null && m_draggingItmesContiners != null)
            {
                DragStartTreeView = this as TreeViewAdv;
                // When a selection exists, the dragged set is rebuilt from it. Otherwise whatever
                // the dragging lists already hold is used.
                if (m_selectedContainers != null && m_selectedContainers.Count > 0)
                {
                    UpdateDraggingItems();
                }

                DragTreeViewItemAdvEventArgs e = new DragTreeViewItemAdvEventArgs(DragStartEvent);
                // May be null, in which case the DragStart event is still raised but DoDragDrop is
                // skipped.
                e.Data = GetDragDataObject();
                TreeViewItemAdvDragDropEffects effects;
                if (m_draggingItmesContiners.Count > 0)
                {
                    e.DraggingItems = m_draggingItmesContiners;
                    if (e.DraggingItems.Count != 0)
                    {
                        startitem = e.DraggingItems[0];
                    }
                    if (startitem != null)
                    {
                        // The tree's own generator only knows root-level containers, and WPF
                        // returns -1 for others, so nested items fall through to their parent's
                        // generator below.
                        int index = ItemContainerGenerator.IndexFromContainer(startitem);
                        int newIndex = 0;
                        // Picks the sibling just before the first dragged item. For example, index
                        // 3 gives 2, while index 0 gives 0, the item itself.
                        if (index > 0)
                        {
                            newIndex = index - 1;
                        }
                        else
                        {
                            if (startitem.ParentItemsControl != null)
                            {
                                index = startitem.ParentItemsControl.ItemContainerGenerator.IndexFromContainer(startitem);
                                if (index > 0)
                                {
                                    newIndex = index - 1;
                                }
                                else
                                {
                                    newIndex = 0;
                                }
                            }
                            else
                            {
                                index = 0;
                            }
                        }
                        // dropSelectContainer keeps its previous value when no container is
                        // realized at newIndex.
                        if (startitem.ParentItemsControl != null)
                        {
                            if (startitem.ParentItemsControl.ItemContainerGenerator.ContainerFromIndex(newIndex) != null)
                            {
                                dropSelectContainer = startitem.ParentItemsControl.ItemContainerGenerator.ContainerFromIndex(newIndex) as TreeViewItemAdv;
                            }
                        }
                        else
                        {
                            if (ItemContainerGenerator.ContainerFromIndex(newIndex) != null)
                            {
                                dropSelectContainer = ItemContainerGenerator.ContainerFromIndex(newIndex) as TreeViewItemAdv;
                            }
                        }
                        DraggedTreeView = startitem.ParentTreeView;
                    }
                }
                
                // The first drag adopts the DragDropEffect property and stores it. Later drags
                // reuse the stored effect until something else resets it.
                if (dragdropeffects == TreeViewItemAdvDragDropEffects.None)
                {
                    effects = DragDropEffect;
                    dragdropeffects = effects;
                }
                else
                {
                    effects = dragdropeffects;
                }
                e.Effects = effects;
                e.Source = DragStartTreeView;
                // Handlers of DragStart may replace Data, switch AllowDragDrop off or change
                // Effects before the drag begins.
                this.RaiseEvent(e);
                DragOverTreeView = this as TreeViewAdv;
                if (e.Data != null)
                {
                    DragData = e.Data.GetData(typeof(TreeObjectCollection)) as TreeObjectCollection;
                }
                // Set before DoDragDrop, which blocks until the drop completes or is cancelled, so
                // drag-over handling during the drag sees the flag.
                m_bIsDragging = true;
                if (e.Data != null && e.AllowDragDrop)
                {
                    if (effects != e.Effects)
                    {
                        // A handler's change to e.Effects is kept in dragdropeffects, so it decides
                        // which branch runs below and the effect shown while dragging over.
                        dragdropeffects = e.Effects;
                    }
                    DragDropEffects dragResult;
                    
                    // Maps the effect to the WPF value: MoveOnly allows Move, CopyOnly allows
                    // Copy, None allows nothing, and any other value allows both Copy and Move.
                    if (dragdropeffects == TreeViewItemAdvDragDropEffects.MoveOnly)
                    {
                        dragResult = DragDrop.DoDragDrop(this, e.Data, DragDropEffects.Move);
                    }
                        
                    else if (dragdropeffects == TreeViewItemAdvDragDropEffects.CopyOnly)
                    {
                        dragResult = DragDrop.DoDragDrop(this, e.Data, DragDropEffects.Copy);
                    }
                    else if (dragdropeffects == TreeViewItemAdvDragDropEffects.None)
                    {
                        dragResult = DragDrop.DoDragDrop(this, e.Data, DragDropEffects.None);
                    }
                    else
                    {
                        dragResult = DragDrop.DoDragDrop(this, e.Data, DragDropEffects.Copy | System.Windows.DragDropEffects.Move);
                    }
                    DragStartTreeView = null;
                    // After a Move that was not cancelled, the source items are removed only when
                    // the drop did not land back on the dragged item itself.
                    if (!dropcancelstatus && dragResult == System.Windows.DragDropEffects.Move)
                    {
                        
                        // Dragged over an item other than the first dragged container.
                        if (dragOverItem != null && m_draggingItmesContiners != null && m_draggingItmesContiners.Count > 0 && !(dragOverItem.Equals(m_draggingItmesContiners[0])))
                        {
                            RemoveDragItem();
                        }
                        else if (dragOverItem == null && e.DraggingItems != null && e.DraggingItems[0].ParentTreeViewItem != null && !(e.DraggingItems[0].ParentTreeViewItem.Equals(temptargetItem)))
                        {
                            RemoveDragItem();
                        }
                        else if (dragOverItem == null && e.DraggingItems != null && e.DraggingItems[0].ParentTreeViewItem == null)
                        {
                            RemoveDragItem();
                        }
                        
                    }
                    else if (!dropcancelstatus && dragResult == DragDropEffects.None && DragOverTreeView != null)
                    {
                        DragOverTreeView.DraggingItmesContiners.Clear();
                    }

                    // DragCompleted carries the values left on the DragStart args, including any
                    // changes made by handlers.
                    DragTreeViewItemAdvEventArgs args = new DragTreeViewItemAdvEventArgs(DragCompletedEvent);
                    if (args != null)
                    {
                        args.Data = e.Data;
                        args.DraggingItems = e.DraggingItems;
                        args.DropIndex = e.DropIndex;
                        args.Effects = e.Effects;
                        args.TargetDropItem = e.TargetDropItem;
                        args.TargetOverItem = e.TargetOverItem;
                        this.RaiseEvent(args);
                    }
                }
                // This cleanup runs whether or not DoDragDrop was called. It clears IsDraging
                // marks, closes the drag popup, resets the drag flags, releases the drag data and
                // hides the drop indicator lines of the last target.
                SetIsDragingProperty(false);
                m_dragPopup.IsOpen = false;
                m_bIsDragging = false;
                m_bIsAvailableStartDrag = false;
                ReleaseDragDropData(this);
                if (this != null && m_previoustargetitem != null)
                {
                    if (m_previoustargetitem.m_topdragLine != null)
                    m_previoustargetitem.m_topdragLine.Visibility = Visibility.Collapsed;

                    if (m_previoustargetitem.m_bottomdragLine != null)
                    m_previoustargetitem.m_bottomdragLine.Visibility = Visibility.Collapsed;

                    m_previoustargetitem = null;
                }
            }
        }

        private DataObject GetDragDataObject()
        {
            DataObject dataobj = null;
            // Extended virtualization with no realized containers puts the SelectedItems entries
            // themselves into the payload, without cloning them.
            if (IsVirtualizing && VirtualizationMode == Syncfusion.Windows.Tools.VirtualizationMode.Extended && m_draggingItmesContiners.Count == 0)
            {
                TreeObjectCollection draggingItems = new TreeObjectCollection();
                foreach (var e in SelectedItems)
                {
                    draggingItems.Add(e);
                }
                dataobj = new DataObject(draggingItems);
            }
            else if (m_draggingItmesContiners != null && m_draggingItmesContiners.Count > 0)
            {
                // Otherwise each dragging container is cloned through ICloneable, so the payload
                // holds copies rather than the live containers. Null entries are skipped.
                TreeObjectCollection draggingItems = new TreeObjectCollection();
                System.ICloneable icp = null;
                for (int i = 0; i < m_draggingItmesContiners.Count; i++)
                {
                    icp = m_draggingItmesContiners[i];
                    if (icp != null)
                    {
                        draggingItems.Add(icp.Clone());
                    }
                }

                dataobj = new DataObject(draggingItems);
            }

            // Null when there are no dragging containers outside that Extended case.
            return dataobj;
        }


        private TreeViewItemAdv GetNode(ItemsControl node, string path)
        {
            string subPath;
            // Only the first segment is matched at this level, and the rest of the path is passed
            // down.
            int divider = path.IndexOf(PathSeparator);

            if (divider == -1)
            {
                subPath = path;
            }
            else
            {
                subPath = path.Substring(0, divider);
            }
            // Only children that are TreeViewItemAdv containers placed directly in Items are
            // compared, so items generated from data are never matched here.
            for (int i = 0; i < node.Items.Count; i++)
            {
                TreeViewItemAdv item = node.Items[i] as TreeViewItemAdv;

                // Headers are compared by their ToString text. If two siblings share a header,
                // each is tried in order and the first one whose subtree resolves the rest of the
                // path wins.
                if (item != null && item.Header.ToString() == subPath)
                {
                    // A path without a separator is fully matched once its single segment matches.
                    if (path == subPath)
                    {
                        return item;
                    }

                    // Strips the matched segment and its separator. With a separator of "/", the
                    // path "A/B" matches header A here and then looks for B among A's children.
                    string subItemPath = path.Substring(divider + 1, path.Length - divider - 1);
                    TreeViewItemAdv subItem = GetNode(item, subItemPath);

                    if (subItem != null)
                    {
                        return subItem;
                    }
                }
            }

            return null;
        }

        public TreeViewItemAdv GetNodeFromPath(string path)
        {
            // Searches from the tree's root items and returns null when no node matches the whole
            // path.
            return GetNode(this, path);
        }

        private void RemoveDragItem()
        {
            // Because && binds tighter than ||, the removal runs either when both dragging lists
            // are populated or when anything at all is selected.
            if (m_draggingItmes != null && m_draggingItmesContiners != null &&
                m_draggingItmes.Count > 0 && m_draggingItmesContiners.Count > 0
               || SelectedItems.Count > 0
               )
            {
                ItemsControl itempatrenct = null;
                ArrayList indexofarray = new ArrayList();
                TreeObjectCollection dragtreeobject = new TreeObjectCollection();
                TreeViewItemAdvCollection draggedcontainer = new TreeViewItemAdvCollection();

                // In Extended virtualization, the selected items are removed straight from
                // ParentContainer's source list, and the per-item loop below has nothing to
                // process.
                if (IsVirtualizing && VirtualizationMode == Syncfusion.Windows.Tools.VirtualizationMode.Extended && ParentContainer != null)
                {
                    var list = ParentContainer.ItemsSource != null ? ParentContainer.ItemsSource as IList : ParentContainer.Items as IList;
                    if (list != null)
                    {
                        for (int i = 0; i < SelectedItems.Count; i++)
                        {
                            list.Remove(SelectedItems[i]);
                        }
                    }
                }
                else if (m_draggingItmes.Count > 0)
                {
                    // Collects each dragged container's original index and sorts them ascending.
                    for (int i = 0; i < m_draggingItmesContiners.Count; i++)
                    {
                        indexofarray.Add(m_draggingItmesContiners[i].m_ItemIndex);
                        indexofarray.Sort();
                    }

                    // Rebuilds the dragged items and containers in ascending original-index order.
                    // For example, containers at indexes 5 and 2 are processed as 2, then 5.
                    for (int i = 0; i < indexofarray.Count; i++)
                    {
                        for (int j = 0; j < m_draggingItmesContiners.Count; j++)
                        {
                            if ((Convert.ToInt32(indexofarray[i])).Equals(m_draggingItmesContiners[j].m_ItemIndex))
                            {
                                dragtreeobject.Add(m_draggingItmes[j]);
                                draggedcontainer.Add(m_draggingItmesContiners[j]);
                                break;                                
                            }
                        }
                    }
                }

                for (int i = 0; i < dragtreeobject.Count; i++)
                {
                    itempatrenct = draggedcontainer[i].ParentItemsControl;

                    // A container that no longer has a parent falls back to the parent recorded by
                    // UpdateDraggingItems for the same position.
                    if (itempatrenct == null && m_draggingParentItmes.Count > i)
                    {
                        itempatrenct = m_draggingParentItmes[i];
                    }
                    if (itempatrenct != null)
                    {
                        // For trees built from items, both the container and the item are removed
                        // from Items and the view is refreshed.
                        if (itempatrenct.ItemsSource == null)
                        {
                            if (itempatrenct.Items.Count > 0)
                            {
                                itempatrenct.Items.Remove(m_draggingItmesContiners[i]);
                                itempatrenct.Items.Remove(dragtreeobject[i]);
                                itempatrenct.Items.Refresh();
                            }
                            IterateItems(draggedcontainer[i], this);
                        }
                        else
                        {
                            IList sourceobjs = itempatrenct.ItemsSource != null ? itempatrenct.ItemsSource as IList : itempatrenct.Items as IList;
                            if (sourceobjs != null)
                            {
                                // This branch runs only with an ItemsSource, so droppedItemindex
                                // is the object's current position in that source list.
                                int droppedItemindex = itempatrenct.ItemsSource == null ? itempatrenct.ItemContainerGenerator.IndexFromContainer(draggedcontainer[i]) : sourceobjs.IndexOf(dragtreeobject[i]);
                                int dragItemindex = draggedcontainer[i].m_ItemIndex;
                                if (finalindex != -1)
                                {
                                    // finalindex below the original index means the drop landed
                                    // before the source, so earlier positions have shifted and the
                                    // original index needs an offset.
                                    if (finalindex < dragItemindex)
                                    {
                                        if (dragItemindex != -1)
                                        {
                                            if (i >= 1)
                                            {
                                                if (this.InternalDrop)
                                                {
                                                    // Subtracts i, the number of dragged items already
                                                    // handled. For example, with original indexes 2 and
                                                    // 5, the second removal is at 5 - 1 = 4.
                                                    sourceobjs.RemoveAt(dragItemindex - i);
                                                }
                                                else
                                                {
                                                    // For a drop from outside, the offset is added
                                                    // instead. For example, with 3 dragged items, i = 1
                                                    // and original index 4, the removal is at 4 + 2 = 6,
                                                    // if the list is long enough.
                                                    if (dragtreeobject.Count > (i + 1))
                                                    {
                                                        if (sourceobjs.Count > dragItemindex + (dragtreeobject.Count - i))
                                                        {
                                                            sourceobjs.RemoveAt(dragItemindex + (dragtreeobject.Count - i));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The last dragged item is removed one place after
                                                        // its original index, or at the original index when
                                                        // the list is too short for that.
                                                        if (sourceobjs.Count > dragItemindex + 1)
                                                        {
                                                            sourceobjs.RemoveAt(dragItemindex + 1);
                                                        }
                                                        else
                                                        {
                                                            if (sourceobjs.Count > dragItemindex)
                                                            {
                                                                sourceobjs.RemoveAt(dragItemindex);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (this.InternalDrop)
                                                {
                                                    sourceobjs.RemoveAt(dragItemindex);
                                                }
                                                else
                                                {
                                                    // Fixed-size source lists are left untouched.
                                                    if (sourceobjs.Count > dragItemindex + (dragtreeobject.Count - i) && !sourceobjs.IsFixedSize)
                                                    {
                                                        // The object is removed at its original index if the
                                                        // first dragged object still sits there, and further
                                                        // along by the count of dragged items otherwise.
                                                        if (sourceobjs.IndexOf(dragtreeobject[0]) == dragItemindex)
                                                        {
                                                            sourceobjs.RemoveAt(dragItemindex);
                                                        }
                                                        else
                                                        {
                                                            sourceobjs.RemoveAt(dragItemindex + (dragtreeobject.Count - i));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (sourceobjs.Count > dragItemindex && !sourceobjs.IsFixedSize)
                                                        {
                                                            sourceobjs.RemoveAt(dragItemindex);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // An original index of -1 is not usable, so the object
                                            // is removed at the position found by IndexOf.
                                            sourceobjs.RemoveAt(droppedItemindex);
                                        }
                                    }
                                    else
                                    {
                                        // When UpdateDraggingItems fell back to DragTreeItem's
                                        // parent, the object is removed where IndexOf found it,
                                        // and the flag is cleared so it applies to only one item.
                                        if (isDragSelectedItem)
                                        {
                                            sourceobjs.RemoveAt(droppedItemindex);
                                            isDragSelectedItem = false;
                                        }
                                        else if (dragItemindex >= i)
                                        {
                                            // "{DisconnectedItem}" is the header text WPF shows
                                            // for a container detached from its data. The item is
                                            // removed by position when the header matches the
                                            // entry there, and removed by value otherwise.
                                            if (draggedcontainer[i].Header.Equals(sourceobjs[dragItemindex - i]) || draggedcontainer[i].Header.ToString() == "{DisconnectedItem}")
                                            {
                                                sourceobjs.RemoveAt(dragItemindex - i);
                                            }
                                            else
                                            {
                                                sourceobjs.Remove(draggedcontainer[i].Header);
                                            }
                                        }
                                    }
                                    // Refreshes the view, hands the container to IterateItems and
                                    // records the moved object in droppedobjects.
                                    itempatrenct.Items.Refresh();
                                    IterateItems(draggedcontainer[i], this);
                                    droppedobjects.Add(draggedcontainer[i].m_treeviewitemactualobject);
                                    // Drops selection containers whose actual object equals the
                                    // moved one, and also any container that has no actual object.
                                    for (int j = 0; j < m_selectedContainers.Count; j++)
                                    {
                                        TreeViewItemAdv c = m_selectedContainers[j];
                                        if (c != null)
                                        {
                                            if (c.m_treeviewitemactualobject != null)
                                            {
                                                if (c.m_treeviewitemactualobject.Equals(m_draggingItmesContiners[i].m_treeviewitemactualobject))
                                                {
                                                    m_selectedContainers.Remove(c);
                                                }
                                            }
                                            else
                                            {
                                                m_selectedContainers.Remove(c);
                                            }
                                        }
                                    }
                                    // Applies the same rule to SelectedItems entries that are
                                    // containers. Entries that are plain data items are left in
                                    // place.
                                    for (int j = 0; j < SelectedItems.Count; j++)
                                    {
                                        TreeViewItemAdv selecteditem = SelectedItems[j] as TreeViewItemAdv;
                                        if (selecteditem != null)
                                        {
                                            if (selecteditem != null)
                                            {
                                                if (selecteditem.m_treeviewitemactualobject != null)
                                                {
                                                    if (selecteditem.m_treeviewitemactualobject.Equals(m_draggingItmesContiners[i].m_treeviewitemactualobject))
                                                    {
                                                        SelectedItems.Remove(selecteditem);
                                                    }
                                                }
                                                else
                                                {
                                                    SelectedItems.Remove(selecteditem);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Runs once after the loop, with the last parent handled, or null when no
                    // items were processed.
                    InternalPanelClearAllItems(itempatrenct);
                }


                // The selection is refreshed against ParentContainer unless drag and drop is
                // switched off through DragDropEffect.
                if (DragDropEffect != TreeViewItemAdvDragDropEffects.None)
                {
                        UpdateDragDropSelection(ParentContainer, SelectedItems, true);
                }
                SetIsDragingProperty(false);
                // All three dragging lists are emptied, so a later removal cannot act on the same
                // items again.
                m_draggingItmes.Clear();
                m_draggingParentItmes.Clear();
                m_draggingItmesContiners.Clear();
            }
        }

        private void UpdateDraggingItems()
        {
            // Clears the IsDraging mark on the previous dragged set before the lists are rebuilt.
            SetIsDragingProperty(false);
            m_draggingItmes.Clear();
            m_draggingItmesContiners.Clear();
            // SelectedItems and m_selectedContainers are paired by position, so this path only
            // runs when they have the same non-zero count.
            if (SelectedItems != null && SelectedItems.Count > 0 && m_selectedContainers != null && m_selectedContainers.Count > 0
                && SelectedItems.Count == m_selectedContainers.Count)
            {
                object item = null;
                TreeViewItemAdv container = null;
                bool isRequiredContainer = true;
                ItemsControl itempatrent = null;
                for (int j = 0; j < SelectedItems.Count; j++)
                {
                    item = SelectedItems[j];
                    container = m_selectedContainers[j];
                    isRequiredContainer = true;

                    // A container whose direct parent is also selected is left out, so selecting A
                    // and its child A1 drags only A, which carries A1 with it.
                    for (int i = 0; i < m_selectedContainers.Count; i++)
                    {
                        if (m_selectedContainers[i].ParentItemsControl != null && m_selectedContainers[i] == container.ParentItemsControl)
                        {
                            isRequiredContainer = false;
                            break;
                        }
                    }
                    if (isRequiredContainer)
                    {
                        m_draggingItmes.Add(item);
                        // A container showing the WPF disconnected placeholder gets its actual
                        // object back as its header before it is dragged.
                        if(container != null && container.Header != null && container.Header.ToString() == "{DisconnectedItem}")
                        {
                            container.Header = container.m_treeviewitemactualobject;                            
                        }
                        m_draggingItmesContiners.Add(container);

                        // For a container with no parent items control, a parent is borrowed once
                        // per call from the first selected container that has one.
                        if (container.ParentItemsControl == null)
                        {
                            if (itempatrent == null)
                            {
                                int n = 0;
                                foreach (TreeViewItemAdv i in m_selectedContainers)
                                {
                                    // n is incremented before the check, so it is the 1-based
                                    // position in m_selectedContainers, and the entry at n is only
                                    // replaced when the list already has more than n entries.
                                    n++;
                                    if (i.ParentItemsControl != null)
                                    {
                                        itempatrent = i.ParentItemsControl;
                                        if (m_draggingParentItmes.Count > n)
                                        {
                                            m_draggingParentItmes.RemoveAt(n);
                                            m_draggingParentItmes.Insert(n, itempatrent);
                                            break;
                                        }
                                    }
                                }
                                // With no recorded parents, DragTreeItem's parent is used and
                                // isDragSelectedItem is set, which RemoveDragItem reads and
                                // clears.
                                if (m_draggingParentItmes.Count == 0 && DragTreeItem != null)
                                {
                                    m_draggingParentItmes.Add(DragTreeItem.ParentItemsControl);
                                    isDragSelectedItem = true;
                                }
                            }

                        }
                        else if (container.ParentItemsControl is TreeViewItemAdv && !m_draggingParentItmes.Contains(container.ParentItemsControl as TreeViewItemAdv))
                        {
                            m_draggingParentItmes.Add(container.ParentItemsControl);
                        }
                    }
                }
            }
            else if (SelectedItem != null)
            {
                m_draggingItmes.Add(SelectedItem);
                m_draggingItmesContiners.Add(SelectedContainer);
                m_draggingParentItmes.Add(SelectedContainer.ParentItemsControl);
            } 
			// Marks every container in the new dragged set as dragging.
			SetIsDragingProperty(true);
        }

        private void SetIsDragingProperty(bool value)
        {
            // Does nothing when there are no dragging containers; otherwise writes the same value
            // to each one.
            if (DraggingItmesContiners != null && DraggingItmesContiners.Count > 0)
            {
                for (int i = 0; i < DraggingItmesContiners.Count; i++)
                {
                    DraggingItmesContiners[i].IsDraging = value;
                }
            }
        }

        private TreeViewItemAdvDragDropEffects ConvertFromDragDropEffects(DragDropEffects effects)
        {
            TreeViewItemAdvDragDropEffects dragdropeffect = TreeViewItemAdvDragDropEffects.None;
            // The result comes from the changeddragdropeffects field: Copy maps to Copy, Move maps
            // to Move, and every other value maps to None.
            if (changeddragdropeffects == TreeViewItemAdvDragDropEffects.Copy)
            {
                dragdropeffect = TreeViewItemAdvDragDropEffects.Copy;
            }
            else if (changeddragdropeffects == TreeViewItemAdvDragDropEffects.Move)
            {
                dragdropeffect = TreeViewItemAdvDragDropEffects.Move;
            }
            return dragdropeffect;
        }

        private DragDropEffects ConvertToDragDropEffects(TreeViewItemAdvDragDropEffects effects)
        {
            DragDropEffects dragDropEffects = DragDropEffects.None;
            // Copy maps to Copy and Move maps to Move, MoveOnly allows both Copy and Move, and
            // every other value, including CopyOnly, gives None.
            if (effects == TreeViewItemAdvDragDropEffects.Copy)
            {
                dragDropEffects = DragDropEffects.Copy;
            }
            else if (effects == TreeViewItemAdvDragDropEffects.Move)
            {
                dragDropEffects = System.Windows.DragDropEffects.Move;
            }
            else if (effects == TreeViewItemAdvDragDropEffects.MoveOnly)
            {
                dragDropEffects = System.Windows.DragDropEffects.Copy | System.Windows.DragDropEffects.Move;
            }
            else
            {
                dragDropEffects = System.Windows.DragDropEffects.None;
            }
            return dragDropEffects;
        }

        #endregion
    }
}
