using System;

namespace Syncfusion.XlsIO
{
	/// <summary>
	/// Represents Excel format type description.
	/// </summary>
	public enum ExcelFormatType
	{
		/// <summary>
		/// Usnupported format.
		/// </summary>
		Unknown,
		/// <summary>
		/// General format.
		/// </summary>
		General,
		/// <summary>
		/// Text format.
		/// </summary>
		Text,
		/// <summary>
		/// Number format (including date format).
		/// </summary>
		Number,
		/// <summary>
		/// Date format.
		/// </summary>
		DateTime,
		/// <summary>
		/// Percentage format.
		/// </summary>
		Percentage,
		/// <summary>
		/// Currency format.
		/// </summary>
		Currency,
		/// <summary>
		/// DecimalPercentage format.
		/// </summary>
		DecimalPercentage,
		/// <summary>
		/// Exponential format.
		/// </summary>
		Exponential
	}
}
