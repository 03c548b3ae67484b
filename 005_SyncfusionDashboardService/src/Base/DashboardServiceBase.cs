using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceModel.Web;
using System.Text;
using System.Web.Script.Serialization;
using log4net;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Encryption;
using Syncfusion.DashboardService.Base.Model;
using Syncfusion.DashboardService.Base.Properties;

namespace Syncfusion.DashboardService.Base
{
    /// <summary>
    /// The dispatcher behind every operation of the service: it reads the job from
    /// <c>methodName</c>, runs it and wraps the answer.
    /// </summary>
    public partial class DashboardServiceBase
    {
        private static readonly ILog Logger;

        static DashboardServiceBase()
        {
            log4net.Config.XmlConfigurator.Configure();
            Logger = LogManager.GetLogger(typeof(DashboardServiceBase));
        }

        /// <summary>
        /// Gets or sets the scaling of the screen the service runs on.
        /// </summary>
        public static float ScalingFactor { get; set; }

        /// <summary>
        /// The answer of a POST request. ResponseStream carries the same data for the stream operation.
        /// </summary>
        [DataContract(Namespace = "")]
        public class ServiceResponse
        {
            [DataMember]
            public bool Status { get; set; }

            [DataMember]
            public string Message { get; set; }

            [DataMember]
            public string Data { get; set; }

            [IgnoreDataMember]
            public Stream ResponseStream { get; set; }
        }

        public ServiceResponse GetServiceResponse(DashboardServiceArguments arguments)
        {
            var response = new ServiceResponse();
            try
            {
                response.Data = this.ProcessRequest(arguments);
                response.Status = true;
            }
            catch (Exception ex)
            {
                ErrorLogger(ex);
                response.Status = false;
                response.Message = ex.Message;
            }

            response.ResponseStream = new MemoryStream(Encoding.UTF8.GetBytes(response.Status ? response.Data ?? string.Empty : response.Message));
            return response;
        }

        /// <summary>
        /// The GET form: <paramref name="arguments"/> is the JSON of <see cref="DashboardServiceArguments"/>.
        /// </summary>
        public Stream GetServiceResponse(string arguments)
        {
            var serviceArguments = string.IsNullOrEmpty(arguments) ? null : JsonConvert.DeserializeObject<DashboardServiceArguments>(arguments);
            var response = this.GetServiceResponse(serviceArguments);
            if (WebOperationContext.Current != null)
            {
                WebOperationContext.Current.OutgoingResponse.ContentType = response.Status && IsScriptMethod(serviceArguments.MethodName) ? "application/javascript" : "application/json";
                if (!response.Status)
                {
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.BadRequest;
                }
            }

            return response.ResponseStream;
        }

        private string ProcessRequest(DashboardServiceArguments arguments)
        {
            if (arguments == null || string.IsNullOrEmpty(arguments.MethodName))
            {
                throw new ArgumentException(Resources.MethodNameMissing);
            }

            if (!string.IsNullOrEmpty(arguments.Culture))
            {
                Resources.Culture = new CultureInfo(arguments.Culture);
            }

            return this.RunJob(arguments);
        }

        private static Dictionary<string, string> ReadCustomObject(DashboardServiceArguments arguments)
        {
            return string.IsNullOrEmpty(arguments.CustomObject) ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(arguments.CustomObject);
        }

        public string IsServiceExists()
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes("DashboardServiceExists"));
        }

        public string Version()
        {
            return typeof(DashboardServiceBase).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Issues the access token that the authorization manager checks when enableSecurity is
        /// on: the time of issue and the domain it is bound to, encrypted.
        /// </summary>
        public string GetAccessToken(DashboardServiceSecurityArguments arguments)
        {
            var token = new Dictionary<string, string>
            {
                { "validityDate", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) },
                { "domainName", arguments == null ? string.Empty : arguments.DomainName ?? string.Empty }
            };
            return new DashboardCryptoProvider(EncryptionType.Base64).DoEncryption(new JavaScriptSerializer().Serialize(token));
        }

        /// <summary>
        /// Lets every user of the machine read and write the folder.
        /// </summary>
        public static void GrantAccess(string path)
        {
            var directory = new DirectoryInfo(path);
            DirectorySecurity security = directory.GetAccessControl();
            security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
            directory.SetAccessControl(security);
        }

        /// <summary>
        /// Creates the Temp folder of the service, which the cleanup empties.
        /// </summary>
        public static void CreateTempDirectory()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "Temp";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        public static void ErrorLogger(Exception ex)
        {
            Logger.Error(ex.Message, ex);
        }
    }
}
