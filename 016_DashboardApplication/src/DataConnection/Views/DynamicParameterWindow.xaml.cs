/*
 * Code-behind for a modal window that edits dashboard parameters. It turns events from the data
 * grid, combo boxes, date pickers and search box into changes on DynamicParameterViewModel.Model.
 * After each change it works out again whether the Save button is enabled or the Update button is
 * shown. The view model is built in the constructor from the main window's view model, and its
 * LoadCommand runs once the window has loaded. The handlers share the Model, the static
 * DataSourceWizardViewModel.RdbDictionary of connections, and the flags IsParameterSelectionClick,
 * EnableDeleteButton, IsAddClick and EnableSaveButton. In data column mode, rows are fetched in
 * pages of 2000 and cached in AllDataColumnParameterDisplay, which searching either filters or
 * extends with rows fetched from the data engine.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Localization;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.Collections.ObjectModel;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using System.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Linq;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Modules;
using DashboardApplication.Views.UserControls;
using DashboardApplication.DesignLayout;
using System.Globalization;
using System.ComponentModel;
using Syncfusion.UI.Xaml.Grid;
using ListBoxItem = System.Windows.Controls.ListBoxItem;

namespace DashboardApplication.DataConnection.Views
{
    /// <summary>
    /// Interaction logic for DynamicParameterWindow.xaml
    /// </summary>
    public partial class DynamicParameterWindow : DDModalWindow
    {
        /// <summary>
        /// Backing field of ViewModel. The search helpers further down use it directly rather than
        /// going through the property.
        /// </summary>
        private DynamicParameterViewModel _viewModel;

        /// <summary>
        /// Clear button found inside the search text box's template once the box has loaded. It is
        /// kept here so its Click can be routed to ClearSearch.
        /// </summary>
        private Button _clearIcon;

        #region Constructor

        /// <summary>
        /// The order matters. Components must exist before the grid's columns are touched, and the
        /// view model must be assigned before handlers that read it can fire.
        /// </summary>
        public DynamicParameterWindow()
        {
            this.InitializeComponent();
            // The view model wraps the main window's view model, so the window expects
            // Application.Current.MainWindow to be a MainWindow. The same instance becomes
            // DataContext so that the XAML bindings and this code-behind share one model.
            DataContext = ViewModel = new DynamicParameterViewModel((Application.Current.MainWindow as MainWindow).ViewModel);
            // The view model asks to close the window by raising PropertyChanged for CloseWindow,
            // which ViewModel_PropertyChanged handles.
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;           
            // A user click on a column header re-sorts the model's rows in
            // DataGrid_SortColumnsChanged rather than only in the grid view.
            DataGrid.SortColumnsChanged += this.DataGrid_SortColumnsChanged;
            // The display column is left editable so the user can type a different display text
            // for a value.
            DataGrid.Columns["DisplayParameter"].AllowEditing=true;
            // LoadCommand is deferred until Loaded so that the visual tree and bindings exist when
            // it runs. The window itself is passed as the command parameter.
            this.Loaded += (sender, e) => this.ViewModel.LoadCommand.Execute(this);
        }

        #endregion Constructor


        #region Private Events

        /// <summary>
        /// Re-sorts the model's rows in memory to match the grid's sort descriptions. It records
        /// the chosen direction on the model so later fetches keep that ordering. It then rebuilds
        /// the display strings and maps each default value back to a row index for the multi-select
        /// control.
        /// </summary>
        private void DataGrid_SortColumnsChanged(object sender, Syncfusion.UI.Xaml.Grid.GridSortColumnsChangedEventArgs e)
        {
            // Each sort description re-sorts the result of the one before it. LINQ OrderBy is a
            // stable sort, so the last description becomes the primary key and earlier ones only
            // break ties.
            IEnumerable<DataColumnDisplayDefaultValue> source = this.ViewModel.Model.DataColumnParameterDisplay;
            // Default values are collected from the model before DataColumnParameterDisplay is
            // replaced, so they can be mapped onto the new order afterwards.
            List<string> displayValueCollection = DynamicParameterViewModel.FillDefaultValueCollectionForDataColumn(this.ViewModel.Model);
            ObservableCollection<string> displayValueCollections = new ObservableCollection<string>();
            List<int> multiSelectionSelectedIndexes = new List<int>();

            foreach (var item in this.DataGrid.View.SortDescriptions)
            {
                var columnName = item.PropertyName;
                // A list snapshot is taken so the ordering below works on a materialized copy
                // rather than on the sequence produced by the previous pass.
                var OrderSource = source.ToList();
                if (item.Direction == ListSortDirection.Ascending)
                {
                    // Sort keys come from GetOrderSource, a reflection lookup by column name. A
                    // column name that is not a property of DataColumnDisplayDefaultValue yields
                    // null for every row, and the stable sort then leaves the order unchanged.
                    source = OrderSource.OrderBy(value => GetOrderSource(value, columnName)).ToList();
                    // Only the column being sorted keeps a direction and the other member is set
                    // to None. At most one member direction is therefore stored, and
                    // SetVisiblityForSortIcon relies on this.
                    if (columnName == "ValueParameter")
                    {
                        this.ViewModel.Model.ValueMemberSortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Ascending;
                        this.ViewModel.Model.DisplayMemberSortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.None;
                    }
                    else if (columnName == "DisplayParameter")
                    {
                        this.ViewModel.Model.DisplayMemberSortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Ascending;
                        this.ViewModel.Model.ValueMemberSortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.None;
                    }
                }
                else
                {
                    // Same as the ascending branch, with OrderByDescending and Descending stored
                    // for the sorted member.
                    source = OrderSource.OrderByDescending(value => GetOrderSource(value, columnName)).ToList();
                    if (columnName == "ValueParameter")
                    {
                        this.ViewModel.Model.ValueMemberSortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                        this.ViewModel.Model.DisplayMemberSortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.None;
                    }
                    else if (columnName == "DisplayParameter")
                    {
                        this.ViewModel.Model.DisplayMemberSortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                        this.ViewModel.Model.ValueMemberSortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.None;
                    }
                }
            }
            // A new ObservableCollection instance is assigned so that anything bound to
            // DataColumnParameterDisplay receives the re-sorted rows.
            this.ViewModel.Model.DataColumnParameterDisplay = source.ToObservableCollection();
            // Line breaks inside display values are turned into spaces so that each entry shows as
            // a single line in the drop-down.
            this.ViewModel.Model.DataColumnParameterDisplay.ForEach(i => displayValueCollections.Add(i.DisplayParameter.Replace(Environment.NewLine, " ")));
           
            this.ViewModel.Model.DisplayValueCollection = displayValueCollections;
            // The multi-select items come from a separate List copy of the same display strings,
            // so changes to one collection do not touch the other.
            this.ViewModel.Model.MultipleSelectionItemsSource = displayValueCollections.ToList();
            foreach (var item in displayValueCollection)
            {
                // Finds the row for each previously chosen default value by an exact match on the
                // value column. A value with no matching row, or an empty value, maps to index 0,
                // so every default still yields exactly one index.
                int itemIndex = this.ViewModel.Model.DataColumnParameterDisplay.Count > 0 ? this.ViewModel.Model.DataColumnParameterDisplay.IndexOf(this.ViewModel.Model.DataColumnParameterDisplay.
                            Where(i => !string.IsNullOrEmpty(item) && i.ValueParameter.Equals(item)).
                            FirstOrDefault()) : 0;
                if (itemIndex < 0)
                    itemIndex = 0;
                multiSelectionSelectedIndexes.Add(itemIndex);
            }
           
            // Indexes refer to positions in the re-sorted rows. For example, with defaults {"B"}
            // and rows A,B,C the index is 1; after a descending sort to C,B,A it is still 1, while
            // a default of "A" would move from 0 to 2.
            this.ViewModel.Model.MultiSelectionSelectedIndexes=multiSelectionSelectedIndexes;
            // An existing display selection is kept. Only when nothing is selected and the list is
            // not empty does the first display value become the selection.
            this.ViewModel.Model.SelectedDataColumnDisplayValue = this.ViewModel.Model.SelectedDataColumnDisplayValue == null && this.ViewModel.Model.DisplayValueCollection.Count > 0 ? this.ViewModel.Model.DisplayValueCollection.ToList().First() : this.ViewModel.Model.SelectedDataColumnDisplayValue;
            // The re-sort can change what the model holds, so the Update button's visibility is
            // worked out again by the view model.
            this.ViewModel.SetUpdateButtonVisibility();
        }

        /// <summary>
        /// Reads the property whose name matches a grid column, looked up at runtime on the row
        /// object. It returns null when no such property exists. The default comparer treats null
        /// as lower than any value, so such rows come first in ascending order.
        /// </summary>
        private static object GetOrderSource(DataColumnDisplayDefaultValue source, String name)
        {
            PropertyInfo propertyInfo = source.GetType().GetRuntimeProperty(name);
            if (propertyInfo != null)
            {
                return propertyInfo.GetValue(source);
            }
            return null;
        }
        #endregion Private Events

        #region Public Properties

        /// <summary>
        /// Plain property with no change notification. It is assigned once in the constructor at
        /// the same time as DataContext.
        /// </summary>
        public DynamicParameterViewModel ViewModel
        {
            get { return this._viewModel; }
            set { this._viewModel = value; }
        }


        /// <summary>Choosing a parameter in the list shows it (asking first about unsaved edits).</summary>
        private void ParameterList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The window is passed as the command parameter, the same way LoadCommand receives it.
            this.ViewModel.ParameterFieldSelectionCommand.Execute(this);
        }

        /// <summary>
        /// Only the CloseWindow property is acted on, and the window closes only when that flag is
        /// true. Every other property change is ignored here.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("CloseWindow"))
            {
                if (this.ViewModel != null && this.ViewModel.CloseWindow)
                    this.Close();
            }
        }

        #endregion Public Properties

        #region Methods
        /// <summary>
        /// Rebuilds the grid's sort description from the directions stored on the model so the
        /// header's sort icon matches them. Exactly one description is added. Checks run in this
        /// order: display ascending, value ascending, display descending, value descending. When
        /// both directions are None, display ascending is shown.
        /// </summary>
        private void SetVisiblityForSortIcon()
        {
            // Cleared first so that only the single description added below remains.
            DataGrid.SortColumnDescriptions.Clear();
            if (this.ViewModel.Model.DisplayMemberSortDirection == Syncfusion.Dashboard.Base.Data.SortDirection.Ascending)
            {
                DataGrid.SortColumnDescriptions.Add(new SortColumnDescription()
                {
                    ColumnName = "DisplayParameter",
                    SortDirection = ListSortDirection.Ascending
                });
            }
            else if (this.ViewModel.Model.ValueMemberSortDirection == Syncfusion.Dashboard.Base.Data.SortDirection.Ascending)
            {
                DataGrid.SortColumnDescriptions.Add(new SortColumnDescription()
                {
                    ColumnName = "ValueParameter",
                    SortDirection = ListSortDirection.Ascending
                });
            }

            else if (this.ViewModel.Model.DisplayMemberSortDirection == Syncfusion.Dashboard.Base.Data.SortDirection.Descending)
            {
                DataGrid.SortColumnDescriptions.Add(new SortColumnDescription()
                {
                    ColumnName = "DisplayParameter",

                    SortDirection = ListSortDirection.Descending
                });
            }

            else if (this.ViewModel.Model.ValueMemberSortDirection == Syncfusion.Dashboard.Base.Data.SortDirection.Descending)
            {
                DataGrid.SortColumnDescriptions.Add(new SortColumnDescription()
                {
                    ColumnName = "ValueParameter",

                    SortDirection = ListSortDirection.Descending
                });
            }

            else
            {
                // Neither member has a direction, for example on a fresh parameter, so display
                // ascending is shown by default.
                DataGrid.SortColumnDescriptions.Add(new SortColumnDescription()
                {
                    ColumnName = "DisplayParameter",

                    SortDirection = ListSortDirection.Ascending
                });
            }

        }

        /// <summary>
        /// Handles a change of data type, and also a change of data source through the same combo
        /// check further down. It maps the DefaultDataType index to a DashboardParameterDataType
        /// and sets the modes and defaults that type needs. It then re-validates the entered
        /// values, may regenerate column information, and works out again the Save and Update
        /// button state.
        /// </summary>
        private async void cmbColumns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Logging runs only when debug logging is on. The static parameter dictionary is
            // cleared first so entries from an earlier event are not logged again.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                if (e.RemovedItems.Count > 0)
                {
                    EventLogger.ParameterDictionary.Add("Old selection type", Convert.ToString(e.RemovedItems[0]));
                }
                if (e.AddedItems.Count > 0)
                {
                    EventLogger.ParameterDictionary.Add("New selection type", Convert.ToString(e.AddedItems[0]));
                }
                if (this.ViewModel.Model != null)
                {
                    if (this.ViewModel.Model.SelectedDashboardParameterModel != null && this.ViewModel.Model.SelectedDashboardParameterModel.ParameterName != null)
                    {

                        EventLogger.ParameterDictionary.Add("Selected parameter name", this.ViewModel.Model.SelectedDashboardParameterModel.ParameterName);
                    }
                    EventLogger.ParameterDictionary.Add("Mode type", Convert.ToString(this.ViewModel.Model.SelectedModeType));
                }
                EventLogger.LogEvent("Type is changed in the dashboard parameter window", EventLogger.Module.DashboardParameter);
            }
            var e1 = e.RemovedItems;
            var combobox = (ComboBox)sender;
            // Index mapping: 0 string, 1 numeric, 2 other, 3 boolean, 4 date. Any other index
            // leaves the type fields as they were.
            switch (this.ViewModel.Model.DefaultDataType)
            {
                case 0:
                    this.ViewModel.Model.SelectedDataType = DashboardParameterDataType.StringDataType;
                    this.ViewModel.Model.IsEnableRange = false;
                    this.ViewModel.Model.ModeTypes = this.ViewModel.Model.ModesForOtherDataTypeCollection;
                    this.ViewModel.Model.SelectedBoolItem = null;
                    break;
                case 1:
                    this.ViewModel.Model.SelectedDataType = DashboardParameterDataType.NumericDataType;
                    this.ViewModel.Model.IsEnableRange = false;
                    this.ViewModel.Model.ModeTypes = this.ViewModel.Model.ModesForOtherDataTypeCollection;
                    // A numeric parameter needs a default, so an empty default becomes "0" and an
                    // existing value is kept.
                    this.ViewModel.Model.DisplayDefaultValue = string.IsNullOrEmpty(this.ViewModel.Model.DisplayDefaultValue) ? "0" : this.ViewModel.Model.DisplayDefaultValue;
                    this.ViewModel.Model.SelectedBoolItem = null;
                    break;
                case 2:
                    this.ViewModel.Model.SelectedDataType = DashboardParameterDataType.OtherDataType;
                    this.ViewModel.Model.IsEnableRange = false;
                    this.ViewModel.Model.ModeTypes = this.ViewModel.Model.ModesForOtherDataTypeCollection;
                    this.ViewModel.Model.SelectedBoolItem = null;
                    break;
                case 3:
                    this.ViewModel.Model.SelectedDataType = DashboardParameterDataType.BooleanDataType;
                    this.ViewModel.Model.IsEnableRange = false;
                    // Boolean and date types use ModesForBooleanDataTypeCollection; the remaining
                    // types use ModesForOtherDataTypeCollection.
                    this.ViewModel.Model.ModeTypes = this.ViewModel.Model.ModesForBooleanDataTypeCollection;
                    // The True/False list is created only when none exists yet, so an existing
                    // list is reused.
                    this.ViewModel.Model.BoolValueCollection = this.ViewModel.Model.BoolValueCollection != null ? this.ViewModel.Model.BoolValueCollection : new Collection<string> { "True", "False" };
                    // When no boolean item is chosen, the first entry is selected, which is "True"
                    // for the list created just above.
                    this.ViewModel.Model.SelectedBoolItem = string.IsNullOrEmpty(this.ViewModel.Model.SelectedBoolItem) && this.ViewModel.Model.BoolValueCollection.Count > 0 ? this.ViewModel.Model.BoolValueCollection.ToList().First() : this.ViewModel.Model.SelectedBoolItem;
                    break;
                case 4:
                    this.ViewModel.Model.SelectedDataType = DashboardParameterDataType.DateDataType;
                    // Date is the only type that enables range input. Every other branch sets
                    // IsEnableRange to false.
                    this.ViewModel.Model.IsEnableRange = true;
                    this.ViewModel.Model.ModeTypes = this.ViewModel.Model.ModesForBooleanDataTypeCollection;
                    // When no relative date texts exist yet, the list starts with the single
                    // custom entry from ResourceWrapper.CustomShape.
                    this.ViewModel.Model.RelativeDateTexts = this.ViewModel.Model.RelativeDateTexts != null ? this.ViewModel.Model.RelativeDateTexts : new ObservableCollection<string> { ResourceWrapper.CustomShape };
                    this.ViewModel.Model.SelectedDateRange = string.IsNullOrEmpty(this.ViewModel.Model.SelectedDateRange) && this.ViewModel.Model.RelativeDateTexts.Count > 0 ? ResourceWrapper.CustomShape : this.ViewModel.Model.SelectedDateRange;
                    // IsCustomDateRange is true only when the selected range equals the custom
                    // entry. Because of the line before, a previously empty selection becomes that
                    // custom entry and the flag is set to true.
                    this.ViewModel.Model.IsCustomDateRange = string.IsNullOrEmpty(this.ViewModel.Model.SelectedDateRange) || !this.ViewModel.Model.SelectedDateRange.Equals(ResourceWrapper.CustomShape) ? false : true;
                    break;
            }
            // The rest runs only when the grid element exists and the combo that raised the event
            // has a selection.
            if (this.DataColumnGrid != null)
            {
                if (combobox.SelectedItem != null)
                {
                    if (this.ViewModel.Model.ValueCollection != null && this.ViewModel.Model.ValueCollection.Count > 0)
                    {
                        // Existing values are checked again against the newly chosen type by
                        // ValidateInputItems. The result is copied to the multi-select source, and
                        // when no default is set the first value becomes the default.
                        this.ViewModel.Model.ValueCollection = this.ViewModel.ValidateInputItems(this.ViewModel.Model.ValueCollection);
                        this.ViewModel.Model.MultipleSelectionItemsSource = this.ViewModel.Model.ValueCollection.ToList();
                        this.ViewModel.Model.DisplayDefaultValue = this.ViewModel.Model.DisplayDefaultValue == null && this.ViewModel.Model.ValueCollection.Count > 0 ? this.ViewModel.Model.ValueCollection.First() : this.ViewModel.Model.DisplayDefaultValue;
                    }

                    if (this.ViewModel.Model.SelectedDataSource != null)
                    {
                        // Column information is regenerated only when the combo had a previous
                        // selection, which marks a real change rather than the first assignment.
                        if (e1.Count > 0 || (e1.Count > 0 && combobox.Name == "DatasourceCollection"))
                        {
                            // IsParameterSelectionClick is set while an existing parameter is
                            // being loaded into the form, and regeneration is skipped during that
                            // time.
                            if (!this.ViewModel.IsParameterSelectionClick)
                            {
                                await this.ViewModel.GenerateColumnInfo();
                            }
                        }
                    }
                    // While a parameter is being loaded, the Save/Update check runs only for
                    // boolean and other types. In every other case it runs for all types.
                    if (!this.ViewModel.IsParameterSelectionClick || this.ViewModel.Model.SelectedDataType == DashboardParameterDataType.BooleanDataType || this.ViewModel.Model.SelectedDataType == DashboardParameterDataType.OtherDataType)
                        this.SaveAndUpdateButtonFunctionality(this.ViewModel.Model.SelectedModeType.ToString());
                    // Update visibility is only worked out again after a real change, and never
                    // for the date type.
                    if (this.ViewModel.ParameterFields != null && e.RemovedItems.Count > 0 && this.ViewModel.Model.SelectedDataType != DashboardParameterDataType.DateDataType)
                    {
                        // && binds tighter than ||, so the result is hidden when there is no
                        // usable default, the name is empty, or ErrorText is set. No usable
                        // default means: no default value, no boolean item for a boolean type, and
                        // no display value in data column mode. Example: name "Region", string
                        // type, static list mode, no default gives hidden.
                        var visible = this.ViewModel.Model.DisplayDefaultValue == null && (this.ViewModel.Model.SelectedDataType != DashboardParameterDataType.BooleanDataType || this.ViewModel.Model.SelectedBoolItem == null) && (this.ViewModel.Model.SelectedModeType != ParameterMode.DataColumn || string.IsNullOrEmpty(this.ViewModel.Model.SelectedDataColumnDisplayValue)) || string.IsNullOrEmpty(this.ViewModel.Model.ParameterName) || !string.IsNullOrEmpty(this.ViewModel.Model.ErrorText) ? false : true;
                        // Editing an existing parameter (delete enabled, save disabled, fields
                        // present) shows or hides Update. The next check does the same when no
                        // mode is active and Add was not clicked; while adding, Update stays
                        // collapsed.
                        if (this.ViewModel.EnableDeleteButton && !this.ViewModel.Model.EnableSaveButton && this.ViewModel.ParameterFields.Count > 0)
                            this.ViewModel.Model.UpdateButtonVisibility = visible ? Visibility.Visible : Visibility.Collapsed;
                        if (!this.ViewModel.Model.EnableSaveButton && !this.ViewModel.EnableDeleteButton && !this.ViewModel.IsAddClick)
                            this.ViewModel.Model.UpdateButtonVisibility = visible ? Visibility.Visible : Visibility.Collapsed;
                        else if (!this.ViewModel.EnableDeleteButton)
                            this.ViewModel.Model.UpdateButtonVisibility = Visibility.Collapsed;
                    }
                }
            }

        }
        
        /// <summary>
        /// Handles a change of value member or display member. It syncs the sort icon and logs the
        /// change. It may copy the value member into the display member. It then reloads the first
        /// page of data column rows with the stored sort directions and refreshes the display list.
        /// </summary>
        private async void DataColumnSelectedValues_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var removed=e.RemovedItems;
            var added=e.AddedItems;

            // Runs before the reload so that the grid's sort icon already shows the directions
            // passed to GenerateTableForDataColumnMode below.
            SetVisiblityForSortIcon();
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                if (e.RemovedItems.Count > 0)
                {
                    EventLogger.ParameterDictionary.Add("Old Value", Convert.ToString(e.RemovedItems[0]));
                }
                if (e.AddedItems.Count > 0)
                {
                    EventLogger.ParameterDictionary.Add("New Value", Convert.ToString(e.AddedItems[0]));
                }
                if (this.ViewModel.Model != null)
                {
                    if (this.ViewModel.Model.SelectedDataSource != null)
                    {
                        EventLogger.ParameterDictionary.Add("Selected DataSource", this.ViewModel.Model.SelectedDataSource);
                    }
                    if (this.ViewModel.Model.SelectedValueMember != null)
                    {
                        EventLogger.ParameterDictionary.Add("Selected Value member", Convert.ToString(this.ViewModel.Model.SelectedValueMember));
                    }
                }
                EventLogger.LogEvent("Data colummn values selection changed in the dashboard parameter window", EventLogger.Module.DashboardParameter);
            }

            // True only when the selected source name is a key of the static connection
            // dictionary.
            bool containskey = this.ViewModel.Model.SelectedDataSource != null ? DataSourceWizardViewModel.RdbDictionary.ContainsKey(this.ViewModel.Model.SelectedDataSource) : false;
            var selectedRdb =false;
            var combobox = e.OriginalSource as ComboBox;
            // When the value member is switched from one column to another and no display member
            // is set, the display member follows the value member and the old default display
            // values are cleared.
            if(combobox!=null && combobox.Name.Equals("ValueMembers") && removed.Count>0 && added.Count>0 && this.ViewModel.Model.SelectedDisplayMember==null)
            {
                this.ViewModel.Model.SelectedDisplayMember=this.ViewModel.Model.SelectedValueMember;
                this.ViewModel.Model.DisplayDefaultValueCollection.Clear();
            }
            if (DataSourceWizardViewModel.RdbDictionary.Values.Count > 0)
            {
                // True when any registered connection, not only the selected one, has schema
                // details or is in query mode.
                selectedRdb = DataSourceWizardViewModel.RdbDictionary.Values.Any(i => i.SchemaDetails.Count > 0 || i.DataEngine.IsQueryMode == true);
                
                if (containskey && selectedRdb && this.ViewModel.Model.SelectedDataSource != null && this.ViewModel.Model.SelectedValueMember != null)
                {
                    // A display member is required, except for web-source connections, which may
                    // reload with the value member alone.
                    if (this.ViewModel.Model.SelectedDisplayMember != null || (DataSourceWizardViewModel.RdbDictionary[this.ViewModel.Model.SelectedDataSource].DataEngine.ConnectionType == ConnectionProviderType.WebSource && this.ViewModel.Model.SelectedDisplayMember == null))
                    {
                        if (added != null && added.Count > 0 && removed != null)
                        {
                            // A reload happens after a real change (a previous item was removed)
                            // or when the mouse is over the combo. combobox is read here, so this
                            // path expects the event to come from a ComboBox.
                            if (removed.Count > 0 || combobox.IsMouseOver)
                            {    
                                // Paging restarts at row 1 and any search is cleared, including
                                // the remembered selections, so the fresh first page is not mixed
                                // with filtered results.
                                this.ViewModel.StartIndex = 1;
                                this.ViewModel.isSearching = false;
                                txtSearchBox.Text = string.Empty;
                                this.ViewModel.Model.prevSelectedItems.Clear();
                                await this.ViewModel.GenerateTableForDataColumnMode(this.ViewModel.Model.SelectedValueMember, this.ViewModel.Model.SelectedDisplayMember, this.ViewModel.Model.SelectedDataSource, this.ViewModel.Model.DisplayMemberSortDirection, this.ViewModel.Model.ValueMemberSortDirection);
                                // A new collection is filled from the rows the awaited call
                                // produced, with line breaks flattened. The first entry is chosen
                                // only when nothing was selected.
                                this.ViewModel.Model.DisplayValueCollection = new ObservableCollection<string>();
                                this.ViewModel.Model.DataColumnParameterDisplay.ForEach(i => this.ViewModel.Model.DisplayValueCollection.Add(i.DisplayParameter.Replace(Environment.NewLine, " ")));
                                this.ViewModel.Model.SelectedDataColumnDisplayValue = this.ViewModel.Model.SelectedDataColumnDisplayValue == null && this.ViewModel.Model.DisplayValueCollection.Count > 0 ? this.ViewModel.Model.DisplayValueCollection.ToList().First() : this.ViewModel.Model.SelectedDataColumnDisplayValue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Double-clicking a list item switches the EditableTextBlock inside that item into edit
        /// mode. The check reads the container of the selected index of the list named result,
        /// while the text block is searched for inside the item that raised the event.
        /// </summary>
        private void EditElement_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ListBoxItem parent = sender as ListBoxItem;
            if (result.ItemContainerGenerator.ContainerFromIndex(result.SelectedIndex) as ListBoxItem != null)
            {
                EditableTextBlock targetChild = ResizingAdorner.FindDescendant<EditableTextBlock>(parent);
                if (targetChild != null)
                    targetChild.IsInEditing = true;
            }
        }

        /// <summary>
        /// Handles a change of parameter mode. DefaultModeType maps to a mode (0 static list, 1
        /// query or table, 2 data column) and to the data types offered; boolean is offered only
        /// for a static list. State specific to each mode is then reset, the Save/Update state is
        /// worked out again, and Update visibility is adjusted after a real change.
        /// </summary>
        private async void ModeTypes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unlike the other handlers, this one adds to the shared log dictionary without
            // clearing it first.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                if (e.RemovedItems.Count > 0)
                {
                    EventLogger.ParameterDictionary.Add("Old selection mode", Convert.ToString(e.RemovedItems[0]));
                }
                if (e.AddedItems.Count > 0)
                {
                    EventLogger.ParameterDictionary.Add("New selection mode", Convert.ToString(e.AddedItems[0]));
                }
                if (this.ViewModel.Model != null)
                {
                    if (this.ViewModel.Model.SelectedDashboardParameterModel != null && this.ViewModel.Model.SelectedDashboardParameterModel.ParameterName != null)
                    {

                        EventLogger.ParameterDictionary.Add("Selected parameter name", this.ViewModel.Model.SelectedDashboardParameterModel.ParameterName);
                    }
                    EventLogger.ParameterDictionary.Add("Selected Data type", Convert.ToString(this.ViewModel.Model.SelectedDataType));
                }
                EventLogger.LogEvent("Mode is changed in the Dashboard parameters", EventLogger.Module.DashboardParameter);
            }
            // Filled with connection names for the data source combo, used only in data column
            // mode.
            ObservableCollection<string> relationalSourcename = new ObservableCollection<string>();
            switch (this.ViewModel.Model.DefaultModeType)
            {
                case 0:
                    this.ViewModel.Model.SelectedModeType = ParameterMode.StaticList;
                    this.ViewModel.Model.DataTypes = this.ViewModel.Model.WithBooleanCollection;
                    break;
                case 1:
                    this.ViewModel.Model.SelectedModeType = ParameterMode.QueryOrTable;
                    this.ViewModel.Model.DataTypes = this.ViewModel.Model.WithOutBooleanCollection;
                    break;
                case 2:
                    this.ViewModel.Model.SelectedModeType = ParameterMode.DataColumn;
                    this.ViewModel.Model.DataTypes = this.ViewModel.Model.WithOutBooleanCollection;
                    break;
            }

            if (this.ViewModel.Model.SelectedModeType.Equals(ParameterMode.DataColumn))
            {
                // Data column mode starts with rows 1 to 2000, the same page size used by
                // ClearSearch and the search.
                this.ViewModel.StartIndex = 1;
                this.ViewModel.EndIndex = 2000;
                // Leaving static list mode drops the static entries, the values and the defaults,
                // so none of them carry over into data column mode.
                if (this.ViewModel.Model.StaticListValue != null)
                {
                    this.ViewModel.Model.StaticListValue = null;
                    if (this.ViewModel.Model.ValueCollection != null)
                        this.ViewModel.Model.ValueCollection.Clear();
                    this.ViewModel.Model.MultipleSelectionItemsSource = this.ViewModel.Model.ValueCollection != null ? this.ViewModel.Model.ValueCollection.ToList() : new List<string>();
                    this.ViewModel.Model.DisplayDefaultValueCollection.Clear();
                    this.ViewModel.Model.DisplayDefaultValue = null;
                }

                // Connections of type ETL are left out of the data source list. Every other
                // connection in the dictionary is offered.
                foreach (var rdbSource in DataSourceWizardViewModel.RdbDictionary)
                {
                    if (rdbSource.Value.DataEngine.ConnectionType != ConnectionProviderType.ETL)
                    {
                        relationalSourcename.Add(rdbSource.Key);
                    }
                }
                this.ViewModel.Model.DataSourceCollection = relationalSourcename;
                // An existing source selection is kept. Otherwise the first listed source is
                // chosen, and it stays null when the list is empty.
                this.ViewModel.Model.SelectedDataSource = this.ViewModel.Model.SelectedDataSource == null && this.ViewModel.Model.DataSourceCollection.Count > 0 ? this.ViewModel.Model.DataSourceCollection.ToList().First() : this.ViewModel.Model.SelectedDataSource;
                bool containskey = this.ViewModel.Model.SelectedDataSource != null ? DataSourceWizardViewModel.RdbDictionary.ContainsKey(this.ViewModel.Model.SelectedDataSource) : false;
                var selectedRdb =false;
                if (DataSourceWizardViewModel.RdbDictionary.Values.Count > 0)
                {
                    selectedRdb = DataSourceWizardViewModel.RdbDictionary.Values.Any(i => i.SchemaDetails.Count > 0 || i.DataEngine.IsQueryMode == true);                   
                    // Column information is regenerated only on a real change (a previous mode was
                    // removed), outside parameter loading, and only when the selected source
                    // exists in the dictionary.
                    if (e.RemovedItems.Count > 0 && !this.ViewModel.IsParameterSelectionClick && containskey && selectedRdb)
                    {
                        await this.ViewModel.GenerateColumnInfo();
                    }
                }
            }
            else if (this.ViewModel.Model.SelectedModeType.Equals(ParameterMode.StaticList))
            {
                // StaticListValue is always reset. Values and defaults are cleared only when
                // values exist, so an empty collection stays as it is.
                this.ViewModel.Model.StaticListValue = null;
                if (this.ViewModel.Model.ValueCollection != null && this.ViewModel.Model.ValueCollection.Count > 0)
                {
                    this.ViewModel.Model.ValueCollection.Clear();
                    this.ViewModel.Model.MultipleSelectionItemsSource = this.ViewModel.Model.ValueCollection.ToList();
                    this.ViewModel.Model.DisplayDefaultValueCollection.Clear();
                    this.ViewModel.Model.DisplayDefaultValue = null;
                }
            }
            else if (this.ViewModel.Model.SelectedModeType.Equals(ParameterMode.QueryOrTable))
            {
                // Query or table mode keeps the existing values and only copies them into the
                // multi-select source.
                if (this.ViewModel.Model.ValueCollection != null)
                    this.ViewModel.Model.MultipleSelectionItemsSource = this.ViewModel.Model.ValueCollection.ToList();
            }

            // The condition differs from the one in the data type handler: here the check is
            // skipped for boolean and other types, as well as while a parameter is being loaded.
            if (!this.ViewModel.IsParameterSelectionClick && this.ViewModel.Model.SelectedDataType != DashboardParameterDataType.BooleanDataType && this.ViewModel.Model.SelectedDataType != DashboardParameterDataType.OtherDataType)
                this.SaveAndUpdateButtonFunctionality(this.ViewModel.Model.SelectedModeType.ToString());
            if (this.ViewModel.ParameterFields != null && e.RemovedItems.Count > 0)
            {
                // Moving from data column mode to query or table mode rebuilds the defaults from
                // ValueCollection. The removed item is compared against the literal display text
                // "Data Column".
                if (this.ViewModel.Model.SelectedModeType.Equals(ParameterMode.QueryOrTable) && e.RemovedItems[0].Equals("Data Column"))
                {
                    this.ViewModel.Model.DisplayDefaultValueCollection.Clear();
                    this.ViewModel.Model.DisplayDefaultValueCollection = this.ViewModel.Model.ValueCollection != null ? this.ViewModel.Model.ValueCollection.ToList() : new List<string>();
                    // A separate List copy, so the multi-select source and
                    // DisplayDefaultValueCollection are not the same instance.
                    this.ViewModel.Model.MultipleSelectionItemsSource = new List<string>(this.ViewModel.Model.DisplayDefaultValueCollection);
                }
                // Hidden when both the default value and the data column display value are null,
                // or when the name is empty. Example: name "Region", default null, display value
                // "East" gives visible.
                var visible = this.ViewModel.Model.DisplayDefaultValue == null && this.ViewModel.Model.SelectedDataColumnDisplayValue == null || string.IsNullOrEmpty(this.ViewModel.Model.ParameterName) ? false : true;
                if (this.ViewModel.EnableDeleteButton && !this.ViewModel.Model.EnableSaveButton && this.ViewModel.ParameterFields.Count > 0)
                    this.ViewModel.Model.UpdateButtonVisibility = visible ? Visibility.Visible : Visibility.Collapsed;
                if (!this.ViewModel.Model.EnableSaveButton && !this.ViewModel.EnableDeleteButton && !this.ViewModel.IsAddClick)
                    this.ViewModel.Model.UpdateButtonVisibility = visible ? Visibility.Visible : Visibility.Collapsed;
                else if (!this.ViewModel.EnableDeleteButton)
                    this.ViewModel.Model.UpdateButtonVisibility = Visibility.Collapsed;
                // When the newly chosen mode text equals
                // ResourceWrapper.DashboardParmeterContextMenuLitral while an existing parameter
                // is being edited (save disabled, delete enabled), Update is shown regardless of
                // the result above.
                if (e.AddedItems.Count > 0 && Convert.ToString(e.AddedItems[0]) == ResourceWrapper.DashboardParmeterContextMenuLitral)
                {
                    if (!this.ViewModel.Model.EnableSaveButton && this.ViewModel.EnableDeleteButton)
                        this.ViewModel.Model.UpdateButtonVisibility = Visibility.Visible;
                }
            }
        }


        /// <summary>
        /// Works out the value that counts as this parameter's default for the given mode name,
        /// which is compared with ParameterMode.ToString(). With no mode active and Add not
        /// clicked, it shows or hides Update. While adding, it enables Save instead and hides
        /// Update. The value must be non-empty and so must the name.
        /// </summary>
        void SaveAndUpdateButtonFunctionality(string SelectedItem)
        {
            string availableDisplayValue = string.Empty;
            if (SelectedItem.ToString().Equals(ParameterMode.StaticList.ToString()))
            {
                // String and numeric types use the typed default. This check is separate from the
                // chain below, and that chain only matches other, boolean and date types, so the
                // value set here is kept.
                if (this.ViewModel.Model.SelectedDataType == DashboardParameterDataType.StringDataType || this.ViewModel.Model.SelectedDataType == DashboardParameterDataType.NumericDataType)
                {
                    availableDisplayValue = this.ViewModel.Model.DisplayDefaultValue;
                }
                if (this.ViewModel.Model.SelectedDataType == DashboardParameterDataType.OtherDataType)
                {
                    availableDisplayValue = this.ViewModel.Model.AnchorDate.ToString();
                }
                else if (this.ViewModel.Model.SelectedDataType == DashboardParameterDataType.BooleanDataType)
                {
                    availableDisplayValue = this.ViewModel.Model.SelectedBoolItem;
                }
                else if (this.ViewModel.Model.SelectedDataType == DashboardParameterDataType.DateDataType)
                {
                    availableDisplayValue = this.ViewModel.Model.SelectedDateRange;
                }
            }
            if (SelectedItem.Equals(ParameterMode.QueryOrTable.ToString()))
            {
                // Only emptiness matters here: "true" stands for at least one value and null for
                // none.
                availableDisplayValue = this.ViewModel.Model.MultipleSelectionItemsSource != null && this.ViewModel.Model.MultipleSelectionItemsSource.Count > 0 ? "true" : null;
            }
            // In data column mode the chosen display value counts, and only when a row or a
            // display value is selected.
            if (this.ViewModel.Model.SelectedDataColumnParameterDisplay != null || this.ViewModel.Model.SelectedDataColumnDisplayValue != null)
            {
                if (SelectedItem.Equals(ParameterMode.DataColumn.ToString()))
                {
                    availableDisplayValue = this.ViewModel.Model.SelectedDataColumnDisplayValue;
                }
            }
            // No mode active and Add not clicked: Update is visible when both the name and the
            // value are filled. Example: name "Region", value "East" gives visible; an empty name
            // gives collapsed.
            if (!this.ViewModel.Model.EnableSaveButton && !this.ViewModel.EnableDeleteButton && !this.ViewModel.IsAddClick)
            {
                bool visible = !string.IsNullOrEmpty(this.ViewModel.Model.ParameterName) && !string.IsNullOrEmpty(availableDisplayValue) ? true : false;
                this.ViewModel.Model.UpdateButtonVisibility = visible ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (!this.ViewModel.EnableDeleteButton)
            {
                // While adding, Save depends on the same two strings and Update stays collapsed.
                this.ViewModel.Model.EnableSaveButton = !string.IsNullOrEmpty(this.ViewModel.Model.ParameterName) && !string.IsNullOrEmpty(availableDisplayValue) ? true : false;
                this.ViewModel.Model.UpdateButtonVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Handles a change of the single anchor date. After a real change it works out Update
        /// visibility again, counting the anchor date as a default only for the other type. While
        /// adding, Save depends on the name and the anchor date text.
        /// </summary>
        private void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0 && this.ViewModel.ParameterFields != null)
            {
                // && binds tighter than ||, so the result is hidden when the name is empty, or
                // when there is no default value and the type is not other.
                var visible = this.ViewModel.Model.DisplayDefaultValue == null && this.ViewModel.Model.SelectedDataType != DashboardParameterDataType.OtherDataType || string.IsNullOrEmpty(this.ViewModel.Model.ParameterName) ? false : true;
                if (this.ViewModel.EnableDeleteButton && !this.ViewModel.Model.EnableSaveButton && this.ViewModel.ParameterFields.Count > 0)
                    this.ViewModel.Model.UpdateButtonVisibility = visible ? Visibility.Visible : Visibility.Collapsed;
                if (!this.ViewModel.Model.EnableSaveButton && !this.ViewModel.EnableDeleteButton && !this.ViewModel.IsAddClick)
                    this.ViewModel.Model.UpdateButtonVisibility = visible ? Visibility.Visible : Visibility.Collapsed;
                else if (!this.ViewModel.EnableDeleteButton)
                {
                    this.ViewModel.Model.EnableSaveButton = !string.IsNullOrEmpty(this.ViewModel.Model.ParameterName) && !string.IsNullOrEmpty(this.ViewModel.Model.AnchorDate.ToString()) ? true : false;
                    this.ViewModel.Model.UpdateButtonVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// The first assignment of a date (nothing removed) is ignored; later changes let the view
        /// model work out Update visibility again.
        /// </summary>
        private void StartRangeDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
            {
                this.ViewModel.SetUpdateButtonVisibility();
            }
        }

        /// <summary>
        /// Same rule as the start date: only a change from an earlier date triggers the check.
        /// </summary>
        private void EndRangeDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
            {
                this.ViewModel.SetUpdateButtonVisibility();
            }
        }

        /// <summary>
        /// The clear button lives in the text box's control template, which is only available after
        /// loading, so it is looked up here by the name IconBtn.
        /// </summary>
        private void SearchTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            var textbox = sender as TextBox;
            if (textbox != null)
            {
                _clearIcon = textbox.Template.FindName("IconBtn", textbox) as Button;
                if (_clearIcon != null)
                {
                    _clearIcon.Click += this.StopSearch_Click;
                }
            }
        }

        private void StopSearch_Click(object sender, RoutedEventArgs e)
        {
            ClearSearch();
        }

        /// <summary>
        /// Ends a search. It empties and focuses the box and clears the search flag. The grid gets
        /// back the first 2000 cached rows, while the multi-select source gets every cached display
        /// text with line breaks flattened.
        /// </summary>
        private void ClearSearch()
        {
            txtSearchBox.Text = string.Empty;
            txtSearchBox.Focus();
            _viewModel.isSearching = false;
            if (_viewModel.Model.AllDataColumnParameterDisplay != null)
            {
                _viewModel.Model.DataColumnParameterDisplay = _viewModel.Model.AllDataColumnParameterDisplay.Take(2000).ToObservableCollection();
                ObservableCollection<string> displayValueCollection = new ObservableCollection<string>();
                _viewModel.Model.AllDataColumnParameterDisplay.ForEach(i => displayValueCollection.Add(i.DisplayParameter.Replace(Environment.NewLine, " ")));
                _viewModel.Model.MultipleSelectionItemsSource = new List<string>(displayValueCollection);
            }
        }

        /// <summary>
        /// Typing only stores the search text on the view model, and the search itself runs on
        /// Enter. Emptying the box restores the unfiltered rows at once.
        /// </summary>
        private void SearchBoxTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textbox = sender as TextBox;
            if (textbox != null)
            {
                _viewModel.searchText = textbox.Text;
                if (textbox.Text.Length == 0)
                {
                    ClearSearch();
                }
            }
        }

        /// <summary>
        /// Prefix search on the value column. Cached values are matched case-insensitively, using
        /// invariant lower case. When fewer than 2000 cached values match, the data engine is
        /// queried for more matching rows, and the results are merged into the grid, the selection
        /// and the cache. Otherwise only the cache is filtered.
        /// </summary>
        private async Task SearchTextInDatabase(object sender)
        {
            var textbox = sender as TextBox;
            IEnumerable<string> requiredSource;
            if (textbox != null && !string.IsNullOrEmpty(textbox.Text) && _viewModel.Model.AllDataColumnParameterDisplay != null)
            {
                _viewModel.isSearching = true;
                string tempValueText = textbox.Text;

                // Search works on value members only; display texts are not matched.
                List<string> displayOnlyValuemembers = new List<string>();
                _viewModel.Model.AllDataColumnParameterDisplay.ForEach(datacolumn => displayOnlyValuemembers.Add(datacolumn.ValueParameter));
                if (string.IsNullOrEmpty(tempValueText))
                {
                    //Copy the entire display value into new value
                    requiredSource = displayOnlyValuemembers;
                }
                else
                {
                    // Filter the values from the actual data
                    requiredSource = displayOnlyValuemembers.Where(i => i != null && i.ToLower(CultureInfo.InvariantCulture).StartsWith(tempValueText.ToLower(CultureInfo.InvariantCulture), StringComparison.Ordinal));
                }

                if (!string.IsNullOrEmpty(tempValueText))
                {
                    // The data engine is queried only below 2000 cached matches. Example: 350
                    // cached values starting with "ab" triggers a query, while 2500 matches
                    // filters the cache alone.
                    if (requiredSource.Count() < 2000)
                    {
                        // The filter targets the selected value member column.
                        var filterColumn = new FilterColumn
                        {
                            // Preparing the filter structure based on the view model values
                            ColumnInfo = _viewModel.Model.SelectedValueMember
                        };

                        // A clone is used so that the filter and sort settings below do not change
                        // the model's selected value member.
                        var schemachild = _viewModel.Model.SelectedValueMember.Clone() as Syncfusion.Dashboard.Base.Data.SchemaInfo;
                        // Measure columns get an equality filter on the typed text read as a
                        // number in invariant culture. If parsing fails, the error is logged and
                        // shown, and the query still runs with the values left empty.
                        if (_viewModel.Model.SelectedValueMember.ColumnType == FieldType.Measure)
                        {
                            filterColumn.MeasureFilterInfo = new MeasureFilters();
                            schemachild.IsMeasureFilter = true;
                            filterColumn.MeasureFilterInfo.Conditions = NumberFilterOption.Equals;
                            filterColumn.MeasureFilterInfo.Values.Clear();
                            try
                            {
                                filterColumn.MeasureFilterInfo.Values.Add(Convert.ToDouble(tempValueText, CultureInfo.InvariantCulture));
                            }
                            catch (Exception ex)
                            {
                                ExceptionLog.WriteExceptionLog(ex, ex.Message);
                                AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            schemachild.FilterInfo = filterColumn;
                        }
                        else
                        {
                            // Dimension columns get a begins-with filter on the typed text with
                            // ascending sort. It is placed in GridAllowFilterInfo rather than
                            // FilterInfo.
                            filterColumn.DimensionFilterInfo = new DimensionFilter();
                            filterColumn.DimensionFilterInfo.Conditions = TextFilterOption.Begins;
                            filterColumn.DimensionFilterInfo.Text.Clear();
                            filterColumn.DimensionFilterInfo.Text.Add(tempValueText);
                            schemachild.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Ascending;
                            schemachild.GridAllowFilterInfo = filterColumn;
                        }

                        // Clone of the display member. It is null when no display member is
                        // chosen.
                        var schemaChild = _viewModel.Model.SelectedDisplayMember?.Clone() as Syncfusion.Dashboard.Base.Data.SchemaInfo;
                        // When the value and display columns share a caption, they get distinct
                        // unique names so the two result columns do not collide.
                        if (schemaChild != null && schemachild.Caption == schemaChild.Caption)
                        {
                            schemachild.UniqueColumnName = "DP_colum_0";
                            schemaChild.UniqueColumnName = "DP_colum_1";
                        }
                        if (schemaChild != null)
                        {
                            // The display column is requested as a Count summary treated as a
                            // measure, while the value column carries no summary.
                            schemaChild.SummaryType = SummaryType.Count;
                            schemaChild.CustomColumnType = FieldType.Measure;
                        }
                        schemachild.SummaryType = SummaryType.None;
                        var DataEngine = DataSourceWizardViewModel.RdbDictionary.ContainsKey(_viewModel.Model.SelectedDataSource) ? DataSourceWizardViewModel.RdbDictionary[_viewModel.Model.SelectedDataSource].DataEngine : null;
                        List<SchemaInfo> listSchema = null;
                        // Web sources are queried with the value column only, and the display slot
                        // is left null.
                        if (DataEngine.ConnectionType == ConnectionProviderType.WebSource)
                        {
                            // Passing the schema info required to get the filtered data with webquery connection
                            listSchema = new List<SchemaInfo> { schemachild, null };
                        }
                        else
                        {
                            // Passing the schema info required to get the filtered data with relational connection
                            listSchema = new List<SchemaInfo> { schemachild, schemaChild };
                        }
                        // Invoke method to fetch filtered data in db
                        if (DataEngine.ConnectionType == ConnectionProviderType.WebSource)
                        {
                            // For web sources the sort is removed from every non-null column
                            // before querying.
                            listSchema.ForEach(i => { if (i != null) i.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.None; });
                        }
                        // The query runs on a background thread. It passes the number of cached
                        // matches plus one and 2000, the page size used throughout this window.
                        // Example: 350 cached matches passes 351 and 2000.
                        DataTable searchData = DataEngine != null ? await System.Threading.Tasks.Task.Run(() => DataEngine.GetDataFromMainSource(null, listSchema, null, requiredSource.Count() + 1, 2000)) : null;

                        var viewModel = (Application.Current.MainWindow as MainWindow).ViewModel;
                        // The main window's stored parameter with the same ParameterID supplies
                        // any display names the user assigned, so they can be applied to the
                        // fetched rows.
                        var dynamicParameters = viewModel.DynamicQueryParameters != null && viewModel.DynamicQueryParameters.Count > 0 ? viewModel.DynamicQueryParameters.FirstOrDefault(i => i.ParameterID.Equals(this._viewModel.Model.ParameterID.ToString())) : null;

                        // Cached matches go in first and fetched rows are appended after them, so
                        // cached rows keep their place at the top.
                        ObservableCollection<DataColumnDisplayDefaultValue> searchDatacolumnParameterDisplay = new ObservableCollection<DataColumnDisplayDefaultValue>();
                        // Filter with _viewModel.Model.AllDataColumnParameterDisplay
                        if (requiredSource.Count() > 0)
                        {
                            foreach (DataColumnDisplayDefaultValue datacolumn in _viewModel.Model.AllDataColumnParameterDisplay)
                            {
                                if (requiredSource.Any(i => i.Equals(datacolumn.ValueParameter)))
                                {
                                    searchDatacolumnParameterDisplay.Add(datacolumn);
                                }
                            }
                        }

                        if (searchData.Rows.Count > 0)
                        {
                            foreach (DataRow datarow in searchData.Rows)
                            {
                                DataColumnDisplayDefaultValue displayitem = new DataColumnDisplayDefaultValue();
                                if (DataEngine.ConnectionType == ConnectionProviderType.WebSource)
                                {
                                    // Web results hold only the value column, so the display text
                                    // comes from the first column.
                                    displayitem.DisplayParameter = displayitem.OriginDisplayParameter = datarow.ItemArray[0].ToString().Replace(Environment.NewLine, " ");
                                }
                                else
                                {
                                    // Relational results with two columns take the display text
                                    // from the second column, and otherwise from the first.
                                    displayitem.DisplayParameter = displayitem.OriginDisplayParameter = datarow.Table.Columns.Count == 2 ? datarow.ItemArray[1].ToString().Replace(Environment.NewLine, " ") : datarow.ItemArray[0].ToString().Replace(Environment.NewLine, " ");
                                }

                                // Date-time columns are reformatted through ModifiedInputDateValue
                                // so they match the format used for the cached rows.
                                if (_viewModel.Model.SelectedDisplayMember?.DataType == ColumnType.DateTime.ToString())
                                {
                                    var parameterValue = DynamicParameterViewModel.ModifiedInputDateValue(string.Empty, displayitem.DisplayParameter);
                                    displayitem.DisplayParameter = displayitem.OriginDisplayParameter = parameterValue;
                                }
                                displayitem.ValueParameter = datarow.ItemArray[0].ToString().Replace(Environment.NewLine, " ");
                                if (_viewModel.Model.SelectedValueMember.DataType == ColumnType.DateTime.ToString())
                                {
                                    var parameterValue = DynamicParameterViewModel.ModifiedInputDateValue(string.Empty, displayitem.ValueParameter);
                                    displayitem.ValueParameter = parameterValue;
                                }

                                // Null and blank values are replaced with "(Null)" and "(Blanks)".
                                // This happens after the date conversion, so these markers take
                                // precedence.
                                if (datarow.ItemArray[0] is DBNull || datarow.ItemArray[0] == null)
                                {
                                    displayitem.ValueParameter = "(Null)";
                                }
                                else if (string.IsNullOrWhiteSpace(datarow.ItemArray[0].ToString()))
                                {
                                    displayitem.ValueParameter = "(Blanks)";
                                }
                                if (DataEngine.ConnectionType != ConnectionProviderType.WebSource)
                                {
                                    // Display markers are applied only for relational results that
                                    // have a second column and a real display member whose caption
                                    // is not "(None)".
                                    if (_viewModel.Model.SelectedDisplayMember != null && _viewModel.Model.SelectedDisplayMember.Caption != "(None)" && datarow.Table.Columns.Count != 1)
                                    {
                                        if (datarow.ItemArray[1] is DBNull || datarow.ItemArray[1] == null)
                                        {
                                            displayitem.DisplayParameter = displayitem.OriginDisplayParameter = "(Null)";
                                        }
                                        else if (string.IsNullOrWhiteSpace(datarow.ItemArray[1].ToString()))
                                        {
                                            displayitem.DisplayParameter = displayitem.OriginDisplayParameter = "(Blanks)";
                                        }
                                    }
                                }

                                // A display name that the user assigned for a value replaces the
                                // fetched text. Rows are matched by value, and
                                // OriginDisplayParameter keeps the fetched text.
                                if (dynamicParameters != null && dynamicParameters.DisplayAndValueMembers != null && dynamicParameters.DisplayAndValueMembers.ValueWithDisplayMember.Count > 0)
                                {
                                    var assignedDisplayMember = dynamicParameters.DisplayAndValueMembers.ValueWithDisplayMember.FirstOrDefault(i => i.ValueMember.Equals(displayitem.ValueParameter));
                                    if (assignedDisplayMember != null && assignedDisplayMember.DisplayMember != null)
                                    {
                                        displayitem.DisplayParameter = assignedDisplayMember.DisplayMember;
                                    }
                                }

                                searchDatacolumnParameterDisplay.Add(displayitem);
                            }
                        }

                        ObservableCollection<string> displayValueCollection = new ObservableCollection<string>();
                        // From here on the grid shows the search results rather than the cached
                        // page.
                        _viewModel.Model.DataColumnParameterDisplay = searchDatacolumnParameterDisplay;
                        searchDatacolumnParameterDisplay.ForEach(i =>
                        {
                            displayValueCollection.Add(i.DisplayParameter.Replace(Environment.NewLine, " "));
                            // Remembered selections stored as values are swapped for their display
                            // texts, so they can be compared with the display strings below.
                            if (_viewModel.Model.prevSelectedItems.Any(previtem => previtem.Equals(i.ValueParameter)))
                            {
                                _viewModel.Model.prevSelectedItems.Remove(i.ValueParameter);
                                _viewModel.Model.prevSelectedItems.Add(i.DisplayParameter);
                            }
                        });

                        //Added extra code to maintain the selection in the dropdown if it shares default option

                        List<string> existingOptions = new List<string>();
                        // With a serialized selection, only the display texts already chosen
                        // before are re-added to the drop-down's selection. Otherwise the display
                        // texts not among the remembered items are added.
                        if (_viewModel.Model.IsSelectedItemsSerialized && _viewModel.Model.prevSelectedItems.Count > 0)
                        {
                            existingOptions = displayValueCollection.Intersect(_viewModel.Model.prevSelectedItems).ToList();
                        }
                        else if (_viewModel.Model.prevSelectedItems.Count > 0)
                        {
                            existingOptions = displayValueCollection.Except(_viewModel.Model.prevSelectedItems).ToList();
                        }
                        DisplayCollection.SelectedItems.AddRange(existingOptions);

                        // Data Column Parameter Display is updated with the existing values
                        foreach (DataColumnDisplayDefaultValue datacolumn in searchDatacolumnParameterDisplay)
                        {
                            // Fetched rows whose value is not yet cached are added to the cache
                            // and the multi-select source, and they are removed from the
                            // remembered selections. Rows already cached are skipped, so values
                            // are not duplicated.
                            if (!_viewModel.Model.AllDataColumnParameterDisplay.Any(i => i.ValueParameter.Equals(datacolumn.ValueParameter)))
                            {
                                _viewModel.Model.AllDataColumnParameterDisplay.Add(datacolumn);
                                _viewModel.Model.MultipleSelectionItemsSource.Add(datacolumn.DisplayParameter);
                                if (_viewModel.Model.prevSelectedItems.Contains(datacolumn.DisplayParameter))
                                {
                                    _viewModel.Model.prevSelectedItems.Remove(datacolumn.DisplayParameter);
                                }
                            }
                        }
                    }
                    else
                    {
                        // At least 2000 cached values match, so the grid is filled from the cache
                        // alone without querying the data engine.
                        ObservableCollection<DataColumnDisplayDefaultValue> textFilteredCollection = new ObservableCollection<DataColumnDisplayDefaultValue>();
                        // Filter with _viewModel.Model.AllDataColumnParameterDisplay
                        foreach (DataColumnDisplayDefaultValue datacolumn in _viewModel.Model.AllDataColumnParameterDisplay)
                        {
                            if (requiredSource.Any(i => i.Equals(datacolumn.ValueParameter)))
                            {
                                textFilteredCollection.Add(datacolumn);
                            }
                        }
                        _viewModel.Model.DataColumnParameterDisplay = new ObservableCollection<DataColumnDisplayDefaultValue>(textFilteredCollection);
                    }
                    // A new List instance is assigned so that bindings on
                    // MultipleSelectionItemsSource receive the items added during the search.
                    _viewModel.Model.MultipleSelectionItemsSource = new List<string>(_viewModel.Model.MultipleSelectionItemsSource);
                }
            }
        }

        /// <summary>
        /// A search runs only on Enter, and it is awaited so its exceptions surface in this
        /// handler.
        /// </summary>
        private async void txtSearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                await SearchTextInDatabase(sender);
            }
        }

        /// <summary>
        /// Handles a change of data source. In data column mode it rebuilds the list of columns
        /// offered for the value and display members from the selected connection's schema. It then
        /// regenerates column information on a real change, or while editing when both member lists
        /// are empty.
        /// </summary>
        private async void DatasourceCollection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var removed = e.RemovedItems;

            if (this.ViewModel.Model.SelectedModeType == ParameterMode.DataColumn)
            {
                if (this.ViewModel.Model.SchemaInfoCollection != null)
                {
                    // Cleared first so that columns from the previously selected source do not
                    // remain.
                    this.ViewModel.Model.SchemaInfoCollection.Clear();
                }
                foreach (KeyValuePair<string, RelationalConnectionProperties> item in DataSourceWizardViewModel.RdbDictionary)
                {
                    // Iterate relational connection and look for matching details with the selection
                    if (this.ViewModel.Model.SelectedDataSource != null && item.Key.Equals(this.ViewModel.Model.SelectedDataSource))
                    {
                        // The filter keeps selected columns and, as a side effect, sets IsSelected
                        // to false on any column whose data type is "Byte[]". Those columns are
                        // left out here and stay deselected in the shared schema.
                        foreach (var schemaInfo in item.Value.SchemaDetails)
                        {
                            // Based on the parent selected status the child values are collected in a collection
                            var deepCopy = schemaInfo.SchemaInfoCollection.Where(i => i.IsSelected && (i.IsSelected = i.DataType != "Byte[]")).Select(j =>
                            {
                                return j;

                            });
                            foreach (var subCollectionItem in deepCopy)
                            {
                                // A column that has children contributes its children instead of
                                // itself, so only leaf columns are offered.
                                if (subCollectionItem.SchemaInfoCollection.Count > 0)
                                {
                                    // if the subcollection collection child has the same caption then move to subcollection(for self mode support)
                                    subCollectionItem.SchemaInfoCollection.ForEach(subchildItem => this.ViewModel.Model.SchemaInfoCollection.Add(subchildItem));
                                }
                                else
                                {
                                    this.ViewModel.Model.SchemaInfoCollection.Add(subCollectionItem);
                                }
                            }
                        }
                    }
                }
            }
            if (this.ViewModel.Model.SelectedDataSource != null)
            {
                // A real change triggers regeneration. Example: while editing an existing
                // parameter, with nothing removed and both member lists empty, GenerateColumnInfo
                // still runs to fill them.
                if (removed.Count > 0 || (this.ViewModel.EnableDeleteButton && this.ViewModel.Model.ValueMemberCollection?.Count == 0 && this.ViewModel.Model.DisplayMemberCollection?.Count == 0))
                {
                    await this.ViewModel.GenerateColumnInfo();
                }
            }
        }
        #endregion Methods
    }
}
