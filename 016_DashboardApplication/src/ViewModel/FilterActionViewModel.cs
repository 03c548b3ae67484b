/*
 * Backs the filter configuration window with a working copy of the designer's master/slave filter
 * actions. The static widget list is filled by AddAllControlsToMasterList before the constructor
 * runs, and the constructor copies only the actions whose master is still in that list. Picking a
 * master (SetActiveMaster, then GenerateFilterActionsForMaster) loads its columns and profiles,
 * and setting SelectedFilterName rebuilds the slaves, cases and scheme shown. Every edit finds its
 * profile through GetFilterAction, which uses the selected master and the trimmed profile name.
 * OK_Click compares the masters at open with the masters now and records the flag changes and the
 * new action list inside one command transaction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// The filter configuration window: the master widgets of the dashboard, the filter profiles of
    /// each master with the widgets a profile filters, and the filter cases that join a master's
    /// columns to the columns of another data source. It works on a copy of the dashboard's filter
    /// actions; OK stores them through undoable commands.
    /// </summary>
    public class FilterActionViewModel : ViewModelBase
    {
        /// <summary>The data widgets of the current dashboard, each a possible master or slave.</summary>
        private static readonly List<MasterInformation> MastersList = new List<MasterInformation>();

        /// <summary>
        /// Supplies MasterSlaveFilterActions when the window opens, and CurrentDashboardReport and
        /// the designer itself to the commands built in OK_Click.
        /// </summary>
        private readonly DashboardDesigner designer;

        /// <summary>
        /// Working copy that all edits change. It reaches the designer only through
        /// SetMasterSlaveFilterActionCommand in OK_Click. GetMasterAction uses the first entry
        /// whose MasterControlName matches.
        /// </summary>
        private readonly List<MasterSlaveFilterAction> actions;

        /// <summary>
        /// Master names as they were when the window opened. OK_Click compares them with the
        /// current masters to find which widgets gain or lose the master flag.
        /// </summary>
        private readonly List<string> initialMasters;

        /// <summary>
        /// Read by GetMasterAction. While it is null, every profile lookup returns null, so profile
        /// and case edits do nothing.
        /// </summary>
        private MasterInformation selectedMaster;

        private FilterNameModel selectedFilterName;

        private ObservableCollection<MasterInformation> masterCollectionList;

        private ObservableCollection<SlaveInformation> slaveCollectionList;

        private ObservableCollection<FilterNameModel> filterNames = new ObservableCollection<FilterNameModel>();

        private ObservableCollection<FilterShell> filterCases = new ObservableCollection<FilterShell>();

        private ObservableCollection<ColumnAliasPair> sourceColumns;

        private ObservableCollection<ColumnAliasPair> targetColumns;

        private ObservableCollection<string> targetDataSources;

        /// <summary>
        /// Backing field that the SelectedFilterName setter writes directly, so that loading a
        /// profile does not write its scheme back into that profile.
        /// </summary>
        private FilterActionScheme filterScheme;

        private string errorText;

        private string editingText = string.Empty;

        private bool isEdit;

        private bool isInitialFocus;

        private bool isNewFilterCreate;

        /// <summary>
        /// Reads the static MastersList, so AddAllControlsToMasterList must already have run for
        /// this designer.
        /// </summary>
        public FilterActionViewModel(DashboardDesigner designer)
        {
            this.designer = designer;
            this.OkButton = new RoutedCommand();
            this.CancelButton = new RoutedCommand();
            // Holds the widgets present now; a later Clear of the static list does not empty it.
            this.ControlPropertiesCollection = new ObservableCollection<MasterInformation>(MastersList);
            // Builds new action, profile, slave and case lists, so edits to these lists do not
            // reach the designer before OK. Masters that are no longer widgets are dropped: with
            // actions for widgets A and B where B was deleted, only A's copy is kept.
            this.actions = (designer.MasterSlaveFilterActions ?? new List<MasterSlaveFilterAction>())
                .Where(i => MastersList.Any(m => m.ReportName == i.MasterControlName))
                .Select(i => new MasterSlaveFilterAction
                {
                    MasterControlName = i.MasterControlName,
                    FilterActions = i.FilterActions.Select(a => new FilterAction
                    {
                        FilterActionName = a.FilterActionName,
                        IsFilterCasesCustomized = a.IsFilterCasesCustomized,
                        IsSlavesCustomized = a.IsSlavesCustomized,
                        FilterScheme = a.FilterScheme,
                        Slaves = a.Slaves.ToList(),
                        FilterCases = a.FilterCases.ToList()
                    }).ToList()
                }).ToList();
            // Taken from the filtered copy, so a deleted master never counts as removed in
            // OK_Click.
            this.initialMasters = this.actions.Select(i => i.MasterControlName).ToList();
            // Keeps the order of MastersList, not the order of the stored actions.
            this.MasterCollectionList = new ObservableCollection<MasterInformation>(MastersList.Where(m => this.initialMasters.Contains(m.ReportName)));
        }

        public ICommand OkButton { get; private set; }

        public ICommand CancelButton { get; private set; }

        /// <summary>Gets every data widget of the dashboard.</summary>
        public ObservableCollection<MasterInformation> ControlPropertiesCollection { get; private set; }

        /// <summary>Gets the widgets that are not masters yet, offered by the add master window.</summary>
        public ObservableCollection<PendingMaster> PendingMasters { get; private set; }

        public ObservableCollection<MasterInformation> MasterCollectionList
        {
            get { return this.masterCollectionList; }
            set { this.masterCollectionList = value; this.OnPropertyChanged("MasterCollectionList"); }
        }

        public ObservableCollection<SlaveInformation> SlaveCollectionList
        {
            get { return this.slaveCollectionList; }
            set { this.slaveCollectionList = value; this.OnPropertyChanged("SlaveCollectionList"); }
        }

        public ObservableCollection<FilterNameModel> FilterNames
        {
            get { return this.filterNames; }
            set { this.filterNames = value; this.OnPropertyChanged("FilterNames"); }
        }

        public ObservableCollection<FilterShell> FilterCases
        {
            get { return this.filterCases; }
            set { this.filterCases = value; this.OnPropertyChanged("FilterCases"); }
        }

        /// <summary>Gets or sets the columns of the selected master's data source.</summary>
        public ObservableCollection<ColumnAliasPair> SourceColumns
        {
            get { return this.sourceColumns; }
            set { this.sourceColumns = value; this.OnPropertyChanged("SourceColumns"); }
        }

        /// <summary>Gets or sets the columns of the target data source of the case being edited.</summary>
        public ObservableCollection<ColumnAliasPair> TargetColumns
        {
            get { return this.targetColumns; }
            set { this.targetColumns = value; this.OnPropertyChanged("TargetColumns"); }
        }

        /// <summary>Gets or sets the data sources a case may target, the master's own included.</summary>
        public ObservableCollection<string> TargetDataSources
        {
            get { return this.targetDataSources; }
            set { this.targetDataSources = value; this.OnPropertyChanged("TargetDataSources"); }
        }

        public MasterInformation SelectedMaster
        {
            get { return this.selectedMaster; }
            set { this.selectedMaster = value; this.OnPropertyChanged("SelectedMaster"); }
        }

        /// <summary>Gets or sets the selected filter profile; its slaves, cases and scheme are shown.</summary>
        public FilterNameModel SelectedFilterName
        {
            get
            {
                return this.selectedFilterName;
            }

            set
            {
                this.selectedFilterName = value;
                this.OnPropertyChanged("SelectedFilterName");
                // Null when there is no profile or no selected master, which leaves every slave
                // unchecked and the case list empty.
                var action = value == null ? null : this.GetFilterAction(value.DisplayName);
                // Lists every widget except the master. A widget is checked when the profile's
                // Slaves list contains its ReportName.
                this.SlaveCollectionList = this.selectedMaster == null ? new ObservableCollection<SlaveInformation>() : new ObservableCollection<SlaveInformation>(MastersList
                    .Where(i => i.ReportName != this.selectedMaster.ReportName)
                    .Select(i => new SlaveInformation { DisplayName = i.DisplayName, ReportName = i.ReportName, IsSelected = action != null && action.Slaves.Contains(i.ReportName) }));
                // Copies the profile's cases into a separate collection. Later changes to
                // action.FilterCases appear only when this property is assigned again, as
                // GenerateFilterCasesForFilter does.
                this.FilterCases = new ObservableCollection<FilterShell>(action == null ? new List<FilterShell>() : action.FilterCases);
                // Writes the field rather than the property. Going through the setter would store
                // the loaded value back into the profile; the change notice is raised by hand
                // instead.
                this.filterScheme = action == null ? default(FilterActionScheme) : action.FilterScheme;
                this.OnPropertyChanged("FilterScheme");
            }
        }

        /// <summary>Gets or sets how the selected profile filters: by the cases it is given or by all rows.</summary>
        public FilterActionScheme FilterScheme
        {
            get
            {
                return this.filterScheme;
            }

            set
            {
                this.filterScheme = value;
                // Stores the scheme on the selected profile. With no profile selected, only the
                // shown value changes.
                var action = this.selectedFilterName == null ? null : this.GetFilterAction(this.selectedFilterName.DisplayName);
                if (action != null)
                {
                    action.FilterScheme = value;
                }

                this.OnPropertyChanged("FilterScheme");
            }
        }

        public string ErrorText
        {
            get { return this.errorText; }
            set { this.errorText = value; this.OnPropertyChanged("ErrorText"); }
        }

        /// <summary>Gets or sets the profile name as it was before a rename started.</summary>
        public string EditingText
        {
            get { return this.editingText; }
            set { this.editingText = value; this.OnPropertyChanged("EditingText"); }
        }

        /// <summary>Gets or sets whether an existing profile is being renamed.</summary>
        public bool IsEdit
        {
            get { return this.isEdit; }
            set { this.isEdit = value; this.OnPropertyChanged("IsEdit"); }
        }

        public bool IsInitialFocus
        {
            get { return this.isInitialFocus; }
            set { this.isInitialFocus = value; this.OnPropertyChanged("IsInitialFocus"); }
        }

        /// <summary>Gets or sets whether the case being edited is a new one.</summary>
        public bool IsNewFilterCreate
        {
            get { return this.isNewFilterCreate; }
            set { this.isNewFilterCreate = value; this.OnPropertyChanged("IsNewFilterCreate"); }
        }

        public bool IsMasterCollectionSortedDescription { get; set; }

        public bool IsSlaveCollectionSortedDescription { get; set; }

        /// <summary>Set when the window is done, which closes it.</summary>
        public bool IsFinished { get; private set; }

        /// <summary>Lists every data widget of the designer's dashboard.</summary>
        internal static void AddAllControlsToMasterList(DashboardDesigner designer)
        {
            // Cleared first, so a call with a null designer or no open dashboard leaves no widgets
            // listed.
            MastersList.Clear();
            if (designer == null || designer.CurrentDashboardReport == null)
            {
                return;
            }

            // Only DashboardDataControl entries are listed. The key in AddedControls becomes the
            // ReportName that actions, slaves and cases refer to.
            MastersList.AddRange(designer.CurrentDashboardReport.AddedControls.Where(i => i.Value is DashboardDataControl).Select(i => new MasterInformation
            {
                ReportName = i.Key,
                DisplayName = i.Value.DisplayName,
                ControlType = i.Value.GetType().Name
            }));
        }

        /// <summary>A deleted widget is no longer a master or slave.</summary>
        internal static void RemoveFromMastersList(string controlName)
        {
            MastersList.RemoveAll(i => i.ReportName == controlName);
        }

        internal static void ToggleMasterFilterProperty(DashboardControl control, bool value)
        {
            // Controls that are not data widgets have no master flag and are left as they are.
            var dataControl = control as DashboardDataControl;
            if (dataControl != null)
            {
                dataControl.IsMasterFilter = value;
            }
        }

        internal bool IsFilterCaseEditOrNew()
        {
            // True while a new case is unsaved or any existing case is open for editing.
            return this.IsNewFilterCreate || this.FilterCases.Any(i => i.IsEdit);
        }

        internal bool IsFilterNameInEditMode()
        {
            return this.FilterNames.Any(i => i.IsInEditMode);
        }

        /// <summary>Ends every case edit: a new case not saved is dropped.</summary>
        internal void CrearFitlerCaseEditMode()
        {
            // Treats the last case in the list as the unsaved new one, so new cases must be
            // appended at the end.
            if (this.IsNewFilterCreate)
            {
                var unsaved = this.FilterCases.LastOrDefault();
                if (unsaved != null)
                {
                    this.FilterCases.Remove(unsaved);
                }

                this.IsNewFilterCreate = false;
            }

            // Closes open edits on the shown cases only; the profile's stored cases are not
            // changed here.
            foreach (var filterCase in this.FilterCases)
            {
                filterCase.IsEdit = false;
            }
        }

        /// <summary>The widgets not yet masters, for the add master window.</summary>
        internal void GeneratePendingMasters()
        {
            // Lists every widget not yet a master, as new entries so that checking them changes
            // neither list.
            this.PendingMasters = new ObservableCollection<PendingMaster>(this.ControlPropertiesCollection
                .Where(i => this.MasterCollectionList.All(m => m.ReportName != i.ReportName))
                .Select(i => new PendingMaster { ReportName = i.ReportName, DisplayName = i.DisplayName }));
        }

        /// <summary>The widgets checked in the add master window become masters.</summary>
        internal void SetSelectedControlsAsMaster()
        {
            // PendingMasters must already have been built by GeneratePendingMasters. Each checked
            // entry has a match in ControlPropertiesCollection because the list was built from it.
            foreach (var pending in this.PendingMasters.Where(i => i.IsSelected))
            {
                var control = this.ControlPropertiesCollection.First(i => i.ReportName == pending.ReportName);
                var master = new MasterInformation { ReportName = control.ReportName, DisplayName = control.DisplayName, ControlType = control.ControlType, ControlSubtype = control.ControlSubtype };
                this.MasterCollectionList.Add(master);
                // Gives the new master an entry of its own, which GetMasterAction needs before any
                // profile can be added to it.
                this.actions.Add(new MasterSlaveFilterAction { MasterControlName = master.ReportName });
            }
        }

        /// <summary>Removes the selected master with its profiles; -1 when none is selected.</summary>
        internal int RemoveMasterControl()
        {
            if (this.SelectedMaster == null)
            {
                return -1;
            }

            // Drops every entry for the master, profiles included; OK_Click then turns its master
            // flag off.
            this.actions.RemoveAll(i => i.MasterControlName == this.SelectedMaster.ReportName);
            this.MasterCollectionList.Remove(this.MasterCollectionList.FirstOrDefault(i => i.ReportName == this.SelectedMaster.ReportName));
            // Cleared before SelectedFilterName, so the setter that follows finds no master and
            // empties the slaves, cases and scheme.
            this.SelectedMaster = null;
            this.FilterNames = new ObservableCollection<FilterNameModel>();
            this.SelectedFilterName = null;
            return 0;
        }

        /// <summary>Makes a master current: its data source's columns and the data sources its cases may target.</summary>
        internal void SetActiveMaster(MasterInformation master)
        {
            // Drops an unsaved case first, so a case begun for the previous master does not stay
            // in the list.
            this.CrearFitlerCaseEditMode();
            string dataSource = GetDataSourceName(master.ReportName);
            this.SourceColumns = GetColumns(dataSource);
            // Offers every known data source, the master's own included.
            this.TargetDataSources = new ObservableCollection<string>(DataSourceWizardViewModel.RdbDictionary.Keys);
            // Shows the first data source's columns by default, or none when no data source
            // exists.
            this.TargetColumns = GetColumns(this.TargetDataSources.FirstOrDefault());
        }

        /// <summary>Lists the filter profiles of the selected master.</summary>
        internal void GenerateFilterActionsForMaster()
        {
            var action = this.GetMasterAction();
            // Builds new name models from the profiles, so renaming happens through EditFilterName
            // rather than by binding.
            this.FilterNames = new ObservableCollection<FilterNameModel>(action == null ? Enumerable.Empty<FilterNameModel>() : action.FilterActions.Select(i => new FilterNameModel { DisplayName = i.FilterActionName }));
            // Selecting the first profile runs the SelectedFilterName setter, which loads its
            // slaves, cases and scheme.
            this.SelectedFilterName = this.FilterNames.FirstOrDefault();
        }

        internal void CreateNewFilter(string name)
        {
            var action = this.GetMasterAction();
            if (action == null)
            {
                return;
            }

            // Trimmed here because GetFilterAction also trims the names it looks up.
            var filterAction = new FilterAction { FilterActionName = name.Trim() };
            action.FilterActions.Add(filterAction);
            // SelectedFilterName must already hold the row being named. Assigning it to itself
            // below runs the setter again for the new, empty profile.
            this.SelectedFilterName.DisplayName = filterAction.FilterActionName;
            this.SelectedFilterName = this.SelectedFilterName;
            // Builds the default cases for the new profile from columns whose captions match.
            this.GenerateFilterCasesForFilter(filterAction.FilterActionName, false);
        }

        internal void EditFilterName(string newName, string oldName)
        {
            var filterAction = this.GetFilterAction(oldName);
            if (filterAction != null)
            {
                // The profile is found by its old name. If none matches, only the shown name
                // changes.
                filterAction.FilterActionName = newName.Trim();
            }

            this.SelectedFilterName.DisplayName = newName.Trim();
        }

        internal void DeleteFilter(string name)
        {
            var action = this.GetMasterAction();
            if (action != null)
            {
                // Compares names exactly, without trimming, and removes every profile with that
                // name.
                action.FilterActions.RemoveAll(i => i.FilterActionName == name);
            }
        }

        internal void RemoveAllFilterCases(string name, bool isCustomized)
        {
            var filterAction = this.GetFilterAction(name);
            if (filterAction != null)
            {
                filterAction.FilterCases.Clear();
                // Passing true keeps the emptied list, because GenerateFilterCasesForFilter skips
                // customized profiles. Passing false lets the next generation fill it again.
                filterAction.IsFilterCasesCustomized = isCustomized;
            }

            this.FilterCases.Clear();
        }

        internal void RemoveFilterCase(int index, string name)
        {
            var filterAction = this.GetFilterAction(name);
            // An index outside the stored list is ignored. The shown FilterCases is not changed
            // here.
            if (filterAction != null && index >= 0 && index < filterAction.FilterCases.Count)
            {
                filterAction.FilterCases.RemoveAt(index);
                // Marks the profile as customized so that a later generation does not bring the
                // removed case back.
                filterAction.IsFilterCasesCustomized = true;
            }
        }

        /// <summary>Keeps a new case: -2 when a column is not chosen, -1 when the same case exists.</summary>
        internal int AddNewFilterCase(FilterShell filterShell, string name)
        {
            // Index -1 means no existing case is left out of the duplicate check, and the case is
            // appended.
            return this.SaveFilterCase(filterShell, name, -1);
        }

        /// <summary>Keeps an edited case: -2 when a column is not chosen, -1 when the same case exists.</summary>
        internal int EditFilterCase(FilterShell filterShell, string name, int index)
        {
            return this.SaveFilterCase(filterShell, name, index);
        }

        internal bool IsFilterCasesCustomized(string name)
        {
            var filterAction = this.GetFilterAction(name);
            return filterAction != null && filterAction.IsFilterCasesCustomized;
        }

        /// <summary>
        /// Builds the cases of a profile from the master's columns: each column joins the column of
        /// the same caption in every data source, the master's own included, whose widgets the
        /// service filters only through a case that targets their data source.
        /// </summary>
        internal void GenerateFilterCasesForFilter(string name, bool isSchemeChanged)
        {
            var filterAction = this.GetFilterAction(name);
            // Customized cases are kept unless the scheme changed, which forces a rebuild that
            // throws away the user's cases.
            if (filterAction == null || this.selectedMaster == null || (filterAction.IsFilterCasesCustomized && !isSchemeChanged))
            {
                return;
            }

            string sourceDataSource = GetDataSourceName(this.selectedMaster.ReportName);
            filterAction.FilterCases.Clear();
            filterAction.IsFilterCasesCustomized = false;
            // Loops over target data sources, then over master columns, and matches the first
            // target column with the same caption. Example: master columns Region and Sales, its
            // own source X, and source Y with only Region give Region→X.Region, Sales→X.Sales,
            // Region→Y.Region.
            foreach (var target in this.TargetDataSources ?? new ObservableCollection<string>())
            {
                var columns = GetColumns(target);
                foreach (var source in this.SourceColumns ?? new ObservableCollection<ColumnAliasPair>())
                {
                    var match = columns.FirstOrDefault(i => i.Caption == source.Caption);
                    if (match != null)
                    {
                        filterAction.FilterCases.Add(new FilterShell { SourceDataSource = sourceDataSource, SourceColumn = source, TargetDataSource = target, TargetColumn = match });
                    }
                }
            }

            // Shows the new cases; the setter's copy does not follow changes to the stored list.
            this.FilterCases = new ObservableCollection<FilterShell>(filterAction.FilterCases);
        }

        /// <summary>Checks or unchecks a widget as filtered by the profile.</summary>
        internal void UpdateSlaveList(SlaveInformation slave, string name)
        {
            var filterAction = this.GetFilterAction(name);
            if (filterAction == null)
            {
                return;
            }

            // Works as a toggle: Remove returns false when the name is absent, and the name is
            // then added. Ticking widget W once adds W, and ticking it again removes W.
            if (!filterAction.Slaves.Remove(slave.ReportName))
            {
                filterAction.Slaves.Add(slave.ReportName);
            }

            slave.IsSelected = filterAction.Slaves.Contains(slave.ReportName);
            // Records that the slaves were chosen by hand.
            filterAction.IsSlavesCustomized = true;
        }

        /// <summary>Lists the columns of the data source a case targets.</summary>
        internal void UpdateTargetColumns(string dataSource, string sourceColumn)
        {
            this.TargetColumns = GetColumns(dataSource);
        }

        /// <summary>Stores the masters and their profiles as one undoable change.</summary>
        internal void OK_Click(object sender, ExecutedRoutedEventArgs e)
        {
            // A second OK after the window finished records nothing.
            if (this.IsFinished)
            {
                return;
            }

            // Drops an unsaved new case before the actions are stored.
            this.CrearFitlerCaseEditMode();
            DashboardCommandManagerInformation.StartTransaction();
            var masters = this.actions.Select(i => i.MasterControlName).ToList();
            // Example: masters {A, B} at open and {B, C} now give A a command to clear the flag
            // and C a command to set it.
            foreach (var name in this.initialMasters.Except(masters))
            {
                DashboardCommandManagerInformation.SetCommand(new ToggleMasterFilterPropertyCommand(this, this.designer.CurrentDashboardReport, name, false));
            }

            foreach (var name in masters.Except(this.initialMasters))
            {
                DashboardCommandManagerInformation.SetCommand(new ToggleMasterFilterPropertyCommand(this, this.designer.CurrentDashboardReport, name, true));
            }

            // Added after the flag commands and before EndTransaction, so it belongs to the same
            // transaction.
            DashboardCommandManagerInformation.SetCommand(new SetMasterSlaveFilterActionCommand(this.actions, this.designer));
            new DashboardCommandManagerInformation().Execute();
            DashboardCommandManagerInformation.EndTransaction();
            // IsFinished is an auto-property, so the notice that closes the window is raised by
            // hand.
            this.IsFinished = true;
            this.OnPropertyChanged("IsFinished");
        }

        internal void Cancel_Click(object sender, ExecutedRoutedEventArgs e)
        {
            // Finishes without recording commands; the working copy is dropped with the view
            // model.
            if (!this.IsFinished)
            {
                this.IsFinished = true;
                this.OnPropertyChanged("IsFinished");
            }
        }

        /// <summary>The data source that holds a widget's report.</summary>
        private static string GetDataSourceName(string reportName)
        {
            // Returns the first data source whose reports include the widget, or null when none
            // do. GetColumns then returns an empty list for it.
            return DataSourceWizardViewModel.RdbDictionary.Where(i => i.Value.Reports != null && i.Value.Reports.FindReportByName(reportName) != null).Select(i => i.Key).FirstOrDefault();
        }

        /// <summary>The columns of every table of a data source.</summary>
        private static ObservableCollection<ColumnAliasPair> GetColumns(string dataSource)
        {
            RelationalConnectionProperties properties;
            // A null or unknown data source, or one without schema details, gives an empty list
            // rather than null.
            if (dataSource == null || !DataSourceWizardViewModel.RdbDictionary.TryGetValue(dataSource, out properties) || properties.SchemaDetails == null)
            {
                return new ObservableCollection<ColumnAliasPair>();
            }

            // Flattens the columns of every table. A table with no column list adds nothing, and
            // columns with the same caption in two tables both appear.
            return new ObservableCollection<ColumnAliasPair>(properties.SchemaDetails
                .SelectMany(table => table.SchemaInfoCollection ?? new List<SchemaInfo>())
                .Select(column => new ColumnAliasPair { Caption = column.Caption, UniqueColumn = column.UniqueColumnName }));
        }

        private MasterSlaveFilterAction GetMasterAction()
        {
            return this.selectedMaster == null ? null : this.actions.FirstOrDefault(i => i.MasterControlName == this.selectedMaster.ReportName);
        }

        private FilterAction GetFilterAction(string name)
        {
            var action = this.GetMasterAction();
            // A null name gives null, and a padded name finds the trimmed one.
            return action == null || name == null ? null : action.FilterActions.FirstOrDefault(i => i.FilterActionName == name.Trim());
        }

        private int SaveFilterCase(FilterShell filterShell, string name, int index)
        {
            var filterAction = this.GetFilterAction(name);
            // The edited values are read from the Temp properties. A missing profile, column or
            // target data source returns -2 before anything is stored.
            if (filterShell == null || filterAction == null || filterShell.TempSourceColumn == null || filterShell.TempTargetColumn == null || string.IsNullOrEmpty(filterShell.TempTargetDataSource))
            {
                return -2;
            }

            // Leaves out the case at index, so saving an unchanged edit is not a duplicate. Two
            // cases are the same when the target data source and both unique column names match.
            if (filterAction.FilterCases.Where((item, i) => i != index).Any(i => i.TargetDataSource == filterShell.TempTargetDataSource
                && i.SourceColumn != null && i.SourceColumn.UniqueColumn == filterShell.TempSourceColumn.UniqueColumn
                && i.TargetColumn != null && i.TargetColumn.UniqueColumn == filterShell.TempTargetColumn.UniqueColumn))
            {
                return -1;
            }

            // selectedMaster is set here, because a profile was found only through it.
            filterShell.SourceDataSource = GetDataSourceName(this.selectedMaster.ReportName);
            // An index outside the list appends the case, which covers the -1 that
            // AddNewFilterCase passes.
            if (index < 0 || index >= filterAction.FilterCases.Count)
            {
                filterAction.FilterCases.Add(filterShell);
            }
            else
            {
                filterAction.FilterCases[index] = filterShell;
            }

            // Marks the profile as customized, so an automatic rebuild does not replace the saved
            // case.
            filterAction.IsFilterCasesCustomized = true;
            return 0;
        }
    }
}
