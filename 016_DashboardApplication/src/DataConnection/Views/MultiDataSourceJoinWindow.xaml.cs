namespace DashboardApplication.DataConnection.Views
{
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows.Input;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.ViewModel;

    /// <summary>
    /// The relationship manager: the joins between the columns of two data sources that blended
    /// widgets read. Each row is a join; OK keeps them, Cancel leaves the former ones.
    /// </summary>
    public partial class MultiDataSourceJoinWindow : DDModalWindow
    {
        public MultiDataSourceJoinWindow()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new MultiDataSourceJoinWindowViewModel();
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Gets the view model of the joins shown.
        /// </summary>
        public MultiDataSourceJoinWindowViewModel ViewModel { get; private set; }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CloseWindow" && this.ViewModel.CloseWindow)
            {
                this.ViewModel.PropertyChanged -= this.ViewModel_PropertyChanged;
                this.Close();
            }
        }

        /// <summary>
        /// Runs the view model's command for the row whose box the user changed; changes the view
        /// model makes itself are not handed back to it.
        /// </summary>
        private static void RunForChangedRow(object sender, ICommand command)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null && (comboBox.IsDropDownOpen || comboBox.IsKeyboardFocusWithin) && command.CanExecute(comboBox.DataContext))
            {
                command.Execute(comboBox.DataContext);
            }
        }

        private void LeftDataSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RunForChangedRow(sender, this.ViewModel.LeftDataSourceSelectionChanged);
        }

        private void LeftDataSourceColumn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RunForChangedRow(sender, this.ViewModel.LeftDataSourceColumnSelectionChanged);
        }

        private void RightDataSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RunForChangedRow(sender, this.ViewModel.RightDataSourceSelectionChanged);
        }
    }
}
