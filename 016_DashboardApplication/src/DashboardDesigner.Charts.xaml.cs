/*
 * Both methods put a chart widget on the dashboard design canvas: AddEjChartControl handles a
 * plain chart and AddEjComparisonChartControl a comparison chart, and both follow the same path. A
 * name is picked first. The control origin then decides whether the chart object is built new,
 * restored from a saved layout, restored by undo/redo or cloned from an existing chart. The chart
 * is then registered in CurrentDashboardReport, its reports are merged, and a ContainerItem is
 * reused or created and bound two-way to the chart. Last, the chart's container is placed on
 * DesignCanvas, and the name and control are rolled back if placement fails. The methods share the
 * designer's _addedControlNames numbering, the one-shot isInControlCopyPaste flag and MainWindow's
 * TotalControls and OrderedWidgets lists.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Report;
using System;
using System.Linq;
using System.Windows.Data;
using LabelSettings = Syncfusion.Dashboard.Base.Serialization.LabelSettings;

namespace DashboardApplication
{
  public partial class DashboardDesigner : System.Windows.Controls.UserControl, System.IDisposable, System.Windows.Markup.IComponentConnector
  {
    #region "Control Configuration"

    /// <summary>
    /// Add the EJ Chart Control into the Dashboard Designer.
    /// </summary>
    /// <param name="tileInformation">The tile information.</param>
    /// <param name="controlName">Give the name for the Chart Control. Set as null, if not want to specify the name.</param>
    /// <returns>Container which holds the EJ Chart Control.</returns>
    public DashboardControlsContainer AddEjChartControl(TileInformation tileInformation, string controlName, string oldName, string displayName, Guid id, int rowSpan, int columnSpan, LabelSettings label, string subtype, DashboardEjChart dashboardEjChart, RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
    {
      // A non-empty oldName wins and is passed to AddDashboardItemName. Otherwise a non-empty
      // controlName is used, and failing both, GetDashboardItemName generates a name for the chart
      // type.
      string dashboardItemName;
      if (string.IsNullOrEmpty(oldName))
        dashboardItemName = string.IsNullOrEmpty(controlName) ? GetDashboardItemName(ControlTypeConstants.EjChart) : controlName;
      else
      {
        dashboardItemName = oldName;
        AddDashboardItemName(oldName);
      }
      // An undo/redo request for a chart that has no data engine is rebuilt as a brand-new chart.
      // The later branches, bindings and logging then all see the New origin.
      if (controlOrigin == ControlOrigin.UndoRedo && (dashboardEjChart.DataEngine == null))
        controlOrigin = ControlOrigin.New;
      DashboardEjChart dataVisualizationControlObject = null;
      DashboardControlsContainer dashboardContainer = null;
      string newControlName = ControlTypeConstants.EjChart;
      switch (controlOrigin)
      {
        case ControlOrigin.New:
          {
            // The subtype string is parsed into a SeriesType, and a null or empty subtype gives a
            // Column chart. Enum.Parse throws for a name that is not a SeriesType member.
            dataVisualizationControlObject = new DashboardEjChart
            {
              ChartType =
                  (Syncfusion.Dashboard.JavaScript.DataVisualization.SeriesType)
                      Enum.Parse(typeof(Syncfusion.Dashboard.JavaScript.DataVisualization.SeriesType),
                          string.IsNullOrEmpty(subtype) ? "Column" : subtype)
            };
            dataVisualizationControlObject.Name = dashboardItemName;
            dataVisualizationControlObject.Tag = dashboardItemName;
            // Guid.Empty means no id was supplied, so a fresh Guid is assigned. Otherwise the
            // caller's id is kept, so the widget keeps its identity.
            dataVisualizationControlObject.Id = id != Guid.Empty ? id : Guid.NewGuid();
            dataVisualizationControlObject.IsResponsive = true;
            dashboardContainer = GetDashboardContainer(tileInformation, dataVisualizationControlObject,
                rowSpan, columnSpan, label);
            break;
          }
        case ControlOrigin.UndoRedo:
          {
            if (dashboardEjChart != null)
            {
              dataVisualizationControlObject = dashboardEjChart;
              dataVisualizationControlObject.Name = dashboardItemName;
              dataVisualizationControlObject.Tag = dashboardItemName;
              dataVisualizationControlObject.Id = id != Guid.Empty ? id : Guid.NewGuid();
              // Takes back a number for this control type: the loop adds the lowest positive
              // number missing from the list. With {1,2,4} (Count 3) it tries 1 to 4 and adds 3;
              // with {1,2,3} it adds 4. Running to Count + 1 means a free number is always found
              // when the entries are distinct.
              if (_addedControlNames.ContainsKey(newControlName))
              {
                for (var i = 1; i <= _addedControlNames[newControlName].Count + 1; i++)
                {
                  if (!_addedControlNames[newControlName].Contains(i))
                  {
                    _addedControlNames[newControlName].Add(i);
                    break;
                  }
                }
              }

              // The supplied report is added to the chart's own dashboard report and made active
              // under the item name. The data engine is then told the active columns changed, so
              // the chart shows that report.
              dataVisualizationControlObject.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
              dataVisualizationControlObject.CurrentDashboardReport.SetActiveReport(dashboardItemName);
              NotifyActiveColumnChanged(dataVisualizationControlObject.DataEngine, dataVisualizationControlObject.CurrentDashboardReport);
              dashboardContainer = GetDashboardContainer(tileInformation, dataVisualizationControlObject,
                rowSpan, columnSpan, label);
            }
            break;
          }
        case ControlOrigin.Saved:
          {
            if (dashboardEjChart != null)
            {
              dataVisualizationControlObject = dashboardEjChart;
              // The tile is looked up again on DesignCanvas by its row and column, so the
              // container is built against the canvas's own tile object for that position.
              tileInformation = DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);
              dashboardContainer = GetDashboardContainer(tileInformation, dataVisualizationControlObject, rowSpan, columnSpan, label);
            }
            break;
          }
        case ControlOrigin.Cloned:
          {
            if (dashboardEjChart != null && tileInformation != null)
            {
              // The source chart is cloned when its container is already on this canvas, or when a
              // copy-paste is in progress. Otherwise the passed instance itself is placed, so an
              // element that already sits in a live container is not given a second parent.
              var parent = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjChart);
              var isParentAdded = DesignCanvas.Children.Contains(parent);
              dataVisualizationControlObject = (parent != null && isParentAdded) || isInControlCopyPaste ? (dashboardEjChart.Clone() as DashboardEjChart) : dashboardEjChart;
              dataVisualizationControlObject.IsResponsive = true;
              // The copy-paste flag is cleared right after use, so it affects only this one cloned
              // add.
              isInControlCopyPaste = false;
              dataVisualizationControlObject.Name = dashboardItemName;
              dataVisualizationControlObject.Id = id != Guid.Empty ? id : Guid.NewGuid();
              // The subtype is taken from the clone's actual chart type, so the ContainerItem
              // created below records the real series type rather than the caller's argument.
              subtype = dataVisualizationControlObject.ChartType.ToString();
              dataVisualizationControlObject.Tag = dashboardItemName;
              // Data assignment is switched on for the copy only while the selected designer tab
              // is a dashboard designer tab; on other tabs the flag is left as it was.
              if (!dataVisualizationControlObject.EnableAssignData && MainWindow.DesignerTab != null && MainWindow.DesignerTab.SelectedItem != null &&
                                                    MainWindow.DesignerTab.SelectedItem is DesignerTabItem &&
                                                    (MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType ==
                                                    DesignerTabItemType.DashboardDesigner)
                dataVisualizationControlObject.EnableAssignData = true;
              // The report is cloned and renamed to the new item name so the copy gets its own
              // report rather than sharing the source's. It is added only if no report with that
              // name exists yet, which prevents duplicates on a repeated clone.
              if (dataVisualizationControlObject.DataEngine != null && clonedRelationalReport != null && dataVisualizationControlObject.CurrentDashboardReport != null)
              {
                var clonedObject = clonedRelationalReport.Clone() as RelationalReport;
                clonedObject.ReportName = dashboardItemName;
                if (dataVisualizationControlObject.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                {
                  dataVisualizationControlObject.CurrentDashboardReport.Reports.Add(clonedObject);
                }
                dataVisualizationControlObject.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                NotifyActiveColumnChanged(dataVisualizationControlObject.DataEngine, dataVisualizationControlObject.CurrentDashboardReport);
              }
              dashboardContainer = GetDashboardContainer(tileInformation, dataVisualizationControlObject, rowSpan,
                  columnSpan, label);
            }
            break;
          }
      }
      // If no branch produced both a chart and a container (a null chart, or a null tile in the
      // Cloned case), nothing is registered. The call is still logged and the method returns null.
      if (dataVisualizationControlObject != null && dashboardContainer != null)
      {
        // A name not yet in AddedControls is registered through AddControlCanvas for canvas
        // widgets, or through AddControl for off-canvas ones. A name that is already registered
        // gets AddControl again, but only when off-canvas.
        if (!CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
        {
          if (!isNotInCanvas)
            CurrentDashboardReport.AddControlCanvas(dashboardItemName, dataVisualizationControlObject);
          else
            CurrentDashboardReport.AddControl(dashboardItemName, dataVisualizationControlObject);
        }
        else if (isNotInCanvas)
          CurrentDashboardReport.AddControl(dashboardItemName, dataVisualizationControlObject);
        // The chart's reports are copied into the designer's report collection only when that
        // collection lacks a report of the same name and WidgetCollection has an entry for that
        // name.
        if (dataVisualizationControlObject.CurrentDashboardReport != null && dataVisualizationControlObject.CurrentDashboardReport.Reports.Count > 0)
        {
          foreach (RelationalReport reports in dataVisualizationControlObject.CurrentDashboardReport.Reports)
          {
            if (!CurrentDashboardReport.Reports.Any(i => (i.ReportName).Equals(reports.ReportName)) && CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
              CurrentDashboardReport.Reports.Add(reports);
          }
        }
        // An existing ContainerItem with this name is reused. Otherwise a new one is made, with
        // origin New when the widget is off-canvas and the display name falling back to the item
        // name.
        ContainerItem containerItem = CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName) ?
                                          CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName) :
                                          GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName,
                                              string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName);
        // Only a newly created item is filled in and added. The global TotalControls list is then
        // rebuilt sorted by DisplayName: the item is added if its name is new, the sorted copy
        // goes into OrderedWidgets, and TotalControls is refilled from it. For example, "Sales"
        // and "Cost" come out as Cost, Sales.
        if (!CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
        {
          containerItem.ControlType = ControlTypeConstants.EjChart;
          containerItem.LabelSettings = label;
          containerItem.SubControlType = subtype;
          containerItem.IsControlConfigured = dataVisualizationControlObject.IsControlConfigured;
          CurrentDashboardReport.Controls.Add(containerItem);
          MainWindow.OrderedWidgets.Clear();
          if (!MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name)))
            MainWindow.TotalControls.Add(containerItem);
          MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
          MainWindow.TotalControls.Clear();
          MainWindow.OrderedWidgets.ForEach(i => MainWindow.TotalControls.Add(i));
        }
        // Two-way bindings keep the chart's display name, series type and configured state in sync
        // with the ContainerItem, so an edit on either side shows up on the other. They are set
        // after the item's fields are filled.
        dataVisualizationControlObject.SetBinding(DashboardControl.DisplayNameProperty,
            new Binding("DisplayName") { Source = containerItem, Mode = BindingMode.TwoWay });
        dataVisualizationControlObject.SetBinding(DashboardEjCommonChart.SeriesTypeProperty,
            new Binding("SubControlType") { Source = containerItem, Mode = BindingMode.TwoWay });
        dataVisualizationControlObject.SetBinding(DashboardControl.IsControlConfiguredProperty,
            new Binding("IsControlConfigured") { Source = containerItem, Mode = BindingMode.TwoWay });
        dashboardContainer.ControlName = dashboardItemName;
        // The container's name is set just before this call so its properties are bound to the
        // same ContainerItem as the chart.
        BindContainerPropertiesWithContainerItem(dashboardContainer, containerItem);
        if (!isNotInCanvas)
        {
          // AddChildren reports whether the container fit on the canvas at the tile. On failure
          // the name is released and the control is removed from the report, but the container is
          // still returned.
          bool isAdded = DesignCanvas.AddChildren(dashboardContainer, tileInformation);
          if (!isAdded)
          {
            RemoveDashboardItemName(dashboardItemName);
            CurrentDashboardReport.RemoveControl(dashboardItemName);
          }
        }
      }
      // Logging runs on every path with the final origin and tile, which may differ from the
      // arguments after the undo/redo downgrade or the Saved tile lookup. The chart object may be
      // null here.
      LogAddWidgetEventParamaters(controlOrigin, dataVisualizationControlObject, rowSpan, columnSpan, label, tileInformation);
      return dashboardContainer;
    }

    /// <summary>
    /// Add the EJ Comparison Chart Control into the Dashboard Designer.
    /// </summary>
    /// <param name="tileInformation">The tile information.</param>
    /// <param name="controlName">Give the name for the Comparison Chart Control. Set as null, if not want to specify the name.</param>
    /// <returns>Container which holds the EJ Comparison Chart Control.</returns>
    public DashboardControlsContainer AddEjComparisonChartControl(TileInformation tileInformation, string controlName, string oldName, string displayName, Guid id, int rowSpan, int columnSpan, LabelSettings label, string subtype, DashboardEjComparisonChart dashboardEjComparisonChart, RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
    {
      // The same name rule as in AddEjChartControl: oldName, else controlName, else a generated
      // comparison-chart name. A reused oldName is passed to AddDashboardItemName.
      var dashboardItemName = string.IsNullOrEmpty(oldName)
          ? (string.IsNullOrEmpty(controlName) ? GetDashboardItemName(ControlTypeConstants.EjComparisonChart) : controlName)
          : oldName;
      if (!string.IsNullOrEmpty(oldName))
        AddDashboardItemName(oldName);
      DashboardEjComparisonChart dashboardControlObject = null;
      DashboardControlsContainer dashboardContainer = null;
      string newControlName = ControlTypeConstants.EjComparisonChart;
      // As for plain charts, an undo/redo with no data engine is handled as a new comparison
      // chart.
      if (controlOrigin == ControlOrigin.UndoRedo && (dashboardEjComparisonChart.DataEngine == null))
        controlOrigin = ControlOrigin.New;
      switch (controlOrigin)
      {
        case ControlOrigin.New:
          {
            dashboardControlObject
                = new DashboardEjComparisonChart
                {
                  ChartType =
                      (Syncfusion.Dashboard.JavaScript.DataVisualization.SeriesType)
                          Enum.Parse(typeof(Syncfusion.Dashboard.JavaScript.DataVisualization.SeriesType),
                              string.IsNullOrEmpty(subtype) ? "Column" : subtype)
                };
            dashboardControlObject.Name = dashboardItemName;
            dashboardControlObject.Tag = dashboardItemName;
            dashboardControlObject.Id = id != Guid.Empty ? id : Guid.NewGuid();
            dashboardControlObject.IsResponsive = true;
            dashboardContainer = GetDashboardContainer(tileInformation, dashboardControlObject,
                rowSpan, columnSpan, label);
            // Unlike the plain chart path, a new comparison chart clears report elements left
            // under the same name. This runs after the container is built, so a reused name starts
            // without stale report content.
            ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
            break;
          }
        case ControlOrigin.Saved:
          {
            if (dashboardEjComparisonChart != null)
            {
              dashboardControlObject = dashboardEjComparisonChart;
              tileInformation = DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);
              dashboardContainer = GetDashboardContainer(tileInformation, dashboardControlObject, rowSpan,
                  columnSpan, label);
            }
            break;
          }
        case ControlOrigin.UndoRedo:
          {
            if (dashboardEjComparisonChart != null)
            {
              dashboardControlObject = dashboardEjComparisonChart;
              dashboardControlObject.Name = dashboardItemName;
              dashboardControlObject.Tag = dashboardItemName;
              dashboardControlObject.Id = id != Guid.Empty ? id : Guid.NewGuid();
              // The same lowest-free-number search as the plain chart's undo/redo branch, run on
              // the comparison chart's number list.
              if (_addedControlNames.ContainsKey(newControlName))
              {
                for (var i = 1; i <= _addedControlNames[newControlName].Count + 1; i++)
                {
                  if (!_addedControlNames[newControlName].Contains(i))
                  {
                    _addedControlNames[newControlName].Add(i);
                    break;
                  }
                }
              }

              // The supplied report becomes the chart's active report under the item name, and the
              // data engine is notified of the column change.
              dashboardControlObject.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
              dashboardControlObject.CurrentDashboardReport.SetActiveReport(dashboardItemName);
              NotifyActiveColumnChanged(dashboardControlObject.DataEngine, dashboardControlObject.CurrentDashboardReport);
              dashboardContainer = GetDashboardContainer(tileInformation, dashboardControlObject,
                rowSpan, columnSpan, label);
            }
            break;
          }
        case ControlOrigin.Cloned:
          {
            if (dashboardEjComparisonChart != null && tileInformation != null)
            {
              var parent = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjComparisonChart);
              var isParentAdded = DesignCanvas.Children.Contains(parent);
              // The chart is cloned under the same rule as plain charts: when the source container
              // is on this canvas, or during copy-paste.
              dashboardControlObject = (parent != null && isParentAdded) || isInControlCopyPaste
                            ? (dashboardEjComparisonChart.Clone() as DashboardEjComparisonChart)
                            : dashboardEjComparisonChart;
              dashboardControlObject.IsResponsive = true;
              isInControlCopyPaste = false;
              // Design mode is set by whether the canvas has room for the requested span at the
              // target tile.
              dashboardControlObject.IsInControlDesign = DesignCanvas.HaveSpaceForControl(tileInformation.Row, tileInformation.Column, rowSpan, columnSpan);
              dashboardControlObject.Name = dashboardItemName;
              dashboardControlObject.Tag = dashboardItemName;
              dashboardControlObject.Id = id != Guid.Empty ? id : Guid.NewGuid();
              // The subtype is recorded from the copy's chart type so the ContainerItem matches
              // the clone.
              subtype = dashboardControlObject.ChartType.ToString();
              if (!dashboardControlObject.EnableAssignData && MainWindow.DesignerTab != null && MainWindow.DesignerTab.SelectedItem != null &&
                                  MainWindow.DesignerTab.SelectedItem is DesignerTabItem &&
                                  (MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType ==
                                 DesignerTabItemType.DashboardDesigner)
                dashboardControlObject.EnableAssignData = true;
              // A renamed clone of the report is added only if no report of that name exists, then
              // it is made active and the data engine is notified. This step runs only when a data
              // engine and a report were both supplied.
              if (dashboardControlObject.DataEngine != null && clonedRelationalReport != null)
              {
                var clonedObject = clonedRelationalReport.Clone() as RelationalReport;
                clonedObject.ReportName = dashboardItemName;
                if (dashboardControlObject.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                {
                  dashboardControlObject.CurrentDashboardReport.Reports.Add(clonedObject);
                }
                dashboardControlObject.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                NotifyActiveColumnChanged(dashboardControlObject.DataEngine, dashboardControlObject.CurrentDashboardReport);
              }
              dashboardContainer = GetDashboardContainer(tileInformation, dashboardControlObject, rowSpan,
                  columnSpan, label);
            }
            break;
          }
      }
      // Registration, report merge, ContainerItem handling and bindings follow the same rules as
      // AddEjChartControl, with the comparison-chart control type recorded.
      if (dashboardControlObject != null && dashboardContainer != null)
      {
        if (!CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
        {
          if (!isNotInCanvas)
            CurrentDashboardReport.AddControlCanvas(dashboardItemName, dashboardControlObject);
          else
            CurrentDashboardReport.AddControl(dashboardItemName, dashboardControlObject);
        }
        else if (isNotInCanvas)
          CurrentDashboardReport.AddControl(dashboardItemName, dashboardControlObject);
        if (dashboardControlObject.CurrentDashboardReport != null && dashboardControlObject.CurrentDashboardReport.Reports.Count > 0)
        {
          foreach (RelationalReport reports in dashboardControlObject.CurrentDashboardReport.Reports)
          {
            if (!CurrentDashboardReport.Reports.Any(i => (i.ReportName).Equals(reports.ReportName)) && CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
              CurrentDashboardReport.Reports.Add(reports);
          }
        }
        // An item with this name is reused; otherwise one is created, using origin New when
        // off-canvas and the item name when no display name is given.
        ContainerItem containerItem = CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName) ?
                                          CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName) :
                                          GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName,
                                              string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName);
        if (!CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
        {
          containerItem.ControlType = ControlTypeConstants.EjComparisonChart;
          containerItem.LabelSettings = label;
          containerItem.SubControlType = subtype;
          containerItem.IsControlConfigured = dashboardControlObject.IsControlConfigured;
          // A new item is added, and TotalControls is rebuilt in DisplayName order through
          // OrderedWidgets, as for plain charts.
          CurrentDashboardReport.Controls.Add(containerItem);
          MainWindow.OrderedWidgets.Clear();
          if (!MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name)))
            MainWindow.TotalControls.Add(containerItem);
          MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
          MainWindow.TotalControls.Clear();
          MainWindow.OrderedWidgets.ForEach(i => MainWindow.TotalControls.Add(i));
        }
        // Two-way bindings tie the display name, series type and configured state of the
        // comparison chart to its ContainerItem.
        dashboardControlObject.SetBinding(DashboardControl.DisplayNameProperty,
            new Binding("DisplayName") { Source = containerItem, Mode = BindingMode.TwoWay });
        dashboardControlObject.SetBinding(DashboardEjCommonChart.SeriesTypeProperty,
            new Binding("SubControlType") { Source = containerItem, Mode = BindingMode.TwoWay });
        dashboardControlObject.SetBinding(DashboardControl.IsControlConfiguredProperty,
            new Binding("IsControlConfigured") { Source = containerItem, Mode = BindingMode.TwoWay });
        dashboardContainer.ControlName = dashboardItemName;
        BindContainerPropertiesWithContainerItem(dashboardContainer, containerItem);
        if (!isNotInCanvas)
        {
          // If the canvas refuses the container, the name and the registered control are rolled
          // back, but the container is still returned.
          bool isAdded = DesignCanvas.AddChildren(dashboardContainer, tileInformation);
          if (!isAdded)
          {
            RemoveDashboardItemName(dashboardItemName);
            CurrentDashboardReport.RemoveControl(dashboardItemName);
          }
        }
      }
      LogAddWidgetEventParamaters(controlOrigin, dashboardControlObject, rowSpan, columnSpan, label, tileInformation);
      return dashboardContainer;
    }

    #endregion
  }
}
