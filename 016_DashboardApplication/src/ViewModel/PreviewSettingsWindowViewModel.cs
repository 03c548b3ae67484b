using System;
using System.Linq;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using DashboardApplication.Serialization;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// View model of the preview settings dialog: whether the preview opens in the designer's window
    /// or the system browser (the DesignerPreviewMode that preview reads from
    /// Html/DashboardService/ServiceCollection.xml), and which dashboard service hosts it.
    /// </summary>
    public class PreviewSettingsWindowViewModel : ViewModelBase
    {
        private static readonly string ServiceCollectionPath = AppDomain.CurrentDomain.BaseDirectory + "Html\\DashboardService\\ServiceCollection.xml";

        private PreviewMode _previewMode;

        private bool _isWinService;

        private bool _isConfigured;

        public PreviewSettingsWindowViewModel()
        {
            this.OkButton = new RoutedUICommand("OK", "OkButton", typeof(PreviewSettingsWindowViewModel));
            this.CancelButton = new RoutedUICommand("Cancel", "CancelButton", typeof(PreviewSettingsWindowViewModel));
            XmlDocument document = new XmlDocument { XmlResolver = null };
            document.Load(ServiceCollectionPath);
            XmlNodeList mode = document.GetElementsByTagName("DesignerPreviewMode");
            this.PreviewMode = mode.Count > 0 && mode[0].InnerText.Equals("Browser") ? PreviewMode.Browser : PreviewMode.Window;
        }

        public RoutedUICommand OkButton { get; private set; }

        public RoutedUICommand CancelButton { get; private set; }

        public PreviewMode PreviewMode
        {
            get { return _previewMode; }
            set { _previewMode = value; OnPropertyChanged("PreviewMode"); }
        }

        /// <summary>Whether the Windows service hosts the preview instead of IIS Express.</summary>
        public bool IsWinService
        {
            get { return _isWinService; }
            set { _isWinService = value; OnPropertyChanged("IsWinService"); }
        }

        /// <summary>Whether the chosen service is installed and can host the preview.</summary>
        public bool IsConfigured
        {
            get { return _isConfigured; }
            set { _isConfigured = value; OnPropertyChanged("IsConfigured"); }
        }

        /// <summary>The installed Windows service of that name or display name, or null.</summary>
        public static ServiceController GetService(string serviceName)
        {
            return ServiceController.GetServices().FirstOrDefault(service => service.ServiceName == serviceName || service.DisplayName == serviceName);
        }

        /// <summary>Whether a Windows service of that name or display name is installed.</summary>
        public static bool IsServiceInstalled(string serviceName)
        {
            return GetService(serviceName) != null;
        }

        /// <summary>Writes the chosen preview mode where preview reads it and closes the dialog.</summary>
        public void OkClick(object sender, ExecutedRoutedEventArgs e)
        {
            XmlDocument document = new XmlDocument { XmlResolver = null };
            document.Load(ServiceCollectionPath);
            XmlNodeList mode = document.GetElementsByTagName("DesignerPreviewMode");
            if (mode.Count > 0)
            {
                mode[0].InnerText = this.PreviewMode.ToString();
                document.Save(ServiceCollectionPath);
            }

            CloseWindow(sender);
        }

        public void CancelClick(object sender, ExecutedRoutedEventArgs e)
        {
            CloseWindow(sender);
        }

        private static void CloseWindow(object sender)
        {
            Window window = sender is DependencyObject ? Window.GetWindow((DependencyObject)sender) : null;
            if (window != null)
            {
                window.Close();
            }
        }
    }
}
