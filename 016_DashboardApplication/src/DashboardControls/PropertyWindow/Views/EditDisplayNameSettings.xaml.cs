using DashboardApplication.CustomControls;
using DashboardApplication.DashboardControls.PropertyWindow.ViewModel;

namespace DashboardApplication.DashboardControls.PropertyWindow.Views
{
    /// <summary>
    /// The pivot grid's edit column names dialog: the display name of each column.
    /// </summary>
    public partial class EditDisplayNameSettings : DDModalWindow
    {
        public EditDisplayNameSettings()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new EditDisplayNameViewModel();
        }

        public EditDisplayNameViewModel ViewModel { get; private set; }
    }
}
