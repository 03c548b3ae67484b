/*
 * Each run flips IsSlaveCollectionSortedDescription and replaces SlaveCollectionList with a new
 * collection sorted by DisplayName in that direction. An empty list is left alone and the flag is
 * not flipped.
 */
using System.Linq;
using System.Windows.Interactivity;
using DashboardApplication.Views;
using DashboardApplication.DesignerLogManager;

namespace DashboardApplication.Actions
{
    public class SortListenersAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target.ViewModel.SlaveCollectionList.Count > 0)
            {
                   // The flag is flipped first, so it describes the order applied now: true sorts
                   // descending, false ascending.
                   Target.ViewModel.IsSlaveCollectionSortedDescription = !Target.ViewModel.IsSlaveCollectionSortedDescription;
                   var sortitems = Target.ViewModel.IsSlaveCollectionSortedDescription
                      ? Target.ViewModel.SlaveCollectionList.OrderByDescending(x => x.DisplayName).ToList()
                      : Target.ViewModel.SlaveCollectionList.OrderBy(x => x.DisplayName).ToList();

                   // The list is replaced with a new ObservableCollection holding the sorted items
                   // instead of being reordered in place.
                   Target.ViewModel.SlaveCollectionList = new System.Collections.ObjectModel.ObservableCollection<DashboardApplication.ViewModel.SlaveInformation>(sortitems);
             
            }
        }
    }
}
