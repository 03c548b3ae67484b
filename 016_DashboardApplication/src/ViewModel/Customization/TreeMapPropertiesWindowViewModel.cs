using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Class for TreeMap properties customization window view model
    /// </summary>
    public class TreeMapPropertiesWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing object for ControlsContainer
        /// </summary>
        private DashboardControlsContainer _controlsContainer;
        /// <summary>
        /// Gets or sets ControlsContainer
        /// </summary>
        public DashboardControlsContainer ControlsContainer
        {
            get
            {
                return _controlsContainer;
            }
            set
            {
                _controlsContainer = value;
                OnPropertyChanged("ControlsContainer");
            }
        }

        /// <summary>
        /// Backing object for HierarchyVisibility
        /// </summary>
        private System.Windows.Visibility _hierarchyVisibility;
        /// <summary>
        /// Gets or sets HierarchyVisibility
        /// </summary>
        public System.Windows.Visibility HierarchyVisibility
        {
            // Shows or hides the hierarchy options in the tree map properties window.
            get
            {
                return _hierarchyVisibility;
            }
            set
            {
                _hierarchyVisibility = value;
                OnPropertyChanged("HierarchyVisibility");
            }
        }

        /// <summary>
        /// Backing object for EjTreeMap
        /// </summary>
        private DashboardEjTreeMap _ejTreeMap;
        /// <summary>
        /// Gets or sets EjTreeMap
        /// </summary>
        public DashboardEjTreeMap EjTreeMap
        {
            get
            {
                return _ejTreeMap;
            }
            set
            {
                // Replacing the tree map notifies the view so its bindings follow the new
                // instance.
                _ejTreeMap = value;
                OnPropertyChanged("EjTreeMap");
            }
        }
    }
}
