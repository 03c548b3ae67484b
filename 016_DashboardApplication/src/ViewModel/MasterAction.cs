namespace DashboardApplication.ViewModel
{
  /// <summary>
  /// Sets the action as either Add or Remove
  /// </summary>
  public enum MasterAction
  {
    /// <summary>
    /// Gets or sets as Add
    /// </summary>
    Add,

    /// <summary>
    /// Gets or sets as Remove
    /// </summary>
    Remove
  }
}
