/*
 * Shows the preferences dialog over a new AppPreferencesViewModel that also serves as its data
 * context. It closes itself when that view model reports a CloseWindow change while CloseWindow is
 * true.
 */
using System.ComponentModel;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;

namespace DashboardApplication.Views
{
    /// <summary>
    /// The designer's preferences: defer update, tracing and the language of the designer.
    /// </summary>
    public partial class AppPreferences : DDModalWindow
    {
        public AppPreferences()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new AppPreferencesViewModel();
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        public AppPreferencesViewModel ViewModel { get; private set; }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Both parts must hold, so a CloseWindow notification that carries false leaves the
            // window open.
            if (e.PropertyName == "CloseWindow" && this.ViewModel.CloseWindow)
            {
                this.Close();
            }
        }
    }
}
