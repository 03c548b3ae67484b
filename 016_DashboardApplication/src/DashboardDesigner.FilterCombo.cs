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
    public partial class DashboardDesigner : UserControl
    {
        /// <summary>
        /// Adds the combo box filter widget, new, saved, undone or cloned, as the list box filter
        /// it derives from is added, under the combo box's own name and type.
        /// </summary>
        public DashboardControlsContainer AddEjFilterComboControl(TileInformation tileInformation, string oldName,
            string controlName, string displayName, Guid id, int rowSpan, int columnSpan, LabelSettings label, DashboardEjFilterComboBox dashboardEjFilterComboBox,
            RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            var dashboardItemName = string.Empty;

            if (string.IsNullOrEmpty(oldName))
                dashboardItemName = string.IsNullOrEmpty(controlName)
                    ? GetDashboardItemName(ControlTypeConstants.EjFilterCombo)
                    : controlName;
            else
            {
                dashboardItemName = oldName;
                AddDashboardItemName(oldName);
            }

            DashboardEjFilterComboBox ejFilterComboControl = null;
            DashboardControlsContainer dashBoardContainer = null;
            string widgetname = ControlTypeConstants.EjFilterCombo;
            if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjFilterComboBox.DataEngine == null)
                controlOrigin = ControlOrigin.New;
            switch (controlOrigin)
            {
                case ControlOrigin.New:
                    ejFilterComboControl = new DashboardEjFilterComboBox();
                    ejFilterComboControl.Name = dashboardItemName;
                    ejFilterComboControl.Tag = dashboardItemName;
                    ejFilterComboControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                    dashBoardContainer = GetDashboardContainer(tileInformation, ejFilterComboControl, rowSpan, columnSpan, label);
                    ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                    break;

                case ControlOrigin.Saved:
                    if (dashboardEjFilterComboBox != null)
                    {
                        ejFilterComboControl = dashboardEjFilterComboBox;
                        tileInformation = DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);

                        dashBoardContainer = GetDashboardContainer(tileInformation, ejFilterComboControl, rowSpan, columnSpan, label);
                    }
                    break;

                case ControlOrigin.UndoRedo:
                    if (dashboardEjFilterComboBox != null)
                    {
                        ejFilterComboControl = dashboardEjFilterComboBox;
                        ejFilterComboControl.Name = dashboardItemName;
                        ejFilterComboControl.Tag = dashboardItemName;
                        ejFilterComboControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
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
                        ejFilterComboControl.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                        ejFilterComboControl.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                        this.NotifyActiveColumnChanged(ejFilterComboControl.DataEngine, ejFilterComboControl.CurrentDashboardReport);

                        dashBoardContainer = GetDashboardContainer(tileInformation, ejFilterComboControl, rowSpan, columnSpan, label);
                    }
                    break;

                case ControlOrigin.Cloned:
                    if (dashboardEjFilterComboBox != null && tileInformation != null)
                    {

                        DashboardControlsContainer dashboardControlsContainer = DesignLayout.ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjFilterComboBox);
                        bool isAvilableInCanvasch = this.DesignCanvas.Children.Contains(dashboardControlsContainer);
                        ejFilterComboControl = (dashboardControlsContainer != null && isAvilableInCanvasch || isInControlCopyPaste)
                            ? (dashboardEjFilterComboBox.Clone() as DashboardEjFilterComboBox)
                            : dashboardEjFilterComboBox;
                        isInControlCopyPaste = false;
                        ejFilterComboControl.Name = dashboardItemName;
                        ejFilterComboControl.Tag = dashboardItemName;
                        ejFilterComboControl.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        if (!ejFilterComboControl.EnableAssignData)
                            ejFilterComboControl.EnableAssignData = MainWindow.DesignerTab != null &&
                                                                        MainWindow.DesignerTab.SelectedItem != null &&
                                                                        (MainWindow.DesignerTab.SelectedItem is DesignerTabItem &&
                                                                        (MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner) ||
                                                                        ejFilterComboControl.EnableAssignData;

                        if (ejFilterComboControl.DataEngine != null && clonedRelationalReport != null)
                        {
                            RelationalReport cloneReport = clonedRelationalReport.Clone() as RelationalReport;
                            cloneReport.ReportName = dashboardItemName;

                            if (ejFilterComboControl.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                            {
                                ejFilterComboControl.CurrentDashboardReport.Reports.Add(cloneReport);
                            }

                            ejFilterComboControl.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                            this.NotifyActiveColumnChanged(ejFilterComboControl.DataEngine, ejFilterComboControl.CurrentDashboardReport);
                        }

                        dashBoardContainer = GetDashboardContainer(tileInformation, ejFilterComboControl, rowSpan, columnSpan, label);
                    }
                    break;
            }

            if (ejFilterComboControl != null && dashBoardContainer != null)
            {
                if (!this.CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                {
                    if (!isNotInCanvas)
                    {
                        this.CurrentDashboardReport.AddControlCanvas(dashboardItemName, ejFilterComboControl);
                    }
                    else
                    {
                        this.CurrentDashboardReport.AddControl(dashboardItemName, ejFilterComboControl);
                    }
                }
                else if (isNotInCanvas)
                    this.CurrentDashboardReport.AddControl(dashboardItemName, ejFilterComboControl);
                if (ejFilterComboControl.CurrentDashboardReport != null && ejFilterComboControl.CurrentDashboardReport.Reports.Count > 0)
                {
                    foreach (var reports in ejFilterComboControl.CurrentDashboardReport.Reports)
                    {
                        if (!CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName)) && CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                        {
                            CurrentDashboardReport.Reports.Add(reports);
                        }
                    }
                }


                var containerItem = !CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName)
                    ? GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName)
                    : CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName);

                if (!CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                {
                    containerItem.ControlType = ControlTypeConstants.EjFilterCombo;
                    containerItem.LabelSettings = label;

                    containerItem.IsControlConfigured = ejFilterComboControl.IsControlConfigured;
                    containerItem.SubControlType = ControlTypeConstants.EjFilterCombo;
                    CurrentDashboardReport.Controls.Add(containerItem);

                    MainWindow.OrderedWidgets.Clear();
                    if (!MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name)))
                        MainWindow.TotalControls.Add(containerItem);
                    MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                    MainWindow.TotalControls.Clear();
                    MainWindow.OrderedWidgets.ForEach(i => MainWindow.TotalControls.Add(i));
                }

                ejFilterComboControl.SetBinding(DashboardEjFilterComboBox.DisplayNameProperty, new Binding("DisplayName") { Source = containerItem, Mode = BindingMode.TwoWay });
                dashBoardContainer.ControlName = dashboardItemName;
                ejFilterComboControl.SetBinding(DashboardEjFilterComboBox.IsControlConfiguredProperty, new Binding("IsControlConfigured") { Source = containerItem, Mode = BindingMode.TwoWay });
                BindContainerPropertiesWithContainerItem(dashBoardContainer, containerItem);
                if (!isNotInCanvas && !DesignCanvas.AddChildren(dashBoardContainer, tileInformation))
                {
                    RemoveDashboardItemName(dashboardItemName);
                    this.CurrentDashboardReport.RemoveControl(dashboardItemName);
                }
                LogAddWidgetEventParamaters(controlOrigin, ejFilterComboControl, rowSpan, columnSpan, label, tileInformation);
            }
            return dashBoardContainer;
        }
    }
}
