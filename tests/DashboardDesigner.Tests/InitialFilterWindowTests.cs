using System.Collections.Generic;
using System.Reflection;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Xunit;

namespace DashboardDesigner.Tests
{
    /// <summary>
    /// A row of the data source's Filter window (InitialFilterUC) as its value list leaves it, and
    /// the filter its OK writes for it (Filters.CreateDimensionFilterColumn).
    /// </summary>
    public class InitialFilterWindowTests
    {
        [Theory]
        [InlineData(true, new[] { "Apple", "Quince" })]
        [InlineData(false, new[] { "Pear", "Plum" })]
        public void TickedValuesOfAListAreWrittenAsTheValuesTheFilterLeavesOut(bool include, string[] leftOut)
        {
            // Four values, Pear and Plum ticked; the list keeps (include) or drops the ticked ones.
            var row = new FilterDataSource { SelectedSchemaItem = new SchemaInfo { ColumnName = "product", UniqueColumnName = "sales_product", DataType = "String" } };
            row.DimensionFilter.ItemsDimension = new List<string> { "Apple", "Pear", "Plum", "Quince" };
            row.DimensionFilter.SelectedDimensionValues = new List<string> { "Pear", "Plum" };
            row.DimensionFilter.SelectedIndexes = new List<int> { 1, 2 };
            row.DimensionFilter.IsCheckAllDimensions = null;
            row.DimensionFilter.IsIncludeDimension = include;

            var written = (FilterColumn)typeof(Filters).GetMethod("CreateDimensionFilterColumn", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Filters(), new object[] { row, false });

            Assert.Equal(TextFilterOption.Is_Not_In, written.DimensionFilterInfo.Conditions);
            Assert.Equal(leftOut, written.DimensionFilterInfo.Text);
        }
    }
}
