/*
 * Shows a modal yes/no prompt that offers to add a Bower package entry when no Internet connection
 * is available, and records the answer in two fields. The message-type constructor sets the text
 * and header, parents the dialog to the application's main window and calls ShowDialog.
 * Construction therefore blocks until the dialog ends, and the caller then reads selectedButton or
 * IsProceed from the instance. Yes and No set DialogResult and close the window, while Escape and
 * the close button only hide it and clear IsProceed.
 */
using System.Windows;
using System.Windows.Controls;
using WebProjectWizardBase;

namespace DashboardProjectTemplate
{
    /// <summary>
    ///Interaction logic for CustomMessageBox.xaml
    /// </summary> 
    public partial class CustomMessageBox : Window
    {
        /// <summary>
        /// Holds the button the user chose; Escape is recorded as No.
        /// </summary>
        internal MessageBoxButtonType selectedButton;
        public bool IsProceed = false;

        #region Constructor

        public CustomMessageBox()
        {
            this.InitializeComponent();
        }

        public CustomMessageBox(MessageType messageType)
        {
            this.InitializeComponent();
            btnYes.Focus();
            var msg = "The Syncfusion Bower package cannot be installed because an Internet connection is not available. Do you want to add a Syncfusion Bower package entry in the bower.json file? Once connected to the Internet, packages will be restored automatically.";
            messageText.Text = msg;
            this.Owner = System.Windows.Application.Current.MainWindow;
            headerText.Content = "Syncfusion Bower Package Entry";
            // Called last, after the text and owner are set, because ShowDialog does not return
            // until the dialog ends.
            this.ShowDialog();
        }
        #endregion

        #region User Defined Events
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            selectedButton = MessageBoxButtonType.YesNo_Yes;
            IsProceed = true;
            // Setting DialogResult also makes the ShowDialog call in the constructor return true.
            this.DialogResult = true;
            this.Close();
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            selectedButton = MessageBoxButtonType.YesNo_No;
            IsProceed = true;
            this.DialogResult = false;
            this.Close();
        }
        #endregion

        #region Other Events
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                IsProceed = false;
                selectedButton = MessageBoxButtonType.YesNo_No;
                this.Hide();
            }
        }

        /// <summary>
        /// DragMove needs the left button to be held, which is why it is checked first; this lets
        /// the user drag the window from its body.
        /// </summary>
        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        private void Closebutton_Click(object sender, RoutedEventArgs e)
        {
            IsProceed = false;
            this.Hide();
        }


        #endregion
    }
}
