/*
 * Sets the view model's vertical text alignment to Top, then passes the window to
 * DashboardLabel.ApplyPropertiesToRichTextBox, the same call the formatting actions make for an
 * empty selection. Unlike those actions, it does not check DisableEvents.
 */
using System.Windows;
using System.Windows.Interactivity;
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Defines the <see cref="VerticalTopAlignmentAction" />
    /// </summary>
    public class VerticalTopAlignmentAction : TargetedTriggerAction<LabelEditWindow>
    {
        /// <summary>
        /// The Invoke
        /// </summary>
        /// <param name="parameter">The parameter<see cref="Object"/></param>
        protected override void Invoke(object parameter)
        {
            this.Target.ViewModel.VerticalTextAlignment = VerticalAlignment.Top;
            DashboardLabel.ApplyPropertiesToRichTextBox(this.Target);
        }
    }
}
