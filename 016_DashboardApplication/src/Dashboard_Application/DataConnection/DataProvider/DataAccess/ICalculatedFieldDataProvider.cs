/*
 * Contract with one method that turns relational connection properties into a list of MathFunction
 * values.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Modules;
using System.Diagnostics.CodeAnalysis;

namespace Dashboard_Application.DataConnection.DataProvider.DataAccess
{
  public interface ICalculatedFieldDataProvider
  {
    /// <summary>
    /// The suppression keeps the concrete List&lt;T&gt; return type, which CA1002 would otherwise
    /// flag.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
    List<MathFunction> SetExpressionFunctions(RelationalConnectionProperties connectionProperties);
  }
}
