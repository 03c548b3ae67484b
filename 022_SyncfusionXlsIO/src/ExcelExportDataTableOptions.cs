using System;

namespace Syncfusion.XlsIO
{
	/// <summary>
	/// Specifies properties how to export DataTable.
	/// </summary>
	[Flags]
	public enum ExcelExportDataTableOptions
	{
		/// <summary>
		/// None.
		/// </summary>
		None = 0x0,
		/// <summary>
		/// Exports column names.
		/// </summary>
		ColumnNames = 0x1,
		/// <summary>Exports formula values for formula and name range cells. If no value is provided - exports original formula.</summary>
		ComputedFormulaValues = 0x2,
		/// <summary>Detects main column's data types.</summary>
		DetectColumnTypes = 0x4,
		/// <summary>Sets date formatting.</summary>
		DefaultStyleColumnTypes = 0x8,
		/// <summary> Preserve OLE DateTime Columns as Number Columns.</summary>
		PreserveOleDate = 0x10,
		/// <summary>Detects main column's type. If types are mixed - exports as string.</summary>
		DetectMixedValueType = 0x80 | DetectColumnTypes
	}
}
