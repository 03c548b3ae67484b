using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DashboardWidget.Constants
{
    /// <summary>
    /// Provides file path and methods related to Input/Output
    /// </summary>
    internal static class DirectoryConst
    {
        /// <summary>
        /// Temp directory path used to create widget
        /// </summary>
        internal static string TempDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Syncfusion\DashboardDesigner\CustomWidgetTemp\";

        /// <summary>
        /// Current execution directory path
        /// </summary>
        internal static string CurrentDirectory = Environment.CurrentDirectory + @"\";

        /// <summary>
        /// Create a folder named "CustomWidgetTemp" in the Current User's Application Data folder
        /// </summary>
        internal static void CreateTempDirectory()
        {
            // Any files left from an earlier run are removed first, so each command starts from an
            // empty temp folder.
            if (Directory.Exists(TempDirectory))
            {
                Directory.Delete(TempDirectory, true);
            }
            Directory.CreateDirectory(TempDirectory);
        }

        /// <summary>
        /// Delete the folder named "CustomWidgetTemp" in the Current User's Application Data folder
        /// </summary>
        internal static void DeleteTempDirectory()
        {
            if (Directory.Exists(DirectoryConst.TempDirectory))
            {
                Directory.Delete(DirectoryConst.TempDirectory, true);
            }
        }

        /// <summary>
        /// Copies all files from source directory to destination directory 
        /// (including all its sub folders and file)
        /// </summary>
        /// <param name="sourceDirName">Source Directory</param>
        /// <param name="destDirName">Destination Direcory</param>
        /// <param name="copySubDirs">Boolean value whether to copy its sub folders and file</param>
        /// <param name="isInitial">Boolean value to indicate whether it is first call</param>
        internal static void CopyDirectory(string sourceDirName, string destDirName, bool copySubDirs, bool isInitial)
        {
            // GetDirectories runs before the Exists check, so a missing source throws from that
            // call and not from the message below.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: "+ sourceDirName);
            }

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }
            FileInfo[] files = dir.GetFiles();
            string temppath;
            foreach (FileInfo file in files)
            {
                temppath = Path.Combine(destDirName, file.Name);
                // Existing files at the destination are overwritten.
                file.CopyTo(temppath, true);
            }

            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    // Only the top-level "output" folder is skipped, so packing never copies
                    // earlier archives into the new one; nested folders named "output" are still
                    // copied.
                    if ((isInitial && subdir.Name != "output") || !isInitial)
                    {
                        temppath = Path.Combine(destDirName, subdir.Name);
                        // Recursive calls pass isInitial as false, so the "output" exclusion
                        // applies only at the first level.
                        CopyDirectory(subdir.FullName, temppath,true,false);
                    }
                }
            }
        }
    }
}
