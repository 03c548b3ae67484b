namespace Syncfusion.XlsIO
{
	/// <summary>
	/// Represents Excel fill type description.
	/// </summary>
	public enum ExcelFillType
	{
		/// <summary>
		/// Solid color fill.
		/// </summary>
		SolidColor,
		/// <summary>
		/// Pattern fill.
		/// </summary>
		Pattern,
		/// <summary>
		/// Texture fill.
		/// </summary>
		Texture,
		/// <summary>
		/// Picture fill.
		/// </summary>
		Picture,
		/// <summary>
		/// Unknown gradient fill.
		/// </summary>
		UnknownGradient,
		/// <summary>
		/// Linear gradient fill.
		/// </summary>
		Gradient = 7
	}
}
