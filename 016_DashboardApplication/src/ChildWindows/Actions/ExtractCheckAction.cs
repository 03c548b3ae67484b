/*
 * Switches the publish model of the selected data source into extract mode. It sets the extract
 * flag, clears the agent and server flags, shows the mode selection and collapses the server, data
 * server and agent panels. The dialog button reads Publish when the standalone extract box is
 * checked and Next otherwise.
 */
using System;
using System.Linq;
using System.Windows.Interactivity;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.ChildWindows.Views;
using log4net;
using System.Windows.Media.Animation;
using Syncfusion.DashboardDesigner.Security.Model;
using DashboardApplication.Localization;

namespace DashboardApplication.ChildWindows.Actions
{
    public class ExtractCheckAction : TargetedTriggerAction<PublishWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target != null)
            {
                var index = Target.PublishViewModel.PublishModelList.IndexOf(Target.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == Target.PublishViewModel.SelectedDatasource).FirstOrDefault());
                // IndexOf returns -1 when no model has the selected data source name, so the
                // action stops before the button text or any model is touched.
                if (index < 0)
                {
                    return;
                }
                Target.PublishViewModel.ButtonContent = Target.Extract_Standalone.IsChecked.Value ? ResourceWrapper.PublishWindowButtonTextPublish : ResourceWrapper.PublishWindowButtonContentNext;
                Target.PublishViewModel.PublishModelList[index].IsExtractMode = true;
                Target.PublishViewModel.PublishModelList[index].IsAgentMode = false;
                Target.PublishViewModel.PublishModelList[index].IsServerMode = false;
                Target.PublishViewModel.PublishModelList[index].ModeSelectionvisibility = Visibility.Visible;
                Target.PublishViewModel.PublishModelList[index].IsVisibilityerverMode = Visibility.Collapsed;
                Target.PublishViewModel.PublishModelList[index].DataServerVisibility = Visibility.Collapsed;
                Target.PublishViewModel.PublishModelList[index].AgentVisibility = Visibility.Collapsed;
            }
        }
    }
}
