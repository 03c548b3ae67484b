/*
 * Creates one WebDataConnectorViewModel and assigns it to both DataContext and the public
 * ViewModel property, so XAML bindings and code reading ViewModel use the same instance.
 */
using DashboardConnectionSwitcher.ViewModel;
using System.Windows.Controls;

namespace DashboardConnectionSwitcher.View.WebDataSource_UserControls
{
    /// <summary>
    /// Interaction logic for WebDataConnectorLogOn.xaml
    /// </summary>
    public partial class WebDataConnectorLogOn : UserControl
    {
        public WebDataConnectorLogOn()
        {
            InitializeComponent();
            this.DataContext = this.ViewModel = new WebDataConnectorViewModel();

        }

        public WebDataConnectorViewModel ViewModel { get; set; }
    }
}
