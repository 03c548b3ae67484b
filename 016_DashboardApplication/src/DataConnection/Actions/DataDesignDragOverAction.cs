/*
 * Shows drop-position adorners on the data design view while a schema item is dragged over it. A
 * drag carrying a DragAndDroppedControls of type ColumnList or ListItems clears the adorners
 * instead. Otherwise adorners are added at the pointer, but only outside a CalculatedFieldWindow
 * and only while SelectedSchemaInfo is set.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignLayout;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.DataConnection.Actions
{
    /// <summary>
    /// Present the DataDesignDragOverAction.
    /// </summary>
    public class DataDesignDragOverAction : TargetedTriggerAction<DataDesignView>
    {
        /// <summary>
        /// To select the SchemaInfo.
        /// </summary>
        public static readonly DependencyProperty SelectedSchemaInfoProperty =
          DependencyProperty.Register("SelectedSchemaInfo", typeof(SchemaInfo), typeof(DataDesignDragOverAction), new PropertyMetadata());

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

        protected override void Invoke(object parameter)
        {
            // Any parameter other than DragEventArgs does nothing.
            var eve = parameter as System.Windows.DragEventArgs;
            if (eve != null)
            {
                var droppedControl = eve.Data.GetData(typeof(DragAndDroppedControls)) as DragAndDroppedControls;
                if (droppedControl != null)
                {
                    if (droppedControl.ControlType == "ColumnList" || droppedControl.ControlType == "ListItems")
                    {
                        Target.RemoveAdorners();
                        return;
                    }
                }
                // Hit-tests at the pointer and looks for a CalculatedFieldWindow among the hit
                // element's ancestors.
                if (ResizingAdorner.FindParent<CalculatedFieldWindow>(System.Windows.Media.VisualTreeHelper.HitTest(Target, eve.GetPosition(Target)).VisualHit) == null && eve != null && SelectedSchemaInfo != null)
                {
                    // Adorners are drawn when DragSource is not a ListBox, or when it is a
                    // DashboardTreeView.
                    if (!(eve.Data.GetData("DragSource") is ListBox) || eve.Data.GetData("DragSource") is DashboardTreeView)
                    {
                        Target.AddAdorners(eve.GetPosition(Target), SelectedSchemaInfo);
                    }
                }
            }
        }
    }
}
