using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DesignLayout;
using System.Linq;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// Command for set ColumnSpan property should be propagated.
    /// </summary>
    internal class SetColumnSpanCommand : DashboardCommandBase, IDashboardCommand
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
        /// Gets or sets the column span
        /// </summary>
        /// <value>
        /// The column span.
        /// </value>
        int _oldColumnSpan
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the column span
        /// </summary>
        /// <value>
        /// The column span.
        /// </value>
        int _columnSpan
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetColumnSpanCommand" /> class with element,columnspan and designCanvas
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="columnSpan">The column span.</param>
        /// <param name="designCanvas">canvas member</param>
        internal SetColumnSpanCommand(FrameworkElement element, int columnSpan, GridCanvas designCanvas)
        {
            _columnSpan = columnSpan;
            // The previous column span is captured at construction, so the command must be built
            // before any change is applied.
            _oldColumnSpan = Grid.GetColumnSpan(element);
            _designCanvas = designCanvas;
            // Lookups match on Name, so every tile on the canvas needs a distinct name for the
            // right one to be found.
            _name = element.Name;
        }

        /// <summary>
        /// Sets the columnspan to the given element when it executed.
        /// </summary>
        public void Execute()
        {
            // If no element matches the name, the null passed to Grid.SetColumnSpan throws. Undo
            // tolerates a missing element.
            Grid.SetColumnSpan(_designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault(), _columnSpan);
        }

        /// <summary>
        /// Set the columnspan is undone when undo occurred.
        /// </summary>
        public void Undo()
        {
            FrameworkElement element = _designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault();

            if (element != null)
            {
                Grid.SetColumnSpan(element, _oldColumnSpan);
            }
        }
    }
}
