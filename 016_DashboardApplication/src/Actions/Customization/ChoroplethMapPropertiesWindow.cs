/*
 * Fills the shape picker of the choropleth map properties window and sets its controls from the
 * current map's stored settings. On the first run, when the picker is empty, it lists every .json
 * file in the JsonShapes folder under the application base directory and then loads the shape
 * properties for the map's current shape. After that it sets the equal-color, selection, legend,
 * custom-shape, palette and color-scale controls from the map's fields. A KeyDown handler on the
 * custom shape text box lets the user enter a shape file path and press Return to apply it. That
 * handler reads the file's properties and copies the file into a per-instance temporary Shapes
 * folder.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interactivity;
using DashboardApplication.Views.Customization;
using DashboardApplication.CustomControls;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Localization;
using System.Linq;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// <para>Used to load the required properties of EjChoroplethMapProperties window.</para>
    /// </summary>
    public class ChoroplethMapPropertiesWindow : TargetedTriggerAction<EjChoroplethMapProperties>
    {
        /// <summary>
        /// Load the required properties of EjChoroplethMapProperties window.
        /// </summary>
        /// <param name="parameter">Parameter which is being invoked.</param>
        protected override void Invoke(object parameter)
        {
            // Nothing is loaded until the map has a data engine, so the window keeps its default
            // control states before data is bound.
            if (Target.ViewModel.EjChoroplethMap.DataEngine != null)
            {
                // The shape list is built only while the picker is empty, so later invocations
                // reuse the filled list and skip the disk scan and the property reload below.
                if (Target.shapeData.Items.Count == 0)
                {
                    string folderPath = AppDomain.CurrentDomain.BaseDirectory + "JsonShapes\\";

                    if (Directory.Exists(folderPath))
                    {
                        // The extension match ignores case, so "Asia.JSON" is listed as well as
                        // "Asia.json"; files with other extensions are skipped.
                        string[] fileNames = Directory.GetFiles(folderPath).Where(f => f.EndsWith(".json", StringComparison.OrdinalIgnoreCase)).ToArray();

                        foreach (string fileName in fileNames)
                        {
                            // The path is cut at backslashes and the last segment at dots, so
                            // "...\JsonShapes\USA_States.json" gives "USA_States"; a file name
                            // with more dots keeps only the text before the first one.
                            string[] shapeFileData = (fileName.Split('\\').Last()).Split('.');

#pragma warning disable SECURITY_CODES_S020
                            if (!Target.shapeData.Items.Contains(shapeFileData[0]))
                            {
                                string shapeFileDisplayname;

                                // Known bundled shape names get a localized display name, while
                                // any other file is shown under its own base name; Name always
                                // keeps the raw base name, which is used later to rebuild the file
                                // path.
                                switch (shapeFileData[0])
                                {
                                    case "WorldMap_Countries":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameWorldCountries;
                                        break;
                                    case "WorldMap_Continent":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameWorldContinent;
                                        break;
                                    case "USA_States":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameUnitedStatesOfAmerica;
                                        break;
                                    case "Australia_Territories":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameAustraliaTerritories;
                                        break;
                                    case "Africa":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameAfrica;
                                        break;
                                    case "Asia":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameAsia;
                                        break;
                                    case "Canada":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameCanada;
                                        break;
                                    case "Europe":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameEurope;
                                        break;
                                    case "France":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameFrance;
                                        break;
                                    case "Germany":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameGermany;
                                        break;
                                    case "India":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameIndia;
                                        break;
                                    case "South America":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameSouthAmerica;
                                        break;
                                    case "North America":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameNorthAmerica;
                                        break;
                                    case "United Kingdom":
                                        shapeFileDisplayname = ResourceWrapper.MapDisplayNameUnitedKingdom;
                                        break;
                                    default:
                                        shapeFileDisplayname = shapeFileData[0];
                                        break;
                                }

                                Target.shapeData.Items.Add(new ShapeDataItem { Name = shapeFileData[0], DisplayName = shapeFileDisplayname });
                            }
#pragma warning restore SECURITY_CODES_S020
                        }
                    }

                    // An empty shape name means no shape has been chosen, so no property list is
                    // loaded.
                    if (!string.IsNullOrEmpty(Target.ViewModel.EjChoroplethMap.Shape.Name))
                    {
                        string shapeFilePath;

                        if (Target.ViewModel.EjChoroplethMap.IsCustomShape)
                        {
                            // A custom shape uses its saved ShapePath when one is set and
                            // otherwise falls back to the bundled file named after the shape, for
                            // example BaseDirectory + "JsonShapes//Asia.json".
                            shapeFilePath = !string.IsNullOrEmpty(Target.ViewModel.EjChoroplethMap.ShapePath) ? Target.ViewModel.EjChoroplethMap.ShapePath : AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + Target.ViewModel.EjChoroplethMap.Shape.Name + ".json";
                        }
                        else
                        {
                            shapeFilePath = AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + Target.ViewModel.EjChoroplethMap.Shape.Name + ".json";
                        }

                        // This passes true here, while the Return-key handler below passes false
                        // for the same call on a user-typed path.
                        Target.ViewModel.EjChoroplethMap.ShapeProperties = Target.ViewModel.GetChoroplethAlternatePropertyPath(shapeFilePath, true);
                    }
                }

                // Both the equal-color option's layout and its check box follow whether the report
                // stored under the map's Tag has at least one calculation; that report must exist
                // under this key or the lookup fails.
                Target.EqualColorCheckLayout.IsEnabled = Target.ViewModel.EjChoroplethMap.CurrentDashboardReport.Reports[Target.ViewModel.EjChoroplethMap.Tag.ToString()].Calculations.Count > 0;
				Target.EqualColorCheck.IsChecked = Target.ViewModel.EjChoroplethMap.CurrentDashboardReport.Reports[Target.ViewModel.EjChoroplethMap.Tag.ToString()].Calculations.Count > 0;
                Target.multiSelection.IsChecked = (Target.ViewModel.EjChoroplethMap.SelectionMode == Syncfusion.Dashboard.JavaScript.DataVisualization.Models.SelectionMode.Multiple);

                // With equal colors on, the palette list and the scale combo are disabled, so
                // neither color mode can be chosen until the equal-color option is cleared.
                if(Target.EqualColorCheck.IsChecked == true)
                {
                    Target.colorScaleCombo.IsEnabled = false;
                    Target.colorList.IsEnabled = false;
                }

                // The handler is removed before it is added again, so opening the window several
                // times still leaves one subscription; the weak event manager keeps the text box
                // from holding this action alive.
                WeakEventManager<TextBox, KeyEventArgs>.RemoveHandler(Target.customShapeFile, "KeyDown", customShapeFile_KeyDown);
                WeakEventManager<TextBox, KeyEventArgs>.AddHandler(Target.customShapeFile, "KeyDown", customShapeFile_KeyDown);
                Target.showLegend.Visibility = Visibility.Visible;
                Target.showLegend.IsChecked = Target.ViewModel.EjChoroplethMap.ShowLegend;

                // The custom-shape and built-in shape check boxes are always set opposite to each
                // other, following IsCustomShape.
                if (Target.ViewModel.EjChoroplethMap.IsCustomShape)
                {
                    Target.customShapeCheck.IsChecked = true;
                    Target.ShapeDetails.IsChecked = false;
                    // When the text box is empty and the map is stored in a package, the path is
                    // rebuilt under the open dashboard's folder: a FilePath of "D:\Dash" and a
                    // ShapePath ending "\my.json" give "D:\Dash\Shapes\my.json". Otherwise the
                    // saved ShapePath is shown as it is.
                    Target.customShapeFile.Text = string.IsNullOrEmpty(Target.customShapeFile.Text.ToString()) && Target.ViewModel.EjChoroplethMap.IsInPackage ? (((MainWindow)Application.Current.MainWindow).DashboardDesigner.CurrentDashboardReport.FilePath + "\\Shapes\\" + Target.ViewModel.EjChoroplethMap.ShapePath.Substring(Target.ViewModel.EjChoroplethMap.ShapePath.LastIndexOf("\\", StringComparison.CurrentCultureIgnoreCase) + 1)) : Target.ViewModel.EjChoroplethMap.ShapePath;
                }
                else
                {
                    Target.customShapeCheck.IsChecked = false;
                    Target.ShapeDetails.IsChecked = true;
                    Target.shapeData.SelectedItem = Target.shapeData.SelectionBoxItem;
                }

                // A null IsPaletteColor skips both this block and the scale block below, leaving
                // the color controls in their current states.
                if (Target.ViewModel.EjChoroplethMap.IsPaletteColor != null)
                    if (Target.ViewModel.EjChoroplethMap.IsPaletteColor.Value)
                    {
                        Target.paletteColor.IsChecked = true;
                        if (Target.ViewModel.EjChoroplethMap.MaxColorValue != null)
                        {
                            Target.paletteColor.IsChecked = true;
                            // A SolidColorBrush prints as "#AARRGGBB", and removing two characters
                            // at index 1 drops the alpha, so "#FF77A7FB" becomes "#77A7FB". These
                            // five values are the MaxColorValue strings that
                            // colorList_SelectionChanged writes for indices 0 to 4, so the list is
                            // restored to the stored palette. Any other color selects index 1.
                            switch (Target.ViewModel.EjChoroplethMap.MaxColorValue.ToString().Remove(1, 2))
                            {
                                case "#77A7FB":
                                    Target.colorList.SelectedIndex = 0;
                                    break;

                                case "#E57368":
                                    Target.colorList.SelectedIndex = 1;
                                    break;

                                case "#FBCB43":
                                    Target.colorList.SelectedIndex = 2;
                                    break;

                                case "#34B67A":
                                    Target.colorList.SelectedIndex = 3;
                                    break;

                                case "#F1AB68":
                                    Target.colorList.SelectedIndex = 4;
                                    break;

                                default:
                                    Target.colorList.SelectedIndex = 1;
                                    break;
                            }
                        }
                    }

                if (Target.ViewModel.EjChoroplethMap.IsPaletteColor != null)
                    if (!Target.ViewModel.EjChoroplethMap.IsPaletteColor.Value)
                    {
                        // The scale radio and combo are set only when color ranges exist. Three,
                        // five and seven scale colors select indices 0, 1 and 2 and enable scale
                        // grids 2 to 4 step by step; any other value selects index 3 and enables
                        // all three grids.
                        if (Target.ViewModel.EjChoroplethMap.ColorRanges.Count > 0)
                        {
                            Target.scaleType.IsChecked = true;
                            switch (Target.ViewModel.EjChoroplethMap.ScaleColor)
                            {
                                case DashboardEjChoroplethMap.ScaleBarColor.ThreeScaleColor:
                                    Target.colorScaleCombo.SelectedIndex = 0;
                                    Target.scaleGrid2.IsEnabled = false;
                                    Target.scaleGrid3.IsEnabled = false;
                                    Target.scaleGrid4.IsEnabled = false;
                                    break;

                                case DashboardEjChoroplethMap.ScaleBarColor.FiveScaleColor:
                                    Target.colorScaleCombo.SelectedIndex = 1;
                                    Target.scaleGrid2.IsEnabled = true;
                                    Target.scaleGrid3.IsEnabled = false;
                                    Target.scaleGrid4.IsEnabled = false;
                                    break;

                                case DashboardEjChoroplethMap.ScaleBarColor.SevenScaleColor:
                                    Target.colorScaleCombo.SelectedIndex = 2;
                                    Target.scaleGrid2.IsEnabled = true;
                                    Target.scaleGrid3.IsEnabled = true;
                                    Target.scaleGrid4.IsEnabled = false;
                                    break;

                                default:
                                    Target.colorScaleCombo.SelectedIndex = 3;
                                    Target.scaleGrid1.Visibility = Visibility.Visible;
                                    Target.scaleGrid2.IsEnabled = true;
                                    Target.scaleGrid3.IsEnabled = true;
                                    Target.scaleGrid4.IsEnabled = true;
                                    break;
                            }
                        }

#pragma warning disable SECURITY_CODES_S008
                        // This needs CustomColors to hold at least nine strings that
                        // ColorConverter can parse; a shorter list or a bad color string throws
                        // before the legend is enabled.
                        Target.CustomColor1.SelectedColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Target.ViewModel.EjChoroplethMap.CustomColors[0]));
                        Target.CustomColor2.SelectedColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Target.ViewModel.EjChoroplethMap.CustomColors[1]));
                        Target.CustomColor3.SelectedColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Target.ViewModel.EjChoroplethMap.CustomColors[2]));
                        Target.CustomColor4.SelectedColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Target.ViewModel.EjChoroplethMap.CustomColors[3]));
                        Target.CustomColor5.SelectedColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Target.ViewModel.EjChoroplethMap.CustomColors[4]));
                        Target.CustomColor6.SelectedColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Target.ViewModel.EjChoroplethMap.CustomColors[5]));
                        Target.CustomColor7.SelectedColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Target.ViewModel.EjChoroplethMap.CustomColors[6]));
                        Target.CustomColor8.SelectedColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Target.ViewModel.EjChoroplethMap.CustomColors[7]));
                        Target.CustomColor9.SelectedColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Target.ViewModel.EjChoroplethMap.CustomColors[8]));
#pragma warning restore SECURITY_CODES_S008

                        Target.showLegend.IsEnabled = true;
                    }
            }
        }

        /// <summary>
        /// Read the shape file based on shape file name.
        /// </summary>
        /// <param name="shapeFileName">ShapeFileName to read.</param>
        private static void ReadJSData(string shapeFileName)
        {
            // A null or empty name does nothing, and no alert is shown for it.
            if (!string.IsNullOrEmpty(shapeFileName))
            {
                if (File.Exists(shapeFileName))
                {
                    // The temporary folder is keyed by the main window's InstanceGuid, so each
                    // running instance copies shapes into its own folder under the user's
                    // application data.
                    DirectoryCreator.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + ((MainWindow)Application.Current.MainWindow).InstanceGuid + "\\TempDir\\Shapes\\");
                    string fileName = shapeFileName.Split('\\').Last();
                    string tempFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + ((MainWindow)Application.Current.MainWindow).InstanceGuid + "\\TempDir\\Shapes\\" + fileName;

                    // FileMode.Create overwrites an earlier copy with the same file name, so
                    // re-entering a shape replaces its temporary copy.
                    using (var jsonStream = File.OpenRead(shapeFileName))
                    using (var tempJsonStream = new FileStream(tempFile, FileMode.Create, FileAccess.Write))
                    {
                        jsonStream.CopyTo(tempJsonStream);
                    }
                }
                else
                {
                    AlertBox.Show(ResourceWrapper.DashboardDesignerAlertBoxMessageFileNotExist, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }

        /// <summary>
        /// Update shape file based on selection.
        /// </summary>
        /// <param name="sender">It specifies the sender.</param>
        /// <param name="e">KeyEventArgs value</param>
        private void customShapeFile_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return applies the typed path; other keys are left to the text box.
            if (e.Key == Key.Return)
            {
                if (!File.Exists(Target.customShapeFile.Text))
                {
                    AlertBox.Show(ResourceWrapper.DashboardDesignerAlertBoxMessageFileNotExist, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                // The name is taken after the last backslash only, so a path written with forward
                // slashes stays whole here.
                string[] names = Target.customShapeFile.Text.Split('\\');
                string name = names[names.Length - 1];
                // The shape name is the file name before its last ".json", compared
                // case-insensitively; a name without ".json" is used whole.
                int jsonIndex = name.LastIndexOf(".json", StringComparison.OrdinalIgnoreCase);
                // The shape name is set before the property lookup and the file copy.
                Target.ViewModel.EjChoroplethMap.Shape.Name = jsonIndex < 0 ? name : name.Substring(0, jsonIndex);
                Target.ViewModel.EjChoroplethMap.ShapeProperties = Target.ViewModel.GetChoroplethAlternatePropertyPath(Target.customShapeFile.Text, false);
                // The file is copied only after the name and properties have been updated, and
                // only when it still exists.
                ReadJSData(Target.customShapeFile.Text);
            }
        }
    }
}
