/*
 * Resizes a selected dashboard widget on the design canvas from its top-left and top-middle
 * thumbs, previewing the result while the pointer moves and committing it when the drag ends.
 * While dragging, the handlers shrink or grow the adorner border by the drag delta, auto-scroll
 * the design scroll viewer, look up the grid tile under the pointer and arrange a positioning
 * border over the tile-snapped target, turning it #ff0000 when the target is occupied or too
 * small. On completion, the top-left handler recomputes row, column and spans from the final tile,
 * rejects sizes below each control type's minimum, queues set-row, set-column, span, position and
 * size commands and then runs command.Execute. The drag handlers share _oldTitleInformation,
 * _previousPosition and _boundryTileInfo, so the drag-completed handler depends on the tile the
 * last DragDelta recorded.
 */
namespace DashboardApplication.DesignLayout
{
    #region USINGS REGION
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using DashboardApplication.DesignerLogManager;
    using DashboardApplication.Model.DashboardCommandManager;
    using DashboardApplication.Modules.Controls;
    #endregion

    // A resizing adorner uses Thumbs for visual elements.  
    // The Thumbs have built-in mouse input handling.  
    /// <summary>
    ///  Class for Resizing the ControlWidget in panel. 
    /// </summary>
    internal partial class ResizingAdorner : Adorner
    {
        #region EVENT HANDLERS REGION

        /// <summary>
        /// Handles the TopLeft Thumb DragDelta event to perform left and height resizing.  
        /// </summary>
        /// <param name="sender">Sender parameter.</param>
        /// <param name="e">Drag Delta event args.</param>
        private void HandleTopLeftDrag(object sender, DragDeltaEventArgs e)
        {
            // Resizing is previewed only when at most one control is selected and an item is set;
            // otherwise the delta is ignored and the adorner keeps its last arrangement.
            if (_designCanvas.TotalSelectedControl.Count <= 1 && SelectedDashboardItem != null)
            {
                FindDistances();
                CollapseResizingRectangles(Visibility.Collapsed, _topLeft);
                _positioningBorder.Visibility = Visibility.Visible;
                _adornerBorder.BorderThickness = new Thickness(1, 1, 0, 0);
                _adornerBorder.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#b7b7b7");
                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#FF35C8EF");
                // The top-left thumb moves the left and top edges, so a positive delta (dragging
                // right or down) shrinks the size and a negative one grows it; with ControlWidth
                // 200 and HorizontalChange -30 the width becomes 230.
                double a = ControlWidth;
                double b = ControlHeight;
                // A shrink that would go below MinWidth or MinHeight is skipped for that axis
                // only, so the other axis can still change in the same event.
                if (a - e.HorizontalChange >= MinWidth)
                {
                    a -= e.HorizontalChange;
                }

                if (b - e.VerticalChange >= MinHeight)
                {
                    b -= e.VerticalChange;
                }

                // The border is offset by the drag delta so that its bottom-right corner stays
                // where the widget's corner is while the top-left corner follows the pointer.
                _adornerBorder.Arrange(new Rect(e.HorizontalChange, e.VerticalChange, a, b));
                var position = Mouse.GetPosition(_designCanvas);
                var mouseposition = Mouse.GetPosition(_adornerBorder);
                // Subtracting the pointer position relative to the adorner border from the
                // position on the canvas gives the border's own top-left corner in canvas
                // coordinates; only its Y value drives auto-scrolling.
                double firstx = position.X - mouseposition.X;
                double firsty = position.Y - mouseposition.Y;
                var fristTabItem = new Point { X = firstx, Y = firsty };
                tempposition = fristTabItem.Y;
                // _previousPosition is zero before the first scroll reference is taken, so the
                // first delta seeds it with the current top and no scroll happens on that event.
                if (_previousPosition == 0)
                {
                    _previousPosition = tempposition;
                }

                // Pointer positions within 5 units of the canvas's left or top edge skip the tile
                // lookup and hide the adorner border instead.
                if (position.X > 5 && position.Y > 5)
                {
                    TileInformation returnInfo = _designCanvas.GetTileInformation(position);
                    // When the pointer is between tiles or off the grid, the tile from the
                    // previous delta is reused so the preview does not jump or vanish.
                    if (returnInfo == null && _oldTitleInformation != null)
                    {
                        returnInfo = _oldTitleInformation;
                    }

                    if (returnInfo != null)
                    {
                        _oldTitleInformation = returnInfo;
                        int row = Grid.GetRow(SelectedDashboardItem);

                        // The border top is compared with the last scroll reference; once it has
                        // moved at least half a tile, the view scrolls half a tile the same way
                        // and the reference is reset. With TileHeight 40, a move from 200 to 175
                        // gives a difference of 25, and 25/40 = 0.625, so the view scrolls up by
                        // 20.
                        double verticalPosition = _designCanvas.designscroll.VerticalOffset;
                        double currentposition = fristTabItem.Y;
                        double vartiaclpositiondifference = _previousPosition - currentposition;
                        double absolutedifference = Math.Abs(vartiaclpositiondifference);
                        if (vartiaclpositiondifference > 0 && (absolutedifference / _designCanvas.TileHeight) >= 0.5)
                        {
                            _designCanvas.designscroll.ScrollToVerticalOffset(verticalPosition - (_designCanvas.TileHeight / 2));
                            _previousPosition = currentposition;
                        }
                        else if (vartiaclpositiondifference < 0 && (absolutedifference / _designCanvas.TileHeight) >= 0.5)
                        {
                            _designCanvas.designscroll.ScrollToVerticalOffset(verticalPosition + (_designCanvas.TileHeight / 2));
                            _previousPosition = currentposition;
                        }

                        int column;
                        int rowSpan = 1;
                        int colSpan = 1;
                        // These first spans are the item's bottom row and right column indexes,
                        // computed from the spans saved at drag start, and they are only used to
                        // ask the canvas whether the stretched area overlaps another element.
                        rowSpan = (_initialRowSpan + row) - 1;
                        colSpan = (_initialColSpan + (column = Grid.GetColumn(SelectedDashboardItem))) - 1;

                        // When another element lies in the target area, the preview is still drawn
                        // but with the #ff0000 brush. The spans are then recalculated from the
                        // tile under the pointer.
                        if (_designCanvas.HasElementOnTopLeft(returnInfo.Row, returnInfo.Column, rowSpan, colSpan, SelectedDashboardItem.Name))
                        {
                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            // The new span is the distance from the target tile to the item's
                            // current start plus its current span; with column 4, span 3 and
                            // target column 2 this gives (4 - 2) + 3 = 5.
                            colSpan = (Grid.GetColumn(SelectedDashboardItem) - returnInfo.Column) + Grid.GetColumnSpan(SelectedDashboardItem);
                            rowSpan = (Grid.GetRow(SelectedDashboardItem) - returnInfo.Row) + Grid.GetRowSpan(SelectedDashboardItem);
                            // A span of zero or less means the pointer is past the item's bottom
                            // or right edge, so nothing can be previewed there.
                            if (colSpan > 0 && rowSpan > 0)
                            {
                                // Offsets are relative to the adorned element: yPosition is
                                // negative when the target tile is above the item, and xPosition
                                // is negated so a tile to the left gives a negative X.
                                double yPosition = returnInfo.Top - Canvas.GetTop(SelectedDashboardItem);
                                double xPosition = Canvas.GetLeft(SelectedDashboardItem) - returnInfo.Left;
                                // The width and height are the spans in tiles times the tile size,
                                // trimmed by _adjustingPoint and widened by 0.9, both scaled by
                                // FitToScreenTransform; the same formula is used for the final
                                // size in topLeft_DragCompleted.
                                double width = (colSpan > 0 ? colSpan : 1) * _designCanvas.TileWidth;
                                double height = (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight;
                                _positioningBorder.Arrange(new Rect(
                                        -xPosition,
                                        yPosition,
                                        width - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform),
                                        height - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform)));
                                return;
                            }
                            else
                            {
                                // The tile is remembered as a boundary tile and the adorner border
                                // is hidden because no valid rectangle exists for this pointer
                                // position.
                                _boundryTileInfo = returnInfo;
                                _adornerBorder.Visibility = Visibility.Hidden;
                                return;
                            }
                        }
                        else
                        {
                            // Without an overlap, the spans are computed the same way as in the
                            // occupied case and then checked against per-type minimums, which only
                            // recolour the preview; the limits are enforced in
                            // topLeft_DragCompleted.
                            colSpan = (Grid.GetColumn(SelectedDashboardItem) - returnInfo.Column) + Grid.GetColumnSpan(SelectedDashboardItem);
                            rowSpan = (Grid.GetRow(SelectedDashboardItem) - returnInfo.Row) + Grid.GetRowSpan(SelectedDashboardItem);
                            ////eject3.1: East:Checking the condition for minimum rowSpan and Column span count supporting for each DashboardControl  
                            string controlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                            // Items that are not DashboardControlsContainer are treated as
                            // "Label". Filter combo boxes, range sliders and date pickers are
                            // flagged when they are under 1 row or 3 columns.
                            if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(controlType)
                                && (controlType == "ComboBox" || controlType == "RangeSlider" || controlType == "DatePicker"))
                            {
                                if (rowSpan < 1 || (colSpan < 3 && controlType != ControlTypeConstants.Label))
                                {
                                    _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                }
                            }
                            else if (((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(controlType) && (controlType == "RangeNavigator" || controlType == "ListBox" || controlType == "RadioButton" || controlType == "CheckBox")) || (controlType == "Gauge" || controlType == "CustomWidget" || controlType == "Card"))
                            {
                                // Cards need at least 2 rows and 2 columns; the other types in
                                // this group need at least 2 rows and 3 columns.
                                if (((rowSpan < 2 || colSpan < 2) && controlType == "Card") || rowSpan < 2 || (colSpan < 3 && controlType != "Card"))
                                {
                                    _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                }
                            }
                            else if (controlType == "Image" || controlType == "Label")
                            {
                                // Images and labels only need a single tile in each direction.
                                if (rowSpan < 1 || colSpan < 1)
                                {
                                    _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                }
                            }
                            else if (rowSpan < 3 || colSpan < 3)
                            {
                                // Any other control type needs at least 3 rows and 3 columns.
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }

                            // The preview is drawn the same way as in the occupied case, so a
                            // too-small but positive span still shows a rectangle, only with the
                            // #ff0000 brush.
                            if (colSpan > 0 && rowSpan > 0)
                            {
                                double yPosition = returnInfo.Top - Canvas.GetTop(SelectedDashboardItem);
                                double xPosition = Canvas.GetLeft(SelectedDashboardItem) - returnInfo.Left;
                                double width = (colSpan > 0 ? colSpan : 1) * _designCanvas.TileWidth;
                                double height = (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight;
                                _positioningBorder.Arrange(new Rect(
                                        -xPosition,
                                        yPosition,
                                        width - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform),
                                        height - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform)));
                                return;
                            }
                            else
                            {
                                _boundryTileInfo = returnInfo;
                                _adornerBorder.Visibility = Visibility.Hidden;
                                return;
                            }
                        }
                    }
                    else
                    {
                        // No tile was found and there was none from an earlier delta, so the
                        // positioning preview is hidden for this event.
                        _positioningBorder.Visibility = Visibility.Hidden;
                        return;
                    }
                }
                else
                {
                    // The pointer is within 5 units of the canvas's left or top edge, so the
                    // adorner border is hidden and no tile target is computed.
                    _adornerBorder.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Handles the TopLeft Thumb DragCompleted event to perform left and height resizing. 
        /// </summary>
        /// <param name="sender">Sender parameter.</param>
        /// <param name="e">Drag Completed event args.</param>
        private void topLeft_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            string controlType;
            DashboardControlsContainer controlsContainer;
            // The drag end is handled even if several controls are selected, as long as an item is
            // set; the item's current size is the fallback for the size command.
            if (SelectedDashboardItem != null)
            {
                double width = SelectedDashboardItem.Width;
                double height = SelectedDashboardItem.Height;
                bool boundryTile = false;
                // The drag-time visuals are undone first: the adorner border is shown with a full
                // 1-unit border, the thumbs are restored and the positioning preview is hidden.
                _adornerBorder.Visibility = Visibility.Visible;
                CollapseResizingRectangles(Visibility.Visible, _topLeft);
                _adornerBorder.BorderThickness = new Thickness(1);
                _adornerBorder.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#FF35C8EF");
                _positioningBorder.Visibility = Visibility.Hidden;
                Point position = Mouse.GetPosition(_designCanvas);
                // The final tile comes from the pointer, or else from the last tile the drag
                // handler recorded; that fallback is cleared so it cannot leak into the next drag.
                TileInformation returnInfo = _designCanvas.GetTileInformation(position);
                if (returnInfo == null && _oldTitleInformation != null)
                {
                    returnInfo = _oldTitleInformation;
                    _oldTitleInformation = null;
                }

                if (returnInfo != null)
                {
                    // Ending on the same tile the drag started from changes nothing, and the
                    // method returns before command.Execute, the header layout and logging.
                    if (_initialTileInfo != null && returnInfo.IsEqual(_initialTileInfo))
                    {
                        return;
                    }

                    int row = Grid.GetRow(SelectedDashboardItem);
                    int column = Grid.GetColumn(SelectedDashboardItem);
                    // The row and column offsets are how many tiles the new top-left lies above
                    // and left of the current one; these first span values are overwritten further
                    // down before use.
                    int rowPosition = row - returnInfo.Row;
                    int columnPosition = column - returnInfo.Column;
                    int colSpan = Grid.GetColumnSpan(SelectedDashboardItem) + columnPosition;
                    int rowSpan = Grid.GetRowSpan(SelectedDashboardItem) + rowPosition;
                    controlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                    // Unlike the drag preview, the overlap check here passes the saved span plus
                    // the start index without subtracting 1. If the check reports an element in
                    // the way, the resize is dropped with no commands.
                    int selectedRowSpan = _initialRowSpan + row;
                    int selectedColumnSpan = _initialColSpan + column;
                    if (_designCanvas.HasElementOnTopLeft(returnInfo.Row, returnInfo.Column, selectedRowSpan, selectedColumnSpan, SelectedDashboardItem.Name))
                    {
                        return;
                    }

                    // With row 5, row span 3 and a target row of 3, the new row span is (5 - 3) +
                    // 3 = 5.
                    colSpan = (Grid.GetColumn(SelectedDashboardItem) - returnInfo.Column) + Grid.GetColumnSpan(SelectedDashboardItem);
                    rowSpan = (Grid.GetRow(SelectedDashboardItem) - returnInfo.Row) + Grid.GetRowSpan(SelectedDashboardItem);
                    // Only positive spans are committed; otherwise the pointer ended past the
                    // item's far edge and the item is left as is, treated as a boundary tile.
                    if (colSpan > 0 && rowSpan > 0)
                    {
                        ////eject3.1: East:Checking the condition for minimum rowSpan and Column span count supporting for each DashboardControl
                        if (rowSpan < 3)
                        {
                            if (rowSpan <= 0)
                            {
                                if ((controlType == ControlTypeConstants.EjFilterCombo
                                    || controlType == ControlTypeConstants.EjDatePicker
                                    || controlType == ControlTypeConstants.EjRangeSlider
                                    || controlType == ControlTypeConstants.Label
                                    || controlType == ControlTypeConstants.Image))
                                {
                                    return;
                                }
                            }

                            // Range navigators, list boxes, check boxes, radio buttons, gauges,
                            // custom widgets and cards are rejected with a single row; they need
                            // at least 2.
                            if (rowSpan <= 1)
                            {
                                if (controlType == ControlTypeConstants.EjRangeNavigator
                                    || controlType == ControlTypeConstants.EjListBox
                                    || controlType == ControlTypeConstants.EjCheckBox
                                    || controlType == ControlTypeConstants.EjRadioButton
                                    || controlType == ControlTypeConstants.EjGauge
                                    || controlType == ControlTypeConstants.CustomWidget
                                    || controlType == ControlTypeConstants.EjCard)
                                {
                                    return;
                                }
                            }

                            // Any control type outside the listed ones needs at least 3 rows, so a
                            // span of 1 or 2 is rejected.
                            if (rowSpan < 3
                                && (controlType != ControlTypeConstants.EjCard
                                && controlType != ControlTypeConstants.EjGauge
                                && controlType != ControlTypeConstants.CustomWidget
                                && controlType != ControlTypeConstants.Image
                                && controlType != ControlTypeConstants.EjFilterCombo
                                && controlType != ControlTypeConstants.EjDatePicker
                                && controlType != ControlTypeConstants.EjRangeSlider
                                && controlType != ControlTypeConstants.Label
                                && controlType != ControlTypeConstants.EjRangeNavigator
                                && controlType != ControlTypeConstants.EjListBox
                                && controlType != ControlTypeConstants.EjCheckBox
                                && controlType != ControlTypeConstants.EjRadioButton))
                            {
                                return;
                            }

                            // Cards are rejected unless they cover at least 2 rows and 2 columns.
                            if ((rowSpan < 2 || colSpan < 2) && (controlType == ControlTypeConstants.EjCard))
                            {
                                return;
                            }
                        }

                        // Apart from images, labels and cards, every type needs at least 3
                        // columns; the checks for "Image", "Label" and "Card" here use string
                        // literals rather than ControlTypeConstants.
                        if ((colSpan < 3 && controlType != "Image" && controlType != "Label" && controlType != "Card")
                            || (colSpan < 1 && !(controlType != "Image" && controlType != "Label")))
                        {
                            return;
                        }

                        // Each change is handed to DashboardCommandManagerInformation as a
                        // separate command, in the order row, column, spans, position, tile
                        // details and size. Spans are clamped to at least 1.
                        DashboardCommandManagerInformation.SetCommand(new SetRowCommand(SelectedDashboardItem, returnInfo.Row, _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetColumnCommand(SelectedDashboardItem, returnInfo.Column, _designCanvas));

                        DashboardCommandManagerInformation.SetCommand(new SetColumnSpanCommand(SelectedDashboardItem, colSpan > 0 ? colSpan : 1, _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetRowSpanCommand(SelectedDashboardItem, rowSpan > 0 ? rowSpan : 1, _designCanvas));

                        DashboardCommandManagerInformation.SetCommand(new SetLeftCommand(SelectedDashboardItem, returnInfo.Left, _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetTopCommand(SelectedDashboardItem, returnInfo.Top, _designCanvas));

                        // The tile-details command receives the unclamped spans, which are already
                        // known to be positive here.
                        DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(SelectedDashboardItem, returnInfo.Row, returnInfo.Column, colSpan, rowSpan, _designCanvas));

                        // The pixel size is derived from the new spans; with colSpan 5 and
                        // TileWidth 50 the width is 250 before the adjustment below.
                        width = (colSpan > 0 ? colSpan : 1) * _designCanvas.TileWidth;
                        height = (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight;
                    }
                    else
                    {
                        boundryTile = true;
                    }

                    // The size command is only queued after a tile was found and the spans were
                    // positive; the same _adjustingPoint and 0.9 adjustment as the preview is
                    // applied.
                    if (!boundryTile)
                    {
                        height = height - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform);
                        width = width - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform);
                        DashboardCommandManagerInformation.SetCommand(new FrameworkElementSizeChangedCommand(height, width, SelectedDashboardItem, _designCanvas));
                    }
                }
                else
                {
                    // Workaround for an issue that when resizing a panel all the way to the card canvas top (which is the application top)
                    // The panel is redrawn in an undesired position
                    SelectedDashboardItem.Height = _backupHeight;
                    // The width and position are restored together with the height from the
                    // _backupWidth, _left and _top values.
                    SelectedDashboardItem.Width = _backupWidth;
                    Canvas.SetLeft(SelectedDashboardItem, _left);
                    Canvas.SetTop(SelectedDashboardItem, _top);
                }

                // The field command is executed on every path that reaches here, including the
                // boundary-tile and no-tile paths.
                command.Execute();
                // The remembered tile is cleared after each completed drag so the next drag starts
                // without a stale fallback.
                _oldTitleInformation = null;
                ////eject3.1: Assigning the Padding for the DashboardControlContainer based on the rowspan available.
                controlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                controlsContainer = SelectedDashboardItem as DashboardControlsContainer;
                if (controlsContainer != null)
                {
                    // The row span used for the header layout defaults to 1 tile when no tile was
                    // found; otherwise it is read from the item's grid values as they stand after
                    // command.Execute.
                    int rowPosition = 1;
                    if (returnInfo != null)
                    {
                        rowPosition = Grid.GetRow(SelectedDashboardItem) - returnInfo.Row + Grid.GetRowSpan(SelectedDashboardItem);
                    }

                    // Header elements depend on the pixel height: a date picker, combo box or
                    // range slider under 60 units shows only its icon. With TileHeight 25 and 2
                    // rows, 50 < 60 selects this compact layout.
                    if (rowPosition * _designCanvas.TileHeight < 60
                        && (controlType == ControlTypeConstants.EjDatePicker
                           || controlType == ControlTypeConstants.EjFilterCombo
                           || controlType == ControlTypeConstants.EjRangeSlider))
                    {
                        controlsContainer.IsIconVisible = Visibility.Visible;
                        controlsContainer.IsTitleGridVisible = Visibility.Collapsed;
                        controlsContainer.IsClearFilterVisible = Visibility.Collapsed;
                        controlsContainer.IsTitleIconVisible = Visibility.Collapsed;
                    }
                    else if (rowPosition * _designCanvas.TileHeight < 90
                        && (controlType == ControlTypeConstants.EjCheckBox
                           || controlType == ControlTypeConstants.EjListBox
                           || controlType == ControlTypeConstants.EjRadioButton
                           || controlType == ControlTypeConstants.EjRangeNavigator))
                    {
                        // Check boxes, list boxes, radio buttons and range navigators under 90
                        // units hide the title grid and show the title icon.
                        controlsContainer.IsIconVisible = Visibility.Collapsed;
                        controlsContainer.IsTitleGridVisible = Visibility.Collapsed;
                        controlsContainer.IsTitleIconVisible = Visibility.Visible;
                        controlsContainer.IsClearFilterVisible = Visibility.Collapsed;
                    }
                    else
                    {
                        // Every other case, including taller filters, gets the full title grid and
                        // the clear-filter button.
                        controlsContainer.IsIconVisible = Visibility.Collapsed;
                        controlsContainer.IsTitleGridVisible = Visibility.Visible;
                        controlsContainer.IsTitleIconVisible = Visibility.Collapsed;
                        controlsContainer.IsClearFilterVisible = Visibility.Visible;
                    }
                }

                // The tile coordinates are added to EventLogger.ParameterDictionary only when
                // debug logging is enabled, and are then written with the resize event.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    if (_initialTileInfo != null)
                    {
                        EventLogger.ParameterDictionary.Add("Initial tile Row", _initialTileInfo.Row.ToString());
                        EventLogger.ParameterDictionary.Add("Initial tile Column", _initialTileInfo.Column.ToString());
                    }

                    if (returnInfo != null)
                    {
                        EventLogger.ParameterDictionary.Add("Current tile Row", returnInfo.Row.ToString());
                        EventLogger.ParameterDictionary.Add("Current tile Column", returnInfo.Column.ToString());
                    }

                    EventLogger.LogEvent("Widget resized:topLeft_DragCompleted", EventLogger.Module.DesignCanvas);
                }
            }
        }

        /// <summary>
        /// Show or hides all the resizing thumbs.
        /// </summary>
        /// <param name="show">Boolean type value to show or hide.</param>
        private void showThump(bool show)
        {
            // The thumb brush is the accent colour when showing and red otherwise; the
            // right-middle thumb is always set to transparent regardless of show.
            Brush brush = show ? (Brush)new BrushConverter().ConvertFrom("#FF35C8EF") : Brushes.Red;
            _rightMiddle.BorderBrush = Brushes.Transparent;
            _bottomRight.BorderBrush = brush;
            _bottomMiddle.BorderBrush = brush;
            _bottomRight.BorderBrush = brush;
            _leftMiddle.BorderBrush = brush;
            _topLeft.BorderBrush = brush;
            _topMiddle.BorderBrush = brush;
        }

        /// <summary>
        /// Handles the TopMiddle Thumb DragDelta event to perform height resizing.
        /// </summary>
        /// <param name="sender">Sender parameter.</param>
        /// <param name="e">Drag Delta event args.</param>
        private void HandleTopMiddleDrag(object sender, DragDeltaEventArgs e)
        {
            // The top-middle thumb changes only the height and top edge; the same single-selection
            // guard as the top-left handler applies.
            if (_designCanvas.TotalSelectedControl.Count <= 1 && SelectedDashboardItem != null)
            {
                FindDistances();
                _adornerBorder.Visibility = Visibility.Visible;
                CollapseResizingRectangles(Visibility.Collapsed, _topMiddle);
                _positioningBorder.Visibility = Visibility.Visible;
                double height = ControlHeight;

                // The height shrinks by a positive vertical delta and grows by a negative one, but
                // never below MinHeight; the width stays ControlWidth.
                if (ControlHeight - e.VerticalChange >= MinHeight)
                {
                    height -= e.VerticalChange;
                }

                // Only the top edge is drawn on the adorner border while dragging, and the border
                // is offset vertically by the delta so its bottom stays fixed.
                _adornerBorder.Arrange(new Rect(0, e.VerticalChange, ControlWidth, height));
                _adornerBorder.BorderThickness = new Thickness(0, 1, 0, 0);
                _adornerBorder.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#b7b7b7");
                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#FF35C8EF");

                Point position = Mouse.GetPosition(_designCanvas);
                Point position2 = Mouse.GetPosition(_adornerBorder);
                double firstx = position.X - position2.X;
                double firsty = position.Y - position2.Y;
                var fristTabItem = new Point { X = firstx, Y = firsty };
                tempposition = fristTabItem.Y;

                // As in the top-left handler, a zero _previousPosition is seeded with the current
                // top before any scroll decision.
                if (_previousPosition == 0)
                {
                    _previousPosition = tempposition;
                }

                // Only the top margin matters here; pointers within 5 units of the canvas top hide
                // the adorner border.
                if (position.Y > 5)
                {
                    TileInformation returnInfo = _designCanvas.GetTileInformation(position);
                    // If no tile lies under the pointer, the lookup is retried with X moved right
                    // by _adjustingPoint, then falls back to the last recorded tile.
                    if (returnInfo == null)
                    {
                        position.X = position.X + _adjustingPoint;
                        returnInfo = _designCanvas.GetTileInformation(position);
                    }

                    if (returnInfo == null && _oldTitleInformation != null)
                    {
                        returnInfo = _oldTitleInformation;
                    }

                    if (returnInfo != null)
                    {
                        double verticalPosition = _designCanvas.designscroll.VerticalOffset;
                        double currentposition = fristTabItem.Y;
                        double vartiaclpositiondifference = _previousPosition - currentposition;
                        double absolutedifference = Math.Abs(vartiaclpositiondifference);
                        // Auto-scroll uses the same half-tile trigger as the top-left handler, but
                        // scrolls up by a third of a tile and down by half a tile.
                        if (vartiaclpositiondifference > 0 && (absolutedifference / _designCanvas.TileHeight) >= 0.5)
                        {
                            _designCanvas.designscroll.ScrollToVerticalOffset(verticalPosition - (_designCanvas.TileHeight / 3));
                            _previousPosition = currentposition;
                        }
                        else if (vartiaclpositiondifference < 0 && (absolutedifference / _designCanvas.TileHeight) >= 0.5)
                        {
                            _designCanvas.designscroll.ScrollToVerticalOffset(verticalPosition + (_designCanvas.TileHeight / 2));
                            _previousPosition = currentposition;
                        }
                    }

                    if (returnInfo != null)
                    {
                        // The tile is stored for the next delta's fallback, and the new row span
                        // is the item's current span plus the rows between the target tile and the
                        // item's top.
                        _oldTitleInformation = returnInfo;
                        int row = Grid.GetRow(SelectedDashboardItem);
                        int rowPosition = row - returnInfo.Row;
                        int rowSpan = Grid.GetRowSpan(SelectedDashboardItem) + rowPosition;
                        string controlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";

                        // Labels and images fall into this group regardless of IsFilterWidget,
                        // because && binds tighter than ||; this group is flagged only below 1
                        // row.
                        if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(controlType) && (controlType == "ComboBox" || controlType == "RangeSlider" || controlType == "DatePicker") || (controlType == "Label" || controlType == "Image"))
                        {
                            if (rowSpan < 1)
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                        }
                        else if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(controlType) && (controlType == "RangeNavigator" || controlType == "ListBox" || controlType == "RadioButton" || controlType == "CheckBox") || (controlType == "Gauge" || controlType == "CustomWidget" || controlType == "Card"))
                        {
                            // Range navigators, list boxes, radio buttons, check boxes, gauges,
                            // custom widgets and cards are flagged below 2 rows.
                            if (rowSpan < 2)
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                        }
                        else if (rowSpan < 3)
                        {
                            // All other control types are flagged below 3 rows.
                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        }

                        // The overlap check covers the rows from the target tile down to the
                        // item's current row, across the item's own columns.
                        double yposition = 0;
                        if (_designCanvas.HasElementOnTop(returnInfo.Row, row, Grid.GetColumn(SelectedDashboardItem), Grid.GetColumnSpan(SelectedDashboardItem), SelectedDashboardItem.Name))
                        {
                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            rowSpan = (Grid.GetRow(SelectedDashboardItem) - returnInfo.Row) + Grid.GetRowSpan(SelectedDashboardItem);
                            // With an element in the way, a span of exactly 1 marks the boundary
                            // tile and hides the adorner border, but the preview is still drawn
                            // below.
                            if (rowSpan == 1)
                            {
                                _boundryTileInfo = returnInfo;
                                _adornerBorder.Visibility = Visibility.Hidden;
                            }

                            if (rowSpan > 0)
                            {
                                yposition = returnInfo.Top - Canvas.GetTop(SelectedDashboardItem);
                                double updateheight = (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight;
                                // The preview keeps the item's full width and spans from the
                                // target tile's top for rowSpan tiles, using the same size
                                // adjustment as the other previews.
                                _positioningBorder.Arrange(new Rect(0, yposition, ControlWidth, updateheight - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform)));
                                return;
                            }
                        }
                        else
                        {
                            // Without an overlap, the span is recomputed the same way; a span of
                            // exactly 3 records the boundary tile and hides the adorner border.
                            rowSpan = (Grid.GetRow(SelectedDashboardItem) - returnInfo.Row) + Grid.GetRowSpan(SelectedDashboardItem);
                            if (rowSpan == 3)
                            {
                                _boundryTileInfo = returnInfo;
                                _adornerBorder.Visibility = Visibility.Hidden;
                            }

                            // When the span is not positive, neither branch arranges the
                            // positioning border, so it keeps its arrangement from the previous
                            // delta.
                            if (rowSpan > 0)
                            {
                                yposition = returnInfo.Top - Canvas.GetTop(SelectedDashboardItem);
                                double updateheight = (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight;
                                _positioningBorder.Arrange(new Rect(0, yposition, ControlWidth, updateheight - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform)));
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // The pointer is within 5 units of the canvas top, so the adorner border is
                    // hidden and no tile target is computed for this delta.
                    _adornerBorder.Visibility = Visibility.Hidden;
                }
            }
        }
        #endregion
    }
}
