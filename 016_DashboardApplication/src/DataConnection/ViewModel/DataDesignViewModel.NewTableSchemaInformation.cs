/*
 * Rebuilds the schema tree of a data source after it is reconnected to a new connection. For a
 * stored procedure on SQL Server (direct or through ODBC), it fills parameter defaults, has the
 * relational engine run the procedure into a temporary table, and reads that table's column layout
 * with a zero-row query. It then turns those columns into a one-table tree. For tables and views,
 * GetNewTableSchemaInformation works on copies of the new schema tree. Database providers get
 * their tables loaded and paired with the old ones by position; file and web providers first copy
 * wizard settings into the old connection parameters. A static helper picks tables by name from a
 * schema, group and table hierarchy.
 */
#pragma warning disable
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.ViewModel;
using DashboardApplication.Localization;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using Npgsql;
using System.Windows.Input;
using System.Windows.Threading;
using Syncfusion.ThriftHive.Base;
using System.Net.NetworkInformation;
using DashboardApplication.CustomControls;
using System.ServiceModel;
using System.Data;
using System.ComponentModel;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Data.RestApi;
using ConnectionParameters = Syncfusion.Dashboard.Base.Data.ConnectionParameters;

namespace DashboardApplication.DataConnection.ViewModel
{
    using DashboardApplication.Helpers;
    using Npgsql;
    using Syncfusion.Dashboard.Base.Serialization;
    using System.Net.Cache;
    using NodeType = Syncfusion.Dashboard.Base.Serialization.NodeType;
    using System.Data.Odbc;
    using System.Diagnostics.CodeAnalysis;
    using Windows = System.Windows;

    #region DataDesign View Model

    /// <summary>
    /// DataDesign View Model
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Method
        /// <summary>
        /// This method gets schema info collection for reconnected stored procedure
        /// </summary>
        /// <param name="oldDatasource">old data source</param>
        /// <param name="newConnectionString">new connection string</param>
        /// <param name="newConnectionType">new connection type</param>
        /// <param name="newOdbcDbmsType">new odbcdbms type</param>
        /// <param name="relationalDataEngine">relational data engine</param>
        /// <returns>return schema info collection</returns>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        List<SchemaInfo> GetSchemaInfoCollectionForReconnectedStoredProcedure(DataSource oldDatasource, string newConnectionString, ConnectionProviderType newConnectionType, OdbcDbmsType newOdbcDbmsType, RelationalEngine relationalDataEngine)
        {
            // The format gives 17 digits down to the millisecond, so calls made in different
            // milliseconds get different table names. In SQL Server the leading # marks a local
            // temporary table, and the brackets quote the whole name.
            string time = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
            this.TemporaryTableName = "[#SyncfusionDashboardStoredProcTempTable" + time + "]";

            // The engine gets the same bracketed name, so the table it builds and the SELECT below
            // refer to one table.
            relationalDataEngine.TemporaryTableName = this.TemporaryTableName;
            // An invariant locale keeps the table's string comparisons independent of the user's
            // culture.
            DataTable schemaTable = new DataTable()
            {
                Locale = CultureInfo.InvariantCulture
            };
            List<SchemaInfo> schemaCollections = new List<SchemaInfo>();
            DataTable defaultParameterCollection = new DataTable();
            // Every old parameter is given the same four-entry list of type choices.
            // Dashboard-bound parameters select index 1, the StoredProcedureParameterTypeValue
            // entry.
            foreach (QueryParameters param in oldDatasource.ConnectionProperties.QueryParameters)
            {
                param.ParameterType = new ObservableCollection<string>() { ResourceWrapper.NullValueFormatCustom, ResourceWrapper.StoredProcedureParameterTypeValue, ResourceWrapper.ImageToolBarModeDefault, ResourceWrapper.NullValueFormatNull };
                if (param.IsDashboardParameter)
                    param.SelectedParameterIndex = 1;
            }
            // Starts empty and is handed to both SetStoredProcedure calls next to the data
            // source's current parameters.
            ObservableCollection<QueryParameters> oldParameters = new ObservableCollection<QueryParameters>();
            List<string> nameList = new List<string>();
            List<string> valueList = new List<string>();
            // Each row holds a parameter name in column 0 and its default text in column 1. A null
            // or empty table leaves both lists empty.
            defaultParameterCollection = this.SchemaProvider.GetSPDefaultParameter(oldDatasource.ConnectionProperties.StoredProcedureCaption);
            if (defaultParameterCollection != null && defaultParameterCollection.Rows.Count > 0)
                foreach (DataRow row in defaultParameterCollection.Rows)
                {
                    nameList.Add(row.ItemArray[0].ToString());
                    // Single quotes are trimmed from both ends of every value, and the last row is
                    // also trimmed of CR and LF. For example, "'abc'\r\n" in the last row becomes
                    // abc, while "'abc'" in any row becomes abc.
                    valueList.Add(defaultParameterCollection.Rows.IndexOf(row) == defaultParameterCollection.Rows.Count - 1 ? row.ItemArray[1].ToString().Trim(new char[] { '\'', '\r', '\n' }) : row.ItemArray[1].ToString().Trim('\''));
                }
            // Defaults are applied only when no old parameter is already marked as default and the
            // procedure reported at least one. Each entry of Parameters then takes the value at
            // its name's first index in nameList, or an empty string with IsDefaultValue false
            // when its name is absent.
            if (oldDatasource.ConnectionProperties.QueryParameters.All(i => !i.IsDefaultValue) && nameList != null && nameList.Count > 0)
            {
                foreach (var paramInfo in Parameters)
                {
                    paramInfo.IsDefaultValue = nameList != null && nameList.Count > 0 && nameList.Any(i => i == paramInfo.Name);
                    paramInfo.DefaultValue = nameList != null && nameList.Count > 0 && nameList.Any(i => i == paramInfo.Name) ? valueList[nameList.IndexOf(paramInfo.Name)] : string.Empty;
                }
            }

            // Only these two provider combinations open a new connection here. For any other type,
            // DbConnection keeps whatever it already held, and that value is passed to the engine.
            if (newConnectionType == ConnectionProviderType.SQLServer)
            {
                DbConnection = new SqlConnection(newConnectionString);
                DbConnection.Open();
            }
            else if (newConnectionType == ConnectionProviderType.Odbc && newOdbcDbmsType == OdbcDbmsType.SQLServer)
            {
                DbConnection = new OdbcConnection(newConnectionString);
                DbConnection.Open();
            }
            // The engine gets the connection before SetStoredProcedure runs, and that call
            // receives the same timestamp used in TemporaryTableName.
            relationalDataEngine.DatabaseConnection = DbConnection;
            relationalDataEngine.SetStoredProcedure(oldDatasource.ConnectionProperties.QueryParameters, oldParameters, oldDatasource.ConnectionProperties.StoredProcedureName, time, newConnectionString, newConnectionType, newOdbcDbmsType, DbConnection, oldDatasource.ConnectionProperties.DashboardParameters);
            // The condition 0=1 matches no rows, so Fill only creates the columns with their names
            // and .NET types, which is all the schema needs.
            string queryString = "SELECT * FROM [#SyncfusionDashboardStoredProcTempTable" + time + "]where 0=1";
            try
            {
                // The adapter is picked by the same test as the connection above, so the as-cast
                // matches the connection that was opened.
                if (newConnectionType == ConnectionProviderType.SQLServer)
                    using (SqlDataAdapter da = new SqlDataAdapter(queryString, DbConnection as SqlConnection))
                    {
                        da.Fill(schemaTable);
                    }
                else if (newConnectionType == ConnectionProviderType.Odbc && newOdbcDbmsType == OdbcDbmsType.SQLServer)
                    using (OdbcDataAdapter da = new OdbcDataAdapter(queryString, DbConnection as OdbcConnection))
                    {
                        da.Fill(schemaTable);
                    }

                // Reached only if Fill succeeded. The returned list then holds the single
                // procedure node with its columns.
                schemaCollections = this.GenerateSchemaInfoCollectionFromDataTable(oldDatasource, schemaTable, this.TemporaryTableName);

            }
            catch (Exception ex)
            {
                // On failure the message is shown with a retry option. OK runs SetStoredProcedure
                // again with the same arguments, and Cancel writes the exception to the log. In
                // both branches the method returns the empty list created above.
                AlertBox.IsRetry = true;
                if (AlertBox.Show(ex.Message, MessageBoxButton.OKCancel, MessageBoxImage.Error) == MessageBoxResult.OK)
                {
                    relationalDataEngine.SetStoredProcedure(oldDatasource.ConnectionProperties.QueryParameters, oldParameters, oldDatasource.ConnectionProperties.StoredProcedureName, time, newConnectionString, newConnectionType, newOdbcDbmsType, DbConnection, oldDatasource.ConnectionProperties.DashboardParameters);
                }
                else
                    ExceptionLog.WriteExceptionLog(ex);
            }
            return schemaCollections;

        }

        /// <summary>
        /// This method gets schema informations from data table.
        /// </summary>
        /// <param name="oldDatasource">data source</param>
        /// <param name="tableColumnInfo">data table</param>
        /// <param name="temporaryTableName">temporary table name</param>
        /// <returns>return schema info collection</returns>
        List<SchemaInfo> GenerateSchemaInfoCollectionFromDataTable(DataSource oldDatasource, DataTable tableColumnInfo, string temporaryTableName)
        {
            string providerName = string.Empty;
            // Strips one pair of enclosing brackets, so "[#T123]" becomes "#T123". A name without
            // both brackets leaves providerName empty.
            if (temporaryTableName.StartsWith("[", StringComparison.Ordinal) && temporaryTableName.EndsWith("]", StringComparison.Ordinal))
            {
                providerName = temporaryTableName.Substring(1, temporaryTableName.Length - 2);
            }

            List<SchemaInfo> schemaCollections = new List<SchemaInfo>();
            // Creates one top node. Its caption is the engine's StoredProcedureCaption, or, when
            // that is null, the last dot-separated part of StoredProcedureName with brackets
            // trimmed: "[dbo].[GetSales]" gives GetSales. Key keeps the bracketed temp name, while
            // ColumnName and UniqueColumnName use the unbracketed one.
            schemaCollections.Add(new SchemaInfo
            {
                Caption = DataEngine.StoredProcedureCaption != null ? DataEngine.StoredProcedureCaption : DataEngine.StoredProcedureName.Split(new char[] { '.' }).Last().TrimStart(new char[] { '[' }).TrimEnd(new char[] { ']' }),
                ColumnName = providerName.ToString(CultureInfo.CurrentCulture),
                UniqueColumnName = providerName.ToString(CultureInfo.CurrentCulture),
                Key = temporaryTableName,
                Parent = SetParentSchemaInfo(),
                IsSelected = true,
                DataSourceName = oldDatasource.Name
            });

            // The list holds only the node added above, so each column of the filled table becomes
            // one child of it.
            schemaCollections.ForEach(schemaCollection =>
            {
                foreach (DataColumn dataRow in tableColumnInfo.Columns)
                {
                    // The column's CLR type name, for example Int32, is stored as ActualDataType.
                    // The name returned by ManagedType.GetManagedType fills both DataType and
                    // DefaultDataType.
                    schemaCollection.SchemaInfoCollection.Add(new SchemaInfo
                    {
                        ColumnName = dataRow.ColumnName,
                        Caption = dataRow.ColumnName,
                        Parent = schemaCollection,
                        UniqueColumnName = dataRow.ColumnName,
                        TreeNodeType = Syncfusion.Dashboard.Base.Serialization.NodeType.Column,
                        ActualDataType = dataRow.DataType.Name,
                        DataType = ManagedType.GetManagedType(dataRow.DataType.Name).Name,
                        DefaultDataType = ManagedType.GetManagedType(dataRow.DataType.Name).Name,
                        Key = this.GetCodeViewKeyGeneration(dataRow.ColumnName)
                    });
                }
            });
            return schemaCollections;
        }

        /// <summary>
        /// This method gets new table schema information.
        /// </summary>
        /// <param name="oldDatasource">data source</param>
        /// <param name="newConnectionType">new connection type</param>
        /// <param name="isReconnectedWithExtractMode">checks whether is reconnected with extract mode</param>
        /// <param name="newConnectionString">new connection string</param>
        /// <param name="newSelectedDbmsType">new selected DBMS type</param>
        /// <param name="schemaCollections">schema info collections</param>
        /// <returns>return schema info collection from new datasource</returns>
        public List<SchemaInfo> GetNewTableSchemaInformation(DataSource oldDatasource, ConnectionProviderType newConnectionType, bool isReconnectedWithExtractMode, string newConnectionString, OdbcDbmsType newSelectedDbmsType, List<SchemaInfo> schemaCollections)
        {
            var dataProvider = new ClientDataProvider();
            SchemaInfo schema = new SchemaInfo();
            List<string> tableNames = new List<string>();
            string tempSelectedSchema = string.Empty;
            DataTable datatable = new DataTable();
            DataTable datatablecolumns = new DataTable();
            List<SchemaInfo> newSchemaCollections = new List<SchemaInfo>();
            // The work is done on ShallowCopy results of the caller's entries, so the caller's
            // list itself is not added to or reordered.
            schemaCollections.ForEach(schemaCollection => newSchemaCollections.Add(schemaCollection.ShallowCopy()));
            List<SchemaInfo> newSchemaInfoCollections = new List<SchemaInfo>();
            // CSV, XML, DrillJDBC, JSON, ElasticSearch and File providers take the else branch.
            // Every other provider is treated as a database whose tables and views are loaded
            // below.
            if (newConnectionType != ConnectionProviderType.CSVFile && newConnectionType != ConnectionProviderType.XMLFile
                && newConnectionType != ConnectionProviderType.DrillJDBC && newConnectionType != ConnectionProviderType.JsonFile && newConnectionType != ConnectionProviderType.ElasticSearch && newConnectionType != ConnectionProviderType.File)
            {
                // Snowflake skips the default-child update but still goes through the table and
                // view loading.
                if (newConnectionType != ConnectionProviderType.Snowflake)
                    UpdateSchemaDefaultChildforReconnect(newSchemaCollections, newConnectionType, newSelectedDbmsType);
                // Fills both lists from the new connection. The following call then maps each old
                // tree node's type onto the new tree, passing false as its third argument.
                this.LoadReconnectedTablesAndViews(oldDatasource, newConnectionType, newConnectionString, newSelectedDbmsType, newSchemaCollections, newSchemaInfoCollections);
                oldDatasource.TreeViewSchemaInfo.ForEach(old => ChangeTreeNodeTypeToOldNodeType(old, newSchemaCollections, false));
                // A server's schemas themselves are no tables: their tables were added above.
                newSchemaCollections.Where(newSchemaCollection => newSchemaCollection.TreeNodeType != Syncfusion.Dashboard.Base.Serialization.NodeType.ParentNode).ToList().ForEach(newSchemaCollection =>
                {
                    // Each kept entry is added as a copy whose child list is rebuilt to hold the
                    // same child nodes as the source entry.
                    SchemaInfo tablecopy = newSchemaCollection.ShallowCopy();
                    tablecopy.SchemaInfoCollection.Clear();
                    tablecopy.SchemaInfoCollection.AddRange(newSchemaCollection.SchemaInfoCollection);
                    newSchemaInfoCollections.Add(tablecopy);
                });
                // New and old tables are paired by position only when their counts match. For
                // example, old [Orders, Customers] against new [Orders, Clients] sends index 1
                // through UpdateUniqueColumnNames, which also gets the entries collected so far.
                // With unequal counts, the list is returned as built.
                if (newSchemaInfoCollections.Count == oldDatasource.TreeViewSchemaInfo.Count)
                {
                    List<SchemaInfo> tempSchemaInfoCollections = new List<SchemaInfo>();
                    for (int i = 0; i < oldDatasource.TreeViewSchemaInfo.Count; i++)
                    {
                        if (newSchemaInfoCollections[i].Caption != oldDatasource.TreeViewSchemaInfo[i].Caption)
                        {
                            tempSchemaInfoCollections.Add(UpdateUniqueColumnNames(newSchemaInfoCollections[i], tempSchemaInfoCollections, newConnectionType, newSelectedDbmsType, newConnectionString));
                        }
                        else
                        {
                            tempSchemaInfoCollections.Add(newSchemaInfoCollections[i]);
                        }
                    }
                    // The contents are replaced in place, so the list keeps its identity and the
                    // order of the old tables.
                    newSchemaInfoCollections.Clear();
                    newSchemaInfoCollections.AddRange(tempSchemaInfoCollections);
                }
            }
            else
            {
                // For DrillJDBC, the web connector settings from the wizard overwrite the old data
                // source's connection parameters one by one, including authentication, OAuth and
                // request settings.
                if (newConnectionType == ConnectionProviderType.DrillJDBC)
                {
                    oldDatasource.ConnectionProperties.ConnectionParameters.Url = this.DataSourceWizardViewModel.WebDataConnectorViewModel.Rest;
                    oldDatasource.ConnectionProperties.ConnectionParameters.UserName = this.DataSourceWizardViewModel.WebDataConnectorViewModel.UserName;
                    oldDatasource.ConnectionProperties.ConnectionParameters.Password = this.DataSourceWizardViewModel.WebDataConnectorViewModel.Password;
                    oldDatasource.ConnectionProperties.ConnectionParameters.AzureAccessKey = this.DataSourceWizardViewModel.WebDataConnectorViewModel.AzureAccessKey;
                    oldDatasource.ConnectionProperties.ConnectionParameters.AuthenticationType = this.DataSourceWizardViewModel.WebDataConnectorViewModel.AuthenticationType;
                    oldDatasource.ConnectionProperties.ConnectionParameters.AccessToken = WebDataConnectorViewModel.AccessToken;
                    oldDatasource.ConnectionProperties.ConnectionParameters.RefreshToken = WebDataConnectorViewModel.RefreshToken;
                    oldDatasource.ConnectionProperties.ConnectionParameters.WebResourcesTypes = this.DataSourceWizardViewModel.WebDataConnectorViewModel.WebResourceType;
                    oldDatasource.ConnectionProperties.ConnectionParameters.ScreenName = WebDataConnectorViewModel.ScreenName;
                    oldDatasource.ConnectionProperties.ConnectionParameters.ClientID = this.DataSourceWizardViewModel.WebDataConnectorViewModel.ClientID;
                    oldDatasource.ConnectionProperties.ConnectionParameters.ClientSecret = this.DataSourceWizardViewModel.WebDataConnectorViewModel.ClientSecret;
                    oldDatasource.ConnectionProperties.ConnectionParameters.OAuthRedirectURL = this.DataSourceWizardViewModel.WebDataConnectorViewModel.OAuthRedirectURL;
                    oldDatasource.ConnectionProperties.ConnectionParameters.IsRegisteredApp = this.DataSourceWizardViewModel.WebDataConnectorViewModel.IsExistingApp;
                    oldDatasource.ConnectionProperties.ConnectionParameters.IsChecked = this.DataSourceWizardViewModel.WebDataConnectorViewModel.IsChecked;
                    oldDatasource.ConnectionProperties.ConnectionParameters.TokenName = this.DataSourceWizardViewModel.WebDataConnectorViewModel.TokenName;
                    oldDatasource.ConnectionProperties.ConnectionParameters.IsAccessToken = this.DataSourceWizardViewModel.WebDataConnectorViewModel.IsAccessToken;
                    oldDatasource.ConnectionProperties.ConnectionParameters.GrantType = this.DataSourceWizardViewModel.WebDataConnectorViewModel.GrantType;
                    oldDatasource.ConnectionProperties.ConnectionParameters.AuthorizationUrl = this.DataSourceWizardViewModel.WebDataConnectorViewModel.AuthorizationUrl;
                    oldDatasource.ConnectionProperties.ConnectionParameters.AccessTokenUrl = this.DataSourceWizardViewModel.WebDataConnectorViewModel.AccessTokenUrl;
                    oldDatasource.ConnectionProperties.ConnectionParameters.OAuthUserName = this.DataSourceWizardViewModel.WebDataConnectorViewModel.OAuthUserName;
                    oldDatasource.ConnectionProperties.ConnectionParameters.RawValue = this.DataSourceWizardViewModel.WebDataConnectorViewModel.RawValue;
                    oldDatasource.ConnectionProperties.ConnectionParameters.IsParameterQuery = this.DataSourceWizardViewModel.WebDataConnectorViewModel.IsParameterQuery;
                    oldDatasource.ConnectionProperties.ConnectionParameters.RequestType = DataSourceWizardViewModel.WebDataConnectorViewModel.RequestType;
                    oldDatasource.ConnectionProperties.ConnectionParameters.AcceptType = DataSourceWizardViewModel.WebDataConnectorViewModel.AcceptType;
                    // Evaluated after Url and the other fields are assigned, because it reads the
                    // connection parameters together with the main window's dynamic query
                    // parameters.
                    oldDatasource.ConnectionProperties.ConnectionParameters.IsParameterized = WebDataConnectorViewModel.IsParameterizedURL(oldDatasource.ConnectionProperties.ConnectionParameters, this.mainWindow.ViewModel.DynamicQueryParameters);

                    // Both lists are emptied before being refilled, so entries from the old
                    // connection do not remain next to the new ones.
                    oldDatasource.ConnectionProperties.ConnectionParameters.Headers.Clear();
                    oldDatasource.ConnectionProperties.ConnectionParameters.ParametersQueryList.Clear();

                    if (this.DataSourceWizardViewModel.WebDataConnectorViewModel.ParameterQueryList != null && this.DataSourceWizardViewModel.WebDataConnectorViewModel.ParameterQueryList.Count > 0)
                    {
                        foreach (var param in this.DataSourceWizardViewModel.WebDataConnectorViewModel.ParameterQueryList)
                        {
                            // Clones are stored, so later edits in the wizard do not change the
                            // data source's parameter list.
                            oldDatasource.ConnectionProperties.ConnectionParameters.ParametersQueryList.Add(param.Clone());
                        }
                    }

                    if (this.DataSourceWizardViewModel.WebDataConnectorViewModel.Headers != null && this.DataSourceWizardViewModel.WebDataConnectorViewModel.Headers.Count > 0)
                    {
                        foreach (var param in this.DataSourceWizardViewModel.WebDataConnectorViewModel.Headers)
                        {
                            oldDatasource.ConnectionProperties.ConnectionParameters.Headers.Add(param.Clone());
                        }
                    }
                }
                else if (newConnectionType == ConnectionProviderType.CSVFile)
                {
                    // For CSV files, only the separator is carried over from the file wizard.
                    oldDatasource.ConnectionProperties.ConnectionParameters.Separator = this.DataSourceWizardViewModel.FileViewModel.Model.Separator;
                }
                // Node types are mapped back here with the default argument; the file's tables
                // stand at the top of its schema, and those named as the old tables (in their
                // order) are the reconnected schema.
                oldDatasource.TreeViewSchemaInfo.ForEach(old => ChangeTreeNodeTypeToOldNodeType(old, newSchemaCollections));
                // Old headers are de-duplicated in their first-seen order, and each name pulls
                // every new top-level table with that ColumnName. Old [A, B, A] with new tables A
                // and B yields [A, B]. A name with no match adds nothing, and a name with two
                // matches adds both.
                newSchemaInfoCollections.AddRange(oldDatasource.TreeViewSchemaInfo.Select(old => old.Header).Distinct().SelectMany(name => newSchemaCollections.Where(table => table.ColumnName == name)));
            }

            // Applies to ODBC whichever branch ran above, so the DSN flag follows the wizard's
            // current choice.
            if (newConnectionType == ConnectionProviderType.Odbc)
            {
                oldDatasource.ConnectionProperties.ConnectionParameters.IsDnsConnection = this.DataSourceWizardViewModel.OdbcViewModel.IsDnsConnection;
            }

            // In extract mode on Snowflake, each resulting table's key information is updated by
            // the ODBC ANSI SQL routine before return.
            if (newConnectionType == ConnectionProviderType.Snowflake && isReconnectedWithExtractMode)
            {
                newSchemaInfoCollections.ForEach(table =>
                {
                    MainWindowViewModel.UpdateSchemaKeyInformationForOdbcAnsiSql(table);
                });
            }
            return newSchemaInfoCollections;

        }
       
        /// <summary>
        /// This method gets schema informations from multiple schemas
        /// </summary>
        /// <param name="newSchemaCollections">new schema info collections</param>
        /// <param name="tableNames">table names</param>
        /// <param name="schema">schema</param>
        /// <param name="columnName">column name</param>
        /// <returns>return schema info collection</returns>
        public static List<SchemaInfo> GetSchemaInfoCollectionFromMultipleSchemas(List<SchemaInfo> newSchemaCollections, List<string> tableNames, string schema, string columnName)
        {
            // For each requested name, this walks the entries whose ColumnName equals schema, then
            // their children named columnName, then the grandchildren named name. Results are
            // appended in the order of tableNames, and a name with no match adds nothing.
            List<SchemaInfo> schemaInfo = new List<SchemaInfo>();
            List<SchemaInfo> newSchemaInfoCollections = new List<SchemaInfo>();
            foreach (var name in tableNames)
            {
                schemaInfo = (from schemaInfo1 in newSchemaCollections.Where(info => info.ColumnName == schema)
                              from tableView in schemaInfo1.SchemaInfoCollection
                              where tableView.ColumnName == columnName
                              from table in tableView.SchemaInfoCollection
                              where table.ColumnName == name
                              select table).ToList();
                newSchemaInfoCollections.AddRange(schemaInfo);
                // AddRange has already copied the references into the result, so clearing this
                // per-name list does not remove them.
                schemaInfo.Clear();
            }
            return newSchemaInfoCollections;
        }


        #endregion
    }
}
        #endregion
#pragma warning restore
