/*
 * Builds a trimmed copy of the chart's bound table that keeps only the columns matching the
 * current report's column, row and calculation elements, and releases the control on disposal. The
 * summary getter finds the report named by the control's Tag and gathers its schema elements. When
 * their count differs from the table's column count, it drops unmatched columns from the copy.
 * Disposal runs the base cleanup before clearing bindings, and a helper tells the hosted browser
 * whether to disable responsiveness.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;
using Syncfusion.Dashboard.Base.Data;
using Data = Syncfusion.Dashboard.Base.Data;
using Microsoft.AnalysisServices.AdomdClient;
using System.Globalization;


namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjCommonChart : DashboardDataControl
    {
        /// <summary>
        /// Fetches datatable based on summary selection.
        /// </summary>
        public DataTable BindSummaryData
        {
            get
            {
                // The getter yields null when there is no data engine, no report with the Tag's
                // name, or no ItemsSource.
                if (this.DataEngine != null)
                {
                    // Tag is converted with the invariant culture so the report lookup does not
                    // vary with locale.
                    var currentReport = this.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(this.Tag, CultureInfo.InvariantCulture));
                    if (currentReport != null)
                    {
                        var schemaInfoCollection = new List<SchemaInfo>();
                        schemaInfoCollection.AddRange(currentReport.ColumnElements);
                        schemaInfoCollection.AddRange(currentReport.RowElements);
                        schemaInfoCollection.AddRange(currentReport.Calculations);
                        if (ItemsSource != null)
                        {
                            using (var dt = ItemsSource.Copy())
                            {
                                // Columns are matched by Caption against UniqueColumnName; with
                                // equal counts nothing is removed even if names differ. For
                                // example, 3 schema elements against 5 columns removes every
                                // column whose caption matches none of them.
                                if (schemaInfoCollection.Count != ItemsSource.Columns.Count)
                                {
                                    // The loop enumerates the original ItemsSource columns, so
                                    // removing from the copy never changes the collection being
                                    // iterated.
                                    foreach (
                                        var column in
                                            ItemsSource.Columns.Cast<DataColumn>()
                                                .Where(column => !schemaInfoCollection.Any(schema => schema.UniqueColumnName == column.Caption)))
                                        dt.Columns.Remove(column.ColumnName);
                                }
                                return dt;
                            }
                        }
                    }
                }
                return null;
            }
        }


        #region Dispose
        /// <summary>
        /// Dispose the DashboardEjCommonChart
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
        public override void Dispose()
        {
            // After the disposing path runs, finalization is suppressed and a forced full
            // collection of all generations follows.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The main window reference is static and shared, so it is re-read rather than
                // cleared; bindings on this control are cleared last.
                _mainWindow = Application.Current != null ? Application.Current.MainWindow as MainWindow : null;
                base.Dispose();
                BindingOperations.ClearAllBindings(this);
            }
        }
        internal void ToggleResponsiveness()
        {
            if (WebBrowser != null)
            {
                // The boolean is lowercased so the script receives a JavaScript literal true or
                // false.
                WebBrowser.ExecuteScriptAsync("PropertyInjector('disableResponsiveness'," + IsInControlDesign.ToString().ToLowerInvariant() + ")");
            }
        }
        #endregion
    }
}
