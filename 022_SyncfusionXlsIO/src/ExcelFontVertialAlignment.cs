namespace Syncfusion.XlsIO
{
	/// <summary>
	/// Represents vertical alignment.
	/// </summary>
	public enum ExcelFontVertialAlignment
	{
		/// <summary>
		/// Baseline alignment.
		/// </summary>
		Baseline,
		/// <summary>
		/// Superscript alignment.
		/// </summary>
		Superscript,
		/// <summary>
		/// Subscript alignment.
		/// </summary>
		Subscript
	}
}
