using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// A tab of the designer: a dashboard canvas, a data source's data design or a widget's
    /// designer. It keeps the header, dirty mark and close event of <see cref="TabItemAdv"/>.
    /// </summary>
    public class DesignerTabItem : TabItemAdv
    {
        public static new readonly DependencyProperty ContentTypeProperty = DependencyProperty.Register("ContentType", typeof(DesignerTabItemType), typeof(DesignerTabItem),
            new PropertyMetadata(DesignerTabItemType.DashboardDesigner, (obj, args) =>
            {
                // The header and close button of the tab follow the kind of content.
                var tabItem = (TabItemAdv)obj;
                switch ((DesignerTabItemType)args.NewValue)
                {
                    case DesignerTabItemType.DataSource:
                        tabItem.ContentType = TabContentType.DataSource;
                        break;
                    case DesignerTabItemType.DashboardDesigner:
                        tabItem.ContentType = TabContentType.Dashboard;
                        break;
                    default:
                        tabItem.ContentType = TabContentType.Control;
                        break;
                }
            }));

        public static readonly DependencyProperty ControlContentTypeProperty = DependencyProperty.Register("ControlContentType", typeof(string), typeof(DesignerTabItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty SubControlContentTypeProperty = DependencyProperty.Register("SubControlContentType", typeof(string), typeof(DesignerTabItem),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// Raised when a data source tab is left, so that its designer may allow the change.
        /// </summary>
        public event EventHandler DataDesignTabChanged;

        public new DesignerTabItemType ContentType
        {
            get { return (DesignerTabItemType)GetValue(ContentTypeProperty); }
            set { SetValue(ContentTypeProperty, value); }
        }

        /// <summary>
        /// Control type of the widget that the tab designs.
        /// </summary>
        public string ControlContentType
        {
            get { return (string)GetValue(ControlContentTypeProperty); }
            set { SetValue(ControlContentTypeProperty, value); }
        }

        /// <summary>
        /// Sub type of the widget that the tab designs, such as the chart type.
        /// </summary>
        public string SubControlContentType
        {
            get { return (string)GetValue(SubControlContentTypeProperty); }
            set { SetValue(SubControlContentTypeProperty, value); }
        }

        /// <summary>
        /// Header as text.
        /// </summary>
        public string HeaderText
        {
            get { return Convert.ToString(this.Header, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Set when the dashboard of the tab must be refreshed the next time it is shown.
        /// </summary>
        public bool isNeedRefresh { get; set; }

        /// <summary>
        /// Set when the data source tab may be left.
        /// </summary>
        public bool EnableTabChange { get; set; }

        /// <summary>
        /// The designer tab control that holds this tab.
        /// </summary>
        public DesignerTab ParentTabControl
        {
            get { return ItemsControl.ItemsControlFromItemContainer(this) as DesignerTab ?? this.Parent as DesignerTab; }
        }

        /// <summary>
        /// Removes the tab from its tab control and raises <see cref="TabItemAdv.TabItemClosed"/>.
        /// </summary>
        public void Close()
        {
            var tabControl = ItemsControl.ItemsControlFromItemContainer(this) ?? this.Parent as ItemsControl;
            this.OnTabItemClosing();
            if (tabControl != null)
            {
                tabControl.Items.Remove(this);
            }

            this.OnTabItemClosed();
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            if (this.ContentType == DesignerTabItemType.DataSource && this.DataDesignTabChanged != null)
            {
                this.DataDesignTabChanged(this, EventArgs.Empty);
            }
        }
    }
}
