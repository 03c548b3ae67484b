/*
 * Two trigger actions give the designer's shared data-design view model to a filter window when it
 * loads: one for the relational filter window and one for the SSAS initial-filter window. Each
 * reads that view model from the main window's dashboard designer. When the initial filter list
 * has entries, a BackgroundWorker makes the assignment. Its DoWork marshals back to the UI thread
 * with Dispatcher.Invoke. Meanwhile the window is blocked from hit testing and a busy alert box
 * with no abort button is shown; completion restores input and clears the busy state. With no
 * initial filters, the assignment happens directly.
 */
using DashboardApplication.Views.UserControls;
using System.Windows;
using System.Windows.Interactivity;
using DashboardApplication.DataConnection.Views;
using System.ComponentModel;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions
{
    public class FilterWindowLoadedAction : TargetedTriggerAction<FilterWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target != null && Target.ViewModel != null)
            {
                MainWindow mwind = Application.Current.MainWindow as MainWindow;
                DashboardApplication.DataConnection.ViewModel.DataDesignViewModel designViewModel = mwind.DashboardDesigner.DataDesignView.ViewModel;
                if (designViewModel.InitialFilterList != null && designViewModel.InitialFilterList.Count > 0)
                {
                    // Input stays disabled on the window until RunWorkerCompleted sets
                    // IsHitTestVisible back to true.
                    Target.IsHitTestVisible = false;
                    BackgroundWorker worker = new BackgroundWorker();
                    AlertBox alertbox = new AlertBox() { Owner = Target, AbortButton = { Visibility = Visibility.Collapsed }, IsBusy = true, WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataFetch, WaitingText = ResourceWrapper.LoadingFiltersText };
                    if (mwind != null && mwind.DashboardDesigner != null && mwind.DashboardDesigner.DataDesignView.ViewModel != null)
                    {
                        // DoWork runs on a thread-pool thread, and the window arrives as
                        // args.Argument from RunWorkerAsync(Target). Dispatcher.Invoke blocks the
                        // worker until the assignment has run on the UI thread, so completion
                        // fires only after the view model is set.
                        worker.DoWork += (obj, args) =>
                        {
                            var datawind = args.Argument as FilterWindow;
                            this.Dispatcher.Invoke(() =>
                            {
                                datawind.ViewModel.DataDesignViewModel = designViewModel;
                            });

                        };
                    }
                    // RunWorkerCompleted is raised back on the UI thread that started the worker,
                    // so it can touch the window directly: it re-enables input, ends the busy
                    // state and returns focus.
                    worker.RunWorkerCompleted += (obj, args) =>
                    {
                        Target.IsHitTestVisible = true;
                        alertbox.IsBusy = false;
                        Target.Focus();
                    };
                    // Target is passed as the worker argument and read back in DoWork.
                    worker.RunWorkerAsync(Target);
                }

                else
                {
                    // There are no initial filters to load, so the view model is set synchronously
                    // without the busy indicator.
                    Target.ViewModel.DataDesignViewModel = designViewModel;
                }
            }
        }

    }
    /// <summary>
    /// Follows the same flow as FilterWindowLoadedAction but sets SsasViewModel; its completion
    /// handler does not refocus the window.
    /// </summary>
    public class SSASFilterWindowLoadedAction : TargetedTriggerAction<SsasInitialFilterWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target != null && Target.SsasViewModel != null)
            {
                MainWindow mwind = Application.Current.MainWindow as MainWindow;
                DashboardApplication.DataConnection.ViewModel.DataDesignViewModel designViewModel = mwind.DashboardDesigner.DataDesignView.ViewModel;
                if (designViewModel.InitialFilterList != null && designViewModel.InitialFilterList.Count > 0)
                {
                    Target.IsHitTestVisible = false;
                    BackgroundWorker worker = new BackgroundWorker();
                    AlertBox alertbox = new AlertBox() { Owner = Target, AbortButton = { Visibility = Visibility.Collapsed }, IsBusy = true, WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataFetch, WaitingText = ResourceWrapper.LoadingFiltersText };                    
                    if (mwind != null && mwind.DashboardDesigner != null && mwind.DashboardDesigner.DataDesignView.ViewModel != null)
                    {
                        worker.DoWork += (obj, args) =>
                        {
                            var datawind = args.Argument as SsasInitialFilterWindow;
                            this.Dispatcher.Invoke(() =>
                            {
                                datawind.SsasViewModel.DataDesignViewModel = designViewModel;
                            });

                        };
                    }
                    worker.RunWorkerCompleted += (obj, args) =>
                    {
                        Target.IsHitTestVisible = true;
                        alertbox.IsBusy = false;
                    };
                    worker.RunWorkerAsync(Target);
                }

                else
                {
                    Target.SsasViewModel.DataDesignViewModel = designViewModel;
                }
            }
        }
    }
}
