/*
 * A modal window that builds its scheduler view model from the given address and port and uses it
 * as the binding source for its markup.
 */
namespace DashboardApplication.ChildWindows.Views
{
    using DashboardApplication.ChildWindows.ViewModel;
    using System;
    using System.Windows;
    using ViewModel;
    using System.Diagnostics.CodeAnalysis;using DashboardApplication.Localization;
    using DashboardApplication.CustomControls;

    /// <summary>
    /// Interaction logic for SchedulerWindow.xaml
    /// </summary>
    public partial class SchedulerWindow : DDModalWindow
    {
        public SchedulerWindow(string ip, string port)
        {
            InitializeComponent();
            // One instance serves as both DataContext and ViewModel, so code and bindings share
            // the same state.
            DataContext = ViewModel = new SchedulerWindowViewModel(ip,port);
        }
        #region properties
        public SchedulerWindowViewModel ViewModel { get; set; }
        #endregion
    }
}
