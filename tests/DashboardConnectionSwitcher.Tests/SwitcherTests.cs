/*
 * Tests the connection switcher's work without WPF by repeating the main window's steps on the
 * classes it calls. WritePackage saves .sydx packages through DashboardOrganizer, and the tests
 * read their data sources back, convert one to an encrypted SQLite connection, swap a packaged
 * data file, compare a reconnected schema, and test-connect to PostgreSQL and an ODBC Hive DSN.
 * xUnit creates a new instance for each test, so each test gets its own temp folder, made in the
 * constructor and removed in Dispose. The PostgreSQL test needs a server on loopback port 5432
 * with the given login, and the Hive test writes a registry key under the current user and then
 * deletes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using DashboardConnectionSwitcher.DataProvider;
using Npgsql;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Xunit;

namespace DashboardConnectionSwitcher.Tests
{
    /// <summary>
    /// The switcher's jobs as far as they run without WPF: its view models hold WPF commands, so the
    /// steps that the main window's view model takes are taken here on the classes they call.
    /// </summary>
    public class SwitcherTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" format (32 hex digits, no hyphens) makes the folder unique, so tests never
        /// share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "switcher-" + Guid.NewGuid().ToString("N"));

        public SwitcherTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // Cleans up with the same helper the switcher uses to empty its extraction folder.
            MainwindowDataProvider.DeletePath(this.folder, true);
        }

        [Fact]
        public void ListsTheDataSourcesOfEachPackageInTheFolder()
        {
            this.WritePackage("Sales.sydx", "Orders", "Customers");
            this.WritePackage("Stock.sydx", "Items");
            string extractPath = Path.Combine(this.folder, "DashboardDeserialize") + Path.DirectorySeparatorChar;

            // The steps of the main window's DeserializeDataSourceFromStream, whose extraction folder
            // (beside the program, from its code base) is a Windows path: each package is extracted
            // alone into the shared folder and its data sources are kept under its file name.
            var listed = new Dictionary<string, DataSourceCollection>();
            // Sorted so Sales is read before Stock, because the key order asserted below follows
            // the order of Add.
            foreach (var sydx in Directory.GetFiles(this.folder, "*.sydx").OrderBy(i => i))
            {
                // Emptied before each package so that files extracted from one package are not
                // read as part of the next.
                MainwindowDataProvider.DeletePath(extractPath, true);
                var parameters = new DashboardOrganizer(new DashboardSerializableParameters(), sydx, extractPath).DeserializeAllDataSourceObjects();
                // Add throws on a repeated key, but file names within one folder are unique.
                listed.Add(Path.GetFileNameWithoutExtension(sydx), parameters.DataSources);
            }

            Assert.Equal(new[] { "Sales", "Stock" }, listed.Keys);
            // Data sources come back in the order WritePackage added them.
            Assert.Equal(new[] { "Orders", "Customers" }, listed["Sales"].Select(i => i.Name));
            Assert.Equal(new[] { "Items" }, listed["Stock"].Select(i => i.Name));
        }

        [Fact]
        public void ConvertedSqliteDataSourceReadsBackWithTheNewEncryptedConnection()
        {
            string sydx = this.WritePackage("Sales.sydx", "Orders");
            string newDatabase = Path.Combine(this.folder, "new.db");
            // new.db is never created, because nothing in this test opens the connection.
            string newConnectionString = "Data Source=" + newDatabase + ";Version=3;New=False;Compress=True;";
            string output = Path.Combine(this.folder, "out", "Sales.sydx");
            Directory.CreateDirectory(Path.GetDirectoryName(output));

            // As the main window converts a checked data source and writes the package again.
            var organizer = new DashboardOrganizer(new DashboardSerializableParameters(), sydx, Path.Combine(this.folder, "extract"));
            // Reads the whole package rather than only its data sources, so it can be written back
            // as a complete package.
            var package = organizer.DeserializeDashboardPackageObjects();
            var dataSource = package.DataSources.Single();
            dataSource.ConnectionProperties.IsEncrypted = true;
            // Only the password is expected to come back encrypted; FilePath is checked below as
            // plain text.
            dataSource.ConnectionProperties.ConnectionParameters = MainwindowDataProvider.EncryptConnectionParameters(new ConnectionParameters { FilePath = newDatabase, UserName = "reader", Password = "secret" });
            dataSource.ConnectionProperties.ConnectionString = ConnectionStringGenerator.EncryptConnectionString(newConnectionString);
            new DashboardOrganizer(package, output).SerializeDashboardPackageObject();

            // Extracts into a separate folder so the earlier extraction cannot affect what is read
            // back.
            var readBack = new DashboardOrganizer(new DashboardSerializableParameters(), output, Path.Combine(this.folder, "check")).DeserializeAllDataSourceObjects().DataSources.Single();
            Assert.Equal(ConnectionProviderType.SQLite, readBack.ConnectionProperties.ConnectionType);
            Assert.True(readBack.ConnectionProperties.IsEncrypted);
            Assert.NotEqual(newConnectionString, readBack.ConnectionProperties.ConnectionString);
            // The engine's DecryptConnectionString must invert
            // ConnectionStringGenerator.EncryptConnectionString, or the converted data source
            // could not connect.
            Assert.Equal(newConnectionString, RelationalEngine.DecryptConnectionString(readBack.ConnectionProperties.ConnectionString));
            Assert.Equal(newDatabase, readBack.ConnectionProperties.ConnectionParameters.FilePath);
            Assert.NotEqual("secret", readBack.ConnectionProperties.ConnectionParameters.Password);
            Assert.Equal("secret", RelationalEngine.DecryptConnectionString(readBack.ConnectionProperties.ConnectionParameters.Password));
        }

        [Fact]
        public void ConvertReplacesTheDataFileOfAPackageTheDesignerSavedAndKeepsItsWidgetsAndImages()
        {
            // The designer saves its Resources folder (Data\, Image\) and each widget's report with the package.
            string resources = Path.Combine(this.folder, "App", "Resources");
            Directory.CreateDirectory(Path.Combine(resources, "Data"));
            Directory.CreateDirectory(Path.Combine(resources, "Image"));
            File.WriteAllText(Path.Combine(resources, "Data", "old.db"), "old");
            File.WriteAllText(Path.Combine(resources, "Image", "logo.png"), "png");
            // ResourceDataLocation points the organizer at the Resources folder, so its Data and
            // Image subfolders are packed with the package.
            var saved = new DashboardSerializableParameters { ResourceDataLocation = resources };
            // UniqueReportName, not ReportName, names the widget's entry, which is expected as
            // Widgets/Chart_1.xml.
            saved.Reports.Add(new Report { DashboardItem = new ChartItem { Name = "Chart1", ReportName = "Chart1", UniqueReportName = "Chart_1" } });
            string sydx = Path.Combine(this.folder, "Sales.sydx");
            new DashboardOrganizer(saved, sydx).SerializeDashboardPackageObject();
            string newDatabase = Path.Combine(this.folder, "new.db");
            File.WriteAllText(newDatabase, "data");
            string extractPath = Path.Combine(this.folder, "DashboardDeserialize") + Path.DirectorySeparatorChar;
            string output = Path.Combine(this.folder, "out.sydx");

            // The steps of the main window's SerializeDashboardToSelectedPath and ReplacingResourceFile.
            var package = new DashboardOrganizer(new DashboardSerializableParameters(), sydx, extractPath).DeserializeDashboardPackageObjects();
            // Uses the backslash paths the main window uses. File.Delete does not throw if the
            // file is already absent.
            File.Delete(extractPath + @"Resources\Data\" + "old.db");
            File.Copy(newDatabase, extractPath + "Resources\\Data\\" + "new.db");
            // The expected entries show that writing packs the extracted Resources files, so the
            // copied new.db goes in and the deleted old.db does not.
            new DashboardOrganizer(package, output).SerializeDashboardPackageObject();

            using (var archive = ZipFile.OpenRead(output))
            {
                // Backslashes are turned into slashes so entry names compare the same whichever
                // separator the archive used.
                var entries = archive.Entries.Select(i => i.FullName.Replace('\\', '/')).ToList();
                Assert.Contains("Resources/Data/new.db", entries);
                Assert.DoesNotContain("Resources/Data/old.db", entries);
                Assert.Contains("Resources/Image/logo.png", entries);
                Assert.Contains("Widgets/Chart_1.xml", entries);
            }
        }

        [Fact]
        public void ColumnsMissingInTheNewConnectionAreReportedAndTheOthersKeepTheirSettings()
        {
            // Serves only as the Parent of the old fields.
            var oldTable = new FieldInfo { ColumnName = "Orders", Caption = "Orders" };
            var dataSource = new DataSource { Name = "Orders" };
            dataSource.TreeViewSchemaInfo.Add(new Table
            {
                Caption = "Orders",
                Header = "Orders",
                Fields =
                {
                    new FieldInfo { ColumnName = "Id", Caption = "Order number", IsSelected = true, Parent = oldTable },
                    new FieldInfo { ColumnName = "Amount", Caption = "Amount", Parent = oldTable }
                }
            });
            // The reconnected table keeps Id, drops Amount and adds Total.
            var newTable = new SchemaInfo { ColumnName = "Orders", Caption = "Orders", SchemaInfoCollection = new List<SchemaInfo>() };
            newTable.SchemaInfoCollection.Add(new SchemaInfo { ColumnName = "Id", Caption = "Id", Parent = newTable });
            newTable.SchemaInfoCollection.Add(new SchemaInfo { ColumnName = "Total", Caption = "Total", Parent = newTable });

            // Returns the old fields that have no column of the same name in the new schema, and
            // carries the settings of the matching fields over to the new schema.
            var missing = MainwindowDataProvider.CompareReconnectedTableInformation(dataSource, new List<SchemaInfo> { newTable }, ConnectionProviderType.SQLite, false);

            // Total is new rather than missing, so only Amount is reported.
            Assert.Equal(new[] { "Amount" }, missing.Select(i => i.ColumnName));
            // Id takes the old caption and its ticked state, even though the new schema captions
            // it "Id".
            Assert.Equal("Order number", newTable.SchemaInfoCollection[0].Caption);
            Assert.True(newTable.SchemaInfoCollection[0].IsSelected);
        }

        [Fact]
        public void PostgreSqlTestConnectionOpensOnLoopback()
        {
            var model = new ConnectionParameter { ServerName = "127.0.0.1", PortNumber = "5432", UserName = "dashboard", Password = "dashboard" };

            // The string names no database, so the login can be tested before a database is
            // chosen.
            string testConnectionString = new ConnectionDataProvider().TestConnectionStringWithoutDataBaseName(model);
            using (var connection = new NpgsqlConnection(testConnectionString))
            {
                connection.Open();
                Assert.Equal(System.Data.ConnectionState.Open, connection.State);
            }

            // The same model with a wrong password must fail, which shows the string carries the
            // model's password.
            model.Password = "wrong";
            using (var connection = new NpgsqlConnection(new ConnectionDataProvider().TestConnectionStringWithoutDataBaseName(model)))
            {
                Assert.ThrowsAny<Exception>(() => connection.Open());
            }
        }

        [Fact]
        public void HiveDsnStoredWithoutSecureLoginLoadsWithoutIt()
        {
            // A unique key under HKCU\Software keeps runs apart; the finally block deletes it even
            // if an assertion fails.
            string name = @"Software\SwitcherTests-" + Guid.NewGuid().ToString("N");
            try
            {
                using (var dsn = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(name))
                {
                    // Secure_Login is the only value in the DSN key.
                    dsn.SetValue("Secure_Login", "No");
                    // Made without its constructor, whose WPF commands do not load here.
                    var model = (ViewModel.ODBCUserControls.OdbcHiveUserControlViewModel)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(ViewModel.ODBCUserControls.OdbcHiveUserControlViewModel));
                    // Reads the DSN's settings from the registry key, the way the user control
                    // loads a stored DSN.
                    model.SetPropertiesFromDnsInfo(dsn);
                    Assert.False(model.IsSecureLogin);
                }
            }
            finally
            {
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(name);
            }
        }

        /// <summary>
        /// Writes a package of SQLite data sources, in the given order, all pointing at old.db, and
        /// returns its path.
        /// </summary>
        private string WritePackage(string fileName, params string[] dataSourceNames)
        {
            var parameters = new DashboardSerializableParameters();
            foreach (var name in dataSourceNames)
            {
                parameters.DataSources.Add(new DataSource
                {
                    Name = name,
                    ConnectionProperties = new ConnectionSettings
                    {
                        ConnectionType = ConnectionProviderType.SQLite,
                        ConnectionString = "Data Source=old.db;Version=3;New=False;Compress=True;",
                        ConnectionParameters = new ConnectionParameters { FilePath = "old.db" }
                    }
                });
            }

            string path = Path.Combine(this.folder, fileName);
            // The two-argument organizer writes a package, while the three-argument form, with an
            // extraction folder, reads one.
            new DashboardOrganizer(parameters, path).SerializeDashboardPackageObject();
            return path;
        }
    }
}
