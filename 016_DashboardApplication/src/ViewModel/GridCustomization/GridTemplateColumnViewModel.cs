/*
 * Edits, per grid column, whether the column shows plain values, a bar or conditional formatting,
 * keeping each choice in a dictionary keyed by the column's unique name. Assigning
 * OriginalTemplateCollection clones its entries into ModifiedTemplateCollection, the working copy,
 * and assigning GridReport fills the column lists and selects the first column. Selecting a column
 * sets the three check flags from its working-copy entry while _isIndicationChangeAction is set,
 * so only a later user toggle adds, replaces or removes that entry. The conditional-format command
 * opens a dialog whose published rules are written back into the working copy. The update and
 * cancel commands then make one dictionary serve as both collections and publish
 * GridTemplateColumnExecution.
 */
using DashboardApplication.Helpers;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using Prism.Events;

namespace DashboardApplication.ViewModel.GridCustomization
{
    /// <summary>
    /// ViewModel class for grid template column
    /// </summary>
    public class GridTemplateColumnViewModel : ViewModelBase
    {
        #region --Private variables--
        
        /// <summary>
        /// Holds the visibility of bar indication
        /// </summary>
        private Visibility _barVisibility;

        /// <summary>
        /// Holds the grid column collection
        /// </summary>
        private Collection<HeaderAliasPair> _gridColumnCollection;

        /// <summary>
        /// Grid report reference holder
        /// </summary>
        private RelationalReport _gridReport;

        /// <summary>
        /// Holds the value of bar check widget
        /// </summary>
        private bool _isBarChecked;

        /// <summary>
        /// Holds the value of conditional format check widget
        /// </summary>
        private bool _isConditionalFormatChecked;

        /// <summary>
        /// Holds the value checked is change or not
        /// </summary>
        private bool _isIndicationChangeAction;

        /// <summary>
        /// Holds the value of updatetemplate command executed or not
        /// </summary>
        private bool _isUpdateCommandExecuted;

        /// <summary>
        /// Holds the value of plain text check widget
        /// </summary>
        private bool _isValueChecked;

        /// <summary>
        /// GridTemplateCollection
        /// </summary>
        private Dictionary<string, ConditionalFormatSettings> _originalTemplateCollection;

        /// <summary>
        /// Holds the _selectedColumn
        /// </summary>
        private HeaderAliasPair _selectedColumn;

        /// <summary>
        /// Aggregator injected through the constructor; the update and cancel commands publish
        /// GridTemplateColumnExecution on it, while the conditional-format dialog is wired through
        /// the main window's aggregator instead.
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Taken once at construction from the running application's main window, or null when
        /// there is no application or the main window is of another type; ConditionalFormat needs
        /// it to be non-null, while the result handler checks it before unsubscribing.
        /// </summary>
        private MainWindow _mainWindow =Application.Current != null && Application.Current.MainWindow is MainWindow ? Application.Current.MainWindow as MainWindow : null;
        
        #endregion

        /// <summary>
        /// Only the aggregator is injected; the report, connection type, data table and original
        /// collection are left for property assignment.
        /// </summary>
        public GridTemplateColumnViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // Created here because the OriginalTemplateCollection setter adds cloned entries into
            // it and ChangeIndication reads it; while it is empty every selected column shows as
            // plain value.
            ModifiedTemplateCollection = new Dictionary<string, ConditionalFormatSettings>();
            ConditionalFormatMeasureCollection =new Collection<HeaderAliasPair>();
            GridColumnCollection = new Collection<HeaderAliasPair>();
            // Each command maps to a private method; UpdateTemplate and CancelTemplateCommand both
            // publish GridTemplateColumnExecution, with IsCreated true only when the command
            // parameter equals the string "OK".
            UpdateTemplateCommand = new RelayCommand(UpdateTemplate);
            CancelCommand = new RelayCommand(CancelTemplateCommand);
            ConditionalFormatEditCommand = new RelayCommand(ConditionalFormat);
        }

        /// <summary>
        /// Token of the handler currently listening for the conditional-format dialog's result;
        /// ConditionalFormat unsubscribes the previous token before storing a new one, and the
        /// handler unsubscribes it on its first call so each dialog result is handled once.
        /// </summary>
        private SubscriptionToken MultipleConditionalFomattingSubscription { get; set; }

        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Gets get bar visibility
        /// </summary>
        public Visibility BarVisibility
        {
            get
            {
                return _barVisibility;
            }

            set
            {
                // With no selected column the new value is dropped, so ChangeIndication on a null
                // selection leaves the visibility as it was.
                if (SelectedColumn != null)
                {
                    _barVisibility = value;
                    OnPropertyChanged("BarVisibility");
                }
            }
        }

        /// <summary>
        /// Gets or sets the _cancelCommand
        /// </summary>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Gets or sets conditionalFormat command
        /// </summary>
        public RelayCommand ConditionalFormatEditCommand { get; set; }

        /// <summary>
        /// Gets or sets connection type
        /// </summary>
        public ConnectionProviderType ConnectionType { get; set; }

        /// <summary>
        /// Holds the GridColumnCollection
        /// </summary>
        public Collection<HeaderAliasPair> GridColumnCollection
        {
            get
            {
                return _gridColumnCollection;
            }

            private set
            {
                _gridColumnCollection = value;
                OnPropertyChanged("GridColumnColloection");
            }
        }

        /// <summary>
        /// Gets or sets the gridItemSource
        /// </summary>
        public DataTable GridItemSourceTable { get; set; }

        /// <summary>
        /// Holds the gridReport
        /// </summary>
        public RelationalReport GridReport
        {
            get
            {
                return _gridReport;
            }

            set
            {
                // A null report is ignored. A non-null one appends its columns to the existing
                // lists, which are not cleared first, and then selects the first grid column.
                // ConnectionType must already be set because it decides the aliases, and the
                // working copy should already be filled so the first column's flags reflect its
                // stored entry.
                if (value != null)
                {
                    _gridReport = value;
                    GenerateMeasureCollections(_gridReport);
                    SetDefaultSelection();
                }                
            }
        }

        /// <summary>
        /// Holds the IsbarIsChecked
        /// </summary>
        public bool IsBarChecked
        {
            get
            {
                return _isBarChecked;
            }

            set
            {
                // The three check setters share a pattern: they are ignored without a selected
                // column, and only a change to true outside ChangeIndication edits the working
                // copy, while setting false never does.
                if (SelectedColumn != null)
                {
                    _isBarChecked = value;
                    OnPropertyChanged("IsBarChecked");

                    // Checking the bar replaces the column's entry with a bar entry, discarding
                    // any rules or template it held.
                    if (_isBarChecked && !_isIndicationChangeAction)
                    {
                        UpdateBarTemplateSettings(SelectedColumn, true);
                    }
                }                
            }
        }

        /// <summary>
        /// Holds the IsConditionalFormatChecked
        /// </summary>
        public bool IsConditionalFormatChecked
        {
            get
            {
                return _isConditionalFormatChecked;
            }

            set
            {
                if (SelectedColumn != null)
                {
                    _isConditionalFormatChecked = value;
                    OnPropertyChanged("IsConditionalFormatChecked");

                    // Checking conditional formatting replaces the entry with one holding an empty
                    // ConditionalFormat and no bar, so a column that had a bar loses it before any
                    // rule is edited.
                    if (_isConditionalFormatChecked && !_isIndicationChangeAction)
                    {
                        UpdateBarTemplateSettings(SelectedColumn, false);
                    }
                }
            }
        }

        /// <summary>
        /// Holds the IsValueChecked
        /// </summary>
        public bool IsValueChecked
        {
            get
            {
                return _isValueChecked;
            }

            set
            {
                if (SelectedColumn != null)
                {
                    _isValueChecked = value;
                    OnPropertyChanged("IsValueChecked");

                    // Checking plain value removes the column's entry, and a missing entry is
                    // exactly what ChangeIndication reads as plain value.
                    if (_isValueChecked && !_isIndicationChangeAction)
                    {
                        RemoveSelectedTemplate(SelectedColumn);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the ModifiedTemplateCollection
        /// </summary>
        public Dictionary<string, ConditionalFormatSettings> ModifiedTemplateCollection { get; set; }

        /// <summary>
        /// Gets or sets the originalTemplateCollection
        /// </summary>
        public Dictionary<string, ConditionalFormatSettings> OriginalTemplateCollection
        {
            get
            {
                return _originalTemplateCollection;
            }

            set
            {
                // A null collection is ignored. Otherwise each entry is cloned, and its
                // ConditionalFormats is cloned separately and attached to the clone, so edits to
                // the working copy do not reach the original's settings objects.
                if (value != null)
                {
                    _originalTemplateCollection = value;
                    // UpdateTemplate sets this flag while assigning the working copy itself;
                    // copying then would enumerate ModifiedTemplateCollection while adding to it,
                    // which a Dictionary rejects with an exception.
                    if (!_isUpdateCommandExecuted)
                    {
                        foreach (KeyValuePair<string, ConditionalFormatSettings> template in value)
                        {
                            string key = template.Key;
                            var condSettings = template.Value.Clone() as ConditionalFormatSettings;
                            if(template.Value.ConditionalFormats != null)
                            {
                                var condFormatSettings = template.Value.ConditionalFormats.Clone() as ConditionalFormat;
                                if (condSettings != null)
                                {
                                    condSettings.ConditionalFormats = condFormatSettings;
                                }
                            }                                                        
                            // Dictionary.Add throws when the key is already present, so a second
                            // assignment with overlapping keys fails unless the working copy was
                            // replaced in between. A clone that is not a ConditionalFormatSettings
                            // is stored as null.
                            ModifiedTemplateCollection.Add(key, condSettings);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds the selectedColumn
        /// </summary>
        public HeaderAliasPair SelectedColumn
        {
            get
            {
                return _selectedColumn;
            }

            set
            {
                // Every assignment, even of the same column or of null, re-runs ChangeIndication
                // to set the bar visibility and check flags from the working copy.
                _selectedColumn = value;
                this.OnPropertyChanged("selectedColumn");
                ChangeIndication(_selectedColumn);
            }
        }

        /// <summary>
        /// Gets or sets the UpdateTemplateCommand
        /// </summary>
        public RelayCommand UpdateTemplateCommand { get; set; }

        /// <summary>
        /// Gets or sets the conditional formatting mesure collection
        /// </summary>
        private Collection<HeaderAliasPair> ConditionalFormatMeasureCollection { get; set; }

        /// <summary>
        /// CancelTemplateCommand Command
        /// </summary>
        /// <param name="sender">the instatnce sender</param>
        private void CancelTemplateCommand(object sender)
        {                          
            // Discards the working copy by pointing ModifiedTemplateCollection at the original
            // dictionary itself rather than a clone; afterwards both properties refer to one
            // object.
            ModifiedTemplateCollection = OriginalTemplateCollection;
            // IsCreated is true only when the command parameter is the string "OK", and false for
            // null or any other value.
            _eventAggregator.GetEvent<GridTemplateColumnExecution>().Publish(new GridTemplateColumnEventArgs() { IsCreated =sender!=null && sender.Equals("OK")});
        }

        /// <summary>
        /// Change the indication accoding to the selected column
        /// </summary>
        /// <param name="selectedColumn">the selected column</param>
        private void ChangeIndication(HeaderAliasPair selectedColumn)
        {
            // Raised for the whole method so the check setters below only mirror the stored entry
            // and do not add, replace or remove it.
            _isIndicationChangeAction = true;
            // Dimensions and calculated dimensions cannot show a bar, so its option is collapsed
            // for them; any other column type makes it visible.
            this.BarVisibility = selectedColumn != null && (selectedColumn.ColumnType == "Dimension" || selectedColumn.ColumnType == "CalculatedDimension") ? Visibility.Collapsed : Visibility.Visible;
            
            // Mapping from the working-copy entry: a GridTemplateColumn means plain value;
            // otherwise a GridBar means bar; otherwise ConditionalFormats or ColorSaturationColumn
            // means conditional formatting. An entry with none of these leaves the three flags as
            // they were for the previous column, and a column with no entry shows as plain value.
            if (selectedColumn != null && ModifiedTemplateCollection != null && ModifiedTemplateCollection.Count > 0 && ModifiedTemplateCollection.ContainsKey(selectedColumn.UniqueColumnName))
            {
                ConditionalFormatSettings condSettings = ModifiedTemplateCollection[selectedColumn.UniqueColumnName];
                if (condSettings.GridTemplateColumn == null)
                {
                    if (condSettings.GridBar != null)
                    {
                        this.IsValueChecked = false;
                        this.IsBarChecked = true;
                        this.IsConditionalFormatChecked = false;
                    }
                    else if(condSettings.ConditionalFormats != null || condSettings.ColorSaturationColumn != null)
                    {
                        this.IsValueChecked = false;
                        this.IsBarChecked = false;
                        this.IsConditionalFormatChecked = true;
                    }
                }
                else
                {
                    this.IsValueChecked = true;
                    this.IsBarChecked = false;
                    this.IsConditionalFormatChecked = false;
                }
            }
            else
            {
                this.IsValueChecked = true;
                this.IsBarChecked = false;
                this.IsConditionalFormatChecked = false;
            }

            // Cleared so that later user toggles edit the working copy again.
            _isIndicationChangeAction = false;
        }

        /// <summary>
        /// Conditional Format 
        /// </summary>
        /// <param name="obj">the object</param>
        private void ConditionalFormat(object obj)
        {
            // Nothing happens without a selected column.
            if (SelectedColumn != null)
            {               
                DesignerLogManager.EventLogger.ParameterDictionary.Add("SelectedColumn", SelectedColumn.Alias);
                DesignerLogManager.EventLogger.LogEvent("Grid conditional formatting window is opened", DesignerLogManager.EventLogger.Module.WidgetProperty);
                // The dialog gets the report, the grid's data table and every non-date column and
                // row element as candidate measures.
                var conditionalformat = new MultipleConditionalFormat(_mainWindow.ViewModel)
                {
                    MultipleConditionalFormatViewModel =
                    {
                        GridReport=GridReport,
                        GridItemSource = GridItemSourceTable,
                        MeasureColumnCollection = ConditionalFormatMeasureCollection
                    }
                };
                // Drops the listener left from an earlier opening before subscribing a new one, so
                // only one handler is attached; the lambda passes this dialog's view model as the
                // sender from which the handler reads the rules.
                _mainWindow.ViewModel.EventAggregator.GetEvent<MultipleConditionalFormattingExecution>().Unsubscribe(MultipleConditionalFomattingSubscription);
                MultipleConditionalFomattingSubscription = _mainWindow.ViewModel.EventAggregator.GetEvent<MultipleConditionalFormattingExecution>().Subscribe(i => MultipleConditionalFormatViewModel_ConditionExecuted(conditionalformat.MultipleConditionalFormatViewModel, i));
                    
                // Rules in the working copy win; otherwise the original's rules seed the editor.
                // The first branch skips a stored entry without ConditionalFormats, such as a bar
                // entry.
                if (ModifiedTemplateCollection.Count > 0 && ModifiedTemplateCollection.ContainsKey(SelectedColumn.UniqueColumnName) && ModifiedTemplateCollection[SelectedColumn.UniqueColumnName].ConditionalFormats != null && ModifiedTemplateCollection[SelectedColumn.UniqueColumnName].ConditionalFormats.ColumnConditionalFormats.Count > 0)
                {
                    conditionalformat.MultipleConditionalFormatViewModel.OriginalConditionalFormatCollection = ModifiedTemplateCollection[SelectedColumn.UniqueColumnName].ConditionalFormats.ColumnConditionalFormats;
                }
                else if (OriginalTemplateCollection.Count > 0 && OriginalTemplateCollection.ContainsKey(SelectedColumn.UniqueColumnName) && OriginalTemplateCollection[SelectedColumn.UniqueColumnName].ConditionalFormats != null)
                {
                    conditionalformat.MultipleConditionalFormatViewModel.OriginalConditionalFormatCollection = OriginalTemplateCollection[SelectedColumn.UniqueColumnName].ConditionalFormats.ColumnConditionalFormats;
                }

                // ShowDialog blocks until the dialog closes; a result it publishes meanwhile
                // reaches the handler, and the dialog is disposed afterwards.
                conditionalformat.ShowDialog();
                conditionalformat.Dispose();
            }
        }

        /// <summary>
        /// Generating the measure collections
        /// </summary>
        /// <param name="gridReport">the input grid report</param>
        public void GenerateMeasureCollections(RelationalReport gridReport)
        {
            // Elements whose DataType is one of the listed date and time spellings are left out of
            // both lists; the comparisons are exact, so other spellings pass through.
            foreach (SchemaInfo schemaInfo in gridReport.ColumnElements.Where(i => i.DataType != "DateTime" && i.DataType != "Date" && i.DataType != "DateTimeOffset" && i.DataType != "date" && i.DataType != "datetime"))
            {
                // Aggregated measures show AGG; everything else shows the name of its summary
                // type.
                string summaryType = schemaInfo.ColumnType == FieldType.Measure && schemaInfo.IsAggregation ? "AGG" : schemaInfo.SummaryType.ToString();
                if (ConnectionType != ConnectionProviderType.SQLiteEF)
                {
                    // The alias is the caption plus the summary in parentheses, except for measure
                    // expressions and measure conditions, which keep the bare caption. For
                    // example, a caption Sales on an aggregated measure gives "Sales (AGG)".
                    // Separate objects go into each list.
                    GridColumnCollection.Add(new HeaderAliasPair()
                                                {
                                                    Alias = schemaInfo.Caption + ((schemaInfo.ColumnType != FieldType.MeasureExpression && schemaInfo.ColumnType != FieldType.MeasureCondition) ? (" (" + summaryType + ")") : ""),
                                                    UniqueColumnName = schemaInfo.UniqueColumnName,
                                                    ColumnType=schemaInfo.ColumnType.ToString()
                                                });
                    ConditionalFormatMeasureCollection.Add(new HeaderAliasPair()
                                                {
                                                    Alias = schemaInfo.Caption + ((schemaInfo.ColumnType != FieldType.MeasureExpression && schemaInfo.ColumnType != FieldType.MeasureCondition) ? (" (" + summaryType + ")") : ""),
                                                    UniqueColumnName = schemaInfo.UniqueColumnName,
                                                    ColumnType=schemaInfo.ColumnType.ToString()
                                                });
                }
                else
                {
                    // For SQLiteEF the alias is the caption alone, and one shared object is added
                    // to both lists.
                    HeaderAliasPair headerPair = new HeaderAliasPair()
                                            {
                                                Alias = schemaInfo.Caption,
                                                UniqueColumnName = schemaInfo.UniqueColumnName,
                                                ColumnType=schemaInfo.ColumnType.ToString()
                                            };
                    GridColumnCollection.Add(headerPair);
                    ConditionalFormatMeasureCollection.Add(headerPair);
                }
            }
            // Row elements are offered only to the conditional-format dialog, not to the grid
            // column list, so they cannot be selected here; their alias carries the summary suffix
            // whatever the connection type.
            foreach (SchemaInfo schemaInfo in gridReport.RowElements.Where(i => i.DataType != "DateTime" && i.DataType != "Date" && i.DataType != "DateTimeOffset" && i.DataType != "date" && i.DataType != "datetime"))
            {
                string summaryType = schemaInfo.ColumnType == FieldType.Measure && schemaInfo.IsAggregation ? "AGG" : schemaInfo.SummaryType.ToString();
                ConditionalFormatMeasureCollection.Add(new HeaderAliasPair()
                                            {
                                                Alias = schemaInfo.Caption + ((schemaInfo.ColumnType != FieldType.MeasureExpression && schemaInfo.ColumnType != FieldType.MeasureCondition) ? (" (" + summaryType + ")") : ""),
                                                UniqueColumnName = schemaInfo.UniqueColumnName,
                                                ColumnType=schemaInfo.ColumnType.ToString()
                                            });
            }
        }

        /// <summary>
        /// MultipleconditionFormat conditon executed method
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="args">the input condition formatting event args</param>
        private void MultipleConditionalFormatViewModel_ConditionExecuted(object sender, MultipleConditionFormattingEventArgs args)
        {
            // Unsubscribes first so a later publish from the same dialog is not handled again.
            if (_mainWindow != null && MultipleConditionalFomattingSubscription != null)
            {
                _mainWindow.ViewModel.EventAggregator.GetEvent<MultipleConditionalFormattingExecution>().Unsubscribe(MultipleConditionalFomattingSubscription);
            }
            var multipleConditionalViewModel = sender as MultipleConditionalFormatViewModel;
            // With no stored entry for the selected column, a new entry is built that holds only
            // the dialog's rules; its column type comes straight from the selected column's
            // ColumnType string.
            if (ModifiedTemplateCollection == null || (ModifiedTemplateCollection != null && !ModifiedTemplateCollection.ContainsKey(SelectedColumn.UniqueColumnName)))
            {
                var column = new ColumnDetails
                {
                    UniqueColumnName = SelectedColumn.UniqueColumnName,
                    ColumnType = (SelectedColumn.ColumnType)
                };
                var conditionalFormatSettings = new ConditionalFormatSettings
                {
                    MappingColumnDetails = column
                };
                if (multipleConditionalViewModel != null)
                {
                    conditionalFormatSettings.ConditionalFormats = new ConditionalFormat();
                }
                // The new entry's rule list is emptied and then filled with the dialog's modified
                // rules in their dialog order.
                conditionalFormatSettings.ConditionalFormats.ColumnConditionalFormats.Clear();
                foreach (ColumnConditionalFormat modfiedColumnFormat in multipleConditionalViewModel.ModifiedConditionalFormatCollection)
                {                    
                    conditionalFormatSettings.ConditionalFormats.ColumnConditionalFormats.Add(modfiedColumnFormat);
                }
                if (ModifiedTemplateCollection != null) ModifiedTemplateCollection.Add(SelectedColumn.UniqueColumnName, conditionalFormatSettings);
            }
            else
            {
                // An existing entry has its rule list cleared and refilled in place. An entry
                // whose ConditionalFormats is null, such as a bar entry, is left unchanged, and a
                // null modified collection leaves the rule list empty.
                if (ModifiedTemplateCollection[SelectedColumn.UniqueColumnName].ConditionalFormats != null && multipleConditionalViewModel != null)
                {
                    ModifiedTemplateCollection[SelectedColumn.UniqueColumnName].ConditionalFormats.ColumnConditionalFormats.Clear();
                    if (multipleConditionalViewModel.ModifiedConditionalFormatCollection != null)
                    {
                        foreach (ColumnConditionalFormat modfiedColumnFormat in
                                    multipleConditionalViewModel.ModifiedConditionalFormatCollection)
                        {
                            ModifiedTemplateCollection[SelectedColumn.UniqueColumnName].ConditionalFormats.ColumnConditionalFormats.Add(modfiedColumnFormat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the template for colum if exists
        /// </summary>
        /// <param name="selectedColumn">the existing column</param>
        private void RemoveSelectedTemplate(HeaderAliasPair selectedColumn)
        {
            // A column without an entry is left as it is.
            if (ModifiedTemplateCollection.ContainsKey(selectedColumn.UniqueColumnName))
            {
                ModifiedTemplateCollection.Remove(selectedColumn.UniqueColumnName);
            }
        }

        /// <summary>
        /// Sets the default selection into alcolumn collection
        /// </summary>
        private void SetDefaultSelection()
        {
            // A null or empty list leaves the selection unchanged; otherwise choosing the first
            // column runs ChangeIndication for it.
            if (GridColumnCollection != null && GridColumnCollection.Count > 0)
            {
                SelectedColumn = GridColumnCollection.First();
            }
        }

        /// <summary>
        /// Update bar template settings
        /// </summary>
        /// <param name="selectedColumn">the selected column</param>
        /// <param name="isBar">if column is bar then true else false </param>
        private void UpdateBarTemplateSettings(HeaderAliasPair selectedColumn, bool isBar)
        {
            // Builds a fresh entry on each call, so anything the column held before, such as bar
            // settings or rules, is replaced. The column type is read from the SelectedColumn
            // property, which is the argument at every call in this class.
            var barColumndetails = new ColumnDetails
            {
                UniqueColumnName = selectedColumn.UniqueColumnName,
                ColumnType = SelectedColumn.ColumnType
            };
            var templateSettings = new ConditionalFormatSettings();
            templateSettings.MappingColumnDetails = barColumndetails;
            if (isBar)
            {
                var gridBar = new BarColumnSettings
                {
                    BarColumnDetails = barColumndetails
                };
                templateSettings.GridBar = gridBar;
            }
            else
            {
                var conditionalFormat = new ConditionalFormat();
                templateSettings.ConditionalFormats = conditionalFormat;
            }

            // Adds the entry or replaces an existing one under the same key, so each column has at
            // most one entry.
            if (!ModifiedTemplateCollection.ContainsKey(templateSettings.MappingColumnDetails.UniqueColumnName))
            {
                ModifiedTemplateCollection.Add(templateSettings.MappingColumnDetails.UniqueColumnName, templateSettings);
            }
            else
            {
                ModifiedTemplateCollection.Remove(templateSettings.MappingColumnDetails.UniqueColumnName);
                ModifiedTemplateCollection.Add(templateSettings.MappingColumnDetails.UniqueColumnName, templateSettings);
            }
        }

        /// <summary>
        /// Update the template for grid column
        /// </summary>
        /// <param name="sender">the instatnce sender</param>
        private void UpdateTemplate(object sender)         
        {
            // The flag keeps the OriginalTemplateCollection setter from cloning the working copy
            // into itself. After the assignment both properties refer to the same dictionary, so
            // later edits in this editor also show through OriginalTemplateCollection.
            _isUpdateCommandExecuted = true;
            OriginalTemplateCollection = this.ModifiedTemplateCollection;
            _isUpdateCommandExecuted = false;
            // Published after the assignment, so a listener reading OriginalTemplateCollection
            // sees the committed entries.
            _eventAggregator.GetEvent<GridTemplateColumnExecution>().Publish(new GridTemplateColumnEventArgs() { IsCreated =sender!=null && sender.Equals("OK")});
        }
    }
}
