using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using DashboardWidget;
using DashboardWidget.Constants;
using Newtonsoft.Json.Linq;

namespace DashboardWidget.Operations
{
    /// <summary>
    /// Both commands stage files in the temp folder, copy or zip them from there, then delete the
    /// folder and call Main again to prompt for the next command.
    /// </summary>
    internal static class Commands
    {
        /// <summary>
        /// Creates a new dashboard designer specific widget based on the specfied widget name by the user
        /// </summary>
        /// <param name="splitedCommand">Command which is splited by space</param>
        /// <param name="parentDirectory">Widget's required parent directory path</param>
        internal static void CreateNewWidget(string[] splitedCommand, string parentDirectory)
        {
            try
            {
                /*ManifestResourceNames function will return all the files which are embedded into the Dashboard Custom Widget Utility Application*/
                string[] manifestResourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
                int index;

                /*If user enters the submit button without command*/
                if (splitedCommand.Length > 1)
                {
                    // Words are joined without spaces for the identifier-style name, e.g. "my
                    // chart" becomes "mychart", while the display name keeps the spaces.
                    string widgetName = Path.GetFileName(string.Join("", splitedCommand.Skip(1).ToArray())); //Retrieves command which provided by the user
                    string widgetDisplayName = Path.GetFileName(string.Join(" ", splitedCommand.Skip(1).ToArray()));
                    Guid guid = Guid.NewGuid(); //Generates Unique identifier 
                    string iconDirectory = DirectoryConst.TempDirectory + @"icon\";
                    string userInput;

                    /*Check whether the directory with the widget name entered by user already exists*/
                    if (Directory.Exists(parentDirectory + widgetDisplayName))
                    {
                        Console.WriteLine("\nFolder already exists in the given path. Do you want to replace it? (y/n).");
                        userInput = Console.ReadLine();
                        if (userInput.ToLowerInvariant() == "y")
                        {
                            Directory.Delete(parentDirectory + widgetDisplayName, true);
                        }
                        else if (userInput.ToLowerInvariant() == "n")
                        {
                            Console.WriteLine("\nWidget creation has been discarded.");
                            // The existing widget stays as it is: the prompt takes the next command.
                            WidgetUtility.Main(null);
                            return;
                        }
                        else
                        {
                            WidgetUtility.ApplyErrorForeground(); /*To change the foreground color to red*/
                            Console.WriteLine("\nInvalid input.");
                            WidgetUtility.RemoveErrorForeground(); /*To remove the applied color*/
                            WidgetUtility.Main(null);
                            return;
                        }
                    }
                    for (index = 0; index < manifestResourceNames.Length; index++)
                    {
                        StringBuilder path = new StringBuilder(); //Path of directory to be created

                        /*The command definition file will be placed along with the Console Application and won't be added to the widget's folder*/

                        if (!("DashboardWidget.Definition.commanddefinition.txt" == manifestResourceNames[index]))
                        {
                            /*Read the file as stream in Memory
                             Stream objStream - It holds the current file*/
                            Stream objStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(manifestResourceNames[index]);
                            // The first 30 characters of the resource name are dropped as the
                            // namespace prefix; the rest is split on dots, so a name like
                            // "a.b.c.d" gives folders from every part but the last two, then a
                            // file named from parts 1 and 2.
                            string[] splitedPathName = manifestResourceNames[index].Substring(30).Split('.'); /*To Retrieve file path from the embedded resource string*/


                            /*Check whether the embedded resource path has project folder*/
                            if (splitedPathName.Length > 2)
                            {
                                path.Append(DirectoryConst.TempDirectory);
                                // Each folder part is appended with no separator, so only a single
                                // folder level is produced correctly.
                                for (int count = 0; count < splitedPathName.Length - 2; count++)
                                {
                                    path.Append(splitedPathName[count]);
                                    if (!Directory.Exists(path.ToString()))
                                    {
                                        Directory.CreateDirectory(path.ToString());
                                    }
                                }
                                // Parts 1 and 2 are used as the file name and extension, so this
                                // is correct only for a resource with exactly one folder part.
                                path.AppendFormat(@"\{0}.{1}", splitedPathName[1], splitedPathName[2]);
                            }
                            else
                            {
                                path.Append(DirectoryConst.TempDirectory + manifestResourceNames[index].Substring(30));
                            }

                            /*FileName of the current file*/
                            if (Path.GetFileName(path.ToString()).Equals("widgetconfig.json"))
                            {
                                byte[] widgetJSON = new byte[objStream.Length];
                                // The stream is read with one Read call and decoded as ASCII, so
                                // any non-ASCII characters in the template are not kept.
                                objStream.Position = 0;
                                objStream.Read(widgetJSON, 0, (int)objStream.Length);
                                string jsonString = System.Text.Encoding.ASCII.GetString(widgetJSON);

                                /*Replacing the guid and widgetName properties in the JSON file*/
                                JObject jsonContents = JObject.Parse(jsonString);
                                // The fresh guid, both names and the executing assembly version
                                // are written over the template values.
                                jsonContents["guid"] = guid.ToString();
                                jsonContents["widgetName"] = widgetName;
                                jsonContents["displayName"] = widgetDisplayName;
                                jsonContents["version"] = (Assembly.GetExecutingAssembly().GetName().Version).ToString();
                                File.WriteAllText(path.ToString(), jsonContents.ToString());
                            }
                            else if (Path.GetFileName(path.ToString()).Equals("sourcefile.js"))
                            {
                                /*Regex Patttern to replace guid and name*/
                                string guidPattern = "guid: ([\"]).*([\"])";
                                string widgetPattern = "widgetName: ([\"]).*([\"])";

                                /*Read the file as stream in Memory
                                 Stream objStream - It holds the current file*/
                                byte[] readJSONString = new byte[objStream.Length];
                                objStream.Position = 0;
                                objStream.Read(readJSONString, 0, (int)objStream.Length);
                                string jsContent = System.Text.Encoding.ASCII.GetString(readJSONString);

                                /*Replacing the guid and widgetName properties in the JS file*/
                                Regex regex = new Regex(guidPattern);
                                // The replacement text has no space after the colon, unlike the
                                // pattern, and ".*" is greedy, so everything up to the last quote
                                // on the line is replaced.
                                jsContent = regex.Replace(jsContent, "guid:\"" + guid.ToString() + "\"");
                                regex = new Regex(widgetPattern);
                                jsContent = regex.Replace(jsContent, "widgetName:\"" + widgetName + "\"");
                                File.WriteAllText(path.ToString(), jsContent);
                            }
                            else
                            {
                                /*Create New File in the applicationdata path*/
                                FileStream objfilestream = new FileStream(path.ToString(), FileMode.CreateNew);
                                // Copied byte by byte for the full stream length.
                                for (int count = 0; count < objStream.Length; count++)
                                {
                                    objfilestream.WriteByte((byte)objStream.ReadByte()); /*write bytes into the newly created file*/
                                }
                                objfilestream.Close();
                            }
                        }
                    }
                    string destFilePath = parentDirectory + widgetDisplayName;
                    Directory.CreateDirectory(destFilePath); /*Create a folder in the target directory*/

                    /*Rename the sample icon after the widget name*/
                    File.Move(iconDirectory + "SampleWidget.PNG", iconDirectory + widgetName + ".PNG");
                    File.Delete(iconDirectory + "SampleWidget.PNG");

                    // isInitial is true, so a top-level "output" folder in the temp area is not
                    // copied.
                    DirectoryConst.CopyDirectory(DirectoryConst.TempDirectory, destFilePath,true,true);
                    
                    Console.WriteLine("\nWidget created successfully in " + destFilePath + "\n");
                    DirectoryConst.DeleteTempDirectory();
                    WidgetUtility.Main(null);                    
                }
                else
                {
                    WidgetUtility.ApplyErrorForeground(); /*To change the foreground color to red*/
                    Console.WriteLine("Invalid command.");
                    WidgetUtility.RemoveErrorForeground(); /*To remove the applied color*/
                }
            }
            catch (Exception)
            {
                WidgetUtility.ApplyErrorForeground();
                Console.WriteLine("\nInvalid path.\n");
                WidgetUtility.RemoveErrorForeground();
                WidgetUtility.Main(null);
            }
        }

        /// <summary>
        /// Validates widget config json and package the widget as sycw file
        /// </summary>
        /// <param name="splitedCommand">Command which is splited by space</param>
        /// <param name="parentDirectory">Widget's required parent directory path</param>
        internal static void PackWidget(string[] splitedCommand, string parentDirectory)
        {
            string widgetDisplayName = Path.GetFileName(string.Join(" ", splitedCommand.Skip(1).ToArray()));
            // Archives go into the widget's own output folder, which is created if it is missing.
            string widgetPath = parentDirectory + widgetDisplayName + @"\output\";
            string widgetConfig = string.Empty;
            try
            {
                if (!Directory.Exists(widgetPath))
                {
                    Directory.CreateDirectory(widgetPath);
                }
                if (File.Exists(parentDirectory + widgetDisplayName + @"\widgetconfig.json"))
                {
                    /*Reads entire widget config json file*/
                    using (StreamReader streamReader = new StreamReader(parentDirectory + widgetDisplayName + @"\widgetconfig.json"))
                    {
                        widgetConfig = streamReader.ReadToEnd();
                    }
                    JObject jsonContents = JObject.Parse(widgetConfig);
                    string widgetName = jsonContents["widgetName"].ToString();

                    // An earlier archive with the same name is removed because CreateFromDirectory
                    // throws if the file exists.
                    if (File.Exists(widgetPath + widgetName + ".sycw"))
                    {
                        File.Delete(widgetPath + widgetName + ".sycw");
                    }
                    // The output folder is left out of the staged copy, so the archive never
                    // contains itself or earlier packages.
                    DirectoryConst.CopyDirectory(parentDirectory + widgetDisplayName + @"\", DirectoryConst.TempDirectory, true, true);

                    /*Creates the widget as ".SYCW" file*/
                    System.IO.Compression.ZipFile.CreateFromDirectory(DirectoryConst.TempDirectory, widgetPath + widgetName + ".sycw");

                    Console.WriteLine("\nWidget packed successfully in " + widgetPath + "\n");
                    DirectoryConst.DeleteTempDirectory();
                    WidgetUtility.Main(null);
                }
                else
                {
                    WidgetUtility.ApplyErrorForeground(); /*To change the foreground color to red*/
                    Console.WriteLine("\nPlease execute the command using the root path of the widget.");
                    WidgetUtility.RemoveErrorForeground(); /*To remove the applied color*/
                    WidgetUtility.Main(null);
                }
            }
            catch (Exception)
            {
                WidgetUtility.ApplyErrorForeground();
                Console.WriteLine("\nInvalid path.\n");
                WidgetUtility.RemoveErrorForeground();
                WidgetUtility.Main(null);
            }
        }
    }
}
