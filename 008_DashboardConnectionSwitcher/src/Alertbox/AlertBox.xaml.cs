namespace DashboardConnectionSwitcher.Alertbox
{
    #region .......Namespaces.......
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Windows.Navigation;
    using Helper;
    using ResourceAccess;
    using System.Windows.Documents;
    using System.Text.RegularExpressions;
    using System.Diagnostics;
    using Themes;
    #endregion

    /// <summary>
    /// Interaction logic for AlertBox.xaml
    /// </summary>
    public partial class AlertBox : Window
    {

        #region ProtectedFields
        /// <summary>
        /// Shared by every AlertBox. It is read when the next OK button is created and then cleared
        /// there, so setting it to true relabels OK as "Retry" for one dialog only.
        /// </summary>
        static bool isRetry;
        /// <summary>
        /// Shared by every AlertBox. It is read by the constructor that takes a details string and
        /// cleared when a tagged button is clicked, so it has to be set before each Show call that
        /// should display the details.
        /// </summary>
        static bool showDescription;
        #endregion  

        #region .....Constructor.....

        /// <summary>
        /// default constructor to initialize Metro message box UI
        /// </summary>
        public AlertBox()
        {
            // This is the waiting view. It has no buttons, no icon and a hidden close icon, so it
            // closes only when the code that shows it closes it.
            this.InitializeComponent();
            this.Focus();
            Owner = System.Windows.Application.Current.MainWindow;
            this.WaitingLayout.Visibility = System.Windows.Visibility.Visible;
            // The bindings read the WaitingHeaderText and WaitingText properties on this window.
            // The header and text only appear if those properties exist and raise change
            // notifications.
            this.WaitingTextHeaderBlock.SetBinding(TextBlock.TextProperty, new Binding("WaitingHeaderText") { Source = this });
            this.WaitingTextBlock.SetBinding(TextBlock.TextProperty, new Binding("WaitingText") { Source = this });
            this.Closed += AlertBox_Closed;
            this.MouseDown += AlertBox_MouseDown;
            this.CloseIcon.Visibility = Visibility.Collapsed;
            ProcessResourceFiles();

        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AlertBox" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="message">The message.</param>
        /// <param name="details">The details.</param>
        /// <param name="button">The button.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="defaultResult">The default result.</param>
        /// <param name="options">The options.</param>
        public AlertBox(Window owner, string message, string details, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            this.InitializeComponent();
            this.Focus();
            MessageBoxLayout.Visibility = Visibility.Visible;
            this.Owner = owner ?? Application.Current.MainWindow;
            this.CreateButtons(button, defaultResult);
            this.CreateImage(icon);
            this.MessageText.Inlines.Add(message);
            // The details text is added only when ShowDescription was set before this instance was
            // constructed. Otherwise the details argument is ignored.
            if (AlertBox.ShowDescription)
            {
                // The newline starts the details on a line of their own, below the message.
                this.MessageLabelDetails.Inlines.Add("\n");
                this.MessageLabelDetails.Inlines.Add(details);
            }

            this.ApplyOptions(options);
            this.Closed += this.AlertBox_Closed;
            this.MouseDown += this.AlertBox_MouseDown;
            this.CloseIcon.Click += new RoutedEventHandler(this.CloseIcon_Click);
            this.MessageBoxButton = button;
            ProcessResourceFiles();
        }

       
        /// <summary>
        /// Initializes a new instance of the <see cref="AlertBox" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="messages">The messages.</param>
        /// <param name="button">The button.</param>
        /// <param name="defaultResult">The default result.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="options">The options.</param>
        public AlertBox(Window owner, string messages, MessageBoxButton button, MessageBoxResult defaultResult, MessageBoxImage icon, MessageBoxOptions options)
        {
            // The capturing groups make Split keep each tagged piece as its own element. For
            // example, "Click <Bold>here</Bold> now" becomes "Click ", "<Bold>here</Bold>" and "
            // now". The lazy [\s\S]+? lets a tag span line breaks and stops at the first matching
            // close tag. Tags are not nested, and a tag must hold at least one character.
            string[] allstrings = Regex.Split(messages, "(<Bold>[\\s\\S]+?<\\/Bold>)|(<Italic>[\\s\\S]+?<\\/Italic>)|(<Hyperlink>[\\s\\S]+?<\\/Hyperlink>)|(<Underline>[\\s\\S]+?<\\/Underline>)").ToArray<string>();
            this.InitializeComponent();
            this.Focus();
            this.MessageBoxLayout.Visibility = Visibility.Visible;
            this.Owner = owner ?? Application.Current.MainWindow;
            this.CreateButtons(button, defaultResult);
            this.CreateImage(icon);
            foreach (var message in allstrings)
            {
                // A piece that does not start with "<" is plain text and is added as it is. Empty
                // pieces, for example before a leading tag, add nothing visible.
                if (!message.StartsWith("<", StringComparison.OrdinalIgnoreCase))
                {
                    this.MessageText.Inlines.Add(message);
                    continue;
                }

                // The close tag's name decides the formatting, so "<Bold>x</Bold>" gives "Bold". A
                // piece that starts with "<" and names none of the four tags adds nothing.
                string matched = new Regex("</(.*?)>").Match(message).Groups[1].ToString();
                if (matched == "Bold")
                {
                    // Removing every "<...>" leaves only the inner text, so "<Bold>here</Bold>"
                    // becomes "here".
                    this.MessageText.Inlines.Add(new Bold(new Run(System.Text.RegularExpressions.Regex.Replace(message, "<.*?>", string.Empty))));
                    continue;
                }
                if (matched == "Italic")
                {
                    this.MessageText.Inlines.Add(new Italic(new Run(System.Text.RegularExpressions.Regex.Replace(message, "<.*?>", string.Empty))));
                    continue;
                }
                if (matched == "Underline")
                {
                    this.MessageText.Inlines.Add(new Underline(new Run(System.Text.RegularExpressions.Regex.Replace(message, "<.*?>", string.Empty))));
                    continue;
                }
                if (matched == "Hyperlink")
                {
                    Hyperlink hyperl = new Hyperlink(new Run(System.Text.RegularExpressions.Regex.Replace(message, "<.*?>", string.Empty)));
                    // The link target is the same stripped text that is shown. It must be an
                    // absolute URI, because the Uri(string) constructor rejects relative strings.
                    hyperl.NavigateUri = new Uri(System.Text.RegularExpressions.Regex.Replace(message, "<.*?>", string.Empty));
                    // A Hyperlink outside a navigation host does not open anything itself, so
                    // RequestNavigate is handled here.
                    hyperl.RequestNavigate += this.Hyperl_RequestNavigate;
                    this.MessageText.Inlines.Add(hyperl);
                    continue;
                }
            }
         
            this.ApplyOptions(options);
            this.Closed += this.AlertBox_Closed;
            this.MouseDown += this.AlertBox_MouseDown;
            this.CloseIcon.Click += new RoutedEventHandler(this.CloseIcon_Click);
            this.MessageBoxButton = button;
            ProcessResourceFiles();
        }

        /// <summary>
        /// This view never sets MessageBoxButton or a result. Its Ok button has no Tag, so the Show
        /// overloads for exceptions return MessageBoxResult.None.
        /// </summary>
        public AlertBox(Window owner, string issueType, Exception exception, MessageBoxImage icon)
        {
            this.InitializeComponent();
            this.Focus();
            this.Owner = owner ?? Application.Current.MainWindow;
            // Only the exception view can be resized, so the stack trace area can be made larger.
            this.MessageBoxWindow.ResizeMode = ResizeMode.CanResize;
            this.MessageBoxBorder.MinHeight = 50;
            // The heading is fixed text. The caller's issueType appears below it as the message.
            this.ErrorTitle.Text = "Unknown error.";
            this.ErrorMessageText.Text = issueType;
            this.ExceptionBoxLayout.Visibility = Visibility.Visible;
            this.CreateImage(icon);
            // This text feeds both the hidden details pane and the Copy to Clipboard button.
            this.StaceTraceText.Text = ExceptionLog.BuildLogLine(exception);

            this.Closed += this.AlertBox_Closed;
            this.MouseDown += this.AlertBox_MouseDown;
            this.CloseIcon.Click += new RoutedEventHandler(this.CloseIcon_Click);
            ProcessResourceFiles();
        }
        #endregion
        #region .....Public_properties......

        /// <summary>
        /// Gets or sets the MessageBoxResult
        /// </summary>
        public MessageBoxResult MessageBoxResult
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets MessageBoxButton
        /// </summary>
        private MessageBoxButton MessageBoxButton
        {
            get;
            set;
        }
        public static bool IsRetry { get { return isRetry; } set { isRetry = value; } }
        public static bool ShowDescription { get { return showDescription; } set { showDescription = value; } }
        #endregion
        #region .....Public_members......

        #region MessageBox_public_func_collections

        /// <summary>
        /// Show a Metro message box for Information/Confirmation purpose with message, description,
        /// Ok button or Ok, Cancel button, MessageBoxImage.Information icon
        /// with default message result MessageBoxResult.Ok and MessageBoxOptions.None
        /// </summary>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="details">Specifies the optional text to display.</param>
        /// <param name="showCancel">Specifies wether Cancel button should be visible or not</param>
        /// <param name="options">Specifies wether to RightAlign the messages or RtlReading (Right-To-Left) the content</param>
        /// <returns></returns>
        public static MessageBoxResult ShowInformation(string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return ShowInformation(null, message, details, showCancel, options);
        }

        /// <summary>
        /// Show a Metro message box on a window for Information/Confirmation purpose with message, description,
        /// Ok button or Ok, Cancel button, MessageBoxImage.Information icon
        /// with default message result MessageBoxResult.Ok and MessageBoxOptions.None
        /// </summary>
        /// <param name="owner">Specifies the owner window.</param>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="details">Specifies the optional text to display.</param>
        /// <param name="showCancel">Specifies wether Cancel button should be visible or not</param>
        /// <param name="options">Specifies wether to RightAlign the messages or RtlReading (Right-To-Left) the content</param>
        /// <returns></returns>
        public static MessageBoxResult ShowInformation(Window owner, string message, string details, bool showCancel, MessageBoxOptions options)
        {
            // MessageBoxImage.Asterisk has the same value as Information, so this shows the info
            // icon.
            return Show(owner, message, details, showCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, options);
        }

        /// <summary>
        /// Show a Metro message box for Warning/Confirmation purpose with message, description,
        /// YesNo or YesNoCancel button, MessageBoxImage.Question icon
        /// with default message result MessageBoxResult.Yes and MessageBoxOptions.None
        /// </summary>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="details">Specifies the optional text to display.</param>
        /// <param name="showCancel">Specifies wether Cancel button should be visible or not</param>
        /// <param name="options">Specifies wether to RightAlign the messages or RtlReading (Right-To-Left) the content</param>
        /// <returns></returns>
        public static MessageBoxResult ShowQuestion(string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return ShowQuestion(null, message, details, showCancel, options);
        }

        /// <summary>
        /// Show a Metro message box on a window for Warning/Confirmation purpose with message, description,
        /// YesNo or YesNoCancel button, MessageBoxImage.Question icon
        /// with default message result MessageBoxResult.Yes and MessageBoxOptions.None
        /// </summary>
        /// <param name="owner">Specifies the owner window.</param>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="details">Specifies the optional text to display.</param>
        /// <param name="showCancel">Specifies wether Cancel button should be visible or not</param>
        /// <param name="options">Specifies wether to RightAlign the messages or RtlReading (Right-To-Left) the content</param>
        /// <returns></returns>
        public static MessageBoxResult ShowQuestion(Window owner, string message, string details, bool showCancel, MessageBoxOptions options)
        {
            // Yes is passed as the default result. Only No and Cancel read that value when setting
            // IsDefault.
            return Show(owner, message, details, showCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, options);
        }
        /// <summary>
        /// Show a Metro message box for Warning purpose with message, description, Ok or Ok, Cancel button,
        /// MessageBoxImage.Warning icon with default message result MessageBoxResult.Ok and MessageBoxOptions.None
        /// </summary>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="details">Specifies the optional text to display.</param>
        /// <param name="showCancel">Specifies wether Cancel button should be visible or not</param>
        /// <param name="options">Specifies wether to RightAlign the messages or RtlReading (Right-To-Left) the content</param>
        /// <returns></returns>
        public static MessageBoxResult ShowWarning(string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return ShowWarning(null, message, details, showCancel, options);
        }

        /// <summary>
        /// Show a Metro message box on a window for Warning purpose with message, description,
        /// Ok or Ok, Cancel button, MessageBoxImage.Warning icon
        /// with default message result MessageBoxResult.Ok and MessageBoxOptions.None
        /// </summary>
        /// <param name="owner">Specifies the owner window.</param>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="details">Specifies the optional text to display.</param>
        /// <param name="showCancel">Specifies wether Cancel button should be visible or not</param>
        /// <param name="options">Specifies wether to RightAlign the messages or RtlReading (Right-To-Left) the content</param>
        /// <returns></returns>
        public static MessageBoxResult ShowWarning(Window owner, string message, string details, bool showCancel, MessageBoxOptions options)
        {
            // MessageBoxImage.Exclamation has the same value as Warning, so this shows the alert
            // icon.
            return Show(owner, message, details, showCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, options);
        }

        /// <summary>
        /// Show a Metro message box for Error purpose with exception, description, Ok button,
        /// message, MessageBoxOptions.None and MessageBoxImage.Error icon
        /// with default message result MessageBoxResult.Ok
        /// </summary>
        /// <param name="exception">Specifies the exception to display details</param>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="options">Specifies wether to RightAlign the messages or RtlReading (Right-To-Left) the content</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult ShowError(Exception exception, string message, MessageBoxOptions options)
        {
            return ShowError(null, exception, message, options);
        }

        public static MessageBoxResult ShowError(string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return ShowError(null, message, details, showCancel, options);
        }

        /// <summary>
        /// Show a Metro message box on a window for Error purpose with exception, description, Ok button,
        /// message, MessageBoxOptions.None and MessageBoxImage.Error icon
        /// with default message result MessageBoxResult.Ok
        /// </summary>
        /// <param name="owner">Specifies the owner window.</param>
        /// <param name="exception">Specifies the exception to display details.</param>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="options">Specifies wether to RightAlign the messages or RtlReading (Right-To-Left) the content</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult ShowError(Window owner, Exception exception, string message, MessageBoxOptions options)
        {
            // exception must not be null. Its full ToString() becomes the details, which appear
            // only when ShowDescription is set.
            string detailsMessage = exception.ToString();
            // An empty or null message falls back to the exception's own Message.
            string mainMessage = string.IsNullOrEmpty(message) ? exception.Message : message;
            return Show(owner, mainMessage, detailsMessage, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, options);
        }

        /// <summary>
        /// Show a Metro message box on a window for Error purpose with message, description,
        /// Ok button or Ok, Cancel button, MessageBoxOptions.None and MessageBoxImage.Error icon
        /// with default message result MessageBoxResult.Ok
        /// </summary>
        /// <param name="owner">Specifies the owner window.</param>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="details">Specifies the optional text to display.</param>
        /// <param name="showCancel">Specifies wether Cancel button should be visible or not</param>
        /// <param name="options">Specifies wether to RightAlign the messages or RtlReading (Right-To-Left) the content</param>
        /// <returns></returns>
        public static MessageBoxResult ShowError(Window owner, string message, string details, bool showCancel, MessageBoxOptions options)
        {
            // MessageBoxImage.Error has the same value as Hand, so this shows the error icon.
            return Show(owner, message, details, showCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, options);
        }

        /// <summary>
        /// Show a Metro message box with message, description, button, icon,
        /// defaultResult and options
        /// </summary>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="details">Specifies the optional text to display.</param>
        /// <param name="button">Specifies the button or buttons to display.</param>
        /// <param name="icon">Specifies the icon to display.</param>
        /// <param name="defaultResult">Specifies the default result of the message box.</param>
        /// <param name="options">Specifies options such as text alignment and reading direction.</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult Show(string message, string details, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            return Show(null, message, details, button, icon, defaultResult, options);
        }

        /// <summary>
        /// Show a Metro message box with message, button, icon,
        /// defaultResult and options
        /// </summary>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="button">Specifies the button or buttons to display.</param>
        /// <param name="icon">Specifies the icon to display.</param>
        /// <param name="defaultResult">Specifies the default result of the message box.</param>
        /// <param name="options">Specifies options such as text alignment and reading direction.</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult Show(string message, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None)
        {
            return Show(message, string.Empty, button, icon, defaultResult, options);
        }

        /// <summary>
        /// Show a Metro message box on a window with message,
        /// button, icon, defaultResult and options
        /// </summary>
        /// <param name="owner">Specifies the owner window.</param>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="button">Specifies the button or buttons to display.</param>
        /// <param name="icon">Specifies the icon to display.</param>
        /// <param name="defaultResult">Specifies the default result of the message box.</param>
        /// <param name="options">Specifies options such as text alignment and reading direction.</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult Show(Window owner, string message, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            return Show(owner, message, string.Empty, button, icon, defaultResult, options);
        }

        /// <summary>
        /// Show a Metro message box on a window with message,
        /// details, button, icon, defaultResult and options
        /// </summary>
        /// <param name="owner">Specifies the owner window.</param>
        /// <param name="message">Specifies the text to display.</param>
        /// <param name="details">Specifies the optional text to display.</param>
        /// <param name="button">Specifies the button or buttons to display.</param>
        /// <param name="icon">Specifies the icon to display.</param>
        /// <param name="defaultResult">Specifies the default result of the message box.</param>
        /// <param name="options">Specifies options such as text alignment and reading direction.</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult Show(Window owner, string message, string details, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            // Dispatcher.Invoke lets any thread call this. The dialog is built and shown on the UI
            // thread, and the caller blocks until it closes.
            return Application.Current.Dispatcher.Invoke(() => { AlertBox msgWin = new AlertBox(owner, message, details, button, icon, defaultResult, options); msgWin.ShowDialog(); return msgWin.MessageBoxResult; });
        }

        public static MessageBoxResult Show(string message, MessageBoxButton button, MessageBoxResult defaultResults, MessageBoxImage icon, MessageBoxOptions options)
        {
            // The message goes through the tag-parsing constructor, so Bold, Italic, Underline and
            // Hyperlink tags are rendered instead of being shown as text.
            return Application.Current.Dispatcher.Invoke(() => { AlertBox msgWin = new AlertBox(null, message, button, defaultResults, icon,options); msgWin.ShowDialog(); return msgWin.MessageBoxResult; });
        }

        public static MessageBoxResult Show(Exception ex, string issueType, MessageBoxImage icon)
        {
            return Show(null, issueType, ex, icon);
        }

        public static MessageBoxResult Show(Window owner, string issue, Exception ex, MessageBoxImage icon)
        {
            // This is marshalled to the UI thread like the other Show overloads, and the call
            // blocks until the window closes.
            return Application.Current.Dispatcher.Invoke(() => { 
                AlertBox msgWin = new AlertBox(owner, issue, ex, icon); 
                msgWin.ShowDialog();
                return msgWin.MessageBoxResult;
            });
        }


        #endregion

        #endregion

        #region .....Protected_members......

        /// <summary>
        /// Creates the buttons.
        /// </summary>
        /// <param name="button">button with the default result.</param>
        /// <param name="defaultResult">message box result</param>
        /// <exception cref="System.ArgumentOutOfRangeException">exception message is passed if the button passed is not a OK , OKCancel , YesNo , YesNoCancel </exception>
        private void CreateButtons(MessageBoxButton button, MessageBoxResult defaultResult)
        {
            // Only OK, OKCancel, YesNo and YesNoCancel are handled. Any other value throws before
            // anything is added to the panel.
            switch (button)
            {
                case MessageBoxButton.OK:
                    Button okButtonFirst = this.CreateOkButton();
                    // With a single button, OK is also the cancel button, so Escape returns OK.
                    okButtonFirst.IsCancel = true;
                    this.ButtonsPanel.Children.Add(okButtonFirst);
                    // The first button gets the initial keyboard focus in every layout.
                    FocusManager.SetFocusedElement(this, okButtonFirst);
                    break;

                case MessageBoxButton.OKCancel:
                    Button okButton = this.CreateOkButton();
                    ButtonsPanel.Children.Add(okButton);
                    ButtonsPanel.Children.Add(this.CreateCancelButton(defaultResult));
                    FocusManager.SetFocusedElement(this, okButton);
                    break;

                case MessageBoxButton.YesNoCancel:
                    Button yesNoCancelButton = this.CreateYesButton();
                    ButtonsPanel.Children.Add(yesNoCancelButton);
                    ButtonsPanel.Children.Add(this.CreateNoButton(defaultResult));
                    ButtonsPanel.Children.Add(this.CreateCancelButton(defaultResult));
                    FocusManager.SetFocusedElement(this, yesNoCancelButton);
                    break;

                case MessageBoxButton.YesNo:
                    Button yesButton = this.CreateYesButton();
                    ButtonsPanel.Children.Add(yesButton);
                    Button noButton = this.CreateNoButton(defaultResult);
                    // In YesNo there is no Cancel, so Escape maps to No.
                    noButton.IsCancel = true;
                    ButtonsPanel.Children.Add(noButton);
                    FocusManager.SetFocusedElement(this, yesButton);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("button");
            }
        }

        /// <summary>
        /// Creates the ok button.
        /// </summary>
        /// <returns>Button style</returns>
        private Button CreateOkButton()
        {
            // OK is always IsDefault, so Enter returns OK whatever defaultResult says.
            Button okButton = new Button() { Name = "okButton", IsDefault = true };
            okButton.Content = IsRetry ? "Retry" :"Ok";
            // The OK style comes from the shared designer dictionary. The other buttons look up
            // this window's Resources, so the two lookups can resolve differently.
            okButton.Style = ResourceDictionaryProvider.DeignerDictionary["BlueButtonStyle"] as Style;
            okButton.FocusVisualStyle = ResourceDictionaryProvider.DeignerDictionary["CustomFocusVisualStyle"] as Style;
            okButton.Margin = new Thickness(0, 0, 10, 0);
            okButton.Tag = MessageBoxResult.OK;
            okButton.Height = 25;
            okButton.Width = 75;
            // Clearing the flag here makes a Retry label apply to one dialog only.
            IsRetry = false;
            okButton.Click += new RoutedEventHandler(this.ButtonClick);
            return okButton;
        }

        /// <summary>
        /// Creates the cancel button.
        /// </summary>
        /// <param name="defaultResult">MessageBoxResult default result</param>
        /// <returns>Button style</returns>
        private Button CreateCancelButton(MessageBoxResult defaultResult)
        {
            // Cancel is always the cancel button, so Escape returns Cancel in OKCancel and
            // YesNoCancel. It becomes default only when defaultResult is Cancel.
            Button cancelButton = new Button() { Name = "cancelButton", Content = "Cancel", Style = this.Resources["GrayButtonStyle"] as Style, FocusVisualStyle = this.Resources["CustomFocusVisualStyle"] as Style, Margin = new Thickness(0, 0, 10, 0), IsDefault = defaultResult == MessageBoxResult.Cancel, IsCancel = true, Tag = MessageBoxResult.Cancel, Height = 25, Width = 100 };
            cancelButton.Click += new RoutedEventHandler(this.ButtonClick);
            return cancelButton;
        }

        /// <summary>
        /// Creates the YES button.
        /// </summary>
        /// <returns>Button style</returns>
        private Button CreateYesButton()
        {
            // Yes is always IsDefault.
            Button yesButton = new Button() { Name = "yesButton", Margin = new Thickness(0, 0, 10, 0), Style = this.Resources["BlueButtonStyle"] as Style, 
                FocusVisualStyle = this.Resources["CustomFocusVisualStyle"] as Style, Content = "Yes", IsDefault = true, Tag = MessageBoxResult.Yes, Height = 25, Width = 100};
            yesButton.Click += new RoutedEventHandler(this.ButtonClick);
            return yesButton;
        }

        /// <summary>
        /// Creates the no button.
        /// </summary>
        /// <param name="defaultResult">MessageBoxResult default result</param>
        /// <returns>Button style</returns>
        private Button CreateNoButton(MessageBoxResult defaultResult)
        {
            // No becomes default only when defaultResult is No.
            Button NoButton = new Button() { Name = "noButton", Content = "No", Margin = new Thickness(0, 0, 10, 0), Style = this.Resources["GrayButtonStyle"] as Style, FocusVisualStyle = this.Resources["CustomFocusVisualStyle"] as Style, IsDefault = defaultResult == MessageBoxResult.No, Tag = MessageBoxResult.No, Height = 25, Width = 100 };
            NoButton.Click += new RoutedEventHandler(this.ButtonClick);
            return NoButton;
        }
        /// <summary>
        /// Buttons the click.
        /// </summary>
        /// <param name="sender">The sender.</param>       
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            // The result comes from the button's Tag. Untagged buttons, such as Ok in the
            // exception view, close the window without setting a result.
            if (button != null && button.Tag != null)
            {
                this.MessageBoxResult = (MessageBoxResult)button.Tag;
                // ShowDescription is cleared after any tagged choice, so the next dialog hides its
                // details unless the flag is set again.
                AlertBox.ShowDescription = false;
            }
            this.Close();
        }

        #endregion

        /// <summary>
        /// Processes the resource files.
        /// </summary>
        private void ProcessResourceFiles()
        {
            this.TitleTextBlock.Text = "Syncfusion Connection Switcher";
        }

        /// <summary>
        /// Closes the icon_ click.
        /// </summary>
        /// <param name="sender">the object</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CloseIcon_Click(object sender, RoutedEventArgs e)
        {
            // Each button layout maps the close icon to its dismiss result: OK for OK, Cancel for
            // OKCancel and YesNoCancel, and No for YesNo. The exception view leaves
            // MessageBoxButton at its default value, which is OK.
            if (this.MessageBoxButton == MessageBoxButton.OK)
            {
                this.MessageBoxResult = System.Windows.MessageBoxResult.OK;
            }
            else if (this.MessageBoxButton == MessageBoxButton.OKCancel)
            {
                this.MessageBoxResult = System.Windows.MessageBoxResult.Cancel;
            }
            else if (this.MessageBoxButton == MessageBoxButton.YesNo)
            {
                this.MessageBoxResult = System.Windows.MessageBoxResult.No;
            }
            else if (this.MessageBoxButton == MessageBoxButton.YesNoCancel)
            {
                this.MessageBoxResult = System.Windows.MessageBoxResult.Cancel;
            }

            this.Close();
        }

        /// <summary>
        /// Exceptions the button click.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void ExceptionButtonClick(object sender, RoutedEventArgs e)
        {
            // The state is read from the button caption. Changing either caption string here also
            // changes this test.
            if (this.ShowButton.Content.ToString() == "Show Details")
            {
                this.StackTraceBorder.Visibility = Visibility.Visible;
                this.ShowButton.Content = "Hide Details";
            }
            else
            {
                this.StackTraceBorder.Visibility = Visibility.Collapsed;
                this.ShowButton.Content = "Show Details";
            }
        }

        /// <summary>
        /// Copies the clipboard click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CopyClipboardClick(object sender, RoutedEventArgs e)
        {
            System.Windows.Clipboard.SetText(this.StaceTraceText.Text);
        }

        /// <summary>
        /// Alert Box closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void AlertBox_Closed(object sender, EventArgs e)
        {
        }
         
        /// <summary>
        /// Alert Box mouse down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void AlertBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The window has no system title bar (WindowStyle None), so a left-button press
            // anywhere drags it. DragMove is only valid while the left button is down.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void Hyperl_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The URI is handed to the shell, which opens it with the default handler.
            Process.Start(e.Uri.AbsoluteUri);  
        }

        /// <summary>
        /// Applies the options.
        /// </summary>
        /// <param name="options">The options.</param>
        private void ApplyOptions(MessageBoxOptions options)
        {
            // The options are flags, and each one is tested on its own. RightAlign affects only
            // the main message text.
            if ((options & MessageBoxOptions.RightAlign) == MessageBoxOptions.RightAlign)
            {
                this.MessageText.TextAlignment = TextAlignment.Right;
            }

            if ((options & MessageBoxOptions.RtlReading) == MessageBoxOptions.RtlReading)
            {
                // RtlReading mirrors the whole window, including the button order.
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
        }

        /// <summary>
        /// Creates the image.
        /// </summary>
        /// <param name="icon">The icon.</param>
        private void CreateImage(MessageBoxImage icon)
        {
            var imageSource = new BitmapImage();
            // BeginInit must be paired with EndInit before the image is assigned. Each case calls
            // EndInit after setting UriSource.
            imageSource.BeginInit();
            imageSource.CacheOption = BitmapCacheOption.Default;
           
            switch (icon)
            {
                // None shares the error icon with Hand (the same value as Error and Stop). Only
                // this case also fills the exception view's icon.
                case MessageBoxImage.None:
                case MessageBoxImage.Hand:
                {
                    imageSource.UriSource = new Uri("/Resources/icon_error.png", UriKind.RelativeOrAbsolute);
                    imageSource.EndInit();
                    this.ImagePlaceholder.Visibility = Visibility.Visible;
                    this.ImagePlaceholder.Source = imageSource;
                    this.ExceptionImagePlaceholder.Visibility = Visibility.Visible;
                    this.ExceptionImagePlaceholder.Source = imageSource;
                    break;
                }

                case MessageBoxImage.Asterisk:
                {
                    imageSource.UriSource = new Uri("/Resources/icon_info.png", UriKind.RelativeOrAbsolute);
                    imageSource.EndInit();
                    this.ImagePlaceholder.Source = imageSource;
                    this.ImagePlaceholder.Visibility = Visibility.Visible;
                    break;
                }

                case MessageBoxImage.Question:
                {
                    imageSource.UriSource = new Uri("/Resources/icon_confirmation.png", UriKind.RelativeOrAbsolute);
                    imageSource.EndInit();
                    this.ImagePlaceholder.Source = imageSource;
                    this.ImagePlaceholder.Visibility = Visibility.Visible;
                    break;
                }

                case MessageBoxImage.Exclamation:
                {
                    imageSource.UriSource = new Uri("/Resources/icon_alert.png", UriKind.RelativeOrAbsolute);
                    imageSource.EndInit();
                    this.ImagePlaceholder.Source = imageSource;
                    this.ImagePlaceholder.Visibility = Visibility.Visible;
                    break;
                }

                // Any other value throws, so an unlisted icon fails the whole constructor.
                default:
                {
                    throw new ArgumentOutOfRangeException("icon");
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The width stays fixed at 450 while the height follows the content once the layout is
            // loaded. The details toggle can therefore grow the window.
            this.SizeToContent = SizeToContent.Height;
        }
    
    }
}
