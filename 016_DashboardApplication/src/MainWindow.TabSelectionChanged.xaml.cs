/*
 * Handles MainWindow menu commands that export, import or delete data sources and dashboards,
 * reorders dashboard names in the designer tab's dashboard container, and reconfigures the
 * designer whenever the top-level DesignerTab changes its selected tab. All four move handlers go
 * through one rearranging method, which copies the name list, moves the selected name and writes a
 * new list back. The selection handler first discards bubbled events and records the old and new
 * tabs. It then refreshes shared designer state and menu items, and branches on the selected tab's
 * content type: data source, dashboard designer, control or filter. Diagnostic parameters go into
 * the shared EventLogger.ParameterDictionary before LogEvent is called, and only when debug
 * logging is on. Data source names are the keys of both DataSourceWizardViewModel.RdbDictionary
 * and UpdateExpressionChanges, which these handlers read and update.
 */
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.DashboardControls;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignLayout;
using DashboardApplication.Model;
using DashboardCommandManager = DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views;

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ChromelessWindow, IDisposable, IComponentConnector
    {
        /// <summary>
        /// This event is fired when the export data source menu is clicked.
        /// </summary>
        /// <param name="sender">object containing event data</param>
        /// <param name="e">an instance containing the event data</param>
        internal void ExportDataSource(object sender, RoutedEventArgs e)
        {
            // Convert.ToString on a null selection returns an empty string, so no selection yields
            // "" here rather than null.
            var selected = Convert.ToString(DesignerTab.DataSourceContainer.AddedDataSourceList.SelectedItem, CultureInfo.InvariantCulture);
            // Only debug logging depends on this check; the export call after the block runs
            // whether or not logging is enabled.
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                // With nothing selected there is no name to look up, so the RdbDictionary lookup
                // and both parameters are skipped and only the event itself is logged.
                if (!string.IsNullOrEmpty(selected))
                {
                    // The name and its engine's connection type are put into the shared parameter
                    // dictionary before LogEvent is called, so they accompany this event.
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("Data source name", selected);
                    // Reads the connection type from the data engine stored in RdbDictionary under
                    // the selected data source name.
                    DesignerLogManager.EventLogger.ParameterDictionary.Add(
                        "Connection Type", DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[selected].DataEngine.ConnectionType.ToString());
                }

                DesignerLogManager.EventLogger.LogEvent("Export Dats source option is clicked", DesignerLogManager.EventLogger.Module.MainWindow);
            }
            // The actual export is delegated to the current dashboard designer.
            this.DashboardDesigner.ExportDataSource();
        }

        /// <summary>
        /// This event is fired when the export dashboard menu is clicked.
        /// </summary>
        /// <param name="sender">object containing event data</param>
        /// <param name="e">an instance containing the event data</param>
        internal void ExportDashboard(object sender, RoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("Export Dashboard option is clicked", DesignerLogManager.EventLogger.Module.MainWindow);
            // The event is logged unconditionally here, unlike the data source export, which logs
            // only in debug mode.
            this.DashboardDesigner.ExportDashboard(false, null);
        }

        /// <summary>
        /// This event is fired when the move up menu is clicked.
        /// </summary>
        /// <param name="sender">object containing event data</param>
        /// <param name="e">an instance containing the event data</param>
        internal void MoveUp(object sender, RoutedEventArgs e)
        {
            // Moves the selected dashboard one position toward the start of the container's list.
            this.RearrangeDashboardContainerItem(DashboardContainerItemMoveOperations.MoveUp);
        }

        /// <summary>
        /// This event is fired when the move down menu is clicked.
        /// </summary>
        /// <param name="sender">object containing event data</param>
        /// <param name="e">an instance containing the event data</param>
        internal void MoveDown(object sender, RoutedEventArgs e)
        {
            // Moves the selected dashboard one position toward the end of the container's list.
            this.RearrangeDashboardContainerItem(DashboardContainerItemMoveOperations.MoveDown);
        }

        /// <summary>
        /// This event is fired when the move to beginning menu is clicked.
        /// </summary>
        /// <param name="sender">object containing event data</param>
        /// <param name="e">an instance containing the event data</param>
        internal void MovetoBeginning(object sender, RoutedEventArgs e)
        {
            // Moves the selected dashboard to the first position.
            this.RearrangeDashboardContainerItem(DashboardContainerItemMoveOperations.MovetoBeginning);
        }

        /// <summary>
        /// This event is fired when the move to end menu is clicked.
        /// </summary>
        /// <param name="sender">object containing event data</param>
        /// <param name="e">an instance containing the event data</param>
        internal void MovetoEnd(object sender, RoutedEventArgs e)
        {
            // Moves the selected dashboard to the last position.
            this.RearrangeDashboardContainerItem(DashboardContainerItemMoveOperations.MovetoEnd);
        }

        /// <summary>
        /// Rearranges the dashboards based on the console mode.
        /// </summary>
        /// <param name="moveoption">the move option selected.</param>
        private void RearrangeDashboardContainerItem(DashboardContainerItemMoveOperations moveoption)
        {
            // The collection holds dashboard names as strings; they are copied into a string
            // collection further down.
            var dashboardcollection = this.DesignerTab.DashboardContainer.DashboardCollection;
            // Nothing is moved unless the selected dashboard's name is present in the collection,
            // which also means the collection is not empty.
            if (dashboardcollection.Contains(this.DesignerTab.DashboardContainer.SelectedDashboard) && dashboardcollection.Count > 0)
            {
                // The selected name's position decides which moves are possible at the list
                // boundaries.
                var currentindex = this.DesignerTab.DashboardContainer.DashboardCollection.IndexOf(this.DesignerTab.DashboardContainer.SelectedDashboard);
                if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                {
                    // Clearing first keeps parameters left by earlier events out of this log
                    // entry.
                    DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("Move option", Convert.ToString(moveoption));
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("Dashboard name", this.DesignerTab.DashboardContainer.SelectedDashboard);
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("Current position", Convert.ToString(currentindex));
                    DesignerLogManager.EventLogger.LogEvent("Dashboard is rearranged in the Dashboard container using the context menu option", DesignerLogManager.EventLogger.Module.MainWindow);
                }

                // A working copy is built as an ObservableCollection because it provides
                // Move(oldIndex, newIndex) for shifting one entry.
                var stringCollection = new System.Collections.ObjectModel.ObservableCollection<string>();
                foreach (var dashboard in dashboardcollection)
                {
                    stringCollection.Add(dashboard);
                }

                // Worked example with names [A, B, C, D] and C selected at index 2: MoveUp gives
                // [A, C, B, D], MoveDown and MovetoEnd both give [A, B, D, C], and MovetoBeginning
                // gives [C, A, B, D]. Each guard turns a move off the start or end into a no-op,
                // so Move is never given an index outside the list.
                switch (moveoption)
                {
                    case DashboardContainerItemMoveOperations.MoveUp:
                        if (currentindex != 0)
                        {
                            stringCollection.Move(currentindex, (currentindex - 1));
                        }

                        break;
                    case DashboardContainerItemMoveOperations.MoveDown:
                        if (currentindex != (dashboardcollection.Count - 1))
                        {
                            stringCollection.Move(currentindex, (currentindex + 1));
                        }

                        break;
                    case DashboardContainerItemMoveOperations.MovetoBeginning:
                        if (currentindex != 0)
                        {
                            stringCollection.Move(currentindex, 0);
                        }

                        break;
                    case DashboardContainerItemMoveOperations.MovetoEnd:
                        if (currentindex != (dashboardcollection.Count - 1))
                        {
                            stringCollection.Move(currentindex, (dashboardcollection.Count - 1));
                        }

                        break;
                }

                // The reordered names are copied back into a plain List<string>, the type the
                // container property is given.
                var dashboardsList = new List<string>();
                foreach (var dashboard in stringCollection)
                {
                    dashboardsList.Add(dashboard);
                }

                dashboardcollection = dashboardsList;
                // A new list is assigned instead of reordering the existing one, so the container
                // receives the order through its DashboardCollection setter.
                this.DesignerTab.DashboardContainer.DashboardCollection = dashboardcollection;
            }
        }

        /// <summary>
        /// This event is fired when the import dashboard menu is clicked.
        /// </summary>
        /// <param name="sender">object containing event data</param>
        /// <param name="e">an instance containing the event data</param>
        internal void ImportDashboard(object sender, RoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("Import Dashboard option is clicked", DesignerLogManager.EventLogger.Module.MainWindow);
            // ShowDialog is modal: the handler waits here until the import window is closed.
            var importDashboard = new DashboardApplication.ChildWindows.Views.ImportDashboard();
            importDashboard.ShowDialog();
        }

        /// <summary>
        /// This event is fired when the delete data source menu is clicked.
        /// </summary>
        /// <param name="sender">object containing event data</param>
        /// <param name="e">an instance containing the event data</param>
        internal void DeleteDataSource(object sender, RoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("Delete data source is clicked", DesignerLogManager.EventLogger.Module.MainWindow);
            // Deletion is delegated to the current dashboard designer after the event is logged.
            this.DashboardDesigner.DeleteDataSource();
        }

        /// <summary>
        /// This event is fired when DesignerTab's selection is changed.
        /// </summary>
        /// <param name="sender">object containing event data</param>
        /// <param name="e">an instance containing the event data</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal void DesignerTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The previously selected and newly selected tabs are taken from the event arguments
            // further down; either may stay null.
            DesignerTabItem oldMainTab = null;
            DesignerTabItem newMainTab = null;
            var selectedtab = this.DesignerTab.SelectedItem as DesignerTabItem;
            // SelectionChanged is a bubbling routed event, so selectors inside the tabs' content
            // raise it here too; only changes that originate from the DesignerTab itself, with a
            // DesignerTabItem selected, are processed.
            if (!(e.OriginalSource is DashboardApplication.CustomControls.DesignerTab) || selectedtab == null)
            {
                return;
            }

            // Marking the event handled stops it from bubbling further up the element tree.
            e.Handled = true;

            // These four flags decide which branch below configures the designer for the new tab.
            bool dashboardDesignerTabSelected = selectedtab.ContentType == DesignerTabItemType.DashboardDesigner;
            bool dataSourceTabSelected = selectedtab.ContentType == DesignerTabItemType.DataSource;
            bool controlTabSelected = selectedtab.ContentType == DesignerTabItemType.Control;
            bool filterTabTabSelected = selectedtab.ContentType == DesignerTabItemType.Filter;
            // Selecting any non-filter tab enables the global filter menu item; selecting a filter
            // tab leaves its current state unchanged.
            this.GlobalFilterMenuItem.IsEnabled = !filterTabTabSelected || this.GlobalFilterMenuItem.IsEnabled;
            // Only the first removed and first added items are considered, and only when they are
            // DesignerTabItem instances.
            if (e.RemovedItems != null && e.RemovedItems.Count > 0 && e.RemovedItems[0] is DesignerTabItem)
            {
                oldMainTab = e.RemovedItems[0] as DesignerTabItem;
            }

            if (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is DesignerTabItem)
            {
                newMainTab = e.AddedItems[0] as DesignerTabItem;
            }

            // When the tab being left is a control tab, its data control is checked for deferred
            // updates.
            if (e.RemovedItems.Count > 0 && e.RemovedItems[0] != null && e.RemovedItems[0] is DesignerTabItem && (e.RemovedItems[0] as DesignerTabItem).ContentType == DesignerTabItemType.Control)
            {
                DashboardDataControl dataControl = ((e.RemovedItems[0] as DesignerTabItem).Content as ControlDesigner).Control as DashboardDataControl;
                // With deferred updating on, leaving the control tab notifies the designer with
                // DeferToInstant for that control's engine and report.
                if (this.EnableDeferUpdate && dataControl != null && dataControl.CurrentDashboardReport != null)
                {
                    this.DashboardDesigner.NotifyActiveColumnChanged(dataControl.DataEngine, dataControl.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.DeferToInstant);
                }
            }

            // Tab names and types are added to the shared parameter dictionary before the single
            // selection event is logged.
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                if (oldMainTab != null)
                {
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("RemovedTabName", oldMainTab.Header.ToString());
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("RemovedTabType", oldMainTab.ContentType.ToString());
                }

                if (newMainTab != null)
                {
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("SelectedTabName", newMainTab.Header.ToString());
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("SelectedTabType", newMainTab.ContentType.ToString());
                }

                DesignerLogManager.EventLogger.LogEvent("Tab selection has been changed", DesignerLogManager.EventLogger.Module.Application);
            }

            // Keyboard focus returns to the tab control whenever either the old or the new tab is
            // known.
            if (oldMainTab != null || newMainTab != null)
            {
                Keyboard.Focus(this.DesignerTab);
            }

            // For a dashboard designer tab, its header text is the dashboard name used to load the
            // report.
            if (this.dashboardReports != null && dashboardDesignerTabSelected)
            {
                var selectedDashboardName = selectedtab.Header.ToString();
                LoadActiveTabReport(selectedtab, selectedDashboardName);
            }

            // The current designer is resolved before its report is inspected. Close-tab is
            // enabled when that report is dirty or has added controls, or when any data source
            // exists in RdbDictionary; the conditional applies to the whole OR expression.
            this.SetCurrentDashboardDesigner();
            this.EnableCloseTabMenuItem((this.DashboardDesigner != null && (this.DashboardDesigner.CurrentDashboardReport.IsDirty ||
                                                            this.DashboardDesigner.CurrentDashboardReport.AddedControls.Count > 0)) ||
                                                            DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Count > 0 ? true : false);

            // The browser focus flag is set on the new tab and cleared on the old one, then the
            // loading indicator is shown; later steps hide it again.
            this.SetChromiumWebBrowserFocus(newMainTab, true);
            this.SetChromiumWebBrowserFocus(oldMainTab, false);
            this.SetTabLoadingIndicatorVisibility(true);

            // Pending expression changes are applied by reloading the designer's data controls
            // once.
            if (this.DashboardDesigner != null && this.DashboardDesigner.IsExpressionUpdated)
            {
                this.DashboardDesigner.ReloadDataControls();
                // Resetting the flag after the reload keeps the next tab change from reloading the
                // same changes again.
                if (this.DashboardDesigner.IsExpressionUpdated)
                {
                    this.DashboardDesigner.IsExpressionUpdated = false;
                }
            }

            // Every remaining step needs a designer; without one only the final indicator and menu
            // resets run.
            if (this.DashboardDesigner != null)
            {
                // Leaving a data source tab clears the pending expression flag for the selected
                // data source, but only if that name has an entry.
                if (oldMainTab != null && oldMainTab.ContentType == DesignerTabItemType.DataSource && UpdateExpressionChanges.Count > 0 && UpdateExpressionChanges.Keys.Contains(this.ViewModel.SelectedDataSource))
                {
                    UpdateExpressionChanges[this.ViewModel.SelectedDataSource] = false;
                }

                // Once a designer exists the close-tab item is enabled here, which replaces the
                // result computed above; the dashboard branch disables it again later.
                this.EnableCloseTabMenuItem(true);
                if (dashboardDesignerTabSelected)
                {
                    // A dashboard tab starts a command transaction named by its content type,
                    // while other tabs use the tab's Name, so each control or filter tab gets its
                    // own transaction name.
                    DashboardCommandManager.DashboardCommandManagerInformation.StartTransaction((DesignerTab.SelectedItem as DesignerTabItem).ContentType.ToString());
                }
                else
                {
                    DashboardCommandManager.DashboardCommandManagerInformation.StartTransaction((DesignerTab.SelectedItem as DesignerTabItem).Name);
                }

                // The designer's relational data source is updated before any tab-specific work.
                this.DashboardDesigner.UpdateRelationalDatasource();
                // On a data source tab paste, copy and delete are disabled, and the container list
                // in the widget property pane is resynced to the designer's selected container.
                if (dataSourceTabSelected)
                {
                    this.PasteMenu.IsEnabled = false;
                    this.CopyMenu.IsEnabled = false;
                    this.DeleteMenu.IsEnabled = false;
                    if (this.DashboardDesigner.SelectedContainer != null)
                    {
                        // The list entry whose Name matches the selected container is chosen;
                        // FirstOrDefault leaves the selection null when there is no match.
                        this.DashboardDesigner.WidgetContainerProperty.ControlsHolderListbox.SelectedItem = this.DashboardDesigner.WidgetContainerProperty.ControlsHolderListbox.Items.Cast<ContainerItem>().FirstOrDefault(i => i.Name == this.DashboardDesigner.SelectedContainer.Name);
                        this.DashboardDesigner.WidgetContainerProperty.SelectedContainer = this.DashboardDesigner.WidgetContainerProperty.ControlsHolderListbox.SelectedItem as ContainerItem;
                    }
                }

                // Widgets are refreshed for data source changes before the data source branch
                // returns below.
                this.RefreshWidgetsBasedOnDataSourceChanges(e, oldMainTab, newMainTab);
                if (dataSourceTabSelected)
                {
                    // The data source branch binds the tab's DataDesignView to the designer and
                    // returns without running the canvas steps further down.
                    this.DashboardDesigner.DataDesignView = selectedtab.Content as DataDesignView;
                    var dataSourceContainer = this.DesignerTab.ControlsContainer.DataSourceContainer;
                    // With a data source selected in the view model, the container selection
                    // follows the view's data source name and the view gets the engine's initial
                    // filter list from RdbDictionary.
                    if (dataSourceContainer != null && !string.IsNullOrEmpty(this.ViewModel.SelectedDataSource))
                    {
                        dataSourceContainer.SelectedDataSource = this.DashboardDesigner.DataDesignView.ViewModel.DataSourceName;
                        this.DashboardDesigner.DataDesignView.ViewModel.InitialFilterList = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[this.ViewModel.SelectedDataSource].DataEngine.InitialFilterList;
                    }

                    // The indicator is hidden here because the early return below skips the final
                    // hide.
                    this.SetTabLoadingIndicatorVisibility(false);
                    // Outside query mode, a create-table query is generated for the OleDB,
                    // Parquet, CSV, RESTWS and JSON connection types only.
                    if (!this.DashboardDesigner.DataDesignView.ViewModel.IsQueryMode)
                    {
                        if ((this.DashboardDesigner.DataDesignView.ViewModel.ConnectionType == ConnectionProviderType.OleDB) ||
                            (this.DashboardDesigner.DataDesignView.ViewModel.ConnectionType == ConnectionProviderType.Parquet) ||
                            (this.DashboardDesigner.DataDesignView.ViewModel.ConnectionType == ConnectionProviderType.CSV) ||
                            (this.DashboardDesigner.DataDesignView.ViewModel.ConnectionType == ConnectionProviderType.RESTWS) ||
                            (this.DashboardDesigner.DataDesignView.ViewModel.ConnectionType == ConnectionProviderType.JSON))
                        {
                            this.DashboardDesigner.DataDesignView.ViewModel.GenerateCreateTableQuery();
                        }
                    }

                    // A pending expression change for the selected data source refreshes the grid
                    // data and clears the flag; for REST connections the flag stays set.
                    if (UpdateExpressionChanges.Count > 0 && UpdateExpressionChanges.Keys.Contains(this.ViewModel.SelectedDataSource) && this.UpdateExpressionChanges[this.ViewModel.SelectedDataSource])
                    {
                        if (this.DashboardDesigner.DataDesignView.ViewModel.ConnectionType != ConnectionProviderType.REST)
                        {
                            this.DashboardDesigner.DataDesignView.ViewModel.UpdateDataGridData();
                            this.UpdateExpressionChanges[this.ViewModel.SelectedDataSource] = false;
                        }
                    }

                    // The paste menu was already disabled above, so returning here does not skip
                    // that reset.
                    return;
                }

                // The canvas and panel steps below use the design panel, so the handler stops when
                // there is none.
                if (this.DashboardDesigner.DesignPanel == null)
                {
                    return;
                }

                // The designer starts out marked as not in control designer; the control and
                // filter branches set it back to true.
                this.DashboardDesigner.IsInControlDesigner = false;
                if (this.DashboardDesigner.DesignCanvas != null && this.DashboardDesigner.DesignCanvas.TotalSelectedControl.Count > 0)
                {
                    // The designer's selected widget and container are captured before the canvas
                    // selection is cleared, so they can be restored afterwards.
                    var selectedWidget = this.DashboardDesigner.SelectedControl;
                    var selectedContainer = this.DashboardDesigner.SelectedContainer;
                    // Removing adorners and emptying TotalSelectedControl clears the visible
                    // multi-selection on the canvas.
                    this.DashboardDesigner.DesignCanvas.RemoveAdorner();
                    this.DashboardDesigner.DesignCanvas.TotalSelectedControl.Clear();
                    this.DashboardDesigner.DesignPanel.SelectedControl = null;
                    // The cleared canvas reports no selection; the designer keeps the widget that
                    // the control tab shows and the dashboard tab selects again below.
                    this.DashboardDesigner.SelectedControl = selectedWidget;
                    this.DashboardDesigner.SelectedContainer = selectedContainer;
                }

                // The dashboard tab disables close-tab, sets undo and redo from the command
                // manager's history, and enables paste only when a copied control (CloneControl)
                // exists.
                if (dashboardDesignerTabSelected)
                {
                    this.EnableCloseTabMenuItem(false);
                    this.UndoMenu.IsEnabled = DashboardCommandManager.DashboardCommandManagerInformation.HasUndoOperation();
                    this.RedoMenu.IsEnabled = DashboardCommandManager.DashboardCommandManagerInformation.HasRedoOperation();
                    this.PasteMenu.IsEnabled = this.DashboardDesigner.CloneControl != null;
                    // IsControlSelected follows the canvas selection, and the dashboard tab allows
                    // data assignment again.
                    this.IsControlSelected = this.DashboardDesigner.DesignCanvas.SelectedControl != null;
                    this.DashboardDesigner.EnableAssignData = true;
                    // The canvas gets logical focus in the main window only when nothing there is
                    // focused yet, so an existing focus is not taken away.
                    if (FocusManager.GetFocusedElement(System.Windows.Application.Current.MainWindow as MainWindow) == null)
                    {
                        FocusManager.SetFocusedElement(System.Windows.Application.Current.MainWindow as MainWindow, (IInputElement)this.DashboardDesigner.DesignCanvas);
                    }
                }
                else if (controlTabSelected)
                {
                    // While a control tab is shown, the selected container shows its title grid
                    // and clear-filter button and hides both icons.
                    if (this.DashboardDesigner.SelectedContainer != null)
                    {
                        this.DashboardDesigner.SelectedContainer.IsIconVisible = Visibility.Collapsed;
                        this.DashboardDesigner.SelectedContainer.IsTitleGridVisible = Visibility.Visible;
                        this.DashboardDesigner.SelectedContainer.IsTitleIconVisible = Visibility.Collapsed;
                        this.DashboardDesigner.SelectedContainer.IsClearFilterVisible = Visibility.Visible;
                    }

                    ControlDesigner controlDesigner = selectedtab.Content as DashboardApplication.Views.ControlDesigner;
                    // A control designer without a data source item preselects the control
                    // engine's data source name, or the first list entry when the control has no
                    // engine.
                    if (controlDesigner.DataSourceItem == null && controlDesigner.Control is IDashboardDataItem)
                    {
                        if ((controlDesigner.Control as IDashboardDataItem).DataEngine != null)
                        {
                            controlDesigner.DataSourceList.SelectedItem = (controlDesigner.Control as IDashboardDataItem).DataEngine.DataSourceName.ToString();
                        }
                        else
                        {
                            controlDesigner.DataSourceList.SelectedIndex = 0;
                        }
                    }

                    this.DashboardDesigner.IsInControlDesigner = true;
                    // The canvas selection is looked up in WidgetCollection by the tab's Name,
                    // which serves as the widget key.
                    this.DashboardDesigner.DesignCanvas.SelectedControl = this.DashboardDesigner.CurrentDashboardReport.WidgetCollection[selectedtab.Name];
                }
                else if (filterTabTabSelected)
                {
                    // A filter tab is also treated as control designer mode and starts a
                    // transaction with no name.
                    this.DashboardDesigner.IsInControlDesigner = true;
                    DashboardCommandManager.DashboardCommandManagerInformation.StartTransaction();
                    FrameworkElement filterControl = (selectedtab.Content as ControlDesigner).Control;
                    this.DashboardDesigner.SelectedControl = filterControl;
                    DashboardFilterArea currentFilterArea = filterControl as DashboardFilterArea;
                    // The filter area is refreshed only when the report's filter layout has no
                    // filter items and the area belongs to the current dashboard report.
                    if (this.DashboardDesigner.CurrentDashboardReport.FilterLayout != null && this.DashboardDesigner.CurrentDashboardReport.FilterLayout.FilterItems.Count == 0 && currentFilterArea.CurrentDashboardReport != null && currentFilterArea.CurrentDashboardReport.Equals(this.DashboardDesigner.CurrentDashboardReport))
                    {
                        currentFilterArea.Refresh();
                    }

                    // TabbedControls keys are matched against DesignerTab item names; only open
                    // filter tabs are processed.
                    foreach (var filterControlTabItem in this.DashboardDesigner.TabbedControls)
                    {
                        var filterTabControl = DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.Name == filterControlTabItem.Key);
                        if (filterTabControl != null && filterTabControl.ContentType == DesignerTabItemType.Filter)
                        {
                            var filterDesigner = filterTabControl.Content as ControlDesigner;
                            if (filterDesigner.RelationalSchemaDesigner != null && filterDesigner.RelationalSchemaDesigner.ColumnAxisBox != null)
                            {
                                // Every open filter tab has its column axis list refreshed, not
                                // only the selected one.
                                filterDesigner.RelationalSchemaDesigner.ColumnAxisBox.ListBoxAxisElements.Items.Refresh();
                            }

                            // The data source rebinding below is done only for the filter designer
                            // whose control is the selected control.
                            if (filterDesigner.Control.Name == this.DashboardDesigner.SelectedControl.Name)
                            {
                                if (filterDesigner.DataEngine != null)
                                {
                                    // Rebinding happens only when the filter engine's data source
                                    // name still exists as a key in RdbDictionary.
                                    if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Keys.Any(x => x == Convert.ToString(filterDesigner.DataEngine.DataSourceName, CultureInfo.InvariantCulture)))
                                    {
                                        // Clearing first makes the next assignment a change of
                                        // value even when the same schema object is assigned
                                        // again.
                                        filterDesigner.DatasetDesigner.RelationalDataSource = null;
                                        var dataSourceContainer = this.DesignerTab.ControlsContainer.DataSourceContainer;
                                        filterDesigner.DatasetDesigner.RelationalDataSource = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[Convert.ToString(filterDesigner.DataEngine.DataSourceName, CultureInfo.InvariantCulture)].SchemaDetails;
                                        // With the data source list disabled the filter keeps its
                                        // current binding: the indicator is hidden and the handler
                                        // returns, skipping the final resets.
                                        if (!filterDesigner.DataSourceList.IsEnabled)
                                        {
                                            this.SetTabLoadingIndicatorVisibility(false);
                                            return;
                                        }

                                        if (filterDesigner.DataSourceList.SelectedItem == null)
                                        {
                                            // An empty list selection falls back to the engine's
                                            // data source name, or to the data source container's
                                            // selection when that name is null.
                                            filterDesigner.DataSourceList.SelectedItem = filterDesigner.DataEngine.DataSourceName ?? dataSourceContainer.AddedDataSourceList.SelectedItem;
                                        }

                                        // The engine is taken again from RdbDictionary under the
                                        // list's selected name, so the filter designer, schema
                                        // designer and control all share that entry's engine.
                                        filterDesigner.DataEngine = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[Convert.ToString(filterDesigner.DataSourceList.SelectedItem, CultureInfo.InvariantCulture)].DataEngine;
                                        filterDesigner.RelationalSchemaDesigner.DataEngine = filterDesigner.DataEngine;
                                        // The control's Tag names its relational report; one is
                                        // added when missing, then made the active report.
                                        if (filterDesigner.CurrentDashboardReprt.Reports.FindReportByName(filterDesigner.Control.Tag.ToString()) == null)
                                        {
                                            filterDesigner.CurrentDashboardReprt.Reports.Add(new RelationalReport() { ReportName = filterDesigner.Control.Tag.ToString() });
                                        }

                                        filterDesigner.CurrentDashboardReprt.SetActiveReport(filterDesigner.Control.Tag.ToString());
                                        if (filterDesigner.Control is IDashboardDataItem)
                                        {
                                            (filterDesigner.Control as IDashboardDataItem).DataEngine = filterDesigner.DataEngine;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Only the dashboard-tab canvas work is inside this try; an exception there is
                // shown and logged instead of ending the handler, and the final resets still run.
                try
                {
                    if (dashboardDesignerTabSelected)
                    {
                        DashboardReport currentDashboardReport = this.DashboardDesigner.CurrentDashboardReport;
                        this.DashboardDesigner.CurrentDashboardReport.Controls = currentDashboardReport.Controls;
                        // Each added widget outside the filter area is mapped to its canvas child
                        // with the same Name, or to itself when the canvas has none; its Grid row
                        // span gives its height in tiles.
                        foreach (FrameworkElement element in currentDashboardReport.AddedControls.Values.Where(j => !(j as DashboardControl).IsInFilterArea))
                        {
                            FrameworkElement designCanvasWidget = null;
                            FrameworkElement widget = this.DashboardDesigner.DesignCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(j => j.Name == element.Name) != null ? this.DashboardDesigner.DesignCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(j => j.Name == element.Name) : element;
                            int rowSpan = Grid.GetRowSpan(widget);
                            if (currentDashboardReport.WidgetCollection != null && currentDashboardReport.WidgetCollection.Keys.Contains(element.Name))
                            {
                                designCanvasWidget = currentDashboardReport.WidgetCollection[element.Name];
                            }

                            // Only widgets hosted in a DashboardControlsContainer and backed by a
                            // DashboardDataControl in WidgetCollection get their header chrome
                            // adjusted; the rest are skipped.
                            DashboardControlsContainer dashboardControlsContainer = widget as DashboardControlsContainer;
                            if (dashboardControlsContainer != null)
                            {
                                var dataControl = designCanvasWidget as DashboardDataControl;
                                if (dataControl == null)
                                {
                                    continue;
                                }

                                string controlType = dataControl.ControlType;
                                var controlDesigner = (DesignerTab.SelectedItem as DesignerTabItem).Content as ControlDesigner;
                                this.DashboardDesigner.ControlName = controlType;
                                // A CheckBox whose Tag contains "RadioButton" is reported as
                                // RadioButton through ControlName only; the local controlType
                                // stays "CheckBox" for the size checks below.
                                if (this.DashboardDesigner.ControlName == "CheckBox" && dataControl.Tag.ToString().Contains("RadioButton"))
                                {
                                    this.DashboardDesigner.ControlName = "RadioButton";
                                }

                                // Height is rowSpan times the canvas tile height. With a tile
                                // height of 25, two rows give 50, under 60, so a DatePicker,
                                // ComboBox or RangeSlider shows only its icon. Three rows give 75,
                                // too tall for this check.
                                if (controlDesigner == null && rowSpan * this.DashboardDesigner.DesignCanvas.TileHeight < 60)
                                {
                                    if (controlType == "DatePicker")
                                    {
                                        dashboardControlsContainer.IsIconVisible = Visibility.Visible;
                                        dashboardControlsContainer.IsTitleGridVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsClearFilterVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsTitleIconVisible = Visibility.Collapsed;
                                        continue;
                                    }
                                    else if (controlType == "ComboBox")
                                    {
                                        dashboardControlsContainer.IsIconVisible = Visibility.Visible;
                                        dashboardControlsContainer.IsTitleGridVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsClearFilterVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsTitleIconVisible = Visibility.Collapsed;
                                        continue;
                                    }
                                    else if (controlType == "RangeSlider")
                                    {
                                        dashboardControlsContainer.IsIconVisible = Visibility.Visible;
                                        dashboardControlsContainer.IsTitleGridVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsClearFilterVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsTitleIconVisible = Visibility.Collapsed;
                                        continue;
                                    }
                                }

                                // At 75 (three rows of 25) ListBox, RadioButton, RangeNavigator
                                // and CheckBox show only the title icon, while a DatePicker at 75
                                // gets the full header below. controlDesigner is null when the
                                // selected tab's content is not a ControlDesigner.
                                if (controlDesigner == null && rowSpan * this.DashboardDesigner.DesignCanvas.TileHeight < 90)
                                {
                                    if (controlType == "ListBox")
                                    {
                                        dashboardControlsContainer.IsIconVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsTitleGridVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsTitleIconVisible = Visibility.Visible;
                                        dashboardControlsContainer.IsClearFilterVisible = Visibility.Collapsed;
                                        continue;
                                    }
                                    else if (controlType == "RadioButton")
                                    {
                                        dashboardControlsContainer.IsIconVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsTitleGridVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsTitleIconVisible = Visibility.Visible;
                                        dashboardControlsContainer.IsClearFilterVisible = Visibility.Collapsed;
                                        continue;
                                    }
                                    else if (controlType == "RangeNavigator")
                                    {
                                        dashboardControlsContainer.IsIconVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsTitleGridVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsTitleIconVisible = Visibility.Visible;
                                        dashboardControlsContainer.IsClearFilterVisible = Visibility.Collapsed;
                                        continue;
                                    }
                                    else if (controlType == "CheckBox")
                                    {
                                        dashboardControlsContainer.IsIconVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsTitleGridVisible = Visibility.Collapsed;
                                        dashboardControlsContainer.IsTitleIconVisible = Visibility.Visible;
                                        dashboardControlsContainer.IsClearFilterVisible = Visibility.Collapsed;
                                        continue;
                                    }
                                }

                                // Widgets not caught by a size rule get the full title grid and
                                // clear-filter button with both icons hidden.
                                dashboardControlsContainer.IsIconVisible = Visibility.Collapsed;
                                dashboardControlsContainer.IsTitleGridVisible = Visibility.Visible;
                                dashboardControlsContainer.IsTitleIconVisible = Visibility.Collapsed;
                                dashboardControlsContainer.IsClearFilterVisible = Visibility.Visible;
                            }
                        }

                        // The restored designer selection is pushed to the design panel, or the
                        // panel selection is cleared when the report has no controls.
                        if (this.DashboardDesigner.SelectedControl != null)
                        {
                            if (this.DashboardDesigner.CurrentDashboardReport.Controls.Count == 0)
                            {
                                this.DashboardDesigner.DesignPanel.SelectedControl = null;
                            }
                            else
                            {
                                (this.DashboardDesigner.SelectedControl as DashboardControl).EnableAssignData = this.DashboardDesigner.EnableAssignData;
                                this.DashboardDesigner.DesignPanel.SelectedControl = this.DashboardDesigner.SelectedControl;
                            }
                        }

                        // No widget selected on the canvas: the dashboard's own tool bar (a clear made
                        // under a filter tab left the filter area's tool bar).
                        if (this.DashboardDesigner.DesignCanvas.SelectedControl == null)
                        {
                            this.DashboardDesigner.DesignCanvas.OnSelectionChanged(null);
                        }

                        // Every container on the canvas is rebound to its widget from
                        // WidgetCollection, keyed by the container's Tag.
                        for (int i = 0; i < currentDashboardReport.DesignPanel.DesignCanvas.Children.Count; i++)
                        {
                            if (currentDashboardReport.DesignPanel.DesignCanvas.Children[i] is DashboardControlsContainer)
                            {
                                DashboardControlsContainer dashboardControlsContainer = currentDashboardReport.DesignPanel.DesignCanvas.Children[i] as DashboardControlsContainer;
                                FrameworkElement designCanvasWidget;
                                currentDashboardReport.WidgetCollection.TryGetValue(dashboardControlsContainer.Tag.ToString(), out designCanvasWidget);
                                if (designCanvasWidget != null && dashboardControlsContainer.Control != null)
                                {
                                    // Setting null before the widget makes the assignment a change
                                    // of value even when the same widget was already selected.
                                    dashboardControlsContainer.SelectedControl = null;
                                    dashboardControlsContainer.SelectedControl = designCanvasWidget;
                                    // Cards are sized to the container minus 4 and 3 pixels and
                                    // rounded: a width of 300.6 gives 296.6, then 297. Charts and
                                    // proportion charts drop their drill values and mark
                                    // drill-down applied, and the charts listed turn AutoFit off.
                                    if (dashboardControlsContainer.SelectedControl is DashboardEjCard)
                                    {
                                        (dashboardControlsContainer.SelectedControl as DashboardEjCard).CardWidth = Math.Round(dashboardControlsContainer.Width - 4);
                                        (dashboardControlsContainer.SelectedControl as DashboardEjCard).CardHeight = Math.Round(dashboardControlsContainer.Height - 3);
                                    }
                                    else if (dashboardControlsContainer.SelectedControl is DashboardEjChart)
                                    {
                                        (dashboardControlsContainer.SelectedControl as DashboardEjChart).SelectedDrillValues = null;
                                        (dashboardControlsContainer.SelectedControl as DashboardEjChart).HasDrillDownApplied = true;
                                        (dashboardControlsContainer.SelectedControl as DashboardEjChart).AutoFit = false;
                                    }
                                    else if (dashboardControlsContainer.SelectedControl is DashboardEjComparisonChart)
                                    {
                                        (dashboardControlsContainer.SelectedControl as DashboardEjComparisonChart).AutoFit = false;
                                    }
                                    else if (dashboardControlsContainer.SelectedControl is DashboardEjProportionChart)
                                    {
                                        (dashboardControlsContainer.SelectedControl as DashboardEjProportionChart).SelectedDrillValues = null;
                                        (dashboardControlsContainer.SelectedControl as DashboardEjProportionChart).HasDrillDownApplied = true;
                                        (dashboardControlsContainer.SelectedControl as DashboardEjProportionChart).AutoFit = false;
                                    }
                                }

                                // Turning off hit testing on the inner control excludes it from
                                // mouse hit testing on the dashboard tab, so clicks reach its
                                // container rather than the hosted control.
                                if (dashboardControlsContainer.Control != null)
                                {
                                    dashboardControlsContainer.Control.IsHitTestVisible = false;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is shown in an alert box and then written to the exception log.
                    AlertBox.Show(ex, GetExceptionMessage(ex), MessageBoxImage.Hand);
                    ExceptionLog.WriteExceptionLog(ex);
                }
            }

            // The indicator shown earlier is hidden here for every path that reaches the end of
            // the handler.
            this.SetTabLoadingIndicatorVisibility(false);
            // Any tab other than the dashboard designer clears the control-selected state and
            // disables paste.
            if (!dashboardDesignerTabSelected)
            {
                this.IsControlSelected = false;
                this.PasteMenu.IsEnabled = false;
            }
        }
    }
}
