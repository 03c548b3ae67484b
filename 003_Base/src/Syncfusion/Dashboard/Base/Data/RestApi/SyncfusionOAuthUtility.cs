using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Syncfusion.Dashboard.Base.Data.RestApi
{
    /// <summary>
    /// The OAuth 1.0a handshake of a Twitter web data source: a request token for the user to
    /// authorize, then the access token for the verifier Twitter returns. Requests are signed
    /// with HMAC-SHA1.
    /// </summary>
    public static class SyncfusionOAuthUtility
    {
        private const string RequestTokenUrl = "https://api.twitter.com/oauth/request_token";

        private const string AccessTokenUrl = "https://api.twitter.com/oauth/access_token";

        public static OAuthToken GetRequestToken(string consumerKey, string consumerSecret, string callbackUrl)
        {
            return Post(RequestTokenUrl, consumerKey, consumerSecret, null, new Dictionary<string, string> { { "oauth_callback", callbackUrl } });
        }

        public static OAuthToken GetAccessToken(string consumerKey, string consumerSecret, string token, string verifier)
        {
            return Post(AccessTokenUrl, consumerKey, consumerSecret, token, new Dictionary<string, string> { { "oauth_token", token }, { "oauth_verifier", verifier } });
        }

        private static OAuthToken Post(string url, string consumerKey, string consumerSecret, string tokenSecret, Dictionary<string, string> extra)
        {
            var parameters = new SortedDictionary<string, string>(StringComparer.Ordinal)
            {
                { "oauth_consumer_key", consumerKey },
                { "oauth_nonce", Guid.NewGuid().ToString("N") },
                { "oauth_signature_method", "HMAC-SHA1" },
                { "oauth_timestamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString(CultureInfo.InvariantCulture) },
                { "oauth_version", "1.0" }
            };
            foreach (var pair in extra)
            {
                parameters[pair.Key] = pair.Value;
            }

            var baseString = "POST&" + Escape(url) + "&" + Escape(string.Join("&", parameters.Select(p => Escape(p.Key) + "=" + Escape(p.Value))));
            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Escape(consumerSecret) + "&" + Escape(tokenSecret ?? string.Empty))))
            {
                parameters["oauth_signature"] = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
            }

            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.TryAddWithoutValidation("Authorization", "OAuth " + string.Join(", ", parameters.Select(p => Escape(p.Key) + "=\"" + Escape(p.Value) + "\"")));
                var response = client.SendAsync(request).Result;
                var body = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException(body);
                }

                var values = HttpUtility.ParseQueryString(body);
                return new OAuthToken { Token = values["oauth_token"], TokenSecret = values["oauth_token_secret"], ScreenName = values["screen_name"] };
            }
        }

        private static string Escape(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }
    }

    /// <summary>A token of the OAuth 1.0a handshake and its secret.</summary>
    public class OAuthToken
    {
        public string Token { get; set; }

        public string TokenSecret { get; set; }

        /// <summary>Gets or sets the name of the account that signed in (given with the access token).</summary>
        public string ScreenName { get; set; }
    }

    /// <summary>The sign-in of a Twitter data source: the PIN the user was shown and the access token it was exchanged for.</summary>
    public class TwitterParameters
    {
        public string TwitterPin { get; set; }

        public OAuthToken TokenResponse { get; set; }
    }
}
