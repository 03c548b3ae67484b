namespace DashboardApplication.Actions.DataConnection
{
    #region using directives

    using System.Windows;
    using System.Windows.Interactivity;
    using DashboardApplication.Views;
    using DashboardApplication.Views.DataConnection;
    using Microsoft.Win32;

    #endregion

    /// <summary>
    /// The <see cref="SsasUserControlAction"/> targeted action to handle SsasUserControl Actions
    /// </summary>
    public class SsasUserControlAction : TargetedTriggerAction<SsasUserControl>
    {
        #region Overrides

        /// <summary>
        /// Performs no action when the trigger fires.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Invoke(object parameter)
        {
        }
        #endregion
    }
}
