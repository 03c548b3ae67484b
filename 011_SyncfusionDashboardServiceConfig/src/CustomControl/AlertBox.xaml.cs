/*
 * Shows a modal error alert owned by a given window or by the application's main window. The
 * static Show runs on the UI thread through the dispatcher. It builds the alert with the message,
 * a single OK button and the error icon, then blocks in ShowDialog until the alert closes. It
 * returns the MessageBoxResult that the button's click handler recorded.
 */
namespace Syncfusion.DashboardService.Configuration.CustomControl
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Windows.Media.Animation;
    using System.Windows.Controls.Primitives;
    using Syncfusion.DashboardService.Configuration.Properties;

    public partial class AlertBox : Window
    {
        /// <summary>
        /// Static, so all alerts share it. The only change shown here resets it to false when a
        /// button is clicked.
        /// </summary>
        private static bool showDescription;

        /// <summary>
        /// Creates an alert owned by the main window, without the message layout, title, button or
        /// icon that the other constructor sets up.
        /// </summary>
        public AlertBox()
        {
            this.InitializeComponent();
            this.Focus();
            this.Owner = Application.Current.MainWindow;
        }

        public AlertBox(Window owner, MessageBoxResult defaultResult, string message, MessageBoxImage icon)
        {
         
            this.InitializeComponent();
            this.Focus();
            this.MessageBoxLayout.Visibility = Visibility.Visible;
            this.TitleTextBlock.Text = Properties.Resources.ConfigurationWindow_Title;
            
            // Show passes null, so alerts opened through it are owned by the main window.
            this.Owner = owner ?? Application.Current.MainWindow;
            this.CreateOkButton(defaultResult);
            this.CreateImage(icon);

            this.MessageText.Inlines.Add(message);
        }

        public static bool ShowDescription
        {
            get
            {
                return showDescription;
            }

            set
            {
                showDescription = value;
            }
        }

        /// <summary>
        /// Keeps its default, None, when the alert closes without a button click, for example from
        /// the title bar.
        /// </summary>
        public MessageBoxResult MessageBoxResult { get; set; }

        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "options", Justification = "reviewed")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "button", Justification = "reviewed")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "boxButton", Justification = "reviewed")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "boxOptions", Justification = "reviewed")]
        public static MessageBoxResult Show(string message, MessageBoxButton boxButton, MessageBoxImage imageIcon, MessageBoxResult boxResult, MessageBoxOptions boxOptions)
        {
            MessageBoxImage icon = imageIcon;
            MessageBoxResult defaultResult = boxResult;
            // Invoke runs the lambda synchronously on the UI thread and returns its value, so a
            // caller on another thread also waits until the alert is closed.
            return Application.Current.Dispatcher.Invoke(() =>
                {
                    AlertBox alert = new AlertBox(null, defaultResult, message, icon);
                    alert.ShowDialog();
                    return alert.MessageBoxResult;
                });
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "icon", Justification = "reviewed")]
        private void CreateImage(MessageBoxImage icon)
        {
            this.ImagePlaceholder.Visibility = Visibility.Visible;
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = BitmapCacheOption.Default;
            // The error icon is loaded from the application's packed resources.
            bitmapImage.UriSource = new Uri("pack://application:,,,/Resources/icon_error.png", UriKind.RelativeOrAbsolute);
            bitmapImage.EndInit();
            this.ImagePlaceholder.Source = bitmapImage;
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "defaultResult", Justification = "reviewed")]
        private Button CreateOkButton(MessageBoxResult defaultResult)
        {
            Button okButton = new Button
            {
                Name = "okButton",
                IsDefault = true,
                Content = Properties.Resources.ConfigurationWindow_OK,
                Style = this.Resources["BlueButtonStyle"] as Style,
                FocusVisualStyle = this.Resources["CustomFocusVisualStyle"] as Style,
                Margin = new Thickness(0, 0, 10, 0),
                Tag = MessageBoxResult.OK,
                Height = 25,
                Width = 100
            };
            
            // With both IsDefault and IsCancel set, Enter and Escape each click the OK button.
            // Either key closes the alert with the OK result stored in Tag.
            okButton.IsCancel = true;
            this.ButtonsPanel.Children.Add(okButton);

            // Gives the OK button logical focus inside the alert, so keyboard input goes to it
            // first.
            FocusManager.SetFocusedElement(this, okButton);
            
            okButton.Click += new RoutedEventHandler(this.ButtonClick);
            return okButton;
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            Button displayButton = sender as Button;
            if (displayButton != null)
            {
                // The result is read from the clicked button's Tag, which CreateOkButton sets to
                // OK.
                this.MessageBoxResult = (MessageBoxResult)displayButton.Tag;
                ShowDescription = false;
            }
            // The alert closes even if the sender is not a Button, and then the result stays
            // unchanged.
            this.Close();
        }
    }
}
