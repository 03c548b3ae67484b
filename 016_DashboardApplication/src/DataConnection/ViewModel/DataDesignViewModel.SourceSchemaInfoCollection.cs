/*
 * Rebuilds the "Tables" or "Views" branch of a schema tree node for the current data source,
 * picking a branch from ConnectionType and, for ODBC, from OdbcDbmsServerType. Each database
 * branch replaces the shared SchemaProvider property, queries the source for a DataTable of table
 * or view rows, regenerates k's children from it, sorts them by Caption, and then attaches column
 * nodes to each child. The SSAS branch queries nothing and only marks matching nodes as expanded.
 * The returned node is the first entry of schemaInfoCollection for the Hive, MySQL, Oracle and
 * ODBC Hive branches, and null for all others.
 */
#region using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows;

using DashboardApplication.Commands;
using DashboardApplication.ViewModel;
using log4net;
using Microsoft.AnalysisServices;
using Npgsql;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Serialization.HelperClasses;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.ThriftHive;
using Syncfusion.ThriftHive.Base;
using Action = System.Action;
using Table = Syncfusion.Dashboard.Base.Serialization.Table;
using NodeType = Syncfusion.Dashboard.Base.Serialization.NodeType;

#endregion

namespace DashboardApplication.DataConnection.ViewModel
{
 public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
 {  
    /// <summary>
    /// Works on k in place and hands back only knode; k.ColumnName decides whether table or view
    /// rows are fetched, and any other ColumnName leaves k's children untouched. tableInfo.Header
    /// is passed to every query helper and column lookup, while i is read only by the MySQL and
    /// Oracle branches.
    /// </summary>
    private SchemaInfo GenerateSourceSchemaInfoCollection(List<SchemaInfo> schemaInfoCollection, List<SchemaInfo> selectedItems,
                        SchemaInfo k, List<string> tableNames, Table tableInfo, List<string> viewNames, SchemaInfo i)
    {
       // Stays null unless a branch assigns it, so callers of the SQL Server, PostgreSQL, SSAS and
       // ODBC SQL Server paths always receive null.
       SchemaInfo knode = null;
       // Set before any branch runs, so it is true for every connection type except SSAS, even
       // when the later branch makes no change to k.
       k.IsPartiallyGenerated = ConnectionType != ConnectionProviderType.SSAS;
       //Table schema generation for SQL connection
       if (ConnectionType == ConnectionProviderType.SqlServer)
       {
          // Created here but never opened in this method; it is only passed to
          // ClientDataProvider.GetSchemaTable, which does its own work with it.
          DbConnection connection = new SqlConnection(ConnectionString);
          // Assigned to the class property, not a local, so the provider built for this call
          // replaces any earlier one and is what the column lookups below use.
          SchemaProvider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);
          //  Sql server table schema generation
          if (k.ColumnName == "Tables")
          {
             // With no table names the block is skipped and k keeps whatever children it already
             // had, rather than being cleared.
             if (tableNames.Count > 0)
             {
                   // SqlQueryHelper.GetTable builds the query text from tableInfo.Header, and the
                   // resulting rows are the source for the new child nodes.
                   var table = ClientDataProvider.GetSchemaTable(SqlQueryHelper.GetTable(tableInfo.Header), connection);
                   table.TableName = "Tables";
                   // Clearing first means GenerateTableInfo rebuilds the list from scratch;
                   // without it, a second expansion would add duplicate table nodes beside the old
                   // ones.
                   k.SchemaInfoCollection.Clear();
                   SchemaInfo.GenerateTableInfo(table, k, NodeType.Tables, ConnectionType, OdbcDbmsServerType, selectedItems);
                    // OrderBy returns a new list that replaces the property's reference and uses
                    // the default string comparer, so captions "Sales" and "Archive" come out as
                    // "Archive", "Sales". Nodes with equal captions keep their generated order
                    // because OrderBy is stable.
                    k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                    // Runs one column query for each child, so a branch with 40 tables makes 40
                    // GetTableColumns calls on the same SchemaProvider.
                    k.SchemaInfoCollection.ForEach(schemaInfo =>
                    {
                        // The first argument is the caption two levels above the child; a child
                        // with no parent or grandparent throws a NullReferenceException here.
                        var dataTableColumns =SchemaProvider.GetTableColumns(schemaInfo.Parent.Parent.Caption, tableInfo.Header);
                        dataTableColumns.TableName = "Table Columns";
                        // Column nodes are generated under the individual child table node, not
                        // under k, so they sit one level deeper in the tree.
                        SchemaInfo.GenerateTableColumnInfo(dataTableColumns, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);
                    });
                
             }
          }
          else if (k.ColumnName == "Views")
          {
             // Sql server views schema generation
             if (viewNames.Count > 0)
             {
                   // Same flow as the Tables block, but the query comes from
                   // SqlQueryHelper.GetViewsTable and the nodes are typed NodeType.Views.
                   var table = ClientDataProvider.GetSchemaTable(SqlQueryHelper.GetViewsTable(tableInfo.Header), connection);
                   table.TableName = "Views";
                   k.SchemaInfoCollection.Clear();
                   SchemaInfo.GenerateTableInfo(table, k, NodeType.Views, ConnectionType, OdbcDbmsServerType, selectedItems);
                    k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                    k.SchemaInfoCollection.ForEach(schemaInfo =>
                    {
                        // Views use GetViewColumns instead of GetTableColumns, with the same
                        // caption-two-levels-up argument and the same null requirement.
                        var dataTableColumn = SchemaProvider.GetViewColumns(schemaInfo.Parent.Parent.Caption, tableInfo.Header);
                        dataTableColumn.TableName = "Table Columns";
                        SchemaInfo.GenerateTableColumnInfo(dataTableColumn, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);
                    });
             }
          }
       }
       else if (ConnectionType == ConnectionProviderType.SSAS)
       {
          // Only children whose ExtractKey equals tableInfo.ExtractKey are touched; if none match,
          // neither k nor any child is marked expanded.
          k.SchemaInfoCollection.Where(tempObjectSchema => tempObjectSchema.ExtractKey == tableInfo.ExtractKey).ForEach(tempObjectSchema =>
          {
             // Repeated for each match, which is harmless, but it means k is expanded only when at
             // least one child matched.
             k.IsExpanded = true;
             tempObjectSchema.IsExpanded = true;
          });
       }
       else if (ConnectionType == ConnectionProviderType.PostgreSql)
       {
          // The PostgreSQL branch mirrors SQL Server but uses an NpgsqlConnection and
          // PostgreSqlQueryHelper to build the queries.
          DbConnection connection = new NpgsqlConnection(ConnectionString);
          SchemaProvider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);
          //  PostgreSql table schema generation
          if (k.ColumnName == "Tables")
          {
             if (tableNames.Count > 0)
             {
                // The Header-specific PostgreSQL table query feeds the same Clear, generate and
                // sort sequence used for SQL Server.
                var table = ClientDataProvider.GetSchemaTable(PostgreSqlQueryHelper.GetTable(tableInfo.Header), connection);
                table.TableName = "Tables";
                k.SchemaInfoCollection.Clear();
                SchemaInfo.GenerateTableInfo(table, k, NodeType.Tables, ConnectionType, OdbcDbmsServerType, selectedItems);
                k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                k.SchemaInfoCollection.ForEach(schemaInfo =>
                {
                   var dataTableColumns = SchemaProvider.GetTableColumns(schemaInfo.Parent.Parent.Caption, tableInfo.Header);
                   dataTableColumns.TableName = "Table Columns";
                   SchemaInfo.GenerateTableColumnInfo(dataTableColumns, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);
                });
             }
          }
          else if (k.ColumnName == "Views")
          {
             // PostgreSql views schema generation
             if (viewNames.Count > 0)
             {
                // Unlike the table query, GetViewQuery takes no argument, so the view rows
                // returned do not depend on tableInfo.Header.
                var table = ClientDataProvider.GetSchemaTable(PostgreSqlQueryHelper.GetViewQuery(), connection);
                table.TableName = "Views";
                k.SchemaInfoCollection.Clear();
                SchemaInfo.GenerateTableInfo(table, k, NodeType.Views, ConnectionType, OdbcDbmsServerType, selectedItems);
                k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                k.SchemaInfoCollection.ForEach(schemaInfo =>
                {
                   // Column lookups for PostgreSQL views still pass tableInfo.Header, alongside
                   // the grandparent caption of each view node.
                   var dataTableColumn = SchemaProvider.GetViewColumns(schemaInfo.Parent.Parent.Caption, tableInfo.Header);
                   dataTableColumn.TableName = "Table Columns";
                   SchemaInfo.GenerateTableColumnInfo(dataTableColumn, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);
                });
             }
          }
       }
       else if (ConnectionType == ConnectionProviderType.Hive)
       {
          // Data generation for hive connection
          knode = schemaInfoCollection[0];
          // The connection string is read as comma-separated fields; fewer than three fields
          // throws IndexOutOfRangeException, and a non-numeric second or third field throws
          // FormatException.
          var hiewConnection = ConnectionString.Split(',');
          HqlConnection hiveConnection;
          // At six or more fields the fifth and sixth are passed as extra constructor arguments;
          // with three to five fields the shorter constructor is used. For example "srv,10000,1"
          // yields the short form with HiveServer2.
          if (hiewConnection.Length >= 6)
          {
             // A third field of exactly 0 selects HiveServer1, and every other integer selects
             // HiveServer2; both numbers are parsed with the invariant culture so the result does
             // not depend on the machine's locale.
             hiveConnection = new HqlConnection(hiewConnection[0], Convert.ToInt32(hiewConnection[1], CultureInfo.InvariantCulture), Convert.ToInt32(hiewConnection[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2, hiewConnection[4], hiewConnection[5]);
          }
          else
          {
             hiveConnection = new HqlConnection(hiewConnection[0], Convert.ToInt32(hiewConnection[1], CultureInfo.InvariantCulture), Convert.ToInt32(hiewConnection[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2);
          }
          // The provider is built from the full, unsplit connection string, not from the parsed
          // fields.
          SchemaProvider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);
          if (k.ColumnName == "Tables")
          {
             if (tableNames.Count > 0)
             {
                // The query comes from HiveQueryHelper.TableQuery using the whole connection
                // string, and the result is used directly as a DataTable.
                var table = ClientDataProvider.GetHiveSchemasAsync(HiveQueryHelper.TableQuery(ConnectionString), hiveConnection);
                table.TableName = "Tables";
                k.SchemaInfoCollection.Clear();
                SchemaInfo.GenerateTableInfo(table, k, NodeType.Tables, ConnectionType, OdbcDbmsServerType, selectedItems);
                k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                k.SchemaInfoCollection.ForEach(schemaInfo =>
                {
                   var dataTableColumns = SchemaProvider.GetTableColumns(schemaInfo.Parent.Parent.Caption, tableInfo.Header);
                   dataTableColumns.TableName = "Table Columns";
                   SchemaInfo.GenerateTableColumnInfo(dataTableColumns, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);
                });
             }
          }
          else if (k.ColumnName == "Views")
          {
             // Hive Schema generation for Views node
             if (viewNames.Count > 0)
             {
                // Both the Views node and the Tables node use the same TableQuery text; only the
                // TableName label and the NodeType.Views tag differ.
                var table = ClientDataProvider.GetHiveSchemasAsync(HiveQueryHelper.TableQuery(ConnectionString), hiveConnection);
                table.TableName = "Views";
                k.SchemaInfoCollection.Clear();
                SchemaInfo.GenerateTableInfo(table, k, NodeType.Views, ConnectionType, OdbcDbmsServerType, selectedItems);
                k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                k.SchemaInfoCollection.ForEach(schemaInfo =>
                {
                   // Column nodes for each view come from GetViewColumns, looked up by the
                   // grandparent caption and tableInfo.Header.
                   var dataTableColumn = SchemaProvider.GetViewColumns(schemaInfo.Parent.Parent.Caption, tableInfo.Header);
                   dataTableColumn.TableName = "Table Columns";
                   SchemaInfo.GenerateTableColumnInfo(dataTableColumn, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);
                });
             }
          }
       }
       // sql server odbc connection schema generation for Tables node
       else if (ConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.SqlServer)
       {
          // odbc sql server connection schema generation
          DbConnection connection = new OdbcConnection(ConnectionString);
          // The ODBC SQL Server branch reuses SqlQueryHelper over an OdbcConnection, so its
          // queries match the native SQL Server branch.
          SchemaProvider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);
          if (k.ColumnName == "Tables")
          {
             if (tableNames.Count > 0)
             {
                // Same Header-based table query as the native SQL Server path, run through the
                // ODBC connection instead.
                var table = ClientDataProvider.GetSchemaTable(SqlQueryHelper.GetTable(tableInfo.Header), connection);
                table.TableName = "Tables";
                k.SchemaInfoCollection.Clear();
                SchemaInfo.GenerateTableInfo(table, k, NodeType.Tables, ConnectionType, OdbcDbmsServerType, selectedItems);
                k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                k.SchemaInfoCollection.ForEach(schemaInfo =>
                {
                   var dataTableColumns = SchemaProvider.GetTableColumns(schemaInfo.Parent.Parent.Caption, tableInfo.Header);
                   dataTableColumns.TableName = "Table Columns";
                   SchemaInfo.GenerateTableColumnInfo(dataTableColumns, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);
                });
             }
          }
          else if (k.ColumnName == "Views")
          {
             // Odbc sql server views schema generation
             if (viewNames.Count > 0)
             {
                // View rows come from SqlQueryHelper.GetViewsTable, just as in the native SQL
                // Server branch.
                var table = ClientDataProvider.GetSchemaTable(SqlQueryHelper.GetViewsTable(tableInfo.Header), connection);
                table.TableName = "Views";
                k.SchemaInfoCollection.Clear();
                SchemaInfo.GenerateTableInfo(table, k, NodeType.Views, ConnectionType, OdbcDbmsServerType, selectedItems);
                k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                k.SchemaInfoCollection.ForEach(schemaInfo =>
                {
                   var dataTableColumn = SchemaProvider.GetViewColumns(schemaInfo.Parent.Parent.Caption, tableInfo.Header);
                   dataTableColumn.TableName = "Table Columns";
                   SchemaInfo.GenerateTableColumnInfo(dataTableColumn, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);
                });
             }
          }
       }
       // mysql connection schema generation for Tables node
       else if (ConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.MySql)
       {
          // mysql connection schmea generation
          knode = schemaInfoCollection[0];
          // Here knode is set before any query runs, so an empty schemaInfoCollection throws
          // ArgumentOutOfRangeException even when k needs no rebuild.
          DbConnection connection = new OdbcConnection(ConnectionString);
          SchemaProvider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);
          if (k.ColumnName == "Tables")
          {
             if (tableNames.Count > 0)
             {
                // MySqlQueryHelper.GetSelectedTable builds a MySQL-specific query for the selected
                // tables from tableInfo.Header.
                var table = ClientDataProvider.GetSchemaTable(MySqlQueryHelper.GetSelectedTable(tableInfo.Header),
                   connection);
                table.TableName = "Tables";
                k.SchemaInfoCollection.Clear();
                SchemaInfo.GenerateTableInfo(table, k, NodeType.Tables, ConnectionType, OdbcDbmsServerType, selectedItems);
                k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                // Columns are fetched once, keyed by i.ColumnName, and that single DataTable is
                // shared by every child, unlike the per-child lookups in the other branches.
                var datatablecolumns = SchemaProvider.GetTableColumns(i.ColumnName, tableInfo.Header);
                k.SchemaInfoCollection.ForEach(schemaInfo =>
                {
                   // Setting the name on each pass writes the same value to the shared table every
                   // time, so the result is the same as setting it once.
                   datatablecolumns.TableName = "Table Columns";
                   // Every table node receives column nodes generated from the same DataTable, so
                   // the column set depends on i and Header, not on the individual child.
                   SchemaInfo.GenerateTableColumnInfo(datatablecolumns, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);

                });
             }
          }
          else if (k.ColumnName == "Views")
          {
             // mysql views schmea generation
             if (viewNames.Count > 0)
             {
                // MySqlQueryHelper.GetSelectedViewTable supplies the view query, again based on
                // tableInfo.Header.
                var table = ClientDataProvider.GetSchemaTable(MySqlQueryHelper.GetSelectedViewTable(tableInfo.Header),
                   connection);
                table.TableName = "Views";
                k.SchemaInfoCollection.Clear();
                SchemaInfo.GenerateTableInfo(table, k, NodeType.Views, ConnectionType, OdbcDbmsServerType, selectedItems);
                k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                // As with tables, one view-column lookup keyed by i.ColumnName serves every view
                // node below.
                var datatablecolumns = SchemaProvider.GetViewColumns(i.ColumnName, tableInfo.Header);
                k.SchemaInfoCollection.ForEach(schemaInfo =>
                {
                   datatablecolumns.TableName = "Table Columns";
                   SchemaInfo.GenerateTableColumnInfo(datatablecolumns, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);
                });
             }
          }
       }
       // oracle connection schema generation for Tables node
       else if (ConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.Oracle)
       {
          // Oracle table schema generation
          knode = schemaInfoCollection[0];
          // Oracle follows the MySQL pattern: knode is taken from schemaInfoCollection first, then
          // an OdbcConnection is created for the queries.
          DbConnection connection = new OdbcConnection(ConnectionString);
          SchemaProvider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);

          if (k.ColumnName == "Tables")
          {
             if (tableNames.Count > 0)
             {
                // OracleQueryHelper.GetSelectedTable provides the Oracle-specific table query
                // built from tableInfo.Header.
                var table = ClientDataProvider.GetSchemaTable(OracleQueryHelper.GetSelectedTable(tableInfo.Header),
                   connection);
                table.TableName = "Tables";
                k.SchemaInfoCollection.Clear();
                SchemaInfo.GenerateTableInfo(table, k, NodeType.Tables, ConnectionType, OdbcDbmsServerType, selectedItems);
                k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                // One column DataTable, keyed by i.ColumnName, is reused for every Oracle table
                // node.
                var datatablecolumns = SchemaProvider.GetTableColumns(i.ColumnName, tableInfo.Header);
                k.SchemaInfoCollection.ForEach(schemaInfo =>
                {
                   datatablecolumns.TableName = "Table Columns";
                   SchemaInfo.GenerateTableColumnInfo(datatablecolumns, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);

                });
             }
          }
          else if (k.ColumnName == "Views")
          {
             // Oracle views schema generation
             if (viewNames.Count > 0)
             {
                // OracleQueryHelper.GetSelectedViewTable provides the view query from
                // tableInfo.Header.
                var table = ClientDataProvider.GetSchemaTable(OracleQueryHelper.GetSelectedViewTable(tableInfo.Header),
                   connection);
                table.TableName = "Views";
                k.SchemaInfoCollection.Clear();
                SchemaInfo.GenerateTableInfo(table, k, NodeType.Views, ConnectionType, OdbcDbmsServerType, selectedItems);
                k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                // The same single-lookup sharing applies to Oracle views.
                var datatablecolumns = SchemaProvider.GetViewColumns(i.ColumnName, tableInfo.Header);
                k.SchemaInfoCollection.ForEach(schemaInfo =>
                {
                   datatablecolumns.TableName = "Table Columns";
                   SchemaInfo.GenerateTableColumnInfo(datatablecolumns, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);
                });
             }
          }
       }
       else if (ConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.Hive)
       {
          // Hive connection schema generation
          knode = schemaInfoCollection[0];
          // Parses the connection string with the same comma-field rules as the native Hive
          // branch, including the fifth and sixth fields at six or more entries.
          var hiewConnection = ConnectionString.Split(',');
          HqlConnection hiveConnection;
          if (hiewConnection.Length >= 6)
          {
             hiveConnection = new HqlConnection(hiewConnection[0], Convert.ToInt32(hiewConnection[1], CultureInfo.InvariantCulture), Convert.ToInt32(hiewConnection[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2, hiewConnection[4], hiewConnection[5]);
          }
          else
          {
             hiveConnection = new HqlConnection(hiewConnection[0], Convert.ToInt32(hiewConnection[1], CultureInfo.InvariantCulture), Convert.ToInt32(hiewConnection[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2);
          }
          // The provider gets the raw connection string and OdbcDbmsServerType, which here is
          // Hive.
          SchemaProvider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);
          // As in the other branches, k.ColumnName decides which list gets rebuilt, and the
          // results go into k.
          if (k.ColumnName == "Tables")
          {
             if (tableNames.Count > 0)
             {
                // Runs the same TableQuery as the native Hive path; the column lookups below are
                // made per child using the grandparent caption.
                var table = ClientDataProvider.GetHiveSchemasAsync(HiveQueryHelper.TableQuery(ConnectionString), hiveConnection);
                table.TableName = "Tables";
                k.SchemaInfoCollection.Clear();
                SchemaInfo.GenerateTableInfo(table, k, NodeType.Tables, ConnectionType, OdbcDbmsServerType, selectedItems);
                k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                k.SchemaInfoCollection.ForEach(schemaInfo =>
                {
                   var dataTableColumns = SchemaProvider.GetTableColumns(schemaInfo.Parent.Parent.Caption, tableInfo.Header);
                   dataTableColumns.TableName = "Table Columns";
                   SchemaInfo.GenerateTableColumnInfo(dataTableColumns, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);
                });
             }
          }
          else if (k.ColumnName == "Views")
          {
             // Hive connection schme generation for Views node
             if (viewNames.Count > 0)
             {
                // Views use the identical TableQuery text, so the view list is built from the same
                // rows as the table list.
                var table = ClientDataProvider.GetHiveSchemasAsync(HiveQueryHelper.TableQuery(ConnectionString),
                   hiveConnection);
                table.TableName = "Views";
                k.SchemaInfoCollection.Clear();
                SchemaInfo.GenerateTableInfo(table, k, NodeType.Views, ConnectionType, OdbcDbmsServerType, selectedItems);
                k.SchemaInfoCollection = k.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                k.SchemaInfoCollection.ForEach(schemaInfo =>
                {
                   // View columns are looked up per child node, using the grandparent caption and
                   // tableInfo.Header.
                   var dataTableColumns = SchemaProvider.GetViewColumns(schemaInfo.Parent.Parent.Caption, tableInfo.Header);
                   dataTableColumns.TableName = "Table Columns";
                   SchemaInfo.GenerateTableColumnInfo(dataTableColumns, schemaInfo, NodeType.TableColumn, ConnectionType, OdbcDbmsServerType, selectedItems);
                });
             }
          }
       }

       // Callers must handle null here, since only four of the branches assign knode.
       return knode;
    }
   }
}
