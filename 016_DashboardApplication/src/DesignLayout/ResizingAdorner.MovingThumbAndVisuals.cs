/*
 * Drags a selected widget across the grid-based design canvas and lays out the adorner's resize
 * thumbs. On each drag delta, movingThumb_Drag moves _adornerBorder with the pointer. It picks a
 * target tile from whichever widget corner overlaps its tile most, styles _positioningBorder as a
 * normal or #ff0000 preview, auto-scrolls and grows the canvas near its bottom, and stores the
 * tile in _oldTitleInformation. On release, movingThumb_DragCompleted repeats the tile choice and
 * falls back on that stored tile. It then either restores the widget to _topPosition and
 * _leftPostion or commits the move through row, column, left, top and tile-detail commands before
 * trimming rows. ArrangeOverride places the thumbs that BuildAdornerCorner and
 * BuildMovingRectThumb add to _visualChildren.
 */
using System;
using System.ComponentModel;
using DashboardApplication.Model.DashboardCommandManager;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DashboardApplication.Modules.Controls;
using DashboardApplication.DesignerLogManager;
using System.Linq;
using Syncfusion.DashboardDesigner;

namespace DashboardApplication.DesignLayout
{
    /// <summary>
    ///     This is an adorner class that is used to layout the resising rectangle when a widget is selected.
    /// </summary>

    internal partial class ResizingAdorner : Adorner
    {
        /// <summary>
        ///     This method is used to move the widget to another location in design canvas.
        /// </summary>
        /// <param name="sender">Sender contain the object</param>
        /// <param name="e">Contains the arguments</param>
        private void movingThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {

            // Nothing happens when no widget is selected; every step below reads the selected
            // item's grid spans, size or name.
            if (SelectedDashboardItem != null)
            {
                EventLogger.LogEvent("A widget is dragged to another prosition in design canvas", EventLogger.Module.DesignCanvas);
                // The thumbs hidden during the drag are shown again, the border gets back its
                // #FF35C8EF brush and the drop preview is cleared before any early return below,
                // so even a rejected or zero-distance drop leaves the adorner in its normal state.
                CollapseResizingRectangles(Visibility.Visible);

                _adornerBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#FF35C8EF");

                _positioningBorder.Background = Brushes.Transparent;
                _positioningBorder.Visibility = Visibility.Collapsed;
                int columnSpan = Grid.GetColumnSpan(SelectedDashboardItem);
                int rowSpan = Grid.GetRowSpan(SelectedDashboardItem);
                // A drag that ended with both changes exactly zero is a click without movement, so
                // the method stops here after the visual reset and the grid position is left
                // alone.
                if (e.HorizontalChange.Equals(0.0))
                {
                    if (e.VerticalChange.Equals(0.0))
                        return;
                }
                // The border's origin in canvas coordinates is the mouse position in the canvas
                // minus the mouse position inside the border; for example (300, 250) in the canvas
                // and (40, 20) in the border give x = 260, y = 230.
                var mousePoint = Mouse.GetPosition(_designCanvas);
                var adornerPosition = Mouse.GetPosition(_adornerBorder);
                var x = mousePoint.X - adornerPosition.X;
                var y = mousePoint.Y - adornerPosition.Y;

                //Get Tile Information
                var topLeft = new Point { X = x, Y = y };
                var topRight = new Point { X = x + SelectedDashboardItem.Width, Y = y };
                var bottomRight = new Point { X = x + SelectedDashboardItem.Width, Y = y + SelectedDashboardItem.Height };
                var bottomLeft = new Point { X = x, Y = y + SelectedDashboardItem.Height };
                // tileInformationBottomLeft is looked up from bottomRight and
                // tileInformationBottomRight from bottomLeft, and the area formulas below use them
                // in that crossed pairing, so bottomRightArea still measures the tile under the
                // bottom-right corner.
                var tileInformationTopLeft = _designCanvas.GetTileInformation(topLeft);
                var tileInformationTopRight = _designCanvas.GetTileInformation(topRight);
                var tileInformationBottomLeft = _designCanvas.GetTileInformation(bottomRight);
                var tileInformationBottomRight = _designCanvas.GetTileInformation(bottomLeft);
                if (tileInformationTopLeft != null && tileInformationTopRight != null && tileInformationBottomLeft != null && tileInformationBottomRight != null)
                {
                    // Each area is how much of the tile under a corner the widget covers, measured
                    // from the corner to the tile's inner edges. With tiles spanning 0 to 100 and
                    // topLeft at (70, 80), topLeftArea = (100 - 70) * (100 - 80) = 600.
                    var topLeftArea = (tileInformationTopLeft.Right - topLeft.X) * (tileInformationTopLeft.Bottom - topLeft.Y);
                    var topRightArea = (topRight.X - tileInformationTopRight.Left) * (tileInformationTopRight.Bottom - topRight.Y);
                    var bottomRightArea = (bottomRight.X - tileInformationBottomLeft.Left) * (bottomRight.Y - tileInformationBottomLeft.Top);
                    var bottomLeftArea = (tileInformationBottomRight.Right - bottomLeft.X) * (bottomLeft.Y - tileInformationBottomRight.Top);
                    var maxArea = Math.Max(Math.Max(bottomRightArea, bottomLeftArea), Math.Max(topLeftArea, topRightArea));
                    // The corner with the largest overlap decides the target, and the top-left
                    // tile is derived from it by stepping back span - 1 tiles: a top-right corner
                    // in row 2, column 5 with column span 3 gives row 2, column 3. Ties resolve in
                    // the order top-right, bottom-right, bottom-left; when top-left wins, its own
                    // tile is kept.
                    if (maxArea == topRightArea)
                    {
                        tileInformationTopLeft = _designCanvas.GetTileInformation(tileInformationTopRight.Row, tileInformationTopRight.Column - (columnSpan - 1));
                    }
                    else if (maxArea == bottomRightArea)
                    {
                        tileInformationTopLeft = _designCanvas.GetTileInformation(tileInformationBottomLeft.Row - (rowSpan - 1), tileInformationBottomLeft.Column - (columnSpan - 1));
                    }
                    else if (maxArea == bottomLeftArea)
                    {
                        tileInformationTopLeft = _designCanvas.GetTileInformation(tileInformationBottomRight.Row - (rowSpan - 1), tileInformationBottomRight.Column);
                    }
                }

                // If no tile lies under the drop point, the last tile recorded during the drag is
                // used once and then cleared.
                if (tileInformationTopLeft == null && _oldTitleInformation != null)
                {
                    tileInformationTopLeft = _oldTitleInformation;
                    _oldTitleInformation = null;
                }

                // When rows remain below the widget's current grid position, the chosen tile is
                // recorded again and the RowCount setter is invoked with its current value.
                if (tileInformationTopLeft != null && _designCanvas.RowCount > Grid.GetRow(SelectedDashboardItem) + Grid.GetRowSpan(SelectedDashboardItem))
                {
                    _oldTitleInformation = tileInformationTopLeft;

                    _designCanvas.RowCount = _designCanvas.RowCount;
                }

                if (tileInformationTopLeft != null)
                {
                    bool moveflag = false;
                    // A drop whose span would run past the last column or the last row puts the
                    // widget back at _topPosition and _leftPostion and ends the method before any
                    // command or row handling.
                    if (_designCanvas.ColumnCount < tileInformationTopLeft.Column + Grid.GetColumnSpan(SelectedDashboardItem))
                    {
                        Canvas.SetTop(SelectedDashboardItem, _topPosition);
                        Canvas.SetLeft(SelectedDashboardItem, _leftPostion);
                        return;
                    }

                    if (_designCanvas.RowCount < tileInformationTopLeft.Row + Grid.GetRowSpan(SelectedDashboardItem))
                    {
                        Canvas.SetTop(SelectedDashboardItem, _topPosition);
                        Canvas.SetLeft(SelectedDashboardItem, _leftPostion);
                        return;
                    }
                    // A drop whose top-left lies above y = 5 or left of x = 0 ends the method
                    // without restoring the stored position.
                    if (topLeft.Y < 5 || topLeft.X < 0)
                        return;

                    // A true result from HaveAnySpaceToMove for the target rectangle rejects the
                    // drop and restores the stored position; only a false result commits the move.
                    if (_designCanvas.HaveAnySpaceToMove(tileInformationTopLeft.Row, tileInformationTopLeft.Column, rowSpan, columnSpan, SelectedDashboardItem.Name))
                    {
                        Canvas.SetTop(SelectedDashboardItem, _topPosition);
                        Canvas.SetLeft(SelectedDashboardItem, _leftPostion);
                    }
                    else
                    {
                        // moveflag records that the move was committed, which the row trimming
                        // below requires.
                        moveflag = true;
                        // Row and column go first, then canvas left and top taken from the tile,
                        // then the tile details with the current spans; command.Execute runs only
                        // after all five have been set.
                        DashboardCommandManagerInformation.SetCommand(new SetRowCommand(SelectedDashboardItem, tileInformationTopLeft.Row, _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetColumnCommand(SelectedDashboardItem, tileInformationTopLeft.Column, _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetLeftCommand(SelectedDashboardItem, tileInformationTopLeft.Left, _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new SetTopCommand(SelectedDashboardItem, tileInformationTopLeft.Top, _designCanvas));
                        DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(SelectedDashboardItem, tileInformationTopLeft.Row, tileInformationTopLeft.Column, Grid.GetColumnSpan(SelectedDashboardItem), Grid.GetRowSpan(SelectedDashboardItem), _designCanvas));

                        command.Execute();
                    }
                    // The canvas trim below runs only after an accepted move that left rows under
                    // the widget. The moveflag check keeps it from running after a rejected drop.
                    if (tileInformationTopLeft != null && _designCanvas.RowCount > tileInformationTopLeft.Row + Grid.GetRowSpan(SelectedDashboardItem) && moveflag)
                    {
                        _oldTitleInformation = tileInformationTopLeft;
                        // rows is read after the commands were set, so it reflects the grid row at
                        // this point. removerow counts the rows under the widget's new bottom:
                        // with RowCount 20, target row 5 and row span 4, removerow = 20 - 9 = 11
                        // and widgetcorner = 9.
                        int rowspan = (int)SelectedDashboardItem.GetValue(Grid.RowSpanProperty);
                        int rows = (int)SelectedDashboardItem.GetValue(Grid.RowProperty);
                        int removerow = _designCanvas.RowCount - (tileInformationTopLeft.Row + rowSpan); //finding remove row count 
                        bool val = false;
                        int widgetcorner = tileInformationTopLeft.Row + (int)SelectedDashboardItem.GetValue(Grid.RowSpanProperty);//find the last row index of the widget
                        // val holds what HasExits reports for the last canvas row, column 0, this
                        // widget's name and the widget's last row index; it chooses between the
                        // trimming branches below.
                        val = _designCanvas.HasExits(_designCanvas.RowCount - 1, 0, SelectedDashboardItem.Name, widgetcorner - 1);
                        if (_designCanvas.RowCount > widgetcorner)// if the widget is moved,the rowcount of canvas should not exceed last rowcount otherwise it will scale the canvas
                        {

                            // When the widget's row plus span already equals RowCount, only the
                            // RowCount setter is rerun. Otherwise, if val is false, the designer
                            // row count shrinks by removerow with HasResize set to true just
                            // around that assignment; if val is true, RowCount is reassigned from
                            // the rowCount field inside the same HasResize bracket.
                            if (_designCanvas.RowCount == rows + rowspan)
                                _designCanvas.RowCount = _designCanvas.RowCount;
                            else if (!val && rowspan >= 1)
                            {
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = true;
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount - removerow;
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = false;
                            }
                            else
                            {
                                if (val)
                                {
                                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = true;
                                    _designCanvas.RowCount = _designCanvas.rowCount;
                                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.HasResize = false;
                                }
                            }
                        }
                    }
                    //During the widget movement, check if there is a empty row in canvas and remove it
                    if (_designCanvas.CanvasLayout == CanvasLayout.SingleViewModel && e.VerticalChange < 0 && FindParent<DesignPanel>(_designCanvas).SelectedZone != DashboardZone.FilterZone)
                    {
                        Removerows();
                    }
                  
                    // Whichever path ran above, the final row count is the value
                    // MainWindow.SetRowCount returns for the current count, truncated to int.
                    int rowcount = (int)(Application.Current.MainWindow as MainWindow).SetRowCount(_designCanvas.RowCount);
                    _designCanvas.RowCount = rowcount;
                }
                else
                {
                    // Without a target tile, the widget's Canvas.Top and Canvas.Left are set to
                    // their current values, so its position does not change.
                    if (SelectedDashboardItem != null)
                    {
                        Canvas.SetTop(SelectedDashboardItem, Canvas.GetTop(SelectedDashboardItem));
                        Canvas.SetLeft(SelectedDashboardItem, Canvas.GetLeft(SelectedDashboardItem));
                    }
                }
            }


        }
        /// <summary>
        /// Caches the canvas's actual width and height in _maxWidth and _maxHeight for the drag
        /// handler's right-edge limit; a NaN dimension leaves the previously cached value in place.
        /// </summary>
        private void FindDistances()
        {
            if (!double.IsNaN(_designCanvas.ActualWidth))
            {
                _maxWidth = _designCanvas.ActualWidth;
            }
            if (!double.IsNaN(_designCanvas.ActualHeight))
            {
                _maxHeight = _designCanvas.ActualHeight;
            }

        }
        /// <summary>
        ///     This method is used to layout the widget based on where it is moved.
        /// </summary>
        /// <param name="sender">Sender contain the object</param>
        /// <param name="e">Contains the arguments</param>
        private void movingThumb_Drag(object sender, DragDeltaEventArgs e)
        {
            // Only a single selection is dragged this way; with more than one selected control the
            // handler does nothing. It runs on every drag delta, so all the work below repeats for
            // each pointer movement.
            if (_designCanvas.TotalSelectedControl.Count <= 1 && SelectedDashboardItem != null)
            {
               
                FindDistances();
                CollapseResizingRectangles(Visibility.Collapsed);
                // canvasTop holds Canvas.Left and canvasLeft holds Canvas.Top; likewise
                // selectedColumnSpan holds the row span and selectedRowSpan the column span. The
                // code below uses each of them consistently with what it actually holds.
                double canvasTop = Canvas.GetLeft(SelectedDashboardItem);
                double canvasLeft = Canvas.GetTop(SelectedDashboardItem);
                int selectedColumnSpan = Grid.GetRowSpan(SelectedDashboardItem);
                int selectedRowSpan = Grid.GetColumnSpan(SelectedDashboardItem);
                // The border is offset by the total change since the drag began, and its canvas
                // top and left are set to the widget's position plus that change, so the #b7b7b7
                // outline follows the pointer while the widget itself is not moved.
                _adornerBorder.Arrange(new Rect(e.HorizontalChange, e.VerticalChange, ControlWidth, ControlHeight));
                _positioningBorder.Visibility = Visibility.Visible;
                _adornerBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#b7b7b7");
                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#FF35C8EF");


                Canvas.SetTop(_adornerBorder, canvasLeft + e.VerticalChange);
                Canvas.SetLeft(_adornerBorder, canvasTop + e.HorizontalChange);

                // The widget is clamped to the canvas origin if its stored position has gone
                // negative.
                if (Canvas.GetTop(SelectedDashboardItem) < 0)
                {
                    Canvas.SetTop(SelectedDashboardItem, 0);
                }

                if (Canvas.GetLeft(SelectedDashboardItem) < 0)
                {
                    Canvas.SetLeft(SelectedDashboardItem, 0);
                }

                var top = Canvas.GetTop(_adornerBorder);
                var height = ControlHeight;
                var left = Canvas.GetLeft(_adornerBorder);
                var width = ControlWidth;


                // If the outline's right edge would pass the cached canvas width, it is pulled
                // back to the widget's own left edge.
                if ((left + width) > _maxWidth)
                {
                    Canvas.SetLeft(_adornerBorder, canvasTop);
                }

                var mousePoint = Mouse.GetPosition(_designCanvas);
                var adornerPosition = Mouse.GetPosition(_adornerBorder);
                var x = mousePoint.X - adornerPosition.X;
                var y = mousePoint.Y - adornerPosition.Y;

                // Get Tile Information
                var topLeft = new Point { X = x, Y = y };
                // _previousPosition is the vertical reference for auto-scrolling; a stored 0 is
                // treated as unset and is always overwritten by the current top.
                tempposition = topLeft.Y;
                if (_previousPosition == 0)
                {
                    _previousPosition = tempposition;
                }
                var topRight = new Point { X = x + SelectedDashboardItem.Width, Y = y };
                var bottomRight = new Point { X = x + SelectedDashboardItem.Width, Y = y + SelectedDashboardItem.Height };
                var bottomLeft = new Point { X = x, Y = y + SelectedDashboardItem.Height };
                // Unlike the drop handler, each corner's tile variable here is looked up from the
                // corner of the same name.
                var tileInformationTopLeft = _designCanvas.GetTileInformation(topLeft);
                var tileInformationTopRight = _designCanvas.GetTileInformation(topRight);
                var tileInformationBottomRight = _designCanvas.GetTileInformation(bottomRight);
                var tileInformationBottomLeft = _designCanvas.GetTileInformation(bottomLeft);

                //Calculate max area if all the mouse point(topLeft, topRight, BottomLeft, BottomRight) aren't on the widget.
                if (tileInformationTopLeft != null && tileInformationTopRight != null && tileInformationBottomRight != null && tileInformationBottomLeft != null)
                {
                    var topLeftArea = (tileInformationTopLeft.Right - topLeft.X) * (tileInformationTopLeft.Bottom - topLeft.Y);
                    var topRightArea = (topRight.X - tileInformationTopRight.Left) * (tileInformationTopRight.Bottom - topRight.Y);
                    var bottomRightArea = (bottomRight.X - tileInformationBottomRight.Left) * (bottomRight.Y - tileInformationBottomRight.Top);
                    var bottomLeftArea = (tileInformationBottomLeft.Right - bottomLeft.X) * (bottomLeft.Y - tileInformationBottomLeft.Top);
                    var maxArea = Math.Max(Math.Max(bottomRightArea, bottomLeftArea), Math.Max(topLeftArea, topRightArea));

                    // The largest overlap picks the target as in the drop handler, with
                    // selectedRowSpan (the column span) stepping back columns and
                    // selectedColumnSpan (the row span) stepping back rows.
                    if (maxArea == topRightArea)
                    {
                       
                        tileInformationTopLeft = _designCanvas.GetTileInformation(tileInformationTopRight.Row, tileInformationTopRight.Column - (selectedRowSpan - 1));
                    }
                    else if (maxArea == bottomRightArea)
                    {
                        tileInformationTopLeft = _designCanvas.GetTileInformation(tileInformationBottomRight.Row - (selectedColumnSpan - 1), tileInformationBottomRight.Column - (selectedRowSpan - 1));
                    }
                    else if (maxArea == bottomLeftArea)
                    {
                        tileInformationTopLeft = _designCanvas.GetTileInformation(tileInformationBottomLeft.Row - (selectedColumnSpan - 1), tileInformationBottomLeft.Column);
                    }
                }

                if (tileInformationTopLeft != null)
                {
                    #region Auto Scrolling

                    // Auto-scrolling runs only while rows remain below the target. remainder is
                    // the previous top minus the current top, so a positive value means an upward
                    // move, and nothing scrolls until the move reaches 0.3 of a tile height. y_int
                    // is the top's row from the canvas start; z_int is the count of whole tile
                    // rows scrolled out of view.
                    var max = _designCanvas.RowCount;
                    if (max > tileInformationTopLeft.Row + (int)SelectedDashboardItem.GetValue(Grid.RowSpanProperty))
                    {
                        var v = _designCanvas.designscroll.VerticalOffset;
                        var mousePosition = topLeft.Y;
                        var remainder = _previousPosition - mousePosition;
                        var finalmousepoint = Math.Abs(remainder);
                        int y_int = (int)(mousePosition / tileInformationTopLeft.TileHeight);

                        int z_int = (int)(_designCanvas.designscroll.VerticalOffset / tileInformationTopLeft.TileHeight);
                        if (remainder > 0 && finalmousepoint / _designCanvas.TileHeight >= 0.3)//moving up
                        {
                            // final_dragpoint is how many rows the widget's top sits below the
                            // first visible row. Within 2 rows the view scrolls up by a third of a
                            // tile at 2, half a tile at 0 or 1, and a full tile when above the
                            // view; with TileHeight 60 and final_dragpoint 1 the offset drops by
                            // 30.
                            var final_dragpoint = y_int - z_int;
                            if (final_dragpoint <= 2)
                            {
                                var scroll_step = final_dragpoint == 2 ? 3 : final_dragpoint >= 0 ? 2 : 1;
                                _designCanvas.designscroll.ScrollToVerticalOffset(v - (_designCanvas.TileHeight / scroll_step));
                            }
                            // The reference top moves only after a move has passed the threshold,
                            // so small movements add up until they do.
                            _previousPosition = mousePosition;
                        }
                        else if (finalmousepoint / _designCanvas.TileHeight >= 0.3) //moving down
                        {
                            // For a downward move, final_height is the widget's bottom row
                            // relative to the first visible row and final_dragpoint is 15 minus
                            // it; with y_int 20, row span 4 and z_int 10, final_height is 14,
                            // final_dragpoint is 1 and the view scrolls down by half a tile.
                            var final_height = ((y_int + (int)SelectedDashboardItem.GetValue(Grid.RowSpanProperty)) - z_int);
                            var final_dragpoint = 15 - final_height;
                            if (final_dragpoint <= 2)
                            {
                                var scroll_step = final_dragpoint == 2 ? 3 : final_dragpoint >= 0 ? 2 : 1;
                                _designCanvas.designscroll.ScrollToVerticalOffset(v + (_designCanvas.TileHeight / scroll_step));
                            }
                            _previousPosition = mousePosition;
                        }
                    }
                    #endregion
                    //to calculate drag dropping of particular corner to set visibility
                    if (_designCanvas.RowCount < tileInformationTopLeft.Row + Grid.GetRowSpan(SelectedDashboardItem) + 1)
                    {

                        // This block runs when the widget's bottom would reach or pass the last
                        // canvas row. If the designer is only partly loaded, the preview gets the
                        // #ff0000 brush, 12 rows are added to TempCanvasRowCount and widgets are
                        // rendered on a BackgroundWorker. When that worker completes, a count
                        // above GridCanvas.DesignCanvasRowCount is clamped to it and
                        // isPartiallyLoaded is cleared.
                        if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded)
                        {
                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.prevCanvasRowCount = (Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount;
                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount += 12;
                            BackgroundWorker backgroundWorker = new BackgroundWorker();
                            var designer = (Application.Current.MainWindow as MainWindow).DashboardDesigner;
                            backgroundWorker.DoWork += (obj, args) =>
                            {
                                designer.RenderingWidgets(designer);
                            };
                            backgroundWorker.RunWorkerCompleted += (obj, args) =>
                            {
                                if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount > GridCanvas.DesignCanvasRowCount)
                                {
                                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount = GridCanvas.DesignCanvasRowCount;
                                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded = false;
                                }
                               
                            };
                            backgroundWorker.RunWorkerAsync(this);
                        }
                        _adornerBorder.Arrange(new Rect(e.HorizontalChange, e.VerticalChange, ControlWidth, ControlHeight));
                        // Once the top has moved more than one tile below _previousPosition, the
                        // designer grows by rowdiff - 1 rows and scrolls to the bottom; with
                        // target row 18, row span 3 and RowCount 20, rowdiff is 2 and one row is
                        // added.
                        if (topLeft.Y > (_previousPosition + _designCanvas.TileHeight))
                        {
                            int rowdiff = (tileInformationTopLeft.Row + Grid.GetRowSpan(SelectedDashboardItem)) + 1 - _designCanvas.RowCount;
                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount + (rowdiff - 1);
                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.ScrollToBttom();
                        }
                        // The target is then recomputed from the raw top-left point, replacing the
                        // corner-based choice made above.
                        tileInformationTopLeft = _designCanvas.GetTileInformation(topLeft);
                    }
                }
                // Detect Whether widget Overlapping
                if (tileInformationTopLeft != null)
                {
                    // The latest valid tile is kept in _oldTitleInformation so the drop handler
                    // can fall back on it when the pointer is released over no tile.
                    _oldTitleInformation = tileInformationTopLeft;

                    // The preview starts with the #FF35C8EF border and a 0.2-opacity fill of the
                    // same color; each failing check below switches it to the #ff0000 style, and a
                    // later check that passes does not undo an earlier one.
                    _positioningBorder.Visibility = Visibility.Visible;
                    _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#FF35C8EF");
                    _positioningBorder.BorderThickness = new Thickness(1.2);
                    Brush BackColor = (Brush)new BrushConverter().ConvertFromString("#FF35C8EF");
                    BackColor.Opacity = 0.2;
                    _positioningBorder.Background = BackColor;

                    // A preview is marked #ff0000 when its column span runs past the last column
                    // or its row span past the last row, or when HaveAnySpaceToMove returns true;
                    // these are the same tests that make the drop handler reject the drop. On the
                    // filter-zone canvas, crossing the right edge is marked too.
                    if (_designCanvas.ColumnCount < tileInformationTopLeft.Column + Grid.GetColumnSpan(SelectedDashboardItem))
                    {
                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        _positioningBorder.BorderThickness = new Thickness(1.2);
                        Brush BackColorForRow = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        BackColorForRow.Opacity = 0.2;
                        _positioningBorder.Background = BackColorForRow;
                        _positioningBorder.Arrange(new Rect(0, 0, ControlWidth, ControlHeight));
                    }

                    if (_designCanvas.Name == "FZoneCanvas" && topRight.X > _designCanvas.Width)
                    {
                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        _positioningBorder.BorderThickness = new Thickness(1.2);
                        Brush BackColorForRow = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        BackColorForRow.Opacity = 0.2;
                        _positioningBorder.Background = BackColorForRow;
                        _positioningBorder.Arrange(new Rect(e.HorizontalChange, e.VerticalChange, ControlWidth, ControlHeight));
                    }

                    if (_designCanvas.RowCount < tileInformationTopLeft.Row + Grid.GetRowSpan(SelectedDashboardItem))
                    {
                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        _positioningBorder.BorderThickness = new Thickness(1.2);
                        Brush BackColorForRow = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        BackColorForRow.Opacity = 0.2;
                        _positioningBorder.Background = BackColorForRow;
                        _positioningBorder.Arrange(new Rect(0, 0, ControlWidth, ControlHeight));
                    }

                    if ((tileInformationTopLeft != null) && _designCanvas.HaveAnySpaceToMove(tileInformationTopLeft.Row, tileInformationTopLeft.Column, (int)SelectedDashboardItem.GetValue(Grid.RowSpanProperty), (int)SelectedDashboardItem.GetValue(Grid.ColumnSpanProperty), SelectedDashboardItem.Name))
                    {
                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        _positioningBorder.BorderThickness = new Thickness(1.2);
                        Brush ex2 = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        ex2.Opacity = 0.2;
                        _positioningBorder.Background = ex2;
                        _positioningBorder.Arrange(new Rect(tileInformationTopLeft.Left - canvasTop, tileInformationTopLeft.Top - canvasLeft, ControlWidth, ControlHeight));
                    }

                    // This arrange always runs last, so the preview sits on the target tile,
                    // offset by the widget's own canvas position because adorner children are
                    // arranged relative to the adorned element; the rectangles passed by the
                    // branches above are replaced.
                    _positioningBorder.Arrange(new Rect(tileInformationTopLeft.Left - canvasTop, tileInformationTopLeft.Top - canvasLeft, ControlWidth, ControlHeight));
                }
                else
                {
                    // Without a target tile, the preview gets the #ff0000 style only when the
                    // outline is above y = 5 or left of x = 0, or, on the filter-zone canvas, past
                    // its bottom or right edge; otherwise it keeps the brushes set at the start of
                    // the handler.
                    if ((topLeft.Y < 5) || (topLeft.X < 0))
                    {
                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        _positioningBorder.BorderThickness = new Thickness(1.2);
                        Brush ex3 = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        ex3.Opacity = 0.2;
                        _positioningBorder.Background = ex3;
                        _positioningBorder.Arrange(new Rect(e.HorizontalChange, e.VerticalChange, ControlWidth, ControlHeight));
                    }

                    if (_designCanvas.Name == "FZoneCanvas" && bottomLeft.Y > _designCanvas.Height)
                    {
                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        _positioningBorder.BorderThickness = new Thickness(1.2);
                        Brush BackColorForRow = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        BackColorForRow.Opacity = 0.2;
                        _positioningBorder.Background = BackColorForRow;
                        _positioningBorder.Arrange(new Rect(e.HorizontalChange, e.VerticalChange, ControlWidth, ControlHeight));
                    }
                    if (_designCanvas.Name == "FZoneCanvas" && topRight.X > _designCanvas.Width)
                    {
                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        _positioningBorder.BorderThickness = new Thickness(1.2);
                        Brush BackColorForRow = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        BackColorForRow.Opacity = 0.2;
                        _positioningBorder.Background = BackColorForRow;
                        _positioningBorder.Arrange(new Rect(e.HorizontalChange, e.VerticalChange, ControlWidth, ControlHeight));
                    }
                }

                var mousePosition1 = Mouse.GetPosition(_adornerBorder);

                // The canvas passes on to its scroll viewer the pointer position inside the
                // outline, the selected control's size, and each drag change divided by its
                // scaling factor and multiplied by 100.
                _designCanvas.NotifyScrollViewerAutoDrag(mousePosition1.X, mousePosition1.Y, _designCanvas.SelectedControl.Width, _designCanvas.SelectedControl.Height, (e.VerticalChange / this._scalingFactorY ) * 100.00, (e.HorizontalChange / this._scalingFactorX ) * 100.00);
            }
        }

        /// <summary>
        ///     This is an override method. This method is used for locating the components used in layout the widget(Eg top, bottom etc...)
        /// </summary>
        /// <param name="finalSize"></param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
              // AdornedElement.DesiredSize is the widget's size, and the adorner's own DesiredSize
              // gives the size used for the edge thumbs; corner thumbs are 11 pixels in touch mode
              // and 8 otherwise, placed at -4 so they straddle the edges.
              double desiredWidth = AdornedElement.DesiredSize.Width;
            double desiredHeight = AdornedElement.DesiredSize.Height;
            double controlWidth = DesiredSize.Width;
            double controlHeight = DesiredSize.Height;
            double thumbSize = WidgetAdornerTouch ? 11 : 8;

            _adornerBorder.Arrange(new Rect(0.0, 0.0, desiredWidth, desiredHeight));
            // Filter combo boxes, range sliders and date pickers on the filter-zone canvas get
            // only the right and left middle thumbs; on other canvases, and for other widget
            // types, all seven thumbs are arranged.
            if (SelectedDashboardItem != null && (SelectedDashboardItem is DashboardEjFilterComboBox || SelectedDashboardItem is DashboardEjRangeSlider || SelectedDashboardItem is DashboardEjDatePicker ))
            {                
                if (_designCanvas.Name.Equals("FZoneCanvas"))
                {
                    _rightMiddle.Arrange(new Rect(desiredWidth - (controlWidth / 2), 0.0, controlWidth, controlHeight));
                    _leftMiddle.Arrange(new Rect(-(desiredWidth - controlWidth / 2), 0.0, controlWidth, controlHeight));
                }
                else
                {
                    _rightMiddle.Arrange(new Rect(desiredWidth - (controlWidth / 2), 0.0, controlWidth, controlHeight));
                    _bottomRight.Arrange(new Rect(desiredWidth - (controlWidth / 2), desiredHeight - (controlHeight / 2),
                        controlWidth, controlHeight));
                    _bottomMiddle.Arrange(new Rect(0.0, desiredHeight - (controlHeight / 2), controlWidth,
                        controlHeight));
                    _topMiddle.Arrange(new Rect((desiredWidth / 2), -4, thumbSize, thumbSize));
                    _leftMiddle.Arrange(new Rect(-4, (desiredHeight / 2) - 5, thumbSize, thumbSize));
                    _bottomLeft.Arrange(new Rect(-4, desiredHeight - 4, thumbSize, thumbSize));
                    _topLeft.Arrange(new Rect(-4, -4, thumbSize, thumbSize));
                }
            }
            else
            {
                _rightMiddle.Arrange(new Rect(desiredWidth - (controlWidth / 2), 0.0, controlWidth, controlHeight));
                _bottomRight.Arrange(new Rect(desiredWidth - (controlWidth / 2), desiredHeight - (controlHeight / 2), controlWidth, controlHeight));
                _bottomMiddle.Arrange(new Rect(0.0, desiredHeight - (controlHeight / 2), controlWidth, controlHeight));
                _topMiddle.Arrange(new Rect((desiredWidth / 2), -4, thumbSize, thumbSize));
                _leftMiddle.Arrange(new Rect(-4, (desiredHeight / 2) - 5, thumbSize, thumbSize));
                _bottomLeft.Arrange(new Rect(-4, desiredHeight - 4, thumbSize, thumbSize));
                _topLeft.Arrange(new Rect(-4, -4, thumbSize, thumbSize));
            }
            // The settings button and moving rectangle are arranged only when they have been
            // built; the moving rectangle covers the whole widget.
            if (_settingsButton != null)
                _settingsButton.Arrange(new Rect(desiredWidth - (controlWidth / 2), -controlHeight / 2, controlWidth, controlHeight));
            if (_movingRectangle != null)
                _movingRectangle.Arrange(new Rect(0.0, 0.0, desiredWidth, desiredHeight));

            // After a resize finishes, the row count is reapplied once if HasExits reports true
            // for the last row and the designer is fully loaded; the flag is cleared either way,
            // so later arranges skip this step.
            if (_resizeCompleted)
            {
                if (_designCanvas.HasExits(_designCanvas.RowCount - 1, 0) && !(Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded)
                {
                    _designCanvas.RowCount = _designCanvas.rowCount;
                }
                _resizeCompleted = false;
            }
            return finalSize;
        }

        /// <summary>
        /// WidgetAdorner Sizes around
        /// </summary>
    
        public bool WidgetAdornerTouch
        {
            // Backs _widgetAdornerSize; ArrangeOverride reads it to choose 11- or 8-pixel corner
            // thumbs.
            get{ return _widgetAdornerSize;}
            set{ _widgetAdornerSize = value;}
        }

        /// <summary>
        ///     This method creates the resiging rectangle.
        /// </summary>
        /// <param name="cornerThumb">visual component </param>
        /// <param name="name"> name of the visual component</param>
        /// <param name="customizedCursor">cursor</param>
        /// <param name="adornertouch">touch support</param>
        private void BuildAdornerCorner(ref Thumb cornerThumb, string name, Cursor customizedCursor, bool adornertouch)
        {
            // Building is skipped when the thumb already exists, so each thumb is created and
            // added at most once. The style comes from the resources of the nearest DesignPanel
            // ancestor of the canvas, and FindResource throws if that key is missing.
            if (cornerThumb != null)
                return;
            cornerThumb = new Thumb
            {
                Name = name,
                Style = (Style)FindParent<DesignPanel>(this._designCanvas).FindResource("ResizingThumbStyle"),
                Cursor = customizedCursor
            };
            cornerThumb.Height = cornerThumb.Width = adornertouch ? 11 : 8;

            // Adding to _visualChildren puts the thumb among this adorner's visual children, since
            // GetVisualChild serves them from that collection.
            _visualChildren.Add(cornerThumb);
        }

        /// <summary>
        ///     This method creats the moving rectangle.
        /// </summary>
        /// <param name="cornerThumb">visual component </param>
        /// <param name="customizedCursor">cursor</param>
        private void BuildMovingRectThumb(ref Thumb cornerThumb, Cursor customizedCursor)
        {
            // Same once-only rule as the corner thumbs, but with the moving-rectangle style and no
            // name or fixed size.
            if (cornerThumb != null)
            {
                return;
            }
            cornerThumb = new Thumb
            {
                Cursor = customizedCursor,
                Style = (Style)FindParent<DesignPanel>(_designCanvas).FindResource("MovingRectangleStyle")
            };

            _visualChildren.Add(cornerThumb);
        }

        /// <summary>
        ///     Thie method is used to find the parent reference.
        /// </summary>
        /// <typeparam name="T">Findparent of type T</typeparam>
        /// <param name="child">the child for which the parent must be find</param>
        /// <returns>The reference of parent</returns>
        public static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            // Returns the nearest ancestor of type T, never the child itself. A Run is a text
            // element rather than a Visual, so the walk stops there instead of asking
            // VisualTreeHelper for its parent; reaching the root also returns null.
            if (child == null || child is Run)
            {
                return null;
            }
            var parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null)
            {
                return null;
            }

            T parent = parentObject as T;
            if (parent != null)
            {
                return parent;
            }
            return FindParent<T>(parentObject);
        }

        /// <summary>
        ///     This method is used to find the descendent child
        /// </summary>
        /// <typeparam name="T">Find Descendant of type T</typeparam>
        /// <param name="obj">Object for which the descendent child should be found </param>
        /// <returns>Reference to the descendent child</returns>
        public static T FindDescendant<T>(DependencyObject obj) where T : DependencyObject
        {
            // The object itself counts as a match. Direct children are checked before any
            // grandchild, but below that level the search is depth first, so a match deep under
            // the first child wins over a grandchild of the second.
            if (obj is T)
                return obj as T;

            int childrenCount = VisualTreeHelper.GetChildrenCount(obj);

            if (childrenCount < 1)
                return null;

            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i) as DependencyObject;

                if (child is T)
                    return child as T;
            }

            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = FindDescendant<T>(VisualTreeHelper.GetChild(obj, i));

                if (child != null && child is T)
                    return child as T;
            }

            return null;
        }

        /// <summary>
        ///     This method returns the visual children.
        /// </summary>
        /// <param name="index">index</param>
        /// <returns></returns>
        protected override Visual GetVisualChild(int index)
        {
            // Indexes straight into _visualChildren, so child order is the order in which the
            // Build methods added them.
            return _visualChildren[index];
        }

        /// <summary>
        /// This method is used to set the setting button visibility as collapsed
        /// </summary>
        internal void DisableVisualChildren()
        {
            // Only the settings button is hidden; thumbs and borders keep their visibility.
            if (_settingsButton != null)
            {
                _settingsButton.Visibility = Visibility.Collapsed;
            }
        }
    }
}
