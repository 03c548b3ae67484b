/*
 * Tests the JavaScript dashboard widgets built on the pivot engine against the four shared Sales
 * records. The widgets are the HTML builder, the WebForms grid, the chart, tree map and gauge JSON
 * for "initialize" and "drilldown", and the pivot report's serialization and axis moves. ChartOf
 * builds the same chart layout for several tests. DrillByPosition builds the drill text that the
 * chart and the tree map both pass through one shared assertion: a serialized PositionInfo list is
 * read, while any other serialized type comes back as an "Exception" entry instead of being
 * thrown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using Syncfusion.Dashboard.JavaScript;
using Syncfusion.PivotAnalysis.Base;
using Xunit;

namespace DashboardJavaScript.Tests
{
    public class PivotWidgetTests
    {
        /// <summary>
        /// Record whose property names are the field mapping names every pivot item in these tests
        /// refers to; its property descriptors also feed the report serialization.
        /// </summary>
        public class Sale
        {
            public string Country { get; set; }
            public string City { get; set; }
            public string Product { get; set; }
            public double Amount { get; set; }
        }

        /// <summary>
        /// Totals the assertions rely on: France 725 (Bike 200 + 25, Car 500), Germany 150 (Bike
        /// only), all four together 875, so their average is 218.75.
        /// </summary>
        private static readonly List<Sale> Sales = new List<Sale>
        {
            new Sale { Country = "France", City = "Lyon", Product = "Bike", Amount = 200 },
            new Sale { Country = "France", City = "Paris", Product = "Car", Amount = 500 },
            new Sale { Country = "France", City = "Paris", Product = "Bike", Amount = 25 },
            new Sale { Country = "Germany", City = "Berlin", Product = "Bike", Amount = 150 },
        };

        [Fact]
        public void BuilderRendersContainerAndScriptWithOnlyTheOptionsSet()
        {
            // EnableRTL is set to false yet must not appear in the script, so a false value is
            // left out just like the locale, which is never set.
            string html = new Pivot().PivotGrid("grid1").Url("/api/pivot").Layout(PivotGridLayout.Hierarchical).EnableRTL(false).ToHtmlString();

            Assert.StartsWith("<div id=\"grid1\"></div><script type=\"text/javascript\">", html);
            Assert.Contains("$(\"#grid1\").ejPivotGrid({", html);
            Assert.Contains("\"url\":\"/api/pivot\"", html);
            Assert.Contains("\"layout\":\"Hierarchical\"", html);
            // Whether the option is absent because it is false or because it equals a default is
            // not told apart by this test.
            Assert.DoesNotContain("enableRTL", html);
            Assert.DoesNotContain("locale", html);
        }

        [Fact]
        public void WebFormsPivotGridTakesTheDoubleClickHandlerOfItsClientSideEvents()
        {
            // The handler name given in ClientSideEvents must reach the control's Model, where the
            // script side reads it.
            var grid = new Syncfusion.Dashboard.JavaScript.Web.PivotGrid { ClientSideEvents = new Syncfusion.Dashboard.JavaScript.Web.PivotGridClientSideEvents { CellDoubleClick = "onCellDoubleClick" } };

            Assert.Equal("onCellDoubleClick", grid.Model.CellDoubleClick);
        }

        /// <summary>
        /// Each row field is added in the order given, so the first is the outer level that
        /// "initialize" shows; Product is always the series and Amount is summed.
        /// </summary>
        private static PivotChart ChartOf(params string[] rows)
        {
            var chart = new PivotChart();
            foreach (string row in rows)
                chart.PivotEngine.PivotRows.Add(new PivotItem { FieldMappingName = row, FieldHeader = row });
            chart.PivotEngine.PivotColumns.Add(new PivotItem { FieldMappingName = "Product", FieldHeader = "Product" });
            chart.PivotEngine.PivotCalculations.Add(new PivotComputationInfo { FieldName = "Amount", FieldHeader = "Amount", SummaryType = Syncfusion.PivotAnalysis.Base.SummaryType.DoubleTotalSum });
            return chart;
        }

        [Fact]
        public void ChartJsonSumsTheRowsByRowAndColumnMembers()
        {
            // Countries become the labels and products the series; points_Y holds one array per
            // label with one value per series, and a missing combination is 0 (Germany has no
            // Car).
            var result = ChartOf("Country").GetJsonData("initialize", Sales);

            Assert.Equal("Pivot", result["AnalysisMode"]);
            var records = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>((string)result["JsonRecords"]);
            Assert.Equal(new object[] { "France", "Germany" }, records["chartLables"]);
            Assert.Equal(new object[] { "Bike", "Car" }, records["seriesNames"]);
            Assert.Equal("[[225,500],[150,0]]", new JavaScriptSerializer().Serialize(records["points_Y"]));
            Assert.Equal("Amount", records["measureNames"]);
        }

        [Fact]
        public void DrilledChartShowsTheInnerMembersOfTheDrilledRow()
        {
            var outer = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>((string)ChartOf("Country", "City").GetJsonData("initialize", Sales)["JsonRecords"]);
            Assert.Equal(new object[] { "France", "Germany" }, outer["chartLables"]);
            Assert.Equal("[[225,500],[150,0]]", new JavaScriptSerializer().Serialize(outer["points_Y"]));

            // The drill path is a JSON array of outer members; drilling France shows its cities,
            // Lyon [200, 0] and Paris [25, 500] for Bike and Car.
            var drilled = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>((string)ChartOf("Country", "City").GetJsonData("drilldown", Sales, "[\"France\"]")["JsonRecords"]);
            Assert.Equal(new object[] { "Lyon", "Paris" }, drilled["chartLables"]);
            Assert.Equal("[[200,0],[25,500]]", new JavaScriptSerializer().Serialize(drilled["points_Y"]));
        }

        /// <summary>
        /// The serialized positions sit among fixed "::"-separated fields, so only the type of the
        /// object serialized differs between the two drill calls.
        /// </summary>
        private static string DrillByPosition(object positions)
        {
            return "[Sales].[Country]::[Sales].[Country].[Country]::France::[Sales].[All]::All]::" + new System.Web.UI.ObjectStateFormatter().Serialize(positions) + "::1::[Sales]::0";
        }

        /// <summary>
        /// Drills France by position through drill, once with the positions a widget sends and once with a text of another type.
        /// </summary>
        private static void AssertDrillByPositionReadsThePositionsItSentAndRefusesAnyOtherType(System.Func<Syncfusion.Olap.Manager.OlapDataManager, string, Dictionary<string, object>> drill)
        {
            // One position holding the France member, the kind of list a widget sends back when
            // drilling.
            var positions = new List<Syncfusion.Olap.Data.PositionInfo> { new Syncfusion.Olap.Data.PositionInfo { Members = { new Syncfusion.Olap.Data.Member { UniqueName = "[Sales].[Country].&[France]" } } } };
            var manager = new Syncfusion.Olap.Manager.OlapDataManager();

            // A readable position list drills without the result carrying an "Exception" key.
            Assert.False(drill(manager, DrillByPosition(positions)).ContainsKey("Exception"));
            // A list of strings serializes fine but is not a position list, so the call returns a
            // SerializationException under "Exception" rather than throwing it.
            Assert.IsType<System.Runtime.Serialization.SerializationException>(drill(manager, DrillByPosition(new List<string> { "France" }))["Exception"]);
        }

        [Fact]
        public void ChartDrillByPositionReadsThePositionsItSentAndRefusesAnyOtherType()
        {
            // The chart's drilldown overload that takes an OlapDataManager instead of a list of
            // records.
            AssertDrillByPositionReadsThePositionsItSentAndRefusesAnyOtherType((manager, drilledSeries) => new PivotChart().GetJsonData("drilldown", manager, drilledSeries));
        }

        [Theory]
        [InlineData(false, Syncfusion.PivotAnalysis.Base.SummaryType.DoubleTotalSum, 875d)]
        [InlineData(true, Syncfusion.PivotAnalysis.Base.SummaryType.DoubleAverage, 218.75d)]
        public void GaugeOfOneMeasureShowsItsTotalWithOrWithoutAColumnField(bool byProduct, Syncfusion.PivotAnalysis.Base.SummaryType summary, double expected)
        {
            // The gauge has no row field, so the whole data set collapses to a single record.
            var gauge = new PivotGauge { PivotReport = new PivotReport() };
            if (byProduct)
                gauge.PivotReport.PivotColumns.Add(new PivotItem { FieldMappingName = "Product", FieldHeader = "Product" });
            // With Product as a column the average is still 875 / 4 = 218.75, taken over all four
            // sales rather than per product.
            gauge.PivotReport.PivotCalculations.Add(new PivotComputationInfo { FieldName = "Amount", FieldHeader = "Amount", SummaryType = summary });

            // PivotRecords is a JSON string of records; Single asserts that exactly one came out.
            var record = new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>((string)gauge.GetJsonData("initializeGauge", Sales)["PivotRecords"]).Single();
            Assert.Equal("Amount", record["Measure"]);
            Assert.Equal(expected, System.Convert.ToDouble(record["DoubleValue"]));
        }

        [Fact]
        public void TreeMapJsonSumsEachRowMemberAndDrillsIntoItsInnerMembers()
        {
            var map = new PivotTreeMap();
            map.PivotEngine.PivotRows.Add(new PivotItem { FieldMappingName = "Country", FieldHeader = "Country" });
            map.PivotEngine.PivotRows.Add(new PivotItem { FieldMappingName = "City", FieldHeader = "City" });
            map.PivotEngine.PivotColumns.Add(new PivotItem { FieldMappingName = "Product", FieldHeader = "Product" });
            // No SummaryType is set here, yet the expected values below are sums.
            map.PivotEngine.PivotCalculations.Add(new PivotComputationInfo { FieldName = "Amount", FieldHeader = "Amount" });

            var outer = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>((string)map.GetJsonData("initialize", Sales)["JsonRecords"]);
            Assert.Equal(new object[] { "France", "Germany" }, outer["treemapLables"]);
            Assert.Equal(new object[] { "Bike", "Car" }, outer["seriesNames"]);
            Assert.Equal("[[225,500],[150,0]]", new JavaScriptSerializer().Serialize(outer["points_Y"]));

            // The same drill path as the chart's, so the tree map's cities and values match the
            // drilled chart.
            var drilled = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>((string)map.GetJsonData("drilldown", Sales, "[\"France\"]")["JsonRecords"]);
            Assert.Equal(new object[] { "Lyon", "Paris" }, drilled["treemapLables"]);
            Assert.Equal("[[200,0],[25,500]]", new JavaScriptSerializer().Serialize(drilled["points_Y"]));
        }

        [Fact]
        public void TreeMapDrillByPositionReadsThePositionsItSentAndRefusesAnyOtherType()
        {
            AssertDrillByPositionReadsThePositionsItSentAndRefusesAnyOtherType((manager, drilledSeries) => new PivotTreeMap().GetJsonData("drilldown", manager, drilledSeries));
        }

        [Fact]
        public void ReportSurvivesTheRoundTripAndAFieldMovesBetweenAxes()
        {
            var report = new PivotReport();
            report.PivotRows.Add(new PivotItem { FieldMappingName = "Country", FieldHeader = "Country" });
            report.PivotCalculations.Add(new PivotComputationInfo { FieldName = "Amount", FieldHeader = "Amount" });
            // The report is serialized together with Sale's property descriptors, and the returned
            // JSON carries it as a string under "Report".
            var serialized = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(
                PivotUtils.GetSerializedPivotReport(report, System.ComponentModel.TypeDescriptor.GetProperties(typeof(Sale)), "initialize"));

            PivotReport back = PivotUtils.GetPivotReport((string)serialized["Report"]);
            Assert.Equal("Country", back.PivotRows.Single().FieldMappingName);
            Assert.Equal("Amount", back.PivotCalculations.Single().FieldName);

            // Dropping Country on the columns axis takes it off the rows, so a field sits on only
            // one axis at a time.
            PivotUtils.AddReportItem("{\"droppedFieldName\":\"Country\",\"droppedFieldCaption\":\"Country\",\"dropAxis\":\"schemaColumn\",\"headerTag\":{}}", back);
            Assert.Empty(back.PivotRows);
            Assert.Equal("Country", back.PivotColumns.Single().FieldMappingName);

            // A drop on the filter axis lands in Filters, which keep the field name as their
            // DimensionHeader rather than FieldMappingName.
            PivotUtils.AddReportItem("{\"droppedFieldName\":\"Country\",\"droppedFieldCaption\":\"Country\",\"dropAxis\":\"schemaFilter\",\"headerTag\":{}}", back);
            Assert.Empty(back.PivotColumns);
            Assert.Equal("Country", back.Filters.Single().DimensionHeader);
            PivotUtils.AddReportItem("{\"droppedFieldName\":\"Country\",\"droppedFieldCaption\":\"Country\",\"dropAxis\":\"schemaRow\",\"headerTag\":{}}", back);
            Assert.Empty(back.Filters);
            Assert.Equal("Country", back.PivotRows.Single().FieldMappingName);
        }
    }
}
