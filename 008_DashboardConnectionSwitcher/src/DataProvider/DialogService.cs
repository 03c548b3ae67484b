/*
 * Wraps the WPF OpenFileDialog for callers that set the properties, call ShowDialog and then read
 * FileName.
 */
namespace DashboardConnectionSwitcher.DataProvider
{
    using Microsoft.Win32;

    /// <summary>
    /// Opens the file selection window for the connection pages.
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
            // DefaultText becomes the dialog's title.
            var dialog = new OpenFileDialog
            {
                DefaultExt = this.DefaultExt,
                Title = this.DefaultText,
                FileName = this.FileName,
                Filter = this.Filter,
                FilterIndex = this.FilterIndex
            };
            // ShowDialog returns a nullable bool; both false and null count as cancelled, and
            // FileName then keeps its earlier value.
            if (dialog.ShowDialog() != true)
            {
                return false;
            }

            this.FileName = dialog.FileName;
            return true;
        }
    }
}
