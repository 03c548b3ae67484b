/*
 * Builds the view state for one node of the data-source field tree. Convert reads the bound
 * selection flag and a SchemaInfo, and asks the main window's data design view model for the
 * selected tables and the connection type. It returns a new TreeNode with selection, colors,
 * visibilities, display text, a node type label and, for columns and parameters, an icon Grid.
 * GetContent picks that icon from the Themes/Generic.xaml resources by node type, key status and
 * data type string. Defining CODE_ANALYSIS makes the conditional SuppressMessage attribute on
 * GetContent take effect.
 */
#define CODE_ANALYSIS

using DashboardApplication.DataConnection.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class represents the TreeViewItemTemplateConverter
    /// </summary>
    public class TreeViewItemTemplateConverter : IMultiValueConverter
    {
        /// <summary>
        /// Method used to convert the values for TreeViewItemTemplateConverter
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Set when at least two selected tables share the same Key. It turns on the
            // sibling-table selection check further down.
            bool checkFolderItemHasMoreThanOneTable = false;
            // A fresh TreeNode is returned on every call. If values[1] is not a SchemaInfo, it
            // keeps only its default property values.
            TreeNode tree = new TreeNode();
            // The designer, its data design view and its view model are each checked before use.
            // If the designer is not yet open, the view model is null and there are no selected
            // tables.
            DataDesignViewModel viewmodel = (Application.Current.MainWindow as MainWindow).DashboardDesigner != null && (Application.Current.MainWindow as MainWindow).DashboardDesigner.DataDesignView != null && (Application.Current.MainWindow as MainWindow).DashboardDesigner.DataDesignView.ViewModel != null ? (Application.Current.MainWindow as MainWindow).DashboardDesigner.DataDesignView.ViewModel as DataDesignViewModel : null;
            List<SchemaInfo> selectedTables = viewmodel != null ? viewmodel.SelectedTables : null;
            // With fewer than two selected tables no Key can repeat, so the scan is skipped.
            if (selectedTables != null && selectedTables.Count > 1)
            {
                foreach (var selectedtable in selectedTables)
                {
                    // Each table matches itself, so a count above one means another selected table
                    // has the same Key. For example, Keys A, A, B give counts 2, 2 and 1, which
                    // sets the flag. The scan compares every table with every other one.
                    List<SchemaInfo> listOffieldinfos = selectedTables.Where(i => i.Key == selectedtable.Key).ToList();
                    if (listOffieldinfos != null && listOffieldinfos.Count > 1)
                    {
                        checkFolderItemHasMoreThanOneTable = true;
                    }
                }
            }
            // values[1] carries the node's SchemaInfo. values[0] is read below as the bound
            // selection flag.
            SchemaInfo fieldinfo = values[1] != null ? values[1] as SchemaInfo : null;
            if (values[1] != null && fieldinfo != null)
            {
                // Selection follows the first rule that matches. A field removed from its source
                // is never shown as selected, whatever values[0] says.
                if (fieldinfo.IsRemovedFromSource)
                {
                    tree.IsSelected = false;
                }
                else if (checkFolderItemHasMoreThanOneTable)
                {
                    // Finds selected tables other than this field's parent that share the parent's
                    // Key and ColumnName but have a different Caption. A field without a Parent
                    // matches none of them.
                    List<SchemaInfo> listOfSchemainfos = selectedTables.Where(i => fieldinfo.Parent != null && i.Key == fieldinfo.Parent.Key && i.Caption != fieldinfo.Parent.Caption && i.ColumnName == fieldinfo.Parent.ColumnName).ToList();
                    if (listOfSchemainfos != null && listOfSchemainfos.Count > 0)
                    {
                        // If any of those tables has a selected child with this field's
                        // ColumnName, this node is shown as selected too. Otherwise the bound flag
                        // decides.
                        if (listOfSchemainfos.Any(i => i.SchemaInfoCollection.Any(j => j.ColumnName == fieldinfo.ColumnName && j.IsSelected)))
                        {
                            tree.IsSelected = true;
                        }
                        else
                        {
                            tree.IsSelected = (bool)values[0];
                        }
                    }
                    else
                    {
                        tree.IsSelected = (bool)values[0];
                    }
                }
                else if (viewmodel != null && viewmodel.ConnectionType == ConnectionProviderType.SFTP && selectedTables != null && selectedTables.Any(i => i.UniqueColumnName == fieldinfo.UniqueColumnName))
                {
                    // For SFTP connections, a field whose UniqueColumnName matches any selected
                    // table entry is forced to selected, regardless of values[0].
                    tree.IsSelected = true;
                }
                else
                {
                    // All remaining cases take the bound flag, which must be a boxed bool.
                    tree.IsSelected = (bool)values[0];
                }
                // Parameter folders drop the border, and every other node type shows it. Each
                // block below tests TreeNodeType on its own and sets a different property, so
                // their order does not matter.
                if (fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.ParameterFolder)
                {
                    tree.BorderVisibility = Visibility.Collapsed;
                }
                else
                {
                    tree.BorderVisibility = Visibility.Visible;
                }
                if (fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.TableColumn)
                {
                    // Only table columns get this tick color; every other node type gets the
                    // second color.
                    tree.TickPathFill = "#3B99FC";
                }
                else
                {
                    tree.TickPathFill = "#FF5D6F7F";
                }
                // Both helper captions are compared exactly with the localized resource strings
                // and then taken from them. FieldText therefore equals ColumnName in every branch.
                if (fieldinfo.ColumnName == DashboardApplication.Localization.ResourceWrapper.InfoHelperTableInformation)
                {
                    tree.FieldText = DashboardApplication.Localization.ResourceWrapper.InfoHelperTableInformation;
                }
                else if (fieldinfo.ColumnName == DashboardApplication.Localization.ResourceWrapper.InfoHelperViewsInformation)
                {
                    tree.FieldText = DashboardApplication.Localization.ResourceWrapper.InfoHelperViewsInformation;
                }
                else
                {
                    tree.FieldText = fieldinfo.ColumnName;
                }

                if (fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.ParameterFolder)
                {
                    // Parameter folders never show the tick path, even when selected.
                    tree.PathVisibility = Visibility.Collapsed;
                }
                else if (fieldinfo.IsSelected && (fieldinfo.DataType != "Byte[]") && !fieldinfo.IsRemovedFromSource)
                {
                    // The tick path shows only for a field whose own IsSelected is set, whose
                    // DataType is not Byte[] and which is still in the source. This test uses
                    // fieldinfo.IsSelected, not the tree.IsSelected computed above.
                    tree.PathVisibility = Visibility.Visible;
                }
                else
                {
                    tree.PathVisibility = Visibility.Collapsed;
                }
                if (fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.DynamicParameter || fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.TableColumn)
                {
                    // Only columns and dynamic parameters get an icon; other node types leave
                    // TreeNodeContent at its default.
                    tree.TreeNodeContent = GetContent(values[1]);
                }
                // NodeType is a string label. Node types other than the four listed leave it
                // unset.
                if (fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.Table || fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.CustomQueryTable)
                {
                    tree.NodeType = "Table";
                }
                else if (fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.TableColumn)
                {
                    tree.NodeType = "TableColumn";
                }
                else if (fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.DynamicParameter)
                {
                    tree.NodeType = "Parameter";
                }
                if (fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.ParameterFolder)
                {
                    // The gripper takes the first color only on parameter folders.
                    tree.GripperForeground = "#FFFFFFFF";
                }
                else
                {
                    tree.GripperForeground = "#FF2B2B2B";
                }
                if (fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.TableColumn || fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.DynamicParameter)
                {
                    // The type label area is visible for exactly the node types that received an
                    // icon above.
                    tree.NodeTypeVisibility = Visibility.Visible;
                }
                else
                {
                    tree.NodeTypeVisibility = Visibility.Collapsed;
                }
                // Tables and custom query tables share one background, and parameter folders get
                // another. Every other node type, including columns and parameters, gets the
                // default background.
                switch (fieldinfo.TreeNodeType)
                {
                    case Syncfusion.Dashboard.Base.Serialization.NodeType.Table:
                    case Syncfusion.Dashboard.Base.Serialization.NodeType.CustomQueryTable:
                        tree.NodeColor = "#FFF9F9F9";
                        break; 
                    case Syncfusion.Dashboard.Base.Serialization.NodeType.ParameterFolder:
                        tree.NodeColor = "#FF5D6F7F";
                        break; 
                    default:
                        tree.NodeColor = "#FFFFFFFF";
                        break;
                }
            }
            return tree;
        }

        /// <summary>
        /// Method used to convert back the TreeViewItemTemplateConverter
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Conversion is one-way; calling ConvertBack throws.
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Method used to GetContent
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal static object GetContent(object value)
        {
            // Loads the theme dictionary from the pack URI on each call and returns a Grid
            // resource from it by key. A lookup can yield null when the key is missing or its
            // resource is not a Grid. That lookup then falls through to the later checks and
            // finally to type_misc.
            ResourceDictionary resourcedictionary = new ResourceDictionary { Source = new Uri("pack://application:,,,/Themes/Generic.xaml") };
            // A null value maps to the folder icon, the same as a parameter folder.
            if (value == null)
            {
                Grid gridElement = resourcedictionary["group_folder"] as Grid;
                if (gridElement != null)
                {
                    return gridElement;
                }
            }

            SchemaInfo info = value as SchemaInfo;
            if (info != null)
            {
                SchemaInfo fieldinfo = info as SchemaInfo;
                // Node type decides first. Parameter folders take the folder icon, and tables and
                // custom query tables take the table icon.
                if (fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.ParameterFolder)
                {
                    Grid gridElement = resourcedictionary["group_folder"] as Grid;
                    if (gridElement != null)
                    {
                        return gridElement;
                    }
                }
                if (fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.Table || fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.CustomQueryTable)
                {
                    Grid gridElement = resourcedictionary["table"] as Grid;
                    if (gridElement != null)
                    {
                        return gridElement;
                    }
                }
                // Columns and dynamic parameters choose an icon by key status first, with primary
                // key checked before foreign key, and then by DataType. Comparisons are exact and
                // case-sensitive. For example, "string" or "datetime2" matches no list and gets
                // the misc icon of its group.
                if (fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.TableColumn || fieldinfo.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.DynamicParameter)
                {
                    if (fieldinfo.IsPrimaryKey)
                    {
                        // In the primary key group, String and nvarchar get separate text icons
                        // and the date types get the date icon. Decimal, Double, float and the
                        // integer names get the numeric icon, and Byte[] or Boolean gets book_pk.
                        if (fieldinfo.DataType == "String")
                        {
                            Grid gridElement = resourcedictionary["string_pk"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "nvarchar")
                        {
                            Grid gridElement = resourcedictionary["char_pk"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "date" || fieldinfo.DataType == "DateTime" || fieldinfo.DataType == "datetimeoffset")
                        {
                            Grid gridElement = resourcedictionary["date_pk"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "Decimal" || fieldinfo.DataType == "Double" || fieldinfo.DataType == "float")
                        {
                            Grid gridElement = resourcedictionary["numeric_pk"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "Byte[]" || fieldinfo.DataType == "Boolean")
                        {
                            Grid gridElement = resourcedictionary["book_pk"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "Int16" || fieldinfo.DataType == "Int32" || fieldinfo.DataType == "Int64" || fieldinfo.DataType == "Integer" || fieldinfo.DataType == "numeric" || fieldinfo.DataType == "UInt32" || fieldinfo.DataType == "UInt64" || fieldinfo.DataType == "UInt64" || fieldinfo.DataType == "UInt16" || fieldinfo.DataType == "Short")
                        {
                            Grid gridElement = resourcedictionary["numeric_pk"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }

                        // Reached when no listed data type matched or its Grid was not found, so
                        // the primary key fallback icon is used.
                        Grid baseElement = resourcedictionary["misc_pk"] as Grid;
                        if (baseElement != null)
                        {
                            return baseElement;
                        }
                    }
                    else if (fieldinfo.IsForeignKey)
                    {
                        // Foreign keys follow the same data type order as primary keys, using the
                        // _fk icon set. Byte[] and Boolean use bool_fk here.
                        if (fieldinfo.DataType == "String")
                        {
                            Grid gridElement = resourcedictionary["string_fk"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "nvarchar")
                        {
                            Grid gridElement = resourcedictionary["char_fk"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "date" || fieldinfo.DataType == "DateTime" || fieldinfo.DataType == "datetimeoffset")
                        {
                            Grid gridElement = resourcedictionary["date_fk"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "Decimal" || fieldinfo.DataType == "Double" || fieldinfo.DataType == "float")
                        {
                            Grid gridElement = resourcedictionary["numeric_fk"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "Byte[]" || fieldinfo.DataType == "Boolean")
                        {
                            Grid gridElement = resourcedictionary["bool_fk"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "Int16" || fieldinfo.DataType == "Int32" || fieldinfo.DataType == "Int64" || fieldinfo.DataType == "Integer" || fieldinfo.DataType == "numeric" || fieldinfo.DataType == "UInt32" || fieldinfo.DataType == "UInt64" || fieldinfo.DataType == "UInt64" || fieldinfo.DataType == "UInt16" || fieldinfo.DataType == "Short")
                        {
                            Grid gridElement = resourcedictionary["numeric_fk"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }

                        // Foreign key fallback for unlisted data types.
                        Grid baseElement = resourcedictionary["misc_fk"] as Grid;
                        if (baseElement != null)
                        {
                            return baseElement;
                        }
                    }
                    else
                    {
                        // Plain fields use the type_ icons. Here the floating types such as
                        // Decimal share type_int with the integer names.
                        if (fieldinfo.DataType == "String")
                        {
                            Grid gridElement = resourcedictionary["type_str"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "nvarchar")
                        {
                            Grid gridElement = resourcedictionary["type_char"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "date" || fieldinfo.DataType == "DateTime" || fieldinfo.DataType == "datetimeoffset")
                        {
                            Grid gridElement = resourcedictionary["type_date"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "Decimal" || fieldinfo.DataType == "Double" || fieldinfo.DataType == "float")
                        {
                            Grid gridElement = resourcedictionary["type_int"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "Byte[]" || fieldinfo.DataType == "Boolean")
                        {
                            Grid gridElement = resourcedictionary["type_bool"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        if (fieldinfo.DataType == "Int16" || fieldinfo.DataType == "Int32" || fieldinfo.DataType == "Int64" || fieldinfo.DataType == "Integer" || fieldinfo.DataType == "numeric" || fieldinfo.DataType == "UInt32" || fieldinfo.DataType == "UInt64" || fieldinfo.DataType == "UInt64" || fieldinfo.DataType == "UInt16" || fieldinfo.DataType == "Short")
                        {
                            Grid gridElement = resourcedictionary["type_int"] as Grid;
                            if (gridElement != null)
                            {
                                return gridElement;
                            }
                        }
                        // Plain field fallback for unlisted data types.
                        Grid baseElement = resourcedictionary["type_misc"] as Grid;
                        if (baseElement != null)
                        {
                            return baseElement;
                        }
                    }
                }
            }
            // Reached when value is neither null nor a SchemaInfo, when the node type has no icon
            // branch, or when every earlier lookup returned null. This lookup itself may also
            // yield null.
            return resourcedictionary["type_misc"] as Grid;
        }
    }
}
