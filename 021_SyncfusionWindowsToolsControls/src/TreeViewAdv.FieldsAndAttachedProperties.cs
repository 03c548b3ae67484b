/*
 * Holds the per-control state of an enhanced tree: selection, drag, expansion, virtualization
 * heights and column widths. The constructor wires the lifecycle handlers. Loaded subscribes to
 * SelectedItems changes and rebuilds the model list, and Unloaded undoes that and detaches both
 * lifecycle handlers. SelectedItems_CollectionChanged pushes SelectedItems changes onto the
 * IsSelected state of item containers, looking each container up through the generator,
 * m_treeviewadv or LinearItems. OnItemsChanged keeps LinearList, ExtentHeight and the selection in
 * step with the root items. GetExtentedTreeHeight sums item heights across root and expanded
 * items, recursing through GetExtentedExpandedTreeHeight, and static Get/Set pairs expose the
 * attached properties.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using Syncfusion.Windows.Tools;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents an enhanced tree view which displays items with hierarchical data in a tree structure.
    /// </summary>
    public partial class TreeViewAdv : ItemsControl, IItemsPanelRef, IItemContainer
    {

        #region Fields

        /// <summary>
        /// Receives each SelectedItems entry that OnItemsChanged drops on a Remove because it is no
        /// longer among Items.
        /// </summary>
        internal ObservableCollection<object> oldselectedItems = new ObservableCollection<object>();
        double spaceBetweenTwoRect = 20;
        Rect scrollBounds = Rect.Empty;
        Point latestMousePossition = new Point(0, 0);
        /// <summary>
        /// Searched by SelectedItems_CollectionChanged when the generator has no container for an
        /// added data item; every container here whose data object is selected gets marked
        /// selected.
        /// </summary>
        internal List<TreeViewItemAdv> m_treeviewadv = new List<TreeViewItemAdv>();
        internal double m_treeviewitemadvHeight = 20;
        internal List<object> m_itemObject = new List<object>();
        /// <summary>
        /// Keyed by each column's ActualIndex and seeded with 0 only while empty, from either
        /// OnApplyTemplate or OnAllowDynamicResizingChanged. Dictionary.Add throws on a repeated
        /// key, so ActualIndex values must be distinct.
        /// </summary>
        internal Dictionary<int, double> cell_width = new Dictionary<int, double>();
        internal Dictionary<double, TreeViewRowPresenter> row = new Dictionary<double, TreeViewRowPresenter>();
        internal Dictionary<int, double> rowWidth = new Dictionary<int, double>();
        internal ObservableCollection<TreeViewColumn> columnsState = new ObservableCollection<TreeViewColumn>();
        internal ObservableCollection<TreeViewRowPresenter> rowPresenterCollection = new ObservableCollection<TreeViewRowPresenter>();
        internal ObservableCollection<TreeViewHeaderRowPresenter> rowHeaderPresenterCollection = new ObservableCollection<TreeViewHeaderRowPresenter>();
        internal bool AllowUpdate = true;

        internal bool externalSelect = true;

        internal bool allowSelectedTreeItem = true;
        int startindex = -1;
        internal double scalefractionx = 1;
        internal double scalefractiony = 1;
        int internalcurrentindex = -1;
        /// <summary>
        /// Walked by GetExtentedTreeHeight, which adds up the child heights of every container
        /// listed here.
        /// </summary>
        internal ObservableCollection<TreeViewItemAdv> ExpandedItems = new ObservableCollection<TreeViewItemAdv>();
        internal ObservableCollection<int> ExpandedItemsIndexCollection = new ObservableCollection<int>();
        /// <summary>
        /// On a Reset with virtualization on, the values are scanned to rebuild ExtentHeight from
        /// the expanded root items that are still present.
        /// </summary>
        internal Dictionary<int, TreeViewItemAdv> ExpandedTreeViewAdvItems = new Dictionary<int, TreeViewItemAdv>();
        private Border dragvisualborder = new Border();
        private TextBlock visualtext = new TextBlock();
        internal ArrayList droppedobjects = new ArrayList();
        internal TreeViewItemAdvCollection tempselectedContainers = new TreeViewItemAdvCollection();
        internal bool AllowChange = true;
        internal TreeViewItemAdvCollection m_selectedContainers = new TreeViewItemAdvCollection();
        TreeObjectCollection m_draggingItmes = new TreeObjectCollection();
        internal TreeViewItemAdvCollection m_draggingItmesContiners = new TreeViewItemAdvCollection();
        TreeItemsControlCollection m_draggingParentItmes = new TreeItemsControlCollection();
        internal ArrayList ExpandStateLinearList = new ArrayList();
        internal ArrayList AlreadyExpandedLinearList = new ArrayList();
        internal ArrayList SelectedStateLinearList = new ArrayList();


        Popup m_dragPopup = new TreeViewItemAdvDragPopup();
        Stack<TreeViewItemAdv> m_itemsStack = new Stack<TreeViewItemAdv>();
        Stack<object> l_itemStack = new Stack<object>();
        /// <summary>
        /// Filled on a Move, one entry per moved data item. Dictionary.Add needs the key to be
        /// absent, so moving an item that is already recorded throws.
        /// </summary>
        internal Dictionary<object, object> m_MovedItems = new Dictionary<object, object>();
        bool m_IsDraggedItemIsTreeViewItemAdv = true;
        /// <summary>
        /// Maps a container to the desired height of its header element, or 0 if it has no header
        /// yet. Maintained by OnItemsChanged only while IsVirtualizing is true.
        /// </summary>
        internal Dictionary<object, double> LinearList = new Dictionary<object, double>();
        /// <summary>
        /// Maps a data object to its container. SelectedItems_CollectionChanged uses it as the last
        /// lookup for items the generator can't resolve, and Unloaded clears it.
        /// </summary>
        internal Dictionary<object, TreeViewItemAdv> LinearItems = new Dictionary<object, TreeViewItemAdv>();
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewAdv"/> class.
        /// </summary>
        public TreeViewAdv()
        {
            // Unloaded sets this back to false.
            m_loaded = true;

            // SelectedItems is set through its property key, so each instance gets its own
            // TreeObjectCollection rather than a shared default.
            this.SetValue(TreeViewAdv.SelectedItemsPropertyKey, new TreeObjectCollection());
            // Expanded and Collapsed events from expanders inside the tree are routed to one
            // handler.
            this.AddHandler(Expander.ExpandedEvent, new RoutedEventHandler(this.ExpandedCollapsedHandler));
            this.AddHandler(Expander.CollapsedEvent, new RoutedEventHandler(this.ExpandedCollapsedHandler));
            // The LayoutUpdated handler removes itself after its first visible, initialized pass,
            // so sorting is applied only once this way.
            this.LayoutUpdated += new EventHandler(TreeViewAdv_LayoutUpdated);
            this.Loaded += new RoutedEventHandler(TreeViewAdv_Loaded);
            this.Unloaded += new RoutedEventHandler(TreeViewAdv_Unloaded);
        }

        /// <summary>
        /// Unloaded detaches the SelectedItems listener, clears the container cache, drops the fake
        /// items panel, and removes both lifecycle handlers. A later reload of the same instance
        /// therefore does not run TreeViewAdv_Loaded again.
        /// </summary>
        void TreeViewAdv_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.SelectedItems != null)
            {
                // Removing works with a fresh delegate because delegate equality compares target
                // and method.
                this.SelectedItems.CollectionChanged -= new NotifyCollectionChangedEventHandler(SelectedItems_CollectionChanged);
            }
            m_loaded = false;
            if (this.Items != null)
            {
                this.LinearItems.Clear();
            }

            if (this.m_fakeItemsPanel != null)
                this.m_fakeItemsPanel = null;
            this.Loaded -= new RoutedEventHandler(TreeViewAdv_Loaded);
            this.Unloaded -= new RoutedEventHandler(TreeViewAdv_Unloaded);
        }

        /// <summary>
        /// Loaded subscribes to SelectedItems changes and starts SelectedTreeViewItems as a new
        /// empty list, so containers tracked earlier are forgotten. It then builds one TreeModel
        /// per root item, and iTree stays null for items that don't implement IVirtualTree.
        /// </summary>
        void TreeViewAdv_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.SelectedItems != null)
            {
                this.SelectedItems.CollectionChanged += new NotifyCollectionChangedEventHandler(SelectedItems_CollectionChanged);

            }
            this.SelectedTreeViewItems = new List<TreeViewItemAdv>();
            if (this.IsVirtualizing)
            {
                // Only extended virtualization with a virtualizing panel present asks that panel
                // to re-measure.
                if (this.VirtualizationMode == VirtualizationMode.Extended && m_treeviewadvVirtualizingPanel != null)
                {
                    m_treeviewadvVirtualizingPanel.InvalidateMeasure();
                }
            }
            this.modelItems = new List<TreeModel>();
            if (m_scrollinfo != null)
                this.tempViewPortHeight = m_scrollinfo.ViewportHeight;
            foreach (object o in this.Items)
            {
                this.modelItems.Add(new TreeModel() { iTree = o as IVirtualTree });
            }
        }
        /// <summary>
        /// Until the control is both visible and initialized, this runs on every layout pass. The
        /// first qualifying pass applies a non-None Sorting and then unsubscribes, even when
        /// Sorting is None.
        /// </summary>
        void TreeViewAdv_LayoutUpdated(object sender, EventArgs e)
        {
            if (this.Visibility == Visibility.Visible && this.IsInitialized)
            {
                if (this.Sorting != SortDirection.None)
                    SortingTreeView(this, this.Sorting, SortDirection.None);
                this.LayoutUpdated -= new EventHandler(TreeViewAdv_LayoutUpdated);
            }
        }

        internal virtual void OnItemGenerated(RoutedEventArgs e)
        {
            // Raises the given routed event with this tree as the raising element.
            this.RaiseEvent(e);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The items presenter is looked up by its template part name and is null if the
            // template doesn't supply it.
            m_itemsHost = this.GetTemplateChild(C_itemsPresenterName) as ItemsPresenter;

            if (ScrollHost != null)
            {
                ScrollHost.KeyDown += new KeyEventHandler(ScrollViewer_KeyDown);
            }

            if (ScrollHost != null)
                ScrollHost.PanningMode = PanningMode.Both;

            SizeChanged += new SizeChangedEventHandler(TreeViewAdv_SizeChanged);

            // Column wrapping and the default column are set up before cell_width is seeded, so
            // the seeding loop sees the Columns they produce.
            SetWrappedColumns();

            InitializeDefaultColumn();

            // The Count check keeps a second template application, or a prior seeding from
            // OnAllowDynamicResizingChanged, from adding duplicate keys.
            if (AllowDynamicResizing && MultiColumnEnable && cell_width.Count <= 0 && Columns != null)
            {
                foreach (TreeViewColumn col in Columns)
                {
                    cell_width.Add(col.ActualIndex, 0);
                }
            }
        }

        private void TreeViewAdv_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Any size change marks the tree as needing a new arrange pass.
            this.allowArrange = true;
        }

        /// <summary>
        /// Brings specificed item into view.
        /// </summary>
        /// <param name="item">The item that should be display in view.</param>
        public void BringIntoView(TreeViewItemAdv item)
        {
            if (item != null)
            {
                // The status flag and m_viewableitem are recorded before the request so that code
                // reacting to the bring-into-view can identify the target item.
                this.bringintoviewstatus = true;
                this.m_viewableitem = item;
                item.isMakeVisibleCalled = true; ;
                // The rectangle starts at the item's own origin and spans its desired size, so the
                // request asks for the whole item to be shown.
                item.BringIntoView(new Rect(0, 0, item.DesiredSize.Width, item.DesiredSize.Height));
            }
        }

        /// <summary>
        /// Gets the expander style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Returns Expander Style.</returns>
        public static Style GetExpanderStyle(DependencyObject obj)
        {
            // Unboxes the stored value; an object on which the property was never set yields the
            // property's registered default.
            return (Style)obj.GetValue(ExpanderStyleProperty);
        }

        /// <summary>
        /// Sets the expander style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetExpanderStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(ExpanderStyleProperty, value);
        }

        /// <summary>
        /// Gets the sorting.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Returns SortDirecion.</returns>
        public static SortDirection GetSorting(DependencyObject obj)
        {
            return (SortDirection)obj.GetValue(SortingProperty);
        }

        /// <summary>
        /// Sets the sorting.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetSorting(DependencyObject obj, SortDirection value)
        {
            obj.SetValue(SortingProperty, value);
        }

        /// <summary>
        /// Gets the sorting field.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Returns SortingField as string.</returns>
        public static string GetSortingField(DependencyObject obj)
        {
            return (string)obj.GetValue(SortingFieldProperty);
        }

        /// <summary>
        /// Sets the sorting field.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetSortingField(DependencyObject obj, string value)
        {
            obj.SetValue(SortingFieldProperty, value);
        }

        /// <summary>
        /// Gets the line brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Returns Line brush</returns>
        public static Brush GetLineBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(LineBrushProperty);
        }

        /// <summary>
        /// Sets the line brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetLineBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(LineBrushProperty, value);
        }

        /// <summary>
        /// Gets the value of the IsVirtualizingProperty attached property
        /// for a specific <see cref="T:System.Windows.DependencyObject" />.
        /// </summary>
        /// <param name="o">
        /// The <see cref="T:System.Windows.DependencyObject" /> from
        /// which the property value is read.
        /// </param>
        /// <returns>
        /// The IsVirtualizingProperty property value for the
        /// provided <see cref="T:System.Windows.DependencyObject" />.
        /// </returns>
        public static bool GetIsVirtualizing(DependencyObject o)
        {
            // The cast unboxes a bool, so the property must hold a bool value.
            return (bool)o.GetValue(IsVirtualizingProperty);
        }

        /// <summary>
        /// Sets the value of the IsVirtualizing of the attached property
        /// to a specified <see cref="T:System.Windows.DependencyObject" />.
        /// </summary>
        /// <param name="element">
        /// The <see cref="T:System.Windows.DependencyObject" />
        /// to which the attached property is written.
        /// </param>
        /// <param name="value">
        /// The needed IsVirtualizing property value.
        /// </param>
        public static void SetIsVirtualizing(DependencyObject element, bool value)
        {
            element.SetValue(IsVirtualizingProperty, value);
        }

        /// <summary>
        /// Gets the items size.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Returns Items Size.</returns>
        public static Size GetItemsSize(DependencyObject obj)
        {
            return (Size)obj.GetValue(ItemsSizeProperty);
        }

        /// <summary>
        /// Sets the items size.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetItemsSize(DependencyObject obj, Size value)
        {
            obj.SetValue(ItemsSizeProperty, value);
        }

        /// <summary>
        /// Gets the show root lines value
        /// </summary>
        public static bool GetShowRootLines(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowRootLinesProperty);
        }
        /// <summary>
        /// Sets the show root lines values.
        /// </summary> 
        public static void SetShowRootLines(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowRootLinesProperty, value);
        }
        /// <summary>
        /// Runs only with AllowMultiSelect and maps SelectedItems changes onto container IsSelected
        /// state and the SelectedTreeViewItems list. Entries may be containers themselves or data
        /// objects. A data object is resolved through the root generator, then m_treeviewadv, then
        /// LinearItems.
        /// </summary>
        void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.AllowMultiSelect)
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // Backward iteration lets Remove drop containers whose data object left
                        // SelectedItems without skipping the next index.
                        for (int i = this.SelectedTreeViewItems.Count - 1; i >= 0; i--)
                        {
                            TreeViewItemAdv item = this.SelectedTreeViewItems[i];
                            if (!SelectedItems.Contains(item.m_treeviewitemactualobject))
                                this.SelectedTreeViewItems.Remove(item);
                        }
                        foreach (object o in e.NewItems)
                        {

                            if (o is TreeViewItemAdv)
                            {
                                // The flag is raised before IsSelected changes and lowered only
                                // after the whole batch, marking these selections as coming from
                                // this handler.
                                m_selectedInCollectionChanged = true;

                                (o as TreeViewItemAdv).IsSelected = true;
                                this.SelectedTreeViewItems.Add(o as TreeViewItemAdv);
                            }
                            else
                            {
                                // ContainerFromItem finds only containers generated by this tree's
                                // own generator, so nested data items usually come back null here.
                                TreeViewItemAdv item = this.ItemContainerGenerator.ContainerFromItem(o) as TreeViewItemAdv;

                                // Fallback scan: item keeps the last match, so with containers A,
                                // B, C where A and C hold selected data, A is selected on the
                                // first pass, skipped on B, and C is selected on the third.
                                if (item == null && m_treeviewadv != null && m_treeviewadv.Count > 0 && this.SelectedItems.Count > 0)
                                {
                                    foreach (TreeViewItemAdv tree in m_treeviewadv)
                                    {

                                        if (this.SelectedItems.Contains(tree.m_treeviewitemactualobject))
                                        {
                                            item = tree;
                                        }
                                        if (item != null && item.IsSelected == false)
                                        {
                                            m_selectedInCollectionChanged = true;
                                            // SetSelectedItem always receives the last entry of
                                            // SelectedItems, the most recently appended one,
                                            // whichever new item is being handled.
                                            this.SetSelectedItem(this.SelectedItems[this.SelectedItems.Count - 1]);
                                            m_selectedContainer = item;
                                            if (!SelectedTreeViewItems.Contains(item))
                                            {
                                                this.SelectedTreeViewItems.Add(item);
                                            }
                                            item.IsSelected = true;
                                        }
                                    }
                                    // The continue skips the LinearItems lookup whether or not the
                                    // scan found a match.
                                    continue;
                                }
                                if (item != null)
                                {
                                    m_selectedInCollectionChanged = true;

                                    this.SetSelectedItem(this.SelectedItems[this.SelectedItems.Count - 1]);
                                    m_selectedContainer = item;
                                    this.SelectedTreeViewItems.Add(item);
                                    item.IsSelected = true;
                                }
                                else if (LinearItems.ContainsKey(o))
                                {
                                    // The cached container may be null, and then nothing is
                                    // selected for this entry.
                                    TreeViewItemAdv linearitem = LinearItems[o];
                                    if (linearitem != null)
                                    {
                                        m_selectedInCollectionChanged = true;
                                        linearitem.IsSelected = true;
                                        this.SelectedTreeViewItems.Add(linearitem);
                                    }
                                }
                            }
                        }
                        this.m_selectedInCollectionChanged = false;
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        {
                            if (e.OldItems != null)
                            {
                                // Each removed entry is deselected through the same
                                // generator-then-LinearItems lookup used for additions.
                                foreach (object o in e.OldItems)
                                {
                                    if (o is TreeViewItemAdv)
                                    {
                                        (o as TreeViewItemAdv).IsSelected = false;
                                        this.SelectedTreeViewItems.Remove(o as TreeViewItemAdv);
                                    }
                                    else
                                    {
                                        TreeViewItemAdv item = this.ItemContainerGenerator.ContainerFromItem(o) as TreeViewItemAdv;
                                        if (item != null)
                                        {
                                            item.IsSelected = false;
                                            this.SelectedTreeViewItems.Remove(item);
                                        }
                                        else if (this.LinearItems.ContainsKey(o))
                                        {
                                            TreeViewItemAdv linearitem = this.LinearItems[o];
                                            if (linearitem != null)
                                            {
                                                linearitem.IsSelected = false;
                                                this.SelectedTreeViewItems.Remove(linearitem);
                                                // A cached container that is no longer attached to a
                                                // tree or parent may not report its own change.
                                                // SelectionChanged is raised here instead, with all
                                                // of OldItems as removed and nothing added, unless
                                                // UnSubscribeSelectionChangedEvent is set.
                                                if (linearitem.ParentTreeView == null || linearitem.ParentItemsControl == null)
                                                {
                                                    IList newitems = new List<object>();
                                                    SelectionChangedEventArgs selarg = new SelectionChangedEventArgs(TreeViewAdv.SelectionChangedEvent, e.OldItems, newitems);
                                                    if (!this.UnSubscribeSelectionChangedEvent)
                                                    {
                                                        this.OnSelectionChanged(selarg);
                                                    }
                                                }
                                            }
                                        }
                                        continue;
                                    }
                                }
                            }
                            // Once SelectedItems is empty but SelectedItem still points at
                            // something, that item's container is found and deselected. The
                            // generator is tried first, then a match by Equals on the data object
                            // among SelectedTreeViewItems.
                            if (this.SelectedItems.Count == 0 && this.SelectedItem != null)
                            {
                                TreeViewItemAdv selectedItemContainer1 = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as TreeViewItemAdv;
                                if (selectedItemContainer1 == null)
                                {
                                    foreach (TreeViewItemAdv selectedItemContainer2 in this.SelectedTreeViewItems)
                                    {
                                        if (selectedItemContainer2.m_treeviewitemactualobject.Equals(this.SelectedItem))
                                        {
                                            selectedItemContainer1 = selectedItemContainer2;
                                            break;
                                        }
                                    }
                                }
                                // No container can be found, so the case ends without touching
                                // SelectedItem.
                                if (selectedItemContainer1 == null)
                                    break;
                                selectedItemContainer1.IsSelected = false;

                            }
                            break;
                        }
                    case NotifyCollectionChangedAction.Reset:
                        // A copy is enumerated, so changes made to SelectedTreeViewItems while
                        // containers are deselected don't break the loop; the list itself is not
                        // cleared here.
                        if (SelectedTreeViewItems != null)
                            foreach (TreeViewItemAdv itemAdv in this.SelectedTreeViewItems.ToArray())
                            {

                                itemAdv.IsSelected = false;

                            }
                        break;
                }
            }
        }

        /// <summary>
        /// Registered change callback that does no work.
        /// </summary>
        private static void OnIsVirtualizingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        static void OnDragDropEffectChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        static void OnDragAdornerWidthChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }
        static void OnAllowDynamicResizingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The static callback forwards only when the sender is a TreeViewAdv.
            TreeViewAdv treeView = sender as TreeViewAdv;
            if (treeView != null)
            {
                treeView.OnAllowDynamicResizingChanged(e);
            }
        }
        /// <summary>
        /// Raises AllowDynamicResizingChanged before seeding cell_width. Handlers therefore see
        /// cell_width as it was before this change.
        /// </summary>
        protected void OnAllowDynamicResizingChanged(DependencyPropertyChangedEventArgs args)
        {
            if (AllowDynamicResizingChanged != null)
            {
                AllowDynamicResizingChanged(this, args);
            }
            // Same seeding rule as in OnApplyTemplate; whichever runs first fills the dictionary
            // and the other is skipped.
            if (AllowDynamicResizing && MultiColumnEnable && cell_width.Count <= 0 && Columns != null)
            {
                foreach (TreeViewColumn col in Columns)
                {
                    cell_width.Add(col.ActualIndex, 0);
                }
            }
        }
        static void OnIsScrollOnExpandChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.UIElement.IsKeyboardFocusWithinChanged"/> event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        /// <remarks>Overriding</remarks>
        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base call runs first; IsSelectionActive is then computed as whether focus is
            // inside the tree or in a context menu or popup attached to it.
            base.OnIsKeyboardFocusWithinChanged(e);

            bool isWithin = false;

            if (this.IsKeyboardFocusWithin)
            {
                // TreeViewAdv contains keyboard focus
                isWithin = true;
            }
            else
            {
                // Verify why we lost focus
                DependencyObject focusedElement = Keyboard.FocusedElement as DependencyObject;

                if (focusedElement != null)
                {
                    if (focusedElement is ContextMenu)
                    {
                        // Menu within TreeViewAdv has context
                        isWithin = true;
                    }
                    else
                    {
                        // Here we try and detect whether focus has moved to popup
                        //  In this case, context menu for TreeViewAdv is within
                        //  another visual tree

                        UIElement root = GetVisualRoot(this) as UIElement;

                        // Focus is treated as still belonging to the tree when the window root
                        // holds keyboard focus within but the focused element sits in a different
                        // focus scope, as a popup or menu does.
                        if (root != null && root.IsKeyboardFocusWithin)
                        {
                            if (FocusManager.GetFocusScope(focusedElement) != root)
                            {
                                isWithin = true;
                            }
                        }
                    }
                }
            }

            // Set value of IsSelectionActive
            if ((bool)this.GetValue(TreeViewItemAdv.IsSelectionActiveProperty) != isWithin)
            {
                // Written only when it differs, which avoids a property change notification when
                // the value is unchanged.
                this.SetValue(TreeViewItemAdv.IsSelectionActivePropertyKey, BooleanBoxes.Box(isWithin));
            }

            // Give focus to selected container when the TreeViewAdv receives keyboard focus
            if (this.IsKeyboardFocusWithin && this.IsKeyboardFocused && m_selectedContainer != null && !this.m_selectedContainer.IsKeyboardFocusWithin)
            {
                // Only when the tree element itself receives focus, not a descendant, is focus
                // passed on to the selected container, unless that container already contains
                // focus.
                m_selectedContainer.Focus();
            }
        }

        #region Invalidation
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            // Set for every kind of change, before the action-specific handling.
            this.m_itemschanged = true;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only containers are stored in LinearList. A data item whose container isn't
                    // generated yet gets no entry, and a container without a header element is
                    // recorded with height 0.
                    if (this.IsVirtualizing)
                    {
                        foreach (object addedItems in e.NewItems)
                        {
                            if (addedItems is TreeViewItemAdv)
                            {
                                if (!this.LinearList.ContainsKey(addedItems))
                                {
                                    if ((addedItems as TreeViewItemAdv).CompleteHeaderElement != null)
                                        this.LinearList.Add(addedItems, (addedItems as TreeViewItemAdv).CompleteHeaderElement.DesiredSize.Height);
                                    else
                                        this.LinearList.Add(addedItems, 0);
                                }
                            }
                            else
                            {
                                TreeViewItemAdv item = this.ItemContainerGenerator.ContainerFromItem(addedItems) as TreeViewItemAdv;
                                if (item != null)
                                {
                                    if (!this.LinearList.ContainsKey(item))
                                    {
                                        if (item.CompleteHeaderElement != null)
                                            this.LinearList.Add(item, item.CompleteHeaderElement.DesiredSize.Height);
                                        else
                                            this.LinearList.Add(item, 0);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    {
                        int SelectedItemscount = this.SelectedItems.Count;
                        // Unless SelectParentContainer is set, selected entries no longer found in
                        // Items are moved into oldselectedItems. Items.Contains checks only this
                        // tree's own item list, so an entry is kept only if it is still a direct
                        // item.
                        if (!SelectParentContainer)
                        {
                            for (int i = SelectedItemscount - 1; i >= 0; i--)
                            {
                                if (!this.Items.Contains(this.SelectedItems[i]))
                                {
                                    this.oldselectedItems.Add(this.SelectedItems[i]);
                                    this.SelectedItems.RemoveAt(i);
                                }
                            }
                            // With nothing left selected, both the selected container and its data
                            // object are cleared.
                            if (this.SelectedItems.Count == 0)
                            {
                                this.SelectedTreeItem = null;
                                this.SelectedTreeItemObject = null;
                            }
                        }
                        if (this.IsVirtualizing)
                        {
                            foreach (object removedItems in e.OldItems)
                            {
                                if (removedItems is TreeViewItemAdv)
                                {
                                    this.LinearList.Remove(removedItems as TreeViewItemAdv);
                                }
                                else
                                {
                                    TreeViewItemAdv removeitem = this.ItemContainerGenerator.ContainerFromItem(removedItems) as TreeViewItemAdv;
                                    if (removeitem != null)
                                    {
                                        this.LinearList.Remove(removeitem);
                                    }
                                }
                            }
                            // The offset and extent shrink by one treeHeight per change event,
                            // whatever the number of removed items. For example, offset 100 and
                            // treeHeight 20 give 80, and ExtentHeight is reduced only if it is not
                            // already 0.
                            this.m_scrollinfo.SetVerticalOffset(this.m_scrollinfo.VerticalOffset - this.treeHeight);
                            if (this.ExtentHeight != 0)
                                this.ExtentHeight = this.ExtentHeight - this.treeHeight;
                        }

                        // Reselection through SelectFirstItem happens only with
                        // SelectParentContainer set, a SelectedItem present, selection events
                        // subscribed and no container hooked up.
                        if (this.SelectedItem != null && this.UnSubscribeSelectionChangedEvent == false && this.IsSelectedContainerHookedUp == false && this.SelectParentContainer == true)
                        {
                            this.SelectFirstItem();
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Backward removal keeps the remaining indices valid while SelectedItems is
                    // pruned to entries still in Items.
                    for (int i = this.SelectedItems.Count - 1; i >= 0; i--)
                    {
                        if (this.Items.Contains(this.SelectedItems[i]) == false)
                            this.SelectedItems.RemoveAt(i);
                    }
                    if (this.IsVirtualizing)
                    {
                        // ExtentHeight is reset to 0 and the panel's scroll info is updated at
                        // that value before the extent is rebuilt below.
                        this.ExtentHeight = 0;
                        if (m_treeviewadvVirtualizingPanel != null)
                            m_treeviewadvVirtualizingPanel.UpdateScrollInfo(this.RenderSize);
                        if (m_fakeItemsPanel != null)
                            m_fakeItemsPanel.UpdateLayout();
                        foreach (TreeViewItemAdv item in this.ExpandedTreeViewAdvItems.Values)
                        {
                            if (item != null)
                            {
                                if (this.Items.Contains(item.m_treeviewitemactualobject))
                                {
                                    // Each expanded container whose data object is still a root
                                    // item and implements IVirtualTree adds ItemsCount times
                                    // treeHeight. For example, counts 5 and 3 with treeHeight 20
                                    // give 160.
                                    if (item.m_treeviewitemactualobject is IVirtualTree)
                                        this.ExtentHeight = this.ExtentHeight + ((IVirtualTree)item.m_treeviewitemactualobject).ItemsCount * this.treeHeight;
                                }
                            }
                        }
                        if (this.m_scrollinfo != null)
                        {
                            // The current vertical offset is applied again after the extent has
                            // changed.
                            this.m_scrollinfo.SetVerticalOffset(this.m_scrollinfo.VerticalOffset);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    foreach (object Item in e.OldItems)
                    {
                        // Each moved data item is recorded with the items-panel list returned at
                        // the time of the move.
                        m_MovedItems.Add(Item, (this as IItemsPanelRef).ItemsPanel.GetInternalItems());
                    }
                    break;
            }
        }

        /// <summary>
        /// Rebuilds extentedHeignt from zero, first over root items and then over the children of
        /// every container in ExpandedItems. A collapsed generated container adds its height minus
        /// the item's IVirtualTree ExtentHeight when its height is at least that large, and
        /// otherwise its full height. An ungenerated one adds treeHeight. For example, height 60
        /// with extent 40 adds 20, and height 30 with extent 40 adds 30.
        /// </summary>
        internal double GetExtentedTreeHeight()
        {
            this.extentedHeignt = 0;
            if (this.Items.Count > 0)
            {
                for (int i = 0; i < this.Items.Count; i++)
                {
                    TreeViewItemAdv treeviewitemadv = this.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv;
                    // Expanded root containers add nothing in this loop; their children are
                    // counted through ExpandedItems below.
                    if (treeviewitemadv != null && treeviewitemadv.IsExpanded == false)
                    {
                        // The IVirtualTree cast is evaluated only for generated, collapsed
                        // containers, and it throws for an item that doesn't implement the
                        // interface.
                        if (treeviewitemadv.m_treeviewitemadvHeight >= ((IVirtualTree)this.Items[i]).ExtentHeight)
                            this.extentedHeignt = this.extentedHeignt + (treeviewitemadv.m_treeviewitemadvHeight - ((IVirtualTree)this.Items[i]).ExtentHeight);
                        else
                            this.extentedHeignt = this.extentedHeignt + treeviewitemadv.m_treeviewitemadvHeight;
                    }
                    else if (treeviewitemadv == null)
                    {
                        this.extentedHeignt = this.extentedHeignt + this.treeHeight;
                    }
                }
            }
            if (this.ExpandedItems.Count > 0)
            {
                for (int i = 0; i < this.ExpandedItems.Count; i++)
                {

                    for (int j = 0; j < this.ExpandedItems[i].Items.Count; j++)
                    {
                        TreeViewItemAdv treeviewitemadv = this.ExpandedItems[i].ItemContainerGenerator.ContainerFromIndex(j) as TreeViewItemAdv;
                        if (treeviewitemadv != null && treeviewitemadv.IsExpanded == false)
                        {
                            if (treeviewitemadv.m_treeviewitemadvHeight >= ((IVirtualTree)this.ExpandedItems[i].Items[j]).ExtentHeight)
                                this.extentedHeignt = this.extentedHeignt + (treeviewitemadv.m_treeviewitemadvHeight - ((IVirtualTree)this.ExpandedItems[i].Items[j]).ExtentHeight);
                            else
                                this.extentedHeignt = this.extentedHeignt + treeviewitemadv.m_treeviewitemadvHeight;
                        }
                        else if (treeviewitemadv != null && treeviewitemadv.IsExpanded == true)
                        {
                            // An expanded child hands the running total to the recursive helper,
                            // which returns the new total rather than adding to it.
                            extentedHeignt = GetExtentedExpandedTreeHeight(treeviewitemadv, this.extentedHeignt);
                        }
                        else if (treeviewitemadv == null)
                        {
                            this.extentedHeignt = this.extentedHeignt + this.treeHeight;
                        }
                    }
                }
            }
            return this.extentedHeignt;
        }
        /// <summary>
        /// Accumulator form: starts from the caller's running total, applies the same per-child
        /// rules as GetExtentedTreeHeight, and recurses one level per expanded descendant,
        /// returning the updated total.
        /// </summary>
        internal double GetExtentedExpandedTreeHeight(TreeViewItemAdv treeitem, double extendHeight)
        {
            double extendHeignt = extendHeight;
            for (int j = 0; j < treeitem.Items.Count; j++)
            {
                TreeViewItemAdv treeviewitemadv = treeitem.ItemContainerGenerator.ContainerFromIndex(j) as TreeViewItemAdv;
                if (treeviewitemadv != null && treeviewitemadv.IsExpanded == false)
                {
                    if (treeviewitemadv.m_treeviewitemadvHeight >= ((IVirtualTree)treeitem.Items[j]).ExtentHeight)
                        extendHeignt = extendHeignt + (treeviewitemadv.m_treeviewitemadvHeight - ((IVirtualTree)treeitem.Items[j]).ExtentHeight);
                    else
                        extendHeignt = extendHeignt + treeviewitemadv.m_treeviewitemadvHeight;
                }
                else if (treeviewitemadv != null && treeviewitemadv.IsExpanded == true)
                {
                    extendHeignt = GetExtentedExpandedTreeHeight(treeviewitemadv, extendHeignt);
                }
                else if (treeviewitemadv == null)
                {
                    // A child without a generated container is counted at the default treeHeight.
                    extendHeignt = extendHeignt + this.treeHeight;
                }
            }
            return extendHeignt;
        }
        #endregion
    }
}
