namespace DashboardApplication.Actions.Customization
{
    #region using directives

    using System.Windows.Input;
    using System.Windows.Interactivity;
    using DashboardApplication.Views.Customization;

    #endregion

    /// <summary>
    /// Represents TargetedAction to get the Adornment Custom Text
    /// </summary>
    public class ComparisonChartAdornmentCustomText : TargetedTriggerAction<ComparisonChartPropertiesWindow>
    {
        #region Override

        /// <summary>
        /// Represents Invoke method to fire the action
        /// </summary>
        /// <param name="parameter">Instance of the event</param>
        protected override void Invoke(object parameter)
        {
            // Arguments that are not key events are ignored.
            KeyEventArgs args = parameter as KeyEventArgs;
            if (args != null)
            {
                // The custom text is committed only on Return, so typing alone does not update the
                // chart.
                if (args.Key == Key.Return)
                {
                    this.Target.ViewModel.EjComparisonChart.AdornmentCustomText = this.Target.AdornmentText.Text;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Represents TargetedAction to get the Primary Axis Custom Text
    /// </summary>
    public class ComparisonChartPrimaryAxisCustomText : TargetedTriggerAction<ComparisonChartPropertiesWindow>
    {
        #region Override

        /// <summary>
        /// Represents Invoke method to fire the action
        /// </summary>
        /// <param name="parameter">Instance of the event</param>
        protected override void Invoke(object parameter)
        {
            // Arguments that are not key events are ignored.
            KeyEventArgs args = parameter as KeyEventArgs;
            if (args != null)
            {
                // The axis text is taken only on Return.
                if (args.Key == Key.Return)
                {
                    this.Target.ViewModel.EjComparisonChart.PrimaryAxisCustomText = this.Target.XText.Text;
                }
            }
        }

        #endregion
    }
}
