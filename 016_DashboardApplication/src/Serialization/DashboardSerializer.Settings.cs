/*
 * Copies a dashboard's in-memory state into the serializer's shared Settings and
 * TitleWithDescription objects, and builds the connection-parameter record that is saved for a
 * data source. WrapSettings reads the name, id, title, description, flags, background, filter
 * actions and, except during auto-save, parameter columns from a DashboardReport and its
 * DesignPanel. It hands the flag copying to SerializeDashboardDataSettings.
 * WrapTitleAndDescription fills a separate, smaller title record from the same report.
 * EncryptConnectionParameters is static and returns a new ConnectionParameters, taking each field
 * either from the publish model's modified parameters or from the connection's own, and passing
 * many string fields through EncryptConnectionString.
 */
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules;
using DashboardApplication.Properties;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DashboardApplication.Serialization
{
    internal partial class DashboardSerializer
    {
        /// <summary>
        /// Saves the complete settings connected to the design.
        /// </summary>
        internal void WrapSettings(DashboardDesigner item, DashboardReport dashboardReport, bool fromPublish, bool isAutoSave)
        {
            // Without a report or design panel nothing is written, so Settings keeps whatever
            // values it held from an earlier call.
            if (dashboardReport != null && dashboardReport.DesignPanel != null)
            {
                var dashboardDesigner = item;
                DesignPanel designPanel = dashboardReport.DesignPanel;
                // DashboardSettings may be null here; SerializeDashboardDataSettings substitutes a
                // new default model in that case.
                DashboardSettingModel dashboardSettingSave = dashboardReport.DashboardSettings;
                // Identity and title fields are overwritten on every call, replacing values from
                // any earlier save.
                this.Settings.DashboardName = dashboardReport.DashboardName;
                this.Settings.Id = dashboardReport.Id;
                this.Settings.TitleProperties.Title = dashboardReport.DashboardDisplayName;
                this.Settings.TitleProperties.Description = designPanel.DashboardDescription;
                // Besides filling Settings, this also writes EnableComment back onto the design
                // panel.
                this.SerializeDashboardDataSettings(designPanel, dashboardSettingSave);
                this.Settings.PublishProperties = this.mainWindow.ViewModel.PublishProperties;

                // Parameters referenced in the title and in the description are gathered into one
                // list. A null description is replaced by an empty string before it is scanned.
                List<ParameterColumn> paramList = GetDashboardTitleParameters(designPanel.DashboardTitle);
                paramList.AddRange(GetDashboardTitleParameters(designPanel.DashboardDescription != null ? designPanel.DashboardDescription : string.Empty));
                // Cleared first so that repeated saves replace the earlier parameter list rather
                // than append to it.
                this.Settings.TitleProperties.LabelParameters.Clear();
                if (paramList != null)
                    this.Settings.TitleProperties.LabelParameters.AddRange(paramList);
                // An image background is stored as a file path. Any other brush is stored as its
                // invariant-culture string form.
                if (designPanel.DesignerBackground is ImageBrush)
                {
                    // The image source is expected to be a BitmapImage with a UriSource, whose
                    // LocalPath gives the file on disk.
                    BitmapImage source = (designPanel.DesignerBackground as ImageBrush).ImageSource as BitmapImage;
                    string path = source.UriSource.LocalPath;
                    // Builds the per-instance temp save folder under the user's application-data
                    // folder. It joins the SyncfusionDashboard constant, "App_", the main window's
                    // InstanceGuid and "\TempSave\", so each running instance gets its own folder.
                    string unpackedFileNames = string.Concat(new object[]
                    {
                        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                        FileAndDirectoryConstants.SyncfusionDashboard,
                        "App_",
                        this.mainWindow.InstanceGuid,
                        "\\TempSave\\"
                    });
                    // The image is copied in only when the temp save folder already exists.
                    // Otherwise the original local path is saved unchanged.
                    if (Directory.Exists(unpackedFileNames))
                    {
                        var imageDirectory = unpackedFileNames + "BackgroundImage\\";
                        // CreateDirectory does nothing when BackgroundImage already exists, so
                        // repeated saves are harmless.
                        Directory.CreateDirectory(imageDirectory);
                        var imagePath = imageDirectory + Path.GetFileName(path);
                        // The overwrite flag replaces any earlier copy with the same file name.
                        File.Copy(path, imagePath, true);
                        // Removing the temp folder prefix leaves a relative path. For example,
                        // ...\TempSave\BackgroundImage\bg.png becomes BackgroundImage\bg.png.
                        path = imagePath.Replace(unpackedFileNames, string.Empty);
                    }
                    this.Settings.DesignerBackground = path;
                }
                else
                    this.Settings.DesignerBackground = Convert.ToString(designPanel.DesignerBackground, CultureInfo.InvariantCulture);
                // Opacity defaults to 1 (fully opaque) when no background brush is set.
                this.Settings.BackgroundImageOpacity = designPanel.DesignerBackground != null ? designPanel.DesignerBackground.Opacity : 1;

                // Uses the main window's designer rather than the item parameter, and runs before
                // the item's filter actions are copied into Settings.
                FilterActionViewModel.AddAllControlsToMasterList(this.mainWindow.DashboardDesigner);
                // Cleared before copying so the saved list mirrors the designer's current actions,
                // or is empty when the designer has none.
                this.Settings.MasterSlaveFilterActions.Clear();
                if (dashboardDesigner.MasterSlaveFilterActions != null)
                    this.Settings.MasterSlaveFilterActions.AddRange(dashboardDesigner.MasterSlaveFilterActions);
                // An auto-save skips this block, so the parameter columns stored by the previous
                // full save are kept.
                if (!isAutoSave)
                {
                    // Runs on the canvas children before the copy, so the designer's
                    // ParameterColumns are read only after this refresh.
                    RefreshParameterColumnsCollection(designPanel.DesignCanvas.Children);
                    this.Settings.ParameterColumns.Clear();
                    if (dashboardDesigner.ParameterColumns != null)
                        this.Settings.ParameterColumns.AddRange(dashboardDesigner.ParameterColumns);
                }
            }
        }

        /// <summary>
        /// Copies the comment, export-format and global-filter flags from the setting model into
        /// Settings. A null model is replaced with a new default instance, so the flags take that
        /// model's defaults.
        /// </summary>
        private void SerializeDashboardDataSettings(DesignPanel dashBoard, DashboardSettingModel dashboardDataSettings)
        {
            if (dashboardDataSettings == null)
                dashboardDataSettings = new DashboardSettingModel();
            // The panel's EnableComment is overwritten from the model and then read back, so the
            // panel and Settings end with the same value.
            dashBoard.EnableComment = dashboardDataSettings.EnableComment;
            this.Settings.TitleProperties.EnableComment = dashBoard.EnableComment;
            this.Settings.DashboardProperties.ExportFormats.ExcelExport = dashboardDataSettings.EnableExcelExport;
            this.Settings.DashboardProperties.ExportFormats.ImageExport = dashboardDataSettings.EnableImageExport;
            this.Settings.DashboardProperties.ExportFormats.PdfExport = dashboardDataSettings.EnablePdfExport;
            this.Settings.DashboardProperties.IgnoreGlobalFilter = dashboardDataSettings.IgnoreGlobalFilter;
        }

        /// <summary>
        /// Saves the title and Description separately to a XML file.
        /// </summary>
        internal void WrapTitleAndDescription(DashboardReport dashboardReport)
        {
            // Same guard as WrapSettings: with no report or panel, TitleWithDescription is left as
            // it was.
            if (dashboardReport != null && dashboardReport.DesignPanel != null)
            {
                DesignPanel designPanel = dashboardReport.DesignPanel;
                this.TitleWithDescription.DashboardName = dashboardReport.DashboardName;
                this.TitleWithDescription.Title = dashboardReport.DashboardDisplayName;
                this.TitleWithDescription.Description = designPanel.DashboardDescription;
            }
        }

        /// <summary>
        /// Builds a new ConnectionParameters. Each field comes from
        /// publishModel.ModifiedConnectionParameters when both isExtractMode and fromPublish are
        /// true, and otherwise from connectionProperties.ConnectionParameters. Credential, URL,
        /// token and cloud strings go through EncryptConnectionString, while the other fields are
        /// copied as they are.
        /// </summary>
        internal static ConnectionParameters EncryptConnectionParameters(bool fromPublish, RelationalConnectionProperties connectionProperties, string selectedDatasource, PublishServerModel publishModel)
        {
            // Stays None when no data source name is given, so the PostgreSQL ODBC case below
            // cannot match.
            OdbcDbmsType localDataBaseServerType = OdbcDbmsType.None;
            if (!string.IsNullOrEmpty(selectedDatasource))
            {
                // Looks up the selected data source in RdbDictionary by name and reads its ODBC
                // server type.
                localDataBaseServerType = (DataSourceWizardViewModel.RdbDictionary[selectedDatasource] as RelationalConnectionProperties).DataEngine.OdbcDbmsServerType;
            }

            // True only when a publish model exists, it is not itself in extract mode, and the
            // connection type is in the listed set. Because && binds tighter than ||, the
            // PostgreSQL check applies only to ODBC and the DataEngine.IsExtractMode check applies
            // only to OdbcWithOledbJoinedExcel. Example: an SQL connection with
            // publishModel.IsExtractMode false gives true, and with fromPublish true the modified
            // parameters are used.
            bool isExtractMode = publishModel != null && !publishModel.IsExtractMode &&
                                 (connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.SQL ||
                                  connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.ODBC && localDataBaseServerType == OdbcDbmsType.PostGreSQL ||
                                  connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.Odata ||
                                  connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.RDF ||
                                  connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.Excel ||
                                  connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.Authenticator ||
                                  connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.CloudExtractor ||
                                  connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.OdbcWithOledbJoinedExcel && connectionProperties.DataEngine.IsExtractMode);

            ConnectionParameters connectionParam = new ConnectionParameters();
            // Set for every record, even though only some fields pass through
            // EncryptConnectionString. AuthenticationType, Database, FilePath and similar fields
            // are copied unchanged.
            connectionParam.IsEncrypted = true;
            connectionParam.UserName = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.UserName : connectionProperties.ConnectionParameters.UserName);
            connectionParam.Password = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.Password : connectionProperties.ConnectionParameters.Password);
            // For a parameterized Excel connection, a URL of the form base@Currentuser
            // (case-insensitive) has everything from the @ onward replaced by the current user's
            // name. For example, "site/@CURRENTUSER" with user "user1" becomes "site/user1". Any
            // text after a second @ is dropped. This rewrites the Url on connectionProperties
            // itself, so the change outlives this call.
            if (connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.Excel && connectionProperties.ConnectionParameters.IsParameterized)
            {
                string[] sharepointUrl = connectionProperties.ConnectionParameters.Url.Split('@');
                if (sharepointUrl.Length > 1 && sharepointUrl[1].Equals("Currentuser", StringComparison.InvariantCultureIgnoreCase)
                    && (Application.Current.MainWindow as MainWindow).UserManager.CurrentUser != null)
                {
                    connectionProperties.ConnectionParameters.Url = sharepointUrl[0] + (Application.Current.MainWindow as MainWindow).UserManager.CurrentUser.UserName;
                }
            }
            // Read after the substitution above, so the stored Url carries the user name instead
            // of the Currentuser marker, unless the publish model's modified parameters are the
            // ones chosen.
            connectionParam.Url = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.Url : connectionProperties.ConnectionParameters.Url);
            connectionParam.ServerName = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.ServerName : connectionProperties.ConnectionParameters.ServerName);
            connectionParam.AuthenticationType = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.AuthenticationType : connectionProperties.ConnectionParameters.AuthenticationType;
            connectionParam.Database = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.Database : connectionProperties.ConnectionParameters.Database;
            connectionParam.FilePath = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.FilePath : connectionProperties.ConnectionParameters.FilePath;
            connectionParam.Separator = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.Separator : connectionProperties.ConnectionParameters.Separator;
            connectionParam.PortNumber = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.PortNumber : connectionProperties.ConnectionParameters.PortNumber;
            connectionParam.ServiceName = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.ServiceName : connectionProperties.ConnectionParameters.ServiceName;
            connectionParam.ServerType = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.ServerType : connectionProperties.ConnectionParameters.ServerType;
            connectionParam.IsDnsConnection = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.IsDnsConnection : connectionProperties.ConnectionParameters.IsDnsConnection;
            connectionParam.DsnName = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.DsnName : connectionProperties.ConnectionParameters.DsnName;
            connectionParam.DsnType = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.DsnType : connectionProperties.ConnectionParameters.DsnType;
            connectionParam.AccessToken = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.AccessToken : connectionProperties.ConnectionParameters.AccessToken);
            connectionParam.ScreenName = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.ScreenName : connectionProperties.ConnectionParameters.ScreenName;
            connectionParam.RefreshToken = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.RefreshToken : connectionProperties.ConnectionParameters.RefreshToken);
            connectionParam.WebResourcesTypes = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.WebResourcesTypes : connectionProperties.ConnectionParameters.WebResourcesTypes;
            connectionParam.OdbcDriverName = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.OdbcDriverName : connectionProperties.ConnectionParameters.OdbcDriverName;
            connectionParam.AccountKey = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.AccountKey : connectionProperties.ConnectionParameters.AccountKey);
            connectionParam.AccountName = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.AccountName : connectionProperties.ConnectionParameters.AccountName);
            connectionParam.AzureAccessKey = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.AzureAccessKey : connectionProperties.ConnectionParameters.AzureAccessKey;
            connectionParam.ClientID = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.ClientID : connectionProperties.ConnectionParameters.ClientID);
            connectionParam.ClientSecret = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.ClientSecret : connectionProperties.ConnectionParameters.ClientSecret);
            connectionParam.OAuthRedirectURL = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.OAuthRedirectURL : connectionProperties.ConnectionParameters.OAuthRedirectURL);
            connectionParam.IsRegisteredApp = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.IsRegisteredApp : connectionProperties.ConnectionParameters.IsRegisteredApp;
            connectionParam.IsAccessToken = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.IsAccessToken : connectionProperties.ConnectionParameters.IsAccessToken;
            connectionParam.GrantType = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.GrantType : connectionProperties.ConnectionParameters.GrantType;
            connectionParam.AuthorizationUrl = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.AuthorizationUrl : connectionProperties.ConnectionParameters.AuthorizationUrl);
            connectionParam.AccessTokenUrl = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.AccessTokenUrl : connectionProperties.ConnectionParameters.AccessTokenUrl);
            connectionParam.OAuthUserName = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.OAuthUserName : connectionProperties.ConnectionParameters.OAuthUserName);
            connectionParam.OAuthPassword = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.OAuthPassword : connectionProperties.ConnectionParameters.OAuthPassword);
            connectionParam.TokenName = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.TokenName : connectionProperties.ConnectionParameters.TokenName);
            connectionParam.CloudType = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.CloudType : connectionProperties.ConnectionParameters.CloudType);
            connectionParam.CloudLink = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.CloudLink : connectionProperties.ConnectionParameters.CloudLink);
            connectionParam.ServerFileName = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.ServerFileName : connectionProperties.ConnectionParameters.ServerFileName;
            connectionParam.ServerFileExtension = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.ServerFileExtension : connectionProperties.ConnectionParameters.ServerFileExtension;
            connectionParam.FileType = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.FileType : connectionProperties.ConnectionParameters.FileType;
            connectionParam.ItemId = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.ItemId : connectionProperties.ConnectionParameters.ItemId;
            connectionParam.CloudUserName = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.CloudUserName : connectionProperties.ConnectionParameters.CloudUserName);
            connectionParam.CloudPassword = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.CloudPassword : connectionProperties.ConnectionParameters.CloudPassword);
            connectionParam.IsCloud = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.IsCloud : connectionProperties.ConnectionParameters.IsCloud;
            connectionParam.IsLocal = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.IsLocal : connectionProperties.ConnectionParameters.IsLocal;
            // IsParameterized always comes from connectionProperties, even when every other field
            // is taken from the publish model.
            connectionParam.IsParameterized = connectionProperties.ConnectionParameters.IsParameterized;
            connectionParam.RequestType = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.RequestType : connectionProperties.ConnectionParameters.RequestType;
            connectionParam.AcceptType = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.AcceptType : connectionProperties.ConnectionParameters.AcceptType;
            connectionParam.IsParameterQuery = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.IsParameterQuery : connectionProperties.ConnectionParameters.IsParameterQuery;
            connectionParam.Headers = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.Headers : connectionProperties.ConnectionParameters.Headers;
            connectionParam.ParametersQueryList = isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.ParametersQueryList : connectionProperties.ConnectionParameters.ParametersQueryList;
            connectionParam.RawValue = EncryptConnectionString(isExtractMode && fromPublish ? publishModel.ModifiedConnectionParameters.RawValue : connectionProperties.ConnectionParameters.RawValue);

            return connectionParam;
        }
    }
}
