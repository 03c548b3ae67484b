namespace DashboardApplication.DataConnection.Converter
{
    /// <summary>
    /// The recurrence types of a schedule, in the order in which SchedulerTypeVisibilityConverter
    /// shows their elements.
    /// </summary>
    public enum SchedulerType
    {
        Once,
        Daily,
        Weekly,
        Monthly,
        Yearly
    }
}
