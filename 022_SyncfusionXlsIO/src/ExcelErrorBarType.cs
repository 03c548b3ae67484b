namespace Syncfusion.XlsIO
{
	/// <summary>
	/// Represents error bar type description.
	/// </summary>
	public enum ExcelErrorBarType
	{
		/// <summary>
		/// Calculates the error bars by using a percentage value.
		/// </summary>
		Percentage = 0x01,
		/// <summary>
		/// Calculates the error bars by using a fixed number.
		/// </summary>
		Fixed = 0x02,
		/// <summary>
		/// Calculates the error bars by using the operand standard deviation of the Y values.
		/// </summary>
		StandardDeviation = 0x03,
		/// <summary>
		/// Calculates the error bars by using one cell range for negative values and one cell range for positive values to show variability for each data point.
		/// </summary>
		Custom  = 0x04,
		/// <summary>
		/// Calculates the error bars by using the standard error of the Y values.
		/// </summary>
		StandardError   = 0x05
	}
}
