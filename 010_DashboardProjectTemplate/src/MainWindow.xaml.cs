/*
 * Hosts the wizard's main chromeless window and the static store of values shared across the
 * wizard. The three-argument constructor first sets ASP.NET Core as the target platform on
 * ProjectConfigurator and then loads the XAML. It then stores the Visual Studio project in
 * TargetProjectConfigurations.Project, where other code can read it. TargetProjectConfigurations
 * keeps the user's selections in static fields, so their values last for the whole process and are
 * visible to any code in the assembly.
 */
#region

using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using EnvDTE;
using WebProjectWizardBase;
using WizardBase;
using Syncfusion.Windows.Tools.Controls;

#endregion

namespace DashboardProjectTemplate
{
    /// <summary>
    /// Main window class
    /// </summary>
    public partial class MainWindow : ChromelessWindow
    {
        #region Constructor

        public MainWindow()
        {
            this.InitializeComponent();
        }
        public MainWindow(EnvDTE.Project project, PlatFormName platformName, bool CDNExit)
            : base()
        {
            ProjectConfigurator.targetPlatform = TargetPlatform.AspNetCore;
            this.InitializeComponent();
            TargetProjectConfigurations.Project = project;
        }
        #endregion

        #region User Defined Events

        private void SyncfusionASPNETCore_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Compares the key's name as text; Key.Escape.ToString() gives "Escape", so only the
            // Escape key closes the window.
            if (e.Key.ToString() == "Escape")
                this.Close();
        }

        #endregion
    }


    static class TargetProjectConfigurations
    {
        /// <summary>
        /// Starts null, unlike the string fields, which start empty, so readers must handle null
        /// until something assigns a list.
        /// </summary>
        public static List<string> selectedFeaturesList;
        public static System.Collections.ObjectModel.ObservableCollection<Feature> ProductFeatureDetails;
        public static string SelectedProjecttype = string.Empty;
        public static string SelectedCoreVersion = string.Empty;
        public static string SelectedMVCVersion = string.Empty;
        public static string SelectedViewEngine = string.Empty;
        public static string SelectedTheme = string.Empty;
        public static string SelectedLanguage = string.Empty;

        public static string AssetsFrom = string.Empty;
        public static string AssembliesFromGac = string.Empty;
        public static string ServiceURL = string.Empty;
        public static string DashboardPath = string.Empty;
        public static string SelectedProductList = string.Empty;
        /// <summary>
        /// Gets and sets the value of the current selected project.
        /// </summary>
        public static EnvDTE.Project Project = null;
        public static string CloseWindowMessage = string.Empty;


    }
}
