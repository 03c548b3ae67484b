using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DashboardApplication.Views.Customization
{
    /// <summary>
    /// A popup that the user moves by dragging it with the left mouse button, as the grid
    /// properties panel shows the expression of a delta column.
    /// </summary>
    internal class DragPopup : Popup
    {
        private Point dragStart;

        /// <summary>Starts a drag where the popup's content is pressed.</summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            if (this.Child != null)
            {
                this.dragStart = e.GetPosition(this.Child);
                this.Child.CaptureMouse();
            }
        }

        /// <summary>Moves the popup with the mouse while the button is held.</summary>
        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (this.Child != null && this.Child.IsMouseCaptured && e.LeftButton == MouseButtonState.Pressed)
            {
                Point position = e.GetPosition(this.Child);
                this.HorizontalOffset += position.X - this.dragStart.X;
                this.VerticalOffset += position.Y - this.dragStart.Y;
            }
        }

        /// <summary>Ends the drag.</summary>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            if (this.Child != null && this.Child.IsMouseCaptured)
            {
                this.Child.ReleaseMouseCapture();
            }
        }
    }
}
