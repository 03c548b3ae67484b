/*
 * Logs the click and opens the user filter context menu in the user filter window, after marking
 * the item that matches the active filter's user or group filter type.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.DesignerLogManager; 
using DashboardApplication.Views;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// The user filter menu show action.
    /// </summary>
    public class UserFilterMenuShowAction : TargetedTriggerAction<UserFilterWindow>
    {
        /// <summary>
        /// Invoke the action method
        /// </summary>
        /// <param name="parameter"> The parameter</param>
        protected override void Invoke(object parameter)
        {
                EventLogger.LogEvent("filter menu is clicked", EventLogger.Module.UserFilter);
                
                // Items whose Tag text equals the enum name of the user group filter type are
                // checked and the other MenuItems are unchecked.
                foreach (var item in Target.filterBtn.ContextMenu.Items)
                {
                    MenuItem menuItem = item as MenuItem;

                    // Separators and other non-MenuItem entries are left untouched.
                    if (menuItem != null)
                    {
                        menuItem.IsChecked = menuItem.Tag.ToString() == Target.ViewModel.ActiveUserFilter.UserGroupFilterType.ToString();
                    }
                }

                // Opening follows the loop, so the menu appears with the current type already
                // checked.
                Target.filterBtn.ContextMenu.IsOpen = true;
        }
    }
}
