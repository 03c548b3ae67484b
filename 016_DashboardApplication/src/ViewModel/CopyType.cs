namespace DashboardApplication.ViewModel
{
  /// <summary>
  /// Type of Copy.
  /// </summary>
  public enum CopyType
  {
    /// <summary>
    /// Replace the datasource or widget.
    /// </summary>
    Replace,

    /// <summary>
    /// Merge the datasource and widget.
    /// </summary>
    Merge
  }
}
