namespace DashboardApplication.ChildWindows.Model
{
    /// <summary>
    /// The target server that a data source of the publish window is moved to; the names are those of
    /// ConnectionProviderType, which the serializer parses them back into.
    /// </summary>
    public enum ConnectionType
    {
        SqlServer,
        Hive,
        Odbc
    }

    /// <summary>
    /// Where a publish model stands in the publish window.
    /// </summary>
    public enum PublishState
    {
    }

    /// <summary>
    /// The daily recurrence that a publish model's schedule keeps.
    /// </summary>
    public enum DailySchedulerType
    {
    }

    /// <summary>
    /// The weekly recurrence that a publish model's schedule keeps.
    /// </summary>
    public enum WeeklySchedulerType
    {
    }

    /// <summary>
    /// The monthly recurrence that a publish model's schedule keeps.
    /// </summary>
    public enum MonthlySchedulerType
    {
    }

    /// <summary>
    /// The yearly recurrence that a publish model's schedule keeps.
    /// </summary>
    public enum YearlySchedulerType
    {
    }
}
