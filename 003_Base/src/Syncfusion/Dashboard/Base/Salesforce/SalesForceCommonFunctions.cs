/*
 * Posts a SOAP login envelope built from the connection string array (index 0 user name, 1
 * password, 2 optional login URL) and returns the reply's session id and server URL. A SOAP fault
 * or a non-success status becomes an InvalidOperationException.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Linq;
using System.Xml.Linq;

namespace Syncfusion.Dashboard.Base.Salesforce
{
    /// <summary>
    /// Signs in to Salesforce through its SOAP login call, with the comma-separated connection
    /// string of a Salesforce data source (user name, password with security token, login URL).
    /// </summary>
    public static class SalesForceCommonFunctions
    {
        private const string LoginPath = "/services/Soap/u/45.0";

        public static SforceService GetSoapSalesForceLogOn(string[] connectionString)
        {
            var url = (connectionString.Length > 2 && !string.IsNullOrWhiteSpace(connectionString[2]) ? connectionString[2] : "https://login.salesforce.com").TrimEnd('/');
            // A URL that already names a SOAP endpoint is kept unchanged.
            if (!url.Contains("/services/Soap/"))
            {
                url += LoginPath;
            }

            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            XNamespace partner = "urn:partner.soap.sforce.com";
            // Index 0 must exist, since an empty array throws here; a missing password is sent as
            // an empty string.
            var envelope = new XElement(soap + "Envelope", new XElement(soap + "Body", new XElement(partner + "login", new XElement(partner + "username", connectionString[0]), new XElement(partner + "password", connectionString.Length > 1 ? connectionString[1] : string.Empty))));
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Add("SOAPAction", "login");
                request.Content = new StringContent(envelope.ToString(), Encoding.UTF8, "text/xml");
                var response = client.SendAsync(request).Result;
                // The reply is parsed before the status is checked, so a non-XML error body throws
                // XmlException.
                var body = XDocument.Parse(response.Content.ReadAsStringAsync().Result);
                // The faultstring is matched without a namespace because SOAP 1.1 leaves that
                // element unqualified.
                var fault = body.Descendants("faultstring").FirstOrDefault();
                if (fault != null || !response.IsSuccessStatusCode)
                {
                    throw new InvalidOperationException(fault != null ? fault.Value : response.ReasonPhrase);
                }

                // First throws if the reply lacks sessionId or serverUrl.
                return new SforceService
                {
                    SessionId = body.Descendants(partner + "sessionId").First().Value,
                    Url = body.Descendants(partner + "serverUrl").First().Value
                };
            }
        }
    }

    /// <summary>A signed-in Salesforce session: the session id and the server its calls go to.</summary>
    public class SforceService
    {
        public string SessionId { get; set; }

        public string Url { get; set; }
    }
}
