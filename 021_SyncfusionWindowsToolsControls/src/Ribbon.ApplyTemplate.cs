/*
 * Connects the ribbon to its hosting window each time its template is applied. It also collapses a
 * ribbon that is open in Adorner state whenever the user works elsewhere in the window.
 * OnInitialized queues a state coercion and hooks the quick access toolbar. OnApplyTemplate finds
 * the root RibbonWindow and the nearest Window, removes handlers left from an earlier pass and
 * subscribes again. It binds title bar column widths to the application menu and toolbar, prepares
 * the adorner popup and its key-tip navigation, and picks a window style through an optional skin
 * helper found by reflection. Window move, resize, title bar click, deactivation, focus loss and
 * clicks on hosted WinForms controls all set RibbonState from Adorner to Hide. The window's Loaded
 * and Closing events restore and save persisted state when any AutoPersist flag is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Threading;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools;
using Syncfusion.Windows.Tools.Controls;
using System.Windows.Markup;
using System.Security.Permissions;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Specifies the structure of the Ribbon, and consists of control bars of the top level interface that let users access commands.
    /// </summary>
    /// <remarks>
    /// Ribbon is a bar interface that consists of RibbonTabs, which are control bars of the top level interface, 
    /// letting users access commands. Ribbon items can be grouped like a MenuBar or Toolbar. 
    /// Each group consists of a number of controls that are categorized by type, and bundled into RibbonTabs. 
    /// The RibbonTab that is exposed depends on the functionality required. Activating a group expands into icon buttons with labels and is optimized with the scaling property.
    /// </remarks>
    /// <example>
    /// The following code example illustrates how to construct and define RibbonTabs along with their groups and items. 
    /// <code>
    /// //Adds the ribbon tabs 
    /// RibbonTab rbTabHome = new RibbonTab();
    /// rbTabHome.Header = "Home";
    ///
    /// //Ribbon Bar for paste & undo
    /// RibbonBar rbBarExhibitor = new RibbonBar();
    /// rbBarExhibitor.Header = "Exhibitor";
    /// RibbonButton ribBtnPaste = new RibbonButton();
    /// ribBtnPaste.Label = "Paste Exhibitor Profile";
    /// ribBtnPaste.Style = Application.Current.FindResource("RibbonLargeButtonStyle") as Style;
    /// ribBtnPaste.SizeForm = SizeForm.Large;
    /// ribBtnPaste.SmallImage = new BitmapImage(new Uri("/Ribbon;component/Images/img2.jpg", UriKind.RelativeOrAbsolute));
    /// ribBtnPaste.LargeImage = new BitmapImage(new Uri("/Ribbon;component/Images/img1.jpg", UriKind.RelativeOrAbsolute));
    /// ribBtnPaste.Size = "Large";
    /// 
    /// RibbonButton ribBtnUndo = new RibbonButton();
    /// ribBtnUndo.Label = "Undo Changes";
    /// ribBtnUndo.Style = Application.Current.FindResource("RibbonLargeButtonStyle") as Style;
    /// ribBtnUndo.LargeImage = new BitmapImage(new Uri("/Ribbon;component/Images/UndoChanges.jpg", UriKind.RelativeOrAbsolute));
    /// ribBtnUndo.SmallImage = new BitmapImage(new Uri("/Ribbon;component/Images/img5.jpg", UriKind.RelativeOrAbsolute));
    /// ribBtnUndo.SizeForm = SizeForm.Large;
    /// ribBtnUndo.Size = "Large";
    ///  
    /// // Adds Ribbon Bar to Ribbon Bar Collection
    /// rbBarExhibitor.Items.Add(ribBtnPaste);
    /// rbBarExhibitor.Items.Add(ribBtnUndo);
    /// 
    /// // Adds Ribbon Bar to Ribbon Tab
    /// rbTabHome.Items.Add(rbBarExhibitor);
    /// ribbon.Items.Add(rbTabHome);
    /// </code>
    /// </example>
    public partial class Ribbon : Selector, IDisposable
    {
        /// <summary>
        /// Queues CoerceRibbonState instead of calling it, subscribes to RibbonStateChanged, and
        /// gives the quick access toolbar a back reference to this ribbon before its visual
        /// initialization completes.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Loaded priority defers the coercion until the dispatcher reaches the loaded stage,
            // after template parts and tab containers exist, rather than running it inside
            // initialization.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new ThreadStart(CoerceRibbonState));
            RibbonStateChanged += new PropertyChangedCallback(Ribbon_RibbonStateChanged);
            if (this.QuickAccessToolBar != null)
            {
                QuickAccessToolBar.Ribbon = this;
                // Removing before adding keeps a single subscription if initialization repeats;
                // removing a delegate that was never added does nothing.
                QuickAccessToolBar.VisualInitializeCompleete -= new EventHandler(QuickAccessToolBar_VisualInitializeCompleete);
                QuickAccessToolBar.VisualInitializeCompleete += new EventHandler(QuickAccessToolBar_VisualInitializeCompleete);
            }
        }

        /// <summary>
        /// The template can be applied more than once, so every window subscription is first taken
        /// off the window from the previous pass, the windows are looked up again, and handlers are
        /// then added back exactly once.
        /// </summary>
        public override void OnApplyTemplate() 
        {
            // RootWindow still holds the window found by the previous pass here, which may not be
            // the one found below if the ribbon has been moved.
            if (RootWindow != null)
            {
                RootWindow.Closing -= new System.ComponentModel.CancelEventHandler(RootWindow_Closing);
                RootWindow.Loaded -= new RoutedEventHandler(RootWindow_Loaded);
                RootWindow.SizeChanged -= new SizeChangedEventHandler(RootWindow_SizeChanged);
            }

            // The message filter is added again only when the ribbon is hosted in a RibbonWindow,
            // so a ribbon inside a plain Window never filters thread messages.
            ComponentDispatcher.ThreadFilterMessage -= new ThreadMessageEventHandler(ComponentDispatcher_ThreadFilterMessage);

            // m_ribbonWindow is set only when the root visual is a RibbonWindow; when it is null,
            // later steps take the plain-window path, such as showing PART_TitleBorder.
            m_ribbonWindow = VisualUtils.FindRootVisual(this) as RibbonWindow;
            if (m_ribbonWindow != null)
            {
                // BackStage takes the ribbon's DataContext when it has none, or when it still
                // equals the window's DataContext; a DataContext that differs from the window's is
                // left in place.
                if (DataContext != null)
                {
                    if (BackStage != null && BackStage.DataContext == null)
                        BackStage.DataContext = DataContext;
                    else if (m_ribbonWindow != null && BackStage != null && m_ribbonWindow.DataContext == BackStage.DataContext)
                        BackStage.DataContext = DataContext;
                }
                // Assigned even when BackStage is null, so the window never keeps a BackStage from
                // an earlier template.
                m_ribbonWindow.BackStage = BackStage;
            }

            // RootWindow can be any Window, including the RibbonWindow itself; its Closing,
            // Loaded, SizeChanged and LocationChanged events drive persistence and adorner
            // collapse.
            RootWindow = VisualUtils.FindAncestor(this, typeof(Window)) as Window;

            if (RootWindow != null)
            {
                RootWindow.Closing -= new System.ComponentModel.CancelEventHandler(RootWindow_Closing);
                RootWindow.Loaded -= new RoutedEventHandler(RootWindow_Loaded);
                RootWindow.SizeChanged -= new SizeChangedEventHandler(RootWindow_SizeChanged);
                RootWindow.LocationChanged -= new EventHandler(m_ribbonWindow_LocationChanged);
            }

            // Subscribes right after the removals above, so each handler is attached once however
            // many times the template is applied.
            if (RootWindow != null)
            {
                RootWindow.Closing += new System.ComponentModel.CancelEventHandler(RootWindow_Closing);
                RootWindow.Loaded += new RoutedEventHandler(RootWindow_Loaded);
                RootWindow.SizeChanged += new SizeChangedEventHandler(RootWindow_SizeChanged);
                RootWindow.LocationChanged += new EventHandler(m_ribbonWindow_LocationChanged);
            }

            // Only removals happen here; the same input handlers are added again further down,
            // after the title bar bindings are set.
            if (m_ribbonWindow != null)
            {
                m_ribbonWindow.PreviewMouseDown -= new MouseButtonEventHandler(m_ribbonWindow_MouseDown);
                m_ribbonWindow.PreviewTouchDown -= new EventHandler<TouchEventArgs>(m_ribbonWindow_PreviewTouchDown);
                m_ribbonWindow.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(m_ribbonWindow_LostKeyboardFocus);
                if (m_ribbonWindow.TitleBar != null)
                    m_ribbonWindow.TitleBar.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(TitleBar_PreviewMouseLeftButtonDown);
                m_ribbonWindow.KeyDown -= new KeyEventHandler(m_ribbonWindow_KeyDown);
                m_ribbonWindow.SizeChanged -= new SizeChangedEventHandler(m_ribbonWindow_SizeChanged);
                m_ribbonWindow.KeyUp -= new KeyEventHandler(m_ribbonWindow_KeyUp);
            }

            // The BackStageButton header is bound two-way to BackStageHeader only when the two
            // values differ, so a change on either side keeps them equal afterwards.
            if (this.BackStageButton != null)
            {
                this.BackStageButton.parentRibbon = this;
                this.BackStageButton.SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
                if (this.BackStageHeader != this.BackStageButton.Header)
                    BindingUtils.SetBinding(this.BackStageButton, this, Controls.BackStageButton.HeaderProperty, Ribbon.BackStageHeaderProperty, BindingMode.TwoWay);
            }
            if (this.BackStage != null)
                this.BackStage.parentRibbon = this;

            // The old popup releases its child before the reference is replaced, so that content
            // can go into the popup of the new template.
            if (((Adorner_Popup) != null))
            {
                Adorner_Popup.Child = null;
                Adorner_Popup = null;
            }

            Adorner_Popup = this.GetTemplateChild("Part_AdornerPopup") as Popup;
            // Popup handlers are attached and ShowAdorned is called only when the ribbon is
            // already in Adorner state at the time the template is applied.
            if ((Adorner_Popup != null) && (RibbonState == RibbonState.Adorner))
            {
                ShowAdorned();
                // When the popup opens, key-tip navigation moves one level down into the selected
                // tab. If the current level is empty, the tab's key tip is appended to the path
                // and the level is rebuilt with FindKeyTipLevel. Then, if the tab's entry is
                // active and adorners are shown, the current level is hidden and UpdateKeyTips
                // runs. Only on success is data.Text appended to the path and the sublevel shown
                // and made current. Example: path empty, tab key tip "H" gives path ["H"], then
                // ["H", data.Text].
                Adorner_Popup.Opened += (object sender, EventArgs e) =>
                   {
                        if (SelectedItem != null)
                        {
                            RibbonTab selectedTab = (RibbonTab)this.ItemContainerGenerator.ContainerFromItem(SelectedItem);
                            if ((m_keyTipsCurrentLevel != null) &&
                                (m_keyTipPath != null) &&
                                (m_keyTipCurrentLevel.Count <= 0) &&
                                (selectedTab != null))
                            {
                                m_keyTipPath.Add(GetKeyTip(selectedTab));
                                m_keyTipCurrentLevel = FindKeyTipLevel(m_keyTipPath);
                            }

                            if (m_keyTipCurrentLevel != null && selectedTab != null)
                            {
                                KeyTip data = null;
                                // The entry is read only when its key is present, so a tab with no
                                // key tip at this level leaves data null and nothing changes.
                                if (m_keyTipCurrentLevel.ContainsKey(GetKeyTip(selectedTab)))
                                    data = m_keyTipCurrentLevel[GetKeyTip(selectedTab)];
                                if (data != null && m_isAdornersShown && data.IsActive)
                                {
                                    HideKeyTips(m_keyTipCurrentLevel.Values);
                                    if (UpdateKeyTips(ref data))
                                    {
                                        m_keyTipPath.Add(data.Text);
                                        ShowKeyTips(data.SubLevel.Values);
                                        KeyTipsCurrentLevel = data.SubLevel;
                                    }
                                }
                            }
                        }
                    };                
                // Removing before adding keeps exactly one Closed subscription across template
                // reapplications.
                Adorner_Popup.Closed -= Adorner_Popup_Closed;
                Adorner_Popup.Closed += Adorner_Popup_Closed;

                // With StaysOpen true the popup does not close itself on outside clicks; instead
                // the window-level handlers below set RibbonState to Hide.
                Adorner_Popup.StaysOpen = true;
            }

            // The toggle button gets a back reference to this ribbon when the template provides
            // it.
            ribbonToggleButton = this.GetTemplateChild("ToggleButton") as RibbonToggleButton;
            if (ribbonToggleButton != null)
                ribbonToggleButton.parentRibbon = this;

            // Without a RibbonWindow there is no title bar to host the caption, so the ribbon's
            // own title border is made visible.
            if (m_ribbonWindow == null)
            {
                (this.GetTemplateChild("PART_TitleBorder") as Border).Visibility = Visibility.Visible;
            }
            else
            {
                // This handler hides or shows the ribbon, application menu and toolbar when the
                // window's minimal size flag flips.
                m_ribbonWindow.IsMinimalSizeReachedChanged += new PropertyChangedCallback(RibbonWindow_IsMinimalSizeRichedChanged);
                if (m_ribbonWindow.TitleBar != null)
                {
                    // Links the ribbon's Visibility with TitleBar.RibbonIsVisible through a
                    // converter between bool and Visibility, in OneWayToSource mode, so the title
                    // bar follows whether the ribbon is visible.
                    BindingUtils.SetBinding(
                        this,
                        m_ribbonWindow.TitleBar,
                        Ribbon.VisibilityProperty,
                        TitleBar.RibbonIsVisibleProperty,
                        BindingMode.OneWayToSource,
                        new BooleanToVisibilityConverter());
                    // When the toolbar sits in the title bar rather than below the ribbon, the
                    // title bar column takes the toolbar's ActualWidth; a toolbar 120 wide gives a
                    // QATColumnWidth of 120.
                    if (this.QuickAccessToolBar != null && !IsQATBelow)
                        BindingUtils.SetBinding(
                            m_ribbonWindow.TitleBar,
                            this.QuickAccessToolBar,
                            TitleBar.QATColumnWidthProperty,
                            FrameworkElement.ActualWidthProperty);
                    if (this.ApplicationMenu != null)
                        BindingUtils.SetBinding(
                            m_ribbonWindow.TitleBar,
                            this.ApplicationMenu,
                            TitleBar.AppMenuColumnWidthProperty,
                            FrameworkElement.ActualWidthProperty);
                    // Added after the removal near the start of the method, so a title bar click
                    // collapses an Adorner ribbon once per click.
                    m_ribbonWindow.TitleBar.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(TitleBar_PreviewMouseLeftButtonDown);
                }
                // For the Office2013 touch style with the toolbar placed below, the system icon
                // margin is adjusted.
                if (IsQATBelow && SkinStorage.GetVisualStyle(this) == "Office2013" && SkinStorage.GetEnableTouch(this))
                    m_ribbonWindow.TitleBar.Part_SysIcon.Margin = new Thickness(8, 5, -9, 0);
                if (this.ApplicationMenu != null)
                    BindingUtils.SetBinding(
                        m_ribbonWindow.TitleBar,
                        this.ApplicationMenu,
                        TitleBar.AppMenuColumnWidthProperty,
                        FrameworkElement.ActualWidthProperty);
                // These window handlers pair with the removals at the start of the method and
                // mostly react to input outside the ribbon.
                m_ribbonWindow.PreviewMouseDown += new MouseButtonEventHandler(m_ribbonWindow_MouseDown);
                m_ribbonWindow.PreviewTouchDown += new EventHandler<TouchEventArgs>(m_ribbonWindow_PreviewTouchDown);
                m_ribbonWindow.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(m_ribbonWindow_LostKeyboardFocus);
                m_ribbonWindow.Deactivated += new EventHandler(m_ribbonWindow_Deactivated);
                m_ribbonWindow.KeyDown += new KeyEventHandler(m_ribbonWindow_KeyDown);
                m_ribbonWindow.SizeChanged += new SizeChangedEventHandler(m_ribbonWindow_SizeChanged);
                m_ribbonWindow.KeyUp += new KeyEventHandler(m_ribbonWindow_KeyUp);

                // The thread filter sees Win32 messages before WPF routes them, including messages
                // for hosted WinForms controls that do not raise WPF mouse or touch events.
                ComponentDispatcher.ThreadFilterMessage +=
               new ThreadMessageEventHandler(ComponentDispatcher_ThreadFilterMessage);
            }

            // Lookup order: the RibbonWindow visual ancestor first, then the RibbonWindow logical
            // ancestor, then any Window visual ancestor.
            Window parent = VisualUtils.FindAncestor(this, typeof(RibbonWindow)) as RibbonWindow;
            if (parent == null)
                parent = VisualUtils.FindLogicalAncestor(this, typeof(RibbonWindow)) as RibbonWindow;
            if (parent == null)
                parent = VisualUtils.FindAncestor(this, typeof(Window)) as Window;

            if (parent != null)
            {
                if (parent is RibbonWindow)
                {
                    // Type.GetType with an assembly-qualified name returns null when the skin
                    // assembly cannot be loaded, and each later step checks for null, so without
                    // the helper no style is changed. Any exception from the reflective calls is
                    // swallowed, so applying the template still finishes.
                    try
                    {
                        object skinHelper = null;
                        if (Type.GetType("Syncfusion.SfSkinManager.SkinHelper, Syncfusion.SfSkinManager.WPF") != null)
                            skinHelper = Activator.CreateInstance(Type.GetType("Syncfusion.SfSkinManager.SkinHelper, Syncfusion.SfSkinManager.WPF"));

                        Type skinHelperType = null;
                        if (skinHelper != null)
                            skinHelperType = skinHelper.GetType();


                        MethodInfo getStyles = null;
                        if (skinHelperType != null)
                            getStyles = skinHelperType.GetMethod("GetStylesOfElement", BindingFlags.Instance | BindingFlags.NonPublic |
                        BindingFlags.DeclaredOnly);

                        object theme = null;
                        if (getStyles != null)
                            theme = getStyles.Invoke(skinHelper, BindingFlags.InvokeMethod, null, new object[] { this }, CultureInfo.CurrentCulture);

                        MethodInfo rootElement = null;
                        if (skinHelperType != null)
                            rootElement = skinHelperType.GetMethod("GetRootElement", BindingFlags.Instance | BindingFlags.NonPublic |
                        BindingFlags.DeclaredOnly);
                        object root = null;
                        if (rootElement != null)
                            root = rootElement.Invoke(skinHelper, BindingFlags.InvokeMethod, null, new object[] { this }, CultureInfo.CurrentCulture);

                        // Only a ribbon whose own visual style is "Default" follows the skin
                        // helper. A non-"Default" theme applies the window's
                        // Office2013RibbonWindowStyle resource; a "Default" theme loads the
                        // Office2007 blue window style from a separate resource dictionary.
                        if (SkinStorage.GetVisualStyle(this) == "Default" && root != null && theme != null)
                        {
                            if (theme.ToString() != "Default")
                                (parent as RibbonWindow).Style = (parent as RibbonWindow).Resources["Office2013RibbonWindowStyle"] as Style;
                            else
                            {
                                ResourceDictionary resource = new ResourceDictionary();
                                resource.Source = new Uri("/Syncfusion.Dashboard.Tools.WPF;component//Framework/Ribbon/Themes/Office2007BlueStyle.xaml",
                                                          UriKind.RelativeOrAbsolute);
                                (parent as RibbonWindow).Style = resource["Office2007BlueRibbonWindowStyle"] as Style;
                            }
                        }
                    }
                    catch
                    {
                    }

                    (parent as RibbonWindow).BackStageColor = BackStageColor;
                }

                // Four brushes derived from BackStageColor are published in the parent's resources
                // for the Office2013 style. TryFindResource also searches above the window, so Add
                // is used only when none of the three item brushes resolves anywhere. Otherwise
                // the indexer writes all four, replacing values already in the window's
                // dictionary.
                if (SkinStorage.GetVisualStyle(this) == "Office2013")
                {
                    if (parent.TryFindResource("Office2013RibbonItemHoverBrush") == null && parent.TryFindResource("Office2013RibbonItemPressedBrush") == null && parent.TryFindResource("Office2013RibbonItemSelectedBrush") == null)
                    {
                        parent.Resources.Add("Office2013RibbonItemHoverBrush", GetHoverColor(BackStageColor));
                        parent.Resources.Add("Office2013RibbonItemPressedBrush", GetPressedColor(BackStageColor));
                        parent.Resources.Add("Office2013RibbonItemSelectedBrush", GetSelectedColor(BackStageColor));
                        parent.Resources.Add("BackStageItemSelectedBrush", GetBackStageSelectedColor(BackStageColor));
                    }
                    else
                    {
                        parent.Resources["Office2013RibbonItemHoverBrush"] = GetHoverColor(BackStageColor);
                        parent.Resources["Office2013RibbonItemPressedBrush"] = GetPressedColor(BackStageColor);
                        parent.Resources["Office2013RibbonItemSelectedBrush"] = GetSelectedColor(BackStageColor);
                        parent.Resources["BackStageItemSelectedBrush"] = GetBackStageSelectedColor(BackStageColor);
                    }
                }
            }

            // The base call comes last, after every template part and binding above is set up.
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Handles the event when touch events are not fired at the window level
        /// </summary>
        /// <param name="msg">THe message for the touch event</param>
        /// <param name="handled">Specify whether handled</param>
        private void ComponentDispatcher_ThreadFilterMessage(ref System.Windows.Interop.MSG msg, ref bool handled)
        {
            // 0x0201 is the Win32 left-button-down message. A click on a window handle that
            // belongs to a WinForms control collapses an Adorner ribbon to Hide. The handled flag
            // is left unchanged, so the message still reaches that control.
            if (msg.message == 0x0201 && System.Windows.Forms.Control.FromHandle(msg.hwnd) != null && this.RibbonState == RibbonState.Adorner)
                this.RibbonState = RibbonState.Hide;
        }

        /// <summary>
        /// Handles the KeyTips functionality on deactivating the ribbon
        /// </summary>
        private void m_ribbonWindow_Deactivated(object sender, EventArgs e)
        {
            // Key tips are cleared and the adorner collapsed only when keyboard focus has left the
            // whole window, not merely moved to another element inside it.
            if (m_ribbonWindow != null && !m_ribbonWindow.IsKeyboardFocusWithin)
            {
                HideKeyTips();
                if (KeyTipsCurrentLevel != null)
                    KeyTipsCurrentLevel.Clear();
                if (this.RibbonState == RibbonState.Adorner)
                    this.RibbonState = RibbonState.Hide;
            }
        }

        /// <summary>
        /// Handles the ribbon on locationChanged
        /// </summary>
        void m_ribbonWindow_LocationChanged(object sender, EventArgs e)
        {
            // Any move of the hosting window turns an Adorner ribbon to Hide.
            if (this.RibbonState == RibbonState.Adorner)
                this.RibbonState = RibbonState.Hide;
        }

        /// <summary>
        /// This method handles the window size changed in the ribbon. If the ribbon is in KeyTips mode, the KeyTips are updated with the actual location on the screen area.
        /// </summary>
        void m_ribbonWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // SizeChanged - Window resize triggers SizeChanged event, which hides all the KeyTips. m_keyTipPath field is updated with the current context of the 
            // KeyTips to follow the path as available in the previous iteration and the window size changed deserialize the values available in m_keyTipPath field.
            if (m_keyTipPath != null)
            {
                // Key tips are hidden on resize, and m_keyTipPath and m_keyTips are then rebuilt
                // from KeyTipsCurrentLevel, so only the current level's entries remain.
                foreach (KeyValuePair<string, KeyTip> keyValue in m_keyTips)
                {
                    if (!(m_keyTipPath.Contains(keyValue.Key)))
                        m_keyTipPath.Add(keyValue.Key);
                }
                HideKeyTips();
                m_keyTipPath.Clear();
                m_keyTips.Clear();
                // Example: m_keyTips holds A and B and the current level holds X and Y; afterwards
                // m_keyTipPath is [X, Y] and m_keyTips holds X and Y.
                foreach (KeyValuePair<string, KeyTip> keyValue in KeyTipsCurrentLevel)
                {
                    m_keyTipPath.Add(keyValue.Key);
                    m_keyTips.Add(keyValue.Key, keyValue.Value);
                }
                HideKeyTips();
            }
        }

        void Adorner_Popup_Closed(object sender, EventArgs e)
        {
            // Closing the popup unchecks the selected tab's button and sets Hide, except while a
            // quick access toolbar dropdown click is in progress, which leaves the adorner state
            // as it is.
            if (RibbonState == RibbonState.Adorner && !m_Qatdropdownclicked)
            {
                RibbonTab qatRibbonTab = this.ItemContainerGenerator.ContainerFromItem(SelectedItem) as RibbonTab;
                if (qatRibbonTab != null)
                    qatRibbonTab.m_tabButton.IsChecked = false;
                this.RibbonState = RibbonState.Hide;
            }
        }

        /// <summary>
        /// A resize of the root window collapses an Adorner ribbon the same way as closing the
        /// popup, unchecking the selected tab's button first.
        /// </summary>
        void RootWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (RibbonState == RibbonState.Adorner)
            {
                RibbonTab qatRibbonTab = this.ItemContainerGenerator.ContainerFromItem(SelectedItem) as RibbonTab;
                if (qatRibbonTab != null)
                    qatRibbonTab.m_tabButton.IsChecked = false;
                this.RibbonState = RibbonState.Hide;
            }
        }

        /// <summary>
        /// A left-button press on the RibbonWindow title bar also unchecks the selected tab and
        /// sets Hide.
        /// </summary>
        void TitleBar_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (RibbonState == RibbonState.Adorner)
            {
                RibbonTab qatRibbonTab = this.ItemContainerGenerator.ContainerFromItem(SelectedItem) as RibbonTab;
                if (qatRibbonTab != null)
                    qatRibbonTab.m_tabButton.IsChecked = false;
                this.RibbonState = RibbonState.Hide;
            }
        }

        /// <summary>
        /// State is saved when the ribbon, the toolbar or the window requests AutoPersist. Cleanup
        /// and message filter removal happen only when no Closing handler that ran earlier has
        /// cancelled the close.
        /// </summary>
        void RootWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.AutoPersist || (this.QuickAccessToolBar != null && this.QuickAccessToolBar.AutoPersist) || (m_ribbonWindow != null && m_ribbonWindow.AutoPersist))
                SaveDefaultState(default_StoreFile);
            if(!e.Cancel)
            {
                ClearUnloadedElements();
                ComponentDispatcher.ThreadFilterMessage -= new ThreadMessageEventHandler(ComponentDispatcher_ThreadFilterMessage);
            }
        }

        /// <summary>
        /// The initial layout is captured first, with internalSave set around the call, and only
        /// then is the stored state loaded from default_StoreFile over it. isXMLStateLoading is
        /// cleared once loading returns.
        /// </summary>
        void RootWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.AutoPersist || (this.QuickAccessToolBar != null && this.QuickAccessToolBar.AutoPersist) || (m_ribbonWindow != null && m_ribbonWindow.AutoPersist))
            {
                internalSave = true;
                SaveInitialState();
                internalSave = false; 
                LoadDefaultState(default_StoreFile);
                this.isXMLStateLoading = false;
            }
        }

        /// <summary>
        /// Collects the source element of each item in the toolbar's command manager, skipping null
        /// items and sources that are not UIElements. QuickAccessToolBar must not be null, since it
        /// is read directly.
        /// </summary>
        public List<UIElement> GetQatItemsSources()
        {
            var qatElements = new List<UIElement>();
            foreach (QuickAccessToolBarItem qatItem in this.QuickAccessToolBar.InternalCommandManager.Items)
            {
                if (qatItem != null && qatItem.SourceElement is UIElement)
                {
                    qatElements.Add(qatItem.SourceElement as UIElement);
                }
            }
            return qatElements;
        }

        /// <summary>
        /// Every entry in QATMenuItems is cast to RibbonButton. Each menu button is marked selected
        /// only if some RibbonButton in qatElements shares its synchronized item; the first match
        /// ends the inner search. Elements that are not RibbonButtons never match. All changes to a
        /// menu button happen between LockEvents and UnLockEvents.
        /// </summary>
        internal void CheckQATMenuItems(List<UIElement> qatElements)
        {
            if (this.QuickAccessToolBar.QATMenuItems != null)
            {
                foreach (RibbonButton item in this.QuickAccessToolBar.QATMenuItems)
                {
                    item.LockEvents();
                    item.IsMenuItem = true;
                    item.IsSelected = false;
                    foreach (UIElement qatElement in qatElements)
                    {
                        if (qatElement is RibbonButton)
                        {
                            var qatElementToCheck = (RibbonButton)qatElement;
                            if (RibbonCommandManager.GetSynchronizedItem(item) == RibbonCommandManager.GetSynchronizedItem(qatElementToCheck))
                            {
                                item.IsSelected = true;
                                break;
                            }
                        }
                    }
                    item.UnLockEvents();
                }
            }
        }

        /// <summary>
        /// Copies the collection into a list; entries that are not UIElements become null and can
        /// never match in the overload above. A null collection does nothing.
        /// </summary>
        internal void CheckQATMenuItems(ItemCollection itemCollection)
        {
            if (itemCollection != null)
            {
                var qatElements = new List<UIElement>();
                foreach (var it in itemCollection)
                {
                    qatElements.Add(it as UIElement);
                }

                this.CheckQATMenuItems(qatElements);
            }
        }

        /// <summary>
        /// Setting AppMenuColumnWidth and QATColumnWidth locally replaces their bindings, so the
        /// restore branch must bind both widths again. The toolbar width is bound again only when
        /// the toolbar is not placed below the ribbon.
        /// </summary>
        void RibbonWindow_IsMinimalSizeRichedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                this.Visibility = Visibility.Collapsed;
                if (this.ApplicationMenu != null)
                {
                    this.ApplicationMenu.Visibility = Visibility.Collapsed;
                    m_ribbonWindow.TitleBar.AppMenuColumnWidth = 0.0;
                }
                if (this.QuickAccessToolBar != null)
                {
                    this.QuickAccessToolBar.Visibility = Visibility.Collapsed;
                    m_ribbonWindow.TitleBar.QATColumnWidth = 0.0;
                }
            }
            else
            {
                this.Visibility = Visibility.Visible;
                if (this.ApplicationMenu != null)
                {
                    this.ApplicationMenu.Visibility = Visibility.Visible;
                    BindingUtils.SetBinding(
                        m_ribbonWindow.TitleBar,
                        this.ApplicationMenu,
                        TitleBar.AppMenuColumnWidthProperty,
                        FrameworkElement.ActualWidthProperty);
                }
                if (this.QuickAccessToolBar != null)
                {
                    this.QuickAccessToolBar.Visibility = Visibility.Visible;
                    if (!IsQATBelow)
                        BindingUtils.SetBinding(
                            m_ribbonWindow.TitleBar,
                            this.QuickAccessToolBar,
                            TitleBar.QATColumnWidthProperty,
                            FrameworkElement.ActualWidthProperty);
                }
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // ContextAdorner elements get the opposite of the ribbon's flow direction: LeftToRight
            // (0) gives 1 - 0 = 1, which is RightToLeft, and RightToLeft gives LeftToRight.
            if (e.Property == FrameworkElement.FlowDirectionProperty && HasVisibleContextTabGroup)
            {
                foreach (var item in VisualUtils.EnumChildrenOfType(this, typeof(ContextAdorner)))
                    (item as ContextAdorner).FlowDirection = (FlowDirection)(1 - (int)this.FlowDirection);
            }

            // Mirrors the SkinStorage.EnableTouch value into the ribbon's EnableTouch property.
            if (e.Property == Shared.SkinStorage.EnableTouchProperty)
                this.EnableTouch = (bool)e.NewValue;

            base.OnPropertyChanged(e);
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // The wheel delta goes straight to TabScrolling before the base handler runs.
            TabScrolling(e.Delta);
            base.OnMouseWheel(e);  
        }

        /// <summary>
        /// In Adorner state, focus leaving the ribbon sets Hide, unless the old focus was a
        /// RepeatButton or the old focus belongs to a gallery whose scroll button was clicked.
        /// </summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            if (this.RibbonState == RibbonState.Adorner)
            {
                RibbonGallery RibbonGallery = null;
                if (e.OldFocus != null && (e.OldFocus as FrameworkElement).TemplatedParent is RibbonGallery)
                    RibbonGallery = (e.OldFocus as FrameworkElement).TemplatedParent as RibbonGallery;

                if (!VisualUtils.IsDescendant(this, Keyboard.FocusedElement as DependencyObject) && !(e.OldFocus is RepeatButton))
                {
                    if (((RibbonGallery == null) || (!RibbonGallery.bScrollbtnclicked)))
                    {
                        RibbonTab SelectedTab = this.ItemContainerGenerator.ContainerFromItem(SelectedItem) as RibbonTab;
                        // Reads as (not a Button, not a DropDownButton, and no toolbar dropdown
                        // click) or showBackStage, so an open backstage sets Hide even when the
                        // source is a button.
                        if (!(e.OriginalSource is System.Windows.Controls.Button) && !(e.OriginalSource is DropDownButton) &&
                            !(m_Qatdropdownclicked) || showBackStage)
                        {
                            RibbonState = RibbonState.Hide;
                        }
                    }
                }
                // The newly focused RibbonButton gets Ribbon_Click attached each time this branch
                // runs.
                if (Keyboard.FocusedElement is RibbonButton)
                    (Keyboard.FocusedElement as RibbonButton).Click += new RoutedEventHandler(Ribbon_Click);
            }
            // Key tips are hidden when focus moves to a RibbonMenuItem that has children, or to
            // any element other than a RibbonMenuItem, RibbonMenuGroup or DropDownMenuGroup; a
            // null new focus changes nothing.
            var newFocus = e.NewFocus;
            
            if (newFocus != null)
            {
                if (newFocus is RibbonMenuItem)
                {
                    if ((e.NewFocus as RibbonMenuItem).HasItems)
                        HideKeyTips();
                }
                else if (!(newFocus is RibbonMenuGroup) && !(newFocus is DropDownMenuGroup))
                    HideKeyTips();
            }
            base.OnLostKeyboardFocus(e);
        }
    }
}
