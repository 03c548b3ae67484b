/*
 * Turns DataColumn metadata into trees of SchemaInfo nodes for the data design view, and keeps
 * those trees in step when the user edits them. Three builders append group and field nodes to the
 * schemaInfoCollection list they are given: one reads measure-group and cube-name metadata from
 * extended properties, one groups columns by dotted or underscored name prefixes, and one lists
 * columns flat. DeSerializeExpressionColumn gathers a table's expression fields under a single
 * "Expression Fields" group keyed by ExpressionKey. DeserializeDataSources puts a built tree and
 * its expression group into SchemaInfoCollectionDetails and adds a positioned TableSchemaView to
 * the canvas. That view's SchemaInfoEdited event comes back to TableSchemaView_SchemaInfoEdited,
 * which spreads selection changes, removes dependent expressions after a prompt and refreshes the
 * preview grid, while ReCheckAddedTableAfterRefresh rebuilds views from cached schemas.
 */
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization;
using DashboardApplication.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using Prism.Commands;
using System.Xml;
using DashboardApplication.CustomControls.AlertWindows;
using System.Windows.Threading;
using DashboardApplication.Commands;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.CustomControls;
using System.Web.Script.Serialization;
using SummaryType = Syncfusion.Dashboard.Base.Engine.SummaryType;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// View Model class For DataDesignView
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Methods

        #region Deserialization

        /// <summary>
        /// Method to Apply unsaved dashboard items to the table.
        /// </summary>
        /// <param name="schemaInfoCollection">
        /// Column Schema for table
        /// </param>
        /// <param name="tableCollection">
        /// Table collection
        /// </param>
        /// <returns>
        /// returns copy of datasource for deserializing.
        /// </returns>
        private SchemaInfo DeserializeTableForSsas(List<SchemaInfo> schemaInfoCollection, List<Table> tableCollection, List<string> uniqueColumnNames)
        {
            // Stays null unless an expression group is built below; it is what the method returns,
            // while the rest of the tree grows in place inside schemaInfoCollection.
            SchemaInfo expressionSchemaInfo = null;
            // Position counter that pairs the current entry of uniqueColumnNames with
            // tableCollection[j]. Both lists must line up by index, so the table for the n-th name
            // has to sit at index n.
            int j = 0;
            // Walks the requested unique names in order rather than the tables, so a table is read
            // only when its name is requested and already found in the tree.
            uniqueColumnNames.ForEach(column =>
            {
                // Only names that already have a node in schemaInfoCollection are expanded. An
                // unknown name leaves its table unread, but j still advances at the end of the
                // lambda.
                if (schemaInfoCollection.Any(k => k.UniqueColumnName == column))
                {
                    // Each column is classified by its extended properties. A MEASUREGROUP entry
                    // marks a measure; otherwise the column name decides whether it becomes a
                    // cube-name node, the fixed Schema Name node, or nothing at all.
                    foreach (System.Data.DataColumn dC in tableCollection[j].Columns)
                    {
                        // Any column carrying a MEASUREGROUP extended property is treated as a
                        // measure, whatever its name.
                        if (dC.ExtendedProperties.ContainsKey("MEASUREGROUP"))
                        {
                            // The measure group value is later matched against node ColumnName
                            // values, not unique names, to find the group node that the measure
                            // belongs to.
                            string measureGroup = dC.ExtendedProperties["MEASUREGROUP"].ToString();
                            string measureGroupColumnName = dC.ColumnName;

                            // Uses the same predicate as the gate on the requested name, so it
                            // returns the node whose unique name equals the current name. New
                            // measures in the else branch attach to this node.
                            SchemaInfo itemFromCollection = schemaInfoCollection.Find(k => k.UniqueColumnName == column);
                            if (itemFromCollection == null)
                            {
                                var hierarchySchemaInfo = new SchemaInfo()
                                {
                                    ColumnName = tableCollection[j].Name,
                                    Caption = dC.Caption,
                                    SchemaInfoCollection = new List<SchemaInfo>(),
                                    IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                    DataType = dC.DataType.Name,
                                    DataSourceName = DataSourceName,
                                    TreeNodeType = dC.ExtendedProperties.ContainsKey("FOLDERS") ? NodeType.Group
                                    : dC.ExtendedProperties.ContainsKey("DISPLAY_FOLDERS") ? NodeType.Group : NodeType.Schema,
                                    UniqueColumnName = dC.ColumnName,
                                    HierarchyUniqueName = dC.ExtendedProperties["UNIQUENAME"].ToString(),
                                    Folders = dC.ExtendedProperties.ContainsKey("FOLDERS") ? dC.ExtendedProperties["FOLDERS"].ToString() :
                                    dC.ExtendedProperties.ContainsKey("DISPLAY_FOLDERS") ? dC.ExtendedProperties["DISPLAY_FOLDERS"].ToString() : string.Empty,
                                    TableName = dC.Table.TableName,
                                    PareantFolders = dC.ExtendedProperties.ContainsKey("PAREANTFOLDERS") ? dC.ExtendedProperties["PAREANTFOLDERS"].ToString() : string.Empty
                                };
                                if (measureGroup == schemaInfoCollection[0].ColumnName)
                                {
                                    expressionSchemaInfo = new SchemaInfo()
                                    {
                                        ColumnName = "Expression Fields",
                                        Caption = "Expression Fields",
                                        IsExpression = true,
                                        IsSelected = true,
                                        TreeNodeType = NodeType.Group,
                                        Key = this.ExpressionKey
                                    };

                                    var infoCollection = new List<SchemaInfo>();
                                    var nestedInfo = new SchemaInfo()
                                    {
                                        ColumnName = dC.ColumnName,
                                        SchemaInfoCollection = new List<SchemaInfo>(),
                                        IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                        DataType = dC.DataType.Name,
                                        DataSourceName = DataSourceName,
                                        IsExpression = false,
                                        UniqueColumnName = dC.ColumnName,
                                        Folders = dC.ExtendedProperties.ContainsKey("FOLDERS") ? dC.ExtendedProperties["FOLDERS"].ToString() :
                                        dC.ExtendedProperties.ContainsKey("DISPLAY_FOLDERS") ? dC.ExtendedProperties["DISPLAY_FOLDERS"].ToString() : string.Empty,
                                        ColumnType = FieldType.Measure,
                                        SummaryType = SummaryType.Sum,
                                        Parent = expressionSchemaInfo,
                                        Caption = dC.Caption,
                                        TableName = dC.Table.TableName,
                                        PareantFolders = dC.ExtendedProperties.ContainsKey("PAREANTFOLDERS") ? dC.ExtendedProperties["PAREANTFOLDERS"].ToString() : string.Empty
                                    };
                                    infoCollection.Add(nestedInfo);
                                    expressionSchemaInfo.SchemaInfoCollection.Add(nestedInfo);
                                    hierarchySchemaInfo.SchemaInfoCollection = infoCollection;
                                    hierarchySchemaInfo.DisplayName = dC.Caption;
                                    hierarchySchemaInfo.Parent = expressionSchemaInfo;
                                }
                                else
                                {
                                    List<SchemaInfo> items = schemaInfoCollection.Where(i => i.ColumnName == measureGroup).ToList();
                                    if (items.Count > 0)
                                    {
                                        var infoCollection = new List<SchemaInfo>();
                                        var nestedInfo = new SchemaInfo()
                                        {
                                            ColumnName = dC.ColumnName,
                                            SchemaInfoCollection = new List<SchemaInfo>(),
                                            IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                            DataType = dC.DataType.Name,
                                            DataSourceName = DataSourceName,
                                            IsExpression = false,
                                            UniqueColumnName = dC.ColumnName,
                                            Folders = dC.ExtendedProperties.ContainsKey("FOLDERS") ? dC.ExtendedProperties["FOLDERS"].ToString() :
                                            dC.ExtendedProperties.ContainsKey("DISPLAY_FOLDERS") ? dC.ExtendedProperties["DISPLAY_FOLDERS"].ToString() : string.Empty,
                                            ColumnType = FieldType.Measure,
                                            SummaryType = SummaryType.Sum,
                                            Parent = items[0],
                                            Caption = dC.Caption,
                                            TableName = dC.Table.TableName,
                                            PareantFolders = dC.ExtendedProperties.ContainsKey("PAREANTFOLDERS") ? dC.ExtendedProperties["PAREANTFOLDERS"].ToString() : string.Empty
                                        };
                                        infoCollection.Add(nestedInfo);
                                        items[0].SchemaInfoCollection.Add(nestedInfo);
                                        hierarchySchemaInfo.SchemaInfoCollection = infoCollection;
                                        hierarchySchemaInfo.DisplayName = dC.Caption;
                                        hierarchySchemaInfo.Parent = items[0];
                                    }
                                }
                                schemaInfoCollection.Add(hierarchySchemaInfo);
                            }
                            else
                            {

                                // The first node sharing the measure group name is used. When no
                                // such node exists, the null check below skips the measure.
                                SchemaInfo items = schemaInfoCollection.Where(i => i.ColumnName == measureGroup).FirstOrDefault();
                                // The measure-group node only decides whether the measure is
                                // added; the new node is parented to, and stored under,
                                // itemFromCollection, the node for the requested name. For
                                // example, a measure whose MEASUREGROUP is "Sales" is skipped
                                // unless some node has the ColumnName "Sales".
                                if (items != null)
                                {
                                    var infoCollection = new List<SchemaInfo>();
                                    // Builds a measure leaf that is summed by default. IsSelected
                                    // is true only when DataEngine.InitialFilterList is non-null
                                    // and holds an entry whose ColumnInfo equals this very
                                    // DataColumn, so with no filter list every leaf starts
                                    // unselected. Folders prefers FOLDERS over DISPLAY_FOLDERS and
                                    // falls back to an empty string.
                                    var nestedInfo = new SchemaInfo()
                                    {
                                        ColumnName = dC.ColumnName,
                                        SchemaInfoCollection = new List<SchemaInfo>(),
                                        IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                        DataType = dC.DataType.Name,
                                        DataSourceName = DataSourceName,
                                        IsExpression = false,
                                        UniqueColumnName = dC.ColumnName,
                                        Folders = dC.ExtendedProperties.ContainsKey("FOLDERS") ? dC.ExtendedProperties["FOLDERS"].ToString() :
                                        dC.ExtendedProperties.ContainsKey("DISPLAY_FOLDERS") ? dC.ExtendedProperties["DISPLAY_FOLDERS"].ToString() : string.Empty,
                                        ColumnType = FieldType.Measure,
                                        SummaryType = SummaryType.Sum,
                                        Parent = itemFromCollection,
                                        Caption = dC.Caption,
                                        TableName = dC.Table.TableName,
                                        PareantFolders = dC.ExtendedProperties.ContainsKey("PAREANTFOLDERS") ? dC.ExtendedProperties["PAREANTFOLDERS"].ToString() : string.Empty
                                    };
                                    // Appending to the requested node's own child list places the
                                    // measure under it in the tree, after any measures added
                                    // earlier.
                                    itemFromCollection.SchemaInfoCollection.Add(nestedInfo);
                                    infoCollection.Add(nestedInfo);
                                }
                            }
                        }
                        else
                        {
                            // Columns whose names contain either cube-name marker become top-level
                            // nodes keyed by the column name. Any other column without
                            // MEASUREGROUP falls through to the next test.
                            if (dC.ColumnName.Contains("name_of_cube") || dC.ColumnName.Contains("cube_name"))
                            {
                                // Keeps one node per column name, so running over the same tables
                                // again adds no second node for the same column.
                                if (!schemaInfoCollection.Any(k => k.UniqueColumnName == dC.ColumnName))
                                {
                                    // HierarchyUniqueName is read through the UNIQUENAME indexer
                                    // without a ContainsKey check, and ToString is called on the
                                    // result, so these columns are expected to carry that
                                    // property. TreeNodeType becomes Group when either folder
                                    // property is present, and Schema otherwise.
                                    var schemaInformation = new SchemaInfo()
                                    {
                                        ColumnName = dC.ColumnName,
                                        SchemaInfoCollection = new List<SchemaInfo>(),
                                        IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                        DataType = dC.DataType.Name,
                                        TreeNodeType = dC.ExtendedProperties.ContainsKey("FOLDERS") ? NodeType.Group
                                            : dC.ExtendedProperties.ContainsKey("DISPLAY_FOLDERS") ? NodeType.Group : NodeType.Schema,
                                        DataSourceName = DataSourceName,
                                        UniqueColumnName = dC.ColumnName,
                                        HierarchyUniqueName = dC.ExtendedProperties["UNIQUENAME"].ToString(),
                                        Folders = dC.ExtendedProperties.ContainsKey("FOLDERS") ? dC.ExtendedProperties["FOLDERS"].ToString() : string.Empty,
                                        TableName = dC.Table.TableName,
                                        PareantFolders = dC.ExtendedProperties.ContainsKey("PAREANTFOLDERS") ? dC.ExtendedProperties["PAREANTFOLDERS"].ToString() : string.Empty
                                    };
                                    // Added at the top level of schemaInfoCollection, with no
                                    // Parent set.
                                    schemaInfoCollection.Add(schemaInformation);
                                }
                            }
                            else if (dC.ColumnName == "SalesBySchema")
                            {
                                // Only a column named exactly SalesBySchema reaches this point. It
                                // becomes a node with the fixed unique name "Schema Name" rather
                                // than its own column name.
                                if (dC.ColumnName.Contains("Sales"))
                                {
                                    // Because the name is fixed, at most one Schema Name node
                                    // exists in the collection, however many tables carry such a
                                    // column.
                                    if (!schemaInfoCollection.Any(k => k.UniqueColumnName == "Schema Name"))
                                    {
                                        // Caption comes from the column, while ColumnName,
                                        // UniqueColumnName and HierarchyUniqueName all use the
                                        // fixed label. Unlike the cube-name case, no UNIQUENAME
                                        // property is needed here.
                                        var schemaInformation = new SchemaInfo()
                                        {
                                            ColumnName = "Schema Name",
                                            Caption = dC.Caption,
                                            SchemaInfoCollection = new List<SchemaInfo>(),
                                            IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                            DataType = dC.DataType.Name,
                                            TreeNodeType = dC.ExtendedProperties.ContainsKey("FOLDERS") ? NodeType.Group
                                                : dC.ExtendedProperties.ContainsKey("DISPLAY_FOLDERS") ? NodeType.Group : NodeType.Schema,
                                            DataSourceName = DataSourceName,
                                            UniqueColumnName = "Schema Name",
                                            HierarchyUniqueName = "Schema Name",
                                            Folders = dC.ExtendedProperties.ContainsKey("FOLDERS") ? dC.ExtendedProperties["FOLDERS"].ToString() : string.Empty,
                                            TableName = dC.Table.TableName,
                                            PareantFolders = dC.ExtendedProperties.ContainsKey("PAREANTFOLDERS") ? dC.ExtendedProperties["PAREANTFOLDERS"].ToString() : string.Empty
                                        };
                                        schemaInfoCollection.Add(schemaInformation);
                                    }
                                }
                            }
                        }
                    }
                }
                // Advances for every requested name, matched or not, which keeps j equal to the
                // position of the current name in uniqueColumnNames.
                j++;
            });
            // Returns the expression group if one was built, otherwise null. Callers read the rest
            // of the result from schemaInfoCollection, which was extended in place.
            return expressionSchemaInfo;
        }

        /// <summary>
        /// Method to Apply the unsaved dashboard items onto  table.
        /// </summary>
        /// <param name="schemaInfoCollection">
        /// Column Schema for table
        /// </param>
        /// <param name="tableCollection">
        /// Table collection
        /// </param>
        /// <returns>
        /// returns copy of datasource for deserializing.
        /// </returns>
        private SchemaInfo DeserializeTableForSalesForce(List<SchemaInfo> schemaInfoCollection, List<Table> tableCollection)
        {
            SchemaInfo expressionSchemaInfo = null;
            // Counts in step with ForEach, so tableCollection[j] is always the current table; the
            // code below uses both table and tableCollection[j] for it.
            int j = 0;
            tableCollection.ForEach(table =>
            {
                // A table is skipped whole when some node already has its name as unique name.
                // Plain or table-prefixed columns create a group keyed by the table name, so such
                // a table is read only once. A table is also skipped when another table's column
                // prefix created a group with the same name.
                if (!schemaInfoCollection.Any(k => k.UniqueColumnName == tableCollection[j].Name))
                {
                    // Each column is sorted into a group by its name: a dot takes precedence, then
                    // an underscore, and a plain name falls into a group named after the table.
                    foreach (System.Data.DataColumn dC in tableCollection[j].Columns)
                    {
                        // A dot anywhere in the name wins over underscores, so "Owner_Info.Name"
                        // is grouped under "Owner_Info".
                        if (dC.ColumnName.Contains("."))
                        {
                            // Everything before the first dot names the group. For "Owner.Name"
                            // the index is 5 and the group is "Owner"; a later "Owner.Email" from
                            // any table finds that same group.
                            int lenght = dC.ColumnName.IndexOf(".");
                            string columnName = dC.ColumnName.Substring(0, lenght);
                            // Groups are found by unique name across the whole collection, not
                            // just among the nodes created for this table.
                            SchemaInfo itemFromCollection = schemaInfoCollection.Find(k => k.UniqueColumnName == columnName);

                            if (itemFromCollection == null)
                            {
                                // The group node's unique name is the prefix, so later columns
                                // with the same prefix find it. The parent is the node named
                                // after the source table unless the table is itself a group.
                                SchemaInfo schemaInformation = new SchemaInfo()
                                {
                                    ColumnName = columnName,
                                    Caption = columnName,
                                    SchemaInfoCollection = new List<SchemaInfo>(),
                                    IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                    DataType = dC.DataType.Name,
                                    DataSourceName = DataSourceName,
                                    TreeNodeType = tableCollection[j].NodeType == NodeType.Group ? NodeType.Group : NodeType.Schema,
                                    UniqueColumnName = columnName,
                                    TableName = dC.Table.TableName,
                                    Parent = tableCollection[j].NodeType == NodeType.Group ? null : schemaInfoCollection.Find(k => k.UniqueColumnName == dC.Table.TableName)
                                };
                                // The first child seeds the new group's list; the group's empty
                                // SchemaInfoCollection is replaced by this one.
                                var schmaCollection = new List<SchemaInfo>();
                                // IsExpression is true only when the column has a non-empty
                                // Expression. The MeasureExpression ColumnName joins the group
                                // caption with itself, so for the group "Owner" it is
                                // "Owner*Owner".
                                var schmaCollectionDetails = new SchemaInfo()
                                {
                                    ColumnName = dC.ColumnName,
                                    SchemaInfoCollection = new List<SchemaInfo>(),
                                    IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                    DataType = dC.DataType.Name,
                                    DataSourceName = DataSourceName,
                                    IsExpression = dC.Expression != string.Empty && dC.Expression != null,
                                    Expression = new MeasureExpression()
                                    {
                                        FormattedExpression = dC.Expression,
                                        Expression = dC.Expression,
                                        ColumnName = schemaInformation.Caption + "*" + schemaInformation.Caption,
                                        IsFormattedExpression = false
                                    },
                                    UniqueColumnName = dC.ColumnName,
                                    Parent = schemaInformation,
                                    TableName = dC.Table.TableName,
                                    Caption = dC.Caption
                                };
                                schmaCollection.Add(schmaCollectionDetails);
                                schemaInformation.SchemaInfoCollection = schmaCollection;
                                // DisplayName takes the caption of the column that created the
                                // group; later columns added to the group do not change it.
                                schemaInformation.DisplayName = dC.Caption;
                                // The group is appended to the collection only after its first
                                // child is in place.
                                schemaInfoCollection.Add(schemaInformation);
                            }
                            else
                            {
                                if (itemFromCollection != null)
                                {
                                    var schmaCollection = new List<SchemaInfo>();
                                    // For a column "Owner.Email" that joins the existing group
                                    // "Owner", the expression ColumnName becomes
                                    // "Owner.Email*Owner".
                                    SchemaInfo schemaCollectionDetails = new SchemaInfo()
                                    {
                                        ColumnName = dC.ColumnName,
                                        SchemaInfoCollection = new List<SchemaInfo>(),
                                        IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                        DataType = dC.DataType.Name,
                                        DataSourceName = DataSourceName,
                                        IsExpression = dC.Expression != string.Empty && dC.Expression != null,
                                        Expression = new MeasureExpression()
                                        {
                                            FormattedExpression = dC.Expression,
                                            Expression = dC.Expression,
                                            ColumnName = dC.ColumnName + "*" + itemFromCollection.Caption,
                                            IsFormattedExpression = false
                                        },
                                        UniqueColumnName = dC.ColumnName,
                                        Parent = itemFromCollection,
                                        TableName = dC.Table.TableName,
                                        Caption = dC.Caption
                                    };
                                    // Attaching to the found group keeps all columns with one
                                    // prefix under a single node, in the order the columns are
                                    // read.
                                    itemFromCollection.SchemaInfoCollection.Add(schemaCollectionDetails);
                                    schmaCollection.Add(schemaCollectionDetails);
                                }
                            }
                        }
                        else if (dC.ColumnName.Contains("_"))
                        {
                            // Splits at the first underscore. For "Account_Billing_City" in table
                            // "Account", the index is 7, the prefix is "Account" and the remainder
                            // is "Billing_City".
                            int positionOfUnderscore = dC.ColumnName.IndexOf("_");
                            string preTillFirstUnderscore = dC.ColumnName.Substring(0, positionOfUnderscore);
                            string postTillUnderscore = dC.ColumnName.Substring(positionOfUnderscore + 1);
                            // A prefix equal to the table name means the column belongs to the
                            // table's own group. Any other prefix is treated as a group name, the
                            // same way as in the dot case.
                            if (preTillFirstUnderscore == table.Name)
                            {
                                // The caption drops the last underscore segment of the remainder:
                                // "Billing_City" has its last underscore at 7, so the caption is
                                // "Billing".
                                int positionOfLastUnderscore = postTillUnderscore.LastIndexOf("_");
                                // When the remainder after the first underscore has no further
                                // underscore, as in "Orders_Id", the whole remainder is used.
                                string columnName = positionOfLastUnderscore < 0 ? postTillUnderscore : postTillUnderscore.Substring(0, positionOfLastUnderscore);
                                // Looked up before the existence test below, which uses the same
                                // predicate. In the creation branch this is therefore null, and in
                                // the other branch it is the table's group.
                                SchemaInfo itemFromCollection = schemaInfoCollection.Find(k => k.UniqueColumnName == table.Name);
                                // The group node's unique name is the table name, so later
                                // columns of the table find it.
                                if (!schemaInfoCollection.Any(k => k.UniqueColumnName == table.Name))
                                {
                                    // The group for the table, keyed by the table name. Its Parent
                                    // is the node whose unique name is the column's DataTable
                                    // name, unless the source table is itself a group.
                                    SchemaInfo schemaInformation = new SchemaInfo()
                                    {
                                        ColumnName = table.Name,
                                        Caption = table.Name,
                                        SchemaInfoCollection = new List<SchemaInfo>(),
                                        IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                        DataType = dC.DataType.Name,
                                        DataSourceName = DataSourceName,
                                        TreeNodeType = tableCollection[j].NodeType == NodeType.Group ? NodeType.Group : NodeType.Schema,
                                        UniqueColumnName = table.Name,
                                        TableName = dC.Table.TableName,
                                        Parent = tableCollection[j].NodeType == NodeType.Group ? null : schemaInfoCollection.Find(k => k.UniqueColumnName == dC.Table.TableName)
                                    };
                                    var schmaCollection = new List<SchemaInfo>();
                                    // The child keeps the full column name as its ColumnName and
                                    // unique name, while Caption holds the shortened name derived
                                    // above.
                                    var schmaCollectionDetails = new SchemaInfo()
                                    {
                                        ColumnName = dC.ColumnName,
                                        Caption = columnName,
                                        SchemaInfoCollection = new List<SchemaInfo>(),
                                        IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                        DataType = dC.DataType.Name,
                                        DataSourceName = DataSourceName,
                                        IsExpression = dC.Expression != string.Empty && dC.Expression != null,
                                        Expression = new MeasureExpression()
                                        {
                                            FormattedExpression = dC.Expression,
                                            Expression = dC.Expression,
                                            ColumnName = schemaInformation.Caption + "*" + schemaInformation.Caption,
                                            IsFormattedExpression = false
                                        },
                                        UniqueColumnName = dC.ColumnName,
                                        Parent = itemFromCollection,
                                        TableName = dC.Table.TableName
                                    };
                                    schmaCollection.Add(schmaCollectionDetails);
                                    schemaInformation.SchemaInfoCollection = schmaCollection;
                                    schemaInformation.DisplayName = dC.Caption;
                                    // Appended with its first child already set; DisplayName comes
                                    // from that child's DataColumn caption.
                                    schemaInfoCollection.Add(schemaInformation);
                                }
                                else
                                {
                                    if (itemFromCollection != null)
                                    {
                                        var schmaCollection = new List<SchemaInfo>();
                                        // Same shape as the first child, but the expression
                                        // ColumnName joins the full column name with the table
                                        // group's caption, for example
                                        // "Account_Billing_City*Account".
                                        SchemaInfo schemaCollectionDetails = new SchemaInfo()
                                        {
                                            ColumnName = dC.ColumnName,
                                            Caption = columnName,
                                            SchemaInfoCollection = new List<SchemaInfo>(),
                                            IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                            DataType = dC.DataType.Name,
                                            DataSourceName = DataSourceName,
                                            IsExpression = dC.Expression != string.Empty && dC.Expression != null,
                                            Expression = new MeasureExpression()
                                            {
                                                FormattedExpression = dC.Expression,
                                                Expression = dC.Expression,
                                                ColumnName = dC.ColumnName + "*" + itemFromCollection.Caption,
                                                IsFormattedExpression = false
                                            },
                                            UniqueColumnName = dC.ColumnName,
                                            Parent = itemFromCollection,
                                            TableName = dC.Table.TableName
                                        };
                                        // Later table-prefixed columns land under the same table
                                        // group, in column order.
                                        itemFromCollection.SchemaInfoCollection.Add(schemaCollectionDetails);
                                        schmaCollection.Add(schemaCollectionDetails);
                                    }
                                }
                            }
                            else
                            {
                                // The prefix before the first underscore names the group. For
                                // "Billing_City" in table "Account", the index is 7 and the group
                                // is "Billing", shared with any other column or table that uses
                                // that prefix.
                                int lenght = dC.ColumnName.IndexOf("_");
                                string columnName = dC.ColumnName.Substring(0, lenght);
                                SchemaInfo itemFromCollection = schemaInfoCollection.Find(k => k.UniqueColumnName == columnName);

                                if (itemFromCollection == null)
                                {
                                    // Creates the prefix group with the same parent and node-type
                                    // rules as the dot case.
                                    SchemaInfo schemaInformation = new SchemaInfo()
                                    {
                                        ColumnName = columnName,
                                        Caption = columnName,
                                        SchemaInfoCollection = new List<SchemaInfo>(),
                                        IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                        DataType = dC.DataType.Name,
                                        DataSourceName = DataSourceName,
                                        TreeNodeType = tableCollection[j].NodeType == NodeType.Group ? NodeType.Group : NodeType.Schema,
                                        UniqueColumnName = columnName,
                                        TableName = dC.Table.TableName,
                                        Parent = tableCollection[j].NodeType == NodeType.Group ? null : schemaInfoCollection.Find(k => k.UniqueColumnName == dC.Table.TableName)
                                    };
                                    var schmaCollection = new List<SchemaInfo>();
                                    // First child of a new prefix group; its expression ColumnName
                                    // is again the group caption joined with itself, for example
                                    // "Billing*Billing".
                                    var schmaCollectionDetails = new SchemaInfo()
                                    {
                                        ColumnName = dC.ColumnName,
                                        SchemaInfoCollection = new List<SchemaInfo>(),
                                        IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                        DataType = dC.DataType.Name,
                                        DataSourceName = DataSourceName,
                                        IsExpression = dC.Expression != string.Empty && dC.Expression != null,
                                        Expression = new MeasureExpression()
                                        {
                                            FormattedExpression = dC.Expression,
                                            Expression = dC.Expression,
                                            ColumnName = schemaInformation.Caption + "*" + schemaInformation.Caption,
                                            IsFormattedExpression = false
                                        },
                                        UniqueColumnName = dC.ColumnName,
                                        Parent = itemFromCollection,
                                        TableName = dC.Table.TableName
                                    };
                                    schmaCollection.Add(schmaCollectionDetails);
                                    schemaInformation.SchemaInfoCollection = schmaCollection;
                                    schemaInformation.DisplayName = dC.Caption;
                                    schemaInfoCollection.Add(schemaInformation);
                                }
                                else
                                {
                                    if (itemFromCollection != null)
                                    {
                                        var schmaCollection = new List<SchemaInfo>();
                                        // Child added under an existing prefix group, with the
                                        // column caption and an expression name such as
                                        // "Billing_State*Billing".
                                        SchemaInfo schemaCollectionDetails = new SchemaInfo()
                                        {
                                            ColumnName = dC.ColumnName,
                                            SchemaInfoCollection = new List<SchemaInfo>(),
                                            IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                            DataType = dC.DataType.Name,
                                            DataSourceName = DataSourceName,
                                            IsExpression = dC.Expression != string.Empty && dC.Expression != null,
                                            Expression = new MeasureExpression()
                                            {
                                                FormattedExpression = dC.Expression,
                                                Expression = dC.Expression,
                                                ColumnName = dC.ColumnName + "*" + itemFromCollection.Caption,
                                                IsFormattedExpression = false
                                            },
                                            UniqueColumnName = dC.ColumnName,
                                            Parent = itemFromCollection,
                                            TableName = dC.Table.TableName,
                                            Caption = dC.Caption

                                        };
                                        itemFromCollection.SchemaInfoCollection.Add(schemaCollectionDetails);
                                        schmaCollection.Add(schemaCollectionDetails);
                                    }

                                }
                            }
                        }
                        else
                        {
                            // Plain column names group under a node named after the table. The
                            // node's unique name is the table name, so later columns find it by
                            // that name.
                            SchemaInfo itemFromCollection = schemaInfoCollection.Find(k => k.UniqueColumnName == table.Name);

                            // The first plain column of a table creates the group, and the
                            // remaining plain columns are appended to it.
                            if (itemFromCollection == null)
                            {
                                // Plain columns and table-prefixed underscore columns both use a
                                // group keyed by the table name, so they end up under one shared
                                // node.
                                SchemaInfo schemaInformation = new SchemaInfo()
                                {
                                    ColumnName = table.Name,
                                    Caption = table.Name,
                                    SchemaInfoCollection = new List<SchemaInfo>(),
                                    IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                    DataType = dC.DataType.Name,
                                    DataSourceName = DataSourceName,
                                    TreeNodeType = tableCollection[j].NodeType == NodeType.Group ? NodeType.Group : NodeType.Schema,
                                    UniqueColumnName = table.Name,
                                    TableName = dC.Table.TableName,
                                    Parent = tableCollection[j].NodeType == NodeType.Group ? null : schemaInfoCollection.Find(k => k.UniqueColumnName == dC.Table.TableName)
                                };

                                var schmaCollection = new List<SchemaInfo>();
                                // The first child's expression ColumnName is the table name joined
                                // with itself, for example "Account*Account".
                                var schmaCollectionDetails = new SchemaInfo()
                                {
                                    ColumnName = dC.ColumnName,
                                    SchemaInfoCollection = new List<SchemaInfo>(),
                                    IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                    DataType = dC.DataType.Name,
                                    DataSourceName = DataSourceName,
                                    IsExpression = dC.Expression != string.Empty && dC.Expression != null,
                                    Expression = new MeasureExpression()
                                    {
                                        FormattedExpression = dC.Expression,
                                        Expression = dC.Expression,
                                        ColumnName = schemaInformation.Caption + "*" + schemaInformation.Caption,
                                        IsFormattedExpression = false
                                    },
                                    UniqueColumnName = dC.ColumnName,
                                    Parent = itemFromCollection,
                                    TableName = dC.Table.TableName,
                                    Caption = dC.Caption
                                };
                                schmaCollection.Add(schmaCollectionDetails);
                                schemaInformation.SchemaInfoCollection = schmaCollection;
                                schemaInformation.DisplayName = dC.Caption;
                                schemaInfoCollection.Add(schemaInformation);
                            }
                            else
                            {
                                if (itemFromCollection != null)
                                {
                                    var schmaCollection = new List<SchemaInfo>();
                                    // Later plain columns carry their DataColumn caption and an
                                    // expression name such as "Phone*Account" for the column Phone
                                    // in the group Account.
                                    SchemaInfo schemaCollectionDetails = new SchemaInfo()
                                    {
                                        ColumnName = dC.ColumnName,
                                        Caption = dC.Caption,
                                        SchemaInfoCollection = new List<SchemaInfo>(),
                                        IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                                        DataType = dC.DataType.Name,
                                        DataSourceName = DataSourceName,
                                        IsExpression = dC.Expression != string.Empty && dC.Expression != null,
                                        Expression = new MeasureExpression()
                                        {
                                            FormattedExpression = dC.Expression,
                                            Expression = dC.Expression,
                                            ColumnName = dC.ColumnName + "*" + itemFromCollection.Caption,
                                            IsFormattedExpression = false
                                        },
                                        UniqueColumnName = dC.ColumnName,
                                        Parent = itemFromCollection,
                                        TableName = dC.Table.TableName
                                    };
                                    itemFromCollection.SchemaInfoCollection.Add(schemaCollectionDetails);
                                    schmaCollection.Add(schemaCollectionDetails);
                                }

                            }
                        }
                    }
                }
                // Advances in step with ForEach for every table, including skipped ones.
                j++;
            });
            // No branch assigns expressionSchemaInfo, so the value returned is null. The built
            // groups are reached through schemaInfoCollection.
            return expressionSchemaInfo;
        }

        /// <summary>
        /// Method to Apply user defined ms access datasource.
        /// </summary>
        /// <param name="schemaInfoCollection">
        /// Column Schema for table
        /// </param>
        /// <param name="tableCollection">
        /// Table collection
        /// </param>
        /// <returns>
        /// returns copy of datasource for deserializing.
        /// </returns>
        private SchemaInfo DeserializeTableForMsAccess(List<SchemaInfo> schemaInfoCollection, List<Table> tableCollection)
        {
            SchemaInfo expressionSchemaInfo = null;
            int j = 0;
            // Every column of each new table becomes one top-level node, with no grouping and no
            // parent.
            tableCollection.ForEach(table =>
            {
                // The skip test compares the table name with node unique names, while the nodes
                // added here use column names. It therefore skips a table only when some node's
                // unique name equals the table name.
                if (!schemaInfoCollection.Any(k => k.UniqueColumnName == tableCollection[j].Name))
                {
                    foreach (System.Data.DataColumn dC in tableCollection[j].Columns)
                    {
                        // TreeNodeType follows the table's NodeType. IsSelected uses the same
                        // filter-list match as the other builders.
                        SchemaInfo schemaInformation = new SchemaInfo()
                        {
                            ColumnName = dC.ColumnName,
                            Caption = dC.Caption,
                            SchemaInfoCollection = new List<SchemaInfo>(),
                            IsSelected = DataEngine.InitialFilterList == null ? false : DataEngine.InitialFilterList.FirstOrDefault(v => v.ColumnInfo.Equals(dC)) == null ? false : true,
                            DataType = dC.DataType.Name,
                            DataSourceName = DataSourceName,
                            TreeNodeType = tableCollection[j].NodeType == NodeType.Group ? NodeType.Group : NodeType.Schema,
                            UniqueColumnName = dC.ColumnName,
                            TableName = dC.Table.TableName
                        };
                        schemaInfoCollection.Add(schemaInformation);
                    }
                }
                // Advances for every table, so tableCollection[j] stays the same object as table.
                j++;
            });
            // expressionSchemaInfo is never assigned in this method, so the method returns null.
            return expressionSchemaInfo;
        }

        /// <summary>
        /// Collects the table's expression fields into a fresh group named Expression Fields and
        /// keyed by ExpressionKey, or returns null when the table has none.
        /// </summary>
        private SchemaInfo DeSerializeExpressionColumn(Table table)
        {
            // A deferred query, so Any and the loop below each enumerate table.Fields.
            var expressionFields = table.Fields.Where(fields => fields.IsExpression);
            if (expressionFields.Any())
            {
                // The group and each child are marked selected, so expressions start checked
                // regardless of any filter list.
                var expressionSchemaInfo = new SchemaInfo() { ColumnName = "Expression Fields", Caption = "Expression Fields", IsExpression = true, IsSelected = true, TreeNodeType = NodeType.Group, Key = ExpressionKey };

                // Each expression field is copied into a new SchemaInfo as a Sum measure that
                // keeps its key, expression, format and table, with its Parent pointing at the new
                // group. The Table's own field objects are not placed in the tree.
                foreach (var expItem in expressionFields.Select(expItem => new SchemaInfo() { ColumnName = expItem.ColumnName, UniqueColumnName = expItem.UniqueColumnName, Key = expItem.Key, DataType = expItem.DataType, IsExpression = true, Expression = expItem.Expression, ColumnType = FieldType.Measure, SummaryType = SummaryType.Sum, Format = expItem.Format, FormatProperties = expItem.FormatProperties, DataSourceName = expItem.DataSourceName, Parent = expressionSchemaInfo, Caption = expItem.Caption, IsSelected = true, TableName = expItem.TableName }))
                {
                    expressionSchemaInfo.SchemaInfoCollection.Add(expItem);
                }

                return expressionSchemaInfo;
            }
            // Null signals that there is no expression group, which DeserializeDataSources accepts
            // and skips.
            return null;
        }

        /// <summary>
        /// Deserializes a set of data sources.
        /// </summary>
        /// <param name="data">Serialized datasource</param>
        /// <param name="pointX">X co-ordinate to place tables</param>
        /// <param name="pointY">Y co-ordinate where the tables should be placed</param>
        /// <param name="expression">Calculations to be placed.</param>
        public void DeserializeDataSources(SchemaInfo data, double pointX, double pointY, SchemaInfo expression)
        {
            // Nothing happens for a null tree or one with no children. The rest relies on at least
            // one child, which becomes the selected column.
            if (data != null && data.SchemaInfoCollection.Count != 0)
            {
                if (data != null)
                {
                    // The incoming tree becomes the current data. IsTableDeserialized stays true
                    // while the view is built and is reset at the end of this block.
                    this.Data = data;
                    IsTableDeserialized = true;
                    // Uploading is switched off once a data source has been restored.
                    this.CanUploadFile = false;
                    // The selected-table list is rebuilt from scratch below.
                    this._selectedTables = new List<SchemaInfo>();
                    // clonedSchema refers to the same object as data, not a copy; a clone is made
                    // only for the view's SelectedTable.
                    SchemaInfo clonedSchema = data;
                    // For this connection type the list is emptied first, so only the incoming
                    // tree and its expression group remain. This test reads
                    // DataEngine.ConnectionType, while the later binding test reads
                    // this.ConnectionType.
                    if (DataEngine.ConnectionType == ConnectionProviderType.AS)
                    {
                        SchemaInfoCollectionDetails.Clear();
                    }

                    // Adds the tree only if no top-level node shares its unique name. With a
                    // duplicate, the existing node stays and the incoming tree is not listed,
                    // although the view below still shows it.
                    if (!SchemaInfoCollectionDetails.Any(i => i.UniqueColumnName == clonedSchema.UniqueColumnName))
                        this.SchemaInfoCollectionDetails.Add(clonedSchema);
                    // The expression group is added only when it has children and no top-level
                    // node already uses its Key, so there is one expression group per key.
                    if (expression != null && expression.SchemaInfoCollection.Count > 0 && this.SchemaInfoCollectionDetails.All(i => i.Key != expression.Key))
                        this.SchemaInfoCollectionDetails.Add(expression);
                    // Every second-level node in the list, old or new, is stamped with this view
                    // model's DataSourceName.
                    SchemaInfoCollectionDetails.ForEach(i => i.SchemaInfoCollection.ForEach(j => j.DataSourceName = this.DataSourceName));

                    // Every top-level node except the expression group counts as a selected table,
                    // including nodes listed before this call.
                    foreach (SchemaInfo item in this.SchemaInfoCollectionDetails)
                    {
                        // The expression group is recognised by its Key here, not by its name.
                        if (item.Key != this.ExpressionKey)
                        {
                            if (!this._selectedTables.Contains(item))
                                this._selectedTables.Add(item);
                        }
                    }
                    // A new view is created on every call, and IsDipMode is passed through to it.
                    TableSchemaView copyTable = new TableSchemaView() { IsDipMode = this.IsDipMode };
                    // Views of this connection type get a command binding that routes the checkbox
                    // command to the view's SsasCheckbox_Click handler.
                    if (this.ConnectionType == ConnectionProviderType.AS)
                    {
                        copyTable.CommandBindings.Add(new CommandBinding(DashboardCommands.SsasTableSchemaCheckboxCommand,
                                                                                                    new ExecutedRoutedEventHandler(copyTable.SsasCheckbox_Click)));
                    }
                    // Removing the view or editing a field in it calls back into this view model;
                    // edits are handled by TableSchemaView_SchemaInfoEdited below.
                    copyTable.TableSchemaRemoved += this.TableSchemaView_TableSchemaRemoved;
                    copyTable.SchemaInfoEdited += this.TableSchemaView_SchemaInfoEdited;

                    // The view gets its own clone, so the next line can strip bin fields from what
                    // it shows while the stored tree keeps them.
                    copyTable.SelectedTable = clonedSchema.Clone() as SchemaInfo;
                    // IsBin fields are removed only from the view's copy.
                    copyTable.SelectedTable.SchemaInfoCollection.RemoveAll(item => item.IsBin);
                    copyTable.FieldListVisibility = System.Windows.Visibility.Visible;
                    // The first child of the original tree becomes the selected column; since bins
                    // are stripped only from the clone, this child may be a bin field.
                    this.SelectedColumn = clonedSchema.SchemaInfoCollection[0];
                    this.SelectedSchemaInfo = clonedSchema;

                    // Canvas attached properties place the view at the requested point.
                    System.Windows.Controls.Canvas.SetTop(copyTable, pointY);
                    System.Windows.Controls.Canvas.SetLeft(copyTable, pointX);
                    if (!this.TableSchemaViews.Contains(copyTable))
                    {
                        this.TableSchemaViews.Add(copyTable);
                    }
                    // File-like sources, and Microsoft sources not connected as a database,
                    // regenerate the create-table query after the view is added.
                    if ((this.DataEngine.ConnectionOption != ConnectionOption.Database && this.ConnectionType == ConnectionProviderType.Microsoft)
                        || this.ConnectionType == ConnectionProviderType.Json || this.ConnectionType == ConnectionProviderType.Xml
                        || this.ConnectionType == ConnectionProviderType.Excel || this.ConnectionType == ConnectionProviderType.Csv)
                    {
                        this.GenerateCreateTableQuery();
                    }
                }
                // Cleared after the build, for every tree that passed the null and empty checks.
                IsTableDeserialized = false;
            }
        }

        /// <summary>
        /// Handles the TableSchemaEdited when a change in editing which updates all the associated application items when the schema information of field is changed.
        /// </summary>
        /// <param name="sender">
        /// Table Schema View which invoked the event
        /// </param>
        /// <param name="args">
        /// Args containing the column that is edited.
        /// </param>
        internal void TableSchemaView_SchemaInfoEdited(object sender, SchemaEditEventArgs args)
        {
            // isHidden records whether the preview grid already had a column for the edited field,
            // in which case only that column's header and visibility change.
            bool isHidden = false;
            // isUnselected records that the user confirmed removing dependent expressions.
            // Together with isHidden it decides whether grid data is reloaded.
            bool isUnselected = false;
            // Fields are looked up among the direct children of each top-level node. The exception
            // is an Attribute edited on this connection type, which is searched one level deeper,
            // under the hierarchy nodes.
            if (this.ConnectionType != ConnectionProviderType.AS || (this.ConnectionType == ConnectionProviderType.AS && args.SchemaInfo.ColumnType != FieldType.Attribute))
                this.SchemaInfoCollectionDetails.ForEach(i =>
                {
                    if (i.ColumnName != "Expression Fields")
                    {
                        // Only the first child with the edited unique name in each top-level node
                        // is updated.
                        SchemaInfo schema = i.SchemaInfoCollection.Find(j => j.UniqueColumnName == args.SchemaInfo.UniqueColumnName);
                        if (schema != null)
                        {
                            schema.IsSelected = args.SchemaInfo.IsSelected;
                            // Unselecting also drops one InitialFilterList entry for the field,
                            // the first whose column unique name matches.
                            if (!args.SchemaInfo.IsSelected && this.DataEngine.InitialFilterList != null && this.DataEngine.InitialFilterList.Any(v => v.ColumnInfo.UniqueColumnName.Equals(schema.UniqueColumnName)))
                            {
                                this.DataEngine.InitialFilterList.Remove(this.DataEngine.InitialFilterList.Where(a => a.ColumnInfo.UniqueColumnName.Equals(schema.UniqueColumnName)).First());
                            }
                        }
                    }
                });
            else
            {
                // Attribute case: the children of each hierarchy are scanned, and the scan of that
                // hierarchy stops at the first match; other hierarchies are still scanned.
                this.SchemaInfoCollectionDetails.ForEach(i =>
                {
                    if (i.ColumnName != "Expression Fields")
                    {
                        foreach (var hierarchy in i.SchemaInfoCollection)
                        {
                            foreach (var child in hierarchy.SchemaInfoCollection)
                            {
                                if (child.UniqueColumnName == args.SchemaInfo.UniqueColumnName)
                                {
                                    SchemaInfo schema = child;
                                    if (schema != null)
                                    {
                                        schema.IsSelected = args.SchemaInfo.IsSelected;
                                        if (!args.SchemaInfo.IsSelected && this.DataEngine.InitialFilterList != null && this.DataEngine.InitialFilterList.Any(v => v.ColumnInfo.UniqueColumnName.Equals(schema.UniqueColumnName)))
                                        {
                                            this.DataEngine.InitialFilterList.Remove(this.DataEngine.InitialFilterList.Where(a => a.ColumnInfo.UniqueColumnName.Equals(schema.UniqueColumnName)).First());
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                });
            }
            // The expression group is looked up by its ColumnName through the backing field of
            // SchemaInfoCollectionDetails.
            var tempExp = this._schemaInfoCollectionDetails.FirstOrDefault(j => j.ColumnName == "Expression Fields");

            // columnName gathers the unique names of expressions to remove, and removedSchema
            // holds the matching nodes, index for index.
            List<string> columnName = new List<string>();
            List<SchemaInfo> removedSchema = new List<SchemaInfo>();
            if (tempExp != null)
            {
                foreach (var item in this.SchemaInfoCollectionDetails)
                {
                    if (item.ColumnName != "Expression Fields")
                    {
                        foreach (var items in item.SchemaInfoCollection)
                        {
                            // Every unselected field is checked, not just the one edited now, so
                            // expressions that depend on fields unselected earlier are collected
                            // too.
                            if (!items.IsSelected)
                            {
                                foreach (var item1 in tempExp.SchemaInfoCollection)
                                {
                                    // An expression depends on a field when its formatted text
                                    // contains the field's Key. An expression that names two
                                    // unselected fields is collected twice.
                                    if (item1.Expression.FormattedExpression.Contains(items.Key))
                                    {
                                        columnName.Add(item1.UniqueColumnName);
                                        removedSchema.Add(item1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // With no dependent expressions there is no prompt and nothing is removed.
            if (columnName.Count > 0)
            {
                // The user is asked once for all dependent expressions; answering No keeps
                // everything.
                if (this.iAlertBoxService.Show(ResourceWrapper.SchemaUncheckAlertMessage, ResourceWrapper.AlertBoxWarning, MessageBoxButton.YesNo,
                    MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None) == MessageBoxResult.No)
                {
                    // On No, the edited field and its direct-child matches are set back to
                    // selected, and the method returns before any grid or query update.
                    args.SchemaInfo.IsSelected = true;
                    this.SchemaInfoCollectionDetails.ForEach(i =>
                    {
                        if (i.ColumnName != "Expression Fields")
                        {
                            SchemaInfo schema = i.SchemaInfoCollection.Find(j => j.UniqueColumnName == args.SchemaInfo.UniqueColumnName);
                            if (schema != null)
                                schema.IsSelected = args.SchemaInfo.IsSelected;
                        }
                    });
                    return;
                }
                else
                {
                    // Marks that expressions are being removed, which later forces a grid data
                    // reload.
                    isUnselected = true;
                    // Each dependent expression is detached from every dashboard control that has
                    // a data engine and a report matching the control's Tag, and that report is
                    // flagged with IsExpressionRemoved.
                    removedSchema.ForEach(removedColumn =>
                    {
                        if (mainWindow.DashboardDesigner.CurrentDashboardReport != null)
                        {
                            mainWindow.DashboardDesigner.CurrentDashboardReport.AddedControls.Values.ForEach(addedControls =>
                            {
                                var dataItem = addedControls as IDashboardDataItem;
                                if (dataItem != null)
                                {
                                    if (dataItem.DataEngine != null)
                                    {
                                        // The control's Tag string is used as the report name for
                                        // the lookup.
                                        RelationalReport currentReport = dataItem.CurrentDashboardReport.Reports.FindReportByName(addedControls.Tag.ToString());
                                        if (currentReport != null)
                                        {
                                            CalculatedFieldViewModel.ChangeModifiedDataSource(dataItem.CurrentDashboardReport, removedColumn, currentReport);
                                            currentReport.IsExpressionRemoved = true;
                                        }
                                    }
                                }
                            });
                        }
                    });
                    // Each expression is then dropped from the expression group and from the
                    // active report's column, row, calculation and custom widget elements.
                    foreach (var columnId in columnName)
                    {
                        this.SchemaInfoCollectionDetails.ForEach(i =>
                    {
                        if (i.ColumnName == "Expression Fields")
                        {
                            SchemaInfo schemaInfo = i.SchemaInfoCollection.Find(j => j.UniqueColumnName == columnId);
                            i.SchemaInfoCollection.Remove(schemaInfo);
                            // Report elements are matched by Caption against the expression's
                            // unique name, not by their own unique name.
                            SchemaInfo removeColumn = this.CurrentDashboardReport.ActiveReport.ColumnElements.FirstOrDefault(k => k.Caption == columnId);
                            this.CurrentDashboardReport.ActiveReport.ColumnElements.Remove(removeColumn);
                            SchemaInfo rowRemoveColumn = this.CurrentDashboardReport.ActiveReport.RowElements.FirstOrDefault(k => k.Caption == columnId);
                            this.CurrentDashboardReport.ActiveReport.RowElements.Remove(rowRemoveColumn);
                            SchemaInfo calculationRemoveColumn = this.CurrentDashboardReport.ActiveReport.Calculations.FirstOrDefault(k => k.Caption == columnId);
                            this.CurrentDashboardReport.ActiveReport.Calculations.Remove(calculationRemoveColumn);
                            this.CurrentDashboardReport.ActiveReport.Calculations.Remove(calculationRemoveColumn);
                            // Each custom widget drops at most one element per expression, the
                            // first with a matching caption.
                            foreach (var item in this.CurrentDashboardReport.ActiveReport.CustomWidgetElements)
                            {
                                SchemaInfo customRemoveColumn = item.CustomElements.FirstOrDefault(k => k.Caption == columnId);
                                item.CustomElements.Remove(customRemoveColumn);
                            }
                        }
                    });
                    }
                }
            }
            // The preview grid is touched only when it already has columns.
            if (this.DataPreviewViewModel.GridColumns.Count > 0)
            {
                // Columns are looked up by the field's unique name. A hit means the field is
                // already in the grid, so its header and visibility are updated in place.
                if (this.DataPreviewViewModel.GridColumns[args.SchemaInfo.UniqueColumnName] != null)
                {
                    isHidden = true;
                    var col = this.DataPreviewViewModel.GridColumns[args.SchemaInfo.UniqueColumnName];
                    col.HeaderText = args.SchemaInfo.Caption;
                    col.IsHidden = !(args.SchemaInfo.IsSelected);
                }
                else
                {
                    isHidden = false;
                }
                // When no top-level node has any selected child left, grid columns whose header
                // equals a removed expression's caption are hidden as well.
                if (!this.SchemaInfoCollectionDetails.Any(schemaInfo => schemaInfo.SchemaInfoCollection.Any(i => i.IsSelected)))
                {
                    this.DataPreviewViewModel.GridColumns.ForEach(gridItems =>
                    {
                        removedSchema.ForEach(removedItems =>
                        {
                            if (removedItems.Caption == gridItems.HeaderText)
                            {
                                gridItems.IsHidden = true;
                            }
                        });
                    });
                }
                // Grid visibility is recomputed after the column changes.
                this.SetGridVisibility();
            }
            // The data source is recorded as recently used after every edit that was not
            // cancelled.
            this.mainWindow.DashboardDesigner.RecentConnectedDataSource(this.DataSourceName);
            // For connection types other than AS, grid data is reloaded when the field had no grid
            // column yet or when expressions were removed. Showing or hiding an existing column
            // needs no reload.
            if (this.ConnectionType != ConnectionProviderType.AS && (!(isHidden) || isUnselected))
            {
                this.mainWindow.DashboardDesigner.DataDesignView.ViewModel.UpdateDataGridData();
            }
            // Finally the design is completed, the create-table query is rebuilt and the data
            // source file is marked for update.
            this.CompleteDataDesignFinish(false);
            this.GenerateCreateTableQuery();
            this.UpdateDataSourceFile = true;
        }

        /// <summary>
        /// Re check the added table after refresh
        /// </summary>
        private void ReCheckAddedTableAfterRefresh()
        {
            // Captured before any view is removed, so it can be put back if it drops out of
            // SchemaInfoCollectionDetails in the meantime.
            SchemaInfo exFields = this.SchemaInfoCollectionDetails.Find(i => i.ColumnName == "Expression Fields");
            List<SchemaInfo> tempSchemas = new List<SchemaInfo>();

            // Cached schemas are used only for this connection type. For any other type
            // tempSchemas stays empty, and neither branch below runs.
            if (this.ConnectionType == ConnectionProviderType.Empty)
                tempSchemas.AddRange(this._sourceSchemaInformation);

            // Rebuild path: at least one view shows a table that also exists among the cached
            // schemas.
            if (this.TableSchemaViews.Count > 0 && tempSchemas.Count > 0 && this.TableSchemaViews.Any(i => tempSchemas.Any(j => i.SelectedTable.UniqueColumnName == j.UniqueColumnName)))
            {
                // Walks the views from last to first, so indices not yet visited stay valid if
                // removal shrinks TableSchemaViews.
                for (int i = this.TableSchemaViews.Count - 1; i >= 0; i--)
                {
                    // A view whose table is not among the cached schemas is left in place. The
                    // guard above only ensures that at least one view matches.
                    SchemaInfo tempSchema = tempSchemas.FirstOrDefault(j => j.UniqueColumnName == this.TableSchemaViews[i].SelectedTable.UniqueColumnName);
                    if (tempSchema == null)
                        continue;
                    // The clone is taken before the view is removed. Its captions, selections and
                    // data types are then written onto the matching fields of tempSchema.
                    SchemaInfo copiedSchema = tempSchema.Clone() as SchemaInfo;
                    // The position is read before removal, so the rebuilt view appears in the same
                    // place.
                    var top = Canvas.GetTop(this.TableSchemaViews[i]);
                    var left = Canvas.GetLeft(this.TableSchemaViews[i]);
                    // The old view is removed before the rebuilt one is added at the same index.
                    TableSchemaRemove(this.TableSchemaViews[i]);
                    foreach (SchemaInfo removedSchema in copiedSchema.SchemaInfoCollection)
                    {
                        foreach (SchemaInfo refSchema in tempSchema.SchemaInfoCollection.Where(_refSchema => removedSchema.UniqueColumnName == _refSchema.UniqueColumnName))
                        {
                            refSchema.Caption = removedSchema.Caption;
                            refSchema.IsSelected = removedSchema.IsSelected;
                            refSchema.DataType = removedSchema.DataType;
                        }
                    }
                    // Re-adds the cached table at the same index and position; the final false is
                    // passed through to AddTableIntoCanvas.
                    this.AddTableIntoCanvas(tempSchema, i, left, top, false);
                    // The expression group is re-added only when it existed and is no longer
                    // listed.
                    if (exFields != null && !this.SchemaInfoCollectionDetails.Contains(exFields))
                        this.SchemaInfoCollectionDetails.Add(exFields);
                    // IsRefresh is cleared after each rebuilt view.
                    IsRefresh = false;
                }
            }
            else if (this.TableSchemaViews.Count > 0 && tempSchemas.Count > 0)
            {
                // No view matches any cached schema, so every view is removed, starting from the
                // last.
                for (int i = this.TableSchemaViews.Count - 1; i >= 0; i--)
                {
                    TableSchemaRemove(this.TableSchemaViews[i]);
                }
            }
        }
        #endregion

        #endregion
    }
}
