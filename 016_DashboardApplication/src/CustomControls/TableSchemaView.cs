/*
 * Shows one data-source table as a movable, resizable panel on the data design canvas. Its columns
 * appear either in a flat list box or, on the tree path, in a tree that starts with a built
 * "Measures" node. OnApplyTemplate picks up the named template parts, fills them from
 * SelectedTable and ExpressionTable, and wires the thumb, close and list handlers; later changes
 * to ExpressionTable, or IsSelectedTableUpdated turning true, refill the list. The column actions
 * (check, uncheck, data type change, fiscal year start) find the matching SchemaInfo in the data
 * design view model, warn when initial filters use that column, and hand a command to
 * DashboardCommandManagerInformation for execution. The data design view is read from the main
 * window once, when the control is created, and every handler shares it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DashboardApplication.DataConnection.Helpers;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.Themes;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.Views.UserControls;
using DashboardApplication.Commands;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Data.Helpers;
using System.Data.Odbc;
using System.Globalization;
using DashboardApplication.Model.DashboardCommandManager;
using System.Windows.Input;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Localization;
using ListBoxItem = System.Windows.Controls.ListBoxItem;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// Represents a table schema view by using item control.
    /// </summary>
    public class TableSchemaView : Control, IDisposable
    {
        /// <summary>
        /// Identifies the dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedTableProperty =
        DependencyProperty.Register("SelectedTable", typeof(SchemaInfo), typeof(TableSchemaView),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies the dependency property.
        /// </summary>
        public static readonly DependencyProperty ExpressionTableProperty =
        DependencyProperty.Register("ExpressionTable", typeof(SchemaInfo), typeof(TableSchemaView),
            new PropertyMetadata(new PropertyChangedCallback((obj, args) =>
            {
                // Refills FieldList with SelectedTable's columns followed by the new expression
                // table's columns. A null new value leaves only the selected table's columns.
                // SelectedTable.SchemaInfoCollection is read without a check, so SelectedTable
                // must already be set whenever ExpressionTable changes after the template is
                // applied.
                var tableSchemaView = obj as TableSchemaView;
                if (tableSchemaView != null)
                {
                    // FieldList stays null until OnApplyTemplate runs, so a change made before
                    // then does nothing here; OnApplyTemplate builds the same combined list
                    // itself.
                    if (tableSchemaView.FieldList != null)
                    {
                        // A new list is built instead of appending to either source, so neither
                        // table's collection is changed. For example, 5 table columns and 2
                        // expression columns give 7 items, with the table columns first.
                        var schemainfo = new List<SchemaInfo>();
                        schemainfo.AddRange(tableSchemaView.SelectedTable.SchemaInfoCollection);
                        if (args.NewValue as SchemaInfo != null)
                        {
                            schemainfo.AddRange((args.NewValue as SchemaInfo).SchemaInfoCollection);
                        }
                        tableSchemaView.FieldList.ItemsSource = schemainfo;
                    }
                }
            })));

        /// <summary>
        /// Function names filled in by the constructor. SettingsButton_Click builds the fiscal-year
        /// submenu from the FiscalYear entries, and DateExpressionSelected matches menu headers
        /// against the Aggregation and Date entries.
        /// </summary>
        internal List<MathFunction> MathFunctions { get; set; }

        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        CommandBinding ssasMenuButtonCommandBinding;
        
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        CommandBinding ssasTableSchemaCheckboxCommandBinding;

        /// <summary>
        /// Identifies dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedTableUpdatedProperty =
            DependencyProperty.Register("IsSelectedTableUpdated", typeof(bool), typeof(TableSchemaView),
                new PropertyMetadata(false, new PropertyChangedCallback((obj, args) =>
                {
                    // A dependency property callback fires only when the value really changes, and
                    // only the change to true refreshes. A caller that needs a second refresh
                    // therefore has to set the property back to false first.
                    if ((bool)args.NewValue)
                    {
                        var tableSchemaView = obj as TableSchemaView;
                        if (tableSchemaView != null)
                        {
                            if (tableSchemaView.FieldList != null)
                            {
                                var schemainfo = new List<SchemaInfo>();
                                schemainfo.AddRange(tableSchemaView.SelectedTable.SchemaInfoCollection);
                                // Unlike the ExpressionTable callback, this one reads the current
                                // ExpressionTable property, so the expression columns are still
                                // appended after SelectedTable's.
                                if (tableSchemaView.ExpressionTable != null)
                                {
                                    schemainfo.AddRange(
                                        tableSchemaView.ExpressionTable.SchemaInfoCollection);
                                }
                                tableSchemaView.FieldList.ItemsSource = schemainfo;
                            }
                        }

                    }
                })));

        /// <summary>
        /// The filters checked by the data type and fiscal-year handlers. A filter counts as using
        /// a column when its column matches the column's UniqueColumnName, or when it is a top
        /// filter whose TopMeasureName matches it. Those handlers may remove entries from this list
        /// in place.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<FilterColumn> InitialFilterList
        {
            get
            {
                return _initialFilterList;
            }
            internal set
            {
                _initialFilterList = value;
            }
        }

        /// <summary>
        /// True collapses CloseButton and false shows it. The callback has an effect only once the
        /// template is applied; OnApplyTemplate applies the collapsed case for a value set earlier.
        /// </summary>
        public static readonly DependencyProperty IsDipModeProperty =
            DependencyProperty.Register("IsDipMode", typeof(bool), typeof(TableSchemaView),
                new PropertyMetadata(false, new PropertyChangedCallback((obj, args) =>
                {
                    TableSchemaView tableSchemaView = obj as TableSchemaView;
                    if (tableSchemaView != null)
                    {
                        if (tableSchemaView.CloseButton != null)
                           tableSchemaView.CloseButton.Visibility = (bool)args.NewValue ? Visibility.Collapsed : Visibility.Visible;
                    }
                })));


        /// <summary>
        /// Fires when schema information has been edited.
        /// </summary>
        public event EventHandler<SchemaEditEventArgs> SchemaInfoEdited;

        /// <summary>
        /// Raised by TableSchemaViewSchemaClick after a column checkbox click has been passed to
        /// the view model. It carries the clicked SchemaInfo.
        /// </summary>
        internal void OnSchemaInfoEdited(SchemaInfo schemaInfo)
        {
            if (SchemaInfoEdited != null)
            {
                SchemaInfoEdited(this, new SchemaEditEventArgs
                {
                    SchemaInfo = schemaInfo
                });
            }
        }


        /// <summary>
        /// A field initializer, so it runs when the control is constructed. The main window must be
        /// a MainWindow whose DashboardDesigner is already available then, or the member access
        /// throws. All handlers below share this reference, and Dispose sets it to null.
        /// </summary>
        private DataDesignView dataDesignView = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DataDesignView;
        /// <summary>
        /// The command to run is handed over through the static
        /// DashboardCommandManagerInformation.SetCommand. This instance then calls Execute (data
        /// type and fiscal year) or Push (check state) right after each SetCommand.
        /// </summary>
        private DashboardCommandManagerInformation command = new DashboardCommandManagerInformation();
        internal Popup pop { get; set; }
        /// <summary>
        /// True after the close handler is attached, in OnApplyTemplate or WireEvents, and false
        /// after UnwireEvents.
        /// </summary>
        internal bool isWired { get; set; }
        /// <summary>
        /// Copied onto FieldList on the flat-list path of OnApplyTemplate. Its default value is
        /// Visibility.Visible. Collapsed shrinks FieldListGrid to a 30-pixel strip.
        /// </summary>
        internal Visibility FieldListVisibility { get; set; }
        List<FilterColumn> _initialFilterList;
        #region Constructor
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static TableSchemaView()
        {
            // Makes the control look up a theme style keyed on its own type, which supplies the
            // template whose named parts OnApplyTemplate reads. Without it the Control style would
            // apply and no parts would be found.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TableSchemaView), new FrameworkPropertyMetadata(typeof(TableSchemaView)));
        }

        public TableSchemaView()
        {
            // The binding is held by this panel, so the menu button command is handled once by
            // the panel that contains the button.
            ssasMenuButtonCommandBinding = new CommandBinding(DashboardCommands.SsasMenuButtonCommand, SettingsButton_Click);
            CommandBindings.Add(ssasMenuButtonCommandBinding);
            // WPF layout clamps Height to MaxHeight, so the panel renders no taller than 400 even
            // when a thumb sets Height higher. The initial width of 200 equals the minimum width
            // the resize thumbs enforce.
            this.MaxHeight = 400d;
            this.Width = 200d;

            // Order matters: the Fiscal Year Start submenu lists the FiscalYear entries in this
            // order, Jan to Dec, so Dec is its last item. DateExpressionSelected matches headers
            // against these exact upper-case names.
            MathFunctions = new List<MathFunction>() { 
                                            new MathFunction{FunctionType=FunctionType.Aggregation,FunctionName="AVG"},
                                            new MathFunction{FunctionType=FunctionType.Aggregation,FunctionName="COUNT"},
                                            new MathFunction{FunctionType=FunctionType.Aggregation,FunctionName="COUNTD"},
                                            new MathFunction{FunctionType=FunctionType.Aggregation,FunctionName="MAX"},
                                            new MathFunction{FunctionType=FunctionType.Aggregation,FunctionName="MIN"},
                                            new MathFunction{FunctionType=FunctionType.Aggregation,FunctionName="SUM"},
                                            new MathFunction{FunctionType=FunctionType.Aggregation,FunctionName="STDEV"},
                                            new MathFunction{FunctionType=FunctionType.Aggregation,FunctionName="VAR"},
                                            new MathFunction{FunctionType=FunctionType.Date,FunctionName="YEAR"},
                                            new MathFunction{FunctionType=FunctionType.Date,FunctionName="MONTH"},
                                            new MathFunction{FunctionType=FunctionType.Date,FunctionName="DAY"},
                                            new MathFunction{FunctionType=FunctionType.Date,FunctionName="WEEK"},
                                            new MathFunction{FunctionType=FunctionType.FiscalYear,FunctionName="Jan"},
                                            new MathFunction{FunctionType=FunctionType.FiscalYear,FunctionName="Feb"},
                                            new MathFunction{FunctionType=FunctionType.FiscalYear,FunctionName="Mar"},
                                            new MathFunction{FunctionType=FunctionType.FiscalYear,FunctionName="Apr"},
                                            new MathFunction{FunctionType=FunctionType.FiscalYear,FunctionName="May"},
                                            new MathFunction{FunctionType=FunctionType.FiscalYear,FunctionName="Jun"},
                                            new MathFunction{FunctionType=FunctionType.FiscalYear,FunctionName="Jul"},
                                            new MathFunction{FunctionType=FunctionType.FiscalYear,FunctionName="Aug"},
                                            new MathFunction{FunctionType=FunctionType.FiscalYear,FunctionName="Sep"},
                                            new MathFunction{FunctionType=FunctionType.FiscalYear,FunctionName="Oct"},
                                            new MathFunction{FunctionType=FunctionType.FiscalYear,FunctionName="Nov"},
                                            new MathFunction{FunctionType=FunctionType.FiscalYear,FunctionName="Dec"}
            };
        }

        #endregion

        #region Properties
        /// <summary>
        /// Template parts set in OnApplyTemplate by name. Each one stays null when the template has
        /// no part of that name, or has one of another type, because of the as casts.
        /// </summary>
        internal TextBlock TableHeader { get; set; }

        internal Button CloseButton { get; set; }

        internal Button EditParameter { get; set; }

        internal ListBox FieldList { get; set; }

        internal TreeView SsasTreeView { get; set; }

        internal Grid TreeViewGrid { get; set; }

        internal Thumb ResizingThumb { get; set; }

        internal Thumb BottomThumb { get; set; }

        internal Thumb RightThumb { get; set; }

        internal Thumb MovingThumb { get; set; }

        internal Grid FieldListGrid { get; set; }

        /// <summary>
        /// The table whose columns are shown. OnApplyTemplate reads its Caption for the header and
        /// its SchemaInfoCollection for the list or tree.
        /// </summary>
        public SchemaInfo SelectedTable
        {
            get { return (SchemaInfo)GetValue(SelectedTableProperty); }
            set { SetValue(SelectedTableProperty, value); }
        }

        /// <summary>
        /// Extra columns appended after SelectedTable's in FieldList, both here and in the property
        /// callbacks.
        /// </summary>
        public SchemaInfo ExpressionTable
        {
            get
            {
                return (SchemaInfo)GetValue(ExpressionTableProperty);
            }

            set
            {
                SetValue(ExpressionTableProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating, whether the table schema view is selected table updated.
        /// </summary>
        public bool IsSelectedTableUpdated
        {
            get { return (bool)GetValue(IsSelectedTableUpdatedProperty); }
            set { SetValue(IsSelectedTableUpdatedProperty, value); }
        }

        
        /// <summary>
        /// Gets or sets a value indicating whether the table schema view is dip mode or not.
        /// </summary>
        public bool IsDipMode
        {
            get { return (bool)GetValue(IsDipModeProperty); }
            set { SetValue(IsDipModeProperty, value); }

        }
        #endregion
        #region Events

        public event EventHandler<EventArgs> TableSchemaRemoved;
        /// <summary>
        /// The delegate is copied to a local before the null test, so a handler removed between the
        /// test and the call does not leave a null to invoke.
        /// </summary>
        private void OnTableSchemaRemoved()
        {
            var handler = TableSchemaRemoved;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Depth-first search. Each child is tested and then, if it does not match, searched fully
        /// before its next sibling. It returns the first element of the requested type, or null
        /// when no descendant matches. For example, when the first child's subtree has no match,
        /// the second child is tested next.
        /// </summary>
        private TChildItem FindVisualChild<TChildItem>(DependencyObject obj)
                          where TChildItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is TChildItem)
                {
                    return (TChildItem)child;
                }
                else
                {
                    TChildItem childItem = FindVisualChild<TChildItem>(child);
                    if (childItem != null)
                        return childItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the template parts, chooses the list or tree path, fills it from SelectedTable and
        /// ExpressionTable, and attaches the handlers. Because handlers are attached with +=,
        /// applying the template again attaches them a second time.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            TableHeader = GetTemplateChild("TableHeader") as TextBlock;
            CloseButton = GetTemplateChild("CloseButton") as Button;
            EditParameter = GetTemplateChild("EditParameters") as Button;
            FieldList = GetTemplateChild("FieldList") as ListBox;
            SsasTreeView = GetTemplateChild("TreeView") as TreeView;
            TreeViewGrid = GetTemplateChild("TreeViewGrid") as Grid;
            ResizingThumb = GetTemplateChild("ResizingThumb") as Thumb;
            BottomThumb = GetTemplateChild("BottomThumb") as Thumb;
            RightThumb = GetTemplateChild("RightThumb") as Thumb;
            MovingThumb = GetTemplateChild("MovingThumb") as Thumb;
            FieldListGrid = GetTemplateChild("FieldListGrid") as Grid;

            // The flat-list path runs only for a non-SSAS connection with both SelectedTable and
            // FieldList present. Every other case takes the tree path, which also reads
            // SelectedTable.Caption and FieldList, so both must be set there too.
            if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.DataDesignView.ViewModel.DataEngine.ConnectionType != ConnectionProviderType.Ssas && SelectedTable != null && FieldList != null)
            {
                // When FieldListVisibility is Collapsed, both the height and the minimum height of
                // FieldListGrid are pinned to 30, leaving just the header strip visible.
                FieldList.Visibility = FieldListVisibility;
                TreeViewGrid.Visibility = Visibility.Collapsed;
                if (this.FieldList.Visibility == Visibility.Collapsed)
                {
                    this.FieldListGrid.Height = 30d;
                    this.FieldListGrid.MinHeight = 30d;
                }
                if (TableHeader != null)
                    TableHeader.Text = SelectedTable.Caption;

                if (CloseButton != null)
                {
                    // isWired is set together with the close handler, so it tracks whether
                    // CloseButton_Click is attached.
                    isWired = true;
                    CloseButton.Click += CloseButton_Click;
                }

                if (ExpressionTable != null)
                {
                    var schemainfo = new List<SchemaInfo>();
                    schemainfo.AddRange(SelectedTable.SchemaInfoCollection);
                    schemainfo.AddRange(ExpressionTable.SchemaInfoCollection);
                    FieldList.ItemsSource = schemainfo;
                }
                else
                {
                    // Clearing ItemsSource first makes the next assignment a real change. Setting
                    // the same collection instance again would not notify the ListBox, and it
                    // would not rebuild its items.
                    FieldList.ItemsSource = null;
                    FieldList.ItemsSource = SelectedTable.SchemaInfoCollection;
                }
            }
            else
            {
                // Tree path: the flat list is hidden and the tree grid is shown. Header and
                // close-button handling are the same as on the list path.
                FieldList.Visibility = Visibility.Collapsed;
                TreeViewGrid.Visibility = Visibility.Visible;
                if (TableHeader != null)
                    TableHeader.Text = SelectedTable.Caption;

                if (CloseButton != null)
                {
                    isWired = true;
                    CloseButton.Click += CloseButton_Click;
                }

                // When an expression table is present, the combined list goes to the hidden
                // FieldList, and the tree's ItemsSource keeps whatever it already had.
                if (ExpressionTable != null)
                {
                    var schemainfo = new List<SchemaInfo>();
                    schemainfo.AddRange(SelectedTable.SchemaInfoCollection);
                    schemainfo.AddRange(ExpressionTable.SchemaInfoCollection);
                    FieldList.ItemsSource = schemainfo;
                }
                else
                {
                    // A built node holding the measure columns, parented to SelectedTable. The
                    // tree gets that node first, then the dimension columns. For example, columns
                    // [D1, M1, D2, M2] give [Measures{M1, M2}, D1, D2]. Columns of any other
                    // ColumnType are not shown.
                    var measuresCollection = new SchemaInfo()
                    {
                        ColumnName = "Measures",
                        Caption = "Measures",
                        Parent = SelectedTable
                    };
                    measuresCollection.SchemaInfoCollection.AddRange(SelectedTable.SchemaInfoCollection.Where(i => i.ColumnType == FieldType.Measure));
                    List<SchemaInfo> ssasSchemaCollection = SelectedTable.SchemaInfoCollection.Where(i => i.ColumnType == FieldType.Dimension).ToList();
                    ssasSchemaCollection.Insert(0, measuresCollection);
                    SsasTreeView.ItemsSource = ssasSchemaCollection;
                }
            }

            // DragDelta handlers move or resize the panel, and DragCompleted handlers flag
            // IsTableResized on the view model. UnwireEvents detaches only the DragDelta handlers.
            if (ResizingThumb != null)
            {
                ResizingThumb.DragDelta += ResizingThumb_DragDelta;
                ResizingThumb.DragCompleted += ResizingThumb_DragCompleted;
            }

            if (BottomThumb != null)
            {
                BottomThumb.DragDelta += BottomThumb_DragDelta;
                BottomThumb.DragCompleted += BottomThumb_DragCompleted;
            }

            if (RightThumb != null)
            {
                RightThumb.DragDelta += RightThumb_DragDelta;
                RightThumb.DragCompleted += RightThumb_DragCompleted;
            }

            if (MovingThumb != null)
            {
                MovingThumb.DragDelta += MovingThumb_DragDelta;
                MovingThumb.DragCompleted += MovingThumb_DragCompleted;
            }
            if (FieldList != null)
            {
                FieldList.KeyDown += new KeyEventHandler(FieldList_KeyDown);
            }

            // Ends inline editing on the row being left.
            FieldList.SelectionChanged += new SelectionChangedEventHandler(FieldList_SelectionChanged);

            // The edit-parameter button is shown and bound to AddParameterCommand only for the
            // Sample connection option. Otherwise its visibility stays as the template sets it.
            if (dataDesignView != null && dataDesignView.DataDesignViewUC.ViewModel.ConnectionOption == ConnectionOption.Sample)
            {
                EditParameter.Visibility = System.Windows.Visibility.Visible;
                EditParameter.Command = dataDesignView.DataDesignViewUC.ViewModel.AddParameterCommand;
            }
            // Applied here because the IsDipMode callback does nothing while CloseButton is still
            // null.
            if (CloseButton != null && IsDipMode)
            {
                CloseButton.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// Reached through SsasMenuButtonCommand; the button that raised it must carry the column's
        /// SchemaInfo in its Tag. Builds and opens a context menu with a Change Column Type submenu
        /// (DateTime, String, default type) and a Fiscal Year Start submenu (one item per month).
        /// The click handlers read the column from each menu item's DataContext, not from the
        /// button.
        /// </summary>
        private void SettingsButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = e.OriginalSource as Button;
            if (button != null)
            {
                SchemaInfo schema = button.Tag as SchemaInfo;

                // Types are matched by name strings. For example, "DateTime", "date" and
                // "datetime" count as date, and any other name does not. The matching option is
                // disabled, and Fiscal Year Start is enabled only for date columns.
                bool isDateType = schema.DataType == "DateTime" || schema.DataType == "date" || schema.DataType == "datetime";
                bool isStringType = schema.DataType == "String" || schema.DataType == "varchar" || schema.DataType == "nvarchar";

                ContextMenu contextMenu = new ContextMenu();

                MenuItem arithmetic = new MenuItem()
                {
                    Tag = "Change Column Type",
                    Header = ResourceWrapper.ContextMenuChangeColumnType,
                    IsChecked = false,
                    Style = ResourceDictionaryProvider.DeignerDictionary["LeftContextMenuItemStyle"] as Style,

                };

                MenuItem dateTime = new MenuItem()
                {
                    Tag = "DateTime",
                    Header = ResourceWrapper.CustomViewContextMenuDateTime,
                    IsChecked = false,
                    IsEnabled = !isDateType
                };
                dateTime.Click += dataType_Click;
                arithmetic.Items.Add(dateTime);

                MenuItem _string = new MenuItem()
                {
                    Tag = "String",
                    Header = ResourceWrapper.CustomViewContextMenuString,
                    IsEnabled = !isStringType,
                    IsChecked = false
                };
                _string.Click += dataType_Click;
                arithmetic.Items.Add(_string);

                // The Tag is the column's DefaultDataType, so choosing this item restores the
                // original type. The label is chosen in this order: "DateTime" gives the DateTime
                // text, "Double" the Double text, a managed Boolean the Boolean text, a managed
                // long the Int text, and anything else the String text.
                MenuItem defaultDataType = new MenuItem()
                {
                    Tag = schema.DefaultDataType,
                    Header = ResourceWrapper.DefaultDataType + " (" + (schema.DefaultDataType == "DateTime" ? ResourceWrapper.CustomViewContextMenuDateTime :
                         (schema.DefaultDataType == "Double" ? ResourceWrapper.CustomViewContextMenuDouble
                             : (ManagedType.GetManagedType(schema.DefaultDataType) == typeof(Boolean) ? ResourceWrapper.CustomViewContextMenuBoolean
                                 : (ManagedType.GetManagedType(schema.DefaultDataType) == typeof(long) ? ResourceWrapper.CustomViewContextMenuInt : ResourceWrapper.CustomViewDataTypeString)))) + ")",
                    IsChecked = true
                };
                defaultDataType.Click += dataType_Click;
                arithmetic.Items.Add(defaultDataType);

                contextMenu.Items.Add(arithmetic);
                contextMenu.Style = ResourceDictionaryProvider.DeignerDictionary["LeftContextMenuStyle"] as Style;
                contextMenu.Closed += ContextMenu_Closed;
                contextMenu.IsEnabled = true;
                contextMenu.PlacementTarget = button;
                contextMenu.Placement = PlacementMode.Bottom;
                // The menu is opened before the second submenu is added. The Items collection is
                // live, so items added afterwards still appear in the open menu.
                contextMenu.IsOpen = true;

                arithmetic = new MenuItem()
                {
                    Tag = "Fiscal Year Start",
                    Header = ResourceWrapper.CustomViewFiscalYearStart,
                    IsChecked = false,
                    Style = ResourceDictionaryProvider.DeignerDictionary["LeftContextMenuItemStyle"] as Style,
                    IsEnabled = isDateType
                };

                // One item per FiscalYear entry, in MathFunctions order. Tag and Header are the
                // month name, and an item is checked when its name equals the localized January
                // header text.
                foreach (MathFunction item in MathFunctions.Where(i => i.FunctionType == FunctionType.FiscalYear).Select(j => j))
                {
                    MenuItem fiscalYearStart = new MenuItem()
                    {
                        Tag = item.FunctionName,
                        Header = item.FunctionName,
                        IsChecked = item.FunctionName == ResourceWrapper.RelationalSplitButtonHeaderTextMonthJanuary
                    };
                    fiscalYearStart.Click += fiscalyearStart_Click;
                    arithmetic.Items.Add(fiscalYearStart);

                }
                contextMenu.Items.Add(arithmetic);


                // Sets the check marks to match the column. For Change Column Type, when DataType
                // differs from DefaultDataType, the option whose Tag equals DataType is checked
                // and the last (default) item is unchecked; otherwise the default item is checked.
                // For example, default "Double" with DataType "String" checks String.
                foreach (MenuItem item in contextMenu.Items)
                {
                    if (item.Tag.ToString() == "Change Column Type")
                    {
                        if (schema.DefaultDataType != schema.DataType)
                        {
                            foreach (MenuItem optionItem in item.Items)
                            {
                                if (optionItem.Tag.ToString() == schema.DataType)
                                {
                                    optionItem.IsChecked = true;
                                    (item.Items[item.Items.Count - 1] as MenuItem).IsChecked = false;
                                }
                            }
                        }
                        else
                            (item.Items[item.Items.Count - 1] as MenuItem).IsChecked = true;

                    }
                    if (item.Tag.ToString() == "Fiscal Year Start")
                    {
                        if (schema.FiscalYearStart == ResourceWrapper.RelationalSplitButtonHeaderTextMonthJanuary)
                        {
                            foreach (MenuItem optionItem in item.Items)
                            {
                                if (optionItem.Tag.ToString() == schema.DataType)
                                {
                                    optionItem.IsChecked = true;
                                    (item.Items[item.Items.Count - 1] as MenuItem).IsChecked = false;
                                }

                            }
                        }
                        else
                            (item.Items[item.Items.Count - 1] as MenuItem).IsChecked = true;

                    }
                }
            }
        }

        /// <summary>
        /// Menu-click entry point that forwards to the public handler.
        /// </summary>
        void dataType_Click(object sender, RoutedEventArgs e)
        {
            TableSchemaViewDataTypeChange(sender, e);
        }

        /// <summary>
        /// Flow: check whether initial filters use the column, and ask the user if they do; a No
        /// answer stops here. Otherwise find the view model's SchemaInfo for the column, probe the
        /// new type against Oracle over ODBC or against PostgreSQL, and on success set the changed
        /// flags and run a DataTypeChangeCommand that holds the old and new type.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void TableSchemaViewDataTypeChange(object sender, EventArgs args)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                SchemaInfo schema = menuItem.DataContext as SchemaInfo;
                bool initialFilterList = false;

                // Parameters are added to the shared logger dictionary only when debug logging is
                // on, just before LogEvent writes them.
                if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                {
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("Schema Caption", schema.Caption);
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("Old Data Type", schema.DataType);
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("New Data Type", menuItem.Tag.ToString());
                    DesignerLogManager.EventLogger.LogEvent("SchemaInfo column type changed", DesignerLogManager.EventLogger.Module.DataDesign);
                }

                if (InitialFilterList != null)
                {
                    foreach (FilterColumn singlefilter in InitialFilterList)
                    {
                        if (singlefilter.ColumnInfo.UniqueColumnName == schema.UniqueColumnName || (singlefilter.IsTop == true && singlefilter.TopProperties != null && singlefilter.TopProperties.TopMeasureName == schema.UniqueColumnName))
                        {
                            initialFilterList = true;
                        }
                    }
                }
                if (initialFilterList)
                {
                    if (AlertBox.Show(ResourceWrapper.DashboardDesignerAlertBoxMessageInitialFilter, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                    {
                        // Loops over a ToList copy, so removing entries from InitialFilterList
                        // does not break the running enumeration.
                        foreach (FilterColumn singlefilter in InitialFilterList.ToList())
                        {
                            if (singlefilter.ColumnInfo.UniqueColumnName == schema.UniqueColumnName)
                            {
                                InitialFilterList.Remove(singlefilter);
                            }
                            else if (singlefilter.IsTop == true && singlefilter.TopProperties != null)
                            {
                                if (singlefilter.TopProperties.TopMeasureName == schema.UniqueColumnName)
                                {
                                    InitialFilterList.Remove(singlefilter);
                                }
                            }
                        }
                        // A Yes answer, after the filters are removed, lets the change go ahead. A
                        // No answer leaves the flag true and nothing below runs.
                        initialFilterList = false;
                    }
                }
                if (dataDesignView != null && !initialFilterList)
                {
                    SchemaInfo schemaInfo = null;
                    // A match needs the same UniqueColumnName and a DataType different from the
                    // chosen Tag. Choosing the type the column already has finds nothing, and then
                    // no command is run.
                    foreach (var item in dataDesignView.ViewModel.SchemaInfoCollectionDetails)
                    {
                        // SSAS tree search: within each top-level entry, the children of
                        // third-level nodes are searched first, then the second-level nodes'
                        // children, then the first-level children. Each break chain stops at the
                        // first hit, and the continue moves on to the next top-level entry when
                        // nothing was found.
                        if (dataDesignView.ViewModel.DataEngine.ConnectionType == ConnectionProviderType.Ssas)
                        {
                            foreach (var item1 in item.SchemaInfoCollection)
                            {
                                foreach (var item2 in item1.SchemaInfoCollection)
                                {
                                    foreach (var item3 in item2.SchemaInfoCollection)
                                    {
                                        schemaInfo = item3.SchemaInfoCollection.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName && i.DataType != menuItem.Tag.ToString());
                                        if (schemaInfo != null)
                                            break;
                                    }
                                    if (schemaInfo != null) break;
                                    schemaInfo = item2.SchemaInfoCollection.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName && i.DataType != menuItem.Tag.ToString());
                                    if (schemaInfo != null) break;
                                }
                                if (schemaInfo != null) break;
                                schemaInfo = item1.SchemaInfoCollection.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName && i.DataType != menuItem.Tag.ToString());
                                if (schemaInfo != null) break;
                            }
                            if (schemaInfo == null) continue;
                            else break;
                        }
                        else
                        {
                            // Other connections search only the direct columns of each table.
                            schemaInfo = item.SchemaInfoCollection.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName && i.DataType != menuItem.Tag.ToString());
                            if (schemaInfo != null)
                                break;
                        }
                    }

                    if (schemaInfo != null)
                    {
                        // The clone carries the new type, so the probe query is built without
                        // changing the live SchemaInfo before the check has passed.
                        var newSchema = schemaInfo.Clone() as SchemaInfo;
                        newSchema.DataType = menuItem.Tag.ToString();

                        // Oracle over ODBC: on an OdbcException the error is logged and shown (a
                        // resource text stands in when the message is empty), both schema objects
                        // are reset to their DefaultDataType, and the method returns without a
                        // command.
                        if (dataDesignView.ViewModel.ConnectionType == ConnectionProviderType.Odbc && dataDesignView.ViewModel.OdbcDbmsServerType == OdbcDbmsType.Oracle)
                        {
                            try
                            {
                                SchemaProvider provider = new SchemaProvider(dataDesignView.ViewModel.ConnectionString, dataDesignView.ViewModel.ConnectionType, OdbcDbmsType.Oracle);
                                provider.ExecuteQuery(OracleQueryHelper.GetQueryForColumn(newSchema));
                            }
                            catch (OdbcException ex)
                            {
                                ExceptionLog.WriteExceptionLog(ex);
                                AlertBox.Show(string.IsNullOrEmpty(ex.Message) ? ResourceWrapper.OdbcErrorEmpty : ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                                schemaInfo.DataType = schemaInfo.DefaultDataType;
                                schema.DataType = schema.DefaultDataType;
                                return;
                            }
                        }

                        else if (dataDesignView.ViewModel.ConnectionType == ConnectionProviderType.PostgreSql)
                        {
                            try
                            {
                                SchemaProvider provider = new SchemaProvider(dataDesignView.ViewModel.ConnectionString, dataDesignView.ViewModel.ConnectionType, OdbcDbmsType.SqlServer);
                                provider.ExecuteQuery(PostgreSqlQueryHelper.GetQueryForColumn(newSchema));
                            }
                            catch (Exception ex)
                            {
                                if (schemaInfo.DataType == typeof(string).Name)
                                {
                                    string warningMessage = ResourceWrapper.PostgreUnableToConvertStringToCorrespondingDataType + " " + newSchema.DataType;
                                    ExceptionLog.WriteExceptionLog(ex);
                                    AlertBox.Show(warningMessage, MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                else if (schemaInfo.DataType == typeof(int).Name
                                        || schemaInfo.DataType == typeof(long).Name
                                        || schemaInfo.DataType == typeof(double).Name)
                                {
                                    string warningMessage = ResourceWrapper.PostgreUnableToConvertNumberToCorrespondingDataType + " "+ newSchema.DataType;
                                    ExceptionLog.WriteExceptionLog(ex);
                                    AlertBox.Show(warningMessage, MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                else
                                {
                                    string warningMessage = ResourceWrapper.PostgreUnableToConvertDateTimeToCorrespondingDataType + " "+ newSchema.DataType;
                                    ExceptionLog.WriteExceptionLog(ex);
                                    AlertBox.Show(warningMessage, MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                return;
                            }
                        }

                        // Gives the comparison below a baseline. For example, an empty default
                        // with DataType "String" becomes "String", so choosing "DateTime" sets
                        // IsDataTypeChanged to true.
                        if (string.IsNullOrEmpty(schemaInfo.DefaultDataType))
                            schemaInfo.DefaultDataType = schemaInfo.DataType;
                        schemaInfo.IsDataTypeChanged = menuItem.Tag.ToString() != schemaInfo.DefaultDataType;
                        schema.IsDataTypeChanged = menuItem.Tag.ToString() != schema.DefaultDataType;
                        // schemaInfo.DataType still holds the old type here, because only the
                        // clone received the new one. The command gets both values and makes the
                        // change when Execute runs it.
                        DashboardCommandManagerInformation.SetCommand(new DataTypeChangeCommand(dataDesignView, schemaInfo, schema, schemaInfo.DataType, menuItem.Tag.ToString()));
                        command.Execute();
                    }
                }
            }
        }
        /// <summary>
        /// Menu-click entry point that forwards to the public fiscal-year handler.
        /// </summary>
        void fiscalyearStart_Click(object sender, RoutedEventArgs e)
        {
            TableSchemaViewFiscalYearChange(sender, e);
        }

        /// <summary>
        /// Sets the view model's SelectedColumn and logs the change every time, not only at debug
        /// level. It then applies the same initial-filter check and prompt as the data type
        /// handler. Unlike that handler, it writes the new month onto both schema objects directly
        /// before running the FiscalYearChangeCommand.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void TableSchemaViewFiscalYearChange(object sender, EventArgs args)
        {
            var menuItem = sender as MenuItem;
            SchemaInfo schema = menuItem.DataContext as SchemaInfo;
            bool header = menuItem.Header.Equals(ResourceWrapper.CustomViewExpressionDuplicateColumn);
            if (menuItem != null)
            {
                if (schema == null && dataDesignView == null)
                    return;
                dataDesignView.ViewModel.SelectedColumn = schema;
                bool initialFilterList = false;
                // Cleared first, so parameters left by an earlier event are not logged with this
                // one.
                DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Old Fiscal Year Start", schema.FiscalYearStart);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("New Fiscal Year Start", menuItem.Tag.ToString());
                DesignerLogManager.EventLogger.SetLogModule(DesignerLogManager.EventLogger.Module.DataDesign, "Fiscal Year Start Operation Applied");

                if (InitialFilterList != null)
                {
                    foreach (FilterColumn singlefilter in InitialFilterList)
                    {
                        if (singlefilter.ColumnInfo.UniqueColumnName == schema.UniqueColumnName || (singlefilter.IsTop == true && singlefilter.TopProperties != null && singlefilter.TopProperties.TopMeasureName == schema.UniqueColumnName))
                        {
                            initialFilterList = true;
                        }
                    }
                }
                if (initialFilterList)
                {
                    if (AlertBox.Show(ResourceWrapper.DashboardDesignerAlertBoxMessageFiscalYearInitialFilter, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                    {
                        foreach (FilterColumn singlefilter in InitialFilterList.ToList())
                        {
                            if (singlefilter.ColumnInfo.UniqueColumnName == schema.UniqueColumnName)
                            {
                                InitialFilterList.Remove(singlefilter);
                            }
                            else if (singlefilter.IsTop == true && singlefilter.TopProperties != null)
                            {
                                if (singlefilter.TopProperties.TopMeasureName == schema.UniqueColumnName)
                                {
                                    InitialFilterList.Remove(singlefilter);
                                }
                            }
                        }
                        initialFilterList = false;
                    }
                }
                if (dataDesignView != null && !initialFilterList)
                {
                    SchemaInfo schemaInfo = null;
                    // Only the direct columns of each table are searched, for every connection
                    // type. A match needs a FiscalYearStart different from the chosen month, so
                    // picking the current month does nothing.
                    foreach (var item1 in dataDesignView.ViewModel.SchemaInfoCollectionDetails)
                    {
                        schemaInfo = item1.SchemaInfoCollection.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName && i.FiscalYearStart != menuItem.Tag.ToString());
                        if (schemaInfo != null)
                            break;
                    }

                    if (schemaInfo != null)
                    {
                        // Compared before FiscalYearStart is overwritten below; after the
                        // assignment the two values would always be equal.
                        schemaInfo.IsFiscalYearStartChanged = menuItem.Tag.ToString() != schemaInfo.FiscalYearStart;
                        string oldFiscalYearStart = schemaInfo.FiscalYearStart;
                        schemaInfo.FiscalYearStart = menuItem.Tag.ToString();
                        // The month is kept as a FiscalFormat where one is named so (January); another month
                        // (April) leaves the calendar format, and the engine reads the month from FiscalYearStart.
                        FiscalFormat month;
                        schemaInfo.FiscalYearFormat = Enum.TryParse(menuItem.Tag.ToString(), out month) ? month : FiscalFormat.Calendar;
                        // The clicked schema's flag is likewise computed before its own
                        // FiscalYearStart is replaced.
                        schema.IsFiscalYearStartChanged = menuItem.Tag.ToString() != schema.FiscalYearStart;
                        schema.FiscalYearStart = menuItem.Tag.ToString();
                        // The old month passed here was saved before the assignment above, so
                        // undo can restore it.
                        DashboardCommandManagerInformation.SetCommand(new FiscalYearChangeCommand(dataDesignView, schemaInfo, schema, oldFiscalYearStart, menuItem.Tag.ToString()));
                        command.Execute();
                    }
                }
            }
        }

        /// <summary>
        /// Attached to every settings context menu; closing the menu triggers no further work.
        /// </summary>
        void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// A header naming an Aggregation or Date function is passed on with its name, a flag that
        /// is true only for aggregations, and fixed values true and false. Any other header passes
        /// an empty name, with the flag telling whether it is the duplicate-column item. For
        /// example, "SUM" passes aggregation true and "YEAR" passes false.
        /// </summary>
        public void DateExpressionSelected(object sender, EventArgs args)
        {
            var menuItem = sender as MenuItem;
            bool header = menuItem.Header.Equals(ResourceWrapper.CustomViewExpressionDuplicateColumn);

            if (menuItem != null)
            {
                var schema = menuItem.DataContext as SchemaInfo;

                if (schema == null && dataDesignView == null)
                    return;

                dataDesignView.ViewModel.SelectedColumn = schema;
                // Contains uses ordinal string equality, so a header matches only when it is
                // exactly an upper-case name such as "AVG".
                if (MathFunctions.Where(i => i.FunctionType == FunctionType.Aggregation || i.FunctionType == FunctionType.Date).Select(j => j.FunctionName).Contains(Convert.ToString(menuItem.Header, CultureInfo.InvariantCulture)))
                {
                    dataDesignView.ViewModel.OnDateExpressionChanged(schema,
                        Convert.ToString(menuItem.Header, CultureInfo.InvariantCulture),
                        MathFunctions.Where(i => i.FunctionType == FunctionType.Aggregation).Select(j => j.FunctionName).Contains(Convert.ToString(menuItem.Header, CultureInfo.InvariantCulture))
                        , true, false);
                }
                else
                {
                    dataDesignView.ViewModel.OnDateExpressionChanged(schema, "", false, false, header);
                }
            }
        }

        /// <summary>
        /// The sender must be a MenuItem, because the direct cast throws otherwise. The header text
        /// becomes the operation name, and the Tag is used only in the debug log.
        /// </summary>
        public void ArithmeticOperationSelected(object sender, EventArgs args)
        {
            var menuItem = (MenuItem)sender;
            var selectedColumn = menuItem.DataContext as SchemaInfo;
            dataDesignView.ViewModel.SelectedColumn = selectedColumn;
            dataDesignView.ViewModel.OnArithmeticOperationChanged(menuItem.Header.ToString());
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Arithmetic operation", menuItem.Tag.ToString());
                DesignerLogManager.EventLogger.LogEvent("Arithmetic operation is selected", DesignerLogManager.EventLogger.Module.DataDesign);
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "schemas")]
        public void TableSchemaViewCheckedColumns(object sender, EventArgs args)
        {
            SchemaInfo schema = (sender as CheckBox).Tag as SchemaInfo;

            if (dataDesignView != null)
            {
                if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                {
                    if (schema != null)
                    {
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Caption", schema.Caption);
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Column name", schema.ColumnName);
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Type", schema.DataType);
                    }
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("Old State", schema.IsSelected ? "UnChecked" : "Checked");
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("New State", schema.IsSelected ? "Checked" : "Unchecked");
                    DesignerLogManager.EventLogger.LogEvent("SchemaInfo Check/Uncheck state changed", DesignerLogManager.EventLogger.Module.DataDesign);
                }
                // A measure whose parent is a Table node is looked up one level deeper (among the
                // children of each table's children). Every other column is looked up among each
                // table's direct children. schema and schema.Parent must be non-null here.
                if (schema.Parent.TreeNodeType == NodeType.Table && schema.ColumnType == FieldType.Measure)
                {
                    // Flattens tables, then their children, then the grandchildren, keeping those
                    // with the same UniqueColumnName. For example, a table with node N holding
                    // measure M yields M once. The loop variable is not read; the pushed command
                    // always uses the clicked schema.
                    foreach (var schemas in dataDesignView.ViewModel.SchemaInfoCollectionDetails.SelectMany(item => item.SchemaInfoCollection, (item, schemas) => new { item, schemas }).SelectMany(a => a.schemas.SchemaInfoCollection, (a, element) => new { a, element }).Where(a => schema != null && a.element.UniqueColumnName == schema.UniqueColumnName).Select(a => a.element))
                    {
                        if (!DashboardCommandManagerInformation.IsInProgress() && !DashboardCommandManagerInformation.IsInUndo() && !DashboardCommandManagerInformation.IsInRedo())
                        {
                            DashboardCommandManagerInformation.SetCommand(new CheckCommandForSchema(dataDesignView.ViewModel, schema, false));
                            command.Push();
                        }
                    }
                }
                else
                {
                    foreach (var schemas in dataDesignView.ViewModel.SchemaInfoCollectionDetails.SelectMany(item => item.SchemaInfoCollection, (item, schemas) => new { item, schemas }).Where(a => schema != null && a.schemas.UniqueColumnName == schema.UniqueColumnName).Select(a => a.schemas))
                    {
                        if (!DashboardCommandManagerInformation.IsInProgress() && !DashboardCommandManagerInformation.IsInUndo() && !DashboardCommandManagerInformation.IsInRedo())
                        {
                            DashboardCommandManagerInformation.SetCommand(new CheckCommandForSchema(dataDesignView.ViewModel, schema, false));
                            command.Push();
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "schemas")]
        public void TableSchemaViewUncheckedColumns(object sender, EventArgs args)
        {
            SchemaInfo schema = (sender as CheckBox).Tag as SchemaInfo;
            if (dataDesignView != null)
            {
                if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                {
                    if (schema != null)
                    {
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Caption", schema.Caption);
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Column name", schema.ColumnName);
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Data Type", schema.DataType);
                    }
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("Old State", schema.IsSelected ? "UnChecked" : "Checked");
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("New State", schema.IsSelected ? "Checked" : "Unchecked");
                    DesignerLogManager.EventLogger.LogEvent("SchemaInfo Check/Uncheck state changed", DesignerLogManager.EventLogger.Module.DataDesign);
                }
                if (schema.Parent.TreeNodeType == NodeType.Table && schema.ColumnType == FieldType.Measure)
                {
                    foreach (var schemas in dataDesignView.ViewModel.SchemaInfoCollectionDetails.SelectMany(item => item.SchemaInfoCollection, (item, schemas) => new { item, schemas }).SelectMany(a => a.schemas.SchemaInfoCollection, (a, element) => new { a, element }).Where(a => a.element.UniqueColumnName == schema.UniqueColumnName).Select(a => a.element))
                    {
                        if (!DashboardCommandManagerInformation.IsInProgress() && !DashboardCommandManagerInformation.IsInUndo() && !DashboardCommandManagerInformation.IsInRedo())
                        {
                            DashboardCommandManagerInformation.SetCommand(new CheckCommandForSchema(dataDesignView.ViewModel, schema, true));
                            command.Push();
                        }
                    }
                }
                else
                {
                    foreach (var schemas in dataDesignView.ViewModel.SchemaInfoCollectionDetails.SelectMany(item => item.SchemaInfoCollection, (item, schemas) => new { item, schemas }).Where(a => a.schemas.UniqueColumnName == schema.UniqueColumnName).Select(a => a.schemas))
                    {
                        if (!DashboardCommandManagerInformation.IsInProgress() && !DashboardCommandManagerInformation.IsInUndo() && !DashboardCommandManagerInformation.IsInRedo())
                        {
                            DashboardCommandManagerInformation.SetCommand(new CheckCommandForSchema(dataDesignView.ViewModel, schema, true));
                            command.Push();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the design view from the main window again instead of the shared field. Marks the
        /// table resized and Finish enabled, then passes the column to the view model's
        /// OnItemChecked and raises SchemaInfoEdited. schema.Parent must be non-null for the two
        /// assignments below.
        /// </summary>
        public void TableSchemaViewSchemaClick(object sender)
        {
            SchemaInfo schema = (sender as CheckBox).Tag as SchemaInfo;
            DataDesignView designView = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DataDesignView;
            if (designView != null)
            {
                bool isIsExpanded = schema.Parent != null ? schema.Parent.IsExpanded : false;
                designView.ViewModel.IsTableResized = true;
                designView.ViewModel.EnableFinish = true;
                // The parent's IsExpanded is set to the opposite value and then back again, so it
                // ends with its original value.
                schema.Parent.IsExpanded = !isIsExpanded;
                schema.Parent.IsExpanded = isIsExpanded;
                designView.ViewModel.OnItemChecked(new SelectedTableEvents { SchemaInfo = schema });
                OnSchemaInfoEdited(schema);
            }
        }

        /// <summary>
        /// Order: the usage check runs first and may put the check mark back when the user
        /// declines. The click is then passed to the view model, and the command path is chosen
        /// from IsChecked after that check. For example, unchecking a used column and answering No
        /// resets IsChecked to true, so the unchecked path runs with true.
        /// </summary>
        public void SsasCheckbox_Click(object sender, RoutedEventArgs e)
        {
                CheckSchemaUsageInDashboard(e.OriginalSource as CheckBox);
                TableSchemaViewSchemaClick(e.OriginalSource as CheckBox);

                if ((e.OriginalSource as CheckBox).IsChecked == false)
                {
                    TableSchemaViewCheckedColumns(e.OriginalSource as CheckBox, e);
                }
                else
                {
                    TableSchemaViewUncheckedColumns(e.OriginalSource as CheckBox, e);
                }

        }

        /// <summary>
        /// Acts only on a checkbox that has just been unchecked for a column the view model reports
        /// as used. On No it re-checks the box and returns true; on Yes it removes the column's
        /// initial filters and returns false. It also returns false for a null checkbox, a null
        /// view or an unused column.
        /// </summary>
        public bool CheckSchemaUsageInDashboard(object sender)
        {
            bool Cancel = false;
            CheckBox checkBox = sender as CheckBox;
            if (dataDesignView != null && checkBox != null)
            {

                if (checkBox.IsChecked == false)
                {
                    SchemaInfo schema = checkBox.Tag as SchemaInfo;
                    if (schema != null && dataDesignView.ViewModel.IsSchemaUsed(schema))
                    {
                        if (AlertBox.Show(ResourceWrapper.DataSourceRemoveColumnWarningMessage + ResourceWrapper.DataSourceRemoveColumnDoYouWantToContinue + "\n\n" + ResourceWrapper.PropertiesWindowChartTypeColumn + 
                                                 " : '" + schema.Caption + "'\n", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                        {
                            checkBox.IsChecked = true;
                            Cancel = true;
                        }
                        else
                        {
                            dataDesignView.ViewModel.RemoveInitialFilterBySchemaInfo(schema);
                        }
                    }
                }
            }
            return Cancel;
        }

        /// <summary>
        /// Each DragCompleted handler flags IsTableResized. Only the moving thumb also sets
        /// UpdateDataSourceFile through UpdateDataSourceFile().
        /// </summary>
        void RightThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            dataDesignView.ViewModel.IsTableResized = true;
        }

        void BottomThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            dataDesignView.ViewModel.IsTableResized = true;
        }

        void ResizingThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            dataDesignView.ViewModel.IsTableResized = true;
        }

        void MovingThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            dataDesignView.ViewModel.IsTableResized = true;
            UpdateDataSourceFile();
        }

        private void UpdateDataSourceFile()
        {
            if (dataDesignView != null)
                dataDesignView.ViewModel.UpdateDataSourceFile = true;
        }
        #region ContextMenu-Functionality

        /// <summary>
        /// Only the first removed item is used. Its container is null when the ListBox has not
        /// generated one for it, and then nothing happens. Otherwise the row's TableSchemaList is
        /// found through its ContentPresenter template, and editing is ended. Handled stops the
        /// event from bubbling to parent selectors.
        /// </summary>
        void FieldList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems != null && e.RemovedItems.Count > 0)
            {
                var listBoxItem = (ListBoxItem)FieldList.ItemContainerGenerator.ContainerFromItem(e.RemovedItems[0]);
                if (listBoxItem != null)
                {
                    var p = FindVisualChild<ContentPresenter>(listBoxItem);
                    TableSchemaList tableschema = p.ContentTemplate.FindName("FieldListUserControl", p) as TableSchemaList;
                    if (tableschema != null)
                    {
                        if (tableschema.EditElement.IsInEditing == true)
                        {
                            tableschema.EditElement.IsInEditing = false;
                        }
                    }
                }
            }
            e.Handled = true;
        }
        /// <summary>
        /// Enter moves keyboard focus to the next element below, so the user can step down the rows
        /// while editing.
        /// </summary>
        void FieldList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ((UIElement)e.OriginalSource).MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
            }
        }
        #endregion

        /// <summary>
        /// Moves the panel by the drag change and keeps it inside the canvas. The corner cases are
        /// tested before the single edges, so a drag past two edges pins both coordinates. For
        /// example, top 20 and left 100 dragged up by 50 gives top -30, which is clamped to 0 with
        /// left staying 100. Only the unclamped path calls InvalidateArrange on the canvas.
        /// </summary>
        void MovingThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            dataDesignView.ViewModel.EnableFinish = true;

            double canvasActualHeight = dataDesignView.TableCanvas.ActualHeight;
            double canvasActualWidth = dataDesignView.TableCanvas.ActualWidth;

            double topPosition = Canvas.GetTop(this);
            double leftPosition = Canvas.GetLeft(this);

            topPosition = topPosition + e.VerticalChange;
            leftPosition = leftPosition + e.HorizontalChange;

            double bottomPosition = topPosition + ActualHeight + e.VerticalChange;
            double rightPosition = leftPosition + ActualWidth + e.HorizontalChange;

            if (topPosition <= 0d && leftPosition <= 0d)
            {
                Canvas.SetTop(this, 0d);
                Canvas.SetLeft(this, 0d);
                Canvas.SetBottom(this, bottomPosition);
                Canvas.SetRight(this, rightPosition);
                return;
            }

            if (topPosition <= 0d && rightPosition >= canvasActualWidth)
            {
                Canvas.SetTop(this, 0d);
                Canvas.SetLeft(this, canvasActualWidth - ActualWidth);
                Canvas.SetBottom(this, bottomPosition);
                Canvas.SetRight(this, rightPosition);
                return;
            }

            if (bottomPosition >= canvasActualHeight && rightPosition >= canvasActualWidth)
            {
                Canvas.SetBottom(this, bottomPosition);
                Canvas.SetRight(this, rightPosition);
                Canvas.SetTop(this, canvasActualHeight - ActualHeight);
                Canvas.SetLeft(this, canvasActualWidth - ActualWidth);
                return;
            }

            if (bottomPosition >= canvasActualHeight && leftPosition <= 0d)
            {
                Canvas.SetTop(this, canvasActualHeight - ActualHeight);
                Canvas.SetLeft(this, 0d);
                Canvas.SetBottom(this, bottomPosition);
                Canvas.SetRight(this, rightPosition);
                return;
            }

            if (topPosition <= 0d)
            {
                Canvas.SetTop(this, 0d);
                Canvas.SetLeft(this, leftPosition);
                Canvas.SetBottom(this, bottomPosition);
                Canvas.SetRight(this, rightPosition);
                return;
            }

            if (leftPosition <= 0d)
            {
                Canvas.SetTop(this, topPosition);
                Canvas.SetBottom(this, bottomPosition);
                Canvas.SetRight(this, rightPosition);
                Canvas.SetLeft(this, 0d);
                return;
            }

            if (rightPosition >= canvasActualWidth)
            {
                Canvas.SetTop(this, topPosition);
                Canvas.SetBottom(this, bottomPosition);
                Canvas.SetRight(this, rightPosition);
                Canvas.SetLeft(this, canvasActualWidth - ActualWidth);
                return;
            }

            if (bottomPosition >= canvasActualHeight)
            {
                Canvas.SetTop(this, canvasActualHeight - ActualHeight);
                Canvas.SetBottom(this, bottomPosition);
                Canvas.SetRight(this, rightPosition);
                Canvas.SetLeft(this, leftPosition);
                return;
            }

            Canvas.SetTop(this, topPosition);
            Canvas.SetLeft(this, leftPosition);
            Canvas.SetRight(this, rightPosition);
            Canvas.SetBottom(this, bottomPosition);
            dataDesignView.TableCanvas.InvalidateArrange();

        }

        /// <summary>
        /// With Width set, the new width is Width plus the change, capped at 800; with Width NaN it
        /// comes from ActualWidth with no cap. A floor of 200 applies in both cases. For example,
        /// 750 + 80 gives 800, and 210 - 30 gives 200.
        /// </summary>
        void RightThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double ht;
            if (!double.IsNaN(Width))
            {
                ht = Width + e.HorizontalChange;
                if (ht >= 800d)
                    ht = 800d;
            }
            else
            {
                ht = ActualWidth + e.HorizontalChange;
            }

            Width = ht <= 200d ? 200d : ht;
        }

        /// <summary>
        /// Same rule for height, with a cap of 500 and a floor of 200. For example, Height 480 + 40
        /// gives 500, and an unset Height with ActualHeight 300 - 150 gives 200.
        /// </summary>
        void BottomThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double ht;
            if (!double.IsNaN(Height))
            {
                ht = Height + e.VerticalChange;
                if (ht >= 500d)
                    ht = 500d;
            }
            else
            {
                ht = ActualHeight + e.VerticalChange;
            }

            if (ht <= 200d)
                ht = 200d;
            Height = ht;
        }

        /// <summary>
        /// The branch is chosen from Height alone, so Width is read directly in the first branch;
        /// the constructor sets Width to 200. When Height is NaN, the actual sizes are used without
        /// caps. For example, ActualHeight 300 + 50 sets Height to 350, so the next drag takes the
        /// capped branch.
        /// </summary>
        void ResizingThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double fht;
            double fwt;

            if (!double.IsNaN(Height))
            {
                fht = Height + e.VerticalChange;
                fwt = Width + e.HorizontalChange;
                if (fht >= 500d)
                    fht = 500d;
                if (fwt >= 800d)
                    fwt = 800d;
            }
            else
            {
                fht = ActualHeight + e.VerticalChange;
                fwt = ActualWidth + e.HorizontalChange;
            }


            Width = fwt <= 200d ? 200d : fwt;
            Height = fht <= 200d ? 200d : fht;
        }

        /// <summary>
        /// The removal event is raised first, so its handlers run while this panel's handlers are
        /// still attached.
        /// </summary>
        void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            OnTableSchemaRemoved();
            UnwireEvents();
        }
        /// <summary>
        /// Detaches the close handler and the four DragDelta handlers. The DragCompleted, KeyDown
        /// and SelectionChanged handlers stay attached. Every part used here must be non-null.
        /// </summary>
        internal void UnwireEvents()
        {
            isWired = false;
            CloseButton.Click -= CloseButton_Click;
            ResizingThumb.DragDelta -= ResizingThumb_DragDelta;
            BottomThumb.DragDelta -= BottomThumb_DragDelta;
            RightThumb.DragDelta -= RightThumb_DragDelta;
            MovingThumb.DragDelta -= MovingThumb_DragDelta;
        }
        /// <summary>
        /// Re-attaches the handlers that UnwireEvents removes. Event += does not check for
        /// duplicates, so calling this while isWired is already true attaches a second copy.
        /// </summary>
        internal void WireEvents()
        {
            isWired = true;
            CloseButton.Click += CloseButton_Click;
            ResizingThumb.DragDelta += ResizingThumb_DragDelta;
            BottomThumb.DragDelta += BottomThumb_DragDelta;
            RightThumb.DragDelta += RightThumb_DragDelta;
            MovingThumb.DragDelta += MovingThumb_DragDelta;
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            // The release work is done by Dispose(bool).
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.Collect();
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Runs first, while the part references still exist, because UnwireEvents reads
                // them before they are set to null below.
                UnwireEvents();
                dataDesignView = null;
                command = null;
                if (_initialFilterList != null)
                {
                    _initialFilterList.Clear();
                    _initialFilterList = null;
                }
                if (InitialFilterList != null)
                {
                    InitialFilterList.Clear();
                    InitialFilterList = null;
                }
                // ExpressionTable is cleared before SelectedTable, so its property callback can
                // still read SelectedTable and rebuild FieldList from the table's columns alone.
                ExpressionTable = null;
                SelectedTable = null;
                if (MathFunctions != null)
                {
                    MathFunctions.Clear();
                    MathFunctions = null;
                }
                TableHeader = null;
                CloseButton = null;
                EditParameter = null;
                FieldList = null;
                SsasTreeView = null;
                TreeViewGrid = null;
                ResizingThumb = null;
                BottomThumb = null;
                RightThumb = null;
                MovingThumb = null;
                FieldListGrid = null;
                ssasTableSchemaCheckboxCommandBinding = null;
                ssasMenuButtonCommandBinding = null;
                // Removes every data binding set on this control's own properties.
                BindingOperations.ClearAllBindings(this);
            }
        }

        #endregion
    }
}
