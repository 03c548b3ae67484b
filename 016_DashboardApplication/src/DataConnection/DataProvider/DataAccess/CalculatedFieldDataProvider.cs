/*
 * Builds the catalogue of functions offered to the calculated-field expression editor. A single
 * method creates a new list and appends one MathFunction per function, each carrying a
 * FunctionType category, an upper-case name, a description read from ResourceWrapper, and a list
 * of parameter type names. No state is kept between calls, so every call allocates new list and
 * entry objects, and a caller can change what it receives without affecting later calls.
 * CODE_ANALYSIS is defined because SuppressMessageAttribute is conditional on that symbol; without
 * the define, the compiler drops the attribute on the method.
 */
#define CODE_ANALYSIS

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DashboardApplication.Localization;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Modules;
using Dashboard_Application.DataConnection.DataProvider.DataAccess;

namespace DashboardApplication.DataConnection.DataProvider.DataAccess
{
    /// <summary>
    /// This class gets the data for CalculatedField
    /// </summary>
    public class CalculatedFieldDataProvider : ICalculatedFieldDataProvider
    {
        #region Public Methods
        /// <summary>
        /// Register Expression functions
        /// </summary>
        /// <returns>List of Expression Functions</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<MathFunction> SetExpressionFunctions(RelationalConnectionProperties connectionProperties)
        {
            // The list starts empty and grows only through the Add calls below, 68 entries in
            // total. Nothing here sorts or removes entries, so the caller sees exactly the Add
            // order: alphabetical from ABS to YEAR, then CURRENTUSER, FULLNAME, EMAIL and TOTAL.
            // FunctionName is not checked for uniqueness, so adding an entry with an existing name
            // would give two entries.
            List<MathFunction> expressionFunctions = new List<MathFunction>();

            // Each entry pairs a category with a name, a localized description and ParameterTypes.
            // The count of ParameterTypes is the number of typed argument slots listed for the
            // function: ABS has one "int" slot, while AND below has two "object" slots.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "ABS", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionAbsolute, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "ACOS", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionAcos, ParameterTypes = new List<string> { "int" } });
            // AND is the first Logical entry. NOT and OR are the others, and NOT has a single
            // "object" slot where AND and OR have two.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Logical, FunctionName = "AND", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionAnd, ParameterTypes = new List<string> { "object", "object" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "ASIN", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionAsin, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "ATAN", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionAtan, ParameterTypes = new List<string> { "int" } });
            // AVG is the first Aggregation entry. Categories are spread through the list by name
            // rather than grouped, so a caller wanting one category must filter on FunctionType.
            // For example, Aggregation yields AVG, COUNT, COUNTD, MAX, MIN, STDEV, SUM and VAR,
            // then TOTAL from the end of the list.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Aggregation, FunctionName = "AVG", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionAverage, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "CHAR", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionChar, ParameterTypes = new List<string> { "int" } });
            // The CONCAT description is read into a local that only the next entry uses. Like
            // every other description here, it is read from ResourceWrapper at the moment the list
            // is built, so each call gets whatever the resource property returns then.
            string concatDescription = ResourceWrapper.ExpressionEditorFunctionDescriptionConcat;

            // CONCAT gets a new empty ParameterTypes list rather than null, as do INDEX, NOW, PI,
            // TODAY, CURRENTUSER, FULLNAME and EMAIL. Code reading ParameterTypes.Count therefore
            // sees zero for these entries without needing a null check.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "CONCAT", Description = concatDescription, ParameterTypes = new List<string>() });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "CONTAINS", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionContains, ParameterTypes = new List<string> { "object", "object" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "COS", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionCos, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Aggregation, FunctionName = "COUNT", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionCount, ParameterTypes = new List<string> { "object" } });
            // COUNTD takes its text from the DistinctCount resource property. Resource property
            // names do not always mirror FunctionName, so renaming a function does not change
            // which description it shows.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Aggregation, FunctionName = "COUNTD", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionDistinctCount, ParameterTypes = new List<string> { "object" } });
            // Date entries mix parameter kinds. DATEADD and DATESUB list an "int" then a
            // "DateTime", DATENAME and DATEPART list an "object" then a "DateTime", and DAYDIFF
            // lists two "DateTime" values. The strings are stored in the order written.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Date, FunctionName = "DATEADD", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionDateAdd, ParameterTypes = new List<string> { "int", "DateTime" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Date, FunctionName = "DATENAME", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionDateName, ParameterTypes = new List<string> { "object", "DateTime" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Date, FunctionName = "DATEPART", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionDatePart, ParameterTypes = new List<string> { "object", "DateTime" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Date, FunctionName = "DATESUB", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionDateSub, ParameterTypes = new List<string> { "int", "DateTime" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Date, FunctionName = "DAY", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionDay, ParameterTypes = new List<string> { "DateTime" } });
            // DAYDIFF reads its description from the DateDiff resource property rather than one
            // named after DAYDIFF. Look up the property on this line, not by the function name,
            // when changing the text.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Date, FunctionName = "DAYDIFF", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionDateDiff, ParameterTypes = new List<string> { "DateTime", "DateTime" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "DEGREES", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionDegrees, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "ENDSWITH", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionEndsWith, ParameterTypes = new List<string> { "object", "object" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "EXP", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionExponential, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Date, FunctionName = "HOUR", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionHour, ParameterTypes = new List<string> { "DateTime" } });
            // IF and SUBSTR are the only entries with three parameter slots. IF lists three
            // "object" slots, while SUBSTR lists "string", "int", "int".
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Conditional, FunctionName = "IF", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionIF, ParameterTypes = new List<string> { "object", "object", "object" } });
            // IFNULL takes its description from the property ending in DescriptionNull, unlike
            // ISNULL and ISNOTNULL, whose property names follow their function names.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Conditional, FunctionName = "IFNULL", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionNull, ParameterTypes = new List<string> { "object", "object" } });
            // INDEX is the first Row entry. Filtering on FunctionType.Row yields INDEX followed by
            // the seven RUNNING entries, and INDEX is the only Row entry with no parameter slots.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Row, FunctionName = "INDEX", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionIndex, ParameterTypes = new List<string>() });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Conditional, FunctionName = "ISNOTNULL", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionIsNotNull, ParameterTypes = new List<string> { "object" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Conditional, FunctionName = "ISNULL", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionIsNull, ParameterTypes = new List<string> { "object" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "LEFT", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionLeft, ParameterTypes = new List<string> { "object", "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "LEN", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionLength, ParameterTypes = new List<string> { "object" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "LOG", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionLog, ParameterTypes = new List<string> { "int" } });
            // LOWER and UPPER list their parameter as "string", whereas LEN, LTRIM and RTRIM list
            // "object". The type names are plain strings, so anything reading them sees exactly
            // these spellings.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "LOWER", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionLower, ParameterTypes = new List<string> { "string" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "LTRIM", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionLTrim, ParameterTypes = new List<string> { "object" } });
            // MAX and MIN are typed "object", unlike SUM, AVG, STDEV and VAR, which are typed
            // "int". MINUTE, which follows, belongs to the Date category despite sitting among the
            // aggregations by name.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Aggregation, FunctionName = "MAX", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionMax, ParameterTypes = new List<string> { "object" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Aggregation, FunctionName = "MIN", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionMin, ParameterTypes = new List<string> { "object" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Date, FunctionName = "MINUTE", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionMinutes, ParameterTypes = new List<string> { "DateTime" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Date, FunctionName = "MONTH", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionMonth, ParameterTypes = new List<string> { "DateTime" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Logical, FunctionName = "NOT", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionNot, ParameterTypes = new List<string> { "object" } });
            // NOW and TODAY are the Date entries with no parameter slots; every other Date entry
            // lists at least one "DateTime".
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Date, FunctionName = "NOW", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionNow, ParameterTypes = new List<string>() });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Logical, FunctionName = "OR", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionOr, ParameterTypes = new List<string> { "object", "object" } });
            // PI is the only Numbers entry with an empty ParameterTypes list. POWER, next, is the
            // only Numbers entry with two slots, both "int".
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "PI", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionPI, ParameterTypes = new List<string>() });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "POWER", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionPower, ParameterTypes = new List<string> { "int", "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "RADIANS", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionRadians, ParameterTypes = new List<string> { "int" } });
            // The second parameter type of RIGHT is the string "numeric", while LEFT above uses
            // "int" for its second slot. Any code comparing type names sees these as different
            // strings.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "RIGHT", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionRight, ParameterTypes = new List<string> { "object", "numeric" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "ROUND", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionRound, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "RTRIM", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionRTrim, ParameterTypes = new List<string> { "object" } });
            // Each RUNNING entry is in the Row category and lists one "int" slot. The seven are
            // added together in name order from RUNNINGAVG to RUNNINGVAR.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Row, FunctionName = "RUNNINGAVG", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionRunningAvg, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Row, FunctionName = "RUNNINGCOUNT", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionRunningCount, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Row, FunctionName = "RUNNINGMAX", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionRunningMax, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Row, FunctionName = "RUNNINGMIN", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionRunningMin, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Row, FunctionName = "RUNNINGSTDEV", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionRunningStdev, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Row, FunctionName = "RUNNINGSUM", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionRunningSum, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Row, FunctionName = "RUNNINGVAR", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionRunningVar, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "SIGN", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionSign, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "SIN", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionSin, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "SQRT", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionSquareRoot, ParameterTypes = new List<string> { "int" } });
            // STARTSWITH, ENDSWITH and CONTAINS each list two "object" slots in the String
            // category.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "STARTSWITH", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionStartsWith, ParameterTypes = new List<string> { "object", "object" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Aggregation, FunctionName = "STDEV", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionStandardDeviation, ParameterTypes = new List<string> { "int" } });
            // SUBSTR lists its slots as one "string" followed by two "int" values, in that order.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "SUBSTR", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionSubstring, ParameterTypes = new List<string> { "string", "int", "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Aggregation, FunctionName = "SUM", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionSum, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Numbers, FunctionName = "TAN", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionTan, ParameterTypes = new List<string> { "int" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Date, FunctionName = "TODAY", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionToday, ParameterTypes = new List<string>() });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.String, FunctionName = "UPPER", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionUpper, ParameterTypes = new List<string> { "string" } });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Aggregation, FunctionName = "VAR", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionVar, ParameterTypes = new List<string> { "int" } });
            // YEAR closes the alphabetical run. Entries added after this line are appended out of
            // name order, so a caller expecting sorted names must sort the list itself.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Date, FunctionName = "YEAR", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionYear, ParameterTypes = new List<string> { "DateTime" } });
            // The Filter entries CURRENTUSER, FULLNAME and EMAIL are added together, each with an
            // empty parameter list. Filtering on FunctionType.Filter yields them in that order.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Filter, FunctionName = "CURRENTUSER", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionCurrentUser, ParameterTypes = new List<string>() });
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Filter, FunctionName = "FULLNAME", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionFullName, ParameterTypes = new List<string>() });
            // EMAIL reads its text from ExpressionFunctionEmailDescription, whose name follows a
            // different pattern from the other description properties used in this method.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Filter, FunctionName = "EMAIL", Description = ResourceWrapper.ExpressionFunctionEmailDescription, ParameterTypes = new List<string>() });
            // TOTAL is added last, so it is the final element of the returned list, at index 67.
            // It is an Aggregation entry with one "int" slot, like SUM.
            expressionFunctions.Add(new MathFunction { FunctionType = FunctionType.Aggregation, FunctionName = "TOTAL", Description = ResourceWrapper.ExpressionEditorFunctionDescriptionTotal, ParameterTypes = new List<string> { "int" } });
            // The caller receives the list object itself. Since nothing else keeps a reference to
            // it, changes the caller makes affect only that returned list and not later calls.
            return expressionFunctions;
        }

        #endregion
    }
}
