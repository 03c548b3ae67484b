/*
 * Shows the distinct values of a report's first column as a list box, drawn by generating an HTML
 * page that hosts the ejListBox jQuery widget inside an embedded browser. When the data engine's
 * active columns change, DataEngineActiveColumnsChanged fills ItemsSource, DisplayItemsSource and
 * HiddenItemsSource from the query result and then calls Refresh. ListBodyString and
 * InnerHtmlTextString turn those lists and the stored filter selection into the page body.
 * GenerateControlString adds the script and stylesheet head, writes the page to a per-instance
 * HTML file and returns its path. Selections made in the page come back as console messages tagged
 * "#LBValues#", which OnConsoleMessageChanged turns into SelectedValues and SelectedFilterInfo;
 * ShowCheckBox decides whether an "All" row sits at index 0.
 */
#region using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.Models;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

using Syncfusion.Dashboard.Base.Report;
using DashboardApplication.Views;
using DashboardApplication.DesignLayout;
using Syncfusion.Dashboard.Base.Data;

#endregion

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// List box widget that renders the filter items in an embedded browser.
    /// </summary>
    public class DashboardEjListBox : DashboardDataControl
    {
       #region constructor

       /// <summary>
       /// Initializes a new instance of the DashboardEjListBox class.
       /// </summary>
        public DashboardEjListBox()
        {
            // Each handler is removed before it is added, so it ends up attached exactly once.
            this.SizeChanged -= DashboardEjListBox_SizeChanged;
            this.SizeChanged += DashboardEjListBox_SizeChanged;
            this.Loaded -= DashboardEjListBox_Loaded;
            this.Loaded += DashboardEjListBox_Loaded;

            // Defaults for a new widget: outside control design, so the browser is disabled when
            // loaded; acting as a master filter; and tagged with the EjListBox control type.
            IsInControlDesign = false;
            IsMasterFilter = true;
            ControlType = ControlTypeConstants.EjListBox;
        }

       /// <summary>
       /// On load the browser takes input only while the widget is in control design. If the
       /// browser has not finished initializing, Refresh is called so the page gets built.
       /// </summary>
       private void DashboardEjListBox_Loaded(object sender, RoutedEventArgs e)
       {
           if (WebBrowser != null )
           {
               WebBrowser.IsEnabled = IsInControlDesign;
               if (!WebBrowser.IsBrowserInitialized)
                   Refresh();
           }
       }

       /// <summary>
        /// Event declaration for template to be applied.
        /// </summary>
        internal event ApplyTemplateCompleteEventHandler ApplyTemplateCompleted;

       /// <summary>
       /// Generates an deep copy of an object.
       /// </summary>
       /// <returns>Object of type IDashboardItem.</returns>
        public override IDashboardItem Clone()
        {
            // The list-typed members (SelectedValues, SelectedFilterInfo, topMeasureSchemas) are
            // assigned by reference, so the clone and the original share the same list objects.
            // ShowCheckBox is set after SelectedValues. If that changes it from false to true
            // while DataEngine is set, its change callback resets the clone's SelectedValues to
            // null.
            DashboardEjListBox cloneObj = new DashboardEjListBox();
            cloneObj.DataEngine = this.DataEngine;
            cloneObj.CurrentDashboardReport = this.CurrentDashboardReport;
            cloneObj.Background = this.Background;
            cloneObj.ToolTip = this.ToolTip;            
            cloneObj.IgnoreMasterFilter = this.IgnoreMasterFilter;            
            cloneObj.ControlColumn = this.ControlColumn;
            cloneObj.SelectedValues = this.SelectedValues;
            cloneObj.topMeasureSchemas = this.topMeasureSchemas;
            cloneObj.ShowCheckBox = ShowCheckBox;
            cloneObj.IsInFilterZone = IsInFilterZone;
            cloneObj.IsMasterFilter = IsMasterFilter;
            cloneObj.SelectedFilterInfo = SelectedFilterInfo;
            cloneObj.IsUserSetValue = IsUserSetValue;
            cloneObj.ActionCollection = ActionCollection;
            return cloneObj;
        }

        /// <summary>
        /// IsReset stays true while the defaults are restored and Reset runs, and is cleared
        /// afterwards. Setting ShowCheckBox to false here goes through its change callback, which
        /// adds an undo entry and may clear the selection and refresh.
        /// </summary>
        public override void ResetProperties()
        {
            IsReset = true;
            IgnoreMasterFilter = false;
            IsMasterFilter = true;
            IsCrossDataSourceFilter = false;
            ShowCheckBox = false;
            Reset();
            IsReset = false;
        }

        /// <summary>
        /// Clearing both the loaded filter info and the live selection leaves ListBodyString with
        /// no checked indices. A checkbox list then renders fully checked (CheckAll), and a
        /// single-selection list renders with no selected item.
        /// </summary>
        public override void ClearFilter()
        {
            SelectedFilterInfo = null;
            SelectedValues = null;
            Refresh();
        }
        #endregion

        #region Variable Declaration

        /// <summary>
        /// Fixed page prefix that GetHtmlString places before the head contents. The root html
        /// element is sized to fill the browser, and the body and the closing html tag are appended
        /// after the head.
        /// </summary>
        private const string BeforeHeadHtml = "<!-- saved from url=(0014)about:internet -->\n<!DOCTYPE html>\n<html xmlns=\"http://www.w3.org/1999/xhtml\" style='height:100%;width:100%;'>\n<head>\n";

        /// <summary>
        /// Set to true after every selection message from the page. While it is true,
        /// DataEngineActiveColumnsChanged keeps the existing SelectedValues when new rows arrive
        /// instead of clearing them.
        /// </summary>
        internal bool IsUserSetValue;

        /// <summary>
        /// Unique name of the report's first column element, or empty when there is none.
        /// DataEngineActiveColumnsChanged updates it, and ListBodyString publishes it to the page
        /// as window.UniqueColumnName.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private string ColumnName;

        /// <summary>
        /// Unique name of the report's first row element. It is used to read the hidden value out
        /// of each data row, is published as window.HiddenUniqueColumnName, and is blanked when no
        /// rows arrive.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private string HiddenColumnName;

        #endregion
        
        #region Properties

        #region Dependency Properties

        /// <summary>
        /// Item collection for Combobox to set and get the binding items source values.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items", typeof(List<ItemSourceFields>), typeof(DashboardEjListBox),
                                        new PropertyMetadata(null));

       /// <summary>
       /// Gets or sets the source for in-chart filtering.
       /// </summary>
        internal List<string> ItemsSource { get; set; }

       /// <summary>
       /// Gets or sets the display value as the source for in-chart filtering.
       /// </summary>
        internal List<string> DisplayItemsSource { get; set; }
       /// <summary>
       /// Gets or sets the hidden value as the source for in-chart filtering.
       /// </summary>
        internal List<string> HiddenItemsSource { get; set; }

       /// <summary>
       /// Gets or sets the item source fields.
       /// </summary>
        private List<ItemSourceFields> Items
        {
            get { return (List<ItemSourceFields>) GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

       /// <summary>
       /// Gets or sets the control column.
       /// </summary>
        internal string ControlColumn { get; set; }

       /// <summary>
       /// Selected value to be maintained and dependency property to be set for saving and loading the report.
       /// </summary>
       public static readonly DependencyProperty SelectedValuesProperty =
            DependencyProperty.Register("SelectedValues", typeof(List<ItemSelection>), typeof(DashboardEjListBox),
                                        new PropertyMetadata(null));

       /// <summary>
       /// Gets or sets the selected values.
       /// </summary>
       public List<ItemSelection> SelectedValues
        {
            get { return (List<ItemSelection>) GetValue(SelectedValuesProperty); }
            set { SetValue(SelectedValuesProperty, value); }
        }

       /// <summary>
       /// SelectedFilterInfo to be set through dependency property value for applying initial selection filter though loading.
       /// </summary>
       public static readonly DependencyProperty SelectedFilterInfoProperty =
            DependencyProperty.Register("SelectedFilterInfo", typeof(List<SelectedFilterValue>), typeof(DashboardEjListBox),
                                        new PropertyMetadata(null));

       /// <summary>
       /// Gets or sets the selected filter info.
       /// </summary>
       public List<SelectedFilterValue> SelectedFilterInfo
        {
            get { return (List<SelectedFilterValue>) GetValue(SelectedFilterInfoProperty); }
            set { SetValue(SelectedFilterInfoProperty, value); }
        }

        /// <summary>
        /// Backing field. ResetInitialSelectionFilter fills it from the first column's date format,
        /// or DateTimeFormat.Default when there is no column.
        /// </summary>
        private DateTimeFormat _currentDateFormat;

       /// <summary>
       /// Gets or sets the dateformat of engine data source.
       /// </summary>
       public DateTimeFormat CurrentDateFormat
        {
            get { return _currentDateFormat; }
            set { _currentDateFormat = value; }
        }

       /// <summary>
       /// IsCrossDataSourceFilter to set as true for blending; otherwise false for synchronous filtering when damage those control.
       /// </summary>
       public static readonly DependencyProperty IsCrossDataSourceFilterProperty =
            DependencyProperty.Register("IsCrossDataSourceFilter", typeof (bool), typeof (DashboardEjListBox),
                                        new PropertyMetadata(true, (obj, args) =>
                                                                       {
                                                                           // A change only marks the widget dirty; no refresh
                                                                           // is started here. The registered default is true.
                                                                           var ejListBox = obj as DashboardEjListBox;
                                                                           if (ejListBox != null) ejListBox.IsDirty = true;
                                                                       }));
        /// <summary>
        /// Gets or sets a value indicating whether [is cross data source filter].
        /// </summary>
        public bool IsCrossDataSourceFilter
        {
            get { return (bool)GetValue(IsCrossDataSourceFilterProperty); }
            set { SetValue(IsCrossDataSourceFilterProperty, value); }
        }
        private bool isRendered = false;
        /// <summary>
        /// Gets or sets a value indicating whether is the control rendered.
        /// </summary>
        public bool IsRendered
        {
            get
            {
                return isRendered;
            }
            set
            {
                // PropertyChanged is raised on every assignment, even when the value does not
                // change.
                isRendered = value;
                OnPropertyChanged("IsRendered");
            }
        }
       /// <summary>
       /// IsInFilterZone to set True if the widget in filter zone.
       /// </summary>
       public static readonly DependencyProperty IsInFilterZoneProperty =
            DependencyProperty.Register("IsInFilterZone", typeof(bool), typeof(DashboardDesigner),
                                        new PropertyMetadata(true));
       /// <summary>
       /// Gets or sets a value indicating whether the control is in filter zone.
       /// </summary>
       public bool IsInFilterZone
       {
           get { return (bool)GetValue(IsInFilterZoneProperty); }
           set { SetValue(IsInFilterZoneProperty, value); }
       }
       /// <summary>
       /// ShowCheckBox to set to True if the ShowCheckBox option is enabled.
       /// </summary>
       public static readonly DependencyProperty ShowCheckBoxProperty =
            DependencyProperty.Register("ShowCheckBox", typeof(bool), typeof(DashboardEjListBox),
                                        new PropertyMetadata(false, (Obj, Args) =>
            {
                // Change callback for ShowCheckBox. The callback ends in Refresh except in the
                // relative-date case handled below.
                DashboardEjListBox ejListBox = Obj as DashboardEjListBox;
                if (ejListBox != null)
                {
                    // The old and new values are recorded for undo before any other effect.
                    ejListBox.AddToUndoStack(ejListBox, "ShowCheckBox", Args.OldValue, Args.NewValue);
                    ejListBox.IsDirty = true;
                    // Any current selection is dropped whenever a data engine is bound. This is
                    // because checkbox mode keeps a list of checked items while single mode keeps
                    // one selected index.
                    if(ejListBox.DataEngine!= null)
                        ejListBox.SelectedValues = null;
                    // Turning checkboxes on for a report whose first column uses the Relative date
                    // format switches that column to YearMonthDay and clears its relative items.
                    // It then asks the designer to re-notify the active column change. In that
                    // case the method returns without calling Refresh.
                    if (((bool)Args.NewValue) && ejListBox.DataEngine!= null && ejListBox.Tag != null && ejListBox.CurrentDashboardReport != null)
                    {
                        // Tag holds the report name used as the key into Reports, here and
                        // throughout this class.
                        RelationalReport currentReport = ejListBox.CurrentDashboardReport.Reports[Convert.ToString(ejListBox.Tag, CultureInfo.InvariantCulture)];
                        if (currentReport!=null && currentReport.ColumnElements.Count > 0 && currentReport.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Relative)
                        {
                            currentReport.ColumnElements[0].DateTimeFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.YearMonthDay;
                            currentReport.ColumnElements[0].RelativeDateItems.Clear();
                            if ((Application.Current.MainWindow as MainWindow).DashboardDesigner != null)
                                (Application.Current.MainWindow as MainWindow).DashboardDesigner.NotifyActiveColumnChanged(ejListBox.DataEngine, ejListBox.CurrentDashboardReport);
                            return;
                        }
                    }
                    // Every other case, including turning checkboxes off, just rebuilds the page.
                    ejListBox.Refresh();
                }
            }));
       /// <summary>
       /// IsNewDashboardEjListBox is to set default property value as true and disable the rendering for this control on application loading
       /// This is done for corrent rendering on switching the tabs in designer page.
       /// </summary>
       public static readonly DependencyProperty IsNewDashboardEjListBoxProperty =
            DependencyProperty.Register("IsNewDashboardEjListBox", typeof(bool), typeof(DashboardEjListBox), new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets a value indicating whether this ListBox control is in dashboard ejlistbox widget.
        /// This is done for correct rendering of the widget on switching the tabs in designer page.
        /// </summary>
        public bool IsNewDashboardEjListBox
        {
            get { return (bool)GetValue(IsNewDashboardEjListBoxProperty); }
            set { SetValue(IsNewDashboardEjListBoxProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show check box].
        /// </summary>
        public bool ShowCheckBox
       {
           get { return (bool)GetValue(ShowCheckBoxProperty); }
           set { SetValue(ShowCheckBoxProperty, value); }
       }
       private List<SchemaInfo> topMeasureSchemas = new List<SchemaInfo>();
        /// <summary>
        /// Ten placeholder items. They are shown when ItemsSource is null, and they replace an
        /// input consisting of the single value "Empty".
        /// </summary>
        private List<string> defaultData = new List<string> { "Item1", "Item2", "Item3", "Item4", "Item5", "Item6", "Item7", "Item8", "Item9", "Item10" };

       /// <summary>
       /// Refreshes the items when the active columns of the data engine change.
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="args"></param>
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // The sender is read as the DashboardReport that owns the reports keyed by Tag and
            // exposes the currently active report.
            DashboardReport parentReport = sender as DashboardReport;
            // The hosting ControlDesigner, if there is one, shows the restricted-records notice
            // when the engine reports the data as filtered and hides it otherwise.
            ControlDesigner UsercontrolDesigner = ResizingAdorner.FindParent<ControlDesigner>(this);
            if (UsercontrolDesigner != null)
            {
                if (args.IsFiltered)
                    UsercontrolDesigner.WidgetDataRestrictionInfo = Visibility.Visible;
                else
                    UsercontrolDesigner.WidgetDataRestrictionInfo = Visibility.Collapsed;

                UsercontrolDesigner.WidgetDataRestrictionInfoText = DashboardApplication.Localization.ResourceWrapper.WidgetsDataRestrictedRecordsAlert;
            }

              // Names of the data sources blended with the active report. The list stays empty
              // unless a data engine is bound, and an empty list disables the data-source check
              // below.
              List<string> schemaNames = new List<string>();
              if (this.DataEngine != null)
                  schemaNames = DashboardApplication.DataConnection.ViewModel.DataDesignViewModel.GetBlendingDataSourcesAndSchemas(parentReport.ActiveReport).Item1;
            // With args and an active report present, the event is ignored in three cases. These
            // are: the widget has no Tag; blending names exist but do not include the active
            // report's data source; or the active report is a different report from the one named
            // by Tag.
            if (args != null && parentReport.ActiveReport != null
                && (this.Tag == null || (schemaNames.Count > 0 && !schemaNames.Contains(parentReport.ActiveReport.DataSourceName)) || (this.Tag != null && parentReport.ActiveReport.ReportName != this.Tag.ToString())))
                return;

            // The base class processes the change before this widget rebuilds its own item lists.
            base.DataEngineActiveColumnsChanged(sender, args);

            if (parentReport.ActiveReport != null && this.DataEngine != null)
            {
                // All three lists are recreated, so entries from earlier data never mix with the
                // new ones.
                ItemsSource = new List<string>();
                DisplayItemsSource = new List<string>();
                HiddenItemsSource = new List<string>();
                RelationalReport currentReport = parentReport.Reports[this.Tag.ToString()];
                if (currentReport != null)
                {
                    // The widget counts as configured exactly when a column element exists. Both
                    // names fall back to empty strings when their element collection is empty.
                    IsControlConfigured = currentReport.ColumnElements.Count > 0;
                    ColumnName = currentReport.ColumnElements.Count > 0 ? currentReport.ColumnElements[0].UniqueColumnName : "";
                    HiddenColumnName = currentReport.RowElements.Count > 0 ? currentReport.RowElements[0].UniqueColumnName : "";
                }
                // For a DateTime column in Relative format, the items are the display texts of the
                // column's relative date items. No rows are read, no hidden or display lists are
                // filled, and ActiveControlTable is left unchanged.
                if (currentReport.ColumnElements.Count > 0 && currentReport.ColumnElements[0].DataType == "DateTime" &&
                    currentReport.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Relative)
                {
                    ItemsSource.Clear();
                    if (currentReport.ColumnElements[0].RelativeDateItems != null)
                        currentReport.ColumnElements[0].RelativeDateItems.ForEach(item => ItemsSource.Add(item.DisplayText));
                }
                else
                {
                    // Only a DataTable with at least one row fills the lists. The first column of
                    // each row is the item value: rows ("East"), (DBNull), ("  ") give ItemsSource
                    // ["East", "(Null)", "(Blanks)"].
                    if (args.ItemsSource is DataTable && (args.ItemsSource as DataTable).Rows.Count > 0)
                    {
                        DataTable dt = args.ItemsSource as DataTable;
                        // With a custom date format, the table is replaced by the formatted copy.
                        // Display values, read from the second column of each row, are collected
                        // only when that copy has a "<column>_DisplayValue" column and the report
                        // has no row element.
                        if (currentReport != null && currentReport.ColumnElements.Count > 0 && currentReport.ColumnElements[0].IsCustomDateApplied)
                            dt = RelationalEngine.AdvancedCustomDateFormatValues(dt, currentReport.ColumnElements);
                        var isCustomDatApplied = (currentReport.ColumnElements.Count > 0 && (currentReport.ColumnElements[0].IsCustomDateApplied && dt.Columns.Contains(currentReport.ColumnElements[0].UniqueColumnName + "_DisplayValue")));
                        foreach (DataRow row in dt.Rows)
                        {
                            if (row.ItemArray[0] is DBNull || row.ItemArray[0] == null)
                            {
                                ItemsSource.Add("(Null)");
                                // The "(Null)" display entry is inserted at the front of the
                                // display list, while "(Blanks)" and ordinary values are appended.
                                if (isCustomDatApplied && currentReport.RowElements.Count == 0)
                                    DisplayItemsSource.Insert(0, "(Null)");
                            }
                            else if (string.IsNullOrWhiteSpace(row.ItemArray[0].ToString()))
                            {
                                ItemsSource.Add("(Blanks)");
                                if (isCustomDatApplied && currentReport.RowElements.Count == 0)
                                    DisplayItemsSource.Add("(Blanks)");
                            }
                            else
                            {
                                ItemsSource.Add(row.ItemArray[0].ToString());
                                if (isCustomDatApplied && currentReport.RowElements.Count == 0)
                                    DisplayItemsSource.Add(row.ItemArray[1].ToString());
                            }
                            // Hidden values are collected only when there is a column element and
                            // a non-relative row element. One entry is added per row, so
                            // HiddenItemsSource stays index-aligned with ItemsSource: rows (A, 1),
                            // (B, null) give [A, B] and [1, (Null)].
                            if (currentReport.ColumnElements.Count > 0 && currentReport.RowElements.Count > 0 && currentReport.RowElements[0].DateTimeFormat != Syncfusion.Dashboard.Base.Data.DateTimeFormat.Relative)
                            {
                                if (row[HiddenColumnName] is DBNull || row[HiddenColumnName] == null)
                                {
                                    HiddenItemsSource.Add("(Null)");
                                }
                                else
                                {
                                    string text = row[HiddenColumnName].ToString();
                                    HiddenItemsSource.Add(String.IsNullOrWhiteSpace(text) ? "(Blanks)" : text);
                                }
                            }
                        }
                        // New data drops a restored selection unless the user has picked values in
                        // the page since then.
                        if (SelectedValues != null && SelectedValues.Count > 0 && !IsUserSetValue)
                            SelectedValues = null;
                    }
                    else
                    {
                        // With no rows the lists are emptied and the hidden column name is
                        // blanked. A null source also makes ItemsSource null, so the page shows
                        // the ten default items rather than the no-data message, which
                        // InnerHtmlTextString shows only for an empty, non-null list.
                        ItemsSource.Clear(); 
                        HiddenItemsSource.Clear();
                        HiddenColumnName = string.Empty;
                        if (args.ItemsSource == null)
                            ItemsSource = null;
                    }
                    // The report keeps the table as passed in, not the custom-date copy, or null
                    // when the source is not a DataTable.
                    currentReport.ActiveControlTable = args.ItemsSource as DataTable;
                }
                // ControlColumn and CurrentDateFormat are refreshed from the report before the
                // page is rebuilt.
                ResetInitialSelectionFilter(currentReport);
                this.Refresh();
            }
        }

     
       /// <summary>
       /// Reset InitialSelectionFilter.
       /// </summary>
       /// <param name="report">The parameter report type .</param>
        private void ResetInitialSelectionFilter(RelationalReport report)
        {
            // Copies the first column's unique name and date format. Without a report or column
            // element, both fall back to empty and Default.
            if (report != null && report.ColumnElements.Count != 0)
            {
                ControlColumn = report.ColumnElements[0].UniqueColumnName;
                CurrentDateFormat = report.ColumnElements[0].DateTimeFormat;
            }
            else
            {
                CurrentDateFormat = DateTimeFormat.Default;
                ControlColumn = String.Empty;
            }
        }

       /// <summary>
       /// Gets or sets ListBody String.
       /// </summary>
        public string ListBodyString
        {
            get
            {
                // Positions in the converted source to mark as checked (checkbox mode) or selected
                // (single mode). In checkbox mode, position 0 is normally the "All" row.
                List<int> checkedIndices = new List<int>();
                string modeName = string.Empty;

                // With ItemsSource null, the ten placeholder items are converted instead, with no
                // display or hidden lists.
                List<ItemSourceFields> convertedItemsSource = ItemsSource != null ? ConvertComboSourceToListBoxSource(ItemsSource, DisplayItemsSource, HiddenItemsSource) : ConvertComboSourceToListBoxSource(defaultData, null, null);
                // A stored selection is mapped onto the items only when filter info exists and the
                // dashboard's active report has at least one column element.
                if (convertedItemsSource != null && SelectedFilterInfo != null && SelectedFilterInfo.Count > 0 && CurrentDashboardReport != null && CurrentDashboardReport.ActiveReport.ColumnElements.Count > 0)
                {
                    List<string> dimensionConditions = new List<string>();
                    List<string> dimensionValues = new List<string>();
                    // The first filter entry supplies the conditions: dimension texts, or date
                    // values (the display list when the column format is Custom). It also supplies
                    // the include or exclude mode.
                    if (SelectedFilterInfo[0].DimensionFilterInfo != null && SelectedFilterInfo[0].DimensionFilterInfo.Text.Count > 0)
                    {
                        dimensionConditions = SelectedFilterInfo[0].DimensionFilterInfo.Text;
                        modeName = SelectedFilterInfo[0].DimensionFilterInfo.Conditions.ToString();
                    }
                    else if (SelectedFilterInfo[0].DateFilterInfo != null && SelectedFilterInfo[0].DateFilterInfo.DateFilterList.Count > 0)
                    {
                        dimensionConditions = CurrentDashboardReport.ActiveReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.Custom ? SelectedFilterInfo[0].DateFilterInfo.DisplayDateFilterList : SelectedFilterInfo[0].DateFilterInfo.DateFilterList;
                        modeName = SelectedFilterInfo[0].DateFilterInfo.Action.ToString();
                    }
                    // A second filter entry supplies values that pair index by index with the
                    // conditions, and its mode overrides the first one's.
                    if (SelectedFilterInfo.Count > 1)
                    {
                        if (SelectedFilterInfo[1].DimensionFilterInfo != null && SelectedFilterInfo[1].DimensionFilterInfo.Text.Count > 0)
                        {
                            dimensionValues = SelectedFilterInfo[1].DimensionFilterInfo.Text;
                            modeName = SelectedFilterInfo[1].DimensionFilterInfo.Conditions.ToString();
                        }
                        else if (SelectedFilterInfo[1].DateFilterInfo != null && SelectedFilterInfo[1].DateFilterInfo.DateFilterList.Count > 0)
                        {
                            dimensionValues = SelectedFilterInfo[1].DateFilterInfo.DateFilterList;
                            modeName = SelectedFilterInfo[1].DateFilterInfo.Action.ToString();
                        }
                    }
                    if (ShowCheckBox)
                    {
                        // Exclude mode starts at index 1 to skip the "All" row and checks every
                        // item no condition matches. With [All, A, B, C] and exclusions [B], the
                        // checked list is [1, 3]. With no conditions, every item and finally index
                        // 0 are checked.
                        if (dimensionConditions != null && modeName == "Exclude")
                        {
                            for (int index = 1; index < convertedItemsSource.Count; index++)
                            {
                                // When both conditions and values are present, an item matches
                                // only if both its text and value equal the pair at the same
                                // position. Otherwise conditions are compared with the item id.
                                if (dimensionConditions.Count > 0 && dimensionValues.Count > 0)
                                {
                                    bool isCheck = false;
                                    for (int i = 0; i < dimensionConditions.Count; i++)
                                    {
                                        if (dimensionConditions[i] == convertedItemsSource[index].text.ToString()
                                            && dimensionValues[i] == convertedItemsSource[index].value.ToString())
                                        {
                                            isCheck = true;
                                            break;
                                        }
                                    }
                                    if (!isCheck)
                                    {
                                        checkedIndices.Add(index);
                                    }
                                }
                                else
                                {
                                    bool isCheck = false;
                                    for (int i = 0; i < dimensionConditions.Count; i++)
                                    {
                                        if (dimensionConditions[i] == convertedItemsSource[index].id.ToString())
                                        {
                                            isCheck = true;
                                            break;
                                        }
                                    }
                                    if (!isCheck)
                                    {
                                        checkedIndices.Add(index);
                                    }
                                }
                            }
                            if (dimensionConditions.Count == 0)
                                checkedIndices.Add(0);
                        }
                        else if (dimensionConditions != null && modeName == "Include")
                        {
                            for (int index = 0; index < convertedItemsSource.Count; index++)
                            {
                                if (dimensionConditions.Count > 0 && dimensionValues.Count > 0)
                                {
                                    for (int i = 0; i < dimensionConditions.Count; i++)
                                    {
                                        if (dimensionConditions[i] == convertedItemsSource[index].text.ToString()
                                            && dimensionValues[i] == convertedItemsSource[index].value.ToString())
                                        {
                                            checkedIndices.Add(index);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < dimensionConditions.Count; i++)
                                    {
                                        if (dimensionConditions[i] == convertedItemsSource[index].id.ToString())
                                        {
                                            checkedIndices.Add(index);
                                            break;
                                        }
                                    }
                                }
                            }

                            if (dimensionConditions.Count == convertedItemsSource.Count - 1)
                                checkedIndices.Add(0);
                        }
                    }
                    else
                    {
                        // Single selection uses the same matching without looking at the mode.
                        // Only the first matched index becomes SelectedItemIndex.
                        for (int index = 0; index < convertedItemsSource.Count; index++)
                        {
                            if (dimensionConditions.Count > 0 && dimensionValues.Count > 0)
                            {
                                for (int i = 0; i < dimensionConditions.Count; i++)
                                {
                                    if (dimensionConditions[i] == convertedItemsSource[index].text.ToString()
                                        && dimensionValues[i] == convertedItemsSource[index].value.ToString())
                                    {
                                        checkedIndices.Add(index);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < dimensionConditions.Count; i++)
                                {
                                    if (dimensionConditions[i] == convertedItemsSource[index].id.ToString())
                                    {
                                        checkedIndices.Add(index);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // These names map the widget's id, value and text fields onto the lowercase
                // properties of ItemSourceFields.
                ListBoxFields listBoxFields = new ListBoxFields
                                                  {
                                                      Id = "id",
                                                      Value = "value",
                                                      Text = "text"
                                                  };
                
                // CheckAll is set in checkbox mode whenever no index was computed, including when
                // no filter is stored or an Include filter matches nothing. Height uses the
                // browser's measured pixel height, or 100% before layout. The Selected handler is
                // wired only for a master filter in single mode, and SelectedItemIndex -1 means
                // nothing is selected.
                ListBoxProperties listProperties = new ListBoxProperties
                                                       {
                                                           ShowRoundedCorner = false,                                                           
                                                           DataSource = convertedItemsSource,
                                                           ListBoxFields = listBoxFields,
                                                           ShowCheckbox = ShowCheckBox,                                                                                                                      
                                                           CheckAll = checkedIndices.Count <= 0 && ShowCheckBox,                                                           
                                                           Width = "100%",
                                                           Height =
                                                               (WebBrowser != null) ? (WebBrowser.ActualHeight == 0
                                                                                        ? "100%"
                                                                                        : WebBrowser.ActualHeight + "px") : "100%",                                                       
                                                           AllowMultiSelection = ShowCheckBox,                                                          
                                                           CssClass = "e-dbrd-canvas",                                                           
                                                           Selected = (IsMasterFilter) && (!ShowCheckBox) ? "onListBoxSelected" : "",
                                                           CheckChange = ShowCheckBox ? "onListBoxCheckChanged" : "",
                                                           CheckedIndices = ShowCheckBox && SelectedFilterInfo != null ? checkedIndices : null,
                                                           SelectedItemIndex = IsMasterFilter && !ShowCheckBox && SelectedFilterInfo != null && checkedIndices.Count > 0 ? checkedIndices.First() : -1,                                                           
                                                           ActionComplete = "onListBoxActionComplete",
                                                           Create = "widgetRenderComplete"
                                                       };
                
                // If serialization yields null or an empty string, the property returns null and
                // no page body is produced.
                string listBoxString = new SerializeObject().SerializeToJson(listProperties);
                if (!(String.IsNullOrEmpty(listBoxString)))
                {
                    string selectMode = string.Empty;
                    StringBuilder htmlBuilder = new StringBuilder();
                    htmlBuilder.Append(InnerHtmlTextString);
                    htmlBuilder.Append("<script type=\"text/javascript\" language=\"javascript\">");
                  
                    // On DOM ready the script builds the widget on #container. It publishes the
                    // mode (or "Exclude" when there is no filter info) and both column names as
                    // window globals. The names are JavaScript-string-encoded because they sit
                    // inside single-quoted literals.
                    selectMode = " $(function () { $(\"#container\").ejListBox(" + listBoxString + "); window.SelectedMode= '" + ((SelectedFilterInfo != null && SelectedFilterInfo.Count > 0) ? modeName : "Exclude") + "'; window.UniqueColumnName = '" + HttpUtility.JavaScriptStringEncode(ColumnName) + "';window.HiddenUniqueColumnName ='" + HttpUtility.JavaScriptStringEncode(HiddenColumnName) + "'; \n $('#container').closest('.e-ddl-popup').addClass('e-listbox-border').attr('tabindex','-1');});";                    
                    htmlBuilder.Append(selectMode);

                    // On window resize the widget's height is set to the window's inner height
                    // minus 4 pixels and its width to 100%. This is skipped while the widget
                    // object does not exist yet.
                    String removeScrolling = "$(window).resize(function (e) {var obj = $(\"#container\").data(\"ejListBox\");if (!ej.isNullOrUndefined(obj)) {obj.option(\"height\", window.innerHeight - 4 + \"px\");obj.option(\"width\", \"100%\");}});";
                    htmlBuilder.Append(removeScrolling);

                    htmlBuilder.Append("</script>");
                    // This closes the body opened by InnerHtmlTextString; GetHtmlString appends
                    // the closing html tag.
                    htmlBuilder.Append("</body>");
                    return htmlBuilder.ToString();
                }
                else
                    return null;
            }
        }

       /// <summary>
       /// Converts ComboBoxSource To ListBoxSource.
       /// </summary>
       /// <param name="input">The parameter specifies input type.</param>
       /// <param name="displayInput">The parameter specifies displayInput type.</param>
       /// <param name="hidden">The parameter specifies hidden type.</param>
       /// <returns>The returns converted list type.</returns>
        internal List<ItemSourceFields> ConvertComboSourceToListBoxSource(List<string> input, List<string> displayInput, List<string> hidden)
        {
            // Turns the parallel string lists into widget items; in checkbox mode it also adds the
            // "All" row.
            List<ItemSourceFields> convertedClass = new List<ItemSourceFields>();
            ItemSourceFields itemSourceFields;
            
            // The "All" row has id "All" and uses the localized single-selection text as both its
            // text and value.
            ItemSourceFields item = new ItemSourceFields { text = DashboardApplication.Localization.ResourceWrapper.DashboardComboBoxSingleSelectionText, id = "All", value = DashboardApplication.Localization.ResourceWrapper.DashboardComboBoxSingleSelectionText };
            // Checks whether the input already contains the localized "All" text, which decides
            // below whether the row is added or removed.
            bool allExceptYourselfPresent = input.Exists(i => i.Equals(DashboardApplication.Localization.ResourceWrapper.DashboardComboBoxSingleSelectionText));

            if (input != null && input.Count == 1 && input[0].Equals("Empty"))
                input = defaultData;
            // Hidden mode: id and value come from the hidden list and text from the input, read at
            // the same index. The hidden list must therefore be at least as long as the input.
            if (input != null && hidden != null && input.Count > 0 && hidden.Count > 0)
            {
                for (int index = 0; index < input.Count; index++)
                {
                    itemSourceFields = new ItemSourceFields { id = hidden[index], text = input[index], value = hidden[index] };
                    convertedClass.Add(itemSourceFields);
                }
            }
            else if (DisplayItemsSource != null && DisplayItemsSource.Count > 0)
            {
                for (int index = 0; index < input.Count; index++)
                {
                    itemSourceFields = new ItemSourceFields { id = input[index], text = displayInput[index], value = ShowCheckBox ? null : input[index] };
                    convertedClass.Add(itemSourceFields);
                }
            }
            else
            {
                // Plain mode: id, text and value are all the item string itself.
                foreach (var data in input)
                {
                    itemSourceFields = new ItemSourceFields { id = data, text = data, value = data };
                    convertedClass.Add(itemSourceFields);
                }
            }
            // In checkbox mode the "All" row is put first unless the input already has it or is
            // empty. In single mode, when the input contains the "All" text, the first element is
            // removed.
            if (ShowCheckBox)
            {
                if (!allExceptYourselfPresent && input.Count > 0)
                    convertedClass.Insert(0, item);
            }
            else
            {
                if (allExceptYourselfPresent)
                    convertedClass.RemoveAt(0);
            }
            return convertedClass;
        }

        /// <summary>
        /// Gets or sets the inner HTML text string.
        /// </summary>
        /// <value>The inner HTML text string.</value>
        public string InnerHtmlTextString
        {
            get
            { 
                // Reads the designer canvas's fit-to-screen scale to scale the list's line height.
                // A transform of 1.2 gives "line-height: 30px", written with the invariant culture
                // so the decimal separator is always a dot.
                double transform = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas.FitToScreenTransform;
                StringBuilder htmlBuilder = new StringBuilder();
                // Background is white for the Light theme and dark grey for any other theme.
                htmlBuilder.Append("<body class='e-dashboardviewer' style=\"overflow:hidden;background-color:transparent; height: 100%;width: 100%;background-color:" + (Theme == Themes.ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + "\">");
                if (!IsInControlDesign)
                    htmlBuilder.Append("<div style=\"width:100%;height:100%;display:table;\">");
                htmlBuilder.Append("<div class=\"e-dbrd-ddl-heading" + " " + " e-dbrd-control\"" +" style='margin-top:0px;margin-left: auto;margin-right:auto;height: 100%;width: 100%' >");
                htmlBuilder.Append("<ul" + " " + "Type=\"text\"" + " " + "id=\"container\"" + " " +
                                   "class=\"e-FilterBox-designer\"" + " " + "style=" + "'line-height: " + (25 * transform).ToString(CultureInfo.InvariantCulture) + "px'" + ", " + "'margin-top:50px'" + ">");
                // The no-data message appears only for an empty, non-null ItemsSource; a null
                // source shows the placeholder items instead.
                if (ItemsSource != null && ItemsSource.Count == 0)
                    htmlBuilder.Append("<div style='display:table;width:100%;height:100%;background-color:transparent'><label style=\"text-align:center;font-size:12px;font-style:Italic;font-weight:Normal;vertical-align:middle;\">" +
                        DashboardApplication.Localization.ResourceWrapper.WidgetsNoDataMessage +
                                       "</label></div>");
                htmlBuilder.Append("</ul>" + "<div>");
                return htmlBuilder.ToString();
            }
        }

        /// <summary>
       /// Gets the query for filtering the DashBoardEjWidgets.
       /// </summary>
        /// <returns>Returns the widget's data.</returns>        
        public override string GenerateControlString()
        {
            // Script files are emitted in this order, with jQuery first because the other scripts
            // run on top of it.
            List<string> JQJsList = new List<string>() { "jquery-1.11.3.min.js", "jquery.easing.1.3.min.js", "ej.dashboardViewer.web.all.min.js", "common.js", "listboxhelper.js","scrollevents.js", "ej.cultures.all.min.js" };
            // Each key is a stylesheet file name and each value is the folder prefix it is loaded
            // from.
            Dictionary<string, string> ejCsslist = new Dictionary<string, string>() { { "ej.dashboardViewer.all.min.css", "themes/default-theme/" }, { "chromium.css", "themes/" } };
            string ejHtmlString = string.Empty;
            ejHtmlString = (GetHtmlString(ListBodyString, JQJsList, ejCsslist)).ToString();
            // The page is written under the roaming HTML folder, in a subfolder named after the
            // application instance GUID, with the control's Name as file name. Any existing file
            // is overwritten, and the path is returned.
            string htmlFile = FileAndDirectoryConstants.RoamingHtmlFolder + @"App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\Html\\" + Name + ".html";
            System.IO.File.WriteAllText(htmlFile, ejHtmlString);
            return htmlFile;
        }

        /// <summary>
        /// EJ Html string which contains body dynamic based on properties
        /// </summary>
        /// <param name="bodyString"></param>
        /// <param name="jsFiles">Javascript file names</param>
        /// <param name="cssFiles">Css file names</param>
        /// <returns></returns>
        private static StringBuilder GetHtmlString(string bodyString, IEnumerable<string> jsFiles, Dictionary<string, string> cssFiles)
        {
            // Builds the head contents: charset meta, stylesheet links, a cleanup helper and
            // script tags, all with paths relative to the page's folder.
            StringBuilder cssBuilder = new StringBuilder();
            cssBuilder.Append("<meta charset=\"utf-8\"/>");

          
            foreach (KeyValuePair<string, string> cssFile in cssFiles)
            {
                if (!cssFile.Equals("ej.widgets.all.min.css"))
                {
                    // Each link's href is the folder prefix followed by the file name.
                    cssBuilder.Append("<link href=\"" + cssFile.Value + cssFile.Key + "\" rel=\"stylesheet\"></link>");
                }
                else
                {
                    cssBuilder.Append("<link href=\"themes/default-theme/" + cssFile + "\" rel=\"stylesheet\"></link>");
                }
            }
            // window.destroyAll destroys the page's widgets, ignoring any error, replaces the body
            // with "-" and calls CollectGarbage.
            cssBuilder.Append("<script>window.destroyAll = function(){try{ej.widget.destroyAll($('.e-js').off());}catch(e){} $(document.body).html('-'); CollectGarbage(); }; </script>");
            foreach (string jsFile in jsFiles)
            {
                cssBuilder.Append("<script src=\"scripts/" + jsFile + "\" type=\"text/javascript\"></script>");
            }

            StringBuilder htmlBuilder = new StringBuilder();
            // Final order of the page: fixed prefix, head contents, closing head, the supplied
            // body, closing html.
            htmlBuilder.Append(BeforeHeadHtml);
            htmlBuilder.Append(cssBuilder);
            htmlBuilder.Append("</head>\n");
            htmlBuilder.Append(bodyString);
            htmlBuilder.Append("</html>");
            return htmlBuilder;
        }

        #endregion

        #endregion

        #region Methods

        protected override void OnConsoleMessageChanged(CefSharp.ConsoleMessageEventArgs e)
        {
            base.OnConsoleMessageChanged(e);
            // Only messages whose first 11 characters contain "#LBValues#" are handled, such as
            // "#LBValues#:[...]". The rest of the message is the JSON list of selections.
            if (e.Message.Length > 11 && e.Message.Substring(0, 11).Contains("#LBValues#"))
            {
                // The work is queued onto the UI dispatcher, because WPF dependency properties
                // such as SelectedValues must be set on their owning thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        string selectedItems = e.Message.Replace("#LBValues#:", "");
                        if (!string.IsNullOrWhiteSpace(selectedItems) && (IsMasterFilter))
                        {
                            // Selections are taken only for a master filter and a non-blank
                            // payload.
                            SelectedValues = new JavaScriptSerializer().Deserialize<List<ItemSelection>>(selectedItems);    
                        }
                        bool isSelectedNullorEmpty = false;
                       
                        if (!string.IsNullOrWhiteSpace(selectedItems) && (IsMasterFilter) && SelectedValues != null)
                        {
                        // The flag becomes true when at least one entry has selected items. If
                        // none do, both the selection and the filter info are cleared.
                        SelectedValues.ForEach(i => { if (i.SelectedItems.Count > 0){isSelectedNullorEmpty = true;}});
                            if (!isSelectedNullorEmpty)
                            {
                                SelectedFilterInfo = null;
                                SelectedValues = null;
                            }

                            if (this.DataEngine != null && isSelectedNullorEmpty)
                            {
                                    // With a data engine bound, SelectedFilterInfo is rebuilt from
                                    // the new selection against the report named by Tag.
                                    RelationalReport parentReport = CurrentDashboardReport.Reports[Convert.ToString(this.Tag)];
                                    SelectedFilterInfo = GetFilterInfo(SelectedValues, parentReport);
                            }
                            // An unconfigured widget keeps the selection list but empties it.
                            if (!IsControlConfigured && SelectedValues != null)
                            {
                                SelectedValues.Clear();
                            }
                        }

                        // Set even for blank payloads or non-master widgets, so the next data
                        // refresh keeps SelectedValues.
                        IsUserSetValue = true;
                    }));
            }
        }

       /// <summary>
       /// Called the masterfilter on changes the value.
       /// </summary>
       /// <param name="changedValue">true if the changes is </param>
        public override void OnIsMasterChanged(bool changedValue)
        {
            // Turning the master filter off drops the selection. The page is rebuilt before the
            // base class handles the change.
            if (!changedValue)
            {
                SelectedValues = null;
            }
            Refresh();
            base.OnIsMasterChanged(changedValue);
        }

        /// <summary>
        /// Called when [apply template completed].
        /// </summary>
        private void OnApplyTemplateCompleted()
        {
            // IsNewDashboardEjListBox is cleared only when at least one handler is subscribed to
            // ApplyTemplateCompleted.
            if (ApplyTemplateCompleted != null)
            {
                ApplyTemplateCompleted(this, new EventArgs());
                IsNewDashboardEjListBox = false;
            } 
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The completion event fires only after the base template has been applied.
            OnApplyTemplateCompleted();
        }

        private void DashboardEjListBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        public sealed override void Dispose()
        {
            // Runs the disposing path and then suppresses finalization for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The item list is emptied and released before base disposal, after which the size
                // handler is detached.
                if (ItemsSource != null)
                {
                    ItemsSource.Clear();
                    ItemsSource = null;
                }
              
                base.Dispose();
                this.SizeChanged -= DashboardEjListBox_SizeChanged;
            }
        }
        #endregion

        #region Delegates
        /// <summary>
        /// Signature of ApplyTemplateCompleted, which fires after each OnApplyTemplate call that
        /// has subscribers.
        /// </summary>
        internal delegate void ApplyTemplateCompleteEventHandler(object sender, EventArgs args);
        #endregion       
    }
}
