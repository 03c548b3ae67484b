/*
 * Code-behind for the range navigator properties view: it builds the XAML, captures the data
 * context as a typed view model, then fills the series-type combo box with a fixed list of series
 * types.
 */
#region

using System.Collections.ObjectModel;
using System.Windows.Controls;
using Syncfusion.Dashboard.JavaScript.DataVisualization;

#endregion

namespace DashboardApplication.Views.Customization
{
    /// <summary>
    /// Interaction logic for EjRangeNavigatorsPropertiesWindow.xaml
    /// </summary>
    public partial class EjRangeNavigatorsPropertiesWindow
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EjRangeNavigatorsPropertiesWindow" /> class.
        /// </summary>
        public EjRangeNavigatorsPropertiesWindow()
        {
            this.InitializeComponent();
            // Read after InitializeComponent so any DataContext the XAML assigns is already set;
            // the as-cast gives null for any other context type.
            this.ViewModel = this.DataContext as ViewModel.Customization.RangeNavigatorPropertiesViewModel;
            // Only these eight series types can be chosen; other SeriesType values are left out of
            // the list.
            var lineComboBoxItemsSource = new ObservableCollection<SeriesType>
                                   {
                                       SeriesType.Area,
                                       SeriesType.Bar,
                                       SeriesType.Column,
                                       SeriesType.Line,
                                       SeriesType.Spline,
                                       SeriesType.SplineArea,
                                       SeriesType.StackingArea,
                                       SeriesType.StepLine
                                   };
            // LineComboBox is created by InitializeComponent, so this assignment must come after
            // that call.
            this.LineComboBox.ItemsSource = lineComboBoxItemsSource;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public ViewModel.Customization.RangeNavigatorPropertiesViewModel ViewModel { get; set; }

        #endregion
    }
}
