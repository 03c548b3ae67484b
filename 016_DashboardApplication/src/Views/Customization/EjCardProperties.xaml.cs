using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Shared;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.Customization;
using System.Diagnostics.CodeAnalysis;
using DashboardApplication.Views.UserControls;

namespace DashboardApplication.Views.Customization
{
    /// <summary>
    /// Interaction logic for EjCardProperties.xaml
    /// </summary>
    public partial class EjCardProperties : UserControl 
    {
        /// <summary>
        /// The view model comes from the DataContext set in XAML and is null if it is not a
        /// CardPropertiesViewModel.
        /// </summary>
        public EjCardProperties()
        {
            this.InitializeComponent();
            // It is captured once after InitializeComponent, so replacing the DataContext later
            // leaves ViewModel unchanged.
            this.ViewModel = this.DataContext as CardPropertiesViewModel;
        }

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        public CardPropertiesViewModel ViewModel { get; set; }

    }
}
