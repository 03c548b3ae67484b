/*
 * Backs a dialog for choosing a relative date filter from a unit in DateTypes, a period kind
 * (previous, current or next period, a counted range, or up to date), an optional anchor date and
 * a count. Unit and period choices arrive as localized strings through relay commands.
 * DateType_Changed and UpdateDisplayName rebuild the period labels and list from the unit and the
 * anchor flag, and PeriodTypeChanged maps the chosen label back to a DateInstance. Changes to the
 * count, instance or anchor date run CalculateDate through dependency property callbacks;
 * CalculateDate asks RelativeDateFiltration for the range and formats DateRangeDisplay. OK and
 * Cancel record IsApplyClick and then set IsFinished.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.Localization;
using DashboardApplication.Helpers;
using Syncfusion.Dashboard.Base.Filter;
using System.Collections.ObjectModel;
using System.Linq;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// Defines the <see cref="RelativeDateFilterViewModel" />
    /// </summary>
    public class RelativeDateFilterViewModel : ViewModelBase, ICloneable
    {
        #region Members
        /// <summary>
        /// Defines the _okBtn
        /// </summary>
        private RoutedUICommand _okBtn;

        /// <summary>
        /// Defines the _cancelBtn
        /// </summary>
        private RoutedUICommand _cancelBtn;

        /// <summary>
        /// Defines the _isFinished
        /// </summary>
        private bool _isFinished;

        /// <summary>
        /// Defines the _dateRangeDisplay
        /// </summary>
        private string _dateRangeDisplay = "*";

        /// <summary>
        /// Defines the _selectedDateType
        /// </summary>
        private string _selectedDateType;

        /// <summary>
        /// Defines the _displayName
        /// </summary>
        private string _displayName;

        /// <summary>
        /// Defines the LastCountProperty
        /// </summary>
        public static readonly DependencyProperty LastCountProperty =
                DependencyProperty.Register("LastCount", typeof(int), typeof(RelativeDateFilterViewModel),
                new PropertyMetadata(1, (obj, args) =>
                {
                    // Reruns CalculateDate when the count changes, so DateRangeDisplay follows the
                    // spin value. WPF calls this only when the new value differs from the old one,
                    // and the as-cast skips any object that is not this view model.
                    RelativeDateFilterViewModel viewModel = obj as RelativeDateFilterViewModel;
                    if (viewModel != null)
                        viewModel.CalculateDate();
                }));

        /// <summary>
        /// Defines the InstanceProperty
        /// </summary>
        public static readonly DependencyProperty InstanceProperty =
                DependencyProperty.Register("Instance", typeof(DateInstance), typeof(RelativeDateFilterViewModel),
                new PropertyMetadata(DateInstance.This, (obj, args) =>
                {
                    // Changing the instance recalculates the range. UpdateDisplayName and
                    // SetSelectedDateScheme both set Instance themselves, so one user action can
                    // run CalculateDate more than once.
                    RelativeDateFilterViewModel viewModel = obj as RelativeDateFilterViewModel;
                    if (viewModel != null)
                        viewModel.CalculateDate();
                }));

        /// <summary>
        /// Defines the UseAnchorDateProperty
        /// </summary>
        public static readonly DependencyProperty UseAnchorDateProperty =
                DependencyProperty.Register("UseAnchorDate", typeof(bool), typeof(RelativeDateFilterViewModel),
                new PropertyMetadata(false, (obj, args) =>
                {
                    // Toggling the anchor goes through DateType_Changed rather than only
                    // recalculating. The Current and Till labels switch between the This/Date
                    // wording and the Anchor wording, and the period list is rebuilt with the new
                    // labels.
                    RelativeDateFilterViewModel viewModel = obj as RelativeDateFilterViewModel;
                    if (viewModel != null)
                        viewModel.DateType_Changed(null);
                }));

        /// <summary>
        /// Defines the AnchorDateProperty
        /// </summary>
        public static readonly DependencyProperty AnchorDateProperty =
                DependencyProperty.Register("AnchorDate", typeof(DateTime), typeof(RelativeDateFilterViewModel),
                new PropertyMetadata(DateTime.Now, (obj, args) =>
                {
                    // The DateTime.Now default is read once, when the property is registered, so
                    // the constructor assigns AnchorDate again. Any assigned value that differs
                    // from the old one triggers CalculateDate.
                    RelativeDateFilterViewModel viewModel = obj as RelativeDateFilterViewModel;
                    if (viewModel != null)
                        viewModel.CalculateDate();
                }));

        /// <summary>
        /// Defines the _selectedDateSchema
        /// </summary>
        private string _selectedDateSchema;

        /// <summary>
        /// Defines the _previous
        /// </summary>
        private string _previous;

        /// <summary>
        /// Defines the _next
        /// </summary>
        private string _next;

        /// <summary>
        /// Defines the _current
        /// </summary>
        private string _current;

        /// <summary>
        /// Defines the _till
        /// </summary>
        private string _till;

        /// <summary>
        /// Defines the _dateTypes
        /// </summary>
        private Collection<string> _dateTypes;

        /// <summary>
        /// Defines the _periodTypes
        /// </summary>
        private ObservableCollection<string> _periodTypes;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="RelativeDateFilterViewModel"/> class.
        /// </summary>
        public RelativeDateFilterViewModel()
        {
            // DateTypeSelectionChange reruns DateType_Changed, PeriodTypeChange maps the chosen
            // scheme label to an Instance, and UpDownChange recalculates the range; each ignores
            // its argument.
            DateTypeSelectionChange = new RelayCommand(DateType_Changed);
            PeriodTypeChange = new RelayCommand(PeriodTypeChanged);
            UpDownChange = new RelayCommand(OnUpDown_Change);
            // These are the six unit labels. Every other method compares SelectedDateType with
            // these same resource strings by equality, so a unit added here also needs a branch in
            // UpdateDisplayName, CalculateDate, SetSelectedDateType and the RelativeDateFormat
            // getter.
            DateTypes = new Collection<string>
            {
            ResourceWrapper.RelationalSplitButtonHeaderTextYear,
            ResourceWrapper.RelationalSplitButtonHeaderTextQuarter,
            ResourceWrapper.RelationalSplitButtonHeaderTextMonth,
            ResourceWrapper.RelationalSplitButtonHeaderTextWeek,
            ResourceWrapper.RelationalSplitButtonHeaderTextDay,
            ResourceWrapper.RelationalSplitButtonHeaderTextHour, 
            };
            // _selectedDateType starts null, so the first unit, the Year text, is chosen here. If
            // no unit were set, no branch in CalculateDate would match and DateRangeDisplay would
            // stay "*".
            if (string.IsNullOrEmpty(this.SelectedDateType))
            {
                this.SelectedDateType = this.DateTypes.First();
            }
            // If the new value differs from the registration-time default, its callback runs
            // CalculateDate for the Year unit.
            AnchorDate = DateTime.Now;
            // This must run before PeriodTypes is filled below. The Previous, Current, Next and
            // Till texts start out null and are built here, so without this call the list would
            // hold null entries.
            DateType_Changed(null);

            // Replaces the list that DateType_Changed just built with the same entries in the same
            // order, TillText included, because the unit here is the Year text.
            PeriodTypes = new ObservableCollection<string>()
            {
            PreviousText,
            CurrentText,
            NextText,
            ResourceWrapper.RelationalSplitButtonHeaderTextLast,
            ResourceWrapper.RelationalSplitButtonHeaderTextNext,
            ResourceWrapper.RelationalSplitButtonHeaderTextPast, 
            ResourceWrapper.RelationalSplitButtonHeaderTextUpCome, 
            TillText,
            };
            // Instance is still the default This, so the current-period label is selected;
            // SetSelectedDateScheme inside DateType_Changed has already set the same value.
            this.SelectedDateScheme = CurrentText;
        }
        #endregion

        #region Methods

        /// <summary>
        /// The PeriodTypeChanged
        /// </summary>
        /// <param name="element">The element<see cref="object"/></param>
        public void PeriodTypeChanged(object element)
        {
            // A null or empty scheme leaves Instance and DisplayName unchanged.
            if (string.IsNullOrEmpty(this.SelectedDateScheme))
            {
                return;
            }
            // Matching uses Contains and the first hit wins, so the order of the tests matters.
            // Except for Day without an anchor, NextText is the Next resource text, a space and
            // the unit, so it contains the bare Next text. It must therefore be tested before the
            // ThisAndNext branch, or picking the next-period label would turn into a counted
            // range.
            if (this.SelectedDateScheme.Contains(PreviousText))
            {
                this.Instance = DateInstance.Previous;
                // Single-period choices clear DisplayName, which holds the plural unit shown
                // beside the count. The counted branches call UpdateDisplayName to fill it
                // instead.
                this.DisplayName = "";
            }
            else if (this.SelectedDateScheme.Contains(CurrentText))
            {
                this.Instance = DateInstance.This;
                this.DisplayName = "";
            }
            else if (this.SelectedDateScheme.Contains(NextText))
            {
                this.Instance = DateInstance.Next;
                this.DisplayName = "";
            }
            else if (this.SelectedDateScheme.Contains(ResourceWrapper.RelationalSplitButtonHeaderTextLast))
            {
                this.Instance = DateInstance.Last;
                // UpdateDisplayName sets the plural unit label, keeps it because Last is counted,
                // and recalculates with LastCount as the range.
                UpdateDisplayName();
            }
            else if (this.SelectedDateScheme.Contains(ResourceWrapper.RelationalSplitButtonHeaderTextNext))
            {
                // ThisAndNext is the counted "next N" choice and is distinct from the single Next
                // instance set above.
                this.Instance = DateInstance.ThisAndNext;
                UpdateDisplayName();
            }
            else if (this.SelectedDateScheme.Contains(TillText))
            {
                // Till is offered only for Year, Quarter, Month and Week, because DateType_Changed
                // leaves TillText out of the list for Day and Hour.
                this.Instance = DateInstance.Till;
                this.DisplayName = "";
            }
            else if (this.SelectedDateScheme.Contains(ResourceWrapper.RelationalSplitButtonHeaderTextPast))
            {
                this.Instance = DateInstance.Past;
                UpdateDisplayName();
            }
            else if (this.SelectedDateScheme.Contains(ResourceWrapper.RelationalSplitButtonHeaderTextUpCome))
            {
                this.Instance = DateInstance.Upcoming;
                UpdateDisplayName();
            }
        }

        /// <summary>
        /// Gets or sets the PeriodTypeChange
        /// </summary>
        public RelayCommand PeriodTypeChange { get; set; }

        /// <summary>
        /// Gets or sets the DateRangeDisplay
        /// </summary>
        public string DateRangeDisplay
        {
            get
            {
                // Holds "*" until CalculateDate finds a range. If the unit matches no branch
                // there, the previous text stays in place.
                return _dateRangeDisplay;
            }
            set
            {
                _dateRangeDisplay = value;
                OnPropertyChanged("DateRangeDisplay");
            }
        }

        /// <summary>
        /// Gets or sets the SelectedDateScheme
        /// </summary>
        public string SelectedDateScheme
        {
            get
            {
                return this._selectedDateSchema;
            }

            set
            {
                // This setter does not touch Instance. PeriodTypeChanged and SetSelectedDateScheme
                // are what keep the scheme and the instance in step.
                this._selectedDateSchema = value;
                this.OnPropertyChanged("SelectedDateScheme");
            }
        }

        /// <summary>
        /// Gets or sets the DisplayName
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }

            set
            {
                // Holds the plural unit label for counted periods and is empty otherwise.
                // UpdateDisplayName and PeriodTypeChanged keep that rule, and Clone copies the
                // value as is.
                this._displayName = value;
                this.OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Gets or sets the PreviousText
        /// </summary>
        public string PreviousText
        {
            get
            {
                // UpdateDisplayName rebuilds PreviousText, CurrentText, NextText and TillText from
                // the unit and the anchor flag. They serve both as list entries and as the keys
                // that PeriodTypeChanged and SetSelectedDateScheme match against.
                return this._previous;
            }

            set
            {
                this._previous = value;
                this.OnPropertyChanged("PreviousText");
            }
        }

        /// <summary>
        /// Gets or sets the NextText
        /// </summary>
        public string NextText
        {
            get
            {
                return this._next;
            }

            set
            {
                this._next = value;
                this.OnPropertyChanged("NextText");
            }
        }

        /// <summary>
        /// Gets or sets the CurrentText
        /// </summary>
        public string CurrentText
        {
            get
            {
                return this._current;
            }

            set
            {
                this._current = value;
                this.OnPropertyChanged("CurrentText");
            }
        }

        /// <summary>
        /// Gets or sets the TillText
        /// </summary>
        public string TillText
        {
            get
            {
                return this._till;
            }

            set
            {
                this._till = value;
                this.OnPropertyChanged("TillText");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsApplyClick
        /// </summary>
        public bool IsApplyClick { get; set; }

        /// <summary>
        /// Gets or sets the SelectedDateType
        /// </summary>
        public string SelectedDateType
        {
            get
            {
                return this._selectedDateType;
            }

            set
            {
                // Setting the unit alone does not refresh the labels or the range.
                // DateType_Changed must follow, through the command, SetSelectedDateType or
                // Refresh.
                this._selectedDateType = value;
                this.OnPropertyChanged("SelectedDateType");
            }
        }

        /// <summary>
        /// Gets or sets the DateTypes
        /// </summary>
        public Collection<string> DateTypes
        {
            get
            {
                return this._dateTypes;
            }

            // The list is fixed after construction, and only the constructor uses this private
            // setter.
            private set
            {
                this._dateTypes = value;
                this.OnPropertyChanged("DateTypes");
            }
        }

        /// <summary>
        /// Gets or sets the PeriodTypes
        /// </summary>
        public ObservableCollection<string> PeriodTypes
        {
            get
            {
                return this._periodTypes;
            }

            // DateType_Changed replaces the whole collection, so this notification is what tells
            // bindings that a new list is in place.
            private set
            {
                this._periodTypes = value;
                this.OnPropertyChanged("PeriodTypes");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsFinished
        /// </summary>
        public bool IsFinished
        {
            get
            {
                return _isFinished;
            }
            set
            {
                // CloseDialog sets this only after IsApplyClick has been recorded, so an observer
                // of IsFinished can read IsApplyClick to tell OK from Cancel.
                _isFinished = value;
                OnPropertyChanged("IsFinished");
            }
        }

        /// <summary>
        /// Gets or sets the LastCount
        /// </summary>
        public int LastCount
        {
            get
            {
                return (int)GetValue(LastCountProperty);
            }
            set
            {
                // SetValue runs the LastCount callback, which recalculates. The count affects the
                // range only while IsCounted(Instance) is true.
                SetValue(LastCountProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Instance
        /// </summary>
        public DateInstance Instance
        {
            get
            {
                return (DateInstance)GetValue(InstanceProperty);
            }
            set
            {
                SetValue(InstanceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether UseAnchorDate
        /// </summary>
        public bool UseAnchorDate
        {
            get
            {
                return (bool)GetValue(UseAnchorDateProperty);
            }
            set
            {
                SetValue(UseAnchorDateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the AnchorDate
        /// </summary>
        public DateTime AnchorDate
        {
            get
            {
                return (DateTime)GetValue(AnchorDateProperty);
            }
            set
            {
                SetValue(AnchorDateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the DateTypeSelectionChange
        /// </summary>
        public RelayCommand DateTypeSelectionChange { get; set; }

        /// <summary>
        /// Gets or sets the UpDownChange
        /// </summary>
        public RelayCommand UpDownChange { get; set; }

        /// <summary>
        /// Gets the OkButton
        /// </summary>
        public RoutedCommand OkButton
        {
            get
            {
                // The command is created on first access and stored, so repeated reads return the
                // same command object; CancelButton follows the same pattern.
                _okBtn = _okBtn ?? new RoutedUICommand("okBtn", ResourceWrapper.OkButton, typeof(RelativeDateFilterViewModel));
                return _okBtn;
            }
        }

        /// <summary>
        /// Gets the CancelButton
        /// </summary>
        public RoutedUICommand CancelButton
        {
            get
            {
                _cancelBtn = _cancelBtn ?? new RoutedUICommand("cancelBtn", ResourceWrapper.CancelButton, typeof(RelativeDateFilterViewModel));
                return _cancelBtn;
            }
        }

        /// <summary>
        /// The OnUpDown_Change
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        private void OnUpDown_Change(object sender)
        {
            // Reruns CalculateDate with the current property values; the sender is ignored.
            CalculateDate();
        }

        /// <summary>
        /// The DateType_Changed
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        private void DateType_Changed(object sender)
        {
            // Labels are refreshed first because the list below is built from PreviousText,
            // CurrentText, NextText and TillText. UpdateDisplayName also turns a Till instance
            // into This for Day and Hour before SetSelectedDateScheme reads Instance.
            UpdateDisplayName();
            // A fresh list of the seven entries offered for every unit, in display order.
            this.PeriodTypes = new ObservableCollection<string>()
            {
            PreviousText,
            CurrentText,
            NextText,
            ResourceWrapper.RelationalSplitButtonHeaderTextLast,
            ResourceWrapper.RelationalSplitButtonHeaderTextNext,
            ResourceWrapper.RelationalSplitButtonHeaderTextPast, 
            ResourceWrapper.RelationalSplitButtonHeaderTextUpCome, 
            };
            // Till is appended only for Year, Quarter, Month and Week. For example, switching from
            // Month with Till selected to Day drops the entry, and UpdateDisplayName has already
            // moved Instance to This.
            if (SelectedDateType != ResourceWrapper.RelationalSplitButtonHeaderTextDay && SelectedDateType != ResourceWrapper.RelationalSplitButtonHeaderTextHour)
            {
                this.PeriodTypes.Add(TillText);
            }
            // Reselects the label that matches the current Instance, because the label text may
            // have changed with the unit or the anchor flag. This runs UpdateDisplayName and
            // CalculateDate a second time.
            SetSelectedDateScheme(this.Instance);
        }

        /// <summary>
        /// The UpdateDisplayName
        /// </summary>
        private void UpdateDisplayName()
        {
            // Convert.ToString on a string returns the same string, so selectedType is the unit
            // text used to compose the labels below.
            var selectedType = Convert.ToString(this.SelectedDateType, CultureInfo.InvariantCulture);
            // Sets DisplayName to the plural form of the unit. It is cleared again further down
            // unless the instance is counted.
            if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextYear)
            {
                this.DisplayName = ResourceWrapper.RelationalSplitButtonHeaderTextYears;
            }
            else if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextQuarter)
            {
                this.DisplayName = ResourceWrapper.RelationalSplitButtonHeaderTextQuarters;
            }
            else if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextMonth)
            {
                this.DisplayName = ResourceWrapper.RelationalSplitButtonHeaderTextMonths;
            }
            else if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextWeek)
            {
                this.DisplayName = ResourceWrapper.RelationalSplitButtonHeaderTextWeeks;
            }
            else if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextDay)
            {
                this.DisplayName = ResourceWrapper.RelationalSplitButtonHeaderTextDays;
                // Day and Hour offer no Till entry, so a Till instance falls back to This, and the
                // Instance setter runs CalculateDate at once.
                if (this.Instance == DateInstance.Till)
                {
                    this.Instance = DateInstance.This;
                }
            }
            else if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextHour)
            {
                this.DisplayName = ResourceWrapper.RelationalSplitButtonHeaderTextHours;
                if (this.Instance == DateInstance.Till)
                {
                    this.Instance = DateInstance.This;
                }
            }
            // Only Day without an anchor gets the Yesterday, Today and Tomorrow labels. TillText
            // is left unchanged there because Till is not offered for Day.
            if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextDay && !this.UseAnchorDate)
            {
                this.PreviousText = ResourceWrapper.RelationalSplitButtonHeaderTextYesterday;
                this.CurrentText = ResourceWrapper.RelationalSplitButtonHeaderTextToday;
                this.NextText = ResourceWrapper.RelationalSplitButtonHeaderTextTomorrow;
            }
            else
            {
                // For example, with the Month text and UseAnchorDate false, PreviousText is the
                // Previous text, a space and the Month text. CurrentText is the This text plus the
                // unit, and TillText is the unit, the To text and the Date text.
                this.PreviousText = ResourceWrapper.RelationalSplitButtonHeaderTextPrevious + " " + selectedType;
                this.NextText = ResourceWrapper.RelationalSplitButtonHeaderTextNext + " " + selectedType;
                if (this.UseAnchorDate)
                {
                    this.CurrentText = ResourceWrapper.RelationalSplitButtonHeaderTextAnchor + " " + selectedType;
                    // With an anchor, the current-period and till labels refer to the anchor date,
                    // and TillText upper-cases the anchor word using invariant rules.
                    this.TillText = this.SelectedDateType + " " + ResourceWrapper.RelationalSplitButtonHeaderTextTo + " " + ResourceWrapper.RelationalSplitButtonHeaderTextAnchor.ToUpperInvariant();
                }
                else
                {
                    this.CurrentText = ResourceWrapper.RelationalSplitButtonHeaderTextThis + " " + selectedType;
                    this.TillText = this.SelectedDateType + " " + ResourceWrapper.RelationalSplitButtonHeaderTextTo + " " + ResourceWrapper.RelationalSplitButtonHeaderTextDate;
                }
            }

            // This is the same test as IsCounted: only counted instances keep the plural unit
            // label shown beside the count.
            if (this.Instance != DateInstance.Last && this.Instance != DateInstance.ThisAndNext && this.Instance != DateInstance.Past && this.Instance != DateInstance.Upcoming)
                this.DisplayName = "";

            // Every label refresh ends with a recalculation, so DateRangeDisplay reflects the unit
            // that was just processed.
            this.CalculateDate();
        }

        /// <summary>Whether the period is counted (Last, Next N, Past, Upcoming): it keeps the dialog's count as its range.</summary>
        internal static bool IsCounted(DateInstance instance)
        {
            // Counted instances use LastCount as the filter range and all others use 1. This
            // helper and the test in UpdateDisplayName must list the same four instances.
            return instance == DateInstance.Last || instance == DateInstance.ThisAndNext || instance == DateInstance.Past || instance == DateInstance.Upcoming;
        }

        /// <summary>
        /// The CalculateDate
        /// </summary>
        private void CalculateDate()
        {
            // The anchor date is passed as a round-trip ("o") string formatted with the invariant
            // culture, which keeps its full date, time and kind.
            RelativeDateFilter relativeDateFilter = new RelativeDateFilter
            {
                AnchorDate = this.AnchorDate.ToString("o",CultureInfo.InvariantCulture),
                UseAnchorDate = this.UseAnchorDate,
                Instance = this.Instance,
            };
            // For example, Instance Last with LastCount 3 sends Range 3, while Instance Previous
            // with LastCount 3 still sends Range 1.
            relativeDateFilter.Range = IsCounted(this.Instance) ? this.LastCount : 1;

            // Stays null if SelectedDateType matches none of the six unit texts, and then
            // DateRangeDisplay is left unchanged.
            DateRange range = null;
            RelativeDateFiltration filtration = new RelativeDateFiltration();

            // Each branch tags the filter with its RelativeDateFormat and calls the matching
            // filtration method with the MSAccess provider type. The Hour method is called
            // statically, and the others use the instance created above.
            if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextYear)
            {
                relativeDateFilter.RelativeDateFormatType = RelativeDateFormat.Year;
                range = filtration.FilterRelativeDateByYear(relativeDateFilter, ConnectionProviderType.MSAccess);
            }
            else if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextQuarter)
            {
                relativeDateFilter.RelativeDateFormatType = RelativeDateFormat.Quarter;
                range = filtration.FilterRelativeDateByQuarter(relativeDateFilter, ConnectionProviderType.MSAccess);
            }
            else if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextMonth)
            {
                relativeDateFilter.RelativeDateFormatType = RelativeDateFormat.Month;
                range = filtration.FilterRelativeDateByMonth(relativeDateFilter, ConnectionProviderType.MSAccess);
            }
            else if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextWeek)
            {
                relativeDateFilter.RelativeDateFormatType = RelativeDateFormat.Week;
                range = filtration.FilterRelativeDateByWeek(relativeDateFilter, ConnectionProviderType.MSAccess);
            }
            else if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextDay)
            {
                relativeDateFilter.RelativeDateFormatType = RelativeDateFormat.Day;
                range = filtration.FilterRelativeDateByDay(relativeDateFilter, ConnectionProviderType.MSAccess);
            }
            else if (this.SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextHour)
            {
                relativeDateFilter.RelativeDateFormatType = RelativeDateFormat.Hour;
                range = RelativeDateFiltration.FilterRelativeDateByHour(relativeDateFilter, ConnectionProviderType.MSAccess);
            }
            // There are three display forms. A single day shows its start date. Hour shows the
            // start and end with the short date and short time patterns joined by the To text.
            // Every other case shows the start and end dates joined by the To text.
            if (range != null)
            {
                // Day combined with a counted or Till instance does not match here and falls
                // through to the start-to-end form.
                if (relativeDateFilter.RelativeDateFormatType == RelativeDateFormat.Day && (relativeDateFilter.Instance == DateInstance.Previous || relativeDateFilter.Instance == DateInstance.This || relativeDateFilter.Instance == DateInstance.Next))
                {
                    // Start and End come back as strings and are parsed with the invariant
                    // culture. The pattern comes from the current culture, while the invariant
                    // culture is passed as the formatter.
                    this.DateRangeDisplay = DateTime.Parse(range.Start, CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.InvariantCulture);
                }
                else if (relativeDateFilter.RelativeDateFormatType == RelativeDateFormat.Hour)
                    this.DateRangeDisplay = DateTime.Parse(range.Start, CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern, CultureInfo.InvariantCulture) + " " + ResourceWrapper.RelationalSplitButtonHeaderTextTo + " " + DateTime.Parse(range.End, CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern, CultureInfo.InvariantCulture);
                else
                    this.DateRangeDisplay = DateTime.Parse(range.Start, CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.InvariantCulture) + " " + ResourceWrapper.RelationalSplitButtonHeaderTextTo + " " + DateTime.Parse(range.End,CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The CloseDialog
        /// </summary>
        private void CloseDialog()
        {
            // Setting IsFinished raises its change notification, and both callers set IsApplyClick
            // first so that value is final when observers react.
            IsFinished = true;
        }

        /// <summary>
        /// The Cancel_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="ExecutedRoutedEventArgs"/></param>
        internal void Cancel_Click(object sender, ExecutedRoutedEventArgs e)
        {
            // Cancel records that nothing is applied before closing; OK_Click differs only in
            // setting true.
            IsApplyClick = false;
            CloseDialog();
        }

        /// <summary>
        /// The OK_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="ExecutedRoutedEventArgs"/></param>
        internal void OK_Click(object sender, ExecutedRoutedEventArgs e)
        {
            IsApplyClick = true;
            CloseDialog();
        }

        /// <summary>
        /// The Refresh
        /// </summary>
        public void Refresh()
        {
            // Rebuilds the labels, the period list, the selected scheme and the range from the
            // current unit, anchor flag and instance, for use after these were set directly.
            this.DateType_Changed(null);
        }

        /// <summary>
        /// The SetSelectedDateScheme
        /// </summary>
        /// <param name="instance">The instance<see cref="DateInstance"/></param>
        public void SetSelectedDateScheme(DateInstance instance)
        {
            // Instance is set before the labels are rebuilt so UpdateDisplayName decides
            // DisplayName for the new instance. The switch then picks the label from the
            // parameter, and counted kinds use the bare resource text rather than a composed
            // label.
            this.Instance = instance;
            UpdateDisplayName();
            switch (instance)
            {
                case DateInstance.Previous:
                    this.SelectedDateScheme = this.PreviousText;
                    break;
                case DateInstance.This:
                    this.SelectedDateScheme = this.CurrentText;
                    break;
                case DateInstance.Next:
                    this.SelectedDateScheme = this.NextText;
                    break;
                case DateInstance.Till:
                    this.SelectedDateScheme = this.TillText;
                    break;
                case DateInstance.Last:
                    this.SelectedDateScheme = ResourceWrapper.RelationalSplitButtonHeaderTextLast;
                    break;
                case DateInstance.ThisAndNext:
                    this.SelectedDateScheme = ResourceWrapper.RelationalSplitButtonHeaderTextNext;
                    break;
                case DateInstance.Past:
                    this.SelectedDateScheme = ResourceWrapper.RelationalSplitButtonHeaderTextPast;
                    break;
                case DateInstance.Upcoming:
                    this.SelectedDateScheme = ResourceWrapper.RelationalSplitButtonHeaderTextUpCome;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The SetSelectedDateType
        /// </summary>
        /// <param name="format">The format<see cref="RelativeDateFormat"/></param>
        public void SetSelectedDateType(RelativeDateFormat format)
        {
            // Maps the enum to its unit text. None or any other value leaves SelectedDateType
            // unchanged, but DateType_Changed still runs below.
            switch (format)
            {
                case RelativeDateFormat.Year:
                    this.SelectedDateType = ResourceWrapper.RelationalSplitButtonHeaderTextYear;
                    break;
                case RelativeDateFormat.Quarter:
                    this.SelectedDateType = ResourceWrapper.RelationalSplitButtonHeaderTextQuarter;
                    break;
                case RelativeDateFormat.Month:
                    this.SelectedDateType = ResourceWrapper.RelationalSplitButtonHeaderTextMonth;
                    break;
                case RelativeDateFormat.Week:
                    this.SelectedDateType = ResourceWrapper.RelationalSplitButtonHeaderTextWeek;
                    break;
                case RelativeDateFormat.Day:
                    this.SelectedDateType = ResourceWrapper.RelationalSplitButtonHeaderTextDay;
                    break;
                case RelativeDateFormat.Hour:
                    this.SelectedDateType = ResourceWrapper.RelationalSplitButtonHeaderTextHour;
                    break;
                default:
                    break;
            }
            // This call is needed because the SelectedDateType setter alone does not rebuild the
            // labels or recalculate.
            DateType_Changed(null);
        }

        /// <summary>
        /// Gets the RelativeDateFormat
        /// </summary>
        public RelativeDateFormat RelativeDateFormat
        {
            get
            {
                // The reverse of SetSelectedDateType: returns None when SelectedDateType is null
                // or matches no unit text.
                RelativeDateFormat format = RelativeDateFormat.None;
                if (SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextYear)
                {
                    format = RelativeDateFormat.Year;
                }
                else if (SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextQuarter)
                {
                    format = RelativeDateFormat.Quarter;
                }
                else if (SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextMonth)
                {
                    format = RelativeDateFormat.Month;
                }
                else if (SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextWeek)
                {
                    format = RelativeDateFormat.Week;
                }
                else if (SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextDay)
                {
                    format = RelativeDateFormat.Day;
                }
                else if (SelectedDateType == ResourceWrapper.RelationalSplitButtonHeaderTextHour)
                {
                    format = RelativeDateFormat.Hour;
                }
                return format;
            }
        }

        /// <summary>
        /// The Clone
        /// </summary>
        /// <returns>The <see cref="object"/></returns>
        public object Clone()
        {
            // The new object's constructor has already applied the Year defaults, and the
            // initializer setters then run in order. AnchorDate, LastCount and Instance each
            // recalculate against that unit when their values differ. SelectedDateType then
            // changes the unit without a refresh, and UseAnchorDate reruns DateType_Changed only
            // if it becomes true. This object's labels, DisplayName and DateRangeDisplay then
            // overwrite what those steps built. PeriodTypes and SelectedDateScheme are not copied.
            return new RelativeDateFilterViewModel
            {
                AnchorDate = this.AnchorDate,
                LastCount = this.LastCount,
                Instance = this.Instance,
                SelectedDateType = this.SelectedDateType,
                UseAnchorDate = this.UseAnchorDate,
                DisplayName = this.DisplayName,
                DateRangeDisplay = this.DateRangeDisplay,
                CurrentText = this.CurrentText,
                PreviousText = this.PreviousText,
                NextText = this.NextText,
                TillText = this.TillText
            };
        }
        #endregion
    }
}
