/*
 * Exposes the dashboard grid to its tool bar as one bindable property.
 */
#region Namespaces

using DashboardApplication.Modules.Controls;

#endregion

namespace DashboardApplication.ViewModel.ToolBars
{
    /// <summary>
    /// EJ Grid Tool Bar View Model
    /// </summary>
    public class EjGridToolBarViewModel : ViewModelBase
    {
        #region Private members

        DashboardEjGrid ejGrid;

        #endregion

        #region Public properties

        public DashboardEjGrid EjGrid
        {
            get
            {
                return this.ejGrid;
            }

            set
            {
                this.ejGrid = value;
                // Every assignment raises the notice, so the tool bar rebinds to the new grid.
                this.OnPropertyChanged("EjGrid");
            }
        }

        #endregion
    }
}
