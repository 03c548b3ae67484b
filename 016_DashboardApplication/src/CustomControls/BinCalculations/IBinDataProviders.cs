using Syncfusion.Dashboard.Base.Data.Common;

namespace DashboardApplication.CustomControls.BinCalculations
{
    /// <summary>
    /// What the bin properties window asks of a data source's provider (SqlBinDataProvider for SQL
    /// connections): the column's range, its data types and the key of a bin column.
    /// </summary>
    public interface IBinDataProviders
    {
        BinProperties GetBinRangeValues();

        string GetActualDataType();

        string GetDataType();

        string GenerateBinKey(string key, double binSize);
    }
}
