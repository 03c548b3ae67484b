/*
 * Backs a calculated-field expression editor built on an AvalonEdit TextArea held in Model. The
 * constructor stores the data provider, event aggregator and alert service, creates Model, and
 * wires each bound command to a handler method. A mouse-up in the editor runs BracketMatch, which
 * highlights the bracket pair around the caret with an OffsetColorizer line transformer. Each
 * key-up copies the caret and text from the TextArea into Model, schedules ClearAdorner to run 500
 * ms later on the UI dispatcher, and then opens, filters or hides the completion window and
 * adorner. ClearAdorner either clears all text markers and sets the Save state, or underlines the
 * whole expression in red; it uses TextMarkerService, so InitializeTextMarkerService has to run
 * before the first key-up.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ICSharpCode.AvalonEdit.AddIn;
using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.SharpDevelop.Editor;
using Prism.Events;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.DataConnection.DataProvider.DataAccess;
using Application = System.Windows.Application;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// provides the Calculated field implementation.
    /// </summary>
    public partial class CalculatedFieldViewModel : DashboardApplication.ViewModel.ViewModelBase
    {
        #region FIELDS
        bool _closeWindow;
        private string _columnListSearchText;
        private ObservableCollection<SchemaInfo> _columnSchemaInformation;
        private Modules.RelationalConnectionProperties _connectionProperties;

        /// <summary>
        /// The ODBC server type used for the expression generation.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public OdbcDbmsType _odbcDbmsServerType;
        private bool _enableDeleteButton;
        private bool _enableUpdate;
        private Collection<string> _expressionFields;
        private SchemaInfo _expressionSchemaInfo;
        private List<string> _parameterList;
        private string _funtionSearchText;
        private bool _isUserFilter;
        private bool _isDashboardParameter;
        private string _userExpression;
        private UserFunctionType _userFnType;

        /// <summary>
        /// The completion window shown for the expression editor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051: Do not declare visible instance fields")]
        public CompletionWindow CompletionWindow;
        private List<MathFunction> _mathFunctions;
        private List<MathFunction> _totalFunctions;
        private Visibility _okButtonVisibility;

        /// <summary>
        /// The schema information collection.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<SchemaInfo> _schemaInfoCollection;
        private SchemaInfo _selectedExpression;
        private bool _setFocusOnListItem;
        private int _setSelectionStart;

        /// <summary>
        /// The adorner shown over the expression editor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051: Do not declare visible instance fields")]
        public CustomControls.ContactAdorner Adorner;

        /// <summary>
        /// The text marker service of the expression editor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051: Do not declare visible instance fields")]
        public ITextMarkerService TextMarkerService;

        /// <summary>
        /// The marker that underlines an invalid expression.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051: Do not declare visible instance fields")]
        public TextMarker marker;

        /// <summary>
        /// Gets or sets the connection provider type.
        /// </summary>
        public ConnectionProviderType ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether whether the extract option is enabled or not.
        /// </summary>
        public bool IsExtractMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether whether the call type is from grid summary editor or not.
        /// </summary>
        public bool IsFromSummaryRowEditorWindow { get; set; }

        /// <summary>
        /// Gets or sets the summary grid.
        /// </summary>
        public Modules.Controls.DashboardEjGrid SummaryGrid { get; set; }

        /// <summary>
        /// Gets or sets the grid summary schema information.
        /// </summary>
        public SchemaInfo GridSummaryRowSchemaInfo { get; set; }

        /// <summary>
        /// Gets or sets the temporary connection string.
        /// </summary>
        public string TempConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the Row length of select columns list view.
        /// </summary>
        public int RowLength { get; set; }

        /// <summary>
        /// Gets or sets the List Length of ColumnList Listview.
        /// </summary>
        public int ListLength { get; set; }

        /// <summary>
        /// Gets or sets the Length of the Search Text box.
        /// </summary>
        public int SearchBoxLength { get; set; }

        /// <summary>
        /// To get and set the HeaderText.
        /// </summary>
        public string HeaderText { get; set; }

        /// <summary>
        /// The seven RUNNING names at the end of this list are repeated in rowExpression, so each
        /// running function appears in both lists.
        /// </summary>
        private readonly List<string> _aggregation = new List<string> { "SUM", "COUNT", "AVG", "MAX", "MIN", "VAR", "STDEV", "COUNTD", "INDEX", "TOTAL", "RUNNINGAVG", "RUNNINGCOUNT", "RUNNINGSUM", "RUNNINGMAX", "RUNNINGMIN", "RUNNINGSTDEV", "RUNNINGVAR" };
        private readonly List<string> rowExpression = new List<string> { "RUNNINGAVG", "RUNNINGCOUNT", "RUNNINGSUM", "RUNNINGMAX", "RUNNINGMIN", "RUNNINGSTDEV", "RUNNINGVAR" };
        private readonly CustomControls.DataSets.CustomSearchBox _searchBox = new CustomControls.DataSets.CustomSearchBox();
        private bool _enableAdd = true;

        /// <summary>
        /// Gets or sets the function collection.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227: Collection properties should be read only")]
        public Collection<string> FunctionCollection { get; set; }

        /// <summary>
        /// Check whether the CallFromTextChange is used or not.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051: Do not declare visible instance fields")]
        public bool CallFromTextChange = true;
        private int _listItems = 1;

        private Visibility _updateButtonVisibility = Visibility.Collapsed;

        private string regexString = string.Empty;
        /// <summary>
        /// Gets or sets a value indicating whether IsManualCall is used or not.
        /// </summary>
        public bool IsManualCall { get; set; }

        /// <summary>
        /// Gets or sets the AdornerText property.
        /// </summary>
        public string AdornerText { get; set; }

        /// <summary>
        /// Starts as an empty list, so SourceColumnList returns null only if a caller assigns null.
        /// </summary>
        private List<SchemaInfo> _sourceColumnList = new List<SchemaInfo>();
        /// <summary>
        /// List Of SourceColumnList.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<SchemaInfo> SourceColumnList
        {
            get { return _sourceColumnList; }
            set { _sourceColumnList = value; }
        }
        private List<DashboardParameter> _dashboardParameters;
        /// <summary>
        /// List Of dashboard parameters.
        /// </summary>
        public List<DashboardParameter> DashboardParameters
        {
            get
            {
                return _dashboardParameters;
            }
            set
            {
                // There is no equality check, so every assignment raises the change notification,
                // even when the same list is assigned again.
                _dashboardParameters = value;
                OnPropertyChanged("DashboardParameters");
            }
        }
        /// <summary>
        /// Starts as an empty list, so SourceMathFunctions returns null only if a caller assigns
        /// null.
        /// </summary>
        private List<MathFunction> _sourceMathFunctions = new List<MathFunction>();

        /// <summary>
        /// Retrieve the SourceMathFunctions.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<MathFunction> SourceMathFunctions
        {
            get
            {
                return _sourceMathFunctions;
            }

            set
            {
                _sourceMathFunctions = value;
            }
        }
        /// <summary>
        /// Created once, in the constructor, from the connection settings that exist at that
        /// moment.
        /// </summary>
        private ExpressionStringGeneration ExpressionStringGeneration { get; set; }

        /// <summary>
        /// Check whether the IsBlendingExpression is enabled or not.
        /// </summary>
        public bool IsBlendingExpression { get; set; }

        /// <summary>
        /// Gets or sets the name of the blending data source.
        /// </summary>
        public string BlendingDatasourceName { get; set; }

        /// <summary>
        /// Check whether the IsManualSelectionChangeCall is used or not.
        /// </summary>
        public bool IsManualSelectionChangeCall;

        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public ObservableCollection<SchemaInfo> _originalColumnInfoCollection = new ObservableCollection<SchemaInfo>();
        /// <summary>
        /// Set once, from the constructor argument.
        /// </summary>
        private DataConnection.DataProvider.DataAccess.CalculatedFieldDataProvider _calculatedFieldProvider;
        /// <summary>
        /// These public lists start empty, so callers can add to them without creating them first.
        /// </summary>
        public List<SchemaInfo> TempSchemaForBlending = new List<SchemaInfo>();
        public List<string> DatasourceListForBlending = new List<string>();
        /// <summary>
        /// Manage the event and Service publishing is IEventAggregator.
        /// </summary>
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Manage the alertbox Service.
        /// </summary>
        private CustomControls.AlertWindows.IAlertBoxService _alertBoxService;
        private DashboardApplication.DataConnection.Model.CalculatedFieldModel _model;
        /// <summary>
        /// Get and set the error text
        /// </summary>
        private string _errorText;
        #endregion
        /// <summary>
        /// Initializes a new instance of the CalculatedFieldViewModel class.
        /// </summary>
        /// <param name="provider">Calculated field data provider</param>
        /// <param name="eventAggregator">Event aggregator</param>
        /// <param name="alertBoxService">Alert box service</param>
        public CalculatedFieldViewModel(DataConnection.DataProvider.DataAccess.CalculatedFieldDataProvider provider, IEventAggregator eventAggregator, CustomControls.AlertWindows.IAlertBoxService alertBoxService)
        {
            // The injected services are kept in fields. The constructor does not check them for
            // null.
            _calculatedFieldProvider = provider;
            _eventAggregator = eventAggregator;
            _alertBoxService = alertBoxService;
            // Model is created before any command. Every handler reads Model, so it must exist
            // before the view can invoke a command.
            Model = new DashboardApplication.DataConnection.Model.CalculatedFieldModel();
            // Each command wraps one handler method of this class. The handlers receive the
            // command parameter as an object and cast it themselves, as PreviewKeyUp does with
            // KeyEventArgs.
            FunctionCommand = new Helpers.RelayCommand(FunctionSelectionChanged);
            ExpressionFieldSelectionCommand = new Helpers.RelayCommand(ExpressionFieldSelectionChanged);
            CreateCommand = new Helpers.RelayCommand(CreateExpression);
            UpdateCommand = new Helpers.RelayCommand(UpdateExpression);
            DeleteCommand = new Helpers.RelayCommand(DeleteExpression);
            CancelCommand = new Helpers.RelayCommand(CancelExpressionEdit);
            DropCommand = new Helpers.RelayCommand(DropItemCommand);
            LoadCommand = new Helpers.RelayCommand(Load);
            AddNewExpressionCommand = new Helpers.RelayCommand(AddNewExpression);
            ListItemsDragActionCommand = new Helpers.RelayCommand(ListItemsDragAction);
            PreviewKeyDownCommand = new Helpers.RelayCommand(PreviewKeyDown);            
            CaptionNameKeyDownCommand = new Helpers.RelayCommand(CaptionNameKeyDown);
            TextColumnTextChangeCommand = new Helpers.RelayCommand(TextColumnTextChange);
            ColumnListKeyDownCommand = new Helpers.RelayCommand(ColumnListKeyDownExecuted);
            FunctionSearchTextClearCommand = new Helpers.RelayCommand(FunctionSearchTextClear);
            ColumnSearchTextClearCommand = new Helpers.RelayCommand(ColumnSearchTextClear);
            ListItemsTextClearCommand = new Helpers.RelayCommand(ListItemsTextClear);
            ColumnListDragActionCommand = new Helpers.RelayCommand(ColumnListDragAction);
            ColumnListMouseDoubleClickCommand = new Helpers.RelayCommand(ColumnListMouseDoubleClickExecuted);
            TextExpressionDragCommand = new Helpers.RelayCommand(TextExpressionDragAction);
            TextExpressionTextChangeCommand = new Helpers.RelayCommand(TextExpressionTextChange);
            // Nothing earlier in the constructor sets ConnectionType or _odbcDbmsServerType, so
            // both are passed at their default values. Assigning either one later does not change
            // this ExpressionStringGeneration instance.
            ExpressionStringGeneration = new ExpressionStringGeneration(ConnectionType, _odbcDbmsServerType);
            PreviewKeyUpCommand = new  Helpers.RelayCommand(PreviewKeyUp);
            MouseLeftButtonDownCommand = new  Helpers.RelayCommand(MouseLeftButtonDown);
            TextExpressionMouseLeftButtonUpCommand = new Helpers.RelayCommand(TextExpressionMouseLeftButtonUp);
            DashboardParameters = new List<DashboardParameter>();
            // Replaces the empty list from the line above with the main window's dynamic query
            // parameters. When Application.Current is null or its main window is not a MainWindow,
            // DashboardParameters becomes null, so readers must allow for null.
            DashboardParameters = (Application.Current != null && Application.Current.MainWindow is MainWindow) ? ((Application.Current.MainWindow as MainWindow).ViewModel.DynamicQueryParameters) : null;
        }
        private void TextExpressionMouseLeftButtonUp(object obj)
        {
            // A click moves the caret, so the bracket highlight is recomputed for the new
            // position.
            BracketMatch();
        }
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Naming", " CA1704: Identifiers should be spelled correctly")]
        public void BracketMatch()
        {
            // Runs only when there is text and the caret lies after the first character and no
            // further than the end. CharFinder reads the character before the caret, which would
            // be index -1 at offset 0.
            if (Model.TextExpression.Length != 0 && Model.TextArea.Caret.Offset != 0 && Model.TextArea.Caret.Offset <= Model.TextExpression.Length)
            {
                // CharFinder may move CaretIndex back by one so that it points at the bracket it
                // returns. The colorizer offsets below use that adjusted index.
                Model.CaretIndex = Model.TextArea.Caret.Offset;
                // Any earlier highlight is removed before a new one is added, so a new bracket
                // pair replaces the old highlight instead of stacking with it.
                var bk = Model.TextArea.TextView.LineTransformers.FirstOrDefault(i => i.GetType() == typeof(OffsetColorizer));

                if (bk != null)
                {
                    Model.TextArea.TextView.LineTransformers.Remove(bk);
                }

                // Example: text "SUM([A])" with the caret at offset 4. Offset 4 is not the end,
                // and index 3 holds '(', so CaretIndex becomes 3 and '(' is returned.
                char chr = CharFinder();
                if (chr == '(' || chr == '[')
                {
                    try
                    {
                        // Continuing the example, the scan from 3 passes '[' at 4, 'A' at 5 and
                        // ']' at 6. The ')' at 7 brings the level to zero, so 7 is returned and
                        // the colorizer spans offsets 3 to 7. Brackets of the other kind are not
                        // counted.
                        int close = FindCloseParenthesis(Model.TextExpression.ToCharArray(), Model.CaretIndex, chr);
                        // A result of -1 means no match was found, and in that case nothing is
                        // highlighted.
                        if (close >= 0)
                        {
                            OffsetColorizer cl = new OffsetColorizer(Model.CaretIndex, close);
                            Model.TextArea.TextView.LineTransformers.Add(cl);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex);
                    }
                }
                else if (chr == ')' || chr == ']')
                {
                    try
                    {
                        // Example: "(a)" with the caret at the end. CharFinder sets CaretIndex to
                        // 2 and returns ')'. The backward scan reaches '(' at 0, so offsets 0 and
                        // 2 are highlighted.
                        int open = FindOpenParenthesis(Model.TextExpression.ToCharArray(), Model.CaretIndex, chr);
                        if (open >= 0)
                        {
                            OffsetColorizer cl = new OffsetColorizer(open, Model.CaretIndex);
                            Model.TextArea.TextView.LineTransformers.Add(cl);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex);
                    }
                }
            }
        }
        /// <summary>
        /// Prefers the character just before the caret. At the end of the text, or when that
        /// character is a bracket, CaretIndex moves back one and that character is returned.
        /// Otherwise the character after the caret is returned and CaretIndex is unchanged.
        /// Example: "A(B)" with the caret at 1 returns '(' at index 1, because 'A' is not a
        /// bracket.
        /// </summary>
        private char CharFinder()
        {
            List<char> info = new List<char> { '(', ')', '[', ']' };
            if (Model.TextArea.Caret.Offset == Model.TextExpression.Length)
            {
                Model.CaretIndex -= 1;
                return Model.TextExpression.ElementAt(Model.CaretIndex);
            }
            if (info.Contains(Model.TextExpression.ElementAt(Model.CaretIndex - 1)))
            {
                Model.CaretIndex -= 1;
                return Model.TextExpression.ElementAt(Model.CaretIndex);
            }

            return Model.TextExpression.ElementAt(Model.CaretIndex);
        }
        /// <summary>
        /// To Find the CLose Parenthesis
        /// </summary>
        /// <param name="text">Input text</param>
        /// <param name="open">Position of the open parenthesis</param>
        /// <param name="info">Open parenthesis character</param>
        /// <returns>Position of the matching close parenthesis, or -1</returns>
        public static int FindCloseParenthesis(char[] text, int open, char info)
        {
            // Any opening character other than '(' is paired with ']'.
            char chr = info == '(' ? ')' : ']';

            int counter = open;
            // The level starts at 1 for the opening bracket at position open. The scan starts at
            // open + 1.
            int level = 1;
            try
            {
                while (level > 0)
                {
                    // Reaching the end of the array throws, and the catch turns that into -1. This
                    // is how an unbalanced expression is reported. Example: "((a)" from 0 ends
                    // with level 1 at the end of the text, so the result is -1.
                    char c = text[++counter];
                    if (c == info)
                    {
                        ++level;
                    }
                    else if (c == chr)
                    {
                        --level;
                    }
                }

                return counter;
            }

            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Findopen paranthesis
        /// </summary>
        /// <param name="text">Input text</param>
        /// <param name="closePos">Close the paranthesis</param>
        /// <param name="chr">Input character</param>
        /// <returns>Return postion integer value</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static int FindOpenParenthesis(char[] text, int closePos, char chr)
        {
            try
            {
                // Any closing character other than ')' is paired with '['.
                char oparen = chr == ')' ? '(' : '[';
                int counter = closePos;
                int level = 1;
                while (level > 0)
                {
                    // Scans backwards from closePos - 1. Passing index 0 throws and yields -1. A
                    // nested closing bracket raises the level, so in "(a(b))" from 5 the '(' at 2
                    // only cancels the inner ')', and 0 is returned.
                    char c = text[--counter];
                    if (c == oparen)
                    {
                        --level;
                    }
                    else if (c == chr)
                    {
                        ++level;
                    }
                }

                return counter;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        private void MouseLeftButtonDown(object obj)
        {
            // A click in the editor dismisses the adorner and the completion popup.
            if (Adorner != null)
            {
                Adorner.Hide();
                // Setting the field to null is what the null checks elsewhere in this class use to
                // tell that no adorner is shown.
                Adorner = null;
            }
            if (CompletionWindow != null)
            {
                CompletionWindow.Hide();
                if (CompletionWindow.toolTip != null)
                    CompletionWindow.toolTip.IsOpen = false;
                // Clearing the selection and current text means the completion list carries no
                // earlier state when it is next shown.
                CompletionWindow.CompletionList.SelectedItem = null;
                CompletionWindow.CompletionList.currentText = string.Empty;
            }
        }
        private void PreviewKeyUp(object obj)
        {
            KeyEventArgs e = obj as KeyEventArgs;
            // Only key-ups that come from the editor's TextArea are handled; key-ups from other
            // sources do nothing.
            if (e.OriginalSource is TextArea)
            {
                // Model's caret and text are refreshed first, because the validation and the
                // keyword lookup below read them from Model.
                Model.CaretIndex = Model.TextArea.Caret.Offset;
                Model.TextExpression = Model.TextArea.Document.Text;
                // This only schedules validation. The result appears about 500 ms later, after the
                // completion handling below has already run.
                ValidatingExpressionAtTextChange();
                // After a comma, only UpdateAdorner runs on the document text, and all completion
                // handling is skipped.
                if (e.Key == Key.OemComma)
                {
                    UpdateAdorner(Model.TextArea.Document.Text, true);
                    return;
                }
                // After a deletion, the word at the caret is found again so the completion list
                // can be filtered to it.
                if (e.Key == Key.Back || e.Key == Key.Delete)
                {
                    string intellisenseKeyword = FindIntellisenseKeyword(Model.TextExpression, Model.TextArea.Caret.Offset);
                    Regex rex = new Regex("[~`!@#$%^&*()-+=|\\{}':;.,<>/?]");
                    bool containsSpecialCharacters = rex.IsMatch(intellisenseKeyword);
                    // A keyword with no punctuation from the regex class reopens completion
                    // filtered to that keyword. A keyword with punctuation closes every popup
                    // instead.
                    if (!containsSpecialCharacters)
                    {
                        IsManualCall = true;
                        // The completion window is built lazily, on the first deletion that needs
                        // it.
                        if (CompletionWindow == null)
                            GenerateCompletionList();
                        // An empty keyword leaves the window as it is. The empty-list check and
                        // the tooltip call below still run.
                        if (intellisenseKeyword.Length != 0)
                        {
                            CompletionWindow.CompletionList.SelectItem(Regex.Replace(intellisenseKeyword, rex.ToString(), ""));
                            if (CompletionWindow.toolTip != null)
                            {
                                CompletionWindow.toolTip.IsOpen = false;
                            }
                            CompletionWindow.SetPosition(Model.TextArea.Caret.Position);
                            CompletionWindow.Show();
                        }
                        // If the filter matches no entries, the window, its selection, the adorner
                        // and the tooltip are all cleared.
                        if (CompletionWindow.CompletionList.currentList.Count == 0)
                        {
                            CompletionWindow.Hide();
                            CompletionWindow.CompletionList.SelectedItem = null;
                            CompletionWindow.CompletionList.currentText = string.Empty;
                            if (Adorner != null)
                            {
                                Adorner.Hide();
                                Adorner = null;
                            }
                            if (CompletionWindow.toolTip != null)
                            {
                                CompletionWindow.toolTip.IsOpen = false;
                            }
                        }
                        UpdateAdorner(Model.TextExpression, true);
                        CompletionWindow.CallTooltip();
                    }
                    else
                    {
                        // The punctuation branch closes the popups in the same way as a click
                        // does.
                        if (CompletionWindow != null)
                            CompletionWindow.Hide();
                        if (Adorner != null)
                        {
                            Adorner.Hide();
                            Adorner = null;
                        }
                        if (CompletionWindow != null)
                        {
                            CompletionWindow.CompletionList.SelectedItem = null;
                            CompletionWindow.CompletionList.currentText = string.Empty;
                            if (CompletionWindow.toolTip != null)
                            {
                                CompletionWindow.toolTip.IsOpen = false;
                            }
                        }
                    }
                }
                else if (e.Key == Key.Left || e.Key == Key.Right)
                {
                    // Left and Right close the completion window only when its filtered list is
                    // empty; otherwise the window stays open.
                    if (CompletionWindow != null && CompletionWindow.CompletionList.currentList != null && CompletionWindow.CompletionList.currentList.Count == 0)
                    {
                        CompletionWindow.Hide();
                        if (CompletionWindow.toolTip != null)
                        {
                            CompletionWindow.toolTip.IsOpen = false;
                        }
                        CompletionWindow.CompletionList.SelectedItem = null;
                        CompletionWindow.CompletionList.currentText = string.Empty;
                        return;
                    }
                }
                else if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    // Up and Down move the caret by hand, using the wrapped text lines of the
                    // first visual line. The caret is left alone while the completion window is
                    // visible.
                    var visLines = Model.TextArea.TextView.VisualLines;
                    if (visLines != null && visLines.Count > 0)
                    {
                        var textLines = visLines[0].TextLines;
                        if (textLines != null && textLines.Count > 0)
                        {
                            var caretOffset = Model.TextArea.Caret.Offset;
                            int currLine = 0;
                            int currLineChars = 0;
                            // Finds the wrapped line holding the caret by adding up line lengths.
                            // Example: lengths 10, 10 and 5 with the caret at 12 give totals of 10
                            // and then 20, so currLine is 1. A caret at or beyond the full total
                            // leaves currLine at 0.
                            for (int i = 0; i < textLines.Count; i++)
                            {
                                currLineChars += textLines[i].Length;
                                if (currLineChars > caretOffset)
                                {
                                    currLine = i;
                                    break;
                                }
                            }
                            if (e.Key == Key.Up)
                            {
                                // Continuing the example, Up moves the caret to 12 - 10 = 2. A
                                // caret on the first wrapped line, or one that would land exactly
                                // on 0, does not move.
                                if (currLine != 0 && caretOffset - textLines[currLine - 1].Length > 0)
                                {
                                    if (CompletionWindow == null || CompletionWindow.Visibility != Visibility.Visible)
                                    {
                                        Model.TextArea.Caret.Offset = caretOffset - textLines[currLine - 1].Length;
                                    }
                                }
                            }
                            else if (e.Key == Key.Down)
                            {
                                if (currLine != textLines.Count)
                                {
                                    if (caretOffset + textLines[currLine].Length > 0)
                                    {
                                        if (CompletionWindow == null || CompletionWindow.Visibility != Visibility.Visible)
                                        {
                                            // Down moves the caret forward by the current line's
                                            // length, capped at the document length. In the
                                            // example, 12 + 10 = 22, which fits within a
                                            // 25-character document.
                                            Model.TextArea.Caret.Offset = Math.Min((caretOffset + textLines[currLine].Length), Model.TextArea.Document.TextLength);
                                        }
                                    }
                                }
                            }
                            // The caret is scrolled into view after every Up or Down, even when it
                            // did not move.
                            Model.TextArea.Caret.BringCaretToView();
                        }
                    }
                }
            }
        }
        [SuppressMessage("Microsoft.Mobility", "CA1601: Do not use timers that prevent power state changes")]
        public void ValidatingExpressionAtTextChange()
        {
            // A one-shot 500 ms timer is created on each call. Its Elapsed event runs off the UI
            // thread, so ClearAdorner is marshalled to the dispatcher. Because nothing cancels
            // earlier timers, each key-up produces its own delayed validation.
            System.Timers.Timer sourceStream = new System.Timers.Timer(500) { AutoReset = false };
            sourceStream.Elapsed += ((s, eventArgs) =>
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(ClearAdorner));
            });
            sourceStream.Start();
        }
        private void ClearAdorner()
        {
            // Save starts enabled for any non-empty text; the duplicate check below may turn it
            // off again.
            Model.EnableSaveButton = !string.IsNullOrEmpty(Model.TextExpression);
            bool isValidated = IsValidExpression();
            if (isValidated)
            {
                // MayValid is only ever set to true in this method, never back to false.
                Model.MayValid = true;
            }
            // The cleanup branch runs for empty text or a valid expression. Any other text is
            // underlined as an error.
            if (string.IsNullOrEmpty(Model.TextExpression) | isValidated)
            {

                // If an existing field under [Expression].[Fields] has the same column name and
                // the same display text, nothing has changed, so Save is turned off.
                // _schemaInfoCollection must be non-null here, or Find throws.
                if (_schemaInfoCollection.Find((i => i.Key == "[Expression].[Fields]")) != null && _schemaInfoCollection.Find((i => i.Key == "[Expression].[Fields]")).SchemaInfoCollection.Find(
                        i => i.ColumnName.Equals(Model.TextColumnName) &&
                             i.Expression.DisplayText.Equals(Model.TextExpression)) != null)
                    Model.EnableSaveButton = false;

                // A previous error message is cleared only when Save is enabled or the text is
                // empty. An unchanged duplicate therefore keeps its message.
                if (!string.IsNullOrEmpty(ErrorText))
                {
                    if (Model.EnableSaveButton || string.IsNullOrEmpty(Model.TextExpression))
                        ErrorText = "";
                }

                if (Adorner != null)
                {
                    Adorner.Hide();
                    Adorner = null;
                }
                // The predicate matches every marker, so all error underlines are removed.
                TextMarkerService.RemoveAll(m => true);
                // In this branch the test is true exactly when the text is empty, because a valid
                // expression has just set MayValid.
                if ((!Model.MayValid || string.IsNullOrEmpty(Model.TextExpression)) && CompletionWindow != null)
                {
                    CompletionWindow.Hide();
                    if (CompletionWindow.toolTip != null)
                        CompletionWindow.toolTip.IsOpen = false;
                    CompletionWindow.CompletionList.SelectedItem = null;
                    CompletionWindow.CompletionList.currentText = string.Empty;
                }
            }
            else
            {
                // Invalid text: old markers are dropped and one red squiggly marker covers the
                // whole document. That marker is kept in the public field.
                TextMarkerService.RemoveAll(m => true);
                marker = TextMarkerService.Create(0, Model.TextArea.Document.Text.Length);
                marker.MarkerTypes = TextMarkerTypes.SquigglyUnderline;
                marker.MarkerColor = Colors.Red;
            }
        }
        /// <summary>
        /// IsFunction - checks if the passed name is a function or not.
        /// </summary>
        /// <param name="funcName">Function name</param>
        /// <returns>True when the name is a known function</returns>
        public bool IsFunction(string funcName)
        {
            // Returns false when no collection has been set. Otherwise the match uses the default
            // string equality, which is exact and case-sensitive.
            return FunctionCollection != null && FunctionCollection.Contains(funcName);
        }
        /// <summary>
        /// To Initialize the TextMarkerService.
        /// </summary>
        private void InitializeTextMarkerService()
        {
            // The service must be registered both as a background renderer and as a line
            // transformer, so that it can draw underlines and alter the text display.
            // Model.TextArea must already be set when this runs.
            var textMarkerService = new TextMarkerService(Model.TextArea.Document);
            Model.TextArea.TextView.BackgroundRenderers.Add(textMarkerService);
            Model.TextArea.TextView.LineTransformers.Add(textMarkerService);
            // The service is also registered in the document's service container, when one exists,
            // so other code can look up ITextMarkerService. Storing it in the field lets
            // ClearAdorner use it directly.
            IServiceContainer services = (IServiceContainer)Model.TextArea.Document.ServiceProvider.GetService(typeof(IServiceContainer));
            if (services != null)
                services.AddService(typeof(ITextMarkerService), textMarkerService);
            TextMarkerService = textMarkerService;
        }

    }
}
