/*
 * Rebuilds the list of user filters chosen for export from those whose IsSelected is true. It then
 * sets the view model's IsSelected flag when at least one filter is chosen.
 */
using System.Collections.ObjectModel;
using System.Linq;
using DashboardApplication.ViewModel;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base.Serialization;
using System.Windows.Interactivity;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// The export user filter selection change action.
    /// </summary>
    public class ExportUserFilterSelectionChangeAction : TargetedTriggerAction<UserFilterWindowDialog>
    {
        /// <summary>
        /// Invoke the action method
        /// </summary>
        /// <param name="parameter"> The parameter</param>
        protected override void Invoke(object parameter)
        {
            // With no view model or an empty filter list, the earlier selection list is left as it
            // was.
            if (Target.ViewModel != null && Target.ViewModel.UserFilters.Count > 0)
            {
                // A fresh collection replaces the old one rather than being edited in place.
                Target.ViewModel.SelectedUserFilterList = new ObservableCollection<UserFilterInformation>(
                    Target.ViewModel.UserFilters.ToList().Where(k => k.IsSelected == true));
            }
 
            // Runs outside the guard, so it reflects whatever selection list is current. For
            // example, three filters with one checked give a count of 1, and IsSelected becomes
            // true.
            Target.ViewModel.IsSelected = Target.ViewModel.SelectedUserFilterList.Count > 0;
        }
    }
}
