/*
 * Decides per request whether a WCF dashboard service call may proceed, and only checks anything
 * when the "enableSecurity" app setting is exactly "true". For non-empty messages it reads the
 * method name from the XML body and lets listed methods through. Everything else must carry a
 * "currentUser" value. Validate finds that value in the GET query-string JSON, the XML body or a
 * "customObject" JSON dictionary. IsValidEncryptedString parses it as user JSON, decrypts its
 * access token, and checks the token's age against "TokenValidityTime" and its domain against the
 * Origin header.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Principal;
using Newtonsoft.Json;
using System.Security.Claims;
using Syncfusion.Dashboard.Encryption;
using Syncfusion.DashboardService.Base.Model;
using Syncfusion.DashboardService.Model;
using System.IO;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml;
using System.Configuration;
using System.Globalization;
using System.Linq;
using Syncfusion.DashboardService.Base;

namespace Syncfusion.DashboardService.Authorization
{
    /// <summary>
    /// WCF calls CheckAccessCore once per incoming operation; a false result makes the runtime
    /// reject the call with an access-denied fault.
    /// </summary>
    public class DashboardAuthorizationManager : ServiceAuthorizationManager
    {
        protected override bool CheckAccessCore(OperationContext operationContext)
        {
            // The comparison is case-sensitive, so "True" or a missing key disables every check
            // and the method falls through to the final return true.
            string auth = ConfigurationManager.AppSettings["enableSecurity"];
            if ((auth != null) && (auth.Equals("true")))
            {
                if (!operationContext.RequestContext.RequestMessage.IsEmpty)
                {
                    var doc = new XmlDocument();
                    // Clearing the resolver stops the parser from fetching external DTDs or
                    // entities referenced by the request body.
                    doc.XmlResolver = null;
                    doc.LoadXml(operationContext.RequestContext.RequestMessage.ToString());

                    // SelectNodes with a bare name matches only direct children of the root
                    // element named methodName; only the first match is inspected below.
                    XmlNodeList binaryNodeMethodName = doc.DocumentElement.SelectNodes("methodName");

                    // Requests naming one of these operations skip user validation entirely.
                    if (binaryNodeMethodName.Count > 0 && (binaryNodeMethodName[0].InnerText == "GetAccessToken" || binaryNodeMethodName[0].InnerText == "GetUserFilterInfo" || binaryNodeMethodName[0].InnerText == "GetDashboardParametersInfo" || binaryNodeMethodName[0].InnerText == "GetDashboardCollection" || binaryNodeMethodName[0].InnerText == "GetDashboardScreenshot" || binaryNodeMethodName[0].InnerText == "GetExportPdf" || binaryNodeMethodName[0].InnerText == "GetExportedExcel" || binaryNodeMethodName[0].InnerText == "GetDataSourceNames" || binaryNodeMethodName[0].InnerText == "GetWidgetInfo" || binaryNodeMethodName[0].InnerText == "GetColumnsForDashboardItem" || binaryNodeMethodName[0].InnerText == "GetValuesForSelectedColumn" || binaryNodeMethodName[0].InnerText == "EvaluateCondition" || binaryNodeMethodName[0].InnerText == "GetExpressionTypes" || binaryNodeMethodName[0].InnerText == "GetExpressionColumnInfo" || binaryNodeMethodName[0].InnerText == "ExportTypes" || binaryNodeMethodName[0].InnerText == "Cleanups"))
                    {
                        return true;
                    }
                    object name = null;
                    // HttpOperationName is present for web-HTTP endpoints; GetAccessToken must
                    // stay open there because it is how a caller obtains the token checked later.
                    if (operationContext.IncomingMessageProperties.ContainsKey("HttpOperationName"))
                    {
                        operationContext.IncomingMessageProperties.TryGetValue("HttpOperationName", out name);
                        if (name != null)
                        {
                            if (name.ToString() == "GetAccessToken")
                            {
                                return true;
                            }
                            return Validate(operationContext, "currentUser");
                        }
                    }
                    else
                    {
                        return Validate(operationContext, "currentUser");
                    }

                }
                else
                {
                    // An empty-body request that is not GET falls out of this branch and reaches
                    // the final return true.
                    var request = operationContext.IncomingMessageProperties["httpRequest"] as HttpRequestMessageProperty;
                    if (request.Method == "GET")
                    {

                        System.Collections.Specialized.NameValueCollection nvc = HttpUtility.ParseQueryString(HttpUtility.UrlDecode(request.QueryString));
                        // Either the "argument" or the "arguments" query key is accepted; when
                        // neither is present the request is allowed without a user check.
                        string jsonString = nvc["argument"] ?? nvc["arguments"];
                        if (string.IsNullOrEmpty(jsonString))
                        {
                            return true;
                        }
                        else
                        {
                            // The method name is read only from the "arguments" key of the
                            // undecoded query string. These script-loading methods are then exempt
                            // from validation.
                            string method = JsonConvert.DeserializeObject<DashboardServiceArguments>(HttpUtility.ParseQueryString(request.QueryString)["arguments"]).MethodName;
                            if (!string.IsNullOrEmpty(method) && (method == "GetCustomWidgetCoreFiles" || method == "GetCultureScriptForCustomWidget" || method == "GetCultureScript" || method == "GetScriptsForCustomWidget"))
                            {
                                return true;
                            }
                            return Validate(operationContext, "currentUser");
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Looks up the named parameter from the GET query JSON or the POST body and validates it.
        /// "currentUser" goes through token validation; any other name is parsed as a boolean flag.
        /// A missing value returns false.
        /// </summary>
        protected bool Validate(OperationContext context, string param)
        {
            HttpRequestMessageProperty request = null;
            if (context.IncomingMessageProperties.ContainsKey("httpRequest"))
            {
                request = context.IncomingMessageProperties["httpRequest"] as HttpRequestMessageProperty;
                // CORS preflight OPTIONS requests carry no arguments, so they are allowed before
                // any lookup.
                if (request.Method == "OPTIONS")
                {
                    return true;
                }
            }
            if (request.Method == "GET")
            {
                System.Collections.Specialized.NameValueCollection nvc = HttpUtility.ParseQueryString(HttpUtility.UrlDecode(request.QueryString));
                string jsonString = nvc["argument"] ?? nvc["arguments"];
                if (string.IsNullOrEmpty(jsonString))
                {
                    return false;
                }
                // GetJsonProperty returns the first property with this name at any nesting depth,
                // so a nested "currentUser" also matches.
                var value = GetJsonProperty(param, jsonString);
                if (string.IsNullOrEmpty(value))
                {

                    return false;
                }
                if ((param == "currentUser"))
                {
                    return DashboardAuthorizationManager.IsValidEncryptedString(value);
                }
                else
                {
                    return bool.Parse(value);
                }
            }
            else
            {
                var doc = new XmlDocument();
                doc.XmlResolver = null;

                doc.LoadXml(context.RequestContext.RequestMessage.ToString());
                // A body whose root element is "Binary" cannot be searched by tag name and is
                // denied.
                if (doc.DocumentElement != null && doc.DocumentElement.Name == "Binary")
                {
                    return false;
                }
                // GetElementsByTagName searches all descendants, not just the root's children; the
                // first element in document order wins.
                var binaryNodeconnectionString = doc.GetElementsByTagName(param);
                if (binaryNodeconnectionString.Count > 0)
                {
                    if ((param == "currentUser"))
                    {
                        return DashboardAuthorizationManager.IsValidEncryptedString(binaryNodeconnectionString.Item(0).InnerText);
                    }
                    else
                    {
                        return bool.Parse(binaryNodeconnectionString.Item(0).InnerText);
                    }
                }
                else
                {
                    // If the body has no element named after param, the fallback reads a
                    // "customObject" element whose text is a JSON string-to-string dictionary.
                    binaryNodeconnectionString = doc.GetElementsByTagName("customObject");
                    if (binaryNodeconnectionString.Count > 0)
                    {
                        var CustomData = JsonConvert.DeserializeObject<Dictionary<string, string>>(binaryNodeconnectionString.Item(0).InnerText);
                        if (CustomData.ContainsKey(param))
                        {
                            if ((param == "currentUser"))
                            {
                                return DashboardAuthorizationManager.IsValidEncryptedString(CustomData[param]);
                            }
                            else
                            {
                                return bool.Parse(CustomData[param]);
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Parses the input as CurrentUserData JSON, decrypts its AccessToken and validates the
        /// token's age and domain. Any exception in that process, such as a bad date, a missing key
        /// or a failed decryption, is caught and yields false.
        /// </summary>
        protected static bool IsValidEncryptedString(string encryptedString)
        {
            if (!String.IsNullOrWhiteSpace(encryptedString))
            {
                CurrentUserData currentUser = DashboardAuthorizationManager.DeserializeUser(encryptedString);
                string auth = ConfigurationManager.AppSettings["enableSecurity"];
                if ((currentUser != null && !String.IsNullOrWhiteSpace(currentUser.AccessToken)) && (auth != null) && (auth.Equals("true")))
                {
                    try
                    {
                        var json = new JavaScriptSerializer();
                        json.MaxJsonLength = int.MaxValue;
                        // Query-string decoding turns '+' into space, so spaces are restored to
                        // '+' before the Base64 decryption.
                        var decryptedData = new DashboardCryptoProvider(EncryptionType.Base64).DoDecryption(currentUser.AccessToken.Replace(" ", "+"));
                        // Doubling backslashes makes JavaScriptSerializer keep any backslash in
                        // the decrypted text as a literal character instead of an escape.
                        string _escapeString = decryptedData.Replace("\\", "\\\\");
                        var responseData = json.Deserialize<Dictionary<string, string>>(_escapeString);
                        DateTime currentDateTime = DateTime.Now;
                        // validityDate must match "dd/MM/yyyy HH:mm:ss" exactly; it is compared
                        // against local DateTime.Now.
                        DateTime tokenDateTime = DateTime.ParseExact(responseData["validityDate"], "dd/MM/yyyy HH:mm:ss", null);
                        // The absolute difference is used, so a token dated in the future is
                        // measured the same way as one in the past.
                        TimeSpan timeDiff = (currentDateTime > tokenDateTime) ? currentDateTime - tokenDateTime : tokenDateTime - currentDateTime;
                        var requestContext = System.ServiceModel.Web.WebOperationContext.Current.IncomingRequest;
                        var requestUri = requestContext.Headers["Origin"];
                        string isTokenValidity = ConfigurationManager.AppSettings["TokenValidityTime"];
                        // Without a setting the array holds three nulls. These classify as empty,
                        // leaving all limits at zero, which means no age limit is applied.
                        string[] tokenValidity = new string[3];
                        // Split() breaks on whitespace. For example, "1d 2h 30m" gives dayVal 1,
                        // hourVal 2 and minVal 30.
                        if (!string.IsNullOrWhiteSpace(isTokenValidity)) tokenValidity = isTokenValidity.Split();
                        int dayVal = 0;
                        int hourVal = 0;
                        int minVal = 0;
                        foreach (string str in tokenValidity)
                        {
                            // Tokens are classified by the first of 'd', 'h', 'm' they contain, in
                            // that order, and the number before that letter is parsed.
                            string strType = string.IsNullOrEmpty(str) ? string.Empty : str.ToLowerInvariant().Contains('d') ? "Day" : str.ToLowerInvariant().Contains('h') ? "Hour" : str.ToLowerInvariant().Contains('m') ? "Minute" : string.Empty;
                            if (strType == "Day")
                            {
                                dayVal = Convert.ToInt32(str.ToLowerInvariant().Split('d')[0], CultureInfo.InvariantCulture);
                                continue;
                            }
                            if (strType == "Hour")
                            {
                                hourVal = Convert.ToInt32(str.ToLowerInvariant().Split('h')[0], CultureInfo.InvariantCulture);
                                continue;
                            }
                            if (strType == "Minute")
                            {
                                minVal = Convert.ToInt32(str.ToLowerInvariant().Split('m')[0], CultureInfo.InvariantCulture);
                            }
                        }
                        // When the token carries a non-empty domainName, it must equal the
                        // request's Origin header; otherwise the domain check passes.
                        var isDomainName = !String.IsNullOrWhiteSpace(responseData["domainName"]) ? (responseData["domainName"] == requestUri) : true ? true : false;
                        // Worked example with limits 1d 2h 30m and an age of 1 day 1 hour 40
                        // minutes: Days equals dayVal, so IsValidDateTime(2, 30, 1, 40) runs, and
                        // 1 < 2 passes. An age of 2 days matches neither branch and reaches the
                        // final return false.
                        if (dayVal != 0)
                        {
                            if (timeDiff.Days < dayVal)
                            {
                                return isDomainName;
                            }
                            else if (timeDiff.Days == dayVal)
                            {
                                if (hourVal != 0)
                                {
                                    return DashboardAuthorizationManager.IsValidDateTime(hourVal, minVal, timeDiff.Hours, timeDiff.Minutes, isDomainName);
                                }
                                else if (minVal != 0)
                                {
                                    return ((timeDiff.Hours == 0) && (timeDiff.Minutes <= minVal)) ? isDomainName : false;
                                }
                                else
                                {
                                    return isDomainName;
                                }
                            }
                        }
                        else if (hourVal != 0)
                        {
                            // TotalHours is truncated, so with only an hour limit the days are
                            // counted as hours. For example, 1 day 3 hours gives 27.
                            return DashboardAuthorizationManager.IsValidDateTime(hourVal, minVal, (int)timeDiff.TotalHours, timeDiff.Minutes, isDomainName);
                        }
                        else if (minVal != 0)
                        {
                            // With only a minute limit, any age of an hour or more fails. For
                            // example, with "30m", an age of 0:25 passes and 1:05 fails.
                            return ((timeDiff.Days == 0) && (timeDiff.Hours == 0) && (timeDiff.Minutes <= minVal)) ? isDomainName : false;
                        }
                        else
                        {
                            return isDomainName;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }
                else if (auth.Equals("false"))
                {
                    if (currentUser == null)
                    {
                        return true;
                    }
                    return !String.IsNullOrWhiteSpace(currentUser.AccessToken) || (!string.IsNullOrEmpty(currentUser.UserName) && !string.IsNullOrEmpty(currentUser.Id));
                }
            }
            return false;
        }
        /// <summary>
        /// Compares the hour part of the token age, then the minutes, against the configured
        /// limits. With limits of 2 h 30 m, an age of 2:31 returns false, 2:30 and 1:59 return the
        /// domain result, and 3:00 returns false. When minVal is 0, any minutes within the boundary
        /// hour pass.
        /// </summary>
        protected static bool IsValidDateTime(int hourVal, int minVal, int reqHour, int reqMin, bool isDomainName)
        {
            if (reqHour < hourVal)
            {
                return isDomainName;
            }
            else if (reqHour == hourVal)
            {
                if (minVal != 0)
                {
                    if (reqMin > minVal)
                    {
                        return false;
                    }
                    else
                    {
                        return isDomainName;
                    }
                }
                else
                {
                    return isDomainName;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// To de-serialize user info
        /// </summary>
        /// <param name="currentUser">Encrypted current user info</param>
        /// <returns>The decrypted current user info reference</returns>
        protected static CurrentUserData DeserializeUser(string currentUser)
        {
            CurrentUserData userContext = null;
            if (!String.IsNullOrWhiteSpace(currentUser))
            {
                userContext = JsonConvert.DeserializeObject<CurrentUserData>(currentUser);
            }
            return userContext;
        }
        /// <summary>
        /// Get Json Property
        /// </summary>
        protected static string GetJsonProperty(string propertyName, string json)
        {
            // Streams tokens rather than building a full object, returning the value token right
            // after the first matching property name. If that value is an object or array, its
            // start token has a null Value, so an empty string is returned and callers deny
            // access. A property that never appears yields null.
            using (var strReader = new StringReader(json))
            {
                var jsonReader = new JsonTextReader(strReader);
                while (jsonReader.Read())
                {
                    if (jsonReader.TokenType == JsonToken.PropertyName && (string)jsonReader.Value == propertyName)
                    {
                        jsonReader.Read();
                        return Convert.ToString(jsonReader.Value);
                    }
                }
            }

            return null;
        }
        protected override ReadOnlyCollection<System.IdentityModel.Policy.IAuthorizationPolicy> GetAuthorizationPolicies(OperationContext operationContext)
        {
            // No policies are added beyond those the base class supplies.
            return base.GetAuthorizationPolicies(operationContext);
        }
    }
}
