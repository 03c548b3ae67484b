/*
 * Holds the state behind a custom-widget property panel: a DashboardCustomWidget, a list of
 * Functionalities groups and a DashboardControlsContainer. Each setter stores the value as given
 * and raises OnPropertyChanged with the property's name so bound views refresh. No value is
 * checked or created here, so all three start null until a caller assigns them.
 */
using System.Collections.Generic;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.DashboardControls.PropertyWindow.ViewModel
{
    public class CustomWidgetsPropertiesViewModel : ViewModelBase
    {
        private DashboardCustomWidget _customWidget;

        public DashboardCustomWidget CustomWidget
        {
            get { return this._customWidget; }
            set { this._customWidget = value; OnPropertyChanged("CustomWidget"); }
        }

        private List<Functionalities> _customGroupCollection;

        public List<Functionalities> CustomGroupCollection
        {
            get { return this._customGroupCollection; }
            set { this._customGroupCollection = value; OnPropertyChanged("CustomGroupCollection"); }
        }

        private DashboardControlsContainer _controlsContainer = null;
        public DashboardControlsContainer ControlsContainer
        {
            get
            {
                return this._controlsContainer;
            }
            set
            {
                this._controlsContainer = value;
                OnPropertyChanged("ControlsContainer");
            }
        }
    }
}
