/*
 * Writes the column chosen in one row's field combo box into the matching binding. It then stores
 * a copy of the full binding list under the selected master control's entry in MasterWidgetDetail,
 * creating that entry if none exists. The row is recovered from the combo box's templated parent,
 * so the action expects to fire from a ComboBox inside a ContentPresenter whose content is a
 * MasterControlParameterClass.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.ChildWindows.Actions
{
    internal class FieldSelectionChanged : TargetedTriggerAction<LinkingParameterSettingWindow>
    {
        protected override void Invoke(object parameter)
        {
            var e = (SelectionChangedEventArgs)parameter;
            // Walks from the combo box to the ContentPresenter generated for the row and takes
            // that presenter's data item.
            var parent = ((e.Source as ComboBox).TemplatedParent as ContentPresenter).Content as ViewModel.MasterControlParameterClass;
            var selectedItem = ((ComboBox)e.Source).SelectedItem;
            // A null selection, as happens while the items are being replaced, makes the whole
            // action do nothing.
            if (selectedItem != null)
            {
                foreach (var item in Target.ParameterSettingViewModel.FieldCollection)
                {
                    // Captures the binding's current column so that rows other than the edited one
                    // are written back with the same value.
                    var actualValue = Target.ParameterSettingViewModel.BindingCollection.FirstOrDefault(i => i.TargetDetail.Caption == item.MasterDimensionName && i.SourceDetail.ControlName == parent.SelectedSourceWidget.ReportName) != null ? Target.ParameterSettingViewModel.BindingCollection.FirstOrDefault(i => i.TargetDetail.Caption == item.MasterDimensionName && i.SourceDetail.ControlName == parent.SelectedSourceWidget.ReportName).SourceDetail.UniqueColumnName : null;

                    // Bindings are matched on the edited row's widget, and only the edited row's
                    // dimension receives the new column; the other rows keep their captured value.
                    if (Target.ParameterSettingViewModel.BindingCollection.FirstOrDefault(j => j.SourceDetail.ControlName == parent.SelectedSourceWidget.ReportName && j.TargetDetail.Caption == item.MasterDimensionName) != null)
                        Target.ParameterSettingViewModel.BindingCollection.First(j => j.SourceDetail.ControlName == parent.SelectedSourceWidget.ReportName && j.TargetDetail.Caption == item.MasterDimensionName).SourceDetail.UniqueColumnName = item.MasterDimensionName == parent.MasterDimensionName ? ((SchemaInfo)selectedItem).UniqueColumnName : actualValue;
                }
                // Resolves the master control by display name; if none matches, there is no
                // master widget entry to update.
                var masterControl = Target.ParameterSettingViewModel.MasterControlSource.FirstOrDefault(j => j.DisplayName == Target.MasterControl.Text);
                if (masterControl == null)
                    return;
                var selectedMasterControl = masterControl.ReportName;
                if (Target.ParameterSettingViewModel.MasterWidgetDetail.Any(i => i.TargetControlName == selectedMasterControl))
                {
                    var masterWidget = Target.ParameterSettingViewModel.MasterWidgetDetail.First(i => i.TargetControlName == selectedMasterControl);
                    // An existing entry is cleared and refilled so it mirrors BindingCollection
                    // exactly, without stale or duplicate bindings.
                    masterWidget.BindingDetails.Clear();
                    masterWidget.BindingDetails.AddRange(Target.ParameterSettingViewModel.BindingCollection);
                }
                else
                {
                    var masterWidgetDetail = new MasterWidgetDetail { TargetControlName = selectedMasterControl };
                    masterWidgetDetail.BindingDetails.Clear();
                    masterWidgetDetail.BindingDetails.AddRange(Target.ParameterSettingViewModel.BindingCollection);
                    Target.ParameterSettingViewModel.MasterWidgetDetail.Add(masterWidgetDetail);
                }
            }
        }
    }
}
