#region Using directives
using DashboardApplication.ChildWindows.ViewModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System;
#endregion // Using directives.


#pragma warning disable 1591

namespace DashboardApplication.ChildWindows.Views {
    /// <summary>
    /// TimerWindow
    /// </summary>
    public partial class TimerWindow : CustomControls.DDModalWindow {
        #region ViewModel
        private TimerWindowViewModel _viewModel;
        /// <summary>
        /// Gets or sets the ViewModel.
        /// </summary>
        /// <value>
        /// The ViewModel.
        /// </value>
        public TimerWindowViewModel ViewModel
        {
         get { return this._viewModel; }
         set { this._viewModel = value; }
        } 
        #endregion // ViewModel

        #region constructor   
        public TimerWindow(ScheduleSettingViewModel _viewModel)
        {
            ScheduleSettingViewModel scheduleSettingViewModel = _viewModel;
            this.InitializeComponent();
            // Initialize datacontext of the timerwindow.
            this.DataContext = this.ViewModel = new TimerWindowViewModel(scheduleSettingViewModel);
            // Close the window when the IsClose property changes.
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;           
        }
       
        /// <summary>
        /// PropertyChanged event for the IsClose property class.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Close the window when the IsClose property changes.
            if (e.PropertyName == "IsClose")
            {
                this.Close();
            }
        }
        #endregion //constructor

    }
}
