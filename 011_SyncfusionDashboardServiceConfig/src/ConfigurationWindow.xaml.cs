/*
 * Opens the configuration window with a new view model as its data context. It picks the first SSL
 * choice from the Web.config in the application's base directory. If any endpoint of the first
 * service under system.serviceModel uses the SecureWebBindingConfiguration binding configuration,
 * SslEnabled is set. Otherwise, including when the file is absent, SslDisabled is set. After that
 * the window only listens to the view model's property notifications and turns them into closing,
 * minimizing, restoring or maximizing itself.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.DashboardService.Configuration.CustomControl;
using System.Xml;
using System.IO;
using System.ComponentModel;

namespace Syncfusion.DashboardService.Configuration
{
    /// <summary>
    /// Interaction logic for ConfigurationWindow.xaml
    /// </summary>
    public partial class ConfigurationWindow : CustomWindow
    {
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "reviewed")]
        public ConfigurationWindow()
        {
            InitializeComponent();

            this.DataContext = ViewModel = new ConfigurationWindowViewModel();
            // The handler is subscribed before the SSL flags are set, so those assignments also
            // reach it, and it ignores their property names.
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModelPropertyChanged);


            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Web.config"))
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, external DTDs or entities named in the file are not fetched
                // while loading.
                document.XmlResolver = null;
                document.Load(AppDomain.CurrentDomain.BaseDirectory + "Web.config");

                XmlNode serviceNode = document.SelectSingleNode("/configuration/system.serviceModel/services/service");

                XmlNode secureNode = null;

                // Every child is scanned without stopping. Text and comment nodes have no
                // attributes, so the null check skips them.
                foreach (object item in serviceNode.ChildNodes)
                {
                    XmlNode node = item as XmlNode;
                    if (node.Attributes != null && node.Attributes["bindingConfiguration"] != null && node.Attributes["bindingConfiguration"].Value == "SecureWebBindingConfiguration")
                    {
                        secureNode = item as XmlNode;
                    }
                }

                if (secureNode != null)
                {
                    ViewModel.SslEnabled = true;
                    return;
                }
                ViewModel.SslDisabled = true;
                return;
            }

            ViewModel.SslDisabled = true;
        }

        public ConfigurationWindowViewModel ViewModel { get; set; }

        public void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("IsWindowClose"))
            {
                // If a dialog result is already set, it is replaced with IsWindowClose. Otherwise
                // the window is closed directly.
                if (DialogResult.HasValue)
                {
                    DialogResult = ViewModel.IsWindowClose;
                }
                else
                {
                    Close();
                }
            }

            if (e.PropertyName.Equals("IsWindowMinimize"))
            {
                this.WindowState = WindowState.Minimized;
            }

            if (e.PropertyName.Equals("IsWindowRestore"))
            {
                this.WindowState = WindowState.Normal;
            }

            if (e.PropertyName.Equals("IsWindowMaximize"))
            {
                this.WindowState = WindowState.Maximized;
            }
        }   
    }
}
