namespace DashboardApplication.Views.Customization
{
    #region Using

    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using DashboardApplication.ViewModel.Customization;
    using DashboardApplication.Localization;

    #endregion

    /// <summary>
    ///     Interaction logic for ComparisonChartPropertiesWindow.xaml
    /// </summary>
    public partial class ComparisonChartPropertiesWindow
    {
        #region Fields

        /// <summary>
        /// ChartTypes
        /// </summary>
        private ObservableCollection<string> chartTypes = new ObservableCollection<string> { ResourceWrapper.PropertiesWindowChartTypeColumn, ResourceWrapper.PropertiesWindowChartTypeLine, ResourceWrapper.PropertiesWindowChartTypeArea, ResourceWrapper.PropertiesWindowChartTypeStackingColumn, ResourceWrapper.PropertiesWindowChartTypeStackingArea };
        /// <summary>
        /// The axis label intersect options.
        /// </summary>
        private ObservableCollection<string> Label = new ObservableCollection<string> { ResourceWrapper.PropertiesWindowChartLabelIntersectTrim, ResourceWrapper.PropertiesWindowChartLabelIntersectHide, ResourceWrapper.PropertiesWindowChartLabelIntersectWrap };
        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ComparisonChartPropertiesWindow" /> class.
        /// </summary>
        public ComparisonChartPropertiesWindow(ViewModel.MainWindowViewModel mainWindowViewModel)
        {
            // InitializeComponent must run before BasicChartComboBox and axisLabel are accessed,
            // because they are null until the XAML has been loaded.
            this.InitializeComponent();
            // The same instance is the binding source and the ViewModel property, so code using
            // either one sees the same state.
            this.DataContext = this.ViewModel = new ComparisonChartPropertiesViewModel(mainWindowViewModel.EventAggregator);
            // The chart types appear in the order Column, Line, Area, StackingColumn,
            // StackingArea. Reordering the collection changes the order shown in the combo box.
            this.BasicChartComboBox.ItemsSource = this.chartTypes;
            // These are the same Trim, Hide and Wrap options the basic chart panel offers, kept in
            // the same order.
            this.axisLabel.ItemsSource = Label;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public ComparisonChartPropertiesViewModel ViewModel { get; set; }

        #endregion

        #region Methods        

        /// <summary>
        /// handles the mouse wheel
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseWheelEventArgs" /> instance containing the event data.</param>
        private void SeriesColor_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The cast throws an InvalidCastException if the handler is wired to an element that
            // is not a ScrollViewer.
            var scv = (ScrollViewer)sender;
            // Wheel up gives a positive Delta, so subtracting it scrolls up. For example, Delta
            // 120 at offset 300 moves to 180, and Delta -120 moves to 420.
            scv.ScrollToVerticalOffset(scv.VerticalOffset - e.Delta);
            // Marking the event handled keeps the child list controls from consuming or repeating
            // the scroll, so one wheel step moves the viewer once.
            e.Handled = true;
        }
        #endregion

    }
}
