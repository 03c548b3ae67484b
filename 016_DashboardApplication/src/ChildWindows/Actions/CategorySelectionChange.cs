/*
 * Copies the category combo box's selected value into the publish view model whenever the trigger
 * fires.
 */
using System.Windows.Interactivity;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.ChildWindows.Views;
using log4net;
using System.Windows.Media.Animation;
using Syncfusion.DashboardDesigner.Security.Model;

namespace DashboardApplication.ChildWindows.Actions
{
    public class CategorySelectionChange : TargetedTriggerAction<PublishWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target != null)
            {
                // The as cast gives null for anything that is not a PublishCategory, so
                // SelectedCategory is cleared rather than an exception thrown.
                Target.PublishViewModel.SelectedCategory = Target.CatagoryCombo.SelectedValue as PublishCategory;
            }
        }
    }
}
