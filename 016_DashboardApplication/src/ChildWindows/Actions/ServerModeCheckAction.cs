using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using DashboardApplication.ChildWindows.Views;
using Syncfusion.DashboardDesigner.Security.Model;

namespace DashboardApplication.ChildWindows.Actions
{
    /// <summary>
    /// The class used to invoke when the server mode is selected in the Publish Window.
    /// </summary>
    public class ServerModeCheckAction : TargetedTriggerAction<PublishWindow>
    { 
        /// <summary>
        /// Method used to perform this action.
        /// </summary>
        /// <param name="parameter"> This parameter will be specified by the trigger raised.</param>
        protected override void Invoke(object parameter)
        {
            // Nothing changes when the action has no target window, so a trigger that fires before
            // the window is bound is ignored.
            if (Target != null)
            {
                // The entry is found by matching its data source name to the selected data source.
                // If none matches, IndexOf receives null, returns -1, and nothing is changed.
                var index = Target.PublishViewModel.PublishModelList.IndexOf(Target.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == Target.PublishViewModel.SelectedDatasource).FirstOrDefault());
                if (index < 0)
                {
                    return;
                }
                // The three mode flags are set together so that exactly one mode, server, is true
                // for this data source.
                this.Target.PublishViewModel.PublishModelList[index].IsExtractMode = false;
                this.Target.PublishViewModel.PublishModelList[index].IsAgentMode = false;
                this.Target.PublishViewModel.PublishModelList[index].IsServerMode = true;
                // The per-entry server mode panel is hidden in server mode and shown in agent
                // mode.
                this.Target.PublishViewModel.PublishModelList[index].IsVisibilityerverMode = Visibility.Collapsed;               
                this.Target.PublishViewModel.PublishModel.DataServerVisibility = Visibility.Visible;
                this.Target.PublishViewModel.PublishModel.DataSourceGridVisibility = Visibility.Collapsed;
                this.Target.PublishViewModel.PublishModel.DashboardGridVisibility = Visibility.Collapsed;
                this.Target.PublishViewModel.PublishModel.BackButtonVisibility = Visibility.Visible;
                this.Target.PublishViewModel.PublishModel.CreateSheduleVisibility = Visibility.Collapsed;
                this.Target.PublishViewModel.PublishModel.AuthenticateVisibility = Visibility.Collapsed;
                this.Target.PublishViewModel.PublishModel.AgentVisibility = Visibility.Collapsed;
                
                // The data source list stays visible only for desktop publishing and is collapsed
                // for every other publish type.
                if (this.Target.PublishViewModel.PublishType == PublishType.Desktop)
                {
                    this.Target.PublishViewModel.PublishModel.DataSourceListVisibility = Visibility.Visible;
                }
                else
                {
                    this.Target.PublishViewModel.PublishModel.DataSourceListVisibility = Visibility.Collapsed;
                }
            }

        }
    }
}
