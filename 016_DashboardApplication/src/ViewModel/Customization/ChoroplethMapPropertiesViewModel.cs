/*
 * Backs the choropleth map customization window by reading a shape file's JSON and offering the
 * keys of its first feature's properties as selectable shape fields.
 * GetChoroplethAlternatePropertyPath collects those keys and routes the chosen list through
 * SelectedShapeProperty. That setter copies the list onto the wrapped map's Field only when the
 * map is set and the list has more than one entry, so the map has to be assigned before the lookup
 * runs for the choice to reach it.
 */
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Class for ChoroplethMap properties customization window view model
    /// </summary>
    public class ChoroplethMapPropertiesViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing object for ControlsContainer
        /// </summary>
        private DashboardControlsContainer _controlsContainer;
        /// <summary>
        /// Gets or sets ControlsContainer
        /// </summary>
        public DashboardControlsContainer ControlsContainer
        {
            get
            {
                return _controlsContainer;
            }
            set
            {
                _controlsContainer = value;
                OnPropertyChanged("ControlsContainer");
            }
        }
        /// <summary>
        /// Bcking object for EjChoroplethMap
        /// </summary>
        private DashboardEjChoroplethMap _ejChoroplethMap;
        /// <summary>
        /// Gets or sets EjChoroplethMap
        /// </summary>
        public DashboardEjChoroplethMap EjChoroplethMap
        {
            get
            {
                return _ejChoroplethMap;
            }
            set
            {
                _ejChoroplethMap = value;
                OnPropertyChanged("EjChoroplethMap");
            }
        }

        private List<string> _selectedShapeProperty;
        /// <summary>
        /// Gets or sets selected shape property
        /// </summary>
        public List<string> SelectedShapeProperty
        {
            get
            {
                return _selectedShapeProperty;
            }
            set
            {
                _selectedShapeProperty = value;
                // A one-entry list, such as the fallback written on failure, stays on the view
                // model and is not copied to the map.
                if (EjChoroplethMap != null && _selectedShapeProperty.Count>1)
                {
                    this.EjChoroplethMap.Field = _selectedShapeProperty;
                }
                OnPropertyChanged("SelectedShapeProperty");
            }
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal List<string> GetChoroplethAlternatePropertyPath(string fileName, bool isPropertyWindow)
        {
            var properties = new List<string>();
            try
            {
                // Raising MaxJsonLength to Int32.MaxValue lets large shape files deserialize
                // instead of failing on the serializer's default length limit.
                var jsonSer = new JavaScriptSerializer { MaxJsonLength = Int32.MaxValue };
                var record = jsonSer.Deserialize<object>(File.ReadAllText(fileName));

                // A JSON object deserializes to a string-keyed dictionary, so the root is walked
                // as key/value pairs; the key match is case-sensitive.
                foreach (KeyValuePair<string, object> kvp in ((IEnumerable)record).Cast<object>())
                {
                    if (kvp.Key.Equals("features"))
                    {
                        var value = kvp.Value as object[];
                        if (value == null) continue;

                        // Only the first feature is read, and its property keys become the field
                        // list: {"name":..,"code":..} gives ["name","code"]. An empty features
                        // array throws here and ends in the catch.
                        var item = value[0] as Dictionary<string, object>;
                        if (item == null) continue;
                        foreach (var keyValuePair in item)
                        {
                            if (keyValuePair.Key.Equals("properties"))
                            {
                                var properties1 = keyValuePair.Value as Dictionary<string, object>;

                                if (properties1 != null)
                                    foreach (var key in properties1.Keys)
                                    {
                                        properties.Add(key);
                                    }
                            }
                        }
                        // From the property window the map's existing Field stays the selection;
                        // otherwise the freshly read keys become it.
                        SelectedShapeProperty = isPropertyWindow ? EjChoroplethMap.Field : properties;
                    }
                }
                return properties;
            }
            catch
            {
                // A missing file, bad JSON or an empty features array falls back to a single name
                // field. The method then returns whatever keys were gathered before the error,
                // which may be none.
                SelectedShapeProperty = new List<string> { "name" };
                return properties;
            }
        }
    }
}
