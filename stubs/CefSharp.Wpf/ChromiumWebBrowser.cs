// Stand-in for CefSharp's WPF browser control (not served on any registry). A renderer, so a plain
// stand-in written from its callers: an empty ContentControl that is initialized once loaded, runs no
// script, and reports each Address it is given as a frame that starts and ends loading.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    /// <summary>The browser control.</summary>
    public class ChromiumWebBrowser : ContentControl, IWebBrowser, IDisposable
    {
        public static readonly DependencyProperty AddressProperty =
            DependencyProperty.Register("Address", typeof(string), typeof(ChromiumWebBrowser), new PropertyMetadata(null, OnAddressChanged));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(ChromiumWebBrowser), new PropertyMetadata(null));

        public static readonly DependencyProperty CleanupElementProperty =
            DependencyProperty.Register("CleanupElement", typeof(FrameworkElement), typeof(ChromiumWebBrowser), new PropertyMetadata(null));

        public ChromiumWebBrowser()
        {
            this.Loaded += (sender, args) =>
            {
                if (!this.IsBrowserInitialized)
                {
                    this.IsBrowserInitialized = true;
                    this.LoadAddress();
                }
            };
        }

        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public event EventHandler<LoadErrorEventArgs> LoadError;

        public event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;

        public string Address
        {
            get { return (string)this.GetValue(AddressProperty); }
            set { this.SetValue(AddressProperty, value); }
        }

        public string Title
        {
            get { return (string)this.GetValue(TitleProperty); }
            set { this.SetValue(TitleProperty, value); }
        }

        /// <summary>The element whose unloading disposes the browser.</summary>
        public FrameworkElement CleanupElement
        {
            get { return (FrameworkElement)this.GetValue(CleanupElementProperty); }
            set { this.SetValue(CleanupElementProperty, value); }
        }

        public bool IsBrowserInitialized { get; private set; }

        public bool IsDisposed { get; private set; }

        /// <summary>No script engine: the script is not run.</summary>
        public void ExecuteScriptAsync(string script)
        {
        }

        /// <summary>No script engine: the answer always says so.</summary>
        public Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null)
        {
            return Task.FromResult(new JavascriptResponse { Success = false, Message = "No script engine: the browser is a stand-in." });
        }

        /// <summary>Loads url as setting Address does.</summary>
        public void Load(string url)
        {
            this.Address = url;
        }

        public void Reload()
        {
            this.LoadAddress();
        }

        public void Dispose()
        {
            this.IsDisposed = true;
            this.IsBrowserInitialized = false;
        }

        private static void OnAddressChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((ChromiumWebBrowser)sender).LoadAddress();
        }

        private void LoadAddress()
        {
            if (!this.IsBrowserInitialized || string.IsNullOrEmpty(this.Address))
            {
                return;
            }

            string address = this.Address;
            if (this.FrameLoadStart != null)
            {
                this.FrameLoadStart(this, new FrameLoadStartEventArgs(address));
            }

            if (this.FrameLoadEnd != null)
            {
                this.FrameLoadEnd(this, new FrameLoadEndEventArgs(address, 200));
            }
        }
    }
}
