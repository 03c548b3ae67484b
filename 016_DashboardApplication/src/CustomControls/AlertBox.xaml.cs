/*
 * Shows one modal or busy window in four layouts, each picked by its constructor: a busy notice
 * with a cancel button, a message box with generated buttons, an error-code notice with a help
 * link, and an exception view with a copyable trace. Every constructor calls InitializeComponent,
 * makes one layout visible, sets the owner, icon and texts, and hooks Closed and MouseDown, which
 * turns off the main window's lightbox and lets the window be dragged. The static Show overloads
 * run on the application dispatcher, build an instance, block in ShowDialog and return
 * MessageBoxResult, which ButtonClick or CloseIcon_Click set. The static IsRetry, ShowDescription
 * and IsBlending flags are shared by all instances and are read while the next dialog is being
 * built, so callers set them just before calling Show.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Localization;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Documents;
using System.Data.SQLite;
using System.Data.OleDb;
using System.Data.Odbc;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// Interaction logic for AlertBox.xaml
    /// </summary>
    public partial class AlertBox
    {
        /// <summary>
        /// Both busy texts default to the same localized AlertWaiting string. The parameterless
        /// constructor binds them to the header and body text blocks, so setting either property
        /// later updates the visible text.
        /// </summary>
        public static readonly DependencyProperty WaitingTextProperty =
            DependencyProperty.Register("WaitingText", typeof(string), typeof(AlertBox), new PropertyMetadata(ResourceWrapper.AlertWaiting));

        /// <summary>
        /// Changing IsBusy shows or closes the busy notice. True turns on the lightbox, activates
        /// the main window and calls the non-modal Show. False reverses this with Close.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(AlertBox), new PropertyMetadata(false, (obj, args) =>
            {
                AlertBox alertBox = obj as AlertBox;
                if (alertBox != null)
                {
                    // A WPF window cannot be shown again after it has been closed, so each busy
                    // period needs a new AlertBox rather than toggling IsBusy back to true on the
                    // same instance.
                    if ((bool)args.NewValue == true)
                    {
                        (Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = true;
                        (Application.Current.MainWindow as MainWindow).Activate();
                        alertBox.Show();
                    }
                    else
                    {
                        (Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = false;
                        (Application.Current.MainWindow as MainWindow).Activate();
                        alertBox.Close();
                    }
                }
            }));

        public static readonly DependencyProperty WaitingHeaderTextProperty =
DependencyProperty.Register("WaitingHeaderText", typeof(string), typeof(AlertBox), new PropertyMetadata(ResourceWrapper.AlertWaiting));

        /// <summary>
        /// The flag is static and CreateOkButton clears it, so it affects only the next OK button
        /// built by any instance.
        /// </summary>
        private static bool _isRetry;

        public static bool IsRetry
        {
            get { return _isRetry; }
            set { _isRetry = value; }
        }

        /// <summary>
        /// The flag is read only by the button message-box constructor, and every ButtonClick
        /// clears it. Callers that want the details line must set it again before each Show.
        /// </summary>
        private static bool _showDescription;

        public static bool ShowDescription
        {
            get { return _showDescription; }
            set { _showDescription = value; }
        }

        /// <summary>
        /// When set, the Yes and No buttons show the join and reset captions instead. The
        /// isBlending Show overload sets it around a single dialog and clears it afterwards.
        /// </summary>
        public static bool IsBlending { get; set; }

        public string WaitingText
        {
            get { return (string)GetValue(WaitingTextProperty); }
            set { SetValue(WaitingTextProperty, value); }
        }

        public string WaitingHeaderText
        {
            get { return (string)GetValue(WaitingHeaderTextProperty); }
            set { SetValue(WaitingHeaderTextProperty, value); }
        }

        /// <summary>
        /// The button set is stored so CloseIcon_Click can map the close icon to a result. Only the
        /// two button constructors assign it. In the other layouts it keeps its default value,
        /// MessageBoxButton.OK (0), so the close icon yields OK there.
        /// </summary>
        private MessageBoxButton messageBoxButton { get; set; }

        /// <summary>
        /// Buttons are added left to right, and focus goes to the first one (OK or Yes). Only the
        /// No and Cancel buttons look at defaultResult, to decide IsDefault. The OK and Yes buttons
        /// are always IsDefault.
        /// </summary>
        private void CreateButtons(MessageBoxButton button, MessageBoxResult defaultResult)
        {
            switch (button)
            {
                case MessageBoxButton.OK:
                    var okBtn = CreateOkButton();
                    // With OK alone, OK is also the cancel button, so pressing Escape closes the
                    // dialog with the OK result.
                    okBtn.IsCancel = true;
                    ButtonsPanel.Children.Add(okBtn);
                    FocusManager.SetFocusedElement(this, okBtn);
                    break;
                case MessageBoxButton.OKCancel:
                    var okBtn1 = CreateOkButton();
                    ButtonsPanel.Children.Add(okBtn1);
                    ButtonsPanel.Children.Add(CreateCancelButton(defaultResult));
                    FocusManager.SetFocusedElement(this, okBtn1);
                    break;
                case MessageBoxButton.YesNoCancel:
                    var yesBtn1 = CreateYesButton();
                    ButtonsPanel.Children.Add(yesBtn1);
                    ButtonsPanel.Children.Add(CreateNoButton(defaultResult));
                    ButtonsPanel.Children.Add(CreateCancelButton(defaultResult));
                    FocusManager.SetFocusedElement(this, yesBtn1);
                    break;
                case MessageBoxButton.YesNo:
                    var yesBtn = CreateYesButton();
                    ButtonsPanel.Children.Add(yesBtn);
                    var noBtn = CreateNoButton(defaultResult);
                    // With YesNo there is no Cancel button, so No is made the cancel button and
                    // Escape yields No.
                    noBtn.IsCancel = true;
                    ButtonsPanel.Children.Add(noBtn);
                    FocusManager.SetFocusedElement(this, yesBtn);
                    break;
                default:
                    // Any value outside the four button sets throws here, during construction and
                    // before the window is shown.
                    throw new ArgumentOutOfRangeException("button");
            }
        }

        private Button CreateOkButton()
        {
            var button = new Button
            {
                Name = "okButton",
                IsDefault = true
            };
            // IsRetry chooses the retry caption instead of OK. The Tag below stays OK either way,
            // so a retry click still returns MessageBoxResult.OK.
            button.Content = IsRetry == true ? ResourceWrapper.RetryButton : ResourceWrapper.OkButton;
            button.Style = Resources["BlueButtonStyle"] as Style;
            button.FocusVisualStyle = Resources["CustomFocusVisualStyle"] as Style;
            button.Margin = new Thickness(0, 0, 10, 0);
            // ButtonClick reads the Tag to set the dialog's result, so each created button carries
            // its MessageBoxResult here.
            button.Tag = MessageBoxResult.OK;
            button.Height = 25;
            button.Width = 100;
            // Because IsRetry is static, clearing it here keeps the retry caption from carrying
            // over to later dialogs.
            IsRetry = false;  //we need to reset the button content
            button.Click += ButtonClick;
            return button;
        }

        private Button CreateCancelButton(MessageBoxResult defaultResult)
        {
            // Cancel is always the cancel button, so Escape returns Cancel. It is the default
            // button only when defaultResult is Cancel.
            var button = new Button
            {
                Name = "cancelButton",
                Content = ResourceWrapper.CancelButton,
                Style = Resources["GrayButtonStyle"] as Style,
                FocusVisualStyle = Resources["CustomFocusVisualStyle"] as Style,
                Margin = new Thickness(0, 0, 10, 0),
                IsDefault = (defaultResult == MessageBoxResult.Cancel),
                IsCancel = true,
                Tag = MessageBoxResult.Cancel,
                Height = 25,
                Width = 100
            };
            button.Click += ButtonClick;
            return button;
        }

        private Button CreateYesButton()
        {
            var button = new Button
            {
                Name = "yesButton",
                Margin = new Thickness(0, 0, 10, 0),
                Style = Resources["BlueButtonStyle"] as Style,
                FocusVisualStyle = Resources["CustomFocusVisualStyle"] as Style,
            };
            // IsBlending changes only the caption. The Tag below still returns
            // MessageBoxResult.Yes.
            button.Content = IsBlending == true ? ResourceWrapper.JoinTextForMessageBox : ResourceWrapper.YesButton;
            button.IsDefault = true;
            button.Tag = MessageBoxResult.Yes;
            button.Height = 25;
            button.Width = 100;
            button.Click += ButtonClick;
            return button;
        }

        private Button CreateNoButton(MessageBoxResult defaultResult)
        {
            var button = new Button { Name = "noButton" };
            // As with Yes, the blending caption does not change the result: the Tag is still
            // MessageBoxResult.No.
            button.Content = IsBlending == true ? ResourceWrapper.ResetTextForMessageBox : ResourceWrapper.NoButton;
            button.Margin = new Thickness(0, 0, 10, 0);
            button.Style = Resources["GrayButtonStyle"] as Style;
            button.FocusVisualStyle = Resources["CustomFocusVisualStyle"] as Style;
            button.IsDefault = (defaultResult == MessageBoxResult.No);
            button.Tag = MessageBoxResult.No;
            button.Height = 25;
            button.Width = 100;
            button.Click += ButtonClick;
            return button;
        }

        /// <summary>
        /// Stores the clicked button's Tag as the result before closing, so the ShowDialog caller
        /// sees it. It also clears the static ShowDescription so the next dialog omits details
        /// unless it is set again.
        /// </summary>
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button != null && button.Tag != null)
            {
                MessageBoxResult = (MessageBoxResult)button.Tag;
                ShowDescription = false;
            }
            Close();
        }

        /// <summary>
        /// Builds the busy notice. The close icon is hidden and not hooked, so the notice closes
        /// only through AbortButton, IsBusy set to false, or a direct Close. This constructor does
        /// not turn on the lightbox; the IsBusy callback does.
        /// </summary>
        public AlertBox()
        {
            InitializeComponent();
            this.Focus();
            Owner = Application.Current.MainWindow;
            MessageBoxWindow.ResizeMode = ResizeMode.NoResize;
            MessageBoxBorder.MinHeight = 180;
            WaitingLayout.Visibility = Visibility.Visible;
            AbortButton.Click += AbortButton_Click;
            // Both bindings use this window as their Source, so the text blocks follow the
            // dependency properties without a DataContext.
            WaitingTextHeaderBlock.SetBinding(TextBlock.TextProperty, new Binding("WaitingHeaderText") { Source = this });
            WaitingTextBlock.SetBinding(TextBlock.TextProperty, new Binding("WaitingText") { Source = this });
            Closed += AlertBox_Closed;
            MouseDown += AlertBox_MouseDown;
            CloseIcon.Visibility = Visibility.Hidden;
            ProcessResourceFiles();
        }

        /// <summary>
        /// Builds the busy notice with its texts: the title (the designer's own when empty), the
        /// header and the text below it. Its cancel button is <see cref="btnCancel"/>.
        /// </summary>
        public AlertBox(string title, string waitingHeaderText, string waitingText)
            : this()
        {
            // The chained this() has already applied the designer title through
            // ProcessResourceFiles, so a non-empty title here overrides it.
            if (!string.IsNullOrEmpty(title))
            {
                TitleTextBlock.Text = title;
            }
            WaitingHeaderText = waitingHeaderText;
            WaitingText = waitingText;
        }

        /// <summary>
        /// The busy notice's cancel button (the one named AbortButton in the markup): it closes the
        /// notice, and callers add what else cancelling does.
        /// </summary>
        internal Button btnCancel
        {
            get { return AbortButton; }
        }

        private void ProcessResourceFiles()
        {
            // Called last in every constructor, so the title comes from the main window's
            // ResourceHandler. The title-taking constructor replaces it afterwards when it is
            // given a title.
            TitleTextBlock.Text = (Application.Current.MainWindow as MainWindow).ResourceHandler.Title;
        }

        /// <summary>
        /// Maps the close icon to the result the button set treats as dismissal: OK for OK, No for
        /// YesNo, and Cancel for OKCancel and YesNoCancel. For example, a YesNo question closed
        /// with the icon returns No.
        /// </summary>
        private void CloseIcon_Click(object sender, RoutedEventArgs e)
        {
            if (messageBoxButton == MessageBoxButton.OK)
            {
                MessageBoxResult = MessageBoxResult.OK;
            }
            else if (messageBoxButton == MessageBoxButton.OKCancel)
            {
                MessageBoxResult = MessageBoxResult.Cancel;
            }
            else if (messageBoxButton == MessageBoxButton.YesNo)
            {
                MessageBoxResult = MessageBoxResult.No;
            }
            else if (messageBoxButton == MessageBoxButton.YesNoCancel)
            {
                MessageBoxResult = MessageBoxResult.Cancel;
            }
            Close();
        }

        private void ExceptionButtonClick(object sender, RoutedEventArgs e)
        {
            // The button's current caption serves as the toggle state: if it equals the localized
            // show caption, the trace is revealed and the caption flips. Hidden keeps the trace's
            // layout space, unlike Collapsed.
            if (ShowButton.Content.ToString() == ResourceWrapper.ShowDetailContent)
            {
                StackTraceBorder.Visibility = Visibility.Visible;
                ShowButton.Content = ResourceWrapper.HideDetailContent;
            }
            else
            {
                StackTraceBorder.Visibility = Visibility.Hidden;
                ShowButton.Content = ResourceWrapper.ShowDetailContent;
            }
        }

        private void CopyClipboardClick(object sender, RoutedEventArgs e)
        {
            // Copies the full log line built by the exception constructors, not just the short
            // message.
            Clipboard.SetText(StaceTraceText.Text);
        }

        /// <summary>
        /// Runs for every layout, whether the window closed by a button, the icon, Close or IsBusy,
        /// so the lightbox never outlives the dialog.
        /// </summary>
        void AlertBox_Closed(object sender, EventArgs e)
        {
            (Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = false;
        }

        /// <summary>
        /// Builds the button message box. Owner falls back to the main window when null. The
        /// lightbox goes on during construction, before ShowDialog, and AlertBox_Closed turns it
        /// off. messageBoxButton is stored for the close icon.
        /// </summary>
        public AlertBox(Window owner, string message, string details, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult,
                         MessageBoxOptions options)
        {
            InitializeComponent();
            this.Focus();
            MessageBoxLayout.Visibility = Visibility.Visible;
            MessageBoxWindow.ResizeMode = ResizeMode.NoResize;
            MessageBoxBorder.MinHeight = 180;
            Owner = owner ?? Application.Current.MainWindow;
            CreateButtons(button, defaultResult);
            CreateImage(icon);
            MessageText.Inlines.Add(message);
            // Details appear only when the static ShowDescription is true at this moment, on a new
            // line after the label's existing content.
            if (ShowDescription)
            {
                MessageLabelDetails.Inlines.Add("\n");
                MessageLabelDetails.Inlines.Add(details);
            }
            (Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = true;
            ApplyOptions(options);
            Closed += AlertBox_Closed;
            MouseDown += AlertBox_MouseDown;
            CloseIcon.Click += CloseIcon_Click;
            messageBoxButton = button;
            ProcessResourceFiles();
        }

        /// <summary>
        /// Builds the error-code notice, which is resizable with a smaller minimum height than the
        /// message box. Its AdditionalInfo section is toggled by AdditionalInfoButtonClick, and its
        /// own OK button closes without setting a result, which stays None.
        /// </summary>
        public AlertBox(Window owner, string code, string message, string details, Exception ex, MessageBoxImage icon)
        {
            InitializeComponent();
            this.Focus();
            AdditionalInfoLayout.Visibility = Visibility.Visible;
            Owner = owner ?? Application.Current.MainWindow;
            MessageBoxWindow.ResizeMode = ResizeMode.CanResize;
            MessageBoxBorder.MinHeight = 50;
            CreateImage(icon);
            // A non-null code becomes a hyperlink whose fragment is the lower-cased code; for
            // example, DD012 gives the fragment dd012. The inlines are cleared first so only the
            // link remains.
            if (code != null)
            {
                ErrorcodeBlock.Visibility = Visibility.Visible;
                Run str = new Run(code);
                string link = "https://help.example/dashboard-platform/dashboard-designer/troubleshooting-errors#" + code.ToLower();
                Hyperlink hyperl = new Hyperlink(str);
                hyperl.NavigateUri = new Uri(link);
                hyperl.RequestNavigate += hyperl_RequestNavigate;
                ErrorCodeText.Inlines.Clear();
                ErrorCodeText.Inlines.Add(hyperl);               
            }
            else
            {
                ErrorcodeBlock.Visibility = Visibility.Hidden;
                // A null code is replaced by an empty string so GetExceptionTitle takes its
                // empty-string case and returns the connection error title.
                code = string.Empty;
            }

            ErrorInfo.Text = GetExceptionTitle(code) ;
            ErrorInfoText.Text = message;
            // Blank or whitespace details fall back to ex.Message, so ex must be non-null whenever
            // details are blank.
            AdditionalInfoText.Text = !string.IsNullOrWhiteSpace(details) ? details : ex.Message;
            (Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = true;
            Closed += AlertBox_Closed;
            MouseDown += AlertBox_MouseDown;
            CloseIcon.Click += CloseIcon_Click;
            ProcessResourceFiles();
        }

        /// <summary>
        /// Builds the exception view. The title is looked up by the exception's full type name, so
        /// only System.IO.FileNotFoundException gets a specific title and other types get the
        /// unknown-error title. This constructor and the next do not turn on the lightbox
        /// themselves.
        /// </summary>
        public AlertBox(Window owner, Exception exception, MessageBoxImage icon)
        {
            InitializeComponent();
            this.Focus();
            Owner = owner ?? Application.Current.MainWindow;
            MessageBoxWindow.ResizeMode = ResizeMode.CanResize;
            MessageBoxBorder.MinHeight = 50;
            ExceptionBoxLayout.Visibility = Visibility.Visible;
            CreateImage(icon);
            ErrorTitle.Text = GetExceptionTitle(exception.GetType().ToString());
            ErrorMessageText.Text = MainWindow.GetExceptionMessage(exception);
            StaceTraceText.Text = ExceptionLog.BuildLogLine(exception, null);
            Closed += AlertBox_Closed;
            MouseDown += AlertBox_MouseDown;
            CloseIcon.Click += CloseIcon_Click;
            ProcessResourceFiles();
        }

        public AlertBox(Window owner, string issueType, Exception exception, MessageBoxImage icon)
        {
            InitializeComponent();
            this.Focus();
            Owner = owner ?? Application.Current.MainWindow;
            MessageBoxWindow.ResizeMode = ResizeMode.CanResize;
            MessageBoxBorder.MinHeight = 50;
            // An exception whose message is exactly "Dashboard file corrupted" gets the DD003
            // title. Any other exception is titled by its type name. The caller's issue text
            // replaces the exception message in the body.
            ErrorTitle.Text = exception.Message == "Dashboard file corrupted" ? GetExceptionTitle("DD003") : GetExceptionTitle(exception.GetType().ToString());
            ErrorMessageText.Text = issueType;
            ExceptionBoxLayout.Visibility = Visibility.Visible;
            CreateImage(icon);
            StaceTraceText.Text = ExceptionLog.BuildLogLine(exception, null);
            Closed += AlertBox_Closed;
            MouseDown += AlertBox_MouseDown;
            CloseIcon.Click += CloseIcon_Click;
            ProcessResourceFiles();
        }

        /// <summary>
        /// DragMove works only while the left button is held, so the button is checked before
        /// calling it.
        /// </summary>
        private void AlertBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }

        /// <summary>
        /// Builds a message box from lightly tagged text. Regex.Split keeps the captured tagged
        /// pieces in order; for example, "Save &lt;Bold&gt;now&lt;/Bold&gt;?" splits into "Save ",
        /// "&lt;Bold&gt;now&lt;/Bold&gt;" and "?". A message that starts with a tag also yields a
        /// leading empty piece, which adds nothing visible.
        /// </summary>
        public AlertBox(Window owner, string messages, MessageBoxButton button, MessageBoxResult defaultResult,
                        MessageBoxImage icon, MessageBoxOptions options)
        {
            var messageContent = System.Text.RegularExpressions.Regex.Split(messages, @"(<Bold>[\s\S]+?<\/Bold>)|(<Italic>[\s\S]+?<\/Italic>)|(<Hyperlink>[\s\S]+?<\/Hyperlink>)|(<Underline>[\s\S]+?<\/Underline>)").ToArray();
            InitializeComponent();
            this.Focus();
            MessageBoxLayout.Visibility = Visibility.Visible;
            MessageBoxWindow.ResizeMode = ResizeMode.NoResize;
            MessageBoxBorder.MinHeight = 180;
            Owner = owner ?? Application.Current.MainWindow;
            CreateButtons(button, defaultResult);
            CreateImage(icon);
            foreach (var alertBoxMessage in messageContent)
            {
                // Plain pieces are added as text. A piece starting with "<" is added only if its
                // closing tag's name matches one of the localized tag names below.
                if (!alertBoxMessage.StartsWith("<", StringComparison.OrdinalIgnoreCase))
                {
                    MessageText.Inlines.Add(alertBoxMessage);
                }
                else
                {
                    System.Text.RegularExpressions.Regex tagname = new System.Text.RegularExpressions.Regex("</(.*?)>");
                    // Group 1 of the first closing tag gives the tag name; for example,
                    // "<Italic>x</Italic>" gives "Italic". It is compared with the resource
                    // strings, not with literal tag names.
                    string s = tagname.Match(alertBoxMessage).Groups[1].ToString();
                    if (s == ResourceWrapper.AlertBoxBold)
                    {
                        // The pattern "<.*?>" removes every tag, leaving only the inner text,
                        // which is wrapped in the matching inline.
                        MessageText.Inlines.Add(new Bold(new Run(System.Text.RegularExpressions.Regex.Replace(alertBoxMessage, "<.*?>", string.Empty))));
                    }
                    else if (s == ResourceWrapper.AlertBoxItalic)
                    {
                        MessageText.Inlines.Add(new Italic(new Run(System.Text.RegularExpressions.Regex.Replace(alertBoxMessage, "<.*?>", string.Empty))));

                    }
                    else if (s == ResourceWrapper.AlertBoxUnderline)
                    {
                        MessageText.Inlines.Add(new Underline(new Run(System.Text.RegularExpressions.Regex.Replace(alertBoxMessage, "<.*?>", string.Empty))));

                    }
                    else if (s == ResourceWrapper.AlertBoxHyperlink)
                    {
                        Hyperlink hyperl = new Hyperlink(new Run(System.Text.RegularExpressions.Regex.Replace(alertBoxMessage, "<.*?>", string.Empty)));
                        // The inner text serves as both the link text and its Uri. The Uri
                        // constructor throws on text that is not an absolute URI, which would
                        // abort construction.
                        hyperl.NavigateUri = new Uri(System.Text.RegularExpressions.Regex.Replace(alertBoxMessage, "<.*?>", string.Empty));
                        hyperl.RequestNavigate += hyperl_RequestNavigate;
                        MessageText.Inlines.Add(hyperl);
                    }
                }
            }
            (Owner as MainWindow).EnableLightBoxEffect = true;
            ApplyOptions(options);
            Closed += AlertBox_Closed;
            MouseDown += AlertBox_MouseDown;
            CloseIcon.Click += CloseIcon_Click;
            messageBoxButton = button;
            ProcessResourceFiles();
        }

        /// <summary>
        /// Opens the clicked link with the system shell. When debug logging is on, the shared
        /// ParameterDictionary is cleared first so the log entry carries only this link. Any
        /// failure is written to the exception log and is not shown to the user.
        /// </summary>
        private void hyperl_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Clear();
                    EventLogger.ParameterDictionary.Add("Hyperlink", Convert.ToString(e.Uri));
                    EventLogger.LogEvent("Hyperlink for the designer error code option is clicked", EventLogger.Module.Application);                
                }
                System.Diagnostics.Process.Start(e.Uri.AbsoluteUri);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex, string.Empty);
            }
        }

        /// <summary>
        /// Stays None until a button or the close icon sets it. The busy cancel button and the
        /// additional-info OK button close without setting it, so those dialogs return None.
        /// </summary>
        public MessageBoxResult MessageBoxResult { get; set; }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        /// <summary>
        /// Both flags are tested bitwise, so both can apply together. RightAlign only right-aligns
        /// the message text, while RtlReading mirrors the whole window. Other option flags are
        /// ignored.
        /// </summary>
        private void ApplyOptions(MessageBoxOptions options)
        {
            if ((options & MessageBoxOptions.RightAlign) == MessageBoxOptions.RightAlign)
            {
                MessageText.TextAlignment = TextAlignment.Right;
            }
            if ((options & MessageBoxOptions.RtlReading) == MessageBoxOptions.RtlReading)
            {
                FlowDirection = FlowDirection.RightToLeft;
            }
        }

        /// <summary>
        /// MessageBoxImage aliases share values, so Information, Warning, Error and Stop land in
        /// the Asterisk, Exclamation and Hand cases. Only undefined numeric values reach the
        /// default branch and throw.
        /// </summary>
        private void CreateImage(MessageBoxImage icon)
        {
            var source = new BitmapImage();
            source.BeginInit();
            // A BitmapImage's UriSource must be set between BeginInit and EndInit, which is why
            // each case finishes initialization itself.
            source.CacheOption = BitmapCacheOption.Default;
            switch (icon)
            {
                case MessageBoxImage.Asterisk:
                    source.UriSource = new Uri(@"pack://application:,,,/Resources/icon_info.png", UriKind.RelativeOrAbsolute);
                    source.EndInit();
                    ImagePlaceholder.Source = source;
                    ImagePlaceholder.Visibility = Visibility.Visible;
                    break;
                case MessageBoxImage.Question:
                    source.UriSource = new Uri(@"pack://application:,,,/Resources/icon_confirmation.png", UriKind.RelativeOrAbsolute);
                    source.EndInit();
                    ImagePlaceholder.Source = source;
                    ImagePlaceholder.Visibility = Visibility.Visible;
                    break;
                case MessageBoxImage.Exclamation:
                    source.UriSource = new Uri(@"pack://application:,,,/Resources/icon_alert.png", UriKind.RelativeOrAbsolute);
                    source.EndInit();
                    ImagePlaceholder.Source = source;
                    ImagePlaceholder.Visibility = Visibility.Visible;
                    break;
                case MessageBoxImage.None:
                case MessageBoxImage.Hand:
                    // Only None and Hand fill the exception and additional-info placeholders as
                    // well. With any other icon, those two layouts show no image.
                    source.UriSource = new Uri(@"pack://application:,,,/Resources/icon_error.png", UriKind.RelativeOrAbsolute);
                    source.EndInit();
                    ImagePlaceholder.Visibility = Visibility.Visible;
                    ExceptionImagePlaceholder.Source = source;
                    AdditionalInfoImagePlaceholder.Source = source;
                    ImagePlaceholder.Source = source;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("icon");
            }
        }

        /// <summary>
        /// Only closes the window, leaving the result as None. Callers attach their own
        /// cancellation work through btnCancel.
        /// </summary>
        private void AbortButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Uses the same caption-as-state toggle as ExceptionButtonClick, here for the error-code
        /// notice's additional info.
        /// </summary>
        private void AdditionalInfoButtonClick(object sender, RoutedEventArgs e)
        {
            if (ShowButtonForErrorcode.Content.ToString() == ResourceWrapper.ShowDetailContent)
            {
                AdditionalInfo.Visibility = Visibility.Visible;
                ShowButtonForErrorcode.Content = ResourceWrapper.HideDetailContent;
            }
            else
            {
                AdditionalInfo.Visibility = Visibility.Hidden;
                ShowButtonForErrorcode.Content = ResourceWrapper.ShowDetailContent;
            }
        }

        /// <summary>
        /// Maps an error code, or an exception's full type name, to a localized title by exact,
        /// case-sensitive match. Several keys share a title; for example, DD003, DD014 and
        /// FileNotFoundException all give the corrupted-file title. An empty string gives the
        /// connection error title, and anything unlisted, such as "DD022", gives the unknown-error
        /// title.
        /// </summary>
        public static string GetExceptionTitle(string code)
        {
            string s = string.Empty;

            switch (code)
            {
                case "DD001":
                    s = ResourceWrapper.HigherVersionTitle;
                    break;
                case "DD002":
                    s = ResourceWrapper.UnableToConnectServerTitle;
                    break;
                case "DD003":
                case "DD014":
                case "System.IO.FileNotFoundException":
                    s = ResourceWrapper.CorruptedFileTitle;
                    break;
                case "DD004":
                    s = ResourceWrapper.UnableToConnectServerMessage;
                    break;
                case "DD005":
                    s = ResourceWrapper.PublishItemRestrictionTitle;
                    break;
                case "DD011":
                    s = ResourceWrapper.UnableToPublishTitle;
                    break;
                case "DD006":
                    s = ResourceWrapper.DashboardServiceErrorTitle;
                    break;
                case "DD007":
                    s = ResourceWrapper.InvalidWidgetTitle;
                    break;
                case "DD008":
                    s = ResourceWrapper.DashboardAssemblyMissingTitle;
                    break;
                case "DD009":
                    s = ResourceWrapper.ErrorWhileLaunchingLinkedDashboard;
                    break;
                case "DD010":
                    s = ResourceWrapper.UnableToImportTitle;
                    break;
                case "DD012":
                    s = ResourceWrapper.LinkErrorTitle;
                    break;
                case "DD013":
                    s = ResourceWrapper.UnableToLinkTitle;
                    break;
                case "DD015":
                    s = ResourceWrapper.UnableToImportUserFilterFile;
                    break;
                case "DD016":
                    s = ResourceWrapper.DownloadItemRestrictionTitle;
                    break;
                case "DD017":
                    s = ResourceWrapper.InvalidColumnTitle;
                    break;
                case "DD018":
                    s = ResourceWrapper.InvalidJsonDataTitle;
                    break;
                case "DD019":
                    s = ResourceWrapper.JsonTableCreationErrorTitle;
                    break;
                case "DD020":
                    s = ResourceWrapper.CloudFileConnectErrorMessage;
                    break;
                case "DD021":
                    s = ResourceWrapper.DataAgentErrorMessage;
                    break;
                case "DD023":
                    s = ResourceWrapper.WebVersionAlertTitle;
                    break;
                case "":
                    s = ResourceWrapper.ConnectionErrorTitle;
                    break;
                default:
                    s = ResourceWrapper.UnknownErrorTitle;
                    break;
            }

            return s;
        }

        /// <summary>
        /// Closes without setting a result, so the error-code Show returns None after this button.
        /// </summary>
        private void AdditionalInfoOKButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Launches the designer's default browser with the help document link as its argument.
        /// With no link, the browser starts with no arguments. Every failure is logged first: the
        /// three listed exception types then show the DD012 link error notice, and any other
        /// exception shows the exception view.
        /// </summary>
        private void ErrorCodeButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var resourceHandler = (Application.Current.MainWindow as MainWindow).ResourceHandler;
                var browserPath = DashboardDesigner.DefaultBrowserPath;
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = browserPath;
                if (resourceHandler.HelpDocumentLink != null)
                {
                    proc.StartInfo.Arguments = resourceHandler.HelpDocumentLink;
                }
                proc.Start();
            }
            catch (ArgumentNullException ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
                Show("DD012",
                            ResourceWrapper.LinkErrorMessage,
                            ResourceWrapper.LinkErrorDetail,
                            ex, MessageBoxImage.Hand);
            }
            catch (InvalidOperationException ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
                Show("DD012",
                            ResourceWrapper.LinkErrorMessage,
                            ResourceWrapper.LinkErrorDetail,
                            ex, MessageBoxImage.Hand);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
                Show("DD012",
                            ResourceWrapper.LinkErrorMessage,
                            ResourceWrapper.LinkErrorDetail,
                            ex, MessageBoxImage.Hand);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
                Show(ex, MessageBoxImage.Hand);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // After loading, the window sizes its height to the content while its width stays
            // fixed, so long messages or revealed details grow the window vertically.
            SizeToContent = SizeToContent.Height;
        }

        /// <summary>
        /// The ShowInformation, ShowQuestion, ShowWarning and ShowError overloads each pass a null
        /// owner to the owner-taking form, which falls back to the main window.
        /// </summary>
        public static MessageBoxResult ShowInformation(string message, string details, bool showCancel = false, MessageBoxOptions options = MessageBoxOptions.None)
        {
            return ShowInformation(null, message, details, showCancel, options);
        }

        public static MessageBoxResult ShowInformation(Window owner, string message, string details, bool showCancel, MessageBoxOptions options)
        {
            // Information uses the info icon with OK, or OKCancel when showCancel is set, and OK
            // as the default result.
            return Show(owner, message, details, showCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK, MessageBoxImage.Asterisk,
                        MessageBoxResult.OK, options);
        }

        public static MessageBoxResult ShowQuestion(string message, string details = "", bool showCancel = false, MessageBoxOptions options = MessageBoxOptions.None)
        {
            return ShowQuestion(null, message, details, showCancel, options);
        }

        public static MessageBoxResult ShowQuestion(Window owner, string message, string details, bool showCancel, MessageBoxOptions options)
        {
            // A question uses YesNo, or YesNoCancel with showCancel. Yes is passed as
            // defaultResult, but only the No and Cancel buttons read it, so here it makes neither
            // of them a default.
            return Show(owner, message, details, showCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo, MessageBoxImage.Question,
                        MessageBoxResult.Yes, options);
        }

        public static MessageBoxResult ShowWarning(string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return ShowWarning(null, message, details, showCancel, options);
        }

        public static MessageBoxResult ShowWarning(Window owner, string message, string details, bool showCancel, MessageBoxOptions options)
        {
            // Same button choice as information, with the alert icon.
            return Show(owner, message, details, showCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK, MessageBoxImage.Exclamation,
                        MessageBoxResult.OK, options);
        }

        public static MessageBoxResult ShowError(Exception exception, string message = "", MessageBoxOptions options = MessageBoxOptions.None)
        {
            return ShowError(null, exception, message, options);
        }

        public static MessageBoxResult ShowError(string message, string details, bool showCancel = false, MessageBoxOptions options = MessageBoxOptions.None)
        {
            return ShowError(null, message, details, showCancel, options);
        }

        public static MessageBoxResult ShowError(Window owner, Exception exception, string message, MessageBoxOptions options)
        {
            // The exception's full text becomes the details, but it appears only if
            // ShowDescription is set. The message defaults to exception.Message when none is
            // given.
            var details = exception.ToString();
            return Show(owner, string.IsNullOrEmpty(message) ? exception.Message : message, details, MessageBoxButton.OK, MessageBoxImage.Hand,
                        MessageBoxResult.OK, options);
        }

        public static MessageBoxResult ShowError(Window owner, string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return Show(owner, message, details, showCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK, MessageBoxImage.Hand,
                        MessageBoxResult.OK, options);
        }

        public static MessageBoxResult Show(string message, string details, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None,
                                        MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None)
        {
            return Show(null, message, details, button, icon, defaultResult, options);
        }

        public static MessageBoxResult Show(string message, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult,
                                    MessageBoxOptions options, bool isBlending)
        {
            // The blending captions apply only to the dialog created within this call, because
            // IsBlending is cleared once it returns.
            IsBlending = isBlending;
            var result = Show(null, message, null, button, icon, defaultResult, options);
            IsBlending = false;
            return result;
        }

        public static MessageBoxResult Show(string message, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None,
                                            MessageBoxOptions options = MessageBoxOptions.None)
        {
            // An empty string is passed as details, so the details line adds nothing even when
            // ShowDescription is set.
            return Show(message, string.Empty, button, icon, defaultResult, options);
        }

        public static MessageBoxResult Show(Window owner, string message, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult,
                                            MessageBoxOptions options)
        {
            return Show(owner, message, string.Empty, button, icon, defaultResult, options);
        }

        public static MessageBoxResult Show(Exception ex, MessageBoxImage icon)
        {
            // Shows the exception view, titled by the exception's type name.
            return Show(null, ex, icon);
        }

        public static MessageBoxResult Show(Exception ex, string issueType, MessageBoxImage icon = MessageBoxImage.Error)
        {
            // Shows the exception view with the caller's issue text in place of the exception
            // message.
            return Show(null, issueType, ex, icon);
        }

        public static MessageBoxResult Show(Window owner, string code, string message, string details, Exception ex, MessageBoxImage icon)
        {
            // Dispatcher.Invoke runs the dialog synchronously on the UI thread, so this can be
            // called from worker threads. It returns only after ShowDialog ends.
            return (Application.Current.Dispatcher.Invoke(
                                                    new Func<MessageBoxResult>(() =>
                                                    {
                                                        var alertBox = new AlertBox(owner, code, message, details, ex, icon);
                                                        alertBox.ShowDialog();
                                                        return alertBox.MessageBoxResult;
                                                    })));
        }

        public static MessageBoxResult Show(string code, string message, string details, Exception ex, MessageBoxImage icon)
        {
            return Show(null, code, message, details, ex, icon);
        }

        public static MessageBoxResult Show(Window owner, string message, string details, MessageBoxButton button, MessageBoxImage icon,
                                   MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            // Every simple message overload ends here. The result is None if the window closes
            // without a button or the close icon setting it.
            return (Application.Current.Dispatcher.Invoke(
                                                    new Func<MessageBoxResult>(() =>
                                                    {
                                                        var alertBox = new AlertBox(owner, message, details, button, icon, defaultResult, options);
                                                        alertBox.ShowDialog();
                                                        return alertBox.MessageBoxResult;
                                                    })));
        }

        public static MessageBoxResult Show(Window owner, Exception ex, MessageBoxImage icon)
        {
            // The close icon maps to OK in this layout, because messageBoxButton keeps its default
            // value.
            return (Application.Current.Dispatcher.Invoke(
                                                    new Func<MessageBoxResult>(() =>
                                                    {
                                                        var alertBox = new AlertBox(owner, ex, icon);
                                                        alertBox.ShowDialog();
                                                        return alertBox.MessageBoxResult;
                                                    })));
        }

        public static MessageBoxResult Show(Window owner, string issue, Exception ex, MessageBoxImage icon)
        {
            MessageBoxResult messageBoxResult = MessageBoxResult.None;
            try
            {
                // A Win32Exception raised while showing is swallowed, and the method then returns
                // None.
                messageBoxResult = (Application.Current.Dispatcher.Invoke(
                                                     new Func<MessageBoxResult>(() =>
                                                     {
                                                         var alertBox = new AlertBox(owner, issue, ex, icon);
                                                         alertBox.ShowDialog();
                                                         return alertBox.MessageBoxResult;
                                                     })));
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
            return messageBoxResult;
        }

        public static MessageBoxResult Show(string message, MessageBoxButton button, MessageBoxResult defaultResults, MessageBoxImage icon,
                                            MessageBoxOptions options = MessageBoxOptions.None)
        {
            // Parses tagged text through the markup constructor. Unlike the other overloads,
            // defaultResults comes before icon in the parameter list.
            return (Application.Current.Dispatcher.Invoke(
                                                    new Func<MessageBoxResult>(() =>
                                                    {
                                                        var alertBox = new AlertBox(null, message, button, defaultResults, icon, options);
                                                        alertBox.ShowDialog();
                                                        return alertBox.MessageBoxResult;
                                                    })));
        }
    }
}
