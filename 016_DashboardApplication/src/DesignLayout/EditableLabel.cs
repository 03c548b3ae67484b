/*
 * A templated WPF control that shows editable text in a TextBox, with OK and Cancel buttons in a
 * popup. The Text dependency property is bound two-way to the template's Part_Title box, and its
 * change callback also copies new values into that box. When the focused box is hovered or
 * clicked, the current text is saved and the popup opens. OK writes the box text into Text, Cancel
 * restores the saved text, and both close the popup and clear the border. OnApplyTemplate must run
 * first, because the handlers use the template parts it looks up.
 */
namespace DashboardApplication.DesignLayout
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;

    internal class EditableLabel : Control
    {
        public static readonly DependencyProperty TextProperty;
        /// <summary>
        /// Text captured when the popup opens; Cancel puts it back into the box.
        /// </summary>
        private string oldText = string.Empty;

        [SuppressMessage(
            "Microsoft.Performance",
            "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static EditableLabel()
        {
            // The change callback only reaches the box after the template is applied; before that
            // TitleTextBox is null and only the property value changes.
            TextProperty = DependencyProperty.Register(
                "Text",
                typeof(string),
                typeof(EditableLabel),
                new PropertyMetadata(
                    string.Empty,
                    (obj, args) =>
                    {
                        var instance = obj as EditableLabel;
                        if (instance?.TitleTextBox != null)
                        {
                            instance.TitleTextBox.Text = (string)args.NewValue;
                        }
                    }));

            // Makes the control look up its default style by its own type, so the template
            // providing the named parts is found.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EditableLabel), new FrameworkPropertyMetadata(typeof(EditableLabel)));
        }

        internal TextBox TitleTextBox { get; set; }

        internal Popup ButtonPopup { get; set; }

        internal Button OkButton { get; set; }

        internal Button CancelButton { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.TitleTextBox = this.GetTemplateChild("Part_Title") as TextBox;
            if (this.TitleTextBox != null)
            {
                // Binding with this control as Source and path "Text" links the box to the Text
                // property in both directions.
                this.TitleTextBox.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = this, Mode = BindingMode.TwoWay });
                this.TitleTextBox.MouseEnter += this.TitleTextBox_MouseEnter;
                this.TitleTextBox.MouseLeave += this.TitleTextBox_MouseLeave;
                this.TitleTextBox.PreviewMouseLeftButtonUp += this.TitleTextBox_PreviewMouseLeftButtonUp;
            }

            this.ButtonPopup = this.GetTemplateChild("Title_Popup") as Popup;
            this.OkButton = this.GetTemplateChild("Part_OkButton") as Button;
            this.CancelButton = this.GetTemplateChild("Part_CancelButton") as Button;
            // The Click handlers are attached only when both buttons exist in the template.
            if (this.OkButton != null && this.CancelButton != null)
            {
                this.OkButton.Click += this.OkButton_Click;
                this.CancelButton.Click += this.CancelButton_Click;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.ButtonPopup.IsOpen = false;
            this.TitleTextBox.Text = this.oldText;
            this.TitleTextBox.BorderThickness = new Thickness(0);
        }

        private void TitleTextBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Saves the text only while the popup is closed, so a second click during editing does
            // not overwrite the original value that Cancel restores.
            if (this.TitleTextBox.IsKeyboardFocused && !this.ButtonPopup.IsOpen)
            {
                this.oldText = this.TitleTextBox.Text;
                this.ButtonPopup.IsOpen = true;
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.ButtonPopup.IsOpen = false;
            this.Text = this.TitleTextBox.Text;
            this.TitleTextBox.BorderThickness = new Thickness(0);
        }

        private void TitleTextBox_MouseLeave(object sender, MouseEventArgs e)
        {
            var senderTextBox = sender as TextBox;
            // The border stays visible while the box has keyboard focus, keeping the edited field
            // outlined.
            if (senderTextBox != null && !senderTextBox.IsKeyboardFocused)
            {
                senderTextBox.BorderThickness = new Thickness(0);
            }
        }


        private void TitleTextBox_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.TitleTextBox == null)
            {
                return;
            }

            if (this.ButtonPopup == null)
            {
                return;
            }

            // Same open-and-save step as the mouse-up handler, so hovering a focused box also
            // starts an edit.
            if (this.TitleTextBox.IsKeyboardFocused && !this.ButtonPopup.IsOpen)
            {
                this.oldText = this.TitleTextBox.Text;
                this.ButtonPopup.IsOpen = true;
            }

            if (sender is TextBox senderTextBox)
            {
                // A one-pixel border marks the hovered box.
                senderTextBox.BorderThickness = new Thickness(1);
            }
        }

        /// <summary>
        /// CLR wrapper over TextProperty; setting it triggers the callback that updates the box.
        /// </summary>
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }
    }
}
