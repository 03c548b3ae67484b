/*
 * Implements the Ribbon's backstage opening and closing and the handlers for its minimize and
 * Quick Access Toolbar (QAT) commands. ShowBackStageInternal raises a cancelable opening event. It
 * then unchecks the selected tab and, for most visual styles, hides the tab panel, QAT and visible
 * context groups. It disables the QAT and toggle button, hides native-window hosts and the status
 * bar, and records what it changed in closedContextgroups, collapsedElements, isQATVisible and
 * isStatusBarCollapsedByBackStage. HideBackStageInternal replays those records in reverse and
 * clears them, so every opening must be paired with a closing. The QAT handlers place the toolbar
 * above or below, open the customization dialog, and add or remove items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Syncfusion.Windows.Shared;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Implementation of Microsoft Office 2007 Ribbon Control.
    /// </summary>
    public partial class Ribbon : Selector,IDisposable
    {
        /// <summary>
        /// Acts only when the ribbon window, its backstage, the backstage button and the backstage
        /// content all exist and the content is not yet visible, so a second call while the
        /// backstage is open does nothing.
        /// </summary>
        internal void ShowBackStageInternal()
        {          
            // Set before the guard, so it is true even when nothing opens; HideSelectedTab clears
            // it again when it moves an Adorner-state ribbon to Hide.
            m_cancelAdornerState = true;
            if (this.m_ribbonWindow != null && this.m_ribbonWindow.BackStage != null && this.BackStageButton != null && this.m_ribbonWindow.BackStageContent != null && this.m_ribbonWindow.BackStageContent.Visibility != Visibility.Visible)
            {
                CancelEventArgs args = new CancelEventArgs();
                // The opening event is raised before any visual change, so a handler that cancels
                // leaves nothing to undo.
                FireBackStageOpening(args);
                if (!args.Cancel)
                {
                    this.HideSelectedTab();
                    this.m_ribbonWindow.ShowBackStage();
                    // For every style except the three Office2010 styles, Metro and Transparent,
                    // the tab strip, QAT and context groups are hidden. HideBackStageInternal
                    // tests the same list to restore them, so both conditions must change
                    // together.
                    if (SkinStorage.GetVisualStyle(this) != "Office2010Blue" && SkinStorage.GetVisualStyle(this) != "Office2010Black" && SkinStorage.GetVisualStyle(this) != "Office2010Silver" && SkinStorage.GetVisualStyle(this) != "Metro" && SkinStorage.GetVisualStyle(this) != "Transparent" && m_TabPanel != null)
                    {
                        m_TabPanel.Visibility = Visibility.Hidden;
                        if (this.QuickAccessToolBar != null && this.QuickAccessToolBar.Visibility == Visibility.Visible)
                        {
                            this.QuickAccessToolBar.Visibility = Visibility.Hidden;
                            // False records that the backstage hid the QAT; HideBackStageInternal
                            // shows the QAT again only while this is false.
                            isQATVisible = false;
                        }
                        foreach (ContextTabGroup group in this.ContextTabGroups)
                        {
                            if (group.IsGroupVisible)
                            {
                                // Only groups visible at this moment are recorded, so groups that
                                // were already hidden stay hidden after closing.
                                closedContextgroups.Add(group);
                                group.IsGroupVisible = false;
                            }
                        }
                    }
                    this.m_ribbonWindow.BackStage.GetCurrentSelectedTabItem();
                    ChangeEnableQATandToggleButton(false);
                    Window wnd = Window.GetWindow(this);
                    // Collects the HwndHosts inside the backstage before the walk below, which
                    // leaves those hosts visible; the order of these two calls matters.
                    hwndhostcollection = VisualUtils.EnumChildrenOfType(this.BackStage, typeof(HwndHost));                
                    // Starts at the owning Window, so hosts anywhere in the window's visual tree
                    // are visited, not only those inside the ribbon.
                    CollapseWindowsFormsHosts(wnd);
                    if (this.m_ribbonWindow != null && this.m_ribbonWindow.StatusBar != null)
                    {
                        this.m_ribbonWindow.StatusBar.Visibility = Visibility.Hidden;
                        // The flag makes closing restore only a status bar that this code hid.
                        isStatusBarCollapsedByBackStage = true;
                    }
                    // If the backstage's key tips were marked open, they are shown again for the
                    // newly displayed content.
                    if (this.m_ribbonWindow.BackStage.IsKeytipOpen)
                    {
                        this.m_ribbonWindow.BackStage.ShowKeyTips();
                    }
                    FireBackStageOpened();
                }
                else
                {
                    // Cancelled: the button is set back to closed so it matches the backstage,
                    // which stays hidden.
                    this.BackStageButton.IsOpen = false;
                }
            }
        }
        /// <summary>
        /// Raised only after all hiding and disabling above is done.
        /// </summary>
        internal void FireBackStageOpened()
        {
            if (this.BackStageOpened != null)
            {
                this.BackStageOpened(this, new EventArgs());
            }           
        }
        /// <summary>
        /// Fires BackStageOpening event.
        /// </summary>
        /// <param name="e"></param>
        protected void FireBackStageOpening(CancelEventArgs e)
        {
            // Handlers receive the same CancelEventArgs the caller then reads, so setting Cancel
            // stops the opening.
            if (this.BackStageOpening != null)
            {
                this.BackStageOpening(this, e);
            }
        }
        /// <summary>
        /// Recursively walks the visual tree from parent. At a WindowsFormsHost or HwndHost it
        /// handles the host and returns without visiting its children. Hosts that are not the
        /// backstage's own WindowsFormsHost or WebBrowser and are not already collapsed get their
        /// visibility recorded in collapsedElements, then are hidden. HideBackStageInternal later
        /// restores them.
        /// </summary>
        internal void CollapseWindowsFormsHosts(DependencyObject parent)
        {
            FrameworkElement elem = parent as FrameworkElement;
            if (elem != null)
            {
                // WebBrowser and WindowsFormsHost both derive from HwndHost, so this also catches
                // both kinds of host.
                if (parent is WindowsFormsHost || parent is HwndHost)
                {
                   // A host counts as outside the backstage when it differs from the
                   // WindowsFormsHost, or for other HwndHosts from the WebBrowser, that
                   // VisualUtils.FindDescendant returns for the backstage. Collapsed hosts are
                   // skipped so they are neither recorded nor changed.
                   if (((parent is WindowsFormsHost && (VisualUtils.FindDescendant(this.BackStage, typeof(WindowsFormsHost)) == null || !(VisualUtils.FindDescendant(this.BackStage, typeof(WindowsFormsHost)) as WindowsFormsHost).Equals((WindowsFormsHost)parent))) ||
                        (parent is HwndHost && (VisualUtils.FindDescendant(this.BackStage, typeof(WebBrowser)) == null || !(VisualUtils.FindDescendant(this.BackStage, typeof(WebBrowser)) as WebBrowser).Equals((HwndHost)parent)))) && elem.Visibility != Visibility.Collapsed)
                   {
                     
                            // These flags are set only once, while still null, on the first
                            // visible outside host of each kind. They gate the branches below that
                            // re-show the backstage's own host.
                            if (!WFHvisible.HasValue && elem is WindowsFormsHost && elem.Visibility == Visibility.Visible)
                            {
                                WFHvisible = true;
                            }
                            if (!browserVisible.HasValue && elem is WebBrowser && elem.Visibility == Visibility.Visible)
                            {
                                browserVisible = true;
                            } 
                        // With m_dockhwndhost set, Visible is recorded whatever the current value,
                        // so closing makes the host Visible. A Hidden host recorded here becomes
                        // Visible after the backstage closes.
                        if(m_dockhwndhost)
                        {
                            collapsedElements.Add(elem, Visibility.Visible);
                        }
                        else
                        {
                            collapsedElements.Add(elem, elem.Visibility);
                        }
                                           // Hosts inside the backstage's own HwndHost list are
                                           // recorded but left visible.
                                           if (hwndhostcollection == null || (hwndhostcollection != null && !hwndhostcollection.Contains(elem)))
                        {
                            elem.Visibility = Visibility.Hidden;
                        }                  
                   }               
                    // If winform is present inside backstage it should be collapsed and visible.
                    if ((VisualUtils.FindDescendant(this.BackStage, typeof(WindowsFormsHost)) != null) && (VisualUtils.FindDescendant(this.BackStage, typeof(WindowsFormsHost)) as WindowsFormsHost).Equals(parent) && WFHvisible.HasValue && WFHvisible.Value == true)
                    {
                        // The backstage's own WindowsFormsHost is set Hidden if it was Visible,
                        // recorded if not yet recorded, then made Visible. Worked case: a Visible
                        // host is recorded as Hidden, shown now, and set back to Hidden on close.
                        if (elem.Visibility == Visibility.Visible)
                        {
                            elem.Visibility = Visibility.Hidden;
                        }
                        if (!collapsedElements.ContainsKey(elem))
                        {
                            collapsedElements.Add(elem, elem.Visibility);
                        }
                        elem.Visibility = Visibility.Visible;
                    }                  
                    // Same sequence for the backstage's WebBrowser; the cast is valid because
                    // parent is already known to be an HwndHost or a WindowsFormsHost, which
                    // derives from HwndHost.
                    if ((VisualUtils.FindDescendant(this.BackStage, typeof(WebBrowser)) != null) && (VisualUtils.FindDescendant(this.BackStage, typeof(WebBrowser)) as WebBrowser).Equals((HwndHost)parent) && browserVisible.HasValue && browserVisible.Value == true)
                    {
                        if (elem.Visibility == Visibility.Visible)
                        {
                            elem.Visibility = Visibility.Hidden;
                        }
                        if (!collapsedElements.ContainsKey(elem))
                        {
                            collapsedElements.Add(elem, elem.Visibility);
                        }
                        elem.Visibility = Visibility.Visible;
                    }
                    // Hosts are leaves for this walk; their children are never visited.
                    return;
                }
            }
            // Elements that are not hosts, and non-FrameworkElement nodes, only pass the walk on
            // to their visual children.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                CollapseWindowsFormsHosts(VisualTreeHelper.GetChild(parent, i));
            }
        }
        /// <summary>
        /// Both branches assign state to IsEnabled on the QAT and the ribbon toggle button,
        /// skipping either one when it is null. Opening passes false and closing passes true.
        /// </summary>
        private void ChangeEnableQATandToggleButton(bool state)
        {
            if (state)
            {
                if (this.QuickAccessToolBar != null)
                    this.QuickAccessToolBar.IsEnabled = state;
                if (ribbonToggleButton != null)
                    ribbonToggleButton.IsEnabled = state;
            }
            else
            {
                if (this.QuickAccessToolBar != null)
                    this.QuickAccessToolBar.IsEnabled = state;
                if (ribbonToggleButton != null)
                    ribbonToggleButton.IsEnabled = state;
            }
        }
        /// <summary>
        /// Unchecks the selected tab's button. When ContainerFromItem yields no RibbonTab, the item
        /// at SelectedIndex is used if it is itself a RibbonTab. A ribbon in Adorner state is
        /// switched to Hide, and m_cancelAdornerState is cleared first.
        /// </summary>
        private void HideSelectedTab()
        {
            if (this.SelectedItem != null)
            {
                RibbonTab tabSelected = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as RibbonTab;
                if (tabSelected != null)
                {
                    tabSelected.m_tabButton.IsChecked = false;
                    if (this.RibbonState == RibbonState.Adorner)
                    {
                        m_cancelAdornerState = false;
                        this.RibbonState = RibbonState.Hide;
                    }
                }
                else
                {
                    tabSelected = this.Items[this.SelectedIndex] as RibbonTab;
                    if (tabSelected != null)
                    {
                        tabSelected.m_tabButton.IsChecked = false;
                        if (this.RibbonState == RibbonState.Adorner)
                        {
                            m_cancelAdornerState = false;
                            this.RibbonState = RibbonState.Hide;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Climbs visual parents until an AdornerDecorator is reached, so the element must have
        /// such an ancestor. It returns the adorner layer found from the decorator's first visual
        /// child.
        /// </summary>
        private static AdornerLayer GetCurrentAdoner(UIElement element)
        {
            UIElement parent = element;
            do
            {
                parent = (UIElement)VisualTreeHelper.GetParent(parent);
            }
            while (!(parent is AdornerDecorator));

            return AdornerLayer.GetAdornerLayer(((UIElement)VisualTreeHelper.GetChild(parent, 0)));
        }
        /// <summary>
        /// Hides the backstage.
        /// </summary>
        public void HideBackStage()
        {
            // Does no hiding itself: it clears showBackStage and closes the backstage button, and
            // does nothing when the window or button is missing.
            showBackStage = false;
            if (this.m_ribbonWindow != null && this.BackStageButton != null)
            {
                this.BackStageButton.IsOpen = false;
            }
        }
        internal void HideBackStageInternal()
        {
            // Mirrors ShowBackStageInternal's guard but requires the content to be visible, so
            // closing an already closed backstage does nothing.
            if (this.m_ribbonWindow != null && this.m_ribbonWindow.BackStage != null && this.BackStageButton != null && this.m_ribbonWindow.BackStageContent != null && this.m_ribbonWindow.BackStageContent.Visibility == Visibility.Visible)
            {
                CancelEventArgs args = new CancelEventArgs();
                FireBackStageClosing(args);
                if (!args.Cancel)
                {
                    this.m_ribbonWindow.HideBackStage();
                    // Same style list as in ShowBackStageInternal, so only what opening hid is
                    // shown again.
                    if (SkinStorage.GetVisualStyle(this) != "Office2010Blue" && SkinStorage.GetVisualStyle(this) != "Office2010Black" && SkinStorage.GetVisualStyle(this) != "Office2010Silver" && SkinStorage.GetVisualStyle(this) != "Metro" && SkinStorage.GetVisualStyle(this) != "Transparent" && m_TabPanel != null)
                    {
                        m_TabPanel.Visibility = Visibility.Visible;
                        if (this.QuickAccessToolBar != null && !isQATVisible)
                        {
                            this.QuickAccessToolBar.Visibility = Visibility.Visible;
                            isQATVisible = true;
                        }
                        // The selected tab is saved before the recorded context groups are made
                        // visible, then reapplied with IsSelected false on the current tab and
                        // true on the saved one. The same tab ends up selected.
                        RibbonTab tab = this.SelectedTabItem;        
                        foreach (ContextTabGroup group in this.closedContextgroups)
                        {                       
                            group.IsGroupVisible = true;                        
                        }
                        this.closedContextgroups.Clear();
                        if (this.SelectedTabItem != null)
                        {
                            this.SelectedTabItem.SetValue(Selector.IsSelectedProperty, false);
                            this.SelectedTabItem = tab;
                            this.SelectedTabItem.SetValue(Selector.IsSelectedProperty, true);
                            this.SelectedItem = tab;                           
                        }
                    }
                    // Runs for every style, but rechecks the tab button only for an expanded
                    // ribbon.
                    ShowSelectedTab();
                    ChangeEnableQATandToggleButton(true);
                    // Each recorded host gets back its recorded visibility; clearing afterwards
                    // lets the next opening start from an empty record.
                    foreach (KeyValuePair<FrameworkElement, Visibility> pair in collapsedElements)
                    {
                        pair.Key.Visibility = pair.Value;
                    }
                    collapsedElements.Clear();
                    if (this.m_ribbonWindow!=null && this.m_ribbonWindow.StatusBar != null && isStatusBarCollapsedByBackStage)
                    {
                        this.m_ribbonWindow.StatusBar.Visibility = Visibility.Visible;
                        isStatusBarCollapsedByBackStage = false;
                    }
                    // The closed event fires after all restoring, and before m_cancelAdornerState
                    // and the key-tip flag are reset.
                    FireBackStageClosed();
                    m_cancelAdornerState = false;
                    // Clearing the flag keeps the next opening from re-showing key tips.
                    if (this.m_ribbonWindow.BackStage.IsKeytipOpen)
                    {
                        this.m_ribbonWindow.BackStage.IsKeytipOpen = false;                       
                    }
                }
                else
                {
                    // Cancelled: the button is set back to open because the backstage stays
                    // visible.
                    this.BackStageButton.IsOpen = true;
                }
            }
        }
      
        internal virtual void FireBackStageClosed()
        {
            if (this.BackStageClosed != null)
            {
                // Raised with a new, empty EventArgs.
                this.BackStageClosed(this, new EventArgs());
            }            
        }
        /// <summary>
        /// Fires BackStageClosing event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void FireBackStageClosing(CancelEventArgs e)
        {
            // Handlers can set Cancel on e to keep the backstage open.
            if (this.BackStageClosing != null)
            {
                this.BackStageClosing(this, e);
            }
        }
        /// <summary>
        /// Acts only when RibbonState is Expand, so a minimized ribbon stays collapsed after the
        /// backstage closes. It finds the tab the same way HideSelectedTab does and checks its
        /// button.
        /// </summary>
        private void ShowSelectedTab()
        {
            if (this.RibbonState == RibbonState.Expand)
            {
                if (this.SelectedItem != null)
                {
                    RibbonTab tabSelected = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as RibbonTab;
                    if (tabSelected != null)
                    {
                        tabSelected.m_tabButton.IsChecked = true;
                    }
                    else
                    {
                        tabSelected = this.Items[this.SelectedIndex] as RibbonTab;
                        if (tabSelected != null)
                        {
                            tabSelected.m_tabButton.IsChecked = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Turning ShowCustomizeRibbon on always enables the more-commands button at full opacity.
        /// Turning it off dims it to 0.5 and disables it only when IsQATCustomizationEnabled is
        /// also off, so either setting keeps the button usable.
        /// </summary>
        private static void OnShowCustomizeRbbon(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Ribbon ribbon = d as Ribbon;
            if (ribbon.QuickAccessToolBar != null)
            {
                if (ribbon.ShowCustomizeRibbon)
                {
                    ribbon.QuickAccessToolBar.m_moreCommands.IsEnabled = true;
                    ribbon.QuickAccessToolBar.m_moreCommands.Opacity = 1.0;
                }
                else
                {
                    if (!ribbon.IsQATCustomizationEnabled)
                    {
                        ribbon.QuickAccessToolBar.m_moreCommands.IsEnabled = false;
                        ribbon.QuickAccessToolBar.m_moreCommands.Opacity = 0.5;
                    }
                }
            }
        }
        /// <summary>
        /// Switching QAT customization off collapses the QAT menu items and disables the
        /// more-commands button unless ShowCustomizeRibbon is on. Switching it on shows both at
        /// full opacity.
        /// </summary>
        private static void OnIsQATCustomizationEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Ribbon ribbon = d as Ribbon;
            if (ribbon.QuickAccessToolBar != null)
            {
                if (!ribbon.IsQATCustomizationEnabled)
                {
                    ribbon.QuickAccessToolBar.m_qatMenuItemsControl.Visibility = Visibility.Collapsed;
                    if (!ribbon.ShowCustomizeRibbon)
                    {
                        ribbon.QuickAccessToolBar.m_moreCommands.IsEnabled = false;
                        ribbon.QuickAccessToolBar.m_moreCommands.Opacity = 0.5;
                    }                        
                }
                else
                {
                    ribbon.QuickAccessToolBar.m_qatMenuItemsControl.Visibility = Visibility.Visible;
                    ribbon.QuickAccessToolBar.m_moreCommands.IsEnabled = true;
                    ribbon.QuickAccessToolBar.m_moreCommands.Opacity = 1.0;
                }
            }
        }       
        private static void OnActiveColorSchemeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Invokes more commands item of QAT.
        /// </summary>
        public void ShowCustomizationDialog()
        {
            // Runs when either customization setting is on. It finds PART_MoreCommands in the QAT
            // template and invokes it through its automation peer's Invoke pattern, as a click
            // would. Nothing happens when the template part is not found.
            if (this.IsQATCustomizationEnabled || ShowCustomizeRibbon)
            {
                RibbonButton moreButton = this.QuickAccessToolBar.Template.FindName("PART_MoreCommands", this.QuickAccessToolBar) as RibbonButton;
                if (moreButton != null)
                {
                    IInvokeProvider pattern = new RibbonButtonAutomationPeer(moreButton).GetPattern(PatternInterface.Invoke) as IInvokeProvider;
                    if (pattern != null)
                    {
                        pattern.Invoke();
                    }
                }
            }
        }
        private void CanProcessMinimizeCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Minimize is always available.
            e.CanExecute = true;
        }
        private void ProcessMinimizeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // isCheckedToggleButton is true only around the HideKeyTips call.
            this.MinimizeRibbon();
            this.isCheckedToggleButton = true;
            HideKeyTips();
            this.isCheckedToggleButton = false;
        }
        private void CanProcessPlaceQATAboveCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // HasGeometry also tracks placement: PlaceQATAbove sets it true and PlaceQATBelow sets
            // it false. Each command is enabled only when the QAT exists and sits in the other
            // position.
            if (this.QuickAccessToolBar != null && !this.QuickAccessToolBar.HasGeometry)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }
        private void ProcessPlaceQATAboveCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // IsQATBelow ends false either way; HasGeometry is set true only when the QAT was
            // below.
            if (!this.IsQATBelow)
            {
                this.IsQATBelow = false;
            }
            else
            {
                this.IsQATBelow = false;
                this.QuickAccessToolBar.HasGeometry = true;
            }
        }
        private void CanProcessPlaceQATBelowCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.QuickAccessToolBar != null && this.QuickAccessToolBar.HasGeometry)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }
        private void ProcessPlaceQATBelowCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // IsQATBelow ends true in every branch, and HasGeometry then becomes false.
            if (this.IsQATBelow)
            {
                this.IsQATBelow = true;
            }
            else
            {
                this.IsQATBelow = true;
            }
            if (this.IsQATBelow)
            {
                this.QuickAccessToolBar.HasGeometry = false;
            }
        }
        private void CanProcessQATMoreCommandsCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // More Commands is available whenever a QAT exists.
            if (this.QuickAccessToolBar != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }
        private void ProcessQATMoreCommandsCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // A handler can cancel the dialog through the opening event; the closed event fires
            // after the dialog whether it was accepted or not.
            CancelEventArgs args = new CancelEventArgs();
            FireQATCustomizeDialogOpening(args);
            if (!args.Cancel)
            {
                // Climbs logical parents to the root, or to the first Page on the way, to read the
                // active color scheme there.
                FrameworkElement element = Parent as FrameworkElement;
                while (element != null)
                {
                    if (element.Parent == null || element is Page)
                    {
                        break;
                    }
                    element = element.Parent as FrameworkElement;
                }
                SolidColorBrush brush = null;
                if (element != null)
                {
                    brush = SkinManager.GetActiveColorScheme(element) as SolidColorBrush;
                }
                // Only a SolidColorBrush updates m_blendColor; otherwise the previous blend color
                // is passed to the dialog.
                if (brush != null)
                {
                    m_blendColor = brush.Color;
                }
                AttachQATIndexes();
                QATCustomizationDialog QATDlg = new QATCustomizationDialog(this.IsQATBelow, SkinStorage.GetVisualStyle(this), m_blendColor, this);
                if (this.m_ribbonWindow != null)
                {
                    // With the ribbon window as owner, the modal dialog stays above that window
                    // and uses its flow direction.
                    QATDlg.Owner = this.m_ribbonWindow;
                    QATDlg.FlowDirection = m_ribbonWindow.FlowDirection;

                }
                // The context menu's last captured element is closed, along with any drop-down and
                // popups, before the modal dialog is shown.
                FrameworkElement element2 = RibbonContextMenu.LastCapturedElement;
                if (element2 != null)
                {
                    if (element2 is RibbonItemsControl)
                    {
                        (element2 as RibbonItemsControl).IsDropDownOpen = false;
                    }
                    CloseAllPopups(element2);
                }
                QATDlg.ShowDialog();
                // On acceptance, the dialog's checkbox picks the placement, and the matching
                // ribbon command runs with this ribbon as its target.
                if (QATDlg.DialogResult.Value == true)
                {
                    if (QATDlg.PART_chkShowQATBelow.IsChecked.Value == true)
                    {
                        RibbonCommands.PlaceQATBelow.Execute(null, this);
                    }
                    else
                    {
                        RibbonCommands.PlaceQATAbove.Execute(null, this);
                    }
                    this.QuickAccessToolBar.UpdateLayout();
                }
                FireQATCustomizeDialogClosed();
            }
        }      
        private void CanProcessAddToQATCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.QuickAccessToolBar != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }
        /// <summary>
        /// Returns the first context group whose RibbonTabs contains the tab, or null when none
        /// does.
        /// </summary>
        private ContextTabGroup GetRibbonConetextGroup(RibbonTab tab)
        {
            foreach (ContextTabGroup group in this.ContextTabGroups)
            {
                if (group.RibbonTabs.Contains(tab))
                {
                    return group;
                }
            }
            return null;
        }
        /// <summary>
        /// Attaches header and QAT indexes before adding, then picks the element to add.
        /// </summary>
        private void ProcessAddToQATCommand(object sender, ExecutedRoutedEventArgs e)
        {
            AttachIndexHeaders();
            AttachQATIndexes();
           FrameworkElement element = null;
            // A RibbonBar in Popup state or a SplitButton adds the whole control named by Source;
            // otherwise the clicked OriginalSource is added.
            if (e.Source is RibbonBar && (e.Source as RibbonBar).PanelState == PanelState.Popup || e.Source is SplitButton)
            {
                element = e.Source as FrameworkElement;
            }
            else
            {
                element = e.OriginalSource as FrameworkElement;

            }
            if (element != null)
            {
                // raiseItemChangedEvent is true only while the item is added and the popups are
                // closed.
                this.raiseItemChangedEvent = true;
                // Inside a DropDownButton that is a group, the DropDownButton itself is added
                // instead of the item.
                if (element.Parent is DropDownButton)
                {
                    if (!(element.Parent as DropDownButton).IsGroup)
                    {
                        AddItemToQAT(element);
                    }
                    else
                    {
                        FrameworkElement element1 = element.Parent as FrameworkElement;
                        AddItemToQAT(element1);
                    }
                }
                else
                {
                    AddItemToQAT(element);
                }
                FrameworkElement element2 = RibbonContextMenu.LastCapturedElement;
                if (element2 != null)
                {
                    if (element2 is RibbonItemsControl)
                    {
                        (element2 as RibbonItemsControl).IsDropDownOpen = false;
                    }
                    CloseAllPopups(element2);
                }
                this.raiseItemChangedEvent = false; 
                // NeedItemWrap is flipped false then true so the value really changes even when it
                // was already true. The layout and item-state updates then run on the new item
                // set.
                this.QuickAccessToolBar.NeedItemWrap = false;
                this.QuickAccessToolBar.NeedItemWrap = true;
                this.QuickAccessToolBar.UpdateLayout();
                this.QuickAccessToolBar.UpdateQATItemsState();
                this.QuickAccessToolBar.InvalidateArrange();
                this.QuickAccessToolBar.InvalidateMeasure();
                this.QuickAccessToolBar.NeedItemWrap = true;
            }
            // Runs even when no element was found, so the menu item checks always follow the
            // current QAT items.
            CheckQATMenuItems(this.QuickAccessToolBar.Items);
        }
        private void CanProcessRemoveFromQATCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Remove is always available; the handler itself checks that the source is a QAT item.
            e.CanExecute = true;
        }
        private void ProcessRemoveFromQATCommand(object sender, ExecutedRoutedEventArgs e)
        {
            AttachQATIndexes();
            // Acts only when OriginalSource is one of the QAT's items.
            if (e.OriginalSource != null && this.QuickAccessToolBar.Items.Contains(e.OriginalSource))
            {
                // Copies the items before removal; the copy is the old list in the
                // collection-changed event.
                ArrayList items = new ArrayList(this.QuickAccessToolBar.Items);
                // For each menu item with a synchronized key present in
                // SynchronizedItemCollection, the source's Command is stored in the item's Tag. It
                // is added to QATCommands under that key unless the key already exists.
                foreach (RibbonButton item in this.QuickAccessToolBar.QATMenuItems)
                {
                    string str = RibbonCommandManager.GetSynchronizedItem(item);
                    Dictionary<string, FrameworkElement> dictionary = RibbonCommandManager.SynchronizedItemCollection;
                    if (str != null && dictionary.ContainsKey(str))
                    {
                        FrameworkElement element = dictionary[str];
                        if (element is ICommandSource)
                        {
                            item.Tag = (element as ICommandSource).Command;
                            if (!QuickAccessToolBar.QATCommands.ContainsKey(str))
                            {
                                QuickAccessToolBar.QATCommands.Add(str, (element as ICommandSource).Command);
                            }
                        }
                    }
                }
                UIElement element2 = e.OriginalSource as UIElement;
                // The tracking entry for the clone is fetched before RemoveQATItemFireQATRemoved
                // runs. Only when it exists are OnQATItemRemoved and the collection-changed event
                // raised.
                QuickAccessToolBarItem item2 = this.QuickAccessToolBar.InternalCommandManager.GetItemByClone(element2);
                this.QuickAccessToolBar.RemoveQATItemFireQATRemoved(e.OriginalSource);
                if (item2 != null)
                {
                    IList list = this.QuickAccessToolBar.QATMenuItems;
                    this.QuickAccessToolBar.OnQATItemRemoved(item2.QATUIElement, item2.SourceElement, item2.QATUIElement);
                    this.FireQATItemsCollectionChanged(new QATItemsCollectionChangedEventArgs(items, list, QATItemsContainer.QAT, QATAction.Remove));

                }
                // Same false-then-true flip as when adding, so the QAT rewraps its remaining
                // items.
                this.QuickAccessToolBar.NeedItemWrap = false;
                this.QuickAccessToolBar.NeedItemWrap = true;
            }
            CheckQATMenuItems(this.QuickAccessToolBar.Items);
            // Closes popups starting from the removed element, even when it was not a QAT item.
            CloseAllPopups(e.OriginalSource as UIElement);
        }
    }
}
