using System.Windows;
using DashboardApplication.DataConnection.ViewModel;

namespace DashboardApplication.DataConnection.Views
{
    /// <summary>
    /// The initial filters of the data source open in the data design view: one filter row per
    /// entry, closed with the result its view model gives. FilterWindowLoadedAction hands it the
    /// data design view model when it loads.
    /// </summary>
    public partial class FilterWindow
    {
        public FilterWindow()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new FilterWindowViewModel { IsOpened = true };
            this.ViewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "CloseWindow" && this.ViewModel.CloseWindow.HasValue)
                {
                    this.DialogResult = this.ViewModel.CloseWindow;
                }
            };
        }

        public FilterWindowViewModel ViewModel { get; private set; }
    }
}
