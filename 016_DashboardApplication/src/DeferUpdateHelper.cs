/*
 * Keeps one on/off flag for deferred updates in a small XML file under the user's roaming
 * application-data folder. Reading the flag creates the file with a False state when it is
 * missing. Changing the flag rewrites that file. Every failure is logged and swallowed, so callers
 * see false or no change.
 */
#region namespaces
using System;
using System.IO;
using System.Linq;
using System.Xml;
#endregion namespaces

namespace DashboardApplication
{
    /// <summary>
    /// DeferUpdateHelper class to process easy deployment deferupdate utilities
    /// </summary>
    public class DeferUpdateHelper
    {
        /// <summary>
        /// The folder, the settings constant and the file name are joined as they are, with no
        /// separator added between them.
        /// </summary>
        private static string DeferUpdateSettingsFilePath = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FileAndDirectoryConstants.SyncfusionLogOnSetting, "DeferUpdate.xml");

        internal static bool GetDeferUpdateStateFromSettingsFile()
        {
            bool state = false;
            try
            {
                if (!File.Exists(DeferUpdateSettingsFilePath))
                {
                    CreateDeferUpdateSettingsFile();
                    return false;
                }

                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(DeferUpdateSettingsFilePath);
                XmlNode node = document.SelectSingleNode("//DeferUpdateSettings/State");
                if (node != null)
                {
                    // The text is compared with bool.ToString and is case-sensitive: True turns
                    // the flag on, while true, TRUE or anything else leaves it false.
                    if (node.InnerText.Equals(true.ToString()))
                    {
                        state = true;
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.WriteExceptionLog(exception, string.Empty);
            }

            return state;
        }

        public static void CreateDeferUpdateSettingsFile()
        {
            if (File.Exists(DeferUpdateSettingsFilePath))
            {
                return;
            }

            try
            {
                // Builds a DeferUpdateSettings root with one State child holding False, which is
                // the path the other two methods query.
                XmlDocument doc = new XmlDocument();
                XmlNode rootNode = doc.CreateElement("DeferUpdateSettings");
                doc.AppendChild(rootNode);
                XmlNode stateNode = doc.CreateElement("State");
                stateNode.InnerText = false.ToString();
                rootNode.AppendChild(stateNode);
                // Save fails if the folder is missing. CreateDirectory also makes any missing
                // parent folders and does nothing when the folder already exists.
                if (!File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting))
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting);
                }
                doc.Save(DeferUpdateSettingsFilePath);
            }
            catch (Exception e)
            {
                ExceptionLog.WriteExceptionLog(e, string.Empty);
            }
        }

        internal static void ChangeDeferUpdateSettingsFile(bool isDeferUpdateEnabled)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                // Unlike the reader, this does not create a missing file: Load throws, the error
                // is logged, and the flag is not stored. A file without the State node is left
                // unsaved.
                doc.Load(DeferUpdateSettingsFilePath);
                XmlNode rootNode = doc.SelectSingleNode("//DeferUpdateSettings/State");
                if (rootNode != null)
                {
                    rootNode.InnerText = isDeferUpdateEnabled.ToString();
                    doc.Save(DeferUpdateSettingsFilePath);
                }
            }
            catch (Exception e)
            {
                ExceptionLog.WriteExceptionLog(e, string.Empty);
            }
        }
    }
}
