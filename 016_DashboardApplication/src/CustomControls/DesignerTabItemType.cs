namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// What a tab of the designer holds.
    /// </summary>
    public enum DesignerTabItemType
    {
        /// <summary>The design canvas of a dashboard.</summary>
        DashboardDesigner,

        /// <summary>The data design view of a data source.</summary>
        DataSource,

        /// <summary>The designer of one widget.</summary>
        Control,

        /// <summary>The designer of the dashboard's filter area.</summary>
        Filter
    }

    /// <summary>
    /// What a tab header shows: a dashboard, a data source or a widget.
    /// </summary>
    public enum TabContentType
    {
        Dashboard,
        DataSource,
        Control
    }
}
