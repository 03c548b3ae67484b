/*
 * Exposes the dashboard card control to its tool bar as one bindable property.
 */
#region Namespaces

using DashboardApplication.Modules.Controls;

#endregion

namespace DashboardApplication.ViewModel.ToolBars
{
    public class EjCardToolBarViewModel : ViewModelBase
    {
        #region Private members

        DashboardEjCard ejCard;

        #endregion

        #region Public properties

        public DashboardEjCard EjCard
        {
            get
            {
                return this.ejCard;
            }

            set
            {
                this.ejCard = value;
                // Every assignment raises the notice, so the tool bar rebinds to the new card.
                this.OnPropertyChanged("EjCard");
            }
        }

        #endregion

        #region Constructors

        #endregion
    }
}
