/*
 * Keeps the SQL username and password boxes in step with the authentication combo box and records
 * the choice on the publish model for the selected data source. The model is found by matching its
 * DataSourceName against SelectedDatasource; combo index 1 enables both boxes and stores
 * AuthenticationType 1.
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

namespace DashboardApplication.ChildWindows.Actions
{
    public class AuthenticationSelectionChange : TargetedTriggerAction<PublishWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target != null)
            {
                var index = Target.PublishViewModel.PublishModelList.IndexOf(Target.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == Target.PublishViewModel.SelectedDatasource).FirstOrDefault());
                // Every index other than 1, including -1 when nothing is selected, disables both
                // boxes and stores AuthenticationType 0.
                if (Target.AuthenticationCombo.SelectedIndex != 1)
                {
                    Target.SqlUsername.IsEnabled = false;
                    Target.SqlPassword.IsEnabled = false;
                    Target.PublishViewModel.PublishModelList[index].AuthenticationType = 0;
                }
                else
                {
                    Target.SqlUsername.IsEnabled = true;
                    Target.SqlPassword.IsEnabled = true;
                    Target.PublishViewModel.PublishModelList[index].AuthenticationType = 1;
                }
            }
        }
    }
}
