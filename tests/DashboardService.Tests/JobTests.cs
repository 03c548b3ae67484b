/*
 * Runs the service's jobs through ProcessRequestForPost on the shared host, each over a sales
 * package written into a temporary folder that belongs to one test instance. xUnit builds a new
 * instance for every test, so the constructor calls Initialize each time and keeps the default
 * instance id that Run falls back on. Many tests instead write a package the designer's way,
 * changed through the design, widgets, regionField and other callbacks, and read one widget
 * through DesignedWidgetInfo or DesignedGridRows, which start a second instance. The expected
 * numbers follow the sales rows: East 10 + 5, West 7 + 3 + 20, 45 in all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Xunit;

namespace DashboardService.Tests
{
    /// <summary>
    /// Each job of the service run against the Windows service host with a package over a CSV
    /// file of sales (SalesPackage).
    /// </summary>
    [Collection("Dashboard service")]
    public class JobTests : IClassFixture<ServiceHostFixture>, IDisposable
    {
        /// <summary>
        /// Answers such as widget data can be long; with MaxJsonLength at int.MaxValue they never
        /// hit the serializer's default limit.
        /// </summary>
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

        private readonly ServiceHostFixture host;

        /// <summary>
        /// A Guid in the name gives each test instance its own folder, so packages written by
        /// different tests never share files; Dispose removes it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dashboard-package-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The Data of the default package's Initialize answer, holding at least InstanceId and the
        /// Dashboards list.
        /// </summary>
        private readonly Dictionary<string, object> initialized;

        public JobTests(ServiceHostFixture host)
        {
            this.host = host;
            // The package path is passed, so Run sends no instance id and never reads InstanceId,
            // which would fail here because initialized is still unset.
            this.initialized = (Dictionary<string, object>)this.Run("Initialize", null, null, SalesPackage.Write(this.folder));
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        private string InstanceId
        {
            get { return (string)this.initialized["InstanceId"]; }
        }

        /// <summary>
        /// Posts one job and returns its Data parsed. With a dashboardPath the request opens a new
        /// instance and instanceId is sent as null; otherwise it goes to the given instance, or to
        /// the default one when none is given. customObject is sent as a JSON string inside the
        /// body, not as a nested object.
        /// </summary>
        private object Run(string methodName, string controlName = null, object customObject = null, string dashboardPath = null, string instanceId = null)
        {
            var answer = HostTests.Answer(this.host.PostJson("ProcessRequestForPost", new { methodName, dashboardPath, instanceId = dashboardPath == null ? instanceId ?? this.InstanceId : null, controlName, customObject = customObject == null ? null : Json.Serialize(customObject) }));
            // Any job whose Status is false fails the test at once, with the service's Message as
            // the failure text.
            Assert.True((bool)answer["Status"], (string)answer["Message"]);
            // Data comes back as a JSON string, so it is parsed a second time: objects become
            // Dictionary<string, object>, arrays become object[] and small whole numbers become
            // int.
            return Json.DeserializeObject((string)answer["Data"]);
        }

        [Fact]
        public void InitializeLoadsThePackageAndLoadLayoutPlacesItsWidgets()
        {
            Assert.Equal(new object[] { "Sales" }, this.initialized["Dashboards"]);
            var layout = ((object[])this.Run("LoadLayout")).Cast<Dictionary<string, object>>().ToList();
            // Only the first five layout items are checked, in the order LoadLayout lists them.
            Assert.Equal(new[] { "Grid", "Chart", "Card", "Gauge", "PivotGrid" }, layout.Take(5).Select(item => (string)item["Type"]));
            // layout[1] is the Chart item; its Layout dictionary gives row 6.
            Assert.Equal(6, ((Dictionary<string, object>)layout[1]["Layout"])["Row"]);
        }

        [Fact]
        public void PackageSavedTheDesignersWayIsLaidOutAndComputed()
        {
            // Initialize with a new path starts a second instance, and its id is passed to every
            // later call in this test while the default instance stays open.
            string instanceId = (string)((Dictionary<string, object>)this.Run("Initialize", null, null, SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "designer"))))["InstanceId"];
            // Single: the designer-form package lays out exactly one widget, and LoadLayout fails
            // the test if there are more.
            var grid = (Dictionary<string, object>)((Dictionary<string, object>)((object[])this.Run("LoadLayout", instanceId: instanceId)).Single())["Layout"];
            // Both sides are object arrays; the parsed Row and Column are boxed ints, so they
            // equal the boxed 6 and 3 on the left.
            Assert.Equal(new object[] { 6, 3 }, new[] { grid["Row"], grid["Column"] });
            var info = (Dictionary<string, object>)this.Run("GetWidgetInfo", "Grid_1", instanceId: instanceId);
            // ConfigInfo is a further JSON string inside the widget info, and it has to repeat the
            // layout's row and column.
            var config = Json.Deserialize<Dictionary<string, object>>((string)info["ConfigInfo"]);
            Assert.Equal(new object[] { 6, 3 }, new[] { config["Row"], config["Column"] });
            // The whole answer is serialized and searched as text, so East and West's 30 may sit
            // anywhere in it.
            string data = Json.Serialize(info);
            Assert.Contains("East", data);
            Assert.Contains("30", data);
            // Saved at 2.3.0.4 (below 2.3.0.32 by its parts, above it as text), a 100% stacking chart is labelled in percent.
            string older = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "older"), widgets: parameters => { parameters.Settings.Version = "2.3.0.4"; SalesPackage.AddAsDesigner(parameters, new ChartItem { Properties = { ChartType = "StackingColumn100" } }, "Chart_1", new[] { SalesPackage.Field("Region", FieldType.Dimension) }, new[] { SalesPackage.Field("Sales", FieldType.Measure) }); });
            // The older package gets its own subfolder and instance; only the chart's labels are
            // checked, for the percent text.
            Assert.Contains("100.00%", Json.Serialize(this.DesignedWidgetInfo(older, "Chart_1", null)));
        }

        [Fact]
        public void FileSourceSavedWithItsFileInThePackageIsReadFromThatCopy()
        {
            // The rows are the same sums as the default data, East 10 + 5 and West 7 + 3 + 20.
            Assert.Equal(new[] { "East 15", "West 30" }, this.DesignedGridRows(SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "file"), true)));
        }

        [Fact]
        public void FileSourcePreviewSavedWithItsEncryptedExtractIsReadFromTheExtract()
        {
            // The extracter is given a folder path ending in a separator, which is why the
            // separator is appended here.
            string previewed = Path.Combine(this.folder, "preview") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(previewed);
            // The extract holds only North rows, 4 + 5; the package's own sales CSV has no North.
            string extract = Syncfusion.Dashboard.Base.DataExtracter.SQLiteExtracter.WebCSVToSQLite("Region,Sales\nNorth,4\nNorth,5\n", new Syncfusion.Dashboard.Base.Data.SchemaInfo { ColumnName = "Sales" }, "Preview", previewed);
            // Only North 9 comes back and no East or West, which shows the grid was read from the
            // extract and not from the CSV.
            Assert.Equal(new[] { "North 9" }, this.DesignedGridRows(SalesPackage.WriteAsDesigner(previewed, true, extract)));
        }

        [Fact]
        public void FileSourceWhoseFileIsNotInThePackageLeavesTheOtherSourcesRead()
        {
            // A second source whose Targets.xlsx is not in the package is passed as other, beside
            // the Sales source.
            var unpackaged = new Syncfusion.Dashboard.Base.Serialization.DataSource { Name = "OnServer", ConnectionProperties = { ConnectionType = Syncfusion.Dashboard.Base.Data.ConnectionProviderType.File, ConnectionString = "FilePath = Targets.xlsx" }, TreeViewSchemaInfo = { new Syncfusion.Dashboard.Base.Serialization.Table { Header = "Targets" } } };
            // The grid of the Sales source is still served in full, East 15 and West 30, with the
            // unreadable source beside it.
            Assert.Equal(new[] { "East 15", "West 30" }, this.DesignedGridRows(SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "unpackaged"), other: unpackaged)));
        }

        [Fact]
        public void DatabaseTableIsReadByTheKeyThatNamesItsSchema()
        {
            // The source's table (a name in capitals) in a schema of its own, beside a table of its name in public with other numbers.
            string connectionString = Environment.GetEnvironmentVariable("DASHBOARD_POSTGRES") ?? "Host=localhost;Username=dashboard;Password=dashboard;Database=dashboard";
            // Needs a reachable PostgreSQL server, taken from the DASHBOARD_POSTGRES variable or a
            // local default. The script drops and recreates both tables, so repeated runs start
            // from the same rows. The quoted names keep their capitals, because PostgreSQL folds
            // unquoted names to lower case.
            using (var connection = new Npgsql.NpgsqlConnection(connectionString))
            using (var command = new Npgsql.NpgsqlCommand("DROP SCHEMA IF EXISTS keyed CASCADE; CREATE SCHEMA keyed; DROP TABLE IF EXISTS public.\"Keyed_Sales\"; CREATE TABLE keyed.\"Keyed_Sales\" (\"Region\" text, \"Sales\" float8);"
                + "CREATE TABLE public.\"Keyed_Sales\" (LIKE keyed.\"Keyed_Sales\"); INSERT INTO keyed.\"Keyed_Sales\" VALUES ('East', 2), ('East', 3), ('West', 40); INSERT INTO public.\"Keyed_Sales\" VALUES ('East', 100), ('West', 1);", connection))
            {
                connection.Open();
                // Keyed rows are East 2 + 3 = 5 and West 40; public rows are East 100 and West 1,
                // so the result shows which table was read.
                command.ExecuteNonQuery();
            }

            // As the data design view places it and Save keeps it: the source's table named by the table's key
            // (a data source file, and a package of an earlier build, name it by its caption).
            foreach (string tableName in new[] { "keyed.Keyed_Sales", "Keyed_Sales" })
            {
                // Each tableName gets its own package folder, so the two packages never overwrite
                // each other.
                string package = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, tableName), design: source =>
                {
                    source.ConnectionProperties.ConnectionType = Syncfusion.Dashboard.Base.Data.ConnectionProviderType.PostgreSQL;
                    source.ConnectionProperties.ConnectionString = connectionString;
                    source.ConnectionProperties.TableName = tableName;
                    // The key always names the keyed schema; only TableName changes between the
                    // two passes.
                    source.TreeViewSchemaInfo[0].TableKey = "keyed.Keyed_Sales";
                    source.TreeViewSchemaInfo[0].Header = source.TreeViewSchemaInfo[0].Caption = "Keyed_Sales";
                });
                // Sorted before comparing, because the database gives no fixed row order; East 5
                // and West 40 from both passes mean the key decided the table, not the bare name.
                Assert.Equal(new[] { "East 5", "West 40" }, this.DesignedGridRows(package).OrderBy(row => row));
            }
        }

        [Fact]
        public void InitialFiltersOfTheDataSourceFilterTheServedWidget()
        {
            // Product keeps Apples and Pears and drops Plums, West's 20, which leaves East 10 + 5
            // = 15 and West 7 + 3 = 10.
            var product = new FilterColumnSettings { ColumnInfo = new FieldInfo { Key = "Sales.Product", ColumnName = "Product", UniqueColumnName = "Sales_Product", Caption = "Product", DataType = "String" } };
            product.DimensionFilterInfo = new DimensionFilter { Text = { "Apples", "Pears" } };
            var sales = new FilterColumnSettings { ColumnInfo = new FieldInfo { Key = "Sales.Sales", ColumnName = "Sales", UniqueColumnName = "Sales_Sales", Caption = "Sales", DataType = "Double", ColumnType = FieldType.Measure, SummaryType = "Sum" } };
            // Sum of Sales greater than 12 then keeps East's 15 and drops West's 10, so only one
            // row is served.
            sales.MeasureFilterInfo = new MeasureFilters { Conditions = NumberFilterOption.GreaterThan, Values = { 12 } };
            Assert.Equal(new[] { "East 15" }, this.DesignedGridRows(SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "filtered"), design: source =>
            {
                // The filter columns go into the source's field list as well as into
                // InitialFilters.
                source.TreeViewSchemaInfo[0].Fields.AddRange(new[] { product.ColumnInfo, sales.ColumnInfo });
                source.InitialFilters.AddRange(new[] { product, sales });
            })));
        }

        [Fact]
        public void OwnFilterOfTheWidgetsDimensionFieldFiltersTheServedWidget()
        {
            // The region field's Filter box as the designer's Save writes it (FilterFieldInfo): Is_In East keeps East, 10 + 5.
            var east = new FilterColumnSettings { DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Is_In, Text = { "East" } } };
            // West is dropped by the field's own filter, so only East's row is served.
            Assert.Equal(new[] { "East 15" }, this.DesignedGridRows(SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "own"), regionFilter: east)));
        }

        [Fact]
        public void SQLiteSourcePublishedAsExtractIsReadFromItsPackedFileOnceTheDesignersFileIsGone()
        {
            // File > Publish with Extract: the user's SQLite file copied into Resources\Data, the source naming it where it stood.
            string user = Path.Combine(this.folder, "user") + Path.DirectorySeparatorChar;
            // The user folder ends in a separator, since the extracter and the paths below append
            // file names to it directly.
            Directory.CreateDirectory(user);
            // A row with no region (NULL) and one with the region '': a gauge by region (its Series box) titles those members "(Null)" and "(Blank)", as the designer's gauge does.
            string database = Syncfusion.Dashboard.Base.DataExtracter.SQLiteExtracter.WebCSVToSQLite("Region,Sales\nEast,1\nEast,2\nWest,4\n,8\n", new SchemaInfo { ColumnName = "Sales" }, "Sales", user);
            // With pooling off, disposing the connection releases the database file, so the move
            // below can take it.
            using (var connection = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + user + "Sales.db;Pooling=False"))
            {
                connection.Open();
                // The blank-region row is added after the import, because an empty CSV field
                // arrives as NULL; the database then holds both a NULL region, 8, and a '' region,
                // 16.
                new Microsoft.Data.Sqlite.SqliteCommand("INSERT INTO Sales (Region, Sales) VALUES ('', 16)", connection).ExecuteNonQuery();
            }

            string package = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "extract"), design: source =>
            {
                // Moves the database into the package's Resources\Data, so the path the source
                // names no longer has a file and only the packed copy can be read.
                File.Move(user + "Sales.db", Path.Combine(this.folder, "extract", "Resources", "Data", "Sales.db"));
                source.ConnectionProperties.ConnectionType = ConnectionProviderType.SQLite;
                // The connection string is the database path the extracter returned, encrypted,
                // and IsEncrypted tells the service to decrypt it.
                source.ConnectionProperties.ConnectionString = Syncfusion.Dashboard.Base.ConnectionStringGenerator.EncryptConnectionString(database);
                source.ConnectionProperties.IsEncrypted = true;
            }, widgets: parameters =>
            {
                var actual = SalesPackage.Field("Sales", FieldType.Measure);
                actual.AxisType = AxisType.ActualValue;
                SalesPackage.AddAsDesigner(parameters, new GaugeItem(), "Gauge_1", new FieldInfo[0], new[] { actual });
                // Region is added to the gauge's Calculations, which gives one gauge per region
                // member.
                parameters.Reports.Last().RelationalReport.Calculations.Add(SalesPackage.Field("Region", FieldType.Dimension));
            });
            // Null and '' both print as an empty region, giving " 8" and " 16"; East is 1 + 2 = 3
            // and West is 4.
            Assert.Equal(new[] { " 8", " 16", "East 3", "West 4" }, this.DesignedGridRows(package));
            var gauges = (object[])Json.DeserializeObject((string)this.DesignedWidgetInfo(package, "Gauge_1", null)["Data"]);
            Assert.Equal(new[] { "(Null)", "(Blank)", "East", "West" }, gauges.Cast<Dictionary<string, object>>().Select(gauge => (string)gauge["Title"]));
            // The user's copy is gone, so the rows above came from the packed file.
            Assert.False(File.Exists(user + "Sales.db"));
        }

        /// <summary>
        /// The card's label value is the Sum of Sales over every row.
        /// </summary>
        [Fact]
        public void CardSavedWithNoBackgroundServesItsValue()
        {
            // 10 + 5 + 7 + 3 + 20.
            Assert.Equal("45", ((Dictionary<string, object>)this.DesignedCard(SalesPackage.WriteCardAsDesigner(Path.Combine(this.folder, "card")))["label"])["value"]);
        }

        [Fact]
        public void CardWithASparklineShowsTheValueOfAllItsRowsAndNarrowsItsSparklineAsItsValue()
        {
            // The source's initial filter keeps Apples and Pears: the value 10 + 5 + 7 + 3 (additional value: 4 rows counted), by month January 10 + 7, February 5, March 3.
            var product = new FilterColumnSettings { ColumnInfo = new FieldInfo { Key = "Sales.Product", ColumnName = "Product", UniqueColumnName = "Sales_Product", Caption = "Product", DataType = "String" }, DimensionFilterInfo = new DimensionFilter { Text = { "Apples", "Pears" } } };
            // The product field is added both to the source's fields and to its initial filters,
            // as in the earlier initial-filter test.
            var card = this.DesignedCard(SalesPackage.WriteCardAsDesigner(Path.Combine(this.folder, "sparkline"), true, source =>
            {
                source.TreeViewSchemaInfo[0].Fields.Add(product.ColumnInfo);
                source.InitialFilters.Add(product);
            }));
            // Apples and Pears only: 10 + 5 + 7 + 3 = 25, so Plums' 20 is left out.
            Assert.Equal("25", ((Dictionary<string, object>)card["label"])["value"]);
            Assert.Equal("4", ((Dictionary<string, object>)card["valueLabel"])["value"]);
            // Each sparkline point prints as its month name and value.
            var points = ((object[])((Dictionary<string, object>)card["sparkline"])["Data"]).Cast<Dictionary<string, object>>().Select(point => point["name"] + " " + point["value"]);
            // Sorted, because the point order is not fixed; January is 10 + 7 = 17 with the Plums
            // row of March left out, so March is 3.
            Assert.Equal(new[] { "2024-01 17", "2024-02 5", "2024-03 3" }, points.OrderBy(point => point));
        }

        [Fact]
        public void CardWithASeriesLabelsEachCardByItsValueAndGivesAMemberWithNoSparklineRowsNoPoints()
        {
            // By region, the Additional value dropped first, the value's measure filter Sum above 12: East 10 + 5 (no month above 12), West 7 + 3 + 20 (March 23).
            var cards = this.DesignedCards(SalesPackage.WriteCardAsDesigner(Path.Combine(this.folder, "series"), true, widget: report =>
            {
                // Reversing the saved elements changes which one index 2 picks below; the filter
                // is set on the element at that index after the reversal.
                report.ColumnElements.Reverse();
                report.Calculations.Add(SalesPackage.Field("Region", FieldType.Dimension));
                report.ColumnElements[2].IsMeasureFilter = true;
                // The measure filter keeps sums above 12; at month level East has none, so its
                // sparkline is empty while its card value stays 15.
                report.ColumnElements[2].FilterFieldInfo = new FilterColumnSettings { MeasureFilterInfo = new MeasureFilters { Conditions = NumberFilterOption.GreaterThan, Values = { 12 } } };
            }));
            // An empty point list leaves a trailing space, which gives "Sum of Sales 15 "; West's
            // only month above 12 is March, 3 + 20 = 23.
            Assert.Equal(new[] { "Sum of Sales 15 ", "Sum of Sales 30 2024-03 23" }, cards.Select(card => ((Dictionary<string, object>)card["label"])["text"] + " " + ((Dictionary<string, object>)card["label"])["value"] + " " + string.Join(",", ((object[])((Dictionary<string, object>)card["sparkline"])["Data"]).Cast<Dictionary<string, object>>().Select(point => point["name"] + " " + point["value"]))));
        }

        [Fact]
        public void CardWithASeriesAndOnlyAnAdditionalValueServesThatValueByMember()
        {
            // Sum(Sales) as the Additional value by region, no value: East 15, West 30.
            var cards = this.DesignedCards(SalesPackage.WriteCardAsDesigner(Path.Combine(this.folder, "additional"), widget: report =>
            {
                // The one measure is moved to the Additional axis, so the card has no main value
                // left.
                report.ColumnElements[0].AxisType = AxisType.AdditionalAxis;
                report.Calculations.Add(SalesPackage.Field("Region", FieldType.Dimension));
            }));
            // The label value prints empty and the valueLabel carries each region's sum, which
            // gives " 15" and " 30".
            Assert.Equal(new[] { " 15", " 30" }, cards.Select(card => ((Dictionary<string, object>)card["label"])["value"] + " " + ((Dictionary<string, object>)card["valueLabel"])["value"]));
        }

        [Fact]
        public void CardWhoseFilterKeepsNoRowsServesAZeroDefault()
        {
            // The value's measure filter keeps a Sum above 100, and the Sum of Sales is 45; the second card averages it by region.
            Action<RelationalReportSettings> noRows = report =>
            {
                // No sum passes the filter: the total is 45, and by region the averages are East
                // 7.5 and West 10.
                report.ColumnElements[0].IsMeasureFilter = true;
                report.ColumnElements[0].FilterFieldInfo = new FilterColumnSettings { MeasureFilterInfo = new MeasureFilters { Conditions = NumberFilterOption.GreaterThan, Values = { 100 } } };
            };
            // With no rows left the card is served a DefaultData of "0" instead of failing.
            Assert.Equal("0", this.DesignedWidgetInfo(SalesPackage.WriteCardAsDesigner(Path.Combine(this.folder, "empty"), widget: noRows), "Card_1", null)["DefaultData"]);
            Assert.Equal("0", this.DesignedWidgetInfo(SalesPackage.WriteCardAsDesigner(Path.Combine(this.folder, "emptyseries"), widget: report =>
            {
                noRows(report);
                report.ColumnElements[0].SummaryType = "Average";
                report.Calculations.Add(SalesPackage.Field("Region", FieldType.Dimension));
            }), "Card_1", null)["DefaultData"]);
        }

        /// <summary>
        /// The card (its label and sparkline) that Card_1 of a package written as the designer saves it gives.
        /// </summary>
        private Dictionary<string, object> DesignedCard(string package)
        {
            // First throws when the widget answers no cards, which fails the test.
            return this.DesignedCards(package).First();
        }

        private IEnumerable<Dictionary<string, object>> DesignedCards(string package)
        {
            // Each call starts a new instance from the given package, so the calls never share
            // widget state.
            string instanceId = (string)((Dictionary<string, object>)this.Run("Initialize", null, null, package))["InstanceId"];
            // Data parses to an array holding one dictionary per card, one per series member when
            // the card has a series.
            return ((object[])Json.DeserializeObject((string)((Dictionary<string, object>)this.Run("GetWidgetInfo", "Card_1", instanceId: instanceId))["Data"])).Cast<Dictionary<string, object>>();
        }

        [Fact]
        public void MasterLinksTheDesignerSavesOnItsDashboardFilterTheSlaves()
        {
            // The designer's Save keeps a list box master's link to the grid on the dashboard's own Settings: East keeps 10 + 5.
            string package = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "linked"), widgets: parameters =>
            {
                // The list box is placed on Region with no measures, so its members are the
                // regions.
                SalesPackage.AddAsDesigner(parameters, new ListBoxItem(), "ListBox_1", new FieldInfo[0], new[] { SalesPackage.Field("Region", FieldType.Dimension) });
                Link(parameters, "ListBox_1", "Region", "Grid_1");
            });
            // Selecting East keeps East's rows, 10 + 5, in the linked grid.
            Assert.Equal(new[] { "East 15" }, this.DesignedGridRows(package, Masters("ListBox_1", "Region", new { Text = new[] { "East" } })));
        }

        [Fact]
        public void MasterFiltersASlaveOfAnotherSourceThroughTheCaseThatTargetsIt()
        {
            // A list box on the Regions source (the sales CSV) is master of the grid of Sales, a SQLite table; the filter action window's case joins the two Region columns: West keeps 7 + 3 + 20.
            // A second list box shows the Sales numbers as members, joined to Sales' number column (a measure in the source's tree): 20 keeps West's 20.
            string database = Syncfusion.Dashboard.Base.DataExtracter.SQLiteExtracter.WebCSVToSQLite(SalesPackage.Csv, new SchemaInfo { ColumnName = "Sales" }, "Sales", this.folder + Path.DirectorySeparatorChar);
            // Regions reads the Sales.csv inside the crossed package folder, so both sources carry
            // the same rows in different stores.
            var regions = new DataSource { Name = "Regions", ConnectionProperties = { ConnectionType = ConnectionProviderType.Csv, ConnectionString = Path.Combine(this.folder, "crossed", "Sales.csv"), TableName = "Regions" }, TreeViewSchemaInfo = { new Table { Header = "Regions", Caption = "Regions" } } };
            string package = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "crossed"), other: regions, design: source =>
            {
                source.ConnectionProperties.ConnectionString = database;
                source.TreeViewSchemaInfo[0].Fields.Add(SalesPackage.Field("Region", FieldType.Dimension));
                source.TreeViewSchemaInfo[0].Fields.Add(new FieldInfo { Key = "Sales.Sales", ColumnName = "Sales", UniqueColumnName = "Sales", Caption = "Sales", DataType = "Double", ColumnType = FieldType.Measure });
            }, widgets: parameters =>
            {
                parameters.DataSources[0].ConnectionProperties.ConnectionType = ConnectionProviderType.SQLite;
                // One pass builds ListBox_1 on Region and one builds ListBox_2 on Sales taken as a
                // dimension; each member key names the Regions source.
                foreach (string column in new[] { "Region", "Sales" })
                {
                    var listBox = new ListBoxItem();
                    var member = SalesPackage.Field(column, FieldType.Dimension);
                    member.Key = "Regions." + column;
                    string name = column == "Region" ? "ListBox_1" : "ListBox_2";
                    SalesPackage.AddAsDesigner(parameters, listBox, name, new FieldInfo[0], new[] { member });
                    // Set after AddAsDesigner, so any source that call gave the list box is
                    // replaced by Regions.
                    listBox.DataSource = "Regions";
                    var field = new FilterShellColumn { UniqueColumn = column, Caption = column };
                    // The case joins a column of Regions to the column of the same name in Sales;
                    // without it the master's selection could not reach the Sales grid.
                    var filterCase = new FilterShell { SourceColumn = field, TargetColumn = field, SourceDataSource = "Regions", TargetDataSource = "Sales" };
                    parameters.Settings.SettingCollection[0].MasterSlaveFilterActions.Add(new MasterSlaveFilterAction { MasterControlName = name, FilterActions = { new FilterAction { FilterActionName = "Filter", Slaves = { "Grid_1" }, FilterCases = { filterCase } } } });
                }
            });
            // West selected on Regions keeps West's 7 + 3 + 20 = 30 in the Sales grid.
            Assert.Equal(new[] { "West 30" }, this.DesignedGridRows(package, Masters("ListBox_1", "Region", new { Text = new[] { "West" } })));
            // The member "20" keeps only the row whose Sales is 20, which is West's, so the grid
            // shows West 20.
            Assert.Equal(new[] { "West 20" }, this.DesignedGridRows(package, Masters("ListBox_2", "Sales", new { Text = new[] { "20" } })));
        }

        [Fact]
        public void ChartAndGridMastersFilterEachOtherOnTheSameColumn()
        {
            // Each master sends its selected region (a dimension field): the chart's West keeps the grid's 7 + 3 + 20, the grid's East the chart's 10 + 5;
            // a chart with a series sends its point's region and product: West / Plums keeps 20.
            string package = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "masters"), widgets: parameters =>
            {
                parameters.Settings.Version = "3.1.0.1";
                SalesPackage.AddAsDesigner(parameters, new ChartItem { Properties = { ChartType = "Column" } }, "Chart_1", new[] { SalesPackage.Field("Region", FieldType.Dimension) }, new[] { SalesPackage.Field("Sales", FieldType.Measure) });
                // Chart_1 and Grid_1 are each the master of the other on Region.
                Link(parameters, "Chart_1", "Region", "Grid_1");
                Link(parameters, "Grid_1", "Region", "Chart_1");
                // A chart with a series (Calculations) selects a point, its category and series, and its link has a case for each.
                SalesPackage.AddAsDesigner(parameters, new ChartItem { Properties = { ChartType = "Column" } }, "Chart_2", new[] { SalesPackage.Field("Region", FieldType.Dimension) }, new[] { SalesPackage.Field("Sales", FieldType.Measure) });
                parameters.Reports.Last().RelationalReport.Calculations.Add(SalesPackage.Field("Product", FieldType.Dimension));
                Link(parameters, "Chart_2", "Region", "Grid_1");
                var product = new FilterShellColumn { UniqueColumn = "Product", Caption = "Product" };
                // Last() is the link Link just added for Chart_2, so the Product case joins the
                // Region case on its one filter action.
                parameters.Settings.SettingCollection[0].MasterSlaveFilterActions.Last().FilterActions[0].FilterCases.Add(new FilterShell { SourceColumn = product, TargetColumn = product, SourceDataSource = "Sales", TargetDataSource = "Sales" });
            });
            Assert.Equal(new[] { "West 30" }, this.DesignedGridRows(package, Masters("Chart_1", "Region", new { Text = new[] { "West" } })));
            // A point selection sends two entries for the same report, one per case: West as
            // category and Plums as series.
            var point = new[] { new { ReportName = "Chart_2", UniqueColumnName = "Region", DimensionFilterInfo = new { Text = new[] { "West" } } }, new { ReportName = "Chart_2", UniqueColumnName = "Product", DimensionFilterInfo = new { Text = new[] { "Plums" } } } };
            // West with Plums is the single row of 20.
            Assert.Equal(new[] { "West 20" }, this.DesignedGridRows(package, new { masterFilters = Json.Serialize(point) }));
            // Grid_1 as the master keeps the chart to East: 15 is present and no West appears
            // anywhere in its answer.
            string chart = Json.Serialize(this.DesignedWidgetInfo(package, "Chart_1", Masters("Grid_1", "Region", new { Text = new[] { "East" } })));
            Assert.Contains("15", chart);
            Assert.DoesNotContain("West", chart);
        }

        [Fact]
        public void DatePickerRangeFiltersItsSlaves()
        {
            // The date picker's from-to range, January: East 10 (01-05), West 7 (01-20).
            string package = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "dates"), widgets: parameters =>
            {
                // The date picker is bound to OrderDate, taken as a date field.
                SalesPackage.AddAsDesigner(parameters, new DatePickerItem(), "DatePicker_1", new FieldInfo[0], new[] { SalesPackage.Field("OrderDate", FieldType.Date) });
                Link(parameters, "DatePicker_1", "OrderDate", "Grid_1");
            });
            // The range runs over January alone; the other months' orders drop out.
            var range = new { DateFilterList = new[] { "01/01/2024", "01/31/2024" }, Action = "Range", DateFilterType = "FromToDateTime" };
            // East keeps its 10 and West its 7, their only January orders.
            Assert.Equal(new[] { "East 10", "West 7" }, this.DesignedGridRows(package, Masters("DatePicker_1", "OrderDate", dates: range)));
        }

        /// <summary>
        /// The master's selection as the served page hands it to its slaves (customObject masterFilters).
        /// </summary>
        private static object Masters(string master, string column, object text = null, object dates = null)
        {
            // masterFilters is a JSON string holding a one-entry array; whichever of text and
            // dates is not given is sent as null.
            return new { masterFilters = Json.Serialize(new[] { new { ReportName = master, UniqueColumnName = column, DimensionFilterInfo = text, DateFilterInfo = dates } }) };
        }

        /// <summary>
        /// A master/slave link on a column of the Sales source as the designer's Save keeps it: on the dashboard's own Settings, with
        /// the case toward the master's own source that the filter action window makes (FilterActionViewModel.GenerateFilterCasesForFilter).
        /// </summary>
        private static void Link(DashboardSerializableParameters parameters, string master, string column, params string[] slaves)
        {
            var field = new FilterShellColumn { UniqueColumn = column, Caption = column };
            // Source and target are both Sales and the column is the same on each side.
            var filterCase = new FilterShell { SourceColumn = field, TargetColumn = field, SourceDataSource = "Sales", TargetDataSource = "Sales" };
            // The link goes on the first entry of SettingCollection, so a package with no such
            // entry would fail here.
            parameters.Settings.SettingCollection[0].MasterSlaveFilterActions.Add(new MasterSlaveFilterAction { MasterControlName = master, FilterActions = { new FilterAction { FilterActionName = "Filter", Slaves = slaves.ToList(), FilterCases = { filterCase } } } });
        }

        [Theory]
        [InlineData("Top", "Sales", false, "West 30")]
        [InlineData("Bottom", "Sum(Sales)", false, "East 15")]
        [InlineData(null, "Sales", true, "West 30")]
        public void TopNAndMeasureConditionOfTheWidgetsDimensionFieldFilterTheServedWidget(string mode, string measure, bool condition, string rows)
        {
            // The region field's Filter box as the designer's Save writes it: Top or Bottom 1 by Sum of the source's Sales (the box)
            // or of the widget's value (an accumulation chart's default), or Sum of Sales greater than 20 (East 15, West 30).
            Action<FieldInfo> region = field =>
            {
                // TopCount, the measure names and the value 20 are set in every case; IsTop and
                // HasCondition decide which of them applies.
                field.IsTop = mode != null;
                field.SortingOrder = mode;
                field.TopCount = 1;
                field.TopMeasureName = field.ConditionMeasureName = measure;
                field.TopNSummaryType = field.ConditionSummaryType = Syncfusion.Dashboard.Base.Engine.SummaryType.Sum;
                field.HasCondition = condition;
                field.MeasureConditions = NumberFilterOption.GreaterThan;
                // Top 1 by Sales keeps West 30, Bottom 1 by Sum(Sales) keeps East 15, and Sum
                // greater than 20 keeps West 30.
                field.Values.Add(20);
            };
            // The folder name takes mode and measure, so each case writes its own package:
            // topTopSales, topBottomSum(Sales) and topSales.
            Assert.Equal(new[] { rows }, this.DesignedGridRows(SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "top" + mode + measure), regionField: region)));
        }

        /// <summary>
        /// The order date field of the designed grid: served Day month year, an Advanced display options mode (Month) and a
        /// fiscal year start (April) group and label its rows as the designer shows them (10 + 7 in January 2024; every
        /// order in the fiscal year 2023/24).
        /// </summary>
        [Fact]
        public void DateGroupingsDisplayModesAndFiscalYearsOfTheDesignedGridAreServed()
        {
            // Writes a new package in a new Guid folder on every call, because the helper runs
            // three times in this test.
            Func<Action<FieldInfo>, IEnumerable<string>> rows = design =>
            {
                var info = this.DesignedWidgetInfo(SalesPackage.WriteAsDesigner(Path.Combine(this.folder, Guid.NewGuid().ToString("N")), regionField: date =>
                {
                    // The region field is renamed to OrderDate, so the grid groups by date instead
                    // of region.
                    date.ColumnName = date.UniqueColumnName = date.Caption = "OrderDate";
                    date.DataType = "DateTime";
                    design(date);
                }), "Grid_1", null);
                var data = (object[])Json.DeserializeObject((string)info["Data"]);
                // A date value is printed as year-month-day in the invariant culture; a value that
                // is already text, such as a month name, is printed as it stands.
                return data.Cast<Dictionary<string, object>>().Select(row => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:yyyy-MM-dd} {1}", row["OrderDate"], row["Sum(Sales)"]));
            };

            // Day-level grouping gives one row per order, with each order's own value.
            Assert.Equal(new[] { "2024-01-05 10", "2024-02-10 5", "2024-03-15 3", "2024-01-20 7", "2024-03-30 20" }, rows(date => date.DateTimeFormat = DateTimeFormat.DayMonthYear));
            // Month mode: January 10 + 7 = 17, February 5, March 3 + 20 = 23.
            Assert.Equal(new[] { "January 17", "February 5", "March 23" }, rows(date =>
            {
                date.DateTimeFormat = DateTimeFormat.MMMM;
                date.IsCustomDateApplied = true;
                date.AdvancedDateTimeFormatSettings = new AdvancedCustomDateTimeFormat { ModeType = CustomDateTimeDisplayMode.Month };
            }));
            // With the fiscal year starting in April, every order (January to March) falls in one
            // fiscal year, so it holds all 45.
            Assert.Equal(new[] { "FY 2023/24 45" }, rows(date =>
            {
                date.DateTimeFormat = DateTimeFormat.Year;
                date.FiscalYearStart = "April";
                date.IsFiscalYearStartChanged = true;
            }));
        }

        /// <summary>
        /// The rows ("Region Sum(Sales)") that the grid of a package written as the designer saves it gives.
        /// </summary>
        private IEnumerable<string> DesignedGridRows(string package, object customObject = null)
        {
            var rows = (object[])Json.DeserializeObject((string)this.DesignedWidgetInfo(package, "Grid_1", customObject)["Data"]);
            // The keys Region and Sum(Sales) must be in every row; a missing key throws.
            return rows.Cast<Dictionary<string, object>>().Select(row => row["Region"] + " " + row["Sum(Sales)"]);
        }

        /// <summary>
        /// What GetWidgetInfo answers for a widget of a package written as the designer saves it.
        /// </summary>
        private Dictionary<string, object> DesignedWidgetInfo(string package, string widget, object customObject)
        {
            string instanceId = (string)((Dictionary<string, object>)this.Run("Initialize", null, null, package))["InstanceId"];
            // The instance is new, so the widget is computed from the given package alone.
            return (Dictionary<string, object>)this.Run("GetWidgetInfo", widget, customObject, instanceId: instanceId);
        }

        [Theory]
        [InlineData("Grid_1", new[] { "East", "15", "West", "30" })]
        [InlineData("Chart_1", new[] { "Apples", "17", "Pears", "8" })]
        [InlineData("CircularGauge_1", new[] { "East", "15", "West", "30" })]
        [InlineData("TargetGauge_1", new[] { "East", "15", "pointerEndValue\\\":5,", "West", "30", "pointerEndValue\\\":3,", "Min. Sales", "▲ 10 (300%)", "#34B67A" })]
        [InlineData("PivotGrid_1", new[] { "East", "15", "West", "30", "Grand Total", "45" })]
        [InlineData("ProportionChart_1", new[] { "East", "15", "West", "30" })]
        [InlineData("ListBox_1", new[] { "Apples", "Pears", "Plums" })]
        [InlineData("CheckBox_1", new[] { "Apples", "Pears", "Plums" })]
        [InlineData("RangeNavigator_1", new[] { "2024-01-05", "10", "2024-03-30", "20" })]
        [InlineData("Card_1", new[] { "45" })]
        [InlineData("ComparisonChart_1", new[] { "Apples", "East", "10", "West", "7" })]
        [InlineData("TreeMap_1", new[] { "West", "Plums", "20" })]
        [InlineData("ComboBox_1", new[] { "Apples", "Pears", "Plums" })]
        [InlineData("DatePicker_1", new[] { "01/05/2024", "03/30/2024" })]
        [InlineData("RangeSlider_1", new[] { "MinValue", "3", "MaxValue", "20" })]
        [InlineData("BubbleMap_1", new[] { "East", "15", "West", "30" })]
        [InlineData("ChoroplethMap_1", new[] { "FeatureCollection", "East", "15" })]
        [InlineData("Label_1", new[] { "Label_1" })]
        [InlineData("Image_1", new[] { "Image_1" })]
        [InlineData("SummaryGrid_1", new[] { "East", "7.5", "West", "10" })]
        [InlineData("CustomWidget_1", new[] { "East", "15", "West", "30" })]
        [InlineData("MonthChart_1", new[] { "2024-01", "17", "2024-02", "5", "2024-03", "23" })]
        [InlineData("SeriesChart_1", new[] { "Apples", "Plums", "Sum of Sales" })]
        public void WidgetDataIsComputedFromTheDataSource(string widget, string[] expected)
        {
            // The whole answer is serialized and each expected text is only looked for, in no
            // order. The TargetGauge texts include \" because its Data is a JSON string that gets
            // serialized again. SummaryGrid's 7.5 and 10 are region averages: (10 + 5) / 2 and (7
            // + 3 + 20) / 3.
            string data = Json.Serialize(this.Run("GetWidgetInfo", widget));
            foreach (string text in expected)
            {
                Assert.Contains(text, data);
            }
        }

        [Theory]
        [InlineData("BubbleMap_1")]
        [InlineData("ChoroplethMap_1")]
        [InlineData("Card_1")]
        public void SelectedDateOfAMapOrCardIsSentInTheServersDateFormat(string widget)
        {
            // The widget's own selection of a date (2024-01-05) as the served page hands it back; it is sent back as the server's short date.
            var selected = new[] { new { ReportName = widget, UniqueColumnName = "OrderDate", IsStdDateTime = true, DateFilterInfo = new { DateFilterList = new[] { "2024-01-05 00:00:00" } } } };
            // A widget's own selection goes in selectedFilters, not masterFilters, and the answer
            // carries it in DynamicData.
            string dynamicData = (string)((Dictionary<string, object>)this.Run("GetWidgetInfo", widget, new { selectedFilters = Json.Serialize(selected) }))["DynamicData"];
            // The expected text is month/day/year, so this holds only where the server's short
            // date takes that form.
            Assert.Contains("01/05/2024", dynamicData);
        }

        [Fact]
        public void ColumnUrlNamingAnotherColumnIsWrittenAndLeavesThatPlaceholder()
        {
            // The Region column's URL names Region and Product; only Region is a parameter of that column's link.
            var region = SalesPackage.Dimension("Region");
            var columns = new List<SchemaInfo> { region, SalesPackage.Dimension("Product") };
            var link = new DashboardLink { ColumnUrlDetailsList = { new GridColumnUrlDetails { UniqueColumnName = "Region", UrlLink = "http://example.test/?region={{:Region}}&product={{:Product}}" } } };
            // Run on a task and waited for 20 seconds, so a call that never returns fails the test
            // instead of hanging the run.
            var url = System.Threading.Tasks.Task.Run(() => Syncfusion.DashboardService.DashboardDataProcessor.GetColumnUrlLinkText(region, columns, link, columns));
            Assert.True(url.Wait(TimeSpan.FromSeconds(20)));
            // The column's own placeholder is rewritten in capitals; the Product placeholder is
            // left as it was written.
            Assert.Equal("http://example.test/?region={{:REGION}}&product={{:Product}}", url.Result);
        }

        [Fact]
        public void PivotGrandTotalsOfCountAverageVarianceAndDistinctCountAreThoseOfAllRows()
        {
            // Count(Sales), Avg(Sales), Var(Sales) and DCount(Product) by region: East 2, 7.5, 12.5, 2; West 3, 10, 79, 3; all five rows 5, 9, 44.5, 3.
            var cells = (object[])Json.DeserializeObject((string)((Dictionary<string, object>)this.Run("GetWidgetInfo", "TotalsPivot_1"))["Data"]);
            // Cells with a Tag are the values, in the order: counts, averages, variances, distinct
            // counts, each for East, West and then all rows. Variance divides by n - 1: East (2.5²
            // + 2.5²) / 1 = 12.5, West (9 + 49 + 100) / 2 = 79, all (1 + 16 + 4 + 36 + 121) / 4 =
            // 44.5.
            Assert.Equal(new[] { "2", "3", "5", "7.5", "10", "9", "12.5", "79", "44.5", "2", "3", "3" }, cells.Cast<Dictionary<string, object>>().Where(cell => cell["Tag"] != null).Select(cell => (string)cell["FormattedText"]));
        }

        [Fact]
        public void ExpandedPivotNodeCountsTheRowsOfItsChildren()
        {
            // A pivot of Region > Product saved with East expanded, East Apples twice: Count(Sales) Apples 2, Pears 1.
            string package = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "expanded"), widgets: parameters =>
            {
                var count = SalesPackage.Field("Sales", FieldType.Measure);
                count.SummaryType = "Count";
                count.UniqueColumnName = "Count(Sales)";
                var pivot = new PivotGridItem { ExpandedNodeValues = { new ExpandedNodeInfo { Column = "Region", Values = { "East" } } } };
                SalesPackage.AddAsDesigner(parameters, pivot, "Pivot_1", new[] { SalesPackage.Field("Region", FieldType.Dimension), SalesPackage.Field("Product", FieldType.Dimension) }, new[] { count });
            });
            // The extra East Apples row is appended after the package is written but before
            // Initialize reads it.
            File.AppendAllText(Path.Combine(this.folder, "expanded", "Sales.csv"), "East,Apples,2,2024-04-01\n");
            // ExpandedData is keyed by the expanded member, and each value is a further JSON
            // string of cells.
            var east = (string)((Dictionary<string, object>)this.DesignedWidgetInfo(package, "Pivot_1", null)["ExpandedData"])["East"];
            // East Apples now counts 2 (one saved row plus the appended one) and Pears 1.
            Assert.Equal(new[] { "Apples 2", "Pears 1" }, ((object[])Json.DeserializeObject(east)).Cast<Dictionary<string, object>>().Where(cell => cell["Tag"] != null).Select(cell => cell["RowHeader"] + " " + cell["FormattedText"]));
        }

        [Fact]
        public void PivotWithNoDataSourceIsServedNotConfigured()
        {
            string package = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "unbound"), widgets: parameters =>
            {
                var pivot = new PivotGridItem();
                SalesPackage.AddAsDesigner(parameters, pivot, "Pivot_1", new FieldInfo[0], new FieldInfo[0]);
                // Cleared after AddAsDesigner, so the saved pivot has no data source at all.
                pivot.DataSource = null;
            });
            Assert.Equal(true, this.DesignedWidgetInfo(package, "Pivot_1", null)["NotConfigured"]);
        }

        [Fact]
        public void ConditionalFormatColoursAMeasureWhoseNameHasAnApostrophe()
        {
            // The grid sums a source column named Owner's Sales and colours the sums above 20: West's 30.
            string package = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "apostrophe"), widgets: parameters =>
            {
                var grid = (GridItem)parameters.Reports[0].DashboardItem;
                var sales = parameters.Reports[0].RelationalReport.ColumnElements[0];
                sales.ColumnName = sales.Caption = "Owner's Sales";
                // The grid's display name and the measure share the apostrophe name, so the rule
                // and the column match.
                sales.UniqueColumnName = grid.Properties.DisplayNames[1].UniqueColumnName = "Sum(Owner's Sales)";
                var column = new ColumnDetails { UniqueColumnName = sales.UniqueColumnName, ColumnType = "Measure" };
                var rule = new ColumnConditionalFormat { Name = "High", TargetMeasureColumnDetails = column, SummaryType = ConditionalSummaryType.IsGreaterThan, Value = 20, BackgroundColor = "#FFFF0000", TextColor = "#FF000000" };
                grid.Properties.ConditionalFormatValues.Add(new ConditionalFormatSettings { MappingColumnDetails = column, ConditionalFormats = new ConditionalFormat { ColumnConditionalFormats = { rule } } });
            });
            // Replacing ",Sales," changes only the header, the one place Sales has a comma on both
            // sides, since the rows hold numbers there.
            File.WriteAllText(Path.Combine(this.folder, "apostrophe", "Sales.csv"), SalesPackage.Csv.Replace(",Sales,", ",Owner's Sales,"));
            var rows = (object[])Json.DeserializeObject((string)this.DesignedWidgetInfo(package, "Grid_1", null)["Data"]);
            // The colour comes under the measure's name plus "color"; West's 30 is above 20 and
            // gets the red background, while East's 15 does not.
            Assert.Equal(new[] { "East False", "West True" }, rows.Cast<Dictionary<string, object>>().Select(row => row["Region"] + " " + ((string)row["Sum(Owner's Sales)color"]).Contains("#FF0000")));
        }

        [Fact]
        public void FilterPanelWidgetIsLaidOutAndAnswersItsValues()
        {
            // Single fails unless exactly one layout item carries a FilterPanel key.
            var item = ((object[])this.Run("LoadLayout")).Cast<Dictionary<string, object>>().Single(widget => widget.ContainsKey("FilterPanel"));
            Assert.Equal("ListBox", item["Type"]);
            string data = Json.Serialize(this.Run("GetWidgetInfo", "PanelProduct_1"));
            // Every product must appear in the panel list box's answer.
            Assert.All(new[] { "Apples", "Pears", "Plums" }, product => Assert.Contains(product, data));
        }

        [Fact]
        public void ComboBoxesWithNoColumnBoundYetAreNotConfigured()
        {
            // A combo box saved with nothing bound (no report of its name), and a filter panel combo box two rows tall whose report has no column.
            string package = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "unbound"), widgets: parameters =>
            {
                // Combo_1 has a layout item and a report but no column, and the panel combo box's
                // report has an empty column list.
                parameters.Settings.Version = "3.1.0.1";
                parameters.DashboardLayouts[0].Layout.Add(new ComboBoxItem { Name = "Combo_1", ReportName = "Combo_1", RowSpan = 3, ColumnSpan = 3 });
                parameters.Reports.Add(new Report { DashboardItem = new ComboBoxItem { Name = "Combo_1", ReportName = "Combo_1", DataSource = "Sales", DashboardLinks = new DashboardLink() } });
                var panel = new Syncfusion.Dashboard.Base.Serialization.Dashboard.FilterLayoutSerializer { FilterId = Guid.NewGuid() };
                panel.FilterItems.Add(new Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox.FilterPanelComboBox { Name = "PanelCombo_1", ReportName = "PanelCombo_1", DataSource = "Sales", DashboardLinks = new DashboardLink(), RowSpan = 2, RelationalReport = new RelationalReportSettings { ReportName = "PanelCombo_1" } });
                parameters.FilterLayouts.Add(panel);
                parameters.DashboardLayouts[0].FilterId = panel.FilterId;
            });
            string instanceId = (string)((Dictionary<string, object>)this.Run("Initialize", null, null, package))["InstanceId"];
            // Both widgets must answer NotConfigured as true rather than a Status of false.
            Assert.All(new[] { "Combo_1", "PanelCombo_1" }, widget => Assert.Equal(true, ((Dictionary<string, object>)this.Run("GetWidgetInfo", widget, instanceId: instanceId))["NotConfigured"]));
        }

        [Fact]
        public void FilterPanelDateSliderWhoseRowsHaveNoDateAnswersAnEmptyRange()
        {
            // A range slider in the filter panel on a day-level date column whose only row has no date.
            string package = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "nodate"), widgets: parameters =>
            {
                var date = SalesPackage.Field("OrderDate", FieldType.Date);
                date.DateTimeFormat = DateTimeFormat.YYYYMMDD;
                var panel = new Syncfusion.Dashboard.Base.Serialization.Dashboard.FilterLayoutSerializer { FilterId = Guid.NewGuid() };
                panel.FilterItems.Add(new Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl.FilterPanelSlider { Name = "PanelDate_1", ReportName = "PanelDate_1", DataSource = "Sales", DashboardLinks = new DashboardLink(), RelationalReport = new RelationalReportSettings { ReportName = "PanelDate_1", ColumnElements = { date } } });
                parameters.FilterLayouts.Add(panel);
                parameters.DashboardLayouts[0].FilterId = panel.FilterId;
            });
            // Overwritten after the package is written, so Initialize finds one row whose
            // OrderDate is empty.
            File.WriteAllText(Path.Combine(this.folder, "nodate", "Sales.csv"), "Region,Product,Sales,OrderDate\nEast,Apples,10,\n");
            // Data is compared as exact JSON text, with both ends as empty strings.
            Assert.Equal("{\"MinValue\":\"\",\"MaxValue\":\"\"}", this.DesignedWidgetInfo(package, "PanelDate_1", null)["Data"]);
        }

        [Theory]
        [InlineData("Grid_1", new[] { "VirtualScrollingSettings", "{\"IsFromVirtualScrolling\":true,\"Start\":2,\"End\":2}" }, new[] { "West" })]
        [InlineData("Grid_1", new[] { "VirtualScrollingSettings", "{\"IsFromVirtualScrolling\":true}", "AllowFilterSettings", "{\"SortData\":[{\"FieldName\":\"SUMSALES\",\"Direction\":\"Descending\"}]}" }, new[] { "West", "East" })]
        [InlineData("Grid_1", new[] { "VirtualScrollingSettings", "{\"IsFromVirtualScrolling\":true}", "AllowFilterSettings", "{\"AllowFilterData\":[{\"Field\":\"SUMSALES\",\"Operator\":\"equal\",\"Value\":\"15\"}]}" }, new[] { "East" })]
        [InlineData("Grid_1", new[] { "VirtualScrollingSettings", "{\"IsFromVirtualScrolling\":true}", "AllowFilterSettings", "{\"AllowFilterData\":[{\"Field\":\"REGION\",\"Operator\":\"startswith\",\"Value\":\"W\"}]}" }, new[] { "West" })]
        [InlineData("Grid_2", new[] { "VirtualScrollingSettings", "{\"IsFromVirtualScrolling\":true}", "AllowFilterSettings", "{\"SortData\":[{\"FieldName\":\"DELTA_1\",\"Direction\":\"Descending\"}]}" }, new[] { "West", "East" })]
        [InlineData("Grid_2", new[] { "VirtualScrollingSettings", "{\"IsFromVirtualScrolling\":true}", "AllowFilterSettings", "{\"AllowFilterData\":[{\"Field\":\"DELTA_1\",\"Operator\":\"equal\",\"Value\":\"7.5\"}]}" }, new[] { "East" })]
        [InlineData("DrillPivot_1", new[] { "ControlDrilldownSettings", "{\"IsDrilldown\":true,\"Action\":\"drillDownGrid\",\"MemberInfo\":\"East\",\"CellPosition\":\"0,1\"}" }, new[] { "Apples", "Pears" })]
        public void GridPagesSortsAndFiltersAndPivotExpandsAsCustomObjectAsks(string widget, string[] settings, string[] expected)
        {
            // The flat array is read in pairs, even entries as keys and odd ones as values, so two
            // pairs give two customObject entries; an odd last entry is dropped.
            var customObject = Enumerable.Range(0, settings.Length / 2).ToDictionary(i => settings[2 * i], i => settings[(2 * i) + 1]);
            var data = (Dictionary<string, object>)this.Run("GetWidgetInfo", widget, customObject);
            // Grids answer rows under JsonRecords and the pivot under Data.
            string rows = (string)(data.ContainsKey("JsonRecords") ? data["JsonRecords"] : data["Data"]);
            // The regex picks member names in the order they appear and Distinct keeps each name's
            // first place, so the expected order checks the sort. Start 2, End 2 gives a one-row
            // page, West alone.
            Assert.Equal(expected, System.Text.RegularExpressions.Regex.Matches(rows, "East|West|Apples|Pears|Plums").Cast<System.Text.RegularExpressions.Match>().Select(match => match.Value).Distinct());
        }

        [Fact]
        public void MasterSelectionFiltersItsSlave()
        {
            var master = new[] { new { ReportName = "ListBox_1", UniqueColumnName = "Product", DimensionFilterInfo = new { Text = new[] { "Plums" } } } };
            // The Product selection keeps only Plums rows in the chart.
            string data = Json.Serialize(this.Run("GetWidgetInfo", "Chart_1", new { masterFilters = Json.Serialize(master) }));
            Assert.Contains("Plums", data);
            Assert.DoesNotContain("Apples", data);
        }

        [Fact]
        public void DrillingIntoARegionShowsItsProducts()
        {
            // drilledData is a JSON array of the drilled path, here only West.
            string data = Json.Serialize(this.Run("GetWidgetInfo", "DrillChart_1", new { drilledData = Json.Serialize(new[] { "West" }) }));
            Assert.Contains("Plums", data);
            Assert.Contains("20", data);
            // Inside West only West's products remain, and Plums' 20 among them.
            Assert.DoesNotContain("East", data);
        }

        [Fact]
        public void ComparisonChartOfTwoArgumentsAndNoSeriesIsTitledByItsFirstArgument()
        {
            // Region > Product, Sum(Sales) in its Values box, over a source with no rows yet.
            var sales = SalesPackage.Field("Sales", FieldType.Measure);
            sales.AxisType = AxisType.Primary;
            string package = SalesPackage.WriteAsDesigner(Path.Combine(this.folder, "arguments"), widgets: parameters => SalesPackage.AddAsDesigner(parameters, new ComparisonChartItem(), "ComparisonChart_1", new[] { SalesPackage.Field("Region", FieldType.Dimension), SalesPackage.Field("Product", FieldType.Dimension) }, new[] { sales }));
            // The CSV keeps only its header, so the chart has no rows to title it from.
            File.WriteAllText(Path.Combine(this.folder, "arguments", "Sales.csv"), "Region,Product,Sales,OrderDate\n");
            // XTitle is read from ConfigInfo, a further JSON string in the answer.
            Assert.Equal("Region", Json.Deserialize<Dictionary<string, object>>((string)this.DesignedWidgetInfo(package, "ComparisonChart_1", null)["ConfigInfo"])["XTitle"]);
        }

        [Fact]
        public void ColumnsAndValuesOfAWidget()
        {
            var columns = ((object[])this.Run("GetColumnsForDashboardItem", "Grid_1")).Cast<Dictionary<string, object>>().Select(column => column["UniqueColumnName"]);
            // The grid's unique column names, in the grid's order.
            Assert.Equal(new object[] { "Region", "Sum(Sales)" }, columns);
            // columnName picks the column whose distinct values are answered.
            Assert.Equal(new object[] { "East", "West" }, this.Run("GetValuesForSelectedColumn", "Grid_1", new { columnName = "Region" }));
        }

        [Fact]
        public void ParameterTakesTheRelativeDateGivenForIt()
        {
            // The parameters value is a JSON string mapping a parameter name to its relative date.
            var parameter = ((object[])this.Run("GetDashboardParametersInfo", null, new { parameters = Json.Serialize(new { Period = new { relativeDate = "this year" } }) })).Cast<Dictionary<string, object>>().First();
            string year = DateTime.Now.Year.ToString();
            // The range is worked out from the test machine's current year, from its first to its
            // last day.
            Assert.Equal(new object[] { year + "-01-01", year + "-12-31" }, parameter["DefaultRange"]);
        }

        [Fact]
        public void ParameterKeepsTheDefaultItsPackageStores()
        {
            // ToDictionary throws if two parameters share a name.
            var parameters = ((object[])this.Run("GetDashboardParametersInfo")).Cast<Dictionary<string, object>>().ToDictionary(item => (string)item["ParameterName"]);
            Assert.Equal("5", parameters["Limit"]["Value"]);
            Assert.Equal(true, parameters["Period"]["IsDateRange"]);
            // The stored default of Period resolves to the seven days ending yesterday, taken from
            // the test machine's clock.
            Assert.Equal(new object[] { DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd"), DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") }, parameters["Period"]["DefaultRange"]);
            Assert.Equal(true, parameters["Regions"]["IsMultiSelectionListMode"]);
            Assert.Equal(true, parameters["Fruit"]["IsMultiSelectionListMode"]);
        }

        [Fact]
        public void UserFilterTakesTheSignedInUsersEmail()
        {
            // currentUser carries a user name and an email; the service takes the email.
            var answer = HostTests.Answer(this.host.PostJson("ProcessRequestForPost", new { methodName = "GetUserFilterInfo", instanceId = this.InstanceId, currentUser = Json.Serialize(new { UserName = "ann", Email = "ann@example.test" }) }));
            var filter = ((object[])Json.DeserializeObject((string)answer["Data"])).Cast<Dictionary<string, object>>().Single();
            // Exactly one user filter is answered, for the Owner parameter.
            Assert.Equal("Owner", filter["ParameterName"]);
            Assert.Equal("ann@example.test", filter["Value"]);
        }

        /// <summary>
        /// A running sum and a user filter (in the editor's hint form) as calculated fields of the grid of a package saved the
        /// designer's way, served for the user the request names: East 15, West 15 + 30 = 45, only West's rows the user's.
        /// </summary>
        [Fact]
        public void RunningAndUserFieldsAreServedForTheSignedInUser()
        {
            // Keys are generated as a CSV source would make them, so the expressions below can
            // name Region and Sales.
            var columns = new[] { "Region", "Sales" }.Select(c => new SchemaInfo { ColumnName = c, Caption = c, UniqueColumnName = c, Key = Syncfusion.Dashboard.Base.Engine.RelationalEngine.GetKey(ConnectionProviderType.Csv, OdbcDbmsType.None, "Sales", c, null) }).ToList();
            Func<string, string, bool, FieldInfo> field = (name, text, measure) => new FieldInfo
            {
                ColumnName = name, UniqueColumnName = name, Caption = name, IsExpression = true, IsAggregation = measure, DataType = measure ? "Double" : "String", SummaryType = "Sum",
                ColumnType = measure ? FieldType.Measure : FieldType.Dimension, AxisType = measure ? AxisType.Value : AxisType.Row, FormatProperties = new MeasureFormat { Culture = "en-US" },
                Expression = new ExpressionColumn { Expression = text, DisplayText = text, FormattedExpression = new Syncfusion.Dashboard.Base.Engine.ExpressionStringGeneration(ConnectionProviderType.Csv, OdbcDbmsType.None).MultipleTableExpressionFormat(new List<SchemaInfo>(), text, true, columns) },
            };
            var mine = field("Mine", "CURRENTUSER()=[Region]", false);
            // An empty string means the expression passed validation.
            Assert.Equal(string.Empty, Syncfusion.Dashboard.Base.Engine.ExpressionStringGeneration.IsValidServerExpression(mine.Expression.Expression, columns));
            mine.Expression.IsUserFilter = true;
            mine.Expression.UserFormattedExpression = Syncfusion.Dashboard.Base.Engine.ExpressionStringGeneration.ReturnExpression;
            // This package is written in the test's own folder rather than a subfolder, and
            // Initialize starts a new instance from it.
            string instanceId = (string)((Dictionary<string, object>)this.Run("Initialize", null, null, SalesPackage.WriteAsDesigner(this.folder, fields: new[] { field("Running", "RUNNINGSUM(SUM([Sales]))", true), mine })))["InstanceId"];
            // The request is built by hand so that currentUser names West, whose rows the user
            // filter marks.
            var answer = HostTests.Answer(this.host.PostJson("ProcessRequestForPost", new { methodName = "GetWidgetInfo", instanceId, controlName = "Grid_1", currentUser = Json.Serialize(new { UserName = "West" }) }));
            // The answer's Data parses to an object whose own Data is yet another JSON string
            // holding the rows.
            var rows = (object[])Json.DeserializeObject((string)((Dictionary<string, object>)Json.DeserializeObject((string)answer["Data"]))["Data"]);
            // The running sum carries on from East's 15 to West's 15 + 30 = 45; Mine is true only
            // where Region equals the user's name.
            Assert.Equal(new[] { "East 15 False", "West 45 True" }, rows.Cast<Dictionary<string, object>>().Select(row => row["Region"] + " " + row["Running"] + " " + row["Mine"]));
        }

        [Fact]
        public void ExpressionTypesHaveTheirTexts()
        {
            // ToDictionary throws if two expression types share a Type.
            var types = ((object[])this.Run("GetExpressionTypes")).Cast<Dictionary<string, object>>().ToDictionary(type => (string)type["Type"], type => type["Text"]);
            Assert.Equal("Distinct Count", types["DCount"]);
        }

        [Fact]
        public void CleanupsEndsTheInstance()
        {
            // Cleanups answers true and ends the default instance.
            Assert.Equal(true, this.Run("Cleanups"));
            var answer = HostTests.Answer(this.host.PostJson("ProcessRequestForPost", new { methodName = "LoadLayout", instanceId = this.InstanceId }));
            // A job for the ended instance has Status false, and its Message names that instance
            // id.
            Assert.Equal(false, answer["Status"]);
            Assert.Contains(this.InstanceId, (string)answer["Message"]);
        }
    }
}
