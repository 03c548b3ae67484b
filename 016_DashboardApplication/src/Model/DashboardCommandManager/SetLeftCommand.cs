using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DesignLayout;
using Syncfusion.Windows.Shared;
using System.Linq;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// Command for set Left property should be propagated.
    /// </summary>
    internal class SetLeftCommand : DashboardCommandBase, IDashboardCommand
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
        /// Gets or sets the old left
        /// </summary>
        /// <value>
        /// The old left.
        /// </value>
        double _oldLeft
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the left
        /// </summary>
        /// <value>
        /// The left.
        /// </value>
        double _left
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetLeftCommand" /> class with element,top and designCanvas
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="top">The top.</param>
        /// <param name="designCanvas">canvas member</param>
        internal SetLeftCommand(FrameworkElement element, double top, GridCanvas designCanvas)
        {
            // The parameter named top carries the new left coordinate.
            _left = top;
            // Canvas.GetLeft returns NaN if Left was never set, and Undo restores that NaN.
            _oldLeft = Canvas.GetLeft(element);
            _designCanvas = designCanvas;
            _name = element.Name;
        }

        /// <summary>
        /// Sets the left to the given element when it executed.
        /// </summary>
        public void Execute()
        {
            // If the name matches no child, the null element makes Canvas.SetLeft throw.
            Canvas.SetLeft(_designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault(), _left);
        }

        /// <summary>
        /// Set the left is undone when undo occurred.
        /// </summary>
        public void Undo()
        {
            FrameworkElement element = _designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault();

            if (element != null)
            {
                Canvas.SetLeft(element, _oldLeft);
            }
        }
    }
}
