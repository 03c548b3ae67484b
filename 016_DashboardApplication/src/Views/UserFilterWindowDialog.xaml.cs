using System.ComponentModel;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;

namespace DashboardApplication.Views
{
    /// <summary>
    /// The user filter dialog: copy a mapping from other users or groups, view the users of a
    /// group, or choose the user filters to import or export.
    /// </summary>
    public partial class UserFilterWindowDialog : DDModalWindow
    {
        public UserFilterWindowDialog()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new UserFilterWindowDialogViewModel();
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        public UserFilterWindowDialogViewModel ViewModel { get; private set; }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsClose" && this.ViewModel.IsClose)
            {
                this.Close();
            }
        }
    }
}
