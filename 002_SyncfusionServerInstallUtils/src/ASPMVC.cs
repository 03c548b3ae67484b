/*
 * Reports ASP.NET MVC availability from the "ASPMVC" section through XMLParser. Each property
 * creates a new parser and reads one entry by its index. Entries 0 and 3 count as present when
 * they are non-empty, and entry 4 is tested against the text "False". IsMVCInstalled combines all
 * three checks.
 */
namespace Syncfusion.ServerInstall.Utils
{
    /// <summary>
    /// Provides Microsoft ASP.NET MVC Framework install information.
    /// </summary>
    public static class ASPMVC
    {
        #region Variables
        private static string tagName = "ASPMVC";
        #endregion
      
        #region Public methods

        public static bool IsMVC4Installed
        {
            get
            {
                if (new XMLParser().XMLParses(0, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }

        public static bool IsMVC5Installed
        {
            get
            {
                if (new XMLParser().XMLParses(3, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }

        public static bool IsVS2017MVCInstalled
        {
            get
            {
                // Only the exact text "False" gives false here. Any other value, including an
                // empty string, gives true.
                if (new XMLParser().XMLParses(4, tagName) == "False")
                {
                    return false;
                }
                return true;
            }
        }

        public static bool IsMVCInstalled
        {
            get
            {
                // The checks short-circuit, so the later entries are read only when the earlier
                // ones are empty.
                if (IsMVC4Installed || IsMVC5Installed || IsVS2017MVCInstalled)
                {
                    return true;
                }
                return false;

            }
        }

        #endregion
    }
}
