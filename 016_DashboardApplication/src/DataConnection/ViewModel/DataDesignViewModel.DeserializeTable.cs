/*
 * Rebuilds the data-connection tree from saved Table records when a data source is reopened,
 * turning each table and field into SchemaInfo nodes. DeserializeTable picks a path from
 * ConnectionType: file-based providers, Access over ODBC, SalesForce and SSAS each get their own
 * routine, and every other provider goes to DeserializeTableOtherConnections. The file and general
 * routines fill the caller's schemaInfoCollection in place, collect expression fields into one
 * group node keyed by ExpressionKey, and return that group. They also write into shared state:
 * DataSourceWizardViewModel.SelectedField, SelectedTables, and the static TableNames, ViewNames
 * and StoredProcedureNames lists. Finally, they pass nodes to DeserializeDataSources or
 * DeserializeDataSource to be placed or queried.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using System.Windows.Input;
using Syncfusion.Server;
using System.Windows.Controls;
using System.Windows;
using System.Data.SQLite;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Engine;

using DashboardApplication.Modules;
using DashboardApplication.ViewModel;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Provide methods and properties which is used in DataConnection window to fill data in UI and binding data to UI.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// To Deserialize Table 
        /// </summary>
        /// <param name="schemaInfoCollection">List of Schema Info</param>
        /// <param name="tableCollection">Table Collection</param>
        /// <param name="uniqueColumnNames">Strings consist of Unique Column Names</param>
        /// <param name="selectedItems">List of selected Schemas</param>
        private void DeserializeTable(List<SchemaInfo> schemaInfoCollection, List<Table> tableCollection, List<string> uniqueColumnNames, List<SchemaInfo> selectedItems)
        {
            // File-based providers go through one routine, and the expression group it returns is
            // appended after the table nodes as one extra top-level node.
            if (ConnectionType == ConnectionProviderType.ExcelFiles || ConnectionType == ConnectionProviderType.XML || ConnectionType == ConnectionProviderType.CSV || ConnectionType == ConnectionProviderType.JsonFiles || ConnectionType == ConnectionProviderType.ParquetFiles)
            {
                SchemaInfo expressionSchemaInfo = DeserializeTableFilesTypeConnections(schemaInfoCollection, tableCollection);
                if (expressionSchemaInfo != null)
                {
                    schemaInfoCollection.Add(expressionSchemaInfo);
                }
            }
            else if (ConnectionType == ConnectionProviderType.ODBC && OdbcDbmsServerType == OdbcDbmsType.MSAccess)
            {
                // Access is reached through ODBC, so both the provider and the DBMS type must
                // match; other ODBC servers fall through to the general routine below.
                DeserializeTableForMsAccess(schemaInfoCollection, tableCollection);
            }
            else if (this.ConnectionType == ConnectionProviderType.SalesForce)
            {
                this.DeserializeTableForSalesForce(schemaInfoCollection, tableCollection);
            }
            else if (this.ConnectionType == ConnectionProviderType.SSAS)
            {
                this.DeserializeTableForSsas(schemaInfoCollection, tableCollection, uniqueColumnNames);
            }
            else
            {
                // Every remaining provider ends here, including ODBC servers other than Access.
                // The expression group this call returns is not appended to schemaInfoCollection
                // at this point.
                DeserializeTableOtherConnections(schemaInfoCollection, tableCollection, selectedItems);
            }
        }

        /// <summary>
        /// To Deserialize Table for Excel,Xml,csv
        /// </summary>
        /// <param name="schemaInfoCollection">List od Schema Info</param>
        /// <param name="tableCollection">Table Collection</param>
        /// <returns>SchemaInfo</returns>
        private SchemaInfo DeserializeTableFilesTypeConnections(List<SchemaInfo> schemaInfoCollection, List<Table> tableCollection)
        {
            // Created on the first expression field found in any table and then reused for all
            // later tables, so expression fields from several tables end up in one group.
            SchemaInfo expressionSchemaInfo = null;
            // Counts tables whose name is null or empty; null-named tables take their generated
            // name from it.
            int j = 0;
            tableCollection.ForEach(Schema =>
            {

                string tableName = Schema.Name;
                if (string.IsNullOrEmpty(Schema.Name))
                {
                    // Only a null name is replaced; an empty name is kept as is but still advances
                    // j. Example: two tables with null names become Table0 and Table1.
                    tableName = Schema.Name == null ? "Table" + j : Schema.Name;
                    j++;
                }

                // The name match is trimmed and case-insensitive. When the table already has a
                // node, all its fields, expression fields included, go to the shared SelectedField
                // list with the table name as Key instead of into the tree. A missing field type
                // becomes the lower-cased String type name.
                if (schemaInfoCollection.FirstOrDefault(x => x.ColumnName.Trim().ToLower() == tableName.Trim().ToLower()) != null)
                {
                    Schema.Fields.ForEach(field => DataSourceWizardViewModel.SelectedField.Add(new SchemaInfo() { Caption=field.Caption, ColumnName = field.FieldName, Key = tableName, IsSelected = field.Selected, DataType = field.Type != null ? field.Type.Trim().ToLower() : Syncfusion.Dashboard.Base.Serialization.FieldTypes.String.ToString().ToLower() }));
                }
                else
                {
                    // The table has no matching node, so expression fields go to the shared
                    // expression group and plain fields go under the table's node.
                    foreach (Syncfusion.Dashboard.Base.Serialization.FieldInfo field in Schema.Fields)
                    {
                        if (field.IsExpression && expressionSchemaInfo == null)
                        {
                            expressionSchemaInfo = new SchemaInfo() { ColumnName = "Expression Fields", DataType = FieldTypes.Text.ToString().ToLower(), IsExpression = true, IsSelected = true, TreeNodeType = Syncfusion.Dashboard.Base.Serialization.NodeType.Group, Key = ExpressionKey };
                        }

                        if (field.IsExpression && expressionSchemaInfo != null)
                        {
                            // Expression members are always typed as lower-cased string here,
                            // whatever the field's own type, and they keep the table name as Key
                            // along with the expression text.
                            expressionSchemaInfo.SchemaInfoCollection.Add(new SchemaInfo() { Caption = field.Caption,ColumnName = field.FieldName, IsSelected = field.Selected, IsExpression = true, Key = tableName, DataType = Syncfusion.Dashboard.Base.Serialization.FieldTypes.String.ToString().ToLower(), Expression = field.Expression });

                        }

                        if (!field.IsExpression)
                        {
                            SchemaInfo schemaInfo = new SchemaInfo() { Caption=field.Caption,ColumnName = field.FieldName, Key = tableName, IsSelected = field.Selected, DataType = field.Type != null ? field.Type.Trim().ToLower() : Syncfusion.Dashboard.Base.Serialization.FieldTypes.String.ToString().ToLower() };
                            // This lookup compares ColumnName exactly with the raw Schema.Name,
                            // not with the trimmed, case-folded tableName used above. If nothing
                            // matches, the field is not added anywhere.
                            SchemaInfo item = schemaInfoCollection.FirstOrDefault(SchemaInfo => SchemaInfo.ColumnName == Schema.Name);

                            if (item != null)
                            {
                                // Skips a field whose name is already under the node, so the same
                                // field never appears twice among its children.
                                if (!item.SchemaInfoCollection.Any(x => x.ColumnName == schemaInfo.ColumnName))
                                    item.SchemaInfoCollection.Add(schemaInfo);
                            }
                        }
                    }
                }
            });
            // Null when no table held an expression field; the caller then adds no group.
            return expressionSchemaInfo;
        }

        /// <summary>
        /// To Deserialize Table for other connections
        /// </summary>
        /// <param name="schemaInfoCollection">List of Schema Info</param>
        /// <param name="tableCollection">Table Collection</param>
        /// <param name="selectedItems">List of selected Schemas</param>
        /// <returns>SchemaInfo</returns>
        private SchemaInfo DeserializeTableOtherConnections(List<SchemaInfo> schemaInfoCollection, List<Table> tableCollection, List<SchemaInfo> selectedItems)
        {
            SchemaInfo expressionSchemaInfo = null;
            int j = 0;

            // To load already saved data connection data while editing
            if (DataEngine.ConnectionOption == ConnectionOption.Local)
            {
                // The saved relational properties for DataSourceName supply the schema detail and
                // table position used at the end of this branch.
                var rdbConnectionDetail = DataSourceWizardViewModel.RdbDictionary[DataSourceName].Clone() as RelationalConnectionProperties;
                // Every saved node except the expression group is marked as a selected table.
                this.SchemaInfoCollectionDetails.ForEach(i =>
                  {
                      if (i.Key != ExpressionKey)
                      {
                          this.SelectedTables.Add(i);
                      }
                  });

                // Expression fields are read from the first table only; with no tables, the group
                // stays null.
                IEnumerable<FieldInfo> expressionFields = null;
                if (tableCollection.Count > 0)
                    expressionFields = tableCollection.FirstOrDefault().Fields.Where(fields => fields.IsExpression);
                if (expressionFields != null && expressionFields.Any())
                {
                    // Unlike the file path, each member takes its field's TableName as Key, and
                    // the group itself gets no DataType.
                    expressionSchemaInfo = new SchemaInfo() { ColumnName = "Expression Fields", IsExpression = true, IsSelected = true, TreeNodeType = Syncfusion.Dashboard.Base.Serialization.NodeType.Group, Key = ExpressionKey };
                    foreach (var schema in from field in expressionFields
                                           select new SchemaInfo() { ColumnName = field.FieldName, Caption = field.Caption, Expression = field.Expression, IsSelected = field.Selected, IsExpression = true, Key = field.TableName } into schema
                                           where schema != null
                                           select schema)
                    {
                        expressionSchemaInfo.SchemaInfoCollection.Add(schema);
                    }
                }

                // Only the first schema detail and the first saved position are used. If either
                // list is null or empty, nothing is placed.
                if (rdbConnectionDetail.SchemaDetails != null && rdbConnectionDetail.SchemaDetails.Count > 0 && rdbConnectionDetail.TablePositions != null && rdbConnectionDetail.TablePositions.Count > 0)
                {
                    this.DeserializeDataSources(rdbConnectionDetail.SchemaDetails.FirstOrDefault(), rdbConnectionDetail.TablePositions[0].Left, rdbConnectionDetail.TablePositions[0].Top, expressionSchemaInfo);
                }
            }
            else
            {
                // Names recorded here for MySQL and PostgreSQL are published to the static lists
                // during the second pass.
                List<string> tableNames = new List<string>();
                List<string> viewNames = new List<string>();
                List<string> storedProcedureNames = new List<string>();
                SchemaInfo schemaItem = new SchemaInfo();
                // The first pass only builds the node list; the second pass below places or
                // queries the nodes.
                tableCollection.ForEach(schema =>
                {
                    // Tables whose Sector equals ExpressionKey, ignoring case, hold saved
                    // expressions. The one named Expression Fields becomes the group, and the
                    // others become tree nodes.
                    if (schema.Sector != null && schema.Sector.ToLower() == ExpressionKey.ToLower())
                    {
                        if (schema.Name.ToLower() == "Expression Fields".ToLower())
                        {
                            expressionSchemaInfo = new SchemaInfo() { ColumnName = "Expression Fields", DataType = FieldTypes.Text.ToString().ToLower(), IsExpression = true, IsSelected = true, TreeNodeType = Syncfusion.Dashboard.Base.Serialization.NodeType.Group, Key = ExpressionKey };
                            foreach (Syncfusion.Dashboard.Base.Serialization.FieldInfo field in schema.Fields)
                            {
                                // Here members are keyed by ExpressionKey and the String type name
                                // is not lower-cased, unlike in the file path.
                                expressionSchemaInfo.SchemaInfoCollection.Add(new SchemaInfo() { ColumnName = field.FieldName,Caption = field.Caption, IsSelected = field.Selected, IsExpression = true, Key = ExpressionKey, DataType = Syncfusion.Dashboard.Base.Serialization.FieldTypes.String.ToString(), Expression = field.Expression });
                            }
                        }
                        else
                        {
                            // Expression tables become Item nodes indented 15 on the left with one
                            // icon; the others become Group nodes with the sheet icon. All of them
                            // start expanded.
                            SchemaInfo schemaInfo = new SchemaInfo() { ColumnName = schema.Name, IsExpression = schema.IsExpression, Key = ExpressionKey, TreeNodeType = schema.IsExpression == true ? Syncfusion.Dashboard.Base.Serialization.NodeType.Item : Syncfusion.Dashboard.Base.Serialization.NodeType.Group, Margin = new System.Windows.Thickness(schema.IsExpression == true ? 15 : 0, 0, 0, 0), Source = schema.IsExpression == true ? new Uri(@"/Syncfusion.Dashboard.DataSourceWizard;component/Images/excel.png", System.UriKind.Relative) : new Uri(@"/Syncfusion.Dashboard.DataSourceWizard;component/Images/excelsheet.png", System.UriKind.Relative), Expand = true };
                            if (schema.IsExpression == true)
                            {
                                schemaInfo.Expression = schema.Expression;
                            }

                            // Selection comes from the first field. A field named Expression that
                            // is unselected still yields a selected node; one named Expression
                            // that is selected leaves IsSelected at its default; any other name
                            // copies its Selected flag.
                            if (schema.Fields.FirstOrDefault().ColumnName == "Expression" && schema.Fields.FirstOrDefault().Selected == false)
                            {
                                schemaInfo.IsSelected = true;
                            }
                            else if (schema.Fields.FirstOrDefault().ColumnName != "Expression")
                            {
                                schemaInfo.IsSelected = schema.Fields.FirstOrDefault().Selected;
                            }
                            // A node counts as a duplicate only when both the name and the
                            // ExpressionKey key match.
                            if (!schemaInfoCollection.Any(x => x.ColumnName == schemaInfo.ColumnName && x.Key == ExpressionKey))
                            {
                                schemaInfoCollection.Add(schemaInfo);
                            }
                        }
                    }
                    else
                    {
                        // These tables are skipped when any node already has the same name,
                        // whatever its key, so each name is recorded only once.
                        if (!schemaInfoCollection.Any(x => x.ColumnName == schema.Name))
                        {
                            if (this.ConnectionType == ConnectionProviderType.MySql || this.ConnectionType == ConnectionProviderType.PostgreSql)
                            {
                                schemaInfoCollection.Add(new SchemaInfo() { ColumnName = schema.Name, Key = ExpressionKey, Type = schema.Type, IsExpression = schema.IsExpression, TreeNodeType = schema.IsExpression == true ? Syncfusion.Dashboard.Base.Serialization.NodeType.Item : Syncfusion.Dashboard.Base.Serialization.NodeType.Group, Margin = new System.Windows.Thickness(schema.IsExpression == true ? 15 : 0, 0, 0, 0), Source = schema.IsExpression == true ? new Uri(@"/Syncfusion.Dashboard.DataSourceWizard;component/Images/excel.png", System.UriKind.Relative) : new Uri(@"/Syncfusion.Dashboard.DataSourceWizard;component/Images/excelsheet.png", System.UriKind.Relative), Expand = true });
                                // Type strings are compared with lower-cased enum names, for
                                // example TableTypes.View gives view. A Type stored in any other
                                // casing is not recorded in any list.
                                if (schema.Type == TableTypes.Table.ToString().ToLower())
                                    tableNames.Add(schema.Name);
                                if (schema.Type == TableTypes.View.ToString().ToLower())
                                    viewNames.Add(schema.Name);
                                if (schema.Type == TableTypes.StoredProcedure.ToString().ToLower())
                                    storedProcedureNames.Add(schema.Name);
                            }
                            else
                            {
                                schemaInfoCollection.Add(new SchemaInfo() { ColumnName = schema.Name, Key = ExpressionKey, IsExpression = schema.IsExpression, TreeNodeType = schema.IsExpression == true ? Syncfusion.Dashboard.Base.Serialization.NodeType.Item : Syncfusion.Dashboard.Base.Serialization.NodeType.Group, Margin = new System.Windows.Thickness(schema.IsExpression == true ? 15 : 0, 0, 0, 0), Source = schema.IsExpression == true ? new Uri(@"/Syncfusion.Dashboard.DataSourceWizard;component/Images/excel.png", System.UriKind.Relative) : new Uri(@"/Syncfusion.Dashboard.DataSourceWizard;component/Images/excelsheet.png", System.UriKind.Relative), Expand = true });
                            }
                        }
                    }
                });
                // The second pass visits only tables whose IsExpression is false.
                tableCollection.ForEach(schema =>
                {
                    if (schema.IsExpression == false)
                    {
                        // j changes only in the else branch, so for providers passing this test it
                        // stays 0. Every table then goes through DeserializeDataSources at the
                        // fixed point 200,137. MySQL, PostgreSQL and non-local XML always take the
                        // else branch.
                        if (j == 0 && ((this.ConnectionType != ConnectionProviderType.XML && this.ConnectionType != ConnectionProviderType.MySql && this.ConnectionType != ConnectionProviderType.PostgreSql) || (this.ConnectionType == ConnectionProviderType.XML && this.ConnectionOption == ConnectionOption.Local)))
                        {
                            this.DeserializeDataSources(schemaInfoCollection.FirstOrDefault(x => x.ColumnName.ToLower() == schema.Name.ToLower()), 200, 137, expressionSchemaInfo);
                        }
                        else
                        {
                            // j is reset here and incremented at the end, so every table entering
                            // this branch starts from the same state.
                            j = 0;
                            if (schemaInfoCollection.Count > 0 && (this.ConnectionType != ConnectionProviderType.SQL && this.ConnectionType != ConnectionProviderType.XML && this.ConnectionType != ConnectionProviderType.OLAP && this.ConnectionType != ConnectionProviderType.MySql && this.ConnectionType != ConnectionProviderType.PostgreSql))
                            {
                                this.DeserializeDataSources(schemaInfoCollection.FirstOrDefault(x => x.ColumnName.ToLower() == schema.Name.ToLower()), 200, 137, expressionSchemaInfo);
                            }
                            else if (this.ConnectionType == ConnectionProviderType.MySql || this.ConnectionType == ConnectionProviderType.PostgreSql)
                            {
                                // For MySQL and PostgreSQL, each visited table repeats this loop
                                // over the selected items, or over every node when none are
                                // selected. Group-text and expression nodes are skipped.
                                if (selectedItems.Count > 0)
                                {
                                    foreach (SchemaInfo schemaInfo in selectedItems)
                                    {
                                        if (schemaInfo.TreeNodeType != Syncfusion.Dashboard.Base.Serialization.NodeType.TextGroup && schemaInfo.IsExpression == false)
                                        {
                                            // The third argument is false when the selection count
                                            // equals the number of recorded table names, and null
                                            // otherwise. For example, three selected items with
                                            // three table names pass false, while three tables
                                            // plus one view pass null.
                                            if (selectedItems.Count == tableNames.Count)
                                                this.DeserializeDataSource(schemaInfo, Syncfusion.Dashboard.Framework.TableActions.PrepareQuery, false);
                                            else
                                                this.DeserializeDataSource(schemaInfo, Syncfusion.Dashboard.Framework.TableActions.PrepareQuery, null);
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (SchemaInfo schemaInfo in schemaInfoCollection)
                                    {
                                        if (schemaInfo.TreeNodeType != Syncfusion.Dashboard.Base.Serialization.NodeType.TextGroup && schemaInfo.IsExpression == false)
                                        {
                                            // Here the count is the whole node list, which
                                            // includes expression-sector nodes, so any such node
                                            // makes it differ from the table-name count and null
                                            // is passed.
                                            if (schemaInfoCollection.Count == tableNames.Count)
                                                this.DeserializeDataSource(schemaInfo, Syncfusion.Dashboard.Framework.TableActions.PrepareQuery, false);
                                            else
                                                this.DeserializeDataSource(schemaInfo, Syncfusion.Dashboard.Framework.TableActions.PrepareQuery, null);
                                        }
                                    }
                                }
                            }
                            else if (this.ConnectionType == ConnectionProviderType.XML && this.ConnectionOption != ConnectionOption.Local)
                            {
                                // Non-local XML queries the node named like the first table, once
                                // for each visited table.
                                var xmlFiles = tableCollection;
                                if (xmlFiles.Count() > 0)
                                {
                                    this.DeserializeDataSource(schemaInfoCollection.FirstOrDefault(x => x.ColumnName.ToLower() == xmlFiles[0].Name.ToLower()), Syncfusion.Dashboard.Framework.TableActions.PrepareQuery, null);
                                }
                                else
                                {
                                    this.DeserializeDataSource(schemaInfoCollection.FirstOrDefault(), Syncfusion.Dashboard.Framework.TableActions.PrepareQuery, null);
                                }
                            }

                            if (this.ConnectionType == ConnectionProviderType.MySql || this.ConnectionType == ConnectionProviderType.PostgreSql)
                            {
                                if (tableNames.Count > 0)
                                {
                                    // The static lists are replaced only when new names were
                                    // found, so an empty category keeps whatever list was set
                                    // before.
                                    DataDesignViewModel.TableNames = tableNames;
                                }
                                if (viewNames.Count > 0)
                                {
                                    DataDesignViewModel.ViewNames = viewNames;
                                }
                                if (storedProcedureNames.Count > 0)
                                {
                                    DataDesignViewModel.StoredProcedureNames = storedProcedureNames;
                                }
                            }
                            j++;
                        }
                    }
                }
                    );
            }

            // The returned group is null when no expression table named Expression Fields was
            // found, or, on the local path, when the first table had no expression fields.
            return expressionSchemaInfo;
        }
    }
}
