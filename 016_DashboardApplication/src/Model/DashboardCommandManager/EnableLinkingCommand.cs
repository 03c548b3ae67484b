/*
 * Checks or clears a linking checkbox on Execute, and sets the opposite value on Undo.
 */
using System.Windows;
using System.Windows.Controls;

namespace DashboardApplication.Model.DashboardCommandManager
{
    public class EnableLinkingCommand : DashboardCommandBase, IDashboardCommand
    {
        private FrameworkElement _linking;
        private bool _enable;
        public EnableLinkingCommand(FrameworkElement linking, bool enable)
        {
            _linking = linking;
            _enable = enable;
        }
        public void Execute()
        {
            (_linking as CheckBox).IsChecked = _enable;
        }
        /// <summary>
        /// Undo does not restore the box's earlier state; it simply sets the opposite of _enable.
        /// </summary>
        public void Undo()
        {
            (_linking as CheckBox).IsChecked = !_enable;
        }
    }
}
