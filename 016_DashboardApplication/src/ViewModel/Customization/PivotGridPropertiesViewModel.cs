using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Class for PivotGrid properties customization window view model
    /// </summary>
    public class PivotGridPropertiesViewModel : ViewModelBase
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
            // Shows or hides the hierarchy options in the pivot grid properties window; the value
            // is not checked against the grid's data.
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
        /// Backing object for PivotGrid
        /// </summary>
        private DashboardPivotGrid _pivotGrid;
        /// <summary>
        /// Gets or sets Pivotgrid
        /// </summary>
        public DashboardPivotGrid PivotGrid
        {
            get
            {
                return _pivotGrid;
            }
            set
            {
                // Replacing the grid notifies the view so its bindings follow the new grid
                // instance.
                _pivotGrid = value;
                OnPropertyChanged("PivotGrid");
            }
        }
    }
}
