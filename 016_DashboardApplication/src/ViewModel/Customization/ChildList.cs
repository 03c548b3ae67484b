/*
 * Holds one selectable entry for a list in the customization views: a display text, a field string
 * and a selection flag. Setting any of them raises a change notification under its own property
 * name so bound controls refresh.
 */
using System.Windows;

namespace DashboardApplication.ViewModel.Customization
{
    public class ChildList : ViewModelBase
    {
        private string _displayText;
        public string DisplayText
        {
            get
            {
                return _displayText;
            }
            set
            {
                _displayText = value;
                // The notified name must match the property name exactly, or bindings will not
                // update.
                OnPropertyChanged("DisplayText");
            }
        }

        private string _field;
        public string Field
        {
            get
            {
                return _field;
            }
            set
            {
                _field = value;
                OnPropertyChanged("Field");
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }
}
