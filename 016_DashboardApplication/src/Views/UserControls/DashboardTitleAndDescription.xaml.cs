/*
 * A user control that creates its own DashboardTitleAndDescriptionViewModel at construction, uses
 * it as the DataContext for its bindings, and exposes it through ViewModel.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace DashboardApplication.Views.UserControls
{
    /// <summary>
    /// Interaction logic for DashboardTitleAndDescription.xaml
    /// </summary>
    public partial class DashboardTitleAndDescription : UserControl
    {
        #region Fields

        DashboardTitleAndDescriptionViewModel _viewModel;

        #endregion

        public DashboardTitleAndDescription()
        {
            InitializeComponent();
            // DataContext is set only here, so later assigning ViewModel stores the new object but
            // does not change what the view binds to.
            this.DataContext = this.ViewModel = new DashboardTitleAndDescriptionViewModel();
        }

        #region View Model
        public DashboardTitleAndDescriptionViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }
        #endregion
    }
}
