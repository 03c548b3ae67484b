using System.Collections.ObjectModel;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// A parameter of a linked dashboard in the linking settings: the master widget and field
    /// that give its value.
    /// </summary>
    public class MasterControlParameterClass : ViewModelBase
    {
        private Collection<ControlDissemination> selectedSourceWidgets;
        private Collection<SchemaInfo> selectedSourceFields;
        private ControlDissemination selectedSourceWidget;
        private SchemaInfo selectedSourceField;

        /// <summary>
        /// The dimension of the linked dashboard that the parameter filters.
        /// </summary>
        public string MasterDimensionName { get; set; }

        /// <summary>
        /// The master widgets that can give the value.
        /// </summary>
        public Collection<ControlDissemination> SelectedSourceWidgets
        {
            get { return this.selectedSourceWidgets; }
            set { this.selectedSourceWidgets = value; this.OnPropertyChanged("SelectedSourceWidgets"); }
        }

        /// <summary>
        /// The fields of the chosen master widget that can give the value.
        /// </summary>
        public Collection<SchemaInfo> SelectedSourceFields
        {
            get { return this.selectedSourceFields; }
            set { this.selectedSourceFields = value; this.OnPropertyChanged("SelectedSourceFields"); }
        }

        public ControlDissemination SelectedSourceWidget
        {
            get { return this.selectedSourceWidget; }
            set { this.selectedSourceWidget = value; this.OnPropertyChanged("SelectedSourceWidget"); }
        }

        public SchemaInfo SelectedSourceField
        {
            get { return this.selectedSourceField; }
            set { this.selectedSourceField = value; this.OnPropertyChanged("SelectedSourceField"); }
        }
    }
}
