/*
 * A WPF tab item that hosts a dashboard's design panel or other content under a custom
 * TabHeaderAdvanced header, which shows a title, a dirty-marker star and a close button. The
 * constructor builds that header, wires its close click and right-click, and binds the title and
 * star through the two multi-value converters at the end of the file. Property-changed callbacks
 * push ContentType and CloseButtonVisibility into the header, and setting Dashboard swaps Content
 * for its DesignPanel. Clicking close raises TabItemClosing and removes the tab from its parent
 * TabControl only for some content types. Dispose undoes the header wiring.
 */
using DashboardApplication.Localization;
using DashboardApplication.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;
using DashboardApplication.Helpers;
using Syncfusion.DashboardDesigner;
using DashboardApplication.UserControls;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// Class Tab Item Advanced which having its header template.
    /// </summary>
    /// <seealso cref="System.Windows.Controls.TabItem"/>
    public class TabItemAdv : TabItem, IDisposable
    {
        #region DependencyProperty
        /// <summary>
        /// The new visibility is copied straight onto the header's close button; if Header is not a
        /// TabHeaderAdvanced the value is stored but nothing on screen changes.
        /// </summary>
        internal static readonly DependencyProperty CloseButtonVisibilityProperty = DependencyProperty.Register("CloseButtonVisibility", typeof(Visibility), typeof(TabItemAdv), new PropertyMetadata(Visibility.Visible, (obj, args) =>
{
    var mTabItem = obj as TabItemAdv;

    if (mTabItem != null && mTabItem.Header is TabHeaderAdvanced)
    {
        (mTabItem.Header as TabHeaderAdvanced).CloseButton.Visibility = (Visibility)args.NewValue;
    }
}));

        /// <summary>
        /// Using a DependencyProperty as the backing store for Dashboard.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty DashboardProperty =
            DependencyProperty.Register("Dashboard", typeof(DashboardReport), typeof(TabItemAdv), new PropertyMetadata(null, (obj, e) =>
            {
                var mTabItem = obj as TabItemAdv;
                if (mTabItem != null)
                {
                    var dashboard = e.NewValue as DashboardReport;
                    if (dashboard != null)
                    {
                        // Content is replaced only for a non-null dashboard, so setting Dashboard
                        // back to null leaves the previous design panel as Content.
                        mTabItem.Content = dashboard.DesignPanel;
                    }
                }
            }));

        /// <summary>
        /// Using a DependencyProperty as the backing store for Title.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(TabItemAdv), new PropertyMetadata(string.Empty));


        /// <summary>
        /// Using a DependencyProperty as the backing store for ParentDashboard.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty ParentDashboardNameProperty =
            DependencyProperty.Register("ParentDashboardName", typeof(string), typeof(TabItemAdv), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Using a DependencyProperty as the backing store for ContentType.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty ContentTypeProperty =
            DependencyProperty.Register("ContentType", typeof(TabContentType), typeof(TabItemAdv), new PropertyMetadata(TabContentType.Dashboard, (obj, args) =>
            {
                var mTabItem = obj as TabItemAdv;

                if (mTabItem != null && mTabItem.Header is TabHeaderAdvanced)
                {
                    (mTabItem.Header as TabHeaderAdvanced).ContentType = (TabContentType)args.NewValue;
                    // DataSource tabs get a collapsed close button; any other type gets Visible
                    // plus a fresh context menu whose items route through the ScrollableTabControl
                    // close commands. A callback runs only when the value changes, so a tab whose
                    // ContentType stays at the default Dashboard gets no menu from this code.
                    mTabItem.CloseButtonVisibility = (TabContentType)args.NewValue == TabContentType.DataSource ? Visibility.Collapsed : Visibility.Visible;
                    if ((TabContentType)args.NewValue != TabContentType.DataSource)
                    {
                        var contextMenu = new ContextMenu();
                        contextMenu.Items.Add(new MenuItem
                        {
                            Header = ResourceWrapper.CloseButton,
                            Command = ScrollableTabControl.TabControlCommands.CloseTab
                        });
                        contextMenu.Items.Add(new MenuItem { Header = ResourceWrapper.DesignerTabContextMenuCloseAll, Command = ScrollableTabControl.TabControlCommands.CloseAllTab });
                        contextMenu.Items.Add(new MenuItem { Header = ResourceWrapper.DesignerTabContextMenuCloseAllButThis, Command = ScrollableTabControl.TabControlCommands.CloseAllButThisTab });
                        (mTabItem.Header as TabHeaderAdvanced).ContextMenu = contextMenu;
                    }
                }
            }));

        /// <summary>
        /// Feeds the third input of the star binding; it only matters while ContentType is
        /// DataSource.
        /// </summary>
        public static readonly DependencyProperty IsDataSourceDirtyProperty =
            DependencyProperty.Register("IsDataSourceDirty", typeof(bool), typeof(TabItemAdv), new PropertyMetadata(false));

        #endregion

        #region Private Fields
        /// <summary>
        /// To check whether object disposed or not
        /// </summary>
        private bool _disposed;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TabItemAdv"/> class.
        /// </summary>
        public TabItemAdv()
        {

            // On a fresh instance ContentType still holds its metadata default, Dashboard; later
            // changes reach the header through the ContentType callback rather than this
            // initializer.
            var mTabHeader = new TabHeaderAdvanced { ContentType = ContentType };
            // Unhooked again in Dispose, which also drops the header.
            mTabHeader.CloseButton.Click += CloseButton_Click;
            Header = mTabHeader;
            // A right-click first selects the tab, so the header's context menu opens with this
            // tab already selected.
            mTabHeader.PreviewMouseRightButtonDown += TabHeaderAdv_PreviewMouseRightButtonDown;
            if (ContentType == TabContentType.DataSource)
            {
                CloseButtonVisibility = Visibility.Collapsed;
            }
            if (((TabHeaderAdvanced)Header).TabTitleLabel != null)
            {
                // The title shows Dashboard.DashboardName when it is non-empty and falls back to
                // Title otherwise. For example, Title "Sales" with no dashboard gives "Sales", and
                // a dashboard named "Q1" gives "Q1".
                var multiBinding = new MultiBinding() { Converter = new TabItemTitleConverter() };
                multiBinding.Bindings.Add(new Binding("Title") { Source = this });
                multiBinding.Bindings.Add(new Binding("Dashboard.DashboardName") { Source = this });
                ((TabHeaderAdvanced) Header).TabTitleLabel.SetBinding(TextBlock.TextProperty, multiBinding);
            }
            if (((TabHeaderAdvanced)Header).StarText != null)
            {
                // The star becomes visible for a Dashboard tab when Dashboard.IsDirty is true, and
                // for a DataSource tab when IsDataSourceDirty is true; Control tabs never show it.
                var starTextVisibilityBinding = new MultiBinding() { Converter = new StarVisibilityConverter() };
                starTextVisibilityBinding.Bindings.Add(new Binding("ContentType") { Source = this });
                starTextVisibilityBinding.Bindings.Add(new Binding("Dashboard.IsDirty") { Source = this });
                starTextVisibilityBinding.Bindings.Add(new Binding("IsDataSourceDirty") { Source = this });
                ((TabHeaderAdvanced) Header).StarText.SetBinding(UIElement.VisibilityProperty, starTextVisibilityBinding);
            }
        }

        private void TabHeaderAdv_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            IsSelected = true;
        }
        #endregion
        #region Property

        /// <summary>
        /// Gets or sets the parent dashboard.
        /// </summary>
        /// <value>The parent dashboard.</value>
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        public string ParentDashboardName
        {
            get { return (string)GetValue(ParentDashboardNameProperty); }
            set { SetValue(ParentDashboardNameProperty, value); }
        }

        public TabContentType ContentType
        {
            get { return (TabContentType)GetValue(ContentTypeProperty); }
            set { SetValue(ContentTypeProperty, value); }
        }

        public bool IsDataSourceDirty
        {
            get { return (bool)GetValue(IsDataSourceDirtyProperty); }
            set { SetValue(IsDataSourceDirtyProperty, value); }
        }

        /// <summary>
        /// Its callback and the selection and mouse overrides below all copy this value into the
        /// header's close button.
        /// </summary>
        internal Visibility CloseButtonVisibility
        {
            get { return (Visibility)GetValue(CloseButtonVisibilityProperty); }
            set { SetValue(CloseButtonVisibilityProperty, value); }
        }


        /// <summary>
        /// Gets or sets the dashboard.
        /// </summary>
        /// <value>The dashboard.</value>
        public DashboardReport Dashboard
        {
            get { return (DashboardReport)GetValue(DashboardProperty); }
            set { SetValue(DashboardProperty, value); }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        #endregion
        #region States

        /// <summary>
        /// Checked only for DataSource tabs in CloseButton_Click; without it the close button never
        /// removes such a tab.
        /// </summary>
        internal bool EnableClose { get; set; }

        #endregion
        #region Events

        public event EventHandler<EventArgs> TabItemClosed;
        /// <summary>
        /// Raised after the tab has been removed from its parent's Items.
        /// </summary>
        public void OnTabItemClosed()
        {
            if (TabItemClosed != null)
                TabItemClosed(this, new EventArgs());

        }

        public event EventHandler<EventArgs> TabItemClosing;
        /// <summary>
        /// Raised before any removal, for every content type, whenever the parent is a TabControl.
        /// </summary>
        public void OnTabItemClosing()
        {
            if (TabItemClosing != null)
                TabItemClosing(this, new EventArgs());
        }

        /// <summary>
        /// If Parent is not a TabControl, nothing happens, not even TabItemClosing.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            if (Parent is TabControl)
            {
                OnTabItemClosing();

                // A DataSource tab with EnableClose false, or a Dashboard tab, raises
                // TabItemClosing but is left in place by this method.
                if (EnableClose && ContentType == TabContentType.DataSource)//This condition for Data Source Tab
                {
                    (Parent as TabControl).Items.Remove(this);
                    OnTabItemClosed();
                }
                else if (ContentType == TabContentType.Control)
                {   
                    (Parent as TabControl).Items.Remove(this);
                    OnTabItemClosed();
                }
            }
        }

        /// <summary>
        /// Called before the <see cref="E:System.Windows.Controls.TabItem.IsSelected" /> property value changes.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnSelected(RoutedEventArgs e)
        {
            // Re-applies CloseButtonVisibility whenever the tab is selected, so the header button
            // matches the property.
            base.OnSelected(e);
            if (Header is TabHeaderAdvanced)
                ((TabHeaderAdvanced)Header).CloseButton.Visibility = CloseButtonVisibility;
        }

        /// <summary>
        /// Unselecting re-applies the same value; the button's visibility does not depend on
        /// selection here.
        /// </summary>
        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            if (Header is TabHeaderAdvanced)
                ((TabHeaderAdvanced)Header).CloseButton.Visibility = CloseButtonVisibility;
        }

        /// <summary>
        /// Hovering re-applies the stored visibility to the header button.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (Header is TabHeaderAdvanced)
                ((TabHeaderAdvanced)Header).CloseButton.Visibility = CloseButtonVisibility;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Runs only when the tab is not selected and has a header; Header is cast directly,
            // not type-tested as in the other overrides.
            if (!IsSelected && Header != null)
                ((TabHeaderAdvanced)Header).CloseButton.Visibility = CloseButtonVisibility;
        }

        /// <summary>
        /// After the managed cleanup, finalization is suppressed and a full garbage collection is
        /// forced on every call.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.Collect();
        }

        private void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing.
            if (_disposed) return;
            if (disposing)
            {
                // free managed resources
                if (ContentType == TabContentType.Control)
                {
                    // Only Control tabs dispose their content, and only when it is a
                    // ControlDesigner; other content is left to its owner.
                    var control = Content as ControlDesigner;
                    if (control != null)
                    {
                        control.Dispose();
                        control = null;
                    }
                }
                if (Header is TabHeaderAdvanced)
                {
                    // Clearing these bindings releases the header elements' links to this item and
                    // its Dashboard before the header is dropped.
                    BindingOperations.ClearBinding((Header as TabHeaderAdvanced).TabTitleLabel, TextBlock.TextProperty);
                    BindingOperations.ClearBinding((Header as TabHeaderAdvanced).StarText, UIElement.VisibilityProperty);
                    (Header as TabHeaderAdvanced).CloseButton.Click -= CloseButton_Click;
                    Header = null;
                }
                // Clears closed subscribers so none are invoked after disposal.
                TabItemClosed = null;
            }
            _disposed = true;
        }

        #endregion


    }

    /// <summary>
    /// Expects the values in binding order, [Title, DashboardName], and prefers index 1.
    /// </summary>
    public class TabItemTitleConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other number of values yields null.
            if (values.Count() == 2)
            {
                // An unresolved path such as Dashboard.DashboardName with no Dashboard arrives as
                // UnsetValue and is skipped here.
                if (values[1] != DependencyProperty.UnsetValue && !string.IsNullOrEmpty(System.Convert.ToString(values[1], System.Globalization.CultureInfo.InvariantCulture)))
                {
                    return System.Convert.ToString(values[1], System.Globalization.CultureInfo.InvariantCulture);
                }
                if (values[0] != DependencyProperty.UnsetValue && !string.IsNullOrEmpty(System.Convert.ToString(values[0], System.Globalization.CultureInfo.InvariantCulture)))
                {
                    return System.Convert.ToString(values[0], System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; nothing is written back to the sources.
            return null;
        }
    }

    /// <summary>
    /// Expects the values in binding order, [ContentType, Dashboard.IsDirty, IsDataSourceDirty].
    /// </summary>
    public class StarVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Count() == 3)
            {
                // Each UnsetValue test comes before its cast, so a missing Dashboard does not
                // break the cast. Example: DataSource, UnsetValue, true fails this test at
                // values[1] and passes the next, giving Visible.
                if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && (TabContentType)values[0] == TabContentType.Dashboard && (bool)values[1])
                {
                    return Visibility.Visible;
                }
                if (values[0] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue && (TabContentType)values[0] == TabContentType.DataSource && (bool)values[2])
                {
                    return Visibility.Visible;
                }
            }
            // Any other mix of values, or a count other than three, hides the star.
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; no values are produced for the sources.
            return null;
        }
    }
}
