using System;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// Checks what a calculated field's expression says of the dashboard's parameters.
    /// </summary>
    public static class DashboardEngine
    {
        /// <summary>
        /// Returns the expression with only the references (@{{:Name}}) to the named dashboard
        /// parameters kept: a reference to a parameter the dashboard no longer has is taken out,
        /// so the result differs from an expression that holds one.
        /// </summary>
        public static string ValidateDashboardParameterExpression(string expression, List<string> dashboardParameterNames)
        {
            var names = new HashSet<string>(dashboardParameterNames ?? new List<string>(), StringComparer.OrdinalIgnoreCase);
            return ExpressionStringGeneration.Parameter.Replace(expression ?? string.Empty, match => names.Contains(match.Groups[1].Value) ? match.Value : string.Empty);
        }
    }
}
