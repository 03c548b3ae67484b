/*
 * Backs a dashboard-parameter dialog whose commands read and write a single DynamicParameterModel
 * held in Model. The constructor binds each view command to a private handler. The handlers cover
 * relative date ranges, editing and reordering of list values, data-column display selection, and
 * keyboard shortcuts. Many handlers end in SetUpdateButtonVisibility, which turns on the Save
 * button or the Update button once the model is valid, depending on EnableDeleteButton. For
 * relative dates, SetRelativeDateRanges opens a modal filter window, RelativeDateFilterUC_Closed
 * reads the edited items back from Model.ParameterSchemaInfo, and
 * SetRelativeDateRangeUsingDisplayText turns the chosen item into start and end dates. Debug
 * logging clears and refills EventLogger.ParameterDictionary before each logged event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DashboardApplication.CustomControls;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using DashboardApplication.Views.UserControls;
using DashboardApplication.DesignerLogManager;
using Prism.Events;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Linq;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DynamicParameterViewModel : DashboardApplication.ViewModel.ViewModelBase
    {
        /// <summary>
        /// Variables
        /// </summary>
        private bool _closewindow = false;
        /// <summary>
        /// Kept from the constructor; BooleanValueClick compares the current Model against every
        /// entry in its DynamicParameters.
        /// </summary>
        DashboardApplication.ViewModel.MainWindowViewModel mainwindowViewmodel;
        public bool IsDuplicate;
        public bool isSearching;
        internal string searchText;
        private bool isListModeAddClick = false;
        private DynamicParameterModel selectedParameter;
        /// <summary>
        /// Null when there is no running Application or when its main window is not a MainWindow.
        /// </summary>
        MainWindow mainwindow = Application.Current != null ? Application.Current.MainWindow as MainWindow : null;
        private string _selectedparameter;
        private Collection<string> _parameterFields;
        public int StartIndex = 1;
        public int EndIndex = 2000;
        private DynamicParameterModel _model;
        private System.Collections.ObjectModel.ObservableCollection<string> _staticListValueCollection;
        List<DynamicParameterModel> dynamicParameterProperties = new List<DynamicParameterModel>();
        public DashboardApplication.CustomControls.AlertBox alertBox { get; set; }
        private bool _isValueSchemaModified { get; set; }
        private IAlertBoxService alertBoxService;
        internal Prism.Events.IEventAggregator IEventAggregator;
        internal CalculatedFieldWindow CalculatedFieldWindow;
        private bool enableDeleteButton;
        /// <summary>
        /// Starts true; UpdateListValues sets it back to true after an edited list value is written
        /// back.
        /// </summary>
        private bool _isInAddMode = true;
        private bool isAddClick;
        private bool isSaveClick;
        private Visibility saveButtonVisibility;
        private string _tempDisplayValue;
        private List<string> _refreshedParameters;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mainWindowViewmodel"></param>
        public DynamicParameterViewModel(DashboardApplication.ViewModel.MainWindowViewModel mainWindowViewmodel)
        {
            // Commands are created here, so the view can bind to them as soon as the view model
            // exists.
            mainwindowViewmodel = mainWindowViewmodel;
            this.ParameterFields = new Collection<string>();
            this.Model = new DynamicParameterModel();
            this.AddButton = new RelayCommand(AddValues);
            this.AddParameterCommand = new RelayCommand(AddParameter);
            this.CloseCommand = new RelayCommand(CloseParameterWindow);
            this.SaveCommand = new RelayCommand(SaveParameter);
            this.DeleteCommand = new RelayCommand(DeleteParameter);
            this.UpdateCommand = new RelayCommand(UpdateParameter);
            this.LoadCommand = new RelayCommand(Load);
            this.DisplayValueSelectionChangeCommand = new RelayCommand(DisplayValueSelectionChange);
            this.DiscardButton = new RelayCommand(DiscardBtn_Click);
            this.EditButton = new RelayCommand(EditBtn_Click);
            this.DeleteButton = new RelayCommand(DeleteBtn_Click);
            this.MoveUpButton = new RelayCommand(MoveUpBtn_Click);
            this.MoveDownButton = new RelayCommand(MoveDownBtn_Click);
            this.TextColumnTextChangeCommand = new RelayCommand(TextColumnTextChange);
            this.CaptionNameKeyDownCommand = new RelayCommand(CaptionNameKeyDown);
            this.ParameterFieldSelectionCommand = new RelayCommand(ParameterFieldSelectionChanged);
            this.BooleanValueClickCommand = new RelayCommand(BooleanValueClick);
            this.PreviewKeyDownCommand = new RelayCommand(PreviewKeyDownExecution);
            this.SetRelativeDate = new RelayCommand(SetRelativeDateRanges);
            this.SelectRelativeDate = new RelayCommand(SelectRelativeDateRanges);
            this.EditRelativeDateCommand = new RelayCommand(RelativeDateToggleButtonClick);

            // ParameterFields is assigned just above, so with no fields the delete, save and
            // update controls start out off until a handler enables them.
            if (ParameterFields == null || ParameterFields.Count == 0)
            {
                EnableDeleteButton = false;
                Model.EnableSaveButton = false;
                Model.UpdateButtonVisibility = Visibility.Collapsed;
            }
            Model.DisplayDefaultValueCollection.ToObservableCollection().CollectionChanged += new NotifyCollectionChangedEventHandler(DynamicParameterViewModel_CollectionChanged);
        }

        /// <summary>
        /// Notifies the default value collection change and refreshes the update button state.
        /// </summary>
        /// <param name="sender">specifies sender</param>
        /// <param name="e">specifies event arguments</param>
        private void DynamicParameterViewModel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Listeners bound to DisplayDefaultValueCollection are refreshed first, then the
            // Save/Update state is recomputed from the changed selection.
            OnPropertyChanged("DisplayDefaultValueCollection");
            SetUpdateButtonVisibility();
        }

        /// <summary>
        /// Applies the relative date range selected in the combo box.
        /// </summary>
        /// <param name="obj">Specifies binding object</param>
        private void SelectRelativeDateRanges(object obj)
        {
            // The command parameter is the combo box itself, so nothing happens when the binding
            // passes anything else or there is no selection.
            ComboBox comboBox = obj as ComboBox;
            if (comboBox != null && comboBox.SelectedItem != null)
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    // The logger dictionary is shared, so it is cleared first to keep entries from
                    // an earlier event out of this log entry.
                    EventLogger.ParameterDictionary.Clear();
                    EventLogger.ParameterDictionary.Add("Selected old relative date", Model.SelectedDateRange);
                    EventLogger.ParameterDictionary.Add("Selected new relative date", Convert.ToString(comboBox.SelectedItem));
                    EventLogger.LogEvent("SelectedDateRange", EventLogger.Module.DashboardParameter);
                }
                object selectedItem = comboBox.SelectedItem;
                // Custom mode is reset before the text is applied;
                // SetRelativeDateRangeUsingDisplayText turns it back on only when the chosen text
                // is the custom entry.
                Model.IsCustomDateRange = false;
                Model.SelectedRelativedateRangeValue = Convert.ToString(comboBox.SelectedItem);
                SetRelativeDateRangeUsingDisplayText(Convert.ToString(selectedItem));
            }
            // At this point IsCustomDateRange is true only if the custom entry was chosen, and
            // only then is the button state refreshed here.
            if (Model.IsCustomDateRange)
            {
                SetUpdateButtonVisibility();
            }
        }

        /// <summary>
        /// Fills the relative date texts when the relative date toggle button is clicked.
        /// </summary>
        /// <param name="obj">Specifies binding object</param>
        private void RelativeDateToggleButtonClick(object obj)
        {
            ObservableCollection<string> relativeDateTexts = new ObservableCollection<string>();
            // While a custom range is active, the selection points at the custom entry instead of
            // a named relative range.
            if (Model.IsCustomDateRange)
            {
                Model.SelectedRelativedateRangeValue = ResourceWrapper.CustomShape;
            }
            else
            {
                Model.SelectedRelativedateRangeValue = Model.SelectedDateRange;
            }
            // The list is rebuilt from the schema items each time, so items removed in the filter
            // window also drop out of the list.
            if (Model.ParameterSchemaInfo != null && Model.ParameterSchemaInfo.RelativeDateItems != null && Model.RelativeDateTexts != null)
            {
                foreach (RelativeDateInfo relativeDateInfo in Model.ParameterSchemaInfo.RelativeDateItems)
                {
                    relativeDateTexts.Add(relativeDateInfo.DisplayText);
                }
            }
            // The custom entry is appended once at the end if the schema does not already supply
            // it. For example, schema texts A and B give A, B, custom.
            if (!relativeDateTexts.Any(i => !string.IsNullOrEmpty(i) && i.Equals(ResourceWrapper.CustomShape)))
            {
                relativeDateTexts.Add(ResourceWrapper.CustomShape);
            }
            Model.RelativeDateTexts = relativeDateTexts;
        }

        /// <summary>
        /// Opens the relative date range window to add relative date items.
        /// </summary>
        /// <param name="obj">Specifies binding object</param>
        private void SetRelativeDateRanges(object obj)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                EventLogger.ParameterDictionary.Add("Selected old relative date", Model.SelectedDateRange);
                if (Model.RelativeDateItems != null)
                {
                    EventLogger.ParameterDictionary.Add("Old relative date items count", Convert.ToString(Model.RelativeDateItems.Count));
                }
                EventLogger.LogEvent("Add Relative date range clicked", EventLogger.Module.DashboardParameter);
            }
            RelativeDateFilterUC relativeDateFilter = new RelativeDateFilterUC();
            // With no schema yet, a new one is built with the parameter name as its column and an
            // empty item list, so the filter window always gets a schema to edit.
            if (Model.ParameterSchemaInfo == null)
            {
                Model.ParameterSchemaInfo = new SchemaInfo();
                Model.ParameterSchemaInfo.ColumnName = Model.ParameterName;
                Model.ParameterSchemaInfo.DateTimeFormat = (DateTimeFormat)18;
                Model.ParameterSchemaInfo.RelativeDateItems = new List<RelativeDateInfo>();
            }
            relativeDateFilter.ViewModel.SelectedSchema = Model.ParameterSchemaInfo;
            // The Closed handler is attached before the modal ShowDialog call, so it runs when the
            // window closes and reads the items back from Model.ParameterSchemaInfo.
            relativeDateFilter.Closed += new EventHandler(RelativeDateFilterUC_Closed);
            relativeDateFilter.ShowDialog();
        }

        /// <summary>
        /// Invokes final select relative date items of data range selection window is closed.
        /// </summary>
        /// <param name="sender">specifies sender</param>
        /// <param name="e">specifies event arguments</param>
        private void RelativeDateFilterUC_Closed(object sender, EventArgs e)
        {
            if (Model.ParameterSchemaInfo != null && Model.ParameterSchemaInfo.RelativeDateItems != null)
            {
                // The texts list and RelativeDateItems are both rebuilt from the schema, so they
                // stay in step after edits in the window.
                Model.RelativeDateTexts = new ObservableCollection<string>(Model.ParameterSchemaInfo.RelativeDateItems.Select(item => item.DisplayText).ToList());
                Model.RelativeDateItems = Model.ParameterSchemaInfo.RelativeDateItems;
                // If the previously selected range no longer exists among the new texts, the
                // selection falls back to the custom entry and custom mode is switched on.
                if (Model.RelativeDateTexts.FirstOrDefault(i => i.Equals(Model.SelectedDateRange)) == null)
                {
                    Model.SelectedDateRange = ResourceWrapper.CustomShape;
                    Model.SelectedRelativedateRangeValue = Model.SelectedDateRange;
                    Model.IsCustomDateRange = true;
                }
                // The dates are recomputed even when the selection is unchanged, because the item
                // behind that text may have been edited.
                SetRelativeDateRangeUsingDisplayText(Model.SelectedDateRange);
            }
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                EventLogger.ParameterDictionary.Add("Selected relative date", Model.SelectedDateRange);
                if (Model.RelativeDateItems != null)
                {
                    EventLogger.ParameterDictionary.Add("New relative date items count", Convert.ToString(Model.RelativeDateItems.Count));
                    string relativeItems = string.Empty;
                    Model.RelativeDateTexts.ForEach(item =>
                        {
                            // Joins the texts with commas and no leading comma; for example, texts
                            // X and Y give "X,Y".
                            relativeItems = string.IsNullOrEmpty(relativeItems) ? relativeItems + item : relativeItems + "," + item;
                        });
                    EventLogger.ParameterDictionary.Add("Relative date fields present", Convert.ToString(relativeItems));
                }
                EventLogger.LogEvent("Relative date range dialog closed", EventLogger.Module.DashboardParameter);
            }
        }

        /// <summary>
        /// Get the relative date from the selected date item.
        /// </summary>
        /// <param name="selectedItem">Specifies selected item</param>
        public void SetRelativeDateRangeUsingDisplayText(string selectedItem)
        {
            // An empty or null selection leaves the model untouched.
            if (!string.IsNullOrEmpty(Convert.ToString(selectedItem)))
            {
                Model.SelectedDateRange = Convert.ToString(selectedItem);
                Model.SelectedRelativedateRangeValue = Convert.ToString(selectedItem);
                // The custom entry only switches on custom mode; start and end dates are left for
                // the user to enter.
                if (selectedItem.Equals(ResourceWrapper.CustomShape))
                {
                    Model.IsCustomDateRange = true;
                }
                else
                {
                    // Dates are computed only when a schema item with this display text exists;
                    // otherwise only the selected names change and IsCustomDateRange keeps its
                    // value.
                    if (Model.ParameterSchemaInfo != null && Model.ParameterSchemaInfo.RelativeDateItems != null && Model.ParameterSchemaInfo.RelativeDateItems.FirstOrDefault(i => i.DisplayText.Equals(selectedItem)) != null)
                    {
                        Model.RelativeDateItems = Model.ParameterSchemaInfo.RelativeDateItems;
                        // A temporary DashboardParameter carries the selected text and the item
                        // list into ExpressionEvaluator.GetRelativeDateRanges, and its Start and
                        // End are converted to DateTime for the range pickers.
                        DateRange dateRange = ExpressionEvaluator.GetRelativeDateRanges(new DashboardParameter()
                        {
                            SelectedRelativeDate = selectedItem,
                            RelativeDateItems = Model.RelativeDateItems
                        }, ConnectionProviderType.SSAS);
                        Model.RangeStartDate = Convert.ToDateTime(dateRange.Start);
                        Model.RangeEndDate = Convert.ToDateTime(dateRange.End);
                        Model.IsCustomDateRange = false;
                    }
                }
            }
        }

        /// <summary>
        /// Saves or updates the parameter on Enter and closes the window on Escape.
        /// </summary>
        /// <param name="obj">Specifies binding object</param>
        private void PreviewKeyDownExecution(object obj)
        {
            KeyEventArgs keyEventArgs = obj as KeyEventArgs;
            // Enter typed inside a TextBox is ignored below, so typing in a text field does not
            // save or update.
            TextBox textboxControl = keyEventArgs != null ? keyEventArgs.OriginalSource as TextBox : null;
            if (keyEventArgs != null)
            {
                switch (keyEventArgs.Key)
                {
                    case Key.Return:
                        // Save takes priority when it is enabled. Update runs only when Save is
                        // off and the Update button is visible. Both are skipped while a search
                        // text is pending.
                        if (this.Model.EnableSaveButton && string.IsNullOrEmpty(searchText) && textboxControl == null)
                        {
                            SaveParameterAction(this.Model);
                        }
                        else if (!this.Model.EnableSaveButton && this.Model.UpdateButtonVisibility == Visibility.Visible && string.IsNullOrEmpty(searchText) && textboxControl == null)
                        {
                            UpdateDashboardParameter(this.Model, false);
                        }
                        break;
                    case Key.Escape:
                        // Escape only sets CloseWindow; the view is expected to react to that
                        // property.
                        this.CloseWindow = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Check if anychange is occured in the parameter data item to enable the update button.
        /// </summary>
        /// <param name="obj">Specifies binding object</param>
        private void BooleanValueClick(object obj)
        {
            if (Model != null)
            {
                // Each flag is true when at least one parameter in the main window differs from
                // Model in that setting, so with no parameters none of them is true and nothing
                // changes.
                var IsTrueCondition = mainwindowViewmodel.DynamicParameters.Any(i => !string.IsNullOrEmpty(i.SelectedBoolItem) && i.SelectedBoolItem != Model.SelectedBoolItem);
                var IsFilterCheckedCondition = mainwindowViewmodel.DynamicParameters.Any(i => (i.IsFilterChecked != Model.IsFilterChecked));
                var IsShowPromptCondition = mainwindowViewmodel.DynamicParameters.Any(i => (i.IsShowPrompt != Model.IsShowPrompt));
                // The value test depends on the mode: a single default value for modes other than
                // custom list and data column, a non-empty selection or item list for those two
                // modes, and otherwise a date, boolean, display value or date range matching the
                // data type. On top of that there must be no error text and a parameter name must
                // be set.
                var ValidateMenuItems = ((!string.IsNullOrEmpty(Model.DisplayDefaultValue) && (Model.SelectedModeType != ParameterMode.CustomList && Model.SelectedModeType != ParameterMode.DataColumn))
                    || ((Model.SelectedModeType == ParameterMode.CustomList || Model.SelectedModeType == ParameterMode.DataColumn) && Model.DisplayDefaultValueCollection != null && (Model.DisplayDefaultValueCollection.Count > 0 || Model.MultipleSelectionItemsSource.Count > 0))
                    || (!string.IsNullOrEmpty(Model.AnchorDate.ToString()) && Model.SelectedDataType == DashboardParameterDataType.DateTime)
                    || (!string.IsNullOrEmpty(Model.SelectedBoolItem) && Model.SelectedDataType == DashboardParameterDataType.Boolean)
                    || (Model.SelectedDataColumnDisplayValue != null && Model.SelectedModeType == ParameterMode.DataColumn)
                    || (!string.IsNullOrEmpty(Model.SelectedDateRange) && Model.SelectedDataType == DashboardParameterDataType.Date_Range))
                    && string.IsNullOrEmpty(Model.ErrorText) && !string.IsNullOrEmpty(Model.ParameterName);
                bool Enablebtn = ValidateMenuItems;
                if (IsTrueCondition || IsFilterCheckedCondition || IsShowPromptCondition)
                {
                    // With EnableDeleteButton on, the result drives the Update button and Save
                    // stays as it is; otherwise the result decides whether Save is enabled.
                    if (EnableDeleteButton)
                    {
                        Model.UpdateButtonVisibility = !this.Model.EnableSaveButton && Enablebtn ? Visibility.Visible : Visibility.Collapsed;
                    }
                    else
                    {
                        this.Model.EnableSaveButton = Enablebtn;
                    }
                }
            }
        }

        /// <summary>
        /// Validate items in dynamic parameter value collection.
        /// </summary>
        /// <param name="valueCollections">Specifies valueCollection</param>
        /// <returns></returns>
        public ObservableCollection<string> ValidateInputItems(ObservableCollection<string> valueCollections)
        {
            ObservableCollection<string> validList = new ObservableCollection<string>();
            foreach (string item in valueCollections)
            {
                // Items are filtered by the model's data type. Types other than Int, Text and
                // DateTime match no case, so the result is empty for them. For example, Int with
                // "5" and "abc" gives just "5".
                switch (Model.SelectedDataType)
                {
                    case DashboardParameterDataType.Int:
                        if (IsNumeric(item))
                            validList.Add(item);
                        break;
                    case DashboardParameterDataType.Text:
                        if (IsString(item))
                            validList.Add(item);
                        break;
                    case DashboardParameterDataType.DateTime:
                        if (IsDate(item))
                            validList.Add(item);
                        break;
                }
            }
            return validList;
        }

        /// <summary>
        /// Check if input text is valid date
        /// </summary>
        /// <param name="item">Specifies input text</param>
        /// <returns>Returns true if input text is valid date</returns>
        public static bool IsDate(String item)
        {
            // The input first goes through ModifiedInputDateValue and is then parsed with the
            // invariant culture. NoCurrentDateDefault gives a time-only string the date 0001-01-01
            // instead of today.
            return DateTime.TryParse(ModifiedInputDateValue(string.Empty, item), CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out DateTime dateValue);
        }

        /// <summary>
        /// Check if the input text is vaild string
        /// </summary>
        /// <param name="item">Specifies input text</param>
        /// <returns>Returns true if input text is valid string</returns>
        public static bool IsString(String item)
        {
            try
            {
                Convert.ToString(item, CultureInfo.InvariantCulture);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Check if the input text is numeric
        /// </summary>
        /// <param name="item">Specifies input text</param>
        /// <returns>Returns true if input text is valid numeric</returns>
        public static bool IsNumeric(String item)
        {
            // NumberStyles.Any with the current UI culture accepts signs, currency symbols,
            // exponents and thousands separators; for example, "1,000" parses under an English
            // culture.
            return double.TryParse(item, NumberStyles.Any, CultureInfo.CurrentUICulture, out double numericValue);
        }

        /// <summary>
        /// Updates Values in list view 
        /// </summary>
        internal void UpdateListValues()
        {
            // Replaces the selected list value with TempDisplayValue in place. For example, with
            // values a, b, c, selected b and temp x: previousIndex is 1, b is removed, and x is
            // inserted at 1, giving a, x, c.
            if (Model.DisplayDefaultValue != null)
            {
                int previousIndex = Model.ValueCollection.IndexOf(Model.DisplayDefaultValue);

                // An empty selection is first seeded with every value, so the edited value is
                // found in it and keeps its position there too.
                if (Model.ValueCollection.Count > 0 && Model.DisplayDefaultValueCollection.Count == 0)
                {
                    Model.DisplayDefaultValueCollection = Model.ValueCollection.ToList();
                }
                // Index of the edited value in the selection, or null when it is not selected; the
                // value is re-inserted into the copy only when it was selected.
                int? multiSelectedValueIndexIfAny = (Model.DisplayDefaultValueCollection != null && Model.DisplayDefaultValueCollection.Any(i => i.Equals(Model.DisplayDefaultValue))) ? Model.DisplayDefaultValueCollection.IndexOf(Model.DisplayDefaultValue) : (int?)null;

                List<string> multipleSelectedItems = new List<string>();
                // The selection is edited as a copy so the original can still be compared with it
                // below before being replaced.
                Model.DisplayDefaultValueCollection.ForEach(i => multipleSelectedItems.Add(i));

                if (multiSelectedValueIndexIfAny != null)
                    multipleSelectedItems.Remove(Model.DisplayDefaultValue);

                Model.ValueCollection.Remove(Model.DisplayDefaultValue);

                if (Model.SelectedDataType == DashboardParameterDataType.Text && !string.IsNullOrEmpty(TempDisplayValue))
                {
                    Model.DisplayDefaultValue = TempDisplayValue;
                    // A value that was not found (index -1) is appended at the end instead of
                    // inserted.
                    if (previousIndex >= 0)
                        Model.ValueCollection.Insert(previousIndex, TempDisplayValue);
                    else
                        Model.ValueCollection.Add(TempDisplayValue);
                    // The typed entry box for the data type is cleared after the value is written
                    // back, and likewise for numbers and dates below.
                    Model.StaticListValue = null;
                }
                else if (Model.SelectedDataType == DashboardParameterDataType.Int && !string.IsNullOrEmpty(TempDisplayValue))
                {
                    Model.DisplayDefaultValue = TempDisplayValue;
                    if (previousIndex >= 0)
                        Model.ValueCollection.Insert(previousIndex, TempDisplayValue);
                    else
                        Model.ValueCollection.Add(TempDisplayValue);
                    Model.StaticListNumber = null;
                }
                else if (Model.SelectedDataType == DashboardParameterDataType.DateTime && !string.IsNullOrEmpty(TempDisplayValue))
                {
                    string datetimeValue = string.Empty;
                    // For DateTime, the stored value comes from AnchorDate's short date string
                    // passed through ModifiedInputDateValue, not from TempDisplayValue. AnchorDate
                    // is then reset to now.
                    datetimeValue = ModifiedInputDateValue(datetimeValue, Model.AnchorDate.ToShortDateString());
                    Model.DisplayDefaultValue = datetimeValue;
                    if (previousIndex >= 0)
                        Model.ValueCollection.Insert(previousIndex, datetimeValue);
                    else
                        Model.ValueCollection.Add(datetimeValue);
                    Model.AnchorDate = System.DateTime.Now;
                }
                IsInAddMode = true;

                if (Model.DisplayDefaultValueCollection != null)
                {
                    if (multiSelectedValueIndexIfAny != null)
                    {
                        // The edited value goes back into the copy at its former position in the
                        // selection list.
                        multipleSelectedItems.Insert(multiSelectedValueIndexIfAny.Value, TempDisplayValue);
                    }
                    // The button state is refreshed only when IsMultiselectedValuesChanges reports
                    // a difference between the old selection and the edited copy.
                    if (IsMultiselectedValuesChanges(Model.DisplayDefaultValueCollection, multipleSelectedItems))
                    {
                        SetUpdateButtonVisibility();
                    }
                    Model.DisplayDefaultValueCollection = multipleSelectedItems;
                }
                // The multi-select items source is rebuilt as a copy of the reordered values, so
                // it follows the value list.
                Model.MultipleSelectionItemsSource = Model.ValueCollection.ToList();

            }
        }

        /// <summary>
        /// Checks the dynamic parameter model property is valid in order to prompt an update button
        /// </summary>
        public void SetUpdateButtonVisibility()
        {
            // For a Date_Range parameter with a range name, both range dates must be set.
            // Otherwise a custom list needs at least one value, or data-column mode needs at least
            // one display value. In every case there must be no error text and a parameter name.
            if ((Model != null) && (!string.IsNullOrEmpty(Model.SelectedDateRange) && Model.SelectedDataType == DashboardParameterDataType.Date_Range ? Model.RangeStartDate != null && Model.RangeEndDate != null : (Model.SelectedModeType == ParameterMode.CustomList && Model.ValueCollection != null && Model.ValueCollection.Count != 0) || (Model.SelectedModeType == ParameterMode.DataColumn && Model.DisplayValueCollection != null && Model.DisplayValueCollection.Count > 0)) && string.IsNullOrEmpty(Model.ErrorText) && !string.IsNullOrEmpty(Model.ParameterName))
            {
                // Only turns controls on. With EnableDeleteButton on, Update is shown unless Save
                // is already enabled; otherwise Save is enabled. An invalid model leaves both as
                // they were.
                if (EnableDeleteButton)
                {
                    Model.UpdateButtonVisibility = !this.Model.EnableSaveButton ? Visibility.Visible : Visibility.Collapsed;
                }
                else
                {
                    this.Model.EnableSaveButton = true;
                }
            }
        }

        /// <summary>
        /// Change the dynamic parameter information in while change the display value in the data column selection mode.
        /// </summary>
        /// <param name="obj">Specifies the dynamic parameter object</param>
        private void DisplayValueSelectionChange(object obj)
        {
            if (Model != null && Model.SelectedDataColumnDisplayValue != null)
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Clear();
                    EventLogger.ParameterDictionary.Add("Selected parameter name", Model.ParameterName);
                    EventLogger.ParameterDictionary.Add("Selected Data column display value ", Convert.ToString(Model.SelectedDataColumnDisplayValue));
                    EventLogger.ParameterDictionary.Add("Previous data column display value", Convert.ToString(this.DataColumnSelectedValue));
                    EventLogger.LogEvent("Display value selection changed in the data column mode", EventLogger.Module.DashboardParameter);
                }

                // Save and Update are exclusive here: Save only when EnableDeleteButton is off,
                // Update only when it is on and Save is not enabled, and both require update to be
                // true.
                bool update = string.IsNullOrEmpty(Model.ErrorText) && !string.IsNullOrEmpty(Model.ParameterName) &&
                                 !string.IsNullOrEmpty(Model.SelectedDataColumnDisplayValue);
                Model.EnableSaveButton = update && !EnableDeleteButton;

                Model.UpdateButtonVisibility = !this.Model.EnableSaveButton && EnableDeleteButton && update ? Visibility.Visible : Visibility.Collapsed;

                ComboBox comboBox = obj as ComboBox;

                // The combo's own index serves only as a -1 check. The value is read from
                // AllDataColumnParameterDisplay at the model's
                // SelectedDataColumnDisplayValueIndex, which must be within that list.
                if (comboBox != null && comboBox.SelectedIndex != -1)
                {
                    int index = Model.SelectedDataColumnDisplayValueIndex;
                    DataColumnSelectedValue = Model.AllDataColumnParameterDisplay != null && Model.AllDataColumnParameterDisplay.Count > 0 ? Model.AllDataColumnParameterDisplay[index].ValueParameter : null;
                }
            }
        }

        /// <summary>
        /// Get and set the temporary display value to store during display value changes.
        /// </summary>
        public string TempDisplayValue
        {
            get
            {
                // Holds the text being typed for the selected list value; UpdateListValues writes
                // it back into the value list.
                return this._tempDisplayValue;
            }
            set
            {
                this._tempDisplayValue = value;
                OnPropertyChanged("TempDisplayValue");
            }
        }

        /// <summary>
        /// Get and set selected value in data column
        /// </summary>
        public string DataColumnSelectedValue { get; set; }

        /// <summary>
        /// Move a input text field into the down by one position.
        /// </summary>
        /// <param name="obj">specifies the dynamic parameter item</param>
        private void MoveDownBtn_Click(object obj)
        {
            // Moves the selected value one place toward the end; for example, b in a, b, c becomes
            // a, c, b. The last item stays put and does not trigger a button refresh.
            if (Model.DisplayDefaultValue != null)
            {
                int index = Model.ValueCollection.IndexOf(Model.DisplayDefaultValue);
                if (index != Model.ValueCollection.Count - 1)
                {
                    Model.ValueCollection.Move(index, index + 1);
                    SetUpdateButtonVisibility();
                }
                // The items source is rebuilt even when nothing moved, so it always matches the
                // value list after a click.
                Model.MultipleSelectionItemsSource = Model.ValueCollection.ToList();
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Clear();
                    EventLogger.ParameterDictionary.Add("Display Default value", Convert.ToString(Model.DisplayDefaultValue));
                    EventLogger.ParameterDictionary.Add("Moved Index", Convert.ToString(Model.ValueCollection.IndexOf(Model.DisplayDefaultValue)));
                    if (Model.SelectedDashboardParameterModel != null && Model.SelectedDashboardParameterModel.ParameterName != null)
                    {
                        EventLogger.ParameterDictionary.Add("Selected parameter name", Model.SelectedDashboardParameterModel.ParameterName);
                    }
                    EventLogger.LogEvent("Move down button in the dashboard parameters window is clicked", EventLogger.Module.DashboardParameter);
                }
            }
        }

        /// <summary>
        /// Move a input text field into the up by one position.
        /// </summary>
        /// <param name="obj">specifies the dynamic parameter item</param>
        private void MoveUpBtn_Click(object obj)
        {
            // Mirror of MoveDownBtn_Click: the first item stays put. Here the logging runs even
            // when no value is selected.
            if (Model.DisplayDefaultValue != null)
            {
                int index = Model.ValueCollection.IndexOf(Model.DisplayDefaultValue);
                if (index != 0)
                {
                    Model.ValueCollection.Move(index, index - 1);
                    SetUpdateButtonVisibility();
                }
                Model.MultipleSelectionItemsSource = Model.ValueCollection.ToList();
            }
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                EventLogger.ParameterDictionary.Add("Display Default value", Model.DisplayDefaultValue);
                EventLogger.ParameterDictionary.Add("Moved Index", Convert.ToString(Model.ValueCollection.IndexOf(Model.DisplayDefaultValue)));
                if (Model.SelectedDashboardParameterModel != null && Model.SelectedDashboardParameterModel.ParameterName != null)
                {
                    EventLogger.ParameterDictionary.Add("Selected parameter name", Model.SelectedDashboardParameterModel.ParameterName);
                }
                EventLogger.LogEvent("Move up button in the dashboard parameters window is clicked", EventLogger.Module.DashboardParameter);
            }
        }
    }
}
