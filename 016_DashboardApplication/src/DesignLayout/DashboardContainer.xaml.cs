using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace DashboardApplication.DesignLayout
{
    /// <summary>
    /// The side panel that lists the dashboards of the open package. A double-click opens the
    /// dashboard's tab; add, edit, copy and delete run the main window's dashboard commands.
    /// </summary>
    public partial class DashboardContainer : UserControl
    {
        public static readonly DependencyProperty DashboardCollectionProperty = DependencyProperty.Register("DashboardCollection", typeof(List<string>), typeof(DashboardContainer),
            new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedDashboardProperty = DependencyProperty.Register("SelectedDashboard", typeof(string), typeof(DashboardContainer),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty CurrentDashboardNameProperty = DependencyProperty.Register("CurrentDashboardName", typeof(string), typeof(DashboardContainer),
            new PropertyMetadata(string.Empty));

        public DashboardContainer()
        {
            InitializeComponent();
            this.DashboardCollection = new List<string>();
            // The collection is a plain list: callers set it to null and back to show a change.
            this.DashboardList.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("DashboardCollection") { Source = this });
            this.DashboardList.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedDashboard") { Source = this, Mode = BindingMode.TwoWay });
            this.DashboardList.KeyDown += this.DashboardList_KeyDown;
        }

        internal delegate void DashboardSelectionEventHandler(object sender, DashboardSelectedEventArgs e);

        /// <summary>
        /// Raised when a dashboard of the list is opened.
        /// </summary>
        internal event DashboardSelectionEventHandler DashboardSelected;

        /// <summary>
        /// Display names of the dashboards in the package, in their order.
        /// </summary>
        public List<string> DashboardCollection
        {
            get { return (List<string>)GetValue(DashboardCollectionProperty); }
            set { SetValue(DashboardCollectionProperty, value); }
        }

        /// <summary>
        /// Display name of the dashboard selected in the list.
        /// </summary>
        public string SelectedDashboard
        {
            get { return (string)GetValue(SelectedDashboardProperty); }
            set { SetValue(SelectedDashboardProperty, value); }
        }

        /// <summary>
        /// Name of the dashboard being renamed.
        /// </summary>
        public string CurrentDashboardName
        {
            get { return (string)GetValue(CurrentDashboardNameProperty); }
            set { SetValue(CurrentDashboardNameProperty, value); }
        }

        private void Dashboard_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = sender as ListBoxItem;
            if (item != null)
            {
                this.OnDashboardSelected(Convert.ToString(item.Content, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        private void DashboardList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && !string.IsNullOrEmpty(this.SelectedDashboard))
            {
                this.OnDashboardSelected(this.SelectedDashboard);
            }
        }

        private void OnDashboardSelected(string dashboardName)
        {
            this.SelectedDashboard = dashboardName;
            if (this.DashboardSelected != null)
            {
                this.DashboardSelected(this, new DashboardSelectedEventArgs { SelectedDashboard = dashboardName });
            }
        }

        /// <summary>
        /// Names the dashboard that was opened from the list.
        /// </summary>
        internal class DashboardSelectedEventArgs : EventArgs
        {
            public string SelectedDashboard { get; set; }
        }
    }
}
