/*
 * Tracks where a drag is over the tree, raises the tree's selection, sort, expand and collapse
 * routed events, and turns mouse and stylus input into selection, double-click expansion and
 * drag-start state. DragOverItemsUpdate finds the tree and item under the pointer, raises
 * DragOver, and then updates DragOverControl, the drop-position indicators and auto-scrolling. The
 * preview mouse overrides write the drag-start fields (m_bIsAvailableStartDrag, m_dragStart,
 * m_dragOffset, m_clickOnHeader) and m_expandeditem. The static mouse handlers share
 * m_wasSelectedByMouseClick, _ismdoubleclick and m_ismouseSelection, so a press that already
 * selected an item is not selected again on release. The SelectedItemChanged, SelectionChanged and
 * PreviewSelectedItemChanged events are not raised while Control is held and m_bUpdownNavigation
 * is set.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools;
namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// TreeViewAdv Class
    /// </summary>
    public partial class TreeViewAdv : ItemsControl, IItemsPanelRef, IItemContainer
    {
        /// <summary>
        /// Works out the current drop target from DragOverElement and the pointer position. It
        /// stops early when the target tree does not accept drops or is editing. Otherwise it takes
        /// one of three outcomes: an accepted item becomes DragOverControl, an item whose DragOver
        /// was handled or cancelled is still used only past a height threshold, or the empty area
        /// of the tree becomes the target.
        /// </summary>
        private void DragOverItemsUpdate()
        {
            // When a target tree is already tracked, the element is dropped once the pointer
            // leaves that tree's bounds, so a stale element is not reused below.
            if (this.DragOverTreeView != null)
            {
                Point point = MouseUtils.GetMousePosition(this.DragOverTreeView.ScrollHost);
                if (this.DragOverTreeView.FlowDirection == System.Windows.FlowDirection.RightToLeft)
                {
                    // A right-to-left tree can report a negative X, so the bounds check compares
                    // the magnitude against the width.
                    point.X = Math.Abs(point.X);
                }
                // If LayoutTransform is not a ScaleTransform, scalefractionx and scalefractiony
                // keep whatever values they held from earlier calls.
                ScaleTransform scaleTransform = this.LayoutTransform as ScaleTransform;
                if (scaleTransform != null)
                {
                    scalefractionx = scaleTransform.ScaleX;
                    scalefractiony = scaleTransform.ScaleY;
                }
                // For example, with ActualWidth 200, a DPI fraction of 1.25 and a scale of 1, X
                // must lie between 0 and 250 for the element to be kept.
                if (point.X < 0.0 || point.X > this.DragOverTreeView.ActualWidth * MouseUtils.GetDPIFraction() * scalefractionx || point.Y < 0.0 || point.Y > this.DragOverTreeView.ActualHeight * MouseUtils.GetDPIFraction() * scalefractiony)
                {
                    this.DragOverElement = null;
                }
            }
            // The tree is looked up again from DragOverElement on every call, so the bounds check
            // above decides whether the previous target still counts.
            this.DragOverTreeView = TreeViewAdv.GetTreeViewFromChildren(this.DragOverElement);
            // A tree that allows neither AllowDragDrop nor AllowDrop gives no target, and nothing
            // else is updated for this move.
            if (this.DragOverTreeView == null || (!this.DragOverTreeView.AllowDragDrop && !this.DragOverTreeView.AllowDrop))
            {
                this.DragOverControl = null;
                return;
            }
            // While the target tree is in its drag-editing state, no target is offered.
            if (this.DragOverTreeView.IsDragInEditingState)
            {
                this.DragOverControl = null;
                return;
            }
            Point point2 = MouseUtils.GetMousePosition(this.DragOverTreeView.ScrollHost);
            // latestMousePossition is relative to the target tree's ScrollHost and is the point
            // later passed to DoAutoScroll.
            latestMousePossition = MouseUtils.GetMousePosition(this.DragOverTreeView.ScrollHost);
            TreeViewItemAdv treeViewItemAdv = this.DragOverTreeView.FindItemByPoint(point2);
            // A fake item fails this test but is not null either, so neither branch runs and
            // DragOverControl keeps its previous value.
            if (treeViewItemAdv != null && !treeViewItemAdv.IsFakeItem)
            {
                DragTreeViewItemAdvEventArgs dragTreeViewItemAdvEventArgs = new DragTreeViewItemAdvEventArgs(TreeViewAdv.DragOverEvent);
                // If the adorner layer is already showing an insertion position, TargetOverItem is
                // left null in the event args.
                if (this.DragOverTreeView.GetAdornerLayer().Visibility == Visibility.Visible)
                {
                    dragTreeViewItemAdvEventArgs.TargetOverItem = null;
                }
                else
                {
                    dragTreeViewItemAdvEventArgs.TargetOverItem = treeViewItemAdv;
                }
                dragTreeViewItemAdvEventArgs.DropIndex = treeViewItemAdv.GetDropIndex();
                dragTreeViewItemAdvEventArgs.DraggingItems = this.DraggingItmesContiners;
                base.RaiseEvent(dragTreeViewItemAdvEventArgs);
                // The Effects chosen by DragOver handlers are kept in argsdragdropeffetschanged
                // for use after the event returns.
                argsdragdropeffetschanged = dragTreeViewItemAdvEventArgs.Effects;
                // The default path runs when no handler marked the event Handled or Cancel.
                if (!dragTreeViewItemAdvEventArgs.Handled && !dragTreeViewItemAdvEventArgs.Cancel)
                {
                    this.DropTreeView = treeViewItemAdv.ParentTreeView;
                    // A different item was highlighted before, so its IsDragOver flag is cleared
                    // to keep a single highlighted item.
                    if (this.tempDraggedItem != null && this.tempDraggedItem != treeViewItemAdv)
                    {
                        this.tempDraggedItem.IsDragOver = false;
                    }
                    // tempDraggedItem only follows the pointer when the drag comes from another
                    // tree, so items are flagged IsDragOver only for cross-tree drags.
                    if (this.DraggedTreeView != null && this.DropTreeView != null && !this.DraggedTreeView.Equals(this.DropTreeView))
                    {
                        this.tempDraggedItem = treeViewItemAdv;
                    }
                    if (this.DraggedTreeView != null && !this.DraggedTreeView.Equals(this.DropTreeView) && this.DraggedTreeView != null && this.tempDraggedItem != null)
                    {
                        this.tempDraggedItem.IsDragOver = true;
                    }
                    this.DragOverControl = treeViewItemAdv;
                    // With a zero DragOverExpandDelay, a collapsed item that shows its expander
                    // opens at once while the pointer hovers over it.
                    if (treeViewItemAdv != null && treeViewItemAdv.m_expander != null && treeViewItemAdv.m_expander.Visibility == Visibility.Visible && !treeViewItemAdv.IsExpanded && this.DragOverExpandDelay == TimeSpan.Zero)
                    {
                        treeViewItemAdv.IsExpanded = true;
                    }
                    // No insertion position is shown for an item with no parent ItemsControl, for
                    // an item already flagged IsDragOver, or for a drop index of -1. On XP the
                    // item's own top and bottom drag lines are hidden; elsewhere the tree's
                    // adorner layer is hidden.
                    if (treeViewItemAdv.ParentItemsControl == null || treeViewItemAdv.IsDragOver || treeViewItemAdv.GetDropIndex() == -1)
                    {
                        if (this.IsWindowsXP)
                        {
                            treeViewItemAdv.m_topdragLine.Visibility = Visibility.Hidden;
                            treeViewItemAdv.m_bottomdragLine.Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            this.DragOverTreeView.GetAdornerLayer().Visibility = Visibility.Hidden;
                        }
                    }
                    else if (!this.IsWindowsXP)
                    {
                        this.DragOverTreeView.GetAdornerLayer().Visibility = Visibility.Visible;
                    }
                    // An item from another tree makes that tree scroll directly, and this tree's
                    // timer stops. Otherwise this tree's auto-scroll timer is started if it is
                    // idle. A position of exactly (0,0) also takes the timer path.
                    if (treeViewItemAdv.ParentTreeView != this && (latestMousePossition.X > 0.0 || latestMousePossition.Y > 0.0))
                    {
                        if (treeViewItemAdv.ParentTreeView != null)
                        {
                            treeViewItemAdv.ParentTreeView.DoAutoScroll(latestMousePossition);
                            if (this.autoScrollerTimer != null)
                            {
                                this.autoScrollerTimer.Stop();
                            }
                        }
                    }
                    else if (this.autoScrollerTimer != null && !this.autoScrollerTimer.IsEnabled)
                    {
                        this.autoScrollerTimer.Start();
                    }
                    return;
                }
                // The DragOver event was handled or cancelled. num becomes the item's effective
                // height: its vertical margins plus a header-based or size-based height.
                double num = 0.0;
                num += treeViewItemAdv.Margin.Top + treeViewItemAdv.Margin.Bottom;
                if (treeViewItemAdv.CompleteHeaderElement != null)
                {
                    // A collapsed item uses its larger DesiredSize, while an expanded item counts
                    // only its header. For example, margins 2 and 2, a header of 20 and a
                    // DesiredSize of 60 give 64 when collapsed and 24 when expanded.
                    if (treeViewItemAdv.DesiredSize.Height > treeViewItemAdv.CompleteHeaderElement.ActualHeight)
                    {
                        if (!treeViewItemAdv.IsExpanded)
                        {
                            num += treeViewItemAdv.DesiredSize.Height;
                        }
                        else
                        {
                            num += treeViewItemAdv.CompleteHeaderElement.ActualHeight;
                        }
                    }
                    else
                    {
                        num += treeViewItemAdv.CompleteHeaderElement.ActualHeight;
                    }
                }
                else if (treeViewItemAdv.DesiredSize.Height > treeViewItemAdv.ActualHeight)
                {
                    if (!treeViewItemAdv.IsExpanded)
                    {
                        num += treeViewItemAdv.DesiredSize.Height;
                    }
                    else
                    {
                        num += treeViewItemAdv.ActualHeight;
                    }
                }
                else
                {
                    num += treeViewItemAdv.ActualHeight;
                }
                // A top-level item (parent is the TreeViewAdv) is still taken as target when
                // m_pointovercontroldiff exceeds the height minus 2. For example, with num = 24,
                // any value above 22 qualifies. The indicator and scroll steps below repeat those
                // of the accepted path.
                if (treeViewItemAdv.ParentItemsControl != null && treeViewItemAdv.ParentItemsControl is TreeViewAdv && this.m_pointovercontroldiff > num - 2.0)
                {
                    this.DragOverControl = treeViewItemAdv;
                    bool isDragOver = treeViewItemAdv.IsDragOver;
                    if (treeViewItemAdv.ParentItemsControl == null || isDragOver || treeViewItemAdv.GetDropIndex() == -1)
                    {
                        if (this.IsWindowsXP)
                        {
                            treeViewItemAdv.m_topdragLine.Visibility = Visibility.Hidden;
                            treeViewItemAdv.m_bottomdragLine.Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            this.DragOverTreeView.GetAdornerLayer().Visibility = Visibility.Hidden;
                        }
                    }
                    else if (!this.IsWindowsXP)
                    {
                        this.DragOverTreeView.GetAdornerLayer().Visibility = Visibility.Visible;
                    }
                    if (treeViewItemAdv.ParentTreeView != this && (latestMousePossition.X > 0.0 || latestMousePossition.Y > 0.0))
                    {
                        if (treeViewItemAdv.ParentTreeView != null)
                        {
                            treeViewItemAdv.ParentTreeView.DoAutoScroll(latestMousePossition);
                            if (this.autoScrollerTimer != null)
                            {
                                this.autoScrollerTimer.Stop();
                            }
                        }
                    }
                    else if (this.autoScrollerTimer != null && !this.autoScrollerTimer.IsEnabled)
                    {
                        this.autoScrollerTimer.Start();
                    }
                    return;
                }
                // Otherwise the drop effect is reset to None, and DragOverControl is left
                // unchanged.
                this.changeddragdropeffects = TreeViewItemAdvDragDropEffects.None;
                return;
            }
            // There is no item under the pointer, so the tree itself can be the target.
            if (treeViewItemAdv == null)
            {
                double num2 = Math.Abs(point2.X);
                // The tree is taken as target only when the pointer is inside its DPI-scaled width
                // and between 7 units from the top and its DPI-scaled height. Otherwise there is
                // no target.
                if (num2 > 0.0 && num2 < this.DragOverTreeView.ActualWidth * MouseUtils.GetDPIFraction() && point2.Y > 7.0 && point2.Y < this.DragOverTreeView.ActualHeight * MouseUtils.GetDPIFraction())
                {
                    this.DragOverControl = this.DragOverTreeView;
                }
                else
                {
                    this.DragOverControl = null;
                }
                // As with items, another tree scrolls directly, while this tree relies on its own
                // timer.
                if (this.DragOverTreeView != this && (latestMousePossition.X > 0.0 || latestMousePossition.Y > 0.0))
                {
                    this.DragOverTreeView.DoAutoScroll(latestMousePossition);
                    this.autoScrollerTimer.Stop();
                    return;
                }
                if (this.autoScrollerTimer != null && !this.autoScrollerTimer.IsEnabled)
                {
                    this.autoScrollerTimer.Start();
                    return;
                }
            }
        }
        /// <summary>
        /// Raises the <see cref="E:SelectedItemChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{T}"/> instance containing the event data.</param>
        protected virtual void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            // The selected path is refreshed only when something is selected; clearing the
            // selection leaves the stored path unchanged.
            if (this.SelectedItem != null)
            {
                string selectedPath = string.Empty;

                selectedPath = GetPathToItem(this.SelectedItem);
                SetSelectedPath(selectedPath);

                // With exactly one selected item, its container is made to show IsSelected too, so
                // the container and the item agree.
                if (this.SelectedItems.Count == 1 && SelectedItem != null && this.SelectedItems.Contains(this.SelectedItem))
                {
                    // ContainerFromItem on this control's own generator resolves only direct
                    // children, so nested items give null and are skipped.
                    var generator = ItemContainerGenerator.ContainerFromItem(SelectedItem) as TreeViewItemAdv;
                    if (generator != null && !generator.IsSelected)
                    {
                        generator.IsSelected = true;
                    }
                }
            }

            //Raise event only if not Ctrl + A type scenario. Refer EJ1067310

            if (!(Keyboard.Modifiers == ModifierKeys.Control && m_bUpdownNavigation))
                RaiseEvent(e);
        }

        /// <summary>
        /// Raises the <see cref="E:SelectionChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // With nothing selected, only the event and the clearing of oldselectedItems take
            // place.
            if (SelectedItem != null)
            {
                // allowSelectedTreeItem is false only while SelectedTreeItem is filled in from the
                // generated container, and it is set back to true right after.
                this.allowSelectedTreeItem = false;

                // An existing SelectedTreeItem is kept. ContainerFromItem can return null for
                // items that are not direct children.
                if (this.SelectedTreeItem == null)
                {
                    this.SelectedTreeItem = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem);
                }

                this.allowSelectedTreeItem = true;

                // When the selected item is itself a TreeViewItemAdv that carries
                // m_treeviewitemactualobject, that object is exposed as SelectedTreeItemObject.
                if (SelectedItem is TreeViewItemAdv && (SelectedItem as TreeViewItemAdv).m_treeviewitemactualobject != null)
                {
                    this.SelectedTreeItemObject = (SelectedItem as TreeViewItemAdv).m_treeviewitemactualobject;
                }

                string selectedPath = string.Empty;

                selectedPath = GetPathToItem(SelectedItem);
                SetSelectedPath(selectedPath);
            }
            //Raise event only if not CTRl + A type scenario. Refer EJ1067310
            if (!(Keyboard.Modifiers == ModifierKeys.Control && m_bUpdownNavigation))
                RaiseEvent(e);

            // oldselectedItems is emptied on every call, even when the event is suppressed.
            this.oldselectedItems.Clear();
        }

        /// <summary>
        /// Raises the <see cref="E:PreviewSelectedItemChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{T}"/> instance containing the event data.</param>
        protected virtual void OnPreviewSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            //Raise event only if not CTRl + A type scenario. Refer EJ1067310
            if (!(Keyboard.Modifiers == ModifierKeys.Control && m_bUpdownNavigation))
                RaiseEvent(e);
        }

        /// <summary>
        /// Raises the <see cref="E:BeforeItemSort"/> event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnBeforeItemSort(RoutedEventArgs e)
        {
            // Protected virtual raisers let derived classes observe or replace each routed event.
            RaiseEvent(e);
        }

        /// <summary>
        /// Raises the <see cref="E:AfterItemSort"/> event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnAfterItemSort(RoutedEventArgs e)
        {
            RaiseEvent(e);
        }

        /// <summary>
        /// Raises the <see cref="E:Expanding"/> event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnExpanding(RoutedEventArgs e)
        {
            RaiseEvent(e);
        }
        /// <summary>
        /// Raises the <see cref="E:Collapsing"/> event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnCollapsing(RoutedEventArgs e)
        {
            RaiseEvent(e);
        }
        /// <summary>
        /// Raises the <see cref="E:Expanded"/> event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnExpanded(RoutedEventArgs e)
        {
            // The event is raised before the model is updated. The loop then fills the treeItems
            // of the modelItems entry whose iTree is the expanded item's header, but only while
            // that list is still empty, so repeated expansion does not add duplicates. Each child
            // is stored through an IVirtualTree cast.
            RaiseEvent(e);

            for (int i = 0; this.modelItems != null && i < modelItems.Count; i++)
            {
                if ((object)modelItems[i].iTree == (e.Source as TreeViewItemAdv).Header && modelItems[i].treeItems.Count == 0)
                {
                    foreach (var item in (e.Source as TreeViewItemAdv).Items)
                        modelItems[i].treeItems.Add(item as IVirtualTree);
                }
            }


        }
        /// <summary>
        /// Raises the <see cref="E:Collapsed"/> event.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnCollapsed(RoutedEventArgs e)
        {
            RaiseEvent(e);
        }

        #region TreeViewItemAdv internal event method
        /// <summary>
        /// Afters the expand.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        internal void AfterExpand(RoutedEventArgs e)
        {
            // These internal entry points pass item expand and collapse notifications on to the
            // protected virtual raisers, so overrides of OnExpanded and the others are honored.
            OnExpanded(e);
        }
        /// <summary>
        /// Afters the collapse.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        internal void AfterCollapse(RoutedEventArgs e)
        {
            OnCollapsed(e);
        }
        /// <summary>
        /// Befores the expand.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        internal void BeforeExpand(RoutedEventArgs e)
        {
            // The Before* pair maps to the Expanding and Collapsing events; the After* pair maps
            // to Expanded and Collapsed.
            OnExpanding(e);
        }
        /// <summary>
        /// Befores the collapse.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        internal void BeforeCollapse(RoutedEventArgs e)
        {
            OnCollapsing(e);
        }
        #endregion

        #region Events
        /// <summary>
        /// OnPreviewMouseRightButtonUp Method
        /// </summary>
        /// <param name="e">e as MouseButtonEventArgs type parameter</param>
        protected override void OnPreviewMouseRightButtonUp(MouseButtonEventArgs e)
        {
            // Releasing the right button always clears isRightMouseButtonDown, which was set in
            // OnPreviewMouseRightButtonDown.
            this.isRightMouseButtonDown = false;
            // When dragging is off, the tree just takes focus, and the base handler is not called.
            if (this.DragMode == DragMode.None)
            {
                this.Focus();
            }
            else
            {
                base.OnPreviewMouseRightButtonUp(e);
                // Releasing over a focusable item cancels any pending drag start and clears
                // SelectedFalseItem.
                TreeViewItemAdv generator = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
                if (generator != null && generator.Focusable)
                {
                    this.SelectedFalseItem = null;
                    this.m_bIsAvailableStartDrag = false;
                }
            }
        }
        /// <summary>
        /// Called before the StylusDown event occurs.
        /// </summary>
        /// <param name="e">The event data.</param>
        /// <remarks>
        /// <para><b>Notes to Inheritors: </b>When overriding <see cref="OnStylusDown"/> in a derived class, be sure to call the base class's <see cref="OnStylusDown"/> method.</para>
        /// </remarks>
        /// <seealso cref="OnPreviewMouseLeftButtonDown"/>
        protected override void OnStylusDown(System.Windows.Input.StylusDownEventArgs e)
        {
            base.OnStylusDown(e);

            // Items hosting content elements, such as text runs, are found through the templated
            // parent ContentPresenter of the element that was hit.
            TreeViewItemAdv item = TreeViewAdv.GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
            //TreeView Item container displayed with respect to Flag Items.
            if (item == null && (e.OriginalSource is FrameworkContentElement))
            {
                item = TreeViewAdv.GetTreeViewItemFromChildren((e.OriginalSource as FrameworkContentElement).TemplatedParent as ContentPresenter);
            }
            // An even tap count (2, 4, ...) on an enabled, already selected item counts as a
            // double tap. It toggles expansion when the item has children or loads on demand.
            if (!e.Handled && item != null && item.IsEnabled && e.TapCount % 2 == 0 && item.IsSelected)
            {
                this.isdoubleclick = true;
                if (item.Items.Count > 0 || item.IsLoadOnDemand)
                    item.IsExpanded = !item.IsExpanded;
            }
        }
        /// <summary>
        /// Called before the PreivewMouseDown event occurs.
        /// </summary>
        /// <param name="e">The event data.</param>
        /// <remarks>
        /// <para><b>Notes to Inheritors: </b>When overriding <see cref="OnPreviewMouseLeftButtonDown"/> in a derived class, be sure to call the base class's <see cref="OnPreviewMouseLeftButtonDown"/> method.</para>
        /// <para><b>Notes to Implementer: </b>Allow to do double click event on TreeViewItem</para>
        /// </remarks>
        /// <seealso cref="OnMouseLeftButtonDown"/>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            // Left-button drag tracking runs only when DragMode is None or Both.
            if (this.DragMode == DragMode.None || this.DragMode == DragMode.Both)
            {
                TreeViewItemAdv generator = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);

                //TreeView Item container displayed with respect to Flag Items.
                if (generator == null && (e.OriginalSource is FrameworkContentElement))
                {
                    generator = TreeViewAdv.GetTreeViewItemFromChildren((e.OriginalSource as FrameworkContentElement).TemplatedParent as ContentPresenter);
                }

                if (generator != null && generator.Focusable)
                {
                    // Any pending bring-into-view state is cancelled by a fresh press on an item.
                    if (this.bringintoviewstatus)
                    {
                        this.bringintoviewstatus = false;
                    }
                    TreeViewItemAdv parenttvi = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);

                    //TreeView Item container displayed with respect to Flag Items.
                    if (parenttvi == null && (e.OriginalSource is FrameworkContentElement))
                    {
                        parenttvi = TreeViewAdv.GetTreeViewItemFromChildren((e.OriginalSource as FrameworkContentElement).TemplatedParent as ContentPresenter);

                    }


                    // A press on the item's own expander records m_expandeditem and returns before
                    // any drag state is set or SelectedFalseItem is cleared.
                    Expander expander = GetExpanderChildren(e.OriginalSource as FrameworkElement);
                    if (parenttvi != null && expander != null && parenttvi.Expander != null && parenttvi.Expander == expander)
                    {
                        this.m_expandeditem = parenttvi;
                        return;
                    }
                    else
                    {
                        this.m_expandeditem = null;
                        if (!e.Handled)
                        {
                            if (parenttvi != null && parenttvi.IsEnabled)
                            {
                                // Requiring a null StylusDevice keeps a stylus double tap, already
                                // handled in OnStylusDown, from toggling the item a second time.
                                if (e.ClickCount % 2 == 0 && parenttvi.IsSelected && e.StylusDevice == null) // Expand/Colapse node at Double click(for nodes with children) for windows mouse event alone                        
                                {
                                    this.isdoubleclick = true;
                                    if (parenttvi.Items.Count > 0 || parenttvi.IsLoadOnDemand)
                                        parenttvi.IsExpanded = !parenttvi.IsExpanded;
                                }
                                // The drag-start state is the press position, the offset inside
                                // the item's full header, and whether the press was on that
                                // header.
                                this.m_bIsAvailableStartDrag = true;
                                this.m_dragStart = MouseUtils.GetMousePosition(null);
                                this.m_dragOffset = MouseUtils.GetMousePosition(parenttvi.CompleteHeaderElement);
                                this.m_clickOnHeader = parenttvi.IsMouseOverComplateHeader;
                            }
                        }

                        this.SelectedFalseItem = null;
                    }

                }
                // SelectedFalseItem is cleared on every press in these modes, including presses
                // that hit no item.
                this.SelectedFalseItem = null;
            }
        }

        /// <summary>
        /// OnPreviewMouseRightButtonDown Method
        /// </summary>
        /// <param name="e">e as MouseButtonEventArgs type parameter</param>
        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            // The flag is set before the base call, so code reached from the base handler already
            // sees the right button as down.
            this.isRightMouseButtonDown = true;
            base.OnPreviewMouseRightButtonDown(e);
            // Right-button drag tracking mirrors the left-button path for RightButton or Both. A
            // press on the expander sets m_expandeditem but does not return early.
            if (this.DragMode == DragMode.RightButton || this.DragMode == DragMode.Both)
            {
                TreeViewItemAdv generator = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
                if (generator != null && generator.Focusable)
                {
                    if (this.bringintoviewstatus)
                    {
                        this.bringintoviewstatus = false;
                    }
                    TreeViewItemAdv parenttvi = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
                    Expander expander = GetExpanderChildren(e.OriginalSource as FrameworkElement);
                    if (parenttvi != null && expander != null && parenttvi.Expander != null && parenttvi.Expander == expander)
                    {
                        this.m_expandeditem = parenttvi;
                    }
                    else
                    {
                        this.m_expandeditem = null;
                        if (!e.Handled)
                        {
                            if (parenttvi != null && parenttvi.IsEnabled)
                            {
                                // Unlike the left-button path, there is no stylus check here and
                                // isdoubleclick is not set.
                                if (e.ClickCount % 2 == 0 && parenttvi.IsSelected)
                                    parenttvi.IsExpanded = !parenttvi.IsExpanded;

                                this.m_bIsAvailableStartDrag = true;
                                this.m_dragStart = MouseUtils.GetMousePosition(null);
                                this.m_dragOffset = MouseUtils.GetMousePosition(parenttvi.CompleteHeaderElement);
                                this.m_clickOnHeader = parenttvi.IsMouseOverComplateHeader;
                            }
                        }
                        this.SelectedFalseItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// OnMouseRightButtonDown Method
        /// </summary>
        /// <param name="e">e as MouseButtonEventArgs type parameter</param>
        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);
            if (this.DragMode == DragMode.RightButton || this.DragMode == DragMode.Both)
            {
                // A QueryContinueDrag handler is attached on each right-button press in these
                // modes, so right-button drags get the tree's continue or cancel logic.
                DragDrop.AddQueryContinueDragHandler(this, QueryContinueDragHandler);
            }
        }

        /// <summary>
        /// Called before the PreivewMouseUp event occurs.
        /// </summary>
        /// <param name="e">The event data.</param>
        /// <remarks>
        /// <para><b>Notes to Inheritors: </b>When overriding <see cref="OnPreviewMouseLeftButtonUp"/> in a derived class, be sure to call the base class's <see cref="OnPreviewMouseLeftButtonUp"/> method.</para>
        /// </remarks>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            if (this.DragMode == DragMode.None || this.DragMode == DragMode.Both)
            {
                TreeViewItemAdv generator = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
                if (generator != null && generator.Focusable)
                {
                    // Releasing over a focusable item ends any pending drag start.
                    this.SelectedFalseItem = null;
                    this.m_bIsAvailableStartDrag = false;

                    // Fixes EJ1104733 - After editing a TreeViewItem, Multicolumn Scroll is failed.
                    if (MultiColumnEnable && generator.IsEditable)
                    {
                        // After editing ends on a selected editable item, focus returns to the
                        // tree itself.
                        if (!generator.IsInEditMode && generator.IsSelected)
                            this.Focus();
                    }

                }
            }
        }
        #endregion

        #region Dependency property change handler
        /// <summary>
        /// Raised when the VisualStyle property of the TreeViewAdv component changes.
        /// </summary>
        /// <param name="d">Owner(TreeViewAdv) dependency object</param>
        /// <param name="e">Event arguments for dependency property change</param>
        private static void OnVisualStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Calls from objects other than a TreeViewAdv are ignored.
            TreeViewAdv treeViewAdv = d as TreeViewAdv;
            
            if (treeViewAdv != null)
            {                                
                treeViewAdv.UpdateVisualStyle(treeViewAdv.VisualStyle);
            }            
        }

        private static void OnAnimationSpeedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Non-positive speeds become 1.0: for example, 0 or -3 give 1.0, while 0.5 is kept. The
        /// base value must be a boxed double for the cast to succeed.
        /// </summary>
        private static object CoerceOnAnimationSpeed(DependencyObject d, object baseValue)
        {
            double val = (double)baseValue;
            if (val <= 0.0)
                val = 1.0;
            return val;
        }
        #endregion

        #region TreeViewAdv Events Handling
        private static void OnMouseDownHandler(object sender, MouseButtonEventArgs e)
        {

            // Every mouse press on the tree clears droppedobjects, whether or not it hits an item.
            TreeViewAdv tria = sender as TreeViewAdv;
            tria.droppedobjects.Clear();
            TreeViewItemAdv tvi = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);

            //TreeView Item container displayed with respect to Flag Items.
            if (tvi == null && (e.OriginalSource is FrameworkContentElement))
            {
                tvi = TreeViewAdv.GetTreeViewItemFromChildren((e.OriginalSource as FrameworkContentElement).TemplatedParent as ContentPresenter);
            }

            // The flag is reset so the matching mouse-up sees only what this press did.
            if (tria.m_wasSelectedByMouseClick)
            {
                tria.m_wasSelectedByMouseClick = false;
            }

            if (tvi != null && tvi.Focusable)
            {

                // Handled presses are still processed when they come from a command source.
                if (!e.Handled || (e.Source is ICommandSource))
                {
                    // && binds tighter than ||, so a left press always qualifies, and a right
                    // press qualifies only when IsSelectOnRightMouseClick is true.
                    if (e.ChangedButton == MouseButton.Left || e.ChangedButton == MouseButton.Right && sender is TreeViewAdv && ((sender as TreeViewAdv).IsSelectOnRightMouseClick))
                    {

                        TreeViewAdv tria2 = sender as TreeViewAdv;
                        TreeViewItemAdv tvi2 = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
                        //TreeView Item container displayed with respect to Flag Items.
                        if ((tvi2 == null) && (e.OriginalSource is FrameworkContentElement))
                        {
                            tvi2 = TreeViewAdv.GetTreeViewItemFromChildren((e.OriginalSource as FrameworkContentElement).TemplatedParent as ContentPresenter);
                        }

                        if (tria2 != null && tvi2 != null)
                        {
                            tria2.m_ismouseSelection = true;
                            Expander expander = GetExpanderChildren(e.OriginalSource as FrameworkElement);
                            // A press on the item's own expander returns here, so selection is
                            // left to the expander and SelectedFalseItem is not cleared.
                            if (expander != null && tvi2.Expander == expander)
                            {
                                return;
                            }
                            else
                            {
                                // Clicks outside the item's full header are marked unhandled
                                // again, so later handlers still receive them.
                                if (!tvi2.IsMouseOverComplateHeader)
                                {
                                    e.Handled = false;
                                }

                                if (!tvi2.IsMouseOverExpander)
                                {

                                    if (tvi2 == null) tvi2 = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
                                    if (tvi2 != null)
                                    {
                                        // On the second click, _ismdoubleclick is set, and
                                        // OnMouseUpHandler reads it to skip a Ctrl reselection on
                                        // the following release.
                                        if (e.ClickCount == 2)
                                        {
                                            tria2._isdoubleclick = true;
                                            tria2._ismdoubleclick = true;
                                            tria2.SetSelectAndFocus(tvi2);
                                        }
                                        else
                                        {
                                            tria2._isdoubleclick = false;
                                            tria2._ismdoubleclick = false;
                                            // _isMouseDownInActive is true only while
                                            // SetSelectAndFocus runs for a single click, and it is
                                            // cleared right after.
                                            tria2._isMouseDownInActive = true;
                                            tria2.SetSelectAndFocus(tvi2);
                                            tria2.m_ismouseSelection = false;
                                        }
                                        tria2._isMouseDownInActive = false;
                                        // Recording that this press already selected the item
                                        // stops OnMouseUpHandler from selecting it again.
                                        tria2.m_wasSelectedByMouseClick = true;
                                    }
                                }
                                else if (tvi != null && SkinStorage.GetEnableTouch(tvi))
                                {

                                    tvi.IsExpanded = !tvi.IsExpanded;
                                    return;
                                }
                            }
                        }
                        tria.SelectedFalseItem = null;
                    }
                }
            }
        }

        private static void OnMouseUpHandler(object sender, MouseButtonEventArgs e)
        {
            TreeViewItemAdv treeItemAdv = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
            if (treeItemAdv != null && treeItemAdv.Focusable)
            {
                var objectData = sender as TreeViewAdv;
                // Any drag lines left on the previous drop target are hidden, and the reference is
                // dropped.
                if (objectData != null && objectData.m_previoustargetitem != null)
                {
                    (objectData.m_previoustargetitem as TreeViewItemAdv).m_topdragLine.Visibility = Visibility.Hidden;
                    (objectData.m_previoustargetitem as TreeViewItemAdv).m_bottomdragLine.Visibility = Visibility.Hidden;
                    objectData.m_previoustargetitem = null;
                }
                if (e.ChangedButton == MouseButton.Left || e.ChangedButton == MouseButton.Right && sender is TreeViewAdv && ((sender as TreeViewAdv).IsSelectOnRightMouseClick))
                {
                    if (sender is TreeViewAdv)
                    {

                        TreeViewAdv tria = sender as TreeViewAdv;
                        // Selection happens on release only if the press did not already select
                        // and Control is not held. The item is found from the hit element or,
                        // failing that, by position.
                        if (!e.Handled && !tria.m_wasSelectedByMouseClick)
                        {
                            if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control)
                            {
                                Point ps = Mouse.GetPosition(tria.ScrollHost);
                                TreeViewItemAdv item = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
                                if (item == null)
                                    item = tria.FindItemByPoint(ps);

                                if (item != null)
                                {
                                    tria.SetSelectAndFocus(item);
                                }
                            }
                        }

                        if (!e.Handled)
                        {
                            Point ps = Mouse.GetPosition(tria.ScrollHost);
                            TreeViewItemAdv item = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
                            if (item == null)
                                item = tria.FindItemByPoint(ps);

                            // With no Control or Shift held, a multi-selection collapses to the
                            // released item through Select(true). On a right release, this happens
                            // only if neither the tree nor the item has a context menu, which
                            // leaves the multi-selection in place for the menu.
                            if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control && (Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift)
                            {
                                if (tria.SelectedItems.Count > 1 && item != null)
                                {
                                    // Fix for MarginTextBox code error on right click contextmenu entry.
                                    if (e.ChangedButton != MouseButton.Right || (tria.ContextMenu == null && item.ContextMenu == null))
                                    {
                                        item.Select(true);
                                    }
                                    tria.m_ismouseSelection = false;
                                    tria.m_wasSelectedByMouseClick = false;
                                }
                            }
                            else if (item != null && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                            {
                                if (!tria._ismdoubleclick)
                                    tria.SetSelectAndFocus(item);
                                else
                                    tria._ismdoubleclick = false;
                                tria.m_ismouseSelection = false;
                                tria.m_wasSelectedByMouseClick = false;
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closing the menu drops the item that was tracked as the menu's target.
        /// </summary>
        private static void OnContextMenuClosingHandler(object sender, ContextMenuEventArgs e)
        {
            (sender as TreeViewAdv).SelectedFalseItem = null;
        }

        private static void OnContextMenuOpeningHandler(object sender, ContextMenuEventArgs e)
        {
            // On opening, the item under the pointer becomes SelectedFalseItem, but only when the
            // tree has a ContextMenu, which keeps it separate from the real selection.
            TreeViewAdv tria = sender as TreeViewAdv;
            TreeViewItemAdv tvi = GetTreeViewItemFromChildren(e.OriginalSource as FrameworkElement);
            if (tria != null && tvi != null && tria.ContextMenu != null)
            {
                tria.SelectedFalseItem = tvi;
            }
        }

        //WPFTREV-149 - RoutedEvents will be fired while hovering
        private void ExpandedCollapsedHandler(object sender, RoutedEventArgs e)
        {
            // Marking the event handled stops it from bubbling further up the element tree.
            e.Handled = true;
        }
        #endregion
    }
}
