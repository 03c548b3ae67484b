/*
 * Shows a grid's column alignment dialog on a view model built from that grid, which serves as the
 * bindings' data context. The window closes itself when the view model reports CloseWindow as
 * true.
 */
using System.ComponentModel;
using DashboardApplication.CustomControls;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel.GridCustomization;

namespace DashboardApplication.Views.GridCustomization
{
    /// <summary>
    /// The grid's column alignment dialog: the header and text alignment of each column.
    /// </summary>
    public partial class GridColumnTextAlignment : DDModalWindow
    {
        public GridColumnTextAlignment(DashboardEjGrid ejGrid)
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new GridColumnTextAlignmentViewModel(ejGrid);
            // The handler reads this.ViewModel, so the property must be assigned before
            // subscribing.
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        public GridColumnTextAlignmentViewModel ViewModel { get; private set; }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raising CloseWindow with a false value leaves the window open.
            if (e.PropertyName == "CloseWindow" && this.ViewModel.CloseWindow)
            {
                this.Close();
            }
        }
    }
}
