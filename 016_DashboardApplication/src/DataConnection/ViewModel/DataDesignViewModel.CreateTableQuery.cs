/*
 * Works out the data design state for a relational report: whether the current schema selection
 * differs from what a saved report uses, how an "Expression Fields" group node is added to
 * SchemaInfoCollectionDetails, which data sources and cloned schemas a report draws on, and the
 * query text shown for the current connection. The shared state is SchemaInfoCollectionDetails,
 * the top-level nodes whose SchemaInfoCollection children hold the columns, together with
 * DataEngine, ConnectionType and GeneratedQuery. AddPreviousExpressionFields reads the stored
 * entry for DataSourceName in DataSourceWizardViewModel.RdbDictionary, adds the expression node,
 * and then calls GenerateCreateTableQuery for some providers. The query method only writes
 * GeneratedQuery and logs it, so it should run after the node collection, filters and relations
 * are final.
 */
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.HelperClasses;
using Syncfusion.Dashboard.Base.Report;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Odbc;
using System.Linq;
using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base;
using System.Data;
using DashboardApplication.Helpers;
using Syncfusion.Dashboard.Base.Filter;

namespace DashboardApplication.DataConnection.ViewModel
{
    #region References

    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Windows;
    using System.Windows.Input;
    using Helpers;
    using Syncfusion.Dashboard.Base.Helpers;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Collections.ObjectModel;
    using Json;
    using Syncfusion.Dashboard.Base.Data.Helpers;
    using System.Data.Common;
    using System.Diagnostics;

    #endregion References

    /// <summary>
    /// Represents the Data Design ViewModel.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Returns the schema is modified or not
        /// </summary>
        internal bool CheckSsasSchemaModified(RelationalReport report)
        {
            // A column counts as removed when it sits two levels down (table, then schema, then
            // column), is deselected, and IsSchemaUsedInReport still finds it in the report, so
            // any single such column is enough to report a change.
            if (SchemaInfoCollectionDetails.Any(table => table.SchemaInfoCollection.SelectMany(schema => schema.SchemaInfoCollection).Any(schemas => !schemas.IsSelected && IsSchemaUsedInReport(report, schemas))))
                return true;
            // A calculated column directly under a table node that has been deselected is also a
            // change, whether or not the report uses it.
            if (SchemaInfoCollectionDetails.Any(table => table.SchemaInfoCollection.Any(schema => !schema.IsSelected && schema.CustomColumnType == FieldType.Calculated)))
                return true;
            // Collects every field the saved report binds, so captions can be compared with the
            // current selection below.
            List<SchemaInfo> oldSchemaInfoCollection = new List<SchemaInfo>();

            // Custom widgets keep their fields in CustomElements; other reports split them across
            // columns, rows and calculations, so only one of the two sources is read.
            if (report.IsCustomWidget)
            {
                foreach (CustomWidgetElements customwidget in report.CustomWidgetElements)
                {
                    oldSchemaInfoCollection.AddRange(customwidget.CustomElements.ToList());
                }
            }
            else
            {
                oldSchemaInfoCollection =
                    report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).ToList();
            }


            // A throwaway node that flattens the children of all top-level nodes into one list for
            // the caption check.
            SchemaInfo newSchemainfo = new SchemaInfo();

            SchemaInfoCollectionDetails.ForEach(i => newSchemainfo.SchemaInfoCollection.AddRange(i.SchemaInfoCollection));

            // Fields are matched by UniqueColumnName, so a renamed caption is a change: a report
            // field "Sales" whose current column now has the caption "Revenue" returns true here.
            if (oldSchemaInfoCollection.Any(item => newSchemainfo.SchemaInfoCollection.Any(i => i.UniqueColumnName == item.UniqueColumnName && i.Caption != item.Caption)))
                return true;

            // With no removal, deselected calculation or renamed caption found, the result depends
            // only on CheckChangesSsas.
            return CheckChangesSsas(report);
        }

        /// <summary>
        /// Add ExpressionFields for Expression Support
        /// </summary>
        public void AddPreviousExpressionFields()
        {
            // Nothing happens unless the wizard already holds an entry for this data source, since
            // every step below reads that entry.
            if (DataSourceWizardViewModel.RdbDictionary.Count > 0 && DataSourceWizardViewModel.RdbDictionary.ContainsKey(DataSourceName))
            {
                // Computed once, before either branch can add the node, so a second pass with the
                // node present adds nothing. The two branches test Count == 1 and Count >= 2, so
                // at most one runs per call.
                bool noExpression = SchemaInfoCollectionDetails.All(i => i.Key != ExpressionKey);
                if (DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails.Count == 1 & noExpression)
                {
                    // Single-table case: the expression columns are read from the children of the
                    // first schema detail, not from a separate expression node.
                    SchemaInfo newExpressionField = new SchemaInfo();
                    var expressionFields =
                        (DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails.FirstOrDefault()).SchemaInfoCollection.Where
                            (exp => exp.IsExpression);
                    // The parent of the first schema detail becomes the parent of each copied
                    // column; a column keeps its own parent only when that is null.
                    SchemaInfo expParent = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails.FirstOrDefault().Parent;
                    // The group node is added only when at least one expression column exists, but
                    // the query below is generated either way.
                    if (expressionFields.Any())
                    {
                        newExpressionField.ColumnName = "Expression Fields";
                        newExpressionField.Caption = "Expression Fields";
                        newExpressionField.UniqueColumnName = "Expression Fields";
                        newExpressionField.IsExpression = true;
                        newExpressionField.IsSelected = true;
                        newExpressionField.TreeNodeType = NodeType.Expression;
                        newExpressionField.Key = ExpressionKey;
                        // Each copy is a new SchemaInfo marked as an expression with no summary
                        // and selected, taking name, key, type, expression, format, data source,
                        // caption and table from the stored column.
                        foreach (SchemaInfo schemaInfo in expressionFields.Select(expItem =>
                            new SchemaInfo
                            {
                                ColumnName = expItem.ColumnName,
                                UniqueColumnName = expItem.UniqueColumnName,
                                Key = expItem.Key,
                                DataType = expItem.DataType,
                                IsExpression = true,
                                Expression = expItem.Expression,
                                ColumnType = FieldType.Expression,
                                SummaryType = SummaryType.None,
                                Format = expItem.Format,
                                FormatProperties = expItem.FormatProperties,
                                DataSourceName = expItem.DataSourceName,
                                Parent = expParent ?? expItem.Parent,
                                Caption = expItem.Caption,
                                IsSelected = true,
                                TableName = expItem.TableName
                            }))
                        {
                            newExpressionField.SchemaInfoCollection.Add(schemaInfo);
                        }
                        SchemaInfoCollectionDetails.Add(newExpressionField);
                    }
                    //Query is not auto generating when we are adding new datasource(single table),so needed to generate the query when we are adding the new datasource(single table) 
                    if (!IsQueryMode && DataEngine.ConnectionOption != ConnectionOption.StoreProcedure)
                    {
                        GenerateCreateTableQuery();
                    }
                }
                // Several-table case: the wizard entry is expected to hold its own node keyed by
                // ExpressionKey, whose children are cloned into a fresh group node.
                if (DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails.Count >= 2 & noExpression)
                {
                    SchemaInfo expressionColumn = new SchemaInfo
                    {
                        ColumnName = "Expression Fields",
                        Caption = "Expression Fields",
                        UniqueColumnName = "Expression Fields",
                        IsExpression = true,
                        IsSelected = true,
                        TreeNodeType = NodeType.Expression,
                        Key = ExpressionKey
                    };
                    // When the wizard entry has no expression node, no node is added and only the
                    // query step below can run.
                    var expressionField = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails
                        .Find(i => i.Key == ExpressionKey);
                    if (expressionField != null)
                    {
                        for (int i = 0; i < expressionField.SchemaInfoCollection.Count; i++)
                        {
                            // Children are copied once per Key, so two stored children sharing a
                            // key yield one clone, the first one met.
                            if (expressionColumn.SchemaInfoCollection.All(ex => ex.Key != expressionField.SchemaInfoCollection[i].Key))
                            {
                                expressionColumn.SchemaInfoCollection.Add(expressionField.SchemaInfoCollection[i].Clone() as SchemaInfo);
                            }
                        }
                        // noExpression is already known to be true here, so this check normally
                        // adds the new node.
                        if (SchemaInfoCollectionDetails.All(schema => schema.Key != ExpressionKey))
                            SchemaInfoCollectionDetails.Add(expressionColumn);
                        else
                        {
                            var expressionColumns =
                                SchemaInfoCollectionDetails.Find(schema => schema.Key != ExpressionKey);
                            foreach (var scInfo in expressionColumn.SchemaInfoCollection.Where((schema) => !expressionColumns.SchemaInfoCollection.Contains(schema)))
                            {
                                expressionColumns.SchemaInfoCollection.Add(scInfo);
                            }
                        }
                    }
                    // Only the ODBC test depends on query mode; SQLITE, NPGSQL, ODBCANSI and HIVE
                    // regenerate the query in either mode.
                    if ((!IsQueryMode && ConnectionType == ConnectionProviderType.ODBC) || ConnectionType == ConnectionProviderType.SQLITE ||
                        ConnectionType == ConnectionProviderType.NPGSQL || ConnectionType == ConnectionProviderType.ODBCANSI || ConnectionType == ConnectionProviderType.HIVE)
                    {
                        GenerateCreateTableQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the DataSource names upon loading and Schema collection with respect to the DataSource names
        /// </summary>

        public static Tuple<List<string>, List<SchemaInfo>> GetBlendingDataSourcesAndSchemas(RelationalReport relationalReport)
        {
            // Returns two lists in step: the distinct data source names the report uses and clones
            // of every original schema of those sources. A null report gives two empty lists.
            List<SchemaInfo> schemaNames = new List<SchemaInfo>();
            List<string> datasources = new List<string>();
            if (relationalReport != null)
            {
                if (relationalReport != null)
                {
                    // Each element list adds its DataSourceName once, in first-seen order,
                    // comparing with Equals so the match is case-sensitive.
                    relationalReport.ColumnElements.ForEach(i =>
                     {
                         // Only column elements are checked for null items here, so null items
                         // are skipped in this list alone.
                         if (i != null && i.DataSourceName != null &&
                             !datasources.Any(j => j.Equals(i.DataSourceName)))
                         {
                             datasources.Add(i.DataSourceName);
                         }
                     });
                    relationalReport.RowElements.ForEach(i =>
                    {
                        if (i.DataSourceName != null && !datasources.Any(j => j.Equals(i.DataSourceName)))
                        {
                            datasources.Add(i.DataSourceName);
                        }
                    });
                    relationalReport.Calculations.ForEach(i =>
                    {
                        if (i.DataSourceName != null && !datasources.Any(j => j.Equals(i.DataSourceName)))
                        {
                            datasources.Add(i.DataSourceName);
                        }
                    });
                    // Custom widget elements are scanned as well, so a source used only by a
                    // widget is still listed.
                    foreach (var customWidget in relationalReport.CustomWidgetElements)
                    {
                        customWidget.CustomElements.ForEach(i =>
                        {
                            if (i.DataSourceName != null && !datasources.Any(j => j.Equals(i.DataSourceName)))
                            {
                                datasources.Add(i.DataSourceName);
                            }
                        });
                    }
                }

                // The report's own source is appended only when elements already named at least
                // one source; a report whose elements name none returns empty lists even with
                // DataSourceName set.
                if (datasources.Count > 0 && !string.IsNullOrEmpty(relationalReport.DataSourceName) &&
                    !datasources.Contains(relationalReport.DataSourceName))
                {
                    datasources.Add(relationalReport.DataSourceName);
                }
                foreach (var datasource in datasources)
                {
                    // Each listed name is used as an index into RdbDictionary with no key check,
                    // so every source the report names needs a loaded wizard entry.
                    foreach (var schema in DataSourceWizardViewModel.RdbDictionary[datasource].DataEngine.OriginalSchemaInfoCollection)
                    {
                        // Each schema is added as a clone rather than as the engine's own
                        // instance.
                        schemaNames.Add(schema.Clone() as SchemaInfo);
                    }
                }
            }
            return new Tuple<List<string>, List<SchemaInfo>>(datasources, schemaNames);
        }

        /// <summary>
        /// Generate the Create table Query.
        /// </summary>
        internal void GenerateCreateTableQuery()
        {
            // With nothing selected the preview query is cleared and logged, and no helper or
            // provider branch is reached.
            if (SchemaInfoCollectionDetails.Count == 0)
            {
                GeneratedQuery = string.Empty;
                DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Generated Query", GeneratedQuery);
                DashboardApplication.DesignerLogManager.EventLogger.LogEvent("Executing the GenerateCreateTableQuery() method", DashboardApplication.DesignerLogManager.EventLogger.Module.DataDesign, DashboardApplication.DesignerLogManager.EventLogger.LogLevel.Debug);

                return;
            }

            // Every helper receives the main window's current dynamic parameters before the switch
            // picks one, so whichever helper builds the query sees them; the SQLite helpers
            // created below take DataEngine.DashboardParameters instead.
            _sqlQueryHelper.DashboardParameters = mainWindowViewModel.DynamicQueryParameters;
            _SqliteQueryHelper.DashboardParameters = mainWindowViewModel.DynamicQueryParameters;
            _postgreSqlQueryHelper.DashboardParameters = mainWindowViewModel.DynamicQueryParameters;
            _hiveQueryHelper.DashboardParameters = mainWindowViewModel.DynamicQueryParameters;
            _oracleQueryHelper.DashboardParameters = mainWindowViewModel.DynamicQueryParameters;
            _mySqlQueryHelper.DashboardParameters = mainWindowViewModel.DynamicQueryParameters;


            if (DataEngine != null)
            {
                // In engine query mode the text written by the user is kept as is; only when none
                // is stored is text built by GenerateQueryText.
                if (DataEngine.IsQueryMode)
                {
                    if (DataEngine.QueryText != null)
                    {
                        this.GeneratedQuery = DataEngine.QueryText;
                    }
                    else
                    {
                        this.GeneratedQuery = this.GenerateQueryText().ToString();
                    }

                    DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Generated Query", GeneratedQuery);
                    DashboardApplication.DesignerLogManager.EventLogger.LogEvent("Executing the GenerateCreateTableQuery() method", DashboardApplication.DesignerLogManager.EventLogger.Module.DataDesign, DashboardApplication.DesignerLogManager.EventLogger.LogLevel.Debug);

                    return;
                }
            }

            // Each provider builds the query with its own helper; a provider or ODBC server type
            // with no matching case leaves GeneratedQuery as it was before the call.
            switch (this.ConnectionType)
            {
                case ConnectionProviderType.ODBC:
                case ConnectionProviderType.ODBCANSI:
                    {
                        // Plain ODBC, and ODBC-ANSI pointed at SQL Server, share the SQL Server
                        // helper; other ODBC-ANSI servers are split by type below.
                        if ((ConnectionType == ConnectionProviderType.ODBC) || ((ConnectionType == ConnectionProviderType.ODBCANSI) && OdbcDbmsServerType == OdbcDbmsType.sqlserver))
                        {
                            {
                                if (this.ConnectionOption == ConnectionOption.StoreProcedure && this.IsQueryMode)
                                {
                                    foreach (var query in new ObservableCollection<QueryParameters>())
                                    {
                                        this.StoreProcParameterInfo.ParameterCollection.Add(query);
                                    }

                                    this.Parameters = DataEngine.Parameters;

                                    // The stored procedure query is "EXEC", the procedure name and
                                    // then the argument text built by
                                    // GetStoredProcedureSchemaQuery from the engine's parameters,
                                    // which are copied into Parameters first.
                                    this.GeneratedQuery = "EXEC " + this.StoreProcParameterInfo.StoredProcedureName + " " + ExecuteStoredProcedureEngine.GetStoredProcedureSchemaQuery(Parameters);
                                }
                                else if (this.IsQueryMode)
                                {
                                    // In query mode, expression nodes are left out of the node
                                    // list passed to the helper; in table mode the full list,
                                    // expression nodes included, goes to the helper.
                                    this.GeneratedQuery = this._sqlQueryHelper.GetQueryFromParent(SchemaInfoCollectionDetails.Where(i => !i.IsExpression).ToList(), this.InitialFilterList, this.DataEngine.TableRelations);
                                }
                                else
                                {
                                    this.GeneratedQuery = this._sqlQueryHelper.GetQueryFromParent(SchemaInfoCollectionDetails, this.InitialFilterList, this.DataEngine.TableRelations);
                                }
                            }
                        }
                        else
                        {
                            // MySQL and Oracle follow the same query mode rule as the SQL Server
                            // branch, while SQLite and Hive always pass the full list.
                            switch (this.OdbcDbmsServerType)
                            {
                                case OdbcDbmsType.MySQL:
                                    {
                                        if (this.IsQueryMode)
                                        {
                                            this.GeneratedQuery = this._mySqlQueryHelper.GetQueryFromParent(SchemaInfoCollectionDetails.Where(i => !i.IsExpression).ToList(), this.InitialFilterList, this.DataEngine.TableRelations);
                                        }
                                        else
                                        {
                                            this.GeneratedQuery = this._mySqlQueryHelper.GetQueryFromParent(SchemaInfoCollectionDetails, this.InitialFilterList, this.DataEngine.TableRelations);
                                        }
                                    }

                                    break;

                                case OdbcDbmsType.Oracle:
                                    {
                                        if (this.IsQueryMode)
                                        {
                                            this.GeneratedQuery = this._oracleQueryHelper.GetQueryFromParent(SchemaInfoCollectionDetails.Where(i => !i.IsExpression).ToList(), this.InitialFilterList, this.DataEngine.TableRelations);
                                        }
                                        else
                                        {
                                            this.GeneratedQuery = this._oracleQueryHelper.GetQueryFromParent(SchemaInfoCollectionDetails, this.InitialFilterList, this.DataEngine.TableRelations);
                                        }
                                    }

                                    break;

                                case OdbcDbmsType.SQLite:
                                    {
                                        // A new SQLite helper is made on each call from the
                                        // engine's internal connection string, so its parameters
                                        // are set here from the engine rather than from the main
                                        // window.
                                        SqliteQueryHelper queryHelper = new SqliteQueryHelper(this.DataEngine.InternalConnectionString);
                                        queryHelper.DashboardParameters = this.DataEngine.DashboardParameters;
                                        // The SQLite text is passed with PreviewRowsCount through
                                        // HiveQueryHelper.SelectTopQuery, the same wrapper used
                                        // for Hive.
                                        this.GeneratedQuery = HiveQueryHelper.SelectTopQuery(queryHelper.GetQueryFromParent(SchemaInfoCollectionDetails, this.InitialFilterList, this.DataEngine.TableRelations), this.PreviewRowsCount);
                                    }

                                    break;

                                case OdbcDbmsType.Hive:
                                    this.GeneratedQuery = HiveQueryHelper.SelectTopQuery(this._hiveQueryHelper.GetQueryFromParent(SchemaInfoCollectionDetails, this.InitialFilterList, this.DataEngine.TableRelations), this.PreviewRowsCount);
                                    break;
                            }
                        }
                    }

                    break;

                // PostgreSQL uses GenerateQueryFromParent rather than GetQueryFromParent, with the
                // same query mode filtering of expression nodes.
                case ConnectionProviderType.NPGSQL:
                    {
                        if (this.IsQueryMode)
                        {
                            this.GeneratedQuery = this._postgreSqlQueryHelper.GenerateQueryFromParent(SchemaInfoCollectionDetails.Where(i => !i.IsExpression).ToList(), this.InitialFilterList, this.DataEngine.TableRelations);
                        }
                        else
                        {
                            this.GeneratedQuery = this._postgreSqlQueryHelper.GenerateQueryFromParent(SchemaInfoCollectionDetails, this.InitialFilterList, this.DataEngine.TableRelations);
                        }
                    }

                    break;

                case ConnectionProviderType.SQLITE:
                    SqliteQueryHelper sqliteQueryHelper = new SqliteQueryHelper(this.DataEngine.InternalConnectionString);
                    // Only extract mode builds the SQLite query from parent nodes; otherwise the
                    // ANSI SQL helper builds a preview select that takes PreviewRowsCount as well
                    // as the nodes, relations and filters.
                    if (this.IsExtractMode)
                    {
                        sqliteQueryHelper.DashboardParameters = this.DataEngine.DashboardParameters;
                        if (this.IsQueryMode)
                        {
                            this.GeneratedQuery = sqliteQueryHelper.GetQueryFromParent(SchemaInfoCollectionDetails.Where(i => !i.IsExpression).ToList(), this.InitialFilterList, this.DataEngine.TableRelations);
                        }
                        else
                        {
                            this.GeneratedQuery = sqliteQueryHelper.GetQueryFromParent(SchemaInfoCollectionDetails, this.InitialFilterList, this.DataEngine.TableRelations);
                        }
                    }
                    else
                    {
                        this.GeneratedQuery = this.odbcAnsiSqlHelper.GetSelectQueryForDatasourcePreview(SchemaInfoCollectionDetails, this.DataEngine.TableRelations, this.InitialFilterList, this.PreviewRowsCount);
                    }

                    break;
                case ConnectionProviderType.HIVE:
                    {
                        // Hive always passes the full node list and hands the result, with
                        // PreviewRowsCount, to SelectTopQuery.
                        this.GeneratedQuery = HiveQueryHelper.SelectTopQuery(this._hiveQueryHelper.GetQueryFromParent(SchemaInfoCollectionDetails, this.InitialFilterList, this.DataEngine.TableRelations), this.PreviewRowsCount);
                    }

                    break;

                case ConnectionProviderType.ESQLite:
                    // ESQLite follows the ODBC SQLite path: a fresh helper with the engine's
                    // parameters and the result passed through SelectTopQuery.
                    SqliteQueryHelper queryHelper1 = new SqliteQueryHelper(this.DataEngine.InternalConnectionString);
                    {
                        queryHelper1.DashboardParameters = this.DataEngine.DashboardParameters;
                        this.GeneratedQuery = HiveQueryHelper.SelectTopQuery(queryHelper1.GetQueryFromParent(SchemaInfoCollectionDetails, this.InitialFilterList, this.DataEngine.TableRelations), this.PreviewRowsCount);
                    }
                    break;
            }

            // The final text, even when unchanged by the switch, is added to the logger's
            // parameter dictionary under "Generated Query" and logged at debug level for the data
            // design module.
            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Generated Query", GeneratedQuery);
            DashboardApplication.DesignerLogManager.EventLogger.LogEvent("Executing the GenerateCreateTableQuery() method", DashboardApplication.DesignerLogManager.EventLogger.Module.DataDesign, DashboardApplication.DesignerLogManager.EventLogger.LogLevel.Debug);
        }
    }
}
