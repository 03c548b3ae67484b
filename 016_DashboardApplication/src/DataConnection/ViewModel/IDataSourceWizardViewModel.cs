using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace DashboardApplication.DataConnection.ViewModel
{
  /// <summary>
  /// This interface cointains all the methods defined in DataSourceWizardViewModel
  /// </summary>
  public interface IDataSourceWizardViewModel
  {
    /// <summary>
    /// Populate Combobox.
    /// </summary>
    void GetComboBoxItems();

    /// <summary>
    /// Check connection exists already.
    /// </summary>
    /// <param name="connectionString">Connection String.</param>
    bool CheckConnectionExists(string connectionString);

    /// <summary>
    /// Populates the SchemaInfoCollection
    /// </summary>
    /// <param name="connectionString">String to connect.</param>
    /// <param name="connectionType">Type of Connection.</param>
    /// <param name="odbcDbmsServerType">ODBC DBMS Server Type.</param>
    /// <param name="user">User represents currently logged-in user</param>
    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
    List<SchemaInfo> PopulateSchemaInfoCollection(string connectionString, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsServerType, bool isConnectionStatusInfoEnabled, CurrentUser user);
  }
}
