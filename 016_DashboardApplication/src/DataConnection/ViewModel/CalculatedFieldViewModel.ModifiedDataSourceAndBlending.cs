/*
 * Removes a calculated field's schema from the dashboard's active report and from a given
 * relational report, checks whether widgets still use a field, and sets a temporary connection
 * string for some providers. It also finds out whether an expression spans several related data
 * sources and builds the query parameters for such a blending expression. GetExpressionIsBlending
 * fills the shared DatasourceListForBlending and BlendingDatasourceName.
 * GetServerDataProviderParameters then reorders that list and reads both values, and
 * GetQueryForBlendingExpression turns the resulting parameters into a query. ExpressionResult
 * pairs a list of schemas with a message box result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using DashboardApplication.Commands;
using DashboardApplication.DashboardControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    ///     Represents viewmodel for CalculatedFieldView
    /// </summary>
    public partial class CalculatedFieldViewModel : ViewModelBase
    {
        /// <summary>
        /// Clears the active report first and then relationalReport. In each, it drops the first
        /// column, row and calculation entry whose Key equals schema.Key, and every KPI whose
        /// actual or target column has that key. A duplicate key in the column, row or calculation
        /// lists stays after one call.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public static void ChangeModifiedDataSource(DashboardReport relationalDataEngine, SchemaInfo schema,
            RelationalReport relationalReport)
        {
            var removeItem = new SchemaInfo();
            // First is only reached after Any has found a match, so it cannot throw here for want
            // of an element.
            if (relationalDataEngine.ActiveReport.ColumnElements.Any(item => item.Key == schema.Key))
            {
                removeItem = relationalDataEngine.ActiveReport.ColumnElements.First(i => i.Key == schema.Key);
                if (removeItem != null)
                    relationalDataEngine.ActiveReport.ColumnElements.Remove(removeItem);
            }

            if (relationalDataEngine.ActiveReport.RowElements.Any(item => item.Key == schema.Key))
            {
                removeItem = relationalDataEngine.ActiveReport.RowElements.First(i => i.Key == schema.Key);
                if (removeItem != null)
                    relationalDataEngine.ActiveReport.RowElements.Remove(removeItem);
            }

            if (relationalDataEngine.ActiveReport.Calculations.Any(item => item.Key == schema.Key))
            {
                removeItem = relationalDataEngine.ActiveReport.Calculations.First(i => i.Key == schema.Key);
                if (removeItem != null)
                    relationalDataEngine.ActiveReport.Calculations.Remove(removeItem);
            }

            // A KPI matches on either of its two columns, so removing a target column also drops
            // KPIs that use it only as the target.
            if (relationalDataEngine.ActiveReport.KpiElements.Any(item =>
                item.KpiInfo.ActualColumn.Key == schema.Key || item.KpiInfo.TargetColumn.Key == schema.Key))
            {
                // Matching KPIs are gathered first and removed in a second loop, because removing
                // from KpiElements inside the foreach over it would disturb the enumeration.
                var removeKpiList = new List<SchemaInfo>();

                foreach (var scheme in relationalDataEngine.ActiveReport.KpiElements)
                {
                    if (scheme.KpiInfo.ActualColumn.Key == schema.Key || scheme.KpiInfo.TargetColumn.Key == schema.Key)
                    {
                        removeKpiList.Add(scheme);
                    }
                }

                foreach (var item in removeKpiList)
                {
                    relationalDataEngine.ActiveReport.KpiElements.Remove(item);
                }
            }

            // The same removals repeat on the relational report, so an entry present there but not
            // in the active report is still removed.
            if (relationalReport.ColumnElements.Any(item => item.Key == schema.Key))
            {
                removeItem = relationalReport.ColumnElements.First(i => i.Key == schema.Key);
                if (removeItem != null)
                    relationalReport.ColumnElements.Remove(removeItem);
            }

            if (relationalReport.RowElements.Any(item => item.Key == schema.Key))
            {
                removeItem = relationalReport.RowElements.First(i => i.Key == schema.Key);
                if (removeItem != null)
                    relationalReport.RowElements.Remove(removeItem);
            }

            if (relationalReport.Calculations.Any(item => item.Key == schema.Key))
            {
                removeItem = relationalReport.Calculations.First(i => i.Key == schema.Key);
                if (removeItem != null)
                    relationalReport.Calculations.Remove(removeItem);
            }

            if (relationalReport.KpiElements.Any(item =>
                item.KpiInfo.ActualColumn.Key == schema.Key || item.KpiInfo.TargetColumn.Key == schema.Key))
            {
                var removeKpiList = new List<SchemaInfo>();

                foreach (var scheme in relationalReport.KpiElements)
                {
                    if (scheme.KpiInfo.ActualColumn.Key == schema.Key || scheme.KpiInfo.TargetColumn.Key == schema.Key)
                    {
                        removeKpiList.Add(scheme);
                    }
                }

                foreach (var item in removeKpiList)
                {
                    relationalReport.KpiElements.Remove(item);
                }
            }
        }

        /// <summary>
        ///     Find the configured columns in report
        /// </summary>
        private static bool FindConfiguredColumn(SchemaInfo schema, DashboardReport currentDashboardReport)
        {
            // Returns true as soon as a row, column or calculation in a matching widget's report
            // has schema.Key; KPI elements are not searched. A null schema gives false.
            if (schema == null) return false;
            // Widgets in the filter area are skipped, except a widget that is itself a
            // DashboardFilterArea.
            foreach (var items in currentDashboardReport.WidgetCollection.Values.Where(i =>
                !(i as DashboardControl).IsInFilterArea || i is DashboardFilterArea))
            {
                var widgetItems = items as IDashboardDataItem;
                // Only data widgets whose engine reads the same data source as the schema are
                // checked, so a key used under another data source does not count.
                if (widgetItems != null && widgetItems.DataEngine != null &&
                    widgetItems.DataEngine.DataSourceName == schema.DataSourceName)
                {
                    // The widget's report is looked up by the string form of its Tag.
                    var reportView =
                        widgetItems.CurrentDashboardReport.Reports.FindReportByName(items.Tag.ToString());
                    if (reportView.RowElements.Any(i => i.Key.Equals(schema.Key)))
                    {
                        return true;
                    }

                    if (reportView.ColumnElements.Any(i => i.Key.Equals(schema.Key)))
                    {
                        return true;
                    }

                    if (reportView.Calculations.Any(i => i.Key.Equals(schema.Key)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        ///<summary>
        /// Modifying Connection string in Connection Properties model for Stored procedures.
        ///</summary>
        internal void SetTempConnectionType(string internalConnectionString)
        {
            // For changing Connection string for Stored Procedures in CallableStatement.
            if (ConnectionType == ConnectionProviderType.SqlServer || ConnectionType == ConnectionProviderType.PostgreSql ||
                ConnectionType == ConnectionProviderType.MySql || ConnectionType == ConnectionProviderType.ODataCSDL ||
                ConnectionType == ConnectionProviderType.AzureSql || ConnectionType == ConnectionProviderType.PowerPivot ||
                (ConnectionType == ConnectionProviderType.Odbc && _odbcDbmsServerType == OdbcDbmsType.MySql ||
                ConnectionType == ConnectionProviderType.OData && IsExtractMode))
                _connectionProperties.TempConnectionString = internalConnectionString;
        }

        /// <summary>
        ///     Used to check whether the expression uses more than one related data source
        /// </summary>
        /// <param name="expression"></param>
        /// <returns>True if the expression is a blending expression</returns>
        public bool GetExpressionIsBlending(string expression, string selectedDataSourceName)
        {
            // The list is shared state read later by GetServerDataProviderParameters, so it is
            // emptied before being rebuilt from this expression.
            DatasourceListForBlending.Clear();

            TempSchemaForBlending.ForEach(schema => schema.SchemaInfoCollection.ForEach(delegate(SchemaInfo schemaInfo)
            {
                // A schema counts as used when its caption in brackets appears in the trimmed
                // expression. For example, "[Sales] + [Budget]", with Sales in source A and Budget
                // in source B, gives the list [A, B]; each source is added once however often its
                // columns appear.
                var columnName = string.Format(CultureInfo.InvariantCulture, "[{0}]", schemaInfo.Caption);

                if (expression.Trim().Contains(columnName.Trim()) &&
                    (!DatasourceListForBlending.Contains(schemaInfo.DataSourceName)))
                {
                    DatasourceListForBlending.Add(schemaInfo.DataSourceName);
                }
            }
                ));

            // If exactly one source was found and it is not the selected one, that source becomes
            // BlendingDatasourceName and the selected source is appended. For example, with A
            // selected and an expression using only B columns, the list becomes [B, A], which
            // counts as blending below.
            if (DatasourceListForBlending.Count == 1 &&
                selectedDataSourceName != DatasourceListForBlending[0])
            {
                BlendingDatasourceName = DatasourceListForBlending[0];
                DatasourceListForBlending.Add(selectedDataSourceName);
            }
            else
            {
                // Reached when no source, several sources, or only the selected source was found;
                // the selected source is then kept as the field's data source.
                BlendingDatasourceName = selectedDataSourceName;
            }

            // Check if more than one datasource is used in User EXpression, that means it is Blending Expression.
            if (DatasourceListForBlending.Count > 1)
            {
                // Check if Datasources used in the Expression have valid relationship.
                var multipleDataRelationships = BlendingDataEngine.BlendingEngines.First().MultiDataSourceJoinRelations;

                // To check whether multidatasource contains data join or custom sql query.
                if (multipleDataRelationships != null && multipleDataRelationships.Count > 0)
                {
                    // Every source in the list must have at least one required relationship; a
                    // single empty entry means a source cannot be joined, and the expression is
                    // not treated as blending.
                    var requiredRelationships = RelationalEngine.GetRequiredRelationship(DatasourceListForBlending, multipleDataRelationships);
                    if (requiredRelationships.Any(i => i.Value.Count == 0))
                    {
                        return false;
                    }
                    return true;
                }
            }
            // Reached with fewer than two sources or with no join relations on the first blending
            // engine.
            return false;
        }

        /// <summary>
        /// To get Query for User Expression which is Blending Expression
        /// </summary>
        public string GetQueryForBlendingExpression(string expression)
        {
            // The parameters are built first because that call reorders the sources; the
            // connection string, provider type and ODBC server type come from the first engine in
            // that order.
            var serverDataProviderParameters = this.GetServerDataProviderParameters(expression);
            var serverDataProvider = new ServerDataProvider(serverDataProviderParameters.RelationalEngines[0].ConnectionString,
                serverDataProviderParameters.RelationalEngines[0].ConnectionType, serverDataProviderParameters.RelationalEngines[0].OdbcDbmsServerType);
            return serverDataProvider.BlendingQueryBuilder.GetBlendingQuery(serverDataProviderParameters, false, true);
        }

        /// <summary>
        /// To get ServerDataProviderParameters required for BlendingQueryBuilder to get Blending Query
        /// </summary>
        public ServerDataProviderParameters GetServerDataProviderParameters(string body)
        {
            // Builds the calculated field's schema. It is named after the trimmed column name,
            // lowercased invariantly for OleDb connections, and takes its table name from the
            // parent of the first original column, so that collection must not be empty.
            var calculatedSchemaInfo = new SchemaInfo
            {
                DataType = "numeric",
                IsExpression = true,
                ColumnName = this.Model.TextColumnName.Trim(),
                Caption = this.Model.TextColumnName.Trim(),
                UniqueColumnName =
                    ConnectionType != ConnectionProviderType.OleDb
                        ? this.Model.TextColumnName.Trim()
                        : this.Model.TextColumnName.Trim().ToLower(CultureInfo.InvariantCulture),
                Key = this.GetExpressionSchemaKey(this.Model.TextColumnName.Trim()),
                TreeNodeType = NodeType.ItemNode,
                TableName = this._originalColumnInfoCollection[0].Parent.ColumnName,
                Expression =
                {
                    FormattedExpression = body,
                    Expression = this.Model.TextExpression,
                    DisplayText = this.Model.TextExpression.Trim(),
                    IsUserFilter = this._isUserFilter,
                    IsBlending = this.IsBlendingExpression,
                    BlendingDataSources = DatasourceListForBlending
                },
                IsSelected = true,
                ColumnType = FieldType.Calculation
            };
            // BlendingDatasourceName was chosen by GetExpressionIsBlending, which should run
            // before this method.
            calculatedSchemaInfo.DataSourceName = BlendingDatasourceName;

            /*Find this expression is aggregation or not*/
            calculatedSchemaInfo.IsAggregation = this.FindIsAggregation(this.Model.TextExpression);
            // An aggregating expression gets the Custom summary type, and a non-aggregating one
            // that carries Custom is switched to Sum, so Custom marks only aggregating
            // expressions.
            if (calculatedSchemaInfo.IsAggregation) calculatedSchemaInfo.SummaryType = SummaryType.Custom;
            else if (calculatedSchemaInfo.SummaryType == SummaryType.Custom)
                calculatedSchemaInfo.SummaryType = SummaryType.Sum;

            // The row range is set to start and end at 1, with IsBlending on and raw data fetching
            // off.
            var serverDataProviderParameters = new ServerDataProviderParameters
            {
                IsSelectQueryForServerModeFilterPopup = false,
                StartRowNumber = 1,
                EndRowNumber = 1,
                DatePagingInfo = null,
                IsRawDataFetching = false,
                IsBlending = true,
            };

            // Orders the sources by the join relations of the first blending engine. The engines
            // are added in that order, so RelationalEngines[0] supplies the original schemas and
            // relationships here and the connection in GetQueryForBlendingExpression.
            DatasourceListForBlending = RelationalEngine.GetDatasourceOrder(DatasourceListForBlending,
            BlendingDataEngine.BlendingEngines.First().MultiDataSourceJoinRelations); 

            if (serverDataProviderParameters.RelationalEngines == null)
            {
                serverDataProviderParameters.RelationalEngines = new List<RelationalEngine>();
            }

            foreach (var datasourceName in DatasourceListForBlending)
            {
                // First throws if an ordered source name has no matching blending engine.
                serverDataProviderParameters.RelationalEngines.Add(BlendingDataEngine.BlendingEngines.First(i => i.DataSourceName == datasourceName));
            }

            // The calculated field is the only entry in SchemaInfoCollection, and the original
            // schemas come from the first engine alone.
            serverDataProviderParameters.SchemaInfoCollection.Add(calculatedSchemaInfo);
            serverDataProviderParameters.OriginalSchemaInfoCollection.AddRange(serverDataProviderParameters.
                RelationalEngines[0].OriginalSchemaInfoCollection);
            // Relationships are narrowed to those needed by the ordered sources, again read from
            // the first engine's join relations.
            serverDataProviderParameters.MultipleDataRelationships =
                RelationalEngine.GetRequiredRelationship(DatasourceListForBlending, serverDataProviderParameters.
                RelationalEngines[0].MultiDataSourceJoinRelations);
            return serverDataProviderParameters;
        }
    }

    /// <summary>
    ///     Used to represent Expression result
    /// </summary>
    public class ExpressionResult
    {
        /// <summary>
        ///     SchemaInformation used to store a list of calculated fields schemainfo
        /// </summary>
        internal List<SchemaInfo> SchemaInformation;

        /// <summary>
        ///     Result used to store a message box result value
        /// </summary>
        internal MessageBoxResult Result;
    }
}
