namespace DashboardApplication.ViewModel
{
  /// <summary>
  /// Determines which one will be selected from the command in ListView.
  /// </summary>
  public enum DialogMenu
  {
    /// <summary>
    /// Returns Export.
    /// </summary>
    Export,

    /// <summary>
    /// Returns import.
    /// </summary>
    Import,

    /// <summary>
    /// Determines Copy from another dashboard.
    /// </summary>
    CopyFrom,

    /// <summary>
    /// Determiens View user.
    /// </summary>
    ViewUsers
  }
}
