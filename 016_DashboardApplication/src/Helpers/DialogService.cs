/*
 * Shows a standard open-file dialog built from the settings in these properties; when the user
 * picks a file, its path is written back to FileName for the caller to read.
 */
namespace DashboardApplication.Helpers
{
    using Microsoft.Win32;

    /// <summary>
    /// Asks the user for a file to open; the chosen file is in FileName afterwards.
    /// </summary>
    public class DialogService : IDialogService
    {
        public string DefaultExt { get; set; }

        public string DefaultText { get; set; }

        public string FileName { get; set; }

        public string Filter { get; set; }

        public int FilterIndex { get; set; }

        public bool ShowDialog()
        {
            var dialog = new OpenFileDialog
            {
                DefaultExt = this.DefaultExt,
                Title = this.DefaultText,
                FileName = this.FileName,
                Filter = this.Filter,
                FilterIndex = this.FilterIndex
            };
            // The dialog's ShowDialog returns a nullable bool, so both a cancel (false) and no
            // result (null) land here, and FileName keeps the value it had before.
            if (dialog.ShowDialog() != true)
            {
                return false;
            }

            this.FileName = dialog.FileName;
            return true;
        }
    }
}
