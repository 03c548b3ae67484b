/*
 * Manages the value lists and selection state of a dashboard parameter editor: it adds typed text,
 * number or date values to the listed values, deletes them, puts a selected list item into
 * editing, and detects whether a multi-selection has changed. All of this reads and writes the
 * shared Model, mainly ValueCollection, DisplayDefaultValue, DisplayDefaultValueCollection and
 * MultipleSelectionItemsSource. Choosing a parameter, or creating one, replaces Model as a whole,
 * so any work in progress on the previous model is dropped. GenerateModeTypes fills the data type
 * and mode lists before the default indices are set. When debug logging is on, each handler clears
 * the shared EventLogger.ParameterDictionary before it fills it, so each logged event carries only
 * its own entries.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Model;
using DashboardApplication.Properties;
using DashboardApplication.ViewModel;
using DashboardApplication.Views.UserControls;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Linq;
using Syncfusion.Dashboard.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using ListBoxItem = System.Windows.Controls.ListBoxItem;
namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DynamicParameterViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns if the parameter selection is chanegd or not.
        /// </summary>
        /// <param name="oldselectedvalues">Gives the old values for the multiselection</param>
        /// <param name="newselectedvalues">Gives the new values for the multiselection</param>
        /// <returns>returns the boolean value indicates whether it matches(True) or not matches(false)</returns>
        public static bool IsMultiselectedValuesChanges(List<string> oldselectedvalues, List<string> newselectedvalues)
        {
            // The flag means "changed" despite its name. It becomes true when the counts differ or
            // any pair differs by position, so order matters: ["a","b"] against ["b","a"] returns
            // true, and "x" against "X" also returns true because string.Equals is ordinal and
            // case-sensitive.
            bool isMatched = false;
            // Both lists must be non-null, because Count is read on each of them before anything
            // else. If the counts already differ, no element is compared.
            if (oldselectedvalues.Count.Equals(newselectedvalues.Count))
            {
                // The index is shared by the closure and advanced once per old value, which pairs
                // each old element with the new element at the same position.
                int index = 0;
                oldselectedvalues.ForEach(
                    delegate(string i)
                    {
                        // Each old value is compared with the new value at the same position; once
                        // a mismatch sets the flag, later pairs are skipped.
                        string j = newselectedvalues[index++];
                        if (!isMatched)
                        {
                            if (!j.Equals(i))
                            {
                                isMatched = true;
                            }
                            else
                            {
                                isMatched = false;
                            }
                        }
                    });
            }
            else
            {
                // A difference in length counts as a change on its own. For example, ["a"] against
                // ["a","b"] returns true.
                isMatched = true;
            }
            return isMatched;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the parameter is in add mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is in add mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsInAddMode
        {
            get
            {
                return _isInAddMode;
            }
            set
            {
                this._isInAddMode = value;
                // Raising the notification lets the view switch between its add and edit controls
                // when this flag changes.
                this.OnPropertyChanged("IsInAddMode");
            }
        }

        /// <summary>
        /// Occurs when [add values].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void AddValues(object obj)
        {
            // The flag is true only while this handler runs and is reset on its last line.
            isListModeAddClick = true;
            // The private AddValues overload does the type-specific append, including the
            // duplicate check, and returns the resulting collection.
            this.Model.ValueCollection = this.AddValues();
            List<string> values = new List<string>();
            // Copies the values into a new List so that MultipleSelectionItemsSource receives a
            // separate list, not ValueCollection itself.
            this.Model.ValueCollection.ForEach(i => values.Add(i));
            this.Model.MultipleSelectionItemsSource = values;
            this.Model.DisplayDefaultValueCollection.ToObservableCollection().CollectionChanged += DynamicParameterViewModel_CollectionChanged;
            this.SetUpdateButtonVisibility();
            // Logging reads the model only after the append, so the count and the last value
            // reflect the list as it stands after this click.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                EventLogger.ParameterDictionary.Add("Selected Data type", Convert.ToString(this.Model.SelectedDataType));
                EventLogger.ParameterDictionary.Add("Count of Value collections", Convert.ToString(this.Model.ValueCollection.Count));
                EventLogger.ParameterDictionary.Add("Last added value in the list", Convert.ToString(this.Model.ValueCollection.LastOrDefault<string>()));
                if (this.Model.SelectedDashboardParameterModel != null && this.Model.SelectedDashboardParameterModel.ParameterName != null)
                {
                    EventLogger.ParameterDictionary.Add("Selected parameter name", this.Model.SelectedDashboardParameterModel.ParameterName);
                }
                EventLogger.LogEvent("Add button near the add values text box is cliked in the dashboard parameter window", EventLogger.Module.DashboardParameter);
            }
            isListModeAddClick = false;
        }

        /// <summary>
        /// Occurs when [cancel button_ click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void DiscardBtn_Click(object sender)
        {
            // Discarding returns the editor to add mode and clears only the pending input of the
            // current type. For Date and the other types, nothing is cleared.
            this.IsInAddMode = true;
            if (this.Model.SelectedDataType == DashboardParameterDataType.Text)
            {
                this.Model.StaticListValue = null;
            }
            else if (this.Model.SelectedDataType == DashboardParameterDataType.Number)
            {
                this.Model.StaticListNumber = null;
            }
        }

        /// <summary>
        /// Occurs when [edit button_ click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void EditBtn_Click(object sender)
        {
            // Without a highlighted value, neither the item nor the mode changes, but the click is
            // still logged below.
            if (this.Model.DisplayDefaultValue != null)
            {
                // The sender must be the ListBox itself, because it is cast with as and
                // dereferenced without a null check. ContainerFromIndex yields null when the
                // selected item has no generated container, and that case is skipped.
                ListBoxItem selectedItem = (sender as ListBox).ItemContainerGenerator.ContainerFromIndex((sender as ListBox).SelectedIndex) as ListBoxItem;
                if (selectedItem != null)
                {
                    // The EditableTextBlock is searched for inside the item's visual tree, and
                    // setting IsInEditing puts that item into inline editing.
                    var editableTextBlock = ResizingAdorner.FindDescendant<EditableTextBlock>(selectedItem);
                    if (editableTextBlock != null)
                    {
                        editableTextBlock.IsInEditing = true;
                    }
                }
                this.IsInAddMode = false;
            }
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                EventLogger.ParameterDictionary.Add("Display Default value", this.Model.DisplayDefaultValue);
                // IndexOf returns -1 when the displayed value is not in ValueCollection.
                EventLogger.ParameterDictionary.Add("Index", Convert.ToString(this.Model.ValueCollection.IndexOf(this.Model.DisplayDefaultValue)));
                if (this.Model.SelectedDashboardParameterModel != null && this.Model.SelectedDashboardParameterModel.ParameterName != null)
                {
                    EventLogger.ParameterDictionary.Add("Selected parameter name", this.Model.SelectedDashboardParameterModel.ParameterName);
                }
                EventLogger.LogEvent("Edit button in the dashboard parameters window is clicked", EventLogger.Module.DashboardParameter);
            }
        }

        /// <summary>
        /// Occurs when [delete button_ click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void DeleteBtn_Click(object sender)
        {
            // Logging runs before the removal, so the logged index is the position the value had
            // before it was deleted.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                EventLogger.ParameterDictionary.Add("Display Default value", this.Model.DisplayDefaultValue);
                EventLogger.ParameterDictionary.Add("Index", Convert.ToString(this.Model.ValueCollection.IndexOf(this.Model.DisplayDefaultValue)));
                if (this.Model.SelectedDashboardParameterModel != null && this.Model.SelectedDashboardParameterModel.ParameterName != null)
                {
                    EventLogger.ParameterDictionary.Add("Selected parameter name", this.Model.SelectedDashboardParameterModel.ParameterName);
                }
                EventLogger.LogEvent("Delete button for the parameter value in the dashboard parameters window is clicked", EventLogger.Module.DashboardParameter);
            }
            if (this.Model.DisplayDefaultValue != null)
            {
                // The index is taken before Remove so that a neighbouring value can be selected
                // afterwards.
                int CurrentRemovingindex = this.Model.ValueCollection.IndexOf(this.Model.DisplayDefaultValue);
                string deletedValue = this.Model.DisplayDefaultValue;
                this.Model.ValueCollection.Remove(this.Model.DisplayDefaultValue);
                if (this.Model.ValueCollection.Count != 0)
                {
                    // After a deletion, the following value is selected if the first item was
                    // removed, and the preceding value otherwise. For example, in [a,b,c],
                    // deleting b selects a, and deleting a selects b.
                    if (CurrentRemovingindex == 0)
                    {
                        this.Model.DisplayDefaultValue = this.Model.ValueCollection[CurrentRemovingindex];
                    }
                    else
                    {
                        this.Model.DisplayDefaultValue = this.Model.ValueCollection[--CurrentRemovingindex];
                    }
                }
                else
                {
                    this.Model.DisplayDefaultValue = null;
                }
                // If values remain but nothing is selected for multi-selection, every remaining
                // value becomes selected.
                if (this.Model.ValueCollection.Count > 0 && this.Model.DisplayDefaultValueCollection.Count == 0)
                {
                    this.Model.DisplayDefaultValueCollection = this.Model.ValueCollection.ToList<string>();
                }
                // In multi-select mode a deleted value must also leave the selection. The
                // selection is rebuilt as a new list, not edited in place.
                if (this.Model.SelectedModeType == ParameterMode.MultiSelectValues && this.Model.DisplayDefaultValueCollection != null && this.Model.DisplayDefaultValueCollection.Contains(deletedValue))
                {
                    List<string> multipleSelectedValues = new List<string>();
                    this.Model.DisplayDefaultValueCollection.ForEach(i => multipleSelectedValues.Add(i));
                    multipleSelectedValues.Remove(deletedValue);
                    // Contains was true above, so Remove drops one entry and the counts differ,
                    // which makes this call run on every pass through this block.
                    if (!this.Model.DisplayDefaultValueCollection.Count.Equals(multipleSelectedValues.Count))
                    {
                        this.SetUpdateButtonVisibility();
                    }
                    // An emptied selection forces the update button to be visible, whatever
                    // SetUpdateButtonVisibility decided.
                    if (multipleSelectedValues.Count == 0)
                    {
                        this.Model.UpdateButtonVisibility = Visibility.Visible;
                    }
                    this.Model.DisplayDefaultValueCollection = multipleSelectedValues;
                    // An empty selection is refilled with the new display value. For example, with
                    // [a,b,c] and only b selected, deleting b selects a and leaves [a] as the
                    // multi-selection.
                    if (this.Model.DisplayDefaultValueCollection.Count == 0 && !string.IsNullOrEmpty(this.Model.DisplayDefaultValue))
                    {
                        this.Model.DisplayDefaultValueCollection.Add(this.Model.DisplayDefaultValue);
                    }
                }
                // A fresh copy is assigned so that the multi-select list shows the remaining
                // values.
                this.Model.MultipleSelectionItemsSource = this.Model.ValueCollection.ToList<string>();
            }
        }

        /// <summary>
        /// Adds the values.
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<string> AddValues()
        {
            // A text or number value is appended only when one was typed; if StaticListValue or
            // StaticListNumber is null, control falls through to the later branches, and with
            // the Text or Number type selected it returns the values already listed.
            if (this.Model.SelectedDataType == DashboardParameterDataType.Text && this.Model.StaticListValue != null)
            {
                // The working collection starts from the current values, with a new empty
                // collection when there are none. Duplicates are found by exact string equality,
                // so "Abc" and "abc" both get in.
                this.Model.StaticTextCollection = this.Model.ValueCollection;
                this.Model.StaticTextCollection = this.Model.StaticTextCollection == null ? new ObservableCollection<string>() : this.Model.StaticTextCollection;
                if (!this.Model.StaticTextCollection.Contains(this.Model.StaticListValue))
                {
                    this.Model.StaticTextCollection.Add(this.Model.StaticListValue);
                    this.Model.StaticListValue = null;
                }
                else
                {
                    // A duplicate is not added, but the alert is shown and the input is still
                    // cleared, so the user has to retype the value.
                    AlertBox.Show(ResourceWrapper.DashboardParameterContentMenuErrorText, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    this.Model.StaticListValue = null;
                }
                this.Model.ValueCollection = this.Model.StaticTextCollection;
                // Either the value was just added or it was already present, so the collection is
                // non-empty here and First cannot fail. The first listed value becomes the one
                // shown.
                this.Model.DisplayDefaultValue = this.Model.ValueCollection.First<string>();
                return this.Model.StaticTextCollection;
            }
            else if (this.Model.SelectedDataType == DashboardParameterDataType.Number && this.Model.StaticListNumber != null)
            {
                this.Model.StaticNumberCollection = this.Model.ValueCollection;
                this.Model.StaticNumberCollection = this.Model.StaticNumberCollection == null ? new ObservableCollection<string>() : this.Model.StaticNumberCollection;
                // Numbers are stored and compared as text, so "5" and "5.0" are accepted as two
                // different values.
                if (!this.Model.StaticNumberCollection.Contains(this.Model.StaticListNumber))
                {
                    this.Model.StaticNumberCollection.Add(this.Model.StaticListNumber);
                    this.Model.StaticListNumber = null;
                }
                else
                {
                    AlertBox.Show(ResourceWrapper.DashboardParameterContentMenuErrorText, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    this.Model.StaticListNumber = null;
                }
                this.Model.ValueCollection = this.Model.StaticNumberCollection;
                this.Model.DisplayDefaultValue = this.Model.ValueCollection.First<string>();
                return this.Model.StaticNumberCollection;
            }
            else if (this.Model.SelectedDataType == DashboardParameterDataType.Date)
            {
                this.Model.StaticDateCollection = this.Model.ValueCollection;
                this.Model.StaticDateCollection = this.Model.StaticDateCollection == null ? new ObservableCollection<string>() : this.Model.StaticDateCollection;
                string dateStr = string.Empty;
                DateTime dateTime;
                // AnchorDate is printed as a short date in the current culture and parsed back.
                // Only its year, month and day are then used, so the time of day never reaches the
                // list.
                if (!string.IsNullOrEmpty(this.Model.AnchorDate.ToShortDateString()) && DateTime.TryParse(this.Model.AnchorDate.ToShortDateString(), out dateTime))
                {
                    // The day is written as yyyy-MM-dd. Duplicate detection therefore works per
                    // calendar day, whatever the display culture.
                    dateStr = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day).ToString("yyyy-MM-dd", CultureInfo.CurrentCulture);
                    if (!this.Model.StaticDateCollection.Contains(dateStr))
                    {
                        this.Model.StaticDateCollection.Add(dateStr);
                        // After a date is added, or rejected as a duplicate, the picker is reset
                        // to now so the next entry starts from the current day.
                        this.Model.AnchorDate = DateTime.Now;
                    }
                    else
                    {
                        AlertBox.Show(ResourceWrapper.DashboardParameterContentMenuErrorText, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        this.Model.AnchorDate = DateTime.Now;
                    }
                }

                this.Model.ValueCollection = this.Model.StaticDateCollection;
                this.Model.DisplayDefaultValue = this.Model.ValueCollection.First<string>();
                return this.Model.StaticDateCollection;
            }
            else
            {
                // Boolean, date range, and Text or Number with nothing typed end here, returning
                // the current values or an empty collection when there are none.
                return this.Model.ValueCollection ?? new ObservableCollection<string>();
            }
        }

        /// <summary>
        /// Occurs When  ParameterProperties View is Loaded
        /// </summary>
        /// <param name="obj">The object.</param>
        private void Load(object obj)
        {
            // Each load starts with a new, empty refreshed-parameter list.
            this.RefreshedParameters = new List<string>();
            if (this.ParameterFields != null && this.ParameterFields.Count > 1 && this.SelectedDynamicParameter != null)
            {
                // With more than one field and an existing selection, the last field is chosen in
                // datasource mode and the first field otherwise. The chosen model is then loaded
                // into the editor at once.
                SelectedDynamicParameter = IsFromDatasourceMode ? this.ParameterFields.Last<string>() : this.ParameterFields.First<string>();
                this.ParameterSelectionChange(this.DynamicParameterProperties);
            }
            //To close the progress bar window, if its already been shown.
            if (alertBox != null && alertBox.IsBusy)
            {
                // Invoke runs synchronously on the UI thread, so the busy indicator is off before
                // Load returns, even when Load is called from another thread.
                Application.Current.Dispatcher.Invoke(new Action(delegate()
                {
                    alertBox.IsBusy = false;
                }));
            }
        }

        private void ParameterSelectionChange(List<DynamicParameterModel> dynamicParameterProperties)
        {
            if (SelectedDynamicParameter != null)
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Clear();
                    EventLogger.ParameterDictionary.Add("Selected Dynamic parameter name", SelectedDynamicParameter);
                    EventLogger.LogEvent("Parameter selction changed in the dashboard parameters window", EventLogger.Module.DashboardParameter);
                }
                string _selectedItem = SelectedDynamicParameter;
                // The snapshot is taken from DynamicParameterProperties, not from the argument.
                // Its IDs are used for the uniqueness check when an empty parameter has to be
                // created.
                List<DynamicParameterModel> originalParameters = new List<DynamicParameterModel>(this.DynamicParameterProperties.AsEnumerable());
                // A null or empty list leaves the current Model untouched.
                if (dynamicParameterProperties != null && dynamicParameterProperties.Count > 0)
                {
                    // Parameters are matched by exact name. Every entry needs a non-null
                    // ParameterName, because Equals is called on it.
                    DynamicParameterModel selectedParamemterModel = dynamicParameterProperties.Find(i => i.ParameterName.Equals(_selectedItem));
                    if (selectedParamemterModel != null)
                    {
                        DynamicParameterModel tempParameterModel = selectedParamemterModel.Clone() as DynamicParameterModel;
                        this.Model = new DynamicParameterModel();
                        // The editor works on a clone of the stored entry's
                        // SelectedDashboardParameterModel. Save starts disabled and the update
                        // button hidden until something changes, and delete is enabled because the
                        // parameter exists.
                        this.Model = tempParameterModel.SelectedDashboardParameterModel.Clone() as DynamicParameterModel;
                        this.Model.EnableSaveButton = false;
                        this.Model.UpdateButtonVisibility = Visibility.Collapsed;
                        this.EnableDeleteButton = true;
                    }
                    else
                    {
                        // A name with no stored entry gets a blank parameter carrying that name.
                        this.AddEmptyDashboardParameter(originalParameters);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the empty dashboard parameter.
        /// </summary>
        /// <param name="Dashboardparameters">The dashboardparameters.</param>
        private void AddEmptyDashboardParameter(List<DynamicParameterModel> Dashboardparameters)
        {
            // Model must already be set, since its ParameterID is read here. The current ID is
            // kept unless a stored parameter already uses it, in which case a new Guid is issued,
            // so the blank parameter never collides with an existing ID.
            bool hasParameterId = Dashboardparameters.Any<DynamicParameterModel>(i => i.ParameterID == this.Model.ParameterID);
            Guid parameterId = hasParameterId ? Guid.NewGuid() : this.Model.ParameterID;
            this.Model = new DynamicParameterModel();
            this.Model.ParameterID = parameterId;
            this.Model.IsFilterChecked = true;
            this.Model.ParameterName = this.SelectedDynamicParameter;
            this.Model.DisplayDefaultValue = string.Empty;
            // The option lists are filled before the default data type and mode are set to 0.
            this.GenerateModeTypes();
            this.Model.DefaultDataType = 0;
            this.Model.DefaultModeType = 0;
            this.Model.AnchorDate = DateTime.Now;
            this.Model.EnableSaveButton = false;
            // A Boolean parameter always offers "True" and "False", with "True" selected first.
            this.Model.BoolValueCollection = new Collection<string> { "True", "False" };
            this.Model.SelectedBoolItem = this.Model.BoolValueCollection.First<string>();
            this.Model.UpdateButtonVisibility = Visibility.Collapsed;
            // Delete is disabled because this blank parameter matches no stored entry.
            this.EnableDeleteButton = false;
        }

        /// <summary>
        /// Gets or sets the selected parameter.
        /// </summary>
        /// <value>
        /// The selected parameter.
        /// </value>
        public DynamicParameterModel SelectedParameter
        {
            get
            {
                return selectedParameter;
            }
            set
            {
                selectedParameter = value;
                OnPropertyChanged("SelectedParameter");
            }
        }

        /// <summary>
        /// Generates the mode types.
        /// </summary>
        private void GenerateModeTypes()
        {
            // The chained assignment gives ModesForOtherDataTypeCollection and ModeTypes the same
            // collection instance, holding three modes.
            this.Model.ModesForOtherDataTypeCollection = this.Model.ModeTypes = new ObservableCollection<string>
                {
                    ResourceWrapper.DashboardParmeterContextMenuLitral,
                    ResourceWrapper.DashboardParmeterContextMenuList,
                    ResourceWrapper.DashboardParmeterContextMenuDataColumn
                };

            // DataTypes and WithBooleanCollection share one five-entry instance.
            // WithOutBooleanCollection below is a separate list without the Boolean and date range
            // entries.
            this.Model.WithBooleanCollection = this.Model.DataTypes = new ObservableCollection<string>
                {
                    ResourceWrapper.CustomViewContextMenuString,
                    ResourceWrapper.CustomViewContextMenuDouble,
                    ResourceWrapper.DashboardParmeterContextMenuDate,
                    ResourceWrapper.CustomViewContextMenuBoolean,
                    ResourceWrapper.DashboardParameterDateRange
                };

            this.Model.WithOutBooleanCollection = new ObservableCollection<string>
                {
                    ResourceWrapper.CustomViewContextMenuString,
                    ResourceWrapper.CustomViewContextMenuDouble,
                    ResourceWrapper.DashboardParmeterContextMenuDate
                };

            // Boolean parameters are offered only the literal mode.
            this.Model.ModesForBooleanDataTypeCollection = new ObservableCollection<string>
                {
                    ResourceWrapper.DashboardParmeterContextMenuLitral
                };
        }
        public void UpdateInitialValues()
        {
            // Prepares a brand-new parameter. It gets a fresh ID, and delete is disabled because
            // the parameter is not stored yet.
            this.Model.SelectedDashboardParameterModel = new DynamicParameterModel();
            this.Model.ParameterID = Guid.NewGuid();
            this.EnableDeleteButton = false;
            this.Model.IsFilterChecked = true;
            this.IsAddClick = true;
            // When ParameterFields exists, params_ is that same collection, so the new name is
            // appended to the existing field list and not to a copy.
            Collection<string> params_ = new Collection<string>();
            if (this.ParameterFields != null)
            {
                params_ = this.ParameterFields;
            }
            // GenerateParmeterColumnName receives the current names before the new one is added,
            // and its result becomes the parameter's name.
            string uniqueParameterColName = GenerateParmeterColumnName(params_);
            params_.Add(uniqueParameterColName);
            this.ParameterFields = new Collection<string>();
            this.ParameterFields = params_;
            this.Model.AnchorDate = DateTime.Now;
            // The new name is selected so that the field list and the model agree on which
            // parameter is being edited.
            SelectedDynamicParameter = uniqueParameterColName;
            this.Model.ParameterName = SelectedDynamicParameter;
            this.GenerateModeTypes();
            this.Model.DefaultDataType = 0;
            this.Model.DefaultModeType = 0;
            this.Model.BoolValueCollection = new Collection<string> { "True", "False" };
            this.Model.SelectedBoolItem = this.Model.BoolValueCollection.First<string>();
            this.Model.RelativeDateTexts = new ObservableCollection<string>();
            // The date range starts as a custom range running from today to one month later.
            // AddMonths clamps to the last valid day, so a start on the 31st followed by a shorter
            // month ends on that month's last day.
            this.Model.SelectedDateRange = ResourceWrapper.CustomShape;
            this.Model.SelectedRelativedateRangeValue = ResourceWrapper.CustomShape;
            this.Model.RangeStartDate = DateTime.Today;
            this.Model.RangeEndDate = DateTime.Today.AddMonths(1);
        }
    }
}
