namespace DashboardApplication.Actions.ToolBars
{
    #region using directives

    using System.Windows.Interactivity;
    using DashboardApplication.DashboardControls.PropertyWindow.Views;
    using DashboardApplication.Views.ToolBars;

    #endregion

    /// <summary>
    /// Represent the targeted action which handles the TxtEdit button's click event toolBar
    /// </summary>
    public class EditLabelAction : TargetedTriggerAction<LabelToolBar>
    {
        #region Overrides

        /// <summary>
        /// Occurs when the TextEdit Button is clicked and shows the LabelEditWindow.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Invoke(object parameter)
        {
            // The window gets the toolbar's Label object itself, so edits made in the dialog apply
            // to that label.
            LabelEditWindow window = new LabelEditWindow(this.Target.ViewModel.Label);
            // This is modal. The toolbar waits until the dialog closes.
            window.ShowDialog();
        }

        #endregion
    }
}
