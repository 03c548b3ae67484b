using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Brings widgets saved by earlier versions in line with this one.
    /// </summary>
    public static class VersionCompatibility
    {
        /// <summary>Returns the name the widget and its report are known by; a widget saved without one gets a new unique name.</summary>
        public static string UpdateControlName(string name)
        {
            return string.IsNullOrEmpty(name) ? "Widget_" + Guid.NewGuid().ToString("N") : name;
        }

        /// <summary>
        /// Returns the filters that the values an earlier version kept in the widget's selected
        /// values stand for: one filter on the report's first dimension holding those values.
        /// </summary>
        public static List<SelectedFilterValue> UpdateSelectedFilterValues(DashboardItem item, RelationalReport report)
        {
            var column = report?.RowElements.FirstOrDefault();
            return column == null ? new List<SelectedFilterValue>() : Filters(item, column.UniqueColumnName, column.DateTimeFormat);
        }

        /// <summary>
        /// Returns the filters that the values an earlier version kept in a filter widget's selected
        /// values stand for: one filter on the widget's own column (the first column of its report).
        /// </summary>
        public static List<SelectedFilterValue> DeserializeSelectedFilterValues(DashboardItem item)
        {
            var column = (item as FilterItem)?.RelationalReport?.ColumnElements.FirstOrDefault();
            return column == null ? new List<SelectedFilterValue>() : Filters(item, column.UniqueColumnName, column.DateTimeFormat);
        }

        private static List<SelectedFilterValue> Filters(DashboardItem item, string uniqueColumnName, Data.DateTimeFormat dateFormat)
        {
            var values = SelectedValues(item);
            if (values == null || values.Count == 0)
            {
                return new List<SelectedFilterValue>();
            }

            return new List<SelectedFilterValue>
            {
                new SelectedFilterValue
                {
                    Name = item.Name,
                    ReportName = item.ReportName,
                    UniqueColumnName = uniqueColumnName,
                    DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Include, Text = values.ToList() },
                    MeasureFilterInfo = new MeasureFilters(),
                    DateFilterInfo = new DateFilter { DateFormat = dateFormat }
                }
            };
        }

        private static List<string> SelectedValues(DashboardItem item)
        {
            var chart = item as ChartItem;
            var grid = item as GridItem;
            var card = item as CardItem;
            var bubble = item as BubbleMapItem;
            var choropleth = item as ChoroplethMapItem;
            var listBox = item as ListBoxItem;
            var checkBox = item as CheckBoxItem;
            var comboBox = item as ComboBoxItem;
            var pivot = item as PivotGridItem;
            var slider = item as RangeSliderItem;
            var panelComboBox = item as FilterPanelComboBox;
            var panelCheckBox = item as FilterPanelCheckBox;
            var panelListBox = item as FilterPanelListbox;
            var panelSlider = item as FilterPanelSlider;
            // List and combo boxes keep their selections as items; each selected item's values count.
            System.Func<List<ItemSelection>, List<string>> items = selections => selections?.SelectMany(s => s.SelectedItems ?? new List<string>()).ToList();
            return chart?.Properties?.SelectedValues ?? grid?.Properties?.SelectedValues ?? card?.Properties?.SelectedValues
                ?? bubble?.Properties?.SelectedValues ?? choropleth?.Properties?.SelectedValues ?? items(listBox?.Properties?.SelectedValues)
                ?? checkBox?.Properties?.SelectedValues ?? items(comboBox?.SelectedValues) ?? pivot?.SelectedValues ?? slider?.Properties?.SelectedRanges
                ?? items(panelComboBox?.SelectedValues) ?? panelCheckBox?.Properties?.SelectedValues ?? items(panelListBox?.Properties?.SelectedValues)
                ?? panelSlider?.Properties?.SelectedRanges;
        }
    }
}
