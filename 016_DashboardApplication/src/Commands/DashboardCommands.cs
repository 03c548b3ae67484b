/*
 * Defines the WPF routed commands that the dashboard application's views raise and handle, as one
 * static catalogue of RoutedUICommand objects owned by DashboardCommands. Each public property
 * builds its command on first read with the null-coalescing operator, stores it in a matching
 * static field, and returns that same object on every later read. WPF matches a CommandBinding to
 * a command by object reference, so this single cached instance is what lets a control that
 * executes a command here reach a handler registered elsewhere in the element tree. No constructor
 * call here passes input gestures, so any keyboard shortcut has to be attached outside these
 * getters.
 */
namespace DashboardApplication.Commands
{
    using System.Windows.Input;


    /// <summary>
    /// Because the class is static, there is one copy of every field for the whole AppDomain, so
    /// all windows and controls share the same command objects. Because it is internal, other
    /// assemblies cannot reference it without friend access, while XAML in this assembly can reach
    /// the properties through x:Static.
    /// </summary>
    internal static class DashboardCommands
    {
        #region Variables

        /// <summary>
        /// These first three fields are public while the rest are private. Any code in the assembly
        /// can therefore read them before their properties have run and see null, or assign an
        /// instance that About, Container or Reports will then return instead of creating one.
        /// </summary>
        public static RoutedUICommand _about;
        public static RoutedUICommand _container;
        public static RoutedUICommand _Reports;
        /// <summary>
        /// Each private field starts null and is filled by its property's getter on first read;
        /// after that the getter never replaces it. Field and property names do not always match,
        /// so check the getter before renaming either.
        /// </summary>
        private static RoutedUICommand _addAccountCommand;
        private static RoutedUICommand _addToSchemaDesigner;
        private static RoutedUICommand _assignData;
        private static RoutedUICommand _chartCheckOptionsCommand;
        /// <summary>
        /// Holds the command returned by CloseCommand.
        /// </summary>
        private static RoutedUICommand _close;
        private static RoutedUICommand _closeInitialWizard;
        private static RoutedUICommand _closeScrollableWizard;
        private static RoutedUICommand _closeTabCommand;
        private static RoutedUICommand _closeUserControl;
        private static RoutedUICommand _configureData;
        private static RoutedUICommand _copy;
        private static RoutedUICommand _copyDashboard;
        private static RoutedUICommand _createNewDataSource;
        /// <summary>
        /// Holds the command returned by CreateNewReport.
        /// </summary>
        private static RoutedUICommand _createNewReportCommand;
        private static RoutedUICommand _cut;
        private static RoutedUICommand _delete;
        private static RoutedUICommand _deleteAlert;
        private static RoutedUICommand _deleteDashboard;
        private static RoutedUICommand _deleteDataSource;
        private static RoutedUICommand _deleteTable;
        private static RoutedUICommand _deleteVisualElement;
        private static RoutedUICommand _duplicateDataSource;
        private static RoutedUICommand _editCommand;
        private static RoutedUICommand _editDashboard;
        private static RoutedUICommand _editDataSource;
        private static RoutedUICommand _enableMasterFilter;
        private static RoutedUICommand _exploreServer;
        private static RoutedUICommand _exportDashboard;
        /// <summary>
        /// These four fields back MoveUp, MoveDown, MovetoBeginning and MovetoEnd. Their
        /// declaration order differs from the property order, which has no effect, because each
        /// private field is touched only by its own getter.
        /// </summary>
        private static RoutedUICommand _MoveUp;
        private static RoutedUICommand _MoveDown;
        private static RoutedUICommand _MovetoBeginning;
        private static RoutedUICommand _MovetoEnd;
        private static RoutedUICommand _exportDataSource;
        private static RoutedUICommand _exportWidget;
        /// <summary>
        /// Holds the command returned by EditExpression, not by a property named after this field.
        /// </summary>
        private static RoutedUICommand _expressionEdit;
        private static RoutedUICommand _filterAction;
        private static RoutedUICommand _gettingStarted;
        private static RoutedUICommand _gridCheckOptionsCommand;
        private static RoutedUICommand _ignoreMasterFilter;
        private static RoutedUICommand _importDashboard;
        private static RoutedUICommand _importDataSource;
        private static RoutedUICommand _createBin;
        private static RoutedUICommand _joinEditor;
        private static RoutedUICommand _logOnCommand;
        private static RoutedUICommand _manageAccountsCommand;
        private static RoutedUICommand _new;
        private static RoutedUICommand _add;
        private static RoutedUICommand _newDataSource;
        private static RoutedUICommand _open;
        private static RoutedUICommand _openCalcMemberEditor;
        private static RoutedUICommand _openKpiEditor;
        private static RoutedUICommand _openWidget;
        private static RoutedUICommand _paste;
        /// <summary>
        /// Holds the command returned by PreviewSetings.
        /// </summary>
        private static RoutedUICommand _previewSettings;
        private static RoutedUICommand _previewWindow;
        private static RoutedUICommand _publish;
        private static RoutedUICommand _publishDashboard;
        private static RoutedUICommand _publishDataSource;
        private static RoutedUICommand _publishWidget;
        private static RoutedUICommand _quit;
        private static RoutedUICommand _recentConnection;
        private static RoutedUICommand _redo;
        private static RoutedUICommand _refresh;
        private static RoutedUICommand _refreshSetting;
        private static RoutedUICommand _removeCommand;
        /// <summary>
        /// Holds the command returned by RenameDataSource; the field spells Datasource with a
        /// lower-case s.
        /// </summary>
        private static RoutedUICommand _renameDatasource;
        private static RoutedUICommand _renameDashboard;
        private static RoutedUICommand _renameWidget;
        private static RoutedUICommand _resetContainer;
        private static RoutedUICommand _save;
        private static RoutedUICommand _saveAll;
        private static RoutedUICommand _saveAs;
        private static RoutedUICommand _saveDataSource;
        private static RoutedUICommand _selectAll;
        private static RoutedUICommand _serverMode;
        private static RoutedUICommand _serverSetting;
        private static RoutedUICommand _showContainer;
        private static RoutedUICommand _ssasMenuButtonCommand;
        private static RoutedUICommand _ssasTableSchemaCheckboxCommand;
        private static RoutedUICommand _switchUserAccountCommand;
        private static RoutedUICommand _undo;
        private static RoutedUICommand _userFilterCommand;
        private static RoutedUICommand _viewGadgetData;
        private static RoutedUICommand _viewOnlineHelp;
        private static RoutedUICommand _setFilterArea;
        private static RoutedUICommand _manageCustomWidget;
        private static RoutedUICommand _dynamicParameter;
        private static RoutedUICommand _checkBoxClickCommand;
        private static RoutedUICommand _buttonClickCommand;
        /// <summary>
        /// Spelled Conditon here and in the command's text and name, while the property that
        /// returns it is spelled RemoveConditionButtonClickCommand.
        /// </summary>
        private static RoutedUICommand _removeConditonButtonClickCommand;
        private static RoutedUICommand _removeHeaderClickCommand;
        private static RoutedUICommand _rightColumnSelectionChanged;
        private static RoutedUICommand _leftColumnSelectionChanged;
        private static RoutedUICommand _leftTableSelectionChangedCommand;
        private static RoutedUICommand _rightTableSelectionChangedCommand;
        private static RoutedUICommand _rightValueClickCommand;
        private static RoutedUICommand _rightValueSelectionChangeCommand;
        private static RoutedUICommand _searchTextChangedCommand;
        private static RoutedUICommand _addDashboardServerCommand;
        private static RoutedUICommand _addDIPServerCommand;
        private static RoutedUICommand _addDataModelCommand;
        private static RoutedUICommand _removeDashboardServerCommand;
        private static RoutedUICommand _refreshServerExplorerCommand;
        private static RoutedUICommand _renameFileExistCommand;
        private static RoutedUICommand _renameFileSelectionCommand;
        private static RoutedUICommand _joinEditorConditionsSelectionChangedCommand;
        private static RoutedUICommand _configuredGlobalFilter;
        private static RoutedUICommand _preferencesCommand;
        /// <summary>
        /// This is the only field without a leading underscore; it backs DashboardSettingsCommand.
        /// </summary>
        private static RoutedUICommand dashboardSettingsCommand;
        /// <summary>
        /// Holds the command returned by OpenMultiJoiningWindow.
        /// </summary>
        private static RoutedUICommand _openMultiJoinWindow;
        #endregion

        #region Property 

        /// <summary>
        /// The first read builds the command with Text and Name both "About" and DashboardCommands
        /// as owner type; every later read returns the same object from _about.
        /// </summary>
        public static RoutedUICommand About
        {
            // The property has no setter, so callers cannot swap the command through it; only the
            // public _about field allows that.
            get
            {
                // The ?? keeps whatever instance is already stored. If the getter built a command
                // on every read, it would hand out a new object each time, and a CommandBinding
                // added for one object would never receive Executed or CanExecute from a control
                // holding another.
                _about = _about ?? new RoutedUICommand("About", "About", typeof(DashboardCommands));
                return _about;
            }
        }

        /// <summary>
        /// Add and New are different instances, so a CommandBinding for Add does not handle a
        /// control wired to New, and the reverse.
        /// </summary>
        public static RoutedUICommand Add
        {
            get
            {
                _add = _add ?? new RoutedUICommand("Add", "Add", typeof(DashboardCommands));
                return _add;
            }
        }

        /// <summary>
        /// Text and Name are both "AddAccountCommand". A MenuItem that takes its header from this
        /// command shows that identifier unless the MenuItem sets Header itself.
        /// </summary>
        public static RoutedUICommand AddAccountCommand
        {
            get
            {
                _addAccountCommand = _addAccountCommand ?? new RoutedUICommand("AddAccountCommand", "AddAccountCommand", typeof(DashboardCommands));
                return _addAccountCommand;
            }
        }

        /// <summary>
        /// As with most commands here, Text and Name repeat the property name. Only the getters
        /// that pass other strings, such as CloseCommand, Container, EditDataSource, Open, Save and
        /// Quit, differ.
        /// </summary>
        public static RoutedUICommand AddToSchemaDesigner
        {
            get
            {
                _addToSchemaDesigner = _addToSchemaDesigner ?? new RoutedUICommand("AddToSchemaDesigner", "AddToSchemaDesigner", typeof(DashboardCommands));
                return _addToSchemaDesigner;
            }
        }

        public static RoutedUICommand AssignData
        {
            get
            {
                _assignData = _assignData ?? new RoutedUICommand("AssignData", "AssignData", typeof(DashboardCommands));
                return _assignData;
            }
        }

        /// <summary>
        /// ChartCheckOptionsCommand and GridCheckOptionsCommand are separate instances, so the
        /// chart and grid handlers are reached independently even if they share code.
        /// </summary>
        public static RoutedUICommand ChartCheckOptionsCommand
        {
            get
            {
                _chartCheckOptionsCommand = _chartCheckOptionsCommand ?? new RoutedUICommand("ChartCheckOptionsCommand", "ChartCheckOptionsCommand", typeof(DashboardCommands));
                return _chartCheckOptionsCommand;
            }
        }

        /// <summary>
        /// The property is CloseCommand but Text and Name are "CloseMenuItem", so any lookup by
        /// Name must use "CloseMenuItem". CloseInitialWizard, CloseScrollableWizard,
        /// CloseTabCommand and CloseUserControl are further, distinct close commands.
        /// </summary>
        public static RoutedUICommand CloseCommand
        {
            get
            {
                _close = _close ?? new RoutedUICommand("CloseMenuItem", "CloseMenuItem", typeof(DashboardCommands));
                return _close;
            }
        }

        public static RoutedUICommand CloseInitialWizard
        {
            get
            {
                _closeInitialWizard = _closeInitialWizard ?? new RoutedUICommand("CloseInitialWizard", "CloseInitialWizard", typeof(DashboardCommands));
                return _closeInitialWizard;
            }
        }

        public static RoutedUICommand CloseScrollableWizard
        {
            get
            {
                _closeScrollableWizard = _closeScrollableWizard ?? new RoutedUICommand("CloseScrollableWizard", "CloseScrollableWizard", typeof(DashboardCommands));
                return _closeScrollableWizard;
            }
        }

        public static RoutedUICommand CloseTabCommand
        {
            get
            {
                _closeTabCommand = _closeTabCommand ?? new RoutedUICommand("CloseTabCommand", "CloseTabCommand", typeof(DashboardCommands));
                return _closeTabCommand;
            }
        }

        public static RoutedUICommand CloseUserControl
        {
            get
            {
                _closeUserControl = _closeUserControl ?? new RoutedUICommand("CloseUserControl", "CloseUserControl", typeof(DashboardCommands));
                return _closeUserControl;
            }
        }

        public static RoutedUICommand ConfigureData
        {
            get
            {
                _configureData = _configureData ?? new RoutedUICommand("ConfigureData", "ConfigureData", typeof(DashboardCommands));
                return _configureData;
            }
        }

        /// <summary>
        /// RoutedUICommand takes the text first and then the name, so Text is "Controls" and Name
        /// is "Controls Container". ShowContainer is a separate command with its own strings, and a
        /// binding for one is not reached through the other.
        /// </summary>
        public static RoutedUICommand Container
        {
            get
            {
                _container = _container ?? new RoutedUICommand("Controls", "Controls Container", typeof(DashboardCommands));
                return _container;
            }
        }

        /// <summary>
        /// This is a separate command from ApplicationCommands.Copy. Bindings for the built-in
        /// Copy, including a TextBox's own copy handling, do not respond to it, and it carries no
        /// Ctrl+C gesture. Cut, Paste, Undo, Redo, SelectAll and Delete below are likewise separate
        /// from their ApplicationCommands counterparts.
        /// </summary>
        public static RoutedUICommand Copy
        {
            get
            {
                _copy = _copy ?? new RoutedUICommand("Copy", "Copy", typeof(DashboardCommands));
                return _copy;
            }
        }

        /// <summary>
        /// CopyDashboard shares only part of its name with Copy; each has its own instance and
        /// needs its own binding.
        /// </summary>
        public static RoutedUICommand CopyDashboard
        {
            get
            {
                _copyDashboard = _copyDashboard ?? new RoutedUICommand("CopyDashboard", "CopyDashboard", typeof(DashboardCommands));
                return _copyDashboard;
            }
        }

        public static RoutedUICommand CreateNewDataSource
        {
            get
            {
                _createNewDataSource = _createNewDataSource ?? new RoutedUICommand("CreateNewDataSource", "CreateNewDataSource", typeof(DashboardCommands));
                return _createNewDataSource;
            }
        }

        /// <summary>
        /// The Text and Name strings are "CreateNewReport", and the instance is cached in
        /// _createNewReportCommand.
        /// </summary>
        public static RoutedUICommand CreateNewReport
        {
            get
            {
                _createNewReportCommand = _createNewReportCommand ?? new RoutedUICommand("CreateNewReport", "CreateNewReport", typeof(DashboardCommands));
                return _createNewReportCommand;
            }
        }

        public static RoutedUICommand Cut
        {
            get
            {
                _cut = _cut ?? new RoutedUICommand("Cut", "Cut", typeof(DashboardCommands));
                return _cut;
            }
        }

        /// <summary>
        /// Delete, DeleteAlert, DeleteDashboard, DeleteDataSource, DeleteTable and
        /// DeleteVisualElement are six distinct instances. A window that handles several of them
        /// needs one CommandBinding per command, though those bindings may point at one handler.
        /// </summary>
        public static RoutedUICommand Delete
        {
            get
            {
                _delete = _delete ?? new RoutedUICommand("Delete", "Delete", typeof(DashboardCommands));
                return _delete;
            }
        }

        public static RoutedUICommand DeleteAlert
        {
            get
            {
                _deleteAlert = _deleteAlert ?? new RoutedUICommand("DeleteAlert", "DeleteAlert", typeof(DashboardCommands));
                return _deleteAlert;
            }
        }

        public static RoutedUICommand DeleteDashboard
        {
            get
            {
                _deleteDashboard = _deleteDashboard ?? new RoutedUICommand("DeleteDashboard", "DeleteDashboard", typeof(DashboardCommands));
                return _deleteDashboard;
            }
        }

        public static RoutedUICommand DeleteDataSource
        {
            get
            {
                _deleteDataSource = _deleteDataSource ?? new RoutedUICommand("DeleteDataSource", "DeleteDataSource", typeof(DashboardCommands));
                return _deleteDataSource;
            }
        }

        public static RoutedUICommand DeleteTable
        {
            get
            {
                _deleteTable = _deleteTable ?? new RoutedUICommand("DeleteTable", "DeleteTable", typeof(DashboardCommands));
                return _deleteTable;
            }
        }

        public static RoutedUICommand DeleteVisualElement
        {
            get
            {
                _deleteVisualElement = _deleteVisualElement ?? new RoutedUICommand("DeleteVisualElement", "DeleteVisualElement", typeof(DashboardCommands));
                return _deleteVisualElement;
            }
        }

        public static RoutedUICommand DuplicateDataSource
        {
            get
            {
                _duplicateDataSource = _duplicateDataSource ?? new RoutedUICommand("DuplicateDataSource", "DuplicateDataSource", typeof(DashboardCommands));
                return _duplicateDataSource;
            }
        }

        /// <summary>
        /// EditCommand, EditDashboard, EditDataSource and EditExpression are four separate commands
        /// even though their names overlap.
        /// </summary>
        public static RoutedUICommand EditCommand
        {
            get
            {
                _editCommand = _editCommand ?? new RoutedUICommand("EditCommand", "EditCommand", typeof(DashboardCommands));
                return _editCommand;
            }
        }

        public static RoutedUICommand EditDashboard
        {
            get
            {
                _editDashboard = _editDashboard ?? new RoutedUICommand("EditDashboard", "EditDashboard", typeof(DashboardCommands));
                return _editDashboard;
            }
        }

        /// <summary>
        /// Text is "menuItemEdit" and Name is "Edit", neither matching the property name, so code
        /// that compares Name must use "Edit".
        /// </summary>
        public static RoutedUICommand EditDataSource
        {
            get
            {
                _editDataSource = _editDataSource ?? new RoutedUICommand("menuItemEdit", "Edit", typeof(DashboardCommands));
                return _editDataSource;
            }
        }

        /// <summary>
        /// Text and Name are both "EditExpressionButton", and the instance is cached in
        /// _expressionEdit.
        /// </summary>
        public static RoutedUICommand EditExpression
        {
            get
            {
                _expressionEdit = _expressionEdit ?? new RoutedUICommand("EditExpressionButton", "EditExpressionButton", typeof(DashboardCommands));
                return _expressionEdit;
            }
        }

        /// <summary>
        /// EnableMasterFilter and IgnoreMasterFilter are independent commands; neither getter reads
        /// or changes the other's field.
        /// </summary>
        public static RoutedUICommand EnableMasterFilter
        {
            get
            {
                _enableMasterFilter = _enableMasterFilter ?? new RoutedUICommand("EnableMasterFilter", "EnableMasterFilter", typeof(DashboardCommands));
                return _enableMasterFilter;
            }
        }

        public static RoutedUICommand ExploreServer
        {
            get
            {
                _exploreServer = _exploreServer ?? new RoutedUICommand("ExploreServer", "ExploreServer", typeof(DashboardCommands));
                return _exploreServer;
            }
        }

        /// <summary>
        /// ExportDashboard, ExportDataSource and ExportWidget are three instances whose private
        /// fields are set only by their own getters.
        /// </summary>
        public static RoutedUICommand ExportDashboard
        {
            get
            {
                _exportDashboard = _exportDashboard ?? new RoutedUICommand("ExportDashboard", "ExportDashboard", typeof(DashboardCommands));
                return _exportDashboard;
            }
        }

        /// <summary>
        /// MoveUp, MoveDown, MovetoBeginning and MovetoEnd are four separate commands; each must
        /// have its own binding to be handled.
        /// </summary>
        public static RoutedUICommand MoveUp
        {
            get
            {
                _MoveUp = _MoveUp ?? new RoutedUICommand("MoveUp", "MoveUp", typeof(DashboardCommands));
                return _MoveUp;
            }
        }

        /// <summary>
        /// MovetoBeginning and MovetoEnd spell "to" in lower case in the property, Text and Name
        /// alike, so an ordinal comparison against "MoveToEnd" would not match.
        /// </summary>
        public static RoutedUICommand MovetoBeginning
        {
            get
            {
                _MovetoBeginning = _MovetoBeginning ?? new RoutedUICommand("MovetoBeginning", "MovetoBeginning", typeof(DashboardCommands));
                return _MovetoBeginning;
            }
        }
        public static RoutedUICommand MovetoEnd
        {
            get
            {
                _MovetoEnd = _MovetoEnd ?? new RoutedUICommand("MovetoEnd", "MovetoEnd", typeof(DashboardCommands));
                return _MovetoEnd;
            }

        }
        public static RoutedUICommand MoveDown
        {
            get
            {
                _MoveDown = _MoveDown ?? new RoutedUICommand("MoveDown", "MoveDown", typeof(DashboardCommands));
                return _MoveDown;
            }
        }
        public static RoutedUICommand ExportDataSource
        {
            get
            {
                _exportDataSource = _exportDataSource ?? new RoutedUICommand("ExportDataSource", "ExportDataSource", typeof(DashboardCommands));
                return _exportDataSource;
            }
        }

        public static RoutedUICommand ExportWidget
        {
            get
            {
                _exportWidget = _exportWidget ?? new RoutedUICommand("ExportWidget", "ExportWidget", typeof(DashboardCommands));
                return _exportWidget;
            }
        }

        /// <summary>
        /// FilterAction, SetFilterArea, UserFilterCommand and ConfiguredGlobalFilter are distinct
        /// instances despite the shared filter wording.
        /// </summary>
        public static RoutedUICommand FilterAction
        {
            get
            {
                _filterAction = _filterAction ?? new RoutedUICommand("FilterAction", "FilterAction", typeof(DashboardCommands));
                return _filterAction;
            }
        }

        public static RoutedUICommand GettingStarted
        {
            get
            {
                _gettingStarted = _gettingStarted ?? new RoutedUICommand("GettingStarted", "GettingStarted", typeof(DashboardCommands));
                return _gettingStarted;
            }
        }

        public static RoutedUICommand GridCheckOptionsCommand
        {
            get
            {
                _gridCheckOptionsCommand = _gridCheckOptionsCommand ?? new RoutedUICommand("GridCheckOptionsCommand", "GridCheckOptionsCommand", typeof(DashboardCommands));
                return _gridCheckOptionsCommand;
            }
        }

        public static RoutedUICommand IgnoreMasterFilter
        {
            get
            {
                _ignoreMasterFilter = _ignoreMasterFilter ?? new RoutedUICommand("IgnoreMasterFilter", "IgnoreMasterFilter", typeof(DashboardCommands));
                return _ignoreMasterFilter;
            }
        }

        /// <summary>
        /// ImportDashboard and ImportDataSource have separate instances, as do their export and
        /// publish counterparts.
        /// </summary>
        public static RoutedUICommand ImportDashboard
        {
            get
            {
                _importDashboard = _importDashboard ?? new RoutedUICommand("ImportDashboard", "ImportDashboard", typeof(DashboardCommands));
                return _importDashboard;
            }
        }

        public static RoutedUICommand ImportDataSource
        {
            get
            {
                _importDataSource = _importDataSource ?? new RoutedUICommand("ImportDataSource", "ImportDataSource", typeof(DashboardCommands));
                return _importDataSource;
            }
        }

        public static RoutedUICommand CreateBin
        {
            get
            {
                _createBin = _createBin ?? new RoutedUICommand("CreateBin", "CreateBin", typeof(DashboardCommands));
                return _createBin;
            }
        }

        /// <summary>
        /// JoinEditor, JoinEditorConditionsSelectionChangedCommand and OpenMultiJoiningWindow are
        /// separate instances despite the shared join wording.
        /// </summary>
        public static RoutedUICommand JoinEditor
        {
            get
            {
                _joinEditor = _joinEditor ?? new RoutedUICommand("JoinEditor", "JoinEditor", typeof(DashboardCommands));
                return _joinEditor;
            }
        }

        /// <summary>
        /// LogOnCommand, ManageAccountsCommand, AddAccountCommand and SwitchUserAccountCommand each
        /// have their own instance and field.
        /// </summary>
        public static RoutedUICommand LogOnCommand
        {
            get
            {
                _logOnCommand = _logOnCommand ?? new RoutedUICommand("LogOnCommand", "LogOnCommand", typeof(DashboardCommands));
                return _logOnCommand;
            }
        }

        public static RoutedUICommand ManageAccountsCommand
        {
            get
            {
                _manageAccountsCommand = _manageAccountsCommand ?? new RoutedUICommand("ManageAccountsCommand", "ManageAccountsCommand", typeof(DashboardCommands));
                return _manageAccountsCommand;
            }
        }

        public static RoutedUICommand New
        {
            get
            {
                _new = _new ?? new RoutedUICommand("New", "New", typeof(DashboardCommands));
                return _new;
            }
        }

        public static RoutedUICommand NewDataSource
        {
            get
            {
                _newDataSource = _newDataSource ?? new RoutedUICommand("NewDataSource", "NewDataSource", typeof(DashboardCommands));
                return _newDataSource;
            }
        }

        /// <summary>
        /// Text is "OpenMenuItem" and Name is "_Open Dashboard", following the text-then-name order
        /// of the constructor. OpenWidget, OpenKpiEditor and OpenCalcMemberEditor are other,
        /// distinct commands.
        /// </summary>
        public static RoutedUICommand Open
        {
            get
            {
                _open = _open ?? new RoutedUICommand("OpenMenuItem", "_Open Dashboard", typeof(DashboardCommands));
                return _open;
            }
        }

        public static RoutedUICommand OpenCalcMemberEditor
        {
            get
            {
                _openCalcMemberEditor = _openCalcMemberEditor ?? new RoutedUICommand("OpenCalcMemberEditor", "OpenCalcMemberEditor", typeof(DashboardCommands));
                return _openCalcMemberEditor;
            }
        }

        /// <summary>
        /// The property spells Kpi while Text and Name spell "OpenKPIEditor", so an exact
        /// comparison against the Name must use the upper-case form.
        /// </summary>
        public static RoutedUICommand OpenKpiEditor
        {
            get
            {
                _openKpiEditor = _openKpiEditor ?? new RoutedUICommand("OpenKPIEditor", "OpenKPIEditor", typeof(DashboardCommands));
                return _openKpiEditor;
            }
        }

        /// <summary>
        /// The widget commands OpenWidget, ExportWidget, PublishWidget, RenameWidget and
        /// ManageCustomWidget are five separate instances.
        /// </summary>
        public static RoutedUICommand OpenWidget
        {
            get
            {
                _openWidget = _openWidget ?? new RoutedUICommand("OpenWidget", "OpenWidget", typeof(DashboardCommands));
                return _openWidget;
            }
        }

        public static RoutedUICommand Paste
        {
            get
            {
                _paste = _paste ?? new RoutedUICommand("Paste", "Paste", typeof(DashboardCommands));
                return _paste;
            }
        }

        /// <summary>
        /// The property name is spelled PreviewSetings, while Text is "PreviewSettings" and Name is
        /// "Preview Settings..." with three dots.
        /// </summary>
        public static RoutedUICommand PreviewSetings
        {
            get
            {
                _previewSettings = _previewSettings ?? new RoutedUICommand("PreviewSettings", "Preview Settings...", typeof(DashboardCommands));
                return _previewSettings;
            }
        }

        /// <summary>
        /// Text is "menuPreview" and Name is "Preview Window"; the instance is separate from
        /// PreviewSetings.
        /// </summary>
        public static RoutedUICommand PreviewWindow
        {
            get
            {
                _previewWindow = _previewWindow ?? new RoutedUICommand("menuPreview", "Preview Window", typeof(DashboardCommands));
                return _previewWindow;
            }
        }

        /// <summary>
        /// Publish is not a shared parent of PublishDashboard, PublishDataSource and PublishWidget.
        /// Each is its own instance, so a binding for Publish does not catch the other three.
        /// </summary>
        public static RoutedUICommand Publish
        {
            get
            {
                _publish = _publish ?? new RoutedUICommand("Publish", "Publish", typeof(DashboardCommands));
                return _publish;
            }
        }

        public static RoutedUICommand PublishDashboard
        {
            get
            {
                _publishDashboard = _publishDashboard ?? new RoutedUICommand("PublishDashboard", "PublishDashboard", typeof(DashboardCommands));
                return _publishDashboard;
            }
        }

        public static RoutedUICommand PublishDataSource
        {
            get
            {
                _publishDataSource = _publishDataSource ?? new RoutedUICommand("PublishDataSource", "PublishDataSource", typeof(DashboardCommands));
                return _publishDataSource;
            }
        }

        public static RoutedUICommand PublishWidget
        {
            get
            {
                _publishWidget = _publishWidget ?? new RoutedUICommand("PublishWidget", "PublishWidget", typeof(DashboardCommands));
                return _publishWidget;
            }
        }

        /// <summary>
        /// Text is "QuitMenuItem" and Name is "Quit".
        /// </summary>
        public static RoutedUICommand Quit
        {
            get
            {
                _quit = _quit ?? new RoutedUICommand("QuitMenuItem", "Quit", typeof(DashboardCommands));
                return _quit;
            }
        }

        public static RoutedUICommand RecentConnection
        {
            get
            {
                _recentConnection = _recentConnection ?? new RoutedUICommand("RecentConnection", "RecentConnection", typeof(DashboardCommands));
                return _recentConnection;
            }
        }

        /// <summary>
        /// Undo and Redo are separate from ApplicationCommands.Undo and Redo, so a TextBox's own
        /// undo handling is not driven by them.
        /// </summary>
        public static RoutedUICommand Redo
        {
            get
            {
                _redo = _redo ?? new RoutedUICommand("Redo", "Redo", typeof(DashboardCommands));
                return _redo;
            }
        }

        /// <summary>
        /// Refresh, RefreshSetting and RefreshServerExplorerCommand are three distinct instances.
        /// </summary>
        public static RoutedUICommand Refresh
        {
            get
            {
                _refresh = _refresh ?? new RoutedUICommand("Refresh", "Refresh", typeof(DashboardCommands));
                return _refresh;
            }
        }

        public static RoutedUICommand RefreshSetting
        {
            get
            {
                // Unlike the other getters, this one uses the parameterless constructor, so the
                // command receives no text, name or owner type. Its identity is still the cached
                // instance, which is what a CommandBinding matches on.
                _refreshSetting = _refreshSetting ?? new RoutedUICommand();
                return _refreshSetting;
            }
        }

        public static RoutedUICommand RemoveCommand
        {
            get
            {
                _removeCommand = _removeCommand ?? new RoutedUICommand("RemoveCommand", "RemoveCommand", typeof(DashboardCommands));
                return _removeCommand;
            }
        }

        /// <summary>
        /// RenameDataSource, RenameDashboard, RenameWidget, RenameFileExistCommand and
        /// RenameFileSelectionCommand are five separate commands.
        /// </summary>
        public static RoutedUICommand RenameDataSource
        {
            get
            {
                _renameDatasource = _renameDatasource ?? new RoutedUICommand("RenameDataSource", "RenameDataSource", typeof(DashboardCommands));
                return _renameDatasource;
            }
        }

        public static RoutedUICommand RenameDashboard
        {
            get
            {
                _renameDashboard = _renameDashboard ?? new RoutedUICommand("RenameDashboard", "RenameDashboard", typeof(DashboardCommands));
                return _renameDashboard;
            }
        }

        public static RoutedUICommand RenameWidget
        {
            get
            {
                _renameWidget = _renameWidget ?? new RoutedUICommand("RenameWidget", "RenameWidget", typeof(DashboardCommands));
                return _renameWidget;
            }
        }

        /// <summary>
        /// Text is "Reports" and Name is "Reports Container". The field behind it, _Reports, is
        /// public, so code elsewhere can replace the instance this property returns.
        /// </summary>
        public static RoutedUICommand Reports
        {
            get
            {
                _Reports = _Reports ?? new RoutedUICommand("Reports", "Reports Container", typeof(DashboardCommands));
                return _Reports;
            }
        }

        public static RoutedUICommand ResetContainer
        {
            get
            {
                _resetContainer = _resetContainer ?? new RoutedUICommand("ResetContainer", "ResetContainer", typeof(DashboardCommands));
                return _resetContainer;
            }
        }

        /// <summary>
        /// Text is "SaveMenuItem" and Name is "_Save". SaveAll, SaveAs and SaveDataSource are
        /// separate commands.
        /// </summary>
        public static RoutedUICommand Save
        {
            get
            {
                _save = _save ?? new RoutedUICommand("SaveMenuItem", "_Save", typeof(DashboardCommands));
                return _save;
            }
        }

        public static RoutedUICommand SaveAll
        {
            get
            {
                // Text is "SaveAllMenuItem" and Name is "Save All".
                _saveAll = _saveAll ?? new RoutedUICommand("SaveAllMenuItem", "Save All", typeof(DashboardCommands));
                return _saveAll;
            }
        }

        public static RoutedUICommand SaveAs
        {
            get
            {
                // Text is "SaveAsItem" and Name is "Save As.." with two dots.
                _saveAs = _saveAs ?? new RoutedUICommand("SaveAsItem", "Save As..", typeof(DashboardCommands));
                return _saveAs;
            }
        }

        public static RoutedUICommand SaveDataSource
        {
            get
            {
                _saveDataSource = _saveDataSource ?? new RoutedUICommand("SaveDataSource", "SaveDataSource", typeof(DashboardCommands));
                return _saveDataSource;
            }
        }

        public static RoutedUICommand SelectAll
        {
            get
            {
                _selectAll = _selectAll ?? new RoutedUICommand("SelectAll", "SelectAll", typeof(DashboardCommands));
                return _selectAll;
            }
        }

        /// <summary>
        /// ServerMode and ServerSetting are independent instances. ServerSetting's Text is
        /// "serverSetting", starting lower case, and its Name is "Server Setting...".
        /// </summary>
        public static RoutedUICommand ServerMode
        {
            get
            {
                _serverMode = _serverMode ?? new RoutedUICommand("ServerMode", "ServerMode", typeof(DashboardCommands));
                return _serverMode;
            }
        }

        public static RoutedUICommand ServerSetting
        {
            get
            {
                _serverSetting = _serverSetting ?? new RoutedUICommand("serverSetting", "Server Setting...", typeof(DashboardCommands));
                return _serverSetting;
            }
        }

        public static RoutedUICommand SetFilterArea
        {
            get
            {
                _setFilterArea = _setFilterArea ?? new RoutedUICommand("SetFilterArea", "SetFilterArea", typeof(DashboardCommands));
                return _setFilterArea;
            }
        }

        public static RoutedUICommand ShowContainer
        {
            get
            {
                // Text is "ControlsContainer" and Name is "Container", the reverse pattern of
                // Container, whose Name holds the longer string.
                _showContainer = _showContainer ?? new RoutedUICommand("ControlsContainer", "Container", typeof(DashboardCommands));
                return _showContainer;
            }
        }

        /// <summary>
        /// SsasMenuButtonCommand and SsasTableSchemaCheckboxCommand are separate instances, each
        /// with Text and Name equal to its property name.
        /// </summary>
        public static RoutedUICommand SsasMenuButtonCommand
        {
            get
            {
                _ssasMenuButtonCommand = _ssasMenuButtonCommand ?? new RoutedUICommand("SsasMenuButtonCommand", "SsasMenuButtonCommand", typeof(DashboardCommands));
                return _ssasMenuButtonCommand;
            }
        }

        public static RoutedUICommand SsasTableSchemaCheckboxCommand
        {
            get
            {
                _ssasTableSchemaCheckboxCommand = _ssasTableSchemaCheckboxCommand ?? new RoutedUICommand("SsasTableSchemaCheckboxCommand", "SsasTableSchemaCheckboxCommand", typeof(DashboardCommands));
                return _ssasTableSchemaCheckboxCommand;
            }
        }

        public static RoutedUICommand SwitchUserAccountCommand
        {
            get
            {
                _switchUserAccountCommand = _switchUserAccountCommand ?? new RoutedUICommand("SwitchUserAccountCommand", "SwitchUserAccountCommand", typeof(DashboardCommands));
                return _switchUserAccountCommand;
            }
        }

        public static RoutedUICommand Undo
        {
            get
            {
                _undo = _undo ?? new RoutedUICommand("Undo", "Undo", typeof(DashboardCommands));
                return _undo;
            }
        }

        /// <summary>
        /// This is the only property declared as RoutedCommand rather than RoutedUICommand. Callers
        /// see only the base type and must cast to reach Text, although the field still holds a
        /// RoutedUICommand.
        /// </summary>
        public static RoutedCommand UserFilterCommand
        {
            get
            {
                _userFilterCommand = _userFilterCommand ?? new RoutedUICommand("UserFilterCommand", "UserFilterCommand", typeof(DashboardCommands));
                return _userFilterCommand;
            }
        }

        /// <summary>
        /// ViewGadgetData and ViewOnlineHelp are independent commands with identifier-style Text.
        /// </summary>
        public static RoutedUICommand ViewGadgetData
        {
            get
            {
                _viewGadgetData = _viewGadgetData ?? new RoutedUICommand("ViewGadgetData", "ViewGadgetData", typeof(DashboardCommands));
                return _viewGadgetData;
            }
        }

        public static RoutedUICommand ViewOnlineHelp
        {
            get
            {
                _viewOnlineHelp = _viewOnlineHelp ?? new RoutedUICommand("ViewOnlineHelp", "ViewOnlineHelp", typeof(DashboardCommands));
                return _viewOnlineHelp;
            }
        }

        public static RoutedUICommand ManageCustomWidget
        {
            get
            {
                _manageCustomWidget = _manageCustomWidget ?? new RoutedUICommand("ManageCustomWidget", "ManageCustomWidget", typeof(DashboardCommands));
                return _manageCustomWidget;
            }
        }

        /// <summary>
        /// The Text and Name strings are "DynamicParameter", following the same lazy pattern as
        /// every other getter here.
        /// </summary>
        public static RoutedUICommand DynamicParameter
        {
            get
            {
                _dynamicParameter = _dynamicParameter ?? new RoutedUICommand("DynamicParameter", "DynamicParameter", typeof(DashboardCommands));
                return _dynamicParameter;
            }
        }

        /// <summary>
        /// CheckBoxClickCommand and ButtonClickCommand carry generic names, but each is still a
        /// single shared instance. Every control bound to one of them reaches the same handlers,
        /// and any distinction between sources has to come from the command parameter or the
        /// sender.
        /// </summary>
        public static RoutedUICommand CheckBoxClickCommand
        {
            get
            {
                _checkBoxClickCommand = _checkBoxClickCommand ?? new RoutedUICommand("CheckBoxClickCommand", "CheckBoxClickCommand", typeof(DashboardCommands));
                return _checkBoxClickCommand;
            }
        }

        public static RoutedUICommand ButtonClickCommand
        {
            get
            {
                _buttonClickCommand = _buttonClickCommand ?? new RoutedUICommand("ButtonClickCommand", "ButtonClickCommand", typeof(DashboardCommands));
                return _buttonClickCommand;
            }
        }

        /// <summary>
        /// Text and Name keep the Conditon spelling of the field, so a lookup by Name must use
        /// "RemoveConditonButtonClickCommand", not the property's spelling.
        /// </summary>
        public static RoutedUICommand RemoveConditionButtonClickCommand
        {
            get
            {
                _removeConditonButtonClickCommand = _removeConditonButtonClickCommand ?? new RoutedUICommand("RemoveConditonButtonClickCommand", "RemoveConditonButtonClickCommand", typeof(DashboardCommands));
                return _removeConditonButtonClickCommand;
            }
        }


        /// <summary>
        /// RemoveHeaderClickCommand is independent of RemoveCommand and
        /// RemoveConditionButtonClickCommand.
        /// </summary>
        public static RoutedUICommand RemoveHeaderClickCommand
        {
            get
            {
                _removeHeaderClickCommand = _removeHeaderClickCommand ?? new RoutedUICommand("RemoveHeaderClickCommand", "RemoveHeaderClickCommand", typeof(DashboardCommands));
                return _removeHeaderClickCommand;
            }
        }

        /// <summary>
        /// RightColumnSelectionChanged and LeftColumnSelectionChanged have no Command suffix,
        /// unlike the table selection commands below. They are separate instances, so a handler can
        /// tell the sides apart by which command arrived.
        /// </summary>
        public static RoutedUICommand RightColumnSelectionChanged
        {
            get
            {
                _rightColumnSelectionChanged = _rightColumnSelectionChanged ?? new RoutedUICommand("RightColumnSelectionChanged", "RightColumnSelectionChanged", typeof(DashboardCommands));
                return _rightColumnSelectionChanged;
            }
        }

        public static RoutedUICommand LeftColumnSelectionChanged
        {
            get
            {
                _leftColumnSelectionChanged = _leftColumnSelectionChanged ?? new RoutedUICommand("LeftColumnSelectionChanged", "LeftColumnSelectionChanged", typeof(DashboardCommands));
                return _leftColumnSelectionChanged;
            }
        }

        /// <summary>
        /// LeftTableSelectionChangedCommand and RightTableSelectionChangedCommand are likewise two
        /// separate instances, one per side.
        /// </summary>
        public static RoutedUICommand LeftTableSelectionChangedCommand
        {

            get
            {
                _leftTableSelectionChangedCommand = _leftTableSelectionChangedCommand ?? new RoutedUICommand("LeftTableSelectionChangedCommand", "LeftTableSelectionChangedCommand", typeof(DashboardCommands));
                return _leftTableSelectionChangedCommand;
            }
        }

        public static RoutedUICommand RightTableSelectionChangedCommand
        {
            get
            {
                _rightTableSelectionChangedCommand = _rightTableSelectionChangedCommand ?? new RoutedUICommand("RightTableSelectionChangedCommand", "RightTableSelectionChangedCommand", typeof(DashboardCommands));
                return _rightTableSelectionChangedCommand;
            }
        }

        public static RoutedUICommand RightValueClickCommand
        {
            get
            {
                _rightValueClickCommand = _rightValueClickCommand ?? new RoutedUICommand("RightValueClickCommand", "RightValueClickCommand", typeof(DashboardCommands));
                return _rightValueClickCommand;
            }
        }

        /// <summary>
        /// This name ends in SelectionChangeCommand without a d, unlike the other selection
        /// commands, and the same spelling is used for Text and Name.
        /// </summary>
        public static RoutedUICommand RightValueSelectionChangeCommand
        {
            get
            {
                _rightValueSelectionChangeCommand = _rightValueSelectionChangeCommand ?? new RoutedUICommand("RightValueSelectionChangeCommand", "RightValueSelectionChangeCommand", typeof(DashboardCommands));
                return _rightValueSelectionChangeCommand;
            }
        }

        /// <summary>
        /// The Text and Name strings are "SearchTextChangedCommand"; like the selection commands,
        /// it is one instance shared by every control that binds to it.
        /// </summary>
        public static RoutedUICommand SearchTextChangedCommand
        {
            get
            {
                _searchTextChangedCommand = _searchTextChangedCommand ?? new RoutedUICommand("SearchTextChangedCommand", "SearchTextChangedCommand", typeof(DashboardCommands));
                return _searchTextChangedCommand;
            }
        }

        /// <summary>
        /// AddDashboardServerCommand, AddDIPServerCommand and AddDataModelCommand are three
        /// separate add commands, none of them the same object as Add.
        /// </summary>
        public static RoutedUICommand AddDashboardServerCommand
        {
            get
            {
                _addDashboardServerCommand = _addDashboardServerCommand ?? new RoutedUICommand("AddDashboardServerCommand", "AddDashboardServerCommand", typeof(DashboardCommands));
                return _addDashboardServerCommand;
            }
        }

        public static RoutedUICommand AddDIPServerCommand
        {
            get
            {
                _addDIPServerCommand = _addDIPServerCommand ?? new RoutedUICommand("AddDIPServerCommand", "AddDIPServerCommand", typeof(DashboardCommands));
                return _addDIPServerCommand;
            }
        }

        public static RoutedUICommand AddDataModelCommand
        {
            get
            {
                _addDataModelCommand = _addDataModelCommand ?? new RoutedUICommand("AddDataModelCommand", "AddDataModelCommand", typeof(DashboardCommands));
                return _addDataModelCommand;
            }
        }

        /// <summary>
        /// RemoveDashboardServerCommand has no link in code to AddDashboardServerCommand; each has
        /// its own field and instance.
        /// </summary>
        public static RoutedUICommand RemoveDashboardServerCommand
        {
            get
            {
                _removeDashboardServerCommand = _removeDashboardServerCommand ?? new RoutedUICommand("RemoveDashboardServerCommand", "RemoveDashboardServerCommand", typeof(DashboardCommands));
                return _removeDashboardServerCommand;
            }
        }

        public static RoutedUICommand RefreshServerExplorerCommand
        {
            get
            {
                _refreshServerExplorerCommand = _refreshServerExplorerCommand ?? new RoutedUICommand("RefreshServerExplorerCommand", "RefreshServerExplorerCommand", typeof(DashboardCommands));
                return _refreshServerExplorerCommand;
            }
        }

        /// <summary>
        /// RenameFileExistCommand and RenameFileSelectionCommand are independent instances with
        /// Text equal to Name.
        /// </summary>
        public static RoutedUICommand RenameFileExistCommand
        {
            get
            {
                _renameFileExistCommand = _renameFileExistCommand ?? new RoutedUICommand("RenameFileExistCommand", "RenameFileExistCommand", typeof(DashboardCommands));
                return _renameFileExistCommand;
            }
        }

        public static RoutedUICommand RenameFileSelectionCommand
        {
            get
            {
                _renameFileSelectionCommand = _renameFileSelectionCommand ?? new RoutedUICommand("RenameFileSelectionCommand", "RenameFileSelectionCommand", typeof(DashboardCommands));
                return _renameFileSelectionCommand;
            }
        }

        public static RoutedUICommand JoinEditorConditionsSelectionChangedCommand
        {
            get
            {
                _joinEditorConditionsSelectionChangedCommand = _joinEditorConditionsSelectionChangedCommand ?? new RoutedUICommand("JoinEditorConditionsSelectionChangedCommand", "JoinEditorConditionsSelectionChangedCommand", typeof(DashboardCommands));
                return _joinEditorConditionsSelectionChangedCommand;
            }
        }

        /// <summary>
        /// The Text and Name strings are "ConfiguredGlobalFilter", created on first read like the
        /// rest.
        /// </summary>
        public static RoutedUICommand ConfiguredGlobalFilter
        {
            get
            {
                _configuredGlobalFilter = _configuredGlobalFilter ?? new RoutedUICommand("ConfiguredGlobalFilter", "ConfiguredGlobalFilter", typeof(DashboardCommands));
                return _configuredGlobalFilter;
            }
        }

        /// <summary>
        /// The getter reads and writes dashboardSettingsCommand, the one field named without an
        /// underscore.
        /// </summary>
        public static RoutedUICommand DashboardSettingsCommand
        {
            get
            {
                dashboardSettingsCommand = dashboardSettingsCommand ?? new RoutedUICommand("DashboardSettingsCommand", "DashboardSettingsCommand", typeof(DashboardCommands));
                return dashboardSettingsCommand;
            }
        }

        /// <summary>
        /// PreferencesCommand is independent of DashboardSettingsCommand; each has its own field
        /// and binding.
        /// </summary>
        public static RoutedUICommand PreferencesCommand
        {
            get
            {
                _preferencesCommand = _preferencesCommand ?? new RoutedUICommand("PreferencesCommand", "PreferencesCommand", typeof(DashboardCommands));
                return _preferencesCommand;
            }
        }

        /// <summary>
        /// The property and both strings say OpenMultiJoiningWindow, while the backing field is
        /// _openMultiJoinWindow.
        /// </summary>
        public static RoutedUICommand OpenMultiJoiningWindow
        {
            get
            {
                _openMultiJoinWindow = _openMultiJoinWindow ?? new RoutedUICommand("OpenMultiJoiningWindow", "OpenMultiJoiningWindow", typeof(DashboardCommands));
                return _openMultiJoinWindow;
            }
        }
        #endregion

    }
}
