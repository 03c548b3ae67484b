namespace Syncfusion.Dashboard.Base.Data.RestApi
{
    /// <summary>
    /// A header or query parameter a web data source sends.
    /// </summary>
    public class NameValuePair
    {
        public string ParameterName { get; set; }

        public string ParameterValue { get; set; }

        public NameValuePair Clone()
        {
            return new NameValuePair { ParameterName = this.ParameterName, ParameterValue = this.ParameterValue };
        }
    }

    /// <summary>How a web data source signs in to its service.</summary>
    public enum AuthenticationType
    {
        Anonymous,
        BasicAuth,
        OAuth20Bearer,
        Windows,
        SqlServer,
        SQLServer = SqlServer
    }
}
