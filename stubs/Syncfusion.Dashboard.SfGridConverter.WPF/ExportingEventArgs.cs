// Stand-in for the maker's data grid Excel exporter (not to be had): the event arguments that the
// designer's export handlers read and set, written from those handlers.
using System;
using System.Windows.Media;
using Syncfusion.XlsIO;

namespace Syncfusion.UI.Xaml.Grid.Converter
{
    /// <summary>The kind of grid cell being exported.</summary>
    public enum ExportCellType
    {
        HeaderCell,
        RecordCell,
        GroupCaptionCell,
        GroupSummaryCell,
        TableSummaryCell
    }

    /// <summary>The font of an exported cell.</summary>
    public class ExcelFontInfo
    {
        public bool Bold { get; set; }

        public double Size { get; set; }

        public string FontName { get; set; }
    }

    /// <summary>The style of an exported cell.</summary>
    public class ExcelCellStyle
    {
        public ExcelCellStyle()
        {
            this.FontInfo = new ExcelFontInfo();
        }

        public Brush BackGroundBrush { get; set; }

        public Brush ForeGroundBrush { get; set; }

        public ExcelFontInfo FontInfo { get; private set; }
    }

    /// <summary>A grid cell of CellType is exported with CellStyle.</summary>
    public class GridExcelExportingEventArgs : EventArgs
    {
        public GridExcelExportingEventArgs(ExportCellType cellType)
        {
            this.CellType = cellType;
            this.CellStyle = new ExcelCellStyle();
        }

        public ExportCellType CellType { get; private set; }

        public ExcelCellStyle CellStyle { get; private set; }
    }

    /// <summary>The value of a grid cell is written to Range; Handled says the handler wrote it.</summary>
    public class GridCellExcelExportingEventArgs : EventArgs
    {
        public GridCellExcelExportingEventArgs(IRange range, string columnName, object cellValue)
        {
            this.Range = range;
            this.ColumnName = columnName;
            this.CellValue = cellValue;
        }

        public IRange Range { get; private set; }

        public string ColumnName { get; private set; }

        public object CellValue { get; private set; }

        public bool Handled { get; set; }
    }
}
