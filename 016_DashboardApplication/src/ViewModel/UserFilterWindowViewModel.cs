/*
 * Keeps the dashboard's user filters while the window is open. Each filter ties one column of a
 * data source to the column values each server user or group may see. LoadSavedUserFilterInfo
 * turns the main window's saved UserFilter records into UserFilterInformation objects and reads
 * their JSON mappings. FetchUsersAndGroupsFromServer fills serverUsers, and SetUserList gives each
 * filter its own clones of that list. UpdateFieldValues reads the column's distinct values, and
 * OnUserGroupSelectionChange checks the ones mapped to the selected user or group. Changes to
 * bound collections go through RunOnDispatcher, so the fetching methods can be called off the UI
 * thread. OK converts every filter back with ToUserFilter, and import and export use XML files of
 * the same records.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Serialization;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Helpers;
using DashboardApplication.PublishHelpers;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// View model of the user filter window: the user filters of the dashboard, the users and
    /// groups of the server, the values of each filter's column and which values each user or
    /// group may see. OK stores the filters on the main window.
    /// </summary>
    public class UserFilterWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Bound to the list of filters; items are added and removed on the dispatcher.
        /// </summary>
        private ObservableCollection<UserFilterInformation> userFilters = new ObservableCollection<UserFilterInformation>();
        /// <summary>
        /// The filter that checking, mapping, automapping and renaming act on; most methods return
        /// early or do nothing when it is null.
        /// </summary>
        private UserFilterInformation activeUserFilter;
        private UserFilterInformation selectedUserFilter;
        private string currentUserFilterName;
        private bool isClose;
        /// <summary>
        /// Master list of server users and groups, filled by FetchUsersAndGroupsFromServer.
        /// SetUserList clones its entries, so each filter's IsSet and IsSelected flags stay
        /// separate. A filter built before the fetch gets an empty user list until the fetch
        /// rebuilds it.
        /// </summary>
        private List<ServerInformation> serverUsers = new List<ServerInformation>();

        public UserFilterWindowViewModel()
        {
            MainWindow = Application.Current.MainWindow as MainWindow;
            // Base text for generated names; CreateUserFilter appends " 1", " 2" and so on.
            NewUserFilterName = Localization.ResourceWrapper.UserFilterWindowTextTitle;
            OkCommand = new RelayCommand(OkCommandExecuted);
            CancelCommand = new RelayCommand(i => IsClose = true);
            RemoveCommand = new RelayCommand(RemoveCommandExecuted);
        }

        public MainWindow MainWindow { get; private set; }

        public ICommand OkCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        public ICommand RemoveCommand { get; set; }

        /// <summary>The name a new filter starts with, numbered after the existing ones.</summary>
        private string NewUserFilterName { get; set; }

        public ObservableCollection<UserFilterInformation> UserFilters
        {
            get { return userFilters; }
            set { userFilters = value; OnPropertyChanged("UserFilters"); }
        }

        public UserFilterInformation SelectedUserFilter
        {
            get { return selectedUserFilter; }
            set { selectedUserFilter = value; OnPropertyChanged("SelectedUserFilter"); }
        }

        /// <summary>The filter shown on the right; its name is edited through <see cref="CurrentUserFilterName"/>.</summary>
        public UserFilterInformation ActiveUserFilter
        {
            get { return activeUserFilter; }
            set
            {
                activeUserFilter = value;
                // Switching filters discards any unsaved name edit of the previous filter. A null
                // filter gives an empty name, which makes Invalid true.
                currentUserFilterName = value != null ? value.UserFilterName : string.Empty;
                OnPropertyChanged("ActiveUserFilter");
                OnPropertyChanged("CurrentUserFilterName");
            }
        }

        public string CurrentUserFilterName
        {
            get { return currentUserFilterName; }
            set { currentUserFilterName = value; OnPropertyChanged("CurrentUserFilterName"); }
        }

        /// <summary>True when the edited name is empty or names another filter.</summary>
        public bool Invalid
        {
            get
            {
                // The active filter is skipped by reference, so it can keep its own name. Example:
                // with filters "Region 1" (active) and "Sales", editing the name to " sales "
                // trims to "sales", matches "Sales" ignoring case, and is Invalid.
                return string.IsNullOrWhiteSpace(CurrentUserFilterName)
                    || UserFilters.Any(i => i != ActiveUserFilter && string.Equals(i.UserFilterName, CurrentUserFilterName.Trim(), StringComparison.OrdinalIgnoreCase));
            }
        }

        public bool IsInEditMode { get; set; }

        public string SelectedDataSource { get; set; }

        public SchemaInfo SelectedSchema { get; set; }

        public bool IsClose
        {
            get { return isClose; }
            set { isClose = value; OnPropertyChanged("IsClose"); }
        }

        /// <summary>
        /// Reads the users and groups of the server and gives every filter its own copy of them.
        /// </summary>
        public void FetchUsersAndGroupsFromServer()
        {
            var users = new List<ServerInformation>();
            var serverUserList = DashboardServerUtilities.GetAllUsers(true);
            // A user's key is its id as an invariant string; DisplayName and FullName are first
            // and last name joined by one space.
            if (serverUserList != null)
                users.AddRange(serverUserList.Select(user => new ServerInformation { Name = Convert.ToString(user.UserId, CultureInfo.InvariantCulture), DisplayName = user.FirstName + " " + user.LastName, UserName = user.UserName, Email = user.Email, FullName = user.FirstName + " " + user.LastName }));
            var groups = DashboardServerUtilities.GetGroups(true);
            // Group keys get a "g" prefix: group 5 is keyed "g5" while user 5 stays "5", so both
            // can sit in one UserValueMapping.
            if (groups != null)
                users.AddRange(groups.Select(group => new ServerInformation { Name = "g" + Convert.ToString(group.Id, CultureInfo.InvariantCulture), DisplayName = group.Name, UserName = group.Name, IsGroup = true }));
            // The list is replaced before the dispatcher step, so SetUserList clones the new
            // entries.
            serverUsers = users;
            RunOnDispatcher(() =>
            {
                // Rebuilding replaces each filter's OriginalUserList and recomputes its IsSet
                // flags from the filter's mapping.
                foreach (UserFilterInformation userFilter in UserFilters)
                    SetUserList(userFilter);
            });
        }

        /// <summary>The users of a server group.</summary>
        public static List<Syncfusion.DashboardDesigner.Security.Model.ApiUserDetail> FetchUsersListInGroup(int groupId)
        {
            return DashboardServerUtilities.GetUsersInGroup(groupId, false);
        }

        /// <summary>
        /// Fetches again what failed before: the users and groups, then the column values.
        /// </summary>
        public void RetryDataFetch()
        {
            // Users come first, then the values of the loaded filters are read again (the
            // not-first-load branch).
            FetchUsersAndGroupsFromServer();
            LoadSavedUserFilterInfo(false);
        }

        /// <summary>
        /// Builds the window's filters from the ones the main window keeps (when
        /// <paramref name="isFirstLoad"/>, else refreshes the values of the loaded ones).
        /// </summary>
        public void LoadSavedUserFilterInfo(bool isFirstLoad)
        {
            if (!isFirstLoad)
            {
                // Runs over a snapshot of the collection, so the loop is not broken if the
                // collection changes meanwhile.
                foreach (UserFilterInformation loaded in UserFilters.ToList())
                    UpdateFieldValues(loaded, false, false);
                return;
            }

            var loadedFilters = new List<UserFilterInformation>();
            foreach (UserFilter saved in MainWindow.UserFilters)
            {
                var userFilter = new UserFilterInformation
                {
                    UserFilterName = saved.Name,
                    DataSource = saved.DataSource,
                    IsDashboardParameter = saved.IsDashboardParameter,
                    IsSelected = saved.IsSelected,
                    BasedOn = saved.BasedOn,
                    Mode = saved.Mode,
                    UserValueMappings = saved.UserValueMappings,
                    SelectedColumn = FindColumn(saved.DataSource, saved.UniqueColumnName, saved.Column)
                };
                if (!string.IsNullOrEmpty(saved.UserValueMappings))
                {
                    // The saved JSON string is also kept unchanged in UserValueMappings; the
                    // dictionary read from it becomes the live mapping.
                    foreach (KeyValuePair<string, UserDetails> mapping in JsonConvert.DeserializeObject<Dictionary<string, UserDetails>>(saved.UserValueMappings))
                        userFilter.UserValueMapping.Add(mapping.Key, mapping.Value);
                }

                // Example: data source "Sales" with column caption "Region" shows "Sales -
                // Region"; with no column found it shows "Sales".
                userFilter.DataColumnDisplayText = userFilter.SelectedColumn != null ? saved.DataSource + " - " + userFilter.SelectedColumn.Caption : saved.DataSource;
                // The values are read before the filter is active, so no checks are set here; the
                // call after the loop sets them.
                UpdateFieldValues(userFilter, false, false);
                loadedFilters.Add(userFilter);
            }

            RunOnDispatcher(() =>
            {
                foreach (UserFilterInformation userFilter in loadedFilters)
                {
                    // Users are set before the filter is added, so its bound list is complete when
                    // it appears.
                    SetUserList(userFilter);
                    UserFilters.Add(userFilter);
                }

                // With no saved filters both become null and the following call returns at once.
                ActiveUserFilter = SelectedUserFilter = UserFilters.FirstOrDefault();
                OnUserGroupSelectionChange();
            });
        }

        /// <summary>
        /// Adds a new filter on the chosen data source and column and makes it the active one.
        /// </summary>
        public void CreateUserFilter(bool loadValues, bool isImported)
        {
            // Takes the lowest free number. Example: with "<title> 1" and "<title> 3" present, 1
            // is taken and 2 is free, giving "<title> 2". Unlike Invalid, this comparison is exact
            // and case-sensitive.
            int number = 1;
            while (UserFilters.Any(i => i.UserFilterName == NewUserFilterName + " " + number))
                number++;
            var userFilter = new UserFilterInformation
            {
                UserFilterName = NewUserFilterName + " " + number,
                DataSource = SelectedDataSource,
                SelectedColumn = SelectedSchema != null ? (SchemaInfo)SelectedSchema.Clone() : null
            };
            userFilter.DataColumnDisplayText = SelectedSchema != null ? SelectedDataSource + " - " + SelectedSchema.Caption : SelectedDataSource;
            // When false, ColumnValues and OriginalFieldValues stay unset until UpdateFieldValues
            // runs.
            if (loadValues)
                UpdateFieldValues(userFilter, false, false);
            RunOnDispatcher(() =>
            {
                SetUserList(userFilter);
                UserFilters.Add(userFilter);
                // Dispatcher.Invoke and the inline path both finish before returning, so callers
                // such as ImportUserFilters find the new filter in ActiveUserFilter.
                ActiveUserFilter = SelectedUserFilter = userFilter;
                OnUserGroupSelectionChange();
            });
        }

        /// <summary>Shows the chosen data source and column of the active filter.</summary>
        public void UpdateDataColumnText()
        {
            if (ActiveUserFilter != null)
                ActiveUserFilter.DataColumnDisplayText = SelectedSchema != null ? SelectedDataSource + " - " + SelectedSchema.Caption : SelectedDataSource;
        }

        /// <summary>Shows again the data source and column a filter had before an aborted change.</summary>
        public void UpdatePrevDataColumnText(UserFilterInformation userFilter)
        {
            if (userFilter != null)
                userFilter.DataColumnDisplayText = userFilter.SelectedColumn != null ? userFilter.DataSource + " - " + userFilter.SelectedColumn.Caption : userFilter.DataSource;
        }

        /// <summary>
        /// Reads the distinct values of the filter's column from its data source and checks the
        /// ones mapped to the selected user or group.
        /// </summary>
        public void UpdateFieldValues(UserFilterInformation userFilter, bool keepSelection, bool isRefresh)
        {
            // On any missing piece the filter keeps the values it had before.
            if (userFilter == null || userFilter.SelectedColumn == null || string.IsNullOrEmpty(userFilter.DataSource) || !DataSourceWizardViewModel.RdbDictionary.ContainsKey(userFilter.DataSource))
            {
                return;
            }

            var engine = DataSourceWizardViewModel.RdbDictionary[userFilter.DataSource].DataEngine;
            var values = new List<string>();
            if (engine != null)
            {
                // Asks the engine for the one column only and takes the first column of the
                // result. Example: rows "East", "East", "West" give ["East", "West"]. Distinct
                // compares exactly, so "east" and "East" both stay.
                DataTable table = engine.GetDataFromMainSource(null, new List<SchemaInfo> { (SchemaInfo)userFilter.SelectedColumn.Clone() });
                if (table != null && table.Columns.Count > 0)
                    values = table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row[0], CultureInfo.CurrentCulture)).Distinct().ToList();
            }

            RunOnDispatcher(() =>
            {
                var fieldValues = new ObservableCollection<FieldValue>(values.Select(value => new FieldValue
                {
                    DisplayText = string.IsNullOrEmpty(value) ? Localization.ResourceWrapper.InitialFilterUserControlsBooleanFieldNull : value
                }));
                // OriginalFieldValues is the list the mapping code reads. ColumnValues is WPF's
                // default view over the same collection, which for a list is a ListCollectionView.
                userFilter.OriginalFieldValues = fieldValues;
                userFilter.ColumnValues = (ListCollectionView)CollectionViewSource.GetDefaultView(fieldValues);
                userFilter.HasData = fieldValues.Count > 0;
                // Only the active filter has its checks set now; another filter gets them when
                // this method runs after it becomes active.
                if (userFilter == ActiveUserFilter)
                    OnUserGroupSelectionChange();
            });
        }

        /// <summary>
        /// Checks the values mapped to the selected user or group.
        /// </summary>
        public void OnUserGroupSelectionChange()
        {
            if (ActiveUserFilter == null || ActiveUserFilter.OriginalFieldValues == null)
            {
                return;
            }

            ServerInformation selected = ActiveUserFilter.SelectedUserOrGroup;
            UserDetails details;
            // With no selection, or no mapping for the selected key, the list is empty and every
            // value is unchecked. Contains compares exactly and case-sensitively.
            List<string> mapped = selected != null && ActiveUserFilter.UserValueMapping.TryGetValue(selected.Name, out details) ? details.ColumnValues : new List<string>();
            foreach (FieldValue value in ActiveUserFilter.OriginalFieldValues)
                value.IsSelected = mapped.Contains(value.DisplayText);
            // An empty value list counts as not all checked, although All would be true for it.
            ActiveUserFilter.IsAllValuesChecked = ActiveUserFilter.OriginalFieldValues.Count > 0 && ActiveUserFilter.OriginalFieldValues.All(i => i.IsSelected);
        }

        /// <summary>
        /// Maps the checked values to each selected user or group.
        /// </summary>
        public void AddOrUpdateUserMapping()
        {
            var checkedValues = ActiveUserFilter.OriginalFieldValues.Where(i => i.IsSelected).Select(i => i.DisplayText).ToList();
            foreach (ServerInformation userOrGroup in ActiveUserFilter.SelectedUserOrGroupList)
            {
                // Replaces any earlier mapping rather than merging. Each user or group gets its
                // own list, so later changes to one mapping leave the others alone.
                ActiveUserFilter.UserValueMapping[userOrGroup.Name] = new UserDetails { UserName = userOrGroup.UserName, IsGroup = userOrGroup.IsGroup, ColumnValues = new List<string>(checkedValues) };
                userOrGroup.IsSet = true;
            }
        }

        /// <summary>Removes the mapping of a user or group.</summary>
        public void ClearUserMapping(ServerInformation userOrGroup)
        {
            if (ActiveUserFilter != null && userOrGroup != null)
            {
                // Only the mapping goes; the checked values stay as they are.
                ActiveUserFilter.UserValueMapping.Remove(userOrGroup.Name);
                userOrGroup.IsSet = false;
            }
        }

        /// <summary>Unchecks every value of the active filter.</summary>
        public void UncheckAllHandler(object parameter)
        {
            if (ActiveUserFilter != null && ActiveUserFilter.OriginalFieldValues != null)
            {
                // Only the checks change; the mapping changes when AddOrUpdateUserMapping runs.
                foreach (FieldValue value in ActiveUserFilter.OriginalFieldValues)
                    value.IsSelected = false;
                ActiveUserFilter.IsAllValuesChecked = false;
            }
        }

        /// <summary>
        /// The user property the menu names; once the mapping run succeeded (<paramref name="isMapping"/>
        /// false) the active filter keeps it as its automatic mapping.
        /// </summary>
        public UserFilterBasedOn SetAutoMapSettings(string basedOn, bool isMapping)
        {
            // Enum.Parse matches member names case-sensitively and throws on text that is not one.
            // With isMapping true the filter is left untouched.
            UserFilterBasedOn userFilterBasedOn = (UserFilterBasedOn)Enum.Parse(typeof(UserFilterBasedOn), basedOn);
            if (!isMapping)
            {
                ActiveUserFilter.BasedOn = userFilterBasedOn;
                ActiveUserFilter.Mode = UserFilterMode.Automatic;
            }

            return userFilterBasedOn;
        }

        /// <summary>Drops the automatic mapping of the active filter.</summary>
        public void ClearAutoMapSettings()
        {
            if (ActiveUserFilter != null)
            {
                // default gives the enum's zero value.
                ActiveUserFilter.BasedOn = default(UserFilterBasedOn);
                ActiveUserFilter.Mode = UserFilterMode.Manual;
            }
        }

        /// <summary>
        /// Maps every user to the column values equal to its user name, full name or email.
        /// </summary>
        public AutomapResult AutomapUserFilter(UserFilterBasedOn basedOn)
        {
            // Stays Error when values or users are not loaded yet.
            var result = new AutomapResult { Status = AutomapStatus.Error };
            if (ActiveUserFilter == null || ActiveUserFilter.OriginalFieldValues == null || ActiveUserFilter.OriginalUserList == null)
            {
                return result;
            }

            // Groups are skipped and counted in neither count.
            foreach (ServerInformation user in ActiveUserFilter.OriginalUserList.Where(i => !i.IsGroup))
            {
                string key = basedOn == UserFilterBasedOn.Email ? user.Email : basedOn == UserFilterBasedOn.FullName ? user.FullName : user.UserName;
                // Matches the trimmed key ignoring case and stores the value as it appears in the
                // data. Example: key "sales01" matches both "SALES01" and "sales01" when both are
                // distinct values, so the user is mapped to both.
                var values = ActiveUserFilter.OriginalFieldValues.Where(i => key != null && string.Equals(i.DisplayText, key.Trim(), StringComparison.OrdinalIgnoreCase)).Select(i => i.DisplayText).ToList();
                if (values.Count > 0)
                {
                    // Overwrites a matched user's mapping with IsGroup false. An unmatched user
                    // keeps any mapping it had.
                    ActiveUserFilter.UserValueMapping[user.Name] = new UserDetails { UserName = user.UserName, ColumnValues = values };
                    user.IsSet = true;
                    // Each user lands in exactly one of the two counts.
                    result.MatchCount++;
                }
                else
                {
                    result.UnmatchedCount++;
                }
            }

            result.Status = AutomapStatus.Success;
            // Re-checks the values for the selected user, who may have just been mapped.
            OnUserGroupSelectionChange();
            return result;
        }

        /// <summary>
        /// Reads a user filter file and adds the filters chosen in the import dialog; filters of
        /// a data source this dashboard lacks are reported and skipped.
        /// </summary>
        public void BrowseImportHandler()
        {
            var dialog = new OpenFileDialog { Filter = Localization.ResourceWrapper.UserFilterImport + " (*.xml)|*.xml" };
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            List<UserFilter> imported;
            try
            {
                // XmlSerializer reports malformed content as InvalidOperationException; it is
                // logged and shown, and nothing is imported.
                using (var stream = File.OpenRead(dialog.FileName))
                    imported = (List<UserFilter>)new XmlSerializer(typeof(List<UserFilter>)).Deserialize(stream);
            }
            catch (InvalidOperationException ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
                CustomControls.AlertBox.Show(Localization.ResourceWrapper.XmlFileFriendlyAlertMessage, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Clears the flags read from the file so the import dialog starts with nothing chosen.
            imported.ForEach(i => i.IsSelected = false);
            var importWindow = new Views.UserFilterWindowDialog();
            importWindow.ViewModel.DialogMenuType = DialogMenu.Import;
            importWindow.ViewModel.WindowTitle = Localization.ResourceWrapper.UserFilterImport;
            importWindow.ViewModel.XmlElementObj = imported;
            // The dialog raises ConditionExecuted on OK before it closes, and ImportUserFilters
            // then reads the chosen list.
            importWindow.ViewModel.ConditionExecuted += (sender, args) => ImportUserFilters(importWindow.ViewModel.ImportSelectedUserFilterList);
            importWindow.ShowDialog();
        }

        /// <summary>Writes the user filters chosen in the export dialog to a user filter file.</summary>
        public void UserFilterExportCommandHandler()
        {
            // The export dialog shows these same objects. Their flags are cleared first, and
            // ToUserFilter later writes whatever IsSelected they end with.
            foreach (UserFilterInformation userFilter in UserFilters)
                userFilter.IsSelected = false;
            var exportWindow = new Views.UserFilterWindowDialog();
            exportWindow.ViewModel.DialogMenuType = DialogMenu.Export;
            exportWindow.ViewModel.WindowTitle = Localization.ResourceWrapper.UserFilterExport;
            exportWindow.ViewModel.UserFilters = UserFilters;
            exportWindow.ViewModel.ConditionExecuted += (sender, args) =>
            {
                var dialog = new SaveFileDialog { FileName = Localization.ResourceWrapper.UserFilterSaveFileName, Filter = Localization.ResourceWrapper.UserFilterExport + " (*.xml)|*.xml" };
                if (dialog.ShowDialog() == true)
                {
                    // File.Create overwrites an existing file. Each chosen filter is written in
                    // the same UserFilter shape that import reads.
                    using (var stream = File.Create(dialog.FileName))
                        new XmlSerializer(typeof(List<UserFilter>)).Serialize(stream, exportWindow.ViewModel.SelectedUserFilterList.Select(ToUserFilter).ToList());
                }
            };
            exportWindow.ShowDialog();
        }

        private void ImportUserFilters(List<UserFilter> imported)
        {
            // First pass alerts once per filter whose data source is not loaded; a null data
            // source is looked up as an empty name.
            foreach (UserFilter userFilter in imported.Where(i => !DataSourceWizardViewModel.RdbDictionary.ContainsKey(i.DataSource ?? string.Empty)))
                CustomControls.AlertBox.Show(Localization.ResourceWrapper.UserFilterDataSourceNotExist + " " + userFilter.DataSource, MessageBoxButton.OK, MessageBoxImage.Information);
            foreach (UserFilter userFilter in imported.Where(i => DataSourceWizardViewModel.RdbDictionary.ContainsKey(i.DataSource ?? string.Empty)))
            {
                // Sets the window's chosen data source and column as a side effect, and they stay
                // set after the import.
                SelectedDataSource = userFilter.DataSource;
                SelectedSchema = FindColumn(userFilter.DataSource, userFilter.UniqueColumnName, userFilter.Column);
                // The new filter gets a generated name, not the name in the file, and becomes
                // active, which the following lines rely on.
                CreateUserFilter(true, true);
                ActiveUserFilter.BasedOn = userFilter.BasedOn;
                ActiveUserFilter.Mode = userFilter.Mode;
                if (!string.IsNullOrEmpty(userFilter.UserValueMappings))
                {
                    foreach (KeyValuePair<string, UserDetails> mapping in JsonConvert.DeserializeObject<Dictionary<string, UserDetails>>(userFilter.UserValueMappings))
                        ActiveUserFilter.UserValueMapping[mapping.Key] = mapping.Value;
                }

                // Runs again because the first SetUserList in CreateUserFilter ran before the
                // mapping existed, so IsSet was false for everyone.
                SetUserList(ActiveUserFilter);
                OnUserGroupSelectionChange();
            }
        }

        /// <summary>Stores the filters on the main window and closes.</summary>
        private void OkCommandExecuted(object parameter)
        {
            // An invalid edited name is dropped and the filter keeps its stored name; the other
            // filters are saved as they are.
            if (ActiveUserFilter != null && !Invalid)
                ActiveUserFilter.UserFilterName = CurrentUserFilterName.Trim();
            MainWindow.UserFilters = UserFilters.Select(ToUserFilter).ToList();
            IsClose = true;
        }

        private void RemoveCommandExecuted(object parameter)
        {
            if (ActiveUserFilter != null)
            {
                UserFilters.Remove(ActiveUserFilter);
                // The first remaining filter becomes active, and its name replaces the edited
                // name.
                ActiveUserFilter = SelectedUserFilter = UserFilters.FirstOrDefault();
            }
        }

        private static UserFilter ToUserFilter(UserFilterInformation userFilter)
        {
            // The mapping dictionary is serialized to the JSON string that the load and import
            // paths read back.
            return new UserFilter
            {
                Name = userFilter.UserFilterName,
                DataSource = userFilter.DataSource,
                ModuleName = DashboardApplication.Startup.Properties.Resources.DashboardDesigner,
                Column = userFilter.SelectedColumn != null ? userFilter.SelectedColumn.ColumnName : null,
                UniqueColumnName = userFilter.SelectedColumn != null ? userFilter.SelectedColumn.UniqueColumnName : null,
                IsDashboardParameter = userFilter.IsDashboardParameter,
                IsSelected = userFilter.IsSelected,
                BasedOn = userFilter.BasedOn,
                Mode = userFilter.Mode,
                UserValueMappings = JsonConvert.SerializeObject(userFilter.UserValueMapping)
            };
        }

        /// <summary>Gives a filter its own copy of the server's users, marking the mapped ones.</summary>
        private void SetUserList(UserFilterInformation userFilter)
        {
            userFilter.OriginalUserList = new ObservableCollection<ServerInformation>(serverUsers.Select(i =>
            {
                // ServerInformation.Clone drops PropertyChanged handlers, so a clone does not
                // notify the master entry's listeners.
                var user = (ServerInformation)i.Clone();
                user.IsSet = userFilter.UserValueMapping.ContainsKey(user.Name);
                return user;
            }));
            userFilter.UpdateUserGroupList();
            // Selection resets to the single selected user or group, or to none.
            userFilter.SelectedUserOrGroupList = userFilter.SelectedUserOrGroup != null ? new List<ServerInformation> { userFilter.SelectedUserOrGroup } : new List<ServerInformation>();
        }

        private static SchemaInfo FindColumn(string dataSource, string uniqueColumnName, string columnName)
        {
            if (string.IsNullOrEmpty(dataSource) || !DataSourceWizardViewModel.RdbDictionary.ContainsKey(dataSource))
            {
                return null;
            }

            var schemas = DataSourceWizardViewModel.RdbDictionary[dataSource].SchemaDetails;
            // Unique column name first, then plain column name; null if neither matches.
            return schemas.FirstOrDefault(i => i.UniqueColumnName == uniqueColumnName) ?? schemas.FirstOrDefault(i => i.ColumnName == columnName);
        }

        private static void RunOnDispatcher(Action action)
        {
            // On the UI thread the action runs inline; otherwise Invoke blocks until the UI thread
            // has run it.
            if (Application.Current.Dispatcher.CheckAccess())
                action();
            else
                Application.Current.Dispatcher.Invoke(action);
        }
    }

    /// <summary>
    /// What an automatic mapping of users to column values did.
    /// </summary>
    public class AutomapResult
    {
        /// <summary>
        /// Error until AutomapUserFilter finishes its loop; counts cover users only, never groups.
        /// </summary>
        public AutomapStatus Status { get; set; }

        public int MatchCount { get; set; }

        public int UnmatchedCount { get; set; }
    }
}
