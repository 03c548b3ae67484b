/*
 * Hosts the dashboard designer surface, a GridCanvas (DesignCanvas) inside a ScrollViewer. Two-way
 * bindings made in the constructor keep the panel's row, column and size properties in step with
 * the canvas. Dragging a widget over the panel sizes and places a half-transparent preview and a
 * tile border, switches them to error brushes when the target tiles are refused, and scrolls the
 * view; a drop or a drag leave hides them again. Changes to grid lines, background and column
 * count are recorded as undo commands. Zoom runs through the canvas Transform, driven by a
 * ComboBox in the scroll viewer template and by Alt plus arrow keys. While a large dashboard is
 * partially loaded, scrolling down renders more widgets on a background worker in stages of 12
 * rows. Dispose empties the panel's own events, detaches the drag, mouse and scroll-drag handlers,
 * and clears bindings before disposing the canvas.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using DashboardApplication.Converter;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using ExpanderToolbox = DashboardApplication.DesignLayout.ExpanderToolbox;
using IScrollInfo = System.Windows.Controls.Primitives.IScrollInfo;
using Point = System.Windows.Point;
using TranslateTransform = System.Windows.Media.TranslateTransform;
using UserControl = System.Windows.Controls.UserControl;
using MainWindow = DashboardApplication.MainWindow;
using System.ComponentModel;
using DashboardApplication.Model.DashboardCommandManager;
using System.Xml;
using System.Windows.Media.Imaging;

namespace DashboardApplication.DesignLayout
{
    public partial class DesignPanel : UserControl, INotifyPropertyChanged, IDisposable
    {
        #region Fields and Properties

        /// <summary>
        /// Defaults to true. The callback copies each new value into the current report's
        /// DashboardSettings on the main window, so the setting is stored with the report and not
        /// only on the panel. It expects the main window, its designer and the current report to
        /// exist whenever the value changes.
        /// </summary>
        public static readonly DependencyProperty EnableCommentProperty =
               DependencyProperty.Register("EnableComment", typeof(bool), typeof(DesignPanel), new PropertyMetadata(true, (obj, args) =>
               {
                   (Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.DashboardSettings.EnableComment = (bool)args.NewValue;
               }));

        /// <summary>
        /// Title and description default to an empty string and have no change callback, so they
        /// only hold values for bindings.
        /// </summary>
        public static readonly DependencyProperty DashboardTitleProperty =
      DependencyProperty.Register("DashboardTitle", typeof(string), typeof(DesignPanel),
          new PropertyMetadata(string.Empty));


        public static readonly DependencyProperty DashboardDescriptionProperty =
                  DependencyProperty.Register("DashboardDescription", typeof(string), typeof(DesignPanel),
                  new PropertyMetadata(string.Empty));
        /// <summary>
        /// Only stored and returned through HasResize in this class.
        /// </summary>
        private bool _hasResize;
        /// <summary>
        /// Static, so one flag is shared by every DesignPanel. The row count, column count and
        /// filter-zone row count callbacks all reset it to false, so any change to the grid size
        /// clears it.
        /// </summary>
        internal static bool IsDeserializedReportDesignPanel;
        /// <summary>
        /// Main window captured once in the constructor; the scroll handler reads the designer's
        /// partial-loading state through it.
        /// </summary>
        private MainWindow window;
        /// <summary>
        /// Static list of the widget type names treated as filter-zone controls; each constructor
        /// replaces it with a new three-item list.
        /// </summary>
        internal static List<string> FilterZoneControls;
        /// <summary>
        /// Becomes true once an Alt key is seen in DesignPanel_PreviewKeyDown; the Alt+Up and
        /// Alt+Down zoom steps are applied only while it is set.
        /// </summary>
        private bool _altKeyPressed;

        /// <summary>
        /// Plain wrapper over _hasResize with no change notification.
        /// </summary>
        public bool HasResize
        {
            get { return this._hasResize; }
            set { this._hasResize = value; }
        }

        /// <summary>
        /// Wizard created by Button_Click and handed to the ContactAdorner it shows.
        /// </summary>
        internal ScrollableDashboardDataWizard ScrollableDashboard { get; set; }

        #endregion Fields and Properties


        /// <summary>
        /// The metadata gives no default, so the value starts as false. Each change is pushed into
        /// DesignCanvas.IsInDesignMode, which keeps the canvas mode in step with the panel.
        /// </summary>
        internal static readonly DependencyProperty IsInDesignModeProperty =
          DependencyProperty.Register("IsInDesignMode", typeof(bool), typeof(DesignPanel), 
          new PropertyMetadata((obj, args) =>
              {
                  DesignPanel designPanelControl = obj as DesignPanel;
                  if (designPanelControl != null)
                 {
                     designPanelControl.DesignCanvas.IsInDesignMode = (bool)args.NewValue;
                 }
             }));


        public Brush DesignerBackground
        {
            get { return (Brush)GetValue(DesignerBackgroundProperty); }
            set { SetValue(DesignerBackgroundProperty, value); }
        }

        /// <summary>
        /// Defaults to white. A change is recorded for undo only once DesignCanvas exists, so a
        /// value applied before InitializeComponent has built the canvas adds no undo entry.
        /// </summary>
        internal static readonly DependencyProperty DesignerBackgroundProperty =
          DependencyProperty.Register("DesignerBackground", typeof(Brush), typeof(DesignPanel),
              new PropertyMetadata(Brushes.White, (obj, args) =>
              {
                  DesignPanel designPanelControl = obj as DesignPanel;
                  if (designPanelControl != null && designPanelControl.DesignCanvas != null)
                  {
                      designPanelControl.AddToUndoStack("DesignerBackground", args.OldValue, args.NewValue);
                  }
              }));



        /// <summary>
        /// The constructor binds this two-way to DesignCanvas.RowCount, so the callback runs
        /// whenever the canvas row count changes. Unlike the column count, row changes are not
        /// added to the undo stack. The callback only hides the placement indicators and clears
        /// IsDeserializedReportDesignPanel.
        /// </summary>
        internal static readonly DependencyProperty DesignerRowCountProperty =
          DependencyProperty.Register("DesignerRowCount", typeof(int), typeof(DesignPanel),
              new PropertyMetadata(0, (obj, args) =>
              {
                  (obj as DesignPanel).CollapsePlacementIndicators();
                  IsDeserializedReportDesignPanel = false;
              }));

        /// <summary>
        /// A column change goes on the undo stack only when the old value is not 0. The property
        /// starts at 0, so the first value delivered by the two-way binding to
        /// DesignCanvas.ColumnCount (for example 0 to 24) records nothing, while a later change
        /// such as 24 to 12 does.
        /// </summary>
        internal static readonly DependencyProperty DesignerColumnCountProperty =
          DependencyProperty.Register("DesignerColumnCount", typeof(int), typeof(DesignPanel),
             new PropertyMetadata(0, (obj, args) =>
             {
                 DesignPanel designPanelControl = obj as DesignPanel;
                 if ((int)args.OldValue != 0)
                 {
                     designPanelControl.AddToUndoStack("DesignerColumnCount", args.OldValue, args.NewValue);
                 }
                designPanelControl.CollapsePlacementIndicators();
                IsDeserializedReportDesignPanel = false;
             }));


        /// <summary>
        /// Defaults to true. When the canvas exists, the change is first recorded for undo and then
        /// pushed into DesignCanvas.ShowGridLines.
        /// </summary>
        internal static readonly DependencyProperty ShowGridLinesProperty =
          DependencyProperty.Register("ShowGridLines", typeof(bool), typeof(DesignPanel),
             new PropertyMetadata(true, (obj, args) =>
             {
                 DesignPanel designPanelControl = obj as DesignPanel;
                 if (designPanelControl != null && designPanelControl.DesignCanvas != null)
                 {
                     designPanelControl.AddToUndoStack("ShowGridLines", args.OldValue, args.NewValue);
                     designPanelControl.DesignCanvas.ShowGridLines = (bool)args.NewValue;
                 }
             }));


        /// <summary>
        /// Width and height default to 800. The two-way bindings made in the constructor keep them
        /// in step with DesignCanvas.CustomWidth and CustomHeight.
        /// </summary>
        public static readonly DependencyProperty DesignerCustomWidthProperty =
          DependencyProperty.Register("DesignerCustomWidth", typeof(double), typeof(DesignPanel),
             new PropertyMetadata(800.0d));


        public static readonly DependencyProperty DesignerCustomHeightProperty =
          DependencyProperty.Register("DesignerCustomHeight", typeof(double), typeof(DesignPanel),
             new PropertyMetadata(800.0d));

        /// <summary>
        /// No binding is set on this property here. Any change hides the placement indicators and
        /// clears IsDeserializedReportDesignPanel, like the row and column callbacks.
        /// </summary>
        public static readonly DependencyProperty FilterZoneRowCountProperty =
          DependencyProperty.Register("FilterZoneRowCount", typeof(int), typeof(DesignPanel),
              new PropertyMetadata(0, (obj, args) =>
              {
                  DesignPanel designPanelControl = obj as DesignPanel;
                  if (designPanelControl != null)
                  {
                      designPanelControl.CollapsePlacementIndicators();
                  }

                  IsDeserializedReportDesignPanel = false;
              }));



        public const double FreeformSmallCellSize = 55;
        /// <summary>
        /// Zoom step for Alt+Up and Alt+Down. From a Transform of 1.0, one Alt+Up gives 1.1 and one
        /// Alt+Down gives 1 / 1.1, about 0.909, so the two steps cancel each other.
        /// </summary>
        private const double ScaleRate = 1.1;
        /// <summary>
        /// IScrollInfo found by DesignCanvas_ScrollDragEnd. Because it is a field, it keeps the
        /// value from the previous call when no ScrollViewer ancestor is found.
        /// </summary>
        private IScrollInfo _scrollInfo;


        /// <summary>
        /// The callback reacts only to a non-null control, and only when the canvas has children.
        /// Matching is by Name: if any canvas child has the same Name as the new control,
        /// SelectedZone becomes the designer zone, and the SelectedZone callback then raises
        /// ZoneChanged if the zone really changed.
        /// </summary>
        internal static readonly DependencyProperty SelectedControlProperty =
           DependencyProperty.Register("SelectedControl", typeof(FrameworkElement), typeof(DesignPanel), new PropertyMetadata(null,
               (obj, args) =>
               {
                   DesignPanel designPanelControl = obj as DesignPanel;
                   if (designPanelControl != null && args.NewValue != null && designPanelControl.DesignCanvas != null && designPanelControl.DesignCanvas.Children.Count > 0)
                   {
                       if (designPanelControl.DesignCanvas.Children.Cast<FrameworkElement>().Any(i => i.Name == ((FrameworkElement)args.NewValue).Name))
                       {
                           designPanelControl.SelectedZone = DashboardZone.DesignerZone;
                       }
                   }
               }));


        /// <summary>
        /// WPF runs this callback only when the stored value changes. ZoneChanged is therefore
        /// raised once per actual zone switch, not on each of the repeated assignments made by the
        /// mouse and drag handlers.
        /// </summary>
        internal static readonly DependencyProperty SelectedZoneProperty =
          DependencyProperty.Register("SelectedZone", typeof(DashboardZone), typeof(DesignPanel),
              new PropertyMetadata((obj, args) =>
              {
                  DesignPanel designPanelControl = obj as DesignPanel;
                  if (designPanelControl != null)
                  {
                      designPanelControl.OnZoneChanged((DashboardZone)args.NewValue);
                  }
              }));

        // This allows a ScrollViewer's HorizontalOffset to be set such that each change corrsponds to scrolling one line
        public static readonly DependencyProperty UseLineScrollingForHorizontalChangeProperty =
            DependencyProperty.RegisterAttached("UseLineScrollingForHorizontalChange", typeof(bool),
                typeof(DesignPanel), new PropertyMetadata(false));

        /// <summary>
        /// Vertical counterpart of UseLineScrollingForHorizontalChange; DesignCanvas_ScrollDragEnd
        /// sets one of the two on a StackPanel, chosen by its orientation.
        /// </summary>
        public static readonly DependencyProperty UseLineScrollingForVerticalChange =
            DependencyProperty.RegisterAttached("UseLineScrollingForVerticalChange", typeof(bool),
                typeof(DesignPanel), new PropertyMetadata(false));

        /// <summary>
        /// SelectionChanged reuses the canvas's SelectionEventArgs type, so listeners receive the
        /// selected control in the same form the canvas reports it.
        /// </summary>
        internal delegate void SelectionChangedEventHandler(object sender, GridCanvas.SelectionEventArgs e);

        internal delegate void ControlDrawEventHandler(object sender, ControlDrawEventArgs args);

        internal delegate void DesignPanelEventHandler(object sender, ZoneChangedEventArgs args);
       

        /// <summary>
        /// DesignCanvas_SelectionChanged raises this again with this panel as the sender.
        /// </summary>
        internal event SelectionChangedEventHandler SelectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        internal event ControlDrawEventHandler SelectedControlDrawn;

        internal event ControlDrawEventHandler FilterControlDrawn;

        /// <summary>
        /// Raised by OnZoneChanged each time SelectedZone takes a new value.
        /// </summary>
        internal event DesignPanelEventHandler ZoneChanged;

        #region Properties

        /// <summary>
        /// Adorner created by Button_Click; DesignScrollViewer_ScrollChanged hides it on every
        /// scroll event.
        /// </summary>
        internal ContactAdorner contactAdorner { get; set; }

        public bool _isOldOffset;
        /// <summary>
        /// Largest vertical offset seen so far by DesignScrollViewer_ScrollChanged; the
        /// staged-loading check runs only when the view scrolls below this mark.
        /// </summary>
        public double OffsetValue;

        /// <summary>
        /// Tile under the pointer at the last DesignPanel_DragOver, or null when the pointer was
        /// over no tile. DesignPanel_DragLeave resets the row count only while this is null.
        /// </summary>
        public TileInformation currentTileDetails;

        /// <summary>
        /// Canvas used for the drag-feedback measurements; set to DesignCanvas in the constructor
        /// and again on every drag over in the designer zone.
        /// </summary>
        private GridCanvas adornedCanvas { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether enter key is pressed or not.
        /// </summary>
        public bool _isEnterKeyPressed;

        /// <summary>
        /// Counts scroll events while the canvas asks for a fixed offset; at the tenth one the
        /// request is dropped and the counter goes back to 0.
        /// </summary>
        public int count;

        /// <summary>
        /// Reference point for drag autoscroll: the pointer's canvas Y plus two tile heights at the
        /// last scroll step. A value of 0 means not yet set.
        /// </summary>
        public double _previousPosition;

        /// <summary>
        /// Latest such position computed in DesignPanel_DragOver.
        /// </summary>
        public double tempposition;


        #region Zoom Properties

        /// <summary>
        /// Gets or sets ListBox ZoomComboBox for zooming the Canvas
        /// </summary>
        public ComboBox ZoomComboBox
        {
            get { return _zoomComboBox; }
            set { _zoomComboBox = value; }
        }

        /// <summary>
        /// Looked up by name in the scroll viewer template on every OnRender, so it is null until
        /// the template has been applied and rendered. The zoom methods that use it check for null
        /// first.
        /// </summary>
        private ComboBox _zoomComboBox;

        #endregion Zoom Properties
        /// <summary>
        /// Adds the current command to the undo stack.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void AddToUndoStack(string property, object oldValue, object newValue)
        {
            DashboardCommandManagerInformation.EndTransaction();
            // Nothing is recorded while an undo or redo is being replayed, so reapplying an old
            // value does not push a new command. The reference test only drops the case where both
            // values are the same object. Boxed values are always separate objects, so the string
            // comparison below does the real filtering: a boxed true against another boxed true
            // gives "True" both times and records nothing.
            if (!DashboardCommandManagerInformation.IsInUndo()
                     && !DashboardCommandManagerInformation.IsInRedo()
                     && oldValue != newValue)
            {
                var stringOld = oldValue != null ? oldValue.ToString() : string.Empty;
                var stringNew = newValue != null ? newValue.ToString() : string.Empty;
                if (stringOld != stringNew)
                {
                    // SetCommand is static and stores a command holding this panel, both values
                    // and the property name; Push is then called on this panel's own manager
                    // instance.
                    DashboardCommandManagerInformation.SetCommand(
                        new DesignPanelPropertyChanged(this, oldValue, newValue, property));
                    command.Push();
                }
            }
        }

        /// <summary>
        /// Manager instance used here only to Push the command that SetCommand stored.
        /// </summary>
        private DashboardCommandManagerInformation command = new DashboardCommandManagerInformation();

        public double DesignerCustomWidth
        {
            get { return (double)GetValue(DesignerCustomWidthProperty); }
            set { SetValue(DesignerCustomWidthProperty, value); }
        }


        public double DesignerCustomHeight
        {
            get { return (double)GetValue(DesignerCustomHeightProperty); }
            set { SetValue(DesignerCustomHeightProperty, value); }
        }


        public int DesignerRowCount
        {
            get { return (int)GetValue(DesignerRowCountProperty); }
            set { SetValue(DesignerRowCountProperty, value); }
        }


        public int DesignerColumnCount
        {
            get { return (int)GetValue(DesignerColumnCountProperty); }
            set { SetValue(DesignerColumnCountProperty, value); }
        }


        public bool ShowGridLines
        {
            get { return (bool)GetValue(ShowGridLinesProperty); }
            set { SetValue(ShowGridLinesProperty, value); }
        }


        internal FrameworkElement SelectedControl
        {
            get { return (FrameworkElement)GetValue(SelectedControlProperty); }
            set { SetValue(SelectedControlProperty, value); }
        }

        internal DashboardZone SelectedZone
        {
            get { return (DashboardZone)GetValue(SelectedZoneProperty); }
            set { SetValue(SelectedZoneProperty, value); }
        }

        private bool _isDirty;

        /// <summary>
        /// The setter raises PropertyChanged for IsDirty on every assignment, even when the value
        /// does not change.
        /// </summary>
        internal bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                OnPropertyChanged("IsDirty");
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [enable comment].
        /// </summary>
        /// <value><c>true</c> if [enable comment]; otherwise, <c>false</c>.</value>
        public bool EnableComment
        {
            get { return (bool)GetValue(EnableCommentProperty); }
            set { SetValue(EnableCommentProperty, value); }
        }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is design mode or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is in design mode; otherwise, <c>false</c>.
        /// </value>
        internal bool IsInDesignMode
        {
            get { return (bool)GetValue(IsInDesignModeProperty); }
            set { SetValue(IsInDesignModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the title of the dashboard.
        /// </summary>
        /// <value>The dashboard title.</value>
        public string DashboardTitle
        {
            get { return (string)GetValue(DashboardTitleProperty); }
            set { SetValue(DashboardTitleProperty, value); }
        }


        /// <summary>
        /// Gets or sets the description of the dashboard.
        /// </summary>
        /// <value>The dashboard description.</value>
        public string DashboardDescription
        {
            get { return (string)GetValue(DashboardDescriptionProperty); }
            set { SetValue(DashboardDescriptionProperty, value); }
        }

        #endregion Properties

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is subscribed; IsDirty is its
        /// caller here.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Wraps the new zone in ZoneChangedEventArgs; in this class it is called only from the
        /// SelectedZone change callback.
        /// </summary>
        private void OnZoneChanged(DashboardZone currentZone)
        {
            if (ZoneChanged != null)
            {
                ZoneChanged(this, new ZoneChangedEventArgs { CurrentZone = currentZone });
            }
        }

        public DesignPanel()
        {
            // InitializeComponent has to run first, because the bindings and handlers below use
            // DesignCanvas, CanvasGrid and DesignScrollViewer, which it creates from the XAML.
            InitializeComponent();
            FilterZoneControls = new List<string> { "ComboBox", "RangeSlider", "DatePicker" };
            this.DragOver += DesignPanel_DragOver;
            this.Drop += DesignPanel_Drop;
            // These four two-way bindings make the panel's row, column and size properties mirror
            // the canvas, so the change callbacks above fire for edits made on either side.
            this.SetBinding(DesignerColumnCountProperty,
            new Binding("ColumnCount") { Source = DesignCanvas, Mode = BindingMode.TwoWay });
            this.SetBinding(DesignerRowCountProperty,
                new Binding("RowCount") { Source = DesignCanvas, Mode = BindingMode.TwoWay });
            this.SetBinding(DesignerCustomWidthProperty,
                new Binding("CustomWidth") { Source = DesignCanvas, Mode = BindingMode.TwoWay });
            this.SetBinding(DesignerCustomHeightProperty,
                new Binding("CustomHeight") { Source = DesignCanvas, Mode = BindingMode.TwoWay });
            // The canvas's SelectedControlProperty is bound two-way to the panel's
            // SelectedControl, converted by DesignPanelSelectedControlConverter with the canvas as
            // the converter parameter.
            DesignCanvas.SetBinding(GridCanvas.SelectedControlProperty, new Binding("SelectedControl")
            {
                Source = this,
                Mode = BindingMode.TwoWay,
                Converter = new DesignPanelSelectedControlConverter(),
                ConverterParameter = DesignCanvas
            });
            // WPF delivers DragOver and Drop only to elements with AllowDrop set, so the panel's
            // drag handlers depend on this.
            this.AllowDrop = true;
            DesignCanvas.ScrollDragEnd += DesignCanvas_ScrollDragEnd;
            // The preview left-button handler tunnels before the bubbling MouseDown, so the
            // clicked tile is recorded on the canvas before CanvasGrid_MouseDown draws its
            // outline.
            CanvasGrid.PreviewMouseLeftButtonDown += CanvasGrid_PreviewMouseLeftButtonDown;
            DesignCanvas.PropertyChanged += DesignCanvas_PropertyChanged;
            DesignCanvas.SelectionChanged += DesignCanvas_SelectionChanged;
            // The canvas keeps a reference to the scroll viewer, and DesignPanel_DragOver scrolls
            // through it during a drag.
            DesignCanvas.designscroll = DesignScrollViewer;
            CanvasGrid.MouseDown += CanvasGrid_MouseDown;
            CanvasGrid.MouseMove += CanvasGrid_MouseMove;
            CanvasGrid.MouseUp += CanvasGrid_MouseUp;
            CanvasGrid.PreviewDragLeave += CanvasGrid_DragLeave;
            DesignCanvas.DragOver += DesignCanvas_DragOver;
            adornedCanvas = DesignCanvas;
            // The as-cast gives null when the application's main window is not a MainWindow.
            window = (Application.Current.MainWindow) as MainWindow;
            this.DragLeave += DesignPanel_DragLeave;
        }


        private void DesignPanel_DragLeave(object sender, DragEventArgs e)
        {
            // The preview content is hidden only when the pointer is outside the canvas rectangle,
            // measured in canvas coordinates from (0, 0) to (Width, Height).
            Point p = e.GetPosition(adornedCanvas);
            if (p.X < 0 || p.Y < 0 || p.X > DesignCanvas.Width || p.Y > DesignCanvas.Height)
            {
                this.ControlPlacementContent.Visibility = Visibility.Collapsed;
            }

            // When no partial load is running and the last drag over found no tile, the row count
            // is reset: to DesignCanvas.rowCount if HasExits returns true for the last row at
            // column 0, otherwise to 12.
            if (!(Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded && currentTileDetails == null)
            {
                if (DesignCanvas.HasExits(DesignCanvas.RowCount - 1, 0, string.Empty))
                {
                    DesignCanvas.RowCount = DesignCanvas.rowCount;
                }
                else
                {
                    DesignCanvas.RowCount = 12;
                }
            }
            // MainWindow.SetRowCount has the final say: its result replaces the canvas row count
            // whichever branch ran above.
            int row = (Application.Current.MainWindow as MainWindow).SetRowCount(DesignCanvas.RowCount);
            DesignCanvas.RowCount = row;
        }


        private void DesignCanvas_DragOver(object sender, DragEventArgs e)
        {
            // Any drag over the canvas selects the designer zone, which DesignPanel_DragOver needs
            // before it draws feedback.
            SelectedZone = DashboardZone.DesignerZone;

        }

        /// <summary>
        /// Renders the Fit To Screen Zoom ratio in the ZoomComboBox
        /// </summary>
        /// <param name="drawingContext">Windows.Media.DrawingContex representing DesignPanel</param>

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The zoom ComboBox lives in the scroll viewer's template, so it is fetched by name.
            // While nothing is selected it shows the fit-to-screen ratio: a FitToScreenTransform
            // of 0.756 is shown as 76 %.
            ZoomComboBox = DesignScrollViewer.Template.FindName("cmboSearchField", DesignScrollViewer) as ComboBox;
            if (ZoomComboBox != null && ZoomComboBox.SelectedIndex == -1)
            {
                ZoomComboBox.Text = Math.Round(DesignCanvas.FitToScreenTransform * 100) + @" %";
            }
        }

        public void ScrollToBttom()
        {
            DesignScrollViewer.ScrollToBottom();
        }

        public void ScrollToend()
        {
            DesignScrollViewer.ScrollToEnd();
        }

        private void CanvasGrid_DragLeave(object sender, DragEventArgs e)
        {
            // Hides only the tile border; the preview content is hidden by the drop and panel
            // drag-leave handlers.
            this.ControlPlacementBorder.Visibility = Visibility.Collapsed;
        }

        private void DesignPanel_Drop(object sender, DragEventArgs e)
        {
            // A drop hides both indicators, restores the arrow cursor and tells the canvas,
            // through isDropped, that the drag ended in a drop.
            this.ControlPlacementBorder.Visibility = Visibility.Collapsed;
            this.ControlPlacementContent.Visibility = Visibility.Collapsed;
            Cursor = Cursors.Arrow;
            DesignCanvas.isDropped = true;
        }

        /// <summary>
        /// Provides a visual feedback for dragged data over the panel (the extent that the data can be dropped).
        /// </summary>
        /// <param name="sender">The source of the drag event.</param>
        /// <param name="e">An array of the dragged data.</param>

        private void DesignPanel_DragOver(object sender, DragEventArgs e)
        {
            // Visual feedback is only given while the designer zone is selected.
            if (SelectedZone == DashboardZone.DesignerZone)
            {
                // Each canvas child gets AllowDrop, so a pointer over a widget already placed is
                // still a drop target.
                foreach (FrameworkElement element in DesignCanvas.Children)
                {
                    element.AllowDrop = true;
                }
                adornedCanvas = DesignCanvas;
                // dropPos is in canvas coordinates and selects the tile; mainPanelDropPos is
                // relative to the designer and positions the preview image.
                Point dropPos = e.GetPosition(adornedCanvas);
                var mainPanelDropPos = e.GetPosition(((MainWindow)Application.Current.MainWindow).DashboardDesigner);
                object obj = e.Data.GetData(typeof(DragAndDroppedControls));
                DragAndDroppedControls data = obj as DragAndDroppedControls;
                object dragSource = e.Data.GetData("DragSource");
                object dSource = e.Data.GetData("DragSource");
                // Returns without feedback when the drag carries neither a DragAndDroppedControls
                // object nor a DragSource entry.
                if (obj == null && data == null && dragSource == null && dSource == null)
                {
                    return;
                }
                // The widget type comes from the DragAndDroppedControls payload when there is one,
                // otherwise from the ContainerItem selected in the source ListBox.
                string type = data == null ? ((ContainerItem)((ListBox)dSource).SelectedValue).ControlType : data.ControlType;
                // The default footprint is 3 rows by 3 columns. ComboBox, RangeSlider, DatePicker,
                // Label and Image get one row, and Label and Image also get one column.
                // RangeNavigator, ListBox, RadioButton, CheckBox, Gauge and CustomWidget get two
                // rows. The branches below can change these spans again before the space test.
                int controlRowSpan = 3, controlColumnSpan = 3;
                if (type == "ComboBox" || type == "RangeSlider" || type == "DatePicker" || type == "Label" || type == "Image")
                {
                    controlRowSpan = 1;
                    if (type == "Card")
                    {
                        controlColumnSpan = 2;
                    }
                    else if (type == "Image" || type == "Label")
                    {
                        controlColumnSpan = 1;
                    }
                }
                else if (type == "RangeNavigator" || type == "ListBox" || type == "RadioButton" || type == "CheckBox" || type == "Gauge" || type == "CustomWidget")
                {
                    controlRowSpan = 2;
                }
                // One-row filter widgets get a 1 by 3 preview and set _isFilterControl on the
                // canvas. Size rule: tiles times tile size times Transform, minus 10 × Transform ×
                // FitToScreenTransform, plus 0.9 × FitToScreenTransform. With TileHeight 50,
                // TileWidth 60 and both factors at 1, this gives 50 − 10 + 0.9 = 40.9 high and 180
                // − 10 + 0.9 = 170.9 wide.
                if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(type)
                    && (type == "ComboBox" || type == "RangeSlider" || type == "DatePicker"))
                {
                    DesignCanvas._isFilterControl = true;
                    ControlPlacementContent.Height = 1 * adornedCanvas.TileHeight * adornedCanvas.Transform - 10.0 * adornedCanvas.Transform * adornedCanvas.FitToScreenTransform + 0.9 * adornedCanvas.FitToScreenTransform;
                    ControlPlacementContent.Width = 3 * adornedCanvas.TileWidth * adornedCanvas.Transform - 10.0 * adornedCanvas.Transform * adornedCanvas.FitToScreenTransform + 0.9 * adornedCanvas.FitToScreenTransform;
                }
                else
                {
                    // This branch is taken for filter widgets of the RangeNavigator, ListBox,
                    // RadioButton and CheckBox kinds, and for every Gauge and CustomWidget. It
                    // gives a 2 by 3 preview and sets _isFilterControl.
                    if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.IsFilterWidget(type) && (type == "RangeNavigator" || type == "ListBox" || type == "RadioButton" || type == "CheckBox") || type == "Gauge" || type == "CustomWidget")
                    {
                        DesignCanvas._isFilterControl = true;
                        ControlPlacementContent.Height = 2 * adornedCanvas.TileHeight * adornedCanvas.Transform - 10.0 * adornedCanvas.Transform * adornedCanvas.FitToScreenTransform + 0.9 * adornedCanvas.FitToScreenTransform;
                        ControlPlacementContent.Width = 3 * adornedCanvas.TileWidth * adornedCanvas.Transform - 10.0 * adornedCanvas.Transform * adornedCanvas.FitToScreenTransform + 0.9 * adornedCanvas.FitToScreenTransform;
                    }
                    else
                    {
                        // For the remaining types, Image and Label preview as 1 by 1, Card as 2 by
                        // 2 and anything else as 3 by 3, with the spans set to match for the space
                        // test. With the sample numbers above, a 3 by 3 preview is 150 − 10 + 0.9
                        // = 140.9 high.
                        if (type == "Image" || type == "Label")
                        {
                            this.ControlPlacementContent.Height = 1 * adornedCanvas.TileHeight * adornedCanvas.Transform - 10.0 * adornedCanvas.Transform * adornedCanvas.FitToScreenTransform + 0.9 * adornedCanvas.FitToScreenTransform;
                            this.ControlPlacementContent.Width = 1 * adornedCanvas.TileWidth * adornedCanvas.Transform - 10.0 * adornedCanvas.Transform * adornedCanvas.FitToScreenTransform + 0.9 * adornedCanvas.FitToScreenTransform;
                            controlRowSpan = 1;
                        }
                        else
                        {
                            if (type == "Card")
                            {
                                this.ControlPlacementContent.Height = 2 * adornedCanvas.TileHeight * adornedCanvas.Transform - 10.0 * adornedCanvas.Transform * adornedCanvas.FitToScreenTransform + 0.9 * adornedCanvas.FitToScreenTransform;
                                this.ControlPlacementContent.Width = 2 * adornedCanvas.TileWidth * adornedCanvas.Transform - 10.0 * adornedCanvas.Transform * adornedCanvas.FitToScreenTransform + 0.9 * adornedCanvas.FitToScreenTransform;
                                controlRowSpan = 2;
                                controlColumnSpan = 2;
                            }
                            else
                            {
                                this.ControlPlacementContent.Height = 3 * adornedCanvas.TileHeight * adornedCanvas.Transform - 10.0 * adornedCanvas.Transform * adornedCanvas.FitToScreenTransform + 0.9 * adornedCanvas.FitToScreenTransform;
                                this.ControlPlacementContent.Width = 3 * adornedCanvas.TileWidth * adornedCanvas.Transform - 10.0 * adornedCanvas.Transform * adornedCanvas.FitToScreenTransform + 0.9 * adornedCanvas.FitToScreenTransform;
                                controlRowSpan = 3;
                            }
                        }
                    }
                }

                // The preview is drawn half transparent and follows the pointer. A pointer at
                // (200, 100) relative to the designer with Transform 1.5 gives an offset of (300 −
                // 15, 150 − 15) = (285, 135).
                this.ControlPlacementContent.Opacity = 0.5;
                TranslateTransform t = new TranslateTransform();
                t.X = (mainPanelDropPos.X * adornedCanvas.Transform) - (10 * adornedCanvas.Transform);
                t.Y = (mainPanelDropPos.Y * adornedCanvas.Transform) - (10 * adornedCanvas.Transform);
                ControlPlacementContent.RenderTransform = t;
                TileInformation currentTile = adornedCanvas.GetTileInformation(dropPos);
                // Stored for DesignPanel_DragLeave, which treats null as not over a tile.
                currentTileDetails = currentTile;
                // Draws the visual feedback on the panel.
                if (data != null)
                {
                    // For a toolbox drag the preview shows a XAML clone of the button's content,
                    // so the button keeps its own content. Any Content binding left from an
                    // earlier list drag is cleared first, so the clone is set as a plain local
                    // value and does not pass through that binding.
                    Button b = data.AdornerData;
                    if (b != null)
                    {
                        if (ControlPlacementContent.GetBindingExpression(ContentControl.ContentProperty) != null)
                        {
                            BindingOperations.ClearBinding(ControlPlacementContent, ContentControl.ContentProperty);
                        }
                        this.ControlPlacementContent.Content = CloneUIElement(b.Content as UIElement);
                    }
                }
                else
                {
                    // For a drag from a ListBox, the preview content is bound to the first
                    // selected ContainerItem's SubControlType and turned into an image by
                    // ContainerImageConverter.
                    ListBox lb = dSource as ListBox;
                    if (dSource != null && lb != null)
                    {
                        this.ControlPlacementContent.SetBinding(ContentControl.ContentProperty,
                            new Binding("SubControlType")
                            {
                                Source = lb.SelectedItems[0] as ContainerItem,
                                Mode = BindingMode.TwoWay,
                                Converter = new ContainerImageConverter()
                            });
                    }
                }
                var converter = new BrushConverter();
                var error = (Brush)converter.ConvertFromString("#fff4a4a4");
                // Over a tile, both indicators are shown, the border is placed at the tile's
                // scaled top-left corner and sized like the preview, and the normal brushes are
                // applied before the space test may replace them.
                if (currentTile != null)
                {
                    this.ControlPlacementBorder.Visibility = Visibility.Visible;
                    this.ControlPlacementContent.Visibility = Visibility.Visible;
                    Canvas.SetTop(this.ControlPlacementBorder, currentTile.Top * adornedCanvas.Transform);
                    Canvas.SetLeft(this.ControlPlacementBorder, currentTile.Left * adornedCanvas.Transform);
                    this.ControlPlacementBorder.Height = ControlPlacementContent.Height;
                    this.ControlPlacementBorder.Width = ControlPlacementContent.Width;
                    this.ControlPlacementBorder.BorderBrush = (Brush)converter.ConvertFromString("#FF35C8EF");
                    this.ControlPlacementContent.BorderBrush = (Brush)converter.ConvertFromString("#FF35C8EF");
                    var brush = (Brush)converter.ConvertFromString("#ffb6fcfa");
                    this.ControlPlacementContent.Background = brush;
                    // A true result from HaveAnySpaceToMove for the footprint, or any widget other
                    // than Image and Label over the last column, is drawn with the error brushes.
                    if (adornedCanvas.HaveAnySpaceToMove(currentTile.Row, currentTile.Column, controlRowSpan, controlColumnSpan, string.Empty)
                        || (currentTile.Column == DesignCanvas.ColumnCount - 1 && (type != "Image" && type != "Label")))
                    {
                        this.ControlPlacementBorder.BorderBrush = (Brush)converter.ConvertFromString("#ff0000");
                        this.ControlPlacementContent.BorderBrush = (Brush)converter.ConvertFromString("#ff0000");
                        this.ControlPlacementContent.Background = error;
                        // While the placement is refused, the view also scrolls, but only while
                        // currentposition stays below the canvas height. currentposition is the
                        // pointer's canvas Y plus two tile heights and is compared with the value
                        // stored at the last scroll step. With TileHeight 50 and a stored 400, a
                        // new 380 gives diff 20 and scrolls up by 25 (half a tile). A new 420
                        // gives diff −20; since 20 / 50 = 0.4 ≥ 0.3, it scrolls down by 50. Each
                        // scroll stores the new position.
                        Point startingPos = e.GetPosition((this));
                        double currentposition = dropPos.Y + (2 * DesignCanvas.TileHeight);
                        tempposition = currentposition;
                        if (_previousPosition == 0)
                        {
                            _previousPosition = tempposition;
                        }
                        if (DesignCanvas.Height > currentposition)
                        {
                            var currentScrollPos = DesignCanvas.designscroll.VerticalOffset;
                            var scrollPos = currentposition;
                            var diff = (_previousPosition) - (scrollPos);
                            var y = Math.Abs(diff);
                            if (diff > 0 && (y / DesignCanvas.TileHeight) >= 0.0)
                            {
                                DesignCanvas.designscroll.ScrollToVerticalOffset(currentScrollPos - (DesignCanvas.TileHeight/2));
                                _previousPosition = scrollPos;
                            }
                            else if ((y/DesignCanvas.TileHeight) >= 0.3)
                            {
                                DesignCanvas.designscroll.ScrollToVerticalOffset(currentScrollPos + DesignCanvas.TileHeight);
                                _previousPosition = scrollPos;
                            }                        
                        }
                    }
                    else if (adornedCanvas.HaveAnySpaceToMove(currentTile.Row, currentTile.Column, controlRowSpan, controlColumnSpan, string.Empty) ||
                               ((currentTile.Column + controlColumnSpan) > 24) && (type != "Image" && type != "Label"))
                    {

                        this.ControlPlacementBorder.BorderBrush = (Brush)converter.ConvertFromString("#ff0000");
                        this.ControlPlacementContent.BorderBrush = (Brush)converter.ConvertFromString("#ff0000");
                        this.ControlPlacementContent.Background = error;
                    }
                }
                else
                {
                    //if the point is out of the control, then this block will render "error" symbol.
                    if (dropPos.X < 0 || dropPos.Y < 0 || dropPos.X > DesignCanvas.Width || dropPos.Y > DesignCanvas.Height)
                    {
                        this.ControlPlacementContent.BorderBrush = (Brush)converter.ConvertFromString("#ff0000");
                        this.ControlPlacementContent.Background = error;
                        this.ControlPlacementContent.Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                // Outside the designer zone only the preview content is hidden; the border keeps
                // its current visibility.
                this.ControlPlacementContent.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Copies an element by writing it to XAML and reading it back, which gives a new tree with
        /// no parent, without event handlers.
        /// </summary>
        public static UIElement CloneUIElement(UIElement original)
        {
            // A null original gives null, which leaves the preview empty.
            if (original == null)
            {
                return null;
            }
            var ImageObj = new Image() ;
            Viewbox view = original as Viewbox;
            // A Viewbox around an Image takes a separate path. The Image is detached from the
            // original and moved into the clone, because a WPF element can have only one parent.
            // The original Viewbox then gets a new Image if its Tag names an existing file.
            if (view != null && view.Child is Image)
            {
                ImageObj = view.Child as Image;
                // Need to set it as null Bcoz of V_BOX locks the object of adorner content. If null then view is parented or else you have to re-ctreat the entire view by load the XAML 
                view.Child = null;
                Viewbox newview = XamlReader.Load(XmlReader.Create(new StringReader(XamlWriter.Save(original)),new XmlReaderSettings())) as Viewbox;
                newview.Child = ImageObj;
                // The file is read through System.Drawing, re-encoded as PNG in memory, and
                // decoded with BitmapCacheOption.OnLoad. The pixels are therefore copied before
                // the stream is disposed, and no handle to the file stays open.
                if (File.Exists(view.Tag as string))
                {
                    using (MemoryStream newStream = new MemoryStream())
                    {
                        using (System.Drawing.Image sourceImage = System.Drawing.Image.FromFile(view.Tag as string))
                        {
                            sourceImage.Save(newStream, System.Drawing.Imaging.ImageFormat.Png);
                        }
                        newStream.Seek(0, SeekOrigin.Begin);
                        BitmapDecoder bitmapDecoder = BitmapDecoder.Create(newStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                        view.Child = new Image()
                            {
                                Source = bitmapDecoder.Frames[0],
                                Height = 13.879,
                                Width = 14,
                                Margin = new Thickness(2, 2, 2, 2)
                            };
                    }
                }
                // The clone returned here is the one holding the original Image object.
                return newview;
            
            }
            else
            {
                // Any other element is cloned by the plain XAML round trip; a result that is not a
                // UIElement comes back as null.
                return XamlReader.Load(System.Xml.XmlReader.Create(new StringReader(XamlWriter.Save(original)), new XmlReaderSettings())) as UIElement;
            }
        }

        private void DesignCanvas_SelectionChanged(object sender, GridCanvas.SelectionEventArgs e)
        {
            // Hides the placement indicators before passing the event on, so a selection change
            // does not leave a drop preview on screen.
            CollapsePlacementIndicators();
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new GridCanvas.SelectionEventArgs { SelectedControl = e.SelectedControl });
            }
        }

        // zooms in zooms out the dashboard panel              
        private void DesignPanel_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt+arrow arrives as a system key, so SystemKey is tested rather than Key. Each
            // press multiplies or divides Transform by ScaleRate; two Alt+Up presses from 1.0 give
            // 1.21.
            if (_altKeyPressed)
            {
                if (e.SystemKey == Key.Up)
                {
                    DesignCanvas.Transform *= ScaleRate;
                }
                else if (e.SystemKey == Key.Down)
                {
                    DesignCanvas.Transform /= ScaleRate;
                }
            }
            // The Alt press itself only sets the flag. The arrow check above runs first, so the
            // event that reports Alt does not zoom.
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                _altKeyPressed = true;
            }
        }




        #region Overrides

        private void DesignCanvas_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            GridCanvas designCanvasControl = sender as GridCanvas;

            // Moves the canvas's dirty state onto the panel: the panel becomes dirty and the
            // canvas flag goes back to false, so the canvas's next change can report dirty again.
            if (designCanvasControl != null && e.PropertyName.Equals("IsDirty") && designCanvasControl.IsDirty)
            {
                IsDirty = true;
                designCanvasControl.IsDirty = false;
            }
        }

        #endregion Overrides

        #region ZoomCombo


        public void SetFitToScreen()
        {
            CollapsePlacementIndicators();
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            if (mainWindow == null)
            {
                mainWindow = Application.Current.MainWindow as MainWindow;
            }
            if (mainWindow != null)
            {
                System.Windows.Forms.Screen window =
                    System.Windows.Forms.Screen.FromRectangle(new System.Drawing.Rectangle((int)mainWindow.Left, (int)mainWindow.Top,
                        (int)mainWindow.Width, (int)mainWindow.Height));
            }
            // Transform is a multiplier on top of FitToScreenTransform, so 1.00 means fit to
            // screen. The text then shows the fit ratio: a FitToScreenTransform of 0.8 shows 80 %.
            this.DesignCanvas.Transform = 1.00;
            if (ZoomComboBox != null)
            {
                // Clearing SelectedIndex means the selection handler sees −1 and does not apply a
                // listed zoom over the fit-to-screen value.
                ZoomComboBox.SelectedIndex = -1;
                ZoomComboBox.Text = Math.Round(this.DesignCanvas.FitToScreenTransform * 100) + @" %";
            }
        }

        private void AutoFit_Click_1(object sender, RoutedEventArgs e)
        {
            if (ZoomComboBox != null)
            {
                // Clearing the selection first makes the SelectionChanged handler see index −1 and
                // do nothing; SetFitToScreen then sets the zoom.
                ZoomComboBox.SelectedIndex = -1;
            }
            SetFitToScreen();
        }

        /// <summary>
        /// Method called when selection in Zoom Combobox changed.
        /// Sets the transform ratio of adorned Canvas according to the user selection
        /// </summary>
        /// <param name="sender">The source of the event trigger</param>
        /// <param name="e">The Routed event arguments</param>
        private void cmboSearchField_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            // Applies a listed zoom only in the desktop grid layout, and ignores the −1 index set
            // by the fit-to-screen code.
            if (ZoomComboBox != null && ZoomComboBox.SelectedIndex != -1)
            {
                CollapsePlacementIndicators();
                if (DesignCanvas.CanvasLayout == CanvasLayout.DesktopGridCanvas)
                {
                    double zoomValue = 1;
                    // The item text is cut at '%' and parsed; text that does not parse leaves
                    // zoomValue at 0.
                    if (!double.TryParse(((ComboBoxItem)ZoomComboBox.SelectedItem).Content.ToString().Split('%')[0], out zoomValue))
                    {
                        zoomValue = 0;
                    }

                    // Transform is relative to the fit ratio, so the requested percentage is
                    // divided by it. Choosing 150 % with a FitToScreenTransform of 0.8 gives 1.5 /
                    // 0.8 = 1.875.
                    DesignCanvas.Transform = (((zoomValue / 100) / DesignCanvas.FitToScreenTransform));
                    ZoomComboBox.Text = (zoomValue) + @" %";
                }
            }
        }

        /// <summary>
        /// Method called when any key in the Zoom Combobox is clicked.
        /// This Method is used to prevent text selection(highlight) within combobox when it is clicked with shift key.
        /// Only Zoom values can be changed by using different keys.
        /// </summary>
        /// <param name="sender">The source of the event trigger</param>
        /// <param name="e">The Key event arguments</param>
        private void cmboSearchField_KeyDown_1(object sender, KeyEventArgs e)
        {
            // Only Return applies typed zoom text, with the same percentage-to-Transform rule as
            // the list: typing 120 with a fit ratio of 1.2 gives Transform 1.0. Unlike the list
            // handler, this one runs in any canvas layout.
            if (e.Key == Key.Return)
            {
                try
                {
                    ComboBox cmbZoom = sender as ComboBox;
                    if (cmbZoom != null)
                    {
                        double zoomValue = 1;
                        if (!double.TryParse(cmbZoom.Text.Split('%')[0], out zoomValue))
                        {
                            zoomValue = 0;
                        }

                        DesignCanvas.Transform = ((zoomValue / 100) / DesignCanvas.FitToScreenTransform);
                        // The text is rewritten as the part before '%' followed by " %", so typing
                        // 120 shows "120 %".
                        cmbZoom.Text = (cmbZoom.Text.Split('%')[0]) + @" %";
                    }
                }
                catch (InvalidCastException exc)
                {
                    // Cast and null failures while applying the zoom are logged and shown in an
                    // alert box instead of leaving the key handler.
                    ExceptionLog.WriteExceptionLog(exc);
                    AlertBox.Show(exc, MessageBoxImage.Hand);
                }
                catch (ArgumentNullException exc)
                {
                    ExceptionLog.WriteExceptionLog(exc);
                    AlertBox.Show(exc, MessageBoxImage.Hand);
                }
                catch (NullReferenceException exc)
                {
                    ExceptionLog.WriteExceptionLog(exc);
                    AlertBox.Show(exc, MessageBoxImage.Hand);


                }

            }

        }
        #endregion

        #region Auto-Fit

        /// <summary>
        /// Standard attached-property accessors. DesignCanvas_ScrollDragEnd sets these on a
        /// StackPanel and reads them back from the same object when it is the IScrollInfo.
        /// </summary>
        public static bool GetUseLineScrollingForHorizontalChange(DependencyObject obj)
        {
            return (bool)obj.GetValue(UseLineScrollingForHorizontalChangeProperty);
        }

        public static void SetUseLineScrollingForHorizontalChange(DependencyObject obj, bool value)
        {
            obj.SetValue(UseLineScrollingForHorizontalChangeProperty, value);
        }

        public static bool GetUseLineScrollingForVerticalChange(DependencyObject obj)
        {
            return (bool)obj.GetValue(UseLineScrollingForVerticalChange);
        }

        public static void SetUseLineScrollingForVerticalChange(DependencyObject obj, bool value)
        {
            obj.SetValue(UseLineScrollingForVerticalChange, value);
        }

        private void DesignCanvas_ScrollDragEnd(object sender, AutoScrollEventArgs e)
        {

            // First walks up from the canvas to the nearest ScrollViewer ancestor. It then walks
            // up again for the IScrollInfo whose ScrollOwner is that viewer, so edge scrolling is
            // applied to the element that actually scrolls.
            ScrollViewer scrollOwner = null;
            for (DependencyObject obj = sender as DependencyObject; obj != null; obj = VisualTreeHelper.GetParent(obj))
            {
                scrollOwner = obj as ScrollViewer;
                if (scrollOwner != null)
                {
                    break;
                }
            }

            if (scrollOwner != null)
            {
                for (DependencyObject obj = sender as DependencyObject; obj != null; obj = VisualTreeHelper.GetParent(obj))
                {
                    _scrollInfo = obj as IScrollInfo;
                    if (_scrollInfo != null && Equals(_scrollInfo.ScrollOwner, scrollOwner))
                    {
                        break;
                    }

                    // Cleared on each iteration so an IScrollInfo owned by another viewer is not
                    // kept.
                    _scrollInfo = null;
                }
            }
            // Line scrolling is switched on along the panel's orientation for a StackPanel, or for
            // a VirtualizingStackPanel that is not an items host. Other panels keep pixel-offset
            // scrolling.
            Panel panel = _scrollInfo as Panel;
            if (panel != null)
            {
                Orientation? orientation = null;

                if (panel is StackPanel)
                {
                    orientation = (Orientation)panel.GetValue(StackPanel.OrientationProperty);
                }
                else if (panel is VirtualizingStackPanel && !panel.IsItemsHost)
                {
                    orientation = (Orientation)panel.GetValue(VirtualizingStackPanel.OrientationProperty);
                }

                if (orientation.HasValue)
                {
                    if (orientation.GetValueOrDefault() == Orientation.Horizontal)
                    {
                        SetUseLineScrollingForHorizontalChange(panel, true);
                    }
                    else
                    {
                        SetUseLineScrollingForVerticalChange(panel, true);
                    }
                }
            }

            UIElement control = _scrollInfo as UIElement;
            if (control != null)
            {
                // The dragged item's rectangle is rebuilt in viewer coordinates: the mouse
                // position minus the grab offset (XAxis, YAxis) scaled by Transform, plus the
                // item's Width and Height.
                Point eRelativeToDesigner = Mouse.GetPosition(DesignScrollViewer);

                var itemLeft = eRelativeToDesigner.X - (e.XAxis * DesignCanvas.Transform);
                var itemTop = eRelativeToDesigner.Y - (e.YAxis * DesignCanvas.Transform);
                var itemRight = itemLeft + e.Width;
                var itemBottom = itemTop + e.Height;

                // Within 20 pixels of an edge, the view scrolls either by one line or by the
                // overshoot, converted to offset units through scale = rendered size / viewport
                // size. With scale 1 and a control 800 wide, itemLeft 10 scrolls left by 10, and
                // itemRight 790 scrolls right by 790 + 20 − 800 = 10.
                if (_scrollInfo.CanHorizontallyScroll)
                {
                    var scale = control.RenderSize.Width / _scrollInfo.ViewportWidth;
                    if (itemLeft < 20)
                    {
                        if (GetUseLineScrollingForHorizontalChange(control))
                        {
                            _scrollInfo.LineLeft();
                        }
                        else
                        {
                            var scaledHorizontalOffsetStep = (itemLeft - 20) / scale;
                            _scrollInfo.SetHorizontalOffset(_scrollInfo.HorizontalOffset + scaledHorizontalOffsetStep);
                        }
                    }
                    else if (itemRight > control.RenderSize.Width - 20)
                    {
                        if (GetUseLineScrollingForHorizontalChange(control))
                        {
                            _scrollInfo.LineRight();
                        }
                        else
                        {
                            var scaledHorizontalOffsetStep = (itemRight + 20 - control.RenderSize.Width) / scale;
                            _scrollInfo.SetHorizontalOffset(_scrollInfo.HorizontalOffset + scaledHorizontalOffsetStep);
                        }
                    }
                }

                // The same rule applied vertically, with itemTop and itemBottom measured against
                // the control's rendered height.
                if (_scrollInfo.CanVerticallyScroll)
                {
                    var scale = control.RenderSize.Height / _scrollInfo.ViewportHeight;
                    if (itemTop < 20)
                    {
                        if (GetUseLineScrollingForVerticalChange(control))
                        {
                            _scrollInfo.LineUp();
                        }
                        else
                        {
                            var scaledVerticalOffsetStep = (itemTop - 20) / scale;
                            _scrollInfo.SetVerticalOffset(_scrollInfo.VerticalOffset + scaledVerticalOffsetStep);
                        }
                    }
                    else if (itemBottom > control.RenderSize.Height - 20)
                    {
                        if (GetUseLineScrollingForVerticalChange(control))
                        {
                            _scrollInfo.LineDown();
                        }
                        else
                        {
                            var scaledVerticalOffsetStep = (itemBottom + 20 - control.RenderSize.Height) / scale;
                            _scrollInfo.SetVerticalOffset(_scrollInfo.VerticalOffset + scaledVerticalOffsetStep);
                        }
                    }
                }
            }
        }

        #endregion Auto-Fit

        #region Auto-LayOut

        /// <summary>
        /// Called when the mouse button is released over the meshed grid's area.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void CanvasGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button over the grid selects the designer zone and releases the
            // capture taken in CanvasGrid_MouseDown.
            if (SelectedZone != DashboardZone.DesignerZone)
            {
                SelectedZone = DashboardZone.DesignerZone;
            }

            CanvasGrid.ReleaseMouseCapture();
            Point p = e.GetPosition(this.CanvasGrid);
            if (p.X >= CanvasGrid.ActualWidth)
            {
                p.X = CanvasGrid.ActualWidth;
            }
            if (p.Y >= CanvasGrid.ActualHeight)
            {
                p.Y = CanvasGrid.ActualHeight;
            }
        }

        /// <summary>
        /// Fires when Mouse Moved over the meshed grid's area.
        /// </summary>
        /// <param name="sender">The source of the event partcipant at design panel.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void CanvasGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // Moving with the left button held hides the indicators drawn on mouse down.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                CollapsePlacementIndicators();
            }
        }
        
        /// <summary>
        /// Methos hide the ControlPlacementBorder TileIndicator
        /// </summary>
        public void CollapsePlacementIndicators()
        {
            // Hides both the tile border and the preview content; called by the change callbacks,
            // the selection, zoom and mouse handlers.
            this.ControlPlacementBorder.Visibility = Visibility.Collapsed;
            this.ControlPlacementContent.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Fires when Mouse Pressed over the meshed grid's area.
        /// </summary>
        /// <param name="sender">The source of the event partcipant at design panel.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void CanvasGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CollapsePlacementIndicators();
            // Captures the mouse so the matching MouseUp reaches the grid even if the button is
            // released outside it.
            CanvasGrid.CaptureMouse();

            Point p = e.GetPosition(DesignCanvas);
            TileInformation currentTile = DesignCanvas.GetTileInformation(p);
            #region To find Tile information at curret Mouse Down Point

            // Outlines the one clicked tile, one pixel inside its corner. With TileHeight 50,
            // Transform 1 and FitToScreenTransform 1, the height is 50 − 10 + 0.9 − 1 = 39.9. The
            // outline stays hidden when HaveAnySpaceToMove returns true for that 1 by 1 area.
            if (currentTile != null)
            {
                this.ControlPlacementBorder.Visibility = Visibility.Visible;
                Canvas.SetTop(this.ControlPlacementBorder, ((currentTile.Top + 1) * DesignCanvas.Transform));
                Canvas.SetLeft(this.ControlPlacementBorder, ((currentTile.Left + 1) * DesignCanvas.Transform));
                this.ControlPlacementBorder.Height = (DesignCanvas.TileHeight * DesignCanvas.Transform - 10.0 * DesignCanvas.Transform * DesignCanvas.FitToScreenTransform + 0.9 * DesignCanvas.FitToScreenTransform * DesignCanvas.Transform) - 1;
                this.ControlPlacementBorder.Width = (DesignCanvas.TileWidth * DesignCanvas.Transform - 10.0 * DesignCanvas.Transform * DesignCanvas.FitToScreenTransform + 0.9 * DesignCanvas.FitToScreenTransform * DesignCanvas.Transform) - 1;
                this.ControlPlacementBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#FF35C8EF");

                if (DesignCanvas.HaveAnySpaceToMove(currentTile.Row, currentTile.Column, 1, 1, string.Empty))
                {
                    this.ControlPlacementBorder.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.ControlPlacementBorder.Visibility = Visibility.Visible;
                }
            }
            #endregion
        }


        private void CanvasGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(DesignCanvas);
            // Records the clicked tile on the canvas first, then focuses the grid so it receives
            // the following key presses.
            DesignCanvas.SelectedTileInformation = DesignCanvas.GetTileInformation(p);
            CanvasGrid.Focus();
            SelectedZone = DashboardZone.DesignerZone;
            // A click on empty canvas without Ctrl clears the whole selection: the canvas adorner,
            // the panel's and the designer's selected control, the canvas selection list and the
            // widgets list box. The GridCanvas itself must be the original source for this.
            // Holding Ctrl keeps the current selection.
            if (!(Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && e.OriginalSource is GridCanvas)
            {
                DesignCanvas.RemoveAdorner();
                SelectedControl = null;
                DesignCanvas.TotalSelectedControl.Clear();
                ResizingAdorner.FindParent<DashboardDesigner>(this).SelectedControl = null;
                (Application.Current.MainWindow as MainWindow).DesignerTab.WidgetsContainer.ControlsHolderListbox.SelectedItem = null;
            }
        }
        #region Zoom Buttons

        /// <summary>
        /// This Method is used to prevent text selection(highlight) within combobox when it is clicked with shift key.
        /// Only Zoom values can be changed by using different keys.
        /// </summary>
        /// <param name="sender">The source of the event trigger</param>
        /// <param name="e">The Key event arguments</param>
        private void cmboSearchField_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Lets a key through when its Key value is at most D9 and Shift is not the only
                // modifier. That range covers Back, Tab, Return, Escape, Space, the arrows, Delete
                // and the top-row digits. Every other key, including the numeric keypad digits
                // whose Key values are higher, is marked handled, as are keys in the range pressed
                // with Shift alone.
                if (e.Key <= Key.D9 && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                {
                    if (e.Key <= Key.NumPad9)
                    {
                        e.Handled = false;
                    }
                }
                else
                {
                    e.Handled = true;
                }

            }
            catch (InvalidCastException exc)
            {
                ExceptionLog.WriteExceptionLog(
                  exc);

                AlertBox.Show(exc, MessageBoxImage.Hand);
            }
            catch (ArgumentNullException exc)
            {
                ExceptionLog.WriteExceptionLog(
                   exc);
                AlertBox.Show(exc, MessageBoxImage.Hand);
            }
            catch (NullReferenceException exc)
            {
                ExceptionLog.WriteExceptionLog(
                  exc);
                AlertBox.Show(exc, MessageBoxImage.Hand);
            }
        }

        #endregion
        #endregion Auto-LayOut


        #region Refresh The Effect

        internal static void RefreshToolBox()
        {
           
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does any work; the steps below release event subscribers,
        /// handlers and bindings.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each event of the panel is emptied one subscriber at a time from its invocation
                // list, so the panel no longer holds references to its listeners.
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

                if (SelectedControlDrawn != null)
                {
                    foreach (ControlDrawEventHandler item in SelectedControlDrawn.GetInvocationList())
                    {
                        SelectedControlDrawn -= item;
                    }
                }

                if (FilterControlDrawn != null)
                {
                    foreach (ControlDrawEventHandler item in FilterControlDrawn.GetInvocationList())
                    {
                        FilterControlDrawn -= item;
                    }
                }

                if (ZoneChanged != null)
                {
                    foreach (DesignPanelEventHandler item in ZoneChanged.GetInvocationList())
                    {
                        ZoneChanged -= item;
                    }
                }

                // Detaches the handlers attached in the constructor to the panel, canvas and grid,
                // and the panel's PreviewKeyDown handler.
                this.DragOver -= DesignPanel_DragOver;
                this.Drop -= DesignPanel_Drop;
                DesignCanvas.ScrollDragEnd -= DesignCanvas_ScrollDragEnd;
                CanvasGrid.PreviewMouseLeftButtonDown -= CanvasGrid_PreviewMouseLeftButtonDown;
                CanvasGrid.MouseDown -= CanvasGrid_MouseDown;
                CanvasGrid.MouseMove -= CanvasGrid_MouseMove;
                CanvasGrid.MouseUp -= CanvasGrid_MouseUp;
                this.PreviewKeyDown -= DesignPanel_PreviewKeyDown;
                CanvasGrid.PreviewDragLeave -= CanvasGrid_DragLeave;

                // Set all bindings to null.
                BindingOperations.ClearAllBindings(DesignCanvas);
                // Bindings on both the canvas and the panel are cleared before the canvas is
                // disposed, which removes the two-way links set up in the constructor.
                BindingOperations.ClearAllBindings(this);
                DesignCanvas.Dispose();
            }
        }

        #endregion Refresh The Effect

        private void OutsideArea_Click(object sender, MouseButtonEventArgs e)
        {
            double designPanelHeight = 0;
            double designPanelWidth = 0;
            // Pointer position in canvas coordinates; anything outside (0, 0) to (Width, Height)
            // counts as a click beside the canvas.
            Point p = Mouse.GetPosition((DesignCanvas));
            designPanelHeight = DesignCanvas.Height;
            designPanelWidth = DesignCanvas.Width;
            if (DesignScrollViewer.VerticalOffset == 0)
            {
                DesignScrollViewer.ScrollToTop();
            }
            // A click beside the canvas hides the indicators and clears the selection on the
            // panel, the canvas and the designer's widgets list.
            if (p.X < 0 || p.Y < 0 || p.X > designPanelWidth || p.Y > designPanelHeight)
            {
                CollapsePlacementIndicators();
                SelectedControl = null;
                DesignCanvas.TotalSelectedControl.Clear();
                (Application.Current.MainWindow as MainWindow).DashboardDesigner.WidgetContainerProperty.ControlsHolderListbox.SelectedItem = null;
            }

            // During a partial load the row count is left alone; otherwise MainWindow.SetRowCount
            // recomputes it.
            if ((Application.Current.MainWindow as MainWindow).DashboardDesigner != null && (Application.Current.MainWindow as MainWindow).DashboardDesigner.isPartiallyLoaded)
            {
                return;
            }
            int row = (Application.Current.MainWindow as MainWindow).SetRowCount(DesignCanvas.RowCount);
            DesignCanvas.RowCount = row;
        }

        private void DesignScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Any scroll closes the contact adorner and unchecks its toggle button.
            if (contactAdorner != null)
            {
                contactAdorner.Hide();
                description.IsChecked = false;
            }
            var verticalOffset = e.VerticalOffset;
            int divideCount = 36;
            ScrollViewer sw = sender as ScrollViewer;
            // While the canvas asks for a fixed offset, the viewer is snapped back to _offset on
            // each scroll event; after 10 such events the request is dropped.
            if (DesignCanvas._isOffsetChanged)
            {
                sw.ScrollToVerticalOffset(DesignCanvas._offset);
                count += 1;
            }
            if (count == 10)
            {
                DesignCanvas._isOffsetChanged = false;
                count = 0;
            }
            //On the minimum tile heights, the offset is scrolled down or up at the half heights.
            if (Math.Round(e.VerticalChange, 0) == 16)
            {
                // A step of 16 pixels up or down (after rounding) is stretched to one full tile.
                // With TileHeight 40, a step from 84 to 100 is followed by a move to 100 + 40 − 16
                // = 124, which is 40 past the start.
                sw.ScrollToVerticalOffset(verticalOffset + DesignCanvas.TileHeight - 16);
            }
            else if (Math.Round(e.VerticalChange, 0) == -16)
            {
                sw.ScrollToVerticalOffset(verticalOffset - DesignCanvas.TileHeight + 16);
            }
            // Staged loading only looks at offsets beyond the furthest one seen, so scrolling back
            // up never starts more rendering.
            if (e.VerticalOffset > OffsetValue)
            {
                OffsetValue = e.VerticalOffset;

                // Divisor that turns the pixel offset into a row estimate: 36 normally, 24 when
                // tiles are less than 30 pixels high.
                if (DesignCanvas.TileHeight < 30)
                {
                    divideCount = 24;
                }

                // A stage starts when staging has not yet covered every canvas row, a partial load
                // is running and the estimated row passes the previous stage mark. Example:
                // TempCanvasRowCount 24, RowCount 60, prevCanvasRowCount 12 and offset 720 give
                // 720 / 36 = 20 > 12, so prevCanvasRowCount becomes 24 and TempCanvasRowCount
                // becomes 36 before rendering.
                if (window.DashboardDesigner.TempCanvasRowCount < DesignCanvas.RowCount && window.DashboardDesigner.isPartiallyLoaded && (e.VerticalOffset / divideCount) > window.DashboardDesigner.prevCanvasRowCount)
                {
                    window.DashboardDesigner.prevCanvasRowCount = window.DashboardDesigner.TempCanvasRowCount;
                    window.DashboardDesigner.TempCanvasRowCount += 12;
                    var backgroundWorker = new System.ComponentModel.BackgroundWorker();
                    backgroundWorker.DoWork += (obj, args) =>
                    {
                        // RenderingWidgets is called from DoWork, on a worker thread rather than
                        // the UI thread.
                        window.DashboardDesigner.RenderingWidgets(window.DashboardDesigner);
                    };

                    // RunWorkerCompleted runs on the UI thread that started the worker. Once the
                    // stage count reaches or passes the canvas row count, the count is clamped and
                    // partial loading ends.
                    backgroundWorker.RunWorkerCompleted += (obj, args) =>
                    {
                        if (window.DashboardDesigner.TempCanvasRowCount >= DesignCanvas.RowCount)
                        {
                            window.DashboardDesigner.TempCanvasRowCount = DesignCanvas.RowCount;
                            window.DashboardDesigner.isPartiallyLoaded = false;
                            // Both import flags are cleared together with the partial-load flag
                            // once the last stage is reached.
                            window.isImportDashboard = false;
                            window.isImportDashboardUsingOpen = false;
                            //Force generate the real XMl after loading the Fully integrated dashboard. 
                            window.dashboardReports.Remove(window.DashboardDesigner.CurrentDashboardReport.DashboardName);
                        }
                    };
                    backgroundWorker.RunWorkerAsync(this);

                }


            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // When _isEnterKeyPressed is set, the click resets it, unchecks the toggle and returns
            // without opening the wizard.
            if (_isEnterKeyPressed)
            {
                _isEnterKeyPressed = false;
                description.IsChecked = false;
                return;
            }
            // Each click builds a new wizard and a ContactAdorner over the toggle button in its
            // adorner layer. The adorner is kept in contactAdorner so scrolling can hide it.
            ScrollableDashboard = new ScrollableDashboardDataWizard();
            ToggleButton button = (ToggleButton)(sender);
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(button);
            contactAdorner = new ContactAdorner(button, adornerLayer, ScrollableDashboard, true, AdornerType.ScrollableDashboardWizard);
        }
    }
}
