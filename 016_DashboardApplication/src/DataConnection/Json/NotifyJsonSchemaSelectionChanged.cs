namespace DashboardApplication.DataConnection.Json
{
    /// <summary>
    /// Handles a change of the selection of a JSON schema node.
    /// </summary>
    /// <param name="sender">The <see cref="JsonCustomSchemaSource"/> whose selection changed.</param>
    internal delegate void NotifyJsonSchemaSelectionChanged(object sender);
}
