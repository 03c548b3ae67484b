/*
 * Manages the main window's dashboard designer tabs and menu commands, and prunes schema-dependent
 * expressions and initial filters. CreateNewDashboard lets the current designer refuse to close,
 * then clears the shared registries and calls AddDashboard. AddDashboard builds a
 * DashboardDesigner, names it through GetDashboardName and shows it in a tab of DesignerTab. The
 * tabs, DashboardDesignerCollection, dashboardDisplayNames, _addedDashboardNames and the current
 * DashboardDesigner field are shared state that the add and remove methods keep in step. Adding
 * and removing run on the WPF dispatcher so that tab and collection changes happen on the UI
 * thread.
 */
namespace DashboardApplication
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// Dashboard handling of the main window.
    /// </summary>
    public partial class MainWindow
    {
        #region Dashboard

        /// <summary>
        /// Clears the current dashboards and starts a new one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        private void CreateNewDashboard()
        {
            // When the dashboard was opened from disk, the reset and the new tab are skipped and
            // only the data source container steps below run.
            if (!this.isOpenedFromDisk)
            {
                // With no current designer there is nothing to ask, so the reset goes ahead
                // directly.
                if (this.DashboardDesigner != null)
                {
                    // The current designer decides whether it may close; if it refuses, the method
                    // returns before anything has been cleared, so the open dashboards stay as
                    // they were.
                    if (this.DashboardDesigner.CanClose())
                    {
                        this.RemoveDashboard();
                    }
                    else
                    {
                        return;
                    }
                }

                this.DesignerTab.ControlsContainer.RemoveAdorners();
                this.TotalControls.Clear();
                // This is a static field on DashboardDesigner, so clearing it resets the control
                // names recorded across every designer, not just the current one.
                DashboardDesigner._addedControlNames.Clear();
                // Clearing the numbering registry makes GetDashboardName start again at 1, so the
                // new dashboard becomes the untitled name with suffix _1.
                this._addedDashboardNames.Clear();
                this.DashboardDesignerCollection.Clear();
                this.dashboardDisplayNames = new Dictionary<string, string>();
                // The save prompt result is reset to No so that a choice made for the previous
                // dashboards is not carried over to the new one.
                this.resultWhileSaving = MessageBoxResult.No;
                if (this.DashboardRefreshSettings != null)
                {
                    this.DashboardRefreshSettings.Clear();
                }

                // The new dashboard is added only after every registry is empty, so it is numbered
                // and listed as the first dashboard.
                this.AddDashboard(false);
            }

            var dataSourceContainer = this.DesignerTab.ControlsContainer.DataSourceContainer;
            dataSourceContainer.UpdateLayout();
            // Convert.ToString turns a missing property (null) into an empty string, so the
            // initial wizard opens only when the application was not started with a file name
            // argument.
            if (string.IsNullOrEmpty(Convert.ToString(Application.Current.Properties["ArgumentFileName"], CultureInfo.InvariantCulture)))
            {
                dataSourceContainer.ShowInitialWizard();
            }

            Model.DashboardCommandManager.DashboardCommandManagerInformation.Clear();
            string wizardSettingsPath = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FileAndDirectoryConstants.SyncfusionDashboard, "App_", this.InstanceGuid, "\\DontShowInitialWizard.xml");
            if (File.Exists(wizardSettingsPath))
            {
                using (var stream = new FileStream(wizardSettingsPath, FileMode.Open))
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Adds a new dashboard tab to the designer.
        /// </summary>
        /// <param name="isImportedDashboard">Whether the dashboard is imported.</param>
        internal void AddDashboard(bool isImportedDashboard)
        {
            // Invoke runs the delegate synchronously on the UI thread at Background priority, so
            // the new designer and its tab exist before the explore state and custom widgets are
            // handled below.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                this.DashboardDesigner = new DashboardDesigner();
                // The internal name comes from the report's Guid with hyphens turned into
                // underscores, so a Guid such as aaaaaaaa-bbbb-... gives
                // Dashboard_aaaaaaaa_bbbb_..., which is unique per report.
                this.DashboardDesigner.CurrentDashboardReport.DashboardName = "Dashboard_" + this.DashboardDesigner.CurrentDashboardReport.Id.ToString().Replace('-', '_');
                // An empty argument makes GetDashboardName return the next free untitled number,
                // for example the untitled name with _2 when _1 is already taken.
                this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName = this.GetDashboardName(string.Empty);
                this.DashboardDesigner.CurrentDashboardReport.FilePath = this.OverAllFilePath;
                this.DashboardDesigner.isLayoutLoaded = true;
                this.DashboardDesigner.isPartiallyLoaded = false;
                this.DashboardDesigner.isImported = isImportedDashboard;
                this.DashboardDesigner.TabbedControls = new Dictionary<string, FrameworkElement>();

                var tabItem = new CustomControls.DesignerTabItem();
                // The two-way binding ties the tab header to the report's display name, so
                // renaming the header changes the report and renaming the report changes the
                // header.
                tabItem.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("CurrentDashboardReport.DashboardDisplayName") { Source = this.DashboardDesigner, Mode = BindingMode.TwoWay });
                tabItem.isNeedRefresh = false;
                tabItem.Header = this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
                tabItem.ContentType = CustomControls.DesignerTabItemType.DashboardDesigner;
                tabItem.Content = this.DashboardDesigner;
                // The designer handles the closing of its own tab, so closing the tab goes through
                // the designer's handler.
                tabItem.TabItemClosed += this.DashboardDesigner.tabItem_TabItemClosed;
                this.DashboardDesigner.DesignPanel.DashboardTitle = this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
                this.DesignerTab.Items.Add(tabItem);
                this.DesignerTab.SelectedItem = tabItem;
                this.SaveMenu.IsEnabled = true;
                // This check reads the window's isImportDashboard field, not the
                // isImportedDashboard parameter, and the imported collection is keyed by the
                // Guid-based internal name.
                if (this.isImportDashboard)
                {
                    this.ImportedDashboardDesignerColletion.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, this.DashboardDesigner);
                }

                // Imported dashboards are not added to the display name map here. Dictionary.Add
                // throws ArgumentException if the internal name is already present.
                if (!isImportedDashboard && this.dashboardDisplayNames != null)
                {
                    this.dashboardDisplayNames.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                }

                this.DashboardDesignerCollection.Add(this.DashboardDesigner);
                // The Dashboards panel, Save and Preview list the dashboards of this collection.
                this.UpdateDashboardCollection();
            }));

            bool isCheckedExplore = this.ViewModel.IsCheckedExplore;
            this.ViewModel.IsCheckedExplore = isCheckedExplore;
            this.LoadCustomWidget();
        }

        /// <summary>
        /// Adds a tab for a dashboard with the given name and id.
        /// </summary>
        /// <param name="dashboardDisplayName">Display name of the dashboard.</param>
        /// <param name="id">Id of the dashboard.</param>
        internal void AddTabbedDashboard(string dashboardDisplayName, Guid id)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                // Unlike AddDashboard, this keeps the caller's id, so the internal name is derived
                // from that id. It does not select the new tab, does not make the designer current
                // and does not add it to DashboardDesignerCollection.
                var dashboardDesigner = new DashboardDesigner();
                dashboardDesigner.CurrentDashboardReport.Id = id;
                dashboardDesigner.CurrentDashboardReport.DashboardName = "Dashboard_" + dashboardDesigner.CurrentDashboardReport.Id.ToString().Replace('-', '_');
                dashboardDesigner.CurrentDashboardReport.DashboardDisplayName = dashboardDisplayName;
                dashboardDesigner.CurrentDashboardReport.FilePath = this.OverAllFilePath;
                dashboardDesigner.TabbedControls = new Dictionary<string, FrameworkElement>();
                // Setting IsRefreshSettingsDeserialized to false marks the report's refresh
                // settings as not yet read for this tab.
                dashboardDesigner.CurrentDashboardReport.IsRefreshSettingsDeserialized = false;

                var tabItem = new CustomControls.DesignerTabItem();
                tabItem.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("CurrentDashboardReport.DashboardDisplayName") { Source = dashboardDesigner, Mode = BindingMode.TwoWay });
                tabItem.ContentType = CustomControls.DesignerTabItemType.DashboardDesigner;
                tabItem.isNeedRefresh = false;
                dashboardDesigner.isPartiallyLoaded = false;
                tabItem.Content = dashboardDesigner;
                tabItem.TabItemClosed += dashboardDesigner.tabItem_TabItemClosed;
                this.DesignerTab.Items.Add(tabItem);
                this.SaveMenu.IsEnabled = true;
                // Keyed by the id-derived internal name, so adding the same id twice throws
                // ArgumentException from Dictionary.Add.
                this.dashboardDisplayNames.Add(dashboardDesigner.CurrentDashboardReport.DashboardName, dashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                this.UpdateDashboardCollection();
            }));
        }

        /// <summary>
        /// Gets a numbered dashboard name that is not in use.
        /// </summary>
        /// <param name="dashboardName">Name of the dashboard.</param>
        /// <returns>The dashboard name.</returns>
        internal string GetDashboardName(string dashboardName)
        {
            // The result is always the untitled resource name, an underscore and this number. The
            // input name only decides which number is chosen and which prefix's list in
            // _addedDashboardNames records it.
            int number = 0;
            string untitledName = Localization.ResourceWrapper.DashboardDesignerUntitledDashboard;
            if (!string.IsNullOrEmpty(dashboardName))
            {
                if (dashboardName.Contains("_"))
                {
                    // Splitting on underscores drops empty parts, so nameParts[0] is the prefix
                    // and nameParts[1] is the text after the first underscore. For example,
                    // Sales_3 gives Sales and 3.
                    string[] nameParts = dashboardName.Split(new string[] { "_" }, StringSplitOptions.RemoveEmptyEntries);
                    int parsedNumber = 0;
                    // NumberStyles.None accepts plain digits only, with no sign or whitespace. For
                    // Sales_3 with Sales already known, 3 is recorded under Sales and becomes the
                    // number.
                    if (this._addedDashboardNames.ContainsKey(nameParts[0]) && int.TryParse(nameParts[1], NumberStyles.None, CultureInfo.InvariantCulture, out parsedNumber))
                    {
                        number = parsedNumber;
                        this._addedDashboardNames[nameParts[0]].Add(number);
                    }
                    else
                    {
                        parsedNumber = 0;
                        // This parse uses the default integer style, which allows a sign and
                        // surrounding whitespace. A new list is then created for the prefix,
                        // holding the parsed number.
                        if (int.TryParse(nameParts[1], out parsedNumber))
                        {
                            this._addedDashboardNames.Add(nameParts[0], new List<int>());
                            this._addedDashboardNames[nameParts[0]].Add(parsedNumber);
                            number = parsedNumber;
                        }
                        else if (this._addedDashboardNames.ContainsKey(nameParts[0]))
                        {
                            // A list of n entries cannot hold every value from 1 to n+1, so this
                            // loop always finds a free number. For example, [1,3] yields 2.
                            for (int i = 1; i <= this._addedDashboardNames[nameParts[0]].Count + 1; i++)
                            {
                                if (!this._addedDashboardNames[nameParts[0]].Contains(i))
                                {
                                    this._addedDashboardNames[nameParts[0]].Add(i);
                                    number = i;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Here the prefix is new and its second part is not numeric, so a list
                            // starting at 1 is recorded, while number keeps its initial value of
                            // 0.
                            if (!int.TryParse(nameParts[1], out parsedNumber))
                            {
                                this._addedDashboardNames.Add(nameParts[0], new List<int>());
                            }

                            this._addedDashboardNames[nameParts[0]].Add(1);
                        }
                    }
                }
            }
            else if (this._addedDashboardNames.ContainsKey(untitledName))
            {
                // The search fills gaps. With untitled numbers [1,2] the loop reaches 3, and after
                // removing 2 from the list it would return 2 again.
                for (int i = 1; i <= this._addedDashboardNames[untitledName].Count + 1; i++)
                {
                    if (!this._addedDashboardNames[untitledName].Contains(i))
                    {
                        this._addedDashboardNames[untitledName].Add(i);
                        number = i;
                        break;
                    }
                }
            }
            else
            {
                // On the first untitled dashboard the list is created holding 1, so the result
                // ends in _1.
                this._addedDashboardNames.Add(untitledName, new List<int>());
                this._addedDashboardNames[untitledName].Add(1);
                number = 1;
            }

            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", untitledName, number);
        }

        /// <summary>
        /// Removes the first dashboard tab of the designer.
        /// </summary>
        internal void RemoveDashboard()
        {
            // Invoke without a priority runs the removal synchronously on the UI thread, so when
            // the call returns the tab and the designer are gone.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (this.DesignerTab.Items.Count > 0)
                {
                    // The first dashboard designer tab is the one taken, whichever tab is
                    // selected, and it becomes the current DashboardDesigner before being removed.
                    var tabItem = this.DesignerTab.Items.Cast<CustomControls.DesignerTabItem>().FirstOrDefault(i => i.ContentType == CustomControls.DesignerTabItemType.DashboardDesigner);
                    var dashboardDesigner = tabItem.Content as DashboardDesigner;
                    this.DashboardDesigner = dashboardDesigner;
                    // The path is application data plus the dashboard folder, App_ with the
                    // instance Guid, the reports folder and the internal dashboard name. The file
                    // is deleted only when the report's FilePath equals that path.
                    string reportPath = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FileAndDirectoryConstants.SyncfusionDashboard, "App_", this.InstanceGuid, "\\", FileAndDirectoryConstants.DashboardReports, this.DashboardDesigner.CurrentDashboardReport.DashboardName);
                    if (dashboardDesigner.CurrentDashboardReport.FilePath == reportPath)
                    {
                        File.Delete(reportPath);
                    }

                    if (dashboardDesigner != null)
                    {
                        dashboardDesigner.Dispose();
                        // The designer leaves DashboardDesignerCollection as well as the tab
                        // control, so lists built from the collection no longer show it.
                        this.DashboardDesignerCollection.Remove(dashboardDesigner);
                        dashboardDesigner = null;
                    }

                    this.DesignerTab.Items.Remove(tabItem);
                    tabItem = null;
                    // The global filter report is cleared and dropped along with the dashboard.
                    if (this.GlobalFilterDashboardReport != null)
                    {
                        this.GlobalFilterDashboardReport.ClearGlobalFilterReport();
                        this.GlobalFilterDashboardReport = null;
                    }

                    this.DashboardDesigner.Dispose();
                    this.DashboardDesigner = null;
                    // After a removal the method returns, so the collection is cleared below only
                    // when no tabs were present to begin with.
                    return;
                }

                if (this.DesignerTab.Items.Count == 0)
                {
                    this.DashboardDesignerCollection.Clear();
                }
            }));
        }

        /// <summary>
        /// Removes the given dashboard from the designer.
        /// </summary>
        /// <param name="dashboardDesigner">Dashboard to remove.</param>
        internal void RemoveDashboard(DashboardDesigner dashboardDesigner)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // The app-data report path is built from the name of the current DashboardDesigner
                // and compared with the passed designer's FilePath to decide whether to delete the
                // file.
                string reportPath = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FileAndDirectoryConstants.SyncfusionDashboard, "App_", this.InstanceGuid, "\\", FileAndDirectoryConstants.DashboardReports, this.DashboardDesigner.CurrentDashboardReport.DashboardName);
                if (dashboardDesigner.CurrentDashboardReport.FilePath == reportPath)
                {
                    File.Delete(reportPath);
                }

                if (dashboardDesigner != null)
                {
                    dashboardDesigner.Dispose();
                }

                // The removal is attempted directly on DesignerTab.Items using the designer
                // object, and the designer is then taken out of DashboardDesignerCollection.
                this.DesignerTab.Items.Remove(dashboardDesigner);
                this.DashboardDesignerCollection.Remove(dashboardDesigner);
                // The current designer is disposed and cleared too only when it is the one
                // passed in.
                if (this.DashboardDesigner == dashboardDesigner)
                {
                    this.DashboardDesigner.Dispose();
                    this.DashboardDesigner = null;
                }

                dashboardDesigner = null;
            }));
        }

        #endregion Dashboard

        #region Menu Events

        /// <summary>
        /// Opens or closes the server explorer.
        /// </summary>
        /// <param name="sender">Toggle button.</param>
        /// <param name="e">Event argument.</param>
        private void Expand_Click(object sender, RoutedEventArgs e)
        {
            // Sender is cast with as, so a sender that is not a ToggleButton is treated as
            // unchecked below.
            var toggleButton = sender as ToggleButton;
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled && toggleButton != null)
            {
                // Parameters are added to the logger's dictionary before LogEvent, and only when
                // debug logging is on.
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Toggle Button is checked state", toggleButton.IsChecked.ToString());
                DesignerLogManager.EventLogger.LogEvent(toggleButton.IsChecked == true ? "Server Explorer opened" : "Server Explorer closed", DesignerLogManager.EventLogger.Module.ServerExplorer);
            }

            // A null IsChecked, the indeterminate state, counts as closed because only true opens
            // the explorer.
            this.ViewModel.IsCheckedExplore = toggleButton != null && toggleButton.IsChecked == true;
            // This static flag is set to the inverse of the current report's IsDirty, so an
            // unmodified report marks the design panel as deserialized.
            DesignLayout.DesignPanel.IsDeserializedReportDesignPanel = !this.DashboardDesigner.CurrentDashboardReport.IsDirty;
        }

        /// <summary>
        /// Opens the dashboard filter configuration.
        /// </summary>
        /// <param name="sender">Menu item.</param>
        /// <param name="e">Event argument.</param>
        private void FilterAction_Click(object sender, ExecutedRoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("Dashboard filters is clicked from the menu item", DesignerLogManager.EventLogger.Module.Application);
            if (this.DashboardDesigner != null)
            {
                // A designer that is only partially loaded is completed through
                // CheckPartiallyLoaded before the filter configuration reads it.
                if (this.DashboardDesigner.isPartiallyLoaded)
                {
                    this.CheckPartiallyLoaded(this.DashboardDesigner);
                }

                this.ViewModel.FilterActionConfiguration();
            }
        }

        private void Close_click(object sender, ExecutedRoutedEventArgs e)
        {
            this.CloseDashboard();
        }

        private void CloseTab_click(object sender, ExecutedRoutedEventArgs e)
        {
            this.CloseCurrentTab();
        }

        /// <summary>
        /// Closes the selected tab unless it holds a dashboard.
        /// </summary>
        private void CloseCurrentTab()
        {
            // With no current designer, the close command does nothing.
            if (this.DashboardDesigner != null)
            {
                var tabItem = this.DesignerTab.SelectedItem as CustomControls.DesignerTabItem;
                if (tabItem == null)
                {
                    return;
                }

                // Dashboard designer tabs are never closed by this command. Only other tab types,
                // such as ones opened from a dashboard, are closed here.
                if (tabItem.ContentType != CustomControls.DesignerTabItemType.DashboardDesigner)
                {
                    tabItem.Close();
                    if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                    {
                        // The content type and header are read after Close, from the tab object
                        // still held in the local variable.
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Closing tab type", tabItem.ContentType.ToString());
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Closing tab Header", tabItem.Header.ToString());
                        DesignerLogManager.EventLogger.LogEvent("Tab closed", DesignerLogManager.EventLogger.Module.MainWindow);
                    }
                }
            }
        }

        /// <summary>
        /// Closing goes through CreateDashboard.
        /// </summary>
        private void CloseDashboard()
        {
            this.CreateDashboard();
        }

        private void ViewOnline_Click(object sender, ExecutedRoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("View online help option is clicked from the menu item", DesignerLogManager.EventLogger.Module.Application);
            ViewOnlineHelp();
        }

        /// <summary>
        /// Opens the online help in the default browser.
        /// </summary>
        private static void ViewOnlineHelp()
        {
            // The help link from the main window's ResourceHandler is preferred. When that link is
            // null, the localized online help link is passed instead.
            ResourceHandler resourceHandler = (Application.Current.MainWindow as MainWindow).ResourceHandler;
            try
            {
                var process = new Process();
                // The default browser executable is started with the link as its argument, rather
                // than the link being opened through the shell.
                process.StartInfo.FileName = DashboardDesigner.DefaultBrowserPath;
                if (resourceHandler.HelpDocumentLink != null)
                {
                    process.StartInfo.Arguments = resourceHandler.HelpDocumentLink;
                }
                else
                {
                    process.StartInfo.Arguments = Localization.ResourceWrapper.OnlineHelpLink;
                }

                process.Start();
            }
            catch (ArgumentNullException ex)
            {
                ExceptionLog.WriteExceptionLog(ex, null);
                CustomControls.AlertBox.Show("DD012", Localization.ResourceWrapper.LinkErrorMessage, Localization.ResourceWrapper.LinkErrorDetail, ex, MessageBoxImage.Hand);
            }
            catch (InvalidOperationException ex)
            {
                ExceptionLog.WriteExceptionLog(ex, null);
                CustomControls.AlertBox.Show("DD012", Localization.ResourceWrapper.LinkErrorMessage, Localization.ResourceWrapper.LinkErrorDetail, ex, MessageBoxImage.Hand);
            }
            catch (Win32Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex, null);
                CustomControls.AlertBox.Show("DD012", Localization.ResourceWrapper.LinkErrorMessage, Localization.ResourceWrapper.LinkErrorDetail, ex, MessageBoxImage.Hand);
            }
        }

        private void About_Click(object sender, ExecutedRoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("About option is clicked", DesignerLogManager.EventLogger.Module.MainWindow);
            this.About();
        }

        /// <summary>
        /// Shows the about dialog.
        /// </summary>
        private void About()
        {
            var aboutAppInfo = new Views.AboutAppInfo();
            // ShowDialog blocks until the about dialog closes, so the light box effect stays on
            // exactly while the dialog is open.
            this.EnableLightBoxEffect = true;
            aboutAppInfo.ShowDialog();
            this.EnableLightBoxEffect = false;
        }

        private void previewSettings_Click(object sender, ExecutedRoutedEventArgs e)
        {
            // Preview configuration is a static call on DashboardDesigner, so it does not depend
            // on which dashboard is current.
            DashboardDesigner.PreviewConfiguration();
        }

        #endregion Menu Events

        #region Schema

        /// <summary>
        /// Removes expressions that refer to columns not in the collection.
        /// </summary>
        /// <param name="expressionfields">Expression fields.</param>
        /// <param name="collection">Schema collection.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void SetExpressionColumns(SchemaInfo expressionfields, List<SchemaInfo> collection)
        {
            // Invalid expressions are collected first and removed after the ForEach, because
            // List.ForEach throws InvalidOperationException if the list changes while it runs.
            var invalidExpressions = new List<SchemaInfo>();
            expressionfields.SchemaInfoCollection.ForEach(expression =>
            {
                // Dashboard parameters, and expressions with a parameter or without display text,
                // are kept without any check.
                if (!expression.Expression.IsDashboardParameter && expression.Expression.DashboardParameter == null && !string.IsNullOrEmpty(expression.Expression.DisplayText))
                {
                    int count = 0;
                    // Each bracketed token is one column reference. The lazy group stops at the
                    // first closing bracket, so [Sales]*[Qty] gives Sales and Qty.
                    MatchCollection columns = Regex.Matches(expression.Expression.DisplayText, "\\[(.*?)\\]");
                    foreach (Match column in columns)
                    {
                        // Matching is ordinal and case-sensitive. A token counts once, however
                        // many tables hold the caption.
                        if (collection.Any(table => table.SchemaInfoCollection.Any(field => field.Caption.Equals(column.Groups[1].Value))))
                        {
                            count++;
                        }
                    }

                    // The expression is removed unless every token was found. For [Sales]*[Qty]
                    // with only Sales present, 2 matches give a count of 1, so it is removed. Text
                    // with no brackets gives 0 matches and a count of 0, so it is kept.
                    if (columns.Count != count)
                    {
                        invalidExpressions.Add(expression);
                    }
                }
            });

            foreach (SchemaInfo expression in invalidExpressions)
            {
                expressionfields.SchemaInfoCollection.Remove(expression);
            }
        }

        /// <summary>
        /// Removes initial filters that belong to the given columns.
        /// </summary>
        /// <param name="item">Columns.</param>
        /// <param name="dataEngine">Data engine.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void SetInitialFilterValues(List<SchemaInfo> item, RelationalEngine dataEngine)
        {
            // Matching filters are collected first and removed afterwards, because removing from
            // InitialFilterList inside the foreach over it would throw InvalidOperationException.
            var removedFilters = new List<FilterColumn>();
            foreach (FilterColumn filter in dataEngine.InitialFilterList)
            {
                foreach (SchemaInfo column in item)
                {
                    // A filter goes when its column name equals a given column's name, or when it
                    // is a top filter whose measure is that column's unique name. A filter
                    // matching several columns is collected more than once; after the first
                    // removal, further Remove calls find nothing.
                    if (filter.ColumnInfo.ColumnName == column.ColumnName)
                    {
                        removedFilters.Add(filter);
                    }
                    else if (filter.IsTop && filter.TopProperties != null && filter.TopProperties.TopMeasureName == column.UniqueColumnName)
                    {
                        removedFilters.Add(filter);
                    }
                }
            }

            foreach (FilterColumn filter in removedFilters)
            {
                dataEngine.InitialFilterList.Remove(filter);
            }
        }

        /// <summary>
        /// Removes initial filters whose columns are not in the cube schema.
        /// </summary>
        /// <param name="item">Cube schema.</param>
        /// <param name="dataEngine">Data engine.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void SetInitialFilterValuesforSSAS(SchemaInfo item, RelationalEngine dataEngine)
        {
            var removedFilters = new List<FilterColumn>();
            int count = 0;
            foreach (FilterColumn filter in dataEngine.InitialFilterList)
            {
                // The flag is reset for each filter, so a match found for one filter does not keep
                // the next one.
                count = 0;
                foreach (SchemaInfo dimension in item.SchemaInfoCollection)
                {
                    // Only dimensions that have children are searched. A filter whose column
                    // exists only outside such dimensions is treated as missing and removed.
                    if (dimension.ColumnType == FieldType.Dimension && dimension.SchemaInfoCollection.Count > 0)
                    {
                        dimension.SchemaInfoCollection.ForEach(hierarchy =>
                        {
                            if (hierarchy.ColumnName == filter.ColumnInfo.ColumnName)
                            {
                                count = 1;
                                // Return ends only the current lambda call, not the ForEach, so
                                // the remaining hierarchies are still visited after a match. This
                                // does not affect the result.
                                return;
                            }

                            if (hierarchy.SchemaInfoCollection.Count > 0)
                            {
                                hierarchy.SchemaInfoCollection.ForEach(level =>
                                {
                                    if (level.ColumnName == filter.ColumnInfo.ColumnName)
                                    {
                                        count = 1;
                                        return;
                                    }

                                    if (level.SchemaInfoCollection.Count > 0)
                                    {
                                        level.SchemaInfoCollection.ForEach(member =>
                                        {
                                            if (member.ColumnName == filter.ColumnInfo.ColumnName)
                                            {
                                                count = 1;
                                            }
                                        });
                                    }
                                });
                            }
                        });
                    }
                }

                // A count of zero means no hierarchy, level or member of any searched dimension
                // has the filter's column name.
                if (count == 0)
                {
                    removedFilters.Add(filter);
                }
            }

            // Removal happens after the loop, for the same reason as in SetInitialFilterValues.
            foreach (FilterColumn filter in removedFilters)
            {
                dataEngine.InitialFilterList.Remove(filter);
            }
        }

        #endregion Schema

        /// <summary>
        /// Loads the given data sources.
        /// </summary>
        /// <param name="dataSources">Data sources.</param>
        /// <param name="isPackageMode">Whether loaded from a package.</param>
        /// <param name="fromImport">Whether loaded by import.</param>
        /// <param name="filePath">The folder an import unpacked its package into; null for the opened package (TempDir).</param>
        /// <param name="token">Cancellation token.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void LoadDataSources(IEnumerable<DataSource> dataSources, bool isPackageMode, bool fromImport = false, string filePath = null, CancellationToken token = default(CancellationToken))
        {
            // All arguments are forwarded to the wider overload in their original order, with null
            // passed in the fourth position.
            this.LoadDataSources(dataSources, isPackageMode, fromImport, null, filePath, token);
        }
    }
}
