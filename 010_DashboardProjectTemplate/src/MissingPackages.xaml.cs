/*
 * Shows a modal warning that lists missing NuGet packages, script files or assemblies and asks
 * whether to continue. The two-argument constructor sorts the names, chooses the header and text
 * from messageType, and parents the window to the main window. It then calls ShowDialog, so it
 * blocks until the user answers, and the caller reads IsProceed afterwards. OK sets IsProceed to
 * true and Cancel sets it to false. Escape closes the window without touching the flag, which
 * leaves its initial false.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
#region
using System.Windows.Input;
using WebProjectWizardBase;
using WizardBase;
#endregion
namespace DashboardProjectTemplate
{
    /// <summary>
    /// Interaction logic for MissingPackages.xaml
    /// </summary>
    public partial class MissingPackages : Window
    {
        public bool IsProceed = false;
        #region Constructor

        public MissingPackages()
        {
            this.InitializeComponent();
            btnOk.Focus();
        }
        public MissingPackages(List<string> removedlist, int messageType)
        {
            var npmmessage = "The project will not compile because one or more packages are not available from the .nuget location. Do you want to continue?";
            var Missingscriptmessage = "The project will not compile because one or more script files are missing in your project location. Do you want to continue?";
            var Missingassmblymessage = "The project will not compile because one or more assemblies are missing in your project location. Do you want to continue?";

            this.InitializeComponent();
            this.btnOk.Focus();
            // Sorts the names in ascending order with the default string comparer, so ["b.js",
            // "a.js"] is shown as a.js then b.js; a null list makes OrderBy throw.
            this.MissedPackagesList.ItemsSource = removedlist.OrderBy(h => h);
            this.Owner = Application.Current.MainWindow;
            // Example: (int)MessageId.Script gives "Missing Script Files"; any value that is
            // neither Assemblies nor Script gets the NuGet header.
            this.headerText.Content = (messageType == (int)MessageId.Assemblies) ? "Missing Assemblies" : (messageType == (int)MessageId.Script) ? "Missing Script Files" : "Missing NuGet Packages";
            // This line tests Assemblies and NuGet instead, so Script and any other value fall
            // through to the script-file text.
            this.messageText.Text = (messageType == (int)MessageId.Assemblies) ? Missingassmblymessage : ((messageType == (int)MessageId.NuGet) ? npmmessage : Missingscriptmessage);
            this.ShowDialog();
        }
        #endregion

        #region Other Events
        /// <summary>
        /// Dragging with the left button anywhere on the window moves it.
        /// </summary>
        private void MainWindow_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
            {
                this.DragMove();
            }
        }


        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            IsProceed = true;
        }
        private void MainWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
                this.Close();
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            IsProceed = false;
        }


        #endregion
    }
}
