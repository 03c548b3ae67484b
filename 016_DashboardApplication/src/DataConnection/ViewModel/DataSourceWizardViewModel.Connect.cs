/*
 * Runs the data source wizard's Connect button. It first logs the chosen provider's settings and
 * checks the data source name, then branches on the button caption. An "Update" caption copies the
 * current provider's settings into the main dashboard designer's on-demand connection parameters
 * and closes the wizard. The Next caption moves the web data connector forward. Any other caption
 * checks credentials and decides whether this is a reconnect; an existing source whose connection
 * is unchanged is only tested and closed, and anything else goes to a provider-specific connect
 * method. Twitter is handled inline: an OAuth log-on dialog, then a schema load on a cancellable
 * background worker behind a waiting box.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
  using System;
  using System.CodeDom;
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.IO;
  using System.Management;
  using System.Security.Cryptography;
  using System.Security.Cryptography.X509Certificates;
  using System.ServiceModel;
  using System.ServiceModel.Security;
  using System.Timers;
  using System.Windows;
  using System.Windows.Input;
  using CefSharp;
  using CustomControls;
  using DataConnection.Helpers;
  using DataConnection.Views;
  using Localization;
  using Microsoft.AnalysisServices;
  using Microsoft.AnalysisServices.AdomdClient;
  using Newtonsoft.Json;
  using Prism.Commands;
  using Serialization;
  using Syncfusion.Server.Base.Encryption;
  using Syncfusion.UI.Xaml.Grid;
  using Views;
  using Syncfusion.Dashboard.Base.Data;
  using DashboardApplication.ViewModel.DataConnection;
  using Syncfusion.Dashboard.Base.Data.RestApi;
  using Syncfusion.Dashboard.Base.Data.Json;

  /// <summary>
  /// View Model for data connection wizard
  /// </summary>    
  public partial class DataSourceWizardViewModel : DependencyObject, INotifyPropertyChanged, IDisposable
  {

    #region Events and Handlers

    #region Command Handlers

    /// <summary>
    /// Connect Button Event Handlers
    /// </summary>
    /// <param name="sender">object raising the event</param>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private async void Connect(object sender)
    {
      /*App Logger- Tracks the actions to be done by the user for data design.*/
      var dataSourceWizard = sender as DataSourceWizard;
      // Logging runs only when the sender is a DataSourceWizard. With any other sender the name
      // checks below still run.
      if (dataSourceWizard != null)
      {
        // Each provider adds its own parameters to the shared ParameterDictionary before the
        // single LogEvent call. Provider types with no case here, such as Twitter, add no
        // parameters, but the event is still logged.
        switch (this.ConnectionType)
        {
          case ConnectionProviderType.File:
            // For files, the log records the file type, the separator and the CSV/TXT flags rather
            // than any path.
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Source Name", this.DataSourceName);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("File Type", this.FileViewModel.DataProvider.FileType.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Separator", this.FileViewModel.Model.Separator.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("IsCsv", this.FileViewModel.IsCsv.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("IsTxt", this.FileViewModel.IsTxt.ToString());
            break;
          case ConnectionProviderType.Sql:
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Source Name", this.DataSourceName);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ConnectionType", this.ConnectionType.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Authentication Type", this.SqlViewModel.Model.AuthenticationType.ToString());
            break;
          case ConnectionProviderType.Ssas:
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Source Name", this.DataSourceName);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ConnectionType", this.ConnectionType.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Authentication Type", this.SsasViewModel.Model.AuthenticationType.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Source Type", this.SsasViewModel.Model.SourceType.ToString());
            break;
          case ConnectionProviderType.Odbc:
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Source Name", this.DataSourceName);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ConnectionType", this.ConnectionType.ToString());
            // ODBC logs the selected DBMS type, and the ANSI SQL variant below logs the driver
            // name, since these identify the back end.
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ODBC type", this.OdbcViewModel.SelectedDbmsType.ToString());
            break;
          case ConnectionProviderType.OdbcAnsiSql:
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Source Name", this.DataSourceName);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ConnectionType", this.ConnectionType.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Selected Driver", this.odbcAnsiSqlViewModel.SelectedDriver);
            break;
          case ConnectionProviderType.PostgreSql:
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Source Name", this.DataSourceName);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ConnectionType", this.ConnectionType.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Authentication Type", this.PostgreSqlViewModel.Model.AuthenticationType.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Port Number", this.PostgreSqlViewModel.Model.PortNumber);
            break;
          case ConnectionProviderType.Sqlite:
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Source Name", this.DataSourceName);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ConnectionType", this.ConnectionType.ToString());
            break;
          case ConnectionProviderType.AzureTableStorage:
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Source Name", this.DataSourceName);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ConnectionType", this.ConnectionType.ToString());
            break;
          case ConnectionProviderType.Salesforce:
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ConnectionType", this.ConnectionType.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Source Name", this.DataSourceName);
            break;
          case ConnectionProviderType.Hive:
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Source Name", this.DataSourceName);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ConnectionType", this.ConnectionType.ToString());
            // Hive logs port, server type and secure-login flag. No user name or password is added
            // for any provider.
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Port Number", this.HiveViewModel.Model.PortNumber.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Server Type", this.HiveViewModel.Model.ServerType.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Is Secured Login", this.HiveViewModel.Model.IsSecureLogin.ToString());
            break;
          case ConnectionProviderType.WebDataConnector:
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Source Name", this.DataSourceName);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ConnectionType", this.ConnectionType.ToString());
            break;
        }

        // Picks the event name from the wizard's Content. "Connect" gives Connect and "Reconnect"
        // gives Reconnect. Any other content, for example "Update", is logged as Update.
        DesignerLogManager.EventLogger.LogEvent(dataSourceWizard.Content.Equals("Connect") ? "Connect" : dataSourceWizard.Content.Equals("Reconnect") ? "Reconnect" : "Update", DesignerLogManager.EventLogger.Module.DataDesign);
      }

      string invalidDatasource;

      // Spaces are removed before the emptiness test, so a name of "   " is treated as empty and
      // rejected. DataSourceName must not be null here, because Replace is called on it.
      if (string.IsNullOrEmpty(this.DataSourceName.Replace(" ", "")))
      {
        AlertBox.Show(ResourceWrapper.ViewsDataDesignActionAlertMessageDataSourceEmpty, ResourceWrapper.DataConnectionHeaderTextDashboardDesigner, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
        return;
      }

      // This text is only what the warning shows. The check itself uses the platform's invalid
      // file name characters, so the name must be a valid file name.
      invalidDatasource = @"\ / : * ? < > | ";
      if (this.DataSourceName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
      {
        // The warning joins the restriction message, a newline, the listed characters and a
        // trailing double quote.
        AlertBox.Show(ResourceWrapper.DataSourceNameRestriction + "\n" + invalidDatasource + '\"', ResourceWrapper.DataConnectionHeaderTextDashboardDesigner, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
        return;
      }

      // Both flags are cleared on every click, so a result from an earlier attempt cannot leak
      // into this one.
      this.IsReconnect = false;
      this.IsIdentical = false;

      // Uses the invariant-culture string form of the ConnectButton content, compared with the
      // literal "Update" rather than a localized resource.
      if (Convert.ToString((sender as DataSourceWizard).ConnectButton.Content, CultureInfo.InvariantCulture).Equals("Update"))
      {
        // Assumes the application's main window is a MainWindow; the dashboard designer found
        // there receives the edited connection.
        DashboardDesigner dashboard = (Application.Current.MainWindow as MainWindow).DashboardDesigner;
        // The current connection string is stored first; the web data connector case later
        // replaces it with the REST URL.
        dashboard.onDemandConnectionString = this.ConnectionString;

        MessageBoxResult result;
        // In this Update path the MessageBoxResult is not checked, so Update goes on whatever
        // ValidateCredentials reports. The connect path further down returns when the result is
        // OK.
        ValidateCredentials(out result);
        // IsUpdate is set before the parameters are copied and stays set after the wizard closes.
        this.IsUpdate = true;

        // Builds a new ConnectionParameters object per provider. Any provider or sub-case with no
        // assignment leaves the dashboard's earlier parameters in place.
        switch (this.ConnectionType)
        {
          case ConnectionProviderType.Sql:
            // SQL Server copies authentication type, server, credentials and database straight
            // from the SQL model.
            dashboard.OnDemandConnectionParameters = new ConnectionParameters
            {
              AuthenticationType = this.SqlViewModel.Model.AuthenticationType,
              ServerName = this.SqlViewModel.Model.ServerName,
              UserName = this.SqlViewModel.Model.UserName,
              Password = this.SqlViewModel.Model.Password,
              Database = this.SqlViewModel.Model.Database
            };
            break;

          case ConnectionProviderType.File:
            // Only cloud-hosted files replace the parameters. For a local file,
            // OnDemandConnectionParameters keeps its previous value.
            if (this.FileViewModel.Model.IsCloud)
            {
              dashboard.OnDemandConnectionParameters = new ConnectionParameters
              {
                FilePath = this.FileViewModel.Model.FilePath,
                CloudLink = this.FileViewModel.Model.CloudLink,
                CloudType = this.FileViewModel.Model.CloudType,
                IsCloud = this.FileViewModel.Model.IsCloud,
                ServerFileName = this.FileViewModel.Model.ServerFileName,
                ServerFileExtension = this.FileViewModel.Model.ServerFileExtension,
                ServerName = this.FileViewModel.Model.ServerName,
                UserName = this.FileViewModel.Model.UserName,
                Password = this.FileViewModel.Model.Password,
                ItemId = this.FileViewModel.Model.ItemId,
                CloudUserName = this.FileViewModel.Model.CloudUserName,
                CloudPassword = this.FileViewModel.Model.CloudPassword
              };
            }
            break;

          case ConnectionProviderType.Sqlite:
            // As with files, only a cloud SQLite source gets new parameters; a local SQLite file
            // leaves them unchanged.
            if (this.SqLiteViewModel.Model.IsCloud)
            {
              dashboard.OnDemandConnectionParameters = new ConnectionParameters
              {
                FilePath = this.SqLiteViewModel.Model.FilePath,
                CloudLink = this.SqLiteViewModel.Model.CloudLink,
                CloudType = this.SqLiteViewModel.Model.CloudType,
                ServerFileName = this.SqLiteViewModel.Model.ServerFileName,
                ServerFileExtension = this.SqLiteViewModel.Model.ServerFileExtension,
                IsCloud = this.SqLiteViewModel.Model.IsCloud,
                CloudUserName = this.SqLiteViewModel.Model.CloudUserName,
                CloudPassword = this.SqLiteViewModel.Model.CloudPassword
              };
            }
            break;
          case ConnectionProviderType.Ssas:
            // For SSAS, the model's SourceType is stored as ServerType and its CubePath as
            // ServerName.
            dashboard.OnDemandConnectionParameters = new ConnectionParameters
            {
              AuthenticationType = this.SsasViewModel.Model.AuthenticationType,
              ServerType = this.SsasViewModel.Model.SourceType,
              ServerName = this.SsasViewModel.Model.CubePath,
              UserName = this.SsasViewModel.Model.UserName,
              Password = this.SsasViewModel.Model.Password,
              Database = this.SsasViewModel.Model.Database
            };
            break;
          case ConnectionProviderType.OdbcAnsiSql:
            // The ODBC ANSI SQL connector carries only the selected driver name; all other
            // parameter fields keep their defaults.
            dashboard.OnDemandConnectionParameters = new ConnectionParameters
            {
              OdbcDriverName = this.OdbcAnsiSqlViewModel.SelectedDriver
            };
            break;
          case ConnectionProviderType.Odbc:
            // Each DBMS case copies its own server fields together with the shared DSN flag, DSN
            // name, DSN type and driver name. DBMS types without a case leave the parameters
            // unchanged.
            switch (this.OdbcViewModel.SelectedDbmsType)
            {
              case OdbcDbmsType.MsSql:
                dashboard.OnDemandConnectionParameters = new ConnectionParameters
                {
                  ServerName = this.OdbcViewModel.MsSqlViewModel.ServerName,
                  AuthenticationType = this.OdbcViewModel.MsSqlViewModel.IsTrustedConnection ? AuthenticationProvider.WindowsAuthentication : AuthenticationProvider.SqlAuthentication,
                  UserName = this.OdbcViewModel.MsSqlViewModel.UserName,
                  Password = this.OdbcViewModel.MsSqlViewModel.Password,
                  Database = this.OdbcViewModel.MsSqlViewModel.Database,
                  IsDnsConnection = this.OdbcViewModel.IsDnsConnection,
                  DsnName = this.OdbcViewModel.DataSourceName,
                  DsnType = this.OdbcViewModel.DataSourceNameType,
                  OdbcDriverName = this.OdbcViewModel.DriverName
                };
                break;
              case OdbcDbmsType.MySql:
                dashboard.OnDemandConnectionParameters = new ConnectionParameters
                {
                  ServerName = this.OdbcViewModel.MySqlViewModel.ServerName,
                  PortNumber = this.OdbcViewModel.MySqlViewModel.PortNumber,
                  UserName = this.OdbcViewModel.MySqlViewModel.UserName,
                  Password = this.OdbcViewModel.MySqlViewModel.Password,
                  Database = this.OdbcViewModel.MySqlViewModel.Database,
                  IsDnsConnection = this.OdbcViewModel.IsDnsConnection,
                  DsnName = this.OdbcViewModel.DataSourceName,
                  DsnType = this.OdbcViewModel.DataSourceNameType,
                  OdbcDriverName = this.OdbcViewModel.DriverName
                };
                break;
              case OdbcDbmsType.Oracle:
                // Oracle also carries port number and service name in addition to the common
                // server fields.
                dashboard.OnDemandConnectionParameters = new ConnectionParameters
                {
                  ServerName = this.OdbcViewModel.OracleViewModel.ServerName,
                  UserName = this.OdbcViewModel.OracleViewModel.UserName,
                  Password = this.OdbcViewModel.OracleViewModel.Password,
                  Database = this.OdbcViewModel.OracleViewModel.Database,
                  IsDnsConnection = this.OdbcViewModel.IsDnsConnection,
                  DsnName = this.OdbcViewModel.DataSourceName,
                  DsnType = this.OdbcViewModel.DataSourceNameType,
                  OdbcDriverName = this.OdbcViewModel.DriverName,
                  PortNumber = this.OdbcViewModel.OracleViewModel.PortNumber,
                  ServiceName = this.OdbcViewModel.OracleViewModel.ServiceName
                };
                break;
              case OdbcDbmsType.MsAccess:
                // An MS Access database gets new parameters only when it is cloud-hosted, matching
                // the file and SQLite cases above.
                if (this.OdbcViewModel.MsAccessViewModel.IsCloud)
                {
                  dashboard.OnDemandConnectionParameters = new ConnectionParameters
                  {
                    FilePath = this.OdbcViewModel.MsAccessViewModel.FilePath,
                    IsDnsConnection = this.OdbcViewModel.IsDnsConnection,
                    DsnName = this.OdbcViewModel.DataSourceName,
                    DsnType = this.OdbcViewModel.DataSourceNameType,
                    OdbcDriverName = this.OdbcViewModel.DriverName,
                    CloudLink = this.OdbcViewModel.MsAccessViewModel.CloudLink,
                    CloudType = this.OdbcViewModel.MsAccessViewModel.CloudType,
                    IsCloud = this.OdbcViewModel.MsAccessViewModel.IsCloud,
                    CloudUserName = this.OdbcViewModel.MsAccessViewModel.CloudUserName,
                    CloudPassword = this.OdbcViewModel.MsAccessViewModel.CloudPassword,
                    ItemId = this.OdbcViewModel.MsAccessViewModel.ItemId,
                    ServerFileName = this.OdbcViewModel.MsAccessViewModel.ServerFileName,
                    ServerFileExtension = this.OdbcViewModel.MsAccessViewModel.ServerFileExtension
                  };
                }
                break;
              case OdbcDbmsType.Hive:
                // ODBC Hive copies secure-login, server type and port number, in addition to
                // credentials and database.
                dashboard.OnDemandConnectionParameters = new ConnectionParameters
                {
                  ServerName = this.OdbcViewModel.OdbcHiveViewModel.ServerName,
                  IsSecuredLogin = this.OdbcViewModel.OdbcHiveViewModel.IsSecureLogin,
                  ServerType = this.OdbcViewModel.OdbcHiveViewModel.ServerType,
                  PortNumber = this.OdbcViewModel.OdbcHiveViewModel.PortNumber,
                  UserName = this.OdbcViewModel.OdbcHiveViewModel.UserName,
                  Password = this.OdbcViewModel.OdbcHiveViewModel.Password,
                  Database = this.OdbcViewModel.OdbcHiveViewModel.Database,
                  DsnName = this.OdbcViewModel.DataSourceName,
                  DsnType = this.OdbcViewModel.DataSourceNameType,
                  IsDnsConnection = this.OdbcViewModel.IsDnsConnection,
                  OdbcDriverName = this.OdbcViewModel.DriverName
                };
                break;
            }
            break;
          case ConnectionProviderType.PostgreSql:
            // PostgreSQL copies the port number but not the authentication type, although the type
            // is logged above.
            dashboard.OnDemandConnectionParameters = new ConnectionParameters
            {
              ServerName = this.PostgreSqlViewModel.Model.ServerName,
              UserName = this.PostgreSqlViewModel.Model.UserName,
              Password = this.PostgreSqlViewModel.Model.Password,
              Database = this.PostgreSqlViewModel.Model.Database,
              PortNumber = this.PostgreSqlViewModel.Model.PortNumber
            };
            break;
          case ConnectionProviderType.Hive:
            // Native Hive copies server, database, port, server type, secure-login flag and
            // credentials from the Hive model.
            dashboard.OnDemandConnectionParameters = new ConnectionParameters
            {
              ServerName = this.HiveViewModel.Model.ServerName,
              Database = this.HiveViewModel.Model.Database,
              PortNumber = this.HiveViewModel.Model.PortNumber,
              ServerType = this.HiveViewModel.Model.ServerType,
              IsSecuredLogin = this.HiveViewModel.Model.IsSecureLogin,
              UserName = this.HiveViewModel.Model.UserName,
              Password = this.HiveViewModel.Model.Password
            };
            break;
          case ConnectionProviderType.AzureTableStorage:
            // Azure Table Storage needs only the account name and account key.
            dashboard.OnDemandConnectionParameters = new ConnectionParameters
            {
              AccountName = this.AzureTableStorageViewModel.Model.AccountName,
              AccountKey = this.AzureTableStorageViewModel.Model.AccountKey
            };
            break;
          case ConnectionProviderType.Salesforce:
            // Salesforce stores only the user name and URL; no password is copied into the
            // parameters.
            dashboard.OnDemandConnectionParameters = new ConnectionParameters
            {
              UserName = this.SalesForceViewModel.Model.UserName,
              Url = this.SalesForceViewModel.Model.Url
            };
            break;
          case ConnectionProviderType.WebDataConnector:
            // The access token, refresh token and screen name are read through the type-qualified
            // WebDataConnectorViewModel name rather than this instance. All other values come from
            // the wizard's own web data connector view model.
            dashboard.OnDemandConnectionParameters = new ConnectionParameters
            {
              Url = this.WebDataConnectorViewModel.Rest,
              AuthenticationType = this.WebDataConnectorViewModel.AuthenticationType,
              WebResourcesTypes = this.WebDataConnectorViewModel.WebResourceType,
              UserName = this.WebDataConnectorViewModel.UserName,
              Password = this.WebDataConnectorViewModel.Password,
              AzureAccessKey = this.WebDataConnectorViewModel.AzureAccessKey,
              AccessToken = DashboardApplication.ViewModel.WebDataConnectorViewModel.AccessToken,
              RefreshToken = DashboardApplication.ViewModel.WebDataConnectorViewModel.RefreshToken,
              ScreenName = DashboardApplication.ViewModel.WebDataConnectorViewModel.ScreenName,
              ClientID = this.WebDataConnectorViewModel.ClientID,
              ClientSecret = this.WebDataConnectorViewModel.ClientSecret,
              TokenName = this.WebDataConnectorViewModel.TokenName,
              OAuthRedirectURL = this.WebDataConnectorViewModel.OAuthRedirectURL,
              IsRegisteredApp = this.WebDataConnectorViewModel.IsExistingApp,
              IsChecked = this.WebDataConnectorViewModel.IsChecked,
              IsAccessToken = this.WebDataConnectorViewModel.IsAccessToken,
              GrantType = this.WebDataConnectorViewModel.GrantType,
              AuthorizationUrl = this.WebDataConnectorViewModel.AuthorizationUrl,
              AccessTokenUrl = this.WebDataConnectorViewModel.AccessTokenUrl,
              OAuthUserName = this.WebDataConnectorViewModel.OAuthUserName,
              OAuthPassword = this.WebDataConnectorViewModel.OAuthPassword,
              RequestType = this.WebDataConnectorViewModel.RequestType,
              IsParameterQuery = this.WebDataConnectorViewModel.IsParameterQuery,
              RawValue = this.WebDataConnectorViewModel.RawValue,
              AcceptType = this.WebDataConnectorViewModel.AcceptType
            };

            // Clearing first means the Headers and ParametersQueryList collections hold only what
            // the two loops below add.
            dashboard.OnDemandConnectionParameters.Headers.Clear();
            dashboard.OnDemandConnectionParameters.ParametersQueryList.Clear();

            // A null or empty header list leaves Headers empty after the clear above.
            if (this.WebDataConnectorViewModel.Headers != null && this.WebDataConnectorViewModel.Headers.Count > 0)
            {
              foreach (NameValuePair nameValuePair in this.WebDataConnectorViewModel.Headers)
              {
                // Each header is added as a Clone of the wizard's pair, not as the wizard's item
                // itself.
                dashboard.OnDemandConnectionParameters.Headers.Add(nameValuePair.Clone());
              }
            }

            if (this.WebDataConnectorViewModel.ParameterQueryList != null && this.WebDataConnectorViewModel.ParameterQueryList.Count > 0)
            {
              foreach (NameValuePair parameters in this.WebDataConnectorViewModel.ParameterQueryList)
              {
                // Query parameters are copied the same way, one Clone per pair, keeping their
                // order.
                dashboard.OnDemandConnectionParameters.ParametersQueryList.Add(parameters.Clone());
              }
            }

            // For web data, the connection string stored at the start of this branch is replaced
            // by the REST URL.
            dashboard.onDemandConnectionString = this.WebDataConnectorViewModel.Rest;

            break;
        }

        // When an existing data source is being edited, the wizard closes only if
        // CheckSchemainfoExists returns true. With no existing source it closes at once.
        if (this.dataSource != null)
        {
          if (this.CheckSchemainfoExists(this.dataSource, this.dataDesignViewModel))
          {
            this.CloseDataSourceWizardWindow();
          }
        }
        else
        {
          this.CloseDataSourceWizardWindow();
        }
      }
      else if (Convert.ToString((sender as DataSourceWizard).ConnectButton.Content, CultureInfo.InvariantCulture).Equals(ResourceWrapper.DataSourceWizardWindowNextButtonContent))
      {
        // This branch uses only the web data connector view model. An empty or null REST URL shows
        // a warning and leaves the page unchanged.
        if (string.IsNullOrEmpty(this.WebDataConnectorViewModel.Rest))
        {
          AlertBox.Show(ResourceWrapper.DataConnectionAlertBoxMessageEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
          return;
        }

        this.WebDataConnectorViewModel.BasicAndOAuthNextVisibility = Visibility.Collapsed;
        // IsConnect is false only when OAuth is chosen and no registered app or direct access
        // token is used and no access token has been obtained yet. Any other combination sets it
        // true. Example: OAuth, new app, no access token option, empty obtained-token text gives
        // false.
        this.WebDataConnectorViewModel.IsConnect = this.WebDataConnectorViewModel.AuthenticationType == AuthenticationProvider.OAuth && !this.WebDataConnectorViewModel.IsExistingApp && !this.WebDataConnectorViewModel.IsAccessToken && string.IsNullOrEmpty(this.WebDataConnectorViewModel.AccessTokenObtainedText) ? false : true;
        // ConnectionMode follows the connector's ContentText: the reconnect text gives Reconnect
        // and the update text gives Update. Anything else falls back to Connect.
        if (this.WebDataConnectorViewModel.ContentText.Equals(ResourceWrapper.DataSourceReconnect))
        {
          this.ConnectionMode = ResourceWrapper.DataSourceReconnect;
        }
        else if (this.WebDataConnectorViewModel.ContentText.Equals(ResourceWrapper.DataSourceWizardWindowUpdateButtonContent))
        {
          this.ConnectionMode = ResourceWrapper.DataSourceWizardWindowUpdateButtonContent;
        }
        else
        {
          this.ConnectionMode = ResourceWrapper.DataSourceConnect;
        }
      }
      else
      {
        // Connect path: if ValidateCredentials reports OK, the method stops here and no connection
        // is attempted.
        MessageBoxResult result;
        ValidateCredentials(out result);
        if (result == MessageBoxResult.OK)
        {
          return;
        }

        // ReConnect is forced true when only the JSON schema is being edited or the caption is the
        // reconnect resource. This method never sets it back to false, so an earlier true value
        // carries through.
        if (this.IsEditingJsonSchemaOnly || Convert.ToString((sender as DataSourceWizard).ConnectButton.Content, CultureInfo.InvariantCulture).Equals(ResourceWrapper.DataSourceReconnect))
        {
          this.ReConnect = true;
        }

        if (this.ReConnect)
        {
          // The previous JSON schema info is saved and cleared. Only a JSON file source and the
          // web data connector restore it below; every other provider continues without it.
          JsonDataInfo tempJsonDataInfo = this.JsonDataInfo;
          JsonDataInfo = null;
          switch (this.ConnectionType)
          {
            // Hive and SQL reconnects always drop any earlier JSON schema info.
            case ConnectionProviderType.Hive:
            case ConnectionProviderType.Sql:
              JsonDataInfo = null;
              break;
            case ConnectionProviderType.File:
              if (this.FileViewModel.Model.IsCloud)
              {
                this.FileViewModel.Model.FilePath = string.Empty; ////resetting the file path only for cloud
              }
              // The saved JSON info comes back only when it existed and the file type is still
              // Json. Switching a file from JSON to CSV, for example, discards it.
              if (tempJsonDataInfo != null && this.FileViewModel.DataProvider.FileType == FileTypeInfo.Json)
              {
                ///if the previous DS is Json, will pass the jsonDataInfo view Model
                JsonDataInfo = tempJsonDataInfo;
              }
              else
              {
                JsonDataInfo = null;
              }
              break;
            case ConnectionProviderType.Sqlite:
              if (this.SqLiteViewModel.Model.IsCloud)
              {
                this.SqLiteViewModel.Model.FilePath = string.Empty; ////resetting the file path only for cloud
              }
              break;
            case ConnectionProviderType.Odbc:
              if (this.OdbcViewModel.SelectedDbmsType == OdbcDbmsType.MsAccess && this.OdbcViewModel.MsAccessViewModel.IsCloud)
              {
                this.OdbcViewModel.MsAccessViewModel.FilePath = string.Empty; ////resetting the file path only for cloud
              }
              break;
            case ConnectionProviderType.WebDataConnector:
              ///if the previous DS is Json, will pass the jsonDataInfo view Model
              if (tempJsonDataInfo != null)
              {
                JsonDataInfo = tempJsonDataInfo;
              }
              else
              {
                JsonDataInfo = null;
              }
              break;
          }
        }
        else
        {
          // A fresh connect, not a reconnect, always starts without JSON schema info.
          JsonDataInfo = null;
        }

        string connectionString = this.ConnectionString;

        if (this.ConnectionType == ConnectionProviderType.File)
        {
          // For files, the "FilePath =" label is removed so the value can be compared with the
          // stored connection string below. That stored string is stripped of its own label and
          // trimmed.
          connectionString = this.ConnectionString.Replace("FilePath =", "");
        }

        // The duplicate-name check applies only outside editing mode. A new source whose name is
        // already in RdbDictionary is refused with a warning and TabClose set true.
        if (!this.IsInEditingMode && RdbDictionary.ContainsKey(this.DataSourceName))
        {
          AlertBox.Show(ResourceWrapper.DataSourceAlreadyExists, ResourceWrapper.DataConnectionHeaderTextDashboardDesigner, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
          this.TabClose = true;
          return;
        }

        if (this.ReConnect)
        {
          // Checks whether the reconnect target has an unchanged connection. A non-JSON file
          // matches on the unlabelled path. ODBC Oracle also needs the same DSN flag and database.
          // Other ODBC needs the same DSN flag and engine connection string, and the remaining
          // types need only the engine string. The separator must also match, and web data sources
          // never count as unchanged.
          if ((RdbDictionary[this.DataSourceName].DataEngine.ConnectionType == ConnectionProviderType.File ? this.FileViewModel.DataProvider.FileType != FileTypeInfo.Json && RdbDictionary[this.DataSourceName].ConnectionString.Replace("FilePath = ", "").Trim() == connectionString.Trim() : RdbDictionary[this.DataSourceName].DataEngine.ConnectionType == ConnectionProviderType.Odbc ? (RdbDictionary[this.DataSourceName].DataEngine.OdbcDbmsServerType == OdbcDbmsType.Oracle ? RdbDictionary[this.DataSourceName].ConnectionParameters != null && this.OdbcViewModel.OracleViewModel != null && RdbDictionary[this.DataSourceName].ConnectionParameters.IsDnsConnection == this.OdbcViewModel.IsDnsConnection && RdbDictionary[this.DataSourceName].ConnectionParameters.Database == this.OdbcViewModel.OracleViewModel.Database && RdbDictionary[this.DataSourceName].DataEngine.ConnectionString == connectionString : RdbDictionary[this.DataSourceName].ConnectionParameters != null && RdbDictionary[this.DataSourceName].ConnectionParameters.IsDnsConnection == this.OdbcViewModel.IsDnsConnection && RdbDictionary[this.DataSourceName].DataEngine.ConnectionString == connectionString) : RdbDictionary[this.DataSourceName].DataEngine.ConnectionString == connectionString) && this.FileViewModel.Model.Separator == RdbDictionary[this.DataSourceName].ConnectionParameters.Separator && this.ConnectionType != ConnectionProviderType.WebDataConnector)
          {
            // For an unchanged connection, only reachability is tested. False keeps the wizard
            // open with no further action; true closes it without rebuilding the source.
            bool result1 = await this.IsConnectionExists(this.ConnectionString);

            if (!result1)
            {
              return;
            }
            else
            {
              this.CloseDataSourceWizardWindow();
              return;
            }
          }
        }

        // IsReconnect mirrors ReConnect, and TabClose is cleared before a real connection attempt.
        this.IsReconnect = this.ReConnect ? true : false;
        this.TabClose = false;

        // Dispatches to one provider-specific connect method. Each branch except web data and
        // Twitter needs a non-null view model; a null view model or an unknown type falls through
        // to the incorrect-format warning at the end.
        if (this.ConnectionType == ConnectionProviderType.Sql && this.SqlViewModel != null)
        {
          this.ConnectSqlServer(sender);
        }
        else if (this.ConnectionType == ConnectionProviderType.PostgreSql && this.PostgreSqlViewModel != null)
        {
          this.ConnectPostgresqlServer(sender);
        }
        else if (this.ConnectionType == ConnectionProviderType.File && this.FileViewModel != null)
        {
          this.ConnectFileType(sender);
        }
        else if (this.ConnectionType == ConnectionProviderType.Hive && this.HiveViewModel != null)
        {
          // Native Hive connections go through ConnectSparkServer.
          this.ConnectSparkServer(sender);
        }
        else if (this.ConnectionType == ConnectionProviderType.Ssas && this.SsasViewModel != null)
        {
          this.ConnectSsasServer();
        }
        else if (this.ConnectionType == ConnectionProviderType.Odbc && this.OdbcViewModel != null)
        {
          this.ConnectOdbcServer(sender);
        }
        else if(this.ConnectionType == ConnectionProviderType.OdbcAnsiSql && this.OdbcAnsiSqlViewModel != null)
        {
          this.ConnectOdbcAnsiSqlServer(sender);
        }
        else if (this.ConnectionType == ConnectionProviderType.AzureTableStorage && this.AzureTableStorageViewModel != null)
        {
          this.ConnectAzureTableStorage(sender);
        }
        else if (this.ConnectionType == ConnectionProviderType.WebDataConnector)
        {
          // Web data storage is dispatched without a null check on its view model, unlike the
          // branches around it.
          this.ConnectWebDataStorage(sender);
        }
        else if (this.ConnectionType == ConnectionProviderType.Salesforce && this.SalesForceViewModel != null)
        {
          this.ConnectSalesforce();
        }
        else if (this.ConnectionType == ConnectionProviderType.Sqlite && this.SqLiteViewModel != null)
        {
          this.ConnectSqlite(sender);
        }
        else if (this.ConnectionType == ConnectionProviderType.Twitter)
        {
          var twitterParameters = new TwitterParameters();
          try
          {
            // The log-on dialog is modal, so the PIN is read only after it closes. An empty PIN
            // ends the method with no message.
            TwitterLogOn connectTwitter = new TwitterLogOn("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
            connectTwitter.ShowDialog();
            twitterParameters.TwitterPin = connectTwitter.TwitterPin;
            if (string.IsNullOrEmpty(twitterParameters.TwitterPin))
            {
              return;
            }

            // Exchanges the request token from the dialog's response and the user's PIN for an
            // access token, which is stored in the Twitter parameters.
            var tokenResponse = SyncfusionOAuthUtility.GetAccessToken("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET", connectTwitter.resultResponse.Token, twitterParameters.TwitterPin);
            twitterParameters.TokenResponse = tokenResponse;
          }
          catch (Exception ex)
          {
            // A failure with this specific HResult gets the connection or permission message.
            // Every other exception from the log-on or token exchange is reported as an invalid
            // PIN.
            if (ex.HResult == -2147467261)
            {
              AlertBox.Show("Please check your internet connection or Please check whether you have rights to use twitter in this connection.", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
              return;
            }

            AlertBox.Show("Entered pin was not valid.Please login again and enter a new pin", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
            return;
          }

          // The screen name from the token response becomes the Twitter user name before the
          // schema is loaded.
          TwitterViewModel.UserName = twitterParameters.TokenResponse.ScreenName;

          try
          {
            // A new cancellable worker is made on each attempt, so the abort handler below always
            // targets the current load.
            this._backGroundWorker = new CancelSupportedBackgroundWorker();
            this._backGroundWorker.WorkerSupportsCancellation = true;
            // If a waiting box is already busy, the click is ignored and no second load starts.
            if (this.WaitingBox != null && this.WaitingBox.IsBusy)
            {
              return;
            }

            this.WaitingBox = new AlertBox()
            {
              WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataSourceConnect,
              WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect
            };
            this.ExcelPasswordBox = new ExcelPasswordBox();

            (Application.Current.MainWindow as MainWindow).IsHitTestVisible = false;

            // Abort turns hit-testing back on, then requests cancellation, aborts and disposes the
            // worker, in that order.
            this.WaitingBox.AbortButton.Click += (obj, args) =>
           {
             (Application.Current.MainWindow as MainWindow).IsHitTestVisible = true;
             this._backGroundWorker.CancelAsync();
             this._backGroundWorker.Abort();
             this._backGroundWorker.Dispose();
           };
            this.WaitingBox.IsBusy = true;
            // Runs on the worker thread. The schema list is stored in both the field and the
            // result, and CancellationPending is checked only after GetTwitterSchemaInfo returns.
            // A cancel during the call is therefore reported only once it finishes.
            this._backGroundWorker.DoWork += (obj, args) =>
            {
              try
              {
                this._tableSchemaInfos = WebResourcesSchemaInfoHelper.GetTwitterSchemaInfo();
                args.Result = this._tableSchemaInfos;
                if (this._backGroundWorker.CancellationPending)
                {
                  args.Cancel = true;
                }
              }
              catch (System.Threading.ThreadAbortException)
              {
                // The waiting box belongs to the UI thread, so its busy flag is cleared through
                // Dispatcher.Invoke.
                this.Dispatcher.Invoke(new Action(() =>
                {
                  this.WaitingBox.IsBusy = false;
                }), System.Windows.Threading.DispatcherPriority.Background);
                args.Cancel = true;
              }
              catch (Exception ex)
              {
                this.Dispatcher.Invoke(new Action(() =>
                {
                  this.WaitingBox.IsBusy = false;
                }), System.Windows.Threading.DispatcherPriority.Background);
                // Other failures are logged, reported as a friendly error, and mark the work as
                // cancelled so the completion handler takes its cancelled branch.
                ExceptionLog.WriteExceptionLog(ex, null);
                AlertBox.Show(ResourceWrapper.ExcelExceptionFriendlyAlertMessage, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                args.Cancel = true;
                this.Dispatcher.Invoke(new Action(() =>
                {
                  // Keyboard focus goes back to the wizard through the dispatcher, since this code
                  // runs on the worker thread.
                  Keyboard.Focus(sender as DataSourceWizard);
                }), System.Windows.Threading.DispatcherPriority.Background);
              }
            };
            this._backGroundWorker.RunWorkerCompleted += (obj, args) =>
           {
             // A cancelled run, by abort or by failure, restores hit-testing, hides the waiting
             // box and goes no further.
             if (args.Cancelled)
             {
               (Application.Current.MainWindow as MainWindow).IsHitTestVisible = true;
               this.WaitingBox.IsBusy = false;
               return;
             }

             // The result is cast to a list of SchemaInfo. An empty list shows the zero-table
             // error and leaves the wizard open without raising the connection event.
             this.SchemaInfoCollection = (List<SchemaInfo>)args.Result;
             this.WaitingBox.IsBusy = false;
             if (this.SchemaInfoCollection.Count == 0)
             {
               AlertBox.Show(ResourceWrapper.DataSourceAlertZeroTable, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
               return;
             }

             // Only a non-empty schema list raises ConnectionEstablished and then sets IsClose.
             this.OnConnectionEstablished(new DataConnectionEventArgs());
             this.IsClose = true;
           };
            // RunWorkerAsync returns at once, so the following lines run while the schema is still
            // loading. Hit-testing is restored and the main window activated right after the load
            // starts.
            this._backGroundWorker.RunWorkerAsync(this.ConnectionString);
            (Application.Current.MainWindow as MainWindow).IsHitTestVisible = true;

            if (!(Application.Current.MainWindow as MainWindow).IsActive)
            {
              (Application.Current.MainWindow as MainWindow).Activate();
            }
          }
          catch (Exception ex)
          {
            // Catches failures while setting up the worker. It hides the waiting box, logs the
            // exception and shows its message before returning focus to the wizard.
            this.WaitingBox.IsBusy = false;
            ExceptionLog.WriteExceptionLog(ex, null);
            AlertBox.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK);
            this.Dispatcher.Invoke(new Action(() =>
            {
              Keyboard.Focus(sender as DataSourceWizard);
            }), System.Windows.Threading.DispatcherPriority.Background);
          }
        }
        else
        {
          // Reached when no provider branch matched, including a matching type whose view model is
          // null.
          AlertBox.Show(ResourceWrapper.ViewsDataSourceWizardAlertMessageIncorrectFileFormat, MessageBoxButton.OK, MessageBoxImage.Warning);
          Keyboard.Focus(sender as DataSourceWizard);
        }
      }
    }
    #endregion
  }
  #endregion
}
