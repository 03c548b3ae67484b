/*
 * Places list-box or filter-combo widgets and card widgets on the dashboard designer canvas and
 * registers them with the designer's current dashboard report. Each method first settles a unique
 * item name, then builds or reuses the control according to its origin (new, saved, undo/redo or
 * cloned) and wraps it in a container for the target tile. A shared tail registers the control and
 * its reports, creates or reuses the container item, binds the control's display name and
 * configured state to that item, and adds the container to the canvas. If the canvas rejects the
 * container, the name and control registration are rolled back.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;


namespace DashboardApplication
{
    #region DashboardDesigner
    /// <summary>
    /// Represents the dashboard designer.
    /// </summary>
    public partial class DashboardDesigner : UserControl
    {
        #region Methods

        /// <summary>
        /// Adds the ej list box control.
        /// </summary>
        /// <param name="tileInformation">The tile information.</param>
        /// <param name="oldName">The old name.</param>
        /// <param name="controlName">The control name.</param>
        /// <param name="id">The id.</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="columnSpan">The column span.</param>
        /// <param name="label">The label.</param>
        /// <param name="dashboardEjListBox">The dashboard ej list box.</param>
        /// <param name="clonedRelationalReport">The cloned relational report.</param>
        /// <param name="controlOrigin">Origin of the control.</param>
        /// <returns>The dashboard controls container.</returns>
        public DashboardControlsContainer AddEjListBoxControl(TileInformation tileInformation, string oldName,
            string controlName, string displayName, Guid id, int rowSpan, int columnSpan, LabelSettings label, DashboardEjListBox dashboardEjListBox,
            RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas, string controlType = ControlTypeConstants.EjListBox)
        {
            // The item name becomes the control's Name and Tag and the key for reports, added
            // controls and container items, so every later step depends on it being settled here.
            var dashboardItemName = string.Empty;

            // A non-empty oldName takes priority over controlName. Without either, a fresh name is
            // generated for the control type.
            if (string.IsNullOrEmpty(oldName))
                dashboardItemName = string.IsNullOrEmpty(controlName)
                    ? GetDashboardItemName(controlType)
                    : controlName;
            else
            {
                dashboardItemName = oldName;
                // Reusing a previous name must re-register it, so that generated names for later
                // widgets do not collide with it.
                AddDashboardItemName(oldName);
            }

            DashboardEjListBox ejListBoxControl = null;
            DashboardControlsContainer dashBoardContainer = null;
            // The control type doubles as the key into _addedControlNames when an undone widget's
            // index is restored.
            string widgetname = controlType;
            // An undo/redo request whose control has no data engine has no data to restore, so it
            // is handled as a brand-new widget.
            if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjListBox.DataEngine == null)
                controlOrigin = ControlOrigin.New;
            switch (controlOrigin)
            {
                case ControlOrigin.New:
                    // A single method serves both widget kinds: the filter-combo type builds a
                    // DashboardEjFilterComboBox and any other type builds a plain list box.
                    ejListBoxControl = controlType == ControlTypeConstants.EjFilterCombo ? new DashboardEjFilterComboBox() : new DashboardEjListBox();
                    ejListBoxControl.Name = dashboardItemName;
                    ejListBoxControl.Tag = dashboardItemName;
                    // A supplied id is kept, which preserves identity across reloads. Guid.Empty
                    // means none was supplied, so a new one is generated.
                    ejListBoxControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                    dashBoardContainer = GetDashboardContainer(tileInformation, ejListBoxControl, rowSpan, columnSpan, label);
                    // Report elements left under this name by an earlier widget are cleared, so
                    // the new widget does not inherit them.
                    ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                    break;

                // A saved control is reused as is. If it is null, the control and container stay
                // null and the shared tail below is skipped.
                case ControlOrigin.Saved:
                    if (dashboardEjListBox != null)
                    {
                        ejListBoxControl = dashboardEjListBox;
                        // The tile is looked up again on this designer's canvas by row and column,
                        // because the incoming tile information may not belong to this canvas.
                        tileInformation = DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);

                        dashBoardContainer = GetDashboardContainer(tileInformation, ejListBoxControl, rowSpan, columnSpan, label);
                    }
                    break;

                // The control from the undo stack is reused and renamed to the resolved item name,
                // with its id restored or regenerated.
                case ControlOrigin.UndoRedo:
                    if (dashboardEjListBox != null)
                    {
                        ejListBoxControl = dashboardEjListBox;
                        ejListBoxControl.Name = dashboardItemName;
                        ejListBoxControl.Tag = dashboardItemName;
                        ejListBoxControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        if (_addedControlNames.ContainsKey(widgetname))
                        {
                            // This finds the smallest index from 1 to Count+1 that is not yet
                            // taken and re-adds it. For example, taken indices {1, 3} give Count
                            // 2, so i runs 1..3: 1 is present and 2 is added. The range goes to
                            // Count+1 so that a full set such as {1, 2} still yields 3.
                            for (int i = 1; i <= _addedControlNames[widgetname].Count + 1; i++)
                            {
                                if (!_addedControlNames[widgetname].Contains(i))
                                {
                                    _addedControlNames[widgetname].Add(i);
                                    break;
                                }
                            }
                        }
                        // The report saved with the undone widget is put back in the control's own
                        // report collection and activated by item name, so the name must match
                        // that report's name.
                        ejListBoxControl.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                        ejListBoxControl.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                        this.NotifyActiveColumnChanged(ejListBoxControl.DataEngine, ejListBoxControl.CurrentDashboardReport);

                        dashBoardContainer = GetDashboardContainer(tileInformation, ejListBoxControl, rowSpan, columnSpan, label);
                    }
                    break;

                // A clone is only produced when a tile is given. Otherwise nothing is added and
                // null is returned.
                case ControlOrigin.Cloned:
                    if (dashboardEjListBox != null && tileInformation != null)
                    {

                        DashboardControlsContainer dashboardControlsContainer = DesignLayout.ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjListBox);
                        bool isAvilableInCanvasch = this.DesignCanvas.Children.Contains(dashboardControlsContainer);
                        // If the source control still sits in a container on this canvas, or a
                        // copy-paste is in progress, it is cloned so the original stays in place.
                        // A detached control is moved as is.
                        ejListBoxControl = (dashboardControlsContainer != null && isAvilableInCanvasch || isInControlCopyPaste)
                            ? (dashboardEjListBox.Clone() as DashboardEjListBox)
                            : dashboardEjListBox;
                        // The copy-paste flag is cleared after one use, so it affects only this
                        // single add.
                        isInControlCopyPaste = false;
                        ejListBoxControl.Name = dashboardItemName;
                        ejListBoxControl.Tag = dashboardItemName;
                        ejListBoxControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        // This only ever turns EnableAssignData on. Because of operator
                        // precedence, the trailing "|| EnableAssignData" is false inside this
                        // branch, so the result is true only when the selected designer tab is a
                        // DesignerTabItem showing the dashboard designer.
                        if (!ejListBoxControl.EnableAssignData)
                            ejListBoxControl.EnableAssignData = MainWindow.DesignerTab != null &&
                                                                        MainWindow.DesignerTab.SelectedItem != null &&
                                                                        (MainWindow.DesignerTab.SelectedItem is DesignerTabItem &&
                                                                        (MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner) ||
                                                                        ejListBoxControl.EnableAssignData;

                        if (ejListBoxControl.DataEngine != null && clonedRelationalReport != null)
                        {
                            // The supplied report is copied and renamed to the new item name. This
                            // way the clone does not share or rename the source widget's report.
                            RelationalReport cloneReport = clonedRelationalReport.Clone() as RelationalReport;
                            cloneReport.ReportName = dashboardItemName;

                            // The report is only added if the name is free, which avoids a
                            // duplicate report when the clone already carries one under this name.
                            if (ejListBoxControl.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                            {
                                ejListBoxControl.CurrentDashboardReport.Reports.Add(cloneReport);
                            }

                            ejListBoxControl.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                            this.NotifyActiveColumnChanged(ejListBoxControl.DataEngine, ejListBoxControl.CurrentDashboardReport);
                        }

                        dashBoardContainer = GetDashboardContainer(tileInformation, ejListBoxControl, rowSpan, columnSpan, label);
                    }
                    break;
            }

            // From here on the steps are shared by every origin. They run only when a control and
            // its container were both produced.
            if (ejListBoxControl != null && dashBoardContainer != null)
            {
                // A name not yet in AddedControls goes to the canvas collection, or to the plain
                // collection when the widget is kept off the canvas. A known name is re-added only
                // in the off-canvas case.
                if (!this.CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                {
                    if (!isNotInCanvas)
                    {
                        this.CurrentDashboardReport.AddControlCanvas(dashboardItemName, ejListBoxControl);
                    }
                    else
                    {
                        this.CurrentDashboardReport.AddControl(dashboardItemName, ejListBoxControl);
                    }
                }
                else if (isNotInCanvas)
                    this.CurrentDashboardReport.AddControl(dashboardItemName, ejListBoxControl);
                if (ejListBoxControl.CurrentDashboardReport != null && ejListBoxControl.CurrentDashboardReport.Reports.Count > 0)
                {
                    foreach (var reports in ejListBoxControl.CurrentDashboardReport.Reports)
                    {
                        // A report from the control is copied into the designer's report only if
                        // no report has that name yet and the name belongs to a registered widget.
                        // This keeps duplicates and unrelated reports out.
                        if (!CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName)) && CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                        {
                            CurrentDashboardReport.Reports.Add(reports);
                        }
                    }
                }


                // An existing container item with this name is reused, which keeps its settings.
                // Otherwise a new one is built, with the display name falling back to the item
                // name. Widgets kept off the canvas are always built as if new.
                var containerItem = !CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName)
                    ? GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName)
                    : CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName);

                // The same name check is made again. When the item is still absent, it is filled
                // in and registered in the report's Controls and the window's widget list.
                if (!CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                {
                    containerItem.ControlType = controlType;
                    containerItem.LabelSettings = label;

                    containerItem.IsControlConfigured = ejListBoxControl.IsControlConfigured;
                    containerItem.SubControlType = controlType;
                    CurrentDashboardReport.Controls.Add(containerItem);

                    // TotalControls is cleared and refilled rather than replaced, so whatever
                    // holds that collection instance sees the new order. For example, existing
                    // items "Beta" and "Gamma" plus a new "Alpha" end up ordered Alpha, Beta,
                    // Gamma by display name.
                    MainWindow.OrderedWidgets.Clear();
                    if (!MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name)))
                        MainWindow.TotalControls.Add(containerItem);
                    MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                    MainWindow.TotalControls.Clear();
                    MainWindow.OrderedWidgets.ForEach(i => MainWindow.TotalControls.Add(i));
                }

                // Two-way bindings keep the control's display name and configured flag in step
                // with the container item, in both directions.
                ejListBoxControl.SetBinding(DashboardEjListBox.DisplayNameProperty, new Binding("DisplayName") { Source = containerItem, Mode = BindingMode.TwoWay });
                dashBoardContainer.ControlName = dashboardItemName;
                ejListBoxControl.SetBinding(DashboardEjListBox.IsControlConfiguredProperty, new Binding("IsControlConfigured") { Source = containerItem, Mode = BindingMode.TwoWay });
                BindContainerPropertiesWithContainerItem(dashBoardContainer, containerItem);
                // Adding to the canvas is attempted only for on-canvas widgets. If the canvas
                // refuses the tile, the name reservation and the report registration are undone,
                // but the container is still returned.
                if (!isNotInCanvas && !DesignCanvas.AddChildren(dashBoardContainer, tileInformation))
                {
                    RemoveDashboardItemName(dashboardItemName);
                    this.CurrentDashboardReport.RemoveControl(dashboardItemName);
                }
                // Logging happens only after a control and container were produced, so nothing is
                // logged for a skipped add.
                LogAddWidgetEventParamaters(controlOrigin, ejListBoxControl, rowSpan, columnSpan, label, tileInformation);
            }
            // The result is null when a saved, undo/redo or cloned add had no source control, or
            // when a clone had no tile.
            return dashBoardContainer;
        }

        /// <summary>
        /// Adds the ej card control.
        /// </summary>
        /// <param name="tileInformation">The tile information.</param>
        /// <param name="controlName">Name of the control.</param>
        /// <param name="oldName">The old name.</param>
        /// <param name="id">The id.</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="columnSpan">The column span.</param>
        /// <param name="label">The label.</param>
        /// <param name="dashboardEjCard">The dashboard ej card.</param>
        /// <param name="clonedRelationalReport">The cloned relational report.</param>
        /// <param name="controlOrigin">Origin of the control.</param>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public DashboardControlsContainer AddEjCardControl(TileInformation tileInformation, string controlName,
            string oldName, string displayName, Guid id, int rowSpan, int columnSpan, LabelSettings label,
            DashboardEjCard dashboardEjCard, RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            var dashboardItemName = string.Empty;

            // Unlike the list box path, an explicit card name is first passed through
            // VersionCompatibility.UpdateControlName before use.
            if (string.IsNullOrEmpty(oldName))
                dashboardItemName = string.IsNullOrEmpty(controlName)
                    ? GetDashboardItemName(ControlTypeConstants.EjCard)
                    : VersionCompatibility.UpdateControlName(controlName);
            else
            {
                dashboardItemName = oldName;

                AddDashboardItemName(oldName);
            }
            // As with list boxes, an undo/redo card with no data engine is rebuilt as a new card.
            if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjCard.DataEngine == null)
                controlOrigin = ControlOrigin.New;
            DashboardEjCard ejCardControl = null;
            DashboardControlsContainer dashBoardContainer = null;
            string widgetname = ControlTypeConstants.EjCard;

            switch (controlOrigin)
            {
                case ControlOrigin.New:
                    ejCardControl = new DashboardEjCard();
                    ejCardControl.Name = dashboardItemName;
                    ejCardControl.Tag = dashboardItemName;
                    ejCardControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                    dashBoardContainer = GetDashboardContainer(tileInformation, ejCardControl, rowSpan, columnSpan, label);
                    // A new card starts without a header and is marked as the default card.
                    dashBoardContainer.ShowHeader = false;
                    ejCardControl.isDefaultCard = true;
                    break;

                // When a saved card's stored name differs from the resolved name, its report is
                // found by the old name and renamed first, then the card's Name and Tag. This
                // keeps the card's name and its report's name matching.
                case ControlOrigin.Saved:
                    if (dashboardEjCard != null)
                    {
                        //Update name in widget and report
                        if (dashboardItemName != dashboardEjCard.Name)
                        {
                            dashboardEjCard.CurrentDashboardReport.Reports.FindReportByName(dashboardEjCard.Name).ReportName = dashboardItemName;
                            dashboardEjCard.Name = dashboardItemName;
                            dashboardEjCard.Tag = dashboardItemName;
                        }
                        ejCardControl = dashboardEjCard;
                        tileInformation = DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);
                        dashBoardContainer = GetDashboardContainer(tileInformation, ejCardControl, rowSpan, columnSpan, label);
                        // The saved card is refreshed once it has been placed in its container.
                        ejCardControl.Refresh();
                    }
                    break;

                // This restores the lowest free card index the same way as for list boxes, then
                // re-adds and activates the saved report under the item name.
                case ControlOrigin.UndoRedo:
                    if (dashboardEjCard != null)
                    {
                        ejCardControl = dashboardEjCard;
                        ejCardControl.Name = dashboardItemName;
                        ejCardControl.Tag = dashboardItemName;
                        ejCardControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        //Adding last deleted widget index back to _addedControlNames collection
                        if (_addedControlNames.ContainsKey(widgetname))
                        {
                            for (int i = 1; i <= _addedControlNames[widgetname].Count + 1; i++)
                            {
                                if (!_addedControlNames[widgetname].Contains(i))
                                {
                                    _addedControlNames[widgetname].Add(i);
                                    break;
                                }
                            }
                        }
                        ejCardControl.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                        ejCardControl.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                        this.NotifyActiveColumnChanged(ejCardControl.DataEngine, ejCardControl.CurrentDashboardReport);
                    }
                    // The container is built here even when no card was supplied, unlike the other
                    // origins, which guard this call.
                    dashBoardContainer = GetDashboardContainer(tileInformation, ejCardControl, rowSpan, columnSpan, label);
                    break;

                case ControlOrigin.Cloned:
                    if (dashboardEjCard != null && tileInformation != null)
                    {
                        DashboardControlsContainer dashboardControlsContainer = DesignLayout.ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjCard);
                        bool isAvilableInCanvas = this.DesignCanvas.Children.Contains(dashboardControlsContainer);
                        // A card still on this canvas, or one in a copy-paste, is cloned. A
                        // detached card is moved as is.
                        ejCardControl = (dashboardControlsContainer != null && isAvilableInCanvas || isInControlCopyPaste )
                            ? (dashboardEjCard.Clone() as DashboardEjCard)
                            : dashboardEjCard;
                        isInControlCopyPaste = false;
                        // The flag has just been reset, so the clone always leaves control-design
                        // mode here.
                        ejCardControl.IsInControlDesign = isInControlCopyPaste;
                        // The boolean is passed as lower-case text ("false" at this point) under
                        // the "Responsive" property. This ToLowerInvariant call is what the CA1308
                        // suppression on the method covers.
                        ejCardControl.InjectPropertyToBrowser("Responsive", ejCardControl.IsInControlDesign.ToString().ToLowerInvariant());
                        ejCardControl.Name = dashboardItemName;
                        ejCardControl.Tag = dashboardItemName;
                        ejCardControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        // Same rule as for list boxes: assigning data is enabled only when the
                        // dashboard designer tab is selected.
                        if (!ejCardControl.EnableAssignData)
                            ejCardControl.EnableAssignData = MainWindow.DesignerTab != null &&
                                                        MainWindow.DesignerTab.SelectedItem != null &&
                                                        (MainWindow.DesignerTab.SelectedItem is DesignerTabItem &&
                                                        (MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner) ||
                                                        ejCardControl.EnableAssignData;
                        // The source report is copied under the new name and added only if that
                        // name is free, then activated so the designer tracks the card's active
                        // columns.
                        if (ejCardControl.DataEngine != null && clonedRelationalReport != null)
                        {
                            RelationalReport cloneReport = clonedRelationalReport.Clone() as RelationalReport;
                            cloneReport.ReportName = dashboardItemName;

                            if (ejCardControl.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                            {
                                ejCardControl.CurrentDashboardReport.Reports.Add(cloneReport);
                            }

                            ejCardControl.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                            this.NotifyActiveColumnChanged(ejCardControl.DataEngine, ejCardControl.CurrentDashboardReport);
                        }

                        dashBoardContainer = GetDashboardContainer(tileInformation, ejCardControl, rowSpan, columnSpan, label);
                    }
                    break;
            }

            // From here the shared registration steps mirror the list box method, with the card
            // control type.
            if (ejCardControl != null && dashBoardContainer != null)
            {
                if (!this.CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                {
                    if (!isNotInCanvas)
                    {
                        this.CurrentDashboardReport.AddControlCanvas(dashboardItemName, ejCardControl);
                    }
                    else
                    {
                        this.CurrentDashboardReport.AddControl(dashboardItemName, ejCardControl);
                    }
                }
                else if (isNotInCanvas)
                    this.CurrentDashboardReport.AddControl(dashboardItemName, ejCardControl);
                if (ejCardControl.CurrentDashboardReport != null && ejCardControl.CurrentDashboardReport.Reports.Count > 0)
                {
                    foreach (var reports in ejCardControl.CurrentDashboardReport.Reports)
                    {
                        if (!CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName)) && CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                        {
                            CurrentDashboardReport.Reports.Add(reports);
                        }
                    }
                }


                // The existing container item is reused, or a new one is built, with off-canvas
                // cards created as new and the display name defaulting to the item name.
                var containerItem = !CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName)
                                        ? GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName)
                                        : CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName);

                if (!CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                {
                    containerItem.ControlType = ControlTypeConstants.EjCard;
                    containerItem.SubControlType = ControlTypeConstants.EjCard;
                    containerItem.LabelSettings = label;

                    containerItem.IsControlConfigured = ejCardControl.IsControlConfigured;
                    CurrentDashboardReport.Controls.Add(containerItem);

                    // The window's widget list is rebuilt sorted by display name while the same
                    // TotalControls collection is kept.
                    MainWindow.OrderedWidgets.Clear();
                    if (!MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name)))
                        MainWindow.TotalControls.Add(containerItem);
                    MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                    MainWindow.TotalControls.Clear();
                    MainWindow.OrderedWidgets.ForEach(i => MainWindow.TotalControls.Add(i));
                }
                // Header visibility depends on the supplied card, not on the possibly cloned one.
                // Its report is looked up by the card's Tag, which earlier steps may have set to
                // the new item name.
                if (dashboardEjCard != null && dashboardEjCard.CurrentDashboardReport != null && dashboardEjCard.Tag != null)
                {
                    var report = dashboardEjCard.CurrentDashboardReport.Reports[Convert.ToString(dashboardEjCard.Tag, CultureInfo.InvariantCulture)];
                    // The header shows only when the report has at least one calculation. Clones
                    // keep their current header setting, and a missing report leaves the header
                    // unchanged.
                    if (report != null && controlOrigin != ControlOrigin.Cloned)
                        dashBoardContainer.ShowHeader = report.Calculations.Count != 0;
                }
                else
                    dashBoardContainer.ShowHeader = false;

                // The card's display name and configured flag follow the container item through
                // two-way bindings.
                ejCardControl.SetBinding(DashboardEjCard.DisplayNameProperty,
                    new Binding("DisplayName") { Source = containerItem, Mode = BindingMode.TwoWay });

                ejCardControl.SetBinding(DashboardEjCard.IsControlConfiguredProperty,
                    new Binding("IsControlConfigured") { Source = containerItem, Mode = BindingMode.TwoWay });
                dashBoardContainer.ControlName = dashboardItemName;

                BindContainerPropertiesWithContainerItem(dashBoardContainer, containerItem);

                // If the canvas rejects an on-canvas card, its name reservation and registration
                // are removed, but the container is still returned.
                if (!isNotInCanvas && !DesignCanvas.AddChildren(dashBoardContainer, tileInformation))
                {
                    RemoveDashboardItemName(dashboardItemName);
                    this.CurrentDashboardReport.RemoveControl(dashboardItemName);
                }
            }

            // Unlike the list box method, this logs even when no card or container was produced,
            // so the control passed to the log can be null.
            LogAddWidgetEventParamaters(controlOrigin, ejCardControl, rowSpan, columnSpan, label, tileInformation);
            // The result is null for saved or cloned adds without a source card, or for a clone
            // without a tile.
            return dashBoardContainer;
        }
        #endregion
    }
    #endregion
}
