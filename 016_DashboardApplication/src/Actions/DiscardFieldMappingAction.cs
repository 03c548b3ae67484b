/*
 * Clears the user or group mapping behind a clicked button in the user filter window. The button's
 * data context becomes the active filter's selected user or group, and its set flag is reset. Its
 * mapping is then cleared through the view model, after which the uncheck-all handler runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.ViewModel;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// The discard field mapping action.
    /// </summary>
    public class DiscardFieldMappingAction : TargetedTriggerAction<UserFilterWindow>
    {
        /// <summary>
        /// Invoke the action method
        /// </summary>
        /// <param name="parameter"> The parameter</param>
        protected override void Invoke(object parameter)
        {
            if (Target.ViewModel != null)
            {
                // The clicked button's DataContext identifies which user or group row the discard
                // applies to.
                ServerInformation userOrGroup = ((parameter as RoutedEventArgs).OriginalSource as Button).DataContext as ServerInformation;

                // Buttons bound to anything other than a ServerInformation are ignored.
                if (userOrGroup != null)
                {
                    // The selection is set first because the clear call below reads it back from
                    // the active filter rather than from the local variable.
                    Target.ViewModel.ActiveUserFilter.SelectedUserOrGroup = userOrGroup;
                    userOrGroup.IsSet = false;
                    Target.ViewModel.ClearUserMapping(Target.ViewModel.ActiveUserFilter.SelectedUserOrGroup);
                    // Called with a null argument, and only after the mapping has been cleared.
                    Target.ViewModel.UncheckAllHandler(null);
                }
            }
        }
    }
}
