namespace DashboardApplication.ViewModel.GridCustomization
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using DashboardApplication.Helpers;
    using DashboardApplication.Modules.Controls;
    using Prism.Events;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// This view model class is used to handle the multiple conditional formatting.
    /// </summary>
    public class MultipleConditionalFormatViewModel : ViewModelBase
    {
        #region Private Fields

        /// <summary>
        /// Holds column data
        /// </summary>
        private Collection<HeaderAliasPair> _measureColumnCollection;

        /// <summary>
        /// Holds conditional format collection values.
        /// </summary>
        private ObservableCollection<ColumnConditionalFormat> _modifiedConditionalFormatCollection;

        /// <summary>
        /// Holds the original conditional format collection values.
        /// </summary>
        private ObservableCollection<ColumnConditionalFormat> _originalConditionalFormatCollection;

        /// <summary>
        /// Holds instance value of I event aggregator
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Holds the instance value of the MainWindow
        /// </summary>
        private MainWindow _mainWindow = Application.Current != null &&
                                           Application.Current.MainWindow is MainWindow
                                           ? Application.Current.MainWindow as MainWindow : null;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the MultipleConditionalFormatViewModel class
        /// </summary>
        /// <param name="eventAggregator">Instance of I EventAggregator</param>
        public MultipleConditionalFormatViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            MultipleConditionalFormatCommand = new RelayCommand(OkClick);

            AddConditionalFormatCommand = new RelayCommand(AddConditionalFormat);

            DeleteConditionalFormatCommand = new RelayCommand(DeleteConditionalFormat);

            EditConditionalFormatCommand = new RelayCommand(EditConditionalFormat);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the subscription token of the conditional formatting event.
        /// </summary>
        private SubscriptionToken ConditionalFormattingSubscription { get; set; }

        /// <summary>
        /// Gets or sets the Command for add condition formatting collection.
        /// </summary>
        public RelayCommand AddConditionalFormatCommand { get; set; }

        /// <summary>
        /// Gets or sets the Command for delete condition formatting collection.
        /// </summary>
        public RelayCommand DeleteConditionalFormatCommand { get; set; }

        /// <summary>
        /// Gets or sets the Command for edit condition formatting collection.
        /// </summary>
        public RelayCommand EditConditionalFormatCommand { get; set; }

        /// <summary>
        /// Gets or sets the grid data table which holds the data and reordering with respective grid ID
        /// </summary>
        public DataTable GridItemSource { get; set; }

        /// <summary>
        /// Gets or sets the report info of the Grid
        /// </summary>
        public RelationalReport GridReport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the conditional formatting is in the edit mode.
        /// </summary>
        public bool IsEditMode { get; set; }

        /// <summary>
        /// Gets or sets the collection of measure columns.
        /// </summary>
        public Collection<HeaderAliasPair> MeasureColumnCollection
        {
            get
            {
                return _measureColumnCollection;
            }

            set
            {
                if (value != null)
                {
                    _measureColumnCollection = value;
                    OnPropertyChanged("MeasureColumnCollection");
                }
            }
        }

        /// <summary>
        /// Gets or sets the modified conditional formats.
        /// </summary>
        public ObservableCollection<ColumnConditionalFormat> ModifiedConditionalFormatCollection
        {
            get
            {
                return _modifiedConditionalFormatCollection;
            }

            set
            {
                _modifiedConditionalFormatCollection = value;
                OnPropertyChanged("ModifiedConditionalFormatCollection");
            }
        }

        /// <summary>
        /// Gets or sets the Command for the OK click
        /// </summary>
        public RelayCommand MultipleConditionalFormatCommand { get; set; }

        /// <summary>
        /// Gets or sets the original conditional formats.
        /// </summary>
        public ObservableCollection<ColumnConditionalFormat> OriginalConditionalFormatCollection
        {
            get
            {
                return _originalConditionalFormatCollection;
            }

            internal set
            {
                if (value != null)
                {
                    _originalConditionalFormatCollection = value;
                    // The backfill runs before the clones are taken, so the copies also carry the
                    // filled-in alias, column type and display text.
                    AddColumnNameandTypeForOldCondtionalFormat(_originalConditionalFormatCollection, _measureColumnCollection);
                    // The working copy is rebuilt from clones of the originals, so edits, adds and
                    // deletes made in the dialog touch only the copies and the original collection
                    // stays as it was until the caller decides what to keep.
                    ModifiedConditionalFormatCollection = new ObservableCollection<ColumnConditionalFormat>();

                    foreach (ColumnConditionalFormat originalFormat in value)
                    {
                        ColumnConditionalFormat modifiedColumnConditionalFormat =
                            originalFormat.Clone() as ColumnConditionalFormat;
                        ModifiedConditionalFormatCollection.Add(modifiedColumnConditionalFormat);
                    }
                }

                // A null value is still stored here, but the working copy is then left as it was
                // and not cleared.
                _originalConditionalFormatCollection = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected conditional format to be edit or delete.
        /// </summary>
        public ColumnConditionalFormat SelectedConditionalFormat { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// This method for add new column type and Alias name for old condition format to handled new conditional format with same column name 
        /// </summary>
        /// <param name="originalConditionalFormatCollection">Pass back instance value of conditional format collection</param>
        /// <param name="measureColumnCollection">Pass back instance value of measure column collection</param>
        private void AddColumnNameandTypeForOldCondtionalFormat(ObservableCollection<ColumnConditionalFormat> originalConditionalFormatCollection, Collection<HeaderAliasPair> measureColumnCollection)
        {
            // Only a collection with exactly one rule is backfilled; with two or more rules
            // nothing is filled in, even if they lack an alias or display text.
            if (originalConditionalFormatCollection.Count == 1)
            {
                // A rule with no display text and no alias is treated as one saved before these
                // fields existed; any rule that has either one is left untouched.
                if (originalConditionalFormatCollection[0].DisplayExpression == null && originalConditionalFormatCollection[0].TargetMeasureColumnDetails.Alias == null)
                {
                    // The measure column is matched by unique column name, and the first match
                    // wins.
                    HeaderAliasPair headerPair = measureColumnCollection.FirstOrDefault((i) => i.UniqueColumnName == originalConditionalFormatCollection[0].TargetMeasureColumnDetails.UniqueColumnName);
                    // If no measure column has that unique column name, headerPair is null and
                    // the rule is left as it is.
                    if (headerPair == null)
                    {
                        return;
                    }

                    originalConditionalFormatCollection[0].TargetMeasureColumnDetails.Alias = headerPair.Alias;
                    originalConditionalFormatCollection[0].TargetMeasureColumnDetails.ColumnType = originalConditionalFormatCollection[0].TargetMeasureColumnDetails.ColumnType = headerPair.ColumnType;
                    originalConditionalFormatCollection[0].DisplayExpression = this.GetConditionExpression(originalConditionalFormatCollection[0]);
                }
            }
        }

        /// <summary>
        /// To create condition expression
        /// </summary>
        /// <param name="conditionalFormat">conditional format to create the expression text</param>
        /// <returns>Return the expression text</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private string GetConditionExpression(ColumnConditionalFormat conditionalFormat)
        {
            if (conditionalFormat.ColorStyle == ColorType.GradedColor)
            {
                // A graded rule whose format type name is "Indication" is described as
                // "Indication"; every other graded rule is described as a color scale.
                if (!conditionalFormat.FormatType.ToString().Equals("Indication"))
                {
                    return "Graded Color Scale";
                }
                else
                {
                    return "Indication";
                }
            }

            string expression = "Value";
            // Only Dimension and CalculatedDimension columns are quoted text; every other column
            // type is compared by number.
            bool isDimension = (conditionalFormat.TargetMeasureColumnDetails.ColumnType == "Dimension" || conditionalFormat.TargetMeasureColumnDetails.ColumnType == "CalculatedDimension");
            switch (conditionalFormat.SummaryType)
            {
                case ConditionalSummaryType.Equal:
                    if (isDimension)
                    {
                        // For a dimension the text is quoted, e.g. Text "East" gives "Value =
                        // 'East'"; for a measure the number is not, e.g. Value 10 gives "Value =
                        // 10".
                        expression += " = '" + conditionalFormat.Text + "'";
                    }
                    else
                    {
                        expression += " = " + conditionalFormat.Value;
                    }

                    break;
                case ConditionalSummaryType.NotEqual:
                    if (isDimension)
                    {
                        expression += " != '" + conditionalFormat.Text + "'";
                    }
                    else
                    {
                        expression += " != " + conditionalFormat.Value;
                    }

                    break;
                case ConditionalSummaryType.Greater:
                    expression += " > " + conditionalFormat.Value;
                    break;
                case ConditionalSummaryType.GreaterThanEqual:
                    expression += " >= " + conditionalFormat.Value;
                    break;
                case ConditionalSummaryType.Less:
                    expression += " < " + conditionalFormat.Value;
                    break;
                case ConditionalSummaryType.LessThanEqual:
                    expression += " <= " + conditionalFormat.Value;
                    break;
                case ConditionalSummaryType.Contains:
                    expression += " contains '" + conditionalFormat.Text + "'";
                    break;
                case ConditionalSummaryType.NotContains:
                    expression += " does not contain '" + conditionalFormat.Text + "'";
                    break;
                case ConditionalSummaryType.StartsWith:
                    expression += " starts with '" + conditionalFormat.Text + "'";
                    break;
                case ConditionalSummaryType.EndsWith:
                    expression += " ends with '" + conditionalFormat.Text + "'";
                    break;
                case ConditionalSummaryType.BetWeen:
                    // For example, Value 10 and EndValue 20 give "Value between 10 and 20".
                    expression += " between " + conditionalFormat.Value + " and " + conditionalFormat.EndValue;
                    break;
            }

            return expression;
        }

        /// <summary>
        /// Handles the event when add format button is clicked
        /// </summary>
        /// <param name="obj">holds the event information</param>
        private void AddConditionalFormat(object obj)
        {
            EjConditionalFormatting conditionalformat = new EjConditionalFormatting(_mainWindow.ViewModel);
            conditionalformat.ViewModel.MeasureColumnCollection = MeasureColumnCollection;
            conditionalformat.ViewModel.GridItemSource = GridItemSource;
            conditionalformat.ViewModel.GridReport = GridReport;
            conditionalformat.ViewModel.Name = GetConditionalFormatName();

            // The old handler is removed before the new one is added, so at most one dialog
            // handler is subscribed at a time and an earlier dialog's view model never gets the
            // result.
            _eventAggregator.GetEvent<ConditionalFormattingExecution>().Unsubscribe(ConditionalFormattingSubscription);
            // The lambda captures this dialog's view model, so the result handler reads the values
            // entered in this window.
            ConditionalFormattingSubscription = _eventAggregator.GetEvent<ConditionalFormattingExecution>().Subscribe((i) => { this.ViewModel_ConditionExecuted(conditionalformat.ViewModel, i); });

            if (conditionalformat.ViewModel.SelectedMeasure == null)
            {
                // A new rule starts on the first measure column; this throws if the measure column
                // collection is empty.
                conditionalformat.ViewModel.SelectedMeasure = MeasureColumnCollection.First();
            }

            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Alias name", conditionalformat.ViewModel.SelectedMeasure.Alias);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Unique column name", conditionalformat.ViewModel.SelectedMeasure.UniqueColumnName);
                DesignerLogManager.EventLogger.LogEvent("Add button in the Gird conditional format is clicked", DesignerLogManager.EventLogger.Module.WidgetProperty);
            }

            // ShowDialog blocks, so the result handler runs and the collection is updated before
            // Dispose is called.
            conditionalformat.ShowDialog();
            conditionalformat.Dispose();
        }

        /// <summary>
        /// Handles the event when delete format button is clicked
        /// </summary>
        /// <param name="obj">holds the event information</param>
        private void DeleteConditionalFormat(object obj)
        {
            ModifiedConditionalFormatCollection.Remove(SelectedConditionalFormat);
        }

        /// <summary>
        /// Handles the event when edit format button is clicked
        /// </summary>
        /// <param name="obj">holds the event information</param>
        private void EditConditionalFormat(object obj)
        {
            // IsEditMode is read by the result handler while the modal dialog is open, so it must
            // be set before ShowDialog and cleared only after it returns.
            IsEditMode = true;
            EjConditionalFormatting conditionalformat = new EjConditionalFormatting(_mainWindow.ViewModel);
            conditionalformat.ViewModel.MeasureColumnCollection = MeasureColumnCollection;
            conditionalformat.ViewModel.GridItemSource = GridItemSource;
            conditionalformat.ViewModel.GridReport = GridReport;
            conditionalformat.ViewModel.Name = SelectedConditionalFormat.Name;
            // The selected rule is handed to the dialog as its current rule, and the result
            // handler looks up this same rule to find which slot to replace.
            conditionalformat.ViewModel.CurrentConditionalFormatProp = SelectedConditionalFormat as ColumnConditionalFormat;
            conditionalformat.ViewModel.ColumnTitle = SelectedConditionalFormat.ColumnName;
            _eventAggregator.GetEvent<ConditionalFormattingExecution>().Unsubscribe(ConditionalFormattingSubscription);
            ConditionalFormattingSubscription = _eventAggregator.GetEvent<ConditionalFormattingExecution>().Subscribe((i) => { this.ViewModel_ConditionExecuted(conditionalformat.ViewModel, i); });

            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Conditional Format Name", SelectedConditionalFormat.Name);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Column Name", SelectedConditionalFormat.ColumnName);
                DesignerLogManager.EventLogger.LogEvent("Grid conditional formatting window edit clicked and window opened", DesignerLogManager.EventLogger.Module.WidgetProperty);
            }

            conditionalformat.ShowDialog();
            conditionalformat.Dispose();
            IsEditMode = false;
        }

        /// <summary>
        /// Gets the current Conditional format name
        /// </summary>
        /// <returns>Returns the Conditional format name</returns>
        private string GetConditionalFormatName()
        {
            // With no rules the first name is "ConditionalFormat_1".
            if (ModifiedConditionalFormatCollection == null || (ModifiedConditionalFormatCollection != null && ModifiedConditionalFormatCollection.Count == 0))
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "ConditionalFormat", 1);
            }

            // The next number is the number after the first underscore in the last rule's name,
            // plus one. For example, "ConditionalFormat_3" gives "ConditionalFormat_4". It follows
            // only the last rule, so deleting rules can produce a name that is already in use. A
            // last name with no underscore, or a non-number after it, throws here.
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "ConditionalFormat", Convert.ToDouble(ModifiedConditionalFormatCollection[ModifiedConditionalFormatCollection.Count - 1].Name.Split('_')[1], CultureInfo.InvariantCulture) + 1);
        }

        /// <summary>
        /// This method invoke when the current conditional Format window is closed.
        /// </summary>
        /// <param name="sender">Holds the current conditional Format window instance value</param>
        private void OkClick(object sender)
        {
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.LogEvent("Close button in the Grid conditional formatting window is clicked", DesignerLogManager.EventLogger.Module.WidgetProperty);
            }

            // IsCreated is true only when the command parameter is the string "OK"; any other
            // parameter, or a null one, reports that the dialog closed without changes.
            _eventAggregator.GetEvent<MultipleConditionalFormattingExecution>().Publish(new MultipleConditionFormattingEventArgs() { IsCreated = sender != null && sender.Equals("OK") });
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Handles the event when ok button for new format is clicked
        /// </summary>
        /// <param name="sender">instance of sender</param>
        /// <param name="args">event arguments</param>
        private void ViewModel_ConditionExecuted(object sender, ConditionFormattingEventArgs args)
        {
            if (_eventAggregator != null && this.ConditionalFormattingSubscription != null)
            {
                // The subscription is removed on the first result, so each dialog reports back
                // only once.
                _eventAggregator.GetEvent<ConditionalFormattingExecution>().Unsubscribe(this.ConditionalFormattingSubscription);
            }

            if (!args.IsCreated)
            {
                DesignerLogManager.EventLogger.LogEvent("Grid conditional formatting window is closed without applying the changes", DesignerLogManager.EventLogger.Module.WidgetProperty);
                return;
            }

            EjConditionalFormattingViewModel cfw = sender as EjConditionalFormattingViewModel;

            // A confirmed result with no current rule leaves the collection unchanged.
            if (cfw == null || cfw.CurrentConditionalFormatProp == null)
            {
                return;
            }

            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Column Title", cfw.ColumnTitle);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Foreground color", cfw.ForegroundColor);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Background color", cfw.BackgroundColor);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Formatting type", cfw.FormattingType);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Grad formatting type", cfw.GradFormattingType);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Is bold", Convert.ToString(cfw.IsBold));
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Is case sensitive", Convert.ToString(cfw.IsCaseSensitive));
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Is italic", Convert.ToString(cfw.IsItalic));
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Is Strikethrough", Convert.ToString(cfw.IsStrikethrough));
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Is Underline", Convert.ToString(cfw.IsUnderline));
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Selected color type", Convert.ToString(cfw.SelectedColorType));
                // SelectedMeasure is dereferenced without a null check, so this line needs a
                // selected measure when debug logging is on.
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Selected measure", Convert.ToString(cfw.SelectedMeasure.UniqueColumnName));
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Summary type", Convert.ToString(cfw.SummaryType));
                DesignerLogManager.EventLogger.LogEvent("Grid conditional formatting window is closed after applying the changes", DesignerLogManager.EventLogger.Module.WidgetProperty);
            }

            if (ModifiedConditionalFormatCollection == null)
            {
                ModifiedConditionalFormatCollection = new ObservableCollection<ColumnConditionalFormat>();
            }

            // The display text is rebuilt from the final settings before the rule is stored, so
            // the list always shows the text for the saved values.
            cfw.CurrentConditionalFormatProp.DisplayExpression = this.GetConditionExpression(cfw.CurrentConditionalFormatProp);

            if (IsEditMode)
            {
                // If the selected rule is not in the working copy, index is -1 and the loop below
                // copies the collection without putting the edited rule in.
                int index = ModifiedConditionalFormatCollection.IndexOf(SelectedConditionalFormat);
                ObservableCollection<ColumnConditionalFormat> modifiedConditionalFormatCollection =
             new ObservableCollection<ColumnConditionalFormat>();

                for (int i = 0; i < ModifiedConditionalFormatCollection.Count; i++)
                {
                    if (index == i)
                    {
                        modifiedConditionalFormatCollection.Add(cfw.CurrentConditionalFormatProp);
                    }
                    else
                    {
                        modifiedConditionalFormatCollection.Add(ModifiedConditionalFormatCollection[i]);
                    }
                }

                // The collection is replaced by a new one instead of being changed in place, so
                // the setter raises a change notification and bound views reload the whole list.
                ModifiedConditionalFormatCollection = modifiedConditionalFormatCollection;
            }
            else
            {
                // A new rule is always added at the end, and this is the last entry
                // GetConditionalFormatName reads to number the next rule.
                ModifiedConditionalFormatCollection.Add(cfw.CurrentConditionalFormatProp);
            }
        }
        #endregion
    }

    /// <summary>
    /// This class is used as custom event for condition formatting completion
    /// </summary>
    public class MultipleConditionalFormattingExecution : PubSubEvent<MultipleConditionFormattingEventArgs>
    {
    }

    /// <summary>
    /// This class acts as event argument for completing condition formatting
    /// </summary>
    public class MultipleConditionFormattingEventArgs : EventArgs
    {

        /// <summary>
        /// Gets or sets a value indicating whether the format is created.
        /// </summary>
        public bool IsCreated { get; set; }
    }
}
