namespace DashboardApplication.DashboardControls.PropertyWindow.Views
{
    #region NameSpaces

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Navigation;
    using DashboardApplication.DashboardControls.PropertyWindow.ViewModel;
    using DashboardApplication.DesignerLogManager;
    using static DashboardApplication.DesignerLogManager.EventLogger;
    #endregion

    /// <summary>
    /// Interaction logic for ImagePropertiesWindow.xaml
    /// </summary>
    public partial class ImagePropertiesWindow : UserControl
    {
        private ImagePropertiesViewModel _viewModel;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ImagePropertiesWindow"/> class.
        /// </summary>
        public ImagePropertiesWindow()
        {
            InitializeComponent();
            // ViewModel is read once, right after InitializeComponent. A DataContext assigned or
            // inherited later is not picked up, and any DataContext that is not an
            // ImagePropertiesViewModel leaves ViewModel null.
            this.ViewModel = this.DataContext as ImagePropertiesViewModel;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the ViewModel of the window.
        /// </summary>
        /// <value>The View Model of the window.</value>
        public ImagePropertiesViewModel ViewModel
        {
            get
            {
                return _viewModel;
            }
            set
            {
                _viewModel = value;
            }
        }

        #endregion

        /// <summary>
        /// Handles the Click event of the ImageExport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ImageExport_Click(object sender, RoutedEventArgs e)
        {
            if (EventLog.IsDebugEnabled)
            {
                // The dictionary is cleared so this log entry carries no parameters left over from
                // an earlier event.
                ParameterDictionary.Clear();
                EventLog.Info("Image Export Unavailable button is clicked and popup will be opened");
            }
            // The popup is anchored to ImageExport through PlacementTarget in XAML. It stays open
            // until ImageExportCloseButton sets IsOpen back to false.
            this.ImageExportTooltip.IsOpen = true;
        }

        /// <summary>
        /// Handles the Click event of the ImageExportCloseButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ImageExportCloseButton_Click(object sender, RoutedEventArgs e)
        {
            if (EventLog.IsDebugEnabled)
            {
                ParameterDictionary.Clear();
                EventLog.Info("Close button in the Image Export Unavailable popup is clicked and popup will be closed");
            }
            // Closing only hides the popup. A later ImageExport click reopens the same instance.
            this.ImageExportTooltip.IsOpen = false;
        }

        /// <summary>
        /// Handles the Click event of the PdfInformationIcon control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void PdfInformationIcon_Click(object sender, RoutedEventArgs e)
        {
            if (EventLog.IsDebugEnabled)
            {
                ParameterDictionary.Clear();
                EventLog.Info("PDF Export Unavailable button is clicked and popup will be opened");
            }
            // The popup is anchored to PdfInformationIcon. It stays open until CloseButton sets
            // IsOpen to false.
            this.Pdftooltip.IsOpen = true;
        }

        /// <summary>
        /// Handles the Click event of the CloseButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            if (EventLog.IsDebugEnabled)
            {
                ParameterDictionary.Clear();
                EventLog.Info("Close button in the PDF Export Unavailable popup is clicked and popup will be closed");
            }
            // This handler closes only the PDF popup. The image export popup has its own close
            // button.
            this.Pdftooltip.IsOpen = false;
        }

        /// <summary>
        /// Handles the RequestNavigate event of the Hyperlink.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs"/> instance containing the event data.</param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The dictionary is cleared even when debug logging is off, so it never holds
            // parameters from an earlier event. This also keeps the Add below from throwing on a
            // duplicate "URI" key.
            ParameterDictionary.Clear();
            if (EventLog.IsDebugEnabled)
            {
                ParameterDictionary.Add("URI", e.Uri.ToString());
                EventLog.Info("Hyperlink text is clicked and link will be opened in the browser");
            }
            // Both popup hyperlinks share this handler. Passing the URI string to Process.Start
            // lets the shell open it in the default browser.
            System.Diagnostics.Process.Start(e.Uri.ToString());
        }
    }
}
