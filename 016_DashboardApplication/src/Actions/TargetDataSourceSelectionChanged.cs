/*
 * When the target data source of the selected filter case changes, this refreshes the view model's
 * target columns from the case's working data source and source column. It then gives the case a
 * fresh copy of those columns.
 */
using DashboardApplication.Views;
using System;
using System.Globalization;
using System.Windows.Interactivity;

namespace DashboardApplication.Actions
{

    /// <summary>
    /// Invoked when selected target source is changed.
    /// </summary>
    public class TargetDataSourceSelectionChanged : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            Target.ViewModel.ErrorText = null;
            if (Target.filterCases.SelectedItem != null)
            {

                // The Temp working values are used rather than the saved ones, so the columns
                // follow the choice being edited. Convert.ToString turns a null source column into
                // an empty string.
                Target.ViewModel.UpdateTargetColumns(
                    (Target.filterCases.SelectedItem as Syncfusion.Dashboard.Base.Serialization.FilterShell).TempTargetDataSource,
                    Convert.ToString((Target.filterCases.SelectedItem as Syncfusion.Dashboard.Base.Serialization.FilterShell).TempSourceColumn, CultureInfo.InvariantCulture));
                // The copy is skipped when the view model has no target columns, leaving the
                // case's previous list in place.
                if (Target.ViewModel.TargetColumns != null)
                    (Target.filterCases.SelectedItem as Syncfusion.Dashboard.Base.Serialization.FilterShell).TargetColumns = new System.Collections.ObjectModel.ObservableCollection<Syncfusion.Dashboard.Base.Serialization.ColumnAliasPair>(Target.ViewModel.TargetColumns);
            }
        }
    }
}
