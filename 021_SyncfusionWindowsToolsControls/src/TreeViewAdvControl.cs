/*
 * Supplies TreeViewAdv's container plumbing and drag and selection helpers. When ItemsSource
 * changes it clears the remembered expand and select lists and, if virtualizing, seeds LinearList.
 * Each prepared TreeViewItemAdv is measured to record a row height on its parent, then gets its
 * saved selection and expansion back, sizes columns when auto width is on, and can take over a
 * moved item. Static mouse and key handlers start drags and pick copy or move through shared
 * static fields. SelectAll expands now and selects on a 20 ms timer tick; a second 20 ms timer
 * line-scrolls during a drag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Syncfusion.Windows.Tools.Controls;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using System.Linq;
using Syncfusion.Dashboard.Controls;
using System.Collections;
namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the TreeView control.
    /// </summary>
    public partial class TreeViewAdv : ItemsControl, IItemsPanelRef, IItemContainer
    {
        #region override
        /// <summary>
        /// LinearList 

        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            // Expansion and selection remembered for the previous source no longer apply to the
            // new items, so the three state lists are emptied before the base class regenerates
            // containers.
            this.ExpandStateLinearList.Clear();
            this.AlreadyExpandedLinearList.Clear();
            this.SelectedStateLinearList.Clear();
            // The flag is raised before the base call and is not reset here, while LinearItems is
            // cleared only after the base call has run.
            this.m_itemschanged = true;
            base.OnItemsSourceChanged(oldValue, newValue);
            LinearItems.Clear();

            // isSourceChanged is raised only for a tree that is already loaded; a source assigned
            // before loading leaves it unchanged.
            if (this.IsLoaded)
            {
                this.isSourceChanged = true;
            }

            // With virtualization LinearList is keyed here by the TreeViewItemAdv itself: items
            // that already are containers go in directly, and plain data items go in through their
            // container. The value is the header's desired height, or 0 when there is no header
            // element yet.
            if (this.IsVirtualizing)
            {
                if (newValue != null)
                {
                    foreach (object val in newValue)
                    {
                        if (val is TreeViewItemAdv)
                        {
                            // An entry already present keeps its stored height and is not added a
                            // second time.
                            if (!this.LinearList.ContainsKey(val))
                            {
                                if ((val as TreeViewItemAdv).CompleteHeaderElement != null)
                                {                                    
                                    this.LinearList.Add(val, (val as TreeViewItemAdv).CompleteHeaderElement.DesiredSize.Height);
                                }
                                else
                                {
                                    this.LinearList.Add(val, 0);
                                }
                            }
                        }
                        else
                        {
                            // ContainerFromItem gives null for an item with no generated
                            // container, and such items are skipped, so only realized data items
                            // get an entry here.
                            TreeViewItemAdv container = this.ItemContainerGenerator.ContainerFromItem(val) as TreeViewItemAdv;
                            if (container != null && !this.LinearList.ContainsKey(container))
                            {
                                if (container.CompleteHeaderElement != null)
                                {                                    
                                    this.LinearList.Add(container, container.CompleteHeaderElement.DesiredSize.Height);
                                }
                                else
                                {
                                    this.LinearList.Add(container, 0);
                                }
                            }
                        }
                    }
                }
                // Entries for the old source are removed by the objects themselves, after the new
                // entries have been added.
                if (oldValue != null)
                {
                    foreach (object val in oldValue)
                    {
                        this.LinearList.Remove(val);
                    }
                }
                //To prevent Expanded in binded node again
                if (this.DataContext == null && ExpandedItemsIndexCollection != null)
                {
                    this.ExpandedItemsIndexCollection.Clear();
                }

            }
        }

        /// <summary>
        /// Determines if the specified item is (or is eligible to be) its own container.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns>True if the item is (or is eligible to be) its own container; otherwise, false.</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Only TreeViewItemAdv instances are used as they are; every other item, including
            // other UI elements, is wrapped in a container from GetContainerForItemOverride.
            return item is TreeViewItemAdv;
        }

        /// <summary>
        /// Returns the DependencyObject that is used to display the given item.
        /// </summary>
        /// <returns>Returns given child element of a generated panel that may contain an item.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Each call creates a fresh, empty container; the item is attached to it later in
            // PrepareContainerForItemOverride.
            return new TreeViewItemAdv();
        }

        /// <summary>
        /// Defines the item prop
        /// </summary>
        /// <param name="element">The element to prepare.</param>
        /// <param name="item">The corresponding item.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // The base call runs first so the container already carries its item before heights,
            // selection and templates are read from it.
            base.PrepareContainerForItemOverride(element, item);
            TreeViewItemAdv childTreeViewItem = element as TreeViewItemAdv;

            //To manage FakeItemTemplate and FakeItemTemplateSelector
            DataTemplateSelector localSelector = this.ReadLocalValue(TreeViewAdv.FakeItemTemplateSelectorProperty) as DataTemplateSelector;
            DataTemplate localTemplate = this.ReadLocalValue(TreeViewAdv.FakeItemTemplateProperty) as DataTemplate;
            if (localSelector != null && localSelector != DependencyProperty.UnsetValue && localTemplate != null && localTemplate != DependencyProperty.UnsetValue
                && !this.setinternally)
            {
                // to override internal selector behavior
                this.FakeItemTemplate = this.ItemTemplate;
            }
            else if (localSelector != null && localSelector != DependencyProperty.UnsetValue)
            {
                setinternally = true;
                this.FakeItemTemplate = this.FakeItemTemplateSelector.SelectTemplate(childTreeViewItem, this);
            }
            else if (localTemplate == null || localTemplate == DependencyProperty.UnsetValue)
            {
                // to override internal property behavior
                if (!setinternally)
                    this.FakeItemTemplate = this.ItemTemplate;
            }
            

            // This static flag on TreeViewAdvItemsPanel is shared by every tree instance and is
            // cleared each time any container is prepared.
            TreeViewAdvItemsPanel.m_scrollmovemanually = false;

            if (childTreeViewItem != null && childTreeViewItem.ParentTreeView != null)
            {
                // When an item already maps to an older container whose DataContext is no longer
                // in Items, the mapping is replaced by this new container and isLinearItemsChanged
                // records the change.
                if (item!=null &&  LinearItems.ContainsKey(item)) //if RegisterName exception comes...
                {
                    TreeViewItemAdv t = LinearItems[item];
                    if (t != null && t.DataContext != null && ItemsSource != null && !this.Items.Contains(t.DataContext))
                    {
                        LinearItems.Remove(item);
                        LinearItems.Add(item, childTreeViewItem);
                        isLinearItemsChanged = true;
                    }
                }
                // Root rows, with no ParentTreeViewItem, store their row height on the tree;
                // nested rows store it on their parent item. Under virtualization the container is
                // measured with infinite space first, so DesiredSize holds its natural height
                // before layout.
                if (childTreeViewItem.ParentTreeViewItem == null )
                {
                    if (this.IsVirtualizing)
                        childTreeViewItem.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    // If the ItemTemplate's root element has a vertical margin it is added, so a
                    // desired height of 20 with top 2 and bottom 3 gives 25; a template with no
                    // vertical margin leaves the stored height as it was. Without a template, the
                    // first height measured for a row lacking m_fakeItemsPanel is cached in
                    // treeitemheight and reused for later root rows. When nothing was measured,
                    // the header's ActualHeight is used.
                    if (childTreeViewItem.DesiredSize.Height != 0)
                    {
                        if (childTreeViewItem.ItemTemplate != null)
                        {
                            if ((childTreeViewItem.ItemTemplate.LoadContent() as FrameworkElement).Margin.Top != 0 || (childTreeViewItem.ItemTemplate.LoadContent() as FrameworkElement).Margin.Bottom != 0)
                                childTreeViewItem.ParentTreeView.m_treeviewitemadvHeight = childTreeViewItem.DesiredSize.Height + (childTreeViewItem.ItemTemplate.LoadContent() as FrameworkElement).Margin.Bottom + (childTreeViewItem.ItemTemplate.LoadContent() as FrameworkElement).Margin.Top;
                        }
                        else if (this.treeitemheight == 0 && childTreeViewItem.m_fakeItemsPanel == null)
                        {
                            this.treeitemheight = childTreeViewItem.DesiredSize.Height;
                            childTreeViewItem.ParentTreeView.m_treeviewitemadvHeight = treeitemheight;
                        }
                        else if (this.treeitemheight != 0)
                            childTreeViewItem.ParentTreeView.m_treeviewitemadvHeight = treeitemheight;
                        else childTreeViewItem.ParentTreeView.m_treeviewitemadvHeight = childTreeViewItem.DesiredSize.Height;
                    }
                    else if (childTreeViewItem.CompleteHeaderElement != null && childTreeViewItem.CompleteHeaderElement.ActualHeight != 0)
                    {
                        childTreeViewItem.ParentTreeView.m_treeviewitemadvHeight = childTreeViewItem.CompleteHeaderElement.ActualHeight;
                    }
                    // The virtualizing panel's c_scrollOffset becomes AutoScrollStartDistance for
                    // root rows, while nested rows use the parent item's row height instead.
                    if (childTreeViewItem.ParentTreeView.m_virtualizingpanel != null)
                        (childTreeViewItem.ParentTreeView.m_virtualizingpanel as TreeViewAdvVirtualizingPanel).c_scrollOffset = childTreeViewItem.ParentTreeView.AutoScrollStartDistance;
                    // m_ItemIndex is the Header's position in the parent's ItemsSource when that
                    // source is an IList; it is -1 when the Header is not in the list and stays
                    // unchanged when the source is not an IList.
                    IList linearlist = childTreeViewItem.ParentTreeView.ItemsSource as IList;
                    if (linearlist != null)
                        childTreeViewItem.m_ItemIndex = linearlist.IndexOf(childTreeViewItem.Header);
                }
                else 
                {
                    if (this.IsVirtualizing)
                        childTreeViewItem.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    // Same height rules as for root rows, except nothing is cached: without an
                    // ItemTemplate the row's own desired height is stored on the parent item every
                    // time.
                    if (childTreeViewItem.DesiredSize.Height != 0)
                    {
                        if (childTreeViewItem.ItemTemplate != null)
                        {
                            if ((childTreeViewItem.ItemTemplate.LoadContent() as FrameworkElement).Margin.Top != 0 || (childTreeViewItem.ItemTemplate.LoadContent() as FrameworkElement).Margin.Bottom != 0)
                                childTreeViewItem.ParentTreeViewItem.m_treeviewitemadvHeight = childTreeViewItem.DesiredSize.Height + (childTreeViewItem.ItemTemplate.LoadContent() as FrameworkElement).Margin.Bottom + (childTreeViewItem.ItemTemplate.LoadContent() as FrameworkElement).Margin.Top;
                        }
                        else
                        {
                            childTreeViewItem.ParentTreeViewItem.m_treeviewitemadvHeight = childTreeViewItem.DesiredSize.Height;
                        }
                    }
                    else if (childTreeViewItem.CompleteHeaderElement != null && childTreeViewItem.CompleteHeaderElement.ActualHeight != 0)
                    {
                        childTreeViewItem.ParentTreeViewItem.m_treeviewitemadvHeight = childTreeViewItem.CompleteHeaderElement.ActualHeight;
                    }
                    if (childTreeViewItem.ParentTreeViewItem.m_virtualizingpanel != null)
                        (childTreeViewItem.ParentTreeViewItem.m_virtualizingpanel as TreeViewAdvVirtualizingPanel).c_scrollOffset = childTreeViewItem.ParentTreeViewItem.m_treeviewitemadvHeight;
                    IList Itemslist = childTreeViewItem.ParentTreeViewItem.ItemsSource as IList;
                    if (Itemslist != null)
                        childTreeViewItem.m_ItemIndex = Itemslist.IndexOf(childTreeViewItem.Header);
                }
            }

            if (childTreeViewItem != null)
            {
                // Keeps the item this container was prepared for, so later code can get from the
                // container back to its item.
                childTreeViewItem.m_treeviewitemactualobject = item;
                // Because && binds tighter than ||, this reads as: the item is in SelectedItems,
                // or it is an IVirtualTree that reports IsSelected.
                if (this.SelectedItems != null && this.SelectedItems.Contains(item) || item is IVirtualTree && (item as IVirtualTree).IsSelected)
                {
                    // The container is looked up again through the generator. If the item has no
                    // registered container yet, this lookup is null, and the restore is skipped.
                    TreeViewItemAdv selectedcontainer = this.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItemAdv;
                    if (selectedcontainer != null && !selectedcontainer.IsSelected)
                    {

                        // These flags are raised only around setting IsSelected on the container
                        // and lowered right after, so they cover just the selection changes this
                        // restore triggers.
                        AllowChange = false;
                        if (selectedcontainer != null)
                        {
                            m_selectedInCollectionChanged = true;
                            UnSubscribeSelectionChangedEvent = true;
                            // SetSelectedItem gets the last entry of SelectedItems; with three
                            // selected items that is the one at index 2.
                            if (this.SelectedItems.Count > 0)
                            {
                                SetSelectedItem(SelectedItems[SelectedItems.Count - 1]);
                            }
                            this.m_selectedContainer = selectedcontainer;
                            if (SelectedTreeViewItems != null)
                                SelectedTreeViewItems.Add(selectedcontainer);

                            selectedcontainer.IsSelected = true;
                            UnSubscribeSelectionChangedEvent = false;
                            AllowChange = true;
                            m_selectedInCollectionChanged = false;
                        }
                    }
                }

                // Keyed by the data item when virtualizing and by the container otherwise, with a
                // height of 0; an existing key keeps its value.
                if (this.IsVirtualizing)
                {
                    if (!this.LinearList.ContainsKey(item))
                    {
                        this.LinearList.Add(item, 0);
                    }
                }
                else
                {
                    if (!LinearList.ContainsKey(childTreeViewItem))
                    {
                        LinearList.Add(childTreeViewItem, 0);
                    }
                }

                childTreeViewItem.MultiColumnEnable = this.MultiColumnEnable;
            }
            if (childTreeViewItem != null)
            {
                // With column auto width, internalindex is the nesting depth counted from 1 at the
                // root, so a grandchild of a root row gets 3.
                if (childTreeViewItem.ParentTreeView != null && childTreeViewItem.ParentTreeView.IsColumnHeaderAutoWidthEnabled)// isColumnHeaderAutoWidthEnabled
                {
                    if (childTreeViewItem.ParentTreeViewItem == null)
                        childTreeViewItem.internalindex = 1; //the items at 0 level index's will be multiplied 1 time only so it is initialized with 1.
                    else
                        childTreeViewItem.internalindex = childTreeViewItem.ParentTreeViewItem.internalindex + 1; //to apply reqired index for the item from its parent index.
                    double width = 0;
                    // The indent width is depth times GetWidthUnheader, which is passed true when
                    // any of the four image sources is set.
                    if (childTreeViewItem.LeftImageSource != null || childTreeViewItem.RightImageSource != null || childTreeViewItem.ExpandedImageSource != null || childTreeViewItem.CollapsedImageSource != null)
                        width = childTreeViewItem.internalindex * childTreeViewItem.GetWidthUnheader(true);
                    else
                        width = childTreeViewItem.internalindex * childTreeViewItem.GetWidthUnheader(false);
                    ///you can set witdth directly in multi column enable scenario..only if every object has equiavalnt properties..
                    ///Columns iteration needed if our items has different properties..
                    if (width != 0)
                    {
                        // Each column width becomes 5 units per character of the item's value plus
                        // the indent: the value "Report" on a depth 2 row whose GetWidthUnheader
                        // is 20 gives 6*5 + 40 = 70. Each prepared item sets the widths again, so
                        // the last prepared item decides them.
                        childTreeViewItem.internalwidth = width;
                        if (this.Columns != null)
                        {
                            for (int i = 0; i < this.Columns.Count; i++)
                            {
                                // Path.Path names a property looked up by reflection on the item's
                                // runtime type; when there is no such property or its value is
                                // null, that column keeps its width.
                                System.Reflection.PropertyInfo info = item.GetType().GetProperty((this.Columns[i].DisplayMemberBinding as Binding).Path.Path.ToString()); //PropertyName of object
                                if (info != null && info.GetValue(item, null) != null)
                                    this.Columns[i].Width = new GridLength(Convert.ToDouble(((info.GetValue(item, null)).ToString()).Length * 5 + width));//since our object has equivlnt properties..
                            }
                        }
                    }
                }
                // Saved expansion is replayed from ExpandStateLinearList when virtualizing and
                // from AlreadyExpandedLinearList otherwise. In Extended mode isAlreadyExpanded is
                // true only while IsExpanded is set, marking this expansion as a restore.
                if (ExpandStateLinearList.Contains(item) && this.IsVirtualizing)
                {
                    if (this.VirtualizationMode == VirtualizationMode.Extended)
                    {
                        isAlreadyExpanded = true;
                        childTreeViewItem.IsExpanded = true;
                        isAlreadyExpanded = false;
                    }
                    else
                    {
                        childTreeViewItem.IsExpanded = true;
                    }
                }
                if (AlreadyExpandedLinearList.Contains(item) && !this.IsVirtualizing)
                {
                    childTreeViewItem.IsExpanded = true;
                }
                // Saved selection is replayed only when virtualizing and only for items not in
                // droppedobjects or DraggingItmes. The tree's m_itemsselectedfromlinearlist stays
                // true after such a replay and is set false by the next container prepared without
                // one.
                if (SelectedStateLinearList.Contains(item) && this.IsVirtualizing && !this.droppedobjects.Contains(item) && !this.DraggingItmes.Contains(item))
                {
                    childTreeViewItem.ParentTreeView.m_itemsselectedfromlinearlist = true;
                    //prepare container selected one causes the SelectedItems Count get increased by one so internally avoided by following logic
                    isSelectedFromPrepareContainer = true;
                    if (this.SelectedItems.Contains(childTreeViewItem)) //satisfies if we uses selected memeber
                        this.UnSubscribeSelectionChangedEvent = true;
                    childTreeViewItem.IsSelected = true;
                    isSelectedFromPrepareContainer = false;
                    this.UnSubscribeSelectionChangedEvent = false;
                }
                else
                {
                    childTreeViewItem.ParentTreeView.m_itemsselectedfromlinearlist = false;
                }
            }
            if (childTreeViewItem != null)
            {
                // m_selectedContainers tracks the prepared containers that are selected. In
                // single-select mode a newly seen selected container goes through ChangeSelection
                // and becomes the only entry; in multi-select it is appended. A container prepared
                // unselected is removed from the list.
                if (childTreeViewItem.IsSelected)
                {
                    if (!this.m_selectedContainers.Contains(childTreeViewItem))
                    {
                        if (!this.AllowMultiSelect)
                        {
                            this.ChangeSelection(item, childTreeViewItem, childTreeViewItem.IsSelected, false);
                            m_selectedContainers.Clear();
                            m_selectedContainers.Add(childTreeViewItem);
                        }
                        else
                            m_selectedContainers.Add(childTreeViewItem);
                    }
                }
                else
                {
                    if (this.m_selectedContainers.Contains(childTreeViewItem))
                        m_selectedContainers.Remove(childTreeViewItem);
                }
            }

            // When the tree holds moved items, a new container whose Header matches a moved key
            // takes over: the old selected container is removed and released, the new one is
            // selected and brought into view, and the key is dropped. An unselected match is only
            // dropped from m_MovedItems.
            object source = null;
            bool IsSelected = false;
            if (childTreeViewItem.ParentTreeView != null && childTreeViewItem.ParentTreeView.IsInitialized && childTreeViewItem.ParentTreeView.m_MovedItems != null && childTreeViewItem.ParentTreeView.m_MovedItems.Count > 0
                 && this.AllowToMoveItems(ref source, ref IsSelected, childTreeViewItem))
            {
                if (source != null)
                {
                    if (childTreeViewItem.ParentTreeView.m_MovedItems[source] is TreeViewItemAdv)
                    {
                        childTreeViewItem.ParentTreeView.RemoveItemFromContainer(childTreeViewItem.ParentTreeView.m_MovedItems[source] as TreeViewItemAdv);
                        (childTreeViewItem.ParentTreeView.m_MovedItems[source] as TreeViewItemAdv).ReleaseMemoryForOldItem();
                    }
                    childTreeViewItem.IsSelected = true;
                    childTreeViewItem.ParentTreeView.BringIntoView(childTreeViewItem);
                    childTreeViewItem.ParentTreeView.m_MovedItems.Remove(source);
                }
            }
            else if (source != null && !IsSelected)
                childTreeViewItem.ParentTreeView.m_MovedItems.Remove(source);
        }

        /// <summary>
        /// To Keep the Selected indexes for Transfered items, after moving the items to different parent node
        /// </summary>
        /// <param name="source"></param>
        /// <param name="isSelected"></param>
        /// <param name="treeViewItem"></param>
        /// <returns></returns>
        internal bool AllowToMoveItems(ref object source, ref bool isSelected, TreeViewItemAdv treeViewItem)
        {
            // Stops at the first key equal to the Header whose value is a TreeViewItemAdv and
            // reports it through source; returns true and sets isSelected only when that old
            // container is selected. With no match both ref values stay as passed in.
            bool flag = false;
            foreach (var val in treeViewItem.ParentTreeView.m_MovedItems.Keys)
            {
                if (treeViewItem.Header.Equals(val) && treeViewItem.ParentTreeView.m_MovedItems[val] is TreeViewItemAdv)
                {
                    if ((treeViewItem.ParentTreeView.m_MovedItems[val] as TreeViewItemAdv).IsSelected)
                    {
                        isSelected = true;
                        flag = true;
                    }
                    source = val;
                    break;
                }
            }
            return flag;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Supplies the automation peer that UI Automation clients use for this tree.
            return new TreeViewAdvAutomationPeer(this);
        }
        #endregion
        #region Internal
        /// <summary>
        /// if drag start
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnMouseMoveHandler(object sender, MouseEventArgs e)
        {
            // A drag begins only for a loaded tree with AllowDragDrop and no drag running, while a
            // mouse button is down, the press started on a header and no item is being edited.
            TreeViewAdv tree = sender as TreeViewAdv;
            if (tree != null && tree.IsLoaded && tree.AllowDragDrop && m_bIsDragging == false)
            {
                if (e.LeftButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed)
                {
                    if (tree.m_clickOnHeader && !tree.IsDragInEditingState)//To prevent DragDrop in editing state
                    {
                        Point mousePoint = MouseUtils.GetMousePosition(null);

                        // The pointer must pass the system minimum drag distance on either axis
                        // from m_dragStart; with a minimum of 4, moving 5 right starts the drag
                        // while moving 3 right and 3 down does not.
                        double horizontal = Math.Abs(mousePoint.X - tree.m_dragStart.X);
                        double vertical = Math.Abs(mousePoint.Y - tree.m_dragStart.Y);
                        if (horizontal > SystemParameters.MinimumHorizontalDragDistance ||
                            vertical > SystemParameters.MinimumVerticalDragDistance)
                        {
                            // The pressed item is taken from the event Source, then by walking up
                            // from OriginalSource, then by the descendant-mode lookup.
                            TreeViewItemAdv pressedItem = e.Source as TreeViewItemAdv;
                            if (pressedItem == null)
                            {
                                pressedItem = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
                            }
                            pressedItem = pressedItem == null ? GetTreeViewItemFromChildrenInDescendantMode(e.OriginalSource as FrameworkElement) : pressedItem;

                            if (tree.m_bIsAvailableStartDrag && pressedItem != null)
                            {
                                // No drag starts while the tree's context menu is open.
                                if ((tree.ContextMenu != null && tree.ContextMenu.IsVisible == false) || tree.ContextMenu == null)
                                {
                                    if (pressedItem != null)
                                    {
                                        // If the pressed item belongs to another tree than the one
                                        // raising the event, that tree runs the drag; otherwise
                                        // this one does. ParentContainer gets the item's parent
                                        // container, null for a root row, and the auto-scroll
                                        // timer starts before DragStarted.
                                        TreeViewAdv treeview = GetTreeViewFromChildren(pressedItem);
                                        if (treeview != null && treeview != tree)
                                        {
                                            if (treeview.m_IsDraggedItemIsTreeViewItemAdv)
                                            {
                                                ParentContainer = pressedItem.ParentItemsControl as TreeViewItemAdv;
                                                treeview.DoAutoScroll();
                                                treeview.DragStarted();
                                            }
                                        }
                                        else if (tree.m_IsDraggedItemIsTreeViewItemAdv)
                                        {
                                            ParentContainer = pressedItem.ParentItemsControl as TreeViewItemAdv;
                                            tree.DoAutoScroll();
                                            tree.DragStarted();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If dragDropEffecte Set to Copy..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnKeyDownHandler(object sender, KeyEventArgs e)
        {
            // Ctrl sets Copy and Shift sets Move in the static dragdropeffects, which all trees
            // share; pressing one after the other leaves the later key's effect.
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                dragdropeffects = TreeViewItemAdvDragDropEffects.Copy;
            }
            else if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
            {
                dragdropeffects = TreeViewItemAdvDragDropEffects.Move;
            }
        }

        /// <summary>
        /// Reset Drag Drop Effects of None..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnKeyUpHandler(object sender, KeyEventArgs e)
        {
            // Releasing either modifier resets the effect to None, even while the other is still
            // held.
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl ||
                e.Key == Key.LeftShift || e.Key == Key.RightShift)
            {
                dragdropeffects = TreeViewItemAdvDragDropEffects.None;
            }
        }

        /// <summary>
        /// Expands all items and then selects them.
        /// </summary>
        public void SelectAll()
        {
            // Only generated containers are expanded here, and PassTree with false expands their
            // generated descendants; selection is left to handleVisualConnector_Tick, which runs
            // at least one 20 ms tick later, after the dispatcher has processed the expansions.
            foreach (object obj in this.Items)
            {
                TreeViewItemAdv item = this.ItemContainerGenerator.ContainerFromItem(obj) as TreeViewItemAdv;
                if (item != null)
                {
                    if (item.IsExpanded == false)
                    {
                        item.IsExpanded = true;
                    }

                    if (item.HasItems == true)
                    {
                        PassTree(item, false);
                    }

                }
            }

            // Starts the one-shot timer that does the selecting; if one is already pending it is
            // reused.
            HandleVisualConnector();
        }

        /// <summary>
        /// Selects or expands the child items of the given item recursively.
        /// </summary>
        /// <param name="tree"></param>
        private void PassTree(TreeViewItemAdv tree, bool select)
        {
            // Walks generated containers depth-first, setting IsSelected when select is true and
            // IsExpanded otherwise, never clearing either. A child with no container, such as one
            // under a collapsed or virtualized row, is skipped with its whole subtree.
            foreach (object obj in tree.Items)
            {
                TreeViewItemAdv item = tree.ItemContainerGenerator.ContainerFromItem(obj) as TreeViewItemAdv;

                if (item != null)
                {
                    if (select)
                    {
                        if (item.IsSelected == false)
                        {
                            item.IsSelected = true;
                        }
                    }
                    else
                    {
                        //To prevent selection while binding cleared
                        if (item.IsExpanded == false)
                            item.IsExpanded = true;
                    }

                    if (item.HasItems == true)
                    {
                        PassTree(item, select);
                    }
                }
            }
        }

        /// <summary>
        /// Parse tree view items and its child
        /// </summary>
        /// <param name="tree">TreeViewItemAdv to parse</param>
        /// <param name="parentTreeview"> parents treeadv</param>
        internal static void IterateItems(TreeViewItemAdv tree, TreeViewAdv parentTreeview)
        {
            // Removes every generated descendant container of tree from the parent tree's
            // LinearList, depth-first; tree itself stays in the list.
            foreach (object obj in tree.Items)
            {
                TreeViewItemAdv item = tree.ItemContainerGenerator.ContainerFromItem(obj) as TreeViewItemAdv;

                if (item != null)
                {
                    parentTreeview.LinearList.Remove(item);
                    if (item.HasItems == true)
                    {
                        IterateItems(item, parentTreeview);
                    }
                }
            }
        }

        /// <summary>
        /// Stops the visual connector timer.
        /// </summary>
        private void StopHandleVisualConnector()
        {
            // Unhooks, stops and nulls the timer so HandleVisualConnector can create a new one
            // later; with no timer it does nothing.
            if (handleVisualConnector != null)
            {
                handleVisualConnector.Tick -= new EventHandler(handleVisualConnector_Tick);
                handleVisualConnector.Stop();
                handleVisualConnector = null;
            }
        }

        /// <summary>
        /// handling visual connector
        /// </summary>
        private void HandleVisualConnector()
        {
            // Only one select pass is pending at a time: a second SelectAll before the tick finds
            // the timer running and creates none.
            if (handleVisualConnector == null)
            {
                handleVisualConnector = new System.Windows.Threading.DispatcherTimer();
                handleVisualConnector.Interval = new TimeSpan(0, 0, 0, 0, 20);
                handleVisualConnector.Tick += new EventHandler(handleVisualConnector_Tick);
                handleVisualConnector.Start();
            }
        }

        /// <summary>
        /// internal
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void handleVisualConnector_Tick(object sender, EventArgs e)
        {
            // Runs once: selects each generated root container and its generated descendants, then
            // stops its own timer.
            foreach (object obj in this.Items)
            {
                TreeViewItemAdv item = this.ItemContainerGenerator.ContainerFromItem(obj) as TreeViewItemAdv;

                if (item != null)
                {
                    if (item.IsSelected == false)
                    {
                        item.IsSelected = true;
                    }

                    if (item.HasItems == true)
                    {
                        PassTree(item, true);
                    }
                }
            }

            StopHandleVisualConnector();
        }

        //Global method to stop and dispose
        /// <summary>
        /// Stop AutoScroll
        /// </summary>
        private void StopAutoScroll()
        {
            // After this teardown the next DoAutoScroll call creates a fresh timer.
            if (autoScrollerTimer != null)
            {
                autoScrollerTimer.Tick -= new EventHandler(autoScrollerTimer_Tick);
                autoScrollerTimer.Stop();
                autoScrollerTimer = null;
            }
        }

        //Global method to call when want to scroll
        //Called from OnDragOver and when autoscrolltimer ticks
        /// <summary>
        /// Do AutoScroll
        /// </summary>
        private void DoAutoScroll()
        {
            //if Timer is null (i.e. DoAutoScroll is called from OnDragOver) initialize it
            if (autoScrollerTimer == null)
            {
                autoScrollerTimer = new System.Windows.Threading.DispatcherTimer();

                //Scroll rate can be customized by changing the Dispatchertimer property
                autoScrollerTimer.Interval = new TimeSpan(0, 0, 0, 0, 20);

                autoScrollerTimer.Tick += new EventHandler(autoScrollerTimer_Tick);
                autoScrollerTimer.Start();
            }
        }

        /// <summary>
        /// Auto scroll
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void autoScrollerTimer_Tick(object sender, EventArgs e)
        {
            // When neither coordinate is positive, the position counts as not recorded and nothing
            // scrolls.
            if (latestMousePossition.X > 0 || latestMousePossition.Y > 0)
                DoAutoScroll(latestMousePossition);
        }

        /// <summary>
        /// Auto scroll
        /// </summary>
        /// <param name="mousePoint">position</param>
        public void DoAutoScroll(Point mousePoint)
        {
            //internally giving offset value for top and bottom to avoid autoscrolling exceptionally
            //used to trigger Drag Over if cursor is very near header
            Rect rect = this.InternalRect;
            // Each call scrolls at most one line and only while dragging: up above
            // InternalRect.Top, down below its Bottom, and not at all inside it. With the 20 ms
            // timer that is up to about 50 lines a second while the cursor stays outside.
            if (mousePoint.Y < rect.Top)
            {
                if (m_bIsDragging && ScrollHost != null)
                {
                    ScrollHost.LineUp();
                }
            }
            else if (mousePoint.Y > rect.Bottom)
            {
                if (m_bIsDragging && ScrollHost != null)
                {
                    ScrollHost.LineDown();
                }
            }
        }
        #endregion

        /// <summary>
        /// drapped internally to know any drop happened outside..
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);//OnDrop gets invoked for each drop so the overridden code gets execued for more than one drop..all internal methods we already managed 
            // Only trees with AllowDragDrop handle the drop; in multi-column mode dragOverItem is
            // first set from the element under the cursor, before DragEnded runs.
            if (this.AllowDragDrop)
            {
                if (this.MultiColumnEnable)//to restrict Exception
                {
                    this.dragOverItem = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
                }
                this.DragEnded(e); //DragEnded gets invoked for each drop..so below methods interanlly gets execured for each drop..
                // drag_count records how many items took part: the SelectedItems count in Extended
                // virtualization, the DraggingItmes count otherwise.
                if (this.IsVirtualizing && this.VirtualizationMode == VirtualizationMode.Extended)
                {
                    this.drag_count = this.SelectedItems.Count;
                }
                else
                {
                    this.drag_count = this.DraggingItmes.Count;
                }
            }
        }
        /// <summary>
        /// to handle visual connector .. by panel update..
        /// </summary>
        /// <param name="e"></param>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
        {
            // WPF raises QueryContinueDrag repeatedly on the drag source during a drag, and each
            // time the tree refreshes its drag-over state and repositions the popup container.
            base.OnQueryContinueDrag(e);
            if (this.AllowDragDrop)
            {
                this.DragOverItemsUpdate();
                this.LayoutPopupContainer();
            }
        }
    }
}
