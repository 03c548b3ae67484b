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
                using (var connection = new SqliteConnection(connectionString))
                {
                    connection.Open();
                    new SqliteCommand("CREATE TABLE sales (region TEXT, amount REAL); INSERT INTO sales VALUES ('East', 7), ('East', 8.5), ('West', 4), ('North', 12.25), ('South', 3), ('South', 3)", connection).ExecuteNonQuery();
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
                using (var engine = new RelationalEngine { ConnectionString = connectionString, ConnectionType = ConnectionProviderType.SQLite, TableName = "sales" })
                {
                    engine.ServerModeDataProvider = new ServerDataProvider(connectionString, ConnectionProviderType.SQLite, default(OdbcDbmsType));
                    Func<string> widget = () => string.Join(" ", ((DataTable)engine.NotifyOnActiveColumnsChanged(report).ItemsSource).Rows.Cast<DataRow>().Select(r => r[0] + "=" + Convert.ToString(r[1], CultureInfo.InvariantCulture)).OrderBy(r => r));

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
                    var filterExecuted = typeof(FilterBoxViewModel).GetEvent("FilterExecuted", BindingFlags.NonPublic | BindingFlags.Instance);
                    Action<object, FieldCustomizationEventArgs> applied = (sender, e) => region.FilterInfo = box.IsCheckAll == true ? null : box.FilterInfo;
                    filterExecuted.GetAddMethod(true).Invoke(box, new object[] { Delegate.CreateDelegate(filterExecuted.EventHandlerType, applied.Target, applied.Method) });
                    box.FilterCommand.Execute("OK");

                    Assert.Equal(sums, widget());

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
    }
}
