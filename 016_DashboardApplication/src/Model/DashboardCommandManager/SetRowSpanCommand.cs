using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DesignLayout;
using System.Linq;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// Command for set RowSpan property should be propagated.
    /// </summary>
    internal class SetRowSpanCommand : DashboardCommandBase, IDashboardCommand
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
        /// Gets or sets the row span
        /// </summary>
        /// <value>
        /// The row span.
        /// </value>
        int _oldRowSpan
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the row span
        /// </summary>
        /// <value>
        /// The row span.
        /// </value>
        public int _rowSpan
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetRowSpanCommand" /> class with element,rowspan and designCanvas
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="designCanvas">canvas member</param>
        internal SetRowSpanCommand(FrameworkElement element, int rowSpan, GridCanvas designCanvas)
        {
            _rowSpan = rowSpan;
            // The previous span is read now, so the command must be created before the span is
            // applied.
            _oldRowSpan = Grid.GetRowSpan(element);
            _designCanvas = designCanvas;
            // The element is looked up by Name on each call rather than held, so a child that was
            // replaced but keeps its name still resolves.
            _name = element.Name;
        }

        /// <summary>
        /// Sets the rowspan to the given element when it executed.
        /// </summary>
        public void Execute()
        {
            // A missing element gives null here and Grid.SetRowSpan throws. Undo checks for null
            // instead.
            Grid.SetRowSpan(_designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault(), _rowSpan);
        }

        /// <summary>
        /// Set the rowspan is undone when undo occurred.
        /// </summary>
        public void Undo()
        {
            FrameworkElement element = _designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault();

            if (element != null)
            {
                Grid.SetRowSpan(element, _oldRowSpan);
            }
        }
    }
}
