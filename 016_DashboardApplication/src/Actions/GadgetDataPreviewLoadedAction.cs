/*
 * Fills the data preview grid when it loads. It collects the schema items of the widget's report
 * and adds a grid column for each column of the preview DataTable whose name matches one of them.
 * It then binds the table and shows the row count. For Oracle connections, column names are
 * normalized on both the grid and the table. It turns on the main window's light-box effect and
 * turns it off again when the preview window unloads.
 */
using System;
using System.Linq;
using System.Windows;
using System.Text.RegularExpressions;
using DashboardApplication.Views;
using DashboardApplication.Modules.Controls;
using System.Data;
using System.Windows.Interactivity;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using DashboardApplication.Localization;
using Syncfusion.UI.Xaml.Grid;

namespace DashboardApplication.Actions
{
    public class GadgetDataPreviewLoadedAction : TargetedTriggerAction<GadgetDataPreview>
    {
        protected override void Invoke(object parameter)
        {
            // The loaded element is cast to IDashboardDataItem; its data engine supplies the
            // connection type and is passed to each new grid column.
            var dataengine = (Target._frameworkElement as IDashboardDataItem).DataEngine;
            if (Target.DataSource != null)
            {
                // Columns are built below from the report schema, so auto-generation is turned
                // off.
                Target.gridDataControl.AutoGenerateColumns = false;
                Target.gridDataControl.GridCopyOption = GridCopyOption.CutData | GridCopyOption.IncludeHiddenColumn;
                // Columns, rows, calculations and every custom-widget element are gathered into
                // one list, in that order, to match against the table.
                var colums = new System.Collections.Generic.List<SchemaInfo>();
                var relationalreport =GetRelationalReport(Target._frameworkElement);
                colums.AddRange(relationalreport.ColumnElements);
                colums.AddRange(relationalreport.RowElements);
                colums.AddRange(relationalreport.Calculations);
                for (int index = 0; index < relationalreport.CustomWidgetElements.Count; index++)
                {
                    foreach (var i in relationalreport.CustomWidgetElements[index].CustomElements)
                    {
                        colums.Add(i);
                    } 
                }
                foreach (DataColumn dataColumn in Target.DataSource.Columns)
                {
                    // Matching ignores case. A table column with no match gets no grid column, and
                    // when several schema items match, Find takes the first in list order.
                    if (colums.Any(i => i.UniqueColumnName.ToLowerInvariant() == dataColumn.ColumnName.ToLowerInvariant()))
                        GadgetDataPreview.AddDataColumnInDataGrid(dataColumn, colums.Find(i => i.UniqueColumnName.ToLowerInvariant() == dataColumn.ColumnName.ToLowerInvariant()), Target.gridDataControl, null, dataengine);

                }
                if (dataengine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.ORACLE)
                {
                    foreach (var item in Target.gridDataControl.Columns)
                    {
                        // Upper-cases the name, drops spaces, and strips every character other
                        // than letters, digits, underscore and '#'. Example: "Order Total($)"
                        // becomes "ORDERTOTAL". The same rule runs on the table column names below
                        // so the mapping names still match.
                        item.MappingName = Regex.Replace(item.MappingName.ToUpperInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", "");
                    }

                    foreach (DataColumn item in Target.DataSource.Columns.Cast<DataColumn>())
                    {
                        item.ColumnName = Regex.Replace(item.ColumnName.ToUpperInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", "");
                    }

                }
                Target.gridDataControl.ItemsSource = Target.DataSource;
                Target.tbRowAffected.Text = Target.DataSource.Rows.Count + " " + ResourceWrapper.DataPreviewRowsRetrieved;
                ((MainWindow)Application.Current.MainWindow).EnableLightBoxEffect = true;
                // Removing before adding keeps a repeated run of this action from stacking
                // handlers on the same window.
                WeakEventManager<GadgetDataPreview, RoutedEventArgs>.RemoveHandler(Target.GadgetDataPreviewWindow, "Unloaded", datapreviewwindow_Unloaded);
                WeakEventManager<GadgetDataPreview, RoutedEventArgs>.AddHandler(Target.GadgetDataPreviewWindow, "Unloaded", datapreviewwindow_Unloaded);

            }
        }


        /// <summary>
        /// Returns null when the element is not a data item or has no current report; otherwise
        /// looks up the report by the element's Tag text.
        /// </summary>
        private static RelationalReport GetRelationalReport(FrameworkElement addedcontrol)
        {

            var dashboardDataItem = addedcontrol as IDashboardDataItem;

            if (dashboardDataItem == null)
                return null;

            var widget = dashboardDataItem.CurrentDashboardReport;
            if (widget == null)
                return null;
             return widget.Reports.FindReportByName(addedcontrol.Tag.ToString());

        }

        void datapreviewwindow_Unloaded(object sender, RoutedEventArgs e)
        {
            ((MainWindow)Application.Current.MainWindow).EnableLightBoxEffect = false;
        }
    }
}
