/*
 * Turns a saved DashboardParameter into a DynamicParameterModel by copying its identity, flags,
 * data type and mode, and filling the fixed option lists. It then branches on the mode. Literal
 * mode restores a single default for the data type. List mode restores the stored values and the
 * indexes of the defaults. DataColumn mode looks up the chosen data source in the static
 * DataSourceWizardViewModel.RdbDictionary, queries distinct value and display rows through its
 * RelationalEngine, and rebuilds selections and member lists. The method also writes back to
 * shared state: it may add to the input settings' DefaultValueCollection and resets IsSelected on
 * schema columns of that data source.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Linq;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.Server.Base.Encryption;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows;
using System.Windows.Input;
namespace DashboardApplication.ViewModel
{
    public partial class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Deserilize dynamic query parameters.
        /// </summary>
        /// <param name="DynamicparameterSettings">Specify the DynamicparameterSettings serilized data.</param>
        [SuppressMessage("Microsoft.Performance", "CA1822: Mark members as static")]
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal DynamicParameterModel DeserializeDynamicQueryParmetersFromSettings(DashboardParameter DynamicparameterSettings)
        {
            // The model starts empty. Each branch below fills only the properties its mode uses,
            // and the current-user switch and the snapshot at the end run for every mode.
            DynamicParameterModel ParameterModel = new DynamicParameterModel();
            ObservableCollection<string> DataSourceCollections = new ObservableCollection<string>();
            ObservableCollection<DataColumnDisplayDefaultValue> ValueDisplayCollection = new ObservableCollection<DataColumnDisplayDefaultValue>();
            ParameterModel.ValueCollection = new ObservableCollection<string>();
            ParameterModel.SelectedDataColumnParameterDisplay = new DataColumnDisplayDefaultValue();
            // new Guid(string) throws when the stored ID is null or not a valid GUID text, so a
            // malformed setting stops the whole load.
            ParameterModel.ParameterID = new Guid(DynamicparameterSettings.ParameterID);
            ParameterModel.ParameterName = DynamicparameterSettings.ParameterName;
            ParameterModel.IsFilterChecked = DynamicparameterSettings.IsFilterApplied;
            ParameterModel.IsShowPrompt = DynamicparameterSettings.IsShowPrompt;
            // This list has no Boolean or date-range entry, so it holds three types against the
            // five of the list below.
            ParameterModel.WithOutBooleanCollection = new ObservableCollection<string>() { ResourceWrapper.CustomViewContextMenuString, ResourceWrapper.CustomViewContextMenuDouble, ResourceWrapper.DashboardParmeterContextMenuDate};
            // The chained assignment makes DataTypes and WithBooleanCollection refer to the same
            // collection instance, so a change through one shows through the other.
            ParameterModel.DataTypes = ParameterModel.WithBooleanCollection = new ObservableCollection<string>() { ResourceWrapper.CustomViewContextMenuString, ResourceWrapper.CustomViewContextMenuDouble, ResourceWrapper.DashboardParmeterContextMenuDate, ResourceWrapper.CustomViewContextMenuBoolean, ResourceWrapper.DashboardParameterDateRange };
            ParameterModel.SelectedDataType = DynamicparameterSettings.DataType;
            // DefaultDataType and DefaultModeType keep the integer values of the loaded enums,
            // separate from the Selected properties, which can change later.
            ParameterModel.DefaultDataType = (int)DynamicparameterSettings.DataType;
            ParameterModel.DefaultModeType = (int)DynamicparameterSettings.Mode;
            // ModeTypes and ModesForOtherDataTypeCollection share one three-item instance. The
            // Boolean variant below drops the DataColumn mode.
            ParameterModel.ModeTypes = ParameterModel.ModesForOtherDataTypeCollection = new ObservableCollection<string>() { ResourceWrapper.DashboardParmeterContextMenuLitral, ResourceWrapper.DashboardParmeterContextMenuList, ResourceWrapper.DashboardParmeterContextMenuDataColumn };
            ParameterModel.ModesForBooleanDataTypeCollection = new ObservableCollection<string>() { ResourceWrapper.DashboardParmeterContextMenuLitral, ResourceWrapper.DashboardParmeterContextMenuList };
            ParameterModel.SelectedModeType = DynamicparameterSettings.Mode;
            ParameterModel.SelectedDataSource = DynamicparameterSettings.DataSource;
            // The mode picks one restore path. A mode that matches none of the three keeps only
            // the common fields set above.
            if (ParameterModel.SelectedModeType.Equals(ParameterMode.Litral))
            {
                // String and numeric literals keep their default as raw text, with no parsing.
                if (ParameterModel.SelectedDataType == DashboardParameterDataType.StringData || ParameterModel.SelectedDataType == DashboardParameterDataType.NumericData)
                {
                    ParameterModel.DisplayDefaultValue = DynamicparameterSettings.DefaultValue;
                }
                else if (ParameterModel.SelectedDataType == DashboardParameterDataType.DateData)
                {
                    // Convert.ToDateTime parses the stored text with the current culture. A null
                    // string gives DateTime.MinValue.
                    ParameterModel.AnchorDate = Convert.ToDateTime(DynamicparameterSettings.DefaultValue);
                }
                else if (ParameterModel.SelectedDataType == DashboardParameterDataType.BooleanData)
                {
                    // The stored default text becomes the selected item. It matches an entry of
                    // this two-item list only when it reads exactly "True" or "False".
                    ParameterModel.BoolValueCollection = new Collection<string> { "True", "False" };
                    ParameterModel.SelectedBoolItem = DynamicparameterSettings.DefaultValue.ToString();
                }
                else if (ParameterModel.SelectedDataType == DashboardParameterDataType.DateRange)
                {
                    // The stored custom start and end are loaded first. The relative-range step
                    // below may overwrite them.
                    ParameterModel.IsEnableRange = DynamicparameterSettings.IsEnableDateRange;
                    ParameterModel.RangeStartDate = Convert.ToDateTime(DynamicparameterSettings.RangeStartDate);
                    ParameterModel.RangeEndDate = Convert.ToDateTime(DynamicparameterSettings.RangeEndDate);
                    ParameterModel.RelativeDateItems = DynamicparameterSettings.RelativeDateItems;
                    ParameterModel.SelectedDateRange = ParameterModel.SelectedRelativedateRangeValue = DynamicparameterSettings.SelectedRelativeDate;
                    ParameterModel.IsCustomDateRange = DynamicparameterSettings.IsCustomDateRange;

                    // A schema entry, named after the parameter and given the built-in date
                    // format, is built only when the range is enabled. Otherwise
                    // ParameterSchemaInfo stays unset.
                    if (ParameterModel.IsEnableRange)
                    {
                        ParameterModel.ParameterSchemaInfo = new SchemaInfo();
                        ParameterModel.ParameterSchemaInfo.ColumnName = DynamicparameterSettings.ParameterName;
                        ParameterModel.ParameterSchemaInfo.DateTimeFormat = DateTimeFormat.BuiltInDateTimeFormat;
                        ParameterModel.ParameterSchemaInfo.RelativeDateItems = DynamicparameterSettings.RelativeDateItems;
                    }
                    // For a relative range, such as one picked from RelativeDateItems, the start
                    // and end are worked out again at load time through ExpressionEvaluator. The
                    // saved dates therefore matter only for custom ranges.
                    if (!ParameterModel.IsCustomDateRange)
                    {
                        DateRange range = ExpressionEvaluator.GetRelativeDateRanges(DynamicparameterSettings, ConnectionProviderType.HiveServer2);
                        ParameterModel.RangeStartDate = Convert.ToDateTime(range.Start);
                        ParameterModel.RangeEndDate = Convert.ToDateTime(range.End);
                        ParameterModel.IsCustomDateRange = false;
                    }
                }
            }
            else if (ParameterModel.SelectedModeType.Equals(ParameterMode.List))
            {
                // The stored values become the choices. MultipleSelectionItemsSource gets a
                // separate List copy made by ToList, and IndexOf works on that copy.
                ParameterModel.ValueCollection = DynamicparameterSettings.Values.Value.ToObservableCollection();
                ParameterModel.StaticListValue = DynamicparameterSettings.ParameterListProvided;
                ParameterModel.MultipleSelectionItemsSource = ParameterModel.ValueCollection.ToList();
                // A single DefaultValue is moved into an empty DefaultValueCollection. This
                // changes the passed-in settings object, so later readers of it see the one-item
                // collection.
                if (!string.IsNullOrEmpty(DynamicparameterSettings.DefaultValue) && DynamicparameterSettings.DefaultValueCollection != null && DynamicparameterSettings.DefaultValueCollection.Count == 0)
                {
                    DynamicparameterSettings.DefaultValueCollection.Add(DynamicparameterSettings.DefaultValue);
                }
                ParameterModel.DisplayDefaultValueCollection = DynamicparameterSettings.DefaultValueCollection;
                // Each default maps to its position among the values. For values [A, B, C] and
                // defaults [C, X], the indexes are [2, -1]. IndexOf returns -1 for a missing
                // value, and this branch keeps it.
                List<int> indexer = new List<int>();
                foreach (string item in DynamicparameterSettings.DefaultValueCollection)
                {
                    indexer.Add(ParameterModel.MultipleSelectionItemsSource.IndexOf(item));
                }
                ParameterModel.MultiSelectionSelectedIndexes = indexer;
            }
            else if (ParameterModel.SelectedModeType.Equals(ParameterMode.DataColumn))
            {
                // DataColumn mode restores sort directions, then finds the saved display and value
                // columns by caption in the data source schema.
                ParameterModel.DisplayMemberSortDirection = DynamicparameterSettings.DisplayMemberSorting;
                ParameterModel.ValueMemberSortDirection = DynamicparameterSettings.ValueMemberSorting;
                // These flags record whether the matched columns are selected in the schema. Both
                // must be true before any data is queried.
                bool isDisplayColumnChecked = false;
                bool isValueColumnChecked = false;
                if (ParameterModel.SelectedDataSource != null && DataSourceWizardViewModel.RdbDictionary.ContainsKey(ParameterModel.SelectedDataSource))
                {
                    foreach (var i in DataSourceWizardViewModel.RdbDictionary[ParameterModel.SelectedDataSource].SchemaDetails)
                    {
                        foreach (var item2 in i.SchemaInfoCollection)
                        {
                            // == also matches when both captions are null. When several schema
                            // groups hold the same caption, the last match visited wins.
                            if (item2.Caption == DynamicparameterSettings.DisplayMember || (DynamicparameterSettings.DisplayMember != null && item2.Caption.Equals(DynamicparameterSettings.DisplayMember)))
                            {
                                ParameterModel.SelectedDisplayMember = item2;
                                isDisplayColumnChecked = item2.IsSelected;
                            }
                            if (item2.Caption == DynamicparameterSettings.ValueMember || (DynamicparameterSettings.ValueMember != null && item2.Caption.Equals(DynamicparameterSettings.ValueMember)))
                            {
                                ParameterModel.SelectedValueMember = item2;
                                isValueColumnChecked = item2.IsSelected;
                            }
                        }
                    }
                }
                // DisplayValueCollection is created even when no query runs, so later code sees an
                // empty list rather than null.
                ParameterModel.DisplayValueCollection = new ObservableCollection<string>();
                // Rows are fetched only when the display-and-value mapping exists, both members
                // were found, and both columns are selected. Otherwise the model keeps no rows,
                // selections or data source list.
                if (DynamicparameterSettings.DisplayAndValueMembers != null && ParameterModel.SelectedValueMember != null && ParameterModel.SelectedDisplayMember != null && isDisplayColumnChecked && isValueColumnChecked)
                {
                    RelationalEngine dataEngine = DataSourceWizardViewModel.RdbDictionary.ContainsKey(ParameterModel.SelectedDataSource) ? DataSourceWizardViewModel.RdbDictionary[ParameterModel.SelectedDataSource].DataEngine : null;
                    // The selected members are cloned. The clones are the ones changed below and
                    // passed to the query.
                    SchemaInfo valueSchemaInfo = ParameterModel.SelectedValueMember.Clone() as SchemaInfo;
                    SchemaInfo displaySchema = ParameterModel.SelectedDisplayMember.Clone() as SchemaInfo;

                    // When value and display are the same column, the two query columns get
                    // different unique names so the result can hold both.
                    if (valueSchemaInfo.Caption == displaySchema.Caption)
                    {
                        valueSchemaInfo.UniqueColumnName = "DP_colum_0";
                        displaySchema.UniqueColumnName = "DP_colum_1";
                    }
                    // The value column is requested with no summary, and the display column as a
                    // Count measure.
                    displaySchema.SummaryType = SummaryType.Count;
                    displaySchema.CustomColumnType = FieldType.Measure;
                    valueSchemaInfo.SummaryType = SummaryType.None;
                    List<SchemaInfo> SchemaInfoCollections = new List<SchemaInfo>();
                    // For PostgreSQL the second entry is null, so only the value column is
                    // requested. Display text is then read from column 0 of each row.
                    if (dataEngine.ConnectionType == ConnectionProviderType.PostgreSQL)
                    {
                        SchemaInfoCollections = new List<SchemaInfo> { valueSchemaInfo, null };
                    }
                    else
                    {
                        SchemaInfoCollections = new List<SchemaInfo> { valueSchemaInfo, displaySchema };
                    }
                    if (dataEngine.ConnectionType == ConnectionProviderType.PostgreSQL)
                    {
                        SchemaInfoCollections.ForEach(i =>
                        {
                            i.SortDirection = SortDirection.None;
                        });
                    }
                    // tbl stays null when dataEngine is null, because ?. skips the call, or when
                    // the query throws. In both cases no rows are added, but the code below still
                    // runs on the empty collections.
                    DataTable tbl = null;
                    try
                    {
                        tbl = dataEngine?.GetDataFromMainSource(null, SchemaInfoCollections, null, 1, 2000);
                    }
                    catch (Exception ex)
                    {
                        // A failed query is shown to the user and not rethrown, so loading
                        // continues with no data rows.
                        AlertBox.Show(ex, MessageBoxImage.Error);
                    }
                    if (tbl != null)
                    {
                        foreach (var row in tbl.Rows)
                        {
                            DataColumnDisplayDefaultValue DataColumnCollection = new DataColumnDisplayDefaultValue();
                            if (dataEngine.ConnectionType == ConnectionProviderType.PostgreSQL)
                            {
                                // Line breaks in the text become spaces. With \r\n as the newline,
                                // "North\r\nEast" shows as "North East".
                                DataColumnCollection.OriginDisplayParameter = DataColumnCollection.DisplayParameter = (row as DataRow).ItemArray[0].ToString().Replace(Environment.NewLine, " ");
                            }
                            else
                            {
                                // With two result columns, column 1 holds the display text. With
                                // one column, the value column doubles as display.
                                DataColumnCollection.OriginDisplayParameter = DataColumnCollection.DisplayParameter = (row as DataRow).Table.Columns.Count == 2 ? (row as DataRow).ItemArray[1].ToString().Replace(Environment.NewLine, " ") : (row as DataRow).ItemArray[0].ToString().Replace(Environment.NewLine, " ");
                            }
                            // DateTime columns pass their text through ModifiedInputDateValue with
                            // an empty first argument, for both display and value.
                            if (ParameterModel.SelectedDisplayMember.DataType == ColumnType.DateTime.ToString())
                            {
                                DataColumnCollection.OriginDisplayParameter = DataColumnCollection.DisplayParameter = DynamicParameterViewModel.ModifiedInputDateValue(string.Empty, DataColumnCollection.DisplayParameter);
                            }
                            // Column 0 is always the value column, whatever the provider.
                            DataColumnCollection.ValueParameter = (row as DataRow).ItemArray[0].ToString().Replace(Environment.NewLine, " ");
                            if (ParameterModel.SelectedValueMember.DataType == ColumnType.DateTime.ToString())
                            {
                                DataColumnCollection.ValueParameter = DynamicParameterViewModel.ModifiedInputDateValue(string.Empty, DataColumnCollection.ValueParameter);
                            }
                            // Null and whitespace values are replaced by the markers "(Null)" and
                            // "(Blanks)". These replace any date reformatting done above, so a
                            // DBNull date value reads "(Null)".
                            if ((row as DataRow).ItemArray[0] is DBNull || (row as DataRow).ItemArray[0] == null)
                            {
                                DataColumnCollection.ValueParameter = "(Null)";
                            }
                            else if (string.IsNullOrWhiteSpace((row as DataRow).ItemArray[0].ToString()))
                            {
                                DataColumnCollection.ValueParameter = "(Blanks)";
                            }

                            // The display column gets the same markers only when it was queried as
                            // its own column: not PostgreSQL, a display member other than
                            // "(None)", and more than one result column.
                            if ((dataEngine.ConnectionType != ConnectionProviderType.PostgreSQL && ParameterModel.SelectedDisplayMember != null && ParameterModel.SelectedDisplayMember.Caption != "(None)" && (row as DataRow).Table.Columns.Count != 1))
                            {
                                if ((row as DataRow).ItemArray[1] is DBNull || (row as DataRow).ItemArray[1] == null)
                                {
                                    DataColumnCollection.OriginDisplayParameter = DataColumnCollection.DisplayParameter = "(Null)";
                                }
                                else if (string.IsNullOrWhiteSpace((row as DataRow).ItemArray[1].ToString()))
                                {
                                    DataColumnCollection.OriginDisplayParameter = DataColumnCollection.DisplayParameter = "(Blanks)";
                                }
                            }
                            // A saved display override is looked up by exact value. If value "42"
                            // was stored with display "Answer", DisplayParameter becomes "Answer"
                            // while OriginDisplayParameter keeps the queried text.
                            if (DynamicparameterSettings.DisplayAndValueMembers != null && DynamicparameterSettings.DisplayAndValueMembers.ValueWithDisplayMember.Count > 0)
                            {
                                var member = DynamicparameterSettings.DisplayAndValueMembers.ValueWithDisplayMember.FirstOrDefault(i => i.ValueMember.Equals(DataColumnCollection.ValueParameter));
                                if (member != null && member.DisplayMember != null)
                                {
                                    DataColumnCollection.DisplayParameter = member.DisplayMember;
                                }
                            }
                            // The two collections grow in step, so index i in
                            // DisplayValueCollection and in ValueDisplayCollection refers to the
                            // same row.
                            ParameterModel.DisplayValueCollection.Add(DataColumnCollection.DisplayParameter.Replace(Environment.NewLine, " "));
                            ValueDisplayCollection.Add(DataColumnCollection);

                        }
                    }
                    // The data source list holds every key in RdbDictionary, not only the selected
                    // one.
                    foreach (var keyValue in DataSourceWizardViewModel.RdbDictionary)
                    {
                        DataSourceCollections.Add(keyValue.Key);
                    }
                    ParameterModel.DataSourceCollection = DataSourceCollections;
                    ParameterModel.DataColumnParameterDisplay = ValueDisplayCollection;
                    // Both properties refer to the same collection instance, so filtering code
                    // that replaces one keeps the other as the full set.
                    ParameterModel.AllDataColumnParameterDisplay = ValueDisplayCollection;
                    // In this mode the selectable items are display texts, while list mode uses
                    // the raw values.
                    ParameterModel.MultipleSelectionItemsSource = ParameterModel.DisplayValueCollection.ToList();
                    // As in list mode, a lone DefaultValue is moved into the input settings' empty
                    // collection.
                    if (!string.IsNullOrEmpty(DynamicparameterSettings.DefaultValue) && DynamicparameterSettings.DefaultValueCollection != null && DynamicparameterSettings.DefaultValueCollection.Count == 0)
                    {
                        DynamicparameterSettings.DefaultValueCollection.Add(DynamicparameterSettings.DefaultValue);
                    }
                    // prevSelectedItems gets each default's display text when a fetched row has
                    // that exact value. Otherwise it gets the raw default.
                    DynamicparameterSettings.DefaultValueCollection.ForEach(defaultValue =>
                    {
                        DataColumnDisplayDefaultValue dp = ParameterModel.AllDataColumnParameterDisplay.FirstOrDefault(i => i.ValueParameter.Equals(defaultValue));
                        if (dp != null)
                        {
                            ParameterModel.prevSelectedItems.Add(dp.DisplayParameter);
                        }
                        else
                        {
                            ParameterModel.prevSelectedItems.Add(defaultValue);
                        }
                    });
                    ParameterModel.IsSelectedItemsSerialized = DynamicparameterSettings.IsSelectedItemSerialized;
                    ParameterModel.IsAllItemsSelected = DynamicparameterSettings.IsAllItemsSelected;
                    List<int> indexer = new List<int>();
                    // The two flags read DefaultValueCollection in opposite ways. Serialized, it
                    // lists the chosen values. Otherwise it lists the excluded values, and every
                    // row whose value is missing from it is selected. For rows A, B, C and
                    // defaults [B], the first gives [1] and the second gives [0, 2].
                    if (DynamicparameterSettings.IsSelectedItemSerialized)
                    {
                        foreach (string item in DynamicparameterSettings.DefaultValueCollection)
                        {
                            // The match needs the exact value, and the first matching row
                            // wins. Index -1 (no match) is
                            // dropped. An empty row list gives index 0.
                            int index = ValueDisplayCollection.Count > 0 ? ValueDisplayCollection.IndexOf(ValueDisplayCollection.Where(i => !string.IsNullOrEmpty(item) && i.ValueParameter.Equals(item)).FirstOrDefault()) : 0;
                            if (index >= 0)
                            {
                                indexer.Add(index);
                            }
                        }
                    }
                    else
                    {
                        // position follows the row index, so each added index points at the row
                        // being checked.
                        int position = 0;
                        foreach (var item in ValueDisplayCollection)
                        {
                            if (!DynamicparameterSettings.DefaultValueCollection.Any(i => i.Equals(item.ValueParameter)))
                            {
                                int index = ValueDisplayCollection.Count > 0 ? position : 0;
                                if (index < 0)
                                {
                                    position++;
                                    continue;
                                }
                                indexer.Add(index);
                            }
                            position++;
                        }
                    }
                    // Entries whose text matches a fetched item are removed, one occurrence per
                    // item. What stays are defaults that appear in none of the fetched rows.
                    foreach (var item in ParameterModel.MultipleSelectionItemsSource)
                    {
                        if (ParameterModel.prevSelectedItems.Contains(item))
                            ParameterModel.prevSelectedItems.Remove(item);
                    }
                    // The same indexer list is stored on the model and then turned into display
                    // texts below.
                    ParameterModel.MultiSelectionSelectedIndexes = indexer;

                    // Each index becomes its row's display text and is added to
                    // DisplayDefaultValueCollection. With no rows, the serialized path adds index
                    // 0, but the Count check here gives null and nothing is added.
                    foreach (int item in indexer)
                    {
                        string result = ValueDisplayCollection.Count > 0 ? ValueDisplayCollection[item].DisplayParameter : null;
                        if (result != null)
                            ParameterModel.DisplayDefaultValueCollection.Add(result);
                    }
                }

                ///Load dataschema to all
                if (ParameterModel.ValueMemberCollection == null && ParameterModel.DisplayMemberCollection == null)
                {
                    // Value and display member choices are built only when both collections are
                    // still null, from the selected data source only.
                    Collection<SchemaInfo> ValueSchemaDetails = new Collection<SchemaInfo>();
                    Collection<SchemaInfo> DisplaySchemaDetails = new Collection<SchemaInfo>();
                    foreach (var i in DataSourceWizardViewModel.RdbDictionary)
                    {
                        if (ParameterModel.SelectedDataSource != null && i.Key.Equals(ParameterModel.SelectedDataSource))
                        {
                            foreach (var item1 in i.Value.SchemaDetails)
                            {
                                // The filter changes shared state. Each selected column's
                                // IsSelected is overwritten with whether its DataType differs from
                                // "Byte[]". Byte-array columns are therefore deselected in
                                // RdbDictionary and skipped here.
                                foreach (var item in item1.SchemaInfoCollection.Where(i1 => i1.IsSelected && (i1.IsSelected = i1.DataType != "Byte[]")).Select(j => j))
                                {
                                    // Columns with child columns add their children to the value
                                    // choices when the parent's type fits the parameter type. Such
                                    // parents never enter the display choices.
                                    if (item.SchemaInfoCollection.Count > 0)
                                    {
                                        if (ParameterModel.SelectedDataType.Equals(DashboardParameterDataType.StringData) && item.DataType == ColumnType.String.ToString())
                                        {
                                            item.SchemaInfoCollection.ForEach(i1 => ValueSchemaDetails.Add(i1));
                                        }
                                        else if (ParameterModel.SelectedDataType.Equals(DashboardParameterDataType.NumericData) && item.CustomColumnType == FieldType.Measure)
                                        {
                                            item.SchemaInfoCollection.ForEach(i1 => ValueSchemaDetails.Add(i1));
                                        }
                                        else if (ParameterModel.SelectedDataType.Equals(DashboardParameterDataType.DateData) && item.DataType == ColumnType.DateTime.ToString())
                                        {
                                            item.SchemaInfoCollection.ForEach(i1 => ValueSchemaDetails.Add(i1));
                                        }
                                        else if (ParameterModel.SelectedDataType.Equals(DashboardParameterDataType.BooleanData) && item.DataType == ColumnType.Boolean.ToString())
                                        {
                                            item.SchemaInfoCollection.ForEach(i1 => ValueSchemaDetails.Add(i1));
                                        }
                                    }
                                    else
                                    {
                                        // Every selected leaf column is a display choice. It also
                                        // becomes a value choice only when its type fits. String
                                        // parameters also accept measure columns here, but not
                                        // under a parent column.
                                        DisplaySchemaDetails.Add(item);
                                        if (ParameterModel.SelectedDataType.Equals(DashboardParameterDataType.StringData) && (item.DataType == ColumnType.String.ToString() || item.CustomColumnType == FieldType.Measure))
                                        {
                                            ValueSchemaDetails.Add(item);
                                        }
                                        else if (ParameterModel.SelectedDataType.Equals(DashboardParameterDataType.NumericData) && item.CustomColumnType == FieldType.Measure)
                                        {
                                            ValueSchemaDetails.Add(item);
                                        }
                                        else if (ParameterModel.SelectedDataType.Equals(DashboardParameterDataType.DateData) && item.DataType == ColumnType.DateTime.ToString())
                                        {
                                            ValueSchemaDetails.Add(item);
                                        }
                                        else if (ParameterModel.SelectedDataType.Equals(DashboardParameterDataType.BooleanData) && item.DataType == ColumnType.Boolean.ToString())
                                        {
                                            ValueSchemaDetails.Add(item);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    ParameterModel.DisplayMemberCollection = DisplaySchemaDetails;
                    ParameterModel.ValueMemberCollection = ValueSchemaDetails;
                }
            }
            // The update button starts hidden for a freshly loaded parameter.
            ParameterModel.UpdateButtonVisibility = System.Windows.Visibility.Collapsed;
            bool setFilter = DynamicparameterSettings.IsFilterApplied;
            // A current-user setting replaces DisplayDefaultValue with a placeholder token in any
            // mode, including one set by a literal branch above. Any other value of
            // CurrentUserDetail leaves it unchanged.
            switch (DynamicparameterSettings.CurrentUserDetail)
            {
                case CurrentUserType.UserEmail:
                    ParameterModel.DisplayDefaultValue = "@CurrentUserEmail";
                    break;
                case CurrentUserType.UserFullName:
                    ParameterModel.DisplayDefaultValue = "@CurrentUserFullName";
                    break;
                case CurrentUserType.UserName:
                    ParameterModel.DisplayDefaultValue = "@CurrentUserName";
                    break;
            }
            ParameterModel.IsFilterChecked = setFilter;
            // The snapshot is taken after every field is set, so it holds the fully loaded state,
            // including the placeholder token.
            ParameterModel.SelectedDashboardParameterModel = ParameterModel.Clone() as DynamicParameterModel;
            return ParameterModel;
        }
    }
}
