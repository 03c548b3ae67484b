namespace DashboardConnectionSwitcher {
    public partial class MainWindow : Syncfusion.Windows.Shared.ChromelessWindow {

        public MainWindow() {
            InitializeComponent();
            // DataContext and ViewModel share one instance, so bindings and the close handler
            // observe the same view model.
            this.DataContext = this.ViewModel = new DashboardConnectionSwitcher.ViewModel.MainWindowViewModel();
            this.ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
        }

        public DashboardConnectionSwitcher.ViewModel.MainWindowViewModel ViewModel { get; set; }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            // Only the property name matters; any change notification for IsCloseWindow closes the
            // window, whatever its value.
            if (e.PropertyName.Equals("IsCloseWindow")) {
                this.Close();
            }
        }
    }
}
