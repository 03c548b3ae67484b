#region

using System.Windows.Controls;

#endregion

namespace DashboardApplication.Views.Customization
{
    /// <summary>
    /// Interaction logic for EjRangeSliderPropertiesWindow.xaml
    /// </summary>
    public partial class EjRangeSliderPropertiesWindow
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EjRangeSliderPropertiesWindow" /> class.
        /// </summary>
        public EjRangeSliderPropertiesWindow()
        {
            this.InitializeComponent();
            // InitializeComponent must come first, since the DataContext is set while the XAML
            // loads. With no matching DataContext, ViewModel stays null.
            this.ViewModel = this.DataContext as ViewModel.Customization.RangeSliderPropertiesViewModel;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public ViewModel.Customization.RangeSliderPropertiesViewModel ViewModel { get; set; }

        #endregion
    }
}
