/*
 * A result state whose zero default is None, followed by Success or Error.
 */
namespace DashboardApplication.ViewModel
{
  public enum AutomapStatus
  {
    None,
    Success,
    Error
  }
}
