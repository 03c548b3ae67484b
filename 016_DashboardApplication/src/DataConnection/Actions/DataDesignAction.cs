/*
 * Connects a data design view to its view model each time the trigger fires: it hooks handlers for
 * search, close, edit, check, remove, visibility, mouse and drop events, then fills the schema
 * tree from the view model's schema provider and schema collections. Dragging starts in the tree.
 * A preview mouse-down selects the item under the pointer and sets its container's Tag to true. A
 * later mouse move with the left button held uses up that Tag and starts a drag of the selected
 * SchemaInfo, which a drop on the table canvas hands to the view model's drop command. Check and
 * removal events show or hide the tick path on matching field list items, and closing disposes the
 * grid and canvas, clears view parts and detaches the handlers.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignLayout;
using Microsoft.AnalysisServices.AdomdClient;
using Npgsql;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using MessageBox = System.Windows.MessageBox;
using TreeView = System.Windows.Controls.TreeView;
using TreeViewItem = System.Windows.Controls.TreeViewItem;
using ListBoxItem = System.Windows.Controls.ListBoxItem;

namespace DashboardApplication.DataConnection.Actions
{
    /// <summary>
    /// Present the Actions.
    /// </summary>
    public class DataDesignAction : TargetedTriggerAction<DataDesignView>
    {
        /// <summary>
        /// To select the SchemaInfo.
        /// </summary>
        public static readonly DependencyProperty SelectedSchemaInfoProperty =
            DependencyProperty.Register("SelectedSchemaInfo", typeof(SchemaInfo), typeof(DataDesignAction),
                                        new PropertyMetadata());

        /// <summary>
        /// Identifies the SelectedTables dependency property
        /// </summary>
        public static readonly DependencyProperty SelectedTablesProperty =
          DependencyProperty.Register("SelectedTables", typeof(List<SchemaInfo>), typeof(DataDesignAction), new PropertyMetadata());

        /// <summary>
        /// Selected Schema Information.
        /// </summary>
        public SchemaInfo SelectedSchemaInfo
        {
            get
            {
                return (SchemaInfo)GetValue(SelectedSchemaInfoProperty);
            }

            set
            {
                SetValue(SelectedSchemaInfoProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedTables.
        /// </summary>
        /// <value>The node collection.</value>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<SchemaInfo> SelectedTables
        {
            get { return (List<SchemaInfo>)GetValue(SelectedTablesProperty); }

            // Only code in this assembly can replace the list; the handlers below copy the view
            // model's SelectedTables into it.
            internal set { SetValue(SelectedTablesProperty, value); }
        }

        /// <summary>
        /// Main Window
        /// </summary>
        internal MainWindow MainWindow { get; set; }

        /// <summary>
        /// Finds the named descendant.
        /// </summary>
        /// <typeparam name="T"> </typeparam>
        /// <param name="obj">The visual.</param>
        /// <param name="childName">Name of the child.</param>
        /// <returns>The descendant.</returns>
        public T FindDescendant<T>(DependencyObject obj, string childName) where T : DependencyObject
        {
            // When the starting object is already a T it is returned at once, without comparing
            // its name to childName.
            T item = obj as T;
            if (item != null)
            {
                return item;
            }

            // An object with no visual children ends this branch of the search with null.
            int childItemsCount = VisualTreeHelper.GetChildrenCount(obj);
            if (childItemsCount < 1)
            {
                return null;
            }

            // Direct children are checked first, so a matching child wins over any deeper match; a
            // T child with another name is passed over here.
            for (int i = 0; i < childItemsCount; i++)
            {
                DependencyObject currentChild = VisualTreeHelper.GetChild(obj, i);
                T childrenAsT = currentChild as T;

                if (childrenAsT != null && (currentChild as FrameworkElement).Name == childName)
                {
                    return childrenAsT;
                }
            }

            // Each child is then searched in turn, and the first named match found under it is
            // returned.
            for (int i = 0; i < childItemsCount; i++)
            {
                // The recursive call returns a T child as soon as it sees one, whatever its name,
                // so the name is checked again below and nothing beneath such a child is searched.
                var childDescendant = (DependencyObject)FindDescendant<T>(VisualTreeHelper.GetChild(obj, i), childName);

                if (childDescendant != null)
                {
                    var childrenAsT = childDescendant as T;

                    if (childrenAsT != null && (childDescendant as FrameworkElement).Name == childName)
                    {
                        return childrenAsT;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Runs on every trigger firing, so each subscription is removed before it is added to keep
        /// a single handler attached; the PreviewMouseDown handler is added without a prior
        /// removal.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            // The application's main window is cast to MainWindow, and its designer supplies the
            // current report.
            MainWindow = System.Windows.Application.Current.MainWindow as MainWindow;

            Target.ViewModel.CurrentDashboardReport = MainWindow.DashboardDesigner.CurrentDashboardReport;

            Target.TableSchemaTree.PreviewMouseDown += TableSchemaTree_PreviewMouseDown;
            Target.ViewModel.SearchCompleted -= this.ViewModel_SearchCompleted;
            Target.ViewModel.SearchCompleted += this.ViewModel_SearchCompleted;
            Target.ViewModel.Closed -= ViewModel_Closed;
            Target.ViewModel.Closed += ViewModel_Closed;

            DataPreviewUC dataPreview = Target.DataPreview;
            if (dataPreview != null)
            {
                // Two-way binding lets either the preview or the view model change the export flag
                // and see the other follow.
                dataPreview.SetBinding(DataPreviewUC.EnableExportSelectedItemsProperty, new Binding("EnableExportSelectedItems") { Source = Target.ViewModel, Mode = BindingMode.TwoWay });
            }

            // The toolbar is given the view model and the preview grid so its commands act on the
            // same data.
            Target.DataDesignViewToolBar.ViewModel.DataDesignViewModel = Target.ViewModel;
            Target.DataDesignViewToolBar.ViewModel.DataGridControl = Target.DataPreview.gridDataControl;
            Target.IsVisibleChanged -= this.Target_IsVisibleChanged;
            Target.IsVisibleChanged += this.Target_IsVisibleChanged;
            Target.ViewModel.DataSourceEditing -= this.ViewModel_DataSourceEditing;
            Target.ViewModel.DataSourceEditing += this.ViewModel_DataSourceEditing;
            Target.ViewModel.ItemChecked -= this.ViewModel_ItemChecked;
            Target.ViewModel.ItemChecked += this.ViewModel_ItemChecked;
            Target.ViewModel.ItemRemoved -= this.ViewModel_ItemRemoved;
            Target.ViewModel.ItemRemoved += this.ViewModel_ItemRemoved;
            Target.Visibility = Visibility.Visible;
            // Drop is attached through the weak event manager, so the canvas does not keep this
            // action alive.
            WeakEventManager<DashboardApplication.CustomControls.ScrollableCanvas, System.Windows.DragEventArgs>.RemoveHandler(Target.TableCanvas, "Drop", TableCanvas_Drop);
            WeakEventManager<DashboardApplication.CustomControls.ScrollableCanvas, System.Windows.DragEventArgs>.AddHandler(Target.TableCanvas, "Drop", TableCanvas_Drop);

            // A tab switch keeps the current search text; any other entry clears it.
            if (!Target.ViewModel.isTabSwitched)
            {
                Target.ViewModel.SearchText = string.Empty;
            }

            // While an unfinished data source is re-edited, the main window ignores hit testing so
            // clicks cannot reach the UI during the table reset.
            if (Target.ViewModel.IsInEditingMode && !Target.ViewModel.EnableFinish)
            {
                ((MainWindow)System.Windows.Application.Current.MainWindow).IsHitTestVisible = false;
                Target.ViewModel.ResetTableInformationWhileEditDataSource();
                ((MainWindow)System.Windows.Application.Current.MainWindow).IsHitTestVisible = true;
            }
            // Editing the connection is allowed only while the data source wizard is visible.
            if (Target.ViewModel.DataSourceWizardVisibility == Visibility.Visible)
            {
                Target.ViewModel.EnableEditConnection = true;
            }
            else
            {
                Target.ViewModel.EnableEditConnection = false;
            }
            // The tree is rebuilt only on a fresh entry; editing mode and tab switches keep the
            // existing tree.
            if (!Target.ViewModel.IsInEditingMode && !Target.ViewModel.isTabSwitched)
            {
                SetTreeViewList();
            }
            // Both IsInEditingMode and isTabSwitched are one-shot flags, cleared once this call
            // has used them.
            Target.ViewModel.IsInEditingMode = false;
            // In query mode an empty query box gets the focus.
            if (Target.ViewModel.IsQueryMode && string.IsNullOrEmpty(Target.QueryText.Text))
            {
                FocusManager.SetFocusedElement(Target, Target.QueryText);
            }
            Target.ViewModel.isTabSwitched = false;
        }
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private static ListBoxItem GetTreeViewItemClicked(FrameworkElement sender, DashboardTreeView treeView)
        {
            var x = sender.TranslatePoint(new Point(0.0, 0.0), treeView);
            var depObj = treeView.InputHitTest(x) as DependencyObject;

            while (depObj != null)
            {
                if (depObj is ListBoxItem)
                {
                    break;
                }

                depObj = VisualTreeHelper.GetParent(depObj);
            }

            return depObj as ListBoxItem;
        }

        /// <summary>
        /// Finds the visual child.
        /// </summary>
        /// <typeparam name="childItem">The type of the child item.</typeparam>
        /// <param name="obj">The visual.</param>
        /// <returns>The child.</returns>
        private childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            // Depth-first pre-order: a child that is not a match has its whole subtree searched
            // before the next sibling, so the first match in that order is returned, or null if
            // there is none.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                {
                    return (childItem)child;
                }
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Builds the schema provider where a fresh one is needed, copies the connection settings
        /// onto the tree's data, clears it and adds the root items.
        /// </summary>
        private void SetTreeViewList()
        {
            // HIVE gets a provider built from the connection string.
            if (Target.ViewModel.ConnectionType == ConnectionProviderType.HIVE)
            {
                Target.ViewModel.SchemaProvider = new SchemaProvider(Target.ViewModel.ConnectionString, Target.ViewModel.ConnectionType, Target.ViewModel.OdbcDbmsServerType);
                Target.ViewModel.SchemaProvider.ConnectionString = Target.ViewModel.ConnectionString;
            }
            else if (Target.ViewModel.ConnectionType == ConnectionProviderType.SQLITE)
            {
                // SQLite opens a connection here and passes the open connection to the provider;
                // the view model keeps it in DbConnection. Other types keep whatever
                // SchemaProvider the view model already holds.
                Target.ViewModel.DbConnection = new SQLiteConnection(Target.ViewModel.ConnectionString, true);
                Target.ViewModel.DbConnection.Open();
                Target.ViewModel.SchemaProvider = new SchemaProvider(Target.ViewModel.DbConnection, Target.ViewModel.ConnectionType, Target.ViewModel.OdbcDbmsServerType);
            }

            Target.TableSchemaTree.Data.DataSourceName = Target.ViewModel.DataSourceName;
            Target.TableSchemaTree.Data.SchemaProvider = Target.ViewModel.SchemaProvider;
            Target.TableSchemaTree.Data.ConnectionType = Target.ViewModel.ConnectionType;
            Target.TableSchemaTree.Data.OdbcType = Target.ViewModel.OdbcDbmsServerType;
            Target.TableSchemaTree.Data.ConnectionString = Target.ViewModel.ConnectionString;
            // Settings are copied before the clear so the tree's data is configured when the roots
            // are added.
            Target.TableSchemaTree.Data.ClearAll();

            // For these connection types the root nodes start expanded, using whichever collection
            // supplies the roots below.
            if (Target.ViewModel.ConnectionType == ConnectionProviderType.ACCESS ||
                        Target.ViewModel.ConnectionType == ConnectionProviderType.HIVE ||
                        Target.ViewModel.ConnectionType == ConnectionProviderType.ODATA ||
                        Target.ViewModel.ConnectionType == ConnectionProviderType.SQL ||
                        Target.ViewModel.ConnectionType == ConnectionProviderType.MYSQL)
            {
                if (Target.ViewModel.SourceSchemaInformation.Count != 0)
                {
                    Target.ViewModel.SourceSchemaInformation.ForEach(i =>
                    {
                        i.IsExpanded = true;
                    });
                }
                else
                {
                    Target.ViewModel.OriginalSchemaCollection.ForEach(i =>
                    {
                        i.IsExpanded = true;
                    });
                }
            }
            // Roots come from SourceSchemaInformation when it has items, otherwise from
            // OriginalSchemaCollection; for example, an empty source list and three original
            // tables show those three.
            if (Target.ViewModel.SourceSchemaInformation != null)
            {
                Target.TableSchemaTree.Data.AddRootItems(Target.ViewModel.SourceSchemaInformation.Count != 0 ? Target.ViewModel.SourceSchemaInformation : Target.ViewModel.OriginalSchemaCollection);
            }
            // The view model's TreeViewItems refers to the tree's own item collection.
            Target.ViewModel.TreeViewItems = Target.TableSchemaTree.Data.Items;
        }

        /// <summary>
        /// Fires when table canvas drop.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DragEventArgs"/> instance containing the event data.</param>
        private void TableCanvas_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // Adorners drawn during drag-over are removed before the drop is passed on.
            Target.RemoveAdorners();
            // The table carried from the schema tree is added where it is dropped.
            Target.ViewModel.DropCommand.Execute(e);
        }

        /// <summary>
        /// A drag starts only if a connection string is set, the pointer is not on a Thumb, online
        /// mode has no selected tables, the left button is held and the item was marked by the
        /// preview mouse-down.
        /// </summary>
        private void TableSchemaTree_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            SelectedTables = Target.ViewModel.SelectedTables;
            if (!string.IsNullOrEmpty(Target.ViewModel.ConnectionString))
            {
                DashboardTreeView treeView = (DashboardTreeView)sender;
                if (e.OriginalSource is System.Windows.Controls.Primitives.Thumb)
                {
                    return;
                }
                // In online mode, once any table is selected, no further drag starts.
                if (Target.ViewModel.DataEngine.ConnectionOption == ConnectionOption.Online && Target.ViewModel.SelectedTables.Count > 0)
                {
                    return;
                }
                if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    if (Target.TableSchemaTree.SelectedItem != null)
                    {
                        var listBoxItem = GetTreeViewItemClicked((FrameworkElement)e.OriginalSource, treeView);

                        if (Target.TableSchemaTree.SelectedItem != null && Target.TableSchemaTree.SelectedItem != null)
                        {
                            // A Tag of true means a press that has not yet started a drag; setting
                            // it to false below lets one press begin at most one drag.
                            if (listBoxItem != null && listBoxItem.Tag != null && (bool)listBoxItem.Tag)
                            {
                                SelectedSchemaInfo = Target.TableSchemaTree.SelectedItem as SchemaInfo;

                                // Table and function-parameter-header nodes cannot be dragged once
                                // any table is selected, and View and ParameterMereger nodes
                                // cannot be dragged at all.
                                if ((this.SelectedTables.Count > 0 && (SelectedSchemaInfo.TreeNodeType == NodeType.Tables || SelectedSchemaInfo.TreeNodeType == NodeType.FunctionParameterHeader)) ||
                                    (Target.TableSchemaTree.SelectedItem.TreeNodeType == NodeType.View || Target.TableSchemaTree.SelectedItem.TreeNodeType == NodeType.ParameterMereger))
                                {
                                    return;
                                }
                                else if (SelectedSchemaInfo.TreeNodeType == NodeType.Column && this.SelectedTables.Any(schemaView => schemaView.UniqueColumnName == SelectedSchemaInfo.Parent.UniqueColumnName))
                                {
                                    return;
                                }

                                listBoxItem.Tag = false;
                                var data = SelectedSchemaInfo as object;
                                if (data != null)
                                {
                                    // The payload is the SchemaInfo, with the tree stored under
                                    // DragSource so drop targets can tell where the drag came
                                    // from.
                                    var obj = new System.Windows.DataObject(data);
                                    obj.SetData("DragSource", treeView);
                                    // DoDragDrop runs until the drag ends, returning only after a
                                    // drop or cancel.
                                    System.Windows.DragDrop.DoDragDrop(treeView, obj, System.Windows.DragDropEffects.Move);
                                }
                            }
                        }
                    }
                }

                // Releasing the button outside a drag clears any leftover adorners.
                if (e.LeftButton == System.Windows.Input.MouseButtonState.Released)
                {
                    Target.RemoveAdorners();
                }
            }
        }

        /// <summary>
        /// Runs before the tree handles the press: it selects the SchemaInfo under the pointer and
        /// arms its Tag for the next MouseMove.
        /// </summary>
        void TableSchemaTree_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var listBoxItem = GetTreeViewItemClicked((FrameworkElement)e.OriginalSource, sender as DashboardTreeView);
            if (listBoxItem != null)
            {
                Target.TableSchemaTree.SelectedItem = (SchemaInfo)listBoxItem.DataContext;
                listBoxItem.Tag = true;
            }
        }

        /// <summary>
        /// Fires when Target_IsVisibleChanged.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void Target_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Runs on both show and hide, and either way makes the tree and relational editor
            // visible.
            Target.TableSchemaTree.Visibility = Visibility.Visible;
            Target.RelationalEditor.Visibility = Visibility.Visible;

            if (Target.ViewModel != null)
            {
                SelectedTables = Target.ViewModel.SelectedTables;
                // Falls back to a new empty list when the view model has none.
                SelectedTables = SelectedTables ?? Target.ViewModel.SelectedTables ?? new List<SchemaInfo>();
            }

            // MouseMove is attached weakly here, and removing it first keeps one subscription
            // across repeated visibility changes.
            WeakEventManager<DashboardApplication.CustomControls.DashboardTreeView, System.Windows.Input.MouseEventArgs>.RemoveHandler(Target.TableSchemaTree, "MouseMove", TableSchemaTree_MouseMove);
            WeakEventManager<DashboardApplication.CustomControls.DashboardTreeView, System.Windows.Input.MouseEventArgs>.AddHandler(Target.TableSchemaTree, "MouseMove", TableSchemaTree_MouseMove);

        }

        /// <summary>
        /// Called when [data source editing].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The parameter</param>
        private void ViewModel_DataSourceEditing(object sender, EventArgs e)
        {
            // Editing the data source rebuilds the tree with the new connection settings.
            SetTreeViewList();
        }
        /// <summary>
        /// Keeps tick marks in step with a checked column, matched against the view model's
        /// selected schema or selected tables.
        /// </summary>
        private void ViewModel_ItemChecked(object sender, SelectedTableEvents e)
        {
            DataDesignViewModel viewModel = sender as DataDesignViewModel;


            // When exactly one entry has the column's parent key, the matching column in
            // SelectedSchemaInfo takes the new IsSelected value; with two such entries the tick
            // path is updated instead.
            if (viewModel.SchemaInfoCollectionDetails.Where(i => i.Key == e.SchemaInfo.Parent.Key).ToList().Count == 1)
            {
                foreach (var schema in viewModel.SelectedSchemaInfo.SchemaInfoCollection)
                {
                    // A match needs both UniqueColumnName and ColumnType to agree.
                    if (schema.UniqueColumnName == e.SchemaInfo.UniqueColumnName && schema.ColumnType == e.SchemaInfo.ColumnType)
                    {
                        schema.IsSelected = e.SchemaInfo.IsSelected;
                    }
                }
            }
            else
            {
                // Tables must match the parent on both Key and ColumnName.
                var tables = viewModel.SelectedTables.Where(i => e.SchemaInfo.Parent != null && i.Key == e.SchemaInfo.Parent.Key &&
                    i.ColumnName == e.SchemaInfo.Parent.ColumnName).ToList();
                if (tables != null && tables.Count > 0)
                {
                    // The tick stays visible if any matching table still has that column selected,
                    // or if the event's column itself is selected, and is collapsed otherwise.
                    if (tables.Any(i => i.SchemaInfoCollection.Any(j => j.ColumnName == e.SchemaInfo.ColumnName && j.IsSelected)))
                    {
                        SetPathVisibility(e.SchemaInfo.ColumnName, System.Windows.Visibility.Visible);
                    }
                    else if (e.SchemaInfo.IsSelected)
                    {
                        SetPathVisibility(e.SchemaInfo.ColumnName, System.Windows.Visibility.Visible);
                    }
                    else
                    {
                        SetPathVisibility(e.SchemaInfo.ColumnName, System.Windows.Visibility.Collapsed);
                    }
                }
            }
            // Refreshes the view model's reference to the tree items after the change.
            Target.ViewModel.TreeViewItems = Target.TableSchemaTree.Data.Items;

        }
        private void ViewModel_ItemRemoved(object sender, SelectedTableEvents e)
        {
            // A removed item that is still selected keeps its tick and nothing else changes;
            // otherwise its tick and each child's tick are collapsed, found by Caption.
            if (e.SchemaInfo.IsSelected)
            {
                SetPathVisibility(e.SchemaInfo.Caption, System.Windows.Visibility.Visible);
                return;
            }
            else
            {
                SetPathVisibility(e.SchemaInfo.Caption, System.Windows.Visibility.Collapsed);
            }
            if (e.SchemaInfo.SchemaInfoCollection.Count > 0)
            {
                foreach (var item in e.SchemaInfo.SchemaInfoCollection)
                {
                    SetPathVisibility(item.Caption, System.Windows.Visibility.Collapsed);
                }
            }
        }
        /// <summary>
        /// Finds the field list entry whose ColumnName equals the argument, gets its generated
        /// ListBoxItem and sets the visibility of the Path named tick inside it; nothing happens if
        /// no entry matches or it has no generated container.
        /// </summary>
        private void SetPathVisibility(string ColumnName, Visibility Visibility)
        {
            var itemsAvailable = (Target.TableSchemaTree.FieldList.ItemContainerGenerator.Items);
            if (itemsAvailable != null && itemsAvailable.Any(i => (i as SchemaInfo).ColumnName == ColumnName))
            {
                // Only the first entry with that ColumnName is updated.
                var data = itemsAvailable.FirstOrDefault(i => (i as SchemaInfo).ColumnName == ColumnName);
                if (data != null)
                {
                    ListBoxItem listBoxItem = (ListBoxItem)Target.TableSchemaTree.FieldList.ItemContainerGenerator.ContainerFromIndex(Target.TableSchemaTree.FieldList.ItemContainerGenerator.Items.IndexOf(data));

                    if (listBoxItem != null)
                    {
                        ContentPresenter DisplayText = FindVisualChild<ContentPresenter>(listBoxItem);
                        // The tick path is found by its name within the item's visual tree.
                        var path = this.FindDescendant<System.Windows.Shapes.Path>(listBoxItem, "tick");
                        path.Visibility = Visibility;
                    }

                }
            }
        }
        /// <summary>
        /// Called when [search completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The parameter.</param>
        private void ViewModel_SearchCompleted(object sender, EventArgs e)
        {
            // Rebuilds the tree from SourceSchemaInformation after a search; this list of
            // connection types that start expanded also includes EXCEL.
            Target.TableSchemaTree.Data.ClearAll();
            if (Target.ViewModel != null)
            {
                if (Target.ViewModel.ConnectionType == ConnectionProviderType.ACCESS ||
                    Target.ViewModel.ConnectionType == ConnectionProviderType.HIVE ||
                        Target.ViewModel.ConnectionType == ConnectionProviderType.EXCEL ||
                        Target.ViewModel.ConnectionType == ConnectionProviderType.ODATA ||
                        Target.ViewModel.ConnectionType == ConnectionProviderType.MYSQL ||
                        Target.ViewModel.ConnectionType == ConnectionProviderType.SQL)
                {
                    Target.ViewModel.SourceSchemaInformation.ForEach(i =>
                    {
                        i.IsExpanded = true;
                    });
                }
                Target.TableSchemaTree.Data.AddRootItems(Target.ViewModel.SourceSchemaInformation);
                // The tree's selected tables are cleared and refilled so they match the view
                // model's current selection.
                Target.TableSchemaTree.Data.SelectedTables.Clear();
                Target.TableSchemaTree.Data.SelectedTables.AddRange(Target.ViewModel.SelectedTables);

            }
        }

        /// <summary>
        /// Called when [closed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ViewModel_Closed(object sender, EventArgs e)
        {
            // Teardown order: dispose the grid, clear and dispose the canvas, drop the view parts,
            // unhook and clear the tree, then detach this action's handlers.
            if (Target.DataPreview.gridDataControl != null)
            {
                Target.DataPreview.gridDataControl.Dispose();
                Target.DataPreview.gridDataControl = null;
            }
            if (Target.TableCanvas != null)
            {
                if (Target.TableCanvas.TableSchemaViews != null)
                {
                    Target.TableCanvas.TableSchemaViews.Clear();
                }
                Target.TableCanvas.Dispose();
                Target.TableCanvas = null;
            }
            Target.DataDesignViewToolBar = null;
            Target.DataDesignViewUC = null;
            if (Target.TableSchemaTree != null)
            {
                // The handler is removed before the tree reference is set to null, which would
                // lose access to it.
                this.Target.TableSchemaTree.PreviewMouseDown -= this.TableSchemaTree_PreviewMouseDown;
                Target.TableSchemaTree.Data.ClearAll();
                Target.TableSchemaTree = null;
            }
            // Detaching these stops the closed view's model and visibility changes from calling
            // back into this action.
            Target.ViewModel.SearchCompleted -= this.ViewModel_SearchCompleted;
            Target.ViewModel.Closed -= this.ViewModel_Closed;
            Target.IsVisibleChanged -= this.Target_IsVisibleChanged;
            Target.ViewModel.DataSourceEditing -= this.ViewModel_DataSourceEditing;
            Target.ViewModel.ItemChecked -= this.ViewModel_ItemChecked;
            Target.ViewModel.ItemRemoved -= this.ViewModel_ItemRemoved;
        }
    }
}
