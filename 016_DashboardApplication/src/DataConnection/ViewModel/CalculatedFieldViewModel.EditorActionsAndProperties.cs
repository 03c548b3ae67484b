/*
 * Handles the calculated-field expression editor's interaction layer: keyboard shortcuts, drag and
 * drop from the column and function lists, clearing the search boxes, inserting IntelliSense
 * picks, and loading syntax highlighting. It also holds the bindable state those handlers change.
 * Setting ConnectionProperties stores the connection and assigns SchemaInfoCollection, whose
 * setter runs GenerateColumnSchemas and GenerateExpressionList; these fill
 * ColumnSchemaInformation, ExpressionFields and the completion list. LoadExpressionEditor then
 * copies the column and function lists into their display sources and builds the highlighting.
 * Edits flow into Model.TextExpression and are revalidated, with invalid text underlined through
 * the shared TextMarkerService. The CODE_ANALYSIS symbol keeps the SuppressMessage attributes
 * below in the build, since that attribute is conditional on this symbol.
 */
#define CODE_ANALYSIS

namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.IO;
    using System.Xml;
    using System.Reflection;

    using ICSharpCode.AvalonEdit.CodeCompletion;
    using ICSharpCode.AvalonEdit.Editing;
    using ICSharpCode.AvalonEdit.Document;
    using ICSharpCode.AvalonEdit.Highlighting;
    using ICSharpCode.AvalonEdit.Highlighting.Xshd;
    using ICSharpCode.AvalonEdit.AddIn;
    using ICSharpCode.SharpDevelop.Editor;

    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Serialization.Serialization.DataSources;
    using DashboardApplication.CustomControls;
    using DashboardApplication.CustomControls.AlertWindows;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.ViewModel;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Modules;
    using DashboardApplication.Localization;
    using DashboardApplication.DesignerLogManager;
    using System.ComponentModel;

    /// <summary>
    /// ViewModel for data editor control.
    /// </summary>
    public partial class CalculatedFieldViewModel : ViewModelBase
    {
        #region Entension Methods
        #region CompleteIntellisense
        /// <summary>
        /// Find Available Method
        /// </summary>
        /// <param name="funcName">It provides FunctionName in text format</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
          "Microsoft.Globalization",
          "CA1308: Normalize strings to uppercase")]
        public void GetSignature(string funcName)
        {
            // The name match ignores case under invariant culture, so typing "sum" finds a
            // function listed as "SUM"; when several share a lowercase name, the first in
            // MathFunctions wins.
            MathFunction selectedFunction =
                 MathFunctions.FirstOrDefault(
                 i => i.FunctionName.ToLower(CultureInfo.InvariantCulture)
                      == funcName.ToLower(CultureInfo.InvariantCulture));
            // A match builds the signature hint through FunctionSignatureGeneration, which fills
            // the tooltip text shown while typing arguments.
            if (selectedFunction != null)
            {
                FunctionSignatureGeneration(selectedFunction);
            }
            else
            {
                // An unknown name clears the signature, so a hint from an earlier function never
                // stays on screen.
                Model.FunctionSignature = string.Empty;
            }
        }
        #endregion clearSearchText
        #region FunctionSearchTextClear
        /// <summary>
        /// Clearing the function search textbox value with escape value.
        /// </summary>
        /// <param name="obj">It provides given object.</param>
        private void FunctionSearchTextClear(object obj)
        {
            // The command parameter is taken to be the key event raised by the function search
            // box.
            KeyEventArgs keyeventArgs = obj as KeyEventArgs;
            FunctionSearchTextClear(keyeventArgs.Key);
            // Escape is marked handled so it clears only the search box and does not also bubble
            // up to the window handlers, where PreviewKeyDown treats Escape in the editor as a
            // cancel.
            if (keyeventArgs.Key.Equals(Key.Escape))
            {
                keyeventArgs.Handled = true;
            }
        }

        /// <summary>
        /// Clearing the function search textbox value with escape value.
        /// </summary>
        /// <param name="key">It provides key</param>
        public void FunctionSearchTextClear(Key key)
        {
            // Every key other than Escape leaves the search text untouched; setting the text to
            // empty also refilters the list through the FunctionSearchText setter.
            if (key == Key.Escape)
            {
                this.FunctionSearchText = string.Empty;
            }
        }
        #endregion
        #region AutoComplete Intellisense
        /// <summary>
        /// Auto complete when the keypress
        /// </summary>
        /// <param name="textArea">It provides textarea.</param>
        /// <param name="completionSegment">It provides complete the segement.</param>
        /// <param name="text">It provides as text to complete the intellisense.</param>
        public void CompleteIntellisense(
            TextArea textArea,
            ISegment completionSegment,
            string text)
        {
            // The caret position is stored before the document is replaced, so the model keeps
            // where the user was typing when the pick was made.
            this.Model.CaretIndex = textArea.Caret.Offset;
            // IsFunction decides the insertion form: functions are inserted bare (with
            // parentheses), and anything else is treated as a column and wrapped in brackets.
            bool isFunction = this.IsFunction(text);

            // Completion segment is used for complete the intelliSense. 
            if (IsManualCall)
            {
                // A manual call carries no usable segment from the completion window, so the
                // segment to replace is recomputed from the full text and the caret offset.
                completionSegment =
                    FindReplaceOffset(
                    textArea.Document.Text,
                    textArea.Caret.Offset);
            }

            // Worked examples: picking function "SUM" inserts "SUM()", picking the operator "AND"
            // inserts "AND" as is, and picking the column "Sales" inserts "[Sales]".
            textArea.Document.Replace(
                completionSegment,
                isFunction
                    ? text != "AND" && text != "OR" && text != "NOT"
                          ? text + "()"
                          : text
                    : "[" + text + "]");
            if (isFunction)
            {
                // After "SUM()" is inserted the caret sits after the closing parenthesis; moving
                // it back by one puts it between the parentheses, ready for arguments. The logical
                // operators AND, OR and NOT get no parentheses, so the caret is left where it is.
                textArea.Caret.Offset = text != "AND" && text != "OR" && text != "NOT"
                                            ? textArea.Caret.Offset - 1
                                            : textArea.Caret.Offset;
                // The adorner is refreshed for the inserted function, so its signature hint
                // appears right away.
                this.UpdateAdorner(text, false);
            }

            // The model text is synced from the editor document before validation, because
            // IsValidExpression checks the model's copy.
            this.Model.TextExpression = textArea.Document.Text;

            // A valid expression hides and drops any open adorner, clears all error markers, moves
            // the caret to the end of the text and rechecks bracket matching.
            if (this.IsValidExpression())
            {
                if (Adorner != null)
                {
                    Adorner.Hide();
                    Adorner = null;
                }

                // The predicate matches every marker, so all squiggles from earlier validations
                // are removed.
                TextMarkerService.RemoveAll(m => true);
                textArea.Caret.Offset = textArea.Document.Text.Length;
                this.BracketMatch();
            }
            else
            {
                // Old markers are removed first so the invalid state is shown by a single marker,
                // not stacked ones.
                TextMarkerService.RemoveAll(m => true);
                // The marker spans offset 0 to the full document length, so the whole expression
                // is underlined in red, not just the faulty token.
                marker = TextMarkerService.Create(0, this.Model.TextArea.Document.Text.Length);
                marker.MarkerTypes = TextMarkerTypes.SquigglyUnderline;
                marker.MarkerColor = Colors.Red;
            }

            // The flag is reset after each completion, so the next call takes the segment supplied
            // by the completion window unless a caller sets the flag again.
            IsManualCall = false;
        }
        #endregion
        #region TextExpressionTextChange/TextExpressionDragAction
        /// <summary>
        /// Call when the textExpression text change.
        /// </summary>
        /// <param name="obj">Passing object as parameter.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Mobility",
            "CA1601: Do not use timers that prevent power state changes")]
        private void TextExpressionTextChange(object obj)
        {
        }

        /// <summary>
        /// Call when the textExpression drag action.
        /// </summary>
        /// <param name="obj">Passing object as parameter.</param>
        private void TextExpressionDragAction(object obj)
        {
            // The cast gives null for any other argument type, and the null check guards that
            // case.
            DragEventArgs dragEvents = obj as DragEventArgs;
            if (dragEvents != null
             && dragEvents.Data.GetData(typeof(DragAndDroppedControls)) != null)
            {
                // Drags carrying DragAndDroppedControls (items dragged out of this editor's lists)
                // are marked handled so the event stops routing here; DropItemCommand does the
                // actual insertion at the caret.
                dragEvents.Handled = true;
            }
        }
        #endregion
        #region ColumnSearchTextClear/ColumnSearchTextClear
        /// <summary>
        /// Clearing the column search textbox value with escape value.
        /// </summary>
        /// <param name="obj">It provides given object.</param>
        private void ColumnSearchTextClear(object obj)
        {
            KeyEventArgs keyeventArgs = obj as KeyEventArgs;
            this.ColumnSearchTextClear(keyeventArgs.Key);
            if (keyeventArgs.Key.Equals(Key.Escape))
            {
                keyeventArgs.Handled = true;
            }
        }

        // set searchText value as empty
        /// <summary>
        /// Clearing the column search textbox value with escape value.
        /// </summary>
        /// <param name="key">It provides key</param>
        public void ColumnSearchTextClear(Key key)
        {
            if (key == Key.Escape)
            {
                this.ColumnListSearchText = string.Empty;
            }
        }
        #endregion
        #region ColumnListDragAction
        /// <summary>
        /// Call when the textExpression drag action.
        /// </summary>
        /// <param name="obj">Passing object as parameter.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Globalization",
            "CA1305: Specify IFormatProvider")]
        private void ColumnListDragAction(object obj)
        {
            // The drag starts only when the mouse moves with the left button held and the original
            // source is the list's ScrollViewer.
            MouseEventArgs mouseEventArgs = obj as MouseEventArgs;
            ScrollViewer originalSource = mouseEventArgs.OriginalSource as ScrollViewer;
            DragAndDroppedControls controls = default(DragAndDroppedControls);
            if (mouseEventArgs != null
             && mouseEventArgs.LeftButton == MouseButtonState.Pressed
             && originalSource != null)
            {
                ListBox listbox = mouseEventArgs.Source as ListBox;
                if (listbox != null)
                {
                    if (listbox.SelectedItem != null)
                    {
                        // The payload carries the selected item's text and the fixed type
                        // "ColumnList"; DropItemCommand treats every type other than "ListItems"
                        // as a column.
                        controls = new DragAndDroppedControls
                        {
                            ControlName = Convert.ToString(listbox.SelectedItem),
                            ControlType = "ColumnList"
                        };
                        DragDropEffects dragdropeffects = DragDropEffects.All;
                        // DoDragDrop blocks until the drop completes or is cancelled; the
                        // resulting effect is not acted on.
                        if (DragDrop.DoDragDrop((DependencyObject)listbox, controls, dragdropeffects)
                            != DragDropEffects.None)
                        {
                        }
                    }
                }
            }
        }
        #endregion
        #region ListItemsTextClear/clearSearchText
        /// <summary>
        /// Clear the TextBox Value on escape button press.
        /// </summary>
        /// <param name="obj">textbox as object</param>
        private void ListItemsTextClear(object obj)
        {
            // The search box's name chooses which list's filter is cleared.
            TextBox textbox = obj as TextBox;
            this.ClearSearchText(textbox.Name);
        }

        /// <summary>
        /// Clearing the column search textbox value with escape value.
        /// </summary>
        /// <param name="name">Provides Name</param>
        public void ClearSearchText(string name)
        {
            // A null or empty name clears nothing.
            if (!string.IsNullOrEmpty(name))
            {
                // Only the exact name "ColumnListSearch" clears the column filter; any other
                // non-empty name clears the function filter instead.
                if (name == "ColumnListSearch")
                {
                    this.ColumnListSearchText = string.Empty;
                }
                else
                {
                    this.FunctionSearchText = string.Empty;
                }
            }
        }       
        #endregion
        #region ListItemsDragAction
        /// <summary>
        /// Call when the textExpression drag action.
        /// </summary>
        /// <param name="obj">Passing object as parameter.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Globalization",
            "CA1305: Specify IFormatProvider")]
        private void ListItemsDragAction(object obj)
        {
            MouseEventArgs mouseEventArgs = obj as MouseEventArgs;
            ScrollViewer originalSource = mouseEventArgs.OriginalSource as ScrollViewer;
            DragAndDroppedControls controls = default(DragAndDroppedControls);
            if (mouseEventArgs != null
             && mouseEventArgs.LeftButton == MouseButtonState.Pressed
             && originalSource != null)
            {
                ListBox listbox = mouseEventArgs.Source as ListBox;
                if (listbox != null)
                {
                    if (listbox.SelectedItem != null)
                    {
                        // Unlike the column list, the control type here is the list box's own
                        // name, so a list named "ListItems" makes the drop insert a function and
                        // any other name makes it insert a column.
                        controls = new DragAndDroppedControls
                        {
                            ControlName = Convert.ToString(listbox.SelectedItem),
                            ControlType = listbox.Name
                        };
                        // The dragged item is stored on the model before the drag begins, because
                        // the drop handler reads Model.SelectedItem to know what to insert.
                        this.Model.SelectedItem = listbox.SelectedItem;
                        DragDropEffects dragdropeffects = DragDropEffects.All;
                        if (DragDrop.DoDragDrop((DependencyObject)listbox, controls, dragdropeffects)
                            != DragDropEffects.None)
                        {
                        }
                    }
                }
            }
        }
       #endregion
        #region TextColumnTextChange
        /// <summary>
        /// Checks the duplicate name Text Change.
        /// </summary>
        /// <param name="obj">It provides object of data.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Mobility",
            "CA1601: Do not use timers that prevent power state changes")]
        private void TextColumnTextChange(object obj)
        {
            // With no schema loaded the Save button state is left as it was.
            if (this._schemaInfoCollection != null)
            {
                if (this._schemaInfoCollection.Find(
                    i => i.Key == "[Expression].[Fields]") != null)
                {
                    // Saving is blocked when an existing expression field already has both this
                    // column name and exactly this expression text, since saving would only repeat
                    // it. For example, name "Profit" with text "[Sales]-[Cost]" matching a stored
                    // field disables Save.
                    if (this._schemaInfoCollection.Find(
                    i => i.Key == "[Expression].[Fields]").SchemaInfoCollection.Find(
                    i => i.ColumnName.Equals(
                        this.Model.TextColumnName)
                        && i.Expression.DisplayText.Equals(this.Model.TextExpression)) != null)
                    {
                        this.Model.EnableSaveButton = false;
                    }
                    else
                    {
                        // If no saved field matches, Save is enabled only when both the expression
                        // text and the column name are non-empty.
                        this.Model.EnableSaveButton =
                              !string.IsNullOrEmpty(this.Model.TextExpression)
                           && !string.IsNullOrEmpty(this.Model.TextColumnName);
                    }
                }
                else
                {
                    // Without an expression-fields entry in the schema there is nothing to
                    // duplicate, so only the two non-empty checks apply.
                    this.Model.EnableSaveButton =
                              !string.IsNullOrEmpty(this.Model.TextExpression)
                           && !string.IsNullOrEmpty(this.Model.TextColumnName);
                }
            }
        }
        #endregion
        #region CaptionNameKeyDown
        /// <summary>
        /// Allows the caption name not exceed 256 character.
        /// </summary>
        /// <param name="obj">It provides object of data.</param>
        private void CaptionNameKeyDown(object obj)
        {
            // The cast gives null for a non-key argument, which the null check then skips.
            KeyEventArgs keyEventArg = obj as KeyEventArgs;
            if (keyEventArg != null)
            {
                // allowing text box length for maximum length 255
                if (keyEventArg.Key == Key.Back
                 || keyEventArg.Key == Key.Delete
                 || keyEventArg.Key == Key.Left
                 || keyEventArg.Key == Key.Right
                 || ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control
                  && keyEventArg.Key == Key.A))
                {
                    // Editing and navigation keys, and Ctrl+A, are always let through, so the user
                    // can still shorten or select a caption that has reached the limit.
                    return;
                }

                // At 255 characters or more any other key is swallowed and an alert is shown; at
                // 254 the key is still accepted, so the longest caption typed this way is 255
                // characters.
                if ((keyEventArg.Source as TextBox).Text.Length >= 255)
                {
                    keyEventArg.Handled = true;
                    this._alertBoxService.Show(
                ResourceWrapper.ExpressionEditorCaptionNameAlertBoxMessage,
                MessageBoxButton.OK,
                MessageBoxImage.Exclamation,
                MessageBoxResult.None,
                MessageBoxOptions.None);
                    return;
                }

                // Below the limit the key is passed on to the text box as normal.
                keyEventArg.Handled = false;
            }
        }
        #endregion
        #region Load
        /// <summary>
        /// Call when the view is rendering.
        /// </summary>
        /// <param name="obj">Passing object as parameter</param>
        private void Load(object obj)
        {
            // Passing false makes the load set up the text marker service too, as a first load
            // needs.
            this.LoadExpressionEditor(false);
       }
        #endregion
        #region LoadExpressionEditor
        /// <summary>
        /// Checking the LoadExpressionEditor.
        /// </summary>
        /// <param name="IsTextMarkerService">It checks IsTextMarkerService.</param>
        public void LoadExpressionEditor(Boolean IsTextMarkerService)
        {
            // LoadExpressionEditor can be called directly with true when the marker service
            // already exists, so the markers created earlier are not set up again.
            EventLogger.LogEvent(
                       "Expression Editor is loaded",
                       EventLogger.Module.ExpressionEditor);
            // The display column list is rebuilt from ColumnSchemaInformation, so a search filter
            // applied earlier is dropped.
            this.SourceColumnList.Clear();
            this.ColumnSchemaInformation.ForEach(this.SourceColumnList.Add);

            // The function display list is refilled the same way from MathFunctions.
            this.SourceMathFunctions.Clear();
            this.MathFunctions.ForEach(this.SourceMathFunctions.Add);

            XmlReader syntaxTel = default(XmlReader);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // The highlighting definition file is resolved relative to the folder of the running
            // assembly, not the working directory.
            string path = Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                @"AvalonEditorFiles//FunctionList.xshd");
            doc.Load(path);
            // The marker service is set up only when the caller says it is not yet present.
            if (!IsTextMarkerService)
            {
                this.InitializeTextMarkerService();
            }

            // The manual-call flag is cleared so the first completion uses the completion window's
            // own segment.
            this.IsManualCall = false;

            // Intellisense loaded at first time moves to current expression end.
            if (!string.IsNullOrEmpty(this.Model.TextExpression))
            {
                // When editing an existing expression, the completion window's end offset is moved
                // to the end of the text, so the first IntelliSense replacement applies at the
                // text end.
                this.CompletionWindow.EndOffset = this.Model.TextExpression.Length;
            }

            // The highlighting is loaded from the same file and registered through
            // HighlightingManager.Instance, so named colors in the file resolve.
            syntaxTel = XmlReader.Create(path);
            this.Model.SyntaxHighlighting =
            HighlightingLoader.Load(syntaxTel, HighlightingManager.Instance);
            // When regexString is non-empty, an extra rule is added that colors whole-word matches
            // of it in a fixed green brush.
            if (regexString.Length != 0)
            {
                var HighlightingColourObj =
                    new SimpleHighlightingBrush((Color)ColorConverter.ConvertFromString(
                    "#FF31AA04"));
                // The pattern wraps regexString in an atomic group between word boundaries, so
                // only whole words match and the engine does not backtrack into the alternatives.
                var regularStringRule = new HighlightingRule
                {
                    Color = new HighlightingColor
                    {
                        Foreground = HighlightingColourObj
                    },
                    Regex = new Regex("\\b(?>" + regexString + ")\\b")
                };
                this.Model.SyntaxHighlighting.MainRuleSet.Rules.Add(regularStringRule);
            }

            // The first expression field is selected automatically only when fields exist and none
            // is selected yet, so reloading keeps the user's current choice.
            if (this.ExpressionFields != null
             && this.ExpressionFields.Count > 0
             && this.Model.SelectedExpressionField == null)
            {
                // The entry is looked up by key "[Expression].[Fields]" and passed to
                // ExpressionSelectionChange, which loads the chosen field into the editor.
                SchemaInfo expression =
                    this._schemaInfoCollection.Find(i => i.Key == "[Expression].[Fields]");
                this.Model.SelectedExpressionField = this.ExpressionFields.First();
                this.ExpressionSelectionChange(expression);
            }
        }
        #endregion LoadExpressionEditor
        /// <summary>
        /// Handles the double click on the column list.
        /// </summary>
        /// <param name="obj">Passing object as parameter</param>
        private void ColumnListMouseDoubleClickExecuted(object obj)
        {
        }

        #region ColumnListKeyDownExecuted
        /// <summary>
        /// Checks the ColumnListKeyDownExecuted.
        /// </summary>
        /// <param name="obj">It provides ColumnListKeyDownExecuted as object.</param>
        private void ColumnListKeyDownExecuted(object obj)
        {
            // The argument is taken to be a key event raised from a ListBox.
            KeyEventArgs keyEvents = obj as KeyEventArgs;
            if (keyEvents.Key == Key.Return)
            {
                // Enter inserts the selected item at the caret, like a drop. The flag passed on is
                // true when the item is a SchemaInfo (a column) and false otherwise (a function).
                this.Model.SelectedItem = (keyEvents.Source as ListBox).SelectedItem;
                ExpressionEditorColumnListDrop(
                    (keyEvents.Source as ListBox).SelectedItem is SchemaInfo,
                    this.Model.TextArea.Caret.Offset);
                // Focus goes back to the expression box so the user can keep typing after the
                // insert.
                this.Model.IsTextExpressionFocused = true;
            }
        }
        #endregion

        #region PreviewKeyDown
        /// <summary>
        /// Runs before the editor or the focused button handles a key. Tab toggles a two-step
        /// state, Home and End move the caret and optionally select, Escape cancels the edit, and
        /// Enter on a Save or Update button commits the expression. It is async void so the create
        /// path can be awaited from a command.
        /// </summary>
        private async void PreviewKeyDown(object obj)
        {
            KeyEventArgs keyEvents = obj as KeyEventArgs;
            if (Keyboard.FocusedElement is TextArea)
            {
                // Two Tab presses are needed: the first, with CallFromTextChange false, only sets
                // it to true; the next one then sets Model.TabPressAtEditor.
                if (keyEvents.Key == Key.Tab && this.CallFromTextChange)
                {
                    this.Model.TabPressAtEditor = true;
                }
                else if (keyEvents.Key == Key.Tab && !this.CallFromTextChange)
                {
                    this.CallFromTextChange = true;
                }
                else if (keyEvents.Key == Key.Home)
                {
                    // Home and end key shortcut has implemented manually coz Avalon
                    // AvalonEditorCommand.BeginLine, AvalonEditorCommand.EndLine
                    // shortcut method for Home and End key is not working properly.
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        // Shift+Home selects from the document start up to the caret; the caret
                        // then jumps to offset 0.
                        this.Model.TextArea.Select(0, this.Model.TextArea.Caret.Offset);
                    }

                    (this.Model.TextArea.Parent as ScrollViewer).ScrollToHome();
                    // The model's caret index is kept in step with the editor caret.
                    this.Model.CaretIndex = 0;
                    this.Model.TextArea.Caret.Offset = 0;
                }
                else if (keyEvents.Key == Key.End)
                {
                    // Home and end key shortcut has implemented manually coz Avalon
                    // AvalonEditorCommand.BeginLine, AvalonEditorCommand.EndLine
                    // shortcut method for Home and End key is not working properly.
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        // Shift+End selects from the caret to the document end. For example, with
                        // caret 4 in a 10-character text, the selection starts at 4 with length 6.
                        this.Model.TextArea.Select(
                            this.Model.TextArea.Caret.Offset,
                            this.Model.TextArea.Document.TextLength
                            - this.Model.TextArea.Caret.Offset);
                    }

                    // The model caret and the editor caret both move to the document length,
                    // placing the caret after the last character.
                    this.Model.CaretIndex = this.Model.TextArea.Document.TextLength;
                    this.Model.TextArea.Caret.Offset = this.Model.TextArea.Document.TextLength;
                    (this.Model.TextArea.Parent as ScrollViewer).ScrollToEnd();
                }
                else if (keyEvents.Key == Key.Escape)
                {
                    // For close the ExpressionEditor window when pressing the escape button.
                    CancelExpressionEdit(null);
                }
            }
            else if (keyEvents.Key == Key.Return
                  && this.CompletionWindow.Visibility == Visibility.Hidden
                  && Keyboard.FocusedElement is Button)
            {
                // Content is compared by reference with the localized resource strings, so this
                // path runs only for the Save or Update buttons built with those exact string
                // objects.
                if ((Keyboard.FocusedElement as Button).Content == (object)ResourceWrapper.ButtonContentSave
                 || (Keyboard.FocusedElement as Button).Content
                 == (object)ResourceWrapper.ButtonContentUpdate)
                {
                    // Any validation error text blocks both saving and updating.
                    if (string.IsNullOrEmpty(this.ErrorText))
                    {
                        // New expressions are created only in create mode (Update button
                        // collapsed) with Save enabled; in update mode the update path runs
                        // instead.
                        if (this.Model.EnableSaveButton
                         && this.UpdateButtonVisibility == Visibility.Collapsed)
                        {
                            await this.CreateExpressionAsync(null);
                        }
                        else if (this.UpdateButtonVisibility == Visibility.Visible)
                        {
                            this.UpdateExpression(null);
                        }
                    }
                }
            }
        }
        #endregion

        #region DropItemCommand
        /// <summary>
        /// Checks the DropItemCommand.
        /// </summary>
        /// <param name="sender">It provides DropItemCommand as sender.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Globalization",
            "CA1305: Specify IFormatProvider")]
        private void DropItemCommand(object sender)
        {
            // The dropped data is read by its DragAndDroppedControls type; drops of other data
            // types are ignored.
            object discardedItem =
                (sender as DragEventArgs).Data.GetData(typeof(DragAndDroppedControls));
            if (discardedItem != null)
            {
                // Only items dragged from the list named "ListItems" count as functions; every
                // other control type, including "ColumnList", is inserted as a column at the
                // current caret.
                this.ExpressionEditorColumnListDrop(
                    (discardedItem as DragAndDroppedControls).ControlType != "ListItems",
                    this.Model.TextArea.Caret.Offset);
                this.Model.IsTextExpressionFocused = true;
                // The expression is revalidated right after the drop, so error markers reflect the
                // inserted text.
                this.ValidatingExpressionAtTextChange();
            }
        }
        #endregion

        #endregion

        #region CommandProperties
        /// <summary>
        /// Gets or sets CloseCommand
        /// </summary>
        public bool CloseCommand
        {
            // Plain auto-property with no change notification, unlike the other bound properties.
            get;
            set;
        }
        #endregion
        #region Private Members

        #region Properties

        #region UI Related Property
        /// <summary>
        /// Gets or sets MathFunctions.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public List<MathFunction> MathFunctions
        {
            get
            {
                // Full function list used for lookups such as GetSignature; LoadExpressionEditor
                // copies it into SourceMathFunctions for display.
                return this._mathFunctions;
            }

            private set
            {
                this._mathFunctions = value;
                this.OnPropertyChanged("MathFunctions");
            }
        }

        /// <summary>
        /// Gets or sets TotalFunctions.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public List<MathFunction> TotalFunctions
        {
            get
            {
                return this._totalFunctions;
            }

            private set
            {
                this._totalFunctions = value;
                this.OnPropertyChanged("TotalFunctions");
            }
        }

        /// <summary>
        /// Gets or sets Parameter
        /// </summary>
        public List<string> parameterList
        {
            get
            {
                return this._parameterList;
            }

            // This setter raises no PropertyChanged, so bindings do not refresh when the list is
            // replaced.
            set
            {
                this._parameterList = value;
            }
        }

        /// <summary>
        /// Gets or sets Model
        /// </summary>
        public CalculatedFieldModel Model
        {
            get
            {
                return this._model;
            }

            set
            {
                // Replacing the model raises a change notification so bindings to nested Model
                // properties pick up the new instance.
                this._model = value;
                this.OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Gets or sets ColumnSchemaInformation
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Design",
        "CA1051:DoNotDeclareVisibleInstanceFields")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Usage",
            "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public ObservableCollection<SchemaInfo> ColumnSchemaInformation
        {
            get
            {
                return this._columnSchemaInformation;
            }

            set
            {
                this._columnSchemaInformation = value;
                this.OnPropertyChanged("ColumnSchemaInformation");
            }
        }

        /// <summary>
        /// Gets or sets SchemaInfoCollection.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public List<SchemaInfo> SchemaInfoCollection
        {
            get
            {
                return this._schemaInfoCollection;
            }

            // Assigning a non-null collection rebuilds the column list and the expression-field
            // list at once. No PropertyChanged is raised, and null only clears the field.
            internal set
            {
                this._schemaInfoCollection = value;
                if (this._schemaInfoCollection != null)
                {
                    this.GenerateColumnSchemas();
                    this.GenerateExpressionList();
                }
            }
        }

        /// <summary>
        /// Gets or sets The Expression Fields.
        /// </summary>
        public Collection<string> ExpressionFields
        {
            get
            {
                return this._expressionFields;
            }

            set
            {
                this._expressionFields = value;
                this.OnPropertyChanged("ExpressionFields");
            }
        }

        /// <summary>
        /// Gets or sets the SelectedExpression.
        /// </summary>
        public SchemaInfo SelectedExpression
        {
            get
            {
                return this._selectedExpression;
            }

            set
            {
                this._selectedExpression = value;
                this.OnPropertyChanged("SelectedExpression");
            }
        }

        /// <summary>
        /// Gets or sets the SetFocusOnListItem.
        /// </summary>
        public bool SetFocusOnListItem
        {
            get
            {
                return this._setFocusOnListItem;
            }

            set
            {
                this._setFocusOnListItem = value;
                this.OnPropertyChanged("SetFocusOnListItem");
            }
        }

        /// <summary>
        /// Gets or sets the SetSelectionStart.
        /// </summary>
        public int SetSelectionStart
        {
            get
            {
                return this._setSelectionStart;
            }

            set
            {
                this._setSelectionStart = value;
                this.OnPropertyChanged("SetSelectionStart");
            }
        }
        #endregion

        #region Calculated and Js
        /// <summary>
        /// internal member connection properties
        /// </summary>
        internal RelationalConnectionProperties ConnectionProperties
        {
            get
            {
                return this._connectionProperties;
            }
            set
            {
                // The field is stored before SchemaInfoCollection is assigned, because
                // GenerateColumnSchemas reads ConnectionProperties.DataEngine and needs the new
                // value.
                this._connectionProperties = value;
                if (this._connectionProperties != null)
                {
                    // This assignment runs the schema and expression-list generation through the
                    // SchemaInfoCollection setter.
                    this.SchemaInfoCollection =
                        this._connectionProperties.SchemaDetails;
                    if (this._connectionProperties.DataEngine != null)
                    {

                        // Connection type, extract mode and the ODBC server type are copied only
                        // when an engine is present; otherwise the earlier values stay.
                        this.ConnectionType =
                            this._connectionProperties.DataEngine.ConnectionType;
                        this.IsExtractMode =
                            this._connectionProperties.DataEngine.IsExtractMode;
                        this._odbcDbmsServerType =
                            this._connectionProperties.DataEngine.OdbcDbmsServerType;
                    }
                }
                // A null value clears the engine, as in the branch above it.
                this.ExpressionStringGeneration.DataEngine = value != null ? value.DataEngine : null;
            }
        }

        /// <summary>
        /// Gets or sets UpdateButtonVisibility
        /// </summary>
        public Visibility UpdateButtonVisibility
        {
            get
            {
                return this._updateButtonVisibility;
            }
            set
            {
                this._updateButtonVisibility = value;
                this.OnPropertyChanged("UpdateButtonVisibility");
            }
        }

        /// <summary>
        /// Gets or sets OkButtonVisibility
        /// </summary>
        public Visibility OkButtonVisibility
        {
            get
            {
                return this._okButtonVisibility;
            }
            set
            {
                this._okButtonVisibility = value;
                this.OnPropertyChanged("OkButtonVisibility");
            }
        }

        /// <summary>
        /// Gets or sets Enable DeleteButton
        /// </summary>
        public bool EnableDeleteButton
        {
            get
            {
                return this._enableDeleteButton;
            }
            set
            {
                this._enableDeleteButton = value;
                this.OnPropertyChanged("EnableDeleteButton");
            }
        }

        /// <summary>
        /// Gets or sets Enable Addbutton
        /// </summary>
        public bool EnableAddButton
        {
            get
            {
                return this._enableAdd;
            }
            set
            {
                this._enableAdd = value;
                this.OnPropertyChanged("EnableAddButton");
            }
        }

        /// <summary>
        /// Gets or sets the EnableUpdate
        /// </summary>
        public bool EnableUpdate
        {
            get
            {
                return this._enableUpdate;
            }
            set
            {
                this._enableUpdate = value;
                // Disabling update also disables Delete; enabling update does not re-enable
                // Delete.
                if (!value)
                {
                    this.EnableDeleteButton = false;
                }

                this.OnPropertyChanged("EnableUpdate");
            }
        }

        /// <summary>
        /// Gets or sets ErrorText
        /// </summary>
        public string ErrorText
        {
            get
            {
                return this._errorText;
            }
            set
            {
                this._errorText = value;
                this.OnPropertyChanged("ErrorText");
            }
        }

        /// <summary>
        /// Gets or sets the CloseWindow
        /// </summary>
        public bool CloseWindow
        {
            get
            {
                return this._closeWindow;
            }
            set
            {
                this._closeWindow = value;
                this.OnPropertyChanged("CloseWindow");
            }
        }
        /// <summary>
        /// Gets or sets the column list search text.
        /// </summary>
        public string ColumnListSearchText
        {
            get
            {
                return this._columnListSearchText;
            }
            set
            {
                // The field is set before the filter runs, so ColumnListSearchTextChanged sees the
                // new text, and listeners are notified after filtering.
                this._columnListSearchText = value;

                //// on value change we need to search list with search queary
                this.ColumnListSearchTextChanged(this._columnListSearchText);
                this.OnPropertyChanged("ColumnListSearchText");
            }
        }
        /// <summary>
        /// Gets or sets the function list search text.
        /// </summary>
        public string FunctionSearchText
        {
            get
            {
                return this._funtionSearchText;
            }

            set
            {
                // As with the column search, the function list is filtered before the property
                // change is raised.
                this._funtionSearchText = value;

                //// on valuse change we need to search list with search queary
                this.FunctionSearchTextChanged(this._funtionSearchText);
                this.OnPropertyChanged("FunctionSearchText");
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Method to generate Schema for all columns.
        /// </summary>
        public void GenerateColumnSchemas()
        {
            // The working schema starts as a fresh copy of this source's schema, so adding blended
            // sources never alters _schemaInfoCollection.
            this.TempSchemaForBlending = new List<SchemaInfo>();
            this.TempSchemaForBlending.AddRange(this._schemaInfoCollection);

            // When this source takes part in multi-source joins, the schemas of joined sources are
            // added, but only those on the same connection string.
            if (ConnectionProperties.DataEngine.MultiDataSourceJoinRelations != null && ConnectionProperties.DataEngine.MultiDataSourceJoinRelations.Count > 0)
            {
                foreach (var relation in ConnectionProperties.DataEngine.MultiDataSourceJoinRelations)
                {
                    // Both sides of each relation are checked: this source on the left pulls in
                    // the right source's original schema, and this source on the right pulls in
                    // the left one's. Other data sources are looked up by name in
                    // DataSourceWizardViewModel.RdbDictionary.
                    if (relation.LeftDataSource == this.ConnectionProperties.DataSourceName && DataSourceWizardViewModel.RdbDictionary[relation.RightDataSource].DataEngine.ConnectionString == this.ConnectionProperties.DataEngine.ConnectionString)
                    {
                        this.TempSchemaForBlending.AddRange(DataSourceWizardViewModel.RdbDictionary[relation.RightDataSource].DataEngine.OriginalSchemaInfoCollection);
                    }
                    if (relation.RightDataSource == this.ConnectionProperties.DataSourceName && DataSourceWizardViewModel.RdbDictionary[relation.LeftDataSource].DataEngine.ConnectionString == this.ConnectionProperties.DataEngine.ConnectionString)
                    {
                        this.TempSchemaForBlending.AddRange(DataSourceWizardViewModel.RdbDictionary[relation.LeftDataSource].DataEngine.OriginalSchemaInfoCollection);
                    }
                }
            }

            // One collection gathers the eligible columns from every schema group; it becomes the
            // column list and the original column list.
            var asrcSchemaInfoCollection = new ObservableCollection<SchemaInfo>();

            // The completion entries are cleared here and rebuilt by GenerateCompletionList at the
            // end, so stale columns are not offered.
            if (this.CompletionWindow != null && this.CompletionWindow.CompletionList != null)
            {
                this.CompletionWindow.CompletionList.CompletionData.Clear();
            }

            foreach (var item in this.TempSchemaForBlending.Select(i => i.SchemaInfoCollection))
            {
                // Only selected fields are considered, and fields of type Byte[] are always left
                // out.
                foreach (var schemaInfo in item.Where(i => i.IsSelected && i.DataType != "Byte[]"))
                {
                    // For Analysis Services sources, a field with children contributes only its
                    // selected measure children whose data type is not object; a field without
                    // children is added itself.
                    if (this.ConnectionProperties.DataEngine.ConnectionType == ConnectionProviderType.SqlServerAnalysisService)
                    {
                        if (schemaInfo.SchemaInfoCollection.Count >= 1)
                        {
                            foreach (var childSchema in
                                schemaInfo.SchemaInfoCollection.Where(
                                    i =>
                                    i.ColumnType == FieldType.Measure
                                    && i.IsSelected
                                    && i.DataType.ToLowerInvariant() != "object"))
                            {
                                asrcSchemaInfoCollection.Add(childSchema);
                            }
                        }
                        else
                        {
                            asrcSchemaInfoCollection.Add(schemaInfo);
                        }
                    }
                    else if (schemaInfo.IsBin == false)
                    {
                        // For other sources every selected field that is not a bin field is added.
                        asrcSchemaInfoCollection.Add(schemaInfo);
                    }
                }

                // The same growing collection is reassigned after each schema group, so after the
                // loop it holds the columns of all groups; with no groups, ColumnSchemaInformation
                // is left unchanged.
                this.ColumnSchemaInformation = asrcSchemaInfoCollection;

                this.SourceColumnList.Clear();
                this.ColumnSchemaInformation.ForEach(this.SourceColumnList.Add);
                // The unfiltered copy is kept in _originalColumnInfoCollection so searches can be
                // applied against the full column list.
                this._originalColumnInfoCollection = asrcSchemaInfoCollection;
            }

            // When opened from the summary row editor window, the completion list is not rebuilt,
            // so it stays as cleared above.
            if (!this.IsFromSummaryRowEditorWindow)
            {
                this.GenerateCompletionList();
            }
        }

        /// <summary>
        /// Method to generate expression list.
        /// </summary>
        public void GenerateExpressionList()
        {
            // A new collection is built and assigned, so bindings see a replaced list and not an
            // edited one.
            Collection<string> expressions = new Collection<string>();
            // Expression fields are found by the column name "Expression Fields"; if that entry is
            // missing, ExpressionFields keeps its previous value.
            SchemaInfo expression =
                _schemaInfoCollection.FirstOrDefault(j => j.ColumnName == "Expression Fields");
            if (expression != null)
            {
                // Only the names of the stored expression fields are kept, in schema order;
                // LoadExpressionEditor selects the first of them.
                expression.SchemaInfoCollection.ForEach(i => expressions.Add(i.ColumnName));
                this.ExpressionFields = expressions;
            }
        }

        /// <summary>
        /// Call when the view is rendering.
        /// </summary>
        /// <param name="parameter">Passing object as parameter</param>
        private void CancelExpressionEdit(object parameter)
        {
            // The cancel is logged before the editor closes, so the log keeps the event even if
            // closing fails.
            EventLogger.LogEvent(
                        "Expression is cancelled in Expression Editor",
                        EventLogger.Module.ExpressionEditor);
            // Closing discards unsaved edits, with no confirmation step.
            this.CloseExpressionEdit();
        }
        #endregion Private Members
    }
}
