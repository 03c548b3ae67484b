/*
 * Handles resizing the selected dashboard widget from its bottom-right handle on the tiled design
 * canvas, with the widget's grid cell kept as the fixed top-left anchor. While the thumb is
 * dragged, HandleBottomRight moves a grey outline freely within minimum and maximum bounds. It
 * maps the pointer to a tile, auto-scrolls, and adds canvas rows when the pointer passes the
 * bottom edge. setBottomRightPosition snaps a second border to whole tiles and turns it red when
 * the span is too small for the control type or overlaps another element. _oldTitleInformation
 * carries the last valid tile between events, so a pointer between tiles keeps the previous snap.
 * On release, bottomRight_DragCompleted repeats the checks and may trim canvas rows; if its guards
 * pass, it queues row, span, left, tile-detail and size commands before running the command field
 * and clearing the stored tile.
 */
using System;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls.Primitives;
using DashboardApplication.Model;
using System.ComponentModel;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Model.DashboardCommandManager;

namespace DashboardApplication.DesignLayout
{
    partial class ResizingAdorner : Adorner
    {
        /// <summary>
        /// Set the position of the bottom right.
        /// </summary>
        private void setBottomRightPosition(TileInformation _tileInfo)
        {
            // Reads the widget's current grid cell, which stays the top-left anchor during a
            // bottom-right resize; the tile passed in becomes the bottom-right corner.
            int _tileRow = Grid.GetRow(SelectedDashboardItem);
            int _tileColumn = Grid.GetColumn(SelectedDashboardItem);

            // Spans count both end tiles: anchor column 2 and pointer column 5 give 5 - 2 + 1 = 4
            // columns. A pointer left of or above the anchor gives a span of zero or less.
            int _columnSpan = _tileInfo.Column - _tileColumn + 1;
            int _rowSpan = _tileInfo.Row - _tileRow + 1;

            // HasElement receives the target corner, the anchor and the widget's own name, and a
            // true result marks the border red. This method only ever sets red, so otherwise the
            // colour chosen earlier by the caller is kept.
            if (_designCanvas.HasElement(_tileInfo.Row, _tileInfo.Column, _tileRow, _tileColumn, SelectedDashboardItem.Name))
            {
                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                _columnSpan = _tileInfo.Column - Grid.GetColumn(SelectedDashboardItem) + 1;
                _rowSpan = _tileInfo.Row - Grid.GetRow(SelectedDashboardItem) + 1;
                // A span of zero or less is treated as one tile, so the border never collapses to
                // nothing. Example: a column span of 4 with TileWidth 40 gives w = 160.
                var w = (_columnSpan > 0 ? _columnSpan : 1) * _designCanvas.TileWidth;
                var h = (_rowSpan > 0 ? _rowSpan : 1) * _designCanvas.TileHeight;
                // The size is reduced by _adjustingPoint and increased by 0.9, both scaled by
                // FitToScreenTransform, which matches the size committed on drag completion. With
                // w 160, _adjustingPoint 5 and a transform of 1, the width is 160 - 5 + 0.9 =
                // 155.9.
                _positioningBorder.Arrange(new Rect(0, 0, (w - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform)), (h - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform))));
                
            }
            else
            {

                // Uses the same sizing as the overlap branch but leaves the border colour
                // untouched.
                _columnSpan = _tileInfo.Column - Grid.GetColumn(SelectedDashboardItem) + 1;
                _rowSpan = _tileInfo.Row - Grid.GetRow(SelectedDashboardItem) + 1;
                var w = (_columnSpan > 0 ? _columnSpan : 1) * _designCanvas.TileWidth;
                var h = (_rowSpan > 0 ? _rowSpan : 1) * _designCanvas.TileHeight;
                _positioningBorder.Arrange(new Rect(0, 0, (w - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform)), ((h - (_adjustingPoint * _designCanvas.FitToScreenTransform)) + (0.9 * _designCanvas.FitToScreenTransform))));
            }
        }


        /// <summary>
        /// The BottomRight_DragDelta event handler.
        /// Change the size of the adorner border according to the drag point.
        /// Set the position of the positioningBorder.
        /// </summary>
        private void HandleBottomRight(object sender, DragDeltaEventArgs e)
        {
            // Resizing runs only when at most one control is selected; with several selected, the
            // drag delta is ignored and nothing is redrawn.
            if (_designCanvas.TotalSelectedControl.Count <= 1)
            {
                if (SelectedDashboardItem != null)
                {
                    // FindDistances runs before the bounds below are read, and the other resize
                    // handles are collapsed so only the dragged one stays visible.
                    FindDistances();
                    CollapseResizingRectangles(Visibility.Collapsed, _bottomRight);
                    _positioningBorder.Visibility = Visibility.Visible;
                    // Each delta resets the colours, with the outline turning grey and the
                    // snapping border returning to its normal colour. A red mark from an earlier
                    // delta therefore disappears once the pointer reaches an allowed tile.
                    _adornerBorder.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#b7b7b7");
                    _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#FF35C8EF");
                    // The free-hand size starts from ControlHeight and ControlWidth, and the
                    // thumb's drag change is added to it below.
                    double h = ControlHeight;
                    double w = ControlWidth;



                    // A change is applied only if the result stays at or above MinHeight;
                    // otherwise the height is left unchanged rather than clamped to the minimum.
                    // Example: height 100, MinHeight 80 and a change of -30 give 70, so h stays
                    // 100.
                    if ((h + e.VerticalChange) >= MinHeight)
                    {
                        h += e.VerticalChange;
                    }


                    if ((w + e.HorizontalChange) >= MinWidth)
                    {
                        w += e.HorizontalChange;
                    }


                    // When a maximum is set, the outline is cut so its bottom stays within
                    // _maxHeight, measured from the widget's canvas top. Example: top 300, h 250
                    // and _maxHeight 500 give h = 200.
                    var top = Canvas.GetTop(SelectedDashboardItem);

                    if (_maxHeight.HasValue && top + h > _maxHeight.Value)
                    {
                        h = _maxHeight.Value - top;
                    }

                    // Applies the same limit to width, using _maxWidth and the widget's canvas
                    // left.
                    var left = Canvas.GetLeft(SelectedDashboardItem);
                    if (_maxWidth.HasValue && left + w > _maxWidth.Value)
                    {
                        w = _maxWidth.Value - left;
                    }

                    // The grey outline follows the pointer freely, while the positioning border
                    // set below snaps to whole tiles.
                    _adornerBorder.Arrange(new Rect(0, 0, w, h));
                    // Although named _tileInfo, this is the pointer position in canvas
                    // coordinates; tileInfo holds the tile it maps to.
                    var _tileInfo = Mouse.GetPosition(_designCanvas);
                    TileInformation tileInfo = null;
                    // The pointer's Y relative to the widget is kept in tempposition to drive
                    // auto-scrolling.
                    Point currentPoint = Mouse.GetPosition(SelectedDashboardItem);

                    tempposition = currentPoint.Y;

                    //Checking for Set previous Position...

                    if (_previousPosition == 0)
                    {
                        // A stored value of zero counts as unset, so the first delta only records
                        // a baseline for scrolling.
                        _previousPosition = tempposition;
                    }


                    // Tile mapping runs unless the pointer is within 5 pixels of, or past, both
                    // the right and the bottom edge of the canvas at once.
                    if ((_tileInfo.Y < _designCanvas.Height - 5) || (_tileInfo.X < _designCanvas.Width - 5))
                    {

                        // GetTileInformation can return null when the point is not on a tile. The
                        // last valid tile from an earlier delta is then reused, so the border
                        // keeps its previous snap.
                        tileInfo = _designCanvas.GetTileInformation(_tileInfo);
                        if (tileInfo == null && _oldTitleInformation != null)
                        {
                            tileInfo = _oldTitleInformation;
                        }


                        if (tileInfo != null)
                        {
                          

                            var verticalOffset = _designCanvas.designscroll.VerticalOffset;

                            var temp = currentPoint.Y;

                            // val is positive when the pointer has moved up relative to the widget
                            // since the baseline, and negative when it has moved down.
                            var val = _previousPosition - temp;

                            var ab = Math.Abs(val);

                            // Scrolling needs movement of at least half a tile, and each step
                            // scrolls by a third of a tile and resets the baseline. Example:
                            // TileHeight 60, baseline 200 and pointer 160 give val 40, or 0.67
                            // tiles, so the view scrolls up 20; a pointer at 180 gives 0.33 and no
                            // scroll.
                            var scrollCout = ab / _designCanvas.TileHeight;

                            if (val > 0 && scrollCout >= 0.5)
                            {
                                _designCanvas.designscroll.ScrollToVerticalOffset(verticalOffset - (_designCanvas.TileHeight / 3));
                                _previousPosition = temp;
                            }

                            else if (val < 0 && scrollCout >= 0.5)
                            {
                                _designCanvas.designscroll.ScrollToVerticalOffset(verticalOffset + (_designCanvas.TileHeight / 3));
                                _previousPosition = temp;
                            }

                        }

                        if (tileInfo != null)
                        {
                            // Spans are recomputed from the widget's anchor cell to the pointer
                            // tile, inclusive, for the size rules below.
                            int _tileRow = Grid.GetRow(SelectedDashboardItem);
                            int _tileColumn = Grid.GetColumn(SelectedDashboardItem);

                            int _columnSpan = tileInfo.Column - _tileColumn + 1;
                            int _rowSpan = tileInfo.Row - _tileRow + 1;
                            // Only DashboardControlsContainer items carry a control type; any
                            // other selected item is checked under the Label rules.
                            string _controlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                            // Filter combo, date picker and range slider need at least 1 row and 3
                            // columns. Falling short only marks the border red; the drag
                            // continues.
                            if (((Application.Current.MainWindow as MainWindow).DashboardDesigner).IsFilterWidget(_controlType) && (_controlType == ControlTypeConstants.EjFilterCombo || _controlType == ControlTypeConstants.EjDatePicker || _controlType == ControlTypeConstants.EjRangeSlider))
                            {
                                if (_rowSpan < 1 || _columnSpan < 3)
                                {
                                    _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                }
                            }
                            else if ((((Application.Current.MainWindow as MainWindow).DashboardDesigner).IsFilterWidget(_controlType) && (_controlType == ControlTypeConstants.EjRangeNavigator || _controlType == ControlTypeConstants.EjListBox || _controlType == ControlTypeConstants.EjCheckBox || _controlType == ControlTypeConstants.EjRadioButton)) || _controlType == ControlTypeConstants.EjGauge || _controlType == ControlTypeConstants.CustomWidget || _controlType == ControlTypeConstants.EjCard)
                            {
                                // Range navigator, list box, check box, radio button, gauge,
                                // custom widget and card need at least 2 rows and 2 columns. With
                                // 2 or more rows but fewer than 3 columns, only the card is
                                // accepted, so a gauge at 2 x 2 is red and a card at 2 x 2 is not.
                                if (_rowSpan < 2 || _columnSpan < 2)
                                {
                                    _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                }
                                else if (_rowSpan < 2 || _columnSpan < 3)
                                {
                                    if (_controlType != ControlTypeConstants.EjCard)
                                    {
                                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                    }
                                }
                            }
                            else
                            {
                                // Image and Label accept any span of one tile or more; every
                                // remaining type needs at least 3 rows and 3 columns.
                                if (_controlType == "Image" || _controlType == "Label")
                                {
                                    if (_rowSpan < 1 || _columnSpan < 1)
                                    {
                                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                    }
                                }
                                else
                                {
                                    if (_rowSpan < 3 || _columnSpan < 3)
                                    {
                                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                    }
                                }
                            }
                            // The tile is stored before snapping, so a later delta that lands
                            // between tiles, and the drag-completed handler, can fall back to it.
                            _oldTitleInformation = tileInfo;
                            setBottomRightPosition(tileInfo);
                        }
                    }
                    else
                    {
                        // Near the bottom-right corner, the snapping border is marked red and the
                        // free-hand outline is hidden; drag completion makes the outline visible
                        // again.
                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        _adornerBorder.Visibility = Visibility.Hidden;
                    }


                    // extra rows added in below.....


                    if (_tileInfo.Y > _designCanvas.Height && _tileInfo.X < _designCanvas.Width - 5)//Points bottom edge
                    {

                        // If the designer has only partly loaded its rows, the previous temporary
                        // row count is saved and the count is raised by 12. RenderingWidgets then
                        // runs on a BackgroundWorker so the drag is not blocked.
                        if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded)
                        {
                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.prevCanvasRowCount = (Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount ;
                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount += 12;
                            BackgroundWorker worker1 = new BackgroundWorker();
                            // The designer is captured in a local before the worker starts, and
                            // DoWork uses that local on the worker thread.
                            var designer = (Application.Current.MainWindow as MainWindow).DashboardDesigner;

                            worker1.DoWork += (obj, args) =>
                            {
                                designer.RenderingWidgets(designer);
                            };

                            worker1.RunWorkerCompleted += (obj, args) =>
                            {
                                // After rendering, a temporary count above
                                // GridCanvas.DesignCanvasRowCount is capped at that value and the
                                // designer stops counting as partly loaded, so later edge drags
                                // skip this step.
                                if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount > GridCanvas.DesignCanvasRowCount)
                                {
                                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount = GridCanvas.DesignCanvasRowCount;
                                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded = false;
                                }
                            };

                            worker1.RunWorkerAsync(this);
                        }

                        // The canvas grows by exactly one TileHeight and the design panel's row
                        // count by one. The panel then scrolls to its bottom so the new row is in
                        // view.
                        _designCanvas.Height += _designCanvas.TileHeight;
                        (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount + 1;

                        (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.ScrollToBttom();

                        // The pointer is mapped again against the taller canvas, falling back to
                        // the last valid tile, and the border snaps again. The size rules are not
                        // rechecked here, so the colour set earlier in this delta stands.
                        tileInfo = _designCanvas.GetTileInformation(_tileInfo);
                        if (tileInfo == null && _oldTitleInformation != null)
                        {
                            tileInfo = _oldTitleInformation;
                        }

                        if (tileInfo != null)
                        {
                            _oldTitleInformation = tileInfo;
                            setBottomRightPosition(tileInfo);
                        }
                    }

                }
            }
        }


        /// <summary>
        /// The BottomRight DragCompleted event handler.
        /// Set the visible of the positioningBorder to hidden.
        /// Set the BorderBrush of the adornerBorder to blue.
        /// Change the width and height to fit the grid.
        /// </summary>
        private void bottomRight_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Marks the resize as done, then restores the adorner: handles shown, snapping border
            // hidden, and outline visible with a one-pixel border in the selection colour.
            _resizeCompleted = true;
            if (SelectedDashboardItem != null)
            {
                double _width = SelectedDashboardItem.Width;
                double _height = SelectedDashboardItem.Height;
                CollapseResizingRectangles(Visibility.Visible, _bottomRight);
                _positioningBorder.Visibility = Visibility.Hidden;
                _adornerBorder.Visibility = Visibility.Visible;
                _adornerBorder.BorderThickness = new Thickness(1);
                _adornerBorder.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#FF35C8EF");
                // The anchor cell is read once here and reused by the commit checks further down.
                int _tileRow = Grid.GetRow(SelectedDashboardItem);
                int _tileColumn = Grid.GetColumn(SelectedDashboardItem);
                bool _noResizing = false;
                // Both passes below work from this single pointer position taken at release.
                Point position = Mouse.GetPosition(_designCanvas);
                TileInformation tileInfo = null;
                // The first pass repeats the colour checks and may trim the canvas rows; it
                // commits nothing.
                if ((position.Y < _designCanvas.Height - 5) || (position.X < _designCanvas.Width - 5))
                {
                    tileInfo = _designCanvas.GetTileInformation(position);
                    if (tileInfo == null && _oldTitleInformation != null)
                    {
                        tileInfo = _oldTitleInformation;
                    }

                    if (tileInfo != null)
                    {

                        _tileRow = Grid.GetRow(SelectedDashboardItem);
                        _tileColumn = Grid.GetColumn(SelectedDashboardItem);

                        int _columnSpan = tileInfo.Column - _tileColumn + 1;
                        int _rowSpan = tileInfo.Row - _tileRow + 1;
                        string _controlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                        // Release rules differ slightly from those used while dragging. Filter
                        // combo, date picker, range slider, Label and Image all go red below 1 row
                        // or 3 columns.
                        if ((((Application.Current.MainWindow as MainWindow).DashboardDesigner).IsFilterWidget(_controlType) && (_controlType == ControlTypeConstants.EjFilterCombo || _controlType == ControlTypeConstants.EjDatePicker || _controlType == ControlTypeConstants.EjRangeSlider)) || _controlType == ControlTypeConstants.Label || _controlType == ControlTypeConstants.Image)
                        {
                            if (_rowSpan < 1 || _columnSpan < 2)
                            {
                                if (_controlType == ControlTypeConstants.Label)
                                {
                                    _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                                }
                            }
                            if (_rowSpan < 1 || _columnSpan < 3)
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                            else if ((_rowSpan < 1 || _columnSpan < 1) && _controlType == ControlTypeConstants.Image)
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                        }
                        else if ((((Application.Current.MainWindow as MainWindow).DashboardDesigner).IsFilterWidget(_controlType) && (_controlType == ControlTypeConstants.EjRangeNavigator || _controlType == ControlTypeConstants.EjListBox || _controlType == ControlTypeConstants.EjCheckBox || _controlType == ControlTypeConstants.EjRadioButton)) || _controlType == ControlTypeConstants.EjGauge || _controlType == ControlTypeConstants.CustomWidget || _controlType == ControlTypeConstants.EjCard)
                        {
                            // The other listed filter widgets, gauge, custom widget and card go
                            // red below 2 rows or 3 columns; all other types go red below 3 rows
                            // or 3 columns.
                            if (_rowSpan < 2 || _columnSpan < 3)
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                        }
                        else
                        {
                            if (_rowSpan < 3 || _columnSpan < 3)
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                        }
                        var hasExits = false;
                        // _rowIndex is the row under the pointer, found by integer division. It
                        // goes to HasExits with the last row index and the widget name, and the
                        // result decides how the row count may change.
                        var _rowIndex = (int)(position.Y / _designCanvas.TileHeight);
                        hasExits = _designCanvas.HasExits(_designCanvas.RowCount - 1, 0, SelectedDashboardItem.Name, _rowIndex);
                        // Row trimming is considered only when at least 0.9 of a tile height
                        // remains between the bottom of the pointer tile and the bottom of the
                        // canvas. Example: canvas height 600, tile bottom 500 and tile height 100
                        // give 1.0, so the check passes.
                        if (((_designCanvas.Height - tileInfo.Bottom) / tileInfo.TileHeight) >= 0.9)
                        {
                            // When HasExits is false, a filter widget may shrink the canvas to end
                            // at the pointer row. Other types need a row span of 3 or more and a
                            // fully loaded designer.
                            if (!hasExits && (_controlType == ControlTypeConstants.EjFilterCombo || _controlType == ControlTypeConstants.EjRangeNavigator || _controlType == ControlTypeConstants.EjListBox || _controlType == ControlTypeConstants.EjDatePicker || _controlType == ControlTypeConstants.EjRangeSlider || _controlType == ControlTypeConstants.EjCheckBox || _controlType == ControlTypeConstants.EjRadioButton) && (_rowSpan >= 1 || _rowSpan >= 2))
                            {
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = true;
                                // The row count becomes the pointer row plus one, and the height
                                // follows from it. Example: pointer Y 420 with TileHeight 50 gives
                                // row 8, so 9 rows and height 450. The design panel's HasResize is
                                // true only around this change.
                                _designCanvas.RowCount = (int)(position.Y / _designCanvas.TileHeight) + 1;
                                _designCanvas.Height = _designCanvas.RowCount * _designCanvas.TileHeight;
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = false;
                            }
                            else if (!hasExits && _rowSpan >= 3 && !(Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded)
                            {
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = true;
                                _designCanvas.RowCount = (int)(position.Y / _designCanvas.TileHeight) + 1;
                                _designCanvas.Height = _designCanvas.RowCount * _designCanvas.TileHeight;
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = false;
                            }
                            else if (hasExits && !(Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded)
                            {
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = true;
                                // When HasExits is true, the RowCount property is reassigned from
                                // rowCount, again with HasResize raised around the change.
                                _designCanvas.RowCount = _designCanvas.rowCount;
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = false;
                            }
                        }

                        // Snaps the border to the release tile, and the stored tile stays
                        // available to the commit pass below.
                        _oldTitleInformation = tileInfo;
                        setBottomRightPosition(tileInfo);
                    }
                    else
                    {
                       // With no tile found, the border takes the widget's current width and
                       // height.
                       _positioningBorder.Arrange(new Rect(0, 0, SelectedDashboardItem.Width, SelectedDashboardItem.Height));
                    }
                }
                else
                {
                    // Releasing at the bottom-right corner marks the border red and hides the
                    // outline. The commit pass below uses the same position test, so it is skipped
                    // too.
                    _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                    _adornerBorder.Visibility = Visibility.Hidden;
                }

                // The second pass decides whether to commit the new size. Every return below
                // leaves the size unchanged and also skips command.Execute and the reset of
                // _oldTitleInformation at the end.
                if ((position.Y < _designCanvas.Height - 5) || (position.X < _designCanvas.Width - 5))
                {
                    tileInfo = _designCanvas.GetTileInformation(position);
                    // If there is no stored tile either, tileInfo stays null and no size command
                    // is queued.
                    if (tileInfo == null)
                    {
                        tileInfo = _oldTitleInformation;
                    }
                    if (tileInfo != null)
                    {
                        // Releasing on the tile where the drag started commits nothing.
                        if (_initialTileInfo != null && tileInfo.IsEqual(_initialTileInfo))
                        {
                            return;
                        }
                        int _columnSpan = tileInfo.Column - _tileColumn + 1;
                        int _rowSpan = tileInfo.Row - _tileRow + 1;
                        string _controlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                        // A span under 3 columns is rejected unless the type is Label, Image or
                        // card. A negative row span rejects filter combo, date picker, range
                        // slider, gauge, custom widget and card.
                        if (_columnSpan < 3 && _controlType != ControlTypeConstants.Label && _controlType != ControlTypeConstants.Image && _controlType != ControlTypeConstants.EjCard)
                        {
                            return;
                        }
                        if (_rowSpan < 0)
                        {
                            if (_controlType == ControlTypeConstants.EjFilterCombo || _controlType == ControlTypeConstants.EjDatePicker || _controlType == ControlTypeConstants.EjRangeSlider || _controlType == ControlTypeConstants.EjGauge || _controlType == ControlTypeConstants.CustomWidget || _controlType == ControlTypeConstants.EjCard)
                            {
                                return;
                            }
                        }
                        // A row span under 1 rejects the range navigator, list box, check box and
                        // radio button.
                        if (_rowSpan < 1)
                        {
                            if (_controlType == ControlTypeConstants.EjRangeNavigator  || _controlType == ControlTypeConstants.EjListBox || _controlType == ControlTypeConstants.EjCheckBox || _controlType == ControlTypeConstants.EjRadioButton)
                            {
                                return;
                            }
                        }
                        // A row span under 3 rejects every type not named in this condition.
                        if (_rowSpan < 3 && _controlType != ControlTypeConstants.EjCard && _controlType != ControlTypeConstants.EjGauge && _controlType != ControlTypeConstants.CustomWidget && _controlType != ControlTypeConstants.Image && _controlType != ControlTypeConstants.EjFilterCombo && _controlType != ControlTypeConstants.EjDatePicker && _controlType != ControlTypeConstants.EjRangeSlider && _controlType != ControlTypeConstants.Label && _controlType != ControlTypeConstants.EjRangeNavigator && _controlType != ControlTypeConstants.EjListBox && _controlType != ControlTypeConstants.EjCheckBox && _controlType != ControlTypeConstants.EjRadioButton)
                        {
                            return;
                        }
                        // Fewer than 2 columns rejects every type except card, Image and Label,
                        // and a card needs at least 2 rows and 2 columns.
                        if (_columnSpan < 2 && _controlType != ControlTypeConstants.EjCard && _controlType != ControlTypeConstants.Image && _controlType != ControlTypeConstants.Label && _controlType != ControlTypeConstants.EjCard)
                        {
                            return;
                        }
                        if ((_rowSpan < 2 || _columnSpan < 2) && _controlType == ControlTypeConstants.EjCard)
                        {
                            return;
                        }
                        // Overlap with another element cancels the commit; this is the same test
                        // that turns the border red while dragging.
                        if (_designCanvas.HasElement(tileInfo.Row, tileInfo.Column, _tileRow, _tileColumn, SelectedDashboardItem.Name))
                        {
                            return;
                        }
                        // Spans are read again from the grid, and the following guards go further
                        // than the earlier ones. For example, a row span of exactly 1 now rejects
                        // the range navigator, list box, check box, radio button, gauge and custom
                        // widget.
                        _columnSpan = tileInfo.Column - Grid.GetColumn(SelectedDashboardItem) + 1;
                        _rowSpan = tileInfo.Row - Grid.GetRow(SelectedDashboardItem) + 1;
                        if (_columnSpan < 3 && _controlType !=ControlTypeConstants.Image && _controlType != ControlTypeConstants.Label && _controlType != ControlTypeConstants.EjCard)
                        {
                            return;
                        }
                        // A row span of zero or less rejects filter combo, date picker, range
                        // slider, Label and Image.
                        if (_rowSpan <= 0)
                        {
                            if (_controlType == ControlTypeConstants.EjFilterCombo || _controlType == ControlTypeConstants.EjDatePicker || _controlType == ControlTypeConstants.EjRangeSlider || _controlType == ControlTypeConstants.Label || _controlType == ControlTypeConstants.Image)
                            {
                                return;
                            }
                        }
                        if (_rowSpan <= 1)
                        {
                            if (_controlType == ControlTypeConstants.EjRangeNavigator || _controlType == ControlTypeConstants.EjListBox || _controlType == ControlTypeConstants.EjCheckBox || _controlType == ControlTypeConstants.EjRadioButton || _controlType == ControlTypeConstants.EjGauge || _controlType == ControlTypeConstants.CustomWidget)
                            {
                                return;
                            }
                        }
                        // A row span under 2 rejects the types not named here, and from this point
                        // fewer than 2 columns rejects everything but Image and Label.
                        if (_rowSpan < 2 && _controlType != ControlTypeConstants.EjCard && _controlType != ControlTypeConstants.Image && _controlType != ControlTypeConstants.EjFilterCombo && _controlType !=ControlTypeConstants.EjDatePicker && _controlType != ControlTypeConstants.EjRangeSlider && _controlType != ControlTypeConstants.Label && _controlType != ControlTypeConstants.EjRangeNavigator && _controlType != ControlTypeConstants.EjListBox && _controlType != ControlTypeConstants.EjCheckBox && _controlType != ControlTypeConstants.EjRadioButton)
                        {
                            return;
                        }
                        if (_columnSpan < 2 && _controlType != ControlTypeConstants.EjCard && _controlType != ControlTypeConstants.Image && _controlType != ControlTypeConstants.Label && _controlType != ControlTypeConstants.EjCard)
                        {
                            return;
                        }
                        if (_columnSpan < 2 && _controlType == ControlTypeConstants.EjCard)
                        {
                            return;
                        }
                        // With all checks passed, the row, spans, left position and tile details
                        // are queued as separate commands, with spans clamped to at least 1. The
                        // row stays the anchor row, so only the spans change.
                        DashboardCommandManagerInformation.SetCommand(new SetRowCommand(SelectedDashboardItem, _tileRow, _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetColumnSpanCommand(SelectedDashboardItem, (_columnSpan > 0 ? _columnSpan : 1), _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetRowSpanCommand(SelectedDashboardItem, (_rowSpan > 0 ? _rowSpan : 1), _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetLeftCommand(SelectedDashboardItem, _left, _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(SelectedDashboardItem, _tileRow, _tileColumn, (_columnSpan > 0 ? _columnSpan : 1), (_rowSpan > 0 ? _rowSpan : 1), _designCanvas));
                        // The committed size comes from whole tiles. Example: spans of 4 columns
                        // and 3 rows with 40 x 30 tiles give 160 x 90 before adjustment.
                        _width = (_columnSpan > 0 ? _columnSpan : 1) * _designCanvas.TileWidth;
                        _height = (_rowSpan > 0 ? _rowSpan : 1) * _designCanvas.TileHeight;

                       
                    }
                    else
                        _noResizing = true;
                    // _noResizing is set only when no tile was found. Otherwise the size gets the
                    // same _adjustingPoint and 0.9 terms as the snapping border and is queued as a
                    // size command, so the committed size matches the preview.
                    if (!_noResizing)
                    {
                        _height = _height - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform);
                        _width = _width - (_adjustingPoint * _designCanvas.FitToScreenTransform) + (0.9 * _designCanvas.FitToScreenTransform);
                        DashboardCommandManagerInformation.SetCommand(new FrameworkElementSizeChangedCommand(_height, _width, SelectedDashboardItem, _designCanvas));
                    }
                    // Which header parts show depends on the height in pixels, using the unclamped
                    // row span, or 1 when no tile was found.
                    var _currentControlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                    var newControl = SelectedDashboardItem as DashboardControlsContainer;
                    if (newControl != null)
                    {
                        var rowSpan = 1;
                        if (tileInfo != null)
                        {
                            rowSpan = tileInfo.Row - Grid.GetRow(SelectedDashboardItem) + 1;
                        }
                        // Filter combo, date picker and range slider under 60 pixels tall show
                        // only their icon. Example: TileHeight 25 and 2 rows give 50, so the title
                        // grid, clear-filter button and title icon are collapsed.
                        if ((rowSpan * _designCanvas.TileHeight) < 60 && (_currentControlType == ControlTypeConstants.EjFilterCombo || _currentControlType == ControlTypeConstants.EjDatePicker || _currentControlType == ControlTypeConstants.EjRangeSlider))
                        {
                            newControl.IsIconVisible = Visibility.Visible;
                            newControl.IsTitleGridVisible = Visibility.Collapsed;
                            newControl.IsClearFilterVisible = Visibility.Collapsed;
                            newControl.IsTitleIconVisible = Visibility.Collapsed;
                        }
                        else if ((rowSpan * _designCanvas.TileHeight) < 90 && (_currentControlType == ControlTypeConstants.EjCheckBox || _currentControlType == ControlTypeConstants.EjListBox || _currentControlType == ControlTypeConstants.EjRadioButton || _currentControlType == ControlTypeConstants.EjRangeNavigator))
                        {
                            // Check box, list box, radio button and range navigator under 90
                            // pixels tall show only the title icon.
                            newControl.IsIconVisible = Visibility.Collapsed;
                            newControl.IsTitleGridVisible = Visibility.Collapsed;
                            newControl.IsTitleIconVisible = Visibility.Visible;
                            newControl.IsClearFilterVisible = Visibility.Collapsed;
                        }
                        else
                        {
                            // Every other case, including any type not listed above, shows the
                            // full title grid and the clear-filter button.
                            newControl.IsIconVisible = Visibility.Collapsed;
                            newControl.IsTitleGridVisible = Visibility.Visible;
                            newControl.IsTitleIconVisible = Visibility.Collapsed;
                            newControl.IsClearFilterVisible = Visibility.Visible;
                        }

                    }

                    // With debug logging on, the start and end tiles are added to the shared
                    // parameter dictionary before the event is logged under the DesignCanvas
                    // module.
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
                        EventLogger.LogEvent("Widget resized:bottomMiddle_DragCompleted", EventLogger.Module.DesignCanvas);
                    }
                }



                // Reached only when the commit pass did not return early. It runs the command
                // field and clears the stored tile, so the next drag starts without a fallback.
                command.Execute();
                _oldTitleInformation = null;
            }

        }
    }
}
