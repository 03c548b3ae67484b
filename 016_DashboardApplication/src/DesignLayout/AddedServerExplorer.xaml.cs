/*
 * A user control that shows a tree of dashboard servers, a waiting overlay and a combo box for
 * adding servers. The constructor fills the combo box and hooks the tree's left-click, and the
 * Loaded handler then takes the main window's view model as its data source. IsBusy is bound to
 * that view model, and its change callback shows either the overlay or the tree. Picking an entry
 * in the combo box passes its text to the view model's AddedServers.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DesignLayout.ViewModel;
using System.Windows.Data;
using System;
using DashboardApplication.Localization;
/// <summary>
/// Interaction logic for AddedServerExplorer.xaml
/// </summary>
namespace DashboardApplication.DesignLayout
{
    public partial class AddedServerExplorer : UserControl, IDisposable
    {
        /// <summary>
        /// Null until Loaded assigns it, so handlers that use ServerViewModel depend on Loaded
        /// having run first.
        /// </summary>
        private ServerExplorerWindowViewModel _server;

        public ServerExplorerWindowViewModel ServerViewModel
        {
            get
            {
                return _server;
            }
            set
            {
                _server = value;
            }
        }

        public ObservableCollection<string> cmbContent
        {
            get;
            set;
        }
        public AddedServerExplorer()
        {
            this.InitializeComponent();
            this.Loaded += AddedServerExplorer_Loaded;
            // Both entries are localized strings, and the chosen string itself is what
            // AddedServers receives.
            cmbContent = new ObservableCollection<string>() { ResourceWrapper.CloudDashboardServer, ResourceWrapper.DIPserverExplorer };
            Add_Server1.ItemsSource = cmbContent;
            this.ServerExplorerTree.MouseLeftButtonDown += OnTreeItemClick;
        }
        void AddedServerExplorer_Loaded(object sender, RoutedEventArgs e)
        {
            // The tree shows the main window's view model, the one sign-in adds servers to. The
            // binding is set here because the view model is taken on Loaded. Until then IsBusy
            // stays false and the tree shows.
            ServerViewModel = (Application.Current.MainWindow as MainWindow).ServerExplorerViewModel;
            // Because the binding is TwoWay, setting IsBusy on this control also writes the value
            // back to the view model.
            this.SetBinding(IsBusyProperty, new Binding("IsBusy") { Source = this.ServerViewModel, Mode = BindingMode.TwoWay });
            this.ServerExplorerTree.ItemsSource = this.ServerViewModel.DashboardServers;
        }

        #region IsBusy
        public static readonly DependencyProperty IsBusyProperty =
             DependencyProperty.Register("IsBusy", typeof(bool), typeof(AddedServerExplorer), new PropertyMetadata(false, (obj, args) =>
             {
                 AddedServerExplorer window = obj as AddedServerExplorer;
                 if (window != null)
                 {
                     window.WaitingOverlay.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
                     if (window.WaitingOverlay.Visibility == Visibility.Visible)
                     {
                         window.ServerExplorerTree.Visibility = Visibility.Collapsed;
                     }
                     else
                         window.ServerExplorerTree.Visibility = Visibility.Visible;

                 }
             }));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }
        #endregion

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Opens the sender's own context menu. A sender that is not a FrameworkElement is ignored.
        /// </summary>
        private void Add_Server_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement ics = sender as FrameworkElement;
            if (ics != null)
                ics.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// With disposing true, every binding on this control is cleared, including IsBusy, so
        /// later view model changes no longer reach the overlay. False does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                BindingOperations.ClearAllBindings(this);
            }
        }
        /// <summary>
        /// Runs on every left button press on the tree and reassigns ItemsSource each time.
        /// </summary>
        public void OnTreeItemClick(object sender, EventArgs args)
        {
            MainWindow window = Application.Current.MainWindow as MainWindow;
            // The main window's list, the same list Loaded set.
            ServerExplorerTree.ItemsSource = window.ServerExplorerViewModel.DashboardServers;

        }

        private void Add_Server1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb.SelectedItem != null)
                ServerViewModel.AddedServers(cmb.SelectedItem.ToString());
            // Resets the shown text after every selection change, including one that clears the
            // selection.
            cmb.Text = "Add Server";
        }

    }
}
