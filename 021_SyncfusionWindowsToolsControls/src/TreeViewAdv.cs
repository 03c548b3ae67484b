/*
 * Declares TreeViewAdv, an ItemsControl, and supplies its static dependency-property and
 * routed-event identifiers, its constant names, its instance and static state fields, and the CLR
 * wrappers and callbacks over part of that state. Each property wrapper passes its identifier to
 * GetValue, and to SetValue where it has a setter, then casts the result. Each event accessor
 * hands its delegate to AddHandler or RemoveHandler with the matching routed-event identifier, so
 * subscribers live in the WPF event store. When LineBrush changes, a callback builds a dotted Pen
 * from it and stores it in LinePen. The FakeItemTemplate and FakeItemTemplateSelector callbacks
 * change no state and only write a Trace message when both have local values.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools;
#endregion

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    ///     Represents the TreeViewAdv class.
    /// </summary>
    [DesignTimeVisible(true)]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.Blend, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/BlendStyle.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.Default, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/generic.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.Metro, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/MetroStyle.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.Office2003, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2003Style.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.Office2007Black, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2007BlackStyle.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.Office2007Blue, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2007BlueStyle.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.Office2007Silver, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2007SilverStyle.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.Office2010Blue, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2010BlueStyle.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.Office2010Black, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2010BlackStyle.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.Office2010Silver, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2010SilverStyle.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.Office2013, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2013Style.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.ShinyBlue, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/ShinyBlueStyle.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.ShinyRed, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/ShinyRedStyle.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.SyncOrange, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/SyncOrangeStyle.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.VS2010, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/VS2010Style.xaml")]
    [SkinType(Type = typeof(TreeViewAdv), SkinVisualStyle = Skin.Transparent, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/TransparentStyle.xaml")]
    public partial class TreeViewAdv : ItemsControl, IItemsPanelRef, IItemContainer
    {
        #region Dependecy Property Declaration

        /// <summary>
        /// Indicates the Drag Mode.
        /// </summary>
        public static readonly DependencyProperty DragModeProperty;

        // Identifier behind the DragOverExpandDelay wrapper below, which unboxes the stored value
        // to TimeSpan, so whatever is stored under this property must be a TimeSpan for reads to
        // succeed.
        public static readonly DependencyProperty DragOverExpandDelayProperty;

        #endregion

        #region Internal Fields

        // Plain instance fields such as these flags carry no change notification and take no part
        // in styling, binding or animation, unlike the dependency properties declared further
        // down.
        internal bool isCalledByChildMeasure;
        private const string C_sortingPropertyName = "Header";
        internal bool isLinearItemsChanged;
        internal bool isPageDown;
        internal bool isSourceChanged;

        #endregion // Internal Fields

        #region Private Fields

        private int addeditemscount;
        private int removeditemscount;
        private bool issingleselection;
        internal int count;
        internal int drag_count;
        private bool isSet;
        private int tempTargetIndex;
        private int tempCurrentIndex;
        private bool isInternalItem;
        private bool isParentItem;
        private double treeitemheight;
        private bool isRightMouseButtonDown;

        #endregion // Private Fields

        #region Constants

        // Names in the PART_ form follow the WPF convention for named template parts; a lookup by
        // one of these strings finds an element only if the template gives it exactly the same
        // name.
        private const string C_scrollViewName = "PART_ScrollViwer";
        private const string C_itemsPresenterName = "PART_ItemPresenter";
        private const string C_headerRowPresenter = "PART_HeaderRowPresenter";
        private const double C_dragOpacity = 0.7;
        private const int C_hittestOffset = 7;
        // Visual-style names kept as strings; each equals the name of a Skin value used in the
        // class attributes (for example "Office2013" for Skin.Office2013), and C_nameTheme holds
        // the same text as C_nameDefaultVisualStyle.
        private const string C_nameDefaultVisualStyle = "Default";
        private const string C_nameOffice2003VisualStyle = "Office2003";
        private const string C_nameBlendVisualStyle = "Blend";
        private const string C_nameMetroVisualStyle = "Metro";
        private const string C_nameTransparentVisualStyle = "Transparent";
        private const string C_nameShinyRedVisualStyle = "ShinyRed";
        private const string C_nameShinyBlueVisualStyle = "ShinyBlue";
        private const string C_nameOffice2007BlueVisualStyle = "Office2007Blue";
        private const string C_nameOffice2007BlackVisualStyle = "Office2007Black";
        private const string C_nameOffice2007SilverVisualStyle = "Office2007Silver";
        private const string C_nameOffice2010SilverVisualStyle = "Office2010Silver";
        private const string C_nameOffice2010BlackVisualStyle = "Office2010Black";
        private const string C_nameOffice2010BlueVisualStyle = "Office2010Blue";
        private const string C_nameOffice2013VisualStyle = "Office2013";
        private const string C_nameTheme = "Default";

        #endregion // Constants

        #region Nonpublic Fields

        // A DispatcherTimer raises Tick on the thread of the dispatcher it was created with, so
        // its handler may touch this control's elements directly; it keeps firing until Stop is
        // called.
        private DispatcherTimer autoScrollerTimer;
        internal TreeViewItemAdv m_expandeditem;
        // Static, so one value is shared by every TreeViewAdv in the AppDomain rather than held
        // per tree; the same is true of each static field below, such as m_bIsDragging,
        // m_dragData, dropIndex and startitem.
        internal static TreeViewItemAdv ParentContainer;
        internal TreeViewItemAdv m_viewableitem;
        internal bool bringintoviewstatus;
        private bool dropcancelstatus;
        // protected internal makes this flag visible to derived classes in any assembly as well as
        // to all code in this assembly, so changing how it is used reaches beyond this class.
        protected internal bool isdoubleclick;
        internal double ResizingWidth;
        internal TreeViewItemAdv tempDraggedItem;
        internal TreeViewAdv DraggedTreeView;
        internal TreeViewAdv DropTreeView;
        internal bool m_dragshortcutkeysenabled;
        internal SortDirection newvalue;
        internal SortDirection oldvalue;
        // dragdropeffects is static while changeddragdropeffects and argsdragdropeffetschanged are
        // instance fields, so the first is one value for all trees and the other two belong to
        // this tree alone.
        internal static TreeViewItemAdvDragDropEffects dragdropeffects;
        internal TreeViewItemAdvDragDropEffects changeddragdropeffects;
        internal TreeViewItemAdvDragDropEffects argsdragdropeffetschanged;
        internal TreeViewRowPresenter rowPresenter;
        internal bool AllowCalculate;
        internal bool allowArrange;
        internal bool Flag_Width;
        internal bool isSelectedFromPrepareContainer;
        internal double m_pointovercontroldiff;
        internal TreeViewItemAdv dragOverItem;
        private TreeViewItemAdv temptargetItem;
        private TreeViewItemAdv tempCurrentNode;
        private TreeViewItemAdv tempTargetNode;
        private bool isSelectItemsChanged;
        private bool isTargetNodeParentNotVisible;
        private ItemsControl TempParentItemsControl;
        private TreeViewItemAdv internalcurrentnode;
        internal VirtualizingPanel m_virtualizingpanel;
        internal TreeViewAdvVirtualizingPanel m_treeviewadvVirtualizingPanel;
        private List<TreeModel> modelItems;
        internal double tempViewPortHeight;
        internal IScrollInfo m_scrollinfo;
        internal bool m_loaded;
        internal bool m_itemsselectedfromlinearlist;
        internal bool m_itemschanged;
        internal TreeViewItemAdv DragTreeItem;
        internal bool isDragSelectedItem;
        internal bool m_itemsexpanded;
        // A public field rather than a property: WPF binding and the dependency-property system do
        // not see it, and any outside code can change it without raising any notification.
        public bool firsttime;
        internal FakeItemsPanel m_fakeItemsPanel;
        internal double availableTopOffset;
        internal double extendHeight;
        internal bool scrollToHome;
        internal bool scrollToEnd;
        internal int m_draggedItemindex;
        private bool m_bIsSelectionChangeActive;
        internal TreeViewItemAdv m_previoustargetitem;
        internal bool IsDragInEditingState;
        private bool m_bVisualStyleChanging;
        private bool m_bIsAvailableStartDrag;
        private TreeViewItemAdv m_selectedContainer;
        internal TreeViewItemAdv m_startSelectContainer;
        internal TreeViewItemAdv dropSelectContainer;
        internal int m_startIndex;
        internal bool InternalDrop;
        private bool m_bIsMultiselection;
        internal bool m_selectedInCollectionChanged;
        // Declared without an initializer, so it stays null until some code assigns a list;
        // readers cannot assume an instance exists.
        internal List<TreeViewItemAdv> SelectedTreeViewItems;

        #endregion // Nonpublic Fields

        #region Private Types

        // Point is a struct, so reading this field yields a copy of the coordinates, and changing
        // that copy leaves the field as it was.
        private Point m_dragStart;
        private bool m_clickOnHeader;
        internal bool canExecuteshift;
        private Point m_dragOffset;
        // Static, so when one tree sets it, every TreeViewAdv reads the same value until it is
        // reset.
        private static bool m_bIsDragging;
        private TreeViewItemAdv m_lastVisibleItem;
        private TreeViewItemAdv m_firstVisibleItem;
        private ItemsPresenter m_itemsHost;
        private static TreeViewItemAdv m_lastDragOverItem;
        private bool m_bUpdownNavigation;
        private static TreeViewAdv m_dragOverTreeView;
        private static TreeViewAdv m_dragStartTreeView;
        private static FrameworkElement m_dragOverElement;
        private static ItemsControl m_dragOverControl;
        private static TreeObjectCollection m_dragData;
        private static bool m_lastTopPosition;
        private TreeViewItemAdv m_editingItem;
        private TreeViewItemAdv m_selectedFalseItem;
        internal bool m_wasSelectedByMouseClick;
        private static DoubleCollection dcollection;
        #endregion // Private Types


        #region Private Fields

        private TreeViewHeaderRowPresenter m_headerRowPresenter;
        internal bool m_ismouseSelection;
        private DispatcherTimer handleVisualConnector;
        internal int SortingChangedCount;

        #endregion // Private Fields

        #region Routed Events

        // Routed-event identifiers used by the event accessors further down. Because subscribers
        // go through AddHandler and RemoveHandler, they can also be attached from XAML and are not
        // held in delegate fields of this class.
        public static readonly RoutedEvent SelectedItemChangedEvent;
        public static readonly RoutedEvent ItemGeneratedEvent;
        public static readonly RoutedEvent ExpandingEvent;
        public static readonly RoutedEvent CollapsingEvent;
        public static readonly RoutedEvent ExpandedEvent;
        public static readonly RoutedEvent CollapsedEvent;
        public static readonly RoutedEvent BeforeItemSortEvent;
        public static readonly RoutedEvent AfterItemSortEvent;
        public static readonly RoutedEvent SelectionChangedEvent;
        public static readonly RoutedEvent PreviewSelectedItemChangedEvent;
        public static readonly RoutedEvent DragStartEvent;
        public static readonly RoutedEvent DragCompletedEvent;
        public static readonly RoutedEvent DragOverEvent;
        public static readonly RoutedEvent DragEndEvent;

        #endregion // Routed Events

        #region Dependencies

        /// <summary>
        /// Indicates the line brush.
        /// </summary>
        public static readonly DependencyProperty LineBrushProperty;

        // Identifiers for the wrappers further down. Each wrapper casts the result of GetValue, so
        // the type stored under each property must match the cast (bool for IsImageSourceFreeze,
        // double for LineStrokeThickness, DoubleCollection for LineStrokeDashArray) or the read
        // throws.
        public static readonly DependencyProperty IsImageSourceFreezeProperty;
        public static readonly DependencyProperty LinePenProperty;
        public static readonly DependencyProperty LineStrokeThicknessProperty;
        public static readonly DependencyProperty LineStrokeDashArrayProperty;
        public static readonly DependencyProperty LineStrokeDashOffsetProperty;
        public static readonly DependencyProperty ShowRootLinesProperty;
        public static readonly DependencyProperty SortingProperty;
        public static readonly DependencyProperty EnabledRecursiveSortingProperty;
        public static readonly DependencyProperty SortingFieldProperty;
        public static readonly DependencyProperty ExpanderStyleProperty;
        public static readonly DependencyProperty SelectedTreeItemProperty;
        public static readonly DependencyProperty SelectedTreeItemObjectProperty;
        // A read-only dependency property pairs a DependencyPropertyKey with its public
        // identifier: SetValue works only through the key, while the plain identifier serves reads
        // and bindings. Matching this, the SelectedItems and SelectedItem wrappers have getters
        // only.
        public static readonly DependencyPropertyKey SelectedItemPropertyKey;
        public static readonly DependencyProperty SelectedItemProperty;
        public static readonly DependencyPropertyKey SelectedItemsPropertyKey;
        public static readonly DependencyProperty SelectedItemsProperty;
        public static readonly DependencyProperty SelectedValueProperty;
        public static readonly DependencyProperty SelectedValuePathProperty;
        public static readonly DependencyProperty EditedItemTemplateProperty;
        public static readonly DependencyProperty EditedItemTemplateSelectorProperty;
        // FakeItemTemplate and FakeItemTemplateSelector, declared just after it, form the pair
        // whose change callbacks report when both have local values.
        public static readonly DependencyProperty FakeItemTemplateProperty;

        /// <summary>
        /// Defines the FakeItemTemplateSelector dependency property.
        /// </summary>
        public static readonly DependencyProperty FakeItemTemplateSelectorProperty;

        public static readonly DependencyProperty ItemsSizeProperty;
        public static readonly DependencyProperty AnimationTypeProperty;
        public static readonly DependencyProperty DragIndicatorStyleProperty;
        public static readonly DependencyProperty IsFakeDragIndicatorProperty;
        public static readonly DependencyProperty IsSelectOnRightMouseClickProperty;
        public static readonly DependencyProperty CornerRadiusProperty;
        public static readonly DependencyProperty MouseOverBackgroundProperty;
        public static readonly DependencyProperty MouseOverBorderBrushProperty;
        public static readonly DependencyProperty DraggingContainerProperty;
        public static readonly DependencyProperty MouseOverForegroundProperty;
        public static readonly DependencyProperty SelectedBackgroundProperty;
        public static readonly DependencyProperty SelectedBorderBrushProperty;
        public static readonly DependencyProperty SelectionUnfocussedBackcolorProperty;
        public static readonly DependencyProperty SelectedForegroundProperty;
        public static readonly DependencyProperty AnimationSpeedProperty;
        // The same key-plus-identifier pattern as the selected-item pair above;
        // WrappedColumnsPropertyKey follows it too.
        public static readonly DependencyPropertyKey SelectedPathPropertyKey;
        public static readonly DependencyProperty PathSeparatorProperty;
        public static readonly DependencyProperty SelectedPathProperty;
        public static readonly DependencyProperty VisualStyleProperty;
        public static readonly DependencyProperty FakeItemForegroundProperty;
        public static readonly DependencyProperty MultiColumnEnableProperty;
        public static readonly DependencyProperty ColumnsProperty;
        public static readonly DependencyPropertyKey WrappedColumnsPropertyKey;
        public static readonly DependencyProperty WrappedColumnsProperty;
        public static readonly DependencyProperty AllowDragDropProperty;
        public static readonly DependencyProperty IsColumnHeaderAutoWidthEnabledProperty;
        public static readonly DependencyProperty AllowsColumnReorderProperty;
        public static readonly DependencyProperty AllowMultiSelectProperty;
        public static readonly DependencyProperty IsVirtualizingProperty;
        public static readonly DependencyProperty SortingDirectionArrowStyleProperty;

        /// <summary>
        /// Defines the <see cref="DragDropEffect"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DragDropEffectProperty;

        /// <summary>
        /// Defines the <c>DragAdornerWidth</c> dependency property.
        /// </summary>
        public static readonly DependencyProperty DragAdornerWidthProperty;

        public static readonly DependencyProperty IsScrollOnExpandProperty;
        public static readonly DependencyProperty UnSubscribeSelectionChangedEventProperty;
        public static readonly DependencyProperty IsExpandOnDropProperty;
        public static readonly DependencyProperty AllowDynamicResizingProperty;
        public static readonly DependencyProperty DraggingContainerOpacityProperty;
        public static readonly DependencyProperty SelectParentContainerProperty;
        public static readonly DependencyProperty VirtualizationModeProperty;

        #endregion // Dependencies

        #region Nonpublic Fields
        internal bool isAlreadyExpanded;
        private double extentHeight;
        internal double treeHeight;
        internal int expandedItemsCount;
        internal TreeViewItemAdv m_MovedItem;
        internal double extentedHeignt;
        internal bool setinternally;
        private bool _isdoubleclick;
        private bool _ismdoubleclick;
        internal static Visibility m_dragbordervisibility;
        internal static bool IsWindowsXP;
        internal static int dropIndex;
        private bool _isMouseDownInActive;
        private bool isSelectionbymouseclick;
        private TreeViewItemAdv olditem;
        private TreeViewItemAdv lastSelectedItem;
        // Static, so its value is the same for every TreeViewAdv at once, not only for the tree
        // that sets it.
        internal static bool IsSortingTaskInProgress;
        private bool targetnodeselected;
        private int finalindex;
        // startitem is static and shared across trees, while start_treeitem is the per-instance
        // field of the same type.
        internal static TreeViewItemAdv startitem;
        internal TreeViewItemAdv start_treeitem;
        internal int internaltargetindex;
        private TreeViewItemAdv internaltargetnode;
        #endregion

        #region Public APIs

        /// <summary>
        /// Gets or sets the Drag Mode.
        /// </summary>
        /// <value>The Drag Mode</value>
        public DragMode DragMode
        {
            // The wrapper only forwards to GetValue and SetValue. XAML, bindings, styles and
            // animations set the dependency property directly without calling it, so any side
            // effect belongs in a property-changed callback, as with LineBrush, and not in this
            // setter.
            get { return (DragMode)this.GetValue(DragModeProperty); }
            set { this.SetValue(DragModeProperty, value); }
        }

        public TimeSpan DragOverExpandDelay
        {
            get { return (TimeSpan)this.GetValue(DragOverExpandDelayProperty); }
            set { this.SetValue(DragOverExpandDelayProperty, value); }
        }

        #endregion

        #region Events

        public event RoutedEventHandler ItemGenerated
        {
            add { this.AddHandler(ItemGeneratedEvent, value); }
            remove { this.RemoveHandler(ItemGeneratedEvent, value); }
        }

        public event ExpandingCollapsingHandler Expanding
        {
            add { this.AddHandler(ExpandingEvent, value); }
            remove { this.RemoveHandler(ExpandingEvent, value); }
        }

        public event ExpandingCollapsingHandler Collapsing
        {
            add { this.AddHandler(CollapsingEvent, value); }
            remove { this.RemoveHandler(CollapsingEvent, value); }
        }

        public event ExpandedCollapsedHandler Expanded
        {
            add { this.AddHandler(ExpandedEvent, value); }
            remove { this.RemoveHandler(ExpandedEvent, value); }
        }

        public event ExpandedCollapsedHandler Collapsed
        {
            add { this.AddHandler(CollapsedEvent, value); }
            remove { this.RemoveHandler(CollapsedEvent, value); }
        }

        public event SortModeChangeHandler BeforeItemSort
        {
            add { this.AddHandler(BeforeItemSortEvent, value); }
            remove { this.RemoveHandler(BeforeItemSortEvent, value); }
        }

        public event SortModeChangeHandler AfterItemSort
        {
            add { this.AddHandler(AfterItemSortEvent, value); }
            remove { this.RemoveHandler(AfterItemSortEvent, value); }
        }

        // RoutedPropertyChangedEventHandler<object> hands subscribers args whose OldValue and
        // NewValue are typed object, so handlers cast them to the item type they expect.
        public event RoutedPropertyChangedEventHandler<object> SelectedItemChanged
        {
            add { this.AddHandler(SelectedItemChangedEvent, value); }
            remove { this.RemoveHandler(SelectedItemChangedEvent, value); }
        }

        // Subscribers receive SelectionChangedEventArgs, which carry AddedItems and RemovedItems
        // lists rather than one old and one new value.
        public event SelectionChangedEventHandler SelectionChanged
        {
            add { this.AddHandler(SelectionChangedEvent, value); }
            remove { this.RemoveHandler(SelectionChangedEvent, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> PreviewSelectedItemChanged
        {
            add { this.AddHandler(PreviewSelectedItemChangedEvent, value); }
            remove { this.RemoveHandler(PreviewSelectedItemChangedEvent, value); }
        }

        public event DragTreeViewItemAdvHandler DragStart
        {
            add { this.AddHandler(DragStartEvent, value); }
            remove { this.RemoveHandler(DragStartEvent, value); }
        }

        public event DragTreeViewItemAdvHandler DragCompleted
        {
            add { this.AddHandler(DragCompletedEvent, value); }
            remove { this.RemoveHandler(DragCompletedEvent, value); }
        }

        public event DragTreeViewItemAdvHandler DragOver
        {
            add { this.AddHandler(DragOverEvent, value); }
            remove { this.RemoveHandler(DragOverEvent, value); }
        }

        public event DragTreeViewItemAdvHandler DragEnd
        {
            add { this.AddHandler(DragEndEvent, value); }
            remove { this.RemoveHandler(DragEndEvent, value); }
        }

        // Unlike the routed events above, this is a plain field-like CLR event holding
        // PropertyChangedCallback delegates. It is null until a handler is added, and handlers
        // receive the DependencyObject and the DependencyPropertyChangedEventArgs of a property
        // change.
        public event PropertyChangedCallback AllowDynamicResizingChanged;

        #endregion // Events

        #region Property Implementation

        // Runs when LineBrush changes. It builds a new Pen each time rather than editing the
        // current one, so a LinePen value that is shared or frozen is never modified. The pen
        // always draws a dotted line one unit thick with square caps and mitred joins;
        // LineStrokeThickness, LineStrokeDashArray and LineStrokeDashOffset are not read here. If
        // d is not a TreeViewAdv, the as cast gives null and nothing happens.
        protected static void OnLineBrushPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tree = d as TreeViewAdv;
            if (tree != null)
            {
                Pen pen = new Pen();
                pen.Brush = tree.LineBrush;
                pen.DashStyle = DashStyles.Dot;
                pen.Thickness = 1;
                pen.DashCap = PenLineCap.Square;
                pen.StartLineCap = PenLineCap.Square;
                pen.EndLineCap = PenLineCap.Square;
                pen.LineJoin = PenLineJoin.Miter;
                tree.LinePen = pen;
            }
        }

        public bool IsImageSourceFreeze
        {
            get { return (bool)this.GetValue(IsImageSourceFreezeProperty); }
            set { this.SetValue(IsImageSourceFreezeProperty, value); }
        }

        public DataTemplate FakeItemTemplate
        {
            get { return (DataTemplate)this.GetValue(FakeItemTemplateProperty); }
            set { this.SetValue(FakeItemTemplateProperty, value); }
        }

        // Static entry point for the FakeItemTemplate change callback. It forwards to the instance
        // overload below and expects d to be a TreeViewAdv, since the as cast yields null for any
        // other type.
        private static void OnFakeItemTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TreeViewAdv).OnFakeItemTemplateChanged(e);
        }

        // Only local values are checked: ReadLocalValue returns DependencyProperty.UnsetValue when
        // the selector has no local value, the as cast turns that into null, and a selector
        // supplied by a style therefore never triggers the message. The clash is only written to
        // Trace listeners; nothing throws and no value changes. The whole check is skipped while
        // setinternally is true.
        private void OnFakeItemTemplateChanged(DependencyPropertyChangedEventArgs e)
        {
            if (!setinternally)
            {
                var fakeItemTemplateSelector = this.ReadLocalValue(FakeItemTemplateSelectorProperty) as DataTemplateSelector;

                // A null NewValue means the template was cleared, so there is no clash to report.
                // For example, a selector set as a XAML attribute followed by FakeItemTemplate set
                // in code gives two local values, and the message is written.
                if ((e.NewValue != null && e.NewValue != DependencyProperty.UnsetValue) && fakeItemTemplateSelector != null && DependencyProperty.UnsetValue != fakeItemTemplateSelector)
                {
                    Trace.WriteLine("Setting Both FakeItemTemplate and FakeItemTemplateSelector will force to use TreeViewAdv's ItemTemplate");
                }
            }
        }

        public DataTemplateSelector FakeItemTemplateSelector
        {
            get { return (DataTemplateSelector)this.GetValue(FakeItemTemplateSelectorProperty); }
            set { this.SetValue(FakeItemTemplateSelectorProperty, value); }
        }

        private static void OnFakeItemTemplateSelectorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TreeViewAdv).OnFakeItemTemplateSelectorChanged(e);
        }

        // Mirror of the check above, run from the selector side. It reports when a non-null
        // selector arrives while FakeItemTemplate has a local value, and it has no setinternally
        // test, so it reports during internal updates as well.
        private void OnFakeItemTemplateSelectorChanged(DependencyPropertyChangedEventArgs e)
        {
            var fakeItemTemplate = this.ReadLocalValue(FakeItemTemplateProperty) as DataTemplate;
            if ((e.NewValue != null && e.NewValue != DependencyProperty.UnsetValue) && fakeItemTemplate != null && DependencyProperty.UnsetValue != fakeItemTemplate)
            {
                Trace.WriteLine("Setting Both FakeItemTemplate and FakeItemTemplateSelector will force to use TreeViewAdv's ItemTemplate");
            }
        }

        /// <summary>
        /// Gets or sets whether the selection changed event is unsubscribed.
        /// </summary>
        public bool UnSubscribeSelectionChangedEvent
        {
            get { return (bool)this.GetValue(UnSubscribeSelectionChangedEventProperty); }
            set { this.SetValue(UnSubscribeSelectionChangedEventProperty, value); }
        }

        public bool AllowDynamicResizing
        {
            get { return (bool)this.GetValue(AllowDynamicResizingProperty); }
            set { this.SetValue(AllowDynamicResizingProperty, value); }
        }

        public bool IsScrollOnExpand
        {
            get { return (bool)this.GetValue(IsScrollOnExpandProperty); }
            set { this.SetValue(IsScrollOnExpandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="DragDropEffect"/>.
        /// </summary>
        /// <value>The effects while drag and drop operation.</value>
        public TreeViewItemAdvDragDropEffects DragDropEffect
        {
            get
            {
                return (TreeViewItemAdvDragDropEffects)GetValue(DragDropEffectProperty);
            }

            set
            {
                SetValue(DragDropEffectProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <c>DragAdornerWidth</c>.
        /// </summary>
        /// <value>The drag adorner width.</value>
        public double DragAdornerWidth
        {
            get
            {
                return (double)GetValue(DragAdornerWidthProperty);
            }

            set
            {
                SetValue(DragAdornerWidthProperty, value);
            }
        }

        public TreeViewAdvVisualStyle VisualStyle
        {
            get { return (TreeViewAdvVisualStyle)this.GetValue(VisualStyleProperty); }
            set { this.SetValue(VisualStyleProperty, value); }
        }

        // No setter: the value changes only through SelectedItemsPropertyKey. Bindable marks the
        // property for binding, ReadOnly(true) shows it read-only in a property grid, and
        // DesignerSerializationVisibility.Hidden keeps designers from writing it into markup or
        // code.
        [Bindable(true)]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public TreeObjectCollection SelectedItems
        {
            get { return (TreeObjectCollection)this.GetValue(SelectedItemsProperty); }
        }

        [Bindable(true)]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public object SelectedItem
        {
            // Returns the stored object with no cast, so reading never fails on type; callers cast
            // to the item type they expect.
            get { return this.GetValue(SelectedItemProperty); }
        }

        [ReadOnly(true)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public object SelectedValue
        {
            get { return this.GetValue(SelectedValueProperty); }
        }

        // Unlike SelectedItem, this wrapper has a public setter, so callers can assign it directly
        // through SetValue.
        public object SelectedTreeItem
        {
            get { return this.GetValue(SelectedTreeItemProperty); }
            set { this.SetValue(SelectedTreeItemProperty, value); }
        }

        // Anyone can read it, but the setter is internal, so only code in this assembly can assign
        // it through the wrapper.
        public object SelectedTreeItemObject
        {
            get { return this.GetValue(SelectedTreeItemObjectProperty); }
            internal set { this.SetValue(SelectedTreeItemObjectProperty, value); }
        }

        [Bindable(true)]
        [Category("Appearance")]
        public string SelectedValuePath
        {
            get { return (string)this.GetValue(SelectedValuePathProperty); }
            set { this.SetValue(SelectedValuePathProperty, value); }
        }

        public bool ShowRootLines
        {
            get { return (bool)this.GetValue(ShowRootLinesProperty); }
            set { this.SetValue(ShowRootLinesProperty, value); }
        }

        public string PathSeparator
        {
            get { return (string)this.GetValue(PathSeparatorProperty); }
            set { this.SetValue(PathSeparatorProperty, value); }
        }

        public SortDirection Sorting
        {
            get { return (SortDirection)this.GetValue(SortingProperty); }
            set { this.SetValue(SortingProperty, value); }
        }

        public bool EnabledRecursiveSorting
        {
            get { return (bool)this.GetValue(EnabledRecursiveSortingProperty); }
            set { this.SetValue(EnabledRecursiveSortingProperty, value); }
        }

        public string SortingField
        {
            get { return (string)this.GetValue(SortingFieldProperty); }
            set { this.SetValue(SortingFieldProperty, value); }
        }

        public Brush LineBrush
        {
            get { return (Brush)this.GetValue(LineBrushProperty); }
            set { this.SetValue(LineBrushProperty, value); }
        }

        // The getter unboxes to double, so a value stored as another numeric type, such as an int
        // set through SetValue with an object argument, makes the read throw InvalidCastException.
        public double LineStrokeThickness
        {
            get { return (double)this.GetValue(LineStrokeThicknessProperty); }
            set { this.SetValue(LineStrokeThicknessProperty, value); }
        }

        public DoubleCollection LineStrokeDashArray
        {
            get { return (DoubleCollection)this.GetValue(LineStrokeDashArrayProperty); }
            set { this.SetValue(LineStrokeDashArrayProperty, value); }
        }

        public double LineStrokeDashOffset
        {
            get { return (double)this.GetValue(LineStrokeDashOffsetProperty); }
            set { this.SetValue(LineStrokeDashOffsetProperty, value); }
        }

        #endregion // Property Implementation
    }
}
