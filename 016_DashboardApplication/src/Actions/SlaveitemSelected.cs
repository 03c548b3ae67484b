/*
 * Responds to a listener checkbox being toggled in the filter action window. The checkbox's Tag
 * holds a report name, which picks the matching slave entry from the listeners list. That slave
 * goes to UpdateSlaveList with the selected profile name, and the event is logged with master,
 * profile and slave details. Nothing happens without a selected profile or a matching slave.
 */
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Localization;
using DashboardApplication.Views;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// This action is triggered when slave selection is changed by the cursor from the listener list.
    /// </summary>
    class SlaveItemSelected : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            Target.ViewModel.ErrorText = null;
            if (Target.ViewModel.SelectedFilterName == null)
                return;
            // The parameter must be RoutedEventArgs raised by a CheckBox whose Tag is set;
            // otherwise the casts or ToString throw.
            var selectedControlname = ((CheckBox)((RoutedEventArgs)parameter).Source).Tag.ToString();
            var selectedItem = ((System.Collections.ObjectModel.ObservableCollection<ViewModel.SlaveInformation>)
                                                                Target.listenersCollection.ItemsSource).FirstOrDefault(i => i.ReportName == selectedControlname);
            if (selectedItem != null)
            {
                // The slave list is updated before any logging, so it changes even if adding a log
                // parameter fails.
                Target.ViewModel.UpdateSlaveList(selectedItem, Target.ViewModel.SelectedFilterName.DisplayName);
                if(Target.ViewModel.SelectedMaster!=null)
                {
                    // Parameters go into the shared EventLogger.ParameterDictionary first, so they
                    // are in place when LogEvent runs.
                    EventLogger.ParameterDictionary.Add("Master control(Display name)", Target.ViewModel.SelectedMaster.DisplayName);
                    EventLogger.ParameterDictionary.Add("Master control(Report name)", Target.ViewModel.SelectedMaster.ReportName);
                }
                if (Target.ViewModel.SelectedFilterName != null)
                {
                    EventLogger.ParameterDictionary.Add("Filter Profile", Target.ViewModel.SelectedFilterName.DisplayName);
                }
                EventLogger.ParameterDictionary.Add("Slave control(Display name)", selectedItem.DisplayName);
                EventLogger.ParameterDictionary.Add("Slave control(report name)", selectedItem.ReportName);
                EventLogger.LogEvent("slave widget selected in the filter configuration window", EventLogger.Module.MainWindow);
            }
        }
    }
}
