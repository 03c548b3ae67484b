using System.Windows.Interactivity;
using DashboardApplication.DashboardControls.PropertyWindow.Views;
namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Defines the <see cref="RichTextBoxTextChangeAction" />
    /// </summary>
    public class RichTextBoxTextChangeAction : TargetedTriggerAction<LabelEditWindow>
    {
        /// <summary>
        /// The Invoke
        /// </summary>
        /// <param name="parameter">The parameter<see cref="Object"/></param>
        protected override void Invoke(object parameter)
        {
            // This action has no effect beyond the DisableEvents check.
            if (this.Target.ViewModel.DisableEvents)
                return;
        }
    }
}
