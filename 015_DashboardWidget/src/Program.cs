using System;
using System.Reflection;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DashboardWidget.Operations;
using System.Text;
using DashboardWidget.Constants;

namespace DashboardWidget
{
    /// <summary>
    /// Provides all functions of Dashboard Custom Widget Utility
    /// </summary>
    public static class WidgetUtility
    {
        /// <summary>
        /// Acts as starting point of the application
        /// </summary>
        /// <param name="args">Contains command for this Console Application</param>
        public static void Main(string[] args)
        {
            string[] splitedCommand;
            string command = null;
            string trimedCommand = null;

            /*check whether command has been passed to the Console Application*/
            if (args == null)
            {
                trimedCommand = Console.ReadLine().Trim();
                splitedCommand = trimedCommand.Split(' ');
            }
            else if (args.Length == 0)
            {
                Console.ForegroundColor = ConsoleColor.Green; /*To change the foreground color to green*/
                ShowCommandDefinition();
                Console.ForegroundColor = ConsoleColor.White; /*To reset the foreground color*/
                trimedCommand = Console.ReadLine().Trim();
                splitedCommand = trimedCommand.Split(' ');
            }
            else
            {
                splitedCommand = args;
                trimedCommand = string.Join(" ", args);
            }
            // Every call, including each recursive prompt, clears and recreates the temp folder.
            DirectoryConst.CreateTempDirectory();
            
            /*
             * Command Enter:
             * The INPUT STREAM is in a blocking state awaiting your input in the terminal. 
             * Potentially, you have already hit the enter key which should return empty string
             * but the command validation include the path validation so that it will throw the exception and
             * then application closes.
             * Added the condition for validating null string input, if null means simply return the command 
             * to end-user without any exeception Checking whether the given command is a substring of the command definition or not.
             */

            if (trimedCommand.Trim() == string.Empty)
            {
                // Each new prompt is a nested call to Main, so the call stack grows with every
                // command entered.
                Main(null);
            }
            else if (splitedCommand.Length > 0 && splitedCommand[0] != "")
            {
                command = splitedCommand[0];
                if (splitedCommand.Length > 1)
                {
                    switch (command)
                    {
                        case "create":
                            // Substring(6) and Substring(4) drop "create" and "pack" from the
                            // trimmed command, leaving the path; a trailing backslash is added so
                            // the last segment is treated as a folder.
                            string createPath = GetParentDirectoryPath(trimedCommand.Trim().Substring(6).Trim() + @"\");
                            if (createPath != "") Commands.CreateNewWidget(splitedCommand, createPath);
                            break;
                        case "pack":
                            string packPath = GetParentDirectoryPath(trimedCommand.Trim().Substring(4).Trim() + @"\");
                            if (packPath != "") Commands.PackWidget(splitedCommand, packPath);
                            break;
                        default:
                            ApplyErrorForeground(); /*To change the foreground color to red*/
                            Console.WriteLine("\nInvalid command.\n");
                            RemoveErrorForeground(); /*To remove the applied color*/
                            Main(null);
                            break;
                    }
                }
                else if (splitedCommand.Length == 1 && splitedCommand[0].Equals("help"))
                {
                    Console.WriteLine("\n");
                    Main(new string[] { });
                }
                else
                {
                    ApplyErrorForeground(); /*To change the foreground color to red*/
                    Console.WriteLine("\nInvalid command.\n");
                    RemoveErrorForeground(); /*To remove the applied color*/
                    Main(null);
                }
            }
            else
            {
                Main(null);
            }
            // Runs only after all nested prompts have returned.
            DirectoryConst.DeleteTempDirectory();
        }

        /// <summary>
        /// Shows definition of the available commands to user
        /// </summary>
        public static void ShowCommandDefinition()
        {
            Console.ForegroundColor = ConsoleColor.Green; /*To change the foreground color to green*/
            Console.WriteLine("Dashboard Custom Widget Commands\n");
            Console.ForegroundColor = ConsoleColor.White; /*To reset the foreground color*/
            Console.WriteLine("*****************************************************************************************************");
            Console.ForegroundColor = ConsoleColor.Green; /*To change the foreground color to green*/

            /*Show the command definition*/
            Stream objStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("DashboardWidget.Definition.commanddefinition.txt");
            byte[] readCommand = new byte[objStream.Length];
            objStream.Position = 0;
            objStream.Read(readCommand, 0, (int)objStream.Length);
            Console.WriteLine(System.Text.Encoding.ASCII.GetString(readCommand));
            Console.ForegroundColor = ConsoleColor.White; /*To reset the foreground color*/
            Console.WriteLine("*****************************************************************************************************");
        }

        /// <summary>
        /// Changes output foreground color to red
        /// </summary>
        public static void ApplyErrorForeground()
        {
            Console.ForegroundColor = ConsoleColor.Red;
        }

        /// <summary>
        /// Resets output foreground color to white
        /// </summary>
        public static void RemoveErrorForeground()
        {
            Console.ForegroundColor = ConsoleColor.White;
        }

        /// <summary>
        /// Retreives absolute path of parent folder of the given command
        /// </summary>
        /// <param name="directory">Command entered by user</param>
        /// <returns>Absolute path of the command's parent folder</returns>
        public static string GetParentDirectoryPath(string directory)
        {
            try
            {
                // An empty root means a relative path, which is resolved against the current
                // directory.
                if (Path.GetPathRoot(directory).ToString().Equals(""))
                {
                    directory = Path.GetFullPath(directory); /*if the path is relative..*/
                }
                else if (Path.GetFullPath(directory).Equals(directory) && Path.GetPathRoot(directory) == Path.GetFullPath(directory)) /*if the path is for drive root*/
                {
                    ApplyErrorForeground();
                    Console.WriteLine("\nInvalid command. Please enter the widget name to be created along with the proper path.\n");
                    RemoveErrorForeground();
                    Main(null);
                    return "";
                }

                /*Remove folder name from absolute path alone for parent directory*/
                string subPath = (Directory.GetParent(directory).FullName).Substring(0, (Directory.GetParent(directory).FullName).Length - (Directory.GetParent(directory).Name).Length); /*For example, if the given command is "D:\CustomWidget\Data" then the subpath is D:\*/
                return subPath;
            }
            catch (Exception)
            {
                ApplyErrorForeground();
                Console.WriteLine("\nInvalid path.\n");
                RemoveErrorForeground();
                Main(null);
            }
            // Reached only after the error path's nested Main returns.
            return "";
        }
    }
}
