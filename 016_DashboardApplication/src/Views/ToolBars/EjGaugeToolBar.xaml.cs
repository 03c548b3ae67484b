#region Namespace
using System.Windows.Controls;
using System.Windows;
using System.Collections.ObjectModel;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Serialization;
#endregion

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>
    /// Interaction logic for EjGaugeToolbar
    /// </summary>
    public partial class EjGaugeToolBar : UserControl
    {
        #region Constructor

        #region public Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EjGaugeToolBar"/> class.
        /// </summary>
        public EjGaugeToolBar()
        {
            this.InitializeComponent();
            // The view model is read once here, so a DataContext set or changed later is not
            // picked up; if no GaugeToolBarViewModel is present yet, ViewModel stays null and the
            // unload handler checks for that.
            this.ViewModel = this.DataContext as GaugeToolBarViewModel;
            ObservableCollection<GaugeFrameType> framevariant = new ObservableCollection<GaugeFrameType>();
            framevariant.Add(GaugeFrameType.Normal);
            framevariant.Add(GaugeFrameType.Poly);
            framevariant.Add(GaugeFrameType.Semicircular);
            framevariant.Add(GaugeFrameType.ThreeFourthCircular);
            framevariant.Add(GaugeFrameType.Quarter);
            framevariant.Add(GaugeFrameType.RightCurve);
            framevariant.Add(GaugeFrameType.LeftCurve);
            // Unloading the toolbar is the point where the view model drops its link to the edited
            // gauge.
            this.Unloaded += new RoutedEventHandler(this.EjGaugeToolbar_Unloaded);
        }
        #endregion

        #endregion

        #region Properties

        #region public Properties

        /// <summary>
        /// Gets the View Model.
        /// </summary>
        public GaugeToolBarViewModel ViewModel
        {
            get;
            set;
        }
        #endregion

        #endregion

        #region Event Handlers

        /// <summary>
        /// Ejs the gauge toolbar_ unloaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void EjGaugeToolbar_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloaded can fire each time the toolbar leaves the visual tree; clearing to null is
            // harmless when repeated.
            if (this.ViewModel != null)
            {
                // Dropping the link keeps the view model from holding the gauge after this toolbar
                // is gone.
                this.ViewModel.EjGauge = null;
            }
        }
        #endregion
    }
}
