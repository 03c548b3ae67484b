namespace Syncfusion.ServerInstall.Utils
{
    /// <summary>
    /// Holds general install information settings.
    /// </summary>
    public static class InstallInfo
    {
        /// <summary>
        /// Not set in this class, so it keeps its default value until assigned.
        /// </summary>
        public static ConfigFileLocation ConfigFileLocation;

        static InstallInfo()
        {
        }
    }
}
