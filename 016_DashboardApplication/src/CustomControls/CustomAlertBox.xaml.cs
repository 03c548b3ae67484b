namespace DashboardApplication.CustomControls
{
    using System;
    using System.Windows;
    using Microsoft.Win32;

    /// <summary>
    /// Alert window that lets the user browse for a data file.
    /// </summary>
    public partial class CustomAlertBox : Window
    {
        #region private variables
        /// <summary>
        /// string to store the selected file path.
        /// </summary>
        private string filePath;

        /// <summary>
        /// string to store the value of message text.
        /// </summary>
        private string message;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomAlertBox" /> class.
        /// </summary>
        public CustomAlertBox()
        {
            // InitializeComponent must run first, because the named elements OkButton,
            // BrowseButton and ImagePlaceholder are null until the XAML has been loaded.
            this.InitializeComponent();
            this.OkButton.Click += new RoutedEventHandler(this.OkButton_Click);
            this.BrowseButton.Click += new RoutedEventHandler(this.BrowseButton_Click);       
            // The window is its own data context so the XAML binding to Message resolves. Message
            // raises no change notification, so it has to be set before the window is shown.
            this.DataContext = this; 
            this.ImagePlaceholder.Source = IconHelper.ToImageSource(System.Drawing.SystemIcons.Error);
        }

        #endregion

        #region property

        /// <summary>
        /// Gets or sets the file path of an excel
        /// </summary>
        public string FilePath
        {
            get
            {
                return this.filePath;
            }

            set
            {
                this.filePath = value;
            }
        }

        /// <summary>
        /// Gets or sets the message text.
        /// </summary>
        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                this.message = value;
            }
        }

        /// <summary>
        /// Gets or sets current used file path.
        /// </summary>
        public string OldFilePath { get; set; }
        
        #endregion

        #region event
        /// <summary>
        /// Browse button click.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event parameters.</param>
        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.AddExtension = true;
            //// This below loop is used for highlighting the current loaded package if exists.
            if (!string.IsNullOrEmpty(this.OldFilePath))
            {
                // Only the file name after the last backslash is given to the dialog so that it is
                // preselected. A path with no backslash gives -1, and a path beginning with one
                // gives 0; both skip the preselection.
                int index = this.OldFilePath.LastIndexOf("\\", System.StringComparison.OrdinalIgnoreCase);
                if (index > 0)
                {
                    fileDialog.FileName = this.OldFilePath.Substring(index + 1);
                }
            }

            fileDialog.DefaultExt = "xls";
            // Each filter entry is a display text and a pattern list separated by '|', and the
            // dialog splits them in that order. The first entry is the default and covers every
            // supported extension.
            fileDialog.Filter = "Files (*.xls, *.xlsx, *.xlsm ,*.csv,*.tsv,*.xer,*.xml)|*.xls;*.xlsx;*.xlsm;*.csv;*.tsv;*.xer;*.xml|Excel (*.xls, *.xlsx, *.xlsm)|*.xls;*.xlsx;*.xlsm|CSV (*.csv, *.tsv,*.xer)|*.csv, *.tsv,*.xer|XML (*.xml)|*.xml";
            // Display OpenFileDialog by calling ShowDialog method
            bool? result = fileDialog.ShowDialog();

            // Get the selected file path
            if (result.Value)
            {
                // Open document
                string fileName = fileDialog.FileName;
                // FilePath is only updated when the user confirms a file. Cancelling leaves it as
                // it was.
                this.FilePath = fileName;
                // To store the file path in application,for browsing that path if needed duirng reload
                Application.Current.Properties[DashboardApplication.Localization.ResourceWrapper.CustomAlertBoxFilePath] = fileName;
                // Setting DialogResult to true closes the modal window, and ShowDialog returns
                // true to the caller. A cancelled browse leaves the alert open.
                this.DialogResult = true;
            }
        }
        #endregion

        /// <summary>
        /// Handles the Click event of the OkButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // A false result closes the window and tells the caller that no file was chosen.
            this.DialogResult = false;
        }
    }
}
