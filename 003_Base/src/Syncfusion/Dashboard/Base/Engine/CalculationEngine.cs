using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// Writes again, from its display text, the expression of a calculated field after what it
    /// names has changed (a renamed dashboard parameter, another connection).
    /// </summary>
    public class CalculationEngine
    {
        /// <summary>Gets the SQL of the last expression written (<see cref="ExpressionColumn.FormattedExpression"/>).</summary>
        public string CalculationFormattedText { get; private set; }

        /// <summary>
        /// Writes the expression kept with the field and its SQL for the engine's database from
        /// the display text, and lists the dashboard parameters it names.
        /// </summary>
        public void CalculationGeneration(ExpressionColumn expression, string dataSourceName, RelationalEngine engine, List<SchemaInfo> schemaDetails)
        {
            var generation = new ExpressionStringGeneration(engine.ConnectionType, engine.OdbcDbmsServerType) { DataEngine = engine, IsExtractMode = engine.IsExtractMode };
            expression.Expression = generation.MultipleTableExpressionFormat(schemaDetails, expression.DisplayText, false, null);
            this.CalculationFormattedText = generation.MultipleTableExpressionFormat(schemaDetails, expression.DisplayText, true, null);
            var named = (engine.DashboardParameters ?? new List<Serialization.DashboardParameter>()).Where(p => expression.Expression.Contains("@{{:" + p.ParameterID + "}}")).Select(p => p.ParameterID.ToString()).ToList();
            expression.DashboardParameter = new ObservableCollection<string>(named);
            expression.IsDashboardParameter = named.Count > 0;
        }
    }

    /// <summary>Values the designer's grids and queries share.</summary>
    public static class CommonConstants
    {
        /// <summary>The text a user filter's expression holds where the signed-in user's value goes.</summary>
        public const string DashboardConstString = ExpressionStringGeneration.UserValuePlaceholder;

        /// <summary>Returns whether values of the type are numbers (aligned right in grids).</summary>
        public static bool IsNumeric(Type type)
        {
            var code = Type.GetTypeCode(Nullable.GetUnderlyingType(type) ?? type);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }
    }
}
