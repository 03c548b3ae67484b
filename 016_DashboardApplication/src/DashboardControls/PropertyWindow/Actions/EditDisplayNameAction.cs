/*
 * Opens the column display-name dialog for the target pivot grid properties window. The grid's
 * display names are copied into the dialog's view model, so edits stay in those copies until OK is
 * clicked. The OK handler then writes changed names back onto the grid's own entries. It refreshes
 * the grid only when a name changed, and then closes the dialog.
 */
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Properties;
using DashboardApplication.Views.Customization;
using DashboardApplication.Views.DataConnection;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;


namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Event handlers for edit displayname for pivotgrid
    /// </summary>
    public class EditDisplayNameAction : TargetedTriggerAction<PivotGridPropertiesWindow>
    {
        /// <summary>
        /// Invokes the Edit displayname for pivotgrid
        /// </summary>
        /// <param name="parameter">param.</param>
        protected override void Invoke(object parameter)
        {
            DashboardApplication.DesignerLogManager.EventLogger.LogEvent("Edit Column Names is clicked in Pivotgrid", DashboardApplication.DesignerLogManager.EventLogger.Module.WidgetProperty);
            var editDisplayNameWindow = new EditDisplayNameSettings();
            foreach (var items in this.Target.ViewModel.PivotGrid.DisplayNames)
            {
                // New ColumnDisplayName objects are built instead of adding the grid's own
                // entries, so closing the dialog without OK leaves the grid untouched.
                editDisplayNameWindow.ViewModel.DisplayNames.Add(new ColumnDisplayName { Alias = items.Alias, Caption = items.Caption, ColumnKey = items.ColumnKey, DisplayName = items.DisplayName, IsEdited = items.IsEdited, UniqueColumnName = items.UniqueColumnName });
            }

            editDisplayNameWindow.OKbutton.Click += (sender, args) =>
                {
                    var add = false;
                    if (editDisplayNameWindow != null)
                    {
                        foreach (var items in editDisplayNameWindow.ViewModel.DisplayNames)
                        {
                            // An entry matches on both UniqueColumnName and Caption, and only if
                            // its DisplayName differs, so unchanged rows are skipped. Example: a
                            // grid entry 'Sales' renamed to 'Revenue' matches, but one left as
                            // 'Sales' does not.
                            var pivotDisplayName = this.Target.ViewModel.PivotGrid.DisplayNames.FirstOrDefault(i => i.UniqueColumnName == items.UniqueColumnName && i.Caption == items.Caption && i.DisplayName != items.DisplayName);
                            if (pivotDisplayName != null)
                            {
                                add = true;
                                pivotDisplayName.DisplayName = items.DisplayName;
                                pivotDisplayName.IsEdited = items.IsEdited;
                            }
                        }
                    }

                    // Refresh runs once after the loop, and only if at least one name was written
                    // back.
                    if (add)
                    {
                        this.Target.ViewModel.PivotGrid.Refresh();
                    }

                    editDisplayNameWindow.Close();
                };
            editDisplayNameWindow.ShowDialog();
        }
    }
}
