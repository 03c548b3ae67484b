using Newtonsoft.Json;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// A point of a card's sparkline as its page reads it: the dimension value it is labelled with
    /// and the measure value it plots.
    /// </summary>
    /// <typeparam name="TName">The type of the label.</typeparam>
    /// <typeparam name="TValue">The type of the plotted value.</typeparam>
    public class DataPoint<TName, TValue>
    {
        public DataPoint(TName name, TValue value)
        {
            Name = name;
            Value = value;
        }

        [JsonProperty(PropertyName = "name")]
        public TName Name { get; set; }

        [JsonProperty(PropertyName = "value")]
        public TValue Value { get; set; }
    }
}
