using System;
using System.ComponentModel;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// A user or group of the dashboard server, as the user filters and the preview list them.
    /// </summary>
    public class ServerInformation : INotifyPropertyChanged, ICloneable
    {
        private string displayName;
        private bool isSelected;
        private bool isSet;
        private bool isMultipleSelection;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Server id of the user, or the group name.
        /// </summary>
        public string Name { get; set; }

        public string UserName { get; set; }

        public string Email { get; set; }

        public string FullName { get; set; }

        public bool IsGroup { get; set; }

        public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; this.OnPropertyChanged("DisplayName"); }
        }

        public bool IsSelected
        {
            get { return this.isSelected; }
            set { this.isSelected = value; this.OnPropertyChanged("IsSelected"); }
        }

        /// <summary>
        /// Set when values are mapped to the user or group in the active user filter.
        /// </summary>
        public bool IsSet
        {
            get { return this.isSet; }
            set { this.isSet = value; this.OnPropertyChanged("IsSet"); }
        }

        public bool IsMultipleSelection
        {
            get { return this.isMultipleSelection; }
            set { this.isMultipleSelection = value; this.OnPropertyChanged("IsMultipleSelection"); }
        }

        public object Clone()
        {
            var clone = (ServerInformation)this.MemberwiseClone();
            clone.PropertyChanged = null;
            return clone;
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
