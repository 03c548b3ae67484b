using System.ComponentModel;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace DashboardApplication.Html.ModelClasses
{
    /// <summary>
    /// JSON Information for DateRangepicker.
    /// </summary>
    public class LocalizationInformation
    {
        /// <summary>
        /// Backing field for ApplyLabel property.
        /// </summary>
        string _applyLabel = Localization.ResourceWrapper.ApplyButton;

        /// <summary>
        /// Gets or sets whether the apply label for date range picker.
        /// </summary>
        [JsonProperty(PropertyName = "applyLabel")]
        [DefaultValue("Apply")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string ApplyLabel
        {
            // The field starts from the resource string, so the JSON carries the localized text;
            // the DefaultValue attribute is only designer metadata and does not set it.
            get
            {
                return _applyLabel;
            }

            // No check is made here, so a null value is kept and serialized as a JSON null.
            set
            {
                _applyLabel = value;
            }
        }

        /// <summary>
        /// Backing field for CancelLabel property.
        /// </summary>
        string _cancelLabel = Localization.ResourceWrapper.CancelButton;

        /// <summary>
        /// Gets or sets whether the Cancel label for date range picker.
        /// </summary>
        [JsonProperty(PropertyName = "cancelLabel")]
        [DefaultValue("Cancel")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string CancelLabel
        {
            // Like ApplyLabel, the starting value is the localized resource text, not the "Cancel"
            // named by DefaultValue.
            get
            {
                return _cancelLabel;
            }

            set
            {
                _cancelLabel = value;
            }
        }

        /// <summary>
        /// Backing field for FromLabel property.
        /// </summary>
        string _fromLabel = Localization.ResourceWrapper.FromLabelForDatepicker;

        /// <summary>
        /// Gets or sets whether the From label for date range picker.
        /// </summary>
        [JsonProperty(PropertyName = "fromLabel")]
        [DefaultValue("From")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string FromLabel
        {
            // The starting value comes from the resource file when the object is built, so it
            // follows the UI culture in effect at that time.
            get
            {
                return _fromLabel;
            }

            set
            {
                _fromLabel = value;
            }
        }

        /// <summary>
        /// Backing field for ToLabel property.
        /// </summary>
        string _toLabel = Localization.ResourceWrapper.ToLabelForDatepicker;

        /// <summary>
        /// Gets or sets whether the To label for date range picker.
        /// </summary>
        [JsonProperty(PropertyName = "toLabel")]
        [DefaultValue("To")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string ToLabel
        {
            // Setting this replaces the localized text for this instance only; the resource string
            // stays as it was.
            get
            {
                return _toLabel;
            }

            set
            {
                _toLabel = value;
            }
        }

        /// <summary>
        /// Backing field for CustonRangeLabel property.
        /// </summary>
        string _custom = Localization.ResourceWrapper.DatePicker_CustomText;

        /// <summary>
        /// Gets or sets whether the custom label for date range picker.
        /// </summary>
        [JsonProperty(PropertyName = "customRangeLabel")]
        [DefaultValue("Custom")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string CustomRangeLabel
        {
            // Serialized under the key "customRangeLabel", which differs from the property name.
            get
            {
                return _custom;
            }

            set
            {
                _custom = value;
            }
        }

        /// <summary>
        /// Backing field for Separator property.
        /// </summary>
        string _seperator = "-";

        /// <summary>
        /// Gets or sets whether the seperator label for date range picker.
        /// </summary>
        [JsonProperty(PropertyName = "seperator")]
        [DefaultValue("-")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Separator
        {
            // The backing field and the JSON key are both spelled "seperator"; the web view reads
            // that key, so renaming it would change the JSON.
            get
            {
                return _seperator;
            }

            set
            {
                _seperator = value;
            }
        }

        /// <summary>
        /// Backing field for DateFormat property.
        /// </summary>
        string _dateFormat = "dd/MM/yyyy";

        /// <summary>
        /// Gets or sets whether the format for date range picker.
        /// </summary>
        [JsonProperty(PropertyName = "format")]
        [DefaultValue("dd/MM/yyyy")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string DateFormat
        {
            // Serialized under the key "format", not "dateFormat". The value is a pattern string,
            // so "dd/MM/yyyy" shows 5 March 2024 as 05/03/2024.
            get
            {
                return _dateFormat;
            }

            set
            {
                _dateFormat = value;
            }
        }

        /// <summary>
        /// Backing field for DisplayFormat property.
        /// </summary>
        string _displayFormat = "dd/MM/yyyy";

        /// <summary>
        /// Gets or sets whether the display format for date range picker.
        /// </summary>
        [JsonProperty(PropertyName = "displayFormat")]
        [DefaultValue("dd/MM/yyyy")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string DisplayFormat
        {
            // Kept apart from DateFormat, so the shown text and the exchanged value can use
            // different patterns; both start out the same.
            get
            {
                return _displayFormat;
            }

            set
            {
                _displayFormat = value;
            }
        }

        /// <summary>
        /// Backing field for DaysOfWeek property.
        /// </summary>
        Collection<string> _daysOfWeek = new Collection<string>() { Localization.ResourceWrapper.DaysOfWeekSu, Localization.ResourceWrapper.DaysOfWeekMo, Localization.ResourceWrapper.DaysOfWeekTu, Localization.ResourceWrapper.DaysOfWeekWe, Localization.ResourceWrapper.DaysOfWeekTh, Localization.ResourceWrapper.DaysOfWeekFr, Localization.ResourceWrapper.DaysOfWeekSa };

        /// <summary>
        /// Gets or sets whether the Days of week name for date range picker.
        /// </summary>
        [JsonProperty(PropertyName = "daysOfWeek")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [DefaultValue(null)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Collection<string> DaysOfWeek
        {
            // Seven entries in week order, starting with Sunday at index 0, built from resource
            // strings when the object is created.
            get
            {
                return _daysOfWeek;
            }

            // The setter is private, so callers change names through the collection itself; adding
            // or removing entries changes the array length sent to the picker.
            private set
            {
                _daysOfWeek = value;
            }
        }

        /// <summary>
        /// Backing field for MonthNames property.
        /// </summary>
        Collection<string> _monthNames = new Collection<string>() { Localization.ResourceWrapper.MonthNamesJan, Localization.ResourceWrapper.MonthNamesFeb, Localization.ResourceWrapper.MonthNamesMar, Localization.ResourceWrapper.MonthNamesApr, Localization.ResourceWrapper.MonthNamesMay, Localization.ResourceWrapper.MonthNamesJun, Localization.ResourceWrapper.MonthNamesJul, Localization.ResourceWrapper.MonthNamesAug, Localization.ResourceWrapper.MonthNamesSep, Localization.ResourceWrapper.MonthNamesOct, Localization.ResourceWrapper.MonthNamesNov, Localization.ResourceWrapper.MonthNamesDec };

        /// <summary>
        /// Gets or sets whether the months name for date range picker.
        /// </summary>
        [JsonProperty(PropertyName = "montNames")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Collection<string> MonthNames
        {
            // Twelve entries, January at index 0 through December at index 11.
            get
            {
                return _monthNames;
            }

            // Serialized under the key "montNames"; the web view reads that exact spelling, so
            // changing it would change the JSON.
            private set
            {
                _monthNames = value;
            }
        }
    }
}
