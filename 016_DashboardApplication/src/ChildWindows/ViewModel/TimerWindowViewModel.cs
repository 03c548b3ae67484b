/*
 * Backs a timer-settings dialog that edits one refresh schedule, either for the whole dashboard or
 * for the selected widget, in one of five modes: hour interval, daily, weekly, monthly or yearly.
 * The constructor fills the choice lists, then restores stored values from the
 * ScheduleSettingViewModel's ActiveRefreshSettings. It sets SelectedMode first, because that
 * setter calls ClearSelectedValues and resets every other field. Most property setters then call
 * GetTimerString, so DisplayTimerString follows the inputs, and GetDashboardTimerString builds the
 * same text into ActiveRefreshSettings.TimerString. TimerHandler copies the fields of the chosen
 * mode back into the shared settings, may ask for confirmation about short months, and sets
 * IsClose; CancelHandler only sets IsClose.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// Holds one editable copy of a schedule and writes it back only when TimerHandler runs. It
    /// never reads the shared settings again after the constructor, so edits made elsewhere while
    /// the dialog is open are not seen here.
    /// </summary>
    public class TimerWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// The five mode names offered to the user, in the order hour, daily, week, month, year.
        /// SelectedMode is compared against these same ResourceWrapper strings, so the list and the
        /// comparisons must stay in step.
        /// </summary>
        private ObservableCollection<string> _modeTypes;

        public ObservableCollection<string> ModeTypes
        {
            get { return _modeTypes; }
            set { _modeTypes = value; OnPropertyChanged("ModeTypes"); }
        }

        /// <summary>
        /// The three units for the interval in hour mode: hours, minutes and seconds.
        /// SelectedHourMode must be one of these strings for SelectedValue to be split into Hours,
        /// Minutes and Seconds.
        /// </summary>
        private ObservableCollection<string> _hourMode;

        public ObservableCollection<string> HourMode
        {
            get { return _hourMode; }
            set { _hourMode = value; OnPropertyChanged("HourMode"); }
        }

        /// <summary>
        /// Set to 2 when the unit is hours or minutes and to 0 when the unit is seconds or after
        /// ClearSelectedValues, so the value input can show a fraction only for the two larger
        /// units.
        /// </summary>
        private int _numberofdecimalplaces;

        public int NumberofDecimalPlaces
        {
            get { return _numberofdecimalplaces; }
            set
            {
                _numberofdecimalplaces = value;
                OnPropertyChanged("NumberofDecimalPlaces");
            }
        }

        /// <summary>
        /// Kept equal to NumberofDecimalPlaces at every assignment in this class: both are 2 for
        /// hours or minutes and 0 for seconds.
        /// </summary>
        private int _decimalPlaces;

        public int DecimalPlaces
        {
            get { return _decimalPlaces; }
            set
            {
                _decimalPlaces = value;
                OnPropertyChanged("DecimalPlaces");
            }
        }

        /// <summary>
        /// The twelve month names from January to December. SelectedMonthText must match one of
        /// them exactly for MaxMonthValue to be updated.
        /// </summary>
        private ObservableCollection<string> _months;

        public ObservableCollection<string> Months
        {
            get { return _months; }
            set { _months = value; OnPropertyChanged("Months"); }
        }

        /// <summary>
        /// The seven day names in fixed order, Sunday through Saturday. GetTimerString and
        /// GetDashboardTimerString subtract SelectedWeeks from this list to name the days left out,
        /// and Except keeps this order.
        /// </summary>
        List<string> weeks;

        public List<string> Weeks
        {
            get { return weeks; }
            // Raises the "Months" notification instead of "Weeks"; the list is only assigned once,
            // in the constructor.
            set { weeks = value; OnPropertyChanged("Months"); }
        }

        /// <summary>
        /// Bound to the Set button; runs TimerHandler, which copies the edits back into the shared
        /// settings.
        /// </summary>
        public RelayCommand SetTimerCommand { get; set; }
        /// <summary>
        /// Bound to the Cancel button; runs CancelHandler, which closes without copying anything
        /// back.
        /// </summary>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Backing flag for Sunday. The seven day flags are persisted as booleans, and
        /// SelectedWeeks mirrors them as a list of day names for the display text.
        /// </summary>
        private bool _isSunday;

        public bool IsSunday
        {
            get { return _isSunday; }
            set
            {
                _isSunday = value;
                // Turning the flag on appends the day name, so SelectedWeeks lists days in the
                // order they were ticked, not in calendar order. For example, ticking Friday and
                // then Monday gives Friday's name first in the text for three or fewer days.
                if (_isSunday)
                {
                    SelectedWeeks.Add(ResourceWrapper.SchedulerWindowRecursSunday);
                }
                else
                {
                    // The Contains check lets clearing a flag that was never set be harmless.
                    // ClearSelectedValues relies on this when it sets all seven flags to false.
                    if (SelectedWeeks.Contains(ResourceWrapper.SchedulerWindowRecursSunday))
                    {
                        SelectedWeeks.Remove(ResourceWrapper.SchedulerWindowRecursSunday);
                    }
                }
                // Rebuilds the text with the current mode. While SelectedMode is still null, which
                // is the case during the first ClearSelectedValues, no branch matches and the text
                // stays empty.
                GetTimerString(SelectedMode);
                OnPropertyChanged("IsSunday");
            }
        }

        /// <summary>
        /// Monday flag. It has the same add and remove behaviour as IsSunday; getSelectedWeekValue
        /// encodes it as the digit 2.
        /// </summary>
        private bool _isMonday;

        public bool IsMonday
        {
            get { return _isMonday; }
            set
            {
                _isMonday = value;
                if (_isMonday)
                {
                    SelectedWeeks.Add(ResourceWrapper.SchedulerWindowRecursMonday);
                }
                else
                {
                    if (SelectedWeeks.Contains(ResourceWrapper.SchedulerWindowRecursMonday))
                    {
                        SelectedWeeks.Remove(ResourceWrapper.SchedulerWindowRecursMonday);
                    }
                }
                GetTimerString(SelectedMode);
                OnPropertyChanged("IsMonday");
            }
        }

        /// <summary>
        /// Tuesday flag; getSelectedWeekValue encodes it as the digit 3.
        /// </summary>
        private bool _isTuesday;

        public bool IsTuesday
        {
            get { return _isTuesday; }
            set
            {
                _isTuesday = value;
                if (_isTuesday)
                {
                    SelectedWeeks.Add(ResourceWrapper.SchedulerWindowRecursTuesday);
                }
                else
                {
                    if (SelectedWeeks.Contains(ResourceWrapper.SchedulerWindowRecursTuesday))
                    {
                        SelectedWeeks.Remove(ResourceWrapper.SchedulerWindowRecursTuesday);
                    }
                }
                GetTimerString(SelectedMode);
                OnPropertyChanged("IsTuesday");
            }
        }

        /// <summary>
        /// Wednesday flag; getSelectedWeekValue encodes it as the digit 4.
        /// </summary>
        private bool _isWednesday;

        public bool IsWednesday
        {
            get { return _isWednesday; }
            set
            {
                _isWednesday = value;
                if (_isWednesday)
                {
                    SelectedWeeks.Add(ResourceWrapper.SchedulerWindowRecursWednesday);
                }
                else
                {
                    if (SelectedWeeks.Contains(ResourceWrapper.SchedulerWindowRecursWednesday))
                    {
                        SelectedWeeks.Remove(ResourceWrapper.SchedulerWindowRecursWednesday);
                    }
                }
                GetTimerString(SelectedMode);
                OnPropertyChanged("IsWednesday");
            }
        }

        /// <summary>
        /// Thursday flag; getSelectedWeekValue encodes it as the digit 5.
        /// </summary>
        private bool _isThursday;

        public bool IsThursday
        {
            get { return _isThursday; }
            set
            {
                _isThursday = value;
                if (_isThursday)
                {
                    SelectedWeeks.Add(ResourceWrapper.SchedulerWindowRecursThursday);
                }
                else
                {
                    if (SelectedWeeks.Contains(ResourceWrapper.SchedulerWindowRecursThursday))
                    {
                        SelectedWeeks.Remove(ResourceWrapper.SchedulerWindowRecursThursday);
                    }
                }
                GetTimerString(SelectedMode);
                OnPropertyChanged("IsThursday");
            }
        }

        /// <summary>
        /// Friday flag; getSelectedWeekValue encodes it as the digit 6.
        /// </summary>
        private bool _isFriday;

        public bool IsFriday
        {
            get { return _isFriday; }
            set
            {
                _isFriday = value;
                if (_isFriday)
                {
                    SelectedWeeks.Add(ResourceWrapper.SchedulerWindowRecursFriday);
                }
                else
                {
                    if (SelectedWeeks.Contains(ResourceWrapper.SchedulerWindowRecursFriday))
                    {
                        SelectedWeeks.Remove(ResourceWrapper.SchedulerWindowRecursFriday);
                    }
                }
                GetTimerString(SelectedMode);
                OnPropertyChanged("IsFriday");
            }
        }

        /// <summary>
        /// Saturday flag; getSelectedWeekValue encodes it as the digit 7.
        /// </summary>
        private bool _isSaturday;

        public bool IsSaturday
        {
            get { return _isSaturday; }
            set
            {
                _isSaturday = value;
                if (_isSaturday)
                {
                    SelectedWeeks.Add(ResourceWrapper.SchedulerWindowRecursSaturday);
                }
                else
                {
                    if (SelectedWeeks.Contains(ResourceWrapper.SchedulerWindowRecursSaturday))
                    {
                        SelectedWeeks.Remove(ResourceWrapper.SchedulerWindowRecursSaturday);
                    }
                }
                GetTimerString(SelectedMode);
                OnPropertyChanged("IsSaturday");
            }
        }

        /// <summary>
        /// Day names currently ticked, kept in step by the seven day setters. It must be created
        /// before any day flag is set, because those setters call Add, Contains and Remove on it.
        /// </summary>
        private List<string> _selectedWeeks;

        public List<string> SelectedWeeks
        {
            get { return _selectedWeeks; }
            // Replacing the list does not change the seven IsX flags, so a new list must match
            // them for the display text and the saved flags to agree.
            set { _selectedWeeks = value; GetTimerString(SelectedMode); OnPropertyChanged("SelectedWeeks"); }
        }

        /// <summary>
        /// The human-readable schedule shown in the dialog. TimerHandler also copies it to the
        /// selected widget's TimerString. It is empty when the mode is null or unrecognised, or
        /// when hour mode has all three parts at zero.
        /// </summary>
        private string _displayTimerString;

        public string DisplayTimerString
        {
            get { return _displayTimerString; }
            set
            {
                _displayTimerString = value;
                OnPropertyChanged("DisplayTimerString");
            }
        }

        private string _selectedMode;

        /// <summary>
        /// Changing the mode discards every mode-specific value, because the setter calls
        /// ClearSelectedValues. Restoring code must therefore assign SelectedMode before any other
        /// stored field, as the constructor does.
        /// </summary>
        public string SelectedMode
        {
            get { return _selectedMode; }
            set
            {
                // The shared parameter dictionary is cleared first so that entries from an earlier
                // log call are not sent with this event.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Clear();
                    EventLogger.ParameterDictionary.Add("Previous mode value", _selectedMode);
                    EventLogger.ParameterDictionary.Add("selected mode value", value);
                    EventLogger.LogEvent("Mode type is changed in the Timer settings window", EventLogger.Module.ScheduleSettings);
                }
                // The new mode is stored before ClearSelectedValues runs, so the display text that
                // its nested setters rebuild already uses the new mode.
                _selectedMode = value;

                ClearSelectedValues();
                // Called after the reset so the final text reflects the default values, such as
                // every 30 seconds in hour mode.
                GetTimerString(_selectedMode);
                OnPropertyChanged("SelectedMode");
            }
        }

        private string _selectedHourMode;

        /// <summary>
        /// Switching the unit sets the input's upper bound and re-expresses the current
        /// SelectedValue in the new unit's Hours, Minutes and Seconds.
        /// </summary>
        public string SelectedHourMode
        {
            get { return _selectedHourMode; }
            set
            {
                _selectedHourMode = value;

                // Caps the numeric input: 99 for hours, 999 for minutes and 9999 for seconds. For
                // any other text the previous maximum is kept.
                if (SelectedHourMode == ResourceWrapper.SchedulerSecondText)
                {
                    HoursMaxValue = 9999;
                }
                if (SelectedHourMode == ResourceWrapper.SchedulerMinutesText)
                {
                    HoursMaxValue = 999;
                }
                if (SelectedHourMode == ResourceWrapper.SchedulerHoursText)
                {
                    HoursMaxValue = 99;
                }
         
                // Formats to exactly two decimals with the invariant culture, so the separator is
                // always a dot. For example, 1.5 becomes "1.50", which splits into 1 and 50, and
                // 1.999 rounds to "2.00".
                var subvalues = SelectedValue.ToString("0.00", CultureInfo.InvariantCulture).Split('.');
                int wholenumber = int.Parse(subvalues[0]);
                int fraction = 0;
                if (subvalues != null && subvalues.Length > 1)
                {
                    fraction = int.Parse(subvalues[1]);
                }
                // In hours mode the two decimals are treated as hundredths of an hour. 1.50 gives
                // Hours 1 and 50 * 60 / 100 = 30 Minutes; seconds are dropped.
                if (SelectedHourMode == ResourceWrapper.SchedulerHoursText)
                {
                    Hours = wholenumber;
                    // The division is integer division, so the result is truncated before
                    // Math.Round sees it. A fraction of 33 gives 1980 / 100 = 19, not 19.8 rounded
                    // to 20.
                    var roundvalue = Math.Round((double)(fraction * 60 / 100));
                    Minutes = int.Parse(roundvalue.ToString());
                    Seconds = 0;
                    NumberofDecimalPlaces = 2;
                    DecimalPlaces = 2;
                }

                // The minutes unit uses the same split, one step down. 2.25 gives Minutes 2 and 25
                // * 60 / 100 = 15 Seconds, with Hours 0.
                if (SelectedHourMode == ResourceWrapper.SchedulerMinutesText)
                {
                    NumberofDecimalPlaces = 2;
                    DecimalPlaces = 2;
                    Minutes = wholenumber;
                    Hours = 0;
                    var roundvalue = Math.Round((double)(fraction * 60 / 100));
                    Seconds = int.Parse(roundvalue.ToString());
                }

                // Seconds take only whole numbers, so any fraction is dropped here. For example,
                // 1.50 in minutes becomes SelectedValue 1, that is 1 second.
                if (SelectedHourMode == ResourceWrapper.SchedulerSecondText)
                {
                    // Setting SelectedValue to 0 first makes the final assignment a real change.
                    // That second assignment rebuilds Hours, Minutes and Seconds through the
                    // SelectedValue setter, now that seconds is the selected unit.
                    this.SelectedValue = 0;
                    this.DecimalPlaces = 0;
                    this.NumberofDecimalPlaces = 0;
                    Hours = 0;
                    Minutes = 0;
                    Seconds = wholenumber;
                    this.SelectedValue = wholenumber;
                }
                // This rebuilds the text after the fields above have been updated.
                GetTimerString(_selectedMode);
                OnPropertyChanged("SelectedHourMode");
            }
        }

        /// <summary>
        /// The starting maximum is 10 until a unit is chosen. Choosing a unit replaces it with 99,
        /// 999 or 9999.
        /// </summary>
        private int _maxhourvalue = 10;

        public int HoursMaxValue
        {
            get { return _maxhourvalue; }
            set
            {
                _maxhourvalue = value;
                OnPropertyChanged("HoursMaxValue");
            }
        }

        private double _selectedValue;

        /// <summary>
        /// The number typed for the hour-mode interval, read in the unit given by SelectedHourMode.
        /// Every assignment re-derives Hours, Minutes and Seconds from it, so it needs a matching
        /// unit to have any effect.
        /// </summary>
        public double SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                _selectedValue = value;

                // This uses the same two-decimal split as the SelectedHourMode setter. A value of
                // 2.75 yields whole 2 and fraction 75.
                var subvalues = SelectedValue.ToString("0.00", CultureInfo.InvariantCulture).Split('.');
                int wholenumber = int.Parse(subvalues[0]);
                int fraction = 0;
                if (subvalues != null && subvalues.Length > 1)
                {
                    fraction = int.Parse(subvalues[1]);
                }
                // With hours selected, 2.75 becomes Hours 2 and 75 * 60 / 100 = 45 Minutes, and
                // Seconds is set to 0.
                if (SelectedHourMode == ResourceWrapper.SchedulerHoursText)
                {
                    Hours = wholenumber;
                    var roundvalue = Math.Round((double)(fraction * 60 / 100));
                    Minutes = int.Parse(roundvalue.ToString());
                    Seconds = 0;
                }
                // With minutes selected, 2.75 becomes Minutes 2 and 45 Seconds, and Hours is set
                // to 0.
                if (SelectedHourMode == ResourceWrapper.SchedulerMinutesText)
                {
                    Minutes = wholenumber;
                    var roundvalue = Math.Round((double)(fraction * 60 / 100));
                    Seconds = int.Parse(roundvalue.ToString());
                    Hours = 0;
                }
                // With seconds selected, only the whole part counts: 2.75 becomes Seconds 2.
                if (SelectedHourMode == ResourceWrapper.SchedulerSecondText)
                {
                    Hours = 0;
                    Minutes = 0;
                    Seconds = wholenumber;
                }
                // Hours, Minutes and Seconds are set just above, and their own setters do not
                // rebuild the text, so the rebuild happens here.
                GetTimerString(_selectedMode);
                OnPropertyChanged("SelectedValue");
            }
        }

        private TimeSpan _selectedHourValue = new TimeSpan();

        /// <summary>
        /// It is filled from the widget's stored HourValue in the constructor and only triggers a
        /// rebuild of the display text. Hour-mode text itself is built from Hours, Minutes and
        /// Seconds.
        /// </summary>
        public TimeSpan SelectedHourValue
        {
            get { return _selectedHourValue; }
            set
            {
                _selectedHourValue = value;

                GetTimerString(SelectedMode);
                OnPropertyChanged("SelectedHourValue");
            }
        }

        /// <summary>
        /// Hours, Minutes and Seconds only raise change notifications. They do not rebuild
        /// DisplayTimerString, so assigning them directly, as the dashboard restore does, leaves
        /// the text as it was last built.
        /// </summary>
        private int _hours;

        public int Hours
        {
            get { return _hours; }
            set
            {
                _hours = value;
                OnPropertyChanged("Hours");
            }
        }

        private int _minutes;

        public int Minutes
        {
            get { return _minutes; }
            set
            {
                _minutes = value;
                OnPropertyChanged("Minutes");
            }
        }

        private int _seconds;

        public int Seconds
        {
            get { return _seconds; }
            set
            {
                _seconds = value;
                OnPropertyChanged("Seconds");
            }
        }

        /// <summary>
        /// The day interval used by the daily mode text, as in "every N days". ClearSelectedValues
        /// resets it to 1.
        /// </summary>
        private int _selectedDayValue;

        public int SelectedDayValue
        {
            get { return _selectedDayValue; }
            set
            {
                _selectedDayValue = value;
                GetTimerString(SelectedMode);
                OnPropertyChanged("SelectedDayValue");
            }
        }

        /// <summary>
        /// The week interval used by every week mode text. ClearSelectedValues resets it to 1.
        /// </summary>
        private int _selectedWeekValue;

        public int SelectedWeekValue
        {
            get { return _selectedWeekValue; }
            set
            {
                _selectedWeekValue = value;
                GetTimerString(SelectedMode);
                OnPropertyChanged("SelectedWeekValue");
            }
        }

        /// <summary>
        /// Set to null by ClearSelectedValues. The stored week-day code is built by
        /// getSelectedWeekValue, not from this property.
        /// </summary>
        private string _selectedWeekDay;

        public string SelectedWeekDay
        {
            get { return _selectedWeekDay; }
            set
            {
                _selectedWeekDay = value; GetTimerString(SelectedMode);
                OnPropertyChanged("SelectedWeekDay");
            }
        }

        /// <summary>
        /// The day of the month for the "day N of every M months" form; TimerHandler warns when it
        /// is above 28.
        /// </summary>
        private int _selectedDayMonthValue;

        public int SelectedDayMonthValue
        {
            get { return _selectedDayMonthValue; }
            set
            {
                _selectedDayMonthValue = value;
                GetTimerString(SelectedMode);
                OnPropertyChanged("SelectedDayMonthValue");
            }
        }

        private bool _dailyScheduling;

        /// <summary>
        /// Monthly form flag for a fixed day number, stored with TimeSettings. It and DayScheduling
        /// exclude each other: setting one true forces the other false.
        /// </summary>
        public bool DailyScheduling
        {
            get { return _dailyScheduling; }
            set
            {
                _dailyScheduling = value;
                // Turning this on sets DayScheduling to false, which does not call back into this
                // setter, so the pair cannot loop. The last-day interval is also reset to 1.
                if (_dailyScheduling)
                {
                    DayScheduling = false;
                    SelectedLastdayMonthValue = 1;
                }
                GetTimerString(SelectedMode);
                OnPropertyChanged("DailyScheduling");
            }
        }

        private bool _dayScheduling;

        /// <summary>
        /// Monthly form flag for the last day of the month. GetTimerString picks the month wording
        /// from this flag alone, not from DailyScheduling.
        /// </summary>
        public bool DayScheduling
        {
            get { return _dayScheduling; }
            set
            {
                _dayScheduling = value;
                // Turning this on resets the fixed-day values to 1 and clears DailyScheduling. The
                // constructor therefore sets the stored last-day interval before it sets this flag
                // to true, and the interval is not touched here.
                if (_dayScheduling)
                {
                    SelectedDayMonthValue = 1;
                    SelectedmonthValue = 1;
                    DailyScheduling = false;
                }
                GetTimerString(SelectedMode);
                OnPropertyChanged("DayScheduling");
            }
        }

        private int _selectedmonthValue;

        /// <summary>
        /// The month interval M in "day N of every M months". It is reset to 1 by
        /// ClearSelectedValues and whenever DayScheduling turns on.
        /// </summary>
        public int SelectedmonthValue
        {
            get { return _selectedmonthValue; }
            set
            {
                _selectedmonthValue = value;
                GetTimerString(SelectedMode);
                OnPropertyChanged("SelectedmonthValue");
            }
        }

        private int _selectedLastdayMonthValue;

        /// <summary>
        /// The month interval for the last-day form. It is reset to 1 by ClearSelectedValues and
        /// whenever DailyScheduling turns on.
        /// </summary>
        public int SelectedLastdayMonthValue
        {
            get { return _selectedLastdayMonthValue; }
            set
            {
                _selectedLastdayMonthValue = value;
                GetTimerString(SelectedMode);
                OnPropertyChanged("SelectedLastdayMonthValue");
            }
        }

        private int _selectedYearValue;

        /// <summary>
        /// The year interval used by every year mode text, as in "of every N years".
        /// </summary>
        public int SelectedYearValue
        {
            get { return _selectedYearValue; }
            set
            {
                _selectedYearValue = value;
                GetTimerString(SelectedMode);
                OnPropertyChanged("SelectedYearValue");
            }
        }

        private int _maxmonthvalue = 28;
        /// <summary>
        /// Upper bound for the day of month in year mode. It starts at 28 and SelectedMonthText
        /// sets it to 29, 30 or 31.
        /// </summary>
        public int MaxMonthValue
        {
            get { return _maxmonthvalue; }
            set
            {
                _maxmonthvalue = value;
                OnPropertyChanged("MaxMonthValue");
            }
        }

        private string _selectedMonthText;
        public string SelectedMonthText
        {
            get { return _selectedMonthText; }
            set
            {
               _selectedMonthText = value;
               // Months with 31 days are matched by their localized name. February allows 29 so
               // that a leap day can be chosen, and TimerHandler then warns about years where
               // February has 28 days. A name outside the list keeps the previous maximum.
               if (SelectedMonthText == ResourceWrapper.AgentSchedulerJanuaryText ||
                   SelectedMonthText == ResourceWrapper.AgentSchedulerMarchText ||
                   SelectedMonthText == ResourceWrapper.AgentSchedulerMayText ||
                   SelectedMonthText == ResourceWrapper.AgentSchedulerJulyText ||
                   SelectedMonthText == ResourceWrapper.AgentSchedulerAugustText ||
                   SelectedMonthText == ResourceWrapper.AgentSchedulerOctoberText ||
                   SelectedMonthText == ResourceWrapper.AgentSchedulerDecemberText)
               {
                   MaxMonthValue = 31;
               }
               else if (SelectedMonthText == ResourceWrapper.AgentSchedulerFebruaryText)
               {
                   MaxMonthValue = 29;
               }
               else if (SelectedMonthText == ResourceWrapper.AgentSchedulerAprilText ||
                   SelectedMonthText == ResourceWrapper.AgentSchedulerJuneText ||
                   SelectedMonthText == ResourceWrapper.AgentSchedulerSeptemberText ||
                   SelectedMonthText == ResourceWrapper.AgentSchedulerNovemberText)
               {
                   MaxMonthValue = 30;
               }
               GetTimerString(SelectedMode);
               OnPropertyChanged("SelectedMonthText");
            }
        }

        /// <summary>
        /// The day of the month in year mode. Its value picks the ordinal suffix in the display
        /// text.
        /// </summary>
        private int _selectedDayYearValue;

        public int SelectedDayYearValue
        {
            get { return _selectedDayYearValue; }
            set
            {
                _selectedDayYearValue = value;
                GetTimerString(SelectedMode);
                OnPropertyChanged("SelectedDayYearValue");
            }
        }

        private ObservableCollection<WidgetDetails> _selectedWidgets;

        public ObservableCollection<WidgetDetails> SelectedWidgets
        {
            get { return _selectedWidgets; }
            set { _selectedWidgets = value; OnPropertyChanged("SelectedWidgets"); }
        }

        private ScheduleSettingViewModel _scheduleViewModel;

        /// <summary>
        /// The parent settings model that provides ActiveRefreshSettings, both the source of the
        /// restored values and the target of TimerHandler. The constructor reads it without a null
        /// check before the later null checks are reached.
        /// </summary>
        public ScheduleSettingViewModel ScheduleViewModel
        {
            get { return _scheduleViewModel; }
            set
            {
                _scheduleViewModel = value;
                OnPropertyChanged("ScheduleViewModel");
            }
        }

        private bool _isClose;

        /// <summary>
        /// Set to true by TimerHandler and CancelHandler and never reset in this class. A Cancel
        /// answer in TimerHandler's alerts returns before it is set.
        /// </summary>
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
        /// Constructor for Time Window ViewModel
        /// </summary>
        public TimerWindowViewModel(ScheduleSettingViewModel _viewModel)
        {
            // Logs the opening only when debug logging is on. This event adds no parameters.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.LogEvent("Timer settings window opened",
                    EventLogger.Module.ScheduleSettings);
            }
            // Must be assigned before the restore block, which reads all stored values through it.
            this.ScheduleViewModel = _viewModel;
            this.SetTimerCommand = new RelayCommand(TimerHandler);
            this.CancelCommand = new RelayCommand(CancelHandler);
            // Created before any setter that touches the day flags. ClearSelectedValues, run by
            // SelectedMode, calls Contains on this list.
            SelectedWeeks = new List<string>();
            // DailyScheduling is set here while SelectedMode is still null, so the resulting text
            // is empty. The main effect is that DayScheduling starts false.
            this.DailyScheduling = true;
            //Set Mode Types
            ModeTypes = new ObservableCollection<string>()
            { 
                ResourceWrapper.SchedularHourMode,
                ResourceWrapper.SchedularDailyMode,
                ResourceWrapper.SchedularWeekMode,
                ResourceWrapper.SchedularMonthMode,
                ResourceWrapper.SchedularYearMode
            };

            //Set Hour Mode
            HourMode = new ObservableCollection<string>()
            { 
                ResourceWrapper.SchedulerHoursText,
                ResourceWrapper.SchedulerMinutesText,
                ResourceWrapper.SchedulerSecondText
            };

            //Set Weeks
            Weeks = new List<string>()
            {
                ResourceWrapper.SchedulerWindowRecursSunday,
                ResourceWrapper.SchedulerWindowRecursMonday,
                ResourceWrapper.SchedulerWindowRecursTuesday,
                ResourceWrapper.SchedulerWindowRecursWednesday,
                ResourceWrapper.SchedulerWindowRecursThursday,
                ResourceWrapper.SchedulerWindowRecursFriday,
                ResourceWrapper.SchedulerWindowRecursSaturday
            };

            //Set Months
            Months = new ObservableCollection<string>()
            {
                ResourceWrapper.AgentSchedulerJanuaryText,
                ResourceWrapper.AgentSchedulerFebruaryText,
                ResourceWrapper.AgentSchedulerMarchText,
                ResourceWrapper.AgentSchedulerAprilText,
                ResourceWrapper.AgentSchedulerMayText,
                ResourceWrapper.AgentSchedulerJuneText,
                ResourceWrapper.AgentSchedulerJulyText,
                ResourceWrapper.AgentSchedulerAugustText,
                ResourceWrapper.AgentSchedulerSeptemberText,
                ResourceWrapper.AgentSchedulerOctoberText,
                ResourceWrapper.AgentSchedulerNovemberText,
                ResourceWrapper.AgentSchedulerDecemberText
            };

            // Chooses where stored values come from: the dashboard-wide TimeSettings or the
            // selected widget's TimerSettings. If neither flag is set, nothing is restored,
            // SelectedMode stays null and the text stays empty.
            if (this.ScheduleViewModel.ActiveRefreshSettings.IsDashboardBasis)
            {
                if (this.ScheduleViewModel != null && this.ScheduleViewModel.ActiveRefreshSettings != null)
                {
                    //Setting mode type according to the schedule string
                    if (this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode != null)
                    {
                        if (this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode == ResourceWrapper.SchedularHourMode)
                        {
                            // The mode is assigned first in every branch, because its setter calls
                            // ClearSelectedValues and would wipe any value restored before it.
                            this.SelectedMode = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode;

                            // The unit must come before SelectedValue so that the value is split
                            // in the right unit.
                            this.SelectedHourMode = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedHourMode;
                            this.SelectedValue = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedValue;
                            // The stored Hours, Minutes and Seconds then overwrite the values
                            // derived from SelectedValue. The saved parts win if the two disagree.
                            this.Hours = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.Hours;
                            this.Minutes = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.Minutes;
                            this.Seconds = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.Seconds;
                        }
                        else if (this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode == ResourceWrapper.SchedularDailyMode)
                        {
                            this.SelectedMode = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode;
                            // Daily mode needs only the day interval after the mode reset.
                            this.SelectedDayValue = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.DayValue;
                        }
                        else if (this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode == ResourceWrapper.SchedularWeekMode)
                        {
                            this.SelectedMode = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode;

                            // Each day flag re-adds its name to the SelectedWeeks list, which was
                            // emptied by the mode reset. Names therefore end up in
                            // Sunday-to-Saturday order on restore.
                            this.SelectedWeekValue = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.WeekValue;
                            this.IsSunday = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsSunday;
                            this.IsMonday = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsMonday;
                            this.IsTuesday = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsTuesday;
                            this.IsWednesday = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsWednesday;
                            this.IsThursday = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsThursday;
                            this.IsFriday = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsFriday;
                            this.IsSaturday = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsSaturday;
                        }
                        else if (this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode == ResourceWrapper.SchedularMonthMode)
                        {
                            this.SelectedMode = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode;

                            // The mode reset left DailyScheduling true. Assigning the stored flag
                            // decides which pair of values is restored.
                            this.DailyScheduling = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.DailyScheduling;
                            if (DailyScheduling)
                            {
                                this.SelectedDayMonthValue = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.DayMonthValue;
                                this.SelectedmonthValue = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.MonthValue;
                            }
                            else
                            {
                                // The last-day interval is assigned before DayScheduling is set to
                                // true, because turning that flag on resets the fixed-day values
                                // but leaves this one alone.
                                this.SelectedLastdayMonthValue = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.LastDayMonthValue;
                                this.DayScheduling = true;
                            }
                        }
                        else if (this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode == ResourceWrapper.SchedularYearMode)
                        {
                            this.SelectedMode = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode;

                            // Year mode restores the interval, the day and the month name. The
                            // month name also sets MaxMonthValue for the day input.
                            this.SelectedYearValue = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.YearValue;
                            this.SelectedDayYearValue = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.DayYearValue;
                            this.SelectedMonthText = this.ScheduleViewModel.ActiveRefreshSettings.TimeSettings.MonthText;
                        }
                        // Set Timer String value
                        GetDashboardTimerString(SelectedMode);
                    }
                    else
                    {
                        // Defaults used when no mode has been stored: hour mode, in seconds, every
                        // 30 seconds. The month text set here is reset to January again by the
                        // SelectedMode setter, so the result is the same.
                        this.SelectedMonthText = ResourceWrapper.AgentSchedulerJanuaryText;
                        this.SelectedMode = ResourceWrapper.SchedularHourMode;
                        this.SelectedHourMode = ResourceWrapper.SchedulerSecondText;
                        // In seconds mode, 30 becomes Seconds 30, and the display text becomes the
                        // every 30 seconds form.
                        this.SelectedValue = 30;
                    }
                }
            }
            else if (this.ScheduleViewModel.ActiveRefreshSettings.IsWidgetBasis)
            {
                // The widget path also checks that TimerSettings exists, because a widget without
                // a saved timer has no TimerSettings object.
                if (this.ScheduleViewModel != null && this.ScheduleViewModel.ActiveRefreshSettings != null)
                {
                    //Setting mode type according to the schedule string
                    if (this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings != null
                        && this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode != null)
                    {
                        if (this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode == ResourceWrapper.SchedularHourMode)
                        {
                            this.SelectedMode = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode;
                            // Unlike the dashboard path, Hours, Minutes and Seconds are not read
                            // from storage here; they are derived from the stored unit and
                            // SelectedValue.
                            this.SelectedHourValue = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.HourValue;
                            this.SelectedHourMode = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedHourMode;
                            this.SelectedValue = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedValue;
                        }
                        else if (this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode == ResourceWrapper.SchedularDailyMode)
                        {
                            this.SelectedMode = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode;

                            this.SelectedDayValue = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.DayValue;
                        }
                        else if (this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode == ResourceWrapper.SchedularWeekMode)
                        {
                            this.SelectedMode = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode;

                            this.SelectedWeekValue = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.WeekValue;
                            this.IsSunday = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsSunday;
                            this.IsMonday = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsMonday;
                            this.IsTuesday = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsTuesday;
                            this.IsWednesday = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsWednesday;
                            this.IsThursday = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsThursday;
                            this.IsFriday = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsFriday;
                            this.IsSaturday = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsSaturday;                           
                        }
                        else if (this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode == ResourceWrapper.SchedularMonthMode)
                        {
                            this.SelectedMode = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode;

                            // This follows the same ordering rules as the dashboard month restore,
                            // applied to the widget's TimerSettings.
                            this.DailyScheduling = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.DailyScheduling;
                            if (DailyScheduling)
                            {
                                this.SelectedDayMonthValue = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.DayMonthValue;
                                this.SelectedmonthValue = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.MonthValue;
                            }
                            else
                            {
                                // As in the dashboard path, the last-day interval is set before
                                // DayScheduling, which would otherwise reset the fixed-day values.
                                this.SelectedLastdayMonthValue = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.LastDayMonthValue;
                                this.DayScheduling = true;
                            }
                        }
                        else if (this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode == ResourceWrapper.SchedularYearMode)
                        {
                            this.SelectedMode = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode;

                            // Restores the widget's year interval, day and month name, as the
                            // dashboard path does.
                            this.SelectedYearValue = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.YearValue;
                            this.SelectedDayYearValue = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.DayYearValue;
                            this.SelectedMonthText = this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.MonthText;
                        }

                        // Set Timer String value
                        GetTimerString(SelectedMode);
                    }
                    else
                    {
                        this.SelectedMonthText = ResourceWrapper.AgentSchedulerJanuaryText;
                        this.SelectedMode = ResourceWrapper.SchedularHourMode;
                        this.SelectedHourMode = ResourceWrapper.SchedulerSecondText;
                        this.SelectedValue = 30;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the display text for the selected timer mode
        /// </summary>
        /// <param name="_modeSelection"></param>
        public void GetTimerString(string _modeSelection)
        {
            // Cleared first, so any mode that matches no branch, including null, leaves the text
            // empty.
            DisplayTimerString = string.Empty;
            // Hour mode checks the seven possible combinations of non-zero parts from most to
            // least specific. Zero parts are left out of the text, and all three at zero leave it
            // empty.
            if (_modeSelection == ResourceWrapper.SchedularHourMode)
            {
                // Hours 1, Minutes 30, Seconds 0 fails this test and the next two, then matches
                // "Hours > 0 && Minutes > 0", giving the recursive prefix, "every", 1 hours-text,
                // 30 minutes-text.
                if (Hours > 0 && Minutes > 0 && Seconds > 0)
                {
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Hours + " " + ResourceWrapper.SchedulerHoursText + " " + Minutes + " " + ResourceWrapper.SchedulerMinutesText + " " + Seconds + " " + ResourceWrapper.SchedulerSecondText;
                }
                else if (Minutes > 0 && Seconds > 0)
                {
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Minutes + " " + ResourceWrapper.SchedulerMinutesText + " " + Seconds + " " + ResourceWrapper.SchedulerSecondText;
                }
                else if (Hours > 0 && Seconds > 0)
                {
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Hours + " " + ResourceWrapper.SchedulerHoursText + " " + Seconds + " " + ResourceWrapper.SchedulerSecondText;
                }
                else if (Hours > 0 && Minutes > 0)
                {
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Hours + " " + ResourceWrapper.SchedulerHoursText + " " + Minutes + " " + ResourceWrapper.SchedulerMinutesText;
                }
                else if (Seconds > 0)
                {
                    // Only one part is non-zero from here on. For example, Seconds 30 alone gives
                    // the recursive prefix, "every", 30 seconds-text.
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Seconds + " " + ResourceWrapper.SchedulerSecondText;
                }
                else if (Hours > 0)
                {
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Hours + " " + ResourceWrapper.SchedulerHoursText;
                }
                else if (Minutes > 0)
                {
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Minutes + " " + ResourceWrapper.SchedulerMinutesText;
                }
               
            }
            else if (_modeSelection == ResourceWrapper.SchedularDailyMode)
            {
                // The daily text always uses the plural days text, even for an interval of 1.
                DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + SelectedDayValue + " " + ResourceWrapper.SchedulerDaysText;
            }
            else if (_modeSelection == ResourceWrapper.SchedularWeekMode)
            {
                // Week text has three forms: all seven days, the days not ticked when more than
                // three are ticked, or the ticked days themselves.
                string selectedweeks = string.Empty;
                int selectedWeeksCount = SelectedWeeks.Count;
                // The count comes from SelectedWeeks, not from the flags. The two agree as long as
                // the list is changed only through the day setters.
                if (selectedWeeksCount == 7)
                {
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + SelectedWeekValue + " " + ResourceWrapper.SchedulerWeekText + " " + ResourceWrapper.SchedulerDuringText + " " + ResourceWrapper.SchedulerAllDaysText;
                }
                else if (selectedWeeksCount > 3)
                {
                    // For four to six ticked days, only the missing days are named. Ticking Monday
                    // to Friday leaves Sunday and Saturday, in the Weeks order.
                    var except = Weeks.Except(SelectedWeeks);
                    selectedweeks = string.Empty;
                    foreach (string even in except)
                    {
                        if (string.IsNullOrEmpty(selectedweeks))
                        {
                            selectedweeks = even.ToString();
                        }
                        else
                        {
                            selectedweeks = selectedweeks + "," + " " + even.ToString();
                        }

                    }
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + SelectedWeekValue + " " + ResourceWrapper.SchedulerWeekText + " " + ResourceWrapper.SchedulerExceptText + " " + selectedweeks;
                }
                else
                {
                    // For one to three ticked days, they are joined with ", " in the order they
                    // were ticked.
                    foreach (string even in SelectedWeeks)
                    {
                        if (string.IsNullOrEmpty(selectedweeks))
                        {
                            selectedweeks = even;
                        }
                        else
                        {
                            selectedweeks = selectedweeks + "," + " " + even;
                        }
                    }
                    // With no day ticked, the text ends after the week interval and names no days.
                    if (!string.IsNullOrEmpty(selectedweeks))
                        DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + SelectedWeekValue + " " + ResourceWrapper.SchedulerWeekText + " " + ResourceWrapper.SchedulerDuringText + " " + selectedweeks;
                    else
                        DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + SelectedWeekValue + " " + ResourceWrapper.SchedulerWeekText;
                }
            }
            else if (_modeSelection == ResourceWrapper.SchedularMonthMode)
            {
                // The fixed-day form is chosen whenever DayScheduling is false. It joins the
                // literal " of every " between the day number and the month interval.
                if (!DayScheduling)
                {
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.SchedulerDayText + " " + SelectedDayMonthValue + " of every " + SelectedmonthValue + " " + ResourceWrapper.SchedulerMonthText;
                }
                else
                {
                    // The last-day form shows only the month interval, as in last day every N
                    // months.
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.SchedulerLastDayText + " " + ResourceWrapper.EveryTextForRefresh + " " + SelectedLastdayMonthValue + " " + ResourceWrapper.SchedulerMonthText;
                }
            }
            else if(_modeSelection == ResourceWrapper.SchedularYearMode)
            {
                // Only the exact values 1, 2 and 3 get their own suffix. Every other day, 4
                // through 31, uses SchedulerText, so day 5 of a 2-year interval reads month 5 with
                // that suffix, "of every", 2 years-text.
                if (SelectedDayYearValue == 1)
                {
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + SelectedMonthText + " " + SelectedDayYearValue.ToString() + ResourceWrapper.SchedulerTextForOne + " " + ResourceWrapper.OfEveryTextForRefresh + " " + SelectedYearValue.ToString() + " " + ResourceWrapper.SchedulerYearText;
                }
                else if (SelectedDayYearValue == 2)
                {
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + SelectedMonthText + " " + SelectedDayYearValue.ToString() + ResourceWrapper.SchedulerTextForTwo + " " + ResourceWrapper.OfEveryTextForRefresh + " " + SelectedYearValue.ToString() + " " + ResourceWrapper.SchedulerYearText;
                }
                else if (SelectedDayYearValue == 3)
                {
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + SelectedMonthText + " " + SelectedDayYearValue.ToString() + ResourceWrapper.SchedulerTextForThree + " " + ResourceWrapper.OfEveryTextForRefresh + " " + SelectedYearValue.ToString() + " " + ResourceWrapper.SchedulerYearText;
                }
                else
                {
                    DisplayTimerString = ResourceWrapper.RecursiveScheduling + " " + SelectedMonthText + " " + SelectedDayYearValue.ToString() + ResourceWrapper.SchedulerText + " " + ResourceWrapper.OfEveryTextForRefresh + " " + SelectedYearValue.ToString() + " " + ResourceWrapper.SchedulerYearText;
                }
            }
        }

        //Dashboard Timer string settings
        public void GetDashboardTimerString(string _modeSelection)
        {
            // Writes the same wording as GetTimerString straight into the shared settings'
            // TimerString. Clearing it first means an unmatched mode leaves it empty.
            this.ScheduleViewModel.ActiveRefreshSettings.TimerString = string.Empty;
            if (_modeSelection == ResourceWrapper.SchedularHourMode)
            {
                // These are the same seven hour-mode cases, in the same priority order as in
                // GetTimerString.
                if (Hours > 0 && Minutes > 0 && Seconds > 0)
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Hours + " " + ResourceWrapper.SchedulerHoursText + " " + Minutes + " " + ResourceWrapper.SchedulerMinutesText + " " + Seconds + " " + ResourceWrapper.SchedulerSecondText;
                }
                else if (Minutes > 0 && Seconds > 0)
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Minutes + " " + ResourceWrapper.SchedulerMinutesText + " " + Seconds + " " + ResourceWrapper.SchedulerSecondText;
                }
                else if (Hours > 0 && Seconds > 0)
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Hours + " " + ResourceWrapper.SchedulerHoursText + " " + Seconds + " " + ResourceWrapper.SchedulerSecondText;
                }
                else if (Hours > 0 && Minutes > 0)
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Hours + " " + ResourceWrapper.SchedulerHoursText + " " + Minutes + " " + ResourceWrapper.SchedulerMinutesText;
                }
                else if (Seconds > 0)
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Seconds + " " + ResourceWrapper.SchedulerSecondText;
                }
                else if (Hours > 0)
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Hours + " " + ResourceWrapper.SchedulerHoursText;
                }
                else if (Minutes > 0)
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + Minutes + " " + ResourceWrapper.SchedulerMinutesText;
                }
            }
            else if (_modeSelection == ResourceWrapper.SchedularDailyMode)
            {
                // The daily form is built the same way as in GetTimerString.
                this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + SelectedDayValue + " " + ResourceWrapper.SchedulerDaysText;
            }
            else if (_modeSelection == ResourceWrapper.SchedularWeekMode)
            {
                string selectedweeks = string.Empty;
                int selectedWeeksCount = SelectedWeeks.Count;
                // Starts empty and is only filled for four to six ticked days, where ToList turns
                // the difference from Weeks into a list.
                var except = new List<string>();
                if (selectedWeeksCount == 7)
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + SelectedWeekValue + " " + ResourceWrapper.SchedulerWeekText + " " + ResourceWrapper.SchedulerDuringText + " " + ResourceWrapper.SchedulerAllDaysText;
                }
                else if (selectedWeeksCount > 3)
                {
                    // Weeks minus SelectedWeeks, in Sunday-to-Saturday order; ticking all but
                    // Wednesday names only Wednesday.
                    except = Weeks.Except(SelectedWeeks).ToList();
                    selectedweeks = string.Empty;
                    foreach (string even in except)
                    {
                        if (string.IsNullOrEmpty(selectedweeks))
                        {
                            selectedweeks = even.ToString();
                        }
                        else
                        {
                            selectedweeks = selectedweeks + "," + " " + even.ToString();
                        }

                    }
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + SelectedWeekValue + " " + ResourceWrapper.SchedulerWeekText + " " + ResourceWrapper.SchedulerExceptText + " " + selectedweeks;
                }
                else
                {
                    // For one to three ticked days the names are joined in the order they were
                    // ticked, as in GetTimerString.
                    foreach (string even in SelectedWeeks)
                    {
                        if (string.IsNullOrEmpty(selectedweeks))
                        {
                            selectedweeks = even;
                        }
                        else
                        {
                            selectedweeks = selectedweeks + "," + " " + even;
                        }
                    }
                    if (!string.IsNullOrEmpty(selectedweeks))
                        this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + SelectedWeekValue + " " + ResourceWrapper.SchedulerWeekText + " " + ResourceWrapper.SchedulerDuringText + " " + selectedweeks;
                    else
                        this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + SelectedWeekValue + " " + ResourceWrapper.SchedulerWeekText;
                }
            }
            else if (_modeSelection == ResourceWrapper.SchedularMonthMode)
            {
                // The same month wording as GetTimerString, chosen by DayScheduling.
                if (!DayScheduling)
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.SchedulerDayText + " " + SelectedDayMonthValue + " of every " + SelectedmonthValue + " " + ResourceWrapper.SchedulerMonthText;
                }
                else
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.SchedulerLastDayText + " " + ResourceWrapper.EveryTextForRefresh + " " + SelectedLastdayMonthValue + " " + ResourceWrapper.SchedulerMonthText;
                }
            }
            else if (_modeSelection == ResourceWrapper.SchedularYearMode)
            {
                // The same ordinal suffix choice as GetTimerString: its own suffix only for days
                // 1, 2 and 3.
                if (SelectedDayYearValue == 1)
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + SelectedMonthText + " " + SelectedDayYearValue.ToString() + ResourceWrapper.SchedulerTextForOne + " " + ResourceWrapper.OfEveryTextForRefresh + " " + SelectedYearValue.ToString() + " " + ResourceWrapper.SchedulerYearText;
                }
                else if (SelectedDayYearValue == 2)
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + SelectedMonthText + " " + SelectedDayYearValue.ToString() + ResourceWrapper.SchedulerTextForTwo + " " + ResourceWrapper.OfEveryTextForRefresh + " " + SelectedYearValue.ToString() + " " + ResourceWrapper.SchedulerYearText;
                }
                else if (SelectedDayYearValue == 3)
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + SelectedMonthText + " " + SelectedDayYearValue.ToString() + ResourceWrapper.SchedulerTextForThree + " " + ResourceWrapper.OfEveryTextForRefresh + " " + SelectedYearValue.ToString() + " " + ResourceWrapper.SchedulerYearText;
                }
                else
                {
                    this.ScheduleViewModel.ActiveRefreshSettings.TimerString = ResourceWrapper.RecursiveScheduling + " " + SelectedMonthText + " " + SelectedDayYearValue.ToString() + ResourceWrapper.SchedulerText + " " + ResourceWrapper.OfEveryTextForRefresh + " " + SelectedYearValue.ToString() + " " + ResourceWrapper.SchedulerYearText;
                }
            }
        }

        /// <summary>
        /// Resets every mode-specific input to its default; the SelectedMode setter calls it on
        /// each change. Each assignment goes through a setter, so the display text is rebuilt many
        /// times and ends up describing the defaults.
        /// </summary>
        public void ClearSelectedValues()
        {
            // SelectedValue is set before the unit, so it is first split in the old unit. The next
            // line then switches to seconds and re-derives Seconds 30 with Hours and Minutes 0.
            SelectedValue = 30;
            SelectedHourMode = ResourceWrapper.SchedulerSecondText;
            SelectedDayValue = 1;
            SelectedWeekValue = 1;
            SelectedWeekDay = null;
            SelectedDayMonthValue = 1;
            SelectedmonthValue = 1;
            SelectedLastdayMonthValue = 1;
            SelectedYearValue = 1;
            // Resetting the month to January also sets MaxMonthValue back to 31.
            SelectedMonthText = ResourceWrapper.AgentSchedulerJanuaryText;
            SelectedDayYearValue = 1;
            // This clears DayScheduling and resets the last-day interval to 1 as side effects.
            DailyScheduling = true;
            // Clearing each flag removes its name from SelectedWeeks, which leaves the list empty.
            IsSunday = false;
            IsMonday = false;
            IsTuesday = false;
            IsWednesday = false;
            IsThursday = false;
            IsFriday = false;
            IsSaturday = false;
            // Set after the unit change above, which had already chosen 0 for seconds, so the
            // final value is 0 in either case.
            NumberofDecimalPlaces = 0;
            DecimalPlaces = 0;
        }

        /// <summary>
        /// Set Click Action
        /// </summary>
        /// <param name="obj"></param>
        private void TimerHandler(object obj)
        {
            if (this.ScheduleViewModel != null && this.ScheduleViewModel.ActiveRefreshSettings != null)
            {
                // The dashboard path writes into the existing TimeSettings, so fields of other
                // modes keep their earlier values. Only the fields of the current mode and
                // SelectedMode are updated.
                if (this.ScheduleViewModel.ActiveRefreshSettings.IsDashboardBasis)
                {
                    // Hour mode saves the unit and the raw value together with the derived Hours,
                    // Minutes and Seconds, which the constructor restores in that order.
                    if (SelectedMode == ResourceWrapper.SchedularHourMode)
                    {
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode = SelectedMode;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedHourMode = this.SelectedHourMode;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedValue = this.SelectedValue;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.Hours = this.Hours;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.Minutes = this.Minutes;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.Seconds = this.Seconds;
                    }
                    else if (SelectedMode == ResourceWrapper.SchedularDailyMode)
                    {
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode = SelectedMode;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.DayValue = SelectedDayValue;
                    }
                    else if (SelectedMode == ResourceWrapper.SchedularWeekMode)
                    {
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode = SelectedMode;
 
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.WeekValue = SelectedWeekValue;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsSunday = this.IsSunday;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsMonday = this.IsMonday;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsTuesday = this.IsTuesday;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsWednesday = this.IsWednesday;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsThursday = this.IsThursday;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsFriday = this.IsFriday;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.IsSaturday = this.IsSaturday;
                        // Computed after the seven flags are copied, because getSelectedWeekValue
                        // reads them back from the settings object, not from this view model.
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedWeekDay = getSelectedWeekValue(ScheduleViewModel.ActiveRefreshSettings);
                    }
                    else if (SelectedMode == ResourceWrapper.SchedularMonthMode)
                    {
                        //Warning!For days beyond 28 and before 31
                        if (DailyScheduling && SelectedDayMonthValue > 28)
                        {
                            // On Cancel the method returns before any field is copied to
                            // TimeSettings and before IsClose, so the dialog stays open.
                            if (AlertBox.Show((ResourceWrapper.RefreshsettingsMonthshavinglesserthan + SelectedDayMonthValue + ResourceWrapper.Refreshsettingsoccurenceonlastday), MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Cancel)
                                return;
                        }
                        // Reached only if the day is 28 or less, the fixed-day form is off, or the
                        // user accepted the alert above.
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode = SelectedMode;

                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.DailyScheduling = this.DailyScheduling;
                        // Only the pair of values for the active form is saved; the other form's
                        // stored values are left as they were.
                        if (DailyScheduling)
                        {
                            ScheduleViewModel.ActiveRefreshSettings.TimeSettings.DayMonthValue = this.SelectedDayMonthValue;
                            ScheduleViewModel.ActiveRefreshSettings.TimeSettings.MonthValue = this.SelectedmonthValue;
                        }
                        else
                        {
                            ScheduleViewModel.ActiveRefreshSettings.TimeSettings.LastDayMonthValue = this.SelectedLastdayMonthValue;
                        }
                    }
                    else if (SelectedMode == ResourceWrapper.SchedularYearMode)
                    {
                        // The year fields are copied before the February 29 check, so a Cancel
                        // answer there leaves them saved but skips the timer string and does not
                        // close the dialog.
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.SelectedMode = SelectedMode;

                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.YearValue = this.SelectedYearValue;
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.DayYearValue = this.SelectedDayYearValue;
                        // Only day 29 with February's name triggers the alert. Day 30 or 31 cannot
                        // be entered for February, because MaxMonthValue is 29.
                        ScheduleViewModel.ActiveRefreshSettings.TimeSettings.MonthText = this.SelectedMonthText;
                        //Warning!February 29th does not exist in every year
                        if ((SelectedDayYearValue == 29) && (SelectedMonthText == ResourceWrapper.AgentSchedulerFebruaryText))
                        {
                            if (AlertBox.Show(("Some years have 28 days in "+ResourceWrapper.AgentSchedulerFebruaryText+" month. For these years, the occurrence will fall on the last day of "+ResourceWrapper.AgentSchedulerFebruaryText+" month."), MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Cancel)
                                return;
                        }
                    }

                    // Set Timer String
                    GetDashboardTimerString(SelectedMode);
                }
                else
                {
                    // For widgets the short-month alert comes before anything is written, so a
                    // Cancel answer leaves the widget's settings unchanged.
                    if (SelectedMode == ResourceWrapper.SchedularMonthMode && DailyScheduling && SelectedDayMonthValue > 28)
                    {
                        if (AlertBox.Show(("Some months have fewer than "+SelectedDayMonthValue + " days. For these months, the occurrence will fall on the last day of month."), MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Cancel)
                            return;
                    }
                    // A new TimeSettings replaces the widget's old one, so fields from any earlier
                    // mode are reset rather than kept.
                    this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings = new TimeSettings();
                    // Marks the widget as having a timer once Set is pressed in the widget path.
                    this.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.IsTimerVisible = true;
                    if (SelectedMode == ResourceWrapper.SchedularHourMode)
                    {
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode = SelectedMode;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedHourMode = this.SelectedHourMode;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedValue = this.SelectedValue;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.Hours = this.Hours;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.Minutes = this.Minutes;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.Seconds = this.Seconds;
                    }
                    else if (SelectedMode == ResourceWrapper.SchedularDailyMode)
                    {
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode = SelectedMode;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.DayValue = SelectedDayValue;
                    }
                    else if (SelectedMode == ResourceWrapper.SchedularWeekMode)
                    {
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode = SelectedMode;

                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.WeekValue = SelectedWeekValue;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsSunday = this.IsSunday;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsMonday = this.IsMonday;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsTuesday = this.IsTuesday;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsWednesday = this.IsWednesday;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsThursday = this.IsThursday;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsFriday = this.IsFriday;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.IsSaturday = this.IsSaturday;
                        // This relies on the new TimerSettings having just received the day flags,
                        // since getSelectedWeekValue reads them from SelectedWidget.TimerSettings.
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedWeekDay = getSelectedWeekValue(ScheduleViewModel.ActiveRefreshSettings);
                    }
                    else if (SelectedMode == ResourceWrapper.SchedularMonthMode)
                    {
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode = SelectedMode;

                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.DailyScheduling = this.DailyScheduling;
                        if (DailyScheduling)
                        {
                            ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.DayMonthValue = this.SelectedDayMonthValue;
                            ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.MonthValue = this.SelectedmonthValue;
                        }
                        else
                        {
                            ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.LastDayMonthValue = this.SelectedLastdayMonthValue;
                        }
                    }
                    else if (SelectedMode == ResourceWrapper.SchedularYearMode)
                    {
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.SelectedMode = SelectedMode;

                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.YearValue = this.SelectedYearValue;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.DayYearValue = this.SelectedDayYearValue;
                        ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings.MonthText = this.SelectedMonthText;
                        // The same February 29 alert as the dashboard path. The fields are already
                        // copied here, and a Cancel answer skips the widget-list update below.
                        if ((SelectedDayYearValue == 29) && (SelectedMonthText == ResourceWrapper.AgentSchedulerFebruaryText))
                        {
                            if (AlertBox.Show(("Some years have 28 days in " + ResourceWrapper.AgentSchedulerFebruaryText + " month. For these years, the occurrence will fall on the last day of " + ResourceWrapper.AgentSchedulerFebruaryText + " month."), MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Cancel)
                                return;
                        }
                    }

                    // SelectedWidget may be a separate object from the entry in Widgets, so the
                    // matching entry, found by ID, gets the same TimerSettings reference.
                    foreach (WidgetDetails widget in ScheduleViewModel.ActiveRefreshSettings.Widgets)
                    {
                        if (widget.ID == ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.ID)
                        {
                            widget.TimerSettings = ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerSettings;
                        }
                    }

                    // The widget path saves the text already built by GetTimerString, while the
                    // dashboard path calls GetDashboardTimerString instead.
                    ScheduleViewModel.ActiveRefreshSettings.SelectedWidget.TimerString = DisplayTimerString;
                }
            }
            // The debug log records DisplayTimerString for both paths, although the dashboard path
            // saved its text to ActiveRefreshSettings.TimerString.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                EventLogger.ParameterDictionary.Add("The selected timer value is: ", this.DisplayTimerString);
                EventLogger.LogEvent("Set button is clicked in the timer settings window",
                    EventLogger.Module.ScheduleSettings);
            }
            // Reached only when no confirmation was cancelled, and also when ScheduleViewModel or
            // ActiveRefreshSettings is null, in which case nothing is saved.
            this.IsClose = true;
        }

        /// <summary>
        /// Forming the ScheduledWeekDays string value
        /// </summary>
        /// <param name="refreshSetting"></param>
        /// <returns></returns>
        static string getSelectedWeekValue(RefreshSettingsInformation refreshSetting)
        {
            // The new instance is replaced in both branches below, so the flags are always read
            // from the settings that TimerHandler has just written.
            TimeSettings timeSetting = new TimeSettings();
            // The basis flag decides the source, matching the branch of TimerHandler that called
            // this method.
            if (refreshSetting.IsDashboardBasis)
            {
                timeSetting = refreshSetting.TimeSettings;
            }
            else
            {
                timeSetting = refreshSetting.SelectedWidget.TimerSettings;
            }
            string weekValue = string.Empty;
            //Sun
            if (timeSetting.IsSunday)
            {
                // Appending an int to a string adds its decimal digit, so this appends "1", not an
                // arithmetic sum.
                weekValue = weekValue + 1;
            }

            //Mon
            if (timeSetting.IsMonday)
            {
                weekValue = weekValue + 2;
            }

            //Tue
            if (timeSetting.IsTuesday)
            {
                weekValue = weekValue + 3;
            }

            //Wed
            if (timeSetting.IsWednesday)
            {
                weekValue = weekValue + 4;
            }

            //Thu
            if (timeSetting.IsThursday)
            {
                weekValue = weekValue + 5;
            }

            //Fri
            if (timeSetting.IsFriday)
            {
                weekValue = weekValue + 6;
            }

            //Sat
            if (timeSetting.IsSaturday)
            {
                weekValue = weekValue + 7;
            }
            // Each day adds one digit, so the result has between zero and seven characters, and
            // digits never repeat.
            return weekValue;
        }

        /// <summary>
        /// Cancel Click Action
        /// </summary>
        /// <param name="obj"></param>
        public void CancelHandler(object obj)
        {
            // Closes without copying anything into the shared settings; the edits made in this
            // dialog are dropped.
            this.IsClose = true;
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                // Unlike the other log calls, the shared parameter dictionary is not cleared
                // before this Add.
                EventLogger.ParameterDictionary.Add("Current timer string value is: ", this.DisplayTimerString);
                EventLogger.LogEvent("Cancel button is clicked in the timer settings window",
                   EventLogger.Module.ScheduleSettings);
            }
        }
    }
}
