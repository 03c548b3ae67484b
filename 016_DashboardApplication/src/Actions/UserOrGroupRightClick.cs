/*
 * Builds and opens a context menu for a user or group in the user filter window. The menu offers
 * copy, remove and, when one group is selected, a list of its members. Each right-click rebuilds
 * the menu from the shared style dictionary and picks its entries from the filter's current IsSet
 * flags. Copy opens a modal dialog over cloned entries; through that dialog's ConditionExecuted
 * event it copies or merges the chosen value mappings into every selected user or group. Viewing
 * members fetches them on a BackgroundWorker, using the group that was stored in _group when the
 * menu was built, and then shows them in another dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;
using DashboardApplication.CustomControls;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using DashboardApplication.Views;

using Syncfusion.DashboardDesigner.Security.Model;

namespace DashboardApplication.Actions
{

    #pragma warning disable CA1126 // Use PreferredBuiltInTypeName
    /// <summary>
    /// Trigger action for right click.
    /// </summary>
    internal class UserOrGroupRightClick : TargetedTriggerAction<UserFilterWindow>
    {
        /// <summary>
        /// Bindable name of the clicked row; it is matched against ServerInformation.Name among the
        /// selected items.
        /// </summary>
        public static readonly DependencyProperty UniqueNameProperty = DependencyProperty.Register(nameof(UniqueName), typeof(string), typeof(UserOrGroupRightClick), new PropertyMetadata(default(string)));
        /// <summary>
        /// Group remembered when the View users entry is added, and read later by
        /// ViewUsersInGroupCommand after the menu has closed.
        /// </summary>
        private ServerInformation _group = null;
        public string UniqueName
        {
            get { return (string)GetValue(UniqueNameProperty); }
            set { SetValue(UniqueNameProperty, value); }
        }
        protected override void Invoke(object parameter)
        {
            if (Target.ViewModel != null)
            {
                ResourceDictionary StylesDictionary = new ResourceDictionary()
                {
                    Source = new Uri("pack://application:,,,/Themes/Styles.xaml")
                };
                // The clicked row must be one of the selected items; otherwise SelectedItem is
                // null, no container is found and no menu opens.
                ServerInformation SelectedItem = Target.userGroupList.SelectedItems.Cast<ServerInformation>().FirstOrDefault(i => i.Name == UniqueName);
                // ContainerFromItem gives null for a null item or a row without a generated
                // container, and then no menu opens.
                ListBoxItem item = Target.userGroupList.ItemContainerGenerator.ContainerFromItem(SelectedItem) as ListBoxItem;
                if (item != null)
                {
                    ContextMenu Menu = new ContextMenu()
                    {
                        Style = StylesDictionary["LeftContextMenuStyle"] as Style
                    };
                    // Copy is always listed, but it is enabled only when some user in the original
                    // list already has values set.
                    MenuItem CopyMenuItem = new MenuItem()
                    {
                        Header = ResourceWrapper.UserFilterWindowContextCopy,
                        Style = StylesDictionary["LeftContextMenuItemStyle"] as Style,
                        Command = new RelayCommand(CopyMenuClicked),
                        IsEnabled = false,
                    };
                    MenuItem RemoveMenuItem = new MenuItem()
                    {
                        Header = ResourceWrapper.UserFilterWindowContextRemove,
                        Style = StylesDictionary["LeftContextMenuItemStyle"] as Style,
                        Command = new RelayCommand(RemoveMenuClicked),
                    };
                    Menu.Items.Add(CopyMenuItem);
                    item.ContextMenu = Menu;
                    CopyMenuItem.IsEnabled = Target.ViewModel.ActiveUserFilter.OriginalUserList.Any(i => i.IsSet);
                    // Remove is added only when at least one selected user or group has values.
                    // The menu object is already attached to the row, so adding to it here changes
                    // that same menu.
                    if (Target.ViewModel.ActiveUserFilter.SelectedUserOrGroupList.Any(i => i.IsSet))
                    {
                        Menu.Items.Add(RemoveMenuItem);
                        item.ContextMenu = Menu;
                    }
                    //Enable view users.
                    if (Target.ViewModel.ActiveUserFilter.SelectedUserOrGroupList.Count == 1 && SelectedItem != null)
                    {
                        // View users appears only when exactly one row is selected and that row is
                        // a group; the group is kept in _group for the command.
                        if (SelectedItem.IsGroup)
                        {
                            MenuItem ViewUsers = new MenuItem()
                            {
                                Header = ResourceWrapper.UserFilterWindowContextViewUsers,
                                Style = StylesDictionary["LeftContextMenuItemStyle"] as Style,
                                Command = new RelayCommand(ViewUsersInGroupCommand)
                            };
                            Menu.Items.Add(ViewUsers);
                            _group = SelectedItem;
                        }
                    }
                    Menu.IsOpen = true;
                }
            }
        }
        /// <summary>
        /// Applies a copy-dialog result to each selected user or group. For each source in
        /// SelectedCopyList, the source's mapping is cloned and relabelled with the target's
        /// UserName and IsGroup. With merge, the clone's ColumnValues are appended to the target's
        /// existing mapping; otherwise the clone replaces it. A missing mapping is added in either
        /// case. Example: target A holds [x] and source B holds [y]; merge gives A [x, y], replace
        /// gives A [y].
        /// </summary>
        private void Condition_Executed(object sender, UserFilterDialogEventArgs args)
        {
            UserFilterWindowDialogViewModel ViewModel = sender as UserFilterWindowDialogViewModel;
            foreach (ServerInformation item in Target.ViewModel.ActiveUserFilter.SelectedUserOrGroupList)
            {
                // Marked as set before the copying, so the row counts as having values the next
                // time the menu is built.
                item.IsSet = true;
                foreach (ServerInformation SelectedItem in ViewModel.SelectedCopyList)
                {
                    UserDetails clone = (UserDetails)Target.ViewModel.ActiveUserFilter.UserValueMapping[SelectedItem.Name].Clone();
                    clone.UserName = item.UserName;
                    clone.IsGroup = item.IsGroup;
                    if (ViewModel.IsMergeClicked == true)
                    {
                        if (Target.ViewModel.ActiveUserFilter.UserValueMapping.ContainsKey(item.Name))
                        {
                            Target.ViewModel.ActiveUserFilter.UserValueMapping[item.Name].ColumnValues.AddRange(clone.ColumnValues);
                        }
                        else
                        {
                            Target.ViewModel.ActiveUserFilter.UserValueMapping.Add(item.Name, clone);
                        }
                    }
                    else
                    {
                        if (Target.ViewModel.ActiveUserFilter.UserValueMapping.ContainsKey(item.Name))
                        {
                            Target.ViewModel.ActiveUserFilter.UserValueMapping[item.Name] = clone;
                        }
                        else
                        {
                            Target.ViewModel.ActiveUserFilter.UserValueMapping.Add(item.Name, clone);
                        }
                    }
                }
                // Called once per target, after every source has been applied to it.
                Target.ViewModel.OnUserGroupSelectionChange();
            }
        }
        private void CopyMenuClicked(object obj)
        {
            UserFilterWindowDialog CopyUserWindow = new UserFilterWindowDialog();
            // The dialog gets Clone() results of the users that have values, not the filter's own
            // entries.
            CopyUserWindow.ViewModel.UserGroupListForCopy = CollectionViewSource.GetDefaultView(Target.ViewModel.ActiveUserFilter.OriginalUserList.Where(i => i.IsSet).Select(i => i.Clone() as ServerInformation).ToList()) as ListCollectionView;
            // Preselects the first entry, or null when no user has values.
            CopyUserWindow.ViewModel.SelectedUserOrGroupForCopy = CopyUserWindow.ViewModel.UserGroupListForCopy.Count > 0 ? CopyUserWindow.ViewModel.UserGroupListForCopy.GetItemAt(0) as ServerInformation : null;
            CopyUserWindow.ViewModel.DialogMenuType = DialogMenu.CopyFrom;
            // Removing the handler before adding it keeps it from being attached twice to the same
            // view model.
            CopyUserWindow.ViewModel.ConditionExecuted -= Condition_Executed;
            CopyUserWindow.ViewModel.ConditionExecuted += Condition_Executed;
            CopyUserWindow.ViewModel.IsSelected = true;
            // Modal; any ConditionExecuted the dialog raises calls Condition_Executed.
            CopyUserWindow.ShowDialog();
        }
        private void RemoveMenuClicked(object parameter)
        {
            if (Target.ViewModel.ActiveUserFilter.SelectedUserOrGroupList != null)
            {
                // For each selected entry: clear its set flag and its mapping, uncheck everything,
                // then mark this entry selected again.
                foreach (ServerInformation item in Target.ViewModel.ActiveUserFilter.SelectedUserOrGroupList)
                {
                    item.IsSet = false;
                    Target.ViewModel.ClearUserMapping(item);
                    Target.ViewModel.UncheckAllHandler(null);
                    item.IsSelected = true;
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ViewUsersInGroupCommand(object obje)
        {
            // The window ignores input while the fetch runs; hit testing is restored in the
            // completion handler.
            Target.IsHitTestVisible = false;
            BackgroundWorker fetchUsersBackgroundWorker = new BackgroundWorker();
            AlertBox alertBox = new AlertBox()
            {
                Owner = Target,
                AbortButton = { Visibility = Visibility.Hidden },
                IsBusy = true,
                WaitingHeaderText = ResourceWrapper.UserFilterWindowTextFetchDataFromServer,
                WaitingText = ResourceWrapper.UserFilterWindowTextFetchingUserInformation
            };
            fetchUsersBackgroundWorker.DoWork += (obj, args) =>
            {
                try
                {
                    // The group id is the Name with every 'g' removed, parsed as an invariant
                    // integer; for example, a Name of g42 gives 42. Any failure here leaves Result
                    // null.
                    args.Result = UserFilterWindowViewModel.FetchUsersListInGroup(int.Parse(_group.Name.Replace("g", ""), CultureInfo.InvariantCulture));
                }
                catch (Exception e)
                {
                    // One specific HResult gets the LogOnErrorTimeout message; every other
                    // exception is shown as it is.
                    if (e.HResult == -2146233079)
                    {
                        AlertBox.Show(ResourceWrapper.LogOnErrorTimeout, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                    else
                    {
                        AlertBox.Show(e, MessageBoxImage.Error);
                    }
                }
            };

            fetchUsersBackgroundWorker.RunWorkerCompleted += (obj, args) =>
            {
                Target.IsHitTestVisible = true;
                alertBox.IsBusy = false;
                // A null Result, which comes from a failed fetch, means no dialog opens.
                if (args.Result != null)
                {
                    UserFilterWindowDialog viewUsers = new UserFilterWindowDialog()
                    {
                        Owner = Target
                    };
                    viewUsers.ViewModel.DialogMenuType = DialogMenu.ViewUsers;
                    viewUsers.ViewModel.UsersInGroup = args.Result as List<ApiUserDetail>;
                    if (viewUsers.ViewModel.UsersInGroup != null)
                    {
                        // The user count is appended to the group's UserName and written to both
                        // the dialog title and the group's DisplayName; for example, Sales with 3
                        // users gives Sales (3).
                        viewUsers.ViewModel.WindowTitle = (_group.DisplayName = $"{_group.UserName} ({viewUsers.ViewModel.UsersInGroup.Count})");
                    }
                    viewUsers.ShowDialog();
                }
            };
            fetchUsersBackgroundWorker.RunWorkerAsync(Target);
        }
    }
}
