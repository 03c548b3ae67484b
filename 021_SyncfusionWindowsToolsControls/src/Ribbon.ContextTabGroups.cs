/*
 * Keeps the Ribbon's tab strip in step with its contextual tab groups. Handlers for the
 * ContextTabGroups collection and for each group's RibbonTabs insert or remove tabs. They edit
 * Items directly, or go through the ItemsSource by reflection when one is bound. The same handlers
 * track the first and last visible group in m_firstVisibleGroup and m_lastVisibleGroup and set
 * HasVisibleContextTabGroup, which decides how the owning window's title bar is laid out. Static
 * dependency-property callbacks forward to instance methods, and the Quick Access Toolbar position
 * and ribbon state changes adjust the title bar and the checked tab before raising their events.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
	/// <summary>
	/// Represents Ribbon which holds RibbonsTabs.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Ribbon holds RibbonTabs, which holds RibbonGroup. Ribbon Tabs and Groups helps to organize options of the application.
	/// RibbonTab groups functionally related features following the methodology of toolbar button.
	/// Since, Ribbon is derived from selector, in Ribbon, one tab can be seen at a time.
	/// </para>
	/// </remarks>	
	public partial class Ribbon : Selector, IDisposable
	{
        #region Dependcy Properties
		#region HasVisibleContextTabGroup

		/// <summary>
		/// Represents event, which is raised when HasVisibleContextTabGroup property value has been changed.
		/// </summary>
		private static void OnHasVisibleContextTabGroupChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((Ribbon)d).OnHasVisibleContextTabGroupChanged(e);
		}
		#endregion

		#region IsQATBelow
		/// <summary>
		/// Represents event, which is raised when IsQATBelow property has been changed.
		/// </summary>
		private static void OnIsQATBelowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((Ribbon)d).OnIsQATBelowChanged(e);
		}
		#endregion

		#region RibbonState

		/// <summary>
		/// Represents event, which is raised when RibbonState property value has been changed.
		/// </summary>
		private void Ribbon_RibbonStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The change arguments are not read: any RibbonState change just triggers
			// SynchronizeRibbonState.
			this.SynchronizeRibbonState();
		}
		#endregion
		#endregion

		#region Internal Method

		/// <summary>
		/// Clears the context tabs.
		/// </summary>
		/// <remarks></remarks>
		private void ClearContextTabs()
		{
			// Items is copied first because the loop below removes entries from Items, and
			// removing from a collection while enumerating it throws.
			List<object> itemTabList = new List<object>();
			foreach(object item in this.Items)
			{
				itemTabList.Add(item);
			}

			// Tabs are removed only when at least one group exists, but the adorner reset further
			// down runs whenever ContextTabGroups is non-null.
			if(this.ContextTabGroups != null)
			{
				if(this.ContextTabGroups.Count > 0)
				{
					foreach(object tabItem in itemTabList)
					{
						RibbonTab contextTab = tabItem as RibbonTab;
						// A RibbonTab element placed directly in Items carries its own
						// ContextTabGroup. Any other item is data whose generated container holds
						// the group link.
						if(tabItem is RibbonTab && contextTab.ContextTabGroup != null)
						{
							this.Items.Remove(contextTab);
						}
						else if(!(tabItem is RibbonTab))
						{
                            // ContainerFromItem returns null for an item whose container has not
                            // been generated yet, so such a data item stays in Items.
                            RibbonTab ribTab = this.ItemContainerGenerator.ContainerFromItem(tabItem) as RibbonTab;
							if(ribTab != null && ribTab.ContextTabGroup != null)
							{
                                // While ItemsSource is set, WPF keeps Items read-only and direct
                                // edits throw. The item is therefore removed through the source's
                                // public Remove method, looked up by name. If the source type has
                                // no such method, the item is left in place.
                                if (this.ItemsSource == null)
                                {
                                    this.Items.Remove(tabItem);
                                }
                                else
                                {
                                    MethodInfo methodInfo = this.ItemsSource.GetType().GetMethod("Remove");
                                    object[] objArray = new object[] { tabItem };
                                    if (methodInfo != null)
                                    {
                                        methodInfo.Invoke(this.ItemsSource, objArray);
                                    }
                                }
							}
						}
					}
				}
				// Clears ContextAdorner on every RibbonTab element of every group, including tabs
				// that were not removed above. Plain data items in RibbonTabs are skipped.
				foreach(ContextTabGroup cTabGroup in this.ContextTabGroups)
				{
					foreach(var tab in cTabGroup.RibbonTabs)
					{
						if(tab is RibbonTab)
						{
							((RibbonTab)tab).ContextAdorner = null;
						}
					}
				}
			}
		}
		#endregion
		#region ContextTabGroups_CollectionChanged
		/// <summary>
		/// Handles the CollectionChanged event of the ContextTabGroups control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
		private void ContextTabGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only the first entry of NewItems or OldItems is read, so a notification that carries
			// several groups handles just one of them. Actions other than Add, Remove and Reset do
			// nothing.
			Int32 newIndex = -1;
			ContextTabGroupCollection tabGroups = sender as ContextTabGroupCollection;
			switch(e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					// Add takes one of two paths. If the group was appended at the end
					// (NewStartingIndex equals Count - 1, e.g. a third group at index 2), the
					// first path runs. Otherwise the group was inserted between existing groups.
					newIndex = tabGroups.Count - 1;
					ContextTabGroup tabGroup;
					if(newIndex == e.NewStartingIndex)
					{
						tabGroup = tabGroups[newIndex];
						// Updates the first/last visible group fields and
						// HasVisibleContextTabGroup, and shows or collapses the group, before its
						// tabs are added.
						this.CheckContextTabGroupVisibility(tabGroup);
						if(tabGroup.IsGroupVisible)
						{
							this.AddContextTabs(tabGroup);
							// When groups come from ContextGroupSource, each tab's generated
							// container is linked to its group. The container's Visibility is
							// bound to IsGroupVisible through BooleanToVisibilityConverter (true
							// gives Visible, false gives Collapsed), and the group's item
							// template, selector and container style are copied onto it.
							if(this.ContextGroupSource != null)//VSTHREAD-679 - To Include all ribbon tabs to logical tree as ContextGroupSource is not null.
							{
								foreach(object tabItem in tabGroup.RibbonTabs)
								{
									// Items without a generated container yet return null here and
									// are left unlinked.
									RibbonTab tab = this.ItemContainerGenerator.ContainerFromItem(tabItem) as RibbonTab;
									if(tab != null)
									{
										tab.ContextTabGroup = tabGroup;
										Binding myBinding = new Binding("IsGroupVisible");
										myBinding.Converter = new BooleanToVisibilityConverter();
										myBinding.Source = tabGroup;
										tab.SetBinding(Ribbon.VisibilityProperty, myBinding);
										tab.ContentTemplate = tabGroup.ItemTemplate;
										tab.ContentTemplateSelector = tabGroup.ItemTemplateSelector;
										tab.Style = tabGroup.ItemContainerStyle;
										
									}
								}
							}
						}
					}
					else
					{
						// This is the insertion path. It uses the event's index and item rather
						// than the collection's last entry, because the new group is not at the
						// end.
						newIndex = e.NewStartingIndex;
						tabGroup = e.NewItems[0] as ContextTabGroup;
						if(tabGroup.RibbonTabs.Count > 0)
						{
							// The target position defaults to the end of Items. The loop then
							// finds the first later group whose first tab is already in Items. For
							// example, with a new group at index 1 and group 2's first tab at
							// Items index 5, the new tabs are inserted from index 5 on, so tab
							// order follows group order.
							int contextTabIndex = this.Items.Count;
							for(int groupInd = newIndex + 1; groupInd < this.ContextTabGroups.Count; groupInd++)
							{
								if(this.ContextTabGroups[groupInd].RibbonTabs.Count > 0 && this.Items.IndexOf(this.ContextTabGroups[groupInd].RibbonTabs[0]) >= 0)
								{
									contextTabIndex = this.Items.IndexOf(this.ContextTabGroups[groupInd].RibbonTabs[0]);
									break;
								}
							}
							foreach(var tabItem in tabGroup.RibbonTabs)
							{
								// RibbonTab elements are always inserted, but data items only if
								// Items does not already hold them. Each insertion advances the
								// index, so a group's tabs keep their own order.
								if(tabItem is RibbonTab)
								{
									this.Items.Insert(contextTabIndex, tabItem);
									contextTabIndex = contextTabIndex + 1;
								}
								else if(!this.Items.Contains(tabItem))
								{
									if(this.ItemsSource == null)
									{
										this.Items.Insert(contextTabIndex, tabItem);
										contextTabIndex = contextTabIndex + 1;
									}
									else
									{   
										// In ItemsSource mode the source's Insert(index, item) is
										// called by reflection, with the index computed from
										// Items. If the source type lacks Insert, the index is not
										// advanced and the item is not added.
										MethodInfo methodInfo = this.ItemsSource.GetType().GetMethod("Insert");
										object[] param = new object[] { contextTabIndex, tabItem };
										if (methodInfo != null)
										{
											methodInfo.Invoke(this.ItemsSource, param);
											contextTabIndex = contextTabIndex + 1;
										}
									}
								}
							}
							// Container wiring runs after the insertions, when containers for the
							// newly added items can be found by ContainerFromItem.
							if(this.ContextGroupSource != null)
							{
								foreach(object tabItem in tabGroup.RibbonTabs)
								{
									RibbonTab tab = this.ItemContainerGenerator.ContainerFromItem(tabItem) as RibbonTab;
									if(tab != null)
									{
										tab.ContextTabGroup = tabGroup;
										Binding myBinding = new Binding("IsGroupVisible");
										myBinding.Converter = new BooleanToVisibilityConverter();
										myBinding.Source = tabGroup;
										tab.SetBinding(Ribbon.VisibilityProperty, myBinding);
										tab.ContentTemplate = tabGroup.ItemTemplate;
										tab.ContentTemplateSelector = tabGroup.ItemTemplateSelector;
										tab.Style = tabGroup.ItemContainerStyle;
									}
								}
							}
							// This path updates the first/last fields by position itself instead
							// of calling CheckContextTabGroupVisibility, and only when the group
							// has tabs. For example, if the first visible group sits at index 2
							// and the new group is at index 0, the new group becomes the first.
							if(tabGroup.IsGroupVisible)
							{
								if(this.m_firstVisibleGroup == null || newIndex < tabGroups.IndexOf(this.m_firstVisibleGroup))
								{
									this.m_firstVisibleGroup = tabGroup;
								}
								if(newIndex >= tabGroups.IndexOf(this.m_lastVisibleGroup))
								{
									this.m_lastVisibleGroup = tabGroup;
								}
								this.HasVisibleContextTabGroup = true;
							}
						}
					}
					// Both Add paths subscribe to the group's tab changes and visibility changes,
					// so later edits to the group flow through the handlers below.
					tabGroup.RibbonTabs.CollectionChanged += ContextTabGroup_RibbonTabs_CollectionChanged;
					tabGroup.IsGroupVisibleChanged += ContextTabGroup_IsGroupVisibleChanged;
					break;
				case NotifyCollectionChangedAction.Remove:
					// Removal unsubscribes only the tab-collection handler, removes the group's
					// tabs, and rescans for first/last. HasVisibleContextTabGroup is cleared when
					// no visible group remains, but it is not set to true here.
					var removedTabGroup = e.OldItems[0] as ContextTabGroup;
					removedTabGroup.RibbonTabs.CollectionChanged -= ContextTabGroup_RibbonTabs_CollectionChanged;
					this.RemoveContextTabs(removedTabGroup);
					this.m_firstVisibleGroup = this.GetFisrtVisibleGroup(this.ContextTabGroups);
					if(this.m_firstVisibleGroup == null)
					{
						this.HasVisibleContextTabGroup = false;
					}
					this.m_lastVisibleGroup = this.GetLastVisibleGroup(this.ContextTabGroups);
					break;
				case NotifyCollectionChangedAction.Reset:
					// After a Reset the groups are no longer in the collection, so they are found
					// again through the ContextTabGroup each tab in Items points to. Each link is
					// cleared as it is collected, and Contains keeps a group from being listed
					// twice.
					ContextTabGroupCollection tabGroupList = new ContextTabGroupCollection();
					foreach(object item in this.Items)
					{
						ContextTabGroup tabGroupItem = null;
						if(item is RibbonTab)
						{
							tabGroupItem = (item as RibbonTab).ContextTabGroup;
							if(tabGroupItem != null)
							{
								(item as RibbonTab).ContextTabGroup = null;
							}
						}
						else
						{
                            RibbonTab ribTab = this.ItemContainerGenerator.ContainerFromItem(item) as RibbonTab;
							if(ribTab != null)
							{
								tabGroupItem = ribTab.ContextTabGroup;
								if(tabGroupItem != null)
								{
									ribTab.ContextTabGroup = null;
								}
							}
						}
						if(tabGroupItem != null && !tabGroupList.Contains(tabGroupItem))
						{
							tabGroupList.Add(tabGroupItem);
						}
					}
					// For each collected group this unsubscribes, removes its tabs, resets both
					// visible-group fields and clears the toolbar's local MaxWidth.
					// HasVisibleContextTabGroup is left as it was.
					foreach(ContextTabGroup resetTabGroup in tabGroupList)
					{
						resetTabGroup.RibbonTabs.CollectionChanged -= ContextTabGroup_RibbonTabs_CollectionChanged;
						this.RemoveContextTabs(resetTabGroup);
						this.m_firstVisibleGroup = null;
						this.m_lastVisibleGroup = null;
						if(this.QuickAccessToolBar != null)
						{
							this.QuickAccessToolBar.ClearValue(FrameworkElement.MaxWidthProperty);
						}
					}
					break;
			}
		}
		#endregion

        /// <summary>
        /// Arranges the context tab groups.
        /// </summary>
        /// <remarks></remarks>
        private void ArrangeContextTabGroups()
        {
            // Rebuilds all context tabs. It clears them first, then passes the Ribbon's
            // DataContext down to the groups, then adds back each visible group's tabs in
            // collection order.
            this.ClearContextTabs();
            if (this.ContextTabGroups != null)
            {
                if (this.ContextTabGroups.Count > 0)
                {
                    foreach (ContextTabGroup tabGroup in this.ContextTabGroups)
                    {
                        if (tabGroup != null)
                        {
                            // A group with no DataContext inherits the Ribbon's. A group with its
                            // own DataContext is overwritten only if it has no ItemsSource and its
                            // DataContext differs from the Ribbon's.
                            if (tabGroup.DataContext == null)
                            {
                                if (this.DataContext != null)
                                    tabGroup.DataContext = this.DataContext;
                            }
                            else
                            {
                                if (this.DataContext != null && tabGroup.ItemsSource == null && tabGroup.DataContext != this.DataContext)
                                    tabGroup.DataContext = this.DataContext;
                            }
                        }
                    }
                }
                foreach (ContextTabGroup cTabGroup in this.ContextTabGroups)
                {
                    // Hidden groups are skipped entirely, so their tabs stay out of Items after
                    // ClearContextTabs.
                    if (cTabGroup.IsGroupVisible)
                    {
                        this.CheckContextTabGroupVisibility(cTabGroup);
                        this.AddContextTabs(cTabGroup);
                    }
                }
            }
        }

		#region ContextTabGroup_RibbonTabs_CollectionChanged
		/// <summary>
		/// Handles the CollectionChanged event of the ContextTabGroup_RibbonTabs control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
		private void ContextTabGroup_RibbonTabs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// The sender is a group's RibbonTabCollection, and lastIndex is its count after the
			// change. An appended tab therefore has NewStartingIndex equal to lastIndex - 1: a
			// group with two tabs gaining a third at index 2 has a count of 3.
			RibbonTabCollection ribbonTabs = sender as RibbonTabCollection;
			int lastIndex = ribbonTabs.Count;
			switch(e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					{
						// The new entry may be a data object rather than a RibbonTab. In that case
						// its generated container is used, and if that is null too, groups are
						// matched on the raw item.
						RibbonTab tabItem = e.NewItems[0] as RibbonTab;
                        if (tabItem == null)
                        {
                            tabItem = this.ItemContainerGenerator.ContainerFromItem(e.NewItems[0]) as RibbonTab;
                        }
                        ContextTabGroup tabGroup = null;
                        // The event only carries the collection, so the owning group is found by
                        // scanning ContextTabGroups. tabGroup stays null if no group contains the
                        // item.
                        foreach (ContextTabGroup cTabGroup in this.ContextTabGroups)
                        {
                            if (tabItem != null)
                            {
                                if (cTabGroup.RibbonTabs.Contains(tabItem))
                                {
                                    tabGroup = cTabGroup;
                                    break;
                                }
                            }
                            else
                            {
                                if (cTabGroup.RibbonTabs.Contains(e.NewItems[0]))
                                {
                                    tabGroup = cTabGroup;
                                    break;
                                }
                            }
                        }
						int newIndex = e.NewStartingIndex;
						if(newIndex == lastIndex - 1)
						{
							int tabGroupCount = this.ContextTabGroups.Count;
							int foundGroupIndex = this.ContextTabGroups.IndexOf(tabGroup);
							// A tab appended to the last group goes to the end of Items. If the
							// element already sits in a Ribbon's Items, it is taken out first,
							// because a WPF element can have only one logical parent.
							if(tabGroupCount - 1 == foundGroupIndex)
							{
								if(tabItem != null && tabItem.Parent is Ribbon && (tabItem.Parent as Ribbon).Items.Contains(tabItem))
								{
									(tabItem.Parent as Ribbon).Items.Remove(tabItem);
								}
                                if (this.ItemsSource == null)
                                {
								    this.Items.Add(tabItem);
                                }
                                else
                                {
                                    // In ItemsSource mode the raw new item, not its container, is
                                    // passed to the source's Add method, found by reflection.
                                    MethodInfo methodInfo = this.ItemsSource.GetType().GetMethod("Add");
                                    if (methodInfo != null)
                                    {
                                        object[] objArray = new object[] { e.NewItems[0] };
                                        methodInfo.Invoke(this.ItemsSource, objArray);
                                    }
                                }	
								// The visible-group fields are rescanned because the group may
								// have been empty, and so not yet counted, before this tab
								// arrived.
								this.m_firstVisibleGroup = this.GetFisrtVisibleGroup(this.ContextTabGroups);
								this.m_lastVisibleGroup = this.GetLastVisibleGroup(this.ContextTabGroups);
							}
							else
							{
								// For a tab appended to a group other than the last, the tab goes
								// right after the group's previous tab in Items. For example, if
								// the group's tabs are A, B and a new C, and B is at Items index
								// 6, C is inserted at 7.
								int tabCount = tabGroup.RibbonTabs.Count;
								if(tabCount > 1)
								{
									if(this.ItemsSource == null)
									{
										RibbonTab itemTab = tabGroup.RibbonTabs[tabCount - 2] as RibbonTab;
										int tabInd = this.Items.IndexOf(itemTab) + 1;
										this.Items.Insert(tabInd, tabItem);
									}
									else
									{
										int tabInd = this.Items.IndexOf(tabGroup.RibbonTabs[tabCount - 2]) + 1;
										MethodInfo methodInfo = this.ItemsSource.GetType().GetMethod("Insert");
										if (methodInfo != null)
										{
											object[] objArray = new object[] { tabInd,e.NewItems[0] };
											methodInfo.Invoke(this.ItemsSource, objArray);
										}
									}
								}
								else
								{
									// When this is the group's only tab, it is placed before the
									// first tab of the nearest later group that has tabs. That
									// group's tab position is used only when it is above 0 and
									// within Items.
									ContextTabGroup searchedTabGroup = null;
									for(int tabInd = foundGroupIndex + 1; tabInd < tabGroupCount; tabInd++)
									{
										if(this.ContextTabGroups[tabInd].RibbonTabs.Count != 0)
										{
											searchedTabGroup = this.ContextTabGroups[tabInd] as ContextTabGroup;
											break;
										}
									}
									if(searchedTabGroup != null)
									{
										int groupTabCount = this.Items.IndexOf(searchedTabGroup.RibbonTabs[0]);
										if(groupTabCount > 0 && groupTabCount < this.Items.Count)
										{
											if(this.ItemsSource == null)
											{
												this.Items.Insert(groupTabCount, tabItem);
											}
											else
											{
												MethodInfo methodInfo = this.ItemsSource.GetType().GetMethod("Insert");
												if (methodInfo != null)
												{
													object[] objArray = new object[] { groupTabCount, e.NewItems[0] };
													methodInfo.Invoke(this.ItemsSource, objArray);
												}
											}
										}
									}
									else
									{
                                        // If no later group has tabs, this group's tabs belong at
                                        // the end of Items.
                                        if (this.ItemsSource == null)
                                        {
                                            this.Items.Add(tabItem);
                                        }
                                        else
                                        {
                                            MethodInfo methodInfo = this.ItemsSource.GetType().GetMethod("Add");
                                            if (methodInfo != null)
                                            {
                                                object[] objArray = new object[] { e.NewItems[0] };
                                                methodInfo.Invoke(this.ItemsSource, objArray);
                                            }
                                        }
									}
									this.m_firstVisibleGroup = this.GetFisrtVisibleGroup(this.ContextTabGroups);
									this.m_lastVisibleGroup = this.GetLastVisibleGroup(this.ContextTabGroups);
								}
							}
						}
						else
						{
							// A tab inserted inside its group goes before the tab that now follows
							// it. For example, with RibbonTabs now A, B, C and C at Items index 8,
							// B is inserted at 8.
							int tabInd = this.Items.IndexOf(tabGroup.RibbonTabs[newIndex + 1]);
							if(this.ItemsSource == null)
							{
								this.Items.Insert(tabInd, tabItem);
							}
							else
							{
								MethodInfo methodInfo = this.ItemsSource.GetType().GetMethod("Insert");
								if (methodInfo != null)
								{
									object[] objArray = new object[] { tabInd, e.NewItems[0] };
									methodInfo.Invoke(this.ItemsSource, objArray);
								}
							}
						}
						
                        // In ItemsSource mode the container for the new data item is found after
                        // it was added to the source, and it is linked to its group the same way
                        // as in the group handler.
                        if (this.ItemsSource != null && tabGroup != null)
                        {
                            RibbonTab tab = this.ItemContainerGenerator.ContainerFromItem(e.NewItems[0]) as RibbonTab;
							if (tab != null)
							{
								tab.ContextTabGroup = tabGroup;
								Binding myBinding = new Binding("IsGroupVisible");
								myBinding.Converter = new BooleanToVisibilityConverter();
								myBinding.Source = tabGroup;
								tab.SetBinding(Ribbon.VisibilityProperty, myBinding);
								tab.ContentTemplate = tabGroup.ItemTemplate;
								tab.ContentTemplateSelector = tabGroup.ItemTemplateSelector;
								tab.Style = tabGroup.ItemContainerStyle;
							}
						}
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					// First/last are rescanned only when the group has become empty, since only
					// then can it stop counting as visible. Items itself is edited here only in
					// ItemsSource mode, through the source's Remove method.
					if (ribbonTabs.Count == 0)//VSTHREAD-837 update the variable which notify the visibility state of ribbon tabs.
					{
						m_firstVisibleGroup = this.GetFisrtVisibleGroup(this.ContextTabGroups);
						m_lastVisibleGroup = this.GetLastVisibleGroup(this.ContextTabGroups);
					}
					if (this.ItemsSource != null)
					{
						MethodInfo methodInfo = this.ItemsSource.GetType().GetMethod("Remove");
						if (methodInfo != null)
						{
							object[] objArray = new object[] { e.OldItems[0] };
							methodInfo.Invoke(this.ItemsSource, objArray);
						}
					}
					break;
			}
		}
		#endregion

		#region ContextTabGroup_IsGroupVisibleChanged
		/// <summary>
		/// Handles the IsGroupVisibleChanged event of the ContextTabGroup control.
		/// </summary>
		/// <param name="d">The target of the event.</param>
		/// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		private void ContextTabGroup_IsGroupVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// When a group becomes visible, all context tabs are cleared, the first/last range is
			// widened by index comparison, and AddVisibleContextTabGroups re-adds the tabs. When a
			// group is hidden, first/last are rescanned, the group is collapsed and its tabs are
			// removed.
			ContextTabGroup tabGroup = (ContextTabGroup)d;
			if(tabGroup.IsGroupVisible)
			{
				this.ClearContextTabs();
				if(m_firstVisibleGroup == null)
				{
					m_firstVisibleGroup = tabGroup;
				}
				else
				{
					int index = this.ContextTabGroups.IndexOf(this.m_firstVisibleGroup);
					int groupIndex = this.ContextTabGroups.IndexOf(tabGroup);
					if(groupIndex < index)
					{
						m_firstVisibleGroup = tabGroup;
					}
				}
				if(m_lastVisibleGroup == null)
				{
					m_lastVisibleGroup = tabGroup;
				}
				else
				{
					int index = this.ContextTabGroups.IndexOf(this.m_lastVisibleGroup);
					int groupIndex = this.ContextTabGroups.IndexOf(tabGroup);
					if(groupIndex > index)
					{
						m_lastVisibleGroup = tabGroup;
					}
				}
				tabGroup.Visibility = Visibility.Visible;
				this.AddVisibleContextTabGroups();
			}
			else
			{
				this.m_firstVisibleGroup = this.GetFisrtVisibleGroup(this.ContextTabGroups);
				this.m_lastVisibleGroup = this.GetLastVisibleGroup(this.ContextTabGroups);
				tabGroup.Visibility = Visibility.Collapsed;
				this.RemoveContextTabs(tabGroup);
			}
			// HasVisibleContextTabGroup mirrors whether any first visible group is known.
			if(m_firstVisibleGroup == null)
			{
				this.HasVisibleContextTabGroup = false;
			}
			else
			{
				this.HasVisibleContextTabGroup = true;
			}
			// A newly shown group has its first tab selected, provided that tab is a RibbonTab
			// element.
			if(tabGroup.IsGroupVisible && tabGroup.RibbonTabs.Count > 0)
			{
				RibbonTab ribbontabitem = tabGroup.RibbonTabs[0] as RibbonTab;
				if(ribbontabitem != null)
				{
					this.SelectedItem = ribbontabitem;
				}
			}
            // If a group was hidden and the selected item no longer has a container, the container
            // at index 0 is tried. If it is a RibbonTab, its index becomes the selection.
            RibbonTab tabItem = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as RibbonTab;
			if(tabGroup.IsGroupVisible == false && tabItem == null)
			{
				for(int i = 0; i < this.Items.Count; i++)
				{
					tabItem = this.ItemContainerGenerator.ContainerFromIndex(0) as RibbonTab;
					if(tabItem != null)
					{
						this.SelectedIndex = this.Items.IndexOf(tabItem);
						break;
					}
				}
			}
			// If the selected tab belongs to this group, the first visible container found is
			// unchecked, then the selected tab is checked and its index selected again.
			if(tabItem != null && tabGroup.RibbonTabs.Contains(tabItem))
			{
				foreach(object item in this.Items)
				{
                    RibbonTab tab = this.ItemContainerGenerator.ContainerFromItem(item) as RibbonTab;
					if(tab != null && tab.IsVisible)
					{
						tab.IsChecked = false;
						tabItem.IsChecked = true;
						this.SelectedIndex = this.Items.IndexOf(tabItem);
						break;
					}
				}
			}
		}
		#endregion

		#region CheckContextTabGroupVisibility
		/// <summary>
		/// Checks the context tab group visibility.
		/// </summary>
		/// <param name="tabGroup">The tab group.</param>
		/// <remarks></remarks>
		private void CheckContextTabGroupVisibility(ContextTabGroup tabGroup)
		{
			// Applies the same first/last bookkeeping as the visibility handler, but without
			// clearing or re-adding tabs. For example, with the first visible group at index 1 and
			// the last at 3, making group 4 visible sets the last to 4.
			ContextTabGroup tabGroups = tabGroup;
			if(tabGroups.IsGroupVisible)
			{
                if (m_firstVisibleGroup == null)
                {
                    m_firstVisibleGroup = tabGroups;
                }
                else
                {
                    int index = this.ContextTabGroups.IndexOf(m_firstVisibleGroup);
                    int groupIndex = this.ContextTabGroups.IndexOf(tabGroups);
                    if (groupIndex < index)
                    {
                        m_firstVisibleGroup = tabGroups;
                    }
                }
                if (m_lastVisibleGroup == null)
                {
                    m_lastVisibleGroup = tabGroups;
                }
                else
                {
                    int index = this.ContextTabGroups.IndexOf(m_lastVisibleGroup);
                    int groupIndex = this.ContextTabGroups.IndexOf(tabGroups);
                    if (groupIndex > index)
                    {
                        m_lastVisibleGroup = tabGroups;
                    }
                }
                tabGroups.Visibility = Visibility.Visible;
			}
			else
			{
                this.m_firstVisibleGroup = this.GetFisrtVisibleGroup(this.ContextTabGroups);
                this.m_lastVisibleGroup = GetLastVisibleGroup(this.ContextTabGroups);
                tabGroups.Visibility = Visibility.Collapsed;
			}
			if(m_firstVisibleGroup == null)
			{
				this.HasVisibleContextTabGroup = false;
			}
			else
			{
				this.HasVisibleContextTabGroup = true;
			}
            // If the selected tab is in this group, selection moves to the first visible tab in
            // Items. The selected tab is unchecked and that first visible tab is checked.
            RibbonTab tabItem = this.ItemContainerGenerator.ContainerFromItem(SelectedItem) as RibbonTab;
			if(tabItem != null && tabGroups.RibbonTabs.Contains(tabItem))
			{
				foreach(object item in this.Items)
				{
                    RibbonTab tab = this.ItemContainerGenerator.ContainerFromItem(item) as RibbonTab;
					if(tab != null && tab.IsVisible)
					{
						tabItem.IsChecked = false;
						tab.IsChecked = true;
						this.SelectedIndex = this.Items.IndexOf(tab);
						break;
					}
				}
			}
		}
		#endregion

        #region OnSelectedIndexChanged
        /// <summary>
        /// The static dependency-property callback forwards to the instance handler.
        /// </summary>
        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Ribbon)d).OnSelectedIndexChanged(e);
        }
        #endregion

		#region OnIsQATBelowChanged

		/// <summary>
		/// Called when [is qat below changed].
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnIsQATBelowChanged(DependencyPropertyChangedEventArgs e)
		{
			// Both branches set the title bar's QAT column width to 0. They differ only under the
			// Office2013 style with touch enabled, where the system icon's top margin is 5 with
			// the toolbar below and 13 with it above. The event is raised even when no ribbon
			// window exists.
			if (this.IsQATBelow && m_ribbonWindow != null)
			{
				m_ribbonWindow.TitleBar.QATColumnWidth = 0;
				if (SkinStorage.GetVisualStyle(this) == "Office2013")
				{
					if (SkinStorage.GetEnableTouch(this))
					{
						m_ribbonWindow.TitleBar.Part_SysIcon.Margin = new Thickness(8, 5, -9, 0);
					}
				}
			}
			else if (m_ribbonWindow != null)
			{
				m_ribbonWindow.TitleBar.QATColumnWidth = 0;
				if (SkinStorage.GetVisualStyle(this) == "Office2013")
				{
					if (SkinStorage.GetEnableTouch(this))
					{
						m_ribbonWindow.TitleBar.Part_SysIcon.Margin = new Thickness(8, 13, -9, 0);
					}
				}
			}
			if (this.IsQATBelowChanged != null)
			{
				this.IsQATBelowChanged(this, e);
			}
		}
		#endregion

		/// <summary>
		/// Arranges the ribbon state.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnRibbonStateChanged(DependencyPropertyChangedEventArgs e)
		{
			// The Adorner state shows the adorned ribbon and every other state hides it. The
			// backstage is hidden on every state change.
			if ((Tools.RibbonState)e.NewValue == Tools.RibbonState.Adorner)
			{
				this.ShowAdorned();
			}
			else
			{
				this.HideAdorned();
			}
			this.HideBackStageInternal();
			// Only a Show-to-Hide transition unchecks the selected tab. When no container is
			// found, the item at SelectedIndex is used, which works when Items holds RibbonTab
			// elements directly. Other transitions into Hide leave the checked state alone.
			if((Tools.RibbonState)e.NewValue == Tools.RibbonState.Hide && (Tools.RibbonState)e.OldValue == Tools.RibbonState.Show)
			{
                RibbonTab tabItem = this.ItemContainerGenerator.ContainerFromItem(SelectedItem) as RibbonTab;
				if(tabItem == null && this.SelectedIndex != -1)
				{
					tabItem = (RibbonTab)this.Items[this.SelectedIndex];
				}
				if(tabItem != null)
				{
					tabItem.IsChecked = false;
				}
			}
			else if((Tools.RibbonState)e.NewValue != Tools.RibbonState.Hide)
			{
				// Any non-Hide state checks the selected tab, found first as a container by index
				// and then as the item itself.
				RibbonTab tabItem = null;
				if(this.SelectedIndex != -1)
				{
					tabItem = this.ItemContainerGenerator.ContainerFromIndex(this.SelectedIndex) as RibbonTab;
				}
				if(tabItem == null && this.SelectedIndex != -1)
				{
					tabItem = this.Items[this.SelectedIndex] as RibbonTab;
				}
				if(tabItem != null)
				{
					tabItem.IsChecked = true;
				}
			}
			// Context tab adorners are cleared on every state change.
			if(this.ContextTabGroups != null)
			{
				foreach(ContextTabGroup cTabGroup in this.ContextTabGroups)
				{
					foreach(var tab in cTabGroup.RibbonTabs)
					{
						if(tab is RibbonTab)
						{
							((RibbonTab)tab).ContextAdorner = null;
						}
					}
				}
			}
			if(this.RibbonStateChanged != null)
			{
				this.RibbonStateChanged(this, e);
			}
			// Marks the items panel adorner layer as changed, after subscribers have been
			// notified.
			this.m_bItemsPanelAdornerLayerChanged = true;
		}

		/// <summary>
		/// Arranges the content.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnHasVisibleContextTabGroupChanged(DependencyPropertyChangedEventArgs e)
		{
			// With a visible group, the title container and the effect rectangle share one
			// TranslateTransform and are left-aligned, so both move together. BindingUtils links
			// TitleBar.HorizontalTitleOffsetProperty and the transform's X in OneWayToSource mode.
			if (this.m_ribbonWindow != null && this.m_ribbonWindow.TitleBar != null)
			{
				if (this.HasVisibleContextTabGroup)
				{
                    var transform = new TranslateTransform();

                    if (this.m_ribbonWindow.TitleBar.m_titleContainer != null)
                    {
                        this.m_ribbonWindow.TitleBar.m_titleContainer.RenderTransform = transform;
                        this.m_ribbonWindow.TitleBar.m_titleContainer.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        if (this.m_ribbonWindow.TitleBar.effectRect != null)
                        {
                            this.m_ribbonWindow.TitleBar.effectRect.RenderTransform = transform;
                            this.m_ribbonWindow.TitleBar.effectRect.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        }
                    }

					BindingUtils.SetBinding((DependencyObject)this.m_ribbonWindow.TitleBar, (DependencyObject)transform, TitleBar.HorizontalTitleOffsetProperty,
					TranslateTransform.XProperty, BindingMode.OneWayToSource);
				}
				else
				{
                    // Without a visible group, the title alignment is restored to the window's
                    // TitleTextAlignment, both render transforms are cleared, the effect rectangle
                    // is centred and the local TitleMaxWidth is dropped. The event is raised
                    // whether or not a window is present.
                    if (this.m_ribbonWindow.TitleBar.m_titleContainer != null)
                    {
                        this.m_ribbonWindow.TitleBar.m_titleContainer.HorizontalAlignment = m_ribbonWindow != null ? m_ribbonWindow.TitleTextAlignment : this.m_ribbonWindow.TitleBar.m_titleContainer.HorizontalAlignment;
                        this.m_ribbonWindow.TitleBar.m_titleContainer.ClearValue(FrameworkElement.RenderTransformProperty);
                        if (this.m_ribbonWindow.TitleBar.effectRect != null)
                        {
                            this.m_ribbonWindow.TitleBar.effectRect.ClearValue(FrameworkElement.RenderTransformProperty);
                            this.m_ribbonWindow.TitleBar.effectRect.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        }
                        this.m_ribbonWindow.TitleBar.ClearValue(TitleBar.TitleMaxWidthProperty);
                    }
				}
			}
			if (HasVisibleContextTabGroupChanged != null)
				this.HasVisibleContextTabGroupChanged(this, e);
		}

		#region QuickAccessToolBar collection Event

		/// <summary>
		/// Fires the QAT items collection changed.
		/// </summary>
		/// <param name="e">The <see cref="Syncfusion.Windows.Tools.Controls.QATItemsCollectionChangedEventArgs"/> instance containing the event data.</param>
		protected internal virtual void FireQATItemsCollectionChanged(QATItemsCollectionChangedEventArgs e)
		{
			// Raised only when there are subscribers. The handler takes the event arguments alone,
			// with no sender.
			if(this.QATItemsCollectionChanged != null)
			{
				this.QATItemsCollectionChanged(e);
			}
		}
		#endregion
	}
}
