/*
 * A trigger action bound to a FilterBox; on invoke it only reads the target's view model into a
 * local.
 */
using System.Windows.Interactivity;
using DashboardApplication.Views.UserControls;
namespace DashboardApplication.Actions
{
    public class FilterBoxSearchAction:TargetedTriggerAction<FilterBox>
    {
        protected override void Invoke(object parameter)
        {
            var model = Target.ViewModel;
        }
    }
}
