/*
 * Fills three choice lists for a scheduling control once its XAML has loaded: twelve month names,
 * five week-of-month ordinals and ten day options. Each list is built from localized resource
 * strings and set as the items source of a named list control, so the shown text follows the
 * active resource set.
 */
namespace DashboardApplication.ChildWindows.Views
{
    using System.Collections.Generic;
    using System.Windows.Controls;
    using DashboardApplication.Localization;

    /// <summary>
    /// Interaction logic for AgentSchedular.xaml
    /// </summary>
    public partial class AgentScheduler : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the AgentScheduler class.
        /// </summary>
        public AgentScheduler()
        {
            // This has to run first, because it creates monthView, weeksOfMonth and daysOfWeek;
            // before it they are null and the assignments below would throw.
            this.InitializeComponent();
            // Months are added in calendar order, so an item's index plus one is its month number;
            // for example, index 2 holds March.
            List<string> months = new List<string>();
            months.Add(ResourceWrapper.AgentSchedulerJanuaryText);
            months.Add(ResourceWrapper.AgentSchedulerFebruaryText);
            months.Add(ResourceWrapper.AgentSchedulerMarchText);
            months.Add(ResourceWrapper.AgentSchedulerAprilText);
            months.Add(ResourceWrapper.AgentSchedulerMayText);
            months.Add(ResourceWrapper.AgentSchedulerJuneText);
            months.Add(ResourceWrapper.AgentSchedulerJulyText);
            months.Add(ResourceWrapper.AgentSchedulerAugustText);
            months.Add(ResourceWrapper.AgentSchedulerSeptemberText);
            months.Add(ResourceWrapper.AgentSchedulerOctoberText);
            months.Add(ResourceWrapper.AgentSchedulerNovemberText);
            months.Add(ResourceWrapper.AgentSchedulerDecemberText);
            this.monthView.ItemsSource = months;

            // Four ordinals are followed by a "last" entry, so index 4 means the final week of the
            // month rather than a fifth week.
            List<string> weekOfMonth = new List<string>();
            weekOfMonth.Add(ResourceWrapper.AgentSchedulerFirstText);
            weekOfMonth.Add(ResourceWrapper.AgentSchedulerSecondText);
            weekOfMonth.Add(ResourceWrapper.AgentSchedulerThirdText);
            weekOfMonth.Add(ResourceWrapper.AgentSchedulerFourthText);
            weekOfMonth.Add(ResourceWrapper.AgentSchedulerLastText);
            this.weeksOfMonth.ItemsSource = weekOfMonth;

            // Three group options (all days, weekday, weekend day) come before the single days, so
            // Sunday sits at index 3 and Saturday at index 9.
            List<string> days = new List<string>();
            days.Add(ResourceWrapper.AgentSchedulerAllDaysText);
            days.Add(ResourceWrapper.AgentSchedulerWeekdayText);
            days.Add(ResourceWrapper.AgentSchedulerWeekendDayText);
            days.Add(ResourceWrapper.SchedulerWindowRecursSunday);
            days.Add(ResourceWrapper.SchedulerWindowRecursMonday);
            days.Add(ResourceWrapper.SchedulerWindowRecursTuesday);
            days.Add(ResourceWrapper.SchedulerWindowRecursWednesday);
            days.Add(ResourceWrapper.SchedulerWindowRecursThursday);
            days.Add(ResourceWrapper.SchedulerWindowRecursFriday);
            days.Add(ResourceWrapper.SchedulerWindowRecursSaturday);
            this.daysOfWeek.ItemsSource = days;
        }
    }
}
