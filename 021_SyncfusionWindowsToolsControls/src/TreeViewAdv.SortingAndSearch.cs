/*
 * Drives the drag-and-drop drop indicator, mouse and keyboard selection, sorting of tree levels,
 * and lookup of nodes by a separated path. During a drag, ShowFakeItem and HideFakeItem show or
 * hide markers on the item under the pointer: fake panel items, adorners, or on older Windows
 * versions a pair of top and bottom border lines. They share the static DragOverTreeView,
 * IsWindowsXP and m_dragbordervisibility, and the per-tree m_previoustargetitem. Sorting flows
 * from OnSortingChanged into SortTreeView, which calls SortingTreeView for the root and walks
 * child items through IterateItems; the direction is read from the tree's newvalue and oldvalue
 * fields. Searching splits a path into segments and matches one tree level per segment, expanding
 * each matched node so its child containers exist before the next level is searched.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools;

namespace Syncfusion.Windows.Tools.Controls {
    /// <summary>
    /// Represents a control that displays hierarchical data in a tree structure that has items that can expand and collapse.
    /// </summary>
    public partial class TreeViewAdv : ItemsControl, IItemsPanelRef, IItemContainer
    {
        /// <summary>
        /// Invalidate panel
        /// </summary>
        internal void InvalidatePanelRender(ItemsControl items)
        {
            // Skips the control and its whole subtree when it is null or not visible, so collapsed
            // branches are never walked.
            if (items != null && items.IsVisible)
            {
                var panelRef = items as IItemsPanelRef;
                if (panelRef != null && panelRef.ItemsPanel != null)
                {
                    // The control's own panel is invalidated before its children, so the walk is
                    // depth-first from the top down.
                    panelRef.ItemsPanel.InvalidateRender();

                    if (panelRef.ItemsPanel.Children.Count > 0)
                    {
                        TreeViewItemAdv htvi = null;

                        // The count comes from the panel's Children, but each entry is fetched
                        // with GetInternalItem; entries that are not TreeViewItemAdv are skipped.
                        for (int index = 0; index < panelRef.ItemsPanel.Children.Count; index++)
                        {
                            htvi = panelRef.ItemsPanel.GetInternalItem(index) as TreeViewItemAdv;

                            if (htvi != null)
                            {
                                // Recursion into each child item; the child's own IsVisible check
                                // at entry stops descent into hidden children.
                                this.InvalidatePanelRender(htvi);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Get TreeViewItemAdv instance
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>
        /// TreeViewItemAdv instance
        /// </returns>
        internal TreeViewItemAdv GetItem(int index)
        {
            // Stays null when the index is negative, so the container is never asked for index -1
            // or below.
            TreeViewItemAdv item = null;

            // Casting to the interface reaches the IItemContainer implementation, which does the
            // real lookup.
            IItemContainer container = (this as IItemContainer);
            if (container != null && index > -1)
            {
                item = container.GetItem(index);
            }

            return item;
        }


        /// <summary>
        /// Clear all items.
        /// </summary>
        /// <param name="items">The items.</param>
        private static void InternalPanelClearAllItems(ItemsControl items)
        {
            // The panel is cleared only when the control is visible and bound through ItemsSource;
            // controls filled directly through Items keep their panel items.
            if (items != null && items.IsVisible)
            {
                var panelRef = items as IItemsPanelRef;
                if (panelRef != null && panelRef.ItemsPanel != null && items.ItemsSource != null)
                {
                    panelRef.ItemsPanel.ClearAllItems();
                }
            }
        }

        /// <summary>
        /// Set properties to border
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        private static void SetProperties(object source, object target)
        {
            // Every source and target is cast to Border, so both arguments are expected to be
            // Borders. Each size property is copied only when the source value is not NaN. For
            // example, a styled source with Height unset (NaN) leaves the target's Height
            // unchanged, while Height 2 is copied.
            if (!double.IsNaN((source as Border).Height))
            {
                (target as Border).Height = (source as Border).Height;
            }

            if (!double.IsNaN((source as Border).Width))
            {
                (target as Border).Width = (source as Border).Width;
            }

            if (!double.IsNaN((source as Border).MaxHeight))
            {
                (target as Border).MaxHeight = (source as Border).MaxHeight;
            }

            if (!double.IsNaN((source as Border).MaxWidth))
            {
                (target as Border).MaxWidth = (source as Border).MaxWidth;
            }

            if (!double.IsNaN((source as Border).MinHeight))
            {
                (target as Border).MinHeight = (source as Border).MinHeight;
            }

            if (!double.IsNaN((source as Border).MinWidth))
            {
                (target as Border).MinWidth = (source as Border).MinWidth;
            }

            (target as Border).AllowDrop = (source as Border).AllowDrop;
            (target as Border).Background = (source as Border).Background;
            (target as Border).BorderBrush = (source as Border).BorderBrush;
            (target as Border).BorderThickness = (source as Border).BorderThickness;
            (target as Border).Clip = (source as Border).Clip;
            (target as Border).ClipToBounds = (source as Border).ClipToBounds;
            (target as Border).ContextMenu = (source as Border).ContextMenu;
            (target as Border).CornerRadius = (source as Border).CornerRadius;
            (target as Border).FlowDirection = (source as Border).FlowDirection;
            (target as Border).Focusable = (source as Border).Focusable;
            (target as Border).IsEnabled = (source as Border).IsEnabled;
            (target as Border).IsHitTestVisible = (source as Border).IsHitTestVisible;
            (target as Border).SnapsToDevicePixels = (source as Border).SnapsToDevicePixels;
            // Stored in a shared static field rather than on the target. ShowFakeItem reads it
            // next to decide whether the top and bottom lines are swapped. Any value other than
            // Collapsed, Hidden included, is recorded as Visible.
            m_dragbordervisibility = (source as Border).Visibility == Visibility.Collapsed ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Shows the fake item.
        /// </summary>
        /// <param name="items">The items.</param>
        private static void ShowFakeItem(ItemsControl items)
        {
            // Does nothing unless a tree is currently being dragged over (the static
            // DragOverTreeView). The argument may be the tree itself, for a drop after the last
            // item, or a single item.
            if (items != null && DragOverTreeView != null)
            {
                TreeViewItemAdv htvi = items as TreeViewItemAdv;

                // parent items control
                ItemsControl parentItems = htvi == null ? items : htvi.ParentItemsControl;

                // Used only by the older-Windows line-indicator branches below; the newer path
                // uses adorners or fake items instead.
                Border border;
                Border previousborder = null;


                // Set when the last item's bottom line has just been shown for a drop onto the
                // tree itself, so the later step that hides a visible bottom line leaves it alone.
                bool istopborderenabled = false;
                // Use proper operating system api for ;ower and higher version
                // Use customized dragging indicator item for XP
                // Microsoft Windows Version Information  
                OperatingSystem os = System.Environment.OSVersion;
                // IsWindowsXP becomes true only for Windows NT version 5 with a nonzero minor
                // number and false for 5.0. Any other platform or major version leaves the static
                // flag as it was. For example, 5.1 gives true, while 6.1 leaves the previous
                // value.
                PlatformID pid = os.Platform;
                switch (pid)
                {
                    case PlatformID.Win32NT:
                        switch (os.Version.Major)
                        {
                            case 5:

                                if (os.Version.Minor == 0)
                                {
                                    TreeViewAdv.IsWindowsXP = false;
                                }
                                else
                                {
                                    TreeViewAdv.IsWindowsXP = true;
                                }

                                break;
                        }

                        break;
                }

                // Check whether the items is tree view or tree view item
                // Handled top and bottom border for last level item.
                if (htvi == null)
                {
                    // When the target is the tree, the indicator is placed against its last
                    // top-level item.
                    htvi = items.ItemContainerGenerator.ContainerFromIndex(items.Items.Count - 1) as TreeViewItemAdv;

                    // With an ungenerated container, the last entry of Items is used directly,
                    // which works only when Items holds TreeViewItemAdv objects rather than data
                    // objects.
                    if (htvi == null && items.Items.Count > 0)
                    {
                        // Temp fix for the container null when treeview have only one or two
                        // item
                        htvi = items.Items[items.Items.Count - 1] as TreeViewItemAdv;
                    }

                    // On the older-Windows path a drop onto the tree shows the last item's bottom
                    // line and hides its top line, so the marker sits below the last row.
                    if (IsWindowsXP)
                    {
                        // find last item's type and show only end depth adorner
                        border = htvi.m_bottomdragLine;
                        {
                            if (border != null)
                            {
                                istopborderenabled = true;
                                border.Visibility = Visibility.Visible;

                                previousborder = htvi.m_topdragLine;

                                if (previousborder != null)
                                {
                                    previousborder.Visibility = Visibility.Hidden;
                                }
                            }
                        }
                    }
                }

                // In fake-indicator mode the parent's panel inserts placeholder items at the
                // target, above it when IsShowTopMarker is set and otherwise below it; no lines or
                // adorners are touched.
                if (DragOverTreeView.IsFakeDragIndicator)
                {
                    // Tree view item
                    if (parentItems != null)
                    {
                        var panelRef = parentItems as IItemsPanelRef;
                        if (panelRef != null && panelRef.ItemsPanel != null)
                        {
                            // A null target (an empty tree) always shows the bottom indicator.
                            bool isShowTopIndicator = htvi != null && htvi.IsShowTopMarker;
                            panelRef.ItemsPanel.ShowFakeItems(htvi, isShowTopIndicator);
                        }
                    }
                }
                else if (htvi != null)
                {
                    // Older-Windows path: a temporary Border receives the tree's
                    // DragIndicatorStyle, and its properties are then copied onto the target's top
                    // line through SetProperties.
                    if (IsWindowsXP)
                    {
                        // Without offset height, no need 
                        border = new Border();
                        // Becomes false when applying the style throws, and then the top line
                        // keeps its current look.
                        bool isPermit = true;

                        try
                        {
                            border.Style = htvi.ParentTreeView.DragIndicatorStyle;
                        }
                        catch (Exception)
                        {
                            isPermit = false;
                        }

                        // The top line is the line whose look is copied first; it is also the line
                        // shown when the bottom line is collapsed.
                        previousborder = htvi.m_topdragLine;

                        if (isPermit)
                        {
                            SetProperties(border, previousborder);
                        }

                        // Check whether the previous border is null or not. If the bottom item was last,
                        // there were no any topborder to hide. So checked topborder.Visibility. If the visibility
                        // is zero and both border is not null then proceed the show and hide border visiblity.
                        if (previousborder != null && TreeViewAdv.m_dragbordervisibility == Visibility.Visible && htvi.m_bottomdragLine != null)
                        {
                            // Styles the bottom line the same way; any exception is ignored and
                            // the rest of the swap still runs.
                            try
                            {
                                border.Style = htvi.ParentTreeView.DragIndicatorStyle;
                                SetProperties(border, htvi.m_bottomdragLine);
                            }
                            catch (Exception)
                            {
                            }

                            // If entered item is first item, no any top items were there to add.
                            // line will be added to bottom border. While coming down down, current bottom line should be
                            // hidden and the top line should be visible.
                            if (!istopborderenabled)
                            {
                                // Unless the last item's bottom line was just shown for a drop
                                // onto the tree, a visible bottom line is hidden, so only one line
                                // is shown per target.
                                if (htvi.m_bottomdragLine.Visibility.Equals(Visibility.Visible))
                                {
                                    htvi.m_bottomdragLine.Visibility = Visibility.Hidden;
                                }
                            }

                            // A collapsed bottom line means the top line carries the indicator, so
                            // the top line is made visible.
                            if (htvi.m_bottomdragLine.Visibility.Equals(Visibility.Collapsed))
                            {
                                previousborder.Visibility = Visibility.Visible;
                            }
                        }

                        // Check the previous tree view item's border visibility and set the current item's border visiblity. 
                        if (htvi.ParentTreeView != null)
                        {
                            // The tree remembers the last item that received lines. When the
                            // pointer moves to another item, both lines on the previous one are
                            // hidden before it is replaced, so at most one item keeps a visible
                            // indicator through this path.
                            if (htvi.ParentTreeView.m_previoustargetitem == null)
                            {
                                htvi.ParentTreeView.m_previoustargetitem = htvi;
                            }
                            else if (htvi.ParentTreeView.m_previoustargetitem != htvi)
                            {
                                if (htvi.ParentTreeView.m_previoustargetitem.m_topdragLine != null)
                                {
                                    htvi.ParentTreeView.m_previoustargetitem.m_topdragLine.Visibility = Visibility.Hidden;
                                }
                                if (htvi.ParentTreeView.m_previoustargetitem.m_bottomdragLine != null)
                                {
                                    htvi.ParentTreeView.m_previoustargetitem.m_bottomdragLine.Visibility = Visibility.Hidden;
                                }

                                htvi.ParentTreeView.m_previoustargetitem = htvi;
                            }
                        }
                    }
                    else
                    {
                        // Only if height and width properties set values orherwise empty 
                        // border will appear when applying style. Style applied at first time only once.
                        if (htvi.ParentTreeView != null && htvi.ParentTreeView.DragIndicatorStyle != null)
                        {
                            // Non-XP path uses the item's adorner marker. The style is applied
                            // whenever the tree has a DragIndicatorStyle, and exceptions raised
                            // while styling are ignored.
                            try
                            {
                                htvi.AdornerMarker.SetStyle(htvi.ParentTreeView.DragIndicatorStyle);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // OffsetY 0 puts the marker on the item's top edge; otherwise it sits on
                        // the bottom edge. For example, a 24-pixel-high item with IsShowTopMarker
                        // false gets OffsetY 24.
                        htvi.AdornerMarker.OffsetY = htvi.IsShowTopMarker ? 0 : htvi.ActualHeight;
                        htvi.TryAddAdorner(htvi.AdornerMarker);
                    }
                }

                // After any change the whole dragged-over tree is re-rendered from its root, so
                // fake items and lines show up at every level.
                DragOverTreeView.InvalidatePanelRender(DragOverTreeView);
            }
        }

        /// <summary>
        /// Hides the fake item.
        /// </summary>
        /// <param name="items">The items.</param>
        private static void HideFakeItem(ItemsControl items)
        {
            // hide marker when DragLeave
            if (items != null)
            {
                // Undoes ShowFakeItem: fake panel items are hidden in the parent's panel, and the
                // adorner is removed from the item. Lines set on the older-Windows path are not
                // reset here.
                TreeViewItemAdv htvi = items as TreeViewItemAdv;

                // parent items control
                ItemsControl parentItems = htvi == null ? items : htvi.ParentItemsControl;

                if (parentItems != null)
                {
                    var panelRef = parentItems as IItemsPanelRef;
                    if (panelRef != null && panelRef.ItemsPanel != null)
                    {
                        panelRef.ItemsPanel.HideFakeItems();
                    }
                }

                if (htvi != null)
                {
                    // A fake placeholder item keeps its adorner; only real items have it removed.
                    if (!htvi.IsFakeItem)
                    {
                        htvi.TryRemoveAdorner(htvi.AdornerMarker);
                    }
                }
                else
                {
                    // A drag leaving the tree itself removes the adorner added for a drop after
                    // the last item.
                    if (items is TreeViewAdv)
                    {
                        (items as TreeViewAdv).TryRemoveLastItemAdorner();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the select and focus.
        /// </summary>
        /// <param name="item">The item.</param>
        internal void SetSelectAndFocus(TreeViewItemAdv item)
        {
            // Chooses how a click changes the selection according to the modifier keys. Focus
            // moves to the item except in the Ctrl case when the item ends unselected, and in the
            // Shift case during mouse selection.
            if (item != null)
            {
                // Ctrl toggles selection; the Ctrl case is tested first, so Ctrl with Shift is
                // handled as Ctrl.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    // The toggle is skipped while _isMouseDownInActive is set, except during a
                    // double click.
                    if (!_isMouseDownInActive || _isdoubleclick == true)
                    {
                        // The selection is toggled through Select, and the item becomes the anchor
                        // for later range selection.
                        item.Select(!item.IsSelected);
                        lastSelectedItem = item;
                        // During a double click IsSelected is flipped a second time when the item
                        // differs from the one remembered from the last double click. The flag is
                        // then cleared and the item remembered.
                        if (_isdoubleclick)
                        {
                            if (olditem != item || olditem == null)
                                item.IsSelected = !item.IsSelected;
                            _isdoubleclick = false;
                            olditem = item;
                        }

                        // Focus follows the item only when the toggle left it selected.
                        if (item.IsSelected)
                        {
                            FocusManager.SetFocusedElement(this, item);
                        }
                    }
                }
                else
                {
                    // Shift selection applies only when AllowMultiSelect is on; without it, Shift
                    // clicks fall into the plain-click path below.
                    if (this.AllowMultiSelect && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        // During mouse selection focus is not moved here.
                        if (!m_ismouseSelection)
                        {
                            FocusManager.SetFocusedElement(this, item);
                        }

                        item.Select(true);
                        lastSelectedItem = item;
                    }
                    else
                    {
                        // Plain click: focus always moves to the item before the hit position is
                        // checked.
                        FocusManager.SetFocusedElement(this, item);

                        if (!item.IsSelected)
                        {
                            // Pointer position relative to the item's top-left corner.
                            Point pt = Mouse.GetPosition(item);
                            isSelectionbymouseclick = true;
                            // For a 100 by 24 item with an ItemTemplate, a point at (30, 10)
                            // selects because X is below 100 and Y is above 1. Without a template,
                            // (30, 23) fails this test because 23 is not below 22, and falls to
                            // the next branch.
                            if (pt.X < item.ActualWidth && ((item.ItemTemplate != null && pt.Y > 1) || (pt.Y < item.ActualHeight - 2)))
                            {
                                item.Select(true);
                                lastSelectedItem = item;
                            }
                            else if (item.ItemTemplate == null && pt.Y > 0 && pt.X < item.ActualWidth)
                            {
                                item.Select(true);
                                lastSelectedItem = item;
                            }

                            // Final catch-all: any X strictly inside the item's width selects an
                            // item that is still unselected.
                            if (pt.X > 0 && pt.X < item.ActualWidth && (!item.IsSelected))
                            {
                                item.Select(true);
                                lastSelectedItem = item;
                            }
                        }
                        else if (((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control) && ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift))
                        {
                            // Reached when the clicked item is already selected and neither Ctrl
                            // nor Shift is down; Select(true) is called again only when more than
                            // one item is selected.
                            isSelectionbymouseclick = true;
                            if (SelectedItems.Count > 1 && !item.IsSelected)
                            {
                                item.Select(true);
                                lastSelectedItem = item;
                            }
                            else if (SelectedItems.Count > 1 && !_isMouseDownInActive)
                            {
                                item.Select(true);
                                lastSelectedItem = item;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the ScrollViewer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void ScrollViewer_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only End and Home are acted on; every other key falls through without changing
            // anything here.
            switch (e.Key)
            {
                case Key.End:
                    this.ScrollToEndHandle(e);
                    break;
                case Key.Home:
                    this.ScrollToHomeHandle(e);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Applies the sorting to the tree view or tree view item.
        /// </summary>
        /// <param name="d">The tree view or tree view item.</param>
        /// <param name="newValue">The new sort direction.</param>
        /// <param name="OldValue">The old sort direction.</param>
        internal void SortingTreeView(DependencyObject d, SortDirection newValue, SortDirection OldValue)
        {
#pragma warning disable
            // The flag stays set for the whole sort so other code can tell that a sort is running;
            // it is cleared again at the end.
            IsSortingTaskInProgress = true;
            // As ItemControl/treview item is base contol when sorting applied the objects are displayed Sortingobject.ToString(), so correctly type checked and casting done.
            ItemsControl itecontrol = d as ItemsControl;
            // Only a TreeViewAdv or a TreeViewItemAdv is sorted; any other object leaves its items
            // as they are.
            if (itecontrol != null)
            {
                // Handled tree view and tree view item.
                if (itecontrol is TreeViewAdv || itecontrol is TreeViewItemAdv)
                {
                    // Apply sorting to TreeViewAdv or TreeViewItemAdv
                    SortDirection sortDirection = newValue;
                    // None adds no description. Callers such as SortTreeView clear the
                    // descriptions first, so None leaves the level unsorted.
                    if (sortDirection != SortDirection.None)
                    {
                        // Any value other than Ascending, once None is excluded, maps to
                        // Descending.
                        ListSortDirection direction = (SortDirection.Ascending == sortDirection) ?
                                ListSortDirection.Ascending : ListSortDirection.Descending;
                        // The property name to sort by is the control's SortingField attached
                        // value.
                        string sortField = TreeViewAdv.GetSortingField(itecontrol);
                        //wrapping up in if to avoid repeated additions of sortDescription which will lead to deadlock issue while scrolling
                        if (!itecontrol.Items.SortDescriptions.Contains(new SortDescription(sortField, direction)))
                        {
                            // Existing descriptions are removed before the new one is added, so
                            // each level has at most one sort description. The Contains check
                            // above skips all of this when the same field and direction are
                            // already applied.
                            itecontrol.Items.SortDescriptions.Clear();
                            try
                            {
                                ItemsControl items = null;
                                // The before-sort event is raised on the owning tree. For an item
                                // without a ParentTreeView no event is raised, Cancel stays false
                                // and the sort goes ahead.
                                SortModeChangeEventArgs arg = new SortModeChangeEventArgs(TreeViewAdv.BeforeItemSortEvent, itecontrol, OldValue, newValue);
                                if (itecontrol is TreeViewItemAdv)
                                {
                                    if ((itecontrol as TreeViewItemAdv).ParentTreeView != null)
                                    {
                                        items = (itecontrol as TreeViewItemAdv).ParentTreeView;
                                    }

                                    if (items != null)
                                    {
                                        (items as TreeViewAdv).OnBeforeItemSort(arg);
                                    }
                                }
                                else
                                {
                                    (d as TreeViewAdv).OnBeforeItemSort(arg);
                                }

                                // A cancelled before-sort event, or a level with no items, leaves
                                // the descriptions empty.
                                if (!arg.Cancel && itecontrol.Items.Count > 0)
                                {
                                    itecontrol.Items.SortDescriptions.Add(new SortDescription(sortField, direction));
                                }

                                // The after-sort event is raised even when the sort was cancelled
                                // or skipped.
                                SortModeChangeEventArgs args = new SortModeChangeEventArgs(TreeViewAdv.AfterItemSortEvent, itecontrol, OldValue, newValue);
                                if (itecontrol is TreeViewItemAdv)
                                {
                                    if ((itecontrol as TreeViewItemAdv).ParentTreeView != null)
                                    {
                                        items = (itecontrol as TreeViewItemAdv).ParentTreeView;
                                    }

                                    if (items != null)
                                    {
                                        (items as TreeViewAdv).OnAfterItemSort(args);
                                    }
                                }
                                else
                                {
                                    (d as TreeViewAdv).OnAfterItemSort(args);
                                }

                                // Cancelling the after-sort event removes the sort that was just
                                // applied.
                                if (args.Cancel)
                                {
                                    itecontrol.Items.SortDescriptions.Clear();
                                }
                            }
                            catch (InvalidOperationException)
                            {
                                // Myu bad, don't want to crack
                            }
                        }
                        // With recycling virtualization the vertical offset is set from the root
                        // tree's item count. For example, 5 top-level items give an offset of 4 ×
                        // 20 = 80, and 0 or 1 item gives 20. The offset is applied through this
                        // tree's m_scrollinfo even when a child item was sorted.
                        TreeViewAdv tree = TreeViewAdv.GetTreeViewFromChildren(itecontrol);
                        if (tree != null && this.m_scrollinfo != null && tree.Items != null && tree.IsInitialized && tree.IsVirtualizing && tree.VirtualizationMode == VirtualizationMode.Recycling)
                        {
                            int count = 0;
                            if (tree.Items.Count > 1)
                            {
                                count = tree.Items.Count - 1;
                            }
                            else
                            {
                                count = 1;
                            }
                            this.m_scrollinfo.SetVerticalOffset((count) * 20);
                        }
                    }
                }
            }
            // Cleared only after the scroll adjustment, so the flag covers the whole operation.
            IsSortingTaskInProgress = false;
        }

        /// <summary>
        /// Called when [sorting changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnSortingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Handled tree view
            TreeViewAdv tree = d as TreeViewAdv;
            // For a tree, the new and old directions are stored on fields that SortTreeView reads
            // and then passes to every level it sorts. The counter is increased after the sort.
            if (tree != null)
            {
                tree.newvalue = (SortDirection)e.NewValue;
                tree.oldvalue = (SortDirection)e.OldValue;
                tree.SortTreeView();
                tree.SortingChangedCount++;
            }
            else
            {
                // Handled tree view item
                TreeViewItemAdv item = d as TreeViewItemAdv;
                if (item != null)
                {
                    // For an item, the value is only copied to its Sorting property; no sort is
                    // started here.
                    item.Sorting = ((SortDirection)e.NewValue);
                }
            }
        }
#pragma warning restore
        /// <summary>
        /// Called when [sorting changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnEnabledRecursiveSortingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Searches the item by its header path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="pathseperator">The pathseperator.</param>
        /// <param name="IsSelected">if set to <c>true</c> the found item is selected.</param>
        /// <returns>TreeViewItemAdv</returns>
        internal TreeViewItemAdv SearchItemByHeaderPath(string path, char pathseperator, bool IsSelected)
        {
            // Header search: the path is split on the separator, and each segment must equal the
            // Header of one item per level. For example, "A/B/C" with '/' matches the top-level
            // header "A", then "B" under it, then "C".
            string[] hierarchylist = path.Split(pathseperator);
            int elementindex = 0;
            if (this != null)
            {
                foreach (var item in this.Items)
                {
                    // When no generated container exists, the item itself is used, which only
                    // works when Items holds TreeViewItemAdv objects.
                    TreeViewItemAdv tvi = (TreeViewItemAdv)ItemContainerGenerator.ContainerFromItem(item);
                    if (tvi == null)
                    {
                        tvi = item as TreeViewItemAdv;
                    }

                    // Header.Equals compares the header object with the string segment, so a
                    // non-string header never matches. A null Header would throw here.
                    if (tvi != null && elementindex < hierarchylist.Length && tvi.Header.Equals(hierarchylist[elementindex]))
                    {
                        // A matching item without children is returned at once, even when segments
                        // remain; "A/B" returns A when A has no children.
                        if (!tvi.HasItems)
                        {
                            if (IsSelected)
                            {
                                tvi.IsSelected = true;
                            }

                            return tvi;
                        }
                        else
                        {
                            // The last segment is matched, so the item is returned and selected
                            // when asked.
                            if (elementindex == hierarchylist.Length - 1)
                            {
                                if (IsSelected)
                                {
                                    tvi.IsSelected = true;
                                }

                                return tvi;
                            }
                            else
                            {
                                // Expanding and then calling UpdateLayout makes the child
                                // containers exist before the next level looks them up.
                                if (!tvi.IsExpanded)
                                {
                                    tvi.IsExpanded = true;
                                    tvi.UpdateLayout();
                                }

                                // When expansion did not take effect, the loop moves on to the
                                // next sibling.
                                if (tvi.IsExpanded)
                                {
                                    elementindex++;
                                    // The deeper result is returned directly, so a null from below
                                    // ends the search without trying later siblings with the same
                                    // header.
                                    return this.IterateHeaderPath(tvi, elementindex, hierarchylist, IsSelected);
                                }
                            }
                        }
                    }
                }
            }
            // Null when no top-level item matches the first segment or the path cannot be
            // followed.
            return null;
        }

        /// <summary>
        /// Iterates the child items by header path.
        /// </summary>
        /// <param name="tree">The tree view item.</param>
        /// <param name="elementindex">The index in the path.</param>
        /// <param name="hierarchylist">The path elements.</param>
        /// <param name="IsSelected">if set to <c>true</c> the found item is selected.</param>
        /// <returns>TreeViewItemAdv</returns>
        private TreeViewItemAdv IterateHeaderPath(TreeViewItemAdv tree, int elementindex, string[] hierarchylist, bool IsSelected)
        {
            // One level of the header search below an expanded item, with the same rules and
            // fallbacks as the top level; the segment index has already been advanced by the
            // caller.
            if (tree != null)
            {
                foreach (var item in tree.Items)
                {
                    TreeViewItemAdv tvi = (TreeViewItemAdv)tree.ItemContainerGenerator.ContainerFromItem(item);
                    if (tvi == null)
                    {
                        tvi = item as TreeViewItemAdv;
                    }

                    if (tvi != null && elementindex < hierarchylist.Length && tvi.Header.Equals(hierarchylist[elementindex]))
                    {
                        if (!tvi.HasItems)
                        {
                            if (IsSelected)
                            {
                                tvi.IsSelected = true;
                            }

                            return tvi;
                        }
                        else
                        {
                            if (elementindex == hierarchylist.Length - 1)
                            {
                                if (IsSelected)
                                {
                                    tvi.IsSelected = true;
                                }

                                return tvi;
                            }
                            else
                            {
                                if (!tvi.IsExpanded)
                                {
                                    tvi.IsExpanded = true;
                                    tvi.UpdateLayout();
                                }

                                if (tvi.IsExpanded)
                                {
                                    elementindex++;
                                    return this.IterateHeaderPath(tvi, elementindex, hierarchylist, IsSelected);
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Iterates the child items by property value path.
        /// </summary>
        /// <param name="tree">The tree view item.</param>
        /// <param name="elementindex">The index in the path.</param>
        /// <param name="hierarchylist">The path elements.</param>
        /// <param name="propertyname">The propertyname.</param>
        /// <param name="IsSelected">if set to <c>true</c> the found item is selected.</param>
        /// <returns>TreeViewItemAdv</returns>
        private TreeViewItemAdv IterateObjectPath(TreeViewItemAdv tree, int elementindex, string[] hierarchylist, string propertyname, bool IsSelected)
        {
            // One level of the property-value search: the named property is read by reflection
            // from each data item, and its ToString result is compared with the current segment.
            if (tree != null)
            {
                foreach (var item in tree.Items)
                {
                    // The property is looked up on each item's own type, so items of mixed types
                    // are allowed; items without that property are skipped.
                    PropertyInfo pt = item.GetType().GetProperty(propertyname);
                    if (pt != null && pt.GetValue(item, null) != null && pt.GetValue(item, null).ToString().Equals(hierarchylist[elementindex]))
                    {
                        // Unlike the header search there is no fallback, so an ungenerated
                        // container causes the match to be skipped.
                        TreeViewItemAdv tvi = (TreeViewItemAdv)tree.ItemContainerGenerator.ContainerFromItem(item);

                        if (tvi != null && elementindex < hierarchylist.Length)
                        {
                            if (!tvi.HasItems)
                            {
                                if (IsSelected)
                                {
                                    tvi.IsSelected = true;
                                }

                                return tvi;
                            }
                            else
                            {
                                if (elementindex == hierarchylist.Length - 1)
                                {
                                    if (IsSelected)
                                    {
                                        tvi.IsSelected = true;
                                    }

                                    return tvi;
                                }
                                else
                                {
                                    if (!tvi.IsExpanded)
                                    {
                                        tvi.IsExpanded = true;
                                        tvi.UpdateLayout();
                                    }

                                    if (tvi.IsExpanded)
                                    {
                                        elementindex++;
                                        // Descends with the next segment; as in the header search,
                                        // a null from below ends the search.
                                        return this.IterateObjectPath(tvi, elementindex, hierarchylist, propertyname, IsSelected);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the item.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="pathseperator">The pathseperator.</param>
        /// <param name="propertyname">The propertyname.</param>
        /// <param name="IsSelected">if set to <c>true</c> [is selected].</param>
        /// <returns>TreeViewItemAdv</returns>
        public TreeViewItemAdv SearchItemByPath(string path, char pathseperator, string propertyname, bool IsSelected)
        {
            // Property-value search: each segment is compared with the named property of the data
            // items, and the found item is selected when IsSelected is true.
            return this.SearchItemByObjectPath(path, pathseperator, propertyname, IsSelected);
        }

        public TreeViewItemAdv SearchItemByPath(string path, char pathseperator, string propertyname)
        {
            // Same search without selecting the found item.
            return this.SearchItemByObjectPath(path, pathseperator, propertyname, false);
        }

        public TreeViewItemAdv SearchItemByPath(string path, char pathseperator)
        {
            // Without a property name, segments are matched against item headers, and nothing is
            // selected.
            return this.SearchItemByHeaderPath(path, pathseperator, false);
        }

        public TreeViewItemAdv SearchItemByPath(string path, char pathseperator, bool IsSelected)
        {
            // Header search that selects the found item when IsSelected is true.
            return this.SearchItemByHeaderPath(path, pathseperator, IsSelected);
        }

        /// <summary>
        /// Searches the item by property value path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="pathseperator">The pathseperator.</param>
        /// <param name="propertyname">The propertyname.</param>
        /// <param name="IsSelected">if set to <c>true</c> the found item is selected.</param>
        /// <returns>TreeViewItemAdv</returns>
        internal TreeViewItemAdv SearchItemByObjectPath(string path, char pathseperator, string propertyname, bool IsSelected)
        {
            // Top level of the property-value search; unlike the header version, it scrolls a
            // virtualized tree to make missing containers exist.
            string[] hierarchylist = path.Split(pathseperator);
            int elementindex = 0;
            int itemindex = 0;
            if (this != null)
            {
                foreach (var item in this.Items)
                {
                    // One-based position of the current item, used to work out its scroll offset.
                    itemindex++;
                    TreeViewItemAdv tvi = (TreeViewItemAdv)ItemContainerGenerator.ContainerFromItem(item);
                    // When virtualization left the item without a container, the view is scrolled
                    // to (itemindex - 1) × 20 and the layout is updated so the container is
                    // generated; the third item scrolls to 40.
                    if (tvi == null && this.IsVirtualizing && this.m_scrollinfo != null)
                    {
                        IScrollInfo scrollInfo = this.m_scrollinfo as IScrollInfo;
                        if (scrollInfo != null)
                        {
                            scrollInfo.SetVerticalOffset((itemindex - 1) * 20);
                            scrollInfo.ScrollOwner.UpdateLayout();
                        }
                    }
                    PropertyInfo pt = item.GetType().GetProperty(propertyname);
                    if (pt != null && pt.GetValue(item, null) != null && pt.GetValue(item, null).ToString().Equals(hierarchylist[elementindex]))
                    {
                        // The container is looked up again after the possible scroll.
                        tvi = (TreeViewItemAdv)ItemContainerGenerator.ContainerFromItem(item);
                        if (tvi != null && elementindex < hierarchylist.Length)
                        {
                            if (!tvi.HasItems)
                            {
                                if (IsSelected)
                                {
                                    tvi.IsSelected = true;
                                }

                                return tvi;
                            }
                            else
                            {
                                if (elementindex == hierarchylist.Length - 1)
                                {
                                    if (IsSelected)
                                    {
                                        tvi.IsSelected = true;
                                    }

                                    return tvi;
                                }
                                else
                                {
                                    if (!tvi.IsExpanded)
                                    {
                                        tvi.IsExpanded = true;
                                        tvi.UpdateLayout();
                                    }

                                    if (tvi.IsExpanded)
                                    {
                                        elementindex++;
                                        return this.IterateObjectPath(tvi, elementindex, hierarchylist, propertyname, IsSelected);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Null when no top-level data item matches the first segment or the path cannot be
            // followed.
            return null;

        }

        /// <summary>
        /// Sort the controls
        /// </summary>
        public void SortTreeView()
        {
            // Sorts the root by the stored newvalue and oldvalue, then sorts child levels. Each
            // level's descriptions are cleared first, so the Contains check in SortingTreeView
            // never skips re-applying them.
            TreeViewAdv tree = null;
            // Verify that 'this' is set to something
            if (this != null)
            {
                // Specify the correct type for 'this'
                tree = this as TreeViewAdv;
                tree.Items.SortDescriptions.Clear();
                SortingTreeView((DependencyObject)tree, tree.newvalue, tree.oldvalue);

                // With EnabledRecursiveSorting off, every top-level item with children is sorted.
                // With it on, only expanded ones are sorted.
                if (!EnabledRecursiveSorting)
                {
                    foreach (var item in tree.Items)
                    {
                        // While loading theme, the item controls are null. So castes items into tree view item type.
                        TreeViewItemAdv tvi = item as TreeViewItemAdv;
                        // Items are cast directly, so child levels are sorted only when Items
                        // holds TreeViewItemAdv objects; bound data objects are skipped.
                        if (tvi != null && tvi.HasItems)
                        {
                            tvi.Items.SortDescriptions.Clear();
                            SortingTreeView((DependencyObject)tvi, tree.newvalue, tree.oldvalue);
                            // Continues the walk below this item with the same directions.
                            this.IterateItems(tvi, tree, tree.newvalue, tree.oldvalue);
                        }
                    }
                }
                else
                {
                    foreach (var item in tree.Items)
                    {
                        // While loading theme, the item controls are null. So castes items into tree view item type.
                        TreeViewItemAdv tvi = item as TreeViewItemAdv;
                        if (tvi != null && tvi.HasItems && tvi.IsExpanded)
                        {
                            tvi.Items.SortDescriptions.Clear();
                            SortingTreeView((DependencyObject)tvi, tree.newvalue, tree.oldvalue);
                            this.IterateItems(tvi, tree, tree.newvalue, tree.oldvalue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sorts the child items of the tree view item.
        /// </summary>
        /// <param name="tree">The tree view item.</param>
        internal void IterateItems(TreeViewItemAdv tree, TreeViewAdv treeview, SortDirection newvalue, SortDirection oldvalue)
        {
            // Deeper levels follow the same rule as SortTreeView. With EnabledRecursiveSorting
            // off, every child with items is sorted. With it on, only expanded children are
            // sorted, and collapsed branches keep their order.
            foreach (var item in tree.Items)
            {
                TreeViewItemAdv tvi = item as TreeViewItemAdv;
                if (tvi != null)
                {
                    if (!EnabledRecursiveSorting && tvi.HasItems)
                    {
                        tvi.Items.SortDescriptions.Clear();
                        SortingTreeView((DependencyObject)tvi, newvalue, oldvalue);
                        this.IterateItems(tvi, treeview, newvalue, oldvalue);
                    }
                    else if (tvi.HasItems && tvi.IsExpanded)
                    {
                        tvi.Items.SortDescriptions.Clear();
                        SortingTreeView((DependencyObject)tvi, newvalue, oldvalue);
                        this.IterateItems(tvi, treeview, newvalue, oldvalue);
                    }
                }
            }
        }

        /// <summary>
        /// Called when [sorting field changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnSortingFieldChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Replaces the sort field on one level with the direction it already has, without
            // raising the before-sort or after-sort events.
            ItemsControl itecontrol = d as ItemsControl;
            if (itecontrol != null)
            {
                // Check the control is tree of tree view item type 
                if (itecontrol is TreeViewAdv || itecontrol is TreeViewItemAdv)
                {
                    // Reverive any existing sorting.
                    itecontrol.Items.SortDescriptions.Clear();

                    // Get the sorting field property
                    string sortingField = (string)e.NewValue;

                    // Apply sorting in tree view and tree view item
                    SortDirection ExistingSortDir = TreeViewAdv.GetSorting(itecontrol);

                    // Handled tree view item sorting value. It has sorting dp.
                    if (itecontrol is TreeViewItemAdv && (itecontrol as TreeViewItemAdv).Sorting != SortDirection.None)
                    {
                        // An item's own Sorting property, when not None, overrides the attached
                        // value read just above.
                        ExistingSortDir = (itecontrol as TreeViewItemAdv).Sorting;
                    }

                    // With no direction the descriptions stay cleared, so changing the field alone
                    // never sorts a level.
                    if (ExistingSortDir != SortDirection.None)
                    {
                        ListSortDirection direction = (SortDirection.Ascending == ExistingSortDir) ?
                                ListSortDirection.Ascending : ListSortDirection.Descending;

                        // Add the new sorting field
                        itecontrol.Items.SortDescriptions.Add(new SortDescription(sortingField, direction));
                    }

                    // Find out is control has treeview ancessor or treeview item ancessor.
                    TreeViewAdv.GetTreeViewFromChildren(itecontrol);
                }
            }
        }

        /// <summary>
        /// Called when [expander style changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnExpanderStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
