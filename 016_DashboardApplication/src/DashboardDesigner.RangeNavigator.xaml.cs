/*
 * Builds a range-navigator widget, wraps it in a dashboard container and registers it with the
 * designer's current report and its canvas. AddEjRangeNavigatorControl first settles the widget's
 * name. It then creates, reuses, restores or clones the navigator according to the ControlOrigin
 * it is given. Finally it records the widget's reports, ContainerItem and bindings.
 * GetDashboardContainer turns the LabelSettings into container properties and places the container
 * on the grid or at the drop point. The navigator, the designer's CurrentDashboardReport and the
 * MainWindow widget lists are shared state, so the order of registration matters.
 */
namespace DashboardApplication
{
    #region USING DIRECTIVES

    using Microsoft.Win32;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Serialization;
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using Orientation = System.Windows.Controls.Orientation;
    using Syncfusion.Dashboard.Base.Report;
    using DashboardApplication.DesignLayout;
    using System.Timers;
    using DashboardApplication.CustomControls;
    using Syncfusion.Dashboard.Base.Data;
    using Modules.Controls;
    using System.Globalization;
    using Application = System.Windows.Application;

    #endregion USING DIRECTIVES
    /// <summary>
    /// This is a DashboardDesigner class that contains the designer property and method details.
    /// </summary>
    public partial class DashboardDesigner : UserControl
    {
        /// <summary>
        /// This method is used for creating and adding a control to canvas.
        /// </summary>
        /// <param name="label">label(instance of LabelSettings)</param>
        /// <param name="dashboardEjRangeNavigator">dashboardEjRangeNavigator(instance of DashboardEjRangeNavigator)</param>
        /// <param name="clonedRelationalReport">clonedRelationalReport(instance of RelationalReport)</param>
        /// <param name="controlOrigin">controlOrigin(instance of ControlOrigin)</param>
        /// <param name="isNotInCanvas">isNotInCanvas(true when the control is not placed on the canvas)</param>
        public DashboardControlsContainer AddEjRangeNavigatorControl(TileInformation tileInformation, string controlName, string oldName, string displayName, Guid id, int rowsPan, int columnsPan, LabelSettings label, DashboardEjRangeNavigator dashboardEjRangeNavigator, RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            // To avoid null input 
            string currentName;
            // A non-empty oldName wins and is reserved again through AddDashboardItemName.
            // Otherwise controlName is used, or a fresh name is generated for the range-navigator
            // type when controlName is null or empty.
            if (string.IsNullOrEmpty(oldName))
            {
                currentName = string.IsNullOrEmpty(controlName) ? GetDashboardItemName(ControlTypeConstants.EjRangeNavigator) : controlName;
            }
            else
            {
                currentName = oldName;
                AddDashboardItemName(oldName);
            }
            DashboardEjRangeNavigator ejRangeNavigator = null;
            DashboardControlsContainer dashboardControl = null;
            string toolName = Modules.Controls.ControlTypeConstants.EjRangeNavigator;
            // An undo/redo navigator without a DataEngine cannot be restored with its data, so the
            // widget is rebuilt as a new one and the supplied instance is ignored.
            if (controlOrigin == ControlOrigin.UndoRedo)
            {
                if (dashboardEjRangeNavigator.DataEngine == null)
                {
                    controlOrigin = ControlOrigin.New;
                }
            }
            switch (controlOrigin)
            {
                case ControlOrigin.New:
                    ejRangeNavigator = new DashboardEjRangeNavigator();
                    ejRangeNavigator.Name = currentName;
                    ejRangeNavigator.Tag = currentName;
                    // An empty Guid means no identity was supplied, so a new one is issued;
                    // otherwise the caller's id is kept so references to the widget survive.
                    ejRangeNavigator.Id = id == Guid.Empty ? Guid.NewGuid() : id;
                    dashboardControl = GetDashboardContainer(tileInformation, ejRangeNavigator, rowsPan, columnsPan, label);
                    dashboardControl.ShowHeader = false;
                    dashboardControl.HeaderHeight = 0;                  
                    // Report elements left under the same name by an earlier widget are cleared so
                    // the new widget does not pick them up.
                    ClearReportElementsForNewWidgetsIfAlreadyExists(currentName);
                    break;
                case ControlOrigin.Saved:
                    if (dashboardEjRangeNavigator != null)
                    {

                        ejRangeNavigator = dashboardEjRangeNavigator;
                        // For a saved layout the tile is looked up again on the canvas by its row
                        // and column, so tileInformation must not be null in this case.
                        tileInformation = DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);
                        dashboardControl = GetDashboardContainer(tileInformation, ejRangeNavigator, rowsPan, columnsPan, label);
                    }

                    break;
                case ControlOrigin.UndoRedo:
                  
                    if (dashboardEjRangeNavigator != null)
                    {
                        ejRangeNavigator = dashboardEjRangeNavigator;
                        ejRangeNavigator.Name = currentName;
                        ejRangeNavigator.Tag = currentName;
                        ejRangeNavigator.Id = id == Guid.Empty ? Guid.NewGuid() : id;

                        // The loop reserves the lowest free number from 1 to Count+1; since Count
                        // numbers cannot fill Count+1 slots, one is always added. Example: {1,2,4}
                        // has Count 3, the loop tries 1 to 4 and adds 3.
                        if (_addedControlNames.ContainsKey(toolName))
                        {
                            for (var i = 1; i <= _addedControlNames[toolName].Count + 1; i++)
                            {
                                if (!_addedControlNames[toolName].Contains(i))
                                {
                                    _addedControlNames[toolName].Add(i);
                                    break;
                                }
                            }
                        }
                       
                            // The caller's report is attached and the report named after the
                            // widget is made active, then listeners are told about the active
                            // columns.
                            ejRangeNavigator.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                            ejRangeNavigator.CurrentDashboardReport.SetActiveReport(currentName);
                            NotifyActiveColumnChanged(ejRangeNavigator.DataEngine, ejRangeNavigator.CurrentDashboardReport);
                        
                        dashboardControl = GetDashboardContainer(tileInformation, ejRangeNavigator, rowsPan, columnsPan, label);
                    }
                    break;
                case ControlOrigin.Cloned:
                    if (dashboardEjRangeNavigator != null && tileInformation != null)
                    {
                        // The instance is cloned only when its container is still on the canvas or
                        // a copy-paste is in progress; otherwise the detached original is reused
                        // as it is.
                        DashboardControlsContainer controlContainer = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjRangeNavigator);
                        var isControlContainerAvailableInCanvas = DesignCanvas.Children.Contains(controlContainer);
                        ejRangeNavigator = (controlContainer != null && isControlContainerAvailableInCanvas) || isInControlCopyPaste
                            ? dashboardEjRangeNavigator.Clone() as DashboardEjRangeNavigator
                            : dashboardEjRangeNavigator;
                        // The copy-paste flag is reset at once so it affects only this one paste.
                        isInControlCopyPaste = false;
                        ejRangeNavigator.ToggleResponsiveness();
                        ejRangeNavigator.Name = currentName;
                        ejRangeNavigator.Tag = currentName;
                        ejRangeNavigator.Id = id == Guid.Empty ? Guid.NewGuid() : id;
                        if (!ejRangeNavigator.EnableAssignData)
                        {
                            // Because && binds tighter than ||, and this branch runs only when
                            // EnableAssignData is false, the result reduces to whether the
                            // selected designer tab is a DashboardDesigner tab.
                            ejRangeNavigator.EnableAssignData = MainWindow.DesignerTab != null && MainWindow.DesignerTab.SelectedItem != null && MainWindow.DesignerTab.SelectedItem is DesignerTabItem && (MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner || ejRangeNavigator.EnableAssignData;
                        }
                        if (ejRangeNavigator.DataEngine != null)
                        {
                            if (clonedRelationalReport != null)
                            {
                                // The report is cloned again and renamed to the widget name so
                                // that SetActiveReport(currentName) can find it. It is added only
                                // when no report with that name exists, which avoids duplicates.
                                RelationalReport report = clonedRelationalReport.Clone() as RelationalReport;
                                report.ReportName = currentName;

                                if (ejRangeNavigator.CurrentDashboardReport.Reports.FindReportByName(currentName) == null)
                                {
                                    ejRangeNavigator.CurrentDashboardReport.Reports.Add(report);
                                }
                                ejRangeNavigator.CurrentDashboardReport.SetActiveReport(currentName);
                                NotifyActiveColumnChanged(ejRangeNavigator.DataEngine, ejRangeNavigator.CurrentDashboardReport);
                            }
                        }
                        dashboardControl = GetDashboardContainer(tileInformation, ejRangeNavigator, rowsPan, columnsPan, label);
                        // Unlike a new widget, whose header is hidden, a cloned widget keeps the
                        // header visibility from its label settings.
                        dashboardControl.ShowHeader = label.ShowHeader;
                    }
                    break;
            }
            // Registration happens only when a navigator and a container were both produced; an
            // unknown origin or null inputs leave both null and skip it.
            if (ejRangeNavigator != null && dashboardControl != null)
            {
                // A first registration goes to the canvas or to the off-canvas list depending on
                // isNotInCanvas. An already known name is registered again only for off-canvas
                // use.
                if (!CurrentDashboardReport.AddedControls.ContainsKey(currentName))
                {
                    if (!isNotInCanvas)
                    {
                        CurrentDashboardReport.AddControlCanvas(currentName, ejRangeNavigator);
                    }
                    else
                    {
                        CurrentDashboardReport.AddControl(currentName, ejRangeNavigator);
                    }
                }
                else
                {
                    if ((isNotInCanvas))
                    {
                        CurrentDashboardReport.AddControl(currentName, ejRangeNavigator);
                    }
                }
                if (ejRangeNavigator.CurrentDashboardReport != null && ejRangeNavigator.CurrentDashboardReport.Reports.Count > 0)
                {
                    // The widget's own reports are copied into the designer's report only when no
                    // report has that name yet and a widget with that name exists in
                    // WidgetCollection.
                    foreach (var reports in ejRangeNavigator.CurrentDashboardReport.Reports)
                    {
                        // to avoid adding dublication for aggregations
                        if (!CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName)))
                            if (CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                            {
                                CurrentDashboardReport.Reports.Add(reports);
                            }
                    }
                }
                // An existing ContainerItem with the same name is reused. Otherwise one is built,
                // and off-canvas widgets are always built as New, with the display name falling
                // back to the control name.
                ContainerItem containerItem = !CurrentDashboardReport.Controls.Any(i => i.Name == currentName)
                    ? GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, currentName, string.IsNullOrEmpty(displayName) ? currentName : displayName)
                    : CurrentDashboardReport.Controls.First(i => i.Name == currentName);

                if (!CurrentDashboardReport.Controls.Any(i => i.Name == currentName))
                {
                    containerItem.ControlType = ControlTypeConstants.EjRangeNavigator;
                    containerItem.SubControlType = ControlTypeConstants.EjRangeNavigator;
                    containerItem.LabelSettings = label;
                    containerItem.IsControlConfigured = ejRangeNavigator.IsControlConfigured;
                    CurrentDashboardReport.Controls.Add(containerItem);
                    // TotalControls is rebuilt in DisplayName order. Example: existing "B" and "D"
                    // plus a new "C" become B, C, D.
                    MainWindow.OrderedWidgets.Clear();
                    if (!(MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name))))
                    {
                        MainWindow.TotalControls.Add(containerItem);

                    }
                    MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                    MainWindow.TotalControls.Clear();
                    MainWindow.OrderedWidgets.ForEach(i => MainWindow.TotalControls.Add(i));

                }
                containerItem.ShowHeader = dashboardControl.ShowHeader;
                // Two-way bindings keep the navigator's display name and configured flag in step
                // with its ContainerItem in both directions.
                ejRangeNavigator.SetBinding(DashboardControl.DisplayNameProperty, new Binding("DisplayName")
                {
                    Source = containerItem,
                    Mode = BindingMode.TwoWay
                });
                ejRangeNavigator.SetBinding(DashboardControl.IsControlConfiguredProperty, new Binding("IsControlConfigured")
                {
                    Source = containerItem,
                    Mode = BindingMode.TwoWay
                });
                // The container's name and the item's properties are set before the canvas add, so
                // the canvas sees a fully bound container.
                dashboardControl.ControlName = currentName;
                BindContainerPropertiesWithContainerItem(dashboardControl, containerItem);
                // When the canvas refuses the container, the name is released and the control is
                // unregistered, but the container is still returned to the caller.
                if (!isNotInCanvas && !DesignCanvas.AddChildren(dashboardControl, tileInformation))
                {
                    RemoveDashboardItemName(currentName);
                    CurrentDashboardReport.RemoveControl(currentName);
                }

            }
            // The add is logged even when no navigator was produced, so ejRangeNavigator may be
            // null here.
            LogAddWidgetEventParamaters(controlOrigin, ejRangeNavigator, rowsPan, columnsPan, label, tileInformation);
            return dashboardControl;
        }
        /// <summary>
        /// Wraps any framework element in a DashboardControlsContainer whose header, export,
        /// padding and border options come from the label settings. The container is then
        /// positioned either by tile grid cells or at the last drop point.
        /// </summary>
        private DashboardControlsContainer GetDashboardContainer(TileInformation tileInformation, FrameworkElement frameworkElement, int rowSpan,int columnSpan, LabelSettings lab)
        {
            var dashboardControl = new DashboardControlsContainer(frameworkElement)
            {
                ShowHeader = lab.ShowHeader,
                ShowDescription = lab.ShowDescription,
                ShowBorder = lab.ShowBorder,
                HeaderText = lab.HeaderText,
                SubTitle = lab.SubTitle,
                LabelAlignment = (System.Windows.HorizontalAlignment)lab.LabelAlignment,
                CornerRadiusValue = lab.CornerRadius,
                HeaderHeight = lab.HeaderHeight,
                EnableCsvExport = lab.EnableCsvExport,
                EnableExcelExport = !lab.EnableExcelExport.HasValue || lab.EnableExcelExport.Value,
                EnableImageExport = lab.EnableImageExport,
                EnablePdfExport = !lab.EnablePdfExport.HasValue || lab.EnablePdfExport.Value,
                ShowMaximize = lab.ShowMaximize,
                ViewData = lab.ViewData.HasValue
                    ? lab.ViewData.Value
                    : true,
                ShowLinkIcon = lab.ShowLinkIcon,
                ShowDrillThroughIcon = lab.ShowDrillThroughIcon,
                EnableComment = lab.EnableComment,
                HeaderFontStyle = lab.IsItalic ? FontStyles.Italic : FontStyles.Normal,
                HeaderFontWeight = lab.IsBold ? FontWeights.Bold : FontWeights.Normal,
            };
          
            // The colour strings are parsed by the WPF ColorConverter, for example "#FF0000". Null
            // means the container's default colour is kept.
            if (lab.HeaderLabelForeground != null)
            {
                dashboardControl.HeaderLabelForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(lab.HeaderLabelForeground));
            }
            if (lab.HeaderLabelBackground != null)
            {
                dashboardControl.HeaderLabelBackground = (Color)ColorConverter.ConvertFromString(lab.HeaderLabelBackground.ToString());
            }
            // The stored corner radius is converted to a 16-bit integer and applied as one radius
            // to all four corners.
            dashboardControl.CornerRadius = new CornerRadius(Convert.ToInt16(dashboardControl.CornerRadiusValue,CultureInfo.InvariantCulture));
            dashboardControl.ControlPadding = new Thickness(lab.ControlPaddingLeft, lab.ControlPaddingTop, lab.ControlPaddingRight, lab.ControlPaddingBottom);
            dashboardControl.ContentPadding = new Thickness(lab.ContentPaddingLeft, lab.ContentPaddingTop, lab.ContentPaddingRight, lab.ContentPaddingBottom);
            dashboardControl.Description = lab.Description;
            dashboardControl.Name = frameworkElement.Name;
            dashboardControl.Tag = frameworkElement.Name;
            // Without tile information the container takes one tile's size minus 5 pixels and is
            // placed at the drop point. It stays unsized when the tile width is 0, for example
            // before any tiles have been measured.
            if (tileInformation == null)
            {
                if (DesignCanvas.TileSize.Width != 0)
                {
                    dashboardControl.Width = DesignCanvas.TileSize.Width - 5;
                    dashboardControl.Height = DesignCanvas.TileSize.Height - 5;
                    Canvas.SetTop(dashboardControl, _dropPoint.Y);
                    Canvas.SetLeft(dashboardControl, _dropPoint.X);
                }
            }           
            else
            {
                // Grid cells and canvas offsets are set only when both spans are positive; a zero
                // span leaves the container unplaced.
                if (rowSpan > 0 && columnSpan>0)
                {              
                    Grid.SetRow(dashboardControl, tileInformation.Row);                  
                    Grid.SetColumn(dashboardControl, tileInformation.Column);                   
                    Grid.SetColumnSpan(dashboardControl, columnSpan);                  
                    Grid.SetRowSpan(dashboardControl, rowSpan);                    
                    Canvas.SetTop(dashboardControl, tileInformation.Top);                    
                    Canvas.SetLeft(dashboardControl, tileInformation.Left);                    
                }

            }
            if (dashboardControl != null)
            {
                var dashboardDataControl = frameworkElement as DashboardDataControl;
                // The element must be a DashboardDataControl with a non-null Tag, because its
                // control type and tag decide the header layout below.
                var controlType = dashboardDataControl.ControlType;
                var tag = dashboardDataControl.Tag.ToString();
                ControlName = controlType;
                // The shared ControlName field is set as a side effect; a CheckBox whose tag
                // mentions RadioButton is reported as a RadioButton.
                if (ControlName == "CheckBox" && tag.Contains("RadioButton"))
                {
                    ControlName = "RadioButton";
                }

                // The row height is rowSpan times the tile height. Below 60 pixels, combo boxes,
                // range sliders and date pickers show only an icon. Example: one row of 50 pixels
                // gives 50, which is below 60.
                if (rowSpan * DesignCanvas.TileHeight < 60 &&
                    (controlType == "ComboBox" ||
                     controlType == "RangeSlider" ||
                     controlType == "DatePicker"))
                {
                    dashboardControl.IsIconVisible = Visibility.Visible;
                    dashboardControl.IsTitleGridVisible = Visibility.Collapsed;
                    dashboardControl.IsClearFilterVisible = Visibility.Collapsed;
                    dashboardControl.IsTitleIconVisible = Visibility.Collapsed;

                }
                else if (rowSpan * DesignCanvas.TileHeight < 90 &&
                    (controlType == "CheckBox" ||
                     controlType == "ListBox" ||
                     controlType == "RadioButton" ||
                     controlType == "RangeNavigator"))
                {
                    // Below 90 pixels, list-style controls and range navigators show only a title
                    // icon with no title grid or clear-filter button. Example: one row of 80
                    // pixels.
                    dashboardControl.IsIconVisible = Visibility.Collapsed;
                    dashboardControl.IsTitleGridVisible = Visibility.Collapsed;
                    dashboardControl.IsTitleIconVisible = Visibility.Visible;
                    dashboardControl.IsClearFilterVisible = Visibility.Collapsed;
                }
                else
                {
                    // Taller containers, and types not listed above, get the full title grid with
                    // a clear-filter button.
                    dashboardControl.IsIconVisible = Visibility.Collapsed;
                    dashboardControl.IsTitleGridVisible = Visibility.Visible;
                    dashboardControl.IsTitleIconVisible = Visibility.Collapsed;
                    dashboardControl.IsClearFilterVisible = Visibility.Visible;
                }
            }
            // Widget actions are loaded last, once the container is fully configured.
            LoadWidgetAction(frameworkElement, dashboardControl);
            return dashboardControl;
        }
    }
}
