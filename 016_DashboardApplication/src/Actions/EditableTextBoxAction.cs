/*
 * Commits or reverts the edited user filter name, depending on the view model's Invalid flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.DesignerLogManager; 
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// The Editable text box action.
    /// </summary>
    public class EditableTextBoxAction : TargetedTriggerAction<UserFilterWindow>
    {
        /// <summary>
        /// Invoke the action method
        /// </summary>
        /// <param name="parameter"> The parameter</param>
        protected override void Invoke(object parameter)
        {
            // When the edited name is invalid, the edited value is reset to the active filter's
            // stored name, so the bad entry is dropped.
            if (Target.ViewModel.Invalid)
            {
                Target.ViewModel.CurrentUserFilterName = Target.ViewModel.ActiveUserFilter.UserFilterName;
            }
            else
            {
                // Otherwise the edited name is written to the active filter and becomes its stored
                // name.
                Target.ViewModel.ActiveUserFilter.UserFilterName = Target.ViewModel.CurrentUserFilterName;
            }
        }
    }
}
