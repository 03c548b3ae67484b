/*
 * Replaces the text of a text box with a URL and restores the earlier text on undo. The earlier
 * text is captured inside Execute, so undo can only restore after Execute has run.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace DashboardApplication.Model.DashboardCommandManager
{
    public class LinkUrlCommands : DashboardCommandBase, IDashboardCommand
    {
        private FrameworkElement _urlText;
        private string _previousurl;
        private string _currenturl;
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings",MessageId="1#")]
        public LinkUrlCommands(FrameworkElement urlText,string currentUrl)
        {
            _urlText = urlText;
            _currenturl = currentUrl;
        }
        public void Execute()
        {
            // Captured on every Execute, so a repeated Execute remembers whatever text is present
            // at that moment.
            _previousurl = (_urlText as TextBox).Text;
            (_urlText as TextBox).Text = _currenturl;
        }
        public void Undo()
        {
            (_urlText as TextBox).Text=_previousurl;
        }
    }
}
