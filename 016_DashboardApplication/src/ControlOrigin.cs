namespace DashboardApplication
{
    /// <summary>
    /// How a widget came onto the dashboard: newly added, loaded from a saved dashboard, cloned from
    /// another widget, or restored by undo/redo.
    /// </summary>
    public enum ControlOrigin
    {
        New,
        Saved,
        Cloned,
        UndoRedo
    }
}
