/*
 * Builds the main view model, makes it the data context, and forwards control events to its
 * commands: a connection-type selection change passes the window, folder-box focus loss passes
 * null, and folder-box key presses pass the key event args.
 */
namespace DashboardConnectionSwitcher {
    public partial class MainWindow : Syncfusion.Windows.Shared.ChromelessWindow {

        public MainWindow() {
            InitializeComponent();
            this.DataContext = this.ViewModel = new DashboardConnectionSwitcher.ViewModel.MainWindowViewModel();
            // This dereferences ViewModel, so it must run after the assignment above, or it would
            // throw.
            this.ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
            // The view model's commands that take the window or the key event.
            this.connectionTypes.SelectionChanged += (sender, e) => this.ViewModel.SwitcherViewModel.ConnectionTypeSelectionCommand.Execute(this);
            this.browsefilepath.LostFocus += (sender, e) => this.ViewModel.InputFolderLostFocusCommand.Execute(null);
            this.browsefilepath.PreviewKeyDown += (sender, e) => this.ViewModel.InputFolderPreviewKeyDownCommand.Execute(e);
        }

        public DashboardConnectionSwitcher.ViewModel.MainWindowViewModel ViewModel { get; set; }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            // Any change notification named IsCloseWindow closes the window; the property's value
            // is never read.
            if (e.PropertyName.Equals("IsCloseWindow")) {
                this.Close();
            }
        }
    }
}
