using System;

namespace Syncfusion.XlsIO
{
	/// <summary>
	/// Specifies data types for ExcelExportDataTableOptions.DetectColumnTypes.
	/// </summary>
	public enum ExcelExportType
	{
		/// <summary>Bool type.</summary>
		Bool,
		/// <summary>Number (all numeric types).</summary>
		Number,
		/// <summary>String type.</summary>
		Text,
		/// <summary>DateTime type.</summary>
		DateTime,
		/// <summary>TimeSpan type.</summary>
		TimeSpan,
		/// <summary>Error type.</summary>
		Error,
		/// <summary>Formula type.</summary>
		Formula
	}
}
