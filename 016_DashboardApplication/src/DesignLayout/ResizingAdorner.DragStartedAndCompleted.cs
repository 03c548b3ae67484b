/*
 * Handles the start of a thumb drag and the end of a top-edge resize for the selected dashboard
 * widget on a tile-based design canvas. Thumb_DragStarted saves the widget's size, canvas
 * position, spans and starting tile into fields, and topMiddle_DragCompleted reads them back. The
 * completion handler finds the tile under the cursor, works out the new row span, checks it
 * against per-control-type minimums, and queues row, span, top, tile-detail and size commands
 * through DashboardCommandManagerInformation before calling Execute on the shared command field.
 * It then switches the container's title, icon and clear-filter visibility by the resulting
 * height, and logs tile positions when debug logging is on.
 */
using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Brushes = System.Windows.Media.Brushes;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.DesignLayout
{
    /// <summary>
    /// Class for thumb and rectangle surrounding and placed within a adorner element
    /// </summary>
    internal partial class ResizingAdorner : Adorner
    {
			/// <summary>
			/// Runs when the top-middle thumb is released; several rejection paths return early,
			/// which skips command execution, the visibility update, logging and the clearing of
			/// _oldTitleInformation.
			/// </summary>
			void topMiddle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (SelectedDashboardItem != null)
            {
                // Starts as the current height; later branches overwrite it, and it feeds the
                // final FrameworkElementSizeChangedCommand.
                double height = SelectedDashboardItem.Height;
                this.CollapseResizingRectangles(Visibility.Visible, _topMiddle);
                // Becomes true only when no tile could be resolved, which skips the block that
                // reads tileInfo.Row.
                bool canSet = false;
                // Stays -1 until the boundary branch, so that branch always takes its row and top
                // from _boundryTileInfo.
                int tochangeRow = -1;

                _adornerBorder.Visibility = Visibility.Visible;
                _positioningBorder.Visibility = Visibility.Collapsed;
                _adornerBorder.BorderThickness = new Thickness(1);
                _adornerBorder.BorderBrush = (new BrushConverter()).ConvertFrom("#FF35C8EF") as SolidColorBrush;
                _positioningBorder.Visibility = System.Windows.Visibility.Collapsed;
                int row = Grid.GetRow(SelectedDashboardItem);
                int colSpan = 3;
                this.showThump(true);
                // Cursor position relative to the design canvas, used to find the tile the top
                // edge was dragged to.
                System.Windows.Point cursorPos = Mouse.GetPosition(this._designCanvas);
                TileInformation tileInfo = this._designCanvas.GetTileInformation(cursorPos);

                // When no tile is found at the cursor, retry with the point shifted right by
                // _adjustingPoint.
                if (tileInfo == null)
                {
                    cursorPos.X = cursorPos.X + _adjustingPoint;
                    tileInfo = this._designCanvas.GetTileInformation(cursorPos);
                }
                // If both lookups fail, fall back to the stored _oldTitleInformation.
                if (tileInfo == null && _oldTitleInformation != null)
                {
                    tileInfo = _oldTitleInformation;
                }
                if (tileInfo != null)
                {
                    //if equal to previous location, do nothing
                    if (this._initialTileInfo != null && tileInfo.IsEqual(_initialTileInfo))
                    {
                        return;
                    }
                    int rowSpan = 1;
                    //if current row element and new widget location element column and row span equal to same 
                    if (this._designCanvas.HasElementOnTop(tileInfo.Row, row, Grid.GetColumn(SelectedDashboardItem),
                        Grid.GetColumnSpan(SelectedDashboardItem), SelectedDashboardItem.Name))
                    {
                        //resetting the widget height and top position
                        SelectedDashboardItem.Height = Grid.GetRowSpan(SelectedDashboardItem) * this._designCanvas.TileHeight;
                        height = SelectedDashboardItem.Height;
                        Canvas.SetTop(SelectedDashboardItem, this._top);
                    }
                    else if (this._designCanvas.HasElementOnBottom(tileInfo.Row, row, Grid.GetColumn(SelectedDashboardItem),
                                       Grid.GetColumnSpan(SelectedDashboardItem), SelectedDashboardItem.Name))
                    {
                        return;
                    }
                    else
                    {
                        //if hight and col is greater than 0 and placing another widget properly
                        rowSpan = (Grid.GetRow(SelectedDashboardItem) - tileInfo.Row + Grid.GetRowSpan(SelectedDashboardItem));
                        // Same arithmetic on columns, using the column of the target tile.
                        colSpan = (Grid.GetColumn(SelectedDashboardItem) - tileInfo.Column + Grid.GetColumnSpan(SelectedDashboardItem));
                        // Items that are not DashboardControlsContainer are treated as Label;
                        // containers must hold a DashboardDataControl as Content for this cast
                        // chain to work.
                        string controlType = (SelectedDashboardItem is DashboardControlsContainer) ?
                        ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";

                        // By operator precedence this is (positive rows, at least two columns and
                        // a filter combo, date picker or range slider) or (a Label with positive
                        // rows and either more than one row or at least one column).
                        if (rowSpan > 0 && colSpan >= 2 && (controlType == ControlTypeConstants.EjFilterCombo || controlType == ControlTypeConstants.EjDatePicker ||
                            controlType == ControlTypeConstants.EjRangeSlider) || (controlType == ControlTypeConstants.Label && rowSpan > 0 && (rowSpan > 1 || colSpan >= 1)))
                        {
                            // Each accepted branch queues the same four commands in the same
                            // order: row, row span, top, tile details.
                            DashboardCommandManagerInformation.SetCommand(new SetRowCommand(SelectedDashboardItem, tileInfo.Row, _designCanvas)); 
                            DashboardCommandManagerInformation.SetCommand(new SetRowSpanCommand(SelectedDashboardItem, rowSpan > 0 ? rowSpan : 1, _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(new SetTopCommand(SelectedDashboardItem, tileInfo.Top, _designCanvas));
                            // UpdateTileDetailsCommand is given the unclamped rowSpan, which is
                            // always greater than 0 in this branch.
                            DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(SelectedDashboardItem, tileInfo.Row, Grid.GetColumn(SelectedDashboardItem),
                                Grid.GetColumnSpan(SelectedDashboardItem), rowSpan, _designCanvas)); 
                            // The new height is whole tiles, e.g. rowSpan 4 with TileHeight 50
                            // gives 200.
                            height = ((rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight);
                        }
                        else if (rowSpan > 1 && colSpan >= 2 && (controlType == ControlTypeConstants.EjRangeNavigator || controlType == ControlTypeConstants.EjListBox || controlType == ControlTypeConstants.EjCheckBox
                            || controlType == ControlTypeConstants.EjRadioButton || controlType == ControlTypeConstants.EjGauge || controlType == ControlTypeConstants.CustomWidget || controlType == ControlTypeConstants.EjCard))
                        {
                            DashboardCommandManagerInformation.SetCommand(new SetRowCommand(SelectedDashboardItem, tileInfo.Row, _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(new SetRowSpanCommand(SelectedDashboardItem, rowSpan > 0 ? rowSpan : 1, _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(new SetTopCommand(SelectedDashboardItem, tileInfo.Top, _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(SelectedDashboardItem, tileInfo.Row, Grid.GetColumn(SelectedDashboardItem), Grid.GetColumnSpan(SelectedDashboardItem),
                                rowSpan, _designCanvas));
                            height = ((rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight);
                        }
                        else if (rowSpan > 0 && colSpan > 0 && (controlType == ControlTypeConstants.Image || controlType == ControlTypeConstants.Label))
                        {
                            DashboardCommandManagerInformation.SetCommand(new SetRowCommand(SelectedDashboardItem, tileInfo.Row, _designCanvas));

                            DashboardCommandManagerInformation.SetCommand(new SetRowSpanCommand(SelectedDashboardItem, rowSpan > 0 ? rowSpan : 1, _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(new SetTopCommand(SelectedDashboardItem, tileInfo.Top, _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(SelectedDashboardItem, tileInfo.Row, Grid.GetColumn(SelectedDashboardItem), Grid.GetColumnSpan(SelectedDashboardItem),
                                rowSpan, _designCanvas));

                            height = ((rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight);
                        }

                        else if (rowSpan > 2)
                        {

                            DashboardCommandManagerInformation.SetCommand(new SetRowCommand(SelectedDashboardItem, tileInfo.Row, _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(new SetRowSpanCommand(SelectedDashboardItem, rowSpan > 0 ? rowSpan : 1, _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(new SetTopCommand(SelectedDashboardItem, tileInfo.Top, _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(SelectedDashboardItem, tileInfo.Row, Grid.GetColumn(SelectedDashboardItem), Grid.GetColumnSpan(SelectedDashboardItem),
                                rowSpan, _designCanvas));

                            height = ((rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight);
                        }
                        else if (_boundryTileInfo != null)
                        {
                            // Filter-style controls, Labels and Images cannot shrink to zero or
                            // fewer rows.
                            if (rowSpan <= 0)
                            {
                                if (controlType == ControlTypeConstants.EjFilterCombo || controlType == ControlTypeConstants.EjDatePicker || controlType == ControlTypeConstants.EjRangeSlider || controlType == ControlTypeConstants.Label || controlType == ControlTypeConstants.Image)
                                {
                                    return;
                                }
                            }
                            // List-style controls, gauges and custom widgets cannot go to one row
                            // or fewer.
                            if (rowSpan <= 1)
                            {
                                if (controlType == ControlTypeConstants.EjRangeNavigator || controlType == ControlTypeConstants.EjListBox || controlType == ControlTypeConstants.EjCheckBox || controlType == ControlTypeConstants.EjRadioButton || controlType == ControlTypeConstants.EjGauge || controlType == ControlTypeConstants.CustomWidget)
                                {
                                    return;
                                }
                            }
                            // Types in none of the listed groups need at least three rows.
                            if (rowSpan < 3 && controlType != ControlTypeConstants.EjGauge && controlType != ControlTypeConstants.CustomWidget && controlType != ControlTypeConstants.EjFilterCombo && controlType != ControlTypeConstants.EjDatePicker && controlType != ControlTypeConstants.EjRangeSlider && controlType != ControlTypeConstants.Label && controlType != ControlTypeConstants.EjRangeNavigator && controlType != ControlTypeConstants.EjListBox && controlType != ControlTypeConstants.EjCheckBox && controlType != ControlTypeConstants.EjRadioButton && controlType != ControlTypeConstants.Image)
                            {
                                return;
                            }
                            // Top defaults to 0 but is always replaced here, because tochangeRow
                            // is still -1 on this path.
                            double topSet = 0;
                            if (tochangeRow == -1)
                            {
                                tochangeRow = _boundryTileInfo.Row;
                                topSet = _boundryTileInfo.Top;
                            }

                            DashboardCommandManagerInformation.SetCommand(new SetRowCommand(SelectedDashboardItem, tochangeRow, _designCanvas));
                            // Unlike the other branches, rowSpan is not clamped to 1 here.
                            DashboardCommandManagerInformation.SetCommand(new SetRowSpanCommand(SelectedDashboardItem, rowSpan, _designCanvas));
                            DashboardCommandManagerInformation.SetCommand(new SetTopCommand(SelectedDashboardItem, topSet, _designCanvas));
                            // The tile details are recorded with the same rowSpan that
                            // SetRowSpanCommand receives.
                            DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(SelectedDashboardItem, tochangeRow, Grid.GetColumn(SelectedDashboardItem), Grid.GetColumnSpan(SelectedDashboardItem), rowSpan, _designCanvas));
                            // Height follows the unclamped span, e.g. rowSpan 2 with TileHeight 50
                            // gives 100.
                            height = rowSpan * _designCanvas.TileHeight;
                            // Cleared so a later drag does not reuse this boundary tile.
                            _boundryTileInfo = null;
                        }
                    }
                }
                else
                {
                    // Without any tile, no size command is queued, but command.Execute still runs
                    // below.
                    canSet = true;
                }

                // A second validation on a span recomputed from the current Grid row and span
                // before the size command is queued.
                if (!canSet)
                {
                    //calculating current row span and control type
                    int rowSpan = (Grid.GetRow(SelectedDashboardItem) - tileInfo.Row + Grid.GetRowSpan(SelectedDashboardItem));
                    string controlType = (SelectedDashboardItem is DashboardControlsContainer) ?
                    ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";

                    // When the designer reports a filter widget, spans of zero or less are
                    // rejected for the filter combo, date picker, range slider and Label cases.
                    if (rowSpan <= 0 && (((MainWindow)Application.Current.MainWindow).DashboardDesigner.IsFilterWidget(controlType)))
                    {
                        switch (controlType)
                        {
                            case ControlTypeConstants.EjFilterCombo:
                            case ControlTypeConstants.EjDatePicker:
                            case ControlTypeConstants.EjRangeSlider:
                            case ControlTypeConstants.Label:
                            return;
                        }
                    }
                    // List-style controls need at least one row.
                    if (rowSpan < 1)
                    {
                        switch (controlType)
                        {
                            case ControlTypeConstants.EjRangeNavigator:
                            case ControlTypeConstants.EjListBox:
                            case ControlTypeConstants.EjCheckBox:
                            case ControlTypeConstants.EjRadioButton:
                            return;
                        }
                    }
                    // Below two rows only the listed types continue; any other type, such as a
                    // gauge or custom widget, returns here.
                    if (rowSpan < 2)
                    {
                        switch (controlType)
                        {
                            case ControlTypeConstants.EjCard:
                            case ControlTypeConstants.Image:
                            case ControlTypeConstants.EjRangeNavigator:
                            case ControlTypeConstants.EjListBox:
                            case ControlTypeConstants.EjCheckBox:
                            case ControlTypeConstants.EjRadioButton:
                            case ControlTypeConstants.EjFilterCombo:
                            case ControlTypeConstants.EjDatePicker:
                            case ControlTypeConstants.EjRangeSlider:
                            case ControlTypeConstants.Label:
                            break;
                            default:
                            return;
                        }
                    }
                    // Corrects the height for the adjusting offset in screen-scaled units, e.g.
                    // height 200, _adjustingPoint 5 and FitToScreenTransform 1 give 200 - 5 + 0.9
                    // = 195.9.
                    height = height - (_adjustingPoint * this._designCanvas.FitToScreenTransform) + 0.9 * _designCanvas.FitToScreenTransform;
                    // The width is passed unchanged, so only the height changes.
                    DashboardCommandManagerInformation.SetCommand(new FrameworkElementSizeChangedCommand(height, SelectedDashboardItem.Width, SelectedDashboardItem, _designCanvas));
                }
                // Runs the shared command even when canSet skipped the size command.
                command.Execute();
                // End position relative to the widget, passed with the drag deltas and the
                // selected control's size to the canvas auto-drag notification.
                System.Windows.Point endPosition = Mouse.GetPosition(this.SelectedDashboardItem);
                _designCanvas.NotifyScrollViewerAutoDrag(endPosition.X, endPosition.Y, this._designCanvas.SelectedControl.Width, this._designCanvas.SelectedControl.Height, e.VerticalChange, e.HorizontalChange);
                // Cleared so the next drag cannot fall back to this tile.
                _oldTitleInformation = null;
                string control = (SelectedDashboardItem is DashboardControlsContainer) ?
                ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                DashboardControlsContainer dashboardControlsContainer = SelectedDashboardItem as DashboardControlsContainer;
                if (dashboardControlsContainer != null)
                {
                    // Row count used for the visibility thresholds; stays 1 when no tile was
                    // found, giving a single tile height.
                    int height1 = 1;
                    if (tileInfo != null)
                        height1 = Grid.GetRow(SelectedDashboardItem) - tileInfo.Row + Grid.GetRowSpan(SelectedDashboardItem);
                    // Short filter controls show only the icon, e.g. one row with TileHeight 50
                    // gives 50, under the 60 threshold.
                    if (((height1 * _designCanvas.TileHeight) < 60 && (control == ControlTypeConstants.EjFilterCombo || control == ControlTypeConstants.EjDatePicker || control == ControlTypeConstants.EjRangeSlider)))
                    {
                        dashboardControlsContainer.IsIconVisible = System.Windows.Visibility.Visible;
                        dashboardControlsContainer.IsTitleGridVisible = System.Windows.Visibility.Collapsed;
                        dashboardControlsContainer.IsClearFilterVisible = System.Windows.Visibility.Collapsed;
                        dashboardControlsContainer.IsTitleIconVisible = System.Windows.Visibility.Collapsed;
                    }
                    else if (((height1 * _designCanvas.TileHeight) < 90 && (control == ControlTypeConstants.EjCheckBox || control == ControlTypeConstants.EjListBox || control == ControlTypeConstants.EjRadioButton || control == ControlTypeConstants.EjRangeNavigator)))
                    {
                        dashboardControlsContainer.IsIconVisible = System.Windows.Visibility.Collapsed;
                        dashboardControlsContainer.IsTitleGridVisible = System.Windows.Visibility.Collapsed;
                        dashboardControlsContainer.IsTitleIconVisible = System.Windows.Visibility.Visible;
                        dashboardControlsContainer.IsClearFilterVisible = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        dashboardControlsContainer.IsIconVisible = System.Windows.Visibility.Collapsed;
                        dashboardControlsContainer.IsTitleGridVisible = System.Windows.Visibility.Visible;
                        dashboardControlsContainer.IsTitleIconVisible = System.Windows.Visibility.Collapsed;
                        dashboardControlsContainer.IsClearFilterVisible = System.Windows.Visibility.Visible;
                    }
                }
                // Tile positions are added to the logger's parameter dictionary before LogEvent,
                // and only when debug logging is enabled.
                if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                {
                    if (this._initialTileInfo != null)
                    {
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Initial tile Row", this._initialTileInfo.Row.ToString());
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Initial tile Column", this._initialTileInfo.Column.ToString());
                    }
                    if (tileInfo != null)
                    {
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Current tile Row", tileInfo.Row.ToString());
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Current tile Column", tileInfo.Column.ToString());
                    }
                    DesignerLogManager.EventLogger.LogEvent("Widget resized:topMiddle_DragCompleted", DesignerLogManager.EventLogger.Module.DesignCanvas);
                }
            }
        }

        /// <summary>
        /// Shared start handler for the resize thumbs; the values it saves are what the completion
        /// handlers compare against or restore.
        /// </summary>
        void Thumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            if (SelectedDashboardItem != null)
            {
                this._backupHeight = SelectedDashboardItem.Height;
                this._backupWidth = SelectedDashboardItem.Width;
                // Saved top position, restored by topMiddle_DragCompleted when an element on top
                // blocks the resize.
                this._top = Canvas.GetTop(SelectedDashboardItem);
                this._left = Canvas.GetLeft(SelectedDashboardItem);
                this._initialColSpan = Grid.GetColumnSpan(SelectedDashboardItem);
                this._initialRowSpan = Grid.GetRowSpan(SelectedDashboardItem);
                System.Windows.Point position = Mouse.GetPosition(this._designCanvas);
                // Starting tile; the completion handler skips the resize when it ends on this same
                // tile.
                this._initialTileInfo = this._designCanvas.GetTileInformation(position);
                FrameworkElement element = sender as FrameworkElement;
                // When the press point is not on a tile, nudge it by _adjustingPoint on both axes,
                // toward the inside of the widget on the thumb's edge axis (e.g. RightMiddle moves
                // left, TopMiddle moves down), then look again.
                if (this._initialTileInfo == null && element != null)
                {
                    switch (element.Name)
                    {
                        case "RightMiddle":
                            position.X = position.X - _adjustingPoint;
                            position.Y = position.Y + _adjustingPoint;
                            break;
                        case "LeftMiddle":
                            position.X = position.X + _adjustingPoint;
                            position.Y = position.Y + _adjustingPoint;
                            break;
                        case "TopMiddle":
                            position.Y = position.Y + _adjustingPoint;
                            position.X = position.X - _adjustingPoint;
                            break;
                        case "BottomMiddle":
                            position.Y = position.Y - _adjustingPoint;
                            position.X = position.X - _adjustingPoint;
                            break;
                        case "TopLeft":
                            position.X = position.X + _adjustingPoint;
                            position.Y = position.Y + _adjustingPoint;
                            break;
                        case "TopRight":
                            position.X = position.X - _adjustingPoint;
                            position.Y = position.Y + _adjustingPoint;
                            break;
                        case "BottomLeft":
                            position.X = position.X + _adjustingPoint;
                            position.Y = position.Y - _adjustingPoint;
                            break;
                        case "BottomRight":
                            position.X = position.X - _adjustingPoint;
                            position.Y = position.Y - _adjustingPoint;
                            break;
                    }
                    // Can still be null; a thumb name not matched above leaves the point
                    // unchanged, so this repeats the first lookup.
                    this._initialTileInfo = this._designCanvas.GetTileInformation(position);
                }
            }
        }

        /// <summary>
        /// Handles the DragStarted event of the movingThumb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DragStartedEventArgs"/> instance containing the event data.</param>
        void movingThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            // Starting a move clears the resize start tile, so the equality check in the
            // completion handler is skipped until a resize drag sets it again.
            if (SelectedDashboardItem != null)
            {
                _initialTileInfo = null;
                this._topPosition = Canvas.GetTop(SelectedDashboardItem);
                this._leftPostion = Canvas.GetLeft(SelectedDashboardItem);
            }
        }
        /// <summary>
        /// Keeps the adorner border shown and makes the positioning border visible but transparent
        /// in both border and fill.
        /// </summary>
        private void ResetPositioningBorder()
        {
            _adornerBorder.Visibility = Visibility.Visible;
            _positioningBorder.BorderBrush = Brushes.Transparent;
            _positioningBorder.Background = Brushes.Transparent;
            _positioningBorder.Visibility = Visibility.Visible;
        }

    }
}
