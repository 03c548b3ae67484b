using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using DashboardApplication.CustomControls;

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
            this.AddedDashboardList.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("DashboardCollection") { Source = this });
            this.AddedDashboardList.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedDashboard") { Source = this, Mode = BindingMode.TwoWay });
            this.AddedDashboardList.KeyDown += this.AddedDashboardList_KeyDown;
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

        private void AddedDashboardList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && !string.IsNullOrEmpty(this.SelectedDashboard))
            {
                this.OnDashboardSelected(this.SelectedDashboard);
            }
        }

        /// <summary>
        /// Ends the inline rename of a dashboard: a new name, unless empty or unchanged, renames
        /// the dashboard of the selected entry.
        /// </summary>
        internal void editBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var editBox = sender as EditableTextItem;
            if (editBox == null)
            {
                return;
            }

            editBox.LostFocus -= this.editBox_LostFocus;
            editBox.IsInEditing = false;
            var newName = editBox.Text != null ? editBox.Text.Trim() : string.Empty;
            var mainWindow = Application.Current.MainWindow as MainWindow;
            var designer = mainWindow != null ? mainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport != null && i.CurrentDashboardReport.DashboardDisplayName == this.SelectedDashboard) : null;
            if (designer == null || string.IsNullOrEmpty(newName) || newName == this.SelectedDashboard)
            {
                editBox.Text = this.SelectedDashboard;
                return;
            }

            this.CurrentDashboardName = this.SelectedDashboard;
            mainWindow.DashboardDesigner.UpdateDashboardName(newName, designer);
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
