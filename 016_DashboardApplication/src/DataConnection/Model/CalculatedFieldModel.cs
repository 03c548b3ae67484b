/*
 * Holds the bindable state of a calculated-field expression editor: the error icon and message,
 * the expression and column-name text, the selected column, field, function and item, the caret
 * position, focus, tab and save-button flags, and function help text. Each property setter except
 * MayValid stores its value and then raises a property-changed notification named after the
 * property. TextExpression also keeps an attached AvalonEdit TextArea in step, so the expression
 * can be set from the model and appear in the editor. TextArea should therefore be assigned before
 * TextExpression, or the editor will not receive the text.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Dashboard.Base.Data;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;

namespace DashboardApplication.DataConnection.Model
{
    /// <summary>
    /// Represents the state of the calculated field editor.
    /// </summary>
    public class CalculatedFieldModel : DashboardApplication.ViewModel.ViewModelBase
    {
        #region Members
        /// <summary>
        /// Starts collapsed, so no error icon is shown until ErrorIconVisibility is set to another
        /// value.
        /// </summary>
        private Visibility _errorIconVisibility = Visibility.Collapsed;
        private string _errorMessage;
        private string _expressionInfo;
        /// <summary>
        /// Both text fields start as empty strings rather than null, so TextColumnName and
        /// TextExpression return a string before they are ever assigned.
        /// </summary>
        private string _textColumnName = string.Empty;
        private string _textExpression = string.Empty;
        private SchemaInfo _selectedColumnSchema;
        private string _selectedExpressionField;
        private string _selectedFunction;
        /// <summary>
        /// A plain offset with no range check against the length of the expression text.
        /// </summary>
        private int caretIndex;
        private bool enableSaveButton;
        /// <summary>
        /// Backs MayValid, the only property here whose changes raise no notification.
        /// </summary>
        private bool mayValid;
        private bool focus;
        private bool tabPress;
        private object selectedItem;
        /// <summary>
        /// AvalonEdit highlighting definition, exposed for the editor to bind to.
        /// </summary>
        private IHighlightingDefinition syntaxHighlighting;
        /// <summary>
        /// The editor control whose document TextExpression writes into; it stays null until
        /// TextArea is set.
        /// </summary>
        private TextArea textArea;
        /// <summary>
        /// Backing fields for the help text shown for the selected function.
        /// </summary>
        private string funcSignature;
        private string funcDescription;
        #endregion Members

        #region Props
        /// <summary>
        /// Gets or sets ErrorIconVisibility
        /// </summary>
        public Visibility ErrorIconVisibility
        {
            get
            {
                return _errorIconVisibility;
            }
            set
            {
                // The notification is raised on every assignment, even when the new value equals
                // the old one.
                _errorIconVisibility = value;
                OnPropertyChanged("ErrorIconVisibility");
            }
        }

        /// <summary>
        /// Gets or sets ErrorMessage
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Gets or sets ExpressionInfo
        /// </summary>
        public string ExpressionInfo
        {
            get
            {
                return _expressionInfo;
            }
            set
            {
                _expressionInfo = value;
                OnPropertyChanged("ExpressionInfo");
            }
        }

        /// <summary>
        /// Gets or sets SelectedColumnSchema
        /// </summary>
        public SchemaInfo SelectedColumnSchema
        {
            get
            {
                return _selectedColumnSchema;
            }
            set
            {
                _selectedColumnSchema = value;
                OnPropertyChanged("SelectedColumnSchema");
            }
        }

        /// <summary>
        /// Gets or sets SelectedExpressionField
        /// </summary>
        public string SelectedExpressionField
        {
            get
            {
                return _selectedExpressionField;
            }
            set
            {
                _selectedExpressionField = value;
                OnPropertyChanged("SelectedExpressionField");
            }
        }

        /// <summary>
        /// Gets or sets SelectedFunction
        /// </summary>
        public string SelectedFunction
        {
            get
            {
                return _selectedFunction;
            }
            set
            {
                _selectedFunction = value;
                OnPropertyChanged("SelectedFunction");
            }
        }

        /// <summary>
        /// Gets or sets TextColumnName
        /// </summary>
        public string TextColumnName
        {
            get
            {
                return _textColumnName;
            }
            set
            {
                _textColumnName = value;
                OnPropertyChanged("TextColumnName");
            }
        }

        /// <summary>
        /// Gets or sets TextExpression
        /// </summary>
        public string TextExpression
        {
            get
            {
                return _textExpression;
            }
            set
            {
                // The field is updated first, so the getter already returns the new text while the
                // editor is being synced and listeners are notified.
                _textExpression = value;
                // With no editor attached, only the field changes; assigning TextArea later does
                // not copy the stored text into it.
                if (TextArea != null)
                {
                    // Writing Document.Text replaces the whole editor content, so an equal value
                    // is skipped: if the editor already shows "a+b" and "a+b" is set, the document
                    // is left untouched.
                    if (TextArea.Document.Text != value)
                    {
                        TextArea.Document.Text = value;
                    }
                }
                // Raised after the document sync, so anything reacting to the notification sees
                // the editor already showing the new text.
                OnPropertyChanged("TextExpression");
            }
        }

        /// <summary>
        /// Gets or sets CaretIndex
        /// </summary>
        public int CaretIndex
        {
            get
            {
                return this.caretIndex;
            }
            set
            {
                this.caretIndex = value;
                OnPropertyChanged("CaretIndex");
            }
        }

        /// <summary>
        /// Gets or sets EnableSaveButton
        /// </summary>
        public bool EnableSaveButton
        {
            get
            {
                return this.enableSaveButton;
            }
            set
            {
                this.enableSaveButton = value;
                OnPropertyChanged("EnableSaveButton");
            }
        }

        /// <summary>
        /// Gets or sets MayValid.
        /// </summary>
        public bool MayValid
        {
            get
            {
                return this.mayValid;
            }
            set
            {
                // Stores the value without raising a notification, so bindings on MayValid do not
                // refresh when it changes.
                this.mayValid = value;
            }
        }

        /// <summary>
        /// Gets or sets IsTextExpressionFocused
        /// </summary>
        public bool IsTextExpressionFocused
        {
            get
            {
                return this.focus;
            }
            set
            {
                // Backs IsTextExpressionFocused; the notification lets a binding move focus when
                // the model changes the value.
                this.focus = value;
                OnPropertyChanged("IsTextExpressionFocused");
            }
        }

        /// <summary>
        /// Gets or sets TabPressAtEditor
        /// </summary>
        public bool TabPressAtEditor
        {
            get
            {
                return this.tabPress;
            }
            set
            {
                // The flag is stored and announced like the others; nothing in this class reads
                // it.
                this.tabPress = value;
                OnPropertyChanged("TabPressAtEditor");
            }
        }

        /// <summary>
        /// Gets or sets SelectedItem
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                this.selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Gets or sets SyntaxHighlighting
        /// </summary>
        public IHighlightingDefinition SyntaxHighlighting
        {
            get
            {
                return this.syntaxHighlighting;
            }
            set
            {
                this.syntaxHighlighting = value;
                OnPropertyChanged("SyntaxHighlighting");
            }
        }

        /// <summary>
        /// Gets or sets TextArea
        /// </summary>
        public TextArea TextArea
        {
            get
            {
                return this.textArea;
            }
            set
            {
                // Replaces the editor reference only; the new editor's document is not filled from
                // TextExpression here.
                this.textArea = value;
                OnPropertyChanged("TextArea");
            }
        }

        /// <summary>
        /// Gets or sets FunctionSignature
        /// </summary>
        public string FunctionSignature
        {
            get
            {
                return this.funcSignature;
            }
            set
            {
                // Set together with FunctionDescription to describe the function chosen in
                // SelectedFunction; neither is derived here, so callers must assign both.
                this.funcSignature = value;
                OnPropertyChanged("FunctionSignature");
            }
        }

        /// <summary>
        /// Gets or sets FunctionDescription
        /// </summary>
        public string FunctionDescription
        {
            get
            {
                return this.funcDescription;
            }
            set
            {
                this.funcDescription = value;
                OnPropertyChanged("FunctionDescription");
            }
        }
        #endregion Props
    }
}
