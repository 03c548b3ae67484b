using System;
using System.IO;
using System.Net;

namespace Syncfusion.Dashboard.Base.Data.Connection
{
    /// <summary>
    /// Where a file data source's file comes from: a local path, or a link to a file in cloud
    /// storage that is fetched to a local copy.
    /// </summary>
    public class ConnectionModel
    {
        /// <summary>The kinds of file a file data source reads.</summary>
        public enum FileTypeInfo
        {
            Excel,
            Csv,
            Json,
            Txt,
            XML,
            Access,
            XER,
            TextFile,
            MsAccess,
            CSV = Csv,
            JSON = Json,
            Xls = Excel,
            Xml = XML
        }

        /// <summary>
        /// Returns the local path of the data source's file: its own path, or for a cloud file the
        /// copy fetched from the cloud link (with the cloud user's credentials) into a temporary folder.
        /// </summary>
        public static string GetFilePathForCloudData(ConnectionParameters parameters)
        {
            if (!parameters.IsCloud || string.IsNullOrEmpty(parameters.CloudLink))
            {
                return parameters.FilePath;
            }

            var name = string.IsNullOrEmpty(parameters.ServerFileName) ? Path.GetFileName(new Uri(parameters.CloudLink).LocalPath) : parameters.ServerFileName + parameters.ServerFileExtension;
            var folder = Path.Combine(Path.GetTempPath(), "DashboardCloudData", parameters.ItemId == Guid.Empty ? Guid.NewGuid().ToString("N") : parameters.ItemId.ToString("N"));
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            using (var client = new WebClient())
            {
                if (!string.IsNullOrEmpty(parameters.CloudUserName))
                {
                    client.Credentials = new NetworkCredential(parameters.CloudUserName, parameters.CloudPassword);
                }

                client.DownloadFile(parameters.CloudLink, path);
            }

            return path;
        }
    }
}
