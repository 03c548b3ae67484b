/*
 * Builds the HTML page that shows the grid in the embedded Chromium browser, and handles the
 * grid's lifecycle events. GenerateControlString wraps the grid markup from GetGrid with script
 * and style references through GetHtmlString, writes the page under the roaming HTML folder and
 * returns its path. ChangeDateTimeFormat rewrites date columns of a DataTable into real DateTime
 * columns under the same names and sets FormatDataSource when custom date formats are applied.
 * Selections made in the browser return as console messages, which OnConsoleMessageChanged turns
 * into SelectedValues and SelectedFilterInfo. The Loaded handler clears IsDeserializationCall;
 * while that flag is set, GenerateControlString returns an empty string and writes no file.
 */
namespace DashboardApplication.Modules.Controls
{
    #region Namespaces.

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Web.Script.Serialization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using CefSharp;

    using DashboardApplication.CustomControls;
    using DashboardApplication.DesignLayout;

    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.Grid;

    #endregion

    #region Class DashboardEjGrid.

    /// <summary>
    ///     Renders Ej Grid control
    /// </summary>
    public partial class DashboardEjGrid : DashboardDataControl
    {
        /// <summary>
        ///     The serialized grid data
        /// </summary>
        private string data = string.Empty;

        /// <summary>
        ///     The measure formats
        /// </summary>
        private string measureFormats = string.Empty;

        /// <summary>
        ///     The hidden column information
        /// </summary>
        private string hiddenColumnInfo = string.Empty;

        /// <summary>
        ///     The kpi data
        /// </summary>
        private string kpidata = string.Empty;

        /// <summary>
        ///     The sorted column list
        /// </summary>
        internal ObservableCollection<HeaderAliasPair> SortedColumnList = new ObservableCollection<HeaderAliasPair>();

        /// <summary>
        ///     The dimension list
        /// </summary>
        internal ObservableCollection<HeaderAliasPair> DimensionList = new ObservableCollection<HeaderAliasPair>();

        /// <summary>
        ///     Whether data grouping is enabled
        /// </summary>
        private bool _enableDataGrouping = true;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DashboardEjGrid" /> class.
        /// </summary>
        public DashboardEjGrid()
        {
            System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
            // Removing each handler before adding it keeps it attached exactly once, even if this
            // wiring runs again.
            this.Loaded -= this.DashboardEjGrid_Loaded;
            this.Loaded += this.DashboardEjGrid_Loaded;
            this.SizeChanged -= this.DashboardEjGrid_SizeChanged;
            this.SizeChanged += this.DashboardEjGrid_SizeChanged;
            // The collections start empty rather than null, so later code can add to them without
            // a null check.
            this.DisplayNames = new ObservableCollection<ColumnDisplayName>();
            this.KpiColumnList = new ObservableCollection<KpiColumn>();
            this.SummaryRows = new List<SummaryRow>();
            this.ControlType = ControlTypeConstants.EjGrid;
            this.GridDataSource = new DataTable();
            this.ColumnAlignments = new ObservableCollection<ColumnAlignment>();
            if (this.GridDataSource != null)
            {
                // An invariant locale keeps the table's string comparisons in sorting and
                // filtering independent of the user's regional settings.
                this.GridDataSource.Locale = CultureInfo.InvariantCulture;
            }
        }

        /// <summary>
        ///     Change dateTime column in to custom time format column
        /// </summary>
        /// <param name="itemsSource">Contains both dateTime and custom time format columns.</param>
        /// <param name="gridSchemaInfos">dateTime and custom time format column informations.</param>
        /// <returns>Returns a datatable containing new time format column</returns>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals",
             MessageId = "isDateColumnChanged")]
        public DataTable ChangeDateTimeFormat(DataTable itemsSource, List<SchemaInfo> gridSchemaInfos)
        {
            // Only schema entries whose DataType is the text "DateTime" are processed; every other
            // column of itemsSource is left untouched.
            List<SchemaInfo> dateTimeFormatInfo =
                gridSchemaInfos.FindAll(i => i.DataType == "DateTime").ToList();

            if (dateTimeFormatInfo != null && dateTimeFormatInfo.Count > 0)
            {
                foreach (SchemaInfo info in dateTimeFormatInfo)
                {
                    // Each handled format adds a DateTime column named after the original column
                    // plus the suffix and keeping its caption. The final loop below swaps it in
                    // under the original name. Rows that are skipped or fail to parse keep DBNull
                    // in that column.
                    switch (info.DateTimeFormat)
                    {
                        // Date value that format only as month and year will return full date value, So we need to set particular day as 1.
                        case DateTimeFormat.MMMyyyy:
                            itemsSource.Columns.Add(
                                new DataColumn
                                {
                                    ColumnName = info.UniqueColumnName + "Â",
                                    DataType = typeof(DateTime),
                                    Caption = info.Caption
                                });

                            foreach (DataRow row in itemsSource.Rows)
                            {
                                // Null, DBNull, empty text and the text "0" count as no date, so
                                // the new cell is left DBNull.
                                if (row[info.UniqueColumnName] != null && row[info.UniqueColumnName] != DBNull.Value &&
                                    !string.IsNullOrEmpty(Convert.ToString(row[info.UniqueColumnName], CultureInfo.InvariantCulture))
                                    && Convert.ToString(row[info.UniqueColumnName], CultureInfo.InvariantCulture) != "0")
                                {
                                    try
                                    {
                                        // Custom dates arrive in compact "yyyyMM" form and others
                                        // as an abbreviated month and year. Invariant culture
                                        // means the month names must be English. With no day in
                                        // the pattern, the result falls on the first day of that
                                        // month.
                                        row[info.UniqueColumnName + "Â"] =
                                           DateTime.ParseExact(
                                           row[info.UniqueColumnName].ToString(),
                                           info.IsCustomDateApplied ? "yyyyMM" : "MMM yyyy",
                                           CultureInfo.InvariantCulture,
                                           DateTimeStyles.None);
                                    }
                                    catch
                                    {
                                        // A value that does not match the pattern becomes DBNull,
                                        // so one bad row does not stop the conversion.
                                        row[info.UniqueColumnName + "Â"] = DBNull.Value;
                                    }
                                }
                            }

                            break;
                        case DateTimeFormat.MMMMdd:
                            itemsSource.Columns.Add(
                                new DataColumn
                                {
                                    ColumnName = info.UniqueColumnName + "Â",
                                    DataType = typeof(DateTime),
                                    Caption = info.Caption
                                });

                            foreach (DataRow row in itemsSource.Rows)
                            {
                                if (row[info.UniqueColumnName] != null && row[info.UniqueColumnName] != DBNull.Value &&
                                    !string.IsNullOrEmpty(Convert.ToString(row[info.UniqueColumnName], CultureInfo.InvariantCulture))
                                    && Convert.ToString(row[info.UniqueColumnName], CultureInfo.InvariantCulture) != "0")
                                {
                                    try
                                    {
                                        // The value holds no year, so a fixed year is appended to
                                        // satisfy the year-bearing pattern. The parsed result is
                                        // then the first day of that month in that year.
                                        row[info.UniqueColumnName + "Â"] =
                                           DateTime.ParseExact(
                                           row[info.UniqueColumnName] + " 2014",
                                           info.IsCustomDateApplied ? "M yyyy" : "MMM yyyy",
                                           CultureInfo.InvariantCulture,
                                           DateTimeStyles.None);
                                    }
                                    catch
                                    {
                                        row[info.UniqueColumnName + "Â"] = DBNull.Value;
                                    }
                                }
                            }

                            break;
                        case DateTimeFormat.DayOfWeek:
                            itemsSource.Columns.Add(
                                new DataColumn
                                {
                                    ColumnName = info.UniqueColumnName + "Â",
                                    DataType = typeof(DateTime),
                                    Caption = info.Caption
                                });

                            foreach (DataRow row in itemsSource.Rows)
                            {
                                // Both weekday names and the numbers 1 to 7, with 1 as Sunday, are
                                // accepted after trimming. Each maps to a fixed date that moves
                                // one day later per weekday, so sorting the new column follows
                                // weekday order. Any other text, including null or DBNull, which
                                // convert to an empty string, matches no case and leaves DBNull.
                                switch (Convert.ToString(row[info.UniqueColumnName], CultureInfo.InvariantCulture).Trim())
                                {
                                    case "Sunday":
                                    case "1":
                                        row[info.UniqueColumnName + "Â"] =
                                           DateTime.ParseExact(
                                           "16/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    case "Monday":
                                    case "2":
                                        row[info.UniqueColumnName + "Â"] =
                                           DateTime.ParseExact(
                                           "17/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    case "Tuesday":
                                    case "3":
                                        row[info.UniqueColumnName + "Â"] =
                                           DateTime.ParseExact(
                                           "18/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    case "Wednesday":
                                    case "4":
                                        row[info.UniqueColumnName + "Â"] =
                                           DateTime.ParseExact(
                                           "19/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    case "Thursday":
                                    case "5":
                                        row[info.UniqueColumnName + "Â"] =
                                           DateTime.ParseExact(
                                           "20/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    case "Friday":
                                    case "6":
                                        row[info.UniqueColumnName + "Â"] =
                                           DateTime.ParseExact(
                                           "21/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    case "Saturday":
                                    case "7":
                                        row[info.UniqueColumnName + "Â"] =
                                           DateTime.ParseExact(
                                           "22/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                }
                            }

                            break;
                        case DateTimeFormat.dddddHH:
                            itemsSource.Columns.Add(
                                new DataColumn
                                {
                                    ColumnName = info.UniqueColumnName + "Â",
                                    DataType = typeof(DateTime),
                                    Caption = info.Caption
                                });

                            foreach (DataRow row in itemsSource.Rows)
                            {
                                if (row[info.UniqueColumnName] != null && row[info.UniqueColumnName] != DBNull.Value &&
                                    !string.IsNullOrEmpty(Convert.ToString(row[info.UniqueColumnName], CultureInfo.InvariantCulture))
                                    && Convert.ToString(row[info.UniqueColumnName], CultureInfo.InvariantCulture) != "0")
                                {
                                    try
                                    {
                                        // Custom values use the compact "yyyyMMddHH" form; others
                                        // use a day/month/year date followed by a two-digit hour.
                                        row[info.UniqueColumnName + "Â"] =
                                            DateTime.ParseExact(
                                            row[info.UniqueColumnName].ToString(),
                                            info.IsCustomDateApplied ? "yyyyMMddHH" : "dd/MM/yyyy HH",
                                            CultureInfo.InvariantCulture,
                                            DateTimeStyles.None);
                                    }
                                    catch
                                    {
                                        row[info.UniqueColumnName + "Â"] = DBNull.Value;
                                    }
                                }
                            }

                            break;
                        case DateTimeFormat.hour:
                            // The continue statement moves to the next schema entry, so no column
                            // is added here. The final loop also leaves this column alone, because
                            // its hour test requires the same connection type.
                            if (DataEngine.ConnectionType != ConnectionProviderType.XMLA)
                            {
                                //// Hour level format is supported only in SAP BW (as it will be saved with Time dimesnion)
                                continue;
                            }

                            itemsSource.Columns.Add(
                                new DataColumn
                                {
                                    ColumnName = info.UniqueColumnName + "Â",
                                    DataType = typeof(DateTime),
                                    Caption = info.Caption
                                });

                            foreach (DataRow row in itemsSource.Rows)
                            {
                                if (row[info.UniqueColumnName] != null && row[info.UniqueColumnName] != DBNull.Value &&
                                    !string.IsNullOrEmpty(Convert.ToString(row[info.UniqueColumnName], CultureInfo.InvariantCulture))
                                    && Convert.ToString(row[info.UniqueColumnName], CultureInfo.InvariantCulture) != "0")
                                {
                                    try
                                    {
                                        DateTime out_datetime;
                                        // A 12-hour time with seconds and an AM/PM marker is tried
                                        // first. If that fails, the same pattern without seconds
                                        // is parsed, and a failure there drops into the catch and
                                        // stores DBNull.
                                        if (DateTime.TryParseExact(row[info.UniqueColumnName].ToString(), "yyyy-MM-dd hh:mm:ss tt",
                                            CultureInfo.InvariantCulture, DateTimeStyles.None, out out_datetime))
                                        {
                                            row[info.UniqueColumnName + "Â"] = out_datetime;
                                        }
                                        else
                                        {
                                            row[info.UniqueColumnName + "Â"] = DateTime.ParseExact(row[info.UniqueColumnName].ToString(),
                                            "yyyy-MM-dd hh:mm tt", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        }
                                    }
                                    catch
                                    {
                                        row[info.UniqueColumnName + "Â"] = DBNull.Value;
                                    }
                                }
                            }

                            break;
                        case DateTimeFormat.MMDDYYYY:
                        case DateTimeFormat.DDMMYYYY:
                            itemsSource.Columns.Add(
                            new DataColumn
                            {
                                ColumnName = info.UniqueColumnName + "Â",
                                DataType = typeof(DateTime),
                                Caption = info.Caption
                            });

                            foreach (DataRow row in itemsSource.Rows)
                            {
                                if (row[info.UniqueColumnName] != null && row[info.UniqueColumnName] != DBNull.Value &&
                                    !string.IsNullOrEmpty(Convert.ToString(row[info.UniqueColumnName], CultureInfo.InvariantCulture))
                                    && Convert.ToString(row[info.UniqueColumnName], CultureInfo.InvariantCulture) != "0")
                                {
                                    try
                                    {
                                        // One branch serves both formats; only the pattern
                                        // differs, month-first or day-first.
                                        row[info.UniqueColumnName + "Â"] =
                                           DateTime.ParseExact(
                                           row[info.UniqueColumnName].ToString(),
                                           info.DateTimeFormat == DateTimeFormat.MMDDYYYY ? "MM/dd/yyyy" : "dd/MM/yyyy",
                                           CultureInfo.InvariantCulture,
                                           DateTimeStyles.None);
                                    }
                                    catch
                                    {
                                        row[info.UniqueColumnName + "Â"] = DBNull.Value;
                                    }
                                }
                            }

                            break;
                        // These formats are kept as they are: no new column is added, and the
                        // final loop does not swap them.
                        case DateTimeFormat.yyyy:
                        case DateTimeFormat.yyyyMM:
                        case DateTimeFormat.MMMM:
                        case DateTimeFormat.HH:
                            break;
                        // Any other format skips to the next schema entry.
                        default:
                            continue;
                    }
                }
            }

            // FormatDataSource is built from the converted table only when at least one date
            // column uses a custom format; otherwise it is cleared.
            if (dateTimeFormatInfo.Any(i => i.IsCustomDateApplied))
            {
                this.FormatDataSource = RelationalEngine.AdvancedCustomDateFormatValues(itemsSource, dateTimeFormatInfo);
            }
            else
            {
                this.FormatDataSource = null;
            }

            foreach (SchemaInfo info in dateTimeFormatInfo)
            {
                // Because && binds tighter than ||, the hour format counts only with an XMLA
                // connection, while each listed format counts on any connection. These are exactly
                // the cases above that added a suffixed column.
                if (info.DateTimeFormat == DateTimeFormat.hour &&
                    DataEngine.ConnectionType == ConnectionProviderType.XMLA ||
                    info.DateTimeFormat == DateTimeFormat.MMMyyyy ||
                    info.DateTimeFormat == DateTimeFormat.DayOfWeek ||
                    info.DateTimeFormat == DateTimeFormat.MMMMdd ||
                    info.DateTimeFormat == DateTimeFormat.dddddHH ||
                    info.DateTimeFormat == DateTimeFormat.MMDDYYYY ||
                    info.DateTimeFormat == DateTimeFormat.DDMMYYYY)
                {
                    if (info.IsCustomDateApplied)
                    {
                        // FormatDataSource comes from itemsSource after the suffixed columns were
                        // added, so the same swap is done on it for custom-formatted columns.
                        this.FormatDataSource.Columns.Remove(info.UniqueColumnName);
                        this.FormatDataSource.Columns[info.UniqueColumnName + "Â"].ColumnName = info.UniqueColumnName;
                    }

                    // The original column is dropped and the parsed DateTime column takes its
                    // name, so callers see the same column names with DateTime values.
                    itemsSource.Columns.Remove(info.UniqueColumnName);
                    itemsSource.Columns[info.UniqueColumnName + "Â"].ColumnName = info.UniqueColumnName;
                }

                // When another entry's custom format created FormatDataSource, the columns of
                // entries without a custom format are removed from it.
                if (!info.IsCustomDateApplied && this.FormatDataSource != null)
                {
                    this.FormatDataSource.Columns.Remove(info.UniqueColumnName);
                }
            }

            // The table passed in is changed in place and returned.
            return itemsSource;
        }

        /// <summary>
        ///     Generates the html file of the grid and returns its path.
        /// </summary>
        /// <returns>The path of the generated html file.</returns>
        public override string GenerateControlString()
        {
            // During deserialization no page is built or written. The flag is cleared in the
            // Loaded handler.
            if (this.IsDeserializationCall)
            {
                return string.Empty;
            }

            // GetHtmlString writes script tags in list order, so this list sets the order in which
            // the browser loads the scripts. jQuery comes first, since the files after it build on
            // it.
            List<string> jsFiles = new List<string>
            {
                "jquery-1.11.3.min.js",
                "jquery.globalize.min.js",
                "ej.dashboardViewer.web.all.min.js",
                "common.js",
                "gridhelper.js",
                "globalize.cultures.min.js",
                "scrollevents.js",
                "ej.cultures.all.min.js"
            };
            // Each key is a style sheet file name and each value is the folder prefixed to it in
            // the link's href.
            Dictionary<string, string> cssFiles = new Dictionary<string, string>
            {
                { "ej.dashboardViewer.all.min.css", "themes/default-theme/" },
                { "chromium.css", "themes/" }
            };
            string htmlString = string.Empty;
            // Only these two exception types are logged and shown to the user. The page is then
            // still written, holding an empty string. Any other exception propagates to the
            // caller.
            try
            {
                htmlString = GetHtmlString(GetGrid(), jsFiles, cssFiles).ToString();
            }
            catch (ArgumentOutOfRangeException ex)
            {
                ExceptionLog.WriteExceptionLog(ex, null);
                AlertBox.Show(ex, MessageBoxImage.Error);
            }
            catch (ArgumentNullException ex)
            {
                ExceptionLog.WriteExceptionLog(ex, null);
                AlertBox.Show(ex, MessageBoxImage.Error);
            }

            // The page is stored per application instance, using the main window's InstanceGuid,
            // and per control, using this control's Name.
            string htmlFilePath = FileAndDirectoryConstants.RoamingHtmlFolder + "App_"
                                  + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\Html\\"
                                  + this.Name + ".html";
            // File.WriteAllText replaces any earlier page for this control.
            File.WriteAllText(htmlFilePath, htmlString);
            return htmlFilePath;
        }

        /// <summary>
        ///     Reads the selected grid values sent from the browser.
        /// </summary>
        /// <param name="e">The console message event args.</param>
        protected override void OnConsoleMessageChanged(ConsoleMessageEventArgs e)
        {
            base.OnConsoleMessageChanged(e);
            // The marker is thirteen characters long, so finding it within the first thirteen
            // characters means the message starts with it.
            if (e.Message.Length > 13 && e.Message.Substring(0, 13).Contains("#DGridValues#"))
            {
                // BeginInvoke queues the update on the WPF dispatcher without waiting, so the
                // properties are set on the UI thread.
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(
                        () =>
                        {
                            // Index 14 skips the marker and the one character after it, which
                            // leaves the JSON array of selections.
                            string selectedValues = e.Message.Substring(14);
                            this.SelectedValues = new JavaScriptSerializer().Deserialize<List<ItemSelection>>(selectedValues);
                            // The report is looked up by the control's Tag text. GetFilterInfo
                            // turns the selections into filter information for that report.
                            this.SelectedFilterInfo = GetFilterInfo(
                                this.SelectedValues,
                                CurrentDashboardReport.Reports[Convert.ToString(this.Tag)]);
                        }));
            }
        }

        /// <summary>
        ///     Builds the html page from the body, scripts and style sheets.
        /// </summary>
        /// <param name="bodyString">The body content.</param>
        /// <param name="jsFiles">The script files.</param>
        /// <param name="cssFiles">The style sheet files and their folders.</param>
        /// <returns>The html page.</returns>
        private static StringBuilder GetHtmlString(string bodyString, IEnumerable<string> jsFiles, Dictionary<string, string> cssFiles)
        {
            // Style sheet links come before the scripts inside the head section.
            StringBuilder headContent = new StringBuilder();
            foreach (KeyValuePair<string, string> cssFile in cssFiles)
            {
                headContent.Append("<link href=\"" + cssFile.Value + cssFile.Key + "\" rel=\"stylesheet\"></link>\n");
            }

            foreach (string jsFile in jsFiles)
            {
                headContent.Append("<script src=\"scripts/" + jsFile + "\" type=\"text/javascript\"></script>\n");
            }

            // The fixed prefix is written first, then the head content and closing head tag. No
            // body element is added here, so bodyString is placed as given before the closing html
            // tag.
            StringBuilder html = new StringBuilder();
            html.Append(BeforeHeadHtml);
            html.Append(headContent);
            html.Append("</head>\n");
            html.Append(bodyString);
            html.Append("</html>");
            return html;
        }

        /// <summary>
        ///     Updates the control size from its container.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The size changed event args.</param>
        private void DashboardEjGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The size comes from the nearest enclosing DashboardControlsContainer. Without one,
            // ControlHeight and ControlWidth keep their values.
            DashboardControlsContainer container = ResizingAdorner.FindParent<DashboardControlsContainer>(this);
            if (container != null)
            {
                // A visible header takes its height out of the grid's height. For example, a
                // container 400 high with a 30-high header gives the grid 370.
                this.ControlHeight = container.ShowHeader ? container.Height - container.HeaderHeight : container.Height;
                this.ControlWidth = container.Width;
            }
        }

        /// <summary>
        ///     Handles the loaded event of the control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The routed event args.</param>
        private void DashboardEjGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // From here on, GenerateControlString builds and writes the page instead of returning
            // an empty string.
            this.IsDeserializationCall = false;
            ((UIElement)this.WebBrowser).IsEnabled = this.IsInControlDesign;
            // If the browser has not finished initializing, Refresh is called so the content is
            // loaded.
            if (!this.WebBrowser.IsBrowserInitialized)
            {
                this.Refresh();
            }
        }
    }

    #endregion Class DashboardEjGrid.
}
