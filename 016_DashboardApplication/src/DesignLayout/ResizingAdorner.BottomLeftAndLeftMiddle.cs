/*
 * Applies resizes made with two handles of a dashboard item's adorner: the bottom-left corner and
 * the left-middle edge. While the left-middle thumb moves, HandleLeftMiddleDrag shifts the gray
 * outline with the mouse. It also snaps _positioningBorder to whole tiles, marks invalid widths or
 * collisions with the #ff0000 brush and records a one-column boundary tile. On drag completion
 * each handler restores the handles, maps the mouse to a tile of _designCanvas and rejects
 * unchanged, blocked or too-small results. Accepted results become column, span, left, tile and
 * size commands given to DashboardCommandManagerInformation.SetCommand, followed by
 * command.Execute. The handlers share _oldTitleInformation as a fallback tile and read
 * _initialTileInfo, _initialColSpan and the _adjustingPoint/FitToScreenTransform size correction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Model.DashboardCommandManager;

namespace DashboardApplication.DesignLayout
{
    internal partial class ResizingAdorner : Adorner
    {
        #region Resize events

        // Handler for resizing from the bottom-left.
        private void bottomLeft_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // With no selected item the handler does nothing at all, not even restoring the
            // handles.
            if (SelectedDashboardItem != null)
            {
                // Starting size; the accepted path below replaces both values with the
                // tile-snapped size before they reach the size command.
                var resizeHeight = SelectedDashboardItem.Height;
                var resizeWidth = SelectedDashboardItem.Width;

                // Set before any check, so it stays true even when the handler returns early
                // further down.
                _resizeCompleted = true;
                var resizeValidity = false;

                // The adorner's visual state is restored first (handles shown, thin highlight
                // outline, preview collapsed), so every early return below still leaves the
                // adorner tidy.
                CollapseResizingRectangles(Visibility.Visible, _bottomLeft);
                _adornerBorder.Visibility = Visibility.Visible;
                _adornerBorder.BorderThickness = new Thickness(1);
                _adornerBorder.BorderBrush =
                    (Brush)new BrushConverter().ConvertFrom("#FF35C8EF");
                _positioningBorder.Visibility = Visibility.Collapsed;
                // The tile lookup can yield null when the pointer is not over a tile; both stages
                // below fall back to _oldTitleInformation in that case.
                var mousePosition = Mouse.GetPosition(_designCanvas);
                var tileInformation = _designCanvas.GetTileInformation(mousePosition);

                // This preview and canvas-growth stage runs only when the pointer is more than 5
                // px from the canvas's left edge and more than 5 px above its bottom; otherwise
                // only the commit stage from the next block onward runs.
                if (mousePosition.X > 5 && mousePosition.Y < _designCanvas.Height - 5)
                {
                    tileInformation = _designCanvas.GetTileInformation(mousePosition);
                    // A pointer between tiles reuses the last tile seen, so a drop on a gap still
                    // resolves to a tile.
                    if (tileInformation == null && _oldTitleInformation != null)
                        tileInformation = _oldTitleInformation;
                    if (tileInformation != null)
                    {
                        // Stored so the next lookup that misses a tile can fall back to it.
                        _oldTitleInformation = tileInformation;
                        var row = Grid.GetRow((UIElement)SelectedDashboardItem);
                        var currentColumn = Grid.GetColumn((UIElement)SelectedDashboardItem);
                        // Example: an item at column 5 with span 4 dropped on column 3 gives
                        // diffColumn 2 and columnSpan 6, so the left edge moves to column 3 and
                        // the right edge stays at column 8.
                        var diffColumn = currentColumn - tileInformation.Column;
                        var columnSpan = Grid.GetColumnSpan((UIElement)SelectedDashboardItem) +
                                         diffColumn;
                        // Sum of the item's column and _initialColSpan; HasElementOnBottomLeft
                        // receives it together with the target tile and the item's top row.
                        var initialMaxColumnSize = _initialColSpan + currentColumn;
                        // The top row stays fixed and the bottom follows the pointer: item row 2
                        // dropped on tile row 4 gives rowSpan 3.
                        var rowSpan = tileInformation.Row - row + 1;
                        var changedLeft = 0.0;
                        // Control type comes from the DashboardDataControl hosted in a
                        // DashboardControlsContainer; any other item is treated as "Label".
                        var controlType = (SelectedDashboardItem is DashboardControlsContainer)
                            ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content
                                    as DashboardDataControl).
                                    ControlType
                            : "Label";
                       
                            // Preview minimums only change the brush and never block: filter
                            // ComboBox, RangeSlider and DatePicker, and Label, need 1 row and 3
                            // columns.
                            if (((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(controlType) &&(controlType == "ComboBox" || controlType == "RangeSlider" || controlType == "DatePicker" ) || controlType == "Label"))
                            {
                                 if (rowSpan < 1 || columnSpan < 3)
                                   _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                            else
                            {
                                if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(controlType))
                                {
                                    // Filter RangeNavigator, ListBox, RadioButton and CheckBox
                                    // need 2 rows and 3 columns; other filter widgets need 3 by 3.
                                    if (controlType == "RangeNavigator" || controlType == "ListBox" || controlType == "RadioButton" || controlType == "CheckBox")
                                    {
                                        if (rowSpan < 2 || columnSpan < 3)
                                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                    }
                                    else
                                    {
                                        if (rowSpan < 3 || columnSpan < 3)
                                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                    }
                                }
                                else
                                {
                                    // Every non-filter, non-Label type needs at least 3 rows and 3
                                    // columns in the preview.
                                    if (rowSpan < 3 || columnSpan < 3)
                                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                }
                            }
                        // An occupied area turns the preview red and skips arranging it; the
                        // commit stage repeats the same check and returns.
                        if (_designCanvas.HasElementOnBottomLeft(tileInformation.Row,
                                            tileInformation.Column,
                                            row,
                                            initialMaxColumnSize,
                            SelectedDashboardItem.Name))
                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        else
                        {
                        // Recomputed straight from the grid; same values as the spans above.
                        columnSpan = (Grid.GetColumn((UIElement)SelectedDashboardItem) -
                                      tileInformation.Column) +
                                     Grid.GetColumnSpan((UIElement)SelectedDashboardItem);
                        rowSpan = (tileInformation.Row -
                                   Grid.GetRow((UIElement)SelectedDashboardItem)) + 1;
                        // A pointer right of the item's right edge or above its top row gives a
                        // zero or negative span, which marks the drop invalid instead of arranging
                        // the preview.
                        if (columnSpan > 0 && rowSpan > 0)
                        {
                            // Offset from the item's left to the tile's left, used negated as the
                            // preview's x: item left 300 and tile left 200 give changedLeft 100,
                            // so the preview starts 100 px left of the item.
                            changedLeft = Canvas.GetLeft((UIElement)SelectedDashboardItem) -
                                          tileInformation.Left;
                            var colSpan = ((columnSpan > 0) ? columnSpan : 1) *
                                          _designCanvas.TileWidth;
                            var height = ((rowSpan > 0) ? rowSpan : 1) *
                                         _designCanvas.TileHeight;
                            // Width and height get the same correction as the final size command.
                            // Example with span 6, TileWidth 50, _adjustingPoint 5 and
                            // FitToScreenTransform 1: 300 - 5 + 0.9 = 295.9.
                            _positioningBorder.Arrange(new Rect(-changedLeft,
                                0,
                                colSpan - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform,
                                height - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform));
                        }
                        else
                        {
                            // Marks the drop invalid, which skips the
                            // FrameworkElementSizeChangedCommand at the end.
                            resizeValidity = true;
                        }
                        }
                        if (tileInformation != null)
                        {
                            var isValidHeight = false;
                            // Row under the pointer by integer division: Y 430 with TileHeight 50
                            // gives row 8.
                            var predictedrow = (int)(mousePosition.Y / _designCanvas.TileHeight);
                            // HasExits is asked about the last row and the predicted row; its
                            // result selects which canvas-height branch runs.
                            isValidHeight = _designCanvas.HasExits(_designCanvas.RowCount - 1, 0, SelectedDashboardItem.Name, predictedrow);
                            // Canvas growth is considered only while at least 0.9 of a tile height
                            // remains between the target tile's bottom and the canvas bottom.
                            if ((_designCanvas.Height - tileInformation.Bottom) / tileInformation.TileHeight >= 0.9)
                            {
                                if (!isValidHeight)
                                {
                                    // These filter types may resize the canvas with any positive
                                    // row span.
                                    if (controlType == ControlTypeConstants.EjFilterCombo || controlType == ControlTypeConstants.EjRangeNavigator || controlType == ControlTypeConstants.EjListBox || controlType == ControlTypeConstants.EjDatePicker || controlType == ControlTypeConstants.EjRangeSlider || controlType == ControlTypeConstants.EjCheckBox || controlType == ControlTypeConstants.EjRadioButton)
                                    {
                                        // HasResize is true only while RowCount and Height are
                                        // assigned, and is reset immediately afterwards.
                                        if (rowSpan >= 1)
                                        {
                                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = true;
                                            // RowCount becomes the predicted row plus one, with
                                            // Height kept at whole rows: row 8 gives 9 rows and
                                            // Height 450 when TileHeight is 50.
                                            _designCanvas.RowCount = (int)(mousePosition.Y / _designCanvas.TileHeight) + 1;
                                            _designCanvas.Height = _designCanvas.RowCount * _designCanvas.TileHeight;
                                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = false;
                                        }
                                    }
                                    else
                                    {
                                        // isValidHeight is always false in this branch, so only a
                                        // span of at least 3 rows qualifies, and only when the
                                        // designer is not partially loaded.
                                        if (isValidHeight || rowSpan >= 3)
                                        {
                                            if (!(Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded)
                                            {
                                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = true;
                                                _designCanvas.RowCount = (int)(mousePosition.Y / _designCanvas.TileHeight) + 1;
                                                _designCanvas.Height = _designCanvas.RowCount * _designCanvas.TileHeight;
                                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = false;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // When HasExits reports true, RowCount is reassigned from the
                                    // lowercase rowCount field instead of being derived from the
                                    // pointer.
                                    if (!(Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded)
                                    {
                                        (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = true;
                                        _designCanvas.RowCount = _designCanvas.rowCount;                                       
                                        (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = false;
                                    }
                                }
                            }
                        }
                    }
                    else
                        _positioningBorder.Visibility = Visibility.Collapsed;
                }
                // Commit stage: a missing tile falls back to the last remembered one, which is
                // cleared once taken.
                if (tileInformation == null && _oldTitleInformation != null)
                {
                    tileInformation = _oldTitleInformation;
                    _oldTitleInformation = null;
                }
                if (tileInformation != null)
                {
                    if (_initialTileInfo != null)
                    {
                        // Dropping on the starting tile changes nothing; this return also skips
                        // command.Execute, the header update and logging.
                        if (tileInformation.IsEqual(_initialTileInfo))
                            return;
                    }
                    var row = Grid.GetRow((UIElement)SelectedDashboardItem);
                    var currentColumn = Grid.GetColumn((UIElement)SelectedDashboardItem);
                    var diffColumn = currentColumn - tileInformation.Column;
                    var columnSpan = Grid.GetColumnSpan((UIElement)SelectedDashboardItem) +
                                     diffColumn;
                    var initialMaxColumnSize = _initialColSpan + currentColumn;
                    var rowSpan = tileInformation.Row - row + 1;
                    // Spans equal to the current grid spans also return without any command.
                    if (rowSpan == Grid.GetRowSpan((UIElement)SelectedDashboardItem)
                        && columnSpan == Grid.GetColumnSpan((UIElement)SelectedDashboardItem))
                        return;
                    // Here changedLeft is the tile's absolute left, unlike the relative offset
                    // used for the preview.
                    var changedLeft = tileInformation.Left;
                    // An occupied target area rejects the resize outright.
                    if (_designCanvas.HasElementOnBottomLeft(tileInformation.Row,
                        tileInformation.Column,
                        row,
                        initialMaxColumnSize,
                        SelectedDashboardItem.Name))
                        return;
                    var controlType = (SelectedDashboardItem is DashboardControlsContainer)
                        ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content
                                as DashboardDataControl).
                                ControlType
                        : "Label";
                    columnSpan = (Grid.GetColumn((UIElement)SelectedDashboardItem) -
                                  tileInformation.Column) +
                                 Grid.GetColumnSpan((UIElement)SelectedDashboardItem);
                    rowSpan = (tileInformation.Row -
                               Grid.GetRow((UIElement)SelectedDashboardItem)) + 1;
                    // Both spans must be positive; otherwise the drop is marked invalid and no
                    // command is produced.
                    if (columnSpan > 0 && rowSpan > 0)
                    {
                        // The checks below give these minimums (columns by rows): Image and Label
                        // 1 by 1, EjCard 2 by 2, EjFilterCombo, EjDatePicker and EjRangeSlider 3
                        // by 1, EjRangeNavigator, EjListBox, EjCheckBox, EjRadioButton, EjGauge
                        // and CustomWidget 3 by 2, and all other types 3 by 3.
                        if (columnSpan < 3 && controlType != ControlTypeConstants.Image && controlType != ControlTypeConstants.Label && controlType != ControlTypeConstants.EjCard)
                            return;
                        if ((rowSpan <= 0 && (controlType == ControlTypeConstants.EjFilterCombo || controlType == ControlTypeConstants.EjDatePicker || controlType == ControlTypeConstants.EjRangeSlider || controlType == ControlTypeConstants.Label || controlType == ControlTypeConstants.Image)))
                            return;
                        // Any of these types needs at least 2 rows.
                        if ((rowSpan <= 1 && (controlType == ControlTypeConstants.EjRangeNavigator || controlType == ControlTypeConstants.EjListBox || controlType == ControlTypeConstants.EjCheckBox || controlType == ControlTypeConstants.EjRadioButton || controlType == ControlTypeConstants.EjGauge || controlType == ControlTypeConstants.CustomWidget)))
                            return;
                        // Any type not listed here needs at least 3 rows.
                        if (rowSpan < 3 && controlType != ControlTypeConstants.EjCard && controlType != ControlTypeConstants.EjGauge && controlType != ControlTypeConstants.CustomWidget && controlType != ControlTypeConstants.Image && controlType != ControlTypeConstants.EjFilterCombo && controlType != ControlTypeConstants.EjDatePicker && controlType != ControlTypeConstants.EjRangeSlider && controlType!=ControlTypeConstants.Label && controlType != ControlTypeConstants.EjRangeNavigator && controlType != ControlTypeConstants.EjListBox && controlType != ControlTypeConstants.EjCheckBox && controlType != ControlTypeConstants.EjRadioButton)
                            return;
                        // A card needs at least 2 rows and 2 columns.
                        if (rowSpan < 2 || columnSpan < 2)
                        {
                            if (controlType == ControlTypeConstants.EjCard)
                                return;
                        }
                        // Final size in whole tiles, before the correction applied at the end.
                        resizeWidth = ((columnSpan > 0) ? columnSpan : 1) *
                                      _designCanvas.TileWidth;
                        resizeHeight = ((rowSpan > 0) ? rowSpan : 1) *
                                       _designCanvas.TileHeight;

                        // The row is passed unchanged, so the top edge stays put, while the column
                        // and left move to the dropped tile; together with the spans this moves
                        // the left and bottom edges only.
                        DashboardCommandManagerInformation.SetCommand(new SetRowCommand(SelectedDashboardItem,
                            row,
                            _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetColumnCommand(SelectedDashboardItem,
                            tileInformation.Column,
                            _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetColumnSpanCommand(SelectedDashboardItem,
                            (columnSpan > 0) ? columnSpan : 1,
                            _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetRowSpanCommand(SelectedDashboardItem,
                            (rowSpan > 0) ? rowSpan : 1,
                            _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetLeftCommand(SelectedDashboardItem,
                            changedLeft,
                            _designCanvas));
                        // This command takes column span before row span.
                        DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(SelectedDashboardItem,
                            row,
                            tileInformation.Column,
                            (columnSpan > 0) ? columnSpan : 1,
                            (rowSpan > 0) ? rowSpan : 1,
                            _designCanvas));
                    }
                    else
                    {
                        // Non-positive spans skip the size command.
                        resizeValidity = true;
                    }
                }
                else
                {
                    // Without any tile the item returns to its backed-up size and no size command
                    // is issued.
                    SelectedDashboardItem.Height = _backupHeight;
                    SelectedDashboardItem.Width = _backupWidth;
                    resizeValidity = true;
                }
                if (!resizeValidity)
                {
                    // Same correction as the preview: subtract _adjustingPoint and add 0.9, both
                    // scaled by FitToScreenTransform.
                    resizeWidth = resizeWidth - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform;
                    resizeHeight = resizeHeight - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform;
                    DashboardCommandManagerInformation.SetCommand(
                        new FrameworkElementSizeChangedCommand(
                            resizeHeight,
                            resizeWidth,
                            SelectedDashboardItem,
                            _designCanvas));
                }
                // Cleared so the next drag starts without a stale fallback tile.
                _oldTitleInformation = null;
                // Runs after every SetCommand of this drop, and also on the no-tile and invalid
                // paths, where this call makes none.
                command.Execute();

                // Type is read again after the commands have run.
                var resizedControlType = (SelectedDashboardItem is DashboardControlsContainer)
                        ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content
                                as DashboardDataControl).
                                ControlType
                        : "Label";

                var control = SelectedDashboardItem as DashboardControlsContainer;
                if (control != null)
                {
                    // Defaults to one row when no tile is known.
                    var cellSize = 1;
                    if (tileInformation != null)
                    {
                        // Rows from the item's current top row down to the dropped tile.
                        cellSize = tileInformation.Row - Grid.GetRow((UIElement)SelectedDashboardItem) + 1;
                    }
                    // Header layout depends on pixel height: with TileHeight 25, two rows give 50,
                    // below 60, so a combo, date picker or range slider shows only its icon.
                    if (cellSize * _designCanvas.TileHeight < 60 && (resizedControlType == ControlTypeConstants.EjFilterCombo || resizedControlType == ControlTypeConstants.EjDatePicker || resizedControlType == ControlTypeConstants.EjRangeSlider))
                    {
                        control.IsIconVisible = Visibility.Visible;
                        control.IsTitleGridVisible = Visibility.Collapsed;
                        control.IsClearFilterVisible = Visibility.Collapsed;
                        control.IsTitleIconVisible = Visibility.Collapsed;
                    }
                    else if (cellSize * _designCanvas.TileHeight < 90 && (resizedControlType == ControlTypeConstants.EjCheckBox || resizedControlType == ControlTypeConstants.EjListBox || resizedControlType == ControlTypeConstants.EjRadioButton || resizedControlType == ControlTypeConstants.EjRangeNavigator))
                    {
                        // List-style filters below 90 px (for example three rows of 25) keep only
                        // the title icon.
                        control.IsIconVisible = Visibility.Collapsed;
                        control.IsTitleGridVisible = Visibility.Collapsed;
                        control.IsTitleIconVisible = Visibility.Visible;
                        control.IsClearFilterVisible = Visibility.Collapsed;
                    }
                    else
                    {
                        // All other cases show the full title grid and the clear-filter button.
                        control.IsIconVisible = Visibility.Collapsed;
                        control.IsTitleGridVisible = Visibility.Visible;
                        control.IsTitleIconVisible = Visibility.Collapsed;
                        control.IsClearFilterVisible = Visibility.Visible;
                    }
                }

                // Logs the resize details when debug logging is enabled.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    // Initial and current tile positions are added to the shared parameter
                    // dictionary before the event is written.
                    if (_initialTileInfo != null)
                    {
                        EventLogger.ParameterDictionary.Add("Initial tile Row",
                            _initialTileInfo.Row.ToString());
                        EventLogger.ParameterDictionary.Add("Initial tile Column",
                            _initialTileInfo.Column.ToString());
                    }
                    if (tileInformation != null)
                    {
                        EventLogger.ParameterDictionary.Add("Current tile Row",
                            tileInformation.Row.ToString());
                        EventLogger.ParameterDictionary.Add("Current tile Column",
                            tileInformation.Column.ToString());
                    }
                    EventLogger.LogEvent(
                        "Widget resized:bottomLeft_DragCompleted",
                        EventLogger.Module.DesignCanvas);
                }
            }
        }

        // Handler for resizing from the left-center.
        private void HandleLeftMiddleDrag(object sender, DragDeltaEventArgs e)
        {
            // Edge resizing applies only when at most one control is selected.
            if (_designCanvas.TotalSelectedControl.Count <= 1 && SelectedDashboardItem != null)
            {
                FindDistances();
                // The other handles are hidden while this one is dragged.
                CollapseResizingRectangles(Visibility.Collapsed, _leftMiddle);
                var blueWidth = ControlWidth;
                // The outline widens as the mouse moves left; a change that would bring it below
                // MinWidth keeps the current width. With ControlWidth 200 and HorizontalChange
                // -30, the width becomes 230.
                if (ControlWidth - e.HorizontalChange >= MinWidth)
                {
                    blueWidth = blueWidth - e.HorizontalChange;
                }
                _positioningBorder.Visibility = Visibility.Visible;
                // The outline's x follows HorizontalChange so its left edge tracks the mouse while
                // the item itself stays put.
                _adornerBorder.Arrange(new Rect(
                    e.HorizontalChange,
                    0,
                    blueWidth,
                    ControlHeight));
                // During the drag the outline is gray and the snapped preview starts in the
                // highlight color; invalid states below replace it with #ff0000.
                _adornerBorder.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#b7b7b7");
                _positioningBorder.BorderBrush =
                    (Brush)new BrushConverter().ConvertFromString("#FF35C8EF");
                var widthMousePosition = Mouse.GetPosition(_designCanvas);
                // Within 5 px of the canvas's left edge no tile is evaluated and the gray outline
                // is hidden.
                if (widthMousePosition.X > 5)
                {
                    var tileInformation = _designCanvas.GetTileInformation(widthMousePosition);
                    if (tileInformation == null)
                    {
                        // A second lookup with Y moved down by _adjustingPoint catches a pointer
                        // resting on a tile border.
                        widthMousePosition.Y = widthMousePosition.Y + _adjustingPoint;
                        tileInformation = _designCanvas.GetTileInformation(widthMousePosition);
                    }

                    if (tileInformation == null && _oldTitleInformation != null)
                        tileInformation = _oldTitleInformation;

                    if (tileInformation != null)
                    {
                        // Remembered as the fallback for later lookups and for
                        // leftMiddle_DragCompleted.
                        _oldTitleInformation = tileInformation;
                        var initialCol = Grid.GetColumn((UIElement)SelectedDashboardItem);
                        var columnSpan = 1;
                        // A collision still shows the snapped preview, but always in #ff0000.
                        if (_designCanvas.HasElementOnLeft(tileInformation.Column,
                            Grid.GetRow((UIElement)SelectedDashboardItem),
                            initialCol,
                            Grid.GetRowSpan((UIElement)SelectedDashboardItem),
                            SelectedDashboardItem.Name))
                        {
                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            // Same span rule as on completion: column 5 with span 4 and the
                            // pointer on column 2 gives 3 + 4 = 7.
                            columnSpan = (Grid.GetColumn((UIElement)SelectedDashboardItem) -
                                          tileInformation.Column) +
                                         Grid.GetColumnSpan((UIElement)SelectedDashboardItem);
                            // A one-column result records the boundary tile, which
                            // leftMiddle_DragCompleted uses when the final span is not positive,
                            // and hides the gray outline.
                            if (columnSpan == 1)
                            {
                                _boundryTileInfo = tileInformation;
                                _adornerBorder.Visibility = Visibility.Collapsed;
                            }
                            if (columnSpan > 0)
                            {
                                var changedLeft = Canvas.GetLeft((UIElement)SelectedDashboardItem) -
                                                  tileInformation.Left;
                                // The preview starts at the tile's left relative to the item, is a
                                // whole number of tiles wide minus the usual correction, and keeps
                                // the item's height.
                                _positioningBorder.Arrange(new Rect(-changedLeft,
                                    0,
                                    ((columnSpan > 0) ? columnSpan : 1) *
                                    _designCanvas.TileWidth - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform,
                                    ControlHeight));
                            }
                        }
                        else
                        {
                            var controlType = (SelectedDashboardItem is DashboardControlsContainer)
                                ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content
                                    as DashboardDataControl).
                                    ControlType
                                : "Label";
                            columnSpan = (Grid.GetColumn((UIElement)SelectedDashboardItem) -
                                          tileInformation.Column) +
                                         Grid.GetColumnSpan((UIElement)SelectedDashboardItem);

                            // Width minimums here: 3 columns for everything except Image, Label
                            // and "Card"; "Card" needs 2, and Image and Label are flagged only
                            // below 1.
                            if (columnSpan < 3 && controlType != "Image" && controlType!= "Label" && controlType != "Card")
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                            else if (columnSpan < 2 && controlType == "Card")
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                            else if (columnSpan < 1)
                            {
                                if (controlType == "Image" || controlType == "Label")
                                {
                                    _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                }
                            }

                            if (columnSpan == 1)
                            {
                                _boundryTileInfo = tileInformation;
                                _adornerBorder.Visibility = Visibility.Collapsed;
                            }
                            // The preview is arranged only for positive spans; otherwise it keeps
                            // its last arrangement.
                            if (columnSpan > 0)
                            {
                                var changedLeft = Canvas.GetLeft((UIElement)SelectedDashboardItem) -
                                                  tileInformation.Left;
                                _positioningBorder.Arrange(new Rect(-changedLeft,
                                    0,
                                    ((columnSpan > 0) ? columnSpan : 1) *
                                    _designCanvas.TileWidth - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform,
                                    ControlHeight));
                            }
                        }
                    }
                }
                else
                {
                    // Within 5 px of the canvas's left edge, only the gray outline is hidden.
                    _adornerBorder.Visibility = Visibility.Collapsed;
                }
            }
        }

        // Handler for resizing from the left-center on Drag complete.
        private void leftMiddle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (SelectedDashboardItem != null)
            {
                // Only the width changes here; height is read from the item when the size command
                // is built.
                var resizeWidth = SelectedDashboardItem.Width;
                var resizeValidity = false;
                // Starts at -1 and is set only in the boundary-tile branch.
                var newColumnPosition = -1;
                // Handles and borders are restored first, so the early returns below keep a normal
                // adorner.
                CollapseResizingRectangles(Visibility.Visible, _leftMiddle);
                _adornerBorder.Visibility = Visibility.Visible;
                _adornerBorder.BorderThickness = new Thickness(1);
                _adornerBorder.BorderBrush =
                    (Brush)new BrushConverter().ConvertFrom("#FF35C8EF");
                _positioningBorder.Visibility = Visibility.Collapsed;
                var mousePosition = Mouse.GetPosition(_designCanvas);
                var tileInformation = _designCanvas.GetTileInformation(mousePosition);
                // Same two-step lookup as during the drag, then the remembered tile as a last
                // resort.
                if (tileInformation == null)
                {
                    mousePosition.Y = mousePosition.Y + _adjustingPoint;
                    tileInformation = _designCanvas.GetTileInformation(mousePosition);
                }
                if (tileInformation == null && _oldTitleInformation != null)
                    tileInformation = _oldTitleInformation;

                if (tileInformation != null)
                {
                    if (_initialTileInfo != null)
                    {
                        // Dropping on the starting tile changes nothing; this return skips
                        // command.Execute, the auto-scroll notification and logging.
                        if (tileInformation.IsEqual(_initialTileInfo))
                            return;
                    }
                    var currentColumn = Grid.GetColumn((UIElement)SelectedDashboardItem);
                    var diffColumn = currentColumn - tileInformation.Column;
                    // Rejects a left edge dragged to or beyond the initial right edge: an item at
                    // column 5 with initial span 4 dropped on column 10 gives 4 - 5 = -1.
                    if (_initialColSpan + diffColumn <= 0)
                        return;
                    var columnSpan = Grid.GetColumnSpan((UIElement)SelectedDashboardItem) +
                                     diffColumn;
                    // An occupied area to the left rejects the resize.
                    if (_designCanvas.HasElementOnLeft(tileInformation.Column,
                                                       Grid.GetRow(
                                                           (UIElement)SelectedDashboardItem),
                                                       currentColumn,
                                                       Grid.GetRowSpan(
                                                           (UIElement)SelectedDashboardItem),
                                                       this.SelectedDashboardItem.Name))
                        return;
                    var controlType = (SelectedDashboardItem is DashboardControlsContainer)
                        ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content
                                as DashboardDataControl).
                                ControlType
                        : "Label";
                    columnSpan = (Grid.GetColumn((UIElement)SelectedDashboardItem) -
                                  tileInformation.Column) +
                                 Grid.GetColumnSpan((UIElement)SelectedDashboardItem);
                    if (columnSpan > 0)
                    {
                        // Width minimums: 3 columns for everything but Image, Label and "Card",
                        // and 2 for "Card".
                        if (columnSpan < 3 && controlType != "Image" && controlType != "Label" && controlType != "Card")
                            return;
                        if (columnSpan < 1 && (controlType == "Image" || controlType == "Label") || (columnSpan < 2 && controlType == "Card"))
                            return;
                        if (columnSpan > 0)
                        {
                            // Only column, span and left change; row and row span are passed as
                            // they are.
                            DashboardCommandManagerInformation.SetCommand(new SetColumnCommand(
                                SelectedDashboardItem,
                                tileInformation.Column,
                                _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(new SetColumnSpanCommand(
                                SelectedDashboardItem,
                                (columnSpan > 0) ? columnSpan : 1,
                                _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(new SetLeftCommand(
                                SelectedDashboardItem,
                                tileInformation.Left,
                                _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(
                                new UpdateTileDetailsCommand(
                                    SelectedDashboardItem,
                                    Grid.GetRow((UIElement)SelectedDashboardItem),
                                    tileInformation.Column,
                                    (columnSpan > 0) ? columnSpan : 1,
                                    Grid.GetRowSpan(
                                        (UIElement)SelectedDashboardItem),
                                    _designCanvas));
                            // New width in whole tiles, corrected before the size command is
                            // built.
                            resizeWidth = ((columnSpan > 0
                            ) ? columnSpan : 1) * _designCanvas.TileWidth;
                        }
                        else
                        {
                            resizeValidity = true;
                        }
                    }
                    else if (_boundryTileInfo != null)
                    {
                        // Reached when the span is not positive but the drag recorded a boundary
                        // tile; the item is pinned to one column at that tile.
                        var changedLeft = 0.0;
                        if (newColumnPosition == -1)
                        {
                            newColumnPosition = _boundryTileInfo.Column;
                            changedLeft = _boundryTileInfo.Left;
                        }
                        // This branch sets the grid, width and left directly and calls
                        // UpdateTileDetails itself instead of going through SetCommand.
                        Grid.SetColumnSpan(
                            (UIElement)SelectedDashboardItem, 1);
                        Grid.SetColumn((UIElement)SelectedDashboardItem, newColumnPosition);
                        SelectedDashboardItem.Width = 1 * _designCanvas.TileWidth;
                        Canvas.SetLeft((UIElement)SelectedDashboardItem, changedLeft);
                        // This call takes row span before column span, with 1 as the column span.
                        _designCanvas.UpdateTileDetails(
                            Grid.GetRow((UIElement)SelectedDashboardItem),
                            newColumnPosition,
                            Grid.GetRowSpan((UIElement)SelectedDashboardItem),
                            1,
                            SelectedDashboardItem.Name);
                        // Cleared so a later drag cannot reuse this boundary.
                        _boundryTileInfo = null;
                    }
                }
                else
                {
                    // Without a tile no size command is issued.
                    resizeValidity = true;
                }
                if (!resizeValidity)
                {
                    // Same correction as the preview, applied to the width only.
                    resizeWidth = resizeWidth - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform;
                    DashboardCommandManagerInformation.SetCommand(
                        new FrameworkElementSizeChangedCommand(
                            SelectedDashboardItem.Height,
                            resizeWidth,
                            SelectedDashboardItem,
                            _designCanvas));
                }
                // Runs after the commands of this drop, including the no-tile path, where this
                // call makes none.
                command.Execute();

                var position = Mouse.GetPosition(SelectedDashboardItem);
                // The auto-drag notification gets the mouse position relative to the item, the
                // selected control's size and this drag's changes.
                _designCanvas.NotifyScrollViewerAutoDrag(position.X, position.Y, _designCanvas.SelectedControl.Width, _designCanvas.SelectedControl.Height, e.VerticalChange, e.HorizontalChange);
                // Cleared after the drop; early returns above leave it as it is.
                _oldTitleInformation = null;
                // Logs the resize details when debug logging is enabled.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    // Initial and current tile positions are added to the shared parameter
                    // dictionary before the event is written.
                    if (_initialTileInfo != null)
                    {
                        EventLogger.ParameterDictionary.Add("Initial tile Row",
                            _initialTileInfo.Row.ToString());
                        EventLogger.ParameterDictionary.Add("Initial tile Column",
                            _initialTileInfo.Column.ToString());
                    }
                    if (tileInformation != null)
                    {
                        EventLogger.ParameterDictionary.Add("Current tile Row",
                            tileInformation.Row.ToString());
                        EventLogger.ParameterDictionary.Add("Current tile Column",
                            tileInformation.Column.ToString());
                    }
                    EventLogger.LogEvent(
                        "Widget resized:LeftMiddle_DragCompleted",
                        EventLogger.Module.DesignCanvas);
                }
            }
        }
        #endregion
    }
}
