/*
 * Restores a saved Ribbon layout from a RibbonStateParams object and records where ribbon items
 * sit so they can be found again. ApplyStateParams is the entry point. When customization is
 * shown, it passes saved dynamic items to FireLoadDynamicItems. It then optionally replays tab and
 * bar order, visibility and captions through LoadRibbonParamsState, rebuilds the Quick Access
 * Toolbar through UpdateQATItemsState, and restores window bounds through LoadWindowState. Items
 * are located by position: GetIndexString builds a comma-separated index path up to the enclosing
 * RibbonBar, and AttachIndex and AttachHeaders stamp original positions and captions on tabs and
 * bars as QATCustomizationDialog attached values. Public helpers reset or delete the stored state
 * in isolated storage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Syncfusion.Windows.Shared;
using System.Windows.Markup;
using System.Windows.Data;
using System.Windows.Automation.Peers;
using System.Windows.Threading;
using System.Xml.Serialization;
using Syncfusion.Windows.Tools;
using System.IO;
using System.Xml.Linq;
using System.Windows.Documents;
using Syncfusion.Windows.Tools.Controls;
using System.IO.IsolatedStorage;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the container control that resembles the Ribbon interface of Microsoft® Office. It contains instances of <see cref="RibbonBar"/> 
    /// and <see cref="QuickAccessToolBar"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Ribbon is a user interface that helps you quickly find the commands/features you need to achieve an activity. 
    /// Contextual tabs and appropriate collections of commands are groped to achieve logical activities. 
    /// </para>
    /// </remarks>
    /// <example>
    /// <code><![CDATA[
    /// <syncfusion:Ribbon x:Name="m_ribbon" BackStageButton="{Binding ElementName=backButton}" 
    /// syncfusion:FocusVisualHelper.FocusVisualStyle="{x:Null}" RibbonBorderFill="{StaticResource RibbonRibbonBorderFill}"
    /// RibbonTabItemFocusVisual="{x:Null}" RibbonTitlebarFill="{StaticResource RibbonBarFill}">
    ///     <syncfusion:RibbonTab Caption="Home" LabelFill="{StaticResource LabelFill}" LabelStroke="{StaticResource LabelStroke}">
    ///         <syncfusion:RibbonBar Header="Clipboard">
    ///             <syncfusion:RibbonButton Label="Paste" SmallIcon="images/paste22.png" Margin="0,5,0,0"/>
    ///             <syncfusion:RibbonButton Label="Cut" SmallIcon="images/cut22.png"/>
    ///             <syncfusion:RibbonButton Label="Copy" SmallIcon="images/copy22.png" />
    ///         </syncfusion:RibbonBar>
    ///         <syncfusion:RibbonBar Header="Font">
    ///             <syncfusion:RibbonButton Label="B" SmallIcon="images/bold22.png"/>
    ///             <syncfusion:RibbonButton Label="I" SmallIcon="images/italic22.png"/>
    ///             <syncfusion:RibbonButton Label="U" SmallIcon="images/underline22.png"/>
    ///             </syncfusion:RibbonBar>
    ///     </syncfusion:RibbonTab>
    ///     <syncfusion:RibbonTab Caption="View" LabelFill="{StaticResource LabelFill}" LabelStroke="{StaticResource LabelStroke}">
    ///         <syncfusion:RibbonBar Header="Show/Hide">
    ///             <syncfusion:RibbonCheckBox Label="Ruler" IsChecked="True"/>
    ///             <syncfusion:RibbonCheckBox Label="Gridlines" IsChecked="True"/>
    ///             <syncfusion:RibbonCheckBox Label="Ruler" IsChecked="True"/>
    ///             <syncfusion:RibbonCheckBox Label="Gridlines" IsChecked="True"/>
    ///         </syncfusion:RibbonBar>
    ///     </syncfusion:RibbonTab>
    ///     <syncfusion:Ribbon.BackStage>
    ///         <syncfusion:Backstage ButtonLabel="File">
    ///             <syncfusion:BackstageTabItem Header="Open">
    ///             <Canvas Height="400" Width="600" Background="Blue"/>
    ///             </syncfusion:BackstageTabItem>
    ///             <syncfusion:BackstageTabItem Header="Save As">
    ///                 <Canvas Height="400" Width="600" Background="Blue"/>
    ///             </syncfusion:BackstageTabItem>
    ///             <syncfusion:BackstageTabItem Header="Print">
    ///                 <Canvas Height="400" Width="600" Background="Blue"/>
    ///             </syncfusion:BackstageTabItem>
    ///             <syncfusion:BackstageTabItem Header="Help">
    ///                 <Canvas Height="400" Width="600" Background="Blue"/>
    ///             </syncfusion:BackstageTabItem>
    ///             <syncfusion:BackstageTabItem Header="Settings">
    ///                 <Canvas Height="400" Width="600" Background="Blue"/>
    ///             </syncfusion:BackstageTabItem>
    ///         </syncfusion:Backstage>
    ///     </syncfusion:Ribbon.BackStage>
    /// </syncfusion:Ribbon>
    /// ]]>
    /// </code>
    /// </example>
    public partial class Ribbon : System.Windows.Controls.Primitives.Selector, IDisposable
    {
        #region Private functions

        /// <summary>
        /// Gets the string with all indexes of target item.
        /// </summary>
        /// <param name="element">Target item.</param>
        /// <param name="bar">RibbonBar when has any parent.</param>
        /// <returns></returns>
        private String GetIndexString(FrameworkElement element, out RibbonBar bar)
        {
            // A null element, or one with no logical Parent, ends the walk with a null path and a
            // null bar.
            if (element != null && element.Parent != null)
            {
                // Reaching a RibbonBar ends the recursion. That bar becomes the out value, and the
                // element's position in its Items is the first segment of the path.
                if (element.Parent is RibbonBar)
                {
                    bar = element.Parent as RibbonBar;
                    return (element.Parent as RibbonBar).Items.IndexOf(element).ToString();
                }
                else if (element.Parent is ItemsControl)
                {
                    // The parent's own path is built first and this element's position is
                    // appended, so the path reads outermost first. For example, a button at index
                    // 2 in a menu that sits at index 1 of a bar yields "1" for the menu, then
                    // "1,2". If the element is not in Items, IndexOf gives "-1" as the segment.
                    string index = (element.Parent as ItemsControl).Items.IndexOf(element).ToString();
                    return GetIndexString(element.Parent as FrameworkElement, out bar) + "," + index;
                }
                else if (element.Parent is Panel)
                {
                    // Panels are handled like ItemsControls, except the position comes from
                    // Children rather than Items.
                    string index = (element.Parent as Panel).Children.IndexOf(element).ToString();
                    return GetIndexString(element.Parent as FrameworkElement, out bar) + "," + index;
                }
                else if (element.Parent is Window)
                {
                    // Reaching a Window means no RibbonBar was found on the way up, so there is no
                    // bar and no path.
                    bar = null;
                    return null;
                }
                else
                    return GetIndexString(element.Parent as FrameworkElement, out bar);
            }
            else
            {
                // Element or parent missing: there is no bar and no path.
                bar = null;
                return null;
            }
        }


        /// <summary>
        /// Sets the indexes for the items to take back to its parent.
        /// </summary>
        /// <param name="sourceElement">The source element.</param>
        /// <param name="targetElement">The target element.</param>
        /// <param name="bar">The bar.</param>
        private void SetTabBarIndexes(UIElement sourceElement, UIElement targetElement, object bar)
        {
            // The bar argument must be a RibbonBar whose logical Parent is a RibbonTab. Every
            // index written below is taken relative to that tab or to this ribbon.
            RibbonTab ribtab = (bar as RibbonBar).Parent as RibbonTab;

            //if source is RIbbonBar
            if (GetDynamicItem(bar as DependencyObject))
            {
                // A dynamic bar (GetDynamicItem true) marks the target with item type 'c'. In both
                // branches the bar's current position in the tab is recorded.
                QATCustomizationDialog.SetRibbonItemType(targetElement, 'c');
                QATCustomizationDialog.SetItemBarIndex(targetElement, ribtab.Items.IndexOf(bar));
            }
            else
                QATCustomizationDialog.SetItemBarIndex(targetElement, ribtab.Items.IndexOf(bar));

            //Source is RibbonTab
            if (ribtab.HasContextTabGroup)
            {
                // For a tab inside a context tab group, the target records the group's position in
                // ContextTabGroups and the tab's position within that group's RibbonTabs.
                ContextTabGroup contG = GetRibbonConetextGroup(ribtab);
                QATCustomizationDialog.SetItemTabGroupIndex(targetElement, ContextTabGroups.IndexOf(contG));
                QATCustomizationDialog.SetItemTabIndex(targetElement, contG.RibbonTabs.IndexOf(ribtab));

                // The bar index is rewritten from the bar's current position in the tab, and the
                // type is set to 'c' again for dynamic bars.
                if (GetDynamicItem(bar as DependencyObject))
                {
                    QATCustomizationDialog.SetRibbonItemType(targetElement, 'c');
                    QATCustomizationDialog.SetItemBarIndex(targetElement, ribtab.Items.IndexOf(bar));
                }
                else
                    QATCustomizationDialog.SetItemBarIndex(targetElement, ribtab.Items.IndexOf(bar));

                // Context-group tabs return here, so the original-index lookups below apply only
                // to ordinary tabs.
                return;
            }
            else
                if (QATCustomizationDialog.GetTabOriginalIndex(ribtab) != -1)
                {
                    // A tab original index other than -1 was stamped by AttachIndex. Preferring it
                    // keeps the reference valid after tabs are reordered. Dynamic tabs also set
                    // the item type to 't'.
                    if (GetDynamicItem(ribtab))
                    {
                        QATCustomizationDialog.SetRibbonItemType(targetElement, 't');
                        QATCustomizationDialog.SetItemTabIndex(targetElement, QATCustomizationDialog.GetTabOriginalIndex(ribtab));
                    }
                    else
                        QATCustomizationDialog.SetItemTabIndex(targetElement, QATCustomizationDialog.GetTabOriginalIndex(ribtab));
                }
                else
                {
                    // With no original index stamped, the tab's current position in this ribbon's
                    // Items is used instead.
                    if (GetDynamicItem(ribtab))
                    {
                        QATCustomizationDialog.SetRibbonItemType(targetElement, 't');
                        QATCustomizationDialog.SetItemTabIndex(targetElement, this.Items.IndexOf(ribtab));
                    }
                    else
                        QATCustomizationDialog.SetItemTabIndex(targetElement, this.Items.IndexOf(ribtab));

                }

            //source is RIbbonBar
            if (QATCustomizationDialog.GetBarOriginalIndex(bar as RibbonBar) != -1)
            {
                // The bar index follows the same rule as the tab: prefer the stamped original
                // index, otherwise use the current position. This step runs last, so a dynamic tab
                // holding a dynamic bar ends with type 'c', because the earlier 't' is
                // overwritten.
                if (GetDynamicItem(bar as DependencyObject))
                {
                    QATCustomizationDialog.SetRibbonItemType(targetElement, 'c');
                    QATCustomizationDialog.SetItemBarIndex(targetElement, QATCustomizationDialog.GetBarOriginalIndex(bar as RibbonBar));
                }
                else
                    QATCustomizationDialog.SetItemBarIndex(targetElement, QATCustomizationDialog.GetBarOriginalIndex(bar as RibbonBar));
            }
            else
            {
                // No original bar index is stamped, so the bar's current position in the tab is
                // used.
                if (GetDynamicItem(bar as DependencyObject))
                {
                    QATCustomizationDialog.SetRibbonItemType(targetElement, 'c');
                    QATCustomizationDialog.SetItemBarIndex(targetElement, ribtab.Items.IndexOf(bar));
                }
                else
                    QATCustomizationDialog.SetItemBarIndex(targetElement, ribtab.Items.IndexOf(bar));
            }
        }

        /// <summary>
        /// Sets the indexes for the items to take back to its parent.
        /// </summary>
        /// <param name="target">Target that to be indexed.</param>
        /// <param name="tabGroupIndex">Index of TabGroup.</param>
        /// <param name="tabIndex">Index of Tab.</param>
        /// <param name="barIndex">Index of Bar.</param>
        /// <param name="list">Indexes of menu or Submenu.</param>
        /// <param name="backstage">Type of the Ribbon item.</param>
        private void SetItemIndexes(DependencyObject target, int tabGroupIndex, int tabIndex, int barIndex, List<string> list, char backstage)
        {
            // Negative indexes are skipped, which leaves any earlier attached value on the target
            // unchanged.
            if (target != null)
            {
                if (tabGroupIndex >= 0)
                    QATCustomizationDialog.SetItemTabGroupIndex(target, tabGroupIndex);

                if (tabIndex >= 0)
                    QATCustomizationDialog.SetItemTabIndex(target, tabIndex);

                if (barIndex >= 0)
                    QATCustomizationDialog.SetItemBarIndex(target, barIndex);

                // The item type is written on every call, including when it is the same as the
                // previous value.
                if (target != null)
                    QATCustomizationDialog.SetRibbonItemType(target, backstage);

                if (list != null)
                {
                    // The entries are joined with commas and the trailing comma is removed, so
                    // ["1","2"] becomes "1,2," and then "1,2". The list must hold at least one
                    // entry, because Remove drops the last character.
                    string listStr = "";
                    foreach (var index in list)
                        listStr += index + ",";

                    QATCustomizationDialog.SetItemIndexString(target, listStr.Remove(listStr.Length - 1));

                }
            }
        }
        /// <summary>
        /// Attaches the headers.
        /// </summary>
        private void AttachHeaders()
        {
            // The foreach casts assume every ribbon item is a RibbonTab and every tab item is a
            // RibbonBar. Each tab's current Caption and each bar's Header are stored as its
            // original header.
            foreach (RibbonTab tab in this.Items)
            {
                QATCustomizationDialog.SetTabOriginalHeader(tab, tab.Caption);
                foreach (RibbonBar bar in tab.Items)
                {
                    QATCustomizationDialog.SetBarOriginalHeader(bar, bar.Header);
                }
            }
        }

        /// <summary>
        /// Attaches the index.
        /// </summary>
        private void AttachIndex()
        {
            // Only a tab with a null Tag and no stamped index (-1) gets its current position
            // stamped. Later calls therefore keep the first recorded position rather than a
            // reordered one.
            foreach (RibbonTab tab in this.Items)
            {
                if (tab.Tag == null && QATCustomizationDialog.GetTabOriginalIndex(tab) == -1)
                    QATCustomizationDialog.SetTabOriginalIndex(tab, this.Items.IndexOf(tab));

                foreach (RibbonBar bar in tab.Items)
                {
                    // A bar gets both its own position in the tab and its tab's position in the
                    // ribbon. The same Tag and -1 rules apply, so these are recorded only once.
                    if (bar.Tag == null && QATCustomizationDialog.GetBarOriginalIndex(bar) == -1)
                    {
                        QATCustomizationDialog.SetBarOriginalIndex(bar, tab.Items.IndexOf(bar));
                        QATCustomizationDialog.SetTabOriginalIndex(bar, this.Items.IndexOf(tab));
                    }
                }
            }
        }

        /// <summary>
        /// Changes the tab order.
        /// </summary>
        /// <param name="Params">The params.</param>
        private void ChangeTabOrder(RibbonStateParams Params)
        {
            // The shared list field is emptied first, so each call builds the new order from
            // scratch.
            list.Clear();

            if (Params != null)
            {
                // Each saved tab entry is matched to the first ribbon tab whose current Caption
                // equals the saved OriginalCaption and that has not been taken yet. This way,
                // duplicate captions map to successive tabs.
                foreach (TabItemState containertab in Params.TabOrderList)
                {
                    foreach (object tab in this.Items)
                    {
                        if (tab is RibbonTab)
                        {
                            string tabCaption = (tab as RibbonTab).Caption;
                            string containerCaption = (containertab as TabItemState).OriginalCaption;

                            if (tabCaption == containerCaption && !(list.Contains(tab as RibbonTab)))
                            {
                                list.Add(tab as RibbonTab);
                                break;
                            }
                        }
                    }
                }
            }
            if (list.Count > 0)
            {
                int i = 0;
                // Matched tabs are moved to the front in saved order, and unmatched tabs follow in
                // their previous relative order. Example: Items [A,B,C] with saved order [C,A]
                // becomes [C,A,B] after C moves to 0, then stays [C,A,B] when A moves to 1.
                foreach (object item in list)
                {
                    this.Items.Remove(item);
                    this.Items.Insert(i, item);
                    i++;
                }
            }
        }

        /// <summary>
        /// Changes the bar order.
        /// </summary>
        /// <param name="Params">The params.</param>
        private void ChangeBarOrder(RibbonStateParams Params)
        {
            // The barList field is emptied so only bars found in this call are reordered.
            barList.Clear();

            if (Params != null)
            {
                foreach (BarItemState bar in Params.BarOrderList)
                {
                    // The saved TabIndex is read against the ribbon's current order, which
                    // ChangeTabOrder has already applied. Entries whose index is beyond the tab
                    // count are skipped.
                    int index = bar.TabIndex;
                    string barHeader = bar.OriginalHeader;
                    if (this.Items.Count > index)
                    {
                        foreach (object item in (this.Items[index] as RibbonTab).Items)
                        {
                            // Bars are matched by their current Header against the saved
                            // OriginalHeader. Every matching bar in that tab is collected,
                            // together with its tab position.
                            if ((item as RibbonBar).Header == barHeader)
                            {
                                RibbonBarOrder newBarItem = new RibbonBarOrder();
                                newBarItem.TabIndex = index;
                                newBarItem.RibbonBarItem = item as RibbonBar;
                                if (!barList.Contains(newBarItem))
                                    barList.Add(newBarItem);
                            }
                        }
                    }
                }
            }

            if (barList.Count > 0)
            {
                // Matched bars are moved to the front of their tab in list order. barRepeatFreq is
                // the next slot and resets to 0 when the tab index changes between consecutive
                // entries, so the saved list is expected to be grouped by tab. Example: entries X
                // then Y for tab 0 put X at slot 0 and Y at slot 1.
                int tabIndex = 0, barRepeatFreq = 0;
                foreach (RibbonBarOrder ribbonBarItem in barList)
                {
                    if (tabIndex != ribbonBarItem.TabIndex)
                        barRepeatFreq = 0;

                    // The bar is looked up again by reference because earlier moves in the same
                    // tab may have shifted its position.
                    RibbonTab ribtab = this.Items[ribbonBarItem.TabIndex] as RibbonTab;
                    int index = ribtab.Items.IndexOf(ribbonBarItem.RibbonBarItem);
                    RibbonBar bar = ribtab.Items[index] as RibbonBar;
                    ribtab.Items.Remove(bar);
                    ribtab.Items.Insert(barRepeatFreq, bar);
                    barRepeatFreq++;
                    tabIndex = ribbonBarItem.TabIndex;
                }
            }
        }

        /// <summary>
        /// Changes the tab visibility.
        /// </summary>
        /// <param name="Params">The params.</param>
        private void ChangeTabVisibility(RibbonStateParams Params)
        {
            if (Params != null)
            {
                // CollapsedTabList holds positions in the ribbon's current (already reordered)
                // Items. Listed tabs are collapsed, and tabs that are not listed keep whatever
                // visibility they have.
                foreach (int tabindex in Params.CollapsedTabList)
                {
                    RibbonTab tab = this.Items[tabindex] as RibbonTab;
                    if (tab != null)
                    {
                        tab.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Renames the tab.
        /// </summary>
        /// <param name="Params">The params.</param>
        private void RenameTab(RibbonStateParams Params)
        {
            // count walks the ribbon's tabs alongside the saved TabOrderList. It advances only
            // when the tab at that position still has the saved original caption, and this relies
            // on ChangeTabOrder having put the tabs in saved order. Example: Items [Home,View]
            // with saved [(Home→Start),(View→Look)] become Start and Look.
            int count = 0;
            if (Params != null)
            {
                foreach (TabItemState item in Params.TabOrderList)
                {
                    RibbonTab tab = this.Items.Count > count ? this.Items[count] as RibbonTab : null;
                    if (tab != null && tab.Caption == (item as TabItemState).OriginalCaption)
                    {
                        // The saved Caption is the name the user gave the tab. When nothing was
                        // renamed, it equals OriginalCaption.
                        tab.Caption = (item as TabItemState).Caption;
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// Renames the bar.
        /// </summary>
        /// <param name="Params">The params.</param>
        private void RenameBar(RibbonStateParams Params)
        {
            // Params must be non-null here, since BarOrderList is read without the null check the
            // other helpers make.
            int count = 0;
            for (int i = 0; i < this.Items.Count; i++)
            {
                RibbonTab tab = this.Items[i] as RibbonTab;
                if (tab != null)
                {
                    foreach (RibbonBar bar in tab.Items)
                    {
                        // Every bar is visited in tab order, and a running count pairs bars with
                        // BarOrderList entries. An entry is applied only when its TabIndex equals
                        // the current tab's position, so bars in tabs without saved entries keep
                        // their headers.
                        if (Params.BarOrderList.Count > count && (Params.BarOrderList[count] as BarItemState).TabIndex == i && Params.BarOrderList.Count > count)
                        {
                            bar.Header = (Params.BarOrderList[count] as BarItemState).Header;
                            count++;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Checks the specified file in isolated storage exists.
        /// </summary>
        /// <param name="storage">IsolatedStorage.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        private static bool FileExists(System.IO.IsolatedStorage.IsolatedStorageFile storage, string fileName)
        {
            // GetFileNames treats the name as a search pattern. Any match counts as the file
            // existing.
            return storage.GetFileNames(fileName).Length > 0;
        }

        /// <summary>
        /// Resets Ribbon state to the initial state.
        /// </summary>
        public void ResetRibbonState()
        {
            // Delegates to LoadDefaultState with the reset_StoreFile name field.
            LoadDefaultState(reset_StoreFile);
        }
        /// <summary>
        /// Deletes Ribbon state from isolated storage.
        /// </summary>
        public void DeleteRibbonState()
        {
            // Uses the store scoped to the current user and assembly, and deletes the
            // default_StoreFile entry from it.
            IsolatedStorageFile isoStorage = System.IO.IsolatedStorage.IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
            DeleteRibbonState(isoStorage, default_StoreFile);
        }
        /// <summary>
        /// Deletes Ribbon state specified isolated storage.
        /// </summary>
        /// <param name="isoStorage">IsolatedStorage.</param>
        /// <param name="deleteFileName">The file name</param>
        public void DeleteRibbonState(IsolatedStorageFile isoStorage, string deleteFileName)
        {
            // An empty name or a file that is not in the store makes this a no-op rather than an
            // error.
            if (!string.IsNullOrEmpty(deleteFileName))
                if (isoStorage.GetFileNames(deleteFileName).Length > 0)
                {
                    isoStorage.DeleteFile(deleteFileName);
                }
        }

        /// <summary>
        /// Loads window and Ribbon state to the Ribbon first time and on request.
        /// </summary>
        /// <param name="stateParams">RibbonStateParams.</param>
        /// <param name="loadWindowState">Specifies whether to load window state or not.</param>
        /// <param name="loadRibbonState">Specifies whether to load Ribbon state or not.</param>
        private void ApplyStateParams(RibbonStateParams stateParams, bool loadWindowState, bool loadRibbonState)
        {
            // if customize is present then add the tab collection present in Ribbon State Parameter
            if (ShowCustomizeRibbon)
            {
                // Saved dynamic tabs, bars and items are all appended, in that order, to the
                // single DynamicTabCollection. Null entries are skipped.
                if (stateParams != null)
                {
                    if (stateParams.RibbonDynamicTabCollection.Count > 0 || stateParams.RibbonDynamicBarCollection.Count > 0 ||
                    stateParams.RibbonDynamicItemCollection.Count > 0)
                    {
                        for (int i = 0; i < stateParams.RibbonDynamicTabCollection.Count; i++)
                        {
                            object obj = stateParams.RibbonDynamicTabCollection[i];
                            if (obj != null)
                                DynamicTabCollection.Add(obj as RibbonDynamicItem);
                        }


                        for (int i = 0; i < stateParams.RibbonDynamicBarCollection.Count; i++)
                        {
                            object obj = stateParams.RibbonDynamicBarCollection[i];
                            if (obj != null)
                                DynamicTabCollection.Add(obj as RibbonDynamicItem);
                        }

                        for (int i = 0; i < stateParams.RibbonDynamicItemCollection.Count; i++)
                        {
                            object obj = stateParams.RibbonDynamicItemCollection[i];
                            if (obj != null)
                                DynamicTabCollection.Add(obj as RibbonDynamicItem);
                        }

                        // The collection is not cleared here, so the count also includes anything
                        // it already held. The load call is made only when the count is nonzero.
                        if (DynamicTabCollection.Count > 0)
                        {
                            DynamicItemsEventArgs args = new DynamicItemsEventArgs(DynamicTabCollection);
                            FireLoadDynamicItems(args);
                        }

                    }
                }
            }

            // Runs before LoadRibbonParamsState, and so before tabs and bars are reordered or
            // renamed.
            AttachQATIndexes();

            if (stateParams != null)
            {
                // A null saved value leaves the current qatApplicationItemIndex in place.
                if (stateParams.QatApplicationItemIndex != null)
                    qatApplicationItemIndex = stateParams.QatApplicationItemIndex;
            }

            if (loadRibbonState)
                LoadRibbonParamsState(stateParams);

            // The toolbar is rebuilt only when it auto-persists or the QuickAccessToolbar element
            // is listed in PersistElements. UpdateQATItemsState dereferences stateParams, so
            // stateParams must be non-null on this path.
            if (this.QuickAccessToolBar != null)
            {
                if ((this.QuickAccessToolBar.AutoPersist) || PersistElements.Contains(RibbonElements.QuickAccessToolbar))
                    UpdateQATItemsState(stateParams);
            }

            // Window position and size are applied last, after the ribbon and toolbar content is
            // restored.
            if (loadWindowState)
                LoadWindowState(stateParams);
        }

        /// <summary>
        /// Updates QAT Items State based on StateParams.
        /// </summary>
        /// <param name="stateParams">State parameter.</param>
        private void UpdateQATItemsState(RibbonStateParams stateParams)
        {
            // The first pass normalizes QATItemsString. Entries are separated by ';', and the loop
            // stops before the last segment, so the string is expected to end with ';'.
            string resultContainer = null;
            string result = null;

            if (!string.IsNullOrEmpty(stateParams.QATItemsString))
            {
                string[] arrIndex = stateParams.QATItemsString.Split(';');

                for (int i = 0; i < arrIndex.Count() - 1; i++)
                {
                    // An entry without a comma is a Backstage item position. A non-tab item
                    // becomes "b,-1,-1,<pos>", and a BackstageTabItem becomes "b,-1,<n>,<pos>",
                    // where n counts the tab items before it. Example: Backstage [button, tabA,
                    // tabB] with entry "2" gives "b,-1,1,2", and entry "0" gives "b,-1,-1,0".
                    if (!arrIndex[i].Contains(','))
                    {
                        int index = Convert.ToInt32(arrIndex[i]);
                        if (BackStage.Items[index] != null && !(BackStage.Items[index] is BackstageTabItem))
                        {
                            result = "b,-1,-1," + arrIndex[i];
                        }
                        else if (BackStage.Items[index] is BackstageTabItem)
                        {
                            int cnt = 0;

                            for (int k = 0; k < BackStage.Items.Count; k++)
                            {
                                if (BackStage.Items[k] is BackstageTabItem)
                                {
                                    if (k == index)
                                    {
                                        result = "b,-1," + cnt + "," + arrIndex[i];
                                        break;
                                    }
                                    else
                                        cnt++;
                                }
                            }
                        }
                    }
                    else
                        result = arrIndex[i];

                    // Normalized entries are joined with ';' and no trailing separator. Entries
                    // that already contain commas are copied as they are.
                    if (resultContainer != null)
                        resultContainer += ";" + result;

                    else
                        resultContainer = result;

                    result = null;

                }
            }

            // An empty or missing string normalizes to "", so the later split yields no entries.
            if (resultContainer == null)
                resultContainer = "";

            stateParams.QATItemsString = resultContainer;

            string desQATIndex = stateParams.QATItemsString;
            // QATItemsInitialString lists comma-separated positions in QATInitialItems, with
            // duplicates removed. The positions listed in it are left out when initial items are
            // re-added below.
            List<string> secondPass = stateParams.QATItemsInitialString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList();

            // The flag is cleared during the rebuild and set back to true after the final order is
            // in place.
            raiseItemChangedEvent = false;

            // The toolbar Items and the command manager Items are emptied together. The code later
            // reads Items at the position an entry has in the command manager, so both lists must
            // stay aligned position by position.
            this.QuickAccessToolBar.CheckQATItemsCommand();
            this.QuickAccessToolBar.Items.Clear();
            this.QuickAccessToolBar.InternalCommandManager.Clear();

            List<int> r = new List<int>();

            foreach (string res in secondPass)
            {
                r.Add(int.Parse(res));
            }

            // Saved menu selections are restored on the toolbar's menu buttons, matched by
            // synchronized item or by label. Events are locked around the IsSelected change.
            foreach (Syncfusion.Windows.Tools.MenuItemState item in stateParams.QATMenuItems)
            {
                RibbonButton menuButton = this.QuickAccessToolBar.QATMenuItems.Cast<RibbonButton>()
                    .Where(menubtn => RibbonCommandManager.GetSynchronizedItem(menubtn) == item.SynchronizedItem || menubtn.Label == item.Label).FirstOrDefault();

                if (menuButton != null)
                {
                    menuButton.LockEvents();
                    menuButton.IsSelected = item.IsSelected;
                    menuButton.UnLockEvents();
                }
            }

            // Paired with UnlockQATItemsChange after key tips are reset.
            this.QuickAccessToolBar.LockQATItemsChange();

            this.QuickAccessToolBar.UpdateQATItemsState();

            // Example: three initial items with r = [1] re-add items 0 and 2 only.
            for (int i = 0; i < this.QATInitialItems.Count; i++)
            {
                if (!r.Contains(i))
                    AddItemToQAT(this.QATInitialItems[i]);
            }

            // index_List starts as a copy of all saved item states. States matched below are
            // removed from it, so it ends up holding the indexes that no initial item claimed.
            ArrayList index_List = new ArrayList(stateParams.QATItemsIndex);

            if (this.QATInitialItems.Count > 0)
            {
                foreach (QATItemState savedItem in stateParams.QATItemsIndex)
                {
                    // Labels are compared with carriage returns stripped, so multi-line labels
                    // still match. A match stores the saved Index as the item's mainQATindex.
                    QuickAccessToolBarItem qatItem = this.QuickAccessToolBar.InternalCommandManager.Items.Where
                        (item => item.Label.Replace("\r", "") == savedItem.Label.Replace("\r", "")).FirstOrDefault();

                    if (qatItem != null)
                    {
                        qatItem.mainQATindex = savedItem.Index;
                        index_List.Remove(savedItem);
                    }
                }
            }

            // Items from the normalized string are resolved to controls and added after the
            // initial items. Repeated entries are dropped by Distinct.
            List<string> dummyPass = desQATIndex.ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList();

            for (int i = 0; i < dummyPass.Count; i++)
            {
                AddItemToQAT(GetControlFromItemIndexString(dummyPass[i], true));
            }

            if (this.QATInitialItems.Count > 0)
            {
                for (int i = 0; i < this.QuickAccessToolBar.InternalCommandManager.Items.Count; i++)
                {
                    QuickAccessToolBarItem item = this.QuickAccessToolBar.InternalCommandManager.Items[i];
                    // Items still at mainQATindex -1 take the remaining saved indexes in list
                    // order, one each, until the list runs out.
                    if (item != null && item.mainQATindex == -1)
                    {
                        if (index_List.Count > 0)
                        {
                            item.mainQATindex = (index_List[0] as QATItemState).Index;
                            index_List.Remove(index_List[0]);
                        }
                    }
                }
            }

            if (this.QATInitialItems.Count > 0)
            {
                // The saved states are walked in saved order, and each is resolved to a toolbar
                // item by mainQATindex, with label as a fallback. The dictionary keys on the UI
                // element, so an element is taken only once. Items that no saved state matches are
                // not put back when the lists are refilled.
                Dictionary<UIElement, QuickAccessToolBarItem> dicItem = new Dictionary<UIElement, QuickAccessToolBarItem>();

                // After restart the application QuickAccessToolbar is reordered.
                foreach (QATItemState savedItem in stateParams.QATItemsIndex)
                {
                    QuickAccessToolBarItem qatItem = this.QuickAccessToolBar.InternalCommandManager.Items.Where
                            (item => item.mainQATindex == savedItem.Index).FirstOrDefault();

                    if (qatItem == null)
                        qatItem = this.QuickAccessToolBar.InternalCommandManager.Items.Where
                            (item => item.Label.Replace("\r", "") == savedItem.Label.Replace("\r", "")).FirstOrDefault();

                    if (qatItem != null && !dicItem.ContainsKey(this.QuickAccessToolBar.Items[this.QuickAccessToolBar.InternalCommandManager.Items.IndexOf(qatItem)] as UIElement))
                        dicItem.Add(this.QuickAccessToolBar.Items[this.QuickAccessToolBar.InternalCommandManager.Items.IndexOf(qatItem)] as UIElement, qatItem);
                }

                // Both lists are cleared and refilled together from dicItem, which keeps them
                // aligned position by position.
                this.QuickAccessToolBar.Items.Clear();
                this.QuickAccessToolBar.InternalCommandManager.Items.Clear();

                foreach (UIElement element in dicItem.Keys)
                {
                    // Time out error occurs when we add a control to QATToolBar sometimes.
                    try
                    {
                        // A failed Add is retried once. A second failure is ignored, and the
                        // command manager entry is added either way.
                        this.QuickAccessToolBar.Items.Add(element);
                    }
                    catch
                    {
                        try
                        {
                            this.QuickAccessToolBar.Items.Add(element);
                        }
                        catch { }
                    }
                    this.QuickAccessToolBar.InternalCommandManager.Items.Add(dicItem[element]);
                }
            }

            raiseItemChangedEvent = true;

            // Key tips are reassigned after the final order is set, so they follow the toolbar's
            // left-to-right order.
            ResetQATKeyTips();
            this.QuickAccessToolBar.UnlockQATItemsChange();

            // Quick Access Toolbar is not updated at a fast speed.
            this.QuickAccessToolBar.UpdateLayout();
            // Layout is forced after the rebuild so the toolbar measures and wraps its new items.
            this.QuickAccessToolBar.InvalidateMeasure();
            this.QuickAccessToolBar.NeedItemWrap = true;
            this.QuickAccessToolBar.UpdateItemsLayout();

            // A toolbar placed below the ribbon is drawn without its geometry (HasGeometry false).
            // Above the ribbon, the geometry is shown.
            IsQATBelow = stateParams.IsQATBelow;

            if (stateParams.IsQATBelow)
                (this.QuickAccessToolBar as QuickAccessToolBar).HasGeometry = false;
            else
                (this.QuickAccessToolBar as QuickAccessToolBar).HasGeometry = true;

            // Marks that the toolbar has been loaded at least once.
            this.IsQATOnceLoaded = true;

        }

        /// <summary>
        /// Loads Ribbon state from the ribbon state parameter.
        /// </summary>
        /// <param name="stateParams">The state parameter.</param>
        private void LoadRibbonParamsState(RibbonStateParams stateParams)
        {
            // The ribbon's display state is always restored. The customization steps below run
            // only when ShowCustomizeRibbon is set.
            this.RibbonState = stateParams.RibbonState;

            // if customize is present then add the tab collection present in Ribbon State Parameter
            if (ShowCustomizeRibbon)
            {
                // Order matters here. AttachIndex stamps declared positions before anything moves.
                // AttachHeaders runs after the custom tabs and bars are restored, so it covers
                // everything present at that point. ChangeTabOrder runs before the visibility and
                // bar-order steps because they read positions after reordering. The renames run
                // last because they match current captions against saved original captions.
                AttachIndex();
                RestoreCustomRibbonTab(stateParams);
                CreateBarForOldTab(stateParams);
                AttachHeaders();
                ChangeTabOrder(stateParams);
                ChangeTabVisibility(stateParams);
                ChangeBarOrder(stateParams);
                RenameTab(stateParams);
                RenameBar(stateParams);
            }
        }

        /// <summary>
        /// Loads the window states from state parameters.
        /// </summary>
        /// <param name="stateParams">The state parameters.</param>
        private void LoadWindowState(RibbonStateParams stateParams)
        {
            //Load Window states position
            string str = stateParams.WindowStates.Count >= 5 ? stateParams.WindowStates[4].ToString() : String.Empty;

            // Window position should maintained properly while loading the application in dual monitor.
            int sc_width = 0, sc_height = 0;
            // With several screens, a maximized window is first set to Normal so that Top and Left
            // take effect. The bounds are the sums of all working-area widths and heights.
            // Example: two 1920×1040 areas give 3840×2080, so a saved Left of 2500 is accepted.
            if (System.Windows.Forms.Screen.AllScreens.Length > 1)
            {
                if (RootWindow.WindowState == WindowState.Maximized)
                    RootWindow.WindowState = WindowState.Normal;

                for (int i = 0; i < System.Windows.Forms.Screen.AllScreens.Length; i++)
                {
                    sc_width += System.Windows.Forms.Screen.AllScreens[i].WorkingArea.Width;
                }

                for (int i = 0; i < System.Windows.Forms.Screen.AllScreens.Length; i++)
                {
                    sc_height += System.Windows.Forms.Screen.AllScreens[i].WorkingArea.Height;
                }

                // WindowStates is read as [0] Top, [1] Left, [2] Width, [3] Height, and [4] a
                // maximized flag stored as text.
                if (stateParams.WindowStates.Count > 0 && sc_height >= (double)stateParams.WindowStates[0])
                    RootWindow.Top = stateParams.WindowStates.Count > 0 ? (double)stateParams.WindowStates[0] : 0;
                if (stateParams.WindowStates.Count > 0 && sc_width >= (double)stateParams.WindowStates[1])
                    RootWindow.Left = stateParams.WindowStates.Count > 1 ? (double)stateParams.WindowStates[1] : 0;
            }
            else
            {
                // On one screen, Top and Left are applied only when they are positive and smaller
                // than the primary working area's height and width. Otherwise the window keeps its
                // current position.
                if (stateParams.WindowStates.Count > 0 && (double)stateParams.WindowStates[0] > 0)
                    if (System.Windows.Forms.Screen.AllScreens[0].WorkingArea.Height > (double)stateParams.WindowStates[0])
                        RootWindow.Top = stateParams.WindowStates.Count > 0 ? (double)stateParams.WindowStates[0] : 0;

                if (stateParams.WindowStates.Count > 0 && (double)stateParams.WindowStates[1] > 0)
                    if (System.Windows.Forms.Screen.AllScreens[0].WorkingArea.Width > (double)stateParams.WindowStates[1])
                        RootWindow.Left = stateParams.WindowStates.Count > 1 ? (double)stateParams.WindowStates[1] : 0;
            }
            // Ribbon window ignores values set in XAML.
            if (stateParams.WindowStates.Count > 3)
            {
                // Width and Height are restored only when at least four entries were saved.
                RootWindow.Width = stateParams.WindowStates.Count > 2 ? (double)stateParams.WindowStates[2] : 0;
                RootWindow.Height = stateParams.WindowStates.Count > 3 ? (double)stateParams.WindowStates[3] : 0;
            }
            // Ribbon is not maximized after restart application
            if (str.Equals("true"))
                RootWindow.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Resets keytips of QATItems explicitly.
        /// </summary>
        public void ResetQATKeyTips()
        {
            // The automatic key sequence is cleared so that tips restart from the first key.
            AutomaticKeys.m_keys.Clear();

            for (int i = 0; i < this.QuickAccessToolBar.InternalCommandManager.Items.Count; i++)
            {
                // Each command manager item, in toolbar order, receives the next key from the
                // sequence on its QAT element.
                var incrementedKey = AutomaticKeys.Next();
                SetKeyTip(this.QuickAccessToolBar.InternalCommandManager.Items[i].QATUIElement, incrementedKey);
            }
        }

        /// <summary>
        /// Shows the back stage.
        /// </summary>
        public void ShowBackStage()
        {
            // The flag is set even when the Backstage cannot be opened yet. The button is opened
            // only when both the ribbon window and the BackStageButton exist.
            this.showBackStage = true;
            if (this.m_ribbonWindow != null && this.BackStageButton != null)
                this.BackStageButton.IsOpen = true;
        }

        #endregion
    }
}
