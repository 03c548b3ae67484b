using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace DashboardApplication.Views.UserControls
{
    public partial class CustomDateWindow : DDModalWindow
    {
        private CustomDateViewModel _viewModel;

        public CustomDateWindow()
        {
            this.InitializeComponent();
            //Creating a new ViewModel instance.
            this.ViewModel = new CustomDateViewModel();
            this.DataContext = this.ViewModel;
            this.ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            
            //To set the focus to user input textbox when the datetimeeditor window is opened.
            UserInput.Focus();
            Keyboard.Focus(UserInput);
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new ThreadStart(delegate
            {
                UserInput.Focus();
            }));
            
            // Focus returns to the input box each time it becomes enabled. Disabling it does
            // nothing.
            UserInput.IsEnabledChanged += new DependencyPropertyChangedEventHandler(TextBox_IsEnabledChanged);
        }

        /// <summary>
        /// To handle the focus and keyboard focus when the user input textbox becomes enabled. 
        /// </summary>
        /// <param name="sender">Value of the control</param>
        /// <param name="e">Value of the event</param>
        private void TextBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
            {
                return;
            }
            this.Focusable = true;
            this.UserInput.Focus();
            Keyboard.Focus(UserInput);
        }

        /// <summary>
        /// This hides the base ViewModel. Code that holds the window as DDModalWindow reads the
        /// base property, not this one.
        /// </summary>
        public new CustomDateViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        /// <summary>
        /// Closes the window when the view model raises a change of its IsFinished property.
        /// </summary>
        /// <param name="sender">Object source</param>
        /// <param name="e">Property Name as argument</param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change notice for IsFinished closes the window, whatever its value.
            if (e.PropertyName.Equals("IsFinished"))
            {
                this.Close();
            }
        }
    }
}
