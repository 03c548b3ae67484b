namespace DashboardApplication.Modules.Controls.Themes
{
  /// <summary>
  /// Defines the constants that specify the theme in control.
  /// </summary>
  public enum ControlTheme
  {
    /// <summary>
    /// Apply the dark theme to the control.
    /// </summary>
    Dark, 

    /// <summary>
    /// Apply the light theme to the control.
    /// </summary>
    Light
  }
}
