/*
 * Holds the data design view model's event delegate types and two helpers that compare a schema
 * item against a list of schema entries. The first removes grid template columns for a measure
 * item's children once the item is unselected. The second returns a 1 or 0 flag telling whether
 * the item's column already appears among the entries. Payload classes and a converter that shows
 * byte arrays as hex text follow the class.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Collections.Generic;

using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.ViewModel;
using DashboardApplication.Modules.Controls;
using System.Diagnostics.CodeAnalysis;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Both suppressions attach only to ClosedEventHandler, the public nested delegate that
        /// follows, and not to the internal delegates below it.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]

        public delegate void ClosedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// The three item delegates pass a SelectedTableEvents payload whose SchemaInfo is the
        /// affected schema item, even though the parameter is named exception.
        /// </summary>
        internal delegate void ItemAddedEventHandler(object sender, SelectedTableEvents exception);
        internal delegate void ItemRemovedEventHandler(object sender, SelectedTableEvents exception);
        internal delegate void ItemCheckedEventHandler(object sender, SelectedTableEvents exception);
        internal delegate void CreateCsvEventHandler(object sender, EventArgs e);
        internal delegate void ConnectionGeneratedEventHandler(object sender, EventArgs e);
        internal delegate void SearchCompletedEventHandler(object sender, EventArgs e);
        internal delegate void DataSourceEditingEventHandler(object sender, EventArgs e);
        internal delegate void UploadingDataIntoSparkEventHandler(object sender, EventArgs e);
        internal delegate void MoveTableIntoSparkEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Remove expression column from data grid based on the table selected or unselected.
        /// </summary>
        /// <param name="e">The schema item whose child columns are checked.</param>
        /// <param name="ejGridTemplate">The grid whose template columns are updated.</param>
        /// <param name="checkSchema">The schema items to look through.</param>
        private void RemoveExpressionColumns(SchemaInfo e, DashboardEjGrid ejGridTemplate, List<SchemaInfo> checkSchema)
        {
            // Only Measures and AggregateMeasures items are handled, and both branches apply the
            // same rule. An item of any other type leaves the grid unchanged.
            if (e.ColumnType == FieldType.Measures)
            {
                e.SchemaInfoCollection.ForEach(i =>
                {
                    if (!e.IsSelected)
                    {
                        // Only entries in checkSchema whose column name matches the child have
                        // their template column removed, when the child shares the parent's
                        // column name.
                        foreach (SchemaInfo schema in checkSchema.Where(s => i.ColumnName == e.ColumnName && s.ColumnName == i.ColumnName))
                        {
                            // Removal uses each matching entry's UniqueColumnName, so several
                            // entries sharing one ColumnName each drop their own template column.
                            // Example: e and its child are both named Sales, and two entries are
                            // named Sales, so two template columns are removed. A child named
                            // Profit removes none, because its name differs from e's.
                            ejGridTemplate.TemplateColumns.Remove(schema.UniqueColumnName);
                        }
                    }
                });
            }
            if (e.ColumnType == FieldType.AggregateMeasures)
            {
                e.SchemaInfoCollection.ForEach(i =>
                {
                    if (!e.IsSelected)
                    {
                        foreach (SchemaInfo schema in checkSchema.Where(s => i.ColumnName == e.ColumnName && s.ColumnName == i.ColumnName))
                        {
                            ejGridTemplate.TemplateColumns.Remove(schema.UniqueColumnName);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Checks whether the schema item is already part of the selected tables.
        /// </summary>
        /// <param name="item">The selected schema item which may or may not have child item.</param>
        /// <param name="checkSchema">The schema items to look through.</param>
        /// <param name="dataSource">The names of the known data sources.</param>
        /// <returns>1 if the item is found, otherwise 0.</returns>
        private int CheckPreviewColumn(SchemaInfo item, List<SchemaInfo> checkSchema, List<string> dataSource)
        {
            // The flag only ever moves from 0 to 1, since nothing resets it. One match in either
            // pass decides the result. An empty checkSchema, or entries without children, return
            // 0.
            int checkTable = 0;
            //for member , exp formula with multiple occurence
            checkSchema.ForEach(c =>
            {
                c.SchemaInfoCollection.ForEach(i =>
                {
                    // First pass: a plain item matches when an entry's Caption equals the item's
                    // parent Caption and one of that entry's children has the same ColumnName.
                    // Expression items also need equal FormattedExpression text, so two formulas
                    // under one name count separately.
                    if (item.Parent != null && !item.IsExpression && c.Caption == item.Parent.Caption && i.ColumnName == item.ColumnName)
                    {
                        checkTable = 1;
                        // This return leaves only the current lambda call. ForEach goes on with
                        // the remaining children, which cannot undo the flag.
                        return;
                    }
                    else if (item.Parent != null && item.IsExpression && c.Caption == item.Parent.Caption && i.ColumnName == item.ColumnName && i.Expression.FormattedExpression == item.Expression.FormattedExpression)
                    {
                        checkTable = 1;
                        return;
                    }
                    else if (!dataSource.Contains(item.DataSourceName))
                    {
                        checkTable = 1;
                    }
                });
            });

            checkSchema.ForEach(c =>
            {
                c.SchemaInfoCollection.ForEach(i =>
                {
                    if (item.Parent != null && c.Caption == item.Parent.Caption)
                    {
                        if (i.ColumnType == FieldType.Dimensions || i.ColumnType == FieldType.Members)
                        {
                            // For dimension and member children, a direct name match counts only
                            // when that child is selected. Otherwise two deeper levels are
                            // searched, and each match there counts only if its immediate parent,
                            // i or j, is selected.
                            if (i.ColumnName == item.ColumnName && i.IsSelected)
                            {
                                checkTable = 1;
                                return;
                            }
                            else if (i.SchemaInfoCollection.Count >= 0)
                            {
                                i.SchemaInfoCollection.ForEach(j =>
                                {
                                    if (j.ColumnName == item.ColumnName && i.IsSelected)
                                        checkTable = 1;
                                    else if (j.SchemaInfoCollection.Count >= 0)
                                        j.SchemaInfoCollection.ForEach(k => { if (k.ColumnName == item.ColumnName && j.IsSelected) checkTable = 1; });
                                });
                            }
                        }

                        else if (i.ColumnType == FieldType.Measures || i.ColumnType == FieldType.AggregateMeasures)
                            i.SchemaInfoCollection.ForEach(j => { if (j.ColumnName == item.ColumnName && j.IsSelected) checkTable = 1; });
                    }

                    else
                    {
                        // This branch is reached for every child of an entry whose Caption differs
                        // from the item's parent, or for all children when the item has no parent.
                        // An expression item then always sets the flag. Example: an expression
                        // item with parent Orders, checked against entries Orders and Customers
                        // that both have children, returns 1 from Customers alone.
                        if (item.IsExpression)
                        {
                            checkTable = 1;
                        }
                        else if (i.DataSourceName != item.DataSourceName)
                        {
                            checkTable = 1;
                        }
                    }
                });
            });
            return checkTable;
        }
    }

    public class DisplayHexVauleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value != DependencyProperty.UnsetValue)
            {
                if (value.GetType().Name != "DBNull")
                {
                    // Any other value must be a byte array for this cast. BitConverter.ToString
                    // writes each byte as two hex digits joined by hyphens, so { 0x0A, 0xFF }
                    // becomes 0A-FF.
                    return BitConverter.ToString((byte[])value);
                }
                return null;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class TablePosition
    {
        public string Name { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
    }

    public class TableRemovedEvents
    {
        public string TableName { get; set; }
    }

    public class SelectedTableEvents
    {
        public SchemaInfo SchemaInfo { get; set; }
    }
}
