using System;
using System.Windows.Input;
using DashboardApplication.CustomControls;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// The end of an edit of an editable text item: the key that ended it (Return commits,
    /// Escape cancels), the text typed, and the item, which its handler marks handled to keep
    /// the edit open.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(EditableTextBoxItem sender, Key pressedKey, string text)
        {
            this.Sender = sender;
            this.PressedKey = pressedKey;
            this.Text = text;
        }

        /// <summary>Gets the item being edited.</summary>
        public EditableTextBoxItem Sender { get; private set; }

        /// <summary>Gets the key that ended the edit.</summary>
        public Key PressedKey { get; private set; }

        /// <summary>Gets the text typed.</summary>
        public string Text { get; private set; }
    }
}
