using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.DesignerLogManager; 
using DashboardApplication.Views;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// The user filter self map action.
    /// </summary>
    public class UserFilterSelfMapAction : TargetedTriggerAction<UserFilterWindow>
    {
        /// <summary>
        /// Invoke the action method
        /// </summary>
        /// <param name="parameter"> The parameter</param>
        protected override void Invoke(object parameter)
        { 
                // Only logs and opens the auto-map menu; the mapping itself happens when a menu
                // item is picked.
                EventLogger.LogEvent("Auto map user is refereshed", EventLogger.Module.UserFilter);
                
                Target.autoMapBtn.ContextMenu.IsOpen = true;
        }
    }
}
