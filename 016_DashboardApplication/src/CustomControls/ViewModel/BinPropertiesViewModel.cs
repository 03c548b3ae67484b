/*
 * Backs a window for creating and editing bins over a measure column. Picking a measure asks
 * BinDataProviders for range statistics and fills the form with a computed bin size. Add, Save,
 * Update and Delete then change SchemaInfo entries in BinPropertiesParameters.SchemaInfoConnection
 * and the list of names in CreatedBins. List names and schema columns are tied together only by
 * case-insensitive caption matches against BinListSelectedItem. IsSaveEnabled, IsUpdateEnabled and
 * the two button visibilities act as a small state machine: AddBin starts an unsaved draft,
 * CreatedBinsSelectionChanged switches between the draft and existing bins, and Save, Update and
 * Delete return to an idle state. Each of these three sets IsDirty, which makes closing the window
 * refresh the data design view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Common;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.CustomControls.BinCalculations;
using DashboardApplication.CustomControls.BinCalculations.DataProviders;
using DashboardApplication.CustomControls.Views;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Views;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DashboardControls;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Report;
using BinProperties = Syncfusion.Dashboard.Base.Data.Common.BinProperties;

namespace DashboardApplication.CustomControls.ViewModel
{
    public class BinPropertiesViewModel : DashboardApplication.ViewModel.ViewModelBase
    {
        private string _binName;
        private double _binSize;
        private double _minValue;
        private double _maxValue;
        private double _diffValue;
        private double _cntDValue;
        private List<string> _binMeasures;
        private string _selectedBinMeasures;
        private Collection<string> _createdBins;
        private bool _isDeleteEnabled;
        private bool _isSaveEnabled;
        private bool _isUpdateEnabled;
        private Visibility _saveButtonVisibility;
        private Visibility _updateButtonVisibility;
        private string _binListSelectedItem;
        private bool _isEnabledListOfMeasures;
        /// <summary>
        /// Set to true by SaveBin, UpdateBin and DeleteBin and never reset here.
        /// CloseBinPropertiesWindow reads it to decide whether the data design view must be told
        /// its schema changed.
        /// </summary>
        private bool IsDirty { get; set; }

        public RelayCommand AddCommand { get; set; }

        public RelayCommand SaveCommand { get; set; }

        public RelayCommand CancelCommand { get; set; }

        public RelayCommand DeleteCommand { get; set; }

        public RelayCommand UpdateCommand { get; set; }

        public RelayCommand MeasureSelectionChangedCommand { get; set; }

        public RelayCommand CreatedBinsSelectionChangedCommand { get; set; }

        public RelayCommand BinNameTextChangedCommand { get; set; }

        public RelayCommand BinSizeTextChangedCommand { get; set; }

        public SchemaInfo BinSchema { get; set; }

        public BinPropertiesParameters BinPropertiesParameters { get; set; }

        /// <summary>
        /// The SchemaInfo most recently built by SaveBin. The same instance is added to up to three
        /// collections, so an in-place change to it later shows up in every collection that holds
        /// it.
        /// </summary>
        public SchemaInfo NewlyCreatedBin { get; set; }

        /// <summary>
        /// Assigned only by InitializeBinProvider. It supplies the range statistics, data types and
        /// bin keys used by the commands.
        /// </summary>
        private IBinDataProviders BinDataProviders { get; set; }

        public string BinName
        {
            get => _binName;
            set
            {
                _binName = value;
                OnPropertyChanged("BinName");
            }
        }

        public double BinSize
        {
            get => _binSize;
            set
            {
                _binSize = value;
                OnPropertyChanged("BinSize");
            }
        }

        public double MinValue
        {
            get => _minValue;
            set
            {
                _minValue = value;
                OnPropertyChanged("MinValue");
            }
        }

        public double MaxValue
        {
            get => _maxValue;
            set
            {
                _maxValue = value;
                OnPropertyChanged("MaxValue");
            }
        }

        /// <summary>
        /// The range figure that CalculateBinSize divides to get the suggested BinSize.
        /// </summary>
        public double DiffValue
        {
            get => _diffValue;
            set
            {
                _diffValue = value;
                OnPropertyChanged("DiffValue");
            }
        }

        /// <summary>
        /// The value whose base-2 and base-10 logarithms form the divisor in CalculateBinSize.
        /// </summary>
        public double CntDValue
        {
            get => _cntDValue;
            set
            {
                _cntDValue = value;
                OnPropertyChanged("CntDValue");
            }
        }

        public List<string> BinMeasures
        {
            get => _binMeasures;
            set
            {
                _binMeasures = value;
                OnPropertyChanged("BinMeasures");
            }
        }

        public string SelectedBinMeasures
        {
            get => _selectedBinMeasures;
            set
            {
                _selectedBinMeasures = value;
                OnPropertyChanged("SelectedBinMeasures");
            }
        }

        public Collection<string> CreatedBins
        {
            get => _createdBins;
            set
            {
                _createdBins = value;
                OnPropertyChanged("CreatedBins");
            }
        }

        public bool IsDeleteEnabled
        {
            get => _isDeleteEnabled;
            set
            {
                _isDeleteEnabled = value;
                OnPropertyChanged("IsDeleteEnabled");
            }
        }

        public bool IsSaveEnabled
        {
            get => _isSaveEnabled;
            set
            {
                _isSaveEnabled = value;
                OnPropertyChanged("IsSaveEnabled");
            }
        }

        public bool IsUpdateEnabled
        {
            get => _isUpdateEnabled;
            set
            {
                _isUpdateEnabled = value;
                OnPropertyChanged("IsUpdateEnabled");
            }
        }

        public Visibility SaveButtonVisibility
        {
            get => _saveButtonVisibility;
            set
            {
                _saveButtonVisibility = value;
                OnPropertyChanged("SaveButtonVisibility");
            }
        }

        /// <summary>
        /// The setter also moves IsEnabledListOfMeasures the opposite way: Visible locks the
        /// measures list and Collapsed unlocks it. Callers that want the list locked while hiding
        /// Update must assign IsEnabledListOfMeasures after this property, because assigning it
        /// first would be overwritten here.
        /// </summary>
        public Visibility UpdateButtonVisibility
        {
            get => _updateButtonVisibility;
            set
            {
                _updateButtonVisibility = value;
                if (value == Visibility.Visible)
                    IsEnabledListOfMeasures = false;
                else
                    IsEnabledListOfMeasures = true;
                OnPropertyChanged("UpdateButtonVisibility");
            }
        }

        /// <summary>
        /// Every assignment also copies the value into SelectedBinListSelectedItem. Any later write
        /// here therefore replaces whatever CreatedBinsSelectionChanged put into that property.
        /// </summary>
        public string BinListSelectedItem
        {
            get => _binListSelectedItem;
            set
            {
                _binListSelectedItem = value;
                SelectedBinListSelectedItem = _binListSelectedItem;
                OnPropertyChanged("BinListSelectedItem");
            }
        }

        public bool IsEnabledListOfMeasures
        {
            get => _isEnabledListOfMeasures;
            set
            {
                _isEnabledListOfMeasures = value;
                OnPropertyChanged("IsEnabledListOfMeasures");
            }
        }

        /// <summary>
        /// The list entry that SaveBin renames once a bin is saved under a different name. It
        /// normally mirrors BinListSelectedItem, but CreatedBinsSelectionChanged can point it at
        /// the unsaved draft entry instead.
        /// </summary>
        public string SelectedBinListSelectedItem { get; set; }

        /// <summary>
        /// The commands are wired first and CreatedBins starts empty. InitializeBinProvider runs
        /// last because it reads ConnectionProviderType from the parameters assigned just before
        /// it.
        /// </summary>
        public BinPropertiesViewModel(BinPropertiesParameters parameters)
        {
            AddCommand = new RelayCommand(AddBin);
            SaveCommand = new RelayCommand(SaveBin);
            CancelCommand = new RelayCommand(CancelBin);
            DeleteCommand = new RelayCommand(DeleteBin);
            UpdateCommand = new RelayCommand(UpdateBin);
            MeasureSelectionChangedCommand = new RelayCommand(MeasureItemSelectionChanged);
            CreatedBinsSelectionChangedCommand = new RelayCommand(CreatedBinsSelectionChanged);
            BinNameTextChangedCommand = new RelayCommand(BinNameTextChanged);
            BinSizeTextChangedCommand = new RelayCommand(BinSizeTextChanged);
            CreatedBins = new Collection<string>();
            BinPropertiesParameters = parameters;
            InitializeBinProvider();
        }

        /// <summary>
        /// Typing in the size box while idle (no draft pending and Update hidden) reveals and
        /// enables Update. During a draft, IsSaveEnabled is true and nothing changes, so the Save
        /// path is kept.
        /// </summary>
        private void BinSizeTextChanged(object obj)
        {
            if (!IsSaveEnabled && UpdateButtonVisibility == Visibility.Collapsed)
            {
                UpdateButtonVisibility = Visibility.Visible;
                IsUpdateEnabled = true;
            }
        }

        /// <summary>
        /// Applies the same rule as BinSizeTextChanged to the name box.
        /// </summary>
        private void BinNameTextChanged(object obj)
        {
            if (!IsSaveEnabled && UpdateButtonVisibility == Visibility.Collapsed)
            {
                UpdateButtonVisibility = Visibility.Visible;
                IsUpdateEnabled = true;
            }
        }

        /// <summary>
        /// Applies the form's name and size to the existing bin selected in the list. After
        /// validation, it locates that bin's schema column, rejects a name taken by another column,
        /// and returns to idle without changes when neither the name nor the size differs.
        /// Otherwise it rewrites the schema column, the matching bin elements in reports, and the
        /// list entry.
        /// </summary>
        private void UpdateBin(object obj)
        {
            if (BinListSelectedItem != null)
            {
                if (string.IsNullOrEmpty(BinName))
                {
                    AlertBox.Show(ResourceWrapper.BinNameShouldNotBeEmpty, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                if (string.IsNullOrEmpty(Convert.ToString(BinSize.ToString())))
                {
                    AlertBox.Show(ResourceWrapper.BinSizeShouldNotBeEmpty, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                if (string.IsNullOrEmpty(BinSize.ToString()))
                {
                    AlertBox.Show(ResourceWrapper.BinSizeShouldNotBeEmpty, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // A computed size can round to zero. For example, DiffValue 5 with CntDValue 100
                // gives a divisor of 3 + 6.64 × 2 ≈ 16.29, and 5 / 16.29 ≈ 0.31 rounds to 0. Such
                // a bin is rejected here until the user types a size.
                if (BinSize == 0)
                {
                    AlertBox.Show(ResourceWrapper.BinSizeMustNotBeZero, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // Both start as fresh instances. The scans below replace each one with the last
                // column whose caption matches, because List.ForEach does not stop at the first
                // hit.
                SchemaInfo selectedBin = new SchemaInfo();
                SchemaInfo basedOnBin = new SchemaInfo();
                // The match is also stored as SelectedColumn, which the report update reads for
                // the bin's DataSourceName.
                BinPropertiesParameters.SchemaInfoConnection.ForEach(table =>
                {
                    table.SchemaInfoCollection.ForEach(column =>
                    {
                        if (column.Caption.ToLower().Equals(BinListSelectedItem.ToLower()))
                        {
                            selectedBin = column;
                            BinPropertiesParameters.SelectedColumn = column;
                        }
                    });
                });
                // The conflict test compares ColumnName in any table and excludes the bin's own
                // column. Keeping the current name while changing only the size therefore passes.
                if (BinPropertiesParameters.SchemaInfoConnection.Any(table => table.SchemaInfoCollection.Any(column => column.ColumnName.ToLower().Equals(BinName.ToLower()) && !column.ColumnName.ToLower().Equals(selectedBin.ColumnName.ToLower()))))
                {
                    AlertBox.Show(string.Format(ResourceWrapper.BinNameAlreadyExists, BinName), ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // The source measure is found by the caption shown in the measures list. Its Key
                // is the input for the regenerated bin key.
                BinPropertiesParameters.SchemaInfoConnection.ForEach(table =>
                {
                    table.SchemaInfoCollection.ForEach(column =>
                    {
                        if (column.Caption.ToLower().Equals(SelectedBinMeasures.ToLower()))
                        {
                            basedOnBin = column;
                        }
                    });
                });
                // With the same caption (ignoring case) and the same stored size there is nothing
                // to write, so only the idle button state is restored. If the column has no
                // BinProperties, the null-lifted comparison is false and the update goes ahead.
                if (selectedBin != null && selectedBin.Caption.ToLower().Equals(BinName.ToLower())
                    && selectedBin.BinProperties?.BinSize == BinSize)
                {
                    UpdateButtonVisibility = Visibility.Collapsed;
                    SaveButtonVisibility = Visibility.Visible;
                    IsDeleteEnabled = false;
                    IsSaveEnabled = false;
                    IsEnabledListOfMeasures = false;
                    return;
                }
                // Both calls find entries by BinListSelectedItem, which still holds the old
                // caption. They must run before the list is renamed below, or the lookup would
                // target the new name.
                UpdateNewValueInSchemaInfoCollection(BinPropertiesParameters.SchemaInfoConnection, basedOnBin);
                UpdateNewValuesInExistingRelationalReports(BinPropertiesParameters.SelectedColumn, basedOnBin);

                // The list is rebuilt in its original order with only the edited entry replaced.
                // For example, [Bin1, Bin2] with Bin2 renamed to Ages becomes [Bin1, Ages].
                // Assigning a new collection raises the CreatedBins change notification.
                if (!BinName.ToLower().Equals(BinListSelectedItem.ToLower()))
                {
                    Collection<string> binListItems = new Collection<string>();
                    foreach (string bin in CreatedBins)
                        if (bin.ToLower().Equals(BinListSelectedItem.ToLower()))
                        {
                            binListItems.Add(BinName);
                        }
                        else
                        {
                            binListItems.Add(bin);
                        }
                    CreatedBins.Clear();
                    CreatedBins = binListItems;
                }

                // Returns to idle: Save is shown but disabled, Update is hidden and disabled, and
                // the measures list is locked. IsEnabledListOfMeasures comes after
                // UpdateButtonVisibility, whose setter had just unlocked it.
                IsDeleteEnabled = false;
                IsSaveEnabled = false;
                UpdateButtonVisibility = Visibility.Collapsed;
                SaveButtonVisibility = Visibility.Visible;
                IsEnabledListOfMeasures = false;
                IsUpdateEnabled = false;
                IsDirty = true;

                // Only when debug logging is on, the current selection and button flags are staged
                // in the shared ParameterDictionary and logged under the CreateBin module.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("BinListSelectedItem", BinListSelectedItem);
                    EventLogger.ParameterDictionary.Add("BinName", BinName);
                    EventLogger.ParameterDictionary.Add("IsSaveEnabled", IsSaveEnabled.ToString());
                    EventLogger.ParameterDictionary.Add("IsUpdateEnabled", IsUpdateEnabled.ToString());
                    EventLogger.ParameterDictionary.Add("IsDeleteEnabled", IsDeleteEnabled.ToString());
                    EventLogger.LogEvent("Bin Updated.", EventLogger.Module.CreateBin);
                }
            }
        }

        /// <summary>
        /// Propagates the edited bin into every widget bound to the same data source as the bin:
        /// widgets outside the filter area, plus the filter area itself. When a widget's relational
        /// report had matching bin elements, that report is made active, the engine is re-notified
        /// of the changed column, and a report change is raised. SetActiveReport changes the
        /// dashboard's active report, so the active report seen at the first matching widget is put
        /// back at the end.
        /// </summary>
        private void UpdateNewValuesInExistingRelationalReports(SchemaInfo selectedColumn, SchemaInfo basedOnColumn)
        {
            int count = 0;
            string defaultReportName = string.Empty;
            DashboardDesigner designer = (Application.Current.MainWindow as MainWindow).DashboardDesigner;
            // A bare FrameworkElement is not a DashboardDataControl. If no widget matches, the
            // restore step at the end is skipped.
            FrameworkElement activeReportWidget = new FrameworkElement();

            foreach (FrameworkElement _element in designer.CurrentDashboardReport.WidgetCollection.Values.Where(a => !((a as DashboardControl).IsInFilterArea) || (a is DashboardFilterArea)))
            {
                DashboardDataControl dataControl = _element as DashboardDataControl;
                if (dataControl != null && dataControl.DataEngine != null)
                {
                    if (dataControl.DataEngine.DataSourceName == selectedColumn.DataSourceName)
                    {
                        count++;
                        // Only the first matching widget records the report to restore, before any
                        // SetActiveReport call in this loop changes it.
                        if (count == 1)
                        {
                            defaultReportName = dataControl.CurrentDashboardReport.ActiveReport.ReportName;
                            activeReportWidget = _element;
                        }
                        // Each widget's Tag text is used as the name of its relational report.
                        RelationalReport relationalReport = dataControl.CurrentDashboardReport.Reports.FindReportByName(dataControl.Tag.ToString());
                        if (relationalReport != null && UpdateExistingRelationReports(basedOnColumn, relationalReport))
                        {
                            dataControl.CurrentDashboardReport.SetActiveReport(relationalReport.ReportName);
                            EngineChangedEventArgs eventArgs = new EngineChangedEventArgs();
                            eventArgs.CurrentReportName = dataControl.CurrentDashboardReport.ActiveReport.ReportName;
                            // An engine failure is written to the exception log together with the
                            // generated query and shown to the user. The report change is still
                            // raised, and the remaining widgets are still processed.
                            try
                            {
                                eventArgs = dataControl.DataEngine.NotifyOnActiveColumnsChanged(dataControl.CurrentDashboardReport.ActiveReport, selectedColumn);
                                dataControl.CurrentDashboardReport.OnActiveColumnsChanged(eventArgs);
                            }
                            catch (Exception ex)
                            {
                                ExceptionLog.WriteExceptionLog(ex, dataControl.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                                AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            dataControl.CurrentDashboardReport.NotifyOnReportChanged();
                        }
                    }

                }
            }
            // Puts back the report that was active before this loop, if any widget matched.
            DashboardDataControl dashboardControl = activeReportWidget as DashboardDataControl;
            if (dashboardControl != null && dashboardControl.DataEngine != null)
            {
                dashboardControl.CurrentDashboardReport.SetActiveReport(defaultReportName);
            }
        }

        /// <summary>
        /// Searches the report's row, column and calculation element lists for bin elements
        /// captioned with the old name (BinListSelectedItem). Each match gets the form's name, a
        /// key rebuilt from the source measure key and BinSize, and a new BinProperties. The result
        /// is true if any of the three lists had a match, which tells the caller to re-run that
        /// report.
        /// </summary>
        private bool UpdateExistingRelationReports(SchemaInfo basedOnColumn, RelationalReport relationalReport)
        {
            bool isDirty = false;
            // Requiring IsBin leaves an ordinary field that happens to share the bin's caption
            // untouched. The Any test only decides whether the list counts toward the result.
            if (relationalReport.RowElements.Any(column => column.Caption.ToLower().Equals(BinListSelectedItem.ToLower()) && column.IsBin))
            {
                foreach (SchemaInfo schemaInfo in relationalReport.RowElements.FindAll(column => column.Caption.ToLower().Equals(BinListSelectedItem.ToLower()) && column.IsBin))
                {
                    if (schemaInfo != null)
                    {
                        schemaInfo.Caption = BinName;
                        schemaInfo.ColumnName = BinName;
                        schemaInfo.UniqueColumnName = BinName;
                        schemaInfo.Key = BinDataProviders.GenerateBinKey(basedOnColumn.Key, BinSize);
                        // Each element gets its own BinProperties instance built from the current
                        // form values, the same values written to the schema column.
                        schemaInfo.BinProperties = new BinProperties()
                        {
                            BinName = BinName,
                            BinSize = BinSize,
                            CntDValue = CntDValue,
                            DiffValue = DiffValue,
                            MaxValue = MaxValue,
                            MinValue = MinValue,
                            SourceColumn = SelectedBinMeasures.ToString()
                        };
                    }
                }
                isDirty = true;
            }
            // Repeats the row-element rewrite for column elements.
            if (relationalReport.ColumnElements.Any(column => column.Caption.ToLower().Equals(BinListSelectedItem.ToLower()) && column.IsBin))
            {
                foreach (SchemaInfo schemaInfo in relationalReport.ColumnElements.FindAll(column => column.Caption.ToLower().Equals(BinListSelectedItem.ToLower()) && column.IsBin))
                {
                    if (schemaInfo != null)
                    {
                        schemaInfo.Caption = BinName;
                        schemaInfo.ColumnName = BinName;
                        schemaInfo.UniqueColumnName = BinName;
                        schemaInfo.Key = BinDataProviders.GenerateBinKey(basedOnColumn.Key, BinSize);
                        schemaInfo.BinProperties = new BinProperties()
                        {
                            BinName = BinName,
                            BinSize = BinSize,
                            CntDValue = CntDValue,
                            DiffValue = DiffValue,
                            MaxValue = MaxValue,
                            MinValue = MinValue,
                            SourceColumn = SelectedBinMeasures.ToString()
                        };
                    }
                }
                isDirty = true;
            }
            // Repeats the rewrite for calculation elements.
            if (relationalReport.Calculations.Any(column => column.Caption.ToLower().Equals(BinListSelectedItem.ToLower()) && column.IsBin))
            {
                foreach (SchemaInfo schemaInfo in relationalReport.Calculations.FindAll(column => column.Caption.ToLower().Equals(BinListSelectedItem.ToLower()) && column.IsBin))
                {
                    if (schemaInfo != null)
                    {
                        schemaInfo.Caption = BinName;
                        schemaInfo.ColumnName = BinName;
                        schemaInfo.UniqueColumnName = BinName;
                        schemaInfo.Key = BinDataProviders.GenerateBinKey(basedOnColumn.Key, BinSize);
                        schemaInfo.BinProperties = new BinProperties()
                        {
                            BinName = BinName,
                            BinSize = BinSize,
                            CntDValue = CntDValue,
                            DiffValue = DiffValue,
                            MaxValue = MaxValue,
                            MinValue = MinValue,
                            SourceColumn = SelectedBinMeasures.ToString()
                        };
                    }
                }
                isDirty = true;
            }
            return isDirty;
        }

        /// <summary>
        /// Renames every column in every table whose caption equals the old name and replaces its
        /// key and BinProperties in place. Unlike the report update, no IsBin check is made here.
        /// Because SaveBin adds one shared instance to several collections, an in-place edit
        /// reaches all of them.
        /// </summary>
        private void UpdateNewValueInSchemaInfoCollection(List<SchemaInfo> schemaInfoCollectionDetails, SchemaInfo basedOnBin)
        {
            schemaInfoCollectionDetails.ForEach(table =>
            {
                table.SchemaInfoCollection.ForEach(column =>
                {
                    if (column.Caption.ToLower().Equals(BinListSelectedItem.ToLower()))
                    {
                        column.Caption = BinName;
                        column.ColumnName = BinName;
                        column.UniqueColumnName = BinName;
                        // The key is regenerated from the source measure key and the new size, so
                        // changing only the size also changes the key.
                        column.Key = BinDataProviders.GenerateBinKey(basedOnBin.Key, BinSize);
                        column.BinProperties = new BinProperties()
                        {
                            BinName = BinName,
                            BinSize = BinSize,
                            CntDValue = CntDValue,
                            DiffValue = DiffValue,
                            MaxValue = MaxValue,
                            MinValue = MinValue,
                            SourceColumn = SelectedBinMeasures.ToString()
                        };
                    }
                });
            });
        }

        /// <summary>
        /// Removes the selected bin from the parameters' schema tables and from the relational
        /// engine registered for this data source. It then drops the name from the list, clears the
        /// form, and selects the first remaining bin.
        /// </summary>
        private void DeleteBin(object obj)
        {
            if (BinListSelectedItem != null)
            {
                // The first pass only records the matching column and its table caption. Removal
                // happens in a second pass, so no column list is modified while List.ForEach is
                // enumerating it.
                SchemaInfo selectedBin = new SchemaInfo();
                string tableName = string.Empty;
                BinPropertiesParameters.SchemaInfoConnection.ForEach(table =>
                {
                    table.SchemaInfoCollection.ForEach(column =>
                    {
                        if (column.Caption.ToLower().Equals(BinListSelectedItem.ToLower()))
                        {
                            tableName = table.Caption;
                            selectedBin = column;
                        }
                    });
                });
                BinPropertiesParameters.SchemaInfoConnection.ForEach(table =>
                {
                    // Tables are matched by caption, so every table with that caption gets the
                    // removal attempt.
                    if (table.Caption.ToLower().Equals(tableName.ToLower()))
                    {
                        table.SchemaInfoCollection.Remove(selectedBin);
                    }
                });
                // The engine is found through the static RdbDictionary keyed by data source name.
                // Its OriginalSchemaInfoCollection is searched separately by caption rather than
                // reusing selectedBin.
                if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(BinPropertiesParameters.DataSourceName))
                {
                    RelationalEngine engine = DataSourceWizardViewModel.RdbDictionary[BinPropertiesParameters.DataSourceName].DataEngine;
                    if (engine != null)
                    {
                        SchemaInfo engineBin = new SchemaInfo();
                        string engineBinTableName = string.Empty;
                        engine.OriginalSchemaInfoCollection.ForEach(table =>
                        {
                            table.SchemaInfoCollection.ForEach(column =>
                            {
                                if (column.Caption.ToLower().Equals(BinListSelectedItem.ToLower()))
                                {
                                    engineBinTableName = table.Caption;
                                    engineBin = column;
                                }
                            });
                        });
                        engine.OriginalSchemaInfoCollection.ForEach(table =>
                        {
                            if (table.Caption.ToLower().Equals(engineBinTableName.ToLower()))
                            {
                                table.SchemaInfoCollection.Remove(engineBin);
                            }
                        });
                    }
                }

                // Every list name equal to the deleted one, ignoring case, is dropped. The order
                // of the rest is kept.
                Collection<string> binListItems = new Collection<string>();
                foreach (string bin in CreatedBins)
                {
                    if (!bin.ToLower().Equals(BinListSelectedItem.ToLower()))
                    {
                        binListItems.Add(bin);
                    }
                }
                CreatedBins.Clear();
                CreatedBins = binListItems;
                // ClearBinProperties resets the numbers and the measure but not BinName, so the
                // name box still shows the deleted name.
                ClearBinProperties();
                IsSaveEnabled = false;
                SaveButtonVisibility = Visibility.Visible;
                UpdateButtonVisibility = Visibility.Collapsed;
                IsUpdateEnabled = false;
                IsDeleteEnabled = false;
                IsEnabledListOfMeasures = false;
                IsDirty = true;
                // Selects the first remaining bin. When the list is now empty, the deleted name
                // stays selected. Either assignment also resets SelectedBinListSelectedItem
                // through the setter.
                BinListSelectedItem = CreatedBins != null && CreatedBins.Count > 0 ? CreatedBins.FirstOrDefault() : BinListSelectedItem;

                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("BinListSelectedItem", BinListSelectedItem);
                    EventLogger.ParameterDictionary.Add("BinName", BinName);
                    EventLogger.ParameterDictionary.Add("IsSaveEnabled", IsSaveEnabled.ToString());
                    EventLogger.ParameterDictionary.Add("IsUpdateEnabled", IsUpdateEnabled.ToString());
                    EventLogger.ParameterDictionary.Add("IsDeleteEnabled", IsDeleteEnabled.ToString());
                    EventLogger.LogEvent("Bin Deleted.", EventLogger.Module.CreateBin);
                }
            }
        }

        /// <summary>
        /// After the optional save, a selected name that matches a schema column is loaded into the
        /// form in edit mode. Any other name, including null, is treated as the unsaved draft
        /// entry.
        /// </summary>
        private void CreatedBinsSelectionChanged(object obj)
        {
            // Leaving an unsaved new bin offers to save it, but only if it would pass validation.
            // SelectedBinListSelectedItem is set to the unsaved list entry, because SaveBin renames
            // the list entry whose text equals that property.
            if (IsSaveEnabled)
            {
                // The clicked name is kept so the mirror can be put back after SaveBin, which
                // reads SelectedBinListSelectedItem as the entry to rename.
                string selectedBinListItemName = BinListSelectedItem;
                // The draft is the first list name with no schema column; for example, [Bin1,
                // Bin2] with only Bin1 in the schema gives Bin2. When every name has a column,
                // BinName is used instead.
                SelectedBinListSelectedItem = CreatedBins.FirstOrDefault(bin => !BinPropertiesParameters.SchemaInfoConnection.Any(table => table.SchemaInfoCollection.Any(column => column.Caption.ToLower().Equals(bin.ToLower())))) ?? BinName;
                // ValidateBin raises no alerts, so a draft that would fail validation gets no save
                // prompt and stays unsaved.
                if (ValidateBin())
                {
                    if (AlertBox.Show(ResourceWrapper.UnsavedBinAlert, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                    {
                        SaveBin(new object());
                        SelectedBinListSelectedItem = selectedBinListItemName;
                    }
                }
            }
            // With a null selection, Equals(null) is false for every caption, so the else branch
            // runs.
            if (BinPropertiesParameters.SchemaInfoConnection.Any(table => table.SchemaInfoCollection.Any(column => column.Caption.ToLower().Equals(BinListSelectedItem?.ToLower()))))
            {
                ClearBinProperties();
                // The self-assignment raises the change notification again and re-syncs
                // SelectedBinListSelectedItem to the selected name, replacing the value set for
                // the save step above.
                BinListSelectedItem = BinListSelectedItem;
                BinPropertiesParameters.SchemaInfoConnection.ForEach(table =>
                {
                    table.SchemaInfoCollection.ForEach(column =>
                    {
                        if (column.Caption.ToLower().Equals(BinListSelectedItem.ToLower()))
                        {
                            SetBinProperties(column);
                        }
                    });
                });
                // Edit mode: Update is shown and enabled, Save is hidden, and Delete is enabled.
                SaveButtonVisibility = Visibility.Collapsed;
                UpdateButtonVisibility = Visibility.Visible;
                IsUpdateEnabled = true;
                IsSaveEnabled = false;
                IsDeleteEnabled = true;
            }
            else
            {
                // Draft mode. BinName takes the list text before ClearBinProperties runs, because
                // that method does not touch BinName.
                IsSaveEnabled = true;
                IsUpdateEnabled = false;
                SaveButtonVisibility = Visibility.Visible;
                UpdateButtonVisibility = Visibility.Collapsed;
                BinName = BinListSelectedItem;
                ClearBinProperties();
            }
        }

        /// <summary>
        /// Copies a stored bin into the form, including its source measure, so the measures list
        /// shows the column the bin was built from. It reads selectedSchema.BinProperties without a
        /// null check.
        /// </summary>
        internal void SetBinProperties(SchemaInfo selectedSchema)
        {
            if (selectedSchema != null)
            {
                BinName = selectedSchema?.BinProperties.BinName;
                SelectedBinMeasures = selectedSchema?.BinProperties.SourceColumn;
                BinSize = selectedSchema.BinProperties.BinSize;
                MinValue = selectedSchema.BinProperties.MinValue;
                MaxValue = selectedSchema.BinProperties.MaxValue;
                DiffValue = selectedSchema.BinProperties.DiffValue;
                CntDValue = selectedSchema.BinProperties.CntDValue;
            }
        }

        private void CancelBin(object obj)
        {
            CloseBinPropertiesWindow(obj);
        }

        /// <summary>
        /// obj is the command parameter and is expected to be the BinProperties window; any other
        /// non-null value only produces the log entry. When something changed, the data design view
        /// is told its schema collection changed before the window closes, but only if the selected
        /// designer tab holds data source content.
        /// </summary>
        internal void CloseBinPropertiesWindow(object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is DashboardApplication.CustomControls.Views.BinProperties binProperties)
            {
                if (IsDirty)
                {
                    DataDesignView dataDesignView = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DataDesignView;
                    if (dataDesignView != null)
                    {
                        if ((((Application.Current.MainWindow as MainWindow).DesignerTab?.SelectedItem) as DesignerTabItem).ContentType == DesignerTabItemType.DataSource)
                        {
                            dataDesignView.ViewModel.OnSchemaInfoCollectionChanged();
                        }
                    }
                }
                binProperties?.Close();
            }
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.LogEvent("Bin window closed.", EventLogger.Module.CreateBin);
            }
        }

        /// <summary>
        /// Runs when the measures combo box changes. SelectedColumn is set to the column whose
        /// caption matches the chosen item before the range query runs, and the provider was built
        /// with this same BinPropertiesParameters instance. The returned statistics and computed
        /// size then overwrite the form.
        /// </summary>
        private void MeasureItemSelectionChanged(object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is ComboBox cmb)
            {
                if (cmb?.SelectedItem != null)
                {
                    var selectedItem = cmb?.SelectedItem.ToString();
                    BinPropertiesParameters.SchemaInfoConnection.ForEach(table =>
                    {
                        table.SchemaInfoCollection.ForEach(column =>
                        {
                            if (column.Caption.ToLower().Equals(selectedItem.ToLower()))
                            {
                                BinPropertiesParameters.SelectedColumn = column;
                            }
                        });
                    });
                    BinProperties binRangeValues = InitializeBinPropertiesWindow();
                    SetBinRangeProperties(binRangeValues);
                }
            }
        }

        /// <summary>
        /// Copies only the numeric fields. The name and the selected measure are left as they are,
        /// and a null argument changes nothing.
        /// </summary>
        private void SetBinRangeProperties(BinProperties binRangeValues)
        {
            if (binRangeValues != null)
            {
                BinSize = binRangeValues.BinSize;
                MinValue = binRangeValues.MinValue;
                MaxValue = binRangeValues.MaxValue;
                DiffValue = binRangeValues.DiffValue;
                CntDValue = binRangeValues.CntDValue;
            }
        }

        /// <summary>
        /// Returns the provider's range statistics with BinSize replaced by the computed size.
        /// </summary>
        private BinProperties InitializeBinPropertiesWindow()
        {
            BinProperties binRangeValues = BinDataProviders.GetBinRangeValues();
            return CalculateBinSize(binRangeValues);
        }

        /// <summary>
        /// Only ConnectionProviderType.SQL has a case. For any other type, BinDataProviders stays
        /// unassigned.
        /// </summary>
        private void InitializeBinProvider()
        {
            switch (BinPropertiesParameters.ConnectionProviderType)
            {
                case ConnectionProviderType.SQL:
                    BinDataProviders = new SqlBinDataProvider(BinPropertiesParameters);
                    break;
            }
        }

        /// <summary>
        /// BinSize = round(DiffValue / (3 + log2(CntDValue) × log10(CntDValue))), written back into
        /// the same instance. For example, DiffValue 1000 with CntDValue 1000 gives 3 + 9.966 × 3 ≈
        /// 32.90 and 1000 / 32.90 ≈ 30.4, which rounds to 30. CntDValue 1 makes both logs 0, so the
        /// divisor is 3. CntDValue 0 makes the product of two negative infinities positive
        /// infinity, so the size is 0. Math.Round rounds midpoints to even, so 2.5 becomes 2.
        /// </summary>
        private static BinProperties CalculateBinSize(BinProperties binRangeValues)
        {
            binRangeValues.BinSize = Math.Round(binRangeValues.DiffValue / (3 + Math.Log(binRangeValues.CntDValue, 2) * Math.Log(binRangeValues.CntDValue, 10)));
            return binRangeValues;
        }

        /// <summary>
        /// Ignored while a draft is pending. It copies the existing names into a new collection,
        /// appends the first free suggested name, selects it, and enters draft mode with Save
        /// enabled and Update hidden.
        /// </summary>
        private void AddBin(object obj)
        {
            if (!IsSaveEnabled)
            {
                Collection<string> binListItems = new Collection<string>();

                if (CreatedBins.Count > 0)
                {
                    foreach (string bin in CreatedBins)
                    {
                        binListItems.Add(bin);
                    }
                }
                ClearBinProperties();
                string suggestedBinName = GenerateSuggestedBinName(CreatedBins);
                binListItems.Add(suggestedBinName);
                CreatedBins = binListItems;
                // Selecting the new name also sets SelectedBinListSelectedItem, which lets SaveBin
                // rename this entry if the user edits the name before saving.
                BinListSelectedItem = suggestedBinName;
                BinName = suggestedBinName;
                SaveButtonVisibility = Visibility.Visible;
                UpdateButtonVisibility = Visibility.Collapsed;
                IsSaveEnabled = true;
                IsUpdateEnabled = false;
                IsDeleteEnabled = false;

                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("BinListSelectedItem", BinListSelectedItem);
                    EventLogger.ParameterDictionary.Add("BinName", BinName);
                    EventLogger.ParameterDictionary.Add("IsSaveEnabled", IsSaveEnabled.ToString());
                    EventLogger.ParameterDictionary.Add("IsUpdateEnabled", IsUpdateEnabled.ToString());
                    EventLogger.ParameterDictionary.Add("IsDeleteEnabled", IsDeleteEnabled.ToString());
                    EventLogger.LogEvent("Bin Added.", EventLogger.Module.CreateBin);
                }
            }
        }

        /// <summary>
        /// Validates the draft and rejects a name that equals any existing ColumnName, ignoring
        /// case. It builds a measure SchemaInfo next to the selected column, keyed from that
        /// column's key and BinSize. The same instance is added to the data design view collections
        /// (only when its tab holds data source content) and to SchemaInfoConnection. Each addition
        /// is skipped when a column with that caption already exists.
        /// </summary>
        private void SaveBin(object obj)
        {
            if (string.IsNullOrEmpty(SelectedBinMeasures))
            {
                AlertBox.Show(ResourceWrapper.MeasureToCreateBin, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (string.IsNullOrEmpty(BinName))
            {
                AlertBox.Show(ResourceWrapper.BinNameShouldNotBeEmpty, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (string.IsNullOrEmpty(BinSize.ToString()))
            {
                AlertBox.Show(ResourceWrapper.BinSizeShouldNotBeEmpty, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (BinSize == 0)
            {
                AlertBox.Show(ResourceWrapper.BinSizeMustNotBeZero, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            DataDesignView dataDesignView = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DataDesignView;
            if (BinPropertiesParameters.SchemaInfoConnection.Any(table => table.SchemaInfoCollection.Any(column => column.ColumnName.ToLower().Equals(BinName.ToLower()))))
            {
                AlertBox.Show(string.Format(ResourceWrapper.BinNameAlreadyExists, BinName), ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            // Parent, ParentKey and TableName come from SelectedColumn, the column last picked in
            // the measures list or found by UpdateBin.
            NewlyCreatedBin = new SchemaInfo()
            {
                Caption = BinName,
                ActualDataType = BinDataProviders.GetActualDataType(),
                ColumnName = BinName,
                ColumnType = FieldType.Measure,
                DataType = BinDataProviders.GetDataType(),
                DefaultDataType = BinDataProviders.GetDataType(),
                Key = BinDataProviders.GenerateBinKey(BinPropertiesParameters.SelectedColumn.Key, BinSize),
                Parent = BinPropertiesParameters.SelectedColumn.Parent,
                ParentKey = BinPropertiesParameters.SelectedColumn.ParentKey,
                UniqueColumnName = BinName,
                IsSelected = true,
                TableName = BinPropertiesParameters.SelectedColumn.TableName,
                TreeNodeType = NodeType.BinProperty,
                DataSourceName = BinPropertiesParameters.DataSourceName,
                IsBin = true,
                BinProperties = new BinProperties()
                {
                    BinName = BinName,
                    BinSize = BinSize,
                    CntDValue = CntDValue,
                    DiffValue = DiffValue,
                    MaxValue = MaxValue,
                    MinValue = MinValue,
                    SourceColumn = SelectedBinMeasures.ToString()
                }
            };
            // Save is disabled here, before the collections change. Update stays hidden, so the
            // window goes to idle with Delete enabled.
            IsSaveEnabled = false;
            if (dataDesignView != null)
            {
                if ((((Application.Current.MainWindow as MainWindow).DesignerTab?.SelectedItem) as DesignerTabItem).ContentType == DesignerTabItemType.DataSource)
                {
                    if (!dataDesignView.ViewModel.SchemaInfoCollectionDetails.Any(table => table.SchemaInfoCollection.Any(column =>
                    column.Caption.ToLower().Equals(BinName.ToLower()))))
                    {
                        // The bin goes into the design view table whose Key equals the selected
                        // column's parent key. If no table has that key, the null-conditional
                        // skips the add.
                        dataDesignView.ViewModel.SchemaInfoCollectionDetails
                     .FirstOrDefault(table => table.Key.Equals(BinPropertiesParameters?.SelectedColumn?.Parent?.Key))?.SchemaInfoCollection.Add(NewlyCreatedBin);
                    }
                    if (!dataDesignView.ViewModel.OriginalSchemaCollection.Any(table => table.SchemaInfoCollection.Any(column =>
                    column.Caption.ToLower().Equals(BinName.ToLower()))))
                    {
                        dataDesignView.ViewModel.OriginalSchemaCollection
                     .FirstOrDefault(table => table.Key.Equals(BinPropertiesParameters?.SelectedColumn?.Parent?.Key))?.SchemaInfoCollection.Add(NewlyCreatedBin);
                    }
                }
            }
            // In the parameters' collection, the bin is always added to the first table, whatever
            // its parent is.
            if (!BinPropertiesParameters.SchemaInfoConnection.Any(table => table.SchemaInfoCollection.Any(column =>
                     column.Caption.ToLower().Equals(BinName.ToLower())))){
                BinPropertiesParameters.SchemaInfoConnection
             .First().SchemaInfoCollection.Add(NewlyCreatedBin);
            }
           

            // Replaces the draft entry (SelectedBinListSelectedItem) with the saved name and keeps
            // the order. For example, [Bin1, Bin2] with draft Bin2 saved as Ages becomes [Bin1,
            // Ages]. BinListSelectedItem itself is not changed.
            if (!BinName.ToLower().Equals(SelectedBinListSelectedItem.ToLower()))
            {
                Collection<string> binListItems = new Collection<string>();
                foreach (string bin in CreatedBins)
                    if (bin.ToLower().Equals(SelectedBinListSelectedItem.ToLower()))
                    {
                        binListItems.Add(BinName);
                    }
                    else
                    {
                        binListItems.Add(bin);
                    }
                CreatedBins.Clear();
                CreatedBins = binListItems;
            }
            IsDeleteEnabled = true;
            IsDirty = true;
            IsEnabledListOfMeasures = false;

            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("BinListSelectedItem", BinListSelectedItem);
                EventLogger.ParameterDictionary.Add("BinName", BinName);
                EventLogger.ParameterDictionary.Add("IsSaveEnabled", IsSaveEnabled.ToString());
                EventLogger.ParameterDictionary.Add("IsUpdateEnabled", IsUpdateEnabled.ToString());
                EventLogger.ParameterDictionary.Add("IsDeleteEnabled", IsDeleteEnabled.ToString());
                EventLogger.LogEvent("Bin Saved.", EventLogger.Module.CreateBin);
            }
        }

        /// <summary>
        /// Resets the numeric fields and the selected measure but keeps BinName. With the measure
        /// cleared, SaveBin and ValidateBin fail until a measure is picked again.
        /// </summary>
        private void ClearBinProperties()
        {
            BinSize = 0;
            MinValue = 0;
            MaxValue = 0;
            DiffValue = 0;
            CntDValue = 0;
            SelectedBinMeasures = null;
        }

        /// <summary>
        /// Runs the same checks as SaveBin without showing alerts, returning false at the first
        /// failure. CreatedBinsSelectionChanged uses it to decide whether offering to save the
        /// draft makes sense.
        /// </summary>
        private bool ValidateBin()
        {
            if (string.IsNullOrEmpty(SelectedBinMeasures) || string.IsNullOrEmpty(BinName)
                || string.IsNullOrEmpty(Convert.ToString(BinSize.ToString())) || BinSize == 0)
            {
                return false;
            }
            DataDesignView dataDesignView = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DataDesignView;
            if (BinPropertiesParameters.SchemaInfoConnection.Any(table => table.SchemaInfoCollection.Any(column =>
                    column.ColumnName.ToLower().Equals(BinName.ToLower()))))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns "Bin" followed by the smallest N from 1 that is not already in the list. The
        /// comparison is exact and case-sensitive, unlike the rest of this class. For example,
        /// [Bin1, Bin3] gives Bin2, [Bin1, Bin2] gives Bin3, and [bin1] gives Bin1. An empty list
        /// takes the first branch and gets Bin1, the same result the loop would give.
        /// </summary>
        private static string GenerateSuggestedBinName(Collection<string> addedBinNames)
        {
            var suggestedName = string.Empty;
            if (addedBinNames.Count == 0)
            {
                suggestedName = "Bin1";
            }
            else
            {
                int count = 1;

                while (addedBinNames.Any(x => x.ToString() == "Bin" + count))
                {
                    count++;
                }
                suggestedName = "Bin" + count;

            }
            return suggestedName;
        }
    }
}
