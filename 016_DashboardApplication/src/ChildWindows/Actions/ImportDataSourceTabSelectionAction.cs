/*
 * Keeps the import dialog's Import button in step with the selected tab. On the recent and
 * computer tabs, the button is enabled when any listed source is checked. Any other tab starts a
 * background fetch of data sources from the server, and the button is then re-evaluated against
 * the server list. During the fetch the dialog ignores input and an alert box is set busy.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Newtonsoft.Json;
using DashboardApplication.ChildWindows.UserControls;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.Model.Common;
using DashboardApplication.PublishHelpers;
using Syncfusion.DashboardDesigner.Security.Model;

namespace DashboardApplication.ChildWindows.Actions
{
    internal class ImportDataSourceTabSelectionAction : TargetedTriggerAction<ImportDataSource>
    {
        protected override void Invoke(object parameter)
        {
            // SelectionChanged bubbles up from lists and combo boxes inside the tabs; checking the
            // original source limits the action to tab switches.
            if ((parameter as SelectionChangedEventArgs).OriginalSource is TabControl)
            {
                if (Target.DataTabControl.SelectedItem != null && (Target.DataTabControl.SelectedItem as TabItem).Header.ToString() == ResourceWrapper.ImportRecentHeader && Target.ImportViewModel.RecentDataSources != null)
                {
                    Target.import.IsEnabled = Target.ImportViewModel.RecentDataSources.Any(source => source.IsChecked == true);
                    return;
                }

                if (Target.DataTabControl.SelectedItem != null && (Target.DataTabControl.SelectedItem as TabItem).Header.ToString() == ResourceWrapper.ImportHeaderComputer)
                {
                    Target.import.IsEnabled = Target.ImportViewModel.DataCollection.Any(source => source.IsChecked == true);
                }
                else
                {
                    Target.IsHitTestVisible = false;
                    BackgroundWorker backgroundWorker = new BackgroundWorker();
                    AlertBox alertBox = new AlertBox { Owner = Target, AbortButton = { Visibility = Visibility.Hidden }, IsBusy = true, WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataFetch, WaitingText = ResourceWrapper.ImportingDataSourceText };

                    // Without a current user no DoWork handler is attached, so the worker finishes
                    // at once and only the completion handler runs, testing whatever
                    // ServerDataSource already holds.
                    if (UserHandler.Manager.CurrentUser != null)
                    {
                        backgroundWorker.DoWork += (obj, args) =>
                        {
                            var worker = args.Argument as ImportDataSource;
                            var items = DashboardServerUtilities.GetItems(PublishType.DataSource);
                            // A missing result becomes an empty list, while a null response leaves
                            // the previous list in place.
                            if (items != null) worker.ImportViewModel.ServerDataSource = items.Result != null ? items.Result.ToList() : new System.Collections.Generic.List<ApiItemDetail>();
                        };
                    }
                    // BackgroundWorker raises this on the thread that started it, so dialog
                    // controls can be updated here directly.
                    backgroundWorker.RunWorkerCompleted += (obj, args) =>
                    {
                        Target.IsHitTestVisible = true;
                        alertBox.IsBusy = false;
                        Target.import.IsEnabled = Target.ImportViewModel.ServerDataSource.Any(source => source.IsChecked == true);
                    };
                    // The dialog is passed as the worker argument and read back from args.Argument
                    // inside DoWork.
                    backgroundWorker.RunWorkerAsync(Target);
                }
            }
        }
    }
}
