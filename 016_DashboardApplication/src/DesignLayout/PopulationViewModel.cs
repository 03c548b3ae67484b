/*
 * Builds fixed sample data: two DataTables of grouped item names with numeric columns, a list of
 * ProductSales records with random dates and quantities, and a table of repeated row labels. Every
 * method is static and creates fresh objects on each call, so callers share no state. Defining
 * CODE_ANALYSIS keeps the SuppressMessage attributes below in the compiled metadata, because that
 * attribute is conditional on this symbol.
 */
#define CODE_ANALYSIS

using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace DashboardApplication.DesignLayout
{
    public static class PopulationViewModel
    {
        /// <summary>
        /// Populates table for TreeView and TreeMap.
        /// </summary>
        public static DataTable TreeTable()
        {
            // Row1 repeats across groups of three rows and Row2 is unique per row, which gives
            // four groups of three, twelve rows in all, each with a Column1 weight and a Value.
            DataTable dt = new DataTable();

            dt.Columns.Add("Row1", typeof(string));
            dt.Columns.Add("Row2", typeof(string));
            dt.Columns.Add("Column1", typeof(double));
            dt.Columns.Add("Value", typeof(double));

            dt.Rows.Add(new object[] { "Item1", "Item1", 3.000000, 237641326.000000 });
            dt.Rows.Add(new object[] { "Item1", "Item2", 2.000000, 152518015.000000 });
            dt.Rows.Add(new object[] { "Item1", "Item3", 1.000000, 29672000.000000 });
            dt.Rows.Add(new object[] { "Item2", "Item4", 4.000000, 315645000.000000 });
            dt.Rows.Add(new object[] { "Item2", "Item5", 2.000000, 112336538.000000 });
            dt.Rows.Add(new object[] { "Item2", "Item6", 1.000000, 35056064.000000 });
            dt.Rows.Add(new object[] { "Item3", "Item7", 1.000000, 47000000.000000 });
            dt.Rows.Add(new object[] { "Item3", "Item8", 3.000000, 193946886.000000 });
            dt.Rows.Add(new object[] { "Item3", "Item9", 2.000000, 170901000.000000 });
            dt.Rows.Add(new object[] { "Item4", "Item10", 1.000000, 83661000.000000 });
            dt.Rows.Add(new object[] { "Item4", "Item11", 1.000000, 81993000.000000 });
            dt.Rows.Add(new object[] { "Item4", "Item12", 1.000000, 63181775.000000 });
            // Locale is set after the rows are added. It governs culture-sensitive comparison,
            // sorting and filtering on the table, and the invariant culture keeps those results
            // the same whatever the machine's regional settings.
            dt.Locale = CultureInfo.InvariantCulture;
            return dt;
        }

        public static DataTable TreeMapTable()
        {
            // Same shape as TreeTable without the Row2 level: fifteen rows in five groups of
            // three, with Column1 always 1, and the Item5 group reusing the three Value numbers of
            // Item4.
            DataTable dt = new DataTable();

            dt.Columns.Add("Row1", typeof(string));
            dt.Columns.Add("Column1", typeof(double));
            dt.Columns.Add("Value", typeof(double));

            dt.Rows.Add(new object[] { "Item1", 1.000000, 237641326.000000 });
            dt.Rows.Add(new object[] { "Item1", 1.000000, 152518015.000000 });
            dt.Rows.Add(new object[] { "Item1", 1.000000, 29672000.000000 });
            dt.Rows.Add(new object[] { "Item2", 1.000000, 315645000.000000 });
            dt.Rows.Add(new object[] { "Item2", 1.000000, 112336538.000000 });
            dt.Rows.Add(new object[] { "Item2", 1.000000, 35056064.000000 });
            dt.Rows.Add(new object[] { "Item3", 1.000000, 47000000.000000 });
            dt.Rows.Add(new object[] { "Item3", 1.000000, 193946886.000000 });
            dt.Rows.Add(new object[] { "Item3", 1.000000, 170901000.000000 });
            dt.Rows.Add(new object[] { "Item4", 1.000000, 83661000.000000 });
            dt.Rows.Add(new object[] { "Item4", 1.000000, 81993000.000000 });
            dt.Rows.Add(new object[] { "Item4", 1.000000, 63181775.000000 });
            dt.Rows.Add(new object[] { "Item5", 1.000000, 83661000.000000 });
            dt.Rows.Add(new object[] { "Item5", 1.000000, 81993000.000000 });
            dt.Rows.Add(new object[] { "Item5", 1.000000, 63181775.000000 });
            dt.Locale = CultureInfo.InvariantCulture;

            return dt;
        }
    }

    class ProductSales
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string Country { get; set; }
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public System.DateTime Date { get; set; }
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string Product { get; set; }
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public int Quantity { get; set; }
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string State { get; set; }

        public static List<ProductSales> GetData()
        {
            List<ProductSales> productSales = new List<ProductSales>();
            List<System.DateTime> dates = new List<System.DateTime>();
            dates.Add(new System.DateTime(2011, 1, 1, 0, 0, 0));
            dates.Add(new System.DateTime(2012, 12, 31, 0, 0, 0));
            dates.Add(new System.DateTime(2013, 12, 31, 0, 0, 0));
            dates.Add(new System.DateTime(2014, 12, 31, 0, 0, 0));

            // The fixed seed makes the random sequence, and so the generated list, the same on
            // every call within one runtime.
            System.Random random = new System.Random(1000);
            for (int i = 0; i < 10; ++i)
            {
                ProductSales newSales = new ProductSales();
                // The nested Next calls keep the index in range and favour early entries. The
                // inner call returns 0 to 4, and the outer call returns 0 up to one less than
                // that, or 0 when the inner result is 0 or 1. For example, an inner 3 gives an
                // index of 0, 1 or 2, so the last entry is picked only when the inner call returns
                // 4.
                newSales.Date = dates[random.Next(random.Next(dates.Count + 1))];
                // Next() with no bound yields a non-negative int below int.MaxValue. Only Date and
                // Quantity are set here, so Country, State and Product stay null.
                newSales.Quantity = random.Next();
                productSales.Add(newSales);                
            }

            // OrderBy is a stable sort, so records with equal dates keep their generation order.
            return productSales.OrderBy(i => i.Date).ToList();
        }
        public static DataTable
            GetTempData()
        {
            DataTable dtprocess = new DataTable();
            dtprocess.Columns.Add("Columnone", typeof(string));
            dtprocess.Columns.Add("Columntwo", typeof(string));
            dtprocess.Columns.Add("Columnthree", typeof(string));
            dtprocess.Columns.Add("Columnfour", typeof(string));
            {
                // The bound is inclusive, which gives eleven rows, Row0 through Row10, each with
                // the same text in all four columns.
                for (int j = 0; j <= 10; j++)
                {
                    dtprocess.Rows.Add("Row" + j, "Row" + j, "Row" + j, "Row" + j);
                }
            }
            dtprocess.Locale = CultureInfo.InvariantCulture;
            return dtprocess;
        }

        public override string ToString()
        {
            // A null property formats as an empty string, so a record with nothing set prints as
            // two hyphens.
            return string.Format(CultureInfo.InvariantCulture, "{0}-{1}-{2}", Country, State, Product);
        }

        /// <summary>
        /// Empty subclass of List&lt;ProductSales&gt; that adds no members and only gives the list
        /// a named type.
        /// </summary>
        public class ProductSalesCollection : List<ProductSales>
        {
        }
    }
}
