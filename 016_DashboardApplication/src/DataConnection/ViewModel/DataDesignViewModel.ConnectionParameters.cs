/*
 * Rebuilds the data design view model's connection state from the data source wizard and from a
 * serialized connection. SetConnectionParameters either reuses stored parameters for an existing
 * named source or builds a new ConnectionParameters object from the wizard's active provider view
 * model. SerializedConnectionChanged copies connection and engine details from the event and
 * resets the designer. It then takes one of two paths. Table mode deserializes and reorders the
 * saved table tree. Query mode opens a connection, runs the engine's query, and builds a single
 * schema node from the result columns, calling SetConnectionParameters(false) along the way.
 */
#pragma warning disable 1591
namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using CustomControls.AlertWindows;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// Represents the data design view model.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region PublicMethod
        /// <summary>
        /// Method to set connection parameters depend on connection type..
        /// </summary>
        /// <param name="fromNewConnection"></param>
        internal void SetConnectionParameters(bool fromNewConnection)
        {
            // All four conditions must hold to reuse the parameters stored for this source: a name
            // is set, edit mode is off, the wizard's RdbDictionary has that name, and the call is
            // not for a new connection. For example, with DataSourceName "Sales" in the
            // dictionary, EnableEditConnection false and fromNewConnection false, the stored
            // parameters are used; if any condition fails, control falls to the switch.
            if (!string.IsNullOrEmpty(this.DataSourceName) && !this.EnableEditConnection && DataSourceWizardViewModel.RdbDictionary.ContainsKey(this.DataSourceName) && !fromNewConnection)
            {
                this.ConnectionParameters = DataSourceWizardViewModel.RdbDictionary[this.DataSourceName].ConnectionParameters;
                // Returning here keeps the wizard's provider forms from overwriting the stored
                // parameters.
                return;
            }
            // Each case replaces ConnectionParameters with an object filled only from the active
            // provider's view model. Properties a case does not set keep whatever the
            // ConnectionParameters constructor gives them. A connection type with no case leaves
            // ConnectionParameters unchanged.
            switch (this.DataSourceWizardViewModel.ConnectionType)
            {
                // File sources carry both local and cloud location data. FileType is the one value
                // read from the view model's DataProvider rather than from its Model.
                case ConnectionProviderType.File:
                    this.ConnectionParameters = new ConnectionParameters
                    {
                        FilePath = this.DataSourceWizardViewModel.FileViewModel.Model.FilePath,
                        Password = this.DataSourceWizardViewModel.FileViewModel.Model.Password,
                        Separator = this.DataSourceWizardViewModel.FileViewModel.Model.Separator,
                        IsLocal = this.DataSourceWizardViewModel.FileViewModel.Model.IsLocal,
                        IsCloud = this.DataSourceWizardViewModel.FileViewModel.Model.IsCloud,
                        CloudType = this.DataSourceWizardViewModel.FileViewModel.Model.CloudType,
                        CloudLink = this.DataSourceWizardViewModel.FileViewModel.Model.CloudLink,
                        ServerFileName = this.DataSourceWizardViewModel.FileViewModel.Model.ServerFileName,
                        ServerFileExtension = this.DataSourceWizardViewModel.FileViewModel.Model.ServerFileExtension,
                        ServerName = this.DataSourceWizardViewModel.FileViewModel.Model.ServerName,
                        UserName = this.DataSourceWizardViewModel.FileViewModel.Model.UserName,
                        ItemId = this.DataSourceWizardViewModel.FileViewModel.Model.ItemId,
                        CloudUserName = this.DataSourceWizardViewModel.FileViewModel.Model.CloudUserName,
                        CloudPassword = this.DataSourceWizardViewModel.FileViewModel.Model.CloudPassword,
                        FileType = this.DataSourceWizardViewModel.FileViewModel.DataProvider.FileType
                    };

                    break;
                // SQLite copies the same location and cloud fields as the file case but has no
                // Separator, UserName or FileType.
                case ConnectionProviderType.Sqlite:
                    this.ConnectionParameters = new ConnectionParameters
                    {
                        FilePath = this.DataSourceWizardViewModel.SqLiteViewModel.Model.FilePath,
                        Password = this.DataSourceWizardViewModel.SqLiteViewModel.Model.Password,
                        IsLocal = this.DataSourceWizardViewModel.SqLiteViewModel.Model.IsLocal,
                        IsCloud = this.DataSourceWizardViewModel.SqLiteViewModel.Model.IsCloud,
                        CloudType = this.DataSourceWizardViewModel.SqLiteViewModel.Model.CloudType,
                        CloudLink = this.DataSourceWizardViewModel.SqLiteViewModel.Model.CloudLink,
                        ServerFileName = this.DataSourceWizardViewModel.SqLiteViewModel.Model.ServerFileName,
                        ServerFileExtension = this.DataSourceWizardViewModel.SqLiteViewModel.Model.ServerFileExtension,
                        ServerName = this.DataSourceWizardViewModel.SqLiteViewModel.Model.ServerName,
                        ItemId = this.DataSourceWizardViewModel.SqLiteViewModel.Model.ItemId,
                        CloudUserName = this.DataSourceWizardViewModel.SqLiteViewModel.Model.CloudUserName,
                        CloudPassword = this.DataSourceWizardViewModel.SqLiteViewModel.Model.CloudPassword
                    };

                    break;
                // SQL Server needs authentication type, database, server and credentials, but no
                // port.
                case ConnectionProviderType.Sql:
                    this.ConnectionParameters = new ConnectionParameters
                   {
                       AuthenticationType = this.DataSourceWizardViewModel.SqlViewModel.Model.AuthenticationType,
                       Database = this.DataSourceWizardViewModel.SqlViewModel.Model.Database,
                       ServerName = this.DataSourceWizardViewModel.SqlViewModel.Model.ServerName,
                       UserName = this.DataSourceWizardViewModel.SqlViewModel.Model.UserName,
                       Password = this.DataSourceWizardViewModel.SqlViewModel.Model.Password
                   };
                    break;
                // For Analysis Services, the model's CubePath is stored in ServerName, so code
                // reading ServerName for this type gets the cube path.
                case ConnectionProviderType.SqlServerAnalysisServices:
                    this.ConnectionParameters = new ConnectionParameters
                    {
                        AuthenticationType = this.DataSourceWizardViewModel.SsasViewModel.Model.AuthenticationType,
                        Database = this.DataSourceWizardViewModel.SsasViewModel.Model.Database,
                        ServerName = this.DataSourceWizardViewModel.SsasViewModel.Model.CubePath,
                        UserName = this.DataSourceWizardViewModel.SsasViewModel.Model.UserName,
                        Password = this.DataSourceWizardViewModel.SsasViewModel.Model.Password
                    };
                    break;
                // PostgreSQL adds PortNumber to the usual database, server and credentials, and
                // sets no AuthenticationType.
                case ConnectionProviderType.PostGreSql:
                    this.ConnectionParameters = new ConnectionParameters
                    {
                        Database = this.DataSourceWizardViewModel.PostgreSqlViewModel.Model.Database,
                        ServerName = this.DataSourceWizardViewModel.PostgreSqlViewModel.Model.ServerName,
                        UserName = this.DataSourceWizardViewModel.PostgreSqlViewModel.Model.UserName,
                        Password = this.DataSourceWizardViewModel.PostgreSqlViewModel.Model.Password,
                        PortNumber = this.DataSourceWizardViewModel.PostgreSqlViewModel.Model.PortNumber
                    };
                    break;
                // Hive takes no user name or password here, only database, server, port and
                // ServerType.
                case ConnectionProviderType.Hive:
                    this.ConnectionParameters = new ConnectionParameters
                    {
                        Database = this.DataSourceWizardViewModel.HiveViewModel.Model.Database,
                        ServerName = this.DataSourceWizardViewModel.HiveViewModel.Model.ServerName,
                        PortNumber = this.DataSourceWizardViewModel.HiveViewModel.Model.PortNumber,
                        ServerType = this.DataSourceWizardViewModel.HiveViewModel.Model.ServerType
                    };
                    break;

                case ConnectionProviderType.Odbc:
                    // ODBC does not build a new object; it assigns the ODBC view model's own
                    // ConnectionDetails instance.
                    this.ConnectionParameters = this.DataSourceWizardViewModel.OdbcViewModel.ConnectionDetails;
                    break;
                case ConnectionProviderType.OdbcAnsiSql:
                    // ANSI SQL ODBC records only the selected driver name.
                    this.ConnectionParameters = new ConnectionParameters { OdbcDriverName = this.DataSourceWizardViewModel.OdbcAnsiSqlViewModel.SelectedDriver };
                    break;
                case ConnectionProviderType.AzureTableStorage:
                    // Azure Table Storage needs only the account name and key.
                    this.ConnectionParameters = new ConnectionParameters
                    {
                        AccountKey = this.DataSourceWizardViewModel.AzureTableStorageViewModel.Model.AccountKey,
                        AccountName = this.DataSourceWizardViewModel.AzureTableStorageViewModel.Model.AccountName
                    };
                    break;
                case ConnectionProviderType.SalesForce:
                    // Salesforce needs the login credentials and the URL.
                    this.ConnectionParameters = new ConnectionParameters
                    {
                        UserName = this.DataSourceWizardViewModel.SalesForceViewModel.Model.UserName,
                        Password = this.DataSourceWizardViewModel.SalesForceViewModel.Model.Password,
                        Url = this.DataSourceWizardViewModel.SalesForceViewModel.Model.Url,
                    };

                    break;
                case ConnectionProviderType.Twitter:
                    // Twitter stores only the user name.
                    this.ConnectionParameters = new ConnectionParameters()
                    {
                        UserName = this.DataSourceWizardViewModel.TwitterViewModel.UserName
                    };
                    break;
                case ConnectionProviderType.WebDataConnector:
                    // The REST URL comes from the Rest property. AccessToken, RefreshToken and
                    // ScreenName are read through WebDataConnectorViewModel directly rather than
                    // through DataSourceWizardViewModel.
                    this.ConnectionParameters = new ConnectionParameters()
                    {
                        Url = DataSourceWizardViewModel.WebDataConnectorViewModel.Rest,
                        AuthenticationType = DataSourceWizardViewModel.WebDataConnectorViewModel.AuthenticationType,
                        WebResourcesTypes = DataSourceWizardViewModel.WebDataConnectorViewModel.WebResourceType,
                        UserName = DataSourceWizardViewModel.WebDataConnectorViewModel.UserName,
                        Password = DataSourceWizardViewModel.WebDataConnectorViewModel.Password,
                        AzureAccessKey = DataSourceWizardViewModel.WebDataConnectorViewModel.AzureAccessKey,
                        AccessToken = WebDataConnectorViewModel.AccessToken,
                        RefreshToken = WebDataConnectorViewModel.RefreshToken,
                        ScreenName = WebDataConnectorViewModel.ScreenName,
                        ClientID = DataSourceWizardViewModel.WebDataConnectorViewModel.ClientID,
                        ClientSecret = DataSourceWizardViewModel.WebDataConnectorViewModel.ClientSecret,
                        TokenName = DataSourceWizardViewModel.WebDataConnectorViewModel.TokenName,
                        OAuthRedirectURL = DataSourceWizardViewModel.WebDataConnectorViewModel.OAuthRedirectURL,
                        IsRegisteredApp = DataSourceWizardViewModel.WebDataConnectorViewModel.IsExistingApp,
                        IsChecked = DataSourceWizardViewModel.WebDataConnectorViewModel.IsChecked,
                        IsAccessToken = DataSourceWizardViewModel.WebDataConnectorViewModel.IsAccessToken,
                        GrantType = DataSourceWizardViewModel.WebDataConnectorViewModel.GrantType,
                        AuthorizationUrl = DataSourceWizardViewModel.WebDataConnectorViewModel.AuthorizationUrl,
                        AccessTokenUrl = DataSourceWizardViewModel.WebDataConnectorViewModel.AccessTokenUrl,
                        OAuthUserName = DataSourceWizardViewModel.WebDataConnectorViewModel.OAuthUserName,
                        OAuthPassword = DataSourceWizardViewModel.WebDataConnectorViewModel.OAuthPassword,
                        RequestType = DataSourceWizardViewModel.WebDataConnectorViewModel.RequestType,
                        IsParameterQuery = DataSourceWizardViewModel.WebDataConnectorViewModel.IsParameterQuery,
                        RawValue = DataSourceWizardViewModel.WebDataConnectorViewModel.RawValue,
                        AcceptType = DataSourceWizardViewModel.WebDataConnectorViewModel.AcceptType,
                    };
                    // Both lists are emptied before filling, so they end up holding only the
                    // entries copied below.
                    this.ConnectionParameters.Headers.Clear();
                    this.ConnectionParameters.ParametersQueryList.Clear();
                    // A null or empty header list leaves Headers empty after the clear.
                    if (DataSourceWizardViewModel.WebDataConnectorViewModel.Headers != null && DataSourceWizardViewModel.WebDataConnectorViewModel.Headers.Count > 0)
                    {
                        foreach (var item in DataSourceWizardViewModel.WebDataConnectorViewModel.Headers)
                        {
                            // Adds the result of Clone rather than the wizard's own header item.
                            this.ConnectionParameters.Headers.Add(item.Clone());
                        }
                    }

                    // Same rule as the headers: null or empty leaves ParametersQueryList empty.
                    if (DataSourceWizardViewModel.WebDataConnectorViewModel.ParameterQueryList != null && DataSourceWizardViewModel.WebDataConnectorViewModel.ParameterQueryList.Count > 0)
                    {
                        foreach (var item in DataSourceWizardViewModel.WebDataConnectorViewModel.ParameterQueryList)
                        {
                            this.ConnectionParameters.ParametersQueryList.Add(item.Clone());
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Method to change data connection details when user changes in data source wizard.
        /// </summary>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void SerializedConnectionChanged(SerializedDataConnectionEventArgs e)
        {
            // Kept aside before any other state changes, so the schema exactly as it arrived in
            // the event stays available.
            this._originalSourceSchema = e.SchemaCollection;

            // The connection string, type, extract flag and ODBC server details are all set before
            // SetConnectionDetails runs.
            this.ConnectionString = e.ConnectionString;
            this.ConnectionType = e.ConnectionType;
            this.IsExtractMode = e.IsExtractMode;
            this.OdbcDbmsServerType = e.OdbcDbmsServerType;
            this.OdbcServerSupportedKeywords = e.OdbcServerSupportedKeywords;
            SetConnectionDetails();

            this.SourceSchemaInformation = e.SchemaCollection;
            this.OriginalSchemaCollection = e.SchemaCollection;
            this.ConnectionOption = e.DataEngine.ConnectionOption;
            // Connects the view model to the engine's existing DatabaseConnection before Reset and
            // the schema rebuild below.
            this.InitializeConnectionProvider(e.DataEngine.DatabaseConnection);
            // Snapshot of the current selection, taken before Reset is called, so DeserializeTable
            // later receives the tables that were selected before this reload.
            List<SchemaInfo> selectedSchemaInfo = new List<SchemaInfo>();
            if (this.SelectedTables != null && this.SelectedTables.Count > 0)
            {
                selectedSchemaInfo.AddRange(this.SelectedTables);
            }
            this.Reset();
            // Uses the event's engine, or else a new RelationalEngine carrying the main window's
            // user.
            this.DataEngine = e.DataEngine ?? new RelationalEngine { User = this.mainWindowViewModel.User };
            this.InitialFilterList = this.DataEngine != null ? this.DataEngine.InitialFilterList : null;
            this.DataSourceName = e.DataSourceName;
            this.DataSourceDescription = e.DataSourceDescription;
            // A new collection is built, and each parameter is copied field by field into a new
            // QueryParameters object, so this view model holds its own parameter objects rather
            // than the engine's.
            this.QueryParameters = new ObservableCollection<QueryParameters>();
            foreach (QueryParameters item in e.DataEngine.Parameters)
            {
                this.QueryParameters.Add(new QueryParameters()
                {
                    DataType = item.DataType,
                    Name = item.Name,
                    MaxLength = item.MaxLength,
                    Value = item.Value,
                    IsDashboardParameter = item.IsDashboardParameter,
                    DashboardParameter = item.DashboardParameter,
                    ParameterValue = item.ParameterValue,
                    DynamicQueryParameters = item.DynamicQueryParameters,
                    SelectedParameter = item.SelectedParameter,
                    CurrentUserValue = item.CurrentUserValue,
                    HasDefaultValue = item.HasDefaultValue,
                    DefaultValue = item.DefaultValue,
                    PassNullValue = item.PassNullValue,
                    IsDefaultValue = item.IsDefaultValue,
                    ParameterType = item.ParameterType,
                    SelectedParameterIndex = item.SelectedParameterIndex,
                    SelectedValueType = item.SelectedValueType,
                    DateTime = item.DateTime
                });
            }

            // Dashboard parameters are copied only when the engine has some and is in query mode.
            // Otherwise the existing DashboardParameters collection is left as it is, not cleared.
            if (e.DataEngine.DashboardParameters.Count > 0 && e.DataEngine.IsQueryMode)
            {
                // Clears earlier entries so repeated reloads do not duplicate dashboard
                // parameters.
                if (this.DashboardParameters.Count > 0)
                {
                    this.DashboardParameters.Clear();
                }

                foreach (DashboardParameter item in e.DataEngine.DashboardParameters)
                {
                    this.DashboardParameters.Add(new DashboardParameter
                    {
                        ParameterID = item.ParameterID,
                        ParameterName = item.ParameterName,
                        DataType = item.DataType,
                        Mode = item.Mode,
                        CurrentUserDetail = item.CurrentUserDetail,
                        DefaultValue = item.DefaultValue,
                        IsCustomDateRange = item.IsCustomDateRange,
                        DefaultValueCollection = item.DefaultValueCollection,
                        IsEnableDateRange = item.IsEnableDateRange,
                        RangeStartDate = item.RangeStartDate,
                        RangeEndDate = item.RangeEndDate,
                        RelativeDateItems = item.RelativeDateItems,
                        SelectedRelativeDate = item.SelectedRelativeDate
                    });
                }
            }

            this.StoreProcParameterInfo = e.DataEngine.StoredProcedureParameterInfo;
            this.TemporaryTableName = e.DataEngine.TemporaryTableName;

            // Set in query mode to the one schema node that holds the query result's fields.
            SchemaInfo temporaryTableInfo = null;

            this.SearchText = String.Empty;

            // Table mode rebuilds the saved tree from serialized tables. Query mode, in the else
            // branch, runs the stored query and builds one node from its columns.
            if (!DataEngine.IsQueryMode)
            {
                this.OnDataSourceEditing();

                // Receives the pre-Reset selection snapshot so earlier selections can be restored
                // into the rebuilt tree.
                this.DeserializeTable(e.SchemaCollection, e.TreeViewCollection, e.UniqueColumnNames, selectedSchemaInfo);
                    this.SortSourceSchemaInfoCollectionTable();


                // With two or more selected tables, SelectedTables and SchemaInfoCollectionDetails
                // are reordered to follow TreeViewCollection, matching on UniqueColumnName and
                // skipping repeats. For example, tree order A, B with selection B, A gives A, B.
                // Entries whose name is not in the tree are not carried over.
                if (this.SelectedTables != null && this.SelectedTables.Count > 1)
                {
                    List<SchemaInfo> tempSelectedTables = new List<SchemaInfo>();
                    e.TreeViewCollection.ForEach(y =>
                    {
                        if (!tempSelectedTables.Contains(this.SelectedTables.Find(i => i.UniqueColumnName == y.UniqueColumnName)))
                        {
                            tempSelectedTables.Add(this.SelectedTables.Find(i => i.UniqueColumnName == y.UniqueColumnName));
                        }
                    });
                    this.SelectedTables = tempSelectedTables;
                    List<SchemaInfo> tempSchemaInfoCollection = new List<SchemaInfo>();
                    e.TreeViewCollection.ForEach(y =>
                    {
                        if (!tempSchemaInfoCollection.Contains(this.SchemaInfoCollectionDetails.Find(i => i.UniqueColumnName == y.UniqueColumnName)))
                        {
                            tempSchemaInfoCollection.Add(this.SchemaInfoCollectionDetails.Find(i => i.UniqueColumnName == y.UniqueColumnName));
                        }
                    });
                    // The "Expression Fields" node has no matching tree entry, so it is found by
                    // name and appended last; without this it would be lost in the reorder.
                    var schemaInfoItem = this.SchemaInfoCollectionDetails.Find(i => i.ColumnName == "Expression Fields");
                    if (schemaInfoItem != null && !tempSchemaInfoCollection.Contains(schemaInfoItem))
                    {
                        tempSchemaInfoCollection.Add(schemaInfoItem);
                    }

                    this.SchemaInfoCollectionDetails = tempSchemaInfoCollection;
                }
                // For stored procedures, every node is renamed to the temporary table name. The
                // "Expression Fields" node keeps its ColumnName, but its Key and UniqueColumnName
                // still change.
                if (this.ConnectionOption == ConnectionOption.StoredProcedure)
                {
                    foreach (SchemaInfo eachSchemaInfo in this.SchemaInfoCollectionDetails)
                    {
                        if (eachSchemaInfo.ColumnName != "Expression Fields")
                        {
                            eachSchemaInfo.ColumnName = this.TemporaryTableName;
                        }
                        eachSchemaInfo.Key = this.TemporaryTableName;
                        eachSchemaInfo.UniqueColumnName = this.TemporaryTableName;
                    }
                }
                // Runs after the renaming and reordering, so previous expression fields are added
                // to the final collection.
                this.AddPreviousExpressionFields();
                // The grid is refreshed only for non-Analysis Services sources that have schema
                // nodes. With no nodes, a busy alert box is switched off so the UI does not stay
                // in the busy state.
                if (this.ConnectionType != ConnectionProviderType.SqlServerAnalysisServices && this.SchemaInfoCollectionDetails.Count > 0)
                {
                    this.UpdateDataGridData();
                }
                ////Disable dialog when loading a Custom SQL fails
                else if (this.SchemaInfoCollectionDetails.Count == 0 && this.mainWindow.AlertBox != null && this.mainWindow.AlertBox.IsBusy)
                {
                    this.mainWindow.AlertBox.IsBusy = false;
                }

            }
            else
            {
                #region Execute general query on database server

                this.IsQueryMode = true;
                DataTable resultdataTable = new DataTable();
                // The engine's saved query text becomes the generated query that is run below.
                this.GeneratedQuery = this.DataEngine.QueryText;

                // Stored procedure queries run with no query parameters, so the collection copied
                // earlier is emptied here.
                if (this.DataEngine.ConnectionOption == ConnectionOption.StoredProcedure)
                {
                    this.QueryParameters.Clear();
                }

                // SQL Server with the general server type uses a SqlConnection. For the File
                // connection option, a fresh connection is opened from the engine's connection
                // string. Otherwise the existing DbConnection is reused and opened only if it is
                // closed.
                if (this.OdbcDbmsServerType == OdbcDbmsType.General && this.ConnectionType == ConnectionProviderType.Sql)
                {
                    try
                    {
                        if (this.ConnectionOption == ConnectionOption.File)
                        {
                            this.DbConnection = new System.Data.SqlClient.SqlConnection(this.DataEngine.ConnectionString);
                            this.DbConnection.Open();
                        }

                        if (this.DbConnection.State == System.Data.ConnectionState.Closed)
                        {
                            this.DbConnection.Open();
                        }

                        // An existing SchemaProvider is reused, and one is created only when none
                        // exists. Its parameter lists are cleared and refilled so repeated reloads
                        // do not pile up parameters.
                        this.SchemaProvider = this.SchemaProvider ?? new SchemaProvider(this.ConnectionString, this.ConnectionType, this.OdbcDbmsServerType);
                        this.SchemaProvider.QueryParameters.Clear();
                        this.SchemaProvider.DashboardParameters.Clear();
                        this.AddDashboardParametersToSchemaProvider(this.SchemaProvider);

                        foreach (QueryParameters item in this.QueryParameters)
                        {
                            // This branch copies the dashboard-related parameter fields. The ODBC
                            // branch below copies the default-value fields instead.
                            this.SchemaProvider.QueryParameters.Add(new QueryParameters()
                                {
                                    Name = item.Name,
                                    DataType = item.DataType,
                                    MaxLength = item.MaxLength,
                                    Value = item.Value,
                                    ParameterValue = item.ParameterValue,
                                    IsDashboardParameter = item.IsDashboardParameter,
                                    DashboardParameter = item.DashboardParameter,
                                    DynamicQueryParameters = item.DynamicQueryParameters,
                                    SelectedParameter = item.SelectedParameter,
                                    CurrentUserValue = item.CurrentUserValue,
                                    DateTime = item.DateTime
                                });
                        }

                        // The query runs only when GeneratedQuery is non-empty; otherwise
                        // resultdataTable stays the empty table created above, with no columns.
                        if (GeneratedQuery != null && GeneratedQuery != string.Empty)
                        {
                            resultdataTable =
                                this.SchemaProvider.ExecuteQuery(this.GenerateColumnQuery(this.DataEngine.QueryText));
                            // The invariant locale makes culture-dependent handling of the result
                            // table independent of the user's regional settings.
                            resultdataTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while opening or querying shows the message and returns.
                        // This skips building the schema, GenerateCreateTableQuery and the
                        // HasAnyTable update.
                        this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                }
                else if (this.OdbcDbmsServerType == OdbcDbmsType.Odbc || this.OdbcDbmsServerType == OdbcDbmsType.OleDb || this.OdbcDbmsServerType == OdbcDbmsType.Oracle || this.ConnectionType == ConnectionProviderType.PostGreSql)
                {
                    try
                    {
                        if (this.ConnectionOption == ConnectionOption.File)
                        {
                            if (this.ConnectionType != ConnectionProviderType.PostGreSql)
                            {
                                this.DbConnection = new System.Data.Odbc.OdbcConnection(this.DataEngine.ConnectionString);
                            }
                            else
                            {
                                this.DbConnection = new Npgsql.NpgsqlConnection(this.DataEngine.ConnectionString);
                            }

                            this.DbConnection.Open();
                        }

                        if (this.DbConnection.State == System.Data.ConnectionState.Closed)
                        {
                            this.DbConnection.Open();
                        }

                        this.SchemaProvider = this.SchemaProvider ?? new SchemaProvider(this.ConnectionString, this.ConnectionType, this.OdbcDbmsServerType);
                        this.SchemaProvider.QueryParameters.Clear();
                        this.SchemaProvider.DashboardParameters.Clear();
                        this.AddDashboardParametersToSchemaProvider(this.SchemaProvider);
                        foreach (QueryParameters item in this.QueryParameters)
                        {
                            this.SchemaProvider.QueryParameters.Add(new QueryParameters()
                            {
                                Name = item.Name,
                                DataType = item.DataType,
                                MaxLength = item.MaxLength,
                                Value = item.Value,
                                HasDefaultValue = item.HasDefaultValue,
                                DefaultValue = item.DefaultValue,
                                PassNullValue = item.PassNullValue,
                                IsDefaultValue = item.IsDefaultValue,
                                ParameterType = item.ParameterType,
                                SelectedParameterIndex = item.SelectedParameterIndex,
                                SelectedValueType = item.SelectedValueType,
                                DateTime = item.DateTime
                            });
                        }

                        // Unlike the SQL Server branch, the query here is run without first
                        // checking for empty query text.
                        resultdataTable = this.SchemaProvider.ExecuteQuery(this.GenerateColumnQuery(this.DataEngine.QueryText));
                        resultdataTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
                    }
                    catch (Exception ex)
                    {
                        // Same failure handling as the SQL branch: alert, then return before any
                        // schema work.
                        this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                }

                // Each stored procedure, combined with any server type, gets its node named after
                // the temporary table, with every other query-mode source named after the engine's
                // data source.
                if (this.DataEngine.ConnectionOption == ConnectionOption.StoredProcedure)
                {
                    // The caption is StoredProcedureCaption when set. Otherwise it is the last
                    // dot-separated part of the procedure name with brackets trimmed; for example,
                    // "[dbo].[GetSales]" splits to "[GetSales]" and becomes "GetSales".
                    SchemaInfo datatable = new SchemaInfo
                    {
                        Caption = this.DataEngine.ConnectionOption == ConnectionOption.StoredProcedure ? (this.DataEngine.StoredProcedureCaption != null ? this.DataEngine.StoredProcedureCaption : this.DataEngine.StoredProcedureName.Split('.').Last().TrimStart('[').TrimEnd(']')) : this.DataSourceName,
                        ColumnName = this.TemporaryTableName,
                        UniqueColumnName = this.TemporaryTableName,
                        Key = this.TemporaryTableName,
                        Parent = SetParentSchemaInfo(),
                        TreeNodeType = this.DataEngine.ConnectionOption == ConnectionOption.StoredProcedure ? NodeType.StoredProcedure : NodeType.Table,
                        IsSelected = true
                    };
                    temporaryTableInfo = datatable;
                }
                else
                {
                    // Caption, column name, unique name and key all take the engine's
                    // DataSourceName, so one name identifies the result node.
                    temporaryTableInfo = new SchemaInfo()
                    {
                        Caption = DataEngine.DataSourceName,
                        ColumnName = DataEngine.DataSourceName,
                        UniqueColumnName = DataEngine.DataSourceName,
                        Key = DataEngine.DataSourceName,
                        Parent = SetParentSchemaInfo(),
                        TreeNodeType = NodeType.Table,
                        DataSourceName = DataEngine.DataSourceName
                    };
                }

                // Shows the preview area and the loading overlay before the schema is rebuilt.
                this.ShowDataPreview = Visibility.Visible;
                this.ShowLoadingOverlay = Visibility.Visible;
                this.OnDataSourceEditing();
                List<SchemaInfo> schemaInfoCollection = new List<SchemaInfo>();
                // With no saved tree entries, the node is appended to the existing details without
                // field children and the grid is refreshed directly.
                if (e.TreeViewCollection.Count == 0)
                {
                    SchemaInfoCollectionDetails.Add(temporaryTableInfo);
                    this.UpdateDataGridData();
                }
                else
                {
                    // Every result column is matched against the saved table's fields by
                    // UniqueColumnName. Each match adds a child that keeps the saved caption,
                    // selection and type settings. All tables add children to the same
                    // temporaryTableInfo node.
                    foreach (Table eachTable in e.TreeViewCollection)
                    {
                        foreach (DataColumn eachColumn in resultdataTable.Columns)
                        {
                            bool isFieldExist = false;
                            foreach (FieldInfo eachField in eachTable.Fields)
                            {
                                if (eachField.UniqueColumnName == eachColumn.ColumnName)
                                {
                                    temporaryTableInfo.SchemaInfoCollection.Add(new SchemaInfo
                                    {
                                        DataSourceName = this.DataEngine.DataSourceName, Caption = eachField.Caption, IsSelected = eachField.IsSelected, ActualDataType = eachField.ActualDataType, DataType = eachField.DataType, DefaultDataType = eachField.DefaultDataType, IsDataTypeChanged = eachField.IsDataTypeChanged, ColumnName = eachField.ColumnName, UniqueColumnName = eachField.UniqueColumnName, Parent = temporaryTableInfo, Key = eachField.Key
                                    });
                                    isFieldExist = true;
                                }
                            }

                            // A column with no saved field becomes a new selected field typed
                            // through ManagedType, with its key quoted for the provider. For
                            // column Amount, SQL Server general gives "[Amount]", OLE DB over the
                            // ODBC provider gives "[Amount]", Oracle gives "\"Amount\"", and the
                            // ODBC server type gives "`Amount`"; any other combination keeps it
                            // unquoted.
                            if (!isFieldExist)
                            {
                                temporaryTableInfo.SchemaInfoCollection.Add(new SchemaInfo
                                {
                                    ColumnName = eachColumn.ColumnName, Caption = eachColumn.ColumnName, Parent = temporaryTableInfo, IsSelected = true, UniqueColumnName = eachColumn.ColumnName, TreeNodeType = NodeType.Field, ActualDataType = eachColumn.DataType.Name, DataType = ManagedType.GetManagedType(eachColumn.DataType.Name).Name, DefaultDataType = ManagedType.GetManagedType(eachColumn.DataType.Name).Name, Key = this.OdbcDbmsServerType == OdbcDbmsType.General && this.ConnectionType == ConnectionProviderType.Sql ? "[" + eachColumn.ColumnName + "]" : this.OdbcDbmsServerType == OdbcDbmsType.OleDb && this.ConnectionType == ConnectionProviderType.Odbc ? "[" + eachColumn.ColumnName + "]" : this.ConnectionType == ConnectionProviderType.Oracle ? "\"" + eachColumn.ColumnName + "\"" : this.OdbcDbmsServerType == OdbcDbmsType.Odbc ? "`" + eachColumn.ColumnName + "`" : eachColumn.ColumnName
                                });
                            }
                        }

                        // The result node is added to a fresh list, and the "Expression Fields"
                        // node is then re-added so it survives the replacement of
                        // SchemaInfoCollectionDetails.
                        schemaInfoCollection.Add(temporaryTableInfo);
                        var schemaInfoItem = this.SchemaInfoCollectionDetails.Find(i => i.ColumnName == "Expression Fields");
                        if (schemaInfoItem != null && !schemaInfoCollection.Contains(schemaInfoItem))
                        {
                            schemaInfoCollection.Add(schemaInfoItem);
                        }

                        this.SchemaInfoCollectionDetails = schemaInfoCollection;
                        this.AddPreviousExpressionFields();
                        // Passing false allows the stored dictionary parameters to be reused when
                        // the source is named and not being edited. Otherwise the parameters are
                        // built again from the wizard.
                        this.SetConnectionParameters(false);
                        // Raised after the collection, expression fields and parameters are all
                        // updated, so handlers see the finished state.
                        this.OnSchemaInfoCollectionChanged();
                    }
                }

                // Runs after either query-mode path, using the schema nodes built above.
                this.GenerateCreateTableQuery();
                #endregion
            }

            // HasAnyTable is only ever set to true here. An empty TableSchemaViews leaves its
            // earlier value unchanged.
            if (this.TableSchemaViews.Count > 0)
            {
                this.HasAnyTable = true;
            }
        }
        #endregion
    }
}
#pragma warning restore 1591
