/*
 * Command-line entry point: reads the organization name from the app settings and passes the first
 * argument to MVCExtension.InstallProjectTemplates as install or uninstall.
 */
using System;
using System.IO;
using System.Configuration;
namespace ElleVo
{    
    class Program
    {

         // Organization name to uninstall existing extensions.

        public static string organization = ConfigurationManager.AppSettings["Organization"];
        
        /// <summary>
        /// Gets to install or uninstall sub products from VSIX installer based on InstallationStates parameter.
        /// </summary>
        /// <param name="args">Specifies VSIX insttaller parameters</param>       
        static void Main(string[] args)
        {
            // A missing or whitespace-only first argument is logged as invalid; any arguments
            // after the first are ignored.
            if (args.Length != 0 && !string.IsNullOrEmpty(args[0].Trim()))
            {                
                var installationStates = args[0].Trim().ToString();
                // The comparison ignores case through ToUpper, so "install" and "Install" both
                // match. Any other non-empty value does nothing and logs nothing.
                if (installationStates.ToUpper().Equals("INSTALL"))
                {
                    MVCExtension.InstallProjectTemplates(true);
                }
                else if (installationStates.ToUpper().Equals("UNINSTALL"))
                {
                    MVCExtension.InstallProjectTemplates(false);
                }
            }
            else
            {
                Console.WriteLine("Please enter valid arguments to run VSIX installer.");
                // If the Organization setting is absent, organization is null and concatenation
                // treats it as empty, so the log file is named "VSIXInstaller.log".
                File.AppendAllText(organization + "VSIXInstaller.log", "\r\nDate Time : " + DateTime.Now.ToString()
                    + "\r\n\r\n" + "Error Details : Please enter valid arguments to run VSIX installer."
                    + "\r\n\r\n" + new string('*', 65));
            }
        }
    }
}
