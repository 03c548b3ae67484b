using DashboardApplication.CustomControls.ViewModel;
using Syncfusion.Dashboard.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;


namespace DashboardApplication.CustomControls.Views
{
    /// <summary>
    /// Interaction logic for BinProperties.xaml
    /// </summary>
    public partial class BinProperties : DDModalWindow
    {
        #region Initialization

        /// <summary>
        /// Obtains the bin properties view model.
        /// </summary>
        public BinPropertiesViewModel ViewModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BinProperties" /> class.
        /// </summary>
        /// <param name="parameters">The bin properties parameters.</param>
        public BinProperties(BinPropertiesParameters parameters)
        {
            // InitializeComponent must run first so the XAML-named controls exist before the data
            // context is set; bindings declared in the markup then resolve against the view model
            // assigned next.
            this.InitializeComponent();
            // The same view model instance backs both DataContext and ViewModel, so callers
            // reading ViewModel after the dialog closes see the values the user edited.
            this.DataContext = this.ViewModel = new BinPropertiesViewModel(parameters);
        }

        #endregion
    }
}
