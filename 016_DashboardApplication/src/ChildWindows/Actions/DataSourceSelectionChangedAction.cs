namespace DashboardApplication.ChildWindows.Actions
{
    using System.Windows.Interactivity;
    using DashboardApplication.ChildWindows.Views;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// Action for data source selection change.
    /// </summary>
    public class DataSourceSelectionChangedAction : TargetedTriggerAction<AuthenticationWindow>
    {
        /// <summary>
        /// Invoke the change of data source.
        /// </summary>
        /// <param name="parameter">The parameter refers to data source.</param>
        protected override void Invoke(object parameter)
        {
            if (this.Target.ViewModel != null)
            {
                // A data source with no entry in the mapping falls back to PromptUser, so the
                // credential mode is never left unset.
                this.Target.ViewModel.AuthenticationType = this.Target.ViewModel.DataSourceCredentialTypeMapping.ContainsKey(this.Target.ViewModel.SelectedDataSource) ? this.Target.ViewModel.DataSourceCredentialTypeMapping[this.Target.ViewModel.SelectedDataSource] : CredentialRetrievalType.PromptUser;
            }
        }
    }
}
