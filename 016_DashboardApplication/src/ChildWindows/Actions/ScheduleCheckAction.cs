/*
 * Sets the publish window's button label to the Publish text whenever the trigger fires. Unlike
 * the extract action, it reads no checkbox and changes no publish model.
 */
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
    public class ScheduleCheckAction : TargetedTriggerAction<PublishWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target != null)
            {
                Target.PublishViewModel.ButtonContent = ResourceWrapper.PublishWindowButtonTextPublish;
            }
        }
    }
}
