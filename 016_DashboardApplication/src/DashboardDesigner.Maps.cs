/*
 * These two methods place a bubble map or choropleth map widget on the dashboard designer,
 * following one of four origins: New, Saved, UndoRedo or Cloned. Each method settles on a widget
 * name and then builds, reuses or clones the widget. GetDashboardContainer wraps it in a
 * container. The widget is then registered in CurrentDashboardReport's control maps, report list
 * and Controls collection, and its display name and configured flag are bound two-way to a
 * ContainerItem. The container is added to DesignCanvas unless isNotInCanvas is set. The methods
 * share _addedControlNames, isInControlCopyPaste and MainWindow's TotalControls and OrderedWidgets
 * with the rest of the designer.
 */
using CefSharp;
using CefSharp.Wpf;
using System;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Media;
using DashboardApplication.Modules.Controls;
using DashboardApplication.CustomControls;
using DashboardApplication.DesignLayout;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Server.Base.Encryption;
using System.Windows.Data;
using Syncfusion.Windows.Shared;
using SchemaInfo = Syncfusion.Dashboard.Base.Data.SchemaInfo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Serialization;

namespace DashboardApplication
{
    /// <summary>
    /// Represents the DashboardDesigner control.
    /// </summary>
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        #region ControlCollection Methods

        /// <summary>
        /// Add Bubble Map Widget for Given Id
        /// </summary>
        /// <param name="tileInformation">TileInformation</param>
        /// <param name="controlName">Control Name</param>
        /// <param name="oldName">Old Name</param>
        /// <param name="displayName">Display Name</param>
        /// <param name="isNotInCanvas">Flag that represent if the widget should  not be added in canvas</param>
        /// <param name="id">Id in current Dashboard</param>
        /// <param name="rowSpan">RowSpan</param>
        /// <param name="columnSpan">ColumnSpan</param>
        /// <param name="label">Label</param>
        /// <param name="dashboardEjBubbleMap">Dashboard Bubble Map Widget</param>
        /// <param name="clonedRelationalReport">Cloned Relational Report</param>
        /// <param name="controlOrigin">Indicate how the control is Added</param>
        public DashboardControlsContainer AddEjBubbleMapControl(TileInformation tileInformation, string controlName, string oldName, string displayName, Guid id, int rowSpan, int columnSpan, LabelSettings label, DashboardEjBubbleMap dashboardEjBubbleMap, RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            // The name is chosen in this order: oldName, then controlName, then a generated name.
            // For example, oldName null and controlName "Map1" gives "Map1". If both are empty,
            // GetDashboardItemName(EjBubbleMap) supplies the name.
            var dashboardItemName = string.IsNullOrEmpty(oldName) ? string.IsNullOrEmpty(controlName) ? GetDashboardItemName(ControlTypeConstants.EjBubbleMap) : controlName : oldName;
            if (!string.IsNullOrEmpty(oldName))
            {
                // Only an oldName is passed to AddDashboardItemName here. A controlName or
                // generated name is not registered by this method.
                AddDashboardItemName(oldName);
            }
            DashboardEjBubbleMap dashboardControl = null;
            DashboardControlsContainer dashboardContainer = null;
            var currentControlTypeName = ControlTypeConstants.EjBubbleMap;
            // An UndoRedo call whose widget has no DataEngine is rebuilt as a brand-new widget.
            // DataEngine is read before any null check, so with UndoRedo the dashboardEjBubbleMap
            // argument must not be null.
            if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjBubbleMap.DataEngine == null)
            {
                controlOrigin = ControlOrigin.New;
            }
            switch (controlOrigin)
            {
                case ControlOrigin.New:
                    dashboardControl = new DashboardEjBubbleMap();
                    dashboardControl.Name = dashboardItemName;
                    dashboardControl.Tag = dashboardItemName;
                    // An empty Guid means no id was supplied, so a fresh Guid is created. Any
                    // other id is kept, so the widget keeps its identity across calls.
                    dashboardControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                    dashboardContainer = GetDashboardContainer(tileInformation, dashboardControl, rowSpan, columnSpan, @label);
                    // This runs after the container is built and receives the resolved item name.
                    ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                    break;
                case ControlOrigin.Saved:
                    if (dashboardEjBubbleMap != null)
                    {
                        dashboardControl = dashboardEjBubbleMap;
                        // The tile is looked up again on DesignCanvas by row and column, so the
                        // container gets the canvas's own tile object; tileInformation must not be
                        // null here. Name, Tag and Id are not reassigned, so a saved widget keeps
                        // its stored values.
                        tileInformation = DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);
                        dashboardContainer = GetDashboardContainer(tileInformation, dashboardControl, rowSpan, columnSpan, @label);
                    }
                    break;
                case ControlOrigin.UndoRedo:
                    if (dashboardEjBubbleMap != null)
                    {
                        dashboardControl = dashboardEjBubbleMap;
                        dashboardControl.Name = dashboardItemName;
                        dashboardControl.Tag = dashboardItemName;
                        dashboardControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        if (_addedControlNames.ContainsKey(ControlTypeConstants.EjBubbleMap))
                        {
                            // This finds the lowest positive number not yet taken for this control
                            // type and records it. The loop runs to Count + 1, so a free number is
                            // always found. For example, with {1, 2, 4} (Count 3) the loop tries 1
                            // to 4 and adds 3. With {1, 2, 3} it adds 4.
                            for (int i = 1; i <= _addedControlNames[currentControlTypeName].Count + 1; i++)
                            {
                                if (!_addedControlNames[currentControlTypeName].Contains(i))
                                {
                                    _addedControlNames[currentControlTypeName].Add(i);
                                    break;
                                }
                            }
                        }
                        // Unlike the Cloned branch, the report is added as given, without being
                        // renamed or checked for an existing report of the same name.
                        // SetActiveReport then activates the report by the widget's name.
                        dashboardControl.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                        dashboardControl.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                        NotifyActiveColumnChanged(dashboardControl.DataEngine, dashboardControl.CurrentDashboardReport, null);
                        dashboardContainer = GetDashboardContainer(tileInformation, dashboardControl, rowSpan, columnSpan, @label);
                    }
                    break;
                case ControlOrigin.Cloned:
                    if (dashboardEjBubbleMap != null && tileInformation != null)
                    {
                        // The widget's current container, if any, decides whether the widget is
                        // reused or copied.
                        var dashboardControlContainer = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjBubbleMap);
                        bool isControlConatinerAvailableInCanvas = DesignCanvas.Children.Contains(dashboardControlContainer);
                        // The passed widget is reused only when it has no container on
                        // DesignCanvas and no copy-paste is in progress. Otherwise it is cloned,
                        // so a widget still shown on the canvas is never moved into the new
                        // container. The non-short-circuit | evaluates both operands, which
                        // changes nothing here because both are plain booleans.
                        dashboardControl = (dashboardControlContainer == null | !isControlConatinerAvailableInCanvas) && !isInControlCopyPaste ? dashboardEjBubbleMap : dashboardEjBubbleMap.Clone() as DashboardEjBubbleMap;
                        // The copy-paste flag is consumed by this one call. The widget's
                        // IsInControlDesign therefore always ends up false.
                        isInControlCopyPaste = false;
                        dashboardControl.IsInControlDesign = isInControlCopyPaste;
                        dashboardControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        dashboardControl.Name = dashboardItemName;
                        dashboardControl.Tag = dashboardItemName;
                        if (!dashboardControl.EnableAssignData)
                        {
                            // An EnableAssignData of false is turned to true only when the
                            // designer tab's selected item is a DesignerTabItem whose ContentType
                            // is DashboardDesigner. The trailing || keeps the existing value,
                            // which is false on this path.
                            dashboardControl.EnableAssignData = (MainWindow.DesignerTab != null && MainWindow.DesignerTab.SelectedItem != null && MainWindow.DesignerTab.SelectedItem is DesignerTabItem && (MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner) || dashboardControl.EnableAssignData;
                        }
                        if (dashboardControl.DataEngine != null && clonedRelationalReport != null)
                        {
                            // The report clone is renamed to the widget's name so that the report
                            // and the widget pair up by name. It is added only if no report of
                            // that name exists yet, but it is activated either way.
                            var relationalReport = clonedRelationalReport.Clone() as RelationalReport;
                            relationalReport.ReportName = dashboardItemName;
                            if (dashboardControl.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                            {
                                dashboardControl.CurrentDashboardReport.Reports.Add(relationalReport);
                            }
                            dashboardControl.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                            NotifyActiveColumnChanged(dashboardControl.DataEngine, dashboardControl.CurrentDashboardReport, null);
                        }
                        dashboardContainer = GetDashboardContainer(tileInformation, dashboardControl, rowSpan, columnSpan, @label);
                    }
                    break;
            }
            // If a branch did not produce both a widget and a container, nothing is registered. An
            // example is Saved or Cloned with a null widget. The method then returns null.
            if (dashboardControl != null && dashboardContainer != null)
            {
                // When the name is new, AddControlCanvas is used for on-canvas widgets and
                // AddControl for off-canvas ones. When the name is already in AddedControls, only
                // off-canvas widgets are passed to AddControl again. An on-canvas duplicate is
                // left as it is.
                if (!CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                {
                    if (!isNotInCanvas)
                    {
                        CurrentDashboardReport.AddControlCanvas(dashboardItemName, dashboardControl);
                    }
                    else
                    {
                        CurrentDashboardReport.AddControl(dashboardItemName, dashboardControl);
                    }
                }
                else if (isNotInCanvas)
                {
                    CurrentDashboardReport.AddControl(dashboardItemName, dashboardControl);
                }
                if (dashboardControl.CurrentDashboardReport != null && dashboardControl.CurrentDashboardReport.Reports.Count > 0)
                {
                    foreach (var reports in dashboardControl.CurrentDashboardReport.Reports)
                    {
                        // A widget report is copied into the dashboard's list only when no report
                        // there has the same name and WidgetCollection holds that name as a key.
                        // This keeps the dashboard's report list free of duplicate names.
                        if (!CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName)) && CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                        {
                            CurrentDashboardReport.Reports.Add(reports);
                        }
                    }
                }
                // An existing ContainerItem with this name is reused. Otherwise one is created,
                // with New as its origin for off-canvas widgets, and the display name falls back
                // to the item name when it is empty.
                ContainerItem controlItem = CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName) ? CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName) : GetContainerItem(@label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName);
                // The control type, label and list registration below are applied only to a
                // ContainerItem created just now. A reused item keeps its settings.
                if (!CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                {
                    controlItem.ControlType = ControlTypeConstants.EjBubbleMap;
                    controlItem.SubControlType = ControlTypeConstants.EjBubbleMap;
                    controlItem.LabelSettings = label;
                    CurrentDashboardReport.Controls.Add(controlItem);
                    controlItem.IsControlConfigured = dashboardControl.IsControlConfigured;
                    MainWindow.OrderedWidgets.Clear();
                    // TotalControls gets the item only if no entry has the same Name, so repeated
                    // adds do not duplicate it.
                    if (!MainWindow.TotalControls.Any(i => i.Name.Equals(controlItem.Name)))
                    {
                        MainWindow.TotalControls.Add(controlItem);
                    }
                    // The list is sorted by DisplayName into a new OrderedWidgets list.
                    // TotalControls is then cleared and refilled from it, so the same
                    // TotalControls collection object ends up in sorted order. For example,
                    // display names "Zeta" and "Alpha" end up ordered Alpha, Zeta.
                    this.MainWindow.OrderedWidgets = this.MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                    this.MainWindow.TotalControls.Clear();
                    this.MainWindow.OrderedWidgets.ForEach(i =>
                    {
                        this.MainWindow.TotalControls.Add(i);
                    });
                }
                // Both bindings are two-way with the ContainerItem as their source. A rename or
                // configuration change made on either the widget or the item shows on the other.
                dashboardControl.SetBinding(DashboardControl.DisplayNameProperty, new Binding("DisplayName")
                {
                    Source = controlItem,
                    Mode = BindingMode.TwoWay
                });
                dashboardControl.SetBinding(DashboardControl.IsControlConfiguredProperty, new Binding("IsControlConfigured")
                {
                    Source = controlItem,
                    Mode = BindingMode.TwoWay
                });
                dashboardContainer.ControlName = dashboardItemName;
                // ControlName is set before the container's properties are bound to the item, so
                // the container carries the final resolved name.
                BindContainerPropertiesWithContainerItem(dashboardContainer, controlItem);
                // If DesignCanvas refuses the container, the name and the control registration are
                // rolled back. The container is still returned to the caller.
                if (!isNotInCanvas && !DesignCanvas.AddChildren(dashboardContainer, tileInformation))
                {
                    RemoveDashboardItemName(dashboardItemName);
                    CurrentDashboardReport.RemoveControl(dashboardItemName);
                }
            }
            // This logging runs on every call, including calls where no widget was produced.
            LogAddWidgetEventParamaters(controlOrigin, dashboardControl, rowSpan, columnSpan, label, tileInformation);
            return dashboardContainer;
        }

        /// <summary>
        /// Add Choropleth Map Widget for Given Id
        /// </summary>
        /// <param name="tileInformation">TileInformation</param>
        /// <param name="controlName">Control Name</param>
        /// <param name="oldName">Old Name</param>
        /// <param name="displayName">Display Name</param>
        /// <param name="isNotInCanvas">Flag that represent if the widget should  not be added in canvas</param>
        /// <param name="id">Id in current Dashboard</param>
        /// <param name="rowSpan">RowSpan</param>
        /// <param name="columnSpan">ColumnSpan</param>
        /// <param name="label">Label</param>
        /// <param name="dashboardEjChoroplethMap">Dashboard Choropleth Map Widget</param>
        /// <param name="clonedRelationalReport">Cloned Relational Report</param>
        /// <param name="controlOrigin">Indicate how the control is Added</param>
        public DashboardControlsContainer AddEjChoroplethMapControl(TileInformation tileInformation, string controlName, string oldName, string displayName, Guid id, int rowSpan, int columnSpan, LabelSettings label, DashboardEjChoroplethMap dashboardEjChoroplethMap, RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            // The name follows the same precedence as the bubble map. For example, oldName
            // "Choropleth2" wins over a controlName "Map5".
            var dashboardItemName = string.IsNullOrEmpty(oldName) ? string.IsNullOrEmpty(controlName) ? GetDashboardItemName(ControlTypeConstants.EjChoroplethMap) : controlName : oldName;
            if (!string.IsNullOrEmpty(oldName))
            {
                AddDashboardItemName(oldName);
            }
            DashboardEjChoroplethMap dashboardControl = null;
            DashboardControlsContainer dashboardContainer = null;
            var currentControlTypeName = ControlTypeConstants.EjChoroplethMap;
            // The undo/redo downgrade applies here as well. A widget without a DataEngine is
            // rebuilt from scratch, and the argument must not be null when the origin is UndoRedo.
            if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjChoroplethMap.DataEngine == null)
            {
                controlOrigin = ControlOrigin.New;
            }
            switch (controlOrigin)
            {
                case ControlOrigin.New:
                    // A new choropleth widget takes the resolved name as both Name and Tag. Other
                    // code in this class can then find it by either one.
                    dashboardControl = new DashboardEjChoroplethMap();
                    dashboardControl.Name = dashboardItemName;
                    dashboardControl.Tag = dashboardItemName;
                    dashboardControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                    dashboardContainer = GetDashboardContainer(tileInformation, dashboardControl, rowSpan, columnSpan, @label);
                    ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                    break;
                case ControlOrigin.Saved:
                    if (dashboardEjChoroplethMap != null)
                    {
                        dashboardControl = dashboardEjChoroplethMap;
                        // The saved widget keeps its stored Name, Tag and Id. Only the tile is
                        // refreshed from DesignCanvas.
                        tileInformation = DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);
                        dashboardContainer = GetDashboardContainer(tileInformation, dashboardControl, rowSpan, columnSpan, @label);
                    }
                    break;
                case ControlOrigin.UndoRedo:
                    if (dashboardEjChoroplethMap != null)
                    {
                        dashboardControl = dashboardEjChoroplethMap;
                        dashboardControl.Name = dashboardItemName;
                        dashboardControl.Tag = dashboardItemName;
                        dashboardControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        if (_addedControlNames.ContainsKey(ControlTypeConstants.EjChoroplethMap))
                        {
                            // The number search works as in the bubble map: {2, 3} gives Count 2,
                            // the loop tries 1 to 3, and 1 is recorded. Numbers are tracked
                            // separately for each control type.
                            for (int i = 1; i <= _addedControlNames[currentControlTypeName].Count + 1; i++)
                            {
                                if (!_addedControlNames[currentControlTypeName].Contains(i))
                                {
                                    _addedControlNames[currentControlTypeName].Add(i);
                                    break;
                                }
                            }
                        }
                        // The undo/redo report is inserted unchanged into the widget's own report
                        // collection, and is then activated under the widget's name.
                        dashboardControl.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                        dashboardControl.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                        NotifyActiveColumnChanged(dashboardControl.DataEngine, dashboardControl.CurrentDashboardReport, null);
                        dashboardContainer = GetDashboardContainer(tileInformation, dashboardControl, rowSpan, columnSpan, @label);
                    }
                    break;
                case ControlOrigin.Cloned:
                    if (dashboardEjChoroplethMap != null && tileInformation != null)
                    {
                        var dashboardControlContainer = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjChoroplethMap);
                        bool isControlConatinerAvailableInCanvas = DesignCanvas.Children.Contains(dashboardControlContainer);
                        // A widget whose container is still on the canvas, or any widget while
                        // copy-paste is active, is cloned. A detached widget is reused directly.
                        dashboardControl = (dashboardControlContainer == null | !isControlConatinerAvailableInCanvas) && !isInControlCopyPaste ? dashboardEjChoroplethMap : dashboardEjChoroplethMap.Clone() as DashboardEjChoroplethMap;
                        isInControlCopyPaste = false;
                        dashboardControl.IsInControlDesign = isInControlCopyPaste;
                        dashboardControl.Name = dashboardItemName;
                        dashboardControl.Tag = dashboardItemName;
                        dashboardControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        if (!dashboardControl.EnableAssignData)
                        {
                            dashboardControl.EnableAssignData = (MainWindow.DesignerTab != null && MainWindow.DesignerTab.SelectedItem != null && MainWindow.DesignerTab.SelectedItem is DesignerTabItem && (MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner) || dashboardControl.EnableAssignData;
                        }
                        // The report is copied only when the widget has a DataEngine and a report
                        // was supplied. Without either, the widget keeps whatever reports it
                        // already holds.
                        if (dashboardControl.DataEngine != null && clonedRelationalReport != null)
                        {
                            var relationalReport = clonedRelationalReport.Clone() as RelationalReport;
                            // Renaming the copy, and not the caller's clonedRelationalReport,
                            // leaves the caller's report unchanged. That report can then be cloned
                            // again for further pastes.
                            relationalReport.ReportName = dashboardItemName;
                            if (dashboardControl.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                            {
                                dashboardControl.CurrentDashboardReport.Reports.Add(relationalReport);
                            }
                            dashboardControl.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                            NotifyActiveColumnChanged(dashboardControl.DataEngine, dashboardControl.CurrentDashboardReport, null);
                        }
                        dashboardContainer = GetDashboardContainer(tileInformation, dashboardControl, rowSpan, columnSpan, @label);
                    }
                    break;
            }
            if (dashboardControl != null && dashboardContainer != null)
            {
                // The registration works as in the bubble map. New names go to the canvas or
                // off-canvas map, and repeated names are re-added only when the widget is
                // off-canvas.
                if (!CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                {
                    if (!isNotInCanvas)
                    {
                        CurrentDashboardReport.AddControlCanvas(dashboardItemName, dashboardControl);
                    }
                    else
                    {
                        CurrentDashboardReport.AddControl(dashboardItemName, dashboardControl);
                    }
                }
                else if (isNotInCanvas)
                {
                    CurrentDashboardReport.AddControl(dashboardItemName, dashboardControl);
                }
                if (dashboardControl.CurrentDashboardReport != null && dashboardControl.CurrentDashboardReport.Reports.Count > 0)
                {
                    foreach (var reports in dashboardControl.CurrentDashboardReport.Reports)
                    {
                        // Only reports whose names are keys in WidgetCollection and absent from
                        // the dashboard's list are adopted from the widget.
                        if (!CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName)) && CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                        {
                            CurrentDashboardReport.Reports.Add(reports);
                        }
                    }
                }
                ContainerItem controlItem = CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName) ? CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName) : GetContainerItem(@label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName);
                if (!CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                {
                    controlItem.ControlType = ControlTypeConstants.EjChoroplethMap;
                    controlItem.SubControlType = ControlTypeConstants.EjChoroplethMap;
                    controlItem.LabelSettings = label;
                    // Here IsControlConfigured is copied before the item joins Controls, so the
                    // item is complete when it is added.
                    controlItem.IsControlConfigured = dashboardControl.IsControlConfigured;
                    CurrentDashboardReport.Controls.Add(controlItem);
                    MainWindow.OrderedWidgets.Clear();
                    if (!MainWindow.TotalControls.Any(i => i.Name.Equals(controlItem.Name)))
                    {
                        MainWindow.TotalControls.Add(controlItem);
                    }
                    // The choropleth item joins the same shared TotalControls list, which is
                    // sorted by DisplayName and refilled in place.
                    this.MainWindow.OrderedWidgets = this.MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                    this.MainWindow.TotalControls.Clear();
                    this.MainWindow.OrderedWidgets.ForEach(i =>
                    {
                        this.MainWindow.TotalControls.Add(i);
                    });
                }
                dashboardControl.SetBinding(DashboardControl.DisplayNameProperty, new Binding("DisplayName")
                {
                    Source = controlItem,
                    Mode = BindingMode.TwoWay
                });
                dashboardControl.SetBinding(DashboardControl.IsControlConfiguredProperty, new Binding("IsControlConfigured")
                {
                    Source = controlItem,
                    Mode = BindingMode.TwoWay
                });
                dashboardContainer.ControlName = dashboardItemName;
                BindContainerPropertiesWithContainerItem(dashboardContainer, controlItem);
                // A failed canvas add undoes the name and control registration. The two bindings
                // set above stay on the widget.
                if (!isNotInCanvas && !DesignCanvas.AddChildren(dashboardContainer, tileInformation))
                {
                    RemoveDashboardItemName(dashboardItemName);
                    CurrentDashboardReport.RemoveControl(dashboardItemName);
                }
                // Unlike the bubble map method, logging happens only when both a widget and a
                // container were produced.
                LogAddWidgetEventParamaters(controlOrigin, dashboardControl, rowSpan, columnSpan, label, tileInformation);
            }
            return dashboardContainer;
        }

        #endregion
    }
}
