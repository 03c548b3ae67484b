/*
 * Fluent builder that writes a service method name into a caller-supplied PivotGaugeServiceMethods
 * object.
 */
#region System Dependencies
using System.Web;
#endregion System Dependencies

namespace Syncfusion.Dashboard.JavaScript
{
    #region Service Method Model

    public class PivotGaugeServiceMethodsBuilder
    {
        PivotGaugeServiceMethods serviceMethodSettings = new PivotGaugeServiceMethods();

        public PivotGaugeServiceMethodsBuilder(PivotGaugeServiceMethods serviceMethodSettings)
        {
            this.serviceMethodSettings = serviceMethodSettings;
        }

        /// <summary>
        /// Assigns Initialize on the caller's object and returns this builder for chaining; a null
        /// object throws here.
        /// </summary>
        public PivotGaugeServiceMethodsBuilder Initialize(string initialize)
        {
            serviceMethodSettings.Initialize = initialize;
            return this;
        }
    }

    #endregion Service Method Model
}
