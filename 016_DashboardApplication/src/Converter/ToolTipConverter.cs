/*
 * Converts a widget or toolbox category identifier into one of three localized texts: a title, a
 * tooltip description, or a data-requirement summary, chosen by the binding parameter. Convert
 * first looks through the main window's custom widgets for one whose display name equals the
 * value, stores it on the window as the imported widget, and copies that widget's description,
 * names and data fields into locals. It then normalizes the raw identifier, which can arrive in
 * several spellings such as "StackingArea" or "Stacked Area", into one resource string. A switch
 * on the parameter maps that resource string to the requested text, and an unmatched value, an
 * unknown parameter, or a null value or parameter yields an empty string. ConvertBack does no
 * reverse mapping.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Text;
    using System.Windows;
    using System.Windows.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    using DashboardApplication.Localization;

    /// <summary>
    /// Class for Converting control name
    /// </summary>
    public class ToolTipConverter : IValueConverter
    {
        /// <summary>
        /// Convert method is used for binding the data.
        /// </summary>
        /// <param name="value">The source data being passed to the target.</param>
        /// <param name="targetType">The type of the target property, as a type reference.</param>
        /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
        /// <param name="culture">The culture of the conversion.</param>
        /// <returns>
        /// string value returns based on the type
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Custom widget state is held on the application's main window, so the converter reads
            // and writes it there and keeps no fields of its own. The cast uses as, so the window
            // must be a MainWindow for the code below to run.
            MainWindow mainwindow = Application.Current.MainWindow as MainWindow;
            // These locals start empty. When no imported widget is set, the custom-widget
            // comparisons below test against an empty string, and the custom branches return empty
            // text.
            string customtooltip = string.Empty;
            string customWidgetName = string.Empty;
            string customDisplayName = string.Empty;
            // Starts as an empty list and is replaced by the imported widget's DataFields when
            // there is one. That property may be null, which is why the requirement case checks
            // for null before iterating.
            List<DataFields> customeCharts = new List<DataFields>();
            // Every custom widget is visited and the loop never breaks. If several share a display
            // name, the last match in the dictionary's enumeration order becomes the imported
            // widget.
            foreach (CustomWidgetProperties widget in mainwindow.CustomWidgets.Values)
            {
                // The null check sits inside the loop, so a null value matches nothing. The test
                // is an exact, case-sensitive comparison with value.ToString().
                if (value != null && widget.DisplayName == value.ToString())
                {
                    // This writes shared state on the main window. ImportedWidget is assigned only
                    // on a match and is not cleared otherwise, so when nothing matches it keeps
                    // whatever was there before, and the copy below reads that widget.
                    mainwindow.ImportedWidget = widget;
                }
            }
            // Copies the widget's properties once so the later branches work with plain locals. If
            // ImportedWidget is null, the locals keep the empty defaults set above.
            if (mainwindow.ImportedWidget != null)
            {
                // The description is returned as the tooltip for a custom widget in the
                // Description case.
                customtooltip = mainwindow.ImportedWidget.Description;
                // WidgetName is used only in the first stage, to recognise a custom widget by its
                // internal name.
                customWidgetName = mainwindow.ImportedWidget.WidgetName;
                // DisplayName is what a custom widget's value is turned into, and what the Title
                // and Description cases compare against.
                customDisplayName = mainwindow.ImportedWidget.DisplayName;
                // The data fields feed the requirement text built at the end of the
                // ControlRequirment case.
                customeCharts = mainwindow.ImportedWidget.DataFields;
            }

            // Both value and parameter are required. If either is null, the whole mapping is
            // skipped and the method falls through to return an empty string.
            if (value != null && parameter != null)
            {
                // First stage: translate the raw identifier into one canonical resource string.
                // The chain is if/else, so only the first matching test applies, and a value
                // matching none of them is passed on unchanged. The second stage compares against
                // the same resource strings, so a value that already holds one of those localized
                // names also reaches the right branch.
                if (value != null && value.ToString() == "Bar")
                {
                    // For example, value "Bar" becomes ToolboxBarControlName. The Title case then
                    // turns that into ControlTitleBarChart, and the Description case into
                    // ControlToolTipBarChart.
                    value = ResourceWrapper.ToolboxBarControlName;
                }
                else if (value != null && value.ToString() == "StackingArea100")
                {
                    // The 100 percent stacked variants are mapped to properties-window chart type
                    // strings. Each test is an exact match, so "StackingArea100" never falls into
                    // the plain "StackingArea" branch further down.
                    value = ResourceWrapper.PropertiesWindowChartTypeStackedArea100;
                }
                else if (value != null && value.ToString() == "StackingBar100")
                {
                    // The stacked bar 100 percent spelling gets its own resource. Title returns it
                    // unchanged, and Description shares the plain stacked bar tooltip.
                    value = ResourceWrapper.PropertiesWindowChartTypeStackedBar100;
                }
                else if (value != null && value.ToString() == "StackingColumn100")
                {
                    // The stacked column 100 percent resource is also returned unchanged as its
                    // own title.
                    value = ResourceWrapper.PropertiesWindowChartTypeStackedColoumn100;
                }
                else if (value != null && value.ToString() == "StackingArea" || value != null && value.ToString() == "StackedArea" || value != null && value.ToString() == "Stacked Area")
                {
                    // Three spellings collapse to one resource. "StackingArea", "StackedArea" and
                    // "Stacked Area" all yield ToolboxStackingAreaControlName, which the Title
                    // case turns into ToolboxStackedAreaControlName.
                    value = ResourceWrapper.ToolboxStackingAreaControlName;
                }
                else if (value != null && value.ToString() == "Stacked Bar" || value != null && value.ToString() == "StackingBar")
                {
                    // Both "Stacked Bar" and "StackingBar" land on ToolboxStackedBarControlName,
                    // which is also the title the Title case returns for them.
                    value = ResourceWrapper.ToolboxStackedBarControlName;
                }
                else if (value != null && value.ToString() == "StackingColumn")
                {
                    // "StackingColumn" maps to the stacking column name. The Title case treats it
                    // and the stacked column name alike and returns
                    // ToolboxStackedColumnControlName.
                    value = ResourceWrapper.ToolboxStackingColumnControlName;
                }
                else if (value != null && value.ToString() == "Area")
                {
                    // Plain area maps to its toolbox name. The title becomes
                    // ControlTitleAreaChart, and the tooltip is shared with both spline area
                    // resources.
                    value = ResourceWrapper.ToolboxAreaControlName;
                }
                else if (value != null && value.ToString() == "Column")
                {
                    value = ResourceWrapper.ToolboxColumnControlName;
                }
                else if (value != null && value.ToString() == "Line")
                {
                    // Line, scatter, spline, doughnut, funnel, pie and pyramid each map one
                    // spelling to a toolbox name, which the later cases turn into a ControlTitle
                    // or ControlToolTip resource of the same kind.
                    value = ResourceWrapper.ToolboxLineControlName;
                }
                else if (value != null && value.ToString() == "Scatter")
                {
                    value = ResourceWrapper.ToolboxScatterControlName;
                }
                else if (value != null && value.ToString() == "Spline")
                {
                    value = ResourceWrapper.ToolboxSplineControlName;
                }
                else if (value != null && value.ToString() == "Spline Area" || value != null && value.ToString() == "SplineArea")
                {
                    // Two spline area spellings share one resource. The Description case gives
                    // them the same tooltip as plain area.
                    value = ResourceWrapper.ToolboxSplineAreaControlName;
                }
                else if (value != null && value.ToString() == "Doughnut")
                {
                    value = ResourceWrapper.ToolboxDoughnutControlName;
                }
                else if (value != null && value.ToString() == "Funnel")
                {
                    value = ResourceWrapper.ToolboxFunnelControlName;
                }
                else if (value != null && value.ToString() == "Pie")
                {
                    value = ResourceWrapper.ToolboxPieControlName;
                }
                else if (value != null && value.ToString() == "Pyramid")
                {
                    value = ResourceWrapper.ToolboxPyramidControlName;
                }
                else if (value != null && value.ToString() == "Gauge" || value != null && value.ToString() == "Radial Gauge")
                {
                    // Both gauge spellings map to ControlTitleCircularGauge. The Title case
                    // returns ControlTitleGauge for that resource.
                    value = ResourceWrapper.ControlTitleCircularGauge;
                }
                else if (value != null && value.ToString() == "CardControl" || value != null && value.ToString() == "Card")
                {
                    // Card identifiers map to ControlTitleCardControl. The Title case returns
                    // ControlTitleCard for it, and also accepts ControlTitleCard directly.
                    value = ResourceWrapper.ControlTitleCardControl;
                }
                else if (value != null && value.ToString() == "Tree Map" || value != null && value.ToString() == "TreeMap")
                {
                    value = ResourceWrapper.ControlTitleTreeMapText;
                }
                else if (value != null && value.ToString() == "Bubble" || value != null && value.ToString() == "Bubble Chart")
                {
                    // "Bubble" and "Bubble Chart" become a properties-window chart type string,
                    // which the Title case turns into ControlTitleBubbleChart.
                    value = ResourceWrapper.PropertiesWindowChartTypeBubble;
                }
                else if (value != null && value.ToString() == "Grid")
                {
                    value = ResourceWrapper.ControlTitleGrid;
                }
                else if (value != null && value.ToString() == "Bubble Map" || value != null && value.ToString() == "BubbleMap")
                {
                    // The map controls accept a spaced and an unspaced spelling. Later they share
                    // one requirement text but keep separate titles and tooltips.
                    value = ResourceWrapper.ControlTitleBubbleMap;
                }
                else if (value != null && value.ToString() == "Choropleth Map" || value != null && value.ToString() == "ChoroplethMap")
                {
                    value = ResourceWrapper.ControlTitleChoroplethMap;
                }
                else if (value != null && value.ToString() == "PivotGrid" || value != null && value.ToString() == "Pivot Grid")
                {
                    value = ResourceWrapper.ControlTitlePivotGridText;
                }
                else if (value != null && value.ToString() == "ComboBox" || value != null && value.ToString() == "Combo Box" || value != null && value.ToString() == "FilterComboBox")
                {
                    // "FilterComboBox" is folded into the same resource as the plain combo box
                    // spellings, so all three get identical title, tooltip and requirement text.
                    value = ResourceWrapper.ControlTitleComboBox;
                }
                else if (value != null && value.ToString() == "Date Picker" || value != null && value.ToString() == "DatePicker")
                {
                    value = ResourceWrapper.ControlTitleDatePicker;
                }
                else if (value != null && value.ToString() == "RangeSlider" || value != null && value.ToString() == "Range Slider")
                {
                    value = ResourceWrapper.ControlTitleRangeSlider;
                }
                else if (value != null && value.ToString() == "CheckBox" || value != null && value.ToString() == "Check Box")
                {
                    value = ResourceWrapper.ControlTitleCheckBox;
                }
                else if (value != null && value.ToString() == "ListBox" || value != null && value.ToString() == "List Box")
                {
                    value = ResourceWrapper.ControlTitleListBox;
                }
                else if (value != null && value.ToString() == "Radio Button" || value != null && value.ToString() == "RadioButton")
                {
                    value = ResourceWrapper.ControlTitleRadioButton;
                }
                else if (value != null && value.ToString() == "Range Navigator" || value != null && value.ToString() == "RangeNavigator")
                {
                    value = ResourceWrapper.ControlTitleRangeNavigator;
                }
                else if (value != null && value.ToString() == "Image")
                {
                    value = ResourceWrapper.ControlTitleImage;
                }
                else if (value != null && value.ToString() == "Label")
                {
                    value = ResourceWrapper.ControlTitleLabel;
                }
                else if (value != null && value.ToString() == "ComboChart" || value != null && value.ToString() == "Combo Chart")
                {
                    value = ResourceWrapper.ControlTitleComboChart;
                }
                else if (value != null && value.ToString() == "Comparison")
                {
                    // Toolbox category names such as "Comparison" map to ToolboxCategory
                    // resources. The Title case returns the category name itself, and the
                    // Description case returns a matching category tooltip.
                    value = ResourceWrapper.ToolboxCategoryComparison;
                }
                else if (value != null && value.ToString() == "Relationship")
                {
                    value = ResourceWrapper.ToolboxCategoryRelationship;
                }
                else if (value != null && value.ToString() == "Deviation")
                {
                    value = ResourceWrapper.ToolboxCategoryDeviation;
                }
                else if (value != null && value.ToString() == "Distribution")
                {
                    value = ResourceWrapper.ToolboxCategoryDistribution;
                }
                else if (value != null && value.ToString() == "Filters")
                {
                    value = ResourceWrapper.ToolboxCategoryFilters;
                }
                else if (value != null && value.ToString() == "Miscellaneous")
                {
                    value = ResourceWrapper.ToolboxCategoryMiscellaneous;
                }
                else if (value != null && value.ToString() == "Proportion")
                {
                    value = ResourceWrapper.ToolboxCategoryProportion;
                }
                else if (value != null && value.ToString() == "Composition")
                {
                    value = ResourceWrapper.ToolboxCategoryComposition;
                }
                else if (value != null && value.ToString() == "CustomWidget" || value != null && value.ToString() == customWidgetName)
                {
                    // The custom widget test comes after every built-in name, so a custom widget
                    // whose WidgetName equals a built-in identifier such as "Bar" is handled as
                    // the built-in control. On a match, value becomes the imported widget's
                    // display name, which the later cases recognise by comparing against
                    // customDisplayName.
                    value = customDisplayName;
                }
                else if (value != null && value.ToString() == "FilterArea")
                {
                    // "FilterArea" maps to the filter panel's toolbox name. The Title case turns
                    // that into ControlTitleFilterPanel.
                    value = ResourceWrapper.ToolboxFilterPanelControlName;
                }

                // Second stage: the binding parameter selects which text to produce. Only "Title",
                // "Description" and "ControlRequirment" are handled. Any other parameter, or a
                // value that no branch in the chosen case matches, leaves the switch and returns
                // an empty string.
                switch (parameter.ToString())
                {
                    case "Title":
                        // Each test compares value.ToString() with resource strings using ordinal
                        // string equality, and the first match returns. The order of these tests
                        // therefore decides which text wins if two resources hold the same string.
                        if (value.ToString() == ResourceWrapper.ToolboxBarControlName)
                        {
                            return ResourceWrapper.ControlTitleBarChart;
                        }

                        // Both the stacked and the stacking area names return the stacked area
                        // name, so the title does not depend on which spelling the first stage
                        // produced.
                        if (value.ToString() == ResourceWrapper.ToolboxStackedAreaControlName || value.ToString() == ResourceWrapper.ToolboxStackingAreaControlName)
                        {
                            return ResourceWrapper.ToolboxStackedAreaControlName;
                        }

                        // The stacking bar name is accepted too, so a value already holding that
                        // localized name still gets the stacked bar title.
                        if (value.ToString() == ResourceWrapper.ToolboxStackedBarControlName || value.ToString() == ResourceWrapper.ToolboxStackingBarControlName)
                        {
                            return ResourceWrapper.ToolboxStackedBarControlName;
                        }

                        // The three 100 percent variants return their own resource unchanged as
                        // the title.
                        if (value.ToString() == ResourceWrapper.PropertiesWindowChartTypeStackedColoumn100)
                        {
                            return ResourceWrapper.PropertiesWindowChartTypeStackedColoumn100;
                        }

                        if (value.ToString() == ResourceWrapper.PropertiesWindowChartTypeStackedBar100)
                        {
                            return ResourceWrapper.PropertiesWindowChartTypeStackedBar100;
                        }

                        if (value.ToString() == ResourceWrapper.PropertiesWindowChartTypeStackedArea100)
                        {
                            return ResourceWrapper.PropertiesWindowChartTypeStackedArea100;
                        }

                        // Stacking and stacked column names both return
                        // ToolboxStackedColumnControlName as the title.
                        if (value.ToString() == ResourceWrapper.ToolboxStackingColumnControlName || value.ToString() == ResourceWrapper.ToolboxStackedColumnControlName)
                        {
                            return ResourceWrapper.ToolboxStackedColumnControlName;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxAreaControlName)
                        {
                            return ResourceWrapper.ControlTitleAreaChart;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleColumnChart)
                        {
                            return ResourceWrapper.ControlTitleColumn;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxLineControlName)
                        {
                            return ResourceWrapper.ControlTitleLine;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxScatterControlName)
                        {
                            return ResourceWrapper.ControlTitleScatter;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxSplineControlName)
                        {
                            return ResourceWrapper.ControlTitleSpline;
                        }

                        // Spline area has two resource spellings, and either returns
                        // ToolboxSplineAreaControlName as the title.
                        if (value.ToString() == ResourceWrapper.ToolboxSplineAreaControlNameText || value.ToString() == ResourceWrapper.ToolboxSplineAreaControlName)
                        {
                            return ResourceWrapper.ToolboxSplineAreaControlName;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxDoughnutControlName)
                        {
                            return ResourceWrapper.ControlTitleDoughnut;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxFunnelControlName)
                        {
                            return ResourceWrapper.ControlTitleFunnel;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxPieControlName)
                        {
                            return ResourceWrapper.ControlTitlePie;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxPyramidControlName)
                        {
                            return ResourceWrapper.ControlTitlePyramid;
                        }

                        // Gauge, card, tree map and most widgets below accept a title resource
                        // plus an alternate or Text resource, and return one canonical title.
                        if (value.ToString() == ResourceWrapper.ControlTitleCircularGauge || value.ToString() == ResourceWrapper.ControlTitleGauge)
                        {
                            return ResourceWrapper.ControlTitleGauge;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleCardControl || value.ToString() == ResourceWrapper.ControlTitleCard)
                        {
                            return ResourceWrapper.ControlTitleCard;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleTreeMapText || value.ToString() == ResourceWrapper.ControlTitleTreeMap)
                        {
                            return ResourceWrapper.ControlTitleTreeMap;
                        }

                        // Both bubble resources return ControlTitleBubbleChart, a different string
                        // from the one the first stage produced.
                        if (value.ToString() == ResourceWrapper.PropertiesWindowChartTypeBubble || value.ToString() == ResourceWrapper.ToolboxBubbleControlName)
                        {
                            return ResourceWrapper.ControlTitleBubbleChart;
                        }

                        // Grid, image and label resources are returned unchanged as their own
                        // titles.
                        if (value.ToString() == ResourceWrapper.ControlTitleGrid)
                        {
                            return ResourceWrapper.ControlTitleGrid;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleBubbleMap || value.ToString() == ResourceWrapper.ControlTitleBubbleMapText)
                        {
                            return ResourceWrapper.ControlTitleBubbleMap;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleChoroplethMap || value.ToString() == ResourceWrapper.ControlTitleChoroplethMapText)
                        {
                            return ResourceWrapper.ControlTitleChoroplethMap;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitlePivotGridText || value.ToString() == ResourceWrapper.ControlTitlePivotGrid)
                        {
                            return ResourceWrapper.ControlTitlePivotGrid;
                        }

                        // Three combo box resources, including the filter combo box title, return
                        // one title.
                        if (value.ToString() == ResourceWrapper.ControlTitleComboBox || value.ToString() == ResourceWrapper.ControlTitleComboBoxText || value.ToString() == ResourceWrapper.ControlTitleFilterComboBox)
                        {
                            return ResourceWrapper.ControlTitleComboBox;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleDatePicker || value.ToString() == ResourceWrapper.ControlTitleDatePickerText)
                        {
                            return ResourceWrapper.ControlTitleDatePicker;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleRangeSlider || value.ToString() == ResourceWrapper.ControlTitleRangeSliderText)
                        {
                            return ResourceWrapper.ControlTitleRangeSlider;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleCheckBox || value.ToString() == ResourceWrapper.ControlTitleCheckBoxText)
                        {
                            return ResourceWrapper.ControlTitleCheckBox;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleListBox || value.ToString() == ResourceWrapper.ControlTitleListBoxText)
                        {
                            return ResourceWrapper.ControlTitleListBox;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleRadioButton || value.ToString() == ResourceWrapper.ControlTitleRadioButtonText)
                        {
                            return ResourceWrapper.ControlTitleRadioButton;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleRangeNavigator || value.ToString() == ResourceWrapper.ControlTitleRangeNavigatorText)
                        {
                            return ResourceWrapper.ControlTitleRangeNavigator;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleImage)
                        {
                            return ResourceWrapper.ControlTitleImage;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleLabel)
                        {
                            return ResourceWrapper.ControlTitleLabel;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleComboChart || value.ToString() == ResourceWrapper.ControlTitleComboChartText)
                        {
                            return ResourceWrapper.ControlTitleComboChart;
                        }

                        // Category names are returned unchanged as their titles. Their
                        // descriptions come from separate ToolboxCategoryToolTip resources.
                        if (value.ToString() == ResourceWrapper.ToolboxCategoryComparison)
                        {
                            return ResourceWrapper.ToolboxCategoryComparison;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryRelationship)
                        {
                            return ResourceWrapper.ToolboxCategoryRelationship;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryDeviation)
                        {
                            return ResourceWrapper.ToolboxCategoryDeviation;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryDistribution)
                        {
                            return ResourceWrapper.ToolboxCategoryDistribution;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryFilters)
                        {
                            return ResourceWrapper.ToolboxCategoryFilters;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryMiscellaneous)
                        {
                            return ResourceWrapper.ToolboxCategoryMiscellaneous;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryProportion)
                        {
                            return ResourceWrapper.ToolboxCategoryProportion;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryComposition)
                        {
                            return ResourceWrapper.ToolboxCategoryComposition;
                        }

                        // Only the toolbox filter panel name is tested here. It returns
                        // ControlTitleFilterPanel.
                        if (value.ToString() == ResourceWrapper.ToolboxFilterPanelControlName)
                        {
                            return ResourceWrapper.ControlTitleFilterPanel;
                        }

                        // After the first stage, a custom widget's value normally holds
                        // customDisplayName. For a widget displayed as "Sales KPI", the title
                        // returned is "Sales KPI".
                        if (value.ToString() == "CustomWidget" || value.ToString() == customDisplayName)
                        {
                            return customDisplayName;
                        }

                        // Reaching this break means no title matched. Control leaves the switch,
                        // and the method returns an empty string.
                        break;
                    case "Description":
                        // Description returns a localized tooltip for the same inputs the Title
                        // case accepts. Several controls share one tooltip.
                        if (value.ToString() == ResourceWrapper.ToolboxBarControlName)
                        {
                            return ResourceWrapper.ControlToolTipBarChart;
                        }

                        // Both area spellings share the stacked area tooltip.
                        if (value.ToString() == ResourceWrapper.ToolboxStackingAreaControlName || value.ToString() == ResourceWrapper.ToolboxStackedAreaControlName)
                        {
                            return ResourceWrapper.ControlToolTipStackedArea;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxStackedBarControlName || value.ToString() == ResourceWrapper.ToolboxStackingBarControlName)
                        {
                            return ResourceWrapper.ControlToolTipStackedBar;
                        }

                        // The 100 percent stacked area and bar variants reuse the plain stacked
                        // tooltips, so they show the same description as their non-100
                        // counterparts.
                        if (value.ToString() == ResourceWrapper.PropertiesWindowChartTypeStackedArea100)
                        {
                            return ResourceWrapper.ControlToolTipStackedArea;
                        }

                        if (value.ToString() == ResourceWrapper.PropertiesWindowChartTypeStackedBar100)
                        {
                            return ResourceWrapper.ControlToolTipStackedBar;
                        }

                        // Stacked column 100 percent shares ControlToolTipStackedColumn with the
                        // stacking and stacked column names tested next.
                        if (value.ToString() == ResourceWrapper.PropertiesWindowChartTypeStackedColoumn100)
                        {
                            return ResourceWrapper.ControlToolTipStackedColumn;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxStackingColumnControlName || value.ToString() == ResourceWrapper.ToolboxStackedColumnControlName)
                        {
                            return ResourceWrapper.ControlToolTipStackedColumn;
                        }

                        // Area and both spline area resources share ControlToolTipArea. Plain
                        // spline has its own tooltip below.
                        if (value.ToString() == ResourceWrapper.ToolboxAreaControlName || value.ToString() == ResourceWrapper.ToolboxSplineAreaControlNameText || value.ToString() == ResourceWrapper.ToolboxSplineAreaControlName)
                        {
                            return ResourceWrapper.ControlToolTipArea;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleColumnChart)
                        {
                            return ResourceWrapper.ControlToolTipColumn;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxLineControlName)
                        {
                            return ResourceWrapper.ControlToolTipLine;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxScatterControlName)
                        {
                            return ResourceWrapper.ControlToolTipScatter;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxSplineControlName)
                        {
                            return ResourceWrapper.ControlToolTipSpline;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxDoughnutControlName)
                        {
                            return ResourceWrapper.ControlToolTipDoughnut;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxFunnelControlName)
                        {
                            return ResourceWrapper.ControlToolTipFunnel;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxPieControlName)
                        {
                            return ResourceWrapper.ControlToolTipPie;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxPyramidControlName)
                        {
                            return ResourceWrapper.ControlToolTipPyramid;
                        }

                        // Gauge, card and tree map accept the same pairs of resources here as in
                        // the Title case, each returning its own tooltip.
                        if (value.ToString() == ResourceWrapper.ControlTitleCircularGauge || value.ToString() == ResourceWrapper.ControlTitleGauge)
                        {
                            return ResourceWrapper.ControlToolTipGauge;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleCardControl || value.ToString() == ResourceWrapper.ControlTitleCard)
                        {
                            return ResourceWrapper.ControlToolTipCard;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleTreeMapText || value.ToString() == ResourceWrapper.ControlTitleTreeMap)
                        {
                            return ResourceWrapper.ControlToolTipTreeMap;
                        }

                        // Both bubble resources share ControlToolTipBubble.
                        if (value.ToString() == ResourceWrapper.PropertiesWindowChartTypeBubble || value.ToString() == ResourceWrapper.ToolboxBubbleControlName)
                        {
                            return ResourceWrapper.ControlToolTipBubble;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleGrid)
                        {
                            return ResourceWrapper.ControlToolTipGrid;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleBubbleMap || value.ToString() == ResourceWrapper.ControlTitleBubbleMapText)
                        {
                            return ResourceWrapper.ControlToolTipBubbleMap;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleChoroplethMap || value.ToString() == ResourceWrapper.ControlTitleChoroplethMapText)
                        {
                            return ResourceWrapper.ControlToolTipChoroplethMap;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitlePivotGridText || value.ToString() == ResourceWrapper.ControlTitlePivotGrid)
                        {
                            return ResourceWrapper.ControlToolTipPivotGrid;
                        }

                        // The filter combo box title shares the combo box tooltip.
                        if (value.ToString() == ResourceWrapper.ControlTitleComboBox || value.ToString() == ResourceWrapper.ControlTitleComboBoxText || value.ToString() == ResourceWrapper.ControlTitleFilterComboBox)
                        {
                            return ResourceWrapper.ControlToolTipComboBox;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleDatePicker || value.ToString() == ResourceWrapper.ControlTitleDatePickerText)
                        {
                            return ResourceWrapper.ControlToolTipDatePicker;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleRangeSlider || value.ToString() == ResourceWrapper.ControlTitleRangeSliderText)
                        {
                            return ResourceWrapper.ControlToolTipRangeSlider;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleCheckBox || value.ToString() == ResourceWrapper.ControlTitleCheckBoxText)
                        {
                            return ResourceWrapper.ControlToolTipCheckBox;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleListBox || value.ToString() == ResourceWrapper.ControlTitleListBoxText)
                        {
                            return ResourceWrapper.ControlToolTipListBox;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleRadioButton || value.ToString() == ResourceWrapper.ControlTitleRadioButtonText)
                        {
                            return ResourceWrapper.ControlToolTipRadioButton;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleRangeNavigator || value.ToString() == ResourceWrapper.ControlTitleRangeNavigatorText)
                        {
                            return ResourceWrapper.ControlToolTipRangeNavigator;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleImage)
                        {
                            return ResourceWrapper.ControlToolTipImage;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleLabel)
                        {
                            return ResourceWrapper.ControlToolTipLabel;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleComboChart || value.ToString() == ResourceWrapper.ControlTitleComboChartText)
                        {
                            return ResourceWrapper.ControlToolTipComboChart;
                        }

                        // Each category returns its matching ToolboxCategoryToolTip resource.
                        if (value.ToString() == ResourceWrapper.ToolboxCategoryComparison)
                        {
                            return ResourceWrapper.ToolboxCategoryToolTipComparison;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryRelationship)
                        {
                            return ResourceWrapper.ToolboxCategoryToolTipRelationship;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryDeviation)
                        {
                            return ResourceWrapper.ToolboxCategoryToolTipDeviation;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryDistribution)
                        {
                            return ResourceWrapper.ToolboxCategoryToolTipDistribution;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryFilters)
                        {
                            return ResourceWrapper.ToolboxCategoryToolTipFilters;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryMiscellaneous)
                        {
                            return ResourceWrapper.ToolboxCategoryToolTipMiscellaneous;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryProportion)
                        {
                            return ResourceWrapper.ToolboxCategoryToolTipProportion;
                        }

                        if (value.ToString() == ResourceWrapper.ToolboxCategoryComposition)
                        {
                            // The composition category returns the resource named
                            // ToolboxCategoryToolTipCombination.
                            return ResourceWrapper.ToolboxCategoryToolTipCombination;
                        }

                        // The filter panel tooltip is chosen only for the toolbox filter panel
                        // name.
                        if (value.ToString() == ResourceWrapper.ToolboxFilterPanelControlName)
                        {
                            return ResourceWrapper.ControlToolTipFilterPanel;
                        }

                        // For a custom widget, the description comes from the imported widget's
                        // Description property captured at the start, not from a resource. It is
                        // empty when no widget was imported.
                        if (value.ToString() == "CustomWidget" || value.ToString() == customDisplayName)
                        {
                            return customtooltip;
                        }

                        // No tooltip matched, so the method falls through to the empty-string
                        // return.
                        break;
                    // ControlRequirment returns a summary of the data a control needs. Controls
                    // are grouped, so many identifiers share one requirement text.
                    case "ControlRequirment":
                        // Bar, area, column, line, scatter and spline, their stacked, 100 percent
                        // and spline area forms, and doughnut, funnel, pie, pyramid and bubble all
                        // share ControlDataRequirementCharts. The combo chart has its own text
                        // further down.
                        if (value.ToString() == ResourceWrapper.ToolboxBarControlName || value.ToString() == ResourceWrapper.ToolboxStackingAreaControlName || value.ToString() == ResourceWrapper.ToolboxStackedAreaControlName || value.ToString() == ResourceWrapper.ToolboxStackedBarControlName || value.ToString() == ResourceWrapper.ToolboxStackingBarControlName || value.ToString() == ResourceWrapper.ToolboxStackingColumnControlName || value.ToString() == ResourceWrapper.ToolboxStackedColumnControlName || value.ToString() == ResourceWrapper.ToolboxAreaControlName || value.ToString() == ResourceWrapper.PropertiesWindowChartTypeStackedColoumn100 || value.ToString() == ResourceWrapper.PropertiesWindowChartTypeStackedBar100 || value.ToString() == ResourceWrapper.PropertiesWindowChartTypeStackedArea100 || value.ToString() == ResourceWrapper.ToolboxSplineAreaControlNameText || value.ToString() == ResourceWrapper.ToolboxSplineAreaControlName || value.ToString() == ResourceWrapper.ControlTitleColumnChart || value.ToString() == ResourceWrapper.ToolboxLineControlName || value.ToString() == ResourceWrapper.ToolboxScatterControlName || value.ToString() == ResourceWrapper.ToolboxSplineControlName || value.ToString() == ResourceWrapper.ToolboxDoughnutControlName || value.ToString() == ResourceWrapper.ToolboxFunnelControlName || value.ToString() == ResourceWrapper.ToolboxPieControlName || value.ToString() == ResourceWrapper.ToolboxPyramidControlName || value.ToString() == ResourceWrapper.PropertiesWindowChartTypeBubble || value.ToString() == ResourceWrapper.ToolboxBubbleControlName)
                        {
                            return ResourceWrapper.ControlDataRequirementCharts;
                        }

                        // Each non-chart widget below accepts the same resource pairs as in the
                        // Title case and returns its own requirement resource.
                        if (value.ToString() == ResourceWrapper.ControlTitleCircularGauge || value.ToString() == ResourceWrapper.ControlTitleGauge)
                        {
                            return ResourceWrapper.ControlDataRequirementGauge;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleCardControl || value.ToString() == ResourceWrapper.ControlTitleCard)
                        {
                            return ResourceWrapper.ControlDataRequirementCard;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleTreeMapText || value.ToString() == ResourceWrapper.ControlTitleTreeMap)
                        {
                            return ResourceWrapper.ControlDataRequirementTreeMap;
                        }

                        // Grid has a single resource to match, as do image and label below.
                        if (value.ToString() == ResourceWrapper.ControlTitleGrid)
                        {
                            return ResourceWrapper.ControlDataRequirementGrid;
                        }

                        // Bubble map and choropleth map share one map requirement.
                        if (value.ToString() == ResourceWrapper.ControlTitleBubbleMap || value.ToString() == ResourceWrapper.ControlTitleBubbleMapText || value.ToString() == ResourceWrapper.ControlTitleChoroplethMap || value.ToString() == ResourceWrapper.ControlTitleChoroplethMapText)
                        {
                            return ResourceWrapper.ControlDataRequirementMap;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitlePivotGridText || value.ToString() == ResourceWrapper.ControlTitlePivotGrid)
                        {
                            return ResourceWrapper.ControlDataRequirementPivotGrid;
                        }

                        // Combo box, filter combo box, date picker, range slider, check box, list
                        // box and radio button all return the filters requirement. The range
                        // navigator is handled separately.
                        if (value.ToString() == ResourceWrapper.ControlTitleComboBox || value.ToString() == ResourceWrapper.ControlTitleComboBoxText || value.ToString() == ResourceWrapper.ControlTitleFilterComboBox || value.ToString() == ResourceWrapper.ControlTitleDatePicker || value.ToString() == ResourceWrapper.ControlTitleDatePickerText || value.ToString() == ResourceWrapper.ControlTitleRangeSlider || value.ToString() == ResourceWrapper.ControlTitleRangeSliderText || value.ToString() == ResourceWrapper.ControlTitleCheckBox || value.ToString() == ResourceWrapper.ControlTitleCheckBoxText || value.ToString() == ResourceWrapper.ControlTitleListBox || value.ToString() == ResourceWrapper.ControlTitleListBoxText || value.ToString() == ResourceWrapper.ControlTitleRadioButton || value.ToString() == ResourceWrapper.ControlTitleRadioButtonText)
                        {
                            return ResourceWrapper.ControlDataRequirementFilters;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleRangeNavigator || value.ToString() == ResourceWrapper.ControlTitleRangeNavigatorText)
                        {
                            return ResourceWrapper.ControlDataRequirementRangeNavigator;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleImage)
                        {
                            return ResourceWrapper.ControlDataRequirementImage;
                        }

                        if (value.ToString() == ResourceWrapper.ControlTitleLabel)
                        {
                            return ResourceWrapper.ControlDataRequirementLabel;
                        }

                        // This compares against ToolboxFilterPanelControlName, which the first stage
                        // maps "FilterArea" to, as well as ControlTitleFilterPanel.
                        if (value.ToString() == ResourceWrapper.ToolboxFilterPanelControlName || value.ToString() == ResourceWrapper.ControlTitleFilterPanel)
                        {
                            return ResourceWrapper.ControlDataRequirementFilterPanel;
                        }

                        // The combo chart is kept apart from the chart group above and gets its
                        // own requirement text.
                        if (value.ToString() == ResourceWrapper.ControlTitleComboChart || value.ToString() == ResourceWrapper.ControlTitleComboChartText)
                        {
                            return ResourceWrapper.ControlDataRequirementComboChart;
                        }

                        // For a custom widget, the requirement is built from the imported widget's
                        // data fields instead of a resource.
                        if (value.ToString() == "CustomWidget" || value.ToString() == customDisplayName)
                        {
                            // A new builder is created for each call, so no text carries over
                            // between conversions.
                            StringBuilder builder = new StringBuilder();
                            // If DataFields was null, this block is skipped and control falls
                            // through to the break and the empty-string return.
                            if (customeCharts != null)
                            {
                                foreach (DataFields fields in customeCharts)
                                {
                                    // Each field adds "Min to Max Name,". For fields (1, 2,
                                    // "Value") and (0, 3, "Column"), the builder holds "1 to 2
                                    // Value,0 to 3 Column,".
                                    builder.Append(fields.Min).Append(" to ").Append(fields.Max).Append(" ").Append(fields.Name).Append(",");
                                }

                                string charts = builder.ToString();
                                // The last comma is always the trailing separator appended above,
                                // even if a field name contains a comma. An empty field list gives
                                // an empty string, for which LastIndexOf returns -1.
                                int lastIndex = charts.LastIndexOf(",");
                                // Removes exactly one character, turning the example into "1 to 2
                                // Value,0 to 3 Column". When lastIndex is -1, the empty string is
                                // returned as is.
                                return lastIndex >= 0 ? charts.Remove(lastIndex, 1) : charts;
                            }
                        }

                        // No requirement matched, or the custom widget had no data fields, so
                        // control falls through to the empty-string return.
                        break;
                }
            }

            // Shared fallback for a null value or parameter, an unknown parameter, and any value
            // no branch matched.
            return string.Empty;
        }

        /// <summary>
        /// ConvertBack method returns an empty string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// Returns the string value as empty
        /// </returns>
        public object ConvertBack(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The mapping is not reversed: whatever is passed, an empty string is returned, so
            // bindings that use this converter carry meaning only from source to target.
            return string.Empty;
        }
    }
}
