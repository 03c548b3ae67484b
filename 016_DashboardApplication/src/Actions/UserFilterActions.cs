/*
 * Trigger actions that drive the user filter window, each acting through the view model of its
 * target UserFilterWindow. Checking users or groups rebuilds the selected list, and checking field
 * values marks those users or groups as set and adds or clears their mapping. Loading, retrying,
 * creating or editing a filter, and refreshing values all follow one pattern. The window stops
 * taking hits, a busy AlertBox owned by the window is shown, and the slow view-model calls run on
 * a background worker. Its completion handler restores hit testing and clears the busy state.
 * Where an abort button is offered, its handler cancels and aborts the worker and rolls view-model
 * state back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base;
using System.Windows.Threading;
using DashboardApplication.CustomControls;
using System.ComponentModel;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Linq;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// Checks the check box of corresponding value fields(User or group) when a field value is checked
    /// </summary>
	public class UserGroupSelectionChangeAction : TargetedTriggerAction<UserFilterWindow>
	{

		/// <summary>
		/// Rebuilds SelectedUserOrGroupList from the checked entries of UserGroupList, then
		/// notifies the view model. For example, two checked entries give a two-item list. With
		/// nothing checked and a current SelectedUserOrGroup, the list becomes that single item.
		/// With neither, an empty list is passed on.
		/// </summary>
		protected override void Invoke(object parameter)
		{
			if (Target.ViewModel != null)
			{
				if (Target.ViewModel.ActiveUserFilter != null)
				{
					Target.ViewModel.ActiveUserFilter.SelectedUserOrGroupList = Target.ViewModel.ActiveUserFilter.UserGroupList.OfType<ServerInformation>().Where(i => i.IsSelected).ToList();

					/*
					 When no item is checked but a user or group is selected,
					 the selected item is added to the list so that its mapping
					 gets updated as well
					 */
					if (Target.ViewModel.ActiveUserFilter.SelectedUserOrGroupList.Count == 0 && Target.ViewModel.ActiveUserFilter.SelectedUserOrGroup != null)
					{
						Target.ViewModel.ActiveUserFilter.SelectedUserOrGroupList = new List<ServerInformation> { Target.ViewModel.ActiveUserFilter.SelectedUserOrGroup };
					}
					// Called only after the list is final, so the view model sees the fallback
					// single-item list when nothing is checked.
					Target.ViewModel.OnUserGroupSelectionChange();
				}
			}
		}
	}

    /// <summary>
    /// Interaction Method : WindowLoaded
    /// Refreshes the list of users and groups for selection
    /// </summary>
    class UserFilterWindowLoadedAction : TargetedTriggerAction<UserFilterWindow>
    {
        /// <summary>
        /// Saved filters on the main window mean a slow fetch, which runs on a background worker
        /// behind an abortable busy box. With none, the fetch runs directly on the UI thread.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void Invoke(object parameter)
        {
            if (Target.ViewModel != null)
            {
                EventLogger.LogEvent("User filter window loading", EventLogger.Module.UserFilter);
                // The trigger's original source being a Button marks a retry request. That result
                // is carried to the worker as IsRetryButton.
                RoutedEventArgs routedArgs = parameter as RoutedEventArgs;
                Button button = routedArgs.OriginalSource as Button;
                if (Target.ViewModel.MainWindow != null && Target.ViewModel.MainWindow.UserFilters != null && Target.ViewModel.MainWindow.UserFilters.Count != 0)
                {
                    // Hit testing stays off until the completion handler (when the work was not
                    // cancelled) or the abort handler turns it back on.
                    Target.IsHitTestVisible = false;
                    var worker = new DashboardApplication.DataConnection.Helpers.CancelSupportedBackgroundWorker { WorkerSupportsCancellation = true };
                    var alertBox = new AlertBox()
                    {
                        Owner = Target,
                        IsBusy = true,
                        WaitingHeaderText = ResourceWrapper.UserFilterWindowTextFetchDataFromServer,
                        WaitingText = ResourceWrapper.UserFilterWindowTextFetchingUserInformation
                    };
                    // Abort handler: restores hit testing, cancels, aborts and disposes the
                    // worker, then clears both the view model's and the main window's user filter
                    // collections. It then refetches users and groups on the UI thread, so the
                    // window ends up with the server list but no saved filters.
                    alertBox.AbortButton.Click += (s, a) =>
                    {
                        Target.IsHitTestVisible = true;
                        worker.CancelAsync();
                        worker.Abort();
                        worker.Dispose();
                        if (Target.ViewModel.UserFilters != null)
                        {
                            Target.ViewModel.UserFilters.Clear();
                        }
                        if (Target.ViewModel.MainWindow != null &&
                            Target.ViewModel.MainWindow.UserFilters != null)
                        {
                            Target.ViewModel.MainWindow.UserFilters.Clear();
                        }
                        Target.ViewModel.FetchUsersAndGroupsFromServer();
                    };
                    // Runs on the worker thread and reads the window from the argument. The retry
                    // path calls RetryDataFetch. Otherwise users and groups are fetched first,
                    // because the saved filter info is loaded against them.
                    worker.DoWork += (obj, args) =>
                    {
                        try
                        {
                            var targetWindow = (args.Argument as UserFilterWorkerArgument).Target;
                            if ((args.Argument as UserFilterWorkerArgument).IsRetryButton)
                            {
                                targetWindow.ViewModel.RetryDataFetch();
                            }
                            else
                            {
                                targetWindow.ViewModel.FetchUsersAndGroupsFromServer();
                                targetWindow.ViewModel.LoadSavedUserFilterInfo(true);
                            }

                            // The cancel flag is checked only after the calls return, so
                            // CancelAsync alone does not interrupt them. Interruption comes from
                            // Abort, handled by the ThreadAbortException branch below.
                            if (worker.CancellationPending)
                                args.Cancel = true;
                        }
                        catch (System.Threading.ThreadAbortException)
                        {
                            // The alert box is a UI object, so its busy flag is cleared through
                            // the dispatcher at Background priority. Setting Cancel makes the
                            // completion handler skip restoring hit testing, which the abort
                            // handler has already done.
                            Dispatcher.Invoke((Action)(() =>
                             {
                                 alertBox.IsBusy = false;
                             }), System.Windows.Threading.DispatcherPriority.Background);
                            args.Cancel = true;
                        }
                        catch (Exception ex)
                        {
                            // Two specific HResult values get dedicated messages, the second using
                            // the logon timeout text. Any other exception is shown as is. Cancel
                            // is not set here, so completion still restores the window.
                            if (ex.HResult == -2146233088)
                            {
                                AlertBox.Show("DD004", DashboardApplication.Localization.ResourceWrapper.OneOrMoreErrorOccurredMessage, DashboardApplication.Localization.ResourceWrapper.OneOrMoreErrorOccurredDetail, ex, MessageBoxImage.Error);
                            }
                            else if (ex.HResult == -2146233079)
                            {
                                AlertBox.Show(DashboardApplication.Localization.ResourceWrapper.LogOnErrorTimeout, MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                            {
                                AlertBox.Show(ex, MessageBoxImage.Error);
                            }
                        }
                    };
                    // On a cancelled run only the busy state is cleared. Otherwise hit testing is
                    // restored as well.
                    worker.RunWorkerCompleted += (object obj, RunWorkerCompletedEventArgs args) =>
                    {
                        if (args.Cancelled)
                        {
                            alertBox.IsBusy = false;
                            return;
                        };
                        Target.IsHitTestVisible = true;
                        alertBox.IsBusy = false;
                    };
                    // The argument bundles the target window with the retry flag worked out from
                    // the trigger's source.
                    worker.RunWorkerAsync(new UserFilterWorkerArgument
                    {
                        Target = Target,
                        IsRetryButton = button != null
                    });
                }
                else
                {
                    // No saved filters to load, so only the server users and groups are fetched,
                    // synchronously and without a busy box.
                    Target.ViewModel.FetchUsersAndGroupsFromServer();
                }
            }
        }

        /// <summary>
        /// Carrier passed as the worker argument so DoWork can read the window and the retry flag.
        /// </summary>
        internal class UserFilterWorkerArgument
        {
            internal bool IsRetryButton
            {
                get;
                set;
            }

            internal UserFilterWindow Target
            {
                get;
                set;
            }
        }
    }

    /// <summary>
    /// Interaction method : Retry button click
    /// Fetches the user filter data again
    /// </summary>
    class UserFilterDataFetchRetryAction : TargetedTriggerAction<UserFilterWindow>
    {
        /// <summary>
        /// Reloads on the worker: saved filter info when the main window has filters, otherwise the
        /// field values of the active filter. The abort button is collapsed, so this run cannot be
        /// cancelled from the busy box.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            EventLogger.LogEvent("Data fetch retry option selected", EventLogger.Module.UserFilter);
            Target.IsHitTestVisible = false;
            var worker = new BackgroundWorker();
            var alertBox = new AlertBox()
            {
                Owner = Target,
                AbortButton = { Visibility = Visibility.Collapsed },
                IsBusy = true,
                WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataFetch,
                WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataFetch
            };
            worker.DoWork += (obj, args) =>
            {
                var targetWindow = args.Argument as UserFilterWindow;
                if (targetWindow.ViewModel.MainWindow.UserFilters != null && targetWindow.ViewModel.MainWindow.UserFilters.Count != 0)
                {
                    targetWindow.ViewModel.LoadSavedUserFilterInfo(false);
                }
                else
                {
                    targetWindow.ViewModel.UpdateFieldValues(targetWindow.ViewModel.ActiveUserFilter, false, false);
                }
            };
            worker.RunWorkerCompleted += (object obj, RunWorkerCompletedEventArgs args) =>
            {
                Target.IsHitTestVisible = true;
                alertBox.IsBusy = false;
            };
            // RunWorkerAsync returns at once, so the filter type below is set on the UI thread
            // while the reload may still be running.
            worker.RunWorkerAsync(Target);
            Target.ViewModel.ActiveUserFilter.UserGroupFilterType = FilterType.All;
        }
    }

    /// <summary>
    /// Interaction method : New or Edit user filter button click
    /// Responds to new fitler and edit filter
    /// Opens window for setting data source and data column value
    /// </summary>
    class NewOrEditUserFilterAction : TargetedTriggerAction<UserFilterWindow>
    {
        /// <summary>
        /// Invokes the operation perfomed on triggered action
        /// </summary>
        protected override void Invoke(object parameter)
        {
            // Opens the column window as a modal dialog. Its Closing handler applies the chosen
            // data source and column.
            EventLogger.LogEvent("Add or Edit user filter is selected", EventLogger.Module.UserFilter);
            UserFilterAddColumnWindow columnWindow = new UserFilterAddColumnWindow();
            columnWindow.Closing += new System.ComponentModel.CancelEventHandler(addWindow_Closing);
            RoutedEventArgs e = parameter as RoutedEventArgs;
            Button button = e.OriginalSource as Button;
            // Edit mode only when the clicked button's content equals the localized change text.
            // Any other button means a new filter.
            Target.ViewModel.IsInEditMode = button.Content as String == ResourceWrapper.UserFilterWindowTextChange ? true : false;
            if (Target.ViewModel.IsInEditMode)
            {
                // Preselects the active filter's data source if the dialog lists it, otherwise the
                // first listed source.
                columnWindow.ViewModel.SelectedDataSource = columnWindow.ViewModel.DataSources.Contains(Target.ViewModel.ActiveUserFilter.DataSource) ? Target.ViewModel.ActiveUserFilter.DataSource : columnWindow.ViewModel.DataSources.FirstOrDefault();
                // Cube filters with a column switch the dialog to SSAS mode and resolve the column
                // through OlapSchema by caption and unique name.
                if (Target.ViewModel.ActiveUserFilter.IsCube && Target.ViewModel.ActiveUserFilter.SelectedColumn != null)
                {
                    columnWindow.ViewModel.IsSsas = true;
                    columnWindow.ViewModel.SelectedColumn = OlapSchema.GetSchemaInfo(Target.ViewModel.ActiveUserFilter.SelectedColumn.Caption, Target.ViewModel.ActiveUserFilter.SelectedColumn.UniqueColumnName, columnWindow.ViewModel.ColumnsList);
                }
                else
                {
                    // Matches by caption, using an empty caption when the filter has no column,
                    // and falls back to the first column. For example, a caption that is no longer
                    // listed selects the first column.
                    columnWindow.ViewModel.SelectedColumn = columnWindow.ViewModel.ColumnsList == null ? null : columnWindow.ViewModel.ColumnsList.FirstOrDefault(i => i.Caption == (Target.ViewModel.ActiveUserFilter.SelectedColumn != null ? Target.ViewModel.ActiveUserFilter.SelectedColumn.Caption : "")) ?? columnWindow.ViewModel.ColumnsList.FirstOrDefault();
                }
            }
            // ShowDialog blocks until the dialog closes, so the Closing handler runs while
            // IsInEditMode is still set. The handler copies it into a local before starting its
            // worker because the flag is reset right after.
            columnWindow.ShowDialog();
            Target.ViewModel.IsInEditMode = false;
        }

        /// <summary>
        /// If data source and data column value are selected, 
        /// Loads corresponding value fields according to data source and data column value
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void addWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Acts only when the dialog reports IsSelected, meaning a source and column were
            // confirmed.
            UserFilterAddColumnWindow addWindow = sender as UserFilterAddColumnWindow;
            EventLogger.LogEvent("Add user filter window is closed", EventLogger.Module.UserFilter);
            if (addWindow != null)
            {
                if (addWindow.ViewModel.IsSelected)
                {
                    try
                    {
                        // True when the data source or the column differs from the view model's
                        // current selection. The column is compared with != on SchemaInfo.
                        bool isDataSourceChanged = Target.ViewModel.SelectedDataSource != addWindow.ViewModel.SelectedDataSource || Target.ViewModel.SelectedSchema != addWindow.ViewModel.SelectedColumn;
                        UserFilterInformation tempActiveUserFilter = null;
                        bool isColumnChangedAfterMapping = false;
                        // Editing a filter that already has a column and source, and has user
                        // mappings, to a different selection asks first. No returns and leaves
                        // everything unchanged. Yes clones the filter for rollback, then clears
                        // the mappings, the IsSet flags and the auto-map settings.
                        if (isDataSourceChanged && Target.ViewModel.SelectedSchema != null && !string.IsNullOrEmpty(Target.ViewModel.SelectedDataSource) && Target.ViewModel.IsInEditMode)
                        {
                            if (Target.ViewModel.ActiveUserFilter != null && Target.ViewModel.ActiveUserFilter.UserValueMapping.Count != 0)
                            {
                                MessageBoxResult result = AlertBox.ShowQuestion(ResourceWrapper.UserFilterWindowChangeColumnAlert);
                                if (result == MessageBoxResult.No)
                                    return;
                                else
                                {
                                    isColumnChangedAfterMapping = true;
                                    tempActiveUserFilter = Target.ViewModel.ActiveUserFilter.Clone() as UserFilterInformation;
                                    Target.ViewModel.ActiveUserFilter.UserValueMapping.Clear();
                                    Target.ViewModel.ActiveUserFilter.UserGroupList.ForEach<ServerInformation>(item => { item.IsSet = false; });
                                    Target.ViewModel.ClearAutoMapSettings();
                                }
                            }
                        }
                        // Set only by the worker's edit branch, so the abort handler can tell
                        // whether the active filter was already changed.
                        bool isDataColumnChanged = false; //Added to handle the case where the selection and select ok is pressed With no change;
                        // The previous selection is kept so the abort handler can restore it.
                        string prevSelectedDataSource = Target.ViewModel.SelectedDataSource;
                        SchemaInfo prevSelectedSchema = Target.ViewModel.SelectedSchema;
                        Target.ViewModel.SelectedDataSource = addWindow.ViewModel.SelectedDataSource;
                        Target.ViewModel.SelectedSchema = addWindow.ViewModel.SelectedColumn;
                        // With no change the new selection is just stored and no worker starts.
                        if (isDataSourceChanged)
                        {
                            Target.IsHitTestVisible = false;
                            // The filter count before the work lets the abort handler detect a
                            // filter added by CreateUserFilter. For example, 3 before and 4 at
                            // abort means the last one is removed and the first becomes active.
                            int prevUserFilterCount = Target.ViewModel.UserFilters != null ? Target.ViewModel.UserFilters.Count : 0;
                            bool isInEditMode = Target.ViewModel.IsInEditMode;
                            var worker = new DashboardApplication.DataConnection.Helpers.CancelSupportedBackgroundWorker { WorkerSupportsCancellation = true };
                            var alertBox = new AlertBox()
                            {
                                Owner = Target,
                                IsBusy = true,
                                WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataFetch,
                                WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataFetch
                            };
                            alertBox.AbortButton.Click += (s, a) => {
                                worker.CancelAsync();
                                worker.Abort();
                                worker.Dispose();
                                if (Target.ViewModel.UserFilters != null && prevUserFilterCount != Target.ViewModel.UserFilters.Count)
                                {
                                    UserFilterInformation workingUserFilter = Target.ViewModel.UserFilters.Last();
                                    Target.ViewModel.UserFilters.Remove(workingUserFilter);
                                    Target.ViewModel.ActiveUserFilter = Target.ViewModel.SelectedUserFilter = Target.ViewModel.UserFilters.FirstOrDefault();
                                }
                                // When mappings were cleared and the edit was applied, the edited
                                // filter is removed and the pre-edit clone is added back. The
                                // clone goes to the end of the collection.
                                if (isColumnChangedAfterMapping && isDataColumnChanged)//reverting the changed column
                                {
                                    Target.ViewModel.UserFilters.Remove(Target.ViewModel.ActiveUserFilter);//to preserve the original item, instead of replacing the old item with new one.
                                    Target.ViewModel.ActiveUserFilter = tempActiveUserFilter;
                                    Target.ViewModel.UserFilters.Add(Target.ViewModel.ActiveUserFilter);
                                }
                                else
                                {
                                    // An applied edit without cleared mappings is undone in place:
                                    // previous source, a clone of the previous schema, then the
                                    // column text and field values are recomputed.
                                    if (isDataColumnChanged)
                                    {
                                        if (Target.ViewModel.ActiveUserFilter != null)
                                        {
                                            Target.ViewModel.ActiveUserFilter.DataSource = prevSelectedDataSource;
                                            Target.ViewModel.ActiveUserFilter.SelectedColumn = (SchemaInfo)(prevSelectedSchema.Clone());
                                        }
                                        Target.ViewModel.UpdatePrevDataColumnText(Target.ViewModel.ActiveUserFilter);
                                        Target.ViewModel.UpdateFieldValues(Target.ViewModel.ActiveUserFilter, false, false);
                                    }
                                }
                                // The view model's selection is restored whatever branch ran
                                // above.
                                Target.ViewModel.SelectedDataSource = prevSelectedDataSource;
                                Target.ViewModel.SelectedSchema = prevSelectedSchema;
                                Target.IsHitTestVisible = true;
                            };
                            worker.DoWork += (obj, args) =>
                            {
                                try
                                {
                                    var targetWindow = args.Argument as UserFilterWindow;
                                    // New filters are created with CreateUserFilter. Edits copy
                                    // the selected source and a clone of the selected schema into
                                    // the active filter, then update the column text and field
                                    // values.
                                    if (!isInEditMode)
                                        targetWindow.ViewModel.CreateUserFilter(true, false);
                                    else
                                    {
                                        isDataColumnChanged = true; //Added to handle the case where the selection and select ok is pressed With no change
                                        if (targetWindow.ViewModel.ActiveUserFilter != null)
                                        {
                                            targetWindow.ViewModel.ActiveUserFilter.DataSource = targetWindow.ViewModel.SelectedDataSource;
                                            targetWindow.ViewModel.ActiveUserFilter.SelectedColumn = (SchemaInfo)(targetWindow.ViewModel.SelectedSchema.Clone());
                                        }
                                        targetWindow.ViewModel.UpdateDataColumnText();
                                        targetWindow.ViewModel.UpdateFieldValues(targetWindow.ViewModel.ActiveUserFilter, false, false);
                                    }
                                    // Cancellation is only noticed after the view-model calls
                                    // return.
                                    if (worker.CancellationPending)
                                        args.Cancel = true;
                                }
                                catch (System.Threading.ThreadAbortException)
                                {
                                    Dispatcher.Invoke((Action)(() =>
                                     {
                                         alertBox.IsBusy = false;
                                     }), System.Windows.Threading.DispatcherPriority.Background);
                                    args.Cancel = true;
                                }
                            };
                            // Same completion rule as the load action: cancelled runs leave hit
                            // testing to the abort handler.
                            worker.RunWorkerCompleted += (object obj, RunWorkerCompletedEventArgs args) =>
                            {
                                if (args.Cancelled)
                                {
                                    alertBox.IsBusy = false;
                                    return;
                                };
                                Target.IsHitTestVisible = true;
                                alertBox.IsBusy = false;
                            };
                            worker.RunWorkerAsync(Target);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures while applying the dialog's choice are logged, not shown to the
                        // user.
                        ExceptionLog.WriteExceptionLog(ex, null);

                    }
                }
            }
        }
    }

    /// <summary>
    ///  Interaction Method : Refresh button click of value fields,
    /// Refreshes the value fields list by clearing and adding new item
    /// </summary>
    class FieldValueRefreshAction : TargetedTriggerAction<UserFilterWindow>
    {

        protected override void Invoke(object parameter)
        {
            EventLogger.LogEvent("value list is refreshed", EventLogger.Module.UserFilter);
            // Refreshes the active filter's values on a worker while trying to keep the user's
            // checked values.
            Target.IsHitTestVisible = false;
            var worker = new DashboardApplication.DataConnection.Helpers.CancelSupportedBackgroundWorker { WorkerSupportsCancellation = true };
            var alertBox = new AlertBox()
            {
                Owner = Target,
                IsBusy = true,
                WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataFetch,
                WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataFetch
            };
            alertBox.AbortButton.Click += (s, a) => {
                worker.CancelAsync();
                worker.Abort();
                worker.Dispose();
                // Abort here only stops the worker and forces a garbage collection. Field values
                // and hit testing are left to the cancelled worker's completion handler.
                GC.Collect();
            };
            worker.DoWork += (obj, args) =>
            {
                try
                {
                    var targetWindow = args.Argument as UserFilterWindow;
                    // Snapshot of the checked values taken before UpdateFieldValues runs, so the
                    // selections can be applied to the refreshed list.
                    List<FieldValue> fieldValueBeforeRefreshing = new List<FieldValue>(targetWindow.ViewModel.ActiveUserFilter.ColumnValues.Cast<FieldValue>().Where(i => i.IsSelected).ToList().Select(j => j));
                    targetWindow.ViewModel.UpdateFieldValues(targetWindow.ViewModel.ActiveUserFilter, false, true);
                    // For each saved value, snapshot entries shown with the localized null text
                    // are first set to an empty string. Matching is then by DisplayText. For
                    // example, a checked null entry matches a refreshed value whose DisplayText is
                    // empty.
                    fieldValueBeforeRefreshing.ForEach(i =>
                    {
                        foreach (FieldValue item in fieldValueBeforeRefreshing)
                        {
                            if (item.DisplayText == ResourceWrapper.InitialFilterUserControlsBooleanFieldNull)
                            {
                                item.DisplayText = String.Empty;
                            }
                        }
                        var fieldValue = targetWindow.ViewModel.ActiveUserFilter.ColumnValues.Cast<FieldValue>().FirstOrDefault(j => j.DisplayText == i.DisplayText);
                        if (fieldValue != null)
                            fieldValue.IsSelected = i.IsSelected;
                    });
                }
                catch (System.Threading.ThreadAbortException)
                {
                    Dispatcher.Invoke((Action)(() =>
                     {
                         alertBox.IsBusy = false;
                     }), System.Windows.Threading.DispatcherPriority.Background);
                    args.Cancel = true;
                }
            };
            // Completion restores the window whether or not the run was cancelled.
            worker.RunWorkerCompleted += (object obj, RunWorkerCompletedEventArgs args) =>
            {
                Target.IsHitTestVisible = true;
                alertBox.IsBusy = false;
            };
            worker.RunWorkerAsync(Target);
            // Set on the UI thread right after the worker starts, not after the refresh finishes.
            Target.ViewModel.ActiveUserFilter.FieldValueFilterType = FilterType.All;
        }
    }

    /// <summary>
    /// Interaction method : Checkbox checked for value field of user or group
    /// Mapping listof users or values
    /// Responds to the event when a user(group) is selected and attaches the selected values to the user or group
    /// </summary>
    class FieldCheckChangeAction : TargetedTriggerAction<UserFilterWindow>
    {
        /// <summary>
        /// For each selected user or group, finds its entry in UserGroupList by Name and IsGroup.
        /// Unmatched entries are skipped.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            if (Target.ViewModel != null && Target.ViewModel.ActiveUserFilter.SelectedUserOrGroupList != null)
            {
                foreach (var currentUserOrGroupList in Target.ViewModel.ActiveUserFilter.SelectedUserOrGroupList)
                {
                    var activeUser = Target.ViewModel.ActiveUserFilter.UserGroupList.OfType<ServerInformation>().FirstOrDefault(i => i.Name == currentUserOrGroupList.Name && i.IsGroup == currentUserOrGroupList.IsGroup);
                    if (activeUser != null)
                    {
                        // IsSet is true when at least one original field value is checked. For
                        // example, 5 values with 5 unchecked gives false, and 4 unchecked gives
                        // true. An empty list gives 0 == 0, so false.
                        activeUser.IsSet = (Target.ViewModel.ActiveUserFilter.OriginalFieldValues.Count(i => !i.IsSelected) != Target.ViewModel.ActiveUserFilter.OriginalFieldValues.Count) ? true : false;
                        if (activeUser.IsSet)
                        {
                            // A set user gets its mapping added or updated from the view model's
                            // current state. An unset one has its mapping cleared and all values
                            // unchecked.
                            Target.ViewModel.AddOrUpdateUserMapping();
                        }
                        else
                        {
                            Target.ViewModel.ClearUserMapping(activeUser);
                            Target.ViewModel.UncheckAllHandler(null);
                        }
                    }

                }
            }
        }
    }
}
