namespace Syncfusion.XlsIO
{
	/// <summary>
	/// Represents error style.
	/// </summary>
	public enum ExcelErrorStyle
	{
		/// <summary>
		/// Stop style.
		/// </summary>
		Stop,
		/// <summary>
		/// Warning style.
		/// </summary>
		Warning,
		/// <summary>
		/// Information style.
		/// </summary>
		Info
	}
}
