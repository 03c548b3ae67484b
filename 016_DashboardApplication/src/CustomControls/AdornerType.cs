namespace DashboardApplication
{
    /// <summary>
    /// The element that a guidance adorner (ContactAdorner) points at.
    /// </summary>
    public enum AdornerType
    {
        DashboardContainer,
        DataSourceContainer,
        LinkedDashboardContainer,
        WidgetContainer,
        GuidanceButton,
        InitialWizard,
        LogOnUser,
        ScrollableDashboardWizard,
        TitleEditor,
        UpdateDataButtonToolTipUC
    }
}
