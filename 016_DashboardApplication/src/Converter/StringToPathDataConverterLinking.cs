/*
 * Maps a single widget type string to the icon shown for context linking. Most icons come from the
 * DashboardControls theme dictionary under keys ending in L. The lowercase "customwidget" type
 * instead wraps a PNG in a Viewbox. That PNG is read from the program-data custom widgets folder
 * of the widget currently imported into the main window. A null value or a string with no case
 * returns null, and ConvertBack hands the value's text back.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing;
using Application = System.Windows.Application;

namespace DashboardApplication.Converter
{
    public class StringToPathDataConverterLinking : IValueConverter
    {
        #region Public Methods

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The switch statement below links the strings representing the widget types to the particular widget icon
            // that will be used for the Context Linking.
            // Eg: The string "Chart" will be converted to the linking icon for the chart widget in the case statement.

            var resourceDictionary = new ResourceDictionary
            {
                Source = new System.Uri("pack://application:,,,/DashboardControls/Themes/DashboardControls.xaml", System.UriKind.RelativeOrAbsolute)
            };
            // The dictionary is loaded before this null check, so even a null value costs a parse
            // of the theme file.
            if (value != null)
            {
                string widgetStringRepresentation = value.ToString();
                // Cases are matched exactly and case-sensitively: "FilterComboBox" needs a capital
                // B here, and "Card" has no case at all.
                switch (widgetStringRepresentation)
                {
                    case "Chart":
                        return resourceDictionary["ChartL"];
                    case "ComboChart":
                        return resourceDictionary["ComparisonChartL"];
                    case "ProportionChart":
                        return resourceDictionary["ProportionChartL"];
                    case "LinearGauge":
                        return resourceDictionary["HLinearGaugeL"];
                    case "BubbleMap":
                        return resourceDictionary["BubbleMapL"];
                    case "ChoroplethMap":
                        return resourceDictionary["ChoroplethMapL"];
                    case "Gauge":
                        return resourceDictionary["GaugeL"];
                    case "DrillChart":
                        return resourceDictionary["PieIconL"];
                    case "BulletGraph":
                        return resourceDictionary["BulletGraphL"];
                    case "TagCloud":
                        return resourceDictionary["TagCloudL"];
                    case "TreeMap":
                        return resourceDictionary["TreeMapL"];
                    case "Grid":
                        return resourceDictionary["GridL"];
                    case "RangeSlider":
                        return resourceDictionary["RangeSliderL"];
                    case "RangeNavigator":
                        return resourceDictionary["RangeNavigatorL"];
                    case "ComboBox":
                    case "FilterComboBox":
                        return resourceDictionary["ComboBoxL"];
                    case "CardControl":
                        return resourceDictionary["CardL"];
                    case "DatePicker":
                        return resourceDictionary["DatePickerL"];
                    case "CheckBox":
                        return resourceDictionary["CheckBoxL"];
                    case "ListBox":
                        return resourceDictionary["ListBoxL"];
                    case "PivotGrid":
                        return resourceDictionary["Pivot_GridL"];
                    // This case always returns a Viewbox. It stays empty when the custom widgets
                    // folder, the imported widget or its icon file is absent.
                    case "customwidget":
                        Viewbox viewBox = new Viewbox();
                        if (Directory.Exists(FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\") && (Application.Current.MainWindow as MainWindow).ImportedWidget != null)
                        {
                            // The folder name joins WidgetName and Guid with no separator. For a
                            // widget named Sales with Guid g, the icon path is
                            // ProgramDataCustomWidgets + "Custom Widgets\Salesg\icon\Sales.png".
                            string fileName = (Application.Current.MainWindow as MainWindow).ImportedWidget.WidgetName +
                                              (Application.Current.MainWindow as MainWindow).ImportedWidget.Guid;
                            string directory = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\" + fileName + "\\" + "icon\\";
                            string iconPath = directory + (Application.Current.MainWindow as MainWindow).ImportedWidget.WidgetName +
                                              ".png";
                            if (Directory.Exists(directory) && File.Exists(iconPath))
                            {
                                // The image is read with System.Drawing and re-encoded as PNG into
                                // memory, so that WPF's BitmapDecoder can produce an ImageSource
                                // from it.
                                System.Drawing.Image bmp1 = System.Drawing.Image.FromFile(iconPath);
                                using (MemoryStream memory = new MemoryStream())
                                {
                                    bmp1.Save(memory, ImageFormat.Png);
                                    memory.Seek(0, SeekOrigin.Begin);
                                    // OnLoad makes the decoder read all pixels now, so the frame
                                    // stays usable after the using block disposes the stream. The
                                    // Image is fixed at 14 by 13.879 units.
                                    var bitmapDecoder = BitmapDecoder.Create(memory, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                                    viewBox.Child = new System.Windows.Controls.Image() { Source = bitmapDecoder.Frames[0], Height = 13.879, Width = 14 };
                                }
                            }
                        }
                        return viewBox;
                }
            }
            return null;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns the bound value's text unchanged rather than mapping an icon back to a type
            // name; value must be non-null.
            return value.ToString();
        }

        #endregion Public Methods
    }
}
