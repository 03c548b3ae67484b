/*
 * Holds the editable state of one dashboard parameter for a WPF designer: its identity, mode and
 * data type choices, data source and display/value columns, default values, static-list entries,
 * date range and relative-date settings, and multi-selection state. Most setters store the value
 * and then raise a change notification through the base class so bound controls refresh, while a
 * few store silently. The IsFilterChecked and IsShowPrompt setters also write debug events.
 * Setting DisplayDefaultValue derives CurrentUserDetail and can switch IsFilterChecked off. Clone
 * builds a new instance by copying most properties through their setters, sharing every collection
 * and object reference.
 */
#region [Using Directives]

using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
#endregion

namespace DashboardApplication.DataConnection.Model
{
    /// <summary>
    /// Defines the <see cref="DynamicParameterModel" />.
    /// </summary>
    public class DynamicParameterModel : ViewModelBase
    {
        #region [Variable Declaration]

        /// <summary>
        /// The _defaultValueCollection.
        /// </summary>
        List<string> _defaultValueCollection = new List<string>();

        /// <summary>
        /// The multiSelectionSelectedIndexes.
        /// </summary>
        List<int> multiSelectionSelectedIndexes = new List<int>();

        /// <summary>
        /// The _anchorDate.
        /// </summary>
        private DateTime _anchorDate = DateTime.Now;

        /// <summary>
        /// The _isselectedItemSerialized
        /// </summary>
        private bool _isselectedItemSerialized = true;

        /// <summary>
        /// The updateButtonVisibility.
        /// </summary>
        private Visibility updateButtonVisibility = Visibility.Collapsed;

        /// <summary>
        /// The DuplicatedValues.
        /// </summary>
        public Dictionary<int, ValueDisplayMember> DuplicatedValues = new Dictionary<int, ValueDisplayMember>();

        /// <summary>
        /// The prevSelectedItems.
        /// </summary>
        public List<string> prevSelectedItems = new List<string>();

        /// <summary>
        /// The rangeEndDate.
        /// </summary>
        private DateTime rangeEndDate = DateTime.Now.AddMonths(1);

        /// <summary>
        /// The rangeStartDate.
        /// </summary>
        private DateTime rangeStartDate = DateTime.Now;

        /// <summary>
        /// The _displayValueCollection.
        /// </summary>
        private ObservableCollection<string> _displayValueCollection = new ObservableCollection<string>();

        /// <summary>
        /// The _schemainfo.
        /// </summary>
        private List<SchemaInfo> _schemainfo = new List<SchemaInfo>();

        /// <summary>
        /// The _multiSelectedValuesCollection.
        /// </summary>
        private List<string> _multiSelectedValuesCollection = new List<string>();

        /// <summary>
        /// Gets or sets a value indicating whether the IsSelectedItemsSerialized.
        /// </summary>
        public bool IsSelectedItemsSerialized
        {
            get { return _isselectedItemSerialized; }
            // Stores without raising a change notification, so bindings are not told when the flag
            // changes; it starts as true from its field initializer, and Clone copies it across.
            set { _isselectedItemSerialized = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the IsAllItemsSelected.
        /// </summary>
        public bool IsAllItemsSelected { get; set; }

        #endregion
        #region [Properties]
        #region ParameterName
        /// <summary>
        /// Backs ParameterName and stays null until assigned; Clone copies it into the new instance
        /// through the notifying setter.
        /// </summary>
        private string _parameterName;

        /// <summary>
        /// The errorText.
        /// </summary>
        private string errorText;

        /// <summary>
        /// The _selectedDataColumnDisplayValue.
        /// </summary>
        private string _selectedDataColumnDisplayValue;

        /// <summary>
        /// The _selectedDataColumnDisplayValueIndex.
        /// </summary>
        private int _selectedDataColumnDisplayValueIndex;

        /// <summary>
        /// The _displayMemberSortDirection.
        /// </summary>
        private SortDirection _displayMemberSortDirection;

        /// <summary>
        /// The _valueMemberSortDirection.
        /// </summary>
        private SortDirection _valueMemberSortDirection;

        /// <summary>
        /// Gets or sets the ErrorText.
        /// </summary>
        public string ErrorText
        {
            get
            {
                return errorText;
            }

            set
            {
                errorText = value;
                // The field is stored before the notification, so a handler reading ErrorText
                // inside the change event already sees the new text. Clone does not copy this
                // value, so a cloned parameter starts with a null error text.
                OnPropertyChanged("ErrorText");
            }
        }

        /// <summary>
        /// Gets or sets the ParameterName.
        /// </summary>
        public string ParameterName
        {
            get
            {
                return _parameterName;
            }
            set
            {
                _parameterName = value;
                OnPropertyChanged("ParameterName");
            }
        }
        #endregion
        #region ParameterID
        private Guid parameterID;
        /// <summary>
        /// Gets or sets the ParameterID.
        /// </summary>
        public Guid ParameterID
        {
            get
            {
                return parameterID;
            }
            set
            {
                parameterID = value;
                OnPropertyChanged("ParameterID");
            }
        }
        #endregion

        /// <summary>
        /// Backs IsEnableRange, whose setter notifies on every assignment; it starts false, so a
        /// new model has date ranges switched off until code turns them on.
        /// </summary>
        private bool enableDateRange;

        /// <summary>
        /// The ParameterSchemaInfo.
        /// </summary>
        public SchemaInfo ParameterSchemaInfo;

        /// <summary>
        /// The EnableSaveButton.
        /// </summary>
        private bool enabledSaveButton;

        #region IsFilterChecked
        /// <summary>
        /// Defines the _isfilterChecked.
        /// </summary>
        private bool _isfilterChecked;

        /// <summary>
        /// Gets or sets a value indicating whether the FilterSelect.
        /// </summary>
        public bool IsFilterChecked
        {
            get
            {
                return _isfilterChecked;
            }
            set
            {
                _isfilterChecked = value;
                OnPropertyChanged("IsFilterChecked");
                // The debug entries are gathered only when the event log reports debug level, so
                // in normal runs the setter just stores and notifies. The notification is raised
                // before any logging, so bound controls are updated even if a logging call throws
                // afterward.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    // Entries go into EventLogger.ParameterDictionary before LogEvent is called;
                    // the bool is written as its text form, so a checked filter is logged as
                    // "True".
                    EventLogger.ParameterDictionary.Add("Show in viewer Value", Convert.ToString(value));
                    // selectedParameter is the model set through SelectedDashboardParameterModel;
                    // when it is null only the value entry is added. During Clone it is null at
                    // this point, because IsFilterChecked is assigned earlier in the initializer
                    // than SelectedDashboardParameterModel.
                    if (selectedParameter != null)
                        EventLogger.ParameterDictionary.Add("Selected parameter name", selectedParameter.ParameterName);
                    // LogEvent runs only after the entries above are in place and is tagged with
                    // the DashboardParameter module.
                    EventLogger.LogEvent("Is Show in Viewer value changed", EventLogger.Module.DashboardParameter);
                }
            }
        }
        #endregion

        #region [ModesForOtherDataTypeCollection]

        /// <summary>
        /// Gets or sets the ModesForOtherDataTypeCollection.
        /// </summary>
        public ObservableCollection<string> ModesForOtherDataTypeCollection
        {
            get;
            set;
        }
        #endregion

        #region [WithBooleanCollection]

        /// <summary>
        /// Gets or sets the WithBooleanCollection.
        /// </summary>
        public ObservableCollection<string> WithBooleanCollection
        {
            get;
            set;
        }
        #endregion

        #region [WithOutBooleanCollection]

        /// <summary>
        /// Gets or sets the WithOutBooleanCollection.
        /// </summary>
        public ObservableCollection<string> WithOutBooleanCollection
        {
            get;
            set;
        }
        #endregion

        #region [ModesForBooleanDataTypeCollection]

        /// <summary>
        /// Gets or sets the ModesForBooleanDataTypeCollection.
        /// </summary>
        public ObservableCollection<string> ModesForBooleanDataTypeCollection
        {
            get;
            set;
        }
        #endregion

        #region IsShowPrompt
        private bool _isShowPrompt;

        /// <summary>
        /// Gets or sets the IsShowPrompt.
        /// </summary>
        public bool IsShowPrompt
        {
            get
            {
                return _isShowPrompt;
            }
            set
            {
                _isShowPrompt = value;
                OnPropertyChanged("IsShowPrompt");
                // Follows the same pattern as IsFilterChecked: debug level only, the value entry
                // first, the parameter name only when SelectedDashboardParameterModel is set, then
                // one LogEvent call. During Clone the name entry is likewise skipped, since the
                // selected model is assigned later.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("Show prompt Value", Convert.ToString(value));
                    if (selectedParameter != null)
                        EventLogger.ParameterDictionary.Add("Selected parameter name", selectedParameter.ParameterName);
                    EventLogger.LogEvent("Is Show Prompt value changed", EventLogger.Module.DashboardParameter);
                }
            }
        }
        #endregion

        #region ModeTypes
        /// <summary>
        /// Starts null, and ModeTypes notifies when a whole new collection is assigned; Clone
        /// shares the same instance with the copy.
        /// </summary>
        private ObservableCollection<string> _modeTypes;
        /// <summary>
        /// Gets or sets the ModeTypes.
        /// </summary>
        public ObservableCollection<string> ModeTypes
        {
            get
            {
                return _modeTypes;
            }
            set
            {
                _modeTypes = value;
                OnPropertyChanged("ModeTypes");
            }
        }
        #endregion

        #region SelectedModeType
        /// <summary>
        /// Backs SelectedModeType, whose setter stores without a change notification, so
        /// assignments made in code do not refresh controls bound to it.
        /// </summary>
        private ParameterMode _selectedModeType;

        /// <summary>
        /// Gets or sets the SelectedModeType.
        /// </summary>
        public ParameterMode SelectedModeType
        {
            get
            {
                return _selectedModeType;
            }
            set
            {
                _selectedModeType = value;
            }
        }
        #endregion

        #region DataTypes
        private ObservableCollection<string> _dataTypes;
        /// <summary>
        /// Gets or sets the DataTypes.
        /// </summary>
        public ObservableCollection<string> DataTypes
        {
            get
            {
                return _dataTypes;
            }
            set
            {
                _dataTypes = value;
                OnPropertyChanged("DataTypes");
            }
        }
        #endregion

        #region DefaultModeType
        /// <summary>
        /// Holds an int, while SelectedModeType holds a ParameterMode; the two are stored
        /// independently, and nothing in this class keeps them in step.
        /// </summary>
        private int _defaultModeType;

        /// <summary>
        /// Gets or sets the DefaultModeType.
        /// </summary>
        public int DefaultModeType
        {
            get
            {
                return _defaultModeType;
            }
            set
            {
                _defaultModeType = value;
                OnPropertyChanged("DefaultModeType");
            }
        }
        #endregion

        #region DefaultDataType
        /// <summary>
        /// Like _defaultModeType, an int held apart from SelectedDataType; setting one never
        /// changes the other.
        /// </summary>
        private int _defaultDataType;

        /// <summary>
        /// Gets or sets the DefaultDataType.
        /// </summary>
        public int DefaultDataType
        {
            get
            {
                return _defaultDataType;
            }
            set
            {
                _defaultDataType = value;

                OnPropertyChanged("DefaultDataType");
            }
        }
        #endregion

        #region SelectedDataType
        /// <summary>
        /// Backs SelectedDataType, which also stores silently without notification, unlike
        /// DataTypes and DefaultDataType.
        /// </summary>
        private DashboardParameterDataType _selectedDataType;
        /// <summary>
        /// Gets or sets the SelectedDataType.
        /// </summary>
        public DashboardParameterDataType SelectedDataType
        {
            get
            {
                return _selectedDataType;
            }
            set
            {
                _selectedDataType = value;
            }
        }
        #endregion

        #region SelectedDashboardParameterModelForEdit
        /// <summary>
        /// Points to another DynamicParameterModel and is read by the IsFilterChecked and
        /// IsShowPrompt setters to add that model's name to debug logs. Clone copies the reference,
        /// so the clone and the source point at the same model, not at a copy of it.
        /// </summary>
        private DynamicParameterModel selectedParameter;

        /// <summary>
        /// Gets or sets the SelectedDashboardParameterModel.
        /// </summary>
        public DynamicParameterModel SelectedDashboardParameterModel
        {
            get
            {
                return selectedParameter;
            }
            set
            {
                // Stores without notification, so changing the referenced model does not refresh
                // bindings.
                selectedParameter = value;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the DisplayMemberSortDirection.
        /// </summary>
        public SortDirection DisplayMemberSortDirection
        {
            get
            {
                return _displayMemberSortDirection;
            }
            set
            {
                _displayMemberSortDirection = value;
                OnPropertyChanged("DisplayMemberSortDirection");
            }
        }

        /// <summary>
        /// Gets or sets the ValueMemberSortDirection.
        /// </summary>
        public SortDirection ValueMemberSortDirection
        {
            get
            {
                return _valueMemberSortDirection;
            }
            set
            {
                _valueMemberSortDirection = value;
                OnPropertyChanged("ValueMemberSortDirection");
            }
        }

        #region SelectedCollectionSource
        /// <summary>
        /// The number, text and date static-list collections are exposed separately and each
        /// notifies on replacement. Clone copies none of them, so a clone starts with all three
        /// null.
        /// </summary>
        private ObservableCollection<string> _staticListNumberCollection;
        /// <summary>
        /// Gets or sets the StaticNumberCollection.
        /// </summary>
        public ObservableCollection<string> StaticNumberCollection
        {
            get
            {
                return _staticListNumberCollection;
            }
            set
            {
                _staticListNumberCollection = value;
                OnPropertyChanged("StaticNumberCollection");
            }
        }
        private ObservableCollection<string> _staticListTextCollection;
        /// <summary>
        /// Gets or sets the StaticTextCollection.
        /// </summary>
        public ObservableCollection<string> StaticTextCollection
        {
            get
            {
                return _staticListTextCollection;
            }
            set
            {
                _staticListTextCollection = value;
                OnPropertyChanged("StaticTextCollection");
            }
        }
        private ObservableCollection<string> _staticListDateCollection;
        /// <summary>
        /// Gets or sets the StaticDateCollection.
        /// </summary>
        public ObservableCollection<string> StaticDateCollection
        {
            get
            {
                return _staticListDateCollection;
            }
            set
            {
                _staticListDateCollection = value;
                OnPropertyChanged("StaticDateCollection");
            }
        }
        #endregion

        #region DataSources
        private ObservableCollection<string> _datasourceCollection;
        /// <summary>
        /// Gets or sets the DataSourceCollection.
        /// </summary>
        public ObservableCollection<string> DataSourceCollection
        {
            get
            {
                return _datasourceCollection;
            }
            set
            {
                _datasourceCollection = value;
                OnPropertyChanged("DataSourceCollection");
            }
        }
        #endregion

        #region SelectedDataSource
        /// <summary>
        /// Holds the chosen data source name as plain text; it is not checked against
        /// DataSourceCollection when set.
        /// </summary>
        private string _selectedDataSource;
        /// <summary>
        /// Gets or sets the SelectedDataSource.
        /// </summary>
        public string SelectedDataSource
        {
            get
            {
                return _selectedDataSource;
            }
            set
            {
                _selectedDataSource = value;
                OnPropertyChanged("SelectedDataSource");
            }
        }
        #endregion

        #region IsEnableRange

        /// <summary>
        /// Gets or sets the IsEnableRange.
        /// </summary>
        public bool IsEnableRange
        {
            get 
            { 
                return enableDateRange;
            }
            set
            {
                enableDateRange = value;
                OnPropertyChanged("IsEnableRange");
            }
        }
        #endregion

        #region RangeStartDate

        /// <summary>
        /// Gets or sets the RangeStartDate.
        /// </summary>
        public DateTime RangeStartDate
        {
            get 
            {
                return rangeStartDate;
            }
            set
            {
                // Start and end are stored independently, and neither setter checks its value
                // against the other end of the range. By default the start is DateTime.Now and the
                // end is DateTime.Now.AddMonths(1), each read when the instance is created.
                rangeStartDate = value;
                OnPropertyChanged("RangeStartDate");
            }
        }
        #endregion

        #region RangeEndDate

        /// <summary>
        /// Gets or sets the RangeEndDate.
        /// </summary>
        public DateTime RangeEndDate
        {
            get 
            {
                return rangeEndDate;
            }
            set
            {
                rangeEndDate = value;
                OnPropertyChanged("RangeEndDate");
            }
        }
        #endregion

        #region Relative Date

        /// <summary>
        /// The relativeDateItems.
        /// </summary>
        private List<RelativeDateInfo> relativeDateItems;

        /// <summary>
        /// Gets or sets the RelativeDateItems.
        /// </summary>
        public List<RelativeDateInfo> RelativeDateItems
        {
            get
            {
                return relativeDateItems;
            }
            // The list is replaced without notification, so bindings are not refreshed when a new
            // list is assigned; Clone shares the same list reference.
            set
            {
                relativeDateItems = value;
            }
        }

        /// <summary>
        /// The relativeDateTexts.
        /// </summary>
        private ObservableCollection<string> relativeDateTexts;

        /// <summary>
        /// The selectedDateRange.
        /// </summary>
        private string selectedDateRange;

        /// <summary>
        /// Gets or sets the SelectedDateRange.
        /// </summary>
        public string SelectedDateRange
        {
            get
            {
                return selectedDateRange;
            }
            set
            {
                selectedDateRange = value;
                OnPropertyChanged("SelectedDateRange");
            }
        }

        /// <summary>
        /// The isCustomDateRangeApplied.
        /// </summary>
        private bool isCustomDateRangeApplied;

        /// <summary>
        /// Gets or sets the IsCustomDateRange.
        /// </summary>
        public bool IsCustomDateRange
        {
            get
            {
                return isCustomDateRangeApplied;
            }
            set
            {
                isCustomDateRangeApplied = value;
                OnPropertyChanged("IsCustomDateRange");
            }
        }

        /// <summary>
        /// Gets or sets the RelativeDateTexts.
        /// </summary>
        public ObservableCollection<string> RelativeDateTexts
        {
            get
            {
                return relativeDateTexts;
            }
            set
            {
                // Notifies on replacement but is not copied by Clone, so a clone starts with null
                // texts even though it shares RelativeDateItems with the source.
                relativeDateTexts = value;
                OnPropertyChanged("RelativeDateTexts");
            }
        }

        /// <summary>
        /// The _selectedRelativedateRangeValue.
        /// </summary>
        private string _selectedRelativedateRangeValue;

        /// <summary>
        /// Gets or sets the SelectedRelativedateRangeValue.
        /// </summary>
        public string SelectedRelativedateRangeValue
        {
            get { return _selectedRelativedateRangeValue; }
            set { _selectedRelativedateRangeValue = value; OnPropertyChanged("SelectedRelativedateRangeValue"); }
        }
        #endregion

        #region DisplayMample
        /// <summary>
        /// Gets or sets the SchemaInfoCollection.
        /// </summary>
        public List<SchemaInfo> SchemaInfoCollection
        {
            get
            {
                return _schemainfo;
            }
            // Stores silently and starts as an empty list. Clone does not copy it, so a clone gets
            // its own empty list rather than the source's schema entries.
            set
            {
                _schemainfo = value;
            }
        }
        /// <summary>
        /// Collection&lt;T&gt; raises no change events, so only assigning a whole new
        /// DisplayMemberCollection reaches bindings; items added to or removed from the existing
        /// collection are not announced.
        /// </summary>
        private Collection<SchemaInfo> _displayMembers;
        /// <summary>
        /// Gets or sets the DisplayMemberCollection.
        /// </summary>
        public Collection<SchemaInfo> DisplayMemberCollection
        {
            get
            {
                return _displayMembers;
            }
            set
            {
                _displayMembers = value;
                OnPropertyChanged("DisplayMemberCollection");
            }
        }
        private SchemaInfo _selectedDisplayMember;
        /// <summary>
        /// Gets or sets the SelectedDisplayMember.
        /// </summary>
        public SchemaInfo SelectedDisplayMember
        {
            get
            {
                return _selectedDisplayMember;
            }
            set
            {
                // Stored as given; the setter does not check that the member belongs to
                // DisplayMemberCollection.
                _selectedDisplayMember = value;
                OnPropertyChanged("SelectedDisplayMember");
            }
        }

        #endregion

        #region ValueMemberCollection
        /// <summary>
        /// The _valueMembers.
        /// </summary>
        private Collection<SchemaInfo> _valueMembers;

        /// <summary>
        /// Gets or sets the ValueMemberCollection.
        /// </summary>
        public Collection<SchemaInfo> ValueMemberCollection
        {
            get
            {
                return _valueMembers;
            }
            set
            {
                // Like DisplayMemberCollection, a plain Collection<T>, so only whole-collection
                // replacement is announced.
                _valueMembers = value;
                OnPropertyChanged("ValueMemberCollection");
            }
        }

        /// <summary>
        /// The _selectedvalueMember.
        /// </summary>
        private SchemaInfo _selectedvalueMember;

        /// <summary>
        /// Gets or sets the SelectedValueMember.
        /// </summary>
        public SchemaInfo SelectedValueMember
        {
            get
            {
                return _selectedvalueMember;
            }
            set
            {
                _selectedvalueMember = value;
                OnPropertyChanged("SelectedValueMember");
            }
        }

        /// <summary>
        /// The _boolValues.
        /// </summary>
        private Collection<string> _boolValues;

        #endregion
        #region SelectedBoolItem
        private string _selectedBoolItem;

        /// <summary>
        /// Gets or sets the BoolValueCollection.
        /// </summary>
        public Collection<string> BoolValueCollection
        {
            get
            {
                return _boolValues;
            }
            set
            {
                // Also a plain Collection<T>: replacing it notifies, while changing its items in
                // place does not.
                _boolValues = value;
                OnPropertyChanged("BoolValueCollection");
            }
        }

        /// <summary>
        /// Gets or sets the SelectedBoolItem.
        /// </summary>
        public string SelectedBoolItem
        {
            get
            {
                return _selectedBoolItem;
            }
            set
            {
                _selectedBoolItem = value;
                OnPropertyChanged("SelectedBoolItem");
            }
        }
        #endregion

        #region 


        /// <summary>
        /// The _values.
        /// </summary>
        private ObservableCollection<string> _values;

        /// <summary>
        /// Gets or sets the ValueCollection.
        /// </summary>
        public ObservableCollection<string> ValueCollection
        {
            get
            {
                return _values;
            }
            set
            {
                _values = value;
                OnPropertyChanged("ValueCollection");
            }
        }

        /// <summary>
        /// Gets or sets the DisplayValueCollection.
        /// </summary>
        public ObservableCollection<string> DisplayValueCollection
        {
            get
            {
                return _displayValueCollection;
            }
            set
            {
                _displayValueCollection = value;
                OnPropertyChanged("DisplayValueCollection");
            }
        }

        /// <summary>
        /// Gets or sets the SelectedDataColumnDisplayValueIndex.
        /// </summary>
        public int SelectedDataColumnDisplayValueIndex
        {
            get
            {
                return _selectedDataColumnDisplayValueIndex;
            }
            set
            {
                // Stored as given, without a check against the size of DisplayValueCollection. The
                // class does not keep it in step with SelectedDataColumnDisplayValue, so code that
                // sets one must set the other. A new instance starts at 0.
                _selectedDataColumnDisplayValueIndex = value;
                OnPropertyChanged("SelectedDataColumnDisplayValueIndex");
            }
        }

        /// <summary>
        /// Gets or sets the SelectedDataColumnDisplayValue.
        /// </summary>
        public string SelectedDataColumnDisplayValue
        {
            get
            {
                return _selectedDataColumnDisplayValue;
            }
            set
            {
                _selectedDataColumnDisplayValue = value;
                OnPropertyChanged("SelectedDataColumnDisplayValue");
            }
        }
        #endregion

        #region SelectedValueMember
        /// <summary>
        /// A string held apart from the SchemaInfo in SelectedValueMember; the class does not
        /// derive one from the other.
        /// </summary>
        private string _selectedValueParameter;
        /// <summary>
        /// Gets or sets the SelectedValueParameter.
        /// </summary>
        public string SelectedValueParameter
        {
            get
            {
                return _selectedValueParameter;
            }
            set
            {
                _selectedValueParameter = value;
                OnPropertyChanged("SelectedValueParameter");
            }
        }
        #endregion

        #region SelectedDefaultDate
        /// <summary>
        /// Backs DisplayDefaultValue, whose setter also derives CurrentUserDetail, so the two
        /// values go together.
        /// </summary>
        private string _defaultValue;
        /// <summary>
        /// Gets or sets the DisplayDefaultValue.
        /// </summary>
        public string DisplayDefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
                // DisplayDefaultValue is announced before CurrentUserDetail and IsFilterChecked
                // are updated, so a handler for this notification still sees their previous
                // values.
                OnPropertyChanged("DisplayDefaultValue");
                // Each branch compares against one exact token with ordinal, case-sensitive
                // string.Equals. For example, "@CurrentUserEmail" sets UserEmail and turns
                // IsFilterChecked off, while "@currentuseremail", an empty string or null fall
                // through to the last branch, which sets None and leaves IsFilterChecked
                // unchanged. The IsNullOrEmpty test keeps Equals from being called on null.
                if (!string.IsNullOrEmpty(_defaultValue) && _defaultValue.Equals("@CurrentUserFullName"))
                {
                    this.CurrentUserDetail = CurrentUserType.FullName;
                    // Clearing the flag goes through its setter, so it notifies and, at debug
                    // level, writes a log event too.
                    this.IsFilterChecked = false;
                }
                else if (!string.IsNullOrEmpty(_defaultValue) && _defaultValue.Equals("@CurrentUserName"))
                {
                    this.CurrentUserDetail = CurrentUserType.UserName;
                    this.IsFilterChecked = false;
                }
                else if (!string.IsNullOrEmpty(_defaultValue) && _defaultValue.Equals("@CurrentUserEmail"))
                {
                    this.CurrentUserDetail = CurrentUserType.UserEmail;
                    this.IsFilterChecked = false;
                }
                else
                    this.CurrentUserDetail = CurrentUserType.None;
            }
        }
        #endregion
        #region

        /// <summary>
        /// Gets or sets the DisplayDefaultValueCollection.
        /// </summary>
        public List<string> DisplayDefaultValueCollection
        {
            get
            {
                return _defaultValueCollection;
            }
            set
            {
                // Stored by reference; the list starts empty rather than null, and Clone shares it
                // with the copy.
                _defaultValueCollection = value;
                OnPropertyChanged("DisplayDefaultValueCollection");
            }
        }

        /// <summary>
        /// Gets or sets the MultipleSelectionItemsSource.
        /// </summary>
        public List<string> MultipleSelectionItemsSource
        {
            get
            {
                return _multiSelectedValuesCollection;
            }
            set
            {
                // Replacing the list notifies, but adding to or removing from the current
                // List<string> does not, because List<T> raises no change events.
                _multiSelectedValuesCollection = value;
                OnPropertyChanged("MultipleSelectionItemsSource");
            }
        }

        /// <summary>
        /// Gets or sets the MultiSelectionSelectedIndexes.
        /// </summary>
        public List<int> MultiSelectionSelectedIndexes
        {
            get
            {
                return multiSelectionSelectedIndexes;
            }
            set
            {
                // The same rule holds here: only a new List<int> is announced. Clone shares the
                // reference, so index changes made through the clone also show in the source.
                multiSelectionSelectedIndexes = value;
                OnPropertyChanged("MultiSelectionSelectedIndexes");
            }
        }
        #endregion

        #region AnchorDate
        /// <summary>
        /// Gets or sets the AnchorDate.
        /// </summary>
        public DateTime AnchorDate
        {
            get
            {
                return _anchorDate;
            }
            set
            {
                // Starts at DateTime.Now, read when the instance is created, and takes any value
                // without range checks.
                _anchorDate = value;
                OnPropertyChanged("AnchorDate");
            }
        }
        #endregion

        #region StaticListValue
        private string _staticlistvalue;
        /// <summary>
        /// Gets or sets the StaticListValue.
        /// </summary>
        public string StaticListValue
        {
            get
            {
                return _staticlistvalue;
            }
            set
            {
                _staticlistvalue = value;
                // StaticListValue and StaticListNumber are single strings stored apart from the
                // static collections; Clone copies both but leaves the collections behind.
                OnPropertyChanged("StaticListValue");
            }
        }
        #endregion

        #region StaticListNumber
        private string _staticlistNumber;
        /// <summary>
        /// Gets or sets the StaticListNumber.
        /// </summary>
        public string StaticListNumber
        {
            get
            {
                return _staticlistNumber;
            }
            set
            {
                _staticlistNumber = value;
                OnPropertyChanged("StaticListNumber");
            }
        }
        #endregion

        #region SelectedColumnParameterDisplay
        /// <summary>
        /// The _selectedColumnParameterDisplay.
        /// </summary>
        private DataColumnDisplayDefaultValue _selectedColumnParameterDisplay;

        /// <summary>
        /// Gets or sets the SelectedDataColumnParameterDisplay.
        /// </summary>
        public DataColumnDisplayDefaultValue SelectedDataColumnParameterDisplay
        {
            get
            {
                return _selectedColumnParameterDisplay;
            }
            set
            {
                _selectedColumnParameterDisplay = value;
                OnPropertyChanged("SelectedDataColumnParameterDisplay");
            }
        }
        #endregion

        #region DataColumnParameterDisplayCollection

        /// <summary>
        /// The _dataColumnParameterDisplay.
        /// </summary>
        private ObservableCollection<DataColumnDisplayDefaultValue> _dataColumnParameterDisplay;

        /// <summary>
        /// The _allDataColumnParameterDisplay.
        /// </summary>
        private ObservableCollection<DataColumnDisplayDefaultValue> _allDataColumnParameterDisplay;

        /// <summary>
        /// Gets or sets the DataColumnParameterDisplayCollection.
        /// </summary>
        public ObservableCollection<DataColumnDisplayDefaultValue> DataColumnParameterDisplay
        {
            get
            {
                return _dataColumnParameterDisplay;
            }
            set
            {
                // DataColumnParameterDisplay and AllDataColumnParameterDisplay are separate
                // collections that nothing here links; Clone shares both references.
                _dataColumnParameterDisplay = value;
                OnPropertyChanged("DataColumnParameterDisplay");
            }
        }

        /// <summary>
        /// Gets or sets the AllDataColumnParameterDisplayCollection.
        /// </summary>
        public ObservableCollection<DataColumnDisplayDefaultValue> AllDataColumnParameterDisplay
        {
            get
            {
                return _allDataColumnParameterDisplay;
            }
            set
            {
                _allDataColumnParameterDisplay = value;
                OnPropertyChanged("AllDataColumnParameterDisplay");
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the Visibility
        /// </summary>
        public Visibility UpdateButtonVisibility
        {
            get { return updateButtonVisibility; }
            set
            {
                // Starts as Collapsed, so the update button stays hidden until code sets it to
                // Visible.
                updateButtonVisibility = value;
                OnPropertyChanged("UpdateButtonVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the EnableSaveButton.
        /// </summary>
        public bool EnableSaveButton
        {
            get
            {
                return enabledSaveButton;
            }
            set
            {
                enabledSaveButton = value;
                OnPropertyChanged("EnableSaveButton");
            }
        }

        /// <summary>
        /// The _currentUserDetail.
        /// </summary>
        private CurrentUserType _currentUserDetail;

        /// <summary>
        /// Gets or sets the CurrentUserDetail.
        /// </summary>
        public CurrentUserType CurrentUserDetail
        {
            get
            {
                return _currentUserDetail;
            }
            set
            {
                // The DisplayDefaultValue setter also writes this value. A direct assignment made
                // afterward overrides the derived value, and Clone assigns it after
                // DisplayDefaultValue, so the clone keeps the source's value.
                _currentUserDetail = value;
                OnPropertyChanged("CurrentUserDetail");
            }
        }

        #endregion

        #region [Methods]
        #region [Clone]
        /// <summary>
        /// The Clone.
        /// </summary>
        /// <returns>The <see cref="object"/>.</returns>
        public object Clone()
        {
            // Builds a shallow copy. Value types and strings carry over directly, while every
            // collection and object reference is shared with the source. Each assignment runs
            // through its setter in the listed order, firing notifications on the new object and
            // debug log events at debug level. Assigning DisplayDefaultValue can reset
            // IsFilterChecked to false after it was copied. ErrorText, DuplicatedValues,
            // SchemaInfoCollection, the three static collections and RelativeDateTexts are left at
            // their initial values.
            return new DynamicParameterModel()
            {
                ParameterID = this.ParameterID,
                ParameterName = this.ParameterName,
                IsFilterChecked = this.IsFilterChecked,
                IsShowPrompt = this.IsShowPrompt,
                EnableSaveButton = this.EnableSaveButton,
                ModesForOtherDataTypeCollection = this.ModesForOtherDataTypeCollection,
                WithBooleanCollection = this.WithBooleanCollection,
                WithOutBooleanCollection = this.WithOutBooleanCollection,
                ModesForBooleanDataTypeCollection = this.ModesForBooleanDataTypeCollection,
                ModeTypes = this.ModeTypes,
                SelectedModeType = this.SelectedModeType,
                DataTypes = this.DataTypes,
                SelectedDataType = this.SelectedDataType,
                DataSourceCollection = this.DataSourceCollection,
                SelectedDataSource = this.SelectedDataSource,
                DisplayMemberCollection = this.DisplayMemberCollection,
                SelectedDisplayMember = this.SelectedDisplayMember,
                ValueMemberCollection = this.ValueMemberCollection,
                SelectedValueMember = this.SelectedValueMember,
                BoolValueCollection = this.BoolValueCollection,
                SelectedBoolItem = this.SelectedBoolItem,
                ValueCollection = this.ValueCollection,
                SelectedValueParameter = this.SelectedValueParameter,
                DisplayDefaultValue = this.DisplayDefaultValue,
                AnchorDate = this.AnchorDate,
                StaticListValue = this.StaticListValue,
                StaticListNumber = this.StaticListNumber,
                SelectedDataColumnParameterDisplay = this.SelectedDataColumnParameterDisplay,
                DataColumnParameterDisplay = this.DataColumnParameterDisplay,
                AllDataColumnParameterDisplay = this.AllDataColumnParameterDisplay,
                DisplayValueCollection = this.DisplayValueCollection,
                UpdateButtonVisibility = this.UpdateButtonVisibility,
                CurrentUserDetail = this.CurrentUserDetail,
                DefaultDataType = this.DefaultDataType,
                DefaultModeType = this.DefaultModeType,
                SelectedDataColumnDisplayValue = this.SelectedDataColumnDisplayValue,
                SelectedDashboardParameterModel = this.SelectedDashboardParameterModel,
                SelectedDataColumnDisplayValueIndex = this.SelectedDataColumnDisplayValueIndex,
                DisplayDefaultValueCollection = this.DisplayDefaultValueCollection,
                MultipleSelectionItemsSource = this.MultipleSelectionItemsSource,
                IsEnableRange = this.IsEnableRange,
                RangeStartDate = this.RangeStartDate,
                RangeEndDate = this.RangeEndDate,
                RelativeDateItems = this.RelativeDateItems,
                SelectedDateRange = this.SelectedDateRange,
                IsCustomDateRange = this.IsCustomDateRange,
                ParameterSchemaInfo = this.ParameterSchemaInfo,
                SelectedRelativedateRangeValue = this.SelectedRelativedateRangeValue,
                MultiSelectionSelectedIndexes = this.MultiSelectionSelectedIndexes,
                DisplayMemberSortDirection = this.DisplayMemberSortDirection,
                ValueMemberSortDirection = this.ValueMemberSortDirection,
                prevSelectedItems = this.prevSelectedItems,
                IsSelectedItemsSerialized = this.IsSelectedItemsSerialized,
                IsAllItemsSelected=this.IsAllItemsSelected
            };
        }
        #endregion
        #endregion

    }

    /// <summary>
    /// Defines the <see cref="ValueDisplayMember" />.
    /// </summary>
    public class ValueDisplayMember
    {
        /// <summary>
        /// Defines the ValueMember.
        /// </summary>
        public string ValueMember;

        /// <summary>
        /// Defines the DisplayMember.
        /// </summary>
        public string DisplayMember;

        /// <summary>
        /// Defines the isDuplicate.
        /// </summary>
        public bool isDuplicate;

        /// <summary>
        /// Like the other members of this class, a public field with no change notification, false
        /// on a new instance. Instances of this class are the values DuplicatedValues maps its int
        /// keys to.
        /// </summary>
        public bool isExist;
    }
}
