namespace DashboardWindowsServiceInstaller.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DashboardWindowsServiceInstaller.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Dashboard_Service_Installer {
            get {
                return ResourceManager.GetString("Dashboard_Service_Installer", resourceCulture);
            }
        }

        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        internal static string Install {
            get {
                return ResourceManager.GetString("Install", resourceCulture);
            }
        }

        internal static string Invalid_argument__exception_thrown {
            get {
                return ResourceManager.GetString("Invalid_argument__exception_thrown", resourceCulture);
            }
        }

        internal static string Restart {
            get {
                return ResourceManager.GetString("Restart", resourceCulture);
            }
        }

        internal static string Restarting {
            get {
                return ResourceManager.GetString("Restarting", resourceCulture);
            }
        }

        internal static string Service_Not_Installed {
            get {
                return ResourceManager.GetString("Service_Not_Installed", resourceCulture);
            }
        }

        internal static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }

        internal static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }

        internal static string Syncfusion_Dashboard_Service_has_Stopped {
            get {
                return ResourceManager.GetString("Syncfusion_Dashboard_Service_has_Stopped", resourceCulture);
            }
        }

        internal static string Syncfusion_Dashboard_Service_is_not_installed {
            get {
                return ResourceManager.GetString("Syncfusion_Dashboard_Service_is_not_installed", resourceCulture);
            }
        }

        internal static string Syncfusion_Dashboard_Service_is_Paused {
            get {
                return ResourceManager.GetString("Syncfusion_Dashboard_Service_is_Paused", resourceCulture);
            }
        }

        internal static string Syncfusion_Dashboard_Service_is_Running {
            get {
                return ResourceManager.GetString("Syncfusion_Dashboard_Service_is_Running", resourceCulture);
            }
        }

        internal static string Uninstall {
            get {
                return ResourceManager.GetString("Uninstall", resourceCulture);
            }
        }
    }
}
