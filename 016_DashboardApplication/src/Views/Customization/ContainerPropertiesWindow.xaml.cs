using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using DashboardApplication.ViewModel;
using System.Diagnostics.CodeAnalysis;
using DashboardApplication.CustomControls;
using System.Xml.Serialization;
using System.Windows.Markup;
using DashboardApplication.Views.UserControls;
using Syncfusion.Windows.Shared;
using DashboardApplication.Modules.Controls;
using DashboardApplication.DesignLayout;

namespace DashboardApplication.Views.Customization
{
    /// <summary>
    /// Interaction logic for ContainerPropertiesWindow.xaml
    /// </summary>
    public partial class ContainerPropertiesWindow : UserControl
    {
        /// <summary>
        /// Using ControlsContainer as dependency property and passing the new container to the view model on the Changed event
        /// </summary>
        public static readonly DependencyProperty ControlsContainerProperty =
            DependencyProperty.Register("ControlsContainer", typeof(DashboardControlsContainer), typeof(ContainerPropertiesWindow), new PropertyMetadata(null, (obj, args) =>
                {
                    // The cast yields null when the callback fires for another owner type, so the
                    // view model is only touched for this control.
                    var control = obj as ContainerPropertiesWindow;
                    if (control != null)
                    {
                        // A container that is not a DashboardControlsContainer reaches the view
                        // model as null rather than throwing.
                        control.ViewModel.ControlsContainer = args.NewValue as DashboardControlsContainer;
                    }
                }));

        /// <summary>
        /// Using ShowTitleProperties as dependency property and attached show and hide properties depend on needs to Changed event
        /// </summary>
        public static readonly DependencyProperty ShowTitlePropertiesProperty =
           DependencyProperty.Register("ShowTitleProperties", typeof(bool), typeof(ContainerPropertiesWindow), new PropertyMetadata(true, (obj, args) =>
               {
                   // The default of true means the title controls start visible and this callback
                   // runs only when the value actually changes.
                   var control = obj as ContainerPropertiesWindow;
                   if (control != null)
                   {
                       // Alignment and colour share one visibility so the title settings always
                       // show or hide together.
                       control.AlignmentBox.Visibility = ((bool)args.NewValue) ? Visibility.Visible : Visibility.Collapsed;
                       control.TitleColor.Visibility = ((bool)args.NewValue) ? Visibility.Visible : Visibility.Collapsed;
                       // This assumes the main window is a MainWindow; any other main window type
                       // makes the cast null and the next line throws.
                       DashboardDesigner designer = (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner;
                       // A selected control whose content is not a DashboardDataControl is treated
                       // as a non-card. Cards
                       // keep the comment option visible even when title properties are hidden.
                       if (designer.SelectedContainer != null && designer.SelectedContainer.Control != null && (designer.SelectedContainer.Control.Content as DashboardDataControl)?.ControlType == ControlTypeConstants.EjCard)
                           control.enableComment.Visibility = Visibility.Visible;
                       else
                           control.enableComment.Visibility = control.AlignmentBox.Visibility;
                   }
               }));


        /// <summary>
        /// Initializes a new instance of the <see cref="ContainerPropertiesWindow"/> class.
        /// </summary>
        public ContainerPropertiesWindow()
        {
            // The view model is read from the LayoutRoot data context, so it exists only after
            // InitializeComponent has built the tree.
            this.InitializeComponent();
            // ViewModel stays null if the XAML data context is not a ContainerPropertiesViewModel,
            // and the ControlsContainer callback would then throw.
            this.ViewModel = this.LayoutRoot.DataContext as ContainerPropertiesViewModel;
        }

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        public ContainerPropertiesViewModel ViewModel { get; set; }

        /// <summary>
        /// Gets or sets ControlsContainer.
        /// </summary>
        public DashboardControlsContainer ControlsContainer
        {
            get
            {
                return (DashboardControlsContainer)GetValue(ControlsContainerProperty);
            }

            set
            {
                SetValue(ControlsContainerProperty, value);
            }
        }

        /// <summary>
        /// Setting this to false collapses the title alignment and colour controls through the
        /// property callback.
        /// </summary>
        public bool ShowTitleProperties
        {
            get
            {
                return (bool)GetValue(ShowTitlePropertiesProperty);
            }

            set
            {
                SetValue(ShowTitlePropertiesProperty, value);
            }
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Parameters are cleared on every call so no earlier entry leaks into this log record,
            // even when debug logging is off.
            DesignerLogManager.EventLogger.ParameterDictionary.Clear();
            // The check is for debug while the write is at info level, so the entry appears only
            // when debug is enabled.
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Add("URI", e.Uri.ToString());
                DesignerLogManager.EventLogger.EventLog.Info("Hyperlink text is clicked and link will be opened in the browser");
            }
            // The URI is handed to the shell, which opens it with the system's default handler,
            // usually the browser.
            System.Diagnostics.Process.Start(e.Uri.ToString());
        }
        /// <summary>
        /// Method to display the tooltip with the resolution instruction when image export is unavailable.
        /// </summary>
        /// <param name="sender">Defines the sender.</param>
        /// <param name="e">Defines the e.</param>
        private void ImageExport_Click(object sender, RoutedEventArgs e)
        {
            // Logging is guarded so the shared parameter dictionary is cleared only when something
            // will be written.
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                DesignerLogManager.EventLogger.EventLog.Info("Image Export Unavailable button is clicked and popup will be opened");
            }
            // The popup stays open until its close button sets IsOpen back to false.
            ImageExportTooltip.IsOpen = true;
        }
        /// <summary>
        /// Method to close the tooltip with the resolution instruction when image export is unavailable.
        /// </summary>
        /// <param name="sender">Defines the sender.</param>
        /// <param name="e">Defines the e.</param>
        private void ImageExportCloseButton_Click(object sender, RoutedEventArgs e)
        {
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                DesignerLogManager.EventLogger.EventLog.Info("Close button in the Image Export Unavailable popup is clicked and popup will be closed");
            }
            ImageExportTooltip.IsOpen = false;
        }
        /// <summary>
        /// Handles the Click event of the PdfInformationIcon control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void PdfInformationIcon_Click(object sender, RoutedEventArgs e)
        {
            // This mirrors the image export handler but opens the PDF export popup instead.
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                DesignerLogManager.EventLogger.EventLog.Info("PDF Export Unavailable button is clicked and popup will be opened");
            }
            Pdftooltip.IsOpen = true;
        }
        /// <summary>
        /// Handles the Click event of the CloseButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                DesignerLogManager.EventLogger.EventLog.Info("Close button in the PDF Export Unavailable popup is clicked and popup will be closed");
            }
            Pdftooltip.IsOpen = false;
        }
    }
}
