namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Model.DashboardCommandManager;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.ThriftHive.Base;

    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets or sets RemovedSchemasWhileRefresh
        /// </summary>
        private List<SchemaInfo> RemovedSchemasWhileRefresh { get; set; }
        #endregion
        #region Methods

        /// <summary>
        /// Collects the columns of the existing schemas that are no longer present in the refreshed schemas.
        /// </summary>
        /// <param name="tableSchemaInfo">Refreshed schema information</param>
        private void GetRemovedSchemaDetailsWhileRefresh(List<SchemaInfo> tableSchemaInfo)
        {
            var existingSchemas = new List<SchemaInfo>();
            var tableSchemas = new List<SchemaInfo>();
            tableSchemaInfo.ForEach(i =>
                    {
                        if (i.TreeNodeType == NodeType.Table || i.TreeNodeType == NodeType.View || i.TreeNodeType == NodeType.StoredProcedure)
                        {
                            tableSchemas.Add(i);
                        }
                        else
                        {
                            i.SchemaInfoCollection.ForEach(j =>
                                {
                                    if (j.TreeNodeType == NodeType.Table || j.TreeNodeType == NodeType.View || j.TreeNodeType == NodeType.StoredProcedure || j.TreeNodeType == NodeType.Column)
                                    {
                                        tableSchemas.Add(j);
                                    }
                                    else
                                    {
                                        j.SchemaInfoCollection.ForEach(k =>
                                        {
                                            if (k.TreeNodeType == NodeType.Table || k.TreeNodeType == NodeType.View || k.TreeNodeType == NodeType.StoredProcedure)
                                            {
                                                tableSchemas.Add(k);
                                            }
                                        });
                                    }
                                });
                        }
                    });
            SourceSchemaInformation.ForEach(i =>
            {
                if (i.TreeNodeType == NodeType.Table || i.TreeNodeType == NodeType.View || i.TreeNodeType == NodeType.StoredProcedure)
                {
                    existingSchemas.Add(i);
                }
                else
                {
                    i.SchemaInfoCollection.ForEach(j =>
                    {
                        if (j.TreeNodeType == NodeType.Table || j.TreeNodeType == NodeType.View || j.TreeNodeType == NodeType.StoredProcedure || j.TreeNodeType == NodeType.Column)
                        {
                            existingSchemas.Add(j);
                        }
                        else
                        {
                            j.SchemaInfoCollection.ForEach(k =>
                            {
                                if (k.TreeNodeType == NodeType.Table || k.TreeNodeType == NodeType.View || k.TreeNodeType == NodeType.StoredProcedure)
                                {
                                    existingSchemas.Add(k);
                                }
                            });
                        }
                    });
                }
            });
            this.RemovedSchemasWhileRefresh = new List<SchemaInfo>();
            existingSchemas.ForEach(i =>
                {
                    i.SchemaInfoCollection.ForEach(j =>
                           {
                               tableSchemas.ForEach(k =>
                                {
                                    if (i.UniqueColumnName == k.UniqueColumnName)
                                    {
                                        if (!k.SchemaInfoCollection.Any<SchemaInfo>(l => l.UniqueColumnName.Equals(j.UniqueColumnName)))
                                        {
                                            this.RemovedSchemasWhileRefresh.Add(j);
                                        }
                                    }
                                });
                           });
                });
        }

        /// <summary>
        /// To update schema default childs for selected schema information's
        /// </summary>
        /// <param name="listOfSchema">List of schema information</param>
        public void UpdateSchemaDefaultChild(IEnumerable<SchemaInfo> listOfSchema)
        {
            if (listOfSchema == null)
            {
                return;
            }

            foreach (SchemaInfo schemaInfo in listOfSchema)
            {
                schemaInfo.SchemaInfoCollection.Add(new SchemaInfo { Caption = "Tables", ColumnName = "Tables", UniqueColumnName = "Tables", Key = "Tables", Parent = schemaInfo });
                schemaInfo.SchemaInfoCollection.Add(new SchemaInfo { Caption = "Views", ColumnName = "Views", UniqueColumnName = "Views", Key = "Views", Parent = schemaInfo });
                if (this.SchemaProvider.IsStoredProcedureAvailable())
                {
                    schemaInfo.SchemaInfoCollection.Add(new SchemaInfo { Caption = "Stored Procedures", ColumnName = "Stored Procedures", UniqueColumnName = "Stored Procedures", Key = "Stored Procedures", Parent = schemaInfo });
                }
            }
        }

        /// <summary>
        /// To update schema default childs for selected schema information's when reconnecting
        /// </summary>
        /// <param name="listOfSchema">A list of schase information's</param>
        /// <param name="newConnectionType">A new connection type value</param>
        /// <param name="newOdbcType">A new ODBC type value</param>
        public static void UpdateSchemaDefaultChildforReconnect(IEnumerable<SchemaInfo> listOfSchema, ConnectionProviderType newConnectionType, OdbcDbmsType newOdbcType)
        {
            if (listOfSchema == null)
            {
                return;
            }

            foreach (SchemaInfo schemaInfo in listOfSchema)
            {
                schemaInfo.SchemaInfoCollection.Add(new SchemaInfo { Caption = "Tables", ColumnName = "Tables", UniqueColumnName = "Tables", Key = "Tables", Parent = schemaInfo });
                schemaInfo.SchemaInfoCollection.Add(new SchemaInfo { Caption = "Views", ColumnName = "Views", UniqueColumnName = "Views", Key = "Views", Parent = schemaInfo });
                if (newConnectionType == ConnectionProviderType.SqlServer || newOdbcType == OdbcDbmsType.SQLServer)
                {
                    schemaInfo.SchemaInfoCollection.Add(new SchemaInfo { Caption = "Stored Procedures", ColumnName = "Stored Procedures", UniqueColumnName = "Stored Procedures", Key = "Stored Procedures", Parent = schemaInfo });
                }
            }
        }

        /// <summary>
        /// Used to execute the Collection Changed event for TableRelationShips by changing QueryParameters
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Collection event argument</param>
        internal void TableRelationShips_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.ConnectionOption == ConnectionOption.QueryBuilder && e.Action == NotifyCollectionChangedAction.Remove)
            {
                this.QueryParameters.Clear();
            }
        }

        /// <summary>
        /// Gets or sets the data of the dropped schema
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Gets or sets a value indicating what the action is :table-add
        /// </summary>
        public bool AddTable { get; set; }

        internal object DragEventArgs { get; set; }

        internal SchemaInfo ClonedSchema { get; set; }

        /// <summary>
        /// Gets or sets StoredProcCaption
        /// </summary>
        public string StoredProcCaption { get; set; }

        #region privateMethods

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
#endif
        /// <summary>
        /// To verify if hive server is running or not in cluster node
        /// </summary>
        /// <returns>Retuen true if Spark is not run</returns>
        private bool IsSparkNotRun()
        {
            string host = this.mainWindow.NameNodeIP;
            int port = 10001;
            HqlConnection vConn = new HqlConnection(host, port, HiveServer.HiveServer1);
            try
            {
                vConn.Open();
                vConn.Close();
                vConn = null;
                return false;
            }
            catch (Exception)
            {
                vConn = null;
                return true;
            }
        }

        private void DropTableSchema(object sender)
        {
            this.JoinEditorOpen = false;
            this.CanUploadFile = true;
            if (sender is DragEventArgs)
            {
                if ((sender as DragEventArgs).Data.GetData(typeof(DragAndDroppedControls)) != null)
                {
                    return;
                }
            }

            this.DragEventArgs = sender as DragEventArgs;
            DragEventArgs shemaInformation = (DragEventArgs)this.DragEventArgs;
            if (shemaInformation != null)
            {
                this.Data = shemaInformation.Data.GetData(typeof(SchemaInfo)) as SchemaInfo;
            }

            if (this.TextWiseSearch == "Column" && this.Data is SchemaInfo)
            {
                this.Data = this.FindColumnName(this.Data as SchemaInfo);
            }

            if (shemaInformation != null)
            {
                if ((this.DragEventArgs != null && !(shemaInformation.OriginalSource is ScrollableCanvas)) || this.Data == null)
                {
                    return;
                }
            }

            if (this.SchemaInfoCollectionDetails.Count > 0)
            {
                if (!(this.Data as SchemaInfo).IsExpanded)
                {
                    (this.Data as SchemaInfo).IsExpanded = true;
                    (this.Data as SchemaInfo).IsExpanded = false;
                }

                this.Data = this.UpdateUniqueColumnNames(this.Data as SchemaInfo, this.SchemaInfoCollectionDetails, this.ConnectionType, this.OdbcDbmsServerType, this.ConnectionString);
            }

            if (shemaInformation != null)
            {
                System.Windows.Point position = shemaInformation.GetPosition((ScrollableCanvas)shemaInformation.Source);

                DashboardCommandManagerInformation.SetCommand(new DataTableChangedCommand(this, this.TableSchemaViews.Count, this.Data as SchemaInfo, position.X, position.Y, true, false, this.Data as SchemaInfo));
            }

            this.command.Execute();
            this.UpdateDataSourceFile = true;

            DashboardCommandManagerInformation.EndTransaction();
        }

        /// <summary>
        /// To update unique name by using KeyValue to avoid name conflicts in schema tree
        /// </summary>
        /// <param name="schema">Current schema information to update the unique column names</param>
        /// <param name="schemaList">A schema information list</param>
        /// <param name="connectionType">Connection type value</param>
        /// <param name="odbcDmsType">ODBC DMS type value</param>
        /// <param name="connectionString">Connection string value</param>
        /// <returns>Current schema informations</returns>
        private SchemaInfo UpdateUniqueColumnNames(SchemaInfo schema, List<SchemaInfo> schemaList, ConnectionProviderType connectionType, OdbcDbmsType odbcDmsType, string connectionString)
        {
            List<SchemaInfo> schemaInformation = (schemaList.Where(item => item.Key == schema.Key)).ToList();

            if (schemaInformation.Count > 0)
            {
                schema = schema.Clone() as SchemaInfo;

                if (schemaInformation.Any(x => x.UniqueColumnName == schema.UniqueColumnName))
                {
                    int i = 1;

                    while (schemaInformation.Any(x => x.UniqueColumnName == schema.UniqueColumnName + "_" + i))
                    {
                        i++;
                    }

                    schema.UniqueColumnName = schema.UniqueColumnName + "_" + i;
                    schema.Caption = schema.Caption + "_" + i;
                }

                schema.SchemaInfoCollection.ForEach(k =>
                {
                    k.UniqueColumnName = HideComma(schema.UniqueColumnName + "_" + k.ColumnName);
                                        k.Key = RelationalEngine.GetKey(connectionType, odbcDmsType, schema.UniqueColumnName, k.ColumnName, connectionString);
                    k.Parent = schema;
                    k.ParentKey = schema.ParentKey;
                   
                    if (this.ConnectionType == ConnectionProviderType.Odbc && this.OdbcDbmsServerType == OdbcDbmsType.ApacheSpark)
                    {
                        k.UniqueColumnName = HideComma(schema.UniqueColumnName + "." + k.ColumnName);
                    }
                });
            }

            return schema;
        }
        internal SchemaInfo FindColumnName(SchemaInfo schema) 
        {
            if (schema.TreeNodeType == NodeType.Table || schema.TreeNodeType == NodeType.View)
            {
                this._originalSourceSchema.ForEach(item =>
                {
                    if (this._connectionType != ConnectionProviderType.AzureStorageExplorer)
                    {
                        item.SchemaInfoCollection.ForEach(tables =>
                        {
                            tables.SchemaInfoCollection.ForEach(tableNames =>
                            {
                                if (schema.Key == tableNames.Key)
                                {
                                    schema.SchemaInfoCollection = tableNames.SchemaInfoCollection;
                                }
                            });
                        });
                    }
                    else
                    {
                        if (schema.Key == item.Key)
                        {
                            schema.SchemaInfoCollection = item.SchemaInfoCollection;
                        }
                    }
                });

                return schema;
            }

            return schema;
        }
        #endregion
        #endregion
    }
}
