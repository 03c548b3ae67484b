/*
 * Describes one color band from From to To, with its color, legend label and gradient colors. The
 * values are set only through the constructor and read through getter-only properties. The
 * JsonProperty attributes make Json.NET write them under the camel-case names color, from, to,
 * legendLabel and gradientColors.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.DashboardService.Model
{
    public class RangeColorMapping
    {
        private string _color;
        private double _from;
        private double _to;
        private string _legendLabel;
        private List<string> _gradientColors;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public RangeColorMapping(double from, double to, string color, string legendLabel, List<string> gradientColors)
        {
            _color = color;
            _from = from;
            _to = to;
            _legendLabel = legendLabel;
            // The gradient list is kept by reference, so later changes to the caller's list show
            // up in GradientColors.
            _gradientColors = gradientColors;
        }

        [JsonProperty(PropertyName = "color")]
        public string Color
        {
            get
            {
                return _color;
            }
        }
        
        [JsonProperty(PropertyName = "from")]
        public double From
        {
            get
            {
                return _from;
            }
        }

        [JsonProperty(PropertyName = "to")]
        public double To
        {
            get
            {
                return _to;
            }
        }

        [JsonProperty(PropertyName = "legendLabel")]
        public string LegendLabel
        {
            get
            {
                return _legendLabel;
            }
        }

        [JsonProperty(PropertyName = "gradientColors")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> GradientColors
        {
            get
            {
                return _gradientColors;
            }
        }
    }
}
