
/*
 * Gauge layout choice, where columns rather than rows is the zero default.
 */
namespace DashboardApplication.Modules.Controls
{
  public enum GaugeDesign
  {
    ArrangeGaugeInColumns,
    ArrangeGaugeInRows,
    AutoArrange
  }
}
