namespace DashboardApplication.Serialization
{
    /// <summary>
    /// The serializer of the widgets' data that the designer hands to the JavaScript widget
    /// models (DataManagerConverter.Serializer) when a designer is built.
    /// </summary>
    public class ControlDataSerializationHelper
    {
    }
}
