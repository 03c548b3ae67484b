namespace DashboardApplication.DataConnection.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using DashboardApplication.DataConnection.DataProvider;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;

    /// <summary>
    /// The steps of the data source wizard's web data (REST API) connection: the data source that a
    /// connector's metadata file describes, and the credentials its requests carry.
    /// </summary>
    internal static class DataSourceWizardHelper
    {
        /// <summary>
        /// Reads the data source that the metadata file describes (a data source file as the
        /// designer writes it) and the schema of the connection it names.
        /// </summary>
        /// <param name="metadata">The content of the metadata file.</param>
        /// <param name="user">The signed-in user the schema is read for.</param>
        /// <param name="fileName">The name the metadata is kept under while it is read.</param>
        /// <param name="param">Takes the connection parameters of the described data source.</param>
        /// <param name="connectionType">Takes the connection type of the described data source.</param>
        /// <param name="connectionProperty">Takes the connection settings of the described data source.</param>
        /// <param name="isConnectionStatusInfoEnabled">Whether the waiting box tells each step of the reading.</param>
        /// <returns>The schema of the described data source.</returns>
        internal static List<SchemaInfo> RetrieveSchemaInfo(byte[] metadata, CurrentUser user, string fileName, ref ConnectionParameters param, ref ConnectionProviderType connectionType, ref ConnectionSettings connectionProperty, bool isConnectionStatusInfoEnabled)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(string.IsNullOrEmpty(fileName) ? Guid.NewGuid().ToString() : fileName) + FileAndDirectoryConstants.DashboardDataSourceExtension);
            File.WriteAllBytes(path, metadata);
            DataSource dataSource;
            try
            {
                DashboardSerializableParameters parameters = new DashboardOrganizer(new DashboardSerializableParameters(), path).DeserializeAllDataSourceObjects();
                dataSource = parameters.DataSources.First();
            }
            finally
            {
                File.Delete(path);
            }

            connectionProperty = dataSource.ConnectionProperties;
            connectionType = connectionProperty.ConnectionType;
            param = connectionProperty.ConnectionParameters ?? param;
            string connectionString = connectionProperty.IsEncrypted ? RelationalEngine.DecryptConnectionString(connectionProperty.ConnectionString) : connectionProperty.ConnectionString;
            return new WizardDataProvider().PopulateSchemaInformation(connectionString, connectionType, connectionProperty.OdbcDbmsServerType, isConnectionStatusInfoEnabled, user, null);
        }

        /// <summary>
        /// Fills the credentials that each request of a web data connector carries.
        /// </summary>
        /// <returns>The credentials given, filled.</returns>
        internal static WebDataParams GetWebDataConnectionParameter(WebDataParams credentialParams, string apiKey, string authorizationUrl, string email, string url, object fileType, ConnectionProviderType connectionType)
        {
            credentialParams = credentialParams ?? new WebDataParams();
            credentialParams.ApiKey = apiKey;
            credentialParams.AuthorizationUrl = authorizationUrl;
            credentialParams.Email = email;
            credentialParams.Url = url;
            credentialParams.FileType = Convert.ToString(fileType);
            credentialParams.ConnectionType = connectionType;
            return credentialParams;
        }

        /// <summary>
        /// Writes a failure of the web data connection in the designer's log.
        /// </summary>
        internal static void WriteExceptionInLog(Exception exception)
        {
            ExceptionLog.WriteExceptionLog(exception);
        }
    }
}
