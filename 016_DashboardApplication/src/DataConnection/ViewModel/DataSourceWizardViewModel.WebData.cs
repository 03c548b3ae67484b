namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.ViewModel.DataConnection;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Helpers;
    using Syncfusion.Dashboard.Base.Data.Json;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Json.Base;
    using Syncfusion.Dashboard.Json.Base.Connection;

    /// <summary>
    /// The schema the wizard reads for a web data (REST API) connection, for JSON answers and for
    /// data files.
    /// </summary>
    public partial class DataSourceWizardViewModel : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>The schema read for the data source that the metadata file describes.</summary>
        private List<SchemaInfo> schemaCollection;

        /// <summary>The name the metadata file is kept under while it is read.</summary>
        private string fileName;

        /// <summary>The file type of the data the connector answers with.</summary>
        private FileTypeInfo fileType;

        /// <summary>The address where the connector's requests are authorized.</summary>
        private string authorizationUrl;

        /// <summary>The connection type of the data source that the metadata file describes.</summary>
        private ConnectionProviderType connectionType;

        /// <summary>The connection settings of the data source that the metadata file describes.</summary>
        private ConnectionSettings DataSourceConnectionProperty;

        /// <summary>
        /// Ends the wait of a web data connection: hands the schema that was read to the data
        /// design view and closes the wizard, or keeps the wizard open when nothing was read.
        /// </summary>
        /// <param name="sender">The wizard window.</param>
        private void IsReconnectWaitingBoxShow(object sender)
        {
            this.WaitingBox.IsBusy = false;
            if (this.SchemaInfoCollection == null || this.SchemaInfoCollection.Count == 0 || this.DataSourceConnectionProperty == null)
            {
                Keyboard.Focus(sender as DataSourceWizard);
                return;
            }

            this.iEventAggregator.GetEvent<PubSubDataConnectionEvent>().Publish(new DataConnectionEventArgs
            {
                ForceRefresh = this.IsReconnect,
                NewConnectionString = this.DataSourceConnectionProperty.IsEncrypted ? RelationalEngine.DecryptConnectionString(this.DataSourceConnectionProperty.ConnectionString) : this.DataSourceConnectionProperty.ConnectionString,
                NewConnectionType = this.connectionType,
                NewOdbcDbmsType = this.DataSourceConnectionProperty.OdbcDbmsServerType,
                FileType = this.fileType,
                SchemaInfoCollection = this.SchemaInfoCollection
            });
            this.IsClose = true;
        }

        /// <summary>
        /// Reads the tables of JSON that a web source answered with (or of a JSON file) into the
        /// wizard's schema. Tables chosen before keep the fields the JSON still holds.
        /// </summary>
        /// <param name="isJsonFile">Whether <paramref name="path"/> names a JSON file to read.</param>
        /// <param name="jsonText">The JSON text, when it is not read from a file.</param>
        /// <param name="path">The file or address the JSON comes from.</param>
        /// <returns>False when the JSON cannot be read, when fields chosen before are gone, or when
        /// only the JSON schema is being edited: the JSON schema designer then takes over.</returns>
        internal bool TryToGenerateJsonTableSchemaInformation(bool isJsonFile, string jsonText, string path)
        {
            try
            {
                JsonConnectionDetails details = JsonDataProvider.GetJsonConnectionDetails(isJsonFile, jsonText, path);
                bool isColumnsSame = true;
                if (this.JsonDataInfo != null && this.JsonDataInfo.JsonTableInfoCollection.Count > 0)
                {
                    int fieldCount = this.JsonDataInfo.JsonTableInfoCollection.Sum(table => table.SelectedJsonSchemas.Count);
                    JsonDataProvider.RefreshJsonSchemaInformation(details, this.JsonDataInfo.JsonTableInfoCollection);
                    isColumnsSame = fieldCount == this.JsonDataInfo.JsonTableInfoCollection.Sum(table => table.SelectedJsonSchemas.Count);
                }
                else
                {
                    this.JsonDataInfo = new JsonDataInfo();
                    this.JsonDataInfo.JsonTableInfoCollection.Add(JsonDataProvider.GetJsonSourceTableWithAllSchemaInfos(details));
                }

                this.JsonDataInfo.ResultantJsonTables = JsonDataProvider.GetJsonTables(details, this.JsonDataInfo.JsonTableInfoCollection);
                this.SchemaInfoCollection = JsonDataInfo.GetTableSchemaInfoCollection(this.JsonDataInfo.ResultantJsonTables);
                return isColumnsSame && !this.IsEditingJsonSchemaOnly;
            }
            catch (Exception exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
                return false;
            }
        }

        /// <summary>
        /// Reads the tables of a data file into the wizard's table schema: a CSV or text file (split
        /// by the file panel's separator; a TSV file by tabs), an XER file, or a workbook opened with the password given.
        /// </summary>
        /// <param name="extension">The extension of the file, such as ".csv".</param>
        /// <param name="password">The password of a protected workbook, or null.</param>
        /// <param name="connectionString">The connection string of the file data source.</param>
        private void PopulateFiles(string extension, string password, string connectionString)
        {
            string filePath = connectionString.Split(';')[0].Replace("FilePath = ", string.Empty).Trim();
            switch ((extension ?? string.Empty).ToLowerInvariant())
            {
                case ".tsv":
                    // The data design view copies the file into the extract by the panel's separator too.
                    this.FileViewModel.Model.Separator = '\t';
                    goto case ".csv";
                case ".csv":
                case ".txt":
                    this._tableSchemaInfos = new CsvSchemaInfoHelper(filePath) { SeparatorSymbol = this.FileViewModel.Model.Separator }.GetTableColumnInfo();
                    break;
                case ".json":
                    this.TryToGenerateJsonTableSchemaInformation(true, null, filePath);
                    this._tableSchemaInfos = this.SchemaInfoCollection;
                    break;
                case ".xer":
                    this._tableSchemaInfos = new XERSchemaInfoHelper(filePath).GetXERTableColumnInfo();
                    break;
                default:
                    // The workbook stays open: the data design view copies its sheets into the extract.
                    ExcelSchemaInfoHelper excelSchemaInfoHelper = new ExcelSchemaInfoHelper(connectionString, false) { PasswordString = password };
                    excelSchemaInfoHelper.PopulateSchemas();
                    this._tableSchemaInfos = excelSchemaInfoHelper.ListOfSchema;
                    this.Workbook = excelSchemaInfoHelper.Workbook;
                    this.ExcelEngine = excelSchemaInfoHelper.ExcelEngine;
                    break;
            }
        }
    }
}
