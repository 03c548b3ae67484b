/*
 * Commits bottom-edge and right-edge resizes of a selected dashboard widget on the design canvas,
 * and draws the live preview for right-edge drags. Each handler maps the mouse position to a grid
 * tile with GetTileInformation. If that fails, it retries with the point nudged by _adjustingPoint
 * and then falls back to the last tile cached in _oldTitleInformation. From the tile it derives a
 * new row or column span and checks it against a per-control-type minimum and against neighbouring
 * widgets. Span, tile-detail and size changes are registered with
 * DashboardCommandManagerInformation.SetCommand before command.Execute() runs. The handlers share
 * the adorner borders, _oldTitleInformation, _initialTileInfo and the _backupHeight/_backupWidth
 * values with the rest of this partial class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;
using ControlTypeConstants = DashboardApplication.Modules.Controls.ControlTypeConstants;
using System.Windows.Media.Effects;
using System.Diagnostics;
using DashboardApplication.DesignerLogManager;

namespace DashboardApplication.DesignLayout
{
    /// <summary>
    /// This adorner class permit to resize the control
    /// </summary>
    internal partial class ResizingAdorner : Adorner
    {
        /// <summary>
        /// Describes the characteristics of the drag-complete event.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// An instance of <see cref="DragCompletedEventArgs"/>.
        /// </param>
        private void bottomMiddle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Nothing is resized when no item is selected; the whole commit is skipped.
            if (SelectedDashboardItem != null)
            {
                // Records that a resize has finished. This is set before any early return below,
                // so it holds even when the drag is rejected.
                _resizeCompleted = true;
                var isCancel = false;
                // Starting value for the committed height. It is replaced by the snapped tile
                // height once a valid row span is found.
                var elementHeight = SelectedDashboardItem.Height;
                // Restores the resize handles hidden during the drag, passing _bottomMiddle as the
                // handle that was dragged, and resets the adorner border to its selected look.
                CollapseResizingRectangles(Visibility.Visible, _bottomMiddle);
                _adornerBorder.Visibility = Visibility.Visible;
                _adornerBorder.BorderThickness = new Thickness(1);
                _adornerBorder.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#FF35C8EF");
                _positioningBorder.Visibility = Visibility.Hidden;
                // The pointer position relative to the canvas, not the drag delta, decides the
                // target tile. The bottom edge snaps to the row under the mouse.
                var mousePosition = Mouse.GetPosition(_designCanvas);
                var controlRow = Grid.GetRow(SelectedDashboardItem);
                TileInformation tileInfo = _designCanvas.GetTileInformation(mousePosition);
                // This block runs only while the pointer is above the canvas bottom and the canvas
                // has more than 12 rows. It re-checks the preview colour and may grow or shrink
                // the canvas row count to follow the drag.
                if (mousePosition.Y < _designCanvas.Height && _designCanvas.RowCount > 12)
                {
                    controlRow = Grid.GetRow(SelectedDashboardItem);
                    tileInfo = _designCanvas.GetTileInformation(mousePosition);
                    // When no tile lies under the pointer, the lookup is retried with the point
                    // shifted right by _adjustingPoint.
                    if (tileInfo == null)
                    {
                        mousePosition.X = mousePosition.X + _adjustingPoint;
                        tileInfo = _designCanvas.GetTileInformation(mousePosition);

                    }
                    // As a last resort the tile from the previous successful lookup is reused, so
                    // the drag keeps a target after the pointer leaves every tile.
                    if (tileInfo == null && _oldTitleInformation != null)
                    {
                        tileInfo = _oldTitleInformation;
                    }
                    if (tileInfo != null)
                    {
                        // Caches the resolved tile for later fallbacks.
                        _oldTitleInformation = tileInfo;
                        // The span counts rows from the control's top row through the target row
                        // inclusive. For example, a control at row 4 dragged to row 6 gives 6 - 4
                        // + 1 = 3.
                        var rowSpan = tileInfo.Row - controlRow + 1;
                        // Containers report the ControlType of their hosted DashboardDataControl.
                        // Any other selected element is treated as a Label.
                        var controlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                        // Picks the preview's minimum height by type. Compact filters (combo, date
                        // picker, range slider) and Image/Label need at least one row. The
                        // list-style filters plus Gauge, CustomWidget and Card need two.
                        // Everything else needs three. Spans below the minimum turn the preview
                        // border #ff0000.
                        if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(controlType) && (controlType == ControlTypeConstants.EjFilterCombo || controlType == ControlTypeConstants.EjDatePicker || controlType == ControlTypeConstants.EjRangeSlider) || (controlType == ControlTypeConstants.Image || controlType == ControlTypeConstants.Label))
                        {
                            if (rowSpan < 1)
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                        }
                        else if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(controlType) && (controlType == ControlTypeConstants.EjRangeNavigator || controlType == ControlTypeConstants.EjListBox || controlType == ControlTypeConstants.EjCheckBox || controlType == ControlTypeConstants.EjRadioButton) || (controlType == ControlTypeConstants.EjGauge || controlType == ControlTypeConstants.CustomWidget || controlType == ControlTypeConstants.EjCard))
                        {
                            if (rowSpan < 2)
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                        }
                        else
                        {
                            if (rowSpan < 3)
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                        }
                        // A widget directly below within the control's column range also flags the
                        // preview. Otherwise the preview is arranged to the snapped height.
                        if (_designCanvas.HasElementOnBottom(tileInfo.Row, controlRow, Grid.GetColumn(SelectedDashboardItem),
                            Grid.GetColumnSpan(SelectedDashboardItem), SelectedDashboardItem.Name))
                        {
                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        }
                        else
                        {
                            rowSpan = tileInfo.Row - Grid.GetRow(SelectedDashboardItem) + 1;
                            // The preview height is span × TileHeight, adjusted by _adjustingPoint
                            // and 0.9 scaled by FitToScreenTransform. For example, with a span of
                            // 3, TileHeight 50, _adjustingPoint 5 and scale 1, it is 150 - 5 + 0.9
                            // = 145.9. A non-positive span is drawn as one row.
                            _positioningBorder.Arrange(new Rect(0, 0, ControlWidth, (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform));
                        }
                        if (tileInfo != null)
                        {
                            // The span is recomputed from the control's current grid row. The
                            // checks below return early, leaving the canvas row count unchanged,
                            // when the span is under the type's minimum.
                            rowSpan = tileInfo.Row - Grid.GetRow(SelectedDashboardItem) + 1;
                            if (rowSpan <= 0)
                            {
                                if (controlType == ControlTypeConstants.EjFilterCombo || controlType == ControlTypeConstants.EjDatePicker || controlType == ControlTypeConstants.EjRangeSlider || controlType == ControlTypeConstants.Label || controlType == ControlTypeConstants.Image)
                                {
                                    return;
                                }
                            }
                            if (rowSpan <= 1)
                            {
                                if (controlType == ControlTypeConstants.EjRangeNavigator || controlType == ControlTypeConstants.EjListBox || controlType == ControlTypeConstants.EjCheckBox || controlType == ControlTypeConstants.EjRadioButton || controlType == ControlTypeConstants.EjGauge || controlType == ControlTypeConstants.CustomWidget)
                                {
                                    return;
                                }
                            }
                            // Types outside every listed group must span at least three rows.
                            if (rowSpan < 3 && controlType != ControlTypeConstants.EjCard && controlType != ControlTypeConstants.EjGauge && controlType != ControlTypeConstants.CustomWidget && controlType != ControlTypeConstants.EjFilterCombo && controlType != ControlTypeConstants.EjDatePicker && controlType != ControlTypeConstants.EjRangeSlider && controlType != ControlTypeConstants.Label && controlType != ControlTypeConstants.EjRangeNavigator && controlType != ControlTypeConstants.EjListBox && controlType != ControlTypeConstants.EjCheckBox && controlType != ControlTypeConstants.EjRadioButton && controlType != ControlTypeConstants.Image)
                            {
                                return;
                            }
                            // Cards must span at least two rows.
                            if (rowSpan < 2 && controlType == ControlTypeConstants.EjCard)
                            {
                                return;
                            }
                            var isColumnFilter = false;
                            // The number of whole tile rows above the pointer, later used as the
                            // new row count minus one.
                            int rows = (int)(mousePosition.Y / _designCanvas.TileHeight);
                            // The HasExits result decides which row-count update below applies.
                            isColumnFilter = _designCanvas.HasExits(_designCanvas.RowCount - 1, 0, SelectedDashboardItem.Name, rows);
                            // Row-count changes happen only when at least one full tile row
                            // remains between the target tile's bottom and the canvas bottom.
                            if ((_designCanvas.Height - tileInfo.Bottom) / tileInfo.TileHeight >= 1)
                            {
                                var rowCountUpdated = false;
                                if (!isColumnFilter)
                                {
                                    // For the listed filter controls, the canvas is resized to end
                                    // at the pointer's row. For example, with mouse Y 730 and
                                    // TileHeight 50 it gets 14 + 1 = 15 rows and a height of 750.
                                    if (controlType == ControlTypeConstants.EjFilterCombo || controlType == ControlTypeConstants.EjRangeNavigator || controlType == ControlTypeConstants.EjListBox || controlType == ControlTypeConstants.EjDatePicker || controlType == ControlTypeConstants.EjRangeSlider || controlType == ControlTypeConstants.EjCheckBox || controlType == ControlTypeConstants.EjRadioButton)
                                    {
                                        if (rowSpan >= 1 || rowSpan >= 2)
                                        {
                                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = true;
                                            // The HasResize flag on DesignPanel is set true only
                                            // around the row-count and height assignments, then
                                            // cleared.
                                            _designCanvas.RowCount = (int)(mousePosition.Y / _designCanvas.TileHeight) + 1;
                                            _designCanvas.Height = _designCanvas.RowCount * _designCanvas.TileHeight;
                                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = false;
                                            rowCountUpdated = true;
                                        }
                                    }
                                }
                                // Other controls resize the canvas the same way only for spans of
                                // three or more, and only when the designer's isPartiallyLoaded
                                // flag is false.
                                if (!rowCountUpdated && !isColumnFilter && rowSpan >= 3 && !(Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded)
                                {
                                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = true;
                                    _designCanvas.RowCount = (int)(mousePosition.Y / _designCanvas.TileHeight) + 1;
                                    _designCanvas.Height = _designCanvas.RowCount * _designCanvas.TileHeight;
                                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = false;
                                }
                                else if (isColumnFilter && !(Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded)
                                {
                                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = true;
                                    _designCanvas.RowCount = _designCanvas.rowCount;
                                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = false;
                                }
                            }
                        }

                    }
                    else
                    {
                        // With no tile resolved at all, the preview simply matches the control's
                        // current size.
                        _positioningBorder.Arrange(new Rect(0, 0, SelectedDashboardItem.Width, SelectedDashboardItem.Height));
                    }
                }
                // The fallback lookup is repeated here because the block above is skipped when the
                // pointer is below the canvas or the canvas has 12 rows or fewer.
                if (tileInfo == null)
                {
                    mousePosition.X = mousePosition.X + _adjustingPoint;
                    tileInfo = _designCanvas.GetTileInformation(mousePosition);
                }
                if (tileInfo == null && _oldTitleInformation != null)
                {
                    tileInfo = _oldTitleInformation;
                }
                if (tileInfo != null)
                {
                    // Ending on the same tile the drag started from commits nothing. This return
                    // also skips command.Execute, the title-bar update and logging.
                    if (_initialTileInfo != null)
                    {
                        if (tileInfo.IsEqual(_initialTileInfo))
                        {
                            return;
                        }
                    }

                    // The span derived from the pointer's row, using the row captured before the
                    // drag logic above.
                    var rowSpan = tileInfo.Row - controlRow + 1;
                    var controlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";

                    // A negative span is raised toward the type's minimum. The value is recomputed
                    // after the neighbour check, so this adjustment does not reach the commands
                    // below.
                    if (rowSpan < 0)
                    {
                        if (controlType == ControlTypeConstants.EjFilterCombo || controlType == ControlTypeConstants.EjDatePicker || controlType == ControlTypeConstants.EjRangeSlider || controlType == ControlTypeConstants.Label)
                        {
                            if (rowSpan < 1)
                            {
                                rowSpan = 1;
                            }
                        }
                        else if (controlType == ControlTypeConstants.EjRangeNavigator || controlType == ControlTypeConstants.EjListBox || controlType == ControlTypeConstants.EjCheckBox || controlType == ControlTypeConstants.EjRadioButton || controlType == ControlTypeConstants.EjGauge || controlType == ControlTypeConstants.CustomWidget)
                        {
                            rowSpan = 2;
                        }
                        else
                        {
                            rowSpan = 3;
                        }
                    }
                    // Dropping onto an occupied area below the control rejects the resize
                    // entirely; nothing is committed.
                    if (_designCanvas.HasElementOnBottom(tileInfo.Row, controlRow, Grid.GetColumn(SelectedDashboardItem),
                        Grid.GetColumnSpan(SelectedDashboardItem), SelectedDashboardItem.Name))
                    {
                        return;
                    }
                    // These checks mirror the preview rules. Spans below the type's minimum end
                    // the handler without committing.
                    rowSpan = tileInfo.Row - Grid.GetRow(SelectedDashboardItem) + 1;
                    if (rowSpan <= 0)
                    {
                        if (controlType == ControlTypeConstants.EjFilterCombo || controlType == ControlTypeConstants.EjDatePicker || controlType == ControlTypeConstants.EjRangeSlider || controlType == ControlTypeConstants.Label || controlType == ControlTypeConstants.Image)
                        {
                            return;
                        }
                    }
                    if (rowSpan <= 1)
                    {
                        if (controlType == ControlTypeConstants.EjRangeNavigator || controlType == ControlTypeConstants.EjListBox || controlType == ControlTypeConstants.EjCheckBox || controlType == ControlTypeConstants.EjRadioButton || controlType == ControlTypeConstants.EjGauge || controlType == ControlTypeConstants.CustomWidget)
                        {
                            return;
                        }
                    }
                    if (rowSpan < 3 && controlType != ControlTypeConstants.EjCard && controlType != ControlTypeConstants.EjGauge && controlType != ControlTypeConstants.CustomWidget && controlType != ControlTypeConstants.EjFilterCombo && controlType != ControlTypeConstants.EjDatePicker && controlType != ControlTypeConstants.EjRangeSlider && controlType != ControlTypeConstants.Label && controlType != ControlTypeConstants.EjRangeNavigator && controlType != ControlTypeConstants.EjListBox && controlType != ControlTypeConstants.EjCheckBox && controlType != ControlTypeConstants.EjRadioButton && controlType != ControlTypeConstants.Image)
                    {
                        return;
                    }
                    if (rowSpan < 2 && controlType == ControlTypeConstants.EjCard)
                    {
                        return;
                    }
                    // Snaps the committed height to whole tiles, with at least one row. For
                    // example, a span of 4 with TileHeight 50 gives 200 before the edge adjustment
                    // below.
                    elementHeight = (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight;
                    // An unchanged row span leaves nothing to commit, so the handler returns.
                    if (Grid.GetRowSpan(SelectedDashboardItem) == rowSpan)
                    {
                        return;
                    }
                    // Registers the new row span, then the tile details, with the row, column and
                    // column span unchanged and only the row span updated.
                    DashboardCommandManagerInformation.SetCommand(new SetRowSpanCommand(SelectedDashboardItem, (rowSpan > 0 ? rowSpan : 2), _designCanvas));
                    DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(SelectedDashboardItem, controlRow,
                        Grid.GetColumn(SelectedDashboardItem), Grid.GetColumnSpan(SelectedDashboardItem), rowSpan, _designCanvas));
                }
                else
                {
                    // With no tile found even after both fallbacks, the element's size is restored
                    // from the backup values taken earlier. isCancel then suppresses the size
                    // command.
                    SelectedDashboardItem.Height = _backupHeight;
                    SelectedDashboardItem.Width = _backupWidth;
                    isCancel = true;
                }
                // The pointer position relative to the item, read before the commands run, is
                // passed to the auto-scroll notification.
                var newPoint = Mouse.GetPosition(SelectedDashboardItem);
                if (!isCancel)
                {
                    // Applies the same _adjustingPoint and 0.9 edge adjustment as the preview, so
                    // the committed height matches the drawn outline.
                    elementHeight = elementHeight - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform;
                    DashboardCommandManagerInformation.SetCommand(new FrameworkElementSizeChangedCommand(elementHeight,
                            SelectedDashboardItem.Width, (SelectedDashboardItem as FrameworkElement), _designCanvas));
                }
                // Runs after the size command is registered, and also on the cancel path.
                command.Execute();
                // Passes the drag's total vertical and horizontal change with the pointer position
                // so the canvas can react to a drag near the viewport edge.
                _designCanvas.NotifyScrollViewerAutoDrag(newPoint.X, newPoint.Y, _designCanvas.SelectedControl.Width,
                    _designCanvas.SelectedControl.Height, e.VerticalChange, e.HorizontalChange);
                var classname = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                var dashboardControlsContainer = SelectedDashboardItem as DashboardControlsContainer;
                if (dashboardControlsContainer != null)
                {
                    // Defaults to one row when no tile was resolved. Otherwise the row count is
                    // measured from the control's row to the target tile.
                    var rowCount = 1;
                    if (tileInfo != null)
                    {
                        rowCount = tileInfo.Row - Grid.GetRow(SelectedDashboardItem) + 1;
                    }
                    // Picks the header layout from the new pixel height. For example, compact
                    // filters under 60 px, such as 2 rows × 25, show only the icon. List-style
                    // filters under 90 px show only the title icon. Any other case shows the full
                    // title grid and clear-filter button.
                    if ((rowCount * _designCanvas.TileHeight) < 60 && (classname == ControlTypeConstants.EjFilterCombo || classname == ControlTypeConstants.EjDatePicker || classname == ControlTypeConstants.EjRangeSlider))
                    {
                        dashboardControlsContainer.IsIconVisible = Visibility.Visible;
                        dashboardControlsContainer.IsClearFilterVisible = Visibility.Collapsed;
                        dashboardControlsContainer.IsTitleGridVisible = Visibility.Collapsed;
                        dashboardControlsContainer.IsTitleIconVisible = Visibility.Collapsed;
                    }
                    else if (((rowCount) * _designCanvas.TileHeight) < 90 && (classname == ControlTypeConstants.EjCheckBox || classname == ControlTypeConstants.EjListBox || classname == ControlTypeConstants.EjRadioButton || classname == ControlTypeConstants.EjRangeNavigator))
                    {
                        dashboardControlsContainer.IsIconVisible = Visibility.Collapsed;
                        dashboardControlsContainer.IsTitleGridVisible = Visibility.Collapsed;
                        dashboardControlsContainer.IsTitleIconVisible = Visibility.Visible;
                        dashboardControlsContainer.IsClearFilterVisible = Visibility.Collapsed;
                    }
                    else
                    {
                        dashboardControlsContainer.IsIconVisible = Visibility.Collapsed;
                        dashboardControlsContainer.IsTitleGridVisible = Visibility.Visible;
                        dashboardControlsContainer.IsTitleIconVisible = Visibility.Collapsed;
                        dashboardControlsContainer.IsClearFilterVisible = Visibility.Visible;
                    }

                }
                // Debug logging records the initial and current tile coordinates under fixed
                // parameter names before logging the event.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    if (_initialTileInfo != null)
                    {
                        EventLogger.ParameterDictionary.Add("Initial tile Row", _initialTileInfo.Row.ToString());
                        EventLogger.ParameterDictionary.Add("Initial tile Column", _initialTileInfo.Column.ToString());
                    }
                    if (tileInfo != null)
                    {
                        EventLogger.ParameterDictionary.Add("Current tile Row", tileInfo.Row.ToString());
                        EventLogger.ParameterDictionary.Add("Current tile Column", tileInfo.Column.ToString());
                    }
                    EventLogger.LogEvent("Widget resized:" + "bottomMiddle_DragCompleted", EventLogger.Module.DesignCanvas);
                }
            }
        }
        /// <summary>
        /// Handles the right middle.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An instance of <see cref="DragDeltaEventArgs"/> .</param>
        private void HandleRightMiddle(object sender, DragDeltaEventArgs e)
        {
            // Live preview while the right edge is dragged. It runs only for a single selected
            // control, except the final line, which always shows the positioning border.
            if (_designCanvas.TotalSelectedControl.Count <= 1 && SelectedDashboardItem != null)
            {
                // Hides the other resize handles during the drag, passing _rightMiddle as the
                // handle being dragged. FindDistances is called at the start of each drag step.
                CollapseResizingRectangles(Visibility.Collapsed, _rightMiddle);
                FindDistances();
                _adornerBorder.Visibility = Visibility.Visible;
                _positioningBorder.Visibility = Visibility.Visible;
                _adornerBorder.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#b7b7b7");
                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#FF35C8EF");
                // The grey adorner follows the raw drag, clamped at zero width. The positioning
                // border shows the tile-snapped result.
                _adornerBorder.Arrange(new Rect(0, 0, (ControlWidth + e.HorizontalChange) > 0 ? ControlWidth + e.HorizontalChange : 0, ControlHeight));
                var mousePosition = Mouse.GetPosition(_designCanvas);
                // Tile lookup runs only while the pointer is inside the canvas. Outside it, the
                // adorner border is hidden.
                if (mousePosition.X < _designCanvas.Width && mousePosition.Y < _designCanvas.Height)
                {
                    TileInformation tileInfo = _designCanvas.GetTileInformation(mousePosition);
                    // When no tile is found, the lookup is retried with the point shifted down by
                    // _adjustingPoint. After that it falls back to the cached tile.
                    if (tileInfo == null)
                    {
                        mousePosition.Y = mousePosition.Y + _adjustingPoint;
                        tileInfo = _designCanvas.GetTileInformation(mousePosition);
                    }
                    if (tileInfo == null && _oldTitleInformation != null)
                    {
                        tileInfo = _oldTitleInformation;
                    }
                    if (tileInfo != null)
                    {
                        _oldTitleInformation = tileInfo;
                        var controlColumn = Grid.GetColumn(SelectedDashboardItem);
                        // The span runs from the control's first column through the pointer's
                        // column inclusive. For example, a control at column 2 dragged to column 5
                        // gives 4.
                        var columnSpan = tileInfo.Column - controlColumn + 1;
                        var controlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                        // Types other than Image, Label and Card need at least three columns.
                        // Image and Label need one, and Card needs two. Anything under the limit
                        // turns the preview #ff0000.
                        if (columnSpan < 3 && controlType != "Image" && controlType != "Label" && controlType != "Card")
                        {
                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        }
                        else
                        {
                            if (columnSpan < 1)
                            {
                                if (controlType == "Image" || controlType == "Label")
                                {
                                    _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                }
                            }
                            if (columnSpan < 2 && controlType == "Card")
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                        }
                        // An overlapping widget to the right flags the preview #ff0000. The
                        // outline is still arranged at the snapped width in both branches.
                        if (_designCanvas.HasElementOnRight(tileInfo.Column, Grid.GetRow(SelectedDashboardItem), controlColumn, Grid.GetRowSpan(SelectedDashboardItem), SelectedDashboardItem.Name))
                        {
                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");

                            columnSpan = tileInfo.Column - Grid.GetColumn(SelectedDashboardItem) + 1;
                            // The width is columnSpan × TileWidth, with at least one column, using
                            // the same _adjustingPoint and 0.9 edge adjustment as the height
                            // preview.
                            _positioningBorder.Arrange(new Rect(0, 0, (columnSpan > 0 ? columnSpan : 1) * tileInfo.TileWidth - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform, ControlHeight));
                            _positioningBorder.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            columnSpan = tileInfo.Column - Grid.GetColumn(SelectedDashboardItem) + 1;
                            _positioningBorder.Arrange(new Rect(0, 0, (columnSpan > 0 ? columnSpan : 1) * tileInfo.TileWidth - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform, ControlHeight));
                        }


                    }
                }
                else
                {
                    _adornerBorder.Visibility = Visibility.Hidden;

                }
            }
            // Runs even when the single-selection check fails, so the positioning border is
            // visible after every drag step.
            _positioningBorder.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Describes the triggered when user ends drag the right middle of element .
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// An instance of <see cref="DragCompletedEventArgs" /> .
        /// </param>
        private void rightMiddle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Commits a right-edge resize. It follows the same rules as the preview but applies
            // column span and width through commands.
            if (SelectedDashboardItem != null)
            {
                // Starting value for the committed width, replaced by the snapped width when a
                // valid span is found.
                var elementWidth = SelectedDashboardItem.Width;
                CollapseResizingRectangles(Visibility.Visible, _rightMiddle);
                _adornerBorder.Visibility = Visibility.Visible;
                _positioningBorder.Visibility = Visibility.Hidden;
                _adornerBorder.BorderThickness = new Thickness(1);
                _adornerBorder.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#FF35C8EF");
                var isCancel = false;
                var mousePosition = Mouse.GetPosition(_designCanvas);
                // Tile resolution uses the same order as the preview: direct lookup, a retry
                // shifted down by _adjustingPoint, then the cached tile.
                var tileInfo = _designCanvas.GetTileInformation(mousePosition);
                if (tileInfo == null)
                {
                    mousePosition.Y = mousePosition.Y + _adjustingPoint;
                    tileInfo = _designCanvas.GetTileInformation(mousePosition);
                }
                if (tileInfo == null && _oldTitleInformation != null)
                {
                    tileInfo = _oldTitleInformation;
                }
                if (tileInfo != null)
                {
                    // Ending on the starting tile commits nothing. This return also skips
                    // command.Execute and logging.
                    if (_initialTileInfo != null)
                    {
                        if (tileInfo.IsEqual(_initialTileInfo))
                        {
                            return;
                        }
                    }
                    var controlColumn = Grid.GetColumn(SelectedDashboardItem);
                    var columnSpan = tileInfo.Column - controlColumn + 1;
                    if (columnSpan < 3)
                    {
                        columnSpan = 3;
                    }
                    // An occupied area to the right rejects the resize without committing.
                    if (_designCanvas.HasElementOnRight(tileInfo.Column, Grid.GetRow(SelectedDashboardItem), controlColumn, Grid.GetRowSpan(SelectedDashboardItem), SelectedDashboardItem.Name))
                    {
                        return;
                    }

                    var controlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                    // The span is recomputed from the current grid column and checked against each
                    // type's minimum, as in the preview. Failing spans return without committing.
                    columnSpan = tileInfo.Column - Grid.GetColumn(SelectedDashboardItem) + 1;
                    if (columnSpan < 3 && controlType != ControlTypeConstants.Image && controlType != ControlTypeConstants.Label && controlType != "Card")
                    {
                        return;
                    }
                    if (columnSpan < 1)
                    {
                        if (controlType == ControlTypeConstants.Image || controlType == ControlTypeConstants.Label)
                        {
                            return;
                        }
                    }
                    if (columnSpan < 2 && controlType == ControlTypeConstants.EjCard)
                    {
                        return;
                    }
                    // Spans that would run past the last grid column are trimmed to fit. For
                    // example, column 8 with a span of 6 on a 12-column grid loses 2 and becomes a
                    // span of 4.
                    if (controlColumn + columnSpan > _designCanvas.ColumnCount)
                    {
                        int reduceColumn = controlColumn + columnSpan - _designCanvas.ColumnCount;
                        columnSpan -= reduceColumn;
                        // The committed width is the trimmed span times TileWidth, with at least
                        // one column.
                        elementWidth = (columnSpan > 0 ? columnSpan : 1) * _designCanvas.TileWidth;
                        DashboardCommandManagerInformation.SetCommand(new SetColumnSpanCommand(SelectedDashboardItem, columnSpan > 0 ? columnSpan : 1, _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(SelectedDashboardItem, Grid.GetRow(SelectedDashboardItem),
                            Grid.GetColumn(SelectedDashboardItem), columnSpan, Grid.GetRowSpan(SelectedDashboardItem), _designCanvas));
                    }
                    else
                    {
                        DashboardCommandManagerInformation.SetCommand(new SetColumnSpanCommand(SelectedDashboardItem, columnSpan > 0 ? columnSpan : 1, _designCanvas));
                        elementWidth = (columnSpan > 0 ? columnSpan : 1) * _designCanvas.TileWidth;
                        // Only the column span changes in the tile details. Row, column and row
                        // span are passed through unchanged.
                        DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(SelectedDashboardItem, Grid.GetRow(SelectedDashboardItem),
                            controlColumn, columnSpan, Grid.GetRowSpan(SelectedDashboardItem), _designCanvas));
                    }
                }
                else
                {
                    // With no tile resolved, the backup size is restored and the size command is
                    // skipped.
                    SelectedDashboardItem.Height = _backupHeight;
                    SelectedDashboardItem.Width = _backupWidth;
                    isCancel = true;
                }
                if (!isCancel)
                {
                    // Applies the same edge adjustment as the preview width. The element's current
                    // height is passed unchanged.
                    elementWidth = elementWidth - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform;
                    DashboardCommandManagerInformation.SetCommand(new FrameworkElementSizeChangedCommand(SelectedDashboardItem.Height,
                            elementWidth, (SelectedDashboardItem as FrameworkElement), _designCanvas));
                }
                // Runs after the size command is registered, and also on the cancel path.
                command.Execute();
                var newPoint = Mouse.GetPosition(SelectedDashboardItem);
                _designCanvas.NotifyScrollViewerAutoDrag(newPoint.X, newPoint.Y, _designCanvas.SelectedControl.Width, _designCanvas.SelectedControl.Height, e.VerticalChange,
                    e.HorizontalChange);
                // Clears the cached tile so the next drag cannot fall back to a tile from this
                // one.
                _oldTitleInformation = null;
                // Debug logging records the initial and current tile coordinates before logging
                // the event.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    if (_initialTileInfo != null)
                    {
                        EventLogger.ParameterDictionary.Add("Initial tile Row", _initialTileInfo.Row.ToString());
                        EventLogger.ParameterDictionary.Add("Initial tile Column", _initialTileInfo.Column.ToString());
                    }
                    if (tileInfo != null)
                    {
                        EventLogger.ParameterDictionary.Add("Current tile Row", tileInfo.Row.ToString());
                        EventLogger.ParameterDictionary.Add("Current tile Column", tileInfo.Column.ToString());
                    }
                    EventLogger.LogEvent("Widget resized:" + "RightMiddle_DragCompleted", EventLogger.Module.DesignCanvas);
                }
            }
        }
    }
}
