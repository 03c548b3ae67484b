/*
 * Declares the ColumnType categories, a view model contract whose ExecuteTableQuery returns a
 * DataTable paired with a string, and an internal delegate that passes only a sender.
 */
using Dashboard_Application.DataConnection.DataProvider.DataAccess;
using DashboardApplication.DataConnection.OdbcAnsiSql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using DashboardApplication.Modules;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using log4net;
using Npgsql;

namespace DashboardApplication.DataConnection.ViewModel
{
  public enum ColumnType
  {
    Numeric,
    String,
    DateTime,
    Boolean,
    /// <summary>
    /// None is listed last, so a zero-initialized ColumnType is Numeric, not None.
    /// </summary>
    None
  }

  public interface IDataDesignViewModel
  {
    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
    Tuple<DataTable, string> ExecuteTableQuery(List<SchemaInfo> populate, List<FilterColumn> filterColumn, string generatedQueryText, string tempConnectionString, object queryHelper);
  }

  internal delegate void NotifyJsonTableSchemaRemoved(object sender);
}
