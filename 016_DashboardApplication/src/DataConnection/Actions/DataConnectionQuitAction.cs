using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.Views;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace DashboardApplication.DataConnection.Actions
{
    /// <summary>
    /// Class for cancel button action for creating data source by connection
    /// in the data connection wizard
    /// </summary>
    public class DataConnectionQuitAction : TargetedTriggerAction<DataDesignView>
    {
        /// <summary>
        /// Invoke function for cancel button action
        /// </summary>
        /// <param name="parameter">Not used. Passed null</param>
        protected override void Invoke(object parameter)
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;

            //checks if it is in editing mode
            if (Target.ViewModel.IsInEditingMode || (!string.IsNullOrEmpty(Target.ViewModel.DataSourceName) && DataSourceWizardViewModel.RdbDictionary.ContainsKey(Target.ViewModel.DataSourceName)))
            {
                var designerTab = mainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.ContentType == DesignerTabItemType.DashboardDesigner);
                if (designerTab != null)
                {
                    mainWindow.DesignerTab.SelectedItem = designerTab;
                }
                // Set even when no designer tab is found, so Finish stays disabled after
                // cancelling.
                Target.ViewModel.EnableFinish = false;
                return;
            }

            //Resets the data connection
            Target.ViewModel.ResetDataDesignViewModel();
            // After a reset the wizard's source selection page is shown again and the tree view is
            // hidden.
            Target.ViewModel.DataSourceWizardVisibility = Visibility.Visible;
            Target.ViewModel.TreeViewVisibility = Visibility.Collapsed;
        }
    }
}
