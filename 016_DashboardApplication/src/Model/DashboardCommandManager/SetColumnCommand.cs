using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DesignLayout;
using Syncfusion.Windows.Shared;
using System.Linq;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// Command for set Column property should be propagated.
    /// </summary>
    internal class SetColumnCommand : DashboardCommandBase, IDashboardCommand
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
        /// Gets or sets the column
        /// </summary>
        /// <value>
        /// The column.
        /// </value>
        int _oldColumn
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the column
        /// </summary>
        /// <value>
        /// The column.
        /// </value>
        int _column
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetColumnCommand" /> class with element,column and designCanvas
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="Column">The column.</param>
        /// <param name="designCanvas">canvas member</param>
        internal SetColumnCommand(FrameworkElement element, int Column, GridCanvas designCanvas)
        {
            _column = Column;
            // The previous column is read at construction, so build this command before moving the
            // element.
            _oldColumn = Grid.GetColumn(element);
            _designCanvas = designCanvas;
            _name = element.Name;
        }

        /// <summary>
        /// Sets the column to the given element when it executed.
        /// </summary>
        public void Execute()
        {
            // A missing element makes FirstOrDefault return null, and Grid.SetColumn then throws.
            Grid.SetColumn(_designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault(), _column);
        }

        /// <summary>
        /// Set the column is undone when undo occurred.
        /// </summary>
        public void Undo()
        {        
            // Unlike the other commands, this Undo has no null check, so it also throws when the
            // named element is gone.
            Grid.SetColumn(_designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault(), _oldColumn);
        }
    }
}
