/*
 * Partial class of the container for items in a tree control. It shows drag feedback and runs a
 * drag timer that can auto-expand an item during a drag, and it dispatches navigation keys. On
 * mouse input it toggles the parent tree's selection flags and starts a delayed edit when an
 * already selected item is clicked again. Coerce callbacks for IsExpanded, IsSelected and
 * IsInEditMode raise before-expand and before-collapse events, start animations and force edit
 * mode off. With extended virtualization, expanding or collapsing adjusts extent heights on the
 * IVirtualTree data context, on its ancestors and on the tree's panel, and the item records its
 * index in its parent's ExpandedItemsIndexCollection. Much state is shared with the parent tree
 * and is read and written here, including externalSelect, m_ismouseSelection, IsMultiselection,
 * isdoubleclick, DragTreeItem and EditingItem.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Syncfusion.Windows.Tools;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Windows.Shared;
using System.Windows.Markup;
using System.Linq;
using System.Xml.Serialization;


namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    ///  Represents a header item in the VirtualizingTreeView control.Provides support for data virtualization.
    /// </summary>
    public partial class TreeViewItemAdv : HeaderedItemsControl, ICloneable, IItemsPanelRef, IItemContainer
    {
        #region IsNeedShowDragMarker

        /// <summary>
        /// Returns false as soon as TreeViewAdv.IsInChildren(this, dragItem, false) is true for any
        /// dragged item, and true otherwise. A null or empty collection gives true. For example,
        /// with dragged items [A, B], if the check succeeds for A, the loop stops there and B is
        /// never tested.
        /// </summary>
        private bool IsNeedAnimation(TreeViewItemAdvCollection dragItems)
        {

            // Starts true so that having nothing to drag never blocks the marker.
            bool bNeedShowDragMarker = true;

            if (dragItems != null && dragItems.Count > 0)
            {
                for (int i = 0; i < dragItems.Count; i++)
                {
                    if (TreeViewAdv.IsInChildren(this, dragItems[i] as TreeViewItemAdv, false))
                    {
                        bNeedShowDragMarker = false;
                        // The first match decides the result, so the remaining dragged items are
                        // skipped.
                        break;
                    }
                }
            }

            return bNeedShowDragMarker;
        }

        #endregion

        #region Events Handling member

        #region protected overridden members

        /// <summary>
        /// OnDragEnter event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDragEnter(DragEventArgs e)
        {
            // The base handling runs before the timer decision.
            base.OnDragEnter(e);

            // Starts the drag timer only when drag and drop is on, no edit is in progress during
            // the drag, the item is not a fake item and a marker is wanted. The timer also starts
            // when AllowDragDrop is off altogether. If AllowDragDrop is on but one of the other
            // checks fails, no timer starts.
            if (this.ParentTreeView.AllowDragDrop && !this.ParentTreeView.IsDragInEditingState && !IsFakeItem && IsNeedShowDragMarker)
            {
                StartDragTimer(e);
            }
            else if (!this.ParentTreeView.AllowDragDrop)
            {
                StartDragTimer(e);
            }

        }

        /// <summary>
        /// OnDragLeave event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDragLeave(DragEventArgs e)
        {
            base.OnDragLeave(e);
            // Nothing is reset when the item has no parent tree. The two branches cover the same
            // cases that OnDragEnter uses to start the timer.
            if (this.ParentTreeView != null)
            {
                if (!IsFakeItem && this.ParentTreeView.AllowDragDrop && !this.ParentTreeView.IsDragInEditingState)
                {
                    IsDragOver = false;
                    StopDragTimer();
                }
                else if (!this.ParentTreeView.AllowDragDrop)
                {
                    IsDragOver = false;
                    StopDragTimer();
                }
            }

        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);

            // IsDragOver is cleared here only when AllowDragDrop is off. When it is on, the flag
            // keeps the value that OnDragOver last set.
            if (this.ParentTreeView.AllowDragDrop == false)
                IsDragOver = false;

            // The timer is stopped on every drop, so a pending auto-expand tick cannot fire after
            // the drop is done.
            StopDragTimer();
        }

        /// <summary>
        /// OnDragOver event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // Stores the drag source in a static on TreeViewAdv, so the value is shared across all
            // items and is overwritten by whichever item last got DragOver.
            TreeViewAdv.DragOverElement = e.Source as FrameworkElement;
            if (!IsFakeItem)
            {
                if (ParentTreeView.AllowDragDrop || ParentTreeView.AllowDrop)
                {
                    if (!ParentTreeView.IsDragInEditingState)
                    {
                        // IsDragOver is the inverse of IsNeedShowDragMarker. An item that shows a
                        // marker does not also show the drag-over state.
                        IsDragOver = !IsNeedShowDragMarker;
                        if (IsNeedShowDragMarker && m_bIsDragByTimer)
                        {
                            // Any mouse movement away from m_dragByTimerPoint restarts the timer.
                            // The expand tick is therefore pushed back while the pointer keeps
                            // moving over the item.
                            if (!MouseUtils.GetMousePosition(this).Equals(m_dragByTimerPoint))
                            {
                                StopDragTimer();
                                StartDragTimer(e);
                            }
                        }
                    }
                }
            }
        }

        #region OnKeyDown event

        /// <summary>
        /// OnKeyDown event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Keys the base class already handled are not processed again.
            if (!e.Handled)
            {
                switch (e.Key)
                {
                    // Lock, pause and IME mode keys fall through to a bare break and never trigger
                    // navigation.
                    case Key.Pause:
                    case Key.Capital:
                    case Key.KanaMode:
                    case Key.JunjaMode:
                    case Key.FinalMode:
                    case Key.HanjaMode:
                    case Key.ImeConvert:
                    case Key.ImeNonConvert:
                    case Key.ImeAccept:
                    case Key.ImeModeChange:
                        break; //Ignore these keys

                    case Key.Left:
                        HandleLeftKey(e);
                        break;

                    case Key.Right:
                        HandleRightKey(e);
                        break;
                    case Key.Add:
                        this.HandleAddKey(e);
                        break;
                    case Key.Subtract:
                        this.HandleSubtractKey(e);
                        break;

                    case Key.Up:
                        UpKeyHandle();
                        break;

                    case Key.Down:
                        // Down is the only case that sets e.Handled here, from the result of
                        // HandleDownKey, and DownKeyHandle always runs first. The other keys leave
                        // Handled to their own handlers.
                        DownKeyHandle();
                        e.Handled = HandleDownKey();
                        break;

                    case Key.Home:
                        HandleHomeKey(e);
                        break;

                    case Key.End:
                        HandleEndKey(e);
                        break;

                    case Key.Prior:
                        HandlePriorKey(e);
                        break;

                    case Key.Next:
                        HandleNextKey(e);
                        break;
                    case Key.Return:
                        HandleEnterKey(e);
                        break;


                    case Key.Escape:
                        HandleEscapeKey(e);
                        break;

                    case Key.Space:
                        HandleSpaceKey(e);
                        break;

                }
            }


        }

        #endregion OnKeyDown event

        #region OnGotKeyboardFocus event

        /// <summary>
        /// OnGotKeyboardFocus event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Reacts only when focus arrived through a navigation key. Focus set by mouse or by
            // code does not select here.
            if (this.ParentTreeView != null && this.ParentTreeView.WasNavigationKeyDown())
            {
                // Maps the focused element to the item that contains it. Only when that is this
                // item does the code go on, so ancestors that also receive the routed focus event
                // do nothing.
                TreeViewItemAdv focusedItem = TreeViewAdv.GetTreeViewItemFromChildren(Keyboard.FocusedElement as FrameworkElement);
                if (focusedItem != null && focusedItem == this)
                {
                    // m_ismouseSelection is true only for the duration of SetSelectAndFocus and is
                    // reset right after, so later selections are not treated as mouse selections.
                    this.ParentTreeView.externalSelect = false;
                    this.ParentTreeView.m_ismouseSelection = true;
                    this.ParentTreeView.SetSelectAndFocus(focusedItem);
                    this.ParentTreeView.m_ismouseSelection = false;
                    // Marks the event handled only when focus landed on an inner element. Focus on
                    // the item itself keeps routing.
                    if (!(e.OriginalSource is TreeViewItemAdv))
                        e.Handled = true;
                }


            }
        }

        #endregion OnGotKeyboardFocus event

        #region OnPreviewMouseLeftButtonDown event

        /// <summary>
        /// OnPreviewMouseLeftButtonDown event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (this.ParentTreeView != null)
            {
                // Without Shift, a click on a collapsed item ends multi-selection, while an
                // expanded item keeps it. This runs before the base call, so the base handling
                // sees the updated flag.
                if ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift)
                {
                    if (this.ParentTreeView.IsMultiselection && !IsExpanded)
                        this.ParentTreeView.IsMultiselection = false;
                }
            }

            base.OnPreviewMouseLeftButtonDown(e);
        }

        #endregion OnPreviewMouseLeftButtonDown event

        #region OnPreviewMouseRightButtonDown event

        /// <summary>
        /// OnPreviewMouseRightButtonDown event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            if (this.ParentTreeView != null)
            {
                if ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift)
                {
                    if (this.ParentTreeView.IsMultiselection && !IsExpanded)
                        this.ParentTreeView.IsMultiselection = false;
                }
            }

            // Right-clicking moves keyboard focus to this item before the base handling runs.
            this.Focus();

            base.OnPreviewMouseRightButtonDown(e);
        }

        #endregion OnPreviewMouseRightButtonDown event

        #region OnPreviewMouseRightButtonUp event

        /// <summary>
        /// OnPreviewMouseRightButtonUp event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseRightButtonUp(MouseButtonEventArgs e)
        {
            if (this.ParentTreeView != null)
            {
                // The button-down handlers set externalSelect to false and the button-up handlers
                // set it back to true, so the flag is false only while a button is pressed.
                this.ParentTreeView.externalSelect = true;
            }

            this.Focus();

            base.OnPreviewMouseRightButtonUp(e);
        }

        #endregion OnPreviewMouseRightButtonUp event

        #region OnPreviewMouseLeftButtonUp event

        /// <summary>
        /// OnPreviewMouseLeftButtonUp event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (this.ParentTreeView != null)
            {
                this.ParentTreeView.externalSelect = true;
            }
            // The base runs first, then the click-to-edit and resize logic below.
            base.OnPreviewMouseLeftButtonUp(e);
            if (this.Focusable)
            {

                if (ParentTreeView != null && !this.ParentTreeView.IsMultiselection)
                    if (!IsInEditMode)
                    {
                        // Click-to-edit requires a single click on the full header of an item that
                        // is already selected with active selection, that is not read-only, that
                        // is not right after a double-click, and where m_needEditByClick is set.
                        // After 500 ms, Edit_Tick copies m_bIsEditByTimer into IsInEditMode. If a
                        // second click follows within 500 ms, ClickCount is 2,
                        // OnMouseLeftButtonDown clears m_bIsEditByTimer, and the tick then sets
                        // IsInEditMode to false.
                        if (e.ClickCount == 1 && IsMouseOverComplateHeader && m_needEditByClick && IsSelected && IsSelectionActive && !IsReadOnly && !isDoubleClick)
                        {
                            m_editTimer.Tag = this;
                            // Edit_Tick removes this handler after it fires, so each armed edit is
                            // paired with one subscription.
                            m_editTimer.Tick += new EventHandler(Edit_Tick);
                            m_editTimer.Interval = TimeSpan.FromMilliseconds(500);
                            m_editTimer.Start();
                            m_bIsEditByTimer = true;
                            m_editByTimerPoint = MouseUtils.GetMousePosition(this);
                        }
                        else
                        {
                            // Any click that fails the edit conditions cancels a pending edit,
                            // consumes isDoubleClick and re-arms m_needEditByClick for the next
                            // click.
                            m_bIsEditByTimer = false;
                            m_editTimer.Stop();
                            if (isDoubleClick)
                                isDoubleClick = false;
                            m_needEditByClick = true;
                        }
                        if (ParentTreeView.AllowDynamicResizing)
                        {
                            if (ParentTreeView.MultiColumnEnable)
                            {
                                // In multi-column mode with dynamic resizing, Flag_Width is reset
                                // and each child's row presenter is asked to re-arrange.
                                ParentTreeView.Flag_Width = false;
                                if (this.Items.Count > 0)
                                {
                                    TreeViewRowPresenter headerPresenater1 = null;
                                    for (int i = 0; i < this.Items.Count; i++)
                                    {
                                        // Data items need their generated container looked up,
                                        // while items that are containers themselves are read
                                        // directly. In both cases the row presenter is the Content
                                        // of the child's HeaderElement.
                                        if (!(this.Items.GetItemAt(i) is TreeViewItemAdv))
                                        {
                                            if (this.ItemContainerGenerator.ContainerFromIndex(i) is TreeViewItemAdv && (this.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv).HeaderElement != null && (this.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv).HeaderElement is ContentControl && ((this.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv).HeaderElement as ContentControl).Content != null)
                                                headerPresenater1 = ((this.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv).HeaderElement as ContentControl).Content as TreeViewRowPresenter;
                                        }
                                        else if (this.Items.GetItemAt(i) is TreeViewItemAdv && (this.Items.GetItemAt(i) as TreeViewItemAdv).HeaderElement != null && (this.Items.GetItemAt(i) as TreeViewItemAdv).HeaderElement is ContentControl && ((this.Items.GetItemAt(i) as TreeViewItemAdv).HeaderElement as ContentControl).Content != null)
                                            headerPresenater1 = ((this.Items.GetItemAt(i) as TreeViewItemAdv).HeaderElement as ContentControl).Content as TreeViewRowPresenter;
                                        // headerPresenater1 is not cleared between iterations, so
                                        // a child without a presenter causes the previously found
                                        // presenter to be invalidated again.
                                        if (headerPresenater1 != null)
                                        {
                                            headerPresenater1.InvalidateArrange();
                                        }
                                    }
                                }
                            }
                        }
                    }

                // The same Shift rule as in the press handlers is applied again after the base has
                // handled the release.
                if (this.ParentTreeView != null && (Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift)
                {
                    if (this.ParentTreeView.IsMultiselection && !IsExpanded)
                        this.ParentTreeView.IsMultiselection = false;
                }
            }
        }
        #endregion OnPreviewMouseLeftButtonUp event

        #region OnMouseMove event
        /// <summary>
        /// While the mouse moves over a selected item, that item is stored as the tree's
        /// DragTreeItem. The value passes through null first before being set to this item.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            TreeViewItemAdv tempElement = this as TreeViewItemAdv;
            base.OnMouseMove(e);

            if (this != null)
            {
                if (tempElement.IsSelected)
                {
                    ParentTreeView.DragTreeItem = null;
                    ParentTreeView.DragTreeItem = this;
                }
            }

        }

        #endregion OnMouseMove event

        #region OnMouseLeftButtonDown event
        /// <summary>
        /// OnMouseLeftButtonDown event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (ParentTreeView != null)
            {
                // Marks the start of a press, and OnMouseLeftButtonUp restores the flag to true.
                ParentTreeView.externalSelect = false;
            }
            if (this.Focusable)
            {

                if (e.Handled == false && IsEnabled)
                {
                    // An even ClickCount (2, 4, …) is a double-click. It cancels a pending
                    // click-to-edit, so the running edit timer's tick then leaves edit mode off.
                    if (e.ClickCount % 2 == 0)
                        m_bIsEditByTimer = false;

                    // Focuses the item only when its selection is not active and focus is not
                    // already inside it, and only once the header element exists.
                    if (!(IsSelectionActive) && !IsKeyboardFocusWithin)
                        if (HeaderElement != null)
                            this.Focus();
                }
            }
            base.OnMouseLeftButtonDown(e);
        }
        #endregion OnMouseLeftButtonDown event

        /// <summary>
        /// OnMouseRightButtonDown event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            if (ParentTreeView != null)
            {
                ParentTreeView.externalSelect = false;
            }
            if (this.Focusable)
            {

                if (e.Handled == false && IsEnabled)
                {
                    // Same double-click and focus rules as the left-button press.
                    if (e.ClickCount % 2 == 0)
                        m_bIsEditByTimer = false;

                    if (!(IsSelectionActive) && !IsKeyboardFocusWithin)
                        if (HeaderElement != null)
                            this.Focus();
                }
            }
            base.OnMouseRightButtonDown(e);
        }

        /// <summary>
        /// OnMouseLeftButtonUp event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (ParentTreeView != null)
            {
                ParentTreeView.externalSelect = true;
            }

            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// OnMouseRightButtonUp event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            if (ParentTreeView != null)
            {
                ParentTreeView.externalSelect = true;
            }

            base.OnMouseRightButtonUp(e);
        }

        #endregion protected overridden members

        #endregion Events Handling member

        /// <summary>
        /// Applies the edit decision when the edit timer fires. The assignment goes through
        /// CoerceOnIsInEditMode, which forces false for items that are not editable or not loaded.
        /// The handler then unsubscribes so later ticks do not touch edit mode again.
        /// </summary>
        void Edit_Tick(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            if (timer != null)
            {
                IsInEditMode = m_bIsEditByTimer;
                timer.Tick -= Edit_Tick;
            }
        }

        /// <summary>
        /// Drag timer tick: unsubscribes first so it acts at most once per subscription. It works
        /// only when Tag holds the DragEventArgs, the timer is still enabled and the item has
        /// children. It expands only a collapsed item, and only if the drag is timer-driven, the
        /// item is not fake, a marker is wanted, a drop is possible, the tree allows expand-on-drop
        /// and the expander is visible. The timer is then stopped.
        /// </summary>
        void DragTimer_Tick(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            if (timer != null)
            {
                timer.Tick -= DragTimer_Tick;
                if (timer.Tag != null && timer.IsEnabled)
                {
                    DragEventArgs ea = timer.Tag as DragEventArgs;
                    if (Items.Count > 0 && ea != null)
                    {
                        if (m_bIsDragByTimer && (!IsFakeItem && IsNeedShowDragMarker &&
                            TreeViewAdv.IsPossipleDrop && ParentTreeView.IsExpandOnDrop && m_expander != null && m_expander.Visibility == Visibility.Visible))
                        {
                            if (!IsExpanded)
                            {
                                IsExpanded = true;
                                StopDragTimer();
                            }
                        }
                    }
                }
            }
        }


        internal static Size GetDefaultItemSize()
        {
            // Both width and height use the default item height, so the size is square.
            return new Size(C_defaultItemHeight, C_defaultItemHeight);
        }

        internal static double GetDefaultItemsPanelOffset()
        {
            return C_defaultItemsOffset;
        }

        /// <summary>
        /// Invalidates Item Panel 
        /// </summary>
        internal void InvalidatePanelRender()
        {
            // The cast always succeeds because this class implements IItemsPanelRef. The real
            // condition is whether ItemsPanel is set.
            IItemsPanelRef pIRef = this as IItemsPanelRef;

            if (pIRef != null && pIRef.ItemsPanel != null)
            {
                pIRef.ItemsPanel.InvalidateRender();
            }
        }

        /// <summary>
        /// Builds a lookup key. For an item container it is the hash of the data item that its
        /// parent's generator maps it to. It falls back to the container's own hash when the
        /// generator returns UnsetValue, when it returns null or when there is no parent items
        /// control. A TreeViewAdv yields null, and any other object yields its own hash.
        /// </summary>
        internal static object GetHashKey(object obj)
        {
            object returnVal = null;

            if (obj is TreeViewItemAdv)
            {
                TreeViewItemAdv ti = (TreeViewItemAdv)obj;

                if (ti.ParentItemsControl != null)
                {
                    object item = ti.ParentItemsControl.ItemContainerGenerator.ItemFromContainer(ti);

                    // UnsetValue means the generator does not know ti as one of its containers, so
                    // the container itself provides the hash.
                    if (item == DependencyProperty.UnsetValue)
                        returnVal = ti.GetHashCode();
                    else if (item != null)
                        returnVal = item.GetHashCode();
                }

                if (returnVal == null)
                    returnVal = ti.GetHashCode();
            }
            else if (!(obj is TreeViewAdv))
                returnVal = obj.GetHashCode();

            return returnVal;
        }

        /// <summary>
        /// This function provide firing of events, animation of items.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="baseValue"></param>
        /// <returns></returns>
        private static object CoerceOnIsExpanded(DependencyObject d, object baseValue)
        {
            // Only items that have a parent tree and children take part. A set m_bUpdateCoerce is
            // a one-shot bypass: it is consumed and the value passes through unchanged. Otherwise,
            // when an animation is running or the value really changes, the matching before-event
            // is raised, and isdoubleclick is consumed into IsExpandingOnDoubleClick. Whatever
            // happens, any item being edited leaves edit mode.
            TreeViewItemAdv item = d as TreeViewItemAdv;

            bool bIsExpanded = (bool)baseValue;

            if (item != null)
            {
                if (item.ParentTreeView != null)
                {
                    if (item.Items.Count > 0)
                    {
                        if (item.m_bUpdateCoerce)
                        {
                            item.m_bUpdateCoerce = false;
                        }
                        else
                        {
                            if (item.m_bAnimating || item.IsExpanded != bIsExpanded)
                            {
                                // Collapse path. Cancelling keeps the item expanded. If not
                                // cancelled and an animation type is set, the value is still
                                // coerced to true while the collapse animation starts. For
                                // example, for an expanded item set to false with animation on,
                                // this returns true and calls StartAnimation(false).
                                if (!bIsExpanded)
                                {
                                    ExpandingCollapsingEventArgs e =
                                        new ExpandingCollapsingEventArgs(TreeViewAdv.CollapsingEvent, item);

                                    if (item.ParentTreeView.isdoubleclick == true)
                                    {
                                        e.IsExpandingOnDoubleClick = true;
                                        item.ParentTreeView.isdoubleclick = false;
                                    }
                                    else
                                    {
                                        e.IsExpandingOnDoubleClick = false;
                                    }

                                    item.ParentTreeView.BeforeCollapse(e);

                                    if (!e.Cancel)
                                    {
                                        if (item.ParentTreeView.AnimationType != AnimationType.None)
                                        {
                                            bIsExpanded = true;

                                            item.StartAnimation(false);
                                        }

                                    }
                                    else
                                    {
                                        bIsExpanded = true;
                                    }
                                }
                                else
                                {
                                    ExpandingCollapsingEventArgs e =
                                        new ExpandingCollapsingEventArgs(TreeViewAdv.ExpandingEvent, item);

                                    if (item.ParentTreeView.isdoubleclick == true)
                                    {
                                        e.IsExpandingOnDoubleClick = true;
                                        item.ParentTreeView.isdoubleclick = false;
                                    }
                                    else
                                    {
                                        e.IsExpandingOnDoubleClick = false;
                                    }
                                    item.ParentTreeView.BeforeExpand(e);


                                    // Expand path. Cancelling forces false. The expand animation
                                    // runs only the first time, when isExpandedAlready is false,
                                    // and the current desired height is captured first for the
                                    // animation to use.
                                    if (!e.Cancel)
                                    {
                                        if (item.ParentTreeView.AnimationType != AnimationType.None && item.isExpandedAlready == false)
                                        {
                                            item.DesiredItemHeight = item.DesiredSize.Height;

                                            item.StartAnimation(true);
                                        }

                                    }
                                    else
                                    {
                                        bIsExpanded = false;
                                    }
                                }
                            }

                        }
                    }
                }
            }

            // Runs on every coerce of IsExpanded, even when nothing changes, so toggling any item
            // ends the tree's current edit.
            if (item != null && item.ParentTreeView != null)
            {
                if (item.ParentTreeView.EditingItem != null)
                    item.ParentTreeView.EditingItem.IsInEditMode = false;
            }

            return bIsExpanded;
        }

        #region Sorting

        /// <summary>
        /// Sorts TreeViewItem with OnSortingChanged
        /// </summary>
        public void SortTreeViewItem()
        {
            // Clears this item's SortDescriptions and has the tree sort it with the directions
            // stored by OnSortingChanged. Child entries that are themselves containers with
            // children are then sorted and iterated as well. When EnabledRecursiveSorting is
            // false, every such child is handled. When it is true, only expanded children are
            // handled. Data items that are not containers are skipped at this level.
            TreeViewItemAdv treeViewItem = null;
            if (this != null)
            {
                treeViewItem = this as TreeViewItemAdv;

                if (treeViewItem.ParentTreeView != null)
                {
                    treeViewItem.Items.SortDescriptions.Clear();
                    treeViewItem.ParentTreeView.SortingTreeView(treeViewItem, treeViewItem.newvalue, treeViewItem.oldvalue);


                    if (!treeViewItem.ParentTreeView.EnabledRecursiveSorting)
                    {
                        foreach (var item in treeViewItem.Items)
                        {
                            TreeViewItemAdv treeViewItemadv = item as TreeViewItemAdv;
                            if (treeViewItemadv != null && treeViewItemadv.HasItems)
                            {

                                treeViewItemadv.Items.SortDescriptions.Clear();
                                treeViewItemadv.ParentTreeView.SortingTreeView(treeViewItemadv, treeViewItem.newvalue, treeViewItem.oldvalue);
                                treeViewItemadv.ParentTreeView.IterateItems(treeViewItemadv, treeViewItemadv.ParentTreeView, treeViewItem.newvalue, treeViewItem.oldvalue);
                            }
                        }
                    }
                    else
                    {
                        foreach (var item in treeViewItem.Items)
                        {
                            TreeViewItemAdv treeViewItemadv = item as TreeViewItemAdv;
                            if (treeViewItemadv != null && treeViewItemadv.HasItems && treeViewItemadv.IsExpanded)
                            {

                                treeViewItemadv.Items.SortDescriptions.Clear();
                                treeViewItemadv.ParentTreeView.SortingTreeView(treeViewItemadv, treeViewItem.newvalue, treeViewItem.oldvalue);
                                treeViewItemadv.ParentTreeView.IterateItems(treeViewItemadv, treeViewItemadv.ParentTreeView, treeViewItem.newvalue, treeViewItem.oldvalue);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Stores the new and old sorting direction and sorts the item
        /// </summary>
        private static void OnSortingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Both directions are stored in fields first, because SortTreeViewItem reads newvalue
            // and oldvalue from there rather than from the event.
            TreeViewItemAdv tempItem = d as TreeViewItemAdv;

            if (tempItem != null)
            {

                tempItem.newvalue = (SortDirection)e.NewValue;
                tempItem.oldvalue = (SortDirection)e.OldValue;
                tempItem.SortTreeViewItem();

            }

        }
        #endregion

        /// <summary>
        /// Coerce on IsExpandedInternal
        /// </summary>
        /// <param name="d"></param>
        /// <param name="baseValue"></param>
        /// <returns></returns>
        private static object CoerceOnIsExpandedInternal(DependencyObject d, object baseValue)
        {
            // Applies only when animation is on and the item has children. Apart from the one-shot
            // m_bUpdateCoerce bypass, a request that differs from IsExpanded, or any request made
            // during an animation, is inverted. For example, if IsExpanded is true and false is
            // requested, the result is true.
            TreeViewItemAdv item = d as TreeViewItemAdv;

            bool bIsExpanded = (bool)baseValue;

            if (item != null)
            {
                if (item.ParentTreeView != null)
                {
                    if (item.Items.Count > 0)
                    {
                        if (item.ParentTreeView.AnimationType != AnimationType.None)
                        {
                            if (item.m_bUpdateCoerce)
                            {
                                item.m_bUpdateCoerce = false;
                            }
                            else
                            {
                                if (item.m_bAnimating || item.IsExpanded != bIsExpanded)
                                    bIsExpanded = !bIsExpanded;
                            }
                        }
                    }
                }
            }

            return bIsExpanded;
        }

        /// <summary>
        /// Coerce in IsSelected
        /// </summary>
        /// <param name="d"></param>
        /// <param name="baseValue"></param>
        /// <returns></returns>
        private static object CoerceOnIsSelected(DependencyObject d, object baseValue)
        {

            TreeViewItemAdv itemAdv = d as TreeViewItemAdv;
            // itemAdv is dereferenced here before the null check below.
            TreeViewAdv item = itemAdv.ParentTreeView;

            bool isSelected = (bool)baseValue;

            // A read-only item can never be selected, so the value is coerced to false.
            if (itemAdv.IsReadOnly == false)
            {
                // Dims the header to half opacity while the tree holds a SelectedFalseItem and
                // this item is in an m_bUpdatingCoerce pass. Otherwise full opacity is restored.
                if (itemAdv != null && item != null && itemAdv.CompleteHeaderElement != null && item.SelectedFalseItem != null && itemAdv.m_bUpdatingCoerce)
                {
                    itemAdv.CompleteHeaderElement.Opacity = 0.5;
                }
                else if (itemAdv.CompleteHeaderElement != null)
                    itemAdv.CompleteHeaderElement.Opacity = 1;
                return isSelected;
            }
            else
                return false;
        }
        /// <summary>
        /// Coerce on IsInEditMode
        /// </summary>
        /// <param name="d"></param>
        /// <param name="baseValue"></param>
        /// <returns></returns>
        private static object CoerceOnIsInEditMode(DependencyObject d, object baseValue)
        {

            TreeViewItemAdv item = d as TreeViewItemAdv;

            bool isInEditMode = (bool)baseValue;

            // Edit mode is forced off for items that are not editable or not yet loaded. For
            // example, a timer-driven edit that fires before Loaded returns false.
            if (item.IsEditable == false || item.IsLoaded == false)
                isInEditMode = false;
            return isInEditMode;
        }

        /// <summary>
        /// Animation
        /// </summary>
        /// <param name="isExpandProperty"></param>
        private void StartAnimation(bool isExpandProperty)
        {
            // The direction is stored before UpdateAnimation runs, and the animation is prepared
            // before it begins.
            m_bAnimatinExpand = isExpandProperty;

            UpdateAnimation(isExpandProperty);

            if (isExpandProperty)
                BeginExpandAnimation();
            else
                BeginCollapseAnimation();
        }

        /// <summary>
        /// OnIsExpandedChanged
        /// </summary>
        /// <param name="e"></param>
        internal void OnIsExpandedChanged(DependencyPropertyChangedEventArgs e)
        {

            // Extended-virtualization accounting runs only when the tree's isAlreadyExpanded is
            // false and the data context implements IVirtualTree.
            if ((this.ParentTreeView != null && this.ParentTreeView.IsVirtualizing) && this.ParentTreeView.VirtualizationMode == VirtualizationMode.Extended)
            {
                if (!this.ParentTreeView.isAlreadyExpanded)
                {
                    if (this.DataContext is IVirtualTree)
                    {
                        if (IsExpanded)
                        {

                            // ExtentHeight <= 0 means this node's rows are not yet counted, which
                            // prevents adding them twice. On collapse, the value is reset to 0 to
                            // re-arm this check.
                            if (((IVirtualTree)this.DataContext).ExtentHeight <= 0)
                            {
                                // An ItemsCount of zero is taken from Items.Count. treeHeight is
                                // fixed from the first measured item height and acts as the row
                                // height from then on.
                                if (((IVirtualTree)this.DataContext).ItemsCount == 0)
                                    ((IVirtualTree)this.DataContext).ItemsCount = this.Items.Count;
                                if ((this.ParentTreeView.treeHeight == 0))
                                    this.ParentTreeView.treeHeight = this.DesiredSize.Height;
                                // The panel extent grows by row count × row height. For example, 5
                                // children at 24 gives 120.
                                if ((this.ParentTreeView.m_treeviewadvVirtualizingPanel != null))
                                    this.ParentTreeView.m_treeviewadvVirtualizingPanel.m_extentSize.Height += ((IVirtualTree)this.DataContext).ItemsCount * this.ParentTreeView.treeHeight;

                                // With no expanded descendants, the node counts its own
                                // ItemsCount. Otherwise itemcount is zeroed, because
                                // GetExpandedItemConut accumulates into that field.
                                if (this.ExpandedItems.Count == 0)
                                {
                                    ExpandedItemsCount = ((IVirtualTree)this.DataContext).ItemsCount;
                                    this.ParentTreeView.ExtentHeight += (ExpandedItemsCount * this.ParentTreeView.treeHeight);
                                    ((IVirtualTree)this.DataContext).ExtentHeight = ExpandedItemsCount * this.ParentTreeView.treeHeight;
                                }
                                else
                                {
                                    this.itemcount = 0;
                                    double items = GetExpandedItemConut(this);
                                    this.ParentTreeView.ExtentHeight += (items * this.ParentTreeView.treeHeight);
                                    ((IVirtualTree)this.DataContext).ExtentHeight = items * this.ParentTreeView.treeHeight;
                                }
                                this.ParentTreeView.expandedItemsCount += 1;

                                // A missing Parent link is filled from the parent container's data
                                // context. Each ancestor's ExtentHeight then grows by this node's
                                // rows. For example, 3 rows at 20 add 60 to the parent and 60 to
                                // the grandparent.
                                IVirtualTree parent = ((IVirtualTree)this.DataContext).Parent;
                                if (parent == null && this.ParentTreeViewItem != null && this.ParentTreeViewItem.DataContext != null)
                                {
                                    ((IVirtualTree)this.DataContext).Parent = this.ParentTreeViewItem.DataContext as IVirtualTree;
                                    parent = ((IVirtualTree)this.DataContext).Parent;
                                }
                                do
                                {
                                    if (parent != null)
                                    {
                                        parent.ExtentHeight += ((IVirtualTree)this.DataContext).ItemsCount * this.ParentTreeView.treeHeight;
                                        parent = parent.Parent;
                                    }
                                } while (parent != null);
                                
                                ((IVirtualTree)this.DataContext).IsExpanded = IsExpanded = true;
                                // IsExpanded is set together with the data flag, and the scroll
                                // host is told its extent changed.
                                this.ParentTreeView.ScrollHost.InvalidateScrollInfo();
                            }
                        }
                        else
                        {
                            // The subtraction is skipped whenever it would make the panel extent
                            // negative.
                            if ((this.ParentTreeView.m_treeviewadvVirtualizingPanel != null && this.ParentTreeView.m_treeviewadvVirtualizingPanel.m_extentSize.Height >= (this.Items.Count * this.ParentTreeView.treeHeight)))
                                this.ParentTreeView.m_treeviewadvVirtualizingPanel.m_extentSize.Height -= this.Items.Count * this.ParentTreeView.treeHeight;

                            // The tree extent uses the same guard. Without expanded descendants,
                            // Items.Count rows are removed. Otherwise the recursive count is
                            // removed.
                            if (this.ParentTreeView.ExtentHeight >= (this.Items.Count * this.ParentTreeView.treeHeight))
                            {
                                if (this.ExpandedItems.Count == 0)
                                    this.ParentTreeView.ExtentHeight -= this.Items.Count * this.ParentTreeView.treeHeight;
                                else
                                {
                                    this.itemcount = 0;
                                    this.ParentTreeView.ExtentHeight -= (GetExpandedItemConut(this) * this.ParentTreeView.treeHeight);
                                }
                            }
                            ((IVirtualTree)this.DataContext).ExtentHeight = 0;
                            // The data extent is zeroed so that the next expand recounts through
                            // the ExtentHeight <= 0 check.
                            this.ParentTreeView.expandedItemsCount -= 1;

                            IVirtualTree parent = ((IVirtualTree)this.DataContext).Parent;
                            do
                            {
                                if (parent != null)
                                {
                                    // Ancestors lose Items.Count rows when exactly one expanded
                                    // item is recorded, and the recursive count otherwise.
                                    if (this.ExpandedItems.Count == 1)
                                        parent.ExtentHeight -= this.Items.Count * this.ParentTreeView.treeHeight;
                                    else
                                    {
                                        this.itemcount = 0;
                                        parent.ExtentHeight -= (GetExpandedItemConut(this) * this.ParentTreeView.treeHeight);
                                    }
                                    parent = parent.Parent;
                                }
                            } while (parent != null);

                            ((IVirtualTree)this.DataContext).ItemsCount = 0;
                            ((IVirtualTree)this.DataContext).IsExpanded = IsExpanded = false;
                            // ItemsCount is reset so the next expand reads Items.Count again, and
                            // IsExpanded is set to false together with the data flag.
                            this.ParentTreeView.ScrollHost.InvalidateScrollInfo();
                        }
                    }
                }
            }

            if (this.ParentTreeView != null)
            {
                ((TreeViewAdv)this.ParentTreeView).ExpandingTreeViewItem(this);
                // Root items record their index in the tree's ExpandedItemsIndexCollection. The
                // generator index is tried first, and Items.IndexOf is used when that gives -1 or
                // is already listed. The Contains checks keep each index listed only once.
                if (this.ParentTreeViewItem == null)
                {
                    if (IsExpanded)
                    {

                        int itemIndex = this.ParentTreeView.ItemContainerGenerator.IndexFromContainer(this);
                        if (itemIndex != -1 && !this.ParentTreeView.ExpandedItemsIndexCollection.Contains(itemIndex))
                        {
                            this.ParentTreeView.ExpandedItemsIndexCollection.Add(itemIndex);
                            this.InvalidateMeasure();
                        }
                        else
                        {
                            itemIndex = this.ParentTreeView.Items.IndexOf(this);
                            if (itemIndex != -1)
                            {
                                if (!this.ParentTreeView.ExpandedItemsIndexCollection.Contains(itemIndex))
                                {
                                    this.ParentTreeView.ExpandedItemsIndexCollection.Add(itemIndex);
                                    this.InvalidateMeasure();
                                }
                            }
                        }
                        // isExpandedAlready makes CoerceOnIsExpanded skip the expand animation on
                        // later expands.
                        this.isExpandedAlready = true;
                    }
                    else
                    {
                        int itemIndex = this.ParentTreeView.ItemContainerGenerator.IndexFromContainer(this);
                        if (itemIndex != -1 && this.ParentTreeView.ExpandedItemsIndexCollection.Contains(itemIndex))
                        {
                            this.ParentTreeView.ExpandedItemsIndexCollection.Remove(itemIndex);
                        }
                        else
                        {
                            itemIndex = this.ParentTreeView.Items.IndexOf(this);
                            if (itemIndex != -1)
                            {
                                if (this.ParentTreeView.ExpandedItemsIndexCollection.Contains(itemIndex))
                                {
                                    this.ParentTreeView.ExpandedItemsIndexCollection.Remove(itemIndex);
                                }
                            }
                        }
                        // After a collapse in extended mode, the vertical offset is moved by 0.1
                        // so the panel sees an offset change.
                        if (this.ParentTreeView.IsVirtualizing && this.ParentTreeView.VirtualizationMode == VirtualizationMode.Extended)
                            this.ParentTreeView.m_treeviewadvVirtualizingPanel.ScrollInfo.SetVerticalOffset(this.ParentTreeView.m_treeviewadvVirtualizingPanel.ScrollInfo.VerticalOffset + 0.1);
                        this.isExpandedAlready = false;
                    }
                }
            }
            // Nested items keep their index in the parent item's collection, using the same
            // generator-then-IndexOf lookup.
            if (this.ParentTreeViewItem != null)
            {
                if (IsExpanded)
                {

                    int itemIndex = this.ParentTreeViewItem.ItemContainerGenerator.IndexFromContainer(this);
                    if (itemIndex != -1 && !this.ParentTreeViewItem.ExpandedItemsIndexCollection.Contains(itemIndex))
                    {
                        this.ParentTreeViewItem.ExpandedItemsIndexCollection.Add(itemIndex);
                        this.InvalidateMeasure();
                    }
                    else
                    {
                        itemIndex = this.ParentTreeViewItem.Items.IndexOf(this);
                        if (itemIndex != -1)
                        {
                            if (!this.ParentTreeViewItem.ExpandedItemsIndexCollection.Contains(itemIndex))
                            {
                                this.ParentTreeViewItem.ExpandedItemsIndexCollection.Add(itemIndex);
                                this.InvalidateMeasure();
                            }
                        }
                    }
                }
                else
                {
                    int itemIndex = this.ParentTreeViewItem.ItemContainerGenerator.IndexFromContainer(this);
                    if (itemIndex != -1 && this.ParentTreeViewItem.ExpandedItemsIndexCollection.Contains(itemIndex))
                    {
                        this.ParentTreeViewItem.ExpandedItemsIndexCollection.Remove(itemIndex);
                    }
                    else
                    {
                        itemIndex = this.ParentTreeViewItem.Items.IndexOf(this);
                        if (itemIndex != -1)
                        {
                            if (this.ParentTreeViewItem.ExpandedItemsIndexCollection.Contains(itemIndex))
                            {
                                this.ParentTreeViewItem.ExpandedItemsIndexCollection.Remove(itemIndex);
                            }
                        }
                    }
                }
            }

            // This static flag is shared by all panels, and it is reset for the Extended and None
            // modes.
            if (this.ParentTreeView != null && (this.ParentTreeView.VirtualizationMode == VirtualizationMode.Extended || this.ParentTreeView.VirtualizationMode == VirtualizationMode.None))
            {
                TreeViewAdvVirtualizingPanel.IsHorizontalScroll = false;
            }
        }
        /// <summary>
        /// Adds to this.itemcount, so callers zero it first. For each expanded child, the child's
        /// ExpandedItemsCount is added, and the method then recurses into that child's expanded
        /// children. A node without expanded children adds its own count. For example, the item
        /// with child X (count 4), whose only expanded child is Y (count 2, none below), gives 4 +
        /// 2 = 6. The item's own count is not added in that case.
        /// </summary>
        private double GetExpandedItemConut(TreeViewItemAdv treeViewItemAdv)
        {
            if (treeViewItemAdv.ExpandedItems.Count > 0)
            {
                foreach (var item in treeViewItemAdv.ExpandedItems)
                {
                    if (item != null)
                    {
                        this.itemcount += item.ExpandedItemsCount;
                        if (item.ExpandedItems.Count > 0)
                        {
                            foreach (var items in item.ExpandedItems)
                            {
                                if (items != null)
                                    GetExpandedItemConut(items);

                            }
                        }
                    }
                }
            }
            else
            {
                this.itemcount += treeViewItemAdv.ExpandedItemsCount;
            }
            return this.itemcount;
        }
    }
}
