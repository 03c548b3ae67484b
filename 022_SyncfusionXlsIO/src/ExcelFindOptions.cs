namespace Syncfusion.XlsIO
{
	/// <summary>
	/// Represents an Excel find options description. 
	/// </summary>
	public enum ExcelFindOptions
	{
		/// <summary>
		/// Turn off find options.
		/// </summary>
		None = 0x0,
		/// <summary>
		/// Matches case.
		/// </summary>
		MatchCase = 0x1,
		/// <summary>Matches entire cell content.</summary>
		MatchEntireCellContent = 0x2
	}
}
