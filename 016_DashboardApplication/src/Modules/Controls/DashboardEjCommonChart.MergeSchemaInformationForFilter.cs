/*
 * Adds schema entries for table columns that the control's schema collection lacks, then sets the
 * chart data. Each new entry describes its column as a dimension with no measures. Only when
 * entries were added is the table merged with the schema, kept as the backup data and passed to
 * the view-loaded handler. SetEjChartData runs in every case, including a null schema collection.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Web;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Controls;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Widget;
using Syncfusion.Dashboard.Serialization;

namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjCommonChart : DashboardDataControl
    {
        protected void MergeSchemaInformationForFilter(DataTable excelData)
        {
            var schemaInfoCollection = HelperClass.DataFormatHelper.GetSchemaInfoCollection(this);
            if (schemaInfoCollection != null)
            {
                // A column is new when no entry's UniqueColumnName equals its ColumnName; for
                // example, columns Region and Sales against a schema holding only Sales yield just
                // Region.
                var dimensions = excelData.Columns.Cast<DataColumn>().Where(i => !schemaInfoCollection.Any(j => j.UniqueColumnName == i.ColumnName)).ToList();
                if (dimensions.Any())
                {
                    dimensions.ForEach(dimension =>
                    {
                        // The type comes from the first row's runtime value, or from the column's
                        // declared type if the table has no rows.
                        schemaInfoCollection.Add(new SchemaInfo()
                        {
                            ColumnName = dimension.ColumnName,
                            UniqueColumnName = dimension.ColumnName,
                            ItemDataType = DataFormatHelper.GetValueDataType(excelData.Rows.Count > 0 ? excelData.Rows[0][dimension.ColumnName].GetType() : dimension.DataType),
                            Dimension = dimension.ColumnName,
                            Measures = new Collection<Measure>()
                        });
                    });
                    // The merge, backup and notification come after the additions, so each sees
                    // the extended schema.
                    excelData.MergeSchemaCollection(schemaInfoCollection);
                    DataBackUp = excelData;
                    OnViewLoaded(schemaInfoCollection);
                }
            }
            SetEjChartData();
        }
    }
}
