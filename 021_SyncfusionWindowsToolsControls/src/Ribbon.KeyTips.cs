/*
 * Drives keyboard key-tip navigation for the ribbon. When a key tip is chosen, GeneralInvoke or
 * QATItemsInvoke acts on its host element: it opens a drop-down, split menu, gallery, backstage or
 * application menu, or it invokes, toggles, selects or focuses the element through its UI
 * Automation peer. Opening a container hides the current tips and calls UpdateKeyTips, which
 * gathers the next level through the recursive FindKeyTips walk. On success the tip's text is
 * pushed onto m_keyTipPath and its SubLevel becomes KeyTipsCurrentLevel. Handlers registered at
 * that moment fire when the container closes, hide that level and unsubscribe themselves.
 */
namespace Syncfusion.Windows.Tools.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using Syncfusion.Windows.Controls.Input;
    using Syncfusion.Windows.Shared;
    using Syncfusion.Windows.Tools;

    /// <summary>
    /// Represents the Ribbon control
    /// </summary>    
    public partial class Ribbon : Selector, IDisposable
    {
        /// <summary>
        /// Hide RibbonMenuButton Tab
        /// </summary>
        private void HideRibbonTab()
        {
            // Only the Adorner state is undone here; in any other state the method returns without
            // changes, so a second call is harmless.
            if (this.RibbonState == RibbonState.Adorner)
            {
                HideAdorned();

                // Get the selected item and revert it to its default state
                RibbonTab selRibbonTab = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as RibbonTab;
                if (selRibbonTab != null)
                {
                    selRibbonTab.m_tabButton.IsChecked = false;
                }

                // The state is set to Hide only after the adorned content and the tab button have
                // been reset.
                this.RibbonState = RibbonState.Hide;
            }
        }

        /// <summary>
        /// Hide RibbonMenuButton RibbonMenuButton menu
        /// </summary>
        private void HideAppMenu()
        {
            // appMenuProvider is the expand/collapse pattern that GeneralInvoke stored when an
            // expandable element was opened by key tip; only an expanded menu is collapsed, and a
            // null provider is skipped.
            if (appMenuProvider != null && appMenuProvider.ExpandCollapseState == ExpandCollapseState.Expanded)
            {
                appMenuProvider.Collapse();
                // Key tips are shown again after collapsing, so keyboard navigation continues
                // instead of ending with the menu.
                this.ShowKeyTips();
            }
        }

        /// <summary>
        /// Raises QAT items invoke action
        /// </summary>
        /// <param name="keyTip">keytip object</param>
        private void QATItemsInvoke(KeyTip keyTip)
        {
            // Only a RibbonBar host is handled; any other host leaves the method without effect.
            // The bar's drop-down is opened before gathering, because FindKeyTips adds a collapsed
            // bar's own tip only while its DropDownButton is open.
            if (keyTip.Host is RibbonBar)
            {
                RibbonBar bar = keyTip.Host as RibbonBar;
                // The button is kept in m_dropDownbutton and its change handler is registered, so
                // the new level is hidden again, and stepped up while adorners are shown, when the
                // drop-down later closes.
                m_dropDownbutton = bar.DropDownButton;
                m_dropDownbutton.IsDropDownOpen = true;
                m_dropDownbutton.IsDropDownOpenChanged += new PropertyChangedCallback(this.DropDownbutton_IsDropDownOpenChanged);
                // The current level is hidden before it is replaced, so tips from two levels are
                // never visible together.
                this.HideKeyTips(m_keyTipCurrentLevel.Values);
                // UpdateKeyTips fills keyTip.SubLevel only when at least one child tip exists;
                // when none is found the path and current level are left as they were.
                if (this.UpdateKeyTips(ref keyTip))
                {
                    // Pushing the tip text onto m_keyTipPath records the descent, one entry per
                    // level entered.
                    this.m_keyTipPath.Add(keyTip.Text);
                    this.ShowKeyTips(keyTip.SubLevel.Values);
                    this.KeyTipsCurrentLevel = keyTip.SubLevel;
                }
            }
        }

        /// <summary>
        /// Invoke the provider
        /// </summary>
        /// <param name="keyTip">keytip object</param>
        /// <param name="target">ui element</param>
        private void GeneralInvoke(KeyTip keyTip, UIElement target)
        {
            // A RibbonBar target branches two ways: a collapsed-element tip whose drop-down is
            // closed opens the bar's drop-down and descends, while any other tip on the bar raises
            // its launcher.
            if (target is RibbonBar)
            {
                RibbonBar bar = (RibbonBar)target;
                // FindKeyTips registers both KeyTipOnCollapsed and the bar's own key tip with the
                // bar as host, so comparing against GetKeyTip separates them; e.g. with own tip
                // "Z" and collapsed tip "ZC", only "ZC" can open the drop-down here.
                if (keyTip.IsCollapsedElement && bar.DropDownButton != null && !bar.DropDownButton.IsDropDownOpen && keyTip.Text != this.GetKeyTip(bar))
                {
                    // The drop-down is found among the host's visual descendants and kept in the
                    // dropdown field, which the invoke path further down closes after an element
                    // inside it has been invoked.
                    dropdown = (DropDownButton)Syncfusion.Windows.Shared.VisualUtils.FindDescendant(keyTip.Host, typeof(DropDownButton));
                    if (dropdown != null)
                    {
                        dropdown.IsDropDownOpen = true;
                        // isCollapsedKeyTip stays true until a launcher tip on a bar is handled,
                        // which resets it to false.
                        this.isCollapsedKeyTip = true;
                        dropdown.IsDropDownOpenChanged += new PropertyChangedCallback(this.DropDownbutton_IsDropDownOpenChanged);
                        this.HideKeyTips(m_keyTipCurrentLevel.Values);
                        if (this.UpdateKeyTips(ref keyTip))
                        {
                            m_keyTipPath.Add(keyTip.Text);
                            this.ShowKeyTips(keyTip.SubLevel.Values);
                            this.KeyTipsCurrentLevel = keyTip.SubLevel;
                        }
                        // Returning skips the launcher branch; when no DropDownButton descendant
                        // is found, nothing else in the if/else chain runs and the method ends
                        // without action.
                        return;
                    }
                }
                else
                {
                    // target is reassigned to the launcher button so the automation invoke below
                    // acts on the launcher instead of the bar.
                    target = bar.LauncherButton;
                    RoutedEventArgs newEventArgs = new RoutedEventArgs();
                    newEventArgs.RoutedEvent = RibbonBar.LauncherClickEvent;
                    // The bar's LauncherClickEvent is raised first, and the launcher button is
                    // then also invoked through its automation peer, so both run for one key tip.
                    bar.RaiseEvent(newEventArgs);

                    this.isCollapsedKeyTip = false;

                    if (target is RibbonButton)
                    {
                        AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(target);

                        // Testing peer is IInvokeProvider before GetPattern makes a null peer, or
                        // one without the Invoke pattern, yield a null provider, in which case
                        // nothing is invoked.
                        IInvokeProvider provider = peer is IInvokeProvider ? peer.GetPattern(global::System.Windows.Automation.Peers.PatternInterface.Invoke) as IInvokeProvider : null;
                        if (provider != null)
                        {
                            provider.Invoke();
                            return;
                        }
                    }
                }
            }
            else if (target is SplitMenuButton && KeyTip.GetSplitMenuKeyTip(target) == keyTip.Text)
            {
                m_splitMenuButton = target as SplitMenuButton;
                m_splitMenuButton.IsMenuOpen = true;
                // The handler unsubscribes itself when the menu closes, so each opening registers
                // exactly one callback.
                m_splitMenuButton.IsMenuOpenChanged += new PropertyChangedCallback(this.SplitMenuButton_IsMenuOpenChanged);
                this.HideKeyTips(m_keyTipCurrentLevel.Values);
                if (this.UpdateKeyTips(ref keyTip))
                {
                    this.m_keyTipPath.Add(keyTip.Text);
                    this.ShowKeyTips(keyTip.SubLevel.Values);
                    this.KeyTipsCurrentLevel = keyTip.SubLevel;
                }

                // Returning here keeps the automation-peer handling at the end of the chain from
                // also acting on the split button.
                return;
            }
            else if (target is DropDownButton)
            {
                // A DropDownButton inside a collapsed RibbonBar first has the bar's popup shown,
                // so the button is on screen before its own drop-down opens.
                if (target is FrameworkElement)
                {
                    RibbonBar bar = Syncfusion.Windows.Shared.VisualUtils.FindSomeParent(target as FrameworkElement, typeof(RibbonBar)) as RibbonBar;
                    if (bar != null && bar.PanelState == RibbonPanelState.Collapsed)
                    {
                        bar.ShowPopup();
                    }
                }

                m_dropDownbutton = target as DropDownButton;
                m_dropDownbutton.IsDropDownOpen = true;
                m_dropDownbutton.IsDropDownOpenChanged += new PropertyChangedCallback(this.DropDownbutton_IsDropDownOpenChanged);
                this.HideKeyTips(m_keyTipCurrentLevel.Values);
                // Unlike the RibbonBar and split-menu branches, a drop-down with no child tips
                // clears both the path and the current level instead of leaving the previous
                // entries in place.
                if (this.UpdateKeyTips(ref keyTip))
                {
                    this.m_keyTipPath.Add(keyTip.Text);
                    this.ShowKeyTips(keyTip.SubLevel.Values);
                    this.KeyTipsCurrentLevel = keyTip.SubLevel;
                }
                else
                {
                    this.m_keyTipPath.Clear();
                    this.KeyTipsCurrentLevel.Clear();
                }
            }
            else if (target is BackStageButton)
            {
                // The backstage is marked as opened from key tips before it is shown; no next
                // level is gathered and the path is not changed in this branch.
                this.HideKeyTips(m_keyTipCurrentLevel.Values);
                this.BackStage.IsKeytipOpen = true;
                this.ShowBackStage();
            }
            else if (target is RibbonGallery)
            {
                (target as RibbonGallery).IsDropDownOpen = true;
                (target as RibbonGallery).IsDropDownOpenChanged += new PropertyChangedCallback(this.Ribbon_IsDropDownOpenChanged);
                // The gallery descends like a drop-down, and Ribbon_IsDropDownOpenChanged,
                // registered just above, hides that level when the gallery closes.
                this.HideKeyTips(m_keyTipCurrentLevel.Values);
                if (this.UpdateKeyTips(ref keyTip))
                {
                    this.m_keyTipPath.Add(keyTip.Text);
                    this.ShowKeyTips(keyTip.SubLevel.Values);
                    this.KeyTipsCurrentLevel = keyTip.SubLevel;
                }
                else
                {
                    this.m_keyTipPath.Clear();
                    this.KeyTipsCurrentLevel.Clear();
                }

                // currentGallery is remembered so that a later invoke of an element from it closes
                // the gallery's drop-down before acting.
                currentGallery = target as RibbonGallery;
                return;
            }
            else
            {
                // Remaining targets are driven through UI Automation patterns; a RibbonMenuItem
                // gets a RibbonMenuItemAutomationPeer explicitly, every other element the peer
                // created for it.
                AutomationPeer peer = null;

                if (target is RibbonMenuItem)
                {
                    peer = new RibbonMenuItemAutomationPeer(target as RibbonMenuItem);
                }
                else
                {
                    peer = UIElementAutomationPeer.CreatePeerForElement(target);
                }

                // Elements with no peer, or whose peer is not a control element, are ignored
                // entirely, including the HideKeyTips call at the end.
                if (peer != null && peer.IsControlElement())
                {
                    IInvokeProvider provider = null;
                    if (peer is IInvokeProvider)
                    {
                        // Peer class names are compared as strings, so these branches rely on the
                        // exact values each peer's GetClassName returns.
                        if (peer.GetClassName() == "RibbonButton")
                        {
                            RibbonButton ribbonButton = target as RibbonButton;
                            if (ribbonButton != null)
                            {
                                // A toggle RibbonButton without a command flips IsSelected here;
                                // e.g. false becomes true and true becomes false.
                                if (ribbonButton.IsToggle && ribbonButton.Command == null)
                                {
                                    ribbonButton.IsSelected = !ribbonButton.IsSelected ? true : false;
                                }

                                // A command is executed directly only if it is a RoutedCommand
                                // whose Name contains "Toggle" or a DelegateCommand<object>; e.g.
                                // a routed command named "ToggleBold" qualifies and one named
                                // "Bold" does not.
                                if (ribbonButton.Command != null && ((ribbonButton.Command is RoutedCommand && ((RoutedCommand)ribbonButton.Command).Name.Contains("Toggle")) || ribbonButton.Command is DelegateCommand<object>))
                                {
                                    ribbonButton.Command.Execute(ribbonButton.CommandParameter);
                                }
                            }
                        }
                        else if (peer.GetClassName() == "RibbonMenuItem")
                        {
                            RibbonMenuItem ribbonMenuItem = target as RibbonMenuItem;
                            if (ribbonMenuItem != null)
                            {
                                // For menu items any RoutedCommand or DelegateCommand<object> is
                                // executed directly; other command types are not executed here.
                                if (ribbonMenuItem.Command != null)
                                {
                                    if (ribbonMenuItem.Command is RoutedCommand || ribbonMenuItem.Command is DelegateCommand<object>)
                                    {
                                        ribbonMenuItem.Command.Execute(ribbonMenuItem.CommandParameter);
                                    }
                                }
                            }

                            provider = peer.GetPattern(global::System.Windows.Automation.Peers.PatternInterface.Invoke) as IInvokeProvider;
                            // A menu item with children opens its submenu and descends one level;
                            // a childless item is invoked instead. Both paths return before the
                            // HideKeyTips call at the end, so key tips stay up.
                            if (ribbonMenuItem.HasItems)
                            {
                                ribbonMenuItem.IsSubmenuOpen = true;
                                this.HideKeyTips(m_keyTipCurrentLevel.Values);
                                if (this.UpdateKeyTips(ref keyTip))
                                {
                                    m_keyTipPath.Add(keyTip.Text);
                                    this.ShowKeyTips(keyTip.SubLevel.Values);
                                    this.KeyTipsCurrentLevel = keyTip.SubLevel;
                                    return;
                                }
                            }
                            else
                            {
                                provider.Invoke();
                            }

                            return;
                        }

                        // Before any other invokable element is invoked, a gallery opened earlier
                        // by key tip is closed, so its drop-down does not stay open over the
                        // result.
                        provider = peer.GetPattern(global::System.Windows.Automation.Peers.PatternInterface.Invoke) as IInvokeProvider;
                        if (provider != null)
                        {
                            if (currentGallery != null && currentGallery.IsDropDownOpen)
                            {
                                currentGallery.IsDropDownOpen = false;
                            }

                            // A RibbonButton placed in a DropDownMenuGroup whose parent is a
                            // SplitButton or DropDownButton closes that parent drop-down before
                            // being invoked.
                            if (target is RibbonButton)
                            {
                                if ((target as RibbonButton).Parent is DropDownMenuGroup)
                                {
                                    if (((target as RibbonButton).Parent as DropDownMenuGroup).Parent is SplitButton)
                                    {
                                        ((((target as RibbonButton).Parent as DropDownMenuGroup)).Parent as SplitButton).IsDropDownOpen = false;
                                    }
                                }
                            }

                            if (target is RibbonButton)
                            {
                                if ((target as RibbonButton).Parent is DropDownMenuGroup)
                                {
                                    if (((target as RibbonButton).Parent as DropDownMenuGroup).Parent is DropDownButton)
                                    {
                                        ((((target as RibbonButton).Parent as DropDownMenuGroup)).Parent as DropDownButton).IsDropDownOpen = false;
                                    }
                                }
                            }

                            // Invoking the pattern performs the element's default action, as a
                            // click would.
                            provider.Invoke();
                        }

                        // The drop-down opened for a collapsed bar and the parent drop-downs of a
                        // grouped button are closed after the invoke, even when the peer returned
                        // no Invoke pattern.
                        if (dropdown != null && dropdown.IsDropDownOpen)
                        {
                            dropdown.IsDropDownOpen = false;
                        }

                        if (target is RibbonButton)
                        {
                            if ((target as RibbonButton).Parent is DropDownMenuGroup)
                            {
                                if (((target as RibbonButton).Parent as DropDownMenuGroup).Parent is SplitButton)
                                {
                                    ((((target as RibbonButton).Parent as DropDownMenuGroup)).Parent as SplitButton).IsDropDownOpen = false;
                                }
                            }
                        }

                        if (target is RibbonButton)
                        {
                            if ((target as RibbonButton).Parent is DropDownMenuGroup)
                            {
                                if (((target as RibbonButton).Parent as DropDownMenuGroup).Parent is DropDownButton)
                                {
                                    ((((target as RibbonButton).Parent as DropDownMenuGroup)).Parent as DropDownButton).IsDropDownOpen = false;
                                }
                            }
                        }
                    }
                    else if (peer is IExpandCollapseProvider)
                    {
                        // As with drop-downs, an expandable element inside a collapsed RibbonBar
                        // first has the bar's popup shown.
                        if (target is FrameworkElement)
                        {
                            RibbonBar bar = Syncfusion.Windows.Shared.VisualUtils.FindSomeParent(target as FrameworkElement, typeof(RibbonBar)) as RibbonBar;
                            if (bar != null && bar.PanelState == RibbonPanelState.Collapsed)
                            {
                                bar.ShowPopup();
                            }
                        }

                        // Focus moves to the element before it expands; the pattern is kept in
                        // appMenuProvider so HideAppMenu and later invokes can collapse it.
                        target.Focus();
                        this.appMenuProvider = peer.GetPattern(global::System.Windows.Automation.Peers.PatternInterface.ExpandCollapse) as IExpandCollapseProvider;
                        // Only a collapsed element is expanded, and the method returns; an already
                        // expanded element falls through and is collapsed by the check below, so
                        // its tip closes it again.
                        if (this.appMenuProvider != null && this.appMenuProvider.ExpandCollapseState == ExpandCollapseState.Collapsed)
                        {
                            this.appMenuProvider.Expand();
                            ApplicationMenu applicationMenu = target as ApplicationMenu;
                            // For an ApplicationMenu with items, the next level is gathered, and
                            // FindKeyTips also reads its ApplicationItems.
                            if (applicationMenu != null)
                            {
                                if (applicationMenu.Items.Count > 0 && this.ApplicationMenu.Items[0] is UIElement)
                                {
                                    this.HideKeyTips(m_keyTipCurrentLevel.Values);
                                    if (this.UpdateKeyTips(ref keyTip))
                                    {
                                        this.m_keyTipPath.Add(keyTip.Text);
                                        this.ShowKeyTips(keyTip.SubLevel.Values);
                                        this.KeyTipsCurrentLevel = keyTip.SubLevel;
                                    }
                                }
                            }

                            return;
                        }
                    }

                    // A menu expanded earlier through key tips is collapsed before any other
                    // action on this element runs.
                    if (this.appMenuProvider != null && this.appMenuProvider.ExpandCollapseState == ExpandCollapseState.Expanded)
                    {
                        this.appMenuProvider.Collapse();
                    }

                    // The pattern checks below are not exclusive, so one peer can be invoked,
                    // toggled and selected in the same call.
                    if (peer is IToggleProvider)
                    {
                        IToggleProvider provider2 = peer.GetPattern(global::System.Windows.Automation.Peers.PatternInterface.Toggle) as IToggleProvider;
                        if (provider2 != null)
                        {
                            provider2.Toggle();
                        }

                        // For a RibbonCheckBox the toggle is followed by a raised Click event and,
                        // when a command is set, a direct Execute with its CommandParameter.
                        if (peer.GetClassName() == "CheckBox")
                        {
                            RibbonCheckBox ribcheckBox = target as RibbonCheckBox;
                            if (ribcheckBox != null)
                            {
                                RoutedEventArgs args = new RoutedEventArgs(ButtonBase.ClickEvent);
                                ribcheckBox.RaiseEvent(args);
                                if (ribcheckBox.Command != null)
                                {
                                    ribcheckBox.Command.Execute(ribcheckBox.CommandParameter);
                                }
                            }
                        }
                    }

                    // A TextBox gets focus, and any existing text is selected so typing replaces
                    // it; an empty box only receives focus.
                    if (peer.GetClassName() == "TextBox")
                    {
                        TextBox txt = target as TextBox;
                        if (txt != null)
                        {
                            txt.Focus();
                            if (txt.Text.Length > 0)
                            {
                                txt.SelectAll();
                            }
                        }
                    }

                    // Selection items are selected through their pattern, and a RibbonRadioButton
                    // also raises Click and runs its command, matching the check box handling.
                    if (peer is ISelectionItemProvider)
                    {
                        ISelectionItemProvider selectionItemProvider = peer.GetPattern(global::System.Windows.Automation.Peers.PatternInterface.SelectionItem) as ISelectionItemProvider;
                        if (selectionItemProvider != null)
                        {
                            selectionItemProvider.Select();
                        }

                        if (peer.GetClassName() == "RadioButton")
                        {
                            RibbonRadioButton ribRadBtn = target as RibbonRadioButton;
                            if (ribRadBtn != null)
                            {
                                RoutedEventArgs args = new RoutedEventArgs(ButtonBase.ClickEvent);
                                ribRadBtn.RaiseEvent(args);
                                if (ribRadBtn.Command != null)
                                {
                                    ribRadBtn.Command.Execute(ribRadBtn.CommandParameter);
                                }
                            }
                        }
                    }

                    // After a leaf action the key tips are hidden, which ends key-tip navigation.
                    this.HideKeyTips();
                }
            }
        }

        /// <summary>
        /// Invokes when dropdown button IsDropDownOpen changed
        /// </summary>
        /// <param name="d">The object.</param>
        /// <param name="e">The DependencyPropertyChangedEventArgs.</param>
        private void Ribbon_IsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a change from open to closed (old value true) hides the level, and
            // LevelUpKeyTips steps back up while adorners are shown. The handler removes itself on
            // its first call, so only the first change after subscribing is handled.
            if ((bool)e.OldValue && m_isAdornersShown)
            {
                this.HideKeyTips(this.KeyTipsCurrentLevel.Values);
                this.LevelUpKeyTips();
            }
            else if ((bool)e.OldValue)
            {
                // Without adorners the closed gallery's tips are only hidden and the current level
                // is not changed.
                this.HideKeyTips(this.KeyTipsCurrentLevel.Values);
            }

            (d as RibbonGallery).IsDropDownOpenChanged -= new PropertyChangedCallback(Ribbon_IsDropDownOpenChanged);
        }


        /// <summary>
        /// Invokes when dropdown SplitMenuButton_IsMenuOpenChanged changed
        /// </summary>
        /// <param name="d">The object.</param>
        /// <param name="e">The DependencyPropertyChangedEventArgs.</param>
        private void SplitMenuButton_IsMenuOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Same close handling as the gallery, for a split menu opened by GeneralInvoke: hide
            // the level, step up while adorners are shown, then unsubscribe.
            if ((bool)e.OldValue && m_isAdornersShown)
            {
                this.HideKeyTips(this.KeyTipsCurrentLevel.Values);
                this.LevelUpKeyTips();
            }
            else if ((bool)e.OldValue)
            {
                this.HideKeyTips(this.KeyTipsCurrentLevel.Values);
            }

            (d as SplitMenuButton).IsMenuOpenChanged -= new PropertyChangedCallback(SplitMenuButton_IsMenuOpenChanged);
        }

        /// <summary>
        /// Invokes when dropdown button IsDropDownOpen changed
        /// </summary>
        /// <param name="d">The object.</param>
        /// <param name="e">The DependencyPropertyChangedEventArgs.</param>
        private void DropDownbutton_IsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Same close handling for drop-downs opened by QATItemsInvoke or GeneralInvoke;
            // removal with a new delegate works because delegates with the same target and method
            // compare equal.
            if ((bool)e.OldValue && m_isAdornersShown)
            {
                this.HideKeyTips(this.KeyTipsCurrentLevel.Values);
                this.LevelUpKeyTips();
            }
            else if ((bool)e.OldValue)
            {
                this.HideKeyTips(this.KeyTipsCurrentLevel.Values);
            }

            (d as DropDownButton).IsDropDownOpenChanged -= new PropertyChangedCallback(DropDownbutton_IsDropDownOpenChanged);
        }

        /// <summary>
        /// Method for find all key tips to root element
        /// </summary>
        /// <param name="keyTips">The Key tips.</param>
        /// <param name="root">Root element</param>
        private void FindKeyTips(ref Dictionary<string, KeyTip> keyTips, UIElement root)
        {
            // Every recursive call passes a non-null, visible child, so this only fires for a null
            // host passed from UpdateKeyTips.
            if (root == null)
            {
                throw new ArgumentNullException("root element");
            }

            // addKeyTip decides whether to recurse into the root's children after collecting the
            // direct tips; a child with its own key tip clears it, so the walk normally stops at
            // the first key-tipped level. isLauncher forces an extra pass when a ButtonPanel is
            // found.
            bool addKeyTip = true;
            bool isLauncher = false;

            // Add items from collection view
            if (root is ItemsControl && ((ItemsControl)root).ItemsSource != null)
            {
                // A data-bound control (ItemsSource set) is read through Items; any other control
                // through its logical children.
                foreach (object currentItem in ((ItemsControl)root).Items)
                {
                    // If we are on the ribbon we should dig 1 level deeper to get to the element we need
                    UIElement docurrentItem;
                    // For a RibbonTab the items themselves are the elements; elsewhere the
                    // generated container is used, and an item without a container yields null and
                    // is skipped.
                    if (!(root is RibbonTab))
                    {
                        docurrentItem = ((ItemsControl)root).ItemContainerGenerator.ContainerFromItem(currentItem) as UIElement;
                    }
                    else
                    {
                        docurrentItem = currentItem as UIElement;
                    }

                    if (docurrentItem != null && KeyTip.HasKeyTip(docurrentItem))
                    {
                        // Each matching item overwrites addKeyTip, so its value after the loop
                        // comes from the last key-tipped item or ButtonPanel; a RibbonBar outside
                        // a QuickAccessToolBar sets it back to true.
                        addKeyTip = false;
                        if (docurrentItem is RibbonBar && !((docurrentItem as FrameworkElement).Parent is QuickAccessToolBar))
                        {
                            addKeyTip = true;
                        }

                        // RibbonBar hack: in first level keytips we need to access ribbonbar keytip(attached dependency property)
                        // and in another levels we need to access to collapsed element keytip(attached dependency property too)
                        if (docurrentItem is RibbonBar)
                        {
                            RibbonBar ribbonBar = docurrentItem as RibbonBar;
                            {
                                // A bar registers two tips with itself as host, one from
                                // KeyTipOnCollapsed and one from its KeyTip attached value.
                                KeyTip collapsedElement = new KeyTip(docurrentItem, ribbonBar.KeyTipOnCollapsed);
                                // On duplicate text the earlier entry is removed first, so the
                                // element visited last wins; e.g. two elements with tip "B" leave
                                // only the later one.
                                if (keyTips.ContainsKey(collapsedElement.Text))
                                {
                                    keyTips.Remove(collapsedElement.Text);
                                }

                                keyTips.Add(collapsedElement.Text, collapsedElement);
                            }
                        }

                        {
                            // Unlike the logical-children branch, this data-bound path adds tips
                            // without checking Visibility.
                            KeyTip keyTip = new KeyTip(docurrentItem, KeyTip.GetKeyTip(docurrentItem));

                            if (keyTips.ContainsKey(keyTip.Text))
                            {
                                keyTips.Remove(keyTip.Text);
                            }

                            keyTips.Add(keyTip.Text, keyTip);
                        }

                        if (docurrentItem is SplitMenuButton)
                        {
                            // A SplitMenuButton also adds its split-menu tip when it is non-empty;
                            // GeneralInvoke tells the two apart by comparing against
                            // GetSplitMenuKeyTip.
                            KeyTip keyTip = new KeyTip(docurrentItem, KeyTip.GetSplitMenuKeyTip(docurrentItem));
                            if (keyTip.Text != string.Empty)
                            {
                                if (keyTips.ContainsKey(keyTip.Text))
                                {
                                    keyTips.Remove(keyTip.Text);
                                }

                                keyTips.Add(keyTip.Text, keyTip);
                            }
                        }
                    }
                    else if (docurrentItem != null && docurrentItem is ButtonPanel)
                    {
                        // A ButtonPanel re-enables recursion and also requests the launcher pass
                        // over logical children at the end.
                        addKeyTip = true;
                        isLauncher = true;
                    }
                }
            }
            else
            {
                // Add items from concrete children elements
                foreach (object child in LogicalTreeHelper.GetChildren(root))
                {
                    UIElement docurrentItem = child as UIElement;
                    if (docurrentItem != null)
                    {
                        // The order of these checks matters: a key-tipped child clears addKeyTip,
                        // then a ButtonPanel or a RibbonBar outside a QuickAccessToolBar sets it
                        // again.
                        if (KeyTip.HasKeyTip(docurrentItem))
                        {
                            addKeyTip = false;
                        }

                        if (docurrentItem is ButtonPanel)
                        {
                            addKeyTip = true;
                            isLauncher = true;
                        }

                        if (docurrentItem is RibbonBar && !((docurrentItem as FrameworkElement).Parent is QuickAccessToolBar))
                        {
                            addKeyTip = true;
                        }

                        // RibbonBar hack: in first level keytips we need to access ribbonbar keytip(attached dependency property)
                        // and in another levels we need to access to collapsed element keytip(attached dependency property too)
                        RibbonBar ribbonBar = docurrentItem as RibbonBar;
                        // The collapsed tip is added only for a visible bar whose
                        // KeyTipOnCollapsed is non-empty.
                        if (ribbonBar != null && ribbonBar.Visibility == Visibility.Visible && ribbonBar.KeyTipOnCollapsed != string.Empty)
                        {
                            KeyTip keyTip0 = new KeyTip(docurrentItem, ribbonBar.KeyTipOnCollapsed);
                            if (keyTips.ContainsKey(keyTip0.Text))
                            {
                                keyTips.Remove(keyTip0.Text);
                            }

                            keyTips.Add(keyTip0.Text, keyTip0);
                        }

                        if (docurrentItem.Visibility == Visibility.Visible && KeyTip.HasKeyTip(docurrentItem))
                        {
                            // A RibbonGalleryItem adds no tip of its own, but the SplitMenuButton
                            // check below still runs for it.
                            if (!(docurrentItem is RibbonGalleryItem))
                            {
                                KeyTip keyTip = new KeyTip(docurrentItem, KeyTip.GetKeyTip(docurrentItem));

                                if (keyTips.ContainsKey(keyTip.Text))
                                {
                                    keyTips.Remove(keyTip.Text);
                                }

                                keyTips.Add(keyTip.Text, keyTip);
                            }

                            if (docurrentItem is SplitMenuButton)
                            {
                                KeyTip keyTip = new KeyTip(docurrentItem, KeyTip.GetSplitMenuKeyTip(docurrentItem));
                                if (keyTip.Text != string.Empty)
                                {
                                    if (keyTips.ContainsKey(keyTip.Text))
                                    {
                                        keyTips.Remove(keyTip.Text);
                                    }

                                    keyTips.Add(keyTip.Text, keyTip);
                                }
                            }
                        }
                    }
                    else if (child != null && child is ButtonPanel)
                    {
                        addKeyTip = true;
                        isLauncher = true;
                    }
                }

                // Ribbon Menu items
                if (root is ApplicationMenu && ((ApplicationMenu)root).ApplicationItems != null)
                {
                    // An ApplicationMenu also contributes the visible, key-tipped entries of
                    // ApplicationItems, which are not among its logical children walked above.
                    foreach (object child in ((ApplicationMenu)root).ApplicationItems)
                    {
                        UIElement docurrentItem = child as UIElement;
                        if (docurrentItem != null && (docurrentItem.Visibility == Visibility.Visible && KeyTip.HasKeyTip(docurrentItem)))
                        {
                            KeyTip keyTip = new KeyTip(docurrentItem, KeyTip.GetKeyTip(docurrentItem));

                            if (keyTips.ContainsKey(keyTip.Text))
                            {
                                keyTips.Remove(keyTip.Text);
                            }

                            keyTips.Add(keyTip.Text, keyTip);
                        }
                    }
                }

                if (root is RibbonGallery && ((RibbonGallery)root).MenuItems != null)
                {
                    // Likewise a RibbonGallery contributes its visible, key-tipped MenuItems.
                    foreach (object child in ((RibbonGallery)root).MenuItems)
                    {
                        UIElement docurrentItem = child as UIElement;
                        if (docurrentItem != null && (docurrentItem.Visibility == Visibility.Visible && KeyTip.HasKeyTip(docurrentItem)))
                        {
                            KeyTip keyTip = new KeyTip(docurrentItem, KeyTip.GetKeyTip(docurrentItem));

                            if (keyTips.ContainsKey(keyTip.Text))
                            {
                                keyTips.Remove(keyTip.Text);
                            }

                            keyTips.Add(keyTip.Text, keyTip);
                        }
                    }
                }

                // Add alt for only Ribbon 1'st level collapsed bar.
                if (root is RibbonBar)
                {
                    RibbonBar bar = root as RibbonBar;
                    // The bar's own tip enters this level only when the bar is visible, collapsed
                    // and has its drop-down open, the state the collapsed-element branch of
                    // GeneralInvoke creates before gathering.
                    if (bar != null && bar.Visibility == Visibility.Visible && bar.PanelState == RibbonPanelState.Collapsed && bar.DropDownButton != null && bar.DropDownButton.IsDropDownOpen)
                    {
                        KeyTip keyTip = new KeyTip(bar, KeyTip.GetKeyTip(bar));
                        if (keyTips.ContainsKey(keyTip.Text))
                        {
                            keyTips.Remove(keyTip.Text);
                        }

                        keyTips.Add(keyTip.Text, keyTip);
                    }

                    // Every bar item that is the SourceElement of a quick-access command entry
                    // records its tab's index on the QuickAccessToolBar item at the same position
                    // i; e.g. a button on the third tab gets index 2.
                    foreach (RibbonTab tabitem in this.Items)
                    {
                        foreach (RibbonBar ribbonBarItem in tabitem.Items)
                        {
                            foreach (object child in ribbonBarItem.Items)
                            {
                                if (this.QuickAccessToolBar != null && this.QuickAccessToolBar.InternalCommandManager != null && this.QuickAccessToolBar.InternalCommandManager.Items != null)
                                {
                                    for (int i = 0; i < this.QuickAccessToolBar.InternalCommandManager.Items.Count; i++)
                                    {
                                        if (this.QuickAccessToolBar.InternalCommandManager.Items[i].SourceElement == child)
                                        {
                                            QATCustomizationDialog.SetItemTabIndex(this.QuickAccessToolBar.Items[i] as System.Windows.DependencyObject, this.Items.IndexOf(tabitem));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Add items for ribbon control external
                if (object.Equals(root, this.TabPanelItem))
                {
                    // When the root is the tab panel, the panel's own key tip is added to the
                    // level.
                    KeyTip keyTip = new KeyTip(root, KeyTip.GetKeyTip(root));
                    if (keyTips.ContainsKey(keyTip.Text))
                    {
                        keyTips.Remove(keyTip.Text);
                    }

                    keyTips.Add(keyTip.Text, keyTip);
                }
            }

            // Avoid level duplication items in collection if split(dropdown) button is not in dropdown state
            if ((root is DropDownButton && !((DropDownButton)root).IsDropDownOpen) || (root is SplitButton && !((SplitButton)root).IsDropDownOpen))
            {
                addKeyTip = false;
            }

            // Search alt in the child elements
            if (addKeyTip)
            {
                // Add each item to collection view
                if (root is ItemsControl && ((ItemsControl)root).ItemsSource != null)
                {
                    // Recursion passes only visible children; for data-bound controls the items
                    // themselves, not generated containers, are passed, so plain data items are
                    // skipped.
                    foreach (object currentItem in ((ItemsControl)root).Items)
                    {
                        UIElement child = currentItem as UIElement;
                        if (child != null && (child.Visibility == Visibility.Visible))
                        {
                            this.FindKeyTips(ref keyTips, child);
                        }
                    }
                }
                else
                {
                    // Add each concrete child element
                    foreach (object child in LogicalTreeHelper.GetChildren(root))
                    {
                        UIElement uiChild = child as UIElement;
                        if (uiChild != null && (uiChild.Visibility == Visibility.Visible))
                        {
                            this.FindKeyTips(ref keyTips, uiChild);
                        }
                    }
                }
            }

            // The launcher pass can visit children already walked above; any duplicate tips are
            // resolved by the replace-on-duplicate rule.
            if (isLauncher)
            {
                foreach (object child in LogicalTreeHelper.GetChildren(root))
                {
                    UIElement childUI = child as UIElement;
                    if (childUI != null && (childUI.Visibility == Visibility.Visible))
                    {
                        this.FindKeyTips(ref keyTips, childUI);
                    }
                }
            }
        }

        /// <summary>
        /// Method for Update KeyTips for specified element
        /// </summary>
        /// <param name="rootKeyTip">The Key tip.</param>
        /// <returns>Returns true if found alt for child elements</returns>
        private bool UpdateKeyTips(ref KeyTip rootKeyTip)
        {
            // A fresh dictionary is built on each call, so a level never keeps entries from an
            // earlier visit.
            Dictionary<string, KeyTip> keyTips = new Dictionary<string, KeyTip>();
            UIElement root = rootKeyTip.Host;
            this.FindKeyTips(ref keyTips, root);

            // SubLevel is replaced only when tips were found; e.g. a drop-down whose children
            // carry "A" and "B" gets a two-entry SubLevel and true, while one without tips returns
            // false and keeps its old SubLevel.
            if (keyTips.Count > 0)
            {
                rootKeyTip.SubLevel = keyTips;
                return true;
            }

            return false;
        }
    }
}
