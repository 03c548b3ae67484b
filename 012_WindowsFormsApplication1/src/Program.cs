/*
 * Runs the dashboard service installer. With no arguments it opens Form1; with an argument it
 * stops, installs/starts or uninstalls the service without the window, showing any failure in a
 * message box. IsServiceInstalled sets the shared service field, so it must be called before the
 * field is read.
 */
namespace WindowsFormsApplication1
{
    using System;
    using System.Configuration.Install;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.ServiceProcess;
    using System.Windows.Forms;

    /// <summary>
    /// Represents a static structure or class of Installer Application.
    /// </summary>
    /// <seealso cref="System.Windows.Forms" />
    public static class Program
    {
        /// <summary>
        /// Set only by IsServiceInstalled; Main reads it only after that call returns true.
        /// </summary>
        private static ServiceController service;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        /// <param name="args">Accept the System.Array.</param>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // With any argument present, only args[0] is used and the form never opens.
            if (args.Length == 0)
            {
                Application.Run(new Form1());
            }
            else
            {
                try
                {
                    // Lowercased so that, for example, "Stop" and "STOP" both reach the "stop"
                    // case.
                    switch (args[0].ToLower(CultureInfo.CurrentCulture))
                    {
                        case "stop":
                            // If the service is missing, or not Running (for example Paused),
                            // nothing happens and no message is shown.
                            if (IsServiceInstalled())
                            {
                                if (service.Status == ServiceControllerStatus.Running)
                                {
                                    service.Stop();
                                    service.WaitForStatus(ServiceControllerStatus.Stopped);
                                }
                            }

                            break;
                        case "install":
                            // The && short-circuit means Status is read only when the lookup
                            // succeeded. In every other case, including an installed service that
                            // is running, the executable goes through the installer instead.
                            if (IsServiceInstalled() && service.Status == ServiceControllerStatus.Stopped)
                            {
                                service.Start();
                                service.WaitForStatus(ServiceControllerStatus.Running);
                            }
                            else
                            {
                                ManagedInstallerClass.InstallHelper(new string[] { "Syncfusion Dashboard Windows Service.exe" });
                            }

                            break;
                        case "uninstall":
                            // The "/u" switch makes InstallHelper uninstall the executable.
                            ManagedInstallerClass.InstallHelper(new string[] { "/u", "Syncfusion Dashboard Windows Service.exe" });
                            break;
                        default:
                            // Any other argument only reports an error; nothing is changed.
                            MessageBox.Show(DashboardWindowsServiceInstaller.Properties.Resources.Invalid_argument__exception_thrown, DashboardWindowsServiceInstaller.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            break;
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, DashboardWindowsServiceInstaller.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        public static bool IsServiceInstalled()
        {
            // Any exception while creating the controller or reading its name is treated as "not
            // installed".
            try
            {
                service = new ServiceController("Syncfusion Dashboard Service");
                return !string.IsNullOrEmpty(service.ServiceName);
            }
            catch
            {
                return false;
            }
        }
    }
}
