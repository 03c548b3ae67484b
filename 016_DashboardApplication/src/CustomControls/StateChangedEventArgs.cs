namespace DashboardApplication.CustomControls
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// Event data of an editable item whose edit is being ended: the key that ends it (Return
    /// commits, Escape cancels), the text typed and the item. A handler that rejects the text sets
    /// the item's IsHandled, and the item then stays in edit mode.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        public Key PressedKey { get; set; }

        public string Text { get; set; }

        public EditableTextBoxItem Sender { get; set; }
    }
}
