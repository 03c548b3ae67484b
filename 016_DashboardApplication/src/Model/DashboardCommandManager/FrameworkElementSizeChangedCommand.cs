using System.Windows;
using DashboardApplication.DesignLayout;
using System.Linq;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// Command for FrameworkElement size change 
    /// </summary>
    internal class FrameworkElementSizeChangedCommand : DashboardCommandBase, IDashboardCommand
    {
        /// <summary>
        /// Member Oldhight
        /// </summary>
        private double _oldHeight;

        /// <summary>
        /// Member Oldwidth
        /// </summary>
        private double _oldWidth;

        /// <summary>
        /// Member height
        /// </summary>
        private double _height;

        /// <summary>
        /// Member width
        /// </summary>
        private double _width;

        /// <summary>
        /// UIElement
        /// </summary>
        private FrameworkElement _uiElement;

        /// <summary>
        /// Canvas member
        /// </summary>
        private GridCanvas _designCanvas;

        /// <summary>
        /// Name
        /// </summary>
        private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameworkElementSizeChangedCommand" /> class with heigth,width,uielement and canvas  member
        /// </summary>
        /// <param name="height">The height.</param>
        /// <param name="width">The width.</param>
        /// <param name="uiElement">The ui element.</param>
        /// <param name="designCanvas">canvas member</param>
        internal FrameworkElementSizeChangedCommand(double height, double width, FrameworkElement uiElement, GridCanvas designCanvas)
        {
            _height = height;
            _width = width;
            // Height and Width are NaN when the element is auto-sized. Undo then restores NaN,
            // which returns the element to auto sizing.
            _oldHeight = uiElement.Height;
            _oldWidth = uiElement.Width;
            _uiElement = uiElement;
            _designCanvas = designCanvas;
            _name = uiElement.Name;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary> 
        public void Execute()
        {
            // The stored reference is replaced with a fresh lookup by name. This keeps the command
            // working after the element is recreated with the same name.
            _uiElement = _designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault();
            // If no child has this name, _uiElement is null and nothing is changed, as in Undo.
            if (_uiElement != null)
            {
                _uiElement.Height = _height;
                _uiElement.Width = _width;
            }
        }      

        /// <summary>
        /// Undoes this instance.
        /// </summary> 
        public void Undo()
        {
            _uiElement = _designCanvas.Children.OfType<FrameworkElement>().Where(r => r.Name == _name).FirstOrDefault(); ;

            if (_uiElement != null)
            {
                _uiElement.Height = _oldHeight;
                _uiElement.Width = _oldWidth;
            }
        }
    }
}
