/*
 * Builds an ODBC connection string from a driver chosen out of the locally installed 32-bit driver
 * list, and splits a driver-produced string back into editable fields. Choosing a driver sets a
 * "Driver={...};" prefix and clears every field. The connect command asks the driver helper for a
 * full string, and assigning it to GeneratedConnectionString parses server, port, user, password
 * and database values into the inherited fields, keeping all other pairs as AdditionalString.
 * ConnectionString reassembles the prefix, AdditionalString and the non-blank fields each time it
 * is read, and IsInvalidConnectionString checks that result before use.
 */
using DashboardConnectionSwitcher.Alertbox;
using DashboardConnectionSwitcher.DataProvider;
using DashboardConnectionSwitcher.Helper;
using DashboardConnectionSwitcher.Model.ODBCAnsiSql;
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Data.Odbc;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace DashboardConnectionSwitcher.ViewModel
{
    /// <summary>
    /// Odbc ANSI SQL view model in order to get odbc ANSI SQL connection string
    /// </summary>
    public class OdbcAnsiSqlUserControlViewModel : ConnectionParameter
    {
        /// <summary>
        ///Represents an ODBC Driver keyword.
        /// </summary>
        private const string Driver = "Driver";

        /// <summary>
        /// Various Aliases that are used for the Ansi SQL Server name.
        /// </summary>
        private readonly string[] odbcServerKeywords = { "server" };

        /// <summary>
        /// Various Aliases tat are used for stating the Ansi SQL Server port.
        /// </summary>
        private readonly string[] odbcPortKeywords = { "port" };

        /// <summary>
        /// Various Aliases that are used for script the Ansi SQL Server User Name.
        /// </summary>
        private readonly string[] odbcUserKeywords = { "uid" };

        /// <summary>
        /// Various Aliases that are used for the Ansi SQL Server User Password.
        /// </summary>
        private readonly string[] odbcPasswordKeywords = { "pwd" };
        /// <summary>
        /// Like the arrays above, this is matched case-insensitively in SetConnectionAttributes.
        /// Each array holds one keyword, so only that exact name, in any letter case, is split out
        /// of a parsed string.
        /// </summary>
        private readonly string[] odbcDatabaseKeywords = { "database" };
        /// <summary>
        /// Filled once in the constructor and never replaced; SelectedDriver accepts only names
        /// found in this list.
        /// </summary>
        private readonly ObservableCollection<string> odbcDrivers;
        private readonly OdbcAnsiSqlDriver odbcAnsiSqlDriver = new OdbcAnsiSqlDriver();
        private bool isDnsConnection;
        private bool isEnableConnectionAttributes;
        private string additionalString = string.Empty;
        private string generatedConnectionString = string.Empty;
        private string selectedDriver;
        /// <summary>
        /// The key fields hold each keyword as it was found in the parsed string, so
        /// GetConnectionString writes the value back under the same name; an empty key means that
        /// value was not split out and is left out of the rebuilt string.
        /// </summary>
        private string serverKey = string.Empty;
        private string portKey = string.Empty;
        private string userKey = string.Empty;
        private string passwordKey = string.Empty;
        private string databaseKey = string.Empty;
        /// <summary>
        /// Holds the "Driver={name};" prefix for the selected driver, or empty when none is
        /// selected; the command, the validation and GetConnectionString all treat empty as no
        /// driver.
        /// </summary>
        private string driverConnectionString = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="OdbcAnsiSqlUserControlViewModel" /> class.
        /// </summary>
        public OdbcAnsiSqlUserControlViewModel()
        {
            // GetLocal32BitDrivers is a static call, while the instance field odbcAnsiSqlDriver is
            // what later fetches connection strings.
            odbcDrivers = OdbcAnsiSqlDriver.GetLocal32BitDrivers();
            ConnectWithDriverOrDsnCommand = new RelayCommand(ConnectWithDriverOrDsn);
        }

        /// <summary>
        /// Gets or sets ServerKey.
        /// </summary>   
        public string ServerKey
        {
            get
            {
                return serverKey;
            }

            set
            {
                serverKey = value;
                OnPropertyChanged("ServerKey");
            }
        }

        /// <summary>
        /// Gets or sets PortKey.
        /// </summary>        
        public string PortKey
        {
            get
            {
                return portKey;
            }

            set
            {
                portKey = value;
                OnPropertyChanged("PortKey");
            }
        }

        /// <summary>
        /// Gets or sets UsernameKey.
        /// </summary>        
        public string UserKey
        {
            get
            {
                return userKey;
            }

            set
            {
                userKey = value;
                OnPropertyChanged("UserKey");
            }
        }

        /// <summary>
        /// Gets or sets PasswordKey.
        /// </summary>
        public string PasswordKey
        {
            get
            {
                return passwordKey;
            }

            set
            {
                passwordKey = value;
                OnPropertyChanged("PasswordKey");
            }
        }

        /// <summary>
        /// Gets or sets DatabaseKey.
        /// </summary>
        public string DatabaseKey
        {
            get
            {
                return databaseKey;
            }

            set
            {
                databaseKey = value;
                OnPropertyChanged("DatabaseKey");
            }
        }

        /// <summary>
        /// Gets or sets AdditionalString.
        /// </summary>       
        public string AdditionalString
        {
            get
            {
                return additionalString;
            }

            set
            {
                additionalString = value;
                OnPropertyChanged("AdditionalString");
            }
        }

        /// <summary>
        /// Gets or sets ConnectWithDriverOrDsnCommand.
        /// </summary>
        public ICommand ConnectWithDriverOrDsnCommand { get; set; }

        /// <summary>
        /// Gets or sets GeneratedConnectionString.
        /// </summary>
        public string GeneratedConnectionString
        {
            get
            {
                return generatedConnectionString;
            }

            set
            {
                // Assigning re-parses the whole string: every key and field is cleared first and
                // then refilled, so earlier hand edits are lost. No change notification is raised
                // for this property itself, only for the fields it fills.
                generatedConnectionString = value;
                SetConnectionAttributes(generatedConnectionString);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsDnsConnection.
        /// </summary>       
        public bool IsDnsConnection
        {
            get
            {
                return isDnsConnection;
            }

            set
            {
                isDnsConnection = value;
                OnPropertyChanged("IsDnsConnection");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsEnableConnectionAttributes.
        /// </summary>
        public bool IsEnableConnectionAttributes
        {
            get
            {
                return isEnableConnectionAttributes;
            }

            set
            {
                isEnableConnectionAttributes = value;
                OnPropertyChanged("IsEnableConnectionAttributes");
            }
        }

        /// <summary>
        /// Gets the odbc drivers.
        /// </summary>       
        public ObservableCollection<string> OdbcDrivers
        {
            get { return odbcDrivers; }
        }

        /// <summary>
        /// Gets or sets the selected driver.
        /// </summary>
        public string SelectedDriver
        {
            get
            {
                return selectedDriver;
            }

            set
            {
                if (selectedDriver != value)
                {
                    // Looking the value up in OdbcDrivers means that a name not in the list, or
                    // null, leaves selectedDriver null.
                    selectedDriver = OdbcDrivers.FirstOrDefault(driver => driver == value);
                    // Example: selecting "Sample Driver" gives "Driver={Sample Driver};", while a
                    // null or blank selection gives an empty prefix.
                    driverConnectionString = string.IsNullOrWhiteSpace(selectedDriver) ? string.Empty : "Driver={" + selectedDriver + "};";
                    // The attribute fields are usable only while a driver prefix exists;
                    // GetConnectionString returns empty otherwise.
                    IsEnableConnectionAttributes = !string.IsNullOrWhiteSpace(driverConnectionString);
                    // Clearing the generated string runs SetConnectionAttributes on an empty
                    // value. That resets every key, field and AdditionalString, so values from the
                    // previous driver are not carried over.
                    GeneratedConnectionString = string.Empty;
                    OnPropertyChanged("SelectedDriver");
                }
            }
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Rebuilt on every read, so it always reflects the current fields;
                // TestConnectionString yields the same string.
                return GetConnectionString();
            }
        }

        /// <summary>
        /// Gets the test connection string.
        /// </summary>
        public string TestConnectionString
        {
            get
            {
                return GetConnectionString();
            }
        }

        /// <summary>
        /// Checks whether a driver is selected and the connection string is usable,
        /// and shows an alert if it is not.
        /// </summary>
        /// <param name="isTestConnection">The isTestConnection value</param>
        /// <returns>True if the connection string is invalid; 
        /// otherwise, false.</returns>
        public override bool IsInvalidConnectionString(bool isTestConnection)
        {
            // Checked first so that a missing driver gets its own message rather than the generic
            // one below.
            if (string.IsNullOrWhiteSpace(driverConnectionString))
            {
                AlertBox.Show("Please select a ODBC Driver after that you can click 'Connect Driver' button to enter server credentials.", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }

            // Reading ConnectionString rebuilds it. It is empty when no driver is active or when
            // the prefix plus AdditionalString cannot be parsed.
            if (string.IsNullOrWhiteSpace(ConnectionString))
            {
                AlertBox.Show("Invalid ODBC connection string", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }

            return false;
        }

        internal void ResetViewModel()
        {
            // Goes through the setter, which clears the prefix, disables the fields and resets
            // them. If no driver was selected, the setter's equality check makes this do nothing.
            SelectedDriver = null;
        }

        /// <summary>
        /// Connects with driver or DSN.
        /// </summary>
        /// <param name="command">The command.</param>
        private void ConnectWithDriverOrDsn(object command)
        {
            if (string.IsNullOrWhiteSpace(driverConnectionString))
            {
                AlertBox.Show("Please select a ODBC Driver after that you can click 'Connect Driver' button to enter server credentials.", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            short odbcErrorCode;
            string sqlErrorMessage;
            // The driver helper returns the string, plus an error message and a status code
            // through out parameters.
            string odbcConnectionString = odbcAnsiSqlDriver.GetOdbcConnectionString(driverConnectionString, out sqlErrorMessage, out odbcErrorCode);

            // For any status code other than 100, the result replaces the fields. With code 100,
            // the current fields and string are left untouched.
            if (odbcErrorCode != 100)
            {
                GeneratedConnectionString = odbcConnectionString;

                // An empty result that comes with a message is reported. An empty result without a
                // message just leaves all fields cleared.
                if (GeneratedConnectionString.Length == 0 && !string.IsNullOrEmpty(sqlErrorMessage))
                {
                    AlertBox.Show("Unable to connect with the driver : '" + SelectedDriver + "'" + "\n\nSQL Error:" + sqlErrorMessage, "Dashboard", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                }
            }
        }

        /// <summary>
        /// Resets the connection attributes.
        /// </summary>
        private void ResetConnectionAttributes()
        {
            // Setting through the properties raises a change notification for each field. The keys
            // are cleared along with the values so that SetConnectionAttributes can treat an empty
            // key as not yet matched.
            ServerKey = string.Empty;
            PortKey = string.Empty;
            UserKey = string.Empty;
            PasswordKey = string.Empty;
            DatabaseKey = string.Empty;
            ServerName = string.Empty;
            PortNumber = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            Database = string.Empty;
            AdditionalString = string.Empty;
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <returns>The connection string</returns> 
        private string GetConnectionString()
        {
            // Starts from the driver prefix plus AdditionalString and adds each field only when
            // both its key and its value are non-blank. Example: prefix "Driver={D};",
            // AdditionalString "sslmode=require", ServerKey "server", ServerName "h" and a blank
            // UserName give a string with the Driver, sslmode and server pairs but no uid pair.
            if (IsEnableConnectionAttributes)
            {
                string completeConnectionString = driverConnectionString + AdditionalString;
                // The builder throws on a malformed string, so hand-edited AdditionalString text
                // that cannot be parsed yields an empty connection string.
                OdbcConnectionStringBuilder connectionStringBuilder;
                try
                {
                    // A blank combined string gets an empty builder instead of being parsed.
                    connectionStringBuilder = string.IsNullOrWhiteSpace(completeConnectionString) ? new OdbcConnectionStringBuilder() : new OdbcConnectionStringBuilder(completeConnectionString);
                }
                catch (ArgumentException)
                {
                    return string.Empty;
                }

                if (!string.IsNullOrWhiteSpace(ServerKey) && !string.IsNullOrWhiteSpace(ServerName))
                {
                    connectionStringBuilder.Add(ServerKey, ServerName);
                }

                if (!string.IsNullOrWhiteSpace(PortKey) && !string.IsNullOrWhiteSpace(PortNumber))
                {
                    connectionStringBuilder.Add(PortKey, PortNumber);
                }

                if (!string.IsNullOrWhiteSpace(UserKey) && !string.IsNullOrWhiteSpace(UserName))
                {
                    connectionStringBuilder.Add(UserKey, UserName);
                }

                if (!string.IsNullOrWhiteSpace(PasswordKey) && !string.IsNullOrWhiteSpace(Password))
                {
                    connectionStringBuilder.Add(PasswordKey, Password);
                }

                if (!string.IsNullOrWhiteSpace(DatabaseKey) && !string.IsNullOrWhiteSpace(Database))
                {
                    connectionStringBuilder.Add(DatabaseKey, Database);
                }

                // Fields that are blank or whitespace were skipped above, so they never appear as
                // empty entries in the serialised string.
                return connectionStringBuilder.ConnectionString;
            }

            return string.Empty;
        }

        /// <summary>
        /// Sets the connection attributes.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        private void SetConnectionAttributes(string connectionString)
        {
            // Clearing first means that any key still empty after the loop marks a value absent
            // from the new string.
            ResetConnectionAttributes();
            if (!string.IsNullOrWhiteSpace(connectionString))
            {
                StringBuilder additionalStringBuilder = new StringBuilder();
                // Unlike in GetConnectionString, parsing here is not wrapped, so an
                // ArgumentException from a malformed string reaches the code that assigned
                // GeneratedConnectionString.
                var connectionStringBuilder = new OdbcConnectionStringBuilder(connectionString);
                // The Driver entry is skipped in any letter case because driverConnectionString
                // already supplies it.
                foreach (string key in connectionStringBuilder.Keys.Cast<string>().Where(key => !string.Equals(key, Driver, StringComparison.InvariantCultureIgnoreCase)))
                {
                    // Non-string values become null through "as" and, like blank values, are
                    // dropped entirely: they are neither split out nor kept in AdditionalString.
                    var value = connectionStringBuilder[key] as string;
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        // Each field takes only the first matching key. The checks run in the
                        // order server, port, user, password, database, and anything unmatched
                        // falls to the last branch. Example:
                        // "Driver={D};server=h;uid=u;sslmode=require" sets ServerKey "server",
                        // ServerName "h", UserKey "uid" and UserName "u", and leaves
                        // "sslmode=require" in AdditionalString.
                        if (ServerKey.Length == 0 && odbcServerKeywords.Any(keyword => string.Equals(key, keyword, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            ServerKey = key;
                            ServerName = value;
                        }
                        else if (PortKey.Length == 0 && odbcPortKeywords.Any(keyword => string.Equals(key, keyword, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            PortKey = key;
                            PortNumber = value;
                        }
                        else if (UserKey.Length == 0 && odbcUserKeywords.Any(keyword => string.Equals(key, keyword, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            UserKey = key;
                            UserName = value;
                        }
                        else if (PasswordKey.Length == 0 && odbcPasswordKeywords.Any(keyword => string.Equals(key, keyword, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            PasswordKey = key;
                            Password = value;
                        }
                        else if (DatabaseKey.Length == 0 && odbcDatabaseKeywords.Any(keyword => string.Equals(key, keyword, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            DatabaseKey = key;
                            Database = value;
                        }
                        else
                        {
                            // The last argument selects ODBC quoting rules, so the kept pairs are
                            // written in a form that GetConnectionString can parse back with
                            // OdbcConnectionStringBuilder.
                            DbConnectionStringBuilder.AppendKeyValuePair(additionalStringBuilder, key, value, true);
                        }
                    }
                }

                // Assigned once after the loop, so the remaining pairs raise a single change
                // notification.
                AdditionalString = additionalStringBuilder.ToString();
            }
        }
    }
}
