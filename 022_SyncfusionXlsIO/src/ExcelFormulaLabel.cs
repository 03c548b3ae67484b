using System;

namespace Syncfusion.XlsIO
{
	/// <summary>
	/// Specifies if Excel should add labels when using <see cref="IRange.FillFormula(string,bool)">IRange.FillFormula</see> method.
	/// </summary>
	public enum ExcelFormulaLabel
	{
		/// <summary>
		/// Range used for formula has rows and columns with labels.
		/// </summary>
		ColumnLabels,
		/// <summary>
		/// Some parts of range used for formula has labels.
		/// </summary>
		MixedLabels,
		/// <summary>
		/// Range used for formula doesn't have labels.
		/// </summary>
		NoLabels,
		/// <summary>
		/// Range used for formula has columns with labels.
		/// </summary>
		RowLabels
	}
}
