/*
 * Opens a context menu of the current grid report's columns next to the clicked button and, when
 * an item is picked, appends a {{:header}} placeholder for that column to the row's URL link. The
 * column list depends on the report: calculations and rows for a pivot grid, the elements of every
 * custom widget group for a custom widget, and columns plus rows otherwise. Each item's header is
 * a formatted column caption, and its Tag holds the GridColumnUrlDetails bound to the clicked
 * button, which menu_Click edits.
 */
using DashboardApplication.Views.GridCustomization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base;

namespace DashboardApplication.ChildWindows.Actions
{
    internal class GridUrlLinkAction : TargetedTriggerAction<GridColumnUrlSettings>
    {

        /// <summary>
        /// Kept as a member so menu_Click can close the menu that Invoke opened; each Invoke
        /// replaces it.
        /// </summary>
        private ContextMenu contextMenu { get; set; }

        protected override void Invoke(object parameter)
        {
            contextMenu = new ContextMenu();
            var columns = new List<SchemaInfo>();
            var dataCollectionInformation = Target.ViewModel.GridReport;
            // A report counts as a pivot grid when its ReportName contains "PivotGrid"; with no
            // report the column list stays empty and the menu opens with no items.
            if (dataCollectionInformation != null && dataCollectionInformation.ReportName.Contains("PivotGrid"))
                columns.AddRange(dataCollectionInformation.Calculations.Concat(dataCollectionInformation.RowElements));
            else if (dataCollectionInformation != null && dataCollectionInformation.IsCustomWidget)
            {
                foreach (CustomWidgetElements item in dataCollectionInformation.CustomWidgetElements)
                {
                    columns.AddRange(item.CustomElements);
                }
            }
            else if (dataCollectionInformation != null)
                columns.AddRange(dataCollectionInformation.ColumnElements.Concat(dataCollectionInformation.RowElements));
            var parameters = parameter as RoutedEventArgs;
            var gridColumnDetails = new GridColumnUrlDetails();
            // The row details come from the clicked button's DataContext; if the event did not
            // come from such a button, an empty GridColumnUrlDetails is used instead.
            if (parameters != null && parameters.OriginalSource != null && parameters.OriginalSource is Button && ((Button)parameters.OriginalSource).DataContext is GridColumnUrlDetails)
            {
                gridColumnDetails = ((Button)parameters.OriginalSource).DataContext as GridColumnUrlDetails;
            }
            foreach (var column in columns)
            {
                // Looks the column up again by unique name, so when two entries share a name the
                // first one's formatting is used for both.
                var val = columns.FirstOrDefault(i => (i.UniqueColumnName == column.UniqueColumnName));
                string result = string.Empty;
                // Date columns show their date format before the caption in parentheses; a
                // non-aggregated measure captioned Sales shows its summary type name followed by
                // (Sales), and an aggregated expression measure shows AGG(Sales).
                if (val != null && val.DataType == "datetime" || val.DataType == "DateTime")
                {
                    result = val.DateTimeFormat.ToString() + "(" + val.Caption + ")";
                }
                else if (val != null && ((val.ColumnType == FieldType.Measure || val.ColumnType == FieldType.CaculatedMeasure) && !val.IsAggregation))
                {
                    result = val.SummaryType.ToString() + "(" + val.Caption + ")";
                }
                else if (val != null && val.ColumnType == FieldType.CaculatedMeasure && val.IsAggregation && val.IsExpression)
                {
                    result = "AGG(" + val.Caption + ")";
                }
                else
                {
                    result = column.Caption;
                }
                // Every item gets the same details object as its Tag, so whichever item is chosen
                // edits the link of the clicked row.
                var item = new MenuItem() { Header = result, Tag = gridColumnDetails };
                item.Click += new System.Windows.RoutedEventHandler(menu_Click);
                contextMenu.Items.Add(item);
            }
            // The menu opens at once to the left of the clicked element; without a routed event it
            // has no placement target.
            contextMenu.PlacementTarget = parameters != null ? parameters.OriginalSource as UIElement : null;
            contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Left;
            contextMenu.HorizontalOffset = 1;
            contextMenu.IsOpen = true;
        }

        private void menu_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var item = (MenuItem)sender;
            contextMenu.IsOpen = false;
            var gridlink = item.Tag as GridColumnUrlDetails;
            string header = item.Header.ToString();
            if (gridlink.UrlLink == null)
                gridlink.UrlLink = "{{:" + header + "}}";
            else
                gridlink.UrlLink = gridlink.UrlLink + "{{:" + header + "}}";
        }
    }
}
