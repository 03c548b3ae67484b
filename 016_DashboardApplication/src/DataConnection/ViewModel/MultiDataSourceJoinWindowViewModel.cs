/*
 * Backs a dialog in which the user builds join relations between data sources held by the shared
 * blending engines. Each row is a MultiDataSourceJoinWindowModel, and MultiDataSourceJoin points
 * at the row being worked on. Adding a row fills it with defaults and then runs the left-source
 * and left-column handlers, so that the right-side lists are filtered the same way they are for
 * manual picks. Picking a left source limits the right sources to engines that share its
 * connection string. Picking a left column limits the right columns to ones of the same column
 * type. Update validates all rows, copies them into Relations and signals the window to close;
 * Cancel only sets the flags.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.DesignerLogManager;
    using static DashboardApplication.DesignerLogManager.EventLogger;
    using DashboardApplication.Helpers;
    using DashboardApplication.ViewModel;
    using Localization;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Serialization.Serialization.DataSources;
    using CustomControls;

    /// <summary>
    /// Class MultiDataSourceJoinWindowViewModel.
    /// </summary>
    public class MultiDataSourceJoinWindowViewModel : ViewModelBase
    {
        #region Private Fields

        /// <summary>
        /// Rows shown in the window, in the order they were added; IsValidRelationship treats the
        /// last entry as the newest.
        /// </summary>
        private ObservableCollection<MultiDataSourceJoinWindowModel> _multiDataSourceJoinRelations;

        /// <summary>
        /// Row that the handlers below act on; each selection handler first reassigns it from its
        /// command parameter, so the rest of that handler works on that row.
        /// </summary>
        private MultiDataSourceJoinWindowModel _multiDataSourceJoin;

        /// <summary>
        /// Set to true by a successful Update and by Cancel; the change notification is what lets a
        /// bound view close itself.
        /// </summary>
        private bool _closeWindow;

        /// <summary>
        /// Written by IsValidRelationship just before it returns false; Add and Update show it in
        /// an alert box.
        /// </summary>
        public string ErrorText;
        /// <summary>
        /// Update appends one entry per row; nothing in this class clears the list.
        /// </summary>
        public List<MultiDataSourceJoinRelation> Relations = new List<MultiDataSourceJoinRelation>();

        /// <summary>
        /// The window starts out treated as cancelled; only a successful Update swaps both flags,
        /// and Cancel or a failed Update puts them back.
        /// </summary>
        public bool OkClicked = false;
        public bool Cancelclicked = true;

        /// <summary>
        /// Copy of BlendingDataEngine.BlendingEngines taken in the constructor; source and column
        /// lookups by DataSourceName run against this copy.
        /// </summary>
        public List<RelationalEngine> DataEngines = new List<RelationalEngine>();

        #endregion Private Fields

        #region Dependency Properities

        public ObservableCollection<MultiDataSourceJoinWindowModel> MultiDataSourceJoinRelations
        {
            get
            {
                return _multiDataSourceJoinRelations;
            }

            set
            {
                _multiDataSourceJoinRelations = value;
                OnPropertyChanged("MultiDataSourceJoinRelations");
            }
        }

        /// <summary>
        /// Source names chosen before the window opens; when not empty, Add uses them instead of
        /// the first list entries.
        /// </summary>
        public string controlDesignerSelectedLeftDatasource { get; set; }
        public string controlDesignerSelectedRightDatasource { get; set; }

        public MultiDataSourceJoinWindowModel MultiDataSourceJoin
        {
            get
            {
                return _multiDataSourceJoin;
            }

            set
            {
                _multiDataSourceJoin = value;
                OnPropertyChanged("MultiDataSourceJoin");
            }
        }

        public bool CloseWindow
        {
            get
            {
                return _closeWindow;
            }

            set
            {
                _closeWindow = value;
                OnPropertyChanged("CloseWindow");
            }
        }

        #endregion Dependency Properities

        #region Command Handling

        /// <summary>
        /// Gets or sets the AddRelationCommand.
        /// </summary>
        public ICommand AddRelationCommand { get; set; }

        /// <summary>
        /// Gets or sets the RemoveRelationCommand.
        /// </summary>
        public ICommand RemoveRelationCommand { get; set; }

        /// <summary>
        /// Gets or sets the UpdateRelationCommand.
        /// </summary>
        public ICommand UpdateRelationCommand { get; set; }

        /// <summary>
        /// Gets or sets the CancelRelationCommand.
        /// </summary>
        public ICommand CancelRelationCommand { get; set; }

        /// <summary>
        /// Gets or sets the RightDataSourceSelectionChanged.
        /// </summary>
        public ICommand RightDataSourceSelectionChanged { get; set; }

        /// <summary>
        /// Gets or sets the LeftDataSourceSelectionChanged.
        /// </summary>
        public ICommand LeftDataSourceSelectionChanged { get; set; }

        /// <summary>
        /// Gets or sets the LeftDataSourceColumnSelectionChanged.
        /// </summary>
        public ICommand LeftDataSourceColumnSelectionChanged { get; set; }

        #endregion Command Handling

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the MultiDataSourceJoinWindowViewModel class.
        /// </summary>
        public MultiDataSourceJoinWindowViewModel()
        {
            // The collection is created first because Add and IsValidRelationship read its Count
            // and contents without a null guard.
            MultiDataSourceJoinRelations = new ObservableCollection<MultiDataSourceJoinWindowModel>();
            this.AddRelationCommand = new RelayCommand(this.Add_RelationCommand);
            this.UpdateRelationCommand = new RelayCommand(this.Update_RelationCommand);
            this.CancelRelationCommand = new RelayCommand(this.Cancel_RelationCommand);
            this.RemoveRelationCommand = new RelayCommand(this.Remove_RelationCommand);
            this.RightDataSourceSelectionChanged = new RelayCommand(this.RightDataSource_SelectionChanged);
            this.LeftDataSourceSelectionChanged = new RelayCommand(this.LeftDataSource_SelectionChanged);
            this.LeftDataSourceColumnSelectionChanged = new RelayCommand(this.LeftDataSourceColumn_SelectionChanged);
            // When the global engine list is null or empty, DataEngines stays empty and new rows
            // get no left sources.
            if (BlendingDataEngine.BlendingEngines != null && BlendingDataEngine.BlendingEngines.Count > 0)
            {
                foreach (var engine in BlendingDataEngine.BlendingEngines)
                {
                    DataEngines.Add(engine);
                }
            }
        }

        /// <summary>
        /// Checks whether relation is valid.
        /// </summary>
        /// <returns></returns>
        public bool IsValidRelationship()
        {
            // First rule: every row needs both source names and both columns. With no rows at all,
            // Any is false and this check passes.
            if (MultiDataSourceJoinRelations.Any(i => string.IsNullOrEmpty(i.LeftDataSource) || string.IsNullOrEmpty(i.RightDataSource) || i.LeftDataSourceColumn == null || i.RightDataSourceColumn == null))
            {
                ErrorText = ResourceWrapper.JoinRelationFieldsValidation;
                return false;
            }
            if ((MultiDataSourceJoinRelations != null) && (MultiDataSourceJoinRelations.Count > 0))
            {
                // Second rule: only the newest row is compared with the others, in both
                // directions. Example: rows (A,B) then (B,A); the last row's left B equals the
                // first row's right B and its right A equals the first row's left A, so validation
                // fails.
                var lastRelationship = MultiDataSourceJoinRelations.Last();
                if (MultiDataSourceJoinRelations.Any(i => i != lastRelationship && ((i.LeftDataSource == lastRelationship.LeftDataSource && i.RightDataSource == lastRelationship.RightDataSource) || (i.LeftDataSource == lastRelationship.RightDataSource && i.RightDataSource == lastRelationship.LeftDataSource))))
                {
                    ErrorText = ResourceWrapper.JoinRelationFieldsValidationTextForMultipleRelation;
                    return false;
                }
            }
            // An empty collection reaches here as well, so Update with no rows succeeds and adds
            // nothing to Relations.
            return true;
        }

        private void Add_RelationCommand(object parameter)
        {
            // Validation is skipped while the list is empty, so the first row can always be added;
            // later rows are blocked while any existing row is invalid.
            if (MultiDataSourceJoinRelations.Count > 0)
            {
                if (!IsValidRelationship())
                {
                    AlertBox.Show(this.ErrorText, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            this.MultiDataSourceJoin = new MultiDataSourceJoinWindowModel();
            // Left sources are filled only when more than one engine exists, and only from engines
            // whose connection type is SQLSERVER.
            if (DataEngines.Count > 1)
            {
                foreach (var engine in DataEngines)
                {
                    if (engine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SQLSERVER)
                    {
                        this.MultiDataSourceJoin.LeftDataSources.Add(engine.DataSourceName);
                    }
                }
            }
            this.MultiDataSourceJoin.RightDataSourceColumnEnable = false;
            this.MultiDataSourceJoin.LeftDataSourceColumnEnable = false;
            // A preselected left source wins; otherwise the first candidate is used, and with no
            // candidates the model keeps its own initial value.
            if (!string.IsNullOrEmpty(controlDesignerSelectedLeftDatasource))
            {
                this.MultiDataSourceJoin.LeftDataSource = controlDesignerSelectedLeftDatasource;
            }
            else
            {
                this.MultiDataSourceJoin.LeftDataSource = this.MultiDataSourceJoin.LeftDataSources != null && this.MultiDataSourceJoin.LeftDataSources.Count > 0 ? this.MultiDataSourceJoin.LeftDataSources.First() : this.MultiDataSourceJoin.LeftDataSource;
            }
            // Running the left handler builds this row's right-source and left-column lists; it
            // has to run before the right source is chosen from those lists below.
            if (!string.IsNullOrEmpty(this.MultiDataSourceJoin.LeftDataSource))
                LeftDataSource_SelectionChanged(MultiDataSourceJoin);
            // The right source is chosen after RightDataSources has been filtered. The
            // right-source handler is not called here, so right columns come only from the
            // left-column handler further down.
            if (!string.IsNullOrEmpty(controlDesignerSelectedRightDatasource))
            {
                this.MultiDataSourceJoin.RightDataSource = controlDesignerSelectedRightDatasource;
            }
            else
            {
                this.MultiDataSourceJoin.RightDataSource = this.MultiDataSourceJoin.RightDataSources != null && this.MultiDataSourceJoin.RightDataSources.Count > 0 ? this.MultiDataSourceJoin.RightDataSources.First() : this.MultiDataSourceJoin.RightDataSource;
            }
            // Picks the first left column, then runs the handler that fills the right columns
            // whose ColumnType matches it.
            this.MultiDataSourceJoin.LeftDataSourceColumn = this.MultiDataSourceJoin.LeftDataSourceColumns != null && this.MultiDataSourceJoin.LeftDataSourceColumns.Count > 0 ? this.MultiDataSourceJoin.LeftDataSourceColumns.First() : this.MultiDataSourceJoin.LeftDataSourceColumn;
            if (this.MultiDataSourceJoin.LeftDataSourceColumn != null)
                LeftDataSourceColumn_SelectionChanged(MultiDataSourceJoin);
            // With no type-matching right column, RightDataSourceColumn keeps its current value,
            // which may be null and then fails validation.
            this.MultiDataSourceJoin.RightDataSourceColumn = this.MultiDataSourceJoin.RightDataSourceColumns != null && this.MultiDataSourceJoin.RightDataSourceColumns.Count > 0 ? this.MultiDataSourceJoin.RightDataSourceColumns.First() : this.MultiDataSourceJoin.RightDataSourceColumn;
            // The row is added only after its lists and selections are set.
            MultiDataSourceJoinRelations.Add(this.MultiDataSourceJoin);
            if (EventLog.IsDebugEnabled)
            {
                EventLogger.LogEvent("Added relationship.", Module.RelationshipManager);
            }
        }
        /// <summary>
        /// Triggers When UpdateRelationCommand get invoked.
        /// </summary>
        /// <param name="parameter">command parameter</param>
        private void Update_RelationCommand(object parameter)
        {
            // On failure the dialog stays open and the flags are reset to the cancelled state.
            if (IsValidRelationship() == false)
            {
                AlertBox.Show(this.ErrorText, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                OkClicked = false;
                Cancelclicked = true;
                return;
            }
            else
            {
                // Flags and CloseWindow are set before Relations is filled, so code that reacts to
                // CloseWindow runs before the loop below.
                Cancelclicked = false;
                OkClicked = true;
                this.CloseWindow = true;
                if ((MultiDataSourceJoinRelations != null) && (MultiDataSourceJoinRelations.Count > 0))
                {
                    foreach (var relationship in MultiDataSourceJoinRelations)
                    {
                        // Each row becomes a relation that stores column UniqueColumnName values
                        // instead of SchemaInfo objects; validation has already made sure both
                        // columns are non-null.
                        Relations.Add(new MultiDataSourceJoinRelation
                                          {
                                              LeftDataSource = relationship.LeftDataSource,
                                              RightDataSource = relationship.RightDataSource,
                                              LeftDataSourceColumn = relationship.LeftDataSourceColumn.UniqueColumnName,
                                              RightDataSourceColumn = relationship.RightDataSourceColumn.UniqueColumnName
                                          });
                    }
                }
                if (EventLog.IsDebugEnabled)
                {
                    EventLogger.LogEvent("Updated relationship.", Module.RelationshipManager);
                }
            }
        }

        /// <summary>
        /// Cancel leaves Relations as it is and only sets the flags and closes the window.
        /// </summary>
        private void Cancel_RelationCommand(object parameter)
        {
            Cancelclicked = true;
            OkClicked = false;
            this.CloseWindow = true;
            if (EventLog.IsDebugEnabled)
            {
                EventLogger.LogEvent("Relationship window closed.", Module.RelationshipManager);
            }
        }

        /// <summary>
        /// The parameter is the row supplied by the view; a null parameter does nothing.
        /// </summary>
        private void Remove_RelationCommand(object parameter)
        {
            if (parameter != null)
            {
                // The value is cast with as, so a parameter of another type is passed to Remove as
                // null.
                MultiDataSourceJoinRelations.Remove(parameter as MultiDataSourceJoinWindowModel);
                if (EventLog.IsDebugEnabled)
                {
                    EventLogger.LogEvent("Removed relationship.", Module.RelationshipManager);
                }
            }
        }

        /// <summary>
        /// Rebuilds the right-source list and the left-column list for the row passed in; nothing
        /// happens when the row has no left source.
        /// </summary>
        private void LeftDataSource_SelectionChanged(object parameter)
        {
            this.MultiDataSourceJoin = parameter as MultiDataSourceJoinWindowModel;
            if (this.MultiDataSourceJoin != null && string.IsNullOrEmpty(this.MultiDataSourceJoin.LeftDataSource) == false)
            {
                // The connection string is looked up in the global engine list. Right sources are
                // then the DataEngines entries with that same connection string, minus the left
                // source itself. Example: A and B share connection X and C uses Y; choosing A
                // gives right sources [B].
                var connectionString = BlendingDataEngine.BlendingEngines.FirstOrDefault(i => i.DataSourceName == this.MultiDataSourceJoin.LeftDataSource).ConnectionString;
                // The current right source is saved because clearing the bound list may reset the
                // selection.
                var selectedDataSource = this.MultiDataSourceJoin.RightDataSource;
                this.MultiDataSourceJoin.RightDataSources.Clear();
                DataEngines.ForEach(engine =>
                {
                    if (connectionString == engine.ConnectionString && engine.DataSourceName != this.MultiDataSourceJoin.LeftDataSource)
                    {
                        this.MultiDataSourceJoin.RightDataSources.Add(engine.DataSourceName);
                    }
                });
                // The saved right source is put back. If the new list no longer contains it, the
                // right source, its column list and its selected column are all cleared.
                this.MultiDataSourceJoin.RightDataSource = selectedDataSource;
                if (!this.MultiDataSourceJoin.RightDataSources.Any(i => i == this.MultiDataSourceJoin.RightDataSource))
                {
                    this.MultiDataSourceJoin.RightDataSource = string.Empty;
                    this.MultiDataSourceJoin.RightDataSourceColumnEnable = false;
                    this.MultiDataSourceJoin.RightDataSourceColumn = null;
                    this.MultiDataSourceJoin.RightDataSourceColumns.Clear();
                }
                // Left columns are flattened from each schema group of the left engine, skipping
                // the group named "Expression Fields".
                this.MultiDataSourceJoin.LeftDataSourceColumns.Clear();
                foreach (var eachSchemaInfo in DataEngines.First(i => i.DataSourceName == this.MultiDataSourceJoin.LeftDataSource).OriginalSchemaInfoCollection)
                {
                    if (eachSchemaInfo.ColumnName != "Expression Fields")
                        eachSchemaInfo.SchemaInfoCollection.ForEach(i => this.MultiDataSourceJoin.LeftDataSourceColumns.Add(i));
                }
                // The left column picker is enabled only after its list has been filled.
                this.MultiDataSourceJoin.LeftDataSourceColumnEnable = true;
                if (EventLog.IsDebugEnabled)
                {
                    EventLogger.LogEvent("Left Data source selection changed.", Module.RelationshipManager);
                }
            }
        }

        /// <summary>
        /// Rebuilds the right columns when the right source changes, keeping only columns whose
        /// ColumnType equals the left column's. With no left column chosen, the list stays empty.
        /// </summary>
        private void RightDataSource_SelectionChanged(object parameter)
        {
            this.MultiDataSourceJoin = parameter as MultiDataSourceJoinWindowModel;
            if (this.MultiDataSourceJoin != null && string.IsNullOrEmpty(this.MultiDataSourceJoin.RightDataSource) == false)
            {
                // The current right column is saved before the clear, which may reset the bound
                // selection.
                SchemaInfo rightDataSourceColumn = this.MultiDataSourceJoin.RightDataSourceColumn;
                this.MultiDataSourceJoin.RightDataSourceColumns.Clear();
                if (this.MultiDataSourceJoin.LeftDataSourceColumn != null)
                    foreach (var eachSchemaInfo in DataEngines.First(i => i.DataSourceName == this.MultiDataSourceJoin.RightDataSource).OriginalSchemaInfoCollection)
                    {
                        if (eachSchemaInfo.ColumnName != "Expression Fields")
                            eachSchemaInfo.SchemaInfoCollection.ForEach(i =>
                            {
                                if (i.ColumnType == this.MultiDataSourceJoin.LeftDataSourceColumn.ColumnType)
                                    this.MultiDataSourceJoin.RightDataSourceColumns.Add(i);
                            });
                    }
                // The saved column is put back only if it passed the type filter. Otherwise
                // RightDataSourceColumn is not set here, unlike the left-column handler, which
                // sets it to null.
                if (this.MultiDataSourceJoin.RightDataSourceColumns.Count > 0 && this.MultiDataSourceJoin.RightDataSourceColumns.Contains(rightDataSourceColumn))
                {
                    this.MultiDataSourceJoin.RightDataSourceColumn = rightDataSourceColumn;
                }

                // The right column picker is enabled even when the filtered list is empty.
                this.MultiDataSourceJoin.RightDataSourceColumnEnable = true;
                if (EventLog.IsDebugEnabled)
                {
                    EventLogger.LogEvent("Right Data source selection changed.", Module.RelationshipManager);
                }
            }
        }

        /// <summary>
        /// Same type filter as the right-source handler, but run when the left column changes.
        /// Nothing happens until a right source is chosen. Add also calls it directly to fill the
        /// right columns of a new row.
        /// </summary>
        private void LeftDataSourceColumn_SelectionChanged(object parameter)
        {
            this.MultiDataSourceJoin = parameter as MultiDataSourceJoinWindowModel;
            // The guard tests the right source, not the left column, because the right source is
            // what selects the engine whose columns are listed.
            if (this.MultiDataSourceJoin != null && string.IsNullOrEmpty(this.MultiDataSourceJoin.RightDataSource) == false)
            {
                SchemaInfo rightDataSourceColumn = this.MultiDataSourceJoin.RightDataSourceColumn;
                this.MultiDataSourceJoin.RightDataSourceColumns.Clear();
                if (this.MultiDataSourceJoin.LeftDataSourceColumn != null)
                    foreach (var eachSchemaInfo in DataEngines.First(i => i.DataSourceName == this.MultiDataSourceJoin.RightDataSource).OriginalSchemaInfoCollection)
                    {
                        if (eachSchemaInfo.ColumnName != "Expression Fields")
                            eachSchemaInfo.SchemaInfoCollection.ForEach(i =>
                            {
                                if (i.ColumnType == this.MultiDataSourceJoin.LeftDataSourceColumn.ColumnType)
                                    this.MultiDataSourceJoin.RightDataSourceColumns.Add(i);
                            });
                    }
                // The earlier right column is put back only if it still fits the type filter;
                // otherwise the right column is cleared until the user picks again.
                this.MultiDataSourceJoin.RightDataSourceColumn = this.MultiDataSourceJoin.RightDataSourceColumns.Contains(rightDataSourceColumn) ? rightDataSourceColumn : null;
                // The right column picker is enabled after the filtered list is rebuilt.
                this.MultiDataSourceJoin.RightDataSourceColumnEnable = true;
                if (EventLog.IsDebugEnabled)
                {
                    EventLogger.LogEvent("Left Data source Column selection changed.", Module.RelationshipManager);
                }
            }
        }

        #endregion Constructor
    }
}
