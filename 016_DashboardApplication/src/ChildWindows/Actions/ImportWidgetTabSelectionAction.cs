/*
 * Enables the widget import dialog's Import button from the checked widgets on the computer tab.
 * Every other tab fetches widgets from the server on a background worker and keeps only those
 * marked downloadable. Once the fetch finishes, the button is enabled when any server widget is
 * checked. Input to the dialog is blocked and an alert box is set busy until the worker completes.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Newtonsoft.Json;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.Model.Common;
using DashboardApplication.PublishHelpers;
using Syncfusion.DashboardDesigner.Security.Model;

namespace DashboardApplication.ChildWindows.Actions
{
    internal class ImportWidgetTabSelectionAction : TargetedTriggerAction<ImportWidget>
    {
        protected override void Invoke(object parameter)
        {
            // Ignores SelectionChanged events bubbling from controls inside the tabs, reacting
            // only to the tab control itself.
            if ((parameter as SelectionChangedEventArgs).OriginalSource is TabControl)
            {
                // Any tab other than the computer tab is treated as the server tab.
                if (Target.DataTabControl.SelectedItem != null && ((Target.DataTabControl.SelectedItem as TabItem).Header.ToString() == ResourceWrapper.ImportHeaderComputer))
                {
                    Target.import.IsEnabled = Target.ImportViewModel.WidgetCollection.Any(source => source.IsChecked == true);
                }
                else
                {
                    Target.IsHitTestVisible = false;
                    BackgroundWorker backgroundWorker = new BackgroundWorker();

                    AlertBox alertBox = new AlertBox { Owner = Target, AbortButton = { Visibility = Visibility.Hidden }, IsBusy = true, WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataFetch, WaitingText = ResourceWrapper.ImportingDataSourceText };

                    // With no current user the worker has no DoWork handler, so completion runs
                    // immediately against the existing ServerWidgets.
                    if (UserHandler.Manager.CurrentUser != null)
                    {
                        backgroundWorker.DoWork += (obj, args) =>
                        {
                            var worker = args.Argument as ImportWidget;
                            var widgets = DashboardServerUtilities.GetWidgets();
                            if (widgets != null)
                                if (widgets.Result != null)
                                {
                                    var collection = new System.Collections.ObjectModel.Collection<ItemDetail>();
                                    // Only entries whose CanDownload equals true are kept.
                                    foreach (
                                        var itemDetailses in
                                            widgets.Result.Where(i => i.CanDownload == true))
                                    {
                                        collection.Add(itemDetailses);
                                    }
                                    worker.ImportViewModel.ServerWidgets = collection;
                                }
                                else
                                    worker.ImportViewModel.ServerWidgets = new System.Collections.ObjectModel.Collection<ItemDetail>();
                        };
                    }
                    // Raised on the starting thread, so control properties can be set directly. It
                    // also restores hit testing when DoWork throws, because the worker still
                    // completes in that case.
                    backgroundWorker.RunWorkerCompleted += (obj, args) =>
                    {
                        Target.IsHitTestVisible = true;
                        alertBox.IsBusy = false;
                        Target.import.IsEnabled = Target.ImportViewModel.ServerWidgets.Any(source => source.IsChecked == true);
                    };
                    backgroundWorker.RunWorkerAsync(Target);
                }
            }
        }
    }
}
