/*
 * Draws the selection frame over a widget on the grid design canvas. It adds a selection border, a
 * tile-snapped positioning preview border, one move thumb, seven resize thumbs and, for some
 * widget types, a settings button. The constructor builds these visuals and wires each thumb's
 * drag events. The bottom-left drag handler finds the tile under the mouse and works out the
 * proposed row and column spans from the widget's grid position. It turns the preview #ff0000 when
 * the spans are below the widget type's minimum or would overlap another element, scrolls the
 * view, and adds rows when the mouse goes past the canvas bottom. Fields such as
 * _oldTitleInformation, _previousPosition and _renderingRows carry state from one drag delta to
 * the next.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System;
using System.ComponentModel;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Commands;
using System.Windows.Controls.Ribbon;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using DashboardApplication.Model;
using ICSharpCode.AvalonEdit.Document;
using System.Windows.Threading;
using DashboardApplication.Model.DashboardCommandManager;

namespace DashboardApplication.DesignLayout
{
    internal partial class ResizingAdorner : Adorner
    {
        /// <summary>
        /// Follows the raw, unsnapped drag size; during a bottom-left drag its brush is switched to
        /// #b7b7b7.
        /// </summary>
        private readonly Border _adornerBorder;
        /// <summary>
        /// Shows the tile-aligned size the widget would take; its brush is reset to #FF35C8EF on
        /// each drag delta and set to #ff0000 when a check rejects the placement.
        /// </summary>
        private readonly Border _positioningBorder;
        private readonly Thumb _bottomLeft;
        private readonly Thumb _bottomMiddle;
        private readonly Thumb _bottomRight;
        /// <summary>
        /// Supplies the selected control, tile sizes, tile lookup and scroll viewer; styles are
        /// looked up through its DesignPanel ancestor.
        /// </summary>
        private readonly GridCanvas _designCanvas;
        private readonly Thumb _leftMiddle;
        private readonly Thumb _movingRectangle;
        private readonly Thumb _rightMiddle;
        private readonly Button _settingsButton;
        private readonly Thumb _topLeft;
        private readonly Thumb _topMiddle;
        /// <summary>
        /// Holds the borders and the optional button; VisualChildrenCount reports its count.
        /// </summary>
        private readonly VisualCollection _visualChildren;
        /// <summary>
        /// Last tile found under the mouse; used when GetTileInformation returns null so the
        /// preview keeps its last size.
        /// </summary>
        private TileInformation _oldTitleInformation;

        private TileInformation _boundryTileInfo;
        private double _backupHeight;
        private double _backupWidth;
        private double _left;
        private double _leftPostion;
        private double? _maxHeight;
        private double? _maxWidth;
        private double _top;
        private double _topPosition;
        /// <summary>
        /// Added to the widget's current column to form the span limit passed to
        /// HasElementOnBottomLeft.
        /// </summary>
        private int _initialColSpan;
        private int _initialRowSpan;
        private TileInformation _initialTileInfo;
        /// <summary>
        /// Subtracted from each preview dimension after scaling by FitToScreenTransform, and 0.9
        /// scaled the same way is added back, so the net shrink is 9.1 units per axis.
        /// </summary>
        internal const double _adjustingPoint = 10;
        /// <summary>
        /// The tile lookup runs only when the mouse is more than this many units right of the
        /// canvas left edge and above the canvas bottom.
        /// </summary>
        internal const double _adjustingMargin = 5;
        /// <summary>
        /// Screen DPI multiplied by 1.042 and rounded, set once in the constructor.
        /// </summary>
        private double _scalingFactorX;
        private double _scalingFactorY;
        /// <summary>
        /// Mouse Y relative to the item at the last auto-scroll; 0 means unset, so the next drag
        /// delta seeds it.
        /// </summary>
        internal double _previousPosition;
        internal double tempposition;
        internal bool _resizeCompleted = false;
        private bool _widgetAdornerSize;
        /// <summary>
        /// Stops a second background row render from starting while one is running;
        /// RunWorkerCompleted clears it.
        /// </summary>
        private bool _renderingRows;
        private DashboardCommandManagerInformation command = new DashboardCommandManagerInformation();
        #region Constructor

        /// <summary>
        /// The adorned element is cast to several widget types only to choose which settings button
        /// to add. Visual children are then created in a fixed order: borders, move thumb, resize
        /// thumbs, button.
        /// </summary>
        public ResizingAdorner(UIElement adornedElement, GridCanvas gridCanvas,bool WidgetAdornerTouchs) : base(adornedElement)
        {
            DashboardControlsContainer container = adornedElement as DashboardControlsContainer;
            WidgetAdornerTouch = WidgetAdornerTouchs;

            _scalingFactorX = 0;
            _scalingFactorY = 0;
            // A Graphics object for handle zero gives the desktop DPI. At 96 DPI, 96 × 1.042 =
            // 100.032, which rounds to 100.
            System.Drawing.Graphics graphics =System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero);
            double scaleFactor = 1.042;
            _scalingFactorX = Math.Round(graphics.DpiX * scaleFactor);
            _scalingFactorY = Math.Round(graphics.DpiY * scaleFactor);
            DashboardImage image = adornedElement as DashboardImage;
            DashboardLabel dashboardLabel = adornedElement as DashboardLabel;
            DashboardEjFilterComboBox ejComboBox = adornedElement as DashboardEjFilterComboBox;
            DashboardEjDatePicker ejDatePicker = adornedElement as DashboardEjDatePicker;
            DashboardEjRangeSlider rangeSlider = adornedElement as DashboardEjRangeSlider;
            _designCanvas = gridCanvas;
            // Must exist before any Add call below, and it parents the visuals to this adorner.
            _visualChildren = new VisualCollection(this);

            // Runs before the borders and thumbs are created, and again on every bottom-left drag
            // delta.
            FindDistances();

            _adornerBorder = new Border
            {
                BorderBrush = (Brush)new BrushConverter().ConvertFrom("#FF05B2E8"),
                BorderThickness = new Thickness(1),
                Background = null

            };
            _positioningBorder = new Border
            {
                BorderBrush = (Brush)new BrushConverter().ConvertFrom("#FF35C8EF"),
                BorderThickness = new Thickness(1.25),
                Background = null
            };
            // The borders are added first, so the button, added last, draws above them.
            _visualChildren.Add(_adornerBorder);
            _visualChildren.Add(_positioningBorder);

            // Passing by ref lets the builders assign these readonly fields, which is allowed only
            // inside the constructor.
            BuildMovingRectThumb(ref _movingRectangle, Cursors.SizeAll);
            BuildAdornerCorner(ref _bottomRight, "BottomRight", Cursors.SizeNWSE, WidgetAdornerTouch);
            BuildAdornerCorner(ref _bottomMiddle, "BottomMiddle", Cursors.SizeNS, WidgetAdornerTouch);
            BuildAdornerCorner(ref _rightMiddle, "RightMiddle", Cursors.SizeWE, WidgetAdornerTouch);
            BuildAdornerCorner(ref _leftMiddle, "LeftMiddle", Cursors.SizeWE, WidgetAdornerTouch);
            BuildAdornerCorner(ref _bottomLeft, "BottomLeft", Cursors.SizeNESW, WidgetAdornerTouch);
            BuildAdornerCorner(ref _topLeft, "TopLeft", Cursors.SizeNWSE, WidgetAdornerTouch);
            BuildAdornerCorner(ref _topMiddle, "TopMiddle", Cursors.SizeNS, WidgetAdornerTouch);


            // Every resize thumb shares Thumb_DragStarted but has its own DragDelta and
            // DragCompleted handler.
            _bottomMiddle.DragStarted += Thumb_DragStarted;
            _bottomMiddle.DragDelta += HandleBottomMiddleDrag;
            _bottomMiddle.DragCompleted += bottomMiddle_DragCompleted;

            _bottomRight.DragStarted += Thumb_DragStarted;
            _bottomRight.DragDelta += HandleBottomRight;
            _bottomRight.DragCompleted += bottomRight_DragCompleted;

            _rightMiddle.DragStarted += Thumb_DragStarted;
            _rightMiddle.DragDelta += HandleRightMiddle;
            _rightMiddle.DragCompleted += rightMiddle_DragCompleted;

            // Only the move thumb is null-checked; the seven resize thumbs are dereferenced
            // directly.
            if (null != _movingRectangle)
            {
                _movingRectangle.DragStarted += movingThumb_DragStarted;
                _movingRectangle.DragDelta += movingThumb_Drag;
                _movingRectangle.DragCompleted += movingThumb_DragCompleted;

            }

            _topMiddle.DragStarted += Thumb_DragStarted;
            _topMiddle.DragDelta += HandleTopMiddleDrag;
            _topMiddle.DragCompleted += topMiddle_DragCompleted;

            _topLeft.DragStarted += Thumb_DragStarted;
            _topLeft.DragDelta += HandleTopLeftDrag;
            _topLeft.DragCompleted += topLeft_DragCompleted;

            _leftMiddle.DragStarted += Thumb_DragStarted;
            _leftMiddle.DragDelta += HandleLeftMiddleDrag;
            _leftMiddle.DragCompleted += leftMiddle_DragCompleted;

            _bottomLeft.DragStarted += Thumb_DragStarted;
            _bottomLeft.DragDelta += HandleBottomLeftDrag;
            _bottomLeft.DragCompleted += bottomLeft_DragCompleted;
            // Left mouse presses on the adorner go first to the canvas's handler, in the preview
            // phase.
            this.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(_designCanvas.resizingAdorner_PreviewMouseLeftButtonDown);

            // Containers and the combo box, date picker and range slider filters get the configure
            // style. Labels get the edit style and images get the browse style, and all three
            // buttons run ConfigureData. Any other element gets no button, so _settingsButton can
            // stay null.
            if (container != null || rangeSlider != null || ejComboBox != null || ejDatePicker != null)
            {
                _settingsButton = new Button();
                _settingsButton.ToolTip = ResourceWrapper.WidgetSettings;
                // The style lookup goes through the DesignPanel ancestor of the canvas, so the
                // canvas must already sit inside a DesignPanel when the adorner is built.
                _settingsButton.Style = (Style)FindParent<DesignPanel>(_designCanvas).FindResource("ConfigureButtonStyle");
                _settingsButton.Command = DashboardCommands.ConfigureData;
                _visualChildren.Add(_settingsButton);
            }

            else if(dashboardLabel!=null)
            {
                _settingsButton = new Button();
                _settingsButton.ToolTip = ResourceWrapper.PropertiesWindowHeaderTextEditLabel;
                _settingsButton.Style = (Style)FindParent<DesignPanel>(_designCanvas).FindResource("EditButtonStyle");
                _settingsButton.Command = DashboardCommands.ConfigureData;
                _visualChildren.Add(_settingsButton);
            }
            else if (image != null)
            {
                _settingsButton = new Button();
                _settingsButton.ToolTip = "Browse Image";
                _settingsButton.Style = (Style)FindParent<DesignPanel>(_designCanvas).FindResource("BrowseButtonStyle");
                _settingsButton.Command = DashboardCommands.ConfigureData;
                _visualChildren.Add(_settingsButton);
            }
        }

        #endregion

        #region Common Methods

        /// <summary>
        /// Method which collapse the resizing rectangles.
        /// </summary>
        /// <param name="_visiblity">
        /// The visiblity.
        /// </param>
        /// <param name="_selectedThump">
        /// The selected thump.
        /// </param>
        internal void CollapseResizingRectangles(Visibility _visiblity, Thumb _selectedThump = null)
        {
            // The button may be null for widgets that got none in the constructor.
            if (_settingsButton != null)
            {
                _settingsButton.Visibility = _visiblity;
            }
            // The thumb being dragged stays visible while every other resize thumb takes the given
            // visibility. For example, (Collapsed, _bottomLeft) hides the other six and the button
            // but leaves bottom-left shown. The move thumb is not touched.
            _rightMiddle.Visibility = _selectedThump == _rightMiddle ? Visibility.Visible : _visiblity;
            _bottomRight.Visibility = _selectedThump == _bottomRight ? Visibility.Visible : _visiblity;
            _bottomMiddle.Visibility = _selectedThump == _bottomMiddle ? Visibility.Visible : _visiblity;
            _bottomLeft.Visibility = _selectedThump == _bottomLeft ? Visibility.Visible : _visiblity;
            _leftMiddle.Visibility = _selectedThump == _leftMiddle ? Visibility.Visible : _visiblity;
            _topLeft.Visibility = _selectedThump == _topLeft ? Visibility.Visible : _visiblity;
            _topMiddle.Visibility = _selectedThump == _topMiddle ? Visibility.Visible : _visiblity;
            // Only the dragged thumb changes style: the collapsed style while others are hidden,
            // and the normal style when they come back.
            if (_selectedThump != null)
            {
                if (_visiblity == Visibility.Collapsed)
                {
                    _selectedThump.Style = (Style)FindParent<DesignPanel>(_designCanvas).FindResource("ResizingThumbStyleCollapsed");
                }
                else
                {
                    _selectedThump.Style = (Style)FindParent<DesignPanel>(_designCanvas).FindResource("ResizingThumbStyle");
                }

            }
        }

        #endregion

        #region Properties



        /// <summary>
        /// Reads the canvas's current selection, not AdornedElement, so it throws when nothing is
        /// selected; callers check SelectedDashboardItem first.
        /// </summary>
        internal double ControlHeight
        {
            get { return SelectedDashboardItem.Height; }
        }

        public double ControlWidth
        {
            get { return SelectedDashboardItem.Width; }
        }

        /// <summary>
        /// Returns null only when there is no canvas; otherwise it returns whatever the canvas
        /// reports as selected, which may itself be null.
        /// </summary>
        public FrameworkElement SelectedDashboardItem
        {
            get
            {
                if (_designCanvas != null)
                {
                    return _designCanvas.SelectedControl;

                }
                return null;
            }
        }

        protected override int VisualChildrenCount
        {
            get { return _visualChildren.Count; }
        }



        #endregion

        #region Thumb Methods


        /// <summary>
        /// Runs on each drag delta of the bottom-left thumb. It resizes the grey frame by the raw
        /// mouse change, then snaps a preview to the tile under the mouse, validates its spans, and
        /// grows the canvas when the mouse passes the bottom.
        /// </summary>
        private void HandleBottomLeftDrag(object sender, DragDeltaEventArgs e)
        {
            // With more than one control selected, or none, the drag delta does nothing.
            if (_designCanvas.TotalSelectedControl.Count <= 1 && SelectedDashboardItem != null)
            {

                FindDistances();
                CollapseResizingRectangles(Visibility.Collapsed, _bottomLeft);
                _positioningBorder.Visibility = Visibility.Visible;
                // Both brushes are reset on each delta, so #ff0000 only reflects checks made in
                // this delta.
                _adornerBorder.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#b7b7b7");
                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#FF35C8EF");
                double width = ControlWidth;
                double height = ControlHeight;

                // The drag height grows by the vertical change unless the result would fall below
                // MinHeight. For example, height 200, change -30 and MinHeight 100 give 170.
                if ((height + e.VerticalChange) >= MinHeight)
                {
                    height += e.VerticalChange;
                }
                double top = Canvas.GetTop(SelectedDashboardItem);
                // Clamps the bottom edge to _maxHeight. For example, top 400, height 300 and
                // maximum 600 give height 200.
                if (_maxHeight.HasValue && ((top + height) > _maxHeight.Value))
                {
                    height = (_maxHeight.Value - top);
                }
                // The left edge moves, so a leftward change (negative) widens the frame. A change
                // of -20 adds 20, unless the result would go below MinWidth.
                if ((width - e.HorizontalChange) >= MinWidth)
                {
                    width -= e.HorizontalChange;
                }
                // The x offset equals the horizontal change, so the left edge tracks the mouse
                // while the right edge stays put.
                _adornerBorder.Arrange(new Rect(e.HorizontalChange, 0, width, height));
                // The canvas-relative point drives the tile lookup, and the item-relative Y drives
                // scroll detection.
                var currentMousePoint = Mouse.GetPosition(_designCanvas);
                var adornedControlPosition = Mouse.GetPosition(SelectedDashboardItem);

                tempposition = adornedControlPosition.Y;

                if (_previousPosition == 0)
                {
                    _previousPosition = tempposition;
                }

                var infromationOnBottomLeft = default(TileInformation);
                // The lookup is skipped near the left edge and the bottom margin. Past the bottom,
                // the block further down handles the mouse.
                if (currentMousePoint.X > _adjustingMargin && currentMousePoint.Y < (_designCanvas.Height - _adjustingMargin))
                {
                    infromationOnBottomLeft = _designCanvas.GetTileInformation(currentMousePoint);

                    if (infromationOnBottomLeft == null && _oldTitleInformation != null)
                    {
                        infromationOnBottomLeft = _oldTitleInformation;
                    }
                    if (infromationOnBottomLeft != null)
                    {
                        var initialoffset = _designCanvas.designscroll.VerticalOffset;
                        var currentOffset = adornedControlPosition.Y;
                        // A positive value means the mouse moved up relative to the item since the
                        // last scroll. Scrolling up needs a full tile of movement; scrolling down
                        // needs half a tile. With TileHeight 60 and previous Y 300, a current Y of
                        // 230 gives 70/60 ≥ 1, so the view scrolls up by 20. A current Y of 335
                        // gives 35/60 ≥ 0.5, so it scrolls down by 20.
                        var checkscroll = _previousPosition - currentOffset;
                        var difference = Math.Abs(checkscroll);
                       
                        if (checkscroll > 0 && difference/_designCanvas.TileHeight>=1)
                        {
                            _designCanvas.designscroll.ScrollToVerticalOffset(initialoffset - (_designCanvas.TileHeight / 3));
                            _previousPosition = currentOffset;
                           
                        }
                        else if (checkscroll < 0 && (difference/_designCanvas.TileHeight)>=0.5)
                        {
                            _designCanvas.designscroll.ScrollToVerticalOffset(initialoffset + (_designCanvas.TileHeight / 3));
                            _previousPosition = currentOffset;
                        }
                    }
                    if (infromationOnBottomLeft != null)
                    {
                        _oldTitleInformation = infromationOnBottomLeft;
                        var row = Grid.GetRow(SelectedDashboardItem);
                        var column = Grid.GetColumn(SelectedDashboardItem);
                        // Columns gained to the left. For example, column 4, span 3 and tile
                        // column 2 give colVarition 2 and columnSpan1 5. Item row 1 and tile row 3
                        // give rowSpan 3.
                        var colVarition = column - infromationOnBottomLeft.Column;
                        var columnSpan1 = Grid.GetColumnSpan(SelectedDashboardItem) + colVarition;
                        var columnSpan2 = _initialColSpan + column;
                        var rowSpan = infromationOnBottomLeft.Row - row + 1;
                        double additionalLeft = 0;
                        // Containers report their data control's ControlType; any other selected
                        // element is treated as "Label".
                        var widgetControlType = SelectedDashboardItem is DashboardControlsContainer ? ((SelectedDashboardItem as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                        // The per-type minimums only colour the preview, they do not stop it from
                        // being arranged. Combo box, range slider and date picker filters need at
                        // least 1 row and 3 columns.
                        if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(widgetControlType) && (widgetControlType=="ComboBox" || widgetControlType=="RangeSlider" || widgetControlType=="DatePicker"))
                        {
                            if (rowSpan < 1 || (columnSpan1 < 3 && widgetControlType != ControlTypeConstants.Label))
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                        }
                        else if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(widgetControlType) && (widgetControlType == "RangeNavigator" || widgetControlType == "ListBox" || widgetControlType == "RadioButton" || widgetControlType == "CheckBox") || widgetControlType == "Gauge" || widgetControlType == "CustomWidget" || widgetControlType=="Card")
                        {
                            // Needs at least 2 rows and 3 columns, except Card, which needs only 2
                            // columns. A Card spanning 2 × 2 passes; a Gauge spanning 2 columns
                            // turns the preview #ff0000.
                            if (rowSpan < 2 || columnSpan1 < 2 || (columnSpan1 < 3 && widgetControlType != "Card"))
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                               
                        }
                        else if (widgetControlType == "Image" || widgetControlType == "Label")
                        {
                            if (rowSpan < 1 || columnSpan1 < 1)
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                        }
                        else
                        {
                            // Any other widget type needs at least 3 rows and 3 columns.
                            if (rowSpan < 3 || columnSpan1 < 3)
                            {
                                _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            }
                        }
                        // Both branches recompute the same spans and arrange the same preview. An
                        // overlap only adds the #ff0000 brush, while a non-overlapping drag with
                        // non-positive spans hides the grey frame.
                        if (_designCanvas.HasElementOnBottomLeft(infromationOnBottomLeft.Row, infromationOnBottomLeft.Column, row, columnSpan2, SelectedDashboardItem.Name))
                        {
                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            columnSpan1 = Grid.GetColumn(SelectedDashboardItem) - infromationOnBottomLeft.Column +Grid.GetColumnSpan(SelectedDashboardItem);
                            rowSpan = infromationOnBottomLeft.Row - Grid.GetRow(SelectedDashboardItem) + 1;
                            if (columnSpan1 > 0 && rowSpan > 0)
                            {
                                // A positive offset shifts the preview left of the adorned origin.
                                // For example, item left 200 and tile left 100 start the preview
                                // 100 units to the left.
                                additionalLeft = Canvas.GetLeft(SelectedDashboardItem) - infromationOnBottomLeft.Left;
                                // For example, span 5, TileWidth 50 and transform 1 give 250 - 10
                                // + 0.9 = 240.9.
                                double proposedW = (columnSpan1 > 0 ? columnSpan1 : 1) * _designCanvas.TileWidth;
                                double proposedH = (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight;
                                _positioningBorder.Arrange(new Rect(-additionalLeft, 0, proposedW - _adjustingPoint * _designCanvas.FitToScreenTransform+0.9 * _designCanvas.FitToScreenTransform, proposedH - _adjustingPoint * _designCanvas.FitToScreenTransform +0.9 * _designCanvas.FitToScreenTransform));
                            }
                        }
                        else
                        {
                            
                            columnSpan1 = Grid.GetColumn(SelectedDashboardItem) - infromationOnBottomLeft.Column +Grid.GetColumnSpan(SelectedDashboardItem);
                            rowSpan = infromationOnBottomLeft.Row - Grid.GetRow(SelectedDashboardItem) + 1;
                            if (columnSpan1 > 0 && rowSpan > 0)
                            {
                                additionalLeft = Canvas.GetLeft(SelectedDashboardItem) - infromationOnBottomLeft.Left;
                                double proposedW = (columnSpan1 > 0 ? columnSpan1 : 1) * _designCanvas.TileWidth;
                                double proposedH = (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight;
                                _positioningBorder.Arrange(new Rect(-additionalLeft, 0, proposedW - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform, proposedH - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform));
                            }
                            else
                            {
                                _adornerBorder.Visibility = Visibility.Collapsed;
                            }
                        }
                    }
                    else
                    {
                        // With no current or previous tile, the preview is hidden for this delta.
                        _positioningBorder.Visibility = Visibility.Collapsed;
                    }
                }
                // When the mouse is below the canvas, each delta that lands there adds one tile
                // row, bumps DesignerRowCount and scrolls to the bottom before repeating the tile
                // lookup.
                if (currentMousePoint.X > _adjustingMargin && currentMousePoint.Y > _designCanvas.Height)
                {
                    // While the design is only partly loaded, the preview is marked #ff0000 and at
                    // most one background render is started. It asks for 12 more rows than
                    // TempCanvasRowCount held, and the previous count is saved first.
                    if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded)
                    {
                        _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                        if (!_renderingRows)
                        {
                            _renderingRows = true;
                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.prevCanvasRowCount = (Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount;
                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount =
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount + 12;
                            var rendering = new BackgroundWorker();
                            // The designer is read here, on the UI thread. The DoWork handler runs on
                            // a thread-pool thread, and RenderingWidgets hands the layout to the UI thread.
                            var designer = (Application.Current.MainWindow as MainWindow).DashboardDesigner;
                            rendering.DoWork += (obj,args)=> { designer.RenderingWidgets(designer); };
                        
                            // On completion, the guard is cleared and the row count is capped. For
                            // example, 90 + 12 = 102 rows over a limit of 100 is set back to 100
                            // and ends the partial-load state.
                            rendering.RunWorkerCompleted += (obj, args) => { _renderingRows = false; if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount > GridCanvas.DesignCanvasRowCount) { (Application.Current.MainWindow as MainWindow).DashboardDesigner.TempCanvasRowCount = GridCanvas.DesignCanvasRowCount; (Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded = false; } };
                            rendering.RunWorkerAsync(this); 
                        }
                    }
                    // Growth happens on every such delta, not just when a render starts.
                    _designCanvas.Height = _designCanvas.Height + _designCanvas.TileHeight;
                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount =
                        (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount + 1;
                    (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.ScrollToBttom();


                    // This repeat of the lookup checks only for overlap; the per-type minimum
                    // spans are not applied on this path.
                    infromationOnBottomLeft = _designCanvas.GetTileInformation(currentMousePoint);

                    if (infromationOnBottomLeft == null && _oldTitleInformation != null)
                    {
                        infromationOnBottomLeft = _oldTitleInformation;
                    }
                    if (infromationOnBottomLeft != null)
                    {
                        _oldTitleInformation = infromationOnBottomLeft;
                        var row = Grid.GetRow(SelectedDashboardItem);
                        var column = Grid.GetColumn(SelectedDashboardItem);
                        var colVarition = column - infromationOnBottomLeft.Column;
                        var columnSpan1 = Grid.GetColumnSpan(SelectedDashboardItem) + colVarition;
                        var columnSpan2 = _initialColSpan + column;
                        var rowSpan = infromationOnBottomLeft.Row - row + 1;
                        double additionalLeft = 0;

                       
                        if (_designCanvas.HasElementOnBottomLeft(infromationOnBottomLeft.Row, infromationOnBottomLeft.Column, row, columnSpan2, SelectedDashboardItem.Name))
                        {
                            _positioningBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#ff0000");
                            columnSpan1 = Grid.GetColumn(SelectedDashboardItem) - infromationOnBottomLeft.Column + Grid.GetColumnSpan(SelectedDashboardItem);
                            rowSpan = infromationOnBottomLeft.Row - Grid.GetRow(SelectedDashboardItem) + 1;
                            if (columnSpan1 > 0 && rowSpan > 0)
                            {
                                additionalLeft = Canvas.GetLeft(SelectedDashboardItem) - infromationOnBottomLeft.Left;
                                double proposedW = (columnSpan1 > 0 ? columnSpan1 : 1) * _designCanvas.TileWidth;
                                double proposedH = (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight;
                                _positioningBorder.Arrange(new Rect(-additionalLeft, 0, proposedW - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform, proposedH - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform));
                            }
                        }
                        else
                        {

                            columnSpan1 = Grid.GetColumn(SelectedDashboardItem) - infromationOnBottomLeft.Column + Grid.GetColumnSpan(SelectedDashboardItem);
                            rowSpan = infromationOnBottomLeft.Row - Grid.GetRow(SelectedDashboardItem) + 1;
                            if (columnSpan1 > 0 && rowSpan > 0)
                            {
                                additionalLeft = Canvas.GetLeft(SelectedDashboardItem) - infromationOnBottomLeft.Left;
                                double proposedW = (columnSpan1 > 0 ? columnSpan1 : 1) * _designCanvas.TileWidth;
                                double proposedH = (rowSpan > 0 ? rowSpan : 1) * _designCanvas.TileHeight;
                                _positioningBorder.Arrange(new Rect(-additionalLeft, 0, proposedW - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform, proposedH - _adjustingPoint * _designCanvas.FitToScreenTransform + 0.9 * _designCanvas.FitToScreenTransform));
                            }
                            else
                            {
                                _adornerBorder.Visibility = Visibility.Collapsed;
                            }
                        }
                    }
                    else
                    {
                        _positioningBorder.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    // Pairs with the below-canvas check, so during an ordinary in-canvas drag the
                    // grey frame is hidden and only the preview remains visible.
                    _adornerBorder.Visibility = Visibility.Collapsed;
                    
                }
            }
        }

        #endregion

    }
}
