using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.DashboardControls.PropertyWindow.Views;


namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Event handlers for display name text changed in pivotgrid column settings
    /// </summary>
    public class PivotGridEditColumn : TargetedTriggerAction<EditDisplayNameSettings>
    {
        /// <summary>
        ///  Marks the edited column display name as edited
        /// </summary>
        /// <param name="parameter">param.</param>
        protected override void Invoke(object parameter)
        {
            // Any text change in a TextBox bound to a ColumnDisplayName marks that row edited. The
            // flag is never cleared, even if the text is typed back to its old value. Other
            // sources are ignored.
            var ss = parameter as TextChangedEventArgs;
            if (ss != null && ss.Source != null && ss.Source is TextBox)
            {
                if (((TextBox)ss.Source).DataContext != null && ((TextBox)ss.Source).DataContext is ColumnDisplayName)
                {
                    var items = ((TextBox)ss.Source).DataContext as ColumnDisplayName;
                    if (items != null)
                    {
                        items.IsEdited = true;
                    }
                }
            }
        }
    }
}
