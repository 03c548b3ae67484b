using System;
using System.Collections.Generic;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// When a dashboard or widget refreshes: the mode (hourly, daily, weekly, monthly, yearly)
    /// and the values of that mode, as the schedule window sets them.
    /// </summary>
    public class TimeSettings
    {
        public TimeSettings()
        {
            this.Weeks = new List<string>();
        }

        /// <summary>
        /// The schedule mode, one of the scheduler's mode names.
        /// </summary>
        public string SelectedMode { get; set; }

        /// <summary>
        /// Unit of the hourly interval.
        /// </summary>
        public string SelectedHourMode { get; set; }

        public double SelectedValue { get; set; }

        public TimeSpan HourValue { get; set; }

        public int Hours { get; set; }

        public int Minutes { get; set; }

        public int Seconds { get; set; }

        /// <summary>
        /// Interval in days of the daily schedule.
        /// </summary>
        public int DayValue { get; set; }

        /// <summary>
        /// Interval in weeks of the weekly schedule.
        /// </summary>
        public int WeekValue { get; set; }

        /// <summary>
        /// Week days of the weekly schedule, as digits from 1 (Sunday) to 7 (Saturday).
        /// </summary>
        public string SelectedWeekDay { get; set; }

        /// <summary>
        /// Week days left out of the weekly schedule.
        /// </summary>
        public List<string> Weeks { get; set; }

        public bool IsSunday { get; set; }

        public bool IsMonday { get; set; }

        public bool IsTuesday { get; set; }

        public bool IsWednesday { get; set; }

        public bool IsThursday { get; set; }

        public bool IsFriday { get; set; }

        public bool IsSaturday { get; set; }

        /// <summary>
        /// Day of the month of the monthly schedule; 32 stands for the last day.
        /// </summary>
        public int DayMonthValue { get; set; }

        /// <summary>
        /// Interval in months of the monthly schedule on a given day.
        /// </summary>
        public int MonthValue { get; set; }

        /// <summary>
        /// Interval in months of the monthly schedule on the last day.
        /// </summary>
        public int LastDayMonthValue { get; set; }

        /// <summary>
        /// Set when the monthly schedule runs on a given day.
        /// </summary>
        public bool DailyScheduling { get; set; }

        /// <summary>
        /// Set when the monthly schedule runs on the last day.
        /// </summary>
        public bool DayScheduling { get; set; }

        public int YearValue { get; set; }

        public string MonthText { get; set; }

        public int DayYearValue { get; set; }
    }
}
