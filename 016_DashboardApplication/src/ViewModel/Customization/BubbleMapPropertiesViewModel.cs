using System.Collections.Generic;
using System.Web.Script.Serialization;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using System.Linq;
using System.IO;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// ViewModel for BubbleMap Properties
    /// </summary>
    public class BubbleMapPropertiesViewModel : ViewModelBase
    {
        #region Property
       
        /// <summary>
        /// For holding DashboardControlsContainer object
        /// </summary>
        private DashboardControlsContainer _controlsContainer;

        /// <summary>
        /// For holding DashboardEjBubbleMap control object
        /// </summary>
        private DashboardEjBubbleMap _ejBubbleMap;

        /// <summary>
        /// For holding selected property list
        /// </summary>
        private List<string> _selectedShapeProperty;
        
        #endregion

        #region Public Property

        /// <summary>
        /// Provides the access DashboardControlContainer object
        /// </summary>
        public DashboardControlsContainer ControlsContainer
        {
            get { return _controlsContainer; }
            set
            {
                _controlsContainer = value;
                OnPropertyChanged("ControlsContainer");
            }
        }

        /// <summary>
        /// Provides the access DashboardEjBubbleMap control object
        /// </summary>
        public DashboardEjBubbleMap EjBubbleMap
        {
            get { return _ejBubbleMap; }
            set
            {
                _ejBubbleMap = value;
                OnPropertyChanged("EjBubbleMap");
            }
        }
               
        /// <summary>
        /// Selected property of the shape in bubble map
        /// </summary>
        public List<string> SelectedShapeProperty
        {
            get { return _selectedShapeProperty; }
            set
            {
                _selectedShapeProperty = value;
                //if the selected shape property collection not empty, the field property will set for ejBubbleMap
                if (EjBubbleMap != null && _selectedShapeProperty.Count > 0)
                    EjBubbleMap.Field = _selectedShapeProperty;
                OnPropertyChanged("SelectedShapeProperty");
            }
        }

        /// <summary>
        /// Reads the shape properties of the first feature in the given shape file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="isPropertyWindow">if the windows from the property bubble map setting the list for property window is used</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal List<string> GetBubbleShapePropertyPath(string fileName,bool isPropertyWindow)
        {
            List<string> shapeProperties = new List<string>();  
            try
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // Raises the serializer's default length limit so large shape files deserialize
                // instead of throwing.
                serializer.MaxJsonLength = Int32.MaxValue;
                // The root must deserialize to a dictionary; any other shape makes the loop's cast
                // throw, which lands in the catch.
                var result =
                    ((IEnumerable)serializer.Deserialize<object>(File.ReadAllText(fileName))).Cast<object>();
                foreach (KeyValuePair<string, object> item in result)
                {
                    if (item.Key.Equals("features"))
                    {
                        var features = item.Value as object[];
                        if (features != null)
                        {
                            // Only the first feature is read, on the assumption that every feature
                            // shares the same property keys. An empty features array throws here
                            // and falls to the catch.
                            Dictionary<string, object> featureDictionary = features[0] as Dictionary<string, object>;
                            if (featureDictionary != null)
                            {
                                foreach (var markerList in featureDictionary)
                                {
                                    if (markerList.Key.Equals("properties"))
                                    {
                                        Dictionary<string, object> propertyDictionary = markerList.Value as Dictionary<string, object>;
                                        if (propertyDictionary != null)
                                            foreach (string propertyValue in propertyDictionary.Keys)
                                            {
                                                shapeProperties.Add(propertyValue);
                                            }
                                    }
                                }
                                // The property window keeps the map's existing field list;
                                // otherwise every property key found becomes the selection.
                                SelectedShapeProperty = isPropertyWindow ? EjBubbleMap.Field : shapeProperties;
                            }
                        }
                    }
                }
                // Returns an empty list when the file has no "features" entry, and
                // SelectedShapeProperty is left unchanged in that case.
                return shapeProperties;
            }
            catch
            {
                // On any failure, such as a missing file, bad JSON or no features, the selection
                // falls back to "name" while the caller still receives the keys gathered so far.
                SelectedShapeProperty = new List<string>() { "name" };
                return shapeProperties;
            }
        }
        #endregion
    }
}
