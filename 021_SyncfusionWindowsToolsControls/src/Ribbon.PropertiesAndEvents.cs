/*
 * Declares the Ribbon control's dependency and attached properties, its public events and its
 * constructors, plus the handlers that keep context tab groups, ribbon state and the BackStage
 * data context in step. The static constructor registers every property, routed event and class
 * handler once, and also resets static key-tip and adorner flags that all Ribbon instances share.
 * Each instance constructor then creates its own ContextTabGroups collection, binds six ribbon
 * commands to their execute and can-execute handlers, and hooks Loaded, SizeChanged and
 * DataContextChanged. Later changes to a bound source collection are mirrored into
 * ContextTabGroups, and DataContext changes rearrange those groups and pass data on to the
 * BackStage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools;
using Syncfusion.Windows.Tools.Controls.Resources;
using Syncfusion.Windows.Tools.Enums;
using Syncfusion.Windows.Tools.Extensions;

namespace Syncfusion.Windows.Tools.Controls
{
    public partial class Ribbon
        : Selector, IDisposable
    {
        #region Constructors

        bool tabonwindow1 = true, tabonwindow2 = true;
        /// <summary>
        /// Runs once, before the first Ribbon is created or any static member is used. The order of
        /// the registrations below matters where one depends on another: wrapper has to be created
        /// before BackStageHeader and ApplicationMenuHeader read their default text from it.
        /// </summary>
        static Ribbon()
        {
            // These flags are static, so their values are shared by every Ribbon in the process
            // and are set only here, not for each new instance.
            m_isAdornersShown = false;
            m_altWasPressed = false;
            IsKeySelected = true;

            #region Dependency Properties

            // Binds two-way by default and pushes to the source on every change instead of on lost
            // focus; OnContextGroupSourceChanged runs each time a new collection is assigned.
            ContextGroupSourceProperty = DependencyProperty.Register("ContextGroupSource", typeof(IEnumerable), typeof(Ribbon), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnContextGroupSourceChanged))
            { BindsTwoWayByDefault = true, DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

            ContextGroupContainerStyleProperty = DependencyProperty.Register("ContextGroupContainerStyle", typeof(Style), typeof(Ribbon), new PropertyMetadata(null));

            // Attached property with a default of false, so it can be set on elements other than
            // the Ribbon itself.
            IsAutoSizeFormEnabledProperty = DependencyProperty.RegisterAttached("IsAutoSizeFormEnabled", typeof(bool),
                typeof(Ribbon), new UIPropertyMetadata(false));

            // DynamicItem marks an element with a flag, and DynamicItemTag attaches an arbitrary
            // object to it; both are attached properties and default to false and null.
            DynamicItemProperty = DependencyProperty.RegisterAttached("DynamicItem", typeof(bool),
                 typeof(Ribbon), new PropertyMetadata(false));

            DynamicItemTagProperty = DependencyProperty.RegisterAttached("DynamicItemTag", typeof(object),
                 typeof(Ribbon), new PropertyMetadata(null));


            RibbonBarCollapseImageProperty = DependencyProperty.Register("RibbonBarCollapseImage", typeof(ImageSource),
                        typeof(Ribbon), new UIPropertyMetadata(null));

            IsContextTabCheckedProperty = DependencyProperty.Register("IsContextTabChecked", typeof(bool),
                        typeof(Ribbon), new PropertyMetadata(false));

            SelectedContextTabGroupBackColorProperty = DependencyProperty.Register("SelectedContextTabGroupBackColor", typeof(System.Windows.Media.Color),
                        typeof(Ribbon), new PropertyMetadata(Colors.Transparent));

            TabGroupLabelAlignmentProperty = DependencyProperty.Register("TabGroupLabelAlignment",
                        typeof(HorizontalAlignment), typeof(Ribbon), new PropertyMetadata(HorizontalAlignment.Stretch));

            AutoPersistProperty = DependencyProperty.Register("AutoPersist", typeof(bool), typeof(Ribbon), new UIPropertyMetadata(false));

            // Must be created before the registrations further down that read
            // wrapper.BackStageButtonHeader and wrapper.ApplicationMenuButtonHeader as their
            // default values.
            wrapper = new ResourceWrapper();

            // OnShowCustomizeRbbon runs whenever ShowCustomizeRibbon changes; the default is
            // false.
            ShowCustomizeRibbonProperty = DependencyProperty.Register("ShowCustomizeRibbon", typeof(bool), typeof(Ribbon), new UIPropertyMetadata(false, OnShowCustomizeRbbon));

            // Defaults to true, so OnAllowAdornerStateChanged only acts once a caller explicitly
            // sets it to false.
            AllowAdornerStateProperty = DependencyProperty.Register("AllowAdornerState", typeof(bool), typeof(Ribbon), new UIPropertyMetadata(true, OnAllowAdornerStateChanged));


            IsQATCustomizationEnabledProperty = DependencyProperty.Register("IsQATCustomizationEnabled", typeof(bool), typeof(Ribbon),
                        new PropertyMetadata(true, OnIsQATCustomizationEnabledChanged));

            IsQATMoveBelowEnabledProperty = DependencyProperty.Register("IsQATMoveBelowEnabled", typeof(bool), typeof(Ribbon), new PropertyMetadata(true));
            IsQATContextMenuEnabledProperty = DependencyProperty.Register("IsQATContextMenuEnabled", typeof(bool), typeof(Ribbon), new PropertyMetadata(true));

            RibbonQATCommandTagProperty = DependencyProperty.RegisterAttached("RibbonQATCommandTag", typeof(object), typeof(Ribbon),
                new FrameworkPropertyMetadata(null));

            // Registered with Inherits, so every descendant of the element where IsQATItem is set
            // takes the same value unless it sets its own; with nothing set anywhere, the value is
            // true.
            IsQATItemProperty = DependencyProperty.RegisterAttached("IsQATItem", typeof(bool), typeof(Ribbon),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

            // These attached properties each hold a RoutedCommand and default to null.
            CustomizeQATProperty = DependencyProperty.RegisterAttached("CustomizeQAT", typeof(RoutedCommand), typeof(Ribbon),
                new FrameworkPropertyMetadata(null));

            ShowBelowRibbonProperty = DependencyProperty.RegisterAttached("ShowBelowRibbon", typeof(RoutedCommand), typeof(Ribbon),
                new FrameworkPropertyMetadata(null));


            ShowAboveRibbonProperty = DependencyProperty.RegisterAttached("ShowAboveRibbon", typeof(RoutedCommand), typeof(Ribbon),
                new FrameworkPropertyMetadata(null));

            // Lookups by name, such as from XAML, use the registered names "AddToQAT" and
            // "RemoveFromQAT", not the names of these fields.
            AddItemToQATProperty = DependencyProperty.RegisterAttached("AddToQAT", typeof(RoutedCommand), typeof(Ribbon),
                new FrameworkPropertyMetadata(null));

            RemoveItemFromQATProperty = DependencyProperty.RegisterAttached("RemoveFromQAT", typeof(RoutedCommand), typeof(Ribbon),
                new FrameworkPropertyMetadata(null));

            QuickAccessToolBarProperty = DependencyProperty.Register("QuickAccessToolBar", typeof(QuickAccessToolBar), typeof(Ribbon),
            new FrameworkPropertyMetadata(null));

            ApplicationMenuProperty = DependencyProperty.Register("ApplicationMenu", typeof(ApplicationMenu), typeof(Ribbon), new UIPropertyMetadata(null));

            // Every value that is set passes through OnRibbonStateCoerce before
            // OnRibbonStateChanged sees it, so the callback receives the coerced state.
            RibbonStateProperty = DependencyProperty.Register("RibbonState", typeof(RibbonState), typeof(Ribbon), new FrameworkPropertyMetadata(RibbonState.Normal, new PropertyChangedCallback(OnRibbonStateChanged), new CoerceValueCallback(OnRibbonStateCoerce)));

            // Both key-tip properties default to an empty string instead of null.
            KeyTipProperty = DependencyProperty.RegisterAttached("KeyTip", typeof(string), typeof(Ribbon), new UIPropertyMetadata(String.Empty));
            SplitMenuKeyTipProperty = DependencyProperty.RegisterAttached("SplitMenuKeyTip", typeof(string), typeof(Ribbon), new UIPropertyMetadata(String.Empty));
            ContextTabGroupsProperty = DependencyProperty.Register("ContextTabGroups", typeof(ContextTabGroupCollection), typeof(Ribbon), new UIPropertyMetadata(null, new PropertyChangedCallback(ContextTabGroupsChangedCallBack)));

            // The ModalTabCollection passed here is the default value for the whole property, so
            // all Ribbons that never assign their own collection share this one instance.
            ModalTabCollectionProperty = DependencyProperty.Register("ModalTabCollection", typeof(ModalTabCollection),
            typeof(Ribbon), new FrameworkPropertyMetadata(new ModalTabCollection()));

            TabPanelItemProperty = DependencyProperty.Register("TabPanelItem", typeof(Control), typeof(Ribbon), new UIPropertyMetadata(null, new PropertyChangedCallback(OnTabPanelItemChanged)));

            // Registered read-only: only code holding HasVisibleContextTabGroupPropertyKey can set
            // the value, while the public property below exposes it for reading and binding.
            HasVisibleContextTabGroupPropertyKey = DependencyProperty.RegisterReadOnly("HasVisibleContextTabGroup", typeof(bool), typeof(Ribbon), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnHasVisibleContextTabGroupChanged)));
            HasVisibleContextTabGroupProperty = HasVisibleContextTabGroupPropertyKey.DependencyProperty;

            // AffectsMeasure and AffectsArrange make WPF run a new layout pass whenever the QAT
            // moves above or below the ribbon, and OnIsQATBelowChanged runs as well.
            IsQATBelowProperty = DependencyProperty.Register("IsQATBelow", typeof(bool), typeof(Ribbon), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnIsQATBelowChanged)));

            // Registered as an attached Brush property, so it can be set on any element;
            // OnActiveColorSchemeChanged runs for each change.
            ActiveColorSchemeProperty = DependencyProperty.RegisterAttached("ActiveColorScheme", typeof(Brush), typeof(Ribbon), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnActiveColorSchemeChanged)));
            SelectedTabItemProperty = DependencyProperty.Register("SelectedTabItem", typeof(RibbonTab), typeof(Ribbon), new FrameworkPropertyMetadata(null));
            MinimizeButtonVisibilityProperty = DependencyProperty.Register("MinimizeButtonVisibility", typeof(Visibility),
            typeof(Ribbon), new FrameworkPropertyMetadata(Visibility.Visible));

            // Registered without metadata, so both default to null and no callback runs when they
            // change.
            BackStageProperty = DependencyProperty.Register("BackStage", typeof(Backstage), typeof(Ribbon));
            BackStageButtonProperty = DependencyProperty.Register("BackStageButton", typeof(BackStageButton), typeof(Ribbon));

            EnableMoreCommandsProperty = DependencyProperty.Register("EnableMoreCommands", typeof(bool), typeof(Ribbon), new PropertyMetadata(true));

            ShowInMoreCommandsProperty = DependencyProperty.RegisterAttached("ShowInMoreCommands", typeof(bool), typeof(Ribbon), new UIPropertyMetadata(true));
            AllowCloneItemsProperty = DependencyProperty.RegisterAttached("AllowCloneItems", typeof(bool), typeof(Ribbon), new UIPropertyMetadata(true));

            ContextAdornerStyleProperty = DependencyProperty.Register("ContextAdornerStyle", typeof(Style), typeof(Ribbon), new UIPropertyMetadata(null));
            BackStageCornerImageVisibilityProperty = DependencyProperty.Register("BackStageCornerImageVisibility", typeof(Visibility),
                        typeof(Ribbon), new UIPropertyMetadata(Visibility.Visible, OnBackstageCornerImageVisibilityChanged));
            // Defaults to a solid blue brush; OnBackStageColorChanged runs on each change.
            BackStageColorProperty = DependencyProperty.Register("BackStageColor", typeof(Brush),
                        typeof(Ribbon), new UIPropertyMetadata(Brushes.Blue, OnBackStageColorChanged));
            BackStageHeaderProperty = DependencyProperty.Register("BackStageHeader", typeof(object),
                        typeof(Ribbon), new UIPropertyMetadata(wrapper.BackStageButtonHeader));
            ApplicationMenuHeaderProperty = DependencyProperty.Register("ApplicationMenuHeader", typeof(object),
                        typeof(Ribbon), new UIPropertyMetadata(wrapper.ApplicationMenuButtonHeader));
            ShowDefaultQATKeyTipProperty = DependencyProperty.Register("ShowDefaultQATKeyTip", typeof(bool), typeof(Ribbon),
                new UIPropertyMetadata(true));

            #endregion

            // Makes the theme look up the default style keyed by the Ribbon type instead of the
            // style of the Selector base class.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Ribbon), new FrameworkPropertyMetadata(typeof(Ribbon)));

            // Adds OnSelectedIndexChanged only for Ribbon and types derived from it, so changing
            // SelectedIndex on other Selector controls does not call it.
            Selector.SelectedIndexProperty.OverrideMetadata(typeof(Ribbon),
                               new FrameworkPropertyMetadata(new PropertyChangedCallback(OnSelectedIndexChanged)));


            // Both routed events bubble, carry an EventHandler signature and are separate from the
            // RibbonContextMenuOpening and RibbonContextMenuClosing CLR events declared further
            // down.
            RibbonContextMenuOpeningEvent = EventManager.RegisterRoutedEvent("RibbonContextMenuOpening", RoutingStrategy.Bubble,
            typeof(EventHandler), typeof(Ribbon));

            RibbonContextMenuClosingEvent = EventManager.RegisterRoutedEvent("RibbonContextMenuClosing", RoutingStrategy.Bubble,
                        typeof(EventHandler), typeof(Ribbon));

            // Registered on UIElement, not on Ribbon, so OnMouseDown sees the preview mouse-down
            // of every UIElement in the application, including elements outside any ribbon.
            EventManager.RegisterClassHandler(typeof(UIElement), UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(OnMouseDown));
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Ribbon"/> class.
        /// </summary>
        public Ribbon()
        {
            // Selects the first tab index before any items exist, so the first tab added is the
            // selected one.
            this.SelectedIndex = 0;
            m_keyTipsCurrentLevel = new Dictionary<string, KeyTip>();
            try
            {
                // Reading Application.Current.MainWindow from a thread other than the
                // application's UI thread throws InvalidOperationException, which the catch below
                // handles.
                if (!DesignerProperties.GetIsInDesignMode(this) && Application.Current != null && Application.Current.MainWindow != null)
                {
                    if (!BindingUtils.GetEnableBindingErrors(Application.Current.MainWindow))
                    {
                        // The trace switch is static, so lowering it to Critical hides
                        // non-critical data binding trace output for the whole application, not
                        // just for this ribbon.
                        PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Critical;
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // Repeats the same check on the application's own dispatcher. Invoke is
                // synchronous, so this constructor waits until the check has finished on that
                // thread.
                if (Application.Current != null && Application.Current.Dispatcher != null)
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(()
                        =>
                        {
                            if (Application.Current != null && !BindingUtils.GetEnableBindingErrors(Application.Current.MainWindow))
                            {
                                PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Critical;
                            }
                        }));
                }
            }

            // Assigning a new collection fires ContextTabGroupsChangedCallBack, which runs
            // AddContextTabGroups before the CollectionChanged handler below is attached.
            ContextTabGroups = new ContextTabGroupCollection();
            // Removing the handler before adding it keeps it attached exactly once, so a single
            // change never runs it twice.
            ContextTabGroups.CollectionChanged -= new NotifyCollectionChangedEventHandler(ContextTabGroups_CollectionChanged);
            ContextTabGroups.CollectionChanged += new NotifyCollectionChangedEventHandler(ContextTabGroups_CollectionChanged);

            // The six commands are commonly raised from elements inside the ribbon, and these
            // bindings let the ribbon handle them when they reach it; each binding's can-execute
            // handler decides whether the command is enabled.
            this.CommandBindings.Add(new CommandBinding(RibbonCommands.RemoveItemFromQAT, new ExecutedRoutedEventHandler(ProcessRemoveFromQATCommand), new CanExecuteRoutedEventHandler(CanProcessRemoveFromQATCommand)));
            this.CommandBindings.Add(new CommandBinding(RibbonCommands.AddItemToQAT, new ExecutedRoutedEventHandler(ProcessAddToQATCommand), new CanExecuteRoutedEventHandler(CanProcessAddToQATCommand)));
            this.CommandBindings.Add(new CommandBinding(RibbonCommands.QATMoreCommands, new ExecutedRoutedEventHandler(ProcessQATMoreCommandsCommand), new CanExecuteRoutedEventHandler(CanProcessQATMoreCommandsCommand)));
            this.CommandBindings.Add(new CommandBinding(RibbonCommands.MinimizeRibbon, new ExecutedRoutedEventHandler(ProcessMinimizeCommand), new CanExecuteRoutedEventHandler(CanProcessMinimizeCommand)));
            this.CommandBindings.Add(new CommandBinding(RibbonCommands.PlaceQATAbove, new ExecutedRoutedEventHandler(ProcessPlaceQATAboveCommand), new CanExecuteRoutedEventHandler(CanProcessPlaceQATAboveCommand)));
            this.CommandBindings.Add(new CommandBinding(RibbonCommands.PlaceQATBelow, new ExecutedRoutedEventHandler(ProcessPlaceQATBelowCommand), new CanExecuteRoutedEventHandler(CanProcessPlaceQATBelowCommand)));

            // The same remove-then-add pattern as above, so Loaded and SizeChanged each call their
            // handler once per event.
            this.Loaded -= new RoutedEventHandler(Ribbon_Loaded);
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(Ribbon_DataContextChanged);
            this.SizeChanged -= new SizeChangedEventHandler(Ribbon_SizeChanged);


            this.Loaded += new RoutedEventHandler(Ribbon_Loaded);
            this.SizeChanged += new SizeChangedEventHandler(Ribbon_SizeChanged);
            qatApplicationItemIndex = new ArrayList();

            DynamicTabCollection = new List<RibbonDynamicItem>();

            // The ribbon never takes keyboard focus itself; focus goes to its child controls.
            this.Focusable = false;
        }

        /// <summary>
        /// Keeps ContextTabGroups in the same order as a bound source collection by wrapping each
        /// new data item in a ContextTabGroup, so the two collections must always have matching
        /// indexes.
        /// </summary>
        private void Ribbon_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add, Remove and Reset change the groups; any other action, such as Replace or
            // Move, leaves them as they are.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // With 3 groups, count is 3. A source index of 3 is appended, and any other
                    // index is inserted at that position.
                    int count = ContextTabGroups.Count;
                    ContextTabGroup contextTab = new ContextTabGroup();
                    // Only the first entry of NewItems is turned into a group.
                    contextTab.DataContext = e.NewItems[0];
                    // The style is read once, when the group is created, so a later change to
                    // ContextGroupContainerStyle does not restyle groups that already exist.
                    contextTab.Style = ContextGroupContainerStyle;
                    if (count == e.NewStartingIndex)
                        ContextTabGroups.Add(contextTab);
                    else
                        ContextTabGroups.Insert(e.NewStartingIndex, contextTab);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Removes by position, not by data item. Example: removing the source item at
                    // index 1 removes the group at index 1.
                    ContextTabGroups.RemoveAt(e.OldStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Reset removes every group, even though the source collection may still
                    // contain items after a Reset.
                    ContextTabGroups.Clear();
                    break;
            }
        }


        /// <summary>
        /// Rearranges the context tab groups first, then passes the new data context on to the
        /// BackStage when it is present.
        /// </summary>
        private void Ribbon_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ArrangeContextTabGroups();

            if (BackStage != null)
            {
                // When the BackStage has no data context of its own, its DataContext is linked to
                // the ribbon's DataContext through BindingUtils.SetBinding.
                if (BackStage.DataContext == null && this.DataContext != null)
                {
                    BindingUtils.SetBinding(this.BackStage, this, FrameworkElement.DataContextProperty, FrameworkElement.DataContextProperty);
                }
                else
                {
                    // The comparison uses reference equality. If the BackStage still holds the
                    // same object as the ribbon window's DataContext, it is treated as not set by
                    // the user and takes the ribbon's new data context; any other BackStage data
                    // context is left unchanged.
                    if (m_ribbonWindow != null && BackStage != null && m_ribbonWindow.DataContext == BackStage.DataContext)
                    {
                        this.BackStage.DataContext = this.DataContext;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the ribbon's resources by calling Dispose.
        /// </summary>
        private void ClearUnloadedElements()
        {
            Dispose();
        }

        #endregion

        #region Events
        /// <summary>
        /// Occurs, when the ribbon state is changed.
        /// </summary>
        public event PropertyChangedCallback RibbonStateChanged;
        /// <summary>
        /// Occurs, when the tab panel item is changed.
        /// </summary>
        public event PropertyChangedCallback TabPanelItemChanged;
        /// <summary>
        /// Occurs, when the ribbon's selected index is changed.
        /// </summary>
        public event PropertyChangedCallback SelectedIndexChanged;
        /// <summary>
        /// Occurs, when the value of HasVisibleContextTabGroup is changed.
        /// </summary>
        public event PropertyChangedCallback HasVisibleContextTabGroupChanged;
        /// <summary>
        /// Occurs, when the value of IsQATBelow is changed. 
        /// </summary>
        public event PropertyChangedCallback IsQATBelowChanged;
        /// <summary>
        /// Occurs when back stage is opening.
        /// </summary>
        public event CancelEventHandler BackStageOpening;
        /// <summary>
        /// Occurs when back stage is closing.
        /// </summary>
        public event CancelEventHandler BackStageClosing;
        /// <summary>
        /// Occurs when back stage is opened.
        /// </summary>
        public event EventHandler BackStageOpened;
        /// <summary>
        /// Occurs when back stage is closed.
        /// </summary>
        public event EventHandler BackStageClosed;

        /// <summary>
        /// Occurs when QAT customization dialog is opening.
        /// </summary>
        public event CancelEventHandler QATCustomizeDialogOpening;
        /// <summary>
        /// Occurs when QAT customization dialog is closed.
        /// </summary>
        public event EventHandler QATCustomizeDialogClosed;
        /// <summary>
        /// Occurs before Drop Down for QAT Popup
        /// </summary>
        public event CancelEventHandler BeforeQatDropDownPopup;
        /// <summary>
        /// Occurs after Drop Down for QAT Popup
        /// </summary>
        public event EventHandler AfterQatDropDownPopup;
        /// <summary>
        /// Occurs before the Ribbon context menu is open.
        /// </summary>
        public event ContextMenuEventHandler RibbonContextMenuOpening;
        /// <summary>
        /// Raises the <see cref="RibbonContextMenuOpening"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Controls.ContextMenuEventArgs"/> instance containing the event data.</param>
        internal virtual void FireRibbonContextMenuOpening(ContextMenuEventArgs e)
        {
            // When QAT context menus are disabled, Handled is set and no subscribers are called;
            // otherwise the event is raised with the same arguments, and any subscriber may set
            // Handled itself.
            if (this.IsQATContextMenuEnabled)
            {
                if (RibbonContextMenuOpening != null)
                    RibbonContextMenuOpening(this, e);
            }
            else
                e.Handled = true;
        }
        /// <summary>
        /// Occurs before the Ribbon context menu is closed.
        /// </summary>
        public event ContextMenuEventHandler RibbonContextMenuClosing;
        /// <summary>
        /// Raises the <see cref="RibbonContextMenuClosing"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Controls.ContextMenuEventArgs"/> instance containing the event data.</param>
        internal virtual void FireRibbonContextMenuClosing(ContextMenuEventArgs e)
        {
            // Raised whether or not QAT context menus are enabled, unlike the opening event above.
            if (RibbonContextMenuClosing != null)
                RibbonContextMenuClosing(this, e);
        }
        /// <summary>
        /// Occurs, when the QAT items collection is changed.
        /// </summary>
        public event QATItemsCollectionChangedEventHandler QATItemsCollectionChanged;
        /// <summary>
        /// Occurs AutoPersist=True and load Dynamic Items
        /// </summary>
        public event PersistDynamicItemsDetectedEventHandler LoadDynamicItems;

        #endregion

        #region Events Handlers

        /// <summary>
        /// Forwards a change of the RibbonState property to the ribbon instance.
        /// </summary>
        /// <param name="d"><see cref="T:System.Windows.DependencyObject"/>.</param>
        /// <param name="e"><see cref="T:System.Windows.DependencyPropertyChangedEventArgs"/>.</param>
        private static void OnRibbonStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Ribbon)d).OnRibbonStateChanged(e);
        }
        /// <summary>
        /// Only setting AllowAdornerState to false has an effect: it collapses the minimize button.
        /// Setting it back to true does not make the button visible again.
        /// </summary>
        private static void OnAllowAdornerStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Ribbon ribbon = d as Ribbon;
            if (!ribbon.AllowAdornerState)
            {
                ribbon.MinimizeButtonVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Adorner is only accepted once the ribbon is loaded. Example: setting RibbonState to
        /// Adorner in XAML stores Hide, because IsLoaded is still false at that time, while setting
        /// it after Loaded stores Adorner. WPF coerces the value again only when RibbonState is set
        /// again or CoerceValue is called.
        /// </summary>
        private static object OnRibbonStateCoerce(DependencyObject dObj, object obj)
        {
            if ((RibbonState)obj == RibbonState.Adorner && !(dObj as FrameworkElement).IsLoaded)
                return RibbonState.Hide;
            return obj;
        }


        private static void OnTabPanelItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Ribbon)d).OnTabPanelItemChanged(e);
        }

        #endregion


        /// <summary>
        /// Rebuilds the groups by calling AddContextTabGroups each time a new collection is
        /// assigned to ContextTabGroups.
        /// </summary>
        private static void ContextTabGroupsChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Ribbon)d).AddContextTabGroups();
        }

        string m_keyTipComplexPath = string.Empty;
        DateTime m_startTime = DateTime.MinValue;
        internal Dictionary<FrameworkElement, Visibility> collapsedElements = new Dictionary<FrameworkElement, Visibility>();
        List<RibbonTab> _tempTabCollection = new List<RibbonTab>();
        List<RibbonTab> _modalTabCollection = new List<RibbonTab>();
        internal bool enableKeyTip = true;
        bool isQATVisible = true;

        bool m_ribbontabflag = true;
        string m_complexKeyTipString = String.Empty;
        /// <summary>
        /// File names used to store the saved ribbon state and the reset state.
        /// </summary>
        private string default_StoreFile = "RibbonState.dat";
        private string reset_StoreFile = "ResetState.dat";
        private ObservableCollection<RibbonElements> persistElements = new ObservableCollection<RibbonElements>();

        internal List<UIElement> QATInitialItems = new List<UIElement>();
        ArrayList list = new ArrayList();

        List<RibbonBarOrder> barList = new List<RibbonBarOrder>();

        /// <summary>
        /// Holds context tab groups in a ContextTabGroupCollection that is separate from
        /// ContextTabGroups.
        /// </summary>
        internal ContextTabGroupCollection closedContextgroups = new ContextTabGroupCollection();
    }
}
