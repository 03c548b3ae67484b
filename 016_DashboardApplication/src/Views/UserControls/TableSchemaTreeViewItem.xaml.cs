/*
 * Shows one schema column row in a tree and offers a pop-up menu for switching that column's data
 * type. The SettingsVisibility dependency property sets the visibility of menuButton, and the
 * mouse handlers show or hide SettingsButton only while menuButton is visible. Each click on
 * menuButton builds a new context menu, marks the current type, and sets a flag that keeps
 * SettingsButton shown until the menu closes. Type choices and fiscal-year clicks are not handled
 * here; they are passed on to the nearest TableSchemaView ancestor.
 */
namespace DashboardApplication.Views.UserControls
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Localization;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// Tree view item of the table schema with a data type settings menu.
    /// </summary>
    public partial class TableSchemaTreeViewItem : UserControl
    {
        /// <summary>
        /// Visiblity property
        /// </summary>
        public static readonly DependencyProperty SettingsVisibilityProperty = DependencyProperty.Register("SettingsVisibility", typeof(Visibility), typeof(TableSchemaTreeViewItem), new PropertyMetadata(Visibility.Collapsed, (obj, args) =>
        {
            // The callback is static, so the owning control is recovered from obj. Only a change
            // of the property reaches menuButton, so until the first change menuButton keeps
            // whatever visibility the markup gives it.
            TableSchemaTreeViewItem tschemaItem = obj as TableSchemaTreeViewItem;
            if (tschemaItem != null && args.NewValue != null)
            {
                tschemaItem.menuButton.Visibility = (Visibility)args.NewValue;
            }
        }));

        /// <summary>
        /// _Is menu button clicked
        /// </summary>
        private bool _isMenuButtonClicked;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableSchemaTreeViewItem"/> class
        /// </summary>
        public TableSchemaTreeViewItem()
        {
            InitializeComponent();
            // The click handler is attached here in code rather than in markup.
            menuButton.Click += new RoutedEventHandler(this.menuButton_Click);
        }

        /// <summary>
        /// Menu button click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void menuButton_Click(object sender, RoutedEventArgs e)
        {
            // While this flag is set, Grid_MouseLeave leaves SettingsButton visible, so the button
            // stays shown while the menu is open; dataTypeContext_Closed clears the flag again.
            this._isMenuButtonClicked = true;
            Button menuButton = sender as Button;
            if (menuButton != null)
            {
                // The button's Tag carries the row's SchemaInfo: DataType is the column's current
                // type and DefaultDataType is its default type.
                SchemaInfo schemaInfo = menuButton.Tag as SchemaInfo;
                // A target item is disabled when the current type already belongs to its family.
                // For example, DataType "nvarchar" disables String but leaves DateTime enabled.
                bool isDateTime = schemaInfo.DataType == "DateTime" || schemaInfo.DataType == "date" || schemaInfo.DataType == "datetime";
                bool isString = schemaInfo.DataType == "String" || schemaInfo.DataType == "varchar" || schemaInfo.DataType == "nvarchar";

                ContextMenu contextMenu = new ContextMenu();
                // Headers are localized, so the Tag strings act as identifiers: the loop below
                // matches on them, and TableSchemaView receives the clicked item.
                MenuItem menuItem = new MenuItem { Tag = "Change Column Type", Header = ResourceWrapper.ContextMenuChangeColumnType, IsChecked = false };
                MenuItem item = new MenuItem { Tag = "DateTime", Header = ResourceWrapper.CustomViewContextMenuDateTime, IsChecked = false, IsEnabled = !isDateTime };
                item.Click += new RoutedEventHandler(this.dataType_Click);
                menuItem.Items.Add(item);
                item = new MenuItem { Tag = "String", Header = ResourceWrapper.CustomViewContextMenuString, IsEnabled = !isString, IsChecked = false };
                item.Click += new RoutedEventHandler(this.dataType_Click);
                menuItem.Items.Add(item);
                // Picks the localized label for the default type, checking in this order: DateTime
                // and Double by name, then bool and Int64 through ManagedType, and anything else
                // as String. For example, "Double" gets the Double label without consulting
                // ManagedType.
                string schemaDataType = schemaInfo.DefaultDataType == "DateTime" ? ResourceWrapper.CustomViewContextMenuDateTime : schemaInfo.DefaultDataType == "Double" ? ResourceWrapper.CustomViewContextMenuDouble : ManagedType.GetManagedType(schemaInfo.DefaultDataType) == typeof(bool) ? ResourceWrapper.CustomViewContextMenuBoolean : ManagedType.GetManagedType(schemaInfo.DefaultDataType) == typeof(Int64) ? ResourceWrapper.CustomViewContextMenuInt : ResourceWrapper.CustomViewDataTypeString;
                // The default item's Tag is the raw DefaultDataType, so choosing it sends that
                // name on. It starts out checked and is always the last child, which the loop
                // below relies on.
                item = new MenuItem { Tag = schemaInfo.DefaultDataType, Header = ResourceWrapper.DefaultDataType + " (" + schemaDataType + ")", IsChecked = true };
                item.Click += new RoutedEventHandler(this.dataType_Click);
                menuItem.Items.Add(item);

                contextMenu.Items.Add(menuItem);
                contextMenu.IsEnabled = true;
                contextMenu.PlacementTarget = menuButton;
                contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                contextMenu.IsOpen = true;
                // When the menu closes, the flag is cleared and SettingsButton is hidden.
                contextMenu.Closed += new RoutedEventHandler(this.dataTypeContext_Closed);
                // The menu holds only the Change Column Type item, so the real work happens on
                // that item's children.
                foreach (var buttonItem in contextMenu.Items)
                {
                    MenuItem item2 = buttonItem as MenuItem;
                    if (item2.Tag.ToString() == "Change Column Type")
                    {
                        // If the type was never changed, the default item is checked and the
                        // search stops.
                        if (schemaInfo.DefaultDataType == schemaInfo.DataType)
                        {
                            MenuItem lastNode = item2.Items[item2.Items.Count - 1] as MenuItem;
                            if (lastNode != null)
                            {
                                lastNode.IsChecked = true;
                            }

                            break;
                        }
                        else
                        {
                            // Otherwise, the child whose Tag equals DataType is checked and the
                            // default item is unchecked. For example, with DataType "String" and
                            // DefaultDataType "DateTime", String becomes checked and the default
                            // is cleared; with DataType "nvarchar", no Tag matches, so the default
                            // stays checked.
                            foreach (var fruitItem in item2.Items)
                            {
                                MenuItem item1 = fruitItem as MenuItem;

                                if (item1.Tag.ToString() == schemaInfo.DataType)
                                {
                                    if (item1 != null)
                                    {
                                        item1.IsChecked = true;
                                    }

                                    MenuItem lastNode = item2.Items[item2.Items.Count - 1] as MenuItem;
                                    if (lastNode != null)
                                    {
                                        lastNode.IsChecked = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Data type context closed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void dataTypeContext_Closed(object sender, RoutedEventArgs e)
        {
            // Once the flag is cleared, mouse leave can hide the button again; SettingsButton is
            // collapsed here no matter where the pointer is.
            this._isMenuButtonClicked = false;
            this.SettingsButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Data type click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void dataType_Click(object sender, RoutedEventArgs e)
        {
            // The ancestor is looked up from this control rather than from the pop-up item. The
            // sender is passed on so that TableSchemaView can read the chosen Tag; if no
            // TableSchemaView ancestor exists, the click does nothing.
            var tableSchemaView = ResizingAdorner.FindParent<TableSchemaView>(this);
            if (tableSchemaView != null)
            {
                tableSchemaView.TableSchemaViewDataTypeChange(sender, e);
            }
        }

        /// <summary>
        /// Fiscal year start click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void fiscalyearStart_Click(object sender, RoutedEventArgs e)
        {
            // Same forwarding pattern as dataType_Click, here for the fiscal-year start choice.
            var tableSchemaView = ResizingAdorner.FindParent<TableSchemaView>(this);
            if (tableSchemaView != null)
            {
                tableSchemaView.TableSchemaViewFiscalYearChange(sender, e);
            }
        }

        /// <summary>
        /// Settings visibility
        /// </summary>
        public Visibility SettingsVisibility
        {
            get { return (Visibility)this.GetValue(SettingsVisibilityProperty); }
            set { this.SetValue(SettingsVisibilityProperty, value); }
        }

        /// <summary>
        /// Get selected tree view item parent
        /// </summary>
        /// <param name="item">Selected tree view item</param>
        /// <returns>Items control</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public static ItemsControl GetSelectedTreeViewItemParent(FrameworkElement item)
        {
            // Walks up the visual tree and stops at the first TreeViewItem whose Header is a
            // SchemaInfo of node type Measure. If the root is reached first, the result is null,
            // so callers get either that TreeViewItem or null.
            DependencyObject parent = VisualTreeHelper.GetParent(item);
            TreeViewItem tviParent = parent as TreeViewItem;

            while (parent != null && (tviParent == null || !(tviParent.Header is SchemaInfo) || (tviParent.Header as SchemaInfo).TreeNodeType != NodeType.Measure))
            {
                parent = VisualTreeHelper.GetParent(parent);
                tviParent = parent as TreeViewItem;
            }

            return tviParent;
        }

        /// <summary>
        /// Grid mouse move
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Mouse event arguments</param>
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            // The sender is the Grid that hosts this row, so the search starts from the row's own
            // visuals.
            var treeViewItemParent = GetSelectedTreeViewItemParent(sender as Grid) as TreeViewItem;
            // Inside an unselected measure item, SettingsButton is hidden. When that measure is
            // selected, or when there is no measure ancestor, the button is shown. Both branches
            // act only while menuButton is visible, so SettingsVisibility controls whether
            // hovering has any effect.
            if (treeViewItemParent != null && treeViewItemParent.Header is SchemaInfo && !(treeViewItemParent.Header as SchemaInfo).IsSelected)
            {
                if (this.menuButton.Visibility == Visibility.Visible)
                {
                    this.SettingsButton.Visibility = Visibility.Collapsed;
                }
            }
            else if (this.menuButton.Visibility == Visibility.Visible)
            {
                this.SettingsButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Grid mouse leave
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Mouse event arguments</param>
        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            // While the menu opened by menuButton_Click is still open, leaving the row must not
            // hide the button.
            if (this.menuButton.Visibility == Visibility.Visible && !this._isMenuButtonClicked)
            {
                this.SettingsButton.Visibility = Visibility.Collapsed;
            }
        }
    }
}
