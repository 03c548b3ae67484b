using System.Windows.Controls;
using System.Windows.Media;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>
    /// The tool bar of a selected image: Browse picks another picture, and the list sets how the
    /// picture fills its frame (the list shows the image's setting when the tool bar loads).
    /// </summary>
    public partial class ImageToolBar : UserControl
    {
        private static readonly Stretch[] Layouts = { Stretch.None, Stretch.Fill, Stretch.Uniform, Stretch.UniformToFill };

        public ImageToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new ImageToolBarViewModel();
        }

        public ImageToolBarViewModel ViewModel { get; private set; }

        private void Part_ImagePosition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.ViewModel.Image != null && this.Part_ImagePosition.SelectedIndex >= 0)
            {
                this.ViewModel.Image.Stretch = Layouts[this.Part_ImagePosition.SelectedIndex];
            }
        }
    }
}
