namespace DashboardApplication.Modules.Controls
{
  /// <summary>
  /// Direction in which values are considered better.
  /// </summary>
  public enum ValueDirection
  {
    /// <summary>
    /// Lower values are better.
    /// </summary>
    LowerValuesAreBetter,

    /// <summary>
    /// Higher values are better.
    /// </summary>
    HigherValuesAreBetter
  }
}
