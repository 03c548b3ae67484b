using System.Linq;
using System.Windows.Interactivity;
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.ChildWindows.Views;

namespace DashboardApplication.ChildWindows.Actions
{
    /// <summary>
    /// The class used to invoke when the target connection is changed in the Publish Window.
    /// </summary>
    public class TargetConnectionTypeChange : TargetedTriggerAction<PublishWindow>
    {
        /// <summary>
        /// Method used to perform this action.
        /// </summary>
        /// <param name="parameter"> This parameter will be specified by the trigger raised.</param>
        protected override void Invoke(object parameter)
        {
            // Nothing changes when the action has no target window.
            if (Target != null)
            {
                // The entry is matched by data source name. A missing match gives -1 and nothing
                // is stored.
                var index = Target.PublishViewModel.PublishModelList.IndexOf(Target.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == Target.PublishViewModel.SelectedDatasource).FirstOrDefault());
                if (index < 0)
                {
                    return;
                }
                // A selected value that is not a ConnectionInfo is stored as null through the as
                // cast.
                this.Target.PublishViewModel.PublishModelList[index].SelectedConnectionInfo = this.Target.targetConnectionCombo.SelectedValue as ConnectionInfo;
            }
        }
    }
}
