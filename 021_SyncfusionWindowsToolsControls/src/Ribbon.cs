using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Syncfusion.Windows.Shared;
namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the container of ribbon tabs and ribbon toolbar.
    /// </summary>
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Office2007Blue, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/Office2007BlueStyle.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Office2007Black, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/Office2007BlackStyle.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Office2007Silver, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/Office2007SilverStyle.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Office2003, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/Office2003Style.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Blend, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/BlendStyle.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.ShinyRed, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/ShinyRedStyle.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.ShinyBlue, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/ShinyBlueStyle.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Default, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/Generic.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Office2010Black, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/Office2010BlackStyle.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Office2010Blue, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/Office2010BlueStyle.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Office2010Silver, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/Office2010SilverStyle.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.VS2010, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/VS2010Style.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.SyncOrange, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/SyncOrangeStyle.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Metro, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/MetroStyle.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Transparent, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/TransparentStyle.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Windows8, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/Windows8Style.xaml")]
    [SkinType(Type = typeof(Ribbon), SkinVisualStyle = Shared.Skin.Office2013, XamlResource = "/Syncfusion.Dashboard.Tools.WPF;component/Framework/Ribbon/Themes/Office2013Style.xaml")]
    [System.ComponentModel.DesignTimeVisible(true)]
    public partial class Ribbon : Selector, IDisposable
    {
        #region Fields

        internal bool EnableTouch = false;
        bool internalSave;

        #region Private

        // Flag to keep track of whether the KeyTip is visible.
        private bool isShowKeyTip = false;

        // Flag to keep track of whether KeyTips are shown with their collection.
        private bool isShowKeyTipWithCollection = false;

        // checks if enter the systemkey
        private bool isSystemKey = false;

        // find collection for keytips
        private Dictionary<string, KeyTip> m_keyTipsCurrentLevel;

        private KeyTip selectedTabKeyTip;

        private Dictionary<string, KeyTip> keyCollection;

        private RibbonGallery currentGallery;

        ContextTabGroup m_firstVisibleGroup;

        ContextTabGroup m_lastVisibleGroup;

        SystemGesture systemGesture;

        #endregion
        #endregion
        internal DropDownButton dropdown;

        private RibbonWindow m_ribbonWindow;
        /// <summary>
        /// Gets or sets Window.
        /// </summary>
        private Window RootWindow;
        internal System.Windows.Point mousePoint;
        internal bool m_cancelAdornerState = false;
        private Dictionary<string, KeyTip> m_keyTips;
        private List<string> m_keyTipPath;
        private Dictionary<string, KeyTip> m_keyTipComplexLevel;
        private Dictionary<string, KeyTip> m_keyTipCurrentLevel;
        private bool m_complexLetterAdded;
        // Static, so whether adorners are shown is shared by all ribbons in the process.
        internal static bool m_isAdornersShown = false;

        private Color m_blendColor;

        internal AdornerLayer m_adornerLayer = null;
        // Static, shared across ribbon instances.
        private static bool m_altWasPressed = false;
        internal bool m_bItemsPanelAdornerLayerChanged;
        private DropDownButton m_dropDownbutton = null;
        /// <summary>
        /// Gets or sets the m_split menu button.
        /// </summary>
        private SplitMenuButton m_splitMenuButton = null;

        private IExpandCollapseProvider appMenuProvider = null;

        /// <summary>
        /// Gets or sets values for item is loaded or not.
        /// </summary>
        bool isItemLoaded = false;

        // Static, so the flag is shared by every Ribbon instance in the process.
        static bool IsKeySelected = false;


        /// <summary>
        /// Gets or sets the m_ tab panel.
        /// </summary>
        internal TabPanel m_TabPanel = null;
        internal bool isloaded = false;
        private Popup Adorner_Popup;
        private IEnumerable<RibbonTab> _itemsSourceItems;
        private object _tempSelectedItem;
        private bool modalTabDisplayed;
        private bool isStatusBarCollapsedByBackStage;
        internal bool isCollapsedKeyTip = false;
        internal bool? WFHvisible = null;
        internal bool? browserVisible = null;
        internal bool m_Qatdropdownclicked = false;
        bool isXMLStateLoading = false;
        double ribbonHeight;
        internal bool isQATDialogOpened;

        #region DependencyProperties
        // Items of this source become context tab groups through OnContextGroupSourceChanged; the
        // source is read once when assigned, and later changes arrive through the
        // CollectionChanged subscription.
        public System.Collections.IEnumerable ContextGroupSource
        {
            get { return (System.Collections.IEnumerable)GetValue(ContextGroupSourceProperty); }
            set { SetValue(ContextGroupSourceProperty, value); }
        }

        // The callback wraps each item in a ContextTabGroup when the value changes; the callback
        // does not run again when the same collection is assigned again, so no groups are added in
        // that case.
        public static readonly DependencyProperty ContextGroupSourceProperty =
            DependencyProperty.Register("ContextGroupSource", typeof(System.Collections.IEnumerable), typeof(Ribbon), new PropertyMetadata(OnContextGroupSourceChanged));

        // Static DependencyProperty callback that forwards to the instance overload; d is always a
        // Ribbon because the property is registered on Ribbon.
        private static void OnContextGroupSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Ribbon).OnContextGroupSourceChanged(e);
        }

        private void OnContextGroupSourceChanged(DependencyPropertyChangedEventArgs e)
        {
            // The cast fails or yields null when ContextGroupSource does not raise change
            // notifications; the empty catch swallows that so plain enumerables still work. Each
            // assignment of a new source adds another handler, and the handler on the previous
            // source is never detached here.
            try
            {
                (ContextGroupSource as System.Collections.Specialized.INotifyCollectionChanged).CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Ribbon_CollectionChanged);
            }
            catch { }
            // Only ICollection values are turned into groups; a source that implements IEnumerable
            // alone subscribes for changes above but creates no groups here, and a null value
            // stops here too.
            System.Collections.ICollection newItems = e.NewValue as System.Collections.ICollection;
            if (newItems == null)
                return;
            // One ContextTabGroup is created per item, with the item as its DataContext so the
            // container style can bind to it. Groups already in ContextTabGroups are kept, so
            // switching sources appends to the existing groups rather than replacing them.
            foreach (object item in newItems)
            {
                ContextTabGroup contextTabBar = new ContextTabGroup();
                contextTabBar.DataContext = item;
                // The style is read at the moment each group is created; changing
                // ContextGroupContainerStyle later does not restyle groups built earlier.
                contextTabBar.Style = ContextGroupContainerStyle;
                ContextTabGroups.Add(contextTabBar);
            }
        }

        // Style applied to every ContextTabGroup generated from ContextGroupSource; null leaves
        // each generated group with its default style.
        public System.Windows.Style ContextGroupContainerStyle
        {
            get
            {
                return (System.Windows.Style)GetValue(ContextGroupContainerStyleProperty);
            }
            set
            {
                SetValue(ContextGroupContainerStyleProperty, value);
            }
        }

        public static readonly DependencyProperty ContextGroupContainerStyleProperty =
            DependencyProperty.Register("ContextGroupContainerStyle",
            typeof(System.Windows.Style), typeof(Ribbon));

        // Registered with Register rather than RegisterAttached, yet it is read and written
        // through static Get/Set accessors on any DependencyObject.
        public static readonly DependencyProperty IsAutoSizeFormEnabledProperty =
            DependencyProperty.Register("IsAutoSizeFormEnabled", typeof(bool), typeof(Ribbon));

        /// <summary>
        /// Identifies the IsQATMoveBelowEnabled dependency property.
        /// </summary>
        public bool IsQATMoveBelowEnabled
        {
            get { return (bool)GetValue(IsQATMoveBelowEnabledProperty); }
            set { SetValue(IsQATMoveBelowEnabledProperty, value); }
        }

        /// <summary>
        /// Identifies the IsQATMoveBelowEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty IsQATMoveBelowEnabledProperty =
            DependencyProperty.Register("IsQATMoveBelowEnabled",
            typeof(bool), typeof(Ribbon), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the IsQATContextMenuEnabled dependency property.
        /// </summary>
        public bool IsQATContextMenuEnabled
        {
            get { return (bool)GetValue(IsQATContextMenuEnabledProperty); }
            set { SetValue(IsQATContextMenuEnabledProperty, value); }
        }

        /// <summary>
        /// Identifies the IsQATContextMenuEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty IsQATContextMenuEnabledProperty =
            DependencyProperty.Register("IsQATContextMenuEnabled",
            typeof(bool), typeof(Ribbon), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the IsQATCustomizationEnabled dependency property.
        /// </summary>
        public bool IsQATCustomizationEnabled
        {
            get { return (bool)GetValue(IsQATCustomizationEnabledProperty); }
            set { SetValue(IsQATCustomizationEnabledProperty, value); }
        }

        /// <summary>
        /// Identifies the IsQATCustomizationEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty IsQATCustomizationEnabledProperty =
            DependencyProperty.Register("IsQATCustomizationEnabled",
            typeof(bool), typeof(Ribbon), new PropertyMetadata(true));

        /// <summary>
        /// To get is form enabled or not.
        /// </summary>
        /// <param name="obj">Represents the dependency object.</param>
        /// <returns>Returns form enable or not.</returns>
        public static bool GetIsAutoSizeFormEnabled(DependencyObject obj)
        {
            // Throws when obj is null; otherwise returns false when the value was never set,
            // because the default for bool is false.
            return (bool)obj.GetValue(IsAutoSizeFormEnabledProperty);
        }

        /// <summary>
        /// To set form is enabled or not.
        /// </summary>
        /// <param name="obj">Represents the dependency object.</param>
        /// <param name="value">Represents the value.</param>

        public static void SetIsAutoSizeFormEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAutoSizeFormEnabledProperty, value);
        }

        // Registered as a plain property but used through static accessors, so it can be stored on
        // any DependencyObject; the default is false.
        public static readonly DependencyProperty DynamicItemProperty =
                      DependencyProperty.Register("DynamicItem", typeof(bool), typeof(Ribbon));

        /// <summary>
        /// To get dynamic item is enabled.
        /// </summary>
        /// <param name="obj">Represents the dependency object.</param>
        /// <returns>Returns dynamic items enabled or not.</returns>
        public static bool GetDynamicItem(DependencyObject obj)
        {
            return (bool)obj.GetValue(DynamicItemProperty);
        }

        /// <summary>
        /// To set dynamic item is enabled.
        /// </summary>
        /// <param name="obj">Represents the dependency object.</param>
        /// <param name="value">Represents the value.</param>
        public static void SetDynamicItem(DependencyObject obj, bool value)
        {
            obj.SetValue(DynamicItemProperty, value);
        }


        // Tag string paired with DynamicItem; the default is null when not set.
        public static readonly DependencyProperty DynamicItemTagProperty =
           DependencyProperty.Register("DynamicItemTag", typeof(string), typeof(Ribbon));

        /// <summary>
        /// To get dynamic item tag.
        /// </summary>
        /// <param name="obj">Represents the dependency object.</param>
        /// <returns>Returns dynamic item tag.</returns>
        public static string GetDynamicItemTag(DependencyObject obj)
        {
            return (string)obj.GetValue(DynamicItemTagProperty);
        }

        /// <summary>
        /// To set dynamic item tag.
        /// </summary>
        /// <param name="obj">Represents the dependency object.</param>
        /// <param name="value">Represents the value.</param>
        public static void SetDynamicItemTag(DependencyObject obj, string value)
        {
            obj.SetValue(DynamicItemTagProperty, value);
        }

        internal bool hadFound;
        private bool showBackStage;

        #endregion

        #region Fields

        ///<summary>
        ///Gets or Sets the KeyTipsCurrentLevel.
        ///</summary>
        internal Dictionary<string, KeyTip> KeyTipsCurrentLevel
        {
            get { return this.m_keyTipsCurrentLevel; }
            set { this.m_keyTipsCurrentLevel = value; }
        }

        /// <summary>
        /// Represents the list of dynamic items hosted in the ribbon.
        /// </summary>
        internal List<Syncfusion.Windows.Tools.RibbonDynamicItem> DynamicTabCollection = null;

        /// <summary>
        /// A list of application item used for indexing purpose in the application menu.
        /// </summary>
        internal System.Collections.ArrayList qatApplicationItemIndex = null;

        /// <summary>
        /// Indicates whether the StartMenu is checked or not.
        /// </summary>
        internal bool isCheckedToggleButton = false;

        /// <summary>
        /// Indicates whether the QAT is one time loaded or not.
        /// </summary>
        internal bool IsQATOnceLoaded = false;

        /// <summary>
        /// Supports the StartMenu button.
        /// </summary>
        internal RibbonToggleButton ribbonToggleButton = null;

        /// <summary>
        /// Provides the context menu for the ribbon control.
        /// </summary>
        internal RibbonContextMenu ribbon_contextmenu = null;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the state of the ribbon.
        /// </summary>
        public RibbonState RibbonState
        {
            get { return (RibbonState)GetValue(RibbonStateProperty); }
            set { SetValue(RibbonStateProperty, value); }
        }

        // The ribbon starts Maximized; OnRibbonStateChanged runs only when the value actually
        // changes, so setting Maximized at startup triggers no callback.
        public static readonly DependencyProperty RibbonStateProperty =
           DependencyProperty.Register("RibbonState",
           typeof(RibbonState), typeof(Ribbon), new PropertyMetadata(RibbonState.Maximized, new PropertyChangedCallback(OnRibbonStateChanged)));

        public System.Windows.Media.ImageSource RibbonBarCollapseImage
        {
            get { return (System.Windows.Media.ImageSource)GetValue(RibbonBarCollapseImageProperty); }
            set { SetValue(RibbonBarCollapseImageProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="RibbonBarCollapseImage"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RibbonBarCollapseImageProperty =
            DependencyProperty.Register("RibbonBarCollapseImage",
            typeof(System.Windows.Media.ImageSource), typeof(Ribbon));

        // Attached key tip text for an element; keyboard navigation matches keys against these
        // strings.
        public static readonly DependencyProperty KeyTipProperty =
              DependencyProperty.RegisterAttached("KeyTip", typeof(string), typeof(Ribbon));

        // Separate attached key tip for the split part of a split menu, so the button and its
        // drop-down can be reached by different keys.
        public static readonly DependencyProperty SplitMenuKeyTipProperty =
              DependencyProperty.RegisterAttached("SplitMenuKeyTip", typeof(string), typeof(Ribbon));

        // Default is null; ContextTabGroups must be assigned before a ContextGroupSource is set,
        // otherwise adding the generated groups throws.
        public static readonly DependencyProperty ContextTabGroupsProperty =
            DependencyProperty.Register("ContextTabGroups", typeof(ContextTabGroupCollection), typeof(Ribbon),
            new PropertyMetadata(null));

        // Default is null, so the collection has to be created before modal tabs are added.
        public static readonly DependencyProperty ModalTabCollectionProperty =
             DependencyProperty.Register("ModalTabCollection", typeof(ModalTabCollection), typeof(Ribbon),
            new PropertyMetadata(null));

        ///<summary>
        ///Gets or Sets a Backstage.
        ///</summary>
        public Backstage BackStage
        {
            // The property is registered with type object while this accessor casts to Backstage;
            // any other value type set through SetValue makes this getter throw.
            get { return (Backstage)GetValue(BackStageProperty); }
            set { SetValue(BackStageProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="ContextTabGroups"/> dependency property.
        /// </summary>
        public ContextTabGroupCollection ContextTabGroups
        {
            get { return (ContextTabGroupCollection)GetValue(ContextTabGroupsProperty); }
            set { SetValue(ContextTabGroupsProperty, value); }
        }
        /// <summary>
        /// Gets or sets the collection of modal tabs.
        /// </summary>
        public ModalTabCollection ModalTabCollection
        {
            get { return (ModalTabCollection)GetValue(ModalTabCollectionProperty); }
            set { SetValue(ModalTabCollectionProperty, value); }
        }

        /// <summary>
        /// Gets the first visible group (if any) in the ribbon control.
        /// </summary>
        protected internal ContextTabGroup FirstVisibleGroup
        {
            get { return m_firstVisibleGroup; }
        }

        /// <summary>
        /// Gets the last visible group (if any) in the ribbon control.
        /// </summary>
        protected internal ContextTabGroup LastVisibleGroup
        {
            get { return m_lastVisibleGroup; }
        }

        // Defaults to true; internal state whose meaning is given by the code that reads it.
        internal static readonly DependencyProperty IsContextTabCheckedProperty =
            DependencyProperty.Register("IsContextTabChecked",
            typeof(bool), typeof(Ribbon), new PropertyMetadata(true));

        /// <summary>
        /// Gets or Sets IsContextTabChecked.
        /// </summary>
        internal bool IsContextTabChecked
        {
            get { return (bool)GetValue(IsContextTabCheckedProperty); }
            set { SetValue(IsContextTabCheckedProperty, value); }
        }

        /// <summary>
        /// Gets the BackColor used to hilite the selected visible group.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Color SelectedContextTabGroupBackColor
        {
            get { return (Color)GetValue(SelectedContextTabGroupBackColorProperty); }
            internal set { SetValue(SelectedContextTabGroupBackColorProperty, value); }
        }

        // Only the ribbon itself may change this colour, through the internal setter; it starts as
        // white.
        internal static readonly DependencyProperty SelectedContextTabGroupBackColorProperty =
            DependencyProperty.Register("SelectedContextTabGroupBackColor", typeof(Color),
            typeof(Ribbon), new PropertyMetadata(Colors.White));

        // Default is Center, matching the documented default.
        public static readonly DependencyProperty TabGroupLabelAlignmentProperty =
                    DependencyProperty.Register("TabGroupLabelAlignment",
                    typeof(HorizontalAlignment), typeof(Ribbon), new PropertyMetadata(HorizontalAlignment.Center));

        /// <summary>
        /// Gets or sets the HorizontalAlignment for Group Label.Default value: Center
        /// </summary>
        public HorizontalAlignment TabGroupLabelAlignment
        {
            get { return (HorizontalAlignment)GetValue(TabGroupLabelAlignmentProperty); }
            set { SetValue(TabGroupLabelAlignmentProperty, value); }
        }

        // False by default, so the persisted state is not applied on load unless this is turned
        // on.
        public static readonly DependencyProperty AutoPersistProperty =
                     DependencyProperty.Register("AutoPersist",
              typeof(bool), typeof(Ribbon), new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether to save state persisted on loading.
        /// </summary>
        [System.ComponentModel.Description("Indicates whether to save state persisted on loading.")]
        public bool AutoPersist
        {
            get { return (bool)GetValue(AutoPersistProperty); }
            set { SetValue(AutoPersistProperty, value); }
        }

        /// <summary>
        /// Gets or sets the elements whose state is persisted.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<RibbonElements> PersistElements
        {
            // Default is null; callers must assign a collection before persistence can list any
            // elements.
            get { return this.persistElements; }
            set { this.persistElements = value; }
        }

        // Static, so all ribbons in the process share one resource wrapper.
        static Syncfusion.Windows.Tools.Controls.Resources.ResourceWrapper wrapper;
        public static readonly DependencyProperty ShowCustomizeRibbonProperty =
              DependencyProperty.Register("ShowCustomizeRibbon", typeof(bool), typeof(Ribbon));

        /// <summary>
        /// Gets or Sets a ShowCustomizeRibbon.
        /// </summary>
        public bool ShowCustomizeRibbon
        {
            get { return (bool)GetValue(ShowCustomizeRibbonProperty); }
            set { SetValue(ShowCustomizeRibbonProperty, value); }
        }

        /// <summary>
        /// Identifies the AllowAdornerState dependency property.
        /// </summary>
        public bool AllowAdornerState
        {
            get { return (bool)GetValue(AllowAdornerStateProperty); }
            set { SetValue(AllowAdornerStateProperty, value); }
        }
        /// <summary>
        /// Identifies the AllowAdornerState dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowAdornerStateProperty =
              DependencyProperty.Register("AllowAdornerState", typeof(bool), typeof(Ribbon), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the RibbonQATCommandTag dependency property.
        /// </summary>
        public static object GetRibbonQATCommandTag(DependencyObject obj)
        {
            return obj.GetValue(RibbonQATCommandTagProperty);
        }

        /// <summary>
        /// Identifies the RibbonQATCommandTag dependency property.
        /// </summary>
        public static void SetRibbonQATCommandTag(DependencyObject obj, object value)
        {
            obj.SetValue(RibbonQATCommandTagProperty, value);
        }

        /// <summary>
        /// Identifies the RibbonQATCommandTag dependency property.
        /// </summary>
        public static readonly DependencyProperty RibbonQATCommandTagProperty =
            DependencyProperty.RegisterAttached("RibbonQATCommandTag", typeof(object), typeof(Ribbon), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the IsQATItem dependency property.
        /// </summary>
        public static readonly DependencyProperty IsQATItemProperty =
               DependencyProperty.Register("IsQATItem", typeof(bool), typeof(Ribbon), new PropertyMetadata(false, new PropertyChangedCallback(OnSetIsQATItem)));

        /// <summary>
        /// Identifies the CustomizeQAT dependency property.
        /// </summary>
        public static readonly DependencyProperty CustomizeQATProperty =
               DependencyProperty.Register("CustomizeQAT", typeof(CustomizeQATButton), typeof(Ribbon));

        /// <summary>
        /// Identifies the ShowBelowRibbon dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowBelowRibbonProperty =
               DependencyProperty.Register("ShowBelowRibbon", typeof(CustomMenuItem), typeof(Ribbon));

        /// <summary>
        /// Identifies the ShowAboveRibbon dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowAboveRibbonProperty =
               DependencyProperty.Register("ShowAboveRibbon", typeof(CustomMenuItem), typeof(Ribbon));

        /// <summary>
        /// Identifies the AddItemToQAT dependency property.
        /// </summary>
        public static readonly DependencyProperty AddItemToQATProperty =
             DependencyProperty.Register("AddItemToQAT", typeof(CustomMenuItem), typeof(Ribbon));

        /// <summary>
        /// Identifies the RemoveItemFromQAT dependency property.
        /// </summary>
        public static readonly DependencyProperty RemoveItemFromQATProperty =
              DependencyProperty.Register("RemoveItemFromQAT", typeof(CustomMenuItem), typeof(Ribbon));
        /// <summary>
        /// Identifies the QuickAccessToolBar dependency property.
        /// </summary>
        public QuickAccessToolBar QuickAccessToolBar
        {
            get { return (QuickAccessToolBar)GetValue(QuickAccessToolBarProperty); }
            set { SetValue(QuickAccessToolBarProperty, value); }
        }

        /// <summary>
        /// Identifies the QuickAccessToolBar dependency property.
        /// </summary>
        public static readonly DependencyProperty QuickAccessToolBarProperty =
           DependencyProperty.Register("QuickAccessToolBar", typeof(QuickAccessToolBar), typeof(Ribbon));

        /// <summary>
        /// Identifies the ApplicationMenu dependency property.
        /// </summary>
        public ApplicationMenu ApplicationMenu
        {
            get { return (ApplicationMenu)GetValue(ApplicationMenuProperty); }
            set { SetValue(ApplicationMenuProperty, value); }
        }

        /// <summary>
        /// Identifies the ApplicationMenu dependency property.
        /// </summary>
        public static readonly DependencyProperty ApplicationMenuProperty =
                 DependencyProperty.Register("ApplicationMenu", typeof(ApplicationMenu), typeof(Ribbon), new PropertyMetadata(null, new PropertyChangedCallback(ApplicationMenuChanged)));

        /// <summary>
        /// Identifies the TabPanelItem dependency property.
        /// </summary>
        public Control TabPanelItem
        {
            get { return (Control)GetValue(TabPanelItemProperty); }
            set { SetValue(TabPanelItemProperty, value); }
        }
        /// <summary>
        /// Identifies the TabPanelItem dependency property.
        /// </summary>
        public static readonly DependencyProperty TabPanelItemProperty =
               DependencyProperty.Register("TabPanelItem", typeof(Control), typeof(Ribbon), new PropertyMetadata(new PropertyChangedCallback(OnTabPanelItemChanged)));

        /// <summary>
        /// Identifies the HasVisibleContextTabGroup dependency property key.
        /// </summary>
        protected static readonly DependencyPropertyKey HasVisibleContextTabGroupPropertyKey =
                    DependencyProperty.RegisterReadOnly("HasVisibleContextTabGroup",
                    typeof(bool), typeof(Ribbon),
                    new PropertyMetadata(false));

        /// <summary>
        /// Identifies the HasVisibleContextTabGroup dependency property.
        /// </summary>
        public static readonly DependencyProperty HasVisibleContextTabGroupProperty =
            HasVisibleContextTabGroupPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets a value indicating whether there are any currently visible
        /// context tab groups in the ribbon control.
        /// </summary>
        protected bool HasVisibleContextTabGroup
        {
            get { return (bool)GetValue(HasVisibleContextTabGroupProperty); }
            set { SetValue(HasVisibleContextTabGroupPropertyKey, value); }
        }

        /// <summary>
        /// Identifies the IsQATBelow dependency property.
        /// </summary>
        public static readonly DependencyProperty IsQATBelowProperty =
            DependencyProperty.Register("IsQATBelow",
            typeof(bool), typeof(Ribbon), new PropertyMetadata(new PropertyChangedCallback(OnIsQATBelowChanged)));

        /// <summary>
        /// Gets or sets the QAT appear below the ribbon.
        /// </summary>
        public bool IsQATBelow
        {
            get { return (bool)GetValue(IsQATBelowProperty); }
            set { SetValue(IsQATBelowProperty, value); }
        }

        /// <summary>
        /// Identifies the ActiveColorScheme dependency property.
        /// </summary>
        public static readonly DependencyProperty ActiveColorSchemeProperty =
            DependencyProperty.Register("ActiveColorScheme",
            typeof(Color), typeof(Ribbon),
            new PropertyMetadata(new PropertyChangedCallback(ColorSchemeChanged)));

        // Internal registration with a public getter and an internal setter;
        // SelectedTabItemChanged runs when the selected tab object changes.
        internal static readonly DependencyProperty SelectedTabItemProperty =
                           DependencyProperty.Register("SelectedTabItem",
                           typeof(RibbonTab), typeof(Ribbon),
                           new PropertyMetadata(null, new PropertyChangedCallback(SelectedTabItemChanged)));

        /// <summary>
        /// Gets the RibbonTab which is currently selected in the ribbon control.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public RibbonTab SelectedTabItem
        {
            get { return (RibbonTab)GetValue(SelectedTabItemProperty); }
            internal set { SetValue(SelectedTabItemProperty, value); }
        }


        /// <summary>
        /// Identifies the MinimizeButtonVisibility dependency property.
        /// </summary>
        public System.Windows.Visibility MinimizeButtonVisibility
        {
            get { return (System.Windows.Visibility)GetValue(MinimizeButtonVisibilityProperty); }
            set { SetValue(MinimizeButtonVisibilityProperty, value); }
        }
        /// <summary>
        /// Identifies the MinimizeButtonVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimizeButtonVisibilityProperty =
                              DependencyProperty.Register("MinimizeButtonVisibility", typeof(System.Windows.Visibility), typeof(Ribbon), new PropertyMetadata(Visibility.Visible));


        /// <summary>
        /// Identifies the BackStage dependency property.
        /// </summary>
        public static readonly DependencyProperty BackStageProperty =
            DependencyProperty.Register("BackStage", typeof(object), typeof(Ribbon), new PropertyMetadata(new PropertyChangedCallback(OnBackStageChanged)));

        /// <summary>
        /// Identifies the BackStageButton dependency property.
        /// </summary>
        public BackStageButton BackStageButton
        {
            get { return (BackStageButton)GetValue(BackStageButtonProperty); }
            set { SetValue(BackStageButtonProperty, value); }
        }
        /// <summary>
        /// Identifies the BackStageButton dependency property.
        /// </summary>
        public static readonly DependencyProperty BackStageButtonProperty =
               DependencyProperty.Register("BackStageButton", typeof(BackStageButton), typeof(Ribbon));

        /// <summary>
        /// Identifies the EnableMoreCommands dependency property.
        /// </summary>
        public bool EnableMoreCommands
        {
            get { return (bool)GetValue(EnableMoreCommandsProperty); }
            set { SetValue(EnableMoreCommandsProperty, value); }
        }
        /// <summary>
        /// Identifies the EnableMoreCommands dependency property.
        /// </summary>
        public static readonly DependencyProperty EnableMoreCommandsProperty =
                                  DependencyProperty.Register("EnableMoreCommands", typeof(bool), typeof(Ribbon), new PropertyMetadata(true));
        /// <summary>
        /// Identifies the ShowInMoreCommands dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowInMoreCommandsProperty
                     = DependencyProperty.RegisterAttached("ShowInMoreCommands", typeof(bool), typeof(Ribbon), new PropertyMetadata(true));
        /// <summary>
        /// Identifies the ShowInMoreCommands dependency property.
        /// </summary>
        public static bool GetShowInMoreCommands(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowInMoreCommandsProperty);
        }

        /// <summary>
        /// Identifies the ShowInMoreCommands dependency property.
        /// </summary>
        public static void SetShowInMoreCommands(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowInMoreCommandsProperty, value);
        }

        /// <summary>
        /// Identifies the AllowCloneItems dependency property.
        /// </summary>
        public static bool GetAllowCloneItems(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowCloneItemsProperty);
        }

        /// <summary>
        /// Identifies the AllowCloneItems dependency property.
        /// </summary>
        public static void SetAllowCloneItems(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowCloneItemsProperty, value);
        }

        /// <summary>
        /// Identifies the AllowCloneItems dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowCloneItemsProperty
                     = DependencyProperty.RegisterAttached("AllowCloneItems", typeof(bool), typeof(Ribbon), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the ContextAdornerStyle dependency property.
        /// </summary>
        public Style ContextAdornerStyle
        {
            get { return (Style)GetValue(ContextAdornerStyleProperty); }
            set { SetValue(ContextAdornerStyleProperty, value); }
        }
        /// <summary>
        /// Identifies the ContextAdornerStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty ContextAdornerStyleProperty
                     = DependencyProperty.Register("ContextAdornerStyle", typeof(Style), typeof(Ribbon));

        #endregion

        // Bubbling events, so handlers on ancestors of the ribbon also receive them.
        public static RoutedEvent RibbonContextMenuOpeningEvent =
                           EventManager.RegisterRoutedEvent("RibbonContextMenuOpening", RoutingStrategy.Bubble, typeof(EventHandler), typeof(Ribbon));
        public static RoutedEvent RibbonContextMenuClosingEvent =
                    EventManager.RegisterRoutedEvent("RibbonContextMenuClosing", RoutingStrategy.Bubble, typeof(EventHandler), typeof(Ribbon));


        #region Private

        private ObservableCollection<RibbonElements> persistElements = null;
        #endregion

        #region Fields

        /// <summary>
        /// Control hwndHostCOllection.
        /// </summary>
        internal IEnumerable<Visual> hwndhostcollection;
        internal bool m_dockhwndhost = false;
        internal bool raiseItemChangedEvent;

        // FrameworkPropertyMetadata with Visible as the default; the callback fires on change
        // only.
        public static readonly DependencyProperty BackStageCornerImageVisibilityProperty =
            DependencyProperty.Register("BackStageCornerImageVisibility", typeof(Visibility), typeof(Ribbon),
            new FrameworkPropertyMetadata(Visibility.Visible,
             new PropertyChangedCallback(OnBackStageCornerImageVisibilityChanged)));

        ///<summary>
        ///Identifies Backstage Color
        ///</summary>
        public static readonly DependencyProperty BackStageColorProperty
                     = DependencyProperty.Register("BackStageColor", typeof(Brush), typeof(Ribbon),
                     new PropertyMetadata(new PropertyChangedCallback(OnBackstageColorChanged)));

        // This field is not assigned in its declaration, so it stays null unless a static
        // constructor sets it.
        public static readonly DependencyProperty BackStageHeaderProperty;

        #region Dependency Properties

        public static readonly DependencyProperty ApplicationMenuHeaderProperty =
             DependencyProperty.Register("ApplicationMenuHeader", typeof(object), typeof(Ribbon));

        // Defaults to false; the ShowDefaultQATKeyTip callback runs on change.
        public static readonly DependencyProperty ShowDefaultQATKeyTipProperty =
            DependencyProperty.Register("ShowDefaultQATKeyTip", typeof(bool), typeof(Ribbon),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(ShowDefaultQATKeyTip)));
        #endregion
        #endregion
        #region Windows API Methods
        // Gets the keyboard state.
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetKeyboardState", SetLastError = true)]
        static extern bool NativeGetKeyboardState([System.Runtime.InteropServices.Out] byte[] keyStates);
        #endregion
    }
}
