/*
 * Drives a WPF configuration dialog for a dashboard viewer project template. The constructor reads
 * XML resource files and fills the option lists for MVC versions, languages, assembly and asset
 * locations, core versions, project types and features, picking the first entry of each as the
 * default for the platform named in ProjectConfig. The view binds to properties that raise
 * PropertyChanged and to RelayCommands that are created on first access. The Create command's
 * can-execute check validates the dashboard path and service URL, recolours the error labels and
 * rebuilds the static selectedFeatures list. Next and Create copy the chosen values into the
 * static TargetProjectConfigurations through SaveProjectConfigurations, and Create then closes the
 * wizard window, which it finds by name.
 */
using DashboardProjectTemplate;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Reflection;
using System.Xml.Linq;
using System.IO;
using WebProjectWizardBase;
using Syncfusion.VSExtension.Logger;
using log4net;
using System.Windows.Media.TextFormatting;
namespace DashboardProjectTemplate
    {
    /// <summary>
    /// Notifies bindings through RaisePropertyChanged, but WindowHeaderText, MVCVersions,
    /// PlatformName, ProjectTypes and CoreVersions store their values without raising the event.
    /// Bindings therefore see those five only as they stand when first read; later assignments to
    /// them are not announced.
    /// </summary>
    internal class MainWindowViewModel : INotifyPropertyChanged
        {

        #region Private Fields

        //Window header
        private string _windowHeaderText = "DashboardViewer Project Configuration Wizard";

        //Set the Create button enabled or not
        private bool _canEnable = true;

        //Project types
        private ObservableCollection<string> _projectTypes;

        /// <summary>
        /// State of the "select all" box. IsFeatureChecked recomputes it from the features, and
        /// SelectAllOptionIsChecked pushes it onto every feature.
        /// </summary>
        private bool _selectAllIsChecked;

        //Back button visibility
        private Visibility _backButtonVisibility = Visibility.Collapsed;
        /// <summary>
        /// Filled only on the core platform, from CoreVersion elements, with duplicate values
        /// skipped; the first entry becomes TargetCoreVersion.
        /// </summary>
        private ObservableCollection<string> _coreVersions;
        /// <summary>
        /// Language names from the configuration XML; left empty when _isBreak is set during MVC
        /// detection.
        /// </summary>
        private ObservableCollection<string> _selectedLanguage;
        /// <summary>
        /// Assembly location names from the configuration XML; like the language list, skipped when
        /// _isBreak is set.
        /// </summary>
        private ObservableCollection<string> _assembliesaddedLocation;
        /// <summary>
        /// Asset location names; a plain List, so adding or removing items does not notify the
        /// view. Only assigning a new list does, through the AssetsAddedLocation setter.
        /// </summary>
        private List<string> _assetsaddedLocation;

        //Information item visibility
        private Visibility _infoItemVisibility = Visibility.Collapsed;
        /// <summary>
        /// Lazily built command that runs IsFeatureChecked, keeping the select-all box in step with
        /// the individual feature boxes.
        /// </summary>
        private ICommand _featureChecked;
        /// <summary>
        /// Lazily built command that runs SelectAllOptionIsChecked, copying the select-all state to
        /// every feature.
        /// </summary>
        private ICommand _selectAllOptionIsChecked;

        //Feature information item visibility
        private Visibility _featureItemVisibility = Visibility.Collapsed;
        /// <summary>
        /// Holds only the MVC versions that pass the installed, framework and Visual Studio checks
        /// in the constructor, in reversed XML order.
        /// </summary>
        private ObservableCollection<string> _mvcVersions;
        private ObservableCollection<string> _languages;
        /// <summary>
        /// Set to an empty collection by the constructor and exposed through ProjectList.
        /// </summary>
        private ObservableCollection<string> _projectList;
        private ObservableCollection<string> _sampleTypes;
        /// <summary>
        /// One Feature per Feature element in the platform's feature XML, all starting unchecked.
        /// </summary>
        private List<Feature> _featureList;

        //Language visibility
        private Visibility _languageVisibility = Visibility.Collapsed;
        /// <summary>
        /// Display name derived from ProjectConfig.platformName and used to build the window
        /// header.
        /// </summary>
        private string _platformName;

        //Main Window version
        private string _toolVersion;

        //Assemblies visibility
        private Visibility _assembliesVisibility = Visibility.Collapsed;

        //Create button visibility
        private Visibility _createButtonVisibility = Visibility.Collapsed;
        /// <summary>
        /// Dashboard location, typed in or chosen through BrowseLocation; it must be an existing
        /// file or an absolute http/https URL for Create to be enabled.
        /// </summary>
        private string _projectDashboardpath = string.Empty;
        /// <summary>
        /// Service address; Create stays disabled unless this is a non-empty absolute http or https
        /// URL.
        /// </summary>
        private string _projectServiceUrl = string.Empty;

        //Errors in the path and url 
        private string _pathError = "Dashboard Path";
        /// <summary>
        /// Label text for the service URL field; CanEnableCreateButton switches it between "Service
        /// URL" and "Invalid URL".
        /// </summary>
        private string _urlError = "Service URL";

        //Target MVC version
        private string _taregtMVCVersion = "MVC3";

        //Target language
        private string _targetLanguage = "Visual C#";
        private string _sampleType = string.Empty;
        /// <summary>
        /// Wizard page index: 0 is the first tab and 1 the second; NextButtonClicked and
        /// BackButtonClicked switch between them.
        /// </summary>
        private int _tabSelectedIndex;
        /// <summary>
        /// Caption for the Create button, set to "Create" in the constructor.
        /// </summary>
        private string _createButtonName;

        // Enable/Disable the product list
        private bool _isProductListEnabled;
        /// <summary>
        /// Starts as the default Visibility value and is set to Collapsed by the constructor.
        /// </summary>
        private Visibility _nextButtonVisibility;
        /// <summary>
        /// Whatever value is assigned, the CoreVisibility setter stores Visible on the core
        /// platform and Collapsed on every other.
        /// </summary>
        private Visibility _coreVisibility;
        /// <summary>
        /// The MVCVisibility setter replaces any assigned value with Visible on the MVC platform
        /// and Collapsed elsewhere.
        /// </summary>
        private Visibility _mvcVisibility;
        /// <summary>
        /// The ProjectTypeVisibility setter replaces any assigned value with Visible on the core
        /// platform and Collapsed elsewhere.
        /// </summary>
        private Visibility _projectTypeVisibility;
        /// <summary>
        /// Helper that supplies assemblyPath, the base for resourcesPath, and ShowMessage, used
        /// when the constructor fails.
        /// </summary>
        private ProjectWizardBase _projectWizardBase = new ProjectWizardBase();

        //Path and url error colors
        private Brush _pathErrorColor = new BrushConverter().ConvertFromString("White") as Brush;
        /// <summary>
        /// Background brush for the service URL field: white when the URL is valid or untouched,
        /// pink when it is non-empty but invalid.
        /// </summary>
        private Brush _urlErrorColor = new BrushConverter().ConvertFromString("White") as Brush;

        //Content of the project configurations XML file
        public static string _tempXMLData;

        //bool variable that used to Break the current progress of class initialization. 
        private bool _isBreak;

        //Check the current system contains ASP.NET Core 2.0
        bool _isDotNetCore20Installed=  ProjectWizardBase.IsDotNetCore20Installed();

        //ASPNet MVC installed version
        private bool _isMVC3Installed;
        /// <summary>
        /// Set in the constructor when an MVC4 install path is found for the target Visual Studio
        /// version.
        /// </summary>
        private bool _isMVC4Installed;
        /// <summary>
        /// True when MVC5 is found with VS2013, or when VS2015 or VS2017 is installed.
        /// </summary>
        private bool _isMVC5Installed;

        //Command for create button
        private RelayCommand _createButtonCommand;

        //Command for help button
        private RelayCommand _helpButtonCommand;

        //Command for close main window
        private RelayCommand _closeMainWindowCommand;

        //Command for browser location
        private RelayCommand _cmdBrowseLocation;

        //Command for support button
        private RelayCommand _supportButtonCommand;

        //Commands for back and next buttons
        private RelayCommand _backButtonCommand;
        /// <summary>
        /// Lazily created command for the Next button; its can-execute check always returns true.
        /// </summary>
        private RelayCommand _nextButtonCommand;
        /// <summary>
        /// Folder of the XML resource files: assemblyPath followed by \Resources\XmlFiles\. The
        /// trailing backslash lets file names such as ProjectConfigurations.xml be appended
        /// directly.
        /// </summary>
        private string resourcesPath;

        //Target ASP.NET Core core version
        private string _coreVersion = "1.0";

        //Validation Content
        private string _validationContent;

        //Features checked validation Content
        private string _featurevalidationContent;

        /// <summary>
        /// Default project type; on the core and plain ASP.NET platforms the constructor replaces
        /// it with the first listed project type.
        /// </summary>
        private string _taregtProjectType = ".NET Core";

        //Assets location
        private string _assetsLocation = ProjectConfigurator.targetPlatform.ToString().ToLower().Equals("aspnetcore") ? "Bower" : "CDN";
        /// <summary>
        /// Shared list of the Text of every feature whose IsChecked is not false. It is rebuilt on
        /// each CanEnableCreateButton call and again in CreateButtonClicked, then handed on by
        /// SaveProjectConfigurations.
        /// </summary>
        public static List<string> selectedFeatures = new List<string>();
        /// <summary>
        /// Shared feature XML document, reloaded by each constructor from the platform-specific
        /// feature file.
        /// </summary>
        public static XDocument featureDocument;
        /// <summary>
        /// Assembly.CodeBase is a URI string, so the directory part is turned back into a local
        /// folder through Uri.LocalPath before the file name Log4net.config is joined to it.
        /// </summary>
        public static string log4netConfigPath = Path.Combine(new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)).LocalPath, "Log4net.config");
        /// <summary>
        /// Index raised to the view; SelectAllOptionIsChecked reassigns it after changing the
        /// features.
        /// </summary>
        private int _selectedIndex;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of MainWindowViewModel
        /// </summary>
        public MainWindowViewModel()
            {
            // One try block covers all of the loading. A missing or malformed XML file stops the
            // loading at that point; the lists filled so far remain, and the error is reported and
            // logged by the catch below.
            try
                {
                // The collections are created before any XML is read, so the Add calls below never
                // meet null and the view still gets empty lists if loading fails.
                this.ProjectTypes = new ObservableCollection<string>();
                this.CoreVersions = new ObservableCollection<string>();
                this.AssetsAddedLocation = new List<string>();
                this.SelectedLanguageList = new ObservableCollection<string>();
                this.AssembliesAddedLocation = new ObservableCollection<string>();
                this.MVCVersions = new ObservableCollection<string>();
                this.ProjectList = new ObservableCollection<string>();
                this.FeatureList = new List<Feature>();
                this._createButtonName = "Create";
                this._tabSelectedIndex = 0;

                // Case-insensitive mapping from the platform key to a display name: "aspnetcore"
                // gives "ASP.NET Core", "aspnetmvc" gives "ASP.NET MVC", and any other value gives
                // "ASP.NET".
                PlatformName =ProjectConfig.platformName.ToLower().Equals("aspnetcore") ? "ASP.NET Core" : ProjectConfig.platformName.ToLower().Equals("aspnetmvc") ? "ASP.NET MVC" : "ASP.NET";
                ToolVersion = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                resourcesPath = _projectWizardBase.assemblyPath + "\\Resources\\" + @"XmlFiles\";
                // The Collapsed values assigned to CoreVisibility, MVCVisibility and
                // ProjectTypeVisibility just below go through setters that apply the platform rule
                // instead, so on the core platform CoreVisibility and ProjectTypeVisibility end up
                // Visible.
                this.CreateButtonVisibility = Visibility.Visible;
                CanEnable = true;
                this.NextButtonVisibility = Visibility.Collapsed;
                this.BackButtonVisibility = Visibility.Collapsed;
                this.CoreVisibility = Visibility.Collapsed;
                this.MVCVisibility = Visibility.Collapsed;
                this.ProjectTypeVisibility = Visibility.Collapsed;
                // Assembly and language choices are offered on the MVC and plain ASP.NET platforms
                // and hidden on core.
                this.AssembliesVisibility = ProjectConfig.platformName.ToLower().Equals("aspnetcore") ? Visibility.Collapsed : Visibility.Visible;
                this.LanguagesVisibility = ProjectConfig.platformName.ToLower().Equals("aspnetcore") ? Visibility.Collapsed : Visibility.Visible;
                // Replaces the field's fixed default header; for example, the MVC platform gives
                // "ASP.NET MVC Project Configuration Wizard".
                WindowHeaderText = PlatformName + " Project Configuration Wizard";

                XDocument projectConfigurationDoc;
                // Check whether the application is in design mode or not
                // read the project configurations from XML file based on that
                string projectConfigurationPath = resourcesPath + @"ProjectConfigurations.xml";
                // Chooses the feature file by lowercased platform: ASPNETCoreFeature.xml for core,
                // ASPNETMVCFeature.xml for MVC, and ASPNETFeature.xml for anything else.
                string featurePath = ProjectConfig.platformName.ToLower().Equals("aspnetcore") ? resourcesPath + @"ASPNETCoreFeature.xml" : ProjectConfig.platformName.ToLower().Equals("aspnetmvc") ? resourcesPath + @"ASPNETMVCFeature.xml" : resourcesPath + @"ASPNETFeature.xml";
                // Both documents are loaded before the design-mode test, so the files must exist
                // even when the view is opened in a designer.
                projectConfigurationDoc = XDocument.Load(projectConfigurationPath);
                featureDocument = XDocument.Load(featurePath);
                // A new DependencyObject carries the default value of the designer's
                // IsInDesignMode property, so in a designer every list below stays empty and only
                // the fixed defaults are shown.
                if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                    {
                    // Each Elements call after this one runs over the root ProjectConfigurations
                    // elements as a sequence, so several matching child sections would all be
                    // merged into the same list.
                    List<XElement> projectConfigurationList = projectConfigurationDoc.Elements("ProjectConfigurations").ToList();
                    // This comparison is exact and case-sensitive against the enum name, unlike
                    // the lowercased checks above. It picks CoreProjectTypes for core and
                    // AspProjectTypes for every other platform.
                    List<XElement> projectTypes = ProjectConfig.platformName.Equals(TargetPlatform.AspNetCore.ToString()) ? projectConfigurationList.Elements("CoreProjectTypes").ToList() : projectConfigurationList.Elements("AspProjectTypes").ToList();
                    List<XElement> coreVersionsList = projectConfigurationList.Elements("CoreVersions").ToList();
                    List<XElement> assetLocationsList = projectConfigurationList.Elements("AssetLocations").ToList();
                    List<XElement> mvcVersions = projectConfigurationList.Elements("MVCVersions").ToList();
                    List<XElement> sampleTypes = projectConfigurationList.Elements("SampleTypes").ToList();
                    List<XElement> languages = projectConfigurationList.Elements("Languages").ToList();
                    List<XElement> assembliesLocationsList = projectConfigurationList.Elements("AssembliesLocations").ToList();
                    List<XElement> featureList = featureDocument.Elements("SampleSetting").Elements("Features").ToList();
                    // MVC detection runs only when the platform string is exactly "ASPNETMVC".
                    if (ProjectConfig.platformName.Equals("ASPNETMVC"))
                        {
                        FindInstalledMVCVersions version = new FindInstalledMVCVersions();
                        // An MVC version counts as installed when its install-path lookup for the
                        // target Visual Studio version returns a non-empty string.
                        _isMVC3Installed = string.IsNullOrEmpty(version.ASPMVC3InstalledPath(ProjectConfigurator.targetVisualStudioVersion)) ? false : true;
                        _isMVC4Installed = string.IsNullOrEmpty(version.ASPMVC4InstalledPath(ProjectConfigurator.targetVisualStudioVersion))? false : true;
                        // MVC5 counts as installed with VS2013 plus an MVC5 path, or with VS2015
                        // present; the next line also accepts VS2017.
                        _isMVC5Installed = (version.IsVS2013Installed() && !string.IsNullOrEmpty(version.ASPMVC5InstalledPath())) || version.IsVS2015Installed();
                        _isMVC5Installed = _isMVC5Installed ? true : version.IsVS2017Installed() ? true : false;
                        foreach (XElement item in mvcVersions.Descendants(XName.Get("MVCVersion")))
                            {
                            // An item is listed when its value contains "MVC5" with MVC5 installed
                            // and a framework other than Net45; when it contains "MVC4" with MVC4
                            // installed and a target other than VS2017; or when it contains "MVC3"
                            // with MVC3 installed, framework Net45 and a target other than VS2015.
                            // For example, VS2017 targeting Net46 with MVC5 present lists only the
                            // MVC5 entries.
                            if ((_isMVC5Installed && item.Value.Contains("MVC5") && ProjectConfigurator.targerFrameworkVersion != ProjectFrameworkVersions.Net45) || (_isMVC4Installed && item.Value.Contains("MVC4") && ProjectConfigurator.targetVisualStudioVersion != ProjectVSVersion.VS2017) || (_isMVC3Installed && item.Value.Contains("MVC3") && ProjectConfigurator.targerFrameworkVersion == ProjectFrameworkVersions.Net45 && ProjectConfigurator.targetVisualStudioVersion != ProjectVSVersion.VS2015))
                                this.MVCVersions.Add(item.Value);
                            }
                        // Reversal puts the last listed XML entry first. If the file lists MVC3,
                        // MVC4 and MVC5 and all three pass, the result is MVC5, MVC4, MVC3, and
                        // MVC5 becomes the default.
                        this.MVCVersions = new ObservableCollection<string>(this.MVCVersions.Reverse());
                        // With no version available, TargetMVCVersion keeps its field default of
                        // "MVC3".
                        if (this.MVCVersions.Count > 0)
                            this.TargetMVCVersion = this.MVCVersions[0];
                        else
                            {
                            string VSVersion = string.Empty;
                            // The warning is shown only for VS2012 and VS2013; other Visual Studio
                            // versions with an empty list continue without a message.
                            if (ProjectConfigurator.targetVisualStudioVersion == ProjectVSVersion.VS2012 || ProjectConfigurator.targetVisualStudioVersion == ProjectVSVersion.VS2013)
                                {
                                VSVersion = "Mvc3/Mvc4";
                                // Selects the version pair named in the warning: "Mvc3/Mvc4" for
                                // VS2012, otherwise "Mvc4/Mvc5".
                                VSVersion = ProjectConfigurator.targetVisualStudioVersion == ProjectVSVersion.VS2012 ? "Mvc3/Mvc4" : "Mvc4/Mvc5";
                                MessageBox.Show("Unable to create a Contoso project as " + VSVersion + " is not installed on your machine.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                                // Clearing _isProceed tells the surrounding wizard code not to
                                // continue, and _isBreak skips only the language and assembly
                                // lists below. Project types, asset locations and features are
                                // still loaded.
                                ProjectConfigurator._isProceed = false;
                                _isBreak = true;
                                }
                            }
                        }
                    if (!_isBreak)
                        {
                        foreach (XElement item in languages.Descendants(XName.Get("Language")))
                            this.SelectedLanguageList.Add(item.Value);
                        foreach (XElement item in assembliesLocationsList.Descendants(XName.Get("AssemblyLocation")))
                            this.AssembliesAddedLocation.Add(item.Value);
                        }
                    // Exact enum-name match. Setting TargetProjectType to the first entry also
                    // runs its setter, which updates CoreVisibility.
                    if (ProjectConfig.platformName.Equals(TargetPlatform.AspNetCore.ToString()))
                        {
                        foreach (XElement item in projectTypes.Descendants(XName.Get("CoreProjectType")))
                            {
                            this.ProjectTypes.Add(item.Value);
                            }
                        if (this.ProjectTypes.Count > 0)
                            this.TargetProjectType = this.ProjectTypes[0];
                        }
                    // Same pattern as the core branch, but for exactly "ASPNET", using
                    // AspProjectType elements.
                    if (ProjectConfig.platformName.Equals(TargetPlatform.ASPNET.ToString()))
                        {
                        foreach (XElement item in projectTypes.Descendants(XName.Get("AspProjectType")))
                            {
                            this.ProjectTypes.Add(item.Value);
                            }
                        if (this.ProjectTypes.Count > 0)
                            this.TargetProjectType = this.ProjectTypes[0];
                        }

                    // Core versions are loaded only for the core platform, compared
                    // case-insensitively here.
                    if (ProjectConfig.platformName.ToLower().Equals("aspnetcore"))
                        {
                        foreach (XElement item in coreVersionsList.Descendants(XName.Get("CoreVersion")))
                            {
                            // The Contains check skips duplicates. Under VS2017, "1.1" is added
                            // and removed again straight away, so a later duplicate "1.1" passes
                            // the check and is also removed; the net effect is that "1.1" never
                            // appears for VS2017.
                            if (!CoreVersions.Contains(item.Value))
                                {
                                this.CoreVersions.Add(item.Value);
                                if(IWizardImplementationRoot._vsVersion.Equals(ProjectVSVersion.VS2017) && item.Value.Equals("1.1"))
                                    {
                                    CoreVersions.Remove(item.Value);
                                    }
                                }
                            }
                        // Assigning the first version runs the TargetCoreVersion setter, which
                        // shows the missing-SDK notice when that version is "2.0" and the SDK is
                        // absent.
                        if (this.CoreVersions.Count > 0)
                            TargetCoreVersion = this.CoreVersions[0];
                        }
                    // Asset locations are read for every platform and then trimmed to the platform
                    // below.
                    foreach (XElement item in assetLocationsList.Descendants(XName.Get("AssetLocation")))
                        {
                        this.AssetsAddedLocation.Add(item.Value);
                        }
                    // "Bower" is kept only on the core platform (exact enum-name match); every
                    // other platform loses it.
                    if (this.AssetsAddedLocation.Contains("Bower"))
                        {
                        if (!ProjectConfig.platformName.Equals(TargetPlatform.AspNetCore.ToString()))
                            this.AssetsAddedLocation.Remove("Bower");
                        }
                    // Alphabetical sort, so "Bower" comes before "CDN". If both are listed on
                    // core, Bower becomes the default; elsewhere the first remaining entry is
                    // used.
                    this.AssetsAddedLocation.Sort();
                    if (this.AssetsAddedLocation.Count > 0)
                        this.AssetsLocation = this.AssetsAddedLocation[0];
                    // Each feature's Text comes from its "name" attribute. An element without that
                    // attribute raises a NullReferenceException here, which the outer catch
                    // reports and logs.
                    foreach (XElement item in featureList.Descendants(XName.Get("Feature")))
                        this.FeatureList.Add(new Feature() { Text = item.Attribute("name").Value, IsChecked = false });
                    }
                    }

            // Catch the exception if any error occurred
            catch (Exception ex)
                {
                // The same design-mode test keeps the error dialog from appearing inside a
                // designer; logging still happens there.
                if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                    {
                    _projectWizardBase.ShowMessage("An Exception has been thrown while Configuring the Project Configuration Wizard.");
                    }
                // Logs the exception with the solution path, a log4net logger for this type, the
                // config path built above and the project name.
                SyncfusionLogger.Logger(ProjectConfig.solutionPath, ex, LogManager.GetLogger(typeof(MainWindowViewModel)),log4netConfigPath, ProjectConfig.projectName);
                }
            }
        #endregion

        #region Public Properties
        #region ICommands
        /// <summary>
        /// Command for Close MainWindow
        /// </summary>
        public ICommand CloseMainWindowCommand
            {
            // The command is built on first read and the same instance is returned afterwards, so
            // every binding shares one command object.
            get
                {
                if (_closeMainWindowCommand == null)
                    {
                    // Both delegates are wired here; CloseButtonCommandCanExecute always returns
                    // true.
                    _closeMainWindowCommand = new RelayCommand(CloseButtonClicked, CloseButtonCommandCanExecute);
                    }
                return _closeMainWindowCommand;
                }
            }

        /// <summary>
        /// Main window header text
        /// </summary>
        public string WindowHeaderText
            {
            get { return _windowHeaderText; }
            set { _windowHeaderText = value; }
            }

        /// <summary>
        /// Command for Help button
        /// </summary>
        public ICommand HelpButtonCommand
            {
            get
                {
                if (_helpButtonCommand == null)
                    {
                    // Help command; HelpButtonCommandCanExecute always returns true, so the button
                    // is always enabled.
                    _helpButtonCommand = new RelayCommand(HelpButtonClicked, HelpButtonCommandCanExecute);
                    }
                return _helpButtonCommand;
                }
            }

        /// <summary>
        /// Command for browser button
        /// </summary>
        public ICommand CommandBrowseLocation
            {
            get
                {
                if (_cmdBrowseLocation == null)
                    {
                    // Browse command; CanBrowseLocation always returns true.
                    _cmdBrowseLocation = new RelayCommand(BrowseLocation, CanBrowseLocation);
                    }
                return _cmdBrowseLocation;
                }
            }

        /// <summary>
        /// Command for Support button
        /// </summary>
        public ICommand SupportButtonCommand
            {
            get
                {
                if (_supportButtonCommand == null)
                    {
                    // Support reuses the help can-execute check, so it is always enabled.
                    _supportButtonCommand = new RelayCommand(SupportButtonClicked, HelpButtonCommandCanExecute);
                    }
                return _supportButtonCommand;
                }
            }

        /// <summary>
        /// Command for Back button
        /// </summary>
        public ICommand BackButtonCommand
            {
            get
                {
                if (_backButtonCommand == null)
                    {
                    // Back also reuses the always-true help check.
                    _backButtonCommand = new RelayCommand(BackButtonClicked, HelpButtonCommandCanExecute);
                    }
                return _backButtonCommand;
                }
            }

        /// <summary>
        /// Command for Next button
        /// </summary>
        public ICommand NextButtonCommand
            {
            get
                {
                if (_nextButtonCommand == null)
                    {
                    // Next reuses the always-true help check as well.
                    _nextButtonCommand = new RelayCommand(NextButtonClicked, HelpButtonCommandCanExecute);
                    }
                return _nextButtonCommand;
                }
            }

        /// <summary>
        /// Command for Create button
        /// </summary>
        public ICommand CreateButtonCommand
            {
            get
                {
                if (_createButtonCommand == null)
                    {
                    // Create's enabled state comes from CanEnableCreateButton, which validates the
                    // inputs and updates the error labels each time it is evaluated.
                    _createButtonCommand = new RelayCommand(CreateButtonClicked, CanEnableCreateButton);
                    }
                return _createButtonCommand;
                }
            }

        /// <summary>
        /// Path error of the dashboard location
        /// </summary>
        public string PathError
            {
            get { return _pathError; }
            set
                {
                // CanEnableCreateButton assigns this label on each validation pass, and raising
                // the event lets the view follow.
                _pathError = value;
                RaisePropertyChanged("PathError");
                }
            }

        /// <summary>
        /// URL error of the service location
        /// </summary>
        public string URLError
            {
            get { return _urlError; }
            set
                {
                // Set together with URLErrorColor during validation.
                _urlError = value;
                RaisePropertyChanged("URLError");
                }
            }

        #endregion

        #region Main window properties

        /// <summary>
        /// Can enable create button
        /// </summary>
        /// <returns></returns>
        private bool CanEnableCreateButton()
            {
            bool isCreatable = false;
            // Any feature whose IsChecked is not false counts as selected.
            selectedFeatures = (this.FeatureList.Where(product => product.IsChecked != false).Select(product => product.Text)).ToList();

            if (!string.IsNullOrEmpty(this.ProjectDashboardPath))
                {
                isCreatable = true;

                if (isCreatable)
                    {
                    // The path is trimmed only for the file-existence check; an existing local
                    // file is accepted straight away.
                    if (File.Exists(this.ProjectDashboardPath.Trim()))
                        {
                        PathErrorColor = new BrushConverter().ConvertFromString("White") as Brush;
                        this.PathError = "DashboardPath Location";
                        isCreatable = true;
                        }
                    else
                        {
                        Uri uri;
                        // A non-existing path must parse as an absolute http or https URL. A
                        // missing local path such as C:\missing.xml parses with the "file" scheme,
                        // so it is marked invalid in pink.
                        if (!((Uri.TryCreate(ProjectDashboardPath, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))))
                            {
                            PathErrorColor = new BrushConverter().ConvertFromString("Pink") as Brush;
                            this.PathError = "Invalid Location";
                            isCreatable = false;
                            }

                        else
                            {
                            Uri webRelativeUri;
                            // Reached only for http/https dashboard URLs, which end with a white
                            // label and true.
                            if (Uri.TryCreate(ProjectDashboardPath, UriKind.Absolute, out webRelativeUri) && (webRelativeUri.Scheme == Uri.UriSchemeHttp || webRelativeUri.Scheme == Uri.UriSchemeHttps))
                                {
                                PathErrorColor = new BrushConverter().ConvertFromString("White") as Brush;
                                this.PathError = "DashboardPath Location";
                                isCreatable = true;
                                }
                            else
                                {
                                PathErrorColor = new BrushConverter().ConvertFromString("Pink") as Brush;
                                this.PathError = "Invalid Location";
                                isCreatable = false;
                                }
                            }
                        }
                    }
                }

            Uri uriResult;
            // A non-empty absolute http or https service URL resets the label text and colour.
            if (!string.IsNullOrEmpty(this.ProjectServiceURL) && Uri.TryCreate(ProjectServiceURL, UriKind.Absolute, out uriResult) && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps))
                {
                URLErrorColor = new BrushConverter().ConvertFromString("White") as Brush;
                this.URLError = "Service URL";
                }

            else if (!string.IsNullOrEmpty(this.ProjectServiceURL))
                {
                URLErrorColor = new BrushConverter().ConvertFromString("Pink") as Brush;
                this.URLError = "Invalid URL";
                isCreatable = false;
                }

            // An empty field leaves its label and colour as they were, but either empty field
            // still disables Create.
            if (string.IsNullOrEmpty(this.ProjectDashboardPath) || string.IsNullOrEmpty(this.ProjectServiceURL))
                {
                isCreatable = false;
                }

            // Matches the notice shown by TargetCoreVersion: core version "2.0" without the 2.0
            // SDK disables Create even when both fields are valid.
            if ((TargetCoreVersion=="2.0") && !_isDotNetCore20Installed)
                {
                isCreatable = false;
                }
            return isCreatable;
            }

        /// <summary>
        /// MVC version collections
        /// </summary>
        public ObservableCollection<string> MVCVersions
            {
            get { return _mvcVersions; }
            // No PropertyChanged is raised, so replacing the collection after the view has read it
            // is not announced.
            set
                {
                _mvcVersions = value;
                }
            }

        /// <summary>
        /// Language
        /// </summary>
        public ObservableCollection<string> Languages
            {
            get { return _languages; }
            set
                {
                _languages = value;
                RaisePropertyChanged("Languages");
                }
            }

        /// <summary>
        ///Project list
        /// </summary>
        public ObservableCollection<string> ProjectList
            {
            get { return _projectList; }
            set
                {
                _projectList = value;
                RaisePropertyChanged("ProjectList");
                }
            }

        /// <summary>
        /// Index for combobox
        /// </summary>
        public int SelectedIndex
            {
            get { return _selectedIndex; }
            set
                {
                _selectedIndex = value;
                RaisePropertyChanged("SelectedIndex");
                }
            }

        /// <summary>
        /// Target MVC version
        /// </summary>
        public string TargetMVCVersion
            {
            get
                {
                return _taregtMVCVersion;
                }
            set
                {
                _taregtMVCVersion = value;
                RaisePropertyChanged("TargetMVCVersion");
                }
            }

        /// <summary>
        /// Target language
        /// </summary>
        public string TargetLanguage
            {
            get
                {
                return _targetLanguage;
                }
            set
                {
                _targetLanguage = value;
                // Stores the enum name instead of the label: "Visual C#" in any letter case
                // becomes CSharp, and every other value becomes VBNET.
                _targetLanguage = _targetLanguage.ToLower().Equals("visual c#") ? MVCProjectLanguage.CSharp.ToString() : MVCProjectLanguage.VBNET.ToString();
                RaisePropertyChanged("TargetLanguage");
                }
            }

        /// <summary>
        /// Feature list
        /// </summary>
        public List<Feature> FeatureList
            {
            get { return _featureList; }
            set
                {
                _featureList = value;
                RaisePropertyChanged("FeatureList");
                }
            }

        /// <summary>
        /// Platform name
        /// </summary>
        public string PlatformName
            {
            get { return _platformName; }
            set
                {
                _platformName = value;
                }
            }

        /// <summary>
        /// Back button visibility
        /// </summary>
        public Visibility BackButtonVisibility
            {
            get
                {
                return _backButtonVisibility;
                }
            set
                {
                _backButtonVisibility = value;
                RaisePropertyChanged("BackButtonVisibility");
                }
            }

        /// <summary>
        /// Visibility of NextButton
        /// </summary>
        public Visibility NextButtonVisibility
            {
            get
                {
                return _nextButtonVisibility;
                }
            set
                {
                _nextButtonVisibility = value;
                RaisePropertyChanged("NextButtonVisibility");
                }
            }

        /// <summary>
        /// Visibility of InformationItem
        /// </summary>
        public Visibility InfoItemVisibility
            {
            get
                {
                return _infoItemVisibility;
                }
            set
                {
                _infoItemVisibility = value;
                RaisePropertyChanged("InfoItemVisibility");
                }
            }

        /// <summary>
        /// Visibility of featureInformationItem
        /// </summary>
        public Visibility FeatureInfoItemVisibility
            {
            get
                {
                return _featureItemVisibility;
                }
            set
                {
                _featureItemVisibility = value;
                RaisePropertyChanged("FeatureInfoItemVisibility");
                }
            }

        /// <summary>
        /// Visibility of core Framework version selection 
        /// </summary>
        public Visibility CoreVisibility
            {
            get
                {
                return _coreVisibility;
                }
            set
                {
                _coreVisibility = value;

                // The assigned value is overwritten on the next line; only the platform decides
                // the result, Visible for core and Collapsed otherwise.
                if (ProjectConfig.platformName.Equals(TargetPlatform.AspNetCore.ToString()))
                    _coreVisibility = Visibility.Visible;
                else
                    _coreVisibility = Visibility.Collapsed;

                RaisePropertyChanged("CoreVisibility");
                }
            }

        /// <summary>
        /// Visibility of languages check box group
        /// </summary>
        public Visibility LanguagesVisibility
            {
            get
                {
                return _languageVisibility;
                }
            set
                {
                _languageVisibility = value;
                RaisePropertyChanged("LanguagesVisibility");
                }
            }

        /// <summary>
        /// Visibility of assemblies check box group
        /// </summary>
        public Visibility AssembliesVisibility
            {
            get
                {
                return _assembliesVisibility;
                }
            set
                {
                _assembliesVisibility = value;
                RaisePropertyChanged("AssembliesVisibility");
                }
            }

        /// <summary>
        /// Visibility of MVC version selection 
        /// </summary>
        public Visibility MVCVisibility
            {
            get
                {
                return _mvcVisibility;
                }
            set
                {
                _mvcVisibility = value;

                // Visible only when the platform is exactly "ASPNETMVC", whatever value was
                // assigned.
                if (ProjectConfig.platformName.Equals(TargetPlatform.ASPNETMVC.ToString()))
                    _mvcVisibility = Visibility.Visible;
                else
                    _mvcVisibility = Visibility.Collapsed;

                RaisePropertyChanged("MVCVisibility");
                }
            }

        /// <summary>
        /// Visibility of Project type selection 
        /// </summary>
        public Visibility ProjectTypeVisibility
            {
            get
                {
                return _projectTypeVisibility;
                }
            set
                {
                _projectTypeVisibility = value;

                // Visible only on the core platform, whatever value was assigned.
                if (ProjectConfig.platformName.Equals(TargetPlatform.AspNetCore.ToString()))
                    _projectTypeVisibility = Visibility.Visible;
                else
                    _projectTypeVisibility = Visibility.Collapsed;

                RaisePropertyChanged("ProjectTypeVisibility");
                }
            }


        public string ProjectDashboardPath
            {
            get
                {
                return _projectDashboardpath;
                }
            set
                {
                _projectDashboardpath = value;
                RaisePropertyChanged("ProjectDashboardPath");
                }

            }
        public string ProjectServiceURL
            {
            get
                {
                return _projectServiceUrl;
                }
            set
                {
                _projectServiceUrl = value;
                RaisePropertyChanged("ProjectServiceURL");
                }

            }

        /// <summary>
        /// Path error color
        /// </summary>
        public Brush PathErrorColor
            {
            get
                {
                return _pathErrorColor;
                }
            set
                {
                _pathErrorColor = value;
                RaisePropertyChanged("PathErrorColor");
                }
            }

        /// <summary>
        /// URL error color
        /// </summary>
        public Brush URLErrorColor
            {
            get
                {
                return _urlErrorColor;
                }
            set
                {
                _urlErrorColor = value;
                RaisePropertyChanged("URLErrorColor");
                }
            }

        /// <summary>
        /// Create button visibility
        /// </summary>
        public Visibility CreateButtonVisibility
            {
            get
                {
                return _createButtonVisibility;
                }
            set
                {
                _createButtonVisibility = value;
                RaisePropertyChanged("CreateButtonVisibility");
                }
            }

        /// <summary>
        /// To enable or disable the create button
        /// </summary>
        public bool CanEnable
            {
            get
                {
                return _canEnable;
                }
            set
                {
                _canEnable = value;
                RaisePropertyChanged("CanEnable");
                }
            }

        #region Dashboard Service Location Name
        //Check whether the dashboard location can be browsed
        private bool CanBrowseLocation()
            {
            return true;
            }

        //Select the dashboard file
        private void BrowseLocation()
            {
            // Win32 OpenFileDialog from Microsoft.Win32; the ShowDialog result is not checked, so
            // the outcome is read from FileName afterwards.
            var fileDlg = new OpenFileDialog();
            // Preloading the current path lets the dialog open at the existing choice.
            fileDlg.FileName = ProjectDashboardPath;
            fileDlg.ShowDialog();

            // The path is replaced only when FileName is non-empty and the dialog's
            // CheckFileExists option is on.
            if (!fileDlg.FileName.Equals(null) && !(fileDlg.FileName == "") && fileDlg.CheckFileExists)
                {
                ProjectDashboardPath = fileDlg.FileName;
                }
            }

        #endregion

        /// <summary>
        /// List of Assets location added
        /// </summary>
        public List<string> AssetsAddedLocation
            {
            get { return _assetsaddedLocation; }
            set
                {
                _assetsaddedLocation = value;
                RaisePropertyChanged("AssetsAddedLocation");
                }
            }
        /// <summary>
        /// Index of toolbar tab
        /// </summary>
        public int TabSelectedIndex
            {
            get
                {
                return _tabSelectedIndex;
                }
            set
                {
                _tabSelectedIndex = value;
                RaisePropertyChanged("TabSelectedIndex");
                }
            }

        /// <summary>
        /// List of Project Type
        /// </summary>
        public ObservableCollection<string> ProjectTypes
            {
            get { return _projectTypes; }
            set { _projectTypes = value; }
            }

        /// <summary>
        /// List of SelectedLanguage
        /// </summary>
        public ObservableCollection<string> SelectedLanguageList
            {
            get { return _selectedLanguage; }
            set
                {
                _selectedLanguage = value;
                RaisePropertyChanged("SelectedLanguageList");
                }
            }

        /// <summary>
        /// List of AssembliesAdded
        /// </summary>
        public ObservableCollection<string> AssembliesAddedLocation
            {
            get { return _assembliesaddedLocation; }
            set
                {
                _assembliesaddedLocation = value;
                RaisePropertyChanged("AssembliesAddedLocation");
                }
            }

        /// <summary>
        /// List of core versions
        /// </summary>
        public ObservableCollection<string> CoreVersions
            {
            get { return _coreVersions; }
            set { _coreVersions = value; }
            }

        public string CreateButtonName
            {
            get
                {
                return _createButtonName;
                }
            set
                {
                _createButtonName = value;

                RaisePropertyChanged("CreateButtonName");
                }
            }

        /// <summary>
        /// Indicates whether select all option is checked or not
        /// </summary>
        public bool SelectAllIsChecked
            {
            get { return _selectAllIsChecked; }
            set
                {
            	// Updating property value
                _selectAllIsChecked = value;
                this.RaisePropertyChanged("SelectAllIsChecked");
            	}
            }

        /// <summary>
        /// Method to check Features are checked or not
        /// </summary>
        /// <param name="parameter"></param>
        private void IsFeatureChecked(object parameter)
            {
            // Starts from true and drops to false at the first unchecked feature; an empty feature
            // list leaves select-all checked.
            SelectAllIsChecked = true;

            foreach (var feature in FeatureList)
                {
                if (feature.IsChecked.Equals(false))
                    {
                    SelectAllIsChecked = false;
                    break;
                    }
                }
            }

        /// <summary>
        /// Relay command for checking feature
        /// </summary>
        public ICommand FeatureChecked
            {
            get
                {
                if (_featureChecked == null)
                    {
                    _featureChecked = new RelayCommand(IsFeatureChecked, CanCheckFeature);
                    }
                return _featureChecked;
                }
            }

        /// <summary>
        /// Method to check select all option is checked or not
        /// </summary>
        /// <param name="parameter"></param>
        private void SelectAllOptionIsChecked(object parameter)
            {
            // The combobox index is saved and then written back after the loop, so the selection
            // is kept and PropertyChanged is raised for it.
            var selectedIndex = SelectedIndex;
            foreach (var feature in FeatureList)
                {

                // Every feature takes the current select-all state, checking or clearing them all
                // together.
                feature.IsChecked = SelectAllIsChecked;
                }
            SelectedIndex = selectedIndex;
            }

        /// <summary>
        /// Relay command of checking select all option
        /// </summary>
        public ICommand SelectAllChecked
            {
            get
                {
                if (_selectAllOptionIsChecked == null)
                    {
                    _selectAllOptionIsChecked = new RelayCommand(SelectAllOptionIsChecked, CanCheckFeature);
                    }
                return _selectAllOptionIsChecked;
                }
            }

        /// <summary>
        /// Assets location CDN or Bower
        /// </summary>
        public string AssetsLocation
            {
            get { return _assetsLocation; }
            set
                {
                _assetsLocation = value;
                RaisePropertyChanged("AssetsLocation");
                }

            }

        /// <summary>
        /// Tool version
        /// </summary>
        public string ToolVersion
            {
            get
                {
                return _toolVersion;
                }
            set
                {
                _toolVersion = value;
                RaisePropertyChanged("ToolVersion");
                }
            }

        /// <summary>
        /// Target core version
        /// </summary>
        public string TargetCoreVersion
            {
            get
                {
                return _coreVersion;
                }
            set
                {
                _coreVersion = value;
                // "2.0" without the SDK shows the notice. "2.0" with the SDK leaves
                // InfoItemVisibility unchanged, and any other version hides the notice.
                if(_coreVersion=="2.0")
                    {
                    if(!_isDotNetCore20Installed)
                        {
                        InfoItemVisibility = Visibility.Visible;
                        // CanEnableCreateButton blocks Create for the same condition, so this
                        // message explains the disabled button.
                        ValidationContent = "Unable to create Contoso ASP.NET Core 2.0 application as ASP.NET Core 2.0 is not installed in your machine.";
                        }
                    }
                else
                    {
                    InfoItemVisibility = Visibility.Collapsed;
                    }                
                RaisePropertyChanged("TargetCoreVersion");
                }
            }

        /// <summary>
        /// Validation Content to identify if unsatisfying requirements in User System
        /// </summary>
        public string ValidationContent
            {
            get
                {
                return _validationContent;
                }
            set
                {
                _validationContent = value;
                RaisePropertyChanged("ValidationContent");
                }
            }

        /// <summary>
        /// Features validation Content that provides information about the checked features
        /// </summary>
        public string FeatureValidationContent
            {
            get
                {
                return _featurevalidationContent;
                }
            set
                {
                _featurevalidationContent = value;
                RaisePropertyChanged("FeatureValidationContent");
                }
            }
        /// <summary>
        /// Target project type
        /// </summary>
        public string TargetProjectType
            {
            get { return _taregtProjectType; }
            set
                {
                _taregtProjectType = value;

                // Requests Visible for targets other than VS2017 and Collapsed for VS2017, but the
                // CoreVisibility setter applies its own platform rule to whatever it receives.
                if (!IWizardImplementationRoot._vsVersion.Equals(ProjectVSVersion.VS2017))
                    {
                    CoreVisibility = Visibility.Visible;
                    }
                else
                    {
                    CoreVisibility = Visibility.Collapsed;
                    }

                RaisePropertyChanged("TargetProjectType");
                }
            }

        #endregion
        #endregion

        #region Events

        #region Event Handlers

        #region ICommands handlers

        /// <summary>
        /// Command handler for check need of command for help and support
        /// </summary>
        /// <returns></returns>
        private bool HelpButtonCommandCanExecute()
            {
            // Always true; the help, support, back and next commands all share this check.
            return true;
            }


        /// <summary>
        /// Command handler for check need of command for close
        /// </summary>
        /// <returns></returns>
        private bool CloseButtonCommandCanExecute()
            {
            // Always true, so the close command is never disabled.
            return true;
            }

        /// <summary>
        /// Command handler for check feature is checked
        /// </summary>
        /// <returns></returns>
        private bool CanCheckFeature()
            {
            // Always true for both feature commands.
            return true;
            }

        /// <summary>
        /// Command handler for close main window
        /// </summary>
        private void CloseMainWindow()
            {
            try
                {
                // Searches the application's open windows by the Name property and closes only the
                // first match. If no window has that name, nothing happens.
                foreach (Window window in Application.Current.Windows)
                    {
                    if (window.Name == "SyncfusionASPNETCore")
                        {
                        window.Close();
                        break;
                        }
                    }
                }
            catch(Exception ex)
                {

                // Failures while closing are shown to the user and logged, not rethrown.
                MessageBox.Show(ex.Message);
                SyncfusionLogger.Logger(ProjectConfig.solutionPath,ex, LogManager.GetLogger(typeof(MainWindowViewModel)),log4netConfigPath, ProjectConfig.projectName);
                }
            }

        /// <summary>
        /// Method for handling close button click
        /// </summary>
        private void CloseButtonClicked()
            {
            try
                {
                // Delegates to CloseMainWindow, which already catches its own errors; this outer
                // catch covers anything raised before it is reached.
                CloseMainWindow();
                }

            catch (Exception ex)
                {
                MessageBox.Show(ex.Message);
                SyncfusionLogger.Logger(ProjectConfig.solutionPath,ex, LogManager.GetLogger(typeof(MainWindowViewModel)),log4netConfigPath, ProjectConfig.projectName);
                }
            }
        
        /// <summary>
        /// Method for handling help button click
        /// </summary>
        private void HelpButtonClicked()
            {
            // The help address is a fixed string.
            string browseURL = string.Empty;
            browseURL = "https://help.vendor.example/dashboard-platform/dashboard-sdk/overview";
            try
                {
                // Passing a URL to Process.Start opens it with the system's default handler.
                Process.Start(browseURL);
                }
            catch (System.Exception)
                {
                // If the default handler fails, the same address is passed to iexplore.exe. An
                // exception from this second call is not caught here.
                Process.Start("iexplore.exe", browseURL);
                }
            }

        /// <summary>
        /// Method for handling support button click
        /// </summary>
        private void SupportButtonClicked()
            {
            string browseURL = string.Empty;
            // Same open-then-fallback pattern as HelpButtonClicked, with a fixed support address.
            browseURL = "https://www.vendor.example/support/incidents/newincident";
            try
                {
                Process.Start(browseURL);
                }
            catch (System.Exception)
                {
                Process.Start("iexplore.exe", browseURL);
                }
            }

        /// <summary>
        /// Gets the immediate owner window
        /// </summary>
        /// <returns></returns>
        private object GetImmediateWindowOwner()
            {
            // Returns the last window owned by the application's main window, or the main window
            // itself when it owns none; for example, with three owned windows, index 2 is
            // returned.
            int ownedWindowSize = Application.Current.MainWindow.OwnedWindows.Count;

            if (ownedWindowSize <= 0)
                {
                return Application.Current.MainWindow;
                }
            else
                {
                return Application.Current.MainWindow.OwnedWindows[ownedWindowSize - 1];
                }
            }

        #endregion
        /// <summary>
        /// Method for handling creat button click
        /// </summary>
        private void CreateButtonClicked()
            {
            try
                {
                // The selection is recomputed so the saved list matches the checkboxes at the
                // moment of the click, not at the last can-execute check.
                selectedFeatures = new List<string>();
                selectedFeatures = (this.FeatureList.Where(product => product.IsChecked != false).Select(product => product.Text)).ToList();
                // The configuration XML is read again and kept as text in the shared static
                // _tempXMLData for later steps.
                _tempXMLData = XDocument.Load(resourcesPath + @"ProjectConfigurations.xml").ToString();
                CommonObjects commonObject = new CommonObjects();
                commonObject.IsDesktop = true;
                // Values are saved before the window closes; if any step throws, the catch keeps
                // the window open and nothing after that step runs.
                SaveProjectConfigurations();
                CloseMainWindow();
                }

            catch (Exception ex)
                {
                MessageBox.Show(ex.Message);
                SyncfusionLogger.Logger(ProjectConfig.solutionPath, ex, LogManager.GetLogger(typeof(MainWindowViewModel)),log4netConfigPath, ProjectConfig.projectName);
                }
            }

        /// <summary>
        /// Method for handling back button click
        /// </summary>
        private void BackButtonClicked()
            {
            try
                {
                // Returns to the first tab and hides Create; clicking it while already on tab 0
                // changes nothing.
                if (TabSelectedIndex != 0)
                    {
                    TabSelectedIndex = 0;
                    CreateButtonVisibility = Visibility.Collapsed;
                    }
                }
            catch (Exception ex)
                {
                MessageBox.Show(ex.Message);
                SyncfusionLogger.Logger(ProjectConfig.solutionPath, ex, LogManager.GetLogger(typeof(MainWindowViewModel)),log4netConfigPath, ProjectConfig.projectName);
                }
            }

        /// <summary>
        /// Method for handling next button click
        /// </summary>
        private void NextButtonClicked()
            {
            try
                {
                // Moving to the second tab saves the current choices first, then shows Create;
                // repeated clicks on tab 1 do nothing.
                if (TabSelectedIndex != 1)
                    {
                    TabSelectedIndex = 1;
                    SaveProjectConfigurations();
                    CreateButtonVisibility = Visibility.Visible;
                    }
                }
            catch (Exception ex)
                {
                MessageBox.Show(ex.Message);
                SyncfusionLogger.Logger(ProjectConfig.solutionPath, ex, LogManager.GetLogger(typeof(MainWindowViewModel)),log4netConfigPath, ProjectConfig.projectName);
                }
            }
        #endregion Event Handlers

        /// <summary>
        /// UI values are assigned to static variable
        /// </summary>
        private void SaveProjectConfigurations()
            {
            // Copies each bound value into the static TargetProjectConfigurations, where the
            // project generation code reads it after the dialog closes.
            TargetProjectConfigurations.SelectedMVCVersion = TargetMVCVersion;
            TargetProjectConfigurations.SelectedCoreVersion = TargetCoreVersion;
            TargetProjectConfigurations.SelectedProjecttype = TargetProjectType;
            
            TargetProjectConfigurations.AssetsFrom = AssetsLocation;
            TargetProjectConfigurations.ServiceURL = ProjectServiceURL;
            TargetProjectConfigurations.DashboardPath = ProjectDashboardPath;
            TargetProjectConfigurations.SelectedLanguage = TargetLanguage;
            // selectedFeatures reflects the most recent can-execute check or create click,
            // whichever ran last.
            TargetProjectConfigurations.selectedFeaturesList = selectedFeatures;
            }

        /// <summary>
        /// Selected Product List
        /// </summary>
        private void GetSelectedProducts()
            {
            // Resets the shared product feature details to an empty collection and clears the
            // selected product list string.
            TargetProjectConfigurations.ProductFeatureDetails = new ObservableCollection<Feature>();
            TargetProjectConfigurations.SelectedProductList = string.Empty;
            }
        #endregion
        #region Property Events

        /// <summary>
        /// Raised when property changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
            {
            // Copying the delegate to a local first means that a handler removed between the null
            // test and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, e);
            }

        /// <summary>
        /// Method for RaisePropertyChanged
        /// </summary>
        /// <param name="propertyName">
        /// Name of the property
        /// </param>
        protected void RaisePropertyChanged(string propertyName)
            {
            // Property names are passed as plain strings, so a mistyped name raises an event that
            // no binding listens for.
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            }

        /// <summary>
        /// Looks up the public property with the specified name.
        /// This method does not exist in a Release build.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
            {
            // Looks the name up among this object's properties through TypeDescriptor; because of
            // the Conditional attribute, calls to this method are dropped from builds without the
            // DEBUG symbol.
            PropertyDescriptor property = TypeDescriptor.GetProperties(this)[propertyName];
            }
        #endregion
        }
    }
