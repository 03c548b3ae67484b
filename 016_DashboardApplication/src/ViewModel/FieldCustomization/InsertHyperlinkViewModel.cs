/*
 * Holds the state of a dialog that asks for a hyperlink URL and a target from two localized
 * choices. OK and Cancel share one handler, which tells them apart by the command parameter,
 * records the choice in IsSave and sets IsClose. When OK is pressed with a blank URL, it sets
 * ErrorMessage instead and keeps the dialog open.
 */
using System.Collections.ObjectModel;
using System.Security.Permissions;
using System.Windows;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;

namespace DashboardApplication.ViewModel.FieldCustomization
{
    public class InsertHyperlinkViewModel : ViewModelBase
    {
        #region Variables

        private string _errorText;
        private bool _isClose;
        private string _selectedTarget;
        private Collection<string> _targets;
        private string _url;
        private Visibility _showError = Visibility.Collapsed;
        #endregion

        public InsertHyperlinkViewModel()
        {
            OkCommand = new RelayCommand(On_ButtonClick);
            CancelCommand = new RelayCommand(On_ButtonClick);
            // Targets holds exactly the two localized labels, and the new-tab label is
            // preselected, so a target is chosen from the start.
            Targets = new Collection<string>() {
                ResourceWrapper.LabelRichTextNewTab,
                ResourceWrapper.LabelRichTextNewSameWindow
            };
            SelectedTarget = ResourceWrapper.LabelRichTextNewTab;
        }

        #region Commands

        public RelayCommand CancelCommand
        {
            get;
            set;
        }

        /// <summary>
        /// A message with visible text also shows the error area; null, empty or whitespace hides
        /// it.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _errorText;
            }
            set
            {
                _errorText = value;
                ShowError = !string.IsNullOrWhiteSpace(value) ? Visibility.Visible : Visibility.Collapsed;
                OnPropertyChanged("ErrorMessage");
            }
        }

        public bool IsClose
        {
            get { return _isClose; }
            set
            {
                _isClose = value;
                OnPropertyChanged("IsClose");
            }
        }

        /// <summary>
        /// Records whether the last click was OK; it stays true when OK was refused because the URL
        /// was blank.
        /// </summary>
        public bool IsSave
        {
            get;
            private set;
        }

        public RelayCommand OkCommand
        {
            get;
            set;
        }

        public string SelectedTarget
        {
            get { return _selectedTarget; }
            set
            {
                _selectedTarget = value;
                OnPropertyChanged("SelectedTarget");
            }
        }

        public Visibility ShowError
        {
            get { return _showError; }
            set
            {
                _showError = value;
                OnPropertyChanged("ShowError");
            }
        }

        public Collection<string> Targets
        {
            get { return _targets; }
            private set
            {
                _targets = value;
                OnPropertyChanged("Targets");
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
                OnPropertyChanged("Url");
            }
        }

        #endregion

        private void On_ButtonClick(object sender)
        {
            // The parameter is cast to string, so only the literal "OkButton" counts as OK; any
            // other string or null means cancel, which always closes.
            IsSave = (string)sender == "OkButton";
            // A URL of only whitespace counts as empty, so it shows the error instead of closing.
            if (IsSave && string.IsNullOrWhiteSpace(Url))
            {
                ErrorMessage = ResourceWrapper.LabelRichTextErrorEmpty;
                return;
            }
            IsClose = true;
        }
    }
}
