/*
 * Flattens a dashboard's design canvas into the serializable DashboardLayout held by the partial
 * DashboardSerializer class. WrapDashboardLayout first copies canvas-wide settings: row and column
 * counts, ids, title, description, filter, layout mode and the grid-line flag. It then walks every
 * widget outside the filter area, resolves which control stands for it, and measures its grid cell
 * and its percentage position on the canvas. It maps that control by exact runtime type to one
 * item class from Syncfusion.Dashboard.Base.Serialization. Data-source names for each item come
 * from the static DataSourceWizardViewModel.RdbDictionary and from the blending sources reported
 * by DataDesignViewModel. Everything is appended to DashboardLayout, so the result also contains
 * whatever that object held before the call.
 */
namespace DashboardApplication.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Linq;
    using System.Reflection;
    using System.Reflection.Emit;
    using Syncfusion.Dashboard.Serialization;
    using Syncfusion.Dashboard.Base.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.IO.Compression;
    using System.Windows.Controls;
    using DashboardApplication.Modules;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DesignLayout;
    using Syncfusion.Dashboard.Base.Report;
    using DashboardApplication.DataConnection.ViewModel;
    using System.Data;
    using System.Web.Script.Serialization;

    partial class DashboardSerializer
    {
        /// <summary>
        /// Wrap the DashboardProperties to DashboardLayout
        /// </summary>
        /// <param name="dashboardReport">Dashboard Report to wrap</param>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal void WrapDashboardLayout(DashboardReport dashboardReport, bool fromPublish, bool isBookMark)
        {
            if (dashboardReport.WidgetCollection.Count >= 0)
            {
                // Every measurement below comes from this panel's DesignCanvas. Its ActualWidth
                // and ActualHeight are the denominators for all percentage sizes and offsets, so
                // the canvas needs to have been laid out for those numbers to mean anything.
                var designPanel = dashboardReport.DesignPanel;
                string DesignerVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                int canvasRowCount;
                // The stored row count is whatever MaxRowCount returns when given the canvas's
                // current RowCount and 0, not RowCount itself. ColumnCount, by contrast, is copied
                // straight from the canvas.
                canvasRowCount = designPanel.DesignCanvas.MaxRowCount(designPanel.DesignCanvas.RowCount, 0);
                DashboardLayout.RowCount = canvasRowCount;
                // The isBookMark argument reaches the layout only through IsWidget. The method
                // makes no other use of it.
                DashboardLayout.IsWidget = isBookMark;
                DashboardLayout.ColumnCount =designPanel.DesignCanvas.ColumnCount;    
                // Guid dashes become underscores: an id written aaaa-bbbb-cccc is stored as
                // aaaa_bbbb_cccc. Every UniqueReportName built for the widgets below applies the
                // same replacement to the widget's own Id.
                DashboardLayout.DashboardId = dashboardReport.Id.ToString().Replace('-', '_');
                DashboardLayout.Title = dashboardReport.DashboardDisplayName;
                DashboardLayout.Description = designPanel.DashboardDescription;
                // Filter id and name are copied only when the report's filter has a non-empty
                // name. With a null or empty name, FilterId and FilterName keep whatever values
                // DashboardLayout already held, because nothing resets them here.
                if (!string.IsNullOrEmpty(dashboardReport.FilterLayout.FilterName))
                {
                    DashboardLayout.FilterId = dashboardReport.FilterLayout.FilterId;
                    DashboardLayout.FilterName = dashboardReport.FilterLayout.FilterName;
                }
                // The canvas layout mode is stored as the text its ToString() returns, not as the
                // value itself.
                DashboardLayout.CanvasLayout = designPanel.DesignCanvas.CanvasLayout.ToString();
                //to store appearance properties of canvas
                var gridLinesObject = new CanvasSettings { ShowGridLines = designPanel.ShowGridLines };
                // SliderValues gets one CanvasSettings entry per call. The list is appended to and
                // never cleared in this method, so wrapping the same DashboardLayout twice leaves
                // two grid-line entries.
                DashboardLayout.SliderValues.Add(gridLinesObject);

                // Widgets whose IsInFilterArea flag is set are skipped. Every other value of
                // WidgetCollection is handled in the collection's enumeration order, and that is
                // the order in which items end up in DashboardLayout.Layout. Each value is cast
                // with as DashboardControl before the flag is read.
                foreach (FrameworkElement element in dashboardReport.WidgetCollection.Values.Where(i => !(i as DashboardControl).IsInFilterArea))
                {
                    // The list is recreated empty for each widget, so the blending checks in the
                    // type branches see zero names unless this widget has a report entry.
                    List<string> blendingSourceNames = new List<string>();
                    // Blending sources are looked up only when Reports is non-empty and holds a
                    // non-null entry under this widget's Name. Item1 of the returned tuple is a
                    // list of strings that the branches later match against RdbDictionary keys.
                    if (dashboardReport.Reports != null && dashboardReport.Reports.Count > 0 && dashboardReport.Reports[element.Name] != null)
                        blendingSourceNames = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(dashboardReport.Reports[element.Name]).Item1;
                    // Grid position is read from the canvas child with the same Name when one
                    // exists, and otherwise from the widget itself. When a child matches, the
                    // search runs twice: once for the test and once for the value.
                    FrameworkElement itemToSerialize = designPanel.DesignCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(i => i.Name == element.Name) != null
                                                        ? designPanel.DesignCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(i => i.Name == element.Name)
                                                        : element;
                    // When these attached Grid properties were never set on the element, WPF
                    // returns their defaults: 0 for row and column and 1 for each span. An element
                    // outside any Grid therefore serializes at cell 0,0 with span 1.
                    int column = Grid.GetColumn(itemToSerialize);
                    int row = Grid.GetRow(itemToSerialize);
                    int rowSpan = Grid.GetRowSpan(itemToSerialize);
                    int columnSpan = Grid.GetColumnSpan(itemToSerialize);
                    // TranslatePoint maps the canvas origin into the item's own coordinates, which
                    // yields the item's offset with the sign flipped. An item 200 px right of and
                    // 100 px below the canvas origin gives p = (-200, -100); Math.Abs below turns
                    // that back into a distance.
                    Point p = designPanel.DesignCanvas.TranslatePoint(new Point(0, 0), itemToSerialize);
                    // Sizes and offsets are stored as percentages of the canvas. A 150 px high
                    // item on a 600 px high canvas gives Height 25. With the offset traced above
                    // and a 1000 px wide canvas, Left is 20 and Top on the 600 px canvas is about
                    // 16.7. If the canvas has ActualHeight 0, the double division gives Infinity
                    // or NaN rather than an exception.
                    var Height = (itemToSerialize.ActualHeight / designPanel.DesignCanvas.ActualHeight) * 100;
                    var width = (itemToSerialize.ActualWidth / designPanel.DesignCanvas.ActualWidth) * 100;
                    // Because of Math.Abs, an item lying left of or above the canvas origin gets a
                    // positive Left or Top of the same size, not a negative one.
                    var leftValue = (Math.Abs(p.X) / designPanel.DesignCanvas.ActualWidth) * 100;
                    var topValue = (Math.Abs(p.Y) / designPanel.DesignCanvas.ActualHeight) * 100;
                    // One DashboardItemSettings is built per widget and handed to whichever item
                    // the type branch below creates. Besides the percentages, it carries the
                    // canvas TileHeight and TileWidth, which are the same for every widget in the
                    // loop.
                    var position = new DashboardItemSettings
                    {
                        Height = Height,
                        Width = width,
                        Left = leftValue,
                        Top = topValue,
                        TileHeight = designPanel.DesignCanvas.TileHeight,
                        TileWidth = designPanel.DesignCanvas.TileWidth,
                    };

                    // control is the object whose runtime type picks the item class below and
                    // supplies the names, ids and flags. It need not be the same object as
                    // itemToSerialize, which only provided the measurements.
                    FrameworkElement control;
                    // Labels are serialized as themselves. Any other widget is looked up by its
                    // Name as a key of WidgetCollection. Only when that key is absent is the
                    // widget treated as a DashboardControlsContainer, and its SelectedControl is
                    // then serialized instead.
                    if (element != null && element is DashboardLabel)
                    {
                        control = element as DashboardLabel;
                    }
                    else if (dashboardReport.WidgetCollection != null && dashboardReport.WidgetCollection.Keys.Contains(element.Name))
                    {
                        control = dashboardReport.WidgetCollection[element.Name];
                    }
                    else
                    {
                        // A container whose SelectedControl is null leaves control null here,
                        // which the check below turns into an alert.
                        control = (element as DashboardControlsContainer).SelectedControl;
                    }

                    // A null control stops serialization at this widget. The alert is shown and
                    // the method returns, so items already added to DashboardLayout.Layout and
                    // SliderValues stay there and the remaining widgets are not processed at all.
                    if (control == null)
                    {
                        AlertBox.Show("Configure The Control To Serialize", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }

                    // Types are compared exactly with GetType(), so a subclass of a listed control
                    // matches no branch, and its widget is left out of the layout without any
                    // alert. Every branch follows the same pattern: cast, build an item carrying
                    // the grid cell, position, ids and filter flags, attach the data-source names,
                    // then append the item to DashboardLayout.Layout.
                    if (control.GetType() == typeof(DashboardEjRangeSlider))
                    {
                        var ejRangeSlider1 = control as DashboardEjRangeSlider;
                        if (ejRangeSlider1 != null)
                        {

                            // The range slider's ReportName is its own Name. Its UniqueReportName
                            // joins the ItemType member name to the Id. Concatenating an enum with
                            // a string uses the member's name, so the result reads like
                            // RangeSlider_aaaa_bbbb. IsNotInCanvas is true when the Name is not a
                            // key of AddedControls, so such widgets are still serialized, just
                            // flagged.
                            var ejRangesliderItem = new RangeSliderItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.RangeSlider,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Name = ejRangeSlider1.Name,
                                Position = position,
                                Id = ejRangeSlider1.Id,
                                Version = ejRangeSlider1.Version,
                                DisplayName = ejRangeSlider1.DisplayName,
                                ReportName = ejRangeSlider1.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.RangeSlider + "_" + ejRangeSlider1.Id.ToString().Replace('-', '_'),
                                IsControlConfigured = ejRangeSlider1.IsControlConfigured,
                                IgnoreMasterFilter = ejRangeSlider1.IgnoreMasterFilter,
                                IsMasterFilter = ejRangeSlider1.IsMasterFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(ejRangeSlider1.Name),
                            };
                            // Data-source names are written only when the shared static
                            // RdbDictionary has at least one entry and the slider has a
                            // DataEngine. Otherwise DataSource, UniqueDataSourceName and
                            // UniqueDataSourceNames keep whatever defaults RangeSliderItem gives
                            // them.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && ejRangeSlider1.DataEngine != null)
                            {
                                // DataSource holds the engine's plain data-source name. The Unique
                                // names below hold the id-based form that is looked up through
                                // RdbDictionary.
                                ejRangesliderItem.DataSource = ejRangeSlider1.DataEngine.DataSourceName;
                                // FirstOrDefault takes the first dictionary entry whose key equals
                                // the engine's DataSourceName. The lookup therefore expects that
                                // name to be present as a key, and the stored name is DataSource_
                                // followed by that entry's DataSourceId.
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejRangesliderItem.DataSource));
                                ejRangesliderItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                // Blended names are written only when the widget draws on more
                                // than one source. With zero or one name the list is left
                                // untouched, and the single UniqueDataSourceName identifies the
                                // source.
                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    // Clearing first means that afterwards the list holds one
                                    // entry per blended source, in the order returned by
                                    // GetBlendingDataSourcesAndSchemas, whatever the new item held
                                    // before.
                                    ejRangesliderItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        // Each blended name is resolved through RdbDictionary the
                                        // same way as the primary one. For example, sources Sales
                                        // and Regions whose entries carry DataSourceId 7 and 9
                                        // produce DataSource_7 and DataSource_9, in that order.
                                        ejRangesliderItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);

                                    }
                                }
                            }

                            // The item is appended only after all its fields are set, so
                            // DashboardLayout.Layout never holds a half-filled range slider entry.
                            DashboardLayout.Layout.Add(ejRangesliderItem);

                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjFilterComboBox))
                    {
                        var ejFilterComboBox = control as DashboardEjFilterComboBox;
                        if (ejFilterComboBox != null)
                        {
                            // The Syncfusion ComboBoxItem is written with its full namespace
                            // because System.Windows.Controls, imported above, also defines a
                            // ComboBoxItem. The UniqueReportName prefix here is the control's own
                            // ControlType rather than an ItemType member, while WidgetType is
                            // fixed to FilterComboBox. The selection settings (multiple selection,
                            // first item by default, default indices) travel with the item.
                            var ejComboItem = new Syncfusion.Dashboard.Base.Serialization.ComboBoxItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.FilterComboBox,
                                Name = ejFilterComboBox.Name,
                                DisplayName = ejFilterComboBox.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = ejFilterComboBox.Id,
                                Version = ejFilterComboBox.Version,
                                Position = position,
                                ReportName = ejFilterComboBox.Name,
                                UniqueReportName = ejFilterComboBox.ControlType + "_" + ejFilterComboBox.Id.ToString().Replace('-', '_'),
                                EnableMultipleSelection = ejFilterComboBox.EnableMultipleSelection,
                                SelectFirstItemByDefault = ejFilterComboBox.SelectFirstItemByDefault,
                                DefaultSelectedIndices = ejFilterComboBox.DefaultSelectedIndices,
                                IsMasterFilter = ejFilterComboBox.IsMasterFilter,
                                IgnoreMasterFilter = ejFilterComboBox.IgnoreMasterFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(ejFilterComboBox.Name),
                                IsControlConfigured = ejFilterComboBox.IsControlConfigured,
                            };

                            // A combo box with no DataEngine, for example one not bound to data
                            // yet, is still added below but carries no data-source names.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && ejFilterComboBox.DataEngine != null)
                            {
                                ejComboItem.DataSource = ejFilterComboBox.DataEngine.DataSourceName;
                                // The primary source comes from RdbDictionary exactly as for the
                                // range slider, keyed by the name just written to DataSource.
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejComboItem.DataSource));
                                ejComboItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                // blendingSourceNames was computed once for this widget before the
                                // type dispatch, so it is the same list whichever branch runs.
                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    ejComboItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        // Every blended source name must also be a key of
                                        // RdbDictionary for its DataSource_ entry to be built.
                                        ejComboItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);

                                    }
                                }
                            }

                            // Appended whether or not any data-source names were set, so an
                            // unbound combo box still keeps its grid cell and position in the
                            // layout.
                            DashboardLayout.Layout.Add(ejComboItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjDatePicker))
                    {
                        var eJFilterDatePicker = control as DashboardEjDatePicker;
                        if (eJFilterDatePicker != null)
                        {
                            // For the date picker, WidgetType is FilterDatePicker but the
                            // UniqueReportName prefix is the DateControl member, so the two names
                            // differ, giving something like DateControl_aaaa_bbbb. ReportName is
                            // the control's Name, as for the other filter controls.
                            var ejDatePickerItem = new DatePickerItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.FilterDatePicker,
                                Name = eJFilterDatePicker.Name,
                                DisplayName = eJFilterDatePicker.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = eJFilterDatePicker.Id,
                                Version = eJFilterDatePicker.Version,
                                Position = position,
                                ReportName = eJFilterDatePicker.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.DateControl + "_" + eJFilterDatePicker.Id.ToString().Replace('-', '_'),
                                IsControlConfigured = eJFilterDatePicker.IsControlConfigured,
                                IsMasterFilter = eJFilterDatePicker.IsMasterFilter,
                                IgnoreMasterFilter = eJFilterDatePicker.IgnoreMasterFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(eJFilterDatePicker.Name),
                            };

                            // Only DataSource and the DataSource_-prefixed names depend on
                            // RdbDictionary. The date picker's grid cell, position and filter
                            // flags above are filled regardless.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && eJFilterDatePicker.DataEngine != null)
                            {
                                ejDatePickerItem.DataSource = eJFilterDatePicker.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejDatePickerItem.DataSource));
                                ejDatePickerItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                // A single blended name counts as no blending, because the count
                                // must exceed one before the list is rebuilt.
                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    ejDatePickerItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        ejDatePickerItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);

                                    }
                                }
                            }

                            // The date picker item joins the layout after the optional data-source
                            // step.
                            DashboardLayout.Layout.Add(ejDatePickerItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjCheckBox))
                    {
                        var eJFilterCheckBox = control as DashboardEjCheckBox;
                        if (eJFilterCheckBox != null)
                        {
                            // The check box uses the CheckBox member for its UniqueReportName
                            // prefix, while its WidgetType is FilterCheckBox. IsControlConfigured
                            // is copied as it stands, so check boxes that are not configured are
                            // serialized too, marked by that flag.
                            var ejCheckBoxItem = new CheckBoxItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.FilterCheckBox,
                                Name = eJFilterCheckBox.Name,
                                DisplayName = eJFilterCheckBox.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = eJFilterCheckBox.Id,
                                Version = eJFilterCheckBox.Version,
                                Position = position,
                                ReportName = eJFilterCheckBox.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.CheckBox + "_" + eJFilterCheckBox.Id.ToString().Replace('-', '_'),
                                IgnoreMasterFilter = eJFilterCheckBox.IgnoreMasterFilter,
                                IsMasterFilter = eJFilterCheckBox.IsMasterFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(eJFilterCheckBox.Name),
                                IsControlConfigured = eJFilterCheckBox.IsControlConfigured,

                            };

                            // The check box gets data-source names under the same two conditions
                            // as the other filter controls: a non-empty RdbDictionary and a
                            // DataEngine on the control.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && eJFilterCheckBox.DataEngine != null)
                            {
                                ejCheckBoxItem.DataSource = eJFilterCheckBox.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejCheckBoxItem.DataSource));
                                ejCheckBoxItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                // With exactly two blended sources, for instance, two DataSource_
                                // entries are added below. With one, UniqueDataSourceNames stays
                                // as the new item created it.
                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    ejCheckBoxItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        ejCheckBoxItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);

                                    }
                                }
                            }

                            // The check box item is appended last, after any data-source names.
                            DashboardLayout.Layout.Add(ejCheckBoxItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjListBox))
                    {
                        var eJFilterListBox = control as DashboardEjListBox;
                        if (eJFilterListBox != null)
                        {
                            // ListBoxItem is written with its full namespace for the same reason
                            // as ComboBoxItem: System.Windows.Controls has a type of that name as
                            // well. The UniqueReportName prefix is the ListBox member, while
                            // WidgetType is FilterListBox.
                            var ejListBoxItem = new Syncfusion.Dashboard.Base.Serialization.ListBoxItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.FilterListBox,
                                Name = eJFilterListBox.Name,
                                DisplayName = eJFilterListBox.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = eJFilterListBox.Id,
                                Version = eJFilterListBox.Version,
                                Position = position,
                                ReportName = eJFilterListBox.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.ListBox + "_" + eJFilterListBox.Id.ToString().Replace('-', '_'),
                                IsMasterFilter = eJFilterListBox.IsMasterFilter,
                                IgnoreMasterFilter = eJFilterListBox.IgnoreMasterFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(eJFilterListBox.Name),
                                IsControlConfigured = eJFilterListBox.IsControlConfigured,

                            };

                            // Binding data for the list box follows the shared rule. Without a
                            // DataEngine the item carries only layout and filter fields.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && eJFilterListBox.DataEngine != null)
                            {
                                ejListBoxItem.DataSource = eJFilterListBox.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejListBoxItem.DataSource));
                                ejListBoxItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    ejListBoxItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        // The blended names are resolved in list order, so the
                                        // order of UniqueDataSourceNames matches the order of
                                        // blendingSourceNames.
                                        ejListBoxItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);

                                    }
                                }
                            }

                            // The list box item is added to the layout here.
                            DashboardLayout.Layout.Add(ejListBoxItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjBubbleMap))
                    {
                        var eJMapControl = control as DashboardEjBubbleMap;
                        if (eJMapControl != null)
                        {
                            // Maps, charts, grids, pivot grids, gauges, tree maps and cards also
                            // carry IsLinked and, apart from the range navigator,
                            // IsCrossDataSourceFilter, which the filter controls above do not set.
                            // The bubble map's UniqueReportName prefix is the BubbleMap member.
                            var ejMapItem = new BubbleMapItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.BubbleMap,
                                Name = eJMapControl.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.BubbleMap + "_" + eJMapControl.Id.ToString().Replace('-', '_'),
                                DisplayName = eJMapControl.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = eJMapControl.Id,
                                Version = eJMapControl.Version,
                                Position = position,
                                IsMasterFilter = eJMapControl.IsMasterFilter,
                                IgnoreMasterFilter = eJMapControl.IgnoreMasterFilter,
                                IsLinked=eJMapControl.IsLinked,
                                IsCrossDataSourceFilter = eJMapControl.IsCrossDataSourceFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(eJMapControl.Name),
                                IsControlConfigured = eJMapControl.IsControlConfigured,
                            };
                            // ReportName is set only when Tag is non-null, and then to Tag's text.
                            // With no Tag, the BubbleMapItem keeps whatever default ReportName it
                            // has, unlike the filter controls, which always use their Name.
                            if (eJMapControl.Tag != null)
                            {
                                ejMapItem.ReportName = eJMapControl.Tag.ToString();
                            }

                            // Data-source names for the bubble map need both a non-empty
                            // RdbDictionary and a DataEngine.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && eJMapControl.DataEngine != null)
                            {
                                ejMapItem.DataSource = eJMapControl.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejMapItem.DataSource));
                                ejMapItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                // Blended names are rebuilt only for more than one source, as in
                                // every other data-bound branch.
                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    ejMapItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        ejMapItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);
                                    }
                                }
                            }

                            // The bubble map item joins the layout whether or not a Tag or a
                            // DataEngine was present.
                            DashboardLayout.Layout.Add(ejMapItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjChoroplethMap))
                    {
                        var eJMapControl = control as DashboardEjChoroplethMap;
                        if (eJMapControl != null)
                        {
                            {
                                // The choropleth item matches the bubble map except for its
                                // ChoroplethMap WidgetType and prefix and the added
                                // EnableTreeViewFilter flag. The extra pair of braces around this
                                // block only opens a nested scope.
                                var ejMapItem = new ChoroplethMapItem
                                {
                                    WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.ChoroplethMap,
                                    Name = eJMapControl.Name,
                                    UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.ChoroplethMap + "_" + eJMapControl.Id.ToString().Replace('-', '_'),
                                    DisplayName = eJMapControl.DisplayName,
                                    Row = row,
                                    Column = column,
                                    RowSpan = rowSpan,
                                    ColumnSpan = columnSpan,
                                    Id = eJMapControl.Id,
                                    Version = eJMapControl.Version,
                                    Position = position,
                                    IsMasterFilter = eJMapControl.IsMasterFilter,
                                    IgnoreMasterFilter = eJMapControl.IgnoreMasterFilter,
                                    IsCrossDataSourceFilter = eJMapControl.IsCrossDataSourceFilter,
                                    IsLinked=eJMapControl.IsLinked,
                                    IsControlConfigured = eJMapControl.IsControlConfigured,
                                    IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(eJMapControl.Name),
                                    EnableTreeViewFilter = eJMapControl.EnableTreeViewFilter
                                };

                                // As with the bubble map, the report name comes from Tag only when
                                // Tag is set.
                                if (eJMapControl.Tag != null)
                                {
                                    ejMapItem.ReportName = eJMapControl.Tag.ToString();
                                }

                                // The choropleth map's data-source names follow the shared
                                // conditions.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && eJMapControl.DataEngine != null)
                                {
                                    ejMapItem.DataSource = eJMapControl.DataEngine.DataSourceName;
                                    var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejMapItem.DataSource));
                                    ejMapItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                    if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                    {
                                        // The list is cleared and then refilled with one id-based
                                        // name for each blended source.
                                        ejMapItem.UniqueDataSourceNames.Clear();
                                        foreach (var sourceName in blendingSourceNames)
                                        {
                                            ejMapItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);
                                        }
                                    }

                                }

                                // The choropleth map item is appended at the end of its scope.
                                DashboardLayout.Layout.Add(ejMapItem);
                            }
                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjChart))
                    {
                        var ejChart = control as DashboardEjChart;
                        if (ejChart != null)
                        {
                            // For this chart, WidgetType is NonEJ2DChart while the
                            // UniqueReportName prefix is the Chart member. Responsive is taken
                            // from the control's IsResponsive, and EnableTreeViewFilter is stored
                            // as well.
                            var chartItem = new ChartItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.NonEJ2DChart,
                                Name = ejChart.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.Chart + "_" + ejChart.Id.ToString().Replace('-', '_'),
                                DisplayName = ejChart.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = ejChart.Id,
                                Version = ejChart.Version,
                                Position = position,
                                IsMasterFilter = ejChart.IsMasterFilter,
                                IgnoreMasterFilter = ejChart.IgnoreMasterFilter,
                                IsCrossDataSourceFilter = ejChart.IsCrossDataSourceFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(ejChart.Name),
                                Responsive = ejChart.IsResponsive,
                                IsLinked = ejChart.IsLinked,
                                IsControlConfigured = ejChart.IsControlConfigured,
                                EnableTreeViewFilter=ejChart.EnableTreeViewFilter

                            };
                            // The chart's ReportName comes from Tag only when Tag is set.
                            // Otherwise the ChartItem default stays.
                            if (ejChart.Tag != null)
                            {
                                chartItem.ReportName = ejChart.Tag.ToString();
                            }

                            // The chart gets data-source names only when RdbDictionary is
                            // non-empty and the chart has a DataEngine.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && ejChart.DataEngine != null)
                            {
                                chartItem.DataSource = ejChart.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(chartItem.DataSource));
                                chartItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                // For a chart built on blended data, every contributing source is
                                // recorded, not just the primary one.
                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    chartItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        chartItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);
                                    }
                                }
                            }

                            // The chart item is appended after its data sources.
                            DashboardLayout.Layout.Add(chartItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjComparisonChart))
                    {
                        var ejChart = control as DashboardEjComparisonChart;
                        if (ejChart != null)
                        {
                            // The comparison chart is stored with WidgetType EJ2DChart, and its
                            // UniqueReportName prefix is the control's ControlType, as for the
                            // filter combo box. It also keeps Responsive and EnableTreeViewFilter.
                            var chartItem = new ComparisonChartItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.EJ2DChart,
                                Id = ejChart.Id,
                                Version = ejChart.Version,
                                Position = position,
                                Name = ejChart.Name,
                                UniqueReportName = ejChart.ControlType + "_" + ejChart.Id.ToString().Replace('-', '_'),
                                DisplayName = ejChart.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                IsMasterFilter = ejChart.IsMasterFilter,
                                IgnoreMasterFilter = ejChart.IgnoreMasterFilter,
                                IsCrossDataSourceFilter = ejChart.IsCrossDataSourceFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(ejChart.Name),
                                Responsive = ejChart.IsResponsive,
                                IsControlConfigured = ejChart.IsControlConfigured,
                                IsLinked = ejChart.IsLinked,
                                EnableTreeViewFilter = ejChart.EnableTreeViewFilter
                            };
                            // A null Tag leaves ReportName at the ComparisonChartItem default.
                            if (ejChart.Tag != null)
                            {
                                chartItem.ReportName = ejChart.Tag.ToString();
                            }

                            // The comparison chart's data-source names follow the same rule as the
                            // other charts.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && ejChart.DataEngine != null)
                            {
                                chartItem.DataSource = ejChart.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(chartItem.DataSource));
                                chartItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    chartItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        chartItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);
                                    }
                                }
                            }

                            // The comparison chart item is appended here.
                            DashboardLayout.Layout.Add(chartItem);
                        }

                    }
                    else if (control.GetType() == typeof(DashboardEjProportionChart))
                    {
                        var ejChart = control as DashboardEjProportionChart;
                        if (ejChart != null)
                        {
                            // The proportion chart uses the ProportionChart member for both
                            // WidgetType and the UniqueReportName prefix, and it stores Responsive
                            // and EnableTreeViewFilter like the other charts.
                            var chartItem = new ProportionChartItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.ProportionChart,
                                Name = ejChart.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.ProportionChart + "_" + ejChart.Id.ToString().Replace('-', '_'),
                                DisplayName = ejChart.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = ejChart.Id,
                                Version = ejChart.Version,
                                Position = position,
                                IsMasterFilter = ejChart.IsMasterFilter,
                                IgnoreMasterFilter = ejChart.IgnoreMasterFilter,
                                IsCrossDataSourceFilter = ejChart.IsCrossDataSourceFilter,
                                Responsive = ejChart.IsResponsive,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(ejChart.Name),
                                IsLinked = ejChart.IsLinked,
                                IsControlConfigured = ejChart.IsControlConfigured,
                                EnableTreeViewFilter=ejChart.EnableTreeViewFilter
                            };
                            // The proportion chart's ReportName is set from Tag only when Tag is
                            // present.
                            if (ejChart.Tag != null)
                            {
                                chartItem.ReportName = ejChart.Tag.ToString();
                            }

                            // Without a DataEngine, the proportion chart item is saved without any
                            // data-source names.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && ejChart.DataEngine != null)
                            {
                                chartItem.DataSource = ejChart.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(chartItem.DataSource));
                                chartItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    chartItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        chartItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);
                                    }
                                }
                            }

                            // The proportion chart item is appended to the layout.
                            DashboardLayout.Layout.Add(chartItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjGrid))
                    {
                        var ejChart = control as DashboardEjGrid;
                        if (ejChart != null)
                        {
                            // The grid widget is stored as a GridItem with WidgetType GridControl,
                            // but its UniqueReportName prefix is the Grid member, giving something
                            // like Grid_aaaa_bbbb.
                            var ejgridItem = new GridItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.GridControl,
                                Name = ejChart.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.Grid + "_" + ejChart.Id.ToString().Replace('-', '_'),
                                DisplayName = ejChart.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = ejChart.Id,
                                Version = ejChart.Version,
                                Position = position,
                                IsMasterFilter = ejChart.IsMasterFilter,
                                IgnoreMasterFilter = ejChart.IgnoreMasterFilter,
                                IsCrossDataSourceFilter = ejChart.IsCrossDataSourceFilter,
                                IsLinked = ejChart.IsLinked,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(ejChart.Name),
                                IsControlConfigured = ejChart.IsControlConfigured,
                                EnableTreeViewFilter=ejChart.EnableTreeViewFilter
                            };
                            // The grid's ReportName is set from Tag only when Tag is non-null.
                            if (ejChart.Tag != null)
                            {
                                ejgridItem.ReportName = ejChart.Tag.ToString();
                            }

                            // The grid's data-source names follow the shared conditions.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && ejChart.DataEngine != null)
                            {
                                ejgridItem.DataSource = ejChart.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejgridItem.DataSource));
                                ejgridItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    ejgridItem.UniqueDataSourceNames.Clear();

                                    // Each blended source adds one DataSource_ name, built from
                                    // its RdbDictionary entry's DataSourceId.
                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        ejgridItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);
                                    }
                                }
                            }

                            // The grid item is appended here.
                            DashboardLayout.Layout.Add(ejgridItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardPivotGrid))
                    {
                        var ejChart = control as DashboardPivotGrid;
                        if (ejChart != null)
                        {
                            // Unlike the chart branches, the pivot grid reads Tag.ToString()
                            // inside the initializer with no null test, so a pivot grid needs a
                            // Tag for this step to complete. This item also stores
                            // EnableMeasureSorting and ExpandedNodeValues, which no other item
                            // has.
                            var pivotGridItem = new PivotGridItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.PivotGrid,
                                Name = ejChart.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.PivotGrid + "_" + ejChart.Id.ToString().Replace('-', '_'),
                                DisplayName = ejChart.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = ejChart.Id,
                                Version = ejChart.Version,
                                Position = position,
                                ReportName = ejChart.Tag.ToString(),
                                IsMasterFilter = ejChart.IsMasterFilter,
                                IsLinked = ejChart.IsLinked,
                                IsCrossDataSourceFilter = ejChart.IsCrossDataSourceFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(ejChart.Name),
                                IgnoreMasterFilter = ejChart.IgnoreMasterFilter,
                                EnableTreeViewFilter = ejChart.EnableTreeViewFilter,
                                IsControlConfigured = ejChart.IsControlConfigured,
                                EnableMeasureSorting = ejChart.EnableMeasureSorting,
                                ExpandedNodeValues=ejChart.ExpandedNodeValues
                            };
                            // The pivot grid's data-source names are attached only when both
                            // RdbDictionary and DataEngine are available.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && ejChart.DataEngine != null)
                            {
                                pivotGridItem.DataSource = ejChart.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(pivotGridItem.DataSource));
                                pivotGridItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    // After this Clear, the loop below leaves exactly one name per
                                    // blended source in the pivot item.
                                    pivotGridItem.UniqueDataSourceNames.Clear();


                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        pivotGridItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);
                                    }
                                }
                            }

                            // The pivot grid item is appended here.
                            DashboardLayout.Layout.Add(pivotGridItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjGauge))
                    {
                        var ejChart = control as DashboardEjGauge;
                        if (ejChart != null)
                        {
                            // The gauge's WidgetType is EJGauge and its UniqueReportName prefix is
                            // the Gauge member. Its ReportName, like the pivot grid's, is read
                            // from Tag without a null test.
                            var gaugeItem = new GaugeItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.EJGauge,
                                Name = ejChart.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.Gauge + "_" + ejChart.Id.ToString().Replace('-', '_'),
                                DisplayName = ejChart.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = ejChart.Id,
                                Version = ejChart.Version,
                                Position = position,
                                ReportName = ejChart.Tag.ToString(),
                                IgnoreMasterFilter = ejChart.IgnoreMasterFilter,
                                IsMasterFilter = ejChart.IsMasterFilter,
                                IsCrossDataSourceFilter = ejChart.IsCrossDataSourceFilter,
                                IsLinked = ejChart.IsLinked,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(ejChart.Name),
                                IsControlConfigured = ejChart.IsControlConfigured,
                            };
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 & ejChart.DataEngine != null)
                            {
                                // The gauge's data source is written from its engine's name. Its
                                // unique name comes through RdbDictionary, as in the other
                                // branches.
                                gaugeItem.DataSource = ejChart.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(gaugeItem.DataSource));
                                gaugeItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                // Gauges built on blended data record every contributing source in
                                // UniqueDataSourceNames.
                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    gaugeItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        gaugeItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);

                                    }
                                }
                            }

                            // The gauge item is appended here.
                            DashboardLayout.Layout.Add(gaugeItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjRangeNavigator))
                    {
                        var ejChart = control as DashboardEjRangeNavigator;
                        if (ejChart != null)
                        {
                            // The range navigator also reads ReportName from Tag unconditionally.
                            // Unlike the charts, it carries neither IsLinked nor
                            // IsCrossDataSourceFilter.
                            var rangenavigatorItem = new RangeNavigatorItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.RangeNavigator,
                                Name = ejChart.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.RangeNavigator + "_" + ejChart.Id.ToString().Replace('-', '_'),
                                DisplayName = ejChart.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = ejChart.Id,
                                Version = ejChart.Version,
                                Position = position,
                                ReportName = ejChart.Tag.ToString(),
                                IsMasterFilter = ejChart.IsMasterFilter,
                                IgnoreMasterFilter = ejChart.IgnoreMasterFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(ejChart.Name),
                                IsControlConfigured = ejChart.IsControlConfigured,

                            };
                            // The range navigator's data-source names are set only under the usual
                            // two conditions.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && ejChart.DataEngine != null)
                            {
                                rangenavigatorItem.DataSource = ejChart.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(rangenavigatorItem.DataSource));
                                rangenavigatorItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    rangenavigatorItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        rangenavigatorItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);

                                    }
                                }
                            }

                            // The range navigator item is appended here.
                            DashboardLayout.Layout.Add(rangenavigatorItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardImage))
                    {
                        var dashboardImage = control as DashboardImage;
                        if (dashboardImage != null)
                        {
                            // The image item takes ReportName from Tag without a null test. It
                            // stores BindDataIsChecked, IsURL, URLPattern and the control's Path
                            // as ImagePath, and it writes no master-filter flags. Its
                            // UniqueReportName prefix is the ImageItem member.
                            var imageItem = new ImageItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.Image,
                                Name = dashboardImage.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.ImageItem + "_" + dashboardImage.Id.ToString().Replace('-', '_'),
                                DisplayName = dashboardImage.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                ReportName = dashboardImage.Tag.ToString(),
                                BindDataIsChecked = dashboardImage.BindDataIsChecked,
                                IsURL = dashboardImage.IsURL,
                                URLPattern = dashboardImage.URLPattern,
                                Id = dashboardImage.Id,
                                Version = dashboardImage.Version,
                                Position = position,
                                ImagePath = dashboardImage.Path,
                                IsControlConfigured = dashboardImage.IsControlConfigured,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(dashboardImage.Name)
                            };
                            // Count > 0 here is the same test as Count != 0 in the other branches,
                            // because a collection count is never negative.
                            if (DataSourceWizardViewModel.RdbDictionary.Count > 0 && dashboardImage.DataEngine != null)
                            {
                                imageItem.DataSource = dashboardImage.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(imageItem.DataSource));
                                imageItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                // An image bound to more than one blended source records all of
                                // them, as the charts do.
                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    imageItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        imageItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);

                                    }
                                }
                            }
                            // The image item is appended whether or not it is bound to data.
                            DashboardLayout.Layout.Add(imageItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjTreeMap))
                    {
                        var ejChart = control as DashboardEjTreeMap;
                        if (ejChart != null)
                        {
                            // The tree map keeps Responsive, IsLinked and EnableTreeViewFilter
                            // like the charts, and it uses the TreeMap member for both WidgetType
                            // and the prefix.
                            var ejTreemapItem = new TreeMapItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.TreeMap,
                                Name = ejChart.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.TreeMap + "_" + ejChart.Id.ToString().Replace('-', '_'),
                                DisplayName = ejChart.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = ejChart.Id,
                                Version = ejChart.Version,
                                Position = position,
                                IsMasterFilter = ejChart.IsMasterFilter,
                                IgnoreMasterFilter = ejChart.IgnoreMasterFilter,
                                IsCrossDataSourceFilter = ejChart.IsCrossDataSourceFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(ejChart.Name),
                                Responsive = ejChart.IsResponsive,
                                IsControlConfigured = ejChart.IsControlConfigured,
                                IsLinked = ejChart.IsLinked,
                                EnableTreeViewFilter = ejChart.EnableTreeViewFilter
                            };
                            // The tree map's ReportName comes from Tag only when Tag is set.
                            if (ejChart.Tag != null)
                            {
                                ejTreemapItem.ReportName = ejChart.Tag.ToString();
                            }

                            // The tree map needs a non-empty RdbDictionary and a DataEngine before
                            // any data-source name is stored.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && ejChart.DataEngine != null)
                            {
                                ejTreemapItem.DataSource = ejChart.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejTreemapItem.DataSource));
                                ejTreemapItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    ejTreemapItem.UniqueDataSourceNames.Clear();
                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        ejTreemapItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);
                                    }
                                }
                            }
                            // The tree map item is appended here.
                            DashboardLayout.Layout.Add(ejTreemapItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardEjCard))
                    {
                        var ejChart = control as DashboardEjCard;
                        if (ejChart != null)
                        {
                            // The card reads ReportName from Tag with no null test, like the gauge
                            // and the pivot grid. It uses the Card member for both WidgetType and
                            // the UniqueReportName prefix.
                            var cardItem = new CardItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.Card,
                                Name = ejChart.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.Card + "_" + ejChart.Id.ToString().Replace('-', '_'),
                                DisplayName = ejChart.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = ejChart.Id,
                                Version = ejChart.Version,
                                Position = position,
                                ReportName = ejChart.Tag.ToString(),
                                IsMasterFilter = ejChart.IsMasterFilter,
                                IgnoreMasterFilter = ejChart.IgnoreMasterFilter,
                                IsLinked = ejChart.IsLinked,
                                IsCrossDataSourceFilter = ejChart.IsCrossDataSourceFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(ejChart.Name),
                                IsControlConfigured = ejChart.IsControlConfigured,
                            };
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 & ejChart.DataEngine != null)
                            {
                                // The card's data source is written only when its condition holds:
                                // RdbDictionary has entries and the card has a DataEngine.
                                cardItem.DataSource = ejChart.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(cardItem.DataSource));
                                cardItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                // Blended cards record one id-based name per source, after the
                                // list is cleared.
                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    cardItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        cardItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);

                                    }
                                }
                            }
                            // The card item is appended here.
                            DashboardLayout.Layout.Add(cardItem);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardLabel))
                    {
                        // Labels reach this branch because the control-selection step above always
                        // picks the label itself. The item uses WidgetType FilterLabel but the
                        // LabelTextBlock member as its UniqueReportName prefix.
                        var eJFilterLabel = control as DashboardLabel;
                        if (eJFilterLabel != null)
                        {
                            // A label item gets no data-source fields at all. Only
                            // IgnoreMasterFilter is copied from the filter settings, and
                            // IsMasterFilter is not set.
                            var label = new LabelItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.FilterLabel,
                                Name = eJFilterLabel.Name,
                                UniqueReportName = Syncfusion.Dashboard.Base.Serialization.ItemType.LabelTextBlock + "_" + eJFilterLabel.Id.ToString().Replace('-', '_'),
                                DisplayName = eJFilterLabel.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = eJFilterLabel.Id,
                                Version = eJFilterLabel.Version,
                                Position = position,
                                IsControlConfigured = eJFilterLabel.IsControlConfigured,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(eJFilterLabel.Name),
                                IgnoreMasterFilter=eJFilterLabel.IgnoreMasterFilter
                            };
                            // The label's ReportName is filled from Tag only when Tag is present.
                            if (eJFilterLabel.Tag != null)
                            {
                                label.ReportName = eJFilterLabel.Tag.ToString();
                            }
                            // The label item is appended here.
                            DashboardLayout.Layout.Add(label);
                        }
                    }
                    else if (control.GetType() == typeof(DashboardCustomWidget))
                    {
                        var customWidget = control as DashboardCustomWidget;
                        if (customWidget != null)
                        {
                            // The custom widget's UniqueReportName prefix is its
                            // CustomWidgetProperties.WidgetName rather than an ItemType member, so
                            // a widget named Funnel gives Funnel_aaaa_bbbb. The item also stores
                            // WidgetName and the properties' Guid as WidgetGuid, and its
                            // ReportName is the control's Name.
                            var customWidgetItem = new CustomWidgetItem
                            {
                                WidgetType = Syncfusion.Dashboard.Base.Serialization.ItemType.CustomWidget,
                                Name = customWidget.Name,
                                WidgetName = customWidget.CustomWidgetProperties.WidgetName,
                                WidgetGuid = customWidget.CustomWidgetProperties.Guid,
                                DisplayName = customWidget.DisplayName,
                                Row = row,
                                Column = column,
                                RowSpan = rowSpan,
                                ColumnSpan = columnSpan,
                                Id = customWidget.Id,
                                Version = customWidget.Version,
                                Position = position,
                                UniqueReportName = customWidget.CustomWidgetProperties.WidgetName + "_" + customWidget.Id.ToString().Replace('-', '_'),
                                ReportName = customWidget.Name,
                                IsMasterFilter = customWidget.IsMasterFilter,
                                IgnoreMasterFilter = customWidget.IgnoreMasterFilter,
                                IsNotInCanvas = !dashboardReport.AddedControls.Keys.Contains(customWidget.Name),
                                IsControlConfigured = customWidget.IsControlConfigured,
                            };
                            // The custom widget's data-source names are attached under the same
                            // conditions as for the built-in widgets.
                            if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && customWidget.DataEngine != null)
                            {
                                customWidgetItem.DataSource = customWidget.DataEngine.DataSourceName;
                                var rdbProperty = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(customWidgetItem.DataSource));
                                customWidgetItem.UniqueDataSourceName = "DataSource_" + rdbProperty.Value.DataSourceId;

                                // A custom widget with several blended sources records each of
                                // them.
                                if (blendingSourceNames != null && blendingSourceNames.Count > 1)
                                {
                                    customWidgetItem.UniqueDataSourceNames.Clear();

                                    foreach (var sourceName in blendingSourceNames)
                                    {
                                        customWidgetItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(sourceName)).Value.DataSourceId);

                                    }
                                }
                            }
                            // This is the last branch. A control of a type not listed anywhere in
                            // this chain falls through it, and nothing is appended for it.
                            DashboardLayout.Layout.Add(customWidgetItem);
                        }
                    }

                }
            }
        }
        
    }

}
