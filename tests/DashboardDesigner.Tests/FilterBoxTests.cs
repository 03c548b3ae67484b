using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DashboardApplication.ViewModel;
using Microsoft.Data.Sqlite;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Xunit;

namespace DashboardDesigner.Tests
{
    /// <summary>
    /// A widget field's Filter box (FilterBox, FilterBoxViewModel) as the field's Filter menu fills it
    /// (RelationalSplitButton.AllowFilltering), its value list as the ticks leave it, its OK and the
    /// field's filter the menu's handler keeps (ViewModel_FilterExecuted), in the designer's widget.
    /// </summary>
    public class FilterBoxTests
    {
        [Theory]
        [InlineData(true, "East=15.5 West=4")]
        [InlineData(false, "North=12.25 South=6")]
        public void TickedValuesOfTheFieldsFilterBoxAreKeptOrDroppedByTheWidget(bool include, string sums)
        {
            var file = Path.Combine(Path.GetTempPath(), "filter-box-" + Guid.NewGuid().ToString("N") + ".db");
            var connectionString = "Data Source=" + file;
            try
            {
                var report = Grid(connectionString, "('East', 7), ('East', 8.5), ('West', 4), ('North', 12.25), ('South', 3), ('South', 3)");
                var region = report.RowElements[0];
                using (var engine = new RelationalEngine { ConnectionString = connectionString, ConnectionType = ConnectionProviderType.SQLite, TableName = "sales" })
                {
                    engine.ServerModeDataProvider = new ServerDataProvider(connectionString, ConnectionProviderType.SQLite, OdbcDbmsType.None);
                    // The menu fills the box: the field, its include mode, the widget's rows, then the engine, which lists the values.
                    var box = new FilterBoxViewModel { SchemaNode = region, IsInclude = include, Table = (DataTable)engine.NotifyOnActiveColumnsChanged(report).ItemsSource };
                    box.DataEngine = engine;
                    Assert.True(SpinWait.SpinUntil(() => box.ItemSource != null, 10000));
                    Assert.Equal(new[] { "East", "North", "South", "West" }, box.ItemSource);

                    // The load then ticks the widget's values (SetSelectedItems), which names the designer's WPF DashboardReport:
                    // under Mono its first load fails there and the loading stays shown; the list's ticks below replace these anyway.
                    SpinWait.SpinUntil(() => !box.ShowLoadingIndicator, 2000);

                    // East and West ticked in the list (MultipleSelectionComboBox leaves its ticks, their places and "some" in the bound members).
                    box.SelectedItemsToFilter = new List<string> { "East", "West" };
                    box.SelectedIndexes = box.SelectedItemsToFilter.Select(item => box.ItemSource.IndexOf(item)).ToList();
                    box.IsCheckAll = null;
                    OnOk(box, (sender, e) => region.FilterInfo = box.IsCheckAll == true ? null : box.FilterInfo);
                    box.FilterCommand.Execute("OK");

                    Assert.Equal(sums, Widget(engine, report));

                    // Opened again, the box lists every value: the field's filter shows as its ticks, it does not narrow the list.
                    var reopened = new FilterBoxViewModel { SchemaNode = region, IsInclude = region.IsInclude };
                    reopened.DataEngine = engine;
                    Assert.True(SpinWait.SpinUntil(() => reopened.ItemSource != null, 10000));
                    Assert.Equal(new[] { "East", "North", "South", "West" }, reopened.ItemSource);
                }
            }
            finally
            {
                SqliteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        /// <summary>
        /// The box's Top N (Top 3, Bottom 3 and, as a proportion chart's row takes it by default, Top 5 by Sum of the first measure)
        /// and measure condition (Sum greater than 65, between 45 and 80) as its OK writes them on the field, in the designer's widget:
        /// 8 regions whose sums are 100, 90 … 30.
        /// </summary>
        [Theory]
        [InlineData(true, "Top", 3, NumberFilterOption.Equals, "East=80 North=100 South=90")]
        [InlineData(true, "Bottom", 3, NumberFilterOption.Equals, "Coast=50 Hills=40 Lakes=30")]
        [InlineData(true, "Top", 5, NumberFilterOption.Equals, "Central=60 East=80 North=100 South=90 West=70")]
        [InlineData(false, null, 0, NumberFilterOption.GreaterThan, "East=80 North=100 South=90 West=70")]
        [InlineData(false, null, 0, NumberFilterOption.Between, "Central=60 Coast=50 East=80 West=70")]
        public void TopNAndMeasureConditionOfTheFieldsFilterBoxKeepTheirMembersInTheWidget(bool top, string mode, int count, NumberFilterOption condition, string sums)
        {
            var file = Path.Combine(Path.GetTempPath(), "filter-box-top-" + Guid.NewGuid().ToString("N") + ".db");
            var connectionString = "Data Source=" + file;
            try
            {
                var report = Grid(connectionString, "('North', 60), ('North', 40), ('South', 90), ('East', 80), ('West', 70), ('Central', 25), ('Central', 35), ('Coast', 50), ('Hills', 40), ('Lakes', 30)");
                var region = report.RowElements[0];
                var amount = report.ColumnElements[0];

                // The menu lists the source's measures (the first one is chosen for both parts). A value's summaries, the first of them
                // the default (a dimension offers Count and Distinct count, an aggregated expression its own); the user sets Top N or
                // the condition.
                var box = new FilterBoxViewModel { SchemaNode = region, IsCheckAll = true };
                box.Measures.Add(new Measures { AliasName = "amount", UniqueColumnName = amount.UniqueColumnName });
                Assert.Equal(new List<SummaryType> { SummaryType.Sum, SummaryType.Count, SummaryType.DistinctCount, SummaryType.Min, SummaryType.Max, SummaryType.Average, SummaryType.StandardDeviation, SummaryType.Variance, SummaryType.None }, box.MeasureSummary);
                Assert.Equal(new List<SummaryType> { SummaryType.Count, SummaryType.DistinctCount }, box.DimensionSummary);
                Assert.Equal(new List<SummaryType> { SummaryType.Expression }, box.AggregationExpressionSummary);
                box.SelectedSummaryForTop = box.SelectedSummaryForCondition = box.MeasureSummary[0];
                box.IsTopFilter = top;
                box.Mode = mode ?? box.Mode;
                box.TopCount = count;
                box.HasCondition = !top;
                box.SelectedValue = condition == NumberFilterOption.Between ? "45" : "65";
                box.SecondValue = condition == NumberFilterOption.Between ? "80" : null;
                Assert.True(box.HasValidFilter);

                // The OK's handler (RelationalSplitButton.ViewModel_FilterExecuted) writes them on the field.
                OnOk(box, (sender, e) =>
                {
                    region.IsTop = box.IsTopFilter;
                    region.SortingOrder = box.Mode;
                    region.TopCount = box.TopCount;
                    region.TopMeasureName = box.SelectedMeasureForTop.UniqueColumnName;
                    region.TopNSummaryType = box.SelectedSummaryForTop;
                    region.HasCondition = box.HasCondition;
                    region.ConditionMeasureName = box.SelectedMeasureForCondition.UniqueColumnName;
                    region.ConditionSummaryType = box.SelectedSummaryForCondition;
                    region.MeasureConditions = condition;
                    region.Values = new[] { box.SelectedValue, box.SecondValue }.Where(v => v != null).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToList();
                });
                box.FilterCommand.Execute("OK");

                using (var engine = new RelationalEngine { ConnectionString = connectionString, ConnectionType = ConnectionProviderType.SQLite, TableName = "sales" })
                {
                    Assert.Equal(sums, Widget(engine, report));

                    // Opened again, the box still lists all 8 regions.
                    engine.ServerModeDataProvider = new ServerDataProvider(connectionString, ConnectionProviderType.SQLite, OdbcDbmsType.None);
                    var reopened = new FilterBoxViewModel { SchemaNode = region };
                    reopened.DataEngine = engine;
                    Assert.True(SpinWait.SpinUntil(() => reopened.ItemSource != null, 10000));
                    Assert.Equal(8, reopened.ItemSource.Count);
                }
            }
            finally
            {
                SqliteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        /// <summary>The box's OK (bound to HasValidFilter) is told when it turns off: nothing or all ticked, no Top N and no condition.</summary>
        [Fact]
        public void OkOfTheFilterBoxIsDisabledWhileItWouldWriteNoFilter()
        {
            var box = new FilterBoxViewModel { IsCheckAll = null };
            var changed = new List<string>();
            box.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            box.IsCheckAll = false;
            Assert.False(box.HasValidFilter);
            Assert.Contains("HasValidFilter", changed);
        }

        /// <summary>
        /// Makes the table sales (region, amount) of the given rows in the SQLite file, and a grid of its region and Sum(amount)
        /// on the fields the designer's schema reader gives.
        /// </summary>
        private static RelationalReport Grid(string connectionString, string rows)
        {
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                new SqliteCommand("CREATE TABLE sales (region TEXT, amount REAL); INSERT INTO sales VALUES " + rows, connection).ExecuteNonQuery();
            }

            var helper = new SqliteSchemaInfoHelper(connectionString, true);
            helper.PopulateSchema();
            var region = helper.ListOfSchema.Single().SchemaInfoCollection.Single(c => c.ColumnName == "region");
            var amount = helper.ListOfSchema.Single().SchemaInfoCollection.Single(c => c.ColumnName == "amount");
            amount.ColumnType = FieldType.Measure;
            amount.SummaryType = SummaryType.Sum;
            var report = new RelationalReport { ReportName = "Grid_1" };
            report.RowElements.Add(region);
            report.ColumnElements.Add(amount);
            return report;
        }

        /// <summary>The widget's rows as the engine gives them to the designer's grid, "region=sum" in order.</summary>
        private static string Widget(RelationalEngine engine, RelationalReport report)
        {
            var rows = ((DataTable)engine.NotifyOnActiveColumnsChanged(report).ItemsSource).Rows.Cast<DataRow>();
            return string.Join(" ", rows.Select(r => r[0] + "=" + Convert.ToString(r[1], CultureInfo.InvariantCulture)).OrderBy(r => r));
        }

        /// <summary>Has the box's OK run the handler, as the Filter menu hands it RelationalSplitButton.ViewModel_FilterExecuted.</summary>
        private static void OnOk(FilterBoxViewModel box, Action<object, FieldCustomizationEventArgs> handler)
        {
            var filterExecuted = typeof(FilterBoxViewModel).GetEvent("FilterExecuted", BindingFlags.NonPublic | BindingFlags.Instance);
            filterExecuted.GetAddMethod(true).Invoke(box, new object[] { Delegate.CreateDelegate(filterExecuted.EventHandlerType, handler.Target, handler.Method) });
        }
    }
}
