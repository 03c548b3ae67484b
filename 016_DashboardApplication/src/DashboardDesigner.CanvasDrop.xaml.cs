/*
 * Places dashboard widgets on the designer's tile grid (DesignCanvas). Widgets can arrive by
 * drag-and-drop, by cloning the selected widget, or by automatic placement in the first free cell.
 * DesignCanvas_Drop hands every drop to DesignerDropAction, which handles two sources: an existing
 * control dragged with "DragSource" data, or toolbox metadata in a DragAndDroppedControls object.
 * For each drop it finds the target tile and a type-dependent row/column footprint, rejects
 * occupied or out-of-range placements, and grows the canvas through AdjustCanvasRowsCount. It then
 * passes an AddUIControlCommand or AddUIMiscellaneousControlCommand to
 * DashboardCommandManagerInformation and executes `command`, usually inside
 * StartTransaction/EndTransaction. Header and label settings are either copied from an existing
 * DashboardControlsContainer or taken from GetDefaultLableSettings.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Controls.Ribbon;
using System.Windows.Media;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.UI.Xaml.Grid;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.Commands;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Serialization;

using 
		Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using System.Windows.Documents;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using System.Windows.Automation;

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner
    {
        /// <summary>
        /// Builds the header/label settings for the widget named `name`, looking first on this
        /// designer's canvas and then in other open designers. If nothing is found it returns the
        /// defaults. When the name is on this canvas and a data control is selected, it also
        /// replaces the selected control's ActionCollection as a side effect.
        /// </summary>
        private Syncfusion.Dashboard.Base.Serialization.LabelSettings GetDashboardControlsContainerProperties(string name)
        {
            // Matches on the element's Name, so the result is the first canvas child with that
            // name; null when none matches.
            FrameworkElement child = DesignCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(i => i.Name == name);
            // The action settings are read from the canvas child but stored on SelectedControl, so
            // this relies on SelectedControl and the named element belonging together.
            if (child != null && SelectedControl != null && SelectedControl is DashboardDataControl)
            {
                (SelectedControl as Modules.Controls.DashboardDataControl).ActionCollection = new List<Syncfusion.Dashboard.Base.Serialization.Widgets.ActionSetting>(DashboardSerializer.GetActionSettings(child));
            }
            var settings = child as DashboardControlsContainer;
            // The name is not on this canvas; look it up in every open designer's report and
            // return that control's stored LabelSettings as they are, without building a copy.
            if (child == null)
            {
                // `First` further down cannot fail, because this designer was chosen by an `Any`
                // match on the same name.
                var designer = MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.Controls.Any(j => j.Name.Equals(name)));
                if (designer != null)
                {
                    var currentDashboardReport = designer.CurrentDashboardReport;
                    if (currentDashboardReport != null)
                        return currentDashboardReport.Controls.First(i => i.Name == name).LabelSettings;
                }
            }
            // Copies the container's live WPF properties into the serializable form. Brushes are
            // stored as their ToString text, IsBold is true only for exactly FontWeights.Bold,
            // IsItalic only for FontStyles.Italic, and only the top-left corner radius is kept.
            // Both paddings are split into four separate sides.
            if (settings != null)
                return new Syncfusion.Dashboard.Base.Serialization.LabelSettings
                {
                    LabelAlignment = (Syncfusion.Dashboard.Base.Serialization.LabelHorizontalAlignment)settings.LabelAlignment,
                    HeaderLabelForeground = settings.HeaderLabelForeground.ToString(),
                    HeaderLabelBackground = settings.HeaderLabelBackground.ToString(),
                    HeaderText = settings.HeaderText,
                    SubTitle = settings.SubTitle,
                    Description = settings.Description,
                    ShowDescription = settings.ShowDescription,
                    ShowHeader = settings.ShowHeader,
                    ShowMaximize = settings.ShowMaximize,
                    ViewData = settings.ViewData,
                    EnableCsvExport = settings.EnableCsvExport,
                    EnableExcelExport = settings.EnableExcelExport,
                    EnableImageExport = settings.EnableImageExport,
                    EnablePdfExport = settings.EnablePdfExport,
                    EnableComment = settings.EnableComment,
                    IsBold = settings.HeaderFontWeight == FontWeights.Bold,
                    IsItalic = settings.HeaderFontStyle == FontStyles.Italic,
                    CornerRadius = settings.CornerRadius.TopLeft,
                    HeaderHeight = settings.HeaderHeight,
                    ContentPaddingLeft = settings.ContentPadding.Left,
                    ContentPaddingRight = settings.ContentPadding.Right,
                    ContentPaddingTop = settings.ContentPadding.Top,
                    ContentPaddingBottom = settings.ContentPadding.Bottom,
                    ControlPaddingLeft = settings.ControlPadding.Left,
                    ControlPaddingRight = settings.ControlPadding.Right,
                    ControlPaddingTop = settings.ControlPadding.Top,
                    ControlPaddingBottom = settings.ControlPadding.Bottom,
                    ShowBorder = settings.ShowBorder
                };
            // Reached when the named element is on the canvas but is not a
            // DashboardControlsContainer, or when no designer holds the name.
            return GetDefaultLableSettings();
        }

        /// <summary>
        /// Returns true for exactly seven filter control-type constants (combo, range navigator,
        /// list box, date picker, range slider, check box, radio button); every other type,
        /// including null, gives false.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal bool IsFilterWidget(string controlType)
        {
            if (controlType == ControlTypeConstants.EjFilterCombo ||
                controlType == ControlTypeConstants.EjRangeNavigator ||
                controlType == ControlTypeConstants.EjListBox ||
                controlType == ControlTypeConstants.EjDatePicker ||
                controlType == ControlTypeConstants.EjRangeSlider ||
                controlType == ControlTypeConstants.EjCheckBox ||
                controlType == ControlTypeConstants.EjRadioButton)
                return true;
            return false;
        }

        /// <summary>
        /// Handles a drop on the canvas. Drops carrying "DragSource" data take the clone/move path
        /// and always return inside it. Any other drop must supply a DragAndDroppedControls object,
        /// or nothing happens. Every rejection (occupied tile, no space, too far right) returns
        /// without adding anything.
        /// </summary>
        public void DesignerDropAction(object sender, DragEventArgs e)
        {
            // Cleared at entry and again before the clone path returns.
            DesignCanvas.isDropped = false;
            var CommandName = String.Empty;
            var CommandKey = Guid.Empty;
            TileInformation tileInformation = null;
            string controlType = String.Empty;

            // Clone/move path: "DragData" holds an existing FrameworkElement widget, not toolbox
            // metadata.
            if (e.Data.GetData("DragSource") != null)
            {
                object dragData = e.Data.GetData("DragData");
                if (dragData != null)
                {
                    FrameworkElement control = (FrameworkElement)dragData;
                    // Tile under the drop position; it may be null when the point falls outside
                    // the grid.
                    tileInformation = DesignCanvas.GetTileInformation(e.GetPosition(DesignCanvas));
                    // CommandName is still empty here, so this first check tests the single target
                    // cell with no name excluded. It runs before StartTransaction, so returning
                    // needs no EndTransaction.
                    if (tileInformation != null && DesignCanvas.ContainsElement(tileInformation.Row, tileInformation.Column, CommandName)) return;
                    DashboardCommandManagerInformation.StartTransaction();
                    controlType = ControlTypeConstants.GetControlType(control);
                    var tempControl = control as DashboardDataControl;
                    var miscellaneousControl = control as DashboardControl;
                    if (tempControl != null)
                    {
                        // checkControl is true when the current report already lists this
                        // control's name among its added controls.
                        var checkControl = CurrentDashboardReport.AddedControls.Any(i => i.Key.Equals(tempControl.Name));
                        // The widget counts as shared only if no open designer, this one included,
                        // has already added a control with this name.
                        tempControl.IsSharedWidget = !(MainWindow.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.AddedControls.Any(j => j.Key.Equals(tempControl.Name))) || checkControl);
                        // A name and Id already present in this report are not reused; the command
                        // then receives empty values.
                        CommandName = !checkControl ? tempControl.Name : String.Empty;
                        CommandKey = !checkControl ? tempControl.Id : Guid.Empty;
                    }
                    else
                    {
                        // Non-data controls use the same rule, but checked against every open
                        // designer's added controls.
                        var checkcontrol = MainWindow.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.AddedControls.Any(j => j.Key.Equals(miscellaneousControl.Name)));
                        CommandName = miscellaneousControl != null && !checkcontrol ? miscellaneousControl.Name : String.Empty;
                        CommandKey = miscellaneousControl != null && !checkcontrol ? miscellaneousControl.Id : Guid.Empty;
                    }
                    // Custom widget key: the chart type name for charts, or for check boxes and
                    // custom widgets the part of the Name before the first underscore (for example
                    // "CheckBox_2" gives "CheckBox"). The name must contain an underscore, or
                    // Remove throws.
                    String customWidgetKey = null;
                    var chart = control as DashboardEjChart;
                    if (chart != null)
                    {
                        var chartType = chart.ChartType;
                        customWidgetKey = chartType.ToString();
                    }
                    else if (tempControl is DashboardEjCheckBox)
                    {
                        customWidgetKey = tempControl.Name.Remove(tempControl.Name.IndexOf("_", StringComparison.Ordinal));
                    }
                    else if (tempControl is Modules.Controls.DashboardCustomWidget)
                    {
                        string temp = tempControl.Name.Remove(tempControl.Name.IndexOf("_", StringComparison.Ordinal));
                        customWidgetKey = temp;
                    }
                    // rowSpan/colSpan become the placed size; actualRowSpan/actualColSpan are the
                    // fixed per-type footprint used only for the collision test below. Both
                    // default to 3 by 3.
                    int rowSpan = 1;
                    int colSpan = 1;
                    int actualColSpan = 3;
                    int actualRowSpan = 3;
                    // When a container is selected, its current spans are reused for every type.
                    // Otherwise each branch supplies the type's default: 1 row by 3 columns here;
                    // this first test matches "ComboBox" only when IsFilterWidget also accepts it.
                    if ((IsFilterWidget(controlType) && controlType ==
                         "ComboBox") || (controlType ==
                                                         "RangeSlider" ||
                                                         controlType ==
                                                         "DatePicker"))
                    {
                        rowSpan = SelectedContainer == null ? 1 : Grid.GetRowSpan(SelectedContainer);
                        colSpan = SelectedContainer == null ? 3 : Grid.GetColumnSpan(SelectedContainer);
                    }
                    else if (controlType == "Card")
                    {
                        // Cards default to 2 rows by 2 columns.
                        rowSpan = SelectedContainer == null ? 2 : Grid.GetRowSpan(SelectedContainer);
                        colSpan = SelectedContainer == null ? 2 : Grid.GetColumnSpan(SelectedContainer);
                    }
                    else if ((IsFilterWidget(controlType) &&
                              controlType ==
                              "RangeNavigator")
                             || (controlType ==
                                 "ListBox"
                                 || controlType ==
                                 "RadioButton"
                                 || controlType ==
                                 "CheckBox"
                                 || controlType ==
                                 "Gauge"
                                 || controlType ==
                                 "CustomWidget"))
                    {
                        // List-like filters, gauges and custom widgets default to 2 rows by 3
                        // columns.
                        rowSpan = SelectedContainer == null ? 2 : Grid.GetRowSpan(SelectedContainer);
                        colSpan = SelectedContainer == null ? 3 : Grid.GetColumnSpan(SelectedContainer);
                    }
                  
                    else if ((controlType == "Image"
                         || controlType == "Label"))
                    {
                        // Images and labels default to a single 1 by 1 tile.
                        rowSpan = SelectedContainer == null ? 1 : Grid.GetRowSpan(SelectedContainer);
                        colSpan = SelectedContainer == null ? 1 : Grid.GetColumnSpan(SelectedContainer);
                    }
                  
                    else
                    {
                        // Any other type, such as charts and grids, defaults to 3 by 3.
                        rowSpan = SelectedContainer == null ? 3 : Grid.GetRowSpan(SelectedContainer);
                        colSpan = SelectedContainer == null ? 3 : Grid.GetColumnSpan(SelectedContainer);
                    }
                    //action columns peek check
                    switch (controlType)
                    {
                        // The footprint ignores SelectedContainer; types not listed keep 3 by 3.
                        // For example, a Card dropped while a 4 by 6 container is selected is
                        // placed 4 by 6 but collision-checked as 2 by 2.
                        case "RangeNavigator":
                        case "ListBox":
                        case "RadioButton":
                        case "CheckBox":
                        case "Gauge":
                        case "CustomWidget":
                            actualRowSpan = 2;
                            actualColSpan = 3;
                            break;
                        case "Label":
                        case "Image":
                            actualRowSpan = 1;
                            actualColSpan = 1;
                            break;
                        case "Card":
                            actualRowSpan = 2;
                            actualColSpan = 2;
                            break;
                        case "ComboBox":
                        case "RangeSlider":
                        case "DatePicker":
                            actualRowSpan = 1;
                            actualColSpan = 3;
                            break;
                    }
                    // A transaction is already open here, so it must be ended before returning;
                    // otherwise it would stay open.
                    if (tileInformation != null && DesignCanvas.containsElements(tileInformation.Row, tileInformation.Column, actualRowSpan, actualColSpan, "", CommandName))
                    {
                        DashboardCommandManagerInformation.EndTransaction();
                        return;
                    }
                    if (tileInformation != null)
                    {
                        // Grows the grid so the placed rows fit, using the real rowSpan rather
                        // than the footprint.
                        AdjustCanvasRowsCount(tileInformation.Row, rowSpan);
                    }
                    // The report is looked up only for data controls that carry a report;
                    // otherwise it stays null.
                    var reportInfo = tempControl != null && tempControl.CurrentDashboardReport != null ? tempControl.CurrentDashboardReport.Reports.FindReportByName(tempControl.Name) : null;
                    // Labels go through the miscellaneous command with the dropped element; every
                    // other type is treated as a data control and uses tempControl.
                    if (controlType == ControlTypeConstants.Label)
                    {
                        DashboardCommandManagerInformation.SetCommand(new AddUIMiscellaneousControlCommand(this, tileInformation, CommandName, null, CommandKey, rowSpan, colSpan, miscellaneousControl, DesignCanvas, controlType));
                        command.Execute();
                    }
                    else
                    {
                        var labelSettings = GetDefaultLableSettings();
                        // The copied settings come from GetDashboardControlsContainerProperties,
                        // which can also replace the selected control's ActionCollection.
                        // ControlOrigin.Cloned marks the widget as copied from an existing one.
                        DashboardCommandManagerInformation.SetCommand(new AddUIControlCommand(this, tileInformation, CommandName, null, CommandKey, tempControl.DisplayName, rowSpan, colSpan, GetDashboardControlsContainerProperties(tempControl.Name), tempControl, reportInfo, ControlOrigin.Cloned, DesignCanvas, tempControl.ControlType, customWidgetKey, true, ((IDashboardDataItem)tempControl).CustomWidgetKey));
                        command.Execute();
                    }
                    // Closes the transaction opened before the command was created.
                    DashboardCommandManagerInformation.EndTransaction();
                }
                DesignCanvas.isDropped = false;
                return;
            }
            // Toolbox path. A GroupViewItem keeps the live mouse position; the other payload types
            // use the drag event's position instead.
            var dataSource = e.Data.GetData(typeof(GroupViewItem));
            Point point = Mouse.GetPosition(DesignCanvas);
            if (dataSource == null)
            {
                dataSource = e.Data.GetData(typeof(DragAndDroppedControls));
                if (dataSource == null)
                {
                    dataSource = e.Data.GetData(typeof(string));
                }
                point = e.GetPosition(DesignCanvas);
            }
            tileInformation = DesignCanvas.GetTileInformation(point);
            var sourceMetadataList = dataSource as DragAndDroppedControls;
            // Only DragAndDroppedControls metadata continues; any other payload ends the drop
            // here.
            if (sourceMetadataList == null) return;
            // Dropping a non-filter widget on the last row adds one row before the footprint is
            // measured.
            if (tileInformation != null && tileInformation.Row == DesignCanvas.RowCount - 1 && !IsFilterWidget(sourceMetadataList.ControlType))
            {
                DesignCanvas.RowCount = DesignCanvas.RowCount + 1;
            }
            // When the point misses every tile, it is nudged 10 right and 9 down, scaled by the
            // canvas Transform, and tried again; tileInformation may still be null afterwards.
            if (tileInformation == null)
            {
                point.X = point.X + 10 * DesignCanvas.Transform;
                point.Y = point.Y + 9 * DesignCanvas.Transform;
                tileInformation = DesignCanvas.GetTileInformation(point);
            }
            if (tileInformation != null)
            {
                // Footprint for the toolbox path, 3 rows by 3 columns by default. Single-row types
                // get 1 row and list-like types and Card get 2. Label/Image then become 1 by 1 and
                // Card gets 2 columns, so a Card is 2 by 2.
                int actualrow = 3;
                int actualcolumnSpan = 3;
                //action columns peek check
                if ((IsFilterWidget(sourceMetadataList.ControlType) && sourceMetadataList.ControlType == "ComboBox")
                    || (sourceMetadataList.ControlType == "RangeSlider"
                        || sourceMetadataList.ControlType == "DatePicker"
                        || sourceMetadataList.ControlType == "Label"))
                {
                    actualrow = 1;
                }
                else if ((IsFilterWidget(sourceMetadataList.ControlType) && sourceMetadataList.ControlType == "RangeNavigator")
                         || (sourceMetadataList.ControlType == "ListBox"
                             || sourceMetadataList.ControlType == "RadioButton"
                             || sourceMetadataList.ControlType == "CheckBox"
                             || sourceMetadataList.ControlType == "Gauge"
                             || sourceMetadataList.ControlType == "CustomWidget"
                             || sourceMetadataList.ControlType == "Card"))
                {
                    actualrow = 2;
                }
                if (sourceMetadataList.ControlType == "Label" || sourceMetadataList.ControlType == "Image")
                {
                    actualcolumnSpan = 1;
                    actualrow = 1;
                }
                else if (sourceMetadataList.ControlType == "Card")
                {
                    actualcolumnSpan = 2;
                }
              
                // A true result from HaveAnySpaceToMove aborts the drop for this footprint.
                if (DesignCanvas.HaveAnySpaceToMove(tileInformation.Row, tileInformation.Column, actualrow, actualcolumnSpan, String.Empty))
                    return;
                // The grid is 24 columns wide. A footprint past it is refused, except for
                // Image/Label: column 22 with span 3 reaches 25 and is refused.
                if (tileInformation != null && tileInformation.Column + actualcolumnSpan > 24 && sourceMetadataList.ControlType!="Image" && sourceMetadataList.ControlType!="Label")
                    return;
              // Grows the row count for the footprint; this is skipped when no tile was found.
              AdjustCanvasRowsCount(tileInformation.Row, actualrow);
            }
            // ControlName is stored before the occupancy check, so it is set even when the drop is
            // then refused.
            ControlName = sourceMetadataList.ControlName;
            // The name is passed so that the test can treat the control's own tiles differently
            // from other widgets.
            if (tileInformation != null && DesignCanvas.ContainsElement(tileInformation.Row, tileInformation.Column, sourceMetadataList.ControlName))
                return;
            // Stores the drop point, after the possible nudge, for use by later placement code.
            _dropPoint = point;
            var data = dataSource as GroupViewItem;
            var name = dataSource as string;
            // The checks run in order and the first match decides what is passed as the control
            // type: a GroupViewItem's Name, otherwise the metadata's ControlType with its
            // ControlName as subtype.
            if (dataSource != null && data != null)
                AddUIControl(Convert.ToString(data.Name, CultureInfo.InvariantCulture), tileInformation, null, sourceMetadataList.ControlKey);
            else if (dataSource != null && sourceMetadataList != null)
                AddUIControl(sourceMetadataList.ControlType, tileInformation, sourceMetadataList.ControlName, sourceMetadataList.ControlKey);
            else if (dataSource != null && name != null && sourceMetadataList != null)
                AddUIControl(name, tileInformation, null, sourceMetadataList.ControlKey);
        }

        /// <summary>
        /// Resizes the grid after a placement that ends at row + rowSpan. The result has at least
        /// 12 rows, and the count is left alone while the designer is partially loaded.
        /// </summary>
        public void AdjustCanvasRowsCount(int row, int rowSpan)
        {
            if (isPartiallyLoaded)
                return;
            // Asks the canvas about the last row, passing the placement's end row.
            var lastRowHasElements = DesignCanvas.HasElements(DesignCanvas.RowCount - 1, 0, "", row + rowSpan);
            if (!lastRowHasElements)
            {
                // Worked numbers: row 10 with span 3 gives 13 rows; row 5 with span 3 gives 8,
                // which is raised to the 12-row minimum.
                if (row + rowSpan > 11)
                {
                    DesignCanvas.RowCount = row + rowSpan;
                }
                else
                {
                    DesignCanvas.RowCount = 12;
                }
            }
            // When the last row is occupied, RowCount is reassigned from the canvas's rowCount
            // field.
            if (lastRowHasElements)
                DesignCanvas.RowCount = DesignCanvas.rowCount;
        }

        /// <summary>
        /// Adds a new widget in the first free cell, scanning rows top to bottom and columns left
        /// to right; it always uses a 1 by 1 span.
        /// </summary>
        public void AddControlToCanvas(string controlType, string subtype, System.Guid id)
        {
            int row = 0;
            int column = 0;
            bool cellOccupied = true;
            // Both loops stop once a free cell is found, so row/column keep that cell. Only a
            // single cell is tested, not a larger footprint.
            for (int i = 0; i < GridCanvas.DesignCanvasRowCount && cellOccupied; i++)
                for (int j = 0; j < GridCanvas.DesignCanvasColumnCount && cellOccupied; j++)
                {
                    row = i;
                    column = j;
                    cellOccupied = DesignCanvas.ContainsElement(i, j, controlType);
                }
            // If every cell is occupied, nothing is added.
            if (!cellOccupied)
                AddUIControl(controlType, DesignCanvas.GetTileInformation(row, column), 1, 1, subtype, id);
        }

        /// <summary>
        /// Pastes a clone of the selected widget into the first free cell. It does nothing when
        /// nothing is selected or the control designer is active.
        /// </summary>
        public void AddControlToCanvas(string controlName)
        {
            RelationalReport report = new RelationalReport();
            FrameworkElement control = new FrameworkElement();
            Syncfusion.Dashboard.Base.Serialization.LabelSettings controlContProperty = new Syncfusion.Dashboard.Base.Serialization.LabelSettings();
            // These defaults stay in place when the selected control is neither a data control nor
            // an IDashboardItem: an empty report, an empty element and empty settings.
            if (SelectedControl != null && !IsInControlDesigner)
            {
                if (SelectedControl.Name != controlName)
                {
                    // Switches the canvas selection to the named widget; the code below reads
                    // SelectedControl.
                    DesignCanvas.SelectedControl = CurrentDashboardReport.WidgetCollection[controlName];
                }
                // The Tag text is the name used to find the source report below, so Tag must be
                // set.
                ClonedControlName = SelectedControl.Tag.ToString();
                if (SelectedControl is Modules.Controls.DashboardDataControl)
                {
                    // Data controls are cloned with their report and take their spans from the
                    // selected container. Their header settings are copied through
                    // GetDashboardControlsContainerProperties.
                    var objcontrol = (SelectedControl as Modules.Controls.DashboardDataControl).Clone() as DashboardDataControl;
                    if (objcontrol.CurrentDashboardReport != null)
                    {
                        report = objcontrol.CurrentDashboardReport.Reports.FindReportByName(ClonedControlName);
                    }
                    control = objcontrol as FrameworkElement;
                    Grid.SetRowSpan(control, Grid.GetRowSpan(SelectedContainer));
                    Grid.SetColumnSpan(control, Grid.GetColumnSpan(SelectedContainer));
                    controlContProperty = GetDashboardControlsContainerProperties(SelectedControl.Name);
                }
                else if (SelectedControl is Modules.Controls.IDashboardItem)
                {
                    // Other items take their spans from the selected control itself, and their
                    // settings stay empty.
                    control = (SelectedControl as Modules.Controls.IDashboardItem).Clone() as FrameworkElement;
                    Grid.SetRowSpan(control, Grid.GetRowSpan(SelectedControl));
                    Grid.SetColumnSpan(control, Grid.GetColumnSpan(SelectedControl));
                }
                var row = 0;
                var column = 0;
                var cellOccupied = true;
                // Same first-free-cell scan as the overload above, with controlName passed to the
                // occupancy test.
                for (var i = 0; i < GridCanvas.DesignCanvasRowCount && cellOccupied; i++)
                    for (var j = 0; j < GridCanvas.DesignCanvasColumnCount && cellOccupied; j++)
                    {
                        row = i;
                        column = j;
                        cellOccupied = DesignCanvas.ContainsElement(i, j, controlName);
                    }
                if (!cellOccupied)
                {
                    var item = control as IDashboardDataItem;
                    var info = DesignCanvas.GetTileInformation(row, column);
                    if (item != null)
                    {
                        // Flags that a copy-paste is in progress before the command is created.
                        isInControlCopyPaste = true;
                        // The empty name, display name and Guid let the command assign its own
                        // identity, and the spans come from the clone.
                        DashboardCommandManagerInformation.SetCommand(new AddUIControlCommand(this,
                            info, String.Empty,
                          String.Empty, Guid.Empty, String.Empty, Grid.GetRowSpan(control),
                           Grid.GetColumnSpan(control), controlContProperty,
                           control, report, ControlOrigin.Cloned,
                          DesignCanvas,
                          ((control as DashboardDataControl).ControlType), "", true, item.CustomWidgetKey));
                    }
                    else
                    {
                        // Images go through the miscellaneous command as images; anything else is
                        // passed as a DashboardLabel, which is null when the cast fails.
                        var imageTypecontrol = control as Modules.Controls.DashboardImage;
                        if (imageTypecontrol != null)
                        {
                            DashboardCommandManagerInformation.SetCommand(new AddUIMiscellaneousControlCommand(this, info, String.Empty, String.Empty, Guid.Empty, Grid.GetRowSpan(imageTypecontrol), Grid.GetColumnSpan(imageTypecontrol), imageTypecontrol, DesignCanvas, ControlTypeConstants.GetControlType(imageTypecontrol)));
                        }
                        else
                        {
                            DashboardCommandManagerInformation.SetCommand(new AddUIMiscellaneousControlCommand(this, info, String.Empty, String.Empty, Guid.Empty, Grid.GetRowSpan(control), Grid.GetColumnSpan(control), control as Modules.Controls.DashboardLabel, DesignCanvas, ControlTypeConstants.GetControlType(control)));
                        }
                    }
                    // The command is executed without StartTransaction/EndTransaction.
                    command.Execute();
                }
            }
        }

        /// <summary>
        /// Every canvas drop goes through DesignerDropAction.
        /// </summary>
        private void DesignCanvas_Drop(object sender, DragEventArgs e)
        {
            DesignerDropAction(sender, e);
        }

        /// <summary>
        /// Adds the UI control.
        /// </summary>
        /// <param name="controlType">Type of the control.</param>
        /// <param name="tileInformation">The tile information.</param>
        /// <param name="colSpan">The col span.</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="subtype">The subtype.</param>
        private void AddUIControl(string controlType, TileInformation tileInformation, int colSpan, int rowSpan, string subtype, System.Guid customWidgetKey)
        {
            // Adds a brand-new widget of the given type inside one transaction. Note that the
            // colSpan/rowSpan parameters are passed to the commands in row-then-column order.
            DashboardCommandManagerInformation.StartTransaction();
            if (controlType == ControlTypeConstants.Label)
            {
                // Labels use the miscellaneous command with no existing element.
                DashboardCommandManagerInformation.SetCommand(new AddUIMiscellaneousControlCommand(this, tileInformation, String.Empty, null, Guid.Empty, rowSpan, colSpan, null, DesignCanvas, controlType));
                command.Execute();
            }
            else
            {
                var labelSettings = GetDefaultLableSettings();
                // Data widgets start from the default header settings, with no source control and
                // no report, and ControlOrigin.New.
                DashboardCommandManagerInformation.SetCommand(new AddUIControlCommand(this, tileInformation, String.Empty, null, Guid.Empty, String.Empty, rowSpan, colSpan, labelSettings, null, null, ControlOrigin.New, DesignCanvas, controlType, subtype, true, customWidgetKey));
                command.Execute();
            }
            DashboardCommandManagerInformation.EndTransaction();
        }

        /// <summary>
        /// Builds a new settings object on every call, so callers can change it without affecting
        /// others. The header is shown at height 20; maximize, view data, comments and all four
        /// exports are on; border, description, link and drill-through icons are off.
        /// </summary>
        internal static Syncfusion.Dashboard.Base.Serialization.LabelSettings GetDefaultLableSettings()
        {
            return new Syncfusion.Dashboard.Base.Serialization.LabelSettings
            {
                ShowBorder = false,
                ShowDescription = false,
                ShowHeader = true,
                ShowMaximize = true,
                ViewData = true,
                ShowLinkIcon = false,
                ShowDrillThroughIcon = false,
                HeaderHeight = 20,
                EnableCsvExport = true,
                EnableExcelExport = true,
                EnableImageExport = true,
                EnablePdfExport = true,
                EnableComment = true,
            };
        }

        /// <summary>
        /// Picks the default span for a new widget type and forwards to the span-taking overload,
        /// passing column span first.
        /// </summary>
        private void AddUIControl(string controlType, TileInformation tileInformation, string subtype, System.Guid customWidgetKey)
        {
            int colSpan = 3;
            int rowSpan = 1;
            if (controlType == ControlTypeConstants.EjFilterCombo || controlType == ControlTypeConstants.EjDatePicker || controlType == ControlTypeConstants.EjRangeSlider)
            {
                // In a Responsive layout the type does not matter: Large freeform gives 3 columns
                // by 2 rows, and any other size gives 6 by 4. Otherwise this branch's combo, date
                // picker and range slider use 3 columns by 1 row.
                AddUIControl(controlType, tileInformation, DesignCanvas.CanvasLayout == CanvasLayout.Responsive ? DesignCanvas.FreeformSize == FreeformSize.Large ? 3 : 6 : colSpan, DesignCanvas.CanvasLayout == CanvasLayout.Responsive ? DesignCanvas.FreeformSize == FreeformSize.Large ? 2 : 4 : rowSpan, subtype, customWidgetKey);
            }
            else if (controlType == ControlTypeConstants.EjRangeNavigator || controlType == ControlTypeConstants.EjListBox || controlType == ControlTypeConstants.EjCheckBox || controlType == ControlTypeConstants.EjRadioButton || controlType == ControlTypeConstants.EjGauge || controlType == ControlTypeConstants.CustomWidget)
            {
                // Range navigator, list box, check box, radio button, gauge and custom widget get
                // 3 columns by 2 rows outside Responsive layout.
                rowSpan = 2;
                AddUIControl(controlType, tileInformation, DesignCanvas.CanvasLayout == CanvasLayout.Responsive ? DesignCanvas.FreeformSize == FreeformSize.Large ? 3 : 6 : colSpan, DesignCanvas.CanvasLayout == CanvasLayout.Responsive ? DesignCanvas.FreeformSize == FreeformSize.Large ? 2 : 4 : rowSpan, subtype, customWidgetKey);
            }
            else if (controlType == ControlTypeConstants.Image || controlType == ControlTypeConstants.Label)
            {
                // Image and label get 1 by 1 outside Responsive layout.
                colSpan = 1;
                AddUIControl(controlType, tileInformation, DesignCanvas.CanvasLayout == CanvasLayout.Responsive ? DesignCanvas.FreeformSize == FreeformSize.Large ? 3 : 6 : colSpan, DesignCanvas.CanvasLayout == CanvasLayout.Responsive ? DesignCanvas.FreeformSize == FreeformSize.Large ? 2 : 4 : rowSpan, subtype, customWidgetKey);
            }
            else if (controlType == ControlTypeConstants.EjCard)
            {
                // Cards get 2 by 2 outside Responsive layout.
                rowSpan = 2;
                colSpan = 2;
                AddUIControl(controlType, tileInformation, DesignCanvas.CanvasLayout == CanvasLayout.Responsive ? DesignCanvas.FreeformSize == FreeformSize.Large ? 3 : 6 : colSpan, DesignCanvas.CanvasLayout == CanvasLayout.Responsive ? DesignCanvas.FreeformSize == FreeformSize.Large ? 2 : 4 : rowSpan, subtype, customWidgetKey);
            }
            else
            {
                // Every other type gets 3 columns by 3 rows outside Responsive layout.
                rowSpan = 3;
                AddUIControl(controlType, tileInformation, DesignCanvas.CanvasLayout == CanvasLayout.Responsive ? DesignCanvas.FreeformSize == FreeformSize.Large ? 3 : 6 : colSpan, DesignCanvas.CanvasLayout == CanvasLayout.Responsive ? DesignCanvas.FreeformSize == FreeformSize.Large ? 2 : 4 : rowSpan, subtype, customWidgetKey);
            }
        }
    }
}
