// Stand-in for the CefSharp embedded Chromium browser (not served on any registry). A browser is a
// renderer, so this is a plain stand-in written from its callers: it renders nothing and runs no
// script; it reports the page loads that its Address asks for, so the code that waits on them runs.
using System;
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>How much the browser engine logs.</summary>
    public enum LogSeverity
    {
        Default = 0,
        Verbose = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Disable = 99
    }

    /// <summary>Settings of the browser engine.</summary>
    public class CefSettings
    {
        public bool PackLoadingDisabled { get; set; }

        public LogSeverity LogSeverity { get; set; }
    }

    /// <summary>The browser engine: started once per process.</summary>
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>Starts the engine; false when it was started before.</summary>
        public static bool Initialize(CefSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (IsInitialized)
            {
                return false;
            }

            IsInitialized = true;
            return true;
        }
    }

    /// <summary>A browser that scripts can be sent to.</summary>
    public interface IWebBrowser
    {
        string Address { get; }

        bool IsBrowserInitialized { get; }

        void ExecuteScriptAsync(string script);

        Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null);
    }

    /// <summary>A message that a page wrote to its console.</summary>
    public class ConsoleMessageEventArgs : EventArgs
    {
        public ConsoleMessageEventArgs(string message, string source, int line)
        {
            this.Message = message;
            this.Source = source;
            this.Line = line;
        }

        public string Message { get; private set; }

        public string Source { get; private set; }

        public int Line { get; private set; }
    }

    /// <summary>A frame starts loading Url.</summary>
    public class FrameLoadStartEventArgs : EventArgs
    {
        public FrameLoadStartEventArgs(string url)
        {
            this.Url = url;
        }

        public string Url { get; private set; }
    }

    /// <summary>A frame finished loading Url with HttpStatusCode.</summary>
    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(string url, int httpStatusCode)
        {
            this.Url = url;
            this.HttpStatusCode = httpStatusCode;
        }

        public string Url { get; private set; }

        public int HttpStatusCode { get; private set; }
    }

    /// <summary>Loading FailedUrl failed with ErrorText.</summary>
    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(string failedUrl, string errorText)
        {
            this.FailedUrl = failedUrl;
            this.ErrorText = errorText;
        }

        public string FailedUrl { get; private set; }

        public string ErrorText { get; private set; }
    }

    /// <summary>The result of a script evaluation.</summary>
    public class JavascriptResponse
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public object Result { get; set; }
    }
}
