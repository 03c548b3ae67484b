/*
 * A WPF user control that shows one column of a table schema as a check box, an editable name
 * element and a menu button. Its handlers do little work themselves: they find an enclosing
 * TableSchemaView or DataDesignView through ResizingAdorner.FindParent and forward the event
 * there. Clicking the menu button builds a new context menu from the column's SchemaInfo each
 * time. That menu offers type changes, duplicate, rename, date, fiscal-year, aggregation and
 * arithmetic entries, each enabled according to the column's data type. The menu button is shown
 * or hidden by check state, mouse, keyboard focus and menu closing, and Dispose detaches the
 * constructor's handlers and clears MathFunctions.
 */
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FunctionType = DashboardApplication.DataConnection.ViewModel.FunctionType;
namespace DashboardApplication.Views.UserControls
{
    /// <summary>
    /// Interaction logic for TableSchemaList.xaml
    /// </summary>
    public partial class TableSchemaList :UserControl,IDisposable
    {
        internal delegate void ExpressionEditEventHandler(object sender, EventArgs args);
        internal event ExpressionEditEventHandler ExpressionEdited;

        /// <summary>
        /// Catalogue of function names grouped by FunctionType. menuButton_Click filters it by type
        /// to fill the Date, Fiscal Year Start, Aggregation and Arithmetic submenus, so the order
        /// in this list is the order shown in each submenu.
        /// </summary>
        internal List<DashboardApplication.DataConnection.ViewModel.MathFunction> MathFunctions { get; set; }
        /// <summary>
        /// InitializeComponent has to run first because CheckedColumn, EditElement and menuButton
        /// are created by it. Each handler attached here is removed again in UnWireEvents, so a
        /// handler added here must also be removed there.
        /// </summary>
        public TableSchemaList()
        {
            this.InitializeComponent();
            this.CheckedColumn.Click += new RoutedEventHandler(CheckedColumn_Click);
            this.EditElement.MouseDoubleClick += EditElement_MouseDoubleClick;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(TableSchemaList_MouseLeftButtonDown);
            this.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(TableSchemaList_PreviewMouseLeftButtonDown);
            this.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(TableSchemaList_GotKeyboardFocus);
            this.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(TableSchemaList_LostKeyboardFocus);
            this.menuButton.Click +=new RoutedEventHandler(menuButton_Click);
            // The FiscalYear entries use localized month names as FunctionName, and those names
            // become menu Tags that are compared with SchemaInfo.FiscalYearStart. January comes
            // first and acts as the default. The check-mark loop in menuButton_Click reaches it
            // with Count - 12, which works only while exactly these twelve month entries exist in
            // this order.
            this.MathFunctions = new List<DashboardApplication.DataConnection.ViewModel.MathFunction>()
            {
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Aggregation, FunctionName="AVG"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Aggregation, FunctionName="COUNT"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Aggregation, FunctionName="COUNTD"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Aggregation, FunctionName="MAX"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Aggregation, FunctionName="MIN"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Aggregation, FunctionName="SUM"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Aggregation, FunctionName="STDEV"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Aggregation, FunctionName="VAR"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Date, FunctionName="YEAR"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Date, FunctionName="MONTH"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Date, FunctionName="DAY"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Arithmetic, FunctionName="Add"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Arithmetic, FunctionName="Subtract"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Arithmetic, FunctionName="Multiply"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Arithmetic, FunctionName="Division"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.Arithmetic, FunctionName="Modulo"},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.FiscalYear, FunctionName=Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthJanuary},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.FiscalYear, FunctionName=Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthFebuary},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.FiscalYear, FunctionName=Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthMarch},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.FiscalYear, FunctionName=Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthApril},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.FiscalYear, FunctionName=Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthMay},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.FiscalYear, FunctionName=Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthJune},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.FiscalYear, FunctionName=Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthJuly},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.FiscalYear, FunctionName=Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthAugust},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.FiscalYear, FunctionName=Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthSeptember},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.FiscalYear, FunctionName=Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthOctober},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.FiscalYear, FunctionName=Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthNovember},
                new DashboardApplication.DataConnection.ViewModel.MathFunction(){FunctionType=FunctionType.FiscalYear, FunctionName=Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthDecember},
            };
        }
        /// <summary>
        /// Forwards a clicked Arithmetic submenu item (the sender) to
        /// TableSchemaView.ArithmeticOperationSelected. If no TableSchemaView encloses this
        /// control, nothing happens.
        /// </summary>
        private void arithmetci_Click(object sender, RoutedEventArgs e)
        {
            DashboardApplication.CustomControls.TableSchemaView tableview = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<DashboardApplication.CustomControls.TableSchemaView>(this);
            if (tableview != null)
            {
                tableview.ArithmeticOperationSelected(sender, e);
            }
        }
        /// <summary>
        /// Click is raised after the CheckBox has toggled, so IsChecked already holds the new
        /// state. Unchecking calls TableSchemaViewCheckedColumns and hides the menu button;
        /// checking calls TableSchemaViewUncheckedColumns and shows it.
        /// </summary>
        private void CheckedColumn_Click(object sender, RoutedEventArgs e)
        {
            DashboardApplication.CustomControls.TableSchemaView tableview = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<DashboardApplication.CustomControls.TableSchemaView>(this);

            if (tableview != null)
            {
                {
                    // TableSchemaViewSchemaClick runs only when CheckSchemaUsageInDashboard
                    // returns false for this check box. The check-state branch below runs in
                    // either case.
                    if (!tableview.CheckSchemaUsageInDashboard(sender))
                    {
                        tableview.TableSchemaViewSchemaClick(sender);
                    }

                }
                // The constructor attaches this handler only to CheckedColumn, so sender is that
                // CheckBox.
                if ((sender as CheckBox).IsChecked == false)
                {
                    tableview.TableSchemaViewCheckedColumns(sender, e);
                    this.menuButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    tableview.TableSchemaViewUncheckedColumns(sender, e);
                    this.menuButton.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// Attached to each context menu that menuButton_Click builds, so the button is hidden once
        /// that menu closes.
        /// </summary>
        void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            this.menuButton.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// sender is a Change Column Type submenu item, and its Tag holds the type name that
        /// TableSchemaViewDataTypeChange receives.
        /// </summary>
        private void dataType_Click(object sender, RoutedEventArgs e)
        {
            DashboardApplication.CustomControls.TableSchemaView tableview = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<DashboardApplication.CustomControls.TableSchemaView>(this);
            if (tableview != null)
            {
                tableview.TableSchemaViewDataTypeChange(sender, e);
            }
        }
        /// <summary>
        /// sender is a Fiscal Year Start submenu item, and its Tag is a localized month name taken
        /// from MathFunctions.
        /// </summary>
        private void fiscalyearStart_Click(object sender, RoutedEventArgs e)
        {
            DashboardApplication.CustomControls.TableSchemaView tableview = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<DashboardApplication.CustomControls.TableSchemaView>(this);
            if (tableview != null)
            {
                tableview.TableSchemaViewFiscalYearChange(sender, e);
            }
        }
        /// <summary>
        /// Handles the Date, Aggregation and Duplicate Column items. After forwarding the click, it
        /// picks a message by comparing the item's Header with the localized Duplicate Column text:
        /// a match shows the duplicate-column message and every other item shows the general update
        /// message. If no TableSchemaView is found, no message appears.
        /// </summary>
        private void dateExpression_Click(object sender, RoutedEventArgs e)
        {
            DashboardApplication.CustomControls.TableSchemaView tableview = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<DashboardApplication.CustomControls.TableSchemaView>(this);
            if (tableview != null)
            {
                tableview.DateExpressionSelected(sender, e);

                if ((sender as MenuItem).Header.ToString() == Localization.ResourceWrapper.CustomViewExpressionDuplicateColumn)
                {
                    CustomControls.AlertBox.Show(Localization.ResourceWrapper.SettingsButtonUpdateMessageforDuplicateColumn, MessageBoxButton.OK, MessageBoxImage.Asterisk);

                }
                else
                {
                    CustomControls.AlertBox.Show(Localization.ResourceWrapper.SettingsButtonUpdateMessage, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }
        
        /// <summary>
        /// Double-clicking starts name editing only when the bound SchemaInfo is selected.
        /// Otherwise any edit in progress is switched off.
        /// </summary>
        private void EditElement_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (EditElement != null && EditElement.DataContext != null && (EditElement.DataContext as SchemaInfo).IsSelected)
            {
                EditElement.IsInEditing = true;
            }
            else
            {
                EditElement.IsInEditing = false;
            }
        }
        /// <summary>
        /// Hides the button whenever the pointer leaves, even for checked columns.
        /// </summary>
        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            this.menuButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// While the pointer moves over the row, the button is shown only for checked columns.
        /// </summary>
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            if (CheckedColumn.IsChecked == true)
                this.menuButton.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// The SchemaInfo comes from the Tag of the TableSchemaList that contains the button, and
        /// the connection type comes from the enclosing DataDesignView. The whole menu is rebuilt
        /// on every click, so enabled states and check marks always reflect the current SchemaInfo.
        /// </summary>
        private void menuButton_Click(object sender, RoutedEventArgs e)
        {
            SchemaInfo info = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<TableSchemaList>(sender as DependencyObject).Tag as SchemaInfo;
            DashboardApplication.DataConnection.Views.DataDesignView design = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<DashboardApplication.DataConnection.Views.DataDesignView>(this);

            // isTypeOfObject is true for OData feed connections and is used only to leave out the
            // Fiscal Year Start menu. flag marks Boolean columns.
            bool isNumeric = ColumnTypeIsNumeric(info.DataType),
                isDateTime = ColumnTypeIsDateTime(info.DataType),
                isString = ColumnTypeIsText(info.DataType),
                 flag = info.DataType == "Boolean",
                isTypeOfObject = design.ViewModel.ConnectionType == ConnectionProviderType.ODataFeed;
            // A menu appears only for numeric, date, text, Boolean or Object type names, and only
            // for columns that are not expressions (checked next). Any other name, such as "Guid",
            // produces no menu at all.
            if (isNumeric || isDateTime || isString || flag || info.DataType == typeof(object).Name)
            {
                if (!info.IsExpression)
                {
                    ContextMenu contextMenu = new ContextMenu();
                    // Its four subitems carry a type name in Tag, and dataType_Click hands that
                    // Tag to TableSchemaViewDataTypeChange.
                    MenuItem menu = new MenuItem() { Tag = "Change Column Type", Header = Localization.ResourceWrapper.ContextMenuChangeColumnType, IsChecked = false, Style = Themes.ResourceDictionaryProvider.DeignerDictionary["LeftContextMenuItemStyle"] as Style };
                    // The Tag keeps the column's original type name when that name is already a
                    // date type, and uses "DateTime" otherwise. For example, DefaultDataType
                    // "datetime" gives Tag "datetime", while "Int32" gives "DateTime". The item is
                    // disabled when the current type is already a date.
                    MenuItem submenu = new MenuItem() { Tag = ColumnTypeIsDateTime(info.DefaultDataType) ? info.DefaultDataType : "DateTime", Header = Localization.ResourceWrapper.CustomViewContextMenuDateTime, IsChecked = false, IsEnabled = !isDateTime };
                    submenu.Click += new RoutedEventHandler(dataType_Click);
                    menu.Items.Add(submenu);
                    submenu = new MenuItem() { Tag = ColumnTypeIsNumeric(info.DefaultDataType) ? info.DefaultDataType : "Double", Header = Localization.ResourceWrapper.CustomViewContextMenuDouble, IsChecked = false, IsEnabled = !isNumeric };
                    submenu.Click += new RoutedEventHandler(dataType_Click);
                    menu.Items.Add(submenu);
                    submenu = new MenuItem() { Tag = ColumnTypeIsText(info.DefaultDataType) ? info.DefaultDataType : "String", Header = Localization.ResourceWrapper.CustomViewContextMenuString, IsEnabled = !isString, IsChecked = false };
                    submenu.Click += new RoutedEventHandler(dataType_Click);
                    menu.Items.Add(submenu);
                    // The last subitem restores DefaultDataType, and its label is chosen as
                    // follows: "DateTime" gets the DateTime text, "Double" or "Decimal" the Double
                    // text, a type that ManagedType maps to bool the Boolean text, one it maps to
                    // Int64 the Int text, and anything else the String text. It starts checked and
                    // must stay last, because the check-mark loop below reaches it with Count - 1.
                    submenu = new MenuItem() { Tag = info.DefaultDataType, Header = Localization.ResourceWrapper.DefaultDataType +" (" + (info.DefaultDataType == "DateTime" ? Localization.ResourceWrapper.CustomViewContextMenuDateTime : ((info.DefaultDataType == "Double" || info.DefaultDataType == "Decimal") ? Localization.ResourceWrapper.CustomViewContextMenuDouble :(ManagedType.GetManagedType(info.DefaultDataType)==typeof(bool) ?Localization.ResourceWrapper.CustomViewContextMenuBoolean :(ManagedType.GetManagedType(info.DefaultDataType)==typeof(System.Int64) ?Localization.ResourceWrapper.CustomViewContextMenuInt:Localization.ResourceWrapper.CustomViewDataTypeString)))) +")", IsChecked = true };
                    submenu.Click += new RoutedEventHandler(dataType_Click);
                    menu.Items.Add(submenu);
                    contextMenu.Items.Add(menu);

                    // Enabled only for numeric columns. It is routed through dateExpression_Click,
                    // which recognises it by its Header to show the duplicate-column message.
                    menu = new MenuItem() { Tag = "DuplicateColumn", Header = Localization.ResourceWrapper.CustomViewExpressionDuplicateColumn, IsChecked = false, Style = Themes.ResourceDictionaryProvider.DeignerDictionary["LeftContextMenuItemStyle"] as Style, IsEnabled = isNumeric };
                    menu.Click += new RoutedEventHandler(dateExpression_Click);
                    contextMenu.Items.Add(menu);

                    // Unlike the other items, its Tag is the localized text, not a fixed key.
                    menu = new MenuItem() { Tag = Localization.ResourceWrapper.CustomViewRenameColumn, Header = Localization.ResourceWrapper.CustomViewRenameColumn, IsChecked = false, Style = Themes.ResourceDictionaryProvider.DeignerDictionary["LeftContextMenuItemStyle"] as Style, IsEnabled = true };
                    menu.Click += new RoutedEventHandler(renameColumne_Click);
                    contextMenu.Items.Add(menu);

                    // The separator is wrapped in a disabled, 1-pixel MenuItem instead of being
                    // added directly. The loop at the end casts every top-level item to MenuItem
                    // and calls Tag.ToString(), so a bare Separator or a null Tag would throw
                    // there.
                    Separator seperator = new Separator();
                    MenuItem cSubMenu = new MenuItem();
                    cSubMenu.IsEnabled = false;
                    cSubMenu.Height = 1;
                    cSubMenu.Margin = new Thickness(2, 0, 2, 0);
                    cSubMenu.Background = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#FFB9B9B9");
                    cSubMenu.Header = seperator;
                    cSubMenu.Tag = seperator;
                    contextMenu.Items.Add(cSubMenu);

                    // Enabled only for date-typed columns, with one subitem per Date function
                    // (YEAR, MONTH, DAY).
                    menu = new MenuItem() { Tag = "Date", Header = Localization.ResourceWrapper.CustomViewExpressionDate, Style = Themes.ResourceDictionaryProvider.DeignerDictionary["LeftContextMenuItemStyle"] as Style, IsChecked = false, IsEnabled = isDateTime ? true : false };
                    foreach (var item in this.MathFunctions.Where(i => i.FunctionType == FunctionType.Date).Select(j => j))
                    {
                        submenu = new MenuItem() { Tag = item.FunctionName, Header = item.FunctionName, IsChecked = false };
                        submenu.Click += new RoutedEventHandler(dateExpression_Click);
                        menu.Items.Add(submenu);
                    }
                    contextMenu.Items.Add(menu);
                    // Left out for OData feed connections. Otherwise it lists all twelve months,
                    // with January pre-checked until the loop below applies the column's
                    // FiscalYearStart.
                    if (!isTypeOfObject)
                    {
                        menu = new MenuItem() { Tag = "Fiscal Year Start", Header = Localization.ResourceWrapper.CustomViewFiscalYearStart, IsChecked = false, Style = Themes.ResourceDictionaryProvider.DeignerDictionary["LeftContextMenuItemStyle"] as Style, IsEnabled = isDateTime ? true : false };
                        foreach (var item in this.MathFunctions.Where(i => i.FunctionType == FunctionType.FiscalYear).Select(j => j))
                        {
                            submenu = new MenuItem() { Tag = item.FunctionName, Header = item.FunctionName, IsChecked = item.FunctionName == Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthJanuary ? true : false };
                            submenu.Click += fiscalyearStart_Click;
                            menu.Items.Add(submenu);
                        }
                        contextMenu.Items.Add(menu);
                    }
                    // Numeric columns get all eight aggregations, and date or text columns get
                    // only COUNT and COUNTD. For Boolean or Object columns the Aggregation menu is
                    // built but never added.
                    menu = new MenuItem() { Tag = "Aggregation", Header = Localization.ResourceWrapper.CustomViewExpressionAggregation, Style = Themes.ResourceDictionaryProvider.DeignerDictionary["LeftContextMenuItemStyle"] as Style, IsChecked = false };
                    if (isNumeric)
                    {
                        foreach (var item in this.MathFunctions.Where(i => i.FunctionType == FunctionType.Aggregation).Select(j => j))
                        {
                            submenu = new MenuItem() { Tag = item.FunctionName, Header = item.FunctionName, IsChecked = false };
                            submenu.Click += new RoutedEventHandler(dateExpression_Click);
                            menu.Items.Add(submenu);
                        }
                        contextMenu.Items.Add(menu);
                    }
                    else if (isDateTime || isString)
                    {
                        foreach (var item in this.MathFunctions.Where(i => i.FunctionType == FunctionType.Aggregation && (i.FunctionName == "COUNT" || i.FunctionName == "COUNTD")).Select(j => j))
                        {
                            submenu = new MenuItem() { Tag = item.FunctionName, Header = item.FunctionName, IsChecked = false };
                            submenu.Click += new RoutedEventHandler(dateExpression_Click);
                            menu.Items.Add(submenu);
                        }
                        contextMenu.Items.Add(menu);
                    }
                    // Enabled only for numeric columns. Its items go to arithmetci_Click rather
                    // than dateExpression_Click.
                    menu = new MenuItem() { Tag = "Arithmetic", Header = Localization.ResourceWrapper.CustomViewExpressionArithmetic, Style = Themes.ResourceDictionaryProvider.DeignerDictionary["LeftContextMenuItemStyle"] as Style, IsChecked = false, IsEnabled = isNumeric };
                    foreach (var item in this.MathFunctions.Where(i => i.FunctionType == FunctionType.Arithmetic).Select(j => j))
                    {
                        submenu = new MenuItem() { Tag = item.FunctionName, Header = item.FunctionName, IsChecked = false };
                        menu.Items.Add(submenu);
                        submenu.Click += new RoutedEventHandler(arithmetci_Click);
                    }
                    contextMenu.Items.Add(menu);

                    // The menu opens right away below menuButton, and the button is kept visible
                    // until ContextMenu_Closed hides it.
                    contextMenu.Style = Themes.ResourceDictionaryProvider.DeignerDictionary["LeftContextMenuStyle"] as Style;
                    contextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);
                    contextMenu.IsEnabled = true;
                    contextMenu.PlacementTarget = menuButton;
                    contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                    contextMenu.IsOpen = true;
                    this.menuButton.Visibility = Visibility.Visible;
                    // Brings check marks in line with the column's current state. If DataType
                    // differs from DefaultDataType, the subitem whose Tag equals DataType is
                    // checked and the default item is unchecked. For example, with Default "Int32"
                    // and DataType "DateTime", the DateTime item (Tag "DateTime") becomes checked.
                    foreach (MenuItem item in contextMenu.Items)
                    {
                        if (item.Tag.ToString() == "Change Column Type")
                        {
                            if (string.Compare(info.DefaultDataType, info.DataType) != 0)
                            {
                                foreach (MenuItem subItem in item.Items)
                                {
                                    if (subItem.Tag.ToString() == info.DataType)
                                    {
                                        subItem.IsChecked = true;
                                        (item.Items[item.Items.Count - 1] as MenuItem).IsChecked = false;
                                    }
                                }
                            }
                            else
                            {
                                (item.Items[item.Items.Count - 1] as MenuItem).IsChecked = true;
                            }
                        }
                        // With twelve subitems, Count - 12 is index 0, the January item. A
                        // localized FiscalYearStart of April checks the April item and unchecks
                        // January; a value of January simply keeps January checked.
                        if (item.Tag.ToString() == "Fiscal Year Start")
                        {
                            if (string.Compare(info.FiscalYearStart, Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthJanuary) != 0)
                            {
                                foreach (MenuItem subItem in item.Items)
                                {
                                    if (subItem.Tag.ToString() == info.FiscalYearStart)
                                    {
                                        subItem.IsChecked = true;
                                        (item.Items[item.Items.Count - 12] as MenuItem).IsChecked = false;
                                    }
                                }
                            }
                            else
                            {
                                (item.Items[item.Items.Count - 12] as MenuItem).IsChecked = true;
                            }
                        }


                    }
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison against a fixed set of type names. "Int32" and
        /// "numeric" return true, while "int" and "Single" return false.
        /// </summary>
        private static bool ColumnTypeIsNumeric(string dataType)
        {
            return (dataType == "Integer" || dataType == "Double" || dataType == "Decimal" || dataType == "Int16" || dataType == "Int32" || dataType == "Int64" ||
                   dataType == "float" || dataType == "Long" || dataType == "smallint" || dataType == "numeric" || dataType == "UInt32" || dataType == "UInt64" ||
                   dataType == "UInt64" || dataType == "UInt16" || dataType == "Byte");
        }

        /// <summary>
        /// Only "String", "varchar" and "nvarchar" count as text, so "char" or "text" returns
        /// false.
        /// </summary>
        private static bool ColumnTypeIsText(string dataType)
        {
            return (dataType == "String" || dataType == "varchar" || dataType == "nvarchar");
        }

        /// <summary>
        /// Only "DateTime", "date" and "datetime" count as dates, so "DateTimeOffset" returns
        /// false.
        /// </summary>
        private static bool ColumnTypeIsDateTime(string dataType)
        {
            return (dataType == "DateTime" || dataType == "date" || dataType == "datetime");
        }

        /// <summary>
        /// Rename switches EditElement into edit mode, focuses its text box and puts the caret
        /// after the last character, so typing appends to the current name.
        /// </summary>
        private void renameColumne_Click(object sender, RoutedEventArgs e)
        {
            EditElement.IsInEditing = true;
            EditElement.editBox.Focus();
            EditElement.editBox.CaretIndex = EditElement.editBox.Text.Length;
        }

        /// <summary>
        /// Keyboard focus events bubble from child elements, so focus moving into the check box or
        /// the edit box also shows the button.
        /// </summary>
        void TableSchemaList_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.menuButton.Visibility = Visibility.Visible;
        }

        void TableSchemaList_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.menuButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sets the design view model's SelectedColumn from this control's DataContext when the
        /// grid is hit-test visible, and clears it otherwise. Because the handler is attached to
        /// this control, sender is this instance.
        /// </summary>
        void TableSchemaList_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DashboardApplication.DataConnection.Views.DataDesignView parent = DesignLayout.ResizingAdorner.FindParent<DashboardApplication.DataConnection.Views.DataDesignView>(this);
            TableSchemaList list = sender as TableSchemaList;
            if (list != null && list.TableSchemaGrid.IsHitTestVisible)
                parent.ViewModel.SelectedColumn = list.DataContext as SchemaInfo;
            else
                parent.ViewModel.SelectedColumn = null;
        }
        /// <summary>
        /// Runs in the tunnelling phase, before MouseLeftButtonDown, and selects the matching field
        /// in the enclosing TableSchemaView. The value is read from Tag here, while the bubbling
        /// handler reads DataContext.
        /// </summary>
        void TableSchemaList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DashboardApplication.CustomControls.TableSchemaView parent = DesignLayout.ResizingAdorner.FindParent<DashboardApplication.CustomControls.TableSchemaView>(this);
            parent.FieldList.SelectedItem = (sender as TableSchemaList).Tag as SchemaInfo;
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the event handlers and the function list, then suppresses finalization and
        /// forces a garbage collection.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.Collect();
        }

        /// <summary>
        /// Only the disposing path does work; there is no finalizer path with anything to release.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.UnWireEvents();
                if (this.MathFunctions != null)
                {
                    this.MathFunctions.Clear();
                    this.MathFunctions = null;
                }
            }
        }

        /// <summary>
        /// Each removal builds a new delegate instance. It still matches the one added in the
        /// constructor because delegate equality compares the target and the method.
        /// </summary>
        private void UnWireEvents()
        {
            this.ExpressionEdited -= this.ExpressionEdited;
            this.CheckedColumn.Click -= new RoutedEventHandler(CheckedColumn_Click);
            this.EditElement.MouseDoubleClick -= EditElement_MouseDoubleClick;
            this.MouseLeftButtonDown -= new MouseButtonEventHandler(TableSchemaList_MouseLeftButtonDown);
            this.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(TableSchemaList_PreviewMouseLeftButtonDown);
            this.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(TableSchemaList_GotKeyboardFocus);
            this.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(TableSchemaList_LostKeyboardFocus);
            this.menuButton.Click -= new RoutedEventHandler(menuButton_Click);
        }


        #endregion
    }
}
