namespace DashboardApplication.Modules.Controls
{
  /// <summary>
  /// Gauge Design Format Options
  /// </summary>
  public enum GaugeLabelFormat
  {
    /// <summary>
    /// Gets or sets the format style as Abbreviated.
    /// </summary>
    Abbreviated,

    /// <summary>
    /// Gets or sets the format style as General.
    /// </summary>
    General,

    /// <summary>
    /// Gets or sets the format style as Currency.
    /// </summary>
    Currency,

    /// <summary>
    /// Gets or sets the format style as Percentage.
    /// </summary>
    Percentage,

    /// <summary>
    /// Gets or sets the format style as Custom.
    /// </summary>
    Custom
  }

  /// <summary>
  /// Where a gauge label is placed relative to the gauge.
  /// </summary>
  internal enum GaugeLabelPosition
  {
    Center,
    Bottom,
    Left,
    Right,
    Top
  }
}
