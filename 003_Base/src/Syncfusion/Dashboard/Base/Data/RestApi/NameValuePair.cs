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

    /// <summary>How a web data source signs in to its service (the number its connection parameters store).</summary>
    public enum AuthenticationType
    {
        Anonymous = 0,
        BasicAuth = 1,
        OAuth20Bearer = 3
    }

    /// <summary>
    /// The sign-in numbers that <see cref="ConnectionParameters.AuthenticationType"/> of a web data source holds:
    /// 2 for a basic sign-in (the Azure access key), 3 for an OAuth 2.0 bearer token.
    /// </summary>
    public static class ParameterAuthType
    {
        public const int Basic = 2;

        public const int OAuth2_0 = 3;
    }
}
