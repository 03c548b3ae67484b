/*
 * Holds a list of gradient color entries that is written out under the JSON key colorInfo, and
 * lets the serializer omit that key while the list is empty.
 */
using System.Collections.Generic;
using System.Web;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using Syncfusion.Dashboard.JavaScript;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Models;

namespace Syncfusion.Dashboard.JavaScript
{
    public class OlapInteriorGradients
    {
        /// <summary>
        /// Starts as an empty list, so a new instance stays out of the output until an entry is
        /// added.
        /// </summary>
        List<CircularColorInfo> colorInfo = new List<CircularColorInfo>();

        /// <summary>
        /// Gets or sets the Gradeint colors.
        /// </summary>
        [JsonProperty("colorInfo")]
        public List<CircularColorInfo> ColorInfo
        {
            get { return colorInfo; }
            set { colorInfo = value; }
        }

        public bool ShouldSerializeColorInfo()
        {
            if (this.ColorInfo.Count != 0)
            {
                return true;
            }
            return false;
        }

    }
}
