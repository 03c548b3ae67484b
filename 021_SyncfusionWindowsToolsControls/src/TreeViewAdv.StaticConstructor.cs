/*
 * Sets up the class-wide state the tree view control needs before any instance exists: dependency
 * properties, routed events, drag-and-drop fields and input class handlers. The static constructor
 * runs once per process, before the first TreeViewAdv is created or any static member is touched,
 * so every property identifier and event is registered exactly once. Registration order matters
 * where a read-only key must exist before its public identifier is taken from it. The drag fields
 * set here are static, so a single drag state is shared by every TreeViewAdv in the process. The
 * class handlers added at the end route mouse, keyboard and context-menu input into static methods
 * of the control.
 */
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Defines a Windows tree view that displays hierarchical data in a tree structure.
    /// </summary>
    [SkinType(Skin.Office2007Blue, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2007BlueStyle.xaml")]
    [SkinType(Skin.Office2007Black, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2007BlackStyle.xaml")]
    [SkinType(Skin.Office2007Silver, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2007SilverStyle.xaml")]
    [SkinType(Skin.Office2010Blue, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2010BlueStyle.xaml")]
    [SkinType(Skin.Office2010Black, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2010BlackStyle.xaml")]
    [SkinType(Skin.Office2010Silver, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2010SilverStyle.xaml")]

    [SkinType(Skin.Office2003, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2003Style.xaml")]
    [SkinType(Skin.Office2013, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/Office2013Style.xaml")]

    [SkinType(Skin.Blend, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/BlendStyle.xaml")]
    [SkinType(Skin.SyncOrange, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/SyncOrangeStyle.xaml")]
    [SkinType(Skin.ShinyRed, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/ShinyRedStyle.xaml")]
    [SkinType(Skin.ShinyBlue, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/ShinyBlueStyle.xaml")]
    [SkinType(Skin.Default, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/generic.xaml")]
    [SkinType(Skin.VS2010, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/VS2010Style.xaml")]
    [SkinType(Skin.Metro, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/MetroStyle.xaml")]
    [SkinType(Skin.Transparent, typeof(TreeViewAdv), XamlResource = @"/Syncfusion.Dashboard.Tools.WPF;component/Controls/TreeViewAdv/Themes/TransparentStyle.xaml")]
    [DesignTimeVisible(true)]
    public partial class TreeViewAdv : System.Windows.Controls.ItemsControl, IItemsPanelRef, IItemContainer
    {
        #region Ctor
        // Registering a name twice for the same owner type makes WPF throw, so these registrations
        // must live here and nowhere else. The change and coerce callbacks passed below must be
        // static, because no instance exists yet.
        static TreeViewAdv()
        {
            // Dragging defaults to the left mouse button. The metadata has no callback, so a new
            // value is read only when the drag code next checks it.
            DragModeProperty = DependencyProperty.Register("DragMode", typeof(DragMode), typeof(TreeViewAdv), new UIPropertyMetadata(DragMode.LeftButton));
            // With no change in code, hovering a dragged item over a node uses a 500 ms delay. For
            // example, setting TimeSpan.FromSeconds(1) doubles it.
            DragOverExpandDelayProperty = DependencyProperty.Register("DragOverExpandDelay", typeof(TimeSpan), typeof(TreeViewAdv), new PropertyMetadata(TimeSpan.FromMilliseconds(500)));
            // These drag fields are static, so one drag operation is tracked across all tree views
            // at once. Separate start and over tree fields let a drag begin in one TreeViewAdv and
            // hover over another.
            ParentContainer = null;
            // The drag state is reset to None, no dragging, and null targets. These match the CLR
            // defaults, so the explicit resets only make the starting state visible.
            dragdropeffects = TreeViewItemAdvDragDropEffects.None;
            m_bIsDragging = false;
            m_lastDragOverItem = null;
            m_dragOverTreeView = null;
            m_dragStartTreeView = null;
            m_dragOverElement = null;
            m_dragOverControl = null;
            m_dragData = null;
            // This is the one drag flag that starts true rather than at its CLR default of false.
            m_lastTopPosition = true;
            // Selection events bubble, so a handler on an ancestor of the tree can observe them
            // without being attached to the tree itself.
            SelectedItemChangedEvent =
                EventManager.RegisterRoutedEvent("SelectedItemChanged", RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<object>), typeof(TreeViewAdv));

            // ItemGenerated uses the plain RoutedEventHandler, so its handlers receive only the
            // source and no extra payload.
            ItemGeneratedEvent =
                EventManager.RegisterRoutedEvent("ItemGenerated", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(TreeViewAdv));

            // Expanding and Collapsing share ExpandingCollapsingHandler, and Expanded and
            // Collapsed share ExpandedCollapsedHandler. A handler method of the right signature
            // can therefore be attached to either event of its pair.
            ExpandingEvent =
                EventManager.RegisterRoutedEvent(
                "Expanding",
                RoutingStrategy.Bubble,
                typeof(ExpandingCollapsingHandler),
                typeof(TreeViewAdv)
                );

            CollapsingEvent =
                EventManager.RegisterRoutedEvent(
                "Collapsing",
                RoutingStrategy.Bubble,
                typeof(ExpandingCollapsingHandler),
                typeof(TreeViewAdv)
                );
            ExpandedEvent =
                EventManager.RegisterRoutedEvent(
                "Expanded",
                RoutingStrategy.Bubble,
                typeof(ExpandedCollapsedHandler),
                typeof(TreeViewAdv)
                );

            CollapsedEvent =
                EventManager.RegisterRoutedEvent(
                "Collapsed",
                RoutingStrategy.Bubble,
                typeof(ExpandedCollapsedHandler),
                typeof(TreeViewAdv)
                );

            // The two sort events share SortModeChangeHandler and wrap a sort operation with a
            // before and an after notification.
            BeforeItemSortEvent =
                EventManager.RegisterRoutedEvent(
                "BeforeItemSort",
                RoutingStrategy.Bubble,
                typeof(SortModeChangeHandler),
                typeof(TreeViewAdv)
                );

            // This event is registered with TreeViewItemAdv as its owner type, not TreeViewAdv.
            // That owner type is what EventManager records for it.
            AfterItemSortEvent =
                EventManager.RegisterRoutedEvent(
                "AfterItemSort",
                RoutingStrategy.Bubble,
                typeof(SortModeChangeHandler),
                typeof(TreeViewItemAdv)
                );

            // The registered name carries an "Event" suffix, so it differs from the field name
            // pattern the other events use.
            SelectionChangedEvent =
                EventManager.RegisterRoutedEvent("SelectionChangedEvent",
                RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler),
                typeof(TreeViewAdv));

            // The preview variant uses the same handler type as SelectedItemChanged, so one
            // handler signature fits both.
            PreviewSelectedItemChangedEvent =
                EventManager.RegisterRoutedEvent(
                "PreviewSelectedItemChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<object>),
                typeof(TreeViewAdv)
                );

            // The four drag events share DragTreeViewItemAdvHandler and all bubble, so a container
            // can follow a drag from start to end with one handler signature.
            DragStartEvent = EventManager.RegisterRoutedEvent("DragStart", RoutingStrategy.Bubble,
                   typeof(DragTreeViewItemAdvHandler), typeof(TreeViewAdv));

            DragCompletedEvent = EventManager.RegisterRoutedEvent("DragCompleted", RoutingStrategy.Bubble,
                typeof(DragTreeViewItemAdvHandler), typeof(TreeViewAdv));

            DragOverEvent = EventManager.RegisterRoutedEvent("DragOver", RoutingStrategy.Bubble,
                typeof(DragTreeViewItemAdvHandler), typeof(TreeViewAdv));

            DragEndEvent = EventManager.RegisterRoutedEvent("DragEnd", RoutingStrategy.Bubble,
                typeof(DragTreeViewItemAdvHandler), typeof(TreeViewAdv));
            // AffectsRender makes WPF re-render the control when the brush changes.
            // OnLineBrushPropertyChanged then runs on top of that invalidation.
            LineBrushProperty = DependencyProperty.Register(
                "LineBrush", typeof(Brush), typeof(TreeViewAdv),
                  new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnLineBrushPropertyChanged)));

            // The default is true, so the image sources this flag governs start in the
            // freeze-enabled state.
            IsImageSourceFreezeProperty = DependencyProperty.Register("IsImageSourceFreeze", typeof(bool), typeof(TreeViewAdv), new UIPropertyMetadata(true));

            // The pen defaults to null, unlike LineBrush, which defaults to black. Code reading it
            // must therefore handle null.
            LinePenProperty = DependencyProperty.Register(
                "LinePen", typeof(Pen), typeof(TreeViewAdv),
                  new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

            LineStrokeThicknessProperty = DependencyProperty.Register(
                "LineStrokeThickness", typeof(double), typeof(TreeViewAdv),
                  new FrameworkPropertyMetadata((double)1, FrameworkPropertyMetadataOptions.AffectsRender));


            // Dash values in a WPF pen are multiples of its thickness. With the default thickness
            // of 1, {2, 2} draws 2 units and skips 2, and at thickness 3 it becomes 6 on and 6
            // off. This one collection instance is the shared default for every TreeViewAdv.
            dcollection = new DoubleCollection(new List<double>() { 2, 2 });
            LineStrokeDashArrayProperty = DependencyProperty.Register(
                "LineStrokeDashArray", typeof(DoubleCollection), typeof(TreeViewAdv),
                  new FrameworkPropertyMetadata(dcollection, FrameworkPropertyMetadataOptions.AffectsRender));

            // The offset is also scaled by thickness, so 0.5 shifts the pattern by half a unit at
            // thickness 1.
            LineStrokeDashOffsetProperty = DependencyProperty.Register(
                "LineStrokeDashOffset", typeof(double), typeof(TreeViewAdv),
                  new FrameworkPropertyMetadata((double)0.5, FrameworkPropertyMetadataOptions.AffectsRender));
            // This is registered as attached with Inherits, so a value set on the tree flows down
            // to descendant elements unless they set their own. The change triggers a re-render
            // and OnShowRootLinesChanged.
            ShowRootLinesProperty = DependencyProperty.RegisterAttached(
                    "ShowRootLines", typeof(bool), typeof(TreeViewAdv),
                    new FrameworkPropertyMetadata((bool)true,
                         FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits,
                        new PropertyChangedCallback(OnShowRootLinesChanged)));

            // The sort settings inherit down the element tree the same way. Setting Sorting on the
            // tree therefore reaches nested items that have no local value, and each change runs
            // its own callback.
            SortingProperty = DependencyProperty.RegisterAttached(
                "Sorting", typeof(SortDirection), typeof(TreeViewAdv),
                new FrameworkPropertyMetadata(SortDirection.None, FrameworkPropertyMetadataOptions.Inherits,
                    new PropertyChangedCallback(OnSortingChanged))
                );

            EnabledRecursiveSortingProperty = DependencyProperty.RegisterAttached(
                "EnabledRecursiveSorting", typeof(bool), typeof(TreeViewAdv),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits,
                    new PropertyChangedCallback(OnEnabledRecursiveSortingChanged))
                );

            // The default field name comes from the C_sortingPropertyName constant, so an unset
            // SortingField still has a non-empty value if that constant is non-empty.
            SortingFieldProperty = DependencyProperty.RegisterAttached(
                "SortingField", typeof(string), typeof(TreeViewAdv),
                new FrameworkPropertyMetadata(C_sortingPropertyName, FrameworkPropertyMetadataOptions.Inherits,
                    new PropertyChangedCallback(OnSortingFieldChanged))
                );
            // The expander style changes both size and appearance, so it invalidates measure as
            // well as render. It is also inherited by descendants.
            ExpanderStyleProperty = DependencyProperty.RegisterAttached(
                "ExpanderStyle", typeof(Style), typeof(TreeViewAdv),
                new FrameworkPropertyMetadata(null,
                     FrameworkPropertyMetadataOptions.AffectsMeasure
                    | FrameworkPropertyMetadataOptions.AffectsRender
                    | FrameworkPropertyMetadataOptions.Inherits,
                        new PropertyChangedCallback(OnExpanderStyleChanged))
                        );
            // Both selection-tracking properties bind two-way by default. A binding with no
            // explicit Mode therefore writes the tree's selection back to its source.
            SelectedTreeItemProperty = DependencyProperty.Register(
                    "SelectedTreeItem", typeof(object), typeof(TreeViewAdv),
                    new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                       new PropertyChangedCallback(OnSelectedTreeItemChanged)));

            SelectedTreeItemObjectProperty = DependencyProperty.Register(
                     "SelectedTreeItemObject", typeof(object), typeof(TreeViewAdv),
                     new FrameworkPropertyMetadata(null,
                     FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                        new PropertyChangedCallback(OnSelectedTreeItemObjectChanged)));

            // SelectedItem and SelectedItems are read-only. Only code holding the key can call
            // SetValue, while outside code reads and binds through the public identifier.
            SelectedItemPropertyKey = DependencyProperty.RegisterReadOnly(
                    "SelectedItem", typeof(object), typeof(TreeViewAdv),
                     new FrameworkPropertyMetadata((PropertyChangedCallback)null)
                      );
            // The public identifier can be taken only after the key exists, so this line must
            // follow the RegisterReadOnly call above.
            SelectedItemProperty = SelectedItemPropertyKey.DependencyProperty;
            SelectedItemsPropertyKey = DependencyProperty.RegisterReadOnly(
                    "SelectedItems", typeof(TreeObjectCollection), typeof(TreeViewAdv),
                     new FrameworkPropertyMetadata((PropertyChangedCallback)null)
                      );
            SelectedItemsProperty = SelectedItemsPropertyKey.DependencyProperty;


            // SelectedValue has no callback, so a value written from outside does not by itself
            // change the selection here.
            SelectedValueProperty =
                DependencyProperty.Register
                (
                    "SelectedValue",
                    typeof(object),
                    typeof(TreeViewAdv),
                    new FrameworkPropertyMetadata((PropertyChangedCallback)null)
                );

            // The path defaults to an empty string, not null. OnSelectedValuePathChanged runs only
            // when it actually changes to a different value.
            SelectedValuePathProperty =
                DependencyProperty.Register(
                    "SelectedValuePath",
                    typeof(string),
                    typeof(TreeViewAdv),
                    new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnSelectedValuePathChanged))
                );
            // The edit templates inherit down the tree and bind two-way by default, so one
            // template set on the tree applies to items in edit mode.
            EditedItemTemplateProperty = DependencyProperty.RegisterAttached("EditedItemTemplate", typeof(DataTemplate), typeof(TreeViewAdv),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            EditedItemTemplateSelectorProperty =
                    DependencyProperty.RegisterAttached("EditedItemTemplateSelector", typeof(System.Windows.Controls.DataTemplateSelector), typeof(TreeViewAdv),
                            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            // The two fake-item properties are registered with plain PropertyMetadata, so they
            // neither inherit nor affect layout. Each change runs its own callback.
            FakeItemTemplateProperty = DependencyProperty.Register("FakeItemTemplate", typeof(DataTemplate), typeof(TreeViewAdv),
            new PropertyMetadata(null, new PropertyChangedCallback(OnFakeItemTemplateChanged)));

            FakeItemTemplateSelectorProperty = DependencyProperty.Register("FakeItemTemplateSelector", typeof(System.Windows.Controls.DataTemplateSelector), typeof(TreeViewAdv),
                new PropertyMetadata(null, new PropertyChangedCallback(OnFakeItemTemplateSelectorChanged)));

            // Size.Empty has negative infinity for width and height, so an unset inherited size
            // can be told apart from a real size such as 0 by 0.
            ItemsSizeProperty = DependencyProperty.RegisterAttached(
                    "ItemsSize", typeof(Size), typeof(TreeViewAdv),
                    new FrameworkPropertyMetadata(Size.Empty, FrameworkPropertyMetadataOptions.Inherits));


            // Animation defaults to Slide.
            AnimationTypeProperty =
                    DependencyProperty.Register(
                        "AnimationType",
                        typeof(AnimationType),
                        typeof(TreeViewAdv),
                        new UIPropertyMetadata(AnimationType.Slide)
                );

            // The drag indicator style has no default and no callback, so null means no style is
            // applied to the indicator.
            DragIndicatorStyleProperty =
            DependencyProperty.Register("DragIndicatorStyle", typeof(Style), typeof(TreeViewAdv),
            new FrameworkPropertyMetadata((PropertyChangedCallback)null));

            IsFakeDragIndicatorProperty = DependencyProperty.Register("IsFakeDragIndicator", typeof(bool), typeof(TreeViewAdv),
                new UIPropertyMetadata(false));

            // The default is true, so a right mouse click selects the item unless this is turned
            // off.
            IsSelectOnRightMouseClickProperty =
            DependencyProperty.Register("IsSelectOnRightMouseClick", typeof(bool), typeof(TreeViewAdv),
            new UIPropertyMetadata(true));

            // AddOwner reuses the Border.CornerRadiusProperty identifier instead of creating a new
            // one. Setters and bindings on CornerRadius for this control therefore use the same
            // property, with Border's default of zero on all corners.
            CornerRadiusProperty = Border.CornerRadiusProperty.AddOwner(typeof(TreeViewAdv), 
                new FrameworkPropertyMetadata(Border.CornerRadiusProperty.DefaultMetadata.DefaultValue,
                    FrameworkPropertyMetadataOptions.None));

            // The mouse-over and selection colours are inherited attached properties, so items
            // under the tree pick them up unless they set their own. The defaults are white and
            // black for mouse-over, and gray and black for selection.
            MouseOverBackgroundProperty =
            DependencyProperty.RegisterAttached("MouseOverBackground", typeof(Brush), typeof(TreeViewAdv), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.Inherits));

            MouseOverBorderBrushProperty =
            DependencyProperty.RegisterAttached("MouseOverBorderBrush", typeof(Brush), typeof(TreeViewAdv), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.Inherits));

            // DraggingContainer is attached without inheritance, so it holds a value only on the
            // element where it is set.
            DraggingContainerProperty =
            DependencyProperty.RegisterAttached("DraggingContainer", typeof(System.Windows.Controls.ItemsControl), typeof(TreeViewAdv), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

            MouseOverForegroundProperty =
           DependencyProperty.RegisterAttached("MouseOverForeground", typeof(Brush), typeof(TreeViewAdv), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));


            SelectedBackgroundProperty =
            DependencyProperty.RegisterAttached("SelectedBackground", typeof(Brush), typeof(TreeViewAdv), new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.Inherits));

            SelectedBorderBrushProperty =
            DependencyProperty.RegisterAttached("SelectedBorderBrush", typeof(Brush), typeof(TreeViewAdv), new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.Inherits));

            // This brush is registered as an ordinary, non-inherited property, unlike the
            // selection brushes around it. It defaults to light gray.
            SelectionUnfocussedBackcolorProperty =
            DependencyProperty.Register("SelectionUnfocussedBackcolor", typeof(Brush), typeof(TreeViewAdv), new UIPropertyMetadata(Brushes.LightGray));

            SelectedForegroundProperty =
            DependencyProperty.RegisterAttached("SelectedForeground", typeof(Brush), typeof(TreeViewAdv), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

            // WPF runs CoerceOnAnimationSpeed before OnAnimationSpeedChanged. The callback
            // therefore sees the coerced value, and a coercion that leaves the value unchanged
            // raises no change at all.
            AnimationSpeedProperty =
            DependencyProperty.Register("AnimationSpeed", typeof(Double), typeof(TreeViewAdv), new UIPropertyMetadata(1.0, new PropertyChangedCallback(OnAnimationSpeedChanged), new CoerceValueCallback(CoerceOnAnimationSpeed)));

            // SelectedPath starts as an empty string and can be written only through its key.
            SelectedPathPropertyKey = DependencyProperty.RegisterReadOnly("SelectedPath", typeof(string), typeof(TreeViewAdv), new UIPropertyMetadata(string.Empty));

            // The C# literal "\\" is a single backslash. For example, a node C under B under A
            // would be joined as A\B\C when this separator is used.
            PathSeparatorProperty = DependencyProperty.Register("PathSeparator", typeof(string), typeof(TreeViewAdv), new UIPropertyMetadata("\\"));

            // The public SelectedPath identifier is taken from its key here, after PathSeparator.
            // That order is fine, because the key already exists.
            SelectedPathProperty = SelectedPathPropertyKey.DependencyProperty;
            // A visual style change invalidates rendering and also calls OnVisualStyleChanged.
            VisualStyleProperty = DependencyProperty.Register("VisualStyle",
                                     typeof(TreeViewAdvVisualStyle), typeof(TreeViewAdv),
                                     new FrameworkPropertyMetadata(TreeViewAdvVisualStyle.Default,
                                        FrameworkPropertyMetadataOptions.AffectsRender, OnVisualStyleChanged));

            // Fake items default to a red foreground.
            FakeItemForegroundProperty =
                   DependencyProperty.Register(
                   "FakeItemForeground",
                   typeof(Brush),
                   typeof(TreeViewAdv),
                   new UIPropertyMetadata(Brushes.Red)
                );

            // Multi-column mode is off by default.
            MultiColumnEnableProperty =
                   DependencyProperty.Register("MultiColumnEnable", typeof(bool), typeof(TreeViewAdv),
                       new FrameworkPropertyMetadata(false));

            // NotDataBindable means Columns cannot be the target of a data binding and must be set
            // directly, for example in XAML or code. OnColumnsChanged runs on each change.
            ColumnsProperty =
                               DependencyProperty.Register("Columns",
                               typeof(TreeViewColumnCollection), typeof(TreeViewAdv),
                                   new FrameworkPropertyMetadata((TreeViewColumnCollection)null,
                                       FrameworkPropertyMetadataOptions.NotDataBindable,
                                   OnColumnsChanged));

            // WrappedColumns is read-only with empty metadata, so it stays null until code holding
            // the key sets it.
            WrappedColumnsPropertyKey = DependencyProperty.RegisterReadOnly("WrappedColumns", typeof(TreeViewColumnCollection), typeof(TreeViewAdv), new FrameworkPropertyMetadata());

            WrappedColumnsProperty = WrappedColumnsPropertyKey.DependencyProperty;

            // The flags below are simple switches with defaults and no callbacks. They are read at
            // the point of use, so changing one affects the next operation that checks it.
            AllowDragDropProperty =
                DependencyProperty.Register(
                "AllowDragDrop",
                typeof(bool),
                typeof(TreeViewAdv),
                new UIPropertyMetadata(true)
                );

            IsColumnHeaderAutoWidthEnabledProperty = DependencyProperty.Register("IsColumnHeaderAutoWidthEnabled", typeof(bool), typeof(TreeViewAdv), new UIPropertyMetadata(false));

            AllowsColumnReorderProperty = DependencyProperty.Register("AllowsColumnReorder", typeof(bool), typeof(TreeViewAdv), new UIPropertyMetadata(true));

            AllowMultiSelectProperty = DependencyProperty.Register("AllowMultiSelect", typeof(bool), typeof(TreeViewAdv), new UIPropertyMetadata(true));

            // IsVirtualizing is inherited. Turning it on at the tree reaches every descendant
            // without a local value and runs OnIsVirtualizingChanged.
            IsVirtualizingProperty =
                DependencyProperty.RegisterAttached("IsVirtualizing", typeof(bool), typeof(TreeViewAdv),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits, new PropertyChangedCallback(OnIsVirtualizingChanged)));

            SortingDirectionArrowStyleProperty = DependencyProperty.Register("SortingDirectionArrowStyle", typeof(Style), typeof(TreeViewAdv), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

            // Instance drag-drop effects default to Move. This is separate from the static
            // dragdropeffects field, which starts at None.
            DragDropEffectProperty =
            DependencyProperty.Register("DragDropEffect", typeof(TreeViewItemAdvDragDropEffects), typeof(TreeViewAdv), new FrameworkPropertyMetadata(TreeViewItemAdvDragDropEffects.Move, OnDragDropEffectChanged));

            // A width of 0 is the default. OnDragAdornerWidthChanged runs when a different width
            // is set.
            DragAdornerWidthProperty = DependencyProperty.Register("DragAdornerWidth", typeof(double), typeof(TreeViewAdv), new FrameworkPropertyMetadata((double)0, OnDragAdornerWidthChanged));

            IsScrollOnExpandProperty = DependencyProperty.Register("IsScrollOnExpand", typeof(bool), typeof(TreeViewAdv), new FrameworkPropertyMetadata(false, OnIsScrollOnExpandChanged));

            // This defaults to false, so the selection-changed subscription it controls stays
            // active unless it is set to true.
            UnSubscribeSelectionChangedEventProperty = DependencyProperty.Register("UnSubscribeSelectionChangedEvent", typeof(bool), typeof(TreeViewAdv), new UIPropertyMetadata(false));

            IsExpandOnDropProperty = DependencyProperty.Register("IsExpandOnDrop", typeof(bool), typeof(TreeViewAdv), new FrameworkPropertyMetadata(true));

            // Dynamic resizing is off by default, and OnAllowDynamicResizingChanged reacts when it
            // is toggled.
            AllowDynamicResizingProperty = DependencyProperty.Register("AllowDynamicResizing", typeof(bool), typeof(TreeViewAdv), new FrameworkPropertyMetadata(false, OnAllowDynamicResizingChanged));

            // Half opacity is the default for the dragging container. For example, 0.5 renders it
            // at 50 percent.
            DraggingContainerOpacityProperty = DependencyProperty.Register("DraggingContainerOpacity", typeof(double), typeof(TreeViewAdv), new FrameworkPropertyMetadata((double)0.5));
            SelectParentContainerProperty = DependencyProperty.Register("SelectParentContainer", typeof(bool), typeof(TreeViewAdv), new UIPropertyMetadata(true));

            // Virtualization mode defaults to Normal and has no change callback.
            VirtualizationModeProperty = DependencyProperty.Register("VirtualizationMode", typeof(VirtualizationMode), typeof(TreeViewAdv), new PropertyMetadata(VirtualizationMode.Normal));
            // These remaining statics are reset here. dropIndex starts at -1, which lies outside
            // any valid item index, so it marks no drop position.
            m_dragbordervisibility = Visibility.Visible;
            IsWindowsXP = false;
            dropIndex = -1;
            IsSortingTaskInProgress = false;
            // Overriding the default style key makes the theme lookup use TreeViewAdv instead of
            // ItemsControl. Without it, the control would receive the base ItemsControl template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeViewAdv), new FrameworkPropertyMetadata(typeof(TreeViewAdv)));
            // Passing true for handledEventsToo makes these class handlers run even after a child
            // element has marked the event as handled. Class handlers also run before instance
            // handlers on the same element.
            EventManager.RegisterClassHandler(typeof(TreeViewAdv), UIElement.MouseMoveEvent,
                new MouseEventHandler(TreeViewAdv.OnMouseMoveHandler), true);
            EventManager.RegisterClassHandler(typeof(TreeViewAdv), UIElement.KeyDownEvent,
                new KeyEventHandler(TreeViewAdv.OnKeyDownHandler), true);
            EventManager.RegisterClassHandler(typeof(TreeViewAdv), UIElement.KeyUpEvent,
                new KeyEventHandler(TreeViewAdv.OnKeyUpHandler), true);
            EventManager.RegisterClassHandler(typeof(TreeViewAdv), UIElement.MouseDownEvent,
                new MouseButtonEventHandler(TreeViewAdv.OnMouseDownHandler), true);
            EventManager.RegisterClassHandler(typeof(TreeViewAdv), UIElement.MouseUpEvent,
                new MouseButtonEventHandler(TreeViewAdv.OnMouseUpHandler), true);
            // Context menu closing and opening get class handlers too, so the tree sees every
            // context menu on itself or its items, whether or not the event was already handled.
            EventManager.RegisterClassHandler(typeof(TreeViewAdv), FrameworkElement.ContextMenuClosingEvent,
                new ContextMenuEventHandler(TreeViewAdv.OnContextMenuClosingHandler), true);
            EventManager.RegisterClassHandler(typeof(TreeViewAdv), FrameworkElement.ContextMenuOpeningEvent,
                new ContextMenuEventHandler(TreeViewAdv.OnContextMenuOpeningHandler), true);
        }
        #endregion
    }
}
