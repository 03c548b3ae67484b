/*
 * Finishes drag-and-drop operations on the tree, adjusts the drag effect while the pointer moves,
 * builds the drag visual, and provides focus and selection helpers. DragEnded reads the dragged
 * TreeObjectCollection from the data object and raises DragEndEvent with the target and drop
 * index. Unless a handler vetoes the drop, it then adds or inserts the dragged entries into the
 * hovered item, its parent, or a whole target TreeViewAdv. Several values are static and shared
 * across trees: OnDragOver writes dragdropeffects and the drag-over targets, DragEnded reads them
 * and then resets dropIndex and dragdropeffects. OnDragEnter sets drag_count, which DragEnded's
 * sibling-insert loop counts down once per insert.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using Syncfusion.Windows.Shared;
using System.Collections;
using System.Reflection;

namespace Syncfusion.Windows.Tools.Controls
{
    public partial class TreeViewAdv : ItemsControl, IItemsPanelRef, IItemContainer
    {
        /// <summary>
        /// Runs when a drag ends on this tree. Data that is not a TreeObjectCollection only raises
        /// DragEndEvent. Tree data also raises the event and, if the handler allows it, changes the
        /// target collections, writes the final effect back into e and updates the selection. The
        /// cleanup after both branches always runs, including on a cancelled drop, so the shared
        /// drag state is cleared on every exit.
        /// </summary>
        private void DragEnded(DragEventArgs e)
        {
            // Cleared before the data is read, so these resets happen whichever branch follows.
            startitem = null;
            this.m_ismouseSelection = false;
            
            // The popup is closed here and again during cleanup, so it is closed on every path.
            if(this.m_dragPopup != null)
            {
                this.m_dragPopup.IsOpen = false;
            }

            TreeObjectCollection draggingItems = null;

            // A failing GetData is swallowed and leaves draggingItems null, so a non-null e.Data
            // is then handled as external data: the event is raised, but no item is moved.
            if (e.Data != null && e.Data.GetDataPresent(typeof(TreeObjectCollection)))
            {
                try
                {
                    draggingItems = e.Data.GetData(typeof(TreeObjectCollection)) as TreeObjectCollection;
                }
                catch (Exception)
                {
                }
            }

            // In multi-column mode the static DragOverControl is overwritten with this tree's
            // dragOverItem before it is snapshotted below.
            if (MultiColumnEnable)
                DragOverControl = dragOverItem;

            // All later target checks use this snapshot. InternalDrop starts as true, and d stays
            // null unless the target is a whole TreeViewAdv.
            ItemsControl dragovercontroltemp = TreeViewAdv.DragOverControl;
            bool InternalDrop = true;
            TreeViewAdv d = null;
            // External-data branch. Only the event is raised, with the raw data wrapped and
            // DraggingItems left null, so handlers can tell this case from a tree-to-tree drag.
            if (draggingItems == null && e.Data != null)
            {
                // Raise TreeViewItemAdvEvent DragEnded
                DragTreeViewItemAdvEventArgs endedargs = new DragTreeViewItemAdvEventArgs(DragEndEvent);
                if (endedargs != null)
                {
                    endedargs.Data = new DataObject(e.Data);

                    // When the hovered item is not marked IsDragOver, the event reports its parent
                    // as the target with the item's own GetDropIndex. Otherwise it reports the
                    // hovered control itself with the shared static dropIndex.
                    if (dragovercontroltemp != null && dragovercontroltemp is TreeViewItemAdv
                        && !(dragovercontroltemp as TreeViewItemAdv).IsDragOver)
                    {
                        endedargs.TargetDropItem = (dragovercontroltemp as TreeViewItemAdv).ParentItemsControl;
                        endedargs.DropIndex = (dragovercontroltemp as TreeViewItemAdv).GetDropIndex();
                    }
                    else
                    {
                        endedargs.TargetDropItem = dragovercontroltemp;
                        endedargs.DropIndex = dropIndex;
                    }
                    endedargs.DraggingItems = null;
                    // The WPF effect is mapped to the control's own enum so that handlers see and
                    // can change TreeViewItemAdvDragDropEffects values.
                    TreeViewItemAdvDragDropEffects args_effects = ConvertFromDragDropEffects(e.Effects);
                    endedargs.Effects = args_effects;
                    endedargs.Source = TreeViewAdv.DragStartTreeView;
                    RaiseEvent(endedargs);
                }
            }
            else if (draggingItems != null)
            {
                // Raise TreeViewItemAdvEvent DragEnded
                DragTreeViewItemAdvEventArgs endedargs = new DragTreeViewItemAdvEventArgs(DragEndEvent);
                if (endedargs != null)
                {
                    // The tree data is re-wrapped in a fresh DataObject for the event, so handlers
                    // get the collection itself rather than the system data object.
                    endedargs.Data = new DataObject(draggingItems);

                    if (dragovercontroltemp != null && dragovercontroltemp is TreeViewItemAdv
                        && !(dragovercontroltemp as TreeViewItemAdv).IsDragOver)
                    {
                        endedargs.TargetDropItem = (dragovercontroltemp as TreeViewItemAdv).ParentItemsControl;
                        endedargs.DropIndex = (dragovercontroltemp as TreeViewItemAdv).GetDropIndex();
                    }
                    else
                    {
                        endedargs.TargetDropItem = dragovercontroltemp;
                        endedargs.DropIndex = dropIndex;
                    }
                    // The containers come from the tree where the drag started, so a drop into
                    // another tree still reports the source containers, and index 0 is used below
                    // for the parent checks.
                    endedargs.DraggingItems = TreeViewAdv.DragStartTreeView.m_draggingItmesContiners;
                    TreeViewItemAdvDragDropEffects args_effects = ConvertFromDragDropEffects(e.Effects);
                    endedargs.Effects = args_effects;
                    endedargs.Source = TreeViewAdv.DragStartTreeView;
                    RaiseEvent(endedargs);
                    // The handler's Cancel is copied back to the source tree, so the tree that
                    // started the drag can tell that the drop was vetoed.
                    TreeViewAdv.DragStartTreeView.dropcancelstatus = endedargs.Cancel;
                }

                // Collections change only when the handler neither set Cancel nor cleared
                // AllowDragDrop. The event has already been raised either way.
                if (endedargs != null && !endedargs.Cancel && endedargs.AllowDragDrop)
                {
                    // Two kinds of target change collections: a single TreeViewItemAdv here, or a
                    // whole TreeViewAdv in the else-if below. Any other target leaves the
                    // collections unchanged but still gets its effect written back.
                    if (dragovercontroltemp != null && dragovercontroltemp is TreeViewItemAdv)
                    {
                        temptargetItem = dragovercontroltemp as TreeViewItemAdv;
                        if (draggingItems != null && draggingItems.Count > 0)
                        {
                            bool isdragover = temptargetItem.IsDragOver;
                            ItemsControl item = temptargetItem.ParentItemsControl;
                            int drop_index = temptargetItem.GetDropIndex();

                            // This choice decides between nesting and placing beside the target.
                            // The drop is internal, and the dragged entries become children of
                            // temptargetItem, when the item has no parent control, is marked
                            // IsDragOver, or has no valid drop index (-1). Otherwise they are
                            // inserted into the parent at drop_index. For example, an item that is
                            // not IsDragOver, with a parent and GetDropIndex 2, sends the batch
                            // into the parent starting at index 2.
                            if(item == null || isdragover || drop_index == -1)
                            {
                                InternalDrop = true;
                            }
                            else
                            {
                                InternalDrop = false;
                            }

                            // The instance property gets the same value, while the local copy is
                            // what UpdateDragDropSelection receives at the end.
                            this.InternalDrop = InternalDrop;

                            for (int i = 0; i < draggingItems.Count; i++)
                            {
                                if (InternalDrop)
                                {
                                    // Child drop into a bound target: entries go into the target's
                                    // ItemsSource. A target without ItemsSource takes the else
                                    // branch and uses Items.
                                    if (temptargetItem != null && temptargetItem.ItemsSource != null)
                                    {
                                        IList ilist = temptargetItem.ItemsSource as IList;
                                        bool IsCollectionView = false;

                                        // An ItemsSource that is not an IList is read through
                                        // IListSource when it implements it. Otherwise ilist stays
                                        // null and nothing is added.
                                        if (ilist == null && temptargetItem.ItemsSource is System.ComponentModel.IListSource)
                                        {
                                            ilist = (temptargetItem.ItemsSource as System.ComponentModel.IListSource).GetList();

                                            if (ilist != null)
                                                IsCollectionView = true;
                                        }

                                        // The parent check looks only at the first dragged
                                        // container. If that container's ParentTreeViewItem
                                        // already is the target, nothing is added on this pass, so
                                        // the whole batch is judged by its first entry.
                                        if (ilist != null && (endedargs.DraggingItems[0].ParentTreeViewItem == null ||
                                            (endedargs.DraggingItems[0].ParentTreeViewItem != null && 
                                            !endedargs.DraggingItems[0].ParentTreeViewItem.Equals(temptargetItem))))
                                        {
                                            try
                                            {
                                                // A list obtained through IListSource receives data
                                                // rather than containers: a container's DataContext,
                                                // or its Header when DataContext is null. A plain
                                                // IList receives the dragged object as it is.
                                                if (IsCollectionView)
                                                {
                                                    if (draggingItems[i] is TreeViewItemAdv)
                                                    {
                                                        TreeViewItemAdv treeitem = (TreeViewItemAdv)draggingItems[i];
                                                        if (treeitem.DataContext != null)
                                                            ilist.Add(treeitem.DataContext);
                                                        else
                                                            ilist.Add(treeitem.Header);
                                                    }
                                                    else
                                                        ilist.Add(draggingItems[i]);
                                                }
                                                else
                                                {
                                                    ilist.Add(draggingItems[i]);
                                                }
                                            }
                                            catch
                                            {
                                                // When the add throws, a container is retried with
                                                // its Header, unless that Header equals the target's
                                                // Header. Move and Copy both add the Header, and any
                                                // other effect adds nothing. A second failure sets
                                                // Effects to None, which is later written into
                                                // e.Effects.
                                                TreeViewItemAdv treeviewitem = draggingItems[i] as TreeViewItemAdv;
                                                 if (treeviewitem != null)
                                                 {
                                                     try
                                                     {
                                                         if (!temptargetItem.Header.Equals(treeviewitem.Header))
                                                         {
                                                             if (endedargs.Effects == TreeViewItemAdvDragDropEffects.Move)
                                                                 ilist.Add(treeviewitem.Header);
                                                             else if (endedargs.Effects == TreeViewItemAdvDragDropEffects.Copy)
                                                                 ilist.Add(treeviewitem.Header);
                                                         }
                                                     }
                                                     catch
                                                     {
                                                         endedargs.Effects = TreeViewItemAdvDragDropEffects.None;
                                                     }
                                                 }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Unbound target: the same first-container parent check
                                        // applies before anything is added to Items.
                                        TreeViewItemAdv treeviewitem = draggingItems[i] as TreeViewItemAdv;
                                        if (endedargs.DraggingItems[0].ParentTreeViewItem == null ||
                                            (endedargs.DraggingItems[0].ParentTreeViewItem != null &&
                                            !endedargs.DraggingItems[0].ParentTreeViewItem.Equals(temptargetItem)))
                                        {
                                            try
                                            {
                                                // When the target has no ItemsSource, items go
                                                // straight into Items. A container that already has
                                                // a logical parent can throw here, and the retry
                                                // adds its Header instead.
                                                temptargetItem.Items.Add(draggingItems[i]);
                                            }
                                            catch
                                            {
                                                if (treeviewitem != null)
                                                {
                                                    try
                                                    {
                                                        temptargetItem.Items.Add(treeviewitem.Header);
                                                    }
                                                    catch
                                                    {
                                                        endedargs.Effects = TreeViewItemAdvDragDropEffects.None;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Sibling drop: entries are inserted into the parent control's
                                    // ItemsSource list, or into its Items when it is unbound, all
                                    // at the same drop_index.
                                    this.InternalDrop = false;

                                    // rev walks the batch from last to first. With three items, i
                                    // = 0, 1, 2 gives rev = 2, 1, 0. Inserting C, then B, then A
                                    // at index 2 pushes each earlier insert down, so the final
                                    // order is A, B, C at indexes 2 to 4, matching the dragged
                                    // order.
                                    int rev = draggingItems.Count - i - 1;

                                    if (item != null && item.ItemsSource != null)
                                    {
                                        // The parent's ItemsSource is read as an IList first and
                                        // then through IListSource. When neither yields a list,
                                        // nothing is inserted on this pass.
                                        IList ilist = item.ItemsSource as IList;
                                        if (ilist == null && item.ItemsSource is System.ComponentModel.IListSource)
                                        {
                                            ilist = (item.ItemsSource as System.ComponentModel.IListSource).GetList();
                                        }

                                        if (ilist != null)
                                        {
                                            TreeViewItemAdv treeviewitem = draggingItems[rev] as TreeViewItemAdv;
                                            
                                            int index_index;
                                            if (IsVirtualizing && this.VirtualizationMode == VirtualizationMode.Extended)
                                            {
                                                index_index = ilist.IndexOf(draggingItems[rev]);
                                            }
                                            else
                                            {
                                                index_index = ilist.IndexOf(treeviewitem.Header);
                                            }  
                                          
                                            if (drop_index < index_index)
                                                index_index++;
                                                                                       
                                            // finalindex keeps the index where this batch was
                                            // inserted.
                                            finalindex = drop_index;
                                            try
                                            {
                                                if (IsVirtualizing && this.VirtualizationMode == VirtualizationMode.Extended)
                                                {
                                                    // drag_count was set to the number of dragged items
                                                    // in OnDragEnter and counts down once per insert.
                                                    // In this mode each pass inserts the selected data
                                                    // item of the tree the drag started from, at rev;
                                                    // otherwise it takes the next item from the end of
                                                    // DraggingItmes, matching the reverse order above.
                                                    ilist.Insert(drop_index, TreeViewAdv.DragStartTreeView.SelectedItems[rev]);
                                                    drag_count--;
                                                }
                                                else
                                                    if (this.DraggingItmes.Count > 0)
                                                {
                                                    // With drag_count starting at DraggingItmes.Count,
                                                    // say 3, the passes read indexes 2, 1 and 0, so the
                                                    // source entry lines up with rev in the loop.
                                                    ilist.Insert(drop_index, this.DraggingItmes[drag_count - 1]);
                                                    drag_count--;
                                                }
                                            }
                                            catch
                                            {
                                                // The first failed insert is retried once with the
                                                // same arguments. A second failure is swallowed and
                                                // the effect is set to None.
                                                if (IsVirtualizing && this.VirtualizationMode == VirtualizationMode.Extended)
                                                {
                                                    try
                                                    {
                                                        ilist.Insert(drop_index, TreeViewAdv.DragStartTreeView.SelectedItems[rev]);
                                                        drag_count--;
                                                    }
                                                    catch
                                                    {
                                                        endedargs.Effects = TreeViewItemAdvDragDropEffects.None;
                                                    }
                                                }
                                                else if (this.DraggingItmes.Count > 0)
                                                {
                                                    try
                                                    {
                                                        ilist.Insert(drop_index, this.DraggingItmes[drag_count - 1]);
                                                        drag_count--;
                                                    }
                                                    catch
                                                    {
                                                        endedargs.Effects = TreeViewItemAdvDragDropEffects.None;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (item != null)
                                        item.Items.Insert(drop_index, draggingItems[rev]);
                                }
                            }

                            // After the loop, the parent's panel is cleared through
                            // InternalPanelClearAllItems in three cases: the effect is neither
                            // Move nor MoveOnly, the target is the first dragged container's
                            // parent, or the target's Header equals that container's Header.
                            // Nothing is cleared when item is null.
                            if (((endedargs.Effects != TreeViewItemAdvDragDropEffects.Move &&
                                endedargs.Effects != TreeViewItemAdvDragDropEffects.MoveOnly)) ||
                                temptargetItem.Equals(endedargs.DraggingItems[0].ParentTreeViewItem) ||
                                temptargetItem.Header.Equals(endedargs.DraggingItems[0].Header))
                            {
                                if (item != null)
                                {
                                    this.InternalPanelClearAllItems(item);
                                }
                            }
                        }
                        // The highlight and drag timer of the target are stopped whether or not
                        // anything was added.
                        temptargetItem.IsDragOver = false;
                        temptargetItem.StopDragTimer();
                    }

                    //Add items into the target TreeViewAdv
                    else if (TreeViewAdv.DragOverControl is TreeViewAdv)
                    {
                        IList ilist = null;
                        // Drop onto a whole tree: each entry is appended at the end of its
                        // ItemsSource, or of Items when the tree is unbound, so no drop index is
                        // used here.
                        d = (TreeViewAdv)TreeViewAdv.DragOverControl;
                        for (int i = 0; i < draggingItems.Count; i++)
                        {
                            if (d != null && d.ItemsSource != null)
                            {
                                ilist = d.ItemsSource as IList;
                                bool IsCollectionView = false;

                                if (ilist == null && d.ItemsSource is System.ComponentModel.IListSource)
                                {
                                    ilist = (d.ItemsSource as System.ComponentModel.IListSource).GetList();

                                    if (ilist != null)
                                        IsCollectionView = true;
                                }

                                if (ilist != null)
                                {
                                    // For a list obtained through IListSource, containers are
                                    // again converted to their DataContext or Header, as in the
                                    // child-drop branch above.
                                    TreeViewItemAdv treeviewitem = draggingItems[i] as TreeViewItemAdv;

                                    // treeviewitem comes from an "as" cast, so a dragged entry
                                    // that is not a container is looked up directly.
                                    int index_index = treeviewitem != null ? ilist.IndexOf(treeviewitem.Header) : ilist.IndexOf(draggingItems[i]);
                                    if (ilist.Count < index_index)
                                        index_index++;
                                    // On the first pass finalindex takes the list count before
                                    // anything is added, which is the index the first appended
                                    // entry lands at. A list of 5 gives finalindex 5.
                                    if (i == 0)
                                        finalindex = ilist.Count;
                                    try
                                    {
                                        if (IsCollectionView)
                                        {
                                            if (draggingItems[i] is TreeViewItemAdv)
                                            {
                                                TreeViewItemAdv treeitem = (TreeViewItemAdv)draggingItems[i];
                                                if (treeitem != null && treeitem.DataContext != null)
                                                    ilist.Add(treeitem.DataContext);
                                                else
                                                    ilist.Add(treeitem.Header);
                                            }
                                            else
                                                ilist.Add(draggingItems[i]);
                                        }
                                        else
                                        {
                                            ilist.Add(draggingItems[i]);
                                        }

                                    }
                                    catch
                                    {
                                        // A failed add is retried with the container's Header.
                                        // Entries that are not containers are not retried.
                                        if (treeviewitem != null)
                                            ilist.Add(treeviewitem.Header);
                                    }
                                }
                            }
                            else if (d != null)
                                d.Items.Add(draggingItems[i]);
                        }
                    }

                    if (endedargs != null)
                    {
                        // The handler's effect, including a None set after failed adds, is written
                        // back to e.Effects, so the drag source sees the final result.
                        e.Effects = TreeViewAdv.ConvertToDragDropEffects(endedargs.Effects);
                    }
                }
              
                // Selection target: the parent of the hovered item when that item is not
                // IsDragOver and has a parent, otherwise the hovered control itself. Both branches
                // below overwrite the value computed from d.
                ItemsControl dragOverControlTemp = d == null ? dragovercontroltemp : d as ItemsControl;
                if (dragovercontroltemp != null && dragovercontroltemp is TreeViewItemAdv
                        && !(dragovercontroltemp as TreeViewItemAdv).IsDragOver
                        && (dragovercontroltemp as TreeViewItemAdv).ParentItemsControl != null)
                {
                    dragOverControlTemp = (dragovercontroltemp as TreeViewItemAdv).ParentItemsControl;
                }
                else
                {
                    dragOverControlTemp = dragovercontroltemp;
                }

                // Selection follows the drop only when the effect is not None, the tree has no
                // ParentContainer, and the target is not a whole tree.
                if (this.DragDropEffect != TreeViewItemAdvDragDropEffects.None &&
                    ParentContainer == null && !(dragOverControlTemp is TreeViewAdv))
                {
                    UpdateDragDropSelection(dragOverControlTemp, draggingItems, InternalDrop);
                }
            } 

            // Cleanup shared by both branches: the hovered item's IsDragOver flag is cleared even
            // when the drop was cancelled.
            if (dragovercontroltemp != null && dragovercontroltemp is TreeViewItemAdv)
            {
                (dragovercontroltemp as TreeViewItemAdv).IsDragOver = false;
            }
            
            if (this.m_dragPopup != null)
                this.m_dragPopup.IsOpen = false;

            // Shared statics are reset after the drag data is released, so the next drag starts
            // with no drop index and no effect.
            ReleaseDragDropData(this);

            TreeViewAdv.dropIndex = -1;

            TreeViewAdv.dragdropeffects = TreeViewItemAdvDragDropEffects.None;

            this.StopAutoScroll();

            // The drop-position lines drawn on the last target item are hidden, and the reference
            // to that item is dropped.
            if(this != null && this.m_previoustargetitem != null)
            {
                if (this.m_previoustargetitem.m_topdragLine != null)
                    this.m_previoustargetitem.m_topdragLine.Visibility = Visibility.Collapsed;
                if (this.m_previoustargetitem.m_bottomdragLine != null)
                    this.m_previoustargetitem.m_bottomdragLine.Visibility = Visibility.Collapsed;
                this.m_previoustargetitem = null; 
            }
        }

        /// <summary>
        /// Chooses the effect shown while the pointer moves. Data from outside the tree first seeds
        /// the static dragdropeffects from e.Effects: Copy together with Move maps to Copy, and any
        /// other mixed value maps to Move. Then, when AllowDragDrop is set, it records the element
        /// and tree under the pointer and applies the modifier keys: Shift gives Move and Ctrl
        /// gives Copy. Shift is tested first, so holding both gives Move.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(TreeObjectCollection)))
            {
                if (e.Effects == DragDropEffects.Move)
                    TreeViewAdv.dragdropeffects = TreeViewItemAdvDragDropEffects.Move;
                else if (e.Effects == DragDropEffects.Copy)
                    TreeViewAdv.dragdropeffects = TreeViewItemAdvDragDropEffects.Copy;
                else if (e.Effects == DragDropEffects.None)
                    TreeViewAdv.dragdropeffects = TreeViewItemAdvDragDropEffects.None;
                else if (e.Effects.Equals(DragDropEffects.Copy | DragDropEffects.Move))
                    TreeViewAdv.dragdropeffects = TreeViewItemAdvDragDropEffects.Copy;
                else
                    TreeViewAdv.dragdropeffects = TreeViewItemAdvDragDropEffects.Move;
            }

            // The base handler runs after the seeding and before the tree's own decision, so the
            // effects set below replace whatever it chose.
            base.OnDragOver(e);

            if (this.AllowDragDrop == true)
            {
                DragOverElement = e.Source as FrameworkElement;
                if (e.Source is TreeViewAdv)
                {
                    DragOverTreeView = e.Source as TreeViewAdv;
                }
                else if (e.Source is TreeViewItemAdv)
                {
                    // When the event source is an item, the tree is taken from the item's
                    // ParentTreeView, so nested or multi-tree layouts still record the right tree.
                    DragOverTreeView = (e.Source as TreeViewItemAdv).ParentTreeView;
                }
                
                if (TreeViewAdv.dragdropeffects == TreeViewItemAdvDragDropEffects.Move)
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        e.Effects = DragDropEffects.Move;
                        this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.Move;
                        // m_dragshortcutkeysenabled records that a modifier key was used during
                        // this drag, which changes what happens once the keys are released.
                        this.m_dragshortcutkeysenabled = true;
                        e.Handled = true;
                    }
                    else if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        e.Effects = DragDropEffects.Copy;
                        this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.Copy;
                        this.m_dragshortcutkeysenabled = true;
                        e.Handled = true;
                    }
                    else if (this.m_dragshortcutkeysenabled && Keyboard.IsKeyUp(Key.LeftCtrl) &&
                        Keyboard.IsKeyUp(Key.RightCtrl) && Keyboard.IsKeyUp(Key.LeftShift) && Keyboard.IsKeyUp(Key.RightShift))
                    {
                        e.Effects = DragDropEffects.Move;
                        this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.Move;
                        e.Handled = true;
                    }
                    else if(!this.m_dragshortcutkeysenabled)
                    {
                        e.Effects = DragDropEffects.Move;
                        this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.Move;
                        e.Handled = true;
                    }
                }
                else if (TreeViewAdv.dragdropeffects == TreeViewItemAdvDragDropEffects.Copy)
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        e.Effects = DragDropEffects.Move;
                        this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.Move;
                        this.m_dragshortcutkeysenabled = true;
                        e.Handled = true;
                    }
                    else if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        e.Effects = DragDropEffects.Copy;
                        this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.Copy;
                        this.m_dragshortcutkeysenabled = true;
                        e.Handled = true;
                    }
                    else
                    {
                        if (this.m_dragshortcutkeysenabled)
                        {
                            // && binds tighter than ||, so this reads: LeftCtrl up, or RightCtrl
                            // up, or both Shift keys up. When it holds, Copy mode returns to Copy.
                            if (Keyboard.IsKeyUp(Key.LeftCtrl) || Keyboard.IsKeyUp(Key.RightCtrl) ||
                        Keyboard.IsKeyUp(Key.LeftShift) && Keyboard.IsKeyUp(Key.RightShift))
                            {
                                e.Effects = DragDropEffects.Copy;
                                this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.Copy;
                                e.Handled = true;
                            }
                        }
                        else if (!this.m_dragshortcutkeysenabled)
                        {
                            e.Effects = DragDropEffects.Copy;
                            this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.Copy;
                            e.Handled = true;
                        }
                    }
                }
                else if (TreeViewAdv.dragdropeffects == TreeViewItemAdvDragDropEffects.CopyOnly)
                {
                    e.Effects = DragDropEffects.Copy;
                    this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.Copy;
                    e.Handled = true;
                }
                else if (TreeViewAdv.dragdropeffects == TreeViewItemAdvDragDropEffects.MoveOnly)
                {
                    e.Effects = DragDropEffects.Move;
                    this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.Move;
                    e.Handled = true;
                }
               
                // DragOverItemsUpdate runs after the keyboard choice. The later checks override it
                // in order, and the IsPossipleDrop test comes last, so a blocked drop always ends
                // with None.
                DragOverItemsUpdate();

                // A None result also clears the drag-over control and element, so a drop then has
                // no target.
                if (this.changeddragdropeffects == TreeViewItemAdvDragDropEffects.None)
                {
                    e.Effects = DragDropEffects.None;
                    DragOverControl = null;
                    DragOverElement = null;
                }

                // A non-None argsdragdropeffetschanged replaces the keyboard choice with Copy or
                // Move.
                if (this.argsdragdropeffetschanged == TreeViewItemAdvDragDropEffects.Copy)
                {
                    e.Effects = DragDropEffects.Copy;
                    this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.Copy;
                }
                else if (this.argsdragdropeffetschanged == TreeViewItemAdvDragDropEffects.Move)
                {
                    e.Effects = DragDropEffects.Move;
                    this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.Move;
                }

                if (TreeViewAdv.IsPossipleDrop == false)
                {
                    e.Effects = DragDropEffects.None;
                    this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.None;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Sets drag_count before any drop. In Extended virtualization it is the count of this
        /// tree's SelectedItems, otherwise the count of DraggingItmes, and DragEnded's sibling
        /// inserts count it down. When drops are blocked, the effect becomes None, and a
        /// QueryContinueDrag handler is added if exactly the right mouse button is the key state.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            if (IsVirtualizing && this.VirtualizationMode == VirtualizationMode.Extended)
            {
                drag_count = this.SelectedItems.Count;
            }
            else
            {
                drag_count = this.DraggingItmes.Count;
            }

            if (TreeViewAdv.IsPossipleDrop == false)
            {
                e.Effects = DragDropEffects.None;
                this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.None;
                // The equality test matches only the right button with no other button or modifier
                // key held.
                if (e.KeyStates == DragDropKeyStates.RightMouseButton)
                {
                    DragDrop.AddQueryContinueDragHandler(this, new QueryContinueDragEventHandler(QueryContinueDragHandler));
                }
            }
        }

        /// <summary>
        /// Keeps the drag running while the right mouse button is the only key state. Every other
        /// state is left unhandled, so the default continue or cancel logic decides.
        /// </summary>
        private void QueryContinueDragHandler(object source, QueryContinueDragEventArgs e)
        {
            if (e.KeyStates == DragDropKeyStates.RightMouseButton)
            {
                e.Handled = true;
                e.Action = DragAction.Continue;
            }
        }

        #region  MultiColumn

        /// <summary>
        /// Returns the brush drawn under the pointer during a drag. Without multi-column mode, or
        /// when the text condition below fails, it paints the item's header element. In text mode
        /// it builds a string of column values and paints the shared dragvisualborder, whose width
        /// is reset to 0 at the start of each call. The result is null when item is null in the
        /// header paths.
        /// </summary>
        public VisualBrush GetItemBrush(TreeViewItemAdv item)
        {
            VisualBrush brush = null;
            this.dragvisualborder.Width = 0;

            if (this.MultiColumnEnable)
            {
                ArrayList visibleColumns = new ArrayList();
                // Only columns with IsColumnDragDataEnabled contribute values to the text version
                // of the visual.
                foreach (TreeViewColumn column in Columns)
                { 
                    if(column.IsColumnDragDataEnabled)
                      visibleColumns.Add(column);
                }
                // && binds tighter than ||, so a positive DragAdornerWidth selects the text
                // version even when no column is enabled. With every column enabled and a width of
                // 0, the header brush is used instead.
                if (visibleColumns.Count > 0 && !visibleColumns.Count.Equals(this.Columns.Count) || this.DragAdornerWidth > 0)
                {
                    string final_str = "    ";
                    foreach (object col in visibleColumns)
                    {
                        // The binding's path string is used as a property name and looked up by
                        // reflection. A dotted path finds no property and contributes nothing.
                        string col_str = ((Binding)((TreeViewColumn)col).DisplayMemberBinding).Path.Path.ToString();

                        object objvalue = item.m_treeviewitemactualobject;
                        if (objvalue != null)
                        {
                            PropertyInfo info = objvalue.GetType().GetProperty(col_str);
                            // Each value is appended after three spaces, starting from four
                            // leading spaces. One column with value Ann gives a text of 10
                            // characters.
                            if (info != null)
                                final_str = final_str + info.GetValue(objvalue, null) + "   ";
                        }
                    }                   
                    
                    if(item != null)
                    {
                        // The template part named Bd supplies the background, border, corner
                        // radius and minimum height, so the text visual matches the item's look.
                        Border itemTemplate = item.Template.FindName("Bd", item) as Border;

                        //Setting the border styles for this border
                        this.visualtext.TextTrimming = TextTrimming.CharacterEllipsis;
                        this.visualtext.Text = final_str.ToString();
                        this.visualtext.Background = itemTemplate.Background;
                        this.visualtext.Foreground = item.Foreground;
                        this.dragvisualborder.BorderBrush = itemTemplate.BorderBrush;
                        this.dragvisualborder.CornerRadius = itemTemplate.CornerRadius;
                        this.dragvisualborder.BorderThickness = itemTemplate.BorderThickness;
                        this.dragvisualborder.MinHeight = itemTemplate.MinHeight;
                        this.dragvisualborder.Height = item.CompleteHeaderElement.Height;
                        // The width is five units per character, so the 10-character example gives
                        // a width of 50. Stretch.None keeps the brush at that size.
                        this.dragvisualborder.Width = (this.visualtext.Text.Length * 5);
                        brush = new VisualBrush(this.dragvisualborder);
                        brush.Stretch = Stretch.None;
                    }
                }
                else
                {
                    if (item != null)
                    {
                        brush = new VisualBrush(item.CompleteHeaderElement);
                        brush.Stretch = Stretch.None;
                    } 
                }
            }
            else
            {
                if (item != null)
                {
                    if (item != null)
                    {
                        brush = new VisualBrush(item.CompleteHeaderElement);
                        brush.Stretch = Stretch.None;
                    }
                }
            }
            return brush;
        }

        #endregion

        /// <summary>
        /// Maps a focus change to a container. It looks up the container for the newly focused
        /// element's DataContext in the source item's generator and falls back to the source item
        /// when no container is found. It returns null when the source is not a TreeViewAdv item or
        /// the new focus is not a FrameworkElement.
        /// </summary>
        private TreeViewItemAdv FindNewFocusedElement(KeyboardFocusChangedEventArgs e)
        {
            TreeViewItemAdv newFocused = null;

            FrameworkElement focusedElement = e.NewFocus as FrameworkElement;
            TreeViewItemAdv focusSource = e.Source as TreeViewItemAdv;

            if (focusSource != null & focusedElement != null)
            {
                newFocused = focusSource.ItemContainerGenerator.ContainerFromItem(focusedElement.DataContext) as TreeViewItemAdv;
                if (newFocused == null)
                    newFocused = focusSource;
            }
            return newFocused;
        }

        /// <summary>
        /// Calls Select(true) on an unselected item and Select(false) on a selected one. A null
        /// argument does nothing.
        /// </summary>
        private void SelectItem(TreeViewItemAdv newFocused)
        {
            if (newFocused != null)
            {
                if (!newFocused.IsSelected)
                    newFocused.Select(true);
                else
                    newFocused.Select(false);
            }
        }

        /// <summary>
        /// Focuses and selects the first top-level entry. Items[0] requires at least one item.
        /// Items may hold containers or data items, so a data item goes through the container
        /// generator. A container that has not been generated, or a disabled one, leaves focus
        /// unchanged and returns false.
        /// </summary>
        private bool FocusFirstItem()
        {
            bool isFocused = false;
            object item = Items[0];
            TreeViewItemAdv firstItem = item is TreeViewItemAdv ? (TreeViewItemAdv)item : ItemContainerGenerator.ContainerFromItem(item) as TreeViewItemAdv;

            if (firstItem != null && firstItem.IsEnabled)
            {
                firstItem.Focus();
                // m_ismouseSelection is true only around Select, then reset, so the selection is
                // handled as a mouse selection for that call alone.
                this.m_ismouseSelection = true;
                firstItem.Select(true);
                SelectedContainer.Focus();
                this.m_ismouseSelection = false;
                // The result is read after SelectedContainer has taken focus, so it reports
                // whether the first item still holds focus.
                isFocused = firstItem.IsFocused;
            }
            return isFocused;
        }

        /// <summary>
        /// Focuses and selects the deepest visible last item. It starts from the last top-level
        /// entry and, while the current item is expanded and has children, steps to its last child.
        /// For example, a last root with three children, the third of them collapsed, stops at that
        /// third child. If a needed container has not been generated, the walk ends with null and
        /// nothing is focused.
        /// </summary>
        private bool FocusLastItem()
        {
            bool isFocused = false;
            object item = this.Items[this.Items.Count - 1];
            TreeViewItemAdv lastItem = item is TreeViewItemAdv ? (TreeViewItemAdv)item : ItemContainerGenerator.ContainerFromItem(item) as TreeViewItemAdv;
            TreeViewItemAdv previous;

            while (lastItem != null)
            {
                int count = lastItem.Items.Count;
                if (!lastItem.IsExpanded || count <= 0)
                    break;

                item = lastItem.Items[count - 1];
                // The lookup uses lastItem's generator, because the child containers belong to it.
                previous = item is TreeViewItemAdv ? (TreeViewItemAdv)item : lastItem.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItemAdv;
                lastItem = previous;
            }

            if (lastItem != null && lastItem.IsEnabled)
            {
                lastItem.Focus();
                this.m_ismouseSelection = true;
                lastItem.Select(true);
                SelectedContainer.Focus();
                this.m_ismouseSelection = false;
                isFocused = lastItem.IsFocused;
            }
            return isFocused;
        }

        /// <summary>
        /// Try to Removes the Last Adorner.
        /// </summary>
        private void TryRemoveLastItemAdorner()
        {
            // The loop runs from the last index back, preferring the generated container and
            // falling back to an entry that is itself a container. It stops at the first item
            // whose TryRemoveAdorner returns true.
            if (this.Items.Count > 0)
            {
                TreeViewItemAdv item = null;
                for (int i = this.Items.Count - 1; i >= 0; i--)
                {
                    item = ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv;
                    if (item == null)
                    {
                        item = this.Items[i] as TreeViewItemAdv;
                    }
                    if (item != null && item.TryRemoveAdorner(item.AdornerMarker))
                    {
                        break;
                    }
                }
            }
        }
    }
}
