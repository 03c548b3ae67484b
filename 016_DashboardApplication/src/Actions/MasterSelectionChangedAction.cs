/*
 * Handles a change of master selection. It logs the change, makes the selected master active,
 * regenerates its filter actions and selects the first filter name.
 */
using DashboardApplication.Views;
using System.Windows.Interactivity;
using DashboardApplication.DesignerLogManager;

namespace DashboardApplication.Actions
{
    public class MasterSelectionChangedAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target.ViewModel.SelectedMaster != null)
               EventLogger.ParameterDictionary.Add("Master control", Target.ViewModel.SelectedMaster.DisplayName);
            EventLogger.LogEvent("Master widget selection changed in the filter configuration window" ,EventLogger.Module.MainWindow);
            Target.ViewModel.ErrorText = null;
            if (Target.ViewModel.SelectedMaster != null)
            {
                // The master is made active before its filter actions are generated, and the name
                // list is reset only afterwards.
                Target.ViewModel.SetActiveMaster(Target.ViewModel.SelectedMaster);
                Target.ViewModel.GenerateFilterActionsForMaster();
                Target.filterNameList.SelectedIndex = 0;
            }
        }
    }
}
