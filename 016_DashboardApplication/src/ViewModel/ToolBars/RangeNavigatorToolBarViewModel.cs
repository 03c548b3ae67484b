#region Namespaces

using DashboardApplication.Modules.Controls;

#endregion

namespace DashboardApplication.ViewModel.ToolBars
{
    /// <summary>
    /// EJ Range Navigator View Model
    /// </summary>
    public class RangeNavigatorToolBarViewModel : ViewModelBase
    {
        #region Private members

        /// <summary>
        /// The ej range navigator
        /// </summary>
        DashboardEjRangeNavigator ejRangeNavigator;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the ej range navigator.
        /// </summary>
        /// <value>
        /// The ej range navigator.
        /// </value>
        public DashboardEjRangeNavigator EjRangeNavigator
        {
            // The getter returns the stored range navigator as it is, and the setter raises a
            // change notice so that bound toolbar controls refresh.
            get
            {
                return this.ejRangeNavigator;
            }

            set
            {
                this.ejRangeNavigator = value;
                this.OnPropertyChanged("EjRangeNavigator");
            }
        }

        #endregion

        #region Constructors

        #endregion
    }
}
