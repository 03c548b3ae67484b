/*
 * Exposes the dashboard check box to its tool bar as one bindable property.
 */
#region Namespaces

using DashboardApplication.Modules.Controls;

#endregion

namespace DashboardApplication.ViewModel.ToolBars
{
    public class CheckBoxToolBarViewModel : ViewModelBase
    {
        #region Private members

        /// <summary>
        /// The ej check box
        /// </summary>
        private DashboardEjCheckBox ejCheckBox;

        #endregion

        #region Public properties

        public DashboardEjCheckBox EjCheckBox
        {
            get
            {
                return this.ejCheckBox;
            }

            set
            {
                this.ejCheckBox = value;
                // Every assignment raises the notice, so the tool bar rebinds to the new check
                // box.
                this.OnPropertyChanged("EjCheckBox");
            }
        }

        #endregion

        #region Constructor

        #endregion
    }
}
