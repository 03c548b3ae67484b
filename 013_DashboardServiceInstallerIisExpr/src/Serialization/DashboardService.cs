/*
 * Persists the dashboard service settings as XML: the service URL, the registered run identifiers
 * and a custom-path flag. A single static XmlSerializer is created once for the settings type and
 * shared by both operations. Reads and writes swallow every exception, so callers never see I/O or
 * format errors.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Serialization;

namespace DashboardServiceInstallerIisExpress.Serialization
{
    public class DashboardServicePreviewSettings
    {
        /// <summary>
        /// Creating the collection here means DashboardServiceInstances is never null, even on a
        /// fresh instance used when no file was read.
        /// </summary>
        public DashboardServicePreviewSettings()
        {
            DashboardServiceInstances = new Collection<Guid>();
        }

        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "Reviewed")]
        public string ServiceUrl { get; set; }

        public Collection<Guid> DashboardServiceInstances { get; private set; }

        public bool IsCustomLibraryPath { get; set; }
    }

    public static class DashboardServiceSerialization
    {
        private static XmlSerializer previewSerializer = new XmlSerializer(typeof(DashboardServicePreviewSettings));

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        public static void Serialize(DashboardServicePreviewSettings settings, string path)
        {
            try
            {
                using (var sw = new StreamWriter(path))
                {
                    previewSerializer.Serialize(sw, settings);
                }
            }
            catch (Exception)
            {
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        public static DashboardServicePreviewSettings Deserialize(string path)
        {
            var settings = new DashboardServicePreviewSettings();

            try
            {
                using (var sw = new StreamReader(path))
                {
                    settings = (DashboardServicePreviewSettings)previewSerializer.Deserialize(sw);
                }
            }
            catch (Exception)
            {
            }

            return settings;
        }
    }
}
