/*
 * Exposes the dashboard filter combo box to its tool bar as one bindable property.
 */
#region Namespaces

using DashboardApplication.Modules.Controls;

#endregion

namespace DashboardApplication.ViewModel.ToolBars
{
    public class GlobalFilterToolBarViewModel : ViewModelBase
    {
        #region Private members

        DashboardEjFilterComboBox ejComboBox;

        #endregion

        #region Public properties

        public DashboardEjFilterComboBox EjComboBox
        {
            get
            {
                return this.ejComboBox;
            }

            set
            {
                this.ejComboBox = value;
                // Every assignment raises the notice, so the tool bar rebinds to the new combo
                // box.
                this.OnPropertyChanged("EjComboBox");
            }
        }

        #endregion

        #region Constructors

        #endregion
    }
}
