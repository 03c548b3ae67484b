/*
 * Adds tree map and proportion chart widgets to the designer, building, reusing or copying the
 * control according to its ControlOrigin (New, Saved, UndoRedo or Cloned). Both methods follow the
 * same path. They resolve the item name, obtain a control instance and wrap it with
 * GetDashboardContainer, then register it in CurrentDashboardReport and copy its reports into the
 * dashboard's reports. Next they create or reuse a ContainerItem, bind display name, configured
 * flag and (for charts) series type to it two-way, and place the container on DesignCanvas. Shared
 * state touched along the way includes _addedControlNames, the isInControlCopyPaste flag, which a
 * Cloned call clears, and MainWindow.TotalControls and OrderedWidgets, which are rebuilt in
 * display-name order.
 */
#pragma warning disable 1591
namespace DashboardApplication
#pragma warning restore 1591
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using DashboardApplication.DesignLayout;

    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>

    public partial class DashboardDesigner : System.Windows.Controls.UserControl, IDisposable
    {
        /// <summary>
        /// Adds the ej tree map control.
        /// </summary>
        /// <param name="tileInformation">The tile information.</param>
        /// <param name="controlName">Name of the control.</param>
        /// <param name="oldName">The old name.</param>
        /// <param name="displayName">The Display name.</param>
        /// <param name="id">controlId</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="columnSpan">The column span.</param>
        /// <param name="label">The label.</param>
        /// <param name="dashboardEjTreeMap">The dashboard ej tree map.</param>
        /// <param name="clonedRelationalReport">The cloned relational report.</param>
        /// <param name="controlOrigin">The control origin.</param>
        /// <param name="isNotInCanvas"> Refer whether the control is placed in canvas.</param>
        /// <returns>Added TreeMap Instance.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public DashboardControlsContainer AddEjTreeMapControl(DashboardApplication.DesignLayout.TileInformation tileInformation, string controlName, string oldName, string displayName, Guid id, int rowSpan, int columnSpan, Syncfusion.Dashboard.Base.Serialization.LabelSettings label, DashboardApplication.Modules.Controls.DashboardEjTreeMap dashboardEjTreeMap, Syncfusion.Dashboard.Base.Report.RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            // The name comes from oldName first, then controlName, and only when both are null or
            // empty is a fresh one generated for the tree map type. For example, oldName "" and
            // controlName "TreeMap3" yield "TreeMap3".
            string dashboardItemName = string.IsNullOrEmpty(oldName) ? string.IsNullOrEmpty(controlName) ? this.GetDashboardItemName(DashboardApplication.Modules.Controls.ControlTypeConstants.EjTreeMap) : controlName : oldName;
            // Reusing an old name re-registers it through AddDashboardItemName so the designer
            // counts it as taken again.
            if (!string.IsNullOrEmpty(oldName))
            {
                this.AddDashboardItemName(oldName);
            }

            // An undo/redo request whose control has no data engine is handled as a brand-new
            // control, so the New branch builds a fresh instance and ignores the supplied one.
            if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjTreeMap.DataEngine == null)
            {
                controlOrigin = ControlOrigin.New;
            }

            DashboardApplication.Modules.Controls.DashboardEjTreeMap dashboardEjTreeMapClone = null;
            DashboardApplication.DesignLayout.DashboardControlsContainer dashboardControlsContainer = null;
            string controlType = DashboardApplication.Modules.Controls.ControlTypeConstants.EjTreeMap;
            if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjTreeMap.DataEngine == null)
            {
                controlOrigin = ControlOrigin.New;
            }

            // An origin outside these four cases leaves both the control and the container null,
            // so the tail block is skipped and null is returned.
            switch (controlOrigin)
            {
                case ControlOrigin.New:
                    // A new tree map uses the item name as both Name and Tag. The caller's id is
                    // kept unless it is Guid.Empty, in which case a new Guid is generated.
                    dashboardEjTreeMapClone = new DashboardApplication.Modules.Controls.DashboardEjTreeMap
                    {
                        Name = dashboardItemName,
                        Tag = dashboardItemName,
                        Id = id != Guid.Empty ? id : Guid.NewGuid()
                    };
                    dashboardControlsContainer = this.GetDashboardContainer(tileInformation, dashboardEjTreeMapClone, rowSpan, columnSpan, label);
                    // This runs after the container is built and clears any report elements still
                    // stored under the same item name, so the new widget does not inherit them.
                    this.ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                    break;
                // A saved control is used as supplied. Its tile is looked up again on the canvas
                // by row and column so the container gets the canvas's own tile object. A null
                // control leaves nothing to add.
                case ControlOrigin.Saved:
                    if (dashboardEjTreeMap != null)
                    {
                        dashboardEjTreeMapClone = dashboardEjTreeMap;
                        tileInformation = this.DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);
                        dashboardControlsContainer = this.GetDashboardContainer(tileInformation, dashboardEjTreeMapClone, rowSpan, columnSpan, label);
                    }

                    break;
                // Undo/redo reuses the supplied instance but renames it and gives it the requested
                // id, or a new one when the id is empty.
                case ControlOrigin.UndoRedo:
                    if (dashboardEjTreeMap != null)
                    {
                        dashboardEjTreeMapClone = dashboardEjTreeMap;
                        dashboardEjTreeMapClone.Name = dashboardItemName;
                        dashboardEjTreeMapClone.Tag = dashboardItemName;
                        dashboardEjTreeMapClone.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        // This reserves the lowest positive number missing from the entries
                        // tracked for this control type. With entries {1, 2, 4}, Count is 3, so i
                        // runs from 1 to 4 and 3 is added. Allowing Count + 1 as the upper bound
                        // leaves room for one gap beyond the existing entries.
                        if (_addedControlNames.ContainsKey(controlType))
                        {
                            for (int i = 1; i <= _addedControlNames[controlType].Count + 1; i++)
                            {
                                if (!_addedControlNames[controlType].Contains(i))
                                {
                                    _addedControlNames[controlType].Add(i);
                                    break;
                                }
                            }
                        }

                        // The cloned report joins the control's own report set, and the report
                        // named after the item becomes active. Notifying the active column change
                        // then refreshes the control's data engine against it.
                        dashboardEjTreeMapClone.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                        dashboardEjTreeMapClone.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                        NotifyActiveColumnChanged(dashboardEjTreeMapClone.DataEngine, dashboardEjTreeMapClone.CurrentDashboardReport, null);
                        dashboardControlsContainer = this.GetDashboardContainer(tileInformation, dashboardEjTreeMapClone, rowSpan, columnSpan, label);
                    }

                    break;
                case ControlOrigin.Cloned:

                    // Cloning needs both a source control and a target tile. Otherwise the tail is
                    // skipped and null is returned.
                    if (dashboardEjTreeMap != null && tileInformation != null)
                    {
                        var ownContainer = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjTreeMap);
                        bool isInCanvas = this.DesignCanvas.Children.Contains(ownContainer);

                        // A copy from Clone() is used when the source sits in a container on the
                        // canvas or a copy-paste is under way, so the original widget stays in
                        // place. Otherwise the source instance itself is reused.
                        dashboardEjTreeMapClone = (ownContainer != null && isInCanvas) || isInControlCopyPaste ? dashboardEjTreeMap.Clone() as DashboardApplication.Modules.Controls.DashboardEjTreeMap : dashboardEjTreeMap;
                        // The flag is cleared here, so only the first Cloned call after a
                        // copy-paste is forced to copy.
                        isInControlCopyPaste = false;
                        // IsInControlDesign is true when the canvas has room for the given spans
                        // at the target row and column.
                        dashboardEjTreeMapClone.IsInControlDesign = this.DesignCanvas.HaveSpaceForControl(tileInformation.Row, tileInformation.Column, rowSpan, columnSpan);
                        // ToLowerInvariant turns True/False into "true"/"false", the form passed
                        // with the "disableResponsiveness" key. This call is why the method
                        // suppresses the uppercase normalization rule.
                        dashboardEjTreeMapClone.ToggleResponsiveness("disableResponsiveness", dashboardEjTreeMapClone.IsInControlDesign.ToString().ToLowerInvariant());
                        dashboardEjTreeMapClone.Name = dashboardItemName;
                        dashboardEjTreeMapClone.Tag = dashboardItemName;
                        dashboardEjTreeMapClone.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        // Because && binds tighter than ||, data assignment is enabled when the
                        // selected designer tab is a dashboard designer tab. The trailing operand
                        // keeps a value that is already true.
                        if (!dashboardEjTreeMapClone.EnableAssignData)
                        {
                            dashboardEjTreeMapClone.EnableAssignData = this.MainWindow.DesignerTab != null && this.MainWindow.DesignerTab.SelectedItem != null && this.MainWindow.DesignerTab.SelectedItem is CustomControls.DesignerTabItem && (this.MainWindow.DesignerTab.SelectedItem as CustomControls.DesignerTabItem).ContentType == CustomControls.DesignerTabItemType.DashboardDesigner || dashboardEjTreeMapClone.EnableAssignData;
                        }

                        // The source report is copied rather than shared and renamed to the new
                        // item name. It is added only if the control does not already hold a
                        // report of that name, and is then made active.
                        if (dashboardEjTreeMapClone.DataEngine != null && clonedRelationalReport != null)
                        {
                            var report = clonedRelationalReport.Clone() as Syncfusion.Dashboard.Base.Report.RelationalReport;
                            report.ReportName = dashboardItemName;
                            if (dashboardEjTreeMapClone.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                            {
                                dashboardEjTreeMapClone.CurrentDashboardReport.Reports.Add(report);
                            }

                            dashboardEjTreeMapClone.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                            NotifyActiveColumnChanged(dashboardEjTreeMapClone.DataEngine, dashboardEjTreeMapClone.CurrentDashboardReport, null);
                        }

                        dashboardControlsContainer = this.GetDashboardContainer(tileInformation, dashboardEjTreeMapClone, rowSpan, columnSpan, label);
                    }

                    break;
            }

            // Registration, binding and placement happen only when a switch branch produced both a
            // control and a container.
            if (dashboardEjTreeMapClone != null && dashboardControlsContainer != null)
            {
                // A name not yet registered is added through AddControlCanvas for canvas controls
                // or AddControl for off-canvas ones. If the name is already registered, only
                // off-canvas controls are added again, and canvas controls are left as they are.
                if (!this.CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                {
                    if (!isNotInCanvas)
                    {
                        this.CurrentDashboardReport.AddControlCanvas(dashboardItemName, dashboardEjTreeMapClone);
                    }
                    else
                    {
                        this.CurrentDashboardReport.AddControl(dashboardItemName, dashboardEjTreeMapClone);
                    }
                }
                else
                {
                    if (isNotInCanvas)
                    {
                        this.CurrentDashboardReport.AddControl(dashboardItemName, dashboardEjTreeMapClone);
                    }
                }

                // The control's reports are copied into the dashboard's report set only when the
                // dashboard lacks a report with that exact, case-sensitive name and has a widget
                // keyed by it. Reports without a matching widget are skipped.
                if (dashboardEjTreeMapClone.CurrentDashboardReport != null && dashboardEjTreeMapClone.CurrentDashboardReport.Reports.Count > 0)
                {
                    foreach (var reports in dashboardEjTreeMapClone.CurrentDashboardReport.Reports)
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

                ContainerItem containerItem;

                // An existing ContainerItem with the same name is reused. Otherwise a new one is
                // created, using origin New for off-canvas controls and falling back to the item
                // name when no display name is given.
                containerItem = !this.CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName) ? this.GetContainerItem(label, !isNotInCanvas ? controlOrigin : ControlOrigin.New, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName) :
                this.CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName);
                // Nothing is added between the lookup above and this check, so it matches the
                // lookup's result and only newly created items are filled in and stored.
                if (!this.CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                {
                    containerItem.ControlType = DashboardApplication.Modules.Controls.ControlTypeConstants.EjTreeMap;
                    // For the tree map, the sub-type is the same constant as the control type.
                    containerItem.SubControlType = DashboardApplication.Modules.Controls.ControlTypeConstants.EjTreeMap;
                    containerItem.LabelSettings = label;
                    containerItem.IsControlConfigured = dashboardEjTreeMapClone.IsControlConfigured;
                    this.CurrentDashboardReport.Controls.Add(containerItem);
                    // TotalControls is rebuilt in DisplayName order. The new item is added if its
                    // name is absent, the list is sorted into OrderedWidgets, and TotalControls is
                    // refilled from that list. Items with display names "B" and "A" end up as A,
                    // B.
                    this.MainWindow.OrderedWidgets.Clear();
                    if (!this.MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name)))
                    {
                        this.MainWindow.TotalControls.Add(containerItem);
                    }

                    this.MainWindow.OrderedWidgets = this.MainWindow.TotalControls.OrderBy(ctr => ctr.DisplayName).ToList();
                    this.MainWindow.TotalControls.Clear();
                    this.MainWindow.OrderedWidgets.ForEach(i => { this.MainWindow.TotalControls.Add(i); });
                }

                // Two-way bindings keep the control's display name and configured flag in step
                // with the ContainerItem, so an edit on either side reaches the other.
                dashboardEjTreeMapClone.SetBinding(DashboardApplication.Modules.Controls.DashboardControl.DisplayNameProperty, new System.Windows.Data.Binding("DisplayName") { Source = containerItem, Mode = System.Windows.Data.BindingMode.TwoWay });
                dashboardEjTreeMapClone.SetBinding(DashboardApplication.Modules.Controls.DashboardControl.IsControlConfiguredProperty, new System.Windows.Data.Binding("IsControlConfigured") { Source = containerItem, Mode = System.Windows.Data.BindingMode.TwoWay });
                dashboardControlsContainer.ControlName = dashboardItemName;
                // The container's properties are tied to the same ContainerItem, so the item
                // drives the control and its container together.
                BindContainerPropertiesWithContainerItem(dashboardControlsContainer, containerItem);
                // If placing the container on the canvas fails, the name is released and the
                // control is unregistered, but the container is still returned. Off-canvas
                // controls are never placed.
                if (!isNotInCanvas && !this.DesignCanvas.AddChildren(dashboardControlsContainer, tileInformation))
                {
                    this.RemoveDashboardItemName(dashboardItemName);
                    this.CurrentDashboardReport.RemoveControl(dashboardItemName);
                }

                // Logging uses the origin as possibly rewritten above, so an undo/redo that fell
                // back is logged as New.
                LogAddWidgetEventParamaters(controlOrigin, dashboardEjTreeMapClone, rowSpan, columnSpan, label, tileInformation);
            }

            // Null comes back when no branch built a container.
            return dashboardControlsContainer;
        }

        /// <summary>
        /// Adds the ej proportion chart control.
        /// </summary>
        /// <param name="tileInformation">The tile information.</param>
        /// <param name="controlName">Name of the control.</param>
        /// <param name="oldName">The old name.</param>
        /// <param name="displayName">The Display name.</param>
        /// <param name="id">controlId</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="columnSpan">The column span.</param>
        /// <param name="label">The label.</param>
        /// <param name="subtype">The subtype.</param>
        /// <param name="dashboardEjProportionChart">The dashboard ej proportion chart.</param>
        /// <param name="clonedRelationalReport">The cloned relational report.</param>
        /// <param name="controlOrigin">The control origin.</param>
        /// <param name="isNotInCanvas"> Refer whether the control is placed in canvas.</param>
        /// <returns>Added ProportionChart Instance.</returns>
        public DashboardControlsContainer AddEjProportionChartControl(DashboardApplication.DesignLayout.TileInformation tileInformation, string controlName, string oldName, string displayName, Guid id, int rowSpan, int columnSpan, Syncfusion.Dashboard.Base.Serialization.LabelSettings label, string subtype, DashboardApplication.Modules.Controls.DashboardEjProportionChart dashboardEjProportionChart, Syncfusion.Dashboard.Base.Report.RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            // The name follows the same oldName, then controlName, then generated order, using the
            // proportion chart type for generated names.
            string dashboardItemName = string.IsNullOrEmpty(oldName) ? string.IsNullOrEmpty(controlName) ? this.GetDashboardItemName(DashboardApplication.Modules.Controls.ControlTypeConstants.EjProportionChart) : controlName : oldName;
            if (!string.IsNullOrEmpty(oldName))
            {
                this.AddDashboardItemName(oldName);
            }

            DashboardApplication.Modules.Controls.DashboardEjProportionChart dashboardEjProportionChartClone = null;
            DashboardApplication.DesignLayout.DashboardControlsContainer dashboardControlsContainer = null;
            string controlType = DashboardApplication.Modules.Controls.ControlTypeConstants.EjProportionChart;
            // As for the tree map, an undo/redo control with no data engine falls back to being
            // built as new.
            if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjProportionChart.DataEngine == null)
            {
                controlOrigin = ControlOrigin.New;
            }

            switch (controlOrigin)
            {
                case ControlOrigin.New:
                    // The chart type is parsed from subtype by exact enum name, with "Pie" used
                    // when subtype is null or empty. A null subtype therefore yields the Pie
                    // series type, while a name that is not in the enum makes Enum.Parse throw.
                    dashboardEjProportionChartClone = new DashboardApplication.Modules.Controls.DashboardEjProportionChart { ChartType = (Syncfusion.Dashboard.JavaScript.DataVisualization.SeriesType)Enum.Parse(typeof(Syncfusion.Dashboard.JavaScript.DataVisualization.SeriesType), string.IsNullOrEmpty(subtype) ? "Pie" : subtype) };
                    dashboardEjProportionChartClone.Name = dashboardItemName;
                    dashboardEjProportionChartClone.Tag = dashboardItemName;
                    dashboardEjProportionChartClone.Id = id != Guid.Empty ? id : Guid.NewGuid();
                    // New and cloned proportion charts are marked responsive. The Saved and
                    // UndoRedo branches leave the flag as it arrives.
                    dashboardEjProportionChartClone.IsResponsive = true;
                    dashboardControlsContainer = this.GetDashboardContainer(tileInformation, dashboardEjProportionChartClone, rowSpan, columnSpan, label);
                    // Report elements still stored under the reused item name are cleared, so the
                    // new chart starts without them.
                    this.ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                    break;
                // A saved chart is used as supplied, with its tile fetched again from the canvas
                // by row and column.
                case ControlOrigin.Saved:
                    if (dashboardEjProportionChart != null)
                    {
                        dashboardEjProportionChartClone = dashboardEjProportionChart;
                        tileInformation = this.DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);
                        dashboardControlsContainer = this.GetDashboardContainer(tileInformation, dashboardEjProportionChartClone, rowSpan, columnSpan, label);
                    }

                    break;
                // Undo/redo renames and re-identifies the supplied chart, reserves a number for
                // its type, adds the cloned report and activates the report named after the item.
                case ControlOrigin.UndoRedo:
                    if (dashboardEjProportionChart != null)
                    {
                        dashboardEjProportionChartClone = dashboardEjProportionChart;
                        dashboardEjProportionChartClone.Name = dashboardItemName;
                        dashboardEjProportionChartClone.Tag = dashboardItemName;
                        dashboardEjProportionChartClone.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        if (_addedControlNames.ContainsKey(controlType))
                        {
                            // This finds the lowest positive number not yet tracked for proportion
                            // charts within 1 to Count + 1 and reserves it.
                            for (int i = 1; i <= _addedControlNames[controlType].Count + 1; i++)
                            {
                                if (!_addedControlNames[controlType].Contains(i))
                                {
                                    _addedControlNames[controlType].Add(i);
                                    break;
                                }
                            }
                        }

                        dashboardEjProportionChartClone.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                        dashboardEjProportionChartClone.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                        NotifyActiveColumnChanged(dashboardEjProportionChartClone.DataEngine, dashboardEjProportionChartClone.CurrentDashboardReport, null);
                        dashboardControlsContainer = this.GetDashboardContainer(tileInformation, dashboardEjProportionChartClone, rowSpan, columnSpan, label);
                    }

                    break;
                case ControlOrigin.Cloned:
                    // As with the tree map, a copy is made when the source is already on the
                    // canvas or a copy-paste is pending, and the pending flag is then cleared.
                    if (dashboardEjProportionChart != null && tileInformation != null)
                    {
                        var ownContainer = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjProportionChart);
                        bool isInCanvas = this.DesignCanvas.Children.Contains(ownContainer);

                        dashboardEjProportionChartClone = (ownContainer != null && isInCanvas) || isInControlCopyPaste ? dashboardEjProportionChart.Clone() as DashboardApplication.Modules.Controls.DashboardEjProportionChart : dashboardEjProportionChart;
                        dashboardEjProportionChartClone.IsResponsive = true;
                        isInControlCopyPaste = false;
                        dashboardEjProportionChartClone.IsInControlDesign = this.DesignCanvas.HaveSpaceForControl(tileInformation.Row, tileInformation.Column, rowSpan, columnSpan);
                        dashboardEjProportionChartClone.Name = dashboardItemName;
                        dashboardEjProportionChartClone.Tag = dashboardItemName;
                        dashboardEjProportionChartClone.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        // The subtype is overwritten with the cloned chart's actual series type,
                        // so the ContainerItem records the chart's real type rather than the
                        // argument.
                        subtype = dashboardEjProportionChartClone.ChartType.ToString();
                        if (!dashboardEjProportionChartClone.EnableAssignData)
                        {
                            dashboardEjProportionChartClone.EnableAssignData = this.MainWindow.DesignerTab != null && this.MainWindow.DesignerTab.SelectedItem != null && this.MainWindow.DesignerTab.SelectedItem is CustomControls.DesignerTabItem && (this.MainWindow.DesignerTab.SelectedItem as CustomControls.DesignerTabItem).ContentType == CustomControls.DesignerTabItemType.DashboardDesigner || dashboardEjProportionChartClone.EnableAssignData;
                        }

                        // The source report is copied and renamed, added only if the chart lacks a
                        // report with that name, and then activated with a column-change
                        // notification.
                        if (dashboardEjProportionChartClone.DataEngine != null && clonedRelationalReport != null)
                        {
                            var report = clonedRelationalReport.Clone() as Syncfusion.Dashboard.Base.Report.RelationalReport;
                            report.ReportName = dashboardItemName;
                            if (dashboardEjProportionChartClone.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                            {
                                dashboardEjProportionChartClone.CurrentDashboardReport.Reports.Add(report);
                            }

                            dashboardEjProportionChartClone.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                            NotifyActiveColumnChanged(dashboardEjProportionChartClone.DataEngine, dashboardEjProportionChartClone.CurrentDashboardReport, null);
                        }

                        dashboardControlsContainer = this.GetDashboardContainer(tileInformation, dashboardEjProportionChartClone, rowSpan, columnSpan, label);
                    }

                    break;
            }

            if (dashboardEjProportionChartClone != null && dashboardControlsContainer != null)
            {
                // On-canvas and off-canvas charts are registered through the same two-way split as
                // the tree map.
                if (!this.CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                {
                    if (!isNotInCanvas)
                    {
                        this.CurrentDashboardReport.AddControlCanvas(dashboardItemName, dashboardEjProportionChartClone);
                    }
                    else
                    {
                        this.CurrentDashboardReport.AddControl(dashboardItemName, dashboardEjProportionChartClone);
                    }
                }
                else
                {
                    if (isNotInCanvas)
                    {
                        this.CurrentDashboardReport.AddControl(dashboardItemName, dashboardEjProportionChartClone);
                    }
                }

                // The chart's reports are copied into the dashboard only where a widget with the
                // same report name exists and no such report is present yet.
                if (dashboardEjProportionChartClone.CurrentDashboardReport != null && dashboardEjProportionChartClone.CurrentDashboardReport.Reports.Count > 0)
                {
                    foreach (var reports in dashboardEjProportionChartClone.CurrentDashboardReport.Reports)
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

                ContainerItem containerItem;

                // An existing ContainerItem is reused by name. Otherwise one is created with the
                // display name, or the item name when none is given.
                containerItem = !this.CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName) ? this.GetContainerItem(label, !isNotInCanvas ? controlOrigin : ControlOrigin.New, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName) :
                this.CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName);
                if (!this.CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                {
                    containerItem.ControlType = DashboardApplication.Modules.Controls.ControlTypeConstants.EjProportionChart;
                    containerItem.LabelSettings = label;
                    // SubControlType takes the subtype, which is the caller's argument in Saved
                    // and UndoRedo, "Pie" is not substituted there, and it is the chart's own type
                    // in Cloned.
                    containerItem.SubControlType = subtype;
                    containerItem.IsControlConfigured = dashboardEjProportionChartClone.IsControlConfigured;
                    this.CurrentDashboardReport.Controls.Add(containerItem);
                    // The shared widget list is rebuilt sorted by DisplayName, with the new item
                    // added only if its name is absent.
                    this.MainWindow.OrderedWidgets.Clear();
                    if (!this.MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name)))
                    {
                        this.MainWindow.TotalControls.Add(containerItem);
                    }

                    this.MainWindow.OrderedWidgets = this.MainWindow.TotalControls.OrderBy(ctr => ctr.DisplayName).ToList();
                    this.MainWindow.TotalControls.Clear();
                    this.MainWindow.OrderedWidgets.ForEach(i => { this.MainWindow.TotalControls.Add(i); });
                }

                dashboardEjProportionChartClone.SetBinding(DashboardApplication.Modules.Controls.DashboardControl.DisplayNameProperty, new System.Windows.Data.Binding("DisplayName") { Source = containerItem, Mode = System.Windows.Data.BindingMode.TwoWay });
                // The series type is bound two-way to SubControlType, so changing the item's
                // sub-type changes the chart's series and the reverse.
                dashboardEjProportionChartClone.SetBinding(DashboardApplication.Modules.Controls.DashboardEjCommonChart.SeriesTypeProperty, new System.Windows.Data.Binding("SubControlType") { Source = containerItem, Mode = System.Windows.Data.BindingMode.TwoWay });
                dashboardEjProportionChartClone.SetBinding(DashboardApplication.Modules.Controls.DashboardControl.IsControlConfiguredProperty, new System.Windows.Data.Binding("IsControlConfigured") { Source = containerItem, Mode = System.Windows.Data.BindingMode.TwoWay });
                dashboardControlsContainer.ControlName = dashboardItemName;
                BindContainerPropertiesWithContainerItem(dashboardControlsContainer, containerItem);
                // A failed canvas placement releases the name and unregisters the chart, while the
                // container is still returned.
                if (!isNotInCanvas && !this.DesignCanvas.AddChildren(dashboardControlsContainer, tileInformation))
                {
                    this.RemoveDashboardItemName(dashboardItemName);
                    this.CurrentDashboardReport.RemoveControl(dashboardItemName);
                }
            }

            // This runs whether or not a control was produced, with the origin as possibly
            // rewritten to New above.
            LogAddWidgetEventParamaters(controlOrigin, dashboardEjProportionChartClone, rowSpan, columnSpan, label, tileInformation);
            // The result is null when no branch produced a container.
            return dashboardControlsContainer;
        }
    }
}
