/*
 * Holds the wizard's settings as static fields shared across a run: RunStarted fills them from the
 * dialog, and RunFinished reads the language, asset flags, core version and _isProceed. The two
 * getters return the selections stored as products and theme. Also declares enums for core
 * versions, message types, project types, frameworks and platforms.
 */
using System;
using System.Collections.Generic;
using WebProjectWizardBase;

namespace DashboardProjectTemplate 
{
    internal static class ProjectConfigurator
    {
        public static string GetSelectedProducts()
        {
            return selectedProducts;
        }

        public static string GetDesktopTheme()
        {
            return deskTheme;
        }

        public static string selectedProducts = string.Empty;       
        public static string serviceURL = string.Empty;
        public static string dashboardPath = string.Empty;
        public static string deskTheme  = string.Empty;
        public static List<string> selctedFeatures;
        public static bool assetsFrombower = false;
        public static bool assetsFromlocal = false;
        public static bool assetsFromcdn = false;
        public static ProjectVSVersion targetVisualStudioVersion;
        public static ProjectFrameworkVersions targerFrameworkVersion;
        /// <summary>
        /// Holds CSharp or VBNET as set by RunStarted; RunFinished uses it as the MVC template
        /// folder name.
        /// </summary>
        public static string targetLanguage = String.Empty; 
        public static string AssetLocation = string.Empty;
        public static string targetFramework = string.Empty;
        public static MVCProjectVersions targetMVCVersion;
        public static ASPNETCoreVersion coreVersion;
        public static ASPNETCoreProjectType coreprojectType;
        public static ASPProjectTemplate aspprojectType;
        public static TargetPlatform targetPlatform;
        /// <summary>
        /// Set back to true by each RunFinished; while false, RunStarted skips the dialog and
        /// cancels the run.
        /// </summary>
        public static bool _isProceed = true;
    }

    /// <summary>
    /// Describes .NETCore Services.
    /// </summary>
    public enum CoreType
    {
        NETCore10,
        NETCore11,
        NETCore20,
    }

    /// <summary>
    /// Describes Message Type.
    /// </summary>
    public enum MessageType
    {
        SyncfusionBowerInstallWithoutInternet,
    }

    /// <summary>
    /// Describes Message Type.
    /// </summary>
    public enum MissingMessageType
    {
        /// <summary>
        /// Numbered from 1; RunFinished passes the literal 1, which matches MissingNuGet, to the
        /// missing-packages prompt.
        /// </summary>
        MissingNuGet = 1,
        MissingScript = 2,
        MissingAssemblies = 3,
    }

    /// <summary>
    /// Describes Project Type.
    /// </summary>
    public enum ProjectType
    {
        NETCore,
        NETFramework,
    }

    /// <summary>
    /// Describe Target Framework.
    /// </summary>
    public enum TargetFramework
    {
        net0,
        net35,
        net40,
        net45,
        net451,
        net452,
        net46,
        net461,
        net462,
    }

    /// <summary>
    /// Describe Target Platform.
    /// </summary>
    public enum TargetPlatform
    {
        /// <summary>
        /// RunStarted compares the template's $TargetPlatform$ text with these names through
        /// ToString, so renaming a member changes which templates match.
        /// </summary>
        AspNetCore,
        ASPNETMVC,
        ASPNET,
        None,
    }
}
