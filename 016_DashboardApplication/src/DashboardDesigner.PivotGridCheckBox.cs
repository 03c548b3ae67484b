/*
 * Builds pivot grid and check box or radio button widgets for the dashboard designer and places
 * them on the design canvas. Each add method first resolves the widget name, then picks a path by
 * ControlOrigin: New makes a fresh control, Saved reuses a loaded one, UndoRedo reuses the passed
 * control and re-attaches its report, and Cloned either copies or moves the source and gives it a
 * renamed copy of the report. The control and its container are then registered with the
 * designer's CurrentDashboardReport. A ContainerItem is found or created and kept in MainWindow's
 * widget list, sorted by display name, and two-way bound to the control. The container goes onto
 * the canvas unless isNotInCanvas is set, and the add is logged through
 * LogAddWidgetEventParamaters. State shared across calls includes _addedControlNames, the
 * isInControlCopyPaste flag, CurrentDashboardReport and MainWindow.TotalControls.
 */
namespace DashboardApplication
{
    using System;
    using System.Linq;
    using System.Windows.Controls;
    using DashboardApplication.DesignLayout;
    using Modules.Controls;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Report;
    using System.Windows;
    using System.Windows.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    using CustomControls;

    public partial class DashboardDesigner : UserControl, IDisposable
    {
        /// <summary>
        /// Adds the pivot grid.
        /// </summary>
        /// <param name="tileInformation">The tile information.</param>
        /// <param name="controlName">Name of the control.</param>
        /// <param name="oldName">The old name.</param>
        /// <param name="displayName">The display name.</param>
        /// <param name="id">The widget id.</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="columnSpan">The column span.</param>
        /// <param name="label">The label.</param>
        /// <param name="dashboardPivotGrid">The dashboard pivot grid.</param>
        /// <param name="clonedRelationalReport">The cloned relational report.</param>
        /// <param name="controlOrigin">The control origin.</param>
        /// <param name="isNotInCanvas">if set to <c>true</c> [is not in canvas].</param>
        /// <returns></returns>
        public DashboardControlsContainer AddPivotGrid(TileInformation tileInformation, string controlName, string oldName, string displayName, Guid id, int rowSpan, int columnSpan, LabelSettings label, DashboardPivotGrid dashboardPivotGrid, RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            // The name is chosen in this order: oldName, then controlName, then a fresh name from
            // GetDashboardItemName for the pivot grid type. For example, an empty oldName with
            // controlName "Sales" gives "Sales", and if both are empty a name is generated.
            string dashboardItemName = string.IsNullOrEmpty(oldName) ? string.IsNullOrEmpty(controlName) ? GetDashboardItemName(ControlTypeConstants.PivotGrid) : controlName : oldName;
            // Only a reused old name is passed to AddDashboardItemName here, so the designer
            // records it as taken; controlName and generated names do not go through this call in
            // this method.
            if(!string.IsNullOrEmpty(oldName))
            {
                AddDashboardItemName(oldName);
            }

            DashboardPivotGrid dashboardItem = null;
            DashboardControlsContainer container = null;

            // This string is the key into _addedControlNames for the number bookkeeping in the
            // UndoRedo path.
            string type = ControlTypeConstants.PivotGrid;

            // An undo/redo request whose control has no DataEngine is treated as New, so a fresh,
            // empty pivot grid is built in place of the passed instance and no report is
            // re-attached.
            if (controlOrigin == ControlOrigin.UndoRedo && dashboardPivotGrid.DataEngine == null)
            {
                controlOrigin = ControlOrigin.New;
            }

            // If a case's preconditions fail, dashboardItem and container stay null; the
            // registration block below is then skipped and only the logging runs.
            switch (controlOrigin)
            {
                case ControlOrigin.New:

                    dashboardItem = new DashboardPivotGrid();
                    dashboardItem.Name = dashboardItemName;
                    dashboardItem.Tag = dashboardItemName;
                    // An empty Guid means no id was supplied, so a new one is generated; a
                    // supplied id is kept, which lets a restored widget keep its identity.
                    dashboardItem.Id = id == Guid.Empty ? Guid.NewGuid() : id;

                    container = GetDashboardContainer(tileInformation, dashboardItem, rowSpan, columnSpan, label);
                    // Only the New path calls this, and it does so with the resolved name after
                    // the container has been built.
                    ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                    break;

                case ControlOrigin.Saved:

                    if (dashboardPivotGrid != null)
                    {
                        dashboardItem = dashboardPivotGrid;
                        // The loaded control keeps its own name and id. The tile is replaced by
                        // the canvas's tile at the same row and column, so the container works
                        // with the canvas's tile object rather than the one passed in.
                        tileInformation = this.DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);
                        container = GetDashboardContainer(tileInformation, dashboardItem, rowSpan, columnSpan, label);
                    }
                    
                    break;

                case ControlOrigin.UndoRedo:

                    if (dashboardPivotGrid != null)
                    {
                        dashboardItem = dashboardPivotGrid;
                        dashboardItem.Name = dashboardItemName;
                        dashboardItem.Tag = dashboardItemName;
                        dashboardItem.Id = id == Guid.Empty ? Guid.NewGuid() : id;

                        // This marks the lowest unused number for this control type. The loop
                        // tries 1 to Count+1, and a collection of Count entries cannot hold all
                        // Count+1 values, so one is always found. For example, with {1,2,4}, Count
                        // is 3, i runs from 1 to 4, and 3 is added.
                        if (_addedControlNames.ContainsKey(type))
                        {
                            for (int i = 1; i <= _addedControlNames[type].Count + 1; i++)
                            {
                                if (!_addedControlNames[type].Contains(i))
                                {
                                    _addedControlNames[type].Add(i);

                                    break;
                                }
                            }
                        }

                        // The report passed in joins the control's own report collection and is
                        // made active under the widget name. NotifyActiveColumnChanged is then
                        // called with the control's data engine and that report.
                        dashboardItem.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                        dashboardItem.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                        NotifyActiveColumnChanged(dashboardItem.DataEngine, dashboardItem.CurrentDashboardReport, null);
                        container = GetDashboardContainer(tileInformation, dashboardItem, rowSpan, columnSpan, label);
                    }
                    
                    break;

                case ControlOrigin.Cloned:

                    if (dashboardPivotGrid != null && tileInformation != null)
                    {
                        // The source's parent container is looked up so the code can tell whether
                        // the source widget currently sits on this canvas.
                        DashboardControlsContainer dbSelectedContainer = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardPivotGrid);
                        bool containsCanvasDbWidget = this.DesignCanvas.Children.Contains(dbSelectedContainer);
                        // Because && binds tighter than ||, the control is cloned when its
                        // container is on this canvas, or whenever isInControlCopyPaste is set;
                        // otherwise the passed instance itself is used in the new container.
                        dashboardItem = dbSelectedContainer != null && containsCanvasDbWidget || isInControlCopyPaste ? dashboardPivotGrid.Clone() as DashboardPivotGrid : dashboardPivotGrid;
                        // The flag is reset right after it is read, so a later Cloned add clones
                        // only on canvas membership unless the flag is set again.
                        isInControlCopyPaste = false;
                        dashboardItem.Name = dashboardItemName;
                        dashboardItem.Tag = dashboardItemName;
                        dashboardItem.Id = id == Guid.Empty ? Guid.NewGuid() : id;
                        // This can only switch EnableAssignData on, never off. It becomes true
                        // when the main window's selected tab is a DesignerTabItem of type
                        // DashboardDesigner, and otherwise keeps its current value.
                        if (!dashboardItem.EnableAssignData)
                        {
                            dashboardItem.EnableAssignData = this.MainWindow.DesignerTab != null && this.MainWindow.DesignerTab.SelectedItem != null && this.MainWindow.DesignerTab.SelectedItem is DesignerTabItem && (this.MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner ? true : dashboardItem.EnableAssignData;
                        }

                        if (dashboardItem.DataEngine != null && clonedRelationalReport != null)
                        {
                            // The report is cloned and renamed to the widget name, so the new
                            // widget does not share a report object or name with its source.
                            var report = clonedRelationalReport.Clone() as RelationalReport;
                            report.ReportName = dashboardItemName;

                            // The report is added only when no report with this name exists, so
                            // repeating the add keeps a single entry under the name.
                            if (dashboardItem.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                            {
                                dashboardItem.CurrentDashboardReport.Reports.Add(report);
                            }
                            dashboardItem.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                            NotifyActiveColumnChanged(dashboardItem.DataEngine, dashboardItem.CurrentDashboardReport, null);
                        }

                        container = GetDashboardContainer(tileInformation, dashboardItem, rowSpan, columnSpan, label);
                    }
                    break;

            }

            // Registration runs only when a case has produced both the control and its container.
            if (dashboardItem != null && container != null)
            {
                // A new name is registered with AddControlCanvas when placed on the canvas and
                // with AddControl when not. An already known name is passed to AddControl again
                // only in the off-canvas case; on the canvas nothing is re-registered.
                if (!CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                {
                    if (!isNotInCanvas)
                    {
                        CurrentDashboardReport.AddControlCanvas(dashboardItemName, (DashboardControl)dashboardItem);
                    }
                    else
                    {
                        CurrentDashboardReport.AddControl(dashboardItemName, (DashboardControl)dashboardItem);
                    }
                }
                else if (isNotInCanvas)
                {
                    CurrentDashboardReport.AddControl(dashboardItemName, (DashboardControl)dashboardItem);
                }

                // The control's reports are lifted into the designer-level list. Names already
                // present are skipped, as are names with no entry in WidgetCollection, so only
                // reports of registered widgets are copied.
                if (dashboardItem.CurrentDashboardReport != null && dashboardItem.CurrentDashboardReport.Reports.Count > 0)
                {
                    foreach (var reports in dashboardItem.CurrentDashboardReport.Reports)
                    {
                        if (!CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName)))
                        {
                            if (CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                            {
                                CurrentDashboardReport.Reports.Add(reports);
                            }
                        }
                    }
                }

                // An existing ContainerItem with the same name is reused. Otherwise a new one is
                // created, with origin New when off canvas and the display name falling back to
                // the widget name.
                ContainerItem widgetItem = !CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName) ? GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName) : CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName);

                // The same test is repeated and nothing is added in between, so it is true exactly
                // when widgetItem was just created. Only new items get typed and listed.
                if (!CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                {
                    widgetItem.ControlType = ControlTypeConstants.PivotGrid;
                    widgetItem.SubControlType = ControlTypeConstants.PivotGrid;
                    widgetItem.LabelSettings = label;
                    widgetItem.IsControlConfigured = dashboardItem.IsControlConfigured;
                    widgetItem.SubControlType = ControlTypeConstants.PivotGrid;

                    CurrentDashboardReport.Controls.Add(widgetItem);

                    // OrderedWidgets is emptied here and reassigned below, so it never keeps
                    // entries from a previous add.
                    MainWindow.OrderedWidgets.Clear();

                    // The same-name check keeps TotalControls free of duplicates when a name
                    // already exists there.
                    if (!MainWindow.TotalControls.Any(i => i.Name.Equals(widgetItem.Name)))
                    {
                        MainWindow.TotalControls.Add(widgetItem);
                    }

                    // TotalControls is rebuilt in DisplayName order through OrderedWidgets, which
                    // leaves both lists holding the same sorted items. For example, "Sales" added
                    // to ["Orders", "Trend"] yields ["Orders", "Sales", "Trend"].
                    MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                    MainWindow.TotalControls.Clear();
                    MainWindow.OrderedWidgets.ForEach(i => { MainWindow.TotalControls.Add(i); });
                }

                // The two-way bindings keep the control's DisplayName and IsControlConfigured in
                // step with the ContainerItem, so an edit on either side reaches the other.
                dashboardItem.SetBinding(DashboardControl.DisplayNameProperty, new Binding("DisplayName") { Source = widgetItem, Mode = BindingMode.TwoWay });
                dashboardItem.SetBinding(DashboardControl.IsControlConfiguredProperty, new Binding("IsControlConfigured") { Source = widgetItem, Mode = BindingMode.TwoWay });
                container.ControlName = dashboardItemName;

                // Container properties are bound to the same ContainerItem, so the container, the
                // control and the listed item all track one source.
                BindContainerPropertiesWithContainerItem(container, widgetItem);

                // When AddChildren returns false, the name is released and the control is removed
                // from the report, but the container is still returned to the caller. Off-canvas
                // adds skip placement entirely.
                if (!isNotInCanvas && !DesignCanvas.AddChildren(container, tileInformation))
                {
                    RemoveDashboardItemName(dashboardItemName);
                    CurrentDashboardReport.RemoveControl(dashboardItemName);
                }
            }

            // Logging runs even when no control was built. The logged origin is the one after the
            // UndoRedo-to-New switch above.
            LogAddWidgetEventParamaters(controlOrigin, dashboardItem, rowSpan, columnSpan, label, tileInformation);

            return container;
        }

        /// <summary>
        /// Logs the add control event parameters.
        /// </summary>
        /// <param name="controlOrigin">The control origin.</param>
        /// <param name="dashboardControl">The dashboard control.</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="columnSpan">The column span.</param>
        /// <param name="label">The label.</param>
        /// <param name="tileInformation">The tile information.</param>
        private static void LogAddWidgetEventParamaters(ControlOrigin controlOrigin, DashboardDataControl dashboardControl, int rowSpan, int columnSpan, LabelSettings label, TileInformation tileInformation)
        {
            // Entries are added to the logger's shared parameter dictionary and then sent as one
            // event by LogEvent at the end.
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Added Type", controlOrigin.ToString());
            // Widget fields are logged only for a real control; Tag is read with ToString, so it
            // is expected to hold a value whenever a control is passed.
            if (dashboardControl != null)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Widget Name", dashboardControl.Name);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Widget Type", dashboardControl.ControlType);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Widget Tag", dashboardControl.Tag.ToString());
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Widget Guid", dashboardControl.Id.ToString());
            }
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Row span", rowSpan.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Column span", columnSpan.ToString());
            if (dashboardControl != null)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Add("IsConfigured", dashboardControl.IsControlConfigured.ToString());
            }
            // The label and tile are serialized to JSON with Newtonsoft, so each whole settings
            // object goes into the log as a single string.
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Label Settings", Newtonsoft.Json.JsonConvert.SerializeObject(label));
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Tile Information", Newtonsoft.Json.JsonConvert.SerializeObject(tileInformation));
            DesignerLogManager.EventLogger.LogEvent("A widget is added to the design canvas", DesignerLogManager.EventLogger.Module.DesignCanvas);
        }

        /// <summary>
        /// Adds the ej check box control.
        /// </summary>
        /// <param name="tileInformation">The tile information.</param>
        /// <param name="controlName">Name of the control.</param>
        /// <param name="oldName">The old name.</param>
        /// <param name="displayName">The display name.</param>
        /// <param name="id">The widget id.</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="columnSpan">The column span.</param>
        /// <param name="label">The label.</param>
        /// <param name="frameType">Type of the frame.</param>
        /// <param name="dashboardEjCheckBox">The dashboard ej check box.</param>
        /// <param name="clonedRelationalReport">The cloned relational report.</param>
        /// <param name="controlOrigin">The control origin.</param>
        /// <param name="isNotInCanvas">if set to <c>true</c> [is not in canvas].</param>
        /// <returns></returns>
        public DashboardControlsContainer AddEjCheckBoxControl(TileInformation tileInformation, string controlName, string oldName, string displayName, Guid id, int rowSpan, int columnSpan, LabelSettings label, string frameType, DashboardEjCheckBox dashboardEjCheckBox, RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            string dashboardItemName;

            // The name precedence matches the pivot grid. frameType is read only when both oldName
            // and controlName are empty: "CheckBox" draws from the EjCheckBox name sequence, and
            // any other value draws from the EjRadioButton sequence.
            if (string.IsNullOrEmpty(oldName))
            {
                dashboardItemName = string.IsNullOrEmpty(controlName) ? frameType.Equals("CheckBox") ? GetDashboardItemName(ControlTypeConstants.EjCheckBox) : GetDashboardItemName(ControlTypeConstants.EjRadioButton) : controlName;
            }
            else
            {
                dashboardItemName = oldName;
                // A reused old name is recorded as taken before any control is built.
                AddDashboardItemName(oldName);
            }

            // As with the pivot grid, an undo/redo control with no DataEngine is rebuilt as a new,
            // empty control.
            if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjCheckBox.DataEngine == null)
            {
                controlOrigin = ControlOrigin.New;
            }

            DashboardEjCheckBox dashboardItem = null;
            DashboardControlsContainer container = null;

            // Numbers are tracked under the EjCheckBox key in the UndoRedo path, including for
            // widgets shown as radio buttons.
            string type = ControlTypeConstants.EjCheckBox;

            switch (controlOrigin)
            {
                case ControlOrigin.New:

                    dashboardItem = new DashboardEjCheckBox();
                    dashboardItem.Name = dashboardItemName;
                    dashboardItem.Tag = dashboardItemName;
                    dashboardItem.Id = id == Guid.Empty ? Guid.NewGuid() : id;
                    // A new control's header starts as its widget name.
                    dashboardItem.HeaderText = dashboardItemName;
                    // The mode comes from the passed control when one is given; otherwise it comes
                    // from frameType. For example, frameType "RadioButton" with no control passed
                    // gives true.
                    dashboardItem.ShowAsRadioButton = dashboardEjCheckBox != null ? dashboardEjCheckBox.ShowAsRadioButton : frameType.Equals("RadioButton");
                    container = GetDashboardContainer(tileInformation, dashboardItem, rowSpan, columnSpan, label);
                    ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                    break;

                case ControlOrigin.Saved:

                    if (dashboardEjCheckBox != null)
                    {
                        dashboardItem = dashboardEjCheckBox;
                        // As with the pivot grid, a saved control keeps its own name and id, and
                        // only the tile is swapped for the canvas's tile at that row and column.
                        tileInformation = this.DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);
                        container = GetDashboardContainer(tileInformation, dashboardItem, rowSpan, columnSpan, label);
                    }

                    break;

                case ControlOrigin.UndoRedo:

                    if (dashboardEjCheckBox != null)
                    {
                        dashboardItem = dashboardEjCheckBox;
                        dashboardItem.Name = dashboardItemName;
                        dashboardItem.Tag = dashboardItemName;
                        dashboardItem.Id = id == Guid.Empty ? Guid.NewGuid() : id;

                        if (_addedControlNames.ContainsKey(type))
                        {
                            for (int i = 1; i <= _addedControlNames[type].Count + 1; i++)
                            {
                                if (!_addedControlNames[type].Contains(i))
                                {
                                    // This takes the lowest free number, using the same pigeonhole
                                    // bound as the pivot grid loop, so exactly one number is
                                    // added.
                                    _addedControlNames[type].Add(i);

                                    break;
                                }
                            }
                        }

                        // The passed report is attached and made active under the widget name
                        // before the container is built.
                        dashboardItem.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                        dashboardItem.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                        NotifyActiveColumnChanged(dashboardItem.DataEngine, dashboardItem.CurrentDashboardReport, null);
                        container = GetDashboardContainer(tileInformation, dashboardItem, rowSpan, columnSpan, label);
                    }

                    break;

                case ControlOrigin.Cloned:

                    if (dashboardEjCheckBox != null && tileInformation != null)
                    {
                        DashboardControlsContainer dbSelectedContainer = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjCheckBox);
                        bool containsCanvasDbWidget = this.DesignCanvas.Children.Contains(dbSelectedContainer);
                        // Cloning follows the same rule as the pivot grid: the control is cloned
                        // when its container is on this canvas or the copy-paste flag is set, and
                        // otherwise the instance is reused.
                        dashboardItem = dbSelectedContainer != null && containsCanvasDbWidget || isInControlCopyPaste ? dashboardEjCheckBox.Clone() as DashboardEjCheckBox : dashboardEjCheckBox;
                        // The source's radio button mode is copied onto the result explicitly, so
                        // a clone shows the same mode as the widget it came from.
                        dashboardItem.ShowAsRadioButton = dashboardEjCheckBox.ShowAsRadioButton;
                        isInControlCopyPaste = false;
                        dashboardItem.Name = dashboardItemName;
                        dashboardItem.Tag = dashboardItemName;
                        dashboardItem.Id = id == Guid.Empty ? Guid.NewGuid() : id;
                        if (!dashboardItem.EnableAssignData)
                        {
                            // This only sets the flag to true when the DashboardDesigner tab is
                            // selected; it never clears it.
                            dashboardItem.EnableAssignData = this.MainWindow.DesignerTab != null && this.MainWindow.DesignerTab.SelectedItem != null && this.MainWindow.DesignerTab.SelectedItem is DesignerTabItem && (this.MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner ? true : dashboardItem.EnableAssignData;
                        }

                        if (dashboardItem.DataEngine != null && clonedRelationalReport != null)
                        {
                            // A renamed clone of the report is attached only if no report with
                            // that name exists yet; it is then made active and announced.
                            var report = clonedRelationalReport.Clone() as RelationalReport;
                            report.ReportName = dashboardItemName;

                            if (dashboardItem.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                            {
                                dashboardItem.CurrentDashboardReport.Reports.Add(report);
                            }
                            dashboardItem.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                            NotifyActiveColumnChanged(dashboardItem.DataEngine, dashboardItem.CurrentDashboardReport, null);
                        }

                        container = GetDashboardContainer(tileInformation, dashboardItem, rowSpan, columnSpan, label);
                    }
                    break;

            }

            if (dashboardItem != null && container != null)
            {
                // The registration rules match the pivot grid: the first registration follows
                // canvas placement, and a known name is re-added only off canvas.
                if (!CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                {
                    if (!isNotInCanvas)
                    {
                        CurrentDashboardReport.AddControlCanvas(dashboardItemName, (DashboardControl)dashboardItem);
                    }
                    else
                    {
                        CurrentDashboardReport.AddControl(dashboardItemName, (DashboardControl)dashboardItem);
                    }
                }
                else if(isNotInCanvas)
                {
                    CurrentDashboardReport.AddControl(dashboardItemName, (DashboardControl)dashboardItem);
                }

                if (dashboardItem.CurrentDashboardReport != null && dashboardItem.CurrentDashboardReport.Reports.Count > 0)
                {
                    foreach (var reports in dashboardItem.CurrentDashboardReport.Reports)
                    {
                        // Only reports that are missing by name from the designer list and have an
                        // entry in WidgetCollection are copied up.
                        if (!CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName)))
                        {
                            if (CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                            {
                                CurrentDashboardReport.Reports.Add(reports);
                            }
                        }
                    }
                }

                // An existing ContainerItem is reused by name; a new one gets origin New when off
                // canvas and falls back to the widget name for display.
                ContainerItem widgetItem = !CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName) ? GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName) : CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName);

                if (!CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                {
                    // ControlType is EjCheckBox in both modes, and only SubControlType below tells
                    // check box and radio button apart.
                    widgetItem.ControlType = ControlTypeConstants.EjCheckBox;
                    widgetItem.LabelSettings = label;
                    widgetItem.IsControlConfigured = dashboardItem.IsControlConfigured;
                    // For example, a control with ShowAsRadioButton set is listed with
                    // SubControlType EjRadioButton.
                    widgetItem.SubControlType = dashboardItem.ShowAsRadioButton ? ControlTypeConstants.EjRadioButton : ControlTypeConstants.EjCheckBox;

                    CurrentDashboardReport.Controls.Add(widgetItem);

                    MainWindow.OrderedWidgets.Clear();

                    if (!MainWindow.TotalControls.Any(i => i.Name.Equals(widgetItem.Name)))
                    {
                        MainWindow.TotalControls.Add(widgetItem);
                    }

                    // TotalControls is rebuilt sorted by DisplayName through OrderedWidgets, as in
                    // the pivot grid path.
                    MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                    MainWindow.TotalControls.Clear();
                    MainWindow.OrderedWidgets.ForEach(i => { MainWindow.TotalControls.Add(i); });
                }

                // Two-way bindings tie the control's display name and configured flag to the
                // ContainerItem.
                dashboardItem.SetBinding(DashboardControl.DisplayNameProperty, new Binding("DisplayName") { Source = widgetItem, Mode = BindingMode.TwoWay });
                dashboardItem.SetBinding(DashboardControl.IsControlConfiguredProperty, new Binding("IsControlConfigured") { Source = widgetItem, Mode = BindingMode.TwoWay });
                container.ControlName = dashboardItemName;

                BindContainerPropertiesWithContainerItem(container, widgetItem);

                // A failed canvas placement releases the name and removes the control from the
                // report, while the container is still returned.
                if (!isNotInCanvas && !DesignCanvas.AddChildren(container, tileInformation))
                {
                    RemoveDashboardItemName(dashboardItemName);
                    CurrentDashboardReport.RemoveControl(dashboardItemName);
                }

                // Unlike the pivot grid, this add is logged only when both the control and the
                // container were produced.
                LogAddWidgetEventParamaters(controlOrigin, dashboardItem, rowSpan, columnSpan, label, tileInformation);
            }

            return container;
        }
    }
}
