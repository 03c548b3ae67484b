/*
 * Marks preview settings as configured when the Windows-service option is active and the named
 * service is installed. Nothing here sets the flag back to false.
 */
namespace DashboardApplication.Actions
{
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interactivity;
    using DashboardApplication.Views;
    using DashboardApplication.ViewModel;

    public class PreviewSettingsRadioAction : TargetedTriggerAction<PreviewSettingsWindow>
    {
        #region Overrides

        protected override void Invoke(object parameter)
        {
            if (this.Target.ViewModel.IsWinService)
            {
                // The lookup uses the service's fixed display name.
                if (PreviewSettingsWindowViewModel.IsServiceInstalled("Syncfusion Dashboard Service"))
                {
                    this.Target.ViewModel.IsConfigured = true;
                }
            }
        }

        #endregion
    }
}
