/*
 * Makes the user filter picked in the window's list the active filter being edited. When debug
 * logging is on, it also logs the picked filter's column display text.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Views;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// The user filter selection change action.
    /// </summary>
    public class UserFilterSelectionChangeAction : TargetedTriggerAction<UserFilterWindow>
    {
        /// <summary>
        /// Invoke the action method
        /// </summary>
        /// <param name="parameter"> The parameter</param>
        protected override void Invoke(object parameter)
        {
            // A cleared selection (null) leaves the active filter unchanged rather than blanking
            // it.
            if (Target.ViewModel != null && Target.ViewModel.SelectedUserFilter != null)
            {
                Target.ViewModel.ActiveUserFilter = Target.ViewModel.SelectedUserFilter;

                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    // The display text goes into the shared parameter dictionary before LogEvent,
                    // so it is sent with this debug entry.
                    EventLogger.ParameterDictionary.Add("Selected user filter", Target.ViewModel.SelectedUserFilter.DataColumnDisplayText);
                    EventLogger.LogEvent("User filter selection changed", EventLogger.Module.UserFilter, EventLogger.LogLevel.Debug);
                }
            }
        }
    }
}
