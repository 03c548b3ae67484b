using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DesignLayout;
using Syncfusion.Windows.Shared;
using System.Linq;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// Command for set Top property should be propagated.
    /// </summary>
    internal class SetTopCommand : DashboardCommandBase, IDashboardCommand
    {
        /// <summary>
        /// Member DashboardCanvas
        /// </summary>
        private GridCanvas _designCanvas;

        /// <summary>
        /// UIelement name
        /// </summary>
        private string _name;

        /// <summary>
        /// Gets or sets the old top
        /// </summary>
        /// <value>
        /// The old top.
        /// </value>
        double _oldTop
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the top
        /// </summary>
        /// <value>
        /// The top.
        /// </value>
        double _top
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetTopCommand" /> class with element,top and designCanvas
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="top">The top.</param>
        /// <param name="designCanvas">canvas member</param>
        internal SetTopCommand(FrameworkElement element, double top, GridCanvas designCanvas)
        {
            _top = top;
            // Canvas.GetTop returns NaN when Top was never set. Undo then restores NaN, which
            // leaves the element without a Top value.
            _oldTop = Canvas.GetTop(element);
            _designCanvas = designCanvas;
            // The element is found by Name on each call, so the name must be unique and must not
            // change between Execute and Undo.
            _name = element.Name;
        }

        /// <summary>
        /// Sets the top to the given element when it executed.
        /// </summary>
        public void Execute()
        {
            // A missing element gives null here and Canvas.SetTop throws. Undo skips a missing
            // element instead.
            Canvas.SetTop(_designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault(), _top);
        }

        /// <summary>
        /// Set the top is undone when undo occurred.
        /// </summary>
        public void Undo()
        {
            FrameworkElement element = _designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault();

            if (element != null)
            {
                Canvas.SetTop(element, _oldTop);
            }
        }
    }
}
