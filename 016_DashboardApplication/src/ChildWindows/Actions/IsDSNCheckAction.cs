/*
 * Puts the publish model of the selected data source into DSN connection mode. It locates the
 * model by DataSourceName, sets the DSN flag and clears the driver flag, then calls
 * OdbcDbmsTypeChanged and empties the DSN name.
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
    public class IsDSNCheckAction : TargetedTriggerAction<PublishWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target != null)
            {
                var index = Target.PublishViewModel.PublishModelList.IndexOf(Target.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == Target.PublishViewModel.SelectedDatasource).FirstOrDefault());
                Target.PublishViewModel.PublishModelList[index].IsDnsConnection = true;
                Target.PublishViewModel.PublishModelList[index].IsDriverConnection = false;
                Target.PublishViewModel.PublishModelList[index].OdbcDbmsTypeChanged();
                // Clearing comes after OdbcDbmsTypeChanged, so the DSN name ends empty whatever
                // that call set.
                Target.PublishViewModel.PublishModelList[index].DsnName = string.Empty;
            }
        }
    }
}
