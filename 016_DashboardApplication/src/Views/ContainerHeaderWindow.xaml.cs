using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DesignLayout;
using DashboardApplication.ViewModel;

namespace DashboardApplication.Views
{
    /// <summary>
    /// The header of a widget's design tab: the title and subtitle of the widget's frame, edited
    /// in place; a filter widget shows its title alone.
    /// </summary>
    public partial class ContainerHeaderWindow : UserControl
    {
        public ContainerHeaderWindow(DashboardControlsContainer controlsContainer)
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new ContainerPropertiesViewModel { ControlsContainer = controlsContainer };
            this.Loaded += (sender, e) => this.SubTitleText.Visibility = controlsContainer.IsFilterControl ? Visibility.Collapsed : Visibility.Visible;
        }

        public ContainerPropertiesViewModel ViewModel { get; private set; }
    }
}
