#region

using System.Windows.Controls;

#endregion

namespace DashboardApplication.Views.Customization
{
    /// <summary>
    /// Interaction logic for EjTreeMapProperties.xaml
    /// </summary>
    public partial class EjTreeMapProperties
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EjTreeMapProperties" /> class.
        /// </summary>
        public EjTreeMapProperties()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, which builds the DataContext this cast reads. The
            // "as" cast leaves ViewModel null rather than throwing on a mismatch.
            this.ViewModel = this.DataContext as ViewModel.Customization.TreeMapPropertiesWindowViewModel;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public ViewModel.Customization.TreeMapPropertiesWindowViewModel ViewModel { get; set; }

        #endregion
    }
}
