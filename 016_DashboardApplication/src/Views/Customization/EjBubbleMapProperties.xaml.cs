using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Shared;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.Customization;
using DashboardApplication.Views.UserControls;
using System.Diagnostics.CodeAnalysis;

namespace DashboardApplication.Views.Customization
{
    /// <summary>
    /// Interaction logic for EjBubbleMapProperties.xaml
    /// </summary>
    public partial class EjBubbleMapProperties : UserControl 
    {
        /// <summary>
        /// The view model comes from the DataContext set in XAML, so it is null if none is set or
        /// it is another type.
        /// </summary>
        public EjBubbleMapProperties()
        {
            this.InitializeComponent();
            // It is read once here, so later DataContext changes are not reflected in ViewModel.
            this.ViewModel = this.DataContext as BubbleMapPropertiesViewModel;
        }

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        public BubbleMapPropertiesViewModel ViewModel { get; set; }
    }
}
