/*
 * A panel for dashboard linking, whose view model gets an alert dialog service and the main window
 * view model's event aggregator. When the panel loads, it reads the control currently selected on
 * the main window's design canvas. If there is one, its data control becomes the view model's
 * SelectedItem.
 */
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DashboardControls.PropertyWindow.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.ViewModel;

namespace DashboardApplication.ChildWindows.Views
{
    /// <summary>
    /// Interaction logic for DashboardLinking.xaml
    /// </summary>
    public partial class DashboardLinking : UserControl
    {
        #region Member
        /// <summary>
        /// Backing field for DashboardLink, which is also the DataContext.
        /// </summary>
        private DashboardLinkingViewModel _dashboardLink;
        #endregion Member

        #region Properties

        //DataContext
        public DashboardLinkingViewModel DashboardLink
        {
            get
            {
                return _dashboardLink;
            }
            set
            {
                _dashboardLink = value;
            }
        }

        #endregion Properties

        #region Constructor

        public DashboardLinking(MainWindowViewModel mainWindowViewModel)
        {
            InitializeComponent();
            // The event aggregator comes from the main window view model, so the linking view
            // model uses that same instance.
            DataContext = DashboardLink = new DashboardLinkingViewModel(new AlertBoxDialogService(), mainWindowViewModel.EventAggregator);
            this.Loaded += new RoutedEventHandler(DashboardLinking_Loaded);
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// The selection is read at load time, so it reflects the design canvas as it stands when
        /// the panel appears.
        /// </summary>
        private void DashboardLinking_Loaded(object sender, RoutedEventArgs e)
        {
            // With no selected control, SelectedItem is left unchanged. Otherwise the chain runs
            // from the container to its Control.Content. If that content is not a
            // DashboardDataControl, the `as` cast yields null and SelectedItem becomes null.
            if (((Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas.SelectedControl != null))
            DashboardLink.SelectedItem = ((Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas.SelectedControl as DashboardControlsContainer).Control.Content as Modules.Controls.DashboardDataControl;
        }

        #endregion Event
    }
}
