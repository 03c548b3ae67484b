#region Namespaces

using DashboardApplication.Modules.Controls;

#endregion

namespace DashboardApplication.ViewModel.ToolBars
{
    /// <summary>
    /// Toolbar model that holds the tree map widget being configured and raises a change notice
    /// when it is replaced, so bound controls refresh.
    /// </summary>
    public class TreeMapToolBarViewModel : ViewModelBase
    {
        #region Private members

        /// <summary>
        /// The ej tree map
        /// </summary>
        DashboardEjTreeMap ejTreeMap;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the ej tree map.
        /// </summary>
        /// <value>
        /// The ej tree map.
        /// </value>
        public DashboardEjTreeMap EjTreeMap
        {
            get
            {
                return this.ejTreeMap;
            }

            set
            {
                this.ejTreeMap = value;
                this.OnPropertyChanged("EjTreeMap");
            }
        }

        #endregion

        #region Constructor

        #endregion
    }
}
