namespace DashboardServiceInstallerIisExpress
{
    /// <summary>
    /// Strongly typed access to the console messages in Resource.resx.
    /// </summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("DashboardServiceInstallerIisExpress.Resource", typeof(Resource).Assembly);
                }

                return resourceMan;
            }
        }


        internal static string AlreadyServiceRunningState
        {
            get { return ResourceManager.GetString("AlreadyServiceRunningState", resourceCulture); }
        }

        internal static string EnterServiceLibraryPath
        {
            get { return ResourceManager.GetString("EnterServiceLibraryPath", resourceCulture); }
        }

        internal static string FileNotFound
        {
            get { return ResourceManager.GetString("FileNotFound", resourceCulture); }
        }

        internal static string Hint
        {
            get { return ResourceManager.GetString("Hint", resourceCulture); }
        }

        internal static string IisExpressnotification
        {
            get { return ResourceManager.GetString("IisExpressnotification", resourceCulture); }
        }

        internal static string UnableToFind
        {
            get { return ResourceManager.GetString("UnableToFind", resourceCulture); }
        }

        internal static string ValidateService
        {
            get { return ResourceManager.GetString("ValidateService", resourceCulture); }
        }
    }
}
