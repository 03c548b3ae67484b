using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.ChildWindows.Views;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.ChildWindows.Actions
{
    /// <summary>
    /// The class used to invoke when the server mode connection type is changed in the Publish Window.
    /// </summary>
    public class ServerModeChange : TargetedTriggerAction<PublishWindow>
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
                // The entry is found by the selected data source name. A missing match gives -1,
                // and nothing is changed.
                var index = Target.PublishViewModel.PublishModelList.IndexOf(Target.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == Target.PublishViewModel.SelectedDatasource).FirstOrDefault());
                if (index < 0)
                {
                    return;
                }
                // The combo index maps to a connection type: 0 is SQL Server, 1 is Hive, and any
                // other index is ODBC. Only the matching form is made visible.
                if (this.Target.ServerMode.SelectedIndex == 0)
                {
                    this.Target.PublishViewModel.PublishModelList[index].ConnectionType = ConnectionType.SqlServer;
                    this.Target.Spark.Visibility = Visibility.Collapsed;
                    this.Target.Sql.Visibility = Visibility.Visible;
                    this.Target.ODBC.Visibility = Visibility.Collapsed;
                    // The chosen index is stored on the entry so its combo position is kept per
                    // data source.
                    this.Target.PublishViewModel.PublishModelList[index].ServerModeComboBoxIndex = 0;
                    // The ODBC DBMS choice is cleared only on the SQL Server branch. The Hive
                    // branch leaves it as it was.
                    this.Target.PublishViewModel.PublishModelList[index].SelectedDbmsType = default(OdbcDbmsType);
                }
                else if (this.Target.ServerMode.SelectedIndex == 1)
                {
                    this.Target.PublishViewModel.PublishModelList[index].ConnectionType = ConnectionType.Hive;
                    this.Target.Spark.Visibility = Visibility.Visible;
                    this.Target.Sql.Visibility = Visibility.Collapsed;
                    this.Target.ODBC.Visibility = Visibility.Collapsed;
                    this.Target.PublishViewModel.PublishModelList[index].ServerModeComboBoxIndex = 1;
                }
                else
                {
                    this.Target.PublishViewModel.PublishModelList[index].ConnectionType = ConnectionType.Odbc;
                    this.Target.ODBC.Visibility = Visibility.Visible;
                    this.Target.Spark.Visibility = Visibility.Collapsed;
                    this.Target.Sql.Visibility = Visibility.Collapsed;
                    // Switching to ODBC resets the entry's ODBC settings before the index is
                    // recorded.
                    this.Target.PublishViewModel.PublishModelList[index].ResetODBC();
                    this.Target.PublishViewModel.PublishModelList[index].ServerModeComboBoxIndex = 2;
                }
            }
        }
    }
}
