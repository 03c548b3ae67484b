namespace DashboardApplication.Views
{
    using DashboardApplication.CustomControls;
    using DashboardApplication.Localization;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;

    /// <summary>
    /// Class to provide logic to AboutAppInfo.xaml file.
    /// </summary>   
    public partial class AboutAppInfo : DDModalWindow
    {
        /// <summary>
        /// Initializes a new instance of the AboutAppInfo class.  
        /// </summary>
        public AboutAppInfo()
        {
            this.InitializeComponent();
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            this.VersionText.Text = "v " + version;
            this.CloseWindow.Click += new RoutedEventHandler(this.Close_Click);
            // The link is opened through Navigate, so the configured browser is used and failures
            // show an alert instead of crashing the dialog.
            this.lnkImg.RequestNavigate += (s, e) =>
            {
                Navigate(e.Uri.ToString());
            };

            // Runs after the assembly version is set, so a resource version can take its place.
            ProcessResourceFiles();
        }

        /// <summary>
        /// Navigate the System browser to the specified URL.
        /// </summary>        
        /// <param name="url">URL to be navigated.</param>
        /// <exception cref="System.ArgumentNullException">If the HttpURL is null or empty</exception>
        /// <exception cref="System.ComponentModel.Win32Exception">
        /// When launching the external browser if there is an error 
        /// because non availability of application.
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        /// When launching the external browser if there is an error 
        /// because non availability of valid URL.
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void Navigate(string url)
        {
            // Only the three listed exception types are caught; anything else still propagates to
            // the caller.
            try
            {
                Process browserProcess = new Process();
                // Launches the configured browser executable with the URL as its argument, rather
                // than handing the URL to the shell.
                browserProcess.StartInfo.FileName = DashboardDesigner.DefaultBrowserPath;
                browserProcess.StartInfo.Arguments = url;
                browserProcess.Start();
            }
            catch (ArgumentNullException argumentNullException)
            {
                ExceptionLog.WriteExceptionLog(argumentNullException);
                AlertBox.Show(ResourceWrapper.LinkErrorMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (InvalidOperationException invalidOperationException)
            {
                ExceptionLog.WriteExceptionLog(invalidOperationException);
                AlertBox.Show(ResourceWrapper.LinkErrorMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Win32Exception win32Exception)
            {
                ExceptionLog.WriteExceptionLog(win32Exception);
                AlertBox.Show(ResourceWrapper.LinkErrorMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// To close the window.
        /// </summary>
        /// <param name="sender">Close button is Clicked</param>
        /// <param name="e">Event args</param>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Process the resource files
        /// </summary>
        private void ProcessResourceFiles()
        {
            // The using block disposes the ResourceHandler taken from MainWindow when it ends.
            // Reading it again after this dialog closes depends on what that disposal does.
            using (ResourceHandler resourceHandler = (Application.Current.MainWindow as MainWindow).ResourceHandler)
            {
                this.Title = ResourceWrapper.ViewsAboutAppInfoAbout + " " + resourceHandler.Title;
                // Only for organizations other than this one does the resource version replace the
                // assembly version.
                if (!resourceHandler.OrganizationName.Equals("Examplesoft"))
                {
                    this.VersionText.Text = resourceHandler.Version;
                }

                this.companyInformationText.Text = resourceHandler.ProductOverview;
                this.copyrightText.Text = resourceHandler.CopyRightInformation;
                // new Uri throws UriFormatException if CompanyURL is not an absolute URI, and that
                // exception is thrown out of the constructor.
                this.lnkImg.NavigateUri = new Uri(resourceHandler.CompanyURL);
            }
        }
    }
}
