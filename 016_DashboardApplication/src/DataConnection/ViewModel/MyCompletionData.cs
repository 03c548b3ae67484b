using System;
using System.Diagnostics.CodeAnalysis;
using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    ///     To represent avalon data for completion data window.
    /// </summary>
    public class MyCompletionData : ICompletionData
    {
        #region private fields

        /// <summary>
        ///     Viewmodel class for calculated field.
        /// </summary>
        private CalculatedFieldViewModel _calculatedViewModel;

        /// <summary>
        ///     Cursor position details for intellisense editor
        /// </summary>
        private int _cursorPosition;

        #endregion private fields

        #region constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="MyCompletionData" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", " CA1704: Identifiers should be spelled correctly")]
        public MyCompletionData(string text, string dataType, CalculatedFieldViewModel viewModel, string descriptionText,
            string sign)
        {
            Text = text;
            DateTypeName = dataType;
            // Description and signature are fixed at construction; the editor reads them through
            // the Description and Signature properties.
            description = descriptionText;
            signature = sign;
            // This field is always null in a new instance, so the view model is always stored.
            if (_calculatedViewModel == null)
            {
                _calculatedViewModel = viewModel;
            }
        }

        #endregion constructor

        #region public properties

        /// <summary>
        ///     The Data Type
        /// </summary>
        public string DataType
        {
            get { return DateTypeName; }
        }

        #endregion public properties

        #region private properties

        /// <summary>
        ///     Gets the description for intellisense window.
        /// </summary>
        private string description { get; set; }

        /// <summary>
        ///     Gets the signature for the intellisense window.
        /// </summary>
        private string signature { get; set; }

        /// <summary>
        ///     Gets or sets the Text for the completion data
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        ///     Gets or sets the data type for the completion data
        /// </summary>
        public string DateTypeName { get; set; }

        /// <summary>
        ///     Gets the content for intellisense editor.
        /// </summary>
        public object Content
        {
            get { return Text; }
        }

        /// <summary>
        ///     Gets the description for intellisense editor.
        /// </summary>
        public object Description
        {
            get { return description; }
        }

        /// <summary>
        ///     Gets the signature for intellisense editor.
        /// </summary>
        public object Signature
        {
            get { return signature; }
        }

        /// <summary>
        ///     Gets or sets cursor position for intellisense editor
        /// </summary>
        public int CursorPosition
        {
            get { return _cursorPosition; }

            set { _cursorPosition = value; }
        }

        /// <summary>
        ///     Gets the priority value for intellisense editor.
        /// </summary>
        public double Priority
        {
            // Every item has the same priority, so the completion window applies no ranking of its
            // own.
            get { return 0; }
        }

        #endregion private properties

        #region functions

        /// <summary>
        ///     Invoke CompleteIntellisense Function
        /// </summary>
        public void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs)
        {
            // Insertion is handed to the view model instead of replacing the segment here. The
            // view model decides how Text is placed at the cursor, so this fails if no view model
            // was passed in.
            _calculatedViewModel.CompleteIntellisense(textArea, completionSegment, Text);
        }

        #endregion functions
    }
}
