/*
 * A tab control that builds its own template in code. The left side holds a side panel. The top
 * holds a header with the tab strip and a user-group bar docked right. A body shows the selected
 * tab's content under a loading overlay. The constructor creates the overlay grid, the combo box
 * and the "Fetching..." text, and binds them to this control's dependency properties. It then
 * assigns the template, whose presenters reach those elements through TemplatedParent bindings.
 * The combo box shows only while UserGroupList is non-null, and a pick in it writes back to
 * SelectedUserGroup.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using DashboardApplication.DesignLayout;
using DashboardApplication.ViewModel;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// The main tab control of the designer: the side panel of dashboards, data sources, widgets
    /// and linked dashboards on the left, the tabs (dashboards, data sources, widget designers)
    /// on the right, with the user or group that previews the dashboard and a loading indicator.
    /// </summary>
    public class DesignerTab : ScrollableTabControl
    {
        public static readonly DependencyProperty SelectedControlProperty = DependencyProperty.Register("SelectedControl", typeof(FrameworkElement), typeof(DesignerTab),
            new PropertyMetadata(null));

        /// <summary>
        /// A null list collapses the combo box and any other value shows it. The callback runs only
        /// when the value changes, so the default null leaves the box collapsed as the constructor
        /// made it.
        /// </summary>
        public static readonly DependencyProperty UserGroupListProperty = DependencyProperty.Register("UserGroupList", typeof(ObservableCollection<ServerInformation>), typeof(DesignerTab),
            new PropertyMetadata(null, (obj, args) => ((DesignerTab)obj).userGroupBox.Visibility = args.NewValue == null ? Visibility.Collapsed : Visibility.Visible));

        public static readonly DependencyProperty SelectedUserGroupProperty = DependencyProperty.Register("SelectedUserGroup", typeof(ServerInformation), typeof(DesignerTab),
            new PropertyMetadata(null));

        public static readonly DependencyProperty LoggedInUserProperty = DependencyProperty.Register("LoggedInUser", typeof(string), typeof(DesignerTab),
            new PropertyMetadata(null));

        /// <summary>
        /// Collapsed by default, so the "Fetching..." text stays hidden until a caller sets
        /// Visible.
        /// </summary>
        public static readonly DependencyProperty FetchingVisibilityProperty = DependencyProperty.Register("FetchingVisibility", typeof(Visibility), typeof(DesignerTab),
            new PropertyMetadata(Visibility.Collapsed));

        private readonly ComboBox userGroupBox;

        public DesignerTab()
        {
            // These properties raise no change notice, so the template's bindings read them once.
            // They are set only here, before the template is assigned, and are never replaced.
            this.ControlsContainer = new AddedControlsContainer();
            this.LoadingIndicator = new LoadingIndicator();
            // The overlay grid starts collapsed. Showing it covers the selected tab's content,
            // because the template stacks it above that content in the same body cell.
            this.LoadingIndicatorLayout = new Grid { Visibility = Visibility.Collapsed };
            this.LoadingIndicatorLayout.Children.Add(this.LoadingIndicator);

            // The user or group whose filters the preview applies, once logged in to a server.
            this.userGroupBox = new ComboBox { DisplayMemberPath = "DisplayName", MinWidth = 150, Visibility = Visibility.Collapsed };
            // Source = this binds to the control itself rather than to the inherited DataContext,
            // so the list comes from UserGroupList whatever the DataContext is.
            this.userGroupBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("UserGroupList") { Source = this });
            // TwoWay: a pick in the box writes SelectedUserGroup, and setting SelectedUserGroup in
            // code selects that item in the box.
            this.userGroupBox.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedUserGroup") { Source = this, Mode = BindingMode.TwoWay });
            var fetching = new TextBlock { Text = "Fetching...", VerticalAlignment = VerticalAlignment.Center };
            // The text follows FetchingVisibility directly, independent of the combo box's own
            // visibility.
            fetching.SetBinding(UIElement.VisibilityProperty, new Binding("FetchingVisibility") { Source = this });
            this.UserGroupBar = new StackPanel { Orientation = Orientation.Horizontal };
            this.UserGroupBar.Children.Add(fetching);
            this.UserGroupBar.Children.Add(this.userGroupBox);

            // Assigned last, once every element the template binds to exists.
            this.Template = CreateTemplate();
        }

        /// <summary>
        /// The side panel of the designer.
        /// </summary>
        public AddedControlsContainer ControlsContainer { get; private set; }

        internal DashboardContainer DashboardContainer
        {
            get { return this.ControlsContainer.DashboardContainer; }
        }

        internal DataSourceContainer DataSourceContainer
        {
            get { return this.ControlsContainer.DataSourceContainer; }
        }

        internal WidgetsContainer WidgetsContainer
        {
            get { return this.ControlsContainer.WidgetContainer; }
        }

        internal LinkedReportContainer LinkedReportContainer
        {
            get { return this.ControlsContainer.LinkedReportsContainer; }
        }

        public Grid LoadingIndicatorLayout { get; private set; }

        public LoadingIndicator LoadingIndicator { get; private set; }

        public StackPanel UserGroupBar { get; private set; }

        /// <summary>
        /// The widget selected on the canvas of the current dashboard or in the filter area.
        /// </summary>
        public FrameworkElement SelectedControl
        {
            get { return (FrameworkElement)GetValue(SelectedControlProperty); }
            set { SetValue(SelectedControlProperty, value); }
        }

        public ObservableCollection<ServerInformation> UserGroupList
        {
            get { return (ObservableCollection<ServerInformation>)GetValue(UserGroupListProperty); }
            set { SetValue(UserGroupListProperty, value); }
        }

        public ServerInformation SelectedUserGroup
        {
            get { return (ServerInformation)GetValue(SelectedUserGroupProperty); }
            set { SetValue(SelectedUserGroupProperty, value); }
        }

        public string LoggedInUser
        {
            get { return (string)GetValue(LoggedInUserProperty); }
            set { SetValue(LoggedInUserProperty, value); }
        }

        public Visibility FetchingVisibility
        {
            get { return (Visibility)GetValue(FetchingVisibilityProperty); }
            set { SetValue(FetchingVisibilityProperty, value); }
        }

        /// <summary>
        /// Content type of the tab that was selected before the current one.
        /// </summary>
        public string PreviousTabItem { get; set; }

        /// <summary>
        /// Index of the tab among the items, -1 when it is not there.
        /// </summary>
        public int GetTabIndex(DesignerTabItem tabItem)
        {
            // Gives -1 for null, matching what IndexOf gives for a tab not among the items, such
            // as one already closed.
            return tabItem == null ? -1 : this.Items.IndexOf(tabItem);
        }

        private static ControlTemplate CreateTemplate()
        {
            // The root DockPanel docks the side panel left first, so it spans the full height. The
            // header then docks top over only the remaining width, and the last child, the body,
            // fills what is left.
            var root = new FrameworkElementFactory(typeof(DockPanel));
            var sidePanel = new FrameworkElementFactory(typeof(ContentPresenter));
            sidePanel.SetValue(DockPanel.DockProperty, Dock.Left);
            sidePanel.SetBinding(ContentPresenter.ContentProperty, new Binding("ControlsContainer") { RelativeSource = RelativeSource.TemplatedParent });
            root.AppendChild(sidePanel);

            var header = new FrameworkElementFactory(typeof(DockPanel));
            header.SetValue(DockPanel.DockProperty, Dock.Top);
            var userGroups = new FrameworkElementFactory(typeof(ContentPresenter));
            userGroups.SetValue(DockPanel.DockProperty, Dock.Right);
            // Inside the header the user-group bar docks right and the tab strip takes the
            // remaining width.
            userGroups.SetBinding(ContentPresenter.ContentProperty, new Binding("UserGroupBar") { RelativeSource = RelativeSource.TemplatedParent });
            header.AppendChild(userGroups);
            var tabs = new FrameworkElementFactory(typeof(TabPanel));
            // IsItemsHost makes this TabPanel lay out the control's tab items, so the headers
            // appear in the strip.
            tabs.SetValue(Panel.IsItemsHostProperty, true);
            header.AppendChild(tabs);
            root.AppendChild(header);

            var body = new FrameworkElementFactory(typeof(Grid));
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            // ContentSource "SelectedContent" makes the presenter show the selected tab's content
            // with its template and selector.
            content.SetValue(ContentPresenter.ContentSourceProperty, "SelectedContent");
            body.AppendChild(content);
            var loading = new FrameworkElementFactory(typeof(ContentPresenter));
            // Appended after the content presenter in the same grid cell, so the loading overlay
            // draws on top of it.
            loading.SetBinding(ContentPresenter.ContentProperty, new Binding("LoadingIndicatorLayout") { RelativeSource = RelativeSource.TemplatedParent });
            body.AppendChild(loading);
            root.AppendChild(body);

            // The target type is DesignerTab, matching the control whose properties the
            // TemplatedParent bindings read.
            return new ControlTemplate(typeof(DesignerTab)) { VisualTree = root };
        }
    }
}
