// Stand-in for AvalonEdit's code-completion window (AvalonEdit is not served on any registry), in the
// form the designer calls it (its list keeps currentText/currentList, the window a toolTip). Written
// from those calls: the list filters its items by the typed text, and an insertion request completes
// the selected item over the window's StartOffset..EndOffset and closes the window.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    /// <summary>An item of the completion list.</summary>
    public interface ICompletionData
    {
        string Text { get; }

        object Content { get; }

        object Description { get; }

        double Priority { get; }

        void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs);
    }

    /// <summary>The list of a completion window.</summary>
    public class CompletionList : ListBox
    {
        public CompletionList()
        {
            this.CompletionData = new ObservableCollection<ICompletionData>();
            this.currentList = new ObservableCollection<ICompletionData>();
            this.currentText = string.Empty;
            this.ItemsSource = this.currentList;
            this.DisplayMemberPath = "Text";
            this.MouseDoubleClick += (sender, args) => this.RequestInsertion(args);
        }

        public event EventHandler InsertionRequested;

        /// <summary>Every item that can be offered.</summary>
        public IList<ICompletionData> CompletionData { get; private set; }

        /// <summary>The text that the shown items are filtered by.</summary>
        public string currentText;

        /// <summary>The items shown: those whose text contains currentText, those starting with it first.</summary>
        public ObservableCollection<ICompletionData> currentList;

        public new ICompletionData SelectedItem
        {
            get { return base.SelectedItem as ICompletionData; }
            set { base.SelectedItem = value; }
        }

        /// <summary>Filters the list by text and selects the best match.</summary>
        public void SelectItem(string text)
        {
            this.currentText = text ?? string.Empty;
            List<ICompletionData> matches = this.CompletionData
                .Where(item => item.Text.IndexOf(this.currentText, StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderBy(item => item.Text.StartsWith(this.currentText, StringComparison.OrdinalIgnoreCase) ? 0 : 1)
                .ThenByDescending(item => item.Priority)
                .ToList();
            this.currentList.Clear();
            foreach (ICompletionData item in matches)
            {
                this.currentList.Add(item);
            }

            this.SelectedItem = this.currentList.FirstOrDefault();
        }

        public void RequestInsertion(EventArgs e)
        {
            EventHandler handler = this.InsertionRequested;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    /// <summary>The window that offers completions for a text area.</summary>
    public class CompletionWindow : Window
    {
        private readonly TextArea textArea;

        public CompletionWindow(TextArea textArea)
        {
            if (textArea == null)
            {
                throw new ArgumentNullException("textArea");
            }

            this.textArea = textArea;
            this.StartOffset = this.EndOffset = textArea.Caret.Offset;
            this.WindowStyle = WindowStyle.None;
            this.ResizeMode = ResizeMode.NoResize;
            this.ShowActivated = false;
            this.ShowInTaskbar = false;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.CompletionList = new CompletionList { MaxHeight = 200, MinWidth = 150 };
            this.CompletionList.InsertionRequested += this.OnInsertionRequested;
            this.CompletionList.SelectionChanged += (sender, args) => this.CallTooltip();
            this.Content = this.CompletionList;
            this.Owner = Window.GetWindow(textArea);
        }

        public CompletionList CompletionList { get; private set; }

        /// <summary>Shows the description of the selected item.</summary>
        public ToolTip toolTip;

        public int StartOffset { get; set; }

        public int EndOffset { get; set; }

        /// <summary>Places the window below the caret's line and column.</summary>
        public void SetPosition(TextViewPosition position)
        {
            Rect caret = this.textArea.GetRectFromCharacterIndex(this.textArea.Caret.Offset);
            if (caret.IsEmpty || PresentationSource.FromVisual(this.textArea) == null)
            {
                return;
            }

            Point screen = this.textArea.PointToScreen(caret.BottomLeft);
            this.Left = screen.X;
            this.Top = screen.Y;
        }

        /// <summary>Opens the tool tip with the selected item's description.</summary>
        public void CallTooltip()
        {
            ICompletionData selected = this.CompletionList.SelectedItem;
            if (selected == null || selected.Description == null)
            {
                if (this.toolTip != null)
                {
                    this.toolTip.IsOpen = false;
                }

                return;
            }

            if (this.toolTip == null)
            {
                this.toolTip = new ToolTip { PlacementTarget = this.CompletionList, Placement = System.Windows.Controls.Primitives.PlacementMode.Right };
            }

            this.toolTip.Content = selected.Description;
            this.toolTip.IsOpen = this.IsVisible;
        }

        private void OnInsertionRequested(object sender, EventArgs e)
        {
            ICompletionData selected = this.CompletionList.SelectedItem;
            if (selected != null)
            {
                int start = Math.Min(this.StartOffset, this.textArea.Document.TextLength);
                int end = Math.Max(start, Math.Min(this.EndOffset, this.textArea.Document.TextLength));
                selected.Complete(this.textArea, new Segment(start, end - start, end), e);
            }

            this.Hide();
        }
    }
}
