// Stand-in for the maker's WPF data grid (SfDataGrid and its columns), which cannot be had. A grid is
// a renderer, so this is a plain stand-in on the WPF base classes, written from the designer's calls:
// it keeps its items, columns and selection, and applies its sort column descriptions to its view
// for real, raising SortColumnsChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using Syncfusion.Windows.Shared;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.UI.Xaml.Grid")]

namespace Syncfusion.UI.Xaml.Grid
{
    /// <summary>How a column takes its width.</summary>
    public enum GridLengthUnitType
    {
        None,
        Auto,
        AutoWithLastColumnFill,
        AutoLastColumnFill,
        SizeToCells,
        SizeToHeader,
        Star
    }

    /// <summary>A column of the grid, bound to the items' MappingName.</summary>
    public abstract class GridColumn : DependencyObject
    {
        protected GridColumn()
        {
            this.AllowEditing = true;
            this.ColumnSizer = GridLengthUnitType.None;
        }

        public string MappingName { get; set; }

        public string HeaderText { get; set; }

        public bool AllowEditing { get; set; }

        public BindingBase DisplayBinding { get; set; }

        public BindingBase ValueBinding { get; set; }

        public bool UseBindingValue { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public TextTrimming TextTrimming { get; set; }

        public GridLengthUnitType ColumnSizer { get; set; }

        public double MinimumWidth { get; set; }

        public bool IsHidden { get; set; }
    }

    /// <summary>A column of text.</summary>
    public class GridTextColumn : GridColumn
    {
    }

    /// <summary>A column of numbers.</summary>
    public class GridNumericColumn : GridColumn
    {
        public int NumberDecimalDigits { get; set; }
    }

    /// <summary>A column of dates.</summary>
    public class GridDateTimeColumn : GridColumn
    {
        public bool AllowNullValue { get; set; }

        public DateTimePattern Pattern { get; set; }

        public string CustomPattern { get; set; }
    }

    /// <summary>The columns of a grid; a column can be found by its MappingName.</summary>
    public class Columns : ObservableCollection<GridColumn>
    {
        public GridColumn this[string mappingName]
        {
            get { return this.FirstOrDefault(column => column.MappingName == mappingName); }
        }
    }

    /// <summary>What copying and cutting rows of the grid takes along.</summary>
    [Flags]
    public enum GridCopyOption
    {
        None = 0,
        CutData = 1,
        IncludeHiddenColumn = 2,
        ClipBoard = 4,
        WithHeaders = 8
    }

    /// <summary>Sorts the grid by one column.</summary>
    public class SortColumnDescription
    {
        public string ColumnName { get; set; }

        public ListSortDirection SortDirection { get; set; }
    }

    /// <summary>The sort column descriptions of a grid.</summary>
    public class SortColumnDescriptionCollection : ObservableCollection<SortColumnDescription>
    {
    }

    /// <summary>A cell of the grid; its DataContext is the row's item.</summary>
    public class GridCell : ContentControl
    {
    }

    /// <summary>The selection of a grid changed.</summary>
    public class GridSelectionChangedEventArgs : EventArgs
    {
        public GridSelectionChangedEventArgs(IList addedItems, IList removedItems)
        {
            this.AddedItems = addedItems;
            this.RemovedItems = removedItems;
        }

        public IList AddedItems { get; private set; }

        public IList RemovedItems { get; private set; }
    }

    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);

    /// <summary>The sort columns of a grid changed.</summary>
    public class GridSortColumnsChangedEventArgs : EventArgs
    {
        public GridSortColumnsChangedEventArgs(NotifyCollectionChangedAction action)
        {
            this.Action = action;
        }

        public NotifyCollectionChangedAction Action { get; private set; }
    }

    public delegate void GridSortColumnsChangedEventHandler(object sender, GridSortColumnsChangedEventArgs e);

    /// <summary>The data grid.</summary>
    public class SfDataGrid : Control, IDisposable
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(SfDataGrid), new PropertyMetadata(null, (d, e) => ((SfDataGrid)d).OnItemsSourceChanged()));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(SfDataGrid), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((SfDataGrid)d).OnSelectedItemChanged(e)));

        /// <summary>
        /// Columns are never generated from the items here, whatever this flag says, unlike the
        /// Syncfusion grid.
        /// </summary>
        public static readonly DependencyProperty AutoGenerateColumnsProperty =
            DependencyProperty.Register("AutoGenerateColumns", typeof(bool), typeof(SfDataGrid), new PropertyMetadata(true));

        public static readonly DependencyProperty AllowSortingProperty =
            DependencyProperty.Register("AllowSorting", typeof(bool), typeof(SfDataGrid), new PropertyMetadata(true));

        public static readonly DependencyProperty AllowEditingProperty =
            DependencyProperty.Register("AllowEditing", typeof(bool), typeof(SfDataGrid), new PropertyMetadata(false));

        public SfDataGrid()
        {
            this.Columns = new Columns();
            this.SelectedItems = new ObservableCollection<object>();
            this.SortColumnDescriptions = new SortColumnDescriptionCollection();
            this.SortColumnDescriptions.CollectionChanged += (sender, args) => this.ApplySort(args.Action);
        }

        public event GridSelectionChangedEventHandler SelectionChanged;

        public event GridSortColumnsChangedEventHandler SortColumnsChanged;

        public object ItemsSource
        {
            get { return this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        public bool AutoGenerateColumns
        {
            get { return (bool)this.GetValue(AutoGenerateColumnsProperty); }
            set { this.SetValue(AutoGenerateColumnsProperty, value); }
        }

        public bool AllowSorting
        {
            get { return (bool)this.GetValue(AllowSortingProperty); }
            set { this.SetValue(AllowSortingProperty, value); }
        }

        public bool AllowEditing
        {
            get { return (bool)this.GetValue(AllowEditingProperty); }
            set { this.SetValue(AllowEditingProperty, value); }
        }

        public Columns Columns { get; set; }

        /// <summary>
        /// Kept only; nothing here copies or cuts rows, unlike the Syncfusion grid.
        /// </summary>
        public GridCopyOption GridCopyOption { get; set; }

        public ObservableCollection<object> SelectedItems { get; private set; }

        public SortColumnDescriptionCollection SortColumnDescriptions { get; private set; }

        /// <summary>The sorted view of the items.</summary>
        public ICollectionView View { get; private set; }

        /// <summary>The position of SelectedItem in the view, or -1 when nothing is selected.</summary>
        public int SelectedIndex
        {
            get
            {
                return this.View == null || this.SelectedItem == null ? -1 : this.View.Cast<object>().ToList().IndexOf(this.SelectedItem);
            }

            set
            {
                List<object> rows = this.View == null ? new List<object>() : this.View.Cast<object>().ToList();
                this.SelectedItem = value >= 0 && value < rows.Count ? rows[value] : null;
            }
        }

        /// <summary>Lets go of the items, columns and selection.</summary>
        public void Dispose()
        {
            this.SelectedItems.Clear();
            this.Columns.Clear();
            this.SortColumnDescriptions.Clear();
            this.ItemsSource = null;
        }

        private void OnItemsSourceChanged()
        {
            IEnumerable items = this.ItemsSource as IEnumerable;
            IListSource listSource = this.ItemsSource as IListSource;
            if (listSource != null)
            {
                items = listSource.GetList();
            }

            // The view is built over a copy of the items, so later adds and removes in the source
            // collection never reach it, unlike the Syncfusion grid, which follows collection
            // change notifications.
            this.View = items == null ? null : new ListCollectionView(items.Cast<object>().ToList());
            this.SelectedItems.Clear();
            this.SelectedItem = null;
            this.ApplySort(NotifyCollectionChangedAction.Reset);
        }

        private void OnSelectedItemChanged(DependencyPropertyChangedEventArgs e)
        {
            ArrayList removed = new ArrayList(this.SelectedItems.ToList());
            this.SelectedItems.Clear();
            if (e.NewValue != null)
            {
                this.SelectedItems.Add(e.NewValue);
            }

            GridSelectionChangedEventHandler handler = this.SelectionChanged;
            if (handler != null)
            {
                handler(this, new GridSelectionChangedEventArgs(e.NewValue == null ? new ArrayList() : new ArrayList { e.NewValue }, removed));
            }
        }

        private void ApplySort(NotifyCollectionChangedAction action)
        {
            if (this.View != null)
            {
                using (this.View.DeferRefresh())
                {
                    this.View.SortDescriptions.Clear();
                    foreach (SortColumnDescription description in this.SortColumnDescriptions)
                    {
                        this.View.SortDescriptions.Add(new SortDescription(description.ColumnName, description.SortDirection));
                    }
                }
            }

            GridSortColumnsChangedEventHandler handler = this.SortColumnsChanged;
            if (handler != null)
            {
                handler(this, new GridSortColumnsChangedEventArgs(action));
            }
        }
    }
}
