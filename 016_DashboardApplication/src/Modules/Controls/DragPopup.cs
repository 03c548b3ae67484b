using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// A popup that the user moves by dragging its content with the left mouse button.
    /// </summary>
    public class DragPopup : Popup
    {
        /// <summary>
        /// The point of the content where the drag started; null while no drag is on.
        /// </summary>
        private Point? dragStart;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (Child != null && Child.CaptureMouse())
            {
                dragStart = e.GetPosition(Child);
            }
        }

        /// <summary>
        /// The popup follows the mouse: the content moves by as much as the mouse has moved away
        /// from the point where the drag started.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragStart.HasValue && e.LeftButton == MouseButtonState.Pressed)
            {
                Point position = e.GetPosition(Child);
                HorizontalOffset += position.X - dragStart.Value.X;
                VerticalOffset += position.Y - dragStart.Value.Y;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (dragStart.HasValue)
            {
                dragStart = null;
                Child.ReleaseMouseCapture();
            }
        }
    }
}
