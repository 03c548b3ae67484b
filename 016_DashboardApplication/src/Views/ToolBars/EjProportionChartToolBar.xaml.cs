namespace DashboardApplication.Views.ToolBars
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;

    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;

    /// <summary>
    /// Interaction logic for EJProportionChartToolBar.
    /// </summary>
    public partial class EjProportionChartToolBar : UserControl
    {
        /// <summary>
        /// The chart types
        /// </summary>
        private ObservableCollection<string> chartTypes = new ObservableCollection<string> { ResourceWrapper.PropertiesWindowChartTypePie, ResourceWrapper.PropertiesWindowChartTypeDoughnut, ResourceWrapper.PropertiesWindowChartTypePyramid, ResourceWrapper.PropertiesWindowChartTypeFunnel };

        #region Constructor

        #region public Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EjProportionChartToolBar" /> class.
        /// </summary>
        public EjProportionChartToolBar()
        {
            this.InitializeComponent();
            // Captured once after InitializeComponent; a later DataContext change is not reflected
            // in ViewModel, which may be null.
            this.ViewModel = this.DataContext as ProportionChartToolBarViewModel;
            // The list holds localized display strings in the order pie, doughnut, pyramid,
            // funnel, so the selected item is the resource text, not a type value.
            BasicChartComboBox.ItemsSource = this.chartTypes;
            // Unloading the toolbar is where the view model releases the edited chart.
            this.Unloaded += new RoutedEventHandler(this.EjProportionChartToolbar_Unloaded);
        }

        #endregion

        #endregion

        #region Properties

        #region public Properties

        /// <summary>
        /// Gets the View Model.
        /// </summary>
        public ProportionChartToolBarViewModel ViewModel { get; set; }

        #endregion

        #endregion

        #region Event Handlers

        /// <summary>
        /// Ejs the proportion chart toolbar_ unloaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void EjProportionChartToolbar_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                // Unloaded may fire repeatedly; setting null again has no further effect.
                this.ViewModel.EjProportionChart = null;
            }
        }

        #endregion
    }
}
