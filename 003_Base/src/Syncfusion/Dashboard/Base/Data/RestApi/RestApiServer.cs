using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Syncfusion.Dashboard.Base.Data.RestApi
{
    /// <summary>
    /// Sends a web data source's request (its URL with the query parameters, headers, method,
    /// body and credentials) and returns the response text; a failed request leaves
    /// <see cref="HasError"/> set and returns the error.
    /// </summary>
    public class RestApiServer
    {
        private readonly System.Collections.Generic.Dictionary<string, string> headers = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>Gets the checks of the addresses requests are sent to.</summary>
        public HttpRequestHelper HttpRequestHelper { get; } = new HttpRequestHelper();

        /// <summary>Gets whether the last request failed.</summary>
        public bool HasError { get; private set; }

        /// <summary>Gets whether the last response was CSV rather than JSON.</summary>
        public bool IsCsvContent { get; private set; }

        /// <summary>Sends the request, signed in with the user name and password (basic authentication) when it asks for it.</summary>
        public Task<string> GetResult(ConnectionParameters parameters, int timeoutSeconds)
        {
            return this.SendAsync(parameters, Authorization(parameters), timeoutSeconds);
        }

        private static AuthenticationHeaderValue Authorization(ConnectionParameters parameters)
        {
            return parameters.AuthenticationType == (int)AuthenticationType.Anonymous ? null : new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(parameters.UserName + ":" + (parameters.AuthenticationType == ParameterAuthType.Basic && !string.IsNullOrEmpty(parameters.AzureAccessKey) ? parameters.AzureAccessKey : parameters.Password))));
        }

        /// <summary>Sends the request (signed in as <see cref="GetResult(ConnectionParameters, int)"/> signs it in), waiting at most five minutes.</summary>
        public Task<string> GetResult(ConnectionParameters parameters)
        {
            return this.GetResult(parameters, 300);
        }

        /// <summary>
        /// Sends the request with further headers and query parameters (null for none) and, when
        /// <paramref name="body"/> is not empty, that body instead of the parameters' raw value.
        /// </summary>
        public Task<string> GetResult(ConnectionParameters parameters, int timeoutSeconds, System.Collections.Generic.IEnumerable<NameValuePair> headers, System.Collections.Generic.IEnumerable<NameValuePair> queryParameters, string body)
        {
            return this.SendAsync(parameters, Authorization(parameters), timeoutSeconds, headers, queryParameters, body);
        }

        /// <summary>Sends the request with the OAuth access token.</summary>
        public string GetResultForOAuth(ConnectionParameters parameters)
        {
            return this.SendAsync(parameters, new AuthenticationHeaderValue("Bearer", parameters.AccessToken), 300).Result;
        }

        private async Task<string> SendAsync(ConnectionParameters parameters, AuthenticationHeaderValue authorization, int timeoutSeconds, System.Collections.Generic.IEnumerable<NameValuePair> extraHeaders = null, System.Collections.Generic.IEnumerable<NameValuePair> extraQuery = null, string body = null)
        {
            this.HasError = false;
            this.IsCsvContent = false;
            try
            {
                var url = parameters.Url;
                var query = (parameters.IsParameterQuery ? parameters.ParametersQueryList : Enumerable.Empty<NameValuePair>()).Concat(extraQuery ?? Enumerable.Empty<NameValuePair>()).Where(p => !string.IsNullOrEmpty(p.ParameterName)).ToList();
                if (query.Count > 0)
                {
                    url += (url.Contains("?") ? "&" : "?") + string.Join("&", query.Select(p => Uri.EscapeDataString(p.ParameterName) + "=" + Uri.EscapeDataString(p.ParameterValue ?? string.Empty)));
                }

                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeoutSeconds) })
                using (var request = new HttpRequestMessage(parameters.RequestType == RequestType.POST ? HttpMethod.Post : HttpMethod.Get, url))
                {
                    request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    request.Headers.Authorization = authorization;
                    foreach (var header in this.headers)
                    {
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }

                    foreach (var header in parameters.Headers.Concat(extraHeaders ?? Enumerable.Empty<NameValuePair>()).Where(h => !string.IsNullOrEmpty(h.ParameterName)))
                    {
                        request.Headers.TryAddWithoutValidation(header.ParameterName, header.ParameterValue);
                    }

                    if (parameters.RequestType == RequestType.POST)
                    {
                        request.Content = new StringContent(string.IsNullOrEmpty(body) ? parameters.RawValue ?? string.Empty : body, Encoding.UTF8, "application/json");
                    }

                    using (var response = await client.SendAsync(request).ConfigureAwait(false))
                    {
                        var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        this.HasError = !response.IsSuccessStatusCode;
                        var mediaType = response.Content.Headers.ContentType?.MediaType ?? string.Empty;
                        this.IsCsvContent = mediaType.Contains("csv") || new Uri(url).AbsolutePath.EndsWith(".csv", StringComparison.OrdinalIgnoreCase);
                        return this.HasError ? (int)response.StatusCode + " " + response.ReasonPhrase + ": " + text : text;
                    }
                }
            }
            catch (Exception exception)
            {
                this.HasError = true;
                return (exception.InnerException ?? exception).Message;
            }
        }

        /// <summary>Adds a header every request of this server sends (such as an API key).</summary>
        public void AddHeader(string name, string value)
        {
            this.headers[name] = value;
        }
    }

    /// <summary>Checks the addresses of web data sources.</summary>
    public class HttpRequestHelper
    {
        /// <summary>Returns whether the address is absolute: a web address, or the full path of a file.</summary>
        public bool IsValidUrl(string url)
        {
            Uri uri;
            return !string.IsNullOrWhiteSpace(url) && Uri.TryCreate(url, UriKind.Absolute, out uri);
        }
    }
}
