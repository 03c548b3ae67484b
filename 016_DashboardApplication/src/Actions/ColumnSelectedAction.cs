/*
 * Records which column the user picked in the add-column window of the user filter. The radio
 * button that raised the routed event supplies its data context as the view model's selected
 * column, and the choice is logged when debug logging is on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// The Column selected action.
    /// </summary>
    public class ColumnSelectedAction : TargetedTriggerAction<UserFilterAddColumnWindow>
    {
        /// <summary>
        /// Invoke the action method
        /// </summary>
        /// <param name="parameter"> The parameter</param>
        protected override void Invoke(object parameter)
        {
            // Nothing happens while the window has no view model.
            if (Target.ViewModel != null)
            {
                // The parameter is expected to be routed event args whose original source is a
                // RadioButton; that button's DataContext carries the column bound to it.
                object dataContext = ((parameter as RoutedEventArgs).OriginalSource as RadioButton).DataContext;

                // A data context that is not a SchemaInfo sets the selected column to null.
                Target.ViewModel.SelectedColumn = dataContext as SchemaInfo;

                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    // A null selection is still logged, just without the column parameter.
                    if (Target.ViewModel.SelectedColumn != null)
                    {
                        EventLogger.ParameterDictionary.Add("Selected Column", Target.ViewModel.SelectedColumn.ToString());
                    }

                    EventLogger.LogEvent("User filter column changed", EventLogger.Module.UserFilter);
                }
            }
        }
    }
}
