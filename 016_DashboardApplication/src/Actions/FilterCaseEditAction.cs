/*
 * Puts the filter case selected in the filter action window into edit mode, refusing with an error
 * while another case is being edited or created. It refreshes the view model's target columns for
 * the case's data source and source column. It then copies the source columns, target data sources
 * and target columns onto the case. Finally it seeds the case's Temp working fields from its saved
 * data source, source column and target column.
 */
using DashboardApplication.Views;
using DashboardApplication.Localization;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Interactivity;
using DashboardApplication.Modules;
using DashboardApplication.DataConnection.ViewModel;
using System.Windows.Controls;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Actions
{
    class FilterCaseEditAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            Target.ViewModel.ErrorText = null;
            if (Target.filterCases.SelectedItem == null)
                return;
            if (Target.ViewModel.IsFilterCaseEditOrNew())
            {
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorAlreadyEditing;
                return;
            }
            var selectedValue = (FilterShell)(Target.filterCases.SelectedItem);
            // This must run before the copies below so that TargetColumns reflects this case's
            // data source.
            Target.ViewModel.UpdateTargetColumns(selectedValue.TargetDataSource,
                    (selectedValue.SourceColumn).ToString());
           // Each list is copied into a new collection, so the case holds its own instance rather
           // than the view model's.
           selectedValue.SourceColumns = new ObservableCollection<ColumnAliasPair>(Target.ViewModel.SourceColumns);
            selectedValue.TargetDataSources = new ObservableCollection<string>(Target.ViewModel.TargetDataSources);
            selectedValue.TargetColumns = new ObservableCollection<ColumnAliasPair>(Target.ViewModel.TargetColumns);
            // Copies the saved target data source into the working field the editor uses.
            selectedValue.TempTargetDataSource = (string)selectedValue.TargetDataSource.Clone();
            if (selectedValue.SourceColumn != null)
            {
                // Matching is by caption, so the working column is the instance from the freshly
                // copied list, or null if no caption matches.
                selectedValue.TempSourceColumn =
                    selectedValue.SourceColumns.FirstOrDefault(i => i.Caption == selectedValue.SourceColumn.Caption);
            }
            if (selectedValue.TargetColumn != null)
            {
                RelationalConnectionProperties  dataSourceConfig = DataSourceWizardViewModel.RdbDictionary[selectedValue.TempTargetDataSource];
                // CSV target columns are nested, so the search descends through Children up to
                // three levels below the top entries and matches on both caption and UniqueColumn;
                // top-level entries themselves are not searched.
                if (dataSourceConfig != null && dataSourceConfig.DataEngine != null && dataSourceConfig.DataEngine.ConnectionType == ConnectionProviderType.CSV)
                {
                    // First level: the children of the top-level entries.
                    selectedValue.TempTargetColumn = selectedValue.TargetColumns.Where(i => i.Children != null).SelectMany(i => i.Children).FirstOrDefault(i => i.Caption == selectedValue.TargetColumn.Caption && i.UniqueColumn == selectedValue.TargetColumn.UniqueColumn);
                    if (selectedValue.TempTargetColumn == null)
                    {
                        // Second level: the grandchildren, tried only when the first level found
                        // nothing.
                        selectedValue.TempTargetColumn = selectedValue.TargetColumns.Where(i => i.Children != null).SelectMany(i => i.Children).Where(i => i.Children != null).SelectMany(i => i.Children).FirstOrDefault(i => i.Caption == selectedValue.TargetColumn.Caption && i.UniqueColumn == selectedValue.TargetColumn.UniqueColumn);
                        if (selectedValue.TempTargetColumn == null)
                        {
                            // Third level; if this also finds nothing, TempTargetColumn stays
                            // null.
                            selectedValue.TempTargetColumn = selectedValue.TargetColumns.Where(i => i.Children != null).SelectMany(i => i.Children).Where(i => i.Children != null).SelectMany(i => i.Children).Where(i => i.Children != null).SelectMany(i => i.Children).FirstOrDefault(i => i.Caption == selectedValue.TargetColumn.Caption && i.UniqueColumn == selectedValue.TargetColumn.UniqueColumn);
                        }
                    }

                }
                else
                {
                    // Other sources use a flat list, matched by caption alone.
                    selectedValue.TempTargetColumn =
                        selectedValue.TargetColumns.FirstOrDefault(i => i.Caption == selectedValue.TargetColumn.Caption);
                }
            }
            // The edit flag is set last, after all working fields are filled.
            selectedValue.IsEdit = true;
        }
    }
}
