// Stand-in for the maker's web project wizard base library (WebProjectWizardBase), which cannot be
// had: the steps part 010's wizard calls to set up a generated project, each doing its work for real
// on the files of the project, the SDK folder and the NuGet folder. Visual Studio (the DTE) is the
// host: NuGet installs go through its Package Manager Console.
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml.Linq;

namespace WebProjectWizardBase
{
    public class ProjectWizardBase
    {
        /// <summary>
        /// The bower package that carries the dashboard scripts and styles.
        /// </summary>
        private const string BowerPackage = "syncfusion-dashboard-javascript";

        /// <summary>
        /// The folder of the wizard's assemblies, without a trailing separator.
        /// </summary>
        public string assemblyPath = Path.GetDirectoryName(typeof(ProjectWizardBase).Assembly.Location);

        /// <summary>
        /// True when an ASP.NET Core 2.0 runtime is in the machine's dotnet folder.
        /// </summary>
        public static bool IsDotNetCore20Installed()
        {
            string shared = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "dotnet", "shared", "Microsoft.AspNetCore.All");
            return Directory.Exists(shared) && Directory.GetDirectories(shared).Any(dir => Path.GetFileName(dir).StartsWith("2.0"));
        }

        /// <summary>
        /// The SDK's install folder, as registered under the calling wizard's version; empty when not registered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetBuildInstalledLocation()
        {
            return GetBuildInstalledLocation(Assembly.GetCallingAssembly());
        }

        public void ShowMessage(string message)
        {
            MessageBox.Show(message);
        }

        #region NuGet

        /// <summary>
        /// The configuration's NuGet packages for the core version that are not in the NuGet folder.
        /// </summary>
        public List<string> MissingNuGet(XElement configuration, ASPNETCoreVersion coreVersion)
        {
            return CorePackages(configuration, coreVersion).Where(package => !Directory.Exists(Path.Combine(NuGetFolder(), package.Key.ToLowerInvariant(), package.Value))).Select(package => package.Key).ToList();
        }

        /// <summary>
        /// Name and version of the configuration's NuGet packages for the core version, less the missing ones.
        /// </summary>
        public Dictionary<string, string> GetNuGetDetails(XElement configuration, List<string> missingPackages, ASPNETCoreVersion coreVersion)
        {
            return CorePackages(configuration, coreVersion).Where(package => !missingPackages.Contains(package.Key)).ToDictionary(package => package.Key, package => package.Value);
        }

        /// <summary>
        /// Unpacks the .nupkg files of the SDK's NuGet folder into the NuGet folder.
        /// </summary>
        public void CopySyncfusionNuGetPackages(string projectName, DTE2 dte, string buildInstalledLocation, bool overwrite)
        {
            string source = Path.Combine(buildInstalledLocation, "NuGet Packages");
            if (!Directory.Exists(source))
                return;
            dte.StatusBar.Text = "Syncfusion VS Extensions: " + projectName + ", Copying Syncfusion NuGet packages ...";
            foreach (string packageFile in Directory.GetFiles(source, "*.nupkg"))
            {
                using (ZipArchive archive = ZipFile.OpenRead(packageFile))
                {
                    ZipArchiveEntry nuspec = archive.Entries.First(entry => entry.FullName.EndsWith(".nuspec") && !entry.FullName.Contains("/"));
                    XElement metadata;
                    using (Stream stream = nuspec.Open())
                        metadata = XElement.Load(stream).Elements().First(element => element.Name.LocalName == "metadata");
                    string id = metadata.Elements().First(element => element.Name.LocalName == "id").Value;
                    string version = metadata.Elements().First(element => element.Name.LocalName == "version").Value;
                    string target = Path.Combine(NuGetFolder(), id.ToLowerInvariant(), version.ToLowerInvariant());
                    if (Directory.Exists(target) && !overwrite)
                        continue;
                    Directory.CreateDirectory(target);
                    foreach (ZipArchiveEntry entry in archive.Entries.Where(entry => entry.Name.Length > 0))
                    {
                        string file = Path.Combine(target, entry.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                        entry.ExtractToFile(file, true);
                    }
                    File.Copy(packageFile, Path.Combine(target, (id + "." + version + ".nupkg").ToLowerInvariant()), true);
                }
            }
        }

        /// <summary>
        /// Adds a PackageReference for each package to the project's file, or to the template's
        /// project file beside templatePath when the project is not generated yet.
        /// </summary>
        public void AddASPNETCorePackageEntries(Project project, DTE2 dte, Dictionary<string, string> packages, ProjectVSVersion vsVersion, string templatePath, string projectName)
        {
            string projectFile = project != null ? project.FullName : Directory.GetFiles(Path.GetDirectoryName(templatePath), "*.csproj").FirstOrDefault();
            if (projectFile == null || !File.Exists(projectFile))
                return;
            XDocument document = XDocument.Load(projectFile);
            XNamespace ns = document.Root.Name.Namespace;
            List<XElement> references = document.Root.Elements(ns + "ItemGroup").Elements(ns + "PackageReference").ToList();
            XElement itemGroup = references.Select(reference => reference.Parent).FirstOrDefault();
            if (itemGroup == null)
            {
                itemGroup = new XElement(ns + "ItemGroup");
                document.Root.Add(itemGroup);
            }
            foreach (KeyValuePair<string, string> package in packages)
            {
                if (!references.Any(reference => string.Equals((string)reference.Attribute("Include"), package.Key, StringComparison.OrdinalIgnoreCase)))
                    itemGroup.Add(new XElement(ns + "PackageReference", new XAttribute("Include", package.Key), new XAttribute("Version", package.Value)));
            }
            document.Save(projectFile);
        }

        /// <summary>
        /// Installs the configuration's packages for the platform and MVC version through the
        /// Package Manager Console of Visual Studio.
        /// </summary>
        public void NugetPackagesInstallation(Project project, string mvcVersion, ServiceProvider services, bool fromSampleCreator, DTE2 dte, string platform, ProjectFrameworkVersions framework, string projectPath)
        {
            XElement configuration = XElement.Load(Path.Combine(assemblyPath, "Resources", "XmlFiles", "ProjectConfigurations.xml"));
            foreach (XElement package in configuration.Elements("NuGetPackages").Elements("Package"))
            {
                if (!string.Equals((string)package.Attribute("Platform"), platform, StringComparison.OrdinalIgnoreCase))
                    continue;
                if (package.Attribute("MVCVersion") != null && !package.Attribute("MVCVersion").Value.Split(' ').Contains(mvcVersion))
                    continue;
                dte.StatusBar.Text = "Syncfusion VS Extensions: " + project.Name + ", Installing NuGet package " + package.Attribute("Name").Value + " ...";
                dte.ExecuteCommand("View.PackageManagerConsole", "Install-Package " + package.Attribute("Name").Value + " -Version " + package.Attribute("Version").Value + " -ProjectName \"" + project.Name + "\"");
            }
        }

        /// <summary>
        /// Writes the version of the package installed in the project (its packages.config, beside
        /// the Views folder) into the assembly references of the Views' Web.config.
        /// </summary>
        public void ReplacePackageVersion(DTE2 dte, string packageName, string viewConfigPath)
        {
            string packagesConfig = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(viewConfigPath)), "packages.config");
            if (!File.Exists(packagesConfig))
                return;
            XElement package = XElement.Load(packagesConfig).Elements("package").FirstOrDefault(element => (string)element.Attribute("id") == packageName);
            if (package == null)
                return;
            string[] parts = package.Attribute("version").Value.Split('.');
            string version = string.Join(".", parts.Concat(Enumerable.Repeat("0", 4)).Take(4));
            // The MVC package installs the System.Web.Mvc assembly; other packages share their assembly's name.
            string assemblyName = packageName == "Microsoft.AspNet.Mvc" ? "System.Web.Mvc" : packageName;
            string contents = File.ReadAllText(viewConfigPath);
            File.WriteAllText(viewConfigPath, Regex.Replace(contents, "(" + Regex.Escape(assemblyName) + @",\s*Version=)[0-9.]+", "${1}" + version));
        }

        private static IEnumerable<KeyValuePair<string, string>> CorePackages(XElement configuration, ASPNETCoreVersion coreVersion)
        {
            return configuration.Elements("NuGetPackages").Elements("Package")
                .Where(package => package.Attribute("CoreVersion") != null && package.Attribute("CoreVersion").Value.Split(' ').Contains(coreVersion.ToString()))
                .Select(package => new KeyValuePair<string, string>(package.Attribute("Name").Value, package.Attribute("Version").Value));
        }

        /// <summary>
        /// The NuGet global packages folder: NUGET_PACKAGES, else .nuget\packages in the user's folder.
        /// </summary>
        private static string NuGetFolder()
        {
            string folder = Environment.GetEnvironmentVariable("NUGET_PACKAGES");
            return !string.IsNullOrEmpty(folder) ? folder : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nuget", "packages");
        }

        #endregion

        #region Bower

        /// <summary>
        /// Adds the dashboard package to the dependencies of bower.json.
        /// </summary>
        public void AddBowerEntry(string bowerJsonFilePath)
        {
            if (!File.Exists(bowerJsonFilePath))
                return;
            JObject bower = JObject.Parse(File.ReadAllText(bowerJsonFilePath));
            JObject dependencies = bower["dependencies"] as JObject;
            if (dependencies == null)
                bower["dependencies"] = dependencies = new JObject();
            if (dependencies[BowerPackage] == null)
                dependencies[BowerPackage] = "*";
            File.WriteAllText(bowerJsonFilePath, bower.ToString(Formatting.Indented));
        }

        /// <summary>
        /// Removes the dashboard package from the dependencies of bower.json.
        /// </summary>
        public void RemoveBowerEntry(string bowerJsonFilePath)
        {
            if (!File.Exists(bowerJsonFilePath))
                return;
            JObject bower = JObject.Parse(File.ReadAllText(bowerJsonFilePath));
            JObject dependencies = bower["dependencies"] as JObject;
            if (dependencies != null && dependencies.Remove(BowerPackage))
                File.WriteAllText(bowerJsonFilePath, bower.ToString(Formatting.Indented));
        }

        #endregion

        #region Assets

        /// <summary>
        /// Sorts the configuration's script files into those found in the SDK's assets folder and
        /// the missing ones; styles are copied with their themes folder and only checked. The
        /// unobtrusive script is for MVC projects only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetScriptFilesList(XElement configuration, string platform, ProjectVSVersion vsVersion, ref List<string> scriptFiles, ref List<string> missingScripts)
        {
            string assetsPath = Path.Combine(GetBuildInstalledLocation(Assembly.GetCallingAssembly()), "assets");
            foreach (XElement file in configuration.Elements("ScriptFiles").Elements("FileName"))
            {
                string name = file.Attribute("Name").Value;
                if (name.ToLower().StartsWith("custom") || (name == "ej.unobtrusive.min.js" && !platform.Equals("ASPNETMVC", StringComparison.OrdinalIgnoreCase)))
                    continue;
                bool isStyle = name.ToLower().EndsWith(".css");
                string path = isStyle ? Path.Combine(assetsPath, "themes", (string)file.Attribute("IsTheme") == "true" ? "default-theme" : string.Empty, name) : Path.Combine(assetsPath, "scripts", name);
                if (!File.Exists(path))
                {
                    if (!missingScripts.Contains(name))
                        missingScripts.Add(name);
                }
                else if (!isStyle && !scriptFiles.Contains(name))
                    scriptFiles.Add(name);
            }
        }

        /// <summary>
        /// Copies the scripts from the assets folder into the project, ej.* files into an
        /// ejdashboard subfolder, and adds them to the project where it does not pick them up itself.
        /// </summary>
        public void AddScriptFiles(List<string> scriptFiles, string category, DTE2 dte, Project project, string projPath, string assetsPath, string heading, PlatFormName platform, ProjectVSVersion vsVersion, bool fromSampleCreator)
        {
            foreach (string name in scriptFiles)
            {
                dte.StatusBar.Text = heading + "Adding script " + name + " to the project ...";
                string folder = platform == PlatFormName.ASPNETCore ? Path.Combine(projPath, "wwwroot", "js") : Path.Combine(projPath, "Scripts");
                if (name.StartsWith("ej."))
                    folder = Path.Combine(folder, "ejdashboard");
                Directory.CreateDirectory(folder);
                string target = Path.Combine(folder, name);
                File.Copy(Path.Combine(assetsPath, "scripts", name), target, true);
                // ASP.NET Core projects include every file of their folder by themselves.
                if (platform != PlatFormName.ASPNETCore)
                    project.ProjectItems.AddFromFile(target);
            }
        }

        /// <summary>
        /// Copies a folder with all its subfolders, overwriting files that are there.
        /// </summary>
        public void ProcessCopy(string sourceDirectory, string targetDirectory, bool fromSampleCreator)
        {
            if (!Directory.Exists(sourceDirectory))
                return;
            Directory.CreateDirectory(targetDirectory);
            foreach (string directory in Directory.GetDirectories(sourceDirectory, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(Path.Combine(targetDirectory, directory.Substring(sourceDirectory.Length + 1)));
            foreach (string file in Directory.GetFiles(sourceDirectory, "*", SearchOption.AllDirectories))
                File.Copy(file, Path.Combine(targetDirectory, file.Substring(sourceDirectory.Length + 1)), true);
        }

        private static string GetBuildInstalledLocation(Assembly wizard)
        {
            string software = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ProgramFiles(x86)")) ? @"Software\Wow6432Node\" : @"Software\";
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(software + @"Syncfusion\Dashboard Platform SDK\" + wizard.GetName().Version))
            {
                return key == null ? string.Empty : (key.GetValue("") as string ?? string.Empty);
            }
        }

        #endregion

        #region Files

        /// <summary>
        /// Adds to the target element an entry for each listed assembly whose full name the source
        /// element holds, under the given attribute, unless it is there already.
        /// </summary>
        public void Addhandlers(List<string> assemblies, XElement target, XElement source, string attributeName)
        {
            foreach (XElement entry in source.Elements())
            {
                string fullName = (string)entry.Attribute(attributeName);
                if (fullName == null || !assemblies.Contains(fullName.Split(',')[0].Trim()))
                    continue;
                if (!target.Elements().Any(existing => (string)existing.Attribute(attributeName) == fullName))
                    target.Add(new XElement("add", new XAttribute(attributeName, fullName)));
            }
        }

        /// <summary>
        /// Replaces every occurrence of a text in a file.
        /// </summary>
        public static void FindAndReplace(string filePath, string findString, string replaceString)
        {
            if (File.Exists(filePath))
                File.WriteAllText(filePath, File.ReadAllText(filePath).Replace(findString, replaceString));
        }

        /// <summary>
        /// Replaces a text in a file: every occurrence, or only the first.
        /// </summary>
        public void FindAndReplace(string filePath, string findString, string replaceString, bool replaceAll)
        {
            if (replaceAll)
            {
                FindAndReplace(filePath, findString, replaceString);
            }
            else if (File.Exists(filePath))
            {
                string contents = File.ReadAllText(filePath);
                int index = contents.IndexOf(findString, StringComparison.Ordinal);
                if (index >= 0)
                    File.WriteAllText(filePath, contents.Substring(0, index) + replaceString + contents.Substring(index + findString.Length));
            }
        }

        /// <summary>
        /// Removes from the view and the controller the find markers of every feature, left over
        /// where no feature replaced them.
        /// </summary>
        public void RemoveUnwantedFindStrings(XDocument featureDocument, string indexFilePath, string controllerFilePath)
        {
            IEnumerable<XElement> features = featureDocument.Elements("SampleSetting").Elements("Feature");
            foreach (XAttribute find in features.Elements("View").Elements("FindAndReplace").Attributes("FindString"))
                FindAndReplace(indexFilePath, find.Value, string.Empty);
            foreach (XAttribute find in features.Elements("Controller").Elements("FindAndReplace").Attributes("FindString"))
                FindAndReplace(controllerFilePath, find.Value, string.Empty);
        }

        /// <summary>
        /// The text with all white space taken out.
        /// </summary>
        public string RemoveWhitespace(string text)
        {
            return Regex.Replace(text, @"\s+", string.Empty);
        }

        #endregion
    }
}
