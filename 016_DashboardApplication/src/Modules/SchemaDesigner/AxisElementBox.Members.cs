using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Modules.SchemaDesigner
{
    /// <summary>
    /// The state of an axis element box: the widget it feeds, the list of its fields, where a
    /// dragged field lands, and the alerts it shows for fields a widget's axis does not take.
    /// </summary>
    public partial class AxisElementBox : UserControl
    {
        /// <summary>The widget whose fields the box edits.</summary>
        public static readonly DependencyProperty ControlNameProperty = DependencyProperty.Register("ControlName", typeof(FrameworkElement), typeof(AxisElementBox), new PropertyMetadata(null));

        private readonly DashboardCommandManagerInformation command = new DashboardCommandManagerInformation();
        private bool isAdd;
        private bool hasDropIndex;
        private int dropIndex;
        private int previousDropIndex;
        private Point dragStartPoint;

        public AxisElementBox()
        {
            this.InitializeComponent();
            this.SchemaInfos = new ObservableCollection<SchemaInfo>();
            this.ListBoxAxisElements.ItemsSource = this.SchemaInfos;
            this.ListBoxAxisElements.PreviewMouseMove += new MouseEventHandler(this.ListBoxAxisElements_PreviewMouseMove);
            this.ListBoxAxisElements.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.ListBoxAxisElements_PreviewMouseLeftButtonDown);
            this.ListBoxAxisElements.Drop += new DragEventHandler(this.ListBox_Drop);
            this.ListBoxAxisElements.PreviewDragOver += this.ListBoxAxisElements_PreviewDragOver;
            this.DrawDottedRectangle();
        }

        public FrameworkElement ControlName
        {
            get { return (FrameworkElement)this.GetValue(ControlNameProperty); }
            set { this.SetValue(ControlNameProperty, value); }
        }

        /// <summary>The widget selected in the designer.</summary>
        private FrameworkElement selectedControl
        {
            get { return (Application.Current.MainWindow as MainWindow).DashboardDesigner.SelectedControl; }
        }

        /// <summary>Charts and proportion charts drill through their row fields.</summary>
        private bool enableDrill
        {
            get { return this.ControlType == RelationalControlType.Chart || this.ControlType == RelationalControlType.ProportionChart; }
        }

        /// <summary>The placeholder of a field being dragged within the box.</summary>
        private SchemaInfo draggedSchema
        {
            get { return this.SchemaInfos.FirstOrDefault(i => i.UniqueColumnName == "BlueDottedSchema"); }
        }

        /// <summary>The index of the field under the mouse while a field is dragged over the box.</summary>
        private int Position { get; set; }

        /// <summary>The dotted frame shows where fields go while the box holds none.</summary>
        private void DrawDottedRectangle()
        {
            this.DottedRectangle.Visibility = this.SchemaInfos == null || this.SchemaInfos.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void AxisElementBox_ReportChanged(object sender, EventArgs e)
        {
            this.RefreshAxisElement(this.CurrentDashboardReprt);
        }

        private void ListBoxAxisElements_PreviewDragOver(object sender, DragEventArgs e)
        {
            var schemaInfo = GetDataFromListBox(this.ListBoxAxisElements, e.GetPosition(this.ListBoxAxisElements)) as SchemaInfo;
            this.Position = schemaInfo != null ? this.SchemaInfos.IndexOf(schemaInfo) : -1;
        }

        private void ListBoxAxisElements_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.dragStartPoint = e.GetPosition(this.ListBoxAxisElements);
        }

        /// <summary>
        /// Dragging a field of the box carries it, with the box's list as its source, to another
        /// place or another box.
        /// </summary>
        private void ListBoxAxisElements_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Vector moved = e.GetPosition(this.ListBoxAxisElements) - this.dragStartPoint;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            var schemaInfo = GetDataFromListBox(this.ListBoxAxisElements, this.dragStartPoint) as SchemaInfo;
            if (schemaInfo != null)
            {
                var data = new DataObject(typeof(SchemaInfo), schemaInfo);
                data.SetData("DragSource", this.ListBoxAxisElements);
                DragDrop.DoDragDrop(this.ListBoxAxisElements, data, DragDropEffects.Move);
            }
        }

        private static void ShowAlert(string message)
        {
            AlertBox.Show(message, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
        }

        /// <summary>Map and tree map rows take no measures.</summary>
        private void DisplayMapMessage()
        {
            ShowAlert(ResourceWrapper.AxisElementBoxMeasureAlertMessage);
        }

        /// <summary>A card's group or color takes no measures.</summary>
        private void DisplayCardColorMessage()
        {
            ShowAlert(ResourceWrapper.AxisElementBoxMeasureAlertMessage);
        }

        /// <summary>Map rows take no date attributes.</summary>
        private void DisplayMapDateAttributeMessage()
        {
            ShowAlert(ResourceWrapper.AxisElementBoxDateAlertMessage);
        }

        /// <summary>Tree map rows take no measures.</summary>
        private void DisplayTreeMapMessage()
        {
            ShowAlert(ResourceWrapper.AxisElementBoxMeasureAlertMessage);
        }

        /// <summary>Bubble map and tree map rows and columns take no measures.</summary>
        private void TreeMapMessage()
        {
            ShowAlert(ResourceWrapper.AxisElementBoxMeasureAlertMessage);
        }

        /// <summary>A range navigator's value takes no category or time attributes.</summary>
        private void DisplayValueMessageForRangeNavigator()
        {
            ShowAlert(ResourceWrapper.AxisElementBoxDimensionAlertMessage);
        }

        /// <summary>A chart's rows and columns take no measures.</summary>
        private void AttributeMessage()
        {
            ShowAlert(ResourceWrapper.AxisElementBoxMeasureAlertMessage);
        }

        /// <summary>A filter's column with a custom date format takes no second field.</summary>
        private void ColumnElementMessage()
        {
            ShowAlert(ResourceWrapper.CustomDateFormatAlertBoxDisplayMsg);
        }

        /// <summary>A second row field needs the drill down of the chart.</summary>
        private void RowElementMessage()
        {
            ShowAlert(ResourceWrapper.EnableMultipleLevelDrill);
        }
    }
}
