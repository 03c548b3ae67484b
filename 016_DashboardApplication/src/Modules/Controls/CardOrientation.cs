
/*
 * Chooses whether cards go in rows, in columns, or arrange automatically.
 */
namespace DashboardApplication.Modules.Controls
{
  public enum CardOrientation
  {
    ArrangeCardsInRows,
    ArrangeCardsInColumns, 
    AutoArrange
  }
}
