/*
 * Filter scope: all items, only selected items, or only unselected items.
 */
namespace DashboardApplication.ViewModel
{
  public enum FilterType
  {
    All ,
    Selected,
    UnSelected 
  }
}
