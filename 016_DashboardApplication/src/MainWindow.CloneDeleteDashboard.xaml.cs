/*
 * Manages the set of dashboards in the main window. It copies filter actions and refresh settings
 * from one open designer to a copy, picks a unique copy name, keeps the recent-dashboards XML file
 * and the dashboards panel list in step, adds and deletes dashboards with their tabs, numbered
 * names and widgets, and opens the bin, import and publish data-source actions. Adding a dashboard
 * and a confirmed delete both call UpdateDashboardCollection, which rebuilds the panel list from
 * dashboardDisplayNames, so that dictionary is changed before the call. The shared state lives on
 * the window: DashboardDesignerCollection, dashboardDisplayNames, _addedDashboardNames,
 * DashboardRefreshSettings, TotalControls and the current DashboardDesigner.
 */
#region Using Namespaces
using DashboardApplication.ViewModel;
using log4net;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Server.Base.Encryption;
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
#endregion

namespace DashboardApplication
{
    #region Using Namespaces
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Modules.Controls;
    using Syncfusion.DashboardDesigner.Security;
    using Syncfusion.DashboardDesigner.Security.Model;
    using System.ComponentModel.Design;
    using System.Web;
    using ChildWindows.UserControls;
    using ChildWindows.ViewModel;
    using DashboardApplication.ChildWindows;
    using Helpers;
    using Localization;
    using System.Xml.Serialization;
    #endregion

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ChromelessWindow
    {
        #region Dashboard Clone

        /// <summary>
        /// Clones the Dashboard Master slave filter Actions .
        /// </summary>
        /// <param name="actualDashboard"></param>
        /// <param name="copyDashboard"></param>
        private static void CloneDashboardMasterSlaveFilterActions(DashboardDesigner actualDashboard, DashboardDesigner copyDashboard)
        {
            // Both designers and their reports must exist; if any is missing, nothing is copied
            // and the copy keeps whatever filter actions it already had.
            if (actualDashboard == null ||
               actualDashboard.CurrentDashboardReport == null ||
               copyDashboard == null ||
               copyDashboard.CurrentDashboardReport == null)
            {
                return;
            }

            // When the source has no master-slave actions, the copy's list is left as it is rather
            // than replaced with an empty one.
            if (actualDashboard.MasterSlaveFilterActions != null &&
                actualDashboard.MasterSlaveFilterActions.Count > 0)
            {
                List<MasterSlaveFilterAction> FilterActionsList = actualDashboard.MasterSlaveFilterActions;

                var ClonedFilterActionsList = new List<MasterSlaveFilterAction>();

                FilterActionsList.ForEach(item =>
                    {
                        // Each master entry is rebuilt as a new object that keeps the same master
                        // control name, so later edits to the copy's action list do not touch the
                        // source's list.
                        var cloneToUpdate = new MasterSlaveFilterAction { MasterControlName = item.MasterControlName };

                        cloneToUpdate.FilterActions.AddRange(item.FilterActions.Select(i =>
                        {
                            // A new FilterAction takes the source's name, customisation flags and
                            // FilterScheme through the initializer; only the Slaves and
                            // FilterCases collections are refilled below.
                            var slavesFilterAction = new FilterAction
                            {
                                FilterActionName = i.FilterActionName,
                                IsFilterCasesCustomized = i.IsFilterCasesCustomized,
                                IsSlavesCustomized = i.IsSlavesCustomized,
                                FilterScheme = i.FilterScheme
                            };

                            // The collection is cleared first, so the new action holds exactly the
                            // source's slaves and nothing its constructor may have put there.
                            slavesFilterAction.Slaves.Clear();
                            slavesFilterAction.Slaves.AddRange(i.Slaves);

                            // The same clear-then-add pattern leaves the filter cases an exact
                            // match of the source's entries.
                            slavesFilterAction.FilterCases.Clear();
                            slavesFilterAction.FilterCases.AddRange(i.FilterCases);

                            return slavesFilterAction;
                        }).ToList());

                        ClonedFilterActionsList.Add(cloneToUpdate);
                    });
                // The copy gets the whole rebuilt list in one assignment, after every master entry
                // has been processed.
                copyDashboard.MasterSlaveFilterActions = ClonedFilterActionsList;
            }
        }

        /// <summary>
        /// Clones the Dashboard Refresh Settings.
        /// </summary>
        /// <param name="actualDashboard"></param>
        /// <param name="copyDashboard"></param>
        private void CloneDashboardRefreshSettings(DashboardDesigner actualDashboard, DashboardDesigner copyDashboard)
        {
            // Settings are kept in one window-wide list, keyed by report Id. If that list is empty
            // or null, the copy gets no refresh entry.
            if (DashboardRefreshSettings != null && DashboardRefreshSettings.Count > 0)
            {
                if (actualDashboard == null ||
                    actualDashboard.CurrentDashboardReport == null ||
                    copyDashboard == null ||
                    copyDashboard.CurrentDashboardReport == null)
                {
                    return;
                }

                // The source's entry is found by its report Id. If no entry matches, no entry is
                // added for the copy.
                var dashboardRefreshSetting = DashboardRefreshSettings.FirstOrDefault(i => i.ID == actualDashboard.CurrentDashboardReport.Id);

                if (dashboardRefreshSetting != null)
                {
                    // The constructor gets the copy's internal name, but the initializer then sets
                    // DashboardName to the display name, Name to the internal name and ID to the
                    // copy's Id. Later lookups by ID therefore find this entry for the copy.
                    var cloneToUpdate = new RefreshSettingsInformation(copyDashboard.CurrentDashboardReport.DashboardName)
                    {
                        IsAutoRefresh = dashboardRefreshSetting.IsAutoRefresh,
                        IsDashboardBasis = dashboardRefreshSetting.IsDashboardBasis,
                        IsLiveData = dashboardRefreshSetting.IsLiveData,
                        IsRowCount = dashboardRefreshSetting.IsRowCount,
                        IsWidgetBasis = dashboardRefreshSetting.IsWidgetBasis,
                        IsWidgetSortedOrder = dashboardRefreshSetting.IsWidgetSortedOrder,
                        TimerString = dashboardRefreshSetting.TimerString,
                        TimeSettings = dashboardRefreshSetting.TimeSettings,
                        Widgets = dashboardRefreshSetting.Widgets,
                        DashboardName = copyDashboard.CurrentDashboardReport.DashboardDisplayName,
                        Name = copyDashboard.CurrentDashboardReport.DashboardName,
                        ID = copyDashboard.CurrentDashboardReport.Id
                    };
                    // The entry is appended, so the shared list then holds one entry for the
                    // source and one for the copy.
                    DashboardRefreshSettings.Add(cloneToUpdate);
                }
            }
        }
        #endregion
        /// <summary>
        /// Updates the Duplicate Dashboard Name.
        /// </summary>
        /// <param name="NewDashhboardName"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
        internal string UpdateDuplicateDashboardName(string NewDashhboardName, string Name)
        {
            // Invoke is synchronous, so the lambda runs on the UI thread and finishes before the
            // return below reads the captured name it has changed.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() =>
            {
                // Name is appended if the joined text is not already a display name. Otherwise a
                // number is added as well.
                if (!dashboardDisplayNames.Any(a => a.Value.Equals(NewDashhboardName + Name)))
                    NewDashhboardName += Name;
                else
                {
                    int i;
                    // The loop counts up from 1 to the first free number. For example, with base
                    // "Sales", Name "_Copy", and "Sales_Copy" and "Sales_Copy1" both taken, i
                    // stops at 2 and the result is "Sales_Copy2".
                    for (i = 1; dashboardDisplayNames.Any(j => j.Value.Equals(NewDashhboardName + Name + i)); i++) ;
                    NewDashhboardName += Name + i;
                }
            }));
            return NewDashhboardName;
        }

        /// <summary>
        /// Updates the Recent Dashboard List.
        /// </summary>
        /// <param name="dashboardName">the specified dashboard name</param>
        /// <param name="dashboardPath">the specified dashboard path</param>
        public void UpdateRecentDashboardList(string dashboardName, string dashboardPath)
        {
            // The folder is created on first use, so the StreamWriter below can open the file.
            if (!Directory.Exists(DashboardsFolder))
                Directory.CreateDirectory(DashboardsFolder);

            // The path is built by plain concatenation, so DashboardsFolder must end with a path
            // separator for the file to land inside that folder.
            string dashboardPathInfo = DashboardsFolder + "RecentDashboards.xml";
            // Recent Dashboard List.
            List<RecentDashboard> recentListDetails = new List<RecentDashboard>();

            RecentDashboard recentDashboardFile;
            XmlSerializer xmlSerializer = new XmlSerializer(recentListDetails.GetType());

            // Each new entry starts unchecked and goes to the front of the list as the most
            // recent.
            recentDashboardFile = new RecentDashboard { DashboardPath = dashboardPath, DashboardName = dashboardName, IsChecked = false };
            if (RecentDashboardList != null && RecentDashboardList.Count > 0)
            {
                // A match on either path or name enters this branch, but only an entry with the
                // same name is removed. An entry with the same path under another name stays in
                // the list next to the new one.
                if (RecentDashboardList.Any(i => i.DashboardPath.Equals(dashboardPath)) || RecentDashboardList.Any((i => i.DashboardName.Equals(dashboardName))))
                {
                    int index = RecentDashboardList.FindIndex((i => i.DashboardName.Equals(dashboardName)));
                    if (index >= 0)
                    {
                        RecentDashboardList.RemoveAt(index);
                    }
                }
                // Once the list holds recentDashboardMaximum entries or more, the entry at index 9
                // is dropped before the new one is inserted at index 0.
                if (RecentDashboardList.Count >= recentDashboardMaximum)
                {
                    RecentDashboardList.RemoveAt(9);
                }
                RecentDashboardList.Insert(0, recentDashboardFile);
            }

            else
            {
                // When there is no list yet, or it is empty, a new list is started with this
                // dashboard as its only entry.
                RecentDashboardList = new List<RecentDashboard>();
                RecentDashboardList.Add(recentDashboardFile);
            }

            // The whole list is serialized again each time, replacing the previous file contents.
            using (StreamWriter streamWriter = new StreamWriter(dashboardPathInfo))
            {
                xmlSerializer.Serialize(streamWriter, RecentDashboardList);
            }
        }

        /// <summary>
        /// Updates the Dashboard Collection
        /// </summary>
        public void UpdateDashboardCollection()
        {
            var dashboardcontainer = DesignerTab.DashboardContainer;
            List<string> collection = new List<string>();
            List<string> dashboardForCompare = new List<string>();
            // The container's current names come first, followed by any display names not yet
            // listed, so the existing order is kept and new dashboards are added at the end.
            if (dashboardcontainer.DashboardCollection != null)
                collection.AddRange(dashboardcontainer.DashboardCollection);
            if (dashboardDisplayNames != null)
                collection.AddRange(dashboardDisplayNames.Values.Where(i => !collection.Any(j => j == i)));
            // A listed name that no dashboard holds any more (closed by File > New, deleted, or
            // dropped after an aborted import) leaves the list.
            dashboardForCompare.AddRange(collection.Where(i => dashboardDisplayNames != null && !dashboardDisplayNames.ContainsValue(i)));
            // Stale names are gathered first and removed afterwards, because removing them inside
            // the query over collection would change the list while it is being read.
            foreach (var item in dashboardForCompare)
            {
                collection.Remove(item);
            }
            dashboardcontainer.DashboardCollection = null;
            dashboardcontainer.DashboardCollection = collection;
            // The container's selection follows the active tab only when that tab is a dashboard
            // designer; other tab types leave the selection as it was.
            if (DesignerTab.SelectedItem is DesignerTabItem && (DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner)
                dashboardcontainer.SelectedDashboard = (DesignerTab.SelectedItem as DesignerTabItem).Header.ToString();
        }

        /// <summary>
        /// Deletes the Specified Dashboard.
        /// </summary>
        /// <param name="designer"> DashboardDesigner</param>
        internal void DeleteDashboard(DashboardDesigner designer)
        {
            var dashboardContainer = DesignerTab.DashboardContainer;

            // The tab to remove is looked up from the container's selection before anything
            // changes. It is used only when no dashboards remain afterwards.
            var itemToDelete = DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.Header.ToString().Equals(Convert.ToString(dashboardContainer.SelectedDashboard, CultureInfo.InvariantCulture)));
            // A display name such as "Dashboard_2" splits into the prefix and its number, used at
            // the end to release the number for reuse.
            var deletedDashboardNameRighmost = designer.CurrentDashboardReport.DashboardDisplayName.Split('_');

            foreach (var item in designer.CurrentDashboardReport.Controls)
            {
                // A control is released only when no other open designer holds a control with the
                // same name, because copied dashboards can share widget names.
                if (!DashboardDesignerCollection.Any(i => i != designer && i.CurrentDashboardReport.Controls.Any(j => j.Name.Equals(item.Name))))
                {
                    int currentControlRightMostIndex = 0;
                    this.TotalControls.Remove(item);
                    var currentControlRightMostIndexString = item.Name.Split('_');
                    // A control name such as "Chart_3" gives the prefix "Chart" and the number
                    // "3". The number is freed through RemoveDashboardItemName when it is
                    // registered under that prefix in the static _addedControlNames.
                    if (DashboardDesigner._addedControlNames.ContainsKey(currentControlRightMostIndexString[0]))
                    {
                        for (int addedControlNamesCountAcrossAllDashboards = DashboardDesigner._addedControlNames[currentControlRightMostIndexString[0]].Count + 1; addedControlNamesCountAcrossAllDashboards > 0; addedControlNamesCountAcrossAllDashboards--)
                        {
                            // TryParse guards the parse, so a name whose second part is not a
                            // number is skipped instead of throwing.
                            if (int.TryParse(currentControlRightMostIndexString[1], out currentControlRightMostIndex) && DashboardDesigner._addedControlNames[currentControlRightMostIndexString[0]].Contains(int.Parse(currentControlRightMostIndexString[1], CultureInfo.InvariantCulture)))
                            {
                                designer.RemoveDashboardItemName(item.Name);
                                break;
                            }
                        }
                    }
                }
            }
            //end for removes the added controls from the addedDashboardNames
            DashboardDesigner = designer;
            // This list collects the keys of added controls that no other open report also holds;
            // only those are disposed and removed below.
            var widgetsSharedBetweenOtherDashboards = new List<string>();
            foreach (string widgetKey in DashboardDesigner.CurrentDashboardReport.AddedControls.Keys)
            {
                // Reports are compared by reference, so the deleted dashboard's own report is
                // skipped while every other designer is checked for the same key.
                if (!DashboardDesignerCollection.Any(i => (i.CurrentDashboardReport != DashboardDesigner.CurrentDashboardReport) && (i.CurrentDashboardReport.AddedControls.Keys.Contains(widgetKey))))
                {
                    widgetsSharedBetweenOtherDashboards.Add(widgetKey);
                }
            }
            foreach (var item in widgetsSharedBetweenOtherDashboards)
            {
                // Items that implement IDashboardItem are disposed before the entry is cleared and
                // removed, so they release their resources before the designer is dropped.
                if (DashboardDesigner.CurrentDashboardReport.AddedControls[item] is IDashboardItem)
                {
                    (DashboardDesigner.CurrentDashboardReport.AddedControls[item] as IDashboardItem).Dispose();
                }
                DashboardDesigner.CurrentDashboardReport.AddedControls[item] = null;
                DashboardDesigner.CurrentDashboardReport.AddedControls.Remove(item);
            }
            
            // The designer's tab content is cleared before the designer leaves the collection; the
            // selection logic below sees only the remaining designers.
            designer.ClearDesignerTab();
            DashboardDesignerCollection.Remove(designer);
            // Only an untitled name with exactly one number part, such as the untitled prefix
            // followed by "_2", gets its number back in _addedDashboardNames for later new
            // dashboards.
            if (deletedDashboardNameRighmost[0].Contains(ResourceWrapper.DashboardDesignerUntitledDashboard) && deletedDashboardNameRighmost.Length == 2)    //because deleted dashboards from server (Dashboard (2)) and so if already Dashboard (1) is present we are not getting name as Dashboard.
            {
                // When the prefix is not registered, the start value is 0 and the loop does not
                // run. Otherwise RemoveDashboardName releases the number if it is registered.
                for (int addedDashboardNamesCount = _addedDashboardNames.ContainsKey(deletedDashboardNameRighmost[0]) ? _addedDashboardNames[deletedDashboardNameRighmost[0]].Count + 1 : 0; addedDashboardNamesCount > 0; addedDashboardNamesCount--)
                {
                    if (_addedDashboardNames[deletedDashboardNameRighmost[0]].Contains(int.Parse(deletedDashboardNameRighmost[1], CultureInfo.InvariantCulture)))
                    {
                        RemoveDashboardName(designer.CurrentDashboardReport.DashboardDisplayName);
                        break;
                    }
                }
            }
            // The last designer in the collection becomes the current one and the container's
            // selection.
            if (DashboardDesignerCollection.Count > 0)
            {
                dashboardContainer.SelectedDashboard = DashboardDesignerCollection[DashboardDesignerCollection.Count - 1].CurrentDashboardReport.DashboardDisplayName;
                DashboardDesigner = DashboardDesignerCollection[DashboardDesignerCollection.Count - 1];

                ///The below line is to handle the scenario that when user deletes the dashboard . when no more dashboards are avaible the
                /// the last dashboard is being loaded and close action is not proper.

                DesignerTab.SelectedItem = DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.Header.ToString() == dashboardContainer.SelectedDashboard);
                // If no tab shows that designer, a tab is rebuilt with its header bound two-way to
                // the display name, so later renames update the header.
                if (DesignerTab.SelectedItem == null)
                {
                    DesignerTabItem t = new DesignerTabItem();
                    t.SetBinding(HeaderedContentControl.HeaderProperty, new Binding { Path = new PropertyPath("CurrentDashboardReport.DashboardDisplayName"), Source = (DashboardDesigner), Mode = BindingMode.TwoWay });
                    t.Header = DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
                    t.ContentType = DesignerTabItemType.DashboardDesigner;
                    t.Content = DashboardDesigner;
                    t.TabItemClosed += DashboardDesigner.tabItem_TabItemClosed;
                    DesignerTab.Items.Add(t);
                    DesignerTab.SelectedItem = t;
                }
            }

            /// if no dashboards are there, select the first tab.
            else
            {
                // With no designers left, the deleted dashboard's tab is removed and the first tab
                // is selected, so the window has a valid selection.
                if (itemToDelete != null)
                {
                    DesignerTab.Items.Remove(itemToDelete);
                    itemToDelete = null;
                }

                DesignerTab.SelectedItem = DesignerTab.Items[0];
                // The container's selection takes the text of the first tab item here, not a
                // dashboard display name.
                dashboardContainer.SelectedDashboard = DesignerTab.Items[0].ToString();
            }
        }

        /// <summary>
        /// Deletes the Selected Dashboard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void DeleteDashboard(object sender, RoutedEventArgs e)
        {
            // The parameter is added only when debug logging is on, so the parameter dictionary is
            // filled only when it will be logged.
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Selected Dashboard", DesignerTab.DashboardContainer.SelectedDashboard);
                DesignerLogManager.EventLogger.LogEvent("Delete dashboard is selected in the dashboard container", DesignerLogManager.EventLogger.Module.MainWindow);
            }
            var dashboardcontainer = DesignerTab.DashboardContainer;

            //Deletes the Selected Dashboard
            string selectedDashboard = Convert.ToString(dashboardcontainer.SelectedDashboard, CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(selectedDashboard))
            {
                // The designer is found by display name and may be null when the selected
                // dashboard is listed but has no open designer.
                DashboardDesigner designer = DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(selectedDashboard));

                DesignerTabItem itemToDelete = (DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.Header.ToString().Equals(selectedDashboard)));

                // prepares the  message for Delete confirmation.
                string deleteConfirmationMessage = ResourceWrapper.CustomDeleteBoxAlertMessageConfirmation;
                // The dashboard's name is added to the question only when an item is selected in
                // the container's list; otherwise the generic confirmation text is shown.
                if (dashboardcontainer.AddedDashboardList.SelectedItem != null)
                {
                    deleteConfirmationMessage = ResourceWrapper.CustomDeleteBoxAlertMessageConfirmation + " " + selectedDashboard + " ?";
                }

                // Result of confiramtion

                MessageBoxResult result = MessageBoxResult.Yes;

                // When ShowDeleteAlert is off, the result stays Yes and the delete goes ahead
                // without asking.
                if (ShowDeleteAlert)
                {
                    result = AlertBox.Show(deleteConfirmationMessage,
                   MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                }

                DesignerLogManager.EventLogger.LogEvent("Do you want to delete the selected Dashboard:Yes is selected", DesignerLogManager.EventLogger.Module.DashboardDesign, DesignerLogManager.EventLogger.LogLevel.Debug);
                //If Yes, Perform Delete Action.
                if (result == MessageBoxResult.Yes)
                {
                    // An open designer goes through the full cleanup in DeleteDashboard(designer);
                    // otherwise only the stored report entry is dropped.
                    if (designer != null)
                    {
                        DeleteDashboard(designer);
                    }
                    else
                    {
                        // The settings file is found from the extension of the last file that
                        // Directory.GetFiles returns for the TempDir folder, so that folder must
                        // hold at least one file.
                        string[] file = Directory.GetFiles(EnvironmentFolder + @"TempDir\");

                        var settingsFile = new Syncfusion.Dashboard.Base.Serialization.Dashboard.SettingsWithTitle();
                        string filePath = EnvironmentFolder + @"TempDir\Settings" + Path.GetExtension(file[file.Length - 1]);

                        settingsFile = DeserializeSettingsFile(filePath);

                        // The selected display name is matched to a title in the settings file to
                        // get the internal DashboardName, which is the key in dashboardReports. If
                        // no title matches, FirstOrDefault returns null and reading DashboardName
                        // throws.
                        if (dashboardReports.ContainsKey(settingsFile.TitleDescriptionCollection.FirstOrDefault(i => i.Title == selectedDashboard).DashboardName))
                        {
                            dashboardReports.Remove(settingsFile.TitleDescriptionCollection.FirstOrDefault(i => i.Title == selectedDashboard).DashboardName);
                        }
                    }


                    if (itemToDelete != null)
                    {
                        DesignerTab.Items.Remove(itemToDelete); itemToDelete = null;
                    }
                    //Refreshes the DashboardContainer and removes the deleted dashboard.
                    dashboardcontainer.DashboardCollection = null;

                    // The display-name entry is removed before UpdateDashboardCollection, which
                    // drops any listed name that is no longer in dashboardDisplayNames.
                    if (dashboardDisplayNames != null && dashboardDisplayNames.ContainsValue(selectedDashboard))
                        dashboardDisplayNames.Remove(dashboardDisplayNames.First(i => i.Value.Equals(selectedDashboard)).Key);

                    UpdateDashboardCollection();

                    // Selects the current DashboardDesigner when one is still open after the deletion.
                    if (this.DashboardDesigner != null && DashboardDesignerCollection.Contains(this.DashboardDesigner))
                        dashboardcontainer.SelectedDashboard = this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
                    // After the rebuild, the container selection goes back to the current
                    // designer, but only if it is still in the collection.
                    designer = null;
                }
                else
                {
                    // Choosing No leaves every collection, tab and name registration as it was.
                    DesignerLogManager.EventLogger.LogEvent("Do you want to delete the dashboard: No is selected", DesignerLogManager.EventLogger.Module.Application, DesignerLogManager.EventLogger.LogLevel.Debug);
                }
            }
        }


        /// <summary>
        /// Removes the Dashboard Name.
        /// </summary>
        /// <param name="dashboardName"></param>
        internal void RemoveDashboardName(string dashboardName)
        {
            // "Dashboard_2" gives key "Dashboard" and number 2, which is removed from that key's
            // set so it can be given out again. A name with no underscore or an unknown prefix
            // changes nothing.
            var rightMostPartOfDashboardName = dashboardName.Split('_');
            if (_addedDashboardNames.ContainsKey(rightMostPartOfDashboardName[0]) && rightMostPartOfDashboardName.Length > 1)
            {
                // int.Parse throws a FormatException if the part after the first underscore is not
                // a whole number.
                _addedDashboardNames[rightMostPartOfDashboardName[0]].Remove(int.Parse(rightMostPartOfDashboardName[1], CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Adds the new Dashboard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void AddDashboard(object sender, RoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("Add dashboard is clicked from the menu item", DesignerLogManager.EventLogger.Module.Application);
            DashboardDesigner newDashboardDesigner = new DashboardDesigner();
            // The internal name is "Dashboard_" followed by the report Id's text with hyphens
            // turned into underscores. It is the key under which the display name is stored in
            // dashboardDisplayNames below.
            newDashboardDesigner.CurrentDashboardReport.DashboardName = "Dashboard_" + newDashboardDesigner.CurrentDashboardReport.Id.ToString().Replace('-', '_');
            // GetDashboardName gives the visible name shown in the tab header and the dashboards
            // panel.
            newDashboardDesigner.CurrentDashboardReport.DashboardDisplayName = GetDashboardName(string.Empty);
            newDashboardDesigner.CurrentDashboardReport.FilePath = OverAllFilePath;
            newDashboardDesigner.TabbedControls = new Dictionary<string, FrameworkElement>();

            DesignerTabItem designertabitem = new DesignerTabItem();
            // The two-way binding keeps the tab header in step with the report's display name. The
            // direct Header assignment that follows sets the first value.
            designertabitem.SetBinding(HeaderedContentControl.HeaderProperty, new Binding { Path = new PropertyPath("CurrentDashboardReport.DashboardDisplayName"), Source = (newDashboardDesigner), Mode = BindingMode.TwoWay });
            designertabitem.isNeedRefresh = false;
            designertabitem.Header = newDashboardDesigner.CurrentDashboardReport.DashboardDisplayName;

            designertabitem.ContentType = DesignerTabItemType.DashboardDesigner;
            designertabitem.Content = newDashboardDesigner;
            designertabitem.TabItemClosed += newDashboardDesigner.tabItem_TabItemClosed;
            designertabitem.DataDesignTabChanged += newDashboardDesigner.tabItemAdv_DataDesignTabChanged;
            DesignerTab.Items.Add(designertabitem);
            SaveMenu.IsEnabled = true;
            DashboardDesigner = newDashboardDesigner;
            newDashboardDesigner.isLayoutLoaded = true;
            newDashboardDesigner.isPartiallyLoaded = false;
            // The counts are compared before the new designer is added, so a mismatch that already
            // exists sets isAlreadyOpened.
            if (dashboardDisplayNames.Count != DashboardDesignerCollection.Count)
                isAlreadyOpened = true;
            DashboardDesignerCollection.Add(newDashboardDesigner);
            DesignerTab.SelectedItem = designertabitem;
            DesignerTab.WidgetsContainer.ControlsHolderListbox.SelectedItem = null;
            // The display name is stored under the internal name before UpdateDashboardCollection
            // runs, so the new dashboard appears in the panel list.
            dashboardDisplayNames.Add(newDashboardDesigner.CurrentDashboardReport.DashboardName, newDashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
            // The Dashboards panel, Save and Preview list the dashboards of this collection.
            UpdateDashboardCollection();
            // Custom widgets are loaded after the new designer has become the current one.
            LoadCustomWidget();
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Dashboard name", newDashboardDesigner.CurrentDashboardReport.DashboardName);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Display name", newDashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Is Already opened", isAlreadyOpened.ToString());
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Tab Count", DesignerTab.Items.Count.ToString());
                DesignerLogManager.EventLogger.LogEvent("Dashboard added", DesignerLogManager.EventLogger.Module.MainWindow);
            }
        }

        /// <summary>
        /// Invokes the WindowsForm , which computes Bin.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void CreateBin(object sender, RoutedEventArgs e)
        {
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.LogEvent("Create bin Opened.", DesignerLogManager.EventLogger.Module.MainWindow);
            }
            BinPropertiesParameters binPropertiesParameters = new BinPropertiesParameters();
            // The engine is looked up in RdbDictionary by the selected data source of the current
            // designer, so a designer and a selected data source must exist.
            var engine = DataSourceWizardViewModel.RdbDictionary[DashboardDesigner.DataSourceContainer?.SelectedDataSource].DataEngine;
            // Without an engine, the bin window still opens, but with default connection and
            // schema parameters.
            if (engine != null)
            {
                binPropertiesParameters.ConnectionProviderType = engine.ConnectionType;
                binPropertiesParameters.ConnectionString = engine.ConnectionString;
                binPropertiesParameters.InitialFilterList = engine.InitialFilterList;
                binPropertiesParameters.SchemaInfoConnection = engine.OriginalSchemaInfoCollection;
                binPropertiesParameters.TableRelation = engine.TableRelations;
                binPropertiesParameters.DataSourceName = engine.DataSourceName;
            }
            // The parameters are copied from the engine into BinPropertiesParameters and passed in
            // when the calculation object is built, before the window is loaded.
            BinPropertiesCalculations binCalculations = new BinPropertiesCalculations(binPropertiesParameters);
            binCalculations.LoadBinPropertiesWindow();
        }

        /// <summary>
        /// import datasource from a port.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void ImportDataSource(object sender, RoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("Import Datasource clicked", DesignerLogManager.EventLogger.Module.MainWindow);
            DataSourceContainer container = DesignerTab.ControlsContainer.DataSourceContainer;
            // An open tooltip on the data-source container is hidden before the import window
            // opens.
            if (container.ToolTipAdorner != null)
            {
                container.ToolTipAdorner.Hide();
            }
            ImportDataSource import = new ImportDataSource();
            // A null event or a command parameter of "Server" opens the window on the third tab
            // (index 2). Any other parameter keeps the window's default tab.
            if (e == null || Convert.ToString((e as ExecutedRoutedEventArgs).Parameter, CultureInfo.InvariantCulture) == "Server")
            {
                import.DataTabControl.SelectedIndex = 2;
                // Server data sources are fetched only when a user is signed in. A null Result
                // gives an empty list, so the view model always gets a list when items is not
                // null.
                if (Model.Common.UserHandler.Manager.CurrentUser != null)
                {
                    // For Server datasource.
                    EntityData<ApiItemDetail> items = PublishHelpers.DashboardServerUtilities.GetItems(PublishType.DataSource, null);
                    if (items != null)
                        import.ImportViewModel.ServerDataSource = items.Result != null ? items.Result.ToList() : new List<ApiItemDetail>();
                }
            }
            import.ShowDialog();
        }

        /// <summary>
        /// Publishes the datasource into the Server.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void PublishDataSource(object sender, RoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("Publish Datasource option is clicked", DesignerLogManager.EventLogger.Module.MainWindow);
            // Publishing is handed to the current dashboard designer, so the current
            // DashboardDesigner must be set before this command runs.
            DashboardDesigner.PublishDataSource();
        }
    }
}
