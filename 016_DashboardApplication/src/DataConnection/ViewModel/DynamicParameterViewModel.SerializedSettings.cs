/*
 * Converts the parameter editor's DynamicParameterModel into a DashboardParameter for saving,
 * copies a model into a fresh editing model, and drives the Save/Update buttons and unsaved-change
 * prompts. SerializedSettings branches on the parameter mode. For data-source parameters,
 * FillDefaultValueCollectionForDataColumn turns selected row indexes into values, and
 * SetDefaultValueCollection then picks which values to store. SerializedSettings and
 * ParametersModified both write back into the model they receive, filling empty default
 * collections and setting selection flags. Date defaults are reduced to a yyyy-MM-dd string, as
 * ModifiedInputDateValue does.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DashboardApplication.CustomControls;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.UserControls;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Syncfusion.DashboardDesigner.Security.Model;
using DashboardApplication.ViewModel;
using System.Windows.Controls;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DynamicParameterViewModel : ViewModelBase
    {
        /// <summary>
        /// To save a Parameter Property in Serializer class format
        /// </summary>
        /// <param name="SaveParameterProperties">Parameter Properties is saved</param>
        /// <returns>Returns a DashboardParameter</returns>
        private DashboardParameter SerializedSettings(DynamicParameterModel SaveParameterProperties)
        {
            // Values and the display/value member list are created up front so the mode branches
            // below can add to them without null checks; fields every mode shares are copied
            // before branching.
            DashboardParameter DynamicQueryparameter = new DashboardParameter();
            DynamicQueryparameter.Values = new DashboardParameters.ValueItem();
            DynamicQueryparameter.DisplayAndValueMembers = new DashboardParameters.DataSourceValueItem();
            DynamicQueryparameter.DisplayAndValueMembers.ValueWithDisplayMember = new Collection<DashboardParameters.DisplayValueMember>();
            DynamicQueryparameter.ParameterID = SaveParameterProperties.ParameterID.ToString();
            DynamicQueryparameter.ParameterName = SaveParameterProperties.ParameterName;
            DynamicQueryparameter.DataType = SaveParameterProperties.SelectedDataType;
            DynamicQueryparameter.Mode = SaveParameterProperties.SelectedModeType;
            DynamicQueryparameter.DataSource = SaveParameterProperties.SelectedDataSource;
            DynamicQueryparameter.ParameterListProvided = SaveParameterProperties.StaticListValue;
            DynamicQueryparameter.CurrentUserDetail = SaveParameterProperties.CurrentUserDetail;
            // Only one of the three mode branches runs; any other mode leaves DefaultValue and
            // both collections at their initial state, apart from the current-user override
            // further down.
            if (DynamicQueryparameter.Mode == ParameterMode.SingleValue)
            {
                if (SaveParameterProperties.SelectedDataType == DashboardParameterDataType.Date)
                {
                    DateTime selectedDate;
                    // A parseable default is cut to its date part and written back onto the model
                    // as yyyy-MM-dd, so the time of day is dropped; empty or unparseable text is
                    // kept as typed and still reaches DefaultValue below.
                    if (!string.IsNullOrEmpty(SaveParameterProperties.DisplayDefaultValue) && DateTime.TryParse(SaveParameterProperties.DisplayDefaultValue, out selectedDate))
                    {
                        DateTime anchorDate = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day);
                        SaveParameterProperties.DisplayDefaultValue = anchorDate.ToString("yyyy-MM-dd", CultureInfo.CurrentCulture);
                    }
                }
                else if (SaveParameterProperties.SelectedDataType == DashboardParameterDataType.DateRange)
                {
                    DynamicQueryparameter.IsEnableDateRange = SaveParameterProperties.IsEnableRange;
                    // The range dates are stored without their time of day.
                    DynamicQueryparameter.RangeStartDate = SaveParameterProperties.RangeStartDate.Date;
                    DynamicQueryparameter.RangeEndDate = SaveParameterProperties.RangeEndDate.Date;
                    // Relative date items are copied only when the schema info carries them;
                    // otherwise RelativeDateItems stays as the new parameter was constructed.
                    if (SaveParameterProperties.ParameterSchemaInfo != null &&
                        SaveParameterProperties.ParameterSchemaInfo.RelativeDateItems != null)
                    {
                        DynamicQueryparameter.RelativeDateItems = SaveParameterProperties.ParameterSchemaInfo.RelativeDateItems;
                    }

                    DynamicQueryparameter.SelectedRelativeDate = SaveParameterProperties.SelectedDateRange;
                    DynamicQueryparameter.IsCustomDateRange = SaveParameterProperties.IsCustomDateRange;
                    // A date range has no single default: clearing DisplayDefaultValue on the
                    // model makes DefaultValue null below, and the range is carried by the start
                    // and end dates and the selected relative date instead.
                    SaveParameterProperties.DisplayDefaultValue = null;
                }

                // For Integer, String and Boolean single values the model's display default is
                // stored unchanged.
                DynamicQueryparameter.DefaultValue = SaveParameterProperties.DisplayDefaultValue;
            }
            else if (DynamicQueryparameter.Mode == ParameterMode.List)
            {
                // ToList makes a separate list, so later edits to the model's ValueCollection do
                // not reach the saved values; a null collection is stored as null.
                DynamicQueryparameter.Values.Value = SaveParameterProperties.ValueCollection != null ? SaveParameterProperties.ValueCollection.ToList<string>() : null;
                // When the list has values but no default was chosen, every value becomes a
                // default and this is written back onto the model; the check expects
                // DisplayDefaultValueCollection to be non-null whenever ValueCollection has items.
                if (SaveParameterProperties.ValueCollection != null && SaveParameterProperties.ValueCollection.Count > 0 && SaveParameterProperties.DisplayDefaultValueCollection.Count == 0)
                {
                    SaveParameterProperties.DisplayDefaultValueCollection = SaveParameterProperties.ValueCollection.ToList<string>();
                }

                DynamicQueryparameter.DefaultValueCollection = SaveParameterProperties.DisplayDefaultValueCollection;
            }
            else if (DynamicQueryparameter.Mode == ParameterMode.DataSource)
            {
                // Sort directions are copied even when no display or value member is selected.
                DynamicQueryparameter.DisplayMemberSorting = SaveParameterProperties.DisplayMemberSortDirection;
                DynamicQueryparameter.ValueMemberSorting = SaveParameterProperties.ValueMemberSortDirection;
                // Captions are stored only when both members are selected; with either missing,
                // DisplayMember and ValueMember stay unset.
                if (SaveParameterProperties.SelectedDisplayMember != null &&
                    SaveParameterProperties.SelectedValueMember != null)
                {
                    DynamicQueryparameter.DisplayMember = SaveParameterProperties.SelectedDisplayMember.Caption;
                    DynamicQueryparameter.ValueMember = SaveParameterProperties.SelectedValueMember.Caption;
                }

                DashboardParameters.DisplayValueMember displayValueMember;
                if (SaveParameterProperties.AllDataColumnParameterDisplay != null)
                {
                    // Each row becomes a value/display pair, with DisplayMember null when the
                    // display text equals the value. For value A, origin display A and display
                    // Alpha the pair (A, Alpha) is kept, while a row whose display still equals
                    // its origin is dropped.
                    foreach (DataColumnDisplayDefaultValue item in SaveParameterProperties.AllDataColumnParameterDisplay)
                    {
                        displayValueMember = new DashboardParameters.DisplayValueMember();
                        displayValueMember.ValueMember = item.ValueParameter;
                        if (item.ValueParameter != item.DisplayParameter)
                        {
                            displayValueMember.DisplayMember = item.DisplayParameter;
                        }
                        else
                        {
                            displayValueMember.DisplayMember = null;
                        }    

                        // DisplayParameter has to be non-null here because Equals is called on it.
                        if (!item.DisplayParameter.Equals(item.OriginDisplayParameter))
                        {
                        DynamicQueryparameter.DisplayAndValueMembers.ValueWithDisplayMember.Add(displayValueMember);
                    }
                }
                }

                // Selected row indexes become their value strings; if the model has no defaults
                // yet, those selected values become its defaults.
                var displayOnlyValuemembers = FillDefaultValueCollectionForDataColumn(SaveParameterProperties);
                if (displayOnlyValuemembers.Count > 0 && SaveParameterProperties.DisplayDefaultValueCollection.Count == 0)
                {
                    SaveParameterProperties.DisplayDefaultValueCollection = displayOnlyValuemembers;
                }
                // This only ever sets the flag to true; a true already on the model is kept even
                // when the counts differ.
                if (SaveParameterProperties.MultipleSelectionItemsSource.Count == SaveParameterProperties.MultiSelectionSelectedIndexes.Count)
                {
                    SaveParameterProperties.IsSelectedItemsSerialized = true;
                }
                // All items count as selected when the number of selected indexes equals the
                // number of rows, for example 5 rows and 5 indexes; unlike the flag above, this
                // one is recomputed on every save.
                if (SaveParameterProperties.AllDataColumnParameterDisplay.Count == SaveParameterProperties.MultiSelectionSelectedIndexes.Count)
                {
                    SaveParameterProperties.IsAllItemsSelected = true;
                }
                else
                {
                    SaveParameterProperties.IsAllItemsSelected = false;
                }

                // SetDefaultValueCollection replaces DefaultValueCollection with either the
                // selected or the unselected values, and the model's prevSelectedItems are then
                // appended to whichever list it chose.
                SetDefaultValueCollection(SaveParameterProperties, DynamicQueryparameter, displayOnlyValuemembers);
                DynamicQueryparameter.DefaultValueCollection.AddRange(SaveParameterProperties.prevSelectedItems);
                DynamicQueryparameter.IsSelectedItemSerialized = SaveParameterProperties.IsSelectedItemsSerialized;
                DynamicQueryparameter.IsAllItemsSelected = SaveParameterProperties.IsAllItemsSelected;
            }

            // IsShowPrompt is copied for every mode.
            DynamicQueryparameter.IsShowPrompt = SaveParameterProperties.IsShowPrompt;
               
                // The current-user choice runs after the mode branches, so EMail, FullName or
                // UserName overwrites any default set above. With no main window or no current
                // user the default becomes an empty string, and any other CurrentUserDetail value
                // leaves it as is.
                UserInformation currentUserInformation = mainwindow != null ? mainwindow.UserManager.CurrentUser : null;
                switch (DynamicQueryparameter.CurrentUserDetail)
                {
                    case CurrentUserType.EMail:
                        DynamicQueryparameter.DefaultValue = (currentUserInformation != null) ? currentUserInformation.Email : string.Empty;
                        break;
                    case CurrentUserType.FullName:
                        DynamicQueryparameter.DefaultValue = (currentUserInformation != null) ? currentUserInformation.FullName : string.Empty;
                        break;
                    case CurrentUserType.UserName:
                        DynamicQueryparameter.DefaultValue = (currentUserInformation != null) ? currentUserInformation.UserName : string.Empty;
                        break;
                }
            
            DynamicQueryparameter.IsFilterApplied = SaveParameterProperties.IsFilterChecked;
            return DynamicQueryparameter;
        }

        /// <summary>
        /// Used to set the default value collection.
        /// </summary>
        /// <param name="SaveParameterProperties">save parameter model</param>
        /// <param name="DynamicQueryparameter">dashboard parameter</param>
        /// <param name="displayOnlyValuemembers">display value member</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void SetDefaultValueCollection(DynamicParameterModel SaveParameterProperties, DashboardParameter DynamicQueryparameter, List<string> displayOnlyValuemembers)
        {
            // When the selection is marked as serialized, the selected values themselves are
            // stored and the unselected ones are never computed.
            if (SaveParameterProperties.IsSelectedItemsSerialized)
            {
                DynamicQueryparameter.DefaultValueCollection = displayOnlyValuemembers;
                return;
            }

            // Otherwise the stored defaults are the values of all rows that are not selected: rows
            // A, B, C with B selected give [A, C]. Matching is by string equality, so every row
            // whose value equals a selected value is left out, duplicates included.
            var ValueOnlyValueMember = new List<string>();
            foreach (var item in SaveParameterProperties.AllDataColumnParameterDisplay)
            {
                if (!displayOnlyValuemembers.Any(i => i.Equals(item.ValueParameter)))
                {
                    ValueOnlyValueMember.Add(item.ValueParameter);
                }
            }

            DynamicQueryparameter.DefaultValueCollection = ValueOnlyValueMember;
        }

        /// <summary>
        /// Get the default value collection
        /// </summary>
        /// <param name="SaveParameterProperties">Save parameter model</param>
        /// <returns>return the lits default value </returns>
        public static List<string> FillDefaultValueCollectionForDataColumn(DynamicParameterModel SaveParameterProperties)
        {
            // Indexes are read in their stored order, so indexes [2, 0] over rows A, B, C give [C,
            // A]. A null or empty index list or row list yields an empty list rather than null,
            // which SerializedSettings relies on when it reads Count.
            var displayOnlyValuemembers = new List<string>();
            if (SaveParameterProperties.MultiSelectionSelectedIndexes?.Count > 0)
            {
                if (SaveParameterProperties.AllDataColumnParameterDisplay?.Count > 0)
                {
                    SaveParameterProperties.MultiSelectionSelectedIndexes.ForEach((index) =>
                    {
                        displayOnlyValuemembers.Add(SaveParameterProperties.AllDataColumnParameterDisplay[index].ValueParameter);
                    });
                }
            }

            return displayOnlyValuemembers;
        }

        /// <summary>
        /// To get or set the DynamicParameterProperty
        /// </summary>
        /// <param name="Selectedparameter">Dashboard Parameter Model</param>
        /// <returns>Returns a new Dashboard Parameter Properties</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public DynamicParameterModel ParametersModified(DynamicParameterModel Selectedparameter)
        {
            // A new model is filled rather than reusing the argument. Shared fields are copied
            // first, then only the fields of the selected mode and data type, so fields of other
            // modes keep the new model's defaults.
            DynamicParameterModel DynamicParameterProperty = new DynamicParameterModel();
            DynamicParameterProperty.EnableSaveButton = Selectedparameter.EnableSaveButton;
            DynamicParameterProperty.UpdateButtonVisibility = Selectedparameter.UpdateButtonVisibility;
            DynamicParameterProperty.ParameterID = Selectedparameter.ParameterID;
            DynamicParameterProperty.ParameterName = Selectedparameter.ParameterName;
            DynamicParameterProperty.DataTypes = Selectedparameter.DataTypes;
            DynamicParameterProperty.ModeTypes = Selectedparameter.ModeTypes;
            DynamicParameterProperty.IsShowPrompt = Selectedparameter.IsShowPrompt;

            DynamicParameterProperty.SelectedDataType = Selectedparameter.SelectedDataType;
            DynamicParameterProperty.SelectedModeType = Selectedparameter.SelectedModeType;
            DynamicParameterProperty.SelectedDataColumnDisplayValue = Selectedparameter.SelectedDataColumnDisplayValue;
            DynamicParameterProperty.ModesForBooleanDataTypeCollection = Selectedparameter.ModesForBooleanDataTypeCollection;
            DynamicParameterProperty.ModesForOtherDataTypeCollection = Selectedparameter.ModesForOtherDataTypeCollection;
            DynamicParameterProperty.WithBooleanCollection = Selectedparameter.WithBooleanCollection;
            DynamicParameterProperty.WithOutBooleanCollection = Selectedparameter.WithOutBooleanCollection;
            DynamicParameterProperty.DefaultDataType = Selectedparameter.DefaultDataType;
            DynamicParameterProperty.DefaultModeType = Selectedparameter.DefaultModeType;

            if (DynamicParameterProperty.SelectedModeType == ParameterMode.SingleValue)
            {
                // Integer and String single values copy the display default as is; the other
                // single-value types derive it below.
                if (DynamicParameterProperty.SelectedDataType == DashboardParameterDataType.Integer || DynamicParameterProperty.SelectedDataType == DashboardParameterDataType.String)
                {
                    DynamicParameterProperty.DisplayDefaultValue = Selectedparameter.DisplayDefaultValue;
                }
                else if (DynamicParameterProperty.SelectedDataType == DashboardParameterDataType.Date)
                {
                    DynamicParameterProperty.AnchorDate = Selectedparameter.AnchorDate;
                    string anchorDateValue = string.Empty;
                    // The anchor date is turned into text and normalized to yyyy-MM-dd; if that
                    // text does not parse as a date, the empty string passed in comes back and
                    // becomes the display default.
                    string inputValue = DynamicParameterProperty.AnchorDate.ToString();
                    anchorDateValue = DynamicParameterViewModel.ModifiedInputDateValue(anchorDateValue, inputValue);
                    DynamicParameterProperty.DisplayDefaultValue = anchorDateValue;
                }
                else if (DynamicParameterProperty.SelectedDataType == DashboardParameterDataType.DateRange)
                {
                    DynamicParameterProperty.SelectedDateRange = Selectedparameter.SelectedDateRange;
                    DynamicParameterProperty.IsEnableRange = Selectedparameter.IsEnableRange;
                    DynamicParameterProperty.IsCustomDateRange = Selectedparameter.IsCustomDateRange;
                    DynamicParameterProperty.RangeStartDate = Selectedparameter.RangeStartDate;
                    DynamicParameterProperty.RangeEndDate = Selectedparameter.RangeEndDate;
                    DynamicParameterProperty.RelativeDateItems = Selectedparameter.RelativeDateItems;
                    DynamicParameterProperty.ParameterSchemaInfo = Selectedparameter.ParameterSchemaInfo;
                }
                else if (DynamicParameterProperty.SelectedDataType == DashboardParameterDataType.Boolean)
                {
                    DynamicParameterProperty.BoolValueCollection = Selectedparameter.BoolValueCollection;
                    DynamicParameterProperty.SelectedBoolItem = Selectedparameter.SelectedBoolItem;
                    // A Boolean single value uses the selected item as its display default.
                    DynamicParameterProperty.DisplayDefaultValue = DynamicParameterProperty.SelectedBoolItem;
                }
            }

            if (DynamicParameterProperty.SelectedModeType == ParameterMode.List)
            {
                DynamicParameterProperty.ValueCollection = Selectedparameter.ValueCollection;
                // As in SerializedSettings, an empty default list is filled with all list values,
                // and the write goes onto the source model, so the copies made below already
                // contain them.
                if (Selectedparameter.ValueCollection.Count > 0 && Selectedparameter.DisplayDefaultValueCollection.Count == 0)
                {
                    Selectedparameter.DisplayDefaultValueCollection = Selectedparameter.ValueCollection.ToList<string>();
                }

                // The single display default is filled only when exactly one default exists; zero
                // or several defaults leave it null.
                DynamicParameterProperty.DisplayDefaultValue = Selectedparameter.DisplayDefaultValueCollection != null && Selectedparameter.DisplayDefaultValueCollection.Count == 1 ? Selectedparameter.DisplayDefaultValueCollection.First() : null;
                DynamicParameterProperty.MultipleSelectionItemsSource = Selectedparameter.ValueCollection.ToList<string>();
                DynamicParameterProperty.DisplayDefaultValueCollection = Selectedparameter.DisplayDefaultValueCollection;
                if (Selectedparameter.ValueCollection.Count > 0 && Selectedparameter.DisplayDefaultValueCollection.Count == 0)
                {
                    DynamicParameterProperty.DisplayDefaultValueCollection = Selectedparameter.ValueCollection.ToList<string>();
                }

                // Each default is mapped to its position in ValueCollection, in the order of the
                // defaults; a default that is not in the list maps to -1.
                List<int> SelectedIndex = new List<int>();
                foreach (string defaultValueCollectionvalue in Selectedparameter.DisplayDefaultValueCollection)
                {
                    SelectedIndex.Add(DynamicParameterProperty.ValueCollection.IndexOf(defaultValueCollectionvalue));
                }

                DynamicParameterProperty.MultiSelectionSelectedIndexes = SelectedIndex;
            }

            if (DynamicParameterProperty.SelectedModeType == ParameterMode.DataSource)
            {
                DynamicParameterProperty.DataSourceCollection = Selectedparameter.DataSourceCollection;
                DynamicParameterProperty.SelectedDataSource = Selectedparameter.SelectedDataSource;
                DynamicParameterProperty.ValueMemberCollection = Selectedparameter.ValueMemberCollection;
                DynamicParameterProperty.SelectedValueMember = Selectedparameter.SelectedValueMember;
                DynamicParameterProperty.DisplayMemberCollection = Selectedparameter.DisplayMemberCollection;
                DynamicParameterProperty.SelectedDisplayMember = Selectedparameter.SelectedDisplayMember;
                DynamicParameterProperty.DataColumnParameterDisplay = Selectedparameter.DataColumnParameterDisplay;
                DynamicParameterProperty.AllDataColumnParameterDisplay = Selectedparameter.AllDataColumnParameterDisplay;
                DynamicParameterProperty.SelectedValueParameter = Selectedparameter.SelectedValueParameter;
                DynamicParameterProperty.DisplayValueCollection = Selectedparameter.DisplayValueCollection;
                DynamicParameterProperty.MultiSelectionSelectedIndexes = Selectedparameter.MultiSelectionSelectedIndexes;
                DynamicParameterProperty.SelectedDataColumnDisplayValueIndex = Selectedparameter.SelectedDataColumnDisplayValueIndex;
                DynamicParameterProperty.DisplayMemberSortDirection = Selectedparameter.DisplayMemberSortDirection;
                DynamicParameterProperty.ValueMemberSortDirection = Selectedparameter.ValueMemberSortDirection;
                // Member lists are rebuilt from the data source wizard's connections only when
                // both are absent; if either was copied above, both are kept as they are.
                if (DynamicParameterProperty.ValueMemberCollection == null
                    && DynamicParameterProperty.DisplayMemberCollection == null)
                {
                    Collection<SchemaInfo> ValueSchemaDetails = new Collection<SchemaInfo>();
                    Collection<SchemaInfo> displayMemberCollection = new Collection<SchemaInfo>();
                    foreach (KeyValuePair<string, RelationalConnectionProperties> rdbDictionary in DataSourceWizardViewModel.RdbDictionary)
                    {
                        // Only the connection whose key equals the selected data source name
                        // contributes columns.
                        if (DynamicParameterProperty.SelectedDataSource != null && rdbDictionary.Key.Equals(DynamicParameterProperty.SelectedDataSource))
                        {
                            foreach (SchemaInfo tab in rdbDictionary.Value.SchemaDetails)
                            {
                                // The where clause also writes IsSelected: a selected column whose
                                // DataType is Byte[] gets IsSelected set to false and is skipped,
                                // and that change stays on the schema entry. The query is lazy, so
                                // the write happens as the foreach below enumerates it.
                                var tabschemas = (from i in tab.SchemaInfoCollection where i.IsSelected == true && (i.IsSelected = i.DataType != "Byte[]") select i);
                                foreach (var column in tabschemas)
                                {
                                    // A column with child schema entries adds its children to the
                                    // value list when it matches the data type, and is not itself
                                    // offered as a display member.
                                    if (column.SchemaInfoCollection.Count > 0)
                                    {
                                        // For Value Column
                                        if (DynamicParameterProperty.SelectedDataType.Equals(DashboardParameterDataType.String) && column.DataType == ColumnType.String.ToString() || DynamicParameterProperty.SelectedDataType.Equals(DashboardParameterDataType.String) && column.CustomColumnType == FieldType.CalculatedField)
                                        {
                                            // Matching rules, shared with the else branch: String
                                            // takes string or calculated columns, Integer only
                                            // calculated fields, Date takes DateTime columns and
                                            // Boolean takes Boolean columns; && binds tighter than
                                            // ||, so the String test reads as two alternatives.
                                            column.SchemaInfoCollection.ForEach(i => ValueSchemaDetails.Add(i));
                                        }
                                        else if (DynamicParameterProperty.SelectedDataType.Equals(DashboardParameterDataType.Integer) && column.CustomColumnType == FieldType.CalculatedField)
                                        {
                                            column.SchemaInfoCollection.ForEach(i => ValueSchemaDetails.Add(i));
                                        }
                                        else if (DynamicParameterProperty.SelectedDataType.Equals(DashboardParameterDataType.Date) && column.DataType == ColumnType.DateTime.ToString())
                                        {
                                            column.SchemaInfoCollection.ForEach(i => ValueSchemaDetails.Add(i));
                                        }
                                        else if (DynamicParameterProperty.SelectedDataType.Equals(DashboardParameterDataType.Boolean) && column.DataType == ColumnType.Boolean.ToString())
                                        {
                                            column.SchemaInfoCollection.ForEach(i => ValueSchemaDetails.Add(i));
                                        }
                                    }
                                    else
                                    {
                                        // Every column without children becomes a display member
                                        // whatever its type; it is also a value member only when
                                        // it passes the same type rules.
                                        displayMemberCollection.Add(column);

                                        // For Value Column
                                        if (DynamicParameterProperty.SelectedDataType.Equals(DashboardParameterDataType.String) && column.DataType == ColumnType.String.ToString() || DynamicParameterProperty.SelectedDataType.Equals(DashboardParameterDataType.String) && column.CustomColumnType == FieldType.CalculatedField)
                                        {
                                            ValueSchemaDetails.Add(column);
                                        }
                                        else if (DynamicParameterProperty.SelectedDataType.Equals(DashboardParameterDataType.Integer) && column.CustomColumnType == FieldType.CalculatedField)
                                        {
                                            ValueSchemaDetails.Add(column);
                                        }
                                        else if (DynamicParameterProperty.SelectedDataType.Equals(DashboardParameterDataType.Date) && column.DataType == ColumnType.DateTime.ToString())
                                        {
                                            ValueSchemaDetails.Add(column);
                                        }
                                        else if (DynamicParameterProperty.SelectedDataType.Equals(DashboardParameterDataType.Boolean) && column.DataType == ColumnType.Boolean.ToString())
                                        {
                                            ValueSchemaDetails.Add(column);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    DynamicParameterProperty.DisplayMemberCollection = displayMemberCollection;
                    DynamicParameterProperty.ValueMemberCollection = ValueSchemaDetails;
                }

                // For data-source parameters the selectable items come from
                // DisplayValueCollection, and an empty default list on the source model is filled
                // with all of them, as in list mode.
                DynamicParameterProperty.MultipleSelectionItemsSource = Selectedparameter.DisplayValueCollection.ToList<string>();
                if (Selectedparameter.DisplayValueCollection.Count > 0 && Selectedparameter.DisplayDefaultValueCollection.Count == 0)
                {
                    Selectedparameter.DisplayDefaultValueCollection = Selectedparameter.DisplayValueCollection.ToList<string>();
                }

                DynamicParameterProperty.DisplayDefaultValue = Selectedparameter.DisplayDefaultValueCollection != null && Selectedparameter.DisplayDefaultValueCollection.Count == 1 ? Selectedparameter.DisplayDefaultValueCollection.First() : null;
                DynamicParameterProperty.DisplayDefaultValueCollection = Selectedparameter.DisplayDefaultValueCollection;
            }

            DynamicParameterProperty.IsFilterChecked = Selectedparameter.IsFilterChecked;
            DynamicParameterProperty.IsSelectedItemsSerialized = Selectedparameter.IsSelectedItemsSerialized;
            DynamicParameterProperty.IsAllItemsSelected = Selectedparameter.IsAllItemsSelected;
            DynamicParameterProperty.CurrentUserDetail = Selectedparameter.CurrentUserDetail;
            DynamicParameterProperty.SelectedDashboardParameterModel = new DynamicParameterModel();
            // The clone is taken after every field above is set, so
            // SelectedDashboardParameterModel holds a snapshot of the finished copy.
            DynamicParameterProperty.SelectedDashboardParameterModel = DynamicParameterProperty.Clone() as DynamicParameterModel;
            return DynamicParameterProperty;
        }

        /// <summary>
        /// To modified the Relative date Item input values like anchor date and range of dates
        /// </summary>
        /// <param name="resultValue">Result Value</param>
        /// <param name="InputValue">Input value of text box</param>
        /// <returns>Returns resultValue</returns>
        public static string ModifiedInputDateValue(string resultValue, string InputValue)
        {
            DateTime selectedDate;
            // DateTime.TryParse reads the input with the current culture. Only parseable input
            // replaces resultValue, with the time of day dropped and the date written as
            // yyyy-MM-dd; empty or unparseable input returns resultValue unchanged, so the caller
            // chooses the fallback.
            if (!string.IsNullOrEmpty(InputValue) && DateTime.TryParse(InputValue, out selectedDate))
            {
                DateTime anchorDate = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day);
                resultValue = anchorDate.ToString("yyyy-MM-dd", CultureInfo.CurrentCulture);
            }

            return resultValue;
        }

        /// <summary>
        ///  To perform the text column text change event.
        /// </summary>
        /// <param name="obj">cast the event arguement </param>
        private void TextColumnTextChange(object obj)
        {
            // In List mode nothing is re-evaluated while a list item is being added or when no
            // event argument is passed.
            if (Model.SelectedModeType == ParameterMode.List && (isListModeAddClick||obj == null))
            {
                return;
            }
            if (ParameterFields != null)
            {
                // Valid when a name is set and a default exists: a non-empty display default, or
                // outside List mode a non-null default collection even if empty. Failing those, a
                // Date type needs an AnchorDate; other types pass in DataSource mode with items,
                // as Boolean with a selected item, or as DateRange with a selected range.
                bool setcondition = ((!string.IsNullOrEmpty(Model.ParameterName) && (!string.IsNullOrEmpty(Model.DisplayDefaultValue) || (Model.SelectedModeType != ParameterMode.List && Model.DisplayDefaultValueCollection != null) || ((Model.SelectedDataType == DashboardParameterDataType.Date) ? (Model.AnchorDate != null) : ((Model.SelectedModeType == ParameterMode.DataSource) && (Model.MultipleSelectionItemsSource.Count > 0) ? true : ((Model.SelectedBoolItem != null && Model.SelectedDataType == DashboardParameterDataType.Boolean) ? true : ((Model.SelectedDataType == DashboardParameterDataType.DateRange) ? Model.SelectedDateRange != null : false)))))));
                // With delete enabled, no save pending and at least one parameter field, validity
                // together with an empty ErrorText shows the Update button.
                if (EnableDeleteButton && !Model.EnableSaveButton && ParameterFields.Count > 0)
                {
                    Model.UpdateButtonVisibility = setcondition && string.IsNullOrEmpty(Model.ErrorText) ? Visibility.Visible : Visibility.Collapsed;
                }

                // With neither save nor delete enabled and no add in progress, only the Update
                // button is toggled and the Save state is left untouched.
                if (!Model.EnableSaveButton && !EnableDeleteButton && !IsAddClick)
                {
                    Model.UpdateButtonVisibility = setcondition && string.IsNullOrEmpty(Model.ErrorText) ? Visibility.Visible : Visibility.Collapsed;
                    return;
                }

                // When delete is disabled, validity drives the Save button and Update is hidden,
                // so this path never shows both buttons at once.
                if (!EnableDeleteButton)
                {
                    Model.EnableSaveButton = setcondition && string.IsNullOrEmpty(Model.ErrorText);
                    Model.UpdateButtonVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// To perform the caption name KeyDown event..
        /// </summary>
        /// <param name="obj">cast the event arguement </param>
        private void CaptionNameKeyDown(object obj)
        {
            // The pattern test ignores null or non-keyboard arguments, leaving the event
            // untouched.
            if (obj as KeyEventArgs is KeyEventArgs key)
            {
                // Backspace, Delete, the Left and Right arrows and Ctrl+A always pass, so an
                // over-long caption can still be edited; && binds tighter than ||, so Control is
                // required only for A.
                if (key.Key == Key.Back || key.Key == Key.Delete || key.Key == Key.Left || key.Key == Key.Right || (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && key.Key == Key.A)
                {
                    return;
                }

                // Any other key is swallowed once the source TextBox holds 255 or more characters,
                // with an alert explaining the limit; at 254 characters one more key is still let
                // through.
                if ((key.Source as TextBox).Text.Length >= 255)
                {
                    key.Handled = true;
                    alertBoxService.Show(ResourceWrapper.ExpressionEditorCaptionNameAlertBoxMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                // Below the limit the key is explicitly left unhandled so the TextBox processes it
                // normally.
                key.Handled = false;
            }
        }

        /// <summary>
        /// To add empty parameter
        /// </summary>
        public void AddEmptyParameter()
        {
            // With no parameters yet, the editor is reset only when idle, meaning nothing to save
            // and Update hidden, and either delete is enabled or there are no parameter fields.
            if (DynamicParameterProperties.Count == 0 && Model != null)
            {
                if (!Model.EnableSaveButton && Model.UpdateButtonVisibility == Visibility.Collapsed && EnableDeleteButton ||
                         !Model.EnableSaveButton && Model.UpdateButtonVisibility == Visibility.Collapsed && !EnableDeleteButton && ParameterFields.Count < 1)
                {
                    UpdateInitialValues();
                }
            }
            else if (DynamicParameterProperties.Count > 0 && !Model.EnableSaveButton && Model.UpdateButtonVisibility == Visibility.Collapsed && EnableDeleteButton)
            {
                // When parameters exist and the idle editor has delete enabled, a brand-new model
                // replaces the current one before initial values are applied.
                Model = new DynamicParameterModel();
                Model.UpdateButtonVisibility = Visibility.Collapsed;
                UpdateInitialValues();
            }

            // Unsaved input triggers a Yes/No prompt, and EnableSaveButton is read again after the
            // dialog closes. On Yes the model is saved and the method runs again from the
            // resulting state.
            if (Model.EnableSaveButton)
            {
                if (AlertBox.Show(ResourceWrapper.DashboardParameterNotSavedParameterInfo, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes && Model.EnableSaveButton)
                {
                    this.SaveParameterAction(this.Model);
                    AddEmptyParameter();
                }
                else
                {
                    // On No the pending input is dropped: an empty parameter is added and the Save
                    // button is turned off.
                    this.AddEmptyDashboardParameter(DynamicParameterProperties);
                    Model.EnableSaveButton = false;
                }
            }
            else if (!Model.EnableSaveButton && Model.UpdateButtonVisibility == Visibility.Visible)
            {
                // Pending Update edits are prompted the same way; after updating, the method
                // recurses only once the Update button is hidden, so an update that leaves it
                // visible ends here without adding.
                if (AlertBox.Show(ResourceWrapper.DashboardParameterNotSavedParameterInfo, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes && Model.UpdateButtonVisibility == Visibility.Visible)
                {
                    this.UpdateDashboardParameter(Model, false);
                    if (Model.UpdateButtonVisibility != Visibility.Visible)
                    {
                        AddEmptyParameter();
                    }
                }
                else
                {
                    // On No, equal counts of DynamicParameterProperties and ParameterFields start
                    // a fresh model; otherwise the last field is selected and the Update button
                    // hidden.
                    if (DynamicParameterProperties.Count == ParameterFields.Count)
                    {
                        Model = new DynamicParameterModel();
                        Model.UpdateButtonVisibility = Visibility.Collapsed;
                        UpdateInitialValues();
                    }
                    else
                    {
                        SelectedDynamicParameter = ParameterFields.Last();
                        Model.UpdateButtonVisibility = Visibility.Collapsed;
                    }
                }
            }
        }
    }
}
