using System;

namespace Syncfusion.XlsIO
{
	/// <summary>
	/// Represents Excel find type description.
	/// </summary>
	[Flags]
	public enum ExcelFindType
	{
		/// <summary>
		/// Text format.
		/// </summary>
		Text = 0x01,
		/// <summary>
		/// Formula format.
		/// </summary>
		Formula = 0x02,
		/// <summary>
		/// Formula string value format.
		/// </summary>
		FormulaStringValue = 0x04,
		/// <summary>
		/// Error format.
		/// </summary>
		Error = 0x08,
		/// <summary>
		/// Double format.
		/// </summary>
		Number = 0x10,
		/// <summary>
		/// Formula value format.
		/// </summary>
		FormulaValue = 0x20,
	}
}
