/*
 * Logs the click and opens the value filter context menu in the user filter window, with a check
 * mark on the item whose Tag matches the active filter's field value filter type.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.DesignerLogManager; 
using DashboardApplication.Views;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// The field value filter menu show action.
    /// </summary>
    public class FieldValueFilterMenuShowAction : TargetedTriggerAction<UserFilterWindow>
    {
        /// <summary>
        /// Invoke the action method
        /// </summary>
        /// <param name="parameter"> The parameter</param>
        protected override void Invoke(object parameter)
        {
            EventLogger.LogEvent("Value filter is clicked", EventLogger.Module.UserFilter);

            // Each MenuItem's Tag text is compared with the enum name of the current type, so the
            // matching item is checked and other MenuItems are unchecked.
            foreach (var item in Target.fieldfilterBtn.ContextMenu.Items)
            {
                MenuItem menuItem = item as MenuItem;

                // Non-MenuItem entries such as separators are skipped.
                if (menuItem != null)
                {
                    menuItem.IsChecked = menuItem.Tag.ToString() == Target.ViewModel.ActiveUserFilter.FieldValueFilterType.ToString();
                }
            }
            // The menu is opened only after the check marks are set, so it appears showing the
            // current type.
            Target.fieldfilterBtn.ContextMenu.IsOpen = true;
        }
    }
}
