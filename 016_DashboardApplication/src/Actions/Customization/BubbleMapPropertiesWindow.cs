/*
 * Prepares the bubble map properties window each time its trigger fires. On the first run, while
 * the shape combo is empty, it fills the combo from the .json files in the application's
 * JsonShapes folder, using localized display names for known files. It then loads the current
 * shape's properties. Every run syncs the multi-selection box, colour picker and
 * custom-or-built-in choice with the view model. It also hooks Enter on the custom-file text box;
 * on Enter, a valid path sets the shape name and properties and copies the file via ReadJSData.
 */
namespace DashboardApplication.Actions.Customization
{
    using DashboardApplication.Views.Customization;
    using System.Windows.Interactivity;
    using DashboardApplication.Localization;
    using System.IO;
    using System.Linq;
    using DashboardApplication.Modules.Controls;
    using System;
    using DashboardApplication.CustomControls;
    using System.Windows;
    using System.Windows.Media;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class BubbleMapPropertiesWindow : TargetedTriggerAction<EjBubbleMapProperties>
    {
        protected override void Invoke(object parameter)
        {
            // Filling happens only while the combo is empty, so later runs neither duplicate
            // entries nor reload the shape properties.
            if (this.Target.shapeData.Items.Count == 0)
            {
                var path = AppDomain.CurrentDomain.BaseDirectory + "JsonShapes\\";
                if (System.IO.Directory.Exists(path))
                {
                    var Files = from file in Directory.GetFiles(path)
                                where file.EndsWith(".json", StringComparison.OrdinalIgnoreCase)
                                select file;
                    foreach (var file in Files)
                    {
                        // The key is the text before the first dot of the file name. For example,
                        // "Asia.json" gives "Asia".
                        string[] fileName = file.Split('\\').Last().Split('.');
                        if (!this.Target.shapeData.Items.Contains(fileName[0]))
                        {
                            string displayName;
                            // Known file names map to localized display names. Any other file is
                            // shown under its own name.
                            switch (fileName[0])
                            {
                                case "WorldMap_Countries":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameWorldCountries;
                                        break;
                                    }
                                case "WorldMap_Continent":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameWorldContinent;
                                        break;
                                    }
                                case "USA_States":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameUnitedStatesOfAmerica;
                                        break;
                                    }
                                case "Australia_Territories":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameAustraliaTerritories;
                                        break;
                                    }
                                case "Africa":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameAfrica;
                                        break;
                                    }
                                case "Asia":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameAsia;
                                        break;
                                    }
                                case "Canada":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameCanada;
                                        break;
                                    }
                                case "Europe":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameEurope;
                                        break;
                                    }
                                case "France":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameFrance;
                                        break;
                                    }
                                case "Germany":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameGermany;
                                        break;
                                    }
                                case "India":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameIndia;
                                        break;
                                    }
                                case "South America":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameSouthAmerica;
                                        break;
                                    }
                                case "North America":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameNorthAmerica;
                                        break;
                                    }
                                case "United Kingdom":
                                    {
                                        displayName = ResourceWrapper.MapDisplayNameUnitedKingdom;
                                        break;
                                    }
                                default:
                                    {
                                        displayName = fileName[0];
                                        break;
                                    }
                            }
                            this.Target.shapeData.Items.Add(new ShapeDataItem() { Name = fileName[0], DisplayName = displayName });
                        }
                    }
                }
                // Shape properties are loaded only when a shape name is already set.
                if (!string.IsNullOrEmpty(this.Target.ViewModel.EjBubbleMap.Shape.Name))
                {
                    // A custom shape with a ShapePath uses that path. Everything else uses the
                    // built-in file, so Name "USA_States" gives BaseDirectory +
                    // "JsonShapes//USA_States.json".
                    string selectedItem = this.Target.ViewModel.EjBubbleMap.IsCustomShape ? ((!string.IsNullOrEmpty(this.Target.ViewModel.EjBubbleMap.ShapePath)) ? (this.Target.ViewModel.EjBubbleMap.ShapePath) : (AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + this.Target.ViewModel.EjBubbleMap.Shape.Name + ".json")) : AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + this.Target.ViewModel.EjBubbleMap.Shape.Name + ".json";
                    this.Target.ViewModel.EjBubbleMap.ShapeProperties = this.Target.ViewModel.GetBubbleShapePropertyPath(selectedItem, true);
                }
            }
            this.Target.multiSelection.IsChecked = this.Target.ViewModel.EjBubbleMap.SelectionMode == Syncfusion.Dashboard.JavaScript.DataVisualization.Models.SelectionMode.multiple ? true : false;
            // Removing before adding leaves exactly one subscription however often this runs. The
            // weak manager does not keep this action alive through the text box.
            System.Windows.WeakEventManager<System.Windows.Controls.TextBox, System.Windows.Input.KeyEventArgs>.RemoveHandler(this.Target.customShapeFile, "KeyDown", this.customShapeFile_KeyDown);
            System.Windows.WeakEventManager<System.Windows.Controls.TextBox, System.Windows.Input.KeyEventArgs>.AddHandler(this.Target.customShapeFile, "KeyDown", this.customShapeFile_KeyDown);
            // When no BubbleColor is stored, a fixed hex brush is used for both the picker's
            // colour and its brush.
            this.Target.bubblePicker.SelectedColor = this.Target.bubblePicker.SelectedBrush = this.Target.ViewModel.EjBubbleMap.BubbleColor != null ? this.Target.ViewModel.EjBubbleMap.BubbleColor : (Brush)new BrushConverter().ConvertFromString("#77A7FB");
            if (this.Target.ViewModel.EjBubbleMap.IsCustomShape)
            {
                this.Target.customShapeCheck.IsChecked = true;
                this.Target.ShapeDetails.IsChecked = false;
                // An empty text box for a packaged custom shape shows the file under the report's
                // Shapes folder. Otherwise it shows ShapePath as stored.
                this.Target.customShapeFile.Text = ((string.IsNullOrEmpty(this.Target.customShapeFile.Text.ToString()) && this.Target.ViewModel.EjBubbleMap.IsInPackage == true) ? (Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.FilePath + "\\Shapes\\" + this.Target.ViewModel.EjBubbleMap.ShapePath.Substring(this.Target.ViewModel.EjBubbleMap.ShapePath.LastIndexOf("\\", StringComparison.CurrentCultureIgnoreCase) + 1) : this.Target.ViewModel.EjBubbleMap.ShapePath);
            }
            else
            {
                this.Target.customShapeCheck.IsChecked = false;
                this.Target.ShapeDetails.IsChecked = true;
                // In built-in mode, the item the combo is already showing becomes its selection.
                this.Target.shapeData.SelectedItem = this.Target.shapeData.SelectionBoxItem;
            }
            // SelectedColor is assigned again after the mode controls change, with the same
            // fallback. SelectedBrush is not touched here.
            this.Target.bubblePicker.SelectedColor = this.Target.ViewModel.EjBubbleMap.BubbleColor != null ? this.Target.ViewModel.EjBubbleMap.BubbleColor : (Brush)new BrushConverter().ConvertFromString("#77A7FB");
        }

        /// <summary>
        /// Method for Reading the content of the selected json file
        /// </summary>
        /// <param name="shapeFileName">The reference of selected json file</param>
        private static void ReadJSData(string shapeFileName)
        {
            // An empty path does nothing, and a missing file shows the file-not-exist alert. Only
            // the Enter handler calls this method.
            if (!string.IsNullOrEmpty(shapeFileName))
            {
                if (File.Exists(shapeFileName))
                {
                    // The folder must exist before the Create-mode stream opens.
                    DirectoryCreator.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + ((Application.Current.MainWindow as MainWindow).InstanceGuid) + "\\App_" + ((Application.Current.MainWindow as MainWindow).InstanceGuid) + "\\TempDir\\Shapes\\");
                    var shapeFileName1 = shapeFileName.Split('\\').Last();
                    var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + ((Application.Current.MainWindow as MainWindow).InstanceGuid) + "\\App_" + ((Application.Current.MainWindow as MainWindow).InstanceGuid) + "\\TempDir\\Shapes\\" + shapeFileName1;
                    using (FileStream fileStream = File.OpenRead(shapeFileName))
                    {
                          // An existing copy with the same name is overwritten, and both streams
                          // close even if the copy throws.
                          using(FileStream destinationFileStream = new FileStream(appDataPath, FileMode.Create, FileAccess.Write))
                          {
                                fileStream.CopyTo(destinationFileStream);
                          }
                    }
                    
                }
                else
                    AlertBox.Show(ResourceWrapper.DashboardDesignerAlertBoxMessageFileNotExist, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
            }
        }
        /// <summary>
        /// Only the Return key acts. A path that does not exist shows an alert and changes nothing.
        /// </summary>
        private void customShapeFile_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (!System.IO.File.Exists(this.Target.customShapeFile.Text))
                {
                    AlertBox.Show(ResourceWrapper.DashboardDesignerAlertBoxMessageFileNotExist, MessageBoxButton.OK,
                        MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                    return;
                }
                var file = this.Target.customShapeFile.Text.Split('\\').Last();
                // Matching is ordinal and case-sensitive. "C:\maps\Regions.json" gives "Regions".
                // "Regions.JSON" or "Regions.Geojson" fall back to GetFileNameWithoutExtension,
                // which also gives "Regions".
                int extensionIndex = file.LastIndexOf(".json", StringComparison.Ordinal);
                this.Target.ViewModel.EjBubbleMap.Shape.Name = extensionIndex >= 0 ? file.Substring(0, extensionIndex) : Path.GetFileNameWithoutExtension(file);
                this.Target.ViewModel.EjBubbleMap.ShapeProperties = this.Target.ViewModel.GetBubbleShapePropertyPath(this.Target.customShapeFile.Text, false);
                // The file is copied into the per-instance Shapes folder only after the name and
                // properties are updated.
                ReadJSData(this.Target.customShapeFile.Text);
            }
        }
    }
}
