/*
 * Sets up the ribbon once it loads and passes backstage appearance settings on to the window that
 * hosts it. On Loaded it finds the hosting RibbonWindow and copies the backstage colour and corner
 * image setting to it. It binds title bar widths, visibility and context-group state, collapses
 * itself when the window is narrow, picks the selected tab and shows the backstage if that was
 * asked for. When the backstage colour changes, lighter Office2013 brushes are derived from it and
 * written into the window's resources. Static accessors expose the attached key tip, QAT-item and
 * colour-scheme properties. Dispose unhooks the window handlers first and then nulls the
 * references the ribbon, title bar, QAT, backstage and tabs hold to each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Threading;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls.Primitives;
using System.Windows.Automation.Peers;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// A Ribbon control is used to organize your features under the tab those tabs will be placed in the Top Area of the Window
    /// </summary>
    public partial class Ribbon : Selector, IDisposable
    {
        #region NotifyDirtyCache
        /// <summary>
        /// Handles Loaded. The window lookup must come before every binding below, because each
        /// binding targets the window or its title bar, and the tab selection must come after the
        /// visibility decisions so RibbonState and the generated containers are current.
        /// </summary>
        private void Ribbon_Loaded(object sender, RoutedEventArgs e)
        {
            // Context tab groups are arranged here only when tabs are declared directly; with an
            // ItemsSource this step is skipped.
            if (ItemsSource == null)
            {
                ArrangeContextTabGroups();
            }
            Items.MoveCurrentToFirst();
            // Visual-tree search. The result is null when the ribbon sits in a plain Window, and
            // then every window-related step below is skipped.
            m_ribbonWindow = VisualUtils.FindAncestor(this, typeof(RibbonWindow)) as RibbonWindow;
            if (m_ribbonWindow != null)
            {
                m_ribbonWindow.BackStageColor = this.BackStageColor;
                m_ribbonWindow.BackStageCornerImageVisibility = this.BackStageCornerImageVisibility;

                // The two-way BackStage binding is made only when the window's backstage belongs
                // to this ribbon, so a second ribbon in the same window does not take it over.
                if (m_ribbonWindow.BackStage != null && m_ribbonWindow.BackStage.parentRibbon == this)
                    BindingUtils.SetBinding(m_ribbonWindow, this, RibbonWindow.BackStageProperty, BackStageProperty, BindingMode.TwoWay);
                if (m_ribbonWindow.TitleBar != null)
                {
                    // Binding from the ribbon to the title bar, one way to source: the ribbon's
                    // Visibility is pushed into TitleBar.RibbonIsVisible through the converter's
                    // ConvertBack, so Visible becomes true and Collapsed becomes false.
                    BindingUtils.SetBinding(this, m_ribbonWindow.TitleBar, Grid.VisibilityProperty, TitleBar.RibbonIsVisibleProperty, BindingMode.OneWayToSource, new BooleanToVisibilityConverter());
                    // The title bar's HasVisibleContextTabGroup follows the ribbon's value of the
                    // same property.
                    BindingUtils.SetBinding(m_ribbonWindow.TitleBar, this, TitleBar.HasVisibleContextTabGroupProperty, HasVisibleContextTabGroupProperty);
                }
            }
            // A window 300 wide or less hides the ribbon, so a window 250 wide collapses it. An
            // unset Width is NaN, and NaN <= 300 is false, so such a window takes the visible
            // branch.
            if (m_ribbonWindow != null && m_ribbonWindow.Width <= 300)
            {
                Visibility = Visibility.Collapsed;
                if (ApplicationMenu != null)
                {
                    ApplicationMenu.Visibility = Visibility.Collapsed;
                    // A zero column width leaves no title bar space for the hidden application
                    // menu; the QAT column is handled the same way below.
                    m_ribbonWindow.TitleBar.AppMenuColumnWidth = 0;
                }
                if (QuickAccessToolBar != null)
                {
                    QuickAccessToolBar.Visibility = Visibility.Collapsed;
                    m_ribbonWindow.TitleBar.QATColumnWidth = 0;
                }

            }
            else if (m_ribbonWindow != null)
            {
                Visibility = Visibility.Visible;
                if (ApplicationMenu != null)
                {
                    ApplicationMenu.Visibility = Visibility.Visible;
                    // The title bar column follows the menu's rendered ActualWidth instead of
                    // holding a fixed value.
                    BindingUtils.SetBinding(m_ribbonWindow.TitleBar, ApplicationMenu, TitleBar.AppMenuColumnWidthProperty, ActualWidthProperty);
                }
                if (QuickAccessToolBar != null)
                {
                    QuickAccessToolBar.Visibility = Visibility.Visible;
                    // The QAT column width is bound only when the QAT sits in the title bar; when
                    // it is below the ribbon, the column is left alone.
                    if (!IsQATBelow)
                    {
                        BindingUtils.SetBinding(m_ribbonWindow.TitleBar, QuickAccessToolBar, TitleBar.QATColumnWidthProperty, ActualWidthProperty);
                    }

                }
            }
            isItemLoaded = true;
            bool ifTabSelected = false; //This bool added to avoid Code duplication for set isChecked true for First Tab
            // The first generated tab that is already checked becomes the selection, and every tab
            // before it is unchecked. For example, with tab 2 checked, tabs 0 and 1 are unchecked,
            // SelectedIndex becomes 2, and later tabs are not visited. ContainerFromIndex returns
            // null for items without a generated container, and those are skipped.
            for (int i = 0; i < this.Items.Count; i++)
            {
                RibbonTab tabItem = this.ItemContainerGenerator.ContainerFromIndex(i) as RibbonTab;
                if (tabItem != null)
                {
                    if (tabItem.IsChecked)
                    {
                        ifTabSelected = true;
                        SelectedIndex = i;
                        break;
                    }
                    tabItem.IsChecked = false;
                }
            }
            // When no tab is checked, the first tab is checked and selected unless the ribbon is
            // in the Hide state or has no container at index 0; then SelectedIndex is -1 and no
            // tab is selected.
            if (!ifTabSelected)
            {
                RibbonTab tabItem = this.ItemContainerGenerator.ContainerFromIndex(0) as RibbonTab;
                if (tabItem != null && RibbonState != RibbonState.Hide)
                {
                    tabItem.IsChecked = true;
                    SelectedIndex = 0;
                }
                else SelectedIndex = -1;
            }
            isloaded = true;
            var layoutpanel = VisualUtils.FindDescendant(this, typeof(RibbonLayoutPanel))
                as RibbonLayoutPanel;
            // The layout panel is checked for collapse only when the attached
            // IsAutoSizeFormEnabled property is true on this ribbon.
            if (layoutpanel != null && GetIsAutoSizeFormEnabled(this))
            {
                layoutpanel.CheckForCollapse();
            }
            if (BackStage != null)
            {
                // If the backstage has no DataContext, it is bound to the ribbon's. If it still
                // holds the window's DataContext, the ribbon's current DataContext is copied into
                // it once, without a binding, so later changes to the ribbon's DataContext do not
                // reach it.
                if (BackStage.DataContext == null && DataContext != null)
                {
                    BindingUtils.SetBinding(BackStage, this, DataContextProperty, DataContextProperty);
                }
                else if (m_ribbonWindow != null)
                {
                    if (BackStage != null && m_ribbonWindow.DataContext == BackStage.DataContext)
                        BackStage.DataContext = DataContext;
                }
            }
            // A backstage show flagged before loading is carried out here, now that the window and
            // bindings exist.
            if (showBackStage)
                ShowBackStage();
            AttachIndexHeaders();
            AttachQATIndexes();
            // The height is captured once at load; when Height was never set explicitly, the value
            // is NaN.
            this.RibbonHeight = this.Height;
        }

        /// <summary>
        /// A maximized root window resets the layout panel to its default layout. Any resize while
        /// key tips are shown hides them, whatever the window state.
        /// </summary>
        private void Ribbon_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.RootWindow != null && this.RootWindow.WindowState == WindowState.Maximized)
            {
                RibbonLayoutPanel layoutpanel = VisualUtils.FindDescendant(this, typeof(RibbonLayoutPanel))
                    as RibbonLayoutPanel;

                if (layoutpanel != null)
                {
                    layoutpanel.ResetToDefault();
                }
            }

            if (m_isAdornersShown)
                HideKeyTips();
        }
        #endregion

        /// <summary>
        /// Raises the <see cref="QATCustomizeDialogOpening"/> event.
        /// </summary>
        /// <param name="e">Arguments that are used for the event.</param>
        protected virtual void FireQATCustomizeDialogOpening(CancelEventArgs e)
        {
            // The same CancelEventArgs instance goes to every handler, so a caller can read
            // e.Cancel after this returns.
            if (QATCustomizeDialogOpening != null)
                QATCustomizeDialogOpening(this, e);
        }

        /// <summary>
        /// Raises the <see cref="QATCustomizeDialogClosed"/> event.
        /// </summary>
        protected virtual void FireQATCustomizeDialogClosed()
        {
            if (QATCustomizeDialogClosed != null)
                QATCustomizeDialogClosed(this, new EventArgs());
        }

        /// <summary>
        /// Raises the <see cref="BeforeQatDropDownPopup"/> event.
        /// </summary>
        /// <param name="e">Arguments that are used for the event.</param>
        protected virtual void FireBeforeQatDropDownPopup(CancelEventArgs e)
        {
            if (BeforeQatDropDownPopup != null)
                BeforeQatDropDownPopup(this, e);
        }

        /// <summary>
        /// Raises the <see cref="AfterQatDropDownPopup"/> event.
        /// </summary>
        protected virtual void FireAfterQatDropDownPopup()
        {
            if (AfterQatDropDownPopup != null)
                AfterQatDropDownPopup(this, new EventArgs());
        }

        /// <summary>
        /// The QAT popup button's events are forwarded through the virtual Fire methods, so a
        /// derived ribbon can override the raising.
        /// </summary>
        private void PopupButton_BeforeDropDownPopup(object sender, CancelEventArgs e)
        {
            FireBeforeQatDropDownPopup(e);
        }

        private void PopupButton_AfterDropDownPopup(object sender, EventArgs e)
        {
            FireAfterQatDropDownPopup();
        }




        #region Backstage Properties

        /// <summary>
        /// Set the backstage corner image visibility
        /// </summary>
        public Visibility BackStageCornerImageVisibility
        {
            get
            {
                return (Visibility)GetValue(BackStageCornerImageVisibilityProperty);
            }
            set
            {
                SetValue(BackStageCornerImageVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Only a visual RibbonWindow ancestor is updated. If the ribbon is not yet in such a tree,
        /// nothing happens here, and Ribbon_Loaded copies the value later.
        /// </summary>
        private static void OnBackstageCornerImageVisibilityChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            Ribbon ribbon = sender as Ribbon;
            if (ribbon != null)
            {
                var w = VisualUtils.FindAncestor(ribbon, typeof(RibbonWindow)) as RibbonWindow;
                if (w != null)
                    w.BackStageCornerImageVisibility = ribbon.BackStageCornerImageVisibility;
            }
        }

        /// <summary>
        /// Set the backstage back ground color
        /// </summary>
        public Brush BackStageColor
        {
            get
            {
                return (Brush)GetValue(BackStageColorProperty);
            }
            set
            {
                SetValue(BackStageColorProperty, value);
            }
        }

        /// <summary>
        /// The window is searched in this order: visual RibbonWindow, logical RibbonWindow, then
        /// any visual Window. Only a RibbonWindow gets BackStageColor itself, but any window found
        /// can receive the derived brushes.
        /// </summary>
        private static void OnBackStageColorChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            Ribbon ribbon = sender as Ribbon;
            if (ribbon != null)
            {
                Window w = VisualUtils.FindAncestor(ribbon, typeof(RibbonWindow)) as RibbonWindow;
                if (w == null)
                    w = VisualUtils.FindLogicalAncestor(ribbon, typeof(RibbonWindow)) as RibbonWindow;
                if (w == null)
                {
                    w = VisualUtils.FindAncestor(ribbon, typeof(Window)) as Window;
                }
                if (w != null)
                {
                    if (w is RibbonWindow)
                    {
                        (w as RibbonWindow).BackStageColor = ribbon.BackStageColor;
                    }

                    // The derived brushes are written into the window's resources only for the
                    // Office2013 visual style and a solid colour brush; other styles and brushes
                    // ignore the backstage colour here.
                    if (SkinStorage.GetVisualStyle(ribbon) == "Office2013" && ribbon.BackStageColor is SolidColorBrush)
                    {
                        // TryFindResource also searches parent and application resources. Add is
                        // used only when none of the three keys resolves anywhere; otherwise the
                        // indexer writes local entries that shadow any inherited ones. Add throws
                        // on a duplicate key, whereas the indexer overwrites.
                        if (w.TryFindResource("Office2013RibbonItemHoverBrush") == null
                            && w.TryFindResource("Office2013RibbonItemPressedBrush") == null
                            && w.TryFindResource("Office2013RibbonItemSelectedBrush") == null)
                        {
                            w.Resources.Add("Office2013RibbonItemHoverBrush", GetHoverColor(ribbon.BackStageColor));
                            w.Resources.Add("Office2013RibbonItemPressedBrush", GetPressedColor(ribbon.BackStageColor));
                            w.Resources.Add("Office2013RibbonItemSelectedBrush", GetSelectedColor(ribbon.BackStageColor));
                            w.Resources.Add("BackStageItemSelectedBrush", GetBackStageSelectedColor(ribbon.BackStageColor));

                        }
                        else
                        {
                            w.Resources["Office2013RibbonItemHoverBrush"] = GetHoverColor(ribbon.BackStageColor);
                            w.Resources["Office2013RibbonItemPressedBrush"] = GetPressedColor(ribbon.BackStageColor);
                            w.Resources["Office2013RibbonItemSelectedBrush"] = GetSelectedColor(ribbon.BackStageColor);
                            w.Resources["BackStageItemSelectedBrush"] = GetBackStageSelectedColor(ribbon.BackStageColor);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves each channel 75% of the way toward 255. Red 64 gives 64 + 191 × 0.75 = 207.25,
        /// which the byte cast truncates to 207. The caller has already checked for a
        /// SolidColorBrush, and FromRgb makes the result fully opaque, dropping the source alpha.
        /// </summary>
        private static Brush GetHoverColor(Brush brush)
        {
            Color color;
            double colorpercent = .75;
            color = ((SolidColorBrush)brush).Color;
            var r = (byte)(color.R + ((255 - color.R) * colorpercent));
            var g = (byte)(color.G + ((255 - color.G) * colorpercent));
            var b = (byte)(color.B + ((255 - color.B) * colorpercent));

            return new SolidColorBrush(Color.FromRgb(r, g, b));
        }

        /// <summary>
        /// Adds 20 to each channel and caps it at 255, so 100 becomes 120 and 250 becomes 255.
        /// Alpha is not carried over.
        /// </summary>
        private static Brush GetBackStageSelectedColor(Brush brush)
        {
            Color color;
            color = ((SolidColorBrush)brush).Color;
            var r = (byte)Math.Min(255, color.R + (20));
            var g = (byte)Math.Min(255, color.G + (20));
            var b = (byte)Math.Min(255, color.B + (20));

            return new SolidColorBrush(Color.FromRgb(r, g, b));
        }

        /// <summary>
        /// Same blend toward white at 60%: red 64 gives 64 + 114.6 = 178.6, which truncates to 178.
        /// The pressed brush is therefore darker than the hover brush.
        /// </summary>
        private static Brush GetPressedColor(Brush brush)
        {
            Color color;
            double colorpercent = .6;
            color = ((SolidColorBrush)brush).Color;
            var r = (byte)(color.R + ((255 - color.R) * colorpercent));
            var g = (byte)(color.G + ((255 - color.G) * colorpercent));
            var b = (byte)(color.B + ((255 - color.B) * colorpercent));

            return new SolidColorBrush(Color.FromRgb(r, g, b));
        }

        /// <summary>
        /// Blends halfway to white: 0 gives 127.5, which truncates to 127, while 255 stays 255.
        /// This is the darkest of the three derived brushes.
        /// </summary>
        private static Brush GetSelectedColor(Brush brush)
        {
            Color color;
            double colorpercent = .5;
            color = ((SolidColorBrush)brush).Color;
            var r = (byte)(color.R + ((255 - color.R) * colorpercent));
            var g = (byte)(color.G + ((255 - color.G) * colorpercent));
            var b = (byte)(color.B + ((255 - color.B) * colorpercent));

            return new SolidColorBrush(Color.FromRgb(r, g, b));
        }

        /// <summary>
        /// Set the backstage header (label or some other control)
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(StringConverter))]
        public object BackStageHeader
        {
            get
            {
                return GetValue(BackStageHeaderProperty);
            }
            set
            {
                SetValue(BackStageHeaderProperty, value);
            }
        }

        /// <summary>
        /// Set the application menu header (label or some other control)
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(StringConverter))]
        public object ApplicationMenuHeader
        {
            get
            {
                return GetValue(ApplicationMenuHeaderProperty);
            }
            set
            {
                SetValue(ApplicationMenuHeaderProperty, value);
            }
        }


        /// <summary>
        /// Show the default KeyTips for Qat when do not have a keytips.
        /// </summary>
        /// <remarks>
        /// Issue-ID-#340877(Need a option to show default keytips for QAT items)
        /// </remarks>
        public bool ShowDefaultQATKeyTip
        {
            get { return (bool)this.GetValue(ShowDefaultQATKeyTipProperty); }
            set { this.SetValue(ShowDefaultQATKeyTipProperty, value); }
        }

        #endregion

        #region Methods

        #region KeyTip Related
        /// <summary>
        /// Get the KeyTip for the specified Dependency object
        /// </summary>
        /// <param name="obj">DependencyObject for which the KeyTip should be gotten</param>
        /// <returns></returns>
        public static string GetKeyTip(DependencyObject obj)
        {
            // A null object yields an empty string rather than an exception, and SetKeyTip below
            // ignores a null object.
            if (obj != null)
                return (string)obj.GetValue(KeyTipProperty);
            return string.Empty;
        }

        /// <summary>
        /// Set the KeyTips for the specified dependency object
        /// </summary>
        /// <param name="obj">DependencyObject for which the  KeyTip should be set</param>
        /// <param name="value">The key tip for the specified Dependency Object.</param>
        public static void SetKeyTip(DependencyObject obj, string value)
        {
            if (obj != null)
                obj.SetValue(KeyTipProperty, value);
        }

        /// <summary>
        /// Unlike GetKeyTip there is no null check here, so a null object throws a
        /// NullReferenceException; the same holds for the setter and for the QAT and colour-scheme
        /// accessors below.
        /// </summary>
        public static string GetSplitMenuKeyTip(DependencyObject obj)
        {
            return (string)obj.GetValue(SplitMenuKeyTipProperty);
        }

        public static void SetSplitMenuKeyTip(DependencyObject obj, string value)
        {
            obj.SetValue(SplitMenuKeyTipProperty, value);
        }

        #endregion

        #region QAT Related
        /// <summary>
        /// Attached-property accessors that read and write IsQATItem on any element.
        /// </summary>
        public static bool GetIsQATItem(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsQATItemProperty);
        }

        public static void SetIsQATItem(DependencyObject obj, bool value)
        {
            obj.SetValue(IsQATItemProperty, value);
        }
        #endregion
        #region ActiveScheme DP

        /// <summary>
        /// The BrushConverter attribute on the getter lets string values in markup convert to a
        /// brush for this object-typed attached property.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(BrushConverter))]
        public static object GetActiveColorScheme(DependencyObject obj)
        {
            return (obj.GetValue(ActiveColorSchemeProperty));
        }

        public static void SetActiveColorScheme(DependencyObject obj, object value)
        {
            obj.SetValue(ActiveColorSchemeProperty, value);
        }

        #endregion

        /// <summary>
        /// Gets or sets the height of the ribbon.
        /// </summary>
        /// <value>
        /// The height of the ribbon.
        /// </value>
        /// <remarks>
        /// This is a fix for #349191 -The Ribbon tab is not loaded initially correctly when Ribbon height is dynamically set using resize grid in the main
        /// Window and when window is minimized and maximized.
        /// </remarks>
        public double RibbonHeight
        {
            // Backed by a plain field rather than a dependency property; Ribbon_Loaded sets it
            // from Height through the internal setter.
            get { return ribbonHeight; }
            internal set { ribbonHeight = value; }
        }

        #endregion

        /// <summary>
        /// Handlers are removed before the window fields are nulled, because each removal needs
        /// those references. A delegate built anew from the same method and target compares equal,
        /// so the -= removes the one attached earlier.
        /// </summary>
        public void Dispose()
        {
            QATInitialItems = null;
            _tempTabCollection = null;

            //#361019
            if (this.RootWindow != null)
            {
                RootWindow.Closing -= new CancelEventHandler(RootWindow_Closing);
                RootWindow.Loaded -= new RoutedEventHandler(RootWindow_Loaded);
                RootWindow.SizeChanged -= new SizeChangedEventHandler(RootWindow_SizeChanged);
                RootWindow.LocationChanged -= new EventHandler(m_ribbonWindow_LocationChanged);
            }
            if (m_ribbonWindow != null)
            {
                m_ribbonWindow.IsMinimalSizeReachedChanged -= new PropertyChangedCallback(RibbonWindow_IsMinimalSizeRichedChanged);
                m_ribbonWindow.PreviewMouseDown -= new MouseButtonEventHandler(m_ribbonWindow_MouseDown);
                m_ribbonWindow.PreviewTouchDown -= new EventHandler<TouchEventArgs>(m_ribbonWindow_PreviewTouchDown);
                m_ribbonWindow.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(m_ribbonWindow_LostKeyboardFocus);
                if (m_ribbonWindow.TitleBar != null)
                    m_ribbonWindow.TitleBar.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(TitleBar_PreviewMouseLeftButtonDown);
                m_ribbonWindow.KeyDown -= new KeyEventHandler(m_ribbonWindow_KeyDown);
                m_ribbonWindow.SizeChanged -= new SizeChangedEventHandler(m_ribbonWindow_SizeChanged);
                m_ribbonWindow.KeyUp -= new KeyEventHandler(m_ribbonWindow_KeyUp);
            }
            // Added to fix the memor leak issue for application after closing it
            if (m_ribbonWindow != null && this.m_ribbonWindow.TitleBar != null)
            {
                // Clearing the title bar's button fields drops references the window would
                // otherwise keep after the ribbon is gone.
                m_ribbonWindow.TitleBar.maxButton = null;
                m_ribbonWindow.TitleBar.closeButton = null;
                m_ribbonWindow.TitleBar.normalButton = null;
                m_ribbonWindow.TitleBar.minButton = null;
            }
            m_ribbonWindow = null;
            RootWindow = null;
            if (this.ribbon_contextmenu != null && this.ribbon_contextmenu.ItemsSource != null)
            {
                IList itemCollection = this.ribbon_contextmenu.ItemsSource as IList;
                if (itemCollection != null)
                    itemCollection.Clear();
            }

            this.ribbon_contextmenu = null;
            // Tab buttons are unlinked only when tabs are declared directly; each item is cast to
            // RibbonTab by the foreach.
            if (this.ItemsSource == null)
            {
                foreach (RibbonTab item in Items)
                {
                    if (item != null && item.m_tabButton != null)
                    {
                        if (item.m_tabButton.m_ribbonParent != null)
                            item.m_tabButton.m_ribbonParent = null;
                        item.m_tabButton = null;
                    }
                }
            }

            // ItemsSource is cleared before Items.Clear further down, because WPF throws on
            // Items.Clear while an ItemsSource is in use.
            ItemsSource = null;

            RibbonCommandManager.QATMenuItem = null;
            RibbonCommandManager.qATMenuItem = null;
            if (ContextTabGroups != null)
                this.ContextTabGroups.CollectionChanged -= new NotifyCollectionChangedEventHandler(ContextTabGroups_CollectionChanged);

            // The shared synchronized item dictionary is emptied, but the dictionary itself is
            // kept.
            Dictionary<string, FrameworkElement> dic = RibbonCommandManager.SynchronizedItemCollection;
            if (dic != null)
            {
                dic.Clear();
            }
            this.SelectedIndexChanged -= SelectedIndexChanged;

            if (this.QuickAccessToolBar != null)
            {
                // ItemsSource is set to null before Items.Clear for the same WPF reason; the QAT's
                // internal parts are then nulled before the QAT reference is dropped.
                this.QuickAccessToolBar.ItemsSource = null;
                this.QuickAccessToolBar.Items.Clear();
                this.QuickAccessToolBar.m_popup_OverflowButton = null;
                this.QuickAccessToolBar.m_qatMenuItemsOverFlowControl = null;
                this.QuickAccessToolBar.PopupButton = null;
                this.QuickAccessToolBar.m_popupButtonOverflowed = null;
                this.QuickAccessToolBar.Ribbon = null;
                this.QuickAccessToolBar.m_popupButton = null;
                this.QuickAccessToolBar.m_defaultItems = null;
                this.QuickAccessToolBar.m_internalCommandManager = null;
                this.QuickAccessToolBar.m_mainItemsControl = null;
                if (this.QuickAccessToolBar.m_qatMenuItemsControl != null)
                {
                    // The QAT menu items control gets the same treatment: its ItemsSource is
                    // cleared before its Items, and then the field is nulled.
                    this.QuickAccessToolBar.m_qatMenuItemsControl.ItemsSource = null;
                    this.QuickAccessToolBar.m_qatMenuItemsControl.Items.Clear();
                }
                this.QuickAccessToolBar.m_qatMenuItemsControl = null;
                this.QuickAccessToolBar.m_popup_OverflowButton = null;
                this.QuickAccessToolBar = null;
            }

            // Breaking the backstage's link back to this ribbon removes one of the references
            // between the two.
            if (this.BackStage != null && this.BackStage.parentRibbon != null)
                this.BackStage.parentRibbon = null;

            // Any exception here is swallowed, so Dispose returns normally; an exception from
            // Items.Clear also skips the two handler removals after it.
            try
            {
                this.Items.Clear();
                this.Loaded -= new RoutedEventHandler(Ribbon_Loaded);
                this.SizeChanged -= new SizeChangedEventHandler(Ribbon_SizeChanged);
            }
            catch (Exception)
            {

            }
        }
    }

    /// <summary>
    /// Represents the RibbonAdorner
    /// </summary>
    public class RibbonAdornerInternalControl : TemplatedAdornerInternalControl
    {
        /// <summary>
        /// Passes the adorner straight to the templated base control and adds no behaviour of its
        /// own.
        /// </summary>
        public RibbonAdornerInternalControl(TemplatedAdornerBase adorner)
            : base(adorner)
        {
        }
    }
}
