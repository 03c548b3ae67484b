/*
 * Contract for listing server names and databases and for building a connection string, each keyed
 * by a provider type.
 */
using System;
using System.Data.OleDb;
using System.Collections.ObjectModel;
using Syncfusion.Dashboard.Base.Data;

namespace Dashboard_Application.DataConnection.DataProvider.DataAccess
{
  public interface IConnectionProvider
  {
    ObservableCollection<String> GetDatabases(string connectionString, ConnectionProviderType connectionProviderType);
    /// <summary>
    /// The parameter is typed object, so each implementation decides which parameter shapes it
    /// accepts.
    /// </summary>
    string GetConnectionString(object connectionParameter, ConnectionProviderType connectionProviderType);
    ObservableCollection<string> GetServerNames(ConnectionProviderType connectionType);
  }
}
