using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using DashboardApplication.ChildWindows.Views;
using Syncfusion.DashboardDesigner.Security.Model;

namespace DashboardApplication.ChildWindows.Actions
{
  /// <summary>
  /// The class used to invoke when the agent mode is selected in the Publish Window.
  /// </summary>
  public class AgentModeCheckAction : TargetedTriggerAction<PublishWindow>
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
        // The entry is matched by data source name. With no match the index is -1 and nothing is
        // changed.
        var index = Target.PublishViewModel.PublishModelList.IndexOf(Target.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == Target.PublishViewModel.SelectedDatasource).FirstOrDefault());
        if (index < 0)
        {
          return;
        }
        // Only the agent flag is left true, so the data source keeps a single selected mode.
        this.Target.PublishViewModel.PublishModelList[index].IsExtractMode = false;
        this.Target.PublishViewModel.PublishModelList[index].IsAgentMode = true;
        this.Target.PublishViewModel.PublishModelList[index].IsServerMode = false;
        this.Target.PublishViewModel.PublishModelList[index].IsVisibilityerverMode = Visibility.Visible;
        this.Target.PublishViewModel.PublishModel.DataServerVisibility = Visibility.Collapsed;
        this.Target.PublishViewModel.PublishModel.DataSourceGridVisibility = Visibility.Collapsed;
        this.Target.PublishViewModel.PublishModel.DashboardGridVisibility = Visibility.Collapsed;
        this.Target.PublishViewModel.PublishModel.BackButtonVisibility = Visibility.Visible;
        // Unlike the server mode action, this also shows the mode selection, and it shows the
        // schedule and agent panels.
        this.Target.PublishViewModel.PublishModel.ModeSelectionvisibility = Visibility.Visible;
        this.Target.PublishViewModel.PublishModel.CreateSheduleVisibility = Visibility.Visible;
        this.Target.PublishViewModel.PublishModel.AuthenticateVisibility = Visibility.Collapsed;
        this.Target.PublishViewModel.PublishModel.AgentVisibility = Visibility.Visible;
        // The data source list is shown for desktop publishing only.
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
