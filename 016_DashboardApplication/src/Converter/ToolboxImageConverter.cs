/*
 * Picks the toolbox icon for a dashboard control from the Name of a ControlsName value. It does
 * this by comparing that name in turn against ResourceWrapper strings and returning a matching
 * Viewbox resource from Generic.xaml. Names that match nothing may be custom widgets. If the
 * custom-widget folder exists and the main window has an imported widget, the widget's PNG icon is
 * loaded from its folder under ProgramDataCustomWidgets and wrapped in a new Viewbox. When that
 * PNG is absent, a placeholder is used. Every other case returns null.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Localization;
    using System.IO;

    /// <summary>
    /// Class ToolboxImageConverter.
    /// </summary>
    public class ToolboxImageConverter : IValueConverter
    {
        #region Methods
        #region Public Methods

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>convert value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A fresh dictionary per call gives each toolbox item its own Viewbox instance rather
            // than one element shared between several parents.
            var dictionary = new ResourceDictionary { Source = new Uri(@"pack://application:,,,/Themes/Generic.xaml") };

            // A null value skips all matching and returns null.
            if (value != null)
            {
                var controlName = value as ControlsName;
                // The tests run in order and the first equal name wins. Comparison is ordinal and
                // case-sensitive, so the Name must equal the ResourceWrapper string exactly.
                if (controlName.Name == ResourceWrapper.ToolboxBarControlName)
                {
                    return dictionary["bar"] as Viewbox;
                }
                // The 100% stacked chart types are matched by their properties-window chart-type
                // strings rather than by toolbox control names.
                if (controlName.Name == ResourceWrapper.PropertiesWindowChartTypeStackedArea100)
                {
                  return dictionary["100_Stacked_Area"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.PropertiesWindowChartTypeStackedBar100)
                {
                    return dictionary["100_Stacked_Bar"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.PropertiesWindowChartTypeStackedColoumn100)
                {
                    return dictionary["100_Stacked_Column"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxStackedAreaControlName)
                {
                    return dictionary["stacked_area"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxStackedBarControlName)
                {
                    return dictionary["stacked_bar"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxStackedColumnControlName)
                {
                    return dictionary["stacked_column"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxAreaControlName)
                {
                    return dictionary["area"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxColumnControlName)
                {
                    return dictionary["column_chart"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxLineControlName)
                {
                    return dictionary["line"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxScatterControlName)
                {
                    return dictionary["scatter"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxSplineControlName)
                {
                    return dictionary["spline"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxDoughnutControlName)
                {
                    return dictionary["donut"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxFunnelControlName)
                {
                    return dictionary["funnel"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxPieControlName)
                {
                    return dictionary["pie"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxPyramidControlName)
                {
                    return dictionary["pyramid"] as Viewbox;
                }
                // Card, gauge, tree map, grid, map, filter, image, label and pivot controls are
                // matched by their control-title strings.
                if (controlName.Name == ResourceWrapper.ControlTitleCard)
                {
                    return dictionary["card"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ControlTitleGauge)
                {
                    return dictionary["radial_gauge"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ControlTitleTreeMap)
                {
                    return dictionary["treemap"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxBubbleControlName)
                {
                    return dictionary["bubble"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ControlTitleGrid)
                {
                    return dictionary["grid"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ControlTitleBubbleMap)
                {
                    return dictionary["bubbleMap"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ControlTitleChoroplethMap)
                {
                    return dictionary["palletmap"] as Viewbox;
                }

                if (controlName.Name == ResourceWrapper.ControlTitleComboBox)
                {
                    return dictionary["dropdown"] as Viewbox;
                }

                if (controlName.Name == ResourceWrapper.ControlTitleDatePicker)
                {
                    return dictionary["datepicker"] as Viewbox;
                }

                if (controlName.Name == ResourceWrapper.ControlTitleRangeSlider)
                {
                    return dictionary["slider"] as Viewbox;
                }

                if (controlName.Name == ResourceWrapper.ControlTitleListBox)
                {
                    return dictionary["listbox"] as Viewbox;
                }

                if (controlName.Name == ResourceWrapper.ControlTitleCheckBox)
                {
                    return dictionary["checkbox"] as Viewbox;
                }

                if (controlName.Name == ResourceWrapper.ControlTitleRadioButton)
                {
                    return dictionary["optionbox"] as Viewbox;
                }

                if (controlName.Name == ResourceWrapper.ControlTitleRangeNavigator)
                {
                    return dictionary["range_navigator"] as Viewbox;
                }

                if (controlName.Name == ResourceWrapper.ControlTitleImage)
                {
                    return dictionary["image"] as Viewbox;
                }

                if (controlName.Name == ResourceWrapper.ControlTitleLabel)
                {
                    return dictionary["label"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ToolboxComboChartControlName)
                {
                    return dictionary["combo_chart"] as Viewbox;
                }
                if (controlName.Name == ResourceWrapper.ControlTitlePivotGrid)
                {
                    return dictionary["pivot_grid"] as Viewbox;
                }

                // Built-in names are exhausted at this point. Custom widgets are considered only
                // when the "Custom Widgets" folder exists and the main window reports an imported
                // widget. Otherwise the method returns null.
                if (Directory.Exists(FileAndDirectoryConstants.ProgramDataCustomWidgets+"Custom Widgets\\") && (Application.Current.MainWindow as MainWindow).ImportedWidget != null)
                {
                    // The lookup uses ControlKey, not Name. A key that is absent from
                    // CustomWidgets falls through to the null return.
                    if ((Application.Current.MainWindow as MainWindow).CustomWidgets.ContainsKey(controlName.ControlKey))
                    {
                        // The widget folder is named WidgetName, an underscore, then Guid. For
                        // example, a widget named "Sales" with Guid "abc" resolves to "Custom
                        // Widgets\Sales_abc\icon\Sales.png" under ProgramDataCustomWidgets.
                        string WidgetFileName = (Application.Current.MainWindow as MainWindow).CustomWidgets[controlName.ControlKey].WidgetName + "_" + (Application.Current.MainWindow as MainWindow).CustomWidgets[controlName.ControlKey].Guid;
                        string customWidgetsPath = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\" + WidgetFileName + "\\";
                        string path = customWidgetsPath + "icon\\";
                        string widgetImage = path + (Application.Current.MainWindow as MainWindow).CustomWidgets[controlName.ControlKey].WidgetName + ".png";
                        // The 50 by 50 centred Viewbox scales the small inner image up to
                        // toolbox-icon size.
                        Viewbox toolBoximage = new Viewbox
                        {
                            VerticalAlignment = VerticalAlignment.Center,
                            HorizontalAlignment = HorizontalAlignment.Center,
                            Height = 50,
                            Width = 50
                        };
                        // Tag keeps the source file path on the returned element.
                        toolBoximage.Tag = widgetImage;

                        // If either the icon folder or the PNG is absent, the generic
                        // "CustomWidget" resource is returned instead.
                        if (Directory.Exists(path) && File.Exists(widgetImage))
                        {
                            using (MemoryStream memory = new MemoryStream())
                            {
                                // The file is read through System.Drawing and written into memory
                                // as PNG, so WPF decodes from the stream rather than from the file
                                // path.
                                System.Drawing.Image.FromFile(widgetImage).Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                                memory.Seek(0, SeekOrigin.Begin);
                                // BitmapCacheOption.OnLoad decodes all pixels now, which keeps
                                // Frames[0] usable after the using block disposes the
                                // MemoryStream.
                                BitmapDecoder image = BitmapDecoder.Create(memory, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                                // Only the first frame is shown, sized to a fixed small box inside
                                // the Viewbox.
                                toolBoximage.Child = new Image
                                {
                                    Source = image.Frames[0],
                                    Height = 13.879,
                                    Width = 14,
                                    Margin = new Thickness(2, 2, 2, 2),
                                };
                                return toolBoximage;
                            }
                        }
                        else
                        {
                            // This placeholder is used when the widget is registered but has no
                            // icon file.
                            return dictionary["CustomWidget"] as Viewbox;
                        }

                    }
                }

            }
            // Null is reached for a null value, for names that match no built-in control, and for
            // custom-widget lookups that fail their folder, imported-widget or key checks.
            return null;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>not implemented.</returns>
        /// <exception cref="System.NotImplementedException">ERROR, method not implemented.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that use this converter must be one-way, because any push back to the
            // source reaches this throw.
            throw new NotImplementedException();
        }

        #endregion
        #endregion
    }
}
