/*
 * Adds a grid widget to the dashboard designer and registers it with the current dashboard report.
 * AddEjGridControl settles on an item name, then builds, reuses or clones the widget depending on
 * its origin and attaches its report. It wraps the widget in a container, records the control and
 * its reports in CurrentDashboardReport, and keeps MainWindow.TotalControls sorted by display
 * name. It binds the widget and the container to a shared ContainerItem and, unless isNotInCanvas
 * is set, places the container on DesignCanvas. The two label helpers copy the container's current
 * label values into LabelSettings before binding them, so binding does not overwrite what the
 * container already shows.
 */
using DashboardApplication.Converter;
using DashboardApplication.CustomControls;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.Server.Base.Encryption;
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceProcess;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using System.Xml.Serialization;

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        #region Events

        /// <summary>
        /// Adds Ej Grid to the Dashboard Designer
        /// </summary>
        /// <param name="tileInformation"></param>
        /// <param name="controlName"></param>
        /// <param name="displayName"></param>
        /// <returns></returns>
        public DashboardControlsContainer AddEjGridControl(TileInformation tileInformation, string controlName, string oldName, string displayName, Guid id, int rowSpan, int columnSpan, LabelSettings label, Modules.Controls.DashboardEjGrid dashboardEjGrid, RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            string dashboardItemName;
            // A non-empty oldName always wins and is registered again through
            // AddDashboardItemName. Otherwise controlName is used, and when that is empty too a
            // name is generated for the grid type.
            if (string.IsNullOrEmpty(oldName))
            {
                dashboardItemName = string.IsNullOrEmpty(controlName) ? GetDashboardItemName(ControlTypeConstants.EjGrid) : controlName;
            }
            else
            {
                dashboardItemName = oldName;
                AddDashboardItemName(oldName);
            }
            // An undo/redo widget without a DataEngine cannot carry its report, so it is handled
            // as a new widget and the passed instance is ignored.
            if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjGrid != null && dashboardEjGrid.DataEngine == null)
            {
                controlOrigin = ControlOrigin.New;
            }
            Modules.Controls.DashboardEjGrid widget = null;
            DashboardControlsContainer dashboardItem = null;
            string controlType = ControlTypeConstants.EjGrid;
            switch (controlOrigin)
            {
                // A fresh widget keeps a caller-supplied Id when it is non-empty and otherwise
                // gets a new Guid. Any leftover report with the same name is then emptied, so the
                // new grid starts with no row, column or calculation elements.
                case ControlOrigin.New:
                    widget = new Modules.Controls.DashboardEjGrid { Name = dashboardItemName, Tag = dashboardItemName, Id = id != Guid.Empty ? id : Guid.NewGuid() };
                    dashboardItem = GetDashboardContainer(tileInformation, widget, rowSpan, columnSpan, label);
                    ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                    break;
                // A saved widget is reused as passed, and its tile is looked up again on
                // DesignCanvas from the stored row and column. When dashboardEjGrid is null,
                // widget stays null, nothing is registered and null is returned.
                case ControlOrigin.Saved:
                    if (dashboardEjGrid != null)
                    {
                        widget = dashboardEjGrid;
                        tileInformation = DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);
                        dashboardItem = GetDashboardContainer(tileInformation, widget, rowSpan, columnSpan, label);
                    }
                    break;
                case ControlOrigin.UndoRedo:
                    if (dashboardEjGrid != null)
                    {
                        widget = dashboardEjGrid;
                        widget.Name = dashboardItemName;
                        widget.Tag = dashboardItemName;
                        widget.Id = id != Guid.Empty ? id : Guid.NewGuid();
                        // Claims the lowest positive number not yet used for this control type.
                        // For example, with {1, 3} the loop checks 1 to 3, finds 2 missing and
                        // adds it. Because it checks Count + 1 candidates against Count entries, a
                        // free number is always found.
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
                        // Restores the captured report into the widget and makes the report named
                        // after the item active, so the grid's columns are refreshed from it.
                        widget.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                        widget.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                        this.NotifyActiveColumnChanged(widget.DataEngine, widget.CurrentDashboardReport, null);
                        dashboardItem = GetDashboardContainer(tileInformation, widget, rowSpan, columnSpan, label);
                    }
                    break;
                case ControlOrigin.Cloned:
                    if (dashboardEjGrid != null && tileInformation != null)
                    {
                        // Tests whether the source grid's parent container is already on the
                        // canvas. In that case, or during copy-paste, the grid is cloned so the
                        // original stays where it is. Otherwise the passed instance itself is
                        // moved.
                        bool isItemAlreadyInCanvas = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjGrid) != null && (DesignCanvas.Children.Contains(ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjGrid)));
                        widget = isItemAlreadyInCanvas || isInControlCopyPaste ? dashboardEjGrid.Clone() as Modules.Controls.DashboardEjGrid : dashboardEjGrid;
                        // The copy-paste flag is reset before it is read again, so the widget's
                        // IsInControlDesign ends up false.
                        isInControlCopyPaste = false;
                        widget.IsInControlDesign = isInControlCopyPaste;
                        widget.Name = dashboardItemName;
                        widget.Tag = dashboardItemName;
                        widget.Id = (id != Guid.Empty) ? id : Guid.NewGuid();
                        // Assigning data is turned on only when the selected designer tab is a
                        // dashboard designer. A widget that already allows it keeps it.
                        if (!widget.EnableAssignData)
                        {
                            widget.EnableAssignData = (MainWindow.DesignerTab != null && MainWindow.DesignerTab.SelectedItem != null
                                && MainWindow.DesignerTab.SelectedItem is DesignerTabItem && (MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner) || widget.EnableAssignData;
                        }
                        // The report is cloned and renamed to the new item name, so the copy's
                        // report is not shared with the source grid. It is added only when no
                        // report of that name exists, and it is made active either way.
                        if (widget.DataEngine != null && clonedRelationalReport != null && widget.CurrentDashboardReport != null)
                        {
                            var selectedReport = (clonedRelationalReport.Clone() as RelationalReport);
                            selectedReport.ReportName = dashboardItemName;
                            if (widget.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                            {
                                widget.CurrentDashboardReport.Reports.Add(selectedReport);
                            }
                            widget.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                            this.NotifyActiveColumnChanged(widget.DataEngine, widget.CurrentDashboardReport, null);
                        }
                        dashboardItem = GetDashboardContainer(tileInformation, widget, rowSpan, columnSpan, label);
                    }
                    break;
            }
            // Registration runs only when a widget and a container were produced. A Saved,
            // UndoRedo or Cloned call with a null grid skips all of it.
            if (widget != null && dashboardItem != null)
            {
                // A name not yet in AddedControls is added as a canvas control or as an off-canvas
                // control, depending on isNotInCanvas. A name already present is added again only
                // on the off-canvas path.
                if (!CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                {
                    if (!isNotInCanvas)
                        CurrentDashboardReport.AddControlCanvas(dashboardItemName, widget);
                    else
                        CurrentDashboardReport.AddControl(dashboardItemName, widget);
                }
                else
                {
                    if (isNotInCanvas)
                        CurrentDashboardReport.AddControl(dashboardItemName, widget);
                }
                if (widget.CurrentDashboardReport != null && widget.CurrentDashboardReport.Reports.Count > 0)
                {
                    // Each of the widget's reports is copied up to the dashboard only when the
                    // dashboard has no report of that name and its WidgetCollection holds a widget
                    // under that name.
                    foreach (var reports in widget.CurrentDashboardReport.Reports)
                    {
                        if (!CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName)) && CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                        {
                            CurrentDashboardReport.Reports.Add(reports);
                        }
                    }
                }
                // An existing ContainerItem with the same name is reused. Otherwise a new one is
                // built, always with origin New for off-canvas widgets, and with displayName
                // falling back to the item name.
                var containerItem = !(CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                                            ? GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName)
                                            : CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName);
                // Only a newly created item is configured and added. TotalControls is then rebuilt
                // in DisplayName order, so adding "Sales" and then "Area" leaves "Area" first.
                if (!(CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName)))
                {
                    containerItem.ControlType = ControlTypeConstants.EjGrid;
                    containerItem.SubControlType = ControlTypeConstants.EjGrid;
                    containerItem.LabelSettings = label;
                    containerItem.IsControlConfigured = widget.IsControlConfigured;
                    CurrentDashboardReport.Controls.Add(containerItem);
                    MainWindow.OrderedWidgets.Clear();
                    if (!MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name)))
                    {
                        MainWindow.TotalControls.Add(containerItem);
                    }
                    MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                    MainWindow.TotalControls.Clear();
                    MainWindow.OrderedWidgets.ForEach(i => MainWindow.TotalControls.Add(i));
                }
                // Two-way bindings keep the widget's display name and configured flag in step with
                // the ContainerItem, whichever side changes.
                widget.SetBinding(DashboardControl.DisplayNameProperty, new Binding("DisplayName") { Source = containerItem, Mode = BindingMode.TwoWay });
                widget.SetBinding(DashboardControl.IsControlConfiguredProperty, new Binding("IsControlConfigured") { Source = containerItem, Mode = BindingMode.TwoWay });

                dashboardItem.ControlName = dashboardItemName;

                // Runs after the ContainerItem exists, because the container's header and label
                // properties are bound to it.
                BindContainerPropertiesWithContainerItem(dashboardItem, containerItem);

                if (!isNotInCanvas)
                {
                    // If the canvas refuses the container, the name and the control registration
                    // are rolled back. The container is still returned to the caller.
                    if (!DesignCanvas.AddChildren(dashboardItem, tileInformation))
                    {
                        RemoveDashboardItemName(dashboardItemName);
                        CurrentDashboardReport.RemoveControl(dashboardItemName);
                    }
                }
            }
            // Logging runs on every call, including those where no widget was produced.
            LogAddWidgetEventParamaters(controlOrigin, widget, rowSpan, columnSpan, label, tileInformation);
            return dashboardItem;
        }

        /// <summary>
        /// Acts only when a report with this exact name already exists. It empties that report's
        /// row, column, calculation and custom widget elements in place instead of removing the
        /// report, and skips any list that is null.
        /// </summary>
        private void ClearReportElementsForNewWidgetsIfAlreadyExists(string dashboardItemName)
        {
            if (CurrentDashboardReport != null && CurrentDashboardReport.Reports != null && CurrentDashboardReport.Reports.Count > 0 && CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(dashboardItemName)))
            {
                var existingReport = CurrentDashboardReport.Reports.FirstOrDefault(i => i.ReportName.Equals(dashboardItemName));
                if (existingReport.RowElements != null)
                    existingReport.RowElements.Clear();
                if (existingReport.ColumnElements != null)
                    existingReport.ColumnElements.Clear();
                if (existingReport.Calculations != null)
                    existingReport.Calculations.Clear();
                if (existingReport.CustomWidgetElements != null)
                    existingReport.CustomWidgetElements.Clear();
            }
        }

        private static void BindContainerPropertiesWithContainerItem(DashboardControlsContainer container, ContainerItem containerItem)
        {
            // Nothing is bound when either side is null.
            if (container == null || containerItem == null)
            {
                return;
            }
            // The header text is bound to DisplayName even when there are no LabelSettings.
            container.SetBinding(DashboardControlsContainer.HeaderTextProperty, new Binding("DisplayName") { Source = containerItem, Mode = BindingMode.TwoWay });
            // A null subtitle becomes an empty string before it is copied into LabelSettings.
            if (container.SubTitle == null)
                container.SubTitle = string.Empty;
            if (containerItem.LabelSettings != null)
            {
                // Copying first matters: on SetBinding WPF pushes the source value into the
                // container, so without the copy the container would take the settings' old values
                // instead of keeping its own.
                SetLabelPropertiesFromContainer(container, containerItem);
                container.SetBinding(DashboardControlsContainer.LabelAlignmentProperty, new Binding("LabelAlignment") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.DescriptionProperty, new Binding("Description") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.ShowDescriptionProperty, new Binding("ShowDescription") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.ShowHeaderProperty, new Binding("ShowHeader") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.ShowMaximizeProperty, new Binding("ShowMaximize") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.ShowLinkIconProperty, new Binding("ShowLinkIcon") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.ShowDrillThroughIconProperty, new Binding("ShowDrillThroughIcon") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.EnableCsvExportProperty, new Binding("EnableCsvExport") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.EnableImageExportProperty, new Binding("EnableImageExport") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.EnableCommentProperty, new Binding("EnableComment") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.HeaderHeightProperty, new Binding("HeaderHeight") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.ShowBorderProperty, new Binding("ShowBorder") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.HeaderTextProperty, new Binding("DisplayName") { Source = containerItem, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.SubTitleProperty, new Binding("SubTitle") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                container.SetBinding(DashboardControlsContainer.ViewDataProperty, new Binding("ViewData") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay });
                // The converters turn stored settings into WPF types: a double into a
                // CornerRadius, booleans into FontWeight and FontStyle, and strings into a brush
                // and a color.
                container.SetBinding(DashboardControlsContainer.CornerRadiusProperty, new Binding("CornerRadius") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay, Converter = new DoubleToCornerRadiusConverter() });
                container.SetBinding(DashboardControlsContainer.HeaderFontWeightProperty, new Binding("IsBold") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay, Converter = new BooleanToFontWeightConverter() });
                container.SetBinding(DashboardControlsContainer.HeaderFontStyleProperty, new Binding("IsItalic") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay, Converter = new BoolenToFontStyleConverter() });
                container.SetBinding(DashboardControlsContainer.HeaderLabelForegroundProperty, new Binding("HeaderLabelForeground") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay, Converter = new StringToSolidColorBrushConverter() });
                container.SetBinding(DashboardControlsContainer.HeaderLabelBackgroundProperty, new Binding("HeaderLabelBackground") { Source = containerItem.LabelSettings, Mode = BindingMode.TwoWay, Converter = new StringToColorConverter() });
            }
        }

        /// <summary>
        /// Overwrites LabelSettings from the container. Its caller runs it only when LabelSettings
        /// is non-null. It also copies HeaderText and the Excel and PDF export flags, which the
        /// caller does not bind.
        /// </summary>
        private static void SetLabelPropertiesFromContainer(DashboardControlsContainer container, ContainerItem containerItem)
        {
            containerItem.LabelSettings.LabelAlignment = (Syncfusion.Dashboard.Base.Serialization.LabelHorizontalAlignment)container.LabelAlignment;
            containerItem.LabelSettings.HeaderText = container.HeaderText;
            containerItem.LabelSettings.SubTitle = container.SubTitle;
            containerItem.LabelSettings.Description = container.Description;
            containerItem.LabelSettings.ShowDescription = container.ShowDescription;
            containerItem.LabelSettings.ShowHeader = container.ShowHeader;
            containerItem.LabelSettings.ShowMaximize = container.ShowMaximize;
            containerItem.LabelSettings.ViewData = container.ViewData;
            containerItem.LabelSettings.ShowLinkIcon = container.ShowLinkIcon;
            containerItem.LabelSettings.ShowDrillThroughIcon = container.ShowDrillThroughIcon;
            containerItem.LabelSettings.EnableCsvExport = container.EnableCsvExport;
            containerItem.LabelSettings.EnableExcelExport = container.EnableExcelExport;
            containerItem.LabelSettings.EnableImageExport = container.EnableImageExport;
            containerItem.LabelSettings.EnablePdfExport = container.EnablePdfExport;
            containerItem.LabelSettings.EnableComment = container.EnableComment;
            containerItem.LabelSettings.HeaderHeight = container.HeaderHeight;
            containerItem.LabelSettings.ShowBorder = container.ShowBorder;
            // Only the top-left radius is stored, so a container with unequal corners is saved as
            // one uniform value.
            containerItem.LabelSettings.CornerRadius = container.CornerRadius.TopLeft;
            // IsBold is true only for exactly FontWeights.Bold, so a weight such as SemiBold is
            // stored as false.
            containerItem.LabelSettings.IsBold = container.HeaderFontWeight == FontWeights.Bold;
            containerItem.LabelSettings.IsItalic = container.HeaderFontStyle == FontStyles.Italic;
            // Both colors are stored as their ToString text, which the converters on the bindings
            // turn back into a brush and a color.
            containerItem.LabelSettings.HeaderLabelForeground = container.HeaderLabelForeground.ToString();
            containerItem.LabelSettings.HeaderLabelBackground = container.HeaderLabelBackground.ToString();
        }

        #endregion
    }
}
