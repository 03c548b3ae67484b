/*
 * Handles importing and exporting dashboards, adding range slider and date picker widgets, and
 * showing the toolbar for the selected control. Import first makes sure someone is logged on, then
 * opens a modal server explorer whose grid selection turns its Connect button on or off. Export
 * makes sure a partially loaded designer is fully loaded, then writes the selected dashboard
 * either to a temporary publish file or to a file the user picks. The serverExplorer property is
 * shared state: ImportDashboard sets it, and the grid and connection handlers read it, so those
 * handlers need ImportDashboard to have run first. The CODE_ANALYSIS symbol is defined here
 * because SuppressMessageAttribute is conditional on it, and the attribute would otherwise be
 * dropped from the build.
 */
#define CODE_ANALYSIS
using System;
using System.Collections.Generic;
using System.Linq;

namespace DashboardApplication
{
    /// <summary>
    /// This is the main dashboard designer class. This file consists of method required for dashboard designer 
    /// which includes,
    /// 1. Event handling
    /// 2. Importing and Exporting of dashboard
    /// </summary>
    public partial class DashboardDesigner : System.Windows.Controls.UserControl, System.IDisposable, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Gets or sets the dashboard server explorer window.
        /// </summary>
        private DataConnection.Views.DashboardServerExplorer serverExplorer
        {
            // Starts as null and is replaced by a new explorer on each ImportDashboard call; the
            // grid and connection handlers below use it without a null check.
            get; set;
        }

        /// <summary>
        /// Displays a DashbaordServerExplorer window. 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ImportDashboard()
        {
            // Any failure during log-on or while the explorer is open is logged and shown in an
            // alert box. It is not rethrown, so callers never see it.
            try
            {
                // A log-on is tried only when there is no current user or the user has an empty
                // name.
                if (MainWindow.UserManager.CurrentUser == null || string.IsNullOrEmpty(MainWindow.UserManager.CurrentUser.UserName))
                {
                    // IsLogOnValid returns a tuple. A false Item1 means the stored log-on can't be
                    // used, so the log-on dialog is shown for the import publish type.
                    if (!MainWindow.UserManager.IsLogOnValid().Item1)
                    {
                        var logOn = new DashboardApplication.ChildWindows.Views.LogOn(ChildWindows.ViewModel.LogOnType.UserLogOn, Syncfusion.DashboardDesigner.Security.Model.PublishType.ImportDashboard);
                        // ShowDialog is modal, so the cancel check below runs only after the
                        // log-on window is closed.
                        logOn.ShowDialog();
                        // If the user cancels the log-on, the method returns and the explorer
                        // never opens.
                        if (logOn.LogOnViewModel.IsCanceled)
                        {
                            return;
                        }
                    }
                }

                // CurrentUser is checked again because the log-on dialog can close without cancel
                // and still leave no user; in that case nothing else happens.
                if (MainWindow.UserManager.CurrentUser != null)
                {
                    // Both handlers are attached before the modal ShowDialog. The Loaded handler
                    // sets the first state of the Connect button, and SelectionChanged keeps it
                    // current afterwards.
                    serverExplorer = new DataConnection.Views.DashboardServerExplorer();
                    (serverExplorer.GridUnderlyingDataControl as System.Windows.FrameworkElement).Loaded += new System.Windows.RoutedEventHandler(GridUnderlyingDataControl_Loaded);
                    serverExplorer.GridUnderlyingDataControl.SelectionChanged += new Syncfusion.UI.Xaml.Grid.GridSelectionChangedEventHandler(this.GridUnderlyingDataControl_SelectionChanged);
                    serverExplorer.ShowDialog();
                }
            }
            catch (Exception exception)
            {
                // The exception is written to the log first, then shown to the user with the
                // message that MainWindow.GetExceptionMessage builds from it.
                ExceptionLog.WriteExceptionLog(exception, null);
                CustomControls.AlertBox.Show(exception, MainWindow.GetExceptionMessage(exception), System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Selection change for the grid underlyling control
        /// </summary>
        /// <param name="sender">Object which raises the event</param> 
        /// <param name="e">RoutedEventArgs required for the selectionChanged event</param>
        private void GridUnderlyingDataControl_SelectionChanged(object sender, Syncfusion.UI.Xaml.Grid.GridSelectionChangedEventArgs e)
        {
            // Connect is enabled only while a grid row is selected, so a connection can't be
            // started with nothing chosen.
            if ((sender as Syncfusion.UI.Xaml.Grid.SfDataGrid).SelectedItem != null)
            {
                serverExplorer.ConnectButton.IsEnabled = true;
            }
            else
            {
                serverExplorer.ConnectButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Loaded event for SfUnderlyinFrom In ServerExplorer
        /// </summary>
        /// <param name="sender">object which raises the event</param>
        /// <param name="e">Routed event for the loaded event</param>
        private void GridUnderlyingDataControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Applies the same rule as the selection handler when the grid first loads. A row that
            // is already selected enables Connect without any selection change.
            if ((sender as Syncfusion.UI.Xaml.Grid.SfDataGrid).SelectedItem != null)
            {
                serverExplorer.ConnectButton.IsEnabled = true;
            }
            else
            {
                serverExplorer.ConnectButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Connection Established event handler
        /// </summary>
        /// <param name="sender">object which raises the event</param>
        /// <param name="e">Event e required for the ConnectionEstablished</param>
        private void ViewModel_ConnectionEstablished(object sender, EventArgs e)
        {
            // The recent dashboard log is cleared and a fresh log file is started before the
            // explorer is closed for the new connection.
            DesignerLogManager.EventLogger.ClearRecentDashboardLogFileContents();
            // A fresh log file is created only after the recent log has been cleared.
            DesignerLogManager.EventLogger.CreateNewLogFile();
            // Closing the explorer ends the modal ShowDialog in ImportDashboard, and control
            // returns there.
            serverExplorer.Close();
        }

        /// <summary>
        /// Exports the data source.
        /// </summary>
        public void ExportDataSource()
        {
            // The flag is raised before SaveAtLocation runs and is not reset here.
            IsExportDataSource = true;
            SaveAtLocation();
        }

        /// Method to Export the Dashboard
        /// <param name="fromPublish">To check whether we are publishing the dashboard or not</param>
        /// <param name="publishModelList">Models to be published</param>
        public void ExportDashboard(bool fromPublish, List<DashboardApplication.ChildWindows.Model.PublishServerModel> publishModelList)
        {
            // IsExport stays true for the whole export. On the paths below it is cleared only when
            // the user cancels the save dialog.
            IsExport = true;
            DashboardApplication.DesignLayout.DashboardContainer dashboardContainer = MainWindow.DesignerTab.DashboardContainer;
            string SelectedDashboard = dashboardContainer.SelectedDashboard;
            // Looks for the designer whose report display name equals the selected dashboard name.
            // FirstOrDefault gives null when there is no match.
            DashboardDesigner lastDesigner = this.MainWindow.DashboardDesignerCollection.FirstOrDefault(i => (i.CurrentDashboardReport.DashboardDisplayName.Equals(SelectedDashboard)));
            // The current designer is kept so it can be put back as MainWindow's designer after
            // the export.
            DashboardDesigner currentDesigner = this.MainWindow.DashboardDesigner;
            // A partially loaded designer is made the main designer and completed first, so the
            // export works on the full dashboard.
            if (lastDesigner != null && lastDesigner.isPartiallyLoaded)
            {
                MainWindow.DashboardDesigner = lastDesigner;
                MainWindow.CheckPartiallyLoaded(lastDesigner);
            }

            // Collects the designer tabs marked as needing a refresh, meaning they have not been
            // loaded yet.
            var partiallyRemainedDashboard = this.MainWindow.DesignerTab.Items.Cast<CustomControls.DesignerTabItem>().Where(i => i.ContentType == CustomControls.DesignerTabItemType.DashboardDesigner && i.isNeedRefresh)?.ToList();
            // The unloaded dashboards are loaded only when one of those tabs has the selected
            // dashboard's name as its header.
            if (partiallyRemainedDashboard != null && partiallyRemainedDashboard.Any(i => i.Header.ToString().Equals(SelectedDashboard)))
            {
                MainWindow.LoadUnloadedDashboard();
            }

            if (fromPublish)
            {
                // Publishing writes to a fixed temp file under the roaming application data
                // folder, in a folder named from "App_" and the instance GUID, for example
                // ...App_<guid>\TempPublish\temp.sydx. No dialog is shown.
                string exportLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + this.MainWindow.InstanceGuid + "\\TempPublish\\temp.sydx";
                ExportDashboardReport(exportLocation, SelectedDashboard, fromPublish, publishModelList);
                // Puts back the designer that was current before a partially loaded one was
                // swapped in.
                MainWindow.DashboardDesigner = currentDesigner;
                return;
            }

            // With no selected dashboard, no dialog opens and nothing is written.
            if (!string.IsNullOrEmpty(SelectedDashboard))
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                // The description part of the filter is built from the organization name and a
                // localized label, and its pattern allows only *.sydx files. The file name
                // defaults to the dashboard name.
                saveFileDialog.Filter = MainWindow.ResourceHandler.OrganizationName + " " + Localization.ResourceWrapper.OpenFileDialogReportFilterDashboard + ".sydx)|*.sydx";
                saveFileDialog.FileName = SelectedDashboard;

                // ShowDialog returns a nullable bool, and Value is true only when the user
                // confirmed a file name.
                if (saveFileDialog.ShowDialog().Value)
                {
                    ExportDashboardReport(saveFileDialog.FileName, SelectedDashboard, fromPublish, publishModelList);
                    MainWindow.DashboardDesigner = currentDesigner;
                }
                else
                {
                    // When the user cancels, the export flag is cleared because nothing was
                    // written.
                    IsExport = false;
                }
            }
        }

        /// <summary>
        /// Adds the ej range slider widget to dashboard designer.
        /// </summary>
        /// <param name="tileInfo">The tile information.</param>
        /// <param name="controlName">Name of the control.</param>
        /// <param name="oldName">The old name.</param>
        /// <param name="displayName">Display Name of the widget</param>
        /// <param name="id">Id of the widget</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="colSpan">The col span.</param>
        /// <param name="label">The label settings.</param>
        /// <param name="dashboardEjRangeSlider">The dashboard range slider.</param>
        /// <param name="clonedRelationalReport">The cloned relational report.</param>
        /// <param name="controlOrigin">The control origin.</param>
        /// <param name="isNotInCanvas">if set to <c>true</c> [is not in canvas].</param>
        /// <returns>
        /// The dashboard control container.
        /// </returns>
        public DesignLayout.DashboardControlsContainer AddEjRangeSlider(DesignLayout.TileInformation tileInfo, string controlName, string oldName, string displayName, System.Guid id, int rowSpan, int colSpan, Syncfusion.Dashboard.Base.Serialization.LabelSettings label, Modules.Controls.DashboardEjRangeSlider dashboardEjRangeSlider, Syncfusion.Dashboard.Base.Report.RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            // Stays null, and is returned as null, when tileInfo is null or no slider instance can
            // be found for the chosen origin.
            DesignLayout.DashboardControlsContainer dashboardControlContainer = null;
            if (tileInfo != null)
            {
                // The name is chosen in this order: oldName if it is not empty, then controlName,
                // then a newly generated name for the range slider type. For example, oldName ""
                // and controlName "Slider3" give "Slider3".
                var dashboardItemName = string.IsNullOrEmpty(oldName) ? string.IsNullOrEmpty(controlName) ?
                    GetDashboardItemName(Modules.Controls.ControlTypeConstants.EjRangeSlider) : controlName : oldName;

                if (!string.IsNullOrEmpty(oldName))
                {
                    // A reused old name is registered again so it counts as taken.
                    this.AddDashboardItemName(oldName);
                }

                Modules.Controls.DashboardEjRangeSlider selectedvisual = null;
                string onlyControlType = Modules.Controls.ControlTypeConstants.EjRangeSlider;

                // An undo/redo of a slider that has no data engine is rebuilt as a brand-new
                // control instead.
                if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjRangeSlider.DataEngine == null)
                {
                    controlOrigin = ControlOrigin.New;
                }

                switch (controlOrigin)
                {
                    // New: builds a fresh slider. It uses the given id, or a new GUID when the id
                    // is Guid.Empty.
                    case ControlOrigin.New:
                        {
                            selectedvisual = new Modules.Controls.DashboardEjRangeSlider();
                            selectedvisual.Name = dashboardItemName;
                            selectedvisual.Tag = dashboardItemName;
                            selectedvisual.Id = id != Guid.Empty ? id : Guid.NewGuid();
                            dashboardControlContainer = GetDashboardContainer(tileInfo, selectedvisual, rowSpan, colSpan, label);
                            // Clears report elements left under the same name, so a new widget
                            // does not pick up stale data.
                            ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                            break;
                        }

                    // Saved: reuses the loaded instance and reads the tile information again from
                    // the canvas by its row and column.
                    case ControlOrigin.Saved:
                        {
                            if (dashboardEjRangeSlider != null)
                            {
                                selectedvisual = dashboardEjRangeSlider;
                                tileInfo = DesignCanvas.GetTileInformation(tileInfo.Row, tileInfo.Column);
                                dashboardControlContainer = GetDashboardContainer(tileInfo, selectedvisual, rowSpan, colSpan, label);
                            }

                            break;
                        }

                    // Undo/redo: reuses the instance that was passed in, renames it, and adds the
                    // cloned report back.
                    case ControlOrigin.UndoRedo:
                        {
                            if (dashboardEjRangeSlider != null)
                            {
                                selectedvisual = dashboardEjRangeSlider;
                                selectedvisual.Name = dashboardItemName;
                                selectedvisual.Tag = dashboardItemName;
                                selectedvisual.Id = id != Guid.Empty ? id : Guid.NewGuid();

                                // Claims the lowest free number from 1 to Count+1 in this type's
                                // list of used numbers. For example, {1,2,4} has Count 3, so the
                                // loop checks 1 to 4 and adds 3. With distinct entries, at least
                                // one number in that range is always free.
                                if (_addedControlNames.ContainsKey(onlyControlType))
                                {
                                    for (int i = 1; i <= _addedControlNames[onlyControlType].Count + 1; i++)
                                    {
                                        if (!_addedControlNames[onlyControlType].Contains(i))
                                        {
                                            _addedControlNames[onlyControlType].Add(i);
                                            break;
                                        }
                                    }
                                }

                                // The restored report is added and made active under the item
                                // name, and then the column-change notification is sent for the
                                // widget's data engine.
                                selectedvisual.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                                selectedvisual.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                                this.NotifyActiveColumnChanged(selectedvisual.DataEngine, selectedvisual.CurrentDashboardReport, null);
                                dashboardControlContainer = GetDashboardContainer(tileInfo, selectedvisual, rowSpan, colSpan, label);
                            }

                            break;
                        }

                    // Cloned: the copy gets the new name and id, and its own renamed copy of the
                    // relational report.
                    case ControlOrigin.Cloned:
                        {
                            if (dashboardEjRangeSlider != null)
                            {
                                // Finds the container that holds the source widget and checks
                                // whether that container is a child of the design canvas.
                                DesignLayout.DashboardControlsContainer cloneParent = DesignLayout.ResizingAdorner.FindParent<DesignLayout.DashboardControlsContainer>(dashboardEjRangeSlider);
                                bool isCloneWidgetInCanvas = this.DesignCanvas.Children.Contains(cloneParent);
                                selectedvisual = ((cloneParent != null && isCloneWidgetInCanvas) || this.isInControlCopyPaste) ? dashboardEjRangeSlider.Clone() as Modules.Controls.DashboardEjRangeSlider : dashboardEjRangeSlider;
                                // The copy-paste flag is consumed by this single clone.
                                this.isInControlCopyPaste = false;
                                selectedvisual = dashboardEjRangeSlider.Clone() as Modules.Controls.DashboardEjRangeSlider;
                                selectedvisual.Name = dashboardItemName;
                                selectedvisual.Tag = dashboardItemName;
                                selectedvisual.Id = id != Guid.Empty ? id : Guid.NewGuid();

                                // EnableAssignData is only ever switched on here, when the
                                // selected designer tab is a dashboard designer tab. Because &&
                                // binds tighter than ||, the trailing EnableAssignData term is
                                // checked on its own, and it is false inside this branch.
                                if (!selectedvisual.EnableAssignData)
                                {
                                    selectedvisual.EnableAssignData = this.MainWindow.DesignerTab != null &&
                                        this.MainWindow.DesignerTab.SelectedItem != null
                                        && this.MainWindow.DesignerTab.SelectedItem is CustomControls.DesignerTabItem
                                        && (this.MainWindow.DesignerTab.SelectedItem as CustomControls.DesignerTabItem).ContentType == CustomControls.DesignerTabItemType.DashboardDesigner || selectedvisual.EnableAssignData;
                                }

                                // The report is cloned again and renamed to the item name, so the
                                // copy does not share report state with its source. It is added
                                // only if no report with that name exists yet, and it is then made
                                // active.
                                if (selectedvisual.DataEngine != null && clonedRelationalReport != null)
                                {
                                    Syncfusion.Dashboard.Base.Report.RelationalReport newClonedRelationalReport = clonedRelationalReport.Clone() as Syncfusion.Dashboard.Base.Report.RelationalReport;
                                    newClonedRelationalReport.ReportName = dashboardItemName;
                                    if (selectedvisual.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                                    {
                                        selectedvisual.CurrentDashboardReport.Reports.Add(newClonedRelationalReport);
                                    }

                                    selectedvisual.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                                    this.NotifyActiveColumnChanged(selectedvisual.DataEngine, selectedvisual.CurrentDashboardReport, null);
                                }

                                dashboardControlContainer = GetDashboardContainer(tileInfo, selectedvisual, rowSpan, colSpan, label);
                            }

                            break;
                        }
                }

                // Every slider that was found is marked as being in control design, even when no
                // container was built.
                if (selectedvisual != null)
                {
                    selectedvisual.IsInControlDesign = true;
                }

                if (selectedvisual != null && dashboardControlContainer != null)
                {
                    // A name that is not yet registered is added either to the canvas or as an
                    // off-canvas control. A name that is already registered is added again only
                    // for the off-canvas case.
                    if (!this.CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                    {
                        if (!isNotInCanvas)
                        {
                            this.CurrentDashboardReport.AddControlCanvas(dashboardItemName, selectedvisual);
                        }
                        else
                        {
                            this.CurrentDashboardReport.AddControl(dashboardItemName, selectedvisual);
                        }
                    }
                    else if (isNotInCanvas)
                    {
                        this.CurrentDashboardReport.AddControl(dashboardItemName, selectedvisual);
                    }

                    // Copies the widget's reports into the designer's report list. Only reports
                    // whose name is not there yet and that match an entry in WidgetCollection are
                    // copied.
                    if (selectedvisual.CurrentDashboardReport != null
                        && selectedvisual.CurrentDashboardReport.Reports.Count > 0)
                    {
                        foreach (var reports in selectedvisual.CurrentDashboardReport.Reports)
                        {
                            if (!this.CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName))
                                && this.CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                            {
                                this.CurrentDashboardReport.Reports.Add(reports);
                            }
                        }
                    }

                    // Reuses the container item that has the same name if one exists. Otherwise a
                    // new one is built, with the New origin for off-canvas widgets and the item
                    // name as the display name when none is given.
                    ContainerItem containerItem = !this.CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName) ?
                        this.GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName) : CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName);
                    // Only a newly built container item gets its type, label and configured state,
                    // and is added to the report and the main window lists.
                    if (!this.CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                    {
                        containerItem.ControlType = Modules.Controls.ControlTypeConstants.EjRangeSlider;
                        containerItem.SubControlType = Modules.Controls.ControlTypeConstants.EjRangeSlider;
                        containerItem.LabelSettings = label;
                        containerItem.IsControlConfigured = selectedvisual.IsControlConfigured;

                        CurrentDashboardReport.Controls.Add(containerItem);

                        // Rebuilds TotalControls sorted by DisplayName. OrderedWidgets becomes a
                        // sorted copy, TotalControls is cleared, and it is refilled in that order.
                        // For example, "Slider2" and "Date1" end up as "Date1", "Slider2".
                        MainWindow.OrderedWidgets.Clear();

                        if (!MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name))) { MainWindow.TotalControls.Add(containerItem); }
                        MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();

                        MainWindow.TotalControls.Clear();


                        MainWindow.OrderedWidgets.ForEach(i => { MainWindow.TotalControls.Add(i); });

                    }
                    // Two-way bindings keep the widget's display name and configured state in sync
                    // with its container item in both directions.
                    selectedvisual.SetBinding(Modules.Controls.DashboardControl.DisplayNameProperty, new System.Windows.Data.Binding("DisplayName") { Source = containerItem, Mode = System.Windows.Data.BindingMode.TwoWay });
                    selectedvisual.SetBinding(Modules.Controls.DashboardControl.IsControlConfiguredProperty, new System.Windows.Data.Binding("IsControlConfigured") { Source = containerItem, Mode = System.Windows.Data.BindingMode.TwoWay });
                    // The container shares the item's name and is bound to the item's properties,
                    // so the layout follows the item.
                    dashboardControlContainer.ControlName = dashboardItemName;
                    BindContainerPropertiesWithContainerItem(dashboardControlContainer, containerItem);

                    // If the canvas refuses to place the container on this tile, the name is freed
                    // and the control is unregistered. The container is still returned.
                    if (!isNotInCanvas && !DesignCanvas.AddChildren(dashboardControlContainer, tileInfo))
                    {
                        this.RemoveDashboardItemName(dashboardItemName);
                        this.CurrentDashboardReport.RemoveControl(dashboardItemName);
                    }
                }

                // The add is logged for every call that has a non-null tileInfo, even when no
                // slider was found.
                LogAddWidgetEventParamaters(controlOrigin, selectedvisual, rowSpan, colSpan, label, tileInfo);
            }
            return dashboardControlContainer;
        }

        /// <summary>
        /// Adds the ej date picker widget to dashboard designer.
        /// </summary>
        /// <param name="tileInfo">The tile information.</param>
        /// <param name="controlName">Name of the control.</param>
        /// <param name="oldName">The old name.</param>
        /// <param name="displayName">Display Name of the widget</param>
        /// <param name="id">Id of the widget</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="colSpan">The col span.</param>
        /// <param name="label">The label settings.</param>
        /// <param name="dashboardEjDatePicker">The dashboard date picker.</param>
        /// <param name="clonedRelationalReport">The cloned relational report.</param>
        /// <param name="controlOrigin">The control origin.</param>
        /// <param name="isNotInCanvas">if set to <c>true</c> [is not in canvas].</param>
        /// <returns>
        /// The dashboard control container.
        /// </returns>
        public DesignLayout.DashboardControlsContainer AddEjDatePicker(DesignLayout.TileInformation tileInfo, string controlName, string oldName, string displayName, System.Guid id, int rowSpan, int colSpan, Syncfusion.Dashboard.Base.Serialization.LabelSettings label, Modules.Controls.DashboardEjDatePicker dashboardEjDatePicker, Syncfusion.Dashboard.Base.Report.RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            // Works the same way as AddEjRangeSlider for the date picker type: the same naming
            // order, origins and registration steps.
            DesignLayout.DashboardControlsContainer dashboardControlContainer = null;
            if (tileInfo != null)
            {
                // Name order: oldName, then controlName, then a newly generated date picker name.
                var dashboardItemName = string.IsNullOrEmpty(oldName) ? string.IsNullOrEmpty(controlName) ?
                    GetDashboardItemName(Modules.Controls.ControlTypeConstants.EjDatePicker) : controlName : oldName;

                if (!string.IsNullOrEmpty(oldName))
                {
                    this.AddDashboardItemName(oldName);
                }

                Modules.Controls.DashboardEjDatePicker selectedvisual = null;
                string onlyControlType = Modules.Controls.ControlTypeConstants.EjDatePicker;

                // As with the slider, an undo/redo without a data engine falls back to building a
                // new picker.
                if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjDatePicker.DataEngine == null)
                {
                    controlOrigin = ControlOrigin.New;
                }

                switch (controlOrigin)
                {
                    case ControlOrigin.New:
                        {
                            selectedvisual = new Modules.Controls.DashboardEjDatePicker();
                            selectedvisual.Name = dashboardItemName;
                            selectedvisual.Tag = dashboardItemName;
                            selectedvisual.Id = id != Guid.Empty ? id : Guid.NewGuid();
                            dashboardControlContainer = GetDashboardContainer(tileInfo, selectedvisual, rowSpan, colSpan, label);
                            // Clears stale report elements stored under a name that is being
                            // reused.
                            ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                            break;
                        }

                    case ControlOrigin.Saved:
                        {
                            if (dashboardEjDatePicker != null)
                            {
                                selectedvisual = dashboardEjDatePicker;
                                // A saved picker gets its tile information from the canvas using
                                // the stored row and column.
                                tileInfo = DesignCanvas.GetTileInformation(tileInfo.Row, tileInfo.Column);
                                dashboardControlContainer = GetDashboardContainer(tileInfo, selectedvisual, rowSpan, colSpan, label);
                            }

                            break;
                        }

                    case ControlOrigin.UndoRedo:
                        {
                            if (dashboardEjDatePicker != null)
                            {
                                selectedvisual = dashboardEjDatePicker;
                                selectedvisual.Name = dashboardItemName;
                                selectedvisual.Tag = dashboardItemName;
                                selectedvisual.Id = id != Guid.Empty ? id : Guid.NewGuid();

                                // Takes the lowest unused number between 1 and Count+1 for the
                                // date picker type. For example, {2,3} gives 1.
                                if (_addedControlNames.ContainsKey(onlyControlType))
                                {
                                    for (int i = 1; i <= _addedControlNames[onlyControlType].Count + 1; i++)
                                    {
                                        if (!_addedControlNames[onlyControlType].Contains(i))
                                        {
                                            _addedControlNames[onlyControlType].Add(i);
                                            break;
                                        }
                                    }
                                }

                                // The report passed in is added as it is and becomes the active
                                // report under the item name.
                                selectedvisual.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                                selectedvisual.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                                this.NotifyActiveColumnChanged(selectedvisual.DataEngine, selectedvisual.CurrentDashboardReport, null);
                                dashboardControlContainer = GetDashboardContainer(tileInfo, selectedvisual, rowSpan, colSpan, label);
                            }

                            break;
                        }

                    case ControlOrigin.Cloned:
                        {
                            if (dashboardEjDatePicker != null)
                            {
                                DesignLayout.DashboardControlsContainer cloneParent = DesignLayout.ResizingAdorner.FindParent<DesignLayout.DashboardControlsContainer>(dashboardEjDatePicker);
                                bool isCloneWidgetInCanvas = this.DesignCanvas.Children.Contains(cloneParent);
                                // A clone is made only when the source's container is on the
                                // canvas or a copy-paste is in progress. Otherwise the passed
                                // instance itself is renamed and placed.
                                selectedvisual = ((cloneParent != null && isCloneWidgetInCanvas) || this.isInControlCopyPaste) ? dashboardEjDatePicker.Clone() as Modules.Controls.DashboardEjDatePicker : dashboardEjDatePicker;
                                this.isInControlCopyPaste = false;
                                selectedvisual.Name = dashboardItemName;
                                selectedvisual.Tag = dashboardItemName;
                                selectedvisual.Id = id != Guid.Empty ? id : Guid.NewGuid();

                                // Same one-way switch-on as for the slider. The trailing || term
                                // is evaluated on its own because of operator precedence.
                                if (!selectedvisual.EnableAssignData)
                                {
                                    selectedvisual.EnableAssignData = this.MainWindow.DesignerTab != null &&
                                        this.MainWindow.DesignerTab.SelectedItem != null
                                        && this.MainWindow.DesignerTab.SelectedItem is CustomControls.DesignerTabItem
                                        && (this.MainWindow.DesignerTab.SelectedItem as CustomControls.DesignerTabItem).ContentType == CustomControls.DesignerTabItemType.DashboardDesigner || selectedvisual.EnableAssignData;
                                }

                                // The copy gets its own report, renamed to the new item name, and
                                // it is added only when no report with that name exists.
                                if (selectedvisual.DataEngine != null && clonedRelationalReport != null)
                                {
                                    Syncfusion.Dashboard.Base.Report.RelationalReport newClonedRelationalReport = clonedRelationalReport.Clone() as Syncfusion.Dashboard.Base.Report.RelationalReport;
                                    newClonedRelationalReport.ReportName = dashboardItemName;
                                    if (selectedvisual.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                                    {
                                        selectedvisual.CurrentDashboardReport.Reports.Add(newClonedRelationalReport);
                                    }

                                    selectedvisual.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                                    this.NotifyActiveColumnChanged(selectedvisual.DataEngine, selectedvisual.CurrentDashboardReport, null);
                                }

                                dashboardControlContainer = GetDashboardContainer(tileInfo, selectedvisual, rowSpan, colSpan, label);
                            }

                            break;
                        }
                }

                // Unlike the slider path, IsInControlDesign is not set before registration here.
                if (selectedvisual != null && dashboardControlContainer != null)
                {
                    // The choice between canvas and off-canvas registration follows the same rules
                    // as for the slider.
                    if (!this.CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                    {
                        if (!isNotInCanvas)
                        {
                            this.CurrentDashboardReport.AddControlCanvas(dashboardItemName, selectedvisual);
                        }
                        else
                        {
                            this.CurrentDashboardReport.AddControl(dashboardItemName, selectedvisual);
                        }
                    }
                    else if (isNotInCanvas)
                    {
                        this.CurrentDashboardReport.AddControl(dashboardItemName, selectedvisual);
                    }

                    // Merges the picker's reports that are still missing and have a matching
                    // WidgetCollection entry.
                    if (selectedvisual.CurrentDashboardReport != null
                    && selectedvisual.CurrentDashboardReport.Reports.Count > 0)
                    {
                        foreach (var reports in selectedvisual.CurrentDashboardReport.Reports)
                        {
                            if (!this.CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName))
                                && this.CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                            {
                                this.CurrentDashboardReport.Reports.Add(reports);
                            }
                        }
                    }

                    // Reuses the container item with the same name, or builds one. Off-canvas
                    // widgets are forced to the New origin.
                    ContainerItem containerItem = !this.CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName) ?
                        this.GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName) : CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName);
                    // Only a new item is given its type and label, added to the report, and merged
                    // into the sorted TotalControls list.
                    if (!this.CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                    {
                        containerItem.ControlType = Modules.Controls.ControlTypeConstants.EjDatePicker;
                        containerItem.SubControlType = Modules.Controls.ControlTypeConstants.EjDatePicker;
                        containerItem.LabelSettings = label;
                        containerItem.IsControlConfigured = selectedvisual.IsControlConfigured;

                        CurrentDashboardReport.Controls.Add(containerItem);

                        MainWindow.OrderedWidgets.Clear();

                        if (!MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name))) { MainWindow.TotalControls.Add(containerItem); }
                        // Sorts by display name and then refills TotalControls in that order,
                        // which keeps the list in alphabetical order.
                        MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();

                        MainWindow.TotalControls.Clear();

                        MainWindow.OrderedWidgets.ForEach(i => { MainWindow.TotalControls.Add(i); });

                    }
                    // The two-way bindings keep the picker and its container item in step.
                    selectedvisual.SetBinding(Modules.Controls.DashboardControl.DisplayNameProperty, new System.Windows.Data.Binding("DisplayName") { Source = containerItem, Mode = System.Windows.Data.BindingMode.TwoWay });
                    selectedvisual.SetBinding(Modules.Controls.DashboardControl.IsControlConfiguredProperty, new System.Windows.Data.Binding("IsControlConfigured") { Source = containerItem, Mode = System.Windows.Data.BindingMode.TwoWay });
                    dashboardControlContainer.ControlName = dashboardItemName;
                    BindContainerPropertiesWithContainerItem(dashboardControlContainer, containerItem);

                    // If the container can't be placed on the canvas, the name is released and the
                    // control is unregistered.
                    if (!isNotInCanvas && !DesignCanvas.AddChildren(dashboardControlContainer, tileInfo))
                    {
                        this.RemoveDashboardItemName(dashboardItemName);
                        this.CurrentDashboardReport.RemoveControl(dashboardItemName);
                    }
                }

                // The add is logged even when no picker was found for the given origin.
                LogAddWidgetEventParamaters(controlOrigin, selectedvisual, rowSpan, colSpan, label, tileInfo);
            }
            return dashboardControlContainer;
        }

        /// <summary>
        /// Shows the selected control tool bar.
        /// </summary>
        /// <param name="selectedControl">The selected control.</param>
        internal void ShowSelectedControlToolBar(System.Windows.FrameworkElement selectedControl)
        {
            // Nothing is shown when the selection is null, when it is not one of the report's
            // added controls (checked only when the report and its dictionary exist), or when the
            // data source tab is selected.
            if (selectedControl == null || (selectedControl != null && this.CurrentDashboardReport != null && this.CurrentDashboardReport.AddedControls != null && !this.CurrentDashboardReport.AddedControls.ContainsKey(selectedControl.Name)) || ((this.MainWindow.DesignerTab.SelectedItem is CustomControls.DesignerTabItem) && (this.MainWindow.DesignerTab.SelectedItem as CustomControls.DesignerTabItem).ContentType == CustomControls.DesignerTabItemType.DataSource))
            {
                return;
            }

            // The tool bar of the selection (a widget's container or a label), as the converter picks it.
            this.ToolBarHolder.Content = new Converter.ToolBarLoadConverter().Convert(new object[] { this.SelectedContainer ?? selectedControl, this }, typeof(object), null, System.Globalization.CultureInfo.CurrentCulture);

            // The data source panel is pointed at the widget's data source. FirstOrDefault leaves
            // it null when the name is not in the list.
            DesignLayout.DataSourceContainer dataSourceContainer = this.MainWindow.DesignerTab.DataSourceContainer;

            // This step runs only for data widgets that already have a data engine; labels and
            // unbound widgets leave the panel as it was.
            if (selectedControl is Modules.Controls.IDashboardDataItem && (selectedControl as Modules.Controls.IDashboardDataItem).DataEngine != null)
            {
                dataSourceContainer.SelectedDataSource = this.MainWindow.ViewModel.RelationDataSources.FirstOrDefault(i => i == (selectedControl as Modules.Controls.IDashboardDataItem).DataEngine.DataSourceName);
            }
        }

        /// <summary>
        /// Runs the button click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        public void RunButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Run starts a preview with the first argument false and a null second argument.
            this.PreviewSerialization(false, null);
        }
    }
}
