using DashboardApplication.DataConnection.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;

namespace DashboardApplication.Modules
{
    /// <summary>
    /// RelationalConnectionProperties class
    /// </summary>
    public class RelationalConnectionProperties : ViewModel.ViewModelBase, ICloneable, IDisposable
    {
        private bool _canWrite;
        /// <summary>
        /// Initializes a new instance of the <see cref="RelationalConnectionProperties" /> class.
        /// </summary>
        public RelationalConnectionProperties()
        {
            // The lists start empty rather than null; Dispose sets them to null.
            this.SchemaDetails = new List<SchemaInfo>();
            this.TablePositions = new List<TablePosition>();
            this.Reports = new RelationalReportCollection();
        }

        public bool CanWrite
        {
            get { return _canWrite; }
            set
            {
                _canWrite = value;
                OnPropertyChanged("CanWrite");
            }
        }

        bool isDipMode;

        public bool IsDipMode
        {
            get { return isDipMode; }
            set
            {
                isDipMode = value;
                OnPropertyChanged("IsDipMode");
            }
        }

        /// <summary>
        /// Gets or sets ConnectionParameters.
        /// </summary>
        public ConnectionParameters ConnectionParameters { get; set; }

        /// <summary>
        /// Gets or sets ConnectionString.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets DataEngine.
        /// </summary>
        public RelationalEngine DataEngine { get; set; }

        /// <summary>
        /// Gets or sets Reports.
        /// </summary>
        public RelationalReportCollection Reports { get; set; }

        /// <summary>
        /// Gets or sets Data Provider.
        /// </summary>
        public string DataProvider { get; set; }

        private string _dataSourceDescription;
        /// <summary>
        /// Gets or sets DataSourceDescription.
        /// </summary>
        public string DataSourceDescription
        {
            get
            {
                return this._dataSourceDescription;
            }

            set
            {
                this._dataSourceDescription = value;
                this.OnPropertyChanged("DataSourceDescription");
            }
        }

        private string _dataSourceName;
        /// <summary>
        /// Gets or sets DataSourceName.
        /// </summary>
        public string DataSourceName
        {
            get
            {
                return this._dataSourceName;
            }

            set
            {
                this._dataSourceName = value;
                this.OnPropertyChanged("DataSourceName");
            }
        }
        /// <summary>
        /// Gets or sets DataSourceId.
        /// </summary>
        public Guid DataSourceId { get; set; }

        /// <summary>
        /// Gets or sets ExtractedDataFilePath.
        /// </summary>
        public string ExtractedDataFilePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the data source is saved as it stands.
        /// </summary>
        public bool IsPersisted { get; set; }

        /// <summary>
        /// Gets or sets TableRelation.
        /// </summary>
        public DataTable TableRelation { get; set; }

        /// <summary>
        /// Gets or sets TempConnectionString.
        /// </summary>
        public string TempConnectionString { get; set; }

        /// <summary>
        /// Gets or sets TempConnectionType.
        /// </summary>
        public ConnectionProviderType TempConnectionType { get; set; }

        /// <summary>
        /// Gets or sets TempOdbcDbmsServerType.
        /// </summary>
        public OdbcDbmsType TempOdbcDbmsServerType { get; set; }

        /// <summary>
        /// Gets or sets SchemaDetails.
        /// </summary>
        internal List<SchemaInfo> SchemaDetails { get; set; }

        /// <summary>
        /// Gets or sets TablePositions.
        /// </summary>
        internal List<TablePosition> TablePositions { get; set; }

        /// <summary>
        /// Gets or sets WorkBook.
        /// </summary>
        internal IWorkbook WorkBook { get; set; }

        /// <summary>
        /// Clone method
        /// </summary>
        /// <returns>Instance of RelationalConnectionProperties</returns>
        public object Clone()
        {
            // ConnectionParameters is shared by reference with the clone; TableRelation and
            // TablePositions are copied. CanWrite, DataSourceId, ExtractedDataFilePath, WorkBook
            // and Reports are not copied, so the clone gets a fresh empty Reports collection.
            RelationalConnectionProperties relationalConnectionProperties = new RelationalConnectionProperties()
            {
                DataProvider = this.DataProvider,
                DataSourceName = this.DataSourceName,
                DataSourceDescription = this.DataSourceDescription,
                TableRelation = this.TableRelation != null ? this.TableRelation.Copy() : null,
                TablePositions = this.TablePositions != null ? new List<TablePosition>(this.TablePositions) : null,
                ConnectionParameters = this.ConnectionParameters,
                ConnectionString = this.ConnectionString,
                TempConnectionString = this.TempConnectionString,
                TempConnectionType = this.TempConnectionType,
                TempOdbcDbmsServerType = this.TempOdbcDbmsServerType,
                SchemaDetails = this.SchemaDetails,
                IsDipMode = this.IsDipMode
            };

            // Before the engine is cloned, the source engine's OriginalSchemaInfoCollection is
            // overwritten with this instance's SchemaDetails, so both engines carry the current
            // schema. SchemaDetails must be non-null whenever an engine is set.
            if (this.DataEngine != null)
            {
                this.DataEngine.OriginalSchemaInfoCollection.Clear();
                this.DataEngine.OriginalSchemaInfoCollection.AddRange(this.SchemaDetails);
                relationalConnectionProperties.DataEngine = this.DataEngine.Clone() as RelationalEngine;
            }

            // This replaces the shared list set above with per-item clones, so schema edits on
            // either copy stay separate.
            if (this.SchemaDetails != null)
            {
                relationalConnectionProperties.SchemaDetails = new List<SchemaInfo>();
                foreach (SchemaInfo info in this.SchemaDetails)
                {
                    relationalConnectionProperties.SchemaDetails.Add(info.Clone() as SchemaInfo);
                }
            }

            return relationalConnectionProperties;
        }

        /// <summary>
        /// After disposal the lists, workbook and engine are null, so a second call skips those
        /// blocks, though base.Dispose runs again each time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.Collect();
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The base is disposed before any of this instance's own resources are released.
                base.Dispose();
                if (SchemaDetails != null)
                {
                    // Clones hold their own SchemaDetails list, so clearing this one leaves them
                    // intact.
                    SchemaDetails.Clear();
                    SchemaDetails = null;
                }
                                                   
                if (WorkBook != null)
                {
                    WorkBook.Close();
                    WorkBook = null;
                }

                if (DataEngine != null)
                {
                    DataEngine.Dispose();
                    DataEngine = null;
                }

                if (TableRelation != null)
                {
                    // Clones hold their own copy of TableRelation, so clearing this one leaves
                    // theirs intact.
                    TableRelation.Clear();
                    TableRelation = null;
                }

                if (TablePositions != null)
                {
                    // Clones hold their own TablePositions list in the same way, so theirs is
                    // left intact.
                    TablePositions.Clear();
                    TablePositions = null;
                }
            }
        }
    }
}
