/*
 * Holds the strings and flags that Json.NET reads and writes for a dashboard image: the
 * dashboard's identity and title, its layout, widget and grid settings, its master controls, and
 * screenshot and load-complete flags. Each property only wraps a private field, so values pass
 * through unchanged.
 */
using Newtonsoft.Json;

namespace Syncfusion.DashboardService.Model
{
    public class DashboardImageDataValues
    {
        private string _id, _currentDashName, _layoutInfo, _widgetInfo, _dashboardTitle, _gridSettings;
        private bool _isscreenshot;
        private string _masterControls;
        private bool _isLoadCompletes;
        /// <summary>
        /// The JSON key "dashbrdId" feeds Id, while the key "id" feeds CurrentDashName, so renaming
        /// either attribute changes which value lands where.
        /// </summary>
        [JsonProperty("dashbrdId")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Takes the plain "id" key, not Id, as its JSON name.
        /// </summary>
        [JsonProperty("id")]
        public string CurrentDashName
        {
            get
            {
                return _currentDashName;
            }
            set
            {
                _currentDashName = value;
            }
        }


        [JsonProperty("layoutInfo")]
        public string LayoutInfo
        {
            get { return _layoutInfo; }
            set { _layoutInfo = value; }
        }

        [JsonProperty("widgetInfo")]
        public string WidgetInfo
        {
            get { return _widgetInfo; }
            set { _widgetInfo = value; }
        }

        [JsonProperty("dashboardTitle")]
        public string DashboardTitle
        {
            get { return _dashboardTitle; }
            set { _dashboardTitle = value; }
        }

        [JsonProperty("gridSettings")]
        public string GridSettings
        {
            get { return _gridSettings; }
            set { _gridSettings = value; }
        }

        /// <summary>
        /// Has no JsonProperty, so Json.NET uses the property name itself as the key.
        /// </summary>
        public bool IsScreenshot
        {
            get { return _isscreenshot; }
            set { _isscreenshot = value; }
        }

        [JsonProperty("masterControls")]
        public string MasterControls
        {
            get { return _masterControls; }
            set { _masterControls = value; }
        }

        [JsonProperty("isLoadCompletes")]
        public bool IsLoadCompletes
        {
            get { return _isLoadCompletes; }
            set { _isLoadCompletes = value; }
        }
    }
}
