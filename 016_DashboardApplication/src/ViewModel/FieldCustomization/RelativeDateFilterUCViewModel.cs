/*
 * Builds and edits the list of relative date filters kept on a schema column for a dialog.
 * Assigning SelectedSchema copies the column's stored items into FinalDateCollection and
 * regenerates their display text. The user picks a type (SelectedType), an instance word
 * (SelectedDateInstance) and either a RangeCount or a named custom start and end. The relay
 * commands then add, update, edit, delete or reorder list entries. Display strings from
 * ResourceWrapper are mapped to DateInstance and RelativeDateFormat by GetDateInstance and
 * GetDateType, and mapped back by SetSelectedDateInstanceString and SetSelectedDateTypeString.
 * Apply replaces the schema's RelativeDateItems with the list and sets Saved; apply and cancel
 * both set IsFinished.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using RelativeDateFormat = Syncfusion.Dashboard.Base.Data.RelativeDateFormat;

namespace DashboardApplication.ViewModel.FieldCustomization
{
    /// <summary>
    /// State lives in two kinds of members: plain fields that raise OnPropertyChanged, and the
    /// registered dependency properties FinalDateCollection, RangeCount, SelectedDateInstance and
    /// SelectedType, whose change callbacks keep IsCustomRange and DateInstances in step with the
    /// user's choices.
    /// </summary>
    public class RelativeDateFilterUCViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Created on the first read of OkButton and reused on later reads; OK_Click is the handler
        /// with the matching signature.
        /// </summary>
        private RoutedUICommand _okBtn;

        /// <summary>
        /// Created on the first read of CancelButton and reused on later reads; Cancel_Click is the
        /// handler with the matching signature.
        /// </summary>
        private RoutedUICommand _cancelBtn;

        /// <summary>
        /// Set to true by CloseDialog on both apply and cancel; nothing here sets it back to false.
        /// </summary>
        private bool _isFinished;

        /// <summary>
        /// Becomes true only through AddRelativeDateItems, which is reached from the apply handler.
        /// </summary>
        private bool _saved;

        /// <summary>
        /// Follows SelectedDateInstance through its change callback: true exactly when the custom
        /// range text is selected, though Edit also writes it directly.
        /// </summary>
        private bool _isCustomRange;

        /// <summary>
        /// Starts true; Edit sets it to false, and both a successful Update and Discard set it back
        /// to true.
        /// </summary>
        private bool _isAddMode = true;

        /// <summary>
        /// Name of a custom range; Add and Update store it as the item's DisplayText, and it must
        /// be unique among the list's display texts.
        /// </summary>
        private string _termName;

        /// <summary>
        /// Kept as text. It is parsed only during validation and is stored unparsed in
        /// RelativeDateFilter.StartDate.
        /// </summary>
        private string _startDate;

        private string _endDate;

        /// <summary>
        /// Replaced with a new builder on every GenerateDisplayText call, so it holds only the most
        /// recently generated text.
        /// </summary>
        public StringBuilder TextBuilder;

        /// <summary>
        /// The list item the edit, update, delete and move commands act on; loading also uses it as
        /// a working slot for each item it builds.
        /// </summary>
        private RelativeDateInfo _selectedDate;

        /// <summary>
        /// The column whose RelativeDateItems are loaded on assignment and overwritten on apply;
        /// its UniqueColumnName is copied into every new filter.
        /// </summary>
        private SchemaInfo _selectedSchema;

        private string _errorMessage;

        /// <summary>
        /// Hidden at start; each command handler collapses it first, and only failed checks make it
        /// visible.
        /// </summary>
        private Visibility _showError = Visibility.Collapsed;

        /// <summary>
        /// Fixed list of ten type strings set once in the constructor.
        /// </summary>
        private Collection<string> _dateTypes;

        /// <summary>
        /// Replaced as a whole list when SelectedType changes, so bound lists see a new instance
        /// rather than edits to the old one.
        /// </summary>
        private Collection<string> _dateInstances;

        #endregion Fields

        #region constructor

        /// <summary>
        /// The order matters: DateTypes is filled, then the instance list is built from the default
        /// SelectedType, and FinalDateCollection is created last but before any SelectedSchema
        /// assignment can add to it.
        /// </summary>
        public RelativeDateFilterUCViewModel()
        {
            // Each handler takes the command parameter as its sender argument, and none of them
            // reads it.
            AddButton = new RelayCommand(AddBtn_Click);
            UpdateButton = new RelayCommand(UpdateBtn_Click);
            DiscardButton = new RelayCommand(DiscardBtn_Click);
            EditButton = new RelayCommand(EditBtn_Click);
            DeleteButton = new RelayCommand(DeleteBtn_Click);
            MoveUpButton = new RelayCommand(MoveUpBtn_Click);
            MoveDownButton = new RelayCommand(MoveDownBtn_Click);

            // The first six entries are period types and the last four are to-date types, which
            // GetDateInstance treats as XMonthToDate whatever instance is chosen.
            DateTypes = new Collection<string>
            {
                ResourceWrapper.RelationalSplitButtonTextBoxYear, //Year
                ResourceWrapper.RelationalSplitButtonTextBoxQuarter, //Quarter
                ResourceWrapper.RelationalSplitButtonTextBoxMonth, //Month
                ResourceWrapper.RelationalSplitButtonTextBoxWeek, //Week
                ResourceWrapper.RelationalSplitButtonTextBoxDay, //Day
                ResourceWrapper.RelationalSplitButtonTextBoxHour, //Hour
                ResourceWrapper.RelationalSplitButtonHeaderTextYearToDate, //Year to Date
                ResourceWrapper.RelationalSplitButtonHeaderTextQuarterToDate, //Quarter to Date
                ResourceWrapper.RelationalSplitButtonHeaderTextMonthToDate, //Month to Date
                ResourceWrapper.RelationalSplitButtonHeaderTextWeekToDate//Week to Date
            };

            // SelectedType still holds its registered default, the Year text, which is not Day, so
            // this builds the This/Previous/Upcoming list; the default instance Last is not among
            // the swapped words and stays selected.
            UpdatedDateInstanceCollection();

            // Must exist before SelectedSchema is set, because SetRelativeDateCollection adds
            // loaded items straight into it.
            FinalDateCollection = new ObservableCollection<RelativeDateInfo>();
        }

        #endregion constructor

        #region str helper methods

        /// <summary>
        /// Called after a custom add or update, on Discard, and by the SelectedDateInstance
        /// callback whenever the selection is not the custom range.
        /// </summary>
        private void ResetCustomRelativeDates()
        {
            TermName = null;
            StartDate = null;
            EndDate = null;
        }

        /// <summary>
        /// Sets ErrorMessage and shows the error on failure. A range needs both dates, so an
        /// empty start or end date is rejected before the conversions below.
        /// </summary>
        private bool ValidateCustomRelativeDates()
        {
            // The checks run in order and stop at the first failure, so only one message shows at
            // a time: name first, then the two dates, then their order.
            if (string.IsNullOrEmpty(TermName))
            {
                ErrorMessage = "Relative range name should not be empty.";
                ShowError = Visibility.Visible;
                return false;
            }
            else if (string.IsNullOrEmpty(StartDate) || string.IsNullOrEmpty(EndDate))
            {
                ErrorMessage = "Start and End date value should not be empty.";
                ShowError = Visibility.Visible;
                return false;
            }
            // Dates are parsed with the invariant culture, so the text must be in an
            // invariant-readable form.
            DateTime tempStartDate = Convert.ToDateTime(StartDate, CultureInfo.InvariantCulture);
            DateTime tempEndDate = Convert.ToDateTime(EndDate, CultureInfo.InvariantCulture);
            // Compare returns a positive value only when the start is later than the end, so equal
            // start and end dates pass.
            if (DateTime.Compare(tempStartDate, tempEndDate) > 0)
            {
                ErrorMessage = "Start date should be lesser than the End date.";
                ShowError = Visibility.Visible;
                return false;
            }
            return true;
        }

        #endregion str helper methods

        #region Property

        /// <summary>
        /// Raises no change notification, unlike the other properties; it is only read back, never
        /// bound to the form.
        /// </summary>
        public bool Saved
        {
            get { return _saved; }
            set { _saved = value; }
        }

        public string TermName
        {
            get { return _termName; }
            set
            {
                _termName = value;
                OnPropertyChanged("TermName");
            }
        }

        public string StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                OnPropertyChanged("StartDate");
            }
        }

        public string EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                OnPropertyChanged("EndDate");
            }
        }

        public bool IsCustomRange
        {
            get { return _isCustomRange; }
            set
            {
                _isCustomRange = value;
                OnPropertyChanged("IsCustomRange");
            }
        }

        /// <summary>
        /// A non-null schema appends its stored items to FinalDateCollection without clearing it
        /// first; null is stored but loads nothing, and the setter raises no change notification.
        /// </summary>
        public SchemaInfo SelectedSchema
        {
            get { return _selectedSchema; }
            set
            {
                _selectedSchema = value;
                // SetRelativeDateCollection handles a null or empty item list by doing nothing.
                if (_selectedSchema != null)
                {
                    SetRelativeDateCollection(_selectedSchema.RelativeDateItems);
                }
            }
        }

        /// <summary>
        /// Paired with ErrorMessage. The validation and duplicate checks set the message and then
        /// make it visible.
        /// </summary>
        public Visibility ShowError
        {

            get { return _showError; }
            set
            {
                _showError = value;
                OnPropertyChanged("ShowError");
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Besides the user's selection, loading assigns each new item here before adding it, so
        /// the last loaded item is briefly selected until the first one is chosen.
        /// </summary>
        public RelativeDateInfo SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                _selectedDate = value;
                OnPropertyChanged("SelectedDate");
            }
        }

        /// <summary>
        /// Provides the relative date semantics value from Dependency Property "SelectedSchema"
        /// </summary>
        public ObservableCollection<RelativeDateInfo> FinalDateCollection
        {
            get
            {
                // The cast is required because the value is read from the
                // FinalDateCollectionProperty dependency property.
                return (ObservableCollection<RelativeDateInfo>)GetValue(FinalDateCollectionProperty);
            }
            private set
            {
                SetValue(FinalDateCollectionProperty, value);
            }
        }

        /// <summary>
        /// Lets the form switch between its add state and its edit state of the selected item.
        /// </summary>
        public bool IsAddMode
        {
            get { return _isAddMode; }
            set
            {
                _isAddMode = value;
                OnPropertyChanged("IsAddMode");
            }
        }

        /// <summary>
        /// Changes to it are announced through OnPropertyChanged.
        /// </summary>
        public bool IsFinished
        {
            get { return _isFinished; }
            set
            {
                _isFinished = value;
                OnPropertyChanged("IsFinished");
            }
        }

        /// <summary>
        /// RangeCount specifies the range value which is selected from Combobox of Relative date window.
        /// </summary>
        public int RangeCount
        {
            // Registered with default 1. GenerateDisplayText writes the type word itself only when
            // the count is above 1; with 1, the type is added by its final step instead.
            get { return (int)GetValue(RangeCountProperty); }
            set { SetValue(RangeCountProperty, value); }
        }

        /// <summary>
        /// Exposed for a type chooser; the setter is private and only the constructor assigns it.
        /// </summary>
        public Collection<string> DateTypes
        {
            get { return _dateTypes; }
            private set
            {
                _dateTypes = value;
                OnPropertyChanged("DateTypes");
            }
        }

        /// <summary>
        /// Holds eight entries. Only the first three differ between the Day list and the other
        /// list.
        /// </summary>
        public Collection<string> DateInstances
        {
            get { return _dateInstances; }
            private set
            {
                _dateInstances = value;
                OnPropertyChanged("DateInstances");
            }
        }

        public string SelectedDateInstance
        {
            // Registered default is the Last text. Its change callback updates IsCustomRange and
            // may clear the custom fields.
            get { return (string)GetValue(SelectedDateInstanceProperty); }
            set { SetValue(SelectedDateInstanceProperty, value); }
        }

        public string SelectedType
        {
            // Registered default is the Year text. Its change callback rebuilds DateInstances and
            // may swap the selected instance word.
            get { return (string)GetValue(SelectedTypeProperty); }
            set { SetValue(SelectedTypeProperty, value); }
        }

        public RoutedCommand OkButton
        {
            get
            {
                // The command's text comes from ResourceWrapper.ApplyButton, and its owner type is
                // this view model.
                return _okBtn = _okBtn == null ? new RoutedUICommand("okBtn", ResourceWrapper.ApplyButton, typeof(RelativeDateFilterUCViewModel)) : _okBtn;
            }
        }

        public RoutedUICommand CancelButton
        {
            get
            {
                // Built the same way as OkButton, with the cancel text from ResourceWrapper.
                return _cancelBtn = _cancelBtn == null ? new RoutedUICommand("cancelBtn", ResourceWrapper.CancelButton, typeof(RelativeDateFilterUCViewModel)) : _cancelBtn;
            }
        }

        /// <summary>
        /// Each of the seven relay commands is assigned once in the constructor to its private
        /// click handler.
        /// </summary>
        public RelayCommand AddButton { get; set; }

        public RelayCommand UpdateButton { get; set; }

        public RelayCommand DiscardButton { get; set; }

        public RelayCommand EditButton { get; set; }

        public RelayCommand DeleteButton { get; set; }

        public RelayCommand MoveUpButton { get; set; }

        public RelayCommand MoveDownButton { get; set; }



        #endregion Property

        #region HelperMethod

        /// <summary>
        /// Generates display text for relative date
        /// </summary>
        private string GenerateDisplayText()
        {
            // A fresh builder per call keeps text from an earlier item out of this one.
            this.TextBuilder = new StringBuilder();
            var tempDateInstance = this.GetDateInstance();
            // Decides whether the SelectedType text is added at the end; a branch clears it when
            // its own words already name the type.
            var appendType = true;
            switch (tempDateInstance)
            {
                // This, Previous and Next defer to helpers. For Day these write the single word
                // Today, Yesterday or Tomorrow. For other types they write This, Previous or
                // Upcoming and the type follows; for example, Month gives the This text + " " +
                // the Month text.
                case DateInstance.This:
                    appendType = this.GetappendTypeForCurrent(appendType);
                    break;
                case DateInstance.Previous:
                    appendType = this.GetAppendTypeForPrevious(appendType);
                    break;
                case DateInstance.Next:
                    appendType = this.GetAppendTypeForSucceeding(appendType);
                    break;
                // A to-date type stands alone: the Year to Date text, say, becomes the whole
                // display text, whatever the instance and count.
                case DateInstance.XMonthToDate:
                    this.TextBuilder.Append(this.SelectedType);
                    appendType = false;
                    break;
                // With a count of 1 the type is added later by the appendType step: Last text + "
                // 1" + " " + Month text. With a count above 1 the type word is written here from
                // the same singular strings: Last text + " 3" + " " + Week text.
                case DateInstance.Past:
                case DateInstance.Last:
                    this.TextBuilder.Append(tempDateInstance == DateInstance.Past
                        ? ResourceWrapper.RelationalSplitButtonHeaderTextPast
                        : ResourceWrapper.RelationalSplitButtonHeaderTextLast);
                    this.TextBuilder.Append(" " + this.RangeCount);
                    if (this.RangeCount > 1)
                    {
                        appendType = false;
                        // A SelectedType that matches no case appends nothing, leaving the prefix
                        // and count only.
                        switch (this.GetDateType())
                        {
                            case RelativeDateFormat.Year:
                                this.TextBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonTextBoxYear);
                                break;
                            case RelativeDateFormat.Quarter:
                                this.TextBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonTextBoxQuarter);
                                break;
                            case RelativeDateFormat.Month:
                                this.TextBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonTextBoxMonth);
                                break;
                            case RelativeDateFormat.Week:
                                this.TextBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonTextBoxWeek);
                                break;
                            case RelativeDateFormat.Day:
                                this.TextBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonTextBoxDay);
                                break;
                            case RelativeDateFormat.Hour:
                                this.TextBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonTextBoxHour);
                                break;
                        }
                    }
                    break;
                // Follows the same shape as Past and Last, with the UpCome text as the prefix.
                case DateInstance.UpCome:
                    if (tempDateInstance == DateInstance.UpCome)
                    {
                        this.TextBuilder.Append(ResourceWrapper.RelationalSplitButtonHeaderTextUpCome);
                    }
                    this.TextBuilder.Append(" " + this.RangeCount);
                    if (this.RangeCount > 1)
                    {
                        appendType = false;
                        switch (this.GetDateType())
                        {
                            case RelativeDateFormat.Year:
                                this.TextBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonTextBoxYear);
                                break;
                            case RelativeDateFormat.Quarter:
                                this.TextBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonTextBoxQuarter);
                                break;
                            case RelativeDateFormat.Month:
                                this.TextBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonTextBoxMonth);
                                break;
                            case RelativeDateFormat.Week:
                                this.TextBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonTextBoxWeek);
                                break;
                            case RelativeDateFormat.Day:
                                this.TextBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonTextBoxDay);
                                break;
                            case RelativeDateFormat.Hour:
                                this.TextBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonTextBoxHour);
                                break;
                        }
                    }
                    break;

                // Next with a count. Above 1 it uses the plural words from GetdateTypeValue: Next
                // text + " 2" + " " + Days text; with 1 the singular type follows through
                // appendType.
                case DateInstance.Succeeding:
                    this.TextBuilder.Append((tempDateInstance == DateInstance.Last
                                       ? ResourceWrapper.RelationalSplitButtonHeaderTextLast
                                       : ResourceWrapper.RelationalSplitButtonHeaderTextNext));

                    this.TextBuilder.Append(" " + this.RangeCount);
                    if (this.RangeCount > 1)
                    {
                        appendType = false;
                        this.GetdateTypeValue(this.TextBuilder);
                    }
                    break;
            }

            // Every appended type is preceded by a space. Add and Update call this only for
            // non-custom selections; custom ranges take their text from TermName.
            if (appendType)
            {
                this.TextBuilder.Append(" " + this.SelectedType);
            }

            return this.TextBuilder.ToString();
        }

        /// <summary>
        /// Provides the display text for Relative date - Succeeding date type
        /// </summary>
        private bool GetAppendTypeForSucceeding(bool appendType)
        {
            // Reached for DateInstance.Next. Day gives the Tomorrow word with no type after it;
            // any other type gives Upcoming, and appendType stays true so the type follows.
            if (SelectedType == ResourceWrapper.RelationalSplitButtonTextBoxDay)
            {
                this.TextBuilder.Append(ResourceWrapper.RelationalSplitButtonHeaderTextTomorrow);
                appendType = false;
            }
            else
            {
                this.TextBuilder.Append(ResourceWrapper.RelationalSplitButtonHeaderTextUpcoming);
            }
            return appendType;
        }

        /// <summary>
        /// Provides the display text for Relative date - Previous date type
        /// </summary>
        private bool GetAppendTypeForPrevious(bool appendType)
        {
            // Day gives Yesterday alone; any other type gives Previous, and the caller then adds
            // the type.
            if (this.SelectedType == ResourceWrapper.RelationalSplitButtonTextBoxDay)
            {
                this.TextBuilder.Append(ResourceWrapper.RelationalSplitButtonHeaderTextYesterday);
                appendType = false;
            }
            else
            {
                this.TextBuilder.Append(ResourceWrapper.RelationalSplitButtonHeaderTextPrevious);
            }
            return appendType;
        }

        /// <summary>
        /// Provides the display text for Relative date - Current date type
        /// </summary>
        private bool GetappendTypeForCurrent(bool appendType)
        {
            // Day gives Today alone; any other type gives This, and the caller then adds the type.
            if (SelectedType == ResourceWrapper.RelationalSplitButtonTextBoxDay)
            {
                TextBuilder.Append(ResourceWrapper.RelationalSplitButtonHeaderTextToday);
                appendType = false;
            }
            else
            {
                TextBuilder.Append(ResourceWrapper.RelationalSplitButtonHeaderTextThis);
            }
            return appendType;
        }

        /// <summary>
        /// Writes the plural type words; only the Succeeding branch uses it. A type with no match
        /// appends nothing.
        /// </summary>
        private void GetdateTypeValue(StringBuilder textBuilder)
        {
            switch (GetDateType())
            {
                case RelativeDateFormat.Year:
                    textBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonHeaderTextYears);
                    break;
                case RelativeDateFormat.Quarter:
                    textBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonHeaderTextQuarters);
                    break;
                case RelativeDateFormat.Month:
                    textBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonHeaderTextMonths);
                    break;
                case RelativeDateFormat.Week:
                    textBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonHeaderTextWeeks);
                    break;
                case RelativeDateFormat.Day:
                    textBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonHeaderTextDays);
                    break;
                case RelativeDateFormat.Hour:
                    textBuilder.Append(" " + ResourceWrapper.RelationalSplitButtonHeaderTextHours);
                    break;
            }
        }

        /// <summary>
        /// Get the Selected Date Instance
        /// </summary>
        private DateInstance GetDateInstance()
        {
            // Any text matching none of the checks below, including null, leaves the result as
            // This.
            var tempDateInstance = DateInstance.This;

            // The Day word and the general word map to the same instance (Today and This both give
            // This); the type, not the instance, decides which word is shown.
            if (SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextToday || SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextThis)
            {
                tempDateInstance = DateInstance.This;
            }
            else if (SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextYesterday || SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextPrevious)
            {
                tempDateInstance = DateInstance.Previous;
            }
            else if (SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextTomorrow || SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextUpcoming)
            {
                tempDateInstance = DateInstance.Next;
            }
            else if (SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextNext)
            {
                tempDateInstance = DateInstance.Succeeding;
            }
            else if (SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextLast)
            {
                tempDateInstance = DateInstance.Last;
            }
            else if (SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextPast)
            {
                tempDateInstance = DateInstance.Past;
            }
            else if (SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextUpCome)
            {
                tempDateInstance = DateInstance.UpCome;
            }
            else if (SelectedDateInstance == ResourceWrapper.RelativeDateFilterCustomRange)
            {
                tempDateInstance = DateInstance.CustomRange;
            }

            // Checked last, so a to-date type overrides any instance chosen above, including the
            // custom range.
            if (SelectedType == ResourceWrapper.RelationalSplitButtonHeaderTextYearToDate || SelectedType == ResourceWrapper.RelationalSplitButtonHeaderTextQuarterToDate ||
                SelectedType == ResourceWrapper.RelationalSplitButtonHeaderTextMonthToDate || SelectedType == ResourceWrapper.RelationalSplitButtonHeaderTextWeekToDate)
            {
                tempDateInstance = DateInstance.XMonthToDate;
            }
            return tempDateInstance;
        }

        /// <summary>
        /// Get the Selected Date Type
        /// </summary>
        private RelativeDateFormat GetDateType()
        {
            // Text matching no type, including null, returns the enum's default value.
            var relativeDateFormatType = default(RelativeDateFormat);

            // Each to-date type maps to the same format as its plain type, so XMonthToDate with
            // Month identifies Month to Date.
            if (SelectedType == ResourceWrapper.RelationalSplitButtonTextBoxYear || SelectedType == ResourceWrapper.RelationalSplitButtonHeaderTextYearToDate)
            {
                relativeDateFormatType = RelativeDateFormat.Year;
            }
            else if (SelectedType == ResourceWrapper.RelationalSplitButtonTextBoxQuarter || SelectedType == ResourceWrapper.RelationalSplitButtonHeaderTextQuarterToDate)
            {
                relativeDateFormatType = RelativeDateFormat.Quarter;
            }
            else if (SelectedType == ResourceWrapper.RelationalSplitButtonTextBoxMonth || SelectedType == ResourceWrapper.RelationalSplitButtonHeaderTextMonthToDate)
            {
                relativeDateFormatType = RelativeDateFormat.Month;
            }
            else if (SelectedType == ResourceWrapper.RelationalSplitButtonTextBoxWeek || SelectedType == ResourceWrapper.RelationalSplitButtonHeaderTextWeekToDate)
            {
                relativeDateFormatType = RelativeDateFormat.Week;
            }
            else if (SelectedType == ResourceWrapper.RelationalSplitButtonTextBoxDay)
            {
                relativeDateFormatType = RelativeDateFormat.Day;
            }
            else if (SelectedType == ResourceWrapper.RelationalSplitButtonTextBoxHour)
            {
                relativeDateFormatType = RelativeDateFormat.Hour;
            }
            return relativeDateFormatType;
        }
        /// <summary>
        /// Helper method that populates the selected instance
        /// </summary>
        private void SetSelectedDateInstanceString()
        {
            // The reverse of GetDateInstance, read from SelectedDate.Filter, so SelectedDate must
            // be set before the call. For This, Previous and Next, the Day format picks the day
            // word.
            switch (SelectedDate.Filter.Instance)
            {
                case DateInstance.This:
                    SelectedDateInstance = SelectedDate.Filter.RelativeDateFormatType ==
                                           RelativeDateFormat.Day
                        ? ResourceWrapper.RelationalSplitButtonHeaderTextToday
                        : ResourceWrapper.RelationalSplitButtonHeaderTextThis;
                    break;
                case DateInstance.Previous:
                    SelectedDateInstance = SelectedDate.Filter.RelativeDateFormatType ==
                                           RelativeDateFormat.Day
                        ? ResourceWrapper.RelationalSplitButtonHeaderTextYesterday
                        : ResourceWrapper.RelationalSplitButtonHeaderTextPrevious;
                    break;
                case DateInstance.Next:
                    SelectedDateInstance = SelectedDate.Filter.RelativeDateFormatType ==
                                           RelativeDateFormat.Day
                        ? ResourceWrapper.RelationalSplitButtonHeaderTextTomorrow
                        : ResourceWrapper.RelationalSplitButtonHeaderTextUpcoming;
                    break;
                case DateInstance.Succeeding:
                    SelectedDateInstance = ResourceWrapper.RelationalSplitButtonHeaderTextNext;
                    break;
                case DateInstance.Last:
                    SelectedDateInstance = ResourceWrapper.RelationalSplitButtonHeaderTextLast;
                    break;
                case DateInstance.Past:
                    SelectedDateInstance = ResourceWrapper.RelationalSplitButtonHeaderTextPast;
                    break;
                case DateInstance.CustomRange:
                    SelectedDateInstance = ResourceWrapper.RelativeDateFilterCustomRange;
                    break;
                case DateInstance.UpCome:
                    SelectedDateInstance = ResourceWrapper.RelationalSplitButtonHeaderTextUpCome;
                    break;
                // Writes SelectedType rather than the instance, because a to-date choice is
                // carried by the type alone. Day and Hour formats set nothing here.
                case DateInstance.XMonthToDate:
                    switch (SelectedDate.Filter.RelativeDateFormatType)
                    {
                        case RelativeDateFormat.Year:
                            SelectedType = ResourceWrapper.RelationalSplitButtonHeaderTextYearToDate;
                            break;
                        case RelativeDateFormat.Quarter:
                            SelectedType = ResourceWrapper.RelationalSplitButtonHeaderTextQuarterToDate;
                            break;
                        case RelativeDateFormat.Month:
                            SelectedType = ResourceWrapper.RelationalSplitButtonHeaderTextMonthToDate;
                            break;
                        case RelativeDateFormat.Week:
                            SelectedType = ResourceWrapper.RelationalSplitButtonHeaderTextWeekToDate;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Gets all the added instance to ComboBoxitemCollection of Date Instance
        /// </summary>
        private void UpdatedDateInstanceCollection()
        {
            // The type's kind decides which list is built. The selected instance is translated to
            // its counterpart so it stays in the new list: switching from Month to Day turns This
            // into Today.
            if (this.SelectedType != ResourceWrapper.RelationalSplitButtonTextBoxDay)
            {
                this.GetSelectedDateInstance();
            }
            else
            {
                this.GetSelectedDateInstanceForDay();
            }
        }

        /// <summary>
        /// Get Selected Date Instance :  For date type Day.
        /// </summary>
        private void GetSelectedDateInstanceForDay()
        {
            // Only the three general words have Day counterparts. Last, Next, Past, UpCome and the
            // custom range stay unchanged.
            if (this.SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextThis)
            {
                this.SelectedDateInstance = ResourceWrapper.RelationalSplitButtonHeaderTextToday;
            }
            else if (this.SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextPrevious)
            {
                this.SelectedDateInstance = ResourceWrapper.RelationalSplitButtonHeaderTextYesterday;
            }
            else if (this.SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextUpcoming)
            {
                this.SelectedDateInstance = ResourceWrapper.RelationalSplitButtonHeaderTextTomorrow;
            }

            // The Day list: Today, Yesterday and Tomorrow lead, and the five shared entries
            // follow.
            this.DateInstances = new Collection<string>
            {
                ResourceWrapper.RelationalSplitButtonHeaderTextToday,
                ResourceWrapper.RelationalSplitButtonHeaderTextYesterday,
                ResourceWrapper.RelationalSplitButtonHeaderTextTomorrow,
                ResourceWrapper.RelationalSplitButtonHeaderTextLast,
                ResourceWrapper.RelationalSplitButtonHeaderTextNext,
                ResourceWrapper.RelationalSplitButtonHeaderTextPast,
                ResourceWrapper.RelationalSplitButtonHeaderTextUpCome,
                ResourceWrapper.RelativeDateFilterCustomRange
            };
        }

        /// <summary>
        /// Get Selected Date Instance
        /// </summary>
        private void GetSelectedDateInstance()
        {
            // The reverse of the Day swap: Today, Yesterday and Tomorrow become This, Previous and
            // Upcoming.
            if (this.SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextToday)
            {
                this.SelectedDateInstance = ResourceWrapper.RelationalSplitButtonHeaderTextThis;
            }
            else if (this.SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextYesterday)
            {
                this.SelectedDateInstance = ResourceWrapper.RelationalSplitButtonHeaderTextPrevious;
            }
            else if (this.SelectedDateInstance == ResourceWrapper.RelationalSplitButtonHeaderTextTomorrow)
            {
                this.SelectedDateInstance = ResourceWrapper.RelationalSplitButtonHeaderTextUpcoming;
            }

            this.DateInstances = new Collection<string>
            {
                ResourceWrapper.RelationalSplitButtonHeaderTextThis,
                ResourceWrapper.RelationalSplitButtonHeaderTextPrevious,
                ResourceWrapper.RelationalSplitButtonHeaderTextUpcoming,
                ResourceWrapper.RelationalSplitButtonHeaderTextLast,
                ResourceWrapper.RelationalSplitButtonHeaderTextNext,
                ResourceWrapper.RelationalSplitButtonHeaderTextPast,
                ResourceWrapper.RelationalSplitButtonHeaderTextUpCome,
                ResourceWrapper.RelativeDateFilterCustomRange
            };
        }

        /// <summary>
        /// Helper method that populates the selected date-type value
        /// </summary>
        private void SetSelectedDateTypeString()
        {
            // For XMonthToDate with Year to Week formats the type is left alone, because
            // SetSelectedDateInstanceString sets the to-date text instead. Day and Hour are always
            // set.
            switch (SelectedDate.Filter.RelativeDateFormatType)
            {
                case RelativeDateFormat.Year:
                    if (SelectedDate.Filter.Instance != DateInstance.XMonthToDate)
                    {
                        SelectedType = ResourceWrapper.RelationalSplitButtonTextBoxYear;
                    }
                    break;
                case RelativeDateFormat.Quarter:
                    if (SelectedDate.Filter.Instance != DateInstance.XMonthToDate)
                    {
                        SelectedType = ResourceWrapper.RelationalSplitButtonTextBoxQuarter;
                    }
                    break;
                case RelativeDateFormat.Month:
                    if (SelectedDate.Filter.Instance != DateInstance.XMonthToDate)
                    {
                        SelectedType = ResourceWrapper.RelationalSplitButtonTextBoxMonth;
                    }
                    break;
                case RelativeDateFormat.Week:
                    if (SelectedDate.Filter.Instance != DateInstance.XMonthToDate)
                    {
                        SelectedType = ResourceWrapper.RelationalSplitButtonTextBoxWeek;
                    }
                    break;
                case RelativeDateFormat.Day:
                    SelectedType = ResourceWrapper.RelationalSplitButtonTextBoxDay;
                    break;
                case RelativeDateFormat.Hour:
                    SelectedType = ResourceWrapper.RelationalSplitButtonTextBoxHour;
                    break;
            }
        }

        #endregion HelperMethod

        #region DependencyProperty

        /// <summary>
        /// Registered with a null default; the constructor assigns the empty collection, and its
        /// setter is private.
        /// </summary>
        public static readonly DependencyProperty FinalDateCollectionProperty =
            DependencyProperty.Register("FinalDateCollection", typeof(ObservableCollection<RelativeDateInfo>),
            typeof(RelativeDateFilterUCViewModel), new PropertyMetadata(null));

        /// <summary>
        /// Registered with default 1 and a change callback that does nothing.
        /// </summary>
        public static readonly DependencyProperty RangeCountProperty = DependencyProperty.Register("RangeCount", typeof(int), typeof(RelativeDateFilterUCViewModel),
            new PropertyMetadata(1, (obj, args) =>
            {
            }));

        public static readonly DependencyProperty SelectedDateInstanceProperty = DependencyProperty.Register("SelectedDateInstance", typeof(string),
            typeof(RelativeDateFilterUCViewModel), new PropertyMetadata(ResourceWrapper.RelationalSplitButtonHeaderTextLast, (obj, args) =>
            {
                var viewModel = obj as RelativeDateFilterUCViewModel;
                if (viewModel != null)
                {
                    // Selecting the custom range text turns custom mode on, and any other value
                    // turns it off.
                    if (args.NewValue.ToString() == ResourceWrapper.RelativeDateFilterCustomRange)
                    {
                        viewModel.IsCustomRange = true;
                    }
                    else
                    {
                        viewModel.IsCustomRange = false;
                    }
                    // Any instance change hides the current error. Leaving custom mode clears the
                    // name and dates, while entering it keeps whatever is already in them.
                    viewModel.ShowError = Visibility.Collapsed;
                    if (!viewModel.IsCustomRange)
                    {
                        viewModel.ResetCustomRelativeDates();
                    }
                }
            }));

        public static readonly DependencyProperty SelectedTypeProperty = DependencyProperty.Register("SelectedType", typeof(string), typeof(RelativeDateFilterUCViewModel),
            new PropertyMetadata(ResourceWrapper.RelationalSplitButtonTextBoxYear, (obj, args) =>
            {
                var viewModel = obj as RelativeDateFilterUCViewModel;
                if (viewModel != null)
                {
                    // A type change rebuilds the instance list and may swap the selected day word.
                    viewModel.UpdatedDateInstanceCollection();
                }
            }));

        #endregion DependencyProperty

        #region RoutedEvent

        #region MoveUpBtn

        /// <summary>
        /// Move up the selected relative date in available list
        /// </summary>
        private void MoveUpBtn_Click(object sender)
        {
            if (SelectedDate != null)
            {
                // Index 0 is already the top and stays put. Otherwise Move shifts the item one
                // place up, and SelectedDate still refers to the same object.
                var tempInd = FinalDateCollection.IndexOf(SelectedDate);
                if (tempInd != 0)
                {
                    FinalDateCollection.Move(tempInd, (tempInd - 1));
                }
            }
        }

        #endregion MoveUpBtn

        #region MoveDownBtn

        /// <summary>
        /// Move dowm the selected relative date in available list
        /// </summary>
        private void MoveDownBtn_Click(object sender)
        {
            if (SelectedDate != null)
            {
                // The last index is already the bottom and stays put; otherwise the item moves one
                // place down.
                var tempInd = FinalDateCollection.IndexOf(SelectedDate);
                if (tempInd != (FinalDateCollection.Count - 1))
                {
                    FinalDateCollection.Move(tempInd, (tempInd + 1));
                }
            }
        }

        #endregion MoveDownBtn

        #region AddBtn

        /// <summary>
        /// Add relative date to Listbox - FinalDateCollection
        /// </summary>
        private void AddBtn_Click(object sender)
        {
            ShowError = Visibility.Collapsed;
            DesignerLogManager.EventLogger.LogEvent("Add button is clicked in the relative date filter window", DesignerLogManager.EventLogger.Module.WidgetProperty);
            // Duplicate checks run only when the list already has items; an empty list goes
            // straight to building the new item.
            if (this.FinalDateCollection.Count != 0)
            {
                var tempInstance = this.GetDateInstance();
                if (IsCustomRange)
                {
                    if (!ValidateCustomRelativeDates())
                    {
                        return;
                    }
                    // A custom name is compared with every item's DisplayText, including the
                    // generated text of preset items.
                    var doesExist = FinalDateCollection.Any(i => i.DisplayText == this.TermName);
                    if (doesExist)
                    {
                        ErrorMessage = ResourceWrapper.UserControlRelativeDateError;
                        ShowError = Visibility.Visible;
                        return;
                    }
                }
                else
                {
                    // A preset is a duplicate when instance and format match. For Last,
                    // Succeeding, Past and UpCome the range must also match, so Last 3 Month and
                    // Last 2 Month coexist; for This, Previous, Next and to-date items, RangeCount
                    // is ignored.
                    var existingItems = FinalDateCollection.FirstOrDefault(i =>
                                                i.Filter.Instance == tempInstance &&
                                                i.Filter.RelativeDateFormatType == GetDateType() &&
                                                ((i.Filter.Instance == DateInstance.Last ||
                                                          i.Filter.Instance == DateInstance.Succeeding ||
                                                            i.Filter.Instance == DateInstance.Past ||
                                                            i.Filter.Instance == DateInstance.UpCome) ? i.Filter.Range == RangeCount : true));

                    if (existingItems != null)
                    {
                        ErrorMessage = ResourceWrapper.UserControlRelativeDateError;
                        ShowError = Visibility.Visible;
                        return;
                    }
                }
            }
            RelativeDateInfo tempDate = new RelativeDateInfo();

            if (IsCustomRange)
            {
                if (!ValidateCustomRelativeDates())
                {
                    return;
                }
                // A custom item keeps the start and end as entered text and leaves Range unset.
                // Its Instance comes from GetDateInstance, normally CustomRange.
                tempDate = new RelativeDateInfo()
                {
                    DisplayText = TermName,
                    IsCustomRange = true,
                    Filter = new RelativeDateFilter()
                    {
                        UniqueColumnName = this.SelectedSchema.UniqueColumnName,
                        StartDate = StartDate,
                        EndDate = EndDate,
                        Instance = GetDateInstance(),
                        RelativeDateFormatType = GetDateType()
                    }
                };

                // Clears the form once the custom item is built, ready for the next entry.
                this.ResetCustomRelativeDates();
            }
            else
            {
                // A preset item stores RangeCount even for instances whose display text ignores
                // it.
                tempDate = new RelativeDateInfo()
                {
                    DisplayText = GenerateDisplayText(),
                    IsCustomRange = false,
                    Filter = new RelativeDateFilter()
                    {
                        UniqueColumnName = this.SelectedSchema.UniqueColumnName,
                        Range = RangeCount,
                        Instance = GetDateInstance(),
                        RelativeDateFormatType = GetDateType(),
                    }
                };
            }
            this.FinalDateCollection.Add(tempDate);
            // The first item added while nothing is selected becomes the selection.
            if (this.SelectedDate == null)
            {
                this.SelectedDate = this.FinalDateCollection.First();
            }
        }

        #endregion AddBtn

        #region UpdateBtn

        /// <summary>
        /// Update selected filter in list with current range settings
        /// </summary>
        private void UpdateBtn_Click(object sender)
        {
            ShowError = Visibility.Collapsed;

            // With no selection nothing happens and the form stays in its current mode.
            if (SelectedDate != null)
            {
                DesignerLogManager.EventLogger.LogEvent("Update button is clicked in the relative date filter window", DesignerLogManager.EventLogger.Module.WidgetProperty);
                var tempInstance = GetDateInstance();
                // Same matching as in Add: instance and format, plus range for the four counted
                // instances.
                var existingItems = FinalDateCollection.Where(i => i.Filter.RelativeDateFormatType == GetDateType()
                                                    && i.Filter.Instance == tempInstance
                                                    && ((i.Filter.Instance == DateInstance.Last ||
                                                    i.Filter.Instance == DateInstance.Succeeding ||
                                                    i.Filter.Instance == DateInstance.Past ||
                                                    i.Filter.Instance == DateInstance.UpCome) ? i.Filter.Range == RangeCount : true));
                // The update is allowed when no duplicate exists, when the first match is the item
                // being edited, or when the item being edited or the new value is a custom range.
                // In those cases the duplicate check by filter values does not apply.
                if (existingItems.Count() == 0 || FinalDateCollection.IndexOf(existingItems.First()) == FinalDateCollection.IndexOf(SelectedDate) || SelectedDate.IsCustomRange || IsCustomRange)
                {
                    if (IsCustomRange)
                    {
                        if (!ValidateCustomRelativeDates())
                        {
                            return;
                        }
                        // The name must not equal another item's DisplayText. Items with the same
                        // text as the edited item are skipped, so keeping the current name passes.
                        foreach (var item in FinalDateCollection)
                        {
                            if (item.DisplayText != SelectedDate.DisplayText && item.DisplayText == this.TermName)
                            {
                                ErrorMessage = ResourceWrapper.UserControlRelativeDateError;
                                ShowError = Visibility.Visible;
                                return;
                            }
                        }
                        // A custom update sets the name and dates and marks the item a custom
                        // range, so a preset item switched to a custom range reloads as one;
                        // format keeps its stored value.
                        SelectedDate.IsCustomRange = true;
                        SelectedDate.Filter.Instance = DateInstance.CustomRange;
                        SelectedDate.DisplayText = TermName;
                        SelectedDate.Filter.StartDate = StartDate;
                        SelectedDate.Filter.EndDate = EndDate;
                        ResetCustomRelativeDates();
                    }
                    else
                    {
                        // A preset update overwrites range, instance, format and text in place on
                        // the selected object, so its position in the list is kept.
                        SelectedDate.IsCustomRange = false;
                        SelectedDate.Filter.Range = RangeCount;
                        SelectedDate.Filter.Instance = GetDateInstance();
                        SelectedDate.Filter.RelativeDateFormatType = GetDateType();
                        SelectedDate.DisplayText = GenerateDisplayText();
                    }
                }
                else
                {
                    // A duplicate preset shows the error with whatever text ErrorMessage holds
                    // now. The form stays in edit mode.
                    ShowError = Visibility.Visible;
                    return;
                }
                // Reached only after a successful update, which returns the form to add mode.
                IsAddMode = true;
            }
        }

        #endregion UpdateBtn

        #region DiscardBtn

        /// <summary>
        /// Reset handler
        /// </summary>
        private void DiscardBtn_Click(object sender)
        {
            // Leaves edit mode without changing the selected item. The type, instance and count
            // keep their current values.
            IsAddMode = true;
            ShowError = Visibility.Collapsed;
            ResetCustomRelativeDates();
        }

        #endregion DiscardBtn

        #region EditBtn

        /// <summary>
        /// Set Edit mode true to update the selected filter
        /// </summary>
        private void EditBtn_Click(object sender)
        {
            ShowError = Visibility.Collapsed;
            if (this.SelectedDate != null)
            {
                DesignerLogManager.EventLogger.LogEvent("Edit option in relative date filter window is clicked", DesignerLogManager.EventLogger.Module.WidgetProperty);
                this.IsAddMode = false;
                // A custom item only needs the instance word: the custom range text, whose
                // callback turns custom mode on. The name and dates are then copied into the form.
                if (this.SelectedDate.IsCustomRange)
                {
                    SetSelectedDateInstanceString();
                    this.TermName = SelectedDate.DisplayText;
                    this.StartDate = SelectedDate.Filter.StartDate;
                    this.EndDate = SelectedDate.Filter.EndDate;
                }
                else
                {
                    // Set directly as well as through the instance callback, before the fields are
                    // refreshed.
                    IsCustomRange = false;
                    this.RangeCount = SelectedDate.Filter.Range;
                    // The type is set first: its callback rebuilds DateInstances and may swap the
                    // day word. SetSelectedDateInstanceString then picks the word that matches the
                    // stored format.
                    this.SetSelectedDateTypeString();
                    this.SetSelectedDateInstanceString();
                }
            }
        }

        #endregion EditBtn

        #region DeleteBtn

        /// <summary>
        /// Delete the selected filter in datagrid
        /// </summary>
        private void DeleteBtn_Click(object sender)
        {
            ShowError = Visibility.Collapsed;
            if (SelectedDate != null)
            {
                DesignerLogManager.EventLogger.LogEvent("Delete button is clicked in the relative date filter window", DesignerLogManager.EventLogger.Module.WidgetProperty);
                // The index is taken before removal, so the next selection can be chosen from the
                // shortened list.
                int tempInd = FinalDateCollection.IndexOf(SelectedDate);
                this.FinalDateCollection.Remove(SelectedDate);
                if (this.FinalDateCollection.Count != 0)
                {
                    // Removing the first item selects the new first item; otherwise the selection
                    // moves to the previous one. With three items, deleting index 2 selects index
                    // 1 and deleting index 0 selects the new index 0.
                    if (tempInd == 0)
                    {
                        SelectedDate = FinalDateCollection[tempInd];
                    }
                    else
                    {
                        SelectedDate = FinalDateCollection[--tempInd];
                    }
                }
                else
                {
                    SelectedDate = null;
                }
            }
        }

        #endregion DeleteBtn

        #region Cancel

        /// <summary>
        /// Closes the relative date filter window
        /// </summary>
        internal void Cancel_Click(object sender, ExecutedRoutedEventArgs e)
        {
            // Closes without writing to the schema and without setting Saved.
            CloseDialog();
        }

        #endregion Cancel

        #region OK

        /// <summary>
        /// Sets the relative date value based on the selected value of Combobox and RangeCount
        /// </summary>
        internal void OK_Click(object sender, ExecutedRoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("Apply button is clicked in the relative date filter", DesignerLogManager.EventLogger.Module.WidgetProperty);
            // Writes the items before closing, so they are already on the schema once IsFinished
            // becomes true.
            this.AddRelativeDateItems();
            this.CloseDialog();
        }

        /// <summary>
        /// Adds all the selected Relative Date items to SelectedSchema
        /// </summary>
        private void AddRelativeDateItems()
        {
            // An empty list clears the schema's items, so deleting every item and applying
            // saves the deletions.
            if (FinalDateCollection != null)
            {
                if (SelectedSchema != null)
                {
                    if (SelectedSchema.RelativeDateItems != null)
                    {
                        // Clear and then AddRange make the schema hold the same RelativeDateInfo
                        // objects, in the same order, as the list.
                        SelectedSchema.RelativeDateItems.Clear();
                        SelectedSchema.RelativeDateItems.AddRange(FinalDateCollection.ToList());
                    }
                }
            }
            // Saved becomes true even when no schema or item list was there to receive the items.
            Saved = true;
        }

        #endregion OK

        /// <summary>
        /// Invokes when window is closed
        /// </summary>
        private void CloseDialog()
        {
            // Closing is signalled only through IsFinished.
            IsFinished = true;
        }

        /// <summary>
        /// Helper method that populates the collection
        /// </summary>
        private void SetRelativeDateCollection(List<RelativeDateInfo> filters)
        {
            // A null or empty list leaves FinalDateCollection and SelectedDate as they were.
            if (filters != null && filters.Count != 0)
            {
                filters.ForEach(item =>
                {
                    // Each loaded item becomes a new RelativeDateInfo with a copy of the stored
                    // Filter, so edits made later through Update reach the schema only on Apply.
                    SelectedDate = new RelativeDateInfo()
                    {
                        Filter = new RelativeDateFilter()
                        {
                            UniqueColumnName = item.Filter.UniqueColumnName,
                            StartDate = item.Filter.StartDate,
                            EndDate = item.Filter.EndDate,
                            AnchorDate = item.Filter.AnchorDate,
                            UseAnchorDate = item.Filter.UseAnchorDate,
                            Range = item.Filter.Range,
                            Instance = item.Filter.Instance,
                            RelativeDateFormatType = item.Filter.RelativeDateFormatType
                        }
                    };
                    // Set for every item, since GenerateDisplayText reads it. After loading,
                    // RangeCount, SelectedType and SelectedDateInstance hold the last item's
                    // values.
                    RangeCount = item.Filter.Range;
                    if (item.IsCustomRange)
                    {
                        // A custom item keeps its stored name as display text. Setting its
                        // instance word turns custom mode on until a later preset item turns it
                        // off.
                        SelectedDate.IsCustomRange = true;
                        SelectedDate.DisplayText = item.DisplayText;
                        SetSelectedDateInstanceString();
                    }
                    else
                    {
                        // The instance and type words are set before the text is generated,
                        // because GenerateDisplayText reads SelectedDateInstance, SelectedType and
                        // RangeCount. The stored text is therefore rebuilt, not copied.
                        SetSelectedDateInstanceString();
                        SetSelectedDateTypeString();
                        SelectedDate.DisplayText = GenerateDisplayText();
                    }
                    FinalDateCollection.Add(SelectedDate);
                });
                // After all items are added, the first one is selected in place of the last built
                // item.
                SelectedDate = FinalDateCollection.First();
            }
        }
        #endregion RoutedEvent
    }
}
