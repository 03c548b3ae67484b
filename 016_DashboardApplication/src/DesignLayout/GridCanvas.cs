/*
 * Lays dashboard widgets out on a row-and-column tile grid inside the designer and keeps their
 * sizes, positions and selection in step with that grid. The dependency properties for layout,
 * size, row and column counts and scale all have change callbacks. These callbacks clear the
 * TilesGenerate flag and invalidate the visual, so OnRender recomputes the tile size, rebuilds the
 * tile geometry in _tileInformations, reconciles the occupancy list _tileDetails and repositions
 * every child. Adding, moving, resizing and removing widgets read and write _tileDetails by
 * element name. Keyboard moves and resizes are queued as commands and then run through the shared
 * command instance. Selection lives in SelectedControl and TotalSelectedControl, is drawn with
 * ResizingAdorner objects, and is mirrored to the main window and its widget list box.
 */
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DashboardApplication.DesignerLogManager;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Globalization;
using System.ComponentModel;
using System.Collections;
using DashboardApplication.CustomControls;
using System.Data;
using System.Resources;
using System.Reflection;

namespace DashboardApplication.DesignLayout
{
    /// <summary>
    /// Canvas whose children are placed by their Grid row, column and span attached values rather
    /// than by Grid layout; PropertyChanged is raised only for IsDirty, and Dispose detaches every
    /// event subscriber and empties the occupancy list.
    /// </summary>
    public class GridCanvas : Canvas, INotifyPropertyChanged, IDisposable
    {
        #region Fields and Constants

        /// <summary>
        /// Canvas height for the DesktopFreeform layout when FreeformSize is Small; chosen by the
        /// CanvasLayout callback.
        /// </summary>
        internal const double _smallFreeFormHeight = 715;
        /// <summary>
        /// Canvas height for the DesktopFreeform layout when FreeformSize is Large.
        /// </summary>
        internal const double _largeFreeFormHeight = 660;
        /// <summary>
        /// Fixed canvas width applied whenever the layout switches to DesktopFreeform, whatever the
        /// freeform size.
        /// </summary>
        internal const double _FreeFormWidth = 1320;
        /// <summary>
        /// Square tile edge that the constructor assigns to both TileWidth and TileHeight for the
        /// freeform layout.
        /// </summary>
        internal const double _smallFreeformCellSize = 55;

        /// <summary>
        /// Stored height with a default of 700; it has no change callback, so setting it does not
        /// resize or redraw the canvas.
        /// </summary>
        public static readonly DependencyProperty DeserializedHeightProperty = DependencyProperty.Register("DeserializedHeight", typeof(double), typeof(GridCanvas), new PropertyMetadata(700.0));
        /// <summary>
        /// Switching the freeform size sets _isPixelChanged, so the next OnRender rescales the cell
        /// coordinates of freeform children: halved when the new size is Large and doubled when it
        /// is Small. It also clears _isLayoutChanged and forces tile regeneration.
        /// </summary>
        public static readonly DependencyProperty FreeformSizeProperty = DependencyProperty.Register("FreeformSize", typeof(FreeformSize), typeof(GridCanvas),
            new PropertyMetadata(DashboardApplication.DesignLayout.FreeformSize.Small, delegate(DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
            {
                GridCanvas Modern = Obj as GridCanvas;
                if (Modern != null)
                {
                    // Clearing TilesGenerate makes the next OnRender call GenerateTileInfos with
                    // the new tile size.
                    Modern.TilesGenerate = false;
                    Modern._isLayoutChanged = false;
                    // Consumed and cleared by OnRender after one pass of child rescaling.
                    Modern._isPixelChanged = true;
                    Modern.UpdateLayout();
                    Modern.InvalidateVisual();
                }
            }));
        /// <summary>
        /// The default is the primary screen width read when the type is initialised; a new value
        /// is copied straight into Width.
        /// </summary>
        public static readonly DependencyProperty CustomWidthProperty = DependencyProperty.Register("CustomWidth", typeof(double), typeof(GridCanvas),
            new PropertyMetadata(SystemParameters.PrimaryScreenWidth, delegate(DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
            {
                GridCanvas Modern = Obj as GridCanvas;
                Modern.TilesGenerate = false;
                if (Modern != null)
                {
                    // Width follows CustomWidth directly, so in the custom layouts the canvas
                    // width is driven by this property.
                    Modern.Width = (double)Args.NewValue;
                }

                Modern.InvalidateVisual();
            }));
        /// <summary>
        /// The default is 800; a new value is copied into Height. The RowCount callback also writes
        /// this property, setting it to rows multiplied by TileHeight.
        /// </summary>
        public static readonly DependencyProperty CustomHeightProperty = DependencyProperty.Register("CustomHeight", typeof(double), typeof(GridCanvas),
          new PropertyMetadata(800.0, delegate(DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
          {
              GridCanvas Modern = Obj as GridCanvas;
              Modern.TilesGenerate = false;
              Modern.InvalidateVisual();
              if (Modern != null)
              {
                  // Height follows CustomHeight, which in turn changes TileHeight on the next
                  // render through Height / RowCount.
                  Modern.Height = (double)Args.NewValue;
              }
              Modern.InvalidateVisual();
          }));
        /// <summary>
        /// Changing the layout resizes the canvas for that layout and marks the change with
        /// _isLayoutChanged, which the RowCount and ColumnCount callbacks read when deciding
        /// whether to check for occupied rows or columns.
        /// </summary>
        public static readonly DependencyProperty CanvasLayoutProperty = DependencyProperty.Register("CanvasLayout", typeof(CanvasLayout), typeof(GridCanvas),
            new PropertyMetadata(DashboardApplication.DesignLayout.CanvasLayout.DesktopGridCanvas, delegate(DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
            {
                GridCanvas Modern = Obj as GridCanvas;
                if (Modern != null)
                {
                    Modern.TilesGenerate = false;
                    Modern._isLayoutChanged = true;
                    // The switch reads the new value through the property rather than from the
                    // event arguments; both hold the same value at this point.
                    switch (Modern.CanvasLayout)
                    {
                        case CanvasLayout.DesktopGridCanvas:
                            // One row per four children, rounded up. For example, 10 children give
                            // Ceiling(2.5) = 3; fewer than 3 is raised to 3 on the next line. The
                            // RowCount callback then raises any value under 12 to 12, so small
                            // counts end up as 12 rows.
                            int count = (int)Math.Ceiling((double)Modern.Children.Count / 4);
                            // Four columns are assigned here; the ColumnCount callback then
                            // derives TileWidth from the primary screen width divided by 4.
                            Modern.RowCount = count > 3 ? count : 3;
                            Modern.ColumnCount = 4;
                            Modern.Height = Modern.DesignScreenHeight;
                            Modern.Width = Modern.DesignScreenWidth;
                            Modern.Transform = Modern.FitToScreenTransform;
                            break;
                        case CanvasLayout.DesktopFreeform:
                            // Freeform height depends only on FreeformSize: 715 for Small and 660
                            // for Large, with the width fixed at 1320 on the next line.
                            Modern.Height = (Modern.FreeformSize == FreeformSize.Small ? _smallFreeFormHeight : _largeFreeFormHeight);
                            Modern.Width = _FreeFormWidth;
                            Modern.Transform = Modern.FitToScreenTransform;
                            break;
                        // Custom layouts take their size from CustomHeight and CustomWidth instead
                        // of the design-screen size, and they do not apply FitToScreenTransform.
                        case CanvasLayout.CustomGridCanvas:
                            Modern.RowCount = 3;
                            Modern.ColumnCount = 4;
                            Modern.Height = Modern.CustomHeight;
                            Modern.Width = Modern.CustomWidth;
                            break;
                        case CanvasLayout.CustomFreeform:
                            Modern.Height = Modern.CustomHeight;
                            Modern.Width = Modern.CustomWidth;
                            break;
                    }
                    Modern.InvalidateVisual();
                }
            }));
        /// <summary>
        /// Only a redraw is needed, because OnRender reads ShowGridLines each time it draws.
        /// </summary>
        public static readonly DependencyProperty ShowGridLinesProperty = DependencyProperty.Register("ShowGridLines", typeof(bool), typeof(GridCanvas),
            new PropertyMetadata(true, (obj, args) =>
               {
                   GridCanvas grid = obj as GridCanvas;
                if (grid != null)
                {
                    grid.InvalidateVisual();
                }
               }));
        /// <summary>
        /// Default row count and the upper row bound used by HaveSpaceForControl and the RowCount
        /// callback. It must stay above RowCountProperty, because static initializers run in
        /// textual order; placed after it, the registered default would read 0.
        /// </summary>
        public static int DesignCanvasRowCount = 12;
        /// <summary>
        /// Default column count and the column bound used by HaveSpaceForControl and the
        /// ColumnCount callback; like the row value, it must be initialised before
        /// ColumnCountProperty is registered.
        /// </summary>
        public static int DesignCanvasColumnCount = 24;
        /// <summary>
        /// Row count changes adjust the canvas height or tile height for the current layout. When
        /// the rows removed still hold widgets, or a child sits below the new bottom, the change is
        /// refused or left without a resize.
        /// </summary>
        public static readonly DependencyProperty RowCountProperty = DependencyProperty.Register("RowCount", typeof(int), typeof(GridCanvas),
             new PropertyMetadata(DesignCanvasRowCount,
              delegate(DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
              {
                  GridCanvas Modern = Obj as GridCanvas;
                  // Values below 12 are raised to 12. The nested set re-enters this callback with
                  // 12 before the rest of this call runs with its original arguments.
                  if (Modern.RowCount < 12)
                  {
                      Modern.RowCount = 12;
                  }
                  // The last old and new counts are kept in public fields so other code can read
                  // the most recent change.
                  Modern.oldValue = (int)Args.OldValue;
                  Modern.newValue = (int)Args.NewValue;
                  if (Modern != null)
                  {
                      bool ischeckbydefault = true;
                      if (Args.NewValue != Args.OldValue)
                      {
                          Modern._isLayoutChanged = true;
                      }
                      // The occupancy check runs only when no layout switch is pending.
                      if (!Modern._isLayoutChanged)
                      {
                          // Only shrinking is checked. checkMinRow(new + 1) inspects row index
                          // new, the first row that would be dropped; for example, going from 14
                          // to 13 checks row 13.
                          if ((int)Args.NewValue < (int)Args.OldValue)
                          {
                              ischeckbydefault = Modern.checkMinRow((int)Args.NewValue + 1);
                          }
                      }
                      // Any row count change invalidates the tile geometry, so the next render
                      // rebuilds it.
                      Modern.TilesGenerate = false;
                      Modern.InvalidateVisual();
                      // For these two layouts the row count drives the canvas height through
                      // CustomHeight, provided no child lies below the new bottom edge.
                      if (Modern.CanvasLayout == CanvasLayout.DesktopGridCanvas || Modern.CanvasLayout == CanvasLayout.CustomFreeform)
                      {
                          if (ischeckbydefault)
                          {
                              foreach (var item in Modern.Children)
                              {
                                  // A child whose top is below rows × TileHeight stops the
                                  // callback with no resize. For example, with TileHeight 50 and
                                  // 12 rows the limit is 600, so a child at top 620 ends it.
                                  // Children named FZoneCanvas are exempt from this test.
                                  if (Canvas.GetTop(item as UIElement) > (int)Args.NewValue * Modern.TileHeight && !Modern.Name.Equals("FZoneCanvas"))
                                  {
                                      return;
                                  }
                              }
                              if (Modern.CanvasLayout == CanvasLayout.DesktopFreeform && Modern.Name.Equals("FZoneCanvas"))
                              {
                                  Modern.Height = (int)Args.NewValue * Modern.TileHeight;
                                  Modern._DesigningHeight = Modern.Height / Modern.Transform;
                              }
                              else if ((int)Modern.CustomHeight != (int)(((int)Args.NewValue) * Modern.TileHeight))
                              {
                                  // The comparison is done on whole numbers, so a fractional
                                  // difference under one pixel does not rewrite CustomHeight.
                                  // Writing it sets Height through the CustomHeight callback.
                                  Modern.CustomHeight = ((int)Args.NewValue) * Modern.TileHeight;
                              }
                          }
                          else
                          {
                              // Restores the previous count when the dropped row was occupied;
                              // this re-enters the callback with the old value as the new one.
                              Modern.RowCount = (int)Args.OldValue;
                          }
                      }
                      else if (Modern.CanvasLayout != CanvasLayout.DesktopGridCanvas)
                      {
                          // In the remaining layouts the count may not exceed
                          // DesignCanvasRowCount, and no child may lie below the new bottom.
                          if (ischeckbydefault && (int)Args.NewValue <= DesignCanvasRowCount)
                          {
                              foreach (var item in Modern.Children)
                              {
                                  if (Canvas.GetTop(item as UIElement) > (int)Args.NewValue * Modern.TileHeight)
                                  {
                                      return;
                                  }
                              }
                              // Tile height becomes the primary screen height split evenly across
                              // the rows; for example, 1080 / 12 = 90.
                              Modern.TileHeight = SystemParameters.PrimaryScreenHeight / (int)Args.NewValue;
                          }
                          else
                          {
                              // Restores the previous count when the new one is refused.
                              Modern.RowCount = ((int)Args.OldValue);
                          }
                      }
                  }
              }));
        /// <summary>
        /// Column count changes re-derive the tile width in the desktop grid layout, or restore the
        /// canvas width in freeform. Shrinking the grid past an occupied column is refused.
        /// </summary>
        public static readonly DependencyProperty ColumnCountProperty = DependencyProperty.Register("ColumnCount", typeof(int), typeof(GridCanvas),
                  new PropertyMetadata(DashboardApplication.DesignLayout.GridCanvas.DesignCanvasColumnCount,
                    delegate(DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                    {
                        GridCanvas Modern = Obj as GridCanvas;
                        if (Modern != null)
                        {
                            bool ischeckbydefault = true;
                            // As with rows, the occupied-column check is skipped while a layout
                            // switch is pending.
                            if (!Modern._isLayoutChanged)
                            {
                                if (Modern.CanvasLayout == CanvasLayout.DesktopGridCanvas)
                                {
                                    if ((int)Args.NewValue < (int)Args.OldValue)
                                    {
                                        // checkMinCol(old) inspects column old - 1, the last
                                        // column of the previous grid; for example, going from 24
                                        // to 23 checks column 23.
                                        ischeckbydefault = Modern.checkMinCol((int)Args.OldValue);
                                    }
                                }
                            }
                            Modern.TilesGenerate = false;
                            Modern.InvalidateVisual();
                            // In freeform, the width returns to BaseWidth only when CanAdjustWidth
                            // reports that no extra column is occupied and the grid is not
                            // narrower than the starting width allows.
                            if (Modern.CanvasLayout == CanvasLayout.DesktopFreeform)
                            {
                                if (Modern.CanAdjustWidth())
                                {
                                    Modern.Width = BaseWidth;
                                }
                            }
                            else if (Modern.CanvasLayout == CanvasLayout.DesktopGridCanvas)
                            {
                                // Counts above DesignCanvasColumnCount are refused in the desktop
                                // grid layout, as is any shrink that would drop an occupied
                                // column.
                                if (ischeckbydefault && (int)Args.NewValue <= DesignCanvasColumnCount)
                                {
                                    // Tile width becomes the primary screen width split across the
                                    // columns; for example, 1920 / 24 = 80.
                                    Modern.TileWidth = SystemParameters.PrimaryScreenWidth / (int)Args.NewValue;

                                }
                                else
                                {
                                    // Puts back the previous count, which re-enters this callback
                                    // with the old value.
                                    Modern.ColumnCount = ((int)Args.OldValue);
                                }
                            }
                        }
                    }));
        /// <summary>
        /// Scale factor for the whole canvas. It is applied as a LayoutTransform, so the parent
        /// measures and arranges the scaled size, not just the drawn image.
        /// </summary>
        public static readonly DependencyProperty TransformProperty = DependencyProperty.Register("Transform", typeof(double), typeof(GridCanvas),
            new PropertyMetadata(1.0,
                  delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                  {
                      GridCanvas Modern = obj as GridCanvas;
                      if (Modern != null)
                      {
                          // The same factor is used for both axes, so scaling never distorts the
                          // tile proportions. The value is converted with the invariant culture.
                          ScaleTransform scale = new ScaleTransform { ScaleX = Convert.ToDouble(args.NewValue, CultureInfo.InvariantCulture), ScaleY = Convert.ToDouble(args.NewValue, CultureInfo.InvariantCulture) };
                          Modern.LayoutTransform = scale;
                      }
                  }));
        /// <summary>
        /// Width of one grid cell. OnRender sets it to Width / ColumnCount, and it stays 0 until
        /// the first render unless a callback assigns it.
        /// </summary>
        public double TileWidth { get; set; }
        /// <summary>
        /// Height of one grid cell. OnRender sets it to Height / RowCount; AddChildren falls back
        /// to the tile information passed in while it is 0.
        /// </summary>
        public double TileHeight { get; set; }
        /// <summary>
        /// Height of the freeform canvas divided by the current scale, recorded by the constructor
        /// and the RowCount callback.
        /// </summary>
        internal double _DesigningHeight { get; set; }
        /// <summary>
        /// Drag position from the previous DragOver event; 0 means no drag has been measured yet.
        /// It decides whether the pointer is moving up or down.
        /// </summary>
        public double _previousPosition;
        internal double _DeserializedZoomLevel { get; set; }
        /// <summary>
        /// Height applied when the layout switches to DesktopGridCanvas.
        /// </summary>
        public double DesignScreenHeight
        {
            get
            {
                return _designScreenHeight;
            }
            set
            {
                _designScreenHeight = value;
            }
        }
        /// <summary>
        /// Suppresses the freeform cell rescaling in OnRender for one pass; OnRender clears it
        /// after each pass.
        /// </summary>
        public bool FromDeserializedLayoutChange { get; set; }   //IsDirty is changing due to deserialized layout change 
        /// <summary>
        /// Cleared at the end of every completed OnRender pass.
        /// </summary>
        internal bool _isTransformChanged { get; set; }   //IsDirty is changing due to transform 
        /// <summary>
        /// Most recent look-ahead drag position computed by DragOver.
        /// </summary>
        public double tempposition;
        #endregion
        double _designScreenHeight;
        /// <summary>
        /// Ratio between the available designer width and BaseWidth, set by
        /// GetFittoScreenTransform. Every gap and inset calculation multiplies its fixed 10, 5, 4.5
        /// and 0.9 values by this ratio.
        /// </summary>
        public double FitToScreenTransform
        {
            get
            {
                return _fitToScreenTransform;
            }
            set
            {
                _fitToScreenTransform = value;
            }
        }
        /// <summary>
        /// Width applied when the layout switches to DesktopGridCanvas.
        /// </summary>
        internal double DesignScreenWidth;
        #region Constructors
        /// <summary>
        /// Sizes the canvas to fit the screen as soon as it is created, so the first render already
        /// has usable Width and Height values.
        /// </summary>
        public GridCanvas()
        {
            // Kept so the SelectedControl callback can reach the designer tab and selection flag.
            // It is null when the main window is not a MainWindow.
            this.window = System.Windows.Application.Current.MainWindow as MainWindow;
            // Computes FitToScreenTransform and derives Height and Width from the base size.
            SetDesignerSize();
            // Clipping keeps widgets or grid lines that extend past the canvas edge from drawing
            // over neighbouring panels.
            this.ClipToBounds = true;
            if (this.CanvasLayout == CanvasLayout.DesktopFreeform)
            {
                this.TileHeight = _smallFreeformCellSize;
                this.TileWidth = _smallFreeformCellSize;
                this.Height = (Name.Equals("FZoneCanvas") ? 165 :
                 (this.FreeformSize == FreeformSize.Small ? _smallFreeFormHeight : _largeFreeFormHeight));
                this._DesigningHeight = this.Height;
            }
            // Drag-over handling grows the designer by rows and auto-scrolls while a widget is
            // dragged over the canvas.
            this.DragOver += new DragEventHandler(GridCanvas_DragOver);
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// While a widget is dragged, adds designer rows when the pointer nears the bottom and
        /// scrolls the designer up or down by one tile when the pointer moves toward the visible
        /// edge.
        /// </summary>
        private void GridCanvas_DragOver(object sender, DragEventArgs e)
        {
            Point dropPosition = e.GetPosition(this);
            // Looks two tiles ahead of the pointer so rows are added before the widget reaches the
            // bottom; for example, y = 580 with TileHeight 50 gives 680.
            double value = dropPosition.Y + 2 * TileHeight;
            // The filter flag is used once: it is cleared here, and the look-ahead shrinks to half
            // a tile while exactly one row is added.
            if (_isFilterControl)
            {
                //If draged control is filter then move the rowcount to next level because the filter Row count
                //will be extended upon expand in runtime
                _isFilterControl = false;
                value = dropPosition.Y + (TileHeight / 2);
                if (value > this.Height)
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount = ((MainWindow)System.Windows.Application.Current.MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount + 1;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).DashboardDesigner.DesignPanel.ScrollToBttom();
                }
            }
            else if (value > this.Height)
            {
                // Truncates to whole rows. With Height 600, TileHeight 50 and value 680, (680 -
                // 600) / 50 = 1.6, so one row is added; an overrun under one tile adds 0 rows but
                // still scrolls to the bottom.
                int rowcnt = ((int)((value - this.Height) / TileHeight));
                ((MainWindow)System.Windows.Application.Current.MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount = ((MainWindow)System.Windows.Application.Current.MainWindow).DashboardDesigner.DesignPanel.DesignerRowCount + rowcnt;
                ((MainWindow)System.Windows.Application.Current.MainWindow).DashboardDesigner.DesignPanel.ScrollToBttom();
            }
            // The look-ahead position is stored before the first-event check, so a fresh drag
            // compares against itself and does not scroll.
            tempposition = value;
            if (_previousPosition == 0)
            {
                _previousPosition = tempposition;
            }
            // Auto-scrolling runs only while the look-ahead point is still inside the canvas.
            if (this.Height > value)
            {
                double offset = designscroll.VerticalOffset;
                double currentPosition = value;
                // A positive difference means the pointer moved up since the last recorded
                // position.
                double changedPosition = _previousPosition - currentPosition;
                double changePositionCalculation = Math.Abs(changedPosition);
                int currentPositionCalculation = (int)(currentPosition / TileHeight);
                int currentrow = (int)(designscroll.VerticalOffset / TileHeight);
                // Upward movement counts only after at least half a tile, and the view scrolls up
                // one tile only when the pointer is less than 3 rows below the first visible row.
                // For example, offset 300 and TileHeight 50 give first row 6, so pointer rows 6 to
                // 8 trigger the scroll.
                if (changedPosition > 0 && (changePositionCalculation / TileHeight) >= 0.5)
                {
                    if ((currentPositionCalculation) - (currentrow) < 3)
                    {
                        int maxtilesinview = 1;   //will define the ratio of scroll up upon dragging onto top layer
                        designscroll.ScrollToVerticalOffset(offset - (TileHeight / maxtilesinview));
                    }
                    // The reference position moves only when a movement is acted on, so small
                    // jitters accumulate until they pass the threshold.
                    _previousPosition = currentPosition;
                }
                else if ((changePositionCalculation / TileHeight) >= 1)
                {
                    int columndeduct = 0;
                    // The selected widget's row span is added so the bottom of the dragged widget,
                    // not its top, is compared against the view.
                    int i = SelectedControl != null ? Grid.GetRowSpan(SelectedControl as UIElement) : 0;
                    // Rows between the first visible row and the bottom of the widget.
                    columndeduct = currentPositionCalculation + i - currentrow;
                    // Scrolls down one tile when that distance leaves fewer than 3 of the fixed 15
                    // rows. For example, first row 6, pointer row 16 and span 4 give 14, and 15 -
                    // 14 = 1, so it scrolls.
                    if (15 - columndeduct < 3)
                    {
                        int maxtilesinview = 1;
                        designscroll.ScrollToVerticalOffset(offset + (TileHeight / maxtilesinview));
                    }
                    _previousPosition = currentPosition;
                }
            }
        }
        /// <summary>
        /// Scroll viewer that hosts the canvas. DragOver and the mouse-down handler dereference it
        /// without a check, so it must be assigned before either runs.
        /// </summary>
        internal ScrollViewer designscroll { get; set; }
        /// <summary>
        /// Widgets in the current multi-selection. It is reset to the single new widget by the
        /// SelectedControl callback, and extended by Ctrl+click.
        /// </summary>
        private List<UIElement> _totalSelectedControl = new List<UIElement>();
        internal List<UIElement> TotalSelectedControl
        {
            get
            {
                return _totalSelectedControl;
            }
            set
            {
                _totalSelectedControl = value;
            }
        }
        /// <summary>
        /// Computes FitToScreenTransform from the screen width, the desktop DPI and the fixed
        /// side-panel widths, so the base 1368-wide design scales to the space left for the canvas.
        /// </summary>
        internal void GetFittoScreenTransform()
        {
            // Uses the main window's MaxWidth when it is finite; otherwise, or when the main
            // window is not a MainWindow, it uses the primary screen width.
            double _screenWidth = System.Windows.Application.Current.MainWindow is MainWindow ? ((System.Windows.Application.Current.MainWindow as MainWindow).MaxWidth == double.PositiveInfinity ? SystemParameters.PrimaryScreenWidth : (System.Windows.Application.Current.MainWindow as MainWindow).MaxWidth) : SystemParameters.PrimaryScreenWidth;
            // A Graphics for the desktop window handle gives the system DPI.
            System.Drawing.Graphics gp = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
            double AdjustScreenResolution = 1.042;
            // The DPI is scaled by the fixed 1.042 factor and rounded; for example, 96 × 1.042 =
            // 100.03, which rounds to 100.
            double DpiValue = Math.Round(gp.DpiX * AdjustScreenResolution);
            // Subtracts the fixed 205 plus _controlContainerSize (210) plus expanderSize (30),
            // scaled by DPI/100. For example, 1920 - 445 × 1 = 1475.
            double DesignerWidth = (_screenWidth) - ((205 + _controlContainerSize + expanderSize) * (DpiValue / 100));   // To get the correct value of designer width
            // For example, 1475 / 1368 ≈ 1.078.
            this.FitToScreenTransform = DesignerWidth / BaseWidth;   // Finding the Fit to screen transform value based on resolution
            // Divides out the DPI scaling again; at a rounded DPI of 100 the factor is 1, so the
            // example stays ≈ 1.078.
            this.FitToScreenTransform /= DpiValue / 100;
        }

        /// <summary>
        /// Resizes the canvas to the base size times FitToScreenTransform and resets the scale
        /// transform; the tile geometry is marked stale so the next render rebuilds it.
        /// </summary>
        internal void SetDesignerSize()
        {
            // Cleared first so the render caused by the new size regenerates the tiles at the new
            // tile size.
            this.TilesGenerate = false;
            GetFittoScreenTransform();
            // A rounded DPI of 0 would divide by zero in GetFittoScreenTransform and produce
            // infinity; the guard keeps that out of Height and Width.
            if (!Double.IsInfinity(this.FitToScreenTransform))
            {
                // With the ratio 1.078 this gives about 737.5 × 1475, keeping the 684 : 1368
                // proportion.
                this.Height = (BaseHeight * this.FitToScreenTransform);
                this.Width = (BaseWidth * this.FitToScreenTransform);
            }
            Transform = 1;
            // If Transform is equal to the any previous value in the grid, the transform value changed event poped as it does not find changed value.   
        }
        /// <summary>
        /// Euclid's algorithm by recursion. For example, GetGCD(1920, 1080) goes through (1080,
        /// 840), (840, 240), (240, 120), (120, 0) and returns 120; a second argument of 0 returns
        /// the first.
        /// </summary>
        internal int GetGCD(int a, int b)
        {
            if (b == 0)
                return a;
            else
                return GetGCD(b, a % b);
        }
        internal void getAspectRatio(double _screenWidth, double _screenHeight)
        {

            Point ratioXY = new Point();
            ratioXY.X = Convert.ToDouble(_screenWidth);
            ratioXY.Y = Convert.ToDouble(_screenHeight);
            int gcd = this.GetGCD(Convert.ToInt32(ratioXY.X), Convert.ToInt32(ratioXY.Y));
            Point finalRatio = new Point(ratioXY.X / gcd, ratioXY.Y / gcd);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Side output of the HasElements, HasExits and HasExists family: true when the last call
        /// found another widget.
        /// </summary>
        public bool iscontains = false;
        /// <summary>
        /// Side output of those checks: the found widget's row + 1. The Up-key resize in
        /// ChangeControlSize reads it back as a row count.
        /// </summary>
        public int rowCount = 0;
        public bool isDropped = false;
        /// <summary>
        /// Last new and old row counts recorded by the RowCount callback.
        /// </summary>
        public int newValue;
        public int oldValue;
        /// <summary>
        /// Primary selected widget. Setting it runs the SelectedControlProperty callback, which
        /// updates adorners, TotalSelectedControl, the widget list and the main window. Setting the
        /// current value again does nothing, because dependency property callbacks fire only on a
        /// change.
        /// </summary>
        public FrameworkElement SelectedControl
        {
            get
            {
                return (FrameworkElement)this.GetValue(SelectedControlProperty);
            }

            set
            {
                this.SetValue(SelectedControlProperty, value);
            }
        }
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }

            set
            {
                // UpdateTileDetails sets this to true, and OnRender calls UpdateTileDetails for
                // every child on each pass unless a deserialized report is being loaded.
                _isDirty = value;
                this.OnPropertyChanged("IsDirty");
            }
        }
        /// <summary>
        /// Mirrors TotalSelectedControl into the widget list box. For each selected widget it
        /// searches the report controls of every open designer for the entry with the same name.
        /// </summary>
        public void TotalSelectedControls()
        {
            MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
            if (window != null)
            {
                WidgetsContainer srvContainer = window.DesignerTab.WidgetsContainer;
                if (srvContainer != null)
                {
                    // Switched to multiple selection so more than one report control can be
                    // highlighted.
                    srvContainer.ControlsHolderListbox.SelectionMode = SelectionMode.Multiple;

                    // Each break below leaves only the innermost loop over report controls; the
                    // search continues with the next designer.
                    foreach (var item in TotalSelectedControl)
                    {
                        DashboardImage img = item as DashboardImage;
                        DashboardLabel lbl = item as DashboardLabel;
                        DashboardEjDatePicker dtp = item as DashboardEjDatePicker;
                        DashboardEjRangeSlider rs = item as DashboardEjRangeSlider;
                        DashboardEjFilterComboBox fcb = item as DashboardEjFilterComboBox;
                        DashboardControlsContainer ContainerControl = item as DashboardControlsContainer;

                        // All open designers are searched, not only the current one.
                        foreach (var serverItem in window.DashboardDesignerCollection)
                        {
                            foreach (var containerItem in serverItem.CurrentDashboardReport.Controls)
                            {
                                // In the designer zone, widgets that are not one of the five
                                // simple types are handled here; in other zones every widget,
                                // including containers, goes to the name matching below.
                                if ((window.DashboardDesigner.DesignPanel.SelectedZone == DashboardZone.DesignerZone) && (img == null) && (lbl == null) && (dtp == null) && (rs == null) && (fcb == null))
                                {
                                    if (containerItem != null)
                                    {
                                        // A container is matched by its own name.
                                        if (ContainerControl != null && ContainerControl.Name.Equals(containerItem.Name))
                                        {
                                            srvContainer.ControlsHolderListbox.SelectedItem = containerItem;
                                            break;
                                        }
                                        else if (!containerItem.Name.Equals(this.SelectedControl.Name))
                                        {
                                            // When the report control's name differs from
                                            // SelectedControl, the entry is looked up by
                                            // SelectedControl's name in the current designer's
                                            // report instead. SelectedControl must be non-null
                                            // here.
                                            ContainerItem obj = ((System.Linq.Enumerable.FirstOrDefault((System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.Controls, i => i.Name == this.SelectedControl.Name)));
                                            if (obj != null)
                                            {
                                                srvContainer.ControlsHolderListbox.SelectedItem = obj;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (containerItem != null)
                                {
                                    // The five simple widget types are matched to report controls
                                    // by name, whichever type the selected widget turns out to be.
                                    if (rs != null && rs.Name.Equals(containerItem.Name))
                                    {
                                        srvContainer.ControlsHolderListbox.SelectedItem = containerItem;
                                        break;
                                    }
                                    else if (fcb != null && fcb.Name.Equals(containerItem.Name))
                                    {
                                        srvContainer.ControlsHolderListbox.SelectedItem = containerItem;
                                        break;
                                    }
                                    else if (lbl != null && lbl.Name.Equals(containerItem.Name))
                                    {
                                        srvContainer.ControlsHolderListbox.SelectedItem = containerItem;
                                        break;
                                    }
                                    else if (dtp != null && dtp.Name.Equals(containerItem.Name))
                                    {
                                        srvContainer.ControlsHolderListbox.SelectedItem = containerItem;
                                        break;
                                    }
                                    else if (img != null && img.Name.Equals(containerItem.Name))
                                    {
                                        srvContainer.ControlsHolderListbox.SelectedItem = containerItem;
                                        break;
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Design mode enables mouse selection on added widgets, and makes AddChildren clamp or
        /// grow spans to fit the grid.
        /// </summary>
        internal bool IsInDesignMode { get; set; }
        /// <summary>
        /// Tile size recorded by OnRender after each recomputation.
        /// </summary>
        internal Size TileSize { get; set; }
        #endregion
        #region Events
        /// <summary>
        /// Raised by NotifyScrollViewerAutoDrag with the drag geometry it receives.
        /// </summary>
        internal event AutoScrollViewerDragEndEventHandler ScrollDragEnd;
        internal delegate void AutoScrollViewerDragEndEventHandler(object sender, AutoScrollEventArgs e);
        /// <summary>
        /// Raised on every selection change, including a change to null.
        /// </summary>
        internal event SelectionChangedEventHandler SelectionChanged;
        internal delegate void SelectionChangedEventHandler(object sender, SelectionEventArgs e);
        /// <summary>
        /// Carries the newly selected widget, which is null when the selection is cleared.
        /// </summary>
        internal class SelectionEventArgs : EventArgs
        {
            public FrameworkElement SelectedControl { get; set; }
        }
        #endregion

        #region Protected
        /// <summary>
        /// Copies the delegate to a local so a handler removed during the call cannot make the
        /// invocation target null.
        /// </summary>
        internal virtual void OnSelectionChanged(FrameworkElement selectedControl)
        {
            SelectionChangedEventHandler handler = this.SelectionChanged;
            if (handler != null)
            {
                handler.Invoke(this, new SelectionEventArgs { SelectedControl = selectedControl });
            }

        }
        #endregion
        #region Internal Methods

        /// <summary>
        /// Places a widget at its own Grid row and column, shrinking its spans to fit around
        /// occupied tiles, marking the tiles it takes and sizing it from the tile size. It returns
        /// false when no space is left or no tile information is given.
        /// </summary>
        internal bool AddChildren(FrameworkElement frameworkElement, TileInformation tileInfo)
        {
            _addChildren = true;
            int row = Grid.GetRow(frameworkElement);
            int column = Grid.GetColumn(frameworkElement);
            int rowSpan = Grid.GetRowSpan(frameworkElement);
            int colSpan = Grid.GetColumnSpan(frameworkElement);
            TileInformation tilinfo = tileInfo;
            // When no render has set the tile size yet, the size from the supplied tile
            // information is used.
            double tileWidth = TileWidth == 0 ? tileInfo.TileWidth : TileWidth;
            double tileHeight = TileHeight == 0 ? tileInfo.TileHeight : TileHeight;
            if (tilinfo != null)
            {
                // Get exact value of colspan
                while (!ContainsElement(row, column, 1, colSpan))
                {
                    // ContainsElement returns false when any tile is taken, so the span shrinks
                    // until the first row is free. For example, column 4 with span 6 and a widget
                    // at column 8 shrinks through 5 to 4.
                    colSpan--;
                    if (colSpan < 1)
                    {
                        break;
                    }
                }
                // Shrinks the row span the same way, checking only the widget's first column.
                while (!ContainsElement(row, column, rowSpan, 1))
                {
                    rowSpan--;
                    if (rowSpan < 1)
                    {
                        break;
                    }
                }
                // A span of 0 means even the widget's own starting tile is taken.
                if (rowSpan == 0 || colSpan == 0)
                {
                    return false;
                }
                // HaveAnySpaceToMove returns true when another widget already occupies part of the
                // rectangle; in that case the widget is cut down to a single row.
                if (HaveAnySpaceToMove(row, column, rowSpan, colSpan, frameworkElement.Name))
                {
                    rowSpan = 1;
                }
                // Marks every tile in the rectangle with the widget's name. Later lookups,
                // removals and moves find the widget's tiles by that name.
                for (int i = row; i < row + rowSpan; i++)
                {
                    for (int j = column; j < column + colSpan; j++)
                    {
                        _tileDetails.ForEach(k =>
                        {
                            if (k.Row == i && k.Column == j)
                            {
                                k.HasElement = true;
                                k.ElementName = frameworkElement.Name;
                            }
                        });
                    }
                }
                if (IsInDesignMode)
                {
                    // In design mode, a widget that starts inside the grid but runs past the right
                    // edge is cut to the remaining columns. For example, ColumnCount 24, column 20
                    // and span 6 give span 4.
                    if ((column + colSpan) > ColumnCount && ColumnCount > column)
                    {
                        frameworkElement.Width = tileWidth * (ColumnCount - column);
                        Grid.SetColumnSpan(frameworkElement, ColumnCount - column);
                    }
                    else
                    {
                        frameworkElement.Width = tileWidth * colSpan;
                        Grid.SetColumnSpan(frameworkElement, colSpan);
                    }
                    // A widget that extends below the grid grows RowCount to its bottom row, and
                    // the RowCount callback resizes the canvas accordingly.
                    if ((row + rowSpan) > RowCount)
                    {
                        RowCount = row + rowSpan;
                        frameworkElement.Height = tileHeight * rowSpan;
                        Grid.SetRowSpan(frameworkElement, rowSpan);
                    }
                    else
                    {
                        frameworkElement.Height = tileHeight * rowSpan;
                        Grid.SetRowSpan(frameworkElement, rowSpan);
                    }
                }
                else
                {
                    // Outside design mode the spans are used as they are, with no clamping.
                    frameworkElement.Width = tileWidth * colSpan;
                    frameworkElement.Height = tileHeight * rowSpan;
                    Grid.SetColumnSpan(frameworkElement, colSpan);
                    Grid.SetRowSpan(frameworkElement, rowSpan);
                }
                // Subtracts the scaled 10-unit gap and adds back 0.9, a net 9.1 ×
                // FitToScreenTransform. For example, three 80-wide tiles at scale 1 give 240 - 9.1
                // = 230.9. OnRender, ChangeControlSize and the SizeChanged handler use the same
                // formula, so sizes agree.
                frameworkElement.Width = frameworkElement.Width - (10 * (FitToScreenTransform)) + (0.9 * FitToScreenTransform);
                frameworkElement.Height = frameworkElement.Height - (10 * (FitToScreenTransform)) + (0.9 * FitToScreenTransform);
                if (IsInDesignMode)
                {
                    // Mouse selection is hooked only in design mode; the touch handler below is
                    // hooked in every mode and checks the mode itself.
                    frameworkElement.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(frameworkElement_PreviewMouseLeftButtonDown);
                }
                //**Window 8 touch option
                frameworkElement.TouchDown += new EventHandler<TouchEventArgs>(frameworkElement_TouchDown);
                // Newly created widgets of the six listed types get an ApplyTemplateCompleted
                // handler that selects them once their template is ready.
                if (frameworkElement is DashboardControlsContainer && (frameworkElement as DashboardControlsContainer).IsNewDashboardControlsContainer)
                {
                    (frameworkElement as DashboardControlsContainer).ApplyTemplateCompleted += new DashboardControlsContainer.ApplyTemplateCompleteEventHandler(DashboardControlsContainer_ApplyTemplateCompleted);
                }
                else if (frameworkElement is DashboardEjFilterComboBox && (frameworkElement as DashboardEjFilterComboBox).IsNewDashboardEjFilterComboBox)
                {
                    (frameworkElement as DashboardEjFilterComboBox).ApplyTemplateCompleted += new DashboardEjFilterComboBox.ApplyTemplateCompleteEventHandler(DashboardControls_ApplyTemplateCompleted);
                }
                else if (frameworkElement is DashboardEjRangeSlider && (frameworkElement as DashboardEjRangeSlider).IsNewDashboardEjRangeSlider)
                {
                    (frameworkElement as DashboardEjRangeSlider).ApplyTemplateCompleted += new DashboardEjRangeSlider.ApplyTemplateCompleteEventHandler(DashboardControls_ApplyTemplateCompleted);
                }
                else if (frameworkElement is DashboardImage && (frameworkElement as DashboardImage).IsNewDashboardImage)
                {
                    (frameworkElement as DashboardImage).ApplyTemplateCompleted += new DashboardImage.ApplyTemplateCompleteEventHandler(DashboardControls_ApplyTemplateCompleted);
                }
                else if (frameworkElement is DashboardLabel && (frameworkElement as DashboardLabel).IsNewDashboardLabel)
                {
                    (frameworkElement as DashboardLabel).ApplyTemplateCompleted += new DashboardLabel.ApplyTemplateCompleteEventHandler(DashboardControls_ApplyTemplateCompleted);
                }
                else if (frameworkElement is DashboardEjDatePicker && (frameworkElement as DashboardEjDatePicker).IsNewDashboardEjDatePicker)
                {
                    (frameworkElement as DashboardEjDatePicker).ApplyTemplateCompleted += new DashboardEjDatePicker.ApplyTemplateCompleteEventHandler(DashboardControls_ApplyTemplateCompleted);
                }
                //**Window 8 touch option
                Panel.SetZIndex(frameworkElement, 1);
                // The widget is added to Children only after its tiles are marked and its size is
                // set.
                this.Children.Add(frameworkElement);
                // This overload keeps the widget snapped to its span size; the other AddChildren
                // overload does not hook SizeChanged.
                frameworkElement.SizeChanged += new SizeChangedEventHandler(frameworkElement_SizeChanged);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Resizes the selected widget by one tile in the direction of an arrow key. It queues
        /// span, position, tile and size commands and runs them together at the end; an early
        /// return leaves before the Execute call.
        /// </summary>
        public void ChangeControlSize(Key pressedKey)
        {
            int row = Grid.GetRow(this.SelectedControl);
            int column = Grid.GetColumn(this.SelectedControl);
            int rowSpan = Grid.GetRowSpan(this.SelectedControl);
            int colSpan = Grid.GetColumnSpan(this.SelectedControl);

            // Both sizes start from the current ones, so a horizontal resize passes the unchanged
            // height to the size command, and a vertical one the unchanged width.
            double widthDiff = SelectedControl.Width;
            double heightDiff = SelectedControl.Height;
            switch (pressedKey)
            {
                // Right widens the widget by one column, unless another widget blocks that column
                // or the grid ends there.
                case Key.Right:
                    TileInformation rightTileInfo = GetTileInformation(row, column);
                    if (rightTileInfo != null)
                    {
                        // Checks columns after the widget's start up to column + colSpan, the
                        // first column outside it, across all the rows it spans. Tiles of the
                        // widget itself are ignored.
                        if (HasElementOnRight(rightTileInfo.Column + colSpan, row, column, rowSpan, SelectedControl.Name))
                        {
                            return;
                        }
                        // The span grows before the bound check, so reaching exactly ColumnCount
                        // is allowed. For example, column 20, span 3 to 4 gives 24, which is not
                        // over 24.
                        colSpan = colSpan + 1;
                        if ((column + colSpan) > ColumnCount)
                        {
                            return;
                        }
                        // The command sets the new column span, the tile update records the new
                        // rectangle, and the size command applies the pixel size.
                        DashboardCommandManagerInformation.SetCommand(new SetColumnSpanCommand(this.SelectedControl, colSpan > 0 ? colSpan : 1, this));
                        widthDiff = (colSpan > 0 ? colSpan : 1) * (this.TileWidth);
                        DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(this.SelectedControl, Grid.GetRow(this.SelectedControl), column, colSpan, Grid.GetRowSpan(this.SelectedControl), this));
                        // Same net gap as everywhere else: 9.1 × FitToScreenTransform below the
                        // tile total.
                        widthDiff = widthDiff - (10) * FitToScreenTransform + (0.9) * FitToScreenTransform;
                        DashboardCommandManagerInformation.SetCommand(new FrameworkElementSizeChangedCommand(heightDiff, widthDiff, this.SelectedControl, this));
                    }
                    break;
                // Left narrows the widget by one column down to a minimum span that depends on its
                // type.
                case Key.Left:
                    // Added a check to check whether the newly selected width is available or not
                    TileInformation leftTileInfo = GetTileInformation(row, column);
                    if (leftTileInfo != null)
                    {
                        // Widgets that are not data containers are treated as "Label", so they
                        // share the Label minimum of one column.
                        string controlType = this.SelectedControl is DashboardControlsContainer ? ((this.SelectedControl as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                        // Data containers other than images and labels drop one column while wider
                        // than 3. An EjCard continues past this point: 4 goes to 3 here, and from
                        // 3 the EjCard branch takes it to 2. Other container types at 3 or less
                        // keep their span and re-issue the same commands.
                        if (colSpan > 3 && controlType != ControlTypeConstants.Image && controlType != ControlTypeConstants.Label)
                        {
                            colSpan = colSpan - 1;
                        }
                        else if (controlType == ControlTypeConstants.Image || controlType == ControlTypeConstants.Label)
                        {
                            if (colSpan > 1)
                            {
                                colSpan = colSpan - 1;
                            }
                            else
                            {
                                return;
                            }
                        }
                        else if (controlType == ControlTypeConstants.EjCard)
                        {
                            if (colSpan > 2)
                            {
                                colSpan = colSpan - 1;
                            }
                            else
                            {
                                return;
                            }
                        }
                        // Floors the span at 1 before the commands are queued.
                        colSpan = colSpan <= 1 ? 1 : colSpan;
                        DashboardCommandManagerInformation.SetCommand(new SetColumnSpanCommand(this.SelectedControl, colSpan > 0 ? colSpan : 1, this));
                        widthDiff = ((colSpan > 0 ? colSpan : 1) * TileWidth);
                        DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(this.SelectedControl, Grid.GetRow(this.SelectedControl), column, colSpan, Grid.GetRowSpan(this.SelectedControl), this));

                        widthDiff = widthDiff - (10) * FitToScreenTransform + (0.9) * FitToScreenTransform;
                        DashboardCommandManagerInformation.SetCommand(new FrameworkElementSizeChangedCommand(heightDiff, widthDiff, this.SelectedControl, this));
                    }
                    break;
                // Up shortens the widget by one row, down to a type-dependent minimum, and may
                // then remove the last grid row.
                case Key.Up:
                    TileInformation tileInfo = GetTileInformation(row, column);
                    bool ischeckcolcontrol = false;
                    if (tileInfo != null)
                    {
                        string controlType = this.SelectedControl is DashboardControlsContainer ? ((this.SelectedControl as DashboardControlsContainer).Control.Content as DashboardDataControl).ControlType : "Label";
                        // Small input widgets and labels may shrink down to one row. At the
                        // minimum, the flag marks that nothing shrank, so the grid is not
                        // shortened.
                        if (controlType == ControlTypeConstants.EjFilterCombo || controlType == ControlTypeConstants.EjDatePicker || controlType == ControlTypeConstants.EjRangeSlider || controlType == "Label" || controlType == ControlTypeConstants.Image)
                        {
                            if (rowSpan > 1)
                            {
                                rowSpan = rowSpan - 1;
                            }
                            else if (rowSpan == 1)
                            {
                                RowCount = RowCount;
                                ischeckcolcontrol = true;
                            }
                        }
                        else if (controlType == ControlTypeConstants.EjRangeNavigator || controlType == ControlTypeConstants.EjListBox || controlType == ControlTypeConstants.EjCheckBox || controlType == ControlTypeConstants.EjRadioButton || controlType == ControlTypeConstants.EjGauge || controlType == ControlTypeConstants.CustomWidget || controlType == ControlTypeConstants.EjCard)
                        {
                            // Shrinks to a minimum of 2 rows for the listed widget types.
                            if (rowSpan > 2)
                            {
                                rowSpan = rowSpan - 1;
                            }
                            else if (rowSpan == 2)
                            {
                                RowCount = RowCount;
                                ischeckcolcontrol = true;
                            }
                        }
                        else
                        {
                            // Every other data widget type has a minimum of 3 rows.
                            if (rowSpan > 3)
                            {
                                rowSpan = rowSpan - 1;
                            }
                            else if (rowSpan == 3)
                            {
                                RowCount = RowCount;
                                ischeckcolcontrol = true;
                            }
                        }
                        // Floors the row span at 1 before the commands are queued.
                        rowSpan = rowSpan <= 0 ? 1 : rowSpan;
                        // The row and top are re-applied from the widget's current tile, so the
                        // resize keeps its top edge and only the bottom moves.
                        DashboardCommandManagerInformation.SetCommand(new SetRowCommand(this.SelectedControl, row, this));
                        DashboardCommandManagerInformation.SetCommand(new SetRowSpanCommand(this.SelectedControl, rowSpan > 0 ? rowSpan : 1, this));
                        DashboardCommandManagerInformation.SetCommand(new SetTopCommand(this.SelectedControl, tileInfo.Top, this));
                        DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(this.SelectedControl, tileInfo.Row, Grid.GetColumn(this.SelectedControl), Grid.GetColumnSpan(this.SelectedControl), rowSpan, this));
                        heightDiff = ((rowSpan > 0 ? rowSpan : 1) * TileHeight);
                        heightDiff = heightDiff - (10) * FitToScreenTransform + (0.9) * FitToScreenTransform;
                        DashboardCommandManagerInformation.SetCommand(new FrameworkElementSizeChangedCommand(heightDiff, widthDiff, this.SelectedControl, this));
                        // After a real shrink the grid may lose its last row, unless other widgets
                        // still need it.
                        if (!ischeckcolcontrol)
                        {
                            bool FZcheck = false;
                            // Looks for another widget in the last grid row at any column; when
                            // one is found, HasExists sets rowCount to that row + 1, which equals
                            // RowCount.
                            FZcheck = HasExists(this.RowCount - 1, 0, this.SelectedControl.Name);
                            int columntSpan = Grid.GetColumn(this.SelectedControl);
                            int i = Grid.GetColumnSpan(this.SelectedControl);
                            // Another widget in the tile at the widget's own row and starting
                            // column keeps the row count unchanged.
                            if (HasExists(row, columntSpan, i, this.SelectedControl.Name))
                            {
                                RowCount = RowCount;
                            }
                            else if (FZcheck)
                            {
                                // rowCount was set by the HasExists call above to RowCount, so the
                                // grid keeps its size.
                                RowCount = rowCount;
                            }
                            else
                            {
                                // Drops one row. The RowCount callback will not go below 12 and
                                // refuses to drop an occupied row.
                                RowCount = RowCount - 1;
                            }
                        }
                    }
                    break;
                // Down lengthens the widget by one row, adding a grid row when it would reach past
                // the bottom.
                case Key.Down:
                    TileInformation tileInfo1 = GetTileInformation(row, column);
                    if (tileInfo1 != null)
                    {
                        // Checks the rows after the widget's top down to row + rowSpan, the first
                        // row below it, across its columns. Tiles of the widget itself are
                        // ignored.
                        if (HasElementOnBottom(row + rowSpan, row, column, colSpan, SelectedControl.Name))
                        {
                            return;
                        }
                        // Unlike the Right key, running past the grid is allowed here, and the
                        // grid grows by one row instead.
                        rowSpan = rowSpan + 1;
                        // For example, row 10 with span 3 to 4 gives 14, which is over 12, so
                        // RowCount becomes 13.
                        if ((row + rowSpan) > RowCount)
                        {
                            RowCount = RowCount + 1;
                        }
                        ((MainWindow)System.Windows.Application.Current.MainWindow).DashboardDesigner.DesignPanel.ScrollToBttom();
                        // The same command sequence as Up: keep the row and top, set the new span,
                        // record the tiles, then the pixel size.
                        DashboardCommandManagerInformation.SetCommand(new SetRowCommand(this.SelectedControl, row, this));
                        DashboardCommandManagerInformation.SetCommand(new SetRowSpanCommand(this.SelectedControl, rowSpan > 0 ? rowSpan : 1, this));
                        DashboardCommandManagerInformation.SetCommand(new SetTopCommand(this.SelectedControl, tileInfo1.Top, this));
                        DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(this.SelectedControl, tileInfo1.Row, Grid.GetColumn(this.SelectedControl), Grid.GetColumnSpan(this.SelectedControl), rowSpan, this));
                        heightDiff = ((rowSpan > 0 ? rowSpan : 1) * TileHeight);
                        heightDiff = heightDiff - (10) * FitToScreenTransform + (0.9) * FitToScreenTransform;
                        DashboardCommandManagerInformation.SetCommand(new FrameworkElementSizeChangedCommand(heightDiff, widthDiff, this.SelectedControl, this));
                    }
                    break;
            }
            // Runs the commands queued above.
            this.command.Execute();
        }
        /// <summary>
        /// Moves the selected widget by one tile in the direction of an arrow key. The move is
        /// refused at the grid edges or when another widget occupies the target rectangle.
        /// </summary>
        public void ChangeControlPlacement(Key pressedKey)
        {
            int row = Grid.GetRow(this.SelectedControl);
            int column = Grid.GetColumn(this.SelectedControl);
            TileInformation newTileInfo = null;
            switch (pressedKey)
            {
                // At column 0 there is no tile at column -1, so no move is queued.
                case Key.Left:
                    newTileInfo = GetTileInformation(row, column - 1);
                    break;
                // A move is refused when the widget would extend past the last column; for
                // example, span 4 at column 20 cannot move to 21.
                case Key.Right:
                    newTileInfo = GetTileInformation(row, column + 1);
                    if (newTileInfo != null)
                    {
                        if ((newTileInfo.Column + Grid.GetColumnSpan(this.SelectedControl)) > ColumnCount)
                        {
                            return;
                        }
                    }
                    break;
                // At row 0 the lookup returns null, so nothing is queued.
                case Key.Up:
                    newTileInfo = GetTileInformation(row - 1, column);
                    break;
                case Key.Down:
                    // Rebuilds the tile geometry before the lookup, so a row added since the last
                    // render can be found.
                    if ((row + 1) < RowCount)
                    {
                        GenerateTileInfos(TileWidth, TileHeight);
                    }
                    newTileInfo = GetTileInformation(row + 1, column);
                    if (newTileInfo != null)
                    {
                        // A move is refused when the widget's bottom would extend past the last
                        // row.
                        if ((newTileInfo.Row + Grid.GetRowSpan(this.SelectedControl)) > RowCount)
                        {
                            return;
                        }
                    }
                    break;
            }
            if (newTileInfo != null)
            {
                // Returns without moving when any tile of the target rectangle holds a different
                // widget; tiles of the widget itself do not block.
                if (HaveAnySpaceToMove(newTileInfo.Row, newTileInfo.Column, Grid.GetRowSpan(this.SelectedControl), Grid.GetColumnSpan(this.SelectedControl), this.SelectedControl.Name))
                {
                    return;
                }
                // Repeats the right-edge bound for all four directions.
                if (newTileInfo.Column + Grid.GetColumnSpan(this.SelectedControl) > ColumnCount)
                {
                    return;
                }
                // Row, column, left and top are all set, so both the grid position and the canvas
                // position move; the tile update then records the new rectangle.
                DashboardCommandManagerInformation.SetCommand(new SetRowCommand(this.SelectedControl, newTileInfo.Row, this));
                DashboardCommandManagerInformation.SetCommand(new SetColumnCommand(this.SelectedControl, newTileInfo.Column, this));
                DashboardCommandManagerInformation.SetCommand(new SetLeftCommand(this.SelectedControl, newTileInfo.Left, this));
                DashboardCommandManagerInformation.SetCommand(new SetTopCommand(this.SelectedControl, newTileInfo.Top, this));
                DashboardCommandManagerInformation.SetCommand(new UpdateTileDetailsCommand(this.SelectedControl, newTileInfo.Row, newTileInfo.Column, Grid.GetColumnSpan(this.SelectedControl), Grid.GetRowSpan(this.SelectedControl), this));
            }
            // Runs even when no tile was found; in that case no commands were queued above.
            this.command.Execute();
        }

        /// <summary>
        /// Snaps a widget back to its span-based size when its width and height have both changed
        /// away from that size. Setting them raises SizeChanged again, and the sizes then match.
        /// </summary>
        private void frameworkElement_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            FrameworkElement frameWorkElement = sender as FrameworkElement;
            if (frameWorkElement != null)
            {
                // Same net 9.1 × FitToScreenTransform gap as AddChildren and OnRender.
                double width = (this.TileWidth * (Grid.GetColumnSpan(frameWorkElement))) - 10 * FitToScreenTransform + 0.9 * FitToScreenTransform;
                double height = (this.TileHeight * (Grid.GetRowSpan(frameWorkElement))) - 10 * FitToScreenTransform + 0.9 * FitToScreenTransform;
                // Both dimensions must differ; a widget whose width alone changed keeps its new
                // width.
                if (frameWorkElement.Width != width && frameWorkElement.Height != height)
                {
                    frameWorkElement.Width = width;
                    frameWorkElement.Height = height;
                }
            }
        }
        /// <summary>
        /// Returns false when any tile in row dRow - 1 is occupied, checking columns 0 to
        /// ColumnCount - 1; missing tiles count as empty.
        /// </summary>
        internal bool checkMinRow(int dRow)
        {

            for (int i = 0; i < ColumnCount; i++)
            {
                // Occupancy is read from the first matching detail entry for the cell.
                IEnumerable<TileDetail> Ted = (_tileDetails.Where(j => j.Row == dRow - 1 && j.Column == i));
                if (Ted.Count() > 0 && Ted.First().HasElement) { return false; }
            }
            return true;
        }
        /// <summary>
        /// Returns false when any tile in column dCol - 1 is occupied, checking rows 0 to RowCount
        /// - 1.
        /// </summary>
        internal bool checkMinCol(int dCol)
        {
            for (int i = 0; i < RowCount; i++)
            {
                IEnumerable<TileDetail> Ted = (_tileDetails.Where(j => j.Row == i && j.Column == dCol - 1));
                if (Ted.Count() > 0 && Ted.First().HasElement)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Places a widget dropped by the mouse. The widget goes to its own Grid row and column,
        /// while the tile under the pointer is only required to exist and supplies the tile size.
        /// The whole rectangle must be free.
        /// </summary>
        internal bool AddChildren(FrameworkElement frameworkElement)
        {
            _addChildren = true;
            int row = Grid.GetRow(frameworkElement);
            int column = Grid.GetColumn(frameworkElement);
            int rowSpan = Grid.GetRowSpan(frameworkElement);
            int colSpan = Grid.GetColumnSpan(frameworkElement);

            // The pointer position is read at call time, so this must run while the drop is in
            // progress.
            Point dropPosition = Mouse.GetPosition(this);
            // Returns false when the pointer is in the gap between tiles, because
            // GetTileInformation(Point) only matches the inset tile rectangles.
            TileInformation tileInfo = GetTileInformation(dropPosition);
            if (tileInfo != null)
            {
                // Refuses the drop when any tile in the target rectangle is taken. When the canvas
                // has no children, the check always passes.
                if (!ContainsElement(row, column, rowSpan, colSpan))
                {
                    return false;
                }
                // Regenerates the tile geometry when a property change has marked it stale, so the
                // tiles marked below match the current grid.
                if (!TilesGenerate)
                {
                    GenerateTileInfos(TileWidth, TileHeight);
                    TilesGenerate = true;
                }
                for (int i = row; i < row + rowSpan; i++)
                {
                    for (int j = column; j < column + colSpan; j++)
                    {
                        _tileDetails.ForEach(k =>
                        {
                            if (k.Row == i && k.Column == j)
                            {
                                k.HasElement = true;
                                k.ElementName = frameworkElement.Name;
                            }
                        });
                    }
                }
                // In design mode both spans are clamped to the grid instead of growing RowCount as
                // the other overload does. For example, row 10 with span 4 in 12 rows becomes span
                // 2.
                if (IsInDesignMode)
                {
                    if (column + colSpan > ColumnCount)
                    {
                        frameworkElement.Width = tileInfo.TileWidth * (ColumnCount - column);
                        Grid.SetColumnSpan(frameworkElement, ColumnCount - column);
                    }
                    else
                    {
                        frameworkElement.Width = tileInfo.TileWidth * colSpan;
                    }
                    // Clamping sets the row span as well, so the occupancy already marked beyond
                    // the grid has no tile entries to mark.
                    if (row + rowSpan > RowCount)
                    {
                        frameworkElement.Height = tileInfo.TileHeight * (RowCount - row);
                        Grid.SetRowSpan(frameworkElement, RowCount - row);
                    }
                    else
                    {
                        frameworkElement.Height = tileInfo.TileHeight * rowSpan;
                    }
                }
                else
                {
                    // Outside design mode the pointer tile's size times the spans gives the size.
                    frameworkElement.Width = tileInfo.TileWidth * colSpan;
                    frameworkElement.Height = tileInfo.TileHeight * rowSpan;
                }
                // This overload subtracts a flat 10 without the FitToScreenTransform scaling used
                // elsewhere. The SizeChanged snapping is not hooked here, so the size stays as
                // set.
                frameworkElement.Width = frameworkElement.Width - (10);
                frameworkElement.Height = frameworkElement.Height - (10);
                if (IsInDesignMode)
                {
                    frameworkElement.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(frameworkElement_PreviewMouseLeftButtonDown);
                }

                //**Window 8 touch option
                frameworkElement.TouchDown += new EventHandler<TouchEventArgs>(frameworkElement_TouchDown);
                //**Window 8 touch option
                Panel.SetZIndex(frameworkElement, 1);
                // No SizeChanged or ApplyTemplateCompleted handler is attached by this overload.
                this.Children.Add(frameworkElement);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Touch selection in design mode: the adorner built for the widget is created in touch
        /// form.
        /// </summary>
        private void frameworkElement_TouchDown(object sender, TouchEventArgs e)
        {

            // Focus moves to the designer's canvas grid so keyboard moves and resizes go to the
            // canvas.
            if (IsInDesignMode)
            {
                (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.CanvasGrid.Focus();
                // Must be set before SelectedControl so the selection callback passes true to
                // AddAdorner; that callback clears it again after a new selection.
                _widgetadornertouch = true;
                this.SelectedControl = sender as FrameworkElement;
                // The multi-selection toolbar is loaded only when more than one widget is selected
                // and the designer zone is active.
                if (TotalSelectedControl.Count > 1 && ResizingAdorner.FindParent<DesignPanel>(this).SelectedZone == DashboardZone.DesignerZone)
                {
                    ResizingAdorner.FindParent<DashboardDesigner>(this).DesignCanvasToolBarLoad();
                }
            }
        }
        /// <summary>
        /// Static, so one value is shared by every canvas; it carries the touch or mouse origin
        /// from the input handlers to the SelectedControl callback.
        /// </summary>
        internal static bool _widgetadornertouch = false;
        /// <summary>
        /// Selects a new data container once its template has been applied, but only in design
        /// mode.
        /// </summary>
        private void DashboardControlsContainer_ApplyTemplateCompleted(object sender, EventArgs args)
        {
            DashboardControlsContainer control = sender as DashboardControlsContainer;
            if (this.IsInDesignMode && control != null && control.IsNewDashboardControlsContainer)
            {
                SelectInitiallyCreatedControl(control);
            }
        }
        /// <summary>
        /// Selects a new widget of one of the five simple types once its template is applied.
        /// Unlike the container handler, it does not check design mode.
        /// </summary>
        private void DashboardControls_ApplyTemplateCompleted(object sender, EventArgs args)
        {
            DashboardEjFilterComboBox filtercombo = sender as DashboardEjFilterComboBox;
            DashboardImage image = sender as DashboardImage;
            DashboardLabel label = sender as DashboardLabel;
            DashboardEjRangeSlider rangeslider = sender as DashboardEjRangeSlider;
            DashboardEjDatePicker datepicker = sender as DashboardEjDatePicker;
            // Each type is tested for its own "new" flag; a widget without the flag is left
            // unselected.
            if ((filtercombo != null && filtercombo.IsNewDashboardEjFilterComboBox) || ((image != null && image.IsNewDashboardImage)) || ((label != null && label.IsNewDashboardLabel)) || ((rangeslider != null && rangeslider.IsNewDashboardEjRangeSlider)) || ((datepicker != null && datepicker.IsNewDashboardEjDatePicker)))
            {
                SelectInitiallyCreatedControl(sender);
            }
        }
        /// <summary>
        /// Makes a just-created widget the only selection.
        /// </summary>
        private void SelectInitiallyCreatedControl(object sender)
        {
            // The adorners and the selection list are cleared first, so the SelectedControl
            // callback sees the widget as not yet selected and takes the branch that adds its
            // adorner.
            this.RemoveAdorner();
            TotalSelectedControl.Clear();
            // Setting the same widget that is already SelectedControl does not raise the callback,
            // so no adorner appears in that case.
            this.SelectedControl = sender as FrameworkElement;
            if (TotalSelectedControl.Count > 1 && ResizingAdorner.FindParent<DesignPanel>(this).SelectedZone == DashboardZone.DesignerZone)
            {
                ResizingAdorner.FindParent<DashboardDesigner>(this).DesignCanvasToolBarLoad();
            }
        }
        /// <summary>
        /// Mouse selection in design mode. It also scrolls the designer so the selected widget is
        /// fully visible when the grid has more than 12 rows, recording the offsets it used.
        /// </summary>
        private void frameworkElement_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsInDesignMode)
            {
                (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.CanvasGrid.Focus();
                // Cleared so the adorner built by the selection callback is the mouse form.
                _widgetadornertouch = false;
                // Ctrl+click adds the widget to the selection, which the selection change then keeps.
                if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && this.SelectedControl != null && !TotalSelectedControl.Contains(sender as UIElement))
                {
                    TotalSelectedControl.Add(sender as UIElement);
                    AddAdorner(sender as UIElement, _widgetadornertouch);
                }
                // For a plain click this replaces the selection; after a Ctrl+click the widget is
                // already in the list, so the callback keeps the list. Clicking the current widget
                // again changes nothing.
                this.SelectedControl = sender as FrameworkElement;
                if (TotalSelectedControl.Count > 1 && ResizingAdorner.FindParent<DesignPanel>(this).SelectedZone == DashboardZone.DesignerZone)
                {
                    ResizingAdorner.FindParent<DashboardDesigner>(this).DesignCanvasToolBarLoad();
                }
            }
            // Runs in every mode, so the selected tile is also recorded outside design mode.
            if (this.SelectedControl != null)
            {
                int row = Grid.GetRow(this.SelectedControl);
                int column = Grid.GetColumn(this.SelectedControl);
                // Null when the widget's cell is not in the current tile geometry, and then no
                // scrolling happens.
                this.SelectedTileInformation = GetTileInformation(row, column);
                _isOffsetChanged = false;
                // With 12 rows or fewer the canvas needs no scrolling.
                if (RowCount > 12 && this.SelectedTileInformation != null)
                {
                    int selectedRow = Grid.GetRow(this.SelectedControl);
                    int selectedRowSpan = Grid.GetRowSpan(this.SelectedControl);
                    double currentOffset = designscroll.VerticalOffset;
                    _oldOffset = currentOffset;
                    double newOffset = currentOffset;
                    // Truncating division gives the first fully or partly visible row; for
                    // example, offset 300 and TileHeight 50 give row 6.
                    int firstVisibleRow = (int)(currentOffset / TileHeight);
                    // A widget starting above the view scrolls the view up to its top row; for
                    // example, row 3 gives 300 - 3 × 50 = 150.
                    if (selectedRow < firstVisibleRow)
                    {
                        newOffset = currentOffset - (firstVisibleRow - selectedRow) * TileHeight;
                        designscroll.ScrollToVerticalOffset(newOffset);
                        _isOffsetChanged = true;
                    }
                    else if (selectedRow + selectedRowSpan > firstVisibleRow + 15)
                    {
                        // A widget whose bottom passes row first + 15 scrolls so its bottom lands
                        // at row first + 14. For example, row 18, span 4 and first row 6 give 22 -
                        // 20 = 2 rows, so the new offset is 400.
                        newOffset = currentOffset + (selectedRow + selectedRowSpan - (firstVisibleRow + 14)) * TileHeight;
                        designscroll.ScrollToVerticalOffset(newOffset);
                        _isOffsetChanged = true;
                    }
                    // The name and offset are kept for other code that reads them after the click.
                    _controlName = this.SelectedControl.Name;
                    _offset = newOffset;
                }
            }
        }
        /// <summary>
        /// Removes one widget: frees every tile marked with its name, detaches its input handlers
        /// and removes it from Children. It returns false for null or for a widget that is not a
        /// child.
        /// </summary>
        internal bool RemoveChildren(FrameworkElement frameworkElement)
        {
            int childIndex = 0;
            int tileIndex = 0;
            if (frameworkElement != null)
            {
                // Children are matched by reference equality, not by name.
                foreach (object child in this.Children)
                {
                    if (object.Equals((FrameworkElement)child, frameworkElement))
                    {
                        // tileIndex runs in step with the foreach, so it always refers to the tile
                        // being looked at.
                        foreach (TileDetail tile in _tileDetails)
                        {
                            if (tile.ElementName == frameworkElement.Name)
                            {
                                _tileDetails[tileIndex].ElementName = null;
                                _tileDetails[tileIndex].HasElement = false;
                            }
                            tileIndex++;
                        }
                        // Removing a newly created delegate works because delegates compare equal
                        // when their target and method match.
                        frameworkElement.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(frameworkElement_PreviewMouseLeftButtonDown);
                        frameworkElement.TouchDown -= new EventHandler<TouchEventArgs>(frameworkElement_TouchDown);
                        // Removing inside the foreach is followed straight away by the return, so
                        // the enumeration never continues after the collection changes.
                        this.Children.RemoveAt(childIndex);
                        return true;
                    }
                    childIndex++;
                }
            }
            return false;
        }
        /// <summary>
        /// Width may be restored only when no tile in the column just past ColumnCount is occupied,
        /// and the grid is not narrower than the starting width allows.
        /// </summary>
        internal bool CanAdjustWidth()
        {
            // Tiles at column index ColumnCount exist only while the detail list still holds a
            // wider grid's cells.
            if (_tileDetails.Where(i => i.Column == ColumnCount).Any(i => i.HasElement))
            {
                return false;
            }
            // For example, _initialWidth 1475 and TileWidth 61.46 give Floor(24.0) = 24, so 20
            // columns return false. The test is skipped while either value is 0.
            if (_initialWidth > 0 && TileWidth > 0 && ColumnCount < Convert.ToInt32(Math.Floor(_initialWidth / TileWidth)))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Row counterpart of CanAdjustWidth: the row just past RowCount must be empty, and the
        /// grid must not be shorter than _initialHeight / TileHeight rows.
        /// </summary>
        internal bool CanAdjustHeight()
        {
            if (_tileDetails.Where(i => i.Row == RowCount).Any(i => i.HasElement))
            {
                return false;
            }
            if (_initialHeight > 0 && TileHeight > 0 && RowCount < Convert.ToInt32(Math.Floor(_initialHeight / TileHeight)))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true when the rectangle is free and false when any tile in it is taken; the
        /// tiles of the widget being placed count as taken too.
        /// </summary>
        private bool ContainsElement(int row, int col, int rowSpan, int colSpan)
        {
            // With no children every rectangle counts as free, even if stale occupancy remains in
            // _tileDetails.
            if (this.Children.Count > 0)
            {
                if (_tileDetails.Where(i => i.Column < col + colSpan && i.Row < row + rowSpan
                    && i.Column >= col && i.Row >= row).Any(tile => tile.HasElement))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// True when the single tile at row and col is occupied by any widget; controlName does not
        /// exclude the widget's own tiles.
        /// </summary>
        public bool ContainsElement(int row, int col, string controlName)
        {
            if (_tileDetails.Where(k => k.Column == col && k.Row == row).Any(tile => tile.HasElement))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true, meaning blocked, when the rectangle ends at column 25 or beyond, or when
        /// any of its tiles is occupied; the widget's own tiles count. For example, column 20 with
        /// span 5 gives 25, which is blocked.
        /// </summary>
        public bool containsElements(int row, int col, int rowSpan, int colSpan, string controlName, string controlType)
        {
            bool isInsideColumns = false;
            IEnumerable<TileDetail> tiles = _tileDetails.Where(k => k.Column >= col && k.Column < col + colSpan
                && k.Row >= row && k.Row < row + rowSpan);
            // The bound is the fixed 25, not the current ColumnCount.
            if (col + colSpan < 25)
            {
                isInsideColumns = true;
            }
            if (!isInsideColumns)
            {
                return true;
            }
            if (tiles.Any(tile => tile.HasElement))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks only the tile at the rectangle's last column in its first row. For example,
        /// column 4 with span 3 checks (row, 6); rowSpan and controlName are not used.
        /// </summary>
        public bool containsElement(int row, int col, int rowSpan, int colSpan, string controlName)
        {
            if (_tileDetails.Where(k => k.Column == col + colSpan - 1 && k.Row == row).Any(tile => tile.HasElement))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns how many columns from col are free in the row below row. It scans columns col to
        /// col + originalColSpan inclusive and stops at the first occupied tile.
        /// </summary>
        public int elementExist(int row, int col, int rowSpan, int colSpan, string controlName, int originalColSpan)
        {
            int availableColSpan = originalColSpan;
            // FirstOrDefault follows the order of _tileDetails; for a single row, that order is
            // the order in which the tiles were generated.
            TileDetail occupiedTile = _tileDetails.Where(k => k.Column >= col && k.Column <= col + originalColSpan && k.Row == row + 1)
                .FirstOrDefault(i => i.HasElement);
            if (occupiedTile != null)
            {
                // For example, col 5 with an occupied tile at column 7 gives 2. When nothing is
                // occupied, the original span is returned.
                availableColSpan = occupiedTile.Column - col;
            }
            return availableColSpan;
        }
        /// <summary>
        /// Returns null for an empty tile. The tile must exist, because FirstOrDefault yields null
        /// for a missing cell and .ElementName then throws.
        /// </summary>
        public string GetControlName(int row, int col)
        {
            return _tileDetails.Where(i => i.Column == col && i.Row == row).FirstOrDefault().ElementName;
        }
        /// <summary>
        /// True when another widget holds a tile in the columns after initialCol up to and
        /// including droppedCol, within rows initialRow to initialRow + rowSpan - 1.
        /// </summary>
        internal bool HasElementOnRight(int droppedCol, int initialRow, int initialCol, int rowSpan, string controlName)
        {
            if ((_tileDetails.Where(i => i.Column <= droppedCol && i.Column > initialCol && i.Row >= initialRow && i.Row < initialRow + rowSpan)).Any(tile => tile.HasElement
                && tile.ElementName != controlName))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when another widget holds a tile in columns droppedCol up to, but not including,
        /// initialCol, across the given rows.
        /// </summary>
        internal bool HasElementOnLeft(int droppedCol, int initialRow, int initialCol, int rowSpan, string controlName)
        {
            if ((_tileDetails.Where(i => i.Column >= droppedCol && i.Column < initialCol && i.Row >= initialRow && i.Row < initialRow + rowSpan)).Any(tile => tile.HasElement
                && tile.ElementName != controlName))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when another widget holds a tile in the rows after initialRow up to and including
        /// droppedRow, within the columns from initialCol to initialCol + colSpan - 1.
        /// </summary>
        internal bool HasElementOnBottom(int droppedRow, int initialRow, int initialCol, int colSpan, string controlName)
        {
            if ((_tileDetails.Where(i => i.Row <= droppedRow && i.Row > initialRow && i.Column >= initialCol && i.Column < initialCol + colSpan)).Any(tile => tile.HasElement
                && tile.ElementName != controlName))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when another widget holds a tile in rows droppedRow up to, but not including,
        /// initialRow, across the given columns.
        /// </summary>
        internal bool HasElementOnTop(int droppedRow, int initialRow, int initialCol, int colSpan, string controlName)
        {
            if ((_tileDetails.Where(i => i.Row >= droppedRow && i.Row < initialRow && i.Column >= initialCol && i.Column < initialCol + colSpan)).Any(tile => tile.HasElement
                && tile.ElementName != controlName))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Central selection logic. A newly chosen widget replaces the multi-selection and gets the
        /// only adorner; choosing a widget already in the multi-selection keeps the list. Every
        /// change is pushed to SelectionChanged, the widget list and the main window.
        /// </summary>
        public static readonly DependencyProperty SelectedControlProperty =
         DependencyProperty.Register("SelectedControl", typeof(FrameworkElement), typeof(GridCanvas),
            new PropertyMetadata(null,
            //We will propagate changes from the canvas and toolbox here so we can take actions on them.
              delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
              {
                  GridCanvas Modern = obj as GridCanvas;
                  if (Modern != null &&
                      args.NewValue != null)
                  {
                      //Log the selection
                      EventLogger.ParameterDictionary.Add("New Value", ((FrameworkElement)args.NewValue).Name);
                      EventLogger.LogEvent("Selected control property changed", EventLogger.Module.DesignCanvas, EventLogger.LogLevel.Debug);
                      // Membership is tested by name, so a different element with the same name
                      // counts as already selected.
                      if (!(from FrameworkElement i in Modern.TotalSelectedControl
                            select i.Name).Any(i => i == ((FrameworkElement)args.NewValue).Name))
                      {
                          // All adorners go first, so only the new widget shows one.
                          Modern.RemoveAdorner();
                          // In the design zone, if tab index is 0, we need to show the selection adorner
                          // in the server explorer zone, only tab index 1 may contain the dashboard designer object
                          if (Modern.window.DesignerTab.SelectedIndex == 0 || ((Modern.window.DesignerTab.SelectedItem is DesignerTabItem &&
                           ((DesignerTabItem)Modern.window.DesignerTab.SelectedItem).ContentType == DesignerTabItemType.DashboardDesigner)))
                          {
                              Modern.AddAdorner((FrameworkElement)args.NewValue, _widgetadornertouch);
                          }
                          // Subscribers are notified before TotalSelectedControl is reset, so they
                          // still see the previous list.
                          Modern.OnSelectionChanged((FrameworkElement)args.NewValue);
                          // The list is rebuilt with only the new widget before the widget list
                          // box is synchronised.
                          Modern.TotalSelectedControl.Clear();
                          Modern.TotalSelectedControl.Add((FrameworkElement)args.NewValue);
                          Modern.TotalSelectedControls();
                          _widgetadornertouch = false;
                      }
                      else
                      {
                          // The list and adorners are left as they are, so a Ctrl+click selection
                          // keeps every widget highlighted.
                          Modern.OnSelectionChanged((FrameworkElement)args.NewValue);
                          Modern.TotalSelectedControls();
                      }
                  }
                  else
                  {
                      // Clearing the selection removes every adorner but leaves
                      // TotalSelectedControl unchanged.
                      Modern.RemoveAdorner();
                      Modern.OnSelectionChanged(null);
                  }
                  // The main window receives the new widget, or null, on every change;
                  // IsControlSelected follows whether it is null.
                  Modern.window.DesignerTab.SelectedControl = (FrameworkElement)args.NewValue;
                  if (args.NewValue == null)
                  {
                      Modern.window.IsControlSelected = false;
                  }
                  else
                  {
                      Modern.window.IsControlSelected = true;
                  }
              }));

        /// <summary>
        /// Recomputes canvas height, tile size and tile geometry, updates the design panel's
        /// margins, draws the grid lines, then snaps every child to its tile and records its
        /// occupancy. Nothing happens until Width and Height are both above 1.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            // At the base 12 rows, _height tracks the base height at the current scale.
            if (this.RowCount == 12)
                _height = BaseHeight * this.FitToScreenTransform;
            // Width and Height default to NaN, and NaN > 1 is false, so an unsized canvas skips
            // all of this.
            if (this.Width > 1 && this.Height > 1)
            {
                base.OnRender(dc);
                // The first pass seeds _initialHeight and _height from the scaled base height.
                if (this._initialHeight.Equals(0))
                {
                    _initialHeight = (BaseHeight * this.FitToScreenTransform);
                    _height = _initialHeight;
                }
                // _initialHeight follows _height whenever the two differ.
                if (_initialHeight < _height || _isServerExplorerChanged || _initialHeight > _height)
                {
                    _initialHeight = _height;
                }
                // Each row past 12 adds one twelfth of the scaled base height. For example, with
                // base height 737.5 and 15 rows, 737.5 + 61.46 × 3 ≈ 921.9, so TileHeight stays
                // 61.46 for any row count.
                this.Height = (BaseHeight * this.FitToScreenTransform) + (BaseHeight * this.FitToScreenTransform) / 12 * (this.RowCount - 12);
                if (this._initialWidth.Equals(0))
                {
                    _initialWidth = this.Width;
                }
                // _initialWidth follows Width whenever they differ; CanAdjustWidth and Reset read
                // it.
                if (_initialWidth > this.Width || _initialWidth < this.Width)
                {
                    _initialWidth = this.Width;
                }
                // For example, 1475 / 24 ≈ 61.46; with 24 columns and 12 rows the tiles come out
                // square, because 1368 / 24 = 684 / 12 = 57 before scaling.
                this.TileWidth = Convert.ToDouble(this.Width / ColumnCount);
                // Height was set above, so this always gives the scaled base height divided by 12.
                this.TileHeight = Convert.ToDouble(this.Height / RowCount);
                // The design panel around the canvas is resized to match: a one-tile top margin, a
                // one-tile bottom spacer and the canvas width.
                if ((System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner != null)
                {
                    DesignPanel _designPanel = (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel;
                    Thickness _gridmargin = _designPanel.CanvasGrid.Margin;
                    // The top margin is taken from the design panel's DesignCanvas, which is not
                    // necessarily this instance.
                    _gridmargin.Top = _designPanel.DesignCanvas.TileHeight;
                    _designPanel.CanvasGrid.Margin = _gridmargin;
                    // The bottom spacer uses this canvas's tile height.
                    _designPanel.CanvasBottomHeight.Height = this.TileHeight;
                    // Both surrounding grids take the canvas width recorded above.
                    _designPanel.CanvasGrid.Width = _initialWidth;
                    _designPanel.GridCanvasGrid.Width = _initialWidth;
                    if (_isServerExplorerChanged)
                    {
                        Thickness _srvcontrolMargin = _designPanel.ControlPlacementBorder.Margin;
                        _srvcontrolMargin.Left = 0;
                        _srvcontrolMargin.Right = 0;
                        _designPanel.ControlPlacementBorder.Margin = _srvcontrolMargin;
                    }
                    else
                    {
                        Thickness _srvcontrolMargin = _designPanel.ControlPlacementBorder.Margin;
                        _srvcontrolMargin.Left = 0;
                        _srvcontrolMargin.Right = 0;
                        _designPanel.ControlPlacementBorder.Margin = _srvcontrolMargin;
                    }
                }
                // Grid lines are drawn only for the two grid layouts; the freeform layouts get
                // none.
                if (this.ShowGridLines)
                {
                    Pen pen = new Pen((Brush)new BrushConverter().ConvertFrom("#ffd3d3d3"), 0.5);
                    pen.DashStyle = DashStyles.Solid;
                    switch (this.CanvasLayout)
                    {
                        case CanvasLayout.DesktopGridCanvas:
                            // Steps one tile at a time across the full actual size; a final
                            // partial step up to the edge draws an extra, clipped cell.
                            for (double j = 0; j <= this.ActualWidth; j += this.TileWidth)
                            {
                                for (double i = 0; i <= this.ActualHeight; i += this.TileHeight)
                                {
                                    // Each cell is inset by 1 + 4.5 × scale and shrunk by 1 + 10 ×
                                    // scale, matching the widget gap. For example, at scale 1 a
                                    // 61.46 tile draws at 5.5 with size 50.46.
                                    dc.DrawRectangle(Brushes.Transparent, pen, new Rect(j + 1 + (4.5) * FitToScreenTransform, i + 1 + (4.5) * FitToScreenTransform, this.TileWidth - 1 - (10) * FitToScreenTransform, this.TileHeight - 1 - (10) * FitToScreenTransform));

                                }
                            }
                            break;
                        case CanvasLayout.CustomGridCanvas:
                            // The custom grid draws up to CustomWidth and CustomHeight minus 10
                            // instead of the actual size.
                            for (double j = 0; j <= this.CustomWidth - 10; j += this.TileWidth)
                            {
                                for (double i = 0; i <= this.CustomHeight - 10; i += this.TileHeight)
                                {
                                    // Custom cells use a fixed 10-unit inset that does not depend
                                    // on the scale.
                                    dc.DrawRectangle(Brushes.Transparent, pen, new Rect(j + 10, i + 10, this.TileWidth - 10, this.TileHeight - 10));
                                }
                            }
                            break;
                    }
                }
                // Geometry is rebuilt only when a property change or SetDesignerSize has marked it
                // stale; otherwise the tiles from the previous pass are reused.
                if (TilesGenerate == false)
                {
                    GenerateTileInfos(this.TileWidth, this.TileHeight);
                    this.TilesGenerate = true;
                }
                // Recorded after the tile size is final for this pass.
                this.TileSize = new Size(this.TileWidth, this.TileHeight);

                int row = 0;
                int col = 0;
                foreach (FrameworkElement child in this.Children)
                {
                    if (col == ColumnCount) // After completing each row/column, jump to the new row/colum
                    {
                        if (this.CanvasLayout == CanvasLayout.DesktopFreeform)
                        {
                            col = 0;
                            row += this.FreeformSize == FreeformSize.Small ? 4 : 2;
                        }
                        else if (this.CanvasLayout == CanvasLayout.DesktopGridCanvas)
                        {
                            col = 0;
                            row += 1;
                        }
                    }
                    // Each child's cell comes from its Grid attached values, which are the
                    // canvas's record of position and span.
                    int currentRow = Grid.GetRow(child),
                    currentCol = Grid.GetColumn(child),
                    currentRowSpan = Grid.GetRowSpan(child),
                    currentColSpan = Grid.GetColumnSpan(child);
                    // Only after a freeform size change, and not during a deserialized layout
                    // change, are cell coordinates rescaled.
                    if (_isPixelChanged && this.CanvasLayout == CanvasLayout.DesktopFreeform && !(this.FromDeserializedLayoutChange))
                    {
                        // Integer division truncates; for example, row 5 span 3 becomes row 2 span
                        // 1.
                        if (this.FreeformSize == FreeformSize.Large)
                        {
                            currentRow /= 2;
                            currentCol /= 2;
                            currentColSpan /= 2;
                            currentRowSpan /= 2;
                        }
                        // Going back to Small doubles every value; for example, row 2 span 1
                        // becomes row 4 span 2.
                        if (this.FreeformSize == FreeformSize.Small)
                        {
                            currentColSpan *= 2;
                            currentRowSpan *= 2;
                            currentCol *= 2;
                            currentRow *= 2;
                        }
                    }
                    // A span of 0 is treated as 1; the size subtracts the same net 9.1 × scale gap
                    // used when adding and resizing.
                    child.Height = (this.TileHeight * (currentRowSpan == 0 ? 1 : currentRowSpan)) - (10) * FitToScreenTransform + (0.9) * FitToScreenTransform;
                    child.Width = (this.TileWidth * (currentColSpan == 0 ? 1 : currentColSpan)) - (10) * FitToScreenTransform + (0.9) * FitToScreenTransform;
                    // When the cell is outside the current grid, the child keeps its old position
                    // and attached values, but its size and occupancy are still updated below.
                    TileInformation tileInformation = GetTileInformation(currentRow, currentCol);
                    if (tileInformation != null)
                    {
                        // Top and Left come from the tile's inset corner, so children sit inside
                        // the drawn grid cells.
                        Canvas.SetTop(child, tileInformation.Top);
                        Canvas.SetLeft(child, tileInformation.Left);
                        Grid.SetColumn(child, currentCol);
                        Grid.SetRow(child, currentRow);
                        Grid.SetColumnSpan(child, currentColSpan == 0 ? 1 : currentColSpan);
                        Grid.SetRowSpan(child, currentRowSpan == 0 ? 1 : currentRowSpan);
                    }
                    // Re-marks the child's tiles each pass; this sets IsDirty unless the design
                    // panel is loading a deserialized report.
                    this.UpdateTileDetails(currentRow, currentCol, currentRowSpan, currentColSpan, child.Name, DesignPanel.IsDeserializedReportDesignPanel);
                }
                // These flags are consumed by one completed pass, so a later render does not
                // rescale or re-handle the same change.
                this.FromDeserializedLayoutChange = false;
                _isPixelChanged = false;
                _isLayoutChanged = false;
                _isTransformChanged = false;
            }
        }
        /// <summary>
        /// Rebuilds the row-major tile geometry for the current RowCount and ColumnCount, then
        /// reconciles the occupancy list with it so existing occupancy survives where the cell
        /// still exists.
        /// </summary>
        public void GenerateTileInfos(double gridWidth, double gridHeight)
        {
            _tileInformations = new List<TileInformation>();
            //Generate the tile informations based on the gridWidth and
            //gridHeight values.
            for (int i = 0; i < RowCount; i++)
            {
                // Row tops are plain multiples of the tile height; the scaled inset is applied per
                // tile.
                var top = i * gridHeight;
                for (int j = 0; j < ColumnCount; j++)
                {
                    var left = j * gridWidth;
                    // Each tile is inset 5 × scale - 0.5 at top and left and ends 10 × scale short
                    // of the next. For example, at scale 1 with 61.46 tiles, row 1 col 2 spans
                    // 127.42 to 179.38 horizontally and 65.96 to 117.92 vertically.
                    _tileInformations.Add(new TileInformation
                    {
                        Column = j,
                        Row = i,
                        TileHeight = gridHeight,
                        TileWidth = gridWidth,
                        Top = top + (5 * FitToScreenTransform) - 0.5,
                        Left = left + (5 * FitToScreenTransform) - 0.5,
                        Bottom = (top + (5 * FitToScreenTransform) + (gridHeight - (10 * FitToScreenTransform))),
                        Right = (left + (5 * FitToScreenTransform) + (gridWidth - (10 * FitToScreenTransform)))
                    });

                }
            }
            // On the first generation, one empty detail is created per tile.
            if (_tileDetails.Count == 0)
            {
                foreach (TileInformation item in _tileInformations)
                {
                    _tileDetails.Add(new TileDetail
                    {
                        Column = item.Column,
                        Row = item.Row
                    });
                }
            }
            else
            {
                // A larger grid appends details only for cells not already present, so existing
                // occupancy is kept.
                if (_tileInformations.Count > _tileDetails.Count)
                {
                    foreach (TileInformation item in _tileInformations)
                    {
                        // Cells are matched by row and column, not by list position.
                        if (!(_tileDetails.Any(i => i.Row == item.Row && i.Column == item.Column)))
                        {
                            _tileDetails.Add(new TileDetail
                            {
                                Column = item.Column,
                                Row = item.Row
                            });
                        }
                    }
                }
                else if (_tileInformations.Count < _tileDetails.Count)
                {
                    // A smaller grid rebuilds the detail list in the new tile order; occupancy in
                    // the cells that disappear is lost.
                    List<TileDetail> tileDetails = new List<TileDetail>();
                    foreach (TileInformation item in _tileInformations)
                    {
                        // FirstOrDefault adds null when a cell has no detail.
                        tileDetails.Add(_tileDetails.Where(i => i.Row == item.Row && i.Column == item.Column).FirstOrDefault());
                    }
                    // When the tile and detail counts are equal, the list is left as it is, even
                    // if the grid's shape changed.
                    _tileDetails = tileDetails;
                }
            }
        }

        /// <summary>
        /// Returns the first tile whose inset rectangle contains the point, edges included. Points
        /// in the gaps between tiles return null, and _tileInformations must already be generated.
        /// </summary>
        internal TileInformation GetTileInformation(Point point)
        {
            return (from i in _tileInformations
                    where i.Left <= point.X & i.Top <= point.Y
                    & i.Bottom >= point.Y & i.Right >= point.X
                    select i).FirstOrDefault();
        }
        /// <summary>
        /// Returns the tile at row and col, or null when it lies outside the current grid.
        /// </summary>
        public TileInformation GetTileInformation(int row, int col)
        {
            // When there is no geometry yet, or no tile size, it is generated from Width and
            // Height directly; TileWidth and TileHeight are not changed by this.
            if (_tileInformations == null || this.TileHeight == 0 || this.TileWidth == 0)
            {
                GenerateTileInfos(Convert.ToDouble(this.Width / ColumnCount), Convert.ToDouble(this.Height / RowCount));
            }
            // The first match is returned; each row and column pair occurs once per generation.
            return (from i in _tileInformations
                    where i.Column == col
                    & i.Row == row
                    select i).FirstOrDefault();
        }
        /// <summary>
        /// Removes every child, detaching the input handlers and disposing each known widget type.
        /// The occupancy list is not touched; Reset clears it.
        /// </summary>
        internal void ClearChildren()
        {
            this.RemoveAdorner();
            // Iterating from the end keeps RemoveAt from shifting children that have not been
            // visited yet.
            for (int i = this.Children.Count - 1; i >= 0; i--)
            {
                FrameworkElement control = this.Children[i] as FrameworkElement;
                if (control != null)
                {
                    control.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(frameworkElement_PreviewMouseLeftButtonDown);
                    //**Window 8 touch option
                    control.TouchDown -= new EventHandler<TouchEventArgs>(frameworkElement_TouchDown);
                    //**Window 8 touch option
                    DashboardControlsContainer container = control as DashboardControlsContainer;
                    // Each child is disposed as the first of the six types it matches; other
                    // element types are removed without disposal.
                    if (container != null)
                    {
                        container.Dispose();
                    }
                    else
                    {
                        DashboardLabel lbl = control as DashboardLabel;
                        if (lbl != null)
                        {
                            lbl.Dispose();
                        }
                        else
                        {
                            DashboardImage image = control as DashboardImage;
                            if (image != null)
                            {
                                image.Dispose();
                            }
                            else
                            {
                                DashboardEjDatePicker datepicker = control as DashboardEjDatePicker;
                                if (datepicker != null)
                                {
                                    datepicker.Dispose();
                                }
                                else
                                {
                                    DashboardEjFilterComboBox filtercombo = control as DashboardEjFilterComboBox;
                                    if (filtercombo != null)
                                    {
                                        filtercombo.Dispose();
                                    }
                                    else
                                    {
                                        DashboardEjRangeSlider rgslider = control as DashboardEjRangeSlider;
                                        if (rgslider != null)
                                        {
                                            rgslider.Dispose();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Removal happens even for children that are not FrameworkElements.
                this.Children.RemoveAt(i);
                control = null;
            }
        }
        /// <summary>
        /// Clears occupancy and geometry, then recomputes the grid counts from the recorded
        /// starting size and the current tile size.
        /// </summary>
        internal void Reset()
        {
            // All occupancy is dropped, so every widget must be re-marked after a reset.
            _tileDetails.Clear();
            _tileInformations = null;
            // 0 / 0 gives NaN, so an unrendered canvas with no recorded width skips the recount.
            if (!Double.IsNaN(Math.Floor(_initialWidth / this.TileWidth)))
            {
                // For example, 1475 / 61.46 gives 24 columns and 737.5 / 61.46 gives 12 rows; each
                // assignment runs the property callbacks.
                this.ColumnCount = Convert.ToInt32(Math.Floor(_initialWidth / this.TileWidth));
                this.RowCount = Convert.ToInt32(Math.Floor(_initialHeight / this.TileHeight));
                GenerateTileInfos(this.TileWidth, this.TileHeight);
            }
        }
        /// <summary>
        /// Shows a ResizingAdorner on a widget and raises it to Z index 1. The adorner layer found
        /// here is stored in ALayer and used by every later adorner removal.
        /// </summary>
        internal void AddAdorner(UIElement uielement, bool widgetAdornertouch)
        {
            Panel.SetZIndex(uielement, 1);
            // ALayer is replaced on every call, so removal uses the layer of the last adorned
            // widget.
            ALayer = AdornerLayer.GetAdornerLayer(uielement);
            // The touch flag picks the adorner's touch or mouse form.
            ResizingAdorner resizingAdorner = new ResizingAdorner(uielement, this, widgetAdornertouch);
            resizingAdorner.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(resizingAdorner_PreviewMouseLeftButtonDown);
            resizingAdorner.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(resizingAdorner_PreviewMouseLeftButtonDown);
            // Adding the adorner displays it over the widget.
            ALayer.Add(resizingAdorner);
        }
        /// <summary>
        /// Click on an adorner. With Ctrl held, the widget is taken out of the multi-selection.
        /// Without Ctrl, while several widgets are selected, the selection collapses to the clicked
        /// one.
        /// </summary>
        internal void resizingAdorner_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                if ((sender is ResizingAdorner) && (((sender as ResizingAdorner).AdornedElement) is FrameworkElement))
                {
                    string controlname = (((sender as ResizingAdorner).AdornedElement) as FrameworkElement).Name;
                    // Looks the widget up in the selection by name.
                    FrameworkElement control = (from FrameworkElement i in TotalSelectedControl.Cast<FrameworkElement>() where i.Name == controlname select i).FirstOrDefault();
                    if (control != null)
                    {
                        RemoveAdorner(control);
                        TotalSelectedControl.Remove(control);
                        if (this.SelectedControl != null)
                        {
                            // When the removed widget was the primary one, the first remaining
                            // widget becomes primary; when none remain, the selection becomes
                            // null; otherwise the primary widget is kept.
                            this.SelectedControl = TotalSelectedControl.Count > 0 ? (control.Name == this.SelectedControl.Name ? (FrameworkElement)TotalSelectedControl[0] : this.SelectedControl) : null;
                            // An emptied list notifies subscribers with the current
                            // SelectedControl.
                            if (TotalSelectedControl.Count == 0)
                            {
                                OnSelectionChanged(this.SelectedControl);
                            }
                        }
                    }
                    this.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(resizingAdorner_PreviewMouseLeftButtonDown);
                    return;
                }
            }
            // Without Ctrl, a click on one adorner in a multi-selection keeps only that widget.
            if (TotalSelectedControl.Count > 1)
            {
                if ((sender is ResizingAdorner) && (((sender as ResizingAdorner).AdornedElement) is FrameworkElement))
                {
                    this.RemoveAdorner();
                    TotalSelectedControl.Clear();
                    // Set to null first, so the next assignment is a real change even when the
                    // clicked widget was already primary; otherwise the callback would not run.
                    this.SelectedControl = null;
                    // The widget is found among the children by the adorned element's name; the
                    // callback then gives it the single adorner.
                    this.SelectedControl = (from FrameworkElement i in this.Children.Cast<FrameworkElement>() where i.Name == (((sender as ResizingAdorner).AdornedElement) as FrameworkElement).Name select i).FirstOrDefault(); ;
                }
            }
        }
        /// <summary>
        /// Removes the first adorner of every child and resets their Z index. It does nothing until
        /// AddAdorner has stored a layer.
        /// </summary>
        internal void RemoveAdorner()
        {
            if (ALayer != null)
            {
                // Every child's Z index is cleared, not only the adorned ones.
                foreach (UIElement item in this.Children)
                {
                    item.ClearValue(Panel.ZIndexProperty);
                    // AdornerLayer.GetAdorners returns null for an element with no adorners, hence
                    // the null check before Any.
                    if (ALayer.GetAdorners(item) != null)
                    {
                        if (ALayer.GetAdorners(item).Any())
                        {
                            ALayer.Remove(ALayer.GetAdorners(item).First());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Keeps every adorner but disables its visual children through
        /// ResizingAdorner.DisableVisualChildren; Z indexes are reset as in RemoveAdorner.
        /// </summary>
        internal void DisableAdornerElements()
        {
            if (ALayer != null)
            {
                foreach (UIElement item in this.Children)
                {
                    item.ClearValue(Panel.ZIndexProperty);
                    if (ALayer.GetAdorners(item) != null)
                    {
                        if (ALayer.GetAdorners(item).Any())
                        {
                            Adorner tmpAdorner = ALayer.GetAdorners(item).First();
                            ResizingAdorner resizingAdorner = tmpAdorner as ResizingAdorner;
                            if (tmpAdorner != null && resizingAdorner != null)
                            {
                                // Only the first adorner of each child, and only a
                                // ResizingAdorner, is disabled.
                                resizingAdorner.DisableVisualChildren();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Single-widget form of RemoveAdorner, used when one widget leaves a multi-selection.
        /// </summary>
        internal void RemoveAdorner(UIElement uielement)
        {
            if (ALayer != null)
            {
                uielement.ClearValue(Panel.ZIndexProperty);
                if (ALayer.GetAdorners(uielement) != null)
                {
                    if (ALayer.GetAdorners(uielement).Any())
                    {
                        ALayer.Remove(ALayer.GetAdorners(uielement).First());
                    }
                }
            }
        }
        /// <summary>
        /// Packs the drag position, size and scroll changes into AutoScrollEventArgs and raises
        /// ScrollDragEnd.
        /// </summary>
        public void NotifyScrollViewerAutoDrag(double pointX, double pointY, double width, double height, double verticalChange, double horizontalChange)
        {
            AutoScrollEventArgs autoScrollEventArgs = new AutoScrollEventArgs();
            autoScrollEventArgs.XAxis = pointX;
            autoScrollEventArgs.YAxis = pointY;
            autoScrollEventArgs.Height = height;
            autoScrollEventArgs.Width = width;
            autoScrollEventArgs.VerticalChange = verticalChange;
            autoScrollEventArgs.HorizontalChange = horizontalChange;
            OnScrollDragCompleted(autoScrollEventArgs);
        }
        #endregion
        #region Protected

        /// <summary>
        /// The event is raised only when it has subscribers.
        /// </summary>
        protected virtual void OnScrollDragCompleted(AutoScrollEventArgs args)
        {
            if (ScrollDragEnd != null)
            {
                ScrollDragEnd.Invoke(this, args);
            }
        }

        #endregion
        #region Interface Implementation
        #region INotifyPropertyChanged Implementation

        /// <summary>
        /// Raised only for IsDirty.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called from the IsDirty setter with the property name.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #region IDisposable
        /// <summary>
        /// Detaches every subscriber of the three events, empties the occupancy list and clears all
        /// bindings on the canvas; children and adorners stay as they are.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Everything here runs only on the explicit Dispose path.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each subscriber is removed from the invocation list, so no handler still
                // references this canvas after disposal.
                if (PropertyChanged != null)
                {
                    foreach (PropertyChangedEventHandler item in PropertyChanged.GetInvocationList())
                    {
                        PropertyChanged -= item;
                    }
                }
                if (SelectionChanged != null)
                {
                    foreach (SelectionChangedEventHandler item in SelectionChanged.GetInvocationList())
                    {
                        SelectionChanged -= item;
                    }
                }

                if (ScrollDragEnd != null)
                {
                    foreach (AutoScrollViewerDragEndEventHandler item in ScrollDragEnd.GetInvocationList())
                    {
                        ScrollDragEnd -= item;
                    }
                }

                // clear tileDetails
                if (_tileDetails != null && _tileDetails.Count > 0)
                {
                    // Removes entries from the end so indices that have not been visited yet stay
                    // valid.
                    for (int i = _tileDetails.Count - 1; i >= 0; i--)
                    {
                        TileDetail item = _tileDetails[i];
                        _tileDetails.Remove(item);
                        item = null;
                    }
                }
                // Clears every binding set on this canvas's dependency properties.
                BindingOperations.ClearAllBindings(this);
            }
        }
        #endregion
        #endregion
        #region Tile Checks
        /// <summary>
        /// This method check whether control exists
        /// </summary>
        /// <param name="initialRow">This parameter defines initila row</param>
        /// <param name="initialCol">This parameter defines initial col</param>
        /// <returns>returns boolean</returns>
        public bool HasElements(int initialRow, int initialCol, string controlName, int droppedrow)
        {
            // Scans rows from initialRow up to droppedrow, from bottom to top and inclusive, at
            // columns from initialCol onward. It stops at the first tile of another widget and
            // stores row + 1 in rowCount; for example, with one found at row 13, rowCount is 14.
            this.iscontains = false;
            // The loop counts down, so droppedrow must not be greater than initialRow or nothing
            // is scanned.
            for (int j = initialRow; j >= droppedrow; j--)
            {
                foreach (TileDetail hasChild in _tileDetails.Where(i => i.Column >= initialCol && i.Row == j))
                {
                    if (hasChild.HasElement)
                    {
                        if (hasChild.ElementName != controlName)
                        {
                            this.iscontains = true;
                            // rowCount holds the found widget's row plus one, which is the count
                            // needed to keep that row.
                            this.rowCount = hasChild.Row + 1;
                            break;
                        }
                    }
                }
                if (this.iscontains)
                    break;
            }
            if (this.iscontains)
                return true;
            else
                return false;
        }
        /// <summary>
        /// True when another widget holds any tile in the inclusive rectangle from initialRow to
        /// droppedRow and from initialCol to droppedCol.
        /// </summary>
        public bool HasElement(int droppedRow, int droppedCol, int initialRow, int initialCol, string controlName)
        {
            if ((_tileDetails.Where(i => i.Row <= droppedRow && i.Column <= droppedCol && i.Column >= initialCol && i.Row >= initialRow)).Any(tile => tile.HasElement
                && tile.ElementName != controlName))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// This method check whether control exists
        /// </summary>
        /// <param name="initialRow">This parameter defines initila row</param>
        /// <param name="initialCol">This parameter defines initial col</param>
        /// <returns>returns boolean</returns>
        public bool HasExits(int initialRow, int initialCol, string controlName, int droppedrow)
        {
            // Same scan as HasElements, except that droppedrow itself is excluded; the scan stops
            // at droppedrow + 1.
            this.iscontains = false;
            // For example, initialRow 15 with droppedrow 12 scans rows 15 down to 13.
            for (int j = initialRow; j >= droppedrow + 1; j--)
            {
                foreach (TileDetail hasChild in _tileDetails.Where(i => i.Column >= initialCol && i.Row == j))
                {
                    if (hasChild.HasElement)
                    {
                        if (hasChild.ElementName != controlName)
                        {
                            this.iscontains = true;
                            this.rowCount = hasChild.Row + 1;
                            break;
                        }
                    }
                }
                if (this.iscontains)
                    break;
            }
            if (this.iscontains)
                return true;
            else
                return false;
        }
        /// <summary>
        /// This method check whether control exists
        /// </summary>
        /// <param name="initialRow">This parameter defines initila row</param>
        /// <param name="initialCol">This parameter defines initial col</param>
        /// <returns>returns boolean</returns>
        public bool HasExits(int initialRow, int initialCol, string controlName)
        {
            // Same scan as HasElements, with the lower end fixed at row 11; an initialRow below 11
            // scans nothing.
            this.iscontains = false;
            // The fixed lower row of 11 is inclusive.
            for (int j = initialRow; j >= 11; j--)
            {
                foreach (TileDetail hasChild in _tileDetails.Where(i => i.Column >= initialCol && i.Row == j))
                {
                    if (hasChild.HasElement)
                    {
                        if (hasChild.ElementName != controlName)
                        {
                            this.iscontains = true;
                            this.rowCount = hasChild.Row + 1;
                            break;
                        }
                    }
                }
                if (this.iscontains)
                    break;
            }
            if (this.iscontains)
                return true;
            else
                return false;
        }
        /// <summary>
        /// This method check especialy for filter control
        /// </summary>
        /// <param name="initialRow">this parameter define initial row</param>
        /// <param name="initialCol">this parameter define initial col</param>
        /// <param name="controlName">this parameter define controlname</param>
        /// <returns></returns>
        public bool HasExists(int initialRow, int initialCol, string controlName)
        {
            // Checks a single row, at columns from initialCol onward, for another widget; when one
            // is found, rowCount is set to that row + 1.
            this.iscontains = false;
            foreach (TileDetail hasChild in _tileDetails.Where(i => i.Column >= initialCol && i.Row == initialRow))
            {
                if (hasChild.HasElement)
                {
                    if (hasChild.ElementName != controlName)
                    {
                        this.iscontains = true;
                        this.rowCount = hasChild.Row + 1;
                        break;
                    }
                }
            }
            if (this.iscontains)
                return true;
            else
                return false;
        }
        /// <summary>
        /// This method check especially for filter control
        /// </summary>
        /// <param name="initialRow">this parameter define initialrow</param>
        /// <param name="initialCol">this parameter define initial col</param>
        /// <param name="colspan">this parameter define colspan</param>
        /// <param name="controlName">this parameter define controlname</param>
        /// <returns></returns>
        public bool HasExists(int initialRow, int initialCol, int colspan, string controlName)
        {
            // Looks only at the tile at initialRow and initialCol, since the column test requires
            // equality; rowCount is not updated.
            this.iscontains = false;
            // The upper column bound cannot narrow the match once the column equals initialCol.
            foreach (TileDetail hasChild in _tileDetails.Where(i => i.Column == initialCol && i.Column <= initialCol + colspan && i.Row == initialRow))
            {
                if (hasChild.HasElement)
                {
                    if (hasChild.ElementName != controlName)
                    {
                        this.iscontains = true;
                        break;
                    }
                }
            }
            if (this.iscontains)
                return true;
            else
                return false;
        }
        /// <summary>
        /// This method check whether control exist below the control dragged in filter zone
        /// </summary>
        /// <param name="initialRow">This parameter defines initial row</param>
        /// <param name="initialCol">This parameter defines initial col</param>
        /// <returns>returns boolean</returns>
        public bool HasExits(int initialRow, int initialCol)
        {
            // Like the three-argument HasExits with rows down to 11, but any widget counts, since
            // no name is excluded.
            this.iscontains = false;
            for (int j = initialRow; j >= 11; j--)
            {
                foreach (TileDetail hasChild in _tileDetails.Where(i => i.Column >= initialCol && i.Row == j))
                {
                    if (hasChild.HasElement)
                    {
                        this.iscontains = true;
                        this.rowCount = hasChild.Row + 1;
                        break;
                    }
                }
                if (this.iscontains)
                    break;
            }
            if (this.iscontains)
                return true;
            else
                return false;
        }
        /// <summary>
        /// This method check whether row is exceeded or not
        /// </summary>
        /// <param name="row">this parameter defines row</param>
        /// <param name="col">this parameter defines col</param>
        /// <returns>returns row</returns>
        public int MaxRowCount(int row, int col)
        {
            // Finds the lowest row from row - 1 up to row 12 that holds a widget at columns from
            // col onward, and returns that row + 1. When none is found it returns row; for
            // example, row 16 with a widget at row 13 returns 14.
            int rowcount = row;
            // Row 12 is the inclusive lower end; with row 12 or less nothing is scanned.
            for (int j = row - 1; j >= 12; j--)
            {
                foreach (TileDetail hasChild in _tileDetails.Where(i => i.Column >= col && i.Row == j))
                {
                    if (hasChild.HasElement)
                    {
                        // The first hit from the bottom gives the deepest occupied row, so the
                        // result keeps that row inside the count.
                        rowcount = j + 1;
                        return rowcount;
                    }
                }
            }
            return rowcount;
        }
        /// <summary>
        /// True when another widget holds a tile in rows droppedRow up to, but not including,
        /// bottomRow, and columns rightCol up to, but not including, droppedCol.
        /// </summary>
        internal bool HasElementOnTopRight(int droppedRow, int droppedCol, int bottomRow, int rightCol, string controlName)
        {
            if ((_tileDetails.Where(i => i.Row >= droppedRow && i.Column < droppedCol && i.Column >= rightCol && i.Row < bottomRow)).Any(tile => tile.HasElement
                && tile.ElementName != controlName))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when another widget holds a tile in rows droppedRow up to, but not including,
        /// bottomRow, and columns droppedCol up to, but not including, rightCol.
        /// </summary>
        internal bool HasElementOnTopLeft(int droppedRow, int droppedCol, int bottomRow, int rightCol, string controlName)
        {
            if ((_tileDetails.Where(i => i.Row >= droppedRow && i.Column >= droppedCol && i.Column < rightCol && i.Row < bottomRow)).Any(tile => tile.HasElement
                && tile.ElementName != controlName))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when another widget holds a tile in rows row to droppedRow inclusive, and columns
        /// droppedCol up to, but not including, rightCol.
        /// </summary>
        internal bool HasElementOnBottomLeft(int droppedRow, int droppedCol, int row, int rightCol, string controlName)
        {
            if ((_tileDetails.Where(i => i.Row <= droppedRow && i.Column >= droppedCol && i.Column < rightCol && i.Row >= row)).Any(tile => tile.HasElement
                && tile.ElementName != controlName))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks whether any space available to move the specific area
        /// </summary>
        /// <param name="droppedRow"> Row of element to be moved</param>
        /// <param name="droppedCol">Col of element to be moved</param>
        /// <param name="rowSpan">Rows to be spaned</param>
        /// <param name="colSpan">Cols to be spaned</param>
        /// <param name="controlName">control name to be checked</param>
        /// <returns></returns>
        internal bool HaveAnySpaceToMove(int droppedRow, int droppedCol, int rowSpan, int colSpan, string controlName)
        {
            // Returns true when any tile of the rectangle belongs to a different widget, so true
            // means the move is blocked. Tiles of controlName itself do not count.
            if ((_tileDetails.Where(i => i.Column >= droppedCol
                && i.Row >= droppedRow
                && i.Column < droppedCol + colSpan
                && i.Row < droppedRow + rowSpan)).Any(tile => tile.HasElement
                && tile.ElementName != controlName))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks whether control has any space to be placed
        /// </summary>
        /// <param name="droppedRow">Starting row</param>
        /// <param name="droppedCol">Starting col</param>
        /// <param name="rowSpan">Total Rows to be spaned</param>
        /// <param name="colSpan">Total Cols to be spaned</param>
        /// <returns></returns>
        internal bool HaveSpaceForControl(int droppedRow, int droppedCol, int rowSpan, int colSpan)
        {
            // The bounds come from the static defaults, 12 rows and 24 columns unless reassigned,
            // not from the current RowCount and ColumnCount.
            int rowCount = DesignCanvasRowCount;
            int columnCount = DesignCanvasColumnCount;
            // For example, row 10 with span 3 gives 13, which is over 12, so there is no space.
            if ((droppedCol + colSpan) > columnCount || (droppedRow + rowSpan) > rowCount)
            {
                return false;
            }
            // Any occupied tile blocks the placement, including tiles of the widget being placed.
            if ((_tileDetails.Where(i => i.Column >= droppedCol
               && i.Row >= droppedRow
               && i.Column < droppedCol + colSpan
               && i.Row < droppedRow + rowSpan)).Any(tile => tile.HasElement))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Update details in tiledetails
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="rowSpan"></param>
        /// <param name="colSpan"></param>
        /// <param name="controlName"></param>
        /// <param name="isDeserializedControl">True when called from deserialization, false when called from other areas</param>
        internal void UpdateTileDetails(int row, int col, int rowSpan, int colSpan, string controlName, bool isDeserializedControl)
        {
            // Re-marks the widget's tiles; IsDirty is left unchanged while a deserialized report
            // is loading.
            SetTileDetails(row, col, rowSpan, colSpan, controlName);
            if (!isDeserializedControl)
            {
                this.IsDirty = true;
            }
        }
        internal void UpdateTileDetails(int row, int col, int rowSpan, int colSpan, string controlName)
        {
            // Re-marks the widget's tiles and always sets IsDirty.
            SetTileDetails(row, col, rowSpan, colSpan, controlName);
            this.IsDirty = true;
        }
        private void SetTileDetails(int row, int col, int rowSpan, int colSpan, string controlName)
        {
            // First frees every tile carrying this name, so a moved or shrunk widget leaves no
            // stale marks behind.
            _tileDetails.Where(i => i.ElementName == controlName).ToList().ForEach
                (
                i =>
                {
                    i.HasElement = false;
                    i.ElementName = null;
                });
            // Then claims the whole rectangle and overwrites any other widget's marks in it;
            // callers check for conflicts beforehand.
            _tileDetails.Where(i => i.Column < col + colSpan && i.Row < row + rowSpan
                    && i.Column >= col && i.Row >= row)
                    .ToList().ForEach
                    (
                    i =>
                    {
                        i.HasElement = true;
                        i.ElementName = controlName;
                    });

        }
        #endregion
        /// <summary>
        /// One occupancy entry per grid cell, holding whether the cell is taken and by which widget
        /// name. Entries are found by row and column, and GenerateTileInfos keeps the list in step
        /// with the geometry.
        /// </summary>
        private List<TileDetail> _tileDetails = new List<TileDetail>();
        #region Fields
        /// <summary>
        /// Scaled base height recorded by OnRender; Reset and CanAdjustHeight divide it by
        /// TileHeight to get the starting row count.
        /// </summary>
        public double _initialHeight;
        /// <summary>
        /// Canvas width recorded by OnRender, used to get the starting column count.
        /// </summary>
        private double _initialWidth;
        /// <summary>
        /// ChangeControlSize and ChangeControlPlacement queue commands through the static
        /// SetCommand and then call Execute on this instance.
        /// </summary>
        private DashboardCommandManagerInformation command = new DashboardCommandManagerInformation();
        private bool _isDirty;
        /// <summary>
        /// Tile geometry in row-major order. It is null until first generated and again after
        /// Reset; GetTileInformation(row, col) regenerates it on demand.
        /// </summary>
        private List<TileInformation> _tileInformations;
        /// <summary>
        /// Set once the geometry matches the current grid; every property change that affects the
        /// grid clears it.
        /// </summary>
        private bool _tilesGenerate;
        /// <summary>
        /// Set by layout and row count changes; it makes the row and column callbacks skip the
        /// occupied-row and occupied-column checks.
        /// </summary>
        private bool _isLayoutChanged;
        /// <summary>
        /// Set by a freeform size change and consumed by the next completed OnRender pass.
        /// </summary>
        private bool _isPixelChanged;
        internal int MaxRows;
        /// <summary>
        /// Assigned in the constructor; the SelectedControl callback dereferences it on every
        /// change.
        /// </summary>
        public MainWindow window;
        /// <summary>
        /// A ratio of 1 applies until GetFittoScreenTransform runs in the constructor.
        /// </summary>
        private double _fitToScreenTransform = 1;
        /// <summary>
        /// Name, new offset and prior offset recorded by the mouse-down scroll in the selection
        /// handler.
        /// </summary>
        public string _controlName;
        public double _offset = 0;
        public double _oldOffset = 0;
        /// <summary>
        /// Design width at a scale of 1; 24 columns of 57 units.
        /// </summary>
        public const double BaseWidth = 1368;
        /// <summary>
        /// Design height at a scale of 1; 12 rows of 57 units, so tiles are square at the base row
        /// count.
        /// </summary>
        public double BaseHeight = 684;
        /// <summary>
        /// Together with the fixed 205 and expanderSize, subtracted from the screen width to get
        /// the space left for the canvas.
        /// </summary>
        public double _controlContainerSize = 210;
        public double expanderSize = 30;
        /// <summary>
        /// Height that _initialHeight is synchronised to in OnRender.
        /// </summary>
        public double _height;
        /// <summary>
        /// These constants have the same values as the 10 and 0.9 written out in the size formulas,
        /// which use the literals; changing a constant alone does not change those sizes.
        /// </summary>
        public const double TileInterval = 10;
        public const double CorrectedValue = 0.9;
        #endregion
        #region Properties
        /// <summary>
        /// Setting the layout runs the CanvasLayout callback, which resizes the canvas for the new
        /// layout.
        /// </summary>
        public CanvasLayout CanvasLayout
        {
            get
            {
                return (CanvasLayout)this.GetValue(CanvasLayoutProperty);
            }
            set
            {
                this.SetValue(CanvasLayoutProperty, value);
            }
        }
        /// <summary>
        /// Property denotes the show grid lines status in the the 
        /// grid canvas user control.
        /// </summary>
        public bool ShowGridLines
        {
            get
            {
                return (bool)this.GetValue(ShowGridLinesProperty);
            }
            set
            {
                this.SetValue(ShowGridLinesProperty, value);
            }
        }
        /// <summary>
        /// Setting the count runs the RowCount callback, which may raise it to 12, put the old
        /// value back, or resize the canvas.
        /// </summary>
        public int RowCount
        {
            get
            {
                return (int)this.GetValue(RowCountProperty);
            }
            set
            {
                this.SetValue(RowCountProperty, value);
            }
        }
        /// <summary>
        /// Column Count property
        /// </summary>
        public int ColumnCount
        {
            // Setting the count runs the ColumnCount callback, which may put the old value back or
            // change TileWidth.
            get
            {
                return (int)this.GetValue(ColumnCountProperty);
            }
            set
            {
                this.SetValue(ColumnCountProperty, value);
            }
        }
        /// <summary>
        /// Setting the size runs the freeform callback, which rescales freeform children on the
        /// next render.
        /// </summary>
        public FreeformSize FreeformSize
        {
            get
            {
                return (FreeformSize)this.GetValue(FreeformSizeProperty);
            }
            set
            {
                this.SetValue(FreeformSizeProperty, value);
            }
        }
        /// <summary>
        /// Setting the value also sets Width.
        /// </summary>
        public double CustomWidth
        {
            get
            {
                return (double)this.GetValue(CustomWidthProperty);
            }
            set
            {
                this.SetValue(CustomWidthProperty, value);
            }
        }
        /// <summary>
        /// Plain stored value with no side effects.
        /// </summary>
        public double DeserializedHeight
        {
            get
            {
                return (double)this.GetValue(DeserializedHeightProperty);
            }
            set
            {
                this.SetValue(DeserializedHeightProperty, value);
            }
        }
        /// <summary>
        /// Setting the value also sets Height; the RowCount callback writes it as rows ×
        /// TileHeight.
        /// </summary>
        public double CustomHeight
        {
            get
            {
                return (double)this.GetValue(CustomHeightProperty);
            }
            set
            {
                this.SetValue(CustomHeightProperty, value);
            }
        }
        /// <summary>
        /// Setting the value replaces the LayoutTransform with a uniform scale.
        /// </summary>
        public double Transform
        {
            get
            {
                return (double)this.GetValue(TransformProperty);
            }
            set
            {
                this.SetValue(TransformProperty, value);
            }
        }
        /// <summary>
        /// Adorner layer of the most recently adorned widget; all removal and disabling methods use
        /// it.
        /// </summary>
        public System.Windows.Documents.AdornerLayer ALayer
        {
            get
            {
                return _aLayer;
            }
            set
            {
                _aLayer = value;
            }
        }
        public bool HasResize
        {
            get
            {
                return _hasResize;
            }
            set
            {
                _hasResize = value;
            }
        }
        /// <summary>
        /// Tile under the selected widget's top-left cell, recorded on each mouse selection; null
        /// when that cell is outside the grid.
        /// </summary>
        public TileInformation SelectedTileInformation
        {
            get
            {
                return _selectedTileInformation;
            }
            set
            {
                _selectedTileInformation = value;
            }
        }
        /// <summary>
        /// True once the tile geometry matches the current grid; clearing it makes OnRender or the
        /// mouse-drop AddChildren rebuild the geometry.
        /// </summary>
        public bool TilesGenerate
        {
            get
            {
                return _tilesGenerate;
            }
            set
            {
                _tilesGenerate = value;
            }
        }
        #endregion
        #region Private
        private bool _hasResize;
        private TileInformation _selectedTileInformation;
        /// <summary>
        /// Backing field for ALayer; null until the first AddAdorner call.
        /// </summary>
        private System.Windows.Documents.AdornerLayer _aLayer;
        /// <summary>
        /// Set by both AddChildren overloads when a widget is placed.
        /// </summary>
        public bool _addChildren;
        /// <summary>
        /// Marks that the next drag is a filter widget; DragOver reads it once and clears it.
        /// </summary>
        public bool _isFilterControl;
        #endregion
        /// <summary>
        /// Tells whether the last mouse selection scrolled the designer.
        /// </summary>
        public bool _isOffsetChanged;
        /// <summary>
        /// When true, OnRender copies _height into _initialHeight even when they already match.
        /// </summary>
        public bool _isServerExplorerChanged = false;
    }
}
