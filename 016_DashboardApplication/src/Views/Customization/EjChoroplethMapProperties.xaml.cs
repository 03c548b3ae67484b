/*
 * Code-behind for the choropleth map properties view: it builds the XAML, then exposes its data
 * context as a typed view model, which is null if the context has another type.
 */
#region

using System.Windows.Controls;

#endregion

namespace DashboardApplication.Views.Customization
{
    /// <summary>
    /// Interaction logic for EjChoroplethMapProperties.xaml
    /// </summary>
    public partial class EjChoroplethMapProperties
    {
        public EjChoroplethMapProperties()
        {
            this.InitializeComponent();
            this.ViewModel = this.DataContext as ViewModel.Customization.ChoroplethMapPropertiesViewModel;
        }

        public ViewModel.Customization.ChoroplethMapPropertiesViewModel ViewModel { get; set; }
    }
}
