using System;

namespace Syncfusion.XlsIO
{
	/// <summary>
	/// Represents filter data type description.
	/// </summary>
	public enum ExcelFilterDataType
	{
		/// <summary>
		/// Not used.
		/// </summary>
		NotUsed,
		/// <summary>
		/// Represents a filter data type which consists of a floating-point value.
		/// </summary>  
		FloatingPoint,
		/// <summary>
		/// Represents a filter data type which consists of a String.
		/// </summary>
		String,
		/// <summary>
		/// Represents a filter data type which consists of a Boolean value.
		/// </summary>
		Boolean,
		/// <summary>
		/// Represents a filter data type which consists of an Error code.
		/// </summary>  
		ErrorCode,
		/// <summary>
		/// Specifies string for the filter (BLANKS).
		/// </summary>
		MatchAllBlanks,
		/// <summary>
		/// Specifies string for the filter (NONBLANKS).
		/// </summary>
		MatchAllNonBlanks
	}
}
