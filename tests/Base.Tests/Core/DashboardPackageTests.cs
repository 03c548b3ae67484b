/*
 * Round-trips dashboard packages through DashboardOrganizer. Each test builds
 * DashboardSerializableParameters in memory, or in one case writes the designer's XML files by
 * hand. It then writes them to a .sydx, .syds or .sydw zip and reads them back with a second
 * organizer that is given an extraction folder. The assertions check two things: the zip's entry
 * names, and the objects the read returns, such as report order, encrypted connections, relational
 * report fields, filter panels, layout widgets, resources and custom widget files. Every package
 * and extraction folder lives under one temporary folder per test instance, which the constructor
 * creates and Dispose removes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Xunit;

namespace Base.Tests.Core
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the constructor and Dispose bracket every test
    /// with its own folder.
    /// </summary>
    public class DashboardPackageTests : IDisposable
    {
        /// <summary>
        /// The N-format GUID (32 hex digits, no hyphens) gives each instance a distinct folder
        /// name, and every package, extraction folder and resource tree of a test goes below it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "package-" + Guid.NewGuid().ToString("N"));

        public DashboardPackageTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // Recursive, since tests leave packages and extracted subfolders behind.
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void PackageWrittenIsReadBackWithItsWidgetsAndDataSources()
        {
            // Fills one of each part a full package carries: a data source, two widget reports, a
            // relational report, a filter panel, a layout and settings.
            var written = new DashboardSerializableParameters();
            var dataSource = new DataSource { Name = "Sales" };
            dataSource.ConnectionProperties.ConnectionType = ConnectionProviderType.SQLite;
            dataSource.ConnectionProperties.ConnectionString = "Data Source=sales.db";
            dataSource.ConnectionProperties.TableName = "Sales";
            written.DataSources.Add(dataSource);
            // Row, Column and IsMasterFilter get non-default values, so the read-back check proves
            // they were stored rather than defaulted.
            var chart = new ChartItem { Name = "Chart1", ReportName = "Chart1", DataSource = "Sales", Row = 1, Column = 2, IsMasterFilter = true };
            chart.Properties.ChartType = "Column";
            chart.Properties.CustomLegends.Add(new CustomLegend { Name = "Amount", CustomName = "Total" });
            written.Reports.Add(new Report { DashboardItem = chart });
            written.Reports.Add(new Report { DashboardItem = new GridItem { Name = "Grid1", ReportName = "Grid1", DataSource = "Sales" } });
            // Shares the chart's ReportName so FindReportByName can locate it after the read.
            var report = new RelationalReport { ReportName = "Chart1" };
            report.RowElements.Add(new SchemaInfo { UniqueColumnName = "Region", ColumnType = FieldType.Dimension });
            report.ColumnElements.Add(new SchemaInfo { UniqueColumnName = "Amount", ColumnType = FieldType.Measure, SummaryType = SummaryType.Average });
            written.RelationalReports.Add(report);
            var panel = new FilterLayoutSerializer();
            panel.FilterItems.Add(new FilterPanelComboBox { Name = "Region filter", ReportName = "Combo1", EnableMultipleSelection = true });
            written.FilterLayouts.Add(panel);
            var layout = new DashboardLayout { Title = "Sales overview", RowCount = 4, ColumnCount = 6 };
            layout.Widgets.AddRange(new[] { "Chart1", "Grid1" });
            written.DashboardLayouts.Add(layout);
            written.Settings.SettingCollection.Add(new Settings { DashboardName = "Sales overview" });
            var package = Path.Combine(this.folder, "Sales.sydx");

            new DashboardOrganizer(written, package).SerializeDashboardPackageObject();
            // The reader gets an empty parameter set, the package and a separate extraction
            // folder, and returns what it read.
            var read = new DashboardOrganizer(new DashboardSerializableParameters(), package, Path.Combine(this.folder, "extracted")).DeserializeDashboardPackageObjects();

            using (var archive = ZipFile.OpenRead(package))
            {
                // Entry names are turned to forward slashes so the checks hold whichever separator
                // the writer used.
                var entries = archive.Entries.Select(e => e.FullName.Replace('\\', '/')).ToList();
                Assert.Contains("Dashboard.xml", entries);
                Assert.Contains("Settings.xml", entries);
                // A data source entry is named by its list index padded to three digits plus its
                // Id; the only source here is index 000.
                Assert.Contains("DataSources/000_DataSource_" + dataSource.Id + ".xml", entries);
            }

            var readChart = Assert.IsType<ChartItem>(read.Reports[0].DashboardItem);
            // Comparing object arrays checks six read-back values in one assertion and shows them
            // all on failure; Total is the custom legend's CustomName.
            Assert.Equal(new object[] { "Chart1", 1, 2, true, "Column", "Total" }, new object[] { readChart.Name, readChart.Row, readChart.Column, readChart.IsMasterFilter, readChart.Properties.ChartType, readChart.Properties.CustomLegends.Single().CustomName });
            // Reports keep their written order: index 0 is the chart, index 1 the grid.
            Assert.IsType<GridItem>(read.Reports[1].DashboardItem);
            Assert.Equal(ConnectionProviderType.SQLite, read.DataSources.Single().ConnectionProperties.ConnectionType);
            Assert.Equal(SummaryType.Average, read.RelationalReports.FindReportByName("Chart1").ColumnElements.Single().SummaryType);
            Assert.True(Assert.IsType<FilterPanelComboBox>(read.FilterLayouts.Single().FilterItems.Single()).EnableMultipleSelection);
            Assert.Equal(new[] { "Chart1", "Grid1" }, read.DashboardLayouts.Single().Widgets);
            Assert.Equal("Sales overview", read.Settings.SettingCollection.Single().DashboardName);
        }

        [Fact]
        public void DataSourcesAreReadBackInTheirOrderWithTheirEncryptedConnection()
        {
            // Three ODBC sources in a fixed order, each storing a connection string encrypted
            // beforehand, with IsEncrypted set.
            var parameters = new DashboardSerializableParameters();
            foreach (var name in new[] { "Orders", "Customers", "Items" })
            {
                parameters.DataSources.Add(new DataSource
                {
                    Name = name,
                    ConnectionProperties = new ConnectionSettings
                    {
                        ConnectionType = ConnectionProviderType.Odbc,
                        OdbcDbmsServerType = OdbcDbmsType.MySql,
                        IsEncrypted = true,
                        ConnectionString = ConnectionStringGenerator.EncryptConnectionString("Dsn=" + name),
                        ConnectionParameters = new ConnectionParameters { DsnName = name, IsDnsConnection = true }
                    }
                });
            }

            var path = Path.Combine(this.folder, "Sources.sydx");
            new DashboardOrganizer(parameters, path).SerializeDashboardPackageObject();
            // Null parameters: the data sources come from the package alone.
            var read = new DashboardOrganizer(null, path, Path.Combine(this.folder, "sources")).DeserializeAllDataSourceObjects().DataSources;

            Assert.Equal(new[] { "Orders", "Customers", "Items" }, read.Select(d => d.Name));
            // Encrypted with ConnectionStringGenerator and decrypted with RelationalEngine, so the
            // stored string must still be the ciphertext both agree on; index 1 is Customers,
            // giving Dsn=Customers.
            Assert.Equal("Dsn=Customers", RelationalEngine.DecryptConnectionString(read[1].ConnectionProperties.ConnectionString));
            Assert.Equal(OdbcDbmsType.MySql, read[1].ConnectionProperties.OdbcDbmsServerType);
            Assert.Equal("Customers", read[1].ConnectionProperties.ConnectionParameters.DsnName);
        }

        [Fact]
        public void DataSourcePackageHoldsTheDataSourcesAlone()
        {
            var parameters = new DashboardSerializableParameters();
            parameters.DataSources.Add(new DataSource { Name = "Stock" });
            // Added only to show that SerializeAllDataSourceObjects leaves layouts out of the
            // .syds.
            parameters.DashboardLayouts.Add(new DashboardLayout { Title = "Not stored" });
            var path = Path.Combine(this.folder, "Stock.syds");

            new DashboardOrganizer(parameters, path).SerializeAllDataSourceObjects();

            using (var archive = ZipFile.OpenRead(path))
            {
                // Zip directory entries have an empty Name, so filtering on its length keeps only
                // files; exactly one must remain, the single data source's.
                Assert.Equal(new[] { "DataSources/000_DataSource_" + parameters.DataSources[0].Id + ".xml" }, archive.Entries.Where(e => e.Name.Length > 0).Select(e => e.FullName.Replace('\\', '/')));
            }

            Assert.Equal("Stock", new DashboardOrganizer(null, path, Path.Combine(this.folder, "stock")).DeserializeAllDataSourceObjects().DataSources.Single().Name);
        }

        /// <summary>
        /// The designer's widget import (Import widget window, server explorer) takes a .sydw for a
        /// widget package only when it extracts no Settings.xml, and imports its first report.
        /// </summary>
        [Fact]
        public void WidgetPackageHoldsNoTopLevelFileAndIsReadAsItsWidget()
        {
            var parameters = new DashboardSerializableParameters();
            parameters.DataSources.Add(new DataSource { Name = "Orders" });
            parameters.Reports.Add(new Report { DashboardItem = new ChartItem { Name = "Chart1", DataSource = "Orders", UniqueReportName = "Chart_1" } });
            var path = Path.Combine(this.folder, "Chart1.sydw");
            var extracted = Path.Combine(this.folder, "ImportedWidgets");

            // Writes the reports and their data sources; the checks below show no Settings.xml or
            // other top-level file is produced.
            new DashboardOrganizer(parameters, path).SerializeAllWidgetObjects();
            var read = new DashboardOrganizer(null, path, extracted).DeserializeDashboardPackageObjects();

            // GetFiles lists only the top level, so files inside the data source subfolder don't
            // count here.
            Assert.Empty(Directory.GetFiles(extracted));
            Assert.True(Directory.Exists(Path.Combine(extracted, DashboardOrganizer.DataSourceFolder)));
            Assert.Equal("Chart1", Assert.IsType<ChartItem>(read.Reports[0].DashboardItem).Name);
            Assert.Equal("Orders", read.DataSources.Single().Name);
        }

        [Fact]
        public void DesiredDashboardIsReadAloneFromAPackageOfSeveral()
        {
            var parameters = new DashboardSerializableParameters();
            foreach (var name in new[] { "Sales", "Stock" })
            {
                // Each dashboard gets its own settings Id; the layout's DashboardId is that Id
                // with hyphens replaced by underscores, which pairs layout and settings.
                var settings = new Settings { DashboardName = name, Id = Guid.NewGuid() };
                parameters.Settings.SettingCollection.Add(settings);
                parameters.DashboardLayouts.Add(new DashboardLayout { Title = name, DashboardId = settings.Id.ToString().Replace("-", "_") });
            }

            var path = Path.Combine(this.folder, "Both.sydx");
            new DashboardOrganizer(parameters, path).SerializeDashboardPackageObject();
            // Selects by DashboardName: only the Stock settings and its layout may come back, not
            // Sales.
            var read = new DashboardOrganizer(null, path, Path.Combine(this.folder, "both")).DeserializeDesiredDashboardPackageObjects("Stock");

            Assert.Equal("Stock", read.Settings.SettingCollection.Single().DashboardName);
            Assert.Equal("Stock", read.DashboardLayouts.Single().Title);
        }

        [Fact]
        public void PackageLaidOutTheDesignersWayIsReadWithItsReportsAsTheServiceQueriesThem()
        {
            // Files are written here by hand in the designer's layout, then read from this folder
            // rather than from a zip.
            var extracted = Path.Combine(this.folder, "designer");
            var dataSource = new DataSource { Name = "Sales" };
            var table = new Table { Header = "Sales", UniqueColumnName = "Sales" };
            table.Fields.Add(new FieldInfo { ColumnName = "Region", UniqueColumnName = "Region", DataType = "String" });
            dataSource.TreeViewSchemaInfo.Add(table);
            var layout = new DashboardLayout { Title = "Sales overview" };
            layout.Layout.Add(new ChartItem { Name = "Chart1", ReportName = "Chart1", DataSource = "Sales" });
            var widget = new Report { DashboardItem = layout.Layout[0] };
            widget.RelationalReport.ReportName = "Chart1";
            // Parent names the table; the read turns it into the row element's TableName, Sales.
            widget.RelationalReport.RowElements.Add(new FieldInfo { ColumnName = "Region", UniqueColumnName = "Region", ColumnType = FieldType.Dimension, Parent = new FieldInfo { ColumnName = "Sales" } });
            // SummaryType is the string "Average" and the filter sits in FilterFieldInfo; the read
            // maps them to SummaryType.Average and FilterInfo.HasNull.
            widget.RelationalReport.ColumnElements.Add(new FieldInfo { ColumnName = "Amount", UniqueColumnName = "Amount", ColumnType = FieldType.Measure, SummaryType = "Average", FilterFieldInfo = new FilterColumnSettings { HasNull = true } });
            // Creates the file's folder first, then serialises with an XmlSerializer built for the
            // value's runtime type, so a subclass is written as itself.
            Action<string, object> save = (name, value) =>
            {
                var path = Path.Combine(extracted, name);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var stream = File.Create(path))
                {
                    new System.Xml.Serialization.XmlSerializer(value.GetType()).Serialize(stream, value);
                }
            };
            save("Settings.xml", new SettingsWithTitle());
            // Named Sales.xml, not the index-and-Id form the organizer writes, yet the read still
            // finds it.
            save("DataSources/Sales.xml", dataSource);
            save("Dashboards/Dashboard1.xml", layout);
            var settings = new DashboardSettings();
            settings.Reports.Add(widget);
            // Dashboard.xml carries the widget reports, each holding its own relational report.
            save("Dashboard.xml", settings);

            // Given the hand-written folder as its path and no extraction folder.
            var read = new DashboardOrganizer(null, extracted).DeserializeDashboardPackageObjects();

            Assert.Equal("Chart1", Assert.IsType<ChartItem>(read.Reports.Single().DashboardItem).Name);
            // No Widgets were written; they are derived from the layout's Layout items.
            Assert.Equal(new[] { "Chart1" }, read.DashboardLayouts.Single().Widgets);
            var report = read.RelationalReports.FindReportByName("Chart1");
            // DataSourceName comes from the chart's DataSource, TableName from the row field's
            // Parent.
            Assert.Equal(new object[] { "Sales", "Region", "Sales", "Amount", SummaryType.Average, true }, new object[] { report.DataSourceName, report.RowElements.Single().UniqueColumnName, report.RowElements.Single().TableName, report.ColumnElements.Single().UniqueColumnName, report.ColumnElements.Single().SummaryType, report.ColumnElements.Single().FilterInfo.HasNull });
            // The data source's TreeViewSchemaInfo table reappears as the table in SchemaDetails.
            Assert.Equal("Sales", read.DataSources.Single().ConnectionProperties.SchemaDetails.Single().SchemaInfoCollection.Single().TableName);
        }

        [Fact]
        public void PackageSavedTheDesignersWayKeepsEachFileWhereTheDesignerTheSwitcherAndTheServiceLook()
        {
            // The designer's Resources folder: a data source's copied file, an image, a map shape.
            var resources = Path.Combine(this.folder, "App", "Resources");
            // Each file's content is its own relative path, just enough to make a real file to
            // copy.
            foreach (var file in new[] { "Data/Sales.db", "Image/Logo.png", "Shapes/Regions.json" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(resources, file)));
                File.WriteAllText(Path.Combine(resources, file), file);
            }

            var written = new DashboardSerializableParameters { ResourceDataLocation = resources };
            // The Ids start with f and 0, so the titles Sales f and Sales 0 sort opposite to their
            // written order; the title check below uses this to show the read keeps written order.
            foreach (var id in new[] { Guid.Parse("ffffffff-0000-0000-0000-000000000001"), Guid.Parse("00000000-0000-0000-0000-000000000002") })
            {
                var dashboardId = id.ToString().Replace('-', '_');
                written.Settings.SettingCollection.Add(new Settings { Id = id, DashboardName = "Dashboard_" + dashboardId });
                // FilterName and FilterId tie the layout to the filter panel added below with the
                // same values.
                var layout = new DashboardLayout { DashboardId = dashboardId, Title = "Sales " + id.ToString()[0], FilterName = "Panel", FilterId = id };
                layout.Layout.Add(new ChartItem { Name = "Chart" + id.ToString()[0], UniqueReportName = "Chart_" + dashboardId, Row = 2, Column = 4 });
                written.DashboardLayouts.Add(layout);
                written.Reports.Add(new Report { DashboardItem = new ChartItem { Name = "Chart" + id.ToString()[0], UniqueReportName = "Chart_" + dashboardId } });
                written.FilterLayouts.Add(new FilterLayoutSerializer { FilterName = "Panel", FilterId = id });
            }

            var global = new FilterLayoutSerializer();
            // A panel holding an item flagged IsInGlobalFilterPanel is expected to be stored as
            // Filters/GlobalFilterPanel.xml.
            global.FilterItems.Add(new FilterPanelComboBox { Name = "Region", IsInGlobalFilterPanel = true });
            written.FilterLayouts.Add(global);
            var package = Path.Combine(this.folder, "Designer.sydx");
            new DashboardOrganizer(written, package).SerializeDashboardPackageObject();
            var extracted = Path.Combine(this.folder, "TempDir");
            var read = new DashboardOrganizer(null, package, extracted).DeserializeDashboardPackageObjects();

            // The designer's open finds a layout by its dashboard name, a widget's report and a filter panel by theirs.
            var second = written.DashboardLayouts[1];
            // Expected paths: Dashboard_ plus DashboardId, Chart_ plus DashboardId (the widget's
            // UniqueReportName), Panel_ plus FilterId, and the resources under Resources with
            // their subfolders kept.
            foreach (var file in new[] { "Dashboards/Dashboard_" + second.DashboardId + ".xml", "Widgets/Chart_" + second.DashboardId + ".xml", "Filters/Panel_" + second.FilterId + ".xml", "Filters/GlobalFilterPanel.xml", "Resources/Data/Sales.db", "Resources/Image/Logo.png", "Resources/Shapes/Regions.json" })
            {
                // The path is the failure message, so a missing file is named.
                Assert.True(File.Exists(Path.Combine(extracted, file)), file);
            }

            Assert.Equal(new[] { "Sales f", "Sales 0" }, read.DashboardLayouts.Select(l => l.Title));
            // Each layout's single item must find exactly one report by UniqueReportName (Single
            // throws otherwise), and that name must be Chart_ plus the layout's DashboardId.
            Assert.Equal(read.DashboardLayouts.Select(l => "Chart_" + l.DashboardId), read.DashboardLayouts.Select(l => read.Reports.Single(r => r.DashboardItem.UniqueReportName == l.Layout.Single().UniqueReportName).DashboardItem.UniqueReportName));
            Assert.Equal(second.FilterId, read.FilterLayouts.Single(f => f.FilterId == second.FilterId).FilterId);

            // Written again from what was read, as the connection switcher does, it keeps its resources.
            var again = Path.Combine(this.folder, "Again.sydx");
            // The read parameters are written back as returned; the test sets no resource location
            // on them, so the image can only reach this package through what the read filled in.
            new DashboardOrganizer(read, again).SerializeDashboardPackageObject();
            using (var archive = ZipFile.OpenRead(again))
            {
                Assert.Contains("Resources/Image/Logo.png", archive.Entries.Select(e => e.FullName.Replace('\\', '/')));
            }
        }

        [Fact]
        public void PackageCarriesTheFilesOfTheCustomWidgetsItUses()
        {
            // ProgramDataCustomWidgets points into the test folder, where the widget's files sit
            // under CustomWidgetFolder in a WidgetName_Guid subfolder.
            var widget = new CustomWidgetProperties { Guid = Guid.NewGuid(), WidgetName = "Sunburst", ProgramDataCustomWidgets = Path.Combine(this.folder, "program") };
            var widgetFolder = Path.Combine(widget.ProgramDataCustomWidgets, DashboardOrganizer.CustomWidgetFolder, "Sunburst_" + widget.Guid);
            Directory.CreateDirectory(Path.Combine(widgetFolder, "src"));
            File.WriteAllText(Path.Combine(widgetFolder, "src", "sunburst.js"), "render();");
            var written = new DashboardSerializableParameters();
            // Keyed by the widget's Guid.
            written.CustomWidgets.Add(widget.Guid, widget);
            var package = Path.Combine(this.folder, "Custom.sydx");

            new DashboardOrganizer(written, package).SerializeDashboardPackageObject();

            using (var archive = ZipFile.OpenRead(package))
            {
                // In the zip the widget folder sits under Custom Widgets with its src subfolder
                // kept.
                Assert.Contains("Custom Widgets/Sunburst_" + widget.Guid + "/src/sunburst.js", archive.Entries.Select(e => e.FullName.Replace('\\', '/')));
            }

            // Read and written again, the package still carries them.
            var read = new DashboardOrganizer(null, package, Path.Combine(this.folder, "read")).DeserializeDashboardPackageObjects();
            // Overwrites the package it was just read from; the widget files must still end up in
            // the new zip.
            new DashboardOrganizer(read, package).SerializeDashboardPackageObject();
            using (var archive = ZipFile.OpenRead(package))
            {
                Assert.Contains("Custom Widgets/Sunburst_" + widget.Guid + "/src/sunburst.js", archive.Entries.Select(e => e.FullName.Replace('\\', '/')));
            }
        }
    }
}
