using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;

namespace DashboardService.Tests
{
    /// <summary>
    /// Writes a dashboard package (.sydx) over a CSV file of sales, with one widget of each kind
    /// the tests ask for.
    /// </summary>
    internal static class SalesPackage
    {
        /// <summary>
        /// Per region, Sum(Sales) is East 15 and West 30, Min is 5 and 3, and Count is 2 and 3. The
        /// total is 45, and by product the sums are Apples 17, Pears 8 and Plums 20.
        /// </summary>
        internal const string Csv = "Region,Product,Sales,OrderDate\nEast,Apples,10,2024-01-05\nEast,Pears,5,2024-02-10\nWest,Apples,7,2024-01-20\nWest,Pears,3,2024-03-15\nWest,Plums,20,2024-03-30\n";

        internal static string Write(string folder)
        {
            Directory.CreateDirectory(folder);
            string csv = Path.Combine(folder, "Sales.csv");
            File.WriteAllText(csv, Csv);
            Directory.CreateDirectory(Path.Combine(folder, "Resources", "Image"));
            Directory.CreateDirectory(Path.Combine(folder, "Resources", "Shapes"));
            var parameters = new DashboardSerializableParameters();
            var dataSource = new DataSource { Name = "Sales" };
            dataSource.ConnectionProperties.ConnectionType = ConnectionProviderType.Csv;
            dataSource.ConnectionProperties.ConnectionString = csv;
            parameters.DataSources.Add(dataSource);
            var panel = new FilterLayoutSerializer { FilterId = Guid.NewGuid() };
            panel.FilterItems.Add(new FilterPanelListbox { Name = "PanelProduct_1", ReportName = "PanelProduct_1", DataSource = "Sales", DashboardLinks = new DashboardLink(), RowSpan = 3 });
            parameters.FilterLayouts.Add(panel);
            // The panel's list box has no report of its own from Add, so its Product column is
            // given here under the list box's ReportName.
            parameters.RelationalReports.Add(new RelationalReport { ReportName = "PanelProduct_1", DataSourceName = "Sales", ColumnElements = { Dimension("Product") } });
            // The layout is tied to the filter panel by the panel's Guid, which is new on every
            // call, so two packages written by this method never share a FilterId.
            var layout = new DashboardLayout { Title = "Sales", RowCount = 12, ColumnCount = 12, FilterId = panel.FilterId };
            parameters.DashboardLayouts.Add(layout);
            parameters.Settings.Version = "3.1.0.1";
            parameters.Settings.SettingCollection.Add(new Settings { DashboardName = "Sales" });

            Add(parameters, layout, new GridItem(), "Grid_1", 0, new[] { Dimension("Region") }, new[] { Measure("Sales") });
            var chart = new ChartItem();
            chart.Properties.ChartType = "Column";
            Add(parameters, layout, chart, "Chart_1", 6, new[] { Dimension("Product") }, new[] { Measure("Sales") });
            var card = new CardItem { IsControlConfigured = true };
            card.Properties.VariationType = "Percentage";
            card.Properties.CardBGProperties.PropertyType = "None";
            Add(parameters, layout, card, "Card_1", 12, new SchemaInfo[0], new[] { Measure("Sales", AxisType.FactorValue) });
            // The designer's gauge: its value ActualValue (Actual value box), its titles the series (Region), a target (Target value box) in its rows.
            Add(parameters, layout, new GaugeItem(), "CircularGauge_1", 12, new SchemaInfo[0], new[] { Measure("Sales", AxisType.ActualValue) }, new[] { Dimension("Region") });
            Add(parameters, layout, new PivotGridItem(), "PivotGrid_1", 18, new[] { Dimension("Region") }, new[] { Measure("Sales") });
            Add(parameters, layout, new ProportionChartItem(), "ProportionChart_1", 24, new[] { Dimension("Region") }, new[] { Measure("Sales") });
            Add(parameters, layout, new ComparisonChartItem(), "ComparisonChart_1", 24, new[] { Dimension("Region") }, new[] { Measure("Sales", AxisType.Primary) }, new[] { Dimension("Product") });
            // A TreeMap is written as a ComparisonChartItem whose WidgetType is changed, with
            // Region and then Product as its levels.
            Add(parameters, layout, new ComparisonChartItem { WidgetType = ItemType.TreeMapControl }, "TreeMap_1", 54, new[] { Dimension("Region"), Dimension("Product") }, new[] { Measure("Sales") });
            Add(parameters, layout, new ComboBoxItem(), "ComboBox_1", 30, new SchemaInfo[0], new[] { Dimension("Product") });
            Add(parameters, layout, new ListBoxItem(), "ListBox_1", 30, new SchemaInfo[0], new[] { Dimension("Product") });
            Add(parameters, layout, new CheckBoxItem(), "CheckBox_1", 30, new SchemaInfo[0], new[] { Dimension("Product") });
            Add(parameters, layout, new LabelItem(), "Label_1", 36, new SchemaInfo[0], new SchemaInfo[0]);
            Add(parameters, layout, new DatePickerItem(), "DatePicker_1", 36, new SchemaInfo[0], new[] { Date("OrderDate") });
            Add(parameters, layout, new RangeSliderItem(), "RangeSlider_1", 36, new SchemaInfo[0], new[] { Measure("Sales") });
            Add(parameters, layout, new RangeNavigatorItem(), "RangeNavigator_1", 42, new[] { Date("OrderDate") }, new[] { Measure("Sales") });
            File.WriteAllBytes(Path.Combine(folder, "Resources", "Image", "Logo.png"), Convert.FromBase64String(Logo));
            Add(parameters, layout, new ImageItem { ImagePath = "Image/Logo.png" }, "Image_1", 42, new SchemaInfo[0], new SchemaInfo[0]);
            File.WriteAllText(Path.Combine(folder, "Resources", "Shapes", "Regions.json"), Shapes);
            // ImagePath and ShapePath are relative to this Resources folder, which holds the Image
            // and Shapes files written above.
            parameters.ResourceDataLocation = Path.Combine(folder, "Resources");
            var bubble = new BubbleMapItem { IsInPackage = true };
            Shape(bubble.Properties);
            Add(parameters, layout, bubble, "BubbleMap_1", 48, new[] { Dimension("Region") }, new[] { Measure("Sales") });
            var choropleth = new ChoroplethMapItem { IsInPackage = true };
            Shape(choropleth.Properties);
            choropleth.Properties.LabelPosition = choropleth.Properties.LegendPosition = "Bottom";
            choropleth.Properties.LegendMode = "Default";
            Add(parameters, layout, choropleth, "ChoroplethMap_1", 48, new[] { Dimension("Region") }, new[] { Measure("Sales") });
            var drill = new ChartItem();
            drill.Properties.ChartType = "Column";
            drill.Properties.AllowDrilldown = true;
            // The sorted measure is named by the unique name that Measure gives the Sales field.
            drill.Properties.SortedMeasure = new HeaderAliasPair { UniqueColumnName = "Sum(Sales)" };
            drill.Properties.SortType = "None";
            Add(parameters, layout, drill, "DrillChart_1", 60, new[] { Dimension("Region"), Dimension("Product") }, new[] { Measure("Sales") });
            var average = Measure("Sales");
            average.SummaryType = SummaryType.Average;
            // Measure always names the field Sum(column), so the unique name is reset to match the
            // new summary; the Delta KPI and the TotalsPivot refer to it as Avg(Sales). Per
            // region: East 15/2 = 7.5, West 30/3 = 10.
            average.UniqueColumnName = "Avg(Sales)";
            // The same average instance goes into SummaryGrid_1, Grid_2 and TotalsPivot_1, so
            // changing it after this point changes all three reports.
            Add(parameters, layout, new GridItem(), "SummaryGrid_1", 66, new[] { Dimension("Region") }, new[] { average });
            var least = Measure("Sales");
            least.SummaryType = SummaryType.Min;
            least.UniqueColumnName = "Min(Sales)";
            // The target is Min(Sales) per region (East 5, West 3) against an actual Sum(Sales) of
            // East 15 and West 30.
            Add(parameters, layout, new GaugeItem { Properties = { ValueDirection = "HigherValuesAreBetter" } }, "TargetGauge_1", 108, new[] { least }, new[] { Measure("Sales", AxisType.ActualValue) }, new[] { Dimension("Region") });
            var deltaGrid = new GridItem();
            // This display name is added before Add appends the names of Region and Sum(Sales), so
            // Delta_1 comes first in the grid's list.
            deltaGrid.Properties.DisplayNames.Add(new ColumnDisplayName { UniqueColumnName = "Delta_1", DisplayName = "Delta" });
            Add(parameters, layout, deltaGrid, "Grid_2", 90, new[] { Dimension("Region") }, new[] { Measure("Sales"), average });
            // The KPI column the grid's Delta dialog makes (EjGridDeltaViewModel): Sum(Sales) less Avg(Sales), East 7.5, West 20.
            parameters.RelationalReports.FindReportByName("Grid_2").KpiElements.Add(new SchemaInfo { IsKpiSchema = true, UniqueColumnName = "Delta_1", CustomColumnType = FieldType.MeasureField, KpiInfo = new KpiInformation(new KpiColumnInfo { UniqueColumName = "Sum(Sales)" }, new KpiColumnInfo { UniqueColumName = "Avg(Sales)" }) { KpiCalculationType = DeltaCalculationType.AvT } });
            var byMonth = Date("OrderDate");
            byMonth.DateTimeFormat = DateTimeFormat.MonthYear;
            var monthChart = new ChartItem();
            monthChart.Properties.ChartType = "Column";
            Add(parameters, layout, monthChart, "MonthChart_1", 72, new[] { byMonth }, new[] { Measure("Sales") });
            // The designer's chart: its values PlotAxis (the Values box), with a series (Product).
            var series = new ChartItem();
            series.Properties.ChartType = "Column";
            // The plot axis column must equal the measure's unique name Sum(Sales) to bind the
            // value placed on AxisType.PlotAxis.
            series.Properties.PlotAxisColumn.Add("Sum(Sales)");
            series.Properties.PlotAxisTypes.Add("PrimaryAxis");
            Add(parameters, layout, series, "SeriesChart_1", 102, new[] { Dimension("Region") }, new[] { Measure("Sales", AxisType.PlotAxis) }, new[] { Dimension("Product") });
            Add(parameters, layout, new PivotGridItem(), "DrillPivot_1", 84, new[] { Dimension("Region"), Dimension("Product") }, new[] { Measure("Sales") });
            var count = Measure("Sales");
            count.SummaryType = SummaryType.Count;
            count.UniqueColumnName = "Count(Sales)";
            // A distinct count over the string column Product: East 2 (Apples, Pears), West 3.
            var products = Measure("Product");
            products.SummaryType = SummaryType.DistinctCount;
            products.UniqueColumnName = "DCount(Product)";
            var variance = Measure("Sales");
            variance.SummaryType = SummaryType.Variance;
            variance.UniqueColumnName = "Var(Sales)";
            Add(parameters, layout, new PivotGridItem(), "TotalsPivot_1", 96, new[] { Dimension("Region") }, new[] { count, average, variance, products });
            Add(parameters, layout, new CustomWidgetItem(), "CustomWidget_1", 78, new SchemaInfo[0], new SchemaInfo[0]);
            parameters.RelationalReports.FindReportByName("CustomWidget_1").CustomWidgetElements.Add(new SchemaInfo { UniqueColumnName = "Axis", CustomElements = new List<SchemaInfo> { Dimension("Region"), Measure("Sales") } });
            var action = new MasterSlaveFilterAction { MasterControlName = "ListBox_1" };
            var product = new FilterShellColumn { UniqueColumn = "Product", Caption = "Product" };
            // Selecting a Product in ListBox_1 filters Chart_1 on the same Product column of the
            // same source.
            action.FilterActions.Add(new FilterAction { Slaves = { "Chart_1" }, FilterCases = { new FilterShell { SourceColumn = product, TargetColumn = product, SourceDataSource = "Sales", TargetDataSource = "Sales" } } });
            parameters.DashboardSettings.MasterSlaveFilterActions.Add(action);
            parameters.DashboardParameters.DashboardParameters.Add(new DashboardParameter { ParameterName = "Period", DataType = DashboardParameterDataType.DateRange, IsEnableDateRange = true, SelectedRelativeDate = "last 7 days" });
            parameters.DashboardParameters.DashboardParameters.Add(new DashboardParameter { ParameterName = "Owner", DataType = DashboardParameterDataType.String, CurrentUserDetail = CurrentUserType.Email });
            parameters.DashboardParameters.DashboardParameters.Add(new DashboardParameter { ParameterName = "Limit", DataType = DashboardParameterDataType.Integer, DefaultValue = "5" });
            parameters.DashboardParameters.DashboardParameters.Add(new DashboardParameter { ParameterName = "Regions", DataType = DashboardParameterDataType.String, Mode = ParameterMode.MultiSelect, DefaultValueCollection = { "East", "West" } });
            parameters.DashboardParameters.DashboardParameters.Add(new DashboardParameter { ParameterName = "Fruit", DataType = DashboardParameterDataType.String, Mode = ParameterMode.List, DefaultValueCollection = { "Mango" } });
            string path = Path.Combine(folder, "Sales.sydx");
            // Every widget, report and parameter must be in parameters before this call, which
            // writes the package at path.
            new DashboardOrganizer(parameters, path).SerializeDashboardPackageObject();
            return path;
        }

        /// <summary>
        /// Writes the package the way the designer saves a dashboard: each widget's place in the
        /// dashboard's layout and its columns in its own report (no widget names, no relational
        /// reports); a file source as the designer's Save keeps it: its file copied into
        /// Resources\Data, the source naming the file where it was designed, with no extract (or,
        /// as a preview saves it, the given extract, encrypted); another data source may be added,
        /// and the source may be designed otherwise (another table, initial filters), the region field given its own filter, the grid given further fields,
        /// and widgets and links added (AddAsDesigner, the dashboard's own Settings).
        /// </summary>
        internal static string WriteAsDesigner(string folder, bool fileSource = false, string extract = null, DataSource other = null, Action<DataSource> design = null, FilterColumnSettings regionFilter = null, Action<DashboardSerializableParameters> widgets = null, IEnumerable<FieldInfo> fields = null, Action<FieldInfo> regionField = null)
        {
            Directory.CreateDirectory(Path.Combine(folder, "Resources", "Data"));
            string csv = Path.Combine(folder, "Sales.csv");
            File.WriteAllText(fileSource ? Path.Combine(folder, "Resources", "Data", "Sales.csv") : csv, Csv);
            var parameters = new DashboardSerializableParameters { ResourceDataLocation = Path.Combine(folder, "Resources") };
            var dataSource = new DataSource { Name = "Sales" };
            dataSource.ConnectionProperties.ConnectionType = fileSource ? ConnectionProviderType.File : ConnectionProviderType.Csv;
            dataSource.ConnectionProperties.ConnectionString = fileSource ? "FilePath = " + csv : csv;
            dataSource.ConnectionProperties.TableName = "Sales";
            dataSource.ConnectionProperties.ConnectionParameters = new ConnectionParameters { Separator = ',' };
            dataSource.ConnectionProperties.InternalConnectionString = ConnectionStringGenerator.EncryptConnectionString(extract);
            dataSource.ConnectionProperties.IsInternalEncrypted = fileSource;
            dataSource.TreeViewSchemaInfo.Add(new Table { Header = "Sales", Caption = "Sales" });
            // design runs before the source is added, so anything it changes on the source is what
            // gets serialized.
            design?.Invoke(dataSource);
            parameters.DataSources.Add(dataSource);
            // A null other source is dropped, so only a given source is added.
            parameters.DataSources.AddRange(new[] { other }.Where(source => source != null));
            var layout = new DashboardLayout { Title = "Designed", RowCount = 12, ColumnCount = 12 };
            layout.Layout.Add(new GridItem { Name = "Grid_1", ReportName = "Grid_1", Row = 6, Column = 3, RowSpan = 4, ColumnSpan = 5 });
            parameters.DashboardLayouts.Add(layout);
            parameters.Settings.SettingCollection.Add(new Settings { DashboardName = "Designed" });
            var report = new Report { DashboardItem = new GridItem { Name = "Grid_1", ReportName = "Grid_1", DisplayName = "Grid_1", DataSource = "Sales", DashboardLinks = new DashboardLink() } };
            report.RelationalReport.ReportName = "Grid_1";
            report.RelationalReport.RowElements.Add(new FieldInfo { ColumnName = "Region", UniqueColumnName = "Region", Caption = "Region", DataType = "String", ColumnType = FieldType.Dimension, AxisType = AxisType.Row, FormatProperties = new MeasureFormat { Culture = "en-US" }, FilterFieldInfo = regionFilter });
            // regionField runs after regionFilter is set, so it can override that filter on the
            // Region field.
            regionField?.Invoke(report.RelationalReport.RowElements[0]);
            report.RelationalReport.ColumnElements.Add(new FieldInfo { ColumnName = "Sales", UniqueColumnName = "Sum(Sales)", Caption = "Sales", DataType = "Double", ColumnType = FieldType.Measure, AxisType = AxisType.Value, SummaryType = "Sum", FormatProperties = new MeasureFormat { Culture = "en-US" } });
            report.RelationalReport.ColumnElements.AddRange(fields ?? new FieldInfo[0]);
            // Display names are built after the extra fields are added, so those fields get names
            // too, with the rows listed first.
            foreach (FieldInfo column in report.RelationalReport.RowElements.Concat(report.RelationalReport.ColumnElements))
            {
                ((GridItem)report.DashboardItem).Properties.DisplayNames.Add(new ColumnDisplayName { UniqueColumnName = column.UniqueColumnName, DisplayName = column.Caption });
            }

            parameters.Reports.Add(report);
            // widgets runs after Grid_1's report is added, so AddAsDesigner appends after it into
            // the layout created above.
            widgets?.Invoke(parameters);
            string path = Path.Combine(folder, "Designed.sydx");
            new DashboardOrganizer(parameters, path).SerializeDashboardPackageObject();
            return path;
        }

        /// <summary>
        /// Writes a card over the sales CSV as the designer's Save writes it: its value Sum(Sales),
        /// no background chosen (the card settings' empty background), with a sparkline of the value
        /// by month (its Sparkline box) and Count(Sales) (its Additional value box) if asked; the
        /// source may be designed otherwise (initial filters), and the card's report too.
        /// </summary>
        internal static string WriteCardAsDesigner(string folder, bool sparkline = false, Action<DataSource> design = null, Action<RelationalReportSettings> widget = null)
        {
            Directory.CreateDirectory(folder);
            string csv = Path.Combine(folder, "Sales.csv");
            File.WriteAllText(csv, Csv);
            var parameters = new DashboardSerializableParameters();
            var dataSource = new DataSource { Name = "Sales", ConnectionProperties = { ConnectionType = ConnectionProviderType.Csv, ConnectionString = csv, TableName = "Sales" }, TreeViewSchemaInfo = { new Table { Header = "Sales", Caption = "Sales" } } };
            design?.Invoke(dataSource);
            parameters.DataSources.Add(dataSource);
            // The same card instance is placed in the layout and used as the report's item.
            var card = new CardItem { Name = "Card_1", ReportName = "Card_1", DisplayName = "Card_1", DataSource = "Sales", DashboardLinks = new DashboardLink(), IsControlConfigured = true, RowSpan = 4, ColumnSpan = 4 };
            card.Properties.VariationType = "Percentage";
            parameters.DashboardLayouts.Add(new DashboardLayout { Title = "Designed", RowCount = 12, ColumnCount = 12, Layout = { card } });
            parameters.Settings.SettingCollection.Add(new Settings { DashboardName = "Designed" });
            var report = new Report { DashboardItem = card };
            report.RelationalReport.ReportName = "Card_1";
            report.RelationalReport.ColumnElements.Add(new FieldInfo { ColumnName = "Sales", UniqueColumnName = "Sum(Sales)", Caption = "Sales", DataType = "Double", ColumnType = FieldType.Measure, AxisType = AxisType.FactorValue, SummaryType = "Sum", FormatProperties = new MeasureFormat { Culture = "en-US" } });
            if (sparkline)
            {
                // This puts a sparkline of Sum(Sales) by month: January 17, February 5, March 23.
                // Count(Sales) over all rows is 5.
                report.RelationalReport.ColumnElements.Add(new FieldInfo { ColumnName = "OrderDate", UniqueColumnName = "OrderDate", Caption = "OrderDate", DataType = "DateTime", ColumnType = FieldType.Dimension, AxisType = AxisType.SparklineTooltip, DateTimeFormat = DateTimeFormat.MonthYear, FormatProperties = new MeasureFormat { Culture = "en-US" } });
                report.RelationalReport.ColumnElements.Add(new FieldInfo { ColumnName = "Sales", UniqueColumnName = "Count(Sales)", Caption = "Sales", DataType = "Double", ColumnType = FieldType.Measure, AxisType = AxisType.AdditionalAxis, SummaryType = "Count", FormatProperties = new MeasureFormat { Culture = "en-US" } });
            }

            // widget runs after the optional sparkline fields are added, so it sees and can change
            // them before the report is stored.
            widget?.Invoke(report.RelationalReport);
            parameters.Reports.Add(report);
            string path = Path.Combine(folder, "Card.sydx");
            new DashboardOrganizer(parameters, path).SerializeDashboardPackageObject();
            return path;
        }

        /// <summary>
        /// Adds a widget of the Sales source to the dashboard of WriteAsDesigner as the designer's Save writes it: its place in
        /// the layout, and its report of the given row and value fields (the fields the designer makes, whose act-as type
        /// (CustomColumnType) is Dimension, Date or Measure).
        /// </summary>
        internal static void AddAsDesigner(DashboardSerializableParameters parameters, DashboardItem item, string name, FieldInfo[] rows, FieldInfo[] columns)
        {
            // The layout entry is a fresh instance of the widget's type carrying only its name and
            // a 3 by 3 span. The type needs a public parameterless constructor.
            var place = (DashboardItem)Activator.CreateInstance(item.GetType());
            place.Name = place.ReportName = item.Name = item.ReportName = item.DisplayName = name;
            place.RowSpan = place.ColumnSpan = 3;
            // This needs a layout to exist already, as WriteAsDesigner creates one.
            parameters.DashboardLayouts[0].Layout.Add(place);
            item.DataSource = "Sales";
            item.DashboardLinks = new DashboardLink();
            var report = new Report { DashboardItem = item };
            report.RelationalReport.ReportName = name;
            report.RelationalReport.RowElements.AddRange(rows);
            report.RelationalReport.ColumnElements.AddRange(columns);
            parameters.Reports.Add(report);
        }

        /// <summary>
        /// A field of the Sales source (its key the table's and its name) as the designer places it: a Dimension (String), Date (DateTime) or Measure (Double, summed).
        /// </summary>
        internal static FieldInfo Field(string column, FieldType type)
        {
            bool measure = type == FieldType.Measure;
            // A Date field keeps ColumnType Dimension and differs only by DataType DateTime and
            // CustomColumnType. For example, Field("Sales", Measure) gives Key Sales.Sales and
            // unique name Sum(Sales).
            return new FieldInfo { Key = "Sales." + column, ColumnName = column, UniqueColumnName = measure ? "Sum(" + column + ")" : column, Caption = column, DataType = measure ? "Double" : type == FieldType.Date ? "DateTime" : "String", ColumnType = measure ? FieldType.Measure : FieldType.Dimension, CustomColumnType = type, AxisType = measure ? AxisType.Value : AxisType.Row, SummaryType = measure ? "Sum" : null, FormatProperties = new MeasureFormat { Culture = "en-US" } };
        }

        /// <summary>
        /// The shapes (GeoJSON) of the two regions, read by the map widgets.
        /// </summary>
        /// <summary>
        /// A one-pixel PNG, the image widget's picture.
        /// </summary>
        private const string Logo = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC";

        private const string Shapes = "{\"type\":\"FeatureCollection\",\"features\":[{\"type\":\"Feature\",\"properties\":{\"name\":\"East\"},\"geometry\":{\"type\":\"Polygon\",\"coordinates\":[[[1,0],[2,0],[2,1],[1,0]]]}},{\"type\":\"Feature\",\"properties\":{\"name\":\"West\"},\"geometry\":{\"type\":\"Polygon\",\"coordinates\":[[[0,0],[1,0],[1,1],[0,0]]]}}]}";

        private static void Shape(MapItemSettings settings)
        {
            settings.IsCustomShape = true;
            settings.ShapePath = "Shapes/Regions.json";
            // The GeoJSON features carry "name" values East and West, the same values as the
            // Region column, which is how shapes match rows.
            settings.Field = "name";
            settings.SelectionMode = "Single";
        }

        internal static SchemaInfo Dimension(string column)
        {
            return new SchemaInfo { UniqueColumnName = column, ColumnName = column, Caption = column, DataType = "String", ColumnType = FieldType.Dimension, CustomColumnType = FieldType.DimensionText, AxisType = AxisType.Row, FormatProperties = new MeasureFormat { Culture = "en-US" } };
        }

        internal static SchemaInfo Measure(string column, AxisType axis = AxisType.Value)
        {
            // The unique name is always Sum(column); callers that change SummaryType must also
            // reset UniqueColumnName.
            return new SchemaInfo { UniqueColumnName = "Sum(" + column + ")", ColumnName = column, Caption = column, DataType = "Double", ColumnType = FieldType.Measure, AxisType = axis, SummaryType = SummaryType.Sum, FormatProperties = new MeasureFormat { Culture = "en-US" } };
        }

        internal static SchemaInfo Date(string column)
        {
            // Unlike Dimension, this sets no CustomColumnType and shows the full date and time
            // unless DateTimeFormat is changed.
            return new SchemaInfo { UniqueColumnName = column, ColumnName = column, Caption = column, DataType = "DateTime", ColumnType = FieldType.Dimension, AxisType = AxisType.Row, DateTimeFormat = DateTimeFormat.DateTime, FormatProperties = new MeasureFormat { Culture = "en-US" } };
        }

        /// <summary>
        /// Each widget gets a Report holding only the item, and a separate RelationalReport holding
        /// its fields, joined by the shared name; the name is also appended to layout.Widgets.
        /// Every widget spans 6 rows and 12 columns at the given row.
        /// </summary>
        private static void Add(DashboardSerializableParameters parameters, DashboardLayout layout, DashboardItem item, string name, int row, SchemaInfo[] rows, SchemaInfo[] columns, SchemaInfo[] calculations = null)
        {
            item.Name = name;
            item.ReportName = name;
            item.DisplayName = name;
            item.DataSource = "Sales";
            item.DashboardLinks = new DashboardLink();
            item.Row = row;
            item.RowSpan = 6;
            item.ColumnSpan = 12;
            var grid = item as GridItem;
            // Only grids get display names, one per row field and then per column field, with the
            // caption as the name. For other items the cast is null, so the empty array keeps grid
            // from being dereferenced. rows and columns must not be null.
            foreach (SchemaInfo column in grid == null ? new SchemaInfo[0] : rows.Concat(columns))
            {
                grid.Properties.DisplayNames.Add(new ColumnDisplayName { UniqueColumnName = column.UniqueColumnName, DisplayName = column.Caption });
            }

            parameters.Reports.Add(new Report { DashboardItem = item });
            var report = new RelationalReport { ReportName = name, DataSourceName = "Sales" };
            report.RowElements.AddRange(rows);
            report.ColumnElements.AddRange(columns);
            // A null calculations argument adds no calculations.
            report.Calculations.AddRange(calculations ?? new SchemaInfo[0]);
            parameters.RelationalReports.Add(report);
            layout.Widgets.Add(name);
        }
    }
}
