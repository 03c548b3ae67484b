/*
 * Handles the two buttons of the data preview window: closing it and exporting its data to an
 * Excel workbook. The export first asks for a file, then fills a one-sheet XlsIO workbook on a
 * BackgroundWorker. The source is the summary table or the underlying raw table, depending on
 * which tab header is selected. Work that touches the window, such as loading raw data and writing
 * the file, is sent back to the UI thread with Dispatcher.Invoke. The completion handler reports
 * errors, offers to open the saved file and releases the engine.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Interactivity;

using DashboardApplication.CustomControls;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Views;

using Syncfusion.XlsIO;

namespace DashboardApplication.Actions
{

    public class GadgetDataPreviewCloseAction : TargetedTriggerAction<GadgetDataPreview>
    {
        protected override void Invoke(object parameter)
        {
            #region Telemetry data
            DesignerLogManager.EventLogger.LogEvent("View data option is closed", DesignerLogManager.EventLogger.Module.MainWindow);
            #endregion
            // Close is called on the GadgetDataPreview that the trigger targets, not on the
            // element that raised the event.
            Target.Close();
        }
    }

    /// <summary>
    /// This action is binded to excel export button from Gadget Binding Data View Window.
    /// </summary>
    public class GadgetDataPreviewExcelExportAction : TargetedTriggerAction<GadgetDataPreview>
    {
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void Invoke(object parameter)
        {
            #region Telemetry data
            DesignerLogManager.EventLogger.LogEvent($"Binded Data Export is selected", DesignerLogManager.EventLogger.Module.MainWindow);
            #endregion
            // The engine and its one-sheet workbook are closed and disposed in the completion
            // handler after the file is saved, so they must stay alive past this method.
            ExcelEngine excelEngine = new ExcelEngine();
            IApplication application = excelEngine.Excel;
            IWorkbook newbooksWorkbook = application.Workbooks.Create(1);
            // The header of the selected tab picks the export source; it is compared to the
            // SummaryData resource string, so any other tab exports raw data.
            string _selectedTab = Convert.ToString((Target.DataTab.SelectedItem as TabItem).Header, CultureInfo.InvariantCulture);
            // FilterIndex is 1-based: the default of 2 preselects .xlsx, and the index the user
            // ends with sets the workbook version below.
            Microsoft.Win32.SaveFileDialog openDialog = new Microsoft.Win32.SaveFileDialog()
            {
                FilterIndex = 2,
                Filter = "Excel 97 to 2003 Files(*.xls)|*.xls|Excel 2007 to 2013 Files(*.xlsx)|*.xlsx"
            };
            if (openDialog.ShowDialog() == true)
            {
                // Example: choosing the .xls filter (index 1) gives Excel97to2003; index 2 gives
                // Excel2013, which writes .xlsx.
                newbooksWorkbook.Version = (openDialog.FilterIndex == 1) ? ExcelVersion.Excel97to2003 : ExcelVersion.Excel2013;
            }
            else
            {
                // Cancelling the dialog ends the export before any worker or waiting indicator is
                // created.
                return;
            }
            try
            {
                BackgroundWorker bgworker = new BackgroundWorker();
                // The waiting indicator's abort button is hidden; IsBusy is cleared again on a
                // save failure and in the completion handler.
                DashboardApplication.CustomControls.AlertBox waitingView = new AlertBox()
                {
                    IsBusy = true,
                    WaitingText = ResourceWrapper.WaitingIndicatorSubtitleExport,
                    WaitingHeaderText = ResourceWrapper.WaitingIndicatorSubtitleExport,
                    AbortButton = { Visibility = Visibility.Hidden }
                };
                bgworker.DoWork += (obj, args) =>
                {
                    // The window arrives as the argument passed to RunWorkerAsync.
                    GadgetDataPreview dataPreview = args.Argument as GadgetDataPreview;
                    if (_selectedTab.Equals(ResourceWrapper.SummaryData))
                    {
                        if (dataPreview.DataSource != null)
                        {
                            using (DataTable dataSource = dataPreview.DataSource)
                            {
                                if (dataSource != null)
                                {
                                    IWorksheet ws = newbooksWorkbook.Worksheets[0];
                                    ws.Name = ResourceWrapper.SummaryData;
                                    // Column names go into row 1 and the data starts at row 2,
                                    // column 1.
                                    ws.ImportDataTable(dataSource, true, 1, 1);
                                    foreach (DataColumn item in dataSource.Columns)
                                    {
                                        // Numeric columns get a two-decimal format only where the
                                        // column range's display text equals the column caption,
                                        // for example a Decimal column captioned Sales whose range
                                        // reads Sales.
                                        if (GadgetDataPreview.IsNumeric(item.DataType))
                                        {
                                            if (ws.Columns[dataSource.Columns.IndexOf(item)].DisplayText == item.Caption)
                                                ws.Columns[dataSource.Columns.IndexOf(item)].NumberFormat = "0.00";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Raw data is loaded on demand. GetUnderlyingData runs on the UI thread,
                        // and Dispatcher.Invoke blocks the worker until it finishes, so the null
                        // check below sees its result.
                        if (dataPreview.UnderlyingDataSource == null)
                        {
                            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                            {
                                dataPreview.GetUnderlyingData();
                            }));
                        }
                        if (dataPreview.UnderlyingDataSource != null)
                        {
                            using (DataTable dataSource = dataPreview.UnderlyingDataSource)
                            {
                                if (dataSource != null)
                                {
                                    IWorksheet ws = newbooksWorkbook.Worksheets[0];
                                    ws.Name = ResourceWrapper.RawData;
                                    // Same layout as the summary sheet, but with an extra import
                                    // flag that the summary path does not pass; the sheet is named
                                    // RawData.
                                    ws.ImportDataTable(dataSource, true, 1, 1, true);
                                    foreach (DataColumn item in dataSource.Columns)
                                    {
                                        if (GadgetDataPreview.IsNumeric(item.DataType))
                                        {
                                            if (ws.Columns[dataSource.Columns.IndexOf(item)].DisplayText == item.Caption)
                                                ws.Columns[dataSource.Columns.IndexOf(item)].NumberFormat = "0.00";
                                        }
                                    }
                                }
                            }
                        }
                    }


                    // The stream is opened from the dialog and written on the UI thread. Because
                    // Invoke is synchronous, setting args.Cancel in the catch happens before
                    // DoWork returns, so the completion handler sees Cancelled.
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        try
                        {
                            using (Stream stream = openDialog.OpenFile())
                            {
                                newbooksWorkbook.SaveAs(stream);
                            }
                        }
                        catch (Exception e)
                        {
                            waitingView.IsBusy = false;
                            ExceptionLog.WriteExceptionLog(e);
                            AlertBox.Show(e.Message, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None);
                            args.Cancel = true;
                        }
                    }));
                };
                // Runs on the UI thread after DoWork. An exception thrown inside DoWork arrives
                // here as args.Error, not in the outer catch.
                bgworker.RunWorkerCompleted += (obj, args) =>
                {
                    waitingView.IsBusy = false;
                    ((Application.Current.MainWindow) as MainWindow).EnableLightBoxEffect = true;
                    if (args.Error != null)
                    {
                        ExceptionLog.WriteExceptionLog(args.Error);
                        AlertBox.Show(args.Error.Message, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                    // After a failure or a cancelled save, the light box is turned off and no open
                    // prompt is shown.
                    if (args.Cancelled || args.Error != null)
                    {
                        ((Application.Current.MainWindow) as MainWindow).EnableLightBoxEffect = false;
                        return;
                    }
                    if (!string.IsNullOrEmpty(openDialog.FileName))
                    {
                        // On Yes, the saved file is opened through the shell with its associated
                        // program.
                        if (AlertBox.Show(ResourceWrapper.DataPreviewViewWorkbook, MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Yes)
                        {
                            Process.Start(openDialog.FileName);
                        }
                    }
                    ((Application.Current.MainWindow) as MainWindow).EnableLightBoxEffect = false;
                    newbooksWorkbook.Close();
                    excelEngine.Dispose();
                };
                // The window is passed as the argument that DoWork reads back.
                bgworker.RunWorkerAsync(Target);
            }
            catch (Exception e)
            {
                // Only exceptions raised while setting up the worker reach here; export errors are
                // handled in the worker's handlers.
                ExceptionLog.WriteExceptionLog(e);
                AlertBox.Show(e.Message, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None);
            }
        }
    }
}
