/*
 * Each run flips IsMasterCollectionSortedDescription and replaces MasterCollectionList with a new
 * collection sorted by DisplayName in that direction. An empty list is left alone and the flag is
 * not flipped.
 */
using System.Linq;
using System.Windows.Interactivity;
using DashboardApplication.Views;
using DashboardApplication.DesignerLogManager;

namespace DashboardApplication.Actions
{
    public class SortMasterControlAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target.ViewModel.MasterCollectionList.Count > 0)
            {
                // The flag is flipped first, so it describes the order applied now: true sorts
                // descending, false ascending.
                Target.ViewModel.IsMasterCollectionSortedDescription = !Target.ViewModel.IsMasterCollectionSortedDescription;
                var sortitems = Target.ViewModel.IsMasterCollectionSortedDescription
                   ? Target.ViewModel.MasterCollectionList.OrderByDescending(x => x.DisplayName).ToList()
                   : Target.ViewModel.MasterCollectionList.OrderBy(x => x.DisplayName).ToList();

                // The list is replaced with a new ObservableCollection holding the sorted items
                // instead of being reordered in place.
                Target.ViewModel.MasterCollectionList = new System.Collections.ObjectModel.ObservableCollection<DashboardApplication.ViewModel.MasterInformation>(sortitems);
                
            }
        }
    }
}
