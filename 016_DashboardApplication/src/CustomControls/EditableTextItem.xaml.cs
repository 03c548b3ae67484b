/*
 * Shows a text label that can be switched into an edit box and back. Setting IsInEditing to true
 * calls EnableEditing, which saves the current Text in OldText, hides the label through the view
 * model, and focuses the edit box with its text selected. Setting it to false calls
 * DisableEditing, which puts OldText back when the edit box holds only whitespace and swaps the
 * visibilities again. The label is bound two-way to Text. When Text equals the marker value
 * "GrayDottedItemAdorner", a gray dotted line is shown in place of the editing grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using DashboardApplication.CustomControls.ViewModel;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// Interaction logic for EditableTextItem.xaml
    /// </summary>
    public partial class EditableTextItem : UserControl
    {
        #region Public Static Dependency Property
        /// <summary>
        /// WPF runs this callback only when the effective value changes, so setting IsInEditing to
        /// the value it already holds does not run EnableEditing or DisableEditing again.
        /// </summary>
        public static readonly DependencyProperty IsInEditingProperty =
            DependencyProperty.Register("IsInEditing", typeof(bool), typeof(EditableTextItem),
            new PropertyMetadata(false, (obj, arg) =>
            {
                var editableTextControl = obj as EditableTextItem;
                if (editableTextControl != null)
                {
                    var cuc = editableTextControl as EditableTextItem;
                    if ((bool)arg.NewValue)
                        cuc.EnableEditing();
                    else
                        cuc.DisableEditing();
                }
            }));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(EditableTextItem),
            new UIPropertyMetadata(null, (obj, args) =>
            {
                var editableTextControl = obj as EditableTextItem;
                if (editableTextControl != null)
                {
                    // Convert.ToString turns a null Text into an empty string, so null takes the
                    // else branch and shows the editing grid.
                    if (System.Convert.ToString(args.NewValue) == "GrayDottedItemAdorner")
                    {
                        editableTextControl.GrayDottedLine.Visibility = Visibility.Visible;
                        editableTextControl.grid_TextEditing.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        editableTextControl.GrayDottedLine.Visibility = Visibility.Collapsed;
                        editableTextControl.grid_TextEditing.Visibility = Visibility.Visible;
                    }
                }
            }));
        #endregion

        #region Public Properties
        public string OldText { get; set; }
        public EditableTextItemViewModel ViewModel { get; set; }

        public bool IsInEditing
        {
            get { return (bool) GetValue(IsInEditingProperty); }
            set { SetValue(IsInEditingProperty, value); }
        }
        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        #endregion
        #region Constructor
        public EditableTextItem()
        {
            InitializeComponent();

            // The binding uses this control as its Source rather than the DataContext, so the
            // label stays tied to Text even though grid_TextEditing gets its own DataContext
            // below.
            Label.SetBinding(TextBlock.TextProperty, new Binding("Text")
            {
                Source = this,
                Mode = BindingMode.TwoWay
            });

            // The same view model instance is kept in ViewModel and used as the grid's
            // DataContext, so EnableEditing and DisableEditing switch the label and edit box only
            // through its visibility properties.
            this.grid_TextEditing.DataContext = ViewModel = new EditableTextItemViewModel();
        }
        #endregion
        #region Public Members
        /// <summary>
        /// Disable the Text editing
        /// </summary>
        public void DisableEditing()
        {
            //if EditableTextBox is empty bind old text
            if (string.IsNullOrEmpty(this.EditLabel.Text.Trim()))
            {
                // For example, if OldText is "Sales" and the user leaves "   " in the box, Trim
                // gives an empty string, so EditLabel, Label and Text all go back to "Sales".
                this.EditLabel.Text = OldText;
                this.Label.Text = this.OldText;
                this.Text = this.OldText;
            }
            // The label is shown again whether or not the old text was restored.
            this.ViewModel.EditLabelVisibility = Visibility.Collapsed;
            this.ViewModel.LabelVisibility = Visibility.Visible;
        }
        /// <summary>
        /// Enable the Text editing
        /// </summary>
        public void EnableEditing()
        {
            //storing the current text to bind if EditableText is empty
            this.OldText = this.Text;

            this.ViewModel.LabelVisibility = Visibility.Collapsed;
            this.ViewModel.EditLabelVisibility = Visibility.Visible;
            // The existing text is selected before focusing, so the first keystroke replaces all
            // of it.
            this.EditLabel.SelectAll();
            this.EditLabel.Focus();
        }
        #endregion
    }
}
