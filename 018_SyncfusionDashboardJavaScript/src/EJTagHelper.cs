namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Base of the widget models: each one tells which control it is the model of.
    /// </summary>
    public abstract class EJTagHelper
    {
        /// <summary>
        /// The control this model belongs to.
        /// </summary>
        protected virtual object GetControlDetails()
        {
            return null;
        }
    }

    /// <summary>
    /// Holds the control details a model hands back from GetControlDetails.
    /// </summary>
    public class AttributesHelper<T>
    {
        public AttributesHelper(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    /// <summary>
    /// The start of the Razor helpers: the EJExtension methods extend it, as in
    /// new Pivot().PivotGrid("grid").Url("/api/pivot").ToHtmlString().
    /// </summary>
    public class Pivot
    {
    }

    /// <summary>
    /// A fluent builder of a widget's properties.
    /// </summary>
    public interface IPropertiesBuilder
    {
    }
}

namespace Syncfusion.Dashboard.JavaScript.Base
{
    /// <summary>
    /// Holds the control details a model hands back from GetControlDetails.
    /// </summary>
    public class ControlModel<T> : AttributesHelper<T>
    {
        public ControlModel(T value) : base(value)
        {
        }
    }
}
