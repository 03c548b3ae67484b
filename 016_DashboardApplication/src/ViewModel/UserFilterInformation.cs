namespace DashboardApplication.ViewModel
{
    #region Using NameSpaces...

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    #endregion

    #region Class

    /// <summary>
    /// Represent the data model for display name, data source name, query model, is added to dashboard,
    /// is parameter added to dashboard.
    /// </summary>
    public class UserFilterInformation : INotifyPropertyChanged, ICloneable
    {
        #region Fields

        /// <summary>
        /// The column values.
        /// </summary>
        private CollectionView _columnValues;

        /// <summary>
        /// The data column display text.
        /// </summary>
        private string _dataColumnDisplayText;

        /// <summary>
        /// The data source name.
        /// </summary>
        private string _dataSource;

        /// <summary>
        /// The field value filter type.
        /// </summary>
        private FilterType _fieldValueFilterType;

        /// <summary>
        /// The have column data
        /// </summary>
        private bool _hasColumnData;

        /// <summary>
        /// The have data
        /// </summary>
        private bool _hasData;

        /// <summary>
        /// The value indicating whether all the values are selected in display.
        /// </summary>
        private bool _isAllValuesChecked;

        /// <summary>
        /// Backing field. Gets or sets a value indicating whether the User filter should be selected. 
        /// </summary>
        private bool _isSelected = false;

        /// <summary>
        /// Backing field. Gets or sets the original user list. 
        /// </summary>
        private ObservableCollection<ServerInformation> _originalUserList;

        /// <summary>
        /// Backing field. Gets ot sets the Selected Column. 
        /// </summary>
        private SchemaInfo _selectedColumn;

        /// <summary>
        /// Backing field for gets or sets SelectedUserOrGroup.
        /// </summary>
        private ServerInformation _selectedUserOrGroup;

        /// <summary>
        /// The Selected user group list.
        /// </summary>
        private List<ServerInformation> _selectedUserOrGroupList;

        /// <summary>
        /// Backing field. Gets or sets the User selection type. 
        /// </summary>
        private UserFilterSelectionMode _selectionMode;

        /// <summary>
        /// Backing field. Gets or sets the name of the User filter. 
        /// </summary>
        private string _userFilterName;

        /// <summary>
        /// Backing field representing server name. 
        /// </summary>
        private string _serverName;

        /// <summary>
        /// The user group filter type.
        /// </summary>
        private FilterType _userGroupFilterType;

        /// <summary>
        /// The user group list.
        /// </summary>
        private System.Windows.Data.ListCollectionView _userGroupList;

        /// <summary>
        /// Backing field for user value mappings.
        /// </summary>
        private string _userValueMappings;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UserFilterInformation class.
        /// </summary>
        public UserFilterInformation()
        {
            // Starts as an empty map so that Clone, which copies this dictionary into a new one,
            // has a map to copy even when no mappings were added.
            this.UserValueMapping = new Dictionary<string, UserDetails>(); 
        }

        #endregion

        #region Events

        #region Public Events

        /// <summary>
        /// Occurs when property from ViewModel is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #endregion

        #region Properties

        #region Public Properties

        #region Column Values

        /// <summary>
        /// Gets or sets ColumnValues.
        /// </summary>
        public CollectionView ColumnValues
        {
            get
            {
                return this._columnValues;
            }

            set
            {
                // Only stores the view. The FieldValueFilterType filter is not reapplied here, so
                // a newly assigned view shows every item until FieldValueFilterType is set again
                // or FieldValueFilterCondition is called.
                this._columnValues = value;

                // To bind the data validiatiion item.
                this.HasColumnData = value != null && value.Count != 0;

                this.OnPropertyChanged("ColumnValues");
            }
        }

        #endregion

        #region Data Column Display Text

        /// <summary>
        /// Gets or sets the display text of the selected columns.
        /// </summary>
        public string DataColumnDisplayText
        {
            get
            {
                return this._dataColumnDisplayText;
            }

            set
            {
                this._dataColumnDisplayText = value;
                this.OnPropertyChanged("DataColumnDisplayText");
            }
        }

        /// <summary>
        /// Gets or sets DataSource.
        /// </summary>
        public string DataSource
        {
            get
            {
                return this._dataSource;
            }

            set
            {
                this._dataSource = value;
                this.OnPropertyChanged("DataSource");
            }
        }

        #endregion

        #region Filter Type on Field Values

        /// <summary>
        /// Gets or sets FieldValueFilterType.
        /// </summary>
        public FilterType FieldValueFilterType
        {
            get
            {
                return this._fieldValueFilterType;
            }

            set
            {
                this._fieldValueFilterType = value;
                this.OnPropertyChanged("FieldvalueFilterType");
                // Reapplies the filter on every assignment, even if the value has not changed.
                // Callers can use this to refresh the Selected or UnSelected view after items are
                // checked.
                this.FieldValueFilterCondition();
            }
        }

        #endregion

        #region Has Column Data

        /// <summary>
        /// Gets or sets a value indicating whether HasColumnData.
        /// </summary>
        public bool HasColumnData
        {
            get
            {
                return this._hasColumnData;
            }

            set
            {
                this._hasColumnData = value;
                this.OnPropertyChanged("HasColumnData");
            }
        }

        #endregion

        #region Has Data 

        /// <summary>
        /// Gets or sets a value indicating whether HasData.
        /// </summary>
        public bool HasData
        {
            get
            {
                return this._hasData;
            }

            set
            {
                this._hasData = value;
                this.OnPropertyChanged("HasData");
            }
        }
#endregion

        #region IsAllValuesChecked

        /// <summary>
        /// Gets or sets a value indicating whether IsAllValuesChecked.
        /// </summary>
        public bool IsAllValuesChecked
        {
            get
            {
                return this._isAllValuesChecked;
            }

            set
            {
                this._isAllValuesChecked = value;
                this.OnPropertyChanged("IsAllValuesChecked");
            }
        }

        #endregion

        #region Backing field. Gets or sets a value indicating whether the User filter should be selected.

        /// <summary>
        /// Backing field. Gets or sets a value indicating whether the User filter should be selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }

            set
            {
                this._isSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }

        #endregion

        #region IsUserCollectionSortedDescription

        /// <summary>
        /// Gets or sets a value indicating whether IsUserCollectionSortedDescription.
        /// </summary>
        public bool IsUserCollectionSortedDescription { get; set; }

        #endregion

        #region Original Field Values

        /// <summary>
        /// Gets or sets OriginalFieldValues.
        /// </summary>
        public ObservableCollection<FieldValue> OriginalFieldValues { get; internal set; }

        #endregion

        #region Backing field. Gets or sets the original user list.

        /// <summary>
        /// Backing field. Gets or sets the original user list.
        /// </summary>
        public ObservableCollection<ServerInformation> OriginalUserList
        {
            get
            {
                return this._originalUserList;
            }

            internal set
            {
                // The setter is internal, so only this assembly replaces the list. HasData follows
                // it: false for null or an empty list, true for one or more users.
                this._originalUserList = value;

                // To bind the data validiatiion item.
                this.HasData = value != null && value.Count != 0;
                this.OnPropertyChanged("OriginalUserList");
            }
        }

        #endregion

        #region Selected Column

        /// <summary>
        /// Backing field. Gets ot sets the Selected Column.
        /// </summary>
        public SchemaInfo SelectedColumn
        {
            get
            {
                return this._selectedColumn;
            }

            set
            {
                this._selectedColumn = value;
                this.OnPropertyChanged("SelctedColumn");
            }
        }

        #endregion

        #region Selected User or Group

        /// <summary>
        /// Gets or sets SelectedUserOrGroup.
        /// </summary>
        public ServerInformation SelectedUserOrGroup
        {
            get
            {
                return this._selectedUserOrGroup;
            }

            set
            {
                this._selectedUserOrGroup = value;
                this.OnPropertyChanged("SelectedUserOrGroup");
            }
        }

        #endregion

        #region Backing field. Gets or sets the User selection type.

        /// <summary>
        /// Backing field. Gets or sets the User selection type.
        /// </summary>
        public UserFilterSelectionMode SelectionMode
        {
            get
            {
                return this._selectionMode;
            }

            set
            {
                this._selectionMode = value;
                OnPropertyChanged("SelectionMode");
            }
        }

        #endregion

        #region User Filter Name

        /// <summary>
        /// Gets or sets UserFilterName.
        /// </summary>
        public string UserFilterName
        {
            get
            {
                return this._userFilterName;
            }

            set
            {
                this._userFilterName = value;
                this.OnPropertyChanged("UserFilterName");
            }
        }

        #endregion

        #region Server Name

        /// <summary>
        /// Gets or sets Server Name.
        /// </summary>
        public string ServerName
        {
            get
            {
                return this._serverName;
            }
            set
            {
                this._serverName = value;
                this.OnPropertyChanged("ServerName");
            }
        }

        #endregion

        #region User group filter type

        /// <summary>
        /// Gets or sets UserGroupFilterType.
        /// </summary>
        public FilterType UserGroupFilterType
        {
            get
            {
                return this._userGroupFilterType;
            }

            set
            {
                this._userGroupFilterType = value;
                this.OnPropertyChanged("UserGroupFilterType");

                // Filter the user or group.
                if (this.UserGroupList == null)
                {
                    return;
                }

                switch (this._userGroupFilterType)
                {
                    case FilterType.All:
                        // This filter runs on every item each time the view refreshes. Besides
                        // deciding visibility, it clears IsSelected on each ServerInformation, so
                        // any highlight set earlier is lost whenever the filter is reassigned.
                        this.UserGroupList.Filter = item =>
                        {
                            var serverInformation = item as ServerInformation;

                            if (serverInformation != null)
                            {
                                serverInformation.IsSelected = false;
                            }

                            return true;
                        };
                        // Count and GetItemAt work on the filtered view. The first visible entry
                        // becomes current, or null when nothing passes the filter.
                        this.SelectedUserOrGroup = this.UserGroupList.Count > 0 ? (ServerInformation)this.UserGroupList.GetItemAt(0) : null;
                        break;
                    case FilterType.Selected:
                        this.UserGroupList.Filter = item =>
                        {
                            var serverInformation = item as ServerInformation;

                            if (serverInformation != null)
                            {
                                serverInformation.IsSelected = false;
                            }

                            // Only entries with IsSet stay visible. Items that are not
                            // ServerInformation are hidden.
                            return serverInformation != null && serverInformation.IsSet;
                        };
                        this.SelectedUserOrGroup = this.UserGroupList.Count > 0 ? (ServerInformation)this.UserGroupList.GetItemAt(0) : null;
                        break;
                    case FilterType.UnSelected:
                        this.UserGroupList.Filter = item =>
                        {
                            var serverInformation = item as ServerInformation;

                            if (serverInformation != null)
                            {
                                serverInformation.IsSelected = false;
                            }

                            // Only entries without IsSet stay visible. Items that are not
                            // ServerInformation are hidden here too, because of the null check.
                            return serverInformation != null && !serverInformation.IsSet;
                        };
                        this.SelectedUserOrGroup = this.UserGroupList.Count > 0 ? (ServerInformation)this.UserGroupList.GetItemAt(0) : null;
                        break;
                }
            }
        }

        #endregion

        #region User group list

        /// <summary>
        /// Gets or sets UserGroupList.
        /// </summary>
        public System.Windows.Data.ListCollectionView UserGroupList
        {
            get
            {
                return this._userGroupList;
            }

            set
            {
                this._userGroupList = value;
                this.OnPropertyChanged("UserGroupList");
            }
        }

        #endregion

        #region User Value Mapping

        /// <summary>
        /// Gets or sets UserValueMapping.
        /// </summary>
        public Dictionary<string, UserDetails> UserValueMapping { get; internal set; }

        #endregion

        #region User Value Mappings

        /// <summary>
        /// Gets or sets the UserValueMappings.
        /// </summary>
        public string UserValueMappings
        {
            get
            {
                return this._userValueMappings;
            }
            set
            {
                this._userValueMappings = value;
                this.OnPropertyChanged("UserValueMappings");
            }
        }

        #endregion

        #endregion

        #region Internal Properties

        #region BasedOn

        /// <summary>
        /// Gets or sets BasedOn.
        /// </summary>
        internal UserFilterBasedOn BasedOn { get; set; }

        #endregion

        #region IsCube

        /// <summary>
        /// Gets or sets a value indicating whether IsCube.
        /// </summary>
        internal bool IsCube { get; set; }

        #endregion

        #region IsDashboardParameter

        /// <summary>
        /// Gets or sets a value indicating whether IsDashboardParameter.
        /// </summary>
        internal bool IsDashboardParameter { get; set; }

        #endregion

        #region Mode

        /// <summary>
        /// Gets or sets Mode.
        /// </summary>
        internal UserFilterMode Mode { get; set; }
        #endregion

        #region SelectedUserOrGroupList

        /// <summary>
        /// Gets or sets the list for selected user or group items. 
        /// </summary>
        internal List<ServerInformation> SelectedUserOrGroupList
        {
            get
            {
                return _selectedUserOrGroupList;
            }
            set
            {
                _selectedUserOrGroupList = value;
                this.OnPropertyChanged("SelectedUserOrGroupList");
                // Every entry of the list is marked with the list's size. For two or more entries
                // each gets IsMultipleSelection true; for one or zero entries each gets false. A
                // null value reaches Count and ForEach without a guard.
                if (SelectedUserOrGroupList.Count > 1)
                {
                    SelectedUserOrGroupList.ForEach(i => i.IsMultipleSelection = true);
                }
                else
                {
                    SelectedUserOrGroupList.ForEach(i => i.IsMultipleSelection = false);
                }
            }
        }

        #endregion
        #endregion

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Clones the User Filter.
        /// </summary>
        /// <returns>
        /// Returns the cloned User Filter object.
        /// </returns>
        public object Clone()
        {
            // UserGroupFilterType is set in the initializer, before the clone has a UserGroupList,
            // and is set again once the list exists so that the cloned user view is filtered too.
            // FieldValueFilterType is not copied, so the clone keeps the enum's default value.
            var userFilter = new UserFilterInformation
            {
                UserFilterName = this.UserFilterName,
                DataColumnDisplayText = this.DataColumnDisplayText,
                UserValueMapping = new Dictionary<string, UserDetails>(this.UserValueMapping),
                IsUserCollectionSortedDescription = this.IsUserCollectionSortedDescription,
                DataSource = this.DataSource,
                SelectedColumn = this.SelectedColumn != null ? (SchemaInfo)this.SelectedColumn.Clone() : null,
                UserGroupFilterType = this.UserGroupFilterType
            };

            if (this.OriginalUserList != null)
            {
                // Each user is cloned, so changing IsSet or IsSelected on the copy does not affect
                // the source filter's list.
                var userCollection = new ObservableCollection<ServerInformation>(this.OriginalUserList.Select(i => (ServerInformation)i.Clone()).ToList());
                userFilter.OriginalUserList = userCollection;
                // GetDefaultView returns the one default view that WPF keeps for this collection.
                // A filter set through UserGroupList applies to every binding that uses that
                // default view.
                userFilter.UserGroupList = (ListCollectionView)CollectionViewSource.GetDefaultView(userCollection);
                userFilter.UserGroupFilterType = this.UserGroupFilterType;
            }

            // Picks the first entry of the clone's view, or null when there is no list or the list
            // is empty.
            userFilter.SelectedUserOrGroup = userFilter.UserGroupList != null ? userFilter.UserGroupList.Count > 0 ? (ServerInformation)userFilter.UserGroupList.GetItemAt(0) : null : null;

            // When the clone has no users, SelectedUserOrGroupList stays null on the copy.
            if (userFilter.SelectedUserOrGroup != null)
            {
                // The source's list object is assigned, not copied, so both filters share it. The
                // setter also rewrites IsMultipleSelection on the shared entries.
                userFilter.SelectedUserOrGroupList = this.SelectedUserOrGroupList != null ? this.SelectedUserOrGroupList : new List<ServerInformation>();
            }

            if (this.OriginalFieldValues != null)
            {
                // Field values are cloned one by one, so the clone's selection of column values is
                // independent of the source.
                var fieldValues = new ObservableCollection<FieldValue>(this.OriginalFieldValues.Select(i => (FieldValue)i.Clone()).ToList());
                userFilter.OriginalFieldValues = fieldValues;
                // Assigning through ColumnValues also sets HasColumnData from the number of cloned
                // values.
                userFilter.ColumnValues = (ListCollectionView)CollectionViewSource.GetDefaultView(fieldValues);
            }

            return userFilter;
        }

        /// <summary>
        /// Raises when property is changed in schema.
        /// </summary>
        /// <param name="propertyName">
        /// Name of the property changed in schema.
        /// </param>
        public void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised while no handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Updates the user group list.
        /// </summary>
        public void UpdateUserGroupList()
        {
            // A null or empty list leaves UserGroupList and SelectedUserOrGroup unchanged. A
            // filter already set on the collection's shared default view stays in effect.
            if (this.OriginalUserList != null && this.OriginalUserList.Count != 0)
            {
                this.UserGroupList = (ListCollectionView)CollectionViewSource.GetDefaultView(this.OriginalUserList);
                // Index 0 is read from the view, so with a filter active this is the first visible
                // entry.
                this.SelectedUserOrGroup = (ServerInformation)this.UserGroupList.GetItemAt(0);
            }
     
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Sets the filter conditions for the field value.
        /// </summary>
        internal void FieldValueFilterCondition()
        {
            // Without a view there is nothing to filter. The chosen type is kept and used the next
            // time this runs with a view present.
            if (this.ColumnValues == null)
            {
                return;
            }

            switch (this.FieldValueFilterType)
            {
                case FilterType.All:
                    this.ColumnValues.Filter = item =>
                    {
                        return true;
                    };
                    break;
                case FilterType.Selected:
                    // Every item is assumed to be a FieldValue. The as cast yields null for any
                    // other item, and reading IsSelected then throws.
                    this.ColumnValues.Filter = item =>
                    {
                        return (item as FieldValue).IsSelected;
                    };
                    break;
                case FilterType.UnSelected:
                    this.ColumnValues.Filter = item =>
                    {
                        // Shows only the values that are not selected, the opposite of the
                        // Selected case.
                        return !(item as FieldValue).IsSelected;
                    };
                    break;
            }
        }

        #endregion

        #endregion
    }

    #endregion
}
