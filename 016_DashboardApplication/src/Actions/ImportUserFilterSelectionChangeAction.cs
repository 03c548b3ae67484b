using System.Collections.Generic;
using System.Linq;
using DashboardApplication.ViewModel;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base.Serialization;
using System.Windows.Interactivity;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// The import user filter selection change action.
    /// </summary>
    public class ImportUserFilterSelectionChangeAction : TargetedTriggerAction<UserFilterWindowDialog>
    {
        /// <summary>
        /// Invoke the action method
        /// </summary>
        /// <param name="parameter"> The parameter</param>
        protected override void Invoke(object parameter)
        {
            // Without any imported entries the previous import selection is kept.
            if (Target.ViewModel != null && Target.ViewModel.XmlElementObj.Count > 0)
            {
                Target.ViewModel.ImportSelectedUserFilterList = new List<UserFilter>(Target.ViewModel.XmlElementObj.ToList().Where(k => k.IsSelected == true));
            }
            // Enables the next step only when at least one filter is chosen; the list must not be
            // null.
            Target.ViewModel.IsSelected = Target.ViewModel.ImportSelectedUserFilterList.Count > 0;
        }
    }
}
