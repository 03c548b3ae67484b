/*
 * View models backing editable text items and the expression designer's value box. Every setter
 * stores the value and raises OnPropertyChanged with the property's name, even when the value is
 * unchanged, so those name strings must match the property names.
 */
using DashboardApplication.ViewModel;

namespace DashboardApplication.CustomControls.ViewModel
{
    public class EditableTextBoxItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Neither visibility field is set in this class, so both start at the Visibility default,
        /// Visible.
        /// </summary>
        private System.Windows.Visibility _editLabelVisibility;

        public System.Windows.Visibility EditLabelVisibility
        {
            get { return _editLabelVisibility; }
            set { _editLabelVisibility = value; OnPropertyChanged("EditLabelVisibility"); }
        }

        private System.Windows.Visibility _labelVisibility;

        public System.Windows.Visibility LabelVisibility
        {
            get { return _labelVisibility; }
            set { _labelVisibility = value; OnPropertyChanged("LabelVisibility"); }
        }
    }

    public class EditableTextItemViewModel : ViewModelBase
    {
        private System.Windows.Visibility _editLabelVisibility;
        private System.Windows.Visibility _labelVisibility;

        /// <summary>
        /// EditLabelVisibility starts Collapsed while LabelVisibility keeps the default, Visible.
        /// </summary>
        public EditableTextItemViewModel()
        {
            EditLabelVisibility = System.Windows.Visibility.Collapsed;
        }

        public System.Windows.Visibility EditLabelVisibility
        {
            get { return _editLabelVisibility; }
            set { _editLabelVisibility = value; OnPropertyChanged("EditLabelVisibility"); }
        }

        public System.Windows.Visibility LabelVisibility
        {
            get { return _labelVisibility; }
            set { _labelVisibility = value; OnPropertyChanged("LabelVisibility"); }
        }
    }

    #region Automated Report builder

    public class DesignViewExpressionsViewModel : ViewModelBase
    {
        private string _valueBoxText;
        /// <summary>
        /// ValueBoxPreviewKeyDownAction reads this text to allow at most one '.'; it stays null
        /// until first set, which blocks the period key.
        /// </summary>
        public string ValueBoxText
        {
            get { return _valueBoxText; }
            set { _valueBoxText = value; OnPropertyChanged("ValueBoxText"); }
        }
    }
    #endregion
}
