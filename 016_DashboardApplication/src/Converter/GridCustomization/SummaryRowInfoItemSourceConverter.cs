/*
 * Picks which summary list a grid summary row editor should offer, based on the type of the
 * selected column. It walks from the editor view model to its selected summary row and then to
 * that row's summary info. It returns null if any link is missing. The binding is meant to be
 * one-way, since ConvertBack always returns null.
 */
using DashboardApplication.ViewModel.GridCustomization;
using Syncfusion.Dashboard.Base.Engine;
using System;
using System.Windows.Data;
namespace DashboardApplication.Converter.GridCustomization
{
    //This converter class is used to convert the Summary item depend upon datatype
    public class SummaryRowInfoItemSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // A value of any other type is treated like a missing link and yields null.
                var sourceVM = value as GridSummaryRowEditorViewModel;
                if (sourceVM != null)
                {
                    var selectedSummaryRow = sourceVM.SelectedSummaryRow;
                    if (selectedSummaryRow != null)
                    {
                        var summaryrowinfo = selectedSummaryRow.SelectedSummaryRowInfo;
                        if (summaryrowinfo != null)
                        {
                            // Measures and calculated measures are checked first, so a column that
                            // is also a KPI schema still gets the measure list through this
                            // branch.
                            if (selectedSummaryRow.ColumnSchema.ColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Measure || selectedSummaryRow.ColumnSchema.ColumnType == Syncfusion.Dashboard.Base.Data.FieldType.CalculatedMeasure)
                            {
                                return summaryrowinfo.MeasureSummaryItemSource;
                            }
                            else if (selectedSummaryRow.ColumnSchema.ColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Dimension || selectedSummaryRow.ColumnSchema.ColumnType == Syncfusion.Dashboard.Base.Data.FieldType.CalculatedDimension)
                            {
                                return summaryrowinfo.DimensionSummaryItemSource;
                            }
                            else if (selectedSummaryRow.ColumnSchema.IsKpiSchema)
                            {
                                return summaryrowinfo.MeasureSummaryItemSource;
                            }
                            else if (selectedSummaryRow.ColumnSchema.SummaryType == SummaryType.Custom)
                            {
                                return summaryrowinfo.MeasureSummaryItemSource;
                            }
                        }
                    }
                }
            }
            // Columns that match no branch get no item source at all.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
