using System;
using DashboardApplication.CustomControls.Actions;
using DashboardApplication.CustomControls.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
#pragma warning disable 1591
#pragma warning disable 0169
namespace DashboardApplication.CustomControls
{
    public partial class EditableTextBoxItem : UserControl
    {
        /// <summary>
        /// The dependency property that defines the text
        /// </summary>
        public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register("Text", typeof(string), typeof(EditableTextBoxItem),
        new UIPropertyMetadata(null));

        /// <summary>
        /// The callback runs only when the value actually changes, so setting the current value
        /// again neither re-saves OldText nor re-applies visibility.
        /// </summary>
        public static readonly DependencyProperty IsInEditingProperty = DependencyProperty.Register("IsInEditing", typeof(bool), typeof(EditableTextBoxItem), new PropertyMetadata(false, (DependencyObject obj, DependencyPropertyChangedEventArgs arg) =>
            {
                var item = obj as EditableTextBoxItem;
                if (item != null)
                {
                    if ((bool)arg.NewValue)
                        item.EnableEditing();
                    else
                        item.DisableEditing();
                }
            }));

        public EditableTextBoxItem()
        {
            InitializeComponent();
            // Source is set explicitly because the grid's DataContext is the view model, not this
            // control.
            this.Label.SetBinding(TextBlock.TextProperty, new Binding("Text") { Source = this, Mode = BindingMode.TwoWay });
            // Typing updates Text on every keystroke, so the label tracks the box and
            // DisableEditing sees the current input even if the box never lost focus.
            this.EditLabel.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

            this.ParentGrid.DataContext = ViewModel = new EditableTextBoxItemViewModel();
            // Return and Escape first raise StateChanged, so that a handler can reject the text by
            // setting IsHandled; the key action added after it then ends the edit or keeps it.
            this.EditLabel.PreviewKeyDown += (sender, args) =>
            {
                if ((args.Key == Key.Return || args.Key == Key.Escape) && StateChanged != null)
                {
                    StateChanged(this, new StateChangedEventArgs { PressedKey = args.Key, Text = this.EditLabel.Text, Sender = this });
                }
            };
            var keyTrigger = new System.Windows.Interactivity.EventTrigger("PreviewKeyDown");
            keyTrigger.Actions.Add(new EditableTextBoxItemEditLabelPreviewKeyDownAction { TargetObject = this });
            System.Windows.Interactivity.Interaction.GetTriggers(this.EditLabel).Add(keyTrigger);
        }

        /// <summary>
        /// Occurs when Return or Escape is pressed in the edit box, before the edit ends.
        /// </summary>
        public event EventHandler<StateChangedEventArgs> StateChanged;

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public EditableTextBoxItemViewModel ViewModel { get; set; }

        /// <summary>
        /// Disables the editing.
        /// </summary>
        public void DisableEditing()
        {
            // A blank or whitespace-only name is rejected and the caption saved on entry is
            // restored.
            if (string.IsNullOrWhiteSpace(this.Text))
                this.Text = OldText;
            ViewModel.EditLabelVisibility = Visibility.Collapsed;
            ViewModel.LabelVisibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Enables the editing.
        /// </summary>
        public void EnableEditing()
        {
            // Saved before the box is shown so DisableEditing has a caption to restore.
            OldText = Text;
            ViewModel.LabelVisibility = Visibility.Collapsed;
            ViewModel.EditLabelVisibility = Visibility.Visible;
            // Selecting everything lets the first keystroke replace the whole caption.
            EditLabel.SelectAll();
            EditLabel.Focus();
        }

        /// <summary>
        /// Gets or sets the Is in editing.
        /// </summary>
        /// <value>The is in editing.</value>
        public bool IsInEditing
        {
            get { return (bool)GetValue(IsInEditingProperty); }
            set { SetValue(IsInEditingProperty, value); }
        }

        public bool IsHandled { get; set; }

        public string OldText { get; set; }
    }
}
#pragma warning restore 1591
#pragma warning restore 0169
