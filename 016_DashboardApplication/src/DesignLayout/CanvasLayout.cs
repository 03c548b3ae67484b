namespace DashboardApplication.DesignLayout
{
  /// <summary>
  /// Layout of the design canvas.
  /// </summary>
  public enum CanvasLayout
  {
    /// <summary>
    /// Canvas layout choices. The Custom values are kept separate from the Desktop values of the
    /// same kind.
    /// </summary>
    DesktopFreeform,
    DesktopGridCanvas,
    Vertical,
    CustomGridCanvas,
    CustomFreeform,
    Responsive,
    SingleViewModel
  }

  /// <summary>
  /// Zone of the dashboard.
  /// </summary>
  public enum DashboardZone
  {
    /// <summary>
    /// Distinguishes the main design area from the filter area.
    /// </summary>
    DesignerZone,
    FilterZone
  }

  /// <summary>
  /// Size of the freeform canvas.
  /// </summary>
  public enum FreeformSize
  {
    /// <summary>
    /// Only two freeform sizes are defined.
    /// </summary>
    Small,
    Large
  }
}
