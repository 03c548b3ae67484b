using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// The Stop Search action.
    /// </summary>
    public class StopSearchAction : TargetedTriggerAction<TextBox>
    {
        /// <summary>
        /// Invoke the action method
        /// </summary>
        /// <param name="parameter"> The parameter</param>
        protected override void Invoke(object parameter)
        {
            // Clearing the text leaves any search bound to it with no filter text.
            Target.Text = string.Empty;
        }
    }
}
