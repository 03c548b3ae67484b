/*
 * Sets one named property of a dashboard data item through reflection: the new value on Execute
 * and the old value on Undo.
 */
using System.Windows;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.Model.DashboardCommandManager
{
    public class DashboardItemPropertyChangedCommand : DashboardCommandBase, IDashboardCommand
    {
        private IDashboardDataItem _dashboardItem;
        private object _oldValue;
        private object _newValue;
        private string _property;

        public DashboardItemPropertyChangedCommand(IDashboardDataItem dashboardItem, object oldValue, object newValue, string property)
        {
            _dashboardItem = dashboardItem;
            _oldValue = oldValue;
            _newValue = newValue;
            _property = property;
        }
        
        public void Execute()
        {
            // The lookup uses the item's runtime type, not IDashboardDataItem, so properties of
            // the concrete class can be set; a name with no matching public property makes
            // GetProperty return null and this call throw.
            _dashboardItem.GetType().GetProperty(_property).SetValue(_dashboardItem, _newValue);
        }

        public void Undo()
        {
            _dashboardItem.GetType().GetProperty(_property).SetValue(_dashboardItem, _oldValue);
        }
    }
}
