using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using DashboardApplication.ViewModel;

namespace DashboardApplication.Serialization
{
    /// <summary>
    /// Serialization class for the preview settings.  
    /// </summary>
    public class PreviewSettings
    {
        /// <summary>
        /// Property to Store whether service is configured or not. 
        /// </summary>
        public bool IsServiceConfigured { get; set; }

        /// <summary>
        /// Property to Store the Preview Mode Selected by the User. 
        /// </summary>
        public PreviewMode PreviewMode { get; set; }

        /// <summary>
        /// This is an internal field, so XmlSerializer never writes or reads it. After Deserialize
        /// it always holds its default value, and it must be set again in code.
        /// </summary>
        internal PreviewServiceType ServiceType;

        /// <summary>
        /// Property to Store the Service Url Entered by the User. (web preview mode) 
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        public string ServiceUrl { get; set; }
    }

    /// <summary>
    /// A class to serialize and deserialize preview settings.  
    /// </summary>
    public static class PreviewSettingSerializer
    {
        #region static fields
        /// <summary>
        /// Created once and shared across calls, so the serializer setup runs only a single time.
        /// </summary>
        private static readonly XmlSerializer previewSerializer
                            = new XmlSerializer(typeof(PreviewSettings));
        #endregion

        /// <summary>
        /// Method to deserialize the setting from the file.  
        /// </summary>
        /// <param name="path">Path to read the file.</param>
        /// <returns>Returns the preview settings.</returns>
        public static PreviewSettings Deserialize(string path)
        {
            // Returned as is when reading fails: IsServiceConfigured is false, PreviewMode has its
            // default enum value, and ServiceUrl is null.
            PreviewSettings settings = new PreviewSettings();
            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    settings = (PreviewSettings)previewSerializer.Deserialize(reader);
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
        public static void Serialize(PreviewSettings settings, string path)
        {
            try
            {
                // Replaces any existing file. Errors raised by XmlSerializer while writing are not
                // caught here and reach the caller.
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
