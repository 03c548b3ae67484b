/*
 * Hosts the data design surface, which has a schema tree, a table canvas (TableCanvas) and a query
 * editor (QueryText). The constructor builds a DataDesignViewModel from the main window's view
 * model and makes the view its own DataContext. It then wires the editor, canvas and key handlers,
 * and fills the content-assist list from the main window's dynamic parameters. The IsDipMode
 * property collapses or restores the tree column. Pressing Return on a schema tree item sets a
 * DataTableChangedCommand on DashboardCommandManagerInformation and executes it. Dispose unhooks
 * handlers and disposes the view model and canvases, leaving ViewModel and TableCanvas null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DashboardApplication.ViewModel;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.CustomControls;
using DataProvider = DashboardApplication.DataConnection.DataProvider.DataAccess;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.Views.UserControls;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.Localization;
using Syncfusion.Windows.Edit;
using System.Windows.Documents;
using System.Windows.Media;
using DashboardApplication.DesignLayout;
using ListBoxItem = System.Windows.Controls.ListBoxItem;

namespace DashboardApplication.DataConnection.Views
{
    /// <summary>
    /// Interaction logic for Datadesignview.xaml
    /// </summary>
    public partial class DataDesignView : UserControl, IDisposable
    {
		#region Fields

        /// <summary>
        /// Set at the end of the first Dispose call so that later calls return at once.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Holds the last canvas that raised MouseDown; it stays null until the first click, and
        /// Dispose disposes it only if it was set.
        /// </summary>
        private ScrollableCanvas scrollableCanvas;
        /// <summary>
        /// Field initializers run before the constructor body, so this is already captured when
        /// InitSource reads DynamicParameters; it is null if the application's main window is not a
        /// MainWindow.
        /// </summary>
        private MainWindow mainwindow = Application.Current.MainWindow as MainWindow;
		
		#endregion

		#region DependencyProperty

        /// <summary>
        /// WPF does not raise the changed callback for the default false value, so the restore
        /// branch runs only after the property has been true.
        /// </summary>
        public static readonly DependencyProperty IsDipModeProperty = DependencyProperty.Register(
            "IsDipMode",
            typeof(bool),
            typeof(DataDesignView),
            new PropertyMetadata(false, (obj, args) =>
            {
               var dataDesignView = obj as DataDesignView;

               if (dataDesignView != null)
               {
                   // The new value is copied to the view model before the layout changes, so
                   // ViewModel must already be assigned.
                   dataDesignView.ViewModel.IsDipMode = (bool)args.NewValue;

                   if ((bool)args.NewValue)
                   {
                       // MinWidth takes precedence over Width and MaxWidth in WPF, so all three
                       // must be zeroed; Width 0 alone would still leave the 300 pixel minimum.
                       dataDesignView.TreeColumnDefinition.Width = new GridLength(0);
                       dataDesignView.TreeColumnDefinition.MaxWidth = 0;
                       dataDesignView.TreeColumnDefinition.MinWidth = 0;
                       dataDesignView.SplitterColumnDefinition.Width = new GridLength(0);
                       dataDesignView.DataDesignViewToolBar.DisableEditConnectionButton = true;
                   }
                   else
                   {
                       // Restores a 300 pixel tree column that the splitter can resize between 300
                       // and 450, with a 5 pixel splitter column.
                       dataDesignView.TreeColumnDefinition.Width = new GridLength(300);
                       dataDesignView.TreeColumnDefinition.MaxWidth = 450;
                       dataDesignView.TreeColumnDefinition.MinWidth = 300;
                       dataDesignView.SplitterColumnDefinition.Width = new GridLength(5);
                       dataDesignView.DataDesignViewToolBar.DisableEditConnectionButton = false;
                   }
               }
            }));

		#endregion

		#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataDesignView" /> class.
        /// </summary>
        /// <param name="mainWindowViewModel">The main window view model.</param>
        public DataDesignView(MainWindowViewModel mainWindowViewModel)
        {
            this.InitializeComponent();
            this.QueryText.Loaded += this.QueryText_Loaded;  
            this.QueryText.SelectionChanged += this.QueryText_SelectionChanged;  
            
            // The markup binds through the view (ViewModel.X), so the view is its own DataContext.
            // ViewModel is null until this line runs.
            this.ViewModel = new DataDesignViewModel(
                mainWindowViewModel.EventAggregator,
                mainWindowViewModel,
                new DataProvider.DataAccess.DataDesignViewDataProvider(),
                new AlertBoxDialogService());
            this.DataContext = this;
            // The canvas receives the view model's own collection, so tables the view model adds
            // show up on the canvas.
            this.TableCanvas.TableSchemaViews = this.ViewModel.TableSchemaViews;
           this.TableCanvas.MouseDown += this.TableCanvas_MouseDown;
           this.QueryText.PreviewMouseLeftButtonDown += this.QueryText_PreviewMouseLeftButtonDown;  
           this.PreviewKeyDown += this.DataDesignView_PreviewKeyDown;
           this.QueryText.IsVisibleChanged += this.QueryText_IsVisibleChanged;
           // Focus is only requested here, before the control is loaded; QueryText_Loaded repeats
           // the focus calls in query mode.
           this.QueryText.Focus();

           // Both calls write into ViewModel collections, so they must follow its assignment
           // above.
           this.InitSource();
           this.InitIntellisenseTrigger();
        }

        /// <summary>
        /// Runs when the editor is hidden and when it is shown, so an open IntelliSense popup never
        /// survives a visibility change.
        /// </summary>
        private void QueryText_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.QueryText.IsPopupOpen)
            {
                this.QueryText.IsPopupOpen = false;
                this.QueryText.IntellisencePopup.Visibility = Visibility.Collapsed;
            }
        }

        private void InitIntellisenseTrigger()
        {
            // Typing '@' in the editor opens content assist; each call adds another entry, and
            // only the constructor calls it.
            this.ViewModel.ContentAssistTriggers.Add('@');
        }

        /// <summary>
        /// Rebuilds the list in the order of DynamicParameters, with the localized add-parameter
        /// entry last; for parameters A and B the source becomes A, B, add entry.
        /// </summary>
        private void InitSource()
        {
            //// Avoid duplication.
            if (this.ViewModel.ContentAssistSource.Count > 0)
            {
                this.ViewModel.ContentAssistSource.Clear();
            }

            foreach (DynamicParameterModel dp in this.mainwindow.ViewModel.DynamicParameters)
            {
                this.ViewModel.ContentAssistSource.Add(dp.ParameterName);
            }

            this.ViewModel.ContentAssistSource.Add(ResourceWrapper.DashboardParmeterAddDashboardParameterContent);
        }
		#endregion

		#region PublicProperty
        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        public DataDesignViewModel ViewModel { get; set; }

        /// <summary>
        /// The CLR wrapper is bypassed by bindings, and the registered callback handles both paths.
        /// </summary>
        public bool IsDipMode
        {
            get
            {
                return (bool)GetValue(IsDipModeProperty);
            }
            set
            {
                SetValue(IsDipModeProperty, value);
            }
        }

		#endregion

		#region PublicMethods

		/// <summary>
		/// The dispose.
		/// </summary>
        public void Dispose()
        {
            // The finalizer is suppressed because Dispose(true) has already released the managed
            // parts.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
		#endregion

		#region PrivateMethods

        /// <summary>
        /// Unwires the events.
        /// </summary>
        private void UnWireEvents()
        {
            // Detaches the canvas mouse-down, preview key, Loaded and SelectionChanged handlers.
            this.TableCanvas.MouseDown -= this.TableCanvas_MouseDown;
            this.PreviewKeyDown -= this.DataDesignView_PreviewKeyDown;
            this.QueryText.Loaded -= this.QueryText_Loaded;
            this.QueryText.SelectionChanged -= this.QueryText_SelectionChanged;  
        }

        /// <summary>
        /// Adds the adorners.
        /// </summary>
        /// <param name="point">The point at which the drag operation is in progress.</param>
        /// <param name="draggedItem">The dragged item.</param>
        internal void AddAdorners(Point point, object draggedItem)
        {
            // Clears any existing adorners first so that only one drag adorner is shown, and draws
            // it 15 pixels right of and below the pointer; a pointer at (100, 40) puts it at (115,
            // 55). An adorner layer must exist on the ancestor chain.
            AdornerLayer layer;
            this.RemoveAdorners(out layer);
            layer.Opacity = 1;
            layer.Add(new DragAdorner(this, point.X + 15, point.Y + 15, draggedItem));
        }

        /// <summary>
        /// Removes the adorners.
        /// </summary>
        /// <param name="layer">The list layer.</param>
        internal void RemoveAdorners(out AdornerLayer layer)
        {
            // The layer is returned through the out parameter so AddAdorners can reuse it without
            // a second lookup; GetAdorners returns null when nothing is attached.
            layer = GetAdornerLayer(this);
            Adorner[] adorners = layer.GetAdorners(this);
            if (adorners != null)
            {
                foreach (Adorner adorner in adorners)
                {
                    layer.Remove(adorner);
                }
            }
        }

        /// <summary>
        /// Removes the adorners.
        /// </summary>
        internal void RemoveAdorners()
        {
            // Same as the overload above, for callers that do not need the layer.
            AdornerLayer layer = GetAdornerLayer(this);
            Adorner[] adorners = layer.GetAdorners(this);
            if (adorners != null)
            {
                foreach (Adorner adorner in adorners)
                {
                    layer.Remove(adorner);
                }
            }
        }

        /// <summary>
        /// Gets the adorner layer.
        /// </summary>
        /// <param name="subject">The subject.</param>
        /// <returns>
        /// The adorner layer.
        /// </returns>
        private static AdornerLayer GetAdornerLayer(FrameworkElement subject)
        {
            // AdornerLayer.GetAdornerLayer searches the visual ancestors; when that fails, the
            // search restarts from the logical Parent. The loop ends because each pass either
            // returns or moves one level up, and it returns null at the root.
            while (true)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(subject);

                if (layer == null)
                {
                    subject = subject.Parent as FrameworkElement;
                    if (subject == null)
                    {
                        return null;
                    }
                }
                else
                {
                    return layer;
                }
            }
        }

        /// <summary>
        /// Handles the preview key down of the data design view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs" /> instance containing the event data.</param>
        private void DataDesignView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The handler sits on the whole view, so it only acts on keys raised from a
            // ListBoxItem whose content is a SchemaInfo.
            if (sender is DataDesignView
                && e.OriginalSource is ListBoxItem)
            {
                var selectedItem = (e.OriginalSource as ListBoxItem).Content as SchemaInfo;

                if (e.Key == Key.Return
                    && selectedItem != null)
                {
                    // Return is marked handled before the filters run, so it is swallowed even
                    // when no table gets added.
                    e.Handled = true;
                    // Nodes that are already selected, that have the default node type, or a
                    // server's schema nodes (parent nodes) are not added.
                    if (!selectedItem.IsSelected
                        && selectedItem.TreeNodeType != default(NodeType)
                        && selectedItem.TreeNodeType != NodeType.ParentNode)
                    {
                        // Nothing is added when the item's parent is a TABLES node that is already
                        // selected.
                        if (selectedItem.Parent != null
                            && selectedItem.Parent.TreeNodeType == NodeType.TABLES
                            && selectedItem.Parent.IsSelected)
                        {
                            return;
                        }

                        var commandManager = new DashboardCommandManagerInformation();
                        // These flags change before the Datestart and QUERY check, so they are set
                        // even when that check returns.
                        this.ViewModel.JoinEditorOpen = false;
                        this.ViewModel.CanUploadFile = true;
                        if (this.ViewModel.TableSchemaViews.Count > 0)
                        {
                            // Datestart and QUERY nodes are ignored once the canvas holds tables,
                            // but can be added to an empty one.
                            if (selectedItem.TreeNodeType == NodeType.Datestart
                                || selectedItem.TreeNodeType == NodeType.QUERY)
                            {
                                return;
                            }

                            // The horizontal position is 200 times the table count, falling back
                            // to 1 when that exceeds the canvas width; with width 800, three
                            // tables give 600 and five tables give 1.
                            DashboardCommandManagerInformation.SetCommand(new DataTableChangedCommand(
                                this.ViewModel,
                                this.ViewModel.TableSchemaViews.Count,
                                selectedItem,
                                this.ViewModel.TableSchemaViews.Count * 200 > this.TableCanvas.ActualWidth ? 1 : this.ViewModel.TableSchemaViews.Count * 200,
                                5.5,
                                true,
                                false,
                                selectedItem));
                            // SetCommand is static, and the instance created above executes
                            // whichever command was set last.
                            commandManager.Execute();
                            this.ViewModel.UpdateDataSourceFile = true;
                            return;
                        }

                        // With an empty canvas, the first table is placed at x 1.
                        DashboardCommandManagerInformation.SetCommand(new DataTableChangedCommand(
                            this.ViewModel,
                            this.ViewModel.TableSchemaViews.Count,
                            selectedItem,
                            1,
                            5.5,
                            true,
                            false,
                            selectedItem));
                        commandManager.Execute();
                        this.ViewModel.UpdateDataSourceFile = true;
                    }
                }
            }
        }

        /// <summary>
        /// Dispose Method.
        /// </summary>
        /// <param name="disposing">Disposing method parameter.</param>
        private void Dispose(bool disposing)
        {
            // Repeated calls return here, because ViewModel and TableCanvas are already null.
            if (this._disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are removed before ViewModel is nulled, since several of them
                // dereference it.
                this.UnWireEvents();
                this.TableCanvas.MouseDown -= this.TableCanvas_MouseDown;
                this.ViewModel.Dispose();
                this.ViewModel = null;

                if (scrollableCanvas != null)
                {
                    scrollableCanvas.Dispose();
                    scrollableCanvas = null;
                }

                if (this.TableCanvas != null)
                {
                    this.TableCanvas.Dispose();
                }

                // Left null so that disposed canvas code is not reached through this view.
                this.TableCanvas = null;
            }

            // The flag is set whether or not managed parts were released.
            this._disposed = true;
        }
        /// <summary>
        /// Finds the visual child.
        /// </summary>
        /// <typeparam name="TChildItem">The Type of Control Expected.</typeparam>
        /// <param name="obj">The Form Object.</param>
        /// <returns>The Control at the given object.</returns>
        private TChildItem FindVisualChild<TChildItem>(DependencyObject obj) where TChildItem : DependencyObject
        {
            // Depth-first, pre-order search that returns the first match, so a direct child wins
            // over deeper descendants; it returns null when nothing matches.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child is TChildItem)
                {
                    return (TChildItem)child;
                }

                TChildItem childOfChild = this.FindVisualChild<TChildItem>(child);
                if (childOfChild != null)
                {
                    return childOfChild;
                }
            }

            return default(TChildItem);
        }

        /// <summary>
        /// Loaded can fire again each time the control rejoins the visual tree, so this runs on
        /// every load that finds an empty editor in query mode.
        /// </summary>
        private void QueryText_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.IsQueryMode
                && string.IsNullOrEmpty(this.QueryText.Text))
            {
                // Setting and then clearing the text raises two changes even though the editor
                // ends up empty. Through the PropertyChanged binding, GeneratedQuery receives "TempText"
                // and then an empty string. This only happens in query mode when the editor is
                // empty.
                this.QueryText.Text = "TempText";
                this.QueryText.Text = string.Empty;
                // Sets logical focus within the main window's focus scope, then keyboard focus, so
                // typing goes straight into the editor.
                FocusManager.SetFocusedElement((Application.Current.MainWindow as MainWindow), this.QueryText);
                this.QueryText.Focus();
                Keyboard.Focus(this.QueryText);
            }
        }

        private void QueryText_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking clears the stored selection; SelectionChanged stores the new text if the
            // click or drag selects something.
            this.ViewModel.SelectedQuery = string.Empty;
        }

        private void QueryText_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // A null or empty selection is stored as an empty string, so SelectedQuery is never
            // null after this handler runs.
            string selectedText = (string)((sender as EditControl).SelectedText.Clone());
            if (!string.IsNullOrEmpty(selectedText))
            {
                this.ViewModel.SelectedQuery = selectedText;
            }
            else
            {
                this.ViewModel.SelectedQuery = string.Empty;
            }
        }

        /// <summary>
        /// A click on the canvas ends in-place editing in every table's field list. For each table,
        /// it takes the container of the list's current item, finds its first ContentPresenter, and
        /// looks up the named FieldListUserControl in its template. Tables whose current item has
        /// no generated container are skipped.
        /// </summary>
        private void TableCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.scrollableCanvas = sender as ScrollableCanvas;
            if (this.scrollableCanvas != null)
            {
                foreach (TableSchemaView view in this.scrollableCanvas.TableSchemaViews)
                {
                    ListBoxItem lbItem = (ListBoxItem)(view.FieldList.ItemContainerGenerator.ContainerFromItem(view.FieldList.Items.CurrentItem));
                    if (lbItem != null)
                    {
                        ContentPresenter myContentPresenter = this.FindVisualChild<ContentPresenter>(lbItem);
                        TableSchemaList tList = myContentPresenter.ContentTemplate.FindName("FieldListUserControl", myContentPresenter) as TableSchemaList;
                        if (tList != null && tList.EditElement.IsInEditing)
                        {
                            tList.EditElement.IsInEditing = false;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
