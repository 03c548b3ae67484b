/*
 * Hosts a dashboard widget in an embedded Chromium browser and keeps its loading, master-filter
 * and undo state in step with the designer. When the template is applied, the control finds its
 * template parts and points the browser at the address from GenerateControlString. It also
 * subscribes to the browser's load-end, load-error and console events, whose handlers are queued
 * onto the application dispatcher to clear isWidgetRendering and ShowLoadingIndicator. Changing
 * either flag scans every data control in the current report and releases the main window's busy
 * indicator only when no widget outside the filter area is still rendering. Static helpers turn
 * date settings and chart selections into format strings and filter values.
 */
namespace DashboardApplication.Modules.Controls
{
    #region Namespace

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Threading;
    using CefSharp;
    using CefSharp.Wpf;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Common;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using DashboardApplication;
    using DashboardApplication.ChildWindows.Views;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DesignerLogManager;
    using DashboardApplication.Helpers;
    using DashboardApplication.Model.DashboardCommandManager;
    using DashboardApplication.Modules.Controls.Themes;

    #endregion

    /// <summary>
    /// This is a base control for rendering a widget.
    /// </summary>
    public class DashboardDataControl : DashboardControl, IDashboardDataItem
    {
        #region Fields

        /// <summary>
        /// The _mainWindow is delcared to get the instance of main window.
        /// </summary>
        protected MainWindow _mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;

        /// <summary>
        /// The _web browser
        /// </summary>
        private ChromiumWebBrowser _webBrowser;

        /// <summary>
        /// The is widget rendering
        /// </summary>
        private bool _isWidgetRendering = false;

        /// <summary>
        /// The _error timer
        /// </summary>
        public System.Timers.Timer _errorTimer;

        /// <summary>
        /// The is widget loaded
        /// </summary>
        private bool isWidgetLoaded = false;

        /// <summary>
        /// The is shared widget
        /// </summary>
        private bool isSharedWidget = false;

        /// <summary>
        /// The is control is in design
        /// </summary>
        private bool isControlRendering = false;

        /// <summary>
        /// The control callback with its parameter
        /// </summary>
        internal delegate void ControlRenderedEventHandler(object sender, RoutedEventArgs e);

        /// <summary>
        /// The rendered event handler
        /// </summary>
        internal event ControlRenderedEventHandler Rendered;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// The Data Engine Base Dependency Property
        /// </summary>
        public static readonly DependencyProperty DataEngineProperty =
          DependencyProperty.Register(
            "DataEngine",
            typeof(RelationalEngine),
            typeof(DashboardDataControl),
            new PropertyMetadata(null));

        /// <summary>
        /// Current Dashboard Report Dependency Property
        /// </summary>
        public static readonly DependencyProperty CurrentDashboardReportProperty =
          DependencyProperty.Register(
            "CurrentDashboardReport",
            typeof(DashboardReport),
            typeof(DashboardControl),
            new PropertyMetadata(
                null, (obj, args) =>
                {
                    // detach active column changed event
                    DashboardDataControl dashboardDataControl = obj as DashboardDataControl;
                    // Runs whenever CurrentDashboardReport changes. It only wires the handler when
                    // a non-null report is assigned. Clearing the property, as Dispose does,
                    // therefore attaches nothing.
                    if (dashboardDataControl != null && args.NewValue != null)
                    {
                        // Removing the handler before adding it keeps a single subscription on
                        // this report even if the same report was already wired. Without this, one
                        // ActiveColumnsChanged event could call DataEngineActiveColumnsChanged
                        // twice.
                        dashboardDataControl.CurrentDashboardReport.ActiveColumnsChanged -= dashboardDataControl.DataEngineActiveColumnsChanged;
                        dashboardDataControl.CurrentDashboardReport.ActiveColumnsChanged += dashboardDataControl.DataEngineActiveColumnsChanged;
                    }
                }));

        /// <summary>
        /// Is Master Filter Dependency Property
        /// </summary>
        public static readonly DependencyProperty IsMasterFilterProperty =
          DependencyProperty.Register(
            "IsMasterFilter",
            typeof(bool),
            typeof(DashboardDataControl),
            new PropertyMetadata(
                false,
                (obj, args) =>
                {
                    // Dependency property callbacks fire only when the value actually changes.
                    // Assigning the same IsMasterFilter value again records nothing and notifies
                    // nobody.
                    DashboardDataControl control = obj as DashboardDataControl;
                    if (control != null)
                    {
                        // The change is recorded first, then the control (or an override of
                        // OnIsMasterChanged) reacts, then the designer is told. AddToUndoStack
                        // itself decides whether anything is pushed.
                        control.AddToUndoStack(control, "IsMasterFilter", args.OldValue, args.NewValue);
                        control.OnIsMasterChanged((bool)args.NewValue);
                        MainWindow mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;

                        // for changing widget column changed mode while changing an IsMASTER property
                        if (mainWindow != null && control.CurrentDashboardReport != null)
                        {
                            #pragma warning disable 0618
                            // Skipped when no report is attached, because the designer call takes
                            // this control's report together with its data engine. A null third
                            // argument and DeferToInstant are passed for every master-filter
                            // change.
                            mainWindow.DashboardDesigner.NotifyActiveColumnChanged(control.DataEngine, control.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.DeferToInstant);
                            #pragma warning restore 0618
                        }
                    }
                }));

        /// <summary>
        /// Theme Dependency property
        /// </summary>
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.Register(
            "Theme",
            typeof(ControlTheme),
            typeof(DashboardDataControl), new PropertyMetadata(
                ControlTheme.Light, (obj, args) =>
                {
                }));

        /// <summary>
        /// The _ show loading indicator property
        /// </summary>
        public static readonly DependencyProperty ShowLoadingIndicatorProperty = DependencyProperty.Register(
            "ShowLoadingIndicator",
            typeof(bool),
            typeof(DashboardDataControl), new PropertyMetadata(
                false, (dependencyObject, dependencyPropertyChangedEventArgs) =>
                {
                    // Both template parts must exist. Before OnApplyTemplate has run they are
                    // null, so the new value is only stored, which is why OnApplyTemplate
                    // re-applies it.
                    DashboardDataControl control = dependencyObject as DashboardDataControl;
                    if (control != null && control.LoadingIndicatorLayout != null && control.LoadingIndicator != null)
                    {
                        // for closing loading indicator while switch redo and undo option.
                        control.LoadingIndicatorLayout.Visibility = ((bool)dependencyPropertyChangedEventArgs.NewValue) ? Visibility.Visible : Visibility.Collapsed;
                        // Keeps the busy animation of the indicator in step with the visibility of
                        // its layout.
                        control.LoadingIndicator.IsBusy = (bool)dependencyPropertyChangedEventArgs.NewValue;

                        // Any exception raised while walking the main window's current report
                        // lands in the catch block. There it is logged and the busy state is
                        // cleared, so the property change itself does not throw.
                        try
                        {
                            // Becomes true as soon as one other data control is found that still
                            // holds the busy state.
                            bool isRemainWidgetRendering = false;

                            // for busy indicator depends on this property not showloadingindicator
                            foreach (FrameworkElement tempDashboardControl in (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.AddedControls.Values)
                            {
                                // Entries in AddedControls that are not DashboardDataControl
                                // instances are skipped. Widgets in the filter area or without a
                                // loading indicator never keep the main window busy.
                                DashboardDataControl dashboardDataControl = tempDashboardControl as DashboardDataControl;

                                // Checking whether the widget is in filter area and rendering.
                                if (dashboardDataControl != null && dashboardDataControl.IsInFilterArea == false
                                    && dashboardDataControl.LoadingIndicator != null
                                    && dashboardDataControl.isWidgetRendering)
                                {
                                    // One widget still rendering is enough to keep the busy state,
                                    // so the loop stops at the first match.
                                    isRemainWidgetRendering = true;
                                    break;
                                }
                            }

                            // Busy is only released once the main window reports the report as
                            // loaded. During loading, widgets that finish early leave the alert
                            // box busy.
                            if ((System.Windows.Application.Current.MainWindow as MainWindow).IsReportLoaded && !isRemainWidgetRendering)
                            {
                                (System.Windows.Application.Current.MainWindow as MainWindow).AlertBox.IsBusy = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLog.WriteExceptionLog(ex);
                            if ((System.Windows.Application.Current.MainWindow as MainWindow).AlertBox != null)
                            {
                                (System.Windows.Application.Current.MainWindow as MainWindow).AlertBox.IsBusy = false;
                            }
                        }
                    }
                }));

        /// <summary>
        /// The _ show widget info property
        /// </summary>
        public static readonly DependencyProperty ShowWidgetInfoProperty = DependencyProperty.Register(
            "ShowWidgetInfo",
            typeof(bool),
            typeof(DashboardDataControl), new PropertyMetadata(
                false, (dependencyObject, dependencyPropertyChangedEventArgs) =>
                {
                    DashboardDataControl control = dependencyObject as DashboardDataControl;
                    DashboardDesigner dashboardDesigner = (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner;
                    // Visibility changes only when the no-data layout exists. Before the template
                    // is applied the value is just stored, and OnApplyTemplate shows the layout
                    // later.
                    if (control != null && control.WidgetNoDataLayout != null && dashboardDesigner != null)
                    {
                        control.WidgetNoDataLayout.Visibility = ((bool)dependencyPropertyChangedEventArgs.NewValue) ? Visibility.Visible : Visibility.Collapsed;
                    }
                }));
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DashboardDataControl class.
        /// </summary>
        public DashboardDataControl()
        {
            // Field initializers run before this body, so _mainWindow is already read from
            // Application.Current.MainWindow. That window must be a MainWindow for the ViewModel
            // access to succeed. Reset rebuilds the same two link objects.
            this.DashboardLinks = new DashboardLink();
            this.DashboardLinkContent = new DashboardLinking(_mainWindow.ViewModel);
            // Points WPF at the DashboardDataControl style, whose template supplies the parts that
            // OnApplyTemplate looks up by name.
            this.DefaultStyleKey = typeof(DashboardDataControl);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets ControlType
        /// </summary>
        public string ControlType { get; set; }

        /// <summary>
        /// Gets or sets CustomWidgetKey
        /// </summary>
        public Guid CustomWidgetKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether isWidgetRendering
        /// </summary>
        public bool isWidgetRendering
        {
            get
            {
                return _isWidgetRendering;
            }

            set
            {
                // The flag is stored before the scan, so the loop below already sees this
                // control's new value. Setting it to false on the last rendering widget is what
                // releases the main busy indicator.
                _isWidgetRendering = value;

                // for busy indicator depends on the property isWidgetRendering
                if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is MainWindow && (System.Windows.Application.Current.MainWindow as MainWindow).AlertBox != null && (System.Windows.Application.Current.MainWindow as MainWindow).AlertBox.IsBusy && (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner != null && (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport != null && (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.AddedControls != null && (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.AddedControls.Count > 0 && (System.Windows.Application.Current.MainWindow as MainWindow).IsReportLoaded)
                {
                    // The scan runs only when the alert box is already busy, the report is loaded
                    // and it has at least one added control. Otherwise only the flag changes.
                    // Example: with widgets A and B both rendering, setting A to false still finds
                    // B, so busy stays. Setting B to false then finds none and clears it.
                    bool isRemainWidgetRendering = false;
                    foreach (FrameworkElement tempDashboardControl in (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.AddedControls.Values)
                    {
                        DashboardDataControl dashboardDataControl = tempDashboardControl as DashboardDataControl;

                        // Checking whether the widget is in filter area and rendering.
                        if (dashboardDataControl != null && dashboardDataControl.IsInFilterArea == false
                            && dashboardDataControl.LoadingIndicator != null
                            && dashboardDataControl.isWidgetRendering)
                        {
                            isRemainWidgetRendering = true;
                            break;
                        }
                    }

                    // Setting the flag to true does not clear busy when this control has a loading
                    // indicator and sits outside the filter area, because the loop then finds this
                    // control itself.
                    if (!isRemainWidgetRendering)
                    {
                        (System.Windows.Application.Current.MainWindow as MainWindow).AlertBox.IsBusy = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Html File Path of this widget
        /// </summary>
        internal string HtmlFilePath { get; set; }

        /// <summary>
        /// Gets or sets the webbrowser
        /// </summary>
        internal ChromiumWebBrowser WebBrowser
        {
            get
            {
                return _webBrowser;
            }

            set
            {
                _webBrowser = value;
            }
        }

        /// <summary>
        /// Gets or sets the LoadingIndicator
        /// </summary>
        internal LoadingIndicator LoadingIndicator { get; set; }

        /// <summary>
        /// Gets or sets the Loading Indicator Panel Layout
        /// </summary>
        internal Grid LoadingIndicatorLayout { get; set; }

        /// <summary>
        /// Gets or sets the WidgetNoDataLayout
        /// </summary>
        internal Grid WidgetNoDataLayout { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is reload while dashboard load.
        /// </summary>
        internal bool IsReloadWhileDashboardLoad { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the control is in control design
        /// </summary>
        public bool IsInControlDesign { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is widgtet loaded.
        /// </summary>
        public bool IsWidgetLoaded
        {
            get
            {
                return isWidgetLoaded;
            }

            set
            {
                isWidgetLoaded = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsSharedWidget.
        /// </summary>
        public bool IsSharedWidget
        {
            get
            {
                return isSharedWidget;
            }

            set
            {
                isSharedWidget = value;
            }
        }

        /// <summary>
        /// Gets or sets Command
        /// </summary>
        public DashboardCommandManagerInformation Command { get; set; }

        /// <summary>
        /// Gets or sets the Data Engine Base
        /// </summary>
        public RelationalEngine DataEngine
        {
            get
            {
                // DataEngine has no change callback, so assigning an engine subscribes to nothing.
                // Active-column changes reach this control through CurrentDashboardReport instead.
                return (RelationalEngine)GetValue(DataEngineProperty);
            }

            set
            {
                SetValue(DataEngineProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the CurrentDashboardReport
        /// </summary>
        public DashboardReport CurrentDashboardReport
        {
            get
            {
                return (DashboardReport)GetValue(CurrentDashboardReportProperty);
            }

            set
            {
                // Assigning a report runs the CurrentDashboardReport callback, which wires
                // DataEngineActiveColumnsChanged to that report's ActiveColumnsChanged event.
                SetValue(CurrentDashboardReportProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is master filter.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is master filter; otherwise, <c>false</c>.
        /// </value>
        public bool IsMasterFilter
        {
            get
            {
                return (bool)GetValue(IsMasterFilterProperty);
            }

            set
            {
                // Assigning a different value runs the IsMasterFilter callback: undo recording,
                // OnIsMasterChanged and the designer notification. Assigning the current value
                // does nothing.
                SetValue(IsMasterFilterProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets theme of control
        /// </summary>
        /// <value>
        /// The theme.
        /// </value>
        public ControlTheme Theme
        {
            get
            {
                return (ControlTheme)GetValue(ThemeProperty);
            }

            set
            {
                // The Theme callback is empty, so changing Theme alone neither calls
                // OnThemeChanged nor marks the control dirty.
                SetValue(ThemeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Control is in rendering state
        /// </summary>
        public bool IsControlRendering
        {
            // A plain field, not a dependency property. While true, OnFrameLoadEnded leaves the
            // loading state on, so it is cleared by the resize timer, a load error or other code.
            get { return isControlRendering; }
            set { isControlRendering = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show loading indicator].
        /// </summary>
        public bool ShowLoadingIndicator
        {
            get
            {
                return (bool)GetValue(ShowLoadingIndicatorProperty);
            }

            set
            {
                // Each real change runs the callback that toggles the indicator layout and may
                // release the main window's busy indicator.
                SetValue(ShowLoadingIndicatorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show widget info].
        /// </summary>
        public bool ShowWidgetInfo
        {
            get
            {
                return (bool)GetValue(ShowWidgetInfoProperty);
            }

            set
            {
                // Runs the ShowWidgetInfo callback, which shows or collapses the no-data layout
                // once the template exists.
                this.SetValue(ShowWidgetInfoProperty, value);
            }
        }
        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Data engine Active columns changed as a event.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="args">event argument.</param>
        public virtual void DataEngineActiveColumnsChanged(
          object sender,
          EngineChangedEventArgs args)
        {
            // Any change to the report's active columns puts the widget back into the rendering
            // state with the indicator shown. Both stay on until a frame load end, the resize
            // timer or a load error clears them.
            isWidgetRendering = true;
            ShowLoadingIndicator = true;
            // Only events that carry added schema info mark the widget dirty. Other active-column
            // changes re-render without touching IsDirty.
            if (args.AddedSchemaInfo != null)
            {
                IsDirty = true;
            }
        }

        /// <summary>
        /// Occurs when [on is master changed].
        /// </summary>
        /// <param name="changedValue">if set to <c>true</c> [changed value].</param>
        public virtual void OnIsMasterChanged(bool changedValue)
        {
            // Marks the control dirty, then passes it to the static
            // DashboardReport.IsMasterFilterChanged. Overrides that do not call the base skip both
            // steps.
            IsDirty = true;
            DashboardReport.IsMasterFilterChanged(this);
        }

        /// <summary>
        /// Called when [ignore master changed].
        /// </summary>
        /// <param name="changedValue">if set to <c>true</c> [changed value].</param>
        public virtual void OnIgnoreMasterChanged(bool changedValue)
        {
            // The base behaviour only flags the control dirty; derived widgets add any further
            // reaction in their overrides.
            IsDirty = true;
        }

        /// <summary>
        /// Called when [theme changed].
        /// </summary>
        /// <param name="theme">The theme.</param>
        public virtual void OnThemeChanged(ControlTheme theme)
        {
            IsDirty = true;
        }

        #endregion

        #region Protected Methods
        
        /// <summary>
        /// Browser events can be raised away from the UI thread. The dependency property writes are
        /// therefore queued on the application dispatcher rather than made directly.
        /// </summary>
        protected virtual void OnFrameLoadEnded(FrameLoadEndEventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // When IsControlRendering is set, a finished page load alone does not end the
                // loading state for this widget.
                if (!this.IsControlRendering)
                {
                    this.isWidgetRendering = false;
                    this.ShowLoadingIndicator = false;
                }
            }));
        }

        /// <summary>
        /// Called when [console message changed].
        /// </summary>
        /// <param name="e">The Console Message Event Args.</param>
        protected virtual void OnConsoleMessageChanged(ConsoleMessageEventArgs e)
        {
            // A console line containing the rendered marker raises Rendered. Lines containing the
            // resize marker instead start the delayed clear below, and all other messages are
            // ignored.
            if (e.Message.Length > 11 && e.Message.Contains("#ControlRendered#"))
            {
                if (Rendered != null)
                {
                    Rendered(this, new RoutedEventArgs());
                    // Clearing the event after raising it makes every subscription one-shot. A
                    // handler added for one render is dropped and must be added again to hear the
                    // next one.
                    Rendered = null;
                }
            }
            else if (e.Message.Contains("#controlResized"))
            {
                //It is used to sent a callback data after the webbrowser _invalidated_
                if (this._errorTimer != null)
                {
                    // Disposing the previous timer before creating a new one means only the latest
                    // resize message counts. Example: resize messages at 0 ms and 600 ms clear the
                    // indicator at about 1600 ms, not 1000 ms.
                    this._errorTimer.Dispose();
                }

                this._errorTimer = new System.Timers.Timer(1000);
                // With AutoReset off the timer fires once and is not restarted until the next
                // resize message.
                this._errorTimer.AutoReset = false;
                this._errorTimer.Elapsed += (s, eventArgs) =>
                {
                    // System.Timers.Timer raises Elapsed on a thread-pool thread, so the property
                    // writes are dispatched to the UI thread.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(
                  () =>
                  {
                      isWidgetRendering = false;
                      ShowLoadingIndicator = false;
                  }));
                };
                this._errorTimer.Start();
            }
        }

        /// <summary>
        /// Called when [apply template].
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Part names must match the control's style. Any missing part yields null, and the
            // behaviour tied to it is skipped by the null checks that follow.
            WebBrowser = GetTemplateChild("Part_WebBrowser") as ChromiumWebBrowser;
            LoadingIndicatorLayout = GetTemplateChild("LoadingIndicatorLayout") as Grid;
            LoadingIndicator = GetTemplateChild("Part_LoadingIndicator") as LoadingIndicator;
            WidgetNoDataLayout = GetTemplateChild("WidgetNoDataLayout") as Grid;
            if (WebBrowser != null)
            {
                WebBrowser.Focusable = false;
                // GenerateControlString is virtual and returns an empty string in this class.
                // Derived widgets supply the address, which is kept in HtmlFilePath so Refresh and
                // the browser use the same value.
                HtmlFilePath = GenerateControlString();
                WebBrowser.Address = HtmlFilePath;
                // Mouse-down events on the browser are marked handled, so they do not bubble to
                // the controls around it.
                WebBrowser.MouseDown += this.WebBrowserMouseDown;
                // These three subscriptions are removed again in Dispose. Any handler added here
                // needs a matching removal there.
                WebBrowser.FrameLoadEnd += new EventHandler<FrameLoadEndEventArgs>(WebBrowser_FrameLoadEnd);
                WebBrowser.LoadError += new EventHandler<LoadErrorEventArgs>(WebBrowser_LoadError);
                WebBrowser.ConsoleMessage += new EventHandler<ConsoleMessageEventArgs>(WebBrowser_ConsoleMessage);
            }

            // A true value set before templating never reached the layout, because the callback
            // found no layout and assigning true again would not fire it. So the layout is made
            // visible directly here.
            if (ShowLoadingIndicator && LoadingIndicatorLayout != null)
            {
                LoadingIndicatorLayout.Visibility = Visibility.Visible;
            }
            else
            {
                // Otherwise the widget enters the rendering state, and the false-to-true change
                // now runs the callback with the parts present. Every template application
                // therefore starts with the loading indicator on.
                this.isWidgetRendering = true;
                this.ShowLoadingIndicator = true;
            }

            if (ShowWidgetInfo)
            {
                // A ShowWidgetInfo value set before the template existed is applied here for the
                // same reason.
                WidgetNoDataLayout.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region Private Methods

        private void WebBrowser_ConsoleMessage(object sender, CefSharp.ConsoleMessageEventArgs e)
        {
            // Forwards to the virtual method so derived widgets can react to console messages from
            // the page.
            OnConsoleMessageChanged(e);
        }

        private void WebBrowser_LoadError(object sender, CefSharp.LoadErrorEventArgs e)
        {
            // Queued on the dispatcher because the handler touches the browser and dependency
            // properties from a browser event.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (WebBrowser != null)
                {
                    // The browser address is set back to the URL that failed to load.
                    WebBrowser.Address = e.FailedUrl;
                }

                // The loading state is cleared only when the error carries text. An error with
                // empty text leaves the indicator on.
                if (!string.IsNullOrEmpty(e.ErrorText))
                {
                    this.isWidgetRendering = false;
                    this.ShowLoadingIndicator = false;
                }
            }), null);
        }

        private void WebBrowser_FrameLoadEnd(object sender, CefSharp.FrameLoadEndEventArgs url)
        {
            // Only frame loads that report HTTP status code 0 end the loading state here. A load
            // reporting 200 or any other code is ignored by this handler.
            if (url.HttpStatusCode == 0)
            {
                OnFrameLoadEnded(url);
            }
        }

        /// <summary>
        /// Marks mouse down on the web browser as handled.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The mouse button event args.</param>
        private void WebBrowserMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Handling the event stops mouse-down inside the widget's page from reaching parent
            // elements such as the designer surface.
            e.Handled = true;
        }

        /// <summary>
        /// Get custom date format from display format.
        /// </summary>
        /// <param name="mode">custom date mode.</param>
        /// <param name="format">custom date display format.</param>
        /// <returns>return string value regarding display format.</returns>
        public static string GetCustomDateFormat(CustomDateTimeDisplayMode mode, CustomDateTimeDisplayFormat format)
        {
            // A null format yields an empty string for every mode.
            if (format != null)
            {
                // Each mode inspects only its own display-format property. Any combination not
                // matched below falls through to break and returns an empty string.
                switch (mode)
                {
                    case CustomDateTimeDisplayMode.Year:

                        // The prefix variants return the same pattern as their plain forms. The
                        // prefix text is not part of the returned pattern.
                        if (format.YearDisplayFormats == YearCustomDisplayFormat.YearOnly || format.YearDisplayFormats == YearCustomDisplayFormat.YearOnlyWithCustomPrefix)
                        {
                            return "yyyy";
                        }
                        else if (format.YearDisplayFormats == YearCustomDisplayFormat.ShortYear)
                        {
                            return "yy";
                        }
                        else if (format.YearDisplayFormats == YearCustomDisplayFormat.CustomDisplayFormat)
                        {
                            // A custom display format returns the user's pattern string as it is
                            // stored on the format object.
                            return format.CustomizeDisplayFormat;
                        }

                        break;

                    case CustomDateTimeDisplayMode.Month:
                        if (format.MonthDisplayFormats == MonthCustomDisplayFormat.FullMonthName || format.MonthDisplayFormats == MonthCustomDisplayFormat.FullMonthNameWithCustomPrefix)
                        {
                            return "MMMM";
                        }
                        else if (format.MonthDisplayFormats == MonthCustomDisplayFormat.ShortMonthName)
                        {
                            return "MMM";
                        }
                        else if (format.MonthDisplayFormats == MonthCustomDisplayFormat.MonthNumber || format.MonthDisplayFormats == MonthCustomDisplayFormat.MonthNumberWithCustomPrefix)
                        {
                            return "MM";
                        }
                        else if (format.MonthDisplayFormats == MonthCustomDisplayFormat.CustomDisplayFormat)
                        {
                            return format.CustomizeDisplayFormat;
                        }

                        break;

                    case CustomDateTimeDisplayMode.Hour:
                        if (format.HourDisplayFormats == HourCustomDisplayFormat.TwentyFourHourFormat || format.HourDisplayFormats == HourCustomDisplayFormat.TwentyFourHourFormatwithPrefix)
                        {
                            return "HH";
                        }
                        else if (format.HourDisplayFormats == HourCustomDisplayFormat.TwelveHourFormat)
                        {
                            // Twelve-hour hours with an AM/PM designator. For example, 14:00
                            // formats as "02 PM" in the invariant culture.
                            return "hh tt";
                        }
                        else if (format.HourDisplayFormats == HourCustomDisplayFormat.CustomDisplayFormat)
                        {
                            return format.CustomizeDisplayFormat;
                        }

                        break;

                    case CustomDateTimeDisplayMode.DayOfWeek:
                        if (format.DayOfWeekDisplayFormats == DayOfWeekCustomDisplayFormat.FullDayName || format.DayOfWeekDisplayFormats == DayOfWeekCustomDisplayFormat.FullDayNameWithCustomPrefix)
                        {
                            return "dddd";
                        }
                        else if (format.DayOfWeekDisplayFormats == DayOfWeekCustomDisplayFormat.ShortDayName)
                        {
                            return "ddd";
                        }
                        else if (format.DayOfWeekDisplayFormats == DayOfWeekCustomDisplayFormat.DayNumberOfMonth)
                        {
                            // Under the day-of-week mode, the day-number option returns the
                            // two-digit day of the month.
                            return "dd";
                        }
                        else if (format.DayOfWeekDisplayFormats == DayOfWeekCustomDisplayFormat.CustomDisplayFormat)
                        {
                            return format.CustomizeDisplayFormat;
                        }

                        break;

                    case CustomDateTimeDisplayMode.Date:
                        // The Date, DateHour, MonthYear and FromAndTo modes only produce a pattern
                        // for their custom display format. Every other option in those modes
                        // returns an empty string.
                        if (format.DateTimeDisplayFormats == DateTimeCustomDisplayFormat.CustomDisplayFormat)
                        {
                            return format.CustomizeDisplayFormat;
                        }

                        break;

                    case CustomDateTimeDisplayMode.DateHour:
                        if (format.DateHourDisplayFormats == DateHourCustomDisplayFormat.CustomDisplayFormat)
                        {
                            return format.CustomizeDisplayFormat;
                        }

                        break;

                    case CustomDateTimeDisplayMode.MonthYear:
                        if (format.MonthYearDisplayFormats == MonthYearCustomDisplayFormat.CustomDisplayFormat)
                        {
                            return format.CustomizeDisplayFormat;
                        }

                        break;
                    case CustomDateTimeDisplayMode.FromAndTo:
                        // FromAndTo reads DateDisplayFormats, not a property named after its own
                        // mode.
                        if (format.DateDisplayFormats == DateCustomDisplayFormat.CustomDisplayFormat)
                        {
                            return format.CustomizeDisplayFormat;
                        }

                        break;
                }
            }

            // Reached when format is null, the mode is not listed, or no branch in its case
            // matched.
            return string.Empty;
        }

        /// <summary>
        /// Add to undo stack.
        /// </summary>
        /// <param name="dashboardItem">dashboard item.</param>
        /// <param name="property">property name.</param>
        /// <param name="oldValue">old value.</param>
        /// <param name="newValue">new value.</param>
        public void AddToUndoStack(IDashboardDataItem dashboardItem, string property, object oldValue, object newValue)
        {
            // Command is replaced with a fresh instance on every call, before the early return.
            // Even a change that is not recorded resets it.
            Command = new DashboardCommandManagerInformation();
            DashboardDataControl dashboardDataControl = dashboardItem as DashboardDataControl;
            // For data controls, a change is recorded only while IsInControlDesign or IsReset is
            // true. Items that are not DashboardDataControl skip this check.
            if (dashboardDataControl != null && !dashboardDataControl.IsInControlDesign && !dashboardDataControl.IsReset)
            {
                return;
            }

            // Nothing is recorded while an undo, redo or another command is running, so replaying
            // a change does not push it onto the stack again.
            if (!DashboardCommandManagerInformation.IsInUndo() && !DashboardCommandManagerInformation.IsInRedo() && !DashboardCommandManagerInformation.IsInProgress())
            {
                // Values are compared by their ToString forms, with null treated as an empty
                // string. Old 5 and new "5" count as equal, as do old null and new "", and nothing
                // is pushed.
                if (!((oldValue != null ? oldValue.ToString() : "") == (newValue != null ? newValue.ToString() : "")))
                {
                    // The command is installed through the static SetCommand and then pushed
                    // through the item's own Command. For this control, that is the instance
                    // created at the top of the method.
                    DashboardCommandManagerInformation.SetCommand(new DashboardItemPropertyChangedCommand(dashboardItem, oldValue, newValue, property));
                    dashboardItem.Command.Push();
                    // Parameters go into the shared logger dictionary only when debug logging is
                    // on, and are written out by the LogEvent call that follows.
                    if (EventLogger.EventLog.IsDebugEnabled)
                    {
                        if (dashboardItem != null)
                        {
                            EventLogger.ParameterDictionary.Add("Dashboard Item", dashboardItem.ToString());
                        }

                        EventLogger.ParameterDictionary.Add("Old Value", (oldValue == null) ? string.Empty : oldValue.ToString());
                        EventLogger.ParameterDictionary.Add("New Value", (newValue == null) ? string.Empty : newValue.ToString());
                        EventLogger.ParameterDictionary.Add("Property Name", property);
                        EventLogger.LogEvent("Widget property has been changed", EventLogger.Module.WidgetProperty);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh()
        {
            // The address is regenerated first, so overrides of GenerateControlString reflect the
            // widget's current settings before anything is reloaded.
            this.HtmlFilePath = GenerateControlString();
            if (WebBrowser != null)
            {
                // The loading state is switched on before navigation, so the load-end, error or
                // resize handlers have a state to clear.
                this.isWidgetRendering = true;
                this.ShowLoadingIndicator = true;
                this.WebBrowser.Address = this.HtmlFilePath;
                // Reload is called after setting Address, so the page is fetched again even when
                // the generated address equals the previous one.
                this.WebBrowser.Reload();
            }
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // Replaces the link objects the same way the constructor does and clears IsLinked.
            // Other properties are left unchanged.
            this.DashboardLinks = new DashboardLink();
            this.IsLinked = false;
            this.DashboardLinkContent = new DashboardLinking(_mainWindow.ViewModel);
        }

        /// <summary>
        /// Generates the control string.
        /// </summary>
        /// <returns>The html string</returns>
        public virtual string GenerateControlString()
        {
            // With no override, the browser receives an empty address.
            return string.Empty;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources for the current instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
        public override void Dispose()
        {
            // All cleanup happens in Dispose(true). SuppressFinalize follows because the managed
            // cleanup has already run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            // The method is private, so it is only reached from the public Dispose with true.
            if (disposing)
            {
                if (WebBrowser != null)
                {
                    // Removing with new delegate instances works because delegates compare by
                    // target and method. These match the handlers added in OnApplyTemplate.
                    WebBrowser.FrameLoadEnd -= new EventHandler<FrameLoadEndEventArgs>(WebBrowser_FrameLoadEnd);
                    WebBrowser.LoadError -= new EventHandler<LoadErrorEventArgs>(WebBrowser_LoadError);
                    WebBrowser.ConsoleMessage -= new EventHandler<ConsoleMessageEventArgs>(WebBrowser_ConsoleMessage);


                    // Routed handlers for keyboard focus, loaded and unloaded events are stripped
                    // from the browser through EventHelper before it is disposed.
                    EventHelper.RemoveRoutedEventHandlers(WebBrowser, UIElement.GotKeyboardFocusEvent);
                    EventHelper.RemoveRoutedEventHandlers(WebBrowser, UIElement.LostKeyboardFocusEvent);
                    EventHelper.RemoveRoutedEventHandlers(WebBrowser, FrameworkElement.LoadedEvent);
                    EventHelper.RemoveRoutedEventHandlers(WebBrowser, FrameworkElement.UnloadedEvent);
                    
                    // Handlers on the tooltip's Closed event are removed before the tooltip
                    // reference is dropped.
                    EventHelper.RemoveRoutedEventHandlers(WebBrowser.ToolTip as UIElement, System.Windows.Controls.ToolTip.ClosedEvent);

                    WebBrowser.ToolTip = null;
                    // If the browser's content is an Image, its source is frozen when freezable
                    // and then detached. The local reference is cleared in the finally block
                    // either way.
                    if (WebBrowser.Content is System.Windows.Controls.Image)
                    {
                        System.Windows.Controls.Image image = WebBrowser.Content as System.Windows.Controls.Image;
                        try
                        {
                            if (image.Source != null && image.Source.CanFreeze)
                            {
                                image.Source.Freeze();
                                image.Source = null;
                            }
                        }
                        finally
                        {
                            image = null;
                        }                        
                    }

                    // The content, title and cleanup element are cleared before the browser is
                    // disposed.
                    LoadingIndicator = null;
                    WebBrowser.Content = null;
                    WebBrowser.Title = string.Empty;
                    WebBrowser.CleanupElement = null;
                    WebBrowser.Dispose();                    
                    // The browser's bindings are cleared after disposal. Dropping the reference
                    // makes later calls such as Refresh skip the browser.
                    BindingOperations.ClearAllBindings(WebBrowser);
                    WebBrowser = null;
                }

                if (CurrentDashboardReport != null)
                {
                    // Finds the report whose name equals the invariant string form of Tag and
                    // removes it from the dashboard's report collection. Example: a Tag of 7 looks
                    // for a report named "7".
                    RelationalReport tempReport = this.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(this.Tag, CultureInfo.InvariantCulture));
                    if (tempReport != null)
                    {
                        this.CurrentDashboardReport.Reports.Remove(tempReport);
                    }

                    // Unregister the event handler
                    this.CurrentDashboardReport.ActiveColumnsChanged -= new EventHandler<EngineChangedEventArgs>(this.DataEngineActiveColumnsChanged);
                    // Setting the report to null runs its callback, but with a null new value no
                    // handler is reattached.
                    this.CurrentDashboardReport = null;

                    // Stops any pending resize timer, so its elapsed handler does not touch a
                    // control that is being disposed.
                    if (_errorTimer != null)
                    {
                        _errorTimer.Dispose();
                    }
                }

                // The base class is disposed last, after this control's browser and report links
                // are released.
                base.Dispose();
            }
        }

        /// <summary>
        /// Clears the Filter Sync Report.
        /// </summary>
        public virtual void ClearFilter()
        {
            // In this class, clearing the filter is a full refresh that regenerates the address
            // and reloads the browser.
            Refresh();
        }

        /// <summary>
        /// Clone of the DataControl.
        /// </summary>
        /// <returns>returns Idashboard item.</returns>
        public override IDashboardItem Clone()
        {
            // The clone shares the DataEngine and report references rather than copying them.
            // Setting CurrentDashboardReport in the initializer subscribes the clone to the
            // report, and IsMasterFilter is assigned after the report so its callback can notify
            // the designer. Browser state and links are not copied; the constructor creates new
            // links.
            return new DashboardDataControl()
            {
                DataEngine = this.DataEngine,
                CurrentDashboardReport = this.CurrentDashboardReport,
                IsMasterFilter = this.IsMasterFilter,
                IgnoreMasterFilter = this.IgnoreMasterFilter,
                ControlType = this.ControlType,
                DisplayName = this.DisplayName
            };
        }

        /// <summary>
        /// Reset the properties of DataControl.
        /// </summary>
        public override void ResetProperties()
        {
            // If IsMasterFilter was false, this change runs its callback, including the undo
            // check, OnIsMasterChanged and the designer notification.
            this.IsMasterFilter = true;
            this.IgnoreMasterFilter = false;
        }

        /// <summary>
        /// Gets the filter information
        /// </summary>
        /// <param name="selectedItems">selected filter items</param>
        /// <param name="report">base report</param>
        /// <returns>filter value information</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public List<SelectedFilterValue> GetFilterInfo(List<ItemSelection> selectedItems, RelationalReport report)
        {
            List<SelectedFilterValue> filterValueList = new List<SelectedFilterValue>();
            // Candidate columns come from rows, then columns, calculations and KPIs, in that
            // order. When a name appears in more than one group, the first match wins.
            var schemaCollection = report.RowElements.Concat(report.ColumnElements).Concat(report.Calculations).Concat(report.KpiElements).ToList();
            filterValueList = new List<SelectedFilterValue>();
            foreach (var item in selectedItems)
            {
                // Selections without a column name are skipped.
                if (item.ColumnName != null)
                {
                    // Names are compared in upper invariant form, so a selection for "orderdate"
                    // matches a schema column named "OrderDate".
                    SchemaInfo referenceColumn = schemaCollection.Where(i => i.UniqueColumnName.ToUpperInvariant() == item.ColumnName.ToUpperInvariant()).Select(j => j).FirstOrDefault();
                    // Selections with no values or no matching column produce no entry. The result
                    // can be shorter than the input, and an empty input yields an empty list.
                    if (item.SelectedItems.Count > 0 && referenceColumn != null)
                    {
                        // A null selection name is stored as an empty string.
                        SelectedFilterValue filterValue = new SelectedFilterValue()
                        {
                            UniqueColumnName = referenceColumn.UniqueColumnName,
                            ReportName = report.ReportName,
                            PointIndex = item.PointIndex,
                            SeriesIndex = item.SeriesIndex,
                            Name = item.Name ?? string.Empty
                        };
                        // All three filter infos are created for every entry, but only one is
                        // filled below, chosen by the column's type.
                        filterValue.DateFilterInfo = new DateFilter();
                        filterValue.MeasureFilterInfo = new MeasureFilters();
                        filterValue.DimensionFilterInfo = new DimensionFilter();
                        // The data type string is checked first, so a DateTime column goes to the
                        // date filter whatever its field types are.
                        if (referenceColumn.DataType == "DateTime")
                        {
                            filterValue.DateFilterInfo.DateFilterList.AddRange(item.SelectedItems);
                            // IsStdDateTime is true only for the standard date-time and standard
                            // date formats.
                            filterValue.IsStdDateTime = (referenceColumn.DateTimeFormat == DateTimeFormat.STD_DATE_TIME || referenceColumn.DateTimeFormat == DateTimeFormat.STD_DATE);
                            // FilterType must name a FilterColumnAction member. Enum.Parse is
                            // case-sensitive here and throws ArgumentException for any other text.
                            filterValue.DateFilterInfo.Action = (FilterColumnAction)Enum.Parse(typeof(FilterColumnAction), item.FilterType);
                            filterValue.DateFilterInfo.DateFormat = referenceColumn.DateTimeFormat;
                        }
                        else if ((referenceColumn.ColumnType == FieldType.Measure && referenceColumn.CustomColumnType == FieldType.Measure) | (referenceColumn.CustomColumnType == FieldType.Default))
                        {
                            // This branch covers columns that are measures in both ColumnType and
                            // CustomColumnType, or whose CustomColumnType is Default.
                            filterValue.MeasureFilterInfo.Values.AddRange(new List<double>());
                            for (int j = 0; j < item.SelectedItems.Count; j++)
                            {
                                // Each value is converted with the invariant culture, so "12.5"
                                // becomes 12.5. Text that is not a number throws FormatException.
                                filterValue.MeasureFilterInfo.Values.Add(Convert.ToDouble(item.SelectedItems[j], CultureInfo.InvariantCulture));
                            }

                            // Measure selections are always matched as equality conditions.
                            filterValue.MeasureFilterInfo.Conditions = NumberFilterOption.Equals;
                        }
                        else
                        {
                            // All remaining columns become text filters, and FilterType must name
                            // a TextFilterOption member or Enum.Parse throws.
                            filterValue.DimensionFilterInfo.Text.AddRange(item.SelectedItems);
                            filterValue.DimensionFilterInfo.Conditions = (TextFilterOption)Enum.Parse(typeof(TextFilterOption), item.FilterType);
                        }

                        filterValueList.Add(filterValue);
                    }
                }
            }

            return filterValueList;
        }

        /// <summary>
        /// Apply date format to selected items.
        /// </summary>
        /// <param name="selectedValues">filter items.</param>
        /// <param name="format">Date format.</param>
        /// <returns>return filter items apply by date format.</returns>
        public static List<string> ApplyDateFormat(List<string> selectedValues, DateTimeFormat format)
        {
            DateTime tempDate = DateTime.MaxValue;
            List<string> selectedFilterValueList = new List<string>();
            // Each input value produces exactly one output value, in the same order.
            foreach (var item in selectedValues)
            {
                switch (format)
                {
                    case DateTimeFormat.DayMonth:
                        // ParseExact requires this exact pattern with milliseconds. Any other
                        // shape throws FormatException for every format that parses.
                        tempDate = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                        selectedFilterValueList.Add(tempDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
                        break;

                    case DateTimeFormat.MonthDay:
                        tempDate = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                        selectedFilterValueList.Add(tempDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
                        break;

                    case DateTimeFormat.MonthYear:
                        tempDate = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                        // Produces the abbreviated month name and four-digit year, using invariant
                        // culture month names.
                        selectedFilterValueList.Add(tempDate.ToString("MMM yyyy", CultureInfo.InvariantCulture));
                        break;

                    case DateTimeFormat.Month:
                        tempDate = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                        selectedFilterValueList.Add(tempDate.ToString("MMM", CultureInfo.InvariantCulture));
                        break;

                    case DateTimeFormat.WeekDay:
                        tempDate = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                        // Produces the full weekday name from the invariant culture.
                        selectedFilterValueList.Add(tempDate.ToString("dddd", CultureInfo.InvariantCulture));
                        break;

                    case DateTimeFormat.DayHour:
                        tempDate = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                        // Produces day, month and year followed by the 24-hour hour.
                        selectedFilterValueList.Add(tempDate.ToString("dd/MM/yyyy HH", CultureInfo.InvariantCulture));
                        break;

                    case DateTimeFormat.Year:
                        tempDate = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                        selectedFilterValueList.Add(tempDate.ToString("yyyy", CultureInfo.InvariantCulture));
                        break;

                    default:
                        // Formats without a case here, such as Hour or the standard formats, pass
                        // the value through unparsed and unchanged.
                        selectedFilterValueList.Add(item);
                        break;
                }
            }

            return selectedFilterValueList;
        }

        /// <summary>
        /// Gets the date format from the schema
        /// </summary>
        /// <param name="schema">base schema</param>
        /// <param name="isDisplay">whether it is for display</param>
        /// <returns>returns a value that rendered in report header textbox.</returns>
        public static string GetDateFormat(SchemaInfo schema, bool isDisplay)
        {
            // The custom pattern is used only when a custom date is applied and the format is for
            // display. That path can still return an empty string.
            if (schema.IsCustomDateApplied && isDisplay)
            {
                return GetCustomDateFormat(schema.AdvancedDateTimeFormatSettings.ModeType, schema.AdvancedDateTimeFormatSettings.DisplayFormat);
            }
            else
            {
                switch (schema.DateTimeFormat)
                {
                    case DateTimeFormat.Year:
                        return "yyyy";

                    case DateTimeFormat.Month:
                        // Month is the only case that IsCustomDateApplied changes outside display:
                        // full month name when applied, abbreviated name otherwise.
                        return schema.IsCustomDateApplied ? "MMMM" : "MMM";

                    case DateTimeFormat.DayMonth:
                        return "dd/MM/yyyy";

                    case DateTimeFormat.MonthDay:
                        return "MM/dd/yyyy";

                    case DateTimeFormat.MonthYear:
                        return "MMM yyyy";

                    case DateTimeFormat.WeekDay:
                        return "dddd";

                    case DateTimeFormat.DayHour:
                        return "dd/MM/yyyy HH";

                    case DateTimeFormat.Hour:
                        return "HH";

                    case DateTimeFormat.STD_DATE_TIME:
                        // Uses the current culture's short date pattern, so the result varies with
                        // the user's locale. STD_DATE and unlisted formats fall to the empty
                        // default.
                        return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the datetime column.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns>Dat acolumn.</returns>
        private static DataColumn GetDatetimeColumn(SchemaInfo schema)
        {
            // Builds a DateTime-typed column named from the schema's unique column name plus a
            // fixed suffix, captioned with the schema caption.
            return new DataColumn
            {
                ColumnName =
                            schema.UniqueColumnName + "Â",
                DataType = typeof(DateTime),
                Caption = schema.Caption
            };
        }
        #endregion

        #endregion
    }
}
