/*
 * Handles key events for the target view: Escape empties the view model's search text and marks
 * the event handled so it goes no further. Other keys, and parameters that are not KeyEventArgs,
 * leave everything unchanged.
 */
using DashboardApplication.DataConnection.Views;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace DashboardApplication.DataConnection.Actions
{
    public class SearchTextPreviewKeyDownAction : TargetedTriggerAction<DataDesignView>
    {
        /// <summary>
        /// Clears the search text when Escape is pressed.
        /// </summary>
        /// <param name="parameter">The parameter</param>
        protected override void Invoke(object parameter)
        {
            KeyEventArgs e = parameter as KeyEventArgs;
            if (e != null)
            {
                if (e.Key.Equals(Key.Escape))
                {
                    Target.ViewModel.SearchText = string.Empty;
                    e.Handled = true;
                }
            }
        }
    }
}
