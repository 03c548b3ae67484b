/*
 * Builds each provider's connection string from the user's connection parameters. Most providers
 * go through a DbConnectionStringBuilder, filled by the helpers Server, Add and Credentials. File,
 * Hive and Salesforce strings are written by hand. ValidateConnectionString checks the
 * hand-written forms by splitting them, and checks the rest by parsing them and asking Has for the
 * keys each provider needs. No state is shared between calls; the FileType property is not read by
 * any method here.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Server.Base.Encryption;

namespace Syncfusion.Dashboard.Base
{
    /// <summary>
    /// Writes the connection string of each provider from what the user entered, checks that a
    /// connection string holds what its provider needs, and encrypts connection strings as the
    /// dashboard package stores them (read back with RelationalEngine.DecryptConnectionString).
    /// Hive and Salesforce sources use comma-separated strings (server,port,server type,database,
    /// user,password and user,password,login URL); files use "FilePath = path".
    /// </summary>
    public class ConnectionStringGenerator
    {
        /// <summary>
        /// Gets or sets the kind of file the designer chose for a file data source (its connection
        /// string, as for every file kind, is "FilePath = path").
        /// </summary>
        public Enum FileType { get; set; }

        public static string EncryptConnectionString(string connectionString)
        {
            return new TokenCryptography().Encrypt(connectionString);
        }

        public string GetConnectionString(ConnectionParameters parameters, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType)
        {
            // ODBC strings follow ODBC's rules: the driver's name in braces, as the driver manager reads it.
            var builder = new DbConnectionStringBuilder(connectionType == ConnectionProviderType.Odbc || connectionType == ConnectionProviderType.OdbcAnsiSqlExternalData);
            switch (connectionType)
            {
                case ConnectionProviderType.SqlServer:
                case ConnectionProviderType.AZURE:
                    // Server puts the port after a comma: server "db1" and port "1433" give
                    // "db1,1433", and an empty port gives just "db1".
                    builder["Data Source"] = Server(parameters, ",");
                    // Add skips a null or empty value, so no empty Initial Catalog key is written.
                    Add(builder, "Initial Catalog", parameters.Database);
                    // Windows authentication or a trusted connection writes Integrated
                    // Security=True; any other sign-in writes User ID and Password.
                    Credentials(builder, parameters, "Integrated Security", "True", "User ID", "Password");
                    return builder.ConnectionString;
                case ConnectionProviderType.PostgreSQL:
                case ConnectionProviderType.MySql:
                    builder["Server"] = parameters.ServerName;
                    Add(builder, "Port", parameters.PortNumber);
                    Add(builder, "Database", parameters.Database);
                    // MySQL takes Uid/Pwd and PostgreSQL takes User Id/Password; unlike Add, these
                    // keys are set even when the values are empty.
                    builder[connectionType == ConnectionProviderType.MySql ? "Uid" : "User Id"] = parameters.UserName;
                    builder[connectionType == ConnectionProviderType.MySql ? "Pwd" : "Password"] = parameters.Password;
                    return builder.ConnectionString;
                case ConnectionProviderType.SQLite:
                    builder["Data Source"] = parameters.FilePath;
                    return builder.ConnectionString;
                case ConnectionProviderType.Excel:
                case ConnectionProviderType.Csv:
                case ConnectionProviderType.Json:
                case ConnectionProviderType.OleDb:
                    // Written without the builder, so the path is never quoted;
                    // ValidateConnectionString strips this same "FilePath = " prefix back off.
                    return "FilePath = " + parameters.FilePath;
                case ConnectionProviderType.SSAS:
                case ConnectionProviderType.SsasTabular:
                    builder["Data Source"] = parameters.ServerName;
                    Add(builder, "Catalog", parameters.Database);
                    // A Windows sign-in writes no credential keys at all; there is no Integrated
                    // Security key for these providers.
                    if (parameters.AuthenticationType != (int)AuthenticationType.Windows)
                    {
                        builder["User ID"] = parameters.UserName;
                        builder["Password"] = parameters.Password;
                    }

                    return builder.ConnectionString;
                case ConnectionProviderType.Hive:
                    // The order must match the indexes ClientDataProvider.HiveConnection reads: 1
                    // is the port, 2 the kind (0 for HiveServer1), and 4 and 5 the user and
                    // password. An example is "hive1,10000,2,default,u,p"; the kind is formatted
                    // with the invariant culture.
                    return string.Join(",", parameters.ServerName, parameters.PortNumber, parameters.ServerType.ToString(System.Globalization.CultureInfo.InvariantCulture), parameters.Database, parameters.UserName, parameters.Password);
                case ConnectionProviderType.SalesForce:
                    // Order is user, password, login URL, and nothing is escaped.
                    return string.Join(",", parameters.UserName, parameters.Password, parameters.Url);
                case ConnectionProviderType.AzureTableStorage:
                    builder["DefaultEndpointsProtocol"] = "https";
                    builder["AccountName"] = parameters.AccountName;
                    builder["AccountKey"] = parameters.AccountKey;
                    return builder.ConnectionString;
                case ConnectionProviderType.Odbc:
                case ConnectionProviderType.OdbcAnsiSqlExternalData:
                    return OdbcConnectionString(builder, parameters, odbcDbmsType);
                default:
                    // Any provider not listed above fails here rather than returning an empty
                    // string.
                    throw new NotSupportedException("No connection string is written for " + connectionType + " data sources.");
            }
        }

        /// <summary>
        /// Checks that the connection string names what its provider needs to connect (the
        /// server, the file, the account...); a string that cannot be parsed is not valid.
        /// </summary>
        public bool ValidateConnectionString(string connectionString, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType)
        {
            // Blank input is rejected before any splitting or parsing.
            if (string.IsNullOrWhiteSpace(connectionString))
            {
                return false;
            }

            switch (connectionType)
            {
                case ConnectionProviderType.Hive:
                    // Three fields are enough here: server, port and kind, as in "h,10000,2".
                    // Database and credentials are optional.
                    return connectionString.Split(',').Length >= 3;
                case ConnectionProviderType.SalesForce:
                    return connectionString.Split(',').Length >= 3;
                case ConnectionProviderType.Excel:
                case ConnectionProviderType.Csv:
                case ConnectionProviderType.Json:
                    // Strips the prefix, keeps the text before the first semicolon and trims it.
                    // "FilePath = C:\a.csv" passes, while "FilePath = " alone fails.
                    return connectionString.Replace("FilePath = ", string.Empty).Split(';')[0].Trim().Length > 0;
            }

            // Uses non-ODBC rules for parsing regardless of provider.
            var builder = new DbConnectionStringBuilder();
            try
            {
                // Setting ConnectionString parses the text, and malformed text throws the
                // ArgumentException caught below.
                builder.ConnectionString = connectionString;
            }
            catch (ArgumentException)
            {
                return false;
            }

            switch (connectionType)
            {
                case ConnectionProviderType.SqlServer:
                case ConnectionProviderType.AZURE:
                case ConnectionProviderType.SQLite:
                case ConnectionProviderType.SSAS:
                case ConnectionProviderType.SsasTabular:
                    // Any one of these alternative key names with a non-blank value is enough.
                    return Has(builder, "Data Source", "Server", "Address");
                case ConnectionProviderType.PostgreSQL:
                case ConnectionProviderType.MySql:
                    return Has(builder, "Server", "Host");
                case ConnectionProviderType.AzureTableStorage:
                    // Both the account name and the key are required.
                    return Has(builder, "AccountName") && Has(builder, "AccountKey");
                case ConnectionProviderType.Odbc:
                case ConnectionProviderType.OdbcAnsiSqlExternalData:
                    // A DSN or a driver is enough, matching the two forms OdbcConnectionString
                    // writes.
                    return Has(builder, "Dsn", "Driver");
                default:
                    // Other providers, such as OleDb's "FilePath = path", only need to parse into
                    // at least one key.
                    return builder.Count > 0;
            }
        }

        private static string OdbcConnectionString(DbConnectionStringBuilder builder, ConnectionParameters parameters, OdbcDbmsType odbcDbmsType)
        {
            // A DSN connection writes only Dsn, because the server details come from the DSN.
            // Credentials are still added further down.
            if (parameters.IsDnsConnection)
            {
                builder["Dsn"] = parameters.DsnName;
            }
            else
            {
                // Falls back to DriverName when no ODBC driver name was set.
                builder["Driver"] = parameters.OdbcDriverName ?? parameters.DriverName;
                switch (odbcDbmsType)
                {
                    // Returns early, so an Access file never gets Uid, Pwd or Trusted_Connection.
                    case OdbcDbmsType.MsAccess:
                        builder["Dbq"] = parameters.FilePath;
                        return builder.ConnectionString;
                    case OdbcDbmsType.Oracle:
                        // Server "ora", port "1521" and service "XE" give "ora:1521/XE"; with no
                        // port this becomes "ora/XE".
                        builder["Dbq"] = parameters.ServerName + (string.IsNullOrEmpty(parameters.PortNumber) ? string.Empty : ":" + parameters.PortNumber) + (string.IsNullOrEmpty(parameters.ServiceName) ? string.Empty : "/" + parameters.ServiceName);
                        break;
                    case OdbcDbmsType.Hive:
                        // Hive drivers take Host, Port and Schema instead of Server and Database.
                        builder["Host"] = parameters.ServerName;
                        Add(builder, "Port", parameters.PortNumber);
                        Add(builder, "Schema", parameters.Database);
                        break;
                    default:
                        // SQL Server keeps the port inside Server after a comma, as on the native
                        // path; other DBMSs get a separate Port key.
                        builder["Server"] = odbcDbmsType == OdbcDbmsType.Sql ? Server(parameters, ",") : parameters.ServerName;
                        if (odbcDbmsType != OdbcDbmsType.Sql)
                        {
                            Add(builder, "Port", parameters.PortNumber);
                        }

                        Add(builder, "Database", parameters.Database);
                        break;
                }
            }

            // Trusted_Connection is written only for SQL Server with Windows authentication and no
            // user name, on the DSN path too; otherwise any user name present is sent.
            if (odbcDbmsType == OdbcDbmsType.Sql && parameters.AuthenticationType == (int)AuthenticationType.Windows && string.IsNullOrEmpty(parameters.UserName))
            {
                builder["Trusted_Connection"] = "Yes";
            }
            else
            {
                // Add drops empty values, so blank credentials leave out Uid and Pwd entirely.
                Add(builder, "Uid", parameters.UserName);
                Add(builder, "Pwd", parameters.Password);
            }

            return builder.ConnectionString;
        }

        private static void Credentials(DbConnectionStringBuilder builder, ConnectionParameters parameters, string trustedKey, string trustedValue, string userKey, string passwordKey)
        {
            // Either condition wins, and the user name and password are then ignored.
            if (parameters.AuthenticationType == (int)AuthenticationType.Windows || parameters.IsTrustedConnection)
            {
                builder[trustedKey] = trustedValue;
            }
            else
            {
                builder[userKey] = parameters.UserName;
                builder[passwordKey] = parameters.Password;
            }
        }

        private static string Server(ConnectionParameters parameters, string portSeparator)
        {
            return string.IsNullOrEmpty(parameters.PortNumber) ? parameters.ServerName : parameters.ServerName + portSeparator + parameters.PortNumber;
        }

        private static void Add(DbConnectionStringBuilder builder, string key, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                builder[key] = value;
            }
        }

        private static bool Has(DbConnectionStringBuilder builder, params string[] keys)
        {
            object value;
            // Each value is converted to a string, and whitespace counts as missing. The method
            // returns true as soon as any one of the keys holds a value.
            return keys.Any(key => builder.TryGetValue(key, out value) && !string.IsNullOrWhiteSpace(Convert.ToString(value)));
        }
    }
}
