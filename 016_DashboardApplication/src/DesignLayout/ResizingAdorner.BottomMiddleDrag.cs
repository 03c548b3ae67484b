/*
 * Drives the bottom-middle resize handle of a dashboard widget on the design grid, and trims blank
 * rows below a widget. On each drag delta the handler stretches the adorner border by the raw drag
 * amount. It then maps the pointer to a grid tile and sizes a positioning border to the whole
 * number of rows the widget would span. That border gets the #ff0000 brush when the span is below
 * the widget type's minimum or another element lies below. Dragging past the canvas bottom adds
 * one tile of height and, while the designer is partially loaded, renders more widgets on a
 * background worker. Between drag events, _previousPosition holds the auto-scroll reference and
 * _oldTitleInformation holds the last tile the pointer hit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DashboardApplication.Modules.Controls;


namespace DashboardApplication.DesignLayout
{
    ///This class derived from the Adorner class and used to provide the resizing adornment
    partial class ResizingAdorner : System.Windows.Documents.Adorner
    {        
        /// <summary>
        /// Handles each DragDelta of the bottom-middle thumb. It gives two kinds of feedback: the
        /// adorner border follows the pointer freely, while the positioning border snaps to whole
        /// tiles. Every branch that finds a tile arranges the positioning border and returns early.
        /// </summary>
        private void HandleBottomMiddleDrag(object sender, DragDeltaEventArgs e)
        {
            // Only a single selected widget (or none counted) can be resized this way, and a
            // selected dashboard item is required because its grid row, column and name are read
            // below.
            if (_designCanvas.TotalSelectedControl.Count <= 1&& SelectedDashboardItem!=null)
            {
                FindDistances();
                CollapseResizingRectangles(Visibility.Collapsed, _bottomMiddle);
                ResetPositioningBorder();
                _adornerBorder.BorderBrush =
                    ((Brush)(new BrushConverter().ConvertFrom("#b7b7b7")));
                _positioningBorder.BorderBrush = ((Brush)(new BrushConverter().ConvertFromString("#FF35C8EF")));
                // The width is only replaced when the new value stays positive. This is a
                // bottom-middle drag, though, so the height call below usually decides the final
                // arrangement.
                _adornerBorder.Arrange(new Rect(0, 0, ControlWidth + e.HorizontalChange > 0 ? ControlWidth + e.HorizontalChange : ControlWidth, ControlHeight));//Set the width from the drag change vlaue            
                // The height follows the drag only while it stays at or above MinHeight. This
                // second Arrange replaces the first and uses the unchanged ControlWidth.
                if (ControlHeight + e.VerticalChange >= MinHeight)
                {
                    _adornerBorder.Arrange(new Rect(0, 0, ControlWidth, ControlHeight + e.VerticalChange));//Set the height from the drag change vlaue
                }
                _adornerBorder.Visibility = Visibility.Visible;//Set the adorner render visibility
                // Canvas coordinates pick the target tile and detect running past the canvas
                // height. Widget-relative coordinates drive the auto-scroll tracking, because they
                // stay steady as the scroll offset changes.
                Point point = Mouse.GetPosition(_designCanvas);//Get the mouse position relative to the design panel
                Point widgetPoint = Mouse.GetPosition(SelectedDashboardItem);//Get the mouse position relative to the Dashboard control
                tempposition = widgetPoint.Y;
                // A zero reference is treated as unset, so the first drag event seeds it with the
                // current widget-relative Y.
                if (_previousPosition == 0)
                    _previousPosition = tempposition;
                TileInformation tileInformation = null;
                if (point.Y < _designCanvas.Height)
                {
                    var row = Grid.GetRow(SelectedDashboardItem);
                    var column = Grid.GetColumn(SelectedDashboardItem);
                    tileInformation = _designCanvas.GetTileInformation(point);
                    // If the pointer lands between tiles, the lookup is retried with X shifted
                    // right by _adjustingPoint. If that also misses, the last tile found is
                    // reused, so the preview does not vanish over gaps.
                    if (tileInformation == null)
                    {
                        point.X = point.X + _adjustingPoint;
                        tileInformation = _designCanvas.GetTileInformation(point);
                    }
                    if (tileInformation == null && _oldTitleInformation != null)
                        tileInformation = _oldTitleInformation;
                    if (tileInformation != null)
                    {
                        //Auto scroll function condition for when down the row..
                        double offset = _designCanvas.designscroll.VerticalOffset;
                        double newPosition = widgetPoint.Y;
                        double movement = _previousPosition - newPosition;
                        double absoluteMovement = System.Math.Abs(movement);

                        // Scrolls by a third of a tile once the pointer has moved at least half a
                        // tile since the last scroll. Example: TileHeight 60, previous Y 200, new
                        // Y 165 gives movement 35 and a ratio of 0.58. The view scrolls up by 20,
                        // and 165 becomes the new reference. A move of 25 (ratio 0.42) does not
                        // scroll.
                        if (movement > 0 && (absoluteMovement / _designCanvas.TileHeight) >= 0.5)
                        {
                            _designCanvas.designscroll.ScrollToVerticalOffset(offset - (((_designCanvas.TileHeight)) / 3));
                            _previousPosition = newPosition;
                        }
                        else if (movement < 0 && (absoluteMovement / _designCanvas.TileHeight) >= 0.5)
                        {
                            _designCanvas.designscroll.ScrollToVerticalOffset(offset + (((_designCanvas.TileHeight)) / 3));
                            _previousPosition = newPosition;
                        }
                    }

                    if (tileInformation != null)
                    {
                        _oldTitleInformation = tileInformation;
                        // Spans count inclusively from the widget's own row and column to the
                        // hovered tile. Example: a widget at row 4 with the pointer over row 6
                        // gives rowSpan 3, and pointing above row 4 gives 0 or less.
                        int rowSpan = tileInformation.Row - row+1;
                        int columnSpan = tileInformation.Column - column+1;
                        // Items that are not DashboardControlsContainer are treated as "Label", so
                        // they fall under the first, smallest minimum below.
                        var type = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";// Get the widget type of the selected dashboard control....
                        // Minimum heights by type: the filter combo, date picker, range slider,
                        // Label and Image need one row; the second group needs two; a card needs
                        // two rows and two columns; every other type needs three. A smaller span
                        // only changes the brush, and the positioning border is still arranged
                        // below.
                        if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(type) && (type == ControlTypeConstants.EjFilterCombo || type == ControlTypeConstants.EjDatePicker || type == ControlTypeConstants.EjRangeSlider) || ((type == ControlTypeConstants.Label || type == ControlTypeConstants.Image)))
                        {
                            if (rowSpan < 1)
                            {
                                _positioningBorder.BorderBrush =
                                    ((Brush)(new BrushConverter().ConvertFromString("#ff0000")));
                            }
                        }
                        else if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(type) && (type == ControlTypeConstants.EjRangeNavigator || type == ControlTypeConstants.EjListBox || type == ControlTypeConstants.EjCheckBox || type == ControlTypeConstants.EjRadioButton) || type == ControlTypeConstants.EjGauge || type == ControlTypeConstants.CustomWidget)
                        {
                            if (rowSpan<2)
                            {
                                _positioningBorder.BorderBrush =
                                    ((Brush)(new BrushConverter().ConvertFromString("#ff0000")));
                            }
                        }
                        else if (type == ControlTypeConstants.EjCard)
                        {
                            if (rowSpan < 2||columnSpan<2)
                            {
                                _positioningBorder.BorderBrush =
                                    ((Brush)(new BrushConverter().ConvertFromString("#ff0000")));
                            }
                        }
                        else if (rowSpan < 3)
                        {
                            _positioningBorder.BorderBrush =
                                ((Brush)(new BrushConverter().ConvertFromString("#ff0000")));
                        }
                        // Checks whether another element occupies the rows between the widget's
                        // row and the target row within the widget's columns, passing the widget's
                        // name. Both branches arrange the border the same way; the occupied case
                        // differs only in the brush.
                        if (_designCanvas.HasElementOnBottom(tileInformation.Row, row,
                            Grid.GetColumn(this.SelectedDashboardItem), Grid.GetColumnSpan(this.SelectedDashboardItem), this.SelectedDashboardItem.Name))
                        {
                            _positioningBorder.BorderBrush =
                                ((Brush)(new BrushConverter().ConvertFromString("#ff0000")));
                            rowSpan = tileInformation.Row - Grid.GetRow(this.SelectedDashboardItem) + 1;
                            // Height is max(rowSpan, 1) tiles minus _adjustingPoint scaled by
                            // FitToScreenTransform, plus 0.9 scaled the same way. Example: rowSpan
                            // 3, TileHeight 50, _adjustingPoint 5, transform 1 gives 150 - 5 + 0.9
                            // = 145.9.
                            _positioningBorder.Arrange(new Rect(0, 0,ControlWidth,
                                (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight - _adjustingPoint * _designCanvas.FitToScreenTransform+0.9*_designCanvas.FitToScreenTransform));
                            return;
                        }
                        else
                        {                  
                            rowSpan = tileInformation.Row - Grid.GetRow(this.SelectedDashboardItem) + 1;
                            _positioningBorder.Arrange(new Rect(0, 0,ControlWidth,
                                (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight - _adjustingPoint * _designCanvas.FitToScreenTransform+0.9*_designCanvas.FitToScreenTransform));
                            return;
                        }
                    }
                }
                else if (tileInformation == null && point.Y > _designCanvas.Height)
                {
                    // While widgets are partially loaded, the count of rows to render is raised by
                    // 12 before rendering continues. prevCanvasRowCount keeps the old count for
                    // the designer.
                    if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded == true)
                    {
                        _positioningBorder.BorderBrush = ((Brush)(new BrushConverter().ConvertFromString("#ff0000")));
                        (Application.Current.MainWindow as MainWindow).DashboardDesigner.prevCanvasRowCount = (Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount;
                        (Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount += 12;  // Gradually loading widgets based upon the canvas row count.            
                        // RenderingWidgets runs on a worker thread. The completion handler clamps
                        // TempCanvasRowCount to GridCanvas.DesignCanvasRowCount and clears
                        // isPartiallyLoaded once all rows are covered.
                        var backgroundWorker = new BackgroundWorker();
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
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded=false;                               
                            }
                        };
                        backgroundWorker.RunWorkerAsync(this);
                    }
                    // The canvas grows by one tile height and one designer row on each drag event
                    // that lands below the bottom edge. The panel is then scrolled to the end so
                    // the new row is visible.
                    ResetPositioningBorder();
                    _designCanvas.Height += _designCanvas.TileHeight;
                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount += 1;
                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.ScrollToend();
                    int row = Grid.GetRow(this.SelectedDashboardItem);
                    // After growing the canvas, the tile is looked up again with the shifted X,
                    // falling back to the last tile hit. The positioning border is then sized
                    // exactly as in the in-canvas branch, but without the type-minimum checks.
                    if (tileInformation == null)
                    {
                        point.X = point.X + _adjustingPoint;
                        tileInformation = _designCanvas.GetTileInformation(point);
                    }
                    if (tileInformation == null && _oldTitleInformation != null)
                        tileInformation = _oldTitleInformation;
                    if (tileInformation != null)
                    {
                        _oldTitleInformation = tileInformation;
                        int rowSpan = tileInformation.Row - row+1;
                        if (_designCanvas.HasElementOnBottom(tileInformation.Row, row,
                            Grid.GetColumn(this.SelectedDashboardItem), Grid.GetColumnSpan(this.SelectedDashboardItem), this.SelectedDashboardItem.Name))
                        {
                            _positioningBorder.BorderBrush =
                                 ((Brush)(new BrushConverter().ConvertFromString("#ff0000")));
                            rowSpan = tileInformation.Row - Grid.GetRow(this.SelectedDashboardItem) + 1;
                            _positioningBorder.Arrange(new Rect(0, 0,ControlWidth,
                                (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight - _adjustingPoint * _designCanvas.FitToScreenTransform+0.9*_designCanvas.FitToScreenTransform));
                            return;
                        }
                        else
                        {                           
                            rowSpan = tileInformation.Row - Grid.GetRow(this.SelectedDashboardItem) + 1;
                            _positioningBorder.Arrange(new Rect(0, 0,ControlWidth,
                                (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight - _adjustingPoint * _designCanvas.FitToScreenTransform+0.9*_designCanvas.FitToScreenTransform));
                            return;
                        }
                     }

                }
                else if ((tileInformation != null) && point.Y < _designCanvas.RowCount)
                {
                    //Auto scroll function condition for when down the row..                    
                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.ScrollToend();                    
                    if (tileInformation == null && _oldTitleInformation != null)
                        tileInformation = _oldTitleInformation;                    
                    int row = Grid.GetRow(this.SelectedDashboardItem);
                    if (tileInformation != null)
                    {
                        _oldTitleInformation = tileInformation;
                        int rowSpan = tileInformation.Row - row+1;
                        // Same bottom-neighbour check and border sizing as in the branches above.
                        if (_designCanvas.HasElementOnBottom(tileInformation.Row, row,
                            Grid.GetColumn(this.SelectedDashboardItem), Grid.GetColumnSpan(this.SelectedDashboardItem), this.SelectedDashboardItem.Name))
                        {
                            _positioningBorder.BorderBrush =
                                 ((Brush)(new BrushConverter().ConvertFromString("#ff0000")));
                            rowSpan = tileInformation.Row - Grid.GetRow(this.SelectedDashboardItem) + 1;
                            _positioningBorder.Arrange(new Rect(0, 0,ControlWidth,
                                (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight - _adjustingPoint * _designCanvas.FitToScreenTransform+0.9*_designCanvas.FitToScreenTransform));
                            return;
                        }
                        else
                        {                          
                            rowSpan = tileInformation.Row - Grid.GetRow(this.SelectedDashboardItem) + 1;
                            _positioningBorder.Arrange(new Rect(0, 0,ControlWidth,
                                (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight - _adjustingPoint * _designCanvas.FitToScreenTransform+0.9*_designCanvas.FitToScreenTransform));
                            return;
                        }
                    }
                }
                else
                {
                    // Reached when the pointer's Y is exactly the canvas height. Only the adorner
                    // border is kept visible, and the positioning border stays as
                    // ResetPositioningBorder left it.
                    _adornerBorder.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Method to Remove number of blank rows added in Designer layout
        /// </summary>
        private void Removerows()
        {
            // The widget's top is stored so the adorner border can be placed back on it after the
            // row count changes.
            double _Adornertop = Canvas.GetTop(SelectedDashboardItem); //calculation of Dashboard item top height.
            double ElementTop = Canvas.GetTop(SelectedDashboardItem) + ControlHeight;//calculation of Dashboard item top height and height.
            bool disableRemoveNoOfRows = false;//whether disable removerows function
            var _designCanvastemp = _designCanvas.Children as System.Collections.IEnumerable;
            if (_designCanvastemp != null)
                foreach (var item in _designCanvastemp)
                {
                    // The flag is set when any child's bottom edge lies above the selected
                    // widget's bottom, or when the widget is the only child. Despite its name, a
                    // set flag is what allows the rows to be removed below.
                    if ((ElementTop > Canvas.GetTop(item as UIElement) + (item as FrameworkElement).Height) || (SelectedDashboardItem == item && _designCanvas.Children.Count == 1))
                    {
                        disableRemoveNoOfRows = true; //if already we have widgets on bottom side.
                    }
                }
            if (disableRemoveNoOfRows)
            {
                // Rows are removed only when the widget's bottom is above _maxHeight and the
                // enclosing DesignPanel has the designer zone selected.
                if (ElementTop < _maxHeight && (FindParent<DesignPanel>(_designCanvas).SelectedZone == DashboardZone.DesignerZone))
                {
                    // The gap below the widget is converted to whole rows through an
                    // invariant-culture string into decimal and rounded half to even. Example:
                    // _maxHeight 600, ElementTop 420, tile height 50 gives 3.6, which rounds to 4;
                    // a gap of 2.5 rows rounds to 2.
                    var res = Math.Round(decimal.Parse(((_maxHeight - ElementTop) / _designCanvas.TileSize.Height).Value.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));// Get the Number of rows to remove                
                    // If the subtraction would drop below MaxRows, RowCount is set to
                    // MaxRows. Otherwise the computed count is subtracted from RowCount.
                    if (_designCanvas.RowCount - int.Parse(res.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) < _designCanvas.MaxRows)
                    {
                        _designCanvas.RowCount = _designCanvas.MaxRows;
                    }
                    else
                    {
                        // Example: RowCount 20 with 4 rows to remove and MaxRows 12 gives RowCount
                        // 16.
                        _designCanvas.RowCount -= int.Parse(res.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);// Resetting the design canvas row count
                    }
                    Canvas.SetTop(_adornerBorder, _Adornertop); //Sets the top of the adornment border                
                }
            }
            disableRemoveNoOfRows = false;
        }
    }
}
