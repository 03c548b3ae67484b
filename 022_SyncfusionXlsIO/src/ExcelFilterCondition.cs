namespace Syncfusion.XlsIO
{
	/// <summary>
	/// Represents result oprating description.
	/// </summary>
	public enum ExcelFilterCondition
	{
		/// <summary>
		/// Represents a "less" result operation description.
		/// </summary>
		Less = 1,
		/// <summary>
		/// Represents a "equal" result operation description.
		/// </summary>
		Equal = 2,
		/// <summary>
		/// Represents a "less or equal" result operation description.
		/// </summary>
		LessOrEqual = 3,
		/// <summary>
		/// Represents a "greater" result operation description.
		/// </summary>
		Greater = 4,
		/// <summary>
		/// Represents a "not equal" result operation description.
		/// </summary>
		NotEqual = 5,
		/// <summary>
		/// Represents a "greater or equal" result operation description.
		/// </summary>
		GreaterOrEqual = 6
	}
}
