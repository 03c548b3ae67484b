namespace DashboardApplication.DataModel
{
    /// <summary>
    /// How a widget's selection filters its target, as the selection's FilterType text names it.
    /// </summary>
    public enum FilterType
    {
        Include
    }
}
