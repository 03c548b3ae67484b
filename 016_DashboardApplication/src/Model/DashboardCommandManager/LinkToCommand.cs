/*
 * Sets the checked state of two radio buttons, one for a dashboard link and one for a URL link.
 * Undo writes the negation of each stored value rather than a saved earlier state.
 */
using System.Windows;
using System.Windows.Controls;

namespace DashboardApplication.Model.DashboardCommandManager
{
    public class LinkToCommand : DashboardCommandBase, IDashboardCommand
    {
        private FrameworkElement _dashboard;
        private FrameworkElement _url;
        private bool _dashboardEnable;
        private bool _urlEnable;
        public LinkToCommand(FrameworkElement dashboard, FrameworkElement url, bool dashboardEnable, bool urlEnable)
        {
            _dashboard = dashboard;
            _url = url;
            _dashboardEnable = dashboardEnable;
            _urlEnable = urlEnable;
        }
        /// <summary>
        /// Both elements must be RadioButtons; otherwise the as-cast yields null and the assignment
        /// throws NullReferenceException.
        /// </summary>
        public void Execute()
        {
            (_dashboard as RadioButton).IsChecked = _dashboardEnable;
            (_url as RadioButton).IsChecked = _urlEnable;
        }
        /// <summary>
        /// Example: a command built with (true, false) leaves (false, true) after undo, whatever
        /// the buttons held before Execute.
        /// </summary>
        public void Undo()
        {
            (_dashboard as RadioButton).IsChecked = !_dashboardEnable;
            (_url as RadioButton).IsChecked = !_urlEnable;
        }
    }
}
