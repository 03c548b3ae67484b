using System.Globalization;
using System.Threading;
using DashboardApplication.CustomControls.BinCalculations.DataProviders;
using Xunit;

namespace DashboardDesigner.Tests
{
    /// <summary>
    /// The key the Create bin window (BinPropertiesViewModel) gives a bin column, which the engine writes into its SQL.
    /// </summary>
    public class BinKeyTests
    {
        [Fact]
        public void FractionalBinSizeIsWrittenWithAPointOnACommaCultureMachine()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // "2,5" would read as two arguments of FLOOR and a product with a column list.
                Assert.Equal("FLOOR(\"Sales\".\"Amount\"/2.5)*2.5", new SqlBinDataProvider().GenerateBinKey("\"Sales\".\"Amount\"", 2.5));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
