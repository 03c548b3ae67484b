using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// The tab control whose tab context menu offers Close, Close All and Close All But This.
    /// Each closes a tab as its header's close button does, so every tab type keeps its own rule.
    /// </summary>
    public class ScrollableTabControl : TabControl
    {
        static ScrollableTabControl()
        {
            CommandManager.RegisterClassCommandBinding(typeof(ScrollableTabControl), new CommandBinding(TabControlCommands.CloseTab, (s, e) => ((ScrollableTabControl)s).CloseTabs(false, true)));
            CommandManager.RegisterClassCommandBinding(typeof(ScrollableTabControl), new CommandBinding(TabControlCommands.CloseAllTab, (s, e) => ((ScrollableTabControl)s).CloseTabs(true, true)));
            CommandManager.RegisterClassCommandBinding(typeof(ScrollableTabControl), new CommandBinding(TabControlCommands.CloseAllButThisTab, (s, e) => ((ScrollableTabControl)s).CloseTabs(true, false)));
        }

        /// <summary>
        /// Closes the selected tab, or every closable tab with or without the selected one.
        /// </summary>
        private void CloseTabs(bool others, bool selected)
        {
            var tabs = this.Items.OfType<TabItemAdv>()
                .Where(tab => (tab == this.SelectedItem ? selected : others) && tab.CloseButtonVisibility == Visibility.Visible)
                .ToList();
            foreach (var tab in tabs)
            {
                var header = tab.Header as TabHeaderAdvanced;
                if (header != null)
                {
                    header.CloseButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                }
            }
        }

        /// <summary>
        /// The commands of the tab context menu.
        /// </summary>
        public static class TabControlCommands
        {
            public static readonly RoutedUICommand CloseTab = new RoutedUICommand("Close", "CloseTab", typeof(ScrollableTabControl));

            public static readonly RoutedUICommand CloseAllTab = new RoutedUICommand("Close All", "CloseAllTab", typeof(ScrollableTabControl));

            public static readonly RoutedUICommand CloseAllButThisTab = new RoutedUICommand("Close All But This", "CloseAllButThisTab", typeof(ScrollableTabControl));
        }
    }
}
