using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace DashboardApplication
{
    /// <summary>
    /// This class is used to create directory if it is not exist.
    /// </summary>
    public static class DirectoryCreator
    {       
        /// <summary>
        /// This function is used to create directory if it is not exist.
        /// </summary>
        /// <param name="directoryPath">Pass the respective directory path</param>
        /// <returns>Returns true if directory is present</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal static bool CreateDirectory(string directoryPath)
        {
            // Starts false so that any caught failure below falls through and returns false
            // instead of throwing to the caller.
            bool isDirectory = false;
            ////Checking the directory already exists.
            if (new DirectoryInfo(directoryPath).Exists)
            {
                // An existing directory counts as success and is never touched or re-created.
                isDirectory = true;
            }
            else
            {
                try
                {
                    // CreateDirectory also creates every missing parent folder in the path, so one
                    // call covers a whole nested path.
                    Directory.CreateDirectory(directoryPath);
                    isDirectory = true;
                }
                catch (IOException exception)
                {
                    // Each caught failure is only logged; the caller learns of it solely through
                    // the false return value.
                    ExceptionLog.WriteExceptionLog(exception);
                }
                catch (UnauthorizedAccessException unauthorizedException)
                {
                    ExceptionLog.WriteExceptionLog(unauthorizedException);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    ExceptionLog.WriteExceptionLog(argumentNullException);
                }
                catch (ArgumentException argumentException)
                {
                    ExceptionLog.WriteExceptionLog(argumentException);
                }
                catch (NotSupportedException notSupportedException)
                {
                    ExceptionLog.WriteExceptionLog(notSupportedException);
                }
            }

            // True means the directory existed or was just created; false means creation threw one
            // of the caught exceptions.
            return isDirectory;
        }
    }
}
