/*
 * Runs a Visual Studio template wizard that shows a configuration dialog and then creates the real
 * project from a second template picked from the user's choices. RunStarted reads the template
 * parameters and the host version, shows the dialog, and copies the choices into static fields
 * here, in ProjectConfigurator and in ProjectConfig. RunFinished reads those fields back to build
 * a template file name. For ASP.NET Core it also checks NuGet packages and edits bower.json, then
 * adds the project to the solution. RunStarted must run first, because RunFinished uses the DTE
 * object it stores. The dialog result travels as a string: "CloseApp" or empty backs the wizard
 * out, "Exit" cancels it, and any other value lets creation go on.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;
using EnvDTE80;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using Syncfusion.VSExtension.Logger;
using log4net;
using Microsoft.VisualStudio.Shell;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using WebProjectWizardBase;

namespace DashboardProjectTemplate
{
    public class IWizardImplementationRoot : IWizard
    {
        /// <summary>
        /// Host automation object, stored by RunStarted and used by RunFinished for the solution
        /// and the status bar, so RunStarted must have reached that assignment first.
        /// </summary>
        private DTE2 _dte;
        public static string DeskTheme;
        public static ProjectFrameworkVersions targetFrameworkRoot;
        public static string targetCoreVersion;
        public static string _projectPath;
        public static string _projectName;
        public static string _projectLanguage;
        public static ProjectVSVersion _vsVersion;
        public static string vsVersionNumber;
        public static string _targetFramework;
        private ServiceProvider _nugetServices;
        public static string targetPlatform;
        public static string targetMVCVersion;
        public static string _solutionPath;
        public static ProjectFrameworkVersions _targetFrameworkversion;
        private MVCProjectViewEngine _projectViewEngine;
        private MVCProjectVersions _projectMVCVersion;
        private XElement xElement;
        /// <summary>
        /// Number of packages still missing after the copy attempt in RunFinished; zero skips the
        /// missing-package prompt.
        /// </summary>
        private int _count = 0;
        private CommonObjects _commonobjects = new CommonObjects();
        public static ASPNETCoreVersion _projectCoreVersion;
        public static ASPNETCoreProjectType _coreprojectType;
        public static ASPProjectTemplate _aspprojectType;
        List<string> _missingPackages = new List<string>();
        public static bool _isMissingPackagesProceed = true;
        /// <summary>
        /// Package details built from the template XML; replaced on each ASP.NET Core run that
        /// proceeds past the prompt.
        /// </summary>
        public static Dictionary<string, string> nugetdetail = new Dictionary<string, string>();
        /// <summary>
        /// Set only on the ASP.NET Core path: "Create" when the run proceeds, and "Close" when the
        /// user declines the missing-package prompt, which makes RunFinished cancel. Other
        /// platforms leave whatever value an earlier run stored.
        /// </summary>
        public static string CloseWindowMessage = string.Empty;
        public static string templatePath = string.Empty;
        /// <summary>
        /// Log4net.config is looked up next to this assembly. The CodeBase URI is converted to a
        /// local file path before its folder is taken, which works on every runtime.
        /// </summary>
        public static string log4netConfigPath = Path.Combine(new string[] { Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "Log4net.config" });
        /// <summary>
        /// Dialog result from RunStarted, also saved as the selected products. It stays empty until
        /// RunStarted assigns it, so a run whose RunStarted failed before the dialog backs out in
        /// RunFinished.
        /// </summary>
        private string _customMessageRoot = string.Empty;
        private ProjectWizardBase _projectWizardBase = new ProjectWizardBase();

        /// <summary>
        /// The remaining IWizard callbacks do nothing; all the work happens in RunStarted and
        /// RunFinished.
        /// </summary>
        public void BeforeOpeningFile(EnvDTE.ProjectItem projectItem)
        {
        }

        public void ProjectFinishedGenerating(EnvDTE.Project project)
        {
        }

        public void ProjectItemFinishedGenerating(ProjectItem projectItem)
        { 
        }

        public void RunFinished()
        {
            // Reset before any throw below, so the next wizard run shows the dialog again even
            // when this one backs out or cancels.
            ProjectConfigurator._isProceed = true;
            // The dialog result is checked again here. These throws sit outside the try, so they
            // reach Visual Studio without being logged.
            if (_customMessageRoot.Equals("CloseApp") || string.IsNullOrEmpty(_customMessageRoot))
            {
                throw new WizardBackoutException();
            }
            else
            {
                if (_customMessageRoot.Equals("Exit"))
                {
                    throw new WizardCancelledException();
                }
            }
            try
            {
                var proj = _dte.Solution as EnvDTE80.Solution2;
                var templateName = string.Empty;
                // Folder passed to GetProjectTemplate: MVC uses the language name alone (CSharp or
                // VBNET), ASP.NET prefixes it with Web\, and ASP.NET Core uses Web\ plus the
                // $TemplateLanguage$ parameter instead of the dialog's language.
                var templateFolderPath = targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) ? ProjectConfigurator.targetLanguage : (targetPlatform.Equals(TargetPlatform.ASPNET.ToString()) ? @"Web\" + ProjectConfigurator.targetLanguage : @"Web\" + _projectLanguage);

                // ASP.NET Core names come from the parameterless GetTemplateName, MVC names from
                // TargetProjectTemplate and ASP.NET names from the four-argument overload. An
                // empty name from a failed lookup is still passed to GetProjectTemplate.
                templateName = (targetPlatform.Equals(TargetPlatform.AspNetCore.ToString()) ? (GetTemplateName()) : (targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) ? TargetProjectTemplate() : GetTemplateName(ProjectConfigurator.targetLanguage, _aspprojectType, _targetFrameworkversion, _vsVersion)));
                templatePath = proj.GetProjectTemplate(templateName, templateFolderPath);
                // The XML the dialog's view model left in _tempXMLData is parsed on every
                // platform, though only the ASP.NET Core branch uses it. A parse failure goes to
                // the general catch, where it is logged and rethrown.
                xElement = XElement.Parse(MainWindowViewModel._tempXMLData);

                if (targetPlatform.Equals(TargetPlatform.AspNetCore.ToString()))
                {
                    // bower.json lies beside the chosen template file, so the edits below change
                    // the template before AddFromTemplate creates the project from it.
                    string bowerJsonFilePath = Path.Combine(Path.GetDirectoryName(templatePath), "bower.json");
                    _missingPackages = _projectWizardBase.MissingNuGet(xElement, ProjectConfigurator.coreVersion);
                    // When packages are missing, the Syncfusion packages are copied from the build
                    // install location and the list is computed again. Only packages still missing
                    // after the copy reach the prompt.
                    if (_missingPackages.Count != 0)
                    {
                        _projectWizardBase.CopySyncfusionNuGetPackages(_projectName, _dte, _commonobjects.GetBuildInstalledLocation(), false);
                        _missingPackages.Clear();
                        _missingPackages = _projectWizardBase.MissingNuGet(xElement, ProjectConfigurator.coreVersion);
                    }
                    _count = _missingPackages.Count();
                    _isMissingPackagesProceed = true;
                    if (_count != 0)
                    {
                        // The value 1 equals MissingMessageType.MissingNuGet.
                        var messageType = 1;
                        // The prompt is shown only when packages are still missing. Otherwise
                        // _isMissingPackagesProceed stays true, whatever an earlier run answered.
                        _isMissingPackagesProceed = new MissingPackages(_missingPackages, messageType).IsProceed;
                    }

                    if (_isMissingPackagesProceed)
                    {
                        CloseWindowMessage = "Create";
                        nugetdetail = _projectWizardBase.GetNuGetDetails(xElement, _missingPackages, ProjectConfigurator.coreVersion);

                        // Package entries are written only for VS2017 and VS2019. RunStarted maps
                        // every version string without 10.0, 11.0, 12.0 or 14.0 to
                        // VisualStudio2017.
                        if (_vsVersion.Equals(ProjectVSVersion.VisualStudio2017) || _vsVersion.Equals(ProjectVSVersion.VisualStudio2019))
                        {
                            _projectWizardBase.AddASPNETCorePackageEntries(IWizardImplementation.wizardproject, _dte, nugetdetail, _vsVersion, templatePath, _projectName);
                        }

                        if (ProjectConfigurator.assetsFrombower)
                        {
                            // Without an Internet connection the user chooses whether bower.json gets the
                            // entry anyway (its packages are restored once connected).
                            CustomMessageBox bowerMessage = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? null : new CustomMessageBox(MessageType.SyncfusionBowerInstallWithoutInternet);
                            // Goes on when the network is up (no box is created), or when the user
                            // proceeds and picks Yes.
                            if (bowerMessage == null || (bowerMessage.IsProceed && bowerMessage.selectedButton == MessageBoxButtonType.YesNo_Yes))
                            {
                                _dte.StatusBar.Text = "Syncfusion VS Extesnions: " + _projectName + ", Adding Syncfusion Bower to the project";
                                _projectWizardBase.AddBowerEntry(bowerJsonFilePath);
                            }
                        }
                        // The asset flags come from independent substring tests, so when several
                        // are set, the add above and this removal both run, with the removal last.
                        if (ProjectConfigurator.assetsFromcdn || ProjectConfigurator.assetsFromlocal)
                        {
                            _projectWizardBase.RemoveBowerEntry(bowerJsonFilePath);
                        }
                        // Reached only when the user proceeds past the package prompt.
                        proj.AddFromTemplate(templatePath, _projectPath, _projectName, false);
                    }
                    else
                    {
                        CloseWindowMessage = "Close";
                    }
                }
                else
                {
                    // MVC and ASP.NET skip all package and bower handling.
                    proj.AddFromTemplate(templatePath, _projectPath, _projectName, false);
                }
                // Resets the shared static after every run.
                targetFrameworkRoot = ProjectFrameworkVersions.net20;
                // On the ASP.NET Core path a declined prompt arrives here as "Close" and becomes a
                // cancellation after the static reset above.
                if (CloseWindowMessage != "Close")
                {
                    _dte.StatusBar.Text = "Syncfusion VS Extensions: " + _projectName + ", Syncfusion project has been created successfully.";
                }
                else
                {
                    throw new WizardCancelledException();
                }
            }
            catch (WizardBackoutException)
            {
                // A back-out or cancel reaches Visual Studio unlogged. Any other exception, such as
                // a failed AddFromTemplate, is logged and then rethrown, so the run fails.
                throw new WizardBackoutException();
            }
            catch (WizardCancelledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Logged with the ProjectConfig solution path under the MainWindowViewModel
                // logger, then rethrown with its stack intact.
                SyncfusionLogger.Logger(ProjectConfig.solutionPath, ex, LogManager.GetLogger(typeof(MainWindowViewModel)), log4netConfigPath, _projectName);
                throw;
            }
        }

        /// <summary>
        /// Collects the template parameters and the host version, shows the dialog when allowed,
        /// and stores the choices in statics for RunFinished. Dialog exit results become back-out
        /// or cancel exceptions.
        /// </summary>
        public void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            try
            {
                _nugetServices = new ServiceProvider(automationObject as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);
                // A missing template parameter makes the indexer throw KeyNotFoundException, which
                // the last catch logs.
                _targetFramework = replacementsDictionary["$targetframeworkversion$"];
                targetPlatform = replacementsDictionary["$TargetPlatform$"];
                // Example: "4.5.2" matches the pattern and becomes net451, while "4.6.1", or any
                // other value that matches nothing, falls through to net46.
                _targetFrameworkversion = _targetFramework.Equals("3.5") ? ProjectFrameworkVersions.net35 : (_targetFramework.Equals("4.0") ? ProjectFrameworkVersions.net40 : (_targetFramework.Equals("4.5") ? ProjectFrameworkVersions.net45 : (Regex.IsMatch(_targetFramework, "4.5.[\\d]") ? ProjectFrameworkVersions.net451 : ProjectFrameworkVersions.net46)));
                _projectPath = replacementsDictionary["$destinationdirectory$"];
                _projectName = replacementsDictionary["$safeprojectname$"];
                _projectLanguage = replacementsDictionary["$TemplateLanguage$"];

                _dte = (DTE2)automationObject;
                vsVersionNumber = _dte.Version.ToString();
                // Matched by substring of DTE.Version: "14.0" gives VisualStudio2015, and anything
                // matching none of the tested strings, such as "15.0" or "16.0", gives
                // VisualStudio2017.
                _vsVersion = vsVersionNumber.Contains("10.0") ? ProjectVSVersion.VisualStudio2010 : (vsVersionNumber.Contains("11.0") ? ProjectVSVersion.VisualStudio2012 : (vsVersionNumber.Contains("12.0") ? ProjectVSVersion.VisualStudio2013 : (vsVersionNumber.Contains("14.0") ? ProjectVSVersion.VisualStudio2015 : ProjectVSVersion.VisualStudio2017)));
                _solutionPath = _vsVersion == ProjectVSVersion.VisualStudio2010 ? replacementsDictionary["$destinationdirectory$"] : replacementsDictionary["$solutiondirectory$"];
                WebProjectWizardBase.ProjectConfig.solutionPath = _solutionPath;
                WebProjectWizardBase.ProjectConfig.projectName = _projectName;
                WebProjectWizardBase.ProjectConfig.log4NetConfig = log4netConfigPath;
                // Any platform value other than AspNetCore or ASPNETMVC is recorded as ASPNET,
                // while targetPlatform keeps the raw parameter string.
                WebProjectWizardBase.ProjectConfig.platformName = targetPlatform.Equals(TargetPlatform.AspNetCore.ToString()) ? TargetPlatform.AspNetCore.ToString() : (targetPlatform.Equals(TargetPlatform.ASPNETMVC.ToString()) ? TargetPlatform.ASPNETMVC.ToString() : TargetPlatform.ASPNET.ToString());
                // The dialog's view model reads the framework and Visual Studio version while it
                // is built, so they are handed on before the dialog is created.
                ProjectConfigurator.targerFrameworkVersion = _targetFrameworkversion;
                ProjectConfigurator.targetVisualStudioVersion = _vsVersion;
                // Owned by the IDE's main window, so ShowDialog below blocks over it until the
                // dialog closes.
                var mainPage = new MainWindow
                {
                    Owner = Application.Current.MainWindow
                };
                // While _isProceed is false, the dialog is skipped and the result is forced to
                // "Exit", which cancels the run.
                if (ProjectConfigurator._isProceed)
                {
                    mainPage.ShowDialog();
                    // DashboardPath carries the dialog result: either a sentinel ("CloseApp",
                    // "Exit" or empty) or the selection stored as selectedProducts below.
                    _customMessageRoot = TargetProjectConfigurations.DashboardPath;
                }
                else
                {
                    _customMessageRoot = "Exit";
                }

                if (!_customMessageRoot.Equals("CloseApp") && !string.IsNullOrEmpty(_customMessageRoot) && !_customMessageRoot.Equals("Exit"))
                {
                    _dte.StatusBar.Text = "Syncfusion VS Extensions: " + _projectName + ", Creating Syncfusion project...";
                    targetCoreVersion = TargetProjectConfigurations.SelectedCoreVersion;
                    DeskTheme = TargetProjectConfigurations.SelectedTheme;
                    targetMVCVersion = TargetProjectConfigurations.SelectedMVCVersion;
                    // Substring match: any value without MVC3 or MVC4, including an empty one,
                    // becomes MVC5.
                    _projectMVCVersion = targetMVCVersion.Contains("MVC3") ? MVCProjectVersions.MVC3 : (targetMVCVersion.Contains("MVC4") ? MVCProjectVersions.MVC4 : MVCProjectVersions.MVC5);
                    // Example: "1.1" gives NETCore11, and a value with neither "1.0" nor "1.1"
                    // gives NETCore20. The "1.0" test runs first, so a string containing both
                    // gives NETCore10.
                    _projectCoreVersion = targetCoreVersion.Contains("1.0") ? ASPNETCoreVersion.NETCore10 : (targetCoreVersion.Contains("1.1") ? ASPNETCoreVersion.NETCore11 : ASPNETCoreVersion.NETCore20);
                    // Both project types are derived on every platform from the same text. The
                    // ASP.NET Core name uses the first, and the ASP.NET name uses the second.
                    _coreprojectType = TargetProjectConfigurations.SelectedProjecttype.Contains(".NET Core") ? ASPNETCoreProjectType.NETCore : ASPNETCoreProjectType.NETFramework;
                    _aspprojectType = TargetProjectConfigurations.SelectedProjecttype.Contains("WebSite") ? ASPProjectTemplate.Web : ASPProjectTemplate.WebApplication;
                    ProjectConfigurator.selectedProducts = _customMessageRoot;
                    ProjectConfigurator.deskTheme = DeskTheme;
                    ProjectConfigurator.targetVisualStudioVersion = _vsVersion;
                    _projectViewEngine = (TargetProjectConfigurations.SelectedViewEngine.Contains("Razor") ? MVCProjectViewEngine.Razor : MVCProjectViewEngine.Aspx);
                    ProjectConfigurator.AssetLocation = TargetProjectConfigurations.AssetsFrom;
                    ProjectConfigurator.assetsFrombower = TargetProjectConfigurations.AssetsFrom.Contains("Bower") ? true : false;
                    ProjectConfigurator.assetsFromlocal = TargetProjectConfigurations.AssetsFrom.Contains("Installed Location") ? true : false;
                    ProjectConfigurator.assetsFromcdn = TargetProjectConfigurations.AssetsFrom.Contains("CDN") ? true : false;
                    ProjectConfigurator.coreVersion = _projectCoreVersion;
                    ProjectConfigurator.targetMVCVersion = _projectMVCVersion;
                    ProjectConfigurator.coreprojectType = _coreprojectType;
                    ProjectConfigurator.aspprojectType = _aspprojectType;
                    // The dialog keeps "Visual C#" until a language is picked, and the enum name
                    // after that. Either C# form gives CSharp; any other language becomes VBNET.
                    ProjectConfigurator.targetLanguage = TargetProjectConfigurations.SelectedLanguage.ToLower().Equals("visual c#") || TargetProjectConfigurations.SelectedLanguage.Equals(MVCProjectLanguage.CSharp.ToString()) ? MVCProjectLanguage.CSharp.ToString() : MVCProjectLanguage.VBNET.ToString();
                    ProjectConfigurator.selctedFeatures = TargetProjectConfigurations.selectedFeaturesList;
                } 
                else
                {
                    // These sentinel throws happen inside the try, and the two catches below
                    // rethrow them unlogged.
                    if (_customMessageRoot.Equals("CloseApp") || string.IsNullOrEmpty(_customMessageRoot))
                    {
                        throw new WizardBackoutException();
                    }
                    else
                        if (_customMessageRoot.Equals("Exit"))
                    {
                        throw new WizardCancelledException();
                    }
                }
            }
            catch (WizardBackoutException WizardException)
            {
                throw;
            }
            catch (WizardCancelledException WizardException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Other failures are logged and not rethrown, so the wizard goes on and
                // RunFinished decides from whatever _customMessageRoot holds by then.
                SyncfusionLogger.Logger(WebProjectWizardBase.ProjectConfig.solutionPath, ex, LogManager.GetLogger(typeof(MainWindowViewModel)), log4netConfigPath, _projectName);
            }
        }

        public bool ShouldAddProjectItem(string filePath)
        {
            return true;
        }

        /// <summary>
        /// Builds an ASP.NET template file name from the language, project type, framework and
        /// Visual Studio version. If anything throws, it logs, shows a message box and returns an
        /// empty string.
        /// </summary>
        public string GetTemplateName(string language, ASPProjectTemplate projectype, ProjectFrameworkVersions framework, ProjectVSVersion vsVersion)
        {
            string templateName = string.Empty;
            try
            {
                // Any language other than "csharp", in any letter case, becomes VB.
                var languageType = language.ToLower().Equals("csharp") ? "CS" : "VB";
                var projectType = projectype.Equals(ASPProjectTemplate.WebApplication) ? "Web" : "Website";
                // Every framework other than net35 and net40 shares the "45" token, and on the
                // next line VS2015 and VS2017 share "15".
                var productVersion = framework.Equals(ProjectFrameworkVersions.net35) ? "35" : (framework.Equals(ProjectFrameworkVersions.net40) ? "40" : "45");
                var templateVersion = vsVersion.Equals(ProjectVSVersion.VisualStudio2010) ? "10" : (vsVersion.Equals(ProjectVSVersion.VisualStudio2012) ? "12" : (vsVersion.Equals(ProjectVSVersion.VisualStudio2013) ? "13" : "15"));

                if (projectype.Equals(ASPProjectTemplate.WebApplication))
                {
                    // Example: CSharp, WebApplication, net45 and VS2013 give Web45CS13.zip. In
                    // VS2010, any framework except 3.5 gives WebCS10.zip.
                    templateName = (vsVersion.Equals(ProjectVSVersion.VisualStudio2010) && !framework.Equals(ProjectFrameworkVersions.net35) ? projectType + languageType + "10" + ".zip" : projectType + productVersion + languageType + templateVersion + ".zip");
                }
                else
                {
                    // A 3.5 website, and a 4.0 website from VS2012 on, gets the template of its
                    // framework, with no Visual Studio token.
                    templateName = (framework.Equals(ProjectFrameworkVersions.net35) || ((vsVersion == ProjectVSVersion.VisualStudio2012 || vsVersion == ProjectVSVersion.VisualStudio2013 || vsVersion == ProjectVSVersion.VisualStudio2015 || vsVersion == ProjectVSVersion.VisualStudio2017) &&
                        framework.Equals(ProjectFrameworkVersions.net40)) ? projectType + productVersion + languageType + ".zip" : projectType + languageType + templateVersion + ".zip");
                }
            }
            catch (Exception Ex)
            {
                SyncfusionLogger.Logger(_solutionPath, Ex, LogManager.GetLogger(typeof(IWizardImplementationRoot)), log4netConfigPath, _projectName);
                MessageBox.Show("An exception thrown while getting template name.");
            }
            return templateName;
        }

        /// <summary>
        /// Picks the MVC template from the MVC version, framework, view engine and language, where
        /// any language other than CSharp gets the VB file. If anything throws, it logs and returns
        /// the name built so far.
        /// </summary>
        private string TargetProjectTemplate()
        {
            var getTemplateName = string.Empty;
            try
            {
                if (_projectMVCVersion == MVCProjectVersions.MVC3)
                {
                    // MVC3 and MVC4 on .NET 4.0 always get the Razor 4.0 template, whatever view
                    // engine was chosen.
                    if (_targetFrameworkversion == ProjectFrameworkVersions.net40)
                    {
                        getTemplateName = ProjectConfigurator.targetLanguage == MVCProjectLanguage.CSharp.ToString() ? "SyncMvc3CsRzr40.zip" : "SyncMvc3VbRzr40.zip";
                    }
                    else
                    {
                        getTemplateName = _projectViewEngine == MVCProjectViewEngine.Razor ? (ProjectConfigurator.targetLanguage == MVCProjectLanguage.CSharp.ToString() ? "SyncMvc3CsRzr.zip" : "SyncMvc3VbRzr.zip") : (ProjectConfigurator.targetLanguage == MVCProjectLanguage.CSharp.ToString() ? "SyncMvc3Cs.zip" : "SyncMvc3Vb.zip");
                    }
                }
                else if (_projectMVCVersion == MVCProjectVersions.MVC4)
                {
                    if (_targetFrameworkversion == ProjectFrameworkVersions.net40)
                    {
                        getTemplateName = ProjectConfigurator.targetLanguage == MVCProjectLanguage.CSharp.ToString() ? "SyncMvc4CsRzr40.zip" : "SyncMvc4VbRzr40.zip";
                    }
                    else
                    {
                        getTemplateName = _projectViewEngine == MVCProjectViewEngine.Razor ? (ProjectConfigurator.targetLanguage == MVCProjectLanguage.CSharp.ToString() ? "SyncMvc4CsRzr.zip" : "SyncMvc4VbRzr.zip") : (ProjectConfigurator.targetLanguage == MVCProjectLanguage.CSharp.ToString() ? "SyncMvc4Cs.zip" : "SyncMvc4Vb.zip");
                    }
                }
                else
                {
                    // MVC5, or any version that is neither MVC3 nor MVC4, ignores the framework
                    // and view engine and gets the single Razor template for its language.
                    getTemplateName = ProjectConfigurator.targetLanguage == MVCProjectLanguage.CSharp.ToString() ? "SyncMvc545CsRzr.zip" : "SyncMvc545VbRzr.zip";
                }
                return getTemplateName;
            }
            catch (Exception Ex)
            {
                SyncfusionLogger.Logger(_solutionPath, Ex, LogManager.GetLogger(typeof(IWizardImplementationRoot)), log4netConfigPath, _projectName);
                return getTemplateName;
            }
        }

        /// <summary>
        /// Builds the ASP.NET Core template name as product token, then Visual Studio token, then
        /// .zip. Example: VS2017 with a .NET Core project on NETCore20 gives NetCore20VS17.zip.
        /// Every other Visual Studio version gets VS15 with the 1.0 token, so a .NET Framework
        /// project there gives NetFW10VS15.zip.
        /// </summary>
        public string GetTemplateName()
        {
            string templateName = string.Empty;
            string templateVersion = string.Empty;
            string productVersion = string.Empty;
            try
            {
                if (_vsVersion.Equals(ProjectVSVersion.VisualStudio2017))
                {
                    templateVersion = "VS17";
                    // A .NET Framework project on neither 1.0 nor 1.1 falls through to NetFW20.
                    productVersion = (_coreprojectType.Equals(ASPNETCoreProjectType.NETCore) && _projectCoreVersion.Equals(ASPNETCoreVersion.NETCore10) ? "NetCore10" : (_coreprojectType.Equals(ASPNETCoreProjectType.NETCore) && _projectCoreVersion.Equals(ASPNETCoreVersion.NETCore11) ? "NetCore11" : (_coreprojectType.Equals(ASPNETCoreProjectType.NETCore) && _projectCoreVersion.Equals(ASPNETCoreVersion.NETCore20) ? "NetCore20" : (_coreprojectType.Equals(ASPNETCoreProjectType.NETFramework) && _projectCoreVersion.Equals(ASPNETCoreVersion.NETCore10) ? "NetFW10" : (_coreprojectType.Equals(ASPNETCoreProjectType.NETFramework) && _projectCoreVersion.Equals(ASPNETCoreVersion.NETCore11) ? "NetFW11" : "NetFW20")))));
                }
                else
                {
                    templateVersion = "VS15";
                    productVersion = _coreprojectType.Equals(ASPNETCoreProjectType.NETCore) ? "NetCore10" : "NetFW10";
                }
                templateName = productVersion + templateVersion + ".zip";
            }
            catch (Exception Ex)
            {
                MessageBox.Show("An exception thrown while getting template name.");
                SyncfusionLogger.Logger(WebProjectWizardBase.ProjectConfig.solutionPath, Ex, LogManager.GetLogger(typeof(MainWindowViewModel)), log4netConfigPath, _projectName);
            }
            return templateName;
        }
    }
}
