/*
 * Sets up a range navigator toolbar: it takes its view model from the data context, fills the
 * series-type combo box, and on unload clears the range navigator that the view model holds.
 */
#region Namespaces
using System.Collections.ObjectModel;
using System.Windows;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using DashboardApplication.ViewModel.ToolBars;
#endregion
namespace DashboardApplication.Views.ToolBars
{
    /// <summary>
    /// Represents range navigator tool bar
    /// </summary>
    public partial class EjRangeNavigatorToolBar
    {
        #region  Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EjRangeNavigatorToolBar"/> class.
        /// </summary>
        public EjRangeNavigatorToolBar()
        {
            InitializeComponent();
            // The as cast leaves ViewModel null without throwing when the data context is unset or
            // of another type, which is why the unload handler checks for null.
            ViewModel = DataContext as RangeNavigatorToolBarViewModel;
            var seriesCollection = new ObservableCollection<SeriesType>
                                        {
                                            SeriesType.Line,
                                            SeriesType.Area,
                                            SeriesType.SplineArea,
                                            SeriesType.Column,
                                            SeriesType.Bar,
                                            SeriesType.Spline,
                                            SeriesType.Scatter,
                                            SeriesType.Polar,
                                        };
            // The combo box lists eight series types in this fixed order, starting with Line.
            LineComboBox.ItemsSource = seriesCollection;

            Unloaded += EjRangeNavigatorToolBar_Unloaded;
        }
        #endregion
        public RangeNavigatorToolBarViewModel ViewModel { get; set; }

        /// <summary>
        /// Releases the range navigator held by the ViewModel
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void EjRangeNavigatorToolBar_Unloaded(object sender, RoutedEventArgs e)
        {
            // Guards against a null ViewModel from a failed cast here or from the public setter.
            if (ViewModel != null)
            {
                ViewModel.EjRangeNavigator = null;
            }
        }
    }
}
