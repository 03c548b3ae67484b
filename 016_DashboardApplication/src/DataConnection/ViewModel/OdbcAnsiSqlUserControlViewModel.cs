/*
 * Lets the user configure an ODBC connection by driver. Choosing one of the local 32-bit drivers
 * stores a "Driver={name};" fragment. ConnectWithDriverOrDsn passes that fragment to
 * OdbcAnsiSqlDriver and gets back a full connection string. SetConnectionAttributes splits that
 * string into server, port, user, password and database key/value pairs, and puts the remaining
 * pairs in AdditionalString. GetConnectionString rebuilds a string from the fragment,
 * AdditionalString and those pairs, and IsInvalidConnectionString checks the fragment and the
 * rebuilt string. A driver must be selected before connecting, and selecting a different one
 * clears every attribute field.
 */
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.OdbcAnsiSql;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using System;
using System.Collections.ObjectModel;
using System.Data.Odbc;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace DashboardApplication.DataConnection.ViewModel
{
    public class OdbcAnsiSqlUserControlViewModel : ConnectionParameter
    {
        private const string Driver = "Driver";

        /// <summary>
        /// Matches the ODBC SQL_NO_DATA return code; when the driver call returns it,
        /// ConnectWithDriverOrDsn leaves all current fields untouched.
        /// </summary>
        private const short SqlNoData = 100;

        /// <summary>
        /// SetConnectionAttributes compares keys against each array case-insensitively, and each
        /// array feeds one field; a key matching no array goes to AdditionalString.
        /// </summary>
        private readonly string[] odbcServerKeywords = { "server" };
        private readonly string[] odbcPortKeywords = { "port" };
        private readonly string[] odbcUserKeywords = { "uid" };
        private readonly string[] odbcPasswordKeywords = { "pwd" };
        private readonly string[] odbcDatabaseKeywords = { "database" };

        private readonly OdbcAnsiSqlDriver odbcAnsiSqlDriver = new OdbcAnsiSqlDriver();
        private string additionalString = string.Empty;
        private string generatedConnectionString = string.Empty;
        private readonly ObservableCollection<string> odbcDrivers;
        private bool isDnsConnection;
        private bool isEnableConnectionAttributes;
        /// <summary>
        /// These hold the key spelling found in the parsed string, for example "SERVER", so
        /// GetConnectionString writes the pair back under that same name; an empty key means its
        /// value is never emitted.
        /// </summary>
        private string serverKey = string.Empty;
        private string portKey = string.Empty;
        private string userKey = string.Empty;
        private string passwordKey = string.Empty;
        private string databaseKey = string.Empty;
        private string selectedDriver;
        /// <summary>
        /// Either "Driver={name};" or empty; empty means no valid driver is selected, and both
        /// validation paths test this first.
        /// </summary>
        private string driverConnectionString = string.Empty;
        private readonly IAlertBoxService alertBoxService;

        public string ServerKey
        {
            get { return this.serverKey; }

            set
            {
                this.serverKey = value;
                this.OnPropertyChanged("ServerKey");
            }
        }

        public string PortKey
        {
            get { return this.portKey; }

            set
            {
                this.portKey = value;
                this.OnPropertyChanged("PortKey");
            }
        }

        public string UserKey
        {
            get { return this.userKey; }

            set
            {
                this.userKey = value;
                this.OnPropertyChanged("UserKey");
            }
        }

        public string PasswordKey
        {
            get { return this.passwordKey; }

            set
            {
                this.passwordKey = value;
                this.OnPropertyChanged("PasswordKey");
            }
        }

        public string DatabaseKey
        {
            get { return this.databaseKey; }

            set
            {
                this.databaseKey = value;
                this.OnPropertyChanged("DatabaseKey");
            }
        }

        public OdbcAnsiSqlUserControlViewModel(IAlertBoxService alertBoxService)
        {
            this.alertBoxService = alertBoxService;
            // The driver list is loaded once here and is not refreshed while the view model lives.
            this.odbcDrivers = OdbcAnsiSqlDriver.GetLocal32BitDrivers();
            ConnectWithDriverOrDsnCommand = new RelayCommand(ConnectWithDriverOrDsn);
        }

        public string AdditionalString
        {
            get { return this.additionalString; }

            set
            {
                this.additionalString = value;
                this.OnPropertyChanged("AdditionalString");
            }
        }

        public ICommand ConnectWithDriverOrDsnCommand { get; set; }

        /// <summary>
        /// The setter raises no change notification of its own; it reparses the value and
        /// overwrites every attribute field, so assigning an empty string clears them all.
        /// </summary>
        public string GeneratedConnectionString
        {
            get { return this.generatedConnectionString; }

            set
            {
                this.generatedConnectionString = value;
                this.SetConnectionAttributes(this.generatedConnectionString);
            }
        }

        public bool IsDnsConnection
        {
            get { return this.isDnsConnection; }

            set
            {
                this.isDnsConnection = value;
                this.OnPropertyChanged("IsDnsConnection");
            }
        }

        public bool IsEnableConnectionAttributes
        {
            get { return this.isEnableConnectionAttributes; }

            set
            {
                this.isEnableConnectionAttributes = value;
                this.OnPropertyChanged("IsEnableConnectionAttributes");
            }
        }

        public ObservableCollection<string> OdbcDrivers
        {
            get { return odbcDrivers; }
        }

        public string SelectedDriver
        {
            get { return this.selectedDriver; }

            set
            {
                if (this.selectedDriver != value)
                {
                    // A value is kept only if it is in OdbcDrivers; any other value, null
                    // included, leaves selectedDriver null and the fragment empty.
                    this.selectedDriver = this.OdbcDrivers.FirstOrDefault((driver) => { return driver == value; });
                    // Example: selecting "Foo ODBC" gives "Driver={Foo ODBC};", which also enables
                    // the attribute fields on the next line.
                    this.driverConnectionString = string.IsNullOrWhiteSpace(this.selectedDriver) ? string.Empty : "Driver={" + this.selectedDriver + "};";
                    this.IsEnableConnectionAttributes = !string.IsNullOrWhiteSpace(this.driverConnectionString);
                    // Discards the attributes of the previous driver, because
                    // SetConnectionAttributes resets them before parsing the empty string.
                    this.GeneratedConnectionString = string.Empty;
                    this.OnPropertyChanged("SelectedDriver");
                }
            }
        }

        /// <summary>
        /// Both this and TestConnectionString are rebuilt from the current fields on every read, so
        /// later edits show up without any extra step.
        /// </summary>
        public override string ConnectionString
        {
            get { return GetConnectionString(); }
        }

        public string TestConnectionString
        {
            get { return GetConnectionString(); }
        }

        /// <summary>
        /// The driver is checked before the rebuilt string, so a missing driver shows its own
        /// message. A malformed AdditionalString makes ConnectionString empty and is reported by
        /// the second message.
        /// </summary>
        public override bool IsInvalidConnectionString(bool isTestConnection)
        {
            if (string.IsNullOrWhiteSpace(driverConnectionString))
            {
                alertBoxService.Show(ResourceWrapper.OdbcAnsiSqlUserControlErrorDriver, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }
            else if (string.IsNullOrWhiteSpace(this.ConnectionString))
            {
                alertBoxService.Show(ResourceWrapper.OdbcAnsiSqlUserControlErrorConnectionString, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }

            return false;
        }

        internal override void ResetViewModel()
        {
            // Clears the driver and, through the SelectedDriver setter, every attribute field;
            // nothing happens if no driver was selected.
            this.SelectedDriver = null;
        }

        /// <summary>
        /// Only a result other than SqlNoData replaces the fields, even when that result is empty.
        /// The error alert appears only when the result is empty and the native call returned log
        /// text.
        /// </summary>
        private void ConnectWithDriverOrDsn(object command)
        {
            if (string.IsNullOrWhiteSpace(driverConnectionString))
            {
                alertBoxService.Show(ResourceWrapper.OdbcAnsiSqlUserControlErrorDriver, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            short retcode;
            string logFromNative;
            string connectStr = this.odbcAnsiSqlDriver.GetOdbcConnectionString(this.driverConnectionString, out logFromNative, out retcode);
            if (retcode != SqlNoData)
            {
                this.GeneratedConnectionString = connectStr;
                if (this.GeneratedConnectionString.Length == 0 && !string.IsNullOrEmpty(logFromNative))
                {
                    alertBoxService.Show(ResourceWrapper.OdbcAnsiSqlUserControlErrorConnectWithDriver + " '" + this.SelectedDriver + "'" + "\n\n" + ResourceWrapper.OdbcAnsiSqlUserControlSqlError + logFromNative, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                }
            }
        }

        /// <summary>
        /// Clears the keys as well as the values inherited from ConnectionParameter; with empty
        /// keys GetConnectionString emits none of these pairs.
        /// </summary>
        private void ResetConnectionAttributes()
        {
            this.ServerKey = string.Empty;
            this.PortKey = string.Empty;
            this.UserKey = string.Empty;
            this.PasswordKey = string.Empty;
            this.DatabaseKey = string.Empty;
            this.ServerName = string.Empty;
            this.PortNumber = string.Empty;
            this.UserName = string.Empty;
            this.Password = string.Empty;
            this.Database = string.Empty;
            this.AdditionalString = string.Empty;
        }

        /// <summary>
        /// Returns empty while no driver is selected. Otherwise it parses the driver fragment plus
        /// AdditionalString, then adds each known pair only when both its key and its value are
        /// non-blank. Example: driver "Foo", AdditionalString "SSL=1", ServerKey "server" and
        /// ServerName "db1" give a string with Driver, SSL and server entries.
        /// </summary>
        private string GetConnectionString()
        {
            if (this.IsEnableConnectionAttributes)
            {
                string connectionString = this.driverConnectionString + this.AdditionalString;
                OdbcConnectionStringBuilder builder;
                try
                {
                    builder = string.IsNullOrWhiteSpace(connectionString) ? new OdbcConnectionStringBuilder() : new OdbcConnectionStringBuilder(connectionString);
                }
                catch (ArgumentException)
                {
                    // A malformed AdditionalString yields no connection string, so validation
                    // reports it as an invalid connection string.
                    return string.Empty;
                }

                // A value typed by the user with no matching key from a parsed string is dropped,
                // because there is no keyword to write it under.
                if (!string.IsNullOrWhiteSpace(this.ServerKey) && !string.IsNullOrWhiteSpace(this.ServerName))
                {
                    builder.Add(this.ServerKey, this.ServerName);
                }

                if (!string.IsNullOrWhiteSpace(this.PortKey) && !string.IsNullOrWhiteSpace(this.PortNumber))
                {
                    builder.Add(this.PortKey, this.PortNumber);
                }

                if (!string.IsNullOrWhiteSpace(this.UserKey) && !string.IsNullOrWhiteSpace(this.UserName))
                {
                    builder.Add(this.UserKey, this.UserName);
                }

                if (!string.IsNullOrWhiteSpace(this.PasswordKey) && !string.IsNullOrWhiteSpace(this.Password))
                {
                    builder.Add(this.PasswordKey, this.Password);
                }

                if (!string.IsNullOrWhiteSpace(this.DatabaseKey) && !string.IsNullOrWhiteSpace(this.Database))
                {
                    builder.Add(this.DatabaseKey, this.Database);
                }

                return builder.ConnectionString;
            }

            return string.Empty;
        }

        /// <summary>
        /// Clears all fields first, then walks every key except Driver, which the driver fragment
        /// already supplies. Each key with a non-blank string value claims the first empty field
        /// whose keyword array matches it. Example: "Driver={Foo};Server=h;UID=u;SSL=1" sets
        /// ServerKey "Server", ServerName "h", UserKey "UID" and UserName "u", and puts SSL into
        /// AdditionalString.
        /// </summary>
        private void SetConnectionAttributes(string connectionString)
        {
            this.ResetConnectionAttributes();
            if (!string.IsNullOrWhiteSpace(connectionString))
            {
                StringBuilder additionalStringBuilder = new StringBuilder();
                OdbcConnectionStringBuilder builder = new OdbcConnectionStringBuilder(connectionString);
                foreach (string key in builder.Keys.Cast<string>().Where(key => !string.Equals(key, Driver, StringComparison.InvariantCultureIgnoreCase)))
                {
                    // Values that are not strings become null here and, like blank values, are
                    // left out entirely, even from AdditionalString.
                    string value = builder[key] as string;

                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        // The Length check stops a second matching key from overwriting a field
                        // already filled; a key that can no longer claim its field falls through
                        // to AdditionalString.
                        if (this.ServerKey.Length == 0 && this.odbcServerKeywords.Any((keyword) => { return string.Equals(key, keyword, StringComparison.InvariantCultureIgnoreCase); }))
                        {
                            this.ServerKey = key;
                            this.ServerName = value;
                        }
                        else if (this.PortKey.Length == 0 && this.odbcPortKeywords.Any((keyword) => { return string.Equals(key, keyword, StringComparison.InvariantCultureIgnoreCase); }))
                        {
                            this.PortKey = key;
                            this.PortNumber = value;
                        }
                        else if (this.UserKey.Length == 0 && this.odbcUserKeywords.Any((keyword) => { return string.Equals(key, keyword, StringComparison.InvariantCultureIgnoreCase); }))
                        {
                            this.UserKey = key;
                            this.UserName = value;
                        }
                        else if (this.PasswordKey.Length == 0 && this.odbcPasswordKeywords.Any((keyword) => { return string.Equals(key, keyword, StringComparison.InvariantCultureIgnoreCase); }))
                        {
                            this.PasswordKey = key;
                            this.Password = value;
                        }
                        else if (this.DatabaseKey.Length == 0 && this.odbcDatabaseKeywords.Any((keyword) => { return string.Equals(key, keyword, StringComparison.InvariantCultureIgnoreCase); }))
                        {
                            this.DatabaseKey = key;
                            this.Database = value;
                        }
                        else
                        {
                            // Passing true applies ODBC quoting rules, so values containing
                            // semicolons or braces survive being parsed again in
                            // GetConnectionString.
                            OdbcConnectionStringBuilder.AppendKeyValuePair(additionalStringBuilder, key, value, true);
                        }
                    }
                }

                // Replaces any earlier AdditionalString content rather than adding to it.
                this.AdditionalString = additionalStringBuilder.ToString();
            }
        }
    }
}
