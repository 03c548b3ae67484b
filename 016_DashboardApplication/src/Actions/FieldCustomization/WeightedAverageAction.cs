namespace DashboardApplication.Actions.FieldCustomization
{
    #region using directives

    using System.Linq;
    using System.Windows.Interactivity;
    using DashboardApplication.Views.UserControls;
    using DashboardApplication.ViewModel.FieldCustomization;
    using System.Windows.Controls;
    using System.Windows;

    #endregion

    /// <summary>
    /// The <see cref="WeightedAverageAction"/> TargetedAction to check when user change the selection of the weight calculation radio buttons.
    /// </summary>
    public class WeightedAverageAction : TargetedTriggerAction<WeightedAverage>
    {
        #region Overrides

        /// <summary>
        /// Calls when the selection of weight calculation changes.
        /// </summary>
        /// <param name="parameter">The event args</param>
        protected override void Invoke(object parameter)
        {
            if (this.Target.ViewModel != null)
            {
                // The clicked radio button's Content is the caption of a measure.
                var selectedItem = ((parameter as RoutedEventArgs).OriginalSource as RadioButton).Content;

                // The first measure whose caption equals that text becomes the weight schema, so
                // duplicate captions resolve to the earliest one.
                this.Target.ViewModel.WeightSchema = this.Target.ViewModel.Measures.FirstOrDefault((Fields i) => i.Measure.Caption == (string)selectedItem).Measure;
            }
        }

        #endregion
    }
}
