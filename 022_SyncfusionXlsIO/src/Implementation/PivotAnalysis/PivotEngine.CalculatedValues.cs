/*
 * Works out the shown value of calculated and formula cells in the pivot table and marks its
 * grand-total cells. UpdateCalculatedValue maps a displayed row back through sortKeys, then
 * DoCalculatedValue picks the column's calculation from its position in the repeating block of
 * calculations. Percentage and Index types divide the cell's summary by a total read from
 * valuesArea. Formula types go to CalculateFormula, which gathers the row's other summaries into a
 * name-to-number map and evaluates the formula through the calculation's FilterExpression, sending
 * date functions to CalculateValuesForDateTime. Results go into Value and FormattedText of
 * pivotValues, and parentColLocation and parentRowLocation carry over from one call to the next.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

#endregion

namespace Syncfusion.XlsIO.Implementation.PivotAnalysis
{
    /// <summary>
    /// Represents a PivotTableDataSource and stores the pivot details that are required to create pivot table
    /// </summary>
    public partial class PivotEngine : INotifyPropertyChanged
    {
        #region Public Methods

        /// <summary>
        /// Method to calculate the formula defined in PivotComputationInfo
        /// </summary>
        /// <param name="row1">PivotColumn Row index</param>
        /// <param name="col1">PivotColumn Column index</param>
        /// <param name="col">Column index in the pivot table</param>
        /// <param name="compInfo">PivotComputationInfo</param>
        public void CalculateFormula(int row1, int col1, int col, PivotComputationInfo compInfo)
        {
            // Maps each non-formula calculation's FieldName to this row's number; it is the
            // variable set handed to ComputedValue, and Add throws if two calculations share a
            // FieldName.
            Dictionary<string, double> component = new Dictionary<string, double>();
            // Holds each sub-condition's text and its result for the logical-operator path; a
            // sub-condition written twice makes Add throw.
            Dictionary<string, object> boolFormula = new Dictionary<string, object>();
            string[] parts = null;
            // Start column for reading the row's summaries. With 3 calculations, col 7 and col1 5
            // give 5 - (7 % 3) = 4, so the loop reads columns 4, 5 and 6 of row1, one per
            // calculation in order.
            int dataRow = col1 - (col % PivotCalculations.Count);
            for (int i = 0; i < PivotCalculations.Count; i++)
            {
                // Calculations without a name are given "Computation" plus their position, so the
                // first unnamed one at index 0 becomes "Computation0".
                if (PivotCalculations[i].CalculationName == null)
                {
                    PivotCalculations[i].CalculationName = string.Format("Computation{0}", i);
                    pivotCalculations[i].AllowRunTimeGroupByField = false;
                }
                if (PivotCalculations[i].CalculationType != CalculationType.Formula)
                {
                    // A null cell counts as 0 and a DateTime field is turned into its OLE
                    // Automation double so date formulas can subtract plain numbers. Formula
                    // calculations add nothing, so one formula cannot name another formula here.
                    component.Add(PivotCalculations[i].FieldName, pivotValues[row1, dataRow] == null ? 0 : ItemProperties[PivotCalculations[i].FieldName].PropertyType == typeof(DateTime) ? Convert.ToDateTime(pivotValues[row1, dataRow].Value).ToOADate() : pivotValues[row1, dataRow].DoubleValue);
                    pivotCalculations[i].AllowRunTimeGroupByField = false;
                }
                else
                {
                    pivotCalculations[i].AllowRunTimeGroupByField = false;
                }
                // Advances for formula calculations too, so each calculation keeps its own column.
                dataRow++;
            }
            // The FilterExpression is built once per calculation and reused; later calls only swap
            // its expression text, which the IF and logical branches below overwrite again.
            if (compInfo.Expression == null)
            {
                compInfo.Expression = new FilterExpression(compInfo.CalculationName, compInfo.Formula);
            }
            else
                compInfo.Expression.Expression = compInfo.Formula;
            // This takes the date/time path only when the formula names the first DateTime
            // calculation field. When DateTime appears among the item properties but no
            // calculation uses such a field, the ordinary path below is taken.
            if (ItemProperties.Cast<PropertyDescriptor>().ToList().Any(x => x.PropertyType == typeof(DateTime)) && PivotCalculations.Where(x => ItemProperties[x.FieldName].PropertyType == typeof(DateTime)).Select(x => x.FieldName).Take(1).Any(f => compInfo.Formula.ToString().Contains(f)))
            {
                // Date formulas are finished here and return early, so the NaN, IF and format
                // handling below never applies to them.
                pivotValues[row1, col1].Value = CalculateValuesForDateTime(compInfo, component);
                pivotValues[row1, col1].FormattedText = pivotValues[row1, col1].Value != null ? compInfo.Format != null ? string.Format(pivotValues[row1, col1].Value.ToString(), compInfo.Format, CultureInfo.CurrentUICulture) : pivotValues[row1, col1].Value.ToString() : "";
                return;
            }
            // An IF with exactly one '(' has only its condition evaluated. For
            // "IF(Sales>100,Sales,0)" the split gives "IF", "Sales>100", "Sales", "0", "", so the
            // expression becomes "Sales>100"; the branch text is chosen further down from these
            // parts.
            if (compInfo.Formula.ToUpper().Contains("IF"))
            {
                if (compInfo.Formula.ToList().Where(x => x.ToString() == "(").Count() == 1)
                {
                    parts = compInfo.Formula.Split(new char[] { ',', '(', ')' });
                    compInfo.Expression.Expression = parts.Where(x => x.ToString().Contains(">") || x.ToString().Contains("<") || x.ToString().Contains("!")).FirstOrDefault();
                }
            }
            // Any of AND, OR, &&, ||, NOT or ! anywhere in the text, in any case, sends the
            // formula down the logical path.
            if (compInfo.Formula.ToUpper().Contains("AND") || compInfo.Formula.ToUpper().Contains("OR") || compInfo.Formula.Contains("&&") || compInfo.Formula.Contains("||") || compInfo.Formula.ToUpper().Contains("NOT") || compInfo.Formula.Contains("!"))
            {
                // With several '(' the text is split on '(' alone, otherwise on commas and
                // parentheses. The loop skips the first and last pieces: "AND(A>1,B<2)" yields
                // "AND", "A>1", "B<2", "", so only "A>1" and "B<2" are evaluated.
                parts = compInfo.Formula.ToList().Where(x => x.ToString() == "(").Count() > 1 ? compInfo.Formula.Split(new char[] { '(' }) : compInfo.Formula.Split(new char[] { ',', '(', ')' });
                for (int i = 1; i < parts.Count() - 1; i++)
                {
                    compInfo.Expression.Expression = parts[i];
                    object value = compInfo.Expression.ComputedValue(component);
                    boolFormula.Add(parts[i], value);
                }
                PivotCellInfo cellInfo = pivotValues[row1, col1];
                // Gives 1 when an AND formula has every condition True, an OR formula has any
                // True, or a NOT/! formula has any False; otherwise 0. The tests run in that
                // order, so a formula whose text holds both AND and OR passes if either test
                // holds.
                cellInfo.Value = (compInfo.Formula.ToUpper().Contains("AND") || compInfo.Formula.Contains("&&")) && boolFormula.Values.All(x => x.ToString() == "True") ? 1 : (compInfo.Formula.ToUpper().Contains("OR") || compInfo.Formula.Contains("||")) && boolFormula.Values.Any(x => x.ToString() == "True") ? 1 : (compInfo.Formula.ToUpper().Contains("NOT") || compInfo.Formula.Contains("!")) && boolFormula.Values.Any(x => x.ToString() == "False") ? 1 : 0;
            }
            else
            {
                // Ordinary path: the whole formula is evaluated with the row's summaries as
                // variables.
                pivotValues[row1, col1].Value = compInfo.Expression.ComputedValue(component);
                if (compInfo.Expression.Expression.ToUpper().Contains("AVERAGE"))
                {
                    // AVERAGE divides by the number of entries in component, which is the count of
                    // non-formula calculations and not a count of source records. The cast needs
                    // the computed value to be a boxed double.
                    pivotValues[row1, col1].Value = (double)pivotValues[row1, col1].Value / component.Count;
                }
                if (compInfo.Expression.Expression.ToUpper().Contains("COUNT"))
                {
                    // Each KeyValuePair prints as "[key, value]", so any entry whose printed
                    // number has a digit is counted; the result is the number of such summaries,
                    // not the formula's value.
                    pivotValues[row1, col1].Value = component.ToList().FindAll(x => Regex.IsMatch(x.ToString(), @"\d")).Count;
                }
            }
            // A bool result from a MIN or MAX formula is replaced by the smallest or largest
            // summary in the row; an empty component makes the index lookup throw.
            if (pivotValues[row1, col1].Value is bool)
            {
                pivotValues[row1, col1].Value = compInfo.Expression.Expression.ToUpper().Contains("MIN") ? component.ToList().OrderBy(x => x.Value).ToList()[0].Value : compInfo.Expression.Expression.ToUpper().Contains("MAX") ? component.ToList().OrderBy(x => x.Value).ToList()[component.Count() - 1].Value : pivotValues[row1, col1].Value;
            }
            // A NaN result, such as 0 divided by 0, is cleared to null; the formatting branches
            // below all skip null, so FormattedText keeps what it held.
            if (pivotValues[row1, col1].Value.ToString() == "NaN")
            {
                pivotValues[row1, col1].Value = null;
            }
            // Only non-null, non-bool results with a non-empty Format are formatted here, and the
            // method returns after them.
            if (pivotValues[row1, col1].Value != null && compInfo.Format != null && compInfo.Format.Length > 0 && !(pivotValues[row1, col1].Value is bool))
            {
                // Integer types are matched by their type name and shown with plain ToString,
                // ignoring Format.
                if (pivotValues[row1, col1].Value != null && pivotValues[row1, col1].Value.GetType().ToString().Contains("Int"))
                {
                    pivotValues[row1, col1].FormattedText = pivotValues[row1, col1].Value.ToString();
                }
                else
                {
                    double result;
                    // Infinity shows as a single space; a value that parses as a double is cast to
                    // double and formatted with Format in the current UI culture, otherwise the
                    // text becomes null.
                    pivotValues[row1, col1].FormattedText = pivotValues[row1, col1].Value.ToString() != "Infinity" ? double.TryParse(pivotValues[row1, col1].Value.ToString(), out result) ? ((double)pivotValues[row1, col1].Value).ToString(compInfo.Format, CultureInfo.CurrentUICulture) : null : " ";
                }
                // Parentheses are stripped, so a format that wraps negatives in brackets shows
                // them bare.
                pivotValues[row1, col1].FormattedText = pivotValues[row1, col1].FormattedText.Replace("(", "").Replace(")", "");
                return;
            }
            // Picks the IF branch text. With parts "IF", "Sales>100", "Sales", "0" and a True
            // result, index is 1, part 1 contains "Sales", so the row's Sales number is shown;
            // when False, "0" is not a key and is shown as written.
            if (pivotValues[row1, col1].Value != null && parts != null && parts.Count() > 1 && pivotValues[row1, col1].Value is bool)
            {
                int index = parts.ToList().FindIndex(x => x.ToString() == compInfo.Expression.Expression);
                pivotValues[row1, col1].FormattedText = pivotValues[row1, col1].Value.ToString() == "True" ? (parts[index].Contains(parts[index + 1]) ? component[parts[index + 1]].ToString() : parts[index + 1]) : (component.ContainsKey(parts[index + 2]) ? component[parts[index + 2]].ToString() : parts[index + 2]);
            }
            else if (pivotValues[row1, col1].Value != null)
            {
                // Other results show bool as True or False and numbers rounded to 9 decimals, so
                // 0.30000000000000004 shows as 0.3.
                pivotValues[row1, col1].FormattedText = pivotValues[row1, col1].Value is bool ? pivotValues[row1, col1].Value.ToString() : Math.Round(Convert.ToDouble(pivotValues[row1, col1].Value), 9).ToString(CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Parses the expression as NAME(arguments) and returns a DateTime for DATE and a double
        /// for the other functions, reading dates from component as OLE Automation numbers.
        /// </summary>
        private object CalculateValuesForDateTime(PivotComputationInfo compInfo, Dictionary<string, double> component)
        {
            // Returned unchanged when the function name matches no case.
            DateTime CalculatedValue = DateTime.Now;
            string formula = compInfo.Expression.Expression.Split(new char[] { '(', ')' })[0];
            // Drops the name and its '(' and then the last character, taken as the closing
            // parenthesis, before splitting on commas. "DATEDIF(Start, End,D)" gives "Start", "
            // End", "D".
            string value = compInfo.Expression.Expression.Remove(0, formula.Length + 1);
            string[] parameters = value.Remove(value.Length - 1, 1).Split(new char[] { ',' });
            // The first argument split on '-' gives the two dates for TEXT, INT, HOUR, MINUTE and
            // SECOND. For "HOUR(Out - In)" this is "Out " and " In"; the first space in each is
            // removed before the lookup, so each side needs the single space around the minus.
            string[] res = parameters[0].Split(new char[] { '-' });
            // Text of the first argument after its first '('; with no '(' IndexOf gives -1 and the
            // whole argument is kept.
            string arg = parameters[0].Remove(0, parameters[0].IndexOf("(") + 1);
            parameters.ToList().ForEach(p =>
            {
                p = new string(p.Where(c => !char.IsWhiteSpace(c)).ToArray());
            });
            switch (formula.ToUpper())
            {
                case "DATE":
                    // Each offset is the text after '+' in the argument that mentions YEAR, MONTH
                    // or DAY. It is read from component when it names a summary, otherwise parsed
                    // as a number; int.Parse accepts the leading space in " 1".
                    string yearsCol = parameters[parameters.ToList().FindIndex(x => x.ToUpper().Contains("YEAR"))].Split(new char[] { '+' })[1], monthCol = parameters[parameters.ToList().FindIndex(x => x.ToUpper().Contains("MONTH"))].Split(new char[] { '+' })[1], daysCol = parameters[parameters.ToList().FindIndex(x => x.ToUpper().Contains("DAY"))].Split(new char[] { '+' })[1];
                    // The date field is the nested argument up to its ')': for "DATE(YEAR(Start)+
                    // 1,MONTH(Start)+ 0,DAY(Start)+ 0)" it is "Start", and the result is Start
                    // moved one year later.
                    string dimensionString = arg.Remove(arg.IndexOf(")"), arg.Length - arg.IndexOf(")"));
                    DateTime currentDate = DateTime.FromOADate(component[dimensionString]);
                    currentDate = currentDate.AddYears(component.Any(p => p.Key == yearsCol) ? int.Parse(component[yearsCol].ToString().Remove(yearsCol.IndexOf(" "), 1)) : int.Parse(yearsCol));
                    currentDate = currentDate.AddMonths(component.Any(p => p.Key == monthCol) ? int.Parse(component[monthCol].ToString().Remove(monthCol.IndexOf(" "), 1)) : int.Parse(monthCol));
                    CalculatedValue = currentDate.AddDays(component.Any(p => p.Key == daysCol) ? component[daysCol.Remove(daysCol.IndexOf(" "), 1)] : double.Parse(daysCol));
                    break;
                case "DATEDIF":
                    double CalculateValue;
                    // D gives absolute total days with fractions, YD absolute whole days of the
                    // span, YM the absolute gap between month numbers ignoring years, and anything
                    // else the signed total hours from the first date to the second.
                    if (parameters[2].ToUpper() == "D")
                    {
                        CalculateValue = Math.Abs((DateTime.FromOADate(component[parameters[1].Remove(parameters[1].IndexOf(" "), 1)]) - DateTime.FromOADate(component[parameters[0]])).TotalDays);
                    }
                    else if (parameters[2].ToUpper() == "YD")
                    {
                        CalculateValue = Math.Abs((DateTime.FromOADate(component[parameters[1].Remove(parameters[1].IndexOf(" "), 1)]) - DateTime.FromOADate(component[parameters[0]])).Days);
                    }
                    else if (parameters[2].ToString().ToUpper() == "YM")
                    {
                        CalculateValue = Math.Abs(DateTime.FromOADate(component[parameters[1].Remove(parameters[1].IndexOf(" "), 1)]).Month - DateTime.FromOADate(component[parameters[0]]).Month);
                    }
                    else
                    {
                        CalculateValue = (DateTime.FromOADate(component[parameters[1].Remove(parameters[1].IndexOf(" "), 1)]) - DateTime.FromOADate(component[parameters[0]])).TotalHours;
                    }
                    return CalculateValue;
                case "TEXT":
                    // H, MM and SS give the hours, minutes or seconds component of the absolute
                    // span, anything else its milliseconds component; these are parts of the span,
                    // not totals.
                    return parameters[1].ToUpper() == "H" ? (double)Math.Abs((DateTime.FromOADate(component[res[0].Remove(res[0].IndexOf(" "), 1)]) - DateTime.FromOADate(component[res[1].Remove(res[1].IndexOf(" "), 1)])).Hours) : parameters[1].ToUpper() == "MM" ? (double)Math.Abs((DateTime.FromOADate(component[res[0].Remove(res[0].IndexOf(" "), 1)]) - DateTime.FromOADate(component[res[1].Remove(res[1].IndexOf(" "), 1)])).Minutes) : parameters[1].ToUpper() == "SS" ? (double)Math.Abs((DateTime.FromOADate(component[res[0].Remove(res[0].IndexOf(" "), 1)]) - DateTime.FromOADate(component[res[1].Remove(res[1].IndexOf(" "), 1)])).Seconds) : (double)Math.Abs((DateTime.FromOADate(component[res[0].Remove(res[0].IndexOf(" "), 1)]) - DateTime.FromOADate(component[res[1].Remove(res[1].IndexOf(" "), 1)])).Milliseconds);
                case "INT":
                    // The second argument 24, 1440 or 86400 picks total hours, minutes or seconds
                    // of the absolute span; any other text gives total milliseconds.
                    return parameters[1] == "24" ? Math.Abs((DateTime.FromOADate(component[res[0].Remove(res[0].IndexOf(" "), 1)]) - DateTime.FromOADate(component[res[1].Remove(res[1].IndexOf(" "), 1)])).TotalHours) : parameters[1] == "1440" ? Math.Abs((DateTime.FromOADate(component[res[0].Remove(res[0].IndexOf(" "), 1)]) - DateTime.FromOADate(component[res[1].Remove(res[1].IndexOf(" "), 1)])).TotalMinutes) : parameters[1] == "86400" ? Math.Abs((DateTime.FromOADate(component[res[0].Remove(res[0].IndexOf(" "), 1)]) - DateTime.FromOADate(component[res[1].Remove(res[1].IndexOf(" "), 1)])).TotalSeconds) : Math.Abs((DateTime.FromOADate(component[res[0].Remove(res[0].IndexOf(" "), 1)]) - DateTime.FromOADate(component[res[1].Remove(res[1].IndexOf(" "), 1)])).TotalMilliseconds);
                case "HOUR":
                    // HOUR, MINUTE and SECOND return only that component of the absolute span, so
                    // a span of 26 hours gives 2 for HOUR.
                    return (double)Math.Abs((DateTime.FromOADate(component[res[0].Remove(res[0].IndexOf(" "), 1)]) - DateTime.FromOADate(component[res[1].Remove(res[1].IndexOf(" "), 1)])).Hours);
                case "MINUTE":
                    return (double)Math.Abs((DateTime.FromOADate(component[res[0].Remove(res[0].IndexOf(" "), 1)]) - DateTime.FromOADate(component[res[1].Remove(res[1].IndexOf(" "), 1)])).Minutes);
                case "SECOND":
                    return (double)Math.Abs((DateTime.FromOADate(component[res[0].Remove(res[0].IndexOf(" "), 1)]) - DateTime.FromOADate(component[res[1].Remove(res[1].IndexOf(" "), 1)])).Seconds);
            }
            return CalculatedValue;
        }
        /// <summary>
        /// Updates the calculated values based on the specified index
        /// </summary>
        /// <param name="row">Row Index</param>
        /// <param name="col">Column Index</param>
        /// <param name="v">Calculated value</param>
        /// <param name="fieldName">Field Name</param>
        /// <returns>Formatted calculated value</returns>
        public string UpdateCalculatedValue(int row, int col, object v, string fieldName)
        {
            // While sorting is active a non-negative displayed row is swapped for the stored row
            // it shows; negative rows pass through unchanged.
            if (sortKeys != null && sortKeys.Count > 0 && row >= 0)
                row = sortKeys[row].Index;

            return DoCalculatedValue(row, col, v, fieldName);
        }
        /// <summary>
        /// Calculate values based on the specified calculation
        /// </summary>
        /// <param name="row">Row Index</param>
        /// <param name="col">Column Index</param>
        /// <param name="v">Calculated value</param>
        /// <param name="field">Field Name</param>
        /// <returns>Formatted value</returns>
        private string DoCalculatedValue(int row, int col, object v, string field)
        {
            // Calculations repeat across the value columns after the row-header columns. With 2
            // row fields and 3 calculations, column 6 gives (6 - 2) % 3 = 1, the second
            // calculation.
            CalculationType ctype = PivotCalculations[(col - PivotRows.Count) % PivotCalculations.Count].CalculationType;
            bool rowSummary = IsRowSummary(row);
            bool isSummaryColumn = IsSummaryColumn(col);
            string format = "{0:" + PivotCalculations[(col - PivotRows.Count) % PivotCalculations.Count].Format + "}";
            int cal = (col - PivotRows.Count) % PivotCalculations.Count;
            // Converts the table row to a valuesArea row by skipping one header row per column
            // field plus one more; with 2 column fields row 5 becomes 2.
            int i = row - (PivotColumns.Count + 1);
            int colIndex = col - pivotRows.Count;

            // A custom "#.##" or "###" format prints zero as an empty string, so zero is written
            // out explicitly. Both 0.0 and 0 are tested because boxed Equals also compares types;
            // a decimal zero matches neither.
            if (format.Equals("{0:#.##}") && v != null)
            {
                if (v.Equals(0.0) || v.Equals(0))
                {
                    var calculationType = PivotCalculations[col % PivotCalculations.Count].CalculationType;
                    if (calculationType.ToString().Contains("Percentage"))
                    {
                        pivotValues[row, col].FormattedText = "0.00%";
                    }
                    else
                    {
                        pivotValues[row, col].FormattedText = "0.0";
                    }
                    return pivotValues[row, col].FormattedText;
                }
            }
            if (format.Equals("{0:###}") && v != null)
            {
                if (v.Equals(0) || v.Equals(0.0))
                {
                    var calculationType = PivotCalculations[col % PivotCalculations.Count].CalculationType;
                    if (calculationType.ToString().Contains("Percentage"))
                    {
                        pivotValues[row, col].FormattedText = "0%";
                    }
                    else
                    {
                        pivotValues[row, col].FormattedText = "0";
                    }
                    return pivotValues[row, col].FormattedText;
                }
            }
            PivotComputationInfo compInfo = PivotCalculations[colIndex % PivotCalculations.Count];
            switch (ctype)
            {
                case CalculationType.NoCalculation:
                    pivotValues[row, col].FormattedText = string.Format(CultureInfo.CurrentUICulture, format, v);
                    break;
                case CalculationType.PercentageOfGrandTotal:
                    // Divides by the grand-total cell of this calculation in the last row. With 10
                    // valuesArea columns, 3 calculations and cal 0 that is column 9 - 2 = 7. The
                    // division is in double, so a zero total gives Infinity or NaN instead of
                    // throwing.
                    object totalResult = valuesArea[valuesArea.GetLength(0) - 1, valuesArea.GetLength(1) - 1 - (PivotCalculations.Count - (cal + 1))].GetResult();
                    pivotValues[row, col].Value = (Convert.ToDouble(v) / Convert.ToDouble(totalResult)) * 100;
                    pivotValues[row, col].FormattedText = ((double)pivotValues[row, col].Value).ToString("0.00", CultureInfo.CurrentUICulture) + "%";
                    break;
                case CalculationType.PercentageOfColumnTotal:
                    // Divisor is the last row of the same valuesArea column.
                    object columnResult = valuesArea[valuesArea.GetLength(0) - 1, colIndex].GetResult();
                    pivotValues[row, col].Value = (Convert.ToDouble(v) / Convert.ToDouble(columnResult)) * 100;
                    pivotValues[row, col].FormattedText = ((double)pivotValues[row, col].Value).ToString("0.00", CultureInfo.CurrentUICulture) + "%";
                    break;
                case CalculationType.PercentageOfRowTotal:
                    // Divisor is this row's grand-total column for the same calculation.
                    object rowResult = valuesArea[i, valuesArea.GetLength(1) - 1 - (PivotCalculations.Count - (cal + 1))].GetResult();
                    pivotValues[row, col].Value = (Convert.ToDouble(v) / Convert.ToDouble(rowResult)) * 100;
                    pivotValues[row, col].FormattedText = ((double)pivotValues[row, col].Value).ToString("0.00", CultureInfo.CurrentUICulture) + "%";
                    break;
                case CalculationType.PercentageOfParentColumnTotal:
                    object parentColResult;
                    if (isSummaryColumn)
                    {                      
                        // Summary columns continue from the level stored by the previous call in
                        // parentColLocation, so the order of calls changes the parent chosen;
                        // element 1 of the result is the valuesArea column.
                        parentColLocation = GetNextParentColumnIndex(parentColLocation[0], col);
                        parentColResult = valuesArea[i, parentColLocation[1]].GetResult();
                    }
                    else
                    {
                        // Other columns start from the lowest column-header row, one row higher
                        // when the calculation header row is shown.
                        parentColLocation = GetNextParentColumnIndex(columnHeaders.GetLength(0) - (1 + (IsCalculationHeaderVisible ? 1 : 0)), col);
                        parentColResult = valuesArea[i, parentColLocation[1]].GetResult();
                    }
                    pivotValues[row, col].Value = (Convert.ToDouble(v) / Convert.ToDouble(parentColResult)) * 100;
                    pivotValues[row, col].FormattedText = ((double)pivotValues[row, col].Value).ToString("0.00", CultureInfo.CurrentUICulture) + "%";
                    break;
                case CalculationType.PercentageOfParentRowTotal:
                    object parentRowResult;
                    if (rowSummary)
                    {
                        // Level of the summary row: one before the first empty row header. Headers
                        // "A", "B", null give 1; a null in the first position gives -1, and no
                        // null leaves 0, both of which take the else branch.
                        int count = 0;
                        for (int j = 0; j < PivotRows.Count; j++)
                        {
                            if (rowHeaders[i, j] == null)
                            {
                                count = j - 1;
                                break;
                            }
                        }
                        if (PivotRows.Count > 2 && count > 0)
                        {
                            // Element 0 of the returned location is the valuesArea row whose
                            // result divides the value; this call passes the table row, not i.
                            parentRowLocation = GetNextParentRowIndex(row, count);
                            parentRowResult = valuesArea[parentRowLocation[0], colIndex].GetResult();
                        }
                        else
                        {
                            parentRowLocation = GetNextParentRowIndex(row, rowHeaders.GetLength(1) - PivotRows.Count);
                            parentRowResult = valuesArea[parentRowLocation[0], colIndex].GetResult();
                        }
                    }
                    else
                    {                        
                        parentRowLocation = GetNextParentRowIndex(row, rowHeaders.GetLength(1) - 1);
                        parentRowResult = valuesArea[parentRowLocation[0], colIndex].GetResult();
                    }
                    pivotValues[row, col].Value = (Convert.ToDouble(v) / Convert.ToDouble(parentRowResult)) * 100;
                    pivotValues[row, col].FormattedText = ((double)pivotValues[row, col].Value).ToString("0.00", CultureInfo.CurrentUICulture) + "%";
                    break;
                case CalculationType.PercentageOfParentTotal:
                    if (compInfo.BaseField != null)
                    {
                        // The base field is looked up among the row fields first, then among the
                        // column fields; if it names neither, result stays null and the cell is
                        // cleared.
                        int pos = PivotRows.FindIndex(item => item.FieldMappingName == compInfo.BaseField);
                        object result = null;
                        if (pos != -1)
                        {
                            pos = GetParentRowIndex(i, pos, rowSummary);
                            // A parent index of -1 from the helper leaves result null, so the cell
                            // gets a null Value and empty text instead of a percentage.
                            result = pos != -1 ? valuesArea[pos, colIndex].GetResult() : null;
                        }
                        else
                        {
                            pos = PivotColumns.FindIndex(item => item.FieldMappingName == compInfo.BaseField);
                            if (pos != -1)
                            {
                                pos = GetParentColumnIndex(pos, colIndex, isSummaryColumn);
                                result = pos != -1 ? valuesArea[i, pos].GetResult() : null;
                            }
                        }
                        if (result != null)
                        {
                            pivotValues[row, col].Value = (Convert.ToDouble(v) / Convert.ToDouble(result)) * 100;
                            pivotValues[row, col].FormattedText = ((double)pivotValues[row, col].Value).ToString("0.00", CultureInfo.CurrentUICulture) + "%";
                        }
                        else
                        {
                            pivotValues[row, col].Value = null;
                            pivotValues[row, col].FormattedText = string.Empty;
                        }
                    }
                    else
                    {
                        throw new ArgumentNullException("Base Field value should be required.");
                    }
                    break;
                case CalculationType.Index:
                    // Reads the last-row grand-total cell, the last-row cell of this column and
                    // row i's grand-total cell, and computes value × grand total / (row total ×
                    // column total). With 20, 200, 40 and 50 this gives 20 × 200 / (40 × 50) = 2.
                    object rowTotalResult = valuesArea[valuesArea.GetLength(0) - 1, valuesArea.GetLength(1) + ((col % PivotCalculations.Count) - PivotCalculations.Count)].GetResult();
                    object colTotalResult = valuesArea[valuesArea.GetLength(0) - 1, colIndex].GetResult();
                    object gTotalResult = valuesArea[i, valuesArea.GetLength(1) + ((col % PivotCalculations.Count) - PivotCalculations.Count)].GetResult();
                    pivotValues[row, col].Value = (Convert.ToDouble(v) * Convert.ToDouble(rowTotalResult)) / (Convert.ToDouble(gTotalResult) * Convert.ToDouble(colTotalResult));
                    pivotValues[row, col].FormattedText = Math.Round(Convert.ToDouble(pivotValues[row, col].Value), 9).ToString(CultureInfo.CurrentUICulture);
                    break;
                case CalculationType.Formula:
                    // CalculateFormula gets the valuesArea-relative row and column (i and
                    // colIndex) plus the table column col.
                    CalculateFormula(i, colIndex, col, compInfo);
                    break;
            }
            return pivotValues[row, col].FormattedText;
        }

        /// <summary>
        /// Marks the grand total cell value.
        /// </summary>
        private void MarkGrandTotalCellType()
        {
            // Nothing is marked when grand totals are hidden.
            if (!showGrandTotals)
                return;
            if (PivotColumns.Count == 0 && PivotRows.Count > 0)
            {
                if (IsCalculationHeaderVisible && ShowCalculationsAsColumns)
                {
                    int length = pivotValues.GetLength(1);
                    // Walks back from the second-to-last column over as many header cells as there
                    // are calculations: with 6 columns and 2 calculations, columns 4 and 3.
                    // Assignment replaces any flags those cells had.
                    for (int i = length - 2; i >= (length - PivotCalculations.Count - 1) && i > 0; i--)
                    {
                        if (pivotValues[0, i] != null)
                            pivotValues[0, i].CellType = PivotCellType.HeaderCell | PivotCellType.ColumnHeaderCell | PivotCellType.GrandTotalCell;
                    }
                }
                for (int i = 0; i < pivotValues.GetLength(0); i++)
                {
                    // The last row-header column of every row is reset to a plain row header, and
                    // only the bottom row gets GrandTotalCell.
                    if (pivotValues[i, PivotRows.Count - 1] != null)
                    {
                        pivotValues[i, PivotRows.Count - 1].CellType = PivotCellType.HeaderCell | PivotCellType.RowHeaderCell;
                        if (i == pivotValues.GetLength(0) - 1)
                        {
                            pivotValues[i, PivotRows.Count - 1].CellType |= PivotCellType.GrandTotalCell;
                        }
                    }
                }
            }
            //-----There is no values to mark the grand total cell type.
            if (RowCount < 2)
                return;
            // With one row field, no column fields and at least one calculation, the grand total
            // is the last row; otherwise it is the row before the last. Either way the row's cells
            // gain GrandTotalCell and lose RowHeaderCell.
            if (PivotRows.Count == 1 && PivotColumns.Count == 0 && PivotCalculations.Count > 0)
            {
                for (int i = 0; i < ColumnCount; i++)
                {
                    if (pivotValues[RowCount - 1, i] != null)
                    {
                        pivotValues[RowCount - 1, i].CellType |= PivotCellType.GrandTotalCell;
                        pivotValues[RowCount - 1, i].CellType &= ~PivotCellType.RowHeaderCell;
                    }
                }
            }
            else
            {
                for (int i = 0; i < ColumnCount; i++)
                {
                    if (pivotValues[RowCount - 2, i] != null)
                    {
                        pivotValues[RowCount - 2, i].CellType |= PivotCellType.GrandTotalCell;
                        pivotValues[RowCount - 2, i].CellType &= ~PivotCellType.RowHeaderCell;
                    }
                }
            }
            if (PivotColumns.Count > 0)
            {
                if (PivotCalculations.Count > 0)
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        // Marks one column per calculation, ending before the last column: with 10
                        // columns and 2 calculations, columns 7 and 8. RowHeaderCell is cleared
                        // only on rows that are not summary rows.
                        for (int j = ColumnCount - PivotCalculations.Count - 1; j < ColumnCount - 1; j++)
                        {
                            if (pivotValues[i, j] != null)
                            {
                                pivotValues[i, j].CellType |= PivotCellType.GrandTotalCell;
                                if (!IsRowSummary(i))
                                    pivotValues[i, j].CellType &= ~PivotCellType.RowHeaderCell;
                            }
                        }
                    }
                }
                else
                {
                    // Without calculations a single column, the one before the last, is marked,
                    // and RowHeaderCell is cleared on every row.
                    int count = 1;
                    for (int i = 0; i < RowCount; i++)
                    {
                        for (int j = ColumnCount - count - 1; j < ColumnCount - 1; j++)
                        {
                            if (pivotValues[i, j] != null)
                            {
                                pivotValues[i, j].CellType |= PivotCellType.GrandTotalCell;
                                pivotValues[i, j].CellType &= ~PivotCellType.RowHeaderCell;
                            }
                        }
                    }

                }
            }
        }

        #endregion
    }
}
