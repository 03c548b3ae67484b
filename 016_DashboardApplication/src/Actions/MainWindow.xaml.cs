namespace DashboardApplication.Actions
{
    #region using directives

    using DashboardApplication.Views;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using System.Windows.Interactivity;
    using System.Windows.Media.Animation;

    #endregion

    /// <summary>
    /// The <see cref="MainWindowClosingAction"/> TargetedAction contains the code for closing the dashboard designer.
    /// </summary>
    public class MainWindowClosingAction : TargetedTriggerAction<MainWindow>
    {
        #region Overrides

        /// <summary>
        /// Is used to implement the window closing action in MainWindow
        /// </summary>
        /// <param name="parameter">Cancel Event args</param>
        /// <exception>
        /// This method throws Security Exception if the user does not have permission to delete the folders in the specified path.
        /// This method throws UnauthorizedAccessException when the caller does not have the required permission to access the path.
        /// </exception>
        protected override void Invoke(object parameter)
        {
            // IsQuit is false on the first pass through closing. Once a pass sets it true and
            // returns, closing goes ahead without this block cancelling it.
            if (this.Target.IsQuit == false)
            {
                CancelEventArgs eventargs = parameter as CancelEventArgs;
                // With no designer there is nothing to save, so the window is marked as quitting
                // and closing is not cancelled.
                if (this.Target.DashboardDesigner == null)
                {
                    this.Target.IsQuit = true;
                    return;
                }

                // CanClose is asked only when no cancel is pending. If it refuses, execution falls
                // through to set Cancel and the window stays open.
                if (this.Target.DashboardDesigner != null && this.Target.IsCancel == false && this.Target.DashboardDesigner.CanClose())
                {
                    this.Target.IsQuit = true;
                    // Temporary data is removed only after closing is confirmed, so a cancelled
                    // close keeps preview and working files.
                    DashboardDesigner.DeletePreviewFolder();

                    // Delete the AppData(app_Guid) folder when the application closed.
                    string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboards;
                    // The folder may not exist. Deleting it without this check would throw.
                    if (Directory.Exists(appDataPath))
                    {
                        // 'recursive' parameter is true to delete all the child folders.
                        Directory.Delete(appDataPath, true);
                    }

                    return;
                }

                // Closing is refused when a cancel is pending or the designer declines to close.
                eventargs.Cancel = true;
            }

            // The flags are reset whenever the method gets this far, so the next close attempt
            // starts from a clean state.
            this.Target.IsQuit = false;
            this.Target.IsCancel = false;
        }
        #endregion
    }

    /// <summary>
    /// The <see cref="UserOrGroupsRefreshingAction"/> TargetedAction is to Refresh the user and group details once users got updated.
    /// </summary>
    public class UserOrGroupsRefreshingAction : TargetedTriggerAction<MainWindow>
    {
        #region Overrides

        /// <summary>
        /// Is used to implement the refreshing user/ user group action
        /// </summary>
        /// <param name="parameter">object</param>
        protected override void Invoke(object parameter)
        {
            // The two flags select how the server fetch runs. This action always passes true,
            // false.
            this.Target.FetchUserGroupDataFromServer(true, false);
        }
        #endregion
    }
}
