namespace DashboardApplication.Views
{
    using DashboardApplication.ChildWindows.ViewModel;
    using DashboardApplication.CustomControls;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Windows.Documents;
    using System.Windows.Navigation;
    using System.Diagnostics.CodeAnalysis;
    using DashboardApplication.DesignerLogManager;
    using System.Diagnostics;

    /// <summary>
    /// Xmal class to provide logic to DashboardsettingWindow.xaml file.
    /// </summary>    
    public partial class DashboardsettingWindow : DDModalWindow
    {
        /// <summary>
        /// Backing field to have the instance of ViewModel that is associatd with this  window.
        /// </summary>
        private DashboardSettingsViewModel viewModel;

        /// <summary>
        /// To refere whether to close or not 
        /// </summary>
        bool closeWindow;

        /// <summary>
        /// Initializes a new instance of the DashboardsettingWindow class.  
        /// Sets the datacontext of the window to that of the viewmodel.
        /// Binds PropertyChanged event of the viewModel to corresponding handler.
        /// </summary>
        public DashboardsettingWindow()
        {
            // InitializeComponent must run first so the named popups and controls exist before any
            // handler can touch them.
            this.InitializeComponent();
            // One instance serves as both DataContext and ViewModel, so bindings and the close
            // check below see the same object.
            this.DataContext = this.ViewModel = new DashboardSettingsViewModel();
            this.ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.ViewModel_PropertyChanged);
            this.Loaded += (sender, e) => this.ViewModel.LoadCommand.Execute(this);
            this.DashboardList.SelectionChanged += (sender, e) => this.ViewModel.DashboardSelectionChange.Execute(this);
        }

        /// <summary>
        /// Gets or sets instance of ViewModel which is associatd with this window.  
        /// </summary>
        public DashboardSettingsViewModel ViewModel
        {
            get
            {
                return this.viewModel;
            }

            set
            {
                this.viewModel = value;
            }
        }

        /// <summary>
        /// gets or sets whether to close the window or not
        /// </summary>
        public bool CloseWindow
        {
            get
            {
                return this.closeWindow;
            }

            set
            {
                this.closeWindow = value;
            }
        }

        /// <summary>
        /// PropertyChanged event handler of the viewModel. 
        /// </summary>
        /// <param name="sender">instance where the event is fired</param>
        /// <param name="e">property changed event arguement</param>
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Closes only when the view model raises "CloseWindow" and its flag is true; raising
            // it with the flag false leaves the window open. The property name is matched as a
            // literal string, so renaming the view model property silently stops the close.
            if (e.PropertyName.Equals("CloseWindow") && this.ViewModel != null && this.ViewModel.CloseWindow)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Handle the request navigate event of the hyperlink
        /// </summary>
        /// <param name="sender">instance where the event is fired</param>
        /// <param name="e">navigate event argument</param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The shared parameter dictionary is cleared on every click, even when debug logging
            // is off, so stale entries from other loggers never ride along.
            EventLogger.ParameterDictionary.Clear();
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                // The URI is recorded only when debug is enabled, although the message itself is
                // written at Info level.
                EventLogger.ParameterDictionary.Add("URI", e.Uri.ToString());
                EventLogger.EventLog.Info("Hyperlink text is clicked and link will be opened in the browser");
            }

            // The URI goes straight to the shell, which opens it with the system's default handler
            // for that scheme.
            Process.Start(e.Uri.ToString());
        }

        /// <summary>
        /// Handle the click event of the ImageExport Button
        /// </summary>
        /// <param name="sender">instance where the event is fired</param>
        /// <param name="e">routed event argument</param>
        private void ImageExport_Click(object sender, RoutedEventArgs e)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                EventLogger.EventLog.Info("Image Export Unavailable button is clicked and popup will be opened");
            }

            // The popup has StaysOpen set to False, so it closes by itself on the next click
            // outside it; opening it again needs no reset.
            this.ImageExportTooltip.IsOpen = true;
        }

        /// <summary>
        /// Handle the click event of the Pdf Information Icon
        /// </summary>
        /// <param name="sender">instance where the event is fired</param>
        /// <param name="e">routed event argument</param>
        private void PdfInformationIcon_Click(object sender, RoutedEventArgs e)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                EventLogger.EventLog.Info("PDF Export Unavailable button is clicked and popup will be opened");
            }

            // Shares Hyperlink_RequestNavigate with the image export popup, so both links follow
            // the same logging and launch path.
            this.Pdftooltip.IsOpen = true;
        }
    }
}
