/*
 * Backs the choropleth map's tool bar. It lists the .json files in a JsonShapes folder under the
 * application's base directory as shape items with localized display names. Picking an item points
 * the map at that built-in shape. The selection-changed command then reads the file, collects the
 * property keys of its first feature into the map's ShapeProperties and Field, and refreshes the
 * map. EjChoroplethMap must be assigned before a shape is picked or the command runs, because both
 * use it without a null check.
 */
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;

namespace DashboardApplication.ViewModel.ToolBars
{
    public class ChoroplethMapToolBarViewModel : ViewModelBase
    {
        #region Private members

        /// <summary>
        /// The map control this tool bar edits. It is null until EjChoroplethMap is assigned.
        /// </summary>
        DashboardEjChoroplethMap ejChoroplethMap;
        Collection<ShapeDataItem> shapeData;
        ShapeDataItem shapeDataSelectedItem;
        List<string> shapePropertySelectedItem = null;
        /// <summary>
        /// Filled once from the shape folder and handed out by every read of ShapeData.
        /// </summary>
        private Collection<ShapeDataItem> ShapeDataValue = new Collection<ShapeDataItem>();

        #endregion Private members

        #region Constructor

        public ChoroplethMapToolBarViewModel()
        {
            // Runs the selection handler whenever the command fires. The command parameter is not
            // used.
            ShapeDataSelectionChangedCommand = new Helpers.RelayCommand(shapeData_SelectionChanged);
        }

        #endregion

        #region Public properties

        public DashboardEjChoroplethMap EjChoroplethMap
        {
            get
            {
                return ejChoroplethMap;
            }
            set
            {
                ejChoroplethMap = value;           
                this.OnPropertyChanged("EjChoroplethMap");
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Collection<ShapeDataItem> ShapeData
        {
            get
            {
                var path = AppDomain.CurrentDomain.BaseDirectory + "JsonShapes\\";
                // If the folder is missing, an empty list is returned, and the folder is checked
                // again on the next read.
                if (this.ShapeDataValue.Count == 0 && Directory.Exists(path))
                {                    
                     // The ordinal match is case-sensitive, so a file ending in ".JSON" is not
                     // listed.
                     var getFileName = Directory.GetFiles(path).Where(f => f.EndsWith(".json", StringComparison.Ordinal));
                    foreach (var fileName in getFileName)
                    {
                        // Keeps the part of the file name before its first dot. For example,
                        // "...\JsonShapes\Europe.json" gives file[0] = "Europe".
                        var file = fileName.Split('\\').Last().Split('.');
                        string name;
                        {
                            string previousName = file[0];
                            // Known base names are swapped for localized text. The match is exact
                            // and case-sensitive.
                            if (previousName == "WorldMap_Countries")
                            {
                                name = ResourceWrapper.MapDisplayNameWorldCountries;
                            }
                            else
                                if (previousName == "WorldMap_Continent")
                            {
                                name = ResourceWrapper.MapDisplayNameWorldContinent;
                            }
                            else
                                    if (previousName == "USA_States")
                            {
                                name = ResourceWrapper.MapDisplayNameUnitedStatesOfAmerica;
                            }
                            else
                                      if (previousName == "Australia_Territories")
                            {
                                name = ResourceWrapper.MapDisplayNameAustraliaTerritories;
                            }
                            else
                                          if (previousName == "Africa")
                            {
                                name = ResourceWrapper.MapDisplayNameAfrica;
                            }
                            else
                                             if (previousName == "Asia")
                            {
                                name = ResourceWrapper.MapDisplayNameAsia;
                            }
                            else
                                               if (previousName == "Canada")
                            {
                                name = ResourceWrapper.MapDisplayNameCanada;
                            }
                            else
                                                 if (previousName == "Europe")
                            {
                                name = ResourceWrapper.MapDisplayNameEurope;
                            }
                            else
                                                   if (previousName == "France")
                            {
                                name = ResourceWrapper.MapDisplayNameFrance;
                            }
                            else
                                                     if (previousName == "Germany")
                            {
                                name = ResourceWrapper.MapDisplayNameGermany;
                            }
                            else
                                                       if (previousName == "India")
                            {
                                name = ResourceWrapper.MapDisplayNameIndia;
                            }
                            else
                                                         if (previousName == "South America")
                            {
                                name = ResourceWrapper.MapDisplayNameSouthAmerica;
                            }
                            else
                                                           if (previousName == "North America")
                            {
                                name = ResourceWrapper.MapDisplayNameNorthAmerica;
                            }
                            else
                                                             if (previousName == "United Kingdom")
                            {
                                name = ResourceWrapper.MapDisplayNameUnitedKingdom;
                            }
                            else
                            {
                                // Any other file is shown under its own base name.
                                name = file[0];
                            }
                        }
                        // Name keeps the file's base name, which the selection handler uses to
                        // rebuild the path to the file.
                        this.ShapeDataValue.Add(new ShapeDataItem { Name = file[0], DisplayName = name });
                    }
                }
                // The same collection is reused on every read, and the files are listed only while
                // it is still empty.
                shapeData = this.ShapeDataValue;
                return this.shapeData;
            }
            private set
            {
                this.shapeData = value;
            }
        }

        public ShapeDataItem ShapeDataSelectedItem
        {
            get
            {
                return shapeDataSelectedItem;
            }

            set
            {
                // No change notice is raised for this property. The map is updated directly, which
                // throws if EjChoroplethMap has not been assigned.
                shapeDataSelectedItem = value;
                // Clearing IsCustomShape and ShapePath means the selection handler loads this
                // shape from the JsonShapes folder, not from a custom file.
                ejChoroplethMap.IsCustomShape = false;
                ejChoroplethMap.ShapePath = null;
                ejChoroplethMap.Shape = value;
            }
        }

        public Helpers.RelayCommand ShapeDataSelectionChangedCommand { get; set; }

        public List<string> ShapePropertyDataSelectedItem
        {
            get
            {
                return shapePropertySelectedItem;
            }

            set
            {
                shapePropertySelectedItem = value;
            }
        }

        #endregion Public properties

        #region Other methods

        /// <summary>
        /// Gets the choropleth shape property path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")] // Intent is to catch any exceptions and set default values.
        public void GetChoroplethShapePropertyPath(string fileName)
        {
            // A new list is made on each call, so keys from an earlier shape never carry over.
            List<string> list = new List<string>();

            try
            {
                //Enumerating the deserialized JSON data as key value pairs
                var serializer = new JavaScriptSerializer();
                // Lifts JavaScriptSerializer's default length limit, so large shape files are read
                // instead of throwing.
                serializer.MaxJsonLength = int.MaxValue;
                // A JSON object deserializes to a Dictionary<string, object>, whose entries come
                // out as key/value pairs. If the top level is an array, the cast in this loop
                // throws and the catch block sets the defaults.
                foreach (KeyValuePair<string, object> item
                    in ((System.Collections.IEnumerable)serializer.Deserialize<object>(File.ReadAllText(fileName))).Cast<object>())
                {
                    // Only the top-level "features" entry is used, matched case-sensitively.
                    if (item.Key.Equals("features"))
                    {
                        // JSON arrays come back as object[]. Only the first feature's properties
                        // are read; an empty array throws here, and the catch block sets the
                        // defaults.
                        object[] objects = item.Value as object[];
                        if (objects != null)
                        {
                            Dictionary<string, object> dictionary = objects[0] as Dictionary<string, object>;
                            if (dictionary != null)
                                foreach (KeyValuePair<string, object> item1 in dictionary)
                                {
                                    if (item1.Key.Equals("properties"))
                                    {
                                        //Getting all keys from properties in dictionary and adding them to a list
                                        Dictionary<string, object> prop = item1.Value as Dictionary<string, object>;
                                        if (prop != null)
                                        {
                                            // Keys are added in the order the dictionary yields
                                            // them.
                                            foreach (string prop1 in prop.Keys)
                                            {
                                                list.Add(prop1);
                                            }
                                        }
                                    }
                                }
                        }

                        // ShapeProperties is replaced even when no keys were found. If there is no
                        // "features" entry at all, neither property is touched.
                        this.ejChoroplethMap.ShapeProperties = list;
                        // A Field that already has entries is kept. Otherwise Field becomes the
                        // same list object as ShapeProperties, so changes to one show in the
                        // other.
                        ejChoroplethMap.Field = (ejChoroplethMap.Field == null || ejChoroplethMap.Field.Count == 0) ? list : ejChoroplethMap.Field;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure here empties ShapeProperties and resets Field to the single entry
                // "name". Failures include a missing file, bad JSON or an empty features array.
                this.ejChoroplethMap.ShapeProperties = new List<string>();
                ejChoroplethMap.Field = new List<string> { "name" };
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Handles the SelectionChanged event of the shapeData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        private void shapeData_SelectionChanged(object sender)
        {
            // Throws if the map's Shape is null. With an empty name, nothing happens.
            if (!string.IsNullOrEmpty(EjChoroplethMap.Shape.Name))
            {
                // A custom shape with a saved ShapePath is read from that path. Every other case
                // is read from the JsonShapes folder; for example, Name "India" gives
                // BaseDirectory + "JsonShapes//India.json".
                var filePath = EjChoroplethMap.IsCustomShape ? (!string.IsNullOrEmpty(EjChoroplethMap.ShapePath) ? EjChoroplethMap.ShapePath : AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + EjChoroplethMap.Shape.Name + ".json") : AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + EjChoroplethMap.Shape.Name + ".json";
                // The shape's properties are gathered before the refresh, so the redrawn map uses
                // the new Field and ShapeProperties.
                this.GetChoroplethShapePropertyPath(filePath);
                // The map is drawn again with the picked shape.
                this.EjChoroplethMap.Refresh();
            }
        }

        #endregion Event Handler
    }

}
