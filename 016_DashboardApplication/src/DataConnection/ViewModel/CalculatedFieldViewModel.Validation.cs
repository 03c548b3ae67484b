/*
 * Validates calculated-field expressions and their captions for the expression editor, reporting
 * each failure through ErrorText. IsValidExpression runs only after ValidateExpressionSignAndType
 * returns true; for extension connections it swaps bracketed column references for placeholder
 * tokens and back, then sets Model.EnableSaveButton from IsValidExpressionColumnName.
 * ValidateExpression walks function calls from the last '(' to the first, checking each known
 * function's argument count and column types against TotalFunctions and ColumnSchemaInformation,
 * and hands expressions using TOTAL or row expressions to ValidateTotalExpression first.
 * IsValidBracesinExpression checks that parentheses balance using ExpressionParser. Model.MayValid
 * is raised when an expression is accepted without every part being resolved.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// CalculatedFieldViewModel class
    /// </summary>
    public partial class CalculatedFieldViewModel : ViewModelBase
    {
        #region PRIVATE METHODS

        /// <summary>
        /// Validates Expression
        /// </summary>
        /// <param name="expression">The expression</param>
        /// <returns>Returns value</returns>
        private bool ValidateExpression(string expression)
        {
            // Matches a digit anywhere in the text, so any argument containing a digit is treated
            // as literal-like in the argument checks below.
            Regex reg = new Regex("[0-9]");
            // Positions of every separator or operator; the nearest one before a '(' marks where
            // that function's name starts.
            List<int> allSignsOccurance = expression.Select((b, i) => b.Equals(',') || b.Equals('(') || b.Equals(')') || b.Equals('+') || b.Equals('-') || b.Equals('/') || b.Equals('*') || b.Equals('%') ? i : -1).Where(i => i != -1).ToList();
            List<int> functionOpeningOccurance =
                expression.Select((b, i) => b.Equals('(') ? i : -1).Where(i => i != -1).ToList();
            List<int> functionClosingOccurance =
                expression.Select((b, i) => b.Equals(')') ? i : -1).Where(i => i != -1).ToList();
            var removedExpression = expression;
            bool fieldValidity = false;

            // Expressions using TOTAL or any row-expression name must first pass the aggregation
            // rules; on failure ValidateTotalExpression has already set ErrorText and the result
            // is false.
            if (expression.ToUpperInvariant().Contains("TOTAL") || rowExpression.Any(i => expression.ToUpperInvariant().Contains(i)))
            {
                if (this.ValidateTotalExpression(expression) == false)
                {
                    return false;
                }
            }

            // Unequal counts of '(' and ')' are not rejected here: the result becomes true and
            // Model.MayValid is raised, with no per-function checks done.
            if (functionOpeningOccurance.Count != functionClosingOccurance.Count)
            {
                fieldValidity = true;
                this.Model.MayValid = true;
            }
            else
            {
                // Calls are handled from the last '(' to the first, so inner calls are checked and
                // masked before the call that encloses them. Example: for "ABS(SUM(x))" SUM at 7
                // is handled first, leaving "ABS(SUM(?))", so ABS then sees one argument,
                // "SUM(?)".
                foreach (var index in functionOpeningOccurance.OrderByDescending(i => i))
                {
                    {
                        // Nearest separator before this '(' or 0 when there is none. Example: in
                        // "A+ABS(x)" the '(' is at 5, the '+' at 1, so the name text is
                        // Substring(1, 4) = "+ABS".
                        int previousIndex = allSignsOccurance.Where(i => i < index).OrderByDescending(j => j).Count() > 0 ? allSignsOccurance.Where(i => i < index).OrderByDescending(j => j).First() : 0;

                        // Removing everything but letters and digits drops the leading separator
                        // and spaces, turning "+ABS" into "ABS".
                        string function = Regex.Replace(removedExpression.Substring(previousIndex, index - previousIndex), "[^0-9a-zA-Z]+", "");
                        // Searches removedExpression, whose inner arguments are already masked; a
                        // result of 0 is treated below like a call with no arguments.
                        int functionClosingIndex = FindCloseParenthesis(removedExpression.ToCharArray(), index, '(');
                        // "()" (closing right after opening) or no closing found yields empty
                        // parameter text.
                        string parameterTypes = (functionClosingIndex - index) == 1 || functionClosingIndex == 0 ?
                            string.Empty :
                            removedExpression.Substring(index + 1, functionClosingIndex - index - 1);
                        // Function names are matched case-insensitively; calls to names not in
                        // TotalFunctions are neither checked nor masked.
                        if (this.TotalFunctions.FirstOrDefault(i => i.FunctionName.ToLower() == function.ToLower()) != null)
                        {
                            List<string> formalParams =
                                this.TotalFunctions.FirstOrDefault(i => i.FunctionName.ToLower() == function.ToLower()).ParameterTypes;
                            // A zero-parameter function called with no arguments makes the whole
                            // expression valid at once; later '(' positions are not examined.
                            if (formalParams.Count == 0 && string.IsNullOrEmpty(parameterTypes) && !function.ToLower().Equals("concat"))
                            {
                                ErrorText = string.Empty;
                                return true;
                            }

                            // Mismatch when the argument count differs from the formal list, when
                            // any argument is empty (as in "f(a,,b)"), or when parameters are
                            // required but none were given. Note that an empty string splits into
                            // one element, so "f()" counts as one argument.
                            if (formalParams.Count != parameterTypes.Split(',').Count() ||
                                (!parameterTypes.Split(',').All(i => i.Length > 0) || (formalParams.Count != 0 && string.IsNullOrEmpty(parameterTypes))))
                            {
                                // CONCAT has an empty formal list but takes a variable number of
                                // arguments, so it is accepted whenever its argument text is not
                                // blank and no piece is empty.
                                if ((formalParams.Count == 0 && function.ToLower().Equals("concat") && (!string.IsNullOrEmpty(parameterTypes)) && !string.IsNullOrWhiteSpace(parameterTypes)))
                                {
                                    // A single CONCAT argument needs no further check.
                                    if (parameterTypes.Split(',').Count() == 1)
                                    {
                                        ErrorText = string.Empty;
                                        return true;
                                    }
                                    // Example: "CONCAT(a,,b)" splits into "a", "", "b" and fails
                                    // on the empty middle piece.
                                    foreach (var item in parameterTypes.Split(','))
                                    {
                                        if (string.IsNullOrEmpty(item.ToString()))
                                        {
                                            ErrorText = ResourceWrapper.CalculatedFieldParameterMissingError + function;
                                            return false;
                                        }
                                    }
                                    ErrorText = string.Empty;
                                    return true;
                                }

                                // Every other mismatch reports the missing-parameter message
                                // followed by the function name.
                                ErrorText = ResourceWrapper.CalculatedFieldParameterMissingError + function;
                                return false;
                            }

                            // Counts matched above, so actualType has exactly formalParams.Count
                            // entries and the loop below cannot run past it.
                            string[] actualType = parameterTypes.Split(',');

                            for (int i = 0; i < formalParams.Count; i++)
                            {
                                // An argument written with brackets is treated as a column
                                // reference and looked up by caption with the brackets trimmed.
                                if (actualType[i].Contains('[') && actualType[i].Contains(']'))
                                {
                                    var columnsInfo = ColumnSchemaInformation.FirstOrDefault(j => j.Caption == actualType[i].Trim('[', ']'));

                                    // A formal type of Object accepts any column, so type checking
                                    // is skipped for it.
                                    if (columnsInfo != null && !(formalParams[i].ToLower() == "Object".ToLower()))
                                    {
                                        // The column's type is classified by exact, case-sensitive
                                        // DataType names, or by the declared type of a dashboard
                                        // parameter bound to the column.
                                        var isInteger = (columnsInfo.DataType == "Integer" || columnsInfo.DataType == "Double" || columnsInfo.DataType == "Decimal" || columnsInfo.DataType == "Int16" || columnsInfo.DataType == "Int32" || columnsInfo.DataType == "Int64" || columnsInfo.DataType == "float" || columnsInfo.DataType == "Long" || columnsInfo.DataType == "smallint" || columnsInfo.DataType == "numeric" || columnsInfo.DataType == "UInt32" || columnsInfo.DataType == "UInt64" || columnsInfo.DataType == "UInt64" || columnsInfo.DataType == "UInt16" || columnsInfo.DataType == "Byte" || (columnsInfo.DashboardParameters != null && columnsInfo.DashboardParameters.DataType == DashboardParameterDataType.Integer));
                                        var isDateTime = (columnsInfo.DataType == "DateTime" || columnsInfo.DataType == "date" || columnsInfo.DataType == "datetime" || (columnsInfo.DashboardParameters != null && columnsInfo.DashboardParameters.DataType == DashboardParameterDataType.DateTime));
                                        var isString = (columnsInfo.DataType == "String" || columnsInfo.DataType == "varchar" || columnsInfo.DataType == "nvarchar" || (columnsInfo.DashboardParameters != null && columnsInfo.DashboardParameters.DataType == DashboardParameterDataType.String));
                                        var isBoolean = (columnsInfo.DataType == "Boolean" || (columnsInfo.DashboardParameters != null && columnsInfo.DashboardParameters.DataType == DashboardParameterDataType.Boolean));

                                        // Only int, string, DateTime and Boolean formal types are
                                        // enforced; any other formal type name passes. Example:
                                        // formal "int" with a column of DataType "String" gives
                                        // isInteger false and fails with the missing-parameter
                                        // message.
                                        if (!((formalParams[i].ToLower() == "int".ToLower() && !isInteger) ||
                                            (formalParams[i].ToLower() == "string".ToLower() && !isString) ||
                                            (formalParams[i].ToLower() == "DateTime".ToLower() && !isDateTime) ||
                                            (formalParams[i].ToLower() == "Boolean".ToLower() && !isBoolean)))
                                        {
                                            fieldValidity = true;
                                            // Moves to the next argument; masking happens only
                                            // after every argument is checked.
                                            continue;
                                        }

                                        ErrorText = ResourceWrapper.CalculatedFieldParameterMissingError + function;
                                        return false;
                                    }

                                    // Reached when the bracketed name matches no column or the
                                    // formal type is Object.
                                    List<int> occurance = actualType[i].Select((b, j) => b.Equals('"') || b.Equals('\'') ? i : -1).Where(j => j != -1).ToList();

                                    if (this.MathFunctions.Any(j => j.FunctionName == actualType[i]) || reg.IsMatch(actualType[i]) || ((occurance.Count != 0 && occurance.Count % 2 == 0) || (actualType[i].Contains('[') && actualType[i].Contains(']') && ColumnSchemaInformation.Any(j => j.Caption == actualType[i].Trim('[', ']')))))
                                    {
                                        fieldValidity = true;
                                    }
                                    else
                                    {
                                        // The argument could not be resolved, so the expression is
                                        // kept but flagged through Model.MayValid.
                                        fieldValidity = true;
                                        this.Model.MayValid = true;
                                    }

                                    fieldValidity = true;
                                }
                                else
                                {
                                    // Argument without brackets: a literal, a nested call already
                                    // masked with '?' characters, or a name.
                                    List<int> occurance = actualType[i].Select((b, j) => b.Equals('"') || b.Equals('\'') ? i : -1).Where(j => j != -1).ToList();

                                    // Accepted as known when it names a math function, contains a
                                    // digit, contains a nonzero even count of quote characters, or
                                    // is a bracketed known column.
                                    if (this.MathFunctions.Any(j => j.FunctionName == actualType[i]) || reg.IsMatch(actualType[i]) || ((occurance.Count != 0 && occurance.Count % 2 == 0) || (actualType[i].Contains('[') && actualType[i].Contains(']') && ColumnSchemaInformation.Any(j => j.Caption == actualType[i].Trim('[', ']')))))
                                    {
                                        // DATENAME needs its first argument in double quotes, e.g.
                                        // DATENAME("year",[D]); single quotes fail with
                                        // DatePartExpressionAlert. The check reads actualType[0]
                                        // whichever argument is current.
                                        if (function.ToLower().Equals("datename"))
                                        {
                                            bool valid = (actualType[0].StartsWith("\"") &&
                                                          actualType[0].EndsWith("\""));
                                            ErrorText = !valid
                                                            ? ResourceWrapper.DatePartExpressionAlert
                                                            : ErrorText;
                                            if (!valid)
                                            {
                                                return false;
                                            }
                                        }
                                        fieldValidity = true;
                                    }
                                    else
                                    {
                                        // For IF, an argument not recognised above must parse as
                                        // an integer; otherwise AlertForIfExpression is set and
                                        // validation stops with false.
                                        if (function.ToLower().Equals("if"))
                                        {
                                            int result = -1;
                                            bool valid = false;
                                            if (int.TryParse(actualType[i], out result))
                                            {
                                                valid = true;
                                            }
                                            else
                                            {
                                                valid = false;
                                                ErrorText = ResourceWrapper.AlertForIfExpression;
                                            }

                                            if (!valid)
                                            {
                                                return false;
                                            }
                                        }
                                        // Other functions accept an unrecognised argument
                                        // provisionally, flagged through Model.MayValid.
                                        fieldValidity = true;
                                        this.Model.MayValid = true;
                                    }
                                }
                            }

                            // Length of the argument text. Example: "ABS(x,y)" with '(' at 3 and
                            // ')' at 7 gives 3, so "x,y" becomes "???".
                            int lenghtOfRemove = functionClosingIndex - index - 1;
                            string rowReplaceExpression = string.Empty;
                            // Replacing the argument with the same number of '?' characters keeps
                            // every earlier '(' index valid for the next pass and hides inner
                            // commas from the enclosing call's argument split.
                            removedExpression = removedExpression.Remove(index + 1, lenghtOfRemove);

                            for (int i = 0; i < lenghtOfRemove; i++)
                            {
                                rowReplaceExpression += "?";
                            }

                            removedExpression = removedExpression.Insert(index + 1, rowReplaceExpression);
                        }
                    }
                }
            }
            // Positions of quote characters in the full expression, used to recognise a single
            // quoted literal spanning all of it.
            List<int> doubleCodtesOccurance =
              expression.Select((b, i) => b.Equals('"') || b.Equals('\'') ? i : -1).Where(i => i != -1).ToList();
            // A whole expression that is only a math function name, a signed decimal such as
            // "-12.5", one quoted literal such as "\"abc\"", or a known column such as "[Sales]"
            // is valid whatever happened above, and clears ErrorText.
            if (MathFunctions.Any(i => i.FunctionName == expression) || Regex.IsMatch(expression, @"^-?[0-9]+(\.[0-9]+)?$") || ((doubleCodtesOccurance.Count == 2 && doubleCodtesOccurance[0] == 0 && doubleCodtesOccurance[1] == expression.Length - 1) || (expression.Contains('[') && expression.Contains(']') && ColumnSchemaInformation.Any(i => i.Caption == expression.Trim('[', ']')))))
            {
                ErrorText = string.Empty;
                return true;
            }
            // Otherwise the result is whether any argument check passed; text with no parentheses
            // that matched nothing above returns false without setting ErrorText.
            return fieldValidity;
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Validates Valid Expression
        /// </summary>
        /// <returns>Returns value</returns>
        public bool IsValidExpression()
        {
            // Any exception in the block enables Save and reports the expression as valid.
            try
            {
                // Everything below needs ValidateExpressionSignAndType to return true; otherwise
                // control falls through to the final false.
                if (ValidateExpressionSignAndType())
                {
                    Dictionary<string, string> stringExpression = new Dictionary<string, string>();
                    // Save stays disabled until the caption check at the end decides it.
                    Model.EnableSaveButton = false;
                    this._isUserFilter = false;
                    this._userExpression = null;
                    Dictionary<string, string> temp = new Dictionary<string, string>();
                    List<string> validFieldIdentifiers = new List<string>();
                    List<string> patternFieldIdentifiers = new List<string>();
                    // Placeholder keys are runs of character 127; each added key is one character
                    // longer than the last (first "\x7F\x7F", then three, and so on), so keys
                    // never collide.
                    string token = ((char)127).ToString();
                    string expression = Model.TextExpression;
                    // An empty expression is reported before any rewriting.
                    if (string.IsNullOrEmpty(Model.TextExpression))
                    {
                        ErrorText = ResourceWrapper.ExpressionShouldNotEmpty;
                        return false;
                    }
                    // Only extension connections rewrite column references; other connections just
                    // trim the text.
                    if (ConnectionType == ConnectionProviderType.Extensions)
                    {
                        for (int i = 0; i < this._originalColumnInfoCollection.Count; i++)
                        {
                            string fieldIdentifier = this._originalColumnInfoCollection[i].Caption;
                            if (!Regex.Match(fieldIdentifier, @"^a-zA-Z0-9_+$", RegexOptions.IgnoreCase).Success)
                            {
                                validFieldIdentifiers.Add("[" + fieldIdentifier + "]");
                            }
                            else
                            {
                                patternFieldIdentifiers.Add("[" + fieldIdentifier + "]");
                            }
                        }
                        // Each referenced bracketed caption is swapped for a fresh placeholder
                        // key, and the map records key to original text for restoring later.
                        foreach (string item in validFieldIdentifiers)
                        {
                            if (Model.TextExpression.Contains(item))
                            {
                                stringExpression.Add(token += ((char)127), item);
                                expression = expression.Replace(item, token);
                            }
                        }
                        foreach (string item in patternFieldIdentifiers)
                        {
                            if (Model.TextExpression.Contains(item))
                            {
                                stringExpression.Add(token += ((char)127), item);
                                expression = expression.Replace(item, token);
                            }
                        }
                        // The tokenised text and the key map are handed to
                        // ExpressionStringGeneration.GenerateExpression before the placeholders
                        // are restored.
                        expression = ExpressionStringGeneration.GenerateExpression(expression, stringExpression);
                        foreach (KeyValuePair<string, string> replaceExp in temp.Reverse())
                        {
                            expression = expression.Replace(replaceExp.Value, replaceExp.Key);
                        }
                        // Walking the map from the last-added key restores the longest run of 127
                        // characters first; restoring a shorter key first would break longer keys
                        // that contain it.
                        foreach (KeyValuePair<string, string> replaceExp in stringExpression.Reverse())
                        {
                            expression = expression.Replace(replaceExp.Key, replaceExp.Value);
                        }
                    }
                    else
                    {
                        expression = Model.TextExpression.Trim();
                    }
                    // Save is enabled only when the caption rules pass; the method still returns
                    // true, since the expression itself passed and caption problems show through
                    // ErrorText.
                    Model.EnableSaveButton = IsValidExpressionColumnName();
                    return true;
                }
            }
            catch
            {
                Model.EnableSaveButton = true;
                return true;
            }
            // Reached only when ValidateExpressionSignAndType returned false.
            return false;
        }

        /// <summary>
        /// Validates Total Expression
        /// </summary>
        /// <param name="expression">The expression</param>
        /// <returns>Returns value</returns>
        public bool ValidateTotalExpression(string expression)
        {
            Dictionary<string, string> stringExpression = new Dictionary<string, string>();
            List<string> validFieldIdentifiers = new List<string>();
            List<string> patternFieldIdentifiers = new List<string>();
            string token = ((char)127).ToString();
            bool isSuccess = false;
            var expresssion = expression;
            // Each column caption is either swapped out of the expression when referenced or
            // sorted into one of two lists for the masking passes below.
            for (int i = 0; i < this._originalColumnInfoCollection.Count; i++)
            {
                string fieldIdentifier = this._originalColumnInfoCollection[i].Caption;
                if (expresssion.Contains("[" + fieldIdentifier + "]"))
                {
                    // Referencing a column that is itself an aggregated expression ends the check
                    // as valid at once.
                    if (this._originalColumnInfoCollection[i].IsExpression && this._originalColumnInfoCollection[i].IsAggregation)
                    {
                        return true;
                    }
                    if (Regex.Match(fieldIdentifier, @"^[a-zA-Z0-9_]+$*", RegexOptions.IgnoreCase).Success)
                    {
                        stringExpression.Add(token += ((char)127), expresssion);
                        expresssion = expresssion.Replace("[" + fieldIdentifier + "]", token);
                    }
                }
                else if (!Regex.Match(fieldIdentifier, ConnectionType != ConnectionProviderType.Extensions ? @"^[a-zA-Z0-9_]+$*" : @"^a-zA-Z0-9_+$", RegexOptions.IgnoreCase).Success)
                {
                    validFieldIdentifiers.Add("[" + fieldIdentifier + "]");
                }
                else
                {
                    patternFieldIdentifiers.Add("[" + fieldIdentifier + "]");
                }
            }
            // Remaining bracketed references are masked with longer placeholder keys, so caption
            // text cannot be mistaken for function names in the checks below.
            foreach (string item in validFieldIdentifiers)
            {
                if (expresssion.Contains(item))
                {
                    stringExpression.Add(token += ((char)127), item);
                    expresssion = expresssion.Replace(item, token);
                }
            }
            foreach (string item in patternFieldIdentifiers)
            {
                if (expresssion.Contains(item))
                {
                    stringExpression.Add(token += ((char)127), item);
                    expresssion = expresssion.Replace(item, token);
                }
            }
            string[] expressions = null;
            // Whitespace is removed and the text upper-cased, so "total (" is recognised as a
            // TOTAL call.
            if (Regex.Replace(expresssion, @"\s", "").ToUpper(CultureInfo.InvariantCulture).Contains("TOTAL("))
            {
                // Blending expressions may not use TOTAL at all.
                if (this.IsBlendingExpression)
                {
                    ErrorText = ResourceWrapper.TotalExpressionRestrictedInExpressionCreationForBlending;
                    return false;
                }
                else
                {
                    // The operands of a TOTAL expression, split on + - * /, may not contain a
                    // row-expression name; the first operand that does fails with
                    // ErrorMessageForTotalExpressionContainsRowExpression.
                    expressions = expresssion.Replace("TOTAL", "").ToUpper(CultureInfo.InvariantCulture).Split(new char[] { '+', '-', '*', '/' });
                    foreach (var exp in expressions)
                    {
                        if (rowExpression.Any(i => exp.Contains(i)))
                        {
                            isSuccess = false;
                            ErrorText = ResourceWrapper.ErrorMessageForTotalExpressionContainsRowExpression;
                            return isSuccess;
                        }
                    }
                }
            }

            // Each row-expression name used as a call recomputes the operands with that name
            // removed; when several are used, the last matching name in rowExpression decides the
            // operands.
            foreach (string item in this.rowExpression)
            {
                if (Regex.Replace(expresssion, @"\s", "").ToUpper(CultureInfo.InvariantCulture).Contains(item + "("))
                {
                    expressions = expresssion.ToUpper(CultureInfo.InvariantCulture).Replace(item, "").Split(new char[] { '+', '-', '*', '/' });
                }
            }

            // No TOTAL or row-expression call means there are no operands to check.
            if (expressions == null)
            {
                return true;
            }

            // Each operand must contain an aggregation call or be an integer once parentheses are
            // removed, e.g. "(2)" passes as 2.
            foreach (var expr in expressions)
            {
                isSuccess = false;
                int num;
                bool isNum = int.TryParse(expr.Replace("(", "").Replace(")", ""), out num);
              
                    foreach (string item in this._aggregation.Where(i => i != "TOTAL" || i != "RUNNINGSUM" || i != "RUNNINGAVG" || i != "RUNNINGCOUNT" || i != "RUNNINGMAX" || i != "RUNNINGMIN" || i != "RUNNINGSTDEV" || i != "RUNNINGVAR"))
                    {
                        // Aggregation names are matched as "NAME(" with whitespace removed and
                        // text upper-cased.
                        if (Regex.Replace(expr.ToString(), @"\s", "").ToUpper(CultureInfo.InvariantCulture).Contains(item + "(") || isNum)
                        {
                            isSuccess = true;
                            break;
                        }
                    }
                    // The first operand that fails and has content besides whitespace and
                    // parentheses stops the loop with isSuccess false.
                    if (!isSuccess && Regex.Replace(expr, @"[\s()]", string.Empty).Length != 0)
                    {
                        break;
                    }
                
            }

            // A failed operand is reported as needing aggregation.
            if (!isSuccess)
            {
                ErrorText = ResourceWrapper.ParameterMustBeAnAggregated;
            }

            return isSuccess;
        }

        /// <summary>
        /// Validates Valid Braces in Expression
        /// </summary>
        /// <param name="expression">The expression</param>
        /// <returns>Returns value</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool IsValidBracesinExpression(string expression)
        {
            // Cleared first, so a passing check leaves no earlier message behind.
            ErrorText = string.Empty;
            Dictionary<string, string> stringExpression = new Dictionary<string, string>();
            List<string> validFieldIdentifiers = new List<string>();
            List<string> patternFieldIdentifiers = new List<string>();
            string token = ((char)127).ToString();
            var expresssion = expression;
            // Referenced captions are masked with placeholder keys in the same way as in
            // ValidateTotalExpression before parentheses are counted.
            for (int i = 0; i < this._originalColumnInfoCollection.Count; i++)
            {
                string fieldIdentifier = this._originalColumnInfoCollection[i].Caption;
                if (expresssion.Contains("[" + fieldIdentifier + "]"))
                {
                    // A referenced aggregated expression column ends the check as valid without
                    // counting parentheses.
                    if (this._originalColumnInfoCollection[i].IsExpression && this._originalColumnInfoCollection[i].IsAggregation)
                    {
                        return true;
                    }
                    if (Regex.Match(fieldIdentifier, @"^[a-zA-Z0-9_]+$*", RegexOptions.IgnoreCase).Success)
                    {
                        stringExpression.Add(token += ((char)127), expresssion);
                        expresssion = expresssion.Replace("[" + fieldIdentifier + "]", token);
                    }
                }
                else if (!Regex.Match(fieldIdentifier, ConnectionType != ConnectionProviderType.Extensions ? @"^[a-zA-Z0-9_]+$*" : @"^a-zA-Z0-9_+$", RegexOptions.IgnoreCase).Success)
                {
                    validFieldIdentifiers.Add("[" + fieldIdentifier + "]");
                }
                else
                {
                    patternFieldIdentifiers.Add("[" + fieldIdentifier + "]");
                }
            }
            foreach (string item in validFieldIdentifiers)
            {
                if (expresssion.Contains(item))
                {
                    stringExpression.Add(token += ((char)127), item);
                    expresssion = expresssion.Replace(item, token);
                }
            }
            foreach (string item in patternFieldIdentifiers)
            {
                if (expresssion.Contains(item))
                {
                    stringExpression.Add(token += ((char)127), item);
                    expresssion = expresssion.Replace(item, token);
                }
            }
            ExpressionParser expressionParser = new ExpressionParser(expresssion);
            var operatorStack = new Stack<string>();
            int startPosition = expressionParser.Position;
            // Counts how many '(' are currently open.
            int expressionLength = 0;
            while (!expressionParser.EndOfText)
            {
                if (expressionParser.Peek() == '(')
                {
                    operatorStack.Push(expressionParser.Peek().ToString(CultureInfo.InvariantCulture));
                    expressionLength++;
                }

                if (expressionParser.Peek() == ')')
                {
                    // A ')' with nothing open is invalid; ")(" fails on its first character.
                    if (operatorStack.Count == 0)
                    {
                        ErrorText = ResourceWrapper.InvalidExpression;
                        return false;
                    }
                    var n = operatorStack.Pop();
                    // Only "(" is ever pushed, so this pops exactly one entry per ')'.
                    while (n != "(")
                    {
                        n = operatorStack.Pop();
                    }
                    expressionLength--;
                }

                {
                    expressionParser.MoveAhead();
                }
                // Whitespace between characters is skipped before the next Peek.
                expressionParser.MovePastWhiteSpace();
            }

            // Zero open at the end means balanced; "((a)" ends with one open and fails with
            // InvalidExpression.
            if (expressionLength == 0)
            {
                return true;
            }
            ErrorText = ResourceWrapper.InvalidExpression;
            return false;
        }

        /// <summary>
        /// Validates the valid expression column name
        /// </summary>
        /// <returns>Returns value</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool IsValidExpressionColumnName()
        {
            // Applies only to ODBC connections not in extract mode whose driver name, read from
            // the connection string, contains the word matched below as a whole word.
            if (this.ConnectionType == ConnectionProviderType.ODBC && !this.IsExtractMode)
            {
                // use this only for ODBC query re-write mode alone. mostly for BigQuery ODBC
                if (Regex.Match(new OdbcConnectionStringBuilder(this.ConnectionProperties.ConnectionString).Driver, @"\b(BigQuery)\b", RegexOptions.IgnoreCase).Success)
                {
                    if (Model.TextColumnName.Contains(" "))
                    {
                        ErrorText = ResourceWrapper.OdbcAnsiSqlInvaliExpressionName;
                        return false;
                    }
                }
            }

            // An empty caption is rejected before its characters are checked.
            if (string.IsNullOrEmpty(Model.TextColumnName))
            {
                ErrorText = ResourceWrapper.ExpressionEditorCaptionShouldNotEmpty;
                return false;
            }

            // Captions may contain letters of any script, digits and whitespace only; "Net Profit
            // 2" passes, "Profit_%" fails.
            if (!Regex.IsMatch(Model.TextColumnName, @"^[\p{L}0-9\s]+$"))
            {
                ErrorText = ResourceWrapper.ExpressionEditorCaptionShouldNotContainsSpecialCharacter;
                return false;
            }
           
            bool isParameterColumExpression = false, isDataColumExpression = false;
            // A reference to any caption inside _schemaInfoCollection's nested collections counts
            // as a parameter column; an expression using only those, with no data column, is
            // rejected.
            if (this._schemaInfoCollection.SelectMany(selectedValue => selectedValue.SchemaInfoCollection).Any(valueInfo => this.Model.TextExpression.Contains("[" + valueInfo.Caption + "]")))
            {
                isParameterColumExpression = true;
            }
            if (this.ColumnSchemaInformation.Any(valueInfo => this.Model.TextExpression.Contains("[" + valueInfo.Caption + "]")))
            {
                isDataColumExpression = true;
            }
            if (isParameterColumExpression && !isDataColumExpression)
            {
                ErrorText = ResourceWrapper.ExpressionEditorExpressionValidationAlertMessageInvalidColumnName;
                return false;
            }

            // A field may not reference its own caption in its expression.
            if (this.Model.TextExpression.Contains("[" + Model.TextColumnName + "]"))
            {
                ErrorText = ResourceWrapper.ExpressionFieldsColumnNameInItsExpressionAlertMessage;
                return false;
            }

            // With the update button hidden, a new field may not reuse any existing caption.
            if (this.ColumnSchemaInformation.Any(valueInfo => Model.TextColumnName == valueInfo.Caption) && this.UpdateButtonVisibility == Visibility.Collapsed)
            {
                ErrorText = ResourceWrapper.CalculatedFieldExpressionAlreadyExists;
                return false;
            }

            // With the update button shown, the field being edited may keep its own caption
            // (SelectedExpression) but may not take another field's.
            if (this.ColumnSchemaInformation.Any(valueInfo => Model.TextColumnName == valueInfo.Caption) && this.UpdateButtonVisibility != Visibility.Collapsed && this.SelectedExpression.Caption != this.Model.TextColumnName)
            {
                ErrorText = ResourceWrapper.CalculatedFieldExpressionAlreadyExists;
                return false;
            }
            // Blending expressions must also pass the blending column check, whose result becomes
            // the result here.
            if (this.IsBlendingExpression)
            {
                return this.IsValidBlendingExpressionColumn();
            }
            return true;
        }
        #endregion

    }

}
