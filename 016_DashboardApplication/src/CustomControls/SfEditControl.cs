using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Syncfusion.Windows.Edit;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// The SQL editor of the data design view: typing '@' opens a list of the IntelliSenseSource entries
    /// (the dashboard parameters) under the caret; Enter, Tab or a click inserts the chosen one, Escape closes it.
    /// </summary>
    public class SfEditControl : EditControl
    {
        public static readonly DependencyProperty SyntaxPathProperty =
            DependencyProperty.Register("SyntaxPath", typeof(string), typeof(SfEditControl), new PropertyMetadata(null));

        public static readonly DependencyProperty IntelliSenseSourceProperty =
            DependencyProperty.Register("IntelliSenseSource", typeof(IEnumerable), typeof(SfEditControl), new PropertyMetadata(null));

        private readonly ListBox suggestions = new ListBox { MaxHeight = 160 };

        public SfEditControl()
        {
            this.IntellisencePopup = new Popup { PlacementTarget = this, Placement = PlacementMode.RelativePoint, Child = this.suggestions, StaysOpen = false };
            this.suggestions.MouseDoubleClick += (sender, e) => this.InsertSuggestion();
            this.suggestions.KeyDown += (sender, e) => this.OnSuggestionKey(e);
        }

        /// <summary>Gets or sets the highlighting definition file of the editor (not drawn here).</summary>
        public string SyntaxPath
        {
            get { return (string)this.GetValue(SyntaxPathProperty); }
            set { this.SetValue(SyntaxPathProperty, value); }
        }

        /// <summary>Gets or sets the entries offered after '@'.</summary>
        public IEnumerable IntelliSenseSource
        {
            get { return (IEnumerable)this.GetValue(IntelliSenseSourceProperty); }
            set { this.SetValue(IntelliSenseSourceProperty, value); }
        }

        /// <summary>Gets the popup that shows the entries.</summary>
        public Popup IntellisencePopup { get; private set; }

        /// <summary>Gets or sets a value indicating whether the entries are shown.</summary>
        public bool IsPopupOpen
        {
            get { return this.IntellisencePopup.IsOpen; }
            set { this.IntellisencePopup.IsOpen = value; }
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            base.OnTextInput(e);
            if (e.Text == "@" && this.IntelliSenseSource != null && this.IntelliSenseSource.Cast<object>().Any())
            {
                this.suggestions.ItemsSource = this.IntelliSenseSource.Cast<object>().ToList();
                this.suggestions.SelectedIndex = 0;
                var caret = this.GetRectFromCharacterIndex(this.CaretIndex);
                this.IntellisencePopup.HorizontalOffset = caret.Left;
                this.IntellisencePopup.VerticalOffset = caret.Bottom;
                this.IntellisencePopup.Visibility = Visibility.Visible;
                this.IsPopupOpen = true;
                this.suggestions.Focus();
            }
        }

        private void OnSuggestionKey(KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Tab)
            {
                this.InsertSuggestion();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                this.IsPopupOpen = false;
                this.Focus();
                e.Handled = true;
            }
        }

        /// <summary>Inserts the chosen entry at the caret, after the '@' typed.</summary>
        private void InsertSuggestion()
        {
            if (this.suggestions.SelectedItem != null)
            {
                int caret = this.CaretIndex;
                string entry = this.suggestions.SelectedItem.ToString();
                this.Text = this.Text.Insert(caret, entry);
                this.CaretIndex = caret + entry.Length;
            }

            this.IsPopupOpen = false;
            this.Focus();
        }
    }
}
