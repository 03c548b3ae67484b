/*
 * Configures a dashboard web project that Visual Studio has just generated from a template, for
 * ASP.NET Core, MVC or Web Forms. Visual Studio calls RunStarted first, which records the
 * destination folder, the automation object and the user's selection, then ShouldAddProjectItem
 * for each template item, then ProjectFinishedGenerating, which stores the project in a static
 * field that RunFinished depends on. RunFinished branches on the target platform: it copies theme,
 * font and script assets or adds packages, assembly references and Web.config entries. It then
 * calls ModifyLayoutandIndexFile to fill placeholder markers in the layout and index pages, using
 * text built by GetLayoutScriptEntries. Finally, AddFeatures or RemoveUnwantedFindStrings applies
 * or strips feature-specific snippets. Data passes between these steps through instance fields,
 * static fields such as customMessage and assemblies, and settings held on ProjectConfigurator and
 * TargetProjectConfigurations.
 */
#region using directives

using System;
using System.Collections.Generic;

using System.IO;
using System.Linq;

using System.Xml.Linq;

using EnvDTE;
using System.Text.RegularExpressions;
using EnvDTE80;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;

using Microsoft.VisualStudio.TemplateWizard;
using System.Windows;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Threading;
using VSLangProj;
using Syncfusion.VSExtension.Logger;
using log4net;


#endregion
using WebProjectWizardBase;

namespace DashboardProjectTemplate
{
    /// <summary>
    /// Instance fields carry paths and flags from one wizard step to the next, while the static
    /// fields are shared by every instance and keep their values until something resets them.
    /// </summary>
    internal class IWizardImplementation : IWizard
    {
        #region variables declaration
        /// <summary>
        /// Project name taken from the $safeprojectname$ replacement in RunStarted.
        /// </summary>
        public string prjName = string.Empty;
        private string _targetFramework;
        /// <summary>
        /// Destination directory from $destinationdirectory$; the layout, index and controller
        /// paths are all built under it.
        /// </summary>
        private string _projectPath;
        CommonObjects _commonobjects = new CommonObjects();
        /// <summary>
        /// Visual Studio automation object; used for status bar messages and for finding Web.config
        /// items in the solution.
        /// </summary>
        public DTE2 _appObject;
        /// <summary>
        /// Set by ProjectFinishedGenerating and dereferenced throughout RunFinished, so it must be
        /// set before RunFinished runs.
        /// </summary>
        public static Project wizardproject;
        /// <summary>
        /// Service provider built from the automation object in RunStarted and handed to the NuGet
        /// package installation step.
        /// </summary>
        private ServiceProvider _nugetServices;
        /// <summary>
        /// Result of ProjectConfigurator.GetSelectedProducts; the value "CloseApp" means the run is
        /// cancelled, which makes ShouldAddProjectItem and RunFinished abort.
        /// </summary>
        public static string customMessage;
        /// <summary>
        /// Filled through ref parameters by GetScriptFilesList; missing script names are also
        /// excluded when GetLayoutScriptEntries builds layout references.
        /// </summary>
        List<string> _scriptFiles = new List<string>();
        List<string> _missingScripts = new List<string>();
        List<string> deskProductList = new List<string>();
        public static string[] products;
        /// <summary>
        /// 1 when the target language is C#, 2 otherwise; AddFeatures compares it with each
        /// snippet's "language" attribute.
        /// </summary>
        private int _languageID;
        /// <summary>
        /// Both flags start true, so work proceeds unless a MissingPackages dialog reports that the
        /// user chose not to continue.
        /// </summary>
        private bool _isMissingScriptsProceed = true;
        private bool _isMissingAssembliesProceed = true;
        /// <summary>
        /// Folder named "assets" under the build's installed location, holding the themes, fonts
        /// and scripts copied into local-asset projects.
        /// </summary>
        public string assetsPath;
        /// <summary>
        /// Parsed template data holding the References, assemblies and script lists used by
        /// RunFinished.
        /// </summary>
        private XElement xElement;
        private int _countMissingScriptFiles;
        public static string DeskTheme;
        /// <summary>
        /// Helper that does the copying, script listing, reference and package work, and
        /// find-and-replace edits.
        /// </summary>
        private ProjectWizardBase _projectWizardBase = new ProjectWizardBase();
        public ObservableCollection<WebProjectWizardBase.Product> ProductDetails { get; set; }
        /// <summary>
        /// MVC version chosen in the configurator; passed as text to the package installation step.
        /// </summary>
        private MVCProjectVersions _projectMVCVersion;
        /// <summary>
        /// Set in RunStarted from the configurator's flags; Bower takes precedence over CDN, and
        /// the installed location is used when neither is set.
        /// </summary>
        private AssetsFrom _assetsFrom;
        private ProjectVSVersion _targetVisualStudio;
        /// <summary>
        /// Folder of XML resources next to the wizard assembly; ProjectConfigurations.xml and the
        /// locale file are read from here, so RunFinished sets it before anything reads it.
        /// </summary>
        public string resourcePath;
        /// <summary>
        /// VSProject view of wizardproject, used only to add assembly references.
        /// </summary>
        VSProject project;
        /// <summary>
        /// Sets the theme entries
        /// </summary>
        public string layoutThemesEntries;
        /// <summary>
        /// Sets the jquery entries
        /// </summary>
        public string layoutJqueryEntries;
        /// <summary>
        /// Sets the script entries
        /// </summary>
        public string layoutFileEntries;
        public static DTE2 websiteDte;
        /// <summary>
        /// Static list of assembly names to reference; RunFinished clears it after Web.config is
        /// written so the next run starts empty.
        /// </summary>
        public static List<string> assemblies = new List<string>();
        string viewConfigPath;
        /// <summary>
        /// The layout, index and controller paths are set by ModifyLayoutandIndexFile and then
        /// passed to AddFeatures or RemoveUnwantedFindStrings, so that method must run first.
        /// </summary>
        public string layoutFileContents;
        public string layoutFilePath;
        public string indexFileContents;
        public string indexFilePath;
        public string controllerFilePath;
        /// <summary>
        /// Included, platform-matching reference names that were not added to assemblies, each
        /// listed once; they are shown to the user before references are added.
        /// </summary>
        public List<string> missingAssemblies = new List<string>();

        /// <summary>
        /// Possible sources for the script and style assets referenced by the generated pages.
        /// </summary>
        public enum AssetsFrom
        {
            InstalledLocation,
            Bower,
            CDNLink
        }
        #endregion
        #region VS wizard methods

        /// <summary>
        /// Called before opening any item that has the OpenInEditor attribute.
        /// </summary>
        public void BeforeOpeningFile(ProjectItem projectItem)
        {
        }

        /// <summary>
        /// Only called when the whole project is finisehd; not called for individual project items.
        /// </summary>
        public void ProjectFinishedGenerating(Project project)
        {
            // A null project is ignored, so wizardproject keeps whatever value it already had.
            if (project == null) return;
            wizardproject = project;
        }

        /// <summary>
        /// Called after a project item is generated. This will not get called for the project item that was generated in the RunStarted
        /// </summary>
        public void ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
        }
        /// <summary>
        /// This code is run after all the AddWebReference, AddCustomReference, AddProjecReference, and AddFile methods are run. 
        /// (A common strategy is to complete most of the customizations in the RunFinished method body, so you'll want to add in your code.
        /// </summary>
        public void RunFinished()
        {

            // A cancelled selection throws WizardBackoutException, which tells Visual Studio to
            // back out the project it created.
            if (customMessage.Equals("CloseApp"))
            {
                throw new WizardBackoutException();
            }
            try
            {
                // Built here because ModifyLayoutandIndexFile and AddFeatures read files from this
                // folder later in the same run.
                resourcePath = _projectWizardBase.assemblyPath + "\\Resources\\XmlFiles\\";
                _targetVisualStudio = IWizardImplementationRoot._vsVersion;
                string projPath = Path.GetDirectoryName(wizardproject.FullName);
                string heading = "Syncfusion VS Extensions: " + wizardproject.Name + ", ";
                assetsPath = _projectWizardBase.GetBuildInstalledLocation() + "assets";
                xElement = XElement.Parse(MainWindowViewModel._tempXMLData);
                // For example, "Csharp" gives 1, and any other language, VB included, gives 2.
                _languageID = ProjectConfigurator.targetLanguage == MVCProjectLanguage.Csharp.ToString() ? 1 : 2;
                if (IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.AspNetCore.ToString()))
                {
                    // Only locally sourced assets need their files checked and copied; Bower and
                    // CDN sources are only referenced by path in the layout.
                    if (ProjectConfigurator.assetsFromlocal)
                    {
                        _projectWizardBase.GetScriptFilesList(xElement, IWizardImplementationRoot.targetPlatform, _targetVisualStudio, ref _scriptFiles, ref _missingScripts);
                        _countMissingScriptFiles = _missingScripts.Count;
                        if (_missingScripts.Count != 0)
                        {
                            // Lists the missing script files; the user's answer decides whether
                            // the copy step below runs.
                            MissingPackages window = new MissingPackages(_missingScripts, 2);
                            _isMissingScriptsProceed = window.IsProceed;
                        }
                    }
                    // The project is saved before copying, and copying happens only if both the
                    // package check and the script check allowed it.
                    if (IWizardImplementationRoot._isMissingPackagesProceed && _isMissingScriptsProceed && ProjectConfigurator.assetsFromlocal)
                    {
                        wizardproject.Save("");
                        _appObject.StatusBar.Text = heading + "Adding Syncfusion styles to the project ...";
                        // These targets match the ~/css/ejdashboard/ paths that
                        // GetLayoutScriptEntries writes into the layout for ASP.NET Core.
                        _projectWizardBase.ProcessCopy(assetsPath + "\\themes", projPath + "\\wwwroot\\css\\ejdashboard", false);
                        _projectWizardBase.ProcessCopy(assetsPath + "\\fonts", projPath + "\\wwwroot\\css\\fonts", false);
                        _projectWizardBase.AddScriptFiles(_scriptFiles, "Common", _appObject, wizardproject, projPath, assetsPath, heading, PlatFormName.ASPNETCore, _targetVisualStudio, false);

                    }
                    // Runs whether or not the assets were copied, so the placeholder markers are
                    // always replaced.
                    ModifyLayoutandIndexFile();
                    // A null feature list means no features were chosen, so the find strings are
                    // stripped instead of being filled.
                    if (ProjectConfigurator.selctedFeatures != null)
                    {
                        AddFeatures(MainWindowViewModel.featureDocument, _languageID, indexFilePath, controllerFilePath);
                    }
                    else
                    {
                        _projectWizardBase.RemoveUnwantedFindStrings(MainWindowViewModel.featureDocument, indexFilePath, controllerFilePath); //to remove unwanted find strings if feature are not selected
                    }
                    // JSON package entries are added only when the target is Visual Studio 2017.
                    if (_targetVisualStudio.Equals(ProjectVSVersion.VisualStudio2017))
                    {
                        _projectWizardBase.AddASPNETCorePackageEntries(wizardproject, _appObject, IWizardImplementationRoot.nugetdetail, _targetVisualStudio, IWizardImplementationRoot.templatePath, wizardproject.Name); //add json file entries
                    }
                }
                // MVC and Web Forms share this branch; the packages are installed before the
                // references and Web.config are edited.
                if (IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) || IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNET.ToString()))
                {
                    _projectWizardBase.NugetPackagesInstallation(wizardproject, _projectMVCVersion.ToString(), _nugetServices, false, _appObject, IWizardImplementationRoot.targetPlatform.ToString(), IWizardImplementationRoot._targetFrameworkversion, _projectPath); // Install the required MVC and other packages
                    if (IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()))
                    {
                        // MVC projects also have a Views/Web.config, whose package version entry
                        // is updated separately.
                        ProjectItem m_objViewConfig = _appObject.Solution.FindProjectItem("Views/Web.config");
                        viewConfigPath = m_objViewConfig.Properties.Item("FullPath").Value.ToString();
                        _projectWizardBase.ReplacePackageVersion(_appObject, "Microsoft.AspNet.Mvc", viewConfigPath);
                    }
                    List<XElement> references = xElement.Elements("References").Elements("Reference").ToList();
                    foreach (XElement reference in references)
                    {
                        string assemblyname = reference.Value.Split(',')[0];
                        string version = reference.Value.Split(',')[1].Split('=')[1];
                        // Expected DLL location: <installed location>\Precompiled
                        // Assemblies\<name>\<framework version>\<name>.dll.
                        string assemblyLocation = Path.Combine(_projectWizardBase.GetBuildInstalledLocation(), "Precompiled Assemblies", assemblyname, IWizardImplementationRoot._targetFrameworkversion.ToString(), assemblyname + ".dll");
                        // If the ChangeConnectionString feature is not selected, only references
                        // whose IsConnectionString attribute is "false" are included; if it is
                        // selected, every reference is included.
                        bool includeReference = (ProjectConfigurator.selctedFeatures == null || !ProjectConfigurator.selctedFeatures.Contains("ChangeConnectionString")) ? ((reference.Attribute("IsConnectionString").Value.ToLower() == "false") ? true : false) : true;
                        // A name is queued only when its DLL exists, it is not yet queued, it is
                        // included, and its Platform attribute matches the target platform
                        // (compared case-insensitively).
                        if (File.Exists(assemblyLocation) == true && !assemblies.Contains(assemblyname) && includeReference == true && reference.Attribute("Platform").Value.ToLower().Equals(IWizardImplementationRoot.targetPlatform.ToLower()))
                            assemblies.Add(assemblyname);
                        else if (!missingAssemblies.Contains(assemblyname) && includeReference == true && reference.Attribute("Platform").Value.ToLower().Equals(IWizardImplementationRoot.targetPlatform.ToLower()))
                        {
                            missingAssemblies.Add(assemblyname);
                        }
                    }
                    if (missingAssemblies.Count > 0)
                    {
                        MissingPackages window = new MissingPackages(missingAssemblies, 3);
                        _isMissingAssembliesProceed = window.IsProceed;
                    }

                    // If the user declines to continue without the missing assemblies, the else
                    // branch only strips the layout markers.
                    if (_isMissingAssembliesProceed)
                    {
                        // Inside this branch the platform is always MVC or Web Forms, so the first
                        // part is false and references are added only for the EmptyWebForms
                        // project type.
                        if (!IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) && !IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNET.ToString()) || ProjectConfigurator.aspprojectType == ASPProjectTemplate.EmptyWebForms)  // to avoid adding assemblies in web applications and in nuget assemblies are already added
                        {
                            project = wizardproject.Object as VSProject;
                            foreach (string name in assemblies)
                            {
                                _appObject.StatusBar.Text = heading + "Adding assembly " + name + " to the project ...";
                                string assemblyLocation = Path.Combine(_projectWizardBase.GetBuildInstalledLocation(), "Precompiled Assemblies", name, IWizardImplementationRoot._targetFrameworkversion.ToString(), name + ".dll");
                                project.References.Add(assemblyLocation);
                            }

                        }
                        // Opens the root Web.config and creates system.web/compilation/assemblies
                        // if it is absent; if system.web or compilation is missing, the resulting
                        // exception reaches the outer catch.
                        string webconfig1 = _appObject.Solution.FindProjectItem("Web.config").Properties.Item("FullPath").Value.ToString();
                        XElement xElements1 = XElement.Load(webconfig1);
                        XElement assembli = xElements1.Element("system.web").Element("compilation").Element("assemblies");
                        if (assembli == null)
                        {
                            xElements1.Element("system.web").Element("compilation").Add(new XElement("assemblies"));
                            assembli = xElements1.Element("system.web").Element("compilation").Element("assemblies");
                        }
                        // Each <assemblies> element of the template data is merged into the
                        // Web.config node together with the queued assembly names.
                        foreach (XElement assemblyName in xElement.Elements("assemblies").ToList())
                        {
                            _projectWizardBase.Addhandlers(assemblies, assembli, assemblyName, "assembly");
                        }
                        xElements1.Save(webconfig1);
                        // The list is static, so it is cleared here to stop names carrying over
                        // into a later run.
                        assemblies.Clear();
                        if (ProjectConfigurator.assetsFromlocal)
                        {
                            _projectWizardBase.GetScriptFilesList(xElement, IWizardImplementationRoot.targetPlatform, _targetVisualStudio, ref _scriptFiles, ref _missingScripts);
                            _countMissingScriptFiles = _missingScripts.Count;
                            if (_missingScripts.Count != 0)
                            {
                                MissingPackages window = new MissingPackages(_missingScripts, 2);
                                _isMissingScriptsProceed = window.IsProceed;
                            }
                            if (_isMissingScriptsProceed)
                            {
                                _appObject.StatusBar.Text = heading + "Adding Syncfusion styles to the project ...";
                                // Web Forms and MVC keep styles under Content, which matches the
                                // ~/Content/ejdashboard/ paths written into the layout.
                                _projectWizardBase.ProcessCopy(assetsPath + "\\themes", projPath + "\\Content\\ejdashboard", false);
                                _projectWizardBase.ProcessCopy(assetsPath + "\\fonts", projPath + "\\Content\\fonts", false);
                                // Adds the copied Content folder to the project so the new files
                                // appear in it.
                                if (Directory.Exists(_projectPath + "\\Content\\ejdashboard"))
                                    wizardproject.ProjectItems.AddFromDirectory(_projectPath + "\\Content");
                                _projectWizardBase.AddScriptFiles(_scriptFiles, "Common", _appObject, wizardproject, projPath, assetsPath, heading, PlatFormName.ASPNETMVC, _targetVisualStudio, false);
                            }

                        }
                        ModifyLayoutandIndexFile();
                        if (ProjectConfigurator.selctedFeatures != null)
                        {
                            AddFeatures(MainWindowViewModel.featureDocument, _languageID, indexFilePath, controllerFilePath);
                        }
                        else
                        {
                            _projectWizardBase.RemoveUnwantedFindStrings(MainWindowViewModel.featureDocument, indexFilePath, controllerFilePath); //to remove unwanted find strings if feature are not selected
                        }
                    }
                    else
                    {
                        // Same layout choice as ModifyLayoutandIndexFile without the ASP.NET Core
                        // case: MVC with C# uses _Layout.cshtml, MVC with VB uses _Layout.vbhtml,
                        // and Web Forms uses Site.Master if that file exists, otherwise
                        // Site.master.
                        layoutFilePath = IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) && ProjectConfigurator.targetLanguage.ToLower().Equals("csharp") ? Path.Combine(_projectPath, "Views", "Shared", "_Layout.cshtml")
                             : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) && ProjectConfigurator.targetLanguage.ToLower().Equals("vbnet") ? Path.Combine(_projectPath, "Views", "Shared", "_Layout.vbhtml")
                             : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNET.ToString()) && File.Exists(Path.Combine(_projectPath, "Site.Master")) ? Path.Combine(_projectPath, "Site.Master") : Path.Combine(_projectPath, "Site.master");
                        layoutFileContents = File.Exists(layoutFilePath) ? File.ReadAllText(layoutFilePath) : string.Empty; //Read file content of the layout page                  
                        // The markers are removed so that no placeholder comments are left in the
                        // generated layout.
                        layoutFileContents = layoutFileContents.Replace("<!--jqueryScriptReferences-->", string.Empty); //to Remove find strings
                        layoutFileContents = layoutFileContents.Replace("<!--Themesreferences-->", string.Empty);
                        layoutFileContents = layoutFileContents.Replace("<!--scriptreferences-->", string.Empty);
                        File.WriteAllText(layoutFilePath, layoutFileContents);
                    }
                }
                // The shared configuration is reset only after the layout and index pages have
                // used it, so a later run does not inherit these values.
                TargetProjectConfigurations.Project = null;
                TargetProjectConfigurations.SelectedTheme = string.Empty;
                TargetProjectConfigurations.ServiceURL = string.Empty;
                TargetProjectConfigurations.DashboardPath = string.Empty;
                wizardproject.Save("");
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the project stays in place even if a step
                // fails partway.
                SyncfusionLogger.Logger(ProjectConfig.solutionPath, ex, LogManager.GetLogger(typeof(MainWindowViewModel)), IWizardImplementationRoot.log4netConfigPath, ProjectConfig.projectName);

            }
        }
        /// <summary>
        /// Chooses the layout, index and controller files for the platform and language, then fills
        /// their markers from the configuration and from GetLayoutScriptEntries. It sets the file
        /// paths that RunFinished then passes to AddFeatures, and any exception is logged.
        /// </summary>
        public void ModifyLayoutandIndexFile()
        {
            try
            {
                // Modify Layout page
                layoutFilePath = IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.AspNetCore.ToString()) ? Path.Combine(_projectPath, "Views", "Shared", "_Layout.cshtml")
                             : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) && ProjectConfigurator.targetLanguage.ToLower().Equals("csharp") ? Path.Combine(_projectPath, "Views", "Shared", "_Layout.cshtml")
                             : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) && ProjectConfigurator.targetLanguage.ToLower().Equals("vbnet") ? Path.Combine(_projectPath, "Views", "Shared", "_Layout.vbhtml")
                             : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNET.ToString()) && File.Exists(Path.Combine(_projectPath, "Site.Master")) ? Path.Combine(_projectPath, "Site.Master") : Path.Combine(_projectPath, "Site.master");
                layoutFileContents = File.Exists(layoutFilePath) ? File.ReadAllText(layoutFilePath) : string.Empty; //Read file content of the layout page
                // Returns the script entries and outputs the theme and jQuery entries, one string
                // for each of the three layout markers.
                layoutFileEntries = this.GetLayoutScriptEntries(resourcePath + "ProjectConfigurations.xml", out layoutThemesEntries, out layoutJqueryEntries);
                layoutFileContents = layoutFileContents.Replace("<!--jqueryScriptReferences-->", layoutJqueryEntries);
                layoutFileContents = layoutFileContents.Replace("<!--Themesreferences-->", layoutThemesEntries);
                layoutFileContents = layoutFileContents.Replace("<!--scriptreferences-->", layoutFileEntries);
                // This edits the file on disk, but the in-memory contents read earlier are written
                // back below. So the same replacement is also applied to those contents.
                _projectWizardBase.FindAndReplace(layoutFilePath, "$DeskTheme$", "default-theme", true);
                layoutFileContents = layoutFileContents.Replace("$DeskTheme$", "default-theme");
                //to remove blank lines
                layoutFileContents = Regex.Replace(layoutFileContents, @"^(?:[\t ]*(?:\r?\n|\r))+", string.Empty, RegexOptions.Multiline);
                _projectWizardBase.RemoveWhitespace(layoutFileContents);
                File.WriteAllText(layoutFilePath, layoutFileContents);
                // The index page is Views/Home/Index.cshtml for ASP.NET Core and for MVC with C#,
                // Index.vbhtml for MVC with VB, and Default.aspx otherwise.
                indexFilePath = IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.AspNetCore.ToString()) ? Path.Combine(_projectPath, "Views", "Home", "Index.cshtml")
                             : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) && ProjectConfigurator.targetLanguage.ToLower().Equals("csharp") ? Path.Combine(_projectPath, "Views", "Home", "Index.cshtml")
                             : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) && ProjectConfigurator.targetLanguage.ToLower().Equals("vbnet") ? Path.Combine(_projectPath, "Views", "Home", "Index.vbhtml") : Path.Combine(_projectPath, "Default.aspx");
                // The controller file is HomeController.cs or HomeController.vb for ASP.NET Core
                // and MVC; for Web Forms it is the Default.aspx code-behind in the target
                // language.
                controllerFilePath = IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.AspNetCore.ToString()) ? Path.Combine(_projectPath, "Controllers", "HomeController.cs")
                             : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) && ProjectConfigurator.targetLanguage.ToLower().Equals("csharp") ? Path.Combine(_projectPath, "Controllers", "HomeController.cs")
                             : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) && ProjectConfigurator.targetLanguage.ToLower().Equals("vbnet") ? Path.Combine(_projectPath, "Controllers", "HomeController.vb")
                             : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNET.ToString()) && ProjectConfigurator.targetLanguage.ToLower().Equals("csharp") ? Path.Combine(_projectPath, "Default.aspx.cs") : Path.Combine(_projectPath, "Default.aspx.vb");
                indexFileContents = File.Exists(indexFilePath) ? File.ReadAllText(indexFilePath) : string.Empty;
                indexFileContents = indexFileContents.Replace("<!--serviceURL-->", TargetProjectConfigurations.ServiceURL);
                // For MVC with C# and a local path, the path is wrapped as a verbatim literal so
                // backslashes are not escapes: C:\dash\sample becomes @"C:\dash\sample". Other MVC
                // cases get plain quotes, and other platforms insert the path unchanged.
                TargetProjectConfigurations.DashboardPath = IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) && ProjectConfigurator.targetLanguage.ToLower().Equals("csharp") && !TargetProjectConfigurations.DashboardPath.Contains("https://") && !TargetProjectConfigurations.DashboardPath.Contains("http://") ? '@' + "\"" + TargetProjectConfigurations.DashboardPath + '"'
                : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) ? '"' + TargetProjectConfigurations.DashboardPath + '"' : TargetProjectConfigurations.DashboardPath;
                indexFileContents = indexFileContents.Replace("<!--dashboardPath-->", TargetProjectConfigurations.DashboardPath);
                //to remove blank lines
                indexFileContents = Regex.Replace(indexFileContents, @"^(?:[\t ]*(?:\r?\n|\r))+", string.Empty, RegexOptions.Multiline);
                _projectWizardBase.RemoveWhitespace(indexFileContents);
                File.WriteAllText(indexFilePath, indexFileContents);
            }
            catch (Exception exception)
            {
                SyncfusionLogger.Logger(ProjectConfig.solutionPath, exception, LogManager.GetLogger(typeof(MainWindowViewModel)), IWizardImplementationRoot.log4netConfigPath, ProjectConfig.projectName);

            }
        }
        /// <summary>
        /// Applies the snippets of each selected feature to the index and controller files, then
        /// strips the markers left by features that were not chosen. It needs
        /// ProjectConfigurator.selctedFeatures to be non-null, which RunFinished checks before
        /// calling it.
        /// </summary>
        public void AddFeatures(XDocument featureList, int languageID, string indexFilePath, string controllerFilePath)
        {
            List<XElement> features = new List<XElement>();
            List<XElement> feature = new List<XElement>();
            List<XElement> findreplacestring = new List<XElement>();
            List<XElement> Controllerfindreplacestring = new List<XElement>();
            List<XElement> sampleSetting;
            if (ProjectConfigurator.selctedFeatures.Contains("Localization"))
            {
                string localefile = "Resources.de-DE.xml";
                // The file is copied into the Locale folder.
                File.Copy(resourcePath + localefile, Path.Combine(Path.GetDirectoryName(wizardproject.FullName), "Locale", localefile), true);
                // The copied locale file is added to the project explicitly except for ASP.NET
                // Core and the EmptyWebForms project type.
                if (!ProjectConfigurator.targetPlatform.Equals("aspnetcore") && !IWizardImplementationRoot._aspprojectType.Equals(ASPProjectTemplate.EmptyWebForms))
                    wizardproject.ProjectItems.AddFromFile(Path.Combine(Path.GetDirectoryName(wizardproject.FullName), "Locale", localefile));
            }
            // Feature names are matched case-insensitively against the "name" attribute of each
            // SampleSetting/Feature element.
            foreach (string featureName in ProjectConfigurator.selctedFeatures)
            {
                foreach (XElement settings in featureList.Elements(XName.Get("SampleSetting")).Elements(XName.Get("Feature")).ToList())
                {
                    if (featureName.ToLower().Equals(settings.Attribute(XName.Get("name")).Value.ToLower()))
                    {
                        features.Add(settings);
                    }
                }
            }
            // View children hold the edits for the index page, and Controller children hold the
            // edits for the controller file.
            sampleSetting = features.Elements("View").ToList();
            List<XElement> sampleSettingController = features.Elements("Controller").ToList();

            findreplacestring = sampleSetting.Elements("FindAndReplace").ToList();
            Controllerfindreplacestring = sampleSettingController.Elements("FindAndReplace").ToList();
            // get elements of languageID specified 
            foreach (XElement languagestring in findreplacestring)
            {
                // The attribute is compared as text, so "1" matches C# and "2" matches the other
                // language.
                if (languagestring.Attribute("language").Value.ToString() == languageID.ToString())
                {
                    string replacestring = languagestring.Element("ReplaceString").Value;
                    ProjectWizardBase.FindAndReplace(indexFilePath, languagestring.Attribute("FindString").Value.ToString(), replacestring);
                }
            }
            foreach (XElement languagestring in Controllerfindreplacestring)
            {
                if (languagestring.Attribute("language").Value.ToString() == languageID.ToString())
                {
                    string replacestring = languagestring.Element("ReplaceString").Value;
                    ProjectWizardBase.FindAndReplace(controllerFilePath, languagestring.Attribute("FindString").Value.ToString(), replacestring);
                }
            }
            // Runs after the selected snippets are applied, so only markers from unselected
            // features are left to remove.
            _projectWizardBase.RemoveUnwantedFindStrings(featureList, indexFilePath, controllerFilePath); //to remove unwanted find strings if feature are not selected
        }




        /// <summary>
        /// Used the get Script file entries
        /// </summary>
        /// <returns></returns>
        private string GetLayoutScriptEntries(string ConfigFilePath, out string layoutThemesEntries, out string layoutJqueryEntry)
        {
            try
            {
                /*To configure the script at layout*/
                string layoutFileEntries = string.Empty;
                string jquery = string.Empty;
                string themesEntries = string.Empty;
                string jqueryEntries = string.Empty;
                List<string> themedirectory = new List<string>();

                XDocument document = XDocument.Load(ConfigFilePath);

                // MVC uses every FileName entry; other platforms leave out ej.unobtrusive.min.js.
                var loadData = IWizardImplementationRoot.targetPlatform.ToLower().Equals("aspnetmvc") ? document.Descendants("ScriptFiles").Descendants("FileName").ToList() : document.Descendants("ScriptFiles").Descendants("FileName").Where(x => (x.Attribute(XName.Get("Name")).Value != "ej.unobtrusive.min.js")).ToList();
                string layoutScriptEntry = string.Empty;
                Dictionary<string, string> linkAttributes = new Dictionary<string, string>();
                // For CDN assets, a map from script name to its CDNlink attribute is built, first
                // from loadData and then from the first ScriptFiles element; the first entry for a
                // name wins and missing scripts are skipped.
                if (ProjectConfigurator.assetsFromcdn)
                {
                    foreach (XElement script in loadData)
                    {
                        if (!linkAttributes.ContainsKey(script.Attribute(XName.Get("Name")).Value) && !_missingScripts.Contains(script.Attribute(XName.Get("Name")).Value))
                            linkAttributes.Add(script.Attribute(XName.Get("Name")).Value, script.Attribute(XName.Get("CDNlink")).Value);
                    }
                    foreach (XElement script in document.Descendants("ScriptFiles").First().Descendants(XName.Get("FileName")))
                    {
                        if (!linkAttributes.ContainsKey(script.Attribute(XName.Get("Name")).Value) && !_missingScripts.Contains(script.Attribute(XName.Get("Name")).Value))
                            linkAttributes.Add(script.Attribute(XName.Get("Name")).Value, script.Attribute(XName.Get("CDNlink")).Value);
                    }
                }

                foreach (XElement script in loadData)
                {
                    string scriptName = script.Attribute(XName.Get("Name")).Value;
                    string scriptEntry = string.Empty;
                    if (ProjectConfigurator.assetsFromlocal)
                    {
                        #region Local
                        // Local stylesheets go under ejdashboard, with themed ones in
                        // default-theme/. For example, a themed x.min.css on ASP.NET Core becomes
                        // ~/css/ejdashboard/default-theme/x.min.css. Names starting with "custom"
                        // are skipped.
                        if (scriptName.ToLower().EndsWith(".css") && !scriptName.ToLower().StartsWith("custom") && !_missingScripts.Contains(scriptName))
                        {
                            scriptEntry = script.Attribute(XName.Get("IsTheme")).Value.ToLower().Equals("true") ? "default-theme/" : "";
                            scriptEntry = IWizardImplementationRoot.targetPlatform.ToLower().Equals("aspnetcore") ? "~/css/ejdashboard/" + scriptEntry + scriptName : "~/Content/ejdashboard/" + scriptEntry + scriptName;
                        }
                        else if (!scriptName.ToLower().StartsWith("custom") && !_missingScripts.Contains(scriptName))//for scripts
                        {
                            // On ASP.NET Core, ej.* scripts go to ~/js/ejdashboard/ and other
                            // scripts to ~/js/; on other platforms, ej.* scripts go to
                            // ~/Scripts/ejdashboard/ and other scripts to ~/Scripts/.
                            scriptEntry = scriptName.StartsWith("ej.") && IWizardImplementationRoot.targetPlatform.ToLower().Equals("aspnetcore") ? "~/js/ejdashboard/" + scriptName : !scriptName.StartsWith("ej.") && IWizardImplementationRoot.targetPlatform.ToLower().Equals("aspnetcore") ? "~/js/" + scriptName : !scriptName.StartsWith("ej.") && !IWizardImplementationRoot.targetPlatform.ToLower().Equals("aspnetcore") ? "~/Scripts/" + scriptName : "~/Scripts/ejdashboard/" + scriptName;
                        }
                        #endregion
                    }
                    else if (ProjectConfigurator.assetsFrombower)
                    {
                        #region Bower
                        if (scriptName.ToLower().EndsWith(".css") && !scriptName.ToLower().StartsWith("custom"))
                        {
                            scriptEntry = script.Attribute(XName.Get("IsTheme")).Value.ToLower().Equals("true") ? "default-theme/" : "";
                            // For Bower, ej.widgets.core.min.css is taken from Content/ej/web and
                            // every other stylesheet from Content/ejdashboard/themes.
                            scriptEntry = scriptName.Equals("ej.widgets.core.min.css") ? "~/lib/syncfusion-dashboard-javascript/Content/ej/web/" + scriptEntry + scriptName : "~/lib/syncfusion-dashboard-javascript/Content/ejdashboard/themes/" + scriptEntry + scriptName;
                        }
                        else if (!_missingScripts.Contains(scriptName) && !scriptName.Equals("jquery.easing.1.3.min.js"))
                        {
                            // ej.* scripts map to the package's Scripts/ejdashboard folder, any
                            // jquery* name maps to one fixed jQuery path, and other names use
                            // their first dotted segment as the folder: abc.min.js becomes
                            // ~/lib/abc/abc.min.js.
                            scriptEntry = scriptName.ToLower().StartsWith("ej.") ? "~/lib/syncfusion-dashboard-javascript/Scripts/ejdashboard/" + scriptName :
                                scriptName.ToLower().StartsWith("jquery") ? "~/lib/jquery/dist/jquery.js" : "~/lib/" + scriptName.Split('.')[0] + "/" + scriptName;
                        }
                        if (jquery == string.Empty)
                        {
                            // Only the first name starting with "jquery-" sets this, for example
                            // jquery-1.10.2.min.js gives "1.10.2".
                            jquery = scriptName.ToLower().StartsWith("jquery-") ? scriptName.Split('-')[1].Replace(".min.js", string.Empty) : string.Empty;
                        }
                        #endregion
                    }
                    else if (ProjectConfigurator.assetsFromcdn)
                    {
                        #region CDN
                        // The CDN base depends on the name: ej.*.js files (except unobtrusive) use
                        // a folder named after this wizard assembly's version plus /js/, ej.*.css
                        // files use that version plus /css/, and everything else uses a shared js
                        // folder.
                        scriptEntry = scriptName.ToLower().StartsWith("ej.") && scriptName.ToLower().EndsWith(".js") && !scriptName.ToLower().Contains("ej.unobtrusive.min.js") ? "http://cdn.syncfusion.com/" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "/js/" :
                            scriptName.ToLower().StartsWith("ej.") && scriptName.ToLower().EndsWith(".css") ? "http://cdn.syncfusion.com/" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "/css/" : "http://cdn.syncfusion.com/js/";
                        if (script.Attribute(XName.Get("IsTheme")).Value.ToLower().Equals("true"))
                            scriptEntry = scriptEntry + "default-theme/";
                        if (scriptName.ToLower().EndsWith(".css") && scriptName.ToLower().StartsWith(".custom"))
                            scriptEntry = scriptName.Equals("ej.widgets.core.min.css") ? scriptEntry + '/' + scriptName : scriptEntry + '/' + scriptName;
                        else if (linkAttributes.ContainsKey(scriptName))
                            scriptEntry = scriptEntry + linkAttributes[scriptName] + scriptName;
                        #endregion
                    }
                    // An empty entry means the file was skipped by the rules above, so it adds
                    // nothing to the layout.
                    if (!scriptEntry.Equals(string.Empty))
                    {
                        // Stylesheets become a <link> element built with XElement on ASP.NET Core,
                        // @Styles.Render in MVC, and <%:Styles.Render %> in Web Forms.
                        if (scriptName.ToLower().EndsWith(".css") && !scriptName.ToLower().StartsWith("custom"))
                            layoutScriptEntry = IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.AspNetCore.ToString()) ? new XElement("link",
                                new XAttribute("href", "@Url.Content(\"" + scriptEntry + "\")"), new XAttribute("rel", "stylesheet")).ToString() : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) ? "        @Styles.Render(\"" + scriptEntry + "\") " : "        <%:Styles.Render(\"" + scriptEntry + "\") %>";
                        else if (!scriptName.ToLower().StartsWith("custom"))
                        {
                            layoutScriptEntry = IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.AspNetCore.ToString()) ? new XElement("script",
                                new XAttribute("src", "@Url.Content(\"" + scriptEntry + "\")")).ToString() : IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) ? "        @Scripts.Render(\"" + scriptEntry + "\") " : "        <%:Scripts.Render(\"" + scriptEntry + "\") %>";
                            if (IWizardImplementationRoot.targetPlatform.Equals(TargetPlatform.AspNetCore.ToString()))
                            {
                                // XElement writes an empty script element as self-closing, and
                                // HTML does not treat <script/> as closed, so an explicit closing
                                // tag is used.
                                layoutScriptEntry = layoutScriptEntry.Replace("/>", "></script>");
                            }
                        }
                        // XElement escapes the quotes inside attributes as &quot;, and this
                        // restores them so Razor sees @Url.Content("..."). Each entry goes to the
                        // theme, jQuery or script output on its own line, indented by two tabs.
                        if (scriptName.ToLower().EndsWith(".css") && !scriptName.ToLower().StartsWith("custom"))
                            themesEntries = themesEntries + Environment.NewLine + "\t\t" + layoutScriptEntry.Replace("&quot;", "\"");
                        else if (scriptName.ToLower().StartsWith("jquery-"))
                            jqueryEntries = jqueryEntries + Environment.NewLine + "\t\t" + layoutScriptEntry.Replace("&quot;", "\"");
                        else if (!scriptName.ToLower().StartsWith("custom"))
                            layoutFileEntries = layoutFileEntries + Environment.NewLine + "\t\t" + layoutScriptEntry.Replace("&quot;", "\"");
                    }
                }
                layoutThemesEntries = themesEntries;
                layoutJqueryEntry = jqueryEntries;
                return layoutFileEntries;
            }
            catch (Exception e)
            {
                // On failure the user is shown the message, the error is logged, and empty strings
                // are returned, so the layout markers are simply cleared.
                MessageBox.Show(e.Message);
                SyncfusionLogger.Logger(ProjectConfig.solutionPath, e, LogManager.GetLogger(typeof(MainWindowViewModel)), IWizardImplementationRoot.log4netConfigPath, ProjectConfig.projectName);
                layoutThemesEntries = string.Empty;
                layoutJqueryEntry = string.Empty;
                return string.Empty;
            }
        }
        /// <summary>
        /// This method will be called for every file in the template, and returns true or false 
        /// to specify if the project item be added to the project or not.
        /// </summary>
        public bool ShouldAddProjectItem(string filePath)
        {
            // Every item is kept while the selection is valid; an empty or "CloseApp" message
            // throws WizardCancelledException, which cancels the template run.
            if (customMessage != string.Empty && customMessage.Equals("CloseApp") == false)
            {
                return true;
            }
            else
                throw new WizardCancelledException("Wizard Cancelled Exception thrown");
        }

        /// <summary>
        /// This code is run when the wizard starts, before the project is created
        /// </summary>

        public void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            try
            {
                // The automation object serves both as the COM service provider used for NuGet and
                // as the DTE2 used elsewhere.
                _nugetServices = new ServiceProvider(automationObject as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);
                _appObject = automationObject as DTE2;
                _projectPath = replacementsDictionary["$destinationdirectory$"];
                _targetFramework = IWizardImplementationRoot._targetFramework.ToString();
                // The selected framework is written into the replacements so the template's
                // $targetframeworkversion$ token is substituted with it.
                replacementsDictionary["$targetframeworkversion$"] = _targetFramework;
                prjName = replacementsDictionary["$safeprojectname$"];
                int occurrences = Regex.Matches(_projectPath, prjName).Count;
                ProductDetails = new ObservableCollection<WebProjectWizardBase.Product>();
                _projectMVCVersion = ProjectConfigurator.targetMVCVersion;
                // The asset source is recorded only when the selection was not cancelled.
                customMessage = ProjectConfigurator.GetSelectedProducts();
                if (!customMessage.Equals("CloseApp"))
                {
                    _assetsFrom = ProjectConfigurator.assetsFrombower == true ? AssetsFrom.Bower : ProjectConfigurator.assetsFromcdn == true ? AssetsFrom.CDNLink : AssetsFrom.InstalledLocation;
                }
            }
            catch (Exception Ex)
            {
                // Exceptions are logged and not rethrown, so later steps run with whatever fields
                // were set before the failure.
                SyncfusionLogger.Logger(ProjectConfig.solutionPath, Ex, log4net.LogManager.GetLogger(typeof(MainWindowViewModel)), IWizardImplementationRoot.log4netConfigPath, ProjectConfig.projectName);
            }

        }
        /// <summary>
        /// With index 0 it loads the assembly display name reflection-only and reports whether it
        /// came from the global assembly cache. Otherwise it checks for insatalledPath +
        /// assemblyName + ".dll", so insatalledPath must end with a separator. Any exception, such
        /// as the assembly not being found, gives false.
        /// </summary>
        public bool AssemblyExist(string assemblyName, string assemblyVersion, string insatalledPath, int index, string assembly)
        {
            bool returnValue = false;
            try
            {
                if (index == 0)
                {
                    Assembly assem = System.Reflection.Assembly.ReflectionOnlyLoad(assembly);
                    returnValue = assem.GlobalAssemblyCache;
                }
                else
                {
                    if (File.Exists(insatalledPath + assemblyName + ".dll"))
                        returnValue = true;
                }
            }
            catch
            {
                return false;
            }
            return returnValue;
        }
        #endregion
    }
}
