/*
 * Converts ribbon elements to and from comma-separated position strings, and stamps elements with
 * the attached position values those strings are built from. GetItemIndexString reads the values
 * kept on an element through QATCustomizationDialog attached properties and maps stored original
 * tab and bar positions to current ones. It then writes a string whose first part is a type
 * letter, such as "r,1,2,3" or "b,2,0,1". GetControlFromItemIndexString parses such a string back
 * and walks tabs, bars, the backstage or the application menu to the element, returning either the
 * element itself stamped for the quick access toolbar or a stamped clone. SetItemIndexes and its
 * two helpers fill the attached values on a target from a source element's place, so a later
 * GetItemIndexString on the target describes where the source lives.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Syncfusion.Windows.Shared;


namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents control that provides a rich, extensible Ribbon-based user interface.	
    /// </summary>
    public partial class Ribbon : Selector, IDisposable
    {
        /// <summary>
        /// Gets the clone of an object from the provided index string.
        /// </summary>
        /// <param name="item">The Item.</param>
        /// <param name="isQAT">if set to <c>true</c> [is QA t].</param>
        /// <returns></returns>
        private object GetControlFromItemIndexString(object item, bool isQAT)
        {
            // Resolves a position string from GetItemIndexString to the element it names. The
            // first part selects the walk: a lone part for providers, toolbar defaults and direct
            // backstage items; "b" for backstage; "a" for the application menu; "t", "c" and "i"
            // for tabs and bars, partly matched by caption, header or label; anything else through
            // the plain index path. With isQAT the element itself is returned, otherwise a clone,
            // and either way it is stamped through the six-argument SetItemIndexes.
            object itemCloned = null;
            // tabindex is the tab position that gets stamped. It can differ from tabIndex, the
            // position used for lookup, when a tab carries a stored original index or when a
            // backstage ordinal is remapped.
            int tabindex = -1;
            int barindex = -1;
            // Starts as the bar lookup position and is replaced by the bar's stored original index
            // when isQAT is set and one exists.
            int barOriginalIndex = -1;
            int tabIndex = -1;
            int contextTabGroupIndex = -1;
            // Holds the parts after the type, tab and bar slots, which address nested items and
            // are handed to SetItemIndexes. It stays null for one-part strings and application
            // menu strings.
            List<string> remainingIndexes = null;

            // RemoveEmptyEntries drops the empty slots left where a tab or bar position was
            // omitted, so "a,,4" splits into two parts.
            string[] itemIndexes = item.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // A three- or four-part string without a known type letter, such as "1,2,3", is read
            // as "r,1,2,3" and split again. Later branches can then rely on the type being in the
            // first slot.
            if (itemIndexes.Length == 3 || itemIndexes.Length == 4)
            {
                if (itemIndexes[0] != "r" && itemIndexes[0] != "b" && itemIndexes[0] != "t" && itemIndexes[0] != "c" && itemIndexes[0] != "i" && itemIndexes[0] != "a")
                {
                    item = "r," + item;
                    itemIndexes = item.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            // A single part carries no type letter. "r" alone yields null, "Label$rcp" names a
            // command provider, "5q" a default toolbar item, and a bare number a direct backstage
            // item.
            if (itemIndexes.Length == 1)
            {
                if (itemIndexes[0].ToString().Equals("r"))
                {
                    return null;
                }
                else if (itemIndexes[0].ToString().EndsWith("$rcp"))
                {
                    // Cuts the label at the first "$rcp", so "Paste$rcp" looks up a provider whose
                    // Label is "Paste". FirstOrDefault gives null when no provider matches.
                    string rribbonCommandProviderLabel = itemIndexes[0].ToString().Remove(itemIndexes[0].ToString().IndexOf("$rcp"));
                    itemCloned = RibbonCommandManager.CommandDictionary.Values.Where<RibbonCommandProvider>(provider => provider.Label == rribbonCommandProviderLabel).FirstOrDefault();
                }
                else if (itemIndexes[0].ToString().EndsWith("q"))
                {///From QAT to Ribbon
                    // Removes every "q", so "5q" reads entry 5 of the toolbar's default items; a
                    // position past the end of the list throws.
                    itemCloned = this.QuickAccessToolBar.InternalCommandManager.m_defaultItems[int.Parse(itemIndexes[0].Replace("q", ""))];
                }
                else
                {
                    // Any other lone part must parse as an integer index into BackStage.Items, or
                    // int.Parse throws.
                    itemCloned = this.BackStage.Items[int.Parse(itemIndexes[0])];
                }
            }
            else if (itemIndexes[0].Equals("b"))
            {
                // The second part of a backstage string counts backstage tabs only, and -1 marks
                // an item placed straight in the backstage.
                tabIndex = int.Parse(itemIndexes[1]);
                if (tabIndex != -1)
                {
                    tabindex = tabIndex;

                    if (BackStage != null)
                    {
                        // Converts the tab ordinal to a position in BackStage.Items, skipping
                        // entries that are not BackstageTabItem. Example: for items [button, tab,
                        // button, tab] and ordinal 1, the tab at 1 counts as 0 and the loop stops
                        // at position 3. If the ordinal is never reached, tabIndex keeps its raw
                        // value.
                        int actualIndex = 0;
                        for (int i = 0; i < BackStage.Items.Count; i++)
                        {
                            if (BackStage.Items[i] is BackstageTabItem)
                            {
                                if (actualIndex == tabIndex)
                                {
                                    tabIndex = i;
                                    break;
                                }
                                actualIndex++;
                            }
                        }
                        itemCloned = BackStage.Items[tabIndex] as BackstageTabItem;
                    }

                    // The third part of a backstage string is always "0", so dropping the first
                    // three parts leaves only the nested positions to walk.
                    remainingIndexes = itemIndexes.ToList();
                    remainingIndexes.RemoveRange(0, 3);
                    foreach (string index in remainingIndexes)
                    {
                        // ItemsControl is tested first. A BackstageTabItem whose Content is a
                        // Panel is walked through the panel's Children instead.
                        if (itemCloned is ItemsControl)
                            itemCloned = (itemCloned as ItemsControl).Items[int.Parse(index)];
                        else if (itemCloned is BackstageTabItem && (itemCloned as BackstageTabItem).Content is Panel)
                            itemCloned = ((itemCloned as BackstageTabItem).Content as Panel).Children[int.Parse(index)];
                    }
                }
                else
                {
                    // A direct backstage item is written as "b,-1,0,4". Each remaining part
                    // replaces itemCloned with that BackStage.Items entry, so the last part
                    // decides.
                    remainingIndexes = itemIndexes.ToList();
                    remainingIndexes.RemoveRange(0, 3);
                    foreach (string index in remainingIndexes)
                    {
                        itemCloned = BackStage.Items[int.Parse(index)];
                    }
                }
            }
            else if (itemIndexes[0].Equals("a"))
            {
                SplitMenuButton sMenuBtn = null;
                // Four parts address an entry of an ApplicationMenuGroup: the menu item, the group
                // slot within its SplitMenuButton, and the entry within the group. This matches
                // the counting in SetApplicationMenuItemIndex.
                if (itemIndexes.Length == 4)
                {
                    tabIndex = int.Parse(itemIndexes[1]);

                    if (tabIndex != -1)
                    {
                        if (this.ApplicationMenu != null)
                        {
                            sMenuBtn = this.ApplicationMenu.Items[tabIndex] as SplitMenuButton;
                            if (sMenuBtn != null)
                            {
                                barindex = int.Parse(itemIndexes[2]);
                                itemCloned = (sMenuBtn.Items[barindex] as ApplicationMenuGroup).Items[int.Parse(itemIndexes[3])];
                            }
                        }
                    }
                }
                else
                {
                    // Two parts come from an item placed straight in the application menu. It is
                    // written "a,,4" because its tab and bar positions are -1 and are left out.
                    if (itemIndexes.Length == 2)
                    {
                        if (this.ApplicationMenu != null)
                            itemCloned = this.ApplicationMenu.Items[int.Parse(itemIndexes[1])];
                    }
                }
            }
            else if (itemIndexes[0].Equals("t") || itemIndexes[0].Equals("c") || itemIndexes[0].Equals("i"))
            {//Normal Tab,Workspace Tab,Bar in RibbonTab
                RibbonTab SelectedTab = null;
                if (itemIndexes.Length > 1)
                {
                    // Only "t" names its tab by Caption; "c" and "i" carry a numeric tab position
                    // in this slot.
                    if (!itemIndexes[0].Equals("t"))
                    {
                        tabIndex = int.Parse(itemIndexes[1]);
                        tabindex = tabIndex;
                    }
                    else
                    {
                        // Cast throws if any entry in Items is not a RibbonTab. When no caption
                        // matches, tabIndex stays -1 and no tab is selected.
                        SelectedTab = this.Items.Cast<RibbonTab>().Where<RibbonTab>(t => t.Caption == itemIndexes[1]).FirstOrDefault<RibbonTab>();
                        if (SelectedTab != null)
                        {
                            tabIndex = this.Items.IndexOf(SelectedTab);
                            tabindex = tabIndex;
                        }
                    }
                    if (tabIndex != -1)
                    {
                        if (this.Items.Count > tabIndex)
                        {
                            // Only the stamped tabindex takes the stored original index; the
                            // lookup below still uses the current position tabIndex.
                            if (isQAT)
                                if (QATCustomizationDialog.GetTabOriginalIndex(this.Items[tabIndex] as DependencyObject) != -1)
                                    tabindex = QATCustomizationDialog.GetTabOriginalIndex(this.Items[tabIndex] as DependencyObject);
                            SelectedTab = this.Items[tabIndex] as RibbonTab;
                        }
                    }
                }

                RibbonBar SelectedBar = null;
                if (itemIndexes.Length > 2)
                {
                    // Only "c" names its bar by Header; the other types carry a numeric bar
                    // position here.
                    if (!itemIndexes[0].Equals("c"))
                    {
                        barindex = int.Parse(itemIndexes[2]);
                        barOriginalIndex = barindex;
                    }
                    else
                    {
                        // Without a selected tab the bar stays null, and the walk below then ends
                        // in null.
                        SelectedBar = SelectedTab == null ? null : SelectedTab.Items.Cast<RibbonBar>().Where<RibbonBar>(t => t.Header == itemIndexes[2]).FirstOrDefault<RibbonBar>();
                        if (SelectedBar != null)
                        {
                            barindex = SelectedTab.Items.IndexOf(SelectedBar);
                            barOriginalIndex = barindex;
                        }
                    }
                    if (SelectedTab != null && barindex != -1)
                    {
                        if (SelectedTab.Items.Count > barindex)
                        {
                            if (isQAT)
                                if (QATCustomizationDialog.GetBarOriginalIndex(SelectedTab.Items[barindex] as DependencyObject) != -1)
                                    barOriginalIndex = QATCustomizationDialog.GetBarOriginalIndex(SelectedTab.Items[barindex] as DependencyObject);
                            SelectedBar = SelectedTab.Items[barindex] as RibbonBar;
                        }
                    }
                }
                // Exactly three parts name the bar itself.
                if (itemIndexes.Length == 3)
                {
                    itemCloned = SelectedBar;
                }
                else
                {
                    // With four or more parts, the first three are dropped and the rest walk down
                    // from the bar. With only two parts nothing is dropped and no bar was chosen,
                    // so the result is null, because null is neither an ItemsControl nor a Panel.
                    remainingIndexes = itemIndexes.ToList();
                    if (remainingIndexes.Count > 2)
                        remainingIndexes.RemoveRange(0, 3);
                    itemCloned = SelectedBar;
                    foreach (string index in remainingIndexes)
                    {
                        if (itemCloned is ItemsControl)
                        {
                            // A numeric position that is out of range leaves itemCloned at its
                            // current container rather than failing.
                            if (!itemIndexes[0].Equals("i"))
                            {
                                if ((itemCloned as ItemsControl).Items.Count > int.Parse(index))
                                    itemCloned = (itemCloned as ItemsControl).Items[int.Parse(index)];
                            }
                            else
                            {
                                // For "i" each remaining part is a control Label. Cast throws if
                                // an entry does not implement IRibbonControl, and a missing label
                                // makes the result null.
                                itemCloned = (itemCloned as ItemsControl).Items.Cast<IRibbonControl>().Where<IRibbonControl>(i => i.Label == index).FirstOrDefault<IRibbonControl>();
                            }
                        }
                        else if (itemCloned is Panel)
                            itemCloned = (itemCloned as Panel).Children[int.Parse(index)];
                    }
                }

            }
            else
            {//For Workspace sub tab item
                // Handles "r" and any other first part. A second part such as "0$ctg" selects a
                // context tab group and shifts tab, bar and item one slot right, so
                // "r,0$ctg,1,2,3" means group 0, its tab 1, bar 2, item 3.
                ContextTabGroup SelectedCTGroup = null;
                if (itemIndexes[1].EndsWith("$ctg"))
                {
                    contextTabGroupIndex = int.Parse(itemIndexes[1].Replace("$ctg", ""));
                    SelectedCTGroup = ContextTabGroups[contextTabGroupIndex];
                }
                RibbonTab SelectedTab = null;
                if (SelectedCTGroup != null)
                {
                    tabIndex = int.Parse(itemIndexes[2]);
                    tabindex = tabIndex;
                    // Inside a group the tab comes from the group's RibbonTabs rather than
                    // Ribbon.Items, and no original-index mapping is applied.
                    SelectedTab = SelectedCTGroup.RibbonTabs[tabIndex] as RibbonTab;
                }
                else
                {
                    tabIndex = int.Parse(itemIndexes[1]);
                    tabindex = tabIndex;
                    // An out-of-range tab leaves SelectedTab null, which carries through to a null
                    // result.
                    if (this.Items.Count > tabIndex)
                    {
                        if (isQAT)
                            if (QATCustomizationDialog.GetTabOriginalIndex(this.Items[tabIndex] as DependencyObject) != -1)
                                tabindex = QATCustomizationDialog.GetTabOriginalIndex(this.Items[tabIndex] as DependencyObject);
                        SelectedTab = this.Items[tabIndex] as RibbonTab;
                    }
                }
                RibbonBar SelectedBar = null;
                if (SelectedCTGroup != null)
                {
                    // The context group path indexes without range checks, so a bad tab or bar
                    // position throws rather than returning null.
                    barindex = int.Parse(itemIndexes[3]);
                    barOriginalIndex = barindex;
                    SelectedBar = SelectedTab.Items[barindex] as RibbonBar;
                }
                else if (itemIndexes.Length > 2)
                {
                    barindex = int.Parse(itemIndexes[2]);
                    barOriginalIndex = barindex;
                    if (SelectedTab != null && SelectedTab.Items.Count > barindex)
                    {
                        if (isQAT)
                            if (QATCustomizationDialog.GetBarOriginalIndex(SelectedTab.Items[barindex] as DependencyObject) != -1)
                                barOriginalIndex = QATCustomizationDialog.GetBarOriginalIndex(SelectedTab.Items[barindex] as DependencyObject);
                        SelectedBar = SelectedTab.Items[barindex] as RibbonBar;
                    }
                }

                // Three parts, or four parts with a context group, end at the bar.
                if (itemIndexes.Length == 3 || (itemIndexes.Length == 4 && SelectedCTGroup != null))
                {
                    itemCloned = SelectedBar;
                }
                else
                {
                    remainingIndexes = itemIndexes.ToList();
                    if (SelectedCTGroup != null)
                    {
                        // Drops the type, group, tab and bar slots, leaving the nested item
                        // positions.
                        if (remainingIndexes.Count > 3)
                            remainingIndexes.RemoveRange(0, 4);
                    }
                    else
                    {
                        if (remainingIndexes.Count > 2)
                            remainingIndexes.RemoveRange(0, 3);
                    }
                    itemCloned = SelectedBar;
                    foreach (string index in remainingIndexes)
                    {
                        if (itemCloned is ItemsControl)
                        {
                            // Unlike the "t", "c" and "i" walk, an out-of-range position here ends
                            // the lookup with null.
                            if ((itemCloned as ItemsControl).Items.Count > int.Parse(index))
                                itemCloned = (itemCloned as ItemsControl).Items[int.Parse(index)];
                            else return null;

                        }
                        else if (itemCloned is Panel)
                            itemCloned = (itemCloned as Panel).Children[int.Parse(index)];
                    }
                }
            }
            // The toolbar path stamps the found element itself with the preserved original tab and
            // bar positions and returns it uncloned.
            if (isQAT)
            {
                // Provider codes and other multi-character first parts have no type letter of
                // their own, so they are stamped as 'r'.
                // char.Parse needs a one-character first part.
                if (itemIndexes[0].Length > 1)
                    SetItemIndexes(itemCloned as UIElement, contextTabGroupIndex, tabindex, barOriginalIndex, remainingIndexes, 'r');
                else
                    SetItemIndexes(itemCloned as UIElement, contextTabGroupIndex, tabindex, barOriginalIndex, remainingIndexes, char.Parse(itemIndexes[0]));

                return itemCloned;
            }
            else
            {
                if (itemCloned != null)
                {
                    // Other callers get a copy from CloneManager.CloneGeneral instead of the
                    // ribbon's own element.
                    UIElement clonedObject = CloneManager.CloneGeneral(itemCloned, false);
                    // The toolbar item index is carried onto the clone, so GetItemIndexString can
                    // report it in the "q" form.
                    if (QuickAccessToolBar.GetQATItemIndex(itemCloned as DependencyObject) != -1)
                        QuickAccessToolBar.SetQATItemIndex(clonedObject, QuickAccessToolBar.GetQATItemIndex(itemCloned as DependencyObject));
                    // The clone is stamped with the lookup positions tabIndex and barindex rather
                    // than the original ones. For a backstage tab, that is the remapped
                    // BackStage.Items position.
                    if (itemIndexes[0].Length > 1)
                        SetItemIndexes(clonedObject as UIElement, contextTabGroupIndex, tabIndex, barindex, remainingIndexes, 'r');
                    else
                        SetItemIndexes(clonedObject as UIElement, contextTabGroupIndex, tabIndex, barindex, remainingIndexes, char.Parse(itemIndexes[0]));

                    return clonedObject;
                }
                return null;
            }
        }

        /// <summary>
        /// Builds the position string for use outside the toolbar, so type 'r' tab and bar
        /// positions are not translated.
        /// </summary>
        internal string GetItemIndexString(object item)
        {
            return GetItemIndexString(item, false);
        }

        /// <summary>
        /// Gets the string index for each item.
        /// </summary>
        /// <param name="item">The Item.</param>
        /// <returns>Returns the item index string.</returns>
        internal string GetItemIndexString(object item, bool isQAT)
        {
            // Returns early in two cases: a Tag holding a RibbonCommandProvider gives "Label$rcp",
            // and a toolbar item index gives "Nq". Otherwise it reads the attached group, tab,
            // bar, item and type values and maps stored original positions to current ones. It can
            // swap positions for captions, headers or labels, then joins the parts: type 'r', tab
            // 1, bar 2, item "3" gives "r,1,2,3".
            string itemindex = string.Empty;
            string itemTag = string.Empty;
            string barItemTag = string.Empty;
            if (item is FrameworkElement && (item as FrameworkElement).Tag is RibbonCommandProvider)
            {
                itemindex = ((item as FrameworkElement).Tag as RibbonCommandProvider).Label + "$rcp";
                return itemindex;
            }
            //Starup item
            if (item is FrameworkElement && (item as FrameworkElement).Tag is BackStageButton)
            {
            }
            //for BackStageCommand button -> should keep below the StartUp button check +
            else if (item is FrameworkElement && (item as FrameworkElement).Tag is BackStageCommandButton)
            {
            }
            else
            {
                //QAT items
                if (QuickAccessToolBar.GetQATItemIndex(item as DependencyObject) != -1)
                {
                    // Elements tagged with BackStageButton or BackStageCommandButton skip this
                    // check and always go on to the attached values below.
                    itemindex = QuickAccessToolBar.GetQATItemIndex(item as DependencyObject) + "q";
                    return itemindex;
                }
            }
            //For Context Tab Group
            int contextTabIndex = QATCustomizationDialog.GetItemTabGroupIndex(item as DependencyObject);
            //For Ribbon Bar
            int ribbonBarIndex = QATCustomizationDialog.GetItemBarIndex(item as DependencyObject);
            //For Ribbon Tab
            int ribbonTabIndex = QATCustomizationDialog.GetItemTabIndex(item as DependencyObject);
            //Ribbon Item
            string ribbonItemIndex = QATCustomizationDialog.GetItemIndexString(item as DependencyObject);
            //Ribbon Item Type
            char ribbontype = QATCustomizationDialog.GetRibbonItemType(item as DependencyObject);
            // In the toolbar case, a RibbonBar whose Tag is another RibbonBar is placed through
            // that tagged bar: its parent's position in Items and its own position within that
            // tab.
            if (isQAT)
            {
                if (item is RibbonBar && (item as RibbonBar).Tag is RibbonBar)
                {
                    ribbonTabIndex = this.Items.IndexOf((((item as RibbonBar).Tag as RibbonBar).Parent));
                    ribbonBarIndex = (this.Items[ribbonTabIndex] as RibbonTab).Items.IndexOf((item as RibbonBar).Tag);

                }
                else if (isQAT)
                {
                    // The stored tab position is matched against each tab's original index, and
                    // the first match gives the current position. When nothing matches, the stored
                    // value is written as it is. The bar is then found the same way within the
                    // chosen tab.
                    if (ribbontype == 'r')//Just we need convert the share item indexes to original indexes.
                    {
                        foreach (object tab in this.Items)
                        {
                            if (QATCustomizationDialog.GetTabOriginalIndex(tab as DependencyObject) == ribbonTabIndex)
                            {
                                ribbonTabIndex = this.Items.IndexOf(tab);
                                break;
                            }
                        }
                        if (ribbonTabIndex >= 0 && this.Items.Count > ribbonTabIndex)
                        {
                            foreach (object bar in (this.Items[ribbonTabIndex] as RibbonTab).Items)
                            {
                                if (QATCustomizationDialog.GetBarOriginalIndex(bar as DependencyObject) == ribbonBarIndex)
                                {
                                    ribbonBarIndex = (this.Items[ribbonTabIndex] as RibbonTab).Items.IndexOf(bar);
                                    break;
                                }
                            }
                        }
                    }
                    else if (ribbontype == 't' || ribbontype == 'c' || ribbontype == 'i')
                    {
                        // Uses the same position mapping as type 'r', plus text keys. A tab for
                        // which GetDynamicItem is true contributes its Caption, which only type
                        // 't' writes, and such a bar its Header, which only type 'c' writes.
                        foreach (object tab in this.Items)
                        {
                            if (QATCustomizationDialog.GetTabOriginalIndex(tab as DependencyObject) == ribbonTabIndex)
                            {
                                ribbonTabIndex = this.Items.IndexOf(tab);
                                break;
                            }
                        }
                        if (ribbonTabIndex != -1 && this.Items.Count > ribbonTabIndex && this.Items[ribbonTabIndex] is RibbonTab && GetDynamicItem(this.Items[ribbonTabIndex] as DependencyObject))
                        {
                            itemTag = (this.Items[ribbonTabIndex] as RibbonTab).Caption;
                        }
                        if (ribbonTabIndex >= 0 && this.Items.Count > ribbonTabIndex)
                        {
                            foreach (object bar in (this.Items[ribbonTabIndex] as RibbonTab).Items)
                            {
                                if (QATCustomizationDialog.GetBarOriginalIndex(bar as DependencyObject) == ribbonBarIndex)
                                {
                                    ribbonBarIndex = (this.Items[ribbonTabIndex] as RibbonTab).Items.IndexOf(bar);
                                    break;
                                }
                            }
                            if (ribbonBarIndex != -1 && (this.Items[ribbonTabIndex] as RibbonTab).Items.Count > ribbonBarIndex && this.Items[ribbonTabIndex] is RibbonTab && GetDynamicItem((this.Items[ribbonTabIndex] as RibbonTab).Items[ribbonBarIndex] as DependencyObject))
                                barItemTag = ((this.Items[ribbonTabIndex] as RibbonTab).Items[ribbonBarIndex] as RibbonBar).Header;

                            // A dynamic item's position is replaced by its Label, which
                            // GetControlFromItemIndexString matches for "i" strings. A bar
                            // position of -1 or an item position that does not parse throws, and
                            // the catch keeps the numeric item position.
                            if (ribbontype == 'i')
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(ribbonItemIndex) && ((this.Items[ribbonTabIndex] as RibbonTab).Items[ribbonBarIndex] as RibbonBar).Items.Count > int.Parse(ribbonItemIndex) && this.Items[ribbonTabIndex] is RibbonTab && GetDynamicItem(((this.Items[ribbonTabIndex] as RibbonTab).Items[ribbonBarIndex] as RibbonBar).Items[int.Parse(ribbonItemIndex)] as DependencyObject))
                                        ribbonItemIndex = (((this.Items[ribbonTabIndex] as RibbonTab).Items[ribbonBarIndex] as RibbonBar).Items[int.Parse(ribbonItemIndex)] as IRibbonControl).Label;
                                }
                                catch (Exception)
                                {
                                 //suppressed as Normally index can go out BAR Items.Count
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Outside the toolbar only 't', 'c' and 'i' are mapped, the same way as above.
                // Types such as 'r', 'b' and 'a' are written with their stored positions.
                if (ribbontype == 't' || ribbontype == 'c' || ribbontype == 'i')
                {
                    foreach (object tab in this.Items)
                    {
                        if (QATCustomizationDialog.GetTabOriginalIndex(tab as DependencyObject) == ribbonTabIndex)
                        {
                            ribbonTabIndex = this.Items.IndexOf(tab);
                            break;
                        }
                    }
                    if (ribbonTabIndex != -1 && this.Items.Count > ribbonTabIndex && this.Items[ribbonTabIndex] is RibbonTab && GetDynamicItem(this.Items[ribbonTabIndex] as DependencyObject))
                    {
                        itemTag = (this.Items[ribbonTabIndex] as RibbonTab).Caption;
                    }
                    if (ribbonTabIndex >= 0 && this.Items.Count > ribbonTabIndex)
                    {
                        foreach (object bar in (this.Items[ribbonTabIndex] as RibbonTab).Items)
                        {
                            if (QATCustomizationDialog.GetBarOriginalIndex(bar as DependencyObject) == ribbonBarIndex)
                            {
                                ribbonBarIndex = (this.Items[ribbonTabIndex] as RibbonTab).Items.IndexOf(bar);
                                break;
                            }
                        }
                        if (ribbonBarIndex != -1 && (this.Items[ribbonTabIndex] as RibbonTab).Items.Count > ribbonBarIndex && this.Items[ribbonTabIndex] is RibbonTab && GetDynamicItem((this.Items[ribbonTabIndex] as RibbonTab).Items[ribbonBarIndex] as DependencyObject))
                            barItemTag = ((this.Items[ribbonTabIndex] as RibbonTab).Items[ribbonBarIndex] as RibbonBar).Header;


                        if (ribbontype == 'i')
                        {
                              try
                                {
                            if (!string.IsNullOrEmpty(ribbonItemIndex) && ((this.Items[ribbonTabIndex] as RibbonTab).Items[ribbonBarIndex] as RibbonBar).Items.Count > int.Parse(ribbonItemIndex) && this.Items[ribbonTabIndex] is RibbonTab && GetDynamicItem(((this.Items[ribbonTabIndex] as RibbonTab).Items[ribbonBarIndex] as RibbonBar).Items[int.Parse(ribbonItemIndex)] as DependencyObject))
                                ribbonItemIndex = (((this.Items[ribbonTabIndex] as RibbonTab).Items[ribbonBarIndex] as RibbonBar).Items[int.Parse(ribbonItemIndex)] as IRibbonControl).Label;
                                }
                                catch (Exception)
                                {
                                 //suppressed as Normally index can go out BAR Items.Count
                                }
                        }
                    }
                }
            }
            // Composition starts with the type letter and a comma, for example "r,".
            itemindex = itemindex + ribbontype.ToString() + ",";
            // A context group is written as "N$ctg" straight after the type, the form the parser
            // looks for in the second part.
            if (contextTabIndex != -1)
                itemindex = itemindex + contextTabIndex + "$ctg" + ",";
            // Backstage strings always write the tab slot, even when it is -1, giving "b,-1,0,4"
            // for a direct backstage item.
            if (ribbontype == 'b')
                itemindex = itemindex + ribbonTabIndex + ",";
            else if (ribbontype == 't')
            {
                if (itemTag != "")
                    itemindex += itemTag + ",";
                else
                    itemindex = itemindex + ribbonTabIndex + ",";
            }
            else
            {
                // Other types leave out a -1 tab, so an application menu item at position 4
                // becomes "a,,4" and splits back into two parts.
                if (ribbonTabIndex != -1)
                    itemindex = itemindex + ribbonTabIndex + ",";
            }
            // The bar slot of a backstage string is always "0", and the parser skips it.
            if (ribbontype == 'b')
                itemindex = itemindex + 0;
            else if (ribbontype == 'c')
            {
                // For a dynamic bar, 'c' writes its Header, which the parser matches against
                // RibbonBar.Header.
                if (barItemTag != "")
                    itemindex += barItemTag;
                else
                    itemindex = itemindex + ribbonBarIndex;
            }
            else
            {
                if (ribbonBarIndex != -1)
                    itemindex = itemindex + ribbonBarIndex;
            }
            // The item string is added last, so its parts become the remaining positions the
            // parser walks below the bar.
            if (!string.IsNullOrEmpty(ribbonItemIndex))
                itemindex = itemindex + "," + ribbonItemIndex;
            return itemindex;
        }

        /// <summary>
        /// Sets the item indexes.
        /// </summary>
        /// <param name="Source">The source.</param>
        /// <param name="Target">The target.</param>
        internal void SetItemIndexes(object Source, object Target)
        {
            //already has been set in GetControlFromItemIndexString - skip here.
            if (Source is RibbonCommandProvider || (Source != null && QuickAccessToolBar.GetQATItemIndex(Target as DependencyObject) != -1))
                return;
            // Copies or derives attached position values for Target from Source, returning first
            // for providers and for targets that already hold a toolbar index. A source that
            // already carries a tab position, or has type 'b', is copied unchanged. Otherwise the
            // source's Parent decides which type and positions are stamped.
            FrameworkElement sourcelement = Source as FrameworkElement;
            FrameworkElement targetelement = Target as FrameworkElement;
            // A source with a tab position was stamped before, so its five values are copied
            // rather than derived again from a Parent it may not have.
            if (QATCustomizationDialog.GetItemTabIndex(sourcelement) != -1)
            {
                QATCustomizationDialog.SetItemTabGroupIndex(targetelement, QATCustomizationDialog.GetItemTabGroupIndex(sourcelement));
                QATCustomizationDialog.SetItemTabIndex(targetelement, QATCustomizationDialog.GetItemTabIndex(sourcelement));
                QATCustomizationDialog.SetItemBarIndex(targetelement, QATCustomizationDialog.GetItemBarIndex(sourcelement));
                QATCustomizationDialog.SetItemIndexString(targetelement, QATCustomizationDialog.GetItemIndexString(sourcelement));
                QATCustomizationDialog.SetRibbonItemType(targetelement, QATCustomizationDialog.GetRibbonItemType(sourcelement));
                return;
            }

            // Direct backstage items have tab -1, so type 'b' gets its own check to copy their
            // values too.
            if (QATCustomizationDialog.GetRibbonItemType(sourcelement) == 'b')
            {
                QATCustomizationDialog.SetItemTabGroupIndex(targetelement, QATCustomizationDialog.GetItemTabGroupIndex(sourcelement));
                QATCustomizationDialog.SetItemTabIndex(targetelement, QATCustomizationDialog.GetItemTabIndex(sourcelement));
                QATCustomizationDialog.SetItemBarIndex(targetelement, QATCustomizationDialog.GetItemBarIndex(sourcelement));
                QATCustomizationDialog.SetItemIndexString(targetelement, QATCustomizationDialog.GetItemIndexString(sourcelement));
                QATCustomizationDialog.SetRibbonItemType(targetelement, QATCustomizationDialog.GetRibbonItemType(sourcelement));
                return;
            }
            //return for share command ribbon button
            if ((sourcelement is RibbonButton) && ((sourcelement as RibbonButton).Tag is RibbonCommandProvider))
                return;
            // Positions are derived from Parent below. A source with no Parent gets no positions,
            // and the target's toolbar index is reset to -1.
            if (sourcelement != null)
            {
                if (sourcelement.Parent != null)
                {
                    if (sourcelement.Parent is RibbonTab)
                    {//type t
                        // A RibbonTab parent stamps only RibbonBar sources, and SetTabBarIndexes
                        // receives the bar as both source and bar.
                        if (sourcelement is RibbonBar)
                        {
                            SetTabBarIndexes(sourcelement, targetelement, sourcelement);
                        }
                    }
                    else if (sourcelement.Parent is RibbonBar || sourcelement.Parent is DropDownButton || sourcelement.Parent is DropDownMenuGroup ||
                    sourcelement.Parent is RibbonMenuGroup)//type b
                    {
                        RibbonBar ribbonBar;
                        // GetIndexString returns the item's index string and gives the containing
                        // bar through out. A null bar leaves the target unstamped.
                        string itemIndex = GetIndexString(sourcelement, out ribbonBar);
                        if (ribbonBar != null)
                        {
                            // Dynamic items switch to type 'i', so GetItemIndexString later writes
                            // their Label in place of the position.
                            if (GetDynamicItem(sourcelement))
                                QATCustomizationDialog.SetRibbonItemType(targetelement, 'i');
                            QATCustomizationDialog.SetItemIndexString(targetelement, itemIndex);
                            SetTabBarIndexes(sourcelement, targetelement, ribbonBar);

                        }
                    }
                    else if (sourcelement.Parent is Backstage)
                    {
                        // Direct backstage items get tab and bar -1 and their position in
                        // BackStage.Items, which GetItemIndexString writes as "b,-1,0,N".
                        QATCustomizationDialog.SetRibbonItemType(targetelement, 'b');
                        QATCustomizationDialog.SetItemTabIndex(targetelement, -1);
                        QATCustomizationDialog.SetItemBarIndex(targetelement, -1);
                        QATCustomizationDialog.SetItemIndexString(targetelement, BackStage.Items.IndexOf(sourcelement).ToString());
                    }
                    else if (sourcelement.Parent is BackstageTabItem)
                    {
                        SetBackStageTabItemIndex(targetelement, sourcelement);
                    }
                    else if (sourcelement.Parent is ApplicationMenu)
                    {
                        // Direct application menu items get tab and bar -1, which
                        // GetItemIndexString leaves out, giving the two-part "a,,N" form.
                        QATCustomizationDialog.SetRibbonItemType(targetelement, 'a');
                        QATCustomizationDialog.SetItemTabIndex(targetelement, -1);
                        QATCustomizationDialog.SetItemBarIndex(targetelement, -1);
                        QATCustomizationDialog.SetItemIndexString(targetelement, this.ApplicationMenu.Items.IndexOf(sourcelement).ToString());
                    }
                    else if (sourcelement.Parent is ApplicationMenuGroup)
                    {
                        SetApplicationMenuItemIndex(targetelement, sourcelement);
                    }
                }
                else
                {
                    QuickAccessToolBar.SetQATItemIndex(targetelement, -1);
                }
            }
        }


        /// <summary>
        /// Sets the back stage tab item index.
        /// </summary>
        /// <param name="targetelement">The targetelement.</param>
        /// <param name="sourcelement">The sourcelement.</param>
        private void SetBackStageTabItemIndex(FrameworkElement targetelement, FrameworkElement sourcelement)
        {
            // Finds sourcelement among the Panel children of backstage tabs and stamps type 'b',
            // the tab ordinal and the child position. The ordinal counts only BackstageTabItem
            // entries from -1, so the first tab is 0, which is the ordinal
            // GetControlFromItemIndexString turns back into a BackStage.Items position. Example:
            // the third child of the second tab gives tab 1 and "2", and with no context group it
            // is written "b,1,0,2". The bar index is not set, since the string writes "0" there
            // anyway.
            int tabItmIndex = -1;
            int itemIndex = 0;

            if (BackStage != null && BackStage.Items.Count > 0)
            {
                foreach (object backstageItem in BackStage.Items)
                {
                    if (backstageItem is BackstageTabItem)
                    {
                        tabItmIndex += 1;
                        // Child positions restart at 0 for every backstage tab.
                        itemIndex = 0;
                        if ((backstageItem as BackstageTabItem).Content is Panel)
                        {
                            foreach (object child in ((backstageItem as BackstageTabItem).Content as Panel).Children)
                            {
                                if (child == sourcelement)
                                {
                                    QATCustomizationDialog.SetRibbonItemType(targetelement, 'b');
                                    QATCustomizationDialog.SetItemTabIndex(targetelement, tabItmIndex);
                                    QATCustomizationDialog.SetItemIndexString(targetelement, itemIndex.ToString());
                                }
                                itemIndex += 1;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets the application menu item index.
        /// </summary>
        /// <param name="targetelement">The targetelement.</param>
        /// <param name="sourcelement">The sourcelement.</param>
        private void SetApplicationMenuItemIndex(FrameworkElement targetelement, FrameworkElement sourcelement)
        {
            // Finds sourcelement among ApplicationMenuGroup entries inside SplitMenuButton items
            // and stamps type 'a' with menu position, group slot and entry position. tabIndex
            // counts every menu item, and barindex counts every SplitMenuButton item, group or
            // not, so both match the direct Items indexing the parser uses. Example: entry 0 of
            // the group at slot 1 of menu item 2 gives "a,2,1,0".
            int tabIndex = -1;
            int barindex = 0;
            int itemIndex = 0;
            if (ApplicationMenu != null && ApplicationMenu.Items.Count > 0)
            {
                foreach (object menuItem in ApplicationMenu.Items)
                {
                    tabIndex += 1;
                    if (menuItem is SplitMenuButton)
                    {
                        foreach (object ocont in (menuItem as SplitMenuButton).Items)
                        {
                            if (ocont is ApplicationMenuGroup)
                            {
                                foreach (object groupItem in (ocont as ApplicationMenuGroup).Items)
                                {
                                    if (groupItem == sourcelement)
                                    {
                                        QATCustomizationDialog.SetRibbonItemType(targetelement, 'a');
                                        QATCustomizationDialog.SetItemTabIndex(targetelement, tabIndex);
                                        QATCustomizationDialog.SetItemBarIndex(targetelement, barindex);
                                        QATCustomizationDialog.SetItemIndexString(targetelement, itemIndex.ToString());
                                    }
                                    itemIndex += 1;
                                }
                                // Entry positions restart at 0 for each group, and group slots
                                // restart for each SplitMenuButton below.
                                itemIndex = 0;
                            }
                            barindex += 1;
                        }
                        barindex = 0;
                    }
                }
            }
        }
    }

}
