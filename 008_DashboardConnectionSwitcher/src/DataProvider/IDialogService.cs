namespace DashboardConnectionSwitcher.DataProvider
{
    /// <summary>
    /// A contact for the providing the file dialog service to the view.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Gets or sets the file extension.
        /// </summary>
        string DefaultExt
        {
            // Extension for the dialog to use, such as XmlExtension.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the dialog title.
        /// </summary>
        string DefaultText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        string FileName
        {
            // Read after ShowDialog returns true to get the picked path; set beforehand to suggest
            // a name.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the file filter.
        /// </summary>
        string Filter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the file filter index
        /// </summary>
        int FilterIndex
        {
            // Selects an entry within Filter, so it must stay in range of the filter entries set
            // there.
            get;
            set;
        }

        /// <summary>
        /// Opens a file selection window and returns a value.
        /// </summary>
        /// <returns>
        /// Returns true of the user picks the file, else false.
        /// </returns>
        bool ShowDialog();
    }
}
