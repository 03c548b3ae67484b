/*
 * Runs the main dashboard designer window. It holds shared XML serializers for dashboards, data
 * sources, settings, widgets, parameters and filter layouts, plus dependency properties whose
 * change callbacks recompute the designer bounds or refresh the recent report list.
 * CheckDatasourcePresent tests a saved data source against the connection of the same name in the
 * data source wizard's dictionary, field by field, and returns false at the first mismatch.
 * InitializeComponent builds the whole layout in code once: a menu of items bound to
 * DashboardCommands, a title bar, the designer tab and a dimming overlay. On close, bindings are
 * cleared, the temporary folders are deleted, the window is disposed if a designer is set, and the
 * application shuts down.
 */
using CefSharp;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Windows.Data;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Data;
using System.IO;
using DashboardApplication.ViewModel;
using System.Net.Http.Headers;
using Npgsql;
using System.Management;
using Microsoft.Win32;
using static DashboardApplication.DashboardDesigner;
using System.Windows.Input;

#pragma warning disable CA1001

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ChromelessWindow, IDisposable
    {
        #region [Fields]

        /// <summary>
        /// Defines dashboard serializer
        /// </summary>
        public static readonly XmlSerializer xmlDashboardSerializer =
            new XmlSerializer(typeof(DashboardLayout));

        /// <summary>
        /// Defines datasource serializer
        /// </summary>
        private static readonly XmlSerializer xmlDataSourceSerializer =
            new XmlSerializer(typeof(DataSource));

        /// <summary>
        /// Defines multiple datasource serializer
        /// </summary>
        private static readonly XmlSerializer xmlMultipleDataSerializer =
            new XmlSerializer(typeof(DataSourceCollection));

        /// <summary>
        /// Defines dashboard settings serializer
        /// </summary>
        private static readonly XmlSerializer xmlDashboardSettingsSerializer =
            new XmlSerializer(typeof(DashboardSettings));

        /// <summary>
        /// Defines widget serializer
        /// </summary>
        public static readonly XmlSerializer xmlWidgetSerializer =
            new XmlSerializer(typeof(Report));

        /// <summary>
        /// Defines settings serializer
        /// </summary>
        public static readonly XmlSerializer xmlSettingsSerializer =
            new XmlSerializer(typeof(SettingsWithTitle));

        /// <summary>
        /// Defines parameter serializer
        /// </summary>
        public static readonly XmlSerializer xmlDashboardParameterSerializer =
          new XmlSerializer(typeof(DashboardParameterSettings));

        /// <summary>
        /// Defines filter layout serializer
        /// </summary>
        internal static readonly XmlSerializer xmlFilterSerializer =
            new XmlSerializer(typeof(FilterLayoutSerializer));

        /// <summary>
        /// Logged User Name Dependency Property
        /// </summary>
        public static readonly DependencyProperty LoggedUserNameProperty =
            DependencyProperty.Register("LoggedUserName", typeof(string), typeof(MainWindow), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Select the dashboard
        /// </summary>
        public static readonly DependencyProperty SelectedDashboardProperty =
            DependencyProperty.Register("SelectedDashboard", typeof(string), typeof(MainWindow), new PropertyMetadata(null));

        /// <summary>Gets or sets the SelectedDashboard dependency property.</summary>
        public string SelectedDashboard
        {
            get { return (string)this.GetValue(SelectedDashboardProperty); }
            set { this.SetValue(SelectedDashboardProperty, value); }
        }

        /// <summary>
        /// Dependancy property for switching main windows.
        /// </summary>
        public static readonly DependencyProperty ScreenChangedProperty =
            DependencyProperty.Register("ScreenChanged", typeof(bool),
            typeof(MainWindow), new PropertyMetadata(true,
               ((Obj, Args) =>
                {
                    // WPF calls this only when the stored bool actually changes, so setting
                    // ScreenChanged to the value it already has does nothing. Flipping the flag is
                    // what forces the designer bounds to be recomputed; since the default is true,
                    // the first effective change is a set to false.
                    MainWindow window = Obj as MainWindow;
                    if (window != null)
                    {
                        window.SetDesignerBounds();
                    }
                })));

        /// <summary>Gets or sets the ScreenChanged dependency property.</summary>
        public bool ScreenChanged
        {
            get { return (bool)this.GetValue(ScreenChangedProperty); }
            set { this.SetValue(ScreenChangedProperty, value); }
        }

        /// <summary>
        /// EnableLight Box Effect Property - Boolean
        /// </summary>
        public static readonly DependencyProperty EnableLightBoxEffectProperty =
            DependencyProperty.Register("EnableLightBoxEffect", typeof(bool), typeof(MainWindow), new PropertyMetadata(false));

        /// <summary>Gets or sets the EnableLightBoxEffect dependency property.</summary>
        public bool EnableLightBoxEffect
        {
            get { return (bool)this.GetValue(EnableLightBoxEffectProperty); }
            set { this.SetValue(EnableLightBoxEffectProperty, value); }
        }

        /// <summary>
        /// Recent Report List Dependency Property - List of RecentReports
        /// </summary>
        public static readonly DependencyProperty RecentReportListProperty =
            DependencyProperty.Register("RecentReportList", typeof(List<RecentReport>),
            typeof(MainWindow), new PropertyMetadata(null,
                ((obj, args) =>
                {
                    // Fires only when a different list reference is assigned; adding to or
                    // removing from the current list does not change the property, so the menu
                    // refreshes only after a new list is set.
                    MainWindow window = obj as MainWindow;
                    if (window != null)
                    {
                        window.RefreshRecentReportList();
                    }
                })));



        #endregion [Fields]

        #region [Methods]

        /// <summary>
        /// Checks the datasource present.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <returns>
        /// True if present else false
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool CheckDatasourcePresent(DataSource dataSource)
        {
            // Each failed test below returns false at once. check becomes true only after every
            // table and field of the saved source has matched the wizard's entry.
            var check = false;

            if (dataSource != null)
            {
                // The entry is looked up by key equal to the data source name. When no key
                // matches, FirstOrDefault gives the default pair, whose Value is null, and the
                // next test rejects it.
                var connectionProperties =
                DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.
                FirstOrDefault(i => i.Key.Equals(dataSource.Name)).Value;
                // The wizard entry must exist, and its engine's connection type must equal the
                // saved one, before any strings are compared.
                if (connectionProperties != null && dataSource.ConnectionProperties.ConnectionType.Equals(connectionProperties.DataEngine.ConnectionType))
                {
                    // An encrypted saved string is decrypted first, so the comparison below works
                    // on plain text on both sides.
                    var connectionString = dataSource.ConnectionProperties.IsEncrypted ? RelationalEngine.DecryptConnectionString(dataSource.ConnectionProperties.ConnectionString) :
                        dataSource.ConnectionProperties.ConnectionString;

                    // Removes the "FilePath =" marker so a file-based source compares on the path
                    // alone. The match is exact, spaces included: "FilePath=" with no space stays
                    // untouched.
                    if (connectionString.Contains("FilePath"))
                    {
                        connectionString = connectionString.Replace("FilePath =", "");
                    }

                    // The stripped string is written back into the wizard entry's engine, so the
                    // change persists in the shared dictionary for later callers, not just for
                    // this comparison.
                    if (connectionProperties.DataEngine.ConnectionString.Contains("FilePath"))
                    {
                        connectionProperties.DataEngine.ConnectionString = connectionProperties.DataEngine.ConnectionString.Replace("FilePath =", "");
                    }

                    // Each user filter on the saved source needs a filter with the same DataSource
                    // in this window's UserFilters. The test is skipped when either collection is
                    // null, or when the saved source has no filters.
                    if (dataSource.UserFilters != null && dataSource.UserFilters.Count > 0 && UserFilters != null)
                    {
                        foreach (var userList in dataSource.UserFilters)
                        {
                            if (!UserFilters.Any(i => i.DataSource == userList.DataSource))
                            {
                                return false;
                            }
                        }
                    }

                    // This is a containment test, not an equality test: the wizard string only has
                    // to include the saved one. For example, a saved "Server=a;Database=b" passes
                    // against "Server=a;Database=b;Timeout=30".
                    if (connectionProperties.DataEngine.ConnectionString.Contains(connectionString))
                    {
                        // The saved tree may not list more tables than the wizard knows; 3 saved
                        // tables against 2 schema details fail here. An empty saved tree passes,
                        // the loop below does nothing, and the method returns true.
                        if (dataSource.TreeViewSchemaInfo.Count <= connectionProperties.SchemaDetails.Count)
                        {
                            foreach (var table in dataSource.TreeViewSchemaInfo)
                            {
                                // Tables are paired by caption. A saved table with no caption
                                // match in the wizard's schema details makes the whole check false
                                // (the else branch below).
                                var dataSchemaInfo = connectionProperties.SchemaDetails.FirstOrDefault(j => j.Caption.Equals(table.Caption));

                                if (dataSchemaInfo != null)
                                {
                                    foreach (var schema in table.Fields)
                                    {
                                        // An ordinary field must match on both caption and
                                        // selection state, so a field selected in one place and
                                        // unselected in the other counts as missing.
                                        var schemaInfo = dataSchemaInfo.SchemaInfoCollection.FirstOrDefault(k => k.Caption.Equals(schema.Caption) && k.IsSelected == schema.IsSelected);
                                        // Expression fields are looked up by column name in the
                                        // wizard's "Expression Fields" group instead. When a match
                                        // is found, the data type test is skipped through
                                        // continue; when the group is absent, the check fails.
                                        if (schema.IsExpression)
                                        {
                                            var expressionFieldsInfo = connectionProperties.SchemaDetails.FirstOrDefault(i => i.Caption.Equals("Expression Fields"));
                                            if (expressionFieldsInfo != null)
                                            {
                                                schemaInfo = expressionFieldsInfo.SchemaInfoCollection.FirstOrDefault(k => k.ColumnName.Equals(schema.ColumnName) && k.IsSelected == schema.IsSelected);

                                                if (schemaInfo == null)
                                                {
                                                    return false;
                                                }

                                                continue;
                                            }

                                            return false;
                                        }
                                        // Both data types must be non-null and equal. A null on
                                        // either side is a mismatch, not a pass.
                                        if (schemaInfo == null || schema.DataType == null || schemaInfo.DataType == null || !schema.DataType.Equals(schemaInfo.DataType))
                                        {
                                            return false;
                                        }
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }

                        // Reached only after the connection string, table count, every table and
                        // every field have all matched.
                        check = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return check;
        }

        /// <summary>
        /// Checks the partially loaded.
        /// </summary>
        /// <param name="dashboardDesigner">The dashboard designer.</param>
        public void CheckPartiallyLoaded(DashboardDesigner dashboardDesigner)
        {
            // The previous temporary row count is saved before the temporary count takes the
            // canvas's current RowCount. This order keeps both the old and the new count for
            // RenderingWidgets.
            dashboardDesigner.prevCanvasRowCount = dashboardDesigner.TempCanvasRowCount;
            dashboardDesigner.TempCanvasRowCount = dashboardDesigner.DesignCanvas.RowCount;
            dashboardDesigner.RenderingWidgets(dashboardDesigner);
            this.isImportDashboardUsingOpen = false;
            this.isImportDashboard = false;
            dashboardDesigner.isPartiallyLoaded = false;
            // The designer tab is matched by its header text against SelectedDashboard. Only the
            // first such tab has its refresh flag cleared, and none is cleared when no header
            // matches or SelectedDashboard is null.
            var result = (DesignerTab.Items).Cast<DesignerTabItem>().FirstOrDefault(i => i.ContentType == DesignerTabItemType.DashboardDesigner && i.Header.ToString().Equals(this.SelectedDashboard));
            if (result != null)
            {
                result.isNeedRefresh = false;
            }
        }

        /// <summary>
        /// Sample Data Design container show click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RaistRoutedEvent</param>
        private void ShowContainerClick(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Sample Data Design container show click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RaistRoutedEvent</param>
        private void ReportsClick(object sender, ExecutedRoutedEventArgs e)
        {
            // Does nothing when no designer is present.
            if (this.DashboardDesigner != null)
            {
                this.DashboardDesigner.ShowReportsContainer();
            }
        }

        /// <summary>
        /// Delete Alert Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event Args</param>
        private void DeleteAlertClick(object sender, ExecutedRoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                // The header text doubles as the toggle's state. Only the localized "enable" text
                // switches alerts on; any other header, the "disable" text included, switches them
                // off and restores the "enable" text.
                if (menuItem.Header.ToString() == ResourceWrapper.DashboardDesignerHeaderMenuItemEnableDeleteAlert)
                {
                    this.ShowDeleteAlert = true;
                    menuItem.Header = ResourceWrapper.DashboardDesignerHeaderMenuItemDisableDeleteAlert;
                }
                else
                {
                    this.ShowDeleteAlert = false;
                    menuItem.Header = ResourceWrapper.DashboardDesignerHeaderMenuItemEnableDeleteAlert;
                }
            }

        }

        /// <summary>
        /// Clears the temporary directory.
        /// </summary>
        internal void ClearTempDirectory()
        {
            // EnvironmentFolder is joined by plain concatenation, so it must end with a path
            // separator for these folders to lie inside it. The Exists test avoids
            // DirectoryNotFoundException, and the recursive Delete removes all contents; an
            // IOException from a file in use is not caught here.
            string directoryPath = this.EnvironmentFolder + "CSVData\\";
            if (Directory.Exists(directoryPath))
            {
                Directory.Delete(directoryPath, true);
            }

            directoryPath = this.EnvironmentFolder + "TempDir\\";
            if (Directory.Exists(directoryPath))
            {
                Directory.Delete(directoryPath, true);
            }
        }

        /// <summary>
        /// Clears Syncfusion widgets temp directory.
        /// </summary>
        internal void ClearSyncfusionWidgetsTempDirectory()
        {
            // Same pattern as ClearTempDirectory, for the widgets folder named by
            // FileAndDirectoryConstants.
            string directoryPath = this.EnvironmentFolder + FileAndDirectoryConstants.SyncfusionWidgets;
            if (Directory.Exists(directoryPath))
            {
                Directory.Delete(directoryPath, true);
            }
        }

        /// <summary>
        /// Called when a window has been closed
        /// </summary>
        /// <param name="e">Event Argument</param>
        protected override void OnClosed(EventArgs e)
        {
            // Order of shutdown: detach the Loaded handler, clear the bindings of the two menu
            // items, delete the temporary folders, dispose, and only then close the base window
            // and end the application. Application.Current.Shutdown ends the whole application,
            // not just this window.
            this.Loaded -= this.DashboardDesigner_Loaded;

            BindingOperations.ClearAllBindings(this.SaveAllMenu);
            BindingOperations.ClearAllBindings(this.MasterMenu);
            this.ClearTempDirectory();
            this.ClearSyncfusionWidgetsTempDirectory();
            if (this.DashboardDesigner != null)
            {
                // Dispose runs only while a designer is set, and it clears that designer. If
                // DashboardDesigner is already null, _disposed stays false.
                this.Dispose();
            }

            base.OnClosed(e);
            Application.Current.Shutdown();
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when a property is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Call the event
        /// </summary>
        /// <param name="propertyName">property name</param>
        public void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region [IDisposable Implementation]
        /// <summary>
        /// Releases unmanaged and managed resources
        /// </summary>
        public void Dispose()
        {
            // Delegates to Dispose(true). Because of the _disposed guard, a second call returns
            // without doing anything.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose() calls Dispose(true)
        /// </summary>
        /// <param name="disposing">If disposing equals true, Dispose() has been called directly.</param>
        /// <remarks>This method is called by the public Dispose() method</remarks>
        private void Dispose(bool disposing)
        {
            // Makes repeated disposal a no-op.
            if (this._disposed)
            {
                return;
            }

            // The only managed state released is the DashboardDesigner reference; nothing else is
            // freed here.
            if (disposing)
            {
                // Free other state (managed objects).
                this.DashboardDesigner = null;
            }

            this._disposed = true;
        }
        #endregion

        /// <summary>
        /// The window has no markup (its layout is built in code), so no element or style is
        /// connected from XAML.
        /// </summary>
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
        }

        /// <summary>
        /// Handlers that markup would attach through styles are added in code instead, as with the
        /// Click EventSetter of ExpandToggleButtonStyle in InitializeComponent.
        /// </summary>
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
        }

        /// <summary>
        /// Builds the window layout.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            this.Chromelesswindow = this;
            // Closing asks the designer to save and removes the temporary files.
            var closingTrigger = new System.Windows.Interactivity.EventTrigger("Closing");
            closingTrigger.Actions.Add(new DashboardApplication.Actions.MainWindowClosingAction());
            System.Windows.Interactivity.Interaction.GetTriggers(this).Add(closingTrigger);

            Style expandToggleStyle = new Style(typeof(ToggleButton));
            expandToggleStyle.Setters.Add(new EventSetter(ButtonBase.ClickEvent, new RoutedEventHandler(this.Expand_Click)));
            this.Resources["ExpandToggleButtonStyle"] = expandToggleStyle;

            this.DesignerTab = new DesignerTab();
            this.LightBoxOverlayTop = new Border();

            // The main menu: each item raises one of the DashboardCommands that this window binds.
            this.SaveMenu = MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemSave, DashboardApplication.Commands.DashboardCommands.Save);
            this.RecentReportMenuItem = new MenuItem { Header = ResourceWrapper.DashboardDesignerHeaderMenuItemRecent };
            MenuItem closeTabMenuItem = MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemCloseTab, DashboardApplication.Commands.DashboardCommands.CloseTabCommand);
            closeTabMenuItem.Name = "CloseTabMenuItem";
            this.FileMenu = new MenuItem { Header = ResourceWrapper.DashboardDesignerHeaderMenuItemFile };
            this.FileMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemNew, DashboardApplication.Commands.DashboardCommands.New));
            this.FileMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemOpen, DashboardApplication.Commands.DashboardCommands.Open));
            this.FileMenu.Items.Add(this.SaveMenu);
            this.SaveAllMenu = MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemSaveAll, DashboardApplication.Commands.DashboardCommands.SaveAll);
            this.FileMenu.Items.Add(this.SaveAllMenu);
            this.FileMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemSaveAs, DashboardApplication.Commands.DashboardCommands.SaveAs));
            this.FileMenu.Items.Add(this.RecentReportMenuItem);
            this.FileMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemImportDashboard, DashboardApplication.Commands.DashboardCommands.ImportDashboard));
            this.FileMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemImportDataSource, DashboardApplication.Commands.DashboardCommands.ImportDataSource));
            this.FileMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemPublish, DashboardApplication.Commands.DashboardCommands.PublishDashboard));
            this.FileMenu.Items.Add(closeTabMenuItem);
            this.LogOnMenu = MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemLogOn, DashboardApplication.Commands.DashboardCommands.LogOnCommand);
            this.FileMenu.Items.Add(this.LogOnMenu);
            this.FileMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemQuit, DashboardApplication.Commands.DashboardCommands.Quit));
            MenuItem editMenu = new MenuItem { Header = ResourceWrapper.DashboardDesignerHeaderMenuItemEdit };
            this.UndoMenu = MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemUndo, DashboardApplication.Commands.DashboardCommands.Undo);
            this.RedoMenu = MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemRedo, DashboardApplication.Commands.DashboardCommands.Redo);
            editMenu.Items.Add(this.UndoMenu);
            editMenu.Items.Add(this.RedoMenu);
            this.CopyMenu = MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemCopy, DashboardApplication.Commands.DashboardCommands.Copy);
            this.PasteMenu = MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemPaste, DashboardApplication.Commands.DashboardCommands.Paste);
            this.DeleteMenu = MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemDelete, DashboardApplication.Commands.DashboardCommands.Delete);
            editMenu.Items.Add(this.CopyMenu);
            editMenu.Items.Add(this.PasteMenu);
            editMenu.Items.Add(this.DeleteMenu);
            this.WidgetMenu = new MenuItem { Header = ResourceWrapper.DashboardDesignerHeaderMenuItemWidget };
            this.WidgetMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemAddDataSource, DashboardApplication.Commands.DashboardCommands.CreateNewDataSource));
            this.WidgetMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemImportCustomWidget, DashboardApplication.Commands.DashboardCommands.ManageCustomWidget));
            this.WidgetMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemDynamicParameter, DashboardApplication.Commands.DashboardCommands.DynamicParameter));
            this.WidgetMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemFilterAction, DashboardApplication.Commands.DashboardCommands.FilterAction));
            this.MasterMenu = MenuItemFor(ResourceWrapper.ToolBarHeaderTextMasterFilter, DashboardApplication.Commands.DashboardCommands.EnableMasterFilter);
            this.GlobalFilterMenuItem = MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemGlobalFilter, DashboardApplication.Commands.DashboardCommands.ConfiguredGlobalFilter);
            this.ExportDataSourceMenu = MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemExportDataSource, DashboardApplication.Commands.DashboardCommands.ExportDataSource);
            // Headed by their commands' text.
            this.CreateBinMenuItem = new MenuItem { Command = DashboardApplication.Commands.DashboardCommands.CreateBin };
            this.PublishWidgetMenu = new MenuItem { Command = DashboardApplication.Commands.DashboardCommands.PublishWidget };
            this.WidgetMenu.Items.Add(this.MasterMenu);
            this.WidgetMenu.Items.Add(this.GlobalFilterMenuItem);
            this.WidgetMenu.Items.Add(this.ExportDataSourceMenu);
            this.WidgetMenu.Items.Add(this.CreateBinMenuItem);
            this.WidgetMenu.Items.Add(this.PublishWidgetMenu);
            this.WidgetMenu.Items.Add(MenuItemFor(ResourceWrapper.UserFilterWindowTextTitle, DashboardApplication.Commands.DashboardCommands.UserFilterCommand));
            this.SettingsMenu = new MenuItem { Header = ResourceWrapper.DashboardDesignerHeaderMenuItemSettings };
            this.SettingsMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemDashboardSettings, DashboardApplication.Commands.DashboardCommands.DashboardSettingsCommand));
            this.SettingsMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemPreviewSettings, DashboardApplication.Commands.DashboardCommands.PreviewSetings));
            this.RefreshSettingMenuItem = MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemRefreshSetting, DashboardApplication.Commands.DashboardCommands.RefreshSetting);
            this.SettingsMenu.Items.Add(this.RefreshSettingMenuItem);
            this.SettingsMenu.Items.Add(MenuItemFor(ResourceWrapper.PreferencesMenu, DashboardApplication.Commands.DashboardCommands.PreferencesCommand));
            this.SettingsMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemOnlineHelp, DashboardApplication.Commands.DashboardCommands.ViewOnlineHelp));
            Menu mainMenu = new Menu();
            mainMenu.Items.Add(this.FileMenu);
            mainMenu.Items.Add(editMenu);
            mainMenu.Items.Add(this.WidgetMenu);
            mainMenu.Items.Add(MenuItemFor(ResourceWrapper.DashboardDesignerHeaderMenuItemPreviewWindow, DashboardApplication.Commands.DashboardCommands.PreviewWindow));
            mainMenu.Items.Add(this.SettingsMenu);
            this.TitleTextBlock = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center };

            // The title bar: the menu on the left, the log-on icon on the right (added once the
            // window has its user view model), the title between them.
            this.MenuPanel = new StackPanel { Orientation = Orientation.Horizontal };
            this.MenuPanel.Children.Add(mainMenu);
            this.RestorePanel = new StackPanel { Orientation = Orientation.Horizontal };
            this.Loaded += (sender, e) => this.RestorePanel.Children.Add(this.LogOnIcon);
            DockPanel titleBar = new DockPanel();
            DockPanel.SetDock(this.MenuPanel, Dock.Left);
            DockPanel.SetDock(this.RestorePanel, Dock.Right);
            titleBar.Children.Add(this.MenuPanel);
            titleBar.Children.Add(this.RestorePanel);
            titleBar.Children.Add(this.TitleTextBlock);

            DockPanel mainPanel = new DockPanel();
            DockPanel.SetDock(titleBar, Dock.Top);
            mainPanel.Children.Add(titleBar);
            mainPanel.Children.Add(this.DesignerTab);

            Grid layoutRoot = new Grid();
            layoutRoot.Children.Add(mainPanel);
            layoutRoot.Children.Add(this.LightBoxOverlayTop);
            this.Content = layoutRoot;
        }

        /// <summary>
        /// A menu item that raises command.
        /// </summary>
        private static MenuItem MenuItemFor(string header, System.Windows.Input.ICommand command)
        {
            // Because Header is set explicitly, the item shows the localized text given here
            // rather than any text the command carries. CreateBinMenuItem and PublishWidgetMenu
            // skip this helper so that they take their command's text.
            return new MenuItem { Header = header, Command = command };
        }

        /// <summary>
        /// The main menu's File, Widget and Settings menus, its Save and Recent items, and the title.
        /// </summary>
        internal MenuItem FileMenu;

        /// <summary>
        /// Like the other menu fields, this is assigned only in InitializeComponent and stays null
        /// until that method runs. It is also a child of FileMenu, so the field is a direct handle
        /// into the menu tree.
        /// </summary>
        internal MenuItem SaveMenu;

        internal MenuItem UndoMenu;

        internal MenuItem RedoMenu;

        /// <summary>
        /// Built without a command, so it only opens a submenu and does not raise anything when
        /// clicked.
        /// </summary>
        internal MenuItem RecentReportMenuItem;

        internal MenuItem WidgetMenu;

        internal MenuItem SettingsMenu;

        /// <summary>
        /// The menu items whose state the designer sets as the selection changes.
        /// </summary>
        internal MenuItem SaveAllMenu;

        internal MenuItem CopyMenu;

        internal MenuItem PasteMenu;

        internal MenuItem DeleteMenu;

        /// <summary>
        /// Its bindings, and those of SaveAllMenu, are cleared in OnClosed before the window goes
        /// away.
        /// </summary>
        internal MenuItem MasterMenu;

        internal MenuItem GlobalFilterMenuItem;

        internal MenuItem ExportDataSourceMenu;

        internal MenuItem CreateBinMenuItem;

        internal MenuItem PublishWidgetMenu;

        internal MenuItem RefreshSettingMenuItem;

        internal TextBlock TitleTextBlock;

        /// <summary>
        /// The title bar's menu and right-hand panels, and the title's measured width, which decide
        /// whether the title fits.
        /// </summary>
        internal StackPanel MenuPanel;

        internal StackPanel RestorePanel;

        internal double TitleBlockActualWidth;

        /// <summary>
        /// The log-on icon of the title bar and the log-off menu, whose account lists follow a log-on.
        /// Built on first use, once the window has its user view model.
        /// </summary>
        internal ChildWindows.Views.LogOnIcon LogOnIcon
        {
            // The first get creates the icon and every later get returns that same instance. The
            // Loaded handler in InitializeComponent places this shared instance into RestorePanel.
            get { return this.logOnIcon ?? (this.logOnIcon = new ChildWindows.Views.LogOnIcon()); }
        }

        internal ChildWindows.Views.LogOff LogOff
        {
            // Created lazily on first access in the same way and reused after that.
            get { return this.logOff ?? (this.logOff = new ChildWindows.Views.LogOff()); }
        }

        /// <summary>The user signed in before the last account switch.</summary>
        internal Syncfusion.DashboardDesigner.Security.Model.UserInformation CurrentUserDetails { get; set; }

        /// <summary>
        /// Stays null until LogOnIcon is first read.
        /// </summary>
        private ChildWindows.Views.LogOnIcon logOnIcon;

        /// <summary>
        /// Stays null until LogOff is first read.
        /// </summary>
        private ChildWindows.Views.LogOff logOff;

        /// <summary>
        /// The window itself, the overlay that dims it behind modal windows, and whether the layout
        /// was built and the window disposed.
        /// </summary>
        internal MainWindow Chromelesswindow;

        /// <summary>
        /// Added to the root grid after the main panel, so it draws above the menu and designer tab
        /// when shown.
        /// </summary>
        internal Border LightBoxOverlayTop;

        /// <summary>
        /// Set at the start of InitializeComponent, so any later call returns before building the
        /// layout a second time.
        /// </summary>
        private bool _contentLoaded;

        /// <summary>
        /// Set once Dispose(bool) has run; it makes later Dispose calls return at once.
        /// </summary>
        private bool _disposed;
    }
}
