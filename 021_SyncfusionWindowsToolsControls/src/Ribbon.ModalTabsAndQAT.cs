/*
 * Manages a ribbon's temporary display states: the key-tip adorners, collapsing and restoring the
 * tab content, swapping every tab for a single modal tab and back, and showing the collapsed
 * content in a popup sized to the screen under the cursor. It also adds items to and removes them
 * from the quick access toolbar by unique name. ShowModalTab(string) saves the current items, the
 * selected item and, when bound, the ItemsSource into _tempTabCollection, _tempSelectedItem and
 * _itemsSourceItems, and sets modalTabDisplayed. CloseModalTabs reads them back, so it has an
 * effect only after a successful ShowModalTab. AddElementToQAT resolves a name through
 * RibbonCommandManager.UniqueItemCollection and passes the element to AddItemToQAT, which wraps it
 * in a QuickAccessToolBarItem before it is registered and shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Syncfusion.Windows.Tools;
using Syncfusion.Windows.Tools.Automation;
using Syncfusion.Windows.Tools.Controls;
using Point = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Localization;

namespace Syncfusion.Windows.Tools.Controls
{
    #region Ribbon
    public partial class Ribbon : Selector, IDisposable
    {
        #region QuickAccessToolBar
        /// <summary>
        /// For internal usage
        /// </summary>

        internal void RenderKeyTips()
        {
            // Works in two passes over the current key-tip level. The first pass removes every
            // adorner named PART_KeyTipAdorner from each target, and the second pass adds a fresh
            // one, so repeated calls do not stack tips on the same element. Nothing happens when
            // no level is set.
            if (m_keyTipsCurrentLevel != null)
            {
                Adorner[] arr;
                AdornerLayer layer;
                foreach (KeyTip k in m_keyTipsCurrentLevel.Values)
                {
                    UIElement elem = null;
                    // A RibbonBar gets its key tip on its launcher button, unless the bar sits
                    // directly in the QuickAccessToolBar, where the tip goes on the bar itself.
                    if (k.Host is RibbonBar && !((k.Host as FrameworkElement).Parent is QuickAccessToolBar))
                    {
                        elem = ((RibbonBar)k.Host).LauncherButton;
                    }
                    else
                    {
                        elem = k.Host;
                    }
                    // A RibbonBar without a launcher button yields null here, so its key tip is
                    // skipped in both passes.
                    if (elem != null)
                    {
                        layer = AdornerLayer.GetAdornerLayer(elem);
                        // GetAdornerLayer returns null when the element has no adorner decorator
                        // above it, for example before it is loaded into a window.
                        if (layer != null)
                        {
                            arr = layer.GetAdorners(elem);
                            if (arr != null)
                            {
                                foreach (Adorner a in arr)
                                {
                                    // Only key-tip adorners are matched by name, so other adorners
                                    // on the same element are left in place.
                                    if (a.Name == "PART_KeyTipAdorner")
                                    {
                                        layer.Remove(a);
                                    }
                                }
                            }
                        }
                    }
                }
                foreach (KeyTip k in m_keyTipsCurrentLevel.Values)
                {
                    UIElement elem = null;
                    // Target selection must match the first pass exactly, so the element that was
                    // just cleaned is the same one that gets the new adorner.
                    if (k.Host is RibbonBar && !((k.Host as FrameworkElement).Parent is QuickAccessToolBar))
                    {
                        elem = ((RibbonBar)k.Host).LauncherButton;
                    }
                    else
                    {
                        elem = k.Host;
                    }
                    if (elem != null)
                    {
                        layer = AdornerLayer.GetAdornerLayer(elem);
                        if (layer != null)
                        {
                            RibbonAdorner adrn = new RibbonAdorner(elem);
                            // Enabled is copied from the target once, when the tip is rendered; it
                            // does not follow later IsEnabled changes.
                            adrn.Enabled = elem.IsEnabled;
                            adrn.Name = "PART_KeyTipAdorner";
                            adrn.Text = k.Text;
                            // The adorner is positioned before it enters the layer, so it is never
                            // shown at a default location.
                            LayoutKeyTipAdorner(k, elem, adrn);
                            // If the layer rejects the adorner, the tip is dropped for this
                            // element and the element is only invalidated; there is no retry.
                            try
                            {
                                layer.Add(adrn);
                            }
                            catch
                            {
                                elem.InvalidateVisual();
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region MinimizeRibbon
        /// <summary>
        /// Internal usage
        /// </summary>
        internal void MinimizeRibbon()
        {
            // Toggles the content area. Normal becomes Hide and the selected tab's button is
            // unchecked. Hide becomes Normal and the button is checked again. Any other state
            // calls HideAdorned, returns to Normal and checks the button.
            if (this.RibbonState == RibbonState.Normal)
            {
                this.RibbonState = RibbonState.Hide;
                if (this.SelectedItem != null)
                {
                    RibbonTab tab;

                    // The generated container is tried first. If it is null, the code falls back
                    // to Items[SelectedIndex], which gives a tab only when the items are RibbonTab
                    // objects themselves.
                    tab = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as RibbonTab;
                    if (tab != null)//ContainerFromItem null at design time
                    {
                        tab.m_tabButton.IsChecked = false;
                    }
                    else
                    {
                        tab = this.Items[this.SelectedIndex] as RibbonTab;
                        if (tab != null)
                        {
                            tab.m_tabButton.IsChecked = false;
                        }
                    }
                }
            }
            else if (this.RibbonState == RibbonState.Hide)
            {
                this.RibbonState = RibbonState.Normal;
                if (this.SelectedItem != null)
                {
                    RibbonTab tab;
                    tab = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as RibbonTab;
                    if (tab != null)//ContainerFromItem null at design time
                    {
                        tab.m_tabButton.IsChecked = true;
                    }
                    else
                    {
                        tab = this.Items[this.SelectedIndex] as RibbonTab;
                        if (tab != null)
                        {
                            tab.m_tabButton.IsChecked = true;
                        }
                    }
                }
            }
            else
            {
                //if the Ribbon State is Adorner, hide the popup and set the state to Normal
                HideAdorned();
                // Whatever the previous state was, this branch ends in Normal with the selected
                // tab's button checked, so the content shows under its tab.
                this.RibbonState = RibbonState.Normal;
                if (this.SelectedItem != null)
                {
                    RibbonTab tab;
                    tab = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as RibbonTab;
                    if (tab != null)//ContainerFromItem null at design time
                    {
                        tab.m_tabButton.IsChecked = true;
                    }
                    else
                    {
                        tab = this.Items[this.SelectedIndex] as RibbonTab;
                        if (tab != null)
                        {
                            tab.m_tabButton.IsChecked = true;
                        }
                    }
                }
            }
        }
        #endregion

        #region Modal Tabs
        /// <summary>
        /// Shows the Modal tabs, existing tabs be hidden.
        /// </summary>
        /// <param name="ribbonTabName"></param>
        public bool ShowModalTab(string ribbonTabName)
        {
            // Runs only when no modal tab is already shown. The snapshot of the items and of the
            // selected item is taken before the name is searched, so it is refreshed even when no
            // modal tab matches and false is returned.
            if (!this.modalTabDisplayed)
            {
                this._tempTabCollection.Clear();

                foreach (RibbonTab tab in this.Items)
                {
                    this._tempTabCollection.Add(tab);
                }
                this._tempSelectedItem = this.SelectedItem;
                if (this.SelectedItem is RibbonTab)
                {
                    (SelectedItem as RibbonTab).IsChecked = true;
                }
                foreach (RibbonTab ribbonTab in this.ModalTabCollection)
                {
                    // string.Equals compares ordinally and case-sensitively, and the first tab in
                    // ModalTabCollection with that Name wins.
                    if (ribbonTab.Name.Equals(ribbonTabName))
                    {
                        this.ShowModalTab(ribbonTab);
                        return true;
                    }
                }
                return false;
            }
            else
                return false;
        }

        /// <summary>
        /// The tab bar is replaced by the single modal tab in one of two ways. When the ribbon is
        /// bound, it is rebound to _modalTabCollection. When it is not bound, Items is emptied and
        /// refilled directly.
        /// </summary>
        private void ShowModalTab(RibbonTab modalTab)
        {
            if (this.ItemsSource != null)
            {
                this._itemsSourceItems = null;
                this._itemsSourceItems = (IEnumerable<RibbonTab>)this.ItemsSource;
                // ItemsSource must be null before Items.Clear, because WPF does not allow Items to
                // be changed while an ItemsSource is in use.
                this.ItemsSource = null;
                this.Items.Clear();
                // _modalTabCollection is reused as the new ItemsSource, so it is cleared first to
                // hold only this tab.
                this._modalTabCollection.Clear();
                this._modalTabCollection.Add(modalTab);
                // Called while the tab is not yet bound, so it is prepared before it becomes the
                // only item generated.
                modalTab.AddChildren();
                modalTab.UpdateLayout();
                this.ItemsSource = _modalTabCollection;
                modalTab.IsChecked = true;
                this.SelectedItem = modalTab;
            }
            else
            {
                this.Items.Clear();
                // Context groups are cleared in the unbound path so their tabs do not reappear
                // next to the modal tab; CloseModalTabs rebuilds them from the snapshot.
                if (ContextTabGroups != null)
                {
                    ContextTabGroups.Clear();
                }
                this.Items.Add(modalTab);
                modalTab.IsChecked = true;
                this.SelectedItem = modalTab;
            }
            // This flag is what CloseModalTabs checks, and it also blocks a second ShowModalTab
            // until the first is closed.
            this.modalTabDisplayed = true;
        }

        /// <summary>
        /// Closes the Modal tabs, existing tabs be visible.
        /// </summary>
        public bool CloseModalTabs()
        {
            // Restores the saved tabs only when a modal tab is displayed and the ribbon shows one
            // tab that has no context group. Otherwise it returns false and changes nothing.
            if (this.IsSingleTab() && this.modalTabDisplayed)
            {
                if (this.ItemsSource != null)
                {
                    // Clearing ItemsSource first makes the saved source count as a new value, so
                    // the containers are regenerated from it.
                    this.ItemsSource = null;
                    this.ItemsSource = (IEnumerable)this._itemsSourceItems;
                    // Container 0 may not be generated yet right after rebinding, so a null result
                    // is allowed. The tab is unchecked before the saved selection is checked.
                    RibbonTab firstTab = this.ItemContainerGenerator.ContainerFromIndex(0) as RibbonTab;
                    if (firstTab != null)
                    {
                        firstTab.IsChecked = false;
                    }
                    this.SelectedItem = this._tempSelectedItem;
                    (SelectedItem as RibbonTab).IsChecked = true;
                     
                }
                else
                {
                    // The snapshot is replayed in its original order. Plain tabs go straight into
                    // Items, while a tab that belongs to a context group only re-registers its
                    // group, once per group.
                    this.Items.Clear();
                    foreach (RibbonTab tab in this._tempTabCollection)
                    {
                        // The Contains check keeps a tab that appears twice in the snapshot from
                        // being added twice.
                        if (!this.Items.Contains(tab))
                        {
                            if (tab.ContextTabGroup == null)
                            {
                                this.Items.Add(tab);
                            }
                            else if (!this.ContextTabGroups.Contains(tab.ContextTabGroup))
                            {
                                this.ContextTabGroups.Add(tab.ContextTabGroup);
                            }
                        }//end inner if
                    }// end for
                    RibbonTab ribbonTab = this.ItemContainerGenerator.ContainerFromIndex(0) as RibbonTab;
                    if (ribbonTab != null)
                    {
                        ribbonTab.IsChecked = false;
                    }
                    this.SelectedItem = this._tempSelectedItem;
                    // The context groups that were re-registered above get placed again after the
                    // plain tabs are back.
                    this.ArrangeContextTabGroups();
                }

                this.modalTabDisplayed = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// returns true if the ribbon contains only one ribbon tab.
        /// </summary>
        /// <returns></returns>
        internal bool IsSingleTab()
        {
            // With more than one item, the result is true when exactly one of them has no context
            // group. For example, a modal tab plus two context tabs gives 1, so the result is
            // true. With zero items it is false, and with one item it is true.
            if (this.Items.Count > 1)
            {
                if (this.Items.Cast<object>().Where((tab) => !(tab as RibbonTab).HasContextTabGroup).ToList().Count == 1)
                    return true;
                return false;
            }

            return this.Items.Count == 1 ? true : false;
        }
        #endregion

        #region ShowAdorned
        internal void ShowAdorned()
        {
            // Opens the popup that shows the collapsed ribbon content. Its width starts from the
            // ribbon's own width and is cut back to the working area of the screen that holds the
            // mouse cursor.
            if (Adorner_Popup != null)
            {
                //Get ribbon screen position
                Point ribbonScreenPosition = this.PointToScreen(new Point(0, 0));

                System.Windows.Forms.Screen currentScreen = System.Windows.Forms.Screen.AllScreens[0];
                Rectangle ribbonScreenRect = new Rectangle((int)ribbonScreenPosition.X, (int)ribbonScreenPosition.Y, (int)this.DesiredSize.Width, (int)this.DesiredSize.Height);

                System.Drawing.Point ribbonScreenPoint = new System.Drawing.Point((int)ribbonScreenPosition.X, (int)ribbonScreenPosition.Y);
                // The screen under the cursor replaces AllScreens[0], so all edge tests below use
                // the monitor the user is pointing at.
                currentScreen = System.Windows.Forms.Screen.FromPoint(System.Windows.Forms.Cursor.Position);

                double popupWidth = 0;
                double popupHeight = 0;

                // The height is title bar plus tab panel when twice the tab panel height is
                // greater than the title bar, and title bar only otherwise. With tab panel 25 and
                // title bar 40, 50 > 40 gives 65. With tab panel 15, 30 is not greater than 40, so
                // the height is 40. Without a RibbonWindow the height stays 0.
                if (this.m_ribbonWindow != null && m_ribbonWindow.TitleBar != null)
                {
                    if ((2 * this.m_TabPanel.ActualHeight) > m_ribbonWindow.TitleBar.ActualHeight)
                        popupHeight = m_ribbonWindow.TitleBar.ActualHeight + m_TabPanel.ActualHeight;
                    else
                        popupHeight = m_ribbonWindow.TitleBar.ActualHeight;
                }

                //When the ribbon is in center of primary or extended screen
                if (ribbonScreenPoint.X >= currentScreen.WorkingArea.Left && ribbonScreenPoint.X + this.ActualWidth <= currentScreen.WorkingArea.Right)
                {
                    // The ribbon lies fully inside the working area horizontally, so the popup
                    // takes the ribbon's full width.
                    popupWidth = this.ActualWidth;
                }
                else if (System.Windows.Forms.Screen.AllScreens.Length > 1)
                {
                    //When the ribbon is extending to other screens
                    if (currentScreen.WorkingArea.Right > ribbonScreenPoint.X)
                        popupWidth = currentScreen.WorkingArea.Right - ribbonScreenPoint.X;
                    else
                        popupWidth = this.ActualWidth;

                    //Since we are restricting the ribbon to the given screen we need to avoid the overlapping
                    if (popupWidth > this.ActualWidth)
                        popupWidth = this.ActualWidth - currentScreen.WorkingArea.Left + ribbonScreenPoint.X;
                    else
                    {
                        Adorner_Popup.PlacementRectangle = new Rect(0, 0, popupWidth, popupHeight + 2);
                    }
                }
                else
                {
                    // On a single screen, a ribbon that starts left of the screen keeps only its
                    // visible part. With ActualWidth 1000 and X -200, the width is 800. Otherwise
                    // the width runs from X to the working area's right edge.
                    if (ribbonScreenPoint.X < 0)
                        popupWidth = this.ActualWidth + ribbonScreenPoint.X;
                    else
                        popupWidth = (currentScreen.WorkingArea.Right - ribbonScreenPoint.X);

                    // A maximized RibbonWindow adds 4 to the height.
                    if (this.m_ribbonWindow != null && m_ribbonWindow.WindowState == WindowState.Maximized)
                        popupHeight += 4;

                    // When touch is enabled, the placement rectangle is left unchanged. A negative
                    // computed width falls back to ActualWidth for the rectangle.
                    if (!SkinStorage.GetEnableTouch(this))
                        Adorner_Popup.PlacementRectangle = new Rect(0, 0, popupWidth < 0 ? this.ActualWidth : popupWidth, popupHeight);
                }

                // A zero or negative width is replaced by ActualWidth, so the popup never opens
                // with no width.
                Adorner_Popup.Width = popupWidth > 0 ? popupWidth : this.ActualWidth;
                Adorner_Popup.IsOpen = true;
                Panel.SetZIndex(Adorner_Popup, 0);//To show the popup behind the Ribbon Control.
            }
        }
        #endregion
        #region AddElementToQAT
        /// <summary>
        /// Adds Ribbon Controls to QAT using the Item's Unique name (x:Name of the Control). This method works irrespective of the Default and 
        /// Custom Collection in QuickAccessToolBar
        /// </summary>
        /// <example>
        /// RibbonButton boldButton = new RibbonButton();
        ///            boldButton.Name = "Bold";
        ///   stackPanel.Children.Add(boldButton);
        ///  SampleRibbon.AddElementToQAT("Bold"); // It will add the boldButton to QAT
        /// </example>
        /// <param name="element"></param>
        public void AddElementToQAT(string element)
        {
            // Works only when QAT customization is enabled. The name is upper-cased before the
            // lookup, so it must match the form in which UniqueItemCollection stores its keys. An
            // unknown name adds nothing.
            if (IsQATCustomizationEnabled)
            {
                // Called before AddItemToQAT, which reads the item's tab, bar and index values
                // through QATCustomizationDialog.
                AttachIndexHeaders(); AttachQATIndexes();
                FrameworkElement addItem = null;
                if (RibbonCommandManager.UniqueItemCollection.ContainsKey(element.ToUpper()))
                {
                    addItem = RibbonCommandManager.UniqueItemCollection[element.ToUpper()];
                }
                if (addItem != null)
                {
                    AddItemToQAT(addItem);
                    // Setting NeedItemWrap to false and then true makes the property really change
                    // to true, even if it was true before; AddItemToQAT also sets it to false.
                    this.QuickAccessToolBar.NeedItemWrap = false;
                    this.QuickAccessToolBar.NeedItemWrap = true;
                    this.QuickAccessToolBar.UpdateLayout();
                    this.QuickAccessToolBar.UpdateQATItemsState();
                    this.QuickAccessToolBar.InvalidateArrange();
                    this.QuickAccessToolBar.InvalidateMeasure();
                    this.QuickAccessToolBar.NeedItemWrap = true;
                    // Runs after the item is added, so the QAT menu's check marks include the new
                    // item.
                    CheckQATMenuItems(this.QuickAccessToolBar.Items);
                }
            }
        }
        #endregion
        #region RemoveElementFromQAT
        /// <summary>
        /// Removes the Ribbon Control from QAT using the UniqueElement name (x:Name of the Control). 
        /// This method works irrespective of the Default and Custom Collection in QuickAccessToolBar
        /// </summary>
        /// <param name="element"></param>
        public void RemoveElementFromQAT(string element)
        {
            // Works only when QAT customization is enabled. The name is upper-cased to match the
            // keys in UniqueItemCollection, and a name missing from that collection removes
            // nothing.
            if (IsQATCustomizationEnabled)
            {
                element = element.ToUpper();
                Dictionary<string, FrameworkElement> hashTable = RibbonCommandManager.UniqueItemCollection;
                if (element != null && hashTable.ContainsKey(element))
                {
                    for (int index = 0; index < this.QuickAccessToolBar.Items.Count; index++)
                    {
                        FrameworkElement deleteItem = (FrameworkElement)this.QuickAccessToolBar.Items[index];
                        // The QAT item is compared by its unique name, not by reference, so the
                        // toolbar copy of an element matches the name it was added under.
                        if (element.Equals(RibbonCommandManager.GetUniqueItemName(deleteItem)))
                        {
                            // The command manager entry is removed first because its
                            // QuickAccessToolBarItem carries the UI and source elements needed for
                            // the removal event. The event is raised only when the manager
                            // returned an entry.
                            QuickAccessToolBarItem removedQatItem = this.QuickAccessToolBar.InternalCommandManager.Remove(deleteItem);
                            this.QuickAccessToolBar.Items.RemoveAt(index);
                            if (removedQatItem != null)
                            {
                                this.QuickAccessToolBar.OnQATItemRemoved(removedQatItem.QATUIElement, removedQatItem.SourceElement, removedQatItem.QATUIElement);
                            }
                            this.QuickAccessToolBar.UpdateLayout();
                            this.QuickAccessToolBar.InvalidateMeasure();
                            this.QuickAccessToolBar.NeedItemWrap = true;
                        }
                    }
                }
            }
        }
        #endregion
        #region HideAdorned
        /// <summary>
        /// Does nothing while RibbonState is Adorner. Otherwise, if the popup is open, it closes it
        /// and detaches its content; a closed popup keeps its child.
        /// </summary>
        internal void HideAdorned()
        {
            if (this.RibbonState == RibbonState.Adorner)
                return;
            if (Adorner_Popup != null)
            {
                if (this.Adorner_Popup.IsOpen == true)
                {
                    Adorner_Popup.IsOpen = false;
                    Adorner_Popup.Child = null;
                }
            }
        }
        #endregion

        #region Group Tabs

        /// <summary>
        /// For each context group, the ContextAdorner is first cleared on every tab. The tab is
        /// either the item itself or its generated container. Only visible groups then get their
        /// tabs added. When ContextGroupSource is set, each generated container also takes its look
        /// from the group.
        /// </summary>
        void AddVisibleContextTabGroups()
        {
            if (ContextTabGroups != null)
            {
                foreach (ContextTabGroup contextTabGroup in ContextTabGroups)
                {
                    foreach (object ribbontabItem in contextTabGroup.RibbonTabs)
                    {
                        if (ribbontabItem is RibbonTab)
                        {
                            (ribbontabItem as RibbonTab).ContextAdorner = null;
                        }
                        else
                        {
                            RibbonTab rTab = this.ItemContainerGenerator.ContainerFromItem(ribbontabItem) as RibbonTab;
                            if (rTab != null)
                            {
                                rTab.ContextAdorner = null;
                            }
                        }
                    }
                    if (contextTabGroup.IsGroupVisible)
                    {
                        AddContextTabs(contextTabGroup);
                        if (this.ContextGroupSource != null)
                        {
                            foreach (object ribbontabItem in contextTabGroup.RibbonTabs)
                            {
                                RibbonTab rTab = this.ItemContainerGenerator.ContainerFromItem(ribbontabItem) as RibbonTab;
                                if (rTab != null)
                                {
                                    rTab.ContextTabGroup = contextTabGroup;
                                    // The container's Visibility follows the group's
                                    // IsGroupVisible, so setting the group to false collapses its
                                    // tabs through BooleanToVisibilityConverter.
                                    Binding _visibilityBinding = new Binding("IsGroupVisible");
                                    _visibilityBinding.Converter = new BooleanToVisibilityConverter();
                                    _visibilityBinding.Source = contextTabGroup;
                                    rTab.SetBinding(RibbonTab.VisibilityProperty, _visibilityBinding);
                                    rTab.ContentTemplate = contextTabGroup.ItemTemplate;
                                    rTab.ContentTemplateSelector = contextTabGroup.ItemTemplateSelector;
                                    // ItemContainerStyle, ItemTemplate and ItemTemplateSelector
                                    // come from the group, so tabs generated from data look as the
                                    // group defines them.
                                    rTab.Style = contextTabGroup.ItemContainerStyle;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// RibbonTab objects go straight into Items. Data items go into Items when the ribbon is
        /// unbound; when it is bound, they are added by calling a public Add method on the source
        /// object through reflection. If the source has no such method, the item is silently not
        /// added.
        /// </summary>
        void AddContextTabs(ContextTabGroup contextTabGroup)
        {
            foreach (object ribbontabItem in contextTabGroup.RibbonTabs)
            {
                if (ribbontabItem is RibbonTab)
                {
                    if (!this.Items.Contains(ribbontabItem))
                    {
                        this.Items.Add(ribbontabItem);
                    }
                }
                else
                {
                    // The Contains check skips items already present, so calling this again for
                    // the same group adds no duplicates.
                    if (!this.Items.Contains(ribbontabItem))
                    {
                        if (this.ItemsSource == null)
                            this.Items.Add(ribbontabItem);
                        else
                        {
                            MethodInfo info = ItemsSource.GetType().GetMethod("Add");
                            object[] parms = new object[] { ribbontabItem };
                            if (info != null)
                                info.Invoke(this.ItemsSource, parms);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Mirrors AddContextTabs, clearing each tab's ContextAdorner before removing it. A data
        /// item is removed only when its container has been generated; one without a container
        /// stays in Items or the source.
        /// </summary>
        void RemoveContextTabs(ContextTabGroup contextTabGroup)
        {
            foreach (object ribbontabItem in contextTabGroup.RibbonTabs)
            {
                if (ribbontabItem is RibbonTab)
                {
                    (ribbontabItem as RibbonTab).ContextAdorner = null;
                    this.Items.Remove(ribbontabItem);
                }
                else
                {
                    RibbonTab rTab = this.ItemContainerGenerator.ContainerFromItem(ribbontabItem) as RibbonTab;
                    if (rTab != null)
                    {
                        rTab.ContextAdorner = null;

                        if (this.ItemsSource == null)
                            this.Items.Remove(ribbontabItem);
                        else
                        {
                            // Removal from a bound source uses a public Remove method found by
                            // reflection. If the source has none, the item stays.
                            MethodInfo info = ItemsSource.GetType().GetMethod("Remove");
                            object[] parms = new object[] { ribbontabItem };
                            if (info != null)
                                info.Invoke(this.ItemsSource, parms);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first group in collection order that is visible and holds at least one tab,
        /// or null when there is none.
        /// </summary>
        ContextTabGroup GetFisrtVisibleGroup(ContextTabGroupCollection contextTabGroupCollection)
        {
            ContextTabGroup firstGroup = null;
            foreach (ContextTabGroup group in contextTabGroupCollection)
            {
                if (group.IsGroupVisible && group.RibbonTabs.Count > 0)
                {
                    firstGroup = group;
                    break;
                }
            }
            return firstGroup;
        }

        /// <summary>
        /// Scans from the end and returns the first visible group it meets. Unlike
        /// GetFisrtVisibleGroup, it does not require the group to contain tabs. Returns null when
        /// no group is visible.
        /// </summary>
        ContextTabGroup GetLastVisibleGroup(ContextTabGroupCollection contextTabGroupCollection)
        {
            ContextTabGroup lastVisibleGroup = null;
            for (int i = contextTabGroupCollection.Count - 1; i >= 0; i--)
            {
                if (contextTabGroupCollection[i].IsGroupVisible)
                {
                    lastVisibleGroup = contextTabGroupCollection[i];
                    break;
                }
            }
            return lastVisibleGroup;
        }

        #endregion

        #region AddItemToQAT
        /// <summary>
        /// For internal usage
        /// </summary>

        internal void AddItemToQAT(object targetItem)
        {

            // Builds a QuickAccessToolBarItem either from a RibbonCommandProvider or from a plain
            // UIElement. It copies the item type, tab, bar, group and index values stored on the
            // source, and reads the main QAT index from targetItem in both cases.
            UIElement sourceElement = targetItem as UIElement;
            this.QuickAccessToolBar.NeedItemWrap = false;
            QuickAccessToolBarItem qatItem = null;
            if (targetItem is RibbonCommandProvider)
            {
                qatItem = new QuickAccessToolBarItem((RibbonCommandProvider)targetItem);
                qatItem.ribbonItemType = QATCustomizationDialog.GetRibbonItemType(targetItem as DependencyObject);
                qatItem.tabindex = QATCustomizationDialog.GetItemTabIndex(targetItem as DependencyObject);
                qatItem.barIndex = QATCustomizationDialog.GetItemBarIndex(targetItem as DependencyObject);
                qatItem.tabGroupIndex = QATCustomizationDialog.GetItemTabGroupIndex(targetItem as DependencyObject);
                qatItem.itemIndexString = QATCustomizationDialog.GetItemIndexString(targetItem as DependencyObject);
                qatItem.mainQATindex = QATCustomizationDialog.GetMainQATIndex(targetItem as System.Windows.DependencyObject);
            }
            else if (sourceElement != null)
            {
                qatItem = new QuickAccessToolBarItem(sourceElement);
                qatItem.ribbonItemType = QATCustomizationDialog.GetRibbonItemType(sourceElement);
                qatItem.tabindex = QATCustomizationDialog.GetItemTabIndex(sourceElement);
                qatItem.barIndex = QATCustomizationDialog.GetItemBarIndex(sourceElement);
                qatItem.tabGroupIndex = QATCustomizationDialog.GetItemTabGroupIndex(sourceElement);
                qatItem.itemIndexString = QATCustomizationDialog.GetItemIndexString(sourceElement);
                qatItem.mainQATindex = QATCustomizationDialog.GetMainQATIndex(targetItem as System.Windows.DependencyObject);
            }
            // The item is shown only when the command manager accepts it; otherwise the QAT is
            // left unchanged and no event is raised.
            if (this.QuickAccessToolBar.InternalCommandManager.CanAdd(qatItem))
            {
                // A copy of the items taken before the add becomes the old collection in
                // QATItemsCollectionChangedEventArgs.
                ArrayList copiedValues = new ArrayList(this.QuickAccessToolBar.Items);
                IList temp = null;
                qatItem.SetQATElement();
                UIElement hostElem = qatItem.QATUIElement;
                if (hostElem != null)
                {
                    SetItemIndexes(targetItem, hostElem);
                    // A tab index of -1, a bar index of -1 and no index string mean the source
                    // carried no position. The values are then read from the host element after
                    // SetItemIndexes has run on it.
                    if (qatItem.tabindex == -1 && qatItem.barIndex == -1 && qatItem.itemIndexString == null)
                    {
                        qatItem.ribbonItemType = QATCustomizationDialog.GetRibbonItemType(hostElem);
                        qatItem.tabindex = QATCustomizationDialog.GetItemTabIndex(hostElem);
                        qatItem.barIndex = QATCustomizationDialog.GetItemBarIndex(hostElem);
                        qatItem.tabGroupIndex = QATCustomizationDialog.GetItemTabGroupIndex(hostElem);
                        qatItem.itemIndexString = QATCustomizationDialog.GetItemIndexString(hostElem);
                    }
                    this.QuickAccessToolBar.InternalCommandManager.Add(qatItem);
                    // The add is tried twice and a second failure is swallowed. In that case temp
                    // stays null, and the event args carry null as the new collection.
                    try
                    {
                        this.QuickAccessToolBar.Items.Add(hostElem);
                        temp = this.QuickAccessToolBar.Items;
                    }
                    catch
                    {
                        try
                        {
                            this.QuickAccessToolBar.Items.Add(hostElem);
                            temp = this.QuickAccessToolBar.Items;
                        }
                        catch
                        {
                        }
                    }
                    // Key tips are reset after the add, so the new button gets its own key tip.
                    this.ResetQATKeyTips();
                    // The add events are raised only when raiseItemChangedEvent is set; otherwise
                    // the item is added silently.
                    if (this.raiseItemChangedEvent)
                    {
                        this.QuickAccessToolBar.OnQATItemAdded(qatItem.QATUIElement, qatItem.SourceElement, qatItem.QATUIElement);
                        this.FireQATItemsCollectionChanged(new QATItemsCollectionChangedEventArgs(copiedValues, temp, QATItemsContainer.QAT, QATAction.Add));
                    }
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Climbs out through nested popups. While the root visual of the current element is a
        /// popup root, it closes that popup and continues from the popup's templated parent. It
        /// stops at the first root that is not a popup root, such as a window.
        /// </summary>
        void CloseAllPopups(UIElement target)
        {
            FrameworkElement root = VisualUtils.FindRootVisual(target) as FrameworkElement;
            while (root != null && root.GetType() == VisualUtils.RootPopupType)
            {
                Popup rootPopup = root.Parent as Popup;
                rootPopup.IsOpen = false;
                root = VisualUtils.FindRootVisual(rootPopup.TemplatedParent as Visual) as FrameworkElement;
            }
        }

        /// <summary>
        /// Compares the two lists by position and reference, so [a, b] and [b, a] are unequal, and
        /// equal-valued but distinct objects are unequal too.
        /// </summary>
        private bool IsCollectionsEquals(ArrayList coll1, ArrayList coll2)
        {
            if (coll1.Count != coll2.Count)
                return false;

            for (int i = 0; i < coll1.Count; i++)
            {
                if (coll1[i] != coll2[i])
                    return false;
            }

            return true;
        }
        public void Ribbon_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// The handlers are detached before being attached, so repeated initialization leaves
        /// exactly one subscription on each popup button.
        /// </summary>
        private void QuickAccessToolBar_VisualInitializeCompleete(object sender, EventArgs e)
        {
            SynchronizeRibbonState();

            if (QuickAccessToolBar.PopupButton != null)
            {
                QuickAccessToolBar.PopupButton.BeforeDropDownPopup -= PopupButton_BeforeDropDownPopup;
                QuickAccessToolBar.PopupButton.AfterDropDownPopup -= this.PopupButton_AfterDropDownPopup;
            }
            if (QuickAccessToolBar.PopupButtonOverflow != null)
            {
                QuickAccessToolBar.PopupButtonOverflow.BeforeDropDownPopup -= PopupButton_BeforeDropDownPopup;
                QuickAccessToolBar.PopupButtonOverflow.AfterDropDownPopup -= this.PopupButton_AfterDropDownPopup;
            }
            if (QuickAccessToolBar.PopupButton != null)
            {
                QuickAccessToolBar.PopupButton.BeforeDropDownPopup += PopupButton_BeforeDropDownPopup;
                QuickAccessToolBar.PopupButton.AfterDropDownPopup += this.PopupButton_AfterDropDownPopup;
            }
            if (QuickAccessToolBar.PopupButtonOverflow != null)
            {
                QuickAccessToolBar.PopupButtonOverflow.BeforeDropDownPopup += PopupButton_BeforeDropDownPopup;
                QuickAccessToolBar.PopupButtonOverflow.AfterDropDownPopup += this.PopupButton_AfterDropDownPopup;
            }
        }
        /// <summary>
        /// CoerceValue runs RibbonStateProperty's coercion again. Afterwards the ribbon takes
        /// focus, unless a backstage button exists and is open. designMode is read from the default
        /// value registered for IsInDesignModeProperty on DependencyObject.
        /// </summary>
        private void CoerceRibbonState()
        {
            this.CoerceValue(RibbonStateProperty);

            bool designMode = (bool)System.ComponentModel.DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;
            if (BackStageButton != null && !designMode && !BackStageButton.IsOpen)
                this.Focus();
        }

        /// <summary>
        /// Keeps the QAT minimize button in step with the state: selected for Hide and cleared for
        /// Normal. Other states, and a QAT without PART_MinimizeButton, leave it as it is.
        /// </summary>
        private void SynchronizeRibbonState()
        {
            RibbonState state = this.RibbonState;
            RibbonButton button = null;
            if (QuickAccessToolBar != null)
                button = (RibbonButton)this.QuickAccessToolBar.GetChild("PART_MinimizeButton");
            if (button != null)
            {
                switch (state)
                {
                    case RibbonState.Hide:
                        button.IsSelected = true;
                        break;
                    case RibbonState.Normal:
                        button.IsSelected = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Acts only in Normal state. A negative delta moves to the next visible, enabled tab after
        /// the selection, and a positive delta moves to the previous one. With SelectedIndex 2 and
        /// delta -120, indexes 3, 4 and so on are scanned until a tab qualifies. A delta of 0 does
        /// nothing.
        /// </summary>
        internal void TabScrolling(int delta)
        {
            if (this.RibbonState == RibbonState.Normal)
            {
                if (delta < 0)
                {
                    // The currently selected tab is unchecked before the target tab is checked, so
                    // at most one tab button stays checked once a move succeeds.
                    for (int i = this.SelectedIndex + 1; i < this.Items.Count; i++)
                    {

                        if ((this.ItemContainerGenerator.ContainerFromIndex(i) as RibbonTab).IsVisible)
                        {

                            RibbonTab ribbonTab = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as RibbonTab;
                            if (ribbonTab != null)
                            {
                                ribbonTab.IsChecked = false;
                            }
                            RibbonTab tab = this.ItemContainerGenerator.ContainerFromIndex(i) as RibbonTab;
                            if (tab != null && tab.IsEnabled)
                            {
                                tab.IsChecked = true;
                                this.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }

                if (delta > 0)
                {
                    for (int i = this.SelectedIndex - 1; i >= 0; i--)
                    {
                        // Going backwards, the item itself is used when it is a RibbonTab; for
                        // data items, its generated container is used instead.
                        RibbonTab t = this.Items[i] as RibbonTab;
                        if (t == null)
                        {
                            t = this.ItemContainerGenerator.ContainerFromIndex(i) as RibbonTab;
                        }
                        if (t.IsVisible)
                        {

                            RibbonTab ribbonTab = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as RibbonTab;
                            if (ribbonTab != null)
                            {
                                ribbonTab.IsChecked = false;
                            }
                            RibbonTab tab = this.ItemContainerGenerator.ContainerFromIndex(i) as RibbonTab;
                            if (tab != null && tab.IsEnabled)
                            {
                                tab.IsChecked = true;
                                this.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes to changes in the group collection and, for each group present now, to its
        /// tab collection and its IsGroupVisible changes. Groups added later are not covered by
        /// this loop.
        /// </summary>
        void AddContextTabGroups()
        {
            if (this.ContextTabGroups != null)
            {
                this.ContextTabGroups.CollectionChanged += new NotifyCollectionChangedEventHandler(ContextTabGroups_CollectionChanged);
                foreach (ContextTabGroup contextTabGroup in this.ContextTabGroups)
                {
                    contextTabGroup.RibbonTabs.CollectionChanged += new NotifyCollectionChangedEventHandler(ContextTabGroup_RibbonTabs_CollectionChanged);
                    contextTabGroup.IsGroupVisibleChanged += new PropertyChangedCallback(ContextTabGroup_IsGroupVisibleChanged);
                }
            }
        }

        #endregion
    }
    #endregion
}
