namespace DashboardApplication.Views.Customization
{
    #region Using

    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel.Customization;
    using System.Diagnostics.CodeAnalysis;

    #endregion

    /// <summary>
    ///     Interaction logic for ChartPropertiesWindow.xaml
    /// </summary>
    public partial class ChartPropertiesWindow
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ChartPropertiesWindow" /> class.
        /// </summary>
        public ChartPropertiesWindow(ViewModel.MainWindowViewModel mainWindowViewModel)
        {
            // InitializeComponent must run first, because the named elements such as AxisLabel are
            // null until the XAML has been loaded.
            this.InitializeComponent();
            // The same instance serves as DataContext for the XAML bindings and is exposed through
            // ViewModel, so both refer to one object.
            this.DataContext = this.ViewModel = new ChartPropertiesViewModel(mainWindowViewModel.EventAggregator);
            // These are the overlapping axis label options, Trim, Hide and Wrap, in the order the
            // combo box lists them.
            ObservableCollection<string> Label = new ObservableCollection<string> { ResourceWrapper.PropertiesWindowChartLabelIntersectTrim, ResourceWrapper.PropertiesWindowChartLabelIntersectHide, ResourceWrapper.PropertiesWindowChartLabelIntersectWrap };
            this.AxisLabel.ItemsSource = Label;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public ChartPropertiesViewModel ViewModel { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Handles the PreviewMouseWheel event of the SeriesColor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseWheelEventArgs" /> instance containing the event data.</param>
        private void SeriesColor_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The cast throws if this handler is attached to anything other than a ScrollViewer.
            var scv = (ScrollViewer)sender;
            // A positive Delta means the wheel moved up, so subtracting it scrolls up. For
            // example, Delta 120 at offset 300 gives offset 180.
            scv.ScrollToVerticalOffset(scv.VerticalOffset - e.Delta);
            // Marking the event handled scrolls the viewer once per wheel step and stops the event
            // from reaching the child controls.
            e.Handled = true;
        }
        #endregion
    }
}
