/*
 * Trigger actions on the choropleth map properties view write the user's choices into the map
 * model on its view model. The custom range colors come from three color pickers; applying them
 * turns off palette coloring and refreshes the map. Choosing a shape file records its path, marks
 * the shape as custom and copies the file into a per-instance temp Shapes folder under the
 * application data folder. The custom-shape check box switches between that custom shape and the
 * built-in shape list, keeping the custom path in CustomShapePath so it can be restored later. A
 * last action maps the multiple-selection check box to the map's selection mode.
 */
using System.Linq;
using System.Windows.Interactivity;
using DashboardApplication.CustomControls;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views.Customization;
using Microsoft.Win32;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using System.IO;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// Each picker's SelectedColor is turned into text and parsed back by BrushConverter into a
    /// SolidColorBrush for the min, mid and max ends of the range. IsPaletteColor is then cleared,
    /// and Refresh redraws the map.
    /// </summary>
    public class ChoroplethMapPropertiesCustomRangeColorAction : TargetedTriggerAction<EjChoroplethMapProperties>
    {
        protected override void Invoke(object parameter)
        {
            System.Windows.Media.BrushConverter converter = new System.Windows.Media.BrushConverter();

            Target.ViewModel.EjChoroplethMap.MinColorValue = (System.Windows.Media.SolidColorBrush)converter.ConvertFromString(Target.CustomColor1.SelectedColor.ToString());
            Target.ViewModel.EjChoroplethMap.MidColorValue = (System.Windows.Media.SolidColorBrush)converter.ConvertFromString(Target.CustomColor2.SelectedColor.ToString());
            Target.ViewModel.EjChoroplethMap.MaxColorValue = (System.Windows.Media.SolidColorBrush)converter.ConvertFromString(Target.CustomColor3.SelectedColor.ToString());
            Target.ViewModel.EjChoroplethMap.IsPaletteColor = false;
            Target.ViewModel.EjChoroplethMap.Refresh();
        }
    }

    public class ChoroplethMapPropertiesCustomShapeFileAction : TargetedTriggerAction<EjChoroplethMapProperties>
    {
        protected override void Invoke(object parameter)
        {
            OpenFileDialog openFiledlg = new OpenFileDialog();
            // The filter is the resource text followed by the rest of the label and the pattern,
            // in the "label|patterns" form OpenFileDialog uses, so the dialog lists .json and
            // .Geojson files.
            openFiledlg.Filter = ResourceWrapper.OpenFileDialogWidgetFilterDashboardMapFiles + ".json, *.Geojson)|*.json;*.Geojson";
            var result = openFiledlg.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true goes on; Cancel or
            // closing the dialog leaves the model unchanged.
            if (result.HasValue && result.Value)
            {
                Target.customShapeFile.Text = openFiledlg.FileName;
                Target.ViewModel.EjChoroplethMap.ShapePath = openFiledlg.FileName;
                Target.ViewModel.EjChoroplethMap.IsCustomShape = true;
                ReadJSData(openFiledlg.FileName);
                // The shape name is the file name up to the first ".json"; "states.json" gives
                // "states". The split is case-sensitive, so "states.Geojson" keeps its full name.
                Target.ViewModel.EjChoroplethMap.Shape = new ShapeDataItem { Name = openFiledlg.SafeFileName.Split(new[] { ".json" }, System.StringSplitOptions.None)[0] };
            }
        }

        /// <summary>
        /// Copies the chosen file into the application data folder, under SyncfusionDashboard,
        /// "App_" plus the main window's InstanceGuid, and TempDir\Shapes, creating that folder
        /// first. An empty path does nothing, and a path that does not exist shows an alert instead
        /// of copying.
        /// </summary>
        private static void ReadJSData(string shapeFileName)
        {
            if (!string.IsNullOrEmpty(shapeFileName))
            {
                if (File.Exists(shapeFileName))
                {
                    DirectoryCreator.CreateDirectory(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) +
                    FileAndDirectoryConstants.SyncfusionDashboard + "App_" +
                    ((MainWindow)System.Windows.Application.Current.MainWindow).InstanceGuid + "\\TempDir\\Shapes\\");

                    // Only the last backslash-separated segment is kept as the destination name,
                    // so a source path ending in maps\states.json is copied as states.json.
                    var shapeFile = shapeFileName.Split('\\').Last();
                    var filename = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) +
                                  FileAndDirectoryConstants.SyncfusionDashboard + "App_" +
                                  ((MainWindow)System.Windows.Application.Current.MainWindow).InstanceGuid + "\\TempDir\\Shapes\\" + shapeFile;
                    // FileMode.Create overwrites an earlier copy with the same name. The using
                    // blocks dispose both streams, even if CopyTo throws.
                    using (var readFile = File.OpenRead(shapeFileName))
                    using (var destinationFile = new FileStream(filename, FileMode.Create,
                                                         FileAccess.Write))
                    {
                        readFile.CopyTo(destinationFile);
                    }
                }
                else
                {
                    AlertBox.Show(ResourceWrapper.DashboardDesignerAlertBoxMessageFileNotExist, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk, System.Windows.MessageBoxResult.None, System.Windows.MessageBoxOptions.None);
                }
            }
        }
    }

    public class ChoroplethMapPropertiesCustomShapeFileCheckBoxAction : TargetedTriggerAction<EjChoroplethMapProperties>
    {
        protected override void Invoke(object parameter)
        {
            // When checked, the remembered custom shape is restored if one was stored; when
            // unchecked, the current path is stored and the view goes back to the built-in list.
            if (Target.customShapeCheck.IsChecked == true)
            {
                if (!string.IsNullOrEmpty(Target.ViewModel.EjChoroplethMap.CustomShapePath))
                {
                    Target.ViewModel.EjChoroplethMap.IsCustomShape = true;
                    Target.ViewModel.EjChoroplethMap.ShapePath = Target.ViewModel.EjChoroplethMap.CustomShapePath;
                    // The text box shows the path under the current report's Shapes folder instead
                    // of the original location; it joins the report FilePath with the file name
                    // after the last backslash.
                    Target.customShapeFile.Text = ((MainWindow)System.Windows.Application.Current.MainWindow).DashboardDesigner.CurrentDashboardReport.FilePath + "\\Shapes\\" +
                                                  Target.ViewModel.EjChoroplethMap.ShapePath.Substring(Target.ViewModel.EjChoroplethMap.ShapePath.LastIndexOf("\\", System.StringComparison.CurrentCultureIgnoreCase) + 1);
                    Target.ViewModel.EjChoroplethMap.SelectedItem = Target.shapeData.SelectionBoxItem as ShapeDataItem;
                    // The shape name is the file name cut at its first dot, so "region.geo.json"
                    // gives "region".
                    Target.ViewModel.EjChoroplethMap.Shape = new ShapeDataItem
                    {
                        DisplayName = null,
                        Name = Target.ViewModel.EjChoroplethMap.ShapePath.Substring(Target.ViewModel.EjChoroplethMap.ShapePath.LastIndexOf("\\", System.StringComparison.CurrentCultureIgnoreCase) + 1).Split('.')[0]
                    };
                }
            }
            else
            {
                // Acts only while a custom shape is active, so unchecking when no custom shape is
                // set does nothing.
                if (Target.ViewModel.EjChoroplethMap.IsCustomShape)
                {
                    // The combo box gets a fresh item copied from the map's SelectedItem, which
                    // shows the earlier built-in selection again.
                    Target.shapeData.SelectedItem =
                        new ShapeDataItem
                        {
                            DisplayName = Target.ViewModel.EjChoroplethMap.SelectedItem.DisplayName,
                            Name = Target.ViewModel.EjChoroplethMap.SelectedItem.Name
                        };

                    var currentItem = Target.shapeData.SelectionBoxItem as ShapeDataItem;
                    // CustomShapePath keeps the custom ShapePath before IsCustomShape is cleared,
                    // so the checked branch can restore it later.
                    Target.ViewModel.EjChoroplethMap.CustomShapePath = Target.ViewModel.EjChoroplethMap.IsCustomShape ? Target.ViewModel.EjChoroplethMap.ShapePath : "";
                    Target.ViewModel.EjChoroplethMap.IsCustomShape = false;
                    Target.ViewModel.EjChoroplethMap.CustomShapePath = Target.ViewModel.EjChoroplethMap.ShapePath;
                    // Items are matched to the current selection box item by DisplayName, and a
                    // new copy of the match becomes the selection.
                    foreach (ShapeDataItem shapeData in Target.shapeData.Items)
                    {
                        if (shapeData.DisplayName == currentItem.DisplayName)
                            Target.shapeData.SelectedItem = new ShapeDataItem { DisplayName = shapeData.DisplayName, Name = shapeData.Name };

                    }
                    Target.ViewModel.EjChoroplethMap.Refresh();
                }
            }
        }
    }

    public class ChoroplethMapPropertiesEnableMultipleSelectionCheckBoxAction : TargetedTriggerAction<EjChoroplethMapProperties>
    {
        protected override void Invoke(object parameter)
        {
            // Checked maps to Multiple, while unchecked or null maps to Single; parsing the enum's
            // own name gives back the same value.
            Target.ViewModel.EjChoroplethMap.SelectionMode = (Target.multiSelection.IsChecked.HasValue && Target.multiSelection.IsChecked.Value) ? (SelectionMode)System.Enum.Parse(typeof(SelectionMode), SelectionMode.Multiple.ToString()) : (SelectionMode)System.Enum.Parse(typeof(SelectionMode), SelectionMode.Single.ToString());
        }
    }
}
