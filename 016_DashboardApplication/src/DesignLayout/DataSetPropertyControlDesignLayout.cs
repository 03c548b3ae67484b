/*
 * Holds tile layout data (TileInformation, TileDetail), the arguments for auto-scroll events, and
 * two adorners that draw a floating preview while an item is dragged. DraggedAdorner wraps the
 * drag data in a semi-transparent ListBoxItem, adds itself to the given adorner layer as soon as
 * it is built, and moves by adding a translation to its render transform until Detach removes it.
 * DragAdorner hosts a StackPanel in its own visual collection. The panel holds either a
 * DataSetDragLabelUC bound to a SchemaInfo or a ListBoxItem showing plain text. SetPosition and
 * ArrangeOverride place the panel at the stored X and Y, 25 pixels high.
 */
#region using directive

using DashboardApplication.Views.UserControls;
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
#endregion

namespace DashboardApplication.DesignLayout
{
    public class TileInformation
    {
        public bool HasFilled { get; set; }

        public double TileWidth { get; set; }

        public double TileHeight { get; set; }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }

        public int Row { get; set; }

        public int Column { get; set; }

        /// <summary>
        /// Exact equality on all nine properties, including the doubles, so a difference in any
        /// value makes the result false; oldTileInfo is dereferenced and must not be null.
        /// </summary>
        public bool IsEqual(TileInformation oldTileInfo)
        {
            return this.Bottom == oldTileInfo.Bottom && this.Column == oldTileInfo.Column && this.HasFilled == oldTileInfo.HasFilled && this.Left == oldTileInfo.Left && this.Right == oldTileInfo.Right && this.Row == oldTileInfo.Row && this.TileHeight == oldTileInfo.TileHeight && this.TileWidth == oldTileInfo.TileWidth && this.Top == oldTileInfo.Top;
        }
    }

    internal class TileDetail
    {
        public int Row { get; set; }

        public int Column { get; set; }

        public bool HasElement { get; set; }

        public string ElementName { get; set; }
    }

    public class AutoScrollEventArgs : EventArgs
    {
        public double XAxis { get; set; }

        public double YAxis { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double VerticalChange { get; set; }

        public double HorizontalChange { get; set; }
    }

    public class DraggedAdorner : Adorner
    {
        /// <summary>
        /// The only visual child of this adorner, holding the drag data as its content.
        /// </summary>
        readonly ListBoxItem _listBoxItem;
        internal AdornerLayer AdornerLayer;
        private double _left;
        private double _top;

        public DraggedAdorner(object dragDropData, UIElement adornedElement, AdornerLayer adornerLayer)
            : base(adornedElement)
        {
            AdornerLayer = adornerLayer;
            // The 0.7 opacity lets the content underneath show through the preview. The
            // constructor adds the adorner to the layer itself, so creating one is enough to show
            // it.
            _listBoxItem = new ListBoxItem {Content = dragDropData, Opacity = 0.7, AllowDrop = true};
            AllowDrop = true;
            AdornerLayer.Add(this);
        }

        /// <summary>
        /// There is exactly one child, the list box item, so GetVisualChild returns it whatever
        /// index is passed.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The offsets are stored, not applied here: for (100, 200) the preview is translated to
        /// (99, 213). Update makes the layer ask for the transform again, which picks up the new
        /// offsets. The refresh is skipped when the item has no content.
        /// </summary>
        public void SetPosition(double left, double top)
        {
            _left = left - 1;
            _top = top + 13;
            if (AdornerLayer != null && _listBoxItem.Content != null)
            {
                AdornerLayer.Update(AdornedElement);
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _listBoxItem.Measure(constraint);
            return _listBoxItem.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _listBoxItem.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _listBoxItem;
        }

        /// <summary>
        /// The base transform comes first and the stored translation is appended after it, so the
        /// offset is added in the adorned element's coordinate space.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(_left, _top));
            return result;
        }

        /// <summary>
        /// Removes the adorner from the layer it added itself to in the constructor; nothing else
        /// in this class removes it.
        /// </summary>
        public void Detach()
        {
            AdornerLayer.Remove(this);
        }
    }

    public class DragAdorner : Adorner
    {
        #region Constructor

        /// <summary>
        /// Creates The Dragadorner For The Draggable Items.
        /// </summary>
        /// <param name="adornedElement">initialize the uielement to the adorner controll as adornedElement.</param>
        /// <param name="pointX">Horizontal value of where the adorner need to be placed.</param>
        /// <param name="pointY">Vertical value of where the adorner need to be placed.</param>
        /// <param name="item">Draggable Item from the Treeview.</param>
        public DragAdorner(UIElement adornedElement, double pointX, double pointY, object item)
            : base(adornedElement)
        {
            // The as-cast gives null for anything that is not a SchemaInfo, and the panel and
            // label are built only in that case.
            var schemaInfo = item as SchemaInfo;
            if (item != null && schemaInfo != null)
            {
                _isFromDataSetControl = true;
                this.VisualChildren = new VisualCollection(this);
                this.StackPanel = new StackPanel();
                // This overload fixes the panel width at 400 and shifts X left by 50, so pointX
                // 300 places the label at X 250. The SchemaInfo overload does not apply the shift.
                this.StackPanel.Width = 400;
                this.StackPanel.Background = Brushes.Transparent;
                this.StackPanel.Orientation = Orientation.Horizontal;
                VisualChildren.Add(this.StackPanel);
                this.ItemText = schemaInfo.ColumnName;
                this.X = pointX - 50;
                this.Y = pointY;
                DataSetDragLabelUC columnControl = new DataSetDragLabelUC { DataContext = schemaInfo, AllowDrop = true };
                this.StackPanel.Children.Add(columnControl);
            }
        }

        /// <summary>
        /// Creates The Dragadorner For The Draggable Items.
        /// </summary>
        /// <param name="adornedElement">initialize the uielement to the adorner controll as adornedElement.</param>
        /// <param name="pointX">Horizontal value of where the adorner need to be placed.</param>
        /// <param name="pointY">Vertical value of where the adorner need to be placed.</param>
        /// <param name="itemText">only for default dragadorner.</param>
        /// <param name="width">set the length of the listboxitem.</param>
        public DragAdorner(UIElement adornedElement, double pointX, double pointY, string itemText, double width)
            : base(adornedElement)
        {
            // The text overload leaves _isFromDataSetControl false, so ArrangeOverride sizes this
            // panel from the measured width of itemText.
            this.VisualChildren = new VisualCollection(this);
            this.StackPanel = new StackPanel();
            this.StackPanel.Background = Brushes.Transparent;
            this.StackPanel.Orientation = Orientation.Horizontal;
            this.ItemText = itemText;
            this.X = pointX;
            this.Y = pointY;
            VisualChildren.Add(this.StackPanel);
            this.AllowDrop = true;
            ListBoxItem listBoxItem = new ListBoxItem();
            listBoxItem.Height = 25;
            listBoxItem.Width = width;
            // The item is marked as selected and shows its text in white with a 5-pixel left
            // margin.
            listBoxItem.IsSelected = true;
            listBoxItem.Content = new TextBlock() { Text = itemText, Foreground = Brushes.White, Margin = new Thickness(5, 0, 0, 0) };
            listBoxItem.VerticalContentAlignment = VerticalAlignment.Center;
            listBoxItem.VerticalAlignment = VerticalAlignment.Center;
            listBoxItem.HorizontalAlignment = HorizontalAlignment.Center;
            Canvas.SetLeft(listBoxItem, 10);
            Canvas.SetTop(listBoxItem, 10);
            this.StackPanel.Children.Add(listBoxItem);
        }

        /// <summary>
        /// Creates The Dragadorner For The Draggable Items.
        /// </summary>
        /// <param name="adornedElement">initialize the uielement to the adorner controll as adornedElement.</param>
        /// <param name="pointX">Horizontal value of where the adorner need to be placed.</param>
        /// <param name="pointY">Vertical value of where the adorner need to be placed.</param>
        /// <param name="item">Draggable Item from the Treeview.</param>
        public DragAdorner(UIElement adornedElement, double pointX, double pointY, SchemaInfo item)
            : base(adornedElement)
        {
            // Marks the adorner as a data-set label, so ArrangeOverride gives it the fixed 220
            // width.
            _isFromDataSetControl = true;
            this.VisualChildren = new VisualCollection(this);
            this.StackPanel = new StackPanel();
            this.StackPanel.Background = Brushes.Transparent;
            this.StackPanel.Orientation = Orientation.Horizontal;
            VisualChildren.Add(this.StackPanel);
            this.ItemText = item.ColumnName;
            this.X = pointX;
            this.Y = pointY;
            // The label takes its content from the SchemaInfo through binding; ItemText keeps only
            // the column name.
            DataSetDragLabelUC columnControl = new DataSetDragLabelUC { DataContext = item, AllowDrop = true };
            this.StackPanel.Children.Add(columnControl);
        }

        #endregion

        #region Properties

        /// <summary>
        /// A collection owned by this adorner that makes the panel its visual child;
        /// VisualChildrenCount and GetVisualChild both read from it.
        /// </summary>
        private VisualCollection VisualChildren { get; set; }

        private double X { get; set; }

        private double Y { get; set; }

        private StackPanel StackPanel { get; set; }

        private string ItemText { get; set; }

        /// <summary>
        /// Chooses the width in ArrangeOverride: 220 when true, or the measured text width plus 50
        /// when false.
        /// </summary>
        private bool _isFromDataSetControl { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Changes the position of the dragadorner.
        /// </summary>
        /// <param name="x">Horizontal value of where the adorner need to be placed.</param>
        /// <param name="y">Vertical value of where the adorner need to be placed.</param>
        internal void SetPosition(double x, double y)
        {
            // Arranges the panel at once with a 1000 by 25 rectangle, so it moves without waiting
            // for a layout pass. The next ArrangeOverride reapplies the computed width at the same
            // X and Y.
            this.X = x;
            this.Y = y;
            this.StackPanel.Arrange(new Rect(X, Y, 1000, 25));
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return VisualChildren.Count;
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            return VisualChildren[index];
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double actualWidth;
            if (!_isFromDataSetControl)
            {
                // Example: text that measures 80 wide gives a rectangle 130 wide and 25 high at
                // (X, Y).
                actualWidth = DragAdorner.GetTextSize(this.ItemText).Width + 50;
            }
            else
                actualWidth = 220;
            double actualHeight = 25;
            this.StackPanel.Arrange(new Rect(X, Y, actualWidth, actualHeight));
            // The adorner itself keeps the full final size; only the panel inside it is placed and
            // sized.
            return finalSize;
        }

        static Size GetTextSize(string text)
        {
            // The text is measured with infinite space in a bare TextBlock using default font
            // settings, so DesiredSize is its natural one-line size.
            TextBlock block = new TextBlock { Text = text };
            block.Measure(new Size(Double.MaxValue, Double.MaxValue));
            return block.DesiredSize;
        }

        #endregion
    }
}
