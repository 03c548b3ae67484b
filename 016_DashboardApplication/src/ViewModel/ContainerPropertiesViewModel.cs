using DashboardApplication.DesignLayout;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// View model of the widget frame properties panel: the container whose title, alignment,
    /// colours, borders and export options the panel edits.
    /// </summary>
    public class ContainerPropertiesViewModel : ViewModelBase
    {
        private DashboardControlsContainer _controlsContainer;

        public DashboardControlsContainer ControlsContainer
        {
            get { return _controlsContainer; }
            set { _controlsContainer = value; OnPropertyChanged("ControlsContainer"); }
        }
    }
}
