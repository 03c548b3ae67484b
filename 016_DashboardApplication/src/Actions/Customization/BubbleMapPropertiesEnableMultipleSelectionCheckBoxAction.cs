namespace DashboardApplication.Actions.Customization
{
    #region using directives

    using DashboardApplication.Views.Customization;
    using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
    using System.Windows.Interactivity;

    #endregion

    /// <summary>
    /// Defines the trigger action for <see cref="DashboardApplication.Views.Customization.EjBubbleMapProperties.multiSelection"/> 
    /// </summary>
    public class BubbleMapPropertiesEnableMultipleSelectionCheckBoxAction : TargetedTriggerAction<EjBubbleMapProperties>
    {
        #region Overrides

        /// <summary>
        /// Represents Invoke method to Invoke the Enable Multiple Selection action.
        /// </summary>
        /// <param name="parameter">Instance of the event</param>
        protected override void Invoke(object parameter)
        {
            // An unchecked or indeterminate box gives no selection. Only an explicit check enables
            // multiple selection.
            this.Target.ViewModel.EjBubbleMap.SelectionMode = (this.Target.multiSelection.IsChecked.HasValue == true && this.Target.multiSelection.IsChecked.Value == true) ? (SelectionMode)SelectionMode.multiple : (SelectionMode)SelectionMode.none;
        }
        #endregion
    }
}
