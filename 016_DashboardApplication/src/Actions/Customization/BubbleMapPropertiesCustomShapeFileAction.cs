/*
 * Lets the user pick a custom .json or .Geojson shape file for the bubble map and points the map
 * at it. Once the dialog is confirmed, the path goes into the text box and onto the view model's
 * ShapePath, and the shape is flagged as custom. ReadJSData then copies the file into a Shapes
 * folder under roaming AppData, keyed by the main window's InstanceGuid. The shape's Name is set
 * only after that copy.
 */
namespace DashboardApplication.Actions.Customization
{
    #region using directives

    using System;
    using System.Windows.Interactivity;
    using DashboardApplication.Views.Customization;
    using Microsoft.Win32;
    using DashboardApplication.Localization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.CustomControls;
    using System.ServiceModel;
    #endregion

    /// <summary>
    /// Defines the trigger action for <see cref="DashboardApplication.Views.Customization.EjBubbleMapProperties.customShapeFile"/> 
    /// </summary>
    public class BubbleMapPropertiesCustomShapeFileAction : TargetedTriggerAction<EjBubbleMapProperties>
    {
        #region Overrides

        /// <summary>
        /// Represents Invoke method to Invoke the Custom ShapeFile Open action.
        /// </summary>
        /// <param name="parameter">Instance of the event</param>
        protected override void Invoke(object parameter)
        {
            var dialog = new OpenFileDialog { Filter = ResourceWrapper.OpenFileDialogWidgetFilterDashboardMapFiles + ".json, *.Geojson)|*.json;*.Geojson" };
            bool? result = dialog.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true continues. Cancelling
            // or closing the dialog leaves the text box and view model untouched.
            if (result.HasValue && result.Value)
            {
                this.Target.customShapeFile.Text = dialog.FileName;
                this.Target.ViewModel.EjBubbleMap.ShapePath = dialog.FileName;
                this.Target.ViewModel.EjBubbleMap.IsCustomShape = true;
                ReadJSData(dialog.FileName);
                // The name is the safe file name up to the first ".json". For example,
                // "Regions.json" gives "Regions"; a name without ".json" is kept whole.
                this.Target.ViewModel.EjBubbleMap.Shape = new ShapeDataItem() { Name = dialog.SafeFileName.Split(new string[] { ".json" }, StringSplitOptions.None)[0] };
            }
        }

        /// <summary>
        /// Method for Reading the content of the selected json file
        /// </summary>
        /// <param name="shapeFileName">The reference of selected json file</param>
        private static void ReadJSData(string shapeFileName)
        {
            // An empty path does nothing. A path that does not exist shows the file-not-exist
            // alert instead of copying.
            if (!string.IsNullOrEmpty(shapeFileName))
            {
                if (File.Exists(shapeFileName))
                {
                    // The target folder is created first because opening a FileStream with
                    // FileMode.Create does not create missing directories. The path nests
                    // App_<InstanceGuid> twice before TempDir\Shapes\.
                    DirectoryCreator.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + ((Application.Current.MainWindow as MainWindow).InstanceGuid) + "\\App_" + ((Application.Current.MainWindow as MainWindow).InstanceGuid) + "\\TempDir\\Shapes\\");
                    // The text after the last backslash is the bare file name. For example,
                    // "C:\maps\Regions.json" gives "Regions.json".
                    var shapeFileName1 = shapeFileName.Split('\\').Last();
                    var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + ((Application.Current.MainWindow as MainWindow).InstanceGuid) + "\\App_" + ((Application.Current.MainWindow as MainWindow).InstanceGuid) + "\\TempDir\\Shapes\\" + shapeFileName1;
                    using (FileStream fileStream1 = File.OpenRead(shapeFileName))
                    {
                        // FileMode.Create overwrites an earlier copy with the same file name. The
                        // nested using blocks close both streams even if the copy throws.
                        using (FileStream destinationFileStream = new FileStream(appDataPath, FileMode.Create, FileAccess.Write))
                        {
                            fileStream1.CopyTo(destinationFileStream);
                        }
                    }

                }
                else
                    AlertBox.Show(ResourceWrapper.DashboardDesignerAlertBoxMessageFileNotExist, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
            }
        }
        #endregion
    }
}
