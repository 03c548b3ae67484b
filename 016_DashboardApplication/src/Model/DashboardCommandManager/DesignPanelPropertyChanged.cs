/*
 * Sets one named property of a DesignPanel to a new value on Execute, and back to the old value on
 * Undo.
 */
using System;
using DashboardApplication.DesignLayout;

namespace DashboardApplication.Model.DashboardCommandManager
{
    public class DesignPanelPropertyChanged : DashboardCommandBase, IDashboardCommand
    {
        private DesignPanel _designPanel;
        private Object _oldValue;
        private Object _newValue;
        private String _property;
        public DesignPanelPropertyChanged(DesignPanel designPanel, Object oldValue, Object newValue, String property)
        {
            _designPanel = designPanel;
            _oldValue = oldValue;
            _newValue = newValue;
            _property = property;
        }
        public void Execute()
        {
            // Reflection finds the property by name on the panel's runtime type, so _property must
            // name a public property that accepts both stored values.
            _designPanel.GetType().GetProperty(_property).SetValue(_designPanel,_newValue);
        }
        public void Undo()
        {
            _designPanel.GetType().GetProperty(_property).SetValue(_designPanel, _oldValue);
        }
    }
}
