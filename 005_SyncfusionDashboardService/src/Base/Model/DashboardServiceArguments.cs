using System.Runtime.Serialization;

namespace Syncfusion.DashboardService.Base.Model
{
    /// <summary>
    /// The JSON body (POST) or the <c>arguments</c> query value (GET) of a data request. The
    /// authorization manager reads <c>methodName</c>, <c>currentUser</c> and <c>customObject</c>
    /// by these names.
    /// </summary>
    [DataContract(Namespace = "")]
    public class DashboardServiceArguments
    {
        /// <summary>The job to run, such as Initialize, LoadLayout or GetWidgetInfo.</summary>
        [DataMember(Name = "methodName")]
        public string MethodName { get; set; }

        /// <summary>The dashboard package (.sydx) on the server, read by Initialize.</summary>
        [DataMember(Name = "dashboardPath")]
        public string DashboardPath { get; set; }

        /// <summary>The key that Initialize returns; later calls name the loaded dashboard by it.</summary>
        [DataMember(Name = "instanceId")]
        public string InstanceId { get; set; }

        /// <summary>The widget (dashboard item) a widget call is about.</summary>
        [DataMember(Name = "controlName")]
        public string ControlName { get; set; }

        /// <summary>The culture of the client, such as en-US.</summary>
        [DataMember(Name = "culture")]
        public string Culture { get; set; }

        /// <summary>The signed-in user as JSON (CurrentUserData), with the access token when security is on.</summary>
        [DataMember(Name = "currentUser")]
        public string CurrentUser { get; set; }

        /// <summary>Further values of the job, as a JSON object of names and values.</summary>
        [DataMember(Name = "customObject")]
        public string CustomObject { get; set; }
    }
}
