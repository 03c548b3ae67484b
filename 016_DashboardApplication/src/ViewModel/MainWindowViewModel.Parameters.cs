using System;
using System.Windows;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.Views;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// The dashboard parameter dialog that the main window's view model opens, and the alerts it
    /// shows from its background work.
    /// </summary>
    public partial class MainWindowViewModel
    {
        /// <summary>
        /// Gets or sets the dashboard parameter dialog last opened.
        /// </summary>
        public DynamicParameterWindow DashboardParameterWindow { get; set; }

        private DynamicParameterViewModel dynamicParameterViewModel;

        /// <summary>
        /// Gets the parameter view model that updates the dashboard's parameters when a current
        /// user detail changes; it works on this view model's parameters.
        /// </summary>
        private DynamicParameterViewModel dynamicparam
        {
            get { return dynamicParameterViewModel ?? (dynamicParameterViewModel = new DynamicParameterViewModel(this)); }
        }

        /// <summary>
        /// Shows an error about a data source; callable from a worker thread.
        /// </summary>
        private static void DisplayAlert(string dataSourceName, string message)
        {
            ShowOnDispatcher(() => AlertBox.Show(message, dataSourceName, MessageBoxButton.OK, MessageBoxImage.Error));
        }

        /// <summary>
        /// Shows an information message; callable from a worker thread.
        /// </summary>
        private static void DisplayAlert(string message)
        {
            ShowOnDispatcher(() => AlertBox.Show(message, MessageBoxButton.OK, MessageBoxImage.Information));
        }

        private static void ShowOnDispatcher(Action show)
        {
            if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.Invoke(show);
            }
            else
            {
                show();
            }
        }
    }
}
