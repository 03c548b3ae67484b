using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DesignLayout;
using Syncfusion.Windows.Shared;
using System.Linq;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// Command for set Row property should be propagated.
    /// </summary>
    internal class SetRowCommand : DashboardCommandBase, IDashboardCommand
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
        /// Gets or sets the row
        /// </summary>
        /// <value>
        /// The row.
        /// </value>
        int _oldRow
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the row
        /// </summary>
        /// <value>
        /// The row.
        /// </value>
        public int _row
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetRowCommand" /> class with element,row and designCanvas
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="row">The row.</param>
        /// <param name="designCanvas">canvas member</param>
        internal SetRowCommand(FrameworkElement element, int row, GridCanvas designCanvas)
        {
            _row = row;
            // The old row is captured at construction, so the command must be built before the
            // element's row is changed.
            _oldRow = Grid.GetRow(element);
            _designCanvas = designCanvas;
            // The element is found again by Name on every Execute and Undo, so names must be
            // unique within the canvas children.
            _name = element.Name;
        }

        /// <summary>
        /// Sets the row to the given element when it executed.
        /// </summary>
        public void Execute()
        {
            // If no child with this name exists, FirstOrDefault yields null and Grid.SetRow
            // throws. Undo, by contrast, skips a missing element.
            Grid.SetRow(_designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault(), _row);
        }

        /// <summary>
        /// Set the row is undone when undo occurred.
        /// </summary>
        public void Undo()
        {
            FrameworkElement element = _designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault();

            if (element != null)
            {
                Grid.SetRow(element, _oldRow);
            }
        }
    }
}
