using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// Puts dashboard parameters into the SQL of calculated fields, and works out the dates of
    /// date parameters.
    /// </summary>
    public class ExpressionEvaluator
    {
        /// <summary>
        /// Returns the formatted expression with each dashboard parameter it names by id written
        /// as the parameter place (@{{:Name}}) that
        /// <see cref="RelationalEngine.ExecuteDashboardParameterCommandparamter"/> binds to the
        /// command as a parameter holding the parameter's value.
        /// </summary>
        public static string GetDashboardParameterExpression(string expression, List<DashboardParameter> dashboardParameters, OdbcDbmsType odbcDbmsType, ConnectionProviderType connectionType)
        {
            if (string.IsNullOrEmpty(expression) || dashboardParameters == null)
            {
                return expression;
            }

            return ExpressionStringGeneration.Parameter.Replace(expression, match =>
            {
                var parameter = dashboardParameters.FirstOrDefault(p => string.Equals(p.ParameterID.ToString(), match.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
                return parameter == null ? match.Value : "@{{:" + parameter.ParameterName + "}}";
            });
        }

        /// <summary>Returns the date a date parameter's range starts or ends on, from its text (the earliest date when there is none).</summary>
        public static DateTime ModifiedInputDateValue(string dateValue)
        {
            DateTime date;
            if (DateTime.TryParse(dateValue, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) || DateTime.TryParse(dateValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }

            return DateTime.MinValue;
        }

        /// <summary>Returns the range of the relative date the parameter has selected among its relative dates, or null.</summary>
        public static DateRange GetRelativeDateRanges(DashboardParameter parameter, ConnectionProviderType connectionType)
        {
            var item = parameter?.RelativeDateItems?.FirstOrDefault(i => i.DisplayText == parameter.SelectedRelativeDate);
            return item == null ? null : new RelativeDateFiltration().GetRelativeFilterRange(item.Filter, connectionType);
        }

        /// <summary>
        /// Returns the SQL of a calculated field that summarises (SUM, COUNTD, TOTAL...), written
        /// for the database with the data source's columns and dashboard parameters.
        /// </summary>
        public string GetFormattedExpressionForAggregation(SchemaInfo schema, List<SchemaInfo> schemaInfoCollection, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType, List<DashboardParameter> dashboardParameters)
        {
            var generation = new ExpressionStringGeneration(connectionType, odbcDbmsType);
            generation.DataEngine.DashboardParameters = dashboardParameters;
            var formatted = generation.MultipleTableExpressionFormat(schemaInfoCollection, schema.Expression?.DisplayText ?? schema.Expression?.Expression, true, null);
            return GetDashboardParameterExpression(formatted, dashboardParameters, odbcDbmsType, connectionType)?.Replace(ExpressionStringGeneration.TotalIndicator.ToString(), string.Empty);
        }
    }

    /// <summary>Reads an expression a character at a time, as its brackets are checked.</summary>
    public class ExpressionParser
    {
        private readonly string text;

        public ExpressionParser(string text)
        {
            this.text = text ?? string.Empty;
        }

        /// <summary>Gets the index of the character read next.</summary>
        public int Position { get; private set; }

        /// <summary>Gets whether every character has been read.</summary>
        public bool EndOfText
        {
            get { return this.Position >= this.text.Length; }
        }

        /// <summary>Returns the character read next ('\0' at the end).</summary>
        public char Peek()
        {
            return this.EndOfText ? '\0' : this.text[this.Position];
        }

        /// <summary>Moves to the next character.</summary>
        public void MoveAhead()
        {
            this.Position = Math.Min(this.Position + 1, this.text.Length);
        }

        /// <summary>Moves past the white space that follows.</summary>
        public void MovePastWhiteSpace()
        {
            while (!this.EndOfText && char.IsWhiteSpace(this.text[this.Position]))
            {
                this.Position++;
            }
        }
    }
}
