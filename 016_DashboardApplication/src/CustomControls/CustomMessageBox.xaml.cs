using System.Windows;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// Asks before a measure is added where the widget does not expect one; the user may ask not
    /// to be asked again.
    /// </summary>
    public partial class CustomMessageBox : DDModalWindow
    {
        public CustomMessageBox()
        {
            this.InitializeComponent();
        }

        /// <summary>True when the user chose to go on with the change.</summary>
        public bool IsContinue { get; private set; }

        /// <summary>True when the user asked not to be asked again.</summary>
        public bool ShowFuture
        {
            get { return this.ShowFutureCheckBox.IsChecked == true; }
        }

        private void ContinueButton_Click(object sender, RoutedEventArgs e)
        {
            this.IsContinue = true;
            this.Close();
        }
    }
}
