/*
 * A WebClient whose requests time out after four minutes; before each request it sets a
 * process-wide callback that accepts a server certificate only when there are no SSL policy
 * errors.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace DashboardApplication.PublishHelpers
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal class CustomWebClient : WebClient
    {
        protected override WebRequest GetWebRequest(System.Uri uri)
        {
            // This is a static setting, so it affects every request in the process.
            ServicePointManager.ServerCertificateValidationCallback = SupressCertificateErrors;
            var result = base.GetWebRequest(uri);
            // Milliseconds: 240000 is 240 seconds.
            result.Timeout = 240000;
            return result;
        }

        private bool SupressCertificateErrors(System.Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Any policy error rejects the connection.
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
