using System;
using System.ComponentModel;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// A value of a user filter's column, checked when the selected user or group may see it.
    /// </summary>
    public class FieldValue : INotifyPropertyChanged, ICloneable
    {
        private bool isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public string DisplayText { get; set; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
            }
        }

        public object Clone()
        {
            return new FieldValue { DisplayText = DisplayText, IsSelected = IsSelected };
        }
    }
}
