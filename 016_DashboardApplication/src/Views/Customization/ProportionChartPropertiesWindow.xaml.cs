/*
 * Sets up the proportion chart properties control. The constructor creates its view model from the
 * main window's event aggregator and sets it as the data context. It then fills two combo boxes
 * with localized choices, one for chart type and one for data labels. A mouse wheel handler
 * scrolls a scroll viewer by hand and marks the event handled.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.Customization;

namespace DashboardApplication.Views.Customization
{
    /// <summary>
    ///     Interaction logic for ProportionChartPropertiesWindow.xaml
    /// </summary>
    public partial class ProportionChartPropertiesWindow : UserControl
    {
        #region Public Constructors

        public ProportionChartPropertiesWindow(MainWindowViewModel mainWindowViewModel)
        {
            InitializeComponent();
            // This one statement makes DataContext and ViewModel refer to the same instance, and
            // it runs after InitializeComponent so the named controls already exist.
            DataContext = ViewModel = new ProportionChartPropertiesViewModel(mainWindowViewModel.EventAggregator);
            // The combo box lists these strings in this order.
            ObservableCollection<string> ChartType = new ObservableCollection<string>()
                                                     {
                                                         ResourceWrapper.PropertiesWindowChartTypePie,
                                                         ResourceWrapper.PropertiesWindowChartTypeDoughnut,
                                                         ResourceWrapper.PropertiesWindowChartTypePyramid,
                                                         ResourceWrapper.PropertiesWindowChartTypeFunnel
                                                     };
            ObservableCollection<string> AdornmentType = new ObservableCollection<string>()
                                                         {
                                                             ResourceWrapper.PropertiesWindowDataLabelValue,
                                                             ResourceWrapper.PropertiesWindowDataLabelPercentage,
                                                             ResourceWrapper.PropertiesWindowDataLabelValueAndPercentage
                                                         };
            this.cmbPieLable.ItemsSource = AdornmentType;

            this.ProportionChartComboBox.ItemsSource = ChartType;
        }
        #endregion Public Constructors

        #region Internal Methods
        
        private void SeriesColor_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer s = (ScrollViewer)sender;
            // Delta is positive when the wheel rolls away from the user, so subtracting it scrolls
            // up; for example, offset 300 with Delta 120 becomes 180.
            s.ScrollToVerticalOffset(s.VerticalOffset - e.Delta);
            // Marking the event handled stops later handlers on its route from acting on the same
            // wheel turn.
            e.Handled = true;
        }
        #endregion Internal Methods

        #region Public Properties

        public ProportionChartPropertiesViewModel ViewModel { get; set; }

        #endregion Public Properties
    }
}
