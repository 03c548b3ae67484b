/*
 * Supplies the data-connection wizard with three services: a grouped list of connection types for
 * its source picker, schema discovery for a chosen provider, and a check that a connection can be
 * reached, with failures reported to the user. GenerateDataSourceComboBoxItems builds the picker
 * list and keeps the resulting view in a property so the wizard can bind to it.
 * PopulateSchemaInformation stores the caller's waiting box, picks a schema helper by provider
 * type, and for the helper that raises progress events it sends each event to the UI dispatcher to
 * change the waiting box text. IsConnectionExists tries a real open, logon, workbook load or parse
 * depending on the provider, logs and shows any exception, and returns false on failure and true
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using DashboardApplication.DataConnection.ViewModel;
using Microsoft.WindowsAzure.Storage;
using Microsoft.AnalysisServices.Core;
using Npgsql;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Salesforce;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
using Syncfusion.ThriftHive.Base;
using Syncfusion.XlsIO;
using SqliteSchemaInfoHelper = Syncfusion.Dashboard.Base.Data.Helpers.SqliteSchemaInfoHelper;
using System.Data.SqlClient;
using Syncfusion.Dashboard.Base.Engine;
using DashboardApplication.Localization;
using DashboardApplication.CustomControls;
using DashboardApplication.CustomControls.AlertWindows;
using System.Collections;

namespace DashboardApplication.DataConnection.DataProvider
{
    /// <summary>
    /// IsConnectionExists is implemented explicitly, so it can only be called through an
    /// IDataServiceProvider reference, while the other public members are reachable on the class
    /// itself.
    /// </summary>
    class WizardDataProvider : IDataServiceProvider
    {
        #region Private Properties

        /// <summary>
        /// Waiting box whose text the progress handlers change; it is overwritten by each
        /// PopulateSchemaInformation call, so the handlers always write to the box passed in most
        /// recently.
        /// </summary>
        private AlertBox WaitingBox { set; get; }
        #endregion Private Properties

        #region Public Properties
        /// <summary>
        /// Holds the view built by GenerateDataSourceComboBoxItems; each call replaces it with a
        /// new view over a new list.
        /// </summary>
        public ListCollectionView DataSourceComboItemsCollectionView { get; set; }
        /// <summary>
        /// Builds every connection type the wizard offers, each paired with a localized category,
        /// and wraps them in a view grouped on Category. No sort is applied, so within a group
        /// items keep the order they are added here, and groups follow the order in which each
        /// category first appears: File, Database, ODBC, Azure, then Other.
        /// </summary>
        public ListCollectionView GenerateDataSourceComboBoxItems()
        {
            List<DataSourceComboItem> collection = new List<DataSourceComboItem>();
            // File sources: Excel, CSV, JSON and plain text.
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesExcel,
                Category = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeCategoryFile
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesCsv,
                Category = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeCategoryFile
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesJson,
                Category = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeCategoryFile
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesTextFile,
                Category = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeCategoryFile
            });
            // Database sources share the database header text as their category.
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesSql,
                Category = ResourceWrapper.DataConnectionHeaderTextDatabase
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesSsas,
                Category = ResourceWrapper.DataConnectionHeaderTextDatabase
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesPostgreSql,
                Category = ResourceWrapper.DataConnectionHeaderTextDatabase
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesSqLite,
                Category = ResourceWrapper.DataConnectionHeaderTextDatabase
            });
            // ODBC sources, ending with a catch-all entry for other database systems reached
            // through ODBC.
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesODBCSQL,
                Category = ResourceWrapper.DataConnectionHeaderTextODBC
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesODBCMySQL,
                Category = ResourceWrapper.DataConnectionHeaderTextODBC
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesODBCOracle,
                Category = ResourceWrapper.DataConnectionHeaderTextODBC
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesODBCHive,
                Category = ResourceWrapper.DataConnectionHeaderTextODBC
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesODBCMsAccess,
                Category = ResourceWrapper.DataConnectionHeaderTextODBC
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesODBCOthers,
                Category = ResourceWrapper.DataConnectionHeaderTextODBC
            });
            // The Azure category holds only the table storage entry.
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesAzureTableStorageConnection,
                Category = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeCategoryAzure
            });
            // The Other category holds Salesforce, Spark, the web data connector and Hive, so Hive
            // appears both here and under ODBC with different names.
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesSalesForce,
                Category = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeCategoryOther
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesSpark,
                Category = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeCategoryOther
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesWebDataConnector,
                Category = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeCategoryOther
            });
            collection.Add(new DataSourceComboItem
            {
                Name = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeValuesHive,
                Category = ResourceWrapper.DataConnectionDataSourceWizardConnectionTypeCategoryOther
            });

            // The view is stored in the property before grouping is added, so the property and the
            // return value are the same instance and both carry the grouping.
            DataSourceComboItemsCollectionView = new ListCollectionView(collection);

            if (DataSourceComboItemsCollectionView.GroupDescriptions != null)
            {
                // The group description names the Category property by string, so renaming that
                // property on DataSourceComboItem needs the same change here.
                DataSourceComboItemsCollectionView.GroupDescriptions
                    .Add(new PropertyGroupDescription("Category"));
            }
            return DataSourceComboItemsCollectionView;
        }

        /// <summary>
        /// Returns the schema list built by the helper matching the provider type, or an empty list
        /// for provider types without a case here, such as Excel or Ssas. The waiting box is stored
        /// first because the progress handlers read it while PopulateSchemas runs.
        /// </summary>
        public List<SchemaInfo> PopulateSchemaInformation(string conString, ConnectionProviderType connectionProviderTypeType, OdbcDbmsType odbcDbmsServerType, bool isConnectionStatusInfoEnabled, CurrentUser user,AlertBox WaitingBox )
        {
            this.WaitingBox = WaitingBox;
            List<SchemaInfo> connectionSchemaInfo = new List<SchemaInfo>();
            switch (connectionProviderTypeType)
            {
                // These five providers share one helper that raises a progress event per stage;
                // the handlers are attached before PopulateSchemas so every stage can change the
                // waiting box text. The helper is disposed on leaving the using block, after
                // ListOfSchema has been read.
                case ConnectionProviderType.Hive:
                case ConnectionProviderType.SqlServer:
                case ConnectionProviderType.OdbcSql:
                case ConnectionProviderType.SalesForce:
                case ConnectionProviderType.PostgreSql:
                    using (SchemaInfoHelper schemaInfoHelper = new SchemaInfoHelper(conString, connectionProviderTypeType, odbcDbmsServerType, true, user))
                    {
                        schemaInfoHelper.SchemaInfoFetching += SchemaInfoHelperSchemaInfoFetching;
                        schemaInfoHelper.TablesColumnsInfoFetching += SchemaInfoHelperTablesColumnsInfoFetching;
                        schemaInfoHelper.ViewsColumnsInfoFetching += SchemaInfoHelperViewsColumnsInfoFetching;
                        schemaInfoHelper.TableKeysInfoFetching += SchemaInfoHelperTableKeysInfoFetching;
                        schemaInfoHelper.PopulateSchemas();
                        connectionSchemaInfo = schemaInfoHelper.ListOfSchema;
                    }
                    break;
                // The ODBC ANSI SQL helper is built and populated with no handlers attached here,
                // so the waiting box text is not changed by this branch.
                case ConnectionProviderType.OdbcAnsiSql:
                    OdbcAnsiSqlHelper odbcAnsiSqlHelper = new OdbcAnsiSqlHelper(conString, true, user);
                    odbcAnsiSqlHelper.PopulateSchema();
                    connectionSchemaInfo = odbcAnsiSqlHelper.ListOfSchema;
                    break;
                // The SQLite helper likewise fills its list with no progress handlers attached.
                case ConnectionProviderType.Sqlite:
                    SqliteSchemaInfoHelper sqLiteSchemaInfoHelper = new SqliteSchemaInfoHelper(conString, true, user);
                    sqLiteSchemaInfoHelper.PopulateSchema();
                    connectionSchemaInfo = sqLiteSchemaInfoHelper.ListOfSchema;
                    break;
                // The Azure helper is read straight from ListOfSchema with no separate populate
                // call, then disposed by the using block.
                case ConnectionProviderType.AzureTableStorage:
                    using (AzureTableStorageHelper azureTableStorageHelper = new AzureTableStorageHelper(conString))
                    {
                        connectionSchemaInfo = azureTableStorageHelper.ListOfSchema;
                    }
                    break;

            }

            return connectionSchemaInfo;
        }

        /// <summary>
        /// Each progress handler may be raised off the UI thread, so it goes through the
        /// application dispatcher; Invoke is synchronous, so the helper waits until the text has
        /// been set, and Background priority lets pending input and rendering run first.
        /// </summary>
        private void SchemaInfoHelperTableKeysInfoFetching(object sender, EventArgs e)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                WaitingBox.WaitingText = ResourceWrapper.ConnectionStatusServerFetchPrimaryAndForeignKeyInfo;
            }));
        }

        /// <summary>
        /// Stage message shown while views and their columns are fetched.
        /// </summary>
        private void SchemaInfoHelperViewsColumnsInfoFetching(object sender, EventArgs e)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                WaitingBox.WaitingText = ResourceWrapper.ConnectionStatusServerFetchViewsAndItsColumn;
            }));
        }

        /// <summary>
        /// Stage message shown while tables and their columns are fetched.
        /// </summary>
        private void SchemaInfoHelperTablesColumnsInfoFetching(object sender, EventArgs e)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                WaitingBox.WaitingText = ResourceWrapper.ConnectionStatusServerFetchTableAndItsColumn;
            }));
        }

        /// <summary>
        /// Stage message shown while the schema list itself is fetched, the first stage the helper
        /// reports.
        /// </summary>
        private void SchemaInfoHelperSchemaInfoFetching(object sender, EventArgs e)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                WaitingBox.WaitingText = ResourceWrapper.ConnectionStatusServerFetchSchemaInfo;
            }));
        }
        #endregion Public Properties
        /// <summary>
        /// Tests a connection by provider type and returns false as soon as a check throws, after
        /// the exception is logged and shown. Success, and any provider type with no case here,
        /// reaches the final return true. Most messages go through the alert service passed in, but
        /// the Hive server hint uses the static AlertBox and the Azure error uses a static helper
        /// on the wizard view model.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        bool IDataServiceProvider.IsConnectionExists(string connectionString, ConnectionProviderType connectionType, IAlertBoxService iAlertBoxService, string filePath)
        {
				switch (connectionType)
            {
                case ConnectionProviderType.SqlServer:
                 // The connection is opened and closed at once; the finally block disposes it
                 // whether the open succeeded or threw, after the catch has shown its message.
                 SqlConnection sqlConnFirst = new SqlConnection(connectionString);
                    try
                    {
                        sqlConnFirst.Open();
                        sqlConnFirst.Close();
                    }
                 #pragma warning disable CA1031 // DoNotCatchGeneralExceptionTypes     
                    catch (Exception sqlEx)
                    {
                        ExceptionLog.WriteExceptionLog(sqlEx);
                        // One particular HResult gets the localized server-name message in an
                        // OK/Cancel box; any other error shows the exception's own text.
                        if (sqlEx.HResult == -2146232060)
                        {
                            iAlertBoxService.Show(ResourceWrapper.SqlServerNameError,
                                ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel,
                                MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        }
                        else
                            iAlertBoxService.Show(sqlEx.Message, MessageBoxButton.OK, MessageBoxImage.Error,MessageBoxResult.None, MessageBoxOptions.None);
                         
                        return false;
                    }
                    #pragma warning restore CA1031 // DoNotCatchGeneralExceptionTypes
                finally
                    {
                        if (sqlConnFirst!=null)
                            sqlConnFirst.Dispose();
                    }
                    break;
                case ConnectionProviderType.PostgreSql:
                    // PostgreSQL follows the same pattern as SQL Server: open, close, the same
                    // HResult check in the catch and disposal in finally.
                    NpgsqlConnection npQConn = new NpgsqlConnection(connectionString);
                    try
                    {
                        npQConn.Open();
                        npQConn.Close();
                    }
                 #pragma warning disable CA1031 // DoNotCatchGeneralExceptionTypes                    
                    catch (Exception pqException)
                    {
                        ExceptionLog.WriteExceptionLog(pqException);
                        if (pqException.HResult == -2146232060)
                        {
                            iAlertBoxService.Show(ResourceWrapper.SqlServerNameError,
                                ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel,
                                MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        }
                        else
                            iAlertBoxService.Show(pqException.Message,MessageBoxButton.OK, MessageBoxImage.Error,MessageBoxResult.None,MessageBoxOptions.None );
                        return false;
                    }
                    #pragma warning restore CA1031 // DoNotCatchGeneralExceptionTypes
                finally
                    {
                        if (npQConn!=null)
                            npQConn.Dispose();
                    }
                    break;
                case ConnectionProviderType.Hive:
                    // The Hive string is comma separated: element 0 is passed as is, elements 1
                    // and 2 are parsed as integers with the invariant culture, and element 2
                    // selects HiveServer1 when it is 0 and HiveServer2 for any other number. For
                    // example "h,10000,2,x,u,p" gives HiveServer2 with u and p passed as the last
                    // two arguments; element 3 is not read here.
                    string[] hiveCheck = connectionString.Split(',');
                 #pragma warning disable CA1031 // DoNotCatchGeneralExceptionTypes
                    try
                    {
                        HqlConnection hqlConn;
                        // With six or more parts the longer constructor takes elements 4 and 5;
                        // with fewer, only the first three are used, and a string with fewer than
                        // three parts or a non-numeric element 1 or 2 throws into the catch below.
                        if (hiveCheck.Length >= 6)
                        {
                            hqlConn = new HqlConnection(hiveCheck[0],
                                Convert.ToInt32(hiveCheck[1], CultureInfo.InvariantCulture),
                                Convert.ToInt32(hiveCheck[2], CultureInfo.InvariantCulture) == 0
                                    ? HiveServer.HiveServer1
                                    : HiveServer.HiveServer2, hiveCheck[4], hiveCheck[5]);
                        }
                        else
                        {
                            hqlConn = new HqlConnection(hiveCheck[0],
                                Convert.ToInt32(hiveCheck[1], CultureInfo.InvariantCulture),
                                Convert.ToInt32(hiveCheck[2], CultureInfo.InvariantCulture) == 0
                                    ? HiveServer.HiveServer1
                                    : HiveServer.HiveServer2);
                        }
                        hqlConn.Open();
                        hqlConn.Close();
                    }
                    catch (Exception hiveServerException)
                    {
                        ExceptionLog.WriteExceptionLog(hiveServerException);
                        // This exact message from a HiveServer1 attempt is shown as information
                        // through the static AlertBox, so the user sees the hint to switch to
                        // HiveServer2 rather than an error.
                        if (hiveServerException.Message.Equals("Could not execute the query in HiveServer, try using HiveServer2"))
                        {
                            ExceptionLog.WriteExceptionLog(hiveServerException);
                            string hiveServerMessage = hiveServerException.Message;
					 #pragma warning restore CA1031 // DoNotCatchGeneralExceptionTypes
                            AlertBox.Show(hiveServerMessage, ResourceWrapper.DataConnectionHeaderTextDashboard,
                                MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK,
                                MessageBoxOptions.None);

                        }
                        else
                        {
                            // Other Hive failures show the localized invalid connection string
                            // message for one HResult, and the exception text for anything else.
                            iAlertBoxService.Show(hiveServerException.HResult == -2146233080
                                ? ResourceWrapper.DataConnectionAlertBoxMessageInvalidConnectionString
                                : hiveServerException.Message, MessageBoxButton.OK, MessageBoxImage.Error,
                                MessageBoxResult.None, MessageBoxOptions.None);
                        }
                        return false;
                    }
                    break;
                case ConnectionProviderType.Excel:
                    // Only the first semicolon-separated part of the connection string is used,
                    // and only for its extension; the workbook actually opened is the one at
                    // filePath.
                    string[] sqlConnectionArray = connectionString.Split(';');
                    string dataBaseExtension = Path.GetExtension(sqlConnectionArray[0]);
                 #pragma warning disable CA1031 // DoNotCatchGeneralExceptionTypes
                    try
                    {
                        if (dataBaseExtension != null)
                        {
                            ExcelEngine excelEngine = new ExcelEngine();
                            IApplication application = excelEngine.Excel;
                            // Loading the workbook is the whole test; any failure to open it lands
                            // in the catch below.
                            application.Workbooks.Open(filePath);
                        }
                    }
                    catch (Exception accessConnEx)
                    {
                        ExceptionLog.WriteExceptionLog(accessConnEx);
                        // For one HResult the message is rebuilt by ExcelExceptions: a missing
                        // workbook stream gets a coded alert with a detail text and the exception,
                        // and any other message is shown with a hint to install the Access
                        // database engine.
                        if (accessConnEx.HResult == -2146233079)
                        {
                            string message = ExcelExceptions.GetExceptionMessage(accessConnEx);
                            if (message == ResourceWrapper.ExcelExceptionsNoWorkStreamMessage)
                            {
                                iAlertBoxService.Show("DD010", ResourceWrapper.ExcelExceptionsNoWorkStreamMessage,
                                    ResourceWrapper.ExcelExceptionsNoWorkStreamDetail, accessConnEx, MessageBoxImage.Error);
                            }
                            else
                            {
                                iAlertBoxService.Show(message +
                                    ResourceWrapper.AlertBoxInstallMicrosoftAccessDatabaseEngine,
                                    ResourceWrapper.AlertBoxError, MessageBoxButton.OKCancel, MessageBoxResult.OK,
                                    MessageBoxImage.Information, MessageBoxOptions.None);
                            }
                        }
                        else
                            iAlertBoxService.Show(accessConnEx.Message, MessageBoxButton.OK, MessageBoxImage.Error,
                                MessageBoxResult.None, MessageBoxOptions.None);

                        return false;
                    }
                    #pragma warning restore CA1031 // DoNotCatchGeneralExceptionTypes
					break;
                case ConnectionProviderType.OdbcSql:
                    // ODBC failures are split in two: an OdbcException gets its own combined
                    // message, while any other exception is handled like the SQL Server case; the
                    // connection is disposed in finally either way.
                    OdbcConnection odbcSqlConn = new OdbcConnection(connectionString);
                    try
                    {
                        odbcSqlConn.Open();
                        odbcSqlConn.Close();
                    }
                    catch (OdbcException odbcSqlEx)
                    {
                        var message = string.Empty;
                        var errors = new List<string>();
                        // The Where filter reads the errors list while the loop fills it, which
                        // works because the query is evaluated one item at a time; for three
                        // errors with states A, A and B, the message holds two lines, the first A
                        // message and then the B message.
                        foreach (OdbcError item in ((IEnumerable)odbcSqlEx.Errors).Cast<OdbcError>().Where(item => !errors.Contains(item.SQLState)))
                        {
                            errors.Add(item.SQLState);
                            message += item.Message + "\r\n";
                        }
                      #pragma warning disable CA1031 // DoNotCatchGeneralExceptionTypes
                        ExceptionLog.WriteExceptionLog(odbcSqlEx);
                        iAlertBoxService.Show(message, ResourceWrapper.AlertBoxError, MessageBoxButton.OKCancel,
                            MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        return false;
                    }
                    catch (Exception odbcSqlexception)
                    {
                        ExceptionLog.WriteExceptionLog(odbcSqlexception);
                        if (odbcSqlexception.HResult == -2146232060)
                        {
                            iAlertBoxService.Show(ResourceWrapper.SqlServerNameError,
                                ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel,
                                MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        }
                        else
                            iAlertBoxService.Show(odbcSqlexception.Message, MessageBoxButton.OK, MessageBoxImage.Error,
                                MessageBoxResult.None, MessageBoxOptions.None);
                        return false;
                    }
                    #pragma warning restore CA1031 // DoNotCatchGeneralExceptionTypes
                finally
                    {
                        if (odbcSqlConn!=null)
                            odbcSqlConn.Dispose();
                    }
                    break;
                case ConnectionProviderType.SalesForce:
                 #pragma warning disable CA1031 // DoNotCatchGeneralExceptionTypes    
                    try
                    {
                        // The Salesforce check is a SOAP logon with the comma-split connection
                        // string; the logon result is not kept, only whether it threw.
                        SalesForceCommonFunctions.GetSoapSalesForceLogOn(connectionString.Split(','));
                    }
                    catch (Exception exForce)
                    {
                        ExceptionLog.WriteExceptionLog(exForce);
                        if (exForce.HResult == -2146232060)
                        {
                            iAlertBoxService.Show(ResourceWrapper.SqlServerNameError,
                                ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel,
                                MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        }
                        else
                            iAlertBoxService.Show(exForce.Message, MessageBoxButton.OK, MessageBoxImage.Error,
                                MessageBoxResult.None, MessageBoxOptions.None);
                        return false;
                    }
                #pragma warning restore CA1031 // DoNotCatchGeneralExceptionTypes
				break;
                case ConnectionProviderType.AzureTableStorage:
                 #pragma warning disable CA1031 // DoNotCatchGeneralExceptionTypes   
                    try
                    {
                        // The Azure check only parses the string into a storage account and does
                        // not contact the service.
                        CloudStorageAccount.Parse(connectionString);
                    }
                    catch (Exception exForce)
                    {
                        // The same message as the wizard's test and connect pick (the icons
                        // Information and Asterisk are one value).
                        DataSourceWizardViewModel.ShowAzureConnectionStringError(connectionString, exForce);
                        return false;
                    }
                #pragma warning restore CA1031 // DoNotCatchGeneralExceptionTypes
				break;
                case ConnectionProviderType.Ssas:
                 #pragma warning disable CA1031 // DoNotCatchGeneralExceptionTypes    
                    try
                    {
                        // SSAS is checked by connecting an Analysis Services Server with the
                        // connection string; any exception shows its message in an error box.
                        Server ssasConn = new Microsoft.AnalysisServices.Server();
                        ssasConn.Connect(connectionString);
                    }
                    catch (Exception ex)
                    {
                        iAlertBoxService.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK,
                            MessageBoxOptions.None);
                        return false;
                    }
                    #pragma warning restore CA1031 // DoNotCatchGeneralExceptionTypes
				break;
            }
            // Reached after every successful check and for provider types with no case here.
            return true;
        }
    }
}
