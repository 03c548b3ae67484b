using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// Represents an adorner that hosts content next to the adorned element.
    /// </summary>
    public class ContactAdorner : Adorner
    {
        #region Readonly Members
        /// <summary>
        /// Holds double value represents margin right in double.
        /// </summary>
        double _marginRight = 5d;
        /// <summary>
        /// Holds double value represents adorner distance in double.
        /// </summary>
        double _adornerDistance = 12d;
        #endregion
        #region Members
        /// <summary>
        /// Holds ContentPresenter.
        /// </summary>
        internal ContentPresenter _contentPresenter;
        /// <summary>
        /// Holds AdornerLayer.
        /// </summary>
        AdornerLayer _adornerLayer;
        /// <summary>
        /// Holds ToggleButton.
        /// </summary>
        private ToggleButton _btn;
        /// <summary>
        /// Holds Path.
        /// </summary>
        private static Path _path;
        /// <summary>
        /// Holds VisualCollection.
        /// </summary>
        VisualCollection _visualChildren;
        /// <summary>
        /// Holds bool value represents title new or old.
        /// </summary>
        bool isTitleDescription;
        /// <summary>
        /// Holds PointCollection type array points.
        /// </summary>
        PointCollection _points;
        /// <summary>
        /// Holds AdornerType represents user selected adorner type.
        /// </summary>
        AdornerType _adornerType;
        /// <summary>
        /// TextArea for Adorner.
        /// </summary>
        static ICSharpCode.AvalonEdit.Editing.TextArea _txtBlock;
        /// <summary>
        /// Button for Adorner.
        /// </summary>
        private Button _button;
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ContactAdorner class.
        /// </summary>
        /// <param name="adornedElement">adornedElement</param>
        /// <param name="adornerLayer">adornerLayer</param>
        /// <param name="data">data</param>
        /// <param name="isTitle">isTitle</param>
        /// <param name="adornerType">adornerType</param>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public ContactAdorner(UIElement adornedElement, AdornerLayer adornerLayer, object data, bool isTitle,AdornerType adornerType)
            : base(adornedElement)
        {
            // The adorner attaches only for a checked toggle, a Path, an AvalonEdit text area or a
            // Button; any other element leaves the content presenter and child collection null.
            _adornerLayer = adornerLayer;
            isTitleDescription = isTitle;
            _adornerType = adornerType;
            ToggleButton btn = adornedElement as ToggleButton;
            if (btn != null)
            {
                if (btn.IsChecked==true)
                {
                    _adornerLayer = adornerLayer;
                    // The toggle is held per instance; the path is held in a static field, so the
                    // newest instance replaces it for every live adorner.
                    _btn = btn;
                    // The anonymous handlers cannot be removed, so each new adorner adds another
                    // subscription to the shared layer that keeps the old one repositioning.
                    _adornerLayer.SizeChanged += delegate { UpdatePosition(); };
                    _btn.SizeChanged += delegate { UpdatePosition(); };
                    _contentPresenter = new ContentPresenter { Content = data };
                    // Applying the template early gives the presenter a visual tree before the
                    // first measure in UpdatePosition.
                    _contentPresenter.ApplyTemplate();
                    _visualChildren = new VisualCollection(this);
                    _visualChildren.Add(_contentPresenter);
                    // Adding to the layer is what makes the content visible; Hide and
                    // HideAndSetToggleCheckedState undo only this step.
                    _adornerLayer.Add(this);
                    UpdatePosition();
                }
            }
            else
            {
                Path path = adornedElement as Path;
                if(path != null)
                {
                    _adornerLayer = adornerLayer;
                    _path = path;
                    _adornerLayer.SizeChanged += delegate { UpdatePosition(); };
                    _path.SizeChanged += delegate { UpdatePosition(); };
                    _contentPresenter = new ContentPresenter { Content = data };
                    _contentPresenter.ApplyTemplate();
                    _visualChildren = new VisualCollection(this);
                    _visualChildren.Add(_contentPresenter);
                    _adornerLayer.Add(this);
                    UpdatePosition();
                }
                else
                    if (adornedElement is ICSharpCode.AvalonEdit.Editing.TextArea)
                    {
                        _adornerLayer = adornerLayer;
                        _txtBlock = (ICSharpCode.AvalonEdit.Editing.TextArea)adornedElement;
                        _adornerLayer.SizeChanged += delegate { UpdatePosition(); };
                        _txtBlock.SizeChanged += delegate { UpdatePosition(); };
                        _contentPresenter = new ContentPresenter { Content = data };
                        _contentPresenter.ApplyTemplate();
                        _visualChildren = new VisualCollection(this);
                        _visualChildren.Add(_contentPresenter);
                        _adornerLayer.Add(this);
                        UpdatePosition();
                        
                    }
                    else
                        if (adornedElement is Button)
                        {
                            _adornerLayer = adornerLayer;
                            _button = (Button)adornedElement;
                            _adornerLayer.SizeChanged += delegate { UpdatePosition(); };
                            _button.SizeChanged += delegate { UpdatePosition(); };
                            _contentPresenter = new ContentPresenter { Content = data };
                            _contentPresenter.ApplyTemplate();
                            _visualChildren = new VisualCollection(this);
                            _visualChildren.Add(_contentPresenter);
                            _adornerLayer.Add(this);
                            UpdatePosition();
                        }
                        else
                    Hide();
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Method to update the position to the adorner.
        /// </summary>
        private void UpdatePosition()
        {
            //Tooltip position for title edit
            if (_adornerType == AdornerType.TitleEditor)
            {
                // The first pass measures with no left offset so the content gets a desired size
                // before the final margins are set.
                double left = 0;
                _contentPresenter.Margin = new Thickness(left, 0, _marginRight, 0);
                _contentPresenter.Measure(_adornerLayer.RenderSize);

                left = -100;
                // The content sits 100 units left of the button and drops below it by the button
                // height plus 12, leaving room for the arrow; with a 30-high button the top margin
                // is 42.
                _contentPresenter.Margin = new Thickness(left, _btn.ActualHeight + _adornerDistance, _marginRight, 100);
                // The arrow is recalculated whenever the layer or button resizes, because its
                // points depend on the button size and this top margin.
                DrawArrow();
                return;
            }
            //Tooltip position for visualization builder GuidanceButton
            if (_adornerType == AdornerType.GuidanceButton)
            {
                // The fixed offsets here and below suit each caller's layout; they are not derived
                // from the adorned element's size.
                _contentPresenter.Margin = new Thickness(-358, -40, 100, 100);
                return;
            }
            //Tooltip position for Scroll ToopTip in DashboardWizard.
            if (_adornerType == AdornerType.ScrollableDashboardWizard)
            {
                _contentPresenter.Margin = new Thickness(-200, -345, -290, 0);
                return;
            }
            //Tooltip position for the update data button tooltip.
            if (_adornerType == AdornerType.UpdateDataButtonToolTipUC)
            {
                _contentPresenter.Margin = new Thickness(-150, -345, -290, 0);
                return;
            }
            //Set Height and Width Margin for specific AdornerType
            if(_adornerType==AdornerType.DashboardContainer||_adornerType==AdornerType.DataSourceContainer||_adornerType==AdornerType.LinkedDashboardContainer||_adornerType==AdornerType.WidgetContainer)
            {
                //Tooltip options for Container's Height and Width Margin
                _contentPresenter.Height = 260;
                // Container popups get a fixed 260 by 220 box before their margin is chosen below.
                _contentPresenter.Width = 220;
            }
            //Tooltip position for DataSource Container.
            if (_adornerType == AdornerType.DataSourceContainer)
            {
                _contentPresenter.Margin = new Thickness(-358, 10, -100, 100);
                return;
            }
            //Tooltip position for Dashboard Container.
            if (_adornerType == AdornerType.DashboardContainer)
            {
                _contentPresenter.Margin = new Thickness(-358, 10, -100, 100);
                return;
            }
            //Tooltip position for Linked Dashboard Container.
            if (_adornerType == AdornerType.LinkedDashboardContainer)
            {
                _contentPresenter.Margin = new Thickness(-358, 10, -100, 100);
                return;
            }
            //Tooltip position for Widget Container.
            if (_adornerType == AdornerType.WidgetContainer)
            {
                _contentPresenter.Margin = new Thickness(-358, 10, -100, 100);
                return;
            }
            //Default tooltip position.
            _contentPresenter.Margin = new Thickness(30, 30, 0, 0);
        }

        /// <summary>
        /// Method to draw arrow to point dashboard title details.
        /// </summary>
        private void DrawArrow()
        {
            // The tip sits 10 left of the button's right edge near its bottom; the base spans from
            // 40 left to 20 right of that edge at the popup top, so a 100-wide button gives base x
            // from 60 to 120.
            Point p0 = new Point(_btn.ActualWidth - 10, _btn.ActualHeight - 5 - _btn.Margin.Bottom);
            Point p1 = new Point(_btn.ActualWidth - 40, _contentPresenter.Margin.Top);
            Point p2 = new Point(_btn.ActualWidth + 20, _contentPresenter.Margin.Top);

            _points = new PointCollection();
            _points.Add(p0);
            _points.Add(p1);
            _points.Add(p2);
        }

        /// <summary>
        /// Method to draw arrow with geometry properties and set color code in brush.
        /// </summary>
        /// <param name="drawingContext">DrawingContext to receive drawing operation.</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext geometryContext = geometry.Open())
            {
                if (_points != null && _points.Any())
                {
                    geometryContext.BeginFigure(_points[0], isFilled: true, isClosed: true);
                    // Points after the first are picked by index; a PointCollection repeating the
                    // first point would drop that later copy.
                    geometryContext.PolyLineTo(_points.Where(p => _points.IndexOf(p) > 0).ToList(), isStroked: true, isSmoothJoin: true);
                }
            }
            var converter = new System.Windows.Media.BrushConverter();
            var brush = (Brush)converter.ConvertFromString("#FFEAEAEA");
            // Only the title popup draws the arrow; other types render just their content.
            if (isTitleDescription)
            {
                // Outlined with the toggle's background at half a unit so the arrow blends with
                // the button.
                drawingContext.DrawGeometry(brush, new Pen(_btn.Background, 0.5), geometry);
            }
            base.OnRender(drawingContext);
        }

        #region Overridden Methods.

        /// <summary>
        /// Method to hide selected adorner.
        /// </summary>
        internal void Hide()
        {
            // Removing an adorner that is no longer in the layer is a no-op, so hiding twice does
            // no harm.
            if (_adornerLayer!=null)
            {
                _adornerLayer.Remove(this);
            }
        }

        /// <summary>
        /// Method to hide the adorner and set toggle button checked state to false.
        /// </summary>
        internal void HideAndSetToggleCheckedState()
        {
            if (_btn!=null&&_adornerLayer!=null)
            {
                // Unchecking first keeps the toggle in step with the closed popup, so the next
                // click checks it and opens a new one.
                _btn.IsChecked = false;
                _adornerLayer.Remove(this);
            }
        }

        /// <summary>
        /// Measure the size needed to render the visual and any visual sub-tree that the visual children might have.
        /// </summary>
        /// <param name="constraint">Used as an input from the parent to determine how much an element is allowed to layout.
        /// However, parent elements can return a size for themselves that is larger than the constraint in circumstances when it
        ///  is not possible for the parent to accommodate the child element in the given size.</param>
        /// <returns>Size</returns>
        protected override Size MeasureOverride(Size constraint)
        {
            // Throws for the unsupported-element case, where no presenter was created.
            _contentPresenter.Measure(constraint);
            return _contentPresenter.DesiredSize;
        }

        /// <summary>
        /// Arrange the position and size for this element based on the provided size.
        /// </summary>
        /// <param name="finalSize">Size for this element based on the provided area.</param>
        /// <returns>Position and size for this element based on the provided area.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // The presenter fills the whole arranged area; its margins carry the actual offset
            // from the adorned element.
            _contentPresenter.Arrange(new Rect(finalSize));
            return finalSize;
        }

        /// <summary>
        /// Overrides System.Windows.Media.Visual.GetVisualChild(System.Int32), and returns
        ///  a child at the specified index from a collection of child elements.
        /// </summary>
        /// <param name="index">The zero-based index of the requested child element in the collection.</param>
        /// <returns>The requested child element. This should not return null;
        ///  if the provided index is out of range, an exception is thrown.</returns>
        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        /// <summary>
        /// Gets the number of visual child elements within this element.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return _visualChildren.Count; }
        }

        #endregion
        #endregion
    }
}
