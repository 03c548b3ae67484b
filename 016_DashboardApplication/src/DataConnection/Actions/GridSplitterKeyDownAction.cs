/*
 * Invoke is empty, so firing this action changes neither the target view nor the key event.
 */
using DashboardApplication.DataConnection.Views;
using System.Windows.Interactivity;

namespace DashboardApplication.DataConnection.Actions
{
    public class GridSplitterKeyDownAction : TargetedTriggerAction<DataDesignView>
    {
        protected override void Invoke(object parameter)
        {
        }
    }
}
