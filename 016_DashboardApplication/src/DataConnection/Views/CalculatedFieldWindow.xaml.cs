/*
 * Runs a modal editor for a calculated-field expression, built on an AvalonEdit text editor and a
 * CalculatedFieldViewModel. The constructor gives the view model's Model the editor's TextArea,
 * hooks typing and mouse-wheel events, and binds two flags on the Model two-way to dependency
 * properties on the window. The view model moves focus by setting those flags to true, and each
 * property callback sets them back to false. Typing keeps the model's text and caret in step and
 * opens or closes the completion window and adorner. Double-clicking a list item inserts it and
 * sets the focus flag, and that flag's callback validates and marks the expression.
 */
using ICSharpCode.AvalonEdit.CodeCompletion;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DashboardApplication.DataConnection.Views
{
    using DashboardApplication.DataConnection.ViewModel;
    using ICSharpCode.AvalonEdit.AddIn;
    using ICSharpCode.AvalonEdit.Editing;
    using System.ComponentModel;
    using System.Windows.Data;
    using System.Windows.Media;
    using Syncfusion.Dashboard.Base.Data;
    using CustomControls;

    /// <summary>
    /// Class to show the user the available aliases and their options
    /// </summary>
    /// <seealso cref="DashboardApplication.CustomControls.DDModalWindow" />
    /// <seealso cref="System.Windows.Markup.IComponentConnector" />
    public partial class CalculatedFieldWindow : DDModalWindow, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// The view model
        /// </summary>
        public CalculatedFieldViewModel ViewModel { get; set; }


        /// <summary>
        /// Dependency Property to control set focus in TextExpression
        /// </summary>
        public static readonly DependencyProperty FocusTextExpressionProperty =
        DependencyProperty.Register("FocusTextExpression", typeof(bool), typeof(CalculatedFieldWindow),
            new PropertyMetadata(false, (obj, args) =>
            {
                // The property is registered on CalculatedFieldWindow, so obj is the window whose
                // value changed.
                var calculatedFieldWindow = obj as CalculatedFieldWindow;
                if ((bool)args.NewValue)
                {
                    // Copies the editor's current text into the model so that the validation below
                    // checks what is on screen.
                    calculatedFieldWindow.ViewModel.Model.TextExpression = calculatedFieldWindow.ViewModel.Model.TextArea.Document.Text;

                    if (!(calculatedFieldWindow.ViewModel.Model.SelectedItem is SchemaInfo))
                    {
                        if (calculatedFieldWindow.ViewModel.Model.CaretIndex - 1 >= 0)
                        {
                            calculatedFieldWindow.TxtExpression.TextArea.Caret.Offset = calculatedFieldWindow.ViewModel.Model.CaretIndex - 1;
                            calculatedFieldWindow.ViewModel.Model.CaretIndex = calculatedFieldWindow.TxtExpression.TextArea.Caret.Offset;
                        }

                        // Refreshes the adorner with the selected item's text only when an item is
                        // selected.
                        if (calculatedFieldWindow.ViewModel.Model.SelectedItem != null)
                            calculatedFieldWindow.ViewModel.UpdateAdorner(Convert.ToString(calculatedFieldWindow.ViewModel.Model.SelectedItem), false);
                    }
                    else
                    {
                        // For a schema item, the editor's own caret steps back one unless it is
                        // already at 0. For example, offset 5 becomes 4, and 0 stays 0.
                        calculatedFieldWindow.TxtExpression.TextArea.Caret.Offset = calculatedFieldWindow.TxtExpression.TextArea.Caret.Offset != 0 ? calculatedFieldWindow.TxtExpression.TextArea.Caret.Offset - 1 : calculatedFieldWindow.TxtExpression.TextArea.Caret.Offset;
                        calculatedFieldWindow.ViewModel.Model.CaretIndex = calculatedFieldWindow.TxtExpression.TextArea.Caret.Offset;
                    }

                    // A valid expression removes the adorner and every marker, then puts the caret
                    // at the end of the document, overriding the step-back above, before matching
                    // brackets.
                    if (calculatedFieldWindow.ViewModel.IsValidExpression())
                    {
                        if (calculatedFieldWindow.ViewModel.Adorner != null)
                        {
                            calculatedFieldWindow.ViewModel.Adorner.Hide();
                            calculatedFieldWindow.ViewModel.Adorner = null;
                        }
                        calculatedFieldWindow.ViewModel.TextMarkerService.RemoveAll(m => true);
                        calculatedFieldWindow.ViewModel.Model.TextArea.Caret.Offset = calculatedFieldWindow.ViewModel.Model.TextArea.Document.TextLength;
                        calculatedFieldWindow.ViewModel.BracketMatch();
                    }
                    else
                    {
                        // An invalid expression replaces all markers with a single red squiggle
                        // that runs from offset 0 to the end of the text.
                        calculatedFieldWindow.ViewModel.TextMarkerService.RemoveAll(m => true);
                        calculatedFieldWindow.ViewModel.marker = calculatedFieldWindow.ViewModel.TextMarkerService.Create(0, calculatedFieldWindow.ViewModel.Model.TextArea.Document.Text.Length);
                        calculatedFieldWindow.ViewModel.marker.MarkerTypes = ICSharpCode.SharpDevelop.Editor.TextMarkerTypes.SquigglyUnderline;
                        calculatedFieldWindow.ViewModel.marker.MarkerColor = Colors.Red;
                    }
                    // Gives focus to the editor first, and then clears the flag. Through the
                    // two-way binding, clearing the flag also resets the model so that the next
                    // request fires again.
                    calculatedFieldWindow.TxtExpression.Focus();
                    calculatedFieldWindow.ViewModel.Model.IsTextExpressionFocused = false;
                }
            }));


        /// <summary>
        /// Dependency property to control key press at TextEditor
        /// </summary>
        public static readonly DependencyProperty IsTabPressProperty =
        DependencyProperty.Register("IsTabPress", typeof(bool), typeof(CalculatedFieldWindow),
        new PropertyMetadata(false, (obj, args) =>
        {
            var calculatedFieldWindow = obj as CalculatedFieldWindow;
            // Acts only on a change to true while keyboard focus is inside an AvalonEdit TextArea.
            // Shift+Tab moves focus back to TxtColName, and plain Tab moves it forward to
            // FunctionTypes.
            if ((bool)args.NewValue && Keyboard.FocusedElement is TextArea)
            {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    calculatedFieldWindow.TxtColName.Focus();
                }
                else
                {
                    calculatedFieldWindow.FunctionTypes.Focus();
                }
                calculatedFieldWindow.ViewModel.CallFromTextChange = true;
                calculatedFieldWindow.ViewModel.Model.IsTextExpressionFocused = false;
            }
            // Runs for both values, so the model flag is always back to false after a tab press.
            // This lets the next tab press register as a change.
            calculatedFieldWindow.ViewModel.Model.TabPressAtEditor = false; //tab press for set focus
        }));


        /// <summary>
        /// Set/Get FocusTextExpression property
        /// </summary>
        public bool FocusTextExpression
        {
            get { return (bool)GetValue(FocusTextExpressionProperty); }
            set { SetValue(FocusTextExpressionProperty, value); }
        }


        /// <summary>
        /// Set/Get Tab press property
        /// </summary>
        public bool IsTabPress
        {
            get { return (bool)GetValue(IsTabPressProperty); }
            set { SetValue(IsTabPressProperty, value); }
        }


        /// <summary>
        /// Constructor of Calculated Field Window.
        /// </summary>
        /// <param name="viewModel">The CalculatedFieldViewModel.</param>
        public CalculatedFieldWindow(CalculatedFieldViewModel viewModel)
        {
            // InitializeComponent must run first, because it creates TxtExpression, which the
            // lines below reach into.
            this.InitializeComponent();
            this.ViewModel = viewModel;
            this.DataContext = this.ViewModel;
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Gives the view model code a reference to the editor's TextArea through
            // Model.TextArea.
            this.ViewModel.Model.TextArea = TxtExpression.TextArea;
            TxtExpression.TextArea.TextEntered += TextArea_TextEntered;
            TxtExpression.TextArea.TextEntering += new TextCompositionEventHandler(TextArea_TextEntering);
            TxtExpression.PreviewMouseWheel += TxtExpression_PreviewMouseWheel;

            // Both bindings use ViewModel.Model as their source, so they must come after ViewModel
            // is assigned. TwoWay lets the callbacks' resets to false flow back to the model.
            SetBinding(FocusTextExpressionProperty, new Binding("IsTextExpressionFocused") { Source = this.ViewModel.Model, Mode = BindingMode.TwoWay });
            SetBinding(IsTabPressProperty, new Binding("TabPressAtEditor") { Source = this.ViewModel.Model, Mode = BindingMode.TwoWay });
        }


        /// <summary>
        /// AvalonEdit TextEditor cannot be scrolled through the mousewheel when the expression cannot fit into the editor width. So native 
        /// AvalonEdit textEditor implementation is overrided to scroll through mousewheel.
        /// </summary>
        private void TxtExpression_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The editor's TextArea sits inside a ScrollViewer. Subtracting Delta turns a wheel
            // notch up (Delta 120) into scrolling up by 120 units. Setting Handled stops the
            // editor's own wheel handling.
            var scrollViewer = (sender as ICSharpCode.AvalonEdit.TextEditor).TextArea.Parent as ScrollViewer;
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }


        /// <summary>
        /// Insert the text expression when typing.
        /// </summary>
        private void TextArea_TextEntering(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Only acts while a completion window exists and the typed text is not whitespace.
            if (e.Text.Trim().Length > 0 && this.ViewModel.CompletionWindow != null)
            {
                Regex regex = new Regex("[~`!@#$%^&*()-+=|\\{}':;.,<>/?]");
                // Letters, digits, brackets and the characters in the regex class type normally.
                // Any other visible character first asks the completion list to insert its current
                // choice, and then the character itself is entered.
                if (!char.IsLetterOrDigit(e.Text[0]) && !regex.IsMatch(e.Text.ToString()) && e.Text != "[" && e.Text != "]")
                    this.ViewModel.CompletionWindow.CompletionList.RequestInsertion(e);
            }
        }


        /// <summary>
        /// Handle the Intellisense Expression.
        /// </summary>
        private void TextArea_TextEntered(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Records the text and caret after each keystroke so that the view model's keyword
            // search and validation see the latest state.
            this.ViewModel.Model.TextExpression = TxtExpression.Text;
            this.ViewModel.Model.CaretIndex = TxtExpression.CaretOffset;
            this.ViewModel.CallFromTextChange = false;
            // Unlike the pattern in TextArea_TextEntering, this one leaves out '='. So '=' keeps
            // completion going, while the other listed characters, newlines and brackets close it.
            Regex regex = new Regex("[~`!@#$%^&*()-+|\\{}':;.,<>/?]");
            if (!regex.IsMatch(e.Text.ToString()) && e.Text != "\n" && e.Text != "\r" && e.Text != "[" && e.Text != "]")
            {
                // The completion window is created lazily on the first qualifying keystroke. The
                // lines below rely on GenerateCompletionList having set CompletionWindow.
                if (this.ViewModel.CompletionWindow == null)
                    this.ViewModel.GenerateCompletionList();
                string keyWord = CalculatedFieldViewModel.FindIntellisenseKeyword(TxtExpression.Text, TxtExpression.CaretOffset);
                this.ViewModel.IsManualCall = true;
                if (keyWord.Length > 0)
                {
                    // Pre-selects the entry that matches the keyword at the caret, with any listed
                    // punctuation stripped from the keyword.
                    this.ViewModel.CompletionWindow.CompletionList.SelectItem(Regex.Replace(keyWord, regex.ToString(), ""));

                    if (this.ViewModel.CompletionWindow.toolTip != null)
                        this.ViewModel.CompletionWindow.toolTip.IsOpen = false;

                    // Places the window at the caret before showing it. Any open tooltip is closed
                    // first, and CallTooltip refreshes it at the end.
                    this.ViewModel.CompletionWindow.SetPosition(TxtExpression.TextArea.Caret.Position);
                    this.ViewModel.CompletionWindow.Show();
                }
                // If filtering leaves no entries, the window and adorner are hidden and the list's
                // selection and filter text are cleared. This keeps stale matches from carrying
                // over to the next keystroke.
                if (this.ViewModel.CompletionWindow.CompletionList.currentList.Count == 0)
                {
                    this.ViewModel.CompletionWindow.Hide();
                    if (this.ViewModel.Adorner != null)
                    {
                        this.ViewModel.Adorner.Hide();
                        this.ViewModel.Adorner = null;
                    }
                    this.ViewModel.CompletionWindow.CompletionList.SelectedItem = null;
                    this.ViewModel.CompletionWindow.CompletionList.currentText = string.Empty;
                }
                this.ViewModel.CompletionWindow.CallTooltip();
            }
            else
            {
                // The completion window may not have been created yet, so it is reset only when it exists.
                if (this.ViewModel.CompletionWindow != null)
                    this.ViewModel.CompletionWindow.Hide();

                // The adorner is reset on its own, because it can exist even when no completion
                // window has been created.
                if (this.ViewModel.Adorner != null)
                {
                    this.ViewModel.Adorner.Hide();
                    this.ViewModel.Adorner = null;
                }

                if (this.ViewModel.CompletionWindow != null)
                {
                    this.ViewModel.CompletionWindow.CompletionList.SelectedItem = null;
                    this.ViewModel.CompletionWindow.CompletionList.currentText = string.Empty;

                    if (this.ViewModel.CompletionWindow.toolTip != null)
                        this.ViewModel.CompletionWindow.toolTip.IsOpen = false;
                }
            }
        }


        /// <summary>
        /// Function used to close the calculated field window.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to CloseWindow, and closes the window only when the view model's value
            // is true.
            if (e.PropertyName.Equals("CloseWindow"))
                if (this.ViewModel != null && this.ViewModel.CloseWindow == true)
                    this.Close();
        }


        //fill the txtEditor with list item seleted value.Then calculate the caret index and call TextExpression Chanegd method for validation
        private void ListItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Ignores double-clicks on empty list space or the scrollbar. The click must land
            // inside a ListBoxItem container.
            if (ItemsControl.ContainerFromElement(sender as ItemsControl, e.OriginalSource as DependencyObject) as ListBoxItem != null)
            {
                this.ViewModel.Model.SelectedItem = (e.Source as ListBox).SelectedItem;
                // Inserts the selected entry at the current caret. The bool tells the view model
                // whether the entry is a schema column or something else.
                this.ViewModel.ExpressionEditorColumnListDrop((e.Source as ListBox).SelectedItem is SchemaInfo, this.ViewModel.Model.TextArea.Caret.Offset);
                // The caret is stored after the insertion and before the focus flag is set. The
                // focus callback then steps back from the post-insert position.
                this.ViewModel.Model.CaretIndex = this.ViewModel.Model.TextArea.Caret.Offset;
                // Through the two-way binding, this runs the FocusTextExpression callback, which
                // focuses the editor and marks the expression.
                this.ViewModel.Model.IsTextExpressionFocused = true;
                this.ViewModel.ValidatingExpressionAtTextChange();
            }
        }
    }
}
