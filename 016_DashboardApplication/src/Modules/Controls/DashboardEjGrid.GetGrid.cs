/*
 * Builds the HTML page that renders a dashboard grid widget on the client. GetGrid turns the
 * report bound to this control, looked up by Tag, into Syncfusion ejGrid settings, serializes them
 * to JSON, and wraps them in a body that holds jsrender templates and a script creating the grid
 * in the "#container" div. Along the way it rebuilds shared widget state (DisplayNames,
 * ColumnAlignments, SortedColumnList, DimensionList, link details, GridColumnFormats) and stores
 * serialized pieces in fields that the script assembly then reads. When the control has no usable
 * data or report columns, it renders four placeholder columns over sample data instead. Every
 * field name sent to the client is lowercased and stripped of spaces and of characters outside
 * letters, digits, underscore and hash, so column fields, template ids, summary members, format
 * keys, sort fields and hidden-column names all match one another.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Syncfusion.Dashboard.JavaScript;
using Syncfusion.Dashboard.JavaScript.Models;
using System.Text;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using System.Data;
using System.Windows;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets.Grid;
using Syncfusion.Dashboard.Base.Report;
using static Syncfusion.Dashboard.JavaScript.Models.Column;
using Syncfusion.Dashboard.JavaScript.Shared;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using ConditionalFormatSettings = Syncfusion.Dashboard.Base.Serialization.ConditionalFormatSettings;
using SummaryType = Syncfusion.Dashboard.Base.Engine.SummaryType;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Grid control rendered using Web Engine..
    /// </summary>
    public partial class DashboardEjGrid : DashboardDataControl
    {
        /// <summary>
        /// Returns the full HTML for the grid, or null when the serialized grid settings come out
        /// empty. The steps run in a fixed order: grid options, columns and side lists, sorting
        /// checks, number formats, selection indices, then script and markup, because each later
        /// step reads the lists and fields the earlier ones fill. The method also writes FitToPage,
        /// SortType, GridSortingMeasureName, GridSortingDimensionName, PreviousColumnName and
        /// ShowWidgetInfo, so calling it changes control state, not only the returned string.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        private string GetGrid()
        {
            // Both template buffers are recreated on each call, so link and summary-row script
            // blocks from an earlier render are not appended again to the new page.
            _linktemplate = new StringBuilder();
            _summaryTemplate = new StringBuilder();
            // Maps the control's settings onto the client grid options. The ActionBegin,
            // ActionComplete and Create strings name client functions; autocompleteEvent is
            // written into the script further down when paging is on. Page size 50 matches the row
            // threshold used for virtual scrolling, and "#pagerTemplate" refers to the pager
            // script block appended near the end. Resize-to-fit needs fit-to-data on and
            // fit-to-page off, text wrap is dropped whenever columns fit to their data, and rows
            // are selectable only when the widget acts as a master filter.
            var gridProperties = new GridProperties()
            {
                AllowSorting = AllowSorting,
                AllowFiltering = AllowFilter,
                AllowResizeToFit = !FitToPage && FitToDataColumnWidth,
                AllowTextWrap = (!FitToDataColumnWidth && AllowTextWrap),
                AllowPaging = AllowPaging,
                PageSettings = new PageSettings() { PageSize = 50, EnableTemplates = true, Template = "#pagerTemplate" },
                EnableAltRow = false,
                ActionBegin = "actionBeginEvent",
                ActionComplete = "autocompleteEvent",
                AllowSelection = IsMasterFilter,
                Create = "widgetRenderComplete"
            };

            // This only changes the selection type; whether rows can be selected at all still
            // comes from IsMasterFilter above.
            if (MultipleSelection)
            {
                gridProperties.Selectiontype = SelectionType.Multiple;
            }
            
            // The two line flags map one to one onto the four GridLines values, and exactly one
            // branch matches any pair of flags, e.g. horizontal on and vertical off gives
            // Horizontal.
            if (ShowHorizontalLine && ShowVerticalLine)
                gridProperties.GridLines = GridLines.Both;
            else if (ShowHorizontalLine && !ShowVerticalLine)
                gridProperties.GridLines = GridLines.Horizontal;
            else if (!ShowHorizontalLine && ShowVerticalLine)
                gridProperties.GridLines = GridLines.Vertical;
            else if (!ShowHorizontalLine && !ShowVerticalLine)
                gridProperties.GridLines = GridLines.None;

            gridProperties.AllowScrolling = true;

            // Outside control design the scroll height is the full canvas height, tile height
            // times row count (e.g. 40 × 12 = 480); inside control design it is the control's own
            // ActualHeight. The width is always one tile width of the designer canvas.
            if (!IsInControlDesign)
                gridProperties.ScrollSettings.Height = _mainWindow.DashboardDesigner.DesignCanvas.TileHeight * _mainWindow.DashboardDesigner.DesignCanvas.RowCount;
            else
                gridProperties.ScrollSettings.Height = ActualHeight;
           gridProperties.ScrollSettings.Width = _mainWindow.DashboardDesigner.DesignCanvas.TileWidth;
            gridProperties.ScrollSettings.AutoHide = false;
            gridProperties.ScrollSettings.EnableTouchScroll = true;
            gridProperties.AllowResizing = true;
            // Fit-to-data wins over fit-to-page: FitToPage is cleared whenever
            // FitToDataColumnWidth is set, and the column widths and the "fitToPage" script
            // variable later read this cleared value. AllowResizeToFit above was computed before
            // this line and already required FitToPage off.
            FitToPage = !FitToDataColumnWidth && FitToPage;
            // Real columns are built only when there is a data engine, an ItemsSource with at
            // least one column, and a report under this control's Tag with at least one column
            // element; otherwise the else branch shows placeholder data. Tag is converted with the
            // invariant culture so the report key does not vary with locale.
            if (DataEngine != null && ItemsSource != null && ItemsSource.Columns.Count > 0 && CurrentDashboardReport.Reports[Convert.ToString(Tag, System.Globalization.CultureInfo.InvariantCulture)] != null 
                && CurrentDashboardReport.Reports[Convert.ToString(Tag, System.Globalization.CultureInfo.InvariantCulture)].ColumnElements != null
                && CurrentDashboardReport.Reports[Convert.ToString(Tag, System.Globalization.CultureInfo.InvariantCulture)].ColumnElements.Count > 0)
            {
                var dashboardReport = CurrentDashboardReport.Reports[Convert.ToString(Tag, System.Globalization.CultureInfo.InvariantCulture)];
                // The grid's data source is the copy of ItemsSource returned by
                // RemoveSpaceandSplChar. FormatDataSource goes through the same method only when
                // it is not null, and it later backs foreign-key columns for custom dates.
                var dataSource = RemoveSpaceandSplChar(ItemsSource);
                FormatDataSource = FormatDataSource != null ? RemoveSpaceandSplChar(FormatDataSource) : FormatDataSource;
                gridProperties.DataSource = dataSource;
                // Virtual scrolling is considered only above 50 rows, the same number as the page
                // size, and is used only when paging is off. For example, 51 rows with paging off
                // enables it, and 51 rows with paging on does not. At 50 rows or fewer the setting
                // keeps its default.
                if (ItemsSource.Rows.Count > 50)
                    gridProperties.ScrollSettings.AllowVirtualScrolling = !AllowPaging;
                gridProperties.Load = "onLoad";
                gridProperties.Locale = "en-US";
                // RowSelected gets the client handler only for master-filter widgets; other
                // widgets send an empty name.
                gridProperties.RowSelected = IsMasterFilter ? "onRowSelected" : "";
                var col = new List<Column>();
                var summaryColumn = new List<SummaryColumn>();

                int maxRows = 0;
                // These three calls run on the report before the lists below are rebuilt. The same
                // three run in the placeholder branch when a report exists.
                RemoveColumNameCollection(dashboardReport);
                SortedListRemoveCollection(dashboardReport);
                RemoveColumnUrlDetails(dashboardReport);
                // maxRows is the largest number of SummaryRowInfos in any summary row; e.g. rows
                // with 2 and 3 infos give 3. It is passed to every summary template's
                // renderTemplate call and stays 0 when row summaries are off.
                if (ShowRowSummary)
                {
                    for (var i = 0; i < SummaryRows.Count; i++)
                    {
                        if (maxRows < SummaryRows[i].SummaryRowInfos.Count)
                            maxRows = SummaryRows[i].SummaryRowInfos.Count;
                    }
                }
                // Measures placed in the row elements also enter SortedColumnList, so they can be
                // chosen as sort measures even though they produce no grid column here. The alias
                // is the caption with the summary type in brackets, e.g. caption "Sales" with Sum
                // gives "Sales (Sum)".
                foreach (SchemaInfo row in dashboardReport.RowElements)
                {
                    if (row.ColumnType == FieldType.Measure || row.ColumnType == FieldType.CalculatedMeasure)
                    {

                        if (SortedColumnList.All(i => i.UniqueColumnName != row.UniqueColumnName))
                        {
                            SortedColumnList.Add(new HeaderAliasPair()
                            {
                                Alias = row.Caption + " (" + row.SummaryType + ")",
                                UniqueColumnName = row.UniqueColumnName
                            });
                        }
                        else
                        {
                            // All returned false, so an entry with this name exists and
                            // FirstOrDefault is not null here; only its alias is refreshed, and
                            // the entry keeps its position in the list.
                            SortedColumnList.FirstOrDefault(i => i.UniqueColumnName == row.UniqueColumnName).Alias =
                                row.Caption + " (" + row.SummaryType + ")";
                        }
                    }
                }
                // One grid column is produced per column element, in report order. The fields
                // name, headerText and temp are shared with the rest of the class and are
                // overwritten on each pass, so after the loop they hold the last column's values.
                foreach (SchemaInfo column in dashboardReport.ColumnElements)
                {
                    name = column.UniqueColumnName;
                    headerText = column.Caption;
                    if (column.ColumnType == FieldType.Measure || column.ColumnType == FieldType.CalculatedMeasure)
                    {
                        // Column measures are registered in SortedColumnList the same way as row
                        // measures above, with a "Caption (SummaryType)" alias.
                        if (SortedColumnList.All(i => i.UniqueColumnName != column.UniqueColumnName))
                        {
                            SortedColumnList.Add(new HeaderAliasPair()
                            {
                                Alias = column.Caption + " (" + column.SummaryType + ")",
                                UniqueColumnName = column.UniqueColumnName
                            });
                        }
                        else
                        {
                            SortedColumnList.FirstOrDefault(i => i.UniqueColumnName == column.UniqueColumnName).Alias =
                                column.Caption + " (" + column.SummaryType + ")";
                        }

                    }
                    // DimensionList gets each dimension or update column once; the sort dimension
                    // is checked against it further down.
                    if (column.ColumnType == FieldType.Dimension || column.ColumnType == FieldType.Update)
                    {
                        if (DimensionList.All(i => i.UniqueColumnName != column.UniqueColumnName))
                        {
                            DimensionList.Add(new HeaderAliasPair
                            {
                                Alias = column.Caption,
                                UniqueColumnName = column.UniqueColumnName
                            });
                        }
                    }
                    // Aggregate wording is added to the header only for non-dimension columns and
                    // only when the connection is not OLAP. For example, Sum on "Sales" gives "Sum
                    // of Sales", or "AGG of Sales" when IsAggregation is set; summary types
                    // without a case leave the caption unchanged.
                    if (column.ColumnType != FieldType.Dimension && column.ColumnType != FieldType.Update && DataEngine.ConnectionType != ConnectionProviderType.OLAP)
                    {
                        switch (column.SummaryType)
                        {
                            case SummaryType.Sum:
                                if (!column.IsAggregation)
                                    headerText = "Sum of " + headerText;
                                else
                                    headerText = "AGG of " + headerText;
                                break;
                            case SummaryType.Average:
                                headerText = "Avg. " + headerText;
                                break;
                            case SummaryType.Count:
                                headerText = "Count of " + headerText;
                                break;
                            case SummaryType.DistinctCount:
                                headerText = "Distinct Count of " + headerText;
                                break;
                            case SummaryType.Max:
                                headerText = "Max. " + headerText;
                                break;
                            case SummaryType.Min:
                                headerText = "Min. " + headerText;
                                break;
                            case SummaryType.Stdev:
                                headerText = "Std. dev. of " + headerText;
                                break;
                            case SummaryType.Stdevp:
                                headerText = "Variance of " + headerText;
                                break;
                            case SummaryType.Weightedavg:
                                headerText = "Wgt. Avg. " + headerText;
                                break;
                        }
                    }

                    // A display-name entry is created only the first time a column is seen. An
                    // entry already present keeps its DisplayName and Caption, and GetDisplayName
                    // below receives the computed headerText alongside the name.
                    if (DisplayNames.All(i => i.UniqueColumnName != name))
                    {
                        DisplayNames.Add(new ColumnDisplayName()
                        {
                            UniqueColumnName = name,
                            Caption = column.Caption,
                            DisplayName = headerText
                        });
                    }

                    // Alignment entries whose column is no longer among the column or KPI elements
                    // are removed. Names are gathered first and removed afterwards, because
                    // removing from ColumnAlignments while enumerating it would throw. This runs
                    // on every pass of the outer loop, but after the first pass nothing is left to
                    // remove.
                    var headers = new ObservableCollection<string>();
                    if (ColumnAlignments != null && ColumnAlignments.Count > 0)
                    {
                        foreach (ColumnAlignment item in ColumnAlignments)
                        {
                            if (dashboardReport.ColumnElements.Concat(dashboardReport.KpiElements)
                                .All(i => i.UniqueColumnName != item.UniqueColumnName))
                            {
                                headers.Add(item.UniqueColumnName);
                            }
                        }
                        if (headers.Count > 0)
                        {
                            foreach (string item in headers)
                            {
                                ColumnAlignments.Remove(ColumnAlignments.FirstOrDefault(i => i.UniqueColumnName == item));
                            }
                        }
                    }
                    // New columns get a default alignment: measures and calculated measures are
                    // centred for both header and text, and everything else is left-aligned.
                    // Existing entries are not touched, so alignment choices stored earlier
                    // survive a re-render.
                    if (ColumnAlignments.All(i => i.UniqueColumnName != name))
                    {
                        ColumnAlignments.Add(new ColumnAlignment()
                        {
                            UniqueColumnName = name,
                            Caption = column.Caption,
                            HeaderAlign = (column.ColumnType == FieldType.Measure || column.ColumnType == FieldType.CalculatedMeasure)
                                ? ColumnAlignment.Alignment.Center
                                : ColumnAlignment.Alignment.Left,
                            TextAlign = (column.ColumnType == FieldType.Measure || column.ColumnType == FieldType.CalculatedMeasure)
                                ? ColumnAlignment.Alignment.Center
                                : ColumnAlignment.Alignment.Left
                        });
                    }

                    // Dimension and update columns get a link-details entry carrying their
                    // caption, once per name.
                    if (column.ColumnType == FieldType.Dimension || column.ColumnType == FieldType.Update)
                    {
                        if (DashboardLinks.ColumnUrlDetailsList.All(i => i.UniqueColumnName != name))
                        {
                            DashboardLinks.ColumnUrlDetailsList.Add(new GridColumnUrlDetails()
                            {
                                UniqueColumnName = name,
                                CaptionName = column.Caption,
                            });
                        }
                    }
                    // When a sort is active and this column is the sorting dimension, the column
                    // records the sort measure's unique name. This runs before the checks further
                    // down that can clear GridSortingDimensionName.
                    if (GridSortingDimensionName != null && SortType != BarChartSortType.Unsorted && column.UniqueColumnName == GridSortingDimensionName.UniqueColumnName)
                    {
                        column.SortMeasureName = GridSortingMeasureName.UniqueColumnName;
                    }
                    // For a custom date with a matching "<name>_DisplayValue" column in
                    // FormatDataSource, the column becomes a foreign-key column: the cell value is
                    // matched in FormatDataSource and that display column is shown. For example,
                    // "Order Date" gives Field and ForeignKeyField "orderdate" and ForeignKeyValue
                    // "orderdate_displayvalue".
                    if (column.IsCustomDateApplied && FormatDataSource.Columns.Contains(column.UniqueColumnName +
                        "_DisplayValue"))
                    {
                        temp = new Column()
                        {
                            Field =
                            Regex.Replace(
                            this.name.ToLowerInvariant().Replace(" ", ""),
                            "[^a-zA-Z0-9_#]+", ""),
                            ForeignKeyField = Regex.Replace(this.name.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+",
                            ""),
                            ForeignKeyValue = Regex.Replace((column.UniqueColumnName + "_DisplayValue").ToLowerInvariant().
                            Replace(" ", ""), "[^a-zA-Z0-9_#]+", ""),
                            DataSource = FormatDataSource,
                            TextAlign = GetTextAlignment(name),
                            HeaderTextAlign = GetHederTextAlignment(name)
                        };
                    }
                    else
                    {
                        // Otherwise the field and the foreign-key field are the same normalized
                        // name, and no separate data source is attached. Normalizing lowercases,
                        // removes spaces, then drops every run of characters outside letters,
                        // digits, underscore and hash, so "Sales ($)" becomes "sales".
                        temp = new Column()
                        {
                            Field = Regex.Replace(this.name.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", ""),
                            ForeignKeyField = Regex.Replace(this.name.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+",
                            ""),
                            TextAlign = GetTextAlignment(name),
                            HeaderTextAlign = GetHederTextAlignment(name)
                        };
                    }
                    temp.HeaderText = GetDisplayName(name, headerText);
                    // Without fit-to-data, cells clip with an ellipsis and use the "#colTip"
                    // template as their tooltip. A fixed width of 100 is set only when fit-to-page
                    // is also off, so fit-to-page leaves column widths to the grid.
                    if (!FitToDataColumnWidth)
                    {
                        if (!FitToPage)
                        {
                            temp.Width = 100;
                        }
                        temp.Tooltip = "#colTip";
                        temp.ClipMode = ClipMode.Ellipsis;


                    }

                    // Date formatting applies to Object and DateTime columns without a custom
                    // date. YYYYMMdd, Custom, DefaultHierarchy, MYear and any value without a case
                    // leave Type and Format unset. DD_MM_YYYY_HH uses the current culture's short
                    // date and long time patterns, e.g. "{0:M/d/yyyy h:mm:ss tt}" under en-US; the
                    // other cases use fixed .NET format strings.
                    if (column.DataType.Equals("Object") || column.DataType.Equals("DateTime") || column.DataType.Equals("datetime"))
                    {
                        if (!column.IsCustomDateApplied)
                        {
                            switch (column.DateTimeFormat)
                            {
                                case DateTimeFormat.YYYYMMdd:
                                case DateTimeFormat.Custom:
                                case DateTimeFormat.DefaultHierarchy:
                                case DateTimeFormat.MYear:
                                    break;
                                case DateTimeFormat.DD_MM_YYYY_HH:
                                    temp.Type = "DateTime";
                                    temp.Format = "{0:" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern + "}";
                                    break;

                                case DateTimeFormat.DD_MM_YYYY:
                                    temp.Type = "DateTime";
                                    temp.Format = "{0:dd/MM/yyyy}";
                                    break;
                                case DateTimeFormat.MM_DD_YYYY:
                                    temp.Type = "DateTime";
                                    temp.Format = "{0:MM/dd/yyyy}";
                                    break;
                                case DateTimeFormat.MMM_YYYY:
                                    temp.Type = "DateTime";
                                    temp.Format = "{0:MMM yyyy}";
                                    break;
                                case DateTimeFormat.MMM:
                                    temp.Type = "DateTime";
                                    temp.Format = "{0:MMM}";
                                    break;
                                case DateTimeFormat.DDD:
                                    temp.Type = "DateTime";
                                    temp.Format = "{0:dddd}";
                                    break;
                                case DateTimeFormat.LongDatePattern:
                                    temp.Type = "DateTime";
                                    temp.Format = "{0:dd/MM/yyyy HH}";
                                    break;
                            }
                        }
                    }
                    // Boolean and String columns are typed "string" so the grid treats them as
                    // text.
                    if (column.DataType.Equals("Boolean") || column.DataType.Equals("String"))
                    {
                        temp.Type = "string";
                    }
                    // For linked dimension columns, a jsrender template wraps the cell in an
                    // "e-gridhyperlink" anchor, and the column points to it through TemplateID.
                    // Date columns pass the value through ~dateFormat, using the column's format
                    // stripped of its "{0:" and "}" wrapper, e.g. "{0:MMM yyyy}" becomes "MMM
                    // yyyy". This relies on the date switch above having already set Type and
                    // Format.
                    if (IsLinked)
                    {
                        if ((column.ColumnType == FieldType.Dimension || column.ColumnType == FieldType.Update) && DashboardLinks != null)
                        {
                            if (CheckLinkPossibility(column))
                            {
                                _linktemplate.Append("<script type=\"text/x-jsrender\" id=\"linktemplate" + Regex.Replace(column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", "") + "\">");
                                if (temp.Type != "DateTime")
                                {
                                    _linktemplate.Append("<a class='e-gridhyperlink'>{{:" + Regex.Replace(column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", "") + "}}</a>");
                                }
                                else
                                {
                                    _linktemplate.Append("{{if ~dateFormat(" + Regex.Replace(column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", "") + ")}}<a class='e-gridhyperlink'>{{:~dateFormat(" + Regex.Replace(column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", "") + ",'" + temp.Format.Replace("{0:", "").Replace("}", "") + "')}}</a>{{/if}}");
                                }
                                _linktemplate.Append("</script>");
                                temp.Template = "true";
                                temp.TemplateID = "#linktemplate" + Regex.Replace(column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", "");
                            }

                        }
                    }

                    // Each column that has a summary row gets a custom summary cell whose template
                    // id is "#summaryrowtemplate" plus the normalized name. The template calls
                    // ~renderTemplate with the raw unique name, not the normalized one, and with
                    // maxRows.
                    if (ShowRowSummary && SummaryRows.Any(i => i.UniqueColumnName == column.UniqueColumnName))
                    {
                        var summaryRow =
                            SummaryRows.Find(i => i.UniqueColumnName == column.UniqueColumnName);
                        var item = new SummaryColumn()
                        {
                            SummaryType = Syncfusion.Dashboard.JavaScript.SummaryType.Custom,
                            DisplayColumn =
                                Regex.Replace(
                                    column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""),
                                    "[^a-zA-Z0-9_#]+", ""),
                            DataMember = Regex.Replace(column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""),
                            "[^a-zA-Z0-9_#]+", ""),
                            Template = "#summaryrowtemplate" + Regex.Replace(column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", "")
                        };
                        summaryColumn.Add(item);
                        _summaryTemplate.Append("<script type=\"text/x-jsrender\" id=\"summaryrowtemplate" + Regex.Replace(column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", "") + "\">");
                        _summaryTemplate.Append("{{:~renderTemplate('" + column.UniqueColumnName + "'," + maxRows + ")}}");
                        _summaryTemplate.Append("</script>");
                    }

                    // The column is appended only after the link and summary handling, so it
                    // carries any template set above.
                    col.Add(temp);
                }

                // KPI elements are added after all column elements, each as its own column with a
                // display name and a caption of the form "<actual> Vs <target>". First throws if
                // the actual or target column cannot be found among the column and row elements.
                if (dashboardReport.KpiElements.Count > 0)
                {
                    foreach (var column in dashboardReport.KpiElements)
                    {
                        if (DisplayNames.All(i => i.UniqueColumnName != column.UniqueColumnName))
                        {
                            DisplayNames.Add(new ColumnDisplayName()
                            {
                                UniqueColumnName = column.UniqueColumnName,
                                DisplayName = column.KpiInfo.DisplayName,
                                Caption = dashboardReport.ColumnElements.Concat(dashboardReport.RowElements).
                                        First(i => i.UniqueColumnName == column.KpiInfo.ActualColumn.UniqueColumName).Caption
                                        + " Vs " +
                                          dashboardReport.ColumnElements.Concat(dashboardReport.RowElements).
                                          First(i => i.UniqueColumnName == column.KpiInfo.TargetColumn.UniqueColumName).Caption
                            });
                        }
                        if (ColumnAlignments.All(i => i.UniqueColumnName != column.UniqueColumnName))
                        {
                            ColumnAlignments.Add(new ColumnAlignment()
                            {
                                UniqueColumnName = column.UniqueColumnName,
                                Caption = column.KpiInfo.DisplayName,
                                TextAlign = ColumnAlignment.Alignment.Center,
                                HeaderAlign = ColumnAlignment.Alignment.Center
                            });
                        }
                        // The "Vs" caption is written again on existing entries, so it follows
                        // changes to the actual or target column even when the entry was kept from
                        // an earlier render.
                        foreach (ColumnDisplayName name in DisplayNames.Where(name => name.UniqueColumnName == column.UniqueColumnName))
                        {
                            name.Caption = dashboardReport.ColumnElements.Concat(dashboardReport.RowElements).
                                        First(i => i.UniqueColumnName == column.KpiInfo.ActualColumn.UniqueColumName).Caption
                                        + " Vs " +
                                          dashboardReport.ColumnElements.Concat(dashboardReport.RowElements).
                                          First(i => i.UniqueColumnName == column.KpiInfo.TargetColumn.UniqueColumName).Caption;
                        }
                        // Unlike column elements, KPI columns set no foreign-key field; only the
                        // normalized field and alignments.
                        temp = new Column()
                        {
                            Field =
                            Regex.Replace(
                            column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""),
                            "[^a-zA-Z0-9_#]+", ""),
                            TextAlign = GetTextAlignment(column.UniqueColumnName),
                            HeaderTextAlign = GetHederTextAlignment(column.UniqueColumnName)
                        };
                        // The resolved header is written back into the KPI info, so the
                        // SortedColumnList alias below and the kpidata sent to the client carry
                        // the same name.
                        temp.HeaderText = GetDisplayName(column.UniqueColumnName, column.KpiInfo.DisplayName);
                        column.KpiInfo.DisplayName = temp.HeaderText;
                        if (!FitToDataColumnWidth)
                        {
                            if (!FitToPage)
                            {
                                temp.Width = 100;
                            }
                            temp.Tooltip = "#colTip";
                            temp.ClipMode = ClipMode.Ellipsis;
                        }
                        col.Add(temp);
                        // Each KPI column can be chosen as a sort measure under its display name,
                        // added once.
                        if (SortedColumnList.All(i => i.UniqueColumnName != column.UniqueColumnName))
                        {
                            SortedColumnList.Add(new HeaderAliasPair()
                            {
                                Alias = column.KpiInfo.DisplayName,
                                UniqueColumnName = column.UniqueColumnName
                            });
                        }
                        // Summary cells for KPI columns follow the same template scheme as for
                        // column elements, with the same maxRows.
                        if (ShowRowSummary && SummaryRows.Any(i => i.UniqueColumnName == column.UniqueColumnName))
                        {
                            var summaryRow =
                                SummaryRows.Find(i => i.UniqueColumnName == column.UniqueColumnName);
                            var item = new SummaryColumn()
                            {
                                SummaryType = Syncfusion.Dashboard.JavaScript.SummaryType.Custom,
                                DisplayColumn =
                                    Regex.Replace(
                                        column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""),
                                        "[^a-zA-Z0-9_#]+", ""),
                                DataMember = Regex.Replace(column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""),
                                "[^a-zA-Z0-9_#]+", ""),
                                Template = "#summaryrowtemplate" + Regex.Replace(column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", "")
                            };
                            summaryColumn.Add(item);
                            _summaryTemplate.Append("<script type=\"text/x-jsrender\" id=\"summaryrowtemplate" + Regex.Replace(column.UniqueColumnName.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", "") + "\">");
                            _summaryTemplate.Append("{{:~renderTemplate('" + column.UniqueColumnName + "'," + maxRows + ")}}");
                            _summaryTemplate.Append("</script>");
                        }
                    }
                    // Any KPI column makes the grid run the client's applygridrowformatting
                    // handler for each bound row.
                    gridProperties.RowDataBound = "applygridrowformatting";
                }

                // Each image-type conditional format adds a narrow column named "<format
                // name>_<normalized column>" at index 0, so the last one added ends up first. Its
                // alignment is looked up with the name field, which at this point still holds the
                // last column element's name from the loop above. A width of 30 is set unless
                // FitToPage is on.
                if (TemplateColumns != null && TemplateColumns.Count > 0)
                {
                    foreach (KeyValuePair<string, ConditionalFormatSettings> pair in TemplateColumns)
                    {
                        if (pair.Value.ConditionalFormats != null && pair.Value.ConditionalFormats.ColumnConditionalFormats != null)
                        {
                            foreach (var item in pair.Value.ConditionalFormats.ColumnConditionalFormats)
                            {
                                if (item.FormatType == ConditionalFormatType.Image)
                                {
                                    temp = new Column() { Field = (item.Name.ToLowerInvariant()) + "_" + Regex.Replace(item.ColumnName.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", ""), HeaderText = item.ColumnName, TextAlign = GetTextAlignment(name), HeaderTextAlign = GetHederTextAlignment(name) };
                                    if (!FitToPage)
                                    {
                                        temp.Width = 30;
                                    }
                                    col.Insert(0, temp);
                                }
                            }
                        }
                    }
                    gridProperties.RowDataBound = "applygridrowformatting";
                }

                // PreviousColumnName is replaced with clones of the current display names, so
                // later edits to DisplayNames do not alter this snapshot.
                PreviousColumnName = new ObservableCollection<ColumnDisplayName>();
                foreach (var name in DisplayNames)
                {
                    PreviousColumnName.Add(name.Clone() as ColumnDisplayName);
                }
                gridProperties.Columns = col;
                // Summaries show only when row summaries are on and at least one summary row
                // exists; all summary columns go into a single client summary row.
                gridProperties.ShowSummary = ShowRowSummary && SummaryRows.Count != 0;
                if (ShowRowSummary && SummaryRows.Count != 0)
                {
                    var summaryRows = new List<Syncfusion.Dashboard.JavaScript.Models.SummaryRow>();
                    summaryRows.Add(new Syncfusion.Dashboard.JavaScript.Models.SummaryRow() { SummaryColumns = summaryColumn });
                    gridProperties.SummaryRows = summaryRows;
                }
                // A sort measure is kept only while it is still listed in SortedColumnList; if it
                // is not, the measure and the sort type are reset to unsorted and no sorted column
                // is sent. Otherwise one sorted column is sent with its normalized field and
                // direction: Ascending maps to ascending, and Descending or any other value maps
                // to descending.
                SortedColumns = new List<SortedColumn>();
                if (GridSortingMeasureName != null && SortType != BarChartSortType.Unsorted)
                {
                    bool contain = false;
                    foreach (var sortedColumn in SortedColumnList)
                    {
                        if (GridSortingMeasureName.UniqueColumnName == sortedColumn.UniqueColumnName)
                        {
                            contain = true;
                        }
                    }
                    if (!contain)
                    {
                        GridSortingMeasureName = null;
                        SortType = BarChartSortType.Unsorted;
                    }
                    else
                    {
                        var item = new SortedColumn()
                        {
                            Field =
                            Regex.Replace(
                            GridSortingMeasureName.UniqueColumnName.ToLowerInvariant()

                            .Replace(" ", ""),
                            "[^a-zA-Z0-9_#]+", ""),
                            Direction = SortType == BarChartSortType.Ascending ? SortOrder.Ascending : SortOrder.Descending
                        };
                        SortedColumns.Add(item);
                    }
                }
                // The sort dimension is likewise dropped, together with the sort type, when it is
                // no longer in DimensionList; it adds no sorted column of its own.
                if (GridSortingDimensionName != null && SortType != BarChartSortType.Unsorted)
                {
                    bool contain = false;
                    foreach (var sortedColumn in DimensionList)
                    {
                        if (GridSortingDimensionName.UniqueColumnName == sortedColumn.UniqueColumnName)
                        {
                            contain = true;
                        }
                    }
                    if (!contain)
                    {
                        GridSortingDimensionName = null;
                        SortType = BarChartSortType.Unsorted;
                    }
                    
                }
                // && binds before ||, so the sort type becomes unsorted when there are no visible
                // and no hidden dimensions, or when no sort measure remains. This runs after
                // SortedColumns is built and changes only SortType.
                if (DimensionCount == 0 && HiddenDimensionCount == 0 || GridSortingMeasureName == null)
                    SortType = BarChartSortType.Unsorted;
                if (SortedColumns != null && SortedColumns.Count > 0)
                    gridProperties.SortedColumns = SortedColumns;

                // Number formats are collected per measure from column, summary and KPI elements
                // into one dictionary keyed by normalized name; Dictionary.Add throws if two of
                // these elements normalize to the same key. StringFormat comes from
                // DashboardEjRangeSlider.GetStringFormat and Culture from GetCustomCulture, while
                // the other members copy the element's FormatProperties.
                GridColumnFormats = new Dictionary<string, EjGridColumnFormat>();
                if (dashboardReport != null && dashboardReport.ColumnElements.Count > 0)
                {
                    foreach (SchemaInfo info in dashboardReport.ColumnElements)
                    {
                        if (info.FormatProperties != null)
                        {
                            if (info.ColumnType == FieldType.Measure || info.ColumnType == FieldType.CalculatedMeasure)
                            {
                                var gridColumnFormat = new EjGridColumnFormat()
                                {
                                    MappingName = Regex.Replace(
                                   info.UniqueColumnName.ToLowerInvariant().Replace(" ", ""),
                                   "[^a-zA-Z0-9_#]+", ""),
                                    StringFormat = DashboardEjRangeSlider.GetStringFormat(info.Format, info.FormatProperties),
                                    Culture = GetCustomCulture(info.Format, info.FormatProperties),
                                    Unit = info.FormatProperties.Unit,
                                    NegativeValueFormat = info.FormatProperties.NegativeValueFormat,
                                    Prefix = info.FormatProperties.Prefix,
                                    DecimalSeparator = info.FormatProperties.DecimalSeparator,
                                    GroupSeparator = info.FormatProperties.GroupSeparator,
                                    Suffix = info.FormatProperties.Suffix
                                };

                                GridColumnFormats.Add(gridColumnFormat.MappingName, gridColumnFormat);
                            }
                        }
                    }
                    // The client's applygridformatting cell handler is attached when there are
                    // number formats, or when TemplateColumns exists and either has entries or the
                    // report has KPI elements.
                    if (GridColumnFormats.Count > 0 || (TemplateColumns != null && (TemplateColumns.Count > 0 || dashboardReport.KpiElements.Count > 0)))
                        gridProperties.QueryCellInfo = "applygridformatting";
                }
                if (dashboardReport != null && dashboardReport.SummaryElements.Count > 0)
                {
                    foreach (SchemaInfo info in dashboardReport.SummaryElements)
                    {
                        if (info.FormatProperties != null)
                        {
                            if (info.ColumnType == FieldType.Measure || info.ColumnType == FieldType.CalculatedMeasure)
                            {
                                var gridColumnFormat = new EjGridColumnFormat()
                                {
                                    MappingName = Regex.Replace(
                                   info.UniqueColumnName.ToLowerInvariant().Replace(" ", ""),
                                   "[^a-zA-Z0-9_#]+", ""),
                                    StringFormat = DashboardEjRangeSlider.GetStringFormat(info.Format, info.FormatProperties),
                                    Culture = GetCustomCulture(info.Format, info.FormatProperties),
                                    Unit = info.FormatProperties.Unit,
                                    NegativeValueFormat = info.FormatProperties.NegativeValueFormat,
                                    Prefix = info.FormatProperties.Prefix,
                                    DecimalSeparator = info.FormatProperties.DecimalSeparator,
                                    GroupSeparator = info.FormatProperties.GroupSeparator,
                                    Suffix = info.FormatProperties.Suffix
                                };

                                GridColumnFormats.Add(gridColumnFormat.MappingName, gridColumnFormat);
                            }
                        }
                    }
                }
                // KPI elements are checked by CustomColumnType, not ColumnType, to decide whether
                // they carry a measure format.
                if (dashboardReport != null && dashboardReport.KpiElements.Count > 0)
                {
                    foreach (SchemaInfo info in dashboardReport.KpiElements)
                    {
                        if (info.FormatProperties != null)
                        {
                            if (info.CustomColumnType == FieldType.Measure || info.CustomColumnType == FieldType.CalculatedMeasure)
                            {
                                var gridColumnFormat = new EjGridColumnFormat()
                                {
                                    MappingName = Regex.Replace(
                                   info.UniqueColumnName.ToLowerInvariant().Replace(" ", ""),
                                   "[^a-zA-Z0-9_#]+", ""),
                                    StringFormat = DashboardEjRangeSlider.GetStringFormat(info.Format, info.FormatProperties),
                                    Culture = GetCustomCulture(info.Format, info.FormatProperties),
                                    Unit = info.FormatProperties.Unit,
                                    NegativeValueFormat = info.FormatProperties.NegativeValueFormat,
                                    Prefix = info.FormatProperties.Prefix,
                                    DecimalSeparator = info.FormatProperties.DecimalSeparator,
                                    GroupSeparator = info.FormatProperties.GroupSeparator,
                                    Suffix = info.FormatProperties.Suffix
                                };

                                GridColumnFormats.Add(gridColumnFormat.MappingName, gridColumnFormat);
                            }
                        }
                    }
                }
            }
            else
            {
                // Placeholder mode uses sample data from ProductSales.GetTempData with four
                // left-aligned columns, whose field and header are "Column" followed by N2leter(i)
                // for i from 1 to 4. They get a width of 100 only when neither fit mode is on.
                gridProperties.DataSource = ProductSales.GetTempData();
                var cols = new List<Column>();
                for (int i = 1; i <= 4; i++)
                {
                    temp = new Column();
                    temp.Field = "Column" + N2leter(i);
                    temp.HeaderText = "Column" + N2leter(i);
                    temp.TextAlign = TextAlign.Left;
                    if (!FitToDataColumnWidth && !FitToPage)
                    {
                        temp.Width = 100;
                    }
                    cols.Add(temp);
                }
                gridProperties.Columns = cols;
                // Even without real columns, a report under this Tag gets the same three clean-up
                // calls as above, and the previous display-name snapshot is emptied.
                if (CurrentDashboardReport != null)
                {
                    var dashboardReport = CurrentDashboardReport.Reports[Convert.ToString(Tag, System.Globalization.CultureInfo.InvariantCulture)];
                    if (dashboardReport != null)
                    {
                        RemoveColumNameCollection(dashboardReport);
                        SortedListRemoveCollection(dashboardReport);
                        RemoveColumnUrlDetails(dashboardReport);
                        if (PreviousColumnName != null)
                            PreviousColumnName.Clear();
                    }
                }
            }

            // The grid options become the JSON passed to ejGrid. The data and measureFormats
            // fields are assigned only when their sources are non-empty, and otherwise keep
            // whatever they held before this call.
            var serializer = new SerializeObject();
            jsonString = serializer.SerializeToJson(gridProperties);
            // The conditional-format settings of all template columns are serialized, in
            // dictionary order, as the client's "template" array.
            if (TemplateColumns != null && TemplateColumns.Count > 0)
            {
                var templateValues = new List<ConditionalFormatSettings>();
                foreach (KeyValuePair<string, ConditionalFormatSettings> pair in TemplateColumns)
                {
                    templateValues.Add(pair.Value);
                }
                {
                    var js = new JavaScriptSerializer();
                    data = js.Serialize(templateValues);
                }
            }
            if (GridColumnFormats != null && GridColumnFormats.Count > 0)
            {
                var js = new JavaScriptSerializer();
                measureFormats = js.Serialize(GridColumnFormats);
            }
            // list holds the row indices to select on load. When SelectedValues has items, only
            // the first value's RowIndex is used; an empty but non-null SelectedValues gives an
            // empty list.
            var list = new List<int>();
            if (SelectedValues != null && SelectedValues.Count > 0)
            {
                list = new List<int> { SelectedValues[0].RowIndex };
            }
            // Without SelectedValues, rows are matched against the active filters. For each
            // filter, date filter values take precedence over dimension filter texts, and each row
            // whose cell text in the filtered column equals one of the values adds its index. An
            // index can appear more than once when several filters match the same row.
            if (SelectedValues == null && SelectedFilterInfo != null && SelectedFilterInfo.Count > 0 && ItemsSource != null)
            {
                //get the selected column details
                List<string> selectedFilter = null;
                for (int i = 0; i < SelectedFilterInfo.Count; i++)
                {
                    if (SelectedFilterInfo[i].DateFilterInfo != null && SelectedFilterInfo[i].DateFilterInfo.DateFilterList.Count > 0)
                    {
                        selectedFilter = SelectedFilterInfo[i].DateFilterInfo.DateFilterList;
                    }
                    else if (SelectedFilterInfo[i].DimensionFilterInfo != null &&
                             SelectedFilterInfo[i].DimensionFilterInfo.Text.Count > 0)
                    {
                        selectedFilter = SelectedFilterInfo[i].DimensionFilterInfo.Text;
                    }
                    if (selectedFilter != null)
                        for (int j = 0; j < ItemsSource.Rows.Count; j++)
                        {
                            DataRow dr = ItemsSource.Rows[j];
                            string column = dr[SelectedFilterInfo[i].UniqueColumnName].ToString();
                            for (int k = 0; k < selectedFilter.Count; k++)
                            {
                                string filterItem = selectedFilter[k];
                                if (string.Equals(column, filterItem))
                                {
                                    list.Add(j);
                                }
                            }
                        }
                }
                // Picks the index repeated most often. For each position, count is how many later
                // positions hold the same index, and >= lets a later value win ties. For example,
                // with [4,4,7,7] position 0 sets 4 with count 1, and position 2 then wins the tie
                // with 7. An empty list yields 0, so the list always ends with exactly one index.
                var count = 0;
                var biggestCount = 0;
                var biggestVal = 0;
                int tempVal = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    int val = list[i];
                    count = 0;
                    tempVal = val;
                    for (int j = i + 1; j < list.Count; j++)
                    {
                        int next = list[j];
                        if (val == next)
                        {
                            tempVal = val;
                            count++;
                        }
                    }
                    if (count >= biggestCount)
                    {
                        biggestCount = count;
                        biggestVal = tempVal;
                    }
                }
                list.Clear();
                list.Add(biggestVal);
            }
            // hiddenColumns sends the normalized names of the row elements. kpidata maps each KPI
            // element's normalized name, trimmed first, to its format properties, KPI info and
            // measure format; ToDictionary throws if two KPI elements share a normalized name.
            // Both are set only when the report is found by name.
            var selectedColumns = new List<string>();
            if (DataEngine != null && Tag != null && CurrentDashboardReport != null)
            {
                _currentReport = CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(Tag, System.Globalization.CultureInfo.InvariantCulture));
                if (_currentReport != null)
                {
                    foreach (SchemaInfo rowcolumninfo in _currentReport.RowElements)
                    {
                        selectedColumns.Add(Regex.Replace(rowcolumninfo.UniqueColumnName.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", ""));
                    }
                    var js = new JavaScriptSerializer();
                    hiddenColumnInfo = js.Serialize(selectedColumns);
                    var kpiProperties =
                              _currentReport.KpiElements.Where(i => i.KpiInfo != null)
                                    .Select(i => new KeyValuePair<string, KpiProperties>(
                                            Regex.Replace(i.UniqueColumnName.Trim().ToLowerInvariant().
                                            Replace(" ", ""),
                                    "[^a-zA-Z0-9_#]+", ""), new KpiProperties
                                    {
                                        FormatProperties = i.FormatProperties,
                                        KpiInfo = i.KpiInfo,
                                        MeasureFormat = i.Format
                                    })).ToDictionary(t => t.Key, t => t.Value);
                    kpidata = js.Serialize(kpiProperties);
                }
            }

            // From here the script and markup are assembled, and nothing is produced if the grid
            // JSON is empty. Missing hidden columns and KPI data are sent as the literal 0, so the
            // client variables are always defined.
            if (!String.IsNullOrEmpty(jsonString))
            {
                // Setting culture for serializing numbers with separators according to culture
                System.Globalization.CultureInfo defaultCultureInfo =
                    System.Globalization.CultureInfo.CurrentCulture;
                string jScript = String.Empty;
                hiddenColumnInfo = string.IsNullOrEmpty(hiddenColumnInfo) ? "0" : hiddenColumnInfo;
                kpidata = string.IsNullOrEmpty(kpidata) ? "0" : kpidata;
                // The summary table is serialized through SerializeTable only when it has rows;
                // otherwise it is sent as "0".
                string raw = SummaryDataSource != null && SummaryDataSource.Rows.Count != 0 ? new JavaScriptSerializer().Serialize(SerializeTable(SummaryDataSource)) : "0";
                jScript = jScript + "\n var fitToPage=" + FitToPage.ToString().ToLower() +
                                ";";
                // The four script variants differ in what they declare. With template columns,
                // "template" carries the serialized format settings; otherwise it is 0. When
                // measureFormats is empty, "0" is appended directly after it, so "columnformats"
                // becomes 0. The variants used with template columns or KPI elements also bind
                // mouse handlers that show and hide a tooltip over "e-progressbar" cells. Each
                // variant sets window.formatCulture to the current culture name and calls ejGrid
                // on "#container" inside a jQuery ready callback.
                if (TemplateColumns != null && TemplateColumns.Count > 0)
                {
                    if (!string.IsNullOrEmpty(measureFormats))
                    {
                        jScript = jScript + "\n var id=0;\n var columnformats=" + measureFormats +
                                  ";\n var template="
                                  + data +
                                  " ;\n window.formatCulture = '" + defaultCultureInfo.Name + "';\n var hiddenColumns=" + hiddenColumnInfo + " ;\n var kpidata=" + kpidata + " ;\n var summaryDatasource=" + raw + " ;\n var summaryColumnInfos=" + new JavaScriptSerializer().Serialize(SummaryRows) + ";\n $(function () { $(\"#container\").ejGrid(" +
                                  jsonString + "); " +
                                   "\n $('#container').on( 'mousemove', 'td .e-progressbar', window.showGridToolTip);\n$('#container').on( 'mouseleave', 'td .e-progressbar', window.hideGridToolTip);});";


                    }
                    else
                    {

                        jScript = jScript + "\n var id=0;\n var columnformats=" + measureFormats +
                                  "0;\n var template=" + data +
                                  " ;\n window.formatCulture = '" + defaultCultureInfo.Name + "'; \n var hiddenColumns=" + hiddenColumnInfo + " ;\n var kpidata=" + kpidata + " ;\n var summaryDatasource=" + raw + " ;\n var summaryColumnInfos=" + new JavaScriptSerializer().Serialize(SummaryRows) + ";\n $(function () { $(\"#container\").ejGrid(" +
                                  jsonString + ");" +
                                   "\n $('#container').on( 'mousemove', 'td .e-progressbar', window.showGridToolTip);\n$('#container').on( 'mouseleave', 'td .e-progressbar', window.hideGridToolTip);});";

                    }

                }
                else
                {
                    if (_currentReport != null && _currentReport.KpiElements != null && _currentReport.KpiElements.Count > 0)
                        if (!string.IsNullOrEmpty(measureFormats))
                        {
                            jScript = jScript + "\n var id=0;\n var columnformats=" + measureFormats +
                                      ";\n var template=0" +
                                      ";\n window.formatCulture = '" + defaultCultureInfo.Name + "';\n var hiddenColumns=" + hiddenColumnInfo + " ;\n var kpidata=" + kpidata + " ;\n var summaryDatasource=" + raw + " ;\n var summaryColumnInfos=" + new JavaScriptSerializer().Serialize(SummaryRows) + ";\n $(function () { $(\"#container\").ejGrid(" +
                                      jsonString + "); " +
                                       "\n $('#container').on( 'mousemove', 'td .e-progressbar', window.showGridToolTip);\n$('#container').on( 'mouseleave', 'td .e-progressbar', window.hideGridToolTip);});";


                        }
                        else
                        {

                            jScript = jScript + "\n var id=0;\n var columnformats=" + measureFormats +
                                      "0;\n var template=0" +
                                      ";\n window.formatCulture = '" + defaultCultureInfo.Name + "'; \n var hiddenColumns=" + hiddenColumnInfo + " ;\n var kpidata=" + kpidata + " ;\n var summaryDatasource=" + raw + " ;\n var summaryColumnInfos=" + new JavaScriptSerializer().Serialize(SummaryRows) + ";\n $(function () { $(\"#container\").ejGrid(" +
                                      jsonString + ");" +
                                       "\n $('#container').on( 'mousemove', 'td .e-progressbar', window.showGridToolTip);\n$('#container').on( 'mouseleave', 'td .e-progressbar', window.hideGridToolTip);});";

                        }
                    else if (!string.IsNullOrEmpty(measureFormats))
                    {

                        jScript = jScript + "\n var id=0;\n var template=0;\n var columnformats=" +
                                  measureFormats +
                                  ";\n window.formatCulture = '" + defaultCultureInfo.Name + "';\n var hiddenColumns=" + hiddenColumnInfo + " ;\n var kpidata=" + kpidata + " ;\n var summaryDatasource=" + raw + " ;\n var summaryColumnInfos=" + new JavaScriptSerializer().Serialize(SummaryRows) + ";\n $(function () {$(\"#container\").ejGrid(" +
                                  jsonString + ");});";

                    }
                    else
                    {
                        jScript = jScript + "\n var id=0;\n var template=0;\n var columnformats=" +
                                  measureFormats + "0;\n window.formatCulture = '" + defaultCultureInfo.Name + "';\n var hiddenColumns=" + hiddenColumnInfo + " ;\n var kpidata=" + kpidata + " ;\n var summaryDatasource=" + raw + " ;\n var summaryColumnInfos=" + new JavaScriptSerializer().Serialize(SummaryRows) + ";\n $(function () {$(\"#container\").ejGrid(" +
                                  jsonString + ");});";
                    }
                }

                // Every variant ends with the "});" that closes the ready callback. Cutting at its
                // last occurrence reopens the callback, so the pager and selection code below runs
                // inside it; the closing is appended again afterwards.
                var lastIndexClosing = jScript.LastIndexOf("});", StringComparison.Ordinal);
                jScript = jScript.Substring(0, lastIndexClosing);

                // Handles keys in the pager's page box: key codes 65 and above are blocked, and
                // Enter clamps the typed page to 1..totalPages before going there. For example, 12
                // with 8 pages goes to page 8, and 0 goes to page 1. Non-numeric input restores
                // the current page number.
                if (AllowPaging)
                {
                    string EnterKey = "\n $(\".currentPage\").keydown(function (e) {\n" +
                                          " if(e.keyCode >= 65) {\n return false; }\n" +
                                          " else if (e.keyCode === 13) {\n var gridObj = $(\"#container\").data(\"ejGrid\"); \n var pagerContainer = $(\"#container\");\n var val = parseInt(pagerContainer.find(\".currentPage\").val());\n" +
                                          " if (val > gridObj.model.pageSettings.totalPages){\n" +
                                          " val = gridObj.model.pageSettings.totalPages; }\n" +
                                          " if (val <= 0){\n" +
                                          " val = 1;}\n" +
                                          " if (isNaN(val)){\n" +
                                          " val = gridObj.model.pageSettings.currentPage;\n" +
                                          " pagerContainer.find(\".currentPage\").val(gridObj.model.pageSettings.currentPage); }\n" +
                                          " else {\n" +
                                          " gridObj.gotoPage(val); }\n" +
                                          " return false;\n } }); ";
                    jScript = jScript + EnterKey;
                }

                // Inside the callback, this adds resize handling, selection of the chosen rows
                // (e.g. "SelectRows([3])") and the summary row info, then "});" closes the
                // callback.
                jScript = jScript + "windowSizeChanged(); SelectRows(" +
                                  new JavaScriptSerializer().Serialize(
                                      list) + "); window.SummaryColumnsInfo =" + new JavaScriptSerializer().Serialize(SummaryRows) + ";});";

                // autocompleteEvent, named as ActionComplete in the grid options, is defined
                // outside the callback as a global function. It fills the pager text with
                // localized page and item words, and resets the page box to 1 on first render. On
                // each paging action it toggles the disabled classes of the previous and next
                // icons at the first and last page.
                if (AllowPaging)
                {
                    string val = "function autocompleteEvent(args) {\n" +
                            " var pagerContainer = $(\"#container\");\n" +
                            " pagerContainer.find('.emptyText').text('of');\n" +
                            " pagerContainer.find('.pageCount').text(this.model.pageSettings.totalPages + ' " +
                            ResourceWrapper.Pages + "');\n" +
                            " pagerContainer.find('.rowCount').text(' - ' + this.model.pageSettings.totalRecordsCount +' " +
                            ResourceWrapper.Items + "'); \n" +
                            " if (this.initialRender) " +
                            " pagerContainer.find(\".currentPage\").val(1);\n" +
                            " if (this.model.pageSettings.currentPage === this.model.pageSettings.totalPages){ \n" +
                            " this.element.find('.e-nextpage').addClass('e-nextpagedisabled').removeClass('e-nextpage'); }\n" +
                            " if (args.requestType == 'paging') {\n" +
                            " if (this.model.pageSettings.currentPage === this.model.pageSettings.totalPages) {\n" +
                            " this.element.find('.e-nextpage').addClass('e-nextpagedisabled').removeClass('e-nextpage');\n" +
                            " } else {\n" +
                            " this.element.find('.e-nextpagedisabled').addClass('e-nextpage').removeClass('e-nextpagedisabled');\n" +
                            " }\n" +
                            " if (this.model.pageSettings.currentPage === 1) {\n" +
                            " this.element.find('.e-prevpage').addClass('e-prevpagedisabled e-disable').removeClass('e-prevpage');\n" +
                            " } else {\n" +
                            " this.element.find('.e-prevpagedisabled').addClass('e-prevpage').removeClass('e-prevpagedisabled e-disable');\n" +
                            " }\n" +
                            " pagerContainer.find(\".currentPage\").val(this.model.pageSettings.currentPage);\n" +
                            " }\n" +
                            " }";
                    jScript += val;
                }
                // The link and summary templates, the "#pagerTemplate" block when paging is on,
                // and the "#colTip" block are written into the page, so the template ids set in
                // the grid options refer to them; the script follows the container div.
                var builder = new StringBuilder();

                builder.Append(
                                "<body style='overflow:hidden;' class='e-dashboardviewer'>");

                builder.Append(_linktemplate);
                builder.Append(_summaryTemplate);
                builder.Append(
                    "<div class='e-dbrd-control dashboardGridControl' id=\"container\"" +
                    "style=\"height:" + 100 + "%;" +
                    "width:" + 100 + "%;\"" + "/>");
                if (AllowPaging)
                {
                    string val = " <script type=\"text /javascript\" id=\"pagerTemplate\">\n" +
                      " <div class=\"dashboard_grid_pagerAlignment pager_marginClass\"> \n" +
                      " <input  class=\"currentPage dashboard_grid_pagerInput dashboard_grid_pagerAlignment\"  type=\"text\"/>\n" +
                      " </div>\n" +
                       " <div class =\"totalPages dashboard_grid_pagerAlignment\">\n" +
                       " <span class=\"emptyText dashboard_grid_pagerAlignment pager_marginClass\"></span>\n" +
                       " <span class=\"pageCount dashboard_grid_pagerAlignment pager_marginClass\"></span>\n" +
                        " <span class =\"rowCount dashboard_grid_pagerAlignment\" ></span >\n" +
                        " </div>\n" +
                        " <div class =\"pageNavigationContainer\" style=\"padding-top:2px;\">\n" +
                        " <div>\n" +
                        " <div class=\"e-prev e-icon e-arrowheadleft-2x e-prevpagedisabled e-disable dashboard_grid_pagerAlignment\" title=" + "'" + ResourceWrapper.PreviousPage + "'" + "></div>\n" +
                        "</div>\n" +
                         " <div>\n" +
                         " <div class=\"e-nextpage e-icon e-arrowheadright-2x e-default dashboard_grid_pagerAlignment\" title=" + "'" + ResourceWrapper.NextPage + "'" + "></div>\n" +
                        " </div>\n" +
                        " </div>\n" +
                        "</script>";
                    builder.Append(val);
                }
                builder.Append("<script type=" + '"' + "text/template" + '"' + " id=" + '"' + "colTip" + '"' + ">" + "{{:value}}" + "</script>");
                builder.Append(
                                "<script type=" + '"' + "text/javascript" + '"' +
                                " language=" + '"' + "javascript" + '"' + ">");
                builder.Append(jScript);
                builder.Append("</script>");
                builder.Append("</body>");
                // An empty but configured data source still returns the grid page and also sets
                // ShowWidgetInfo.
                if (ItemsSource != null && ItemsSource.Rows.Count == 0 && IsControlConfigured)
                    ShowWidgetInfo = true;

                return builder.ToString();

            }
            // Reached only when SerializeToJson yields a null or empty string.
            return null;
        }
    }
}
