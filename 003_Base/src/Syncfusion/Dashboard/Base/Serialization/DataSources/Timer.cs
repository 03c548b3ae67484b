using System.Collections.ObjectModel;
using System.Collections.Generic;
namespace Syncfusion.Dashboard.Base.Serialization.DataSources
{
    /// <summary>
    /// The refresh interval of a dashboard or widget, as the viewer sends it in its auto refresh
    /// settings; the service only passes it on.
    /// </summary>
    public class Timer
    {
        public System.Guid Id { get; set; }

        public string Mode { get; set; }

        public string Name { get; set; }

        public RefreshType Type { get; set; }

        public HourlySchedule HourlySchedule { get; set; }

        public DailySchedule DailySchedule { get; set; }

        public WeeklySchedule WeeklySchedule { get; set; }

        public MonthlySchedule MonthlySchedule { get; set; }

        public YearlySchedule YearlySchedule { get; set; }
    }

    /// <summary>
    /// The refresh settings of one dashboard of a package: whether and when its data is reloaded.
    /// </summary>
    public class Dashboards
    {
        public bool AutoRefresh { get; set; }

        public bool ClientCatching { get; set; }

        public System.Guid ID { get; set; }

        public string Name { get; set; }

        public List<Timer> TimerSettings { get; set; } = new List<Timer>();

        public bool TraceData { get; set; }

        public ObservableCollection<string> Widgets { get; set; }

        public RefreshType RefreshType { get; set; }
    }

    /// <summary>Whether a refresh reloads a whole dashboard or one widget.</summary>
    public enum RefreshType
    {
        Dashboard,
        Widget
    }

    /// <summary>A refresh every few hours, minutes and seconds.</summary>
    public class HourlySchedule
    {
        public int Hours { get; set; }

        public int Minutes { get; set; }

        public int Seconds { get; set; }

        public string SelectedHourMode { get; set; }

        public double SelectedHourValue { get; set; }
    }

    /// <summary>A refresh every few days.</summary>
    public class DailySchedule
    {
        public int Days { get; set; }
    }

    /// <summary>A refresh on chosen days of every few weeks.</summary>
    public class WeeklySchedule
    {
        public int Week { get; set; }

        public string WeekDays { get; set; }
    }

    /// <summary>A refresh on a day of every few months.</summary>
    public class MonthlySchedule
    {
        public int Day { get; set; }

        public int Month { get; set; }
    }

    /// <summary>A refresh on a day of a month every few years.</summary>
    public class YearlySchedule
    {
        public int Day { get; set; }

        public int Month { get; set; }

        public int Year { get; set; }
    }
}
