/*
 * Prepares the designer when the main window loads. It clears temporary and preview folders left
 * from earlier runs, queues a per-instance copy of the bundled Html folder, registers class-wide
 * command bindings that send menu, button and element commands to this window's handlers, and
 * opens a dashboard or widget file passed in as an application argument. The filter panel code
 * finds or creates a DashboardFilterArea for either the current report or the global filter
 * report. It records the area in FilterpanelCollections, TabbedControls and the report's widgets,
 * wraps it in a fresh ControlDesigner, and shows it in a tab. The isGlobalFilterFromMenu flag is
 * shared state: SetGlobalFilterPanel sets it around its call to SetFilterArea, which reads it to
 * pick the report and the panel key.
 */
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.Commands;
using DashboardApplication.CustomControls;
using DashboardApplication.DashboardControls;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.ViewModel;
using Newtonsoft.Json;
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using DashboardApplication.Views;
using System.Windows.Media.Animation;



namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ChromelessWindow, IDisposable
    {
        #region Constructor
        /// <summary>
        /// Runs once the window is loaded, so the designer tab, its containers and the dispatcher
        /// exist here. The steps run in order: folder cleanup, then command registration, then
        /// opening any argument file, so a file opened at start-up never lands in folders that are
        /// about to be deleted.
        /// </summary>
        void DashboardDesigner_Loaded(object sender, RoutedEventArgs e)
        {
            string osName = MainWindowViewModel.OSName;
            // The touch input panel's focus tracking is enabled only when the OS name contains
            // "Windows 8". A null or empty name skips this step.
            if (!string.IsNullOrEmpty(osName) && osName.Contains("Windows 8"))
            {
                InputPanelConfiguration Config = new InputPanelConfiguration();
                Config.EnableFocusTracking();
            }

            //if CEF Browser does not have HTML, copy it to designer Temp folder
            this.Dispatcher.InvokeAsync((Action)(() => { CopyHtmlFolderToTemp(); }));

            // Clean the temporary files folder on each Designer application start up
            string configtodir = EnvironmentFolder + "TempDir\\";
            // Temp folder cleanup failures are only logged, so a locked file under TempDir never
            // stops start-up.
            try
            {
                // The existence check keeps Directory.Delete from throwing on a missing folder on
                // a first run. The recursive flag removes all files and subfolders along with the
                // folder.
                if (Directory.Exists(configtodir))
                {
                    System.IO.Directory.Delete(configtodir, true);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
            }

            // Clean the Preview Directory on each startup
            string PreviewPath = EnvironmentFolder + "Preview\\" + DashboardDesigner.PreviewInstanceFolder;
            // Only this instance's own folder under Preview is removed, because the path ends in
            // DashboardDesigner.PreviewInstanceFolder. Preview folders of other instances stay in
            // place.
            try
            {
                if (Directory.Exists(PreviewPath))
                {
                    System.IO.Directory.Delete(PreviewPath, true);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
            }

            //Delete RecentReport_Temp.xml file
            String previewFilePath = EnvironmentFolder + "RecentReport_Temp.xml";
            if (File.Exists(previewFilePath))
                File.Delete(previewFilePath);

            /// Event binding for menu and buttons
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.FilterAction, FilterAction_Click));
            // RegisterClassCommandBinding attaches the handler to every instance of the given type
            // in the application, not just to elements in this window. FilterAction is bound for
            // both MenuItem and Button, so either kind of element can raise it.
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(DashboardCommands.FilterAction, FilterAction_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.DynamicParameter, DynamicParameter_Click));
            // Bindings registered on FrameworkElement cover any element that derives from it,
            // including menu items and buttons, so these commands work from any control that
            // carries them.
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.Publish, Publish_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.ImportDashboard, Import_Dashboard));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.New, NewDashboard_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.Save, SaveMenuItem_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.Open, OpenMenuItem_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.SaveAs, SaveAsItem_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.Quit, Quit_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.PreviewWindow, MenuPreview_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.Container, ShowContainerClick));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.Reports, ReportsClick));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.PreviewSetings, previewSettings_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.ViewOnlineHelp, ViewOnline_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.About, About_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.Undo, Undo_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.Redo, Redo_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.Cut, Cut_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.Copy, Copy_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.Paste, Paste_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.Delete, Delete_Click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.DeleteAlert, DeleteAlertClick));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.CloseCommand, Close_click));
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.CloseTabCommand, CloseTab_click));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(DashboardCommands.CreateNewReport, CreateNewReport));
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.LogOnCommand, LogOnServer));
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.AddAccountCommand, AddNewAccount));
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.ManageAccountsCommand, ManageAccount));
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.CreateNewDataSource, CreateNewDataSource));
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.PublishDataSource, PublishDataSource));
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.PublishWidget, PublishWidget));
            // The third argument is the CanExecute handler. WPF disables controls bound to
            // RefreshSetting while CanExecuteRefreshSettings reports false, that is, while the
            // current report has no widgets.
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.RefreshSetting, RefreshSetting, CanExecuteRefreshSettings));
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.ManageCustomWidget, ManageCustomWidget));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(DashboardCommands.SetFilterArea, SetFilterArea));
            // Public server commands
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.AddDashboardServerCommand, AddNewAccount));
            // AddDashboardServerCommand, registered just above, reuses AddNewAccount, while the
            // DIP server command has its own handler.
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.AddDIPServerCommand, AddDipAccount));
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.RemoveDashboardServerCommand, RemoveDashboardServer));
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.RefreshServerExplorerCommand, RefreshServerExplorer));
            //For Scrollable Wizard
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.CloseScrollableWizard, Close_ScrollableWizard));
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(DashboardCommands.Add, AddDashboard));

            // Event handler for Global Filter panel
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.ConfiguredGlobalFilter, SetGlobalFilterPanel));

            //for preference settings
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.PreferencesCommand, ConfigureDashboardDesignerSettings));

            //For dashboard settings
            CommandManager.RegisterClassCommandBinding(typeof(MenuItem), new CommandBinding(DashboardCommands.DashboardSettingsCommand, OpenDashboardSettingsWindow));

            // Convert.ToString returns an empty string for a missing (null) property value, so a
            // start with no file argument skips this whole block.
            if (!string.IsNullOrEmpty(Convert.ToString(System.Windows.Application.Current.Properties["ArgumentFileName"], CultureInfo.InvariantCulture)))
            {
                string fileName = Convert.ToString(System.Windows.Application.Current.Properties["ArgumentFileName"], CultureInfo.InvariantCulture);
                string fileType = Path.GetExtension(fileName);
                // Path.GetExtension includes the leading dot, and string.Equals compares
                // ordinally, so only lowercase ".sydx" and ".sydw" match. "Report.SYDX" falls
                // through to the ".sycw" test and then matches nothing.
                if (fileType.Equals(".sydx") || fileType.Equals(".sydw"))
                {
                    // Marks the dashboard as opened from disk before it is added and loaded.
                    isOpenedFromDisk = true;
                    DataSourceContainer datasconttainermenu = DesignerTab.ControlsContainer.DataSourceContainer;
                    // Hides any tooltip shown on the data source container so it does not stay on
                    // top of the dashboard being replaced.
                    if (datasconttainermenu.ToolTipAdorner != null)
                        datasconttainermenu.ToolTipAdorner.Hide();
                    //Adding a new dashboard
                    this.Dispatcher.Invoke((Action)(() =>
                        {
                             // Dispatcher.Invoke runs this block synchronously on the UI thread.
                             // Any open dashboard is removed first. OverAllFilePath is set before
                             // AddDashboard(false). The argument property is emptied before
                             // LoadReport so the same file is not consumed again.
                             if (this.DashboardDesigner != null)
                                 RemoveDashboard();
                             OverAllFilePath = fileName;
                             AddDashboard(false);
                             // A ".sydw" file is loaded through the same path as a dashboard but
                             // is flagged as an imported widget.
                             if (fileType.Equals(".sydw"))
                                 IsImportedWidget = true;
                             //Empty the application argument value after consumption for MRU
                             System.Windows.Application.Current.Properties["ArgumentFileName"] = string.Empty;
                             //Load the report
                             LoadReport(fileName);
                        }));
                }
                else if (fileType.Equals(".sycw"))
                {
                    // A ".sycw" file gets a new empty dashboard and is then opened through
                    // DeleteWidgetViewModel.OpenCustomWidget. This branch runs directly, without
                    // Dispatcher.Invoke, and does not set OverAllFilePath.
                    DataSourceContainer datasconttainermenu = DesignerTab.ControlsContainer.DataSourceContainer;
                    if (datasconttainermenu.ToolTipAdorner != null)
                        datasconttainermenu.ToolTipAdorner.Hide();
                    if (this.DashboardDesigner != null)
                        RemoveDashboard();
                    AddDashboard(false);
                    DeleteWidgetViewModel deleteWidget = new DeleteWidgetViewModel();
                    deleteWidget.OpenCustomWidget(fileName);
                }
            }
        }

        #region Global Filter Panel

        /// <summary>
        /// Raises isGlobalFilterFromMenu for the length of this call so that SetFilterArea works on
        /// GlobalFilterDashboardReport and keys the panel under the global header text, then lowers
        /// the flag again. When the filter tab is already selected, only the selected control is
        /// refreshed and no new panel is built.
        /// </summary>
        private void SetGlobalFilterPanel(object sender, ExecutedRoutedEventArgs e)
        {
            isGlobalFilterFromMenu = true;
            //Set global filter panel for customize tab
            if (DesignerTab.SelectedItem is DesignerTabItem && (DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.Filter)
            {
                if (this.DashboardDesigner.SelectedControl is DashboardFilterArea)
                {
                    // Clearing SelectedControl first makes the next assignment differ from the
                    // current value, even when the same filter area is selected again.
                    DesignerTab.SelectedControl = null;
                    DesignerTab.SelectedControl = this.DashboardDesigner.SelectedControl as DashboardFilterArea;
                }
            }
            else
            {
                SetFilterArea(sender, e);
            }
            isGlobalFilterFromMenu = false;
        } 

        #endregion

        #region Preference settings
        private void ConfigureDashboardDesignerSettings(object sender, ExecutedRoutedEventArgs e)
        {
            OpenPreferencesWindow();
        }
        /// <summary>
        /// Open the Preferences window
        /// </summary>
        private static void OpenPreferencesWindow()
        {
            // The event is logged before the dialog opens, so it is recorded even if the window
            // fails afterwards.
            DesignerLogManager.EventLogger.LogEvent("App preferences window is opening", DesignerLogManager.EventLogger.Module.AppPrefrences);
            //Initalize and open the preferences window and show
            AppPreferences appPreference = new AppPreferences();
            // ShowDialog is modal and blocks this handler until the preferences window closes.
            appPreference.ShowDialog();
        }

        #endregion

        #region Dashboard settings
        /// <summary>
        /// Handler to open the Dashboard settings window with the selected Dashboard
        /// </summary>
        /// <param name="sender">object instance</param>
        /// <param name="e">arguments of routed event</param>
        private void OpenDashboardSettingsWindow(object sender, ExecutedRoutedEventArgs e)
        {
            // The command handler only forwards to the static overload, which needs no window
            // state.
            OpenDashboardSettingsWindow();
        }

        /// <summary>
        /// Open the Dashboard settings window to config the selected dashboard settings
        /// </summary>
        private static void OpenDashboardSettingsWindow()
        {
            DesignerLogManager.EventLogger.LogEvent("Dashboard settings window is opening", DesignerLogManager.EventLogger.Module.DashboardSettings);
            //Initalize and open the Dashboard settings window and show
            DashboardsettingWindow dashboardSetting = new DashboardsettingWindow();
            // ShowDialog is modal and blocks until the Dashboard settings window closes.
            dashboardSetting.ShowDialog();
        }

        #endregion

        /// <summary>
        /// The command is enabled only when the designer, its current report and that report's
        /// WidgetCollection all exist and the collection holds at least one entry. For example, 0
        /// widgets gives false and 3 widgets give true. A null at any step also gives false.
        /// </summary>
        private void CanExecuteRefreshSettings(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.DashboardDesigner != null && this.DashboardDesigner.CurrentDashboardReport != null && this.DashboardDesigner.CurrentDashboardReport.WidgetCollection != null)
            {
                e.CanExecute = (this.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Count > 0);
            }
            else
            {
                e.CanExecute = false;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Maps a panel display name to its filter area: the dashboard's display name for a
        /// dashboard panel, or the localized global header text for the global panel. SetFilterArea
        /// replaces an existing entry rather than adding a second one.
        /// </summary>
        public Dictionary<string, DashboardFilterArea> FilterpanelCollections
        {
            get { return filterpanelCollections; }
            set { filterpanelCollections = value; }
        }

        /// <summary>
        /// Is the report that SetFilterArea uses while isGlobalFilterFromMenu is true. The setter
        /// raises change notification so that bindings on it update.
        /// </summary>
        public DashboardReport GlobalFilterDashboardReport
        {
            get
            {
                return globalFilterDashboardReport;
            }
            set
            {
                globalFilterDashboardReport = value;
                OnPropertyChanged("GlobalFilterDashboardReport");
            }
        }
        #endregion
        #region Methods
        private void DynamicParameter_Click(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes false to the view model's dynamic parameter window setup.
            ViewModel.DynamicParameterWindowConfiguration(false);
        }

        /// <summary>
        /// Is true only while SetGlobalFilterPanel is running. SetFilterArea reads it to choose the
        /// report, the panel key and the IsGlobalFilter value for the area.
        /// </summary>
        public bool isGlobalFilterFromMenu { get; set; }

        /// <summary>
        /// Builds or reuses the filter area and registers it in three places under fixed keys. It
        /// then wraps the area in a new ControlDesigner, finds or inserts the filter tab, marks the
        /// tab's designer with IsAssignData and selects that tab.
        /// </summary>
        private void SetFilterArea(object sender, ExecutedRoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("Configure Filter panel is clicked", DesignerLogManager.EventLogger.Module.FilterPanel);
            DesignerTabItem filterTabItem = null;
            string filterAreaName = "FilterPanel";
            DashboardFilterArea filterArea = null;
            ControlDesigner controlDesigner;
            DashboardReport dashReport;

            #region Global filter panel
            // With the menu flag set, the global filter report is used. Otherwise the dashboard
            // currently open in the designer is used.
            dashReport = isGlobalFilterFromMenu ? GlobalFilterDashboardReport : this.DashboardDesigner.CurrentDashboardReport; 
            #endregion

            #region Opened dashboards count for global filter
            //update if the dashboards are already opened.
            if (DashboardDesignerCollection.Count != dashboardDisplayNames.Count)
            {
                // A mismatch between the number of open designers and the number of display names
                // marks dashboards as already opened. This method only ever sets the flag to true.
                isAlreadyOpened = true;
            }
            #endregion

            #region Filter panel
            // When the report's layout already names a filter, the widget with that name is reused
            // so that the layout and the widget stay linked. Its identity fields are reapplied,
            // and its Id is taken from the layout.
            if (dashReport.FilterLayout != null && dashReport.FilterLayout.FilterName != null)
            {
                //This code block is for drag and drop dashboard item
                //It helps to map widget and layout.
                filterAreaName = dashReport.FilterLayout.FilterName;
                // The cast with as yields null when no widget has that name, or when the matching
                // widget is not a DashboardFilterArea.
                filterArea = dashReport.WidgetCollection.Values.FirstOrDefault(i => i.Name == filterAreaName) as DashboardFilterArea;
                if (filterArea != null)
                {
                    filterArea.Name = filterAreaName;
                    filterArea.DisplayName = Localization.ResourceWrapper.FilterPanelHeaderText;
                    filterArea.Tag = filterAreaName;
                    // Copying FilterId from the layout keeps the widget's Id equal to the layout's
                    // reference to it.
                    filterArea.Id = dashReport.FilterLayout.FilterId;
                    filterArea.IsInFilterArea = true;
                    filterArea.IsGlobalFilter = isGlobalFilterFromMenu;
                    filterArea.ControlType = "FilterArea";
                }
            }
            else
            {
                // With no named layout, a new area is created under the default name "FilterPanel"
                // with a fresh Guid. The name is written back to the layout when one exists, so
                // the next call takes the reuse branch.
                filterArea = new DashboardFilterArea();
                filterArea.Name = filterAreaName;
                filterArea.DisplayName = Localization.ResourceWrapper.FilterPanelHeaderText;
                filterArea.ControlType = "FilterArea";
                filterArea.Tag = filterAreaName;
                filterArea.IsInFilterArea = true;
                filterArea.IsGlobalFilter = isGlobalFilterFromMenu;
                filterArea.Id = Guid.NewGuid();
                if (dashReport.FilterLayout != null)
                    dashReport.FilterLayout.FilterName = filterAreaName;
            }

            #region Filter panel collection & tabbed collection
            // The key depends on the flag. For example, a dashboard named "Sales" keys its panel
            // as "Sales", while the global panel always uses GlobalFilterPanelHeaderText.
            string panelDisplayName = isGlobalFilterFromMenu ? Localization.ResourceWrapper.GlobalFilterPanelHeaderText : dashReport.DashboardDisplayName;
            // Dictionary.Add throws on a duplicate key, so any existing entry is removed first.
            // This makes a repeated call replace the old panel rather than fail.
            if (FilterpanelCollections.ContainsKey(panelDisplayName))
                FilterpanelCollections.Remove(panelDisplayName);
            FilterpanelCollections.Add(panelDisplayName, filterArea);
            // Uses the same remove-then-add step for the designer's tabbed controls, keyed by the
            // filter area name rather than the display name.
            if (this.DashboardDesigner.TabbedControls.Any(i => i.Key == filterAreaName))
                this.DashboardDesigner.TabbedControls.Remove(filterAreaName);
            this.DashboardDesigner.TabbedControls.Add(filterAreaName, filterArea);

            // The area is added to the report only when no widget has its name, so reusing an
            // existing filter widget does not add it a second time.
            if (!dashReport.WidgetCollection.Values.Any(i => i.Name == filterAreaName))
                dashReport.AddControl(filterAreaName, filterArea); 
            #endregion
            #endregion

            // A new ControlDesigner is built on every call, even when the tab already exists. The
            // tab's content is then swapped for it.
            controlDesigner = UpdateControlDesignerForFilterPanel(filterArea, dashReport);

            filterTabItem = SetSelectedTabItemForFilterPanel(filterAreaName, controlDesigner, dashReport);
            // The tab lookup can return null, so the designer is flagged and the tab selected only
            // when a tab was found or created.
            if (filterTabItem != null)
            {
                (filterTabItem.Content as ControlDesigner).IsAssignData = true;
                this.DesignerTab.SelectedItem = filterTabItem;
            }
        }

        /// <summary>
        /// Assumes every item in DesignerTab is a DesignerTabItem, because Cast throws on any other
        /// item. An existing tab with the same Name gets the new designer as content and has its
        /// template reapplied. Otherwise a new Filter tab is created.
        /// </summary>
        private DesignerTabItem SetSelectedTabItemForFilterPanel(string filterAreaName, ControlDesigner controlDesigner, DashboardReport dashboardReport)
        {
            DesignerTabItem tabFilterItem = null;
            if (DesignerTab.Items.Cast<DesignerTabItem>().Any(i => i.Name == filterAreaName))
            {
                tabFilterItem = DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.Name == filterAreaName);
                if (tabFilterItem != null)
                {
                    tabFilterItem.Content = controlDesigner;
                    tabFilterItem.ApplyTemplate();
                }
            }
            else
            {
                tabFilterItem = new DesignerTabItem
                {
                    Content = controlDesigner,
                    Name = filterAreaName,
                    ContentType = DesignerTabItemType.Filter
                };
                // The two-way binding keeps the tab's parent dashboard name and the report's
                // DashboardName in step.
                tabFilterItem.SetBinding(DesignerTabItem.ParentDashboardNameProperty, new System.Windows.Data.Binding("DashboardName") { Source = dashboardReport, Mode = BindingMode.TwoWay });
                // The sub-control type binding is bound to the container that is selected when the
                // tab is created, and it stays on that container afterwards.
                tabFilterItem.SetBinding(DesignerTabItem.SubControlContentTypeProperty, new System.Windows.Data.Binding("SubControlType") { Source = DashboardDesigner.WidgetContainerProperty.SelectedContainer, Mode = BindingMode.TwoWay });
                // Closing the tab is handled by the designer's shared tab-closed handler, in the
                // same way as its other tabs.
                tabFilterItem.TabItemClosed += DashboardDesigner.tabItem_TabItemClosed;
                tabFilterItem.Header = DashboardApplication.Localization.ResourceWrapper.FilterPanelHeaderText;
                // Inserting at index 1 places the filter tab right after the first tab. The tab
                // control must already hold at least one item, or Insert throws
                // ArgumentOutOfRangeException.
                DesignerTab.Items.Insert(1, tabFilterItem);
            }
            return tabFilterItem;
        }

        /// <summary>
        /// Wraps the filter area in its own controls container and designer, both built against the
        /// given report. The designer starts from the view model's current RelationDataSources.
        /// </summary>
        private ControlDesigner UpdateControlDesignerForFilterPanel(DashboardFilterArea filterArea, DashboardReport dashboardReport)
        {
            DashboardApplication.DesignLayout.DashboardControlsContainer dashboardControlContainer = new DesignLayout.DashboardControlsContainer(filterArea);
            ControlDesigner controlDesigner = new ControlDesigner(filterArea, dashboardControlContainer, ViewModel.RelationDataSources, dashboardReport);
            // The two-way binding keeps the designer's data source list and the view model's
            // RelationDataSources in sync after construction.
            controlDesigner.SetBinding(ControlDesigner.DataSourceListItemsProperty, new System.Windows.Data.Binding("RelationDataSources") { Source = ViewModel, Mode = BindingMode.TwoWay });
            return controlDesigner;
        }

        /// <summary>
        /// The command handler opens the schedule settings window modally, and only when
        /// CanExecuteRefreshSettings has allowed the command.
        /// </summary>
        private void RefreshSetting(object sender, ExecutedRoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("Refresh settings is selected", DesignerLogManager.EventLogger.Module.MainWindow);
            ChildWindows.Views.ScheduleSetting scheduleSetting = new ChildWindows.Views.ScheduleSetting();
            scheduleSetting.ShowDialog();
        }

        /// <summary>
        /// Open the Refresh setting window using keyboard shortcut keys
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void RefreshSetting()
        {
            // The shortcut overload opens the same schedule settings window but logs a different
            // message, so the two entry points can be told apart in the event log.
            DesignerLogManager.EventLogger.LogEvent("The Refresh settings window is opened by using the Keyboard shortcut keys (Ctrl+Shift+R)", DesignerLogManager.EventLogger.Module.MainWindow);
            ChildWindows.Views.ScheduleSetting scheduleSetting = new ChildWindows.Views.ScheduleSetting();
            scheduleSetting.ShowDialog();
        }

        /// <summary>
        /// Copies the application's Html folder into a per-instance folder named from "App_" and
        /// the main window's InstanceGuid. The copy happens only when that folder does not exist
        /// yet, so an instance never overwrites its own copy. Application.Current.MainWindow must
        /// be a MainWindow here, or the cast yields null and reading InstanceGuid throws.
        /// </summary>
        private static void CopyHtmlFolderToTemp()
        {
            string targetHtmlFolder = FileAndDirectoryConstants.RoamingHtmlFolder + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + @"\Html\";
            string sourcehtmlFolder = AppDomain.CurrentDomain.BaseDirectory + @"Html\";
            if (!Directory.Exists(targetHtmlFolder))
            {
                FileAndDirectoryConstants.DirectoryCopy(sourcehtmlFolder, targetHtmlFolder, true);

                // Directory.GetFiles without a search option lists only the top level of the
                // target folder. For example, "index.html" and "Page.HTML" are deleted, while
                // "app.js" and any .html files in subfolders are kept.
                var files = Directory.GetFiles(targetHtmlFolder).Where(i => i.EndsWith(".html", StringComparison.OrdinalIgnoreCase));
                foreach (var item in files)
                {
                    File.Delete(item);
                }
            }
        }
        #endregion
        private void CreateNewReport(object sender, RoutedEventArgs e)
        {
            // The button command handler forwards to the same CreateNewDashboard routine used
            // elsewhere in the window, so the command takes no arguments of its own.
            CreateNewDashboard();
        }
    }
}
