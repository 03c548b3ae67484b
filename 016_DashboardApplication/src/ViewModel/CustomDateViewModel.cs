using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using DashboardApplication.Helpers;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// The custom date window of a date field: a standard date pattern of the culture or a format
    /// typed by the user, shown as it formats today, and the fiscal year format.
    /// </summary>
    public class CustomDateViewModel : ViewModelBase
    {
        private string customDateFormat;

        private string selectedCustomTypeDisplayTextInfo;

        private string validationMessage;

        private bool isFinished;

        public CustomDateViewModel()
        {
            this.StandardDateFormats = new ObservableCollection<string>(CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns().Distinct());
            this.IsCustomDateEnabled = true;
            this.FiscalDateEnabled = true;
            this.ApplyCommand = new RelayCommand(parameter => this.Finish(true));
            this.CancelCommand = new RelayCommand(parameter => this.Finish(false));
        }

        /// <summary>The date patterns of the current culture.</summary>
        public ObservableCollection<string> StandardDateFormats { get; private set; }

        /// <summary>The standard pattern chosen, which becomes the custom format.</summary>
        public string selectedStandardDateFormats
        {
            get
            {
                return this.SelectedCustomType;
            }

            set
            {
                this.SelectedCustomType = value;
                this.CustomDateFormat = value;
                this.OnPropertyChanged("selectedStandardDateFormats");
            }
        }

        /// <summary>The name of the chosen kind of custom date.</summary>
        public string SelectedCustomType { get; set; }

        /// <summary>The format typed or chosen; today formatted with it is shown beside it.</summary>
        public string CustomDateFormat
        {
            get
            {
                return this.customDateFormat;
            }

            set
            {
                this.customDateFormat = value;
                this.OnPropertyChanged("CustomDateFormat");
                this.ValidateFormat();
            }
        }

        /// <summary>Today as the format shows it.</summary>
        public string SelectedCustomTypeDisplayTextInfo
        {
            get
            {
                return this.selectedCustomTypeDisplayTextInfo;
            }

            set
            {
                this.selectedCustomTypeDisplayTextInfo = value;
                this.OnPropertyChanged("SelectedCustomTypeDisplayTextInfo");
            }
        }

        /// <summary>Why the typed format cannot be used, or empty.</summary>
        public string ValidationMessage
        {
            get
            {
                return this.validationMessage;
            }

            private set
            {
                this.validationMessage = value;
                this.OnPropertyChanged("ValidationMessage");
            }
        }

        /// <summary>The display mode the field had when the window opened.</summary>
        public CustomDateTimeDisplayMode SelectedModeType { get; set; }

        public FiscalFormat SelectedFiscalYear { get; set; }

        public bool IsCustomDateEnabled { get; set; }

        public bool FiscalDateEnabled { get; set; }

        /// <summary>True when no custom format was given, so the field keeps its date format.</summary>
        public bool isDefaultDateFormat
        {
            get { return string.IsNullOrWhiteSpace(this.CustomDateFormat) || !string.IsNullOrEmpty(this.ValidationMessage); }
        }

        /// <summary>True when the window was closed with Apply.</summary>
        public bool IsApplyClick { get; private set; }

        public bool IsFinished
        {
            get
            {
                return this.isFinished;
            }

            private set
            {
                this.isFinished = value;
                this.OnPropertyChanged("IsFinished");
            }
        }

        public RelayCommand ApplyCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }

        private void ValidateFormat()
        {
            if (string.IsNullOrWhiteSpace(this.customDateFormat))
            {
                this.ValidationMessage = string.Empty;
                this.SelectedCustomTypeDisplayTextInfo = string.Empty;
                return;
            }

            try
            {
                this.SelectedCustomTypeDisplayTextInfo = DateTime.Now.ToString(this.customDateFormat, CultureInfo.CurrentCulture);
                this.ValidationMessage = string.Empty;
            }
            catch (FormatException exception)
            {
                this.SelectedCustomTypeDisplayTextInfo = string.Empty;
                this.ValidationMessage = exception.Message;
            }
        }

        private void Finish(bool apply)
        {
            this.IsApplyClick = apply;
            this.IsFinished = true;
        }
    }
}
