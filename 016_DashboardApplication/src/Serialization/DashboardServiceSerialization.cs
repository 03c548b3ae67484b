using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Serialization;

namespace DashboardApplication.Serialization
{
    /// <summary>
    /// Serialization class for dashboard service setting. 
    /// </summary>
    public class DashboardServicePreviewSettings
    {
        /// <summary>
        /// Constructor. 
        /// </summary>
        public DashboardServicePreviewSettings()
        {
            // Starts with an empty list, so callers can add instances to a new object without a
            // null check.
            DashboardServiceInstances = new System.Collections.Generic.List<Guid>();
        }

        /// <summary>
        /// Property to store the process id. 
        /// </summary>
        public int ProcessId { get; set; }

        /// <summary>
        /// Property to store the service url. 
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        public string ServiceUrl { get; set; }

        /// <summary>
        /// Property to store the dashboard instances that was created from the designer. 
        /// </summary>
        public System.Collections.Generic.List<Guid> DashboardServiceInstances { get; set; }

        /// <summary>
        /// Property to store the dashboard service viewer url. 
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        public string ViewerUrl { get; set; }
    }

    /// <summary>
    /// Static class contains the serialization method for dashboard service.
    /// </summary>
    public static class DashboardServiceSerialization
    {
        /// <summary>
        /// Built once and reused by every call, so the type-mapping cost of XmlSerializer is paid
        /// only once.
        /// </summary>
        private static readonly XmlSerializer previewSerializer
                            = new XmlSerializer(typeof(DashboardServicePreviewSettings));

        /// <summary>
        /// Method to deserialize the setting from the file.
        /// </summary>
        /// <param name="path">Path to read the file.</param>
        /// <returns>Returns the service settings.</returns>
        public static DashboardServicePreviewSettings Deserialize(string path)
        {
            // This empty instance is what the caller gets when the file cannot be read or parsed.
            DashboardServicePreviewSettings settings = new DashboardServicePreviewSettings();
            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    settings = (DashboardServicePreviewSettings)previewSerializer.Deserialize(reader);
                }
            }
            catch (ArgumentNullException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (ArgumentException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (FileNotFoundException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (DirectoryNotFoundException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (IOException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (InvalidOperationException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            return settings;
        }

        /// <summary>
        /// Method to serialize the setting to the file.
        /// </summary>
        /// <param name="settings">Settings object that should be saved.</param>
        /// <param name="path">File path to save settings.</param>
        public static void Serialize(DashboardServicePreviewSettings settings, string path)
        {
            try
            {
                // Overwrites any existing file. Errors raised inside XmlSerializer.Serialize are
                // not caught here and reach the caller.
                using (StreamWriter writer = new StreamWriter(path))
                {
                    previewSerializer.Serialize(writer, settings);
                }
            }
            catch (ArgumentNullException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (ArgumentException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (FileNotFoundException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (DirectoryNotFoundException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (IOException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
        }
    }
}
