/*
 * Repairs a dashboard after its data source is reconnected to a new schema, and builds schema
 * trees for query-mode tables. ResetReportAfterReconnect walks each report of the current
 * dashboard: it empties blended reports whose join relations no longer hold, and for reports on
 * the designer's active data source it strips elements that point at invalid columns through
 * GetValidReports before rebuilding them. GetExpressionForReconnectedTable gathers the old data
 * source's expression fields under one shared "Expression Fields" node, rewriting each kept
 * expression against the new schema through GetExpressionColumn. SetQueryTableView appends one
 * table node per call to SchemaInfoCollection, and GetSqlConnectionString formats a SQL Server
 * connection string for the chosen authentication. CODE_ANALYSIS is defined so that the
 * SuppressMessage attributes below are kept, since that attribute is conditional on this symbol.
 */
#define CODE_ANALYSIS
#pragma warning disable 168
namespace DashboardApplication.ViewModel
{
    #region using directions

using DashboardApplication.DataConnection.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using DashboardApplication.Localization;
using System.ServiceModel;
    using Microsoft.AnalysisServices.AdomdClient;
    using Microsoft.AnalysisServices;
    using Npgsql;
    using System.Data.SQLite;
    using Microsoft.WindowsAzure.Storage;
    using Microsoft.WindowsAzure.Storage.Auth;
    using Kent.Boogaart.KBCsv;

    #endregion

    public partial class MainWindowViewModel : ViewModelBase
    {
        public ConnectionProviderType ConnectionProviderType { get; set; }

        /// <summary>
        /// Schema tree built up by SetQueryTableView; each call appends one table node, and it is
        /// created on first use if still null.
        /// </summary>
        internal List<SchemaInfo> SchemaInfoCollection { get; set; }

        /// <summary>
        /// Read by GetExpressionColumn; when it holds parameters and an expression uses a dashboard
        /// parameter, their schemas join the lookup used to rewrite that expression.
        /// </summary>
        public List<DashboardParameter> DynamicQueryParameters { get; set; }

        internal CurrentUser User { get; set; }        

        /// <summary>
        /// Fills relationalReport.Reports from currentDashboardReport.Reports; reports that are
        /// neither failing blended reports nor on the designer's active data source are not added
        /// at all.
        /// </summary>
        private void ResetReportAfterReconnect(List<FieldInfo> listOfInvalidColumns, RelationalEngine relationalDataEngine, List<FieldInfo> listofFields, List<SchemaInfo> listOfNewSchema, DashboardReport relationalReport, DashboardReport currentDashboardReport)
        {
            foreach (RelationalReport relationalData in currentDashboardReport.Reports)
            {
                // A blended report is emptied when any join relation is invalid or the engine has
                // no join relations; a blended report with valid relations falls through to the
                // data source check below.
                if (IsBlendingControl(relationalData))
                {
                    if (NotValidRelationship(relationalData, relationalDataEngine.MultiDataSourceJoinRelations) || relationalDataEngine.MultiDataSourceJoinRelations.Count == 0)
                    {
                        // Every element list is cleared but the report itself is kept and added,
                        // so the widget survives the reconnect with no bound fields.
                        relationalData.ColumnElements.Clear();
                        relationalData.RowElements.Clear();
                        relationalData.Calculations.Clear();
                        relationalData.KpiElements.Clear();
                        relationalData.FilterElements.Clear();
                        relationalData.CustomWidgetElements.Clear();
                        relationalReport.Reports.Add(relationalData);
                        continue;
                    }
                }

                // Only reports bound to the data source currently open in the data design view are
                // repaired; the comparison is an exact string match on the name.
                if (relationalData.DataSourceName == (App.Current.MainWindow as MainWindow).DashboardDesigner.DataDesignView.ViewModel.DataSourceName)
                {
                    // A null list skips pruning, so the report goes to SetRelationalReports with
                    // all its elements intact.
                    if (listOfInvalidColumns != null)
                    {
                        #region reports

                        GetValidReports(relationalData, listOfInvalidColumns);

                        #endregion
                    }


                    // The rebuilt report, not the pruned input, is what goes into
                    // relationalReport.
                    RelationalReport validReport = this.SetRelationalReports(relationalData, listOfNewSchema, listofFields, relationalDataEngine);
                    relationalReport.Reports.Add(validReport);
                }
            }
            
        }

        /// <summary>
        /// Gets the epression for reconnected table.
        /// </summary>
        /// <param name="oldDatasource">The old datasource.</param>
        /// <param name="newListOfSchemaInformation">The new list of schema information.</param>
        /// <param name="listOfInvalidColumns">The list of invalid columns.</param>
        /// <param name="newConnectionType">New type of the connection.</param>
        /// <param name="newOdbcDbmsType">New type of the odbc DBMS.</param>
        public void GetExpressionForReconnectedTable(DataSource oldDatasource, List<SchemaInfo> newListOfSchemaInformation, List<FieldInfo> listOfInvalidColumns, ConnectionProviderType newConnectionType, OdbcDbmsType newOdbcDbmsType, RelationalEngine dataEngine)
        {
            // One node serves every table in the loop, so expression fields from all tables of the
            // old source collect under the same parent.
            SchemaInfo schemainfo = new SchemaInfo();
            List<SchemaInfo> newListOfSchemaInfo = new List<SchemaInfo>();
            foreach (Table table in oldDatasource.TreeViewSchemaInfo)
            {
                schemainfo.ColumnName = "Expression Fields";
                schemainfo.Caption = "Expression Fields";
                schemainfo.IsExpression = true;
                schemainfo.IsSelected = true;
                schemainfo.TreeNodeType = NodeType.Table;
                schemainfo.Key = "[Expression].[Fields]";
                schemainfo.UniqueColumnName = "Expression Fields";
                // Only fields flagged IsExpression are carried over; plain columns come from the
                // new schema instead.
                IEnumerable<FieldInfo> expression = table.Fields.Where(i => i.IsExpression);
                List<FieldInfo> allExpWithoutHierarchy = new List<FieldInfo>();
                List<FieldInfo> haveHierarchy = new List<FieldInfo>();

                foreach (FieldInfo exp in expression)
                {
                    int count = 0;
                    MatchCollection matchesList = default(MatchCollection);

                    // The lazy group captures each bracketed name on its own: "[Sales] + [Cost]"
                    // yields two matches, with group 1 holding "Sales" and "Cost".
                    string pattern = string.Format("\\[(.*?)\\]");

                    matchesList = Regex.Matches(exp.Expression.DisplayText, pattern);

                    foreach (Match column in matchesList)
                    {
                        // count adds one for every child caption in the new schema that equals a
                        // bracketed name, so a caption found in two tables counts twice.
                        newListOfSchemaInformation.ForEach(j =>
                        {
                            j.SchemaInfoCollection.ForEach(k => { if (k.Caption.Equals(column.Groups[1].Value)) count++; });
                        });
                    }

                    // With "[Sales] + [Cost]" and each caption found once, count is 2 and equals
                    // the match count, so the expression is placed first; if a name is missing, or
                    // a caption appears in two tables, the counts differ and it goes to the later
                    // list.
                    if (matchesList.Count == count)
                        haveHierarchy.Add(exp);
                    else
                        allExpWithoutHierarchy.Add(exp);
                }

                // Expressions whose names all resolve come first in the processing order, ahead of
                // the others.
                haveHierarchy.AddRange(allExpWithoutHierarchy);

                foreach (FieldInfo expItem in haveHierarchy)
                {
                    // An expression is dropped if either its raw or its formatted text contains
                    // the key of any invalid column; the check reads the strings from before
                    // GetExpressionColumn rewrites them, and listOfInvalidColumns must be non-null
                    // here.
                    if (!listOfInvalidColumns.Any(i => expItem.Expression.Expression.Contains(i.Key) || expItem.Expression.FormattedExpression.Contains(i.Key)))
                    {
                        // Copies the field's settings onto a new schema child, with its expression
                        // rebuilt for the new connection and its parent set to the shared
                        // expression node.
                        SchemaInfo expSchema = new SchemaInfo()
                        {
                            ColumnName = expItem.ColumnName,
                            Caption = expItem.Caption,
                            UniqueColumnName = expItem.UniqueColumnName,
                            Key = expItem.Key,
                            DataType = expItem.DataType,
                            ActualDataType = expItem.ActualDataType,
                            DefaultDataType = expItem.DefaultDataType,
                            IsDataTypeChanged = expItem.IsDataTypeChanged,
                            IsExpression = expItem.IsExpression,
                            IsAggregation = expItem.IsAggregation,
                            Expression = this.GetExpressionColumn(expItem, newListOfSchemaInformation, newConnectionType, newOdbcDbmsType, dataEngine),
                            Parent = schemainfo,
                            DateTimeFormat = expItem.DateTimeFormat,
#pragma warning disable CS0618 // 'FieldType.Unknown' is obsolete: 'Instead of using FieldType or Column type. Use SchemaInfo DataType property to check ColumnType.'
                            ColumnType = expItem.ColumnType == FieldType.Unknown ? FieldType.Field : expItem.ColumnType,
#pragma warning restore CS0618 // 'FieldType.Unknown' is obsolete: 'Instead of using FieldType or Column type. Use SchemaInfo DataType property to check ColumnType.'
                            SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), expItem.SummaryType),
                            Format = expItem.Format,
                            FormatProperties = expItem.FormatProperties,
                            DataSourceName = oldDatasource.Name,
                            CustomColumnType = expItem.CustomColumnType,
                            IsSelected = true,
                            IsInclude = expItem.IsInclude,
                            TableName = expItem.TableName,
                            ShowGrandTotal = expItem.ShowGrandTotal
                        };
                        // Values are copied item by item into the new node's own list rather than
                        // sharing the field's list.
                        expSchema.Values.AddRange(expItem.Values);

                        // The shared node is added to the schema list exactly when its child count
                        // becomes one, so it enters the list once, however many expressions
                        // follow.
                        schemainfo.SchemaInfoCollection.Add(expSchema);
                        if (newListOfSchemaInformation != null && schemainfo.SchemaInfoCollection.Count > 0 && schemainfo.SchemaInfoCollection.Count <= 1)
                        {
                            newListOfSchemaInformation.Add(schemainfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the table view.
        /// </summary>
        /// <param name="datasourceName">Name of the datasource.</param>
        /// <param name="tableColumnInfo">The table column information.</param>
        public void SetQueryTableView(string query, bool isQueryMode, string datasourceName, DataTable tableColumnInfo, RelationalEngine dataEngine)
        {
            // In query mode the engine gets the query text; otherwise its query settings are left
            // as they were.
            if (isQueryMode)
            {
                dataEngine.QueryText = query;
                dataEngine.IsQueryMode = true;
            }
            this.SchemaInfoCollection = this.SchemaInfoCollection ?? new List<SchemaInfo>();
            // Caption, column name, unique name, key and data source name of the table node are
            // all the data source name itself.
            this.SchemaInfoCollection.Add(new SchemaInfo
            {
                Caption = datasourceName,
                ColumnName = datasourceName,
                UniqueColumnName = datasourceName,
                Key = datasourceName,
                DataSourceName = datasourceName,
                Parent = this.SetParentSchemaInfo(),
                TreeNodeType = NodeType.Table,
                IsSelected = true
            });

            // The loop covers only the node just added. Nodes from earlier calls keep their own
            // columns.
            SchemaInfo k = this.SchemaInfoCollection.Last();
            // Each DataColumn of the table becomes a child node whose key is the name in brackets,
            // for example "Amount" becomes "[Amount]".
            foreach (DataColumn columnInfo in tableColumnInfo.Columns)
            {
                // ActualDataType keeps the CLR type name, such as "Int32", while DataType and
                // DefaultDataType hold the name ManagedType maps it to, so both start out equal.
                k.SchemaInfoCollection.Add(new SchemaInfo
                {
                    ColumnName = columnInfo.ColumnName,
                    Caption = columnInfo.ColumnName,
                    Parent = k,
                    IsSelected = true,
                    UniqueColumnName = columnInfo.ColumnName,
                    DataSourceName = datasourceName,
                    TreeNodeType = NodeType.ColumnType,
                    ActualDataType = columnInfo.DataType.Name,
                    DataType = ManagedType.GetManagedType(columnInfo.DataType.Name).Name,
                    DefaultDataType = ManagedType.GetManagedType(columnInfo.DataType.Name).Name,
                    Key = "[" + columnInfo.ColumnName + "]"
                });
            }
        }

        /// <summary>
        /// Sets the schema information.
        /// </summary>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Performance", "CA1822: Mark members as static")]
        public SchemaInfo SetParentSchemaInfo()
        {
            // Builds a new parent on each call, captioned with the localized table-information
            // text, whose own parent is an empty SchemaInfo.
            return new SchemaInfo 
            {    
                Caption = ResourceWrapper.InfoHelperTableInformation,
                ColumnName = ResourceWrapper.InfoHelperTableInformation,
                UniqueColumnName = ResourceWrapper.InfoHelperTableInformation,
                Key = ResourceWrapper.InfoHelperTableInformation,
                Parent = new SchemaInfo()
            };
        }
        /// <summary>
        /// Gets the SQL connection string.
        /// </summary>
        /// <param name="authenticationType">Type of the authentication.</param>
        /// <param name="datasourceItem">The datasource item.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Performance", "CA1822: Mark members as static")]
        public string GetSqlConnectionString(AuthenticationType authenticationType, Parameters datasourceItem)
        {
            // Server, database, user and password are inserted as given, using the invariant
            // culture.
            switch (authenticationType)
            {
                // For server "srv" and database "Sales" this returns "Data Source =
                // srv;Trusted_Connection = true; Initial Catalog = Sales;
                // MultipleActiveResultSets=True".
                case AuthenticationType.Windows:
                    return string.Format(
                        CultureInfo.InvariantCulture,
                        "Data Source = {0};Trusted_Connection = true; Initial Catalog = {1}; MultipleActiveResultSets=True",
                        datasourceItem.ServerName,
                        datasourceItem.DatabaseName);
                // SQL Server authentication puts the user name and password into the string
                // itself.
                case AuthenticationType.SQLServer:
                    return string.Format(
                        CultureInfo.InvariantCulture,
                        "Data Source = {0}; User ID = {1}; Password = {2}; Initial Catalog = {3}; MultipleActiveResultSets = True",
                        datasourceItem.ServerName,
                        datasourceItem.UserName,
                        datasourceItem.Password,
                        datasourceItem.DatabaseName);
                // Any other authentication type yields an empty string instead of an exception.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the expression column.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="newSchemaInfo">The new schema info.</param>
        /// <param name="newConnectionType">New type of the connection.</param>
        /// <param name="newOdbcDbmsType">New type of the odbc DBMS.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Performance", "CA1822: Mark members as static")]
        public ExpressionColumn GetExpressionColumn(FieldInfo expression, List<SchemaInfo> newSchemaInfo, ConnectionProviderType newConnectionType, OdbcDbmsType newOdbcDbmsType, RelationalEngine dataEngine)
        {
            // Flattens one level: the children of every new schema node go into a single lookup
            // list, while the top-level nodes themselves are passed separately.
            ObservableCollection<SchemaInfo> listOfSchemaInfo = new ObservableCollection<SchemaInfo>();
            newSchemaInfo.ForEach(schema =>
            {
                schema.SchemaInfoCollection.ForEach((item) =>
                {
                    listOfSchemaInfo.Add(item);
                });
            });
            // Parameter schemas are added only when the expression uses a dashboard parameter and
            // dynamic parameters exist.
            if (expression.Expression.IsDashboardParameter && this.DynamicQueryParameters != null && this.DynamicQueryParameters.Count > 0)
            {
                ObservableCollection<SchemaInfo> dashboardParameterSchemas = new ObservableCollection<SchemaInfo>();
                this.DynamicQueryParameters.ForEach(dashboardparameter =>
                {
                    // A clone of each stored parameter is passed instead of the stored object
                    // itself.
                    DynamicParameterViewModel.SetOriginalSchemainfoForParameters(dashboardparameter.Clone() as DashboardParameter).ToList().ForEach(i =>
                    {
                        dashboardParameterSchemas.Add(i);
                    });
                });
                dashboardParameterSchemas.ForEach((item) =>
                {
                     listOfSchemaInfo.Add(item);
                });
            }
            ExpressionStringGeneration expressionStringGeneration = new ExpressionStringGeneration(newConnectionType, newOdbcDbmsType);
            expressionStringGeneration.DataEngine = dataEngine;
            // Both strings are generated from the display text, differing only in the boolean
            // flag: false fills Expression and true fills FormattedExpression.
            expression.Expression.Expression = expressionStringGeneration.MultipleTableExpressionFormat(newSchemaInfo, expression.Expression.DisplayText, false, listOfSchemaInfo);
            expression.Expression.FormattedExpression = expressionStringGeneration.MultipleTableExpressionFormat(newSchemaInfo, expression.Expression.DisplayText, true, listOfSchemaInfo);

            // The field's own ExpressionColumn is changed in place and returned, so the caller's
            // FieldInfo also carries the rewritten strings.
            return expression.Expression;
        }

        /// <summary>
        /// Gets the valid reports.
        /// </summary>
        /// <param name="item">The item.</param>
        public static void GetValidReports(RelationalReport item, List<FieldInfo> listOfInvalidColumns)
        {
            // Elements are collected first and removed afterwards, so no collection is changed
            // while it is being enumerated.
            List<SchemaInfo> listOfInvalidReports = new List<SchemaInfo>();
            List<SchemaInfo> listOfInvalidKpi = new List<SchemaInfo>();
            #region column elements

                   foreach (SchemaInfo innerItem in item.ColumnElements)
                       listOfInvalidColumns.ForEach(
                           invalidColumn =>
                               {
                                   // An element is invalid if its column name equals an invalid
                                   // column's name, its condition measure name contains it, or its
                                   // weight column has that name; the Contains test means invalid
                                   // "Cost" also matches a condition measure "CostPrice".
                                   if (innerItem.ColumnName.Equals(invalidColumn.ColumnName))
                                       listOfInvalidReports.Add(innerItem);
                                   else if (innerItem.ConditionMeasureName != null && innerItem.ConditionMeasureName.Contains(invalidColumn.ColumnName))
                                       listOfInvalidReports.Add(innerItem);
                                   else if (innerItem.WeightColumn!=null && innerItem.WeightColumn.ColumnName.Equals(invalidColumn.ColumnName))
                                       listOfInvalidReports.Add(innerItem);
                               });

                   foreach (SchemaInfo item1 in listOfInvalidReports)
                       item.ColumnElements.Remove(item1);

            #endregion

            #region kpi element

            // KPIs are matched on keys, not column names: a KPI whose actual or target column key
            // contains an invalid column's key is dropped.
            foreach (SchemaInfo innerItem in item.KpiElements)
                            listOfInvalidColumns.ForEach(
                                invalidColumn =>
                                {
                                    if (innerItem.KpiInfo.ActualColumn.Key.Contains(invalidColumn.Key))
                                        listOfInvalidKpi.Add(innerItem);
                                    else if (innerItem.KpiInfo.TargetColumn.Key.Contains(invalidColumn.Key))
                                        listOfInvalidKpi.Add(innerItem);
                                });

                        // The removed column elements are still in the list here, so a KPI whose
                        // actual or target key contains one of their names also goes; for example
                        // removing column "Sales" drops a KPI keyed "[Orders].[Sales]".
                        listOfInvalidReports.ForEach(
                            report => item.KpiElements.ForEach(
                                        kpiitem =>
                                            {
                                                if (kpiitem.KpiInfo.ActualColumn.Key.Contains(report.ColumnName))
                                                    listOfInvalidKpi.Add(kpiitem);
                                                else if (kpiitem.KpiInfo.TargetColumn.Key.Contains(report.ColumnName))
                                                    listOfInvalidKpi.Add(kpiitem);
                                            }
                                    )
                        );

                        foreach (SchemaInfo item1 in listOfInvalidKpi)
                            item.KpiElements.Remove(item1);

                        // Both lists are cleared only after the KPI pass, so each later section
                        // starts empty.
                        listOfInvalidReports.Clear();
                        listOfInvalidKpi.Clear();

            #endregion

            #region row elements

                    foreach (SchemaInfo innerItem in item.RowElements)
                        listOfInvalidColumns.ForEach(invalidColumn =>
                        {
                            if (innerItem.ColumnName.Equals(invalidColumn.ColumnName))
                                listOfInvalidReports.Add(innerItem);
                            else if (innerItem.ConditionMeasureName != null && innerItem.ConditionMeasureName.Contains(invalidColumn.ColumnName))
                                listOfInvalidReports.Add(innerItem);
                            else if (innerItem.WeightColumn != null && innerItem.WeightColumn.ColumnName.Equals(invalidColumn.ColumnName))
                                listOfInvalidReports.Add(innerItem);
                        });

                    foreach (SchemaInfo item1 in listOfInvalidReports)
                        item.RowElements.Remove(item1);

                    listOfInvalidReports.Clear();

            #endregion
            #region calculation elements

                    foreach (SchemaInfo innerItem in item.Calculations)
                        listOfInvalidColumns.ForEach(invalidColumn =>
                        {
                            if (innerItem.ColumnName.Equals(invalidColumn.ColumnName))
                                listOfInvalidReports.Add(innerItem);
                            else if (innerItem.ConditionMeasureName != null && innerItem.ConditionMeasureName.Contains(invalidColumn.ColumnName))
                                listOfInvalidReports.Add(innerItem);
                            else if (innerItem.WeightColumn != null && innerItem.WeightColumn.ColumnName.Equals(invalidColumn.ColumnName))
                                listOfInvalidReports.Add(innerItem);
                        });

                    foreach (SchemaInfo item1 in listOfInvalidReports)
                        item.Calculations.Remove(item1);

                    listOfInvalidReports.Clear();

            #endregion
            #region filter elements

                    foreach (SchemaInfo innerItem in item.FilterElements)
                        listOfInvalidColumns.ForEach(invalidColumn =>
                        {
                            if (innerItem.ColumnName.Equals(invalidColumn.ColumnName))
                                listOfInvalidReports.Add(innerItem);
                            else if (innerItem.ConditionMeasureName != null && innerItem.ConditionMeasureName.Contains(invalidColumn.ColumnName))
                                listOfInvalidReports.Add(innerItem);
                            else if (innerItem.WeightColumn != null && innerItem.WeightColumn.ColumnName.Equals(invalidColumn.ColumnName))
                                listOfInvalidReports.Add(innerItem);
                        });

                    foreach (SchemaInfo item1 in listOfInvalidReports)
                        item.FilterElements.Remove(item1);

                    listOfInvalidReports.Clear();

            #endregion
            #region topnfilter elements

                    // Only elements marked IsTop are checked, by whether their top measure name
                    // contains an invalid column's name.
                    foreach (SchemaInfo innerItem in item.TopNFilterElements)
                        listOfInvalidColumns.ForEach(invalidColumn =>
                        {
                            if (innerItem.IsTop && innerItem.TopMeasureName.Contains(invalidColumn.ColumnName))
                                listOfInvalidReports.Add(innerItem);
                        });

                    foreach (SchemaInfo item1 in listOfInvalidReports)
                        item.TopNFilterElements.Remove(item1);

            #endregion
            #region measure and on top elements

                    // The list is not cleared after the top-N pass, so entries collected there are
                    // also passed to Remove on SummaryElements.
                    foreach (SchemaInfo innerItem in item.SummaryElements)
                    {
                        listOfInvalidColumns.ForEach(invalidColumn =>
                        {
                            if (innerItem.ColumnName.Equals(invalidColumn.ColumnName))
                                listOfInvalidReports.Add(innerItem);
                        });
                        // Every expression summary element is removed whether or not it names an
                        // invalid column.
                        if (innerItem.IsExpression)
                            listOfInvalidReports.Add(innerItem);
                    }

                    foreach (SchemaInfo item1 in listOfInvalidReports)
                        item.SummaryElements.Remove(item1);

            #endregion
        }
    }
    #region suppression
#pragma warning restore 168
    #endregion
}
