using System.ComponentModel;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication
{
    /// <summary>
    /// An entry of the widgets container: one widget of the dashboard with its name, the name the
    /// user sees, its type and its frame settings.
    /// </summary>
    public class ContainerItem : INotifyPropertyChanged
    {
        private string displayName;
        private bool isControlConfigured;
        private bool isInDisplayNameEditing;
        private bool isSelected;
        private bool showHeader = true;
        private string subControlType;
        private LabelSettings labelSettings;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Name of the widget, unique in its dashboard.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Control type of the widget, one of the ControlTypeConstants.
        /// </summary>
        public string ControlType { get; set; }

        /// <summary>
        /// Name of the dashboard the widget was copied from.
        /// </summary>
        public string ClonedFrom { get; set; }

        public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; this.OnPropertyChanged("DisplayName"); }
        }

        /// <summary>
        /// Sub type of the widget, such as the chart type.
        /// </summary>
        public string SubControlType
        {
            get { return this.subControlType; }
            set { this.subControlType = value; this.OnPropertyChanged("SubControlType"); }
        }

        public bool IsControlConfigured
        {
            get { return this.isControlConfigured; }
            set { this.isControlConfigured = value; this.OnPropertyChanged("IsControlConfigured"); }
        }

        public bool IsInDisplayNameEditing
        {
            get { return this.isInDisplayNameEditing; }
            set { this.isInDisplayNameEditing = value; this.OnPropertyChanged("IsInDisplayNameEditing"); }
        }

        public bool IsSelected
        {
            get { return this.isSelected; }
            set { this.isSelected = value; this.OnPropertyChanged("IsSelected"); }
        }

        public bool ShowHeader
        {
            get { return this.showHeader; }
            set { this.showHeader = value; this.OnPropertyChanged("ShowHeader"); }
        }

        /// <summary>
        /// Frame settings of the widget: title, description, borders, export options.
        /// </summary>
        public LabelSettings LabelSettings
        {
            get { return this.labelSettings; }
            set { this.labelSettings = value; this.OnPropertyChanged("LabelSettings"); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
