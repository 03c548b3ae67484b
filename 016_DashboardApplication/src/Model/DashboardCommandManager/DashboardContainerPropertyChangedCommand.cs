/*
 * Sets one named property of a dashboard container through reflection: the new value on Execute
 * and the old value on Undo. The name must match a public property of the container's runtime
 * type; otherwise GetProperty returns null and the call throws NullReferenceException.
 */
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.Model.DashboardCommandManager
{
    public class DashboardContainerPropertyChangedCommand : DashboardCommandBase, IDashboardCommand
    {
        private DashboardControlsContainer _dashboardContainer;
        private object _oldValue;
        private object _newValue;
        private string _property;

        public DashboardContainerPropertyChangedCommand(DashboardControlsContainer dashboardContainer, object oldValue, object newValue, string property)
        {
            _dashboardContainer = dashboardContainer;
            _oldValue = oldValue;
            _newValue = newValue;
            _property = property;
        }
        
        public void Execute()
        {
            // The value must be assignable to the property's type, or PropertyInfo.SetValue throws
            // ArgumentException.
            _dashboardContainer.GetType().GetProperty(_property).SetValue(_dashboardContainer, _newValue);
        }

        public void Undo()
        {
            _dashboardContainer.GetType().GetProperty(_property).SetValue(_dashboardContainer, _oldValue);
        }
    }
}
